/*
 * Runs the sharing, contact, course and passcode calls of ProcessUpload, CommonMethod and brireNix
 * against the shared ServiceFixture, then inspects the SOAP requests ServiceStandIn recorded.
 * Calls that refer to a presentation first get an id through a real upload request. The service
 * answers false for ids it never issued, such as 4999 or 0. Received returns a call's requests in
 * arrival order, and the fixture outlives each test, so assertions read the last one.
 */
using System.Data;
using System.Linq;
using System.Xml.Linq;
using SELVARIA.ABL.ASD.Domain;
using System.Web.Services.Protocols;
using SELVARIA.AS.Desktop.Common;
using SELVARIA.AS.Desktop.Common.aSWeb;
using Xunit;

namespace SELVARIA.WZ.Recorder.Tests
{
    [Collection("service")]
    public class ShareTests
    {
        private readonly ServiceFixture service;

        public ShareTests(ServiceFixture service)
        {
            this.service = service;
        }

        /// <summary>
        /// Collects the text of every descendant with the given local name, ignoring namespaces, in
        /// document order. An array parameter arrives as one element named string per item.
        /// </summary>
        private static string[] Values(XElement request, string name)
        {
            return request.Descendants().Where(e => e.Name.LocalName == name).Select(e => e.Value).ToArray();
        }

        /// <summary>
        /// An id the service issued for an upload request; the share calls refuse any other.
        /// </summary>
        private static long IssuedPresentationId()
        {
            RequestUploadDetails details = new RequestUploadDetails { EncAccountName = "asha@example.org", EncAccountPassword = "narrate1", UserId = 101, FileName = "talk.mp4" };
            // The using block disposes the client once the id has been read.
            using (brireNix service = new brireNix())
                return service.RequestUpload(details).PresentationID;
        }

        [Fact]
        public void ContactUserNamesAreCheckedAndMappedToAddresses()
        {
            DataTable contacts = new ProcessUpload().GetMyContactList(101);
            // Tables.Add throws if the table already belongs to another DataSet, so this line
            // checks that the returned table stands alone.
            new DataSet().Tables.Add(contacts);
            Assert.Equal(new[] { "benk", "cara.l" }, contacts.Rows.Cast<DataRow>().Select(row => row["contactname"].ToString()).ToArray());

            CommonMethod common = new CommonMethod(101);
            // A user name is trimmed and then matched against the contact names. A name outside
            // that list fails.
            Assert.True(common.isValidUserName(" benk ", -1));
            Assert.False(common.isValidUserName("asha", 5001));
            // With the extra argument, a list may mix contact names and addresses. An entry that
            // is neither fails the whole list.
            Assert.True(common.checkEmailValidation("cara.l;zed@example.org", 5001));
            Assert.False(common.checkEmailValidation("zed@example.org,stranger", 5001));
            // Contact names are swapped for their addresses while plain addresses stay as they
            // are, and the input order is kept.
            Assert.Equal("ben@example.org,zed@example.org,cara@example.org", common.RemoveUsername("benk,zed@example.org,cara.l"));
        }

        [Fact]
        public void ShareSendsTheCleanedListAndTheMessage()
        {
            long presentationId = IssuedPresentationId();
            CommonMethod common = new CommonMethod(101);
            // Trace: the four entries trim to two copies of one name and two copies of one
            // address. The name maps to an address and the duplicates collapse, leaving two
            // recipients and a count of 2.
            Assert.True(new ProcessUpload().ShareByEmail(common, "asha@example.org", "narrate1", presentationId, "benk;cara@example.org, benk ; cara@example.org", "Listen to this"));

            XElement share = service.StandIn.Received("SharePresentation").Last();
            Assert.Equal(new[] { "ben@example.org", "cara@example.org" }, Values(share, "string"));
            Assert.Equal(new[] { "Listen to this" }, Values(share, "EmailMessage"));
            Assert.Equal(new[] { presentationId.ToString() }, Values(share, "PresentationID"));
            Assert.Equal(2, common.totalSharedContacts);

            // An id the service never issued makes the share return false rather than throw.
            Assert.False(new ProcessUpload().ShareByEmail(common, "asha@example.org", "narrate1", 4999, "ben@example.org", "hi"));
        }

        [Fact]
        public void ShareWithAWrongPasswordIsRefused()
        {
            // A rejected password surfaces as the service's SOAP fault, not as a false result.
            Assert.Throws<SoapException>(() =>
                new ProcessUpload().ShareByEmail(new CommonMethod(101), "asha@example.org", "wrong", IssuedPresentationId(), "ben@example.org", "hi"));
        }

        [Fact]
        public void CoursesSectionsWeeksAndDaysComeFromTheService()
        {
            ProcessUpload process = new ProcessUpload();
            Assert.Equal(new[] { "Optics:2", "Field recording:1" }, process.GetMyCourses(101).Select(c => c.CourseName + ":" + c.CourseType).ToArray());
            // A user with no courses gets null, not an empty list.
            Assert.Null(process.GetMyCourses(102));
            Assert.Equal(new[] { "Lenses", "Mirrors" }, process.GetCourseSections(11).Select(s => s.SectionName).ToArray());

            var weeks = process.GetCourseWeeks(12);
            Assert.Equal(new[] { "Week 1", "Week 2" }, weeks.Select(w => w.WeekName).ToArray());
            Assert.Equal(new[] { "Monday:1211", "Thursday:1212" }, weeks[0].SubSectionList.Select(d => d.date + ":" + d.SubSectionId).ToArray());
            Assert.Equal(new[] { "Tuesday" }, weeks[1].SubSectionList.Select(d => d.date).ToArray());

            long presentationId = IssuedPresentationId();
            // The section must belong to the given course. 1212 is a day in course 12's first
            // week, so posting it under course 11 fails. Posting as user 102 or with an unissued
            // id also fails.
            Assert.True(process.PostToCourse(101, presentationId, 12, 1212, "Lens basics", "Week one"));
            XElement post = service.StandIn.Received("PostToCourse").Last();
            // Single throws unless each of the three fields appears exactly once in the request.
            Assert.Equal(new[] { "1212", "Lens basics", "Week one" }, new[] { "sectionId", "title", "description" }.Select(name => Values(post, name).Single()));
            Assert.True(process.PostToCourse(101, presentationId, 11, 112, "Lens basics", string.Empty));
            Assert.False(process.PostToCourse(102, presentationId, 12, 1212, "Lens basics", string.Empty));
            Assert.False(process.PostToCourse(101, presentationId, 11, 1212, "Lens basics", string.Empty));
            Assert.False(process.PostToCourse(101, 4999, 12, 1212, "Lens basics", string.Empty));
        }

        [Fact]
        public void PasscodeIsSavedForTheUploadedPresentationWithItsExpiry()
        {
            long presentationId = IssuedPresentationId();
            // Only the first four arguments are checked in the recorded request. An id of 0 makes
            // the call return false.
            Assert.True(new garnoRen.cyriNix.brireNix().SavePasscode("owl42", presentationId, 2, 6, 1));
            XElement saved = service.StandIn.Received("SavePasscode").Last();
            Assert.Equal(new[] { "owl42" }, Values(saved, "passcode"));
            Assert.Equal(new[] { presentationId.ToString() }, Values(saved, "presentationId"));
            Assert.Equal(new[] { "2" }, Values(saved, "days"));
            Assert.Equal(new[] { "6" }, Values(saved, "hours"));

            Assert.False(new garnoRen.cyriNix.brireNix().SavePasscode("owl42", 0, 2, 6, 1));
        }
    }
}
