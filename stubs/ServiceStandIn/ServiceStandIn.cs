// Stand-in for the product's two SOAP services (the aSWeb and cyriNix web references) and its
// update, alert and usage service (glmobileapp/restservice.ashx), which can't be had here. It
// serves the operations the program calls, over HTTP on 127.0.0.1, from standin-data.xml, and
// keeps in memory every request it is sent. RequestUpload answers with an FTP path on a local FTP
// server (Debian's python3-pyftpdlib), which receives the file.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ServiceStandIn
{
    public class ServiceStandIn : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly HttpListener listener = new HttpListener();
        private readonly DataSet data = new DataSet();
        private readonly string ftpRoot;
        private readonly string prefix;
        private readonly List<XElement> received = new List<XElement>();
        private readonly HashSet<string> issuedIds = new HashSet<string>();
        private int lastPresentationId = 5000;
        private long lastUniqueKey = 7000;

        /// <summary>
        /// prefix is the base address, e.g. http://127.0.0.1:8731/; ftpRoot the FTP folder's
        /// address, e.g. ftp://127.0.0.1:2121/.
        /// </summary>
        public ServiceStandIn(string prefix, string dataFile, string ftpRoot)
        {
            this.prefix = prefix;
            this.ftpRoot = ftpRoot;
            data.ReadXml(dataFile);
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The operation elements of the requests received so far with this name.
        /// </summary>
        public List<XElement> Received(string operation)
        {
            lock (received)
                return received.Where(request => request.Name.LocalName == operation).ToList();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    if (context.Request.Url.AbsolutePath.EndsWith("/restservice.ashx"))
                    {
                        XElement form = Form(context.Request.QueryString["method"], context.Request.InputStream);
                        lock (received)
                            received.Add(form);
                        Reply(context, 200, new XElement("rsp", new XAttribute("stat", "ok"), RestAnswer(form)));
                        continue;
                    }
                    XElement request = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                    lock (received)
                        received.Add(request);
                    Reply(context, 200, Envelope(new XElement(request.Name.Namespace + (request.Name.LocalName + "Response"), Answer(request))));
                }
                catch (Exception ex)
                {
                    // A fault of the body's processing carries a detail element (SOAP 1.1, 4.4);
                    // without it the client takes it for a header fault.
                    Reply(context, 500, Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message), new XElement("detail"))));
                }
            }
        }

        private static XElement Envelope(XElement body)
        {
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body));
        }

        private static void Reply(HttpListenerContext context, int status, XElement document)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(document.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private XElement Answer(XElement request)
        {
            XNamespace ns = request.Name.Namespace;
            XName result = ns + (request.Name.LocalName + "Result");
            Func<string, string> value = name => (string)request.Descendants(ns + name).First();
            switch (request.Name.LocalName)
            {
                case "AuthenticateDesktopUser":
                    return Rows(result, "User", Select("Account", "Email", value("EncUserName"), "Password", value("EncUserPassword")),
                        "UserId", "FirstName", "UserType", "Email");
                case "GetMyContactList":
                    return Rows(result, "Contacts", Select("Contact", "UserId", value("userId")), "contactid", "email", "contactname");
                case "RequestUpload":
                    CheckAccount(value("EncAccountName"), value("EncAccountPassword"));
                    int presentationId = Interlocked.Increment(ref lastPresentationId);
                    lock (issuedIds)
                        issuedIds.Add(presentationId.ToString());
                    string uniqueName = "p" + presentationId;
                    return new XElement(result,
                        new XElement(ns + "PresentationID", presentationId),
                        new XElement(ns + "PresentationUniqueName", uniqueName),
                        new XElement(ns + "PresentationUrl", prefix + "presentations/" + uniqueName),
                        new XElement(ns + "FTPPath", ftpRoot + uniqueName + Path.GetExtension(value("FileName"))),
                        new XElement(ns + "FTPUserName", "anonymous"),
                        new XElement(ns + "FTPPassword", "standin@127.0.0.1"),
                        new XElement(ns + "Prefix", uniqueName));
                case "SharePresentation":
                    CheckAccount(value("EncAccountName"), value("EncAccountPassword"));
                    return new XElement(result, XmlConvert.ToString(Issued(value("PresentationID")) && request.Descendants(ns + "string").Any(address => address.Value.Length > 0)));
                case "SavePasscode":
                    return new XElement(result, XmlConvert.ToString(Issued(value("presentationId")) && value("passcode").Length > 0));
                case "GetMyCourses":
                    return Rows(result, "Courses", Select("Course", "UserId", value("userId")), "CourseId", "CourseName", "CourseType");
                case "GetCourseSections":
                    return Rows(result, "Sections", Select("Section", "CourseId", value("courseId")), "SectionId", "SectionName", "SectionNo");
                case "GetCourseWeeks":
                    DataRow[] weeks = Select("Week", "CourseId", value("courseId"));
                    DataSet schedule = Table("Weeks", weeks, "SectionId", "WeekName", "WeekNo", "WeekStatus");
                    DataTable days = Table("Days", weeks.SelectMany(week => Select("Day", "SectionId", week["SectionId"].ToString())).ToArray(),
                        "SectionId", "SubSectionId", "date").Tables[0];
                    schedule.Tables.Add(days.Copy());
                    return Serialize(result, schedule);
                case "PostToCourse":
                    // The section is one of the course's sections, or a day of one of its weeks.
                    bool inCourse = Select("Section", "CourseId", value("courseId"), "SectionId", value("sectionId")).Length > 0
                        || Select("Week", "CourseId", value("courseId")).Any(week => Select("Day", "SectionId", week["SectionId"].ToString(), "SubSectionId", value("sectionId")).Length > 0);
                    return new XElement(result, XmlConvert.ToString(Issued(value("presentationId")) && inCourse
                        && Select("Course", "UserId", value("userId"), "CourseId", value("courseId")).Length > 0));
                default:
                    throw new InvalidOperationException("Unknown operation " + request.Name.LocalName);
            }
        }

        /// <summary>
        /// A form-encoded request as an element named after its method, a child per field.
        /// </summary>
        private static XElement Form(string method, Stream body)
        {
            XElement form = new XElement(method);
            foreach (string field in new StreamReader(body).ReadToEnd().Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = field.Split(new[] { '=' }, 2);
                form.Add(new XElement(pair[0], WebUtility.UrlDecode(pair.Length > 1 ? pair[1] : string.Empty)));
            }
            return form;
        }

        /// <summary>
        /// The update and alert checks answer a message for the client's version "cv"; every method
        /// answers the unique key, a new one for "uk" 0.
        /// </summary>
        private XElement RestAnswer(XElement form)
        {
            string key = (string)form.Element("uk");
            XElement answer = new XElement(form.Name, new XElement("uniquekey", key == "0" ? Interlocked.Increment(ref lastUniqueKey).ToString() : key));
            if (form.Name.LocalName != "checkforupdateswiziq" && form.Name.LocalName != "checkforalertswiziq")
                return answer;

            int version = Convert.ToInt32((string)form.Element("cv"));
            DataRow[] messages = form.Name.LocalName == "checkforupdateswiziq"
                ? Select("Release").Where(release => version < Convert.ToInt32(release["LatestVersion"])).ToArray()
                : Select("Alert").Where(alert => version >= Convert.ToInt32(alert["MinVersion"]) && version <= Convert.ToInt32(alert["MaxVersion"])).ToArray();
            Func<string, string> join = column => string.Join(Environment.NewLine, messages.Select(row => row.Table.Columns.Contains(column) ? row[column].ToString() : string.Empty).Where(text => text.Length > 0));
            answer.Add(new XElement("message", join("Message")), new XElement("moreinfo", join("MoreInfo")), new XElement("downloadlink", join("DownloadLink")),
                new XElement("url", join("Url")), new XElement("defaulturl", prefix), new XElement(form.Name.LocalName == "checkforupdateswiziq" ? "size" : "windowsize", string.Empty));
            return answer;
        }

        private bool Issued(string presentationId)
        {
            lock (issuedIds)
                return issuedIds.Contains(presentationId);
        }

        private void CheckAccount(string mailId, string password)
        {
            if (Select("Account", "Email", mailId, "Password", password).Length == 0)
                throw new UnauthorizedAccessException("Unknown account " + mailId);
        }

        /// <summary>
        /// The rows of a table whose columns hold the given values, as column, value pairs.
        /// </summary>
        private DataRow[] Select(string table, params string[] columnValues)
        {
            if (!data.Tables.Contains(table))
                return new DataRow[0];
            return data.Tables[table].Rows.Cast<DataRow>()
                .Where(row => Enumerable.Range(0, columnValues.Length / 2).All(i => row[columnValues[2 * i]].ToString() == columnValues[2 * i + 1]))
                .ToArray();
        }

        private static DataSet Table(string name, DataRow[] rows, params string[] columns)
        {
            DataTable table = new DataTable(name);
            foreach (string column in columns)
                table.Columns.Add(column);
            foreach (DataRow row in rows)
                table.Rows.Add(columns.Select(column => row[column]).ToArray());
            DataSet set = new DataSet("Result");
            set.Tables.Add(table);
            return set;
        }

        private static XElement Rows(XName result, string name, DataRow[] rows, params string[] columns)
        {
            return Serialize(result, Table(name, rows, columns));
        }

        private static XElement Serialize(XName result, DataSet set)
        {
            XDocument document = new XDocument();
            using (XmlWriter writer = document.CreateWriter())
                new XmlSerializer(typeof(DataSet), new XmlRootAttribute(result.LocalName) { Namespace = result.NamespaceName }).Serialize(writer, set);
            return document.Root;
        }
    }

    public static class Program
    {
        /// <summary>
        /// ServiceStandIn.exe [http port] [ftp port]: serves until Enter is pressed.
        /// </summary>
        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8731";
            string ftpPort = args.Length > 1 ? args[1] : "2121";
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standin-data.xml");
            using (new ServiceStandIn("http://127.0.0.1:" + port + "/", dataFile, "ftp://127.0.0.1:" + ftpPort + "/"))
            {
                Console.WriteLine("Serving aSWeb.asmx, cyriNix.asmx and glmobileapp/restservice.ashx on http://127.0.0.1:" + port + "/; press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
