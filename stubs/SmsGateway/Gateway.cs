// Stand-in for the vendor's SMS gateway HTTP API and its licence server (stubs/SmsGateway):
// the accounts, the network's known numbers, sent and incoming messages, and the answers of each route.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace SmsGateway
{
#pragma warning disable 0649 // the data classes are filled from the data file
	class Account
	{
		public string UserID, Password, MSISDN, CountryPrefix, FixedSenderValue;
		public bool SenderEnabled, ReceiverEnabled, PrepaidEnabled, FixedSenderEnabled;
		public decimal PrepaidBalance;
	}

	class IncomingData { public string UserID, Source, Text, SCTS; }

	class GatewayData
	{
		public decimal PricePerPart;
		public List<Account> Accounts = new List<Account>();
		public List<string> KnownNumbers = new List<string>();
		public List<IncomingData> Incoming = new List<IncomingData>();
	}

#pragma warning restore 0649

	class Message
	{
		public string ID, Source, Dest, Text;
		public Account Owner;   // sender of a sent message, receiver of an incoming one
		public DateTime SCTS;
		public bool Fetched;
	}

	class Gateway
	{
		const string cStamp = "yyyy-MM-dd HH:mm:ss";
		// GSM 03.38: basic characters count 1, extension characters (and anything else) 2, as the add-in counts them
		const string cGsmChars = "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";
		const int cMaxParts = 10;

		readonly GatewayData fData;
		readonly List<Message> fSent = new List<Message>();
		readonly List<Message> fIncoming = new List<Message>();
		int fNextID = 100001;

		public Gateway(string aDataFile)
		{
			fData = JsonConvert.DeserializeObject<GatewayData>(File.ReadAllText(aDataFile));
			fData.KnownNumbers = fData.KnownNumbers.Select(Normalize).ToList();
			foreach (IncomingData vIn in fData.Incoming)
			{
				Account vTo = fData.Accounts.Find(a => a.UserID == vIn.UserID);
				if (vTo == null)
					throw new InvalidDataException("incoming message for unknown account " + vIn.UserID);
				DateTime vAt = vIn.SCTS == null ? DateTime.Now : DateTime.ParseExact(vIn.SCTS, cStamp, CultureInfo.InvariantCulture);
				fIncoming.Add(new Message { ID = NewID(), Owner = vTo, Source = Normalize(vIn.Source), Dest = Normalize(vTo.MSISDN), Text = vIn.Text, SCTS = vAt });
			}
		}

		// answer text for a route, null for an unknown one
		public string Handle(string aPath, NameValueCollection aFields, out string aType)
		{
			aType = "application/json";
			switch (aPath)
			{
				case "/smssend.php": aType = "text/plain"; return SendSMS(aFields);
				case "/smsstate.php": aType = "text/plain"; return State(aFields);
				case "/smsreceiver.php": return Receive(aFields);
				case "/accountinfo.php": return AccountInfo(aFields);
				case "/licence": return JsonConvert.SerializeObject(new { licenced = false, message = "key not licensed" });
				default: return null;
			}
		}

		string SendSMS(NameValueCollection aFields)
		{
			if (aFields["userid"] == null || aFields["pass"] == null || aFields["destaddr"] == null || aFields["text"] == null)
				return SendError(2, "required parameter missing");
			Account vAccount = Login(aFields["userid"], aFields["pass"]);
			if (vAccount == null)
				return SendError(1, "authentication failed (unknown user or wrong password)");
			if (!vAccount.SenderEnabled)
				return SendError(8, "sending not enabled for this account");

			string vDest = Regex.Replace(aFields["destaddr"], @"\s", "");
			if (Regex.IsMatch(vDest, "^0[1-9]"))
				vDest = vAccount.CountryPrefix + vDest.Substring(1);
			vDest = Normalize(vDest);
			if (!Regex.IsMatch(vDest, @"^\+?[0-9]{3,20}$"))
				return SendError(3, "invalid destination number");

			string vSource = vAccount.FixedSenderEnabled ? vAccount.FixedSenderValue : (aFields["sourceid"] ?? "").Trim();
			bool vNumericSource = Regex.IsMatch(vSource, @"^\+?[0-9]{1,20}$");
			if (vSource != "" && !vNumericSource && !Regex.IsMatch(vSource, @"^[A-Za-z0-9\-_ ]{1,11}$"))
				return SendError(4, "invalid sender ID (source)");

			string vText = aFields["text"];
			if (vText.Trim() == "")
				return SendError(6, "message text empty or invalid");

			DateTime vAt = DateTime.Now;
			if (!String.IsNullOrEmpty(aFields["tostamp"])
					&& !DateTime.TryParseExact(aFields["tostamp"], cStamp, CultureInfo.InvariantCulture, DateTimeStyles.None, out vAt))
				return SendError(9, "invalid delivery time");

			int vChars = vText.Sum(c => cGsmChars.IndexOf(c) >= 0 ? 1 : 2);
			int vParts = vChars <= 160 ? 1 : (vChars + 152) / 153;
			if (vParts > cMaxParts)
				return SendError(10, "message too long");
			decimal vPrice = vParts * fData.PricePerPart;
			if (vAccount.PrepaidEnabled)
			{
				if (vAccount.PrepaidBalance < vPrice)
					return SendError(7, "prepaid balance insufficient");
				vAccount.PrepaidBalance -= vPrice;
			}

			Message vMessage = new Message { ID = NewID(), Owner = vAccount, Source = vSource, Dest = vDest, Text = vText, SCTS = vAt };
			fSent.Add(vMessage);
			// a message to an account's own number arrives in that account's incoming list
			string vFrom = vNumericSource ? Normalize(vSource) : Normalize(vAccount.MSISDN);
			foreach (Account vTo in fData.Accounts.Where(a => Normalize(a.MSISDN) == vDest))
				fIncoming.Add(new Message { ID = vMessage.ID, Owner = vTo, Source = vFrom, Dest = vDest, Text = vText, SCTS = vAt });
			return "SEND_OK" + vMessage.ID;
		}

		string State(NameValueCollection aFields)
		{
			if (aFields["userid"] == null || aFields["pass"] == null || aFields["msgid"] == null)
				return SendError(2, "required parameter missing");
			Account vAccount = Login(aFields["userid"], aFields["pass"]);
			if (vAccount == null)
				return SendError(1, "authentication failed (unknown user or wrong password)");
			Message vMessage = fSent.Find(m => m.Owner == vAccount && m.ID == aFields["msgid"].Trim());
			if (vMessage == null || DateTime.Now < vMessage.SCTS)
				return "";   // no report (yet)
			bool vKnown = fData.KnownNumbers.Contains(vMessage.Dest);
			return "smsid:" + vMessage.ID + "\nscts:" + vMessage.SCTS.ToString(cStamp, CultureInfo.InvariantCulture) +
				"\ndnec:" + (vKnown ? "0" : "2") + "\ndnrc:" + (vKnown ? "000" : "001") + "\nerror:" + (vKnown ? "" : "unknown subscriber");
		}

		string Receive(NameValueCollection aFields)
		{
			Account vAccount = Login(aFields["aUserID"], aFields["aUserPass"]);
			if (vAccount == null)
				return JsonError(1, "authentication failed (unknown user or wrong password)");
			if (!vAccount.ReceiverEnabled)
				return JsonError(8, "receiving not enabled for this account");
			List<Message> vNew = fIncoming.FindAll(m => m.Owner == vAccount && !m.Fetched && m.SCTS <= DateTime.Now);
			vNew.ForEach(m => m.Fetched = true);
			return JsonConvert.SerializeObject(vNew.Select(m => new { smsid = m.ID, source = m.Source, dest = m.Dest, userdata = m.Text,
				scts = m.SCTS.ToString(cStamp, CultureInfo.InvariantCulture) }));
		}

		string AccountInfo(NameValueCollection aFields)
		{
			Account a = Login(aFields["userid"], aFields["pass"]);
			if (a == null)
				return JsonError(1, "authentication failed (unknown user or wrong password)");
			return JsonConvert.SerializeObject(new { a.CountryPrefix, a.SenderEnabled, a.ReceiverEnabled, a.PrepaidEnabled, a.PrepaidBalance,
				a.FixedSenderEnabled, FixedSenderValue = a.FixedSenderValue ?? "" });
		}

		Account Login(string aUserID, string aPass)
		{
			return fData.Accounts.Find(a => a.UserID == aUserID && a.Password == aPass);
		}

		string NewID()
		{
			return Convert.ToString(fNextID++);
		}

		static string Normalize(string aNumber)
		{
			string vNumber = Regex.Replace(aNumber ?? "", @"\s", "");
			return vNumber.StartsWith("00") ? "+" + vNumber.Substring(2) : vNumber;
		}

		static string SendError(int aNumber, string aText)
		{
			return "SEND_ERROR " + aNumber + "(" + aText + ")";
		}

		static string JsonError(int aNumber, string aText)
		{
			return JsonConvert.SerializeObject(new { Error = aNumber, ErrorText = aText });
		}
	}
}
