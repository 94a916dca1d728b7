/*
 * Pulls received SMS for the configured account from the gateway's receiver controller and turns
 * the JSON reply into SMSData entries. The request goes through execAPIGWCall, so host failover
 * happens there, and this method only interprets the result. It returns true only when the reply
 * is a JSON array, even an empty one. A failed call, a server-side 'Error' field or an unexpected
 * payload is recorded as a localized message through setLastError. Exceptions go to
 * handleException and leave the result false.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrireFen
{
    public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {

        /// <summary>
        /// The return value tells "no messages" (true with an empty list) apart from a failed fetch
        /// (false). SMSList is given a fresh list before the try block, so callers get a non-null
        /// list even when the fetch fails.
        /// </summary>
        public Boolean fetchSMS(out List<SMSData> SMSList)
        {
            if (DebugEnabled)
            {
                // The password is masked in the debug log; only the user ID is written out.
                DebugWrite("perform fetchSMS()" + Environment.NewLine + "\taUserID : " + fSetting_UserID + Environment.NewLine +
                    "\taUserPass : #######");
            }


            Boolean rslt = false;
            SMSList = new List<SMSData>();
            try
            {                
               

                // SendAsJSON is false and RespAsJSON is true, so the reply is expected as JSON in
                // ResponseData. The credentials, product key and running add-in version travel
                // with every fetch.
                APIResponse rqRslt = execAPIGWCall("smsreceiver.php", null, new { aUserID = fSetting_UserID, aUserPass = fSetting_UserPass, respType = "json", reqSource = "Outlook2013", prodKey = fProductKeyStr,

                        AddinVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() }, false, true, "POST");
                
                if (rqRslt.isError)
                {
                    setLastError(Format(getRessourceString("ErrorRequestSMSReveiver_CallFailed"), rqRslt.ErrorMessage));
                }
                else
                {
                    // A reply with an 'Error' key is a server-reported failure. Its text comes
                    // from 'ErrorText', and a fixed default text is used when that field is
                    // absent.
                    if (rqRslt.existsDataField("Error"))
                    {
                        setLastError(Format(getRessourceString("ErrorRequestSMSReveiver_SrvError"), Convert.ToString(rqRslt.getDataField("ErrorText", "<no error message>"))));
                    }else if (rqRslt.ResponseData is JArray)
                    {
                        // Success is set before the items are read. Malformed entries inside a
                        // valid array are therefore skipped and logged rather than failing the
                        // whole fetch.
                        rslt = true;
                        if (((JArray)rqRslt.ResponseData).Count == 0 )
                        {
                            if (DebugEnabled)
                                DebugWrite("No InSMS found for Message"); 
                        }
                        else
                        {
                            

                            foreach (var jsonItem in ((JArray)rqRslt.ResponseData))
                            {
                                // Only JSON objects are converted. Any other token in the array,
                                // such as a number, string or nested array, is logged and dropped.
                                if (jsonItem is JObject)
                                {
                                    if (DebugEnabled)
                                        DebugWrite("Receive SMS-Data : " + Convert.ToString(jsonItem));
                                    // Each field is copied only when its key is present, so a
                                    // missing key leaves that SMSData member at its default.
                                    SMSData dataEntry = new SMSData();
                                    if (((JObject)jsonItem)["smsid"] != null)
                                        dataEntry.ID = Convert.ToString(((JObject)jsonItem)["smsid"]);
                                    if (((JObject)jsonItem)["source"] != null)
                                        dataEntry.Source = Convert.ToString(((JObject)jsonItem)["source"]);
                                    if (((JObject)jsonItem)["userdata"] != null)
                                        dataEntry.Text = Convert.ToString(((JObject)jsonItem)["userdata"]);
                                    if (((JObject)jsonItem)["dest"] != null)
                                        dataEntry.Destination = Convert.ToString(((JObject)jsonItem)["dest"]);
                                    if (((JObject)jsonItem)["scts"] != null)
                                    {
                                        DateTime tmpTime;
                                        // The stamp is trimmed and parsed with the current
                                        // culture. An unparsable value such as "n/a" falls back to
                                        // DateTime.Now at the moment of receipt, while a missing
                                        // scts key leaves SCTS untouched.
                                        if ( DateTime.TryParse(Convert.ToString(((JObject)jsonItem)["scts"]).Trim(),  out tmpTime) )
                                        {
                                            dataEntry.SCTS = tmpTime;
                                        }else
                                        {
                                            dataEntry.SCTS = DateTime.Now;
                                        }
                                    }
                                    SMSList.Add(dataEntry);
                                }else{
                                    if (DebugEnabled)
                                        DebugWrite("Invalid SMS-Data found : " + Convert.ToString(jsonItem));
                                }

                            }
                        }
                    }
                    else
                    {
                        // Any other reply shape, for example a single object without an 'Error'
                        // key, is reported together with the raw response text.
                        setLastError(Format(getRessourceString("ErrorRequestSMSReveiver_DataError"), rqRslt.ResponseStr));
                    }
                }
            }
            catch (Exception Excep)
            {
                handleException(Excep, getRessourceString("ErrorGernericException_Header"), getRessourceString("ErrorGernericException_Message"));
            }
            return rslt;
        }

    }

}
