using System;
using System.Threading;
using StandIns;
using Talvevex.BootloaderPIC16;
using Xunit;

namespace GunControl.Tests.Firmware
{
    public class DspicUpdateTests
    {
        /// <summary>
        /// A random suffix gives each test instance a port name of its own.
        /// </summary>
        private readonly string port = "/dev/ttyUSB8" + new Random().Next(100000, 999999);

        [Fact]
        public void UpdateLeavesThePanelHoldingTheHexFileBehindItsBootloader()
        {
            // The file's own reset goto, a blank line, two instructions at PC 0x200, an EEPROM
            // word and the first configuration word.
            string hexFile = Hex.WriteFile(Hex.Record(4, 0, 0, 0), Hex.Record(0, 0, 0x00, 0x02, 0x04, 0, 0, 0, 0, 0), "",
                Hex.Record(0, 0x400, 0x11, 0x22, 0x33, 0, 0x44, 0x55, 0x66, 0), Hex.Record(4, 0, 0x00, 0xFF), Hex.Record(0, 0x8000, 0x34, 0x12, 0, 0),
                Hex.Record(4, 0, 0x01, 0xF0), Hex.Record(0, 0, 0xA7, 0xC3, 0, 0), Hex.Record(1, 0));
            using (DspicStandIn panel = new DspicStandIn(port))
            {
                Assert.Equal("", Update(hexFile));
                // The file's own word at 0 is 0x040200 (bytes 00 02 04, low byte first), but the
                // panel keeps 0x040C00 there.
                Assert.Equal(0x040C00, panel.ProgramMemory[0]);
                Assert.Equal(0x332211, panel.ProgramMemory[0x200]);
                Assert.Equal(0x665544, panel.ProgramMemory[0x202]);
                // The extended address 0x00FF turns record address 0x8000 into byte address
                // 0xFF8000, and half of that is the EEPROM index 0x7FC000.
                Assert.Equal(0x1234, panel.Eeprom[0x7FC000]);
                Assert.Equal(0xC3A7, panel.Config[0]);
                Assert.Equal(1, panel.Resets);
            }
        }

        [Fact]
        public void UpdateFailsWhenThePortDoesNotAnswer()
        {
            using (new PtyLink(port))
                Assert.Equal(Strings.SerialIODidNotReceiveExpectedBytes, Update(Hex.WriteFile(Hex.Record(0, 0x400, 1, 2, 3, 0), Hex.Record(1, 0))));
        }

        /// <summary>Runs the update as the firmware forms do; returns the final message.</summary>
        private string Update(string hexFile)
        {
            ProgressEventArgs last = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // Send must return true to start. Only the IsDone event is kept, and it releases the
            // wait.
            Assert.True(new Dspic30fProgrammer().Send(port, hexFile, (s, e) => { if (e.IsDone) { last = e; done.Set(); } }));
            Assert.True(done.WaitOne(30000));
            System.IO.File.Delete(hexFile);
            return last.Message;
        }
    }
}
