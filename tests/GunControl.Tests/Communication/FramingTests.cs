/*
 * Checks the exact bytes of an outgoing command frame carrying a data value of 125. It also checks
 * that a fixed reply frame parses into revision "3.2" and switch state 1, and that CheckPacket
 * gives an empty string for that reply.
 */
using Talvevex.Communication;
using Xunit;

namespace GunControl.Tests.Communication
{
    public class FramingTests
    {
        [Fact]
        public void CommandFrameCarriesDataAndCrc()
        {
            var command = new CommandProtocolA(CommandId.SetWLCurrentLimit) { Data = 125 };
            Assert.Equal(new byte[] { 0x50, 0, 0, 0, 0, 0x7D, 0x7D }, command.GetRawPacketCopy());

            var reply = new CommandProtocolB(new byte[] { 0x8A, 0x05, 0x40, 0x04, 0x01, 0x0A, 0x65 });
            Assert.Equal("3.2", reply.Revision);
            Assert.Equal(1, reply.SwitchState);
            Assert.Equal("", reply.CheckPacket());
        }
    }
}
