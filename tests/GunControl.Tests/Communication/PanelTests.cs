using System;
using System.Collections.Generic;
using StandIns;
using Talvevex.Communication;
using Xunit;

namespace GunControl.Tests.Communication
{
    /// <summary>Part 005's sequences over the panel stand-in, on a port of their own.</summary>
    public class PanelTests : IDisposable
    {
        private readonly string link = "/dev/ttyUSB9" + new Random().Next(100000, 999999);
        private readonly Panel panel = Panel.Load(new[] { "revision 17.1", "current 2 20",
            "switch 0A 0 3.2 25 12 1", "switch 1B 0 3.3 25 12 1", "switch 2C 1 1.7 25 12 0" });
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
        public void QueryWalksTheStringAndEndsWithNoResponse()
        {
            PSEventArgs start = null;
            new SequenceStart(port, 60, 125, (s, e) => start = e);
            Assert.True(start.Passed, start.Error);

            var found = new List<string>();
            short current = start.CurrentNow;
            QueryEventArgs query;
            while (true)
            {
                query = null;
                new SequenceQuery(null, port, false, current, (s, e) => query = e);
                if (!query.Passed)
                    break;
                current = query.CurrentNow;
                found.Add(StringHelper.SwitchIdToString(query.UnitId) + " " + query.Revision);
                SwitchAndPSEventArgs hibernate = null;
                new SequenceVerifyHibernate(new GunV3Node(StringHelper.SwitchIdToString(query.UnitId), query.Revision), port, (s, e) => hibernate = e);
                Assert.True(hibernate.Passed, hibernate.Error);
            }
            Assert.Equal(new[] { "0Ah 3.2", "1Bh 3.3", "2Ch 1.7" }, found);
            Assert.True(query.TimeoutDetected, query.Error);
            Assert.Equal(62, current);
        }

        [Fact]
        public void ReplyWithBadCrcFailsTheSequence()
        {
            new SequenceStart(port, 60, 125, (s, e) => { });
            panel.CorruptReplies = 1;
            QueryEventArgs query = null;
            new SequenceQuery(null, port, false, 0, (s, e) => query = e);
            Assert.False(query.Passed);
            Assert.Contains(Command.PerfToHostCrcErrorText, query.Error);
        }

        [Fact]
        public void SilentPanelTimesOut()
        {
            using (new PtyLink(link + "1"))
            {
                var silent = new PerfComPort(link + "1") { IsMessageBoxSilent = true, IsRetryEnabled = false, ReadRetries = 20 };
                SequenceGenericEventArgs e;
                new SequenceGeneric(silent, CommandId.QueryPerfRevision, out e);
                silent.ForcedClose();
                Assert.False(e.Passed);
                Assert.Equal(Strings.TimeoutNoResponse, e.Error);
                Assert.Null(e.ReplyPacket);
            }
        }
    }
}
