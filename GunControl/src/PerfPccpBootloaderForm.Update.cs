/*
 * Starts a firmware upload through the programmer and mirrors its progress in the form. The update
 * button checks the file box and port, stores the port in app settings, disables the inputs and
 * passes port, file and callback to Send. The callback marshals itself onto the form's thread if
 * needed, logs intermediate messages, and on the final report re-enables the inputs and shows
 * success or the error.
 */
using System;
using System.Windows.Forms;
using Talvevex.BootloaderPIC16;
using Talvevex.Communication;

namespace GunControl
{
    public partial class PerfPccpBootloaderForm : Telerik.WinControls.UI.RadForm
    {
        private void comboBoxPort_Click(object sender, EventArgs e)
        {
            // Re-reads the serial ports on each click, so a device plugged in after the form
            // opened appears in the list.
            LoadComPorts();
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            // The not-found placeholder counts as no file.
            if (string.IsNullOrEmpty(textBoxFileName.Text) || textBoxFileName.Text == Talvevex.BootloaderPIC32.Strings.FileNotFound)
            {
                Dialog.ShowError(Strings2.PerfPccpBootloader_YouMustFirstSelectAFile);
                return;
            }
            // The port text is empty when nothing is selected, such as when no serial ports were
            // found.
            if (string.IsNullOrEmpty(comboBoxPort.Text))
            {
                Dialog.ShowError(Strings2.PerfPccpBootloader_YouMustFirstSelectAPort);
                return;
            }
            // Marquee shows progress of unknown length; every path that re-enables the inputs also
            // sets Continuous and speed 0 again.
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.MarqueeAnimationSpeed = 25;

            // Inputs stay disabled until a report with IsDone arrives, or until Send fails to
            // start.
            buttonBrowse.Enabled = false;
            buttonUpdate.Enabled = false;
            checkBoxFirmware.Enabled = false;
            textBoxFileName.Enabled = false;
            comboBoxPort.Enabled = false;

            // The chosen port is stored before it is used.
            Program.ControlFire.AppSettings.Data.ComPort = comboBoxPort.Text;
            // True means the upload started and everything after arrives through
            // Bootloader_UpdateProgress; on false the inputs are restored here and the
            // programmer's Error text explains why.
            if (_ucBootloader.Send(Program.ControlFire.AppSettings.Data.ComPort, textBoxFileName.Text, Bootloader_UpdateProgress))
                return;
            buttonBrowse.Enabled = true;
            buttonUpdate.Enabled = true;
            checkBoxFirmware.Enabled = true;
            textBoxFileName.Enabled = true;
            comboBoxPort.Enabled = true;
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.MarqueeAnimationSpeed = 0;
            Dialog.ShowError($"{Strings2.PerfPccpBootloader_CouldNotStartBootloader}. {_ucBootloader.Error}");
        }

        private void Bootloader_UpdateProgress(object sender, ProgressEventArgs args)
        {
            try
            {
                // Progress may be reported from a non-UI thread; Invoke reruns this method on the
                // form's thread and blocks the caller until it finishes.
                if (textBox.InvokeRequired)
                {
                    var d = new EventHandler<ProgressEventArgs>(Bootloader_UpdateProgress);
                    Invoke(d, d, args);
                    return;
                }
                // IsDone marks the final report: no message means success, any text is the failure
                // reason.
                if (args.IsDone)
                {
                    buttonBrowse.Enabled = true;
                    buttonUpdate.Enabled = true;
                    checkBoxFirmware.Enabled = true;
                    textBoxFileName.Enabled = true;
                    comboBoxPort.Enabled = true;
                    progressBar.Style = ProgressBarStyle.Continuous;
                    progressBar.MarqueeAnimationSpeed = 0;
                    if (string.IsNullOrEmpty(args.Message))
                    {
                        Dialog.ShowInfo(Strings2.FirmwareUpdatedSuccessfullySystemReady);
                        // The form closes only on success; after a failure it stays open so the
                        // user can retry.
                        Close();
                    }
                    else
                        Dialog.ShowError($"{Strings2.UnableToUpdateFirmware} {args.Message}");
                }
                else if (!string.IsNullOrEmpty(args.Message))
                    textBox.AppendText(args.Message + Environment.NewLine);
            }
            catch
            {
                // ignored
            }
        }
    }
}
