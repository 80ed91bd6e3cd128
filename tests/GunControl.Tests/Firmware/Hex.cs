/*
 * Builds Intel HEX record lines and writes them to a temporary file for the firmware tests.
 */
using System;
using System.IO;
using System.Linq;

namespace GunControl.Tests.Firmware
{
    /// <summary>Writes Intel HEX records and files for the firmware tests.</summary>
    internal static class Hex
    {
        public static string Record(int type, int address, params byte[] data)
        {
            // Byte count, 16-bit address high byte first, type, then data; address bits above 16
            // need a type 4 record.
            byte[] bytes = new byte[] { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type }.Concat(data).ToArray();
            // The checksum is the two's complement of the sum, so a record's bytes add to 0 mod
            // 256. For example, Record(1, 0) sums to 1 and gets FF, giving ":00000001FF".
            byte checksum = (byte)-bytes.Sum(b => b);
            return ":" + BitConverter.ToString(bytes.Concat(new[] { checksum }).ToArray()).Replace("-", "");
        }

        public static string WriteFile(params string[] lines)
        {
            // Each file gets a new GUID, and callers delete it.
            string path = Path.Combine(Path.GetTempPath(), "fw-test-" + Guid.NewGuid().ToString("N") + ".hex");
            File.WriteAllLines(path, lines);
            return path;
        }
    }
}
