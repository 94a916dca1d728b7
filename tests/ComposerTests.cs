/*
 * Sends SMS through the composer as a user would and checks the Outlook item left behind. Checks
 * cover the per-recipient user properties, filing in Sent Items, the gateway's report for each
 * recorded message ID, the expansion of groups and global address list entries into members, and
 * refusal of empty text or a bad number with a message. The Composer helper fills the recipient
 * editor and the message box on the UI thread, clicks Send, waits until the send worker is idle
 * and returns the composer's item, sent or not.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class ComposerTests
    {
        private readonly Gateway fGateway;
        public ComposerTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        [Fact]
        public void Send_ToContactAndTypedNumber_FilesItemInSentItems()
        {
            AddIn.Start(fGateway);
            Outlook.MailItem lItem = Composer.Send(Composer.New(), "Anna Berger; 0151 23456789", "Hallo Anna");

            Assert.Same(AddIn.Folder(Outlook.OlDefaultFolders.olFolderSentMail), lItem.Parent);
            Assert.True(lItem.Sent);
            Assert.Equal("Hallo Anna", lItem.Body);
            // SMSCount gives the number of recipients, and the indexed properties SMSMSISDN0,
            // SMSMSISDN1 and so on follow the order typed; the national 0151 23456789 is stored as
            // +4915123456789.
            Assert.Equal(2, Composer.Prop(lItem, "SMSCount"));
            Assert.Equal("+491712345678", Composer.Prop(lItem, "SMSMSISDN0"));
            Assert.Equal("+4915123456789", Composer.Prop(lItem, "SMSMSISDN1"));
            // The stored display name has no space before the parenthesis.
            Assert.Equal("Anna Berger(+49 171 2345678)", Composer.Prop(lItem, "SMSDisplayName0"));
            Assert.Equal("Anna Berger; 0151 23456789", Composer.Prop(lItem, "Recipients"));
            // This flag stays true until the delivery-report poll is done with the item, as the
            // delivery tests check.
            Assert.True(Composer.Prop(lItem, "SMSHandleDLRRequest"));
            // the gateway has both under the IDs the item recorded
            Assert.Contains("dnrc:000", fGateway.Post("smsstate.php", "userid=demo&pass=demo-pass&msgid=" + Composer.Prop(lItem, "SMSID0")));
            Assert.Contains("dnrc:001", fGateway.Post("smsstate.php", "userid=demo&pass=demo-pass&msgid=" + Composer.Prop(lItem, "SMSID1")));
            // An empty string from Dialogs.All means no dialog was shown during the send.
            Assert.Equal("", Dialogs.All());
        }

        // a group's members: a contact, a user of the global address list, a number; a global list's group and user
        [Fact]
        public void Send_ToGroupsAndGlobalAddressList_ReachesEachMember()
        {
            AddIn.Start(fGateway);
            Outlook.MailItem lItem = Composer.Send(Composer.New(), "Projekt; Max Braun", "Hallo");
            // "Projekt" expands to three numbers and "Max Braun" adds one; Assert.Equal compares
            // the sequences, so order counts.
            Assert.Equal(new[] { "+491712345678", "+491601112223", "+491605556667", "+4915122334455" },
                Enumerable.Range(0, (int)Composer.Prop(lItem, "SMSCount")).Select(i => (string)Composer.Prop(lItem, "SMSMSISDN" + i)));
            lItem = Composer.Send(Composer.New(), "Vertrieb", "Hallo");
            Assert.Equal(2, Composer.Prop(lItem, "SMSCount"));
            Assert.Equal("", Dialogs.All());
        }

        /// <summary>
        /// Rows: text of only spaces, and a number too short to parse.
        /// </summary>
        [Theory]
        [InlineData("Anna Berger", "  ", "FormSMSComposer_MsgErrorEmptyMessage")]
        [InlineData("0151 12", "Hallo", "FormSMSComposer_MsgInputInvalidMSISDN")]
        public void Send_Refused_ShowsMessageAndSendsNothing(string aRecipients, string aText, string aMessageID)
        {
            AddIn.Start(fGateway);
            FormRegionSMSComposer lComposer = Composer.New();
            Outlook.MailItem lItem = Composer.Send(lComposer, aRecipients, aText);

            // The refusal text must be among the dialogs shown.
            Assert.Contains(Globals.PrireFen.readRessourceString(aMessageID), Dialogs.All());
            // No SMSCount property means nothing was recorded as sent.
            Assert.Null(lItem.UserProperties["SMSCount"]);
            Assert.NotSame(AddIn.Folder(Outlook.OlDefaultFolders.olFolderSentMail), lItem.Parent);
        }
    }

    // the composer used as a user uses it
    internal static class Composer
    {
        public static FormRegionSMSComposer New()
        {
            return Windows.NewComposer();
        }

        // fills recipients and text, presses Send and waits for the send worker; the composer's item
        public static Outlook.MailItem Send(FormRegionSMSComposer aComposer, string aRecipients, string aText)
        {
            // Invoke blocks until both texts are set on the UI thread.
            Ui.Invoke(() =>
            {
                AddIn.Private<MSISDNEditBox>(aComposer, "fMSISDNEditBox").Text = aRecipients;
                AddIn.Private<RichTextBox>(aComposer, "tbMessage").Text = aText;
            });
            // The click is posted, and the end of the send is found by polling IsBusy on the send
            // worker.
            Ui.Post(() => AddIn.Private<Button>(aComposer, "BuSendSMS").PerformClick());
            Assert.True(Ui.WaitFor(() => !AddIn.Private<System.ComponentModel.BackgroundWorker>(aComposer, "backgroundWorkerSendSMS").IsBusy));
            // The item is returned whether the send went through or was refused; the refusal test
            // relies on this.
            return (Outlook.MailItem)aComposer.OutlookItem;
        }

        public static dynamic Prop(Outlook.MailItem aItem, string aName)
        {
            Outlook.UserProperty lProp = aItem.UserProperties[aName];
            // Null when the property is absent. The dynamic result lets callers compare directly
            // with ints, strings or bools.
            return lProp == null ? null : lProp.Value;
        }
    }
}
