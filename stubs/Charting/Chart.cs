// Stands in for System.Windows.Forms.DataVisualization.Charting (Microsoft's chart control; Mono's build of it throws
// NotImplementedException): the chart, its area, axes, series and points as SpsDataDisplayControl uses them, drawn
// with ZedGraph 5.2.1. X values given as text are categories shown as axis labels.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ZedGraph;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AxisEnabled { Auto, True, False }
    public enum AxisType { Primary, Secondary }
    public enum DateTimeIntervalType { Auto, Number, Years, Months, Weeks, Days, Hours, Minutes, Seconds, Milliseconds, NotSet }
    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Spline, Column, Bar, Area }
    public enum ChartValueType { Auto, Double, Single, Int32, Int64, UInt32, UInt64, String, DateTime, Date, Time, DateTimeOffset }

    public class Grid { public Color LineColor { get; set; } = Color.Black; public bool Enabled { get; set; } = true; }
    public class TickMark { public Color LineColor { get; set; } = Color.Black; public bool Enabled { get; set; } = true; }
    public class LabelStyle { public Color ForeColor { get; set; } = Color.Black; public string Format { get; set; } = ""; public bool Enabled { get; set; } = true; }

    public class ElementPosition
    {
        public bool Auto { get; set; } = true;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class Axis
    {
        public AxisEnabled Enabled { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public Color LineColor { get; set; } = Color.Black;
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid { Enabled = false };
        public TickMark MajorTickMark { get; } = new TickMark();
        public TickMark MinorTickMark { get; } = new TickMark { Enabled = false };
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = new Font(FontFamily.GenericSansSerif, 8);
        public Color TitleForeColor { get; set; } = Color.Black;

        internal void Apply(ZedGraph.Axis z, bool shown)
        {
            z.IsVisible = shown;
            z.Color = LineColor;
            z.Title.Text = Title;
            z.Title.FontSpec = new FontSpec(TitleFont.FontFamily.Name, TitleFont.SizeInPoints, TitleForeColor, TitleFont.Bold, TitleFont.Italic, false) { Border = { IsVisible = false }, Fill = { IsVisible = false } };
            z.Scale.FontSpec.FontColor = LabelStyle.ForeColor;
            z.Scale.FontSpec.Border.IsVisible = false;
            z.Scale.IsVisible = LabelStyle.Enabled;
            z.Scale.MinAuto = double.IsNaN(Minimum); z.Scale.MaxAuto = double.IsNaN(Maximum);
            if (!double.IsNaN(Minimum)) z.Scale.Min = Minimum;
            if (!double.IsNaN(Maximum)) z.Scale.Max = Maximum;
            // IntervalOffset, IntervalType, LabelStyle.Format and MinorGrid are never applied in
            // this stub, whereas the real chart uses them to place and format labels and to draw
            // minor grid lines.
            if (Interval > 0) z.Scale.MajorStep = Interval;
            z.MajorGrid.IsVisible = MajorGrid.Enabled;
            z.MajorGrid.Color = MajorGrid.LineColor;
            z.MajorGrid.DashOff = 0;
            z.MajorTic.Color = MajorTickMark.LineColor;
            z.MajorTic.IsOpposite = false;
            z.MinorTic.IsAllTics = MinorTickMark.Enabled;
        }
    }

    public class ChartArea
    {
        public ChartArea() { }
        public ChartArea(string name) { Name = name; }
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisX2 { get; } = new Axis { Enabled = AxisEnabled.False };
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis { Enabled = AxisEnabled.False };
        public Color BackColor { get; set; } = Color.White;
        public ElementPosition InnerPlotPosition { get; } = new ElementPosition();
        public ElementPosition Position { get; } = new ElementPosition();
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
        public string AxisLabel { get; set; } = "";
    }

    /// <summary>A collection whose changes redraw its chart.</summary>
    public class ChartElementCollection<T> : Collection<T>
    {
        internal Chart Chart;
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Chart?.Invalidate(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Chart?.Invalidate(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Chart?.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); Chart?.Invalidate(); }
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        // A text x value is a category label; a date becomes its OLE automation date.
        public int AddXY(object xValue, params object[] yValue)
        {
            var p = new DataPoint { YValues = yValue.Select(y => Convert.ToDouble(y)).ToArray() };
            if (xValue is string s) { p.AxisLabel = s; p.XValue = Count + 1; }
            else p.XValue = xValue is DateTime t ? t.ToOADate() : Convert.ToDouble(xValue);
            Add(p);
            return Count - 1;
        }
    }

    public class Series
    {
        public Series() { }
        public Series(string name) { Name = name; }
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public Color Color { get; set; }
        public Color LabelForeColor { get; set; }
        public ChartValueType XValueType { get; set; }
        public AxisType YAxisType { get; set; }
        public int BorderWidth { get; set; } = 1;
        public bool Enabled { get; set; } = true;
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class NamedCollection<T> : ChartElementCollection<T>
    {
        readonly Func<T, string> name;
        internal NamedCollection(Func<T, string> name) { this.name = name; }
        public T this[string key] => this.FirstOrDefault(i => name(i) == key) ?? throw new ArgumentException("No element named " + key);
    }

    /// <summary>The chart control: at each paint a ZedGraph pane is built from its first area and its series.</summary>
    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] Palette = { Color.SteelBlue, Color.OrangeRed, Color.SeaGreen, Color.Goldenrod };

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            ChartAreas = new NamedCollection<ChartArea>(a => a.Name) { Chart = this };
            Series = new SeriesCollection(this);
        }

        public NamedCollection<ChartArea> ChartAreas { get; }
        public NamedCollection<Series> Series { get; }
        public void BeginInit() { }
        public void EndInit() { }

        public class SeriesCollection : NamedCollection<Series>
        {
            internal SeriesCollection(Chart chart) : base(s => s.Name) { Chart = chart; }
            protected override void InsertItem(int index, Series item) { item.Points.Chart = Chart; base.InsertItem(index, item); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Only the first chart area is drawn in this stub; the real control draws every area
            // in ChartAreas.
            var area = ChartAreas.FirstOrDefault();
            if (area == null) return;
            var pane = new GraphPane(new RectangleF(0, 0, Width, Height), "", "", "") { IsFontsScaled = false };
            pane.Title.IsVisible = pane.Legend.IsVisible = pane.Border.IsVisible = false;
            pane.Fill = new Fill(BackColor);
            pane.Chart.Fill = new Fill(area.BackColor);
            pane.Chart.Border.IsVisible = false;
            // Here InnerPlotPosition is taken as a percentage of the whole control and Position is
            // ignored; in the real chart, InnerPlotPosition is relative to the chart area placed
            // by Position.
            if (!area.InnerPlotPosition.Auto)
            {
                var p = area.InnerPlotPosition;
                pane.Chart.Rect = new RectangleF(Width * p.X / 100, Height * p.Y / 100, Width * p.Width / 100, Height * p.Height / 100);
            }
            var shown = Series.Where(s => s.ChartArea == null || s.ChartArea == area.Name).ToList();
            var labels = shown.SelectMany(s => s.Points).Select(p => p.AxisLabel).ToList();
            bool categories = labels.Count > 0 && labels.All(l => l.Length > 0);
            // AxisX2 is never drawn in this stub, while the real chart shows it when it is
            // enabled.
            area.AxisX.Apply(pane.XAxis, area.AxisX.Enabled != AxisEnabled.False);
            area.AxisY.Apply(pane.YAxis, area.AxisY.Enabled != AxisEnabled.False);
            area.AxisY2.Apply(pane.Y2Axis, area.AxisY2.Enabled == AxisEnabled.True || shown.Any(s => s.YAxisType == AxisType.Secondary) && area.AxisY2.Enabled != AxisEnabled.False);
            if (categories)
            {
                pane.XAxis.Type = ZedGraph.AxisType.Text;
                pane.XAxis.Scale.TextLabels = shown.OrderByDescending(s => s.Points.Count).First().Points.Select(p => p.AxisLabel).ToArray();
            }
            for (int i = 0; i < shown.Count; i++)
            {
                var s = shown[i];
                var points = new PointPairList();
                for (int n = 0; n < s.Points.Count; n++) points.Add(categories ? n + 1 : s.Points[n].XValue, s.Points[n].YValues.FirstOrDefault());
                // Every series is drawn as a plain line whatever its ChartType, and LabelForeColor
                // and XValueType are unused; the real chart draws columns, bars, areas and points
                // according to ChartType.
                var curve = pane.AddCurve(s.Name, points, s.Color.IsEmpty ? Palette[i % Palette.Length] : s.Color, SymbolType.None);
                curve.IsY2Axis = s.YAxisType == AxisType.Secondary;
                curve.IsVisible = s.Enabled;
                curve.Line.Width = s.BorderWidth;
            }
            pane.AxisChange(e.Graphics);
            pane.Draw(e.Graphics);
        }
    }
}
