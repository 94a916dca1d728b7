/*
 * Builds the in-memory licence record at startup from the registry and decides whether the licence
 * server must be asked again. Local identity comes first: the product key, the assembly GUID, the
 * install date and the hardware fingerprint. Next come defaults that put the termination and
 * refresh dates on the install date. Any values stored in the encrypted 'LicenceData' registry
 * entry then override those defaults. checkMPLicence evaluates the result, and a licence request
 * is scheduled 10 s later if the record is not valid or is due for refresh.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using System.Management;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace PrireFen
{
    public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        #region Licence functions

        /// <summary>
        /// Reads fProductKeyStr into LocKey, so the product key must already be loaded.
        /// cbTimerStartupInit calls this after reading the key, setting up the crypto provider and
        /// loading settings.
        /// </summary>
        private void loadMPLicenceData()          // load data from registry
        {
            string[] _terminationDateFormats = { "yyyyMMdd", };
            // The assembly's GuidAttribute serves both as the licence's local GUID and as the name
            // of the uninstall key. The assembly must carry that attribute, or indexing [0]
            // throws.
            var attribute = (System.Runtime.InteropServices.GuidAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), true)[0];
            var assemblyGuid = attribute.Value;

            // init licenceData default values
            fLicenceData.LocKey = fProductKeyStr;
            fLicenceData.LocGUID = assemblyGuid;
            try
            {
                // The machine-wide uninstall entry is read first, and the per-user key is used
                // only if that read throws. If the key is simply absent, GetValue returns null,
                // and the parse below turns that into today's date.
                fLicenceData.InstallDate = (string)Microsoft.Win32.Registry.GetValue(
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + assemblyGuid,          // get from HKLM
                    "InstallDate", "");
            }
            catch
            {
                fLicenceData.InstallDate = (string)Microsoft.Win32.Registry.GetValue(                                 // get from Addin
                    "HKEY_CURRENT_USER\\" + fApplicationUserRegistryPath,
                    "InstallDate", null);
                if (String.IsNullOrEmpty(fLicenceData.InstallDate))
                {                                                                                                    // if fail then set Addin
                    // Only the registry gets today's date here. The field stays empty, and the
                    // parse check below puts the same date string into it.
                    Microsoft.Win32.Registry.SetValue(
                        "HKEY_CURRENT_USER\\" + fApplicationUserRegistryPath,
                        "InstallDate", DateTime.Now.ToString("yyyyMMdd"));
                }
            }
            DateTime parsedInstallDate;
            // Only an exact "yyyyMMdd" value such as "20240131" is accepted. Anything else,
            // including null or an empty string, is replaced by today's date in that format.
            if (!DateTime.TryParseExact(fLicenceData.InstallDate, _terminationDateFormats, new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out parsedInstallDate))
            {   // if fail on parsing installDate then set today
                fLicenceData.InstallDate = DateTime.Now.ToString("yyyyMMdd");
            }
            fLicenceData.LocHWID = getHWFingerPrint();
            fLicenceData.ID = "";
            fLicenceData.Key = "";
            // The TTL default is 30 days. The ID, key, GUID, HWID and validation date start empty,
            // and FailCount is left as it is.
            fLicenceData.TTL = 30;
            fLicenceData.GUID = "";
            fLicenceData.HWID = "";
            fLicenceData.TerminationDate = fLicenceData.InstallDate;
            fLicenceData.RefreshDate = fLicenceData.InstallDate;
            fLicenceData.ValidationDate = "";
            fLicenceData.isInvalidated = false;

            // The stored record is encrypted JSON. Each key found in it overrides its default, and
            // missing keys keep the defaults set above.
            string _licenceData = (string)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\" + fApplicationUserRegistryPath,
                    "LicenceData", "");

            try
            {
                _licenceData = DecryptData(_licenceData);
                // Only a JSON object is applied; any other parse result is logged, and the
                // defaults stay in place.
                dynamic licenceData = JsonConvert.DeserializeObject(_licenceData);
                if (licenceData is Newtonsoft.Json.Linq.JObject)
                {
                    if (DebugEnabled) DebugWrite("Load licence data : " + Convert.ToString(licenceData));
                    if (licenceData.GetValue("ID") != null) fLicenceData.ID = Convert.ToString(licenceData.GetValue("ID"));
                    if (licenceData.GetValue("Key") != null) fLicenceData.Key = Convert.ToString(licenceData.GetValue("Key"));
                    if (licenceData.GetValue("TTL") != null) fLicenceData.TTL = Convert.ToInt32(licenceData.GetValue("TTL"));
                    if (licenceData.GetValue("GUID") != null) fLicenceData.GUID = Convert.ToString(licenceData.GetValue("GUID"));
                    if (licenceData.GetValue("HWID") != null) fLicenceData.HWID = Convert.ToString(licenceData.GetValue("HWID"));
                    if (licenceData.GetValue("TerminationDate") != null) fLicenceData.TerminationDate = Convert.ToString(licenceData.GetValue("TerminationDate"));
                    if (licenceData.GetValue("RefreshDate") != null) fLicenceData.RefreshDate = Convert.ToString(licenceData.GetValue("RefreshDate"));
                    if (licenceData.GetValue("ValidationDate") != null) fLicenceData.ValidationDate = Convert.ToString(licenceData.GetValue("ValidationDate"));
                    if (licenceData.GetValue("isInvalidated") != null) fLicenceData.isInvalidated = Convert.ToBoolean(licenceData.GetValue("isInvalidated"));
                    if (licenceData.GetValue("FailCount") != null) fLicenceData.FailCount = Convert.ToInt32(licenceData.GetValue("FailCount"));
                    DebugWrite("MP licence data loaded : " + Convert.ToString(fLicenceData));
                } else
                {
                    if (DebugEnabled) DebugWrite("Error load licence data : " + _licenceData);
                }
            }
            catch
            {
                // A failure in decrypting or in converting any stored value ends up here. Fields
                // already assigned before the failing one keep their new values.
                DebugWrite("MP licence data error -> decryption failed");
            }
            checkMPLicence();
            // The 10000 ms delay moves the request past startup. The second argument is null
            // because no form started this request.
            if (!fLicenceData.isValid || fLicenceData.doRefresh)
            {
                DebugWrite("trigger MP licence request (delay 10000)");
                refreshMPLicence(10000, null);
            }
        }

        #endregion
    }
}
