/*
 * Shows the active tool string in a grid bound through bindingSource, runs a verify sequence
 * through Program.ControlFire.Verify, and writes each reported switch id, delta current, deto
 * value and voltage into the row it belongs to. Six callbacks can arrive off the UI thread; each
 * one re-enters itself on the UI thread with Invoke and then updates the shared run state:
 * switchIndex, detoErrors, errorLog, isMismatchFound and maxCurrent. buttonVerify_Click resets
 * that state before the run starts, and OnEndSequence reads it through EvaluateResult to decide
 * whether the string is verified. The IsToolStringVerified and IsSaveNeeded properties drive the
 * status label and the Use/Save button. Menu actions and depth edits mark the string as needing a
 * save, and a plain close reopens the active string.
 */
namespace GunControl {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Management;
    using System.Text;
    using System.Threading;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;
    using System.Windows.Forms;
    using Talvevex.CFSoftware;
    using Talvevex.Communication;
    using Telerik.WinControls.Data;
    using Talvevex;


    /// <summary>
    /// Runs a verify sequence over the wire and checks each switch found against the active tool
    /// string, row by row. It also lets the user mark rows as skipped, replace file ids with the
    /// ids found, and edit depths, and then save or use the string.
    /// </summary>
    public class VerifyToolStringForm : RadForm
    {

        #region Constants
        /// <summary>
        /// Equals the widths of the three depth columns set in InitializeComponent: shot depth 80 +
        /// CCL/GR offset 120 + stop depth 80 = 280.
        /// </summary>
        private const int DepthColumnsWidth = 280;
        #endregion

        #region Private members
        /// <summary>
        /// Number of dots appended to the verifying text. The timer keeps it in the range 0 to 3
        /// during a run.
        /// </summary>
        private int dotCount;
        private bool isSaveNeeded;
        /// <summary>
        /// True from the Verify click until OnEndSequence. While it is set, the form refuses to
        /// close and UpdateUseButton keeps the Save button disabled.
        /// </summary>
        private bool isVerifying;
        /// <summary>
        /// Set by OnQuerySequence when any row's id or status does not match. EvaluateResult fails
        /// the run on it even when the switch count is right.
        /// </summary>
        private bool isMismatchFound;
        private bool isToolStringVerified;
        /// <summary>
        /// Collects one line per failed sequence step. It is logged and shown in the error dialog
        /// only when the run fails.
        /// </summary>
        private string errorLog = "";
        /// <summary>
        /// Counts the passed query replies in the current run. The same value is the row index for
        /// the next result and the number compared with AvailableTools at the end.
        /// </summary>
        private int switchIndex = 0;
        /// <summary>
        /// Last peak current reported during the run, passed to the error dialog. ResetPowerLabels
        /// sets it back to 0.
        /// </summary>
        private short maxCurrent = 0;
        /// <summary>
        /// Created in InitializeComponent with a 500 ms interval. It only animates the verifying
        /// dots.
        /// </summary>
        private System.Windows.Forms.Timer verifyTimer;
        /// <summary>
        /// Holds one entry per passed query, in the same order as the grid rows. An empty string
        /// means no deto error for that row.
        /// </summary>
        private List<string> detoErrors = new List<string>();
        private Telerik.WinControls.UI.RadGridView grid;
        private System.Windows.Forms.BindingSource bindingSource;
        private Telerik.WinControls.UI.RadCheckBox checkBoxDepth;
        private System.Windows.Forms.PictureBox pictureBoxPlug;
        private Telerik.WinControls.UI.RadStatusStrip statusBar;
        private Telerik.WinControls.UI.RadLabelElement labelVoltage;
        private Telerik.WinControls.UI.RadLabelElement labelCurrent;
        private Telerik.WinControls.UI.RadLabelElement labelMaxCurrent;
        private Telerik.WinControls.UI.RadLabelElement labelDelta;
        private Telerik.WinControls.UI.RadLabelElement labelStatus;
        private Telerik.WinControls.UI.RadProgressBarElement progressBar;
        private Telerik.WinControls.UI.CommandBarSeparator separator1;
        private Telerik.WinControls.UI.CommandBarSeparator separator2;
        private Telerik.WinControls.UI.CommandBarSeparator separator3;
        private System.Windows.Forms.ContextMenuStrip gridContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuItemSkip;
        private System.Windows.Forms.ToolStripMenuItem menuItemUpdate;
        private System.Windows.Forms.ToolStripMenuItem menuItemClear;
        private System.Windows.Forms.ToolStripMenuItem menuItemClearAll;
        private Telerik.WinControls.UI.RadButton buttonUse;
        private Telerik.WinControls.UI.RadButton buttonVerify;
        private Telerik.WinControls.UI.RadButton buttonWellInfo;
        private Telerik.WinControls.UI.RadLabel labelRIH;
        private Telerik.WinControls.UI.RadLabel labelName;
        private Telerik.WinControls.UI.RadLabel labelRIHValue;
        private Telerik.WinControls.UI.RadLabel labelNameValue;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private Telerik.WinControls.UI.RadButton buttonDelta;
        private System.Windows.Forms.RichTextBox textBoxNote;
        private Telerik.WinControls.UI.RadButton buttonGunSheet;
        private Telerik.WinControls.UI.RadButton buttonDetoSummary;
        private System.Windows.Forms.Label labelWLSettings;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The leading space separates the text from the left edge of the status label. AppendDots
        /// adds the dots after it.
        /// </summary>
        private static readonly string VerifyingText = string.Concat(" ", Strings2.Verify_VerifyingString);
        #endregion

