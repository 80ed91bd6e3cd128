/*
 * Runs the gun-control dialog for the active tool string: it starts a switch check through
 * Program.ControlFire.GunCheck, receives progress through callbacks such as OnSequenceUpdate, and
 * shows readings, tool states and a trimmed operator log. Every form-state change goes through
 * CurrentFormState, which reapplies the layout, the status text and a repaint. The switch check
 * resets the shared counters, flags and error text before starting, and the callbacks then update
 * them on the UI thread. Loading sets up timers, the tool display and depth tracking. Closing may
 * be cancelled, and otherwise stops the timers, resets every tool node and raises Completed.
 */
using Talvevex.CFSoftware;
using Talvevex.Communication;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.Themes;

namespace GunControl
{
    public partial class GunControlForm : RadForm
    {
        private const short RetryLimit = 10;
        /// <summary>
        /// TrimLog keeps this many of the most recent log lines, below one header line.
        /// </summary>
        private const int LogTrimLines = 300;
        private const int ArmTimeMs = 15000;
        private const int ShortDelayMs = 500;
        private const int LongInterval = 3000;
        private const int MaxReconOhms = 250;
        private const int ExtendedArmTimeMs = 300000;

        private short maxCurrent;
        private short currentNow;
        private short currentMax;
        private short armedVoltage;
        private int baseSwitchCount;
        private int firedIndex;
        /// <summary>
        /// Copied from ActiveString.AvailableTools when a switch check starts; OnSequenceUpdate
        /// reads it to tell whether a failed reading is just the end of the string.
        /// </summary>
        private int availableToolCount;
        private int activeSwitchCount;
        private int selectedIndex;
        private int armTimeLeftMs;
        private int pollDelay;
        /// <summary>
        /// Set by CheckStopDepth each time the depth display is started.
        /// </summary>
        private bool hasStopDepthTool;
        private bool isSwitchIdMismatch;
        /// <summary>
        /// Backing field for CurrentFormState; assign through the property so the screen follows
        /// the change.
        /// </summary>
        private FormState formState;
        private ToolStringControl toolStringControl;
        private Timer armTimer;
        private RadGroupBox logGroupBox;
        private RadTextBox logTextBox;
        private RadGroupBox gunControlGroupBox;
        private RadButton switchCheckButton;
        private RadGroupBox armGroupBox;
        private RadButton abortButton;
        private RadStatusStrip statusStrip;
        private RadLabelElement statusLabel;
        private CommandBarSeparator voltageSeparator;
        private RadProgressBarElement progressBar;
        private CommandBarSeparator currentSeparator;
        private RadLabelElement voltageLabel;
        private CommandBarSeparator currentMaxSeparator;
        private RadLabelElement currentLabel;
        private CommandBarSeparator maxSeparator;
        private RadLabelElement maxCurrentLabel;
        private CommandBarSeparator timeSeparator;
        private RadLabelElement timeLabel;
        private RoundButton enableButton;
        private RoundButton armButton;
        private LegendControl switchStatusDisplay;
        private Timer depthTimer;
        private RadLabel warriorDepthLabel;
        private TextBox warriorDepthTextBox;
        private Timer otfTimer;
        private RadLabelElement leftStatusLabel;
        private CommandBarSeparator leftSeparator;
        private RadLabelElement rightStatusLabel;
        private CommandBarSeparator rightSeparator;
        private Office2010BlueTheme officeTheme;
        private TextBox bottomSwitchTextBox;
        private RadLabel stopDepthLabel;
        private RadContextMenu contextMenu;
        private RadMenuItem skipSwitchMenuItem;
        private RadMenuItem attachNeckMenuItem;
        private RadToggleSwitch onTheFlyToggle;
        private RadLabel onTheFlyLabel;
        private TextBox stopDepthTextBox;
        private Timer recheckTimer;

        public event EventHandler<EventArgs> Completed;

