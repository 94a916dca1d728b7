/*
 * Calls the private execAPICall by reflection with three failing targets: a closed port, an
 * unknown route and a route whose answer is not the expected JSON. Each must come back as an error
 * response carrying the resource text for that kind of failure, with its {0} filled in.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Xunit;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class ApiTests
    {
        private readonly Gateway fGateway;
        public ApiTests(GatewayFixture aFixture) { fGateway = aFixture.Gateway; }

        internal static int ClosedPort()
        {
            // Port 0 lets the system pick a free loopback port; the listener is stopped at once,
            // so a connect to the returned port is refused.
            TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();
            return lPort;
        }

        // execAPICall's failures end as an error with the text of their kind, as a JSON call (accountinfo, receiver, licence) makes them
        [Theory]
        [InlineData(null, "ErrorAPICall_ConnectFailure")]
        [InlineData("/nosuch.php", "ErrorAPICall_ProtocolError")]
        [InlineData("/smsstate.php", "ErrorAPICall_DecodeJSON")]
        public void ExecAPICall_Failure_GivesErrorText(string aRoute, string aText)
        {
            PrireFen lAddIn = AddIn.Start(fGateway);
            // A null route stands for the closed port; any other route is appended to the
            // gateway's own URL.
            string lURI = aRoute == null ? "http://127.0.0.1:" + ClosedPort() + "/accountinfo.php" : fGateway.Url + aRoute;
            APIResponse lResponse = (APIResponse)typeof(PrireFen).GetMethod("execAPICall", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(lAddIn, new object[] { lURI, null, new { userid = "demo", pass = "demo-pass" }, false, true, "POST" });
            Assert.True(lResponse.isError);
            string lExpected = lAddIn.getRessourceString(aText);
            // Only the text before {0} is compared, since what fills the placeholder varies from
            // call to call.
            Assert.StartsWith(lExpected.Substring(0, lExpected.IndexOf("{0}")), lResponse.ErrorMessage);
            Assert.DoesNotContain("{0}", lResponse.ErrorMessage);
        }
    }
}
