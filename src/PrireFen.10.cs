using System;
using System.Net.Sockets;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Newtonsoft.Json;

namespace PrireFen
{
    [StartupObject(0)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        /// <summary>
        /// Timer callback that runs the startup sequence once; the obj state argument is not used.
        /// Translations, the key, settings and licence data are all prepared before the polling
        /// timers start.
        /// </summary>
        public void cbTimerStartupInit(Object obj)
        {
            if (DebugEnabled)
            {
                DebugWrite("Run StarUp-thread");
            }
            initLocalization();
            fProductKeyStr = getProductKey();

            // Only digits, uppercase letters, dots and underscores are kept, so formatting
            // characters in the product key do not change the derived key. Lowercase letters are
            // dropped, not converted.
            string tKeyData = Regex.Replace(fProductKeyStr, "[^0-9A-Z\\._]", String.Empty);
            tKeyData = xorIt("XOR_KEY_PLACEHOLDER", tKeyData);

            try
            {
                fTripleDes = new TripleDESCryptoServiceProvider();
                // KeySize is in bits, so for 3DES with a 192-bit key the hash is cut to 24 bytes.
                fTripleDes.Key = TruncateHash(tKeyData, fTripleDes.KeySize / 8);
                // The IV comes from hashing a constant, so it is the same on every run and for
                // every product key.
                fTripleDes.IV = TruncateHash("", fTripleDes.BlockSize / 8);
            }
            catch (Exception ex)
            {
                if (DebugEnabled)
                {
                    DebugWrite("init CryptoProvider failed : " + ex.Message);
                }
            }

            // Settings must be loaded before the timers below, because their delays and intervals
            // come from them.
            loadSettings();
            loadMPLicenceData();

            TelemetryStartUpCount = 1;

            if (DebugEnabled)
            {
                DebugWrite("Init DLR-Pull-Thread - Delay : " + Convert.ToString(fSetting_DLRPullStartupDelay) +
                           " Intervall : " + Convert.ToString(fSetting_DLRPullIntervall));
            }
            TimerDLRPull.Change(fSetting_DLRPullStartupDelay, fSetting_DLRPullIntervall);

            if (DebugEnabled)
            {
                DebugWrite("Init Receiver-Pull-Thread - Delay : " + Convert.ToString(fSetting_ReceiverPullStartupDelay) +
                           " Intervall : " + Convert.ToString(fSetting_ReceiverPullIntervall));
            }
            // The receiver timer is only started when enabled; otherwise it keeps whatever
            // schedule it was created with.
            if (fSetting_AccInfoReceiverEnabled)
            {
                TimerReceiverPull.Change(fSetting_ReceiverPullStartupDelay, fSetting_ReceiverPullIntervall);
            }

            // Set before the composer GUIs are prepared, so code that checks this flag treats
            // startup as done.
            fInitialized = true;
            foreach (FormRegionSMSComposer tSMS in fSMSComposerList)
            {
                tSMS.initGUI();
            }
        }
    }
}
