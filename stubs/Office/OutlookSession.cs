// Stand-in for Microsoft.Office.Interop.Outlook (Outlook's object model): Application, the session (NameSpace)
// with its default folders, accounts and address lists, folders and their Items with Find/FindNext, user-defined
// folder fields, the explorer, inspectors and form regions. Backed by the in-memory store in OfficeStub.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using OfficeStub;

namespace Microsoft.Office.Interop.Outlook
{
    // Every Application object reaches the one running session, as in-process Outlook does.
    public class Application
    {
        public NameSpace Session { get { return Store.Session; } }
        /// <summary>
        /// A fixed value in this stub; Outlook reports the version and build of the installed
        /// application.
        /// </summary>
        public string Version { get { return "16.0.0.0"; } }

        // A new, unsaved item outside any folder; Save puts it into its default folder.
        public dynamic CreateItem(OlItemType ItemType)
        {
            // Only mail, contact and distribution list items exist in this stub, and any other
            // type throws ArgumentOutOfRangeException; Outlook also creates appointments, tasks,
            // notes, posts and journal entries.
            switch (ItemType)
            {
                case OlItemType.olMailItem: return new MailItem();
                case OlItemType.olContactItem: return new ContactItem();
                case OlItemType.olDistributionListItem: return new DistListItem();
                default: throw new ArgumentOutOfRangeException("ItemType");
            }
        }

        public Explorer ActiveExplorer() { return Session.ExplorerObject; }
        public Inspector ActiveInspector() { lock (Store.SyncRoot) return Session.ActiveInspectorObject; }
    }

    public class NameSpace
    {
        private readonly Dictionary<OlDefaultFolders, MAPIFolder> fFolders = new Dictionary<OlDefaultFolders, MAPIFolder>();
        private readonly List<Account> fAccounts = new List<Account>();
        private readonly List<AddressList> fAddressLists = new List<AddressList>();
        internal readonly List<Inspector> Inspectors = new List<Inspector>();
        internal Inspector ActiveInspectorObject;
        internal readonly Explorer ExplorerObject;
        internal string StoreName = "Outlook";

        internal NameSpace()
        {
            fFolders[OlDefaultFolders.olFolderInbox] = new MAPIFolder(this, "Inbox");
            fFolders[OlDefaultFolders.olFolderOutbox] = new MAPIFolder(this, "Outbox");
            fFolders[OlDefaultFolders.olFolderSentMail] = new MAPIFolder(this, "Sent Items");
            fFolders[OlDefaultFolders.olFolderDrafts] = new MAPIFolder(this, "Drafts");
            fFolders[OlDefaultFolders.olFolderDeletedItems] = new MAPIFolder(this, "Deleted Items");
            fFolders[OlDefaultFolders.olFolderContacts] = new MAPIFolder(this, "Contacts");
            fAddressLists.Add(new AddressList("Contacts", fFolders[OlDefaultFolders.olFolderContacts], null));
            ExplorerObject = new Explorer(this, fFolders[OlDefaultFolders.olFolderInbox]);
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            MAPIFolder lFolder;
            // Only these six folders exist in this stub, and any other folder type, such as
            // calendar or tasks, throws ArgumentOutOfRangeException; Outlook returns those folders
            // too.
            if (!fFolders.TryGetValue(FolderType, out lFolder)) throw new ArgumentOutOfRangeException("FolderType");
            return lFolder;
        }

        public Recipient CreateRecipient(string RecipientName)
        {
            if (string.IsNullOrWhiteSpace(RecipientName)) throw new ArgumentException("RecipientName is empty");
            return new Recipient(RecipientName, null);
        }

        public AddressLists AddressLists { get { return new AddressLists(fAddressLists); } }
        public Accounts Accounts { get { return new Accounts(fAccounts); } }

        public Recipient CurrentUser
        {
            get { return fAccounts.Count > 0 ? fAccounts[0].CurrentUser : new Recipient(Environment.UserName, null); }
        }

