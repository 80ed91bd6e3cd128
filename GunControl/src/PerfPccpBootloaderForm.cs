/*
 * Builds the form and its programmer, and on load fills the controls from app settings: the
 * firmware-check box, tooltips, a default firmware path under the data folder, and the port list
 * with the saved port preselected. Toggling the check box writes the setting back and tells the
 * user. The toggle handler is attached in Load and detached in Dispose.
 */
using System;
using System.Windows.Forms;
using Talvevex.BootloaderPIC16;
using Talvevex.Communication;

namespace GunControl
{
    public partial class PerfPccpBootloaderForm : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// One programmer per form; the update handler calls its Send and reads its Error.
        /// </summary>
        private Dspic30fProgrammer _ucBootloader = new Dspic30fProgrammer();

        public PerfPccpBootloaderForm()
        {
            InitializeComponent();
            BackColor = Program.FormBackColor;
        }

        private void FormBootloader_Load(object sender, EventArgs e)
        {
            BackColor = Program.FormBackColor;

            checkBoxFirmware.CheckState = Program.ControlFire.AppSettings.Data.CheckPerfUnitFirmware ? CheckState.Checked : CheckState.Unchecked;
            // Attached after the saved state is applied, so loading it raises no info dialog and
            // does not rewrite the setting.
            checkBoxFirmware.ToggleStateChanged += CheckBoxFirmware_ToggleStateChanged;
            checkBoxFirmware.ButtonElement.ToolTipText = Strings2.PerfPccpBootloader_NotifyBoardNotRunningLatestFirmware;
            buttonBrowse.ButtonElement.ToolTipText = Strings2.SelectsAFile;

            textBox.Clear();

            UpdateTextBoxFilename($@"{Talvevex.CFSoftware.FileManager.TitanDataPath}ControlFire Board Firmware v.6.3.hex");
            LoadComPorts();
        }

        private void LoadComPorts()
        {
            var ports = System.IO.Ports.SerialPort.GetPortNames();
            // Clearing first keeps repeated refreshes from duplicating entries.
            comboBoxPort.Items.Clear();
            foreach (var port in ports)
            {
                comboBoxPort.Items.Add(port);
                // Exact string match: a saved "COM3" is selected only if GetPortNames returns
                // "COM3".
                if (port == Program.ControlFire.AppSettings.Data.ComPort)
                    comboBoxPort.Text = Program.ControlFire.AppSettings.Data.ComPort;
            }
        }

        private void CheckBoxFirmware_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            Program.ControlFire.AppSettings.Data.CheckPerfUnitFirmware = (checkBoxFirmware.CheckState == CheckState.Checked);
            var info = Program.ControlFire.AppSettings.Data.CheckPerfUnitFirmware ? Strings2.SoftwareWillCheckIfFirmwareUpToDate : Strings2.SoftwareWillNotCheckIfFirmwareUpToDate;
            Dialog.ShowInfo(info);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the handler that Load attached.
                checkBoxFirmware.ToggleStateChanged -= CheckBoxFirmware_ToggleStateChanged;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
