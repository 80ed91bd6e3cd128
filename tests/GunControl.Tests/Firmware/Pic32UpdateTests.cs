using System;
using System.IO;
using System.Linq;
using System.Threading;
using StandIns;
using Talvevex.BootloaderPIC32;
using Xunit;

namespace GunControl.Tests.Firmware
{
    [Collection("App")]
    public class Pic32UpdateTests : HidDeviceFolder
    {
        /// <summary>
        /// Data for 0x1D000100 and 0x1D001000 under Firmware's extended address 0x1D00.
        /// </summary>
        private static readonly byte[] Low = { 0x01, 0x04, 0x10, 0x22, 0x33, 0x44, 0x55, 0x66 };
        private static readonly byte[] High = { 0x77, 0x88, 0x99, 0xAA };

        // A blank line, and a boot flash record that the SPS does not program.
        private static readonly string[] Firmware = { Hex.Record(4, 0, 0x1D, 0x00), Hex.Record(0, 0x0100, Low), "",
            Hex.Record(0, 0x1000, High), Hex.Record(4, 0, 0x1F, 0xC0), Hex.Record(0, 0, 0x12, 0x34), Hex.Record(1, 0) };

        [Fact]
        public void UpdateLeavesTheSpsHoldingExactlyTheHexFile()
        {
            using (SpsStandIn sps = Bootloader())
            {
                Assert.Equal("", Update(Hex.WriteFile(Firmware)));
                // Every byte the file does not name must still read 0xFF, so the whole-array
                // comparison also fails on any stray write.
                byte[] expected = Enumerable.Repeat((byte)0xFF, sps.Flash.Length).ToArray();
                Low.CopyTo(expected, 0x100);
                High.CopyTo(expected, 0x1000);
                Assert.True(expected.SequenceEqual(sps.Flash));
            }
        }

        [Fact]
        public void UpdateFailsWhenTheSpsRefusesABadRecord()
        {
            using (SpsStandIn sps = Bootloader())
            {
                string record = Hex.Record(0, 0x0100, Low);
                // Replacing the last two characters breaks the checksum; the correct one here is
                // 8E.
                string badChecksum = record.Substring(0, record.Length - 2) + "FF";
                Assert.StartsWith(Strings.Error + ": PROGRAM_FLASH", Update(Hex.WriteFile(Hex.Record(4, 0, 0x1D, 0x00), badChecksum, Hex.Record(1, 0))));
            }
        }

        [Fact]
        public void UpdateFailsWhenTheSpsStopsAnswering()
        {
            // No answer at all: the update gives up after the device's read timeout.
            using (new PtyLink(Path.Combine(Folder, "26cc_0001")))
                Assert.StartsWith(Strings.Error + ": READ_BOOT_INFO", Update(Hex.WriteFile(Firmware)));

            // Unplugged after the erase while a program packet of several reports goes out.
            byte[] data = Enumerable.Range(0, 16).Select(i => (byte)i).ToArray();
            using (SpsStandIn sps = Bootloader())
            {
                sps.HangAfterErase = true;
                sps.Log = s => { if (s == "Flash erased") new Thread(() => { Thread.Sleep(500); sps.Dispose(); }).Start(); };
                Assert.StartsWith(Strings.Error + ": PROGRAM_FLASH", Update(Hex.WriteFile(Hex.Record(4, 0, 0x1D, 0x00),
                    Hex.Record(0, 0, data), Hex.Record(0, 0x10, data), Hex.Record(0, 0x20, data), Hex.Record(0, 0x30, data), Hex.Record(1, 0))));
            }
        }

        private SpsStandIn Bootloader()
        {
            SpsStandIn sps = new SpsStandIn { InBootloader = true };
            Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(Folder, "26cc_0001")), 2000));
            return sps;
        }

        /// <summary>Runs PIC32.Send on a thread of its own, as SpsFirmwareUpdateForm does; returns the final message.</summary>
        private static string Update(string hexFile)
        {
            ProgressEventArgs last = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // Only the IsDone event is kept, and it releases the wait.
            PIC32 programmer = new PIC32((s, e) => { if (e.IsDone) { last = e; done.Set(); } });
            programmer.HexFileName = hexFile;
            // As a background thread, it cannot keep the test process alive if Send never returns.
            new Thread(programmer.Send) { IsBackground = true }.Start();
            Assert.True(done.WaitOne(20000));
            File.Delete(hexFile);
            return last.Message;
        }
    }
}
