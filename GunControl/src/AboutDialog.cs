/*
 * Builds a fixed-size about box in code: a logo, a centred label with the program description, the
 * version and the data folder path on separate lines, and a close button.
 */
using System.Drawing;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// The program's name, its version and the data folder.
    /// </summary>
    public class AboutDialog : RadForm
    {
        public AboutDialog()
        {
            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 230);
            // With DialogResult set to OK, a click closes the modal dialog without a click
            // handler.
            var buttonClose = new RadButton { Text = Strings2.Common_CloseDialog, Bounds = new Rectangle(310, 186, 100, 32), DialogResult = DialogResult.OK };
            Controls.Add(new PictureBox { Image = ImageResources.talvevex_titan_logo, Bounds = new Rectangle(90, 10, 240, 80) });
            Controls.Add(new Label
            {
                Text = Strings2.Main_IntelligentPerforatingSystem + "\n" + FileManager.Version + "\n\n" + FileManager.TitanDataPath,
                TextAlign = ContentAlignment.MiddleCenter,
                Bounds = new Rectangle(10, 96, 400, 80)
            });
            Controls.Add(buttonClose);
            // AcceptButton lets Enter close the dialog as well.
            AcceptButton = buttonClose;
        }
    }
}
