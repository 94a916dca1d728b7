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

            Globals.PrireFen.cbTimerDLRPull(null);
            Assert.Equal(2, Composer.Prop(lItem, "SMSDLRState0"));
            Assert.Equal(4, Composer.Prop(lItem, "SMSDLRState1"));
            Assert.Equal(Globals.PrireFen.getRessourceString("DeliveryReasonCode_001"), Composer.Prop(lItem, "SMSDLRStateRCStr1"));
            Assert.False(Composer.Prop(lItem, "SMSHandleDLRRequest"));
            Assert.Equal(-1L, AddIn.Private<long>(Globals.PrireFen.TimerDLRPull, "due_time_ms"));   // the poll timer stopped

            // nothing pending: the next poll leaves the item alone
            Globals.PrireFen.cbTimerDLRPull(null);
            Assert.Equal(1, Composer.Prop(lItem, "SMSDLRRequestCount"));
        }
    }
}
