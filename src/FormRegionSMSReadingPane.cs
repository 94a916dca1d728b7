/*
 * Holds the delivery-report state enum, the control fields and the constructor of the SMS reading
 * pane, whose other half builds the controls and fills them from the Outlook item.
 * InitializeComponent creates most fields, while the Load handler creates the two MSISDNEditBox
 * fields and hides their placeholders. initGUI later casts the SMSDLRState<i> user properties to
 * DLRStates to pick each row's icon and message.
 */
namespace PrireFen
{
    [System.ComponentModel.ToolboxItem(false)]
    internal partial class FormRegionSMSReadingPane
    {
        // Zustände der Auslieferungsberichte, wie sie in SMSDLRState<i> stehen.
        // cbTimerDLRPull speichert 2..6, der Sendevorgang im Composer setzt dlrUnknown (gesendet, noch kein Bericht) oder dlrError (Senden fehlgeschlagen).
        public enum DLRStates
        {
            /// <summary>
            /// initGUI reads the state with a default of 0, so a missing SMSDLRState&lt;i&gt; shows
            /// as dlrUnknown, while a value outside 0..7 falls to the default case with the send
            /// icon and an empty message.
            /// </summary>
            dlrUnknown = 0,
            dlrRejected = 1,
            dlrSuccess = 2,
            dlrDelayed = 3,
            dlrFailed = 4,
            dlrTimeout = 5,
            dlrExpired = 6,
            dlrError = 7
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These stay null until the Load handler runs, and initGUI relies on both being set before
        /// it writes their BackColor and Text.
        /// </summary>
        private MSISDNEditBox fFromMSISDNEditBox;
        private MSISDNEditBox fToMSISDNEditBox;

        // DLR-Bereich: aufgeklappt (true) / zugeklappt (false) und die Höhe im aufgeklappten Zustand
        private bool fToggleDLRInfo;
        /// <summary>
        /// Collapsing saves the current height here before shrinking the panel to
        /// splitDLRInfo.MinSize (30), and expanding restores it, e.g. 110 to 30 and back to 110.
        /// </summary>
        private int fToggleDLRHeight;

        private System.Windows.Forms.Panel paInfo;
        private System.Windows.Forms.RichTextBox fFromMSISDNEditBoxPlaceholder;
        private System.Windows.Forms.Label laSendDateLabel;
        private System.Windows.Forms.Label laSendToLabel;
        private System.Windows.Forms.Label laSendDateValue;
        private System.Windows.Forms.Panel paSendInfo;
        private System.Windows.Forms.RichTextBox fToMSISDNEditBoxPlaceholder;
        private System.Windows.Forms.RichTextBox rtbSMSMessage;
        private System.Windows.Forms.Panel paBody;
        private System.Windows.Forms.Panel paDLRInfo;
        private System.Windows.Forms.DataGridView dgvDLRList;
        private System.Windows.Forms.DataGridViewImageColumn colSMSStateIcon;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMSISDN;
        private System.Windows.Forms.DataGridViewTextBoxColumn colContact;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDeliverDescription;
        private System.Windows.Forms.Button buToggleDLRInfo;
        private System.Windows.Forms.Label laDLRInfoCaption;
        private System.Windows.Forms.Splitter splitDLRInfo;
        private System.Windows.Forms.ToolStrip toolStripActionButtons;
        private System.Windows.Forms.ToolStripButton tbActionReply;
        private System.Windows.Forms.ToolStripSplitButton tbActionForward;
        private System.Windows.Forms.ToolStripMenuItem tbActionForwardAsSMS;
        private System.Windows.Forms.ToolStripMenuItem tbActionForwardAsMail;
        private System.Windows.Forms.ToolStripButton tbActionUndock;
        private System.Windows.Forms.ToolStripButton tbActionDiscard;

        public FormRegionSMSReadingPane(Microsoft.Office.Interop.Outlook.FormRegion formRegion)
            : base(Globals.Factory, formRegion)
        {
            InitializeComponent();
            // der DLR-Bereich startet aufgeklappt in der Höhe aus dem Designer (initGUI klappt ihn über toggleDLRInfo auf)
            fToggleDLRInfo = false;
            // The designer height is 110, so the single toggleDLRInfo call in initGUI expands the
            // panel to 110.
            fToggleDLRHeight = paDLRInfo.Size.Height;
        }

        public partial class FormRegionSMSReadingPaneFactory
        {
            /// <summary>
            /// Set once in the factory constructor and filled by InitializeManifest.
            /// </summary>
            private Microsoft.Office.Tools.Outlook.FormRegionManifest _Manifest;
        }
    }
}
