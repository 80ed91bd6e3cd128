/*
 * Runs the main window of the program: startup, the job folder and tool string list, the power
 * supply slider, the port status strip and the settings menu. FormMain_Load shows the license
 * dialog, checks that no other instance is running, restores the saved job folder and settles the
 * depth flags. It then queries the board revision or, in offline mode, blanks the port, and
 * finally starts a 2-second timer that polls the port. Most state is shared through
 * Program.ControlFire: its AppSettings and the active tool string. Two UI properties also carry
 * state: buttonGunControl.Enabled stands for "verified" and a disabled appMenu stands for "gun
 * control open". Selecting a string clears verification, a successful verify enables gun control,
 * and opening gun control locks this form until the gun control form's Completed event unlocks it.
 */
namespace GunControl
{
    using System;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Talvevex.CFSoftware;
    using System.Drawing;
    using Talvevex.Communication;
    using Talvevex.BootloaderPIC32;
    using System.IO;
    using System.Threading;
    using Telerik.WinControls.UI;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// Main form.
    /// </summary>
    public class MainForm : Telerik.WinControls.UI.RadForm
    {
        #region Variables

        /// <summary>
        /// The non-modal gun control window from buttonGunControl_Click, kept so its Completed
        /// subscription can be removed when it finishes or fails to open.
        /// </summary>
        private GunControlForm gunControlForm;
        /// <summary>
        /// Firmware Revision
        /// </summary>
        private string perfFirmwareRevision = "0.0";
        /// <summary>
        /// The saved port, kept for the next start while offline mode blanks it.
        /// </summary>
        private string offlineComPort = "";

        #endregion

        #region Standard Methods
        /// <summary>
        /// Constructor.
        /// </summary>
        public MainForm()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates the control; IsToolStringVerified and
            // treeView_SelectedNodeChanged reach it through Program.DataDisplay.
            Program.DataDisplay = this.spsDataDisplay;
        }
        #endregion

        #region Custom Methods

        /// <summary>
        /// Gets/Sets the gun control button state.
        /// </summary>
        private bool IsToolStringVerified
        {
            // No field backs this flag: the button's Enabled state is the flag. Anything else that
            // enables or disables the button, such as IsGunControlOpen, changes the value read
            // here.
            get
            { 
                return this.buttonGunControl.Enabled; 
            }

            set
            {
                // A true value points the job log at the active string's GSIFilePath; false passes
                // an empty path.
                this.buttonGunControl.Enabled = value;

                // Clear the job log file if activeString is not verified
                Program.DataDisplay.SetJobLogFile(value ? Program.ControlFire.ActiveString.GSIFilePath : "");

                // Move the focus to the Peform button if activeString is verified
                if (value) this.buttonGunControl.Focus();
            }
        }

        /// <summary>
        /// Gets the application settings.
        /// </summary>
        private static Talvevex.CFSoftware.AppSettings AppSettings { get { return Program.ControlFire.AppSettings.Data; } }

        /// <summary>
        /// Gets/Sets the gun control state; enables or disables the buttons and menu.
        /// </summary>
        private bool IsGunControlOpen
        {
            get
            {
                // The menu's disabled state doubles as the open flag, because the setter disables
                // the menu exactly when gun control opens.
                return !this.appMenu.Enabled;
            }

            set
            {
                // Every control listed gets the inverse of value. Closing gun control therefore
                // re-enables buttonGunControl too, and IsToolStringVerified then reads true.
                this.appMenu.Enabled = !value;          // Application/settings menu button
                this.buttonVerify.Enabled = !value;     // Verify button
                this.buttonGunControl.Enabled = !value; // Gun control button
                this.groupBoxJobFolder.Enabled = !value;// Job folder
                this.groupBoxPowerSupply.Enabled = !value;    // Power supply settings
                this.controlToolString.Enabled = !value;

                this.spsDataDisplay.ShowMenuHint = !value;
                this.buttonQueryRevision.Enabled = !value;      // Firmware revision query

                // Add the event back when not in gun control
                if (!value)
                {
                    // The designer already subscribes once. The handler fires once per click only
                    // while true and false assignments alternate, starting with true.
                    this.buttonSelectPort.Click += new EventHandler(this.buttonSelectPort_Click);
                    this.buttonSelectPort.ToolTipText = Strings2.Main_ClickToSelectPort;
                }
                else
                {
                    // Unhooking the handler, rather than disabling the element, keeps the port
                    // text readable while clicks do nothing during gun control.
                    this.buttonSelectPort.Click -= new EventHandler(this.buttonSelectPort_Click);
                    this.buttonSelectPort.ToolTipText = "";
                }
            }
        }

        /// <summary>
        /// Gets the port string selected indicator.
        /// </summary>
        private bool IsPortSelected
        {
            get
            {
                // An empty or null ComPort means no port. Offline start and buttonSelectPort_Click
                // blank it on purpose to reach this state.
                return !string.IsNullOrEmpty(MainForm.AppSettings.ComPort);
            }
        }

