/*
 * Keeps the add-in's settings in private fields, exposes them through properties, and moves them
 * to and from one registry key under HKEY_CURRENT_USER. loadSettings makes sure the key exists and
 * reads each value with a default. When fTripleDes is set it decrypts the stored passwords through
 * DecryptData, then works out whether setup is still needed and starts or stops TimerReceiverPull.
 * saveSettings writes the user-facing values back, encrypting the passwords with EncryptData, and
 * writes four extended values only on request. The setters for UserID, UserPass, Locale and
 * UserMaxConcatMessageCount recompute SetupNeeded, apply the culture or clamp the count; the
 * telemetry counters live only in the registry.
 */
using System;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Management;
using System.Net.Cache;
using System.Threading;
using System.Diagnostics;

namespace PrireFen
{
    public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        #region Globale Variablen & Konstanten

        /// <summary>
        /// SetupNeeded can be set directly here, but the UserID and UserPass setters and
        /// loadSettings overwrite it whenever they recompute it from the two credentials.
        /// </summary>
        public bool SetupNeeded {

            get { return fSetting_SetupNeeded; } 
            set { fSetting_SetupNeeded = value; }
        }

        public string UserID
        {
            get { return fSetting_UserID; }
            set {
                fSetting_UserID = value;
                // Setup counts as needed when either credential is null, empty or whitespace:
                // UserID "abc" with UserPass "  " gives true, and two non-blank values give false.
                if (string.IsNullOrWhiteSpace(fSetting_UserID) || string.IsNullOrWhiteSpace(fSetting_UserPass))
                    fSetting_SetupNeeded = true;
                else
                    fSetting_SetupNeeded = false;
            }
        }

        public string UserPass
        {
            get { return fSetting_UserPass; }
            set {
                fSetting_UserPass = value;
                // Same rule as in the UserID setter, so assigning the two credentials in either
                // order ends with the same SetupNeeded.
                if (string.IsNullOrWhiteSpace(fSetting_UserID) || string.IsNullOrWhiteSpace(fSetting_UserPass))
                    fSetting_SetupNeeded = true;
                else
                    fSetting_SetupNeeded = false;
            }
        }

        public string Locale 
        {
            get { return fSetting_Locale; }
            set {
                // Only a real change applies the culture and triggers the language refresh;
                // assigning the value already held does nothing, not even a refresh.
                if (fSetting_Locale != value)
                {
                    fSetting_Locale = value;
                    setCurrentCulture(fSetting_Locale);
                    triggerRefreshLang();
                }
            }
        }

        public string Source
        {
            get { return fSetting_Source; }
            set { fSetting_Source = value; }
        }

        public string MSISDN
        {
            get { return fSetting_MSISDN; }
            set { fSetting_MSISDN = value; }
        }

        public string AllowedMSISDNSchema
        {
            get { return fSetting_AllowedMSISDNSchema; }
            set { fSetting_AllowedMSISDNSchema = value; }
        }

        public bool EnableSettingPass
        {
            get { return fSetting_EnableSettingPass; }
            set { fSetting_EnableSettingPass = value; }
        }

        public string SettingPass
        {
            get { return fSetting_SettingPass; }
            set { fSetting_SettingPass = value; }
        }

        public bool EnabledComposerSourceEditor
        {
            get { return fSetting_EnabledComposerSourceEditor; }
            set { fSetting_EnabledComposerSourceEditor = value; }
        }

        public bool EnableMaxMessageCountEditor
        {
            get { return fSetting_EnableMaxMessageCountEditor; }
            set { fSetting_EnableMaxMessageCountEditor = value; }
        }

        public int VisibilityComposerSourceEditor
        {
            get { return fSetting_VisibilityComposerSourceEditor; }
            set { fSetting_VisibilityComposerSourceEditor = value; }
        }

        public int UserMaxConcatMessageCount
        {
            // The getter also caps by the maximum, so a lowered MaxConcatMessageCount takes effect
            // at once: a stored 7 with maximum 5 reads as 5.
            get { return Math.Min(fSetting_UserMaxConcatMessageCount, fSetting_MaxConcatMessageCount); }
            // Clamps into 1..MaxConcatMessageCount using the maximum held at that moment: with
            // maximum 7, assigning 10 stores 7 and assigning 0 or -3 stores 1.
            set { fSetting_UserMaxConcatMessageCount = Math.Max(1, Math.Min(value, fSetting_MaxConcatMessageCount)); }
        }

