namespace PrireFen
{
    partial class FormRegionSMSReadingPane : Microsoft.Office.Tools.Outlook.FormRegionBase
    {
        [Microsoft.Office.Tools.Outlook.FormRegionMessageClass("IPM.SMS")]
        [Microsoft.Office.Tools.Outlook.FormRegionName("PrireFen.FormRegionSMSReadingPane")]
        public partial class FormRegionSMSReadingPaneFactory : Microsoft.Office.Tools.Outlook.IFormRegionFactory
        {
            private void FormRegionSMSReadingPaneFactory_FormRegionInitializing(object sender, Microsoft.Office.Tools.Outlook.FormRegionInitializingEventArgs e)
            {
            }

            // Occurs before the form region is initialized.
            // To prevent the form region from appearing, set e.Cancel to true.
            // Use e.OutlookItem to get a reference to the current Outlook item.
            public event Microsoft.Office.Tools.Outlook.FormRegionInitializingEventHandler FormRegionInitializing;

            [System.Diagnostics.DebuggerNonUserCode()]
            public FormRegionSMSReadingPaneFactory()
            {
                this._Manifest = Globals.Factory.CreateFormRegionManifest();
                FormRegionSMSReadingPane.InitializeManifest(this._Manifest, Globals.Factory);
                this.FormRegionInitializing += new Microsoft.Office.Tools.Outlook.FormRegionInitializingEventHandler(this.FormRegionSMSReadingPaneFactory_FormRegionInitializing);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public Microsoft.Office.Tools.Outlook.FormRegionManifest Manifest
            {
                get
                {
                    return this._Manifest;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            Microsoft.Office.Tools.Outlook.IFormRegion Microsoft.Office.Tools.Outlook.IFormRegionFactory.CreateFormRegion(Microsoft.Office.Interop.Outlook.FormRegion formRegion)
            {
                FormRegionSMSReadingPane form = new FormRegionSMSReadingPane(formRegion);
                form.Factory = this;
                return form;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            byte[] Microsoft.Office.Tools.Outlook.IFormRegionFactory.GetFormRegionStorage(object outlookItem, Microsoft.Office.Interop.Outlook.OlFormRegionMode formRegionMode, Microsoft.Office.Interop.Outlook.OlFormRegionSize formRegionSize)
            {
                throw new System.NotSupportedException();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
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

            [System.Diagnostics.DebuggerNonUserCode()]
            Microsoft.Office.Tools.Outlook.FormRegionKindConstants Microsoft.Office.Tools.Outlook.IFormRegionFactory.Kind
            {
                get
                {
                    return Microsoft.Office.Tools.Outlook.FormRegionKindConstants.WindowsForms;
                }
            }
        }

        private void FormRegionSMSReadingPane_Load(object sender, System.EventArgs e)
        {
            if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("call FormRegionSMSReadingPane_Load()");
            fFromMSISDNEditBox = new MSISDNEditBox();
            paInfo.Controls.Add(fFromMSISDNEditBox);
            fFromMSISDNEditBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            fFromMSISDNEditBox.DetectUrls = false;
            fFromMSISDNEditBox.HideSelection = false;
            fFromMSISDNEditBox.Location = new System.Drawing.Point(0, 0);
            fFromMSISDNEditBox.Size = new System.Drawing.Size(paInfo.Size.Width, 21);
            fFromMSISDNEditBox.MinimumSize = fFromMSISDNEditBoxPlaceholder.MinimumSize;
            fFromMSISDNEditBox.Name = "mySourceLabelEditor";
            fFromMSISDNEditBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            fFromMSISDNEditBox.TabIndex = 42;
            fFromMSISDNEditBox.Text = "";
            fFromMSISDNEditBox.ReadOnly = true;
            fFromMSISDNEditBox.BackColor = this.BackColor;
            fFromMSISDNEditBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            fFromMSISDNEditBox.Font = new System.Drawing.Font(fFromMSISDNEditBox.Font.Name, fFromMSISDNEditBoxPlaceholder.Font.Size, fFromMSISDNEditBox.Font.Style, fFromMSISDNEditBox.Font.Unit);
            fFromMSISDNEditBox.TextChanged += onMSISDNLabelTextChanged;
            fFromMSISDNEditBoxPlaceholder.Visible = false;

            fToMSISDNEditBox = new MSISDNEditBox();
            paSendInfo.Controls.Add(fToMSISDNEditBox);
            fToMSISDNEditBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            fToMSISDNEditBox.DetectUrls = false;
            fToMSISDNEditBox.HideSelection = false;
            fToMSISDNEditBox.Location = fToMSISDNEditBoxPlaceholder.Location;
            fToMSISDNEditBox.Name = "myDestinationLabelEditor";
            fToMSISDNEditBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            fToMSISDNEditBox.Size = new System.Drawing.Size(paInfo.Size.Width - fToMSISDNEditBox.Location.X, fToMSISDNEditBoxPlaceholder.Size.Height);
            fToMSISDNEditBox.MinimumSize = fToMSISDNEditBoxPlaceholder.MinimumSize;
            fToMSISDNEditBox.TabIndex = 42;
            fToMSISDNEditBox.Text = "";
            fToMSISDNEditBox.ReadOnly = true;
            fToMSISDNEditBox.BackColor = this.BackColor;
            fToMSISDNEditBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            fToMSISDNEditBox.Font = new System.Drawing.Font(fToMSISDNEditBox.Font.Name, fToMSISDNEditBoxPlaceholder.Font.Size, fToMSISDNEditBox.Font.Style, fToMSISDNEditBox.Font.Unit);
            fToMSISDNEditBox.TextChanged += onMSISDNLabelTextChanged;
            fToMSISDNEditBoxPlaceholder.Visible = false;
        }

        private void frmSMSReadingPane_FormRegionShowing(object sender, System.EventArgs e)
        {
            if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("call SMSReadingPane_FormRegionShowing()");
            paBody.Dock = System.Windows.Forms.DockStyle.Fill;
            initGUI();
        }

        private void frmSMSReadingPane_FormRegionClosed(object sender, System.EventArgs e)
        {
        }

        private void objControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.SystemColors.ControlDark);
            System.Drawing.Graphics g = (sender as System.Windows.Forms.Control).CreateGraphics();
            g.DrawLine(p, 0, 3, this.Width - 10, 3);
            p.Dispose();
            g.Dispose();
        }

        private void buActionReply_Click(object sender, System.EventArgs e)
        {
            Microsoft.Office.Interop.Outlook.MailItem item = this.OutlookItem as Microsoft.Office.Interop.Outlook.MailItem;
            Microsoft.Office.Interop.Outlook.MailItem mail = item.Reply();
            mail.MessageClass = "IPM.SMS";
            mail.Subject = getRessourceString("ReplyPrefix") + item.Subject;
            mail.Body = "";
            mail.To = item.Sender == null ? "" : item.Sender.Name;
            mail.Display(false);
        }

        private void buActionForward_Click(object sender, System.EventArgs e)
        {
            Microsoft.Office.Interop.Outlook.MailItem item = this.OutlookItem as Microsoft.Office.Interop.Outlook.MailItem;
            Microsoft.Office.Interop.Outlook.MailItem mail = item.Forward();
            if ((sender as System.Windows.Forms.ToolStripItem).Tag.ToString() == "SMS")
            {
                mail.MessageClass = "IPM.SMS";
                mail.Body = item.Body;
            }
            mail.Subject = getRessourceString("ForwardPrefix") + item.Subject;
            mail.Display(false);
        }

        private void buActionUndock_Click(object sender, System.EventArgs e)
        {
            Microsoft.Office.Interop.Outlook.MailItem item = this.OutlookItem as Microsoft.Office.Interop.Outlook.MailItem;
            item.Display(System.Type.Missing);
        }

        private void buActionDiscard_Click(object sender, System.EventArgs e)
        {
            Microsoft.Office.Interop.Outlook.MailItem item = this.OutlookItem as Microsoft.Office.Interop.Outlook.MailItem;
            item.Delete();
        }

        private void buToggleDLRInfo_Click(object sender, System.EventArgs e)
        {
            toggleDLRInfo();
        }

        private void onMSISDNLabelTextChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RichTextBox editBox = sender as System.Windows.Forms.RichTextBox;
            int heightDelta = System.Math.Max(editBox.MinimumSize.Height, System.Math.Min(editBox.MinimumSize.Height * 4, ((editBox.GetLineFromCharIndex(editBox.Text.Length) + 1) * editBox.Font.Height) + 8)) - editBox.Height;
            editBox.Height = editBox.Height + heightDelta;
        }

        private void toggleDLRInfo()
        {
            fToggleDLRInfo = !fToggleDLRInfo;
            if (fToggleDLRInfo)
            {
                paDLRInfo.Size = new System.Drawing.Size(paDLRInfo.Size.Width, fToggleDLRHeight);
                buToggleDLRInfo.Image = Properties.Resources.Shrink;
            }
            else
            {
                fToggleDLRHeight = paDLRInfo.Size.Height;
                paDLRInfo.Size = new System.Drawing.Size(paDLRInfo.Size.Width, splitDLRInfo.MinSize);
                buToggleDLRInfo.Image = Properties.Resources.Expand;
            }
        }

        private string getRecipients()
        {
            Microsoft.Office.Interop.Outlook.MailItem item = this.OutlookItem as Microsoft.Office.Interop.Outlook.MailItem;

            System.Collections.Generic.List<string> contacts = new System.Collections.Generic.List<string>();
            foreach (Microsoft.Office.Interop.Outlook.Recipient rcpt in item.Recipients)
                {
                contacts.Add(rcpt.Name);
            }
            return string.Join("; ", contacts.ToArray());
        }

        public bool initGUI()
        {
            if (this.InvokeRequired)
                return (bool)this.Invoke(new System.Func<bool>(initGUI));
            fFromMSISDNEditBox.BackColor = this.BackColor;
            fToMSISDNEditBox.BackColor = this.BackColor;
            loadStrings();
            if (this.OutlookItem is Microsoft.Office.Interop.Outlook.MailItem)
            {
                Microsoft.Office.Interop.Outlook.MailItem item = this.OutlookItem as Microsoft.Office.Interop.Outlook.MailItem;
                bool replyVisible = true;
                if (item.Sender == null)
                    fFromMSISDNEditBox.Text = "";
                else
                {
                    fFromMSISDNEditBox.Text = item.Sender.Name;
                    fFromMSISDNEditBox.ResolveAll();
                }
                laSendDateValue.Text = item.SentOn.ToLongDateString() + " " + item.SentOn.ToShortTimeString();
                fToMSISDNEditBox.Text = PrireFen.readUserPropertyDef(item, "Recipients", "");
                if (string.IsNullOrWhiteSpace(fToMSISDNEditBox.Text))
                    fToMSISDNEditBox.Text = item.To;
                fToMSISDNEditBox.ResolveAll();
                rtbSMSMessage.Text = item.Body;
                if (item.UserProperties["SMSHandleDLRRequest"] != null)
                {
                    replyVisible = false;
                    dgvDLRList.Rows.Clear();
                    object[] aRowValues;
                    for (int i = 0; i < System.Convert.ToInt32(item.UserProperties["SMSCount"].Value); i++)
                    {
                        string indexStr = System.Convert.ToString(i);
                        string msisdn = PrireFen.readUserPropertyDef(item, "SMSMSISDN" + indexStr, "");
                        System.Drawing.Image resIcon;
                        string message = "";
                        if (System.DateTime.Now < item.UserProperties["SMSSendDate"].Value)
                        {
                            resIcon = Properties.Resources.DLRSheduled16;
                        }
                        else
                        {
                            DLRStates state = (DLRStates)PrireFen.readUserPropertyDef(item, "SMSDLRState" + indexStr, 0);
                            string datestate = PrireFen.readUserPropertyDef(item, "SMSDLRDate" + indexStr, PrireFen.readUserPropertyDef(item, "SMSSendDate", ""));
                            switch (state)
                            {
                                case DLRStates.dlrDelayed:
                                    resIcon = Properties.Resources.DLRDelayed16;
                                    message = PrireFen.Format(getRessourceString("DeliveryInfo_DLRDelayed"), datestate, PrireFen.readUserPropertyDef(item, "SMSDLRStateRCStr" + indexStr, ""));
                                    break;
                                case DLRStates.dlrFailed:
                                    resIcon = Properties.Resources.DLRFailed16;
                                    message = PrireFen.Format(getRessourceString("DeliveryInfo_DLRFailed"), datestate, PrireFen.readUserPropertyDef(item, "SMSDLRStateRCStr" + indexStr, ""));
                                    break;
                                case DLRStates.dlrRejected:
                                    resIcon = Properties.Resources.DLRFailed16;
                                    message = PrireFen.Format(getRessourceString("DeliveryInfo_DLRRejected"), datestate, PrireFen.readUserPropertyDef(item, "SMSDLRStateRCStr" + indexStr, ""));
                                    break;
                                case DLRStates.dlrSuccess:
                                    resIcon = Properties.Resources.DLROK16;
                                    message = PrireFen.Format(getRessourceString("DeliveryInfo_DLROk"), datestate);
                                    break;
                                case DLRStates.dlrExpired:
                                    resIcon = Properties.Resources.DLRExpired16;
                                    message = PrireFen.Format(getRessourceString("DeliveryInfo_DLRExpired"), datestate);
                                    break;
                                case DLRStates.dlrTimeout:
                                    resIcon = Properties.Resources.DLRTimeout16;
                                    message = PrireFen.Format(getRessourceString("DeliveryInfo_DLRTimeout"), datestate);
                                    break;
                                case DLRStates.dlrUnknown:
                                    resIcon = Properties.Resources.DLRSend16;
                                    message = PrireFen.Format(getRessourceString("DeliveryInfo_DLRUnknown"), datestate);
                                    break;
                                case DLRStates.dlrError:
                                    message = PrireFen.Format(getRessourceString("DeliveryInfo_DLRError"), datestate, PrireFen.readUserPropertyDef(item, "SMSSendError" + indexStr, "unknown error"));
                                    resIcon = Properties.Resources.DLRFailed16;
                                    break;
                                default:
                                    resIcon = Properties.Resources.DLRSend16;
                                    break;
                            }
                        }
                        aRowValues = new object[] { resIcon, msisdn, PrireFen.readUserPropertyDef(item, "SMSDisplayName" + indexStr, msisdn), PrireFen.readUserPropertyDef(item, "SMSSendDate", ""), message };
                        dgvDLRList.Rows.Add(aRowValues);
                    }
                    tbActionReply.Visible = replyVisible;
                    paDLRInfo.Visible = true;
                    splitDLRInfo.Visible = true;
                    toggleDLRInfo();
                }
                else
                {
                    paDLRInfo.Visible = false;
                    splitDLRInfo.Visible = false;
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
            return true;
        }

        private System.Drawing.Image getMSOImage(string idMso, int aWidth, int aHeight)
        {
            System.Drawing.Image image = null;
            try
            {
                stdole.IPictureDisp disp = Globals.PrireFen.Application.ActiveInspector().CommandBars.GetImageMso(idMso, aWidth, aHeight);
                if ((disp != null) && (disp.Type == 1))
                {
                    System.IntPtr ptr = new System.IntPtr(disp.hPal);
                    image = System.Drawing.Image.FromHbitmap(new System.IntPtr(disp.Handle), ptr);
                }
            }
            catch (System.Exception ex)
            {
                if (Globals.PrireFen.DebugEnabled)
                    Globals.PrireFen.DebugWrite("MSOImage " + idMso + " not found." + System.Environment.NewLine + ex.Message);
            }
            return image;
        }

        public bool loadStrings()
        {
            if (this.InvokeRequired)
                return (bool)this.Invoke(new System.Func<bool>(loadStrings));
            tbActionReply.Text = getRessourceString("BtnActionReplyCaption");
            tbActionForward.Text = getRessourceString("BtnActionForwardCaption");
            tbActionForwardAsMail.Text = getRessourceString("BtnActionForwardAsMailCaption");
            tbActionForwardAsSMS.Text = getRessourceString("BtnActionForwardAsSMSCaption");
            tbActionUndock.Text = getRessourceString("BtnActionUndockCaption");
            tbActionDiscard.Text = getRessourceString("BtnActionDiscardCaption");
            laSendDateLabel.Text = getRessourceString("LaSendDate");
            laSendToLabel.Text = getRessourceString("LaSendTo");
            laDLRInfoCaption.Text = getRessourceString("HDRDLRSection");
            colMSISDN.HeaderText = getRessourceString("DataGridHeader_MSISDN");
            colContact.HeaderText = getRessourceString("DataGridHeader_ContactName");
            colSendDate.HeaderText = getRessourceString("DataGridHeader_SendDate");
            colDeliverDescription.HeaderText = getRessourceString("DataGridHeader_DLRState");
            return true;
        }

        private string getRessourceString(string aStrID)
        {
            return Globals.PrireFen.readRessourceString("FormSMSReadingPane_" + aStrID, null);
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.paInfo = new System.Windows.Forms.Panel();
            this.fFromMSISDNEditBoxPlaceholder = new System.Windows.Forms.RichTextBox();
            this.laSendDateLabel = new System.Windows.Forms.Label();
            this.laSendToLabel = new System.Windows.Forms.Label();
            this.laSendDateValue = new System.Windows.Forms.Label();
            this.paSendInfo = new System.Windows.Forms.Panel();
            this.fToMSISDNEditBoxPlaceholder = new System.Windows.Forms.RichTextBox();
            this.rtbSMSMessage = new System.Windows.Forms.RichTextBox();
            this.paBody = new System.Windows.Forms.Panel();
            this.paDLRInfo = new System.Windows.Forms.Panel();
            this.dgvDLRList = new System.Windows.Forms.DataGridView();
            this.colSMSStateIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.colMSISDN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colContact = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDeliverDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buToggleDLRInfo = new System.Windows.Forms.Button();
            this.laDLRInfoCaption = new System.Windows.Forms.Label();
            this.splitDLRInfo = new System.Windows.Forms.Splitter();
            this.toolStripActionButtons = new System.Windows.Forms.ToolStrip();
            this.tbActionReply = new System.Windows.Forms.ToolStripButton();
            this.tbActionForward = new System.Windows.Forms.ToolStripSplitButton();
            this.tbActionForwardAsSMS = new System.Windows.Forms.ToolStripMenuItem();
            this.tbActionForwardAsMail = new System.Windows.Forms.ToolStripMenuItem();
            this.tbActionUndock = new System.Windows.Forms.ToolStripButton();
            this.tbActionDiscard = new System.Windows.Forms.ToolStripButton();
            this.paInfo.SuspendLayout();
            this.paSendInfo.SuspendLayout();
            this.paBody.SuspendLayout();
            this.paDLRInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDLRList)).BeginInit();
            this.toolStripActionButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // paInfo
            // 
            this.paInfo.AutoScroll = true;
            this.paInfo.AutoSize = true;
            this.paInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.paInfo.Controls.Add(this.fFromMSISDNEditBoxPlaceholder);
            this.paInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.paInfo.Location = new System.Drawing.Point(0, 25);
            this.paInfo.MaximumSize = new System.Drawing.Size(0, 72);
            this.paInfo.Name = "paInfo";
            this.paInfo.Size = new System.Drawing.Size(648, 24);
            this.paInfo.TabIndex = 4;
            // 
            // fFromMSISDNEditBoxPlaceholder
            // 
            this.fFromMSISDNEditBoxPlaceholder.BackColor = System.Drawing.SystemColors.Control;
            this.fFromMSISDNEditBoxPlaceholder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.fFromMSISDNEditBoxPlaceholder.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fFromMSISDNEditBoxPlaceholder.Location = new System.Drawing.Point(0, 0);
            this.fFromMSISDNEditBoxPlaceholder.MinimumSize = new System.Drawing.Size(0, 21);
            this.fFromMSISDNEditBoxPlaceholder.Name = "fFromMSISDNEditBoxPlaceholder";
            this.fFromMSISDNEditBoxPlaceholder.Size = new System.Drawing.Size(645, 21);
            this.fFromMSISDNEditBoxPlaceholder.TabIndex = 7;
            this.fFromMSISDNEditBoxPlaceholder.Text = "Mina Musterman <+49 176 8765 4321>";
            // 
            // laSendDateLabel
            // 
            this.laSendDateLabel.AutoSize = true;
            this.laSendDateLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.laSendDateLabel.Location = new System.Drawing.Point(3, 3);
            this.laSendDateLabel.Name = "laSendDateLabel";
            this.laSendDateLabel.Size = new System.Drawing.Size(56, 13);
            this.laSendDateLabel.TabIndex = 1;
            this.laSendDateLabel.Text = "Gesendet:";
            // 
            // laSendToLabel
            // 
            this.laSendToLabel.AutoSize = true;
            this.laSendToLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.laSendToLabel.Location = new System.Drawing.Point(3, 25);
            this.laSendToLabel.Name = "laSendToLabel";
            this.laSendToLabel.Size = new System.Drawing.Size(23, 13);
            this.laSendToLabel.TabIndex = 2;
            this.laSendToLabel.Text = "An:";
            // 
            // laSendDateValue
            // 
            this.laSendDateValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.laSendDateValue.Location = new System.Drawing.Point(65, 3);
            this.laSendDateValue.Name = "laSendDateValue";
            this.laSendDateValue.Size = new System.Drawing.Size(580, 13);
            this.laSendDateValue.TabIndex = 3;
            this.laSendDateValue.Text = "Do. 01.01.2016 10:58";
            // 
            // paSendInfo
            // 
            this.paSendInfo.Controls.Add(this.fToMSISDNEditBoxPlaceholder);
            this.paSendInfo.Controls.Add(this.laSendDateLabel);
            this.paSendInfo.Controls.Add(this.laSendDateValue);
            this.paSendInfo.Controls.Add(this.laSendToLabel);
            this.paSendInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.paSendInfo.Location = new System.Drawing.Point(0, 49);
            this.paSendInfo.Name = "paSendInfo";
            this.paSendInfo.Size = new System.Drawing.Size(648, 42);
            this.paSendInfo.TabIndex = 5;
            // 
            // fToMSISDNEditBoxPlaceholder
            // 
            this.fToMSISDNEditBoxPlaceholder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.fToMSISDNEditBoxPlaceholder.BackColor = System.Drawing.SystemColors.Control;
            this.fToMSISDNEditBoxPlaceholder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.fToMSISDNEditBoxPlaceholder.Location = new System.Drawing.Point(68, 25);
            this.fToMSISDNEditBoxPlaceholder.MinimumSize = new System.Drawing.Size(0, 13);
            this.fToMSISDNEditBoxPlaceholder.Name = "fToMSISDNEditBoxPlaceholder";
            this.fToMSISDNEditBoxPlaceholder.Size = new System.Drawing.Size(577, 13);
            this.fToMSISDNEditBoxPlaceholder.TabIndex = 11;
            this.fToMSISDNEditBoxPlaceholder.Text = "Max Musterman <+49 176 1234 5678>";
            // 
            // rtbSMSMessage
            // 
            this.rtbSMSMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbSMSMessage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rtbSMSMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbSMSMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbSMSMessage.Location = new System.Drawing.Point(4, 48);
            this.rtbSMSMessage.Name = "rtbSMSMessage";
            this.rtbSMSMessage.ReadOnly = true;
            this.rtbSMSMessage.Size = new System.Drawing.Size(641, 368);
            this.rtbSMSMessage.TabIndex = 6;
            this.rtbSMSMessage.Text = "Text\nText\nText\nText\nText\nText\nText\n";
            // 
            // paBody
            // 
            this.paBody.Controls.Add(this.rtbSMSMessage);
            this.paBody.Location = new System.Drawing.Point(0, 49);
            this.paBody.Name = "paBody";
            this.paBody.Size = new System.Drawing.Size(648, 419);
            this.paBody.TabIndex = 7;
            this.paBody.Paint += new System.Windows.Forms.PaintEventHandler(this.objControl_Paint);
            // 
            // paDLRInfo
            // 
            this.paDLRInfo.Controls.Add(this.dgvDLRList);
            this.paDLRInfo.Controls.Add(this.buToggleDLRInfo);
            this.paDLRInfo.Controls.Add(this.laDLRInfoCaption);
            this.paDLRInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.paDLRInfo.Location = new System.Drawing.Point(0, 358);
            this.paDLRInfo.Name = "paDLRInfo";
            this.paDLRInfo.Size = new System.Drawing.Size(648, 110);
            this.paDLRInfo.TabIndex = 8;
            // 
            // dgvDLRList
            // 
            this.dgvDLRList.AllowUserToAddRows = false;
            this.dgvDLRList.AllowUserToDeleteRows = false;
            this.dgvDLRList.AllowUserToOrderColumns = true;
            this.dgvDLRList.AllowUserToResizeRows = false;
            this.dgvDLRList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDLRList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvDLRList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvDLRList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvDLRList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvDLRList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDLRList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSMSStateIcon,
            this.colMSISDN,
            this.colContact,
            this.colSendDate,
            this.colDeliverDescription});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDLRList.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDLRList.Location = new System.Drawing.Point(3, 29);
            this.dgvDLRList.Name = "dgvDLRList";
            this.dgvDLRList.ReadOnly = true;
            this.dgvDLRList.RowHeadersVisible = false;
            this.dgvDLRList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDLRList.ShowEditingIcon = false;
            this.dgvDLRList.Size = new System.Drawing.Size(642, 78);
            this.dgvDLRList.TabIndex = 3;
            // 
            // colSMSStateIcon
            // 
            this.colSMSStateIcon.FillWeight = 1F;
            this.colSMSStateIcon.Frozen = true;
            this.colSMSStateIcon.HeaderText = "";
            this.colSMSStateIcon.MinimumWidth = 22;
            this.colSMSStateIcon.Name = "colSMSStateIcon";
            this.colSMSStateIcon.ReadOnly = true;
            this.colSMSStateIcon.Width = 22;
            // 
            // colMSISDN
            // 
            this.colMSISDN.HeaderText = "Rufnummer";
            this.colMSISDN.Name = "colMSISDN";
            this.colMSISDN.ReadOnly = true;
            // 
            // colContact
            // 
            this.colContact.FillWeight = 150F;
            this.colContact.HeaderText = "Empfänger";
            this.colContact.Name = "colContact";
            this.colContact.ReadOnly = true;
            this.colContact.Width = 150;
            // 
            // colSendDate
            // 
            this.colSendDate.FillWeight = 110F;
            this.colSendDate.HeaderText = "Gesendet";
            this.colSendDate.Name = "colSendDate";
            this.colSendDate.ReadOnly = true;
            this.colSendDate.Width = 110;
            // 
            // colDeliverDescription
            // 
            this.colDeliverDescription.FillWeight = 250F;
            this.colDeliverDescription.HeaderText = "Ausgelieferungsbericht";
            this.colDeliverDescription.Name = "colDeliverDescription";
            this.colDeliverDescription.ReadOnly = true;
            this.colDeliverDescription.Width = 250;
            // 
            // buToggleDLRInfo
            // 
            this.buToggleDLRInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buToggleDLRInfo.FlatAppearance.BorderSize = 0;
            this.buToggleDLRInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSteelBlue;
            this.buToggleDLRInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buToggleDLRInfo.Image = Properties.Resources.Shrink;
            this.buToggleDLRInfo.Location = new System.Drawing.Point(624, 3);
            this.buToggleDLRInfo.Name = "buToggleDLRInfo";
            this.buToggleDLRInfo.Size = new System.Drawing.Size(21, 23);
            this.buToggleDLRInfo.TabIndex = 2;
            this.buToggleDLRInfo.UseVisualStyleBackColor = true;
            this.buToggleDLRInfo.Click += new System.EventHandler(this.buToggleDLRInfo_Click);
            // 
            // laDLRInfoCaption
            // 
            this.laDLRInfoCaption.AutoSize = true;
            this.laDLRInfoCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laDLRInfoCaption.Location = new System.Drawing.Point(4, 3);
            this.laDLRInfoCaption.Name = "laDLRInfoCaption";
            this.laDLRInfoCaption.Padding = new System.Windows.Forms.Padding(3);
            this.laDLRInfoCaption.Size = new System.Drawing.Size(151, 23);
            this.laDLRInfoCaption.TabIndex = 1;
            this.laDLRInfoCaption.Text = "Auslieferungsberichte";
            // 
            // splitDLRInfo
            // 
            this.splitDLRInfo.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.splitDLRInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitDLRInfo.Location = new System.Drawing.Point(0, 353);
            this.splitDLRInfo.MinSize = 30;
            this.splitDLRInfo.Name = "splitDLRInfo";
            this.splitDLRInfo.Size = new System.Drawing.Size(648, 5);
            this.splitDLRInfo.TabIndex = 9;
            this.splitDLRInfo.TabStop = false;
            this.splitDLRInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.objControl_Paint);
            // 
            // toolStripActionButtons
            // 
            this.toolStripActionButtons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripActionButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbActionReply,
            this.tbActionForward,
            this.tbActionUndock,
            this.tbActionDiscard});
            this.toolStripActionButtons.Location = new System.Drawing.Point(0, 0);
            this.toolStripActionButtons.Name = "toolStripActionButtons";
            this.toolStripActionButtons.Size = new System.Drawing.Size(648, 25);
            this.toolStripActionButtons.TabIndex = 10;
            this.toolStripActionButtons.Text = "toolStripActionButtons";
            // 
            // tbActionReply
            // 
            this.tbActionReply.Image = Properties.Resources.Answer;
            this.tbActionReply.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbActionReply.Name = "tbActionReply";
            this.tbActionReply.Size = new System.Drawing.Size(56, 22);
            this.tbActionReply.Text = "Reply";
            this.tbActionReply.Click += new System.EventHandler(this.buActionReply_Click);
            // 
            // tbActionForward
            // 
            this.tbActionForward.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbActionForwardAsSMS,
            this.tbActionForwardAsMail});
            this.tbActionForward.Image = Properties.Resources.Relay;
            this.tbActionForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbActionForward.Name = "tbActionForward";
            this.tbActionForward.Size = new System.Drawing.Size(82, 22);
            this.tbActionForward.Tag = "SMS";
            this.tbActionForward.Text = "Forward";
            this.tbActionForward.ButtonClick += new System.EventHandler(this.buActionForward_Click);
            // 
            // tbActionForwardAsSMS
            // 
            this.tbActionForwardAsSMS.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbActionForwardAsSMS.Name = "tbActionForwardAsSMS";
            this.tbActionForwardAsSMS.Size = new System.Drawing.Size(97, 22);
            this.tbActionForwardAsSMS.Tag = "SMS";
            this.tbActionForwardAsSMS.Text = "SMS";
            this.tbActionForwardAsSMS.Click += new System.EventHandler(this.buActionForward_Click);
            // 
            // tbActionForwardAsMail
            // 
            this.tbActionForwardAsMail.Name = "tbActionForwardAsMail";
            this.tbActionForwardAsMail.Size = new System.Drawing.Size(97, 22);
            this.tbActionForwardAsMail.Tag = "MAIL";
            this.tbActionForwardAsMail.Text = "Mail";
            this.tbActionForwardAsMail.Click += new System.EventHandler(this.buActionForward_Click);
            // 
            // tbActionUndock
            // 
            this.tbActionUndock.Image = Properties.Resources.Undock;
            this.tbActionUndock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbActionUndock.Name = "tbActionUndock";
            this.tbActionUndock.Size = new System.Drawing.Size(68, 22);
            this.tbActionUndock.Text = "Undock";
            this.tbActionUndock.Click += new System.EventHandler(this.buActionUndock_Click);
            // 
            // tbActionDiscard
            // 
            this.tbActionDiscard.Image = Properties.Resources.Close;
            this.tbActionDiscard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbActionDiscard.Name = "tbActionDiscard";
            this.tbActionDiscard.Size = new System.Drawing.Size(66, 22);
            this.tbActionDiscard.Text = "Discard";
            this.tbActionDiscard.Click += new System.EventHandler(this.buActionDiscard_Click);
            // 
            // FormRegionSMSReadingPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.paSendInfo);
            this.Controls.Add(this.splitDLRInfo);
            this.Controls.Add(this.paDLRInfo);
            this.Controls.Add(this.paBody);
            this.Controls.Add(this.paInfo);
            this.Controls.Add(this.toolStripActionButtons);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.Name = "FormRegionSMSReadingPane";
            this.Size = new System.Drawing.Size(648, 468);
            this.FormRegionShowing += new System.EventHandler(this.frmSMSReadingPane_FormRegionShowing);
            this.FormRegionClosed += new System.EventHandler(this.frmSMSReadingPane_FormRegionClosed);
            this.Load += new System.EventHandler(this.FormRegionSMSReadingPane_Load);
            this.paInfo.ResumeLayout(false);
            this.paSendInfo.ResumeLayout(false);
            this.paSendInfo.PerformLayout();
            this.paBody.ResumeLayout(false);
            this.paDLRInfo.ResumeLayout(false);
            this.paDLRInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDLRList)).EndInit();
            this.toolStripActionButtons.ResumeLayout(false);
            this.toolStripActionButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static void InitializeManifest(Microsoft.Office.Tools.Outlook.FormRegionManifest manifest, Microsoft.Office.Tools.Outlook.Factory factory)
        {
            manifest.ExactMessageClass = true;
            manifest.FormRegionName = "FormRegionSMSReadingPane";
            manifest.FormRegionType = Microsoft.Office.Tools.Outlook.FormRegionType.Separate;
            manifest.Hidden = true;
            manifest.ShowInspectorCompose = false;
            manifest.Title = "SMS";
            manifest.Version = "1.0";
        }
    }
}
