namespace GunControl
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.Themes;

    public partial class LicenseAgreementForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.buttonAbout.Click -= new System.EventHandler(this.buttonAbout_Click);
                this.buttonLicense.Click -= new System.EventHandler(this.License_Click);
                this.buttonHelp.Click -= new System.EventHandler(this.buttonHelp_Click);
                this.checkBoxAgree.ToggleStateChanged -= new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxAgree_ToggleStateChanged);
                this.buttonContinue.Click -= new System.EventHandler(this.buttonOK_Click);

                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager LocaleManager = new System.ComponentModel.ComponentResourceManager(typeof(LicenseAgreementForm));
            this.buttonLicense = new Telerik.WinControls.UI.RadButton();
            this.buttonHelp = new Telerik.WinControls.UI.RadButton();
            this.textBoxDisclaimer = new System.Windows.Forms.RichTextBox();
            this.checkBoxAgree = new Telerik.WinControls.UI.RadCheckBox();
            this.buttonContinue = new Telerik.WinControls.UI.RadButton();
            this.checkBoxOffline = new Telerik.WinControls.UI.RadCheckBox();
            this.labelVersion = new System.Windows.Forms.Label();
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.buttonAbout = new Telerik.WinControls.UI.RadButton();
            this.pictureBoxControlFire = new System.Windows.Forms.PictureBox();
            this.pictureBoxTalvevex = new System.Windows.Forms.PictureBox();
            this.buttonLanguage = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.buttonLicense)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAgree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonContinue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxOffline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAbout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxControlFire)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTalvevex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonLicense
            //
            LocaleManager.ApplyResources(this.buttonLicense, "buttonLicense");
            this.buttonLicense.Name = "buttonLicense";
            this.buttonLicense.ThemeName = "Office2010Blue";
            this.buttonLicense.Click += new System.EventHandler(this.License_Click);
            // 
            // buttonHelp
            //
            LocaleManager.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.ThemeName = "Office2010Blue";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // textBoxDisclaimer
            //
            LocaleManager.ApplyResources(this.textBoxDisclaimer, "textBoxDisclaimer");
            this.textBoxDisclaimer.Name = "textBoxDisclaimer";
            this.textBoxDisclaimer.ReadOnly = true;
            this.textBoxDisclaimer.TabStop = false;
            // 
            // checkBoxAgree
            //
            LocaleManager.ApplyResources(this.checkBoxAgree, "checkBoxAgree");
            this.checkBoxAgree.Name = "checkBoxAgree";
            this.checkBoxAgree.ThemeName = "Office2010Blue";
            this.checkBoxAgree.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxAgree_ToggleStateChanged);
            //
            // buttonContinue
            //
            LocaleManager.ApplyResources(this.buttonContinue, "buttonContinue");
            this.buttonContinue.Name = "buttonContinue";
            this.buttonContinue.ThemeName = "Office2010Blue";
            this.buttonContinue.Click += new System.EventHandler(this.buttonOK_Click);
            //
            // checkBoxOffline
            //
            LocaleManager.ApplyResources(this.checkBoxOffline, "checkBoxOffline");
            this.checkBoxOffline.Name = "checkBoxOffline";
            this.checkBoxOffline.ThemeName = "Office2010Blue";
            this.checkBoxOffline.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxOffline_ToggleStateChanged);
            // 
            // labelVersion
            // 
            LocaleManager.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.ForeColor = Color.FromArgb(21, 66, 139);
            this.labelVersion.Name = "labelVersion";
            // 
            // buttonAbout
            //
            LocaleManager.ApplyResources(this.buttonAbout, "buttonAbout");
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.ThemeName = "Office2010Blue";
            this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
            // 
            // pictureBoxControlFire
            // 
            LocaleManager.ApplyResources(this.pictureBoxControlFire, "pictureBoxControlFire");
            this.pictureBoxControlFire.Name = "pictureBoxControlFire";
            this.pictureBoxControlFire.TabStop = false;
            //
            // pictureBoxTalvevex
            //
            LocaleManager.ApplyResources(this.pictureBoxTalvevex, "pictureBoxTalvevex");
            this.pictureBoxTalvevex.Image = ImageResources.talvevex_titan_logo;
            this.pictureBoxTalvevex.Name = "pictureBoxTalvevex";
            this.pictureBoxTalvevex.TabStop = false;
            //
            // buttonLanguage
            //
            LocaleManager.ApplyResources(this.buttonLanguage, "buttonLanguage");
            this.buttonLanguage.Name = "buttonLanguage";
            this.buttonLanguage.ThemeName = "Office2010Blue";
            this.buttonLanguage.Click += new System.EventHandler(this.Language_Click);
            //
            // LicenseAgreementForm
            // 
            LocaleManager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.buttonLanguage);
            this.Controls.Add(this.buttonAbout);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.checkBoxOffline);
            this.Controls.Add(this.pictureBoxControlFire);
            this.Controls.Add(this.buttonContinue);
            this.Controls.Add(this.checkBoxAgree);
            this.Controls.Add(this.textBoxDisclaimer);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonLicense);
            this.Controls.Add(this.pictureBoxTalvevex);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FormLicenseAgreement";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new Size(675, 580);
            this.ShowIcon = false;
            this.ThemeName = "Office2010Blue";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LicenseAggreement_Load);
            ((System.ComponentModel.ISupportInitialize)(this.buttonLicense)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAgree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonContinue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxOffline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAbout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxControlFire)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTalvevex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Office2010BlueTheme office2010BlueTheme1;
        private PictureBox pictureBoxTalvevex;
        private RadButton buttonLicense;
        private RadButton buttonHelp;
        private RichTextBox textBoxDisclaimer;
        private RadCheckBox checkBoxAgree;
        private PictureBox pictureBoxControlFire;
        private RadButton buttonContinue;
        private RadCheckBox checkBoxOffline;
        private Label labelVersion;
        private RadButton buttonAbout;
        private RadButton buttonLanguage;
    }
}
