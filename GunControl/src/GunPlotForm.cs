/*
 * Shows a live voltage and current chart while one tool of the active string is fired, then ends
 * the capture and saves the points. Load draws the pass limits for the tool type and starts the
 * capture with two callbacks. It also starts a 150 ms timer that appends points, counts knob-off
 * readings and locks the buttons once the abort window has passed. When capture stops, the
 * progress callback starts the end or abort sequence on a new thread or, after a failure, a
 * recovery thread that waits out an 8 s delay. Every path finishes in Event_Shooting_End on the UI
 * thread, which saves the data, allows closing and sets which buttons show. IsSuccessful,
 * OTFAction and ReconCheckDelayLeftMillisec expose the outcome.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Talvevex.BootloaderPIC32;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace GunControl
{
    public class GunPlotForm : RadForm
    {
        /// <summary>
        /// Set by an abort or Start request made before capture ends, or when the capture reports
        /// an abort request. Event_Shooting_End uses it to decide whether to close on its own.
        /// </summary>
        private bool IsClosing;
        /// <summary>
        /// Also switches the Abort button from requesting an abort to simply closing the form.
        /// </summary>
        private bool IsDataCaptured;
        private bool m_bShowStatusNext;
        /// <summary>
        /// True for a recon plug tool. It selects the plug current markers, the Check Recon Plug
        /// button text and the recon delay stopwatch.
        /// </summary>
        private bool m_bIsReconCheck;
        /// <summary>
        /// Seconds to wait after a capture failure before talking to the board again. RecoverThread
        /// subtracts the time already passed.
        /// </summary>
        private const int iAbortDelay = 8;
        /// <summary>
        /// Null until a worker or recovery thread opens it for the closing sequence. It is closed
        /// in Event_Shooting_End.
        /// </summary>
        private PerfComPort m_objPort = null;
        /// <summary>
        /// Started in Event_Shooting_End for recon tools. When Abort closes the form, it gives the
        /// check delay still left.
        /// </summary>
        private Stopwatch m_objReconCheckWatch = new Stopwatch();
        /// <summary>
        /// Filled by the capture started in Load, handed to the chart on each tick, and saved to a
        /// CSV file at the end.
        /// </summary>
        private VIPointCollection m_objVIPoints = new VIPointCollection();
        /// <summary>
        /// Index of the tool in the active string. The depth checks use this index minus one.
        /// </summary>
        private int m_iToolIndex;
        /// <summary>
        /// The firing duration minus 3 s. Once elapsed time passes it, the timer locks the buttons.
        /// </summary>
        private int m_iReconOTWindow;
        /// <summary>
        /// Counts timer ticks that saw the arm knob not armed or the drum knob off.
        /// </summary>
        private int m_iWasPowerSwitchOff;
        /// <summary>
        /// Taken just before capture starts. The elapsed time and the abort window are measured
        /// from it.
        /// </summary>
        private DateTime m_StartTime;
        /// <summary>
        /// Taken when capture fails, as the base for RecoverThread's wait.
        /// </summary>
        private DateTime m_TimeOfMisfire;
        private RealtimeChartControl chartUserControl1;
        private RadStatusStrip radStatusStrip1;
        private CommandBarSeparator separator1;
        private RadLabelElement radLabelElement_PointsCount;
        private CommandBarSeparator separator2;
        /// <summary>
        /// Blinks the status label every 500 ms while the end, abort or recovery work runs.
        /// </summary>
        private System.Windows.Forms.Timer m_RecoverTimer;
        /// <summary>
        /// Polls the panel every 150 ms during capture, updates the elapsed time and point count,
        /// and redraws the chart.
        /// </summary>
        private System.Windows.Forms.Timer m_RunTimer;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private Telerik.WinControls.UI.RadButton radButton_Abort;
        private Telerik.WinControls.UI.RadButton radButton_Skip;
        private Telerik.WinControls.UI.RadButton radButton_Start;
        private RadLabelElement radLabelElement_Error;
        private RadLabelElement radLabelElement_Status;
        private TextBox textBox_Error;
        private RichTextBox textBox_Info;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only the tool index is stored here. Everything that reads the tool runs in Load.
        /// </summary>
        public GunPlotForm(int iToolIndex)
        {
            this.m_iToolIndex = iToolIndex;
            this.InitializeComponent();
        }

        /// <summary>
        /// Holds the capture result, then is cleared if the end sequence fails. It stays false when
        /// load fails.
        /// </summary>
        public bool IsSuccessful { get; private set; }

        /// <summary>
        /// Set only when Abort closes the form after a recon capture whose stopwatch is running.
        /// Otherwise it stays 0.
        /// </summary>
        public int ReconCheckDelayLeftMillisec { get; private set; }

        /// <summary>
        /// Load resets it to None, and it becomes Start only when the Start button is clicked.
        /// </summary>
        public OnTheFlyAction OTFAction { get; private set; }

        /// <summary>
        /// Read from the shared program object on every access, not cached.
        /// </summary>
        private static ActiveToolString ActiveString
        {
            get { return Program.ControlFire.ActiveString; }
        }

        /// <summary>
        /// Read from the shared settings on every access, not cached.
        /// </summary>
        private static AppSettings AppSettings
        {
            get { return Program.ControlFire.AppSettings.Data; }
        }

        /// <summary>
        /// Write-only. The full text goes to the error box and the status-bar tooltip, while the
        /// status label itself shows only the generic error word.
        /// </summary>
        private string Error
        {
            set
            {
                radLabelElement_Error.Text = Talvevex.BootloaderPIC32.Strings.Error;
                radLabelElement_Error.ToolTipText = value;
                this.textBox_Error.Text = value;
                this.textBox_Error.Visible = true;
            }
        }

        private bool WasPerfPoweredOff
        {
            // The knob state must be seen off or unarmed on at least two timer ticks (about 300 ms
            // at the 150 ms interval) before a power-off is assumed, so one stray reading does not
            // count.
            get { return this.m_iWasPowerSwitchOff > 1; }
        }

        /// <summary>
        /// Markers and the title are drawn before capture begins. The start time is taken just
        /// before capture, so the elapsed time and abort window count from capture start.
        /// </summary>
        private void Form_GunPlot_Load(object sender, EventArgs e)
        {
            try
            {
                this.OTFAction = OnTheFlyAction.None;
                this.BackColor = Program.FormBackColor;
                ToolNode toolObj = ActiveString[this.m_iToolIndex];

                // Read once here. This flag then steers the markers, the button text and the recon
                // stopwatch for the life of the form.
                this.m_bIsReconCheck = toolObj.IsPlugRecon();
                int iFiringDurationSec = toolObj.FiringDurationSec;
                // Abort is allowed only while elapsed time is under this window; with a 10 s
                // firing duration, buttons lock after 7 s.
                this.m_iReconOTWindow = iFiringDurationSec - 3;

                this.radButton_Abort.Text = Strings2.Common_Abort;
                // Skip is shown only when both on-the-fly options are on and depth applies at
                // index m_iToolIndex - 1.
                this.radButton_Skip.Visible = Program.IsOnTheFlyEnabled &&
                                              Program.IsSkipSwitchCheckArmEnabled &&
                                              ActiveString. IsDepthApplicable(this.m_iToolIndex - 1);
                this.radButton_Start.Visible = Program.IsOnTheFlyEnabled;
                this.radButton_Start.Text = ActiveString.IsDepthApplicable(this.m_iToolIndex - 1)
                                                ? Strings2.Plot_RunSwitchCheckAndArm
                                                : Strings2.Plot_RunSwitchCheck;

                // The status text replaces "Fired" with "Fire Enabled" in the chart title, since
                // nothing has been fired yet when the form opens.
                string sFiringSequenceInfo =
                    toolObj.Status.ToString(StringHelper.InvariantCulture).Replace("Fired", "Fire Enabled");
                this.chartUserControl1.RenderChart(toolObj + ": " + sFiringSequenceInfo,
                                                   iFiringDurationSec);

                // Called before capture starts, so the pass limits are on the chart before the
                // first point.
                this.PlotMinMaxVoltage(toolObj);
                this.m_StartTime = DateTime.Now;

                this.m_objVIPoints.IsDepthEnabled = AppSettings.IsWarriorDepthEnabled;

                // Both callbacks may be raised off the UI thread, so each of them marshals itself
                // before touching controls.
                Program.ControlFire.CaptureShootingData(Program.DataDisplay.DataReader, iFiringDurationSec, this.m_objVIPoints,
                                                        Event_SequenceProgress_Captured,
                                                        Event_Shooting_ErrorMessage);
                this.m_RunTimer.Start();

                // Switches the display poll rate for the capture. The permitted close in
                // FormClosing sets it back to false.
                Program.DataDisplay.SetPollRate(true);
                if (AppSettings.IsWarriorStopDepthEnabled)
                    Program.DataDisplay.SetIsStopDebugEnabled(true);
            }
            catch (Exception ex)
            {
                // The closing handler waits for a capture to end, which after a failure here may
                // never come, so the error is shown and the form may be closed.
                Logger.WriteOperator(ex.Message);
                this.Error = ex.Message;
                this.IsDataCaptured = true;
            }
        }

        /// <summary>
        /// Errors are swallowed. A close that was already allowed still goes ahead if cleanup
        /// throws.
        /// </summary>
        private void Form_GunPlot_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (this.IsDataCaptured)
                {
                    // The run timer and the poll rate are reset only on a close that is allowed.
                    this.m_RunTimer.Stop();
                    Program.DataDisplay.SetPollRate(false);
                    return;
                }

                // Closing is refused until Event_Shooting_End (or a failed load) has set
                // IsDataCaptured, so the form cannot be dismissed mid-capture or mid-recovery.
                e.Cancel = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Chooses markers by tool type in this order: EFI gun voltage, recon plug current,
        /// power-set current, then the heartbeat voltage. Other tools get no markers.
        /// </summary>
        private void PlotMinMaxVoltage(ToolNode toolObj)
        {
            if (toolObj is EFIGunNode)
            {
                // EFI guns are judged by voltage, between 350 and 450, instead of current limits.
                this.chartUserControl1.DrawVoltageMarker(350, Strings2.GunPlot_MinEfiFiringVoltage, false);
                this.chartUserControl1.DrawVoltageMarker(450, Strings2.GunPlot_MaxEfiFiringVoltage, true);
            }
            else if (this.m_bIsReconCheck)
            {
                this.PlotPlugMinMaxCurrent();
            }
            else if (ToolString.IsPowerSet(toolObj))
            {
                this.PlotPowerSetMinMaxCurrent();
            }
            else if (this.IsModernWarrior(toolObj))
            {
                this.chartUserControl1.DrawVoltageMarker(100, Strings2.GunPlot_MaxHrtbVoltage, true);
            }
        }

        /// <summary>
        /// Fills the info box with recon instructions, highlights key phrases in red on yellow, and
        /// draws the min and max plug current markers.
        /// </summary>
        private void PlotPlugMinMaxCurrent()
        {
            this.textBox_Info.Clear();

            float fMin;
            float fMax;
            if (ActiveString.IsReconMisfireDetected)
            {
                this.textBox_Info.AppendText(Strings2.GunPlot_ReconManualShootingAfterMisfire);
                PlotHelper.Instance.ColorizeRichTextBoxText(this.textBox_Info, Strings2.Plot_ReconCurrentAfterMisfire, Color.Red, Color.Yellow);
                // After a recon misfire the allowed plug current window moves up from 1.0-1.2 A to
                // 1.2-1.4 A.
                fMin = 1.2f;
                fMax = 1.4f;
            }
            else
            {
                this.textBox_Info.AppendText(Strings2.GunPlot_ReconManualShooting);
                PlotHelper.Instance.ColorizeRichTextBoxText(this.textBox_Info, Strings2.Plot_ReconCurrent, Color.Red, Color.Yellow);
                fMin = 1f;
                fMax = 1.2f;
            }

            PlotHelper.Instance.ColorizeRichTextBoxText(this.textBox_Info, Strings2.Plot_ReconDuration, Color.Red, Color.Yellow);
            this.textBox_Info.Visible = true;

            this.chartUserControl1.DrawCurrentMarker(fMin,
                                                     StringHelper.Format("{0} {1} A", Strings2.MinPlugCurrent, fMin),
                                                     false);
            this.chartUserControl1.DrawCurrentMarker(fMax,
                                                     StringHelper.Format("{0} {1} A", Strings2.MaxPlugCurrent, fMax),
                                                     true);
        }

        /// <summary>
        /// Uses the power-set plug's own limits and info text when its configuration is valid.
        /// Otherwise it uses the plain recon window of 1.0 to 1.2 A.
        /// </summary>
        private void PlotPowerSetMinMaxCurrent()
        {
            this.textBox_Info.Clear();

            float fMin;
            float fMax;
            //if power set plug is detected then use its limits
            if (AppSettings.IsPSetSoloConfigurationValid)
            {
                this.textBox_Info.AppendText(AppSettings.PlugPowerSetInfo);
                fMin = AppSettings.PlugPowerSetMinFiringAmps;
                fMax = AppSettings.PlugPowerSetMaxFiringAmps;
            }
            else
            {
                this.textBox_Info.AppendText(Strings2.GunPlot_ReconManualShooting);
                PlotHelper.Instance.ColorizeRichTextBoxText(this.textBox_Info, Strings2.Plot_ReconCurrent, Color.Red, Color.Yellow);
                PlotHelper.Instance.ColorizeRichTextBoxText(this.textBox_Info, Strings2.Plot_ReconDuration, Color.Red, Color.Yellow);
                fMin = 1f;
                fMax = 1.2f;
            }

            this.textBox_Info.Visible = true;

            this.chartUserControl1.DrawCurrentMarker(fMin, StringHelper.Format("{0} {1} A", Strings2.MinPlugCurrent, fMin),
                                                     false);
            this.chartUserControl1.DrawCurrentMarker(fMax, StringHelper.Format("{0} {1} A", Strings2.MaxPlugCurrent, fMax),
                                                     true);
        }

        /// <summary>
        /// Shows the error and disables Start and Abort. Skip keeps its current state.
        /// </summary>
        private void Event_Shooting_ErrorMessage(object sender, MessageEventArgs e)
        {
            try
            {
                if (this.radButton_Abort.InvokeRequired)
                {
                    var caller = new EventHandler<MessageEventArgs>(Event_Shooting_ErrorMessage);
                    // The delegate itself is passed as sender; the handler ignores sender, so only
                    // e matters after marshalling to the UI thread.
                    this.Invoke(caller, new object[] {caller, e});
                    return;
                }

                this.Error = e.Text;
                this.radButton_Start.Enabled = false;
                this.radButton_Abort.Enabled = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Raised when capture stops. A passed capture goes to the end or abort sequence on a new
        /// thread, and a failure goes to RecoverThread. All three report back through
        /// Event_Shooting_End.
        /// </summary>
        private void Event_SequenceProgress_Captured(object sender, ShootingCaptureEventArgs e)
        {
            if (this.radButton_Abort.InvokeRequired)
            {
                var caller = new EventHandler<ShootingCaptureEventArgs>(Event_SequenceProgress_Captured);
                this.Invoke(caller, new object[] {caller, e});
                return;
            }

            try
            {
                // IsSuccessful here records whether capture passed; Event_Shooting_End may later
                // clear it if the closing sequence fails.
                this.IsSuccessful = e.Passed;
                this.radButton_Abort.Enabled = false;
                this.radButton_Skip.Enabled = false;
                this.radButton_Start.Enabled = false;
                if (e.Passed)
                {
                    // The run timer stops so the chart and counters freeze, and the blinking
                    // recover timer shows that work goes on.
                    this.m_RunTimer.Stop();
                    this.m_RecoverTimer.Start();

                    if (e.IsAbortRequested)
                    {
                        // IsClosing makes Event_Shooting_End close the form automatically once the
                        // abort sequence completes successfully with on-the-fly enabled.
                        this.IsClosing = true;
                        Logger.WriteOperator("Thread was aborted by the user.");
                        this.radLabelElement_Status.Text = Strings2.GunPlot_AbortingPleaseWait;
                        // The sequences run on their own threads so the UI thread stays free to
                        // process their Invoke calls back into this form.
                        var threadAbort = new Thread(AbortShootingData);
                        threadAbort.Start();
                    }
                    else
                    {
                        this.radLabelElement_Status.Text = Strings2.GunPlot_TryingToCommunicatePleaseWait;
                        var worker = new Thread(this.Worker);
                        worker.Start();
                    }
                }
                else
                {
                    // Recorded so RecoverThread can wait the remainder of iAbortDelay seconds
                    // counted from the failure.
                    this.m_TimeOfMisfire = DateTime.Now;
                    Logger.WriteOperator("Capture was stopped by an error. " + e.Error);
                    // Power-supply polarity and overvoltage errors also get a modal dialog because
                    // they need operator action, not just the status text.
                    if (e.Error.ContainsNoCase(Talvevex.CFSoftware.Strings.ShootingPSOvervoltageDetected) ||
                        e.Error.ContainsNoCase(Talvevex.CFSoftware.Strings.PositiveShootingPSVoltageDetectedUseNegative))
                    {
                        Dialog.ShowError(e.Error);
                    }
                    this.m_RunTimer.Stop();
                    this.m_RecoverTimer.Start();

                    this.radLabelElement_Status.Text = Strings2.GunPlot_RecoveringFromErrorPleaseWait;
                    this.Error = e.Error;
                    var recoverThread = new Thread(this.RecoverThread);
                    recoverThread.Start();
                }
            }
            catch (Exception ex)
            {
                // A failure while dispatching counts as a failed end, which still saves the data
                // and allows closing.
                Logger.WriteOperator(ex.Message);
                this.Event_Shooting_End(this, new SequenceEventArgs(false, ex.Message));
            }
        }

        /// <summary>
        /// Runs on a background thread after a passed capture. It checks the board, opens the port,
        /// silences its message boxes and builds the end sequence, with Event_Shooting_End as the
        /// callback.
        /// </summary>
        private void Worker()
        {
            try
            {
                // True here means no board reset, so the end-of-capture sequence is sent;
                // otherwise the capture is ended as passed with a reset notice instead.
                if (CanTalkToBoard())
                {
                    m_objPort = new PerfComPort(AppSettings.ComPort);
                    EnableMessageBox();

                    var sequenceThread = new SequenceShootingCaptureEnd(m_objPort,
                                                                        Program.ControlFire.
                                                                            WLSettings.CurrentLimit,
                                                                        Event_Shooting_End);
                }
                else
                {
                    Event_Shooting_End(this,
                                       new SequenceEventArgs(true, Strings2.BoardResetDetected));
                }
            }
            catch (Exception ex)
            {
                Event_Shooting_End(this,
                                   new SequenceEventArgs(false, ex.Message));
            }
        }

        /// <summary>
        /// Works like Worker but builds the abort sequence, whose callback turns the power supply
        /// off before ending.
        /// </summary>
        private void AbortShootingData()
        {
            try
            {
                if (CanTalkToBoard())
                {
                    m_objPort = new PerfComPort(AppSettings.ComPort);
                    EnableMessageBox();

                    var sequenceAbort = new SequenceShootingCaptureAbort(m_objPort,
                                                                         Program.ControlFire.
                                                                             WLSettings.CurrentLimit,
                                                                         Event_Shooting_AbortEnd);
                }
                else
                {
                    Event_Shooting_End(this,
                                       new SequenceEventArgs(true, Strings2.BoardResetDetected));
                }
            }
            catch (Exception ex)
            {
                Event_Shooting_End(this,
                                   new SequenceEventArgs(false, ex.Message));
            }
        }

        /// <summary>
        /// Callable from any thread. Refresh repaints the status strip at once, so each countdown
        /// step shows as it is set.
        /// </summary>
        private void Event_Shooting_MessageProgress(object sender, MessageEventArgs e)
        {
            if (this.radButton_Abort.InvokeRequired)
            {
                var caller = new EventHandler<MessageEventArgs>(Event_Shooting_MessageProgress);
                this.Invoke(caller, new object[] {caller, e});
                return;
            }
            this.radLabelElement_Status.Text = e.Text;
            this.radStatusStrip1.Refresh();
        }

        /// <summary>
        /// Runs on whichever thread the abort sequence calls back on. PowerOff and
        /// Event_Shooting_End each marshal to the UI thread themselves.
        /// </summary>
        private void Event_Shooting_AbortEnd(object sender, SequenceEventArgs e)
        {
            // Power is turned off first, and its result overwrites e, so the abort is reported as
            // failed when switching power off fails.
            PowerOff(this, e);
            this.Event_Shooting_End(this, e);
        }

        /// <summary>
        /// Runs on a background thread after a failed capture. It waits out the rest of iAbortDelay
        /// with a countdown, closes the capture port, then runs the same end sequence as Worker.
        /// </summary>
        private void RecoverThread()
        {
            try
            {
                // The whole seconds since the failure, so a gap of 65 s (an error dialog left
                // open) needs no more wait. With iAbortDelay 8 and 3 s elapsed, iWaitSec is 5 and
                // the loop below shows 5,4,3,2,1,0 and sleeps six seconds.
                int iElapsedSec = (int)(DateTime.Now - this.m_TimeOfMisfire).TotalSeconds;
                int iWaitSec = iAbortDelay - iElapsedSec;

                // When 8 s or more have already passed, iWaitSec is 0 or negative and the
                // countdown is skipped.
                if (iWaitSec > 0)
                {
                    // The loop runs iWaitSec+1 times because it counts down to zero inclusive, so
                    // the wait is one second longer than iWaitSec.
                    for (int i = iWaitSec; i >= 0; --i)
                    {
                        Event_Shooting_MessageProgress(this,
                                                       new MessageEventArgs(
                                                           string.Format("{0} {1} {2}",
                                                                         Strings2.GunPlot_RecoveringFromErrorPleaseWait,
                                                                         i, Strings2.SecondsLeft)));

                        Thread.Sleep(TimeSpan.FromSeconds(1));
                    }
                }
                Event_Shooting_MessageProgress(this,
                                               new MessageEventArgs(Strings2.GunPlot_TryingToCommunicatePleaseWait));
                // The capture port is closed before a new PerfComPort is opened on the same COM
                // port, so the recovery sequence can own it.
                Program.ControlFire.CloseCaptureShootingDataPort();
                if (CanTalkToBoard())
                {
                    m_objPort = new PerfComPort(AppSettings.ComPort);
                    EnableMessageBox();

                    var sequenceThread = new SequenceShootingCaptureEnd(m_objPort,
                                                                        Program.ControlFire.
                                                                            WLSettings.CurrentLimit,
                                                                        Event_Shooting_End);
                }
                else
                {
                    Event_Shooting_End(this,
                                       new SequenceEventArgs(true, Strings2.BoardResetDetected));
                }
            }
            catch (Exception ex)
            {
                Event_Shooting_End(this,
                                   new SequenceEventArgs(false, ex.Message));
            }
        }

        /// <summary>
        /// Sends the MessageBox command once, on the port just opened, before the end or abort
        /// sequence uses it.
        /// </summary>
        private void EnableMessageBox()
        {
            SequenceGenericEventArgs save = null;
            try
            {
                this.m_objPort.IsMessageBoxSilent = true;
                // The port is set silent before the MessageBox command; any failure is ignored so
                // the closing sequence still runs.
                var generic = new SequenceGeneric(this.m_objPort, CommandId.MessageBox, out save);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reports a reset in two cases: more than one knob-off tick was counted, or a connected
        /// display's snapshot shows the arm knob not Armed or the drum knob Off. No connection or
        /// no snapshot counts as no reset.
        /// </summary>
        private bool CanTalkToBoard()
        {
            bool bBoardResetOccurred = this.WasPerfPoweredOff;

            if (!bBoardResetOccurred)
            {
                if (Program.DataDisplay.IsConnected)
                {
                    var spsData = Program.DataDisplay.GetPanelDataSnapshot();
                    if (spsData != null)
                    {
                        bBoardResetOccurred = spsData.ArmKnobState != ArmKnobState.Armed ||
                                              spsData.DrumKnobState == DrumKnobState.Off;
                    }
                }
            }
            // The reset notice is shown here, so each caller only has to end the capture.
            if (bBoardResetOccurred) Logger.ShowOperator(Strings2.BoardResetDetected);

            // True means no reset was seen and it is fine to talk
            // to the board, false means a reset or an unarmed/off panel was detected.
            return !bBoardResetOccurred;
        }

        /// <summary>
        /// Sends the power-off command on m_objPort from the UI thread. The result comes back
        /// through the out argument and is copied into e.
        /// </summary>
        private void PowerOff(object sender, SequenceEventArgs e)
        {
            if (this.radButton_Abort.InvokeRequired)
            {
                var caller = new EventHandler<SequenceEventArgs>(this.PowerOff);
                // Invoke waits for the UI-thread call to return, so e already holds the power-off
                // result when Event_Shooting_AbortEnd continues.
                this.Invoke(caller, new object[] {caller, e});
                return;
            }

            try
            {
                SequenceGenericEventArgs turnGenericPowerOff = null;
                var sequenceGeneric = new SequenceGeneric(m_objPort, CommandId.TurnWLPSOff,
                                                          out turnGenericPowerOff);
                // If the sequence leaves the result null, the resulting exception is caught below
                // and reported as a failed power-off.
                e.Passed = turnGenericPowerOff.Passed;
                e.Error = turnGenericPowerOff.Error;
            }
            catch (Exception ex)
            {
                e.Passed = false;
                e.Error = ex.Message;
            }
        }

        /// <summary>
        /// The final step for every path. It marshals to the UI thread, saves the points, marks the
        /// capture done, reports errors and sets which buttons show.
        /// </summary>
        private void Event_Shooting_End(object sender, SequenceEventArgs e)
        {
            if (this.radButton_Abort.InvokeRequired)
            {
                var caller = new EventHandler<SequenceEventArgs>(this.Event_Shooting_End);
                this.Invoke(caller, new object[] {caller, e});
                return;
            }

            try
            {
                // Starts timing the recon plug check from the end of capture; OnAbortButtonClicked
                // reads the remaining delay from it.
                if (this.m_bIsReconCheck) this.m_objReconCheckWatch.Start();

                // The blink may have left the status hidden, so it is stopped and the label is
                // made visible again.
                this.m_RecoverTimer.Stop();

                this.radLabelElement_Status.Visibility = ElementVisibility.Visible;

                // Data are saved before IsDataCaptured is set, so a save failure that throws
                // leaves the form unclosable and re-enables the buttons.
                this.SaveData();

                this.radLabelElement_Status.Text = Strings2.Plot_DataCaptureDone;
                this.IsDataCaptured = true;
                if (!e.Passed)
                {
                    this.IsSuccessful = false;
                    this.Error = e.Error;
                    // Errors from the power-off command or from opening the port mean the perf
                    // board may still be powered, so the operator is told to power-cycle it.
                    if (!string.IsNullOrEmpty(e.Error) &&
                        (e.Error.Contains(Command.GetDescription(CommandId.TurnWLPSOff)) ||
                         e.Error.ToUpperInvariant().Contains("OPEN PORT")))
                    {
                        Dialog.ShowError(Strings2.Plot_ErrorWhileTurningPsOffPowerCyclePerfBoard + "\n\n" + e.Error);
                    }
                }
                // After capture, Abort reads Check Recon Plug or Close. Its click now only closes
                // the form.
                this.radButton_Abort.Text = this.m_bIsReconCheck ? Strings2.Plot_CheckReconPlug : Strings2.Common_CloseDialog;

                // With on-the-fly on, success shows Start (and Skip when allowed) and hides Abort,
                // while failure shows only Abort. Otherwise Abort is always re-enabled.
                if (Program.IsOnTheFlyEnabled)
                {
                    this.radButton_Abort.Visible = !this.IsSuccessful;
                    this.radButton_Abort.Enabled = !this.IsSuccessful;

                    this.radButton_Start.Visible = this.IsSuccessful;
                    this.radButton_Start.Enabled = this.IsSuccessful;

                    this.radButton_Skip.Visible = this.IsSuccessful &&
                                                  Program.IsSkipSwitchCheckArmEnabled &&
                                                  ActiveString. IsDepthApplicable(this.m_iToolIndex - 1);
                    this.radButton_Skip.Enabled = this.IsSuccessful;
                    this.radButton_Start.Focus();
                }
                else
                {
                    this.radButton_Abort.Enabled = true;
                    this.radButton_Abort.Focus();
                }

                // The port opened by the worker or recovery thread is closed here on the UI thread
                // once the sequence has ended.
                if (this.m_objPort != null) this.m_objPort.Close();

                // Auto-close happens only after a successful abort or Start request; failures
                // leave the dialog open to show the error.
                if (Program.IsOnTheFlyEnabled && this.IsClosing && this.IsSuccessful)
                    this.Close();
            }
            catch
            {
                this.radButton_Abort.Enabled = true;
                this.radButton_Skip.Enabled = true;
                this.radButton_Start.Enabled = true;
            }
        }

        /// <summary>
        /// GetCsvFileName fills sFile through ref. The path is logged and the points are written
        /// there.
        /// </summary>
        private void SaveData()
        {
            string sFile = null;
            // A false result means no more plot files can be named, and the points are not saved.
            if (ActiveString.GetCsvFileName(this.m_iToolIndex, ref sFile))
            {
                Logger.ShowOperator(string.Concat(Strings2.SaveToFile, " ", sFile));
                this.m_objVIPoints.Save(sFile);
            }
            else
            {
                string sMessage = StringHelper.Format("{0} {1}", Strings2.Plot_UnableToSaveTheVIData, Strings2.Plot_MaxPlotsReached);
                Logger.ShowOperator(sMessage);
                Dialog.ShowError(sMessage);
            }
        }

        private void OnAbortButtonClicked(object sender, EventArgs e)
        {
            try
            {
                Logger.WriteOperator("V/I Graph > Abort");
                if (this.IsDataCaptured)
                {
                    // The remaining recon delay is reported to the caller only if the check
                    // stopwatch was started by a finished capture.
                    if (this.m_bIsReconCheck && this.m_objReconCheckWatch.IsRunning)
                        this.ReconCheckDelayLeftMillisec =
                            GunControlForm.ComputeRemainingDelay(this.m_objReconCheckWatch);
                    this.Close();
                    return;
                }

                // Before capture ends this requests an abort; the form stays open until the abort
                // sequence reports back.
                this.IsClosing = true;
                this.radButton_Abort.Enabled = false;
                this.radButton_Skip.Enabled = false;
                this.radButton_Start.Enabled = false;
                if (Program.ControlFire.IsOperationInProgress) Program.ControlFire.AbortOperation();
            }
            catch
            {
                this.radButton_Abort.Enabled = true;
                this.radButton_Skip.Enabled = true;
                this.radButton_Start.Enabled = true;
            }
        }

        private void radButton_Skip_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// OTFAction is set before the abort path runs, so it holds Start whether that path closes
        /// the form or requests an abort.
        /// </summary>
        private void radButton_Start_Click(object sender, EventArgs e)
        {
            this.OTFAction = OnTheFlyAction.Start;
            // Start reuses the abort path so the capture is stopped or the form closed, with
            // OTFAction telling the caller to continue.
            this.OnAbortButtonClicked(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Runs every 150 ms during capture. It counts knob-off ticks, locks the buttons once the
        /// board looks powered off or the abort window is over, and refreshes the elapsed time,
        /// point count and chart.
        /// </summary>
        private void ReadSPSData_Tick(object sender, EventArgs e)
        {
            if (Program.DataDisplay.IsConnected)
            {
                var spsData = Program.DataDisplay.GetPanelDataSnapshot();
                if (spsData != null &&
                    (spsData.ArmKnobState != ArmKnobState.Armed ||
                     spsData.DrumKnobState == DrumKnobState.Off))
                {
                    // Counted on every tick while unarmed or off, never reset, so once past one it
                    // stays set for the life of the form.
                    this.m_iWasPowerSwitchOff++;
                }
            }
            var timeElapsed = DateTime.Now - this.m_StartTime;
            // Buttons are locked once and only while Abort is still enabled, so this block runs at
            // most once per capture.
            if (this.radButton_Abort.Enabled && (this.WasPerfPoweredOff ||
                                                 timeElapsed.TotalSeconds > this.m_iReconOTWindow))
            {
                this.radButton_Abort.Enabled = false;
                this.radButton_Skip.Enabled = false;
                this.radButton_Start.Enabled = false;

                if (this.WasPerfPoweredOff)
                {
                    // This sets only the error box. The status-bar error label is left unchanged.
                    this.textBox_Error.Text = Strings2.BoardResetDetected;
                    this.textBox_Error.Visible = true;
                }
            }

            this.radLabelElement_Status.Text = GetTimeElapsedStr(ref timeElapsed);
            this.radLabelElement_PointsCount.Text = StringHelper.Format("{0}: {1}", Strings2.Plot_VIPoints,
                                                                        this.m_objVIPoints.Count);
            this.chartUserControl1.AppendData(this.m_objVIPoints);
        }

        #region Helpers

        /// <summary>
        /// Builds the text from the Minutes and Seconds components. For example, 75 s gives a
        /// minutes part of 1 and a seconds part of 15, while 120 s gives only the minutes part.
        /// </summary>
        private static string GetTimeElapsedStr(ref TimeSpan ts)
        {
            string str = Strings2.Plot_TimeElapsed + ": ";
            // Uses component fields, so a time of exactly 0 s or 60 s shows no seconds text.
            if (ts.Minutes > 0)
                str += StringHelper.Format("{0} {1} ", ts.Minutes, Strings2.MinutesAbbr);
            if (ts.Seconds > 0)
                str += StringHelper.Format("{0} {1}", ts.Seconds, Strings2.Sec);
            return str;
        }

        #endregion

        private void m_RecoverTimer_Tick(object sender, EventArgs e)
        {
            // Toggled by m_RecoverTimer every 500 ms, this blinks the status label during
            // recovery; m_bShowStatusNext holds the blink phase.
            this.radLabelElement_Status.Visibility = this.m_bShowStatusNext
                                                         ? ElementVisibility.Visible
                                                         : ElementVisibility.Hidden;
            this.m_bShowStatusNext = !this.m_bShowStatusNext;
        }

        private bool IsModernWarrior(ToolNode toolObj)
        {
            // Release-ballistic tools count here only when the string has no gun or plug, and then
            // only the heartbeat voltage limit is drawn.
            bool bIsModernWarrior = toolObj.IsReleaseBallistic() &&
                                    !ActiveString.IsGunFound() &&
                                    !ActiveString.IsPlugFound();
            return bIsModernWarrior;
        }

        /// <summary>
        /// Both timers were created on components, so they are disposed with it once their handlers
        /// are detached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_RunTimer.Tick -= new EventHandler(this.ReadSPSData_Tick);
                this.m_RecoverTimer.Tick -= new EventHandler(this.m_RecoverTimer_Tick);
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the chart, the status strip with status, point-count and error labels, the three
        /// buttons and two text boxes, and applies the localized layout from resources. It sets the
        /// run timer to 150 ms and the recover timer to 500 ms, and wires the button, Load and
        /// FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(GunPlotForm));
            this.m_RunTimer = new System.Windows.Forms.Timer(this.components);
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.radLabelElement_Status = new Telerik.WinControls.UI.RadLabelElement();
            this.separator1 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.radLabelElement_PointsCount = new Telerik.WinControls.UI.RadLabelElement();
            this.separator2 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.radLabelElement_Error = new Telerik.WinControls.UI.RadLabelElement();
            this.m_RecoverTimer = new System.Windows.Forms.Timer(this.components);
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.radButton_Abort = new Telerik.WinControls.UI.RadButton();
            this.radButton_Skip = new Telerik.WinControls.UI.RadButton();
            this.radButton_Start = new Telerik.WinControls.UI.RadButton();
            this.textBox_Error = new System.Windows.Forms.TextBox();
            this.textBox_Info = new System.Windows.Forms.RichTextBox();
            this.chartUserControl1 = new RealtimeChartControl();
            ((System.ComponentModel.ISupportInitialize) (this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.radButton_Abort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.radButton_Skip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.radButton_Start)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this)).BeginInit();
            this.SuspendLayout();
            // 
            // m_RunTimer
            // 
            this.m_RunTimer.Interval = 150;
            this.m_RunTimer.Tick += new System.EventHandler(this.ReadSPSData_Tick);
            // 
            // radStatusStrip1
            // 
            resources.ApplyResources(this.radStatusStrip1, "statusBar");
            this.radStatusStrip1.Items.AddRange(new RadItem[] {
            this.radLabelElement_Status,
            this.separator1,
            this.radLabelElement_PointsCount,
            this.separator2,
            this.radLabelElement_Error});
            this.radStatusStrip1.Name = "statusBar";
            this.radStatusStrip1.RootElement.MaxSize = new System.Drawing.Size(0, 26);
            this.radStatusStrip1.RootElement.MinSize = new System.Drawing.Size(0, 26);
            this.radStatusStrip1.TabStop = false;
            this.radStatusStrip1.ThemeName = "Office2010Blue";
            // 
            // radLabelElement_Status
            // 
            resources.ApplyResources(this.radLabelElement_Status, "labelStatus");
            this.radLabelElement_Status.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabelElement_Status.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radLabelElement_Status.MaxSize = new System.Drawing.Size(330, 26);
            this.radLabelElement_Status.MinSize = new System.Drawing.Size(330, 26);
            this.radLabelElement_Status.Name = "labelStatus";
            this.radStatusStrip1.SetSpring(this.radLabelElement_Status, false);
            this.radLabelElement_Status.TextWrap = true;
            // 
            // separator1
            // 
            this.separator1.AccessibleDescription = "commandBarSeparator3";
            this.separator1.AccessibleName = "commandBarSeparator3";
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.radStatusStrip1.SetSpring(this.separator1, false);
            this.separator1.VisibleInOverflowMenu = false;
            // 
            // radLabelElement_PointsCount
            // 
            this.radLabelElement_PointsCount.AccessibleDescription = "Points: 0";
            this.radLabelElement_PointsCount.AccessibleName = "Points: 0";
            resources.ApplyResources(this.radLabelElement_PointsCount, "labelDataPoints");
            this.radLabelElement_PointsCount.MaxSize = new System.Drawing.Size(155, 26);
            this.radLabelElement_PointsCount.MinSize = new System.Drawing.Size(155, 26);
            this.radLabelElement_PointsCount.Name = "labelDataPoints";
            this.radStatusStrip1.SetSpring(this.radLabelElement_PointsCount, false);
            this.radLabelElement_PointsCount.TextWrap = true;
            // 
            // separator2
            // 
            this.separator2.AccessibleDescription = "commandBarSeparator1";
            this.separator2.AccessibleName = "commandBarSeparator1";
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            this.radStatusStrip1.SetSpring(this.separator2, false);
            this.separator2.VisibleInOverflowMenu = false;
            // 
            // radLabelElement_Error
            // 
            resources.ApplyResources(this.radLabelElement_Error, "labelError");
            this.radLabelElement_Error.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabelElement_Error.ForeColor = System.Drawing.Color.Red;
            this.radLabelElement_Error.Name = "labelError";
            this.radStatusStrip1.SetSpring(this.radLabelElement_Error, false);
            this.radLabelElement_Error.TextWrap = true;
            // 
            // m_RecoverTimer
            // 
            this.m_RecoverTimer.Interval = 500;
            this.m_RecoverTimer.Tick += new System.EventHandler(this.m_RecoverTimer_Tick);
            // 
            // radButton_Abort
            // 
            resources.ApplyResources(this.radButton_Abort, "buttonAbort");
            this.radButton_Abort.Name = "buttonAbort";
            this.radButton_Abort.ThemeName = "Office2010Blue";
            this.radButton_Abort.Click += new System.EventHandler(this.OnAbortButtonClicked);
            // 
            // radButton_Skip
            // 
            resources.ApplyResources(this.radButton_Skip, "buttonSkip");
            this.radButton_Skip.Name = "buttonSkip";
            this.radButton_Skip.ThemeName = "Office2010Blue";
            this.radButton_Skip.Click += new System.EventHandler(this.radButton_Skip_Click);
            // 
            // radButton_Start
            // 
            resources.ApplyResources(this.radButton_Start, "buttonRun");
            this.radButton_Start.Name = "buttonRun";
            this.radButton_Start.ThemeName = "Office2010Blue";
            this.radButton_Start.Click += new System.EventHandler(this.radButton_Start_Click);
            // 
            // textBox_Error
            // 
            resources.ApplyResources(this.textBox_Error, "textBoxError");
            this.textBox_Error.BackColor = System.Drawing.Color.Yellow;
            this.textBox_Error.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Error.ForeColor = System.Drawing.Color.Red;
            this.textBox_Error.Name = "textBoxError";
            this.textBox_Error.ReadOnly = true;
            this.textBox_Error.ShortcutsEnabled = false;
            this.textBox_Error.TabStop = false;
            // 
            // textBox_Info
            // 
            resources.ApplyResources(this.textBox_Info, "textBoxInfo");
            this.textBox_Info.BackColor = System.Drawing.SystemColors.Control;
            this.textBox_Info.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Info.Name = "textBoxInfo";
            this.textBox_Info.ReadOnly = true;
            this.textBox_Info.TabStop = false;
            // 
            // chartUserControl1
            // 
            resources.ApplyResources(this.chartUserControl1, "chart");
            this.chartUserControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.chartUserControl1.Name = "chart";
            this.chartUserControl1.TabStop = false;
            // 
            // GunPlotForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.textBox_Info);
            this.Controls.Add(this.textBox_Error);
            this.Controls.Add(this.radButton_Start);
            this.Controls.Add(this.radButton_Skip);
            this.Controls.Add(this.radButton_Abort);
            this.Controls.Add(this.chartUserControl1);
            this.Controls.Add(this.radStatusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormGunPlot";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(680, 660);
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_GunPlot_FormClosing);
            this.Load += new System.EventHandler(this.Form_GunPlot_Load);
            ((System.ComponentModel.ISupportInitialize) (this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.radButton_Abort)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.radButton_Skip)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.radButton_Start)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
