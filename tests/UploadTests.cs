/*
 * Drives ProcessUpload.Upload end to end. The upload request goes to ServiceStandIn, the file goes
 * by FTP into the fixture's folder, and the service's answer comes back. Details fills the request
 * fields both tests share, and only the account, password and file name vary.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using SELVARIA.ABL.ASD.Domain;
using SELVARIA.AS.Desktop.Common.aSWeb;
using Xunit;

namespace SELVARIA.WZ.Recorder.Tests
{
    [Collection("service")]
    public class UploadTests
    {
        private readonly ServiceFixture service;

        public UploadTests(ServiceFixture service)
        {
            this.service = service;
        }

        private static RequestUploadDetails Details(string mailId, string password, string fileName)
        {
            RequestUploadDetails details = new RequestUploadDetails();
            details.EncAccountName = mailId;
            details.EncAccountPassword = password;
            details.UserId = 101;
            details.FileName = fileName;
            details.Title = "Lens basics";
            details.Tags = "optics,lens";
            return details;
        }

        [Fact]
        public void UploadSendsTheWholeFileByFtpAndReturnsTheAnswer()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mp4");
            // The file is 300 KB plus 17 bytes, 307217 bytes in all. The fixed seed keeps the
            // content the same on every run.
            byte[] content = new byte[300 * 1024 + 17];
            new Random(7).NextBytes(content);
            File.WriteAllBytes(file, content);
            long lastSent = 0, lastTotal = 0;
            try
            {
                // Each progress report must move strictly forward. The last one must report the
                // whole length as both sent and total.
                RequestUploaded uploaded = new ProcessUpload().Upload(Details("asha@example.org", "narrate1", Path.GetFileName(file)), file,
                    (sent, total) => { Assert.True(sent > lastSent); lastSent = sent; lastTotal = total; });

                Assert.True(uploaded.PresentationID > 0);
                Assert.Equal("http://127.0.0.1:8731/presentations/" + uploaded.PresentationUniqueName, uploaded.PresentationUrl);
                Assert.Equal(content.Length, lastSent);
                Assert.Equal(content.Length, lastTotal);
                // The FTP server stores the upload under the presentation's unique name plus .mp4,
                // byte for byte.
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(service.FtpFolder, uploaded.PresentationUniqueName + ".mp4")));
                Assert.Equal("Lens basics", service.StandIn.Received("RequestUpload").Last().Descendants().First(e => e.Name.LocalName == "Title").Value);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RefusedUploadRequestThrowsAndSendsNothing()
        {
            int before = Directory.GetFiles(service.FtpFolder).Length;
            // The request is refused before the local file is touched, so a missing path still
            // yields the service's SOAP fault rather than a file error. No new file appears on the
            // FTP server.
            Assert.Throws<SoapException>(() =>
                new ProcessUpload().Upload(Details("nobody@example.org", "x", "a.mp4"), "/nonexistent/a.mp4", (sent, total) => { }));
            Assert.Equal(before, Directory.GetFiles(service.FtpFolder).Length);
        }
    }
}
