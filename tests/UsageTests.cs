/*
 * Checks the answers UsageInfoWzq gets from ServiceStandIn and what its usage reports put on the
 * wire. Update and alert checks return an AlertsInfo whose Message is empty when there is nothing
 * to show. The caller passes its UniqueKey back on later checks.
 */
using System.Linq;
using System.Xml.Linq;
using SELVARIA.AS.Desktop.Common;
using SELVARIA.AS.Desktop.Common.Enums;
using Xunit;

namespace SELVARIA.WZ.Recorder.Tests
{
    /// <summary>
    /// The update, alert and usage calls of UsageInfoWzq, sent to the stand-in its setting names.
    /// </summary>
    [Collection("service")]
    public class UsageTests
    {
        private readonly ServiceFixture service;

        public UsageTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void UpdateCheckAnswersAMessageOnlyBelowTheLatestVersionAndKeepsTheKey()
        {
            UsageInfoWzq usage = new UsageInfoWzq();
            // Version number 1000 gets a message and a download link, along with a new positive
            // key. Sending that key back with 1100 gets an empty message and the same key.
            AlertsInfo old = usage.CheckForUpdatesElraNor(1000, 0, 1, "32bit");
            Assert.Equal("Version 1.1.0.0 of the recorder is out.", old.Message);
            Assert.Equal("http://127.0.0.1:8731/downloads/recorder-1.1.0.0.exe", old.DownloadLink);
            Assert.True(old.UniqueKey > 0);

            AlertsInfo latest = usage.CheckForUpdatesElraNor(1100, old.UniqueKey, 1, "32bit");
            Assert.Equal(string.Empty, latest.Message);
            Assert.Equal(old.UniqueKey, latest.UniqueKey);

            // Alert checks use the same key. The maintenance notice reaches version 1100 but not
            // 1200.
            Assert.Equal("The sharing service is down for maintenance on Sunday night.", usage.CheckForAlertsElraNor(1100, old.UniqueKey, 2, "32bit").Message);
            Assert.Equal(string.Empty, usage.CheckForAlertsElraNor(1200, old.UniqueKey, 2, "32bit").Message);
        }

        [Fact]
        public void UsageCountAndInfoReachTheServiceAsSent()
        {
            new UsageInfoWzq().SaveWZUsageInfoInDB(101, (int)ElraNorUsageCount.ShareViaEmail, "1.0.0.0", "32bit", 7001);

            XElement count = service.StandIn.Received("savewzusageinfoindb").Last();
            Assert.Equal("101", (string)count.Element("ud"));
            Assert.Equal(((int)ElraNorUsageCount.ShareViaEmail).ToString(), (string)count.Element("infotyp"));
            Assert.Equal("1000", (string)count.Element("cv"));

            new UsageInfoWzq().SaveWZInfo("os=Windows 10&lang=fr-é", "Info", 1000, 7001, "32bit");
            // Ampersands, spaces and accented letters in the info text reach the service
            // unchanged.
            Assert.Equal("os=Windows 10&lang=fr-é", (string)service.StandIn.Received("savewzinfo").Last().Element("info"));
        }
    }
}
