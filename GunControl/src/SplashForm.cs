using System.Drawing;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// The window shown while the main window is being built: the logo, the program's name and
    /// its version. It is shown and closed on the starting thread.
    /// </summary>
    public class SplashForm : RadForm
    {
        private static SplashForm splash;

        private SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Color.White;
            ClientSize = new Size(420, 200);
            Controls.Add(new PictureBox { Image = ImageResources.talvevex_titan_logo, Bounds = new Rectangle(90, 16, 240, 80) });
            Controls.Add(new Label
            {
                Text = Strings2.Main_IntelligentPerforatingSystem + "\n" + FileManager.Version + "\n\n" + Strings2.PleaseWait,
                TextAlign = ContentAlignment.MiddleCenter,
                Bounds = new Rectangle(10, 104, 400, 86)
            });
        }

        public static void ShowSplash()
        {
            splash = new SplashForm();
            splash.Show();
            splash.Refresh();
        }

        public static void RequestClose()
        {
            if (splash == null) return;
            splash.Close();
            splash.Dispose();
            splash = null;
        }
    }
}
