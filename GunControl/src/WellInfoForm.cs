/*
 * Builds a form in code with one label and one text box for each well header field, filled from
 * the active string's WellHeaderInfo. OK copies every box back into info and returns OK. Cancel
 * returns Cancel without writing anything.
 */
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// The well header of the active string, printed on the gun sheet. OK keeps the changes in
    /// the string (the caller saves it).
    /// </summary>
    public class WellInfoForm : RadForm
    {
        public WellInfoForm()
        {
            var info = Program.ControlFire.ActiveString.WellHeaderInfo;
            Text = "Well Header";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 326);
            // The labels and values arrays and the boxes array share one index, so row i of each
            // belongs to the same field. A new field needs an entry at the same index in both
            // arrays, a line in the OK handler, and more form height: the last box top is 12 + 7 *
            // 34 = 250 and the buttons sit at 284.
            string[] labels = { Strings2.GunSheet_Service, Strings2.GunSheet_ServiceCompany, Strings2.GunSheet_OperatingCompany,
                Strings2.GunSheet_Well, Strings2.GunSheet_Field, Strings2.GunSheet_County, Strings2.GunSheet_State, "API #" };
            string[] values = { info.Service, info.ServiceCompany, info.OperatingCompany, info.Well, info.Field, info.County, info.State, info.ApiNumber };
            var boxes = new RadTextBox[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Bounds = new Rectangle(12, 16 + i * 34, 140, 22) });
                // A null value shows as an empty box, so OK writes an empty string back for every
                // field that was null.
                boxes[i] = new RadTextBox { Text = values[i] ?? "", Bounds = new Rectangle(158, 12 + i * 34, 230, 24) };
                Controls.Add(boxes[i]);
            }
            var buttonOK = new RadButton { Text = "OK", Bounds = new Rectangle(178, 284, 100, 32) };
            buttonOK.Click += (sender, e) =>
            {
                info.Service = boxes[0].Text;
                info.ServiceCompany = boxes[1].Text;
                info.OperatingCompany = boxes[2].Text;
                info.Well = boxes[3].Text;
                info.Field = boxes[4].Text;
                info.County = boxes[5].Text;
                info.State = boxes[6].Text;
                info.ApiNumber = boxes[7].Text;
                DialogResult = DialogResult.OK;
            };
            Controls.Add(buttonOK);
            Controls.Add(new RadButton { Text = "Cancel", Bounds = new Rectangle(288, 284, 100, 32), DialogResult = DialogResult.Cancel });
        }
    }
}
