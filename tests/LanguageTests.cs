/*
 * Opens the settings dialog through the ribbon's button handler; the dialog callback selects
 * English and saves. The test waits until an already open composer's Send button changes from
 * "Senden" to "Send" and then reads the stored Locale.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class LanguageTests
    {
        private readonly Gateway fGateway;
        public LanguageTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        [Fact]
        public void EnglishChosenInSettings_ChangesOpenComposerTexts()
        {
            PrireFen lAddIn = AddIn.Start(fGateway);
            RibbonCustomManager lRibbon = (RibbonCustomManager)lAddIn.HostRibbon;
            FormRegionSMSComposer lComposer = Windows.NewComposer();
            Button lSend = (Button)lComposer.Controls.Find("BuSendSMS", true)[0];
            // The precondition is a German start, so the later change can be seen.
            Assert.Equal("Senden", Ui.Invoke(() => lSend.Text));
            Dialogs.Answer = aForm =>
            {
                if (aForm is FormSMSSettings)
                {
                    ComboBox lLanguage = (ComboBox)aForm.Controls.Find("cbUILanguage", true)[0];
                    lLanguage.SelectedIndex = lLanguage.FindStringExact("English");
                    ((Button)aForm.Controls.Find("BuSaveSetup", true)[0]).PerformClick();
                }
                return DialogResult.OK;
            };
            // The handler is posted, so the settings dialog is answered by the callback while the
            // test waits.
            Ui.Post(() => lRibbon.BuOpenSMSSettings_Click(new StartTests.RibbonButton("BuOpenSMSSettings")));
            Assert.True(Ui.WaitFor(() => lSend.Text == "Send"), Dialogs.All());
            // The saved choice is stored as "en" under the add-in's registry key.
            Assert.Equal("en", Registry.GetValue(AddIn.Key, "Locale", null));
        }
    }
}
