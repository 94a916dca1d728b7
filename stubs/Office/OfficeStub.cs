// Stand-in machinery (namespace OfficeStub) behind the Outlook object model stand-in: the in-memory session
// (Store, loaded from the data file OutlookStore.json), the seam to the host program or a test (Host), the common
// part of all stored items (OutlookItem), MAPI property bags and the evaluation of Items.Find filters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;

namespace OfficeStub
{
    public static class Store
    {
        internal static readonly object SyncRoot = new object();
        private static NameSpace fSession;
        private static long fLastEntryNumber;

        internal static NameSpace Session
        {
            get
            {
                lock (SyncRoot)
                {
                    if (fSession == null) fSession = new NameSpace();
                    return fSession;
                }
            }
        }

        // Loads account, contacts, distribution lists and the global address list from the data file;
        // no data file (null or missing path) gives the empty session.
        public static void Load(string dataFile)
        {
            NameSpace lSession = new NameSpace();
            if (!string.IsNullOrEmpty(dataFile) && File.Exists(dataFile))
                lSession.LoadData(JObject.Parse(File.ReadAllText(dataFile)));
            lock (SyncRoot) fSession = lSession;
        }

        internal static byte[] NewEntryID()
        {
            long lNumber;
            lock (SyncRoot) lNumber = ++fLastEntryNumber;
            byte[] lID = new byte[24];
            Guid.NewGuid().ToByteArray().CopyTo(lID, 0);
            BitConverter.GetBytes(lNumber).CopyTo(lID, 16);
            return lID;
        }
    }

    public static class Host
    {
        public static Action<Inspector> ShowInspector;     // MailItem.Display opened an inspector (it is now the active one)
        public static Action<Inspector> CloseInspector;    // MailItem.Close / Inspector.Close / Delete closed it
        public static Action<Explorer> ExplorerChanged;    // the explorer's folder, its content or the selection changed
                                                           // (may come from the add-in's timer threads)
        internal static void FolderChanged(MAPIFolder aFolder)
        {
            Explorer lExplorer = Store.Session.ExplorerObject;
            if (aFolder != null && ReferenceEquals(lExplorer.CurrentFolder, aFolder))
                ExplorerChanged?.Invoke(lExplorer);
        }
    }

    // What every stored Outlook item has: identity, folder, saved state, MAPI properties and user properties.
    public abstract class OutlookItem
    {
        internal const uint PR_MESSAGE_CLASS = 0x001A001F;
        internal const uint PR_SUBJECT = 0x0037001F;
        internal const uint PR_ENTRYID = 0x0FFF0102;

        internal readonly PropertyBag Props;
        internal MAPIFolder Folder;

        internal OutlookItem(string aMessageClass)
        {
            Props = new PropertyBag();
            Props.Set(PR_MESSAGE_CLASS, aMessageClass);
            Props.Set(PR_SUBJECT, "");
            Props.Changed = () => Saved = false;
            UserProperties = new UserProperties(this);
            Saved = false;
        }

        internal abstract OlDefaultFolders DefaultFolder { get; }

        public string EntryID
        {
            get { byte[] lID = Props.Get(PR_ENTRYID) as byte[]; return lID == null ? "" : PropertyAccessor.ToHex(lID); }
        }

        public dynamic Parent { get { return Folder; } }
        public bool Saved { get; internal set; }

        public string MessageClass
        {
            get { return (string)Props.Get(PR_MESSAGE_CLASS); }
            set { Props.Set(PR_MESSAGE_CLASS, value); }
        }

        public virtual string Subject
        {
            get { return (string)Props.Get(PR_SUBJECT); }
            set { Props.Set(PR_SUBJECT, value); }
        }

        public UserProperties UserProperties { get; private set; }
        public PropertyAccessor PropertyAccessor { get { return new PropertyAccessor(Props); } }

        // A new item goes to its default folder (Drafts for mail, Contacts for contacts and lists).
        public void Save()
        {
            PutInto(Folder ?? Store.Session.GetDefaultFolder(DefaultFolder));
        }

        public dynamic Move(MAPIFolder DestFldr)
        {
            if (DestFldr == null) throw new ArgumentNullException("DestFldr");
            PutInto(DestFldr);
            return this;
        }

        // Moves the item to Deleted Items; deleting it there removes it for good. An open inspector closes.
        public void Delete()
        {
            CloseInspector(OlInspectorClose.olDiscard);
            MAPIFolder lDeleted = Store.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (Folder != null && Folder != lDeleted)
            {
                PutInto(lDeleted);
            }
            else if (Folder != null)
            {
                MAPIFolder lOld = Folder;
                lock (Store.SyncRoot) { lOld.ItemList.Remove(this); Folder = null; }
                Host.FolderChanged(lOld);
            }
        }

