using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;
using Xunit;
using GunControl.Tests.Firmware;
using static GunControl.Tests.Settings.Ui;
using Panel = StandIns.Panel;
using Strings = Talvevex.Communication.Strings;
using static GunControl.Tests.Reflect;

namespace GunControl.Tests.Settings
{
    /// <summary>
    /// The settings jobs of the application menu and the power supply button, run through the
    /// main window's handlers and the dialogs' own controls, each checked in the file the program
    /// reads at its next start.
    /// </summary>
    [Collection("App")]
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Read through Program.ControlFire on every use, so it is the same object the forms
        /// change.
        /// </summary>
        private static AppSettings Data => Program.ControlFire.AppSettings.Data;

        /// <summary>
        /// xUnit builds a new instance for each test, so this copy holds the settings as they were
        /// just before that test.
        /// </summary>
        private readonly AppSettings before = new AppSettings(Data);

        /// <summary>The settings go back to what they were, in memory and in their file.</summary>
        public void Dispose()
        {
            // Only writable properties can be put back; read-only ones are skipped. Saving
            // afterwards makes the file match, so Saved in the next test does not see this test's
            // changes.
            foreach (PropertyInfo property in typeof(AppSettings).GetProperties())
                if (property.CanWrite) property.SetValue(Data, property.GetValue(before));
            Program.ControlFire.AppSettings.Save();
        }

        /// <summary>
        /// Opens the default settings file in the data folder anew on each use, so assertions see
        /// what was written to disk rather than what Data holds in memory.
        /// </summary>
        private static AppSettings Saved => new AppSettingsFile(Path.Combine(FileManager.TitanDataPath, AppSettingsFile.DefaultFileName)).Data;

        /// <summary>
        /// The stub depth library is found three folders above the assembly folder and made
        /// absolute, so it can be compared with the library name that the settings save.
        /// </summary>
        private static readonly string DepthLibrary = Path.GetFullPath(Path.Combine(FileManager.AssemblyPath, "../../../stubs/WarriorDepth/bin/WDBase32.dll"));

        /// <summary>
        /// Creates the main window inside Run, lets before prepare it, passes the handler name to
        /// Handler, then lets after inspect it while the window is still open; the window is
        /// disposed once after returns.
        /// </summary>
        private static void OnMainWindow(string handler, Action<MainForm> before = null, Action<MainForm> after = null, params Action<Form>[] answers)
        {
            Run(() =>
            {
                using (var main = new MainForm())
                {
                    before?.Invoke(main);
                    Handler(main, handler);
                    after?.Invoke(main);
                }
            }, answers);
        }

        [Fact]
        public void WirelineSettingsAbove45VoltsAreSavedOnlyAfterYesAndRestoreResetsTheDeltaCurrents()
        {
            // The wireline settings dialog keeps its values in this file in the job folder, which
            // the test reads back through wsc.
            string file = Path.Combine(Data.JobFolderPath, "WscSettings.xml");
            var wsc = new WirelineSettingCollection();
            // Set by after, once the dialog has been saved, to the main window's own voltage
            // slider.
            float mainSlider = 0;
            // Turned on first so the test can show that saving the wireline settings turns
            // on-the-fly off.
            Program.IsOnTheFlyEnabled = true;
            // The first save at 50 V brings up a box; the file is read before answering No, and
            // the dialog is then saved again and answered Yes.
            OnMainWindow("buttonChangeSettings_Click", null, main => mainSlider = Field<SliderControl>(main, "sliderVoltage").SliderValue,
                form => { Field<SliderControl>(form, "sliderVoltage").SliderValue = 50; Click(Field<Control>(form, "buttonSave")); },
                box => { wsc.Open(file); Press(box, "No"); },
                form => Click(Field<Control>(form, "buttonSave")),
                box => Press(box, "Yes"));

            // This is the voltage read while the No box was open: still 40, so nothing was written
            // before a Yes.
            Assert.Equal(40, wsc.Voltage);
            wsc.Open(file);
            Assert.Equal(50, wsc.Voltage);
            Assert.Equal(50, mainSlider);
            Assert.False(Program.IsOnTheFlyEnabled);

            // A delta current other than 30, so Restore has something to change.
            Data.RegularSwitchesDeltaCurrent = 45;
            // No box is answered here, because Restore brings the voltage back to 40, below the 45
            // V that asks for confirmation.
            Run(() => { using (var form = new WirelineSettingsForm()) form.ShowDialog(); },
                form => { Click(Field<Control>(form, "buttonRestore")); Click(Field<Control>(form, "buttonSave")); });

            wsc.Open(file);
            Assert.Equal(40, wsc.Voltage);
            // Restore reset the regular switches' delta current from 45 to 30, and the save put
            // that value in the file.
            Assert.Equal(30, Saved.RegularSwitchesDeltaCurrent);
        }

