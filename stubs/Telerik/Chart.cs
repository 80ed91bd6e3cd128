// Stands in for RadChartView of Telerik UI for WinForms (and the Telerik.Charting types it uses): line series on a
// date-time axis and several value axes, left and right, drawn with ZedGraph 5.2.1; trackball, zoom, grid-line
// annotations and the context menu are handled by the control.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Telerik.Charting;
using ZedGraph;
using Z = ZedGraph;
using AxisType = Telerik.Charting.AxisType;
using DataPoint = Telerik.Charting.DataPoint;

namespace Telerik.Charting
{
    public enum AxisType { First, Second }
    public enum AxisPlotMode { BetweenTicks, OnTicks, OnTicksPadded }
    public enum AxisHorizontalLocation { Left = 3, Right = 2 }
    public enum TimeInterval { Year, Quarter, Month, Week, Day, Hour, Minute, Second, Millisecond }
    public enum AxisLabelFitMode { None, MultiLine, Rotate }

    public interface IChartView
    {
        double ZoomWidth { get; }
    }

    public class DataPoint { }

    public class CategoricalDataPoint : DataPoint
    {
        public CategoricalDataPoint() { }
        public CategoricalDataPoint(double value, object category) { Value = value; Category = category; }
        public double? Value { get; set; }
        public object Category { get; set; }
    }
}

namespace Telerik.WinControls.UI
{
    public delegate void ChartViewContextMenuOpeningEventHandler(object sender, ChartViewContextMenuOpeningEventArgs e);

    public class ChartViewContextMenuOpeningEventArgs : CancelEventArgs
    {
        public ChartViewContextMenuOpeningEventArgs(RadContextMenu menu) { ContextMenu = menu; }
        public RadContextMenu ContextMenu { get; set; }
    }

    public class TextNeededEventArgs : EventArgs
    {
        internal TextNeededEventArgs(List<DataPointInfo> points) { Points = points; }
        public List<DataPointInfo> Points { get; }
        public string Text { get; set; }
    }

    public class DataPointInfo
    {
        internal DataPointInfo(ChartSeries series, DataPoint point) { Series = series; DataPoint = point; }
        public ChartSeries Series { get; }
        public DataPoint DataPoint { get; }
    }

    /// <summary>A collection whose changes redraw the chart it belongs to.</summary>
    public class ChartCollection<T> : Collection<T>
    {
        internal RadChartView Chart;
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Chart?.Invalidate(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Chart?.Invalidate(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Chart?.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); Chart?.Invalidate(); }
    }

    public class ChartSeriesCollection : ChartCollection<ChartSeries>
    {
        protected override void InsertItem(int index, ChartSeries item) { item.Chart = Chart; base.InsertItem(index, item); }
    }

    public class ChartPalette
    {
        public PaletteEntryCollection GlobalEntries { get; } = new PaletteEntryCollection();
    }

    public class PaletteEntryCollection : List<Color[]>
    {
        public void Add(Color fill, Color stroke) => Add(new[] { fill, stroke });
    }

    public class ChartView : IChartView
    {
        internal readonly RadChartView Chart;
        internal ChartView(RadChartView chart) { Chart = chart; }
        /// <summary>
        /// Margin is not applied in this stub; Telerik uses it as the space around the plot.
        /// </summary>
        public Padding Margin { get; set; }
        public ChartPalette Palette { get => Chart.Palette; set { Chart.Palette = value; Chart.Invalidate(); } }
        public double ZoomWidth => Chart.ZoomWidth;
    }

    public class UIChartElement : VisualElement
    {
        public ChartView View { get; internal set; }
        public Size Size { get; set; }
    }

    public class CartesianGrid : VisualElement
    {
        /// <summary>
        /// These stripe and fill flags are never read in this stub, so no bands are drawn; Telerik
        /// paints alternating stripes when they are set.
        /// </summary>
        public bool DrawVerticalStripes { get; set; }
        public bool DrawHorizontalStripes { get; set; }
        public bool DrawHorizontalFills { get; set; }
        public bool DrawVerticalFills { get; set; }
    }

    public class CartesianArea : UIChartElement
    {
        readonly CartesianGrid grid = new CartesianGrid { ForeColor = Color.Gainsboro };
        public bool ShowGrid { get; set; }
        public T GetGrid<T>() where T : CartesianGrid => (T)grid;
    }