        /// <summary>
        /// Starts true, is set back to true at each switch check, and is overwritten by every
        /// sequence update.
        /// </summary>
        private bool allPassed = true;
        private byte armedStateId = 0;
        /// <summary>
        /// Cleared at the start of each switch check; each reported error is appended after a
        /// space.
        /// </summary>
        private string errorLog = "";
        private string armedSwitchId = "";
        /// <summary>
        /// Restarted whenever the depth display starts, so its elapsed time counts from that
        /// moment.
        /// </summary>
        private Stopwatch depthStopwatch = new Stopwatch();
        /// <summary>
        /// Decides which settings the next switch check uses: Complete selects the extended second
        /// check, and anything else runs the normal one.
        /// </summary>
        private CheckPhase checkPhase = CheckPhase.Pending;
        private IContainer components = null;

        /// <summary>
        /// The handler is subscribed to Completed, which is raised when the form closes, including
        /// a close that hit an exception.
        /// </summary>
        public GunControlForm(EventHandler<EventArgs> completedHandler)
        {
            InitializeComponent();
            Completed += completedHandler;
        }

        /// <summary>
        /// Maps form states to the localized status text for each state; built once, when the class
        /// is first used.
        /// </summary>
        private static readonly Dictionary<FormState, string> stateMessages = new Dictionary<FormState, string>()
        {
            { FormState.Option0, Strings2.GunControl_OperationInProgress },
            { FormState.Option2, Strings2.GunControl_GunsNotChecked },
            { FormState.Option3, Strings2.GunControl_GunsChecked },
            { FormState.Option4, Strings2.GunControl_GunArmed },
            { FormState.Option5, Strings2.GunControl_PlugReadyToBeSet },
            { FormState.Option6, Strings2.GunControl_AbortingOperation },
            { FormState.Option7, Strings2.GunControl_FireEnabled },
            { FormState.Option9, Strings2.GunControl_ReleaseArmed },
            { FormState.Option10, Strings2.GunControl_AttachArmed },
            { FormState.Option11, Strings2.GunControl_ReleaseEnabled },
            { FormState.Option12, Strings2.GunControl_AttachEnabled },
            { FormState.Option8, Strings2.GunControl_Skipping },
            { FormState.Option13, Strings2.GunControl_SkippingSwitchCheckAndArming }
        };

        /// <summary>
        /// Returns true at once if stop depth is turned on in the settings. Otherwise it scans the
        /// nodes and stops at the first one with a non-zero StopDepth. For example, with the
        /// setting off and node depths 0, 0, 1200, the third node returns true. An empty string, or
        /// all depths 0, gives false.
        /// </summary>
        private bool CheckStopDepth()
        {
            bool hasStopDepth = AppSettings.IsWarriorStopDepthEnabled;
            if (!hasStopDepth)
            {
                foreach (ToolNode node in ActiveString.Items)
                {
                    hasStopDepth = node.StopDepth != 0f;
                    if (hasStopDepth)
                    {
                        break;
                    }
                }
            }
            return hasStopDepth;
        }

        /// <summary>
        /// Read through Program.ControlFire on every access, so it always reflects the string that
        /// is currently active.
        /// </summary>
        private static ActiveToolString ActiveString
        {
            get { return Program.ControlFire.ActiveString; }
        }

        /// <summary>
        /// The setter stores the state first, because ApplyFormState and RefreshStateText read it,
        /// then repaints at once. Assigning the same value again still repeats all three steps.
        /// </summary>
        private FormState CurrentFormState
        {
            get { return formState; }
            set
            {
                formState = value;
                ApplyFormState();
                RefreshStateText();
                Refresh();
            }
        }

        private static AppSettingsFile AppSettingsFile
        {
            get { return Program.ControlFire.AppSettings; }
        }

        private static AppSettings AppSettings
        {
            get { return AppSettingsFile.Data; }
        }

        private static WirelineSettingCollection WLSettings
        {
            get { return Program.ControlFire.WLSettings; }
        }

