using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace PrireFen
{
    /// <summary>
    /// Eingabefeld für Empfänger: Einträge (Kontakte, Gruppen, Rufnummern) getrennt durch "; ".
    /// Einträge aus dem Adressbuch (FormContactSelectDialog.AddAddress) und aufgelöste Einträge tragen vorne
    /// eine Markierung: '\u202F' für eine Gruppe, '\uFEFF' für einen Kontakt.
    /// </summary>
    public class MSISDNEditBox : RichTextBox
    {
        public const char GroupMark = '\u202F';
        public const char ContactMark = '\uFEFF';
        public const string EntrySeparator = "; ";

        public event EventHandler<ResolveFailedEventArgs> ResolveFailed;
        public event EventHandler<DisbandGroupEventArgs> DisbandGroup;

        // Liefert die Einträge; aCleaned = true : ohne Gruppen-/Kontaktmarkierung (zum Senden), sonst wie sie im Feld stehen
        public List<string> getEntryList(bool aCleaned)
        {
            List<string> lEntryList = new List<string>();
            foreach (string lPart in this.Text.Split(';'))
            {
                string lEntry = aCleaned ? cleanEntry(lPart) : trimEntry(lPart);
                if (cleanEntry(lEntry) != string.Empty)
                    lEntryList.Add(lEntry);
            }
            return lEntryList;
        }

        public void setEntryList(List<string> aEntryList)
        {
            List<string> lEntryList = new List<string>();
            if (aEntryList != null)
            {
                foreach (string lEntry in aEntryList)
                {
                    if (!string.IsNullOrEmpty(lEntry) && cleanEntry(lEntry) != string.Empty)
                        lEntryList.Add(trimEntry(lEntry));
                }
            }
            this.Text = string.Join(EntrySeparator, lEntryList.ToArray());
            this.SelectionStart = this.TextLength;
        }

        public void setEntryList(Outlook.Recipients aRecipients)
        {
            List<string> lEntryList = new List<string>();
            if (aRecipients != null)
            {
                foreach (Outlook.Recipient lRecipient in aRecipients)
                {
                    lEntryList.Add(lRecipient.Name);
                }
            }
            setEntryList(lEntryList);
        }

        // ersetzt die Empfänger des Elements durch die (bereinigten) Einträge
        public void assignEntryListTo(Outlook.Recipients aRecipients)
        {
            if (aRecipients == null)
                return;

            while (aRecipients.Count > 0)
            {
                aRecipients.Remove(aRecipients.Count);
            }

            foreach (string lEntry in getEntryList(true))
            {
                aRecipients.Add(lEntry);
            }
        }

        // hängt einen Eintrag an (aResolve : vorher über resolveNameStr auflösen); doppelte Einträge werden nicht angehängt
        public void appendEntry(string aEntry, bool aResolve)
        {
            string lEntry = aEntry;
            if (aResolve)
            {
                string lResolvedEntry;
                if (resolveEntry(cleanEntry(aEntry), out lResolvedEntry))
                    lEntry = lResolvedEntry;
            }

            if (cleanEntry(lEntry) == string.Empty)
                return;

            List<string> lEntryList = getEntryList(false);
            foreach (string lExistingEntry in lEntryList)
            {
                if (cleanEntry(lExistingEntry) == cleanEntry(lEntry))
                    return;
            }
            lEntryList.Add(lEntry);
            setEntryList(lEntryList);
        }

        // löst alle Einträge auf und zeigt sie aufgelöst an; ResolveFailed für Einträge, die weder aufgelöst werden noch eine Rufnummer sind
        public void ResolveAll()
        {
            List<string> lResultList = new List<string>();
            foreach (string lEntry in getEntryList(true))
            {
                string lResolvedEntry;
                if (resolveEntry(lEntry, out lResolvedEntry))
                {
                    lResultList.Add(lResolvedEntry);
                }
                else
                {
                    string lMSISDN;
                    if (!Globals.PrireFen.parseMSISDN(extractIdentifier(lEntry), out lMSISDN))
                        OnResolveFailed(new ResolveFailedEventArgs(lEntry));
                    lResultList.Add(lEntry);
                }
            }
            setEntryList(lResultList);
        }

        protected virtual void OnResolveFailed(ResolveFailedEventArgs e)
        {
            EventHandler<ResolveFailedEventArgs> lHandler = ResolveFailed;
            if (lHandler != null)
                lHandler(this, e);
        }

        protected virtual void OnDisbandGroup(DisbandGroupEventArgs e)
        {
            EventHandler<DisbandGroupEventArgs> lHandler = DisbandGroup;
            if (lHandler != null)
                lHandler(this, e);
        }

        // Zeichen eingeben : innerhalb einer Gruppe -> Gruppe auflösen?
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!this.ReadOnly && !char.IsControl(e.KeyChar))
            {
                int lFrom = this.SelectionStart;
                int lTo = this.SelectionStart + this.SelectionLength;
                if (checkGroupEdit(lFrom, lTo, e.KeyChar == ';'))
                    e.Handled = true;
            }
            if (!e.Handled)
                base.OnKeyPress(e);
        }

        // Zeichen löschen (Rücktaste, Entf) : innerhalb einer Gruppe -> Gruppe auflösen?
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!this.ReadOnly && ((e.KeyCode == Keys.Back) || (e.KeyCode == Keys.Delete)) && !e.Control)
            {
                int lFrom = this.SelectionStart;
                int lTo = this.SelectionStart + this.SelectionLength;
                if (this.SelectionLength == 0)
                {
                    if (e.KeyCode == Keys.Back) lFrom = lFrom - 1;
                    else lTo = lTo + 1;
                }
                if ((lFrom >= 0) && (lTo <= this.TextLength) && (lFrom < lTo) && checkGroupEdit(lFrom, lTo, false))
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
            if (!e.Handled)
                base.OnKeyDown(e);
        }

        // Prüft, ob die Änderung [aFrom, aTo) eine Gruppe nur teilweise betrifft. Falls ja wird DisbandGroup ausgelöst und
        // bei DoDisband die Gruppe durch ihre Mitglieder ersetzt. true : die Eingabe ist verbraucht (nicht weiterreichen)
        private bool checkGroupEdit(int aFrom, int aTo, bool aIsSeparator)
        {
            string lText = this.Text;
            int lPos = 0;
            while (lPos <= lText.Length)
            {
                int lEnd = lText.IndexOf(';', lPos);
                if (lEnd < 0) lEnd = lText.Length;

                // Eintrag ohne führende/folgende Leerzeichen
                int lStart = lPos;
                while ((lStart < lEnd) && (lText[lStart] == ' ')) lStart++;
                int lStop = lEnd;
                while ((lStop > lStart) && (lText[lStop - 1] == ' ')) lStop--;

                if (lStop > lStart)
                {
                    bool lTouched;
                    if (aFrom == aTo)
                        // Einfügen: am Rand oder innerhalb des Eintrags (ein Trennzeichen am Rand teilt nur)
                        lTouched = (aFrom >= lStart) && (aFrom <= lStop) && !(aIsSeparator && ((aFrom == lStart) || (aFrom == lStop)));
                    else
                        // Ersetzen/Löschen: überlappt den Eintrag, ohne ihn ganz zu umfassen
                        lTouched = (aFrom < lStop) && (aTo > lStart) && !((aFrom <= lStart) && (aTo >= lStop));

                    if (lTouched)
                    {
                        string lEntry = lText.Substring(lStart, lStop - lStart);
                        if (isGroupEntry(lEntry))
                        {
                            DisbandGroupEventArgs lArgs = new DisbandGroupEventArgs();
                            lArgs.GroupName = cleanEntry(lEntry);
                            OnDisbandGroup(lArgs);
                            if (lArgs.DoDisband)
                                disbandGroup(lStart, lStop, lArgs.GroupName);
                            return true;
                        }
                    }
                }
                lPos = lEnd + 1;
            }
            return false;
        }

        // ersetzt den Gruppeneintrag [aStart, aStop) durch die (aufgelösten) Mitglieder der Gruppe
        private void disbandGroup(int aStart, int aStop, string aGroupName)
        {
            List<string> lMembers = new List<string>();
            foreach (string lMember in Globals.PrireFen.getMemberList(aGroupName))
            {
                string lResolvedMember;
                if (resolveEntry(lMember, out lResolvedMember)) lMembers.Add(lResolvedMember);
                else lMembers.Add(lMember);
            }

            string lText = this.Text;
            string lMemberStr = string.Join(EntrySeparator, lMembers.ToArray());
            this.Text = lText.Substring(0, aStart) + lMemberStr + lText.Substring(aStop);
            this.SelectionStart = aStart + lMemberStr.Length;
            this.SelectionLength = 0;
        }

        private bool isGroupEntry(string aEntry)
        {
            string lEntry = trimEntry(aEntry);
            return lEntry.Length > 0 && lEntry[0] == GroupMark;
        }

        // löst einen Eintrag über resolveNameStr auf und liefert den Anzeigenamen mit Markierung (Gruppe/Kontakt)
        private bool resolveEntry(string aEntry, out string aResolvedEntry)
        {
            aResolvedEntry = aEntry;
            string lDisplayName;
            object lResultItem;
            if (!Globals.PrireFen.resolveNameStr(aEntry, out lDisplayName, out lResultItem))
                return false;

            if ((lResultItem is Outlook.DistListItem) || (lResultItem is Outlook.ExchangeDistributionList))
                aResolvedEntry = GroupMark + lDisplayName;
            else
                aResolvedEntry = ContactMark + lDisplayName;
            return true;
        }

        // Rufnummer in Klammern ("Name (Rufnummer)") oder der ganze Eintrag
        private static string extractIdentifier(string aEntry)
        {
            int lBracketOpen = aEntry.IndexOf('(');
            int lBracketClose = aEntry.IndexOf(')');
            if ((lBracketOpen != -1) && (lBracketClose > lBracketOpen))
                return aEntry.Substring(lBracketOpen + 1, lBracketClose - lBracketOpen - 1);
            return aEntry;
        }

        // entfernt nur Leerzeichen/Zeilenumbrüche am Rand (die Markierungen bleiben)
        private static string trimEntry(string aEntry)
        {
            return aEntry.Trim(' ', '\t', '\r', '\n');
        }

        // entfernt Markierungen und Leerraum
        private static string cleanEntry(string aEntry)
        {
            return aEntry.Replace(GroupMark.ToString(), string.Empty).Replace(ContactMark.ToString(), string.Empty).Trim();
        }
    }
}