        /// <summary>
        /// All controls, columns and event wiring come from InitializeComponent. The form's state
        /// is set in the Load handler.
        /// </summary>
        public VerifyToolStringForm() {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// The form reads and edits the shared active string owned by Program.ControlFire, not a
        /// copy.
        /// </summary>
        private static ActiveToolString ActiveString {
            get { return Program.ControlFire.ActiveString; }
        }

        /// <summary>
        /// The settings file object, used for unit conversion between inches and the display unit.
        /// </summary>
        private static AppSettingsFile SettingsFile {
            get { return Program.ControlFire.AppSettings; }
        }

        /// <summary>
        /// The settings data itself: COM port, depth units and the Warrior depth flags.
        /// </summary>
        private static Talvevex.CFSoftware.AppSettings Settings {
            get { return SettingsFile.Data; }
        }

        private bool IsToolStringVerified {
            get { return isToolStringVerified; }
            // Setting this property refreshes the status label and the Use button, so assign the
            // property rather than the field.
            set {
                // The field is written before the refresh calls because UpdateStatusLabel and
                // UpdateUseButton read the property back.
                isToolStringVerified = value;
                UpdateStatusLabel();
                UpdateUseButton();
            }
        }

        private bool IsSaveNeeded {
            get { return isSaveNeeded; }
            set {
                // Only the Use/Save button and the title change here. The status label is left
                // alone because the save state does not affect it.
                isSaveNeeded = value;
                UpdateUseButton();
            }
        }
        #endregion

        #region Form events
        private void VerifyToolStringForm_Load(object sender, EventArgs e) {
            // Records the wireline voltage and current limit in effect when the form opens.
            Logger.WriteOperator(StringHelper.Format("Communication Voltage={0} V, Current Limit={1} mA", Program.ControlFire.WLSettings.Voltage, Program.ControlFire.WLSettings.CurrentLimit));
            // The form starts with no result, so only the Use button or the closing handler sets
            // one.
            DialogResult = DialogResult.None;
            BackColor = Program.FormBackColor;
            // Verify can run only when a COM port is configured. Without one, only the editing and
            // Use paths are available.
            buttonVerify.Enabled = !string.IsNullOrEmpty(Settings.ComPort);
            // The plug icon is shown only when the string contains a plug tool.
            pictureBoxPlug.Visible = ActiveString.IsToolFound(typeof(PlugNode));
            labelNameValue.Text = ActiveString.Name;
            labelRIHValue.Text = StringHelper.Format("{0}", ActiveString.Count);
            pictureBoxPlug.Image = ImageResources.plugicon;
            buttonDetoSummary.ButtonElement.ToolTipText = Strings2.SummaryDetoErrors;
            // The red note appears when CreateToolStringDialog reports changed wireline settings.
            // The Delta button handler re-checks it.
            labelWLSettings.Visible = CreateToolStringDialog.IsWirelineSettingsChanged();
            SetToolTips();
            // These assignments go through the properties, so the status label and the Use button
            // text are set as well as the fields.
            IsToolStringVerified = false;
            IsSaveNeeded = false;
            CreateToolStringDialog.SetColumnHeaders(grid);
            // If the rows never match the tool count, nothing below runs and the form closes
            // through the normal closing handler.
            if (BindToolString()) {
                // Depth cells are filled before the change handler is attached, so filling them
                // does not mark the string as needing a save.
                FillDepthCells();
                grid.CellValueChanged += new GridViewCellEventHandler(grid_CellValueChanged);
                checkBoxDepth.Text = Settings.IsDepthInFeet ? Strings2.Create_EnterDepthFeet : Strings2.Create_EnterDepthMeters;
                // The depth columns start visible when the Warrior depth setting is on. Setting
                // Checked raises the toggle handler, which widens the form.
                checkBoxDepth.Checked = Settings.IsWarriorDepthEnabled;
                // The depth checkbox stays disabled while the Warrior stop-depth setting is on.
                checkBoxDepth.Enabled = !Settings.IsWarriorStopDepthEnabled;
                ResetProgress();
                ResetPowerLabels();
                UpdateStatusLabel();
                BringToFront();
                Visible = true;
            } else {
                // Close during Load still raises FormClosing, so the user gets the same confirm
                // prompt as for any other close.
                Close();
            }
        }

        /// <summary>
        /// ShowDetoColumns reads the tool types in the active string, so it needs the binding done
        /// in Load.
        /// </summary>
        private void VerifyToolStringForm_Shown(object sender, EventArgs e) {
            // This runs on Shown, not Load, so the width added for the deto columns is applied
            // after the form's own layout.
            ShowDetoColumns();
        }

        private void VerifyToolStringForm_FormClosing(object sender, FormClosingEventArgs e) {
            // The form cannot close while a verify run is active. Otherwise any close attempt asks
            // for confirmation and then reopens the active string, which discards unsaved edits.
            if (isVerifying) {
                e.Cancel = true;
            } else if (DialogResult.Yes == Dialog.AskYesNo(StringHelper.Format("{0}.\n\n{1}", Strings2.ActionWillAbortToolStringVerification, Strings2.DoYouWantToContinue))) {
                ActiveString.Open();
                DialogResult = DialogResult.No;
            } else {
                // Answering No keeps the form open with its edits intact.
                e.Cancel = true;
            }
        }
        #endregion

        #region Button events
        /// <summary>
        /// Returns true when the caller may go on. There are three cases: an invalid sheet clears
        /// the verified state and asks; a valid sheet with a warning message asks but leaves the
        /// verified state unchanged; a valid sheet with an empty message returns true without a
        /// prompt.
        /// </summary>
        private bool CheckGunSheet() {
            bool canContinue = true;
            string message;
            if (!CreateToolStringDialog.ValidateToolString(out message)) {
                IsToolStringVerified = false;
                // canContinue is true only when the user answers No to fixing the gun sheet now.
                // An invalid sheet also clears the verified state.
                canContinue = DialogResult.No == Dialog.AskYesNo(string.Format("{0}\n\n{1}", message, Strings2.DoYouWantToFixGunSheetNow));
            } else if (!string.IsNullOrEmpty(message)) {
                canContinue = DialogResult.No == Dialog.AskYesNo(string.Format("{0}\n\n{1}", message, Strings2.DoYouWantToFixGunSheetNow));
            }
            return canContinue;
        }

        private void checkBoxDepth_ToggleStateChanged(object sender, StateChangedEventArgs args) {
            bool isChecked = checkBoxDepth.Checked;
            // Showing or hiding the depth columns widens or narrows the form and grid by a fixed
            // 280 px, and the buttons on the right shift with them. These offsets must stay
            // symmetric, or repeated toggles will drift the layout.
            int offset = isChecked ? DepthColumnsWidth : -DepthColumnsWidth;
            Size = new Size(Size.Width + offset, Size.Height);
            grid.Size = new Size(grid.Size.Width + offset, grid.Size.Height);
            buttonDelta.Location = new Point(buttonDelta.Location.X + offset, buttonDelta.Location.Y);
            buttonWellInfo.Location = new Point(buttonWellInfo.Location.X + offset, buttonWellInfo.Location.Y);
            buttonVerify.Location = new Point(buttonVerify.Location.X + offset, buttonVerify.Location.Y);
            buttonGunSheet.Location = new Point(buttonGunSheet.Location.X + offset, buttonGunSheet.Location.Y);
            buttonUse.Location = new Point(buttonUse.Location.X + offset, buttonUse.Location.Y);
            buttonDetoSummary.Location = new Point(buttonDetoSummary.Location.X + offset, buttonDetoSummary.Location.Y);
            // Only the unit-converted "Shown" columns are toggled. The inches columns bound to the
            // tool fields stay hidden at all times.
            grid.Columns["ShotDepthShown"].IsVisible = isChecked;
            grid.Columns["StopDepthShown"].IsVisible = isChecked;
            grid.Columns["CclGrOffsetShown"].IsVisible = isChecked;
        }

        /// <summary>
        /// Saves or uses the string, then closes. If CheckGunSheet returns false, nothing happens
        /// so the user can open the gun sheet first.
        /// </summary>
        private void buttonUse_Click(object sender, EventArgs e) {
            if (CheckGunSheet()) {
                // With unsaved edits, Yes writes them to the active string file. No drops them by
                // reopening the string and clearing the verified state.
                if (IsSaveNeeded) {
                    if (DialogResult.Yes == Dialog.AskYesNo(Strings2.Verify_CurrentStringOverwrittenAreYouSure)) {
                        Logger.WriteOperator("Verify String > Save");
                        ActiveString.Save();
                    } else {
                        // Clearing the flag here means the close below reports No, because the
                        // reopened string was never verified.
                        IsToolStringVerified = false;
                        ActiveString.Open();
                    }
                } else if (IsToolStringVerified) {
                    // Without edits and without a passed verify, the form closes with no log entry
                    // and returns No.
                    Logger.WriteOperator("Verify String > Use");
                }
                // The closing handler is detached first so the confirm-and-reopen prompt does not
                // undo the save or use just chosen (Mono closes the form as DialogResult is set).
                FormClosing -= new FormClosingEventHandler(VerifyToolStringForm_FormClosing);
                // The dialog result reports only verification. A string saved without a passed
                // verify still returns No.
                DialogResult = IsToolStringVerified ? DialogResult.Yes : DialogResult.No;
                Close();
            }
        }

        /// <summary>
        /// An OK in the well info dialog marks the string as needing a save but leaves the verified
        /// state as it was.
        /// </summary>
        private void buttonWellInfo_Click(object sender, EventArgs e) {
            Logger.WriteOperator("Verify String > Well Info");
            using (WellInfoForm form = new WellInfoForm()) {
                if (form.ShowDialog() == DialogResult.OK)
                    IsSaveNeeded = true;
            }
            // Runs after the using block, so the disposed dialog can be collected.
            CollectGarbage();
        }

        private void buttonVerify_Click(object sender, EventArgs e) {
            // Set first so the IsToolStringVerified assignment below shows the verifying text and
            // UpdateUseButton keeps Save disabled.
            isVerifying = true;
            Program.DataDisplay.LogMessage("Verify String - Start");
            Logger.WriteOperator("Verify String > Verify");
            ResetProgress();
            ResetPowerLabels();
            labelStatus.Text = VerifyingText;
            // This makes the first dot appear immediately; RestartTimer then resets the count to
            // 0.
            dotCount++;
            checkBoxDepth.Enabled = false;
            buttonVerify.Enabled = false;
            IsToolStringVerified = false;
            // Disabled explicitly because UpdateUseButton sets Enabled only when a save is needed.
            buttonUse.Enabled = false;
            buttonGunSheet.Enabled = false;
            buttonWellInfo.Enabled = false;
            buttonDelta.Enabled = false;
            // Hidden until OnEndSequence finds deto errors in the new run.
            buttonDetoSummary.Visible = false;
            // With the grid disabled, menu actions and edits cannot change rows while results are
            // being written to them.
            grid.Enabled = false;
            // All per-run state is reset before Verify is started, because the callbacks can begin
            // arriving as soon as Verify is called.
            switchIndex = 0;
            isMismatchFound = false;
            errorLog = "";
            detoErrors.Clear();
            RestartTimer();
            ClearResultCells();
            // The callbacks are passed in this order: start, query, deto, hibernate, delta and
            // end. Only the end callback re-enables the controls and evaluates the run.
            Program.ControlFire.Verify(
                new EventHandler<PSEventArgs>(OnStartSequence),
                new EventHandler<QueryEventArgs>(OnQuerySequence),
                new EventHandler<QueryDetoEventArgs>(OnQueryDeto),
                new EventHandler<SequenceEventArgs>(OnHibernateSequence),
                new EventHandler<PSEventArgs>(OnDeltaSequence),
                new EventHandler<PSEventArgs>(OnEndSequence));
        }

        private void buttonDelta_Click(object sender, EventArgs e) {
            // The blank operator log line sets this action apart in the log.
            Logger.WriteOperator("");
            Logger.WriteOperator("Verify String > Delta Current");
            using (DeltaCurrentDialog dialog = new DeltaCurrentDialog()) {
                dialog.ShowDialog();
            }
            CollectGarbage();
            // Delta currents may have changed in the dialog, so they are reloaded and verification
            // is dropped until the next run.
            ActiveString.UpdateDeltaCurrents();
            IsToolStringVerified = false;
            labelWLSettings.Visible = CreateToolStringDialog.IsWirelineSettingsChanged();
            // Disabled directly because the IsToolStringVerified setter only refreshes the button
            // text and state through UpdateUseButton, which leaves Enabled untouched when no save
            // is needed.
            buttonUse.Enabled = false;
        }

        private void buttonGunSheet_Click(object sender, EventArgs e) {
            Logger.WriteOperator("");
            Logger.WriteOperator("Verify String > Gun Sheet");
            // The gun sheet gets the grid itself. This handler changes neither the save flag nor
            // the verified flag.
            using (GunSheetForm form = new GunSheetForm(grid)) {
                form.ShowDialog();
            }
            CollectGarbage();
        }

        private void buttonDetoSummary_Click(object sender, EventArgs e) {
            // The summary is built from the per-row entries, and empty entries add nothing. An
            // empty summary shows no dialog.
            string summary = ValidationHelper.GetSummary(detoErrors);
            if (!string.IsNullOrEmpty(summary))
                Dialog.ShowInfo(summary);
        }
        #endregion

        #region Verify sequence events
        /// <summary>
        /// Runs once at the start of a run. It shows the first power reading and stores the
        /// baseline delta in row 0, since switchIndex is still 0.
        /// </summary>
        private void OnStartSequence(object sender, PSEventArgs e) {
            try {
                if (buttonVerify.InvokeRequired) {
                    EventHandler<PSEventArgs> handler = new EventHandler<PSEventArgs>(OnStartSequence);
                    // The handler is re-entered on the UI thread, and the first argument only
                    // fills the sender slot. Grid and label updates must not run on the
                    // communication thread.
                    Invoke(handler, new object[] { handler, e });
                } else {
                    UpdatePowerLabels(e.Voltage, e.CurrentNow, e.CurrentMax, e.DeltaCurrent);
                    // The start sequence has no separate delta, so current-now is passed in the
                    // delta slot to record the baseline draw in row 0.
                    PSEventArgs startArgs = new PSEventArgs(e.Passed, e.Error, e.CurrentNow, e.CurrentMax, e.Voltage, e.CurrentNow);
                    UpdateDeltaCurrent(-1, startArgs);
                    // A failure is skipped when the switch count already equals AvailableTools. At
                    // the start this happens only for a string with no available tools.
                    if (!e.Passed && switchIndex != ActiveString.AvailableTools)
                        errorLog = errorLog + "Query Start Sequence. " + e.Error + Environment.NewLine;
                }
            } catch {
            }
        }

        /// <summary>
        /// Handles one reply per switch found on the wire. A passed reply fills the next row; a
        /// failed one may still carry a delta reading.
        /// </summary>
        private void OnQuerySequence(object sender, QueryEventArgs e) {
            try {
                if (buttonVerify.InvokeRequired) {
                    EventHandler<QueryEventArgs> handler = new EventHandler<QueryEventArgs>(OnQuerySequence);
                    Invoke(handler, new object[] { handler, e });
                } else {
                    if (e.Passed) {
                        // Replies past the last row still count but leave the grid untouched, so a
                        // longer wire string shows up only in the count.
                        if (switchIndex < ActiveString.Count) {
                            string actualId = StringHelper.SwitchIdToString(e.UnitId);
                            GridViewCellInfo actualIdCell = grid.Rows[switchIndex].Cells["ActualID"];
                            // Scrolls so the row being filled stays visible during long strings.
                            grid.TableElement.ScrollToRow(grid.Rows[switchIndex]);
                            actualIdCell.Style.ForeColor = Color.Black;
                            actualIdCell.Value = actualId;
                            GridViewCellInfo statusCell = grid.Rows[switchIndex].Cells["Status"];
                            ToolNode tool = ActiveString[switchIndex];
                            // The placeholder keeps detoErrors index-aligned with the grid rows
                            // for OnQueryDeto and the summary dialog.
                            detoErrors.Add("");
                            UpdateDeltaCurrent(switchIndex, e);
                            // A row counts as a mismatch when the wire id differs from the file
                            // id, or when the row carries a status and is not a fired plug. The
                            // flagged status is cleared, so the string has to be saved before it
                            // can be used.
                            if (actualId != tool.Id || !string.IsNullOrEmpty((string)statusCell.Value) && (!(tool is PlugNode) || !((PlugNode)tool).IsFired)) {
                                actualIdCell.Style.ForeColor = Color.Red;
                                statusCell.Value = "";
                                IsSaveNeeded = true;
                                isMismatchFound = true;
                            }
                        }
                        // switchIndex counts every passed reply, including replies beyond the last
                        // grid row. EvaluateResult compares this count with AvailableTools, so
                        // extra switches on the wire cause a count mismatch.
                        switchIndex++;
                    } else if (e.Error.ToLower().Contains("delta current")) {
                        UpdateDeltaCurrent(switchIndex, e);
                    }
                    // A failure is not logged once exactly AvailableTools switches have been
                    // found, because the final query fails by design when the end of the string is
                    // reached.
                    if (!e.Passed && switchIndex != ActiveString.AvailableTools)
                        errorLog = errorLog + "Query Find Sequence. " + e.Error + Environment.NewLine;
                    UpdatePowerLabels(e.Voltage, e.CurrentNow, e.CurrentMax, e.DeltaCurrent);
                }
            } catch {
            }
        }

        /// <summary>
        /// Handles the deto reading that follows a passed query. It fills the Deto and Voltage
        /// cells of the row found last.
        /// </summary>
        private void OnQueryDeto(object sender, QueryDetoEventArgs e) {
            try {
                if (buttonVerify.InvokeRequired) {
                    EventHandler<QueryDetoEventArgs> handler = new EventHandler<QueryDetoEventArgs>(OnQueryDeto);
                    Invoke(handler, new object[] { handler, e });
                } else {
                    // If no switch has passed yet the index is -1, the lookup throws and the empty
                    // catch drops the reading.
                    int index = detoErrors.Count - 1;
                    ToolNode tool = ActiveString[index];
                    string detoText = "";
                    string voltageText = "";
                    // detoErrors gets one empty entry per passed query, so its last index is the
                    // row of the switch most recently found; a deto reply is matched to that row,
                    // not to switchIndex, which has already moved past it.
                    if (!string.IsNullOrEmpty(e.ErrorMessage))
                        detoErrors[index] = string.Format("{0} {1}: {2}", Strings2.Switch, tool.ToString(), e.ErrorMessage);
                    // V3 and V3b show the raw deto value and the switch voltage; V3a shows the raw
                    // value with no voltage; every other type shows Missing or Pass from
                    // GunV2Node.IsDetoOpen, with the voltage.
                    if (tool is GunV3Node || tool is GunV3bNode) {
                        detoText = e.DetoValue.ToString();
                        voltageText = StringHelper.Format("{0:0.0}", e.SwitchVoltage);
                    } else if (tool is GunV3aNode) {
                        detoText = e.DetoValue.ToString();
                        voltageText = "";
                    } else {
                        detoText = GunV2Node.IsDetoOpen(e.DetoValue) ? Talvevex.CFSoftware.Strings.Missing : Talvevex.CFSoftware.Strings.Pass;
                        voltageText = StringHelper.Format("{0:0.0}", e.SwitchVoltage);
                    }
                    GridViewCellInfo cell = grid.Rows[index].Cells["Deto"];
                    // Red marks a row whose entry holds an error message from this reply.
                    cell.Style.ForeColor = string.IsNullOrEmpty(detoErrors[index]) ? Color.Black : Color.Red;
                    cell.Value = detoText;
                    cell = grid.Rows[index].Cells["Voltage"];
                    cell.Value = voltageText;
                }
            } catch {
            }
        }

        /// <summary>
        /// Writes the largest delta seen so far into the DeltaCurrent cell of row switchIndex and
        /// colours it red when the limit is exceeded.
        /// </summary>
        private void UpdateDeltaCurrent(int index, PSEventArgs e) {
            // The guard and the cell lookup use switchIndex, not index; index only selects the
            // starred start-sequence form (-1). A reading taken after the last row does nothing.
            if (switchIndex < grid.Rows.Count) {
                GridViewCellInfo cell = grid.Rows[switchIndex].Cells["DeltaCurrent"];
                // Once red, a cell stays red for the rest of the run. Only ClearResultCells resets
                // the colour before the next run.
                cell.Style.ForeColor = e.DeltaCurrentExceedsLimit || cell.Style.ForeColor == Color.Red ? Color.Red : Color.Black;
                string text = (string)cell.Value;
                // A stored start reading carries a trailing '*', which is stripped so short.Parse
                // can compare it.
                text = text.TrimEnd('*');
                // An empty cell counts as 0, so the first reading in a run always replaces it.
                short previous = string.IsNullOrEmpty(text) ? (short)0 : short.Parse(text);
                // The cell keeps the largest delta seen for the row. For example, "12*" followed
                // by a reading of 9 leaves 12.
                cell.Value = Math.Max(previous, e.DeltaCurrent);
                // Index -1 marks the start-sequence reading: it is starred and greyed so it reads
                // as a baseline, not as a switch result.
                if (index == -1) {
                    cell.Value = string.Concat(cell.Value, "*");
                    cell.Style.ForeColor = Color.Gray;
                }
            }
        }

        /// <summary>
        /// Only logs failures. Like the query handler, it skips the log line once exactly
        /// AvailableTools switches have been found.
        /// </summary>
        private void OnHibernateSequence(object sender, SequenceEventArgs e) {
            try {
                if (buttonVerify.InvokeRequired) {
                    EventHandler<SequenceEventArgs> handler = new EventHandler<SequenceEventArgs>(OnHibernateSequence);
                    Invoke(handler, new object[] { handler, e });
                } else if (!e.Passed && switchIndex != ActiveString.AvailableTools) {
                    errorLog = errorLog + "Query Hibernate Sequence. " + e.Error + Environment.NewLine;
                }
            } catch {
            }
        }

        /// <summary>
        /// Adds the reading to row switchIndex, so a delta measured between queries goes to the
        /// next row not yet found. Every failure is logged.
        /// </summary>
        private void OnDeltaSequence(object sender, PSEventArgs e) {
            try {
                if (buttonVerify.InvokeRequired) {
                    EventHandler<PSEventArgs> handler = new EventHandler<PSEventArgs>(OnDeltaSequence);
                    Invoke(handler, new object[] { handler, e });
                } else {
                    UpdatePowerLabels(e.Voltage, e.CurrentNow, e.CurrentMax, e.DeltaCurrent);
                    UpdateDeltaCurrent(switchIndex, e);
                    if (!e.Passed)
                        errorLog = errorLog + "Query Delta Sequence. " + e.Error + Environment.NewLine;
                }
            } catch {
            }
        }

        /// <summary>
        /// Ends the run: it restores the controls, records the last power reading, evaluates the
        /// result and refreshes the status.
        /// </summary>
        private void OnEndSequence(object sender, PSEventArgs e) {
            try {
                if (buttonVerify.InvokeRequired) {
                    EventHandler<PSEventArgs> handler = new EventHandler<PSEventArgs>(OnEndSequence);
                    Invoke(handler, new object[] { handler, e });
                } else {
                    // The timer is stopped first, so no tick can redraw the verifying dots after
                    // the run.
                    verifyTimer.Stop();
                    // The depth checkbox follows the same Warrior stop-depth rule as in Load.
                    checkBoxDepth.Enabled = !Settings.IsWarriorStopDepthEnabled;
                    buttonVerify.Enabled = true;
                    // Cleared before EvaluateResult and UpdateStatusLabel, so the label shows the
                    // verified or not-verified text instead of dots.
                    isVerifying = false;
                    grid.Enabled = true;
                    buttonGunSheet.Enabled = true;
                    buttonWellInfo.Enabled = true;
                    buttonDelta.Enabled = true;
                    // Use stays disabled after a run unless there are unsaved edits;
                    // EvaluateResult enables it only on success.
                    buttonUse.Enabled = IsSaveNeeded;
                    UpdatePowerLabels(e.Voltage, e.CurrentNow, e.CurrentMax, e.DeltaCurrent);
                    if (!e.Passed)
                        errorLog = errorLog + "Query End Sequence. " + e.Error + Environment.NewLine;
                    // The summary button is shown only when at least one switch reported a deto
                    // error.
                    if (ValidationHelper.HasErrors(detoErrors))
                        buttonDetoSummary.Visible = true;
                    EvaluateResult();
                    ResetProgress();
                    UpdateStatusLabel();
                    Program.DataDisplay.LogMessage("End of Verify String");
                }
            } catch {
            }
        }

        /// <summary>
        /// Decides the verified state from switchIndex and isMismatchFound. On failure it logs the
        /// collected errors and shows the error dialog.
        /// </summary>
        private void EvaluateResult() {
            int availableTools = ActiveString.AvailableTools;
            // The string is verified only when the number of switches found equals the number of
            // available tools and no row mismatched. Any other result leaves it unverified and
            // shows the error dialog with the log and the peak current.
            if (switchIndex == availableTools && !isMismatchFound) {
                // Use is enabled before IsToolStringVerified is set, and focus goes to it so the
                // user can confirm straight away.
                buttonUse.Enabled = true;
                buttonUse.Focus();
                IsToolStringVerified = true;
            } else {
                IsToolStringVerified = false;
                Logger.WriteOperator(errorLog);
                string message = "";
                // The message is chosen in this order: no switches at all, then a count mismatch,
                // then matching counts with a differing id or status.
                if (switchIndex == 0)
                    message = Strings2.Create_NoSwitchesFound;
                else if (switchIndex != availableTools)
                    message = StringHelper.Format("{0} {1}. {2} {3}.", Strings2.Verify_StringCountMismatchExpectedSwitches, availableTools, Strings2.Verify_SwitchesFound, switchIndex);
                else
                    message = Strings2.Verify_FileDoesNotMatchActualToolString;
                Logger.WriteOperator(StringHelper.Format("Expected switches: {0}. Switches found: {1}", availableTools, switchIndex));
                // maxCurrent is the last peak reported during the run, or 0 if none was.
                ErrorForm.ShowErrorDialog(Strings2.Error_VerifyToolStringError, errorLog, message, maxCurrent);
                buttonVerify.Focus();
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Polls up to 10 times at 100 ms, about one second on the UI thread, until the binding
        /// source holds one item per tool. Load closes the form if the count never matches.
        /// </summary>
        private bool BindToolString() {
            bool isBound = false;
            // Binding points the grid at the active string's tool list. The grid fills its rows
            // from that list.
            bindingSource.DataSource = ActiveString.Tools;
            for (int attempt = 0; attempt < 10 && !isBound; attempt++) {
                // The loop sleeps before each check, so even a successful bind takes at least 100
                // ms.
                Thread.Sleep(100);
                isBound = bindingSource.Count == ActiveString.Count;
            }
            return isBound;
        }

        /// <summary>
        /// Converts each tool's stored inch values into the display unit for the visible depth
        /// columns. Any exception stops the loop silently, leaving later rows unfilled.
        /// </summary>
        private void FillDepthCells() {
            try {
                float depth;
                GridViewCellInfo cell;
                for (int i = 0; i < ActiveString.Count; i++) {
                    ToolNode tool = ActiveString[i];
                    // The CCL/GR offset is filled for every tool. Shot and stop depth are filled
                    // only where depths apply.
                    depth = ActiveString[i].CclGrOffset;
                    cell = grid.Rows[i].Cells["CclGrOffsetShown"];
                    cell.Value = SettingsFile.ConvertInchesToUnit(depth);
                    if (Talvevex.Communication.ToolString.IsDepthApplicable(tool.Name)) {
                        depth = ActiveString[i].ShotDepth;
                        cell = grid.Rows[i].Cells["ShotDepthShown"];
                        cell.Value = SettingsFile.ConvertInchesToUnit(depth);
                        depth = ActiveString[i].StopDepth;
                        cell = grid.Rows[i].Cells["StopDepthShown"];
                        cell.Value = SettingsFile.ConvertInchesToUnit(depth);
                    } else {
                        cell = grid.Rows[i].Cells["ShotDepthShown"];
                        // Text drawn in the background colour hides the cell's value, and ReadOnly
                        // stops edits for tools without depths.
                        cell.Style.ForeColor = cell.Style.BackColor;
                        cell.ReadOnly = true;
                        cell = grid.Rows[i].Cells["StopDepthShown"];
                        cell.Style.ForeColor = cell.Style.BackColor;
                        cell.ReadOnly = true;
                    }
                }
            } catch {
            }
        }

        /// <summary>
        /// Switches the button between Save and Use and marks the window title with an asterisk
        /// while a save is pending.
        /// </summary>
        private void UpdateUseButton() {
            if (IsSaveNeeded) {
                buttonUse.Text = Strings2.Verify_Save;
                // Save stays disabled during a run. In Use mode, Enabled is left to the callers.
                buttonUse.Enabled = !isVerifying;
                buttonUse.ButtonElement.ToolTipText = Strings2.Verify_SavesChangesToFile;
                Text = Strings2.Verify_VerifyToolString + "*";
            } else {
                buttonUse.Text = Strings2.Use;
                buttonUse.ButtonElement.ToolTipText = Strings2.Verify_UsesCurrentStringNoModifications;
                Text = Strings2.Verify_VerifyToolString;
            }
        }

        private void ShowDetoColumns() {
            // Each group stands for a family of switch types. A deto column appears if any family
            // is present, with an ohms header for the V3 families only. The voltage column is
            // shown for every family except V3a.
            bool hasV2 = ActiveString.IsToolFound(typeof(GunV2Node)) || ActiveString.IsToolFound(typeof(PlugV2Node)) || ActiveString.IsToolFound(typeof(PlugV2PowerSetNode)) || ActiveString.IsToolFound(typeof(ReleaseToolBallisticV2Node));
            bool hasV3 = ActiveString.IsToolFound(typeof(GunV3Node)) || ActiveString.IsToolFound(typeof(PlugV3Node)) || ActiveString.IsToolFound(typeof(PlugV3PowerSetReconNode)) || ActiveString.IsToolFound(typeof(ReleaseToolBallisticV3Node));
            bool hasV3a = ActiveString.IsToolFound(typeof(GunV3aNode));
            bool hasV3b = ActiveString.IsToolFound(typeof(GunV3bNode)) || ActiveString.IsToolFound(typeof(PlugV3bPowerSetReconNode)) || ActiveString.IsToolFound(typeof(ReleaseToolBallisticV3bNode));
            if (hasV2 | hasV3 | hasV3a | hasV3b) {
                // With the designer widths, this is Deto 100 + Voltage 85 = 185 px added to both
                // the form and the grid.
                int extraWidth = grid.MasterTemplate.Columns["Deto"].Width + grid.MasterTemplate.Columns["Voltage"].Width;
                Width = Width + extraWidth;
                grid.Width += extraWidth;
                // Only RadButton controls placed directly on the form move. Labels, the checkbox
                // and the picture box stay where they are.
                foreach (System.Windows.Forms.Control control in Controls) {
                    RadButton button = control as RadButton;
                    // The summary button is left in place while the other buttons shift right to
                    // make room for the added columns.
                    if (button != null && button != buttonDetoSummary)
                        button.Location = new Point(button.Location.X + extraWidth, button.Location.Y);
                }
                grid.MasterTemplate.Columns["Deto"].IsVisible = true;
                grid.MasterTemplate.Columns["Deto"].HeaderText = hasV3 | hasV3a | hasV3b ? StringHelper.Format("{0} ({1})", Talvevex.CFSoftware.Strings.Deto, Talvevex.CFSoftware.Strings.Ohms) : Talvevex.CFSoftware.Strings.Deto;
                // The voltage column is hidden when the only deto family present is V3a, which has
                // no voltage reading.
                grid.MasterTemplate.Columns["Voltage"].IsVisible = hasV2 | hasV3 | hasV3b;
            }
        }

        /// <summary>
        /// Tooltips come from the string resources, so they follow the UI language.
        /// </summary>
        private void SetToolTips() {
            buttonVerify.ButtonElement.ToolTipText = Strings2.Verify_VerifiesToolString;
            checkBoxDepth.ButtonElement.ToolTipText = Strings2.Create_ShowsHidesDepths;
            buttonWellInfo.ButtonElement.ToolTipText = Strings2.Verify_OpensWellHeaderDialog;
            buttonDelta.ButtonElement.ToolTipText = Strings2.Verify_OpensDeltaDialog;
            buttonGunSheet.ButtonElement.ToolTipText = Strings2.Verify_OpensGunSheet;
        }

        /// <summary>
        /// Called after each child dialog is closed and disposed.
        /// </summary>
        private void CollectGarbage() {
            // This forces a full collection after a child dialog is disposed, and then waits for
            // finalizers to run.
            GC.Collect(3, GCCollectionMode.Forced);
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Restarts the 500 ms cycle from zero dots. The first tick then shows the bare text,
        /// followed by 1, 2 and 3 dots before it wraps.
        /// </summary>
        private void RestartTimer() {
            if (verifyTimer != null) {
                verifyTimer.Stop();
                dotCount = 0;
                verifyTimer.Start();
            }
        }

        private void verifyTimer_Tick(object sender, EventArgs e) {
            // The timer is stopped during the label update and restarted afterwards, so ticks do
            // not pile up.
            verifyTimer.Stop();
            // The label is drawn with the current count before the increment, so the counts shown
            // run 0, 1, 2, 3, 0.
            UpdateStatusLabel();
            dotCount++;
            // The dot count cycles from 0 to 3, so the verifying text grows by one dot every 500
            // ms and then starts over.
            dotCount %= 4;
            verifyTimer.Start();
        }

        /// <summary>
        /// Picks one of three looks: the verifying text with dots in black; the validated text in
        /// bold dark green; or the not-verified text in red.
        /// </summary>
        private void UpdateStatusLabel() {
            string text;
            if (isVerifying) {
                text = AppendDots(VerifyingText);
                labelStatus.ForeColor = Color.Black;
                // A new Font is built from the current family and size, so only the style changes
                // between states.
                labelStatus.Font = new Font(labelStatus.Font.FontFamily.Name, labelStatus.Font.Size, FontStyle.Regular);
            } else {
                text = IsToolStringVerified ? Strings2.StringValidated : Strings2.Verify_StringNotVerified;
                labelStatus.ForeColor = IsToolStringVerified ? Color.DarkGreen : Color.Red;
                FontStyle style = IsToolStringVerified ? FontStyle.Bold : FontStyle.Regular;
                labelStatus.Font = new Font(labelStatus.Font.FontFamily.Name, labelStatus.Font.Size, style);
            }
            labelStatus.Text = text;
        }

        /// <summary>
        /// For example, a dotCount of 2 turns VerifyingText into that text followed by "..".
        /// </summary>
        private string AppendDots(string text) {
            // The builder capacity is the label's minimum width. This only sizes the buffer and
            // does not limit the text.
            StringBuilder builder = new StringBuilder(text, labelStatus.MinSize.Width);
            for (int i = 0; i < dotCount; i++)
                builder.Append('.');
            return builder.ToString();
        }

        /// <summary>
        /// Value2 is cleared too because UpdateProgress sets it to 100 for the unknown display.
        /// </summary>
        private void ResetProgress() {
            progressBar.Value1 = 0;
            progressBar.Value2 = 0;
            progressBar.Text = "";
        }

        /// <summary>
        /// Numbers are left blank so the labels show their units until the first reading.
        /// maxCurrent is zeroed so a new run starts without a peak.
        /// </summary>
        private void ResetPowerLabels() {
            labelVoltage.Text = StringHelper.Format("  V");
            labelCurrent.Text = StringHelper.Format("  mA");
            labelMaxCurrent.Text = StringHelper.Format("{0}:   mA", Strings2.Common_Max);
            labelMaxCurrent.ForeColor = Color.Black;
            labelDelta.Text = StringHelper.Format("Delta:   mA");
            maxCurrent = 0;
        }

        /// <summary>
        /// Each reading updates its label on its own, so a callback can refresh the voltage while
        /// leaving the others as they were.
        /// </summary>
        private void UpdatePowerLabels(short voltage, short currentNow, short currentMax, short deltaCurrent) {
            try {
                // A negative reading means the value was not reported; the label keeps its
                // previous text.
                if (voltage >= 0)
                    labelVoltage.Text = StringHelper.Format("{0} V", voltage);
                if (currentNow >= 0)
                    labelCurrent.Text = StringHelper.Format("{0} mA", currentNow);
                if (deltaCurrent >= 0)
                    labelDelta.Text = StringHelper.Format("Delta: {0} mA", deltaCurrent);
                if (currentMax >= 0) {
                    // maxCurrent holds the last reported peak, and that value goes to the error
                    // dialog.
                    maxCurrent = currentMax;
                    // The peak turns red when it is above the wireline current limit set for this
                    // session.
                    labelMaxCurrent.ForeColor = currentMax > Program.ControlFire.WLSettings.CurrentLimit ? Color.Red : Color.Black;
                    labelMaxCurrent.Text = StringHelper.Format("Max: {0} mA", currentMax);
                }
                // Progress is refreshed on every reading, including the readings that do not move
                // switchIndex.
                UpdateProgress();
            } catch {
            }
        }

        private void UpdateProgress() {
            // Progress is the number found divided by the rows, times 100. For example, 3 of 8
            // gives 37. When more switches are found than there are rows, the percentage goes over
            // 100, so the bar switches to an unknown display instead of clipping.
            int percent = (int)((decimal)switchIndex / ActiveString.Count * 100m);
            // For example, 9 switches found against 8 rows gives 112, which selects the unknown
            // display.
            if (percent < 0 || percent > 100) {
                progressBar.Value1 = 0;
                progressBar.Value2 = 100;
                progressBar.Text = "% " + Strings2.Create_Unknown;
            } else {
                progressBar.Value1 = percent;
            }
        }

        /// <summary>
        /// Only the per-run result columns are cleared. Status and file Id keep the user's edits
        /// across runs.
        /// </summary>
        private void ClearResultCells() {
            foreach (GridViewRowInfo row in grid.Rows) {
                ClearCell(row, "ActualID");
                ClearCell(row, "DeltaCurrent");
                ClearCell(row, "Deto");
                ClearCell(row, "Voltage");
            }
        }

        private void ClearCell(GridViewRowInfo row, string columnName) {
            row.Cells[columnName].Value = "";
            row.Cells[columnName].Style.ForeColor = Color.Black;
        }
        #endregion

        #region Menu events
        /// <summary>
        /// Marks the current row as skipped with a timestamp, which makes the string need a save
        /// and clears its verified state.
        /// </summary>
        private void menuItemSkip_Click(object sender, EventArgs e) {
            try {
                // The thread culture is switched to invariant, so the short date in the status
                // text does not depend on the machine's locale. The switch stays in effect for the
                // UI thread after this handler returns.
                Thread.CurrentThread.CurrentCulture = StringHelper.InvariantCulture;
                string date = DateTime.Now.ToShortDateString();
                string time = DateTime.Now.ToString("HH:mm:ss", StringHelper.InvariantCulture);
                // With no current row, the exception is swallowed and nothing changes.
                int rowIndex = grid.CurrentRow.Index;
                string status = "Skipped:" + date + " - " + time;
                grid.Rows[rowIndex].Cells["Status"].Value = status;
                IsSaveNeeded = true;
                IsToolStringVerified = false;
                Logger.WriteOperator("Verify String > Menu > Skip > " + ActiveString[rowIndex].ToString() + ": New status = " + status);
            } catch {
            }
        }

        /// <summary>
        /// Copies the id read from the wire into the file Id cell of the current row. An empty wire
        /// id changes nothing.
        /// </summary>
        private void menuItemUpdate_Click(object sender, EventArgs e) {
            try {
                int rowIndex = grid.CurrentRow.Index;
                GridViewCellInfo actualIdCell = grid.Rows[rowIndex].Cells["ActualId"];
                string actualId = (string)actualIdCell.Value;
                if (!string.IsNullOrEmpty(actualId)) {
                    grid.Rows[rowIndex].Cells["Id"].Value = actualId;
                    IsSaveNeeded = true;
                    IsToolStringVerified = false;
                    Logger.WriteOperator("Verify String > Menu > Update > " + ActiveString[rowIndex].ToString() + ": New file Id = " + actualId);
                }
            } catch {
            }
        }

        /// <summary>
        /// Clears the status of the current row only. The row's id is left as it was.
        /// </summary>
        private void menuItemClear_Click(object sender, EventArgs e) {
            try {
                int rowIndex = grid.CurrentRow.Index;
                grid.Rows[rowIndex].Cells["Status"].Value = "";
                IsSaveNeeded = true;
                IsToolStringVerified = false;
                Logger.WriteOperator("Verify String > Menu > Clear status > " + ActiveString[rowIndex].ToString() + ": Status was cleared");
            } catch {
            }
        }

        /// <summary>
        /// Clears every row's status and marks the string for saving, even when no row had a
        /// status.
        /// </summary>
        private void menuItemClearAll_Click(object sender, EventArgs e) {
            try {
                foreach (GridViewRowInfo row in grid.Rows)
                    row.Cells["Status"].Value = "";
                IsSaveNeeded = true;
                IsToolStringVerified = false;
                Logger.WriteOperator("Verify String > Menu > Clear all status fields");
            } catch {
            }
        }

        /// <summary>
        /// Enables each menu item for the current row before the menu opens. An exception, such as
        /// one caused by having no current row, leaves the items as they were.
        /// </summary>
        private void gridContextMenuStrip_Opening(object sender, CancelEventArgs e) {
            try {
                string actualId = (string)grid.CurrentRow.Cells["ActualId"].Value;
                string fileId = (string)grid.CurrentRow.Cells["Id"].Value;
                // Update is offered only when a wire id exists and differs from the file id.
                menuItemUpdate.Enabled = !string.IsNullOrEmpty(actualId) && actualId != fileId;
                menuItemSkip.Enabled = true;
                bool isStatusEmpty = string.IsNullOrEmpty((string)grid.CurrentRow.Cells["Status"].Value);
                menuItemClear.Enabled = !isStatusEmpty;
                int statusCount = 0;
                foreach (GridViewRowInfo row in grid.Rows) {
                    if (!string.IsNullOrEmpty((string)row.Cells["Status"].Value))
                        statusCount++;
                }
                // Clear all is enabled when some row other than the current one has a status.
                // Clear already covers the case where the current row is the only one with a
                // status.
                menuItemClearAll.Enabled = statusCount > 1 || statusCount > 0 && isStatusEmpty;
            } catch {
            }
        }
        #endregion

        #region Grid events
        /// <summary>
        /// Attached only after FillDepthCells has run in Load. It converts an edited depth back to
        /// inches and refreshes the stop depth shown.
        /// </summary>
        private void grid_CellValueChanged(object sender, GridViewCellEventArgs e) {
            try {
                GridDataCellElement cell = sender as GridDataCellElement;
                // Only shot depth and CCL/GR offset are editable. The shown value is in the user's
                // units and is stored back in inches.
                if (cell != null && (cell.ColumnInfo.Name == "ShotDepthShown" || cell.ColumnInfo.Name == "CclGrOffsetShown")) {
                    // The edited value is parsed with the invariant culture, so the decimal
                    // separator does not depend on the machine's locale.
                    float shownValue = Convert.ToSingle(cell.Value, StringHelper.InvariantCulture);
                    float inches = SettingsFile.ConvertUnitToInches(shownValue);
                    switch (cell.ColumnInfo.Name) {
                        case "ShotDepthShown":
                            // The hidden inches column carries the value the tool string stores
                            // and saves.
                            cell.RowInfo.Cells["ShotDepth"].Value = Convert.ToDecimal(inches, StringHelper.InvariantCulture);
                            break;
                        case "CclGrOffsetShown":
                            cell.RowInfo.Cells["CclGrOffset"].Value = Convert.ToDecimal(inches, StringHelper.InvariantCulture);
                            break;
                    }
                    // The tool name decides whether the row has depths. The same check is used in
                    // FillDepthCells.
                    string toolName = (string)cell.RowInfo.Cells["Name"].Value;
                    // Stop depth is read from its inches field and redisplayed. This assumes
                    // something else has changed it after the shot-depth edit.
                    if (Talvevex.Communication.ToolString.IsDepthApplicable(toolName)) {
                        float stopDepth = Convert.ToSingle(cell.RowInfo.Cells["StopDepth"].Value, StringHelper.InvariantCulture);
                        float stopDepthShown = SettingsFile.ConvertInchesToUnit(stopDepth);
                        cell.RowInfo.Cells["StopDepthShown"].Value = Convert.ToDecimal(stopDepthShown, StringHelper.InvariantCulture);
                    }
                    // Any handled depth edit makes the string need a save, even one that re-enters
                    // the same number.
                    IsSaveNeeded = true;
                }
            } catch {
            }
        }

        private void grid_Pasting(object sender, GridViewClipboardEventArgs e) {
            // Pasting is cancelled so that clipboard data cannot overwrite the bound tool fields.
            e.Cancel = true;
        }

        /// <summary>
        /// Opens the editor on the first click. Read-only columns still refuse the edit.
        /// </summary>
        private void grid_CellClick(object sender, GridViewCellEventArgs e) {
            grid.BeginEdit();
        }
        #endregion

        #region Protected members
        /// <summary>
        /// Detaches the handlers wired in InitializeComponent and Load before the components are
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                //Stop timer
                verifyTimer.Stop();

                //Remove event handlers
                verifyTimer.Tick -= new EventHandler(verifyTimer_Tick);
                // This handler was attached in Load rather than in InitializeComponent.
                grid.CellValueChanged -= new GridViewCellEventHandler(grid_CellValueChanged);
                gridContextMenuStrip.Opening -= new CancelEventHandler(gridContextMenuStrip_Opening);
                menuItemSkip.Click -= new EventHandler(menuItemSkip_Click);
                menuItemUpdate.Click -= new EventHandler(menuItemUpdate_Click);
                menuItemClear.Click -= new EventHandler(menuItemClear_Click);
                buttonUse.Click -= new EventHandler(buttonUse_Click);
                menuItemClearAll.Click -= new EventHandler(menuItemClearAll_Click);
                buttonVerify.Click -= new EventHandler(buttonVerify_Click);
                checkBoxDepth.ToggleStateChanged -= new StateChangedEventHandler(checkBoxDepth_ToggleStateChanged);

                //Dispose container
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Root
        /// <summary>
        /// Builds the status bar, the context menu, the buttons and the grid. The grid has sixteen
        /// columns, and the code looks them up by these names; the hidden inches columns are bound
        /// to the ToolString fields through bindingSource. It also sets the 500 ms dot timer and
        /// wires the form's Load, Shown and FormClosing handlers. The depth, deto and voltage
        /// columns start hidden and are shown at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GunControl.VerifyToolStringForm));
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn1 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn2 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn3 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn4 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn5 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn6 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn9 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn7 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.statusBar = new Telerik.WinControls.UI.RadStatusStrip();
            this.labelStatus = new Telerik.WinControls.UI.RadLabelElement();
            this.progressBar = new Telerik.WinControls.UI.RadProgressBarElement();
            this.labelVoltage = new Telerik.WinControls.UI.RadLabelElement();
            this.separator1 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.labelCurrent = new Telerik.WinControls.UI.RadLabelElement();
            this.separator2 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.labelMaxCurrent = new Telerik.WinControls.UI.RadLabelElement();
            this.separator3 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.labelDelta = new Telerik.WinControls.UI.RadLabelElement();
            this.gridContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemSkip = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonUse = new Telerik.WinControls.UI.RadButton();
            this.buttonVerify = new Telerik.WinControls.UI.RadButton();
            this.labelRIHValue = new Telerik.WinControls.UI.RadLabel();
            this.labelNameValue = new Telerik.WinControls.UI.RadLabel();
            this.labelRIH = new Telerik.WinControls.UI.RadLabel();
            this.labelName = new Telerik.WinControls.UI.RadLabel();
            this.checkBoxDepth = new Telerik.WinControls.UI.RadCheckBox();
            this.grid = new Telerik.WinControls.UI.RadGridView();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.buttonWellInfo = new Telerik.WinControls.UI.RadButton();
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.verifyTimer = new System.Windows.Forms.Timer(this.components);
            this.buttonDelta = new Telerik.WinControls.UI.RadButton();
            this.textBoxNote = new System.Windows.Forms.RichTextBox();
            this.pictureBoxPlug = new System.Windows.Forms.PictureBox();
            this.buttonGunSheet = new Telerik.WinControls.UI.RadButton();
            this.buttonDetoSummary = new Telerik.WinControls.UI.RadButton();
            this.labelWLSettings = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
            this.gridContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonUse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonVerify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIHValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelNameValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonWellInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDelta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPlug)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGunSheet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDetoSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.labelStatus,
            this.progressBar,
            this.labelVoltage,
            this.separator1,
            this.labelCurrent,
            this.separator2,
            this.labelMaxCurrent,
            this.separator3,
            this.labelDelta});
            this.statusBar.Name = "statusBar";
            // 
            // 
            // 
            this.statusBar.RootElement.MaxSize = new System.Drawing.Size(0, 26);
            this.statusBar.RootElement.MinSize = new System.Drawing.Size(577, 26);
            this.statusBar.TabStop = false;
            this.statusBar.ThemeName = "Office2010Blue";
            // 
            // labelStatus
            // 
            this.labelStatus.AccessibleDescription = "lblVerifyStatus";
            this.labelStatus.AccessibleName = "lblVerifyStatus";
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.AutoSize = false;
            this.labelStatus.Bounds = new System.Drawing.Rectangle(0, 1, 180, 21);
            this.labelStatus.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.MaxSize = new System.Drawing.Size(180, 26);
            this.labelStatus.MinSize = new System.Drawing.Size(180, 26);
            this.labelStatus.Name = "labelStatus";
            this.statusBar.SetSpring(this.labelStatus, false);
            this.labelStatus.StretchHorizontally = true;
            this.labelStatus.TextWrap = true;
            // 
            // progressBar
            // 
            this.progressBar.AccessibleDescription = "progressBar";
            this.progressBar.AccessibleName = "progressBar";
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.AutoSize = false;
            this.progressBar.Bounds = new System.Drawing.Rectangle(0, 0, 100, 26);
            this.progressBar.MaxSize = new System.Drawing.Size(80, 26);
            this.progressBar.MinSize = new System.Drawing.Size(80, 26);
            this.progressBar.Name = "progressBar";
            this.progressBar.SeparatorColor1 = System.Drawing.Color.White;
            this.progressBar.SeparatorColor2 = System.Drawing.Color.White;
            this.progressBar.SeparatorColor3 = System.Drawing.Color.White;
            this.progressBar.SeparatorColor4 = System.Drawing.Color.White;
            this.progressBar.SeparatorGradientAngle = 0;
            this.progressBar.SeparatorGradientPercentage1 = 0.4F;
            this.progressBar.SeparatorGradientPercentage2 = 0.6F;
            this.progressBar.SeparatorNumberOfColors = 2;
            this.progressBar.ShowHorizontalLine = false;
            this.progressBar.ShowProgressIndicators = true;
            this.statusBar.SetSpring(this.progressBar, false);
            this.progressBar.StepWidth = 14;
            this.progressBar.SweepAngle = 90;
            this.progressBar.Value1 = 0;
            // 
            // labelVoltage
            // 
            resources.ApplyResources(this.labelVoltage, "labelVoltage");
            this.labelVoltage.AutoSize = true;
            this.labelVoltage.MaxSize = new System.Drawing.Size(70, 26);
            this.labelVoltage.MinSize = new System.Drawing.Size(70, 26);
            this.labelVoltage.Name = "labelVoltage";
            this.statusBar.SetSpring(this.labelVoltage, false);
            this.labelVoltage.TextWrap = true;
            // 
            // separator1
            // 
            this.separator1.AccessibleDescription = "separator1";
            this.separator1.AccessibleName = "separator1";
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.statusBar.SetSpring(this.separator1, false);
            this.separator1.VisibleInOverflowMenu = false;
            // 
            // labelCurrent
            // 
            resources.ApplyResources(this.labelCurrent, "labelCurrent");
            this.labelCurrent.MaxSize = new System.Drawing.Size(70, 26);
            this.labelCurrent.MinSize = new System.Drawing.Size(70, 26);
            this.labelCurrent.Name = "labelCurrent";
            this.statusBar.SetSpring(this.labelCurrent, false);
            this.labelCurrent.TextWrap = true;
            // 
            // separator2
            // 
            this.separator2.AccessibleDescription = "commandBarSeparator2";
            this.separator2.AccessibleName = "commandBarSeparator2";
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            this.statusBar.SetSpring(this.separator2, false);
            this.separator2.VisibleInOverflowMenu = false;
            // 
            // labelMaxCurrent
            // 
            this.labelMaxCurrent.AccessibleDescription = "Max Current";
            this.labelMaxCurrent.AccessibleName = "Max Current";
            resources.ApplyResources(this.labelMaxCurrent, "labelMaxCurrent");
            this.labelMaxCurrent.MaxSize = new System.Drawing.Size(100, 26);
            this.labelMaxCurrent.MinSize = new System.Drawing.Size(100, 26);
            this.labelMaxCurrent.Name = "labelMaxCurrent";
            this.statusBar.SetSpring(this.labelMaxCurrent, false);
            this.labelMaxCurrent.TextWrap = true;
            // 
            // separator3
            // 
            this.separator3.AccessibleDescription = "separator3";
            this.separator3.AccessibleName = "separator3";
            resources.ApplyResources(this.separator3, "separator3");
            this.separator3.Name = "separator3";
            this.statusBar.SetSpring(this.separator3, false);
            this.separator3.VisibleInOverflowMenu = false;
            // 
            // labelDelta
            // 
            this.labelDelta.AccessibleDescription = "Delta Current";
            this.labelDelta.AccessibleName = "Delta Current";
            resources.ApplyResources(this.labelDelta, "labelDelta");
            this.labelDelta.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDelta.MaxSize = new System.Drawing.Size(100, 26);
            this.labelDelta.MinSize = new System.Drawing.Size(100, 26);
            this.labelDelta.Name = "labelDelta";
            this.statusBar.SetSpring(this.labelDelta, false);
            this.labelDelta.TextWrap = true;
            // 
            // gridContextMenuStrip
            // 
            resources.ApplyResources(this.gridContextMenuStrip, "contextMenu");
            this.gridContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSkip,
            this.menuItemUpdate,
            this.menuItemClear,
            this.menuItemClearAll});
            this.gridContextMenuStrip.Name = "gridContextMenuStrip";
            this.gridContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.gridContextMenuStrip_Opening);
            // 
            // menuItemSkip
            // 
            resources.ApplyResources(this.menuItemSkip, "menuItemSkip");
            this.menuItemSkip.Name = "menuItemSkip";
            this.menuItemSkip.Click += new System.EventHandler(this.menuItemSkip_Click);
            // 
            // menuItemUpdate
            // 
            resources.ApplyResources(this.menuItemUpdate, "menuItemUpdate");
            this.menuItemUpdate.Name = "menuItemUpdate";
            this.menuItemUpdate.Click += new System.EventHandler(this.menuItemUpdate_Click);
            // 
            // menuItemClear
            // 
            resources.ApplyResources(this.menuItemClear, "menuItemClear");
            this.menuItemClear.Name = "menuItemClear";
            this.menuItemClear.Click += new System.EventHandler(this.menuItemClear_Click);
            // 
            // menuItemClearAll
            // 
            resources.ApplyResources(this.menuItemClearAll, "menuItemClearAll");
            this.menuItemClearAll.Name = "menuItemClearAll";
            this.menuItemClearAll.Click += new System.EventHandler(this.menuItemClearAll_Click);
            // 
            // buttonUse
            // 
            resources.ApplyResources(this.buttonUse, "buttonUse");
            this.buttonUse.Name = "buttonUse";
            this.buttonUse.ThemeName = "Office2010Blue";
            this.buttonUse.Click += new System.EventHandler(this.buttonUse_Click);
            // 
            // buttonVerify
            // 
            resources.ApplyResources(this.buttonVerify, "buttonVerify");
            this.buttonVerify.Name = "buttonVerify";
            this.buttonVerify.ThemeName = "Office2010Blue";
            this.buttonVerify.Click += new System.EventHandler(this.buttonVerify_Click);
            // 
            // labelRIHValue
            // 
            resources.ApplyResources(this.labelRIHValue, "labelRIHValue");
            this.labelRIHValue.Name = "labelRIHValue";
            this.labelRIHValue.RootElement.MaxSize = new System.Drawing.Size(40, 0);
            this.labelRIHValue.ThemeName = "Office2010Blue";
            // 
            // labelNameValue
            // 
            resources.ApplyResources(this.labelNameValue, "labelNameValue");
            this.labelNameValue.Name = "labelNameValue";
            this.labelNameValue.RootElement.MaxSize = new System.Drawing.Size(255, 0);
            this.labelNameValue.ThemeName = "Office2010Blue";
            // 
            // labelRIH
            // 
            resources.ApplyResources(this.labelRIH, "labelRIH");
            this.labelRIH.Name = "labelRIH";
            this.labelRIH.ThemeName = "Office2010Blue";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            this.labelName.ThemeName = "Office2010Blue";
            // 
            // checkBoxDepth
            // 
            resources.ApplyResources(this.checkBoxDepth, "checkBoxDepth");
            this.checkBoxDepth.Name = "checkBoxDepth";
            this.checkBoxDepth.ThemeName = "Office2010Blue";
            this.checkBoxDepth.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxDepth_ToggleStateChanged);
            // 
            // grid
            // 
            resources.ApplyResources(this.grid, "grid");
            this.grid.BackColor = System.Drawing.SystemColors.Control;
            this.grid.ContextMenuStrip = this.gridContextMenuStrip;
            this.grid.Cursor = System.Windows.Forms.Cursors.Default;
            this.grid.ForeColor = System.Drawing.Color.Black;
            this.grid.MasterTemplate.AllowAddNewRow = false;
            this.grid.MasterTemplate.AllowCellContextMenu = false;
            this.grid.MasterTemplate.AllowColumnChooser = false;
            this.grid.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grid.MasterTemplate.AllowColumnReorder = false;
            this.grid.MasterTemplate.AllowDeleteRow = false;
            this.grid.MasterTemplate.AllowDragToGroup = false;
            this.grid.MasterTemplate.AutoGenerateColumns = false;
            this.grid.MasterTemplate.Caption = resources.GetString("grid.MasterTemplate.Caption");
            gridViewTextBoxColumn1.AllowGroup = false;
            gridViewTextBoxColumn1.AllowSort = false;
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn1, "gridViewTextBoxColumn1");
            gridViewTextBoxColumn1.FieldName = "Position";
            gridViewTextBoxColumn1.IsAutoGenerated = true;
            gridViewTextBoxColumn1.MaxWidth = 70;
            gridViewTextBoxColumn1.MinWidth = 70;
            gridViewTextBoxColumn1.Name = "Position";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn1.VisibleInColumnChooser = false;
            gridViewTextBoxColumn1.Width = 70;
            gridViewTextBoxColumn2.AllowGroup = false;
            gridViewTextBoxColumn2.AllowSort = false;
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn2, "gridViewTextBoxColumn2");
            gridViewTextBoxColumn2.FieldName = "Name";
            gridViewTextBoxColumn2.IsAutoGenerated = true;
            gridViewTextBoxColumn2.MinWidth = 140;
            gridViewTextBoxColumn2.Name = "Name";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn2.VisibleInColumnChooser = false;
            gridViewTextBoxColumn2.Width = 140;
            gridViewTextBoxColumn3.AllowGroup = false;
            gridViewTextBoxColumn3.AllowSort = false;
            gridViewTextBoxColumn3.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn3, "gridViewTextBoxColumn3");
            gridViewTextBoxColumn3.FieldName = "Id";
            gridViewTextBoxColumn3.IsAutoGenerated = true;
            gridViewTextBoxColumn3.MaxWidth = 70;
            gridViewTextBoxColumn3.MinWidth = 70;
            gridViewTextBoxColumn3.Name = "Id";
            gridViewTextBoxColumn3.ReadOnly = true;
            gridViewTextBoxColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn3.VisibleInColumnChooser = false;
            gridViewTextBoxColumn3.Width = 70;
            gridViewTextBoxColumn4.AllowGroup = false;
            gridViewTextBoxColumn4.AllowSort = false;
            gridViewTextBoxColumn4.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn4, "gridViewTextBoxColumn4");
            gridViewTextBoxColumn4.FieldName = "Revision";
            gridViewTextBoxColumn4.IsAutoGenerated = true;
            gridViewTextBoxColumn4.IsVisible = false;
            gridViewTextBoxColumn4.Name = "Revision";
            gridViewTextBoxColumn4.ReadOnly = true;
            gridViewTextBoxColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn4.VisibleInColumnChooser = false;
            gridViewTextBoxColumn5.AllowGroup = false;
            gridViewTextBoxColumn5.AllowSort = false;
            gridViewTextBoxColumn5.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn5, "gridViewTextBoxColumn5");
            gridViewTextBoxColumn5.FieldName = "Status";
            gridViewTextBoxColumn5.IsAutoGenerated = true;
            gridViewTextBoxColumn5.MaxWidth = 200;
            gridViewTextBoxColumn5.MinWidth = 200;
            gridViewTextBoxColumn5.Name = "Status";
            gridViewTextBoxColumn5.ReadOnly = true;
            gridViewTextBoxColumn5.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn5.VisibleInColumnChooser = false;
            gridViewTextBoxColumn5.Width = 200;
            gridViewTextBoxColumn6.AllowGroup = false;
            gridViewTextBoxColumn6.AllowSort = false;
            gridViewTextBoxColumn6.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn6, "gridViewTextBoxColumn6");
            gridViewTextBoxColumn6.FieldName = "ActualID";
            gridViewTextBoxColumn6.MaxWidth = 70;
            gridViewTextBoxColumn6.MinWidth = 70;
            gridViewTextBoxColumn6.Name = "ActualID";
            gridViewTextBoxColumn6.ReadOnly = true;
            gridViewTextBoxColumn6.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn6.VisibleInColumnChooser = false;
            gridViewTextBoxColumn6.Width = 70;
            gridViewTextBoxColumn7.AllowGroup = false;
            gridViewTextBoxColumn7.AllowSort = false;
            gridViewTextBoxColumn7.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn7, "gridViewTextBoxColumn7");
            gridViewTextBoxColumn7.FieldName = "DeltaCurrent";
            gridViewTextBoxColumn7.MaxWidth = 75;
            gridViewTextBoxColumn7.MinWidth = 75;
            gridViewTextBoxColumn7.Name = "DeltaCurrent";
            gridViewTextBoxColumn7.ReadOnly = true;
            gridViewTextBoxColumn7.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn7.VisibleInColumnChooser = false;
            gridViewTextBoxColumn7.Width = 75;
            gridViewDecimalColumn1.AllowGroup = false;
            gridViewDecimalColumn1.AllowSort = false;
            gridViewDecimalColumn1.DataType = typeof(float);
            gridViewDecimalColumn1.DecimalPlaces = 1;
            gridViewDecimalColumn1.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn1, "gridViewDecimalColumn1");
            gridViewDecimalColumn1.FieldName = "ShotDepth";
            gridViewDecimalColumn1.IsAutoGenerated = true;
            gridViewDecimalColumn1.IsVisible = false;
            gridViewDecimalColumn1.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn1.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn1.MinWidth = 80;
            gridViewDecimalColumn1.Name = "ShotDepth";
            gridViewDecimalColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn1.VisibleInColumnChooser = false;
            gridViewDecimalColumn1.Width = 80;
            gridViewDecimalColumn2.AllowGroup = false;
            gridViewDecimalColumn2.AllowSort = false;
            gridViewDecimalColumn2.DataType = typeof(float);
            gridViewDecimalColumn2.DecimalPlaces = 1;
            gridViewDecimalColumn2.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn2, "gridViewDecimalColumn2");
            gridViewDecimalColumn2.FieldName = "CclGrOffset";
            gridViewDecimalColumn2.IsAutoGenerated = true;
            gridViewDecimalColumn2.IsVisible = false;
            gridViewDecimalColumn2.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn2.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn2.MinWidth = 100;
            gridViewDecimalColumn2.Name = "CclGrOffset";
            gridViewDecimalColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn2.VisibleInColumnChooser = false;
            gridViewDecimalColumn2.Width = 100;
            gridViewDecimalColumn3.AllowGroup = false;
            gridViewDecimalColumn3.AllowSort = false;
            gridViewDecimalColumn3.DataType = typeof(float);
            gridViewDecimalColumn3.DecimalPlaces = 1;
            gridViewDecimalColumn3.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn3, "gridViewDecimalColumn3");
            gridViewDecimalColumn3.FieldName = "StopDepth";
            gridViewDecimalColumn3.IsAutoGenerated = true;
            gridViewDecimalColumn3.IsVisible = false;
            gridViewDecimalColumn3.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn3.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn3.MinWidth = 80;
            gridViewDecimalColumn3.Name = "StopDepth";
            gridViewDecimalColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn3.VisibleInColumnChooser = false;
            gridViewDecimalColumn3.Width = 80;
            gridViewDecimalColumn4.AllowGroup = false;
            gridViewDecimalColumn4.AllowSort = false;
            gridViewDecimalColumn4.DecimalPlaces = 1;
            gridViewDecimalColumn4.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn4, "gridViewDecimalColumn4");
            gridViewDecimalColumn4.FieldName = "ShotDepthShown";
            gridViewDecimalColumn4.IsVisible = false;
            gridViewDecimalColumn4.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn4.MaxWidth = 80;
            gridViewDecimalColumn4.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn4.MinWidth = 80;
            gridViewDecimalColumn4.Name = "ShotDepthShown";
            gridViewDecimalColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn4.VisibleInColumnChooser = false;
            gridViewDecimalColumn4.Width = 80;
            gridViewDecimalColumn5.AllowGroup = false;
            gridViewDecimalColumn5.AllowSort = false;
            gridViewDecimalColumn5.DecimalPlaces = 1;
            gridViewDecimalColumn5.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn5, "gridViewDecimalColumn5");
            gridViewDecimalColumn5.FieldName = "CclGrOffsetShown";
            gridViewDecimalColumn5.IsVisible = false;
            gridViewDecimalColumn5.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn5.MaxWidth = 120;
            gridViewDecimalColumn5.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn5.MinWidth = 120;
            gridViewDecimalColumn5.Name = "CclGrOffsetShown";
            gridViewDecimalColumn5.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn5.VisibleInColumnChooser = false;
            gridViewDecimalColumn5.Width = 120;
            gridViewDecimalColumn6.AllowGroup = false;
            gridViewDecimalColumn6.AllowSort = false;
            gridViewDecimalColumn6.DecimalPlaces = 1;
            gridViewDecimalColumn6.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn6, "gridViewDecimalColumn6");
            gridViewDecimalColumn6.FieldName = "StopDepthShown";
            gridViewDecimalColumn6.IsVisible = false;
            gridViewDecimalColumn6.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            gridViewDecimalColumn6.MaxWidth = 80;
            gridViewDecimalColumn6.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            gridViewDecimalColumn6.MinWidth = 80;
            gridViewDecimalColumn6.Name = "StopDepthShown";
            gridViewDecimalColumn6.ReadOnly = true;
            gridViewDecimalColumn6.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn6.VisibleInColumnChooser = false;
            gridViewDecimalColumn6.Width = 80;
            gridViewTextBoxColumn8.AllowGroup = false;
            gridViewTextBoxColumn8.AllowSort = false;
            gridViewTextBoxColumn8.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn8, "gridViewTextBoxColumn8");
            gridViewTextBoxColumn8.FieldName = "Deto";
            gridViewTextBoxColumn8.IsVisible = false;
            gridViewTextBoxColumn8.MaxWidth = 100;
            gridViewTextBoxColumn8.MinWidth = 100;
            gridViewTextBoxColumn8.Name = "Deto";
            gridViewTextBoxColumn8.ReadOnly = true;
            gridViewTextBoxColumn8.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn8.VisibleInColumnChooser = false;
            gridViewTextBoxColumn8.Width = 100;
            gridViewTextBoxColumn9.AllowGroup = false;
            gridViewTextBoxColumn9.AllowSort = false;
            gridViewTextBoxColumn9.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewTextBoxColumn9, "gridViewTextBoxColumn9");
            gridViewTextBoxColumn9.FieldName = "Voltage";
            gridViewTextBoxColumn9.IsVisible = false;
            gridViewTextBoxColumn9.MinWidth = 85;
            gridViewTextBoxColumn9.Name = "Voltage";
            gridViewTextBoxColumn9.ReadOnly = true;
            gridViewTextBoxColumn9.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn9.VisibleInColumnChooser = false;
            gridViewTextBoxColumn9.Width = 85;
            gridViewDecimalColumn7.AllowGroup = false;
            gridViewDecimalColumn7.AllowSort = false;
            gridViewDecimalColumn7.DataType = typeof(int);
            gridViewDecimalColumn7.EnableExpressionEditor = false;
            resources.ApplyResources(gridViewDecimalColumn7, "gridViewDecimalColumn7");
            gridViewDecimalColumn7.FieldName = "FiringDurationSec";
            gridViewDecimalColumn7.MinWidth = 130;
            gridViewDecimalColumn7.Name = "FiringDurationSec";
            gridViewDecimalColumn7.ReadOnly = true;
            gridViewDecimalColumn7.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewDecimalColumn7.VisibleInColumnChooser = false;
            gridViewDecimalColumn7.Width = 130;
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn3);
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn4);
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn5);
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn6);
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn7);
            this.grid.MasterTemplate.Columns.Add(gridViewDecimalColumn1);
            this.grid.MasterTemplate.Columns.Add(gridViewDecimalColumn2);
            this.grid.MasterTemplate.Columns.Add(gridViewDecimalColumn3);
            this.grid.MasterTemplate.Columns.Add(gridViewDecimalColumn4);
            this.grid.MasterTemplate.Columns.Add(gridViewDecimalColumn5);
            this.grid.MasterTemplate.Columns.Add(gridViewDecimalColumn6);
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn8);
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn9);
            this.grid.MasterTemplate.Columns.Add(gridViewDecimalColumn7);
            this.grid.MasterTemplate.DataSource = this.bindingSource;
            this.grid.MasterTemplate.EnableGrouping = false;
            this.grid.MasterTemplate.EnableSorting = false;
            this.grid.MasterTemplate.ShowRowHeaderColumn = false;
            this.grid.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.grid.Name = "grid";
            this.grid.ShowGroupPanel = false;
            this.grid.ThemeName = "Office2010Blue";
            this.grid.CellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(grid_CellClick);
            this.grid.Pasting += new Telerik.WinControls.UI.GridViewClipboardEventHandler(grid_Pasting);
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Talvevex.Communication.ToolString);
            // 
            // buttonWellInfo
            // 
            resources.ApplyResources(this.buttonWellInfo, "buttonWellInfo");
            this.buttonWellInfo.Name = "buttonWellInfo";
            this.buttonWellInfo.ThemeName = "Office2010Blue";
            this.buttonWellInfo.Click += new System.EventHandler(this.buttonWellInfo_Click);
            // 
            // verifyTimer
            // 
            this.verifyTimer.Interval = 500;
            this.verifyTimer.Tick += new System.EventHandler(this.verifyTimer_Tick);
            // 
            // buttonDelta
            // 
            resources.ApplyResources(this.buttonDelta, "buttonDelta");
            this.buttonDelta.Name = "buttonDelta";
            this.buttonDelta.ThemeName = "Office2010Blue";
            this.buttonDelta.Click += new System.EventHandler(this.buttonDelta_Click);
            // 
            // textBoxNote
            // 
            resources.ApplyResources(this.textBoxNote, "textBoxNote");
            this.textBoxNote.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxNote.Name = "textBoxNote";
            this.textBoxNote.ReadOnly = true;
            this.textBoxNote.TabStop = false;
            // 
            // pictureBoxPlug
            // 
            resources.ApplyResources(this.pictureBoxPlug, "pictureBoxPlug");
            this.pictureBoxPlug.Name = "pictureBoxPlug";
            this.pictureBoxPlug.TabStop = false;
            // 
            // buttonGunSheet
            // 
            resources.ApplyResources(this.buttonGunSheet, "buttonGunSheet");
            this.buttonGunSheet.Name = "buttonGunSheet";
            this.buttonGunSheet.ThemeName = "Office2010Blue";
            this.buttonGunSheet.Click += new System.EventHandler(this.buttonGunSheet_Click);
            // 
            // buttonDetoSummary
            // 
            resources.ApplyResources(this.buttonDetoSummary, "buttonDetoSummary");
            this.buttonDetoSummary.ForeColor = System.Drawing.Color.Red;
            this.buttonDetoSummary.Name = "buttonDetoSummary";
            this.buttonDetoSummary.ThemeName = "Office2010Blue";
            this.buttonDetoSummary.Click += new System.EventHandler(this.buttonDetoSummary_Click);
            // 
            // labelWLSettings
            // 
            resources.ApplyResources(this.labelWLSettings, "labelWLSettings");
            this.labelWLSettings.ForeColor = System.Drawing.Color.Red;
            this.labelWLSettings.Name = "labelWLSettings";
            // 
            // FormVerifyToolString
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.labelWLSettings);
            this.Controls.Add(this.buttonDetoSummary);
            this.Controls.Add(this.buttonGunSheet);
            this.Controls.Add(this.textBoxNote);
            this.Controls.Add(this.buttonDelta);
            this.Controls.Add(this.buttonWellInfo);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.checkBoxDepth);
            this.Controls.Add(this.labelRIHValue);
            this.Controls.Add(this.labelNameValue);
            this.Controls.Add(this.pictureBoxPlug);
            this.Controls.Add(this.labelRIH);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.buttonUse);
            this.Controls.Add(this.buttonVerify);
            this.Controls.Add(this.statusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormVerifyToolString";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VerifyToolStringForm_FormClosing);
            this.Load += new System.EventHandler(this.VerifyToolStringForm_Load);
            this.Shown += new System.EventHandler(this.VerifyToolStringForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
            this.gridContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonUse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonVerify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIHValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelNameValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonWellInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDelta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPlug)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGunSheet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDetoSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