        /// <summary>
        /// On Load Main Form
        /// 
        /// 1. Set controls and settings to the last known state.
        /// 2. Show the license agreement form.
        /// 3. Make sure this is the only instance of the software that is running.
        /// 4. Query perforating unit for firmware revision.
        /// 5. Start the timer.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // Any startup exception is logged and shown but does not close the form, so the window
            // can stay open without the timer running.
            try
            {
                this.SetToolTips();
                this.BackColor = Program.FormBackColor;
                // ReloadOpenMainForms finds main forms by the Main_IntelligentPerforatingSystem
                // text in this title, so the format must keep it.
                this.Text = String.Format("{0} - {1}", Strings2.Main_IntelligentPerforatingSystem, FileManager.Version);

                // Language
                this.sliderVoltage.LabelText = Strings2.CommunicationVoltage;

                // Turn on slow speed if specified in the setting file.
                Sequence.IsSlowSpeedEnabled = MainForm.AppSettings.IsSlowSpeedEnabled;

                // Only warns; startup continues at any DPI.
                CheckScreenResolution();

                // Declining the agreement, or a second running instance, closes the form before
                // the timer or the port are touched.
                using (LicenseAgreementForm form = new LicenseAgreementForm())
                {
                    if (form.ShowDialog() == DialogResult.Yes)
                    {
                        if (IsOnlyInstanceRunning())
                        {
                            // Start
                            this.CleanComputerMemory();
                            // The saved job folder is restored before the depth settings are
                            // checked and before any port communication.
                            this.controlJobFolderSelector.SelectFolder(AppSettings.JobFolderPath);
                            ValidateAndUpdateWLPowerSupplySettings();
                            // The saved port moves into offlineComPort and the setting is blanked,
                            // so IsPortSelected is false, the indicator shows red and the strip
                            // offers port selection. FormMain_FormClosing puts the port back
                            // unless one was chosen since.
                            if (form.IsOfflineEnabled)
                            {
                                // no need to query the revision
                                this.offlineComPort = MainForm.AppSettings.ComPort;
                                MainForm.AppSettings.ComPort = "";
                                this.SetPerfUsb(false);
                                this.PopulatePortToolstrip();
                            }
                            else
                            {
                                // Query revision
                                this.buttonQueryRevision_Click(this, new EventArgs());
                            }

                            // Set here, after localization, rather than in the designer.
                            this.menuItemExit.Text = Strings2.Main_Exit;

                            // Start the Timer
                            this.timer.Start();

                            // Logged only when the full startup path completes.
                            Logger.WriteOperator(FileManager.Version + " > Started");
                        }
                        else
                        {
                            // Inform User only one is allowed.
                            Dialog.ShowError(Strings2.RunOneInstanceAtATime);
                            // Closing from Load still runs FormMain_FormClosing, which saves
                            // settings because gun control is not open.
                            this.Close();
                        }
                    }
                    else
                    {
                        // Any result other than Yes from the license dialog ends the program.
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The version prefix ties the failure to the build that wrote it in the operator
                // log.
                Logger.WriteOperator(FileManager.Version + " > Start failed. " + ex.Message);
                Dialog.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// On Closing Main Form
        /// 
        /// Stop timer
        /// Save settings
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Errors while saving are swallowed and Cancel stays false, so the form still closes.
            try
            {
                if (this.IsGunControlOpen)
                {
                    // The main form cannot close while gun control is open. Closing gun control
                    // runs FormGunControl_FormClosed, which resets the flag.
                    e.Cancel = true;
                }
                else
                {
                    // Stop Timer
                    this.timer.Stop();

                    // Save settings; a port blanked by offline mode and not chosen since stays saved
                    if (!this.IsPortSelected) MainForm.AppSettings.ComPort = this.offlineComPort;
                    // Saves everything changed through the menu this session, including
                    // temperature and arm timer, which their handlers leave unsaved.
                    Program.ControlFire.AppSettings.Save();

                    // Written only when the close actually proceeds.
                    Logger.WriteOperator(FileManager.Version + " > Exit");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set the controls tooltips.
        /// </summary>
        private void SetToolTips()
        {
            // The Rad buttons take their tooltip on the ButtonElement, not on the control.
            this.buttonCreate.ButtonElement.ToolTipText = Strings2.Main_CreatesNewString;
            this.buttonHistory.ButtonElement.ToolTipText = Strings2.Main_ShowsHistory;
            this.buttonChangeSettings.ButtonElement.ToolTipText = Strings2.Main_ModifiesPSSettings;
            this.buttonVerify.ButtonElement.ToolTipText = Strings2.Main_ConfirmsStringsMatch;
            this.buttonGunControl.ButtonElement.ToolTipText = Strings2.Main_OpensPerfInterface;
            // IsGunControlOpen later rewrites buttonSelectPort.ToolTipText directly, which is a
            // different property from this ButtonFillElement one.
            this.buttonSelectPort.ButtonFillElement.ToolTipText = Strings2.Main_ClickToSelectPort;
            // The picture box is a plain WinForms control, so its tooltip goes through toolTip1.
            this.toolTip1.SetToolTip(this.pictureBoxNewFolder, Strings2.Main_CreatesNewJobFolder);
        }

        /// <summary>
        /// Validate and update the wl power supply settings.
        /// </summary>
        private static void ValidateAndUpdateWLPowerSupplySettings()
        {
            // A mandatory stop depth forces both flags on, so the library load below is always
            // attempted in that case.
            if (MainForm.AppSettings.IsWarriorStopDepthMandatory)
            {
                // Forcing both Depth and Stop Depth to be show when StopDepth is mandatory
                MainForm.AppSettings.IsWarriorDepthEnabled = true;
                MainForm.AppSettings.IsWarriorStopDepthEnabled = true;
            }

            // When depth is off and stop depth is not mandatory, no library load happens.
            if (MainForm.AppSettings.IsWarriorDepthEnabled)
            {
                // Load Warrior depth data
                MainForm.AppSettings.IsWarriorDepthEnabled = Program.ControlFire.WarriorDepth.Start(MainForm.AppSettings.WarriorLibraryFileName);
                
                // Start's result replaces IsWarriorDepthEnabled, so a failed load leaves depth
                // disabled for the session. Example: mandatory true and load fails gives depth
                // false, then stop depth false below, and buttonGunControl_Click then denies
                // access.
                if (MainForm.AppSettings.IsWarriorDepthEnabled == false)
                {
                    Logger.WriteOperator("Cannot load the Warrior library");
                    Dialog.ShowError(Strings2.Main_WarriorLibCannotBeLoaded);

                    // Only a warning here; the denial itself happens when gun control is
                    // requested.
                    if (MainForm.AppSettings.IsWarriorStopDepthMandatory)
                    {
                        Logger.WriteOperator("Stop Depth is mandatory. Access to Gun Control is denied.");
                        Dialog.ShowError(Strings2.Main_StopDepthMandatoryGunControlDenied);
                    }
                }
            }

            // Stop depth must not be available if warrior guns are not used.
            if (MainForm.AppSettings.IsWarriorDepthEnabled == false) 
                MainForm.AppSettings.IsWarriorStopDepthEnabled = false;
        }

        /// <summary>
        /// Check the screen's resolution. The required resolution is 96x96 DPI.
        /// </summary>
        private static void CheckScreenResolution()
        {
            // A null window handle gives a Graphics for the whole screen. At 125% scaling DpiX
            // reads 120, which triggers the warning.
            using (Graphics myGraphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                if (myGraphics.DpiX != 96 || myGraphics.DpiY != 96)
                    Dialog.ShowError(Strings2.Main_ChangeDPITo96);
            }
        }

        /// <summary>
        /// Create a new tool string
        /// </summary>
        private void buttonCreate_Click(object sender, System.EventArgs e)
        {
            // Holds the dialog result past the using block, because the tree rebuild below would
            // clear the flag if it were set earlier.
            bool isVerified;

            using (CreateToolStringDialog formCreateString = new CreateToolStringDialog())
            {
                // Yes means the new string was created and verified in the dialog; it is then
                // logged with its switch count and contents.
                isVerified = formCreateString.ShowDialog() == DialogResult.Yes;
                
                if (isVerified)
                {
                    Logger.WriteOperator("Created " + Program.ControlFire.ActiveString.Name + " with " + Program.ControlFire.ActiveString.Count + " switches");
                    Logger.WriteOperator(Program.ControlFire.ActiveString.ToString());
                }
            }

            // Runs whatever the dialog result, so a cancelled create still refreshes the tree.
            this.CleanComputerMemory();
            // UpdateTreeViewNodes clears verification, and selecting the node by name goes through
            // treeView_SelectedNodeChanged if the selection raises it. Setting the flag last keeps
            // either step from wiping the dialog's result.
            this.UpdateTreeViewNodes();
            this.TreeViewGsiName = Program.ControlFire.ActiveString.Name;
            
            this.IsToolStringVerified = isVerified;
        }

        /// <summary>
        /// Show the string history
        /// </summary>
        private void buttonHistory_Click(object sender, System.EventArgs e)
        {
            // The empty line separates operator log entries.
            Logger.WriteOperator("");
            Logger.WriteOperator("Main > History");

            // The history form may change the job folder and the active string. Verification,
            // folder and string path are captured first and restored afterwards.
            bool isVerified = this.IsToolStringVerified;
            string jobFolderPath = AppSettings.JobFolderPath;
            // Example: JobFolderPath Jobs\A and name S1 give Jobs\A\S1.gsi, the file reopened
            // below.
            string activeStringPath = Path.Combine(Program.ControlFire.ActiveString.JobFolderPath, Program.ControlFire.ActiveString.Name + ".gsi");

            using (HistoryForm formHistory = new HistoryForm())
            {
                formHistory.ShowDialog();
            }

            // Clean up computer memory
            this.CleanComputerMemory();
            
            // Reset folder and path
            AppSettings.JobFolderPath = jobFolderPath;
            // The selector is brought back to the saved folder before the string is reopened and
            // the tree rebuilt.
            this.controlJobFolderSelector.SelectFolder(jobFolderPath);
            // Reopening restores the active string even if the history form opened another.
            Program.ControlFire.ActiveString.Open(activeStringPath);

            // Rebuilding clears verification, so the captured flag is reapplied on the last line.
            this.UpdateTreeViewNodes();
            this.TreeViewGsiName = Program.ControlFire.ActiveString.Name;

            // A string verified before viewing history stays verified.
            this.IsToolStringVerified = isVerified;
        }

        /// <summary>
        /// Select a new com port.
        /// </summary>
        private void buttonSelectPort_Click(object sender, System.EventArgs e)
        {
            // The blank line and heading mark the start of a port change in the operator log.
            Logger.WriteOperator("");
            Logger.WriteOperator("Main > Select a new COM Port");
            // Stopped so the 2-second tick cannot rewrite the indicator while the port is blank or
            // being chosen; restarted at the end.
            this.timer.Stop();

            // New select a com port
            MainForm.AppSettings.ComPort = "";
            // The status strip shows 0.0 until the selector dialog reports a revision.
            this.perfFirmwareRevision = "0.0";
            this.SetPerfUsb(false);
            this.PopulatePortToolstrip();
            using (PortSelectorForm formPort = new PortSelectorForm())
            { 
                formPort.ShowDialog();
                // The dialog's result is ignored. Whether a port was chosen is read afterwards
                // from the ComPort setting.
                this.perfFirmwareRevision = formPort.Revision;
            }

            this.CleanComputerMemory();

            // A non-empty ComPort after the dialog counts as connected, and the revision from the
            // dialog is logged.
            if (this.IsPortSelected)
            {
                this.SetPerfUsb(true);
                Logger.WriteOperator("Connected to " + MainForm.AppSettings.ComPort + ", ControlFire Board Firmware v. " + this.perfFirmwareRevision);
            }
            else
            {
                this.SetPerfUsb(false);
                Logger.WriteOperator(MainForm.AppSettings.ComPort + " not responding ");
            }

            // The status strip is refreshed in both branches so it shows the outcome of the
            // selection.
            this.PopulatePortToolstrip();
            // Polling resumes only after the new port is in place.
            this.timer.Start();
        }

        /// <summary>
        /// Change settings on the power supply
        /// </summary>
        private void buttonChangeSettings_Click(object sender, System.EventArgs e)
        {
            // The blank line separates this entry in the operator log.
            Logger.WriteOperator("");
            Logger.WriteOperator("Main > W/L PS Settings");

            using (WirelineSettingsForm form1 = new WirelineSettingsForm())
            {
                form1.ShowDialog();
            }

            this.CleanComputerMemory();
            // The dialog may change the job folder's settings file, so the slider range is
            // reloaded from it.
            this.LoadWscSettings();
        }

        /// <summary>
        /// Verify or validate a string
        /// </summary>
        private void buttonVerify_Click(object sender, System.EventArgs e)
        {
            Logger.WriteOperator("");
            Logger.WriteOperator("Main > Verify String");

            // Cleared before the dialog, so a cancelled or failed verify leaves gun control
            // disabled.
            this.IsToolStringVerified = false;

            // Display the verification dialog
            using (VerifyToolStringForm formVerifyString = new VerifyToolStringForm())
            {
                // Only a Yes result enables the gun control button.
                this.IsToolStringVerified = formVerifyString.ShowDialog() == DialogResult.Yes;
            }
            this.CleanComputerMemory();

            // A successful verify is logged with the string name and switch count.
            if(this.IsToolStringVerified)
                Logger.WriteOperator("Verified " + Program.ControlFire.ActiveString.Name + " with " + Program.ControlFire.ActiveString.Count + " switches");

            // Update the view
            this.controlToolString.RebuildTree();
        }

        /// <summary>
        /// Open the gun control form
        /// </summary>
        private void buttonGunControl_Click(object sender, System.EventArgs e)
        {
            // The blank line and heading mark the gun control request in the operator log.
            try
            {
                Logger.WriteOperator("");
                Logger.WriteOperator("Main > Gun Control");

                // Example: mandatory true, depth true, stop depth false gives denial. With
                // mandatory false, gun control opens regardless of the depth flags.
                if ((MainForm.AppSettings.IsWarriorStopDepthMandatory) && (MainForm.AppSettings.IsWarriorDepthEnabled == false || MainForm.AppSettings.IsWarriorStopDepthEnabled == false))
                {
                    Logger.WriteOperator("Stop Depth is mandatory. Access to Gun Control is denied.");
                    Dialog.ShowError(Strings2.Main_StopDepthMandatoryGunControlDenied);
                }
                else
                {
                    // The closing callback goes to the constructor; it is unsubscribed from
                    // Completed when gun control finishes or fails to start.
                    this.gunControlForm = new GunControlForm(new EventHandler<EventArgs>(this.FormGunControl_FormClosed));

                    if (this.gunControlForm != null)
                    {
                        // The main form is locked before the non-modal window appears; its timer
                        // keeps running meanwhile.
                        this.IsGunControlOpen = true;
                        this.gunControlForm.Show();
                    }
                }
            }
            catch
            {
                // Any exception while opening rolls the main form back to its normal state and
                // closes the partly opened window.
                try
                {
                    // Only an opened Gun Control is closed again, so the port button is hooked once.
                    if (this.IsGunControlOpen) this.IsGunControlOpen = false;

                    // Errors during this rollback are swallowed too.
                    if (this.gunControlForm != null)
                    {
                        this.gunControlForm.Close();
                        // Removes the callback that the constructor attached.
                        this.gunControlForm.Completed -= new EventHandler<EventArgs>(this.FormGunControl_FormClosed);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Gun Control is closing, back to main.
        /// </summary>
        private void FormGunControl_FormClosed(object sender, EventArgs e)
        {
            // Exceptions are swallowed so a failed cleanup does not propagate into whoever raised
            // Completed.
            try
            {
                // Did close trigger this?
                if (this.buttonGunControl.InvokeRequired)
                {
                    // Off the UI thread, the handler re-enters itself through Invoke, which blocks
                    // until the UI thread has run the second call; that call takes the else
                    // branch.
                    EventHandler<EventArgs> formClosingCallBack = new EventHandler<EventArgs>(this.FormGunControl_FormClosed);
                    // The callback itself is passed as sender; the handler does not read sender.
                    this.Invoke(formClosingCallBack, new object[] { formClosingCallBack, e });
                }
                else
                {
                    // Turn on anything grayed out
                    this.IsGunControlOpen = false;

                    // Release event connection with the form
                    if (this.gunControlForm != null) this.gunControlForm.Completed -= new EventHandler<EventArgs>(this.FormGunControl_FormClosed);

                    // Clean up computer memory
                    this.CleanComputerMemory();

                    // Update verify verification
                    this.controlToolString.RebuildTree();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Query the perf unit for its firmware revision.
        /// If it doesn't respond, let the user select a port.
        /// </summary>
        private void buttonQueryRevision_Click(object sender, System.EventArgs e)
        {
            // Runs synchronously on the UI thread, so the cursor and the strip are refreshed by
            // hand before the blocking query.
            Cursor.Current = Cursors.WaitCursor;
            this.buttonQueryRevision.Text = Strings2.Querying;
            this.statusStrip.Refresh();
            // The first attempt uses the saved port. With no port or no answer, the selector
            // dialog runs, and success then means a port was chosen.
            bool querySuccessful = this.QueryFirmwareRevision();
            if (!querySuccessful)
            { // try one more time
                // buttonSelectPort_Click blanks the port, shows the selector and restarts the
                // timer.
                this.buttonSelectPort_Click(this, new EventArgs());
                querySuccessful = this.IsPortSelected;
            }

            // True after either a direct answer or a port chosen in the selector.
            if (querySuccessful)
            {
                // Computer is connected
                this.SetPerfUsb(true);
                this.PopulatePortToolstrip();
                // Logs the port and the revision now held in perfFirmwareRevision.
                Logger.WriteOperator("Connected to " + AppSettings.ComPort + ", ControlFire Board Firmware v. " + this.perfFirmwareRevision);

                // The firmware check runs only while CheckPerfUnitFirmware is on. The second query
                // refreshes the revision after a possible update.
                if (MainForm.AppSettings.CheckPerfUnitFirmware)
                {
                    this.CheckForBootloaderStatus();
                    this.QueryFirmwareRevision();
                }

            }
            else
            {
                // Marks the board as disconnected and logs the port that did not answer.
                this.SetPerfUsb(false);
                Logger.WriteOperator(AppSettings.ComPort + " not responding ");
            }
            // Runs in both branches, replacing the "Querying" text with the revision.
            this.PopulatePortToolstrip();

            // Restores the cursor set to waiting at the start.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Method to collect revision information from perf device.
        /// </summary>
        private bool QueryFirmwareRevision()
        {
            // Stays false when no port is selected, and no communication is attempted then.
            bool result = false;

            if (this.IsPortSelected)
            {
                QueryPerfRevision queryRevision = new QueryPerfRevision();
                // Start writes the revision into the field by reference, so the status strip text
                // below picks it up.
                result = queryRevision.Start(AppSettings.ComPort, ref this.perfFirmwareRevision);

                // On failure the port and the query's Error text go to the operator log only, with
                // no dialog.
                if (result == false)
                    Logger.WriteOperator(StringHelper.Format("Cannot query the ControlFire Board firmware. Port {0} is not responding.\n\n{1}", AppSettings.ComPort, queryRevision.Error));

                // Refreshes the strip whether or not the query succeeded.
                this.PopulatePortToolstrip();
            }

            // The caller treats false as "ask the user for a port".
            return result;
        }

        /// <summary>
        /// Is the Perf Unit OK.
        /// </summary>
        private void CheckForBootloaderStatus()
        {
            // Invariant parsing reads "6.2" as 6.2 on machines with a comma decimal separator.
            // Revision 0 is the reset value "0.0" and is skipped. Example: "6.2" shows the check
            // form, "6.3" does not.
            float revision = float.Parse(this.perfFirmwareRevision, StringHelper.InvariantCulture);
            if (revision != 0 && revision < 6.3f)
            {
                using (PerfUnitFirmwareCheckForm form = new PerfUnitFirmwareCheckForm())
                {
                    DialogResult result = form.ShowDialog();
                    // The form's checkbox is stored whatever the answer, which lets the user turn
                    // off future checks; it is saved at close.
                    AppSettings.CheckPerfUnitFirmware = form.CheckPerfUnitFirmware;
                    if (result == DialogResult.Yes)
                    {
                        // The updater is chosen by spsDataDisplay.IsConnected, the same choice
                        // menuItemPerfUnitBootloader_Click makes.
                        if (spsDataDisplay.IsConnected)
                        {
                            // Start bootloader form
                            using (FirmwareUpdateForm form2 = new FirmwareUpdateForm())
                            {
                                form2.ShowDialog();
                            }
                        }
                        else
                        {
                            using (PerfPccpBootloaderForm form3 = new PerfPccpBootloaderForm())
                            {
                                form3.ShowDialog();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new Job folder was selected.
        /// </summary>
        private void controlJobFolderSelector_JobFolderChanged(object sender, EventArgs e)
        {
            // A new folder has its own settings file and strings, so both the slider range and the
            // list are reloaded.
            this.LoadWscSettings();
            // UpdateTreeViewNodes also disables Verify and clears verification for the new folder.
            this.UpdateTreeViewNodes();
        }

        /// <summary>
        /// Do this when user double clicks a tool string node
        /// </summary>
        private void controlToolString_NodeDoubleClick(object sender, RadTreeViewEventArgs e)
        {
            // A double-click on empty space gives no node and does nothing.
            if (e.Node != null)
            {
                // Signals a wait while the folder is scanned and the viewer opens.
                Cursor.Current = Cursors.WaitCursor;

                // Open the selected string (gsi)
                string gsiFile = Program.ControlFire.ActiveString.Name + "_" + e.Node.Text;

                // Use the jobfolder path so we can check if .csv exist
                DirectoryInfo di = new DirectoryInfo(AppSettings.JobFolderPath);
                // The pattern is the active string name, an underscore, the node text, then
                // anything, then ".csv". Example: string S1 and node text N match S1_N.csv and
                // S1_N_2.csv.
                FileInfo[] fi = di.GetFiles(gsiFile + "*.csv");
                // Sorted by name as NTFS lists them (other file systems list them in no set order).
                Array.Sort(fi, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));

                // With matches, a viewer dialog opens; with none, the cursor gives brief feedback
                // instead.
                if (fi.Length != 0)
                {
                    // After the sort the last entry has the greatest name. Example: S1_N_2.csv is
                    // chosen over S1_N_1.csv.
                    string path = fi[fi.Length - 1].FullName;
                    // The viewer receives the node index minus one, so the first node passes -1.
                    using (CsvViewerDialog form = new CsvViewerDialog(path, e.Node.Index- 1))
                    {
                        form.ShowDialog();
                    }
                }
                else
                {
                    // With no CSV the cursor shows a cross for 250 ms; the sleep blocks the UI
                    // thread for that time.
                    Cursor.Current = Cursors.Cross;
                    Thread.Sleep(250);
                    // Restores the normal cursor after the brief feedback.
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Updates the USB connection indicator.
        /// </summary>
        private void timerReconnectCOM_Tick(object sender, System.EventArgs e)
        {
            // Called every 2000 ms by the designer timer. It only updates the indicator and never
            // changes the selected port.
            this.SetPerfUsb(PerfComPort.IsOnline(AppSettings.ComPort));
        }

        /// <summary>
        /// Is there an active instance of this program
        /// </summary>
        private static bool IsOnlyInstanceRunning()
        {
            // Starts true and becomes false once another running copy is found.
            bool isOther = true;

            // The current process gives both the name to search for and the Id to skip.
            Process currentProc = Process.GetCurrentProcess();
            // Under Mono a program's process is the runtime's (its main module), so the candidates
            // are the processes of that main module and the program is told by its executable's
            // module; on Windows the main module is the program itself. Mono gives the runtime's
            // path for every module of another process, so there the module's file is read from
            // the process's memory map (Linux /proc). Mono leaves this process out of the list,
            // so one other process is enough to look at.
            Process[] procByName = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(currentProc.MainModule.FileName));

            // An empty list means no candidates, so the method reports this as the only instance.
            if (procByName.Length > 0)
            {
                foreach (Process proc in procByName)
                {
                    // A process counts only with a different Id, the same main module file, and
                    // this assembly loaded, either in its module list or in a /proc maps line
                    // ending with a space and the path. The same executable started from another
                    // folder has a different path and is not counted.
                    if ((proc.Id != currentProc.Id) && proc.MainModule.FileName == currentProc.MainModule.FileName
                        && (proc.Modules.Cast<ProcessModule>().Any(module => module.FileName == typeof(MainForm).Assembly.Location)
                            || File.Exists("/proc/" + proc.Id + "/maps") && File.ReadLines("/proc/" + proc.Id + "/maps").Any(line => line.EndsWith(" " + typeof(MainForm).Assembly.Location))))
                    {
                        // The other instances still exist, exit out of this application
                        isOther = false;
                        // The first match decides the answer; the remaining processes are not
                        // checked.
                        break;
                    }
                }
            }

            // True means no other copy of this assembly was found.
            return isOther;
        }

        /// <summary>
        /// Forces a garbage collection.
        /// </summary>
        private void CleanComputerMemory()
        {
            // Called after each modal dialog is disposed, so that dialog's objects are collected
            // before work resumes.
            GC.Collect(3, GCCollectionMode.Forced);
            // Blocks the UI thread until queued finalizers have run.
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Loads the wireline power supply settings of the job folder into the voltage slider.
        /// </summary>
        public void LoadWscSettings()
        {
            // Any failure logs and shows an error, and the slider keeps its previous range.
            try
            {
                // The default file is the one beside the program.
                string defaultPSSettingsFile = Path.Combine(Talvevex.CFSoftware.FileManager.AssemblyPath, "WscSettings.xml");
                string PSSettingsFile = Path.Combine(AppSettings.JobFolderPath, "WscSettings.xml");
                // A job folder without its own file gets a copy of the default first. Nothing is
                // copied when the folder does not exist or the default is missing.
                if (!File.Exists(PSSettingsFile))
                    if (Directory.Exists(AppSettings.JobFolderPath) && File.Exists(defaultPSSettingsFile)) 
                        File.Copy(defaultPSSettingsFile,PSSettingsFile );
  
                // Open the job folder settings file
                Program.ControlFire.WLSettings.Open(PSSettingsFile);

                // Get the settings for this tag/gun card
                WscSetting setting = Program.ControlFire.WLSettings[sliderVoltage.Tag.ToString()];

                // The lookup key is the slider's Tag, "PS Volt Setting" from the designer, so
                // changing the Tag breaks the lookup. Example: Max "50", Min "20", Init "25" give
                // a 20 to 50 V slider starting at 25.
                sliderVoltage.MaximumValue = float.Parse(setting.Max, StringHelper.InvariantCulture);
                // Values assigned before a failing parse stay set, so a bad Min still leaves the
                // new Max.
                sliderVoltage.MinimumValue = float.Parse(setting.Min, StringHelper.InvariantCulture);
                // Init becomes the reset value of the slider.
                sliderVoltage.InitialValue = float.Parse(setting.Init, StringHelper.InvariantCulture);
                // Every reload moves the slider back to Init, dropping any value the user set
                // before.
                sliderVoltage.SliderValue = sliderVoltage.InitialValue;  // set it to the init value at start up
            }
            catch (Exception ex)
            {
                // Both the log line and the dialog name the file and the exception message.
                Logger.WriteOperator(StringHelper.Format("Unable to load: {0}. {1}", "WscSettings.xml", ex.Message));
                // Shown to the user in addition to the log entry.
                Dialog.ShowError(string.Format("{0} {1}. {2}", Strings2.PSSettings_UnableToLoad, "WscSettings.xml", ex.Message));
            }
        }

        /// <summary>
        /// Creates the a new folder.
        /// </summary>
        private void pictureBoxNewFolder_Click(object sender, EventArgs e)
        {
            // Any error creating the folder or copying the file is shown, with no log entry.
            try
            {
                // The blank line and heading mark the folder creation in the operator log.
                Logger.WriteOperator("");
                Logger.WriteOperator("Main > New Folder");

                // The input box returns an empty string on Cancel, which the check below treats as
                // no folder.
                string folder = Microsoft.VisualBasic.Interaction.InputBox(Strings2.Main_TypeFolderName, Strings2.Main_CreateNewFolder, "", -1, -1);

                // An empty or cancelled name does nothing.
                if (!String.IsNullOrEmpty(folder))
                {
                    // make path/folder
                    string path = Path.Combine(Talvevex.CFSoftware.FileManager.TitanDataPath, folder);

                    // create folder
                    if (!Directory.Exists(path))
                    {
                        // A new folder gets a copy of the default settings file. An existing
                        // folder of that name is only selected and left unchanged.
                        Directory.CreateDirectory(path);
                        // If this copy fails, the folder stays created without the file;
                        // LoadWscSettings copies the default later when it finds the file missing.
                        File.Copy(Path.Combine(Talvevex.CFSoftware.FileManager.AssemblyPath, @"WscSettings.xml"), Path.Combine(path, @"WscSettings.xml"));
                        // Only new folders are logged; selecting an existing one is not.
                        Logger.WriteOperator("Created new job folder for " + path);
                    }

                    // The list is refreshed before selecting, so a newly created folder can be
                    // found.
                    this.controlJobFolderSelector.RefreshFolders();
                    // Selects the new or existing folder in the selector.
                    this.controlJobFolderSelector.SelectFolder(path);
                }
            }
            catch (Exception ex)
            {
                Dialog.ShowError(string.Format("{0}. {1}", Strings2.Main_CreateNewFolderError, ex.Message));
            }
        }

        /// <summary>
        /// Highlights the new folder picture.
        /// </summary>
        private void pictureBoxNewFolder_MouseEnter(object sender, EventArgs e)
        {
            // Highlights the picture while the pointer is over it.
            this.pictureBoxNewFolder.BackColor = Color.Orange;
        }

        /// <summary>
        /// Removes the highlight of the new folder picture.
        /// </summary>
        private void pictureBoxNewFolder_MouseLeave(object sender, EventArgs e)
        {
            // Returns to the form's BackColor, which FormMain_Load set from Program.FormBackColor.
            this.pictureBoxNewFolder.BackColor = BackColor;
        }

        
        /// <summary>
        /// Updates the firmware revision and the port items of the status strip.
        /// </summary>
        private void PopulatePortToolstrip()
        {
            // The revision can only be queried with a port selected.
            this.buttonQueryRevision.Enabled = this.IsPortSelected;
            // Example: revision "6.2" shows the Main_CFBoardFirmware text followed by "v. 6.2".
            this.buttonQueryRevision.Text = StringHelper.Format("{0} v. {1}", Strings2.Main_CFBoardFirmware, this.perfFirmwareRevision);

            // With port COM3 the button reads "USB COM3" and the localized "selected" text; with
            // no port it invites a click.
            this.buttonSelectPort.Text = this.IsPortSelected ? StringHelper.Format("USB {0} {1}", AppSettings.ComPort, Strings2.Main_Selected) : Strings2.Main_ClickToSelectPort;
            // Repaints at once, since callers run blocking port work on the UI thread.
            this.statusStrip.Refresh();
        }
       
        /// <summary>
        /// Set indicator
        /// </summary>
        private void SetPerfUsb(bool isUsbConnected)
        {
            // The green and red circles track the argument only, not the port setting.
            this.imageConnected.Image = isUsbConnected ? ImageResources.circle_green : ImageResources.circle_red;
            // The connected text comes from the bootloader library's strings, the disconnected
            // text from this program's own strings.
            this.labelConnected.Text = isUsbConnected ? Talvevex.BootloaderPIC32.Strings.Connected : Strings2.Main_Disconnected;
        }

        /// <summary>
        /// Set the state the menu items
        /// </summary>
        private void appMenu_DropDownOpening(object sender, System.EventArgs e)
        {
            // The menu reflects the current state each time it opens, and each item's text names
            // the opposite action. The check-on-click items read IsChecked in their Click handlers
            // as the newly requested state.
            this.menuItemOnTheFly.IsChecked = Program.IsOnTheFlyEnabled;
            this.menuItemOnTheFly.Text = Program.IsOnTheFlyEnabled ? Strings2.Main_DisableOTF : Strings2.Main_EnableOTF;

            // A checked item means Celsius.
            this.menuItemTemperature.IsChecked = MainForm.AppSettings.IsTemperatureInCelsius;
            this.menuItemTemperature.Text = MainForm.AppSettings.IsTemperatureInCelsius ? Strings2.Main_UseFahrenheit : Strings2.Main_UseCelsius;

            // A checked item means the extended arm timer.
            this.menuItemArmTimer.IsChecked = MainForm.AppSettings.IsArmTimerExtended;
            this.menuItemArmTimer.Text = MainForm.AppSettings.IsArmTimerExtended ? Strings2.Main_DecreaseArmTo15sec : Strings2.Main_IncreaseArmTo5min;

            // A checked item means slow speed.
            this.menuItemSlowSpeed.IsChecked = MainForm.AppSettings.IsSlowSpeedEnabled;
            this.menuItemSlowSpeed.Text = MainForm.AppSettings.IsSlowSpeedEnabled ? Strings2.IncreaseCommSpeed : Strings2.SlowDownCommSpeed;
        
        }

        /// <summary>
        /// Enable/disable OTF
        /// </summary>
        private void menuItemOnTheFly_Click(object sender, System.EventArgs e)
        {
            // The item has already toggled on click, so this is the requested state.
            bool isChecked = this.menuItemOnTheFly.IsChecked;

            // Enabling is refused above 45 V. Example: slider at 48 keeps it off; exactly 45
            // passes.
            if (isChecked && this.sliderVoltage.SliderValue > 45f)
            {
                // Forcing false skips the agreement below.
                isChecked = false;
                // Tells the user the voltage limit, 45, that blocked enabling.
                Dialog.ShowInfo(StringHelper.Format("{0} {1}.", Strings2.Main_OTFCannotBeEnabledVoltageAbove, 45));
            }

            // On-the-fly stays off until the operator has agreed to its terms.
            if (isChecked && !OnTheFlyAgreementForm.HasUserAlreadyAgreed)
                using (var agreement = new OnTheFlyAgreementForm()) isChecked = agreement.ShowDialog() == DialogResult.Yes;

            // Assigned on every path, so disabling needs no agreement. A refused enable can leave
            // the item checked until appMenu_DropDownOpening syncs it again.
            Program.IsOnTheFlyEnabled = isChecked;
            // Confirms the final state, which can differ from the request.
            Dialog.ShowInfo(Program.IsOnTheFlyEnabled ? Strings2.Main_OTFEnabled : Strings2.Main_OTFDisabled);
        }

        /// <summary>
        /// Display the user manual
        /// </summary>
        private void menuItemHelp_Click(object sender, System.EventArgs e)
        {
            // The manual is looked up in the program's data folder.
            string filePath = Path.Combine(Talvevex.CFSoftware.FileManager.TitanDataPath, "ControlFire_User_Manual.pdf");

            Form form = null;
            // Program.TryFindOpenForm decides whether the file is already shown; if so, that
            // window comes forward instead of opening it again.
            if (Program.TryFindOpenForm(filePath, out form)) form.BringToFront();
            else
            {
                // Opened only when no window was found for the file.
                Talvevex.CFSoftware.FileManager.OpenFile(filePath);
            }
        }

        /// <summary>
        /// Display the about information
        /// </summary>
        private void menuItemAbout_Click(object sender, System.EventArgs e)
        {
            // The dialog is disposed before memory is cleaned.
            using (AboutDialog form = new AboutDialog())
            {
                form.ShowDialog();
            }

            // Collects the disposed dialog's objects.
            this.CleanComputerMemory();
        }

        /// <summary>
        /// Display the troubleshooting guide
        /// </summary>
        private void menuItemTroubleshooting_Click(object sender, System.EventArgs e)
        {
            // Declared before the lookup because TryFindOpenForm fills it as an out parameter.
            Form form = null;
            // The guide is looked up in the program's data folder.
            string filePath = Path.Combine(Talvevex.CFSoftware.FileManager.TitanDataPath, "ControlFire_Troubleshooting_Guide.pdf");

            // An already open window for this file is brought forward instead of opening it again.
            if (Program.TryFindOpenForm(filePath, out form))
            {
                form.BringToFront();
            }
            else
            {
                // Opened only when no window was found for the file.
                Talvevex.CFSoftware.FileManager.OpenFile(filePath);
            }
        }

        /// <summary>
        /// Display the Perf Unit bootloader
        /// </summary>
        private void menuItemPerfUnitBootloader_Click(object sender, System.EventArgs e)
        {
            // The updater is chosen by spsDataDisplay.IsConnected, as in CheckForBootloaderStatus.
            if (spsDataDisplay.IsConnected)
            {
                // The firmware update form is disposed when the dialog closes.
                using (FirmwareUpdateForm form = new FirmwareUpdateForm())
                {
                    form.ShowDialog();
                }
            }
            else
            {
                // The other bootloader form is used when the power supply display is not
                // connected.
                using (PerfPccpBootloaderForm form = new PerfPccpBootloaderForm())
                {
                    form.ShowDialog();
                }
            }

            // Runs once either updater dialog is disposed.
            this.CleanComputerMemory();
            // The revision is queried again after the update. If the board does not answer, this
            // leads into the port selector.
            this.buttonQueryRevision_Click(this, new EventArgs());
        }

        /// <summary>
        /// Display the power supply bootloader
        /// </summary>
        private void menuItemSPSBootloader_Click(object sender, System.EventArgs e)
        {
            // The power supply display control runs its own update.
            this.spsDataDisplay.RunFirmwareUpdate();
        }

        /// <summary>
        /// Exits the software.
        /// </summary>
        private void appMenuExit_Click(object sender, System.EventArgs e)
        {
            // Application.Exit raises FormClosing, so an open gun control still blocks the exit.
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Display the delta current information
        /// </summary>
        private void menuItemDeltaCurrent_Click(object sender, System.EventArgs e)
        {
            // The blank line and heading mark the start of this dialog in the operator log.
            Logger.WriteOperator("");
            Logger.WriteOperator("Main > Delta Current Settings");

            using (DeltaCurrentDialog form = new DeltaCurrentDialog())
            {
                form.ShowDialog();
            }
            // Collects the disposed dialog's objects.
            this.CleanComputerMemory();
            // The new delta currents are applied to the active string.
            Program.ControlFire.ActiveString.UpdateDeltaCurrents();
            // The changed string must be verified again before gun control.
            this.IsToolStringVerified = false;
        }

        /// <summary>
        /// Change the depth settings
        /// </summary>
        private void menuItemDepth_Click(object sender, System.EventArgs e)
        {
            // The blank line and heading mark the start of this dialog in the operator log.
            Logger.WriteOperator("");
            Logger.WriteOperator("Main > Warrior Depth Settings");

            // The dialog receives the power supply display control.
            using (DepthSettingsForm form = new DepthSettingsForm(spsDataDisplay))
            {
                form.ShowDialog();
            }
            // Collects the disposed dialog's objects.
            this.CleanComputerMemory();
            // Any depth change requires a new verify before gun control.
            this.IsToolStringVerified = false;
        }

        /// <summary>
        /// Change the temperature option to Fahrenheit or Celsius.
        /// </summary>
        private void menuItemTemperature_Click(object sender, System.EventArgs e)
        {
            // The item has already toggled, so checked selects Celsius. It is saved at close, not
            // here.
            MainForm.AppSettings.IsTemperatureInCelsius = this.menuItemTemperature.IsChecked;
            // Picks the unit name shown in the confirmation.
            string message = MainForm.AppSettings.IsTemperatureInCelsius ? Strings2.Main_DegreeCelsius : Strings2.Main_DegreeFahrenheit;
            // Confirms the new temperature unit to the user.
            Dialog.ShowInfo(StringHelper.Format("{0} {1}", Strings2.Main_UnitForTemperatureIs, message));
        }

        /// <summary>
        /// Change the arm timer option to 15s or 5m.
        /// </summary>
        private void menuItemArmTimer_Click(object sender, System.EventArgs e)
        {
            // Checked selects the extended timer. Like temperature, it is saved only at close.
            MainForm.AppSettings.IsArmTimerExtended = this.menuItemArmTimer.IsChecked;
            // Picks the timer length shown in the confirmation.
            string message = MainForm.AppSettings.IsArmTimerExtended ? Strings2.Main_5Minutes : Strings2.Main_15Seconds;
            // Confirms the new arm timer length to the user.
            Dialog.ShowInfo(StringHelper.Format("{0} {1}", Strings2.Main_ArmedTimerIs, message));
        }

        /// <summary>
        /// Display the Release Tool-Electronic settings.
        /// </summary>
        private void menuItemERT_Click(object sender, System.EventArgs e)
        {
            // The blank line and heading mark the start of this dialog in the operator log.
            Logger.WriteOperator("");
            Logger.WriteOperator("Main > Contoso Release Tool - Electronic");

            // The form is disposed when it closes.
            using (ErtSettingsForm form = new ErtSettingsForm())
            {
                form.ShowDialog();
            }

            // Collects the disposed form's objects.
            this.CleanComputerMemory();
        }


        /// <summary>
        /// Display the dialog to change the language.
        /// </summary>
        private void ButtonMenuItem_Language_Click(object sender, System.EventArgs e)
        {
            // The blank line and heading mark the start of this dialog in the operator log.
            Logger.WriteOperator("");
            Logger.WriteOperator("Main > Language");

            // The form is disposed when it closes.
            using (LanguageForm form = new LanguageForm())
            {
                // Program.IsSwitchingToLanguage is checked after the dialog returns.
                form.ShowDialog();

                // A chosen switch closes the main form, which runs FormMain_FormClosing and saves
                // settings.
                if (Program.IsSwitchingToLanguage)
                    this.Close();
            }
        }

        /// <summary>
        /// Unlike temperature and arm timer, this applies the speed to Sequence at once and saves
        /// the settings file immediately.
        /// </summary>
        private void menuItemSlowSpeed_Click(object sender, System.EventArgs e)
        {
            // The item has already toggled; checked means slow speed.
            MainForm.AppSettings.IsSlowSpeedEnabled = this.menuItemSlowSpeed.IsChecked;
            // Takes effect for communication right away, matching what FormMain_Load does at
            // startup.
            Talvevex.Communication.Sequence.IsSlowSpeedEnabled = MainForm.AppSettings.IsSlowSpeedEnabled;
            // The file is written now rather than only at close.
            Program.ControlFire.AppSettings.Save();

            // Confirms the new speed to the user.
            if (MainForm.AppSettings.IsSlowSpeedEnabled)
                Dialog.ShowInfo(Strings2.CommSpeedIsNowSlowedDown);
            else
                Dialog.ShowInfo(Strings2.CommSpeedIsNowDefault);
        }

        /// <summary>
        /// Change the switch type.
        /// </summary>
        private void ButtonMenuItem_SwitchType_Click(object sender, System.EventArgs e)
        {
            // The blank line and heading mark the start of this dialog in the operator log.
            Logger.WriteOperator("");
            Logger.WriteOperator("Main > Switch Type Settings");

            // The form is disposed when it closes.
            using (SwitchTypeSettingsForm form = new SwitchTypeSettingsForm())
            {
                form.ShowDialog();
            }
            // Collects the disposed form's objects.
            this.CleanComputerMemory();
        }
        #endregion

        #region Custom Properties

        /// <summary>
        /// Sets the selected tool string
        /// </summary>
        private string TreeViewGsiName
        {
            // Only top-level nodes are searched, and the name comparison ignores case.
            set
            {
                // With no match the current selection is left as it was.
                foreach (RadTreeNode node in this.treeView.Nodes)
                {
                    // StringHelper.AreEqualNoCase matches names that differ only in case.
                    if (StringHelper.AreEqualNoCase(node.Text, value))
                    {
                        // Selecting the node can run treeView_SelectedNodeChanged, which opens
                        // that string and clears verification.
                        this.treeView.SelectedNode = node;
                        // The first matching node wins.
                        break;
                    }
                }
            }
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Fills the tree view with the tool strings of the job folder.
        /// </summary>
        public static void PopulateToolStringTree(ToolStringControl toolString, Control label, RadTreeView treeView)
        {
            // A folder that cannot be read falls to the catch below.
            try
            {
                // Only .gsi files directly in the job folder are listed, in the order
                // Directory.GetFiles returns.
                string[] files = Directory.GetFiles(AppSettings.JobFolderPath, "*.gsi", SearchOption.TopDirectoryOnly);
                // Example: three .gsi files give the Common_ToolStrings text followed by "(3)".
                label.Text = StringHelper.Format("{0} ({1})", Strings2.Common_ToolStrings, files.Length);
                // Existing nodes are removed before the new names are added.
                treeView.Nodes.Clear();
                // Each node's text is the file name without extension, which
                // treeView_SelectedNodeChanged turns back into a path.
                for (int i = 0; i < files.Length; i++)
                    treeView.Nodes.Add(Path.GetFileNameWithoutExtension(files[i]));
                // Rebuilds the string view after the list changes.
                toolString.RebuildTree();
            }
            catch
            {
                // A folder that cannot be read lists no strings, not those of the folder before.
                label.Text = StringHelper.Format("{0} ({1})", Strings2.Common_ToolStrings, 0);
                // Clears the list and shows a count of 0.
                treeView.Nodes.Clear();
            }
        }

        /// <summary>
        /// Reloads the power supply settings of every open main form.
        /// </summary>
        public static void ReloadOpenMainForms()
        {
            // Main forms are recognised by the title set in FormMain_Load, not by type.
            foreach (System.Windows.Forms.Form form in Application.OpenForms)
            {
                // Forms whose title lacks that text are skipped.
                if (form.Text.Contains(Strings2.Main_IntelligentPerforatingSystem))
                {
                    // The match is cast to MainForm before reloading.
                    MainForm formMain = form as MainForm;
                    // Each matching form reloads its slider from its own job folder's file.
                    formMain.LoadWscSettings();
                }
            }
        }


        #endregion 

        /// <summary>
        /// Exceptions are swallowed, so a string that fails to open leaves the view as it was.
        /// </summary>
        private void treeView_SelectedNodeChanged(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
        {

            // Opening, rebuilding and the button updates all share this one try.
            try
            {
                // With no node (selection cleared) nothing is opened, but the view is still
                // rebuilt and verification cleared.
                if (e != null && e.Node != null)
                {
                    // Example: job folder Jobs\A and node text S1 open Jobs\A\S1.gsi.
                    string path = Path.Combine(AppSettings.JobFolderPath, e.Node.Text + ".gsi");
                    // The full path is logged before opening.
                    Logger.WriteOperator(StringHelper.Format("Main > Open {0}", path));
                    // Opening replaces the active string shared through Program.ControlFire.
                    Program.ControlFire.ActiveString.Open(path);
                    // The version is written to both the operator log and the power supply
                    // display.
                    Logger.WriteOperator(("Using " + Talvevex.CFSoftware.FileManager.Version));
                    // The same version appears on the power supply display.
                    Program.DataDisplay.LogMessage(FileManager.Version);
                }

                // Update view after updating the active tool string
                this.controlToolString.RebuildTree();

                // Enable verify button if list is not empty and disable gun control button
                this.buttonVerify.Enabled = (Program.ControlFire.ActiveString.Count > 0);
                // Every selection change requires a fresh verify before gun control.
                this.IsToolStringVerified = false;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reloads the tool string list of the job folder.
        /// </summary>
        private void UpdateTreeViewNodes()
        {
            // Reloads the list from the current job folder.
            PopulateToolStringTree(controlToolString, labelToolStrings, treeView);
            
            // Disable gun control button and Verify button
            this.buttonVerify.Enabled = false;
            // A reloaded list has no verified string until the user verifies again.
            this.IsToolStringVerified = false;
        }

        #region Windows Form Designer generated code

        private Telerik.WinControls.UI.RadGroupBox groupBoxJobFolder;
        private Telerik.WinControls.UI.RadButton buttonCreate;
        private Telerik.WinControls.UI.RadTreeView treeView;
        private Telerik.WinControls.UI.RadStatusStrip statusStrip;
        private Telerik.WinControls.UI.RadButton buttonHistory;
        private Telerik.WinControls.UI.CommandBarSeparator separator1;
        private Telerik.WinControls.UI.RadButtonElement buttonSelectPort;
        private Telerik.WinControls.UI.RadGroupBox groupBoxPowerSupply;
        private Telerik.WinControls.UI.RadButton buttonChangeSettings;
        private Telerik.WinControls.UI.RadButton buttonGunControl;
        private Telerik.WinControls.UI.RadButton buttonVerify;
        private System.Windows.Forms.PictureBox pictureBoxNewFolder;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Its Tag is the key LoadWscSettings uses to find the voltage limits.
        /// </summary>
        private SliderControl sliderVoltage;
        private ToolStringControl controlToolString;
        private Telerik.WinControls.UI.CommandBarSeparator separator2;
        /// <summary>
        /// Ticks every 2000 ms to refresh the connection indicator.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        private Telerik.WinControls.UI.RadImageButtonElement imageConnected;
        private Telerik.WinControls.UI.CommandBarSeparator separator3;
        private Telerik.WinControls.UI.RadGroupBox groupBoxSPS;
        private SpsDataDisplayControl spsDataDisplay;
        private Telerik.WinControls.UI.RadButtonElement buttonQueryRevision;
        private Telerik.WinControls.UI.RadLabelElement labelConnected;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private JobFolderSelector controlJobFolderSelector;
        private Telerik.WinControls.UI.RadApplicationMenu appMenu;
        private Telerik.WinControls.UI.RadMenuItem menuItemDeltaCurrent;
        private Telerik.WinControls.UI.RadMenuItem menuItemDepth;
        private Telerik.WinControls.UI.RadMenuItem menuItemTemperature;
        private Telerik.WinControls.UI.RadMenuItem menuItemArmTimer;
        private Telerik.WinControls.UI.RadMenuItem menuItemERT;
        private Telerik.WinControls.UI.RadMenuSeparatorItem menuSeparatorItem1;
        private Telerik.WinControls.UI.RadMenuItem menuItemPerfUnitBootloader;
        private Telerik.WinControls.UI.RadMenuItem menuItemSPSBootloader;
        private Telerik.WinControls.UI.RadMenuSeparatorItem menuSeparatorItem2;
        private Telerik.WinControls.UI.RadMenuItem menuItemHelp;
        private Telerik.WinControls.UI.RadMenuItem menuItemTroubleshooting;
        private Telerik.WinControls.UI.RadMenuItem menuItemAbout;
        private Telerik.WinControls.UI.RadMenuItem menuItemOnTheFly;
        private Telerik.WinControls.UI.RadMenuButtonItem menuItemExit;
        private Telerik.WinControls.UI.RadLabel labelToolStrings;
        private Telerik.WinControls.UI.RadMenuItem menuItemLanguage;
        private Telerik.WinControls.UI.RadMenuItem menuItemSlowSpeed;
        private Telerik.WinControls.UI.RadMenuItem menuItemSwitchType;
        /// <summary>
        /// Created by InitializeComponent; the timer and the tooltip are owned by it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components is set in InitializeComponent, so this branch runs on any explicit
            // dispose.
            if (disposing && (this.components != null))
            {
                // The six event handlers are detached before the components are disposed.
                this.timer.Tick -= new System.EventHandler(this.timerReconnectCOM_Tick);
                this.pictureBoxNewFolder.Click -= new System.EventHandler(this.pictureBoxNewFolder_Click);
                this.pictureBoxNewFolder.MouseEnter -= new System.EventHandler(this.pictureBoxNewFolder_MouseEnter);
                this.pictureBoxNewFolder.MouseLeave -= new System.EventHandler(this.pictureBoxNewFolder_MouseLeave);
                this.treeView.SelectedNodeChanged -= new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.treeView_SelectedNodeChanged);
                this.controlToolString.NodeDoubleClick -= new System.EventHandler<Telerik.WinControls.UI.RadTreeViewEventArgs>(this.controlToolString_NodeDoubleClick);
                // Disposing the container also disposes the timer and toolTip1.
                this.components.Dispose();
            }

            // The base form disposes its controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.groupBoxJobFolder = new Telerik.WinControls.UI.RadGroupBox();
            this.labelToolStrings = new Telerik.WinControls.UI.RadLabel();
            this.treeView = new Telerik.WinControls.UI.RadTreeView();
            this.buttonCreate = new Telerik.WinControls.UI.RadButton();
            this.controlJobFolderSelector = new JobFolderSelector();
            this.pictureBoxNewFolder = new System.Windows.Forms.PictureBox();
            this.buttonHistory = new Telerik.WinControls.UI.RadButton();
            this.statusStrip = new Telerik.WinControls.UI.RadStatusStrip();
            this.buttonQueryRevision = new Telerik.WinControls.UI.RadButtonElement();
            this.separator1 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.buttonSelectPort = new Telerik.WinControls.UI.RadButtonElement();
            this.separator2 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.imageConnected = new Telerik.WinControls.UI.RadImageButtonElement();
            this.labelConnected = new Telerik.WinControls.UI.RadLabelElement();
            this.separator3 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.groupBoxPowerSupply = new Telerik.WinControls.UI.RadGroupBox();
            this.sliderVoltage = new SliderControl();
            this.buttonChangeSettings = new Telerik.WinControls.UI.RadButton();
            this.buttonGunControl = new Telerik.WinControls.UI.RadButton();
            this.buttonVerify = new Telerik.WinControls.UI.RadButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxSPS = new Telerik.WinControls.UI.RadGroupBox();
            this.spsDataDisplay = new SpsDataDisplayControl();
            this.appMenu = new Telerik.WinControls.UI.RadApplicationMenu();
            this.menuItemExit = new Telerik.WinControls.UI.RadMenuButtonItem();
            this.menuItemOnTheFly = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemDeltaCurrent = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemDepth = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemTemperature = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemArmTimer = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemERT = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemLanguage = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemSwitchType = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemSlowSpeed = new Telerik.WinControls.UI.RadMenuItem();
            this.menuSeparatorItem1 = new Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.menuItemPerfUnitBootloader = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemSPSBootloader = new Telerik.WinControls.UI.RadMenuItem();
            this.menuSeparatorItem2 = new Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.menuItemHelp = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemTroubleshooting = new Telerik.WinControls.UI.RadMenuItem();
            this.menuItemAbout = new Telerik.WinControls.UI.RadMenuItem();
            this.controlToolString = new ToolStringControl();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxJobFolder)).BeginInit();
            this.groupBoxJobFolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelToolStrings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCreate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNewFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusStrip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPowerSupply)).BeginInit();
            this.groupBoxPowerSupply.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonChangeSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGunControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonVerify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSPS)).BeginInit();
            this.groupBoxSPS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.appMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxJobFolder
            // 
            this.groupBoxJobFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBoxJobFolder.Controls.Add(this.labelToolStrings);
            this.groupBoxJobFolder.Controls.Add(this.treeView);
            this.groupBoxJobFolder.Controls.Add(this.buttonCreate);
            this.groupBoxJobFolder.Controls.Add(this.controlJobFolderSelector);
            this.groupBoxJobFolder.Controls.Add(this.pictureBoxNewFolder);
            this.groupBoxJobFolder.Controls.Add(this.buttonHistory);
            resources.ApplyResources(this.groupBoxJobFolder, "groupBoxJobFolder");
            this.groupBoxJobFolder.Name = "groupBoxJobFolder";
            this.groupBoxJobFolder.ThemeName = "ControlDefault";
            // 
            // labelToolStrings
            // 
            resources.ApplyResources(this.labelToolStrings, "labelToolStrings");
            this.labelToolStrings.Name = "labelToolStrings";
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.Name = "treeView";
            this.treeView.ShowLines = true;
            this.treeView.SpacingBetweenNodes = -1;
            this.treeView.ThemeName = "Office2010Blue";
            this.treeView.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.treeView_SelectedNodeChanged);
            // 
            // buttonCreate
            // 
            resources.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.ThemeName = "Office2010Blue";
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonCreate.GetChildAt(0))).Text = resources.GetString("resource.Text");
            // 
            // controlJobFolderSelector
            // 
            resources.ApplyResources(this.controlJobFolderSelector, "controlJobFolderSelector");
            this.controlJobFolderSelector.Name = "controlJobFolderSelector";
            this.controlJobFolderSelector.JobFolderChanged += new System.EventHandler<System.EventArgs>(this.controlJobFolderSelector_JobFolderChanged);
            // 
            // pictureBoxNewFolder
            // 
            resources.ApplyResources(this.pictureBoxNewFolder, "pictureBoxNewFolder");
            this.pictureBoxNewFolder.Name = "pictureBoxNewFolder";
            this.pictureBoxNewFolder.TabStop = false;
            this.pictureBoxNewFolder.Click += new System.EventHandler(this.pictureBoxNewFolder_Click);
            this.pictureBoxNewFolder.MouseEnter += new System.EventHandler(this.pictureBoxNewFolder_MouseEnter);
            this.pictureBoxNewFolder.MouseLeave += new System.EventHandler(this.pictureBoxNewFolder_MouseLeave);
            // 
            // buttonHistory
            // 
            resources.ApplyResources(this.buttonHistory, "buttonHistory");
            this.buttonHistory.Name = "buttonHistory";
            this.buttonHistory.ThemeName = "Office2010Blue";
            this.buttonHistory.Click += new System.EventHandler(this.buttonHistory_Click);
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonHistory.GetChildAt(0))).Text = resources.GetString("resource.Text1");
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.buttonQueryRevision,
            this.separator1,
            this.buttonSelectPort,
            this.separator2,
            this.imageConnected,
            this.labelConnected,
            this.separator3});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RootElement.MaxSize = new System.Drawing.Size(0, 26);
            this.statusStrip.RootElement.MinSize = new System.Drawing.Size(0, 26);
            this.statusStrip.TabStop = false;
            this.statusStrip.ThemeName = "Office2010Blue";
            // 
            // buttonQueryRevision
            // 
            this.buttonQueryRevision.AccessibleDescription = "buttonQueryRevision";
            this.buttonQueryRevision.AccessibleName = "buttonQueryRevision";
            resources.ApplyResources(this.buttonQueryRevision, "buttonQueryRevision");
            this.buttonQueryRevision.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonQueryRevision.MaxSize = new System.Drawing.Size(230, 21);
            this.buttonQueryRevision.MinSize = new System.Drawing.Size(230, 21);
            this.buttonQueryRevision.Name = "buttonQueryRevision";
            this.statusStrip.SetSpring(this.buttonQueryRevision, false);
            this.buttonQueryRevision.Click += new System.EventHandler(this.buttonQueryRevision_Click);
            // 
            // separator1
            // 
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.statusStrip.SetSpring(this.separator1, false);
            this.separator1.VisibleInOverflowMenu = false;
            // 
            // buttonSelectPort
            // 
            this.buttonSelectPort.AccessibleDescription = "buttonSelectPort";
            this.buttonSelectPort.AccessibleName = "buttonSelectPort";
            resources.ApplyResources(this.buttonSelectPort, "buttonSelectPort");
            this.buttonSelectPort.AutoSize = true;
            this.buttonSelectPort.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.buttonSelectPort.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonSelectPort.MaxSize = new System.Drawing.Size(190, 21);
            this.buttonSelectPort.MinSize = new System.Drawing.Size(190, 21);
            this.buttonSelectPort.Name = "buttonSelectPort";
            this.buttonSelectPort.PositionOffset = new System.Drawing.SizeF(0F, 0F);
            this.statusStrip.SetSpring(this.buttonSelectPort, false);
            this.buttonSelectPort.StretchHorizontally = true;
            this.buttonSelectPort.Click += new System.EventHandler(this.buttonSelectPort_Click);
            // 
            // separator2
            // 
            this.separator2.AccessibleDescription = "separator2";
            this.separator2.AccessibleName = "separator2";
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            this.statusStrip.SetSpring(this.separator2, false);
            this.separator2.VisibleInOverflowMenu = false;
            // 
            // imageConnected
            // 
            resources.ApplyResources(this.imageConnected, "imageConnected");
            this.imageConnected.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.FitToAvailableSize;
            this.imageConnected.Image = ImageResources.circle_red;
            this.imageConnected.MaxSize = new System.Drawing.Size(21, 26);
            this.imageConnected.MinSize = new System.Drawing.Size(21, 26);
            this.imageConnected.Name = "imageConnected";
            this.imageConnected.ShowBorder = false;
            this.statusStrip.SetSpring(this.imageConnected, false);
            // 
            // labelConnected
            // 
            this.labelConnected.AccessibleDescription = "Perf Unit Offline";
            this.labelConnected.AccessibleName = "Perf Unit Offline";
            resources.ApplyResources(this.labelConnected, "labelConnected");
            this.labelConnected.MaxSize = new System.Drawing.Size(100, 21);
            this.labelConnected.MinSize = new System.Drawing.Size(100, 21);
            this.labelConnected.Name = "labelConnected";
            this.statusStrip.SetSpring(this.labelConnected, false);
            this.labelConnected.TextWrap = true;
            // 
            // separator3
            // 
            this.separator3.AccessibleDescription = "commandBarSeparator1";
            this.separator3.AccessibleName = "commandBarSeparator1";
            resources.ApplyResources(this.separator3, "separator3");
            this.separator3.Name = "separator3";
            this.statusStrip.SetSpring(this.separator3, false);
            this.separator3.VisibleInOverflowMenu = false;
            // 
            // groupBoxPowerSupply
            // 
            this.groupBoxPowerSupply.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBoxPowerSupply.Controls.Add(this.sliderVoltage);
            this.groupBoxPowerSupply.Controls.Add(this.buttonChangeSettings);
            resources.ApplyResources(this.groupBoxPowerSupply, "groupBoxPowerSupply");
            this.groupBoxPowerSupply.Name = "groupBoxPowerSupply";
            this.groupBoxPowerSupply.ThemeName = "ControlDefault";
            // 
            // sliderVoltage
            // 
            this.sliderVoltage.IsActive = false;
            this.sliderVoltage.InitialValue = 25F;
            this.sliderVoltage.LabelText = "Communication Voltage";
            this.sliderVoltage.ScrollLargeChange = 5;
            resources.ApplyResources(this.sliderVoltage, "sliderVoltage");
            this.sliderVoltage.MaximumValue = 50F;
            this.sliderVoltage.MinimumValue = 20F;
            this.sliderVoltage.Name = "sliderVoltage";
            this.sliderVoltage.ScrollSmallChange = 1;
            this.sliderVoltage.TabStop = false;
            this.sliderVoltage.Tag = "PS Volt Setting";
            this.sliderVoltage.Units = "V";
            this.sliderVoltage.SliderValue = 20F;
            // 
            // buttonChangeSettings
            // 
            resources.ApplyResources(this.buttonChangeSettings, "buttonChangeSettings");
            this.buttonChangeSettings.Name = "buttonChangeSettings";
            this.buttonChangeSettings.ThemeName = "Office2010Blue";
            this.buttonChangeSettings.Click += new System.EventHandler(this.buttonChangeSettings_Click);
            // 
            // buttonGunControl
            // 
            resources.ApplyResources(this.buttonGunControl, "buttonGunControl");
            this.buttonGunControl.Name = "buttonGunControl";
            this.buttonGunControl.ThemeName = "Office2010Blue";
            this.buttonGunControl.Click += new System.EventHandler(this.buttonGunControl_Click);
            // 
            // buttonVerify
            // 
            resources.ApplyResources(this.buttonVerify, "buttonVerify");
            this.buttonVerify.Name = "buttonVerify";
            this.buttonVerify.TextWrap = true;
            this.buttonVerify.ThemeName = "Office2010Blue";
            this.buttonVerify.Click += new System.EventHandler(this.buttonVerify_Click);
            // 
            // groupBoxSPS
            // 
            this.groupBoxSPS.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBoxSPS.Controls.Add(this.spsDataDisplay);
            resources.ApplyResources(this.groupBoxSPS, "groupBoxSPS");
            this.groupBoxSPS.Name = "groupBoxSPS";
            this.groupBoxSPS.TabStop = false;
            this.groupBoxSPS.ThemeName = "ControlDefault";
            // 
            // spsDataDisplay
            // 
            this.spsDataDisplay.ShowMenuHint = true;
            resources.ApplyResources(this.spsDataDisplay, "spsDataDisplay");
            this.spsDataDisplay.Name = "spsDataDisplay";
            this.spsDataDisplay.TabStop = false;
            // 
            // appMenu
            // 
            resources.ApplyResources(this.appMenu, "appMenu");
            this.appMenu.BackColor = System.Drawing.Color.Transparent;
            this.appMenu.ButtonItems.AddRange(new Telerik.WinControls.RadItem[] {
            this.menuItemExit});
            this.appMenu.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.appMenu.ForeColor = System.Drawing.SystemColors.Control;
            this.appMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.menuItemOnTheFly,
            this.menuItemDeltaCurrent,
            this.menuItemDepth,
            this.menuItemTemperature,
            this.menuItemArmTimer,
            this.menuItemERT,
            this.menuItemLanguage,
            this.menuItemSwitchType,
            this.menuItemSlowSpeed,
            this.menuSeparatorItem1,
            this.menuItemPerfUnitBootloader,
            this.menuItemSPSBootloader,
            this.menuSeparatorItem2,
            this.menuItemHelp,
            this.menuItemTroubleshooting,
            this.menuItemAbout});
            this.appMenu.Name = "appMenu";
            this.appMenu.RightColumnWidth = 100;
            this.appMenu.ThemeName = "Office2010Blue";
            this.appMenu.DropDownOpening += new System.EventHandler(this.appMenu_DropDownOpening);
            // 
            // menuItemExit
            // 
            resources.ApplyResources(this.menuItemExit, "menuItemExit");
            this.menuItemExit.ButtonElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("menuItemExit.ButtonElement.Alignment")));
            this.menuItemExit.ButtonElement.AngleTransform = ((float)(resources.GetObject("menuItemExit.ButtonElement.AngleTransform")));
            this.menuItemExit.ButtonElement.FlipText = ((bool)(resources.GetObject("menuItemExit.ButtonElement.FlipText")));
            this.menuItemExit.ButtonElement.Image = ((System.Drawing.Image)(resources.GetObject("menuItemExit.ButtonElement.Image")));
            this.menuItemExit.ButtonElement.ImageIndex = ((int)(resources.GetObject("menuItemExit.ButtonElement.ImageIndex")));
            this.menuItemExit.ButtonElement.ImageKey = resources.GetString("menuItemExit.ButtonElement.ImageKey");
            this.menuItemExit.ButtonElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("menuItemExit.ButtonElement.Margin")));
            this.menuItemExit.ButtonElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("menuItemExit.ButtonElement.Padding")));
            this.menuItemExit.ButtonElement.RightToLeft = ((bool)(resources.GetObject("menuItemExit.ButtonElement.RightToLeft")));
            this.menuItemExit.ButtonElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("menuItemExit.ButtonElement.TextOrientation")));
            this.menuItemExit.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemExit.Name = "menuItemExit";
            this.menuItemExit.Click += new System.EventHandler(this.appMenuExit_Click);
            ((Telerik.WinControls.UI.RadButtonElement)(this.menuItemExit.GetChildAt(2))).Image = ((System.Drawing.Image)(resources.GetObject("menuItemExit.ButtonElement.Image1")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.menuItemExit.GetChildAt(2))).ImageIndex = ((int)(resources.GetObject("menuItemExit.ButtonElement.ImageIndex1")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.menuItemExit.GetChildAt(2))).ImageKey = resources.GetString("menuItemExit.ButtonElement.ImageKey1");
            ((Telerik.WinControls.UI.RadButtonElement)(this.menuItemExit.GetChildAt(2))).TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("menuItemExit.ButtonElement.TextOrientation1")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.menuItemExit.GetChildAt(2))).FlipText = ((bool)(resources.GetObject("menuItemExit.ButtonElement.FlipText1")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.menuItemExit.GetChildAt(2))).Padding = ((System.Windows.Forms.Padding)(resources.GetObject("menuItemExit.ButtonElement.Padding1")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.menuItemExit.GetChildAt(2))).Margin = ((System.Windows.Forms.Padding)(resources.GetObject("menuItemExit.ButtonElement.Margin1")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.menuItemExit.GetChildAt(2))).Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("menuItemExit.ButtonElement.Alignment1")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.menuItemExit.GetChildAt(2))).RightToLeft = ((bool)(resources.GetObject("menuItemExit.ButtonElement.RightToLeft1")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.menuItemExit.GetChildAt(2))).AngleTransform = ((float)(resources.GetObject("menuItemExit.ButtonElement.AngleTransform1")));
            // 
            // menuItemOnTheFly
            // 
            resources.ApplyResources(this.menuItemOnTheFly, "menuItemOnTheFly");
            this.menuItemOnTheFly.CheckOnClick = true;
            this.menuItemOnTheFly.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemOnTheFly.Name = "menuItemOnTheFly";
            this.menuItemOnTheFly.Click += new System.EventHandler(this.menuItemOnTheFly_Click);
            // 
            // menuItemDeltaCurrent
            // 
            resources.ApplyResources(this.menuItemDeltaCurrent, "menuItemDeltaCurrent");
            this.menuItemDeltaCurrent.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemDeltaCurrent.Name = "menuItemDeltaCurrent";
            this.menuItemDeltaCurrent.Click += new System.EventHandler(this.menuItemDeltaCurrent_Click);
            // 
            // menuItemDepth
            // 
            resources.ApplyResources(this.menuItemDepth, "menuItemDepth");
            this.menuItemDepth.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemDepth.Name = "menuItemDepth";
            this.menuItemDepth.Click += new System.EventHandler(this.menuItemDepth_Click);
            // 
            // menuItemTemperature
            // 
            resources.ApplyResources(this.menuItemTemperature, "menuItemTemperature");
            this.menuItemTemperature.CheckOnClick = true;
            this.menuItemTemperature.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemTemperature.Name = "menuItemTemperature";
            this.menuItemTemperature.Click += new System.EventHandler(this.menuItemTemperature_Click);
            // 
            // menuItemArmTimer
            // 
            resources.ApplyResources(this.menuItemArmTimer, "menuItemArmTimer");
            this.menuItemArmTimer.CheckOnClick = true;
            this.menuItemArmTimer.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemArmTimer.Name = "menuItemArmTimer";
            this.menuItemArmTimer.Click += new System.EventHandler(this.menuItemArmTimer_Click);
            // 
            // menuItemERT
            // 
            resources.ApplyResources(this.menuItemERT, "menuItemERT");
            this.menuItemERT.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemERT.Name = "menuItemERT";
            this.menuItemERT.Click += new System.EventHandler(this.menuItemERT_Click);
            // 
            // menuItemLanguage
            // 
            resources.ApplyResources(this.menuItemLanguage, "menuItemLanguage");
            this.menuItemLanguage.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemLanguage.Name = "menuItemLanguage";
            this.menuItemLanguage.PopupDirection = Telerik.WinControls.UI.RadDirection.Right;
            this.menuItemLanguage.StretchVertically = true;
            this.menuItemLanguage.Click += new System.EventHandler(this.ButtonMenuItem_Language_Click);
            // 
            // menuItemSwitchType
            // 
            resources.ApplyResources(this.menuItemSwitchType, "menuItemSwitchType");
            this.menuItemSwitchType.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemSwitchType.Name = "menuItemSwitchType";
            this.menuItemSwitchType.Click += new System.EventHandler(this.ButtonMenuItem_SwitchType_Click);
            // 
            // menuItemSlowSpeed
            // 
            resources.ApplyResources(this.menuItemSlowSpeed, "menuItemSlowSpeed");
            this.menuItemSlowSpeed.CheckOnClick = true;
            this.menuItemSlowSpeed.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemSlowSpeed.Name = "menuItemSlowSpeed";
            this.menuItemSlowSpeed.Click += new System.EventHandler(this.menuItemSlowSpeed_Click);
            // 
            // menuSeparatorItem1
            // 
            resources.ApplyResources(this.menuSeparatorItem1, "menuSeparatorItem1");
            this.menuSeparatorItem1.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuSeparatorItem1.Name = "menuSeparatorItem1";
            // 
            // menuItemPerfUnitBootloader
            // 
            resources.ApplyResources(this.menuItemPerfUnitBootloader, "menuItemPerfUnitBootloader");
            this.menuItemPerfUnitBootloader.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemPerfUnitBootloader.Name = "menuItemPerfUnitBootloader";
            this.menuItemPerfUnitBootloader.Click += new System.EventHandler(this.menuItemPerfUnitBootloader_Click);
            // 
            // menuItemSPSBootloader
            // 
            resources.ApplyResources(this.menuItemSPSBootloader, "menuItemSPSBootloader");
            this.menuItemSPSBootloader.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemSPSBootloader.Name = "menuItemSPSBootloader";
            this.menuItemSPSBootloader.Click += new System.EventHandler(this.menuItemSPSBootloader_Click);
            // 
            // menuSeparatorItem2
            // 
            resources.ApplyResources(this.menuSeparatorItem2, "menuSeparatorItem2");
            this.menuSeparatorItem2.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuSeparatorItem2.Name = "menuSeparatorItem2";
            // 
            // menuItemHelp
            // 
            resources.ApplyResources(this.menuItemHelp, "menuItemHelp");
            this.menuItemHelp.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemHelp.Name = "menuItemHelp";
            this.menuItemHelp.Click += new System.EventHandler(this.menuItemHelp_Click);
            // 
            // menuItemTroubleshooting
            // 
            resources.ApplyResources(this.menuItemTroubleshooting, "menuItemTroubleshooting");
            this.menuItemTroubleshooting.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemTroubleshooting.Name = "menuItemTroubleshooting";
            this.menuItemTroubleshooting.Click += new System.EventHandler(this.menuItemTroubleshooting_Click);
            // 
            // menuItemAbout
            // 
            resources.ApplyResources(this.menuItemAbout, "menuItemAbout");
            this.menuItemAbout.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.menuItemAbout.Name = "menuItemAbout";
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            // 
            // controlToolString
            // 
            resources.ApplyResources(this.controlToolString, "controlToolString");
            this.controlToolString.IsERTChecked = false;
            this.controlToolString.IsRihMode = false;
            this.controlToolString.Name = "controlToolString";
            this.controlToolString.TabStop = false;
            this.controlToolString.NodeDoubleClick += new System.EventHandler<Telerik.WinControls.UI.RadTreeViewEventArgs>(this.controlToolString_NodeDoubleClick);
            // 
            // timer
            // 
            this.timer.Interval = 2000;
            this.timer.Tick += new System.EventHandler(this.timerReconnectCOM_Tick);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.appMenu);
            this.Controls.Add(this.groupBoxSPS);
            this.Controls.Add(this.controlToolString);
            this.Controls.Add(this.buttonGunControl);
            this.Controls.Add(this.buttonVerify);
            this.Controls.Add(this.groupBoxPowerSupply);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.groupBoxJobFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(800, 575);
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxJobFolder)).EndInit();
            this.groupBoxJobFolder.ResumeLayout(false);
            this.groupBoxJobFolder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelToolStrings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCreate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNewFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusStrip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPowerSupply)).EndInit();
            this.groupBoxPowerSupply.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonChangeSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGunControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonVerify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSPS)).EndInit();
            this.groupBoxSPS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.appMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
