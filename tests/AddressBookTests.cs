/*
 * Drives the contact select dialog from an SMS composer. A Dialogs.Answer callback handles the
 * dialog when it comes up: it picks the "Contacts" address list, searches for "anna" and then
 * "Team", and adds the single hit of each before pressing OK. The test then waits for the
 * composer's recipient editor to hold both entries.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PrireFen.Tests
{
    /// <summary>
    /// xUnit runs the test classes of one collection one after another, so the classes marked
    /// "AddIn" never share the add-in at the same time.
    /// </summary>
    [Collection("AddIn")]
    public class AddressBookTests
    {
        private readonly Gateway fGateway;
        public AddressBookTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        [Fact]
        public void SelectDialog_SearchAddContactAndGroup_OkHandsThemToComposer()
        {
            AddIn.Start(fGateway);
            FormRegionSMSComposer lComposer = Composer.New();
            Dialogs.Answer = aForm =>
            {
                // Any other form the callback sees is confirmed with OK.
                if (!(aForm is FormContactSelectDialog)) return DialogResult.OK;
                ComboBox lBook = Control<ComboBox>(aForm, "cBAddressBook");
                if (lBook.SelectedItem == null) return DialogResult.None;   // not shown yet
                // Single fails the test unless exactly one list is named "Contacts"; entries with
                // a null AddressList are skipped before their name is read.
                lBook.SelectedItem = lBook.Items.Cast<AddressListSelectItem>().Single(i => i.AddressList != null && i.AddressList.Name == "Contacts");
                foreach (string lSearch in new[] { "anna", "Team" })
                {
                    Control<TextBox>(aForm, "tBSearch").Text = lSearch;
                    Control<Button>(aForm, "buSearch").PerformClick();
                    DataGridView lGrid = Control<DataGridView>(aForm, "dGVContacts");
                    lGrid.ClearSelection();
                    // Single also requires each search to leave exactly one row in the grid, so
                    // "anna" and "Team" must each match one entry.
                    lGrid.Rows.Cast<DataGridViewRow>().Single().Selected = true;
                    Control<Button>(aForm, "buAddContact").PerformClick();
                }
                Control<Button>(aForm, "buOk").PerformClick();
                return aForm.DialogResult;
            };
            Ui.Post(() => lComposer.OpenSelectDlg());

            MSISDNEditBox lEditor = AddIn.Private<MSISDNEditBox>(lComposer, "fMSISDNEditBox");
            // When the editor stays empty, the failure message lists every dialog seen.
            Assert.True(Ui.WaitFor(() => lEditor.Text != ""), Dialogs.All());
            // The contact comes with its number in parentheses and the group by name alone; a
            // U+FEFF precedes the contact and a U+202F precedes the group.
            Assert.Equal("\uFEFFAnna Berger (+49 171 2345678); \u202FTeam", Ui.Invoke(() => lEditor.Text));
        }

        private static T Control<T>(Form aForm, string aName) where T : Control
        {
            // Passing true makes Find search nested containers too; Single fails on a missing or
            // duplicated name, and the cast fails on a wrong control type.
            return (T)aForm.Controls.Find(aName, true).Single();
        }
    }
}
