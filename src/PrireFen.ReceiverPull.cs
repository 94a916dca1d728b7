/*
 * Polls for incoming SMS on a timer and turns each fetched message into a low-importance Outlook
 * mail item in the default inbox, and also holds small handlers for group disbanding, composer
 * registration and proxy credentials. cbTimerReceiverPull stops TimerReceiverPull while it works
 * and re-arms it afterwards, so one poll cannot overlap the next. A failed fetch delays the next
 * poll by ten minutes, and an exception leaves the timer stopped. Each sender is resolved through
 * resolveNameStr, and MAPI properties are written through setMAPIProperty. fSMSComposerList, kept
 * by the register and remove methods, is what refreshMPLicence walks to refresh open composer
 * regions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace PrireFen
{
    public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        /// <summary>
        /// Timer callback that does work only when the timer hands it a null state object; any
        /// other state returns at once and leaves the timer's schedule untouched.
        /// </summary>
        public void cbTimerReceiverPull(object obj)
        {
            if (obj != null)
                return;

            try
            {
                // The timer is disarmed before fetching so that a slow fetch or a long batch
                // cannot start a second callback on another thread-pool thread; both branches
                // below re-arm it.
                this.TimerReceiverPull.Change(Timeout.Infinite, Timeout.Infinite);
                List<SMSData> data;
                // fetchSMS fills data only when it returns true; on false nothing is iterated and
                // the else branch reschedules instead.
                if (this.fetchSMS(out data))
                {
                    foreach (SMSData theItem in data)
                    {
                        // Messages without an ID are skipped and produce no mail item.
                        if (!string.IsNullOrWhiteSpace(theItem.ID))
                        {
                            // inbox-ordner finden
                            Outlook.MAPIFolder inbox = Globals.PrireFen.Application.ActiveExplorer().Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                            if (Globals.PrireFen.DebugEnabled)
                                Globals.PrireFen.DebugWrite("receive sms -> save message : enum FolderInBox \"" + inbox.Name + "\" (" + inbox.FolderPath + ")");

                            // sms erstelen
                            Outlook.MailItem mi = (Outlook.MailItem)Application.CreateItem(Outlook.OlItemType.olMailItem);

                            // erzeuge sms-eigenschaften
                            mi.Subject = Format(Globals.PrireFen.getRessourceString("InSMS_Subject"), theItem.Source);
                            mi.To = theItem.Destination;
                            mi.Body = theItem.Text;
                            string RecipientEmail;
                            object resolvedObject;
                            // resolveNameStr matches the SMS source against Outlook's recipients
                            // and address lists. Only a ContactItem or ExchangeUser result
                            // supplies a real sender address. Any other resolved type, such as a
                            // distribution list, and a failed resolve both fall back to a sender
                            // built from the source and UserID.
                            if (Globals.PrireFen.resolveNameStr(theItem.Source, out RecipientEmail, out resolvedObject))
                            {
                                if (resolvedObject is Outlook.ContactItem || resolvedObject is Outlook.ExchangeUser)
                                {
                                    if (resolvedObject is Outlook.ContactItem)
                                    {
                                        Outlook.ContactItem resolvedContactItem = (Outlook.ContactItem)resolvedObject;
                                        // The contact's Email1Address becomes the sender entry, so
                                        // the SMS number itself is then visible only in the
                                        // subject.
                                        Outlook.Recipient resolvedRecipient = Application.Session.CreateRecipient(resolvedContactItem.Email1Address);
                                        mi.Sender = resolvedRecipient.AddressEntry;
                                    }
                                    if (resolvedObject is Outlook.ExchangeUser)
                                    {
                                        Outlook.ExchangeUser resolvedUser = (Outlook.ExchangeUser)resolvedObject;
                                        Outlook.Recipient resolvedRecipient = Application.Session.CreateRecipient(resolvedUser.PrimarySmtpAddress);
                                        mi.Sender = resolvedRecipient.AddressEntry;
                                    }
                                }
                                else
                                {
                                    // The fallback sender has the shape source(UserID@domain), the
                                    // same name(identifier) form that resolveNameStr splits at the
                                    // brackets.
                                    Outlook.Recipient resolvedRecipient = Application.Session.CreateRecipient(theItem.Source + "(" + this.UserID + "@insms.sms-gateway.example)");
                                    mi.Sender = resolvedRecipient.AddressEntry;
                                }
                            }
                            else
                            {
                                Outlook.Recipient resolvedRecipient = Application.Session.CreateRecipient(theItem.Source + "(" + this.UserID + "@insms.sms-gateway.example)");
                                mi.Sender = resolvedRecipient.AddressEntry;
                            }

                            // setze MessageClass
                            string messageClass = "IPM.Note";
                            // Outlook with major version 15 or later gets SMS_MESSAGE_CLASS, and
                            // older versions keep IPM.Note; for example an application version of
                            // 16.0.x parses to Major 16 and takes the SMS class.
                            if (Version.Parse(Globals.PrireFen.Application.Version).Major >= 15)
                                messageClass = SMS_MESSAGE_CLASS;
                            mi.MessageClass = messageClass;
                            mi.Importance = Outlook.OlImportance.olImportanceLow;
                            mi.MessageClass = messageClass;
                            // Sets PR_MESSAGE_FLAGS to the integer 0x2 through the proptag schema;
                            // setMAPIProperty only logs a refusal, so the item is still saved and
                            // moved.
                            this.setMAPIProperty(mi, "PR_MESSAGE_FLAGS", "0x0E070003", 0x2, "receive sms");

                            // A failed save is only logged; the timestamps below are still written
                            // and the item is still moved.
                            if (!mi.Saved)
                            {
                                try
                                {
                                    mi.Save();
                                    if (Globals.PrireFen.DebugEnabled)
                                        Globals.PrireFen.DebugWrite("receive sms -> save message : save mail item");
                                }
                                catch (Exception ex)
                                {
                                    if (Globals.PrireFen.DebugEnabled)
                                        Globals.PrireFen.DebugWrite("receive sms -> save message : save mail item failed - " + ex.Message);
                                }
                            }

                            // Both timestamps are written after the save attempt and in UTC. SCTS
                            // supplies the submit time, while the delivery time is the moment of
                            // import, not of the SMS.
                            setMAPIProperty(mi, "PR_CLIENT_SUBMIT_TIME", "0x00390040", theItem.SCTS.ToUniversalTime(), "receive sms");
                            setMAPIProperty(mi, "PR_MESSAGE_DELIVERY_TIME", "0x0e060040", DateTime.Now.ToUniversalTime(), "receive sms");

                            // sms im outlook anzeigen
                            mi.Move(inbox);
                            if (Globals.PrireFen.DebugEnabled)
                                Globals.PrireFen.DebugWrite("receive sms -> save message : move mail item to \"" + inbox.Name + "\" (" + inbox.FolderPath + ")");
                        }
                    }

                    // pollinterval wiederherstellen
                    this.TimerReceiverPull.Change(this.fSetting_ReceiverPullIntervall, this.fSetting_ReceiverPullIntervall);
                }
                else
                { // fetchSMS failed
                    if (this.DebugEnabled)
                        this.DebugWrite("Fetch InSMS failed : Suspend In-Thread for 10 minutes.");
                    // Retry delay is 10 * 60 * 1000 = 600000 ms, after which the normal poll
                    // period applies again.
                    this.TimerReceiverPull.Change(10 /*min*/ * 60 /* => sec */ * 1000 /* => millisec */, this.fSetting_ReceiverPullIntervall);
                }
            }
            catch (Exception ex)
            {
                // Logged without checking DebugEnabled. Because the timer was disarmed at the
                // start of the callback, polling stays stopped until something re-arms
                // TimerReceiverPull.
                this.DebugWrite("Disable Receiver-Pull-Thread (Unhandled Exception occurred) - Delay : Infinite Intervall : Infinite" + Environment.NewLine + ex.Message + Environment.NewLine + ex.Source + Environment.NewLine + ex.StackTrace);
            }
        }

        public void HandleDisbandGroupEvent(object sender, DisbandGroupEventArgs e)
        {
            // DoDisband is true only when the dialog returns OK; any other result keeps the group.
            e.DoDisband = FormMessageBox.Show(getRessourceString("DisbandGroupBoxMsg"), getRessourceString("DisbandGroupBoxHdr"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, false, false) == DialogResult.OK;
        }

        internal void registerSMSComposer(FormRegionSMSComposer aFormRegion)
        {
            // Registered regions are refreshed through refreshInfoMarker whenever refreshMPLicence
            // starts a request. Without a matching removeSMSComposer call, a closed region stays
            // in the list.
            this.fSMSComposerList.Add(aFormRegion);

            if (this.DebugEnabled)
                this.DebugWrite("Add SMS-FormRegion to ComposerObserver");
        }

        internal void removeSMSComposer(FormRegionSMSComposer aFormRegion)
        {
            this.fSMSComposerList.Remove(aFormRegion);

            if (this.DebugEnabled)
                this.DebugWrite("Remove SMS-FormRegion from ComposerObserver");
        }

        /// <summary>
        /// Returns true without prompting while fSetting_ProxyAuthOK is true. Otherwise it shows
        /// the proxy dialog under ProxyAuthLock, so concurrent callers prompt one after another.
        /// Any exception from the dialog counts as a refusal.
        /// </summary>
        private bool requestProxyAuth(Uri ProxyURI, Uri CallURI)
        {
            bool result = true;
            lock (this.ProxyAuthLock)
            {
                if (!this.fSetting_ProxyAuthOK)
                {
                    try
                    {
                        result = this.fSetting_ProxyAuthOK || (FormProxyAuthDialog.ShowProxyAuthDialog(ProxyURI, CallURI) == DialogResult.OK);
                    }
                    catch { result = false; }
                }
            }
            return result;
        }
    }
}
