/*
 * Flashes board firmware from a hex file through a serial-port bootloader and, while the form is
 * open, polls the panel every 250 ms to show whether the arm knob is in its Cancel position. On
 * load it restores the firmware-notification setting, preselects a default hex file and the saved
 * COM port, and starts the poll timer. Update checks the file and the port, locks the inputs,
 * stores the port and starts the bootloader. BootloaderProgress then appends log lines and, on the
 * done report, unlocks the inputs and either closes or shows the error. The check box writes its
 * setting at once.
 */
namespace GunControl
{
    using Talvevex.BootloaderPIC16;
    using Talvevex.CFSoftware;
    using Talvevex.Communication;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.Themes;
    using Telerik.WinControls.UI;

    /// <summary>
    /// Settings form that flashes board firmware from a hex file over a serial port and shows the
    /// arm-knob state while it runs.
    /// </summary>
    public class FirmwareUpdateForm : RadForm
    {
        private Office2010BlueTheme office2010BlueTheme1;
        private RadButton buttonUpdate;
        private RadButton buttonBrowse;
        private RadTextBox textBoxFileName;
        private RadGroupBox groupInstructions;
        private System.Windows.Forms.RichTextBox textBoxInstructions;
        private RadLabel labelFileName;
        private RadTextBox textBoxLog;
        private Office2010BlueTheme office2010BlueTheme2;
        private RadLabel labelLog;
        private System.Windows.Forms.PictureBox pictureBox1;
        private RadLabel labelPort;
        private RadDropDownList comboBoxPort;
        private RadCheckBox checkBoxFirmware;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.PictureBox pictureBoxArm;
        private System.Windows.Forms.Timer timerArmState;
        /// <summary>
        /// One programmer instance serves every Update click for the life of the form. Its Error
        /// text is shown when Send returns false.
        /// </summary>
        private Talvevex.BootloaderPIC16.Dspic30fProgrammer bootloader = new Talvevex.BootloaderPIC16.Dspic30fProgrammer();
        /// <summary>
        /// Owns the arm-state timer, so disposing it also disposes the timer.
        /// </summary>
        private IContainer components = null;

        public FirmwareUpdateForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Wired to Load in InitializeComponent, so it runs after the controls exist and before the
        /// form is first shown.
        /// </summary>
        private void FormLoad(object sender, EventArgs e)
        {
            this.BackColor = Program.FormBackColor;
            this.checkBoxFirmware.CheckState = Program.ControlFire.AppSettings.Data.CheckPerfUnitFirmware ? CheckState.Checked : CheckState.Unchecked;
            // The handler is attached only after the saved value is applied, so loading the form
            // neither shows the info dialog nor writes the setting back.
            this.checkBoxFirmware.ToggleStateChanged += new StateChangedEventHandler(this.CheckBoxFirmwareToggleStateChanged);
            this.checkBoxFirmware.ButtonElement.ToolTipText = Strings2.CheckIfYouWantNotificationFirmwareOld;
            this.buttonBrowse.ButtonElement.ToolTipText = Strings2.SelectsAFile;
            this.textBoxLog.Clear();
            // Preselects a default firmware file in the data folder. If that file is absent,
            // SetFileName shows the not-found text and Update refuses to run until Browse picks a
            // file.
            this.SetFileName(FileManager.TitanDataPath + "ControlFire Board Firmware v.6.3.hex");
            this.RefreshPortList();
            this.timerArmState.Start();
        }

        private void RefreshPortList()
        {
            // With no ports present the array is empty, so the list is cleared and nothing is
            // selected.
            string[] portNames = SerialPort.GetPortNames();
            // Clearing first keeps ports from being listed twice when the list is rebuilt on a
            // click.
            this.comboBoxPort.Items.Clear();
            foreach (string str in portNames)
            {
                this.comboBoxPort.Items.Add(str);
                // The saved port is preselected only if it is still present; otherwise the
                // selection stays empty and the update button refuses to start.
                if (str == Program.ControlFire.AppSettings.Data.ComPort)
                {
                    this.comboBoxPort.Text = Program.ControlFire.AppSettings.Data.ComPort;
                }
            }
        }

        /// <summary>
        /// The list is rebuilt on each click so ports plugged in after the form opened appear.
        /// </summary>
        private void ComboBoxPortClick(object sender, EventArgs e)
        {
            this.RefreshPortList();
        }