        // Resolution as Outlook's check names does it over all address lists: an exact name, e-mail address or
        // mobile number first, else a unique match on the start of a name part or address; a bare SMTP address or
        // "Name <address>" that no list knows resolves to a one-off entry. Ambiguous text does not resolve.
        internal AddressEntry ResolveEntry(string aText)
        {
            string lText = (aText ?? "").Trim();
            if (lText.Length == 0) return null;
            List<AddressEntry> lEntries = fAddressLists.SelectMany(l => l.Entries()).ToList();
            string lNumber = AddressEntry.NormalizeNumber(lText);

            List<AddressEntry> lExact = lEntries.Where(e =>
                   string.Equals(e.Name, lText, StringComparison.OrdinalIgnoreCase)
                || string.Equals(e.SmtpAddress, lText, StringComparison.OrdinalIgnoreCase)
                || (lNumber.Length > 2 && lNumber == AddressEntry.NormalizeNumber(e.MobileNumber))).ToList();
            AddressEntry lFound = Unique(lExact);
            if (lFound != null || lExact.Count > 0) return lFound;

            List<AddressEntry> lPrefix = lEntries.Where(e =>
                   (e.Name ?? "").Split(' ').Any(p => p.StartsWith(lText, StringComparison.OrdinalIgnoreCase))
                || (e.Name ?? "").StartsWith(lText, StringComparison.OrdinalIgnoreCase)
                || (e.SmtpAddress ?? "").StartsWith(lText, StringComparison.OrdinalIgnoreCase)).ToList();
            lFound = Unique(lPrefix);
            if (lFound != null || lPrefix.Count > 0) return lFound;

            AddressEntry lOneOff = AddressEntry.OneOff(lText);
            return lOneOff.AddressEntryUserType == OlAddressEntryUserType.olSmtpAddressEntry ? lOneOff : null;
        }

        private static AddressEntry Unique(List<AddressEntry> aEntries)
        {
            return aEntries.Select(e => e.Target).Distinct().Count() == 1 ? aEntries[0] : null;
        }

        // The data file (see OutlookStore.json): account, contacts, distribution lists, global address list.
        internal void LoadData(JObject aData)
        {
            JObject lAccount = aData["Account"] as JObject;
            byte[] lSectionUID = null;
            if (lAccount != null)
            {
                string lDisplayName = (string)lAccount["DisplayName"];
                using (MD5 lHash = MD5.Create()) lSectionUID = lHash.ComputeHash(Encoding.UTF8.GetBytes(lDisplayName));
                fAccounts.Add(new Account(lDisplayName, (string)lAccount["SmtpAddress"] ?? lDisplayName, (string)lAccount["UserName"] ?? lDisplayName, lSectionUID));
                StoreName = lDisplayName;
            }

            MAPIFolder lContacts = fFolders[OlDefaultFolders.olFolderContacts];
            foreach (JObject lData in (aData["Contacts"] as JArray ?? new JArray()).OfType<JObject>())
            {
                ContactItem lContact = new ContactItem();
                lContact.FirstName = (string)lData["FirstName"] ?? "";
                lContact.LastName = (string)lData["LastName"] ?? "";
                if (lData["FullName"] != null) lContact.FullName = (string)lData["FullName"];
                lContact.MobileTelephoneNumber = (string)lData["MobileTelephoneNumber"] ?? "";
                lContact.Email1Address = (string)lData["Email1Address"] ?? "";
                lContact.PutInto(lContacts);
            }
            foreach (JObject lData in (aData["DistributionLists"] as JArray ?? new JArray()).OfType<JObject>())
            {
                DistListItem lList = new DistListItem();
                lList.DLName = (string)lData["DLName"];
                foreach (string lMember in (lData["Members"] as JArray ?? new JArray()).Select(m => (string)m))
                {
                    ContactItem lContact = lContacts.ItemList.OfType<ContactItem>().FirstOrDefault(c => string.Equals(c.FullName, lMember, StringComparison.OrdinalIgnoreCase));
                    lList.Members.Add(lContact != null ? lContact.ContactEntry() : AddressEntry.OneOff(lMember));
                }
                lList.PutInto(lContacts);
            }

            JObject lGal = aData["GlobalAddressList"] as JObject;
            if (lGal != null)
            {
                AddressList lList = new AddressList((string)lGal["Name"] ?? "Global Address List", null, lSectionUID);
                foreach (JObject lData in (lGal["Users"] as JArray ?? new JArray()).OfType<JObject>())
                    lList.GalEntries.Add(new ExchangeUser((string)lData["Name"], (string)lData["FirstName"], (string)lData["LastName"],
                        (string)lData["PrimarySmtpAddress"], (string)lData["MobileTelephoneNumber"]));
                foreach (JObject lData in (lGal["DistributionLists"] as JArray ?? new JArray()).OfType<JObject>())
                    lList.GalEntries.Add(new ExchangeDistributionList((string)lData["Name"], (string)lData["PrimarySmtpAddress"], lList,
                        (lData["Members"] as JArray ?? new JArray()).Select(m => (string)m).ToList()));
                fAddressLists.Add(lList);
                lList.IsInitialAddressList = (bool?)lGal["IsInitialAddressList"] ?? true;
            }
            fAddressLists[0].SectionUID = lSectionUID;
            fAddressLists[0].IsInitialAddressList = !fAddressLists.Skip(1).Any(l => l.IsInitialAddressList);
        }
    }

