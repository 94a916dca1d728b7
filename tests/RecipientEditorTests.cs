using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class RecipientEditorTests
    {
        private readonly Gateway fGateway;
        public RecipientEditorTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        [Fact]
        public void Editor_ResolvesNamesReportsUnknownAndDisbandsGroup()
        {
            AddIn.Start(fGateway);
            FormRegionSMSComposer lComposer = Composer.New();
            MSISDNEditBox lEditor = AddIn.Private<MSISDNEditBox>(lComposer, "fMSISDNEditBox");
            Ui.Invoke(() => lEditor.Text = "lena; team; Niemand; 0151 23456789");

            // Check Names: names resolved and marked, an unknown name reported, a number left as it is
            Ui.Post(() => lComposer.CheckNames());
            Assert.True(Ui.WaitFor(() => lEditor.Text.Contains("(")));
            Assert.Equal("\uFEFFLena Hoffmann(+49 160 1112223); \u202FTeam; Niemand; 0151 23456789", Ui.Invoke(() => lEditor.Text));
            Assert.Equal(1, Dialogs.Seen.Count);
            Assert.Contains(string.Format(Globals.PrireFen.readRessourceString("FormSMSComposer_MsgResolveNameError"), "Niemand"), Dialogs.All());

            // typing inside the group asks to disband it; OK puts its members in its place
            Ui.Post(() =>
            {
                lEditor.Select(lEditor.Text.IndexOf("Team") + 2, 0);
                typeof(MSISDNEditBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lEditor, new object[] { new KeyPressEventArgs('x') });
            });
            Assert.True(Ui.WaitFor(() => !lEditor.Text.Contains("Team")));
            Assert.Equal("\uFEFFLena Hoffmann(+49 160 1112223); \uFEFFAnna Berger(+49 171 2345678); \uFEFFJonas Keller(0172 3456789); Niemand; 0151 23456789",
                Ui.Invoke(() => lEditor.Text));
            Assert.Contains(Globals.PrireFen.getRessourceString("DisbandGroupBoxMsg"), Dialogs.All());

            // keys typed one by one that spell a group's name are taken as typed, with no question
            Ui.Invoke(() => lEditor.Text = "");
            int lSeen = Dialogs.Seen.Count;
            MethodInfo lWndProc = typeof(RichTextBox).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char lKey in "Team")
                Ui.Invoke(() => lWndProc.Invoke(lEditor, new object[] { Message.Create(lEditor.Handle, 0x0102 /* WM_CHAR */, (IntPtr)lKey, IntPtr.Zero) }));
            Assert.Equal("Team", Ui.Invoke(() => lEditor.Text));
            Assert.Equal(lSeen, Dialogs.Seen.Count);
        }
    }
}
