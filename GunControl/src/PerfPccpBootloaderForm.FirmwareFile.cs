/*
 * Lets the user choose a .hex firmware file and shows its path in the read-only file box; an empty
 * or missing path is shown as the not-found text instead, which the update handler treats as no
 * file chosen.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace GunControl
{
    public partial class PerfPccpBootloaderForm : Telerik.WinControls.UI.RadForm
    {
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.DefaultExt = @"hex";
                dialog.Filter = @"ControlFire® Board Firmware|*.hex";
                dialog.Title = Strings2.SelectHexFile;
                // The dialog opens in the same data folder that Load uses for the default firmware
                // path.
                dialog.InitialDirectory = Talvevex.CFSoftware.FileManager.TitanDataPath;
                if (dialog.ShowDialog() == DialogResult.OK)
                    UpdateTextBoxFilename(dialog.FileName);
            }
        }

        private void UpdateTextBoxFilename(string filename)
        {
            var fname = (!string.IsNullOrEmpty(filename) && File.Exists(filename))
                ? filename
                : Talvevex.BootloaderPIC32.Strings.FileNotFound;
            textBoxFileName.Text = fname;
            // Puts the caret near the end so the file-name end of a long path stays visible.
            textBoxFileName.SelectionStart = textBoxFileName.Text.Length - 1;
            textBoxFileName.SelectionLength = 0;
        }
    }
}
