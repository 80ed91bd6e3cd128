/*
 * Lets the operator edit three delta-current limits and an extended flag held in the application
 * settings. The constructor reads the current values and places each in a numeric box through
 * AddRow, which clamps it into that row's range. Save copies the boxes back, saves the settings,
 * logs the values and closes with OK. Cancel closes without touching the settings.
 */
using System.Drawing;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// The delta current limits (mA) of the regular switches, the ControlFire safety sub and the
    /// ballistic release tool, and whether the delta current is extended. Save stores them in the
    /// application settings; the caller then applies them to the active string.
    /// </summary>
    public class DeltaCurrentDialog : RadForm
    {
        private readonly RadCheckBox checkBoxExtended = new RadCheckBox();
        private readonly NumericUpDown regular = new NumericUpDown();
        private readonly NumericUpDown safetySub = new NumericUpDown();
        private readonly NumericUpDown releaseTool = new NumericUpDown();

        public DeltaCurrentDialog()
        {
            // Read once here; the Save lambda below writes the edited values back through this
            // same variable.
            AppSettings settings = Program.ControlFire.AppSettings.Data;
            Text = Strings2.Verify_Delta + " (mA)";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 200);
            // Rows are 32 px apart. The safety sub allows 10 to 30 mA, and the other two rows
            // allow 10 to 50 mA.
            AddRow(0, "Regular switches", regular, 10, 50, settings.RegularSwitchesDeltaCurrent);
            AddRow(1, "ControlFire safety sub", safetySub, 10, 30, settings.ControlFireSafetySubDeltaCurrent);
            AddRow(2, "Release tool - ballistic", releaseTool, 10, 50, settings.ReleaseToolBallisticDeltaCurrent);
            checkBoxExtended.Text = "Extended delta current";
            checkBoxExtended.Checked = settings.IsDeltaCurrentExtended;
            checkBoxExtended.Bounds = new Rectangle(12, 114, 336, 24);
            var buttonSave = new RadButton { Text = Strings2.Verify_Save, Bounds = new Rectangle(138, 156, 100, 32) };
            buttonSave.Click += (sender, e) =>
            {
                // The values are written before Save and before the log line, so the log shows
                // what was stored.
                settings.RegularSwitchesDeltaCurrent = (int)regular.Value;
                settings.ControlFireSafetySubDeltaCurrent = (int)safetySub.Value;
                settings.ReleaseToolBallisticDeltaCurrent = (int)releaseTool.Value;
                settings.IsDeltaCurrentExtended = checkBoxExtended.Checked;
                Program.ControlFire.AppSettings.Save();
                Logger.WriteOperator(StringHelper.Format("Delta Current Settings > Save: regular {0} mA, safety sub {1} mA, release tool {2} mA, extended {3}",
                    regular.Value, safetySub.Value, releaseTool.Value, checkBoxExtended.Checked));
                // Setting DialogResult closes the modal form with OK.
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { checkBoxExtended, buttonSave,
                new RadButton { Text = "Cancel", Bounds = new Rectangle(248, 156, 100, 32), DialogResult = DialogResult.Cancel } });
        }

        /// <summary>
        /// Adds a label and its numeric box on the given row. The range is set before the value.
        /// </summary>
        private void AddRow(int row, string text, NumericUpDown box, int min, int max, int value)
        {
            Controls.Add(new Label { Text = text, Bounds = new Rectangle(12, 16 + row * 32, 220, 22) });
            box.Minimum = min;
            box.Maximum = max;
            // NumericUpDown throws on a Value outside Minimum..Maximum, so the stored value is
            // clamped first. For example, a saved 40 in the safety sub row becomes 30, and a saved
            // 0 becomes 10.
            box.Value = System.Math.Max(min, System.Math.Min(max, value));
            box.Bounds = new Rectangle(248, 12 + row * 32, 100, 24);
            Controls.Add(box);
        }
    }
}
