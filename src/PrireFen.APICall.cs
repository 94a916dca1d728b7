/*
 * Sends one HTTP request to the API and returns the outcome as an APIResponse, whose isError,
 * ErrorMessage, StatusCode, ResponseStr and ResponseData tell the caller what happened. The
 * parameter object is sent either as a JSON body or as form fields built from its public
 * properties, using the add-in's fSetting_ timeout and proxy values. Transport failures become
 * localized messages from getRessourceString and are reported through handleException. HTTP error
 * replies that carry a body are read like normal replies, and a proxy 407 reply asks the user for
 * proxy credentials and repeats the whole call.
 */
using System;
using System.ComponentModel.Design;
using System.Data;
using System.IO;
using System.Management;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.CSharp;
using Newtonsoft.Json;

using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace PrireFen
{
    public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        /// <summary>
        /// SerializeObject never returns an empty string, so with SendAsJSON the request always
        /// goes out as POST. Method only takes effect in form mode when the parameter has no public
        /// properties and the body stays empty.
        /// </summary>
        private APIResponse execAPICall(string aURI, string aAuthStr, object aParameter,
                bool SendAsJSON = true, bool RespAsJSON = true, string Method = "POST" /*POST, GET, PUT, DELETE*/)
        {
            // String.Replace("") throws: without a stored password the parameters are logged as they are
            if (DebugEnabled)
                DebugWrite("perform API call with" +
                    Environment.NewLine + "\tURI : " + aURI +
                    Environment.NewLine + "\tAuthStr : " + (String.IsNullOrEmpty(aAuthStr) ? aAuthStr : "######") +
                    Environment.NewLine + "\tParameter : " + (String.IsNullOrEmpty(UserPass) ? Convert.ToString(aParameter) : Convert.ToString(aParameter).Replace(UserPass, "######")) +
                    Environment.NewLine + "\tSendAsJSON : " + Convert.ToString(SendAsJSON) +
                    Environment.NewLine + "\tRespAsJSON : " + Convert.ToString(RespAsJSON) +
                    Environment.NewLine + "\tMethod : " + Method);

            APIResponse ret = new APIResponse();

            // Set for HTTP error replies. ProtocolErrorMsg replaces the read or parse error
            // message only if the error body cannot be read or decoded; a readable error body
            // comes back with isError false.
            bool isProtocolError = false;
            string ProtocolErrorMsg = "";

            WebRequest Request = WebRequest.Create(aURI);
            // WebRequest.Timeout is in milliseconds and covers both the request stream and the
            // response.
            Request.Timeout = fSetting_HTTPTimeout;
            Request.Method = Method;
            if (!String.IsNullOrWhiteSpace(aAuthStr))
                Request.Headers.Add("Authorization", aAuthStr);

            if (Request.Proxy != null)
            {
                // Both proxy user and password must be set; otherwise the logged-on Windows user's
                // credentials are sent to the proxy.
                if (!String.IsNullOrWhiteSpace(fSetting_ProxyUser) && !String.IsNullOrWhiteSpace(fSetting_ProxyPass))
                    Request.Proxy.Credentials = new NetworkCredential(fSetting_ProxyUser, fSetting_ProxyPass);
                else
                    Request.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
            }

            String PostData = "";
            if (SendAsJSON)
            {
                Request.ContentType = "application/json";
                PostData = Newtonsoft.Json.JsonConvert.SerializeObject(aParameter);
            }
            else
            {
                Request.ContentType = "application/x-www-form-urlencoded";
                // Each public property becomes name=value, and pairs are joined with '&'. Example:
                // a property Text with value "a b&c" gives Text=a%20b%26c.
                foreach (dynamic p in aParameter.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (!String.IsNullOrWhiteSpace(PostData)) PostData += "&";
                    PostData += p.Name + "=";
                    PostData += Uri.EscapeDataString(Convert.ToString(p.GetValue(aParameter, null)));
                }
            }

            System.Net.WebResponse Response;
            try
            {
                // With an empty body nothing is written, and the request keeps its Method.
                if (!String.IsNullOrWhiteSpace(PostData))
                {
                    Request.Method = "POST";
                    byte[] bArr = System.Text.Encoding.UTF8.GetBytes(PostData);
                    Request.ContentLength = bArr.Length;
                    System.IO.Stream RequestStream = Request.GetRequestStream(); //open connection
                    RequestStream.Write(bArr, 0, bArr.Length);              //PostData in RequestStream schreiben
                    RequestStream.Close();
                }
                Response = Request.GetResponse();
                DebugWrite("http connection ok");
            }
            catch (WebException ex)
            {
                // For HTTP error statuses ex.Response holds the server reply; for connect failures
                // and other transport errors it is usually null.
                Response = ex.Response;
                switch (ex.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        ret.isError = true;
                        ret.ErrorMessage = Format(getRessourceString("ErrorAPICall_ConnectFailure"), ex.Message);
                        ret.ResponseStr = "";
                        handleException(ex, "API-Error", "execAPICall() -> TCP-Connect failed!");
                        break;
                    case WebExceptionStatus.ProtocolError:
                        isProtocolError = true;
                        ProtocolErrorMsg = Format(getRessourceString("ErrorAPICall_ProtocolError"), ex.Message);
                        // A 407 reply comes from the proxy, not from the API. fSetting_ProxyAuthOK
                        // is cleared before the dialog opens.
                        if (((HttpWebResponse)Response).StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                        {
                            if (DebugEnabled) DebugWrite("Response.StatusCode is 407 - trigger ProxyAuthDialog.");
                            fSetting_ProxyAuthOK = false;
                            Uri orgDestination = new Uri(aURI);
                            // The retry builds a completely new request. Every further 407 opens
                            // the dialog again until the user cancels, and the result of the inner
                            // call is returned unchanged.
                            if (this.requestProxyAuth(Request.Proxy.GetProxy(orgDestination), orgDestination))
                                return execAPICall(aURI, aAuthStr, aParameter, SendAsJSON, RespAsJSON, Method);
                            else
                            {
                                if (DebugEnabled) DebugWrite("Response.StatusCode is 407 - ProxyAuthDialog canceled by user.");
                                ret.isError = true;
                                ret.ErrorMessage = Format(getRessourceString("ErrorAPICall_ProxyAuthError"), ex.Message);
                                ret.ResponseStr = "";
                                handleException(ex, "API-Error", "execAPICall() -> OnProtocolError fetch ResponseObj failed!");
                            }

                        }
                        else if (Response == null)
                        {
                            // The protocol error has no reply object, so there is no body to read
                            // and the call ends as an error.
                            ret.isError = true;
                            ret.ErrorMessage = Format(getRessourceString("ErrorAPICall_ProtocolError"), ex.Message);
                            ret.ResponseStr = "";
                            handleException(ex, "API-Error", "execAPICall() -> OnProtocolError fetch ResponseObj failed!");
                        }
                        break;
                    // Covers timeouts, name-resolution failures and every other status not handled
                    // above.
                    default:
                        ret.isError = true;
                        ret.ErrorMessage = Format(getRessourceString("ErrorAPICall_GenericError"), ex.Message);
                        ret.ResponseStr = "";
                        handleException(ex, "API-Error", "execAPICall() -> WebRequest.GetResponse() failed!");
                        break;
                }
            }
            // Reached with a reply after success and after HTTP errors other than 407. Example: a
            // 404 with a JSON body yields StatusCode 404, the body text in ResponseStr and parsed
            // ResponseData.
            if (!ret.isError)
            {
                ret.StatusCode = (int)((HttpWebResponse)Response).StatusCode;

                System.IO.Stream ResponseStream = null;
                System.IO.StreamReader sr = null;
                try
                {
                    ResponseStream = Response.GetResponseStream();
                    sr = new System.IO.StreamReader(ResponseStream);
                    ret.ResponseStr = sr.ReadToEnd();
                    sr.Close();
                    ResponseStream.Close();
                    DebugWrite("api response : " + ret.ResponseStr);
                }
                catch (Exception ex)
                {
                    // A read failure marks the call as failed, but the code below still tries to
                    // parse the empty ResponseStr when RespAsJSON is set.
                    ret.isError = true;
                    if (isProtocolError)
                        ret.ErrorMessage = ProtocolErrorMsg;
                    else
                        ret.ErrorMessage = Format(getRessourceString("ErrorAPICall_ReadResponse"), ex.Message);
                    ret.ResponseStr = "";
                    handleException(ex, "API-Error", "execAPICall() -> Read Response HTTP-Body failed");
                }

                if (RespAsJSON)
                {
                    try
                    {
                        // The body is percent-decoded before parsing, so "%7B%7D" is parsed as {}.
                        // The untyped DeserializeObject returns Newtonsoft's generic JSON objects.
                        ret.ResponseData = Newtonsoft.Json.JsonConvert.DeserializeObject(Uri.UnescapeDataString(ret.ResponseStr));
                    }
                    catch (Exception ex)
                    {
                        ret.isError = true;
                        if (isProtocolError)
                            ret.ErrorMessage = ProtocolErrorMsg;
                        else
                            ret.ErrorMessage = Format(getRessourceString("ErrorAPICall_DecodeJSON"), ex.Message);
                        // After a parse failure ResponseData still holds an APIErrrorResponse
                        // object that callers can read.
                        ret.ResponseData = new APIErrrorResponse();
                        handleException(ex, "API-Error", "execAPICall() -> Parsing JSON failed");
                    }
                }
            }

            // Nothing here throws to the caller: every handled WebException and every read or
            // parse failure ends up in the returned object.
            return ret;
        }
    }
}
