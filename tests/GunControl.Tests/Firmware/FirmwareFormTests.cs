using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using StandIns;
using Talvevex.CFSoftware;
using Telerik.WinControls.UI;
using Xunit;
using Panel = StandIns.Panel;
using static GunControl.Tests.Reflect;

namespace GunControl.Tests.Firmware
{
    /// <summary>
    /// The firmware jobs through the program's forms, as a user runs them: the file chosen as
    /// Browse chooses it, the port picked, Update clicked, each message answered.
    /// </summary>
    [Collection("App")]
    public class FirmwareFormTests : HidDeviceFolder
    {
        private readonly string port = "/dev/ttyUSB7" + new Random().Next(100000, 999999);

        [Fact]
        public void PanelUpdateLeavesThePanelAnsweringTheNewRevision()
        {
            // The new firmware keeps its revision, 6.3, in its first EEPROM word.
            string hexFile = Hex.WriteFile(Hex.Record(4, 0, 0x00, 0xFF), Hex.Record(0, 0x8000, 63, 0, 0, 0), Hex.Record(1, 0));
            using (Panel panel = Panel.Load(new[] { "revision 6.2" }))
            {
                panel.Start(port);
                List<string> messages = Windows.Run(() => { using (var form = new PerfPccpBootloaderForm()) form.ShowDialog(); }, (form, shown) =>
                {
                    // The port box, the private file-name setter and a single Update click stand
                    // in for the user's choices.
                    Field<RadDropDownList>(form, "comboBoxPort").Text = port;
                    Call(form, "UpdateTextBoxFilename", hexFile);
                    Field<RadButton>(form, "buttonUpdate").PerformClick();
                    return true;
                });
                // Initialised because QueryPerfRevision takes it by ref.
                string revision = "";

                Assert.Equal(new[] { Strings2.FirmwareUpdatedSuccessfullySystemReady }, messages);
                // The port that was used is kept in the application settings after the update.
                Assert.Equal(port, Program.ControlFire.AppSettings.Data.ComPort);
                Assert.True(new QueryPerfRevision().Start(port, ref revision));
                Assert.Equal("6.3", revision);
            }
            File.Delete(hexFile);
        }

        [Fact]
        public void PanelUpdateWithTheSpsConnectedShowsTheErrorOfAHexFileThatDoesNotParse()
        {
            // Record type 2 is Intel HEX's extended segment address record, which this bootloader
            // answers with UnknownHexRecordType.
            string hexFile = Hex.WriteFile(Hex.Record(2, 0, 0x10, 0x00), Hex.Record(1, 0));
            // No SPS report has come yet: the arm knob's mark stays as it is.
            Program.DataDisplay = new SpsDataDisplayControl();
            using (new PtyLink(port))
            {
                // Keeps the port, the file and the click to a single pass through the callback.
                bool clicked = false;
                List<string> messages = Windows.Run(() => { using (var form = new FirmwareUpdateForm()) form.ShowDialog(); }, (form, shown) =>
                {
                    // Once a message has been shown, the form is closed and the callback reports
                    // true.
                    if (shown.Count > 0)
                        form.Close();
                    else if (!clicked)
                    {
                        clicked = true;
                        Field<RadDropDownList>(form, "comboBoxPort").Text = port;
                        Call(form, "SetFileName", hexFile);
                        Field<RadButton>(form, "buttonUpdate").PerformClick();
                    }
                    return shown.Count > 0;
                });

                // The message is the form's prefix, a space, and then the bootloader's own error
                // text.
                Assert.Equal(new[] { Strings2.UnableToUpdateFirmware + " " + Talvevex.BootloaderPIC16.Strings.UnknownHexRecordType }, messages);
            }
            File.Delete(hexFile);
        }

