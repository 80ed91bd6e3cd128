/*
 * Plots a recorded voltage and current file as line series over a shared elapsed-time axis, with
 * optional depth and a resistance series derived by dividing volts by amps. The constructor builds
 * the designer controls, then sets up the axes, series, trackball and tooltips, and wires the menu
 * handlers. LoadFile clears every series, reads a VIPointCollection, picks the time scale from the
 * last sample, fills the series with NaN gap points inserted after long pauses, and only then
 * shows the axes and buttons. Context menu items toggle the trackball, depth and resistance, or
 * set the volts and amps axis maxima, after which the subclass's OnScaleChanged runs. The zoom
 * buttons step the horizontal zoom width by 2, held between 1 and 100.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.Charting;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace GunControl
{
    public abstract partial class ControlChartBase : UserControl
    {
        #region Constants

        /// <summary>
        /// The MIN and MAX pairs bound the values the max-amps and max-volts prompts accept; each
        /// MAX also becomes the starting axis maximum in the constructor.
        /// </summary>
        private const double MIN_AMPS = 0.2;
        /// <summary>
        /// These strings are both series names and unit suffixes; the trackball handler tells the
        /// series apart by name, so all four must stay distinct.
        /// </summary>
        private const string AMPS_STRING = "A";
        private const double MAX_AMPS = 5;
        private const string DEPTH_STRING = "Depth";
        private const string OHMS_STRING = "Ω";
        private const double MIN_VOLTS = 50;
        private const double MAX_VOLTS = 500;
        private const string VOLTS_STRING = "V";

        #endregion Constants

        #region Public Events

        public EventHandler<EventArgs> ChartChanged = null;

        #endregion Public Events

        #region Fields

        /// <summary>
        /// Depth and resistance axes stay hidden until a file with depth loads or the resistance
        /// item is checked.
        /// </summary>
        private readonly LinearAxis axisDepth = new LinearAxis();
        private readonly LinearAxis axisOhms = new LinearAxis();

        private readonly LinearAxis axisCurrent = new LinearAxis();

        private readonly LinearAxis axisVoltage = new LinearAxis();

        private readonly LineSeries depth = new LineSeries();

        /// <summary>
        /// Unlike the other three series, this one is not added to the chart during setup; the
        /// resistance toggle adds and removes it.
        /// </summary>
        private readonly LineSeries ohms = new LineSeries();

        private readonly LineSeries seriesAmps = new LineSeries();

        private readonly LineSeries seriesVolts = new LineSeries();

        /// <summary>
        /// Categories on this axis are DateTimes built as TimeBase plus a sample's time in seconds,
        /// so the axis reads as elapsed time.
        /// </summary>
        private readonly DateTimeContinuousAxis timeAxis = new DateTimeContinuousAxis();

        /// <summary>
        /// Added to the chart in InitializeChartView and then added or removed by the trackball
        /// menu item.
        /// </summary>
        private readonly ChartTrackballController myChartTrackballController = new ChartTrackballController();

        #endregion Fields

        #region Constructors
        
        protected ControlChartBase()
        {
            // Must run first, because the chart setup and tooltips below use the controls it
            // creates.
            InitializeComponent();
            InitializeChartView();
            InitializeToolTips();
            menuItemMaxAmps.Click += MenuItemMaxAmps_Click;
            menuItemMaxVolts.Click += MenuItemMaxVolts_Click;
            menuItemDepth.ToggleStateChanged += MenuItemDepth_ToggleStateChanged;
            menuItemTrackball.ToggleStateChanged += MenuItemTrackball_ToggleStateChanged;
            menuItemResistance.ToggleStateChanged += MenuItemResistance_ToggleStateChanged;
            // Starts the axes at the top of each prompt range, 5 A and 500 V.
            axisCurrent.Maximum = MAX_AMPS;
            axisVoltage.Maximum = MAX_VOLTS;
        }

        #endregion Constructors

        #region Properties

        protected Telerik.WinControls.UI.DateTimeContinuousAxis TimeAxis
        {
            get
            {
                return this.timeAxis;
            }
        }
       

        protected Telerik.WinControls.UI.LinearAxis VoltsAxis
        {
            get
            {
                return this.axisVoltage;
            }
        }

        protected Telerik.WinControls.UI.LinearAxis AmpsAxis
        {
            get
            {
                return this.axisCurrent;
            }
        }

        /// <summary>
        /// Also shown by LoadFile once a file has loaded.
        /// </summary>
        protected bool OpenPictureVisible
        {
            get { return this.pictureBoxOpen.Visible; }
            set { this.pictureBoxOpen.Visible = value; }
        }

        /// <summary>
        /// Assigned in LoadFile only after the file opens, and used as the default name in the
        /// snapshot save dialog.
        /// </summary>
        public string FileName { get; protected set; }

        /// <summary>
        /// Horizontal zoom factor of the chart view; 1 means unzoomed.
        /// </summary>
        private double ZoomWidth
        {
            get { return ((IChartView)this.chart.View).ZoomWidth; }
        }

        /// <summary>
        /// 50 feet expressed in the current depth unit: 50 when depth is shown in feet, otherwise
        /// the metre equivalent. LoadFile pads both ends of the depth axis by this amount.
        /// </summary>
        private static float DepthMargin
        {
            get
            {
                return Program.ControlFire.AppSettings.Data.IsDepthInFeet ? 50f : DepthConverter.FeetToMeters(50f);
            }
        }

        #endregion Properties

        #region Methods

        private static readonly Font SegoeUI8_5 = new Font("Segoe UI", 8.5f);
        private static readonly Font SegoeUI9_75 = new Font("Segoe UI", 9.75f);
        /// <summary>
        /// Fixed origin for the time axis; labels and trackball text read only the minute, second
        /// and millisecond parts of offsets from it.
        /// </summary>
        private static readonly DateTime TimeBase = new DateTime(2014, 1, 1, 0, 0, 0);

        /// <summary>
        /// Wired to the open picture box's Click event in InitializeComponent.
        /// </summary>
        public abstract void OnOpenClicked(object sender, EventArgs e);

        /// <summary>
        /// Called after the user sets a new maximum for the volts or amps axis.
        /// </summary>
        public abstract void OnScaleChanged();

        private void InitializeChartView()
        {
            this.chart.View.Margin = new System.Windows.Forms.Padding(0);
            this.chart.ShowPanZoom = true;
            ((Telerik.WinControls.UI.UIChartElement)(this.chart.Area)).View.Palette = new PrimaryChartPalette();
            this.chart.ShowTitle = true;
            ((Telerik.WinControls.VisualElement)(this.chart.ChartElement.TitleElement)).Font = SegoeUI9_75;
            this.chart.ShowLegend = false;
            ((Telerik.WinControls.UI.UIChartElement)(this.chart.Area)).Size = this.chart.Size;
            var area = this.chart.GetArea<Telerik.WinControls.UI.CartesianArea>();
            this.chart.MaximumSize = this.chart.Size;
            this.chart.MinimumSize = this.chart.Size;

            var grid = area.GetGrid<Telerik.WinControls.UI.CartesianGrid>();
            grid.ForeColor = Color.FromArgb(235, 235, 235);
            grid.DrawVerticalStripes = false;
            grid.DrawHorizontalStripes = false;
            grid.DrawHorizontalFills = false;
            grid.DrawVerticalFills = false;
            area.ShowGrid = true;

            // Controllers
            this.chart.Controllers.Add(this.myChartTrackballController);
            // Subscribed once here; Dispose unsubscribes it.
            myChartTrackballController.TextNeeded += MyChartTrackballController_TextNeeded;

            // Time axis
            this.TimeAxis.AxisType = Telerik.Charting.AxisType.First;
            this.TimeAxis.ShowLabels = true;
            this.TimeAxis.Font = SegoeUI8_5;
            this.TimeAxis.PlotMode = Telerik.Charting.AxisPlotMode.OnTicks;
            // The axis starts at time zero; LoadFile sets the end for each file.
            this.TimeAxis.Minimum = TimeBase;
            this.TimeAxis.IsVisible = false;

            // Value axes

            //1 Left
            this.VoltsAxis.AxisType = Telerik.Charting.AxisType.Second;
            // With the default 500 V maximum this gives ten major steps.
            this.VoltsAxis.MajorStep = 50;
            this.VoltsAxis.Title = Strings2.Common_Voltage + " " + VOLTS_STRING;
            this.VoltsAxis.Font = SegoeUI9_75;
            this.VoltsAxis.ForeColor = System.Drawing.Color.Blue;
            this.VoltsAxis.IsVisible = false;

            //2 Right
            this.AmpsAxis.AxisType = Telerik.Charting.AxisType.Second;
            // With the default 5 A maximum this also gives ten major steps.
            this.AmpsAxis.MajorStep = 0.5;
            this.AmpsAxis.Title = Strings2.Common_Current + " " + AMPS_STRING;
            this.AmpsAxis.Font = SegoeUI9_75;
            this.AmpsAxis.ForeColor = System.Drawing.Color.Red;
            this.AmpsAxis.HorizontalLocation = Telerik.Charting.AxisHorizontalLocation.Right;
            this.AmpsAxis.IsVisible = false;

            // 3 Depth
            this.axisDepth.AxisType = Telerik.Charting.AxisType.Second;
            this.axisDepth.Font = SegoeUI9_75;
            this.axisDepth.ForeColor = System.Drawing.Color.Green;
            this.axisDepth.HorizontalLocation = Telerik.Charting.AxisHorizontalLocation.Left;
            this.axisDepth.IsVisible = false;

            // 4 Resistance
            this.axisOhms.AxisType = Telerik.Charting.AxisType.Second;
            this.axisOhms.Title = Strings2.Resistance + " " + OHMS_STRING;
            this.axisOhms.Font = SegoeUI9_75;
            this.axisOhms.ForeColor = System.Drawing.Color.Gray;
            this.axisOhms.HorizontalLocation = Telerik.Charting.AxisHorizontalLocation.Left;
            this.axisOhms.IsVisible = false;

            // Series
            this.seriesVolts.HorizontalAxis = this.TimeAxis;
            this.seriesVolts.VerticalAxis = this.VoltsAxis;
            this.seriesVolts.Name = VOLTS_STRING;
            this.chart.Series.Add(this.seriesVolts);

            this.seriesAmps.HorizontalAxis = this.TimeAxis;
            this.seriesAmps.VerticalAxis = this.AmpsAxis;
            this.seriesAmps.Name = AMPS_STRING;
            this.chart.Series.Add(this.seriesAmps);

            this.depth.HorizontalAxis = this.TimeAxis;
            this.depth.VerticalAxis = this.axisDepth;
            this.depth.Name = DEPTH_STRING;
            this.chart.Series.Add(this.depth);

            // Configured but not added to the chart; see the resistance toggle.
            this.ohms.HorizontalAxis = this.TimeAxis;
            this.ohms.VerticalAxis = this.axisOhms;
            this.ohms.Name = OHMS_STRING;
        }

        private void InitializeToolTips()
        {
            toolTip.SetToolTip(this.pictureBoxOpen, Strings2.OpensPlot);
            toolTip.SetToolTip(this.pictureBoxSave, Strings2.Common_SavesSnapshotOfPlotToJpg);
            toolTip.SetToolTip(this.pictureBoxZoomIn, Strings2.ZoomsPlotIn);
            toolTip.SetToolTip(this.pictureBoxZoomOut, Strings2.ZoomsPlotOut);
        }

        /// <summary>
        /// Does nothing if the file does not exist. Any failure during the load is shown,
        /// leaving the chart in whatever partial state it had reached.
        /// </summary>
        public virtual void LoadFile(string fileName, string title)
        {
            try
            {
                // A missing file returns quietly, with the chart and FileName unchanged.
                if (File.Exists(fileName))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    this.Visible = true;

                    // Series are cleared before the file is read, so a failed open leaves the
                    // chart empty.
                    this.seriesVolts.DataPoints.Clear();
                    this.seriesAmps.DataPoints.Clear();
                    this.depth.DataPoints.Clear();
                    this.ohms.DataPoints.Clear();

                    var points = new VIPointCollection();
                    points.Open(fileName);
                    // Set only after Open returns, so a file that fails to open never becomes the
                    // save default.
                    FileName = fileName;
                    this.chart.Title = title;

                    // The last sample's time, truncated to whole seconds, sets the axis end and
                    // picks the label scale. Over 60 s gives minute ticks, over 30 s gives
                    // 2-second ticks, otherwise 1-second ticks. An empty file makes this index -1
                    // and throws; the catch below then leaves the chart cleared and shows the
                    // error.
                    int lastTime = (int)points[points.Count - 1].Time;
                    // Example: a last sample at 45.7 s truncates to 45, sets the axis end at
                    // TimeBase plus 45 s and selects 2-second ticks.
                    this.TimeAxis.Maximum = TimeBase.AddSeconds(lastTime);
                    if (lastTime > 60)
                    {
                        this.TimeAxis.MajorStep = 1;
                        this.TimeAxis.MajorStepUnit = TimeInterval.Minute;
                        this.TimeAxis.LabelFormat = "{0:mm}";
                        this.TimeAxis.Title = Strings2.Common_TimeMin;
                    }
                    else if (lastTime > 30)
                    {
                        this.TimeAxis.MajorStep = 2;
                        this.TimeAxis.MajorStepUnit = TimeInterval.Second;
                        this.TimeAxis.LabelFormat = "{0:s.FF}";
                        this.TimeAxis.Title = Strings2.Time + " " + Strings2.Sec;
                    }
                    else
                    {
                        this.TimeAxis.MajorStep = 1;
                        this.TimeAxis.MajorStepUnit = TimeInterval.Second;
                        this.TimeAxis.LabelFormat = "{0:s.FF}";
                        this.TimeAxis.Title = Strings2.Time + " " + Strings2.Sec;
                    }

                    // Seeded from the first sample at i == 0; they stay 0 when the file has no
                    // depth.
                    float minDepth = 0f;
                    float maxDepth = 0f;
                    for (int i = 0; i < points.Count; i++)
                    {
                        // May insert a NaN point right after i; the loop re-reads points.Count, so
                        // that point is plotted at i + 1, and its NaN values stop InsertGap from
                        // inserting again after it.
                        InsertGap(points, i);
                        VIPoint point = points[i];
                        DateTime time = TimeBase.AddSeconds(point.Time);
                        // Current is divided by 1000 for the amps axis, so 2500 plots as 2.5.
                        // Resistance is volts over that value, e.g. 300 / 2.5 = 120; zero current
                        // plots 0 rather than dividing by zero.
                        double amps = point.Current / 1000f;
                        double resistance = amps == 0 ? 0 : point.Voltage / amps;

                        this.seriesVolts.DataPoints.Add(new CategoricalDataPoint(point.Voltage, time));
                        this.seriesAmps.DataPoints.Add(new CategoricalDataPoint(amps, time));
                        this.ohms.DataPoints.Add(new CategoricalDataPoint(resistance, time));

                        // Without depth the depth series stays empty, which later hides the depth
                        // axis, the depth menu item and the depth trackball line.
                        if (points.IsDepthEnabled)
                        {
                            float depthValue = Program.ControlFire.AppSettings.Data.IsDepthInFeet
                                ? DepthConverter.InchesToFeet(point.DepthInInches)
                                : DepthConverter.InchesToMeters(point.DepthInInches);
                            if (i == 0)
                            {
                                minDepth = maxDepth = depthValue;
                            }
                            else
                            {
                                if (depthValue < minDepth)
                                    minDepth = depthValue;
                                if (depthValue > maxDepth)
                                    maxDepth = depthValue;
                            }
                            this.depth.DataPoints.Add(new CategoricalDataPoint(depthValue, time));
                        }
                    }

                    if (this.depth.DataPoints.Count > 0)
                    {
                        // A flat depth trace gets a 10-unit span so the axis has a range; in feet,
                        // a constant 100 gives an axis from 50 to 160.
                        if (minDepth == maxDepth)
                            maxDepth = minDepth + 10f;
                        this.axisDepth.Minimum = minDepth - DepthMargin;
                        this.axisDepth.Maximum = maxDepth + DepthMargin;
                        this.axisDepth.Title = Strings2.ControlChart_Depth + " " + Program.ControlFire.AppSettings.Data.DepthUnit;
                    }

                    // Revealed only after the series are filled, so a load that throws leaves the
                    // axes as they were.
                    this.axisDepth.IsVisible = this.depth.DataPoints.Count > 0;
                    this.TimeAxis.IsVisible = true;
                    this.AmpsAxis.IsVisible = true;
                    this.VoltsAxis.IsVisible = true;
                    OpenPictureVisible = true;
                    this.pictureBoxSave.Visible = true;
                    // Refreshes the zoom button visibility for the current zoom width.
                    UpdateZoomButtons();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                // Restores the cursor, which the successful path resets only at its end.
                Cursor.Current = Cursors.Default;
                Dialog.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// When the next sample is more than 1 s later, inserts a point with NaN values 0.01 s
        /// after the current one so the lines break across the pause instead of bridging it.
        /// Example: times 4.0 and 6.5 differ by 2.5, so a gap point goes in at 4.01. It does
        /// nothing at the last point or when the current point already holds NaN voltage or
        /// current.
        /// </summary>
        private void InsertGap(VIPointCollection points, int index)
        {
            if (index < points.Count - 1 && !float.IsNaN(points[index].Voltage) && !float.IsNaN(points[index].Current))
            {
                float time = points[index].Time;
                float delta = points[index + 1].Time - time;
                if (delta > 1f)
                    points.Insert(index + 1, new VIPoint(time + 0.01f, float.NaN, float.NaN, float.NaN));
            }
        }

        /// <summary>
        /// Builds one trackball line per series from the first matching point in e.Points, in that
        /// order. Flags start true for series with nothing to show (empty depth, hidden resistance
        /// axis), so the loop stops as soon as every series that can appear has a line. Only the
        /// volts line carries the time prefix.
        /// </summary>
        private void MyChartTrackballController_TextNeeded(object sender, TextNeededEventArgs e)
        {
            string text = "";

            bool isVoltsAdded = false;
            bool isAmpsAdded = false;

            bool isDepthAdded = this.depth.DataPoints.Count == 0;
            bool isOhmsAdded = !this.axisOhms.IsVisible;

            for (int i = 0; i < e.Points.Count && (!isVoltsAdded || !isAmpsAdded || isDepthAdded == false || !isOhmsAdded); i++)
            {
                DataPointInfo point = e.Points[i];

                switch (point.Series.Name)
                {
                    case VOLTS_STRING:
                        if (!isVoltsAdded)
                        {
                            text += StringHelper.Format("{0} {1}\n", GetTimeInTrackBallInfo(point, true), VOLTS_STRING);
                            isVoltsAdded = true;
                        }
                        break;
                    case AMPS_STRING:
                        if (!isAmpsAdded)
                        {
                            text += StringHelper.Format("{0} {1}\n", GetTimeInTrackBallInfo(point, false), AMPS_STRING);
                            isAmpsAdded = true;
                        }
                        break;
                    case DEPTH_STRING:
                        if (!isDepthAdded)
                        {
                            text += StringHelper.Format("{0} {1}\n", GetTimeInTrackBallInfo(point, false), Program.ControlFire.AppSettings.Data.DepthUnit);
                            isDepthAdded = true;
                        }
                        break;
                    case OHMS_STRING:
                        if (!isOhmsAdded)
                        {
                            text += StringHelper.Format("{0} {1}\n", GetTimeInTrackBallInfo(point, false), OHMS_STRING);
                            isOhmsAdded = true;
                        }
                        break;
                }
            }

            e.Text = text;
        }

        /// <summary>
        /// Example: a category of TimeBase plus 75.3 s gives "1m 15s", while 12.25 s gives "12 s
        /// 250 ms"; the point value follows, converted to float and written in invariant culture.
        /// </summary>
        private static string GetTimeInTrackBallInfo(DataPointInfo info, bool showTime)
        {
            var text = "";
            var pd = info.DataPoint as CategoricalDataPoint;
            if (showTime)
            {
                // Only the volts line carries the time prefix. Under a minute it shows seconds and
                // milliseconds, otherwise minutes and seconds. The category is the DateTime built
                // from TimeBase plus the sample time.
                DateTime dt = (DateTime)(pd.Category);
                if (dt.Minute > 0)
                    text = StringHelper.Format("{0}m {1}s\n", dt.Minute, dt.Second);
                else
                    text = StringHelper.Format("{0} s {1} ms\n", dt.Second, dt.Millisecond);
            }
            text += Convert.ToSingle(pd.Value, StringHelper.InvariantCulture).ToString(StringHelper.InvariantCulture);
            return text;
        }

        /// <summary>
        /// Renders the chart to a bitmap before the dialog opens, then writes it as JPEG only if
        /// the user confirms; any failure, including a cancelled save of nothing, is reported
        /// through Dialog.ShowError rather than thrown.
        /// </summary>
        private void PictureBoxSave_Click(object sender, EventArgs e)
        {
            try
            {
                using (var bmp = new Bitmap(this.chart.Width, this.chart.Height))
                {
                    this.chart.DrawToBitmap(bmp, this.chart.ClientRectangle);
                    using (var dlg = new SaveFileDialog())
                    {
                        // Defaults the file name to the loaded file's name without its extension.
                        dlg.FileName = Path.GetFileNameWithoutExtension(FileName);
                        dlg.DefaultExt = @"jpg";
                        dlg.Filter = @"JPG|*.jpg";
                        dlg.Title = Strings2.SavePlot;
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            bmp.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                            dlg.InitialDirectory = Path.GetDirectoryName(dlg.FileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Dialog.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// The depth item is removed every time and added back at the end only when depth data
        /// exists, so it appears only for files with depth and always sits last. Its check state is
        /// resynced from the axis before it is shown.
        /// </summary>
        private void Chart_ContextMenuOpening(object sender, ChartViewContextMenuOpeningEventArgs e)
        {
            this.contextMenu.Items.Remove(this.menuItemDepth);

            if (this.depth.DataPoints.Count > 0)
            {
                this.menuItemDepth.ToggleState = this.axisDepth.IsVisible ? ToggleState.On : ToggleState.Off;
                this.contextMenu.Items.Add(this.menuItemDepth);
            }
            e.ContextMenu = this.contextMenu;
        }

        /// <summary>
        /// Adds or removes the trackball controller to match the item's check state.
        /// </summary>
        private void MenuItemTrackball_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
            if (this.myChartTrackballController != null)
            {
                if (this.menuItemTrackball.ToggleState == ToggleState.On)
                    this.chart.Controllers.Add(myChartTrackballController);
                else
                    this.chart.Controllers.Remove(myChartTrackballController);
            }
        }

        /// <summary>
        /// Hides or shows the depth axis and line together.
        /// </summary>
        private void MenuItemDepth_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
            this.axisDepth.IsVisible = e.ToggleState == ToggleState.On;
            this.depth.IsVisible = this.axisDepth.IsVisible;
        }

        /// <summary>
        /// If the prompt returns false the axis keeps its maximum and the subclass is not notified;
        /// otherwise the value is bounded by 50 to 500.
        /// </summary>
        private void MenuItemMaxVolts_Click(object sender, EventArgs e)
        {
            if (!Program.PromptForRangedValue("Volts", MIN_VOLTS, MAX_VOLTS, out double number))
                return;

            axisVoltage.Maximum = number;
            OnScaleChanged();
        }

        /// <summary>
        /// Same flow as the volts item, with the value bounded by 0.2 to 5.
        /// </summary>
        private void MenuItemMaxAmps_Click(object sender, EventArgs e)
        {
            if (!Program.PromptForRangedValue("Amps", MIN_AMPS, MAX_AMPS, out double number))
                return;

            axisCurrent.Maximum = number;
            OnScaleChanged();
        }

        /// <summary>
        /// Adding the series when checked and removing it when cleared keeps the resistance line
        /// off the chart unless selected; the trackball reads axisOhms.IsVisible to decide whether
        /// to look for it.
        /// </summary>
        private void MenuItemResistance_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
            this.axisOhms.IsVisible = e.ToggleState == ToggleState.On;
            this.ohms.IsVisible = this.axisOhms.IsVisible;
            if (this.axisOhms.IsVisible)
                this.chart.Series.Add(this.ohms);
            else
                this.chart.Series.Remove(this.ohms);
        }

        /// <summary>
        /// Each click adds 2 to the zoom width; ZoomTo clamps, so 99 becomes 100 rather than 101.
        /// </summary>
        private void PictureBoxZoomIn_Click(object sender, EventArgs e)
        {
            ZoomTo(ZoomWidth + 2);
        }

        /// <summary>
        /// Each click subtracts 2; 2 would give 0, which ZoomTo raises to 1.
        /// </summary>
        private void PictureBoxZoomOut_Click(object sender, EventArgs e)
        {
            ZoomTo(ZoomWidth - 2);
        }

        /// <summary>
        /// Clamps the width to 1 through 100 and keeps the vertical zoom at 1. Labels go multiline
        /// whenever the chart is zoomed and return to normal fitting at width 1.
        /// </summary>
        private void ZoomTo(double width)
        {
            if (width < 1)
                width = 1;
            else if (width > 100)
                width = 100;

            this.chart.Zoom(width, 1);
            this.TimeAxis.LabelFitMode = ZoomWidth == 1 ? AxisLabelFitMode.None : AxisLabelFitMode.MultiLine;
            UpdateZoomButtons();
        }

        /// <summary>
        /// Hides zoom-in at the maximum width of 100 and zoom-out at the minimum of 1.
        /// </summary>
        protected void UpdateZoomButtons()
        {
            this.pictureBoxZoomIn.Visible = ZoomWidth < 100;
            this.pictureBoxZoomOut.Visible = ZoomWidth > 1;
        }

        #endregion Methods
    }
}
