/*
 * Runs the SMS compose region of an Outlook item: initGUI fills the controls from the add-in
 * settings and the message, and the send worker does the rest of the sending.
 * backgroundWorkerSendSMS_DoWork runs its checks and recipient resolution on the GUI thread
 * through Invoke, then sends one SMS per target from the worker thread. toolSaveSentMessage, again
 * on the GUI thread, writes the per-recipient results into the item and moves it to the Sent Items
 * folder. The fSendData_ fields must be set before the worker starts, and fWorkerResult,
 * fErrorOccured and fUsedOutlookItem carry the outcome to the completion handler.
 */
namespace PrireFen
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Outlook;
    using Outlook = Microsoft.Office.Interop.Outlook;

    partial class FormRegionSMSComposer
    {
        private System.ComponentModel.IContainer components = null;

        // Empfänger-Editor (wird in FormRegionSMSComposer_Load erzeugt)
        private MSISDNEditBox fMSISDNEditBox;

        // Fehlertexte für die Fehlermarkierung unter dem Kopf
        private String fMessageError = "";
        private String fRecipientError = "";
        private String fSourceIdError = "";

        // max. Anzahl SMS-Teile je Nachricht (Vorgabe aus UserMaxConcatMessageCount)
        private Int32 fMaxConcatMessageCount;

        // Sendedaten : in startSendSMS im GUI-Thread gesetzt, im BackgroundWorker gelesen
        private String fSendData_SourceID;
        private String fSendData_MessageStr;
        private List<String> fSendData_EntryList;
        private DateTime fSendData_DeliverOn;
        /// <summary>
        /// Number of SMS parts per recipient, used only to scale the telemetry count: 3 recipients
        /// sent with 2 parts each give 6.
        /// </summary>
        private Int32 fSendData_SMSPartCount;

        // Ergebnis des BackgroundWorkers (ausgewertet in backgroundWorkerSendSMS_RunWorkerCompleted)
        private Boolean fWorkerResult;      // Sendevorgang durchgeführt, Nachricht liegt in "Gesendete Elemente"
        /// <summary>
        /// Can be true while fWorkerResult is also true, because a run that finishes its loop
        /// counts as done even if some or all single sends failed.
        /// </summary>
        private Boolean fErrorOccured;      // mindestens eine SMS konnte nicht gesendet werden
        private Outlook.MailItem fUsedOutlookItem;   // die nach "Gesendete Elemente" verschobene Nachricht

        private System.Threading.Timer TimerRefreshAccountInfo;

        public FormRegionSMSComposer(Microsoft.Office.Interop.Outlook.FormRegion formRegion)
            : base(Globals.Factory, formRegion)
        {
            InitializeComponent();
        }

        public partial class FormRegionSMSComposerFactory
        {
            private Microsoft.Office.Tools.Outlook.FormRegionManifest _Manifest;
        }

        // Oberfläche füllen : beim Anzeigen (FormRegionShowing) und nach dem Start des Add-Ins (cbTimerStartupInit, Timer-Thread)
        public bool initGUI()
        {
            // When called from a non-GUI thread, Invoke blocks the caller until the GUI thread has
            // run the same method. The repeated call then takes the else branch and hands its bool
            // back through Invoke.
            if (InvokeRequired)
            {
                return (bool)this.Invoke((Func<bool>)delegate { return initGUI(); });
            }
            else
            {
                if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("call SMSComposer_initGUI()");

                fMaxConcatMessageCount = Globals.PrireFen.UserMaxConcatMessageCount;

                loadStrings();

                // Empfänger und Text aus der Nachricht
                SyncGUIFromMessageItem();

                // Absender-Editor : 0 standardmäßig ausgeblendet, 1 standardmäßig eingeblendet, 2 immer ausgeblendet, 3 immer eingeblendet
                tbSourceID.Text = Globals.PrireFen.Source;
                tbSourceID.Enabled = Globals.PrireFen.EnabledComposerSourceEditor;
                // The enabled state above is set apart from visibility. Only 1 and 3 show the
                // source editor, and 0, 2 and any other stored value hide it.
                switch (Globals.PrireFen.VisibilityComposerSourceEditor)
                {
                    case 1:
                    case 3:
                        SourceEditVisible = true;
                        break;
                    default:
                        SourceEditVisible = false;
                        break;
                }

                // The wait panel is hidden only after strings, message data and source settings
                // are loaded, so the markers and header are refreshed against complete data.
                paInitWait.Visible = false;
                refreshInfoMarker();
                refreshHeaderGUI();

                // No path returns false; a failure can surface only as an exception.
                return true;
            }
        }

        private void backgroundWorkerSendSMS_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Reset at the start of every run, so a result or item left over from an earlier send
            // is never reported for this one.
            fWorkerResult = false;
            fErrorOccured = false;
            fUsedOutlookItem = null;

            try
            {
                backgroundWorkerSendSMS.ReportProgress(0, "SendProgress_CheckReceiver");

                // Prüfungen im GUI-Thread : sie zeigen ihre Meldungen mit FormMessageBox.Show (modal, ohne Besitzer)
                // und lösen Empfänger über das Outlook-Objektmodell auf
                List<SMSTragetItem> myTargetItemList = null;
                List<String> myRecipientList = null;
                List<String> myMultiEntryList = null;
                // The checks short-circuit, so the first one that fails stops the rest.
                // toolEnumRecipientList runs only when licence, source ID and message are all
                // valid.
                bool myChecked = (bool)this.Invoke((Func<bool>)delegate
                {
                    return toolCheckLicence()
                        && toolCheckSourceID()
                        && toolCheckMessage()
                        && toolEnumRecipientList(out myTargetItemList, out myRecipientList, out myMultiEntryList);
                });
                // A failed check ends the run with fWorkerResult still false, and nothing is sent
                // or saved.
                if (!myChecked) return;

                if (Globals.PrireFen.DebugEnabled)
                {
                    // The target and multi-entry lists are filled here, because myChecked can only
                    // be true after toolEnumRecipientList has returned true.
                    Globals.PrireFen.DebugWrite("send sms -> " + Convert.ToString(myTargetItemList.Count) + " target(s) : " + String.Join(", ", myTargetItemList.ConvertAll(t => t.MSISDN).ToArray()));
                    if (myMultiEntryList.Count > 0) Globals.PrireFen.DebugWrite("send sms -> multiple entries (sent once) : " + String.Join(", ", myMultiEntryList.ToArray()));
                }

                // SMS senden
                backgroundWorkerSendSMS.ReportProgress(0, "SendProgress_SendSMS");
                List<String> myMessageIDList = new List<String>();
                List<Boolean> mySendStateList = new List<Boolean>();
                List<String> mySendErrorList = new List<String>();
                Int32 mySentCount = 0;
                // The four lists grow in step, so index i in each list belongs to target i.
                // toolSaveSentMessage relies on this alignment.
                for (int i = 0; i < myTargetItemList.Count; i++)
                {
                    String myMessageID;
                    Boolean mySent = Globals.PrireFen.sendSMS(Globals.PrireFen.UserID, Globals.PrireFen.UserPass, fSendData_SourceID, myTargetItemList[i].MSISDN, fSendData_MessageStr, fSendData_DeliverOn, out myMessageID);
                    myMessageIDList.Add(mySent ? myMessageID : "");
                    mySendStateList.Add(mySent);
                    // A failed send stores an empty message ID and the error text read right after
                    // the call. A successful send stores the ID and an empty error.
                    mySendErrorList.Add(mySent ? "" : Globals.PrireFen.getLastError());
                    if (mySent) mySentCount++;
                    else fErrorOccured = true;

                    if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> '" + myTargetItemList[i].MSISDN + "' : " + (mySent ? "ok (" + myMessageID + ")" : "failed (" + Globals.PrireFen.getLastError() + ")"));
                    // Integer percentage of targets done. With 3 targets it reports 33, 66 and
                    // 100. An empty target list skips the loop, so there is no division by zero.
                    backgroundWorkerSendSMS.ReportProgress((i + 1) * 100 / myTargetItemList.Count, "SendProgress_SendSMS");
                }

                // Nachricht als gesendete SMS ablegen (Outlook-Objektmodell im GUI-Thread)
                fUsedOutlookItem = (Outlook.MailItem)this.Invoke((Func<Outlook.MailItem>)delegate
                {
                    // The item is saved and moved even if every send failed, since each
                    // recipient's failure is recorded on it.
                    return toolSaveSentMessage(myTargetItemList, myMessageIDList, mySendStateList, mySendErrorList);
                });

                // Telemetrie : Anzahl gesendeter SMS (Teile je Empfänger)
                if (mySentCount > 0) Globals.PrireFen.TelemetrySendSMSCount = mySentCount * fSendData_SMSPartCount;

                // Reached only when no exception occurred. fErrorOccured separately tells whether
                // any single send failed.
                fWorkerResult = true;
            }
            catch (System.Exception ex)
            {
                fWorkerResult = false;
                // Any exception from the checks, the sends or the save ends here, and the message
                // box takes its caption from the resource strings.
                Globals.PrireFen.handleException(ex, getRessourceString("HdrErrorBox"), "backgroundWorkerSendSMS_DoWork() failed");
            }
        }

        // speichert Sendedaten und Zustände als UserProperties (gelesen von cbTimerDLRPull und der Leseansicht),
        // markiert die Nachricht als gesendet und verschiebt sie nach "Gesendete Elemente"
        private Outlook.MailItem toolSaveSentMessage(List<SMSTragetItem> aTargetItemList, List<String> aMessageIDList, List<Boolean> aSendStateList, List<String> aSendErrorList)
        {
            Outlook.MailItem myOutlookItem = this.OutlookItem as Outlook.MailItem;

            // SMSCount tells readers how many indexed property groups exist. Two targets give
            // SMSID0/SMSID1, SMSMSISDN0/SMSMSISDN1 and so on.
            PrireFen.setUserProperty(myOutlookItem, "SMSCount", aTargetItemList.Count, OlUserPropertyType.olInteger);
            for (int i = 0; i < aTargetItemList.Count; i++)
            {
                String myIndexStr = Convert.ToString(i);
                // A successfully sent SMS starts with an unknown delivery state, while a failed
                // one is marked as an error straight away.
                FormRegionSMSReadingPane.DLRStates myState = aSendStateList[i] ? FormRegionSMSReadingPane.DLRStates.dlrUnknown : FormRegionSMSReadingPane.DLRStates.dlrError;
                PrireFen.setUserProperty(myOutlookItem, "SMSID" + myIndexStr, aMessageIDList[i], OlUserPropertyType.olText);
                PrireFen.setUserProperty(myOutlookItem, "SMSSendState" + myIndexStr, aSendStateList[i], OlUserPropertyType.olYesNo);
                PrireFen.setUserProperty(myOutlookItem, "SMSMSISDN" + myIndexStr, aTargetItemList[i].MSISDN, OlUserPropertyType.olText);
                PrireFen.setUserProperty(myOutlookItem, "SMSDisplayName" + myIndexStr, aTargetItemList[i].DisplayName, OlUserPropertyType.olText);
                PrireFen.setUserProperty(myOutlookItem, "SMSSendError" + myIndexStr, aSendErrorList[i], OlUserPropertyType.olText);
                PrireFen.setUserProperty(myOutlookItem, "SMSDLRState" + myIndexStr, (int)myState, OlUserPropertyType.olInteger);
            }
            PrireFen.setUserProperty(myOutlookItem, "SMSSendDate", fSendData_DeliverOn, OlUserPropertyType.olDateTime);
            // Stores the recipient entries as typed, joined with "; ", apart from the resolved
            // per-target numbers.
            PrireFen.setUserProperty(myOutlookItem, "Recipients", String.Join("; ", fSendData_EntryList.ToArray()), OlUserPropertyType.olText);
            // Auslieferungsberichte abfragen, solange eine SMS gesendet wurde (cbTimerDLRPull schaltet ab, wenn nichts mehr offen ist)
            PrireFen.setUserProperty(myOutlookItem, "SMSHandleDLRRequest", aSendStateList.Contains(true), OlUserPropertyType.olYesNo);
            // The first delivery-report request is scheduled for the delivery time, not the moment
            // of sending.
            PrireFen.setUserProperty(myOutlookItem, "SMSNextDLRRequest", fSendData_DeliverOn, OlUserPropertyType.olDateTime);

            // als gesendet markieren : gelesen, ohne "nicht gesendet"
            Globals.PrireFen.setMAPIProperty(myOutlookItem, "PR_MESSAGE_FLAGS", "0x0E070003", 0x1, "send sms");
            // The submit time is stored as the current time in UTC.
            Globals.PrireFen.setMAPIProperty(myOutlookItem, "PR_CLIENT_SUBMIT_TIME", "0x00390040", DateTime.Now.ToUniversalTime(), "send sms");

            // The body is set to the text that was sent, and Save then writes it together with the
            // user and MAPI properties above before the item leaves its folder.
            myOutlookItem.Body = fSendData_MessageStr;
            myOutlookItem.Save();
            if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> save message : save mail item");

            Outlook.MAPIFolder mySentFolder = Globals.PrireFen.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
            // Move returns the item as it now lives in Sent Items, and that object is the one
            // handed back to the worker.
            Outlook.MailItem mySentItem = (Outlook.MailItem)myOutlookItem.Move(mySentFolder);
            if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> save message : move mail item to \"" + mySentFolder.Name + "\" (" + mySentFolder.FolderPath + ")");

            return mySentItem;
        }
    }
}
