/*
 * Sends all web requests through the test gateway acting as a proxy that demands credentials, and
 * answers the proxy login dialog with them. The account-info call must then succeed on retry, the
 * proxy dialog must be the first shown, and its password box must mask input. The default proxy is
 * swapped for the test and restored in finally.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace PrireFen.Tests
{
    [Collection("AddIn")]
    public class ProxyTests
    {
        // the system proxy; Mono's own would go direct to 127.0.0.1
        private sealed class Proxy : IWebProxy
        {
            private readonly Uri fUri;
            public Proxy(string aUrl) { fUri = new Uri(aUrl); }
            public ICredentials Credentials { get; set; }
            /// <summary>
            /// Every destination, loopback included, goes to the gateway's URL, and nothing is
            /// bypassed.
            /// </summary>
            public Uri GetProxy(Uri aDestination) { return fUri; }
            public bool IsBypassed(Uri aHost) { return false; }
        }

        [Fact]
        public void Proxy407_DialogEntriesUsedForRetry()
        {
            // A gateway of its own, started with the proxy-auth option, rather than the shared
            // fixture; it is disposed at the end.
            using (Gateway lGateway = new Gateway("--proxy-auth proxyuser:proxypass"))
            {
                PrireFen lAddIn = AddIn.Start(lGateway);
                IWebProxy lSystemProxy = WebRequest.DefaultWebProxy;
                WebRequest.DefaultWebProxy = new Proxy(lGateway.Url);
                try
                {
                    char lMask = '\0';
                    Dialogs.Answer = aForm =>
                    {
                        if (aForm is FormProxyAuthDialog)
                        {
                            // The mask is read inside the callback and kept for the assertion
                            // after the dialog has closed.
                            lMask = ((TextBox)aForm.Controls.Find("tbProxyPass", true)[0]).PasswordChar;
                            Dialogs.SetText(aForm, "tbProxyUser", "proxyuser");
                            Dialogs.SetText(aForm, "tbProxyPass", "proxypass");
                            ((Button)aForm.Controls.Find("buOk", true)[0]).PerformClick();
                        }
                        return DialogResult.OK;
                    };
                    bool? lResult = null;
                    // The nullable result lets WaitFor tell a finished call from one still
                    // running, even when the call returns false.
                    Ui.Post(() => lResult = lAddIn.refreshAccountInfo("demo", "demo-pass"));
                    Assert.True(Ui.WaitFor(() => lResult.HasValue, 30000), Dialogs.All());
                    Assert.True(lResult.Value, lAddIn.getLastError() + Environment.NewLine + Dialogs.All());
                    // StartsWith makes the proxy dialog the first one shown.
                    Assert.StartsWith("FormProxyAuthDialog", Dialogs.All());
                    Assert.Equal('*', lMask);   // the password is not shown
                }
                finally
                {
                    WebRequest.DefaultWebProxy = lSystemProxy;
                }
            }
        }
    }
}
