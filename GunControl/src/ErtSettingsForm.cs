/*
 * A small dialog lets the operator pick a voltage from 35 to 55 and store it in the application
 * settings. When the slider loads, it shows the stored setting. Default moves the slider back to
 * 50 without saving. Save asks for confirmation, then writes the value, logs it, saves the
 * settings and closes the form; declining leaves both the settings and the form as they were.
 */
namespace GunControl
{
    public class ErtSettingsForm : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// This is the value the Default button puts on the slider, inside the 35–55 range.
        /// </summary>
        private const float DefaultVoltage = 50f;

        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private SliderControl sliderVoltage;
        private Telerik.WinControls.UI.RadButton buttonDefault;
        private Telerik.WinControls.UI.RadButton buttonSave;

        private System.ComponentModel.IContainer components = null;

        public ErtSettingsForm()
        {
            InitializeComponent();
            SetToolTips();
            // This runs after InitializeComponent assigns SystemColors.Control, so this colour is
            // the one shown.
            this.BackColor = Program.FormBackColor;
        }

        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            Talvevex.Communication.Logger.WriteOperator("Contoso Release Tool - Electronic > Save");

            System.Windows.Forms.DialogResult res = Talvevex.Communication.Dialog.AskYesNo(
                $"{Strings2.PSSettings_AreYouSureSetVoltageTo} {sliderVoltage.SliderValue.ToString(Talvevex.Communication.StringHelper.InvariantCulture)}?");

            if (res == System.Windows.Forms.DialogResult.Yes)
            {
                // The cast drops any fraction, so a slider value of 47.8 is stored as 47.
                Program.ControlFire.AppSettings.Data.ReleaseToolElectronicVoltage = (short)sliderVoltage.SliderValue;

                Talvevex.Communication.Logger.WriteOperator($"{sliderVoltage.Tag} = {sliderVoltage.SliderValue.ToString(Talvevex.Communication.StringHelper.InvariantCulture)} V");
                Program.ControlFire.AppSettings.Save();

                this.Close();
            }
        }

        private void buttonDefault_Click(object sender, System.EventArgs e)
        {
            Talvevex.Communication.Logger.WriteOperator("Contoso Release Tool - Electronic > Default");
            // Both the current and the initial slider value become 50; nothing is saved until Save
            // is confirmed.
            sliderVoltage.SliderValue = DefaultVoltage;
            sliderVoltage.InitialValue = DefaultVoltage;
        }

        private void SetToolTips()
        {
            this.buttonSave.ButtonElement.ToolTipText = Strings2.Common_SavesTheSettings;
            this.buttonDefault.ButtonElement.ToolTipText = Strings2.ResetsPreferences;
        }

        private void sliderVoltage_Load(object sender, System.EventArgs e)
        {
            try
            {
                sliderVoltage.LabelText = Strings2.Common_Voltage;
                // The range is set before the stored value is assigned, so the slider already has
                // its limits when that value arrives.
                sliderVoltage.MinimumValue = 35;
                sliderVoltage.MaximumValue = 55;
                sliderVoltage.SliderValue = Program.ControlFire.AppSettings.Data.ReleaseToolElectronicVoltage;
                sliderVoltage.InitialValue = Program.ControlFire.AppSettings.Data.ReleaseToolElectronicVoltage;
            }
            catch (System.Exception ex)
            {
                // Any failure is logged and shown to the operator, and the slider keeps whatever
                // it had been set to before the failing step.
                Talvevex.Communication.Logger.WriteOperator("Cannot update the slider bar.");
                Talvevex.Communication.Dialog.ShowError($"{Strings2.Slider_CannotUpdate} {ex.Message}");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErtSettingsForm));
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.buttonDefault = new Telerik.WinControls.UI.RadButton();
            this.buttonSave = new Telerik.WinControls.UI.RadButton();
            this.sliderVoltage = new GunControl.SliderControl();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // buttonDefault
            resources.ApplyResources(this.buttonDefault, "buttonDefault");
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.TextWrap = true;
            this.buttonDefault.ThemeName = "Office2010Blue";
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // buttonSave
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.TextWrap = true;
            this.buttonSave.ThemeName = "Office2010Blue";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // sliderVoltage
            resources.ApplyResources(this.sliderVoltage, "sliderVoltage");
            this.sliderVoltage.IsActive = true;
            this.sliderVoltage.InitialValue = 50F;
            this.sliderVoltage.LabelText = "Voltage";
            this.sliderVoltage.ScrollLargeChange = 5;
            this.sliderVoltage.MaximumValue = 55F;
            this.sliderVoltage.MinimumValue = 35F;
            this.sliderVoltage.Name = "sliderVoltage";
            this.sliderVoltage.ScrollSmallChange = 1;
            this.sliderVoltage.Tag = "Voltage";
            this.sliderVoltage.Units = "V";
            this.sliderVoltage.SliderValue = 50F;
            this.sliderVoltage.Load += new System.EventHandler(this.sliderVoltage_Load);
            // FormERTSettings
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.buttonDefault);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.sliderVoltage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormERTSettings";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(328, 150);
            this.ShowIcon = false;
            this.ThemeName = "Office2010Blue";
            ((System.ComponentModel.ISupportInitialize)(this.buttonDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
