/*
 * Runs the main window's jobs end to end against a Panel loaded from scripted switch lines and
 * started on a link path unique to the instance. Each test gets fresh job folders under the
 * fixture's data folder and points the shared AppSettings at them. Start must come before any
 * window work: it starts the panel, sets ComPort to its link, and only then builds MainWindow.
 * Dispose stops the panel. The window is driven through MainWindow's On, Start, Click, Wait,
 * Until, Type and Answer calls, together with reflection into private fields and handlers. Created
 * or verified strings are checked both on screen and in the files and settings they leave.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GunControl.Tests.App;
using Panel = StandIns.Panel;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;
using Xunit;
using static GunControl.Tests.Jobs.MainWindow;
using static GunControl.Tests.Reflect;

namespace GunControl.Tests.Jobs
{
    /// <summary>
    /// The jobs of the main window, run as the user runs them against the panel stand-in on a link
    /// of their own: job folders, the panel's port, creating, opening and verifying a tool string
    /// and the delta-current settings.
    /// </summary>
    [Collection("App")]
    public class JobTests : IDisposable
    {
        /// <summary>
        /// One line per switch. A scan of these is expected to report ids 0Ah, 1Bh and 2Ch with
        /// deto results 0, 40 and Pass.
        /// </summary>
        private static readonly string[] ThreeSwitches = { "switch 0A 1 3.1 25 12 0", "switch 1B 0 3.2 25 12 40", "switch 2C 0 2.1 25 12 1" };
        /// <summary>
        /// A random six-digit suffix keeps each instance's link path apart from other tests' links.
        /// </summary>
        private readonly string link = "/dev/ttyUSB9" + new Random().Next(100000, 999999);
        private readonly string data, jobFolder;
        private Panel panel;

        public JobTests(AppFixture app)
        {
            data = app.DataFolder;
            jobFolder = NewFolder("Job");
            // JobFolderPath is shared program state; each test repoints it at its own fresh
            // folder.
            Settings.JobFolderPath = jobFolder;
        }

        public void Dispose()
        {
            // panel is set only when Start was called, so tests that never start a window have
            // nothing to dispose.
            if (panel != null) panel.Dispose();
        }

        private static AppSettings Settings { get { return Program.ControlFire.AppSettings.Data; } }

        private string NewFolder(string prefix)
        {
            return Directory.CreateDirectory(Path.Combine(data, prefix + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
        }

        private MainWindow Start(params string[] panelLines)
        {
            // The panel is listening on the link and ComPort is set before MainWindow is
            // constructed, so the window starts with that port already chosen.
            panel = Panel.Load(panelLines);
            panel.Start(link);
            Settings.ComPort = link;
            return new MainWindow();
        }

        /// <summary>The panel's three switches as a .gsi file in the job folder.</summary>
        private void SaveString(string name)
        {
            // Mirrors ThreeSwitches' ids and revisions, so verifying against that panel matches
            // unless a test changes the panel's lines.
            ActiveToolString tools = Program.ControlFire.ActiveString;
            tools.Clear();
            tools.Tools.Add(new SafetySubNode("0Ah", "3.1"));
            tools.Tools.Add(new GunV3Node("1Bh", "3.2"));
            tools.Tools.Add(new GunV2Node("2Ch", "2.1"));
            tools.UpdateToolsPositions();
            Assert.True(tools.Save(Path.Combine(jobFolder, name + ".gsi")));
        }

        private static string[] Strings(MainWindow window)
        {
            // Reads the job tree's node texts on the window's thread.
            return window.On(() => ((TreeView)Field<RadTreeView>(window.Main, "treeView")).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
        }

        [Fact]
        public void ChoosingAJobFolderLoadsItsSupplySettingsAndListsItsStrings()
        {
            string other = NewFolder("Other");
            // A copy of the default supply settings with Init 40 changed to 33, so the voltage
            // slider shows which folder's file was loaded.
            File.WriteAllText(Path.Combine(other, "WscSettings.xml"), File.ReadAllText(Path.Combine(FileManager.AssemblyPath, "WscSettings.xml")).Replace("Init=\"40\"", "Init=\"33\""));
            // An empty .gsi file is enough for the string to be listed.
            File.WriteAllText(Path.Combine(other, "A.gsi"), "");
            using (var window = Start())
            {
                // Starting the window has already put a WscSettings.xml into the job folder.
                Assert.True(File.Exists(Path.Combine(jobFolder, "WscSettings.xml")));
                var selector = Field<JobFolderSelector>(window.Main, "controlJobFolderSelector");
                var combo = Field<RadDropDownList>(selector, "comboBox");
                window.On(() =>
                {
                    // The click handler lists the folders; setting the text then chooses one of
                    // them by name.
                    Call(selector, "OnComboBoxClick", combo, EventArgs.Empty);
                    combo.Text = Path.GetFileName(other);
                });

                Assert.Equal(other, Settings.JobFolderPath);
                // 33 can only come from the edited file in the other folder.
                Assert.Equal(33f, window.On(() => Field<SliderControl>(window.Main, "sliderVoltage").SliderValue));
                Assert.Equal(new[] { "A" }, Strings(window));
                // The VIPlots folder is never offered as a job folder.
                Assert.DoesNotContain("VIPlots", window.On(() => combo.Items.Select(i => i.Text).ToArray()));
            }
        }

        [Fact]
        public void ANewFolderIsMadeWithTheDefaultSettingsAndChosen_AnEmptyOrExistingNameMakesNone()
        {
            string name = "New" + Guid.NewGuid().ToString("N").Substring(0, 8), folder = Path.Combine(data, name);
            using (var window = Start())
            {
                window.Start(window.Main, "pictureBoxNewFolder_Click");
                // An empty name must leave the chosen folder unchanged.
                window.Type("");
                window.Until(() => true);
                Assert.Equal(jobFolder, Settings.JobFolderPath);

                window.Start(window.Main, "pictureBoxNewFolder_Click");
                window.Type(name);
                window.Until(() => Settings.JobFolderPath == folder);
                // A new folder receives a byte-for-byte copy of the default supply settings.
                Assert.Equal(File.ReadAllText(Path.Combine(FileManager.AssemblyPath, "WscSettings.xml")), File.ReadAllText(Path.Combine(folder, "WscSettings.xml")));

                // The folder now exists with edited settings. Choosing the original folder first
                // makes it observable when the same name is chosen again.
                File.WriteAllText(Path.Combine(folder, "WscSettings.xml"), File.ReadAllText(Path.Combine(jobFolder, "WscSettings.xml")).Replace("Init=\"40\"", "Init=\"33\""));
                window.On(() => Field<JobFolderSelector>(window.Main, "controlJobFolderSelector").SelectFolder(jobFolder));
                window.Start(window.Main, "pictureBoxNewFolder_Click");
                window.Type(name);
                window.Until(() => Settings.JobFolderPath == folder);
                // Init 33 survives, so an existing name is only chosen and its file is not
                // replaced.
                Assert.Contains("Init=\"33\"", File.ReadAllText(Path.Combine(folder, "WscSettings.xml")));
            }
        }

        private static void Open(MainWindow window, PortSelectorForm selector, string port)
        {
            // Runs without waiting, because opening a port may show a message box that has to be
            // answered.
            window.Start(() =>
            {
                var ports = Field<RadDropDownList>(selector, "comboBoxPorts");
                ports.SelectedItem = ports.Items.First(item => (string)item.Value == port);
                Field<RadMenuButtonItem>(selector, "buttonItemOpen").PerformClick();
            });
        }

        [Fact]
        public void OpenOnThePanelsPortSavesItAndShowsItsRevision_APortThatDoesNotAnswerLeavesNone()
        {
            // A link that never answers, next to the panel's own link.
            using (var silent = new StandIns.PtyLink(link + "0"))
            using (var window = Start())
            {
                window.Start(window.Main, "buttonSelectPort_Click");
                var selector = window.Wait<PortSelectorForm>();
                Open(window, selector, silent.LinkPath);
                // The message box names the port that gave no answer, and ComPort is left empty.
                Assert.Contains(silent.LinkPath, window.Answer("OK"));
                Assert.Equal("", Settings.ComPort);
                window.On(() => selector.Close());
                window.Until(() => selector.IsDisposed);
                // The port button falls back to its prompt text once the selector is gone.
                window.Until(() => Field<RadButtonElement>(window.Main, "buttonSelectPort").Text == Strings2.Main_ClickToSelectPort);

                window.Start(window.Main, "buttonSelectPort_Click");
                Open(window, window.Wait<PortSelectorForm>(), link);
                window.Until(() => Field<RadButtonElement>(window.Main, "buttonSelectPort").Text.Contains(link));
                Assert.Equal(link, Settings.ComPort);
                // The panel reports revision 65, which the button shows as v. 6.5.
                panel.Revision = 65;
                window.Click(window.Main, "buttonQueryRevision_Click");
                Assert.Equal(Strings2.Main_CFBoardFirmware + " v. 6.5", window.On(() => Field<RadButtonElement>(window.Main, "buttonQueryRevision").Text));
            }
        }

        /// <summary>Opens the create dialog, picks the expected count and starts the scan.</summary>
        private static CreateToolStringDialog Scan(MainWindow window, string count)
        {
            window.Start(window.Main, "buttonCreate_Click");
            // The dialog is usable only once its Scan button is enabled.
            var create = window.Wait<CreateToolStringDialog>(f => Field<RadButton>(f, "buttonScan").Enabled);
            window.On(() => Field<RadDropDownList>(create, "comboBoxCount").Text = count);
            window.Click(create, "buttonScan_Click");
            return create;
        }

        [Fact]
        public void CreateScansTheStringAndSavesItAsTheChosenVerifiedString()
        {
            using (var window = Start(ThreeSwitches))
            {
                var create = Scan(window, "3");
                // isScanning turning false marks the scan's end, after which the grid and results
                // can be read.
                window.Until(() => !Field<bool>(create, "isScanning"));
                var grid = Field<RadGridView>(create, "gridView");
                Assert.Equal(new[] { "0Ah", "1Bh", "2Ch" }, window.On(() => grid.Rows.Select(r => (string)r.Cells["Id"].Value).ToArray()));
                Assert.Equal(new[] { "0", "40", "Pass" }, Field<ResultRowCollection>(create, "results").Select(r => r.Deto));
                // The label must end in a whole number of milliamps.
                Assert.Matches(@" \d+ mA$", window.On(() => Field<RadLabelElement>(create, "labelMaxCurrent").Text));

                // The top switch becomes a ballistic release tool through the type editor, all guns fire 30 s.
                window.On(() =>
                {
                    grid.CurrentRow = grid.Rows[0];
                    grid.CurrentColumn = grid.Columns["Type"];
                    // The cell click handler opens the Type editor on the current cell; null event
                    // args are passed here.
                    Call(create, "gridView_CellClick", grid, null);
                    ((RadDropDownListEditor)grid.ActiveEditor).EditorElement.SelectedIndex = 1;
                    grid.EndEdit();
                });
                window.Click(create, "buttonFiringDuration_Click");
                // Waits until both edits show: the gun row's firing time reads 30 and the top row
                // has the release tool's name.
                window.Until(() => (string)grid.Rows[1].Cells["Firing"].Value == "30" && (string)grid.Rows[0].Cells["Type"].Value == ReleaseToolBallisticV3Node.ToolName);
                // A new scan asks to save the changes first; Cancel keeps them and scans nothing.
                window.Start(create, "buttonScan_Click");
                window.Answer("Cancel");
                Assert.False(window.On(() => Field<bool>(create, "isScanning")));
                // After Cancel the changed top tool is still in the active string.
                Assert.IsType<ReleaseToolBallisticV3Node>(Program.ControlFire.ActiveString[0]);

                window.Start(create, "buttonSave_Click");
                var files = Field<SaveFileDialog>(create, "saveFileDialog");
                // Waits until the save dialog's form is shown before typing into it.
                window.Until(() => Field<Form>(files, "form").Visible);
                window.On(() =>
                {
                    Field<ComboBox>(files, "fileNameComboBox").Text = "Run1";
                    Field<Button>(files, "openSaveButton").PerformClick();
                });
                // Saving from create counts as verified, so Gun Control becomes enabled.
                window.Until(() => Field<RadButton>(window.Main, "buttonGunControl").Enabled);
                Assert.Equal("Run1", window.On(() => Field<RadTreeView>(window.Main, "treeView").SelectedNode.Text));
                string saved = File.ReadAllText(Path.Combine(jobFolder, "Run1.gsi"));
                Assert.Contains("xsi:type=\"ReleaseToolBallisticV3Node\" Id=\"0Ah\"", saved);
                // The last gun carries the 30 s firing time into the saved file.
                Assert.Contains("Id=\"2Ch\" Revision=\"2.1\" Position=\"1\" Status=\"\" ShotDepth=\"0\" CclGrOffset=\"0\" FiringDuration=\"30\"", saved);
                // The .txt file takes the chosen name, not the default GunString(New).
                Assert.True(File.Exists(Path.Combine(jobFolder, "Run1.txt")));
                Assert.False(File.Exists(Path.Combine(jobFolder, "GunString(New).txt")));
            }
        }

        [Fact]
        public void CreateFindingAnotherCountShowsTheCreateErrorAndCannotSave()
        {
            using (var window = Start(ThreeSwitches))
            {
                // Asking for 2 switches when the panel has 3 must fail with the extra-switches
                // message.
                var create = Scan(window, "2");
                var error = window.Wait<ErrorForm>();
                Assert.Equal(new[] { Strings2.Create_ExtraSwitchesDetected }, Field<System.Collections.Generic.List<string>>(error, "errorMessages"));
                window.On(() => error.Close());
                window.Until(() => !Field<bool>(create, "isScanning"));
                // After a failed scan Save stays disabled, and closing leaves Gun Control
                // disabled.
                Assert.False(window.On(() => Field<RadButton>(create, "buttonSave").Enabled));
                window.On(() => create.Close());
                window.Until(() => create.IsDisposed);
                Assert.False(window.On(() => Field<RadButton>(window.Main, "buttonGunControl").Enabled));
            }
        }

        private static void Choose(MainWindow window, string name)
        {
            window.On(() =>
            {
                var tree = Field<RadTreeView>(window.Main, "treeView");
                // Selecting a node in the tree opens that string as the active string.
                tree.SelectedNode = ((TreeView)tree).Nodes.Cast<RadTreeNode>().First(n => n.Text == name);
            });
        }

        private static bool IsEnabled(MainWindow window, string button)
        {
            return window.On(() => Field<RadButton>(window.Main, button).Enabled);
        }

        [Fact]
        public void ChoosingAStringOpensItsToolsWithVerifyEnabledAndGunControlNot_ClickingTheJobListKeepsIt()
        {
            SaveString("Run2");
            using (var window = Start(ThreeSwitches))
            {
                Choose(window, "Run2");
                Assert.Equal("Run2", Program.ControlFire.ActiveString.Name);
                var tools = Field<ToolStringControl>(window.Main, "controlToolString");
                // The RIH label shows the count of 3 tools.
                Assert.Equal(new[] { "Run2", "3" }, window.On(() => new[] { Field<RadLabel>(tools, "labelNameValue").Text, Field<RadLabel>(tools, "labelRIHValue").Text }));
                Assert.True(IsEnabled(window, "buttonVerify"));
                Assert.False(IsEnabled(window, "buttonGunControl"));

                // Clicking the job list lists the folders anew and changes no job: the string stays open.
                var selector = Field<JobFolderSelector>(window.Main, "controlJobFolderSelector");
                // Clicking the job list lists the folders again but must not reopen or drop the
                // open string.
                window.On(() => Call(selector, "OnComboBoxClick", Field<RadDropDownList>(selector, "comboBox"), EventArgs.Empty));
                Assert.Equal("Run2", Program.ControlFire.ActiveString.Name);
                Assert.Equal("Run2", window.On(() => Field<RadLabel>(tools, "labelNameValue").Text));
            }
        }

        /// <summary>Opens the verify dialog and starts the verification.</summary>
        private static VerifyToolStringForm Verify(MainWindow window)
        {
            window.Start(window.Main, "buttonVerify_Click");
            var verify = window.Wait<VerifyToolStringForm>(f => Field<RadButton>(f, "buttonVerify").Enabled);
            window.Click(verify, "buttonVerify_Click");
            return verify;
        }

        private static string[] Column(MainWindow window, VerifyToolStringForm verify, string name)
        {
            return window.On(() => Field<RadGridView>(verify, "grid").Rows.Select(r => Convert.ToString(r.Cells[name].Value)).ToArray());
        }

        [Fact]
        public void AVerifiedStringEnablesGunControlUntilTheMenuChangesTheDeltaCurrents()
        {
            SaveString("Run3");
            using (var window = Start(ThreeSwitches))
            {
                Choose(window, "Run3");
                var verify = Verify(window);
                window.Until(() => !Field<bool>(verify, "isVerifying"));
                Assert.Equal(new[] { "0Ah", "1Bh", "2Ch" }, Column(window, verify, "ActualID"));
                // Verify reports Missing for the first switch's deto, where create reported 0.
                Assert.Equal(new[] { "Missing", "40", "Pass" }, Column(window, verify, "Deto"));
                // Only the voltages after the first row are checked.
                Assert.Equal(new[] { "12.0", "12.0" }, Column(window, verify, "Voltage").Skip(1));
                // The first switch's own reading is not the starred start reading.
                Assert.DoesNotContain(Column(window, verify, "DeltaCurrent"), delta => delta.Length == 0 || delta.EndsWith("*"));
                window.Click(verify, "buttonUse_Click");
                window.Until(() => verify.IsDisposed);
                Assert.True(IsEnabled(window, "buttonGunControl"));

                window.Start(window.Main, "menuItemDeltaCurrent_Click");
                var dialog = window.Wait<DeltaCurrentDialog>();
                window.On(() =>
                {
                    // The regular switches' delta current is set to 45.
                    Field<NumericUpDown>(dialog, "regular").Value = 45;
                    dialog.Controls.OfType<RadButton>().First(b => b.Text == Strings2.Verify_Save).PerformClick();
                });
                window.Until(() => dialog.IsDisposed);
                // Changing delta currents withdraws the verification, so Gun Control is disabled
                // again.
                Assert.False(IsEnabled(window, "buttonGunControl"));
                Assert.Equal(45, Program.ControlFire.ActiveString[1].DeltaCurrentLimit);
                // The new limit is applied to the string's tool and also written to the settings
                // file in the data folder.
                Assert.Contains("<RegularSwitchesDeltaCurrent>45<", File.ReadAllText(Path.Combine(data, AppSettingsFile.DefaultFileName)));
            }
        }

        [Fact]
        public void VerifyFindingAnotherIdShowsItRedWithTheVerifyError_ClosingUnsavedReopensTheFile()
        {
            SaveString("Run4");
            // The second switch answers as 1D while the file says 1B.
            using (var window = Start("switch 0A 1 3.1 25 12 0", "switch 1D 0 3.2 25 12 40", "switch 2C 0 2.1 25 12 1"))
            {
                Choose(window, "Run4");
                var verify = Verify(window);
                var error = window.Wait<ErrorForm>();
                Assert.Contains(Strings2.Verify_FileDoesNotMatchActualToolString, Field<System.Collections.Generic.List<string>>(error, "errorMessages"));
                window.On(() => error.Close());
                window.Until(() => !Field<bool>(verify, "isVerifying"));
                var grid = Field<RadGridView>(verify, "grid");
                Assert.Equal("1Dh", Column(window, verify, "ActualID")[1]);
                // The mismatched id is shown in red.
                Assert.Equal(System.Drawing.Color.Red, window.On(() => grid.Rows[1].Cells["ActualID"].Style.ForeColor));

                // The row menu takes the actual id into the string; closing unsaved reopens the file.
                window.On(() =>
                {
                    grid.CurrentRow = grid.Rows[1];
                    // The row menu copies the actual id into the active string.
                    Field<ToolStripMenuItem>(verify, "menuItemUpdate").PerformClick();
                });
                Assert.Equal("1Dh", Program.ControlFire.ActiveString[1].Id);
                window.Start(() => verify.Close());
                // Answering Yes to the close prompt reopens the saved file, which restores 1Bh and
                // leaves Gun Control disabled.
                window.Answer("Yes");
                window.Until(() => verify.IsDisposed);
                Assert.Equal("1Bh", Program.ControlFire.ActiveString[1].Id);
                Assert.False(IsEnabled(window, "buttonGunControl"));
            }
        }
    }
}
