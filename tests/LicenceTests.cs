/*
 * Covers the licence check. The first test waits for the licence server's refusal after start and
 * checks that it is stored in the registry, that the composer shows a refresh button and locks its
 * body, and that a send is refused with an error box. It also checks that the gateway's account
 * info and Sent Items stay unchanged, and that a restart comes up suspended. The theory puts
 * licence data on an add-in that was never started, calls the private checkMPLicence by reflection
 * and compares its result with the flags it sets.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class LicenceTests
    {
        private readonly Gateway fGateway;
        public LicenceTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        [Fact]
        public void Refusal_IsStored_ComposerWarns_SendingRefused()
        {
            PrireFen lAddIn = AddIn.Start(fGateway);
            FormRegionSMSComposer lComposer = Windows.NewComposer();
            Control lWarning = lComposer.Controls.Find("paLicenceWarning", true)[0];
            Assert.True(Ui.Invoke(() => lWarning.Visible));
            // Nothing is stored before the server has answered.
            Assert.Null(Registry.GetValue(AddIn.Key, "LicenceData", null));

            // the start asks the licence server after 10 s; it refuses
            Assert.True(Ui.WaitFor(() => lAddIn.isLicenceSuspend, 30000), "not suspended");
            Assert.False(string.IsNullOrEmpty((string)Registry.GetValue(AddIn.Key, "LicenceData", null)));
            // the warning offers a new request, the composer's body is locked
            Assert.True(Ui.WaitFor(() => lWarning.Visible && lComposer.Controls.Find("btnRefreshLicence", true)[0].Visible
                && !lComposer.Controls.Find("paBody", true)[0].Enabled));

            string lAccount = fGateway.Post("accountinfo.php", "userid=demo&pass=demo-pass");
            Ui.Invoke(() =>
            {
                // setEntryList puts the number into the editor directly, without typing.
                AddIn.Private<MSISDNEditBox>(lComposer, "fMSISDNEditBox").setEntryList(new List<string> { "+49 171 2345678" });
                lComposer.Controls.Find("tbMessage", true)[0].Text = "Lizenztest";
            });
            // The private click handler is invoked by reflection and posted, so the error box can
            // be answered while the test waits.
            Ui.Post(() => typeof(FormRegionSMSComposer).GetMethod("BuSendSMS_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lComposer, new object[] { null, EventArgs.Empty }));
            // This is the exact text the dialog log records: the form name, then header and
            // message.
            string lRefused = "FormMessageBox: " + lAddIn.readRessourceString("FormSMSComposer_HdrErrorBox") + ": " + lAddIn.readRessourceString("FormSMSComposer_ErrorLicenceInvalid");
            Assert.True(Ui.WaitFor(() => Dialogs.All().Contains(lRefused)), Dialogs.All());
            // Equal account info before and after shows the refused send never reached the
            // gateway.
            Assert.Equal(lAccount, fGateway.Post("accountinfo.php", "userid=demo&pass=demo-pass"));
            Assert.Equal(0, AddIn.Folder(Outlook.OlDefaultFolders.olFolderSentMail).Items.Count);

            // The suspension is read back from the stored data after a restart.
            Assert.True(StartTests.Restart(fGateway).isLicenceSuspend);
        }

        // the licence's state from its stored data, none of it valid: rows are ID, invalidated, days to termination, days to refresh
        [Theory]
        [InlineData("L-1", true, 20, 10, true, false)]
        [InlineData("", false, 20, 10, false, false)]
        [InlineData("L-1", false, -40, -50, true, true)]
        [InlineData("L-1", false, -10, -20, false, true)]
        public void CheckMPLicence_Branches(string aID, bool aInvalidated, int aTermination, int aRefresh, bool aSuspend, bool aDoRefresh)
        {
            // an add-in not started: its licence data only, no request, nothing stored
            PrireFen lAddIn = new PrireFen(Globals.Factory ?? new Microsoft.Office.Tools.Outlook.Factory(), null);
            // Local and stored key, GUID and hardware ID match in every row, so only ID,
            // invalidation and dates vary.
            LicenceData lData = new LicenceData
            {
                ID = aID, Key = "K", LocKey = "K", GUID = "G", LocGUID = "G", HWID = "H", LocHWID = "H", isInvalidated = aInvalidated,
                TerminationDate = DateTime.Today.AddDays(aTermination).ToString("yyyyMMdd"), RefreshDate = DateTime.Today.AddDays(aRefresh).ToString("yyyyMMdd")
            };
            typeof(PrireFen).GetField("fLicenceData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lAddIn, lData);
            bool lResult = (bool)typeof(PrireFen).GetMethod("checkMPLicence", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lAddIn, null);
            // Every row expects a false result and isValid false. Only doSuspend and doRefresh
            // differ: an invalidated licence gives suspend alone, an empty ID neither, and dates
            // 40 and 50 days past give both. Dates 10 and 20 days past give refresh alone.
            Assert.Equal(new[] { false, false, aSuspend, aDoRefresh }, new[] { lResult, lData.isValid, lData.doSuspend, lData.doRefresh });
        }
    }
}
