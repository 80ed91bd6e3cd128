/*
 * Shows one adjustable value in a 320 by 70 pixel control as a name, a bold value with its units,
 * a horizontal track and a range line. The float fields hold the true limits, baseline and value.
 * UpdateTrack copies them onto the track, truncated to integers, and ShowValues redraws both value
 * labels from the fields. Moving the track writes its integer back into sliderValue. The setters
 * can be called in any order, because each one refreshes the display.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace GunControl
{
    /// <summary>
    /// A labelled slider for one power supply setting: its name, the value with its units, a
    /// track from MinimumValue to MaximumValue, and the initial (baseline) value under it. The
    /// track can be moved only while IsActive.
    /// </summary>
    public class SliderControl : UserControl
    {
        private readonly Label labelText = new Label();
        private readonly Label labelValue = new Label();
        private readonly Label labelRange = new Label();
        private readonly TrackBar trackBar = new TrackBar();
        private float minimumValue;
        private float maximumValue = 100;
        private float initialValue;
        private float sliderValue;
        private string units = "";

        public SliderControl()
        {
            Size = new Size(320, 70);
            labelText.SetBounds(0, 0, 220, 20);
            labelValue.SetBounds(220, 0, 100, 20);
            labelValue.TextAlign = ContentAlignment.TopRight;
            labelValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelValue.Font = new Font(Font, FontStyle.Bold);
            labelRange.SetBounds(0, 50, 320, 20);
            labelRange.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // With AutoSize on, the track would pick its own height instead of the 30 pixels given
            // below.
            trackBar.AutoSize = false;
            trackBar.SetBounds(0, 20, 320, 30);
            trackBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            trackBar.TickStyle = TickStyle.None;
            // The track starts disabled, so the user cannot move it until IsActive is set true.
            trackBar.Enabled = false;
            trackBar.ValueChanged += (sender, e) => { sliderValue = trackBar.Value; ShowValues(); };
            Controls.AddRange(new Control[] { labelText, labelValue, labelRange, trackBar });
        }

        public string LabelText { set { labelText.Text = value; } }

        public string Units { set { units = value; ShowValues(); } }

        public bool IsActive { set { trackBar.Enabled = value; } }

        public int ScrollLargeChange { set { trackBar.LargeChange = value; } }

        public int ScrollSmallChange { set { trackBar.SmallChange = value; } }

        public float MinimumValue { set { minimumValue = value; UpdateTrack(); } }

        public float MaximumValue { set { maximumValue = value; UpdateTrack(); } }

        /// <summary>The baseline value shown under the track.</summary>
        public float InitialValue
        {
            get { return initialValue; }
            set { initialValue = value; ShowValues(); }
        }

        /// <summary>The value set, kept within the present limits.</summary>
        public float SliderValue
        {
            get { return sliderValue; }
            // The value is clamped to the limits: with limits 10 and 100, a value of 150 is kept
            // as 100 and -5 as 10.
            set { sliderValue = Math.Max(minimumValue, Math.Min(maximumValue, value)); UpdateTrack(); }
        }

        private void UpdateTrack()
        {
            // The track works in whole numbers, so the limits are truncated: limits 0.5 and 10.9
            // give a track from 0 to 10.
            trackBar.Minimum = (int)minimumValue;
            // Maximum is never set below Minimum, so inverted limits such as 50 and 20 shrink the
            // track to the single value 50.
            trackBar.Maximum = Math.Max((int)minimumValue, (int)maximumValue);
            // TrackBar.Value throws when set outside Minimum..Maximum, so the value is first
            // clamped to the track range.
            trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, (int)sliderValue));
            ShowValues();
        }

        private void ShowValues()
        {
            labelValue.Text = Format(sliderValue);
            // With units V, the range line reads "0 V - 100 V   (25 V)", with the baseline in
            // brackets.
            labelRange.Text = Format(minimumValue) + " - " + Format(maximumValue) + "   (" + Format(initialValue) + ")";
        }

        private string Format(float value)
        {
            // The invariant culture keeps a dot as the decimal mark on every system, so 12.5 shows
            // as "12.5", then a space and the units.
            return value.ToString(CultureInfo.InvariantCulture) + " " + units;
        }
    }
}
