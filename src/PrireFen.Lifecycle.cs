/*
 * Covers the add-in's lifetime: it exposes licence dates as display strings, creates the ribbon,
 * runs one-time startup work on a timer thread and stops the poll timers at shutdown.
 * cbTimerStartupInit runs in order: localization, product key, a crypto provider keyed from that
 * product key, settings, then licence data. Only after that are the DLR and receiver poll timers
 * started and the open composer regions told to build their UI. At shutdown both poll timers are
 * halted and disposed before the licence record is saved.
 */
namespace PrireFen
{
    using System;
    using System.Windows.Forms;
    using System.Security.Cryptography;
    using System.Text.RegularExpressions;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using Office = Microsoft.Office.Core;
    using Microsoft.Office.Tools.Outlook;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using System.Threading;
    using Newtonsoft.Json;

    public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        /// <summary>
        /// Converts the stored "yyyyMMdd" termination date to the current thread culture's short
        /// date. An empty or malformed value yields "&lt;unknown&gt;".
        /// </summary>
        public string LicenceValidToStr
        {
            get
            {
                String result = "<unknown>";
                string[] dateFormats = { "yyyyMMdd" };
                try
                {
                    DateTime tmpDateTime;
                    if (DateTime.TryParseExact(fLicenceData.TerminationDate, dateFormats, new System.Globalization.CultureInfo("en-US"),
                                               System.Globalization.DateTimeStyles.None, out tmpDateTime))
                    {
                        result = tmpDateTime.ToString("d", Thread.CurrentThread.CurrentCulture);
                    }
                }
                catch (Exception e)
                {
                    // ignore
                }
                return result;
            }
        }

        /// <summary>
        /// Does the same for the last validation date. That date stays empty until a licensed reply
        /// sets it, so "&lt;unknown&gt;" shows before the first successful validation.
        /// </summary>
        public string LicenceLastRefreshStr
        {
            get
            {
                String result = "<unknown>";
                string[] dateFormats = { "yyyyMMdd" };
                try
                {
                    DateTime tmpDateTime;
                    if (DateTime.TryParseExact(fLicenceData.ValidationDate, dateFormats, new System.Globalization.CultureInfo("en-US"),
                                               System.Globalization.DateTimeStyles.None, out tmpDateTime))
                    {
                        result = tmpDateTime.ToString("d", Thread.CurrentThread.CurrentCulture);
                    }
                }
                catch (Exception e)
                {
                    // ignore
                }
                return result;
            }
        }

        public bool Initialized
        {
            get
            {
                return fInitialized;
            }
        }

        /// <summary>
        /// Keeps the ribbon in the public Ribbon field, so the rest of the add-in reaches the same
        /// instance that Office uses.
        /// </summary>
        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            Ribbon = new RibbonCustomManager();
            return Ribbon;
        }

        /// <summary>
        /// Each timer is set to Infinite before it is disposed, so no further pull callbacks are
        /// scheduled. The licence record is saved after that.
        /// </summary>
        private void PrireFen_Shutdown(object sender, System.EventArgs e)
        {
            TimerDLRPull.Change(Timeout.Infinite, Timeout.Infinite);
            TimerDLRPull.Dispose();
            TimerReceiverPull.Change(Timeout.Infinite, Timeout.Infinite);
            TimerReceiverPull.Dispose();

            saveMPLicenceData();
            DebugWrite("Shutdown");
        }

        public void activeExplorer_SelectionChange()
        {
        }

        #region inits at startup
        public void cbTimerStartupInit(Object obj)
        {
            if (DebugEnabled)
            {
                DebugWrite("Run StarUp-thread");
            }
            // init localization
            initLocalization();
            // init license manager data for CryptoProvider passphrase
            fProductKeyStr = getProductKey();
            // prepare init CryptoProvider + passphrase
            string tmpProductKeyStr = Regex.Replace(fProductKeyStr, "[^0-9A-Z\\._]", string.Empty);
            // The product key, filtered down to digits, capital letters, '.' and '_', is combined
            // with a fixed string through xorIt to form the passphrase.
            tmpProductKeyStr = xorIt("CRYPTO_INIT_STRING_PLACEHOLDER", tmpProductKeyStr);
            try
            {
                fTripleDes = new TripleDESCryptoServiceProvider();
                // Key and IV are hashes cut to the provider's sizes. The default TripleDES KeySize
                // of 192 bits gives a 24-byte key, and the BlockSize of 64 bits gives an 8-byte
                // IV.
                fTripleDes.Key = TruncateHash(tmpProductKeyStr, fTripleDes.KeySize / 8);
                fTripleDes.IV = TruncateHash("", fTripleDes.BlockSize / 8);
            }
            catch (Exception e)
            {
                // A failure here is only logged, so loading settings and licence data still runs.
                if (DebugEnabled) { DebugWrite("init CryptoProvider failed : " + e.Message); }
            }

            // load settings
            loadSettings();
            // Runs after the product key is read, because loadMPLicenceData stores that key as
            // LocKey and may schedule a licence request.
            loadMPLicenceData();
            //
            // start DLR-Pull thread
            //
            TelemetryStartUpCount = 1;
            if (DebugEnabled) { DebugWrite("Init DLR-Pull-Thread - Delay : " + Convert.ToString(fSetting_DLRPullStartupDelay) + " Intervall : " + Convert.ToString(fSetting_DLRPullIntervall)); }
            // DLR polling begins after the startup delay and then repeats at the interval; both
            // values are in milliseconds from settings.
            TimerDLRPull.Change(fSetting_DLRPullStartupDelay, fSetting_DLRPullIntervall);
            //
            // start Account Receiver pull-thread
            //
            if (DebugEnabled) { DebugWrite("Init Receiver-Pull-Thread - Delay : " + Convert.ToString(fSetting_ReceiverPullStartupDelay) + " Intervall : " + Convert.ToString(fSetting_ReceiverPullIntervall)); }
            // The receiver poll is started only when the account allows receiving; otherwise this
            // method leaves the timer unchanged.
            if (fSetting_AccInfoReceiverEnabled)
            {
                TimerReceiverPull.Change(fSetting_ReceiverPullStartupDelay, fSetting_ReceiverPullIntervall);
            }


            // The flag is set before the open composers rebuild their UI, so initGUI already sees
            // the add-in as initialized.
            fInitialized = true;
            foreach (FormRegionSMSComposer aFormRegion in fSMSComposerList)
            {
                aFormRegion.initGUI();
            }
        }
        #endregion
    }
}
