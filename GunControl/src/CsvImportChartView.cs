/*
 * Shows a chart loaded from a CSV file through the base class's LoadFile, then fixes the visible
 * time span and keeps the voltage and current axes starting at zero. Opening another file offers
 * only CSV files that share the current file's name up to its last closing parenthesis. The chosen
 * file is loaded with the same time span the chart currently shows, and ChartChanged is raised
 * afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Talvevex.Communication;
using Telerik.Charting;
using Telerik.WinControls.UI;

namespace GunControl
{
    public class CsvImportChartView : ControlChartBase
    {
        public CsvImportChartView() : base()
        {

        }

        /// <summary>
        /// Loads through LoadFile and, for a positive window, shows exactly that many seconds from
        /// the axis minimum. A window of zero or less keeps the range that LoadFile set.
        /// </summary>
        public void LoadWithTimeWindow(string fileName, string title, int timeWindowSeconds)
        {
            LoadFile(fileName, title);

            if (timeWindowSeconds > 0)
            {
                TimeAxis.Maximum = TimeAxis.Minimum.AddSeconds(timeWindowSeconds);

                // A window of two minutes or more switches to one labelled tick per minute showing
                // minutes, e.g. a 300 s window gets ticks labelled 0 to 5.
                if (timeWindowSeconds >= 120)
                {
                    TimeAxis.MajorStep = 1;
                    TimeAxis.MajorStepUnit = TimeInterval.Minute;
                    TimeAxis.LabelFormat = "{0:mm}";
                    TimeAxis.Title = Strings2.Common_TimeMin;
                }
            }

            // Runs after the axis edits so that both value axes are forced back to start at zero.
            OnScaleChanged();//after change
        }

        /// <summary>
        /// Keeps both value axes anchored at zero whenever the scale changes.
        /// </summary>
        public override void OnScaleChanged()
        {
            VoltsAxis.Minimum = 0;
            AmpsAxis.Minimum = 0;
        }

        public override void OnOpenClicked(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    string directory = Path.GetDirectoryName(FileName);
                    dialog.InitialDirectory = directory;
                    dialog.DefaultExt = "csv";
                    dialog.Title = Strings2.Common_Open;

                    // The filter offers only files whose name matches the current one up to and
                    // including its last ')', e.g. 'Run (2) 14' gives 'Run (2)*.csv'. With no ')'
                    // in the name, no dialog opens.
                    string pattern = Path.GetFileNameWithoutExtension(FileName);
                    int index = pattern.LastIndexOf(")", StringComparison.OrdinalIgnoreCase);

                    if (index > -1)
                    {
                        pattern = pattern.Substring(0, index + 1) + "*.csv";
                        dialog.Filter = "CSV (Comma Delimited)|" + pattern;

                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // The new file keeps the visible span of the current chart, rounded
                            // down to whole seconds.
                            LoadWithTimeWindow(dialog.FileName, Path.GetFileNameWithoutExtension(dialog.FileName),
                                               (int)(Math.Floor((TimeAxis.Maximum - TimeAxis.Minimum).TotalSeconds)));

                            if (ChartChanged != null)
                                ChartChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the dialog or the load is reported as a message instead of
                // propagating.
                Dialog.ShowError(ex.Message);
            }
        }
    }
}