        public bool EnablePrepaidInfo
        {
            get { return fSetting_EnablePrepaidInfo; }
            set { fSetting_EnablePrepaidInfo = value; }
        }

        public bool SetupValidated
        {
            get { return fSetting_Validated; }
            set { fSetting_Validated = value; }
        }

        public string CustomerDefaultCountryPrefix
        {
            get { return fSetting_AccountCountryPrefix; }
            set { fSetting_AccountCountryPrefix = value; }
        }

        public bool AccInfoSenderEnabled
        {
            get { return fSetting_AccInfoSenderEnabled; }
            set { fSetting_AccInfoSenderEnabled = value; }
        }

        public bool AccInfoReceiverEnabled
        {
            get { return fSetting_AccInfoReceiverEnabled; }
            set { fSetting_AccInfoReceiverEnabled = value; }
        }

        public bool AccInfoPrepaidEnabled
        {
            get { return fSetting_AccInfoPrepaidEnabled; }
            set { fSetting_AccInfoPrepaidEnabled = value; }
        }

        public double AccInfoPrepaidBalance
        {
            get { return fSetting_AccInfoPrepaidBalance; }
            set { fSetting_AccInfoPrepaidBalance = value; }
        }

        public bool AccInfoFixedSenderEnabled
        {
            get { return fSetting_AccInfoFixedSenderEnabled; }
            set { fSetting_AccInfoFixedSenderEnabled = value; }
        }

        public string AccInfoFixedSenderValue
        {
            get { return fSetting_AccInfoFixedSenderValue; }
            set { fSetting_AccInfoFixedSenderValue = value; }
        }

        public int MaxConcatMessageCount
        {
            get { return fSetting_MaxConcatMessageCount; }
            // Changing the maximum doesn't touch the stored user count; the
            // UserMaxConcatMessageCount getter applies the new cap when it is read.
            set { fSetting_MaxConcatMessageCount = value; }
        }

