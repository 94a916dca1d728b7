/*
 * Loads the ribbon XML for an explorer window and a compose window. It checks that the XML parses,
 * holds the expected control, and gives a non-empty label for each control labelled by OnGetLabel.
 * It also checks that each callback named in the XML is a public method of RibbonCustomManager.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using Office = Microsoft.Office.Core;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class RibbonTests
    {
        private readonly Gateway fGateway;
        public RibbonTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        /// <summary>
        /// Only Id is set by the test; Context is null and Tag empty.
        /// </summary>
        private class Control : Office.IRibbonControl
        {
            public string Id { get; set; }
            public object Context { get { return null; } }
            public string Tag { get { return ""; } }
        }

        [Theory]
        [InlineData("Microsoft.Outlook.Explorer", "BuOpenSMSComposer")]
        [InlineData("Microsoft.Outlook.Mail.Compose", "BuAddressBook")]
        public void GetCustomUI_GivesRibbonWithLabelsAndCallbacks(string aRibbonID, string aControlID)
        {
            AddIn.Start(fGateway);
            RibbonCustomManager lRibbon = (RibbonCustomManager)Ui.Invoke(() => Globals.PrireFen.HostRibbon);
            // XElement.Parse throws if the XML is not well formed.
            XElement lUI = XElement.Parse(lRibbon.GetCustomUI(aRibbonID));

            Assert.Contains(lUI.Descendants(), e => (string)e.Attribute("id") == aControlID);
            foreach (XElement lControl in lUI.Descendants().Where(e => (string)e.Attribute("getLabel") == "OnGetLabel"))
                Assert.False(string.IsNullOrEmpty(lRibbon.OnGetLabel(new Control { Id = (string)lControl.Attribute("id") })), (string)lControl.Attribute("id"));
            // every callback the XML names is a public method of the ribbon class (Office calls them by name)
            foreach (XAttribute lCallback in lUI.DescendantsAndSelf().Attributes().Where(a => a.Name.LocalName.StartsWith("get") || a.Name.LocalName.StartsWith("on")))
                Assert.True(typeof(RibbonCustomManager).GetMethod(lCallback.Value) != null, lCallback.Value);
        }
    }
}
