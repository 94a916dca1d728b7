// Stand-in for Microsoft.Office.Interop.Outlook (Outlook's object model): the address book: address lists
// (the Contacts list over the Contacts folder, the Exchange global address list), their entries, Exchange users
// and distribution lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OfficeStub;

namespace Microsoft.Office.Interop.Outlook
{
    public class AddressList
    {
        internal const uint PR_DISPLAY_NAME = 0x3001001F;
        internal const uint PR_EMSMDB_SECTION_UID = 0x3D150102;   // ties the list to its account
        private readonly MAPIFolder fContactsFolder;
        private readonly PropertyBag fProps = new PropertyBag();
        internal readonly List<AddressEntry> GalEntries = new List<AddressEntry>();

        internal AddressList(string aName, MAPIFolder aContactsFolder, byte[] aSectionUID)
        {
            Name = aName;
            fContactsFolder = aContactsFolder;
            fProps.Set(PR_DISPLAY_NAME, aName);
            SectionUID = aSectionUID;
        }

        internal byte[] SectionUID
        {
            set { if (value != null) fProps.Set(PR_EMSMDB_SECTION_UID, value); }
        }

        public string Name { get; private set; }
        public bool IsInitialAddressList { get; internal set; }
        public PropertyAccessor PropertyAccessor { get { return new PropertyAccessor(fProps); } }

        // The Contacts folder for the Outlook address list, null for the global address list.
        public MAPIFolder GetContactsFolder() { return fContactsFolder; }

        public AddressEntries AddressEntries { get { return new AddressEntries(Entries()); } }

        // The Outlook address list shows the folder's contacts that have an e-mail address, and its lists.
        internal List<AddressEntry> Entries()
        {
            if (fContactsFolder == null) return new List<AddressEntry>(GalEntries);
            List<AddressEntry> lEntries = new List<AddressEntry>();
            foreach (OutlookItem lItem in fContactsFolder.Snapshot())
            {
                // Only Email1Address makes a contact show up here, and each contact gives at most
                // one entry; Outlook's Contacts address list also lists a contact's second and
                // third e-mail addresses and fax numbers as separate entries.
                if (lItem is ContactItem && !string.IsNullOrWhiteSpace(((ContactItem)lItem).Email1Address))
                    lEntries.Add(((ContactItem)lItem).ContactEntry());
                else if (lItem is DistListItem)
                    lEntries.Add(((DistListItem)lItem).ListEntry());
            }
            return lEntries;
        }
    }

    public class AddressLists : IEnumerable
    {
        private readonly List<AddressList> fList;
        internal AddressLists(List<AddressList> aList) { fList = aList; }
        public int Count { get { return fList.Count; } }