    public class MAPIFolder
    {
        private readonly NameSpace fSession;
        internal readonly List<OutlookItem> ItemList = new List<OutlookItem>();

        internal MAPIFolder(NameSpace aSession, string aName)
        {
            fSession = aSession;
            Name = aName;
            UserDefinedProperties = new UserDefinedProperties();
        }

        public string Name { get; private set; }
        public string FolderPath { get { return "\\\\" + fSession.StoreName + "\\" + Name; } }
        // a new Items object at each read, as Outlook gives one
        public Items Items { get { return new Items(this); } }
        public UserDefinedProperties UserDefinedProperties { get; private set; }

        internal List<OutlookItem> Snapshot() { lock (Store.SyncRoot) return new List<OutlookItem>(ItemList); }
    }

    // A FindNext continues the last Find of the same Items object; without one it finds nothing.
    public class Items : IEnumerable
    {
        private class FindState { internal ItemFilter Filter; internal List<OutlookItem> Candidates; internal int Next; }

        private readonly MAPIFolder fFolder;
        private FindState fFind;

        internal Items(MAPIFolder aFolder) { fFolder = aFolder; }

        public int Count { get { lock (Store.SyncRoot) return fFolder.ItemList.Count; } }

        public dynamic this[object Index]
        {
            get
            {
                List<OutlookItem> lItems = fFolder.Snapshot();
                // Outlook's Items indexer also takes a value of the items' default property, such
                // as a subject; this stub only converts the index to a number, so a non-numeric
                // string throws instead of finding the item.
                int lIndex = Convert.ToInt32(Index);
                if (lIndex < 1 || lIndex > lItems.Count) throw new IndexOutOfRangeException("Array index out of bounds.");
                return lItems[lIndex - 1];
            }
        }

        public dynamic Find(string Filter)
        {
            FindState lState = new FindState { Filter = new ItemFilter(Filter, fFolder), Candidates = fFolder.Snapshot() };
            fFind = lState;
            return Continue(lState);
        }

        public dynamic FindNext()
        {
            return fFind == null ? null : Continue(fFind);
        }

        private OutlookItem Continue(FindState aState)
        {
            while (aState.Next < aState.Candidates.Count)
            {
                OutlookItem lItem = aState.Candidates[aState.Next++];
                if (lItem.Folder == fFolder && aState.Filter.Matches(lItem)) return lItem;
            }
            return null;
        }

        public IEnumerator GetEnumerator() { return fFolder.Snapshot().GetEnumerator(); }
    }

    public class UserDefinedProperty
    {
        internal UserDefinedProperty(string aName, OlUserPropertyType aType) { Name = aName; Type = aType; }
        public string Name { get; private set; }
        public OlUserPropertyType Type { get; private set; }
    }

    // The user-defined fields of a folder: the user properties Find may name in a filter.
    public class UserDefinedProperties : IEnumerable
    {
        private readonly List<UserDefinedProperty> fList = new List<UserDefinedProperty>();

        public int Count { get { lock (fList) return fList.Count; } }

        /// <summary>
        /// DisplayFormat and Formula are ignored in this stub; Outlook uses them for the field's
        /// display and for formula and combination fields.
        /// </summary>
        public UserDefinedProperty Add(string Name, OlUserPropertyType Type, object DisplayFormat = null, object Formula = null)
        {
            lock (fList)
            {
                if (Defines(Name)) throw new System.Runtime.InteropServices.COMException("A field named \"" + Name + "\" already exists in this folder.");
                UserDefinedProperty lProp = new UserDefinedProperty(Name, Type);
                fList.Add(lProp);
                return lProp;
            }
        }

        internal bool Defines(string aName)
        {
            lock (fList) return fList.Any(p => string.Equals(p.Name, aName, StringComparison.OrdinalIgnoreCase));
        }

