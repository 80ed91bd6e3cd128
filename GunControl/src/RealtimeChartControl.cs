/*
 * Draws a live voltage and current plot into an off-screen bitmap shown in a fixed-size picture
 * box. RenderChart paints the background, axes, tick scales and titles, and sets the time scale
 * for the chosen range. AppendData then draws only the points added since its last call, so the
 * plot builds up without redrawing earlier segments. The marker methods draw dashed reference
 * lines on the same bitmap and need the graphics that RenderChart creates. Plot coordinates put
 * the origin marginX from the left and marginY above the bottom, with values rising by subtracting
 * from Height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Talvevex.Communication;
namespace GunControl
{
    public class RealtimeChartControl : UserControl
    {
        private PictureBox pictureBox;

        private Bitmap bitmap = null;
        private Graphics graphics = null;
        /// <summary>
        /// Index of the last point already drawn. The next AppendData starts its segments here so
        /// that consecutive batches join up.
        /// </summary>
        private int lastIndex = 0;
        /// <summary>
        /// Set only by RenderChart; AppendData does nothing while it is false.
        /// </summary>
        private bool initialized = false;
        private VIPointCollection points = null;
        private Color voltageColor = Color.Blue;
        private Color currentColor = Color.Red;
        /// <summary>
        /// Pixels per time unit along x. DrawTimeScale overwrites it on each render, so this
        /// default matters only before the first RenderChart.
        /// </summary>
        private float timeScale = 50;
        /// <summary>
        /// Pixels per unit of voltage on y: with 1, a 50 V sample sits 50 px above the time axis.
        /// </summary>
        private float voltageScale = 1;
        private float currentScale = 0.1f;
        /// <summary>
        /// Gap in pixels between the control edges and the plot axes; all drawing is offset from
        /// these.
        /// </summary>
        private int marginX = 20;
        private int marginY = 20;
        /// <summary>
        /// Tick and label settings for the time scale, chosen per range by DrawTimeScale.
        /// </summary>
        private int timeTickSpacing = 10;
        private int timeLabelStep = 1;
        private float timeLabelUnit = 1f;
        private float voltageLabelUnit = 50f;
        private float currentLabelUnit = 0.500f;
        private string timeAxisTitle = "Time s";
        private string voltageAxisTitle = Strings2.Common_Voltage + " V";
        private string currentAxisTitle = Strings2.Common_Current + " A";
        private IContainer components = null;

        public RealtimeChartControl()
        {
            InitializeComponent();
            // This is the same color RenderChart fills the bitmap with, so the plot blends into
            // the control.
            BackColor = Program.FormBackColor;
        }

        /// <summary>
        /// Must be called before AppendData; it resets the bitmap, scales and lastIndex, and only
        /// then enables appending. Each call allocates a new bitmap and graphics, and frees the
        /// previous ones.
        /// </summary>
        public void RenderChart(string title, int timeRange)
        {
            // The previous graphics and bitmap are released before new ones are made at the
            // current control size.
            if (graphics != null) graphics.Dispose();
            if (bitmap != null) bitmap.Dispose();
            bitmap = new Bitmap(Width, Height);
            graphics = Graphics.FromImage(bitmap);
            using (SolidBrush brush = new SolidBrush(Program.FormBackColor))
                graphics.FillRectangle(brush, 0, 0, Width, Height);
            DrawAxes();
            // Besides drawing, this sets timeScale, which every later AppendData uses to place
            // points.
            DrawTimeScale(timeRange);
            DrawVoltageScale();
            DrawCurrentScale();
            DrawAxisTitles();
            DrawTitle(title);
            pictureBox.Image = bitmap;
            // Restarting at 0 makes the next AppendData draw from the first point of the
            // collection it receives.
            lastIndex = 0;
            initialized = true;
        }

        /// <summary>
        /// Draws a black time axis along the bottom, a voltage axis on the left and a current axis
        /// on the right, each inset by the margins and running to the top edge.
        /// </summary>
        private void DrawAxes()
        {
            DrawLine(Color.Black, 1, marginX, Height - marginY, Width - marginX, Height - marginY);
            DrawLine(voltageColor, 1, marginX, Height - marginY, marginX, 0);
            DrawLine(currentColor, 1, Width - marginX, Height - marginY, Width - marginX, 0);
        }

        /// <summary>
        /// level is a pixel height above the time axis; with voltageScale 1 it equals volts, e.g.
        /// 100 places the line at Height - marginY - 100. The label sits 50 px right of the left
        /// axis, 15 px above the line when above is true and just below it otherwise.
        /// </summary>
        public void DrawVoltageMarker(int level,
                                      string text, bool above)
        {
            DrawLine(voltageColor, 0.25f, marginX,
                     Height - marginY - level,
                     Width - marginX, Height - marginY - level, true);

            using (Font font = new Font("Courier New", 9))
            {
                using (SolidBrush brush = new SolidBrush(voltageColor))
                {
                    float offset = (above) ? -15 : 0;
                    graphics.DrawString(text, font, brush,
                                        marginX + 50,
                                        Height - marginY - level + offset);
                }
            }
        }

        public void DrawCurrentMarker(float current,
                                      string text, bool above = true)
        {
            // Uses 100 px per ampere, matching the current scale's 0.5 A label every 50 px, e.g.
            // 1.5 A gives 150 px above the time axis. The label is drawn 300 px left of the right
            // axis.
            float level = current * 100;

            DrawLine(currentColor, 0.25f, marginX,
                     Height - marginY - level,
                     Width - marginX, Height - marginY - level,
                     true);

            using (Font font = new Font("Courier New", 9))
            {
                using (SolidBrush brush = new SolidBrush(currentColor))
                {
                    float offset = (above) ? -15 : 0;
                    graphics.DrawString(text, font, brush,
                                        Width - marginX - 300,
                                        Height - marginY - level + offset);
                }
            }
        }

        /// <summary>
        /// Draws one line with a temporary pen. When dashed, the pen uses a 4-on, 2-off pattern
        /// measured in multiples of the pen width.
        /// </summary>
        private void DrawLine(Color color,
                              float width, float x1, float y1,
                              float x2, float y2, bool dashed = false)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                using (Pen pen = new Pen(brush, width))
                {
                    if (dashed)
                    {
                        //long dash style:
                        float[] dashPattern = { 4, 2 };
                        pen.DashPattern = dashPattern;
                    }
                    graphics.DrawLine(pen, x1, y1, x2, y2);
                }
            }
        }

        /// <summary>
        /// Draws only the indices from lastIndex onward of the collection passed in, so passing the
        /// growing series each time draws each new segment once. Calls are ignored before
        /// RenderChart has run, or when the collection is null or empty.
        /// </summary>
        public void AppendData(VIPointCollection newPoints)
        {
            try
            {
                if (initialized && newPoints != null && newPoints.Count > 0)
                {
                    points = newPoints;
                    int count = points.Count;

                    // A time gap of more than 1 between the last drawn point and the next one
                    // moves the start past the last drawn point, so no segment bridges the gap.
                    // For example, times 4.0 and 5.5 leave a break, while 4.0 and 4.5 are joined.
                    if (count > (lastIndex + 1))
                    {
                        float timeStep = points[lastIndex + 1].Time - points[lastIndex].Time;

                        if (timeStep > 1)
                            lastIndex++;
                    }

                    DrawSegments(lastIndex, count);
                    // The last point drawn becomes the start of the next batch, so its segment to
                    // the next new point is drawn on the next call.
                    lastIndex = count - 1;
                    pictureBox.Image = bitmap;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks points from startIndex up to count, drawing voltage and current lines from each
        /// previous point to the current one. The first pass draws a zero-length segment from
        /// startIndex to itself. Nothing is drawn unless the collection holds at least two points.
        /// </summary>
        private void DrawSegments(int startIndex, int count)
        {
            if (points != null && points.Count > 1 && (startIndex < points.Count))
            {
                float previousTime = points[startIndex].Time;
                float previousVoltage = points[startIndex].Voltage;
                float previousCurrent = points[startIndex].Current;

                for (int i = startIndex; i < count; i++)
                {
                    DrawScaledLine(voltageColor, previousTime,
                                   previousVoltage, points[i].Time,
                                   points[i].Voltage, voltageScale);

                    DrawScaledLine(currentColor, previousTime,
                                   previousCurrent, points[i].Time,
                                   points[i].Current, currentScale);

                    previousVoltage = points[i].Voltage;
                    previousCurrent = points[i].Current;
                    previousTime = points[i].Time;
                }
            }
        }

        /// <summary>
        /// Maps time to x = marginX + time * timeScale and value to y = Height - marginY - value *
        /// yScale. For example, with timeScale 50, a point at time 2 and 100 V lands at x 120, y
        /// 410 on the 530 px control.
        /// </summary>
        private void DrawScaledLine(Color color,
                                    float x1, float y1,
                                    float x2, float y2, float yScale)
        {
            x1 = x1 * timeScale;
            y1 = y1 * yScale;
            x2 = x2 * timeScale;
            y2 = y2 * yScale;

            DrawLine(color, 2, x1 + marginX,
                     Height - marginY - y1, x2 + marginX,
                     Height - marginY - y2);
        }

        /// <summary>
        /// Picks the pixel scale and label step for a range of 30, 12 or 120; any other value falls
        /// back to 10 px per unit with labels every 5. Every fifth tick is labelled, so each label
        /// step equals timeTickSpacing * 5 / timeScale, e.g. for 30, 100 px at 20 px per unit gives
        /// 5.
        /// </summary>
        private void DrawTimeScale(int timeRange)
        {
            if (timeRange == 30)
            {
                timeTickSpacing = 20;
                timeLabelStep = 5;
                timeScale = 20;
            }
            else if (timeRange == 12)
            {
                timeTickSpacing = 10;
                timeLabelStep = 1;
                timeScale = 50;
            }
            else if (timeRange == 120)
            {
                timeTickSpacing = 10;
                timeLabelStep = 10;
                timeScale = 5;
            }
            else
            {
                timeTickSpacing = 10;
                timeLabelStep = 5;
                timeScale = 10;
            }

            float x1 = marginX;
            float y1 = Height - marginY - 5;
            float x2 = marginX;
            float y2 = Height - marginY + 5;
            // tickCounter starts at 0 for the tick at the origin, so the first long labelled tick
            // is the sixth one, five spacings to the right, and it shows timeLabelStep.
            int tickCounter = 0, labelValue = timeLabelStep;

            using (SolidBrush brush = new SolidBrush(Color.Black))
            {
                using (Pen pen = new Pen(brush))
                {
                    using (Font font = new Font("verdana", 8))
                    {
                        for (int x = 0; x <= Width - 10; x += timeTickSpacing)
                        {
                            if (tickCounter == 5)
                            {
                                graphics.DrawLine(pen, x1 + x,
                                                  y1, x2 + x, y2);

                                graphics.DrawString(Convert.ToString(timeLabelUnit * labelValue, StringHelper.InvariantCulture),
                                                    font, brush,
                                                    x1 + x - 5, y2);

                                tickCounter = 0;
                                labelValue += timeLabelStep;
                            }
                            else
                                graphics.DrawLine(pen, x1 + x,
                                                  y1 + 5, x2 + x, y2 - 5);
                            tickCounter++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws ticks every 10 px up the left axis, starting 10 px above the time axis.
        /// tickCounter starts at 1, so the tick 50 px up is the first long one and reads
        /// voltageLabelUnit, i.e. 50, then 100 at 100 px, which matches voltageScale of 1 px per
        /// volt.
        /// </summary>
        private void DrawVoltageScale()
        {
            int x1 = marginX - 3, y1 = Height - marginY;
            int x2 = marginX + 3, y2 = Height - marginY;
            int tickCounter = 1, labelValue = 1;

            using (SolidBrush brush = new SolidBrush(voltageColor))
            {
                using (Pen pen = new Pen(brush))
                {
                    using (Font font = new Font("verdana", 8))
                    {
                        for (int y = 10; y < Height - marginY; y += 10)
                        {
                            if (tickCounter == 5)
                            {
                                graphics.DrawLine(pen, x1 - 5,
                                                  y1 - y,
                                                  x2 + 5, y2 - y);

                                graphics.DrawString(Convert.ToString((voltageLabelUnit) * labelValue, StringHelper.InvariantCulture),
                                                    font, brush, 29, y1 - y - 6);

                                tickCounter = 0;
                                labelValue += 1;
                            }
                            else
                                graphics.DrawLine(pen, x1,
                                                  y1 - y,
                                                  x2, y2 - y);
                            tickCounter++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same layout as the voltage scale but on the right axis. Each long tick adds
        /// currentLabelUnit, so 50 px reads 0.5 and 100 px reads 1.
        /// </summary>
        private void DrawCurrentScale()
        {
            int x1 = Width - marginX - 3, y1 = Height - marginY;
            int x2 = Width - marginX + 3, y2 = Height - marginY;
            int tickCounter = 1, labelValue = 1;

            using (SolidBrush brush = new SolidBrush(currentColor))
            {
                using (Pen pen = new Pen(brush))
                {
                    using (Font font = new Font("verdana", 8))
                    {
                        for (int y = 10; y < Height - marginY; y += 10)
                        {
                            if (tickCounter == 5)
                            {
                                graphics.DrawLine(pen, x1 - 5,
                                                  y1 - y,
                                                  x2 + 5, y2 - y);

                                graphics.DrawString(Convert.ToString(currentLabelUnit * labelValue, StringHelper.InvariantCulture),
                                                    font, brush,
                                                    Width - 49, y1 - y - 6);

                                tickCounter = 0;
                                labelValue += 1;
                            }
                            else
                                graphics.DrawLine(pen, x1,
                                                  y1 - y,
                                                  x2, y2 - y);
                            tickCounter++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The time title sits below the axis at the bottom edge. The voltage and current titles
        /// are written one character per line, 10 px apart, starting 30 px above mid-height, down
        /// the left edge and 12 px in from the right edge.
        /// </summary>
        private void DrawAxisTitles()
        {
            int x, y;

            using (Font font = new Font("Courier New", 8))
            {
                using (SolidBrush brush = new SolidBrush(Color.Black))
                {
                    graphics.DrawString(timeAxisTitle, font,
                                        brush, marginX, Height - 15);
                }

                x = 1;
                y = (Height / 2) - 30;

                using (SolidBrush brush = new SolidBrush(voltageColor))
                {
                    for (int i = 0; i < voltageAxisTitle.Length; i++)
                    {
                        graphics.DrawString(voltageAxisTitle[i].ToString(),
                                            font, brush,
                                            x, y);
                        y += 10;
                    }
                }

                x = Width - 12;
                y = (Height / 2) - 30;

                using (SolidBrush brush = new SolidBrush(currentColor))
                {
                    for (int i = 0; i < currentAxisTitle.Length; i++)
                    {
                        graphics.DrawString(currentAxisTitle[i].ToString(),
                                            font, brush,
                                            x, y);
                        y += 10;
                    }
                }
            }
        }

        /// <summary>
        /// Uses a fixed 400 by 30 box starting at x 275; the text wraps or clips to that box rather
        /// than centring on the control's width.
        /// </summary>
        private void DrawTitle(string title)
        {
            Rectangle titleBounds = new Rectangle(275, 10, 400, 30);

            using (SolidBrush brush = new SolidBrush(Color.Black))
            {
                using (Font font = new Font("Segoe UI", 12))
                {
                    graphics.DrawString(title, font,
                                        brush, titleBounds);
                }
            }
        }

        /// <summary>
        /// Clears the collection last handed to AppendData and frees the bitmap, its graphics and
        /// the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (points != null)
                    points.Clear();
                if (bitmap != null)
                    bitmap.Dispose();
                if (graphics != null)
                    graphics.Dispose();
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Locks the control and its docked picture box to 650 by 530, so the Width and Height used
        /// by all the drawing code take those values.
        /// </summary>
        private void InitializeComponent()
        {
            pictureBox = new PictureBox();
            ((ISupportInitialize)(pictureBox)).BeginInit();
            SuspendLayout();

            this.pictureBox.Dock = DockStyle.Fill;
            this.pictureBox.Location = new Point(0, 0);
            this.pictureBox.MaximumSize = new Size(650, 530);
            this.pictureBox.MinimumSize = new Size(650, 530);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(650, 530);
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;

            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(this.pictureBox);
            Font = new Font("Segoe UI", 9F);
            MaximumSize = new Size(650, 530);
            MinimumSize = new Size(650, 530);
            Name = "ControlChartRealtime";
            Size = new Size(650, 530);
            ((ISupportInitialize)(pictureBox)).EndInit();
            ResumeLayout(false);
        }
    }
}