    public abstract class CartesianAxis : IDisposable
    {
        internal RadChartView Chart;
        string title;
        bool isVisible = true;
        public AxisType AxisType { get; set; }
        public string Title { get => title; set { title = value; Chart?.Invalidate(); } }
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public bool IsVisible { get => isVisible; set { isVisible = value; Chart?.Invalidate(); } }
        public bool ShowLabels { get; set; } = true;
        public AxisHorizontalLocation HorizontalLocation { get; set; } = AxisHorizontalLocation.Left;
        /// <summary>
        /// PlotMode and LabelFitMode are stored but never read when drawing in this stub; in
        /// Telerik they decide whether points sit on or between ticks and whether crowded labels
        /// wrap or rotate.
        /// </summary>
        public AxisPlotMode PlotMode { get; set; }
        public AxisLabelFitMode LabelFitMode { get; set; }
        public double MajorStep { get; set; }
        public void Dispose() { }
    }

    public class NumericalAxis : CartesianAxis
    {
        double? minimum, maximum;
        internal double ShownMinimum, ShownMaximum;
        public double Minimum { get => minimum ?? ShownMinimum; set { minimum = value; Chart?.Invalidate(); } }
        public double Maximum { get => maximum ?? ShownMaximum; set { maximum = value; Chart?.Invalidate(); } }
        internal bool HasMinimum => minimum.HasValue;
        internal bool HasMaximum => maximum.HasValue;
    }

    public class LinearAxis : NumericalAxis { }

    public class DateTimeContinuousAxis : CartesianAxis
    {
        DateTime? minimum, maximum;
        public DateTime Minimum { get => minimum ?? DateTime.Today; set { minimum = value; Chart?.Invalidate(); } }
        public DateTime Maximum { get => maximum ?? Minimum.AddMinutes(1); set { maximum = value; Chart?.Invalidate(); } }
        internal bool HasRange => minimum.HasValue && maximum.HasValue;
        public TimeInterval MajorStepUnit { get; set; } = TimeInterval.Minute;
        public string LabelFormat { get; set; }
    }

    public class ChartSeries : IDisposable
    {
        RadChartView chart;
        bool isVisible = true;
        public string Name { get; set; }
        public bool IsVisible { get => isVisible; set { isVisible = value; chart?.Invalidate(); } }
        public void Dispose() { }
        internal virtual RadChartView Chart { get => chart; set => chart = value; }
    }

    public class LineSeries : ChartSeries
    {
        readonly ChartCollection<DataPoint> points = new ChartCollection<DataPoint>();
        public ChartCollection<DataPoint> DataPoints => points;
        public CartesianAxis HorizontalAxis { get; set; }
        public CartesianAxis VerticalAxis { get; set; }
        public float BorderWidth { get; set; } = 2;
        internal override RadChartView Chart
        {
            get => base.Chart;
            set { base.Chart = value; points.Chart = value; foreach (var a in new[] { HorizontalAxis, VerticalAxis }) if (a != null) a.Chart = value; }
        }
    }

    public class ChartViewController { }

    public class ChartTrackballController : ChartViewController
    {
        public event EventHandler<TextNeededEventArgs> TextNeeded;
        internal string GetText(List<DataPointInfo> points)
        {
            var args = new TextNeededEventArgs(points) { Text = string.Join("\n", points.Select(p => p.Series.Name + ": " + ((CategoricalDataPoint)p.DataPoint).Value)) };
            TextNeeded?.Invoke(this, args);
            return args.Text;
        }
    }

    public class ChartAnnotation { }

    public class CartesianGridLineAnnotation : ChartAnnotation
    {
        public CartesianAxis Axis { get; set; }
        public double Value { get; set; }
        public string Label { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public DashStyle BorderDashStyle { get; set; }
        public float BorderWidth { get; set; } = 1;
    }

    public class RadChartElement : VisualElement
    {
        public VisualElement TitleElement { get; } = new VisualElement();
    }

    /// <summary>The chart control. The ZedGraph pane is built anew from the series and axes at each paint; a right
    /// click raises ContextMenuOpening, the mouse moves the trackball, Zoom widens the time axis and a scroll bar pans it.</summary>
    public class RadChartView : Control, ISupportInitialize
    {
        readonly CartesianArea area = new CartesianArea();
        readonly HScrollBar pan = new HScrollBar { Dock = DockStyle.Bottom, Visible = false, Maximum = 1000, LargeChange = 100 };
        double zoomWidth = 1;
        Point? trackball;
        GraphPane lastPane;
        internal ChartPalette Palette;

