// Stand-in for the Office PowerPoint primary interop assembly, which no package registry serves.
// It holds only the two types that garnoRen names (clsstructs.cs); no member of them is called.
namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Application { }

    public interface Slide { }
}
