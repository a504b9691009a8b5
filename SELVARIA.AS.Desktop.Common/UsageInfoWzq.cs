/*
 * Posts usage data and asks for alerts and updates over HTTP form posts to one configured
 * endpoint, choosing the operation by a method= value appended to that base address. Each Save or
 * Check method builds an x-www-form-urlencoded body and hands it to WebRequest, which writes it
 * and reads the whole reply through WebResponseGet. The Check methods parse the reply as XML and,
 * when the root's first attribute reads ok, copy its child elements into an AlertsInfo. The Save
 * and Check methods catch every exception, so callers get either nothing or an AlertsInfo holding
 * empty strings and their own key.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Net;
using DRARAREN.CustomException;

namespace SELVARIA.AS.Desktop.Common
{
    class UsageInfoWzq
    {
        /// <summary>
        /// Read from application settings once per instance; every method appends its query text
        /// directly, so the stored value must already end where a query parameter can begin, such
        /// as after ? or &amp;.
        /// </summary>
        string wizIQAPIUrl = Properties.Settings.Default.WZ_DSCM_glmobileapp_restservice;
        public UsageInfoWzq()
        {
        }

        /// <summary>
        /// Posts a usage record and ignores the reply; any failure, including a malformed version
        /// or a null platform, ends in the empty catch, so the caller never sees it.
        /// </summary>
        public void SaveWZUsageInfoInDB(long userId, int type, string version, string os_platform,long uniqueKey)
        {

            try
            {
                // Dots are removed before parsing, so "2.1.4" becomes 214; any other non-digit
                // character makes the parse throw, and no request is sent.
                Int32 intVersion = Convert.ToInt32(version.Replace(".", string.Empty));

                StringBuilder postData = new StringBuilder();

                // Numeric fields are appended unescaped because they hold only digits and a sign,
                // while text fields are percent-encoded for the form body.
                postData.Append("ud=" + userId);
                postData.Append("&infotyp=" + type);
                postData.Append("&cv=" + intVersion);
                postData.Append("&it=" + Uri.EscapeDataString(os_platform));
                postData.Append("&uk=" + uniqueKey);

                String APIResponse = WebRequest(Method.POST, wizIQAPIUrl + "method=savewzusageinfoindb", postData);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Posts free text under a caller-given type and checks the reply for an ok status, but
        /// returns nothing; a malformed or failed reply just ends in the catch.
        /// </summary>
        public void SaveWZInfo(string info, string type, int version, long uniqueKey, string os_platform)
        {
            try
            {
                StringBuilder postData = new StringBuilder();
                postData.Append("info=" + Uri.EscapeDataString(info));
                postData.Append("&infotyp=" + Uri.EscapeDataString(type));
                postData.Append("&cv=" + version);
                postData.Append("&uk=" + uniqueKey);
                postData.Append("&it=" + Uri.EscapeDataString(os_platform));
                string APIResponse = WebRequest(Method.POST, wizIQAPIUrl + "method=savewzinfo", postData);

                System.Xml.XmlDocument xmldoc = new XmlDocument();

                xmldoc.LoadXml(APIResponse);

                // The root element's first attribute is read as the status, compared
                // case-insensitively; an empty body or a root with no attributes throws and lands
                // in the catch.
                if (xmldoc.DocumentElement.Attributes[0].Value.ToLower() == "ok")
                {
                    XmlNode root = xmldoc.DocumentElement.SelectSingleNode("savewzinfo");
                    XmlNode msg = root.SelectSingleNode("uniquekey");
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Asks the server for an alert for this client version and key, passing callType through
        /// unchanged as calt.
        /// </summary>
        public AlertsInfo CheckForAlertsElraNor(int version, long uniqueKey, int callType, string os_platform)
        {
            // Created before the try so the same object can take fallback values from either the
            // non-ok branch or the catch.
            AlertsInfo alert = new AlertsInfo();
            try
            {
                StringBuilder postData = new StringBuilder();
                postData.Append("cv=" + version);
                postData.Append("&uk=" + uniqueKey);
                postData.Append("&calt=" + callType);
                postData.Append("&it=" + Uri.EscapeDataString(os_platform));
                string APIResponse = WebRequest(Method.POST, wizIQAPIUrl + "method=checkforalertswiziq", postData);

                System.Xml.XmlDocument xmldoc = new XmlDocument();

                xmldoc.LoadXml(APIResponse);

                if (xmldoc.DocumentElement.Attributes[0].Value.ToLower() == "ok")
                {
                    XmlNode root = xmldoc.DocumentElement.SelectSingleNode("checkforalertswiziq");
                    XmlNode msg = root.SelectSingleNode("message");
                    XmlNode info = root.SelectSingleNode("moreinfo");
                    XmlNode link = root.SelectSingleNode("downloadlink");
                    XmlNode url = root.SelectSingleNode("url");
                    XmlNode defurl = root.SelectSingleNode("defaulturl");
                    XmlNode size = root.SelectSingleNode("windowsize");
                    XmlNode key = root.SelectSingleNode("uniquekey");

                    // Every looked-up node is dereferenced, so a reply missing any of these
                    // elements throws into the catch, which overwrites the fields already set here
                    // with empty strings.
                    alert.Message = msg.InnerText;
                    alert.MoreInfo = info.InnerText;
                    alert.DownloadLink = link.InnerText;
                    alert.URL = url.InnerText;
                    alert.DefaultURL = defurl.InnerText;
                    // An empty windowsize element leaves WindowSize unassigned rather than being
                    // parsed.
                    if (size.InnerText != string.Empty)
                        alert.WindowSize = SetWindowSize(size.InnerText);
                    // The key is taken from the reply rather than the argument; a non-numeric
                    // value throws into the catch.
                    alert.UniqueKey = Convert.ToInt64(key.InnerText);
                    return alert;
                }
                else
                {
                    alert.Message = string.Empty;
                    alert.MoreInfo = string.Empty;
                    alert.DownloadLink = string.Empty;
                    alert.URL = string.Empty;
                    alert.DefaultURL = string.Empty;
                    // On a non-ok status the caller's own key is echoed back, so the key is kept.
                    alert.UniqueKey = uniqueKey;
                    return alert;
                }
            }
            catch (Exception)
            {
                alert.Message = string.Empty;
                alert.MoreInfo = string.Empty;
                alert.DownloadLink = string.Empty;
                alert.URL = string.Empty;
                alert.DefaultURL = string.Empty;
                alert.UniqueKey = uniqueKey;
                return alert;
            }
        }
        /// <summary>
        /// Same request and parsing as CheckForAlertsElraNor against checkforupdateswiziq, except
        /// that the window size is read from an element named size instead of windowsize.
        /// </summary>
        public AlertsInfo CheckForUpdatesElraNor(int version, long uniqueKey, int callType, string os_platform)
        {
            AlertsInfo alert = new AlertsInfo();
            try
            {
                StringBuilder postData = new StringBuilder();
                postData.Append("cv=" + version);
                postData.Append("&uk=" + uniqueKey);
                postData.Append("&calt=" + callType);
                postData.Append("&it=" + Uri.EscapeDataString(os_platform));
                string APIResponse = WebRequest(Method.POST, wizIQAPIUrl + "method=checkforupdateswiziq", postData);
                System.Xml.XmlDocument xmldoc = new XmlDocument();

                xmldoc.LoadXml(APIResponse);

                if (xmldoc.DocumentElement.Attributes[0].Value.ToLower() == "ok")
                {
                    XmlNode root = xmldoc.DocumentElement.SelectSingleNode("checkforupdateswiziq");
                    XmlNode msg = root.SelectSingleNode("message");
                    XmlNode info = root.SelectSingleNode("moreinfo");
                    XmlNode link = root.SelectSingleNode("downloadlink");
                    XmlNode url = root.SelectSingleNode("url");
                    XmlNode defurl = root.SelectSingleNode("defaulturl");
                    XmlNode size = root.SelectSingleNode("size");
                    XmlNode key = root.SelectSingleNode("uniquekey");

                    alert.Message = msg.InnerText;
                    alert.MoreInfo = info.InnerText;
                    alert.DownloadLink = link.InnerText;
                    alert.URL = url.InnerText;
                    alert.DefaultURL = defurl.InnerText;
                    if (size.InnerText != string.Empty)
                        alert.WindowSize = SetWindowSize(size.InnerText);
                    alert.UniqueKey = Convert.ToInt64(key.InnerText);
                    return alert;
                }
                else
                {
                    alert.Message = string.Empty;
                    alert.MoreInfo = string.Empty;
                    alert.DownloadLink = string.Empty;
                    alert.URL = string.Empty;
                    alert.DefaultURL = string.Empty;
                    alert.UniqueKey = uniqueKey;
                    return alert;
                }
            }
            catch (Exception)
            {
                alert.Message = string.Empty;
                alert.MoreInfo = string.Empty;
                alert.DownloadLink = string.Empty;
                alert.URL = string.Empty;
                alert.DefaultURL = string.Empty;
                alert.UniqueKey = uniqueKey;
                return alert;
            }
        }

        /// <summary>
        /// Parses a width,height pair and trims each part, so " 800, 600" gives 800 by 600; fewer
        /// than two parts or non-numeric parts throw into the calling method's catch, and parts
        /// after the second are ignored.
        /// </summary>
        private System.Drawing.Size SetWindowSize(string sizeString)
        {
            char[] splitter = { ',' };
            string[] sizeStrSplit = sizeString.Split(splitter);
            return new System.Drawing.Size(Convert.ToInt32(sizeStrSplit[0].Trim()), Convert.ToInt32(sizeStrSplit[1].Trim()));
        }

        //--- WEB RESPONSE ---        

        public enum Method
        {
            /// <summary>
            /// The member names double as HTTP verb strings through ToString, so they must stay
            /// spelled as verbs.
            /// </summary>
            GET,
            POST
        }

        /// <summary>
        /// Sends one request and returns the whole reply body as text; it catches nothing itself,
        /// so network and HTTP errors reach the caller, and postData is written only for POST.
        /// </summary>
        public string WebRequest(Method method, string url, StringBuilder postData)
        {

            HttpWebRequest webRequest = null;
            StreamWriter requestWriter = null;
            string responseData = string.Empty;

            // The as cast yields null for a URL whose scheme is not HTTP, which then fails on the
            // next line.
            webRequest = System.Net.WebRequest.Create(url) as HttpWebRequest;
            webRequest.Method = method.ToString();
            // Turning off Expect: 100-continue sends the body together with the headers instead of
            // waiting for an interim server reply first.
            webRequest.ServicePoint.Expect100Continue = false;

            if (method == Method.POST)
            {
                // The content type must be set before the request stream is opened, because
                // opening it sends the headers.
                webRequest.ContentType = "application/x-www-form-urlencoded";

                requestWriter = new StreamWriter(webRequest.GetRequestStream());
                try
                {
                    requestWriter.Write(postData);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Closing the writer flushes and closes the request stream, which must happen
                    // before GetResponse is called in WebResponseGet.
                    requestWriter.Close();
                    requestWriter = null;
                }
            }

            responseData = WebResponseGet(webRequest);

            webRequest = null;

            return responseData;
        }

        /// <summary>
        /// Reads the full reply with a StreamReader, which detects the encoding from a byte order
        /// mark and otherwise reads UTF-8.
        /// </summary>
        private string WebResponseGet(HttpWebRequest webRequest)
        {
            StreamReader responseReader = null;
            WebResponse response = null;
            string responseData = string.Empty;

            try
            {
                // GetResponse throws WebException for error HTTP statuses as well as for network
                // failures.
                response = webRequest.GetResponse();
                responseReader = new StreamReader(response.GetResponseStream());
                responseData = responseReader.ReadToEnd();
            }
            catch (Exception ex)
            {
                // An error status still carries a response, which the finally block releases.
                if (ex is WebException)
                    response = ((WebException)ex).Response;
                // The method name and the full exception text go to Error.WriteLog before the
                // rethrow keeps the original stack.
                DRARAREN.CustomException.Error.WriteLog("WebResponseGet", ex.ToString());
                throw;
            }
            finally
            {
                // Closing the response also closes its stream, so the reader needs no separate
                // disposal; this runs on both success and failure.
                if (response != null)
                    response.Close();
                responseReader = null;
            }
            return responseData;
        }
    }
}
