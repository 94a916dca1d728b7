// Stand-in for Microsoft.Office.Interop.Outlook (Outlook's object model): mail, contact and distribution list
// items, their user properties, MAPI property access and recipients.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using OfficeStub;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _MailItem
    {
        string Subject { get; set; }
        string To { get; set; }
        string Body { get; set; }
        AddressEntry Sender { get; set; }
        Recipients Recipients { get; }
        string MessageClass { get; set; }
        OlImportance Importance { get; set; }
        DateTime SentOn { get; }
        bool Sent { get; }
        string EntryID { get; }
        bool Saved { get; }
        dynamic Parent { get; }
        UserProperties UserProperties { get; }
        PropertyAccessor PropertyAccessor { get; }
        void Save();
        dynamic Move(MAPIFolder DestFldr);
        void Display(object Modal = null);
        void Close(OlInspectorClose SaveMode);
        MailItem Reply();
        MailItem Forward();
        void Delete();
    }

    public class MailItem : OutlookItem, _MailItem
    {
        internal const uint PR_IMPORTANCE = 0x00170003;
        internal const uint PR_CLIENT_SUBMIT_TIME = 0x00390040;
        internal const uint PR_MESSAGE_FLAGS = 0x0E070003;
        internal const uint PR_BODY = 0x1000001F;
        private const int MSGFLAG_READ = 0x1;
        private const int MSGFLAG_UNSENT = 0x8;
        private static readonly DateTime fNoDate = new DateTime(4501, 1, 1);   // Outlook's "None" date
        private AddressEntry fSender;

        // A new mail is unsent until its PR_MESSAGE_FLAGS say otherwise.
        internal MailItem() : base("IPM.Note")
        {
            Props.Set(PR_MESSAGE_FLAGS, MSGFLAG_READ | MSGFLAG_UNSENT);
            Props.Set(PR_IMPORTANCE, (int)OlImportance.olImportanceNormal);
            Props.Set(PR_BODY, "");
            Recipients = new Recipients(this);
        }

        internal override OlDefaultFolders DefaultFolder { get { return OlDefaultFolders.olFolderDrafts; } }

        public string Body
        {
            get { return (string)Props.Get(PR_BODY); }
            set { Props.Set(PR_BODY, value ?? ""); }
        }

        // The display names of the To recipients; setting it replaces them with the ';'-separated entries.
        public string To
        {
            get { return string.Join("; ", Recipients.List.Where(r => r.Type == (int)OlMailRecipientType.olTo).Select(r => r.Name)); }
            set
            {
                foreach (Recipient lRecipient in Recipients.List.Where(r => r.Type == (int)OlMailRecipientType.olTo).ToList())
                    lRecipient.Delete();
                foreach (string lEntry in (value ?? "").Split(';').Select(e => e.Trim()).Where(e => e.Length > 0))
                    Recipients.Add(lEntry);
            }
        }

        public AddressEntry Sender
        {
            get { return fSender; }
            set { fSender = value; Saved = false; }
        }

        public Recipients Recipients { get; private set; }

        public OlImportance Importance
        {
            get { return (OlImportance)(int)Props.Get(PR_IMPORTANCE); }
            set { Props.Set(PR_IMPORTANCE, (int)value); }
        }

        public bool Sent { get { return ((int)Props.Get(PR_MESSAGE_FLAGS) & MSGFLAG_UNSENT) == 0; } }
        public DateTime SentOn { get { return LocalTime(PR_CLIENT_SUBMIT_TIME); } }

        private DateTime LocalTime(uint aTag)
        {
            object lTime = Props.Get(aTag);
            return lTime == null ? fNoDate : ((DateTime)lTime).ToLocalTime();
        }

        // A new unsent mail to the sender, the original quoted below.
        public MailItem Reply()
        {
            MailItem lReply = Respond("RE: ");
            if (fSender != null)
                lReply.Recipients.Add(fSender.Name).Resolve(fSender);
            return lReply;
        }

        // A new unsent mail without recipients, the original quoted below.
        public MailItem Forward()
        {
            return Respond("FW: ");
        }

        private MailItem Respond(string aPrefix)
        {
            MailItem lMail = new MailItem();
            lMail.Subject = aPrefix + Subject;
            StringBuilder lBody = new StringBuilder();
            lBody.Append("\r\n\r\n-----Original Message-----\r\n");
            if (fSender != null) lBody.Append("From: " + fSender.Name + "\r\n");
            if (Sent) lBody.Append("Sent: " + SentOn.ToString("f", CultureInfo.CurrentCulture) + "\r\n");
            lBody.Append("To: " + To + "\r\n");
            lBody.Append("Subject: " + Subject + "\r\n\r\n");
            lBody.Append(Body);
            lMail.Body = lBody.ToString();
            return lMail;
        }
    }

    public class ContactItem : OutlookItem
    {
        private string fFullName;

        internal ContactItem() : base("IPM.Contact") { }

        internal override OlDefaultFolders DefaultFolder { get { return OlDefaultFolders.olFolderContacts; } }

        public string FirstName { get; set; }
        public string LastName { get; set; }

        public string FullName
        {
            get { return fFullName ?? ((FirstName ?? "") + " " + (LastName ?? "")).Trim(); }
            set { fFullName = value; }
        }

        public override string Subject
        {
            get { return FullName; }
            set { FullName = value; }
        }

        public string MobileTelephoneNumber { get; set; }
        public string Email1Address { get; set; }

        internal AddressEntry ContactEntry()
        {
            return new AddressEntry(FullName, Email1Address, "SMTP", OlAddressEntryUserType.olOutlookContactAddressEntry, this);
        }
    }

    public class DistListItem : OutlookItem
    {
        internal readonly List<AddressEntry> Members = new List<AddressEntry>();

        internal DistListItem() : base("IPM.DistList") { }

        internal override OlDefaultFolders DefaultFolder { get { return OlDefaultFolders.olFolderContacts; } }

        public string DLName { get; set; }

        public override string Subject
        {
            get { return DLName; }
            set { DLName = value; }
        }

        public int MemberCount { get { return Members.Count; } }

        // 1-based, as Outlook counts.
        public Recipient GetMember(int Index)
        {
            if (Index < 1 || Index > Members.Count) throw new IndexOutOfRangeException("Array index out of bounds.");
            AddressEntry lEntry = Members[Index - 1];
            Recipient lRecipient = new Recipient(lEntry.Name, null);
            lRecipient.Resolve(lEntry);
            return lRecipient;
        }

        internal AddressEntry ListEntry()
        {
            return new AddressEntry(DLName, "", "MAPIPDL", OlAddressEntryUserType.olOutlookDistributionListAddressEntry, this);
        }
    }

    public class UserProperty
    {
        private readonly UserProperties fOwner;
        private object fValue;

        internal UserProperty(UserProperties aOwner, string aName, OlUserPropertyType aType, bool aAddToFolderFields)
        {
            fOwner = aOwner;
            Name = aName;
            Type = aType;
            AddToFolderFields = aAddToFolderFields;
            fValue = aType == OlUserPropertyType.olText ? "" : Convert(aType == OlUserPropertyType.olDateTime ? (object)new DateTime(4501, 1, 1) : 0);
        }

        public string Name { get; private set; }
        public OlUserPropertyType Type { get; private set; }
        internal bool AddToFolderFields { get; private set; }
        internal object RawValue { get { return fValue; } }

        // The value converted to the property's type, as Outlook stores it.
        public dynamic Value
        {
            get { return fValue; }
            set { fValue = Convert((object)value); fOwner.Owner.Saved = false; }
        }

        public void Delete() { fOwner.Remove(this); }

        private object Convert(object aValue)
        {
            switch (Type)
            {
                case OlUserPropertyType.olText: return aValue == null ? "" : System.Convert.ToString(aValue, CultureInfo.CurrentCulture);
                case OlUserPropertyType.olNumber: return System.Convert.ToDouble(aValue, CultureInfo.CurrentCulture);
                case OlUserPropertyType.olInteger: return System.Convert.ToInt32(aValue, CultureInfo.CurrentCulture);
                case OlUserPropertyType.olYesNo: return System.Convert.ToBoolean(aValue, CultureInfo.CurrentCulture);
                case OlUserPropertyType.olDateTime: return System.Convert.ToDateTime(aValue, CultureInfo.CurrentCulture);
                default: return aValue;
            }
        }
    }

    public class UserProperties : IEnumerable
    {
        internal readonly OutlookItem Owner;
        internal readonly List<UserProperty> List = new List<UserProperty>();

        internal UserProperties(OutlookItem aItem) { Owner = aItem; }

        public int Count { get { lock (List) return List.Count; } }

        // By name (null when the item has no such property) or by 1-based index.
        public UserProperty this[object Index]
        {
            get
            {
                lock (List)
                {
                    if (Index is string)
                        return List.FirstOrDefault(p => string.Equals(p.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
                    return List[System.Convert.ToInt32(Index) - 1];
                }
            }
        }

        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            // DisplayFormat is ignored in this stub; Outlook uses it to choose how the field is
            // displayed.
            bool lAddToFolder = AddToFolderFields == null || AddToFolderFields is System.Reflection.Missing || System.Convert.ToBoolean(AddToFolderFields);
            UserProperty lProp;
            lock (List)
            {
                if (this[Name] != null) throw new System.Runtime.InteropServices.COMException("A property named \"" + Name + "\" already exists.");
                lProp = new UserProperty(this, Name, Type, lAddToFolder);
                List.Add(lProp);
            }
            Owner.Saved = false;
            if (lAddToFolder && Owner.Folder != null) Owner.Folder.UserDefinedProperties.Define(Name, Type);
            return lProp;
        }

        internal void Remove(UserProperty aProp)
        {
            lock (List) List.Remove(aProp);
            Owner.Saved = false;
        }

        public IEnumerator GetEnumerator() { lock (List) return new List<UserProperty>(List).GetEnumerator(); }
    }

    // MAPI properties by "http://schemas.microsoft.com/mapi/proptag/0xTTTTtttt" address.
    public class PropertyAccessor
    {
        private const string PROPTAG_SCHEMA = "http://schemas.microsoft.com/mapi/proptag/0x";
        private readonly PropertyBag fBag;

        internal PropertyAccessor(PropertyBag aBag) { fBag = aBag; }

        public dynamic GetProperty(string SchemaName)
        {
            uint lTag = Tag(SchemaName);
            if (!fBag.Has(lTag)) throw new System.Runtime.InteropServices.COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.");
            object lValue = fBag.Get(lTag);
            return lValue is byte[] ? ((byte[])lValue).Clone() : lValue;
        }

        public void SetProperty(string SchemaName, object Value)
        {
            fBag.Set(Tag(SchemaName), Value);
        }

        public string BinaryToString(object Value)
        {
            byte[] lBytes = Value as byte[];
            if (lBytes == null) throw new ArgumentException("BinaryToString needs a byte array");
            return ToHex(lBytes);
        }

        internal static string ToHex(byte[] aBytes)
        {
            return string.Concat(aBytes.Select(b => b.ToString("X2")));
        }

        private static uint Tag(string aSchemaName)
        {
            uint lTag;
            // Only the proptag address form is accepted here, and anything else throws
            // ArgumentException; Outlook's PropertyAccessor also takes named-property addresses
            // under the mapi/id and mapi/string schemas and DAV names.
            if (aSchemaName == null || !aSchemaName.StartsWith(PROPTAG_SCHEMA, StringComparison.OrdinalIgnoreCase)
                || !uint.TryParse(aSchemaName.Substring(PROPTAG_SCHEMA.Length), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out lTag))
                throw new ArgumentException("Unsupported property address \"" + aSchemaName + "\"");
            return lTag;
        }
    }

    public class Recipient
    {
        private readonly Recipients fOwner;
        private readonly string fText;
        private AddressEntry fEntry;
        internal readonly PropertyBag Props = new PropertyBag();

        internal Recipient(string aText, Recipients aOwner)
        {
            fText = aText.Trim();
            fOwner = aOwner;
            Type = (int)OlMailRecipientType.olTo;
        }

        public string Name { get { return fEntry != null ? fEntry.Name : fText; } }
        public string Address { get { return AddressEntry.Address; } }
        public int Type { get; set; }
        public bool Resolved { get { return fEntry != null; } }

        // The resolved entry; unresolved, a one-off entry made from the text ("Name <address>", "Name(address)").
        public AddressEntry AddressEntry { get { return fEntry ?? AddressEntry.OneOff(fText); } }

        public PropertyAccessor PropertyAccessor { get { return new PropertyAccessor(Props); } }

        public bool Resolve()
        {
            if (fEntry == null) Resolve(Store.Session.ResolveEntry(fText));
            return Resolved;
        }

        internal void Resolve(AddressEntry aEntry)
        {
            fEntry = aEntry;
            if (fOwner != null) fOwner.Owner.Saved = false;
        }

        public void Delete()
        {
            if (fOwner == null) throw new InvalidOperationException("The recipient belongs to no item.");
            fOwner.Remove(this);
        }
    }

    public class Recipients : IEnumerable
    {
        internal readonly MailItem Owner;
        internal readonly List<Recipient> List = new List<Recipient>();

        internal Recipients(MailItem aItem) { Owner = aItem; }

        public int Count { get { return List.Count; } }

        // 1-based index, or the recipient of that name.
        public Recipient this[object Index]
        {
            get
            {
                if (Index is string) return List.FirstOrDefault(r => string.Equals(r.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
                int lIndex = Convert.ToInt32(Index);
                if (lIndex < 1 || lIndex > List.Count) throw new IndexOutOfRangeException("Array index out of bounds.");
                return List[lIndex - 1];
            }
        }

        public Recipient Add(string Name)
        {
            if (string.IsNullOrWhiteSpace(Name)) throw new ArgumentException("Name is empty");
            Recipient lRecipient = new Recipient(Name, this);
            List.Add(lRecipient);
            Owner.Saved = false;
            return lRecipient;
        }

        public void Remove(int Index)
        {
            Remove(this[Index]);
        }

        internal void Remove(Recipient aRecipient)
        {
            List.Remove(aRecipient);
            Owner.Saved = false;
        }

        public bool ResolveAll()
        {
            bool lAll = true;
            foreach (Recipient lRecipient in List.ToList()) lAll &= lRecipient.Resolve();
            return lAll;
        }

        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }
    }
}