        /// <summary>
        /// The file is checked before the port, so with both missing only the file error is shown.
        /// </summary>
        private void ButtonUpdateClick(object sender, EventArgs e)
        {
            // The not-found text fills the box in place of a path, so it is rejected here
            // alongside an empty name.
            if (string.IsNullOrEmpty(this.textBoxFileName.Text) || this.textBoxFileName.Text == Talvevex.BootloaderPIC32.Strings.FileNotFound)
            {
                Dialog.ShowError(Strings2.YouMustFirstSelectValidFile);
            }
            else if (string.IsNullOrEmpty(this.comboBoxPort.Text))
            {
                Dialog.ShowError(Strings2.YouMustFirstSelectComPort);
            }
            else
            {
                // The marquee steps every 25 ms; the bar spins until the bootloader reports it is
                // done.
                this.progressBar.Style = ProgressBarStyle.Marquee;
                this.progressBar.MarqueeAnimationSpeed = 25;
                // Inputs stay locked until a done report re-enables them, or until Send fails to
                // start, so file and port cannot change mid-transfer.
                this.buttonBrowse.Enabled = false;
                this.buttonUpdate.Enabled = false;
                this.checkBoxFirmware.Enabled = false;
                this.textBoxFileName.Enabled = false;
                this.comboBoxPort.Enabled = false;
                // The port is stored in the settings before the transfer starts, so it is
                // remembered whatever the outcome.
                Program.ControlFire.AppSettings.Data.ComPort = this.comboBoxPort.Text;
                // A false return means the transfer did not start, and the form is put back to
                // idle just below. Otherwise the outcome arrives later through BootloaderProgress.
                if (!this.bootloader.Send(Program.ControlFire.AppSettings.Data.ComPort, this.textBoxFileName.Text, new EventHandler<ProgressEventArgs>(this.BootloaderProgress)))
                {
                    this.buttonBrowse.Enabled = true;
                    this.buttonUpdate.Enabled = true;
                    this.checkBoxFirmware.Enabled = true;
                    this.textBoxFileName.Enabled = true;
                    this.comboBoxPort.Enabled = true;
                    this.progressBar.Style = ProgressBarStyle.Continuous;
                    this.progressBar.MarqueeAnimationSpeed = 0;
                    Dialog.ShowError(Strings2.CouldNotStartBootloader + " " + this.bootloader.Error);
                }
            }
        }

