using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Panel = StandIns.Panel;
using Talvevex.CFSoftware;
using Telerik.WinControls.UI;
using Xunit;
using static GunControl.Tests.Reflect;

namespace GunControl.Tests.App
{
    /// <summary>
    /// The program's data folder for the tests that run its windows: a temporary folder set before
    /// Program and its ControlFire are first used, then set up as Program.Main sets it up.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "gc-app-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public AppFixture()
        {
            FileManager.TitanDataPath = DataFolder;
            Program.ControlFire.SetupDataFolder();
        }

        public void Dispose()
        {
            Directory.Delete(DataFolder, true);
        }
    }

    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    /// <summary>
    /// The start of the program: the real main window, whose load shows the licence agreement,
    /// answered here through the dialog's own controls.
    /// </summary>
    [Collection("App")]
    public class StartTests
    {
        private readonly AppFixture app;

        public StartTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void StartReadsTheBoardRevisionIntoTheStatusStripAndSavesTheSettingsOnClose()
        {
            string link = "/dev/ttyUSB9" + new Random().Next(100000, 999999);
            using (Panel panel = Panel.Load(new[] { "revision 17.1" }))
            {
                panel.Start(link);
                Program.ControlFire.AppSettings.Data.ComPort = link;

                string revision = RunMainWindow(false, main => Field<RadButtonElement>(main, "buttonQueryRevision").Text);

                Assert.Equal(Strings2.Main_CFBoardFirmware + " v. 17.1", revision);
                Assert.Contains("<ComPort>" + link + "</ComPort>", File.ReadAllText(Path.Combine(app.DataFolder, AppSettingsFile.DefaultFileName)));
            }
        }

        [Fact]
        public void OfflineStartQueriesNoPortAndKeepsTheSavedOne()
        {
            // No panel answers on this port: a query would fail and open the port selector.
            string port = "/dev/ttyUSB9" + new Random().Next(100000, 999999);
            Program.ControlFire.AppSettings.Data.ComPort = port;

            Assert.Equal("", RunMainWindow(true, main => Program.ControlFire.AppSettings.Data.ComPort));
            Assert.Contains("<ComPort>" + port + "</ComPort>", File.ReadAllText(Path.Combine(app.DataFolder, AppSettingsFile.DefaultFileName)));
        }

        [Fact]
        public void AnotherCopyOfTheProgramFromTheSameFolderIsFound()
        {
            MethodInfo isOnlyInstanceRunning = typeof(MainForm).GetMethod("IsOnlyInstanceRunning", BindingFlags.NonPublic | BindingFlags.Static);
            var start = new ProcessStartInfo("mono", "\"" + typeof(MainForm).Assembly.Location + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = app.DataFolder;
            using (Process copy = Process.Start(start))
            {
                try
                {
                    // The copy waits at its licence agreement; its program file is loaded first.
                    for (int i = 0; i < 100 && (bool)isOnlyInstanceRunning.Invoke(null, null); i++) Thread.Sleep(100);
                    Assert.False((bool)isOnlyInstanceRunning.Invoke(null, null));
                }
                finally
                {
                    copy.Kill();
                    copy.WaitForExit();
                }
            }
        }

        /// <summary>
        /// Runs the main window on a thread of its own and, from the test's thread, answers the
        /// licence agreement (Continue only once "I agree" is ticked), waits for the end of the
        /// load, reads the window and closes it. Any other window that opens fails the test.
        /// </summary>
        private static string RunMainWindow(bool offline, Func<MainForm, string> read)
        {
            string result = null, failure = null;
            bool answered = false, done = false;
            MainForm main = null;
            var ui = new Thread(() =>
            {
                main = new MainForm();
                Application.Run(main);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            for (int i = 0; i < 300 && !done && ui.IsAlive; i++)
            {
                Thread.Sleep(200);
                if (main == null || !main.IsHandleCreated) continue;
                main.Invoke(new Action(() =>
                {
                    var others = Application.OpenForms.Cast<Form>().Where(form => !(form is MainForm)).ToList();
                    foreach (Form form in others)
                    {
                        if (form is LicenseAgreementForm license && !answered)
                        {
                            answered = true;
                            var buttonContinue = Field<RadButton>(license, "buttonContinue");
                            if (buttonContinue.Enabled) failure = "Continue was enabled before I agree was ticked";
                            if (offline) Field<RadCheckBox>(license, "checkBoxOffline").IsChecked = true;
                            Field<RadCheckBox>(license, "checkBoxAgree").IsChecked = true;
                            buttonContinue.PerformClick();
                        }
                        else if (!(form is LicenseAgreementForm))
                        {
                            failure = failure ?? "Unexpected window: " + form.Text + " " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text));
                            form.Close();
                        }
                    }
                    // The load ends by starting the connection timer.
                    if (answered && others.Count == 0 && Field<System.Windows.Forms.Timer>(main, "timer").Enabled)
                    {
                        done = true;
                        result = read(main);
                        main.Close();
                    }
                }));
            }
            Assert.True(ui.Join(30000), "The main window did not close");
            Assert.Null(failure);
            Assert.True(done, "The main window's load did not finish");
            return result;
        }
    }
}
