using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using App.Codes;
using IntelHex;
using Talvevex.BootloaderPIC16;
using Xunit;

namespace GunControl.Tests.Firmware
{
    public class HexParsingTests
    {
        [Fact]
        public void IntelHexFileGivesTheRecordsAndTheCrcOfTheImage()
        {
            Assert.Equal(0x31C3, Crc16Calculator.ComputeCrc16(Encoding.ASCII.GetBytes("123456789")));
            string path = Hex.WriteFile(Hex.Record(4, 0, 0x1D, 0x00), Hex.Record(0, 0x100, 1, 2, 3, 4, 5), Hex.Record(0, 0x108, 9), Hex.Record(1, 0));
            IntelHexFile hex = new IntelHexFile();

            Assert.True(hex.Open(path));
            Assert.Equal(4, hex.ReadRecords(10, out List<byte> records));
            Assert.Equal(new byte[] { 5, 1, 0, 0, 1, 2, 3, 4, 5, 0xEB }, records.Skip(7).Take(10));
            hex.Close();

            Assert.True(hex.Open(path));
            Assert.True(hex.ReadImage(out uint start, out uint length, out uint crc));
            hex.Close();
            Assert.Equal(0x9D000100u, start);
            Assert.Equal(10u, length);
            Assert.Equal(Crc16Calculator.ComputeCrc16(new byte[] { 1, 2, 3, 4, 5, 0xFF, 0xFF, 0xFF, 9, 0xFF }), crc);
            File.Delete(path);
        }

        [Fact]
        public void IntelHexFileRefusesTheImageOfATruncatedRecord()
        {
            string path = Hex.WriteFile(Hex.Record(4, 0, 0x1D, 0x00), ":10010000010203F9", Hex.Record(1, 0));
            IntelHexFile hex = new IntelHexFile();
            Assert.True(hex.Open(path));
            Assert.False(hex.ReadImage(out uint start, out uint length, out uint crc));
            hex.Close();
            File.Delete(path);
        }

        [Fact]
        public void DspicHexFileWithABlankLineBecomesProgramAndConfigurationRows()
        {
            string path = Hex.WriteFile(Hex.Record(4, 0, 0, 0), Hex.Record(0, 0x400, 0x11, 0x22, 0x33, 0, 0x44, 0x55, 0x66, 0), "",
                Hex.Record(4, 0, 0x01, 0xF0), Hex.Record(0, 0, 0xA7, 0xC3, 0, 0), Hex.Record(1, 0));
            object[] blocks = HexToRows(path);
            File.Delete(path);

            byte[] row = Payload(blocks[8]);
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0, 0xFF, 0 }, row.Take(9));
            Assert.Equal(new byte[] { 0xA7, 0xC3, 0 }, Payload(blocks[1536 + 128]));
            Assert.Equal(1536 + 128 + 8 - 2, blocks.Count(b => Payload(b).All(x => x == 0)));
        }

        [Fact]
        public void DspicHexFileWithAnUnknownRecordTypeIsRefused()
        {
            string path = Hex.WriteFile(Hex.Record(0, 0, 1, 2, 3, 0), Hex.Record(2, 0, 0x10, 0x00), Hex.Record(1, 0));
            Exception e = Assert.Throws<TargetInvocationException>(() => HexToRows(path));
            File.Delete(path);
            Assert.Equal(Talvevex.BootloaderPIC16.Strings.UnknownHexRecordType, e.InnerException.Message);
        }

        /// <summary>Runs the programmer's own parse and pack steps, which Run does before sending.</summary>
        private static object[] HexToRows(string path)
        {
            Dspic30fProgrammer programmer = new Dspic30fProgrammer();
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(Dspic30fProgrammer).GetField("fileName", flags).SetValue(programmer, path);
            foreach (string step in new[] { "CreateBlocks", "ParseHexFile" })
                typeof(Dspic30fProgrammer).GetMethod(step, flags).Invoke(programmer, new object[] { Mode.First });
            typeof(Dspic30fProgrammer).GetMethod("PackBlocks", flags).Invoke(programmer, null);
            return (object[])typeof(Dspic30fProgrammer).GetField("blocks", flags).GetValue(programmer);
        }

        private static byte[] Payload(object block)
        {
            return (byte[])block.GetType().GetField("payload", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(block);
        }
    }
}