        public RadChartView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            View = new ChartView(this);
            area.View = View;
            Series = new ChartSeriesCollection { Chart = this };
            Controllers = new ChartCollection<ChartViewController> { Chart = this };
            Annotations = new ChartCollection<ChartAnnotation> { Chart = this };
            Controls.Add(pan);
            pan.ValueChanged += (s, e) => Invalidate();
            BackColor = Color.White;
        }

        public event ChartViewContextMenuOpeningEventHandler ContextMenuOpening;
        /// <summary>
        /// ThemeName, ShowPanZoom and LegendTitle are stored but not used when drawing in this
        /// stub; Telerik applies the theme, enables mouse pan and zoom, and titles the legend.
        /// </summary>
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public ChartView View { get; }
        public UIChartElement Area => area;
        public CartesianArea AreaDesign { get; set; }
        public RadChartElement ChartElement { get; } = new RadChartElement();
        public ChartSeriesCollection Series { get; }
        public ChartCollection<ChartViewController> Controllers { get; }
        public ChartCollection<ChartAnnotation> Annotations { get; }
        public string Title { get => Text; set { Text = value; Invalidate(); } }
        public bool ShowTitle { get; set; }
        public bool ShowLegend { get; set; }
        public bool ShowGrid { get => area.ShowGrid; set => area.ShowGrid = value; }
        public bool ShowPanZoom { get; set; }
        public string LegendTitle { get; set; }
        internal double ZoomWidth => zoomWidth;
        public T GetArea<T>() where T : UIChartElement => (T)(UIChartElement)area;
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// scaleY is ignored in this stub, so only the time axis narrows; Telerik's Zoom scales the
        /// vertical range as well.
        /// </summary>
        public void Zoom(double scaleX, double scaleY)
        {
            zoomWidth = Math.Max(1, scaleX);
            pan.Visible = zoomWidth > 1;
            pan.LargeChange = Math.Max(1, (int)(1000 / zoomWidth));
            Invalidate();
        }

        static readonly Color[] DefaultColors = { Color.Blue, Color.Red, Color.Green, Color.Gray, Color.Orange, Color.Purple };
        Color ColorOf(int index) => Palette != null && Palette.GlobalEntries.Count > 0 ? Palette.GlobalEntries[index % Palette.GlobalEntries.Count][1] : DefaultColors[index % DefaultColors.Length];

        static double X(object category) => category is DateTime t ? new XDate(t) : Convert.ToDouble(category);

