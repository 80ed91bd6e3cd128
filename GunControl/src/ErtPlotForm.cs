/*
 * A dialog that samples a power supply's voltage and current on a timer for up to twenty minutes,
 * plots both against elapsed time, and records each reading. On abort or timeout it ends the
 * sequence, writes the readings to disk and closes the port, in that order. The tick handler, the
 * query and end commands, and their completion callbacks share the m_response flag: each command
 * clears it, then busy-waits while pumping messages until its callback sets it. The button's text
 * doubles as the form's state: while it reads Abort, the capture is running and closing is
 * refused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.IO;
using System.Drawing.Drawing2D;
using Telerik.WinControls;
using Talvevex.CFSoftware;
using Talvevex.Communication;

namespace GunControl
{
    /// <summary>
    /// Dialog form. The constructor only stores its arguments. Load builds the chart, opens the
    /// port and starts the timer, and each later tick drives the capture.
    /// </summary>
    public class ErtPlotForm : RadForm
    {
        /// <summary>
        /// Headroom in volts added above a reading that exceeds the voltage axis. For example, a
        /// reading of 175 V against a 170 V maximum raises the maximum to 195.
        /// </summary>
        private const int CURVE_WID = 20;

        /// <summary>
        /// Base name of the CSV written by Save_VoltsI, without its extension, offered as the
        /// default name when saving the JPG. It stays empty when that save fails.
        /// </summary>
        private string m_fNameOnly = "";
        /// <summary>
        /// Completion flag shared by both commands. It is set false before a command is sent and
        /// true by that command's callback. Because there is only one flag, only one command may be
        /// outstanding at a time.
        /// </summary>
        private bool m_response;
        private PerfComPort m_perfCom = null;
        /// <summary>
        /// One voltage/current pair is added per successful query, and the pairs are written out
        /// once at the end of the capture. The initializer runs before the constructor body, so
        /// Program.ControlFire must already be set up when the form is created.
        /// </summary>
        private VIPointsFile m_vis = new VIPointsFile(Program.ControlFire.AppSettings.Data, Program.ControlFire.WarriorDepth);
        /// <summary>
        /// Only its ToString value is used, as part of the CSV file name prefix.
        /// </summary>
        private MotorizedReleaseToolNode m_rtNode = null;

        /// <summary>
        /// Both series share the time axis; current is plotted against the right axis and voltage
        /// against the left one.
        /// </summary>
        private LineSeries m_current = new LineSeries();
        private LineSeries m_volts = new LineSeries();
        private LinearAxis m_axisVolts = new LinearAxis();
        private LinearAxis m_axisCurrent = new LinearAxis();
        private DateTimeContinuousAxis m_axisTime = new DateTimeContinuousAxis();

        private static readonly System.Drawing.Font m_chartFont = new System.Drawing.Font("Segoe UI", 9.75F);
        /// <summary>
        /// Base of the time axis. Each point's X value is this plus the elapsed seconds, and only
        /// the minutes are shown in the labels. For example, 90 s elapsed gives the label "01".
        /// </summary>
        private static readonly DateTime CHART_ZERO = new DateTime(2014, 1, 1, 0, 0, 0);
        private const int MAX_TIME_SECONDS = 1200;
        private const double MAX_CURRENT_MA = 500;
        /// <summary>
        /// Bounds drawn as limit lines once the monitored external supply becomes the voltage
        /// source.
        /// </summary>
        private const int MAX_EXTPS_VOLTS = 150;
        private const int MIN_EXTPS_VOLTS = 90;
        /// <summary>
        /// m_abortPlot is written by the button and read by the tick handler. m_pss latches the
        /// first time the monitored supply wins, so the axis and limit lines switch only once.
        /// </summary>
        private bool m_mineralized, m_abortPlot, m_pss;

        /// <summary>
        /// vMin and vMax become limit lines, and vMax also sizes the voltage axis. The resistance
        /// is only displayed.
        /// </summary>
        public ErtPlotForm(bool mineralized, MotorizedReleaseToolNode rtNode, short vMin, short vMax, short resistance)
            : base()
        {
            InitializeComponent();
            m_mineralized = mineralized;
            m_rtNode = rtNode;
            m_vMin = vMin;
            m_vMax = vMax;
            m_resistance = resistance;
        }

        private void FormERTPlot_Load(object sender, EventArgs e)
        {
            try
            {
                this.BackColor = Program.FormBackColor;
                this.Text = this.Text + " - " + FileManager.Version;

                this.btnAbortContinue.Text = Strings2.Common_Abort;
                this.btnAbortContinue.Enabled = true;

                // The invariant culture keeps the number format independent of the operator's
                // regional settings.
                this.labelResistance.Text = Talvevex.Communication.StringHelper.Format("{0} {1} ohm", Strings2.HrtePlot_ApproxResistance, this.m_resistance.ToString(Talvevex.Communication.StringHelper.InvariantCulture));
                this.chart.BackColor = Program.FormBackColor;
                this.labelMode.Text = this.m_mineralized ? Strings2.HrtePlot_ReleaseMode : Strings2.HrtePlot_AttachMode;
                this.labelMode.ForeColor = (this.m_mineralized ? System.Drawing.Color.Red : System.Drawing.Color.Blue);
                Logger.WriteOperator(Talvevex.Communication.StringHelper.Format("{0} {1}", labelMode.Text, "Contoso Release Tool - Electronic"));

                toolTip1.SetToolTip(pictureBoxSave, Strings2.Common_SavesSnapshotOfPlotToJpg);

                // Must run after the constructor has stored m_vMax and m_vMin, which the axis and
                // limit lines read.
                this.InitializeChart();

                this.m_perfCom = new PerfComPort(Program.ControlFire.AppSettings.Data.ComPort);
                // Elapsed time for the limit check, the countdown and the X values is measured
                // from here. It is set right before the timer starts, so chart setup time is not
                // counted.
                m_startTime = DateTime.Now;

                // -0- Setup the timer for periodic update.
                timer1.Start();
            }
            catch (System.Exception ex)
            {
                // A failure during load is shown to the operator before the dialog is asked to
                // close; the button is given the close text first, as the closing handler refuses
                // while it reads Abort.
                Dialog.ShowError(ex.Message);
                this.btnAbortContinue.Text = Strings2.Common_CloseDialog;
                this.Close();
            }
        }

        /// <summary>
        /// Builds the chart. The time axis spans 0 to 1200 s with a major step of one minute.
        /// Current spans 0 to 500 mA, and voltage spans 0 to max(55, vMax + 10).
        /// </summary>
        private void InitializeChart()
        {
            this.chart.View.Margin = new Padding(0);
            this.chart.ShowPanZoom = false;
            this.chart.Area.View.Palette = new PrimaryChartPalette();
            this.chart.ShowTitle = false;
            this.chart.ChartElement.TitleElement.Font = m_chartFont;
            this.chart.ShowLegend = false;
            // Pinning the minimum and maximum sizes to the current size keeps the plot from being
            // resized with the form.
            this.chart.Area.Size = this.chart.Size;
            CartesianArea area = this.chart.GetArea<CartesianArea>();
            this.chart.MaximumSize = this.chart.Size;
            this.chart.MinimumSize = this.chart.Size;
            CartesianGrid grid = area.GetGrid<CartesianGrid>();
            grid.ForeColor = Color.FromArgb(235, 235, 235);
            grid.DrawVerticalStripes = false;
            grid.DrawHorizontalStripes = false;
            grid.DrawHorizontalFills = false;
            grid.DrawVerticalFills = false;
            area.ShowGrid = true;

            this.m_volts.DataPoints.Clear();
            this.m_current.DataPoints.Clear();
            this.m_axisTime.AxisType = Telerik.Charting.AxisType.First;
            this.m_axisTime.LabelFormat = "{0:mm}";
            this.m_axisTime.ShowLabels = true;
            this.m_axisTime.Title = Strings2.Common_TimeMin;
            this.m_axisTime.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.m_axisTime.PlotMode = Telerik.Charting.AxisPlotMode.OnTicks;
            this.m_axisTime.Minimum = CHART_ZERO;
            this.m_axisTime.Maximum = this.m_axisTime.Minimum.AddSeconds(MAX_TIME_SECONDS);
            this.m_axisTime.MajorStep = 1;
            this.m_axisTime.MajorStepUnit = Telerik.Charting.TimeInterval.Minute;
            this.m_axisTime.IsVisible = true;

            this.m_axisCurrent.AxisType = Telerik.Charting.AxisType.Second;
            this.m_axisCurrent.ShowLabels = true;
            this.m_axisCurrent.Title = Strings2.Common_Current + " mA";
            this.m_axisCurrent.Font = m_chartFont;
            this.m_axisCurrent.ForeColor = System.Drawing.Color.Red;
            this.m_axisCurrent.HorizontalLocation = Telerik.Charting.AxisHorizontalLocation.Right;
            this.m_axisCurrent.IsVisible = true;
            this.m_axisCurrent.Minimum = 0;
            this.m_axisCurrent.Maximum = MAX_CURRENT_MA;

            this.m_axisVolts.AxisType = Telerik.Charting.AxisType.Second;
            this.m_axisVolts.ShowLabels = true;
            this.m_axisVolts.MajorStep = 10;
            this.m_axisVolts.Title = Strings2.Common_Voltage;
            this.m_axisVolts.Font = m_chartFont;
            this.m_axisVolts.ForeColor = System.Drawing.Color.Blue;
            this.m_axisVolts.HorizontalLocation = Telerik.Charting.AxisHorizontalLocation.Left;
            this.m_axisVolts.IsVisible = true;
            this.m_axisVolts.Minimum = 0;
            // For example, vMax 40 gives an axis maximum of 55, while vMax 60 gives 70.
            this.m_axisVolts.Maximum = Math.Max(55, this.m_vMax + 10);

            this.m_volts.HorizontalAxis = this.m_axisTime;
            this.m_volts.VerticalAxis = this.m_axisVolts;
            this.m_volts.Name = "Voltage";
            this.m_volts.BorderWidth = 2;
            this.chart.Series.Add(this.m_volts);

            this.m_current.HorizontalAxis = this.m_axisTime;
            this.m_current.VerticalAxis = this.m_axisCurrent;
            this.m_current.Name = "Current";
            this.m_current.BorderWidth = 0.5F;
            this.chart.Series.Add(this.m_current);

            AddVoltLimits(Strings2.MinimumAbbrev, this.m_vMin);
            AddVoltLimits(Strings2.Common_Max, this.m_vMax);
        }

        /// <summary>
        /// Adds a horizontal line with a label on the voltage axis, in the axis colour. It is used
        /// both at setup and after the external-supply switch has cleared the earlier lines.
        /// </summary>
        private void AddVoltLimits(string limitName, int limitVolts)
        {
            CartesianGridLineAnnotation limit = new CartesianGridLineAnnotation();
            limit.Axis = this.m_axisVolts;
            limit.Value = limitVolts;
            limit.Label = Talvevex.Communication.StringHelper.Format("{0}: {1} V", limitName, limitVolts.ToString(Talvevex.Communication.StringHelper.InvariantCulture));
            limit.ForeColor = this.m_axisVolts.ForeColor;
            limit.BorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            limit.BorderWidth = 0.5F;
            this.chart.Annotations.Add(limit);
        }

        private void FormERTPlot_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // While the button still reads Abort, the capture is running, so closing is refused.
            // The window can only close after the final tick (or a failed load) has switched the
            // button to the close text.
            if (this.btnAbortContinue.Text == Strings2.Common_Abort)
            {
                e.Cancel = true;
                return;
            }
            // The timer is stopped in case the window closes while a tick is still pending. The
            // dialog then reports OK whether the capture was aborted or timed out.
            if (timer1.Enabled) timer1.Stop();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// In the close state this closes the form. Otherwise it disables itself, so the abort can
        /// be requested only once, and raises m_abortPlot for the next tick to act on.
        /// </summary>
        private void btnAbortContinue_Click(object sender, EventArgs e)
        {
            if (this.btnAbortContinue.Text == Strings2.Common_CloseDialog)
            {
                this.Close();
                return;
            }
            this.btnAbortContinue.Enabled = false;
            this.m_abortPlot = true;
            this.labelStatus.Text = Strings2.PleaseWait;
        }

        private DateTime m_startTime;
        /// <summary>
        /// The timer is stopped first because QueryPS pumps messages with Application.DoEvents,
        /// which could otherwise dispatch a nested Tick while a query is still outstanding. The
        /// timer is restarted only on the continue path, so the termination path below runs once.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // -0- Stop the timer while processing.
            timer1.Stop();

            // -1- Check if time expired.
            System.TimeSpan ts = System.DateTime.Now - this.m_startTime;
            // MAX_TIME_SECONDS is the twenty-minute limit of the capture. An abort request
            // is only acted on here, at the next tick, never in the click handler.
            if (!m_abortPlot && (ts.TotalSeconds < MAX_TIME_SECONDS))
            {
                // -1- Do regular update.
                this.QueryPS();

                // -2- Restart the timer.
                timer1.Start();
                // The next Tick can only arrive after QueryPS has returned.
                return;
            }

            // -2' we are here because the plot must be terminated.
            this.btnAbortContinue.Enabled = false;
            // EndSequence must run before the port is closed below, because it sends its command
            // over that port. Saving in between means a slow disk write happens with the supply
            // already stopped.
            this.labelStatus.Text = Strings2.PleaseWait;

            // -3- Tell the TG to stop the collection.
            this.EndSequence();

            // -4- Save the VI points to disk.
            this.Save_VoltsI();

            // -5- Show command is processing.
            if (this.m_perfCom != null) this.m_perfCom.Close();
            this.labelStatus.Text = Strings2.Plot_DataCaptureDone;
            this.labelStatus.Visibility = ElementVisibility.Visible;

            // -6- reset button.
            this.btnAbortContinue.Enabled = true;
            // Once the text changes, the closing handler allows the window to close.
            this.btnAbortContinue.Text = Strings2.Common_CloseDialog;

            // -7- Show save button.
            this.pictureBoxSave.Visible = true;
        }

        /// <summary>
        /// Builds a prefix from the active string's name, the node and the mode, and asks for a CSV
        /// name. A false return is reported as the maximum number of plots being reached. Errors
        /// are shown and logged but not rethrown, so the final tick still closes the port and
        /// resets the button.
        /// </summary>
        private void Save_VoltsI()
        {
            string fName = "";
            try
            {
                // -1- Reset the copy file name.
                String ccFile = String.Format("{0}_{1}_{2}_", Program.ControlFire.ActiveString.Name, m_rtNode.ToString(), this.m_mineralized ? "release" : "attach");
                // -2- See if the file for saving the string data is there.   If, it is not then get out... this case is an operator copy.
                if (Program.ControlFire.ActiveString.GetCsvFileName(ccFile, ref fName))
                {
                    Logger.WriteOperator(Talvevex.Communication.StringHelper.Format("Saving {0} V/I points to {1}", m_vis.Count, Path.GetFileName(fName)));
                    // -3- Write the recorded VI points to disk file.
                    m_vis.Save(fName);
                    this.m_fNameOnly = Path.GetFileNameWithoutExtension(fName);
                }
                else
                {
                    string s = Talvevex.Communication.StringHelper.Format("{0} {1}", Strings2.Plot_UnableToSaveTheVIData, Strings2.Plot_MaxPlotsReached);
                    Logger.WriteOperator(s);
                    Dialog.ShowError(s);
                }
            }
            catch (System.Exception eSave)
            {
                string s = Talvevex.Communication.StringHelper.Format("{0} {1}", Strings2.Plot_UnableToSaveTheVIData, eSave.Message);
                Logger.WriteOperator(s);
                Dialog.ShowError(s);
            }
        }

        /// <summary>
        /// Any exception is only shown to the operator, so the caller goes on to save and close
        /// regardless.
        /// </summary>
        private void EndSequence()
        {
            try
            {
                this.m_response = false;
                // Constructing the sequence object issues the end command. The loop then waits for
                // CommandComplete to set m_response, handling the UI's messages so that a
                // completion invoked from another thread can run.
                SequenceEnd cmdObject = new SequenceEnd(this.m_perfCom, this.CommandComplete);
                while (!this.m_response) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
            }
            catch (System.Exception ex)
            {
                Dialog.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// If called off the UI thread, this re-invokes itself synchronously on the UI thread, so
        /// m_response is only ever set there, where the waiting loop reads it.
        /// </summary>
        private void CommandComplete(object sender, SequenceEventArgs e)
        {
            if (this.btnAbortContinue.InvokeRequired)
            {
                EventHandler<SequenceEventArgs> cmdComplete = new EventHandler<SequenceEventArgs>(this.CommandComplete);
                this.Invoke(cmdComplete, new object[] { cmdComplete, e });
                return;
            }
            this.m_response = true;
        }

        private short m_vMax;
        private short m_vMin;
        private short m_resistance;

        /// <summary>
        /// Follows the same wait pattern as EndSequence with a 2 ms sleep. Errors go to the
        /// operator log instead of a dialog, and the next tick simply queries again.
        /// </summary>
        private void QueryPS()
        {
            try
            {
                // -0- Reset the end command response.
                this.m_response = false;

                SequenceQueryVI cmdObject = new SequenceQueryVI(this.m_perfCom, this.QueryCommandComplete);

                while (!this.m_response) { Application.DoEvents(); System.Threading.Thread.Sleep(2); }
            }
            catch (System.Exception ex)
            {
                Logger.ShowOperator(ex.Message);
            }
        }

        /// <summary>
        /// Runs on the UI thread, marshalled the same way as CommandComplete. Only a passed query
        /// adds a point. The finally block releases QueryPS's wait whatever happens inside the try.
        /// </summary>
        private void QueryCommandComplete(object sender, PSEventArgs e)
        {
            if (this.labelMode.InvokeRequired)
            {
                EventHandler<PSEventArgs> cmdComplete = new EventHandler<PSEventArgs>(this.QueryCommandComplete);
                this.Invoke(cmdComplete, new object[] { cmdComplete, e });
                return;
            }

            try
            {
                if (e.Passed)
                {
                    TimeSpan ts = System.DateTime.Now - this.m_startTime;
                    // Countdown example: 75 s elapsed leaves 1125 s, shown as 18m 45s. An overrun
                    // is clamped to 0.
                    int timeLeft = MAX_TIME_SECONDS - (int)ts.TotalSeconds;
                    TimeSpan ts2 = new TimeSpan(0, 0, timeLeft >= 0 ? timeLeft : 0);
                    labelStatus.Text = Talvevex.Communication.StringHelper.Format("{0} {1}m {2}s", Strings2.GunControl_TimeLeft, ts2.Minutes, ts2.Seconds);

                    float volts, currentmA;
                    SPSPanelData panelData = Program.DataDisplay.GetPanelDataSnapshot() ?? new SPSPanelData();
                    float vMonitor = Math.Abs(panelData.Voltage);
                    float vQueried = Math.Abs(e.Voltage);

                    // use max of SP PS voltage or external PS voltage
                    if (panelData.IsFireEnabled && !panelData.IsPositive && vMonitor >= vQueried)
                    {
                        // -0- Show the PS.
                        if (!m_pss)
                        {
                            m_pss = true;
                            // Removes the vMin and vMax lines and replaces them with the
                            // external-supply bounds on a 0 to 170 V axis.
                            chart.Annotations.Clear();
                            m_axisVolts.Maximum = 170;
                            AddVoltLimits(Strings2.MaxExternalPS, MAX_EXTPS_VOLTS);
                            AddVoltLimits(Strings2.MinExternalPS, MIN_EXTPS_VOLTS);
                        }

                        // -1- Log the voltage read value and current value as read during 'FIRE'
                        volts = vMonitor;
                        currentmA = 0;
                        this.labelCurrent.ForeColor = System.Drawing.Color.Red;
                        this.labelCurrent.Text = Strings2.MonitorSecondarySupplyCurrent;
                        this.m_vis.Add(volts, currentmA);
                        // Only this branch grows the axis; queried readings stay within the
                        // maximum set at setup.
                        if (m_axisVolts.Maximum < volts) m_axisVolts.Maximum = volts + CURVE_WID;
                    }
                    else
                    {
                        // -1- Log the voltage read value and current value as read during 'QUERY'
                        volts = vQueried;
                        currentmA = Math.Abs(e.CurrentNow);
                        this.labelCurrent.ForeColor = System.Drawing.Color.Black;
                        // The cast drops the fraction, so 123.7 mA shows as 123.
                        this.labelCurrent.Text = Talvevex.Communication.StringHelper.Format("{0} mA", (ushort)currentmA);
                        this.m_vis.Add(volts, currentmA);
                    }
                    this.labelVoltage.Text = Talvevex.Communication.StringHelper.Format("{0} V", (ushort)volts);

                    // -1- Get the time from the start in seconds.   Add it to the 'start' time.
                    DateTime dateTime = CHART_ZERO.AddSeconds(ts.TotalSeconds);
                    this.m_current.DataPoints.Add(new Telerik.Charting.CategoricalDataPoint(currentmA, dateTime));
                    this.m_volts.DataPoints.Add(new Telerik.Charting.CategoricalDataPoint(volts, dateTime));
                }
            }
            catch
            {
            }
            finally
            {
                this.m_response = true;
            }

        }

        private void chart_ContextMenuOpening(object sender, ChartViewContextMenuOpeningEventArgs e)
        {
            // Cancelling suppresses the chart's built-in context menu.
            e.Cancel = true;
        }

        /// <summary>
        /// Renders the chart at its own size into a bitmap and saves it as JPEG under a name the
        /// operator picks. Cancelling the dialog writes nothing.
        /// </summary>
        private void pictureBoxSave_Click(object sender, EventArgs e)
        {
            try
            {
                using (System.Drawing.Bitmap bmap = new System.Drawing.Bitmap(this.chart.Width, this.chart.Height))
                {
                    // -0- Draw the control part of the chart.
                    this.chart.DrawToBitmap(bmap, this.chart.ClientRectangle);
                    using (System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog())
                    {
                        saveFileDialog1.FileName = this.m_fNameOnly;
                        saveFileDialog1.DefaultExt = "jpg";
                        saveFileDialog1.Filter = "JPG|*.jpg";
                        saveFileDialog1.Title = Strings2.SavePlot;
                        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            bmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                            saveFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(saveFileDialog1.FileName);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Dialog.ShowError(ex.Message);
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The series and axes were created by field initializers, not added to components, so they
        /// are disposed here explicitly. Components is assigned at the start of
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.timer1.Tick -= new System.EventHandler(this.timer1_Tick);
                this.btnAbortContinue.Click -= new System.EventHandler(this.btnAbortContinue_Click);
                this.m_current.DataPoints.Clear();
                this.m_current.Dispose();
                this.m_volts.DataPoints.Clear();
                this.m_volts.Dispose();
                this.m_axisVolts.Dispose();
                this.m_axisCurrent.Dispose();
                this.m_axisTime.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Sizes and text come from the form's resources. The Tick, Click,
        /// ContextMenuOpening, FormClosing and Load handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErtPlotForm));
            Telerik.WinControls.UI.CartesianArea cartesianArea1 = new Telerik.WinControls.UI.CartesianArea();
            this.statusBar = new Telerik.WinControls.UI.RadStatusStrip();
            this.labelStatus = new Telerik.WinControls.UI.RadLabelElement();
            this.separator1 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.labelVoltage = new Telerik.WinControls.UI.RadLabelElement();
            this.separator2 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.labelCurrent = new Telerik.WinControls.UI.RadLabelElement();
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.labelMode = new System.Windows.Forms.Label();
            this.chart = new Telerik.WinControls.UI.RadChartView();
            this.labelResistance = new System.Windows.Forms.Label();
            this.pictureBoxSave = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnAbortContinue = new Telerik.WinControls.UI.RadButton();
            this.labelToolName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbortContinue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.labelStatus,
            this.separator1,
            this.labelVoltage,
            this.separator2,
            this.labelCurrent});
            this.statusBar.Name = "statusBar";
            this.statusBar.RootElement.MaxSize = new System.Drawing.Size(0, 26);
            this.statusBar.RootElement.MinSize = new System.Drawing.Size(0, 26);
            this.statusBar.TabStop = false;
            this.statusBar.ThemeName = "Office2010Blue";
            this.toolTip1.SetToolTip(this.statusBar, resources.GetString("statusBar.ToolTip"));
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelStatus.MaxSize = new System.Drawing.Size(180, 26);
            this.labelStatus.MinSize = new System.Drawing.Size(180, 26);
            this.labelStatus.Name = "labelStatus";
            this.statusBar.SetSpring(this.labelStatus, false);
            this.labelStatus.TextWrap = true;
            // 
            // separator1
            // 
            this.separator1.AccessibleDescription = "separator1";
            this.separator1.AccessibleName = "separator1";
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.DisabledTextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.separator1.Name = "separator1";
            this.statusBar.SetSpring(this.separator1, false);
            this.separator1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.separator1.VisibleInOverflowMenu = false;
            // 
            // labelVoltage
            // 
            this.labelVoltage.AccessibleDescription = "labelVoltage";
            this.labelVoltage.AccessibleName = "labelVoltage";
            resources.ApplyResources(this.labelVoltage, "labelVoltage");
            this.labelVoltage.MaxSize = new System.Drawing.Size(60, 26);
            this.labelVoltage.MinSize = new System.Drawing.Size(60, 26);
            this.labelVoltage.Name = "labelVoltage";
            this.statusBar.SetSpring(this.labelVoltage, false);
            this.labelVoltage.TextWrap = true;
            // 
            // separator2
            // 
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            this.statusBar.SetSpring(this.separator2, false);
            this.separator2.VisibleInOverflowMenu = false;
            // 
            // labelCurrent
            // 
            resources.ApplyResources(this.labelCurrent, "labelCurrent");
            this.labelCurrent.MaxSize = new System.Drawing.Size(0, 26);
            this.labelCurrent.MinSize = new System.Drawing.Size(60, 26);
            this.labelCurrent.Name = "labelCurrent";
            this.statusBar.SetSpring(this.labelCurrent, false);
            this.labelCurrent.TextWrap = true;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // labelMode
            // 
            resources.ApplyResources(this.labelMode, "labelMode");
            this.labelMode.ForeColor = System.Drawing.Color.Red;
            this.labelMode.Name = "labelMode";
            this.toolTip1.SetToolTip(this.labelMode, resources.GetString("labelMode.ToolTip"));
            // 
            // chart
            // 
            resources.ApplyResources(this.chart, "chart");
            this.chart.AreaDesign = cartesianArea1;
            this.chart.Name = "chart";
            this.chart.ShowGrid = false;
            this.toolTip1.SetToolTip(this.chart, resources.GetString("chart.ToolTip"));
            this.chart.ContextMenuOpening += new Telerik.WinControls.UI.ChartViewContextMenuOpeningEventHandler(this.chart_ContextMenuOpening);
            // 
            // labelResistance
            // 
            resources.ApplyResources(this.labelResistance, "labelResistance");
            this.labelResistance.ForeColor = System.Drawing.Color.Black;
            this.labelResistance.Name = "labelResistance";
            this.toolTip1.SetToolTip(this.labelResistance, resources.GetString("labelResistance.ToolTip"));
            // 
            // pictureBoxSave
            // 
            resources.ApplyResources(this.pictureBoxSave, "pictureBoxSave");
            this.pictureBoxSave.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxSave.Image = ImageResources.Save;
            this.pictureBoxSave.Name = "pictureBoxSave";
            this.pictureBoxSave.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxSave, resources.GetString("pictureBoxSave.ToolTip"));
            this.pictureBoxSave.Click += new System.EventHandler(this.pictureBoxSave_Click);
            // 
            // btnAbortContinue
            // 
            resources.ApplyResources(this.btnAbortContinue, "buttonAbortContinue");
            this.btnAbortContinue.Name = "buttonAbortContinue";
            this.btnAbortContinue.ThemeName = "Office2010Blue";
            this.toolTip1.SetToolTip(this.btnAbortContinue, resources.GetString("buttonAbortContinue.ToolTip"));
            this.btnAbortContinue.Click += new System.EventHandler(this.btnAbortContinue_Click);
            // 
            // labelToolName
            // 
            resources.ApplyResources(this.labelToolName, "labelToolName");
            this.labelToolName.ForeColor = System.Drawing.Color.Black;
            this.labelToolName.Name = "labelToolName";
            this.toolTip1.SetToolTip(this.labelToolName, resources.GetString("labelToolName.ToolTip"));
            // 
            // ErtPlotForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.labelToolName);
            this.Controls.Add(this.btnAbortContinue);
            this.Controls.Add(this.pictureBoxSave);
            this.Controls.Add(this.labelResistance);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.labelMode);
            this.Controls.Add(this.statusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormERTPlot";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(800, 600);
            this.ThemeName = "Office2010Blue";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormERTPlot_FormClosing);
            this.Load += new System.EventHandler(this.FormERTPlot_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbortContinue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadStatusStrip statusBar;
        private Telerik.WinControls.UI.RadLabelElement labelStatus;
        private Telerik.WinControls.UI.CommandBarSeparator separator1;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, which lets the tick handler update
        /// controls directly.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private Telerik.WinControls.UI.RadLabelElement labelVoltage;
        private Telerik.WinControls.UI.RadLabelElement labelCurrent;
        private Telerik.WinControls.UI.CommandBarSeparator separator2;
        private System.Windows.Forms.Label labelMode;
        private Telerik.WinControls.UI.RadChartView chart;
        private System.Windows.Forms.Label labelResistance;
        private System.Windows.Forms.PictureBox pictureBoxSave;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadButton btnAbortContinue;
        private System.Windows.Forms.Label labelToolName;
    }
}
