namespace GunControl
{
    partial class SwitchTypeSettingsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchTypeSettingsForm));
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.buttonCancel = new Telerik.WinControls.UI.RadButton();
            this.groupBoxInner = new Telerik.WinControls.UI.RadGroupBox();
            this.textBoxBoth = new System.Windows.Forms.RichTextBox();
            this.checkBoxBoth = new Telerik.WinControls.UI.RadCheckBox();
            this.checkBoxSafety = new Telerik.WinControls.UI.RadCheckBox();
            this.checkBoxRelease = new Telerik.WinControls.UI.RadCheckBox();
            this.comboBoxPlugs = new Telerik.WinControls.UI.RadDropDownList();
            this.checkBoxPlug = new Telerik.WinControls.UI.RadCheckBox();
            this.buttonOK = new Telerik.WinControls.UI.RadButton();
            this.radioButtonDefault = new Telerik.WinControls.UI.RadRadioButton();
            this.radioButtonCustom = new Telerik.WinControls.UI.RadRadioButton();
            this.groupBoxOuter = new Telerik.WinControls.UI.RadGroupBox();
            this.textBoxInfo = new System.Windows.Forms.TextBox();
            this.textBoxSwitches = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxInner)).BeginInit();
            this.groupBoxInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxBoth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSafety)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRelease)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxPlugs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxPlug)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonCustom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxOuter)).BeginInit();
            this.groupBoxOuter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TextWrap = true;
            this.buttonCancel.ThemeName = "Office2010Blue";
            // 
            // groupBoxInner
            // 
            resources.ApplyResources(this.groupBoxInner, "groupBoxInner");
            this.groupBoxInner.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBoxInner.Controls.Add(this.textBoxBoth);
            this.groupBoxInner.Controls.Add(this.checkBoxBoth);
            this.groupBoxInner.Controls.Add(this.checkBoxSafety);
            this.groupBoxInner.Controls.Add(this.checkBoxRelease);
            this.groupBoxInner.Name = "groupBoxInner";
            this.groupBoxInner.ThemeName = "Office2010Blue";
            // 
            // textBoxBoth
            // 
            resources.ApplyResources(this.textBoxBoth, "textBoxBoth");
            this.textBoxBoth.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxBoth.Name = "textBoxBoth";
            this.textBoxBoth.ReadOnly = true;
            this.textBoxBoth.TabStop = false;
            this.textBoxBoth.Click += new System.EventHandler(this.textBoxBoth_Click);
            // 
            // checkBoxBoth
            // 
            resources.ApplyResources(this.checkBoxBoth, "checkBoxBoth");
            this.checkBoxBoth.Name = "checkBoxBoth";
            this.checkBoxBoth.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxBoth_ToggleStateChanged);
            // 
            // checkBoxSafety
            // 
            resources.ApplyResources(this.checkBoxSafety, "checkBoxSafety");
            this.checkBoxSafety.Name = "checkBoxSafety";
            this.checkBoxSafety.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxSafety_ToggleStateChanged);
            // 
            // checkBoxRelease
            // 
            resources.ApplyResources(this.checkBoxRelease, "checkBoxRelease");
            this.checkBoxRelease.Name = "checkBoxRelease";
            this.checkBoxRelease.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxRelease_ToggleStateChanged);
            // 
            // comboBoxPlugs
            // 
            resources.ApplyResources(this.comboBoxPlugs, "comboBoxPlugs");
            this.comboBoxPlugs.AutoCompleteDisplayMember = null;
            this.comboBoxPlugs.AutoCompleteValueMember = null;
            this.comboBoxPlugs.DefaultItemsCountInDropDown = 20;
            this.comboBoxPlugs.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboBoxPlugs.Name = "comboBoxPlugs";
            this.comboBoxPlugs.ThemeName = "Office2010Blue";
            // 
            // checkBoxPlug
            // 
            resources.ApplyResources(this.checkBoxPlug, "checkBoxPlug");
            this.checkBoxPlug.Name = "checkBoxPlug";
            this.checkBoxPlug.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxPlug_ToggleStateChanged);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.ThemeName = "Office2010Blue";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // radioButtonDefault
            // 
            resources.ApplyResources(this.radioButtonDefault, "radioButtonDefault");
            this.radioButtonDefault.Name = "radioButtonDefault";
            this.radioButtonDefault.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioButton_ToggleStateChanged);
            // 
            // radioButtonCustom
            // 
            resources.ApplyResources(this.radioButtonCustom, "radioButtonCustom");
            this.radioButtonCustom.Name = "radioButtonCustom";
            this.radioButtonCustom.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioButton_ToggleStateChanged);
            // 
            // groupBoxOuter
            // 
            resources.ApplyResources(this.groupBoxOuter, "groupBoxOuter");
            this.groupBoxOuter.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBoxOuter.Controls.Add(this.groupBoxInner);
            this.groupBoxOuter.Controls.Add(this.checkBoxPlug);
            this.groupBoxOuter.Controls.Add(this.comboBoxPlugs);
            this.groupBoxOuter.Name = "groupBoxOuter";
            this.groupBoxOuter.ThemeName = "ControlDefault";
            // 
            // textBoxInfo
            // 
            resources.ApplyResources(this.textBoxInfo, "textBoxInfo");
            this.textBoxInfo.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxInfo.Name = "textBoxInfo";
            this.textBoxInfo.ReadOnly = true;
            this.textBoxInfo.TabStop = false;
            // 
            // textBoxSwitches
            // 
            resources.ApplyResources(this.textBoxSwitches, "textBoxSwitches");
            this.textBoxSwitches.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxSwitches.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxSwitches.Name = "textBoxSwitches";
            this.textBoxSwitches.ReadOnly = true;
            this.textBoxSwitches.TabStop = false;
            // 
            // SwitchTypeSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.textBoxSwitches);
            this.Controls.Add(this.textBoxInfo);
            this.Controls.Add(this.groupBoxOuter);
            this.Controls.Add(this.radioButtonCustom);
            this.Controls.Add(this.radioButtonDefault);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormSwitchTypeSettings";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ThemeName = "Office2010Blue";
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxInner)).EndInit();
            this.groupBoxInner.ResumeLayout(false);
            this.groupBoxInner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxBoth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSafety)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRelease)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxPlugs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxPlug)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonCustom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxOuter)).EndInit();
            this.groupBoxOuter.ResumeLayout(false);
            this.groupBoxOuter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private Telerik.WinControls.UI.RadButton buttonCancel;
        private Telerik.WinControls.UI.RadGroupBox groupBoxInner;
        private Telerik.WinControls.UI.RadButton buttonOK;
        private Telerik.WinControls.UI.RadCheckBox checkBoxSafety;
        private Telerik.WinControls.UI.RadCheckBox checkBoxRelease;
        private Telerik.WinControls.UI.RadCheckBox checkBoxPlug;
        private Telerik.WinControls.UI.RadDropDownList comboBoxPlugs;
        private Telerik.WinControls.UI.RadRadioButton radioButtonDefault;
        private Telerik.WinControls.UI.RadRadioButton radioButtonCustom;
        private System.Windows.Forms.RichTextBox textBoxBoth;
        private Telerik.WinControls.UI.RadCheckBox checkBoxBoth;
        private Telerik.WinControls.UI.RadGroupBox groupBoxOuter;
        private System.Windows.Forms.TextBox textBoxInfo;
        private System.Windows.Forms.TextBox textBoxSwitches;
    }
}