        GraphPane BuildPane(Graphics g)
        {
            var rect = new RectangleF(0, 0, ClientSize.Width, ClientSize.Height - (pan.Visible ? pan.Height : 0));
            var pane = new GraphPane(rect, ShowTitle ? Title : "", "", "") { IsFontsScaled = false };
            pane.Title.IsVisible = ShowTitle && !string.IsNullOrEmpty(Title);
            if (ChartElement.TitleElement.Font != null) pane.Title.FontSpec = Spec(ChartElement.TitleElement.Font, Color.Black);
            pane.Legend.IsVisible = ShowLegend;
            pane.Border.IsVisible = false;
            pane.Fill = new Fill(BackColor);
            pane.Chart.Fill = new Fill(Color.White);
            pane.Margin.All = 4;
            pane.YAxisList.Clear();
            pane.Y2AxisList.Clear();
            var lines = Series.OfType<LineSeries>().ToList();
            var grid = area.GetGrid<CartesianGrid>();

            var time = lines.Select(l => l.HorizontalAxis).OfType<DateTimeContinuousAxis>().FirstOrDefault();
            var all = lines.SelectMany(l => l.DataPoints.OfType<CategoricalDataPoint>()).Where(p => p.Category != null).Select(p => X(p.Category)).ToList();
            double min = time != null && time.HasRange ? new XDate(time.Minimum) : all.Count > 0 ? all.Min() : 0;
            double max = time != null && time.HasRange ? new XDate(time.Maximum) : all.Count > 0 ? all.Max() : 1;
            double width = (max - min) / zoomWidth, start = min + (max - min - width) * pan.Value / Math.Max(1, pan.Maximum - pan.LargeChange + 1);
            pane.XAxis.Type = time != null ? Z.AxisType.Date : Z.AxisType.Linear;
            pane.XAxis.Scale.Min = zoomWidth > 1 ? start : min;
            pane.XAxis.Scale.Max = zoomWidth > 1 ? start + width : max;
            pane.XAxis.MajorGrid.IsVisible = ShowGrid;
            pane.XAxis.MajorGrid.Color = grid.ForeColor;
            pane.XAxis.MajorGrid.DashOff = 0;
            if (time != null)
            {
                Style(pane.XAxis, time);
                if (time.MajorStep > 0 && zoomWidth == 1)
                {
                    pane.XAxis.Scale.MajorStep = pane.XAxis.Scale.MinorStep = time.MajorStep;
                    // Only Minute and Hour map to their own units here; any other MajorStepUnit,
                    // including Day or Year, is drawn as seconds in this stub, while Telerik steps
                    // by the unit given.
                    pane.XAxis.Scale.MajorUnit = pane.XAxis.Scale.MinorUnit = time.MajorStepUnit == TimeInterval.Minute ? DateUnit.Minute : time.MajorStepUnit == TimeInterval.Hour ? DateUnit.Hour : DateUnit.Second;
                }
                if (!string.IsNullOrEmpty(time.LabelFormat)) pane.XAxis.Scale.Format = time.LabelFormat.Replace("{0:", "").Replace("}", "");
            }

            var axes = lines.Select(l => l.VerticalAxis).OfType<NumericalAxis>().Distinct().ToList();
            foreach (var a in axes)
            {
                Axis y = a.HorizontalLocation == AxisHorizontalLocation.Right ? (Axis)new Y2Axis(a.Title) : new YAxis(a.Title);
                if (y is Y2Axis y2) pane.Y2AxisList.Add(y2); else pane.YAxisList.Add((YAxis)y);
                Style(y, a);
                y.Scale.MinAuto = !a.HasMinimum; y.Scale.MaxAuto = !a.HasMaximum;
                if (a.HasMinimum) y.Scale.Min = a.Minimum;
                if (a.HasMaximum) y.Scale.Max = a.Maximum;
                if (a.MajorStep > 0 && (!a.HasMaximum || !a.HasMinimum || (a.Maximum - a.Minimum) / a.MajorStep < 50)) y.Scale.MajorStep = a.MajorStep;
                y.MajorGrid.IsVisible = ShowGrid && axes.IndexOf(a) == 0;
                y.MajorGrid.Color = grid.ForeColor;
                y.MajorGrid.DashOff = 0;
                y.MajorTic.IsOpposite = y.MinorTic.IsOpposite = false;
            }
            if (pane.YAxisList.Count == 0) pane.YAxisList.Add(new YAxis { IsVisible = pane.Y2AxisList.Count == 0 });

            for (int i = 0; i < lines.Count; i++)
            {
                var l = lines[i];
                var list = new PointPairList();
                foreach (CategoricalDataPoint p in l.DataPoints.OfType<CategoricalDataPoint>())
                    list.Add(X(p.Category), p.Value.HasValue && !double.IsNaN(p.Value.Value) ? p.Value.Value : PointPairBase.Missing);
                var curve = pane.AddCurve(l.Name, list, ColorOf(i), SymbolType.None);
                curve.Line.Width = l.BorderWidth;
                curve.IsVisible = l.IsVisible;
                var axis = l.VerticalAxis as NumericalAxis;
                curve.IsY2Axis = axis?.HorizontalLocation == AxisHorizontalLocation.Right;
                curve.YAxisIndex = Math.Max(0, axes.Where(a => (a.HorizontalLocation == AxisHorizontalLocation.Right) == curve.IsY2Axis).ToList().IndexOf(axis));
            }
            pane.AxisChange(g);
            for (int i = 0, left = 0, right = 0; i < axes.Count; i++)
            {
                Axis y = axes[i].HorizontalLocation == AxisHorizontalLocation.Right ? (Axis)pane.Y2AxisList[right++] : pane.YAxisList[left++];
                axes[i].ShownMinimum = y.Scale.Min;
                axes[i].ShownMaximum = y.Scale.Max;
            }
            return pane;
        }

        static FontSpec Spec(Font font, Color color) => new FontSpec(font.FontFamily.Name, font.SizeInPoints, color, font.Bold, font.Italic, false) { Border = { IsVisible = false }, Fill = { IsVisible = false } };