        /// <summary>
        /// Progress callback from the bootloader, which may be raised off the UI thread.
        /// </summary>
        private void BootloaderProgress(object sender, ProgressEventArgs e)
        {
            // Any exception is swallowed, so a report that arrives while the form is closing or
            // disposed is dropped.
            try
            {
                if (this.textBoxLog.InvokeRequired)
                {
                    // A new delegate to this same method re-enters it on the UI thread. It is also
                    // passed as the sender, which this method ignores.
                    EventHandler<ProgressEventArgs> method = new EventHandler<ProgressEventArgs>(this.BootloaderProgress);
                    // Invoke blocks until this same method has run again on the UI thread, where
                    // InvokeRequired is false and the report is handled.
                    this.Invoke(method, new object[] { method, e });
                }
                else if (e.IsDone)
                {
                    // This is the same unlock list as after a failed start in ButtonUpdateClick.
                    // Keep the two lists matching when controls are added.
                    this.buttonBrowse.Enabled = true;
                    this.buttonUpdate.Enabled = true;
                    this.checkBoxFirmware.Enabled = true;
                    this.textBoxFileName.Enabled = true;
                    this.comboBoxPort.Enabled = true;
                    this.progressBar.Style = ProgressBarStyle.Continuous;
                    this.progressBar.MarqueeAnimationSpeed = 0;
                    // A done report with no message means success; any message is the failure
                    // reason.
                    if (string.IsNullOrEmpty(e.Message))
                    {
                        Dialog.ShowInfo(Strings2.FirmwareUpdatedSuccessfullySystemReady);
                        // The form closes only on success, so the log stays visible after a
                        // failure.
                        this.Close();
                    }
                    else
                    {
                        Dialog.ShowError(string.Format("{0} {1}", Strings2.UnableToUpdateFirmware, e.Message));
                    }
                }
                else if (!string.IsNullOrEmpty(e.Message))
                {
                    // Reports that are not done and carry text become log lines. Reports with no
                    // text are ignored.
                    this.textBoxLog.AppendText(e.Message + Environment.NewLine);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cancelling the file dialog leaves the current file name unchanged.
        /// </summary>
        private void ButtonBrowseClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.DefaultExt = "hex";
                dialog.Filter = "ControlFire\x00ae Board Firmware|*.hex";
                dialog.Title = Strings2.SelectHexFile;
                // Browsing starts in the data folder, where the default firmware file is looked
                // for on load.
                dialog.InitialDirectory = FileManager.TitanDataPath;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.SetFileName(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Used both on load and after Browse, so both paths show the not-found text the same way.
        /// </summary>
        private void SetFileName(string fileName)
        {
            // An empty or missing path shows the not-found text in place of a path.
            string filePath = (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) ? Talvevex.BootloaderPIC32.Strings.FileNotFound : fileName;
            this.textBoxFileName.Text = filePath;
            // Puts the caret near the end of the text, so a long path scrolls to show the file
            // name.
            this.textBoxFileName.SelectionStart = this.textBoxFileName.Text.Length - 1;
            this.textBoxFileName.SelectionLength = 0;
        }

        /// <summary>
        /// Fires only for operator toggles, and each toggle in either direction shows one info
        /// dialog.
        /// </summary>
        private void CheckBoxFirmwareToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The setting changes as soon as the box is toggled, and the dialog confirms which
            // way.
            Program.ControlFire.AppSettings.Data.CheckPerfUnitFirmware = this.checkBoxFirmware.CheckState == CheckState.Checked;
            string message = Program.ControlFire.AppSettings.Data.CheckPerfUnitFirmware ? Strings2.SoftwareWillCheckIfFirmwareUpToDate : Strings2.SoftwareWillNotCheckIfFirmwareUpToDate;
            Dialog.ShowInfo(message);
        }

        private void TimerArmStateTick(object sender, EventArgs e)
        {
            // The timer is stopped while polling so the 250 ms interval counts from the end of
            // each poll and ticks cannot overlap.
            this.timerArmState.Stop();
            SPSPanelData data = Program.DataDisplay.GetPanelDataSnapshot();
            if (data != null)
            {
                // Only the Cancel knob position shows the pass image; any other state shows fail.
                // When no panel data is available, the previous image stays.
                this.pictureBoxArm.Image = (data.ArmKnobState == ArmKnobState.Cancel) ? ImageResources.Pass : ImageResources.Fail;
            }
            this.timerArmState.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both handlers are detached so no tick or toggle reaches a disposed form.
                this.checkBoxFirmware.ToggleStateChanged -= new StateChangedEventHandler(this.CheckBoxFirmwareToggleStateChanged);
                this.timerArmState.Tick -= new EventHandler(this.TimerArmStateTick);
                if (this.components != null)
                {
                    // components owns timerArmState, so this also disposes the timer.
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies the localized layout from the form's resources and wires
        /// the Update, Browse, port-click, timer and Load handlers. ToggleStateChanged is left for
        /// FormLoad. The file box is read-only and the port list is drop-down-only, so only listed
        /// ports can be chosen. The timer interval is 250 ms and the arm image starts as Fail.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(FirmwareUpdateForm));
            this.office2010BlueTheme1 = new Office2010BlueTheme();
            this.buttonUpdate = new RadButton();
            this.buttonBrowse = new RadButton();
            this.textBoxFileName = new RadTextBox();
            this.groupInstructions = new RadGroupBox();
            this.pictureBoxArm = new System.Windows.Forms.PictureBox();
            this.textBoxInstructions = new System.Windows.Forms.RichTextBox();
            this.labelFileName = new RadLabel();
            this.textBoxLog = new RadTextBox();
            this.office2010BlueTheme2 = new Office2010BlueTheme();
            this.labelLog = new RadLabel();
            this.labelPort = new RadLabel();
            this.comboBoxPort = new RadDropDownList();
            this.checkBoxFirmware = new RadCheckBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.timerArmState = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((ISupportInitialize) this.buttonUpdate).BeginInit();
            ((ISupportInitialize) this.buttonBrowse).BeginInit();
            ((ISupportInitialize) this.textBoxFileName).BeginInit();
            ((ISupportInitialize) this.groupInstructions).BeginInit();
            this.groupInstructions.SuspendLayout();
            ((ISupportInitialize) this.pictureBoxArm).BeginInit();
            ((ISupportInitialize) this.labelFileName).BeginInit();
            ((ISupportInitialize) this.textBoxLog).BeginInit();
            ((ISupportInitialize) this.labelLog).BeginInit();
            ((ISupportInitialize) this.labelPort).BeginInit();
            ((ISupportInitialize) this.comboBoxPort).BeginInit();
            ((ISupportInitialize) this.checkBoxFirmware).BeginInit();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            ((ISupportInitialize) this).BeginInit();
            this.SuspendLayout();
            res.ApplyResources(this.buttonUpdate, "buttonUpdate");
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.TextWrap = true;
            this.buttonUpdate.ThemeName = "Office2010Blue";
            this.buttonUpdate.Click += new EventHandler(this.ButtonUpdateClick);
            res.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.ThemeName = "Office2010Blue";
            this.buttonBrowse.Click += new EventHandler(this.ButtonBrowseClick);
            res.ApplyResources(this.textBoxFileName, "textBoxFileName");
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.TabStop = false;
            this.textBoxFileName.ThemeName = "Office2010Blue";
            res.ApplyResources(this.groupInstructions, "groupInstructions");
            this.groupInstructions.AccessibleRole = AccessibleRole.Grouping;
            this.groupInstructions.Controls.Add(this.pictureBoxArm);
            this.groupInstructions.Controls.Add(this.textBoxInstructions);
            this.groupInstructions.Name = "groupInstructions";
            this.groupInstructions.TabStop = false;
            this.groupInstructions.ThemeName = "ControlDefault";
            res.ApplyResources(this.pictureBoxArm, "pictureBoxArm");
            this.pictureBoxArm.Image = ImageResources.Fail;
            this.pictureBoxArm.Name = "pictureBoxArm";
            this.pictureBoxArm.TabStop = false;
            res.ApplyResources(this.textBoxInstructions, "textBoxInstructions");
            this.textBoxInstructions.BackColor = SystemColors.Control;
            this.textBoxInstructions.BorderStyle = BorderStyle.None;
            this.textBoxInstructions.Name = "textBoxInstructions";
            this.textBoxInstructions.ReadOnly = true;
            this.textBoxInstructions.TabStop = false;
            res.ApplyResources(this.labelFileName, "labelFileName");
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.ThemeName = "Office2010Blue";
            res.ApplyResources(this.textBoxLog, "textBox");
            this.textBoxLog.BackColor = System.Drawing.Color.White;
            this.textBoxLog.ForeColor = SystemColors.ControlText;
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBox";
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = ScrollBars.Vertical;
            this.textBoxLog.TabStop = false;
            this.textBoxLog.ThemeName = "Office2010Blue";
            res.ApplyResources(this.labelLog, "labelLog");
            this.labelLog.Name = "labelLog";
            this.labelLog.ThemeName = "Office2010Blue";
            res.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            this.labelPort.ThemeName = "Office2010Blue";
            res.ApplyResources(this.comboBoxPort, "comboBoxPort");
            this.comboBoxPort.AutoCompleteDisplayMember = null;
            this.comboBoxPort.AutoCompleteValueMember = null;
            this.comboBoxPort.DropDownStyle = RadDropDownStyle.DropDownList;
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.ThemeName = "Office2010Blue";
            this.comboBoxPort.Click += new EventHandler(this.ComboBoxPortClick);
            res.ApplyResources(this.checkBoxFirmware, "checkBoxFirmware");
            this.checkBoxFirmware.Name = "checkBoxFirmware";
            this.checkBoxFirmware.ThemeName = "Office2010Blue";
            res.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.MarqueeAnimationSpeed = 0;
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = ProgressBarStyle.Continuous;
            this.timerArmState.Interval = 250;
            this.timerArmState.Tick += new EventHandler(this.TimerArmStateTick);
            res.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            res.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.checkBoxFirmware);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.comboBoxPort);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.groupInstructions);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.labelLog);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Name = "FormPerfSPSBootloader";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(500, 700);
            this.ThemeName = "Office2010Blue";
            base.Load += new EventHandler(this.FormLoad);
            ((ISupportInitialize) this.buttonUpdate).EndInit();
            ((ISupportInitialize) this.buttonBrowse).EndInit();
            ((ISupportInitialize) this.textBoxFileName).EndInit();
            ((ISupportInitialize) this.groupInstructions).EndInit();
            this.groupInstructions.ResumeLayout(false);
            ((ISupportInitialize) this.pictureBoxArm).EndInit();
            ((ISupportInitialize) this.labelFileName).EndInit();
            ((ISupportInitialize) this.textBoxLog).EndInit();
            ((ISupportInitialize) this.labelLog).EndInit();
            ((ISupportInitialize) this.labelPort).EndInit();
            ((ISupportInitialize) this.comboBoxPort).EndInit();
            ((ISupportInitialize) this.checkBoxFirmware).EndInit();
            ((ISupportInitialize) this.pictureBox1).EndInit();
            ((ISupportInitialize) this).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