        [Fact]
        public void SpsUpdateFromTheDisplayProgramsPowerCyclesAndCalibratesTheSps()
        {
            using (SpsStandIn sps = new SpsStandIn { InBootloader = true, PowerCycleMs = 500 })
            {
                sps.Set("arm", "Calibrate");
                sps.Set("drum", "Low");
                List<string> messages = UpdateSps(form =>
                {
                    // Calibrate is clicked through BeginInvoke, so the click runs on the form's
                    // loop after this callback has returned. Until the button is enabled, the
                    // callback returns false.
                    RadButton calibrate = form is SpsCalibrateForm ? Field<RadButton>(form, "buttonCalibrate") : null;
                    if (calibrate != null && calibrate.Enabled)
                        form.BeginInvoke(new Action(calibrate.PerformClick));
                    return calibrate != null && calibrate.Enabled;
                });

                Assert.Equal(new[] { Strings2.BoardWasCalibratedSuccessfully }, messages);
                // Flash is indexed from 0x1D000000, the extended address in UpdateSps's file, so
                // the record at 0x0100 lands at index 0x100.
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, sps.Flash.Skip(0x100).Take(4));
                Assert.Equal(1, sps.Calibrations);
            }
        }

        [Fact]
        public void SpsUpdateEndsInTheFailureMessageWhenTheCrcDoesNotMatch()
        {
            using (new SpsStandIn { InBootloader = true, Corrupt = true })
            {
                List<string> messages = UpdateSps(form => { Assert.IsNotType<SpsPowerCycleForm>(form); return true; });

                // StartsWith is used because more detail may follow the READ_CRC step name.
                Assert.StartsWith(Strings2.UnableToUpdateFirmware + " " + Talvevex.BootloaderPIC32.Strings.Error + ": READ_CRC", messages.Single());
            }
        }

        /// <summary>
        /// Runs the SPS display's Firmware item in the display's window: the file chosen, Update
        /// clicked, the update form closed after a failure; then answers the other forms.
        /// </summary>
        private static List<string> UpdateSps(Func<Form, bool> answer)
        {
            string hexFile = Hex.WriteFile(Hex.Record(4, 0, 0x1D, 0x00), Hex.Record(0, 0x0100, 1, 2, 3, 4), Hex.Record(1, 0));
            bool clicked = false;
            List<string> messages = Windows.Run(() =>
            {
                // A plain Form hosts the SPS display so that RunFirmwareUpdate has a parent
                // window.
                using (var window = new Form())
                {
                    Program.DataDisplay = new SpsDataDisplayControl();
                    window.Controls.Add(Program.DataDisplay);
                    window.Show();
                    Program.DataDisplay.RunFirmwareUpdate();
                }
            }, (form, shown) =>
            {
                // Forms other than the update form go to the test's answer, except the plain host
                // window, which always counts as answered.
                if (!(form is SpsFirmwareUpdateForm))
                    return form.GetType() == typeof(Form) || answer(form);
                // After the first message the update form is closed; before that, the file and the
                // click are set just once.
                if (shown.Count > 0)
                    form.Close();
                else if (!clicked)
                {
                    clicked = true;
                    Call(form, "setHexFileName", hexFile);
                    Field<RadButton>(form, "buttonUpdate").PerformClick();
                }
                return shown.Count > 0;
            });
            File.Delete(hexFile);
            return messages;
        }

        [Fact]
        public void FirmwareAgePromptKeepsItsCheckBoxAndItsYesOpensTheUpdate()
        {
            int prompts = 0, updates = 0;
            Windows.Run(() =>
            {
                using (var main = new MainForm())
                    foreach (string revision in new[] { "6.2", "6.3" })
                    {
                        // perfFirmwareRevision is private, so the revision is set by reflection
                        // before each status check.
                        typeof(MainForm).GetField("perfFirmwareRevision", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(main, revision);
                        Call(main, "CheckForBootloaderStatus");
                    }
            }, (form, shown) =>
            {
                // The checkbox is cleared before Yes, so the setting it controls is stored as off.
                if (form is PerfUnitFirmwareCheckForm)
                {
                    prompts++;
                    Field<RadCheckBox>(form, "checkBoxFirmware").IsChecked = false;
                    form.Controls.OfType<RadButton>().Single(b => b.DialogResult == DialogResult.Yes).PerformClick();
                }
                else if (form is PerfPccpBootloaderForm)
                {
                    updates++;
                    form.Close();
                }
                return true;
            });

            // The two status checks give a single prompt between them, and its Yes opens the panel
            // update form once.
            Assert.Equal(1, prompts);
            Assert.Equal(1, updates);
            Assert.False(Program.ControlFire.AppSettings.Data.CheckPerfUnitFirmware);
            // Restores the shared setting for the other tests in the App collection.
            Program.ControlFire.AppSettings.Data.CheckPerfUnitFirmware = true;
        }
    }
}
