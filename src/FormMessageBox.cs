/*
 * Shows a modal message box whose captions come from the add-in's resources and whose text may
 * contain clickable links. Show sets the caption, text, button set, icon and resize mode through
 * private properties, then calls ShowDialog. Becoming visible triggers InvalidateGUI, which places
 * the icon, labels the three button slots and sizes the window. While the dialog is not resizable,
 * ContentsResized fits the text box to its content. A click on a slot is turned into the
 * DialogResult that the chosen MessageBoxButtons value gives that slot, which closes the dialog
 * and is returned by Show.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PrireFen
{
    public class FormMessageBox : Form
    {
        /// <summary>
        /// InvalidateGUI reads this for the captions, and the three click handlers read it to turn
        /// a slot into a DialogResult.
        /// </summary>
        private MessageBoxButtons fButtons;
        private MessageBoxIcon fMessageIcon;
        private bool fResizeable;

        private IContainer components;
        private Panel paContent;
        private RichTextBox rtbMessage;
        private PictureBox pbIcon;
        private Panel paButtonBar;
        private Button btnThree;
        private Button btnOne;
        private Button btnTwo;

        public FormMessageBox()
        {
            InitializeComponent();
        }

        private string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        private string Message
        {
            get { return rtbMessage.Text; }
            set { rtbMessage.Text = value; }
        }

        private MessageBoxButtons Buttons
        {
            get { return fButtons; }
            set { fButtons = value; }
        }

        private MessageBoxIcon MessageIcon
        {
            get { return fMessageIcon; }
            set
            {
                fMessageIcon = value;
                // Error and Stop share Hand's value, Warning shares Exclamation's and Information
                // shares Asterisk's, so these cases cover every named icon. None matches no case
                // and leaves pbIcon without an image.
                switch (fMessageIcon)
                {
                    case MessageBoxIcon.Hand: pbIcon.Image = SystemIcons.Error.ToBitmap(); break;
                    case MessageBoxIcon.Question: pbIcon.Image = SystemIcons.Question.ToBitmap(); break;
                    case MessageBoxIcon.Exclamation: pbIcon.Image = SystemIcons.Warning.ToBitmap(); break;
                    case MessageBoxIcon.Asterisk: pbIcon.Image = SystemIcons.Information.ToBitmap(); break;
                }
            }
        }

        private bool Resizeable
        {
            get { return fResizeable; }
            set { fResizeable = value; }
        }

        /// <summary>
        /// Lays the dialog out from the current property values. It runs each time the form becomes
        /// visible, which is after Show has set all of them.
        /// </summary>
        private void InvalidateGUI()
        {
            // The message starts 10 pixels in, or after the icon column when an icon is shown:
            // with the 44-pixel-wide pbIcon, Left becomes 54, the designer position.
            int padding = 10;
            if (fMessageIcon != MessageBoxIcon.None)
            {
                pbIcon.Visible = true;
                padding += pbIcon.Width;
            }
            else
            {
                pbIcon.Visible = false;
            }


            rtbMessage.Left = padding;
            // btnOne is the rightmost button (x 255), btnTwo is next (169) and btnThree is
            // leftmost (83), so buttons fill from the right and btnThree only shows for
            // AbortRetryIgnore and YesNoCancel. Select picks the button focused first, e.g. the
            // Yes slot for YesNo. These captions must stay in step with the results set in the
            // click handlers.
            switch (fButtons)
            {
                case MessageBoxButtons.OK:
                    btnThree.Visible = false; btnThree.Text = getRessourceString("BtnNone"); // "-Kein Text-";                                                        
                    btnTwo.Visible = false; btnTwo.Text = getRessourceString("BtnNone"); // "-Kein Text-";
                    btnOne.Visible = true; btnOne.Text = getRessourceString("BtnOK"); // "Ok";
                    btnOne.Select();
                    break;
                case MessageBoxButtons.OKCancel:
                    btnThree.Visible = false; btnThree.Text = getRessourceString("BtnNone"); // "-Kein Text-";
                    btnTwo.Visible = true; btnTwo.Text = getRessourceString("BtnOK"); // "Ok";
                    btnTwo.Select();
                    btnOne.Visible = true; btnOne.Text = getRessourceString("BtnCancel"); // "Abbrechen";
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    btnThree.Visible = true; btnThree.Text = getRessourceString("BtnAbort"); // "Abbruch";
                    btnTwo.Visible = true; btnTwo.Text = getRessourceString("BtnRetry"); // "Wiederholen";
                    btnTwo.Select();
                    btnOne.Visible = true; btnOne.Text = getRessourceString("BtnIgnore"); // "Ignorieren";
                    break;
                case MessageBoxButtons.YesNoCancel:
                    btnThree.Visible = true; btnThree.Text = getRessourceString("BtnYes"); // "Ja";
                    btnThree.Select();
                    btnTwo.Visible = true; btnTwo.Text = getRessourceString("BtnNo"); // "Nein";
                    btnOne.Visible = true; btnOne.Text = getRessourceString("BtnCancel"); // "Abbrechen";
                    break;
                case MessageBoxButtons.YesNo:
                    btnThree.Visible = false; btnThree.Text = getRessourceString("BtnNone"); // "-Kein Text-";
                    btnTwo.Visible = true; btnTwo.Text = getRessourceString("BtnYes"); // "Ja";
                    btnTwo.Select();
                    btnOne.Visible = true; btnOne.Text = getRessourceString("BtnNo"); // "Nein";
                    break;
                case MessageBoxButtons.RetryCancel:
                    btnThree.Visible = false; btnThree.Text = getRessourceString("BtnNone"); // "-Kein Text-";
                    btnTwo.Visible = true; btnTwo.Text = getRessourceString("BtnRetry"); // "Wiederholen";
                    btnTwo.Select();
                    btnOne.Visible = true; btnOne.Text = getRessourceString("BtnCancel"); // "Abbrechen";
                    break;
            }

            // Fits the client area around the message and the button bar. With an icon and a 260
            // by 64 message this is 54 + 260 + 5 = 319 wide and 64 + 10 + 40 = 114 high.
            ClientSize = new Size(rtbMessage.Left + rtbMessage.Width + 5, rtbMessage.Height + 10+paButtonBar.Height);

            // This runs after sizing, so the dialog opens at the fitted size. Lifting MaximumSize
            // and anchoring the message on all sides then lets it grow with the sizable border.
            if (Resizeable)
            {
                rtbMessage.MaximumSize = new Size(0, 0);
                rtbMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                this.FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        /// <summary>
        /// Resizeable also turns off the fit-to-content sizing in rtbMessage_ContentsResized.
        /// stifleDebug suppresses this trace even when debugging is enabled.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool Resizeable = false, bool stifleDebug = false)
        {
            if (Globals.PrireFen.DebugEnabled && !stifleDebug) Globals.PrireFen.DebugWrite("call FormMessageBox.Show(" + Environment.NewLine + "\ttext : " + text + Environment.NewLine + "\tcaption : " + caption + Environment.NewLine + "\tbuttons : " + buttons + Environment.NewLine + "\ticon : " + icon + Environment.NewLine + ")");
            // The initializer runs after the constructor, so the controls already exist when
            // MessageIcon loads the icon image and Message fills rtbMessage.
            FormMessageBox messagebox = new FormMessageBox { Caption = caption, Message = text, Buttons = buttons, MessageIcon = icon, Resizeable = Resizeable, DialogResult = DialogResult.Cancel };
            DialogResult result = messagebox.ShowDialog();
            // The form is disposed by hand because a modally shown form is not disposed on close;
            // the result is read first.
            messagebox.Dispose();
            return result;
        }

        /// <summary>
        /// For a fixed-size dialog, the text box takes the size its content needs. Its MinimumSize
        /// of 260 by 64 and MaximumSize of 350 by 200 clamp that size, and longer text scrolls
        /// vertically.
        /// </summary>
        private void rtbMessage_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            if (!Resizeable)
            {
                RichTextBox rtb = (RichTextBox)sender;
                rtb.Width = e.NewRectangle.Width;
                rtb.Height = e.NewRectangle.Height;
            }
        }

        /// <summary>
        /// VisibleChanged also fires when the form hides, so the layout is only rebuilt when the
        /// form becomes visible.
        /// </summary>
        private void FormMessageBox_VisibleChanged(object sender, EventArgs e)
        {
            Form c = (Form)sender;
            if (c.Visible) InvalidateGUI();
        }
        /// <summary>
        /// Each slot's result depends on fButtons and mirrors the captions set in InvalidateGUI.
        /// Setting DialogResult closes the modal form.
        /// </summary>
        private void btnThree_Click(object sender, EventArgs e)
        {
            switch (fButtons)
            {
                case MessageBoxButtons.OK: DialogResult = DialogResult.Cancel; break;
                case MessageBoxButtons.OKCancel: DialogResult = DialogResult.Cancel; break;
                case MessageBoxButtons.AbortRetryIgnore: DialogResult = DialogResult.Abort; break;
                case MessageBoxButtons.YesNoCancel: DialogResult = DialogResult.Yes; break;
                case MessageBoxButtons.YesNo: DialogResult = DialogResult.Cancel; break;
                case MessageBoxButtons.RetryCancel: DialogResult = DialogResult.Cancel; break;
            }
        }

        private void btnTwo_Click(object sender, EventArgs e)
        {
            switch (fButtons)
            {
                case MessageBoxButtons.OK: DialogResult = DialogResult.Cancel; break;
                case MessageBoxButtons.OKCancel: DialogResult = DialogResult.OK; break;
                case MessageBoxButtons.AbortRetryIgnore: DialogResult = DialogResult.Retry; break;
                case MessageBoxButtons.YesNoCancel: DialogResult = DialogResult.No; break;
                case MessageBoxButtons.YesNo: DialogResult = DialogResult.Yes; break;
                case MessageBoxButtons.RetryCancel: DialogResult = DialogResult.Retry; break;
            }
        }

        /// <summary>
        /// btnOne, the rightmost button, gives OK, Cancel, Ignore or No, depending on the button
        /// set.
        /// </summary>
        private void btnOne_Click(object sender, EventArgs e)
        {
            switch (fButtons)
            {
                case MessageBoxButtons.OK: DialogResult = DialogResult.OK; break;
                case MessageBoxButtons.OKCancel: DialogResult = DialogResult.Cancel; break;
                case MessageBoxButtons.AbortRetryIgnore: DialogResult = DialogResult.Ignore; break;
                case MessageBoxButtons.YesNoCancel: DialogResult = DialogResult.Cancel; break;
                case MessageBoxButtons.YesNo: DialogResult = DialogResult.No; break;
                case MessageBoxButtons.RetryCancel: DialogResult = DialogResult.Cancel; break;
            }
        }

        /// <summary>
        /// RichTextBox detects URLs by default, so an address in the message becomes a link. Its
        /// text is passed to Process.Start, which opens it with the system's handler for that
        /// scheme.
        /// </summary>
        private void rtbMessage_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Process.Start(e.LinkText);
        }

        /// <summary>
        /// Keys carry this form's prefix, e.g. "BtnOK" is read as "FormMessageBox_BtnOK".
        /// </summary>
        private String getRessourceString(String aStrID)
        {
            return Globals.PrireFen.readRessourceString("FormMessageBox_" + aStrID);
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
            this.paContent = new Panel();
            this.rtbMessage = new RichTextBox();
            this.pbIcon = new PictureBox();
            this.paButtonBar = new Panel();
            this.btnThree = new Button();
            this.btnOne = new Button();
            this.btnTwo = new Button();
            this.paContent.SuspendLayout();
            ((ISupportInitialize)this.pbIcon).BeginInit();
            this.paButtonBar.SuspendLayout();
            this.SuspendLayout();

            this.paContent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.paContent.BackColor = SystemColors.ControlLightLight;
            this.paContent.Controls.Add(this.rtbMessage);
            this.paContent.Controls.Add(this.pbIcon);
            this.paContent.Dock = DockStyle.Fill;
            this.paContent.Location = new Point(0, 0);
            this.paContent.Name = "paContent";
            this.paContent.Size = new Size(342, 131);
            this.paContent.TabIndex = 4;

            this.rtbMessage.BackColor = SystemColors.ControlLightLight;
            this.rtbMessage.BorderStyle = BorderStyle.None;
            this.rtbMessage.Font = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rtbMessage.Location = new Point(54, 5);
            this.rtbMessage.Margin = new Padding(5);
            this.rtbMessage.MaximumSize = new Size(350, 200);
            this.rtbMessage.MinimumSize = new Size(260, 64);
            this.rtbMessage.Name = "rtbMessage";
            this.rtbMessage.ReadOnly = true;
            this.rtbMessage.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.rtbMessage.Size = new Size(260, 64);
            this.rtbMessage.TabIndex = 3;
            this.rtbMessage.Text = "Test für verschieden Anzeigescheiss\nHttp://test.de\n{\\field{\\*\\fldinst { HYPERLINK \"http://www.google.com\" }}{\\fldrslt {GOOGLE}}}";
            this.rtbMessage.ContentsResized += new ContentsResizedEventHandler(this.rtbMessage_ContentsResized);
            this.rtbMessage.LinkClicked += new LinkClickedEventHandler(this.rtbMessage_LinkClicked);

            this.pbIcon.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.pbIcon.BackgroundImageLayout = ImageLayout.None;
            this.pbIcon.Location = new Point(5, 5);
            this.pbIcon.Margin = new Padding(5, 5, 0, 5);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new Size(44, 81);
            this.pbIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbIcon.TabIndex = 2;
            this.pbIcon.TabStop = false;

            this.paButtonBar.BackColor = SystemColors.Control;
            this.paButtonBar.Controls.Add(this.btnThree);
            this.paButtonBar.Controls.Add(this.btnOne);
            this.paButtonBar.Controls.Add(this.btnTwo);
            this.paButtonBar.Dock = DockStyle.Bottom;
            this.paButtonBar.Location = new Point(0, 91);
            this.paButtonBar.Name = "paButtonBar";
            this.paButtonBar.Size = new Size(342, 40);
            this.paButtonBar.TabIndex = 7;

            this.btnThree.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnThree.Location = new Point(83, 8);
            this.btnThree.Name = "btnThree";
            this.btnThree.Size = new Size(80, 25);
            this.btnThree.TabIndex = 6;
            this.btnThree.Text = "btnThree";
            this.btnThree.UseVisualStyleBackColor = true;
            this.btnThree.Click += new EventHandler(this.btnThree_Click);

            this.btnOne.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOne.Location = new Point(255, 8);
            this.btnOne.Name = "btnOne";
            this.btnOne.Size = new Size(80, 25);
            this.btnOne.TabIndex = 5;
            this.btnOne.Text = "btnOne";
            this.btnOne.UseVisualStyleBackColor = true;
            this.btnOne.Click += new EventHandler(this.btnOne_Click);

            this.btnTwo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnTwo.Location = new Point(169, 8);
            this.btnTwo.Name = "btnTwo";
            this.btnTwo.Size = new Size(80, 25);
            this.btnTwo.TabIndex = 4;
            this.btnTwo.Text = "btnTwo";
            this.btnTwo.UseVisualStyleBackColor = true;
            this.btnTwo.Click += new EventHandler(this.btnTwo_Click);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(342, 131);
            this.Controls.Add(this.paButtonBar);
            this.Controls.Add(this.paContent);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMessageBox";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "BoxHeader";
            this.TopMost = true;
            this.VisibleChanged += new EventHandler(this.FormMessageBox_VisibleChanged);
            this.paContent.ResumeLayout(false);
            ((ISupportInitialize)this.pbIcon).EndInit();
            this.paButtonBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
