/*
 * Checks that a restart loads the saved settings and pulls waiting SMS into the Inbox. Also holds
 * the restart helper and the xUnit collection that shares one gateway process across the "AddIn"
 * classes. xUnit runs the tests of one collection one after another, so the single add-in and
 * registry key are never used by two tests at once.
 */
using System;
using System.Linq;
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
        public void Startup_LoadsSettingsAndPullsWaitingSMSIntoInbox()
        {
            // a gateway of its own, so the SMS waiting in its data is still there
            using (Gateway lGateway = new Gateway())
            {
                PrireFen lAddIn = AddIn.Start(lGateway);
                lAddIn.Source = "Praxis";
                lAddIn.saveSettings();
                // The preset runs after the copied values, so it overrides the hour-long delay
                // that Start wrote and lets the receiver pull run shortly after start.
                lAddIn = Restart(lGateway, () => Registry.SetValue(AddIn.Key, "ReceiverPullStartupDelay", 200));
                Assert.True(lAddIn.Initialized);
                Assert.Equal("demo", lAddIn.UserID);
                Assert.Equal("demo-pass", lAddIn.UserPass);
                Assert.Equal("Praxis", lAddIn.Source);
                // Polls the Inbox on the UI thread for up to the default 15 seconds.
                Assert.True(Ui.WaitFor(() => AddIn.Folder(Outlook.OlDefaultFolders.olFolderInbox).Items.OfType<Outlook.MailItem>()
                    .Any(aItem => aItem.Body == "Hallo, kommst du heute Abend zum Treffen?")), "no SMS in the Inbox");
            }
        }

        // a new start on the registry the last add-in left (its shutdown included)
        internal static PrireFen Restart(Gateway aGateway, Action aPreset = null)
        {
            // Stopping first runs HostShutdown, so whatever it writes is already in the registry
            // when it is read.
            AddIn.Stop();
            RegistryKey lKey = Registry.CurrentUser.OpenSubKey(@"Software\NorreRen\Office\Outlook\PrireFen");
            // Kind is copied with each value so that numbers come back as DWORDs and not as
            // strings. The list is built before the key is closed.
            var lValues = lKey.GetValueNames().Select(aName => Tuple.Create(aName, lKey.GetValue(aName), lKey.GetValueKind(aName))).ToList();
            lKey.Close();
            // Start deletes the key and writes its defaults. The copied values then override those
            // defaults, and aPreset overrides both.
            return AddIn.Start(aGateway, false, () =>
            {
                foreach (var lValue in lValues) Registry.SetValue(AddIn.Key, lValue.Item1, lValue.Item2, lValue.Item3);
                if (aPreset != null) aPreset();
            });
        }

        // a ribbon button as Office hands it to the callbacks
        internal sealed class RibbonButton : Microsoft.Office.Core.IRibbonControl
        {
            /// <summary>
            /// Only Id varies; Context is always null and Tag always empty.
            /// </summary>
            public RibbonButton(string aId) { Id = aId; }
            public string Id { get; private set; }
            public object Context { get { return null; } }
            public string Tag { get { return ""; } }
        }
    }

    public class GatewayFixture : IDisposable
    {
        public readonly Gateway Gateway = new Gateway();
        /// <summary>
        /// Stops the add-in before the gateway process is killed.
        /// </summary>
        public void Dispose() { AddIn.Stop(); Gateway.Dispose(); }
    }

    [CollectionDefinition("AddIn")]
    public class AddInCollection : ICollectionFixture<GatewayFixture> { }
}
