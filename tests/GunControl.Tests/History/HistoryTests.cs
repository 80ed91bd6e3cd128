/*
 * Reads back what a job leaves on disk: history, folder and zip export, the gun sheet, and the
 * ranged-value prompt. Most tests first call SaveJob, which rebuilds
 * Program.ControlFire.ActiveString, saves Job1.gsi into a per-test folder, writes log lines and
 * saves a number of captures. Windows are driven on their own STA threads, because WinForms needs
 * a single-threaded apartment: RunOnUiThread does this for HistoryForm, and Prompt polls a modal
 * prompt from the test thread. Private controls and handlers are reached by reflection through
 * Reflect.Field and GetMethod. The xunit "App" collection keeps these tests from running in
 * parallel with each other while they share the program's state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf.IO;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.Charting;
using Telerik.WinControls.UI;
using Xunit;
using X = DocumentFormat.OpenXml.Spreadsheet;
using static GunControl.Tests.Reflect;

namespace GunControl.Tests.History
{
    /// <summary>
    /// The jobs that read what the others wrote: history, import and export, the gun sheet and the
    /// plots' range prompt, on a job made through the program's own classes in the App fixture's
    /// data folder.
    /// </summary>
    [Collection("App")]
    public class HistoryTests
    {
        private readonly string jobFolder;

        public HistoryTests(App.AppFixture app)
        {
            // xunit builds a new instance for every test, so each test gets its own folder and
            // fixed names such as Job1.gsi never collide.
            jobFolder = Directory.CreateDirectory(Path.Combine(app.DataFolder, "History" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// Job1: a safety sub and a gun whose captures are written by the capture's writer, the
        /// newest (last) one with the depth on but none taken, as a capture without a depth system
        /// writes it.
        /// </summary>
        private ActiveToolString SaveJob(int captures)
        {
            ActiveToolString job = Program.ControlFire.ActiveString;
            // ActiveString is shared program state, so tools left by an earlier test are cleared
            // first.
            job.Clear();
            job.Tools.Add(new SafetySubNode("0Ah", "3.1"));
            job.Tools.Add(new GunV3Node("0Bh", "3.2") { ShotDepth = 12000, FiringDurationSec = 12 });
            job.UpdateToolsPositions();
            job.Save(Path.Combine(jobFolder, "Job1.gsi"));
            // HistoryForm is expected to show these two lines in its operator log and its port
            // command log.
            Logger.WriteOperator("Operator line");
            Logger.Write("Port line");
            for (int n = 1; n <= captures; n++)
            {
                var points = new VIPointCollection { IsDepthEnabled = true };
                // Fifty points at 10 ms steps. With captures = 4, captures 1 to 3 get volts 100,
                // 200 and 300 with depths 12000 to 12049, while capture 4 gets volts 400 and a NaN
                // depth. The 500 reads back as 0.5 in the amps series.
                for (int i = 0; i < 50; i++) points.Add(new VIPoint(i * 0.01f, 100 * n, 500, n == captures ? float.NaN : 12000 + i));
                string fileName = "";
                // The name is asked for on each pass, for the tool at index 1 (the gun). The tabs
                // expected later (Job1_1(0Bh)4, 3, 2) show that each call yields the next number,
                // so the save must come before the next call.
                Assert.True(job.GetCsvFileName(1, ref fileName));
                points.Save(fileName);
            }
            return job;
        }

        [Fact]
        public void HistoryShowsTheLogsAndTheNewestThreeCapturesOfATool()
        {
            SaveJob(4);
            // Points HistoryForm at this test's folder, where it finds Job1.
            Program.ControlFire.AppSettings.Data.JobFolderPath = jobFolder;
            RunOnUiThread(() =>
            {
                using (var form = new HistoryForm())
                {
                    // The load reselects the active string by its name.
                    form.Show();
                    Application.DoEvents();
                    Assert.Contains("Operator line", Field<RadTextBox>(form, "textBoxOperatorLog").Text);
                    Assert.Contains("Port line", Field<RadTextBox>(form, "textBoxPortCommandsLog").Text);

                    RadTreeNode gun = Field<RadTreeView>(Field<ToolStringControl>(form, "controlToolString"), "treeView").Nodes[2];
                    // Invoking the private select handler with the gun's node acts as the user's
                    // click on that tool.
                    form.GetType().GetMethod("controlToolString_Select", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, new RadTreeViewEventArgs(gun) });

                    var tabs = Field<TabControl>(form, "tabControl").TabPages.Cast<TabPage>().Take(3).Select(page => page.Text);
                    // Of four captures only the newest three get tabs, newest first.
                    Assert.Equal(new[] { "Job1_1(0Bh)4", "Job1_1(0Bh)3", "Job1_1(0Bh)2" }, tabs);
                    // chart1 shows capture 4: volts 400 = 100 × 4, and amps 0.5 from the 500
                    // written.
                    Assert.Equal(new double?[] { 400, 0.5 }, new[] { "seriesVolts", "seriesAmps" }.Select(s => Points(Field<CsvImportChartView>(form, "chart1"), s)[0].Value));
                    // Capture 4's depths are all NaN, so its depth series is empty. chart2 holds
                    // capture 3, whose first depth of 12000 is expected as 1000.
                    Assert.Empty(Points(Field<CsvImportChartView>(form, "chart1"), "depth"));
                    Assert.Equal(1000, Points(Field<CsvImportChartView>(form, "chart2"), "depth")[0].Value);
                }
            });
        }

        [Fact]
        public void AJobIsCopiedToAFolderAndZippedWithItsFilesOnly()
        {
            ActiveToolString job = SaveJob(1);
            string release = "";
            // The prefix Job1_ + job[1] + _release_ gives Job1_1(0Bh)_release_1.csv, one of the
            // expected files.
            job.GetCsvFileName("Job1_" + job[1] + "_release_", ref release);
            File.WriteAllText(release, "");
            // These two extra files carry the Job1_ prefix and must be copied. Job10.gsi shares
            // the leading text "Job1" but must be left out.
            File.WriteAllText(Path.Combine(jobFolder, "Job1_2024-05-03_10-11-12.csv"), "");
            File.WriteAllText(Path.Combine(jobFolder, "Job1_SpsLog_2024-05-03_10-11-12.bin"), "");
            File.WriteAllText(Path.Combine(jobFolder, "Job10.gsi"), "");
            // Job1.log and Job1.txt are expected too, though this test never writes them directly.
            string[] files = { "Job1.gsi", "Job1.log", "Job1.txt", "Job1_1(0Bh)1.csv", "Job1_1(0Bh)_release_1.csv", "Job1_2024-05-03_10-11-12.csv", "Job1_SpsLog_2024-05-03_10-11-12.bin" };
            string copy = Directory.CreateDirectory(Path.Combine(jobFolder, "Copy")).FullName, zip = Path.Combine(jobFolder, "Copy", "Jobs.zip");

            Assert.True(JobsExporter.CopyToFolder("Job1", jobFolder, copy));
            // Ordinal sorting makes the comparison independent of directory order and culture.
            Assert.Equal(files, Directory.GetFiles(copy).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            Assert.True(JobsExporter.ExportToZipFile(new[] { "Job1" }, jobFolder, zip));
            using (var archive = Telerik.WinControls.Zip.Extensions.ZipFile.Open(zip, Telerik.WinControls.Zip.ZipArchiveMode.Read))
                Assert.Equal(files, archive.Entries.Select(e => e.Name).Distinct().OrderBy(f => f, StringComparer.Ordinal));
            // The export must leave no Unzipped folder behind in the copy folder.
            Assert.False(Directory.Exists(Path.Combine(copy, "Unzipped")));
        }

        [Fact]
        public void TheGunSheetIsWrittenAsXlsxAndPdfWithTheHeaderAndTheSheetsColumns()
        {
            // With zero captures the loop in SaveJob is skipped, so only Job1.gsi and the logs
            // exist.
            ActiveToolString job = SaveJob(0);
            job.WellHeaderInfo.Well = "Well 7";
            var grid = new RadGridView();
            // Name has no header text, so neither its header nor its cells go on the sheet.
            grid.MasterTemplate.Columns.AddRange(new GridViewTextBoxColumn("Position"), new GridViewTextBoxColumn("Revision"), new GridViewTextBoxColumn("Name") { HeaderText = "" }, new GridViewTextBoxColumn("Id"));
            // Binding to Tools gives two rows: the safety sub (position S1) and the gun (position
            // 1).
            grid.MasterTemplate.DataSource = job.Tools;
            string xlsx = Path.Combine(jobFolder, "Job1.xlsx"), pdf = Path.Combine(jobFolder, "Job1.pdf");

            Assert.True(SpreadsheetExporter.ExportXlsx(xlsx, grid, "", out string error), error);
            Assert.True(SpreadsheetExporter.ExportPdf(pdf, grid, "", out error), error);

            using (var doc = SpreadsheetDocument.Open(xlsx, false))
            {
                var part = doc.WorkbookPart.WorksheetParts.Single();
                // Maps every non-empty cell by its reference, such as "A4", so positions can be
                // checked directly.
                var cells = part.Worksheet.Descendants<X.Cell>().Where(c => c.InnerText != "").ToDictionary(c => c.CellReference.Value, c => c.InnerText);
                Assert.Equal(Strings2.GunSheet_ToolString + ": " + Path.Combine(jobFolder, "Job1.gsi"), cells["A4"]);
                Assert.Equal(Strings2.GunSheet_Well + ": Well 7", cells["A9"]);
                // Row 18 is the header and rows 19 and 20 hold the tools. Because Name is dropped,
                // Id moves into column B.
                Assert.Equal(new[] { "Position", "Id", "S1", "0Ah", "1", "0Bh" }, new[] { "A18", "B18", "A19", "B19", "A20", "B20" }.Select(c => cells[c]));
                Assert.False(cells.ContainsKey("C18") || cells.ContainsKey("C19"));
                // The sheet is expected to carry exactly one image.
                Assert.Single(part.DrawingsPart.ImageParts);
            }
            using (var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                Assert.Equal(1, doc.PageCount);
        }

        [Fact]
        public void TheRangedPromptTakesANumberWithinItsRangeOnly()
        {
            // The range is 0.2 to 5: 2.5 is accepted as is, 5.5 is refused with the range message,
            // and "2,5" does not parse. Failures return value 0.
            Assert.Equal((true, 2.5, (string)null), Prompt("2.5"));
            Assert.Equal((false, 0.0, Strings2.ValueIsOutsideOfRange), Prompt("5.5"));
            Assert.Equal((false, 0.0, Strings2.InvalidValue), Prompt("2,5"));
        }

        /// <summary>
        /// Answers the max amps prompt (0.2 to 5) with a text through the input box, then closes
        /// the error box it shows, if any, and returns its message.
        /// </summary>
        private static (bool, double, string) Prompt(string text)
        {
            bool result = false;
            double value = 0;
            // PromptForRangedValue blocks on a modal prompt, so it runs on its own STA thread
            // while this thread answers it.
            var ui = new Thread(() => result = Program.PromptForRangedValue("Amps", 0.2, 5, out value));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            string message = null;
            bool answered = false;
            // Polls every 100 ms until the prompt thread ends, which happens only after every box
            // it opened has been closed.
            while (!ui.Join(100))
            {
                // The prompt is recognised by a control whose text starts with SpecifyMaxValueFor.
                // The error box is recognised by its type name, MessageBoxForm.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.Cast<Control>().Any(c => c.Text.StartsWith(Strings2.SpecifyMaxValueFor)) || f.GetType().Name == "MessageBoxForm");
                if (form == null) continue;
                // Invoke runs the answer on the thread that owns the form.
                form.Invoke(new Action(() =>
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        message = (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        form.Close();
                    }
                    else if (!answered)
                    {
                        answered = true;
                        form.Controls.OfType<TextBox>().Single().Text = text;
                        ((Button)form.AcceptButton).PerformClick();
                    }
                }));
            }
            // message stays null when no error box appeared.
            return (result, value, message);
        }

        private static void RunOnUiThread(Action action)
        {
            Exception failure = null;
            // An exception is caught here and rethrown on the test thread, so xunit reports it
            // instead of the process ending.
            var ui = new Thread(() => { try { action(); } catch (Exception ex) { failure = ex; } });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            // The original exception is kept as the inner exception, so its stack trace survives.
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        private static CategoricalDataPoint[] Points(ControlChartBase chart, string series)
        {
            // Reads a chart's private series by its field name and returns its points in order.
            return Field<LineSeries>(chart, series).DataPoints.Cast<CategoricalDataPoint>().ToArray();
        }
    }
}
