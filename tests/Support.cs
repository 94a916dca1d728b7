// Test helpers: the gateway stand-in as a process on a free 127.0.0.1 port, a UI thread with a
// message loop, an answerer for modal dialogs, and the add-in started the way the host starts it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace PrireFen.Tests
{
    public sealed class Gateway : IDisposable
    {
        public readonly string Url;
        private readonly Process fProcess;

        public Gateway(string aArgs = "")
        {
            string lExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmsGateway.exe");
            // Port 0 lets the gateway pick a port, which it prints on its first output line; extra
            // arguments follow.
            fProcess = Process.Start(new ProcessStartInfo("mono", "\"" + lExe + "\" --port 0 " + aArgs)
            { UseShellExecute = false, RedirectStandardOutput = true });
            string lLine = fProcess.StandardOutput.ReadLine() ?? "";
            Url = lLine.Substring(lLine.IndexOf("http://")).TrimEnd('/');
        }

        // a form post as the add-in sends it, for checking what the gateway holds
        public string Post(string aRoute, string aForm)
        {
            // With no proxy, requests go straight to the local port.
            using (WebClient lClient = new WebClient { Proxy = null })
            {
                lClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return lClient.UploadString(Url + "/" + aRoute, aForm);
            }
        }

        public void Dispose()
        {
            // Kill throws once the process has exited; that is swallowed so Dispose can run more
            // than once.
            try { fProcess.Kill(); } catch { }
        }
    }

    // one STA thread with a message loop, as Outlook's UI thread
    public static class Ui
    {
        private static Form fForm;

        /// <summary>
        /// Runs once, on first use of Ui. It creates a hidden form on a new STA thread and reads
        /// its Handle to force the window into existence, since Invoke and BeginInvoke need one.
        /// The dialog timer is started on the same thread so that it ticks in this loop. The caller
        /// waits until all of this is ready before fForm is published.
        /// </summary>
        static Ui()
        {
            ManualResetEvent lReady = new ManualResetEvent(false);
            Form lForm = null;
            Thread lThread = new Thread(() =>
            {
                lForm = new Form { ShowInTaskbar = false };
                IntPtr lHandle = lForm.Handle;
                Dialogs.Start();
                lReady.Set();
                Application.Run();
            });
            lThread.SetApartmentState(ApartmentState.STA);
            // A background thread, so the endless Application.Run loop does not keep the process
            // alive.
            lThread.IsBackground = true;
            lThread.Start();
            lReady.WaitOne();
            fForm = lForm;
        }

        /// <summary>
        /// Blocks until the action has run on the UI thread.
        /// </summary>
        public static void Invoke(Action aAction) { fForm.Invoke(aAction); }

        public static T Invoke<T>(Func<T> aFunc) { return (T)fForm.Invoke(aFunc); }

        // for actions that may open a modal dialog
        public static void Post(Action aAction) { fForm.BeginInvoke(aAction); }

        /// <summary>
        /// Evaluates the condition on the UI thread every 100 ms until it holds or aTimeout
        /// milliseconds pass. It returns false rather than throwing.
        /// </summary>
        public static bool WaitFor(Func<bool> aCondition, int aTimeout = 15000)
        {
            Stopwatch lWatch = Stopwatch.StartNew();
            while (lWatch.ElapsedMilliseconds < aTimeout)
            {
                if (Invoke(aCondition)) return true;
                Thread.Sleep(100);
            }
            return false;
        }
    }

    // answers the modal dialogs the add-in opens, as a user would, and keeps what they said
    public static class Dialogs
    {
        /// <summary>
        /// Written on the UI thread and read from test threads, hence the locks.
        /// </summary>
        public static readonly List<string> Seen = new List<string>();
        // answer for the next dialog; null gives OK
        public static Func<Form, DialogResult> Answer;
        private static System.Windows.Forms.Timer fTimer;

        /// <summary>
        /// A WinForms timer ticks on the UI thread even while a modal dialog runs its own loop
        /// there, so nested dialogs are answered too.
        /// </summary>
        internal static void Start()
        {
            fTimer = new System.Windows.Forms.Timer { Interval = 100 };
            fTimer.Tick += (s, e) =>
            {
                // A snapshot is taken first, because answering a form can close it and change
                // OpenForms.
                foreach (Form lForm in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!lForm.Modal || !lForm.Visible) continue;
                    // A form left open with None is recorded again on every tick.
                    lock (Seen) Seen.Add(lForm.GetType().Name + ": " + lForm.Text + ": " + TextOf(lForm));
                    // Copied once, so a Clear on another thread cannot swap the answerer midway.
                    Func<Form, DialogResult> lAnswer = Answer;
                    // Any result but None closes a modal form; None keeps it open.
                    lForm.DialogResult = lAnswer == null ? DialogResult.OK : lAnswer(lForm);
                }
            };
            fTimer.Start();
        }

        /// <summary>
        /// Depth-first, each label and text box followed by a space; button captions are not
        /// included.
        /// </summary>
        public static string TextOf(Control aControl)
        {
            StringBuilder lText = new StringBuilder();
            foreach (Control lChild in aControl.Controls)
            {
                if (lChild is TextBoxBase || lChild is Label) lText.Append(lChild.Text).Append(' ');
                lText.Append(TextOf(lChild));
            }
            return lText.ToString();
        }

        public static void Clear() { lock (Seen) Seen.Clear(); Answer = null; }

        public static string All() { lock (Seen) return string.Join(Environment.NewLine, Seen); }

        // fills a dialog's text box by its control name
        public static void SetText(Control aForm, string aName, string aText)
        {
            // First match anywhere in the tree; throws if none exists.
            aForm.Controls.Find(aName, true)[0].Text = aText;
        }
    }

    // the add-in started as the host starts it, with a registry of the test run's own
    public static class AddIn
    {
        /// <summary>
        /// The full path with its root name, as Registry.SetValue and GetValue expect.
        /// </summary>
        public const string Key = @"HKEY_CURRENT_USER\Software\NorreRen\Office\Outlook\PrireFen";
        private static PrireFen fAddIn;

        public static PrireFen Start(Gateway aGateway, bool aWithAccount = true, Action aPreset = null)
        {
            Stop();
            // false: no error when the subtree does not exist yet.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\NorreRen", false);
            Registry.SetValue(Key, "APIHostList", aGateway.Url);
            Registry.SetValue(Key, "LicenseURL", aGateway.Url + "/licence");
            // the polling timers are driven by the tests
            foreach (string lName in new[] { "DLRPullStartupDelay", "DLRPullIntervall", "DLRPullSendDelay", "ReceiverPullStartupDelay", "ReceiverPullIntervall" })
                Registry.SetValue(Key, lName, 3600000);
            // Runs after the defaults and before the add-in reads the registry, so it can override
            // them.
            if (aPreset != null) aPreset();
            OfficeStub.Store.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OutlookStore.json"));
            // Inspector windows open and close through the UI thread's queue, never inline.
            OfficeStub.Host.ShowInspector = aInspector => Ui.Post(() => Windows.Open(aInspector));
            OfficeStub.Host.CloseInspector = aInspector => Ui.Post(() => Windows.Close(aInspector));
            Dialogs.Clear();
            fAddIn = Ui.Invoke(() => new PrireFen(new Microsoft.Office.Tools.Outlook.Factory(), null));
            Ui.Invoke(() => fAddIn.HostStartup());
            Ui.Invoke(() => fAddIn.HostRibbon);   // Outlook asks for the ribbons as it loads the add-in
            // Throws if initialization takes longer than WaitFor's 15 seconds.
            if (!Ui.WaitFor(() => fAddIn.Initialized)) throw new TimeoutException("add-in not initialized");
            // The account is set only after start, so the registry the add-in started from holds
            // no account.
            if (aWithAccount)
            {
                fAddIn.UserID = "demo";
                fAddIn.UserPass = "demo-pass";
            }
            return fAddIn;
        }

        public static void Stop()
        {
            // Windows are closed first, so their regions close before HostShutdown runs. With no
            // add-in started, only the windows are closed.
            Ui.Invoke(() => Windows.CloseAll());
            if (fAddIn != null) Ui.Invoke(() => fAddIn.HostShutdown());
            fAddIn = null;
        }

        public static Outlook.MAPIFolder Folder(Outlook.OlDefaultFolders aFolder)
        {
            return new Outlook.Application().Session.GetDefaultFolder(aFolder);
        }

        /// <summary>
        /// Reads a private instance field of the runtime type by name; an unknown name throws.
        /// </summary>
        public static T Private<T>(object aObject, string aField)
        {
            return (T)aObject.GetType().GetField(aField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(aObject);
        }
    }

    // the host's part for an inspector: the add-in's region for the item in a window, shown and closed as Outlook does
    internal static class Windows
    {
        /// <summary>
        /// Only touched on the UI thread: Open and Close are posted there, and CloseAll is invoked
        /// there.
        /// </summary>
        public static readonly Dictionary<Outlook.Inspector, Form> Shown = new Dictionary<Outlook.Inspector, Form>();

        public static void Open(Outlook.Inspector aInspector)
        {
            Outlook.MailItem lItem = (Outlook.MailItem)aInspector.CurrentItem;
            Form lForm = new Form { Width = 800, Height = 600 };
            // A sent item opens in read mode, any other in compose mode.
            Microsoft.Office.Tools.Outlook.FormRegionBase lRegion = Region(lItem, lItem.Sent ? Outlook.OlFormRegionMode.olFormRegionRead : Outlook.OlFormRegionMode.olFormRegionCompose, aInspector);
            lRegion.Dock = DockStyle.Fill;
            lForm.Controls.Add(lRegion);
            // Closing the window removes it from Shown and tells the region that it closed.
            lForm.FormClosed += (s, e) => { Shown.Remove(aInspector); lRegion.HostClose(); };
            Shown[aInspector] = lForm;
            lForm.Show();
            lRegion.HostShow();
        }

        public static void Close(Outlook.Inspector aInspector)
        {
            Form lForm;
            // An inspector that was never shown is ignored.
            if (Shown.TryGetValue(aInspector, out lForm)) lForm.Close();
        }

        // the add-in's factory whose manifest shows the item in this mode
        public static Microsoft.Office.Tools.Outlook.FormRegionBase Region(object aItem, Outlook.OlFormRegionMode aMode, Outlook.Inspector aInspector)
        {
            // Takes the first factory whose manifest allows this mode and that accepts the item;
            // modes other than compose and read use ShowReadingPane.
            foreach (Microsoft.Office.Tools.Outlook.IFormRegionFactory lFactory in Globals.PrireFen.HostFormRegionFactories)
            {
                Microsoft.Office.Tools.Outlook.FormRegionManifest lManifest = lFactory.Manifest;
                bool lFits = aMode == Outlook.OlFormRegionMode.olFormRegionCompose ? lManifest.ShowInspectorCompose
                    : aMode == Outlook.OlFormRegionMode.olFormRegionRead ? lManifest.ShowInspectorRead : lManifest.ShowReadingPane;
                if (lFits && lFactory.IsDisplayedForItem(aItem, aMode, Outlook.OlFormRegionSize.olFormRegionTypeSeparate))
                {
                    Microsoft.Office.Tools.Outlook.FormRegionBase lRegion = (Microsoft.Office.Tools.Outlook.FormRegionBase)lFactory.CreateFormRegion(new Outlook.FormRegion(aInspector, aItem));
                    // Forces the region's controls to be created before it is placed in a form.
                    lRegion.CreateControl();
                    return lRegion;
                }
            }
            // Null when no factory fits; Open would then fail when it sets Dock.
            return null;
        }

        // a new SMS as the ribbon's New SMS makes it, displayed; the composer once it shows
        internal static FormRegionSMSComposer NewComposer()
        {
            Outlook.MailItem lItem = (Outlook.MailItem)new Outlook.Application().CreateItem(Outlook.OlItemType.olMailItem);
            lItem.MessageClass = "IPM.SMS";
            // Displaying the item goes through ShowInspector, which posts Windows.Open, so the
            // composer appears later.
            Ui.Invoke(() => lItem.Display(false));
            FormRegionSMSComposer lComposer = null;
            // Assigned inside the condition so the found composer is kept; null if it never
            // appears within the wait.
            Ui.WaitFor(() => (lComposer = Globals.FormRegions[new Outlook.Application().ActiveInspector()].frmSMSComposer) != null);
            return lComposer;
        }

        public static void CloseAll()
        {
            // Copied first, because each FormClosed handler removes its own entry from Shown.
            foreach (Form lForm in Shown.Values.ToList()) lForm.Close();
        }
    }
}
