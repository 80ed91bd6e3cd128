/*
 * Tests the SPS display control by handing it SPS reports directly rather than through a device.
 * Each test gets a new display whose Load handler runs in the constructor, and Feed builds a
 * 65-byte report from knob, relay and voltage values and passes it to the display's receive
 * handler as many times as asked. The class derives from HidDeviceFolder, and its Dispose disposes
 * the display before the base class.
 */
using System;
using System.IO;
using System.Linq;
using GunControl.Tests.Firmware;
using Talvevex.CFSoftware;
using Talvevex.GenericHIDUSB;
using Telerik.WinControls.UI;
using Xunit;
using static GunControl.Tests.Reflect;

namespace GunControl.Tests.Sps
{
    /// <summary>
    /// The SPS display, loaded as its window loads it (no SPS in its device folder), fed the SPS's
    /// reports as its device hands them on.
    /// </summary>
    [Collection("App")]
    public class SpsDisplayTests : HidDeviceFolder, IDisposable
    {
        private readonly App.AppFixture app;
        private readonly SpsDataDisplayControl display = new SpsDataDisplayControl();

        public SpsDisplayTests(App.AppFixture app)
        {
            this.app = app;
            // Loads the display the way its window does; with no SPS in the device folder, it only
            // receives what Feed hands it.
            Call(display, "SpsDataDisplayControl_Load", display, EventArgs.Empty);
        }

        private void Feed(int count, ArmKnobState arm, DrumKnobState drum, bool relay, int volts = 0)
        {
            // 65 bytes, with byte 0 left zero.
            byte[] report = new byte[65];
            report[1] = (byte)arm;
            report[2] = (byte)drum;
            report[3] = (byte)(relay ? 3 : 2);
            // The voltage in tenths of a volt, low byte first: 300 V is 3000, so the bytes are
            // 0xB8 and 0x0B.
            report[4] = (byte)(volts * 10);
            report[5] = (byte)(volts * 10 >> 8);
            report[6] = relay ? (byte)0xF4 : (byte)0; // 500 mA
            report[7] = relay ? (byte)1 : (byte)0;
            // The same report is sent count times; the display needs several equal reports before
            // it shows a change.
            for (int i = 0; i < count; i++)
                Call(display, "OnDataReceived", display, new DataReceivedEventArgs(report));
        }

        [Fact]
        public void RecordingSavesARunOfTenPointsTakenWhileTheRelayIsOnAndCopiesItBesideTheJobLog()
        {
            string plots = Directory.CreateDirectory(Path.Combine(app.DataFolder, "VIPlots")).FullName;
            // A new job folder for each run, so the copied plot is the only file in it with that
            // name.
            string jobFolder = Directory.CreateDirectory(Path.Combine(app.DataFolder, "Sps" + Guid.NewGuid().ToString("N"))).FullName;
            string[] before = Directory.GetFiles(plots);
            Program.ControlFire.AppSettings.Data.IsSpsRecordingEnabled = true;
            // The job log is named Well, so the copy of the plot is named Well_ followed by the
            // plot's file name.
            display.SetJobLogFile(Path.Combine(jobFolder, "Well.gsi"));

            // A change shows after five equal reports, so nine reports with the relay on give nine
            // points: too few to keep.
            Feed(5, ArmKnobState.Armed, DrumKnobState.Fire, false);
            Feed(9, ArmKnobState.Armed, DrumKnobState.Fire, true, 300);
            Feed(5, ArmKnobState.Armed, DrumKnobState.Fire, false);
            // No plot was kept for the run of nine.
            Assert.Equal(before, Directory.GetFiles(plots));
            Feed(10, ArmKnobState.Armed, DrumKnobState.Fire, true, 300);
            Feed(5, ArmKnobState.Armed, DrumKnobState.Fire, false);

            string plot = Directory.GetFiles(plots).Except(before).Single();
            // Ten points and one more line.
            Assert.Equal(11, File.ReadAllLines(plot).Length);
            Assert.Equal(File.ReadAllText(plot), File.ReadAllText(Path.Combine(jobFolder, "Well_" + Path.GetFileName(plot))));
            File.Delete(plot);
        }

        [Fact]
        public void CalibrateFormOffersCalibrationWhenTheDisplayAllowsIt()
        {
            // The calibrate form reads the display through Program.DataDisplay.
            Program.DataDisplay = display;
            using (var form = new SpsCalibrateForm())
            {
                // Nothing has been fed yet, so there is no panel snapshot.
                Assert.Null(display.GetPanelDataSnapshot());
                // Each case gives the knob and relay states and the voltage, and whether
                // calibration should be offered.
                var cases = new[]
                {
                    (ArmKnobState.Calibrate, DrumKnobState.Low, false, 0, true),
                    (ArmKnobState.Calibrate, DrumKnobState.High, false, 0, true),
                    (ArmKnobState.Run, DrumKnobState.Standby, false, 0, false),
                    (ArmKnobState.Calibrate, DrumKnobState.Low, true, 300, false),
                };
                foreach (var (arm, drum, relay, volts, ready) in cases)
                {
                    Feed(5, arm, drum, relay, volts);
                    // The form's timer handler is invoked directly instead of waiting for it.
                    Call(form, "TimerTick", form, EventArgs.Empty);
                    Assert.Equal(ready, display.IsReadyToCalibrate);
                    Assert.Equal(ready, Field<RadButton>(form, "buttonCalibrate").Enabled);
                }
            }
        }

        /// <summary>
        /// Hides the base Dispose, so the display is disposed before the device folder.
        /// </summary>
        public new void Dispose()
        {
            display.Dispose();
            base.Dispose();
        }
    }
}