        [Fact]
        public void WirelineSettingsFileCutShortIsReportedAndTheSettingsStay()
        {
            // A random name in the temp folder, so the broken file cannot clash with a real
            // settings file.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The first setting is complete, with Init 50, and the document then breaks off in the
            // middle of a tag.
            File.WriteAllText(file, "<WscSettings><WscSetting Name=\"PS Volt Setting\" Min=\"20\" Max=\"60\" Init=\"50\" /><WscSet");
            var wsc = new WirelineSettingCollection();
            // Defaults are loaded first so there are values that must survive the failed read.
            wsc.CreateDefaultSettings();
            try
            {
                // The failed read is reported in a message box, answered OK.
                Run(() => wsc.Open(file), box => Press(box, "OK"));
            }
            finally
            {
                File.Delete(file);
            }
            // The 50 from the broken file was not taken; the defaults of 40 V and 170 remain.
            Assert.Equal(40, wsc.Voltage);
            Assert.Equal(170, wsc.FireCurrentLimit);
        }

        [Fact]
        public void DepthStartsWithTheRegisteredLibraryKeepsItsDeltaWithin2To240InchesAndRevokesVerification()
        {
            // With no library name saved, the form has to take the one in the registry.
            Data.WarriorLibraryFileName = "";
            // Starting in feet lets the switch to meters at the end show a converted delta.
            Data.IsDepthInFeet = true;
            bool verified = true;
            string delta = "", unit = "";
            // Records whether the key already existed, so that only a key the test created is
            // deleted again.
            bool keyAdded = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Warrior") == null;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Warrior"))
            {
                // The value that was there before, restored in the finally block below.
                object registered = key.GetValue("LibraryFileName");
                key.SetValue("LibraryFileName", DepthLibrary);
                try
                {
                    // before enables the gun control button and after reads it back, showing
                    // whether the depth changes revoked verification.
                    OnMainWindow("menuItemDepth_Click", main => Field<RadButton>(main, "buttonGunControl").Enabled = true,
                        main => verified = Field<RadButton>(main, "buttonGunControl").Enabled,
                        form => { Raise(Field<Control>(form, "textBoxFile"), "OnLeave"); Click(Field<Control>(form, "checkBoxWarriorDepth")); },
                        box => Press(box, "OK"),
                        form => Click(Field<Control>(form, "checkBoxStopDepth")),
                        box => Press(box, "OK"),
                        form => { Field<Control>(form, "textBoxDelta").Text = "25"; Raise(Field<Control>(form, "textBoxDelta"), "OnLeave"); },
                        box => Press(box, "OK"),
                        form =>
                        {
                            Click(Field<Control>(form, "radioButtonMeters"));
                            delta = Field<Control>(form, "textBoxDelta").Text;
                            unit = Field<Control>(form, "labelDeltaUnit").Text;
                            Click(Field<Control>(form, "buttonOK"));
                        });
                }
                finally
                {
                    // Puts back the earlier value, or removes the one the test added.
                    if (registered == null) key.DeleteValue("LibraryFileName"); else key.SetValue("LibraryFileName", registered);
                }
            }
            if (keyAdded) Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Warrior");
            // Writes Data out so that Saved reads what the depth form left in memory.
            Program.ControlFire.AppSettings.Save();

            AppSettings saved = Saved;
            // The library came from the registry, filled in when the file box lost focus.
            Assert.Equal(DepthLibrary, saved.WarriorLibraryFileName);
            Assert.True(saved.IsWarriorDepthEnabled && saved.IsWarriorStopDepthEnabled);
            // The delta of 25 ft is 300 in, above the 240 in limit, so it is refused and the delta
            // stays at 72 in.
            Assert.Equal(72, saved.DeltaWarriorDepthInInches);
            Assert.False(saved.IsDepthInFeet);
            // 72 in is 1.8288 m, shown to one decimal as 1.8, with the unit label changed to m.
            Assert.Equal(("1.8", "m"), (delta, unit));
            // With depth turned on, the stub library reports a depth in this range.
            Assert.InRange(Program.ControlFire.WarriorDepth.DepthInFeet, 4000, 5000);
            Assert.False(verified);
            // Stops the depth reader that turning depth on started, so later tests do not see it.
            Program.ControlFire.WarriorDepth.Stop();
        }

        [Fact]
        public void ALibraryThatDoesNotLoadLeavesDepthOffAndMandatoryStopDepthLocksTheBoxesAndRefusesGunControl()
        {
            // The saved library is the working stub, so the failed load has something to fall back
            // to.
            Data.WarriorLibraryFileName = DepthLibrary;
            bool depthOn = true;
            string file = "";
            // The path cannot load, so ticking the depth box brings up a box, and the form leaves
            // the box unticked.
            Run(() => { using (var form = new DepthSettingsForm(new SpsDataDisplayControl())) form.ShowDialog(); },
                form => { Field<Control>(form, "textBoxFile").Text = "/nonexistent/WDBase32.dll"; Click(Field<Control>(form, "checkBoxWarriorDepth")); },
                box => Press(box, "OK"),
                form => { depthOn = Field<RadCheckBox>(form, "checkBoxWarriorDepth").IsChecked; file = Field<Control>(form, "textBoxFile").Text; form.Close(); });

            Assert.False(depthOn || Data.IsWarriorDepthEnabled);
            // The file box goes back to the saved library, not the failed path.
            Assert.Equal(DepthLibrary, file);

            // With stop depth mandatory, clicking either box must leave both ticked.
            Data.IsWarriorStopDepthMandatory = true;
            Data.IsWarriorDepthEnabled = Data.IsWarriorStopDepthEnabled = true;
            bool locked = false;
            Run(() => { using (var form = new DepthSettingsForm(new SpsDataDisplayControl())) form.ShowDialog(); },
                form =>
                {
                    Click(Field<Control>(form, "checkBoxWarriorDepth"));
                    Click(Field<Control>(form, "checkBoxStopDepth"));
                    locked = Field<RadCheckBox>(form, "checkBoxWarriorDepth").IsChecked && Field<RadCheckBox>(form, "checkBoxStopDepth").IsChecked;
                    form.Close();
                });
            Assert.True(locked && Data.IsWarriorDepthEnabled && Data.IsWarriorStopDepthEnabled);

            // Depth off while stop depth is mandatory, so the gun control button is refused.
            Data.IsWarriorDepthEnabled = false;
            string refusal = "";
            object gunControl = null;
            // after reads the gun control form field, which stays null when the handler refuses.
            OnMainWindow("buttonGunControl_Click", null, main => gunControl = Field<object>(main, "gunControlForm"),
                box => { refusal = box.Text; Press(box, "OK"); });

            // The refusal box carries the common error title.
            Assert.Equal(Strings.Common_Error, refusal);
            Assert.Null(gunControl);
        }

        [Fact]
        public void TurningDepthOffWithStopDepthOnGivesTheSpsFireSwitchBack()
        {
            // Stop depth is optional here, so turning depth off also turns stop depth off.
            Data.IsWarriorStopDepthMandatory = false;
            Data.IsWarriorDepthEnabled = Data.IsWarriorStopDepthEnabled = true;
            using (new HidDeviceFolder())
            using (var sps = new StandIns.SpsStandIn())
            using (var display = new SpsDataDisplayControl())
            {
                Thread.Sleep(200);
                Call(display, "SpsDataDisplayControl_Load", display, EventArgs.Empty);
                // While stop depth is on, the display holds the SPS fire relay open.
                Assert.True(display.IsConnected && !sps.FireRelay);
                Run(() => { using (var form = new DepthSettingsForm(display)) form.ShowDialog(); },
                    form => { Click(Field<Control>(form, "checkBoxWarriorDepth")); form.Close(); });

                Assert.False(Data.IsWarriorDepthEnabled || Data.IsWarriorStopDepthEnabled);
                // The relay closes asynchronously, so it is polled for up to three seconds.
                Assert.True(SpinWait.SpinUntil(() => sps.FireRelay, 3000));
            }
        }

        [Fact]
        public void BrowseListsTheDepthLibraryInTheSavedLibrarysFolder()
        {
            Data.WarriorLibraryFileName = DepthLibrary;
            string[] listed = null;
            Run(() => { using (var form = new DepthSettingsForm(new SpsDataDisplayControl())) form.ShowDialog(); },
                form => { Click(Field<Control>(form, "buttonBrowse")); form.Close(); },
                dialog =>
                {
                    // The browse dialog's file list is its only ListView; the names of its items
                    // are collected before cancelling.
                    listed = All(dialog).OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    Press(dialog, "Cancel");
                });

            Assert.Contains("WDBase32.dll", listed);
        }

        [Fact]
        public void ReleaseToolVoltageIsSavedAfterYesAndDefaultsTo50Volts()
        {
            float byDefault = 0;
            // The release tool voltage goes from its current value to 40, which needs confirming
            // with Yes.
            OnMainWindow("menuItemERT_Click", null, null,
                form => { Field<SliderControl>(form, "sliderVoltage").SliderValue = 40; Click(Field<Control>(form, "buttonSave")); },
                box => Press(box, "Yes"));
            Assert.Equal(40, Saved.ReleaseToolElectronicVoltage);

            OnMainWindow("menuItemERT_Click", null, null,
                form => { Click(Field<Control>(form, "buttonDefault")); byDefault = Field<SliderControl>(form, "sliderVoltage").SliderValue; form.Close(); });
            Assert.Equal(50, byDefault);
            // Closing without saving leaves the 40 from the first run in place.
            Assert.Equal(40, Data.ReleaseToolElectronicVoltage);
        }

        [Fact]
        public void LanguageIsSavedForTheRestartAndOneNotOfferedFallsBackToEnglish()
        {
            try
            {
                // Choosing Spanish and confirming saves it for the next start and marks the
                // program as switching language.
                OnMainWindow("ButtonMenuItem_Language_Click", null, null,
                    form => { Click(Field<Control>(form, "buttonSpanish")); Click(Field<Control>(form, "buttonOK")); },
                    box => Press(box, "Yes"));
                Assert.Equal("es", Saved.Language);
                Assert.True(Program.IsSwitchingToLanguage);
            }
            finally
            {
                // The static flag is cleared even if an assertion fails, so later tests are not
                // affected.
                Program.IsSwitchingToLanguage = false;
            }

            // A language the program does not offer.
            Data.Language = "fr";
            // setCultureInfo is private and static, so it is invoked through reflection.
            typeof(Program).GetMethod("setCultureInfo", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            // setCultureInfo replaces the unoffered language in the settings instead of keeping
            // it.
            Assert.Equal("", Data.Language);
        }

        [Fact]
        public void MenuTogglesChangeTheSettingsTheProgramReadsAndSlowSpeedIsSavedAtOnce()
        {
            // The expected values are the opposite of the current ones, because each menu item is
            // clicked once.
            bool celsius = !Data.IsTemperatureInCelsius, extended = !Data.IsArmTimerExtended, slow = false;
            try
            {
                Run(() =>
                {
                    using (var main = new MainForm())
                        foreach (string item in new[] { "menuItemTemperature", "menuItemArmTimer", "menuItemSlowSpeed" })
                        {
                            // The menu's opening handler runs before each click, as it would when
                            // the menu drops down.
                            Handler(main, "appMenu_DropDownOpening");
                            Field<RadMenuItem>(main, item).PerformClick();
                        }
                    // The slow speed flag is static; its value is captured, then it is cleared so
                    // no other test inherits it.
                    slow = Sequence.IsSlowSpeedEnabled;
                    Sequence.IsSlowSpeedEnabled = false;
                }, box => Press(box, "OK"), box => Press(box, "OK"), box => Press(box, "OK"));
            }
            finally
            {
                Sequence.IsSlowSpeedEnabled = false;
            }

            Assert.Equal((celsius, extended), (Data.IsTemperatureInCelsius, Data.IsArmTimerExtended));
            // Slow speed was both on in memory and already written to the file.
            Assert.True(slow && Saved.IsSlowSpeedEnabled);
        }

        [Fact]
        public void CustomSwitchTypesAreKeptAndAppliedByTheNextCreate()
        {
            // A random serial link name, so repeated runs do not collide.
            string link = "/dev/ttyUSB9" + new Random().Next(100000, 999999);
            bool reloaded = false;
            string[] created = null;
            using (Panel panel = Panel.Load(new[] { "switch 0A 0 2.1 25 12 1", "switch 0B 0 2.1 25 12 1", "switch 0C 0 2.1 25 12 1" }))
            {
                panel.Start(link);
                Data.ComPort = link;
                OnMainWindow("ButtonMenuItem_SwitchType_Click", null, main =>
                {
                    // A second settings form is opened to check that the custom choices were
                    // loaded back.
                    using (var again = new SwitchTypeSettingsForm())
                        reloaded = Field<RadCheckBox>(again, "checkBoxBoth").IsChecked && Field<RadDropDownList>(again, "comboBoxPlugs").SelectedIndex == 1;
                    // The create handler then brings up the create form, answered by the last
                    // action below.
                    Handler(main, "buttonCreate_Click");
                },
                    form =>
                    {
                        // Chooses custom types, ticks both boxes and picks the second plug before
                        // confirming.
                        foreach (string box in new[] { "radioButtonCustom", "checkBoxBoth", "checkBoxPlug" }) Click(Field<Control>(form, box));
                        Field<RadDropDownList>(form, "comboBoxPlugs").SelectedIndex = 1;
                        Click(Field<Control>(form, "buttonOK"));
                    },
                    create =>
                    {
                        // Index 2 of the count list, used with the three switches the panel holds.
                        Field<RadDropDownList>(create, "comboBoxCount").SelectedIndex = 2;
                        Click(Field<Control>(create, "buttonScan"));
                        // The scan finishes asynchronously; a form timer polls every 200 ms until
                        // Save is enabled.
                        var scanned = new System.Windows.Forms.Timer { Interval = 200 };
                        scanned.Tick += (s, e) =>
                        {
                            if (!Field<Control>(create, "buttonSave").Enabled) return;
                            // Disposed first so no further tick runs after the form closes.
                            scanned.Dispose();
                            // The created tools' type names show which switch types were applied.
                            created = Program.ControlFire.ActiveString.Tools.Select(tool => tool.GetType().Name).ToArray();
                            create.Close();
                        };
                        scanned.Start();
                    });
            }

            Assert.True(reloaded);
            // The custom types chosen in the settings, in the panel's order.
            Assert.Equal(new[] { "SafetySwitchV2Node", "ReleaseToolBallisticV2Node", "PlugV2PowerSetNode" }, created);
        }

        [Fact]
        public void ManualsAndTheLicenceOpenOnceWhereverAskedForAndAboutShowsTheVersion()
        {
            string[] viewers = null, licences = null;
            bool[] bars = null;
            string about = "", licence = "";
            OnMainWindow("menuItemHelp_Click", null, main =>
            {
                // Help is asked for a second time, after the handler has already opened it once.
                Handler(main, "menuItemHelp_Click");
                using (var agreement = new LicenseAgreementForm())
                    foreach (string handler in new[] { "buttonHelp_Click", "License_Click", "License_Click" }) Handler(agreement, handler);
                Handler(main, "menuItemTroubleshooting_Click");
                viewers = Application.OpenForms.OfType<PdfViewerForm>().Select(form => form.Text).ToArray();
                // The navigator is a bar at the top and the document fills the rest below it.
                bars = Application.OpenForms.OfType<PdfViewerForm>().Select(form => Field<Control>(form, "pdfNavigator").Bounds.Bottom == Field<Control>(form, "pdfViewer").Top).ToArray();
                licences = Application.OpenForms.OfType<LicenseForm>().Select(form => form.Text).ToArray();
                licence = Ui.Text(Application.OpenForms.OfType<LicenseForm>().First());
                Handler(main, "menuItemAbout_Click");
                // Copied to a list first, because closing a form changes Application.OpenForms.
                foreach (Form form in Application.OpenForms.OfType<PdfViewerForm>().Concat<Form>(Application.OpenForms.OfType<LicenseForm>()).ToList()) form.Close();
            },
                form => { about = Ui.Text(form); form.Close(); });

            // Only one viewer for each manual, despite the repeated requests.
            Assert.Equal(new[] { "ControlFire_User_Manual.pdf", "ControlFire_Troubleshooting_Guide.pdf" }.Select(name => Path.Combine(FileManager.TitanDataPath, name)), viewers);
            Assert.Equal(new[] { true, true }, bars);
            Assert.Equal(new[] { LicenseForm.LicenseTitle }, licences);
            // The licence form shows the agreement text.
            Assert.Contains("This agreement is between you and the maker", licence);
            Assert.Contains(Strings2.Main_IntelligentPerforatingSystem + "\n" + FileManager.Version, about);
        }

        [Fact]
        public void ADeltaCurrentErrorShowsItsStepsUnderDetailsAndOpensThePowerSupplyAndDeltaSettings()
        {
            bool buttons = false;
            string details = "";
            // A delta current of 45 mA above the 30 mA maximum, worded as the program words it.
            string error = StringHelper.Format("{0} 45 mA. {1} 30 mA", Strings.TheDeltaCurrentIs, Strings.TheAdjustableMaxIs);
            Run(() => ErrorForm.ShowErrorDialog(Strings2.Error_VerifyToolStringError, error, "", 0),
                form =>
                {
                    // The steps and the two buttons show only after Details is pressed.
                    Click(Field<Control>(form, "buttonDetails"));
                    buttons = Field<Control>(form, "buttonPS").Enabled && Field<Control>(form, "buttonDelta").Enabled;
                    details = Ui.Text(form);
                    // The power supply button opens the wireline settings, closed by the next
                    // answer; the delta button then opens the delta settings.
                    Click(Field<Control>(form, "buttonPS"));
                },
                wireline => wireline.Close(),
                form => Click(Field<Control>(form, "buttonDelta")),
                delta => delta.Close(),
                form => Click(Field<Control>(form, "buttonClose")));

            Assert.True(buttons);
            Assert.Contains(Strings2.Error_DeltaStep1, details);
        }

        [Fact]
        public void MessageDialogShowsItsMessageAndClosesWithItsOwnButton()
        {
            string shown = "";
            // The message is padded with spaces and the button text has a mnemonic ampersand.
            Run(() => MessageDialog.ShowMessage(Strings.Common_Error, "  Check the plug.  ", true, Color.Red, "&Check"),
                form => { shown = Ui.Text(form); Press(form, "Check"); });
            // Checked with Contains, so the padding does not matter.
            Assert.Contains("Check the plug.", shown);
        }
    }
}