        /// <summary>
        /// Reads all settings from the registry into the fields. Order matters: some defaults and
        /// clamps use values read earlier, and the decrypt failure branches override the setup flag
        /// computed in between.
        /// </summary>
        public void loadSettings() {
            // The key is opened and created if absent because Registry.GetValue returns null
            // instead of the given default when the key itself is missing. That null would leave
            // strings null and make Convert turn numbers and flags into 0 or false.
            RegistryKey loMPKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\NorreRen\Office\Outlook\PrireFen");
            if (loMPKey == null)
            {
                loMPKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\NorreRen\Office\Outlook\PrireFen");
            }
            // The handle only serves to ensure the key exists; every read below uses the static
            // Registry.GetValue with the full path.
            loMPKey.Close();

            // Falls back to InitCountryPrefix; this value is later the default for
            // AccountCountryPrefix, so it has to be read before that.
            fSetting_DefaultCountryPrefix = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "DefaultCountryPrefix", InitCountryPrefix);
            // Read before UserMaxConcatMessageCount is assigned, because that setter clamps
            // against this maximum; falls back to 7 when nothing is stored.
            fSetting_MaxConcatMessageCount = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "MaxContcatMessageCount", 7));
            fSetting_AllowShortCodeAsMSISDN = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "AllowShortCodeAsMSISDN", false));
            fSetting_AllowLandlineAsMSISDN = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "AllowLandlineAsMSISDN", false));

            // Flags are stored as DWord 0 or 1, and Convert.ToBoolean maps any nonzero number to
            // true; defaults given as ints here or as bools elsewhere convert the same way.
            fSetting_AllowShortCodeAsSourceID = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "AllowShortCodeAsSourceID", 0));
            fSetting_AllowLandlineAsSourceID = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "AllowLandlineAsSourceID", 1));
            // InitHTTPTimeout is also the default for the DLR and receiver startup and send delays
            // read below.
            fSetting_HTTPTimeout = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "HTTPTimeout", InitHTTPTimeout));

            // Proxy-Authentifizierung
            fSetting_ProxyUser = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "HTTPProxyUser", "");
            // Without fTripleDes no proxy password is read, and ProxyAuthOK keeps its current
            // value.
            if (fTripleDes != null)
            {
                try
                {
                    // ProxyAuthOK becomes true only when DecryptData returns without throwing,
                    // even if the stored password is empty.
                    fSetting_ProxyPass = DecryptData((string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "HTTPProxyPass", ""));
                    fSetting_ProxyAuthOK = true;
                }
                catch
                {
                    // A failed decrypt leaves an empty proxy password and doesn't set ProxyAuthOK.
                    fSetting_ProxyPass = "";
                }
            }

            // Beginn der erweiterten Schalter
            fSetting_EnableDebugMessages = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "DebugMessagesEnable", 0));
            
            // Beginn der Updateprüfung auf Schalter.
            fSetting_EnableUpdateCheck = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "EnableUpdateCheck", 1));
            
            // Beginn der Empfangsbestätigung
            fSetting_DLRPullIntervall = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "DLRPullIntervall", 300000));
            // Both DLR delays default to InitHTTPTimeout, like the receiver startup delay below.
            fSetting_DLRPullStartupDelay = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "DLRPullStartupDelay", InitHTTPTimeout));
            fSetting_DLRPullSendDelay = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "DLRPullSendDelay", InitHTTPTimeout));
            
            // Beginn des Empfängers
            fSetting_ReceiverPullIntervall = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "ReceiverPullIntervall", 300000));
            // ReceiverPullStartupDelay and ReceiverPullIntervall feed TimerReceiverPull.Change at
            // the end of this method.
            fSetting_ReceiverPullStartupDelay = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "ReceiverPullStartupDelay", InitHTTPTimeout));
            // Ende der erweiterten Schalter

            // Registry Haupteinstellung
            fSetting_UserID = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "UserID", "");
            // The stored text goes straight into the field, bypassing the setter. When fTripleDes
            // is set it is replaced below by the decrypted text, and SetupNeeded is computed only
            // once both credentials are final.
            fSetting_UserPass = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "UserPass", "");
            // Goes through the Locale property, so a stored value that differs from the current
            // field applies the culture and triggers the language refresh. Without a stored value
            // the current UI culture name is used.
            Locale = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "Locale", Thread.CurrentThread.CurrentUICulture.Name);

            fSetting_Source = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "SourceID", "");
            fSetting_MSISDN = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "MSISDN", "");
            // Validation defaults to false when no IsValidated value is stored.
            fSetting_Validated = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "IsValidated", 0));

            // Falls back to the literal string "DE|FN" when no schema is stored.
            fSetting_AllowedMSISDNSchema = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "AllowedMSISDNSchema", "DE|FN");

            // Decode des Passworts
            if (fTripleDes != null)
            {
                // Decryption replaces the raw text read above; any exception sends control to the
                // catch below.
                try {
                    fSetting_UserPass = DecryptData((string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "UserPass", ""));
                }
                catch
                {
                    // A stored password that can't be decrypted is dropped and the account marked
                    // unvalidated, so the next step sets SetupNeeded to true.
                    fSetting_UserPass = "";
                    fSetting_Validated = false;
                }
            }

            // wird das Setup bzw. der Assistent aus Outlook heraus benötigt ?
            fSetting_SetupNeeded = (string.IsNullOrWhiteSpace(fSetting_UserID) || string.IsNullOrWhiteSpace(fSetting_UserPass));

            // Defaults to false; the catch below also turns it off if the setting password can't
            // be decrypted.
            fSetting_EnableSettingPass = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "EnableSettingPass", 0));

            if (fTripleDes != null)
            {
                // Has to run after SetupNeeded is computed above, because its failure branch
                // forces SetupNeeded to true and would otherwise be overwritten.
                try { 
                    fSetting_SettingPass = DecryptData((string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "SettingPass", ""));
                }
                catch
                {
                    // An unreadable setting password also discards the user password and the
                    // validation and forces setup, so this decrypt failure resets the credentials
                    // too.
                    fSetting_SettingPass = "";
                    fSetting_EnableSettingPass = false;

                    fSetting_UserPass = "";
                    fSetting_Validated = false;
                    fSetting_SetupNeeded = true;

                }
            }
                        
            // Schalter
            fSetting_EnabledComposerSourceEditor = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "EnabledComposerSourceEditor", true));
            // Goes through the property setter, which only stores the value.
            EnableMaxMessageCountEditor = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "EnableMaxMessageCountEditor", true));
            fSetting_VisibilityComposerSourceEditor = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "VisibilityComposerSourceEditor", 0));
            // Assigned through the property, so the stored value is clamped to
            // 1..MaxConcatMessageCount: a stored 12 with maximum 7 becomes 7.
            UserMaxConcatMessageCount = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "UserContcatMaxMessageCount", 7));
            fSetting_EnablePrepaidInfo = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "EnablePrepaidInfo", true));
            
            // Informationen holen
            fSetting_AccountCountryPrefix = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "AccountCountryPrefix", fSetting_DefaultCountryPrefix);
            fSetting_AccInfoSenderEnabled = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "SenderEnabled", true));
            // These value names must match the ones saveSettings writes exactly, or saved values
            // would never be read back.
            fSetting_AccInfoReceiverEnabled = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "ReveicerEnabled", true));
            fSetting_AccInfoPrepaidEnabled = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "PrepaidEnabled", false));
            // Parsed with the invariant culture to match how saveSettings writes it, so "12.5"
            // reads back as 12.5 even under a culture with a decimal comma; the double 0 is used
            // when nothing is stored.
            fSetting_AccInfoPrepaidBalance = Convert.ToDouble(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "PrepaidBalance", (double)0), System.Globalization.CultureInfo.InvariantCulture);
            fSetting_AccInfoFixedSenderEnabled = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "FixedSenderEnabled", false));
            fSetting_AccInfoFixedSenderValue = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "FixedSenderValue", ""); 

            // Beginn all ausserhalb der Registry:
            // Auftrag nicht ausführen, wenn nicht gewollt.
            if (fSetting_AccInfoReceiverEnabled)
            {
                // The receiver timer gets ReceiverPullStartupDelay as its first delay and
                // ReceiverPullIntervall as its period, both read above, with stored defaults
                // InitHTTPTimeout and 300000.
                TimerReceiverPull.Change(fSetting_ReceiverPullStartupDelay, fSetting_ReceiverPullIntervall);
            }
            else
            {
                // Both arguments are Timeout.Infinite, so while receiving is off the timer has
                // neither a due time nor a period.
                TimerReceiverPull.Change(Timeout.Infinite, Timeout.Infinite);
            }
            
            // Beginn Debug im Log - Wenn aktiviert
            if (DebugEnabled)
            {
                // No password appears in plain text: UserPass and SettingPass are shown as
                // "encrypted", and the proxy password as asterisks or empty. DebugLogEnable and
                // DebugLogFile are read here only for this log.
                DebugWrite("loadSettings : \"HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen\"" 
                + Environment.NewLine 
                + "\tCommon :" + Environment.NewLine
                + "\t - UserID : " + fSetting_UserID + Environment.NewLine
                + "\t - Locale : " + fSetting_Locale + Environment.NewLine
                + "\t - SourceID : " + fSetting_Source + Environment.NewLine
                + "\t - MSISDN : " + fSetting_MSISDN + Environment.NewLine
                + "\t - IsValidated : " + Convert.ToString(fSetting_Validated) + Environment.NewLine
                + "\t - UserPass : encrypted " + Environment.NewLine
                + "\tAdvanced :" + Environment.NewLine
                + "\t - EnabledComposerSourceEditor : " + Convert.ToString(fSetting_EnabledComposerSourceEditor) + Environment.NewLine
                + "\t - EnableMaxMessageCountEditor : " + Convert.ToString(fSetting_EnableMaxMessageCountEditor) + Environment.NewLine
                + "\t - VisibilityComposerSourceEditor : " + Convert.ToString(fSetting_VisibilityComposerSourceEditor) + Environment.NewLine
                + "\t - UserMaxConcatMessageCount : " + Convert.ToString(UserMaxConcatMessageCount) + Environment.NewLine
                + "\t - EnablePrepaidInfo : " + Convert.ToString(fSetting_EnablePrepaidInfo) + Environment.NewLine
                + "\t - EnableSettingPass : " + Convert.ToString(fSetting_EnableSettingPass) + Environment.NewLine
                + "\t - SettingPass : encrypted " + Environment.NewLine
                + "\tAPI :" + Environment.NewLine
                + "\tAccount :" + Environment.NewLine
                + "\t - AccountCountryPrefix : " + Convert.ToString(fSetting_AccountCountryPrefix) + Environment.NewLine
                + "\t - AccInfoSenderEnabled : " + Convert.ToString(fSetting_AccInfoSenderEnabled) + Environment.NewLine
                + "\t - AccInfoReceiverEnabled : " + Convert.ToString(fSetting_AccInfoReceiverEnabled) + Environment.NewLine
                + "\t - AccInfoPrepaidEnabled : " + Convert.ToString(fSetting_AccInfoPrepaidEnabled) + Environment.NewLine
                + "\t - AccInfoPrepaidBalance : " + Convert.ToString(fSetting_AccInfoPrepaidBalance) + Environment.NewLine
                + "\t - AccInfoFixedSenderEnabled : " + Convert.ToString(fSetting_AccInfoFixedSenderEnabled) + Environment.NewLine
                + "\t - AccInfoFixedSenderValue : " + Convert.ToString(fSetting_AccInfoFixedSenderValue) + Environment.NewLine
                + "\tExtented :" + Environment.NewLine
                + "\t - DefaultCountryPrefix : " + Convert.ToString(fSetting_DefaultCountryPrefix) + Environment.NewLine
                + "\t - MaxConcatMessageCount : " + Convert.ToString(fSetting_MaxConcatMessageCount) + Environment.NewLine
                + "\t - AllowShortCodeAsMSISDN : " + Convert.ToString(fSetting_AllowShortCodeAsMSISDN) + Environment.NewLine
                + "\t - AllowLandlineAsMSISDN : " + Convert.ToString(fSetting_AllowLandlineAsMSISDN) + Environment.NewLine
                + "\t - AllowShortCodeAsSourceID : " + Convert.ToString(fSetting_AllowShortCodeAsSourceID) + Environment.NewLine
                + "\t - AllowLandlineAsSourceID : " + Convert.ToString(fSetting_AllowLandlineAsSourceID) + Environment.NewLine
                + "\t - HTTPTimeout : " + Convert.ToString(fSetting_HTTPTimeout) + Environment.NewLine
                + "\t - HTTPProxyUser : " + Convert.ToString(fSetting_ProxyUser) + Environment.NewLine
                + "\t - HTTPProxyAuth : " + (string.IsNullOrEmpty(fSetting_ProxyPass) ? "" : "********") + Environment.NewLine
                + "\t - DebugMessagesEnable : " + Convert.ToString(fSetting_EnableDebugMessages) + Environment.NewLine 
                + "\t - DebugLogEnable : " + Convert.ToString(Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "DebugLogEnable", 0))) + Environment.NewLine
                + "\t - DebugLogFile : " + (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "DebugLogFile", "") + Environment.NewLine
                + "\t - EnableUpdateCheck : " + Convert.ToString(fSetting_EnableUpdateCheck) + Environment.NewLine
                + "\t - DLRPullIntervall : " + Convert.ToString(fSetting_DLRPullIntervall) + Environment.NewLine
                + "\t - DLRPullStartupDelay : " + Convert.ToString(fSetting_DLRPullStartupDelay) + Environment.NewLine
                + "\t - DLRPullSendDelay : " + Convert.ToString(fSetting_DLRPullSendDelay) + Environment.NewLine
                + "\t - ReceiverPullIntervall : " + Convert.ToString(fSetting_ReceiverPullIntervall) + Environment.NewLine
                + "\t - ReceiverPullStartupDelay : " + Convert.ToString(fSetting_ReceiverPullStartupDelay));
            }
        }

        /// <summary>
        /// Writes the user-editable settings under the same value names loadSettings reads. saveExt
        /// adds four extended values; others that loadSettings reads, such as HTTPTimeout, the pull
        /// intervals and the debug switches, are not written here.
        /// </summary>
        public void saveSettings(bool saveExt = false)
        {
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "UserID", fSetting_UserID);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "SourceID", fSetting_Source);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "MSISDN", fSetting_MSISDN);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "Locale", fSetting_Locale);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "AllowedMSISDNSchema", fSetting_AllowedMSISDNSchema);
            // Booleans go out as DWord, stored as 1 or 0, which loadSettings turns back into bools
            // with Convert.ToBoolean.
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "IsValidated", fSetting_Validated, RegistryValueKind.DWord);
            if (fTripleDes != null)
            {
                // Without fTripleDes the password isn't written at all, so whatever was stored
                // before stays in place.
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "UserPass", EncryptData(fSetting_UserPass));
            }
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "EnableSettingPass", fSetting_EnableSettingPass, RegistryValueKind.DWord);
            if (fTripleDes != null)
            {
                // Same rule as for UserPass: the setting password is written only in encrypted
                // form and only when fTripleDes is set.
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "SettingPass", EncryptData(fSetting_SettingPass));
            }
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "EnabledComposerSourceEditor", fSetting_EnabledComposerSourceEditor, RegistryValueKind.DWord);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "EnableMaxMessageCountEditor", fSetting_EnableMaxMessageCountEditor, RegistryValueKind.DWord);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "VisibilityComposerSourceEditor", fSetting_VisibilityComposerSourceEditor, RegistryValueKind.DWord);
            // Saves the clamped value returned by the property, so the stored count never exceeds
            // the current maximum.
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "UserContcatMaxMessageCount", UserMaxConcatMessageCount, RegistryValueKind.DWord);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "EnablePrepaidInfo", fSetting_EnablePrepaidInfo, RegistryValueKind.DWord);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "SenderEnabled", fSetting_AccInfoSenderEnabled, RegistryValueKind.DWord);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "ReveicerEnabled", fSetting_AccInfoReceiverEnabled, RegistryValueKind.DWord);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "PrepaidEnabled", fSetting_AccInfoPrepaidEnabled, RegistryValueKind.DWord);
            // als Text (invariant) : ein QWord nimmt nur ganze Zahlen auf, das Guthaben verlöre seine Nachkommastellen
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "PrepaidBalance", Convert.ToString(fSetting_AccInfoPrepaidBalance, System.Globalization.CultureInfo.InvariantCulture));
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "FixedSenderEnabled", fSetting_AccInfoFixedSenderEnabled, RegistryValueKind.DWord);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "FixedSenderValue", fSetting_AccInfoFixedSenderValue);
            // loadSettings liest die Landesvorwahl des Kontos zurück
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "AccountCountryPrefix", fSetting_AccountCountryPrefix);
            if (saveExt)
            {
                // Written only when saveExt is true; the stored MaxContcatMessageCount bounds
                // UserMaxConcatMessageCount at the next load.
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "DefaultCountryPrefix", fSetting_DefaultCountryPrefix);
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "AllowShortCodeAsSourceID", fSetting_AllowShortCodeAsSourceID, RegistryValueKind.DWord);
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "AllowLandlineAsSourceID", fSetting_AllowLandlineAsSourceID, RegistryValueKind.DWord);
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "MaxContcatMessageCount", fSetting_MaxConcatMessageCount, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Applies the proxy credentials in memory at once and marks them usable. With doSave it
        /// also stores the user name and, when fTripleDes is set, the encrypted password.
        /// </summary>
        public void setProxyAuth(string aUser, string aPass, bool doSave)
        {
            fSetting_ProxyUser = aUser;
            fSetting_ProxyPass = aPass;
            // Set to true here whatever the values are, while loadSettings sets it only after a
            // successful decrypt.
            fSetting_ProxyAuthOK = true;
            if (doSave)
            {
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "HTTPProxyUser", fSetting_ProxyUser);
                if (fTripleDes != null)
                {
                    Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "HTTPProxyPass", EncryptData(fSetting_ProxyPass));
                }
            }
        }
        #endregion

        # region public properties

        /// <summary>
        /// Has no backing field: every get reads the registry and returns 0 when nothing is stored.
        /// </summary>
        public int TelemetryStartUpCount
        {
            get { return Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "TStartUpCount", 0)); }
            // The setter adds the assigned value to the stored count instead of replacing it, so
            // assigning 1 with 5 stored gives 6. A compound assignment reads first, so += 1 with 5
            // stored adds 6 and stores 11.
            set { Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "TStartUpCount", Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "TStartUpCount", 0)) + value, RegistryValueKind.DWord); }
        }

        public int TelemetrySendSMSCount
        {
            get { return Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "TSendSMSCount", 0)); }
            // Same adding setter as TelemetryStartUpCount, so the assigned number is the increment
            // and not the new total.
            set { Registry.SetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "TSendSMSCount", Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\NorreRen\\Office\\Outlook\\PrireFen", "TSendSMSCount", 0)) + value, RegistryValueKind.DWord); }
        }
        public string LicenceID
        {
            // Returns the text "<not licenced>" when fLicenceData.ID is null, empty or whitespace,
            // otherwise the ID as stored.
            get { string loResult = "<not licenced>"; if (!string.IsNullOrWhiteSpace(fLicenceData.ID)) loResult = fLicenceData.ID; return loResult; }
        }
        #endregion
    }
}
