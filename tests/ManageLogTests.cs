/*
 * Checks that authorLiveLog writes one file per hour into the given folder, in plain text or HTML
 * markup. When it cannot write there, it falls back to an Inner file beside that folder. Each test
 * gets its own temporary root holding a Logs folder. The constructor creates it and Dispose
 * deletes it with everything inside, so files from different tests never mix.
 */
using System;
using System.IO;
using ALW_ManageLog;
using Xunit;

namespace SELVARIA.WZ.Recorder.Tests
{
    public class ManageLogTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "alw-" + Guid.NewGuid().ToString("N"));
        private readonly string logFolder;

        public ManageLogTests()
        {
            logFolder = Path.Combine(root, "Logs");
            Directory.CreateDirectory(logFolder);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Rebuilds the hourly name from the current time as day, month, two-digit year and hour.
        /// This lets the read match the file written moments earlier in the same hour.
        /// </summary>
        private static string HourlyName(string extension)
        {
            return "Log" + DateTime.Now.ToString("ddMMyyHH") + extension;
        }

        [Fact]
        public void TextAndExceptionEntriesLandInTheHourlyFile()
        {
            authorLiveLog log = new authorLiveLog(logFolder, authorLiveLog.ALW_enmLogType.Text);
            log.WriteLog("recording saved", "S-17", "take 2");
            try
            {
                // The exception is thrown rather than only constructed, so it carries a stack
                // trace and a Source, the name of the assembly whose method threw it.
                throw new InvalidOperationException("encoder stopped", new IOException("disk full"));
            }
            catch (Exception ex)
            {
                log.WriteLog(ex, "S-18", "upload");
            }

            string text = File.ReadAllText(Path.Combine(logFolder, HourlyName(".log")));
            Assert.Contains("Session Code: S-17" + Environment.NewLine + "Message: recording saved" + Environment.NewLine + "OtherInfo: take 2", text);
            Assert.Contains("Message: encoder stopped" + Environment.NewLine + "Source: SELVARIA.WZ.Recorder.Tests", text);
            // The inner exception is written as its full text, starting with its type name. Text
            // mode adds no <br> markup.
            Assert.Contains("InnerException: System.IO.IOException: disk full", text);
            Assert.Contains("StackTrace: ", text);
            Assert.Contains("OtherInfo: upload", text);
            Assert.DoesNotContain("<br>", text);
        }

        [Fact]
        public void HtmlModeMarksUpEntriesAndColoursExceptions()
        {
            authorLiveLog log = new authorLiveLog(logFolder, authorLiveLog.ALW_enmLogType.Html);
            log.WriteLog("preview opened", "S-1", "none");
            log.WriteLog(new ArgumentException("bad title"), "S-2", "form");

            string html = File.ReadAllText(Path.Combine(logFolder, HourlyName(".html")));
            // In HTML mode each entry opens with a line break and a rule, and fields are separated
            // by <br>. An exception entry is wrapped in a red font tag, so a file whose last entry
            // is an exception ends with </font>.
            Assert.StartsWith("<br><hr>DateTime: ", html);
            Assert.Contains("<br>Session Code: S-1<br>Message: preview opened<br>OtherInfo: none", html);
            Assert.Contains("<font color='red'><br><hr>", html);
            Assert.EndsWith("OtherInfo: form</font>", html);
        }

        [Fact]
        public void UnwritableFolderFallsBackToTheInnerFile()
        {
            // The log joins its paths with backslashes, as on Windows.
            string missing = root + "\\NoSuchFolder";
            authorLiveLog log = new authorLiveLog(missing, authorLiveLog.ALW_enmLogType.Text);
            log.WriteLog("lost entry", "S-9", "x");

            // The fallback file sits in the folder that holds the requested one. Its entry uses
            // SessionCode without a space and adds a LogFileError line, unlike the main format.
            string inner = File.ReadAllText(Path.Combine(root, "Inner" + HourlyName(".log")));
            Assert.StartsWith("SessionCode: S-9", inner);
            Assert.Contains("Message: lost entry", inner);
            Assert.Contains("LogFileError: ", inner);
        }
    }
}
