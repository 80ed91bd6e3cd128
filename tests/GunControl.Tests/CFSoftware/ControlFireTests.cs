using System;
using System.Collections.Generic;
using System.Threading;
using StandIns;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Xunit;

namespace GunControl.Tests.CFSoftware
{
    /// <summary>ControlFire's operations over the panel stand-in, on a port of their own.</summary>
    public class ControlFireTests : IDisposable
    {
        /// <summary>
        /// The random suffix keeps test classes that run at the same time from opening the same
        /// device path.
        /// </summary>
        private readonly string link = "/dev/ttyUSB9" + new Random().Next(100000, 999999);
        private readonly Panel panel = Panel.Load(new[] { "switch 0A 1 3.1 25 12 0", "switch 1B 0 3.2 25 12 40", "switch 2C 0 2.1 25 12 1" });
        private readonly ControlFire controlFire = new ControlFire();
        /// <summary>
        /// Only the last GunCheck callback sets this, so the test waits on it before it reads
        /// anything the other callbacks stored.
        /// </summary>
        private readonly ManualResetEvent finished = new ManualResetEvent(false);

        public ControlFireTests()
        {
            panel.Start(link);
            controlFire.AppSettings.Data.ComPort = link;
            controlFire.AppSettings.Data.IsTemperatureInCelsius = false; // the settings file may be another test's
        }

        public void Dispose()
        {
            panel.Dispose();
        }
    
        [Fact]
        public void SwitchCheckReportsASwitchAnsweringBelowTheAvailableOnesAsAFailure()
        {
            var fired = new GunV2Node("2Ch", "2.1");
            fired.SetFired();
            foreach (ToolNode tool in new ToolNode[] { new SafetySubNode("0Ah", "3.1"), new GunV3Node("1Bh", "3.2"), fired })
                controlFire.ActiveString.Tools.Add(tool);
            var checkedIds = new List<string>();
            double temperature = 0;
            QueryEventArgs endOfString = null;
            PSEventArgs end = null;
            // The handlers are told apart only by position: the second and third record the id of
            // each switch they report, the third also keeps its temperature, the sixth fails the
            // test on any step that did not pass, the seventh keeps the end-of-string report, and
            // the eighth keeps the final result and releases the wait.
            controlFire.GunCheck((s, e) => { }, (s, e) => checkedIds.Add(StringHelper.SwitchIdToString(e.UnitId)),
                (s, e) => { checkedIds.Add(StringHelper.SwitchIdToString(e.UnitId)); temperature = e.SafetySubTemperature; },
                (s, e) => { }, (s, e) => { }, (s, e) => Assert.True(e.Passed, e.Error), (s, e) => endOfString = e,
                (s, e) => { end = e; finished.Set(); }, (s, e) => { });

            Assert.True(finished.WaitOne(60000));
            // The fired gun 2Ch is not among the checked switches. The check stops before it and
            // reports it through the end-of-string event as not passed, with a DetoValue of 1,
            // while the check as a whole still passes.
            Assert.Equal(new[] { "0Ah", "1Bh" }, checkedIds);
            Assert.InRange(temperature, 76, 78);
            Assert.False(endOfString.Passed);
            Assert.Equal("2Ch", StringHelper.SwitchIdToString(endOfString.UnitId));
            Assert.Equal(1, endOfString.DetoValue);
            Assert.True(end.Passed, end.Error);
        }
    }
}
