/*
 * Shows and edits the depth settings kept in the shared application settings object, writing each
 * change back as soon as the user makes it, so OK only closes the form. On load the controls are
 * filled from the settings and only then are the two checkbox handlers attached, so setting their
 * starting state starts or stops nothing. Turning warrior depth on tries to start the library at
 * the path in the file box, and a failure cancels the toggle. Stop depth only counts while warrior
 * depth is on, and turning it off returns the SPS fire relay through the display control passed
 * in. The delta is typed in the current unit, stored in inches and checked against an inch range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Talvevex;
using Talvevex.Communication;
using Telerik.WinControls.UI;
using Talvevex.CFSoftware;

namespace GunControl
{
    public class DepthSettingsForm : RadForm
    {
        #region fields
        /// <summary>
        /// Inclusive bounds in inches that IsDeltaValid checks after the typed value is converted
        /// from the display unit.
        /// </summary>
        const int MinDeltaInches = 2;
        const int MaxDeltaInches = 240; 
        /// <summary>
        /// True only while checkBoxWarriorDepth_ToggleStateChanging runs, so the stop-depth handler
        /// it triggers by forcing stop depth off shows no info dialogs.
        /// </summary>
        bool isTogglingWarriorDepth;
        /// <summary>
        /// Written back when the delta text is not a number or is outside the range; there is no
        /// clamping.
        /// </summary>
        const int DefaultDeltaInches = 72;
        /// <summary>
        /// Used only to give the fire relay back in checkBoxStopDepth_ToggleStateChanged.
        /// </summary>
        SpsDataDisplayControl spsDataDisplay = null;

        private RadButton buttonOK;
        private RadGroupBox groupBox;
        private RadCheckBox checkBoxStopDepth;
        private RadCheckBox checkBoxWarriorDepth;
        private RadButton buttonBrowse;
        private RadTextBox textBoxFile;
        private RadLabel labelFile;
        private RadLabel labelUnit;
        private RadRadioButton radioButtonMeters;
        private RadRadioButton radioButtonFeet;
        private RadLabel labelDelta;
        private RadTextBox textBoxDelta;
        private RadLabel labelDeltaUnit;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;

        private IContainer components = null;

        #endregion

        #region constructor
        /// <summary>
        /// InitializeComponent attaches every handler except the two checkbox ones, which
        /// FormDepthSettings_Load attaches after it sets their starting state.
        /// </summary>
        public DepthSettingsForm
                (SpsDataDisplayControl spsDataDisplayControl)
        {
            InitializeComponent();

            spsDataDisplay = spsDataDisplayControl;
        }
        #endregion

        /// <summary>
        /// Read through Program.ControlFire on each access, so every edit here lands at once in the
        /// one settings object the rest of the program reads.
        /// </summary>
        private static AppSettingsFile SettingsFile
           => Program.ControlFire.AppSettings;

        private static AppSettings Settings => SettingsFile.Data;

        // ***********************************************************************
        // Method: FormDepthSettings_Load
        //
        // Parameters: sender - source for this event
        //	        e - event arguments
        //
        // Returned Value: None
        //
        // Modifies: None
        //
        // Remarks: Fills the control in the form with appropriate values.
        //
        // ************************************************************************
        private void FormDepthSettings_Load(object sender, EventArgs e)
        {
            BackColor = Program.FormBackColor;

            // The file box gets the saved library path.
            SetSelectedFileNameToText(Settings.WarriorLibraryFileName);

            checkBoxWarriorDepth.ToggleState = Settings.IsWarriorDepthEnabled
                ? Telerik.WinControls.Enumerations.ToggleState.On
                : Telerik.WinControls.Enumerations.ToggleState.Off;
            // The path can only be edited or browsed while the library is not running.
            labelFile.Enabled = !Settings.IsWarriorDepthEnabled;
            textBoxFile.Enabled = !Settings.IsWarriorDepthEnabled;
            buttonBrowse.Enabled = !Settings.IsWarriorDepthEnabled;
            checkBoxWarriorDepth.ToggleStateChanging += checkBoxWarriorDepth_ToggleStateChanging;

            // Stop depth can only be toggled while warrior depth is on.
            checkBoxStopDepth.Enabled = Settings.IsWarriorDepthEnabled;
            checkBoxStopDepth.ToggleState = Settings.IsWarriorStopDepthEnabled
                ? Telerik.WinControls.Enumerations.ToggleState.On
                : Telerik.WinControls.Enumerations.ToggleState.Off;
            checkBoxStopDepth.ToggleStateChanged += checkBoxStopDepth_ToggleStateChanged;

            // The feet radio handler is already attached, so setting its state here can only write
            // IsDepthInFeet back with the value just read.
            radioButtonFeet.ToggleState = Settings.IsDepthInFeet
                ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
            radioButtonMeters.ToggleState = Settings.IsDepthInFeet
                ? Telerik.WinControls.Enumerations.ToggleState.Off : Telerik.WinControls.Enumerations.ToggleState.On;
            // When stop depth is mandatory and both options are on, neither checkbox can be
            // changed here. If either option is off, both stay editable.
            if (Settings.IsWarriorStopDepthMandatory && Settings.IsWarriorDepthEnabled
                && Settings.IsWarriorStopDepthEnabled)
            {
                checkBoxWarriorDepth.ReadOnly = true;
                checkBoxStopDepth.ReadOnly = true;
            }
            
            // This comes last so the delta shows in the unit picked above.
            UpdateDeltaControls();
        }

        /// <summary>
        /// Shows the delta from the stored inches in the current unit. Every delta edit ends here,
        /// so the box always shows what was saved. The enabled state follows only the stop-depth
        /// flag.
        /// </summary>
        private void UpdateDeltaControls()
        {
            labelDelta.Enabled = Settings.IsWarriorStopDepthEnabled;
            labelDeltaUnit.Text = Settings.DepthUnit;

            textBoxDelta.Enabled = Settings.IsWarriorStopDepthEnabled;
            textBoxDelta.Text = SettingsFile.ConvertInchesToUnit(Settings.DeltaWarriorDepthInInches)
                .ToString(StringHelper.InvariantCulture);
        }

        // ***********************************************************************
        // Method: SetSelectedFileNameToText
        //
        // Parameters: file name
        //
        // Returned Value: None
        //
        // Modifies: None
        //
        // Remarks: Copies the value in the selected file name (must be valid)
        //          to the text box.
        //
        // ************************************************************************
        private void SetSelectedFileNameToText(string fileName)
        {
            // Any exception from the text box is swallowed.
            try
            {
                textBoxFile.Text = fileName;
                if (textBoxFile.Text.Length > 0)
                {
                    // The caret goes before the last character with nothing selected. The length
                    // check keeps an empty name from giving -1.
                    textBoxFile.SelectionStart = textBoxFile.Text.Length - 1;
                    textBoxFile.SelectionLength = 0;
                }
            }
            catch
            {
            }
        }

        // ***********************************************************************
        // Method: textBoxDelta_Leave
        //
        // Parameters: sender - value that is interested
        //             e - event arguments
        //
        // Returned Value: None
        //
        // Modifies: None
        //
        // Remarks: Validates data in the control. Sets new value.
        //
        // ************************************************************************

        private void textBoxDelta_Leave(object sender, EventArgs e)
        {
            try
            {
                // With invariant culture and NumberStyles.Any the decimal mark is '.', and a ','
                // thousands separator is accepted.
                if (float.TryParse(textBoxDelta.Text,
                    System.Globalization.NumberStyles.Any, StringHelper.InvariantCulture,
                        out float delta))
                {
                    // Compared in the display unit. If the text equals the stored value, nothing
                    // is written, so leaving the box untouched does not send the value through a
                    // second conversion.
                    if (SettingsFile.ConvertInchesToUnit(Settings.DeltaWarriorDepthInInches) != delta)
                    {
                        float deltaInInches = Program.ControlFire.AppSettings
                            .ConvertUnitToInches(delta);
                        // The range test uses the float inches and the cast then drops the
                        // fraction. For example, 72.9 passes and is stored as 72, while 1.9 fails
                        // because it is below 2.
                        if (IsDeltaValid(deltaInInches))
                            Settings.DeltaWarriorDepthInInches = (int)deltaInInches;
                        else
                        {
                            Settings.DeltaWarriorDepthInInches = DefaultDeltaInches;

                            // The message gives the range and the reset value converted to the
                            // current unit, followed by the unit name.
                            string message =
                                StringHelper.Format("{0}: {1}-{2} {3}. ",
                                    Strings2.Depth_DeltaMustBeInRange,
                                    SettingsFile.ConvertInchesToUnit(MinDeltaInches),
                                    SettingsFile.ConvertInchesToUnit(MaxDeltaInches),
                                    Settings.DepthUnit);

                            message +=
                                StringHelper.Format("{0} {1}.",
                                    Strings2.Depth_ItWillBeResetTo, 
                                    SettingsFile.ConvertInchesToUnit(DefaultDeltaInches));

                            Dialog.ShowError(message);
                        }
                    }
                }
                else
                {
                    // Text that does not parse also falls back to the default.
                    Settings.DeltaWarriorDepthInInches = DefaultDeltaInches;
                    Dialog.ShowError(
                        StringHelper.Format("{0} {1}.", textBoxDelta.Text,
                            Strings2.Depth_IsNotANumber));
                }

                // Redisplays the stored value on every path. If anything above throws, this is
                // skipped and the typed text stays.
                UpdateDeltaControls();
            }
            catch
            {
            }
        }
        
        // ***********************************************************************
        // Method: checkBoxWarriorDepth_ToggleStateChanging
        //
        // Parameters: sender - value that is interested
        //             e - event arguments
        //
        // Returned Value: None
        //
        // Modifies: None
        //
        // Remarks: Validates data and sets new value.
        // ************************************************************************
        private void checkBoxWarriorDepth_ToggleStateChanging
            (object sender, StateChangingEventArgs e)
        {
            // Stays true until the end of the handler, across the forced stop-depth change below.
            isTogglingWarriorDepth = true;

            if (e.NewValue == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                // Start gets the path currently in the box, and that path is saved only when Start
                // succeeds.
                if (Program.ControlFire.WarriorDepth.Start(textBoxFile.Text))
                {
                    Settings.WarriorLibraryFileName = textBoxFile.Text;
                    Dialog.ShowInfo(Strings2.Depth_WarriorDepthSuccessfullyEnabled);
                }
                else
                {
                    // Cancelling keeps the checkbox off and puts the saved path back in the box.
                    e.Cancel = true;
                    SetSelectedFileNameToText(Settings.WarriorLibraryFileName);
                    Dialog.ShowError(Strings2.Depth_WarriorLibCannotBeLoaded);
                }
            }
            else
            {
                // Any new state other than On stops the library.
                Program.ControlFire.WarriorDepth.Stop();
            }

            // The flag is taken from IsStarted, not from e.NewValue, so the settings follow the
            // library's real state.
            Settings.IsWarriorDepthEnabled = Program.ControlFire.WarriorDepth.IsStarted;
            checkBoxStopDepth.Enabled = Settings.IsWarriorDepthEnabled;
            labelDelta.Enabled = Settings.IsWarriorDepthEnabled && Settings.IsWarriorStopDepthEnabled;
            textBoxDelta.Enabled = Settings.IsWarriorDepthEnabled && Settings.IsWarriorStopDepthEnabled;
            labelFile.Enabled = !Settings.IsWarriorDepthEnabled;
            textBoxFile.Enabled = !Settings.IsWarriorDepthEnabled;
            buttonBrowse.Enabled = !Settings.IsWarriorDepthEnabled;
            // Stop depth is switched off on every toggle, so after warrior depth is turned on the
            // user must turn stop depth on again.
            checkBoxStopDepth.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            
            isTogglingWarriorDepth = false;
        }

        // ***********************************************************************
        // Method: checkBoxStopDepth_ToggleStateChanged
        //
        // Parameters: sender - value that is interested
        //             e - event arguments
        //
        // Returned Value: None
        //
        // Modifies: None
        //
        // Remarks: Validates data in the control. Sets new value.
        //
        // ***********************************************************************
        private void checkBoxStopDepth_ToggleStateChanged
            (object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // A checked box still counts as off while warrior depth is off.
            Settings.IsWarriorStopDepthEnabled = Settings.IsWarriorDepthEnabled
                && args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On;
            labelDelta.Enabled = Settings.IsWarriorStopDepthEnabled;
            textBoxDelta.Enabled = Settings.IsWarriorStopDepthEnabled;

            // The fire switch is given back whenever stop depth goes off, also when the depth box
            // forces it off; only the messages are kept quiet then.
            if (Settings.IsWarriorStopDepthEnabled)
            {
                // Turning stop depth on shows only a message, and the relay is not touched here.
                if (!isTogglingWarriorDepth)
                    Dialog.ShowInfo(Strings2.Depth_SpsFireSwitchWillBeDisabled);
            }
            else if (spsDataDisplay.SetFireRelay(true) && !isTogglingWarriorDepth)
                Dialog.ShowInfo(Strings2.Depth_SpsFireSwitchIsEnabled);
        }

        // ***********************************************************************
        // Method: radioButtonFeet_ToggleStateChanged
        //
        // Parameters: sender - value that is interested
        //             e - event arguments
        //
        // Returned Value: None
        //
        // Modifies: None
        //
        // Remarks: Validates data in the control. Sets new value.
        //
        // ***********************************************************************
        private void radioButtonFeet_ToggleStateChanged
            (object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // Only the feet radio has a handler, so a switch to meters is picked up when this one
            // goes Off. The stored inches stay the same and are only redisplayed in the new unit.
            Settings.IsDepthInFeet = args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On;

            UpdateDeltaControls();
        }

        // ***********************************************************************
        // Method: textBoxFile_Leave
        //
        // Parameters: sender - value that is interested
        //             e - event arguments
        //
        // Returned Value: None
        //
        // Modifies: None
        //
        // Remarks: Validates data in the control. If invalid resets its value.
        //
        // ***********************************************************************
        private void textBoxFile_Leave(object sender, EventArgs e)
        {
            // Only an empty box is refilled, and only when the registry lookup succeeds. Other
            // text is kept as typed and is checked only when warrior depth is turned on.
            if (string.IsNullOrEmpty(textBoxFile.Text)
                && WarriorDepth.GetLibraryFileNameFromRegistry(out string libraryFileName))
                SetSelectedFileNameToText(libraryFileName);
        }
        
        // ***********************************************************************
        // Method: buttonBrowse_Click
        //
        // Parameters: sender - value that is interested
        //             e - event arguments
        //
        // Returned Value: None
        //
        // Modifies: None
        //
        // Remarks: Show a Open Dialog to set the path for dll.
        //
        // ***********************************************************************
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // The chosen path goes only into the text box. It is saved when warrior depth is later
            // turned on successfully.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                try
                {
                    // GetDirectoryName throws on a malformed path, and the dialog then opens with
                    // an empty initial directory.
                    dialog.InitialDirectory = Path.GetDirectoryName(Settings.WarriorLibraryFileName);
                }
                catch
                {
                    dialog.InitialDirectory = "";
                }

                dialog.DefaultExt = "DLL";
                dialog.Title = Strings2.Common_Open;

                dialog.FileName = "WDBase32.dll";
                dialog.Filter = "WDBase32.dll|*.DLL;*.dll";

                if (dialog.ShowDialog() == DialogResult.OK) SetSelectedFileNameToText(dialog.FileName);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Nothing is applied here because each handler has already written its change.
            Close();
        }
        
        // ***********************************************************************
        // Method: IsDeltaValid
        //
        // Parameters: value - the value in inches for the delta depth
        //
        // Returned Value: value as bool 
        //
        // Modifies: None
        //
        // Remarks: Determines the validity of entered value and returns value as bool.
        // ***********************************************************************
        bool IsDeltaValid(float value) => 
             MinDeltaInches <= value 
             && value <= MaxDeltaInches;

        /// <summary>
        /// Detaches the control handlers attached in InitializeComponent and in Load, then disposes
        /// the component container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                buttonOK.Click -= buttonOK_Click;
                textBoxFile.Leave -= textBoxFile_Leave;
                textBoxDelta.Leave -= textBoxDelta_Leave;
                radioButtonFeet.ToggleStateChanged -= radioButtonFeet_ToggleStateChanged;
                checkBoxStopDepth.ToggleStateChanged -= checkBoxStopDepth_ToggleStateChanged;
                checkBoxWarriorDepth.ToggleStateChanging -= checkBoxWarriorDepth_ToggleStateChanging;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from the form's resources. The feet radio starts On here, and Load
        /// then sets both radios from the settings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepthSettingsForm));
            this.buttonOK = new Telerik.WinControls.UI.RadButton();
            this.groupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.labelDeltaUnit = new Telerik.WinControls.UI.RadLabel();
            this.labelDelta = new Telerik.WinControls.UI.RadLabel();
            this.labelFile = new Telerik.WinControls.UI.RadLabel();
            this.textBoxDelta = new Telerik.WinControls.UI.RadTextBox();
            this.buttonBrowse = new Telerik.WinControls.UI.RadButton();
            this.textBoxFile = new Telerik.WinControls.UI.RadTextBox();
            this.checkBoxStopDepth = new Telerik.WinControls.UI.RadCheckBox();
            this.checkBoxWarriorDepth = new Telerik.WinControls.UI.RadCheckBox();
            this.labelUnit = new Telerik.WinControls.UI.RadLabel();
            this.radioButtonMeters = new Telerik.WinControls.UI.RadRadioButton();
            this.radioButtonFeet = new Telerik.WinControls.UI.RadRadioButton();
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelDeltaUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDelta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDelta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxStopDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxWarriorDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonMeters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonFeet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.ThemeName = "Office2010Blue";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox
            // 
            this.groupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBox.Controls.Add(this.labelDeltaUnit);
            this.groupBox.Controls.Add(this.labelDelta);
            this.groupBox.Controls.Add(this.labelFile);
            this.groupBox.Controls.Add(this.textBoxDelta);
            this.groupBox.Controls.Add(this.buttonBrowse);
            this.groupBox.Controls.Add(this.textBoxFile);
            this.groupBox.Controls.Add(this.checkBoxStopDepth);
            this.groupBox.Controls.Add(this.checkBoxWarriorDepth);
            resources.ApplyResources(this.groupBox, "groupBox");
            this.groupBox.Name = "groupBox";
            this.groupBox.ThemeName = "ControlDefault";
            // 
            // labelDeltaUnit
            // 
            resources.ApplyResources(this.labelDeltaUnit, "labelDeltaUnit");
            this.labelDeltaUnit.Name = "labelDeltaUnit";
            ((Telerik.WinControls.RadElement)(this.labelDeltaUnit.RootElement)).MaxSize = new System.Drawing.Size(0, 30);
            this.labelDeltaUnit.ThemeName = "Office2010Blue";
            // 
            // labelDelta
            // 
            resources.ApplyResources(this.labelDelta, "labelDelta");
            this.labelDelta.Name = "labelDelta";
            this.labelDelta.ThemeName = "Office2010Blue";
            // 
            // labelFile
            // 
            resources.ApplyResources(this.labelFile, "labelFile");
            this.labelFile.Name = "labelFile";
            this.labelFile.ThemeName = "Office2010Blue";
            // 
            // textBoxDelta
            // 
            resources.ApplyResources(this.textBoxDelta, "textBoxDelta");
            this.textBoxDelta.Name = "textBoxDelta";
            this.textBoxDelta.ThemeName = "Office2010Blue";
            this.textBoxDelta.Leave += new System.EventHandler(this.textBoxDelta_Leave);
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.TextWrap = true;
            this.buttonBrowse.ThemeName = "Office2010Blue";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxFile
            // 
            resources.ApplyResources(this.textBoxFile, "textBoxFile");
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.ThemeName = "Office2010Blue";
            this.textBoxFile.Leave += new System.EventHandler(this.textBoxFile_Leave);
            // 
            // checkBoxStopDepth
            // 
            resources.ApplyResources(this.checkBoxStopDepth, "checkBoxStopDepth");
            this.checkBoxStopDepth.Name = "checkBoxStopDepth";
            this.checkBoxStopDepth.ThemeName = "Office2010Blue";
            // 
            // checkBoxWarriorDepth
            // 
            resources.ApplyResources(this.checkBoxWarriorDepth, "checkBoxWarriorDepth");
            this.checkBoxWarriorDepth.Name = "checkBoxWarriorDepth";
            this.checkBoxWarriorDepth.ThemeName = "Office2010Blue";
            // 
            // labelUnit
            // 
            resources.ApplyResources(this.labelUnit, "labelUnit");
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.ThemeName = "Office2010Blue";
            // 
            // radioButtonMeters
            // 
            resources.ApplyResources(this.radioButtonMeters, "radioButtonMeters");
            this.radioButtonMeters.Name = "radioButtonMeters";
            this.radioButtonMeters.ThemeName = "Office2010Blue";
            // 
            // radioButtonFeet
            // 
            this.radioButtonFeet.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.radioButtonFeet, "radioButtonFeet");
            this.radioButtonFeet.Name = "radioButtonFeet";
            this.radioButtonFeet.ThemeName = "Office2010Blue";
            this.radioButtonFeet.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.radioButtonFeet.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioButtonFeet_ToggleStateChanged);
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.radioButtonMeters);
            this.Controls.Add(this.radioButtonFeet);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelUnit);
            this.Controls.Add(this.groupBox);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FormDepthSettings";
            this.RootElement.ApplyShapeToControl = true;
            ((Telerik.WinControls.RadElement)(this.RootElement)).MaxSize = new System.Drawing.Size(450, 375);
            this.ShowIcon = false;
            this.ThemeName = "Office2010Blue";
            this.Load += new System.EventHandler(this.FormDepthSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelDeltaUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDelta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDelta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxStopDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxWarriorDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonMeters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonFeet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
