/*
 * Has a second gateway account send an SMS to the demo account's number and runs the receiver poll
 * callback once. It expects the message in the Inbox as a sent IPM.SMS item whose sender is the
 * matching Outlook contact.
 */
using System;
using System.Linq;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class IncomingTests
    {
        private readonly Gateway fGateway;
        public IncomingTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        [Fact]
        public void ReceiverPull_FilesSMSInInboxWithSenderResolvedToContact()
        {
            AddIn.Start(fGateway);
            // Anna (account "anna", fixed sender +491712345678) writes to the demo account's number
            Assert.StartsWith("SEND_OK", fGateway.Post("smssend.php", "userid=anna&pass=anna-pass&destaddr=%2B4917000000001&text=Bis+gleich"));

            Globals.PrireFen.cbTimerReceiverPull(null);
            // Single on the body fails if the poll filed the message none or several times.
            Outlook.MailItem lItem = AddIn.Folder(Outlook.OlDefaultFolders.olFolderInbox).Items.Cast<Outlook.MailItem>().Single(i => i.Body == "Bis gleich");
            Assert.Equal("IPM.SMS", lItem.MessageClass);
            Assert.True(lItem.Sent);
            Assert.Equal("anna.berger@example.com", lItem.Sender.Address);   // Anna's contact, not the gateway's one-off sender
        }
    }
}
