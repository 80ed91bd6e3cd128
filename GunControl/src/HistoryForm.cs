/*
 * Shows the job history of the configured job folder: a tree with one checkable root node per job,
 * the switches of the opened job, and tabs for up to three result plots plus the job's operator
 * and port command logs. On load, the folder selector fills the tree and the job that was active
 * is selected again. Selecting a job opens its ".gsi" file into the shared
 * Program.ControlFire.ActiveString, which the tool string control, ShowSwitch and the depth and
 * duration helpers all read afterwards. Clicking a switch loads that switch's newest CSV results
 * into chart1 to chart3. Checking any job node switches the form into export mode, which blocks
 * browsing until no job is checked; import and both exports go through JobsExporter.
 */
using Talvevex.CFSoftware;
using Talvevex.Communication;
using System;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// All job paths are built from AppSettings.Data.JobFolderPath and a tree node's text. As a
    /// result, the tree must list the same folder the settings point to.
    /// </summary>
    public class HistoryForm : RadForm
    {
        /// <summary>
        /// These keys name the second and third plot tabs, which exist only while a switch has at
        /// least two or three result files. AddLoadTab creates the tabs under these keys and
        /// RemoveByKey deletes them by the same keys, so both places must use the same strings.
        /// </summary>
        private const string PlotTab2 = "tabPlot2";
        private const string PlotTab3 = "tabPlot3";

        /// <summary>
        /// The group box is passed to MainForm.PopulateToolStringTree together with the tool string
        /// control and the tree when the job list is refilled.
        /// </summary>
        private Telerik.WinControls.UI.RadGroupBox groupBox;
        /// <summary>
        /// The tree holds one root node per job, and a node's text is the job's file name without
        /// extension. Its check boxes select the jobs to export.
        /// </summary>
        private Telerik.WinControls.UI.RadTreeView treeView;
        private System.Windows.Forms.TabControl tabControl;
        /// <summary>
        /// This is the fixed first plot tab at index 0, which always hosts chart1. It is never
        /// removed, unlike the two runtime plot tabs.
        /// </summary>
        private System.Windows.Forms.TabPage tabPlot1;
        private System.Windows.Forms.TabPage tabOperatorLog;
        private System.Windows.Forms.TabPage tabCommandsLog;
        private System.Windows.Forms.TabPage tabSpsPlot;
        private Telerik.WinControls.UI.RadTextBox textBoxOperatorLog;
        private Telerik.WinControls.UI.RadTextBox textBoxPortCommandsLog;
        private Telerik.WinControls.UI.RadCheckBox checkBoxSelectAll;
        /// <summary>
        /// The tool string control lists the switches of ActiveString after an action node at index
        /// 0. It is disabled while any job is checked for export.
        /// </summary>
        private ToolStringControl controlToolString;
        private CsvImportChartView chart1;
        /// <summary>
        /// chart2 and chart3 are not placed on any page by the designer. AddLoadTab moves each one
        /// onto its runtime tab when a switch has enough result files.
        /// </summary>
        private CsvImportChartView chart2;
        private CsvImportChartView chart3;
        private CsvChart chartSps;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private Telerik.WinControls.UI.RadSplitButton buttonExport;
        private Telerik.WinControls.UI.RadMenuButtonItem buttonItemExportToFolder;
        private Telerik.WinControls.UI.RadMenuButtonItem buttonItemExportToZip;
        /// <summary>
        /// The folder selector fills treeView through SelectFolder and raises JobFolderChanged when
        /// the folder changes. Its GetSelectedFolderPath is the source folder for both exports.
        /// </summary>
        private JobFolderSelector controlJobFolderSelector;
        private Telerik.WinControls.UI.RadButton buttonImport;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The string is read once, when the type is first used, so it does not follow later
        /// changes to the resource culture.
        /// </summary>
        private static readonly string HISTORY_NOVIDATA = Strings2.History_NoVIData;

        /// <summary>
        /// The constructor only builds the controls; tab texts, tooltips and the job list are
        /// filled in FormHistory_Load.
        /// </summary>
        public HistoryForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The settings are read through the shared ControlFire object on every access, so the form
        /// always uses the current settings object.
        /// </summary>
        private static AppSettingsFile AppSettings
        {
            get { return Program.ControlFire.AppSettings; }
        }

        /// <summary>
        /// A count above zero puts the form into export mode. In that mode, selecting a tree node
        /// no longer opens the job.
        /// </summary>
        private int SelectedJobsCount
        {
            get
            {
                // Only top-level nodes are counted, because each job is one root node in treeView.
                int count = 0;

                foreach (RadTreeNode node in treeView.Nodes)
                {
                    if (node.Checked)
                        count++;
                }
                return count;
            }
        }

        // UI

        private void FormHistory_Load(object sender, EventArgs e)
        {
            // Any exception from the setup below is caught and ignored, so the form still opens;
            // the steps after the one that failed are not run.
            try
            {

                BackColor = Program.FormBackColor;

                // Each fixed tab page gets the form color here. The runtime plot tabs get it later
                // in ShowPlotData.
                tabPlot1.BackColor = Program.FormBackColor;
                tabOperatorLog.BackColor = Program.FormBackColor;
                tabCommandsLog.BackColor = Program.FormBackColor;
                tabSpsPlot.BackColor = Program.FormBackColor;

                this.buttonExport.DropDownButtonElement.ToolTipText = Strings2.History_ExportsJobHistory;
                this.buttonImport.ButtonElement.ToolTipText = Strings2.History_ImportsJobHistory;

                this.buttonItemExportToZip.Text = Strings2.History_ExportToZip;
                this.buttonItemExportToFolder.Text = Strings2.History_ExportToFolder;

                // The first plot tab shows the no-data text until a switch with at least one
                // result file is selected.
                this.tabPlot1.Text = HISTORY_NOVIDATA;


                // by time
                this.chart1.ChartChanged += new EventHandler<EventArgs>(chart_ChartChanged);
                // All three charts share one handler, which writes the changed chart's file name
                // onto whichever tab is selected.
                this.chart2.ChartChanged += new EventHandler<EventArgs>(chart_ChartChanged);
                this.chart3.ChartChanged += new EventHandler<EventArgs>(chart_ChartChanged);


                // The name is captured before SelectFolder, so the job that was active on entry
                // can be selected again once the tree is refilled.
                string toolStringName = Program.ControlFire.ActiveString.Name;

                // Fill treeView with job names
                this.controlJobFolderSelector.SelectFolder(AppSettings.Data.JobFolderPath);

                // select last imported file
                this.SelectTreeNode(toolStringName);

            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Only root nodes are searched, and the first match wins. If no node matches, the current
        /// selection is left unchanged. A changed selection is what lets
        /// treeView_SelectedNodeChanged open the job.
        /// </summary>
        private void SelectTreeNode(string name)
        {
            foreach (RadTreeNode node in this.treeView.Nodes)
            {
                // The name comparison ignores case.
                if (string.Compare(node.Text, name, true) == 0)
                {
                    this.treeView.SelectedNode = node;
                    break;
                }
            }
        }

        /// <summary>
        /// UpdateExportState writes the select-all box's CheckState, which would raise
        /// ToggleStateChanged and set every node to the box's state. The handler is detached around
        /// that call so a single check only updates the box. For example, with three jobs and two
        /// checked, the box turns unchecked and the two checks stay.
        /// </summary>
        private void treeView_NodeCheckedChanged(object sender, Telerik.WinControls.UI.TreeNodeCheckedEventArgs e)
        {
            try
            {
                // Update "select all" to match state of individual
                this.checkBoxSelectAll.ToggleStateChanged -= new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxSelectAll_ToggleStateChanged);

                // The checked roots are recounted after every change, so the count never drifts
                // from the tree.
                this.UpdateExportState(SelectedJobsCount);

                this.checkBoxSelectAll.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxSelectAll_ToggleStateChanged);
            }
            catch
            {
                ;
            }
        }


        /// <summary>
        /// One count drives the whole export state. For example, a count of 2 enables the export
        /// button and labels it with the export text followed by " (2)", while 0 disables it and
        /// restores the plain text.
        /// </summary>
        private void UpdateExportState(int count)
        {
            buttonExport.Enabled = count > 0;
            this.buttonExport.Text = count > 0 ? string.Format("{0} ({1})", Strings2.History_Export, count) : Strings2.History_Export;

            // Select-all shows as checked only when every top-level node is checked. With an empty
            // tree, a count of 0 equals 0, so it shows checked there too.
            this.checkBoxSelectAll.CheckState = (count == this.treeView.GetNodeCount(false)) ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
            // The label reads the Checked state that the previous line has just set, so it offers
            // "deselect all" exactly when every job is checked.
            this.checkBoxSelectAll.Text = checkBoxSelectAll.Checked ? Strings2.History_DeselectAll : Strings2.History_SelectAllForExport;

            // no browse when exporting!
            controlToolString.Enabled = !buttonExport.Enabled;
            // The same flag drives both controls: browsing is only possible while the export
            // button is disabled.
            this.tabControl.Enabled = !buttonExport.Enabled;
        }

        private void treeView_SelectedNodeChanged(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
        {
            try
            {
                // Opening a job is suppressed while any job is checked for export. This works
                // together with UpdateExportState, which disables browsing whenever the export count
                // is above zero.
                if (e.Node != null && SelectedJobsCount == 0)
                {
                    // select file in tree and open
                    string fileNameWithoutExtension = Path.Combine(AppSettings.Data.JobFolderPath, e.Node.Text);
                    // The results file, the ".txt" operator log and the ".log" port command log
                    // all share this base path, such as "<job folder>\Job1".
                    string resultsFile = fileNameWithoutExtension + ".gsi";

                    // Open replaces the contents of the shared active string. RebuildTree and the
                    // later switch lookups read that string, so this call must come first.
                    Program.ControlFire.ActiveString.Open(resultsFile);

                    // update GUI
                    controlToolString.RebuildTree();

                    ShowLogsForNode(fileNameWithoutExtension);

                    // All charts are hidden so the previous job's plots do not show until a switch
                    // of the new job is clicked.
                    chart1.Visible = false;
                    chart2.Visible = false;
                    chart3.Visible = false;
                    tabPlot1.Text = HISTORY_NOVIDATA;

                    // Removing the extra plot tabs leaves tabPlot1 as the only plot tab.
                    // ShowSwitch adds them back depending on how many result files it finds.
                    this.tabControl.TabPages.RemoveByKey(PlotTab2);
                    this.tabControl.TabPages.RemoveByKey(PlotTab3);
                    this.tabControl.SelectedTab = this.tabPlot1;
                }
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Show operator log and port commands log for job node
        /// </summary>
        /// <param name="fileName"></param>
        private void ShowLogsForNode(string fileName)
        {
            // Each log is cleared first so a job with no log file does not show the previous job's
            // text. A missing file leaves the box empty.
            string logFile = fileName + ".txt";
            this.textBoxOperatorLog.Text = "";
            if (File.Exists(logFile))
            {
                // If ReadToEnd throws, Close is skipped, and the exception goes to the caller's
                // empty catch.
                StreamReader reader = new StreamReader(logFile);
                this.textBoxOperatorLog.Text = reader.ReadToEnd();
                reader.Close();
            }

            // The port command log uses the same base path with a ".log" extension and is handled
            // the same way.
            logFile = fileName + ".log";
            this.textBoxPortCommandsLog.Text = "";
            if (File.Exists(logFile))
            {
                StreamReader reader = new StreamReader(logFile);
                this.textBoxPortCommandsLog.Text = reader.ReadToEnd();
                reader.Close();
            }
        }


        private void controlToolString_Select(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
        {
            // SELECT SWITCH -----------------------------

            try
            {
                // Index 0 is the action node, so switch nodes start at 1 and map to ActiveString
                // index Index - 1. For example, tree node 3 maps to switch 2.
                if (e.Node != null && e.Node.Index > 0)  // do nothing in case action node selected
                {
                    // The switch index computed here is passed both to ShowSwitch for the file
                    // lookup and, through ShowPlotData, to the duration and depth helpers.
                    int currentIndex = e.Node.Index - 1;
                    ShowSwitch(currentIndex);

                    // activate tab 1
                    this.tabControl.SelectedTab = this.tabPlot1;
                }
            }
            catch
            {
                ;
            }
        }

        private void ShowSwitch(int currentIndex)
        {
            // The switch object is turned into text by string concatenation. For example, a string
            // named "A" and a switch whose text is "S1" give the prefix "A_S1".
            string subFileName = Program.ControlFire.ActiveString.Name + "_" + Program.ControlFire.ActiveString[currentIndex];

            // find all with results files with same start name
            DirectoryInfo d = new DirectoryInfo(AppSettings.Data.JobFolderPath);
            // The pattern is the tool string name, an underscore and the switch's text, followed
            // by anything and ".csv". Every saved result for that switch matches, and so does any
            // other switch whose text starts with the same characters.
            FileInfo[] Files = d.GetFiles(subFileName + "*.csv");
            // Sorted by name as NTFS lists them (other file systems list them in no set order).
            Array.Sort(Files, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));

            // Files are in ascending name order, so the last entry counts as the newest. For
            // example, with Count = 2, Files[1] goes to tab 0, Files[0] goes to tab 1, and the
            // third tab is removed.
            int Count = Files.Length;

            if (Count >= 1)
            {
                // get newest (last saved)
                this.ShowPlotData(0, Path.Combine(AppSettings.Data.JobFolderPath, Files[Count - 1].Name), currentIndex);
            }
            else if (Count < 1)
            {
                chart1.Visible = false;
                this.tabPlot1.Text = HISTORY_NOVIDATA;
            }

            // The extra tabs go in at index 1 and 2, right after tabPlot1, so the first three tab
            // pages line up with the data index that ShowPlotData uses to pick its page.
            if (Count >= 2)
            {
                // The tab must be inserted before ShowPlotData runs, because ShowPlotData takes
                // the page at index 1 to hold this data.
                this.AddLoadTab(1, PlotTab2, chart2);

                // get second last file
                this.ShowPlotData(1, Path.Combine(AppSettings.Data.JobFolderPath, Files[Count - 2].Name), currentIndex);
            }
            else if (Count < 2)
            {
                // Fewer than two results hides chart2 and drops its tab, so a switch with a single
                // file shows only the first plot tab.
                chart2.Visible = false;
                tabControl.TabPages.RemoveByKey(PlotTab2);
            }

            if (Count >= 3)
            {
                this.AddLoadTab(2, PlotTab3, chart3);

                // get third last file
                this.ShowPlotData(2, Path.Combine(AppSettings.Data.JobFolderPath, Files[Count - 3].Name), currentIndex);
            }
            else if (Count < 3)
            {
                chart3.Visible = false;
                tabControl.TabPages.RemoveByKey(PlotTab3);
            }
        }

        /// <summary>
        /// This moves a runtime chart onto a newly created tab at the given index. The tab gets the
        /// key as its name and an empty text; ShowPlotData sets the text afterwards.
        /// </summary>
        private void AddLoadTab(int insertIndex, string tabName, ControlChartBase chart)
        {
            // The key check keeps a second switch selection from adding a duplicate tab. If the
            // tab already exists, the chart is not re-added and its Visible flag is left as it
            // was.
            if (!tabControl.TabPages.ContainsKey(tabName))
            {
                this.tabControl.TabPages.Insert(insertIndex, tabName, "");

                // The chart's earlier page was taken off the tab control; it is freed once the
                // chart has moved out of it.
                Control oldPage = chart.Parent;
                chart.Visible = true;
                this.tabControl.TabPages[insertIndex].Controls.Add(chart);
                // On the first call the chart has no parent, because the designer never places
                // chart2 or chart3 on a page, so nothing is disposed.
                if (oldPage != null)
                    oldPage.Dispose();
            }
        }


        /// <summary>
        /// Show saved plot data on chart
        /// </summary>
        /// <param name="dataIndex"></param>
        /// <param name="fileName"></param>
        /// <param name="toolNodeIndex"></param>
        private void ShowPlotData(int dataIndex, string fileName, int toolNodeIndex)
        {
            // draw new
            //
            CsvImportChartView chart;
            // Data index 0 and 1 map to chart1 and chart2; any other value falls through to
            // chart3.
            switch (dataIndex)
            {
                case 0: chart = chart1; break;
                case 1: chart = chart2; break;
                default: chart = chart3; break;
            }

            // set Tab and Chart header to filename (no path)
            TabPage page = this.tabControl.TabPages[dataIndex];
            page.BackColor = Program.FormBackColor;
            page.Text = Path.GetFileNameWithoutExtension(fileName);
            // The modification time uses the invariant culture so the subheader reads the same on
            // every locale. It is followed by the depth summary, which is empty when the node
            // index is out of range.
            string subHeader = File.GetLastWriteTime(fileName).ToString(StringHelper.InvariantCulture) + ", " + GetShotDepthSummary(toolNodeIndex);

            // The firing duration is passed as the time window; it is 0 when the switch's duration
            // cannot be read.
            chart.LoadWithTimeWindow(fileName, subHeader, GetFiringDuration(toolNodeIndex));
        }

        /// <summary>
        /// Return firing duration in seconds of tool node, 0 if not available
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int GetFiringDuration(int index)
        {
            // Any failure, such as a bad index, gives 0, which callers take as "duration not
            // available".
            int result = 0;

            try
            {
                // A bad index or a failing indexer lands in the catch below and yields 0.
                result = Program.ControlFire.ActiveString[index].FiringDurationSec;
            }
            catch
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Show file name of changed chart on selected tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chart_ChartChanged(object sender, System.EventArgs e)
        {
            try
            {
                // A sender that is not a ControlChartBase gives null and is ignored.
                ControlChartBase chart = sender as ControlChartBase;
                if (chart != null)
                {
                    // The title goes on the selected tab, so this assumes the changed chart sits
                    // on the tab that is currently shown.
                    TabPage page = this.tabControl.SelectedTab;
                    page.BackColor = Program.FormBackColor;
                    page.Text = Path.GetFileNameWithoutExtension(chart.FileName);
                }
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Shot depth, ref sensor offset and stop depth of tool node
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetShotDepthSummary(int index)
        {
            // The result stays empty when there are no switches or the index is out of range. For
            // example, index 5 with three switches returns "".
            string labels = "";

            try
            {
                // The bounds are checked here, and an empty string stands for "no summary". Depths
                // are stored in inches and converted to the configured unit for display.
                if (Program.ControlFire.ActiveString.Count > 0 && index >= 0 && index < Program.ControlFire.ActiveString.Count)
                {
                    ToolNode node = Program.ControlFire.ActiveString[index];
                    // The result has three "label=value unit" parts joined by ", ". The invariant
                    // culture keeps the decimal point a period on every locale.
                    labels = Strings2.Create_ShotDepth + "=" + AppSettings.ConvertInchesToUnit(node.ShotDepth).ToString(StringHelper.InvariantCulture) + " " + AppSettings.Data.DepthUnit + ", " +
                        Strings2.Create_RefSensorOffset + "=" + AppSettings.ConvertInchesToUnit(node.CclGrOffset).ToString(StringHelper.InvariantCulture) + " " + AppSettings.Data.DepthUnit + ", " +
                        Strings2.Create_StopDepth + "=" + AppSettings.ConvertInchesToUnit(node.StopDepth).ToString(StringHelper.InvariantCulture) + " " + AppSettings.Data.DepthUnit;
                }
            }
            catch
            {
                labels = "";
            }
            return labels;
        }


        /// <summary>
        /// Select all checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSelectAll_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
            try
            {
                // The tree handler is detached while all nodes are set. Otherwise each node change
                // would re-run UpdateExportState and recheck the select-all box in the middle of the
                // loop.
                this.treeView.NodeCheckedChanged -= new Telerik.WinControls.UI.TreeNodeCheckedEventHandler(this.treeView_NodeCheckedChanged);

                // handle all clicks!
                foreach (RadTreeNode node in this.treeView.Nodes)
                    node.Checked = this.checkBoxSelectAll.Checked;

                // The count is taken from the box state instead of recounting nodes, because every
                // top-level node has just been set to match it.
                this.UpdateExportState(this.checkBoxSelectAll.Checked ? this.treeView.GetNodeCount(false) : 0);

                this.treeView.NodeCheckedChanged += new Telerik.WinControls.UI.TreeNodeCheckedEventHandler(this.treeView_NodeCheckedChanged);
            }
            catch
            {
                ;
            }
        }


        /// <summary>
        /// Job folder changed - refill job tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void controlJobFolderSelector_JobFolderChanged(object sender, EventArgs e)
        {
            // The job tree and the tool string control are refilled for the new folder.
            MainForm.PopulateToolStringTree(this.controlToolString, this.groupBox, this.treeView);
            // Clearing the box, when it was checked, runs checkBoxSelectAll_ToggleStateChanged,
            // which unchecks every node and leaves export mode.
            this.checkBoxSelectAll.Checked = false;
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty line followed by the header separates this import in the operator log.
                Logger.ShowOperator("");
                Logger.ShowOperator("History > Import");

                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.DefaultExt = "gsi";
                    dlg.Filter = "Tool String|*.gsi";
                    dlg.Title = Strings2.History_Import;
                    dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyComputer);
                    dlg.FileName = "";

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // The chosen ".gsi" file's folder and base name identify the job files to
                        // copy. jobFilePath is where the ".gsi" file lands in the job folder.
                        string import_File = dlg.FileName;
                        string import_Folder = Path.GetDirectoryName(dlg.FileName);
                        string jobFilePath = Path.Combine(AppSettings.Data.JobFolderPath, Path.GetFileName(dlg.FileName));

                        // Import never overwrites. If a job file with the same name is already in
                        // the job folder, the import stops before anything is copied.
                        if (File.Exists(jobFilePath))
                        {
                            // Error - file already in job folder
                            Logger.ShowOperator("Aborting Import! File exists in Job Folder");
                            Dialog.ShowError(Strings2.Main_FileAlreadyExists);
                        }
                        else if (JobsExporter.CopyToFolder(Path.GetFileNameWithoutExtension(import_File), import_Folder, AppSettings.Data.JobFolderPath))
                        {
                            // Open "recreated" file
                            Program.ControlFire.ActiveString.Open(jobFilePath);

                            Logger.ShowOperator("Imported " + Program.ControlFire.ActiveString.Name + " with " + Program.ControlFire.ActiveString.Count + " switches");

                            // Update UI 
                            controlJobFolderSelector_JobFolderChanged(this, EventArgs.Empty);

                            MainForm.PopulateToolStringTree(this.controlToolString, this.groupBox, this.treeView);

                            // select file in tree and open
                            SelectTreeNode(Program.ControlFire.ActiveString.Name);
                        }
                        else
                            Dialog.ShowError(Strings2.History_CannotExportToFolder + " " + AppSettings.Data.JobFolderPath + ".");

                        // On a cancelled dialog the cursor is never changed, so it only needs
                        // resetting here and in the catch.
                        Cursor.Current = Cursors.Default;
                    }
                }

                // Give finalizers a chance to handle file handles
                GC.Collect(3, GCCollectionMode.Forced);
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                // Unlike the other handlers here, an import failure is reported to the user with
                // the exception message.
                Cursor.Current = Cursors.Default;
                Dialog.ShowError(Strings2.Exception + " " + ex.Message);
            }
        }

        private void buttonItemExportToFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is set before the folder dialog opens and is reset after it
                // closes, whatever the choice.
                Cursor.Current = Cursors.WaitCursor;

                // The drop-down is closed first so it does not stay open behind the dialog.
                this.buttonExport.HideDropDown();

                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    dlg.Description = Strings2.History_SelectFolderWhereYouWantToCopySelectedJobs;
                    // The export passes node texts (job base names) from the folder currently
                    // shown in the selector.
                    dlg.SelectedPath = FileManager.TitanDataPath;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The checked job names, the selector's folder and the chosen destination
                        // go to JobsExporter, whose boolean result picks the success or error
                        // message.
                        if (JobsExporter.CopyToFolder(GetSelectedItemsText(), controlJobFolderSelector.GetSelectedFolderPath(), dlg.SelectedPath))
                            Dialog.ShowInfo(Strings2.History_ExportToFolderWasSuccessful);
                        else
                            Dialog.ShowError(Strings2.History_CannotExportToFolder + " " + dlg.SelectedPath + ".");
                    }
                }

                Cursor.Current = Cursors.Default;
            }
            catch
            {
                ;
            }
        }

        private void buttonItemExportToZip_Click(object sender, EventArgs e)
        {
            try
            {
                this.buttonExport.HideDropDown();

                // The zip source is the folder the tree currently lists, which matches the node
                // names passed below.
                string sourcePath = this.controlJobFolderSelector.GetSelectedFolderPath();

                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    // The default zip name is the source folder's name, for example "Jobs" gives
                    // "Jobs.zip".
                    DirectoryInfo di = new DirectoryInfo(sourcePath);
                    // This name is only a suggestion; the user can change it in the dialog.
                    dlg.FileName = di.Name + ".zip";
                    dlg.DefaultExt = "zip";
                    dlg.Filter = "ZIP|*.zip";
                    dlg.Title = Strings2.History_ExportToZip;
                    // Set appropriately
                    dlg.InitialDirectory = sourcePath;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // The zip file is written at the path chosen in the dialog, from the
                        // checked job names in the source folder.
                        if (JobsExporter.ExportToZipFile(GetSelectedItemsText(), sourcePath, dlg.FileName))
                            Dialog.ShowInfo(Strings2.History_ExportToFileWasSuccessful);
                        else
                            Dialog.ShowError(Strings2.History_CannotExportToFile + " " + dlg.FileName + ".");
                    }
                }

                Cursor.Current = Cursors.Default;
            }
            catch
            {
                ;
            }
        }


        /// <summary>
        /// This returns the texts of the checked root nodes in tree order. They are the job base
        /// names that both exports use.
        /// </summary>
        private string[] GetSelectedItemsText()
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

            foreach (RadTreeNode node in this.treeView.Nodes)
            {
                if (node.Checked)
                    list.Add(node.Text);
            }

            return list.ToArray();
        }


        protected override void Dispose(bool disposing)
        {
            // Only managed cleanup is done. Without disposing, only the base class runs.
            if (disposing)
            {
                // Every handler attached in InitializeComponent and FormHistory_Load is detached
                // here before the components are disposed.
                controlToolString.NodeClick -= new EventHandler<Telerik.WinControls.UI.RadTreeViewEventArgs>(this.controlToolString_Select);

                this.treeView.NodeCheckedChanged -= new Telerik.WinControls.UI.TreeNodeCheckedEventHandler(this.treeView_NodeCheckedChanged);
                this.treeView.SelectedNodeChanged -= new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.treeView_SelectedNodeChanged);

                this.chart1.ChartChanged -= new EventHandler<EventArgs>(chart_ChartChanged);
                this.chart2.ChartChanged -= new EventHandler<EventArgs>(chart_ChartChanged);
                this.chart3.ChartChanged -= new EventHandler<EventArgs>(chart_ChartChanged);

                this.buttonItemExportToZip.Click -= new EventHandler(this.buttonItemExportToZip_Click);
                this.buttonItemExportToFolder.Click -= new EventHandler(this.buttonItemExportToFolder_Click);

                this.checkBoxSelectAll.ToggleStateChanged -= new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxSelectAll_ToggleStateChanged);

                this.controlJobFolderSelector.JobFolderChanged -= new EventHandler<EventArgs>(this.controlJobFolderSelector_JobFolderChanged);
                
                // components is only disposed when it was set; the constructor leaves it null.
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This builds and lays out the controls and wires the tree, button, check box, folder
        /// selector and tool string handlers that Dispose later detaches. The form's fixed border,
        /// disabled maximize box and MaxSize keep its layout at one size.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryForm));
            this.groupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.buttonImport = new Telerik.WinControls.UI.RadButton();
            this.controlJobFolderSelector = new JobFolderSelector();
            this.buttonExport = new Telerik.WinControls.UI.RadSplitButton();
            this.buttonItemExportToFolder = new Telerik.WinControls.UI.RadMenuButtonItem();
            this.buttonItemExportToZip = new Telerik.WinControls.UI.RadMenuButtonItem();
            this.checkBoxSelectAll = new Telerik.WinControls.UI.RadCheckBox();
            this.treeView = new Telerik.WinControls.UI.RadTreeView();
            this.tabPlot1 = new System.Windows.Forms.TabPage();
            this.chart1 = new CsvImportChartView();
            this.tabOperatorLog = new System.Windows.Forms.TabPage();
            this.textBoxOperatorLog = new Telerik.WinControls.UI.RadTextBox();
            this.tabCommandsLog = new System.Windows.Forms.TabPage();
            this.textBoxPortCommandsLog = new Telerik.WinControls.UI.RadTextBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabSpsPlot = new System.Windows.Forms.TabPage();
            this.chartSps = new CsvChart();
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.controlToolString = new ToolStringControl();
            this.chart2 = new CsvImportChartView();
            this.chart3 = new CsvImportChartView();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSelectAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
            this.tabPlot1.SuspendLayout();
            this.tabOperatorLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxOperatorLog)).BeginInit();
            this.tabCommandsLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPortCommandsLog)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabSpsPlot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            resources.ApplyResources(this.groupBox, "groupBox");
            this.groupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBox.Controls.Add(this.buttonImport);
            this.groupBox.Controls.Add(this.controlJobFolderSelector);
            this.groupBox.Controls.Add(this.buttonExport);
            this.groupBox.Controls.Add(this.checkBoxSelectAll);
            this.groupBox.Controls.Add(this.treeView);
            this.groupBox.Name = "groupBox";
            this.groupBox.ThemeName = "ControlDefault";
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.ThemeName = "Office2010Blue";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonImport.GetChildAt(0))).Text = resources.GetString("resource.Text");
            // 
            // controlJobFolderSelector
            // 
            resources.ApplyResources(this.controlJobFolderSelector, "controlJobFolderSelector");
            this.controlJobFolderSelector.Name = "controlJobFolderSelector";
            this.controlJobFolderSelector.JobFolderChanged += new System.EventHandler<System.EventArgs>(this.controlJobFolderSelector_JobFolderChanged);
            // 
            // buttonExport
            // 
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.buttonItemExportToFolder,
            this.buttonItemExportToZip});
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.ThemeName = "Office2010Blue";
            // 
            // buttonItemExportToFolder
            // 
            resources.ApplyResources(this.buttonItemExportToFolder, "buttonItemExportToFolder");
            this.buttonItemExportToFolder.ButtonElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonItemExportToFolder.ButtonElement.Alignment")));
            this.buttonItemExportToFolder.ButtonElement.AngleTransform = ((float)(resources.GetObject("buttonItemExportToFolder.ButtonElement.AngleTransform")));
            this.buttonItemExportToFolder.ButtonElement.FlipText = ((bool)(resources.GetObject("buttonItemExportToFolder.ButtonElement.FlipText")));
            this.buttonItemExportToFolder.ButtonElement.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemExportToFolder.ButtonElement.Image")));
            this.buttonItemExportToFolder.ButtonElement.ImageIndex = ((int)(resources.GetObject("buttonItemExportToFolder.ButtonElement.ImageIndex")));
            this.buttonItemExportToFolder.ButtonElement.ImageKey = resources.GetString("buttonItemExportToFolder.ButtonElement.ImageKey");
            this.buttonItemExportToFolder.ButtonElement.KeyTip = resources.GetString("buttonItemExportToFolder.ButtonElement.KeyTip");
            this.buttonItemExportToFolder.ButtonElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("buttonItemExportToFolder.ButtonElement.Margin")));
            this.buttonItemExportToFolder.ButtonElement.MeasureTrailingSpaces = ((bool)(resources.GetObject("buttonItemExportToFolder.ButtonElement.MeasureTrailingSpaces")));
            this.buttonItemExportToFolder.ButtonElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("buttonItemExportToFolder.ButtonElement.Padding")));
            this.buttonItemExportToFolder.ButtonElement.RightToLeft = ((bool)(resources.GetObject("buttonItemExportToFolder.ButtonElement.RightToLeft")));
            this.buttonItemExportToFolder.ButtonElement.Text = resources.GetString("buttonItemExportToFolder.ButtonElement.Text");
            this.buttonItemExportToFolder.ButtonElement.TextAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonItemExportToFolder.ButtonElement.TextAlignment")));
            this.buttonItemExportToFolder.ButtonElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("buttonItemExportToFolder.ButtonElement.TextOrientation")));
            this.buttonItemExportToFolder.ButtonElement.ToolTipText = resources.GetString("buttonItemExportToFolder.ButtonElement.ToolTipText");
            this.buttonItemExportToFolder.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonItemExportToFolder.Name = "buttonItemExportToFolder";
            this.buttonItemExportToFolder.Click += new System.EventHandler(this.buttonItemExportToFolder_Click);
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToFolder.GetChildAt(2))).Image = ((System.Drawing.Image)(resources.GetObject("buttonItemExportToFolder.ButtonElement.Image")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToFolder.GetChildAt(2))).ImageIndex = ((int)(resources.GetObject("buttonItemExportToFolder.ButtonElement.ImageIndex")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToFolder.GetChildAt(2))).ImageKey = resources.GetString("buttonItemExportToFolder.ButtonElement.ImageKey");
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToFolder.GetChildAt(2))).TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("buttonItemExportToFolder.ButtonElement.TextOrientation")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToFolder.GetChildAt(2))).FlipText = ((bool)(resources.GetObject("buttonItemExportToFolder.ButtonElement.FlipText")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToFolder.GetChildAt(2))).Padding = ((System.Windows.Forms.Padding)(resources.GetObject("buttonItemExportToFolder.ButtonElement.Padding")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToFolder.GetChildAt(2))).Margin = ((System.Windows.Forms.Padding)(resources.GetObject("buttonItemExportToFolder.ButtonElement.Margin")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToFolder.GetChildAt(2))).Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonItemExportToFolder.ButtonElement.Alignment")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToFolder.GetChildAt(2))).RightToLeft = ((bool)(resources.GetObject("buttonItemExportToFolder.ButtonElement.RightToLeft")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToFolder.GetChildAt(2))).AngleTransform = ((float)(resources.GetObject("buttonItemExportToFolder.ButtonElement.AngleTransform")));
            // 
            // buttonItemExportToZip
            // 
            resources.ApplyResources(this.buttonItemExportToZip, "buttonItemExportToZip");
            this.buttonItemExportToZip.ButtonElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonItemExportToZip.ButtonElement.Alignment")));
            this.buttonItemExportToZip.ButtonElement.AngleTransform = ((float)(resources.GetObject("buttonItemExportToZip.ButtonElement.AngleTransform")));
            this.buttonItemExportToZip.ButtonElement.FlipText = ((bool)(resources.GetObject("buttonItemExportToZip.ButtonElement.FlipText")));
            this.buttonItemExportToZip.ButtonElement.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemExportToZip.ButtonElement.Image")));
            this.buttonItemExportToZip.ButtonElement.ImageIndex = ((int)(resources.GetObject("buttonItemExportToZip.ButtonElement.ImageIndex")));
            this.buttonItemExportToZip.ButtonElement.ImageKey = resources.GetString("buttonItemExportToZip.ButtonElement.ImageKey");
            this.buttonItemExportToZip.ButtonElement.KeyTip = resources.GetString("buttonItemExportToZip.ButtonElement.KeyTip");
            this.buttonItemExportToZip.ButtonElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("buttonItemExportToZip.ButtonElement.Margin")));
            this.buttonItemExportToZip.ButtonElement.MeasureTrailingSpaces = ((bool)(resources.GetObject("buttonItemExportToZip.ButtonElement.MeasureTrailingSpaces")));
            this.buttonItemExportToZip.ButtonElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("buttonItemExportToZip.ButtonElement.Padding")));
            this.buttonItemExportToZip.ButtonElement.RightToLeft = ((bool)(resources.GetObject("buttonItemExportToZip.ButtonElement.RightToLeft")));
            this.buttonItemExportToZip.ButtonElement.Text = resources.GetString("buttonItemExportToZip.ButtonElement.Text");
            this.buttonItemExportToZip.ButtonElement.TextAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonItemExportToZip.ButtonElement.TextAlignment")));
            this.buttonItemExportToZip.ButtonElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("buttonItemExportToZip.ButtonElement.TextOrientation")));
            this.buttonItemExportToZip.ButtonElement.ToolTipText = resources.GetString("buttonItemExportToZip.ButtonElement.ToolTipText");
            this.buttonItemExportToZip.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonItemExportToZip.Name = "buttonItemExportToZip";
            this.buttonItemExportToZip.Click += new System.EventHandler(this.buttonItemExportToZip_Click);
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToZip.GetChildAt(2))).Image = ((System.Drawing.Image)(resources.GetObject("buttonItemExportToZip.ButtonElement.Image")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToZip.GetChildAt(2))).ImageIndex = ((int)(resources.GetObject("buttonItemExportToZip.ButtonElement.ImageIndex")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToZip.GetChildAt(2))).ImageKey = resources.GetString("buttonItemExportToZip.ButtonElement.ImageKey");
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToZip.GetChildAt(2))).TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("buttonItemExportToZip.ButtonElement.TextOrientation")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToZip.GetChildAt(2))).FlipText = ((bool)(resources.GetObject("buttonItemExportToZip.ButtonElement.FlipText")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToZip.GetChildAt(2))).Padding = ((System.Windows.Forms.Padding)(resources.GetObject("buttonItemExportToZip.ButtonElement.Padding")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToZip.GetChildAt(2))).Margin = ((System.Windows.Forms.Padding)(resources.GetObject("buttonItemExportToZip.ButtonElement.Margin")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToZip.GetChildAt(2))).Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonItemExportToZip.ButtonElement.Alignment")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToZip.GetChildAt(2))).RightToLeft = ((bool)(resources.GetObject("buttonItemExportToZip.ButtonElement.RightToLeft")));
            ((Telerik.WinControls.UI.RadButtonElement)(this.buttonItemExportToZip.GetChildAt(2))).AngleTransform = ((float)(resources.GetObject("buttonItemExportToZip.ButtonElement.AngleTransform")));
            // 
            // checkBoxSelectAll
            // 
            resources.ApplyResources(this.checkBoxSelectAll, "checkBoxSelectAll");
            this.checkBoxSelectAll.Name = "checkBoxSelectAll";
            this.checkBoxSelectAll.ThemeName = "Office2010Blue";
            this.checkBoxSelectAll.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxSelectAll_ToggleStateChanged);
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.CheckBoxes = true;
            this.treeView.Name = "treeView";
            this.treeView.ShowLines = true;
            this.treeView.SpacingBetweenNodes = -1;
            this.treeView.ThemeName = "Office2010Blue";
            this.treeView.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.treeView_SelectedNodeChanged);
            this.treeView.NodeCheckedChanged += new Telerik.WinControls.UI.TreeNodeCheckedEventHandler(this.treeView_NodeCheckedChanged);
            // 
            // tabPlot1
            // 
            resources.ApplyResources(this.tabPlot1, "tabPlot1");
            this.tabPlot1.Controls.Add(this.chart1);
            this.tabPlot1.Name = "tabPlot1";
            this.tabPlot1.UseVisualStyleBackColor = true;
            // 
            // chart1
            // 
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.Name = "chart1";
            // 
            // tabOperatorLog
            // 
            resources.ApplyResources(this.tabOperatorLog, "tabOperatorLog");
            this.tabOperatorLog.Controls.Add(this.textBoxOperatorLog);
            this.tabOperatorLog.Name = "tabOperatorLog";
            this.tabOperatorLog.UseVisualStyleBackColor = true;
            // 
            // textBoxOperatorLog
            // 
            resources.ApplyResources(this.textBoxOperatorLog, "textBoxOperatorLog");
            this.textBoxOperatorLog.Multiline = true;
            this.textBoxOperatorLog.Name = "textBoxOperatorLog";
            this.textBoxOperatorLog.ReadOnly = true;
            this.textBoxOperatorLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxOperatorLog.ThemeName = "Office2010Blue";
            this.textBoxOperatorLog.WordWrap = false;
            // 
            // tabCommandsLog
            // 
            resources.ApplyResources(this.tabCommandsLog, "tabCommandsLog");
            this.tabCommandsLog.Controls.Add(this.textBoxPortCommandsLog);
            this.tabCommandsLog.Name = "tabCommandsLog";
            this.tabCommandsLog.UseVisualStyleBackColor = true;
            // 
            // textBoxPortCommandsLog
            // 
            resources.ApplyResources(this.textBoxPortCommandsLog, "textBoxPortCommandsLog");
            this.textBoxPortCommandsLog.Multiline = true;
            this.textBoxPortCommandsLog.Name = "textBoxPortCommandsLog";
            this.textBoxPortCommandsLog.ReadOnly = true;
            this.textBoxPortCommandsLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxPortCommandsLog.ThemeName = "Office2010Blue";
            this.textBoxPortCommandsLog.WordWrap = false;
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPlot1);
            this.tabControl.Controls.Add(this.tabOperatorLog);
            this.tabControl.Controls.Add(this.tabCommandsLog);
            this.tabControl.Controls.Add(this.tabSpsPlot);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabSpsPlot
            // 
            resources.ApplyResources(this.tabSpsPlot, "tabSpsPlot");
            this.tabSpsPlot.Controls.Add(this.chartSps);
            this.tabSpsPlot.Name = "tabSpsPlot";
            this.tabSpsPlot.UseVisualStyleBackColor = true;
            // 
            // chartSps
            // 
            resources.ApplyResources(this.chartSps, "chartSps");
            this.chartSps.Name = "chartSps";
            // 
            // controlToolString
            // 
            resources.ApplyResources(this.controlToolString, "controlToolString");
            this.controlToolString.IsERTChecked = false;
            this.controlToolString.IsRihMode = false;
            this.controlToolString.Name = "controlToolString";
            this.controlToolString.NodeClick += new System.EventHandler<Telerik.WinControls.UI.RadTreeViewEventArgs>(this.controlToolString_Select);
            // 
            // chart2
            // 
            resources.ApplyResources(this.chart2, "chart2");
            this.chart2.Name = "chart2";
            // 
            // chart3
            // 
            resources.ApplyResources(this.chart3, "chart3");
            this.chart3.Name = "chart3";
            // 
            // HistoryForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.controlToolString);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.groupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormHistory";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(1160, 535);
            this.ThemeName = "Office2010Blue";
            this.Load += new System.EventHandler(this.FormHistory_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSelectAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
            this.tabPlot1.ResumeLayout(false);
            this.tabOperatorLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxOperatorLog)).EndInit();
            this.tabCommandsLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPortCommandsLog)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabSpsPlot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }

}
