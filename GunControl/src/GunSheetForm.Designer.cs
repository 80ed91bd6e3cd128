namespace GunControl
{
    partial class GunSheetForm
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
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GunSheetForm));
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.buttonPDF = new Telerik.WinControls.UI.RadButton();
            this.buttonClose = new Telerik.WinControls.UI.RadButton();
            this.buttonExcel = new Telerik.WinControls.UI.RadButton();
            this.groupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.labelLogo = new Telerik.WinControls.UI.RadLabel();
            this.buttonBrowse = new Telerik.WinControls.UI.RadButton();
            this.textBoxLogo = new Telerik.WinControls.UI.RadTextBox();
            this.radioButtonCustom = new Telerik.WinControls.UI.RadRadioButton();
            this.radioButtonDefault = new Telerik.WinControls.UI.RadRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPDF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonExcel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonCustom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPDF
            // 
            resources.ApplyResources(this.buttonPDF, "buttonPDF");
            this.buttonPDF.Name = "buttonPDF";
            this.buttonPDF.TextWrap = true;
            this.buttonPDF.ThemeName = "Office2010Blue";
            this.buttonPDF.Click += new System.EventHandler(this.buttonPDF_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.ThemeName = "Office2010Blue";
            // 
            // buttonExcel
            // 
            resources.ApplyResources(this.buttonExcel, "buttonExcel");
            this.buttonExcel.Name = "buttonExcel";
            this.buttonExcel.TextWrap = true;
            this.buttonExcel.ThemeName = "Office2010Blue";
            this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
            // 
            // groupBox
            // 
            resources.ApplyResources(this.groupBox, "groupBox");
            this.groupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBox.Controls.Add(this.labelLogo);
            this.groupBox.Controls.Add(this.buttonBrowse);
            this.groupBox.Controls.Add(this.textBoxLogo);
            this.groupBox.Name = "groupBox";
            this.groupBox.ThemeName = "ControlDefault";
            // 
            // labelLogo
            // 
            resources.ApplyResources(this.labelLogo, "labelLogo");
            this.labelLogo.Name = "labelLogo";
            this.labelLogo.ThemeName = "Office2010Blue";
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.TextWrap = true;
            this.buttonBrowse.ThemeName = "Office2010Blue";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxLogo
            // 
            resources.ApplyResources(this.textBoxLogo, "textBoxLogo");
            this.textBoxLogo.Name = "textBoxLogo";
            this.textBoxLogo.ThemeName = "Office2010Blue";
            // 
            // radioButtonCustom
            // 
            resources.ApplyResources(this.radioButtonCustom, "radioButtonCustom");
            this.radioButtonCustom.Name = "radioButtonCustom";
            this.radioButtonCustom.ThemeName = "Office2010Blue";
            this.radioButtonCustom.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioButtonLogo_ToggleStateChanged);
            // 
            // radioButtonDefault
            // 
            resources.ApplyResources(this.radioButtonDefault, "radioButtonDefault");
            this.radioButtonDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.radioButtonDefault.Name = "radioButtonDefault";
            this.radioButtonDefault.ThemeName = "Office2010Blue";
            this.radioButtonDefault.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.radioButtonDefault.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioButtonLogo_ToggleStateChanged);
            // 
            // FormGunSheet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.radioButtonCustom);
            this.Controls.Add(this.radioButtonDefault);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.buttonPDF);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonExcel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FormGunSheet";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormGunSheet_FormClosing);
            this.Load += new System.EventHandler(this.FormGunSheet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.buttonPDF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonExcel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonCustom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private Telerik.WinControls.UI.RadButton buttonPDF;
        private Telerik.WinControls.UI.RadButton buttonClose;
        private Telerik.WinControls.UI.RadButton buttonExcel;
        private Telerik.WinControls.UI.RadGroupBox groupBox;
        private Telerik.WinControls.UI.RadLabel labelLogo;
        private Telerik.WinControls.UI.RadButton buttonBrowse;
        private Telerik.WinControls.UI.RadTextBox textBoxLogo;
        private Telerik.WinControls.UI.RadRadioButton radioButtonCustom;
        private Telerik.WinControls.UI.RadRadioButton radioButtonDefault;
    }
}
