using System;
using System.Threading;
using StandIns;
using Talvevex.Communication;
using Xunit;

namespace GunControl.Tests.Communication
{
    /// <summary>Talvevex.Communication's sequences over the panel stand-in, on a port of their own.</summary>
    public class PanelTests : IDisposable
    {
        private readonly string link = "/dev/ttyUSB9" + new Random().Next(100000, 999999);
        private readonly Panel panel = Panel.Load(new[] { "switch 0A 0 3.2 25 12 1" });
        private readonly PerfComPort port;

        public PanelTests()
        {
            panel.Start(link);
            port = new PerfComPort(link) { IsMessageBoxSilent = true, IsRetryEnabled = false };
        }

        public void Dispose()
        {
            port.ForcedClose();
            panel.Dispose();
        }

        [Fact]
        public void QueryReportsTheSwitchAndTheCurrentStepFromTheLastReading()
        {
            new SequenceStart(port, 60, 125, (s, e) => { });
            QueryEventArgs query = null;
            new SequenceQuery(null, port, false, 2, (s, e) => query = e);
            Assert.True(query.Passed, query.Error);
            Assert.Equal("3.2", query.Revision);
            Assert.Equal(22, query.CurrentNow);
            Assert.Equal(20, query.DeltaCurrent);
        }

        [Fact]
        public void ReplyWithBadCrcFailsTheSequence()
        {
            new SequenceStart(port, 60, 125, (s, e) => { });
            // The corrupted reply is requested only after SequenceStart, so the start itself still
            // gets good replies and only the query fails.
            panel.CorruptReplies = 1;
            QueryEventArgs query = null;
            new SequenceQuery(null, port, false, 0, (s, e) => query = e);
            Assert.False(query.Passed);
            Assert.Contains(Command.PerfToHostCrcErrorText, query.Error);
        }

        [Fact]
        public void CaptureStartEchoBehindStrayBytesIsFound()
        {
            // Three stray bytes come ahead of the echo, and the sequence has to pass over them to
            // find the echoed command id.
            panel.StrayBytes = 3;
            SequenceGenericEventArgs e;
            new SequenceGeneric(port, CommandId.StartShootingPSVICapture, out e);
            Assert.True(e.Passed, e.Error);
            Assert.Equal(CommandId.StartShootingPSVICapture, e.ReplyPacket.Id);
        }

        [Fact]
        public void SilentPanelTimesOut()
        {
            // A bare link with no panel behind it means nothing ever answers, and ReadRetries
            // bounds how long the sequence keeps reading.
            using (new PtyLink(link + "1"))
            {
                var silent = new PerfComPort(link + "1") { IsMessageBoxSilent = true, IsRetryEnabled = false, ReadRetries = 20 };
                SequenceGenericEventArgs e;
                new SequenceGeneric(silent, CommandId.QueryPerfRevision, out e);
                // The port is closed before the asserts, so a failing assert does not leave it
                // open.
                silent.ForcedClose();
                Assert.False(e.Passed);
                Assert.Equal(Strings.TimeoutNoResponse, e.Error);
                Assert.Null(e.ReplyPacket);
            }
        }

        [Fact]
        public void EnableFireSequencesRunTogetherEachEnableTheirOwnGunsWindow()
        {
            // A second panel on its own link lets two enable-fire sequences run at the same time
            // without sharing a port.
            using (Panel panel2 = Panel.Load(new[] { "switch 1B 0 3.2 25 12 1" }))
            {
                panel2.Start(link + "2");
                var port2 = new PerfComPort(link + "2") { IsMessageBoxSilent = true, IsRetryEnabled = false };
                var gun12 = new GunV3Node("0Ah", "3.2");
                var gun30 = new GunV3Node("1Bh", "3.2") { FiringDurationSec = 30 };
                ArmEventArgs armed = null, armed2 = null;
                new SequenceStart(port, 60, 125, (s, e) => { });
                // Each arm result's StateId is passed on to the matching SequenceEnableFire below.
                new SequenceGunArm(gun12, port, (s, e) => armed = e);
                new SequenceStart(port2, 60, 125, (s, e) => { });
                new SequenceGunArm(gun30, port2, (s, e) => armed2 = e);

                SequenceEventArgs enabled = null, enabled2 = null;
                // One sequence runs on a new thread while the other runs on the test thread, and
                // Join makes sure the first has finished before its result is read.
                var first = new Thread(() => new SequenceEnableFire(gun12, port, 60, 170, armed.StateId, (s, e) => enabled = e));
                first.Start();
                new SequenceEnableFire(gun30, port2, 60, 170, armed2.StateId, (s, e) => enabled2 = e);
                first.Join();
                port2.ForcedClose();

                Assert.True(enabled.Passed, enabled.Error);
                Assert.True(enabled2.Passed, enabled2.Error);
                // gun12's firing duration is left unset and comes out as 12, while gun30 was given
                // 30. Each panel's switch records the window asked for by its own gun, so neither
                // sequence overwrote the other's.
                Assert.Equal(12, panel.Switches[0].FireWindow);
                Assert.Equal(30, panel2.Switches[0].FireWindow);
            }
        }

        [Fact]
        public void DetoOnlyQueryBuiltWhileAVoltageAndDetoQueryRunsLeavesItsCommandsAlone()
        {
            new SequenceStart(port, 60, 125, (s, e) => { });
            var gun = new GunV3Node("0Ah", "3.2");
            Thread thread = Thread.CurrentThread;
            QueryDetoEventArgs detoOnly = null, both = null;
            // The voltage reply is shown to the operator before the deto status is asked.
            EventHandler<OperatorEventArgs> shown = (s, e) =>
            {
                // The thread check ignores notices that other tests' sequences raise on Logger's
                // shared event. The null check stops a further nested query once the first one has
                // finished.
                if (Thread.CurrentThread == thread && detoOnly == null)
                    new SequenceQueryDeto(gun, port, (s2, e2) => detoOnly = e2, true);
            };
            // OperatorDone is a static event, so the handler is removed in finally, or it would
            // keep firing in later tests.
            Logger.OperatorDone += shown;
            try
            {
                new SequenceQueryDeto(gun, port, (s, e) => both = e);
            }
            finally
            {
                Logger.OperatorDone -= shown;
            }

            Assert.True(detoOnly.SequencePassed, detoOnly.ErrorMessage);
            Assert.True(both.SequencePassed, both.ErrorMessage);
            Assert.Equal(1, both.DetoValue);
            Assert.InRange(both.SwitchVoltage, 11.9, 12.1);
        }
    }
}