        static void Style(Axis y, CartesianAxis a)
        {
            y.IsVisible = a.IsVisible;
            y.Title.Text = a.Title ?? "";
            y.Color = a.ForeColor;
            y.Scale.IsVisible = a.ShowLabels;
            if (a.Font != null) { y.Title.FontSpec = Spec(a.Font, a.ForeColor); y.Scale.FontSpec = Spec(a.Font, a.ForeColor); }
            else { y.Title.FontSpec.FontColor = a.ForeColor; y.Scale.FontSpec.FontColor = a.ForeColor; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var pane = lastPane = BuildPane(g);
            pane.Draw(g);
            var chart = pane.Chart.Rect;
            foreach (var note in Annotations.OfType<CartesianGridLineAnnotation>())
            {
                // Only lines on a numerical axis that some series uses are drawn in this stub; a
                // line on the time axis is skipped, although Telerik draws it as a vertical grid
                // line.
                Axis y = AxisOf(pane, note.Axis as NumericalAxis);
                if (y == null) continue;
                float py = y.Scale.Transform(note.Value);
                if (py < chart.Top || py > chart.Bottom) continue;
                using (var pen = new Pen(note.ForeColor, note.BorderWidth) { DashStyle = note.BorderDashStyle })
                    g.DrawLine(pen, chart.Left, py, chart.Right, py);
                using (var brush = new SolidBrush(note.ForeColor))
                    g.DrawString(note.Label ?? "", Font, brush, chart.Left + 2, py - Font.Height - 1);
            }
            DrawTrackball(g, pane);
        }

        Axis AxisOf(GraphPane pane, NumericalAxis axis)
        {
            var axes = Series.OfType<LineSeries>().Select(l => l.VerticalAxis).OfType<NumericalAxis>().Distinct().ToList();
            if (axis == null || !axes.Contains(axis)) return null;
            bool right = axis.HorizontalLocation == AxisHorizontalLocation.Right;
            int index = axes.Where(a => (a.HorizontalLocation == AxisHorizontalLocation.Right) == right).ToList().IndexOf(axis);
            return right ? (Axis)pane.Y2AxisList[index] : pane.YAxisList[index];
        }

        // The trackball: per visible series the point nearest the mouse in time; the text comes from TextNeeded.
        void DrawTrackball(Graphics g, GraphPane pane)
        {
            var controller = Controllers.OfType<ChartTrackballController>().FirstOrDefault();
            if (controller == null || trackball == null || !pane.Chart.Rect.Contains(trackball.Value)) return;
            double x = pane.XAxis.Scale.ReverseTransform(trackball.Value.X);
            var points = new List<DataPointInfo>();
            foreach (var l in Series.OfType<LineSeries>().Where(s => s.IsVisible))
            {
                var nearest = l.DataPoints.OfType<CategoricalDataPoint>().Where(p => p.Category != null && p.Value.HasValue && !double.IsNaN(p.Value.Value))
                    .OrderBy(p => Math.Abs(X(p.Category) - x)).FirstOrDefault();
                if (nearest != null) points.Add(new DataPointInfo(l, nearest));
            }
            if (points.Count == 0) return;
            float px = pane.XAxis.Scale.Transform(X(((CategoricalDataPoint)points[0].DataPoint).Category));
            g.DrawLine(Pens.DimGray, px, pane.Chart.Rect.Top, px, pane.Chart.Rect.Bottom);
            string text = controller.GetText(points);
            if (string.IsNullOrEmpty(text)) return;
            var size = g.MeasureString(text, Font);
            float tx = px + 8 + size.Width > pane.Chart.Rect.Right ? px - 8 - size.Width : px + 8;
            var box = new RectangleF(tx, pane.Chart.Rect.Top + 4, size.Width + 4, size.Height + 4);
            g.FillRectangle(Brushes.LightYellow, box);
            g.DrawRectangle(Pens.DimGray, box.X, box.Y, box.Width, box.Height);
            g.DrawString(text, Font, Brushes.Black, box.X + 2, box.Y + 2);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Controllers.OfType<ChartTrackballController>().Any()) { trackball = e.Location; Invalidate(); }
        }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); trackball = null; Invalidate(); }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right) return;
            // No menu is passed to handlers in this stub, so nothing appears unless a handler
            // assigns one; Telerik fills the argument with its built-in chart menu, which opens
            // unless a handler cancels it.
            var args = new ChartViewContextMenuOpeningEventArgs(null);
            ContextMenuOpening?.Invoke(this, args);
            if (!args.Cancel && args.ContextMenu != null) args.ContextMenu.DropDown.Show(this, e.Location);
        }
    }
}
