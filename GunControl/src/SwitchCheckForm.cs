/*
 * Builds a small fixed dialog in code that states the overcurrent error and the communication
 * voltage together with the lowest safe current limit. Use applies the limit and returns Yes;
 * Cancel returns No and applies nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// After an overcurrent in the switch check, offers the lowest safe gun check current limit
    /// for the present communication voltage; accepting applies it (SwitchCheck.ApplyTemporarySettings).
    /// </summary>
    public class SwitchCheckForm : RadForm
    {
        public SwitchCheckForm(short lowestSafeCurrentLimit)
        {
            // The voltage is read once here, so the text and the applied settings use the same
            // value even if the setting changes while the dialog is open.
            short voltage = Program.ControlFire.WLSettings.Voltage;
            Text = Strings2.Error_SwitchCheckError;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 150);
            Controls.Add(new Label
            {
                Text = StringHelper.Format("{0}\n\n{1} {2} V: {3} = {4} mA.", Strings2.Error_OverCurrentDetectedPossibleShort,
                    Strings2.CommunicationVoltage, voltage, Strings2.GunCheckCurrentLimit, lowestSafeCurrentLimit),
                Bounds = new Rectangle(12, 12, 396, 80)
            });
            var buttonUse = new RadButton { Text = StringHelper.Format("{0} {1} mA", Strings2.Use, lowestSafeCurrentLimit), Bounds = new Rectangle(178, 106, 120, 32) };
            buttonUse.Click += (sender, e) =>
            {
                SwitchCheck.ApplyTemporarySettings(voltage, lowestSafeCurrentLimit);
                // Setting DialogResult closes a modal dialog, so the caller's ShowDialog returns
                // Yes only after the settings have been applied.
                DialogResult = DialogResult.Yes;
            };
            Controls.Add(buttonUse);
            Controls.Add(new RadButton { Text = "Cancel", Bounds = new Rectangle(308, 106, 100, 32), DialogResult = DialogResult.No });
        }
    }
}
