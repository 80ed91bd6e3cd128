/*
 * Lets an operator edit three wireline power-supply settings: communication voltage, gun-check
 * current limit and fire current limit. Each slider's Load event runs Slider_Load, which opens
 * WscSettings.xml from the job folder on first use and takes that slider's range and start value
 * from the entry keyed by its Tag. Save asks for confirmation when the voltage is above
 * FireVoltageLimit, then writes the values back to the job-folder file. Restore reloads the copy
 * beside the assembly, and it also makes the next Save reset the delta-current app settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Talvevex.CFSoftware;
using Talvevex.Communication;

using Telerik.WinControls.UI;

namespace GunControl
{
  public class WirelineSettingsForm : RadForm
  {
    #region Constants, Enums, Variables

    /// <summary>
    /// Save uses a strict greater-than test, so 45 V saves without a prompt and 46 V asks first.
    /// </summary>
    public const int FireVoltageLimit = 45;

    /// <summary>
    /// Starts empty, and Slider_Load treats a Count of zero as the signal to open the job file.
    /// </summary>
    private WirelineSettingCollection wirelineSettings = new WirelineSettingCollection();
    
    /// <summary>
    /// Set by ButtonRestore_Click and checked in ButtonSave_Click to decide whether the delta
    /// currents are also reset.
    /// </summary>
    private bool defaultsRestored;

    private System.ComponentModel.IContainer components = null;

    #endregion


    #region Constructors, Destructors

    public WirelineSettingsForm()
    {
      InitializeComponent();

      LocalizeControls();

      BackColor = Program.FormBackColor;
    }

    #endregion


    #region Properties

    private static AppSettingsFile AppSettingsFile
    {
      get
      {
        return Program.ControlFire.AppSettings;
      }
    }


    private static AppSettings AppSettings
    {
      get
      {
        return AppSettingsFile.Data;
      }
    }

    #endregion


    #region Methods

    private void LocalizeControls()
    {
      sliderVoltage.LabelText = Strings2.CommunicationVoltage;
      sliderFireLimit.LabelText = Strings2.EnableFireCurrentLimit;
      sliderCurrentLimit.LabelText = Strings2.GunCheckCurrentLimit;

      buttonRestore.ButtonElement.ToolTipText = Strings2.ResetsPreferences;
      buttonSave.ButtonElement.ToolTipText = Strings2.SavesSettingsInJobFolder;
    }


    private void ButtonSave_Click(object sender, EventArgs e)
    {
      try
      {
        // Starts as Yes so a voltage within the limit saves with no dialog.
        DialogResult result = DialogResult.Yes;

        if (sliderVoltage.SliderValue > FireVoltageLimit)
        {
          string warning = string.Format("{0} {1}. ",
            Strings2.EnableFireCouldFailIfVoltageAbove,
            FireVoltageLimit);

          string question = string.Format("\n\n{0} {1}?",
            Strings2.PSSettings_AreYouSureSetVoltageTo,
            sliderVoltage.SliderValue);

          // With on-the-fly enabled, the prompt adds a note, and a Yes turns the mode off before
          // saving. A No saves nothing and leaves the form open.
          if (Program.IsOnTheFlyEnabled)
          {
            result = Dialog.AskYesNo(string.Format("{0}{1}{2}",
              warning,
              Strings2.PSSettings_AlsoOTFWillBeDisabled,
              question));

            if (result == DialogResult.Yes)
              Program.IsOnTheFlyEnabled = false;
          }
          else
          {
            result = Dialog.AskYesNo(string.Format("{0}{1}",
              warning,
              question));
          }
        }

        if (result == DialogResult.Yes)
        {
          // The casts drop any fractional part of the float slider values.
          wirelineSettings.Voltage = (short)sliderVoltage.SliderValue;
          wirelineSettings.CurrentLimit = (short)sliderCurrentLimit.SliderValue;
          wirelineSettings.FireCurrentLimit = (short)sliderFireLimit.SliderValue;

          Logger.WriteOperator("W/L PS Settings > Save");
          Logger.WriteOperator(StringHelper.Format("Communication Voltage={0} V", wirelineSettings.Voltage));
          Logger.WriteOperator(StringHelper.Format("Current Limit={0} mA", wirelineSettings.CurrentLimit));
          Logger.WriteOperator(StringHelper.Format("Fire Current Limit={0} mA", wirelineSettings.FireCurrentLimit));

          // Writes to the job folder, so the copy beside the assembly used by Restore stays
          // unchanged.
          wirelineSettings.Save(Path.Combine(Program.ControlFire.AppSettings.Data.JobFolderPath, "WscSettings.xml"));

          if (defaultsRestored)
          {
            // A fresh instance is used only to read the default delta-current values.
            AppSettings defaults = new AppSettings();
            AppSettings.IsDeltaCurrentExtended = false;
            AppSettings.ControlFireSafetySubDeltaCurrent = defaults.ControlFireSafetySubDeltaCurrent;
            AppSettings.RegularSwitchesDeltaCurrent = defaults.RegularSwitchesDeltaCurrent;
            AppSettings.ReleaseToolBallisticDeltaCurrent = defaults.ReleaseToolBallisticDeltaCurrent;

            Logger.WriteOperator(StringHelper.Format("Extend Delta Currents={0}", AppSettings.IsDeltaCurrentExtended));
            Logger.WriteOperator(StringHelper.Format("Regular Switches Delta Current Limit={0} mA", AppSettings.RegularSwitchesDeltaCurrent));
            Logger.WriteOperator(StringHelper.Format("Tractor Safety Sub Delta Current Limit={0} mA", AppSettings.ControlFireSafetySubDeltaCurrent));
            Logger.WriteOperator(StringHelper.Format("HRT-B Delta Current Limit={0} mA", AppSettings.ReleaseToolBallisticDeltaCurrent));

            // The settings file is saved before the active string is told to update its delta
            // currents.
            AppSettingsFile.Save();

            Program.ControlFire.ActiveString.UpdateDeltaCurrents();
          }

          // Runs only on a Yes. Any exception above skips it and shows the error below, keeping
          // the form open.
          Close();
        }
      }
      catch (Exception xException)
      {
        Dialog.ShowError(string.Format("{0}. {1}",
          Strings2.PSSettings_UnableToSaveSettings, 
          xException.Message));
      }
    }


    private void ButtonRestore_Click(object sender, EventArgs e)
    {
      Logger.WriteOperator("W/L PS Settings > Defaults");

      // Once this fills the collection, the Slider_Load calls below skip reopening the job file
      // and apply the restored values.
      wirelineSettings.Open(Path.Combine(FileManager.AssemblyPath, "WscSettings.xml"));

      Slider_Load(sliderVoltage, EventArgs.Empty);
      Slider_Load(sliderFireLimit, EventArgs.Empty);
      Slider_Load(sliderCurrentLimit, EventArgs.Empty);

      defaultsRestored = true;
    }


    private void Slider_Load(object sender, EventArgs e)
    {
      try
      {
        string defaultFile = Path.Combine(FileManager.AssemblyPath, "WscSettings.xml");
        string jobFile = Path.Combine(Program.ControlFire.AppSettings.Data.JobFolderPath, "WscSettings.xml");

        // Only the first slider to load reads the file. Later sliders reuse the filled collection.
        if (wirelineSettings.Count == 0)
        {
          // The default file seeds the job folder only when no job copy exists, so an existing job
          // file is kept.
          if (!File.Exists(jobFile) && File.Exists(defaultFile))
            File.Copy(defaultFile, jobFile);

          wirelineSettings.Open(jobFile);
        }

        SliderControl slider = (SliderControl)sender;

        // The designer Tag strings such as "PS Volt Setting" are the lookup keys. A missing key or
        // a value that cannot be parsed falls into the catch. Invariant culture lets "12.5" parse
        // under any locale.
        slider.MaximumValue =
          float.Parse(wirelineSettings[slider.Tag.ToString()].Max, StringHelper.InvariantCulture);

        slider.MinimumValue =
          float.Parse(wirelineSettings[slider.Tag.ToString()].Min, StringHelper.InvariantCulture);

        slider.InitialValue = float.Parse(wirelineSettings[slider.Tag.ToString()].Init, StringHelper.InvariantCulture);
        // Overrides the designer's SliderValue, so the displayed value comes from the file.
        slider.SliderValue = slider.InitialValue;
      }
      catch
      {
        // Each failing slider reports on its own, so a bad file can raise one dialog for each of
        // the three sliders.
        Logger.WriteOperator(StringHelper.Format("Cannot load {0}", "WscSettings.xml"));

        Dialog.ShowError(string.Format("{0} {1}",
          Strings2.PSSettings_UnableToLoad, "WscSettings.xml"));
      }
    }

    #endregion


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // The components container is disposed only on an explicit Dispose call and only when it
      // exists.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WirelineSettingsForm));
      this.groupBox = new Telerik.WinControls.UI.RadGroupBox();
      this.sliderCurrentLimit = new SliderControl();
      this.sliderFireLimit = new SliderControl();
      this.sliderVoltage = new SliderControl();
      this.buttonSave = new Telerik.WinControls.UI.RadButton();
      this.buttonRestore = new Telerik.WinControls.UI.RadButton();
      this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
      this.textBoxInfo = new System.Windows.Forms.RichTextBox();
      ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
      this.groupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonRestore)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // groupBox
      // 
      resources.ApplyResources(this.groupBox, "groupBox");
      this.groupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.groupBox.Controls.Add(this.sliderCurrentLimit);
      this.groupBox.Controls.Add(this.sliderFireLimit);
      this.groupBox.Controls.Add(this.sliderVoltage);
      this.groupBox.Name = "groupBox";
      this.groupBox.ThemeName = "ControlDefault";
      // 
      // sliderCurrentLimit
      // 
      resources.ApplyResources(this.sliderCurrentLimit, "sliderCurrentLimit");
      this.sliderCurrentLimit.IsActive = true;
      this.sliderCurrentLimit.InitialValue = 125F;
      this.sliderCurrentLimit.LabelText = "Gun Check Current Limit";
      this.sliderCurrentLimit.ScrollLargeChange = 25;
      this.sliderCurrentLimit.MaximumValue = 180F;
      this.sliderCurrentLimit.MinimumValue = 75F;
      this.sliderCurrentLimit.Name = "sliderCurrentLimit";
      this.sliderCurrentLimit.ScrollSmallChange = 1;
      this.sliderCurrentLimit.Tag = "PS ma Setting";
      this.sliderCurrentLimit.Units = "mA";
      this.sliderCurrentLimit.SliderValue = 100F;
      this.sliderCurrentLimit.Load += new System.EventHandler(this.Slider_Load);
      // 
      // sliderFireLimit
      // 
      resources.ApplyResources(this.sliderFireLimit, "sliderFireLimit");
      this.sliderFireLimit.IsActive = true;
      this.sliderFireLimit.InitialValue = 170F;
      this.sliderFireLimit.LabelText = "Enable Fire Current Limit";
      this.sliderFireLimit.ScrollLargeChange = 25;
      this.sliderFireLimit.MaximumValue = 180F;
      this.sliderFireLimit.MinimumValue = 100F;
      this.sliderFireLimit.Name = "sliderFireLimit";
      this.sliderFireLimit.ScrollSmallChange = 1;
      this.sliderFireLimit.Tag = "Fire ma Setting";
      this.sliderFireLimit.Units = "mA";
      this.sliderFireLimit.SliderValue = 170F;
      this.sliderFireLimit.Load += new System.EventHandler(this.Slider_Load);
      // 
      // sliderVoltage
      // 
      resources.ApplyResources(this.sliderVoltage, "sliderVoltage");
      this.sliderVoltage.IsActive = true;
      this.sliderVoltage.InitialValue = 25F;
      this.sliderVoltage.LabelText = "Communication Voltage";
      this.sliderVoltage.ScrollLargeChange = 5;
      this.sliderVoltage.MaximumValue = 50F;
      this.sliderVoltage.MinimumValue = 20F;
      this.sliderVoltage.Name = "sliderVoltage";
      this.sliderVoltage.ScrollSmallChange = 1;
      this.sliderVoltage.Tag = "PS Volt Setting";
      this.sliderVoltage.Units = "V";
      this.sliderVoltage.SliderValue = 25F;
      this.sliderVoltage.Load += new System.EventHandler(this.Slider_Load);
      // 
      // buttonSave
      // 
      resources.ApplyResources(this.buttonSave, "buttonSave");
      this.buttonSave.Name = "buttonSave";
      this.buttonSave.TextWrap = true;
      this.buttonSave.ThemeName = "Office2010Blue";
      this.buttonSave.Click += new System.EventHandler(this.ButtonSave_Click);
      // 
      // buttonRestore
      // 
      resources.ApplyResources(this.buttonRestore, "buttonRestore");
      this.buttonRestore.Name = "buttonRestore";
      this.buttonRestore.TextWrap = true;
      this.buttonRestore.ThemeName = "Office2010Blue";
      this.buttonRestore.Click += new System.EventHandler(this.ButtonRestore_Click);
      // 
      // textBoxInfo
      // 
      resources.ApplyResources(this.textBoxInfo, "textBoxInfo");
      this.textBoxInfo.BackColor = System.Drawing.SystemColors.Control;
      this.textBoxInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxInfo.DetectUrls = false;
      this.textBoxInfo.Name = "textBoxInfo";
      this.textBoxInfo.ReadOnly = true;
      this.textBoxInfo.TabStop = false;
      // 
      // FormPSWLSettings
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.textBoxInfo);
      this.Controls.Add(this.buttonRestore);
      this.Controls.Add(this.buttonSave);
      this.Controls.Add(this.groupBox);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.Name = "FormPSWLSettings";
      // 
      // 
      // 
      this.RootElement.ApplyShapeToControl = true;
      this.RootElement.MaxSize = new System.Drawing.Size(0, 0);
      this.ShowIcon = false;
      this.ThemeName = "Office2010Blue";
      ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
      this.groupBox.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonRestore)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }

    private Telerik.WinControls.UI.RadGroupBox groupBox;
    private Telerik.WinControls.UI.RadButton buttonSave;
    private Telerik.WinControls.UI.RadButton buttonRestore;
    private SliderControl sliderCurrentLimit;
    private SliderControl sliderFireLimit;
    private SliderControl sliderVoltage;
    private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
    private System.Windows.Forms.RichTextBox textBoxInfo;
  }
}
