/*
 * Shows three radio buttons in a group box, checks one to match the stored language, and keeps the
 * last one switched on in selectedLanguage. OK compares that choice with the stored value and,
 * once the user confirms, saves it and sets a program-wide flag before closing.
 * InitializeComponent must run before the constructor touches any button.
 */
using Talvevex.CFSoftware;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Dialog for picking the display language; a changed choice is saved and the program is
    /// flagged to restart rather than switching live.
    /// </summary>
    public class LanguageForm : RadForm
    {
        /// <summary>
        /// Starts equal to the stored language so that pressing OK without touching a button closes
        /// without asking.
        /// </summary>
        string selectedLanguage = AppSettings.Language;

        public LanguageForm()
        {
            InitializeComponent();
            // Set after InitializeComponent, because that method assigns SystemColors.Control,
            // which would otherwise win.
            BackColor = Program.FormBackColor;
            // Any stored value other than "zh" or "es" checks English, matching the empty string
            // the English button stores.
            switch (AppSettings.Language)
            {
                case "zh":
                    buttonChinese.IsChecked = true;
                    break;
                case "es":
                    buttonSpanish.IsChecked = true;
                    break;
                default:
                    buttonEnglish.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Reads through Program.ControlFire on every access, so OK always compares against the
        /// settings data as it stands now.
        /// </summary>
        static AppSettings AppSettings => Program.ControlFire.AppSettings.Data;

        void buttonOK_Click(object sender, EventArgs e)
        {
            // Unchanged choice closes quietly with no prompt, save or restart flag.
            if(selectedLanguage == AppSettings.Language)
            {
                Close();
                return;
            }
            // Only a Yes answer goes on. The two prompt strings are joined by a blank line.
            if (System.Windows.Forms.DialogResult.Yes == Talvevex.Communication.Dialog.AskYesNo(Strings2.SoftwarelNeedsToReStartToSwitchToLanguage + "\n\n" + Strings2.DoYouWantToContinue))
            {
                // Assigned before logging so the log line records the new code, and before Save so
                // the saved data holds it.
                AppSettings.Language = selectedLanguage;
                Talvevex.Communication.Logger.WriteOperator("Language > "+ AppSettings.Language);
                Program.ControlFire.AppSettings.Save();
                // Set just before Close, so the program can read it once this dialog has closed.
                Program.IsSwitchingToLanguage = true;
                Close();
            }
            else
            {
                // Declining leaves the dialog open and the stored language untouched.
                Talvevex.Communication.Logger.WriteOperator("Language > No changes");
            }
        }

        void buttonEnglish_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // English is stored as an empty string, not a code. Only the button switched on
            // chooses; the one switched off raises this too.
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On) selectedLanguage = "";
        }

        void buttonChinese_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // "zh" matches the constructor's case, so reopening the dialog checks this button
            // again.
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On) selectedLanguage = "zh";
        }

        void buttonSpanish_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On) selectedLanguage = "es";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ApplyResources takes each control's text and layout from this form's resources for the
        /// current culture. buttonDefaults has no click handler, only a DialogResult of Cancel, so
        /// it never saves.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageForm));
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.buttonChinese = new Telerik.WinControls.UI.RadRadioButton();
            this.buttonEnglish = new Telerik.WinControls.UI.RadRadioButton();
            this.buttonSpanish = new Telerik.WinControls.UI.RadRadioButton();
            this.buttonDefaults = new Telerik.WinControls.UI.RadButton();
            this.buttonOK = new Telerik.WinControls.UI.RadButton();
            this.groupBox = new Telerik.WinControls.UI.RadGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.buttonChinese)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEnglish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSpanish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonChinese
            // 
            resources.ApplyResources(this.buttonChinese, "buttonChinese");
            this.buttonChinese.Name = "buttonChinese";
            this.buttonChinese.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.buttonChinese_ToggleStateChanged);
            // 
            // buttonEnglish
            // 
            resources.ApplyResources(this.buttonEnglish, "buttonEnglish");
            this.buttonEnglish.Name = "buttonEnglish";
            this.buttonEnglish.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.buttonEnglish_ToggleStateChanged);
            // 
            // buttonSpanish
            // 
            resources.ApplyResources(this.buttonSpanish, "buttonSpanish");
            this.buttonSpanish.Name = "buttonSpanish";
            this.buttonSpanish.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.buttonSpanish_ToggleStateChanged);
            // 
            // buttonDefaults
            // 
            resources.ApplyResources(this.buttonDefaults, "buttonDefaults");
            this.buttonDefaults.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonDefaults.Name = "buttonDefaults";
            this.buttonDefaults.TextWrap = true;
            this.buttonDefaults.ThemeName = "Office2010Blue";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TextWrap = true;
            this.buttonOK.ThemeName = "Office2010Blue";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox
            // 
            resources.ApplyResources(this.groupBox, "groupBox");
            this.groupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBox.Controls.Add(this.buttonEnglish);
            this.groupBox.Controls.Add(this.buttonChinese);
            this.groupBox.Controls.Add(this.buttonSpanish);
            this.groupBox.Name = "groupBox";
            this.groupBox.ThemeName = "ControlDefault";
            // 
            // FormLanguage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.buttonDefaults);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLanguage";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ThemeName = "Office2010Blue";
            ((System.ComponentModel.ISupportInitialize)(this.buttonChinese)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEnglish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSpanish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private Telerik.WinControls.UI.RadRadioButton buttonChinese;
        private Telerik.WinControls.UI.RadRadioButton buttonEnglish;
        private Telerik.WinControls.UI.RadRadioButton buttonSpanish;
        private Telerik.WinControls.UI.RadButton buttonDefaults;
        private Telerik.WinControls.UI.RadButton buttonOK;
        private Telerik.WinControls.UI.RadGroupBox groupBox;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
