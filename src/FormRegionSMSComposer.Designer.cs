namespace PrireFen
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Tools.Outlook;
    using Outlook = Microsoft.Office.Interop.Outlook;

    [System.ComponentModel.ToolboxItemAttribute(false)]
    partial class FormRegionSMSComposer : Microsoft.Office.Tools.Outlook.FormRegionBase
    {
        private void FormRegionSMSComposer_Load(object sender, EventArgs e)
        {
            if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("call SMSComposer_FormRegionLoad()");

            fMSISDNEditBox = new MSISDNEditBox();
            paHeader.Controls.Add(fMSISDNEditBox);
            // fMSISDNEditBox
            fMSISDNEditBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            fMSISDNEditBox.DetectUrls = false;
            fMSISDNEditBox.HideSelection = false;
            fMSISDNEditBox.Location = new Point(133, 5);
            fMSISDNEditBox.Name = "myRecipientsEditor";
            fMSISDNEditBox.ScrollBars = RichTextBoxScrollBars.Vertical;
            fMSISDNEditBox.Size = new System.Drawing.Size(this.paHeader.Size.Width - 133 - 14, 21);
            fMSISDNEditBox.TabIndex = 42;
            fMSISDNEditBox.Text = "";
            fMSISDNEditBox.TextChanged += new System.EventHandler(this.onReceiverTextChanged);
            fMSISDNEditBox.SelectionChanged += new System.EventHandler(this.onSelectionChanged);
            fMSISDNEditBox.DisbandGroup += new EventHandler<DisbandGroupEventArgs>(Globals.PrireFen.HandleDisbandGroupEvent);
            fMSISDNEditBox.ResolveFailed += new EventHandler<ResolveFailedEventArgs>(HandleResolveFailedEvent);
            // tbPlaceholderRecipients
            tbPlaceholderRecipients.Visible = false;
        }

        private void frmSMSComposer_FormRegionShowing(System.Object sender, System.EventArgs e)
        {
            if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("call SMSComposer_FormRegionShowing()");
            Globals.PrireFen.registerSMSComposer(this);

            paInitWait.Visible = false;
            paBody.Dock = DockStyle.Fill;
            paEditor.Dock = DockStyle.Fill;

            DeliverOnVisible = false;

            if (!Globals.PrireFen.Initialized)
            {
                paLicenceWarning.Visible = false;
                paUpdateInfo.Visible = false;
                laInitWait.Text = Globals.PrireFen.readRessourceString("RibbonManager_WaitForStartupMsg");
                paInitWait.Dock = DockStyle.Fill;
                paInitWait.Visible = true;
            }
            else
            {
                initGUI();
            }
        }

        private void frmSMSComposer_FormRegionClosed(System.Object sender, System.EventArgs e)
        {
            Globals.PrireFen.removeSMSComposer(this);
            if (!paInitWait.Visible) SyncMessageItemFromGUI();
            if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("call SMSComposer_FormRegionClosed()");
        }

        private void FormRegionSMSComposer_Resize(object sender, EventArgs e)
        {
            if (fMSISDNEditBox != null) refreshHeaderGUI(); // Resize kann vor Load kommen (Skalierung in InitializeComponent, Andocken im Host) : dann gibt es den Empfänger-Editor noch nicht
        }

        public void cbTimerRefreshAccountInfo(Object obj)
        {
            try
            {
                if (Globals.PrireFen.refreshAccountInfo(Globals.PrireFen.UserID, Globals.PrireFen.UserPass)) Globals.PrireFen.Ribbon.Invalidate();
            }
            catch
            {
                /* nothing */
            }
        }

        public void OpenSelectDlg()
        {
            FormContactSelectDialog myDialog = new FormContactSelectDialog();
            myDialog.Addresses = fMSISDNEditBox.getEntryList(false);
            if (myDialog.ShowDialog(this) == DialogResult.OK)
            {
                fMSISDNEditBox.setEntryList(myDialog.Addresses);
            }
            myDialog.Dispose();
        }

        public void CheckNames()
        {
            fMSISDNEditBox.ResolveAll();
        }

        public void Paste(String aStr)
        {
            if (tbMessage.Focused) tbMessage.SelectedText = aStr;
            if (fMSISDNEditBox.Focused) fMSISDNEditBox.SelectedText = aStr;
            if (tbSourceID.Focused) tbSourceID.SelectedText = aStr;
        }

        public void Copy()
        {
            if (tbMessage.Focused)
            {
                if (tbMessage.SelectedText != String.Empty) Clipboard.SetText(tbMessage.SelectedText);
            }
            else
            {
                if (fMSISDNEditBox.Focused)
                {
                    if (fMSISDNEditBox.SelectedText != String.Empty) Clipboard.SetText(fMSISDNEditBox.SelectedText);
                }
                else
                {
                    if (tbSourceID.Focused)
                    {
                        if (tbSourceID.SelectedText != String.Empty) Clipboard.SetText(tbSourceID.SelectedText);
                    }
                }
            }
        }

        public void Cut()
        {
            if (tbMessage.Focused)
            {
                if (tbMessage.SelectedText != String.Empty)
                {
                    Clipboard.SetText(tbMessage.SelectedText);
                    tbMessage.SelectedText = "";
                }
            }
            else
            {
                if (fMSISDNEditBox.Focused)
                {
                    if (fMSISDNEditBox.SelectedText != String.Empty)
                    {
                        Clipboard.SetText(fMSISDNEditBox.SelectedText);
                        fMSISDNEditBox.SelectedText = "";
                    }
                }
                else
                {
                    if (tbSourceID.Focused)
                    {
                        if (tbSourceID.SelectedText != String.Empty)
                        {
                            Clipboard.SetText(tbSourceID.SelectedText);
                            tbSourceID.SelectedText = "";
                        }
                    }
                }
            }
        }

        private void syncRecipientsToMessageItem()
        {
            MailItem MyOutlookItem = this.OutlookItem as MailItem;
            fMSISDNEditBox.assignEntryListTo(MyOutlookItem.Recipients);
        }

        private void SyncGUIFromMessageItem()
        {
            if (this.OutlookItem is MailItem)
            {
                MailItem myOutlookItem = this.OutlookItem as MailItem;
                fMSISDNEditBox.setEntryList(myOutlookItem.Recipients);
                tbMessage.Text = myOutlookItem.Body;
            }
        }

        private void SyncMessageItemFromGUI()
        {
            if (this.OutlookItem is MailItem)
            {
                MailItem myOutlookItem = this.OutlookItem as MailItem;
                myOutlookItem.Subject = getRessourceString("SubjectTemplate");
                syncRecipientsToMessageItem();
                myOutlookItem.Body = tbMessage.Text;
            }
        }

        public bool refreshInfoMarker()
        {
            if (InvokeRequired)
            {
                return (bool)this.Invoke((Func<bool>)delegate { return refreshInfoMarker(); });
            }
            else
            {
                if ((paInitWait.Visible) && (Globals.PrireFen.Initialized))
                {
                    SyncGUIFromMessageItem();
                    paInitWait.Visible = false;
                }

                paLicenceWarning.Visible = (!Globals.PrireFen.isLicenceValid) && (Globals.PrireFen.Initialized);
                if (paLicenceWarning.Visible)
                {
                    if (Globals.PrireFen.isLicenceRefeshActive)
                    {
                        laLicenceWarning.Text = getRessourceString("LicenceRefreshTriggered");
                        btnRefreshLicence.Visible = false;
                    }
                    else
                    {
                        laLicenceWarning.Text = getRessourceString("LicenceOutdated");
                        btnRefreshLicence.Visible = true;
                    }
                }
                paBody.Enabled = !Globals.PrireFen.isLicenceSuspend;

                paUpdateInfo.Visible = Globals.PrireFen.isUpdateAvailable;

                if ((Globals.PrireFen.AccInfoPrepaidEnabled) && (Globals.PrireFen.EnablePrepaidInfo)) TimerRefreshAccountInfo = new System.Threading.Timer(cbTimerRefreshAccountInfo, null, 500, System.Threading.Timeout.Infinite);
                
                return true;
            }
        }

        public void showLicenceMessage(Int32 StateCode, String StateMessage)
        {
            switch (StateCode)
            {
                case 0:
                    FormMessageBox.Show(getRessourceString("MsgLicenceRequestResultOK"),
                                               getRessourceString("HdrLicenceRequestResult"), MessageBoxButtons.OK, MessageBoxIcon.Information, false, false);
                    break;
                case 1:
                    FormMessageBox.Show(getRessourceString("MsgLicenceRequestResultUninitialized"),
                                               getRessourceString("HdrLicenceRequestResult"), MessageBoxButtons.OK, MessageBoxIcon.Warning, false, false);
                    break;
                case 2:
                    FormMessageBox.Show(getRessourceString("MsgLicenceRequestResultRejected"),
                                               getRessourceString("HdrLicenceRequestResult"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                    break;
                case 3:
                    FormMessageBox.Show(PrireFen.Format(getRessourceString("MsgLicenceRequestResultServerError"), "https://licence.sms-service.example", StateMessage),
                                               getRessourceString("HdrLicenceRequestResult"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                    break;
                case 4:
                    FormMessageBox.Show(PrireFen.Format(getRessourceString("MsgLicenceRequestResultInternalError"), StateMessage),
                                               getRessourceString("HdrLicenceRequestResult"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                    break;
                default:
                    FormMessageBox.Show(PrireFen.Format(getRessourceString("MsgLicenceRequestResultUnknownError"), StateMessage),
                                               getRessourceString("HdrLicenceRequestResult"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                    break;
            }
        }

        private void refreshMsgErrorMarker(String aMessageStr)
        {
            SMSData mySMSData = new SMSData(aMessageStr);

            fMessageError = "";
            if (mySMSData.InvalideCharCount > 0)
            {
                fMessageError += PrireFen.Format(getRessourceString("MsgInvalidCharsFound"), mySMSData.InvalideChars);
            }

            if (mySMSData.SMSPartCount > fMaxConcatMessageCount)
            {
                fMessageError += PrireFen.Format(getRessourceString("MsgMaxPartCountExceeded"), fMaxConcatMessageCount.ToString()) ;
            }

            refreshErrorMarker();

            laSMSCounter.Text = PrireFen.Format(getRessourceString("InfoSMSParts"), mySMSData.CharsLeft.ToString(), mySMSData.SMSPartCount.ToString());
        }

        private void refreshErrorMarker()
        {
            if ((fMessageError != "") || (fRecipientError != "") || (fSourceIdError != ""))
            {
                laErrorMarker.Text = "";
                if (fRecipientError != "")
                {
                    if (laErrorMarker.Text != "") laErrorMarker.Text += System.Environment.NewLine;
                    laErrorMarker.Text +=  "- " + fRecipientError;
                }

                if (fSourceIdError != "")
                {
                    if (laErrorMarker.Text != "") laErrorMarker.Text += System.Environment.NewLine;
                    laErrorMarker.Text += "- " + fSourceIdError;
                }

                if (fMessageError != "")
                {
                    if (laErrorMarker.Text != "") laErrorMarker.Text += System.Environment.NewLine;
                    laErrorMarker.Text += "- " + fMessageError;
                }

                pBErrorMarker.Visible = true;
                laErrorMarker.Visible = true;
            }
            else
            {
                pBErrorMarker.Visible = false;
                laErrorMarker.Visible = false;
            }

            refreshHeaderGUI();
        }

        private void refreshHeaderGUI()
        {
            Int32 MyTopOffset = 5;

            // recipients editor

            fMSISDNEditBox.Height = Math.Max(21, Math.Min(BuSendSMS.Height, (fMSISDNEditBox.GetLineFromCharIndex(fMSISDNEditBox.Text.Length) + 1) * fMSISDNEditBox.Font.Height + 8));
            MyTopOffset += fMSISDNEditBox.Height + 4;


            // source id editor
            if (tbSourceID.Visible)
            {
                laSourceID.Top = MyTopOffset + 4;
                tbSourceID.Top = MyTopOffset;
                MyTopOffset = MyTopOffset + tbSourceID.Height + 4;
            }

            // deliver on date time picker
            if (dtpDeliverOnDate.Visible)
            {
                laDeliverOnDateTime.Top = MyTopOffset + 4;
                dtpDeliverOnDate.Top = MyTopOffset;
                dtpDeliverOnTime.Top = MyTopOffset;
                MyTopOffset = MyTopOffset + dtpDeliverOnDate.Height + 4;
            }

            if (laErrorMarker.Visible)
            {
                laErrorMarker.Top = MyTopOffset;
                pBErrorMarker.Top = MyTopOffset;
                MyTopOffset = MyTopOffset + laErrorMarker.Height + 4;
            }

            if (paSendProgress.Visible)
            {
                paSendProgress.Location = new Point((this.ClientSize.Width - paSendProgress.Width) / 2, (this.ClientSize.Height - paSendProgress.Height) / 2);
            }
        }

        public void HandleResolveFailedEvent(object sender, ResolveFailedEventArgs e)
        {
            FormMessageBox.Show(string.Format(getRessourceString("MsgResolveNameError"), e.Name), getRessourceString("HdrErrorBox"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
        }

        private void BuSendSMS_Click(object sender, System.EventArgs e)
        {
            SyncMessageItemFromGUI();
            startSendSMS();
        }

        private void BuShowNamesDlg_Click(object sender, System.EventArgs e)
        {
            OpenSelectDlg();
        }

        private void btnRefreshLicence_Click(object sender, EventArgs e)
        {
            Globals.PrireFen.refreshMPLicence(0, this);
        }

        private void tbMessage_TextChanged(object sender, EventArgs e)
        {
            refreshMsgErrorMarker(tbMessage.Text);
            MailItem MyOutlookItem = this.OutlookItem as MailItem;
            if (MyOutlookItem.Body != tbMessage.Text) MyOutlookItem.Body = tbMessage.Text;
        }

        private void tbSourceID_TextChanged(object sender, EventArgs e)
        {
            fSourceIdError = "";
            Globals.PrireFen.checkSourceID(tbSourceID.Text, out fSourceIdError);
            refreshErrorMarker();
        }

        

        private void onSelectionChanged(object sender, EventArgs e)
        {
            Globals.PrireFen.Ribbon.Invalidate();
        }

        private void onReceiverTextChanged(object sender, EventArgs e)
        {
            syncRecipientsToMessageItem();
            refreshHeaderGUI();
        }

        public void ToggleSourceEdit()
        {
            SourceEditVisible = !SourceEditVisible;
        }

        public void ToggleDeliverOn()
        {
            DeliverOnVisible = !DeliverOnVisible;
        }

        private void startSendSMS()
        {
            fWorkerResult = false;
            fSendData_SourceID = Globals.PrireFen.Source;
            if (tbSourceID.Visible) fSendData_SourceID = tbSourceID.Text;
            fSendData_MessageStr = tbMessage.Text;
            fSendData_EntryList = fMSISDNEditBox.getEntryList(true);

            fSendData_DeliverOn = DateTime.Now;
            if (DeliverOnVisible) fSendData_DeliverOn = dtpDeliverOnDate.Value.Date.AddTicks(dtpDeliverOnTime.Value.TimeOfDay.Ticks);
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            backgroundWorkerSendSMS.RunWorkerAsync();
        }

        private void backgroundWorkerSendSMS_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

            // set pregress bar visible if hidden
            if (!paSendProgress.Visible)
            {
                paBody.Enabled = false;
                paSendProgress.Location = new Point((this.ClientSize.Width - paSendProgress.Width) / 2, (this.ClientSize.Height - paSendProgress.Height) / 2);
                progressBarSendSMS.Minimum = 0;
                progressBarSendSMS.Value = 0;
                progressBarSendSMS.Maximum = 100;
                progressBarSendSMS.Style = ProgressBarStyle.Marquee;
                paSendProgress.Visible = true;
            }

            // is state to stutus bar text
            if (!String.IsNullOrEmpty(e.UserState.ToString())) laSendSMS.Text = getRessourceString(e.UserState.ToString());

            // if percentage is defined : set to progress bar
            if (e.ProgressPercentage > 0)
            {
                if (progressBarSendSMS.Style == ProgressBarStyle.Marquee) progressBarSendSMS.Style = ProgressBarStyle.Continuous;
                progressBarSendSMS.Value = e.ProgressPercentage;
            }
        }

        private void backgroundWorkerSendSMS_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // hide progress bar (send smss finished)
            paSendProgress.Visible = false;
            paBody.Enabled = true;
            if (fWorkerResult)
            {
                // close and save outlook component after send was finished
                try
                {
                    ((Outlook._MailItem)this.OutlookItem).Close(OlInspectorClose.olDiscard);
                    if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> save message : close inspector finished ( ((Outlook._MailItem)MailItem).Close(Outlook.OlInspectorClose.olDiscard) )");
                }
                catch (System.Exception)
                {
                    /* nothing : try catch because maybe ther is no outlook message active */
                }

                // show error message if send was failed
                try
                {
                    if (fErrorOccured)
                    {
                        FormMessageBox.Show(getRessourceString("MsgSendSMSErrorOccured"), getRessourceString("HdrSendSMSErrorOccured"), MessageBoxButtons.OK, MessageBoxIcon.Warning, false, false);
                        if (fUsedOutlookItem != null) fUsedOutlookItem.Display(System.Type.Missing);
                    }
                }
                catch (System.Exception)
                {
                    /* nothing : try/catch throwed if there outlook component does not refocus*/
                }
            }
        }

        private bool toolCheckLicence()
        {
            if (Globals.PrireFen.isLicenceSuspend)
            {
                if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> MP licence suspended : cancel operation");
                FormMessageBox.Show(getRessourceString("ErrorLicenceInvalid"), getRessourceString("HdrErrorBox"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                return false;
            }
            else return true;
        }

        private bool toolCheckSourceID()
        {
            String SourceIdError = "";
            if (!Globals.PrireFen.checkSourceID(fSendData_SourceID, out SourceIdError))
            {
                if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> validate source-id failed : cancel operation");
                FormMessageBox.Show(SourceIdError, getRessourceString("HdrErrorBox"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                return false;
            }
            else return true;
        }

        private bool toolCheckMessage()
        {
            fSendData_SMSPartCount = 1;
            fSendData_MessageStr = fSendData_MessageStr.Trim();
            if (String.IsNullOrEmpty(fSendData_MessageStr))
            {
                if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> validate message failed (empty) : cancel operation");
                FormMessageBox.Show(getRessourceString("MsgErrorEmptyMessage"), getRessourceString("HdrErrorBox"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                return false;
            }

            SMSData MySmsData = new SMSData(fSendData_MessageStr);

            if (MySmsData.InvalideCharCount > 0)
            {
                if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> validate message failed (invalid signs) : cancel operation");
                FormMessageBox.Show(string.Format(getRessourceString("MsgInvalidCharsFound"), MySmsData.InvalideChars), getRessourceString("HdrErrorBox"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                return false;
            }

            if (MySmsData.SMSPartCount > fMaxConcatMessageCount)
            {
                if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> validate message failed (part count) : cancel operation");
                FormMessageBox.Show(string.Format(getRessourceString("MsgMaxPartCountExceeded"), fMaxConcatMessageCount), getRessourceString("HdrErrorBox"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                return false;
            }

            fSendData_SMSPartCount = MySmsData.SMSPartCount;
            return true;
        }

        private bool toolEnumRecipientList(out System.Collections.Generic.List<SMSTragetItem> TargetItemList, out System.Collections.Generic.List<String> RecipientList, out System.Collections.Generic.List<String> MultiEntryList)
        {
            RecipientList = new System.Collections.Generic.List<string>();
            MultiEntryList = new System.Collections.Generic.List<string>();
            TargetItemList = new System.Collections.Generic.List<SMSTragetItem>();

            String MyResolveOutString;
            object MyResolveOutObj;
            String MyMemberResolveOutString;
            object MyMemberResolveOutObj;
            Int32 myReceiverType;

            System.Collections.Generic.List<String> MyInvalidMSISDNList = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<SMSTragetItem> MyReceiversToCheck = new System.Collections.Generic.List<SMSTragetItem>();

            foreach (String MyRecipientEntry in fSendData_EntryList)
            {
                MyReceiversToCheck.Clear();
                MyInvalidMSISDNList.Clear();
                myReceiverType = 0;
                if (Globals.PrireFen.resolveNameStr(MyRecipientEntry, out MyResolveOutString, out MyResolveOutObj))
                {
                    // resolved a contact
                    if (MyResolveOutObj is Outlook.ContactItem)
                    {
                        myReceiverType = 1;
                        RecipientList.Add((MyResolveOutObj as Outlook.ContactItem).Email1Address);
                        MyReceiversToCheck.Add(new SMSTragetItem((MyResolveOutObj as Outlook.ContactItem).MobileTelephoneNumber, MyResolveOutString, MyRecipientEntry));
                    }

                    // resolved a user of the global address list
                    if (MyResolveOutObj is Outlook.ExchangeUser)
                    {
                        myReceiverType = 1;
                        RecipientList.Add((MyResolveOutObj as Outlook.ExchangeUser).PrimarySmtpAddress);
                        MyReceiversToCheck.Add(new SMSTragetItem((MyResolveOutObj as Outlook.ExchangeUser).MobileTelephoneNumber, MyResolveOutString, MyRecipientEntry));
                    }

                    // resolved a group (the display name is the group's Subject or Name)
                    if ((MyResolveOutObj is Outlook.DistListItem) || (MyResolveOutObj is Outlook.ExchangeDistributionList))
                    {
                        myReceiverType = 2;
                        RecipientList.Add(MyResolveOutString);
                        System.Collections.Generic.List<String> MemberList = Globals.PrireFen.getMemberList(MyResolveOutString, true);
                        foreach (String MyMemberEntry in MemberList)
                        {
                            if (Globals.PrireFen.resolveNameStr(MyMemberEntry, out MyMemberResolveOutString, out MyMemberResolveOutObj))
                            {
                                if (MyMemberResolveOutObj is Outlook.ContactItem)
                                {
                                    MyReceiversToCheck.Add(new SMSTragetItem((MyMemberResolveOutObj as Outlook.ContactItem).MobileTelephoneNumber, MyResolveOutString, MyMemberResolveOutString));
                                }
                                else
                                {
                                    // a user of the global address list has its own mobile number; anything else (a nested group) is checked as the entry it is
                                    MyReceiversToCheck.Add(new SMSTragetItem(MyMemberResolveOutObj is Outlook.ExchangeUser ? (MyMemberResolveOutObj as Outlook.ExchangeUser).MobileTelephoneNumber : MyMemberEntry, MyResolveOutString, MyMemberResolveOutString));
                                }
                            }
                            else
                            {
                                // not resolved: a contact without a mobile number gives an empty one, an unknown entry (e.g. a number) is checked as it is
                                MyReceiversToCheck.Add(new SMSTragetItem(MyMemberResolveOutObj is Outlook.ContactItem ? (MyMemberResolveOutObj as Outlook.ContactItem).MobileTelephoneNumber : MyMemberEntry, MyResolveOutString, MyMemberResolveOutString));
                            }
                        }
                    }
                }
                else
                {
                    RecipientList.Add(MyRecipientEntry);

                    // extract msisdn from entry string
                    int MyStart = MyRecipientEntry.IndexOf('(');
                    int MyEnd = MyRecipientEntry.IndexOf(')');
                    if ((MyStart != -1) && (MyEnd != -1)) MyReceiversToCheck.Add(new SMSTragetItem(MyRecipientEntry.Substring(MyStart, MyEnd - MyStart), MyRecipientEntry, MyRecipientEntry));
                    else MyReceiversToCheck.Add(new SMSTragetItem(MyRecipientEntry, MyRecipientEntry, MyRecipientEntry));
                }

                Boolean AllMsisdnChecked = true;
                foreach (SMSTragetItem MyReceiver in MyReceiversToCheck)
                {
                    String MyResolvedMSISDN;
                    if (!Globals.PrireFen.parseMSISDN(MyReceiver.MSISDN, out MyResolvedMSISDN))
                    {
                        AllMsisdnChecked = false;
                        if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> invalid MSISDN '" + MyReceiver.MSISDN + "' found (Source : '" + MyReceiver.SourceName + "')");
                        MyInvalidMSISDNList.Add(MyReceiver.MSISDN);
                    }
                    else
                    {
                        MyReceiver.MSISDN = MyResolvedMSISDN; // vor dem Vergleich bereinigen : sonst wird dieselbe, anders geschriebene Nummer mehrfach gesendet
                        if (!TargetItemList.Contains(MyReceiver))
                        {
                            TargetItemList.Add(MyReceiver);
                        }
                        else if (!MultiEntryList.Contains(MyRecipientEntry)) MultiEntryList.Add(MyRecipientEntry);
                    }
                }
                
                // error - stop operation
                if (!AllMsisdnChecked)
                {
                    if (myReceiverType == 0)
                    {
                        FormMessageBox.Show(getRessourceString("MsgInputInvalidMSISDN"), getRessourceString("HdrCheckNames"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                        if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> invalid MSISDN '" + MyRecipientEntry + "' -> cancel operation");
                        return false;
                    }
                    else if (myReceiverType == 1)
                    {
                        FormMessageBox.Show(PrireFen.Format(getRessourceString("MsgContactInvalidMSISDN"), MyRecipientEntry), getRessourceString("HdrCheckNames"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                        if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> invalid contact '" + MyRecipientEntry + "' -> cancel operation");
                        return false;
                    }
                    else if (myReceiverType == 2)
                    {
                        if (FormMessageBox.Show(PrireFen.Format(getRessourceString("MsgGroupContainsInvalidReceiver"), MyRecipientEntry, String.Join(", ", MyInvalidMSISDNList.ToArray())), getRessourceString("HdrCheckNames"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, false, false) == DialogResult.No)
                        {
                            if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> invalid receiver in group '" + MyRecipientEntry + "' -> cancel operation");
                            return false;
                        }
                    }
                }
            }

            if (TargetItemList.Count == 0)
            {
                if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("send sms -> empty ReceiverList -> cancel operation");
                FormMessageBox.Show(getRessourceString("MsgEmptyReceiverList"), getRessourceString("HdrCheckNames"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                return false;
            }

            return true;
        }

        public bool loadStrings()
        {
            if (InvokeRequired)
            {
                return (bool)this.Invoke((Func<bool>)delegate { return loadStrings(); });
            }
            else
            {
                laLicenceWarning.Text = getRessourceString("LicenceOutdated");
                btnRefreshLicence.Text = getRessourceString("BtnLicenceRefreshCaption");

                laUpdateInfo.Text = getRessourceString("UpdateAvailable");
                btnDownloadUpdate.Text = getRessourceString("BtnDownloadUpdateCaption");

                BuSendSMS.Text = getRessourceString("BuSendCaption");
                BuShowNamesDlg.Text = getRessourceString("BuShowNamesDlgCaption");
                laSourceID.Text = getRessourceString("LaSourceIDCaption");
                laDeliverOnDateTime.Text = getRessourceString("LaSentOnDateTimeCaption");

                refreshMsgErrorMarker(tbMessage.Text);

                return true;
            }
        }

        private String getRessourceString(String aStrID)
        {
            return Globals.PrireFen.readRessourceString("FormSMSComposer_" + aStrID);
        }

        public Int32 MaxConcatMessageCount
        {
            get
            {
                return fMaxConcatMessageCount;
            }
            set
            {
                fMaxConcatMessageCount = Math.Min(Globals.PrireFen.UserMaxConcatMessageCount, Math.Max(1, value));
                refreshMsgErrorMarker(tbMessage.Text);
            }
        }

        public Boolean CopyClipboardMode
        {
            get
            {
                if (tbMessage.Focused) return (tbMessage.SelectedText != String.Empty);
                else if (fMSISDNEditBox.Focused) return (fMSISDNEditBox.SelectedText != String.Empty);
                else if (tbSourceID.Focused) return (tbSourceID.SelectedText != String.Empty);
                else return false;
            }
        }

        public Boolean SourceEditVisible
        {
            get
            {
                return tbSourceID.Visible;
            }
            set
            {
                if (value)
                {
                    Globals.PrireFen.checkSourceID(tbSourceID.Text, out fSourceIdError);
                    refreshErrorMarker();
                    tbSourceID.Visible = true;
                    laSourceID.Visible = true;
                    refreshHeaderGUI();
                }
                else
                {
                    fSourceIdError = ""; // always reset : silent clear errror maker
                    refreshErrorMarker();
                    tbSourceID.Visible = false;
                    laSourceID.Visible = false;
                    refreshHeaderGUI();
                }
            }
        }

        public Boolean DeliverOnVisible
        {
            get
            {
                return dtpDeliverOnDate.Visible;
            }
            set
            {
                if (value)
                {
                    laDeliverOnDateTime.Visible = true;
                    dtpDeliverOnDate.Visible = true;
                    dtpDeliverOnTime.Visible = true;
                    refreshHeaderGUI();
                }
                else
                {
                    laDeliverOnDateTime.Visible = false;
                    dtpDeliverOnDate.Visible = false;
                    dtpDeliverOnTime.Visible = false;
                    refreshHeaderGUI();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRegionSMSComposer));
            this.paLicenceWarning = new System.Windows.Forms.Panel();
            this.btnRefreshLicence = new System.Windows.Forms.Button();
            this.laLicenceWarning = new System.Windows.Forms.Label();
            this.pBWarning = new System.Windows.Forms.PictureBox();
            this.pBUpdateInfo = new System.Windows.Forms.PictureBox();
            this.laUpdateInfo = new System.Windows.Forms.Label();
            this.btnDownloadUpdate = new System.Windows.Forms.Button();
            this.paUpdateInfo = new System.Windows.Forms.Panel();
            this.paBody = new System.Windows.Forms.Panel();
            this.paEditor = new System.Windows.Forms.Panel();
            this.tbMessage = new System.Windows.Forms.RichTextBox();
            this.laSMSCounter = new System.Windows.Forms.Label();
            this.paHeader = new System.Windows.Forms.Panel();
            this.dtpDeliverOnTime = new System.Windows.Forms.DateTimePicker();
            this.laDeliverOnDateTime = new System.Windows.Forms.Label();
            this.dtpDeliverOnDate = new System.Windows.Forms.DateTimePicker();
            this.BuSendSMS = new System.Windows.Forms.Button();
            this.tbSourceID = new System.Windows.Forms.RichTextBox();
            this.pBErrorMarker = new System.Windows.Forms.PictureBox();
            this.BuShowNamesDlg = new System.Windows.Forms.Button();
            this.laErrorMarker = new System.Windows.Forms.Label();
            this.tbPlaceholderRecipients = new System.Windows.Forms.RichTextBox();
            this.laSourceID = new System.Windows.Forms.Label();
            this.paInitWait = new System.Windows.Forms.Panel();
            this.laInitWait = new System.Windows.Forms.Label();
            this.paSendProgress = new System.Windows.Forms.Panel();
            this.progressBarSendSMS = new System.Windows.Forms.ProgressBar();
            this.laSendSMS = new System.Windows.Forms.Label();
            this.backgroundWorkerSendSMS = new System.ComponentModel.BackgroundWorker();
            this.paLicenceWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBUpdateInfo)).BeginInit();
            this.paUpdateInfo.SuspendLayout();
            this.paBody.SuspendLayout();
            this.paEditor.SuspendLayout();
            this.paHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBErrorMarker)).BeginInit();
            this.paInitWait.SuspendLayout();
            this.paSendProgress.SuspendLayout();
            this.SuspendLayout();
            // paLicenceWarning
            this.paLicenceWarning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.paLicenceWarning.Controls.Add(this.btnRefreshLicence);
            this.paLicenceWarning.Controls.Add(this.laLicenceWarning);
            this.paLicenceWarning.Controls.Add(this.pBWarning);
            this.paLicenceWarning.Dock = System.Windows.Forms.DockStyle.Top;
            this.paLicenceWarning.Location = new System.Drawing.Point(0, 0);
            this.paLicenceWarning.Name = "paLicenceWarning";
            this.paLicenceWarning.Size = new System.Drawing.Size(601, 42);
            this.paLicenceWarning.TabIndex = 35;
            // btnRefreshLicence
            this.btnRefreshLicence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshLicence.Location = new System.Drawing.Point(471, 10);
            this.btnRefreshLicence.Name = "btnRefreshLicence";
            this.btnRefreshLicence.Size = new System.Drawing.Size(123, 23);
            this.btnRefreshLicence.TabIndex = 39;
            this.btnRefreshLicence.Text = "Lizenz jetzt erneuern";
            this.btnRefreshLicence.UseVisualStyleBackColor = true;
            this.btnRefreshLicence.Click += new System.EventHandler(this.btnRefreshLicence_Click);
            // laLicenceWarning
            this.laLicenceWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laLicenceWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laLicenceWarning.ForeColor = System.Drawing.Color.Red;
            this.laLicenceWarning.Location = new System.Drawing.Point(42, 6);
            this.laLicenceWarning.Name = "laLicenceWarning";
            this.laLicenceWarning.Size = new System.Drawing.Size(423, 30);
            this.laLicenceWarning.TabIndex = 38;
            this.laLicenceWarning.Text = "Ihre Lizenz konnte nicht erneuert werden. ";
            this.laLicenceWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // pBWarning
            this.pBWarning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.pBWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pBWarning.Image = ((System.Drawing.Image)(resources.GetObject("pBWarning.Image")));
            this.pBWarning.Location = new System.Drawing.Point(6, 6);
            this.pBWarning.Name = "pBWarning";
            this.pBWarning.Size = new System.Drawing.Size(30, 30);
            this.pBWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pBWarning.TabIndex = 37;
            this.pBWarning.TabStop = false;
            // pBUpdateInfo
            this.pBUpdateInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.pBUpdateInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pBUpdateInfo.Image = ((System.Drawing.Image)(resources.GetObject("pBUpdateInfo.Image")));
            this.pBUpdateInfo.Location = new System.Drawing.Point(6, 6);
            this.pBUpdateInfo.Name = "pBUpdateInfo";
            this.pBUpdateInfo.Size = new System.Drawing.Size(30, 30);
            this.pBUpdateInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pBUpdateInfo.TabIndex = 37;
            this.pBUpdateInfo.TabStop = false;
            // laUpdateInfo
            this.laUpdateInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laUpdateInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laUpdateInfo.ForeColor = System.Drawing.Color.Black;
            this.laUpdateInfo.Location = new System.Drawing.Point(42, 6);
            this.laUpdateInfo.Name = "laUpdateInfo";
            this.laUpdateInfo.Size = new System.Drawing.Size(385, 30);
            this.laUpdateInfo.TabIndex = 38;
            this.laUpdateInfo.Text = "Es steht eine neuere Version zur Verfügung.";
            this.laUpdateInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // btnDownloadUpdate
            this.btnDownloadUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDownloadUpdate.Location = new System.Drawing.Point(433, 10);
            this.btnDownloadUpdate.Name = "btnDownloadUpdate";
            this.btnDownloadUpdate.Size = new System.Drawing.Size(161, 23);
            this.btnDownloadUpdate.TabIndex = 39;
            this.btnDownloadUpdate.Text = "Update jetzt herunterladen";
            this.btnDownloadUpdate.UseVisualStyleBackColor = true;
            // paUpdateInfo
            this.paUpdateInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.paUpdateInfo.Controls.Add(this.btnDownloadUpdate);
            this.paUpdateInfo.Controls.Add(this.laUpdateInfo);
            this.paUpdateInfo.Controls.Add(this.pBUpdateInfo);
            this.paUpdateInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.paUpdateInfo.Location = new System.Drawing.Point(0, 42);
            this.paUpdateInfo.Name = "paUpdateInfo";
            this.paUpdateInfo.Size = new System.Drawing.Size(601, 42);
            this.paUpdateInfo.TabIndex = 36;
            this.paUpdateInfo.Visible = false;
            // paBody
            this.paBody.Controls.Add(this.paEditor);
            this.paBody.Controls.Add(this.paHeader);
            this.paBody.Dock = System.Windows.Forms.DockStyle.Top;
            this.paBody.Location = new System.Drawing.Point(0, 84);
            this.paBody.Name = "paBody";
            this.paBody.Size = new System.Drawing.Size(601, 236);
            this.paBody.TabIndex = 37;
            // paEditor
            this.paEditor.Controls.Add(this.tbMessage);
            this.paEditor.Controls.Add(this.laSMSCounter);
            this.paEditor.Location = new System.Drawing.Point(25, 109);
            this.paEditor.Name = "paEditor";
            this.paEditor.Size = new System.Drawing.Size(530, 116);
            this.paEditor.TabIndex = 44;
            // tbMessage
            this.tbMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMessage.Location = new System.Drawing.Point(14, 5);
            this.tbMessage.Name = "tbMessage";
            this.tbMessage.Size = new System.Drawing.Size(502, 83);
            this.tbMessage.TabIndex = 42;
            this.tbMessage.Text = "";
            this.tbMessage.SelectionChanged += new System.EventHandler(this.onSelectionChanged);
            this.tbMessage.TextChanged += new System.EventHandler(this.tbMessage_TextChanged);
            // laSMSCounter
            this.laSMSCounter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laSMSCounter.Location = new System.Drawing.Point(11, 93);
            this.laSMSCounter.Name = "laSMSCounter";
            this.laSMSCounter.Size = new System.Drawing.Size(505, 18);
            this.laSMSCounter.TabIndex = 41;
            this.laSMSCounter.Text = "SMS 1 Zeichen 124";
            this.laSMSCounter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // paHeader
            this.paHeader.AutoSize = true;
            this.paHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.paHeader.Controls.Add(this.dtpDeliverOnTime);
            this.paHeader.Controls.Add(this.laDeliverOnDateTime);
            this.paHeader.Controls.Add(this.dtpDeliverOnDate);
            this.paHeader.Controls.Add(this.BuSendSMS);
            this.paHeader.Controls.Add(this.tbSourceID);
            this.paHeader.Controls.Add(this.pBErrorMarker);
            this.paHeader.Controls.Add(this.BuShowNamesDlg);
            this.paHeader.Controls.Add(this.laErrorMarker);
            this.paHeader.Controls.Add(this.tbPlaceholderRecipients);
            this.paHeader.Controls.Add(this.laSourceID);
            this.paHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.paHeader.Location = new System.Drawing.Point(0, 0);
            this.paHeader.Name = "paHeader";
            this.paHeader.Size = new System.Drawing.Size(601, 103);
            this.paHeader.TabIndex = 43;
            // dtpDeliverOnTime
            this.dtpDeliverOnTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpDeliverOnTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpDeliverOnTime.Location = new System.Drawing.Point(471, 56);
            this.dtpDeliverOnTime.Name = "dtpDeliverOnTime";
            this.dtpDeliverOnTime.ShowUpDown = true;
            this.dtpDeliverOnTime.Size = new System.Drawing.Size(116, 20);
            this.dtpDeliverOnTime.TabIndex = 45;
            // laDeliverOnDateTime
            this.laDeliverOnDateTime.AutoSize = true;
            this.laDeliverOnDateTime.Location = new System.Drawing.Point(75, 60);
            this.laDeliverOnDateTime.Name = "laDeliverOnDateTime";
            this.laDeliverOnDateTime.Size = new System.Drawing.Size(54, 13);
            this.laDeliverOnDateTime.TabIndex = 44;
            this.laDeliverOnDateTime.Text = "Zustellzeit";
            // dtpDeliverOnDate
            this.dtpDeliverOnDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpDeliverOnDate.CustomFormat = "";
            this.dtpDeliverOnDate.Location = new System.Drawing.Point(133, 57);
            this.dtpDeliverOnDate.MinimumSize = new System.Drawing.Size(230, 4);
            this.dtpDeliverOnDate.Name = "dtpDeliverOnDate";
            this.dtpDeliverOnDate.Size = new System.Drawing.Size(332, 20);
            this.dtpDeliverOnDate.TabIndex = 43;
            // BuSendSMS
            this.BuSendSMS.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.BuSendSMS.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.BuSendSMS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BuSendSMS.Image = ((System.Drawing.Image)(resources.GetObject("BuSendSMS.Image")));
            this.BuSendSMS.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BuSendSMS.Location = new System.Drawing.Point(14, 5);
            this.BuSendSMS.Name = "BuSendSMS";
            this.BuSendSMS.Size = new System.Drawing.Size(55, 71);
            this.BuSendSMS.TabIndex = 35;
            this.BuSendSMS.Text = "Senden";
            this.BuSendSMS.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BuSendSMS.UseVisualStyleBackColor = true;
            this.BuSendSMS.Click += new System.EventHandler(this.BuSendSMS_Click);
            // tbSourceID
            this.tbSourceID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSourceID.Location = new System.Drawing.Point(133, 30);
            this.tbSourceID.Multiline = false;
            this.tbSourceID.Name = "tbSourceID";
            this.tbSourceID.Size = new System.Drawing.Size(454, 21);
            this.tbSourceID.TabIndex = 41;
            this.tbSourceID.Text = "";
            this.tbSourceID.SelectionChanged += new System.EventHandler(this.onSelectionChanged);
            this.tbSourceID.TextChanged += new System.EventHandler(this.tbSourceID_TextChanged);
            // pBErrorMarker
            this.pBErrorMarker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pBErrorMarker.Image = ((System.Drawing.Image)(resources.GetObject("pBErrorMarker.Image")));
            this.pBErrorMarker.Location = new System.Drawing.Point(78, 80);
            this.pBErrorMarker.Name = "pBErrorMarker";
            this.pBErrorMarker.Size = new System.Drawing.Size(20, 20);
            this.pBErrorMarker.TabIndex = 37;
            this.pBErrorMarker.TabStop = false;
            this.pBErrorMarker.Visible = false;
            // BuShowNamesDlg
            this.BuShowNamesDlg.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.BuShowNamesDlg.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.BuShowNamesDlg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BuShowNamesDlg.Location = new System.Drawing.Point(75, 5);
            this.BuShowNamesDlg.Name = "BuShowNamesDlg";
            this.BuShowNamesDlg.Size = new System.Drawing.Size(52, 23);
            this.BuShowNamesDlg.TabIndex = 35;
            this.BuShowNamesDlg.Text = "An...";
            this.BuShowNamesDlg.UseVisualStyleBackColor = true;
            this.BuShowNamesDlg.Click += new System.EventHandler(this.BuShowNamesDlg_Click);
            // laErrorMarker
            this.laErrorMarker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laErrorMarker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laErrorMarker.ForeColor = System.Drawing.Color.Red;
            this.laErrorMarker.Location = new System.Drawing.Point(130, 80);
            this.laErrorMarker.MinimumSize = new System.Drawing.Size(0, 20);
            this.laErrorMarker.Name = "laErrorMarker";
            this.laErrorMarker.Size = new System.Drawing.Size(457, 20);
            this.laErrorMarker.TabIndex = 38;
            this.laErrorMarker.Text = "- Fehler";
            this.laErrorMarker.Visible = false;
            // tbPlaceholderRecipients
            this.tbPlaceholderRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPlaceholderRecipients.DetectUrls = false;
            this.tbPlaceholderRecipients.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbPlaceholderRecipients.HideSelection = false;
            this.tbPlaceholderRecipients.Location = new System.Drawing.Point(133, 5);
            this.tbPlaceholderRecipients.Name = "tbPlaceholderRecipients";
            this.tbPlaceholderRecipients.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.tbPlaceholderRecipients.ShortcutsEnabled = false;
            this.tbPlaceholderRecipients.Size = new System.Drawing.Size(454, 21);
            this.tbPlaceholderRecipients.TabIndex = 42;
            this.tbPlaceholderRecipients.Text = "";
            // laSourceID
            this.laSourceID.AutoSize = true;
            this.laSourceID.Location = new System.Drawing.Point(75, 33);
            this.laSourceID.Name = "laSourceID";
            this.laSourceID.Size = new System.Drawing.Size(52, 13);
            this.laSourceID.TabIndex = 39;
            this.laSourceID.Text = "Absender";
            // paInitWait
            this.paInitWait.Controls.Add(this.laInitWait);
            this.paInitWait.Location = new System.Drawing.Point(0, 332);
            this.paInitWait.Name = "paInitWait";
            this.paInitWait.Size = new System.Drawing.Size(601, 58);
            this.paInitWait.TabIndex = 43;
            this.paInitWait.Visible = false;
            // laInitWait
            this.laInitWait.BackColor = System.Drawing.SystemColors.Control;
            this.laInitWait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.laInitWait.Location = new System.Drawing.Point(0, 0);
            this.laInitWait.Name = "laInitWait";
            this.laInitWait.Size = new System.Drawing.Size(601, 58);
            this.laInitWait.TabIndex = 0;
            this.laInitWait.Text = "WaitForInitMsg";
            this.laInitWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // paSendProgress
            this.paSendProgress.Controls.Add(this.progressBarSendSMS);
            this.paSendProgress.Controls.Add(this.laSendSMS);
            this.paSendProgress.Location = new System.Drawing.Point(151, 396);
            this.paSendProgress.Name = "paSendProgress";
            this.paSendProgress.Size = new System.Drawing.Size(314, 86);
            this.paSendProgress.TabIndex = 44;
            this.paSendProgress.Visible = false;
            // progressBarSendSMS
            this.progressBarSendSMS.Location = new System.Drawing.Point(15, 54);
            this.progressBarSendSMS.Name = "progressBarSendSMS";
            this.progressBarSendSMS.Size = new System.Drawing.Size(283, 14);
            this.progressBarSendSMS.Step = 1;
            this.progressBarSendSMS.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarSendSMS.TabIndex = 1;
            // laSendSMS
            this.laSendSMS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laSendSMS.Location = new System.Drawing.Point(12, 28);
            this.laSendSMS.Name = "laSendSMS";
            this.laSendSMS.Size = new System.Drawing.Size(286, 13);
            this.laSendSMS.TabIndex = 0;
            this.laSendSMS.Text = "SMS werden versendet";
            this.laSendSMS.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // backgroundWorkerSendSMS
            this.backgroundWorkerSendSMS.WorkerReportsProgress = true;
            this.backgroundWorkerSendSMS.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSendSMS_DoWork);
            this.backgroundWorkerSendSMS.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerSendSMS_ProgressChanged);
            this.backgroundWorkerSendSMS.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSendSMS_RunWorkerCompleted);
            // FormRegionSMSComposer
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.Controls.Add(this.paSendProgress);
            this.Controls.Add(this.paInitWait);
            this.Controls.Add(this.paBody);
            this.Controls.Add(this.paUpdateInfo);
            this.Controls.Add(this.paLicenceWarning);
            this.DoubleBuffered = true;
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.Name = "FormRegionSMSComposer";
            this.Size = new System.Drawing.Size(601, 500);
            this.FormRegionShowing += new System.EventHandler(this.frmSMSComposer_FormRegionShowing);
            this.FormRegionClosed += new System.EventHandler(this.frmSMSComposer_FormRegionClosed);
            this.Load += new System.EventHandler(this.FormRegionSMSComposer_Load);
            this.Resize += new System.EventHandler(this.FormRegionSMSComposer_Resize);
            this.paLicenceWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pBWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBUpdateInfo)).EndInit();
            this.paUpdateInfo.ResumeLayout(false);
            this.paBody.ResumeLayout(false);
            this.paBody.PerformLayout();
            this.paEditor.ResumeLayout(false);
            this.paHeader.ResumeLayout(false);
            this.paHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBErrorMarker)).EndInit();
            this.paInitWait.ResumeLayout(false);
            this.paSendProgress.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private static void InitializeManifest(Microsoft.Office.Tools.Outlook.FormRegionManifest manifest, Microsoft.Office.Tools.Outlook.Factory factory)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRegionSMSComposer));
            manifest.Contact = "SMS verfassen";
            manifest.ExactMessageClass = true;
            manifest.FormRegionName = "Form SMS";
            manifest.FormRegionType = Microsoft.Office.Tools.Outlook.FormRegionType.Replacement;
            manifest.Icons.Window = ((System.Drawing.Icon)(resources.GetObject("FormRegionSMSComposer.Manifest.Icons.Window")));
            manifest.ShowInspectorRead = false;
            manifest.ShowReadingPane = false;
            manifest.Title = "Neue SMS";
            manifest.Version = "1.0";
        }

        [Microsoft.Office.Tools.Outlook.FormRegionMessageClass("IPM.SMS")]
        [Microsoft.Office.Tools.Outlook.FormRegionName("PrireFen.FormRegionSMSComposer")]
        public partial class FormRegionSMSComposerFactory : Microsoft.Office.Tools.Outlook.IFormRegionFactory
        {
            private void FormSMSComposerFactory_FormRegionInitializing(object sender, Microsoft.Office.Tools.Outlook.FormRegionInitializingEventArgs e)
            {
            }

            public event Microsoft.Office.Tools.Outlook.FormRegionInitializingEventHandler FormRegionInitializing;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FormRegionSMSComposerFactory()
            {
                this._Manifest = Globals.Factory.CreateFormRegionManifest();
                FormRegionSMSComposer.InitializeManifest(this._Manifest, Globals.Factory);
                this.FormRegionInitializing += new Microsoft.Office.Tools.Outlook.FormRegionInitializingEventHandler(this.FormSMSComposerFactory_FormRegionInitializing);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Microsoft.Office.Tools.Outlook.FormRegionManifest Manifest
            {
                get
                {
                    return this._Manifest;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            Microsoft.Office.Tools.Outlook.IFormRegion Microsoft.Office.Tools.Outlook.IFormRegionFactory.CreateFormRegion(Microsoft.Office.Interop.Outlook.FormRegion formRegion)
            {
                FormRegionSMSComposer form = new FormRegionSMSComposer(formRegion);
                form.Factory = this;
                return form;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            byte[] Microsoft.Office.Tools.Outlook.IFormRegionFactory.GetFormRegionStorage(object outlookItem, Microsoft.Office.Interop.Outlook.OlFormRegionMode formRegionMode, Microsoft.Office.Interop.Outlook.OlFormRegionSize formRegionSize)
            {
                throw new System.NotSupportedException();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            bool Microsoft.Office.Tools.Outlook.IFormRegionFactory.IsDisplayedForItem(object outlookItem, Microsoft.Office.Interop.Outlook.OlFormRegionMode formRegionMode, Microsoft.Office.Interop.Outlook.OlFormRegionSize formRegionSize)
            {
                if (this.FormRegionInitializing != null)
                {
                    Microsoft.Office.Tools.Outlook.FormRegionInitializingEventArgs cancelArgs = Globals.Factory.CreateFormRegionInitializingEventArgs(outlookItem, formRegionMode, formRegionSize, false);
                    this.FormRegionInitializing(this, cancelArgs);
                    return !cancelArgs.Cancel;
                }
                else
                {
                    return true;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            Microsoft.Office.Tools.Outlook.FormRegionKindConstants Microsoft.Office.Tools.Outlook.IFormRegionFactory.Kind
            {
                get
                {
                    return Microsoft.Office.Tools.Outlook.FormRegionKindConstants.WindowsForms;
                }
            }
        }

        private System.Windows.Forms.Button BuSendSMS;
        private System.Windows.Forms.Panel paLicenceWarning;
        private System.Windows.Forms.PictureBox pBWarning;
        private System.Windows.Forms.Panel paUpdateInfo;
        private System.Windows.Forms.PictureBox pBUpdateInfo;
        private System.Windows.Forms.Button BuShowNamesDlg;
        private System.Windows.Forms.Label laSMSCounter;
        private System.Windows.Forms.PictureBox pBErrorMarker;
        private System.Windows.Forms.Label laErrorMarker;
        private System.Windows.Forms.Panel paInitWait;
        private System.Windows.Forms.Label laInitWait;
        private System.Windows.Forms.RichTextBox tbPlaceholderRecipients;
        private System.Windows.Forms.RichTextBox tbMessage;
        private System.Windows.Forms.RichTextBox tbSourceID;
        private System.Windows.Forms.Panel paBody;
        private System.Windows.Forms.Label laSourceID;
        private System.Windows.Forms.Panel paSendProgress;
        private System.Windows.Forms.ProgressBar progressBarSendSMS;
        private System.Windows.Forms.Label laSendSMS;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSendSMS;
        private System.Windows.Forms.Panel paEditor;
        private System.Windows.Forms.Label laLicenceWarning;
        private System.Windows.Forms.Label laUpdateInfo;
        private System.Windows.Forms.Panel paHeader;
        private System.Windows.Forms.DateTimePicker dtpDeliverOnDate;
        private System.Windows.Forms.DateTimePicker dtpDeliverOnTime;
        private System.Windows.Forms.Label laDeliverOnDateTime;
        private System.Windows.Forms.Button btnRefreshLicence;
        private System.Windows.Forms.Button btnDownloadUpdate;
    }
}
