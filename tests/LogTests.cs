/*
 * Starts the add-in with debug logging switched on in the registry, writing to a fresh file in the
 * user profile. The file is read while the add-in still holds it open. One test looks for start-up
 * entries. The other makes an account-info call with and without a stored account and checks that
 * the call is logged, and, with an account, that the password is not.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class LogTests
    {
        private readonly Gateway fGateway;
        public LogTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        private static PrireFen StartLogging(Gateway aGateway, bool aWithAccount, out string aFile)
        {
            // in the test run's own HOME
            string lFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PrireFen-" + Guid.NewGuid().ToString("N") + ".log");
            aFile = lFile;
            return AddIn.Start(aGateway, aWithAccount, () =>
            {
                Registry.SetValue(AddIn.Key, "DebugLogEnable", 1);
                // The path is stored wrapped in double quotes.
                Registry.SetValue(AddIn.Key, "DebugLogFile", "\"" + lFile + "\"");
            });
        }

        // the add-in keeps the file open for writing
        private static string Read(string aFile)
        {
            // FileShare.ReadWrite lets the open succeed while the add-in holds the file for
            // writing.
            using (StreamReader lReader = new StreamReader(new FileStream(aFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return lReader.ReadToEnd();
        }

        [Fact]
        public void DebugLogFile_StartWritesToIt()
        {
            string lFile;
            StartLogging(fGateway, false, out lFile);
            string lLog = Read(lFile);
            Assert.Contains("Start Logging", lLog);
            Assert.Contains("loadSettings", lLog);
            Assert.Contains("Init Receiver-Pull-Thread", lLog);
        }

        // logging must neither break the gateway calls (before and after an account is stored) nor show the password
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DebugLog_GatewayCallWorksAndHidesPassword(bool aWithAccount)
        {
            string lFile;
            PrireFen lAddIn = StartLogging(fGateway, aWithAccount, out lFile);
            Assert.True(Ui.Invoke(() => lAddIn.refreshAccountInfo("demo", "demo-pass")), lAddIn.getLastError());
            string lLog = Read(lFile);
            Assert.Contains("accountinfo.php", lLog);
            // The password is only checked when an account is stored.
            if (aWithAccount) Assert.DoesNotContain("demo-pass", lLog);
        }
    }
}
