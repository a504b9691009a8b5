using System.Windows.Controls;

namespace SELVARIA.AS.Desktop.Common
{
    /// <summary>
    /// Busy indicator shown while a list loads.
    /// </summary>
    public partial class Loader : UserControl
    {
        public Loader()
        {
            InitializeComponent();
        }
    }
}
