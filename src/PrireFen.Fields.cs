/*
 * Declares the shared state of the add-in's partial class: built-in defaults, gateway controller
 * names and response markers, the GSM 03.38 character tables, the settings, and the licence, log
 * and timer state. The other parts of the class read and write these fields directly rather than
 * passing them as arguments; fetchSMS and fetchDLR, for example, take their credentials from
 * fSetting_UserID and fSetting_UserPass. The host list and licence URL are filled by field
 * initializers when the instance is constructed. That happens before the startup timer loads any
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Threading;

namespace PrireFen
{
    public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        #region Konstanten

        // Vorgaben, solange die Registry nichts anderes sagt
        const string InitCountryPrefix = "0049";
        /// <summary>
        /// HTTP timeout in milliseconds. It also seeds the startup delays of both pull timers and
        /// the DLR delay after a send, so all of them default to 30 s.
        /// </summary>
        const int InitHTTPTimeout = 30000;                 // ms
        /// <summary>
        /// Default for the ';'-separated host list. execAPIGWCall tries the hosts in this order and
        /// moves on to the next only after a call that returned an error.
        /// </summary>
        const string InitAPIHostList = "https://api1.sms-gateway.example;https://api2.sms-gateway.example";
        const string InitLicenseURL = "https://licence.sms-service.example/licence";

        // API des SMS-Gateways: Hosts (Registry-Wert "APIHostList", durch ';' getrennt) und Controller
        private readonly string[] apiAPIHostList = readAPIHostList();
        /// <summary>
        /// Controller names are appended to each host as host + "/" + name by execAPIGWCall.
        /// </summary>
        private readonly string apiSenderControler = "smssend.php";
        private readonly string apiStateControler = "smsstate.php";
        // Antworten des Senders : "SEND_OK<id>" bzw. "SEND_ERROR <n>(<text>)"
        private readonly string apiSMSOK = "SEND_OK";
        /// <summary>
        /// sendSMS matches both prefixes only at position 0 of the reply. After SEND_OK, the rest
        /// of the reply without trailing newline characters is the message ID. After SEND_ERROR,
        /// the parser expects one space, an error number and a text in parentheses that ends the
        /// reply.
        /// </summary>
        private readonly string apiSMSERROR = "SEND_ERROR";

        // Lizenzserver (Registry-Wert "LicenseURL")
        private readonly string apiLicenseURL = readLicenseURL();

        // Nachrichtenklasse der SMS-Elemente (Ribbon und FormRegions)
        internal readonly string SMS_MESSAGE_CLASS = "IPM.SMS";

        // GSM 03.38 : Grundalphabet (1 Zeichen) ...
        internal readonly char[] OneValueChars = {
            '@', '£', '$', '¥', 'è', 'é', 'ù', 'ì', 'ò', 'Ç', '\n', 'Ø', 'ø', '\r', 'Å', 'å',
            'Δ', '_', 'Φ', 'Γ', 'Λ', 'Ω', 'Π', 'Ψ', 'Σ', 'Θ', 'Ξ', 'Æ', 'æ', 'ß', 'É',
            ' ', '!', '"', '#', '¤', '%', '&', '\'', '(', ')', '*', '+', ',', '-', '.', '/',
            '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', ':', ';', '<', '=', '>', '?',
            '¡', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O',
            'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', 'Ä', 'Ö', 'Ñ', 'Ü', '§',
            '¿', 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o',
            'p', 'q', 'r', 's', 't', 'u', 'v', 'w', 'x', 'y', 'z', 'ä', 'ö', 'ñ', 'ü', 'à' };
        // ... und Erweiterungstabelle (Escape + Zeichen = 2 Zeichen)
        internal readonly char[] TwoValueChars = { '^', '{', '}', '\\', '[', '~', ']', '|', '€' };

        // Sprachen, in denen das Add-in Texte hat: Deutsch (neutrale Ressourcen) und Englisch
        private static readonly string[] fSupportedCultureNames = { "de", "en" };

        #endregion

        #region Einstellungen (Registry)

        /// <summary>
        /// Setup starts out as needed; the other booleans without an initializer start false.
        /// </summary>
        private bool fSetting_SetupNeeded = true;
        private bool fSetting_Validated;
        private string fSetting_UserID = "";
        private string fSetting_UserPass = "";
        private string fSetting_Locale;
        private string fSetting_Source = "";
        private string fSetting_MSISDN = "";
        private string fSetting_AllowedMSISDNSchema = "";
        private bool fSetting_EnableSettingPass;
        private string fSetting_SettingPass = "";
        private bool fSetting_EnabledComposerSourceEditor = true;
        private bool fSetting_EnableMaxMessageCountEditor = true;
        private int fSetting_VisibilityComposerSourceEditor;
        /// <summary>
        /// The concatenation limit and the user's own limit both default to 7 message parts.
        /// </summary>
        private int fSetting_MaxConcatMessageCount = 7;
        private int fSetting_UserMaxConcatMessageCount = 7;
        private bool fSetting_EnablePrepaidInfo = true;

        // Kontodaten (refreshAccountInfo)
        private string fSetting_DefaultCountryPrefix = InitCountryPrefix;
        /// <summary>
        /// The account prefix and the default prefix both start at InitCountryPrefix.
        /// </summary>
        private string fSetting_AccountCountryPrefix = InitCountryPrefix;
        private bool fSetting_AccInfoSenderEnabled = true;
        private bool fSetting_AccInfoReceiverEnabled = true;
        private bool fSetting_AccInfoPrepaidEnabled;
        private double fSetting_AccInfoPrepaidBalance;
        private bool fSetting_AccInfoFixedSenderEnabled;
        private string fSetting_AccInfoFixedSenderValue = "";

        // erweiterte Schalter
        private bool fSetting_AllowShortCodeAsMSISDN;
        private bool fSetting_AllowLandlineAsMSISDN;
        private bool fSetting_AllowShortCodeAsSourceID;
        private bool fSetting_AllowLandlineAsSourceID = true;
        private int fSetting_HTTPTimeout = InitHTTPTimeout;
        private bool fSetting_EnableDebugMessages;
        private bool fSetting_EnableUpdateCheck = true;
        /// <summary>
        /// Pull intervals are in milliseconds because they are passed straight to
        /// System.Threading.Timer.Change as the period: 300000 is 5 minutes.
        /// </summary>
        private int fSetting_DLRPullIntervall = 300000;
        private int fSetting_DLRPullStartupDelay = InitHTTPTimeout;
        /// <summary>
        /// Due time that sendSMS applies to TimerDLRPull after a successful send. With the
        /// defaults, a new message's status is first checked after 30 s instead of waiting up to 5
        /// minutes.
        /// </summary>
        private int fSetting_DLRPullSendDelay = InitHTTPTimeout;
        private int fSetting_ReceiverPullIntervall = 300000;
        private int fSetting_ReceiverPullStartupDelay = InitHTTPTimeout;

        // Proxy-Authentifizierung
        private string fSetting_ProxyUser = "";
        private string fSetting_ProxyPass = "";
        private bool fSetting_ProxyAuthOK;

        #endregion

        #region Zustand

        /// <summary>
        /// Created in cbTimerStartupInit with a key derived from the product key. It is null until
        /// then, and it may be left unset if the setup throws.
        /// </summary>
        private TripleDESCryptoServiceProvider fTripleDes;
        /// <summary>
        /// Empty until the startup timer reads the product key. It is sent as the product key with
        /// every gateway request in these files, and loadMPLicenceData copies it into the licence's
        /// LocKey.
        /// </summary>
        private string fProductKeyStr = "";
        /// <summary>
        /// Set to true only at the end of cbTimerStartupInit and read through the Initialized
        /// property.
        /// </summary>
        private bool fInitialized;
        /// <summary>
        /// Filled with defaults and stored values by loadMPLicenceData, then overwritten by each
        /// licence request result.
        /// </summary>
        private LicenceData fLicenceData = new LicenceData();
        private string fLastErrorMsg = "";
        private string fLastErrorDesc = "";
        private CultureInfo fCurrentCultureInfo;

        // Lizenzabfrage
        private System.Threading.Timer fTimerLicenceRequest;
        /// <summary>
        /// Cleared by cbTimerLicenceRequest once a request has finished, whatever its outcome.
        /// </summary>
        private bool fTimerLicenceRequestActive;
        /// <summary>
        /// Set only when a licensed reply names an update_version newer than the running assembly;
        /// any other licensed reply clears it.
        /// </summary>
        private bool fUpdateAvailable;

        // Log
        private string fFileLogData = "";
        private string fFileLogPath = "";
        private StreamWriter fFileLogFile;
        private bool fWriteFileLog;
        private bool fWriteDebugLog;

        // Ribbon und offene SMS-Editoren
        public RibbonCustomManager Ribbon;
        /// <summary>
        /// Open composer form regions. Both the startup callback and the licence callback iterate
        /// this list, so it must be non-null before either runs.
        /// </summary>
        private List<FormRegionSMSComposer> fSMSComposerList;

        // Threads
        private System.Threading.Timer fTimerStartupInit;
        /// <summary>
        /// The due time and period are changed by startup, sendSMS and shutdown, and shutdown also
        /// disposes both timers.
        /// </summary>
        internal System.Threading.Timer TimerDLRPull;
        internal System.Threading.Timer TimerReceiverPull;
        private object ProxyAuthLock;

        #endregion
    }
}
