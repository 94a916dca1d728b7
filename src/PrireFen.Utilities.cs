/*
 * Groups the add-in's support routines: licence state in fLicenceData, stored encrypted under the
 * current user's registry key, logging to memory and optionally to a file, last-error tracking,
 * MAPI and user-property helpers for mail items, recipient resolution over Outlook address lists,
 * MSISDN validation and normalisation, and positional string formatting. initFileLog has to run
 * before DebugWrite can reach the file, since DebugWrite depends on fFileLogFile and
 * fWriteFileLog. resolveNameStr tries Outlook's own Resolve first, then searches contact folders
 * list by list, using parseMSISDN to compare phone numbers. EncryptData and DecryptData both
 * depend on fTripleDes being set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;


using Microsoft.Office.Tools.Outlook;
using Microsoft.Win32;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using System.Management;

namespace PrireFen
{
	public sealed partial class PrireFen : OutlookAddInBase
    {
        /// <summary>
        /// Relative key below HKEY_CURRENT_USER, shared by the licence store and the logging
        /// settings. The registry calls either prefix it with the hive name or open it from
        /// Registry.CurrentUser.
        /// </summary>
        const string fApplicationUserRegistryPath = @"Software\NorreRen\Office\Outlook\PrireFen";

        private void saveMPLicenceData()
        {
            DebugWrite("saveMPLicenceData()");

            // Serialises the whole fLicenceData object with Newtonsoft.Json. Without fTripleDes an
            // empty string is written instead, which overwrites any licence data stored before.
            string lLicenceDataStr = JsonConvert.SerializeObject(fLicenceData);

            // encrypt data
            if (fTripleDes != null) lLicenceDataStr = EncryptData(lLicenceDataStr);
            else lLicenceDataStr = "";

            Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\" + fApplicationUserRegistryPath, @"LicenceData", lLicenceDataStr);
        }

        private bool checkMPLicence()
        {
            // Starts from a valid, unsuspended state. The invalidated flag returns early as
            // invalid and suspended. Every later failing check only lowers isValid, so several
            // failures are all logged. doRefresh is set here but never cleared.
            fLicenceData.isValid = true;
            fLicenceData.doSuspend = false;

            // validate licence flag
            if (fLicenceData.isInvalidated)
            {
                fLicenceData.isValid = false;
                fLicenceData.doSuspend = true;
                DebugWrite("check MP licence : invalid/suspended (inactive)");
                return false;
            }

            // validate licence-id
            if (string.IsNullOrWhiteSpace(fLicenceData.ID))
            {
                fLicenceData.isValid = false;
                DebugWrite("check MP licence : invalid (Licence ID empty)");
            }
    
            // validate key
            if (fLicenceData.Key != fLicenceData.LocKey)
            {
                fLicenceData.isValid = false;
                DebugWrite("check MP licence : invalid (LicenceKey)");
            }

            // validate guid
            if (fLicenceData.GUID != fLicenceData.LocGUID)
            {
                fLicenceData.isValid = false;
                DebugWrite("check MP licence : invalid (ProductID)");
            }

            // validate hardware id (refresh if changed! do not invalidate!)
            if (fLicenceData.HWID != fLicenceData.LocHWID)
            {
                // A hardware ID mismatch only requests a refresh and leaves isValid unchanged.
                fLicenceData.doRefresh = true;
                DebugWrite("check MP licence : do refresh (HardwareID changed)");
            }

            // validate lifetime
            DateTime lTerminationDate;
            string[] parseFormats = { "yyyyMMdd" };
            // The termination date is read only if every earlier check passed, and it must be
            // exactly eight digits in yyyyMMdd form. If an earlier check failed, or the date is
            // missing or unparsable, the else branch marks the licence invalid and logs the
            // lifetime message. For a parsed date T at midnight, refresh is requested after T
            // minus 5 days, validity ends after T, and suspension starts after T plus 30 days.
            if (fLicenceData.isValid && DateTime.TryParseExact(fLicenceData.TerminationDate, parseFormats, new CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out lTerminationDate))
            {
                // WARNING: Refresh 5 days before end of lifetime!
                if (DateTime.Now > lTerminationDate.AddDays(-5))
                {
                    // The condition repeats the enclosing if, so this sets doRefresh to true.
                    fLicenceData.doRefresh = fLicenceData.doRefresh || (DateTime.Now > lTerminationDate.AddDays(-5));
                    DebugWrite("check MP licence : do refresh (life time renewal)");
                }                

                // licence expired?
                fLicenceData.isValid = (DateTime.Now <= lTerminationDate);
                // isValid was just recomputed from the date alone. The parsed date has no time
                // part, so the licence already counts as expired from the first moment of its
                // termination day.
                if (DateTime.Now > lTerminationDate)
                {
                    DebugWrite("check MP licence : invalid (life time expired)");
                }

                // SUSPEND: Licence expired xx days ago => auto suspend! *** Standard => 30 Days ***
                if (DateTime.Now > lTerminationDate.AddDays(30))
                {
                    // Before the 30-day grace period runs out, an expired licence is invalid but
                    // not suspended; doSuspend changes only once the grace period has passed.
                    fLicenceData.doSuspend = (DateTime.Now > lTerminationDate.AddDays(30));
                    DebugWrite("check MP licence : suspended (life time + suspend delay expired)");
                }
            }
            else
            {
                fLicenceData.isValid = false;
                DebugWrite("check MP licence : invalid (lifetime invalid)");
            }

            // refresh licence
            DateTime lRefreshDate;
            // RefreshDate uses the same format and is checked only for a licence that is still
            // valid; a missing or unparsable refresh date is ignored.
            if (fLicenceData.isValid && DateTime.TryParseExact(fLicenceData.RefreshDate, parseFormats, new CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out lRefreshDate))
            {
                if (DateTime.Now > lRefreshDate)
                {
                    fLicenceData.doRefresh = true;
                    DebugWrite("check MP licence : do refresh (refresh time expired)");
                }
            }

            return fLicenceData.isValid;
        }

        // refresh MP Licence with grace time "ExecDelay" and specific StateObject
        // Note: If Thread is already in use it is recreated. Existing requests are not refreshed!
        public void refreshMPLicence(int ExecDelay, object StateObj = null)
        {
            // Returns early while fTimerLicenceRequestActive is true, so a call during a pending
            // request changes neither the timer, ExecDelay nor StateObj. This method only sets the
            // flag, and it has to be cleared again before later calls take effect.
            DebugWrite("init Thread MP-LicenceRequest");

            // thread still used? => do not not re-init!
            if (fTimerLicenceRequestActive) return;

            // cleanup thread
            if (fTimerLicenceRequest != null)
            {
                // The old timer is disarmed and disposed before it is replaced, so it cannot fire
                // cbTimerLicenceRequest again.
                fTimerLicenceRequest.Change(Timeout.Infinite, Timeout.Infinite);
                fTimerLicenceRequest.Dispose();
            }

            // init thread
            fTimerLicenceRequest = new System.Threading.Timer(new TimerCallback(cbTimerLicenceRequest), StateObj, Timeout.Infinite, Timeout.Infinite);
            // The flag is set before the composers are refreshed, so isLicenceRefeshActive already
            // reports true while refreshInfoMarker runs.
            fTimerLicenceRequestActive = true;

            // invalidate GUI states for request feedback control
            foreach (FormRegionSMSComposer lSMSComposer in fSMSComposerList)
            {
                lSMSComposer.refreshInfoMarker();
                DebugWrite("trigger ComposerObserver invalidate info GUI");
            }

            // One-shot: the request fires after ExecDelay milliseconds, and the Timeout.Infinite
            // period prevents any repeat.
            fTimerLicenceRequest.Change(ExecDelay, Timeout.Infinite);
        }

        // public getter to MPLicence state
        public bool isLicenceRefeshActive
        {
            get { return fTimerLicenceRequestActive; }
        }

        public bool isLicenceValid
        {
            // Returns the result of the last checkMPLicence run; reading the property does not
            // check the licence again.
            get { return fLicenceData.isValid; }
        }

        public bool isLicenceSuspend
        {
            get { return fLicenceData.doSuspend; }
        }

        // public getter to AddinUpdate state
        public bool isUpdateAvailable
        {
            get { return fUpdateAvailable; }
        }

        // global exception handler
        public void handleException(System.Exception e, string aHdr, string aMessage)
        {
            // log global exception
            setLastError(aMessage + Environment.NewLine + getRessourceString("ErrorGernericException_Message") + Environment.NewLine + e.Message + Environment.NewLine + e.StackTrace, "");

            // The error is always recorded. The detailed message box appears only when
            // fSetting_EnableDebugMessages is set, which initFileLog does whenever it opens a log
            // file or fails to open one.
            if (fSetting_EnableDebugMessages)
            {
                MessageBox.Show(aMessage + Environment.NewLine + Environment.NewLine
                    + "Meldung : " + e.Message + Environment.NewLine
                    + "Typ : " + e.GetType() + Environment.NewLine
                    + "Aufruf : " + e.StackTrace
                    , aHdr, MessageBoxButtons.OK);
            }
        }

        // getter/setter for last error message string
        public string getLastError()
        {
            return fLastErrorMsg;
        }

        // getter/setter for last error description string
        public string getLastErrorDesc()
        {
            return fLastErrorDesc;
        }

        public void setLastError(string aErrorMessage, string aErrorDesc = "")
        {
            // Only the latest message and description are kept, and each one is also passed to the
            // log.
            fLastErrorMsg = aErrorMessage;
            fLastErrorDesc = aErrorDesc;

            DebugWrite("set LastError : " + fLastErrorMsg + fLastErrorDesc);
        }

        // Getter to FileLogData
        public String FileLogData
        {
            get { return fFileLogData; }
        }

        // Getter to FileLogPath
        public String FileLogPath
        {
            get { return fFileLogPath; }
        }

        // Getter to get setting of logging enabled
        public bool DebugEnabled
        {
            // True if either file logging or in-memory logging is on; callers test it to skip
            // building log strings.
            get { return (fWriteFileLog || fWriteDebugLog);}
        }

        // initialize log file
        private bool initFileLog()
        {
            try
            {
                // The key is opened only to check that it exists and is closed right away. The
                // values are then read through Registry.GetValue, which returns the given default
                // when a value is missing.
                RegistryKey lAppKey = Registry.CurrentUser.OpenSubKey(fApplicationUserRegistryPath);
                if (lAppKey != null)
                {
                    lAppKey.Close();
                    // Convert.ToBoolean maps a DWORD of 0 to false and any non-zero value to true;
                    // a missing value gives the default of 0 and so false.
                    fWriteDebugLog = Convert.ToBoolean(Registry.GetValue("HKEY_CURRENT_USER\\" + fApplicationUserRegistryPath, "DebugLogEnable", 0));
                    fFileLogPath = (string)Registry.GetValue("HKEY_CURRENT_USER\\" + fApplicationUserRegistryPath, "DebugLogFile", "");
                    // A missing value gives an empty path, which leaves file logging off.
                    // Surrounding double quotes are removed so that a quoted path still opens.
                    fFileLogPath = fFileLogPath.Trim(new char[] { '"' } );

                    if (!string.IsNullOrWhiteSpace(fFileLogPath))
                    {
                        // File.AppendText creates the file if needed and appends across sessions.
                        // The writer stays open in fFileLogFile for DebugWrite.
                        fFileLogFile = File.AppendText(fFileLogPath);
                        fWriteFileLog = true;
                        DebugWrite(Environment.NewLine + Environment.NewLine + "#####################################################" + Environment.NewLine
                            + "Start Logging Outlook-Add-In SMS" + Environment.NewLine
                            + "Timestamp : " + DateTime.Now.ToString() + Environment.NewLine
                            + "#####################################################" + Environment.NewLine + Environment.NewLine);
                        // Opening a log file also turns on the detailed message boxes in
                        // handleException and DebugWrite.
                        fSetting_EnableDebugMessages = true;
                    }
                }
                else
                {
                    fWriteDebugLog = false;
                    fFileLogPath = "";
                }

                return true;
            }
            catch (System.Exception e)
            {
                // On failure, file logging is switched off and message boxes are forced on, so
                // handleException shows the user the cause; the caller gets false.
                fWriteFileLog = false;
                fSetting_EnableDebugMessages = true;
                handleException(e, "Loging-Error", "Open log file failed: " + e.Message);
                
                return false;
            }

        }

        // debug logger
        public void DebugWrite(String aMessage)
        {
            // In file mode, each message is added to the in-memory fFileLogData and written as a
            // timestamped line, and every line is flushed at once. In memory-only mode the text is
            // kept without timestamps. Either way fFileLogData grows with every message.
            if (fWriteFileLog)
            {
                try
                {
                    fFileLogData = fFileLogData + Environment.NewLine + aMessage;
                    fFileLogFile.WriteLine("{0} - {1}", DateTime.Now.ToString(), aMessage);
                    fFileLogFile.Flush();
                }
                catch (System.Exception e)
                {
                    // After one write failure, file logging stays off for the rest of the session,
                    // so at most one message box is shown. Later messages are then kept in memory
                    // only if fWriteDebugLog is set.
                    fWriteFileLog = false;
                    if (fSetting_EnableDebugMessages)
                    {
                        MessageBox.Show("Write log file failed" + Environment.NewLine + Environment.NewLine
                            + "Meldung : " + e.Message + Environment.NewLine
                            + "Typ : " + e.GetType() + Environment.NewLine
                            + "Aufruf : " + e.StackTrace + Environment.NewLine
                            + "Logging disabled!"
                            , "Error", MessageBoxButtons.OK);
                    }
                }
            }
            else if (fWriteDebugLog)
            {
                fFileLogData = fFileLogData + Environment.NewLine + aMessage;
            }
        }


        // static xor util function
        private static string xorIt(string key, string input)
        {
            // XORs each character with the key character at the same index modulo the key length,
            // so for key "ab" the key cycles a, b, a, b. Applying it twice with the same key gives
            // back the input. The key must not be empty, because i % 0 throws.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < input.Length; i++)
            {
                int c = input[i] ^ key[i % key.Length];
                sb.Append((char)c);
            }
            return sb.ToString();
        }

        // crypto util function                
        private byte[] TruncateHash(string key, int length)
        {
            // SHA-1 over the key's UTF-16 bytes gives 20 bytes. For length 24 the last 4 bytes
            // stay zero; for length 8 only the first 8 hash bytes are kept.
            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();

            // Hash the key.
            byte[] keyBytes = System.Text.Encoding.Unicode.GetBytes(key);
            byte[] hash = sha1.ComputeHash(keyBytes);

            // Truncate or pad the hash.
            byte[] truncatedHash = new byte[length];
            if (hash != null) Array.Copy(hash, truncatedHash, Math.Min(hash.Length, truncatedHash.Length));
            hash = truncatedHash;

            return hash;
        }

        // Decrypt data
        private String DecryptData(String encryptedtext)
        {
            // Convert the encrypted text string to a byte array.
            byte[] encryptedBytes = Convert.FromBase64String(encryptedtext);

            // Create a memory stream to the passed buffer.
            MemoryStream ms = new MemoryStream();

            // Create a CryptoStream using the memory streams and the passed key and initialization vector (IV).
            CryptoStream cs = new CryptoStream(ms, fTripleDes.CreateDecryptor(), CryptoStreamMode.Write);

            // Write the decrypted value to the memory stream.
            cs.Write(encryptedBytes, 0, encryptedBytes.Length);
            // FlushFinalBlock handles the last block and its padding; without it the final
            // plaintext bytes would be missing from ms. The result is decoded as UTF-16 to match
            // EncryptData, so the input must come from EncryptData with the same fTripleDes key
            // and IV.
            cs.FlushFinalBlock();

            // Convert the plain text string into a byte array.
            return System.Text.Encoding.Unicode.GetString(ms.ToArray());
        }

        // Encrypt data
        private String EncryptData(String plaintext)
        {
            // Convert the plaintext string to a byte array.
            byte[] plaintextBytes = System.Text.Encoding.Unicode.GetBytes(plaintext);

            // Create a memory stream to the passed buffer.
            MemoryStream ms = new MemoryStream();

            // Create CryptoStream using the memory streams and the passed key and initialization vector (IV).
            CryptoStream cs = new CryptoStream(ms, fTripleDes.CreateEncryptor(), CryptoStreamMode.Write);

            // Write the decrypted value to the memory stream.
            cs.Write(plaintextBytes, 0, plaintextBytes.Length);
            // The plaintext is encoded as UTF-16 and the ciphertext returned as Base64, so it can
            // be stored as a registry string; DecryptData reverses both steps.
            cs.FlushFinalBlock();

            // Convert the plain text string into a byte array.
            return Convert.ToBase64String(ms.ToArray());
        }

        // Set MAPI user property with specified type
        public void setMAPIProperty(MailItem aMailItem, string aName, string aTag, object Value, string aCaller = "")
        {
            try
            {
                // aTag is the hex MAPI property tag added to the proptag schema, and its low four
                // hex digits give the type, such as 0003 for a 32-bit integer or 0040 for a time.
                // A failure is logged with aCaller and aName and is not rethrown, so the caller
                // carries on.
                aMailItem.PropertyAccessor.SetProperty(@"http://schemas.microsoft.com/mapi/proptag/" + aTag, Value);
            }
            catch (System.Exception e)
            {
                if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite(aCaller + " -> setMAPIProperty -> COM-Operation : set " + aName + " failed! " + e.Message);
            }
        }
        #region User_Properties
        // Reads a custom UserProperty. Returns aDefaultValue if property does not exist
        public static dynamic readUserPropertyDef(MailItem aMailtItem, string aPropertyName, dynamic aDefaultValue)
        {
            UserProperty lProp = aMailtItem.UserProperties[aPropertyName];

            // property does not exsit? > return default
            if (lProp == null) return aDefaultValue;

            try
            {
                // The runtime type of aDefaultValue decides the result type; for example, with an
                // int default of 0 a stored "5" becomes 5 and a stored "abc" falls back to 0.
                return Convert.ChangeType(lProp.Value, aDefaultValue.GetType());
            }
            catch
            {
                return aDefaultValue;
            }
        }

        // Sets a custom UserProperty. Deletes and recreates the Property if type is changed.
        public static void setUserProperty(MailItem aMailtItem, string aPropertyName, dynamic aValue, OlUserPropertyType aType)
        {
            UserProperty lProp = aMailtItem.UserProperties[aPropertyName];

            // Delete and re-create the property if type is incorrect
            if ((lProp != null) && (lProp.Type != aType))
            {
                lProp.Delete();
                lProp = null;
            }

            if (lProp == null)
            {
                // The false argument keeps the property out of the folder's fields. The property
                // is then read again by name to get the object whose Value is set.
                aMailtItem.UserProperties.Add(aPropertyName, aType, false, System.Type.Missing);
                lProp = aMailtItem.UserProperties[aPropertyName];
            }
            lProp.Value = aValue;
        }
        #endregion

        #region resolve_name
        private object _resolveNameInAddressList(AddressList aAddrList, string aNameString, string aIdentifierStr)
        {
            // Searches the contacts folder behind one address list and returns null when there is
            // none. It matches the name against several fields, stopping at the first hit, and
            // then uses the identifier from the brackets to confirm that hit or to search again.
            object lResultItem = null;
            MAPIFolder lContactsFolder = aAddrList.GetContactsFolder();

            // quote filter values for outlook search
            string lNameFilter = (aNameString ?? string.Empty).Replace("'", "''");
            // Single quotes are doubled because Items.Find puts values in single quotes, so a
            // value like d'x becomes d''x.
            string lIdentifierFilter = (aIdentifierStr ?? string.Empty).Replace("'", "''");

            if (lContactsFolder != null)
            {
                // try to get contact or distlist from parameter
                if (aNameString != string.Empty)
                {
                    // resolve item by fullname
                    lResultItem = lContactsFolder.Items.Find("[FullName] = '" + lNameFilter + "'");

                    // try to resolve item by firstname
                    if (lResultItem == null)
                    {
                        // Find returns the first match or null, so each later field is tried only
                        // when every earlier field found nothing. Subject is the field that
                        // matches distribution lists.
                        lResultItem = lContactsFolder.Items.Find("[FirstName] = '" + lNameFilter + "'");
                    }

                    // try to resolve item by lastname
                    if (lResultItem == null)
                    {
                        lResultItem = lContactsFolder.Items.Find("[LastName] = '" + lNameFilter + "'");
                    }

                    // try to resolve item by distlist subject
                    if (lResultItem == null)
                    {
                        lResultItem = lContactsFolder.Items.Find("[Subject] = '" + lNameFilter + "'");
                    }

                    // try to resolve item by mobile number
                    if (lResultItem == null)
                    {
                        lResultItem = lContactsFolder.Items.Find("[MobileTelephoneNumber] = '" + lNameFilter + "'");
                    }

                    // try to resolve item by email address
                    if (lResultItem == null)
                    {
                        lResultItem = lContactsFolder.Items.Find("[Email1Address] = '" + lNameFilter + "'");
                    }
                }

                // match identifiers: verify result.. throw result on emailaddr mismatch
                if (aIdentifierStr != string.Empty)
                {
                    // A ContactItem is kept only if the trimmed identifier equals its
                    // Email1Address, ignoring case, or if both numbers parse to the same MSISDN.
                    // For example, "0170 1234567" and "+49 170 1234567" match when
                    // fSetting_AccountCountryPrefix is 0049. A parse failure also overwrites the
                    // last error through the two-argument parseMSISDN.
                    if ((lResultItem != null) && (lResultItem is ContactItem))
                    {
                        string lParsedIdentifier;
                        string lParsedMobNumber;
                        if (aIdentifierStr.Trim().ToLower() != ((lResultItem as ContactItem).Email1Address ?? string.Empty).ToLower()
                            && (    !parseMSISDN(aIdentifierStr, out lParsedIdentifier)
                                 || !parseMSISDN((lResultItem as ContactItem).MobileTelephoneNumber, out lParsedMobNumber)
                                 || lParsedMobNumber != lParsedIdentifier))
                        {
                            lResultItem = null;
                        }
                    }
                    else
                    {
                        // A non-contact hit, such as a distribution list, is kept without any
                        // identifier check. Only when the name found nothing does the identifier
                        // get its own exact-text search by mobile number and then by email
                        // address.
                        if (lResultItem == null)
                        {
                            lResultItem = lContactsFolder.Items.Find("[MobileTelephoneNumber] = '" + lIdentifierFilter + "'");
                        }
                        // try to resolve item by email address
                        if (lResultItem == null)
                        {
                            lResultItem = lContactsFolder.Items.Find("[Email1Address] = '" + lIdentifierFilter + "'");
                        }
                    }

                }
            }
            return lResultItem;
        }

        public bool resolveNameStr(string aNameStr, out string DisplayName, out object ResultItem)
        {
            // Accepts "name" or "name(identifier)". DisplayName starts as the raw input and
            // changes only on success paths. True is returned only for a contact or Exchange user
            // that has a mobile number, or for either kind of distribution list. The empty-input,
            // missing-number and wrong-type failures set the last error; a name that matches
            // nothing does not.
            bool lResolved = false;
            ResultItem = null;

            string lNameString = "";

            DisplayName = aNameStr;

            string lIdentifierStr = "";

            // trim separators of the name string
            lNameString = aNameStr.Trim(' ', ';');
            if (lNameString == string.Empty)
            {
                setLastError(getRessourceString("ErrorResolveName_EmptyStr"));
                return lResolved;
            }

            // extract param1 (fullname) and param2 (identifier in brackets)
            int lBracketOpen = lNameString.IndexOf('(');
            int lBracketClose = lNameString.IndexOf(')');
            // Uses the first "(" and the first ")". For "Team A (0170 1234567)" the identifier is
            // "0170 1234567" and the name "Team A". If no ")" follows the "(", the whole string
            // stays the name.
            if ((lBracketOpen != -1) && (lBracketClose > lBracketOpen))
            {
                lIdentifierStr = lNameString.Substring(lBracketOpen + 1, lBracketClose - lBracketOpen - 1);
                lNameString = lNameString.Substring(0, lBracketOpen).Trim();
            }

            // Outlook's Resolve gets only the lower-cased name, not the identifier. Entry types
            // outside the five listed cases leave ResultItem null and go on to the address-list
            // search.
            Recipient lOutlookRecip = Globals.PrireFen.Application.Session.CreateRecipient(lNameString.ToLower());
            if (lOutlookRecip.Resolve())
            {
                switch (lOutlookRecip.AddressEntry.AddressEntryUserType)
                {
                    case OlAddressEntryUserType.olOutlookContactAddressEntry:
                    case OlAddressEntryUserType.olOutlookDistributionListAddressEntry:
                        ResultItem = lOutlookRecip.AddressEntry.GetContact();
                        break;
                    case OlAddressEntryUserType.olExchangeUserAddressEntry:
                    case OlAddressEntryUserType.olExchangeRemoteUserAddressEntry:
                        ResultItem = lOutlookRecip.AddressEntry.GetExchangeUser();
                        break;
                    case OlAddressEntryUserType.olExchangeDistributionListAddressEntry:
                        ResultItem = lOutlookRecip.AddressEntry.GetExchangeDistributionList();
                        break;
                }
                if (ResultItem != null)
                    lResolved = true;
            }

            // try to resolve item explicit from the initial address lists, then from all other address lists
            if (!lResolved)
            {
                // Initial address lists are searched first and all others second, each in session
                // order, and the search stops at the first list that yields an item.
                foreach (AddressList lAddrList in Globals.PrireFen.Application.Session.AddressLists)
                {
                    if (lAddrList.IsInitialAddressList)
                    {
                        ResultItem = _resolveNameInAddressList(lAddrList, lNameString, lIdentifierStr);
                        if (ResultItem != null)
                        {
                            lResolved = true;
                            break;
                        }
                    }
                }

                if (ResultItem == null)
                {
                    foreach (AddressList lAddrList in Globals.PrireFen.Application.Session.AddressLists)
                    {
                        if (!lAddrList.IsInitialAddressList)
                        {
                            ResultItem = _resolveNameInAddressList(lAddrList, lNameString, lIdentifierStr);
                            if (ResultItem != null)
                            {
                                lResolved = true;
                                break;
                            }
                        }
                    }
                }
            }

            // create result display name
            if (lResolved)
            {
                // A contact or Exchange user without a mobile number turns the result back into
                // false. ResultItem still holds the item that was found.
                if (ResultItem is ContactItem)
                {
                    ContactItem lContactItem = (ContactItem)ResultItem;
                    if ((lContactItem.MobileTelephoneNumber != null) && (lContactItem.MobileTelephoneNumber != string.Empty))
                    {
                        DisplayName = lContactItem.FullName + "(" + lContactItem.MobileTelephoneNumber + ")";
                    }
                    else
                    {
                        lResolved = false;
                        setLastError(Format(getRessourceString("ErrorResolveName_EmptyMobileNumber"), lNameString));
                    }
                }
                else if (ResultItem is DistListItem)
                {
                    DistListItem lDListItem = (DistListItem)ResultItem;
                    DisplayName = lDListItem.Subject;
                }
                else if (ResultItem is ExchangeUser)
                {
                    ExchangeUser lExUser = (ExchangeUser)ResultItem;
                    if ((lExUser.MobileTelephoneNumber != null) && (lExUser.MobileTelephoneNumber != string.Empty))
                    {
                        DisplayName = lExUser.Name + "(" + lExUser.MobileTelephoneNumber + ")";
                    }
                    else
                    {
                        lResolved = false;
                        setLastError(Format(getRessourceString("ErrorResolveName_EmptyMobileNumber"), lNameString));
                    }
                }
                else if (ResultItem is ExchangeDistributionList)
                {
                    DisplayName = (ResultItem as ExchangeDistributionList).Name;
                }
                else
                {
                    // Any other type is rejected, and its type name goes into the last error;
                    // ResultItem is not null here because lResolved required it.
                    lResolved = false;
                    setLastError(Format(getRessourceString("ErrorResolveName_InvalidItemType"), ResultItem.GetType().ToString()));
                }
            }
            return lResolved;
        }


        // adds adresses or email adresses to address list string
        private bool enumGroupRecipients(DistListItem aDistList, List<string> aRecipientList, bool FullResolve, List<string> GroupList = null)
        {
            // Appends the member names of a local distribution list to aRecipientList. With
            // FullResolve, members that resolve to another DistListItem are expanded in place
            // instead. GroupList records the subjects already visited, so a list reached twice,
            // including through a cycle, is expanded only once, and lists that share a subject
            // count as one.
            if (GroupList == null)
                GroupList = new List<string>();

            // enum loop inside distribution lists (group may not referenced each other, circular reference fails with recursive comming back) 
            bool lResult = true;
            if (GroupList.Contains(aDistList.Subject))
                return lResult;
            GroupList.Add(aDistList.Subject);

            // Outlook collections are 1-based
            for (int i = 1; i <= aDistList.MemberCount; i++)
            {
                Recipient lRecip = aDistList.GetMember(i);

                // member resolving code .. distlist handling
                string lDisplayName;
                object lResultItem;
                // resolveNameStr runs for every member when FullResolve is set and can overwrite
                // the last error for members that do not resolve; such members are still added by
                // name.
                if ((FullResolve) && resolveNameStr(lRecip.Name, out lDisplayName, out lResultItem) && (lResultItem is DistListItem))
                    lResult = lResult && enumGroupRecipients(lResultItem as DistListItem, aRecipientList, FullResolve, GroupList);
                else
                    aRecipientList.Add(lRecip.Name);
            }
            return lResult;
        }

        private bool enumGroupRecipients(ExchangeDistributionList aExDistList, List<string> aRecipientList, bool FullResolve, List<string> GroupList = null)
        {
            // Exchange version: nested Exchange lists are detected from the entry type without
            // resolveNameStr and recorded by Name in the same visited list.
            if (GroupList == null)
                GroupList = new List<string>();

            // enum loop inside distribution lists (group may not referenced each other, circular reference fails with recursive comming back) 
            bool lResult = true;
            if (GroupList.Contains(aExDistList.Name))
                return lResult;
            GroupList.Add(aExDistList.Name);

            AddressEntries lGroupMembers = aExDistList.GetExchangeDistributionListMembers();

            foreach (AddressEntry lAddrEntry in lGroupMembers)
            {
                if ((FullResolve) && (lAddrEntry.AddressEntryUserType == OlAddressEntryUserType.olExchangeDistributionListAddressEntry))
                    lResult = lResult && enumGroupRecipients(lAddrEntry.GetExchangeDistributionList(), aRecipientList, FullResolve, GroupList);
                else
                    aRecipientList.Add(lAddrEntry.Name);
            }
            return lResult;
        }

        // returns recipient-list of a distribution list group
        public List<string> getMemberList(string aGroupName, bool FullResolve = false)
        {
            // Returns an empty list when the name does not resolve or resolves to something other
            // than a distribution list. Without FullResolve, nested lists appear as single names.
            List<string> lMemberList = new List<string>();

            // try to resolve the whole namestr
            string lDisplayName;
            object lResultItem;
            if (resolveNameStr(aGroupName, out lDisplayName, out lResultItem))
            {
                if ((lResultItem is DistListItem)
                        || (lResultItem is ExchangeDistributionList))
                {
                    if (lResultItem is DistListItem)
                        enumGroupRecipients(lResultItem as DistListItem, lMemberList, FullResolve);
                    else if (lResultItem is ExchangeDistributionList)
                        enumGroupRecipients(lResultItem as ExchangeDistributionList, lMemberList, FullResolve);
                }
            }

            return lMemberList;
        }
        #endregion

        #region parse_msisdn
        public bool checkSourceID(string aSourceID, out string outErrorMsg)
        {
            // An empty ID is accepted. Digits with an optional leading + may be up to 20
            // characters, counting the +, so "+" followed by 20 digits fails. An all-digit ID
            // always takes this numeric rule and never the 11-character limit. An ID with letters,
            // digits, hyphens, underscores or whitespace may be up to 11 characters, so
            // "Shop-Info" passes.
            bool lResult = true;
            outErrorMsg = "";

            if (aSourceID != string.Empty)
            {
                // if starts with number
                if (Regex.IsMatch(aSourceID, @"^[0-9]+$") || Regex.IsMatch(aSourceID, @"^\+[0-9]+$"))
                {
                    // query Length
                    if (aSourceID.Length > 20)
                    {
                        lResult = false;
                        outErrorMsg = getRessourceString("ErrorParseSourceID_NumericToLong");
                    }
                }
                // else if start with letter
                else if (Regex.IsMatch(aSourceID, @"^[A-Za-z0-9\-_\s]+$"))
                {
                    // query Length
                    if (aSourceID.Length > 11)
                    {
                        lResult = false;
                        outErrorMsg = getRessourceString("ErrorParseSourceID_AlphaNumericToLong");
                    }
                }
                else
                {
                    lResult = false;
                    outErrorMsg = getRessourceString("ErrorParseSourceID_InvalideSigns");
                }
            }

            return lResult;
        }

        // Overloading
        public bool parseMSISDN(string aMSISDNStr, out string MSISDN)
        {
            // Same as the three-argument form, but the error text goes to setLastError instead of
            // back to the caller.
            string ParseError = "";
            bool lResult = parseMSISDN(aMSISDNStr, out MSISDN, out ParseError);
            if (!lResult) setLastError(ParseError);
            return lResult;
        }
        public bool parseMSISDN(string aMSISDN, out string CleanMSISDN, out string ParseError)
        {
            // Normalises a phone number to international "+" form, or returns it unchanged as a
            // short code. CleanMSISDN holds whatever step was reached, even when false is
            // returned. The national prefix depends on fSetting_AccountCountryPrefix, and short
            // codes and landlines depend on the two Allow settings.
            CleanMSISDN = aMSISDN;
            ParseError = "";

            if (string.IsNullOrWhiteSpace(aMSISDN))
            {
                ParseError = getRessourceString("ErrorParseMSISDN_Empty");
                return false;
            }

            if (!Regex.IsMatch(CleanMSISDN, @"^[0-9\+\(\)\s\-\/\\]+$"))
            {
                ParseError = getRessourceString("ErrorParseMSISDN_InvalidSigns");
                return false;
            }

            // clean-up prefix, suffixes and misc delimiters
            CleanMSISDN = Regex.Replace(CleanMSISDN, @"\(0\)|[^0-9\+]", string.Empty); // explicit disposal of (0)! ignore all misc signs
            // Only a leading + becomes 00, and any later + is dropped. For example, "+49
            // (0)170-1234567" becomes "+491701234567" in the step above and "00491701234567" here.
            CleanMSISDN = Regex.Replace(CleanMSISDN, @"^\+", "00");
            CleanMSISDN = Regex.Replace(CleanMSISDN, @"\+", "");

            // if first international prefix 00[0-9] -> invalid number
            if (Regex.IsMatch(CleanMSISDN, @"^([0]{3,}[1-9])"))
            {
                // Three or more zeros before the first non-zero digit, as in 0001..., cannot form
                // a valid international prefix.
                ParseError = getRessourceString("ErrorParseMSISDN_InvalidNumber");
                return false;
            }

            // return error if no number left
            if (CleanMSISDN.Length < 1)
            {
                // Reached when only removable characters were given, for example "(0)" or "()",
                // which leave nothing.
                ParseError = getRessourceString("ErrorParseMSISDN_InvalidNumber");
                return false;
            }

            // replace national prefix with (account-)country-prefix
            if (Regex.IsMatch(CleanMSISDN, @"^([0]{1,1}[1-9])"))
            {
                // A single 0 followed by 1-9 is a national number, so with prefix 0049,
                // "01701234567" becomes "00491701234567". A leading 00 is kept as an international
                // prefix.
                CleanMSISDN = Regex.Replace(CleanMSISDN, @"^0", fSetting_AccountCountryPrefix);
            }

            // return error if number not long enough for sure
            if (!Regex.IsMatch(CleanMSISDN, @"^[\+0-9]{4,30}"))
            {
                // Requires at least four leading digits; the pattern has no end anchor, so any
                // longer number passes this check.
                ParseError = getRessourceString("ErrorParseMSISDN_ToShort");
                return false;
            }

            // decide whether shortcode or international networks
            if (Regex.IsMatch(CleanMSISDN, @"^[1-9]"))
            {
                // exception italian mobile numbers
                if (Regex.IsMatch(CleanMSISDN, @"^3(3[0-9]|6[0-8]|4[0-9]|2[0-9]|8[0-9]|9[0-3])[0-9]{7,7}"))
                {
                    // A number starting with 1-9 has no prefix. One shaped like a 10-digit Italian
                    // mobile, 3 and two more digits followed by seven digits, gets +39 and carries
                    // on to the checks below. Anything else must be a short code.
                    CleanMSISDN = "+39" + CleanMSISDN;
                }
                else
                {
                    // decide on numbers between 0-9 that shold be interpreted as shortcode
                    // (4 to 8 digits only: without the end anchor every longer number counted as a short code)
                    if (Regex.IsMatch(CleanMSISDN, @"^[1-9][0-9]{3,7}$"))
                    {
                        // Allowed short codes are returned without + or country prefix, so "22222"
                        // stays "22222".
                        if (fSetting_AllowShortCodeAsMSISDN) return true;
                        else
                        {
                            ParseError = getRessourceString("ErrorParseMSISDN_ShortCodeNotAllowed");
                            return false;
                        }
                    }
                    else
                    {
                        // Numbers starting with 1-9 that are neither Italian mobiles nor 4 to 8
                        // digits fail, so "491701234567", written without 00 or +, is rejected.
                        ParseError = getRessourceString("ErrorParseMSISDN_InvalidNumber");
                        return false;
                    }
                }
            }

            // account for intl 00+ prefix
            CleanMSISDN = Regex.Replace(CleanMSISDN, @"^00", "+");

            // check messageType and network - germany only
            if (Regex.IsMatch(CleanMSISDN, @"^\+49"))
            {
                // trim results prefix and check messageType
                if (!Regex.IsMatch(CleanMSISDN.Substring(3), @"^(1|800|900|15[1279][0-9]|16[023]|17[0-9])"))
                {
                    // landline detected, switch allowed
                    if (fSetting_AllowLandlineAsMSISDN)
                    {
                        // For +49 numbers, Substring(3) drops "+49". A rest that does not start
                        // with 1, 800 or 900 counts as a landline and passes only when
                        // fSetting_AllowLandlineAsMSISDN is set. The 15x, 16x and 17x alternatives
                        // also begin with 1.
                        return true;
                    }
                    else
                    {
                        ParseError = getRessourceString("ErrorParseMSISDN_LandlineNotAllowed");
                        return false;
                    }
                }
                else
                {
                    // check installed network-types for phone contact numbers
                    if (Regex.IsMatch(CleanMSISDN.Substring(3), @"^(15[1279][0-9]|16[023]|17[0-9])[0-9]{7,9}$"))
                    {
                        // Counts as a German mobile only if the rest is 151x, 152x, 157x, 159x,
                        // 160, 162, 163 or 17x, followed by 7 to 9 digits. For example,
                        // +491701234567 leaves 1701234567, which is 170 plus seven digits. Any
                        // other rest starting with 1, 800 or 900 fails.
                        return true;
                    }
                    else
                    {
                        ParseError = getRessourceString("ErrorParseMSISDN_InvalidNumber");
                        return false;
                    }
                }
            }

            // Non-German international numbers pass with only the length check above, in the form
            // + followed by digits.
            return true;
        }
        #endregion
        #region string_util
        /// <summary>
        /// The fixed-arity overloads only wrap their arguments in an array for the array form
        /// below.
        /// </summary>
        public static String Format(String format, String parameterA)
        {
            return Format(format, new String[] { parameterA });
        }

        public static String Format(String format, String parameterA, String parameterB)
        {
            return Format(format, new String[] { parameterA, parameterB });
        }

        public static String Format(String format, String parameterA, String parameterB, String parameterC)
        {
            return Format(format, new String[] { parameterA, parameterB, parameterC });
        }

        public static String Format(String format, String parameterA, String parameterB, String parameterC, String parameterD)
        {
            return Format(format, new String[] { parameterA, parameterB, parameterC, parameterD });
        }

        public static String Format(String format, String[] parameters)
        {
            // Replaces {0}, {1} and so on, in parameter order, through Regex.Replace, so
            // Format("{0} to {1}", "A", "B") gives "A to B". Placeholders with a format spec such
            // as {0:N}, or without a matching parameter, are left unchanged. A null parameter
            // throws at its Replace call.
            String retVal = format;

            int indx = 0;
            foreach(String replStr in parameters)
            {
                // Each pass works on the output of the previous pass, so a value that itself
                // contains a later placeholder is replaced as well: Format("{0}", "{1}", "x")
                // gives "x".
                retVal = Regex.Replace(retVal, @"\{"+Convert.ToString(indx)+"\\}", replStr.Replace("$", "$$")); // "$" in a value is no substitution
                indx += 1;
            }
            return retVal;
        }
        #endregion
    }
}