        /// <summary>
        /// Any exception is reported to the operator, and the form is left in the guns-not-checked
        /// state.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            try
            {
                BackColor = Program.FormBackColor;
                // For the "zh" language, the two round buttons' fonts are made 2 points smaller.
                if (AppSettings.Language == "zh")
                {
                    armButton.FontSize = armButton.FontSize - 2;
                    enableButton.FontSize = enableButton.FontSize - 2;
                }
                // Sets pollDelay and both timer intervals before on-the-fly mode is toggled.
                UpdateTimerIntervals();
                onTheFlyToggle.OnText = Strings2.GunControl_On;
                onTheFlyToggle.OffText = Strings2.GunControl_Off;
                UpdateButtonLayout();
                ToggleOnTheFly();
                // The tool string always opens with the release tool check and running in hole mode
                // on.
                toolStringControl.IsERTChecked = true;
                toolStringControl.IsRihMode = true;
                UpdateToolDisplay(false, -1);
                ResetReleaseStates();
                ConfigureMenu();
                CurrentFormState = FormState.Option2;
                Logger.WriteOperator(AppSettingsFile.ToString());
                // From here on, OnOperatorMessage receives each message the logger finishes.
                Logger.OperatorDone += new EventHandler<OperatorEventArgs>(OnOperatorMessage);
                RefreshAll();
                UpdateSpeedCheckVisibility();
                UpdateToolIndicators();
                UpdateWarriorDepthDisplay();
                // Records the wireline voltage and current limits in the operator log for this
                // session.
                Logger.WriteOperator(StringHelper.Format("Communication Voltage={0} V, Current Limit={1} mA, Enable Fire Current Limit={2} mA", WLSettings.Voltage, WLSettings.CurrentLimit, WLSettings.FireCurrentLimit));
            }
            catch (Exception ex)
            {
                Logger.WriteOperator(ex.Message);
                Dialog.ShowError(ex.Message);
                // The form still opens in the guns not checked state, so it can be closed.
                CurrentFormState = FormState.Option2;
            }
        }

