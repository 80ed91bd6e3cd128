using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Shows one V/I recording of a tool of the active string, as the history window does: the
    /// file's time and the tool's depths as subheader, and the tool's firing duration as the
    /// time window.
    /// </summary>
    public class CsvViewerDialog : RadForm
    {
        public CsvViewerDialog(string fileName, int toolIndex)
        {
            Text = Path.GetFileNameWithoutExtension(fileName);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(650, 435);
            var chart = new CsvImportChartView { Dock = DockStyle.Fill };
            Controls.Add(chart);
            string subHeader = File.GetLastWriteTime(fileName).ToString(CultureInfo.InvariantCulture) + ", " + HistoryForm.GetShotDepthSummary(toolIndex);
            chart.LoadWithTimeWindow(fileName, subHeader, HistoryForm.GetFiringDuration(toolIndex));
        }
    }
}
