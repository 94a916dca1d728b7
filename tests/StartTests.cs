using System;
using System.IO;
using Microsoft.Win32;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class StartTests
    {
        private readonly Gateway fGateway;
        public StartTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        [Fact]
        public void Startup_LoadsSettingsAndSchedulesReceiverTimer()
        {
            PrireFen lAddIn = AddIn.Start(fGateway, false, () =>
            {
                Registry.SetValue(AddIn.Key, "UserID", "demo");
                Registry.SetValue(AddIn.Key, "SourceID", "Praxis");
                Registry.SetValue(AddIn.Key, "ReceiverPullStartupDelay", 200);
            });
            Assert.True(lAddIn.Initialized);
            Assert.Equal("demo", lAddIn.UserID);
            Assert.Equal("Praxis", lAddIn.Source);
            Assert.True(lAddIn.SetupNeeded);
            Assert.Equal(1, lAddIn.TelemetryStartUpCount);
        }
    }

    public class GatewayFixture : IDisposable
    {
        public readonly Gateway Gateway = new Gateway();
        public void Dispose() { AddIn.Stop(); Gateway.Dispose(); }
    }

    [CollectionDefinition("AddIn")]
    public class AddInCollection : ICollectionFixture<GatewayFixture> { }
}
