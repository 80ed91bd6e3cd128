/*
 * Shows a license agreement page in a themed form with an embedded web browser, which loads the
 * page from the application's data folder when the form loads.
 */
using Talvevex.CFSoftware;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace GunControl
{
    public class LicenseForm : RadForm
    {
        /// <summary>
        /// Read once, when the type is first used, so both the constructor and the Load handler use
        /// the same title.
        /// </summary>
        public static readonly string LicenseTitle = Strings2.License;

        public LicenseForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which sets BackColor to SystemColors.Control and
            // would otherwise override this color.
            BackColor = Program.FormBackColor;
            Text = LicenseTitle;
        }

        void LicenseForm_Load(object sender, System.EventArgs e)
        {
            BackColor = Program.FormBackColor;
            Text = LicenseTitle;
            var i = Path.Combine(FileManager.TitanDataPath, "TitanSoftwareLicenseAgreement.htm");
            // A Uri built from a plain path needs that path to be absolute, or the constructor
            // throws.
            webBrowser.Url = new Uri(i);
        }

        protected override void Dispose(bool disposing)
        {
            // Managed members are released only on an explicit dispose, not during finalization.
            if (disposing)
            {
                if (webBrowser != null) webBrowser.Dispose();
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseForm));
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // FormLicense
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.webBrowser);
            this.Name = "FormLicense";
            this.RootElement.ApplyShapeToControl = true;
            this.ThemeName = "Office2010Blue";
            this.Load += new System.EventHandler(this.LicenseForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser webBrowser;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private System.ComponentModel.IContainer components = null;
    }
}
