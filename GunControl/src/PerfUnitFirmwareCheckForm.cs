using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Tells that the ControlFire board runs old firmware and asks whether to update it now
    /// (Yes); its check box says whether the software checks the firmware again at later starts.
    /// </summary>
    public class PerfUnitFirmwareCheckForm : RadForm
    {
        private readonly RadCheckBox checkBoxFirmware;

        public PerfUnitFirmwareCheckForm()
        {
            Text = Strings2.Main_CFBoardFirmware;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 170);
            DialogResult = DialogResult.No;
            checkBoxFirmware = new RadCheckBox
            {
                Text = Strings2.PerfPccpBootloader_NotifyBoardNotRunningLatestFirmware,
                Checked = Program.ControlFire.AppSettings.Data.CheckPerfUnitFirmware,
                Bounds = new Rectangle(12, 90, 396, 24)
            };
            Controls.Add(new Label
            {
                Text = "The ControlFire board is not running the latest firmware (v. 6.3).\n\nDo you want to update it now?",
                Bounds = new Rectangle(12, 12, 396, 70)
            });
            Controls.Add(checkBoxFirmware);
            Controls.Add(new RadButton { Text = "Yes", Bounds = new Rectangle(198, 126, 100, 32), DialogResult = DialogResult.Yes });
            Controls.Add(new RadButton { Text = "No", Bounds = new Rectangle(308, 126, 100, 32), DialogResult = DialogResult.No });
        }

        public bool CheckPerfUnitFirmware
        {
            get { return checkBoxFirmware.Checked; }
        }
    }
}
