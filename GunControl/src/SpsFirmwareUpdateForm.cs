/*
 * Writes a firmware hex file to the shooting power supply board. On load it creates the programmer
 * object _firmware with a progress callback and preselects a default hex file in the data folder;
 * Browse can pick another file. Update runs _firmware.Send on a background thread. That thread
 * reports through firmwareProgressEventAction, which is re-run on the UI thread to move the bar
 * and append log lines. On the done event it re-enables the buttons, then either closes with
 * IsFirmwareUpdated set or shows the failure; closing always shuts _firmware down and clears it.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Talvevex.BootloaderPIC32;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;
using Strings = Talvevex.BootloaderPIC32.Strings;

namespace GunControl
{
    public class SpsFirmwareUpdateForm : RadForm
    {
        private Telerik.WinControls.UI.RadButton buttonUpdate;
        private Telerik.WinControls.UI.RadButton buttonBrowse;
        private Telerik.WinControls.UI.RadTextBox textBoxFileName;
        private Telerik.WinControls.UI.RadGroupBox groupInstructions;
        private System.Windows.Forms.RichTextBox textBoxInstructions;
        private Telerik.WinControls.UI.RadLabel labelFileName;
        private Telerik.WinControls.UI.RadTextBox textBox;
        private Telerik.WinControls.UI.RadProgressBar progressBar;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Telerik.WinControls.UI.RadLabel labelLog;
        /// <summary>
        /// Each Update click makes a new worker here; it is set back to null once that worker
        /// reports it is done.
        /// </summary>
        private Thread _thread = null;
        /// <summary>
        /// Lives from Load to FormClosing, so it is null before the form loads and after it closes.
        /// </summary>
        private PIC32 _firmware = null;
        private System.ComponentModel.IContainer components = null;

        public SpsFirmwareUpdateForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// True only after a done event with no message, and reset to false on every Load and after
        /// a failed attempt, so the caller can read it once the dialog has closed.
        /// </summary>
        public bool IsFirmwareUpdated { get; private set; } = false;

        private void FormFirmwareUpdater_Load(object sender, EventArgs e)
        {
            // Load runs after InitializeComponent, so this colour replaces the Control colour set
            // there.
            this.BackColor = Program.FormBackColor;
            // _firmware must exist before setHexFileName, which writes to it.
            _firmware = new PIC32(firmwareProgressEventAction);
            setHexFileName(FileManager.TitanDataPath + "Shooting PS Board Firmware v.1.21.hex");
            this.buttonUpdate.ButtonElement.ToolTipText = Strings2.ErasesProgramsVerifiesFlash;
            this.buttonBrowse.ButtonElement.ToolTipText = Strings2.SelectsAFile;
            // The log and the bar are cleared so that every opening starts from an empty log at
            // 0%.
            this.textBox.Clear();
            this.progressBar.Value1 = 0;
            this.progressBar.Value2 = 0;
            this.progressBar.Text = "0%";
            this.IsFirmwareUpdated = false;
            this.buttonUpdate.Focus();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // The buttons are disabled until the done event, which keeps a second worker thread
            // from starting while one runs.
            if (!string.IsNullOrEmpty(_firmware.HexFileName))
            {
                // The wait cursor set here goes back to the default only in the done event.
                Cursor.Current = Cursors.WaitCursor;
                this.progressBar.Value1 = 0;
                this.progressBar.Value2 = 0;
                this.progressBar.Text = "0%";
                this.buttonBrowse.Enabled = false;
                this.buttonUpdate.Enabled = false;
                // As a background thread, the worker does not keep the process alive if Send has
                // not returned when the application exits.
                _thread = new Thread(_firmware.Send) { IsBackground = true };
                _thread.Start();
            }
        }

        private void firmwareProgressEventAction(object sender, ProgressEventArgs e)
        {
            // PIC32 raises progress from the worker thread started in buttonUpdate_Click, so every
            // control access must be marshalled back to the UI thread through Invoke.
            if (this.progressBar.InvokeRequired)
            {
                try
                {
                    EventHandler<ProgressEventArgs> progressEventAction = new EventHandler<ProgressEventArgs>(firmwareProgressEventAction);
                    // Invoke can throw once the form is closing or disposed while the worker still
                    // reports; the empty catch drops such late updates instead of crashing the
                    // worker thread.
                    this.Invoke(progressEventAction, new object[] { progressEventAction, e });
                }
                catch { }
            }
            else
            {
                if (e.IsDone)
                {
                    this.buttonBrowse.Enabled = true;
                    this.buttonUpdate.Enabled = true;
                    Cursor.Current = Cursors.Default;
                    // A done event with no message means success; any message is treated as the
                    // failure reason and keeps the dialog open for another attempt.
                    if (string.IsNullOrEmpty(e.Message))
                    {
                        this.IsFirmwareUpdated = true;
                        // The bar is set to its maximum so it shows full whatever the last
                        // reported percentage was.
                        this.progressBar.Value1 = this.progressBar.Maximum;
                        this.progressBar.Text = "100 %";
                        // Closing here runs FormClosing, which shuts down _firmware, so nothing
                        // may touch _firmware after this call.
                        this.Close();
                    }
                    else
                    {
                        this.IsFirmwareUpdated = false;
                        Talvevex.Communication.Dialog.ShowInfo(Strings2.UnableToUpdateFirmware + " " + e.Message);
                    }
                    _thread = null;
                }
                else
                {
                    // A negative percentage marks a message-only event that must leave the bar
                    // where it is.
                    if (e.Percentage > -1)
                    {
                        this.progressBar.Value1 = e.Percentage;
                        this.progressBar.Text = StringHelper.Format("{0} %", e.Percentage);
                    }
                    // Each message becomes one line in the read-only text box, which builds the
                    // running log.
                    if (!string.IsNullOrEmpty(e.Message)) this.textBox.AppendText(e.Message + Environment.NewLine);
                }
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog d = new OpenFileDialog())
            {
                d.DefaultExt = "hex";
                d.Filter = "SPS Interface Board Firmware|*.hex";
                d.Title = Strings2.SelectHexFile;
                // Browsing starts in the same data folder as the default file, and Cancel keeps
                // the current file.
                d.InitialDirectory = FileManager.TitanDataPath;
                if (d.ShowDialog() == DialogResult.OK) setHexFileName(d.FileName);
            }
        }

        private void setHexFileName(string hexFileName)
        {
            // A missing or empty path is replaced by the not-found text, so HexFileName is never
            // empty after this and the check in buttonUpdate_Click still passes; the bad name is
            // left for PIC32 to report.
            string filename = (!string.IsNullOrEmpty(hexFileName) && File.Exists(hexFileName)) ? hexFileName : Strings.FileNotFound;
            // The programmer and the read-only text box always get the same name, so the name
            // shown is the one Send will use.
            _firmware.HexFileName = filename;
            this.textBoxFileName.Text = filename;
            // This puts the caret near the end so the file name part of a long path stays in view.
            this.textBoxFileName.SelectionStart = this.textBoxFileName.Text.Length - 1;
            this.textBoxFileName.SelectionLength = 0;
        }

        private void FormSPSBootloader_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including the one after a successful update, and releases the
            // programmer before the form goes away.
            _firmware.ShutDown();
            _firmware = null;
        }

        /// <summary>
        /// Only the designer container is disposed here; _firmware is released earlier, in
        /// FormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, taking their text and layout from the form's resources, sets the
        /// theme, and wires the Click, Load and FormClosing handlers. The BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout pairs hold back layout while the properties are being set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpsFirmwareUpdateForm));
            this.buttonUpdate = new Telerik.WinControls.UI.RadButton();
            this.buttonBrowse = new Telerik.WinControls.UI.RadButton();
            this.textBoxFileName = new Telerik.WinControls.UI.RadTextBox();
            this.groupInstructions = new Telerik.WinControls.UI.RadGroupBox();
            this.textBoxInstructions = new System.Windows.Forms.RichTextBox();
            this.labelFileName = new Telerik.WinControls.UI.RadLabel();
            this.textBox = new Telerik.WinControls.UI.RadTextBox();
            this.progressBar = new Telerik.WinControls.UI.RadProgressBar();
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.labelLog = new Telerik.WinControls.UI.RadLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.buttonUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupInstructions)).BeginInit();
            this.groupInstructions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonUpdate
            // 
            resources.ApplyResources(this.buttonUpdate, "buttonUpdate");
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.TextWrap = true;
            this.buttonUpdate.ThemeName = "Office2010Blue";
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.ThemeName = "Office2010Blue";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxFileName
            // 
            resources.ApplyResources(this.textBoxFileName, "textBoxFileName");
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.TabStop = false;
            this.textBoxFileName.ThemeName = "Office2010Blue";
            // 
            // groupInstructions
            // 
            resources.ApplyResources(this.groupInstructions, "groupInstructions");
            this.groupInstructions.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupInstructions.Controls.Add(this.textBoxInstructions);
            this.groupInstructions.Name = "groupInstructions";
            this.groupInstructions.TabStop = false;
            this.groupInstructions.ThemeName = "ControlDefault";
            // 
            // textBoxInstructions
            // 
            resources.ApplyResources(this.textBoxInstructions, "textBoxInstructions");
            this.textBoxInstructions.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxInstructions.Name = "textBoxInstructions";
            this.textBoxInstructions.ReadOnly = true;
            this.textBoxInstructions.TabStop = false;
            // 
            // labelFileName
            // 
            resources.ApplyResources(this.labelFileName, "labelFileName");
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.ThemeName = "Office2010Blue";
            // 
            // textBox
            // 
            resources.ApplyResources(this.textBox, "textBox");
            this.textBox.BackColor = System.Drawing.Color.White;
            this.textBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox.TabStop = false;
            this.textBox.ThemeName = "Office2010Blue";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.RootElement.MaxSize = new System.Drawing.Size(0, 26);
            this.progressBar.RootElement.MinSize = new System.Drawing.Size(0, 26);
            this.progressBar.ThemeName = "Office2010Blue";
            // 
            // labelLog
            // 
            resources.ApplyResources(this.labelLog, "labelLog");
            this.labelLog.Name = "labelLog";
            this.labelLog.ThemeName = "Office2010Blue";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = ImageResources.SPS_Bootloader;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SpsFirmwareUpdateForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.labelLog);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.groupInstructions);
            this.Controls.Add(this.labelFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "FormSPSBootloader";
            this.RootElement.ApplyShapeToControl = true;
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSPSBootloader_FormClosing);
            this.Load += new System.EventHandler(this.FormFirmwareUpdater_Load);
            ((System.ComponentModel.ISupportInitialize)(this.buttonUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupInstructions)).EndInit();
            this.groupInstructions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.labelFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
