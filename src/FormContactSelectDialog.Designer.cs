using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrireFen
{
    public class FormContactSelectDialog : Form
    {
        List<String> fResultList;
        MSISDNEditBox fMSISDNEditBox;

        private const string PR_EMSMDB_SECTION_UID = "http://schemas.microsoft.com/mapi/proptag/0x3D150102";
        
        public FormContactSelectDialog()
        {
            fResultList = new List<string>();
            if (Globals.PrireFen.DebugEnabled)
            {
                Globals.PrireFen.DebugWrite("call FormContactSelectDialog_Create()");
            }

            InitializeComponent();

            fMSISDNEditBox = new MSISDNEditBox();
        }
        
        private void FormContactSelectDialiog_Load(object sender, EventArgs e)
        {
            if (Globals.PrireFen.DebugEnabled)
            {
                Globals.PrireFen.DebugWrite("call FormContactSelectDialog_Load()");
            }
            
            this.Controls.Add(fMSISDNEditBox);
            
            fMSISDNEditBox.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right)));
            fMSISDNEditBox.DetectUrls = false;
            fMSISDNEditBox.HideSelection = false;
            fMSISDNEditBox.Location = new System.Drawing.Point(90, 360);
            fMSISDNEditBox.Name = "myRecipientsEditor";
            fMSISDNEditBox.ScrollBars = RichTextBoxScrollBars.Vertical;
            fMSISDNEditBox.Size = new System.Drawing.Size(this.ClientSize.Width - fMSISDNEditBox.Left - 14, 21);
            fMSISDNEditBox.TabIndex = 42;
            
            fMSISDNEditBox.setEntryList(fResultList);
            
            fMSISDNEditBox.TextChanged += new EventHandler(this.onReceiverTextChanged);
            fMSISDNEditBox.DisbandGroup += new EventHandler<DisbandGroupEventArgs>(Globals.PrireFen.HandleDisbandGroupEvent);
            
            tbPlaceholderRecipients.Visible = false;
            
            loadStrings();
            
            refreshGUI();
            onReceiverTextChanged(null, null);
        }
        
        private void FormContactSelectDialiog_Shown(object sender, EventArgs e)
        {
            if (Globals.PrireFen.DebugEnabled)
            {
                Globals.PrireFen.DebugWrite("Show FormContactSelectDialog");
            }

            int lInitialListIndex = -1;
            foreach (Microsoft.Office.Interop.Outlook.Account lAccount in Globals.PrireFen.Application.Session.Accounts)
            {
                int lIndexItemStart = -1;
                Microsoft.Office.Interop.Outlook.PropertyAccessor lPropAccessor = lAccount.CurrentUser.PropertyAccessor;
                string lUID = lPropAccessor.BinaryToString(lPropAccessor.GetProperty(PR_EMSMDB_SECTION_UID));

                if (Globals.PrireFen.Application.Session.Accounts.Count > 1)
                {
                    lIndexItemStart = cBAddressBook.Items.Add(new AddressListSelectItem(lAccount, null, ""));
                }
                
                foreach (Microsoft.Office.Interop.Outlook.AddressList lAddressList in Globals.PrireFen.Application.Session.AddressLists)
                {
                    Microsoft.Office.Interop.Outlook.PropertyAccessor lAddresslistPropAccessor = lAddressList.PropertyAccessor;

                    if (lAddresslistPropAccessor.BinaryToString(lAddresslistPropAccessor.GetProperty(PR_EMSMDB_SECTION_UID)) == lUID)
                    {
                        lIndexItemStart = cBAddressBook.Items.Add(new AddressListSelectItem(lAccount, lAddressList, "   "));

                        if (lAddressList.IsInitialAddressList)
                        {
                            lInitialListIndex = lIndexItemStart;
                        }
                    }
                }
            }

            cBAddressBook.SelectedIndex = lInitialListIndex;
            
            populateAddresslist("");
        }
        
        void buSearch_Click(object sender, EventArgs e)
        {
            populateAddresslist(tBSearch.Text);
        }

        void cBAddressBook_SelectedValueChanged(object sender, EventArgs e)
        {
            populateAddresslist(tBSearch.Text);
            
            if (cBAddressBook.SelectedItem != null)
            {
                string lDisplayName = (cBAddressBook.SelectedItem as AddressListSelectItem).DisplayName;

                this.BeginInvoke(new Action(() =>
                {
                    cBAddressBook.Text = lDisplayName;
                }));
                this.Text = PrireFen.Format(getRessourceString("Caption"), lDisplayName);
            }
        }
        
        void buAddContact_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow lRow in dGVContacts.SelectedRows)
            {
                AddAddress(lRow.Cells[ColViewName.Index].Value.ToString(), Convert.ToString(lRow.Tag) == "2");
            }
        }
        
        void dGVContacts_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex < 0) || (e.RowIndex >= dGVContacts.RowCount))
                return;

            AddAddress(dGVContacts.Rows[e.RowIndex].Cells[ColViewName.Index].Value.ToString(), Convert.ToString(dGVContacts.Rows[e.RowIndex].Tag) == "2");
        }

        void buOk_Click(object sender, EventArgs e)
        {
            fResultList = fMSISDNEditBox.getEntryList(false);
            this.DialogResult = DialogResult.OK;
        }

        void buCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        
        void onReceiverTextChanged(object sender, EventArgs e)
        {
            buOk.Enabled = !String.IsNullOrWhiteSpace(fMSISDNEditBox.Text);
            refreshGUI();
        }

        void populateAddresslist(string aSearchStr)
        {
            if (Globals.PrireFen.DebugEnabled)
            {
                Globals.PrireFen.DebugWrite("call FormContactSelectDialog.Show(" + System.Environment.NewLine
                   + "\taSearchStr : " + aSearchStr + Environment.NewLine
                   + ")");
            }

            dGVContacts.Rows.Clear();
            Microsoft.Office.Interop.Outlook.AddressList lAddressList = null;

            DataGridViewCellStyle groupCellStyle = new DataGridViewCellStyle();
            groupCellStyle.Font = new System.Drawing.Font(dGVContacts.Font, System.Drawing.FontStyle.Bold);
            
            int lIdx;
            int lCount = 0;
            string sSearchLower = aSearchStr.ToLower();
            
            if (cBAddressBook.SelectedItem != null)
            {
                lAddressList = (cBAddressBook.SelectedItem as AddressListSelectItem).AddressList;
            }
            
            if (lAddressList == null)
            {
                return;
            }

            foreach (Microsoft.Office.Interop.Outlook.AddressEntry lEntry in lAddressList.AddressEntries)
            {
                string lName = "";
                string lViewName = "";
                string lMobileNumber = "";
                string lMailAdress = "";
                int lType = 0;
                
                switch (lEntry.AddressEntryUserType)
                {
                    case Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olOutlookContactAddressEntry:
                        Microsoft.Office.Interop.Outlook.ContactItem lContact = lEntry.GetContact();

                        if (lContact == null)
                        {
                            continue;
                        }

                        if (!String.IsNullOrWhiteSpace(lContact.FullName))
                        {
                            lName = lContact.FullName.Trim();
                        }
                        
                        if (!String.IsNullOrWhiteSpace(lContact.MobileTelephoneNumber))
                        {
                            lMobileNumber = lContact.MobileTelephoneNumber.Trim();
                        }
                        lViewName = lName + " (" + lMobileNumber + ")";

                        if (!String.IsNullOrWhiteSpace(lContact.Email1Address))
                        {
                            lMailAdress = lContact.Email1Address.Trim();
                        }
                        lType = 1;
                        break;
                        
                    case Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry:
                    case Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeRemoteUserAddressEntry:
                        Microsoft.Office.Interop.Outlook.ExchangeUser lUser = lEntry.GetExchangeUser();
                        
                        if (lUser == null)
                        {
                            continue;
                        }

                        if (!String.IsNullOrWhiteSpace(lUser.Name))
                        {
                            lName = lUser.Name.Trim();
                        }

                        if (!String.IsNullOrWhiteSpace(lUser.MobileTelephoneNumber))
                        {
                            lMobileNumber = lUser.MobileTelephoneNumber.Trim();
                        }
                        lViewName = lName + " (" + lMobileNumber + ")";

                        if (!String.IsNullOrWhiteSpace(lUser.PrimarySmtpAddress))
                        {
                            lMailAdress = lUser.PrimarySmtpAddress.Trim();
                        }
                        lType = 1;
                        break;

                    case Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olOutlookDistributionListAddressEntry:
                        lName = lEntry.Name;
                        lViewName = lName;
                        lType = 2;
                        break;

                    case Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeDistributionListAddressEntry:  
                        Microsoft.Office.Interop.Outlook.ExchangeDistributionList lDistList = lEntry.GetExchangeDistributionList();

                        if (lDistList == null)
                        {
                            continue;
                        }

                        lName = lDistList.Name;
                        lViewName = lName;
                        lType = 2;
                        break;
                        
                    default:
                        break;
                }

                if (((lType == 1) && (lMobileNumber != string.Empty)) || ((lType == 2) && (lName != string.Empty)))
                {
                    if ((aSearchStr == String.Empty)
                        || (!String.IsNullOrWhiteSpace(lName) && lName.ToLower().Contains(sSearchLower))
                        || (!String.IsNullOrWhiteSpace(lViewName) && lViewName.ToLower().Contains(sSearchLower))
                        || (!String.IsNullOrWhiteSpace(lMobileNumber) && lMobileNumber.Contains(sSearchLower))
                        || (!String.IsNullOrWhiteSpace(lMailAdress) && lMailAdress.ToLower().Contains(sSearchLower)))
                    {
                        lCount = lCount + 1;
                        lIdx = dGVContacts.Rows.Add(new string[] { lName, lViewName, lMobileNumber });
                        dGVContacts.Rows[lIdx].Tag = lType;
                        if (lType == 2)
                        {
                            dGVContacts.Rows[lIdx].DefaultCellStyle = groupCellStyle;
                        }
                    }
                }
                
                if (lCount > 250)
                {
                    return;
                }
            }
        }

        void AddAddress(string aAdress, bool isGroup)
        {
            char lPrefix = isGroup ? MSISDNEditBox.GroupMark : MSISDNEditBox.ContactMark;
            fMSISDNEditBox.appendEntry(lPrefix + aAdress, false);
        }
        
        void refreshGUI(bool AutoSize = false)
        {
            int lNewEditBoxHeight = Math.Max(21, Math.Min(71, (fMSISDNEditBox.GetLineFromCharIndex(fMSISDNEditBox.Text.Length) + 1) * fMSISDNEditBox.Font.Height + 8));
            int lIncrease = lNewEditBoxHeight - fMSISDNEditBox.Height;

            fMSISDNEditBox.Height = fMSISDNEditBox.Height + lIncrease;
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height + lIncrease);

            buOk.Top = this.ClientSize.Height - 5 - buOk.Height;
            buCancel.Top = this.ClientSize.Height - 5 - buCancel.Height;
            
            fMSISDNEditBox.Top = buOk.Top - 5 - fMSISDNEditBox.Height;
            buAddContact.Top = fMSISDNEditBox.Top;

            dGVContacts.Height = fMSISDNEditBox.Top - 5 - dGVContacts.Top;
        }
        
        public List<String> Addresses
        {
            get { return fResultList; }
            set
            {
                fResultList = value;
                fMSISDNEditBox.setEntryList(fResultList);
            }
        }

        private void loadStrings()
        {
            this.Text = getRessourceString("Caption");
            
            laSearch.Text = getRessourceString("LaSearch");
            buSearch.Text = getRessourceString("BuSearchCaption");
            laAddressBook.Text = getRessourceString("LaAddressBook");
            
            ColName.HeaderText = getRessourceString("DataGridHeader_Name");
            ColViewName.HeaderText = getRessourceString("DataGridHeader_ViewName");
            ColMobileNumber.HeaderText = getRessourceString("DataGridHeader_MSISDN");
            
            buAddContact.Text = getRessourceString("BuAddContactCaption");
            
            buOk.Text = getRessourceString("BuOkCaption");
            buCancel.Text = getRessourceString("BuCancelCaption");
        }
        
        private String getRessourceString(String aStrID)
        {
            return Globals.PrireFen.readRessourceString("FormContactSelectDialog_" + aStrID, null);
        }
        
        void FormContactSelectDialog_Resize(object sender, EventArgs e)
        {
            if (fMSISDNEditBox != null) refreshGUI(); // Resize kann schon in InitializeComponent kommen (Skalierung) : dann gibt es den Empfänger-Editor noch nicht
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label laSearch;
        private System.Windows.Forms.Label laAddressBook;
        private System.Windows.Forms.TextBox tBSearch;
        private System.Windows.Forms.Button buSearch;
        private System.Windows.Forms.DataGridView dGVContacts;
        private System.Windows.Forms.Button buAddContact;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColViewName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMobileNumber;
        private System.Windows.Forms.Button buCancel;
        private System.Windows.Forms.Button buOk;
        private System.Windows.Forms.RichTextBox tbPlaceholderRecipients;
        private System.Windows.Forms.ComboBox cBAddressBook;

        private void InitializeComponent()
        {
            this.laSearch = new System.Windows.Forms.Label();
            this.laAddressBook = new System.Windows.Forms.Label();
            this.tBSearch = new System.Windows.Forms.TextBox();
            this.buSearch = new System.Windows.Forms.Button();
            this.cBAddressBook = new System.Windows.Forms.ComboBox();
            this.dGVContacts = new System.Windows.Forms.DataGridView();
            this.ColName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColViewName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColMobileNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buAddContact = new System.Windows.Forms.Button();
            this.buCancel = new System.Windows.Forms.Button();
            this.buOk = new System.Windows.Forms.Button();
            this.tbPlaceholderRecipients = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dGVContacts)).BeginInit();
            this.SuspendLayout();
            // 
            // laSearch
            // 
            this.laSearch.AutoSize = true;
            this.laSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laSearch.Location = new System.Drawing.Point(12, 9);
            this.laSearch.Name = "laSearch";
            this.laSearch.Size = new System.Drawing.Size(54, 13);
            this.laSearch.TabIndex = 0;
            this.laSearch.Text = "Suchen:";
            // 
            // laAddressBook
            // 
            this.laAddressBook.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.laAddressBook.AutoSize = true;
            this.laAddressBook.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laAddressBook.Location = new System.Drawing.Point(347, 9);
            this.laAddressBook.Name = "laAddressBook";
            this.laAddressBook.Size = new System.Drawing.Size(73, 13);
            this.laAddressBook.TabIndex = 1;
            this.laAddressBook.Text = "Adressbuch";
            // 
            // tBSearch
            // 
            this.tBSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tBSearch.Location = new System.Drawing.Point(12, 29);
            this.tBSearch.Name = "tBSearch";
            this.tBSearch.Size = new System.Drawing.Size(287, 20);
            this.tBSearch.TabIndex = 2;
            // 
            // buSearch
            // 
            this.buSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buSearch.Location = new System.Drawing.Point(305, 27);
            this.buSearch.Name = "buSearch";
            this.buSearch.Size = new System.Drawing.Size(33, 23);
            this.buSearch.TabIndex = 3;
            this.buSearch.Text = "OK";
            this.buSearch.UseVisualStyleBackColor = true;
            this.buSearch.Click += new System.EventHandler(this.buSearch_Click);
            // 
            // cBAddressBook
            // 
            this.cBAddressBook.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cBAddressBook.DropDownWidth = 226;
            this.cBAddressBook.Location = new System.Drawing.Point(350, 28);
            this.cBAddressBook.Name = "cBAddressBook";
            this.cBAddressBook.Size = new System.Drawing.Size(226, 21);
            this.cBAddressBook.TabIndex = 4;
            this.cBAddressBook.SelectedValueChanged += new System.EventHandler(this.cBAddressBook_SelectedValueChanged);
            // 
            // dGVContacts
            // 
            this.dGVContacts.AllowUserToAddRows = false;
            this.dGVContacts.AllowUserToDeleteRows = false;
            this.dGVContacts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dGVContacts.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dGVContacts.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dGVContacts.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dGVContacts.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dGVContacts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGVContacts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColName,
            this.ColViewName,
            this.ColMobileNumber});
            this.dGVContacts.GridColor = System.Drawing.SystemColors.Control;
            this.dGVContacts.Location = new System.Drawing.Point(12, 55);
            this.dGVContacts.Name = "dGVContacts";
            this.dGVContacts.ReadOnly = true;
            this.dGVContacts.RowHeadersVisible = false;
            this.dGVContacts.RowHeadersWidth = 4;
            this.dGVContacts.RowTemplate.Height = 20;
            this.dGVContacts.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dGVContacts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dGVContacts.ShowEditingIcon = false;
            this.dGVContacts.Size = new System.Drawing.Size(564, 289);
            this.dGVContacts.TabIndex = 5;
            this.dGVContacts.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGVContacts_CellDoubleClick);
            // 
            // ColName
            // 
            this.ColName.HeaderText = "Name";
            this.ColName.Name = "ColName";
            this.ColName.ReadOnly = true;
            this.ColName.Width = 150;
            // 
            // ColViewName
            // 
            this.ColViewName.HeaderText = "Anzeigename";
            this.ColViewName.Name = "ColViewName";
            this.ColViewName.ReadOnly = true;
            this.ColViewName.Width = 200;
            // 
            // ColMobileNumber
            // 
            this.ColMobileNumber.HeaderText = "Mobilnummer";
            this.ColMobileNumber.Name = "ColMobileNumber";
            this.ColMobileNumber.ReadOnly = true;
            this.ColMobileNumber.Width = 200;
            // 
            // buAddContact
            // 
            this.buAddContact.Location = new System.Drawing.Point(12, 358);
            this.buAddContact.Name = "buAddContact";
            this.buAddContact.Size = new System.Drawing.Size(72, 23);
            this.buAddContact.TabIndex = 6;
            this.buAddContact.Text = "An ->";
            this.buAddContact.UseVisualStyleBackColor = true;
            this.buAddContact.Click += new System.EventHandler(this.buAddContact_Click);
            // 
            // buCancel
            // 
            this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buCancel.Location = new System.Drawing.Point(487, 387);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new System.Drawing.Size(89, 23);
            this.buCancel.TabIndex = 8;
            this.buCancel.Text = "Abbrechen";
            this.buCancel.UseVisualStyleBackColor = true;
            this.buCancel.Click += new System.EventHandler(this.buCancel_Click);
            // 
            // buOk
            // 
            this.buOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buOk.Location = new System.Drawing.Point(392, 386);
            this.buOk.Name = "buOk";
            this.buOk.Size = new System.Drawing.Size(89, 23);
            this.buOk.TabIndex = 9;
            this.buOk.Text = "OK";
            this.buOk.UseVisualStyleBackColor = true;
            this.buOk.Click += new System.EventHandler(this.buOk_Click);
            // 
            // tbPlaceholderRecipients
            // 
            this.tbPlaceholderRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPlaceholderRecipients.Location = new System.Drawing.Point(90, 360);
            this.tbPlaceholderRecipients.Name = "tbPlaceholderRecipients";
            this.tbPlaceholderRecipients.Size = new System.Drawing.Size(486, 20);
            this.tbPlaceholderRecipients.TabIndex = 10;
            this.tbPlaceholderRecipients.Text = "";
            // 
            // FormContactSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(588, 422);
            this.Controls.Add(this.tbPlaceholderRecipients);
            this.Controls.Add(this.buOk);
            this.Controls.Add(this.buCancel);
            this.Controls.Add(this.buAddContact);
            this.Controls.Add(this.dGVContacts);
            this.Controls.Add(this.cBAddressBook);
            this.Controls.Add(this.buSearch);
            this.Controls.Add(this.tBSearch);
            this.Controls.Add(this.laAddressBook);
            this.Controls.Add(this.laSearch);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormContactSelectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Benutzer hinzufügen";
            this.Load += new System.EventHandler(this.FormContactSelectDialiog_Load);
            this.Shown += new System.EventHandler(this.FormContactSelectDialiog_Shown);
            this.Resize += new System.EventHandler(this.FormContactSelectDialog_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dGVContacts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
