using System;
using StandIns;
using Talvevex.Communication;
using Xunit;

namespace GunControl.Tests.Communication
{
    /// <summary>Part 005's sequences over the panel stand-in, on a port of their own.</summary>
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
