/*
 * Sends SMS through the composer and then calls the delivery-report poll callback directly. The
 * test checks the per-recipient state properties, the reason-code text, the clearing of the
 * waiting flag and the stopping of the poll timer. The second test dates an item back four days
 * and points the first API host at a closed port, so fetching fails. The item must then be given
 * up.
 */
using System;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class DeliveryTests
    {
        private readonly Gateway fGateway;
        public DeliveryTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        [Fact]
        public void DLRPull_MovesStatesAndStopsWhenNonePending()
        {
            AddIn.Start(fGateway);
            Outlook.MailItem lItem = Composer.Send(Composer.New(), "Anna Berger; 0151 23456789", "Hallo");
            Outlook.MailItem lSecond = Composer.Send(Composer.New(), "Jonas Keller", "Hallo");

            // Calling the callback with a null state runs one poll at once on the test thread,
            // without waiting for the timer.
            Globals.PrireFen.cbTimerDLRPull(null);
            Assert.Equal(2, Composer.Prop(lSecond, "SMSDLRState0"));   // each waiting item, not only the first found
            Assert.Equal(2, Composer.Prop(lItem, "SMSDLRState0"));
            // The second recipient ends in another state than the first, and its reason-code text
            // is the one for code 001.
            Assert.Equal(4, Composer.Prop(lItem, "SMSDLRState1"));
            Assert.Equal(Globals.PrireFen.getRessourceString("DeliveryReasonCode_001"), Composer.Prop(lItem, "SMSDLRStateRCStr1"));
            Assert.False(Composer.Prop(lItem, "SMSHandleDLRRequest"));
            // The timer's due_time_ms field is read by reflection, so the check depends on that
            // private field name of the runtime's Timer.
            Assert.Equal(-1L, AddIn.Private<long>(Globals.PrireFen.TimerDLRPull, "due_time_ms"));   // the poll timer stopped

            // nothing pending: the next poll leaves the item alone
            Globals.PrireFen.cbTimerDLRPull(null);
            // The request count stays at 1, showing the second poll did not ask again.
            Assert.Equal(1, Composer.Prop(lItem, "SMSDLRRequestCount"));
        }

        // three days after sending, an item whose reports can't be fetched is given up as expired
        [Fact]
        public void DLRPull_TimeoutWhileFetchFails_EndsPolling()
        {
            PrireFen lAddIn = AddIn.Start(fGateway);
            Outlook.MailItem lItem = Composer.Send(Composer.New(), "Anna Berger", "Hallo");
            // Four days back is past the three-day limit named above.
            lItem.UserProperties["SMSSendDate"].Value = DateTime.Now.AddDays(-4);
            // The host list array is changed in place, so the add-in's next call goes to the
            // closed port.
            AddIn.Private<string[]>(lAddIn, "apiAPIHostList")[0] = "http://127.0.0.1:" + ApiTests.ClosedPort();

            lAddIn.cbTimerDLRPull(null);
            Assert.Equal(6, Composer.Prop(lItem, "SMSDLRState0"));
            Assert.False(Composer.Prop(lItem, "SMSHandleDLRRequest"));
        }
    }
}
