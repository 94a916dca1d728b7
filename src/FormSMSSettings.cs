/*
 * Edits the add-in's SMS settings on two panels, account settings and advanced settings, which
 * take turns filling the same area. It copies values from Globals.PrireFen into the controls and
 * writes them back only when OK is pressed on the account panel. Each input has a TextChanged
 * validator that shows or hides an error icon and stores the message as that icon's tooltip.
 * validateSetup and the save handler read those icons instead of checking the fields again.
 * Choosing a language switches the add-in's culture at once and reloads every caption, and a
 * one-shot timer refreshes account data from a thread-pool thread, passing UI updates back through
 * Invoke.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PrireFen
{
    public partial class FormSMSSettings : Form
    {
        /// <summary>
        /// Balloon tooltip for field hints; all hint texts are reassigned by loadStrings when the
        /// language changes.
        /// </summary>
        private ToolTip fToolTip;
        /// <summary>
        /// Holds the current error text for each error icon; validateSetup and BuSaveSetup_Click
        /// read it back with GetToolTip to show the same text in a message box.
        /// </summary>
        private ToolTip fErrorToolTip;
        /// <summary>
        /// True only after refreshAccountInfo succeeded in validateSetup, or when copied from
        /// SetupValidated; every edit of user ID or password sets it back to false, and it is saved
        /// as SetupValidated.
        /// </summary>
        private bool fSettingsValidated;

        /// <summary>
        /// Culture name the captions were last loaded for; FormSMSSettings_Load compares it with
        /// the current culture to decide whether to reload them.
        /// </summary>
        private string fFormCultureName;
        /// <summary>
        /// Stays false until the constructor ends, so the SelectedValueChanged events raised while
        /// the language combo box is bound do not switch the culture.
        /// </summary>
        private bool fFormInitialized;

        /// <summary>
        /// Created in Shown only when the account is prepaid and the balance display is enabled, so
        /// it may stay null.
        /// </summary>
        private System.Threading.Timer TimerRefreshAccountInfo;

        public FormSMSSettings()
        {
            if (Globals.PrireFen.DebugEnabled)
            {
                Globals.PrireFen.DebugWrite("FormSMSSettings -> Create() ");
            }

            fFormInitialized = false;

            // Must run first: the tooltips, the language binding and loadStrings all work on the
            // controls created here.
            InitializeComponent();

            // eigene Tooltip-Logik
            fToolTip = new System.Windows.Forms.ToolTip();
            // Setting AutomaticDelay also sets the other three delays, so the explicit assignments
            // must follow it or they would be overwritten.
            fToolTip.IsBalloon = true;
            fToolTip.AutomaticDelay = 500;
            fToolTip.AutoPopDelay = 20000;
            fToolTip.InitialDelay = 250;
            fToolTip.ReshowDelay = 250;

            fErrorToolTip = new System.Windows.Forms.ToolTip();
            fErrorToolTip.AutomaticDelay = 500;
            fErrorToolTip.AutoPopDelay = 20000;
            fErrorToolTip.InitialDelay = 250;
            fErrorToolTip.ReshowDelay = 250;

            // lokale Formularkopie
            fFormCultureName = Globals.PrireFen.getCurrentCulture().Name;

            // Unterstützte Sprachen in Kombibox ausgeben
            cbUILanguage.DataSource = Globals.PrireFen.getSupportedCultures();
            // The list shows NativeName while SelectedValue returns the culture Name (e.g.
            // "de-DE"), which is what setCurrentCulture and Locale take.
            cbUILanguage.DisplayMember = "NativeName";
            cbUILanguage.ValueMember = "Name";

            if (Globals.PrireFen.DebugEnabled)
            {
                Globals.PrireFen.DebugWrite("FormSMSSettings -> FormCulture: " + fFormCultureName);
            }

            // At this point the text boxes still hold designer defaults; Shown loads the real
            // values and runs the validators again.
            loadStrings();

            // Set only after loadStrings, so no language event during construction can change the
            // culture.
            fFormInitialized = true;
        }

        private void FormSMSSettings_Shown(object sender, EventArgs e)
        {
            if (Globals.PrireFen.DebugEnabled)
            {
                Globals.PrireFen.DebugWrite("FormSMSSettings -> Show()");
            }

            // The form is never narrower than the fixed minimum, and is widened to the panel width
            // when the panel is wider.
            this.Width = Math.Max(526, PaDefaultSettings.Width);
           
            if (Globals.PrireFen.DebugEnabled)
                { Globals.PrireFen.DebugWrite("FormSMSSettings -> SetFormWidth() = " + Convert.ToString(this.Width)); }

            //Breite des Formulars entsprechend der Panel anpassen
            PaDefaultSettings.Left = 0;
            // Both panels are docked to Fill and overlap, so only Visible decides which one the
            // user sees.
            PaDefaultSettings.Visible = true;
            PaDefaultSettings.Dock = DockStyle.Fill;

            PaAdvancedSettings.Visible = false;
            PaAdvancedSettings.Left = 0;
            PaAdvancedSettings.Dock = DockStyle.Fill;

            // Button zum Aufruf des Debug-Fensters nur im Debug-Modus aktiv
            buShowDebugData.Visible = Globals.PrireFen.DebugEnabled;
            buDev.Visible = Globals.PrireFen.DebugEnabled;

            //Fehlermeldungssymbole unsichtbar schalten
            pBUserIDError.Visible = false;
            pBUserPassError.Visible = false;
            pBSourceIDError.Visible = false;
            // Raises SelectedValueChanged, but the value equals the current culture, so the
            // handler does not reload strings.
            cbUILanguage.SelectedValue = Globals.PrireFen.getCurrentCulture().Name;          
            pBMSISDNError.Visible = false;


            // Einstellungen laden
            tbUserID.Text = Globals.PrireFen.UserID;
            tbUserPass.Text = Globals.PrireFen.UserPass;
            tbSource.Text = Globals.PrireFen.Source;
            // Assigning Text raises the matching TextChanged validators when the text differs from
            // what the box already holds.
            tbMSISDN.Text = Globals.PrireFen.MSISDN;

            // Kontodaten als validiert markieren, da geladene Einstellungen vom AddIn schon zugelassen/getestet sind
            fSettingsValidated = Globals.PrireFen.SetupValidated;

            // Kennwort für Einstellungen
            cbUseSettingPass.Checked = Globals.PrireFen.EnableSettingPass;
            tbSettingPass.Text = Globals.PrireFen.SettingPass;

            cbEnabledComposerSourceEditor.Checked = Globals.PrireFen.EnabledComposerSourceEditor;
            cbEnableMaxMessageCountEditor.Checked = Globals.PrireFen.EnableMaxMessageCountEditor;

            // The stored index follows the order of the four items defined in the designer for
            // this combo box.
            cbVisibilityComposerSourceEditor.SelectedIndex = Globals.PrireFen.VisibilityComposerSourceEditor;

            // The stored number is shown as text; its TextChanged handler checks the range and
            // sets the error icon.
            tbUserConcatMaxMessageCount.Text = Convert.ToString(Globals.PrireFen.UserMaxConcatMessageCount);

            cbEnablePrepaidInfo.Checked = Globals.PrireFen.EnablePrepaidInfo;

            // Modul zur Validierung der Felder manuell starten
            tbUserID_TextChanged(tbUserID, null);
            // The validators are also called directly, because TextChanged is not raised when the
            // loaded text equals the current text; none of them reads e, so null is passed.
            tbUserPass_TextChanged(tbUserPass, null);
            tbSource_TextChanged(tbSource, null);
            tbMSISDN_TextChanged(tbMSISDN, null); 
            tbSettingPass_TextChanged(tbSettingPass, null);
            tbUserConcatMaxMessageCount_TextChanged(tbUserConcatMaxMessageCount, null);

            // UI-Elemente der aktuellen Kontovorgaben anpassen
            RefreshUIByAccountAbilities();

            // Starten des Timers falls erforderlich
            if ( Globals.PrireFen.AccInfoPrepaidEnabled
                && Globals.PrireFen.EnablePrepaidInfo )
            {
                // Due time 500 ms with period Infinite makes the callback run exactly once on a
                // thread-pool thread.
                TimerRefreshAccountInfo = new System.Threading.Timer( new TimerCallback( cbTimerRefreshAccountInfo ), null, 500, System.Threading.Timeout.Infinite );
            }
        }

        private void FormSMSSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (TimerRefreshAccountInfo != null) TimerRefreshAccountInfo.Dispose();
            // The language combo changes the add-in's culture at once, while Locale changes only
            // on save; after Cancel or closing the window this puts the stored language back, and
            // after a save both match and nothing happens.
            if (Globals.PrireFen.getCurrentCulture().Name != Globals.PrireFen.Locale)
            {
                Globals.PrireFen.setCurrentCulture(Globals.PrireFen.Locale);
            }
        }

        private void FormSMSSettings_Load(object sender, EventArgs e)
        {
            // If the culture changed between construction and Load, the captions are reloaded for
            // the culture now current.
            if (fFormCultureName != Globals.PrireFen.getCurrentCulture().Name)
            {
                if (Globals.PrireFen.DebugEnabled)
                {
                    Globals.PrireFen.DebugWrite("FormSMSSettings -> LoadFormLocale : " + fFormCultureName);
                }

                loadStrings();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread with the stored credentials, not the ones being edited;
        /// RefreshUIByAccountAbilities marshals itself to the UI thread, and exceptions are
        /// discarded so none escapes the timer thread.
        /// </summary>
        public void cbTimerRefreshAccountInfo( Object obj )
        {
            try
            {
                if ( Globals.PrireFen.refreshAccountInfo( Globals.PrireFen.UserID, Globals.PrireFen.UserPass ) )
                {
                    RefreshUIByAccountAbilities(); //cross-thread operation --> handle by Thread.InvokeRequired
                }
            }
            catch
            {}
        }

        /// <summary>
        /// Shows the fixed-sender lock and the prepaid balance according to the account data last
        /// fetched by refreshAccountInfo. It always returns true; the bool exists only so the
        /// method fits Func&lt;bool&gt; for Invoke.
        /// </summary>
        private bool RefreshUIByAccountAbilities()
        {
            // UI-Aktualisierung ausserhalb des ursprünglichen Threads erlauben !!
            if (this.InvokeRequired)
            {
                // Invoke runs this same method on the UI thread and blocks the caller until it
                // returns, so the second call takes the normal path below.
                return (bool)this.Invoke(new Func<bool>(RefreshUIByAccountAbilities));
            }
      
            // Prüfen ob für dieses Konto eine vorgabe der Absendekennung besteht, falls ja dann soll diese gesperrt werden
            if ( Globals.PrireFen.AccInfoFixedSenderEnabled )
            {
                // Bevore the original content of the TextBox is lost, save it to the settings !!!
                // Once locked, the box holds the fixed value, so a later refresh keeps the saved one.
                if (tbSource.Enabled) Globals.PrireFen.Source = tbSource.Text;

                // Replacing the text raises tbSource_TextChanged, so the fixed sender value is
                // checked by checkSourceID like typed input.
                tbSource.Text = Globals.PrireFen.AccInfoFixedSenderValue;
                tbSource.Enabled = false;
                laFixedSenderInfo.Visible = true;
            }
            else
            {
                // The box is only re-enabled; it keeps whatever text it currently holds.
                tbSource.Enabled = true;
                laFixedSenderInfo.Visible = false;
            }

            // Prüfen ob für dieses Konto Prepaid aktiv ist, falls ja dann soll das Guthaben angezeigt werden
            if ( Globals.PrireFen.AccInfoPrepaidEnabled )
            {
                laPrepaidInfo.Visible = true;
                laPrepaidBalance.Visible = true;
                BuAddPrepaidBalance.Visible = true;

                // The balance always gets two decimals and a point separator, e.g. 12.5 becomes
                // "12.50", and is inserted into the localized label template.
                laPrepaidBalance.Text = String.Format( getRessourceString("PrepaidBalanceLabel"), Globals.PrireFen.AccInfoPrepaidBalance.ToString("0.00", CultureInfo.InvariantCulture) );
            }
            else
            {
                laPrepaidInfo.Visible = false;
                laPrepaidBalance.Visible = false;
                BuAddPrepaidBalance.Visible = false;
            }

            return true;
        }

        private void BuTestSetup_Click(object sender, EventArgs e)
        {
            // Test button: checks the account and offers a test SMS, and shows a success message
            // when no SMS is sent.
            validateSetup( true, true );
        }

        private void BuAdvancedSettings_Click(object sender, EventArgs e)
        {
            // The Save button turns into a "resume" button that leads back to the account panel;
            // advanced values are only written when OK is pressed there.
            PaDefaultSettings.Visible = false;
            PaAdvancedSettings.Visible = true;

            BuTestSetup.Visible = false;
            BuAdvancedSettings.Visible = false;

            laInfoHeader.Text = getRessourceString("InfoHeaderAdv");
            laInfoDescription.Text = getRessourceString("InfoDescriptionAdv");
            BuSaveSetup.Text = getRessourceString("BuResumeAdvSetup");
        }

        private void BuSaveSetup_Click(object sender, EventArgs e)
        {
            // The same button saves on the account panel and returns from the advanced panel.
            if (PaDefaultSettings.Visible)
            {
                // Kennwortabfrage, falls Kennwortabfrage für Einstellungen aktiviert ist
                if (cbUseSettingPass.Checked)
                {
                    DialogResult resPassDialog;
                    string CheckPass = "";

                    // The entered password is compared with the text in tbSettingPass, which may
                    // have been edited in this session, not with the stored SettingPass.
                    resPassDialog = FormPasswordDialog.ShowPasswordDialog(this, out CheckPass);

                    if (resPassDialog == DialogResult.OK)
                    {
                        // Prüfung fehlgeschlagen --> Einstellungen dürfen nicht gespeichert werden
                        if (CheckPass != tbSettingPass.Text)
                        {
                            FormMessageBox.Show(getRessourceString("SaveSettingsPasswordNotMatch_Message"), getRessourceString("SaveSettingsPasswordNotMatch_Caption"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, false);
                            return;
                        }
                    }
                    else
                    {
                        // Closing the password dialog without OK aborts the save and leaves the
                        // form open.
                        return;
                    }
                } //  if (cbUseSettingPass.Checked)

                // Allgemeines Setup
                if (false == validateSetup(false, false))
                {
                    // Checks the account online without offering a test SMS or showing a success
                    // message; validateSetup has already shown any error.
                    return;
                }

                Globals.PrireFen.UserID = tbUserID.Text;
                Globals.PrireFen.UserPass = tbUserPass.Text;
				// With a fixed sender the box holds the account's value, so Source keeps the
				// user's own value that RefreshUIByAccountAbilities wrote to it.
				if ( !Globals.PrireFen.AccInfoFixedSenderEnabled )
				{
                    Globals.PrireFen.Source = tbSource.Text;
                }
                // SelectedValue is the culture Name; once stored, FormSMSSettings_FormClosed finds
                // Locale equal to the current culture and leaves it alone.
                Globals.PrireFen.Locale = Convert.ToString( cbUILanguage.SelectedValue );
                Globals.PrireFen.MSISDN = tbMSISDN.Text;
                // True at this point, because validateSetup only returns true after
                // refreshAccountInfo succeeded and set the flag.
                Globals.PrireFen.SetupValidated = fSettingsValidated;

                // Weitere Einstellungen
                Globals.PrireFen.EnableSettingPass = cbUseSettingPass.Checked;
                Globals.PrireFen.SettingPass = tbSettingPass.Text;
                Globals.PrireFen.EnabledComposerSourceEditor = cbEnabledComposerSourceEditor.Checked;
                Globals.PrireFen.EnableMaxMessageCountEditor = cbEnableMaxMessageCountEditor.Checked;
                Globals.PrireFen.VisibilityComposerSourceEditor = cbVisibilityComposerSourceEditor.SelectedIndex;
                // The advanced panel can only be left while its error icon is hidden, and the
                // loaded value came from a stored integer, so the text normally parses here.
                Globals.PrireFen.UserMaxConcatMessageCount = Convert.ToInt32(tbUserConcatMaxMessageCount.Text);
                Globals.PrireFen.EnablePrepaidInfo = cbEnablePrepaidInfo.Checked;


                Globals.PrireFen.saveSettings( false );

                // Lets the caller of ShowDialog tell a saved dialog from a cancelled one.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // Leaving the advanced panel is refused while an advanced field shows an error;
                // its tooltip text is shown instead.
                if (pBSettingPassError.Visible)
                {
                    FormMessageBox.Show(fErrorToolTip.GetToolTip(pBSettingPassError), getRessourceString("MsgHeader_ErrorInput"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, false);
                    return;
                }

                if ( pBUserContcatMaxMessageCountError.Visible )
                {
                    FormMessageBox.Show(fErrorToolTip.GetToolTip(pBUserContcatMaxMessageCountError), getRessourceString("MsgHeader_ErrorInput"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, false);
                    return;
                }

                // Values edited here stay in the controls and are saved only by OK on the account
                // panel.
                PaDefaultSettings.Visible = true;
                PaAdvancedSettings.Visible = false;

                BuTestSetup.Visible = true;
                BuAdvancedSettings.Visible = true;

                laInfoHeader.Text = getRessourceString("InfoHeader");
                laInfoDescription.Text = getRessourceString("InfoDescription");
                BuSaveSetup.Text = getRessourceString("BuSaveSetup");  
            }
        }

        private void BuCancelSetup_Click(object sender, EventArgs e)
        {
            if (PaDefaultSettings.Visible)
            {
                // Reloading puts back any stored setting already changed in memory, such as Source
                // written by RefreshUIByAccountAbilities, before the dialog closes.
                Globals.PrireFen.loadSettings();
                Close();
            }
            else
            {
                // Cancel on the advanced panel only returns to the account panel and resets the
                // advanced controls from the stored settings; account fields keep their edits.
                PaDefaultSettings.Visible = true;
                PaAdvancedSettings.Visible = false;

                BuTestSetup.Visible = true;
                BuAdvancedSettings.Visible = true;

                laInfoHeader.Text = getRessourceString("InfoHeader");
                laInfoDescription.Text = getRessourceString("InfoDescription");
                BuSaveSetup.Text = getRessourceString("BuSaveSetup");

                // Kennwort für Einstellungen
                cbUseSettingPass.Checked = Globals.PrireFen.EnableSettingPass;
                tbSettingPass.Text = Globals.PrireFen.SettingPass;

                cbEnabledComposerSourceEditor.Checked = Globals.PrireFen.EnabledComposerSourceEditor;
                cbEnableMaxMessageCountEditor.Checked = Globals.PrireFen.EnableMaxMessageCountEditor;
                cbVisibilityComposerSourceEditor.SelectedIndex = Globals.PrireFen.VisibilityComposerSourceEditor;

                tbUserConcatMaxMessageCount.Text = Convert.ToString( Globals.PrireFen.UserMaxConcatMessageCount );

                cbEnablePrepaidInfo.Checked = Globals.PrireFen.EnablePrepaidInfo;
            }

        }

        private void BuExecLicenceRequest_Click(object sender, EventArgs e)
        {
            Globals.PrireFen.refreshMPLicence( 0, this );
        }

        private void buShowDebugData_Click(object sender, EventArgs e)
        {
            // Shows the debug log path followed by the log contents.
            FormMessageBox.Show( "Debug File : " + Globals.PrireFen.FileLogPath + Environment.NewLine + Globals.PrireFen.FileLogData, "Debug-Log", MessageBoxButtons.OK, MessageBoxIcon.Information, true, true );
        }
        
        private void BuAddPrepaidBalance_Click(object sender, EventArgs e)
        {
            // Opens the provider's top-up page in the default browser, passing the stored user ID
            // as a query parameter.
            System.Diagnostics.Process.Start( @"https://portal.smsgateway.example/topup/?u=" + Globals.PrireFen.UserID );
        }

        private void llaSignUpLink_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://portal.smsgateway.example/login");
        }

        private void llaSignUpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        /// <summary>
        /// Validator pattern shared by the field handlers: the icon is visible exactly while the
        /// field is invalid, and its error tooltip holds the message.
        /// </summary>
        private void tbUserID_TextChanged(object sender, EventArgs e)
        {
            // Any change to the user ID invalidates an earlier successful account check.
            fSettingsValidated = false;

            if (tbUserID.Text == string.Empty)
            {
                // Visible is assigned only when it actually changes.
                if (pBUserIDError.Visible != true)
                {
                    pBUserIDError.Visible = true;
                }

                fErrorToolTip.SetToolTip(pBUserIDError, getRessourceString("Msg_UserIDEmpty"));
            }
            else
            {
                if (pBUserIDError.Visible != false)
                {
                    pBUserIDError.Visible = false;
                }
            }
        }

        private void tbUserPass_TextChanged(object sender, EventArgs e)
        {
            fSettingsValidated = false;

            if (tbUserPass.Text == string.Empty)
            {
                if (pBUserPassError.Visible != true)
                {
                    pBUserPassError.Visible = true;
                }

                fErrorToolTip.SetToolTip(pBUserPassError, getRessourceString("Msg_UserPassEmpty"));
            }
            else
            {
                if (pBUserPassError.Visible != false)
                {
                    pBUserPassError.Visible = false;
                }
            }
        }

        private void tbSource_TextChanged(object sender, EventArgs e)
        {
            string reason = "";

            // checkSourceID supplies the localized reason shown in the tooltip; unlike the
            // credential fields, a sender change does not clear fSettingsValidated.
            if ( !Globals.PrireFen.checkSourceID( tbSource.Text, out reason ) )
            {
                if ( pBSourceIDError.Visible != true )
                {
                    pBSourceIDError.Visible = true;
                }

                fErrorToolTip.SetToolTip( pBSourceIDError, reason );
            }
            else
            {
                if ( pBSourceIDError.Visible != false )
                {
                    pBSourceIDError.Visible = false;
                }
            }
        }

        private void tbMSISDN_TextChanged(object sender, EventArgs e)
        {
            string reason = "";
            string checkedmsisdn = "";


            // The phone number is optional: an empty or whitespace-only entry counts as valid.
            if ( String.IsNullOrWhiteSpace( tbMSISDN.Text ) )
            {
                pBMSISDNError.Visible = false;
                return;
            }

            // Only the result and the reason are used here; the normalized number returned in
            // checkedmsisdn is ignored.
            if ( !Globals.PrireFen.parseMSISDN( tbMSISDN.Text, out checkedmsisdn, out reason ) )
            {
                if ( pBMSISDNError.Visible != true )
                {
                    pBMSISDNError.Visible = true;
                }

                fErrorToolTip.SetToolTip( pBMSISDNError, reason );
            }
            else
            {
                if ( pBMSISDNError.Visible != false )
                {
                    pBMSISDNError.Visible = false;
                }
            }
        }

        private void tbUserConcatMaxMessageCount_TextChanged( object sender, EventArgs e )
        {
            try
            {
                // Non-numeric or empty text throws FormatException and values beyond Int32 throw
                // OverflowException; both go to the catch block and show the same error.
                Int32 newconcatcount = Convert.ToInt32( tbUserConcatMaxMessageCount.Text );

                // The valid range is 1 to MaxConcatMessageCount inclusive, e.g. with a maximum of
                // 10, "0" and "11" are errors and "10" is accepted.
                if ( ( newconcatcount < 1 )
                    || ( newconcatcount > Globals.PrireFen.MaxConcatMessageCount ) )
                {
                    if ( pBUserContcatMaxMessageCountError.Visible != true )
                    {
                        pBUserContcatMaxMessageCountError.Visible = true;
                    }

                    fErrorToolTip.SetToolTip( pBUserContcatMaxMessageCountError, String.Format( getRessourceString( "Msg_InvalidUserConcatMaxMessageCount" ), Globals.PrireFen.MaxConcatMessageCount ) );
                }
                else
                {
                    if ( pBUserContcatMaxMessageCountError.Visible != false )
                    {
                        pBUserContcatMaxMessageCountError.Visible = false;
                    }
                }
            }
            catch
            {
                if ( pBUserContcatMaxMessageCountError.Visible != true )
                {
                    pBUserContcatMaxMessageCountError.Visible = true;
                }

                fErrorToolTip.SetToolTip( pBUserContcatMaxMessageCountError, String.Format( getRessourceString( "Msg_InvalidUserConcatMaxMessageCount" ), Globals.PrireFen.MaxConcatMessageCount ) );
            }
        }


        private void cbUseSettingPass_CheckedChanged(object sender, EventArgs e)
        {
            // The password can only be edited while protection is on, and the validator runs again
            // because an empty password counts as an error only in that case.
            tbSettingPass.Enabled = cbUseSettingPass.Checked;
            tbSettingPass_TextChanged(tbSettingPass, e);
        }

        private void tbSettingPass_TextChanged(object sender, EventArgs e)
        {
            // An empty password is flagged only while protection is enabled; with protection off
            // any text, including empty, is accepted.
            if (cbUseSettingPass.Checked && (tbSettingPass.Text == ""))
            {
                if (pBSettingPassError.Visible != true)
                {
                    pBSettingPassError.Visible = true;
                }

                fErrorToolTip.SetToolTip(pBSettingPassError, getRessourceString("Msg_SetupProtectionPasswortEmpty"));
            }
            else
            {
                if (pBSettingPassError.Visible != false)
                {
                    pBSettingPassError.Visible = false;
                }
            }
        }

        private void cbUILanguage_SelectedValueChanged(object sender, EventArgs e)
        {
            // Vor dem Ändern der Sprache wird formularweit die aktuelle Sprache abgefragt, die dann für die Änderungsbehandlung gilt
            // Erst wenn die neue Sprache nach altem Stand gesetzt wurde, wird die neue Sprache übernommen

            if ( fFormInitialized
                && ( Globals.PrireFen.getCurrentCulture().Name != Convert.ToString( cbUILanguage.SelectedValue ) ) )
            {
                // Switches the add-in-wide culture at once so loadStrings reads the new language;
                // Locale is not touched until the settings are saved.
                Globals.PrireFen.setCurrentCulture( Convert.ToString( cbUILanguage.SelectedValue ) );

                loadStrings();
            }
        }

        /// <summary>
        /// Public and able to marshal to the UI thread, so it can be called from outside the UI
        /// thread as well as from loadStrings.
        /// </summary>
        public bool refreshLicenceInfo()
        {
            // UI-Aktualisierung ausserhalb des ursprünglichen Threads erlauben !!
            if ( this.InvokeRequired )
            {
                return (bool)this.Invoke( new Func<bool>( refreshLicenceInfo ) );
            }

            // Fills the licence ID, the valid-to date and the last refresh time into the localized
            // licence template.
            laLicenceKey.Text = PrireFen.Format( getRessourceString( "LicenceInfo" ),
                                                                       Globals.PrireFen.LicenceID,
                                                                       Globals.PrireFen.LicenceValidToStr,
                                                                       Globals.PrireFen.LicenceLastRefreshStr );
            return true;
        }

        /// <summary>
        /// Only the first visible error among user ID, password and sender is reported, in that
        /// order; then the typed credentials are checked online. A declined test SMS still returns
        /// true; only input errors, a failed login or a failed test SMS return false.
        /// </summary>
        private bool validateSetup(bool EnableTestMessage, bool ShowSuccessMsg = true)
        {
            if (Globals.PrireFen.DebugEnabled)
            {
                Globals.PrireFen.DebugWrite("call validateSetup()");
            }

            bool retval = true;

            if (pBUserIDError.Visible)
            {
                FormMessageBox.Show(fErrorToolTip.GetToolTip(pBUserIDError), getRessourceString("MsgHeader_ErrorInput"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, false);
                retval = false;
            }
            else if (pBUserPassError.Visible)
            {
                FormMessageBox.Show(fErrorToolTip.GetToolTip(pBUserPassError), getRessourceString("MsgHeader_ErrorInput"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, false);
                retval = false;
            }
            else if (pBSourceIDError.Visible)
            {
                FormMessageBox.Show(fErrorToolTip.GetToolTip(pBSourceIDError), getRessourceString("MsgHeader_ErrorInput"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, false);
                retval = false;
            }
            else
            {
                // Uses the unsaved values from the text boxes, so edits can be tested before they
                // are stored.
                if (Globals.PrireFen.refreshAccountInfo(tbUserID.Text, tbUserPass.Text))
                {
                    fSettingsValidated = true;
                
                    // Runs before any test SMS, so a fixed sender from the account data is already
                    // in tbSource when sendSMS reads it.
                    RefreshUIByAccountAbilities();

                    // A test SMS is offered only when the caller asked for it and the phone number
                    // shows no error; otherwise a plain success message is optionally shown.
                    if ( !EnableTestMessage || pBMSISDNError.Visible )
                    {
                        if ( ShowSuccessMsg )
                        {
                            FormMessageBox.Show( getRessourceString( "Msg_AccountTestSuccess" ), getRessourceString( "MsgHeader_TestMessage" ), MessageBoxButtons.OK, MessageBoxIcon.Information, false, false );
                        }
                    }
                    else
                    {
                        if ( FormMessageBox.Show( getRessourceString( "Msg_AccountTestSuccess" ) + Environment.NewLine + Environment.NewLine + getRessourceString( "Msg_RequestSendTestSMS" ),
                                                 getRessourceString( "MsgHeader_TestMessage" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question, false, false ) == DialogResult.Yes )
                        {
                            string msgid = "";

                            // Sends to the user's own number with the current box values and the
                            // current time; the returned message ID is not used.
                            if ( Globals.PrireFen.sendSMS( tbUserID.Text, tbUserPass.Text, tbSource.Text, tbMSISDN.Text, getRessourceString( "Msg_TestSMS" ), DateTime.Now, out msgid ) )
                            {
                                FormMessageBox.Show( getRessourceString( "Msg_TestSMSSuccess" ), getRessourceString( "MsgHeader_TestMessage" ), MessageBoxButtons.OK, MessageBoxIcon.Information, false, false );
                            }
                            else
                            {
                                // The localized failure template receives the add-in's last error
                                // text.
                                FormMessageBox.Show( String.Format( getRessourceString( "Msg_TestSMSFail" ),
                                    Globals.PrireFen.getLastError() ), getRessourceString( "MsgHeader_TestMessage" ), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false );
                                retval = false;
                            }
                        }
                    }
                }
                else
                {
                    FormMessageBox.Show(Globals.PrireFen.getLastError(), getRessourceString("MsgHeader_TestLoginData"), MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                    retval = false;
                }
            }

            return retval;
        }

        private void loadStrings()
        {
            // Records the culture the captions are loaded for, so FormSMSSettings_Load can detect
            // a later change.
            fFormCultureName = Globals.PrireFen.getCurrentCulture().Name;

            this.Text = getRessourceString("Caption");

            fToolTip.ToolTipTitle = "";

            laInfoHeader.Text = getRessourceString("InfoHeader");
            laInfoDescription.Text = getRessourceString("InfoDescription");
            // The version shown is that of the assembly running this code.
            laVersionInfo.Text = String.Format( getRessourceString( "InfoVersion" ), Assembly.GetExecutingAssembly().GetName().Version.ToString() );

            laSignUpHeader.Text = getRessourceString("SignUpHeader");
            laSignUpDescription.Text = getRessourceString("SignUpDescription");
            llaSignUpLink.Text = getRessourceString("SignUpLink");

            laAccountHeader.Text = getRessourceString("AccountHeader");
            laAccountUserID.Text = getRessourceString("AccountUserID");
            fToolTip.SetToolTip(tbUserID, getRessourceString("AccountUserIDHint"));
            laAccountUserPass.Text = getRessourceString("AccountUserPass");
            fToolTip.SetToolTip(tbUserPass, getRessourceString("AccountUserPassHint"));
            laAccountSourceID.Text = getRessourceString("AccountSourceID");
            fToolTip.SetToolTip(tbSource, getRessourceString("AccountSourceIDHint"));
            laFixedSenderInfo.Text = getRessourceString("FixedSenderInfo");

            laUserDataHeader.Text = getRessourceString("UserDataHeader");
            laUserDataMSISDN.Text = getRessourceString("UserDataMSISDN");
            fToolTip.SetToolTip(tbMSISDN, getRessourceString("UserDataMSISDNHint"));

            laUIHeader.Text = getRessourceString( "UIHeader" );
            laUILanguage.Text = getRessourceString( "UILanguage" );


            laPrepaidInfo.Text = getRessourceString("PrepaidInfo");
            fToolTip.SetToolTip(BuAddPrepaidBalance, getRessourceString("BuAddPrepaidBalanceHint"));

            // Uses the same invariant two-decimal format as RefreshUIByAccountAbilities.
            laPrepaidBalance.Text = String.Format( getRessourceString( "PrepaidBalanceLabel" ), Globals.PrireFen.AccInfoPrepaidBalance.ToString("0.00", CultureInfo.InvariantCulture) );

            // Tooltips
            laSetupProtection.Text = getRessourceString("SetupProtectionHeader");
            cbUseSettingPass.Text = getRessourceString("SetupProtectionLabel");
            fToolTip.SetToolTip(cbUseSettingPass, getRessourceString("SetupProtectionHint"));

            laSettingPasswort.Text = getRessourceString("SetupProtectionPasswort");
            fToolTip.SetToolTip(tbSettingPass, getRessourceString("SetupProtectionPassHint"));

            laUserRestrictions.Text = getRessourceString("UserRestrictionHeader");
            cbEnabledComposerSourceEditor.Text = getRessourceString("UserRestrictionEnabledComposerSourceEditor");
            fToolTip.SetToolTip(cbEnabledComposerSourceEditor, getRessourceString("UserRestrictionEnabledComposerSourceEditorHint"));
            cbEnableMaxMessageCountEditor.Text = getRessourceString("UserRestrictionEnableMaxMessageCountEditor");
            fToolTip.SetToolTip(cbEnableMaxMessageCountEditor, getRessourceString("UserRestrictionEnableMaxMessageCountEditorHint"));

            laCustomUI.Text = getRessourceString("CustomUIHeader");
            laVisbilityComposerSorceEditor.Text = getRessourceString("CustomUIVisbilityComposerSourceEditor");
            fToolTip.SetToolTip(cbVisibilityComposerSourceEditor, getRessourceString("CustomUIVisbilityComposerSourceEditorHint"));
            laUserConcatMaxMessageCount.Text = getRessourceString("CustomUIUserConcatMaxMessageCount");
            // The hint includes the current MaxConcatMessageCount, so it changes if that limit
            // changes.
            fToolTip.SetToolTip(tbUserConcatMaxMessageCount, String.Format( getRessourceString("CustomUIUserConcatMaxMessageCountHint"), Globals.PrireFen.MaxConcatMessageCount ) );
            cbEnablePrepaidInfo.Text = getRessourceString("CustomUIEnablePrepaidInfo");
            fToolTip.SetToolTip(cbEnablePrepaidInfo, getRessourceString("CustomUIEnablePrepaidInfoHint"));

            laLicenceInfo.Text = getRessourceString( "LicenceInfoHeader" );
            BuExecLicenceRequest.Text = getRessourceString("BuExecLicenceRequest");

            // BEGIN aktuelle Informationen holen
            refreshLicenceInfo();
            // END


            BuTestSetup.Text = getRessourceString("BuTestSetup");
            BuAdvancedSettings.Text = getRessourceString("BuAdvancedSettings");
            BuSaveSetup.Text = getRessourceString("BuSaveSetup");
            BuCancelSetup.Text = getRessourceString("BuCancelSetup");

            // Running the validators again regenerates the error tooltips in the new language; as
            // a side effect the user ID and password handlers clear fSettingsValidated.
            tbUserID_TextChanged(tbUserID, null);
            tbUserPass_TextChanged(tbUserPass, null);
            tbSource_TextChanged(tbSource, null);
            tbMSISDN_TextChanged(tbMSISDN, null);
            tbSettingPass_TextChanged(tbSettingPass, null);
            tbUserConcatMaxMessageCount_TextChanged(tbUserConcatMaxMessageCount, null);
        }

        private string getRessourceString(string aStrID)
        {
            // Every key gets the form prefix, e.g. "Caption" is read as "FormSMSSettings_Caption".
            return Globals.PrireFen.readRessourceString("FormSMSSettings_" + aStrID, null);
        }


        private void buDev_Click( object sender, EventArgs e )
        {
            // Runs the add-in's receiver callback directly on the UI thread; the button is visible
            // only in debug mode.
            Globals.PrireFen.cbTimerReceiverPull( null );
        }
    }
}
