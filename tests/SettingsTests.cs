/*
 * Drives the add-in's SMS settings dialog and checks the settings it keeps in the registry. Each
 * test starts a fresh add-in on the shared gateway and installs a Dialogs.Answer callback. The
 * Dialogs timer calls that callback for every modal form it finds, so the callback is what types
 * into the dialog and presses its buttons. The ribbon handler is posted to the UI thread, and the
 * test waits for a flag the handler sets when it returns. Persisted values are checked in the
 * registry directly, or through private fSetting_ fields read by reflection after a restart.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class SettingsTests
    {
        private readonly Gateway fGateway;
        public SettingsTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        /// <summary>
        /// Searches the whole control tree by name and clicks the first match; it throws if nothing
        /// matches. PerformClick runs the click handler at once on the calling thread, which is why
        /// callers run it inside the form's BeginInvoke.
        /// </summary>
        private static void Press(Form aForm, string aButton) { ((Button)aForm.Controls.Find(aButton, true)[0]).PerformClick(); }

        // the ribbon's SMS settings button, until its handler returns
        private static void OpenFromRibbon(PrireFen aAddIn)
        {
            // Written by the posted handler and read by WaitFor through Ui.Invoke, so both the
            // write and the read happen on the UI thread.
            bool lDone = false;
            // Posted rather than invoked: Control.Invoke has no timeout, so a dialog that never
            // closes would hang the test. Posting turns it into a WaitFor failure that lists the
            // dialogs seen.
            Ui.Post(() => { ((RibbonCustomManager)aAddIn.HostRibbon).BuOpenSMSSettings_Click(new StartTests.RibbonButton("BuOpenSMSSettings")); lDone = true; });
            Assert.True(Ui.WaitFor(() => lDone), Dialogs.All());
        }

        /// <summary>
        /// aValues is a flat list of name/value pairs, so each name is followed by its expected
        /// value. Equals compares boxed values, so types must match: an int 7 does not equal 7.0,
        /// and a balance must be given as a double like 0.0. An unknown name finds no field and
        /// throws. Every mismatch is collected first, so one failure reports all the differing
        /// fields.
        /// </summary>
        private static void AssertSettings(PrireFen aAddIn, object[] aValues)
        {
            List<string> lDifferences = new List<string>();
            for (int i = 0; i < aValues.Length; i += 2)
            {
                object lValue = typeof(PrireFen).GetField("fSetting_" + aValues[i], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aAddIn);
                if (!Equals(lValue, aValues[i + 1])) lDifferences.Add(aValues[i] + " = " + lValue + ", expected " + aValues[i + 1]);
            }
            Assert.True(lDifferences.Count == 0, string.Join("; ", lDifferences));
        }

        [Fact]
        public void Dialog_TestRejectsWrongPassword_SaveStoresAccountEncrypted_NewStartReadsIt()
        {
            // Started without an account, so the dialog opens with empty user fields.
            PrireFen lAddIn = AddIn.Start(fGateway, false);
            bool lAnswered = false;
            // pressed after the answer: Test opens a message box, which the answerer answers in turn
            Dialogs.Answer = aForm =>
            {
                // Anything else, such as the message box that Test opens, is closed with OK.
                if (!(aForm is FormSMSSettings)) return DialogResult.OK;
                // The timer calls the answerer on every tick while the form stays open. lAnswered
                // makes sure the typing and clicks are queued only once.
                if (!lAnswered) aForm.BeginInvoke((Action)(() =>
                {
                    Dialogs.SetText(aForm, "tbUserID", "demo");
                    Dialogs.SetText(aForm, "tbUserPass", "wrong-pass");
                    // The test result is shown in a modal box whose own loop keeps the timer
                    // running, so the box is answered and the click returns before the next step.
                    Press(aForm, "BuTestSetup");
                    Dialogs.SetText(aForm, "tbUserPass", "demo-pass");
                    Press(aForm, "BuSaveSetup");
                }));
                lAnswered = true;
                // None leaves the settings form open; the queued Save is what ends it.
                return DialogResult.None;
            };
            OpenFromRibbon(lAddIn);
            Assert.Equal("demo", Registry.GetValue(AddIn.Key, "UserID", null));
            Assert.Contains("FormMessageBox: " + lAddIn.readRessourceString("FormSMSSettings_MsgHeader_TestLoginData"), Dialogs.All());
            Assert.Contains("authentication failed (unknown user or wrong password)", Dialogs.All());
            // The password must be stored, but not as its plain text.
            string lStored = (string)Registry.GetValue(AddIn.Key, "UserPass", "");
            Assert.False(string.IsNullOrEmpty(lStored));
            Assert.DoesNotContain("demo-pass", lStored);

            // Reading back after a restart shows that the stored form is decrypted to the same
            // password.
            lAddIn = StartTests.Restart(fGateway);
            Assert.Equal("demo", lAddIn.UserID);
            Assert.Equal("demo-pass", lAddIn.UserPass);
            Assert.True(lAddIn.SetupValidated);
            Assert.False(lAddIn.SetupNeeded);
        }

        // an account with a fixed sender: the box shows it, the user's own sender stays saved however often the account is read
        [Fact]
        public void FixedSender_TestedTwice_OwnSenderKept()
        {
            PrireFen lAddIn = AddIn.Start(fGateway, false);
            lAddIn.UserID = "anna";
            lAddIn.UserPass = "anna-pass";
            lAddIn.Source = "Praxis";
            string lShown = null;
            Dialogs.Answer = aForm =>
            {
                if (!(aForm is FormSMSSettings)) return DialogResult.OK;
                // lShown starts as null and becomes "" once this action is queued, so the action
                // is queued only once. The queued action then overwrites it with the text box's
                // content.
                if (lShown == null) aForm.BeginInvoke((Action)(() =>
                {
                    Press(aForm, "BuTestSetup");
                    // Testing a second time reads the account again. This must not overwrite the
                    // user's own sender.
                    Press(aForm, "BuTestSetup");
                    lShown = aForm.Controls.Find("tbSource", true)[0].Text;
                    Press(aForm, "BuSaveSetup");
                }));
                lShown = lShown ?? "";
                return DialogResult.None;
            };
            OpenFromRibbon(lAddIn);
            // The box shows the account's fixed sender that the gateway reports, not the user's
            // "Praxis".
            Assert.Equal("+491712345678", lShown);
            Assert.Equal("Praxis", Registry.GetValue(AddIn.Key, "SourceID", null));
        }

        [Fact]
        public void SettingsPassword_OpeningAsksForIt_WrongOneRefused()
        {
            // The password is saved and then restarted into, so the check runs on the password as
            // loaded from the registry.
            PrireFen lAddIn = AddIn.Start(fGateway);
            lAddIn.EnableSettingPass = true;
            lAddIn.SettingPass = "geheim";
            lAddIn.saveSettings();
            lAddIn = StartTests.Restart(fGateway);
            foreach (string lTyped in new[] { "falsch", "geheim" })
            {
                // Clearing each pass resets both the recorded dialogs and the answerer, so each
                // pass sees only its own dialogs.
                Dialogs.Clear();
                Dialogs.Answer = aForm =>
                {
                    if (aForm is FormPasswordDialog) Dialogs.SetText(aForm, "tbPassword", lTyped);
                    // The password box is filled and confirmed with OK; the settings form, if it
                    // opens, is closed with Cancel.
                    return aForm is FormSMSSettings ? DialogResult.Cancel : DialogResult.OK;
                };
                OpenFromRibbon(lAddIn);
                string lSeen = Dialogs.All();
                Assert.StartsWith("FormPasswordDialog", lSeen);
                // Only the password that matches the saved one gets through to the settings form.
                // The other one instead shows the mismatch message box.
                Assert.Equal(lTyped == "geheim", lSeen.Contains("FormSMSSettings"));
                Assert.Equal(lTyped == "falsch", lSeen.Contains("FormMessageBox: " + lAddIn.readRessourceString("RibbonManager_SettingsPasswordNotMatchHdr")));
            }
        }

        [Fact]
        public void LoadSettings_FreshRegistry_GivesDefaults()
        {
            // Start still writes the gateway URLs and timer delays, so "fresh" means that no other
            // value exists yet.
            PrireFen lAddIn = AddIn.Start(fGateway, false);
            AssertSettings(lAddIn, new object[] {
                "UserID", "", "UserPass", "", "SetupNeeded", true, "Validated", false, "Source", "", "MSISDN", "", "AllowedMSISDNSchema", "DE|FN",
                "EnableSettingPass", false, "SettingPass", "", "EnabledComposerSourceEditor", true, "EnableMaxMessageCountEditor", true,
                "VisibilityComposerSourceEditor", 0, "MaxConcatMessageCount", 7, "UserMaxConcatMessageCount", 7, "EnablePrepaidInfo", true,
                "DefaultCountryPrefix", "0049", "AccountCountryPrefix", "0049", "AccInfoSenderEnabled", true, "AccInfoReceiverEnabled", true,
                "AccInfoPrepaidEnabled", false, "AccInfoPrepaidBalance", 0.0, "AccInfoFixedSenderEnabled", false, "AccInfoFixedSenderValue", "",
                "AllowShortCodeAsMSISDN", false, "AllowLandlineAsMSISDN", false, "AllowShortCodeAsSourceID", false, "AllowLandlineAsSourceID", true,
                "HTTPTimeout", 30000, "EnableDebugMessages", false, "ProxyUser", "", "ProxyPass", "" });
        }

        // every value saveSettings(true) writes comes back from the next start's loadSettings
        [Fact]
        public void SaveSettingsExt_NewStartLoadsTheSameValues()
        {
            // Values must have the exact type of the private field they go into (int, double, bool
            // or string), or SetValue throws.
            object[] lValues = {
                "UserID", "anna", "UserPass", "anna-pass", "Source", "Praxis", "MSISDN", "+491712345678", "Locale", "en", "AllowedMSISDNSchema", "DE",
                "Validated", true, "EnableSettingPass", true, "SettingPass", "geheim", "EnabledComposerSourceEditor", false,
                "EnableMaxMessageCountEditor", false, "VisibilityComposerSourceEditor", 3, "UserMaxConcatMessageCount", 4, "EnablePrepaidInfo", false,
                "AccountCountryPrefix", "0043", "AccInfoSenderEnabled", false, "AccInfoReceiverEnabled", false, "AccInfoPrepaidEnabled", true,
                "AccInfoPrepaidBalance", 12.34, "AccInfoFixedSenderEnabled", true, "AccInfoFixedSenderValue", "Praxis",
                "DefaultCountryPrefix", "0041", "AllowShortCodeAsSourceID", true, "AllowLandlineAsSourceID", false, "MaxConcatMessageCount", 5 };
            PrireFen lAddIn = AddIn.Start(fGateway, false);
            // Written straight into the private fields, past any property logic, so saving is
            // tested on its own.
            for (int i = 0; i < lValues.Length; i += 2)
                typeof(PrireFen).GetField("fSetting_" + lValues[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lAddIn, lValues[i + 1]);
            lAddIn.saveSettings(true);
            // Restart copies the registry left by this instance and its shutdown, and the next
            // instance loads from it.
            AssertSettings(StartTests.Restart(fGateway), lValues);
        }
    }
}
