/*
 * Asks the user for the password that protects the settings. ShowPasswordDialog creates the form,
 * shows it modally, hands the entry back through its out parameter and disposes the form. The Load
 * handler fills every caption from the add-in's resource strings. Ok closes with OK, Cancel or Esc
 * closes with Cancel; the caller compares the entry with the stored setting password.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrireFen
{
    public class FormPasswordDialog : Form
    {
        private IContainer components;
        private Button buOk;
        private Button buCancel;
        private Label laPromptMessage;
        private TextBox tbPassword;

        /// <summary>
        /// aPassword holds the entry when the result is OK, otherwise an empty string.
        /// </summary>
        public static DialogResult ShowPasswordDialog(IWin32Window owner, out string aPassword)
        {
            if (Globals.PrireFen.DebugEnabled) Globals.PrireFen.DebugWrite("call ShowPasswordDialog()");
            FormPasswordDialog dialog = new FormPasswordDialog();
            DialogResult result;
            // Without an owner, ShowDialog uses the currently active window as the owner.
            if (owner == null)
                result = dialog.ShowDialog();
            else
                result = dialog.ShowDialog(owner);
            aPassword = (result == DialogResult.OK) ? dialog.tbPassword.Text : "";
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once the entry has been read.
            dialog.Dispose();
            return result;
        }

        public FormPasswordDialog()
        {
            InitializeComponent();
        }

        private void FormPasswordDialog_Load(object sender, EventArgs e)
        {
            Text = getRessourceString("FormCaption");
            this.laPromptMessage.Text = getRessourceString("PromptMessage");
            this.buOk.Text = getRessourceString("BtnOKCaption");
            this.buCancel.Text = getRessourceString("BtnCancelCaption");
        }

        private void FormPasswordDialog_Shown(object sender, EventArgs e)
        {
            this.tbPassword.Text = "";
            this.tbPassword.Focus();
        }

        private void buOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void buCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private String getRessourceString(String aStrID)
        {
            // Keys carry this form's prefix, e.g. "PromptMessage" is read as
            // "FormPasswordDialog_PromptMessage".
            return Globals.PrireFen.readRessourceString("FormPasswordDialog_" + aStrID);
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
            this.tbPassword = new TextBox();
            this.SuspendLayout();

            this.laPromptMessage.Location = new Point(12, 12);
            this.laPromptMessage.Name = "laPromptMessage";
            this.laPromptMessage.Size = new Size(296, 30);
            this.laPromptMessage.TabIndex = 3;
            this.laPromptMessage.Text = "Bitte geben Sie das Kennwort für die Einstellungen ein.";

            this.tbPassword.Location = new Point(15, 45);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new Size(293, 20);
            this.tbPassword.TabIndex = 0;
            this.tbPassword.UseSystemPasswordChar = true;

            this.buOk.Location = new Point(152, 75);
            this.buOk.Name = "buOk";
            this.buOk.Size = new Size(75, 23);
            this.buOk.TabIndex = 1;
            this.buOk.Text = "Ok";
            this.buOk.UseVisualStyleBackColor = true;
            this.buOk.Click += new EventHandler(this.buOk_Click);

            this.buCancel.DialogResult = DialogResult.Cancel;
            this.buCancel.Location = new Point(233, 75);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new Size(75, 23);
            this.buCancel.TabIndex = 2;
            this.buCancel.Text = "Abbrechen";
            this.buCancel.UseVisualStyleBackColor = true;
            this.buCancel.Click += new EventHandler(this.buCancel_Click);

            this.AcceptButton = this.buOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buCancel;
            this.ClientSize = new Size(320, 110);
            this.Controls.Add(this.laPromptMessage);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.buOk);
            this.Controls.Add(this.buCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPasswordDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Kennwort";
            this.TopMost = true;
            this.Load += new EventHandler(this.FormPasswordDialog_Load);
            this.Shown += new EventHandler(this.FormPasswordDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
