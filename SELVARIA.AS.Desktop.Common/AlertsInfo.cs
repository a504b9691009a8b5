/*
 * Groups one alert's message, extra text, links, window Size and numeric key into a value type, so
 * an assignment copies every field.
 */
using System.Xml.Serialization;
using System.Drawing;

namespace SELVARIA.AS.Desktop.Common
{
    public struct AlertsInfo
    {
        public string Message;
        public string MoreInfo;
        public string DownloadLink;
        public string URL;
        public string DefaultURL;
        public Size WindowSize;
        public long UniqueKey;
    }
}