        // 1-based index or list name.
        public AddressList this[object Index]
        {
            get
            {
                if (Index is string) return fList.FirstOrDefault(l => string.Equals(l.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
                return fList[Convert.ToInt32(Index) - 1];
            }
        }

        public IEnumerator GetEnumerator() { return fList.ToList().GetEnumerator(); }
    }

    public class AddressEntry
    {
        private readonly OutlookItem fItem;

        internal AddressEntry(string aName, string aAddress, string aType, OlAddressEntryUserType aUserType, OutlookItem aItem = null)
        {
            Name = aName ?? "";
            Address = aAddress ?? "";
            Type = aType;
            AddressEntryUserType = aUserType;
            fItem = aItem;
        }

        public string Name { get; private set; }
        public string Address { get; private set; }
        public string Type { get; private set; }
        public OlAddressEntryUserType AddressEntryUserType { get; private set; }

        // The contact behind a contact entry, the DistListItem behind a list entry of the Contacts address list.
        public dynamic GetContact() { return fItem; }
        public ExchangeUser GetExchangeUser() { return this as ExchangeUser; }
        public ExchangeDistributionList GetExchangeDistributionList() { return this as ExchangeDistributionList; }

        internal object Target { get { return (object)fItem ?? this; } }
        internal virtual string SmtpAddress { get { return Type == "SMTP" ? Address : null; } }
        internal virtual string MobileNumber { get { return fItem is ContactItem ? ((ContactItem)fItem).MobileTelephoneNumber : null; } }

        internal static string NormalizeNumber(string aNumber)
        {
            string lDigits = new string((aNumber ?? "").Where(char.IsDigit).ToArray());
            return (aNumber ?? "").TrimStart().StartsWith("+") ? "+" + lDigits : lDigits;
        }

        // An entry for text no address list knows: "Name <address>" or "Name(address)" give name and address,
        // a bare text is both; with an '@' in the address it is an SMTP entry.
        internal static AddressEntry OneOff(string aText)
        {
            string lText = (aText ?? "").Trim();
            string lName = lText, lAddress = lText;
            int lOpen = lText.IndexOfAny(new[] { '<', '(' });
            int lClose = lText.LastIndexOfAny(new[] { '>', ')' });
            if (lOpen >= 0 && lClose > lOpen)
            {
                lAddress = lText.Substring(lOpen + 1, lClose - lOpen - 1).Trim();
                lName = lText.Substring(0, lOpen).Trim();
                if (lName.Length == 0) lName = lAddress;
            }
            bool lSmtp = lAddress.Contains("@") && !lAddress.Contains(" ");
            return new AddressEntry(lName, lAddress, lSmtp ? "SMTP" : "", lSmtp ? OlAddressEntryUserType.olSmtpAddressEntry : OlAddressEntryUserType.olOtherAddressEntry);
        }
    }

    public class AddressEntries : IEnumerable
    {
        private readonly List<AddressEntry> fList;
        internal AddressEntries(List<AddressEntry> aList) { fList = aList; }
        public int Count { get { return fList.Count; } }
        public AddressEntry this[object Index] { get { return fList[Convert.ToInt32(Index) - 1]; } }
        public IEnumerator GetEnumerator() { return fList.GetEnumerator(); }
    }

    public class ExchangeUser : AddressEntry
    {
        internal ExchangeUser(string aName, string aFirstName, string aLastName, string aSmtpAddress, string aMobile)
            : base(aName ?? ((aFirstName ?? "") + " " + (aLastName ?? "")).Trim(), LegacyDN(aSmtpAddress), "EX", OlAddressEntryUserType.olExchangeUserAddressEntry)
        {
            FirstName = aFirstName ?? "";
            LastName = aLastName ?? "";
            PrimarySmtpAddress = aSmtpAddress ?? "";
            MobileTelephoneNumber = aMobile ?? "";
        }

        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public string PrimarySmtpAddress { get; private set; }
        public string MobileTelephoneNumber { get; private set; }

        internal override string SmtpAddress { get { return PrimarySmtpAddress; } }
        internal override string MobileNumber { get { return MobileTelephoneNumber; } }

        // Exchange addresses its recipients by their X.500 distinguished name.
        internal static string LegacyDN(string aSmtpAddress)
        {
            string lAlias = (aSmtpAddress ?? "").Split('@')[0];
            return "/o=ExchangeLabs/ou=Exchange Administrative Group/cn=Recipients/cn=" + lAlias;
        }
    }

    public class ExchangeDistributionList : AddressEntry
    {
        private readonly AddressList fList;
        private readonly List<string> fMembers;

        internal ExchangeDistributionList(string aName, string aSmtpAddress, AddressList aList, List<string> aMembers)
            : base(aName, ExchangeUser.LegacyDN(aSmtpAddress), "EX", OlAddressEntryUserType.olExchangeDistributionListAddressEntry)
        {
            PrimarySmtpAddress = aSmtpAddress ?? "";
            fList = aList;
            fMembers = aMembers;
        }

        public string PrimarySmtpAddress { get; private set; }

        internal override string SmtpAddress { get { return PrimarySmtpAddress; } }

        // The members as entries of the global address list (members it does not know as one-off entries).
        public AddressEntries GetExchangeDistributionListMembers()
        {
            return new AddressEntries(fMembers.Select(m =>
                fList.GalEntries.FirstOrDefault(e => string.Equals(e.Name, m, StringComparison.OrdinalIgnoreCase)) ?? OneOff(m)).ToList());
        }
    }
}
