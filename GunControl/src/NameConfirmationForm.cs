/*
 * Lays out a confirmation dialog at fixed pixel sizes: the message label, a name box, and OK and
 * Cancel buttons. The dialog result stays No unless OK is clicked, which logs the message with the
 * typed name and then returns Yes.
 */
using System.Drawing;
using System.Windows.Forms;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// A typed confirmation: the operator types his name to confirm the action the message
    /// describes; OK (Yes) is enabled only once a name is typed, and the confirmation is logged.
    /// </summary>
    public class NameConfirmationForm : RadForm
    {
        private readonly RadTextBox textBoxName = new RadTextBox();
        private readonly RadButton buttonOK = new RadButton();

        public NameConfirmationForm(string message)
        {
            Text = Strings2.ConfirmThatYouWantToProceed;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 160);
            // With No as the default, closing the window or pressing Cancel reports No, and only
            // the OK handler sets Yes.
            DialogResult = DialogResult.No;
            Controls.Add(new Label { Text = message + "\n\nType your name to confirm:", Bounds = new Rectangle(12, 12, 376, 60) });
            textBoxName.Bounds = new Rectangle(12, 78, 376, 24);
            // Trimming keeps OK disabled for a name of only spaces; for example, "  " has length 0
            // after Trim.
            textBoxName.TextChanged += (sender, e) => buttonOK.Enabled = textBoxName.Text.Trim().Length > 0;
            buttonOK.Text = "OK";
            buttonOK.Enabled = false;
            buttonOK.Bounds = new Rectangle(178, 116, 100, 32);
            buttonOK.Click += (sender, e) =>
            {
                // The name is trimmed again here, so the log entry has no leading or trailing
                // spaces.
                Logger.WriteOperator(message + " > Confirmed by " + textBoxName.Text.Trim());
                DialogResult = DialogResult.Yes;
                Close();
            };
            Controls.AddRange(new Control[] { textBoxName, buttonOK,
                new RadButton { Text = "Cancel", Bounds = new Rectangle(288, 116, 100, 32), DialogResult = DialogResult.No } });
        }
    }
}
