/*
 * Checks IntelHexFile's two readings of a file, the raw records and the padded image with its CRC,
 * and checks the CRC routine on its own.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using IntelHex;
using Xunit;

namespace GunControl.Tests.Firmware
{
    public class HexParsingTests
    {
        [Fact]
        public void IntelHexFileGivesTheRecordsAndTheCrcOfTheImage()
        {
            // "123456789" is the usual CRC check string, and 0x31C3 pins the variant used.
            Assert.Equal(0x31C3, Crc16Calculator.ComputeCrc16(Encoding.ASCII.GetBytes("123456789")));
            string path = Hex.WriteFile(Hex.Record(4, 0, 0x1D, 0x00), Hex.Record(0, 0x100, 1, 2, 3, 4, 5), Hex.Record(0, 0x108, 9), Hex.Record(1, 0));
            IntelHexFile hex = new IntelHexFile();

            Assert.True(hex.Open(path));
            Assert.Equal(4, hex.ReadRecords(10, out List<byte> records));
            // Skipping the type 4 record's 7 bytes leaves the second record whole: count 5,
            // address 01 00, type 0, the data, then checksum EB (5+1+1+2+3+4+5 = 21, and 256-21 =
            // 235).
            Assert.Equal(new byte[] { 5, 1, 0, 0, 1, 2, 3, 4, 5, 0xEB }, records.Skip(7).Take(10));
            hex.Close();

            Assert.True(hex.Open(path));
            Assert.True(hex.ReadImage(out uint start, out uint length, out uint crc));
            hex.Close();
            Assert.Equal(0x9D000100u, start);
            // The data ends at 0x9D000109; the image runs to the next multiple of 4.
            Assert.Equal(12u, length);
            // The gap from 0x105 to 0x107 and the tail after the 9 are filled with 0xFF before the
            // CRC is taken.
            Assert.Equal(Crc16Calculator.ComputeCrc16(new byte[] { 1, 2, 3, 4, 5, 0xFF, 0xFF, 0xFF, 9, 0xFF, 0xFF, 0xFF }), crc);
            File.Delete(path);
        }

        [Fact]
        public void IntelHexFileRefusesTheImageOfATruncatedRecord()
        {
            // The record claims 0x10 data bytes but carries only three.
            string path = Hex.WriteFile(Hex.Record(4, 0, 0x1D, 0x00), ":10010000010203F9", Hex.Record(1, 0));
            IntelHexFile hex = new IntelHexFile();
            Assert.True(hex.Open(path));
            // Open still succeeds; only building the image notices the short record.
            Assert.False(hex.ReadImage(out uint start, out uint length, out uint crc));
            hex.Close();
            File.Delete(path);
        }
    }
}
