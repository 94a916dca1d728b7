/*
 * Holds licence state and API call results. LicenceData carries the licence fields, APIResponse
 * wraps one call's status code, raw text and parsed body, and DLRData holds a set of report
 * strings. APIResponse reads values from a parsed JSON body: existsDataField tests for a property,
 * and getDataField returns it converted into plain CLR values, with nested objects turned into
 * dictionaries.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace PrireFen
{
    class LicenceData
    {
        public string ID;
        public string Key;
        public int TTL;
        public string GUID;
        public string TerminationDate;
        public string RefreshDate;
        public string ValidationDate;
        public string HWID;
        public bool isInvalidated;

        internal string InstallDate;
        internal string LocKey;
        internal string LocGUID;
        internal string LocHWID;
        internal bool doRefresh;
        internal bool doSuspend;
        internal bool isValid;
        public int FailCount;
        internal int LastResponseCode;
        internal string LastResponseMessage;

        /// <summary>
        /// Strings start empty and flags false; LastResponseCode starts at 1, with a placeholder
        /// message, rather than 0.
        /// </summary>
        public LicenceData()
        {
            this.ID = "";
            this.Key = "";
            this.TTL = 0;
            this.GUID = "";
            this.TerminationDate = "";
            this.RefreshDate = "";
            this.ValidationDate = "";
            this.HWID = "";
            this.isInvalidated = false;
            this.LocKey = "";
            this.LocGUID = "";
            this.InstallDate = "";
            this.doRefresh = false;
            this.doSuspend = false;            
            this.isValid = false;
            this.FailCount = 0;
            this.LastResponseCode = 1;
            this.LastResponseMessage = "uninizialized";
        }

        /// <summary>
        /// Prints the fields as one bracketed "name : value" list, such as "[ID : , Key : , TTL :
        /// 0, ...]" for a fresh instance; LocHWID and isInvalidated are left out.
        /// </summary>
        public override string ToString()
        {
            return "[ID : " + Convert.ToString(this.ID)
                +", Key : " + Convert.ToString(this.Key)
                +", TTL : " + Convert.ToString(this.TTL)
                +", GUID : " + Convert.ToString(this.GUID)
                +", TerminationDate : " + Convert.ToString(this.TerminationDate)
                +", RefreshDate : " + Convert.ToString(this.RefreshDate)
                + ", ValidationDate : " + Convert.ToString(this.ValidationDate)
                +", HWID : " + Convert.ToString(this.HWID)
                + ", InstallDate : " + Convert.ToString(this.InstallDate)
                + ", LocKey : " + Convert.ToString(this.LocKey)
                +", LocGUID : " + Convert.ToString(this.LocGUID) 
                +", doRefresh : " + Convert.ToString(this.doRefresh)
                +", doSuspend : " + Convert.ToString(this.doSuspend)
                +", isValid : " + Convert.ToString(this.isValid)
                +", FailCount : " + Convert.ToString(this.FailCount)
                + ", LastResponseCode : " + Convert.ToString(this.LastResponseCode)
                + ", LastResponseMessage : " + Convert.ToString(this.LastResponseMessage) 
                + "]";
        }
    }
    class APIResponse
    {
        public int StatusCode;
        public bool isError;
        public string ErrorMessage;
        public string ResponseStr;
        public Object ResponseData;

        /// <summary>
        /// ResponseData starts as a plain object, not a JObject, so existsDataField returns false
        /// until parsed JSON is stored there.
        /// </summary>
        public APIResponse()
        {
            this.StatusCode = 0;
            this.isError = false;
            this.ErrorMessage = "";
            this.ResponseStr = "";
            this.ResponseData = new object();
        }

        /// <summary>
        /// True only for a JObject body that has the named property; any other body, including a
        /// JSON array or the default plain object, gives false.
        /// </summary>
        public bool existsDataField(string name)
        {
            return (this.ResponseData is JObject) && (this.ResponseData as JObject).GetValue(name) != null;
        }

        /// <summary>
        /// Recursively turns a token into CLR values. An object becomes a Dictionary&lt;string,
        /// object&gt; whose values are converted the same way, booleans and strings become bool and
        /// string, and other token types go through ToObject&lt;object&gt;. For example,
        /// {"a":{"b":true}} yields a dictionary whose "a" entry is a dictionary holding b = true.
        /// </summary>
        private Object JTokenConvert(Newtonsoft.Json.Linq.JToken aToken)
        {
            switch (aToken.Type)
            {
                case JTokenType.Object:
                    return (aToken as JObject).Properties().ToDictionary(prop => prop.Name, prop => JTokenConvert(prop.Value));
                case JTokenType.Boolean:
                    return Convert.ToBoolean(aToken.ToObject<Object>());
                case JTokenType.String:
                    return Convert.ToString(aToken.ToObject<Object>());
                default:
                    return aToken.ToObject<Object>();
            }
        }

        /// <summary>
        /// Looks the name up on the JObject body and converts a hit with JTokenConvert; an absent
        /// property returns DefaultValue, which is null unless one is given.
        /// </summary>
        public Object getDataField(string name, Object DefaultValue = null)
        {
            
            JToken value = (this.ResponseData as JObject).GetValue(name);
            if (value != null)
                return JTokenConvert(value);
            return DefaultValue;
        }
    }

    // ResponseData, wenn die Antwort nicht als JSON gelesen werden konnte (execAPICall):
    // Form der Fehlerantwort des Gateways {"Error": <n>, "ErrorText": "<text>"}, ohne Fehler des Servers
    class APIErrrorResponse
    {
        public int Error;
        public string ErrorText;

        public APIErrrorResponse()
        {
            this.Error = 0;
            this.ErrorText = "";
        }

        public override string ToString()
        {
            return "[Error : " + Convert.ToString(this.Error)
                + ", ErrorText : " + Convert.ToString(this.ErrorText)
                + "]";
        }
    }

    public struct DLRData
    {
        public string SMSID;
        public string SCTS;
        public string DNEC;
        public string DNRC;
        public string ERROR;
        public bool Initialized;
        /// <summary>
        /// The constructor sets every string to empty and Initialized from the argument;
        /// default(DLRData) leaves the strings null and Initialized false.
        /// </summary>
        public DLRData(bool isInitialized)
        {
            this.SMSID = "";
            this.SCTS = "";
            this.DNEC = "";
            this.DNRC = "";
            this.ERROR = "";
            this.Initialized = isInitialized;
        }
    }
}
