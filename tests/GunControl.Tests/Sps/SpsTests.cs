using System;
using System.Threading;
using GunControl.Tests.Firmware;
using StandIns;
using Talvevex.CFSoftware;
using Xunit;

namespace GunControl.Tests.Sps
{
    [Collection("App")]
    public class SpsTests : HidDeviceFolder
    {
        [Fact]
        public void PanelDataRefusesAShortOrMalformedReport()
        {
            // A nine-byte report is too short.
            Assert.Throws<ArgumentException>(() => new SPSPanelData(new byte[9]));
            byte[] report = new byte[65];
            // A drum value of 6, which the parser refuses.
            report[2] = 6;
            Assert.Throws<ArgumentException>(() => new SPSPanelData(report));
        }

        [Fact]
        public void DeviceReceivesTheStandInsReadingsAndSwitchesItsFireRelay()
        {
            SPSPanelData last = null;
            AutoResetEvent received = new AutoResetEvent(false);
            // Every report the device receives replaces last and signals the event.
            SPSDevice device = new SPSDevice((s, e) => { last = new SPSPanelData(e.Data); received.Set(); });
            device.Initialize();
            using (SpsStandIn sps = new SpsStandIn())
            {
                sps.Set("arm", "Cancel");
                sps.Set("drum", "Standby");
                sps.Set("polarity", "-");
                Thread.Sleep(200);
                Assert.True(device.Connect());
                Assert.True(received.WaitOne(2000));
                // A second report is awaited, so last shows the knob settings and not only the
                // first report after connecting.
                Assert.True(received.WaitOne(2000));
                Assert.Equal(ArmKnobState.Cancel, last.ArmKnobState);
                Assert.Equal(DrumKnobState.Standby, last.DrumKnobState);
                Assert.False(last.IsPositive || last.IsFireEnabled);
                Assert.Equal(21, last.MinorRevision);

                Assert.True(device.EnableFireRelay(true));
                // Polled, because the relay change only shows in a later report; negative polarity
                // makes the voltage -300.
                Assert.True(SpinWait.SpinUntil(() => last.IsFireEnabled && last.ActualVoltage == -300f, 3000));
                Assert.True(sps.FireRelay);
                Assert.True(last.Amps < 0);
            }
            // The SPS gone, its device hands on no more reports.
            Thread.Sleep(300);
            received.Reset();
            Assert.False(received.WaitOne(1000));
            Assert.True(device.Disconnect());
            // With no SPS present, connecting fails.
            Assert.False(device.Connect());
            device.Shutdown();
        }
    }
}