        // Opens the item in an inspector (or activates its open one); the new inspector becomes the active one.
        public void Display(object Modal = null)
        {
            // The Modal argument is ignored in this stub. The inspector is only registered and
            // passed to Host.ShowInspector, and the call returns at once. Outlook, given Modal
            // true, shows a modal window and does not return until that window closes.
            NameSpace lSession = Store.Session;
            Inspector lInspector;
            bool lIsNew = false;
            lock (Store.SyncRoot)
            {
                lInspector = lSession.Inspectors.FirstOrDefault(i => i.Item == this);
                if (lInspector == null)
                {
                    lInspector = new Inspector(this);
                    lSession.Inspectors.Add(lInspector);
                    lIsNew = true;
                }
                lSession.ActiveInspectorObject = lInspector;
            }
            if (lIsNew) Host.ShowInspector?.Invoke(lInspector);
        }

        // olSave saves, olPromptForSave saves unsaved changes (there is no one to ask), olDiscard leaves the store as it is.
        public void Close(OlInspectorClose SaveMode)
        {
            if (SaveMode == OlInspectorClose.olSave || (SaveMode == OlInspectorClose.olPromptForSave && !Saved))
                Save();
            CloseInspector(SaveMode);
        }

        private void CloseInspector(OlInspectorClose aSaveMode)
        {
            NameSpace lSession = Store.Session;
            Inspector lInspector;
            lock (Store.SyncRoot)
            {
                lInspector = lSession.Inspectors.FirstOrDefault(i => i.Item == this);
                if (lInspector == null) return;
                lSession.Inspectors.Remove(lInspector);
                if (lSession.ActiveInspectorObject == lInspector)
                    lSession.ActiveInspectorObject = lSession.Inspectors.LastOrDefault();
            }
            Host.CloseInspector?.Invoke(lInspector);
        }

        internal void PutInto(MAPIFolder aFolder)
        {
            MAPIFolder lOld;
            lock (Store.SyncRoot)
            {
                lOld = Folder;
                if (Props.Get(PR_ENTRYID) == null) Props.Set(PR_ENTRYID, Store.NewEntryID());
                if (lOld != aFolder)
                {
                    if (lOld != null) lOld.ItemList.Remove(this);
                    aFolder.ItemList.Add(this);
                    Folder = aFolder;
                }
                foreach (UserProperty lProp in UserProperties.List.Where(p => p.AddToFolderFields))
                    aFolder.UserDefinedProperties.Define(lProp.Name, lProp.Type);
            }
            Saved = true;
            if (lOld != aFolder) Host.FolderChanged(lOld);
            Host.FolderChanged(aFolder);
        }
    }

    // MAPI properties by property tag; the value's type follows the tag's type part.
    internal class PropertyBag
    {
        private readonly Dictionary<uint, object> fValues = new Dictionary<uint, object>();
        internal Action Changed;

        internal bool Has(uint aTag) { lock (fValues) return fValues.ContainsKey(aTag); }

        internal object Get(uint aTag)
        {
            object lValue;
            lock (fValues) return fValues.TryGetValue(aTag, out lValue) ? lValue : null;
        }

        internal void Set(uint aTag, object aValue)
        {
            object lValue = Coerce(aTag, aValue);
            lock (fValues) fValues[aTag] = lValue;
            Changed?.Invoke();
        }

        private static object Coerce(uint aTag, object aValue)
        {
            if (aValue == null) throw new ArgumentNullException("Value");
            switch (aTag & 0xFFFF)
            {
                case 0x0003: return Convert.ToInt32(aValue, CultureInfo.InvariantCulture);                 // PT_LONG
                case 0x0005: return Convert.ToDouble(aValue, CultureInfo.InvariantCulture);                // PT_DOUBLE
                case 0x000B: return Convert.ToBoolean(aValue, CultureInfo.InvariantCulture);               // PT_BOOLEAN
                case 0x0014: return Convert.ToInt64(aValue, CultureInfo.InvariantCulture);                 // PT_I8
                case 0x001E:
                case 0x001F: return Convert.ToString(aValue, CultureInfo.InvariantCulture);                // PT_STRING8, PT_UNICODE
                case 0x0040:                                                                               // PT_SYSTIME, kept in UTC
                    DateTime lTime = Convert.ToDateTime(aValue, CultureInfo.InvariantCulture);
                    return lTime.Kind == DateTimeKind.Local ? lTime.ToUniversalTime() : DateTime.SpecifyKind(lTime, DateTimeKind.Utc);
                case 0x0102:                                                                               // PT_BINARY
                    byte[] lBytes = aValue as byte[];
                    if (lBytes == null) throw new ArgumentException("PT_BINARY property needs a byte array");
                    return lBytes.Clone();
                default: return aValue;
            }
        }
    }

