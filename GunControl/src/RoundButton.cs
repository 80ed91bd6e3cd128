/*
 * Paints a custom round button entirely in OnPaint, with double buffering and a transparent
 * background so the parent shows in the corners around the disc. A hover flag is set on mouse
 * enter and leave, and OnPaint reads it together with IsClickable and Enabled to choose the ring
 * and text colours. Text and colour setters only store values. Some of them repaint at once, and
 * the others need a RenderGauge call afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GunControl
{
    /// <summary>
    /// The round Arm and Enable/Fire buttons of the Gun Control window: a disc whose upper and
    /// lower halves take BackColorUpper and BackColorLower, with a top and a bottom line of text.
    /// ButtonClicked is raised only while the button is enabled and IsClickable.
    /// </summary>
    public class RoundButton : Control
    {
        /// <summary>
        /// Set by mouse enter and leave. It selects the hover colours only while the button is also
        /// clickable and enabled.
        /// </summary>
        private bool isHovered;
        /// <summary>
        /// Shared by UpperText and TopGaugeText, so whichever was set last is drawn.
        /// </summary>
        private string topText = "";
        private string bottomText = "";
        private Color backColorUpper = Color.DarkGray;
        private Color backColorLower = Color.Gray;

        public RoundButton()
        {
            // UserPaint with AllPaintingInWmPaint makes OnPaint draw the whole control, and
            // ResizeRedraw repaints on every resize. SupportsTransparentBackColor is required for
            // the Transparent BackColor set next.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                     ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Size = new Size(120, 120);
        }

        public event EventHandler<EventArgs> ButtonClicked;

        public bool IsClickable { get; set; }
        public Color ButtonColor { get; set; } = Color.Gray;
        public Color ButtonHoverColor { get; set; } = Color.Blue;
        public Color TextColor { get; set; } = Color.DarkGray;
        public Color TextHoverColor { get; set; } = Color.Red;
        public string FontFamilyName { get; set; } = "Segoe UI";
        /// <summary>
        /// Point size of the lower text line; the upper line uses TopGaugeTextSize.
        /// </summary>
        public int FontSize { get; set; } = 12;
        public FontStyle TextFontStyle { get; set; } = FontStyle.Bold;
        public int TopGaugeTextSize { get; set; } = 12;

        /// <summary>
        /// These two setters repaint at once. The Gauge text setters and the colour setters do not,
        /// so callers follow them with RenderGauge.
        /// </summary>
        public string UpperText { set { topText = value ?? ""; Invalidate(); } }
        public string LowerText { set { bottomText = value ?? ""; Invalidate(); } }
        public string TopGaugeText { set { topText = value ?? ""; } }
        public string BottomGaugeText { set { bottomText = value ?? ""; } }
        public Color BackColorUpper { set { backColorUpper = value; } }
        public Color BackColorLower { set { backColorLower = value; } }

        /// <summary>Redraws the button with the texts and colours set since the last call.</summary>
        public void RenderGauge()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A disabled button draws its text in DimGray whatever the hover state.
            bool hot = isHovered && IsClickable && Enabled;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The disc is square, taken from the shorter side, inset 3 pixels and shrunk by 7 so
            // the 3-pixel ring stays inside the control. A 120x120 button gives a 113x113 disc at
            // (3,3).
            Rectangle disc = new Rectangle(3, 3, Math.Min(Width, Height) - 7, Math.Min(Width, Height) - 7);
            // Angles are in degrees clockwise from the positive x axis, so the sweep from 180
            // covers the upper half and the sweep from 0 covers the lower half.
            using (var upper = new SolidBrush(backColorUpper))
                g.FillPie(upper, disc, 180, 180);
            using (var lower = new SolidBrush(backColorLower))
                g.FillPie(lower, disc, 0, 180);
            using (var ring = new Pen(hot ? ButtonHoverColor : ButtonColor, 3))
                g.DrawEllipse(ring, disc);
            using (var brush = new SolidBrush(!Enabled ? Color.DimGray : hot ? TextHoverColor : TextColor))
            using (var topFont = new Font(FontFamilyName, TopGaugeTextSize, TextFontStyle))
            using (var bottomFont = new Font(FontFamilyName, FontSize, TextFontStyle))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                // Example with the 113-pixel disc: half is 56. The top text box starts at y 21 and
                // is 37 tall, and the bottom box starts at y 59 with the same height. Integer
                // division gives these values.
                int half = disc.Height / 2;
                g.DrawString(topText, topFont, brush, new RectangleF(disc.X, disc.Y + half / 3, disc.Width, half * 2 / 3), format);
                g.DrawString(bottomText, bottomFont, brush, new RectangleF(disc.X, disc.Y + half, disc.Width, half * 2 / 3), format);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            isHovered = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            isHovered = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // base.OnClick runs first, so Click subscribers see every click, while ButtonClicked
            // sees only the clicks the button accepts.
            if (IsClickable && Enabled) ButtonClicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