        /// <summary>
        /// When IsToolSelectionBlocked reports true, the close is cancelled and nothing else runs.
        /// Otherwise timers stop, every node goes back to Unknown with the power display off,
        /// stop-depth handling is handed back to the data display, and Completed is raised.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (IsToolSelectionBlocked())
                {
                    e.Cancel = true;
                }
                else
                {
                    StopArmTimer();
                    depthTimer.Stop();
                    ResetAllTools();
                    // Undoes the deactivation done in UpdateWarriorDepthDisplay and
                    // OnSwitchCheckClick while the form was open.
                    if (AppSettings.IsWarriorStopDepthEnabled) Program.DataDisplay.ActivateWarriorStopDepth(true);
                    if (Completed != null) Completed.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteOperator(ex.Message);
                Dialog.ShowError(ex.Message);
                // The form still closes, so the caller is told as on a clean close.
                if (!e.Cancel && Completed != null) Completed.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only nodes that are MotorizedReleaseToolNode are set to Idle; other node types keep
        /// their state.
        /// </summary>
        private void ResetReleaseStates()
        {
            MotorizedReleaseToolNode releaseNode;
            foreach (ToolNode node in ActiveString.Items)
            {
                releaseNode = node as MotorizedReleaseToolNode;
                if (releaseNode != null) releaseNode.ReleaseState = ERTState.Idle;
            }
        }

        /// <summary>
        /// Does nothing unless depth is enabled in the settings and the depth source has started.
        /// It then shows the label with the depth unit, recomputes hasStopDepthTool, restarts the
        /// stopwatch and starts the depth timer.
        /// </summary>
        private void UpdateWarriorDepthDisplay()
        {
            if (AppSettings.IsWarriorDepthEnabled && Program.ControlFire.WarriorDepth.IsStarted)
            {
                warriorDepthLabel.Visible = true;
                warriorDepthTextBox.Visible = true;
                warriorDepthLabel.Text = StringHelper.Format("{0} ({1})", Strings2.GunControl_WarriorDepth, AppSettings.DepthUnit);
                hasStopDepthTool = CheckStopDepth();
                // The depth timer runs every 40 ms when stop depth watching is on, otherwise every
                // 250 ms.
                depthTimer.Interval = AppSettings.IsWarriorStopDepthEnabled ? 40 : 250;
                depthStopwatch.Reset();
                depthStopwatch.Start();
                depthTimer.Start();
                // While the form is open, stop-depth handling is switched off in the data display;
                // OnFormClosing switches it back on.
                if (AppSettings.IsWarriorStopDepthEnabled) Program.DataDisplay.ActivateWarriorStopDepth(false);
            }
        }

        /// <summary>
        /// The text depends on on-the-fly mode. In both modes, both buttons carry the hint about
        /// right-clicking a switch to skip it.
        /// </summary>
        private void UpdateToolTips()
        {
            if (Program.IsOnTheFlyEnabled)
            {
                switchCheckButton.ButtonElement.ToolTipText = string.Format("{0}\n\n{1}", Strings2.GunControl_RunsSwitchCheckAndArm, Strings2.GunControl_RightClickSwitchToSkip);
                abortButton.ButtonElement.ToolTipText = string.Format("{0}\n\n{1}", Strings2.GunControl_AbortsOnTheFly, Strings2.GunControl_RightClickSwitchToSkip);
            }
            else
            {
                switchCheckButton.ButtonElement.ToolTipText = string.Format("{0}\n\n{1}", Strings2.GunControl_ReadsStatusSwitchesInString, Strings2.GunControl_RightClickSwitchToSkip);
                abortButton.ButtonElement.ToolTipText = string.Format("{0}\n\n{1}", Strings2.GunControl_StopsCurrentOperation, Strings2.GunControl_RightClickSwitchToSkip);
            }
        }

        private void UpdateTimerIntervals()
        {
            // The same poll delay drives both the on-the-fly timer and the recheck timer so they
            // tick in step.
            pollDelay = GetPollDelay();
            otfTimer.Interval = pollDelay;
            recheckTimer.Interval = pollDelay;
        }

        /// <summary>
        /// Each node is updated with refresh off, so the control is not redrawn once per node.
        /// </summary>
        private void ResetAllTools()
        {
            toolStringControl.PowerOn = false;
            for (int index = 0; index < ActiveString.Items.Count; index++) SetToolState(index, ToolState.Unknown, false);
        }

        /// <summary>
        /// index must be a valid position in ActiveString; by default the node is redrawn right
        /// away.
        /// </summary>
        private void SetToolState(int index, ToolState state, bool refresh = true)
        {
            ToolNode node = ActiveString[index];
            node.NodeState = state;
            toolStringControl.UpdateNode(index, refresh);
        }

        /// <summary>
        /// Resets per-check state, then starts GunCheck with the callback set in the same order in
        /// both branches. Any exception returns the form to the guns-not-checked state.
        /// </summary>
        private void OnSwitchCheckClick(object sender, EventArgs e)
        {
            try
            {
                // The state first goes to guns not checked, then to operation in progress further
                // down, so the screen shows both steps.
                CurrentFormState = FormState.Option2;
                Program.DataDisplay.LogMessage("Switch Check - Start");
                Logger.ShowOperator("");
                Logger.WriteOperator("Gun Control > Switch Check");
                // Trimming before the new check keeps the log box from growing without limit over
                // repeated checks.
                TrimLog();

                if (AppSettings.IsWarriorStopDepthEnabled)
                {
                    Program.DataDisplay.ActivateWarriorStopDepth(false);
                }

                errorLog = "";
                availableToolCount = ActiveString.AvailableTools;
                baseSwitchCount = 0;
                activeSwitchCount = 0;
                allPassed = true;
                armedSwitchId = "";
                CurrentFormState = FormState.Option0;
                RefreshAll();
                UpdateSpeedCheckVisibility();
                ResetReleaseStates();
                // The tree is rebuilt before ResetAllTools so the node updates apply to the
                // rebuilt tree.
                toolStringControl.RebuildTree();
                ResetAllTools();

                // After a completed check, the next click runs a second check with the extended
                // settings and temporary voltage and current limit that are logged here. The phase
                // becomes Measuring.
                if (checkPhase == CheckPhase.Complete)
                {
                    checkPhase = CheckPhase.Measuring;
                    Logger.WriteOperator(StringHelper.Format("2nd Switch Check temporarily using Communication Voltage={0} V, Gun Check Current Limit={1} mA, delta currents extended.", SwitchCheck.TemporaryWlSettings.Voltage, SwitchCheck.TemporaryWlSettings.CurrentLimit));
                    Program.ControlFire.GunCheck(SwitchCheck.ExtendedAppSettings, SwitchCheck.TemporaryWlSettings, OnSequenceUpdate, HandleSwitchAndPs, HandleAllSwitches, HandleQueryDeto, HandleSequenceEnd, HandlePsReading, HandleQueryResponse, HandlePsEnd, DisableReleaseButton);
                }
                else
                {
                    // Any phase other than Complete, including Measuring, starts a normal check
                    // and puts the phase back to Pending.
                    checkPhase = CheckPhase.Pending;
                    Program.ControlFire.GunCheck(OnSequenceUpdate, HandleSwitchAndPs, HandleAllSwitches, HandleQueryDeto, HandleSequenceEnd, HandlePsReading, HandleQueryResponse, HandlePsEnd, DisableReleaseButton);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteOperator(ex.Message);
                Dialog.ShowError(ex.Message);
                // Nothing runs, so the form leaves the operation-in-progress state it was put in.
                CurrentFormState = FormState.Option2;
            }
        }

        private void TrimLog()
        {
            try
            {
                if (logTextBox.Lines.Length > 600)
                {
                    string[] newLines = (string[])logTextBox.Lines.Clone();
                    logTextBox.Clear();
                    string[] lines = new string[1 + LogTrimLines];
                    lines[0] = StringHelper.Format("Check {0} for the complete log history...", ActiveString.GSIFilePath);
                    Array.Copy(newLines, newLines.Length - LogTrimLines, lines, 1, LogTrimLines);
                    logTextBox.Lines = lines;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// May be called off the UI thread; in that case it calls itself again through Invoke,
        /// waits for that call, and returns. Exceptions are ignored so that a display error does
        /// not reach the caller.
        /// </summary>
        private void OnSequenceUpdate(object sender, PSEventArgs e)
        {
            try
            {
                if (switchCheckButton.InvokeRequired)
                {
                    EventHandler<PSEventArgs> function = new EventHandler<PSEventArgs>(OnSequenceUpdate);
                    Invoke(function, new object[] { function, e });
                    return;
                }

                // Each update replaces the earlier result, so allPassed reflects the latest
                // reading only.
                allPassed = e.Passed;
                if (!string.IsNullOrEmpty(e.Error)) errorLog = errorLog + " " + e.Error;
                // Readings are shown from every update, whether it passed or failed.
                ShowReadings(e.Voltage, e.CurrentNow, e.CurrentMax, true);
                maxCurrentLabel.Text = Strings2.Common_Max + ": mA";

                // A failed reading with no tools left is the expected end of the string, so it is
                // logged as correct and allPassed is set back to true.
                if (allPassed)
                {
                    // A passing reading marks the tool string display as powered.
                    toolStringControl.PowerOn = true;
                }
                else if (availableToolCount == 0)
                {
                    // No more tools in the string.
                    allPassed = true;
                    Logger.WriteOperator(e.Error + " - Correct end of tool string detected.");
                }
            }
            catch
            {
            }
        }
    }
}