    // One condition of an Items.Find filter: [Field] = value or [Field] <> value, where value is 'text', "text",
    // True/False or a number. Fields are the items' own properties or user properties known to the folder.
    internal class ItemFilter
    {
        /// <summary>
        /// This stub accepts a single condition using only = or &lt;&gt;. Outlook's Items.Find also
        /// takes comparisons such as &lt;, &gt;, &lt;= and &gt;=, and joins conditions with And, Or
        /// and Not. Such filters do not match this pattern here, so the constructor throws the
        /// parse COMException.
        /// </summary>
        private static readonly Regex fCondition = new Regex(@"^\s*\[([^\]]+)\]\s*(=|<>)\s*(.+?)\s*$");
        private static readonly Type[] fItemTypes = { typeof(MailItem), typeof(ContactItem), typeof(DistListItem) };

        private readonly string fField;
        private readonly bool fNegate;
        private readonly object fValue;

        internal ItemFilter(string aFilter, MAPIFolder aFolder)
        {
            Match lMatch = fCondition.Match(aFilter ?? "");
            if (!lMatch.Success) throw new System.Runtime.InteropServices.COMException("Cannot parse condition. Error at \"" + aFilter + "\".");
            fField = lMatch.Groups[1].Value.Trim();
            fNegate = lMatch.Groups[2].Value == "<>";
            fValue = ParseValue(lMatch.Groups[3].Value, aFilter);
            if (!fItemTypes.Any(t => BuiltIn(t, fField) != null) && !aFolder.UserDefinedProperties.Defines(fField))
                throw new System.Runtime.InteropServices.COMException("The property \"" + fField + "\" in the condition is not valid.");
        }

        private static object ParseValue(string aText, string aFilter)
        {
            if (aText.Length >= 2 && (aText[0] == '\'' || aText[0] == '"') && aText[aText.Length - 1] == aText[0])
            {
                string lQuote = aText[0].ToString();
                string lInner = aText.Substring(1, aText.Length - 2);
                if (lInner.Replace(lQuote + lQuote, "").Contains(lQuote))
                    throw new System.Runtime.InteropServices.COMException("Cannot parse condition. Error at \"" + aFilter + "\".");
                return lInner.Replace(lQuote + lQuote, lQuote);
            }
            if (string.Equals(aText, "True", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(aText, "False", StringComparison.OrdinalIgnoreCase)) return false;
            double lNumber;
            if (double.TryParse(aText, NumberStyles.Float, CultureInfo.InvariantCulture, out lNumber)) return lNumber;
            throw new System.Runtime.InteropServices.COMException("Cannot parse condition. Error at \"" + aFilter + "\".");
        }

        private static PropertyInfo BuiltIn(Type aType, string aField)
        {
            PropertyInfo lProp = aType.GetProperty(aField, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (lProp == null || lProp.GetIndexParameters().Length > 0) return null;
            Type lType = lProp.PropertyType;
            return (lType == typeof(string) || lType.IsPrimitive || lType.IsEnum || lType == typeof(DateTime)) ? lProp : null;
        }

        internal bool Matches(OutlookItem aItem)
        {
            object lItemValue;
            PropertyInfo lProp = BuiltIn(aItem.GetType(), fField);
            if (lProp != null)
            {
                lItemValue = lProp.GetValue(aItem, null);
            }
            else
            {
                UserProperty lUserProp = aItem.UserProperties[fField];
                if (lUserProp == null) return false;
                lItemValue = lUserProp.RawValue;
            }
            return Equal(lItemValue) != fNegate;
        }

        private bool Equal(object aItemValue)
        {
            if (aItemValue == null) return false;
            try
            {
                if (fValue is bool) return Convert.ToBoolean(aItemValue, CultureInfo.InvariantCulture) == (bool)fValue;
                if (fValue is double) return Convert.ToDouble(aItemValue, CultureInfo.InvariantCulture) == (double)fValue;
            }
            catch (FormatException) { return false; }
            catch (InvalidCastException) { return false; }
            return string.Equals(Convert.ToString(aItemValue, CultureInfo.CurrentCulture), (string)fValue, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
