/*
 * Builds the preview form region for an SMS item, shows it and reads its controls. After a send
 * and one delivery-report poll, each recipient must have a grid row with number, display name and
 * German state text. The second test builds a bare IPM.SMS item with no sender, presses Reply and
 * expects a composer region in the active inspector.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class ReadingPaneTests
    {
        private readonly Gateway fGateway;
        public ReadingPaneTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        [Fact]
        public void SentItem_ShowsRecipientsAndStatePerSMS()
        {
            // Locale "de" is written before the add-in starts, so it loads German texts.
            AddIn.Start(fGateway, true, () => Microsoft.Win32.Registry.SetValue(AddIn.Key, "Locale", "de"));   // the texts below are German
            Outlook.MailItem lItem = Composer.Send(Composer.New(), "Anna Berger; 0151 23456789", "Hallo");
            Globals.PrireFen.cbTimerDLRPull(null);

            // The region is built and shown on the UI thread, and returned for the checks.
            Control lPane = Ui.Invoke(() => { Control lRegion = Windows.Region(lItem, Outlook.OlFormRegionMode.olFormRegionPreview, null); ((Microsoft.Office.Tools.Outlook.FormRegionBase)lRegion).HostShow(); return lRegion; });
            Assert.IsType<FormRegionSMSReadingPane>(lPane);
            string[][] lRows = Ui.Invoke(() => AddIn.Private<DataGridView>(lPane, "dgvDLRList").Rows.Cast<DataGridViewRow>()
                .Select(r => new[] { (string)r.Cells[1].Value, (string)r.Cells[2].Value, (string)r.Cells[4].Value }).ToArray());
            Assert.Equal(2, lRows.Length);
            // The contact's row uses the resolved display name, while the typed number's row keeps
            // the number as typed.
            Assert.Equal(new[] { "+491712345678", "Anna Berger(+49 171 2345678)" }, lRows[0].Take(2));
            // Only the end of the state text is compared.
            Assert.EndsWith(": zugestellt", lRows[0][2]);
            Assert.Equal(new[] { "+4915123456789", "0151 23456789" }, lRows[1].Take(2));
            Assert.EndsWith("Zustellung fehlgeschlagen (Teilnehmer unbekannt)", lRows[1][2]);
            // Only the resolved contact is preceded by U+FEFF; the typed number is not.
            Assert.Equal("\uFEFFAnna Berger(+49 171 2345678); 0151 23456789", Ui.Invoke(() => AddIn.Private<MSISDNEditBox>(lPane, "fToMSISDNEditBox").Text));
        }

        // an SMS without a sender, which the pane shows with an empty sender, can be answered
        [Fact]
        public void ItemWithoutSender_ReplyOpensComposer()
        {
            AddIn.Start(fGateway);
            Outlook.MailItem lItem = (Outlook.MailItem)new Outlook.Application().CreateItem(Outlook.OlItemType.olMailItem);
            lItem.MessageClass = "IPM.SMS";
            lItem.Body = "Hallo";
            Ui.Invoke(() =>
            {
                Control lPane = Windows.Region(lItem, Outlook.OlFormRegionMode.olFormRegionPreview, null);
                ((Microsoft.Office.Tools.Outlook.FormRegionBase)lPane).HostShow();
                AddIn.Private<ToolStripButton>(lPane, "tbActionReply").PerformClick();
            });
            // Passes once the active inspector's regions hold a composer.
            Assert.True(Ui.WaitFor(() => Globals.FormRegions[new Outlook.Application().ActiveInspector()].frmSMSComposer != null));
        }
    }
}
