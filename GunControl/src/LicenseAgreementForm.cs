/*
 * Runs the agreement screen: Continue can only be used while the agree box is ticked, and clicking
 * it sets the dialog result to Yes and closes the form. Any other way of closing leaves the No set
 * in the constructor. The offline box keeps IsOfflineEnabled in step with its state so the caller
 * can read it after closing. The side buttons open the license, user manual, about and language
 * windows, each first clearing TopMost so the opened window can come in front of this one.
 */
namespace GunControl
{
    using Talvevex.CFSoftware;
    using System;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.Themes;

    public partial class LicenseAgreementForm : RadForm
    {
        #region Constructor

        public LicenseAgreementForm()
        {
            InitializeComponent();

            // Dialogresult default to closed
            DialogResult = DialogResult.No;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// True if Controlfire should run in offline mode
        /// </summary>
        public bool IsOfflineEnabled { get; private set; }

        /// <summary>
        /// Hub to Controlfire App Settings
        /// </summary>
        private static AppSettings AppSettings
        {
            get
            {
                return Program.ControlFire.AppSettings.Data;
            }
        }

        #endregion Properties

        #region Methods

        private void LicenseAggreement_Load(object sender, EventArgs e)
        {
            // Colors are taken from Program.FormBackColor at load, replacing the designer's
            // SystemColors.Control; the disclaimer box gets the same color so it matches the form.
            labelVersion.Text = FileManager.Version;
            BackColor = Program.FormBackColor;
            textBoxDisclaimer.BackColor = Program.FormBackColor;

            SetToolTipText();
            Activate();
        }

        private void SetToolTipText()
        {
            // Tooltips are set here at runtime from Strings2; the agree box gets none.
            buttonAbout.ButtonElement.ToolTipText = Strings2.License_OpensTheAboutDialog;
            buttonLicense.ButtonElement.ToolTipText = Strings2.License_ShowsLicense;
            buttonHelp.ButtonElement.ToolTipText = Strings2.License_OpensTheUserManual;
            buttonContinue.ButtonElement.ToolTipText = Strings2.License_ConnectsBoardOpensSetUpScreen;
            buttonLanguage.ButtonElement.ToolTipText = Strings2.License_ChangesTheLanguage;
            checkBoxOffline.ButtonElement.ToolTipText = Strings2.License_SelectOfflineMode;
        }
        
        /// <summary>
        /// Language_Click:
        /// Open the language dialog.
        /// </summary>
        private void Language_Click(object sender, EventArgs e)
        {
            this.TopMost = false;
            using (LanguageForm cls = new LanguageForm())
            {
                cls.ShowDialog();
                // When the language dialog starts a language switch, this form closes without
                // setting Yes, so the caller sees DialogResult No.
                if (Program.IsSwitchingToLanguage == true)
                {
                    this.Close();
                }
            }
        }

        private void License_Click(object sender, EventArgs e)
        {
            Form owner = null;

            this.TopMost = false;
            // if the form is already opened, bring it up, else open a new one.
            if (Program.TryFindOpenForm(LicenseForm.LicenseTitle, out owner))
            {
                owner.BringToFront();
            }
            else
            {
                owner = new LicenseForm();
                owner.Show();
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            Form owner = null;

            this.TopMost = false;
            // Built as the main window's Help builds it, so either finds the window the other opened.
            string fileName = System.IO.Path.Combine(FileManager.TitanDataPath, "ControlFire_User_Manual.pdf");
            // if the form is already opened, bring it up, else open a new one.
            if (Program.TryFindOpenForm(fileName, out owner))
            {
                owner.BringToFront();
            }
            else
            {
                // With no open window titled by the manual's path, the PDF is handed to
                // FileManager.OpenFile.
                FileManager.OpenFile(fileName);
            }
        }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            this.TopMost = false;
            using (AboutDialog cls = new AboutDialog())
            {
                cls.ShowDialog();
            }
        }

        private void checkBoxAgree_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
             // Enabling follows the box both ways, so unticking disables Continue again.
             buttonContinue.Enabled = checkBoxAgree.Checked;
        }

        private void checkBoxOffline_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Only ToggleState.On counts as offline; Off and Indeterminate both give false.
            this.IsOfflineEnabled = (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Agree - Dialog result to yes and close
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        #endregion Methods
    }
}
