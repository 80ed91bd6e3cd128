using System;
using System.Drawing;
using System.Windows.Forms;

namespace GunControl
{
    public partial class PerfPccpBootloaderForm : Telerik.WinControls.UI.RadForm
    {
        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.UI.RadLabel labelFileName;
        private Telerik.WinControls.UI.RadTextBox textBoxFileName;
        private Telerik.WinControls.UI.RadButton buttonBrowse;
        private Telerik.WinControls.UI.RadDropDownList comboBoxPort;
        private Telerik.WinControls.UI.RadGroupBox groupInstructions;
        private Telerik.WinControls.UI.RadLabel labelPort;
        private RichTextBox textBoxInstructions;
        private Telerik.WinControls.UI.RadCheckBox checkBoxFirmware;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private Telerik.WinControls.UI.RadTextBox textBox;
        private ProgressBar progressBar;
        private Telerik.WinControls.UI.RadLabel labelLog;
        private Telerik.WinControls.UI.RadButton buttonUpdate;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerfPccpBootloaderForm));
            this.labelFileName = new Telerik.WinControls.UI.RadLabel();
            this.textBoxFileName = new Telerik.WinControls.UI.RadTextBox();
            this.buttonBrowse = new Telerik.WinControls.UI.RadButton();
            this.comboBoxPort = new Telerik.WinControls.UI.RadDropDownList();
            this.groupInstructions = new Telerik.WinControls.UI.RadGroupBox();
            this.textBoxInstructions = new System.Windows.Forms.RichTextBox();
            this.labelPort = new Telerik.WinControls.UI.RadLabel();
            this.checkBoxFirmware = new Telerik.WinControls.UI.RadCheckBox();
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.textBox = new Telerik.WinControls.UI.RadTextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelLog = new Telerik.WinControls.UI.RadLabel();
            this.buttonUpdate = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.labelFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupInstructions)).BeginInit();
            this.groupInstructions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFirmware)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // labelFileName
            resources.ApplyResources(this.labelFileName, "labelFileName");
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.ThemeName = "Office2010Blue";
            // textBoxFileName
            resources.ApplyResources(this.textBoxFileName, "textBoxFileName");
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.ThemeName = "Office2010Blue";
            // buttonBrowse
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.ThemeName = "Office2010Blue";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // comboBoxPort
            resources.ApplyResources(this.comboBoxPort, "comboBoxPort");
            this.comboBoxPort.AutoCompleteDisplayMember = null;
            this.comboBoxPort.AutoCompleteValueMember = null;
            this.comboBoxPort.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.ThemeName = "Office2010Blue";
            this.comboBoxPort.Click += new System.EventHandler(this.comboBoxPort_Click);
            // groupInstructions
            resources.ApplyResources(this.groupInstructions, "groupInstructions");
            this.groupInstructions.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupInstructions.Controls.Add(this.textBoxInstructions);
            this.groupInstructions.Name = "groupInstructions";
            this.groupInstructions.TabStop = false;
            this.groupInstructions.ThemeName = "ControlDefault";
            // textBoxInstructions
            resources.ApplyResources(this.textBoxInstructions, "textBoxInstructions");
            this.textBoxInstructions.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxInstructions.Name = "textBoxInstructions";
            this.textBoxInstructions.ReadOnly = true;
            this.textBoxInstructions.TabStop = false;
            // labelPort
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            this.labelPort.ThemeName = "Office2010Blue";
            // checkBoxFirmware
            resources.ApplyResources(this.checkBoxFirmware, "checkBoxFirmware");
            this.checkBoxFirmware.Name = "checkBoxFirmware";
            this.checkBoxFirmware.ThemeName = "Office2010Blue";
            // textBox
            resources.ApplyResources(this.textBox, "textBox");
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox.TabStop = false;
            this.textBox.ThemeName = "Office2010Blue";
            // progressBar
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.MarqueeAnimationSpeed = 0;
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // labelLog
            resources.ApplyResources(this.labelLog, "labelLog");
            this.labelLog.Name = "labelLog";
            this.labelLog.ThemeName = "Office2010Blue";
            // buttonUpdate
            resources.ApplyResources(this.buttonUpdate, "buttonUpdate");
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.TextWrap = true;
            this.buttonUpdate.ThemeName = "Office2010Blue";
            this.buttonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // $this
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.labelLog);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.checkBoxFirmware);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.groupInstructions);
            this.Controls.Add(this.comboBoxPort);
            this.Controls.Add(this.labelFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FormPerfPCCPBootloader";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(445, 520);
            this.ThemeName = "Office2010Blue";
            this.Load += new System.EventHandler(this.FormBootloader_Load);
            ((System.ComponentModel.ISupportInitialize)(this.labelFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupInstructions)).EndInit();
            this.groupInstructions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.labelPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFirmware)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
