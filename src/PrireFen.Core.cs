/*
 * Starts the add-in and provides its shared services. At startup it opens the file log, creates
 * the composer list and the proxy lock, builds two polling timers that stay idle, and fires a
 * one-shot timer that runs the rest of the initialization apart from the Outlook start. Gateway
 * hosts, licence URL, locale and product key are read from the current user's registry key through
 * readRegistryString, each with a fallback. Localization maps a requested culture onto the
 * supported list and passes it to the resources, open composers and ribbon. A SHA-256 hardware
 * fingerprint and the gateway's account info call complete it, and the call updates the fSetting_
 * account fields only when every value converts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace PrireFen
{
    public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        #region Startup

        private void PrireFen_Startup(object sender, System.EventArgs e)
        {
            // The log is opened first so that every later step of startup can already write debug
            // output.
            initFileLog();
            DebugWrite("Startup");

            // The composer list and the lock exist before any timer is created, so no callback can
            // find them null.
            fSMSComposerList = new List<FormRegionSMSComposer>();
            ProxyAuthLock = new object();

            // Threads angelegt, aber angehalten : cbTimerStartupInit und loadSettings starten sie
            TimerDLRPull = new System.Threading.Timer(new TimerCallback(cbTimerDLRPull), null, Timeout.Infinite, Timeout.Infinite);
            // A due time of Timeout.Infinite means neither callback fires until Change is called
            // on the timer.
            TimerReceiverPull = new System.Threading.Timer(new TimerCallback(cbTimerReceiverPull), null, Timeout.Infinite, Timeout.Infinite);

            // Initialisierung (Sprache, Einstellungen, Lizenz) einmalig ausserhalb des Outlook-Starts
            fTimerStartupInit = new System.Threading.Timer(new TimerCallback(cbTimerStartupInit), null, 0, Timeout.Infinite);
        }

        #endregion

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            // Outlook raises Startup once the add-in is loaded, and PrireFen_Startup then builds
            // the timers; Shutdown is routed to PrireFen_Shutdown.
            this.Startup += new System.EventHandler(PrireFen_Startup);
            this.Shutdown += new System.EventHandler(PrireFen_Shutdown);
        }

        #endregion

        #region Registry : Gateway und Lizenzserver

        // Gateway-Hosts aus der Registry (Wert "APIHostList", durch ';' getrennt), fehlt der Wert : Hosts des Anbieters
        private static string[] readAPIHostList()
        {
            // A single string such as "hostA; hostB/ ;;" becomes two entries, "hostA" and "hostB".
            string lHostListStr = readRegistryString("APIHostList", InitAPIHostList);
            List<string> lHostList = new List<string>();
            foreach (string lHost in lHostListStr.Split(';'))
            {
                // Blank entries between or after separators are dropped, so a value made only of
                // separators yields an empty array rather than one empty host.
                if (!string.IsNullOrWhiteSpace(lHost))
                    lHostList.Add(lHost.Trim().TrimEnd('/'));
            }
            // Trailing slashes are stripped after trimming, so "hostB//" and "hostB" give the same
            // entry.
            return lHostList.ToArray();
        }

        // Lizenz-URL aus der Registry (Wert "LicenseURL"), fehlt der Wert : Lizenzserver des Anbieters
        private static string readLicenseURL()
        {
            // Surrounding whitespace is removed here, while the default value is returned as given
            // apart from that trim.
            return readRegistryString("LicenseURL", InitLicenseURL).Trim();
        }

        private static string readRegistryString(string aValueName, string aDefault)
        {
            // Any registry error is treated like a missing key, so callers always get either the
            // stored value or aDefault and never an exception.
            object lValue = null;
            try
            {
                // null, wenn der Schlüssel fehlt; aDefault, wenn nur der Wert fehlt
                lValue = Registry.GetValue("HKEY_CURRENT_USER\\" + fApplicationUserRegistryPath, aValueName, aDefault);
            }
            catch (System.Exception)
            {
                lValue = null;
            }
            // Non-string registry values, such as a DWORD, are turned into their string form by
            // Convert.ToString.
            return (lValue == null) ? aDefault : Convert.ToString(lValue);
        }

        #endregion

        #region Localization

        // Text aus den Ressourcen in der Sprache des Add-ins, sonst aDefault
        public string readRessourceString(string aStrID, string aDefault = null)
        {
            string lResult = null;
            try
            {
                // The lookup uses fCurrentCultureInfo, so text follows the add-in's own language
                // and not the thread's UI culture; a null culture lets ResourceManager use the
                // thread's UI culture.
                lResult = Properties.Resources.ResourceManager.GetString(aStrID, fCurrentCultureInfo);
            }
            catch (System.Exception e)
            {
                if (DebugEnabled) DebugWrite("readRessourceString(\"" + aStrID + "\") failed : " + e.Message);
            }
            // A missing key and a failed lookup both end here; aDefault may itself be null, so
            // callers that pass none can receive null.
            if (lResult == null)
                lResult = aDefault;
            return lResult;
        }

        // Texte der Klasse selbst (Präfix "Core_")
        public string getRessourceString(string aStrID, string aDefault = null)
        {
            // For example, "ErrorAccountInfo_CallFailed" is looked up as
            // "Core_ErrorAccountInfo_CallFailed".
            return readRessourceString("Core_" + aStrID, aDefault);
        }

        // Sprache beim Start : gespeicherte Sprache, sonst die der Oberfläche
        private void initLocalization()
        {
            // An empty or whitespace stored locale counts as not set, and the UI culture of the
            // thread running this code is used instead.
            string lLocale = readRegistryString("Locale", "");
            if (string.IsNullOrWhiteSpace(lLocale))
                lLocale = Thread.CurrentThread.CurrentUICulture.Name;
            setCurrentCulture(lLocale);
        }

        // setzt die Sprache des Add-ins auf die nächste unterstützte : gleicher Name, sonst gleiche Sprache, sonst die neutrale
        public void setCurrentCulture(string aCultureName)
        {
            CultureInfo lRequested = null;
            try
            {
                // An unknown culture name throws CultureNotFoundException, which is caught so the
                // request falls back to the first supported culture.
                lRequested = CultureInfo.GetCultureInfo(aCultureName ?? "");
            }
            catch (System.Exception)
            {
                lRequested = null;
            }

            List<CultureInfo> lSupported = getSupportedCultures();
            // The first entry of the supported list is the fallback, so that list must not be
            // empty or indexing throws.
            CultureInfo lCulture = lSupported[0];
            if (lRequested != null)
            {
                // An exact name match wins over a language match. For example, if the list held
                // de-DE and en-US, a request for de-AT would find no exact match and take de-DE
                // through the shared language code "de".
                CultureInfo lSameName = lSupported.Find(c => c.Name == lRequested.Name);
                CultureInfo lSameLanguage = lSupported.Find(c => c.TwoLetterISOLanguageName == lRequested.TwoLetterISOLanguageName);
                if (lSameName != null)
                    lCulture = lSameName;
                else if (lSameLanguage != null)
                    lCulture = lSameLanguage;
            }

            fCurrentCultureInfo = lCulture;
            // Setting Resources.Culture as well makes resource properties read through the
            // generated class use the same language as readRessourceString.
            Properties.Resources.Culture = lCulture;

            if (DebugEnabled) DebugWrite("setCurrentCulture(\"" + aCultureName + "\") : " + lCulture.Name);
        }

        public CultureInfo getCurrentCulture()
        {
            // The culture is resolved lazily, so a call before initLocalization still returns a
            // supported culture.
            if (fCurrentCultureInfo == null)
                setCurrentCulture(Thread.CurrentThread.CurrentUICulture.Name);
            return fCurrentCultureInfo;
        }

        public List<CultureInfo> getSupportedCultures()
        {
            List<CultureInfo> lCultures = new List<CultureInfo>();
            // A new list is built on each call, in the order of fSupportedCultureNames, and a name
            // the runtime does not know throws here.
            foreach (string lName in fSupportedCultureNames)
                lCultures.Add(CultureInfo.GetCultureInfo(lName));
            return lCultures;
        }

        // offene SMS-Editoren und Ribbons übernehmen die neue Sprache
        public void triggerRefreshLang()
        {
            if (DebugEnabled) DebugWrite("trigger ComposerObserver refresh language : " + (fCurrentCultureInfo == null ? "" : fCurrentCultureInfo.Name));

            if (fSMSComposerList != null)
            {
                // The loop walks a copy, so a composer added to or removed from fSMSComposerList
                // while strings reload does not break the enumeration.
                foreach (FormRegionSMSComposer lSMSComposer in fSMSComposerList.ToArray())
                {
                    lSMSComposer.loadStrings();
                }
            }

            // Invalidate is only called when a ribbon is attached; before that there is nothing to
            // refresh.
            if (Ribbon != null)
                Ribbon.Invalidate();
        }

        #endregion

        #region Product key / hardware id

        // Produktschlüssel dieser Installation (Registry-Wert "ProductKey"), "" wenn keiner gespeichert ist
        public string getProductKey()
        {
            string lProductKey = readRegistryString("ProductKey", "").Trim();
            // Only the presence of a key is logged, never its value.
            if (DebugEnabled) DebugWrite("getProductKey() : " + (string.IsNullOrEmpty(lProductKey) ? "<none>" : "stored"));
            return lProductKey;
        }

        // Hash über die Hardwarekennungen (WMI); liefert WMI nichts (z.B. Mono), über die Kennungen der Maschine
        public string getHWFingerPrint()
        {
            // Each WMI value is followed by '|', so values that would join to the same text still
            // give different fingerprints.
            StringBuilder lIdentifiers = new StringBuilder();
            lIdentifiers.Append(readWMIValues("Win32_Processor", "ProcessorId"));
            lIdentifiers.Append(readWMIValues("Win32_BaseBoard", "SerialNumber"));
            lIdentifiers.Append(readWMIValues("Win32_BIOS", "SerialNumber"));
            lIdentifiers.Append(readWMIValues("Win32_ComputerSystemProduct", "UUID"));

            // The machine identifiers are used only when all four WMI queries return nothing; a
            // single WMI value is enough to skip them.
            if (lIdentifiers.Length == 0)
            {
                if (DebugEnabled) DebugWrite("getHWFingerPrint() : no WMI data, use machine identifiers");
                lIdentifiers.Append(Environment.MachineName).Append('|');
                lIdentifiers.Append(Environment.ProcessorCount).Append('|');
                lIdentifiers.Append(Environment.OSVersion.VersionString).Append('|');
                try
                {
                    // The machine-id file exists on Linux systems; a read error is logged and the
                    // hash is built from the identifiers gathered so far.
                    if (File.Exists("/etc/machine-id"))
                        lIdentifiers.Append(File.ReadAllText("/etc/machine-id").Trim());
                }
                catch (System.Exception e)
                {
                    if (DebugEnabled) DebugWrite("getHWFingerPrint() : read machine-id failed : " + e.Message);
                }
            }

            byte[] lHash;
            using (SHA256 lSHA256 = SHA256.Create())
            {
                lHash = lSHA256.ComputeHash(Encoding.UTF8.GetBytes(lIdentifiers.ToString()));
            }
            // BitConverter gives uppercase pairs joined by '-', such as "3F-A0-…"; removing the
            // dashes leaves 64 hex characters for the 32-byte hash.
            return BitConverter.ToString(lHash).Replace("-", string.Empty);
        }

        // Werte einer WMI-Eigenschaft aller Instanzen einer Klasse, "" wenn keine
        private string readWMIValues(string aClassName, string aPropertyName)
        {
            StringBuilder lValues = new StringBuilder();
            try
            {
                using (ManagementObjectSearcher lSearcher = new ManagementObjectSearcher("SELECT " + aPropertyName + " FROM " + aClassName))
                {
                    // Every instance of the class is included, so a machine with two processors
                    // adds two ProcessorId values.
                    foreach (ManagementBaseObject lObject in lSearcher.Get())
                    {
                        string lValue = Convert.ToString(lObject[aPropertyName]);
                        if (!string.IsNullOrWhiteSpace(lValue))
                            lValues.Append(lValue.Trim()).Append('|');
                    }
                }
            }
            catch (System.Exception e)
            {
                if (DebugEnabled) DebugWrite("getHWFingerPrint() : WMI " + aClassName + "." + aPropertyName + " failed : " + e.Message);
            }
            // If the query fails partway, the values collected before the failure are still
            // returned.
            return lValues.ToString();
        }

        #endregion

        #region Account info

        // Kontodaten vom Gateway : Landesvorwahl, Sender/Empfänger, Prepaid, fester Absender
        public bool refreshAccountInfo(string aUserID, string aUserPass)
        {
            if (DebugEnabled)
            {
                // The password is masked in the log; the user ID is written in clear text.
                DebugWrite("perform refreshAccountInfo()" + Environment.NewLine +
                    "\taUserID : " + aUserID + Environment.NewLine +
                    "\taUserPass : #######");
            }

            // Only the branch that applies every value sets this to true; each error branch
            // records a message through setLastError and leaves the settings unchanged.
            bool lResult = false;
            try
            {
                // Beyond the credentials, the request sends the stored product key and the running
                // assembly version.
                APIResponse lResponse = execAPIGWCall("accountinfo.php", null, new
                {
                    userid = aUserID,
                    pass = aUserPass,
                    channel = "Outlook2013",
                    productkey = fProductKeyStr,
                    version = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                }, false, true, "POST");

                // The checks run in order: transport error, empty or unparsed body, an "Error"
                // field from the gateway, then a missing CountryPrefix, which marks an answer as
                // not being account data.
                if (lResponse.isError)
                {
                    setLastError(Format(getRessourceString("ErrorAccountInfo_CallFailed"), lResponse.ErrorMessage));
                }
                else if (string.IsNullOrWhiteSpace(lResponse.ResponseStr) || lResponse.ResponseData == null)
                {
                    setLastError(getRessourceString("ErrorAccountInfo_ErrorResponseEmpty"));
                }
                else if (lResponse.existsDataField("Error"))
                {
                    setLastError(Format(getRessourceString("ErrorAccountInfo_ErrorResponse"),
                        Convert.ToString(lResponse.getDataField("Error", "")),
                        Convert.ToString(lResponse.getDataField("ErrorText", "<no error message>"))));
                }
                else if (!lResponse.existsDataField("CountryPrefix"))
                {
                    setLastError(Format(getRessourceString("ErrorAccountInfo_InvalidResponse"), lResponse.ResponseStr));
                }
                else
                {
                    try
                    {
                        // erst alle Werte lesen, dann übernehmen
                        string lCountryPrefix = Convert.ToString(lResponse.getDataField("CountryPrefix", fSetting_DefaultCountryPrefix)).Trim();
                        bool lSenderEnabled = Convert.ToBoolean(lResponse.getDataField("SenderEnabled", fSetting_AccInfoSenderEnabled));
                        bool lReceiverEnabled = Convert.ToBoolean(lResponse.getDataField("ReceiverEnabled", fSetting_AccInfoReceiverEnabled));
                        bool lPrepaidEnabled = Convert.ToBoolean(lResponse.getDataField("PrepaidEnabled", fSetting_AccInfoPrepaidEnabled));
                        // The balance is read with the invariant culture, so "12.50" gives 12.5
                        // regardless of the user's decimal separator.
                        double lPrepaidBalance = Convert.ToDouble(lResponse.getDataField("PrepaidBalance", fSetting_AccInfoPrepaidBalance), CultureInfo.InvariantCulture);
                        bool lFixedSenderEnabled = Convert.ToBoolean(lResponse.getDataField("FixedSenderEnabled", fSetting_AccInfoFixedSenderEnabled));
                        string lFixedSenderValue = Convert.ToString(lResponse.getDataField("FixedSenderValue", ""));

                        // An empty or whitespace prefix from the gateway becomes
                        // fSetting_DefaultCountryPrefix rather than an empty prefix.
                        fSetting_AccountCountryPrefix = string.IsNullOrEmpty(lCountryPrefix) ? fSetting_DefaultCountryPrefix : lCountryPrefix;
                        fSetting_AccInfoSenderEnabled = lSenderEnabled;
                        fSetting_AccInfoReceiverEnabled = lReceiverEnabled;
                        fSetting_AccInfoPrepaidEnabled = lPrepaidEnabled;
                        fSetting_AccInfoPrepaidBalance = lPrepaidBalance;
                        fSetting_AccInfoFixedSenderEnabled = lFixedSenderEnabled;
                        fSetting_AccInfoFixedSenderValue = lFixedSenderValue;
                        lResult = true;

                        if (DebugEnabled)
                        {
                            DebugWrite("refreshAccountInfo() ok" + Environment.NewLine +
                                "\tAccountCountryPrefix : " + fSetting_AccountCountryPrefix + Environment.NewLine +
                                "\tAccInfoSenderEnabled : " + Convert.ToString(fSetting_AccInfoSenderEnabled) + Environment.NewLine +
                                "\tAccInfoReceiverEnabled : " + Convert.ToString(fSetting_AccInfoReceiverEnabled) + Environment.NewLine +
                                "\tAccInfoPrepaidEnabled : " + Convert.ToString(fSetting_AccInfoPrepaidEnabled) + Environment.NewLine +
                                "\tAccInfoPrepaidBalance : " + Convert.ToString(fSetting_AccInfoPrepaidBalance, CultureInfo.InvariantCulture) + Environment.NewLine +
                                "\tAccInfoFixedSenderEnabled : " + Convert.ToString(fSetting_AccInfoFixedSenderEnabled) + Environment.NewLine +
                                "\tAccInfoFixedSenderValue : " + fSetting_AccInfoFixedSenderValue);
                        }
                    }
                    catch (System.Exception e)
                    {
                        // A value that cannot be converted, such as "yes" for a boolean, lands
                        // here before any setting is assigned, so no partial update happens.
                        if (DebugEnabled) DebugWrite("refreshAccountInfo() : invalid value : " + e.Message);
                        setLastError(Format(getRessourceString("ErrorAccountInfo_InvalidResponse"), lResponse.ResponseStr));
                    }
                }
            }
            catch (System.Exception Excep)
            {
                // Failures outside the response handling, including an exception from the call
                // itself, are passed to handleException and the method returns false.
                handleException(Excep, getRessourceString("ErrorGernericException_Header"), getRessourceString("ErrorGernericException_Message"));
            }
            return lResult;
        }

        #endregion
    }
}
