using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using garnoRen;
using SELVARIA.AS.Desktop.Common;
using SELVARIA.AS.Desktop.Common.aSWeb;

namespace SELVARIA.ABL.ASD.Domain
{
    /// <summary>
    /// Service calls behind the upload and share windows. Failures are thrown to the caller.
    /// </summary>
    public class ProcessUpload
    {
        /// <summary>
        /// Reports the bytes sent so far of the file's total.
        /// </summary>
        public delegate void UploadProgressHandler(long bytesSent, long totalBytes);

        private const int CHUNK_SIZE = 64 * 1024;

        /// <summary>
        /// The user's contacts, in a table that belongs to no DataSet, one row each with the columns
        /// contactid, email and contactname.
        /// </summary>
        public DataTable GetMyContactList(long userId)
        {
            using (brireNix service = new brireNix())
            {
                return service.GetMyContactList(0, userId).Tables[0].Copy();
            }
        }

        /// <summary>
        /// Asks the service for an upload, then sends the file to the FTP path it answers with.
        /// </summary>
        public RequestUploaded Upload(RequestUploadDetails details, string filePath, UploadProgressHandler progress)
        {
            RequestUploaded uploaded;
            using (brireNix service = new brireNix())
            {
                uploaded = service.RequestUpload(details);
            }

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uploaded.FTPPath);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(uploaded.FTPUserName, uploaded.FTPPassword);
            request.UseBinary = true;
            using (FileStream file = File.OpenRead(filePath))
            {
                using (Stream ftpStream = request.GetRequestStream())
                {
                    byte[] buffer = new byte[CHUNK_SIZE];
                    long sent = 0;
                    int read;
                    while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ftpStream.Write(buffer, 0, read);
                        sent += read;
                        progress(sent, file.Length);
                    }
                }
            }
            // GetResponse throws a WebException when the server refuses the file.
            request.GetResponse().Close();
            return uploaded;
        }

        /// <summary>
        /// Shares the presentation with the recipients, trimmed, duplicates removed and contact
        /// user names turned into their e-mail addresses.
        /// </summary>
        public bool ShareByEmail(CommonMethod commonMethod, string mailId, string password, long presentationId, string recipients, string message)
        {
            string emailList = commonMethod.RemoveUsername(commonMethod.RemoveDuplicate(Regex.Replace(recipients, @"\s*([,;])\s*", "$1")));
            ContentDetails content = new ContentDetails();
            content.EncAccountName = mailId;
            content.EncAccountPassword = password;
            content.PresentationID = (int)presentationId;
            content.ShareEmailIDList = emailList.Split(',');
            content.SharePresentation = true;
            content.EmailMessage = message;
            using (brireNix service = new brireNix())
            {
                return service.SharePresentation(content);
            }
        }

        /// <summary>
        /// The user's courses, or null when there are none.
        /// </summary>
        public List<Courses> GetMyCourses(long userId)
        {
            List<Courses> courses = new List<Courses>();
            using (garnoRen.cyriNix.brireNix service = new garnoRen.cyriNix.brireNix())
            {
                foreach (DataRow row in service.GetMyCourses(userId).Tables[0].Rows)
                    courses.Add(new Courses { CourseId = Convert.ToInt64(row["CourseId"]), CourseName = row["CourseName"].ToString(), CourseType = Convert.ToInt32(row["CourseType"]) });
            }
            return courses.Count > 0 ? courses : null;
        }

        public List<Section> GetCourseSections(long courseId)
        {
            List<Section> sections = new List<Section>();
            using (garnoRen.cyriNix.brireNix service = new garnoRen.cyriNix.brireNix())
            {
                foreach (DataRow row in service.GetCourseSections(courseId).Tables[0].Rows)
                    sections.Add(new Section { SectionId = Convert.ToInt64(row["SectionId"]), SectionName = row["SectionName"].ToString(), SectionNo = row["SectionNo"].ToString() });
            }
            return sections;
        }

        /// <summary>
        /// The course's weeks from the first table, each with its days from the second.
        /// </summary>
        public List<WeekScheduled> GetCourseWeeks(long courseId)
        {
            DataSet schedule;
            using (garnoRen.cyriNix.brireNix service = new garnoRen.cyriNix.brireNix())
            {
                schedule = service.GetCourseWeeks(courseId);
            }
            List<WeekScheduled> weeks = new List<WeekScheduled>();
            foreach (DataRow row in schedule.Tables[0].Rows)
            {
                WeekScheduled week = new WeekScheduled { SectionId = Convert.ToInt64(row["SectionId"]), WeekName = row["WeekName"].ToString(), WeekNo = row["WeekNo"].ToString(), WeekStatus = row["WeekStatus"].ToString() };
                foreach (DataRow day in schedule.Tables[1].Select("SectionId = " + week.SectionId))
                    week.SubSectionList.Add(new Subsection { SubSectionId = Convert.ToInt64(day["SubSectionId"]), date = day["date"].ToString() });
                weeks.Add(week);
            }
            return weeks;
        }

        /// <summary>
        /// Posts the presentation with its title and description to the course's section, or for
        /// a week-based course to one of its days.
        /// </summary>
        public bool PostToCourse(long userId, long presentationId, long courseId, long sectionId, string title, string description)
        {
            using (garnoRen.cyriNix.brireNix service = new garnoRen.cyriNix.brireNix())
            {
                return service.PostToCourse(userId, presentationId, courseId, sectionId, title, description);
            }
        }
    }
}