        internal void Define(string aName, OlUserPropertyType aType)
        {
            lock (fList) if (!Defines(aName)) fList.Add(new UserDefinedProperty(aName, aType));
        }

        public IEnumerator GetEnumerator() { lock (fList) return new List<UserDefinedProperty>(fList).GetEnumerator(); }
    }

    public class Account
    {
        internal Account(string aDisplayName, string aSmtpAddress, string aUserName, byte[] aSectionUID)
        {
            DisplayName = aDisplayName;
            SmtpAddress = aSmtpAddress;
            UserName = aUserName;
            CurrentUser = new Recipient(aUserName, null);
            CurrentUser.Resolve(new AddressEntry(aUserName, aSmtpAddress, "SMTP", OlAddressEntryUserType.olSmtpAddressEntry));
            CurrentUser.Props.Set(AddressList.PR_EMSMDB_SECTION_UID, aSectionUID);
        }

        public string DisplayName { get; private set; }
        public string SmtpAddress { get; private set; }
        public string UserName { get; private set; }
        public Recipient CurrentUser { get; private set; }
    }

    public class Accounts : IEnumerable
    {
        private readonly List<Account> fList;
        internal Accounts(List<Account> aList) { fList = aList; }
        public int Count { get { return fList.Count; } }
        public Account this[object Index] { get { return fList[Convert.ToInt32(Index) - 1]; } }
        public IEnumerator GetEnumerator() { return fList.GetEnumerator(); }
    }

    // The session's single explorer; the host shows its current folder and selects items in it.
    public class Explorer
    {
        private MAPIFolder fCurrentFolder;
        private readonly List<OutlookItem> fSelected = new List<OutlookItem>();

        internal Explorer(NameSpace aSession, MAPIFolder aFolder) { Session = aSession; fCurrentFolder = aFolder; }

        public NameSpace Session { get; private set; }

        public MAPIFolder CurrentFolder
        {
            get { return fCurrentFolder; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                lock (Store.SyncRoot) { fCurrentFolder = value; fSelected.Clear(); }
                Host.ExplorerChanged?.Invoke(this);
            }
        }

        // The selected items still in the current folder.
        public Selection Selection
        {
            get { lock (Store.SyncRoot) return new Selection(fSelected.Where(i => i.Folder == fCurrentFolder).ToList()); }
        }

        public void AddToSelection(object Item)
        {
            OutlookItem lItem = Item as OutlookItem;
            if (lItem == null || lItem.Folder != fCurrentFolder) throw new ArgumentException("The item is not in the explorer's current folder.");
            lock (Store.SyncRoot) if (!fSelected.Contains(lItem)) fSelected.Add(lItem);
            Host.ExplorerChanged?.Invoke(this);
        }

        public void ClearSelection()
        {
            lock (Store.SyncRoot) fSelected.Clear();
            Host.ExplorerChanged?.Invoke(this);
        }
    }

    public class Selection : IEnumerable
    {
        private readonly List<OutlookItem> fList;
        internal Selection(List<OutlookItem> aList) { fList = aList; }
        public int Count { get { return fList.Count; } }
        public dynamic this[object Index] { get { return fList[Convert.ToInt32(Index) - 1]; } }
        public IEnumerator GetEnumerator() { return fList.GetEnumerator(); }
    }

    // The window an item is opened in (see OutlookItem.Display/Close).
    public class Inspector
    {
        internal readonly OutlookItem Item;

        internal Inspector(OutlookItem aItem)
        {
            Item = aItem;
            CommandBars = new Microsoft.Office.Core.CommandBars();
        }

        public dynamic CurrentItem { get { return Item; } }
        public Microsoft.Office.Core.CommandBars CommandBars { get; private set; }

        public void Close(OlInspectorClose SaveMode) { Item.Close(SaveMode); }

        // Makes this open inspector the active one (the host calls it when the user switches windows).
        public void Activate()
        {
            NameSpace lSession = Store.Session;
            lock (Store.SyncRoot)
                if (lSession.Inspectors.Contains(this)) lSession.ActiveInspectorObject = this;
        }
    }

    // The Outlook side of a form region: the item it shows and the inspector it is in (null in the reading pane).
    // Outlook makes it for a region it opens; here the host does.
    public class FormRegion
    {
        public FormRegion(Inspector aInspector, object aItem)
        {
            Item = aItem;
            Inspector = aInspector;
        }

        public dynamic Item { get; private set; }
        public Inspector Inspector { get; private set; }
    }
}
