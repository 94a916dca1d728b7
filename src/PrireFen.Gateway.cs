/*
 * Talks to the SMS gateway over HTTP. A failover wrapper picks the host, and two operations build
 * on it: submitting a message and polling its delivery report. execAPIGWCall tries each configured
 * host in turn and returns the first response without an error, or otherwise the last error.
 * sendSMS checks the number, sender and text locally before any request, then parses the
 * plain-text SEND_OK/SEND_ERROR reply; on success it reschedules the DLR pull timer. fetchDLR
 * reads the 'key:value' lines of the state controller's reply into a DLRData. Both record failures
 * with setLastError and hand exceptions to handleException instead of throwing.
 */
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Interop;
using System.Windows;
using System;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Newtonsoft.Json;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Cryptography;
using Microsoft.Office.Tools;
using Office = Microsoft.Office.Core;


namespace PrireFen
{
    public sealed partial class PrireFen: OutlookAddInBase  { 

        /// <summary>
        /// Hosts are tried in list order, and the loop stops at the first response whose isError is
        /// false. For example, with two hosts where the first fails, the second host's response is
        /// returned; if both fail, the second host's error is returned. A null result arises only
        /// from an empty host list, and a synthetic error response is built for that case.
        /// </summary>
        private APIResponse execAPIGWCall(string aController, string aAuthStr, dynamic aParameter, Boolean SendAsJSON = true, Boolean RespAsJSON = true, String Method = "POST")
        {
            APIResponse result = null;
            int vHostIndex = 0;
            if (apiAPIHostList.Length > 0)
            {
                do
                {
                    result = execAPICall((apiAPIHostList[vHostIndex] + "/" + aController), aAuthStr, aParameter, SendAsJSON, RespAsJSON, Method);
                    vHostIndex++;
                }
                while (result.isError && vHostIndex < apiAPIHostList.Length);
            }
            if (result == null)
            {
                result = new APIResponse();
                result.isError = true;
                result.ErrorMessage = "no aktiv gateway found";
                DebugWrite("api API-GateWay-Call failed : " + result.ErrorMessage);
            }
            return result;
        }
        /// <summary>
        /// Credentials are passed in here, unlike fetchDLR, which uses the stored settings.
        /// aMessageStr must not be null, because it is trimmed before the emptiness check. On
        /// success MessageIDStr holds the gateway's message ID; on any failure it stays empty and
        /// false is returned.
        /// </summary>
        public bool sendSMS(string aUserID, string aUserPass, string aSourceID, string aMSISDN, string aMessageStr, DateTime aDeliverOn, out string MessageIDStr)
        {
            if (DebugEnabled)
            {
                DebugWrite("perform sendSMS()" + Environment.NewLine +
                    "\taUserID : " + aUserID + Environment.NewLine +
                    "\taUserPass : #######" + Environment.NewLine +
                    "\taSourceID : " + aSourceID + Environment.NewLine +
                    "\taMSISDN : " + aMSISDN + Environment.NewLine +
                    "\taMessageStr : " + aMessageStr + Environment.NewLine +
                    "\taDeliverOn : " + Convert.ToString(aDeliverOn)
                    );
            }
            bool result = false;
            MessageIDStr = "";
            string vErrorMsg;
            string vMSISDN;
            // The number is normalised by parseMSISDN, and the normalised form is what gets sent
            // as destaddr, not the raw input.
            if (!this.parseMSISDN(aMSISDN, out vMSISDN, out vErrorMsg))
            {
                setLastError(vErrorMsg);
                return result;
            }
            if (!this.checkSourceID(aSourceID, out vErrorMsg))
            {
                setLastError(vErrorMsg);
                return result;
            }
            // The trimmed text is what gets sent, so input made only of whitespace is rejected
            // here without any network call.
            aMessageStr = aMessageStr.Trim();
            if (aMessageStr == string.Empty)
            {
                this.setLastError(this.getRessourceString("ErrorParseMessage_EmptyStr"));
                return result;
            }
            try
            {
                // RespAsJSON is false because the sender answers with a prefixed text line rather
                // than JSON. The delivery time is formatted with a fixed custom pattern instead of
                // the culture's default date format.
                APIResponse vResponse = this.execAPIGWCall(this.apiSenderControler, null, new
                {
                    userid = aUserID,
                    pass = aUserPass,
                    sourceid = aSourceID,
                    destaddr = vMSISDN,
                    text = aMessageStr,
                    encoding = 1,
                    msgclass = 1,
                    tostamp = aDeliverOn.ToString("yyyy-MM-dd HH:mm:ss"),
                    channel = "Outlook2013",
                    productkey = this.fProductKeyStr,
                    version = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                }, false, false, "POST");
                if (vResponse.isError)
                {
                    setLastError(Format(this.getRessourceString("ErrorSendSMS_CallFailed"), vResponse.ErrorMessage));
                }
                else if (vResponse.ResponseStr.IndexOf(this.apiSMSOK) == 0)
                {
                    // The ID is everything after the SEND_OK prefix with trailing newline
                    // characters removed. For example, "SEND_OK12345\r\n" gives "12345".
                    MessageIDStr = vResponse.ResponseStr.Substring(this.apiSMSOK.Length).TrimEnd(Environment.NewLine.ToCharArray());
                    this.DebugWrite("sendSMS() ok" + Environment.NewLine + "\t" +
                    "MessageIDStr : " + MessageIDStr);
                    // Reschedules the DLR poll so the next status check comes after the send delay
                    // and then continues at the normal interval.
                    this.TimerDLRPull.Change(fSetting_DLRPullSendDelay, fSetting_DLRPullIntervall);
                    result = true;
                }
                else if (vResponse.ResponseStr.IndexOf(this.apiSMSERROR) == 0)
                {
                    // Splits the error reply around the first '('. vErrType is the text between
                    // the prefix plus one space and the '(', and vErrMessage is the text after the
                    // '(' without the final character. Example: "SEND_ERROR 12(bad number)" gives
                    // "12" and "bad number".
                    string vErrType = vResponse.ResponseStr.Substring(this.apiSMSERROR.Length + 1, vResponse.ResponseStr.IndexOf("(") - 1 - this.apiSMSERROR.Length);
                    string vErrMessage = vResponse.ResponseStr.Substring(vResponse.ResponseStr.IndexOf("(") + 1, vResponse.ResponseStr.Length - vResponse.ResponseStr.IndexOf("(") - 2);
                    // A localized text keyed "ErrorAPICall_ID" plus the error number takes
                    // precedence. Only when that is empty or missing is the generic message built
                    // from the number and the server text.
                    string vErr = getRessourceString("ErrorAPICall_ID"+ vErrType, "");
                    if (string.IsNullOrWhiteSpace(vErr))
                        vErr = Format(this.getRessourceString("ErrorAPICall_ErrorResponse"), vErrType, vErrMessage);
                    setLastError(vErr);
                }
                else
                    this.setLastError(Format(this.getRessourceString("ErrorSendSMS_InvalidResponse"), vResponse.ResponseStr));
            }
            catch (System.Exception ex)
            {
                this.handleException(ex, this.getRessourceString("ErrorGernericException_Header"), this.getRessourceString("ErrorGernericException_Message"));
            }
            return result;
        }
        /// <summary>
        /// Uses the stored account credentials. It returns true whenever the call itself succeeded,
        /// including an empty reply that means no report exists yet. In that case aDLR stays
        /// default with Initialized false, which is how the two cases are told apart.
        /// </summary>
        public bool fetchDLR(string aMessageID, out DLRData aDLR)
        {
            if (DebugEnabled)
            {
                DebugWrite("perform fetchDLR()" + Environment.NewLine +
                    "\taUserID : " + fSetting_UserID + Environment.NewLine +
                    "\taUserPass : #######" + Environment.NewLine +
                    "\taMessageID : " + aMessageID + Environment.NewLine);
            }

            bool vResult = false;
            aDLR = default(DLRData);
            try
            {
                APIResponse vResponse = this.execAPIGWCall(apiStateControler, null, new
                {
                    userid = fSetting_UserID,
                    pass = fSetting_UserPass,
                    msgid = aMessageID,
                    channel = "Outlook2013",
                    productkey = this.fProductKeyStr,
                    version = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                }, false, false, "POST");
                if (vResponse.isError)
                {
                    setLastError(Format(this.getRessourceString("ErrorRequestDLR_CallFailed"), vResponse.ErrorMessage));
                }
                else
                {
                    vResult = true;
                    if (vResponse.ResponseStr == string.Empty)
                    {
                        if (DebugEnabled)
                            DebugWrite("No DLR found for Message \"" + aMessageID + "\"");
                    }
                    else
                    {
                        // The reply holds one 'key:value' pair per line, split only at the first
                        // ':', so values may contain colons: "scts:12:30:05" yields key "scts" and
                        // value "12:30:05". Lines without ':' and unknown keys are ignored, and a
                        // repeated key keeps its last value. Trimming the value also removes the
                        // '\r' left by CRLF line ends.
                        string[] vResponseLines = vResponse.ResponseStr.Split('\n');
                        string vResponseKeyVal = "";
                        // Initialized is set for any non-empty reply, even if no line carries a
                        // known key.
                        aDLR.Initialized = true;
                        foreach (var item in vResponseLines)
                        {
                            vResponseKeyVal = "";
                            if (item.IndexOf(':') != -1) // Schlüssel:Wert
                            {
                                string vKey = item.Substring(0, item.IndexOf(':'));
                                vResponseKeyVal = item.Substring(item.IndexOf(':') + 1);
                                if (vKey == "smsid")
                                    aDLR.SMSID = vResponseKeyVal.Trim();
                                if (vKey == "scts")
                                    aDLR.SCTS = vResponseKeyVal.Trim();
                                if (vKey == "dnec")
                                    aDLR.DNEC = vResponseKeyVal.Trim();
                                if (vKey == "dnrc")
                                    aDLR.DNRC = vResponseKeyVal.Trim();
                                if (vKey == "error")
                                    aDLR.ERROR = vResponseKeyVal.Trim();
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                this.handleException(ex, this.getRessourceString("ErrorGernericException_Header"), this.getRessourceString("ErrorGernericException_Message"));
            }
            return vResult;
        }
    }
}
