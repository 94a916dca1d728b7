/*
 * Serves the Outlook ribbon for the main window and for mail compose windows. GetCustomUI hands
 * Outlook the embedded ribbon XML, the load callbacks keep each IRibbonUI, and the other callbacks
 * answer visible, pressed, enabled and label queries and handle button actions. Most compose
 * callbacks first fetch the active inspector's mail item through GetCurrentItem and act only when
 * its message class is IPM.SMS; they then forward to that inspector's SMS composer form region.
 * After an action that changes state, Invalidate makes Outlook call the get-callbacks again, so
 * the shown state is read afresh from the composer and the global settings.
 */
using System;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using System.Resources;


namespace PrireFen
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class RibbonCustomManager : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Stays null until Outlook calls the matching load callback; Invalidate skips a null
        /// ribbon.
        /// </summary>
        public Office.IRibbonUI RibbonExplorer;
        public Office.IRibbonUI RibbonComposer;

        public RibbonCustomManager()
        {

        }

        #region IRibbonExtensibility Member

        /// <summary>
        /// Outlook calls this once per ribbon type. Only the compose-mail and explorer IDs get
        /// markup; every other ID gets an empty string, so no custom ribbon appears there. A
        /// matched ID whose embedded resource is missing yields null from GetResourceText.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            string tmpRibbon = string.Empty;
            switch (ribbonID)
            {
                case "Microsoft.Outlook.Mail.Compose":
                    tmpRibbon = GetResourceText("PrireFen.RibbonSMSComposer.xml");
                    break;
                case "Microsoft.Outlook.Explorer":
                    tmpRibbon = GetResourceText("PrireFen.RibbonSMSExplorer.xml");
                    break;
            }
            return tmpRibbon;
        }

        #endregion

        #region Helper
        /// <summary>
        /// Invalidates (ie. refreshes) the ribbons for explorers and inspectors
        /// </summary>
        public void Invalidate()
        {
            // Manual actions can require updating of controls that reside on the explorer ribbon.
            // The Ribbon.Invalidate method marks the loaded ribbons as requiring an update and triggers the GetContent callback for 
            // dynamic visual elements.
            if (RibbonExplorer != null) RibbonExplorer.Invalidate();

            if (RibbonComposer != null) RibbonComposer.Invalidate();
        }
        #endregion

        #region Ribbon Callbacks
        /// <summary>
        /// Stores the explorer ribbon handle so Invalidate can refresh it later;
        /// RibbonComposer_Load does the same for compose windows.
        /// </summary>
        public void RibbonExplorer_Load(Office.IRibbonUI ribbonUI)
        {
            RibbonExplorer = ribbonUI;
        }

        public void RibbonComposer_Load(Office.IRibbonUI ribbonUI)
        {
            RibbonComposer = ribbonUI;
        }

        /// <summary>
        /// This and OnGetVisibleDefault are exact opposites: an SMS item shows the custom controls,
        /// while no item or any other message class shows the default ones.
        /// </summary>
        public bool OnGetVisibleCustom(Office.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            return tmpItem != null && tmpItem.MessageClass == "IPM.SMS";
        }

        public bool OnGetVisibleDefault(Office.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            return tmpItem == null || tmpItem.MessageClass != "IPM.SMS";
        }

        public void OnActionBuAddressBook(Office.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            // Non-SMS items are left alone, so the FormRegions lookup below is reached only for an
            // SMS item.
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return;
            // The form region collection is indexed by the active inspector, so the action goes to
            // the composer of the window in front.
            Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.OpenSelectDlg();
            this.Invalidate();
        }

        public void OnActionBuCheckNames(Office.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return;
            Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.CheckNames();
            this.Invalidate();
        }

        public void OnActionBuRefreshPrepaidInfo(Office.IRibbonControl control)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Re-reads account data with the stored user ID and password. The ribbon is
                // refreshed only when that call reports success, and the finally block restores
                // the cursor even if the call throws.
                if (Globals.PrireFen.refreshAccountInfo(Globals.PrireFen.UserID, Globals.PrireFen.UserPass))
                {
                    this.Invalidate();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void OnActionBuToggleSourceEdit(Office.IRibbonControl control, bool flip)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return;
            Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.ToggleSourceEdit();
            this.Invalidate();
        }

        public bool OnGetVisibleSourceEdit(Office.IRibbonControl control)
        {
            // VisibilityComposerSourceEditor values 2 and 3 hide the source-edit toggle; any other
            // value shows it.
            return Globals.PrireFen.VisibilityComposerSourceEditor != 2 && Globals.PrireFen.VisibilityComposerSourceEditor != 3;
        }

        public bool OnGetPressedBuToggleSourceEdit(Office.IRibbonControl control)
        {

            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return false;
            // The pressed state mirrors whether the composer currently shows the source editor, so
            // it stays in step after ToggleSourceEdit and Invalidate.
            return Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.SourceEditVisible;
        }

        public void OnActionBuToggleDeliverOn(Office.IRibbonControl control, bool flip)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return;
            Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.ToggleDeliverOn();
            this.Invalidate();
        }

        public bool OnGetPressedBuToggleDeliverOn(Office.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return false;
            return Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.DeliverOnVisible;
        }

        public bool OnGetVisiblePrepaidInfo(Office.IRibbonControl control)
        {
            // Both flags must be true for the prepaid controls to show.
            return Globals.PrireFen.AccInfoPrepaidEnabled && Globals.PrireFen.EnablePrepaidInfo;
        }

        public void OnActionBuOpenPortalLinkPrepaid(Office.IRibbonControl control)
        {
            // Opens the top-up page through the shell, with the current user ID appended to the
            // query string.
            System.Diagnostics.Process.Start("https://portal.smsvendor.example/topup/?u=" + Globals.PrireFen.UserID);
        }

        public string OnGetLabelPrepaidBalance(Office.IRibbonControl control)
        {
            // The balance is printed with two decimals and a dot separator whatever the user's
            // locale, so 12.5 becomes "12.50". It is then inserted into the localized label
            // template.
            return string.Format(getRessourceString("PrepaidBalanceLabel"), Globals.PrireFen.AccInfoPrepaidBalance.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        }

        public bool OnGetEnabledBuCutCopy(Office.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return false;
            // Cut and copy follow the composer's CopyClipboardMode flag; with no SMS item both
            // stay disabled.
            return Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.CopyClipboardMode;
        }

        public void OnActionBuCut(Office.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return;
            Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.Cut();
            this.Invalidate();
        }

        public void OnActionBuCopy(Office.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return;
            Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.Copy();
            this.Invalidate();
        }

        public bool OnGetEnabledBuPaste(Office.IRibbonControl control)
        {
            // Paste is enabled whenever the clipboard holds text, even outside an SMS item;
            // OnActionBuPaste still checks the item type before it acts.
            return Clipboard.ContainsText();
        }

        public void OnActionBuPaste(Office.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return;
            // Checked again because the clipboard may have changed since Outlook last asked
            // OnGetEnabledBuPaste.
            if (Clipboard.ContainsText())
            {
                Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.Paste(Clipboard.GetText(TextDataFormat.Text));
                this.Invalidate();
            }
        }

        public void OnChangeMaxMessageCount(Office.IRibbonControl control, string text)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return;

            int newValue = 7;
            // Non-numeric text makes Convert.ToInt32 throw before the assignment, so the composer
            // keeps its old value and the empty catch swallows the error. Invalidate then makes
            // the edit box show the current value again, so typing "abc" reverts to what
            // MaxConcatMessageCount holds.
            try
            {
                newValue = Convert.ToInt32(text);
                Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.MaxConcatMessageCount = newValue;
            }
            catch { }
            Invalidate();
        }

        public bool OnGetVisibleEBMaxMessageCount(Office.IRibbonControl control)
        {
            return Globals.PrireFen.EnableMaxMessageCountEditor;
        }

        public string OnGetTextMaxMessageCount(Office.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.MailItem tmpItem = GetCurrentItem();
            // Falls back to the text "7" when no SMS item is open.
            if (tmpItem == null || tmpItem.MessageClass != "IPM.SMS")
                return "7";
            return Convert.ToString(Globals.FormRegions[Globals.PrireFen.Application.ActiveInspector()].frmSMSComposer.MaxConcatMessageCount);
        }

        public void BuOpenSMSComposer_Click(Office.IRibbonControl control)
        {
            // While setup is still needed, the settings dialog opens instead. After OK there, its
            // control.Id check calls back here, so the composer opens once setup is done.
            if (Globals.PrireFen.SetupNeeded)
            {
                this.BuOpenSMSSettings_Click(control);
            }
            else
            {
                Microsoft.Office.Interop.Outlook.Application mOutlook = new Microsoft.Office.Interop.Outlook.Application();

                Microsoft.Office.Interop.Outlook.MailItem mMailItem =
                    mOutlook.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;

                // Setting the SMS message class before Display is what makes the SMS callbacks
                // treat this item as an SMS; Display(false) opens it without blocking.
                mMailItem.MessageClass = "IPM.SMS";
                mMailItem.Display(false);

                this.Invalidate();
            }
        }

        public void BuOpenSMSSettings_Click(Office.IRibbonControl control)
        {
            // Settings do not open until the add-in reports it is initialized; a notice is shown
            // instead.
            if (Globals.PrireFen.Initialized == false)
            {
                FormMessageBox.Show(getRessourceString("WaitForStartupMsg"), getRessourceString("WaitForStartupHdr"), MessageBoxButtons.OK, MessageBoxIcon.Information, false, false);
                return;
            }
            FormSMSSettings tmpFrmSettings = new FormSMSSettings();
            // With a settings password enabled, the dialog opens only after the entered password
            // equals SettingPass. A wrong password or a cancelled prompt disposes the unused form
            // and returns.
            if (Globals.PrireFen.EnableSettingPass)
            {
                string tmpPass = "";
                if (FormPasswordDialog.ShowPasswordDialog(tmpFrmSettings, out tmpPass) == DialogResult.OK)
                {
                    if (tmpPass != Globals.PrireFen.SettingPass)
                    {
                        FormMessageBox.Show(getRessourceString("SettingsPasswordNotMatchMsg"), getRessourceString("SettingsPasswordNotMatchHdr"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                        tmpFrmSettings.Dispose();
                        return;
                    }
                }
                else
                {
                    tmpFrmSettings.Dispose();
                    return;
                }
            }
            // ShowDialog blocks until the form closes; the form is disposed right after, and only
            // its result is kept.
            DialogResult tmpSettingsResult = tmpFrmSettings.ShowDialog();
            tmpFrmSettings.Dispose();           

            this.Invalidate();
            // Opening the composer follows only when the settings were confirmed and the call came
            // from the composer button, which completes the setup-needed path of
            // BuOpenSMSComposer_Click.
            if (tmpSettingsResult == DialogResult.OK && control.Id == "BuOpenSMSComposer")
                this.BuOpenSMSComposer_Click(control);
        }
        #endregion

        #region Outlook
        /// <summary>
        /// Returns null when there is no active inspector or its item is not a MailItem. A missing
        /// inspector makes the CurrentItem access throw inside the try, and the exception is
        /// swallowed; the as-cast yields null for other item types.
        /// </summary>
        public Microsoft.Office.Interop.Outlook.MailItem GetCurrentItem()
        {
            Microsoft.Office.Interop.Outlook.MailItem objitem = null;

            try
            {
                objitem =
                    Globals.PrireFen.Application.ActiveInspector().CurrentItem as Microsoft.Office.Interop.Outlook.MailItem;
            }
            catch (System.Exception)
            {
            }
            return objitem;
        }
        #endregion

        #region cntx Tab Actions
        public System.Drawing.Bitmap OnGetImage(Office.IRibbonControl control)
        {
            switch (control.Id)
            {
                // Returns a fresh Bitmap copy of the resource on each call; other controls get no
                // image.
                case "BuOpenSMSComposer": return new System.Drawing.Bitmap(global::PrireFen.Properties.Resources.SMSIcon_48);
                default: return null;
            }
        }
        #endregion

        #region RibbonCommandFunctions

        /// <summary>
        /// Text callbacks build the resource key from the control ID plus a suffix; for example,
        /// OnGetLabel for control BuCheckNames reads "RibbonManager_BuCheckNames_Label" through
        /// getRessourceString.
        /// </summary>
        public string OnGetDescription(Office.IRibbonControl control)
        {
            return getRessourceString(control.Id + "_Desc");
        }

        public string OnGetLabel(Office.IRibbonControl control)
        {
            return getRessourceString(control.Id + "_Label");
        }

        public string OnGetScreenTip(Office.IRibbonControl control)
        {
            return getRessourceString(control.Id + "_ScreenTip");
        }

        public string OnGetSuperTip(Office.IRibbonControl control)
        {
            return getRessourceString(control.Id + "_SuperTip");
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Scans the manifest resource names and compares them case-insensitively, so differently
        /// cased names still match. Returns the whole resource as text, or null when no name
        /// matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (System.IO.StreamReader resourceReader = new System.IO.StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        private string getRessourceString(string aStrID)
        {
            // Prefixes every key, so all ribbon strings are looked up under names that begin with
            // RibbonManager_.
            return Globals.PrireFen.readRessourceString("RibbonManager_" + aStrID, null);
        }
        #endregion
    }
}
