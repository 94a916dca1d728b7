/*
 * Asks the user for a proxy user name and password when a proxy demands them. ShowProxyAuthDialog
 * creates the form, stores the proxy and call addresses in fields, shows it modally and disposes
 * it. The Load handler fills every caption from the add-in's resource strings, builds the prompt
 * from those two addresses and shows the plain-text warning for http proxies. Ok hands the entries
 * and the save choice to Globals.PrireFen.setProxyAuth and closes with OK; Cancel or Esc closes
 * with Cancel and stores nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrireFen
{
    public class FormProxyAuthDialog : Form
    {
        private Uri fProxyURI;
        private Uri fCallURI;

        private IContainer components;
        private Button buOk;
        private Button buCancel;
        private Label laPromptMessage;
        private Label laProxyUser;
        private Label laProxyPass;
        private TextBox tbProxyUser;
        private TextBox tbProxyPass;
        private CheckBox cbSaveProxyCredentials;
        private Label laEncryptionWarning;
        private Panel paMessage;
        private Panel paInput;

        /// <summary>
        /// Both addresses are stored before the form loads, because Load reads them. CallURI must
        /// not be null since its AbsoluteUri is read unguarded, while a null ProxyURI is shown as
        /// "&lt;unknown proxy&gt;".
        /// </summary>
        public static DialogResult ShowProxyAuthDialog(IWin32Window owner, Uri ProxyURI, Uri CallURI)
        {
            if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("call ShowProxyAuthDialog()");
            FormProxyAuthDialog dialog = new FormProxyAuthDialog();
            dialog.fProxyURI = ProxyURI;
            dialog.fCallURI = CallURI;
            DialogResult result;
            // Without an owner, ShowDialog uses the currently active window as the owner.
            if (owner == null)
                result = dialog.ShowDialog();
            else
                result = dialog.ShowDialog(owner);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once the result has been read.
            dialog.Dispose();
            return result;
        }

        public static DialogResult ShowProxyAuthDialog(Uri ProxyURI, Uri CallURI)
        {
            return ShowProxyAuthDialog(null, ProxyURI, CallURI);
        }

        public FormProxyAuthDialog()
        {
            InitializeComponent();
        }

        private void FormProxyAuthDialog_Load(object sender, EventArgs e)
        {
            Text = getRessourceString("FormCaption");
            this.laPromptMessage.Text = PrireFen.Format(getRessourceString("PromptMessage"), fProxyURI == null ? "<unknown proxy>" : fProxyURI.Authority, fCallURI.AbsoluteUri); // "Der Proxy \"{0}\" verlangt einen Benutzernamen und ein Passwort. Aufruf der SMS-Addin-API : \"{1}\"" with params;
            // The warning stays hidden, as InitializeComponent leaves it, unless the proxy is
            // unknown or its scheme is "http"; an "https" proxy shows no warning.
            this.laEncryptionWarning.Visible = (fProxyURI == null) || (fProxyURI.Scheme == Uri.UriSchemeHttp);
            this.laEncryptionWarning.Text = getRessourceString("SecurityWarning"); // ACHTUNG: Diese Daten werden unverschlüsselt an den Proxyserver gesendet.
            this.laProxyUser.Text = getRessourceString("LabelUser"); // Nutzername
            this.laProxyPass.Text = getRessourceString("LabelPass"); // Passwort
            this.cbSaveProxyCredentials.Text = getRessourceString("SaveCredentials"); // Zugangsdaten speichern
            this.buOk.Text = getRessourceString("BtnOKCaption");
            this.buCancel.Text = getRessourceString("BtnCancelCaption");
            // Both panels dock to the top, so the height becomes their stacked heights, e.g. 67 +
            // 129 = 196 with the designer sizes; the width is kept.
            this.Size = new Size(this.Size.Width, this.paMessage.Size.Height + this.paInput.Size.Height);
        } 

        private void buOk_Click(object sender, EventArgs e)
        {
            // The entries are handed over before DialogResult is set, because setting it closes
            // the modal dialog.
            Globals.PrireFen.setProxyAuth(this.tbProxyUser.Text, this.tbProxyPass.Text, this.cbSaveProxyCredentials.Checked);
            this.DialogResult = DialogResult.OK;
        }

        private void buCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void FormProxyAuthDialog_Shown(object sender, EventArgs e)
        {
            this.tbProxyUser.Text = "";
            this.tbProxyUser.Focus();
            this.tbProxyPass.Text = "";
            this.cbSaveProxyCredentials.Checked = false;
        }

        private String getRessourceString(String aStrID)
        {
            // Keys carry this form's prefix, e.g. "PromptMessage" is read as
            // "FormProxyAuthDialog_PromptMessage".
            return Globals.PrireFen.readRessourceString("FormProxyAuthDialog_" + aStrID);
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
            this.buOk = new Button();
            this.buCancel = new Button();
            this.laPromptMessage = new Label();
            this.laProxyUser = new Label();
            this.laProxyPass = new Label();
            this.tbProxyUser = new TextBox();
            this.tbProxyPass = new TextBox();
            this.cbSaveProxyCredentials = new CheckBox();
            this.laEncryptionWarning = new Label();
            this.paMessage = new Panel();
            this.paInput = new Panel();
            this.paMessage.SuspendLayout();
            this.paInput.SuspendLayout();
            this.SuspendLayout();

            this.buOk.Location = new Point(259, 96);
            this.buOk.Name = "buOk";
            this.buOk.Size = new Size(75, 23);
            this.buOk.TabIndex = 5;
            this.buOk.Text = "Ok";
            this.buOk.UseVisualStyleBackColor = true;
            this.buOk.Click += new EventHandler(this.buOk_Click);

            this.buCancel.DialogResult = DialogResult.Cancel;
            this.buCancel.Location = new Point(340, 96);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new Size(75, 23);
            this.buCancel.TabIndex = 4;
            this.buCancel.Text = "Abbrechen";
            this.buCancel.UseVisualStyleBackColor = true;
            this.buCancel.Click += new EventHandler(this.buCancel_Click);

            this.laPromptMessage.Location = new Point(15, 14);
            this.laPromptMessage.Name = "laPromptMessage";
            this.laPromptMessage.Size = new Size(425, 27);
            this.laPromptMessage.TabIndex = 6;
            this.laPromptMessage.Text = "Der Proxy \"{0}\" verlangt einen Benutzernamen und ein Passwort. Aufruf der SMS-Addin-API : \"{1}\"";

            this.laProxyUser.Location = new Point(12, 18);
            this.laProxyUser.Name = "laProxyUser";
            this.laProxyUser.Size = new Size(107, 13);
            this.laProxyUser.TabIndex = 7;
            this.laProxyUser.Text = "Nutzername";
            this.laProxyUser.TextAlign = ContentAlignment.TopRight;

            this.laProxyPass.Location = new Point(15, 44);
            this.laProxyPass.Name = "laProxyPass";
            this.laProxyPass.Size = new Size(104, 13);
            this.laProxyPass.TabIndex = 8;
            this.laProxyPass.Text = "Passwort";
            this.laProxyPass.TextAlign = ContentAlignment.TopRight;

            this.tbProxyUser.Location = new Point(125, 15);
            this.tbProxyUser.Name = "tbProxyUser";
            this.tbProxyUser.Size = new Size(254, 20);
            this.tbProxyUser.TabIndex = 9;

            this.tbProxyPass.Location = new Point(125, 41);
            this.tbProxyPass.Name = "tbProxyPass";
            this.tbProxyPass.PasswordChar = '*';
            this.tbProxyPass.Size = new Size(254, 20);
            this.tbProxyPass.TabIndex = 10;

            this.cbSaveProxyCredentials.AutoSize = true;
            this.cbSaveProxyCredentials.Location = new Point(125, 67);
            this.cbSaveProxyCredentials.Name = "cbSaveProxyCredentials";
            this.cbSaveProxyCredentials.Size = new Size(144, 17);
            this.cbSaveProxyCredentials.TabIndex = 11;
            this.cbSaveProxyCredentials.Text = "Zugangsdaten speichern";
            this.cbSaveProxyCredentials.UseVisualStyleBackColor = true;

            this.laEncryptionWarning.ForeColor = Color.Red;
            this.laEncryptionWarning.Location = new Point(18, 51);
            this.laEncryptionWarning.Name = "laEncryptionWarning";
            this.laEncryptionWarning.Size = new Size(422, 16);
            this.laEncryptionWarning.TabIndex = 12;
            this.laEncryptionWarning.Text = "ACHTUNG: Diese Daten werden unverschlüsselt an den Proxyserver gesendet.";
            this.laEncryptionWarning.Visible = false;

            this.paMessage.AutoSize = true;
            this.paMessage.Controls.Add(this.laPromptMessage);
            this.paMessage.Controls.Add(this.laEncryptionWarning);
            this.paMessage.Dock = DockStyle.Top;
            this.paMessage.Location = new Point(0, 0);
            this.paMessage.Name = "paMessage";
            this.paMessage.Size = new Size(452, 67);
            this.paMessage.TabIndex = 13;

            this.paInput.Controls.Add(this.laProxyUser);
            this.paInput.Controls.Add(this.buCancel);
            this.paInput.Controls.Add(this.cbSaveProxyCredentials);
            this.paInput.Controls.Add(this.buOk);
            this.paInput.Controls.Add(this.tbProxyPass);
            this.paInput.Controls.Add(this.laProxyPass);
            this.paInput.Controls.Add(this.tbProxyUser);
            this.paInput.Dock = DockStyle.Top;
            this.paInput.Location = new Point(0, 67);
            this.paInput.Name = "paInput";
            this.paInput.Size = new Size(452, 129);
            this.paInput.TabIndex = 14;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.buCancel;
            this.ClientSize = new Size(452, 213);
            this.Controls.Add(this.paInput);
            this.Controls.Add(this.paMessage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProxyAuthDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Authentifizierung erforderlich";
            this.TopMost = true;
            this.Load += new EventHandler(this.FormProxyAuthDialog_Load);
            this.Shown += new EventHandler(this.FormProxyAuthDialog_Shown);
            this.paMessage.ResumeLayout(false);
            this.paInput.ResumeLayout(false);
            this.paInput.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
