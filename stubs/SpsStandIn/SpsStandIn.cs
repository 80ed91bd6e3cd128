// Stand-in for the shooting power supply (SPS) board (not a part of the product). It publishes
// itself through the HID stand-in (stubs/HidNative) as vendor 0x26CC and plays one of two sides:
// - the application (product 2): sends a data report every 100 ms from its state (knobs, polarity,
//   fire relay, and while the relay is on a simple shot curve of volts and amps), laid out as
//   SPSPanelData.cs (Talvevex.CFSoftware) says, and acts on SPSDevice's commands (fire relay, audio, calibrate);
// - the PIC32 bootloader (product 1): takes PIC32.cs's frames (SOH, DLE escapes, CRC-16, EOT),
//   answers each command with one report, keeps what is programmed in its flash, and after the
//   CRC read restarts its application side as a power cycle would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using IntelHex;

namespace StandIns
{
    public sealed class SpsStandIn : IDisposable
    {
        public static readonly string[] ArmNames = { "Safe", "Armed", "Run", "Calibrate", "Cancel" };
        public static readonly string[] DrumNames = { "Off", "Low", "High", "Fire", "Standby", "Autofire" };
        public const int VendorId = 0x26CC, ApplicationProductId = 2, BootloaderProductId = 1;
        public const uint FlashStart = 0x9D000000;
        const int ReportLength = Properties.HidNative.ReportByteLength;
        const byte Soh = 0x01, Eot = 0x04, Dle = 0x10;

        public int Arm, Drum;
        /// <summary>Corrupt: the last byte programmed is inverted before the CRC read.</summary>
        public bool IsPositive = true, FireRelay, Audio, Corrupt, InBootloader;
        /// <summary>The board takes no report after it answers the erase, as one being unplugged: the host's writes wait until Dispose.</summary>
        public bool HangAfterErase;
        public double Volts = 300, Amps = 0.8;
        public int Major = 1, Minor = 21, Calibrations;
        public readonly byte[] Flash = new byte[512 * 1024];
        /// <summary>Time from the CRC read to the restart of the application side.</summary>
        public int PowerCycleMs = 2000;
        public Action<string> Log = s => { };

        readonly Thread worker;
        readonly List<byte> received = new List<byte>(), frame = new List<byte>();
        volatile bool running = true;
        bool escaped, corruptNext;
        int slave = -1;
        DateTime relayOn, restartAt = DateTime.MaxValue;

        public SpsStandIn()
        {
            for (int i = 0; i < Flash.Length; i++) Flash[i] = 0xFF;
            worker = new Thread(Run) { IsBackground = true };
            worker.Start();
        }

        /// <summary>Applies one setting: arm, drum, polarity (+ or -), volts, amps, firmware (major.minor), mode (application or bootloader), corrupt (1 or 0).</summary>
        public void Set(string key, string value)
        {
            lock (this)
            {
                switch (key)
                {
                    case "arm": Arm = IndexOf(ArmNames, value); break;
                    case "drum": Drum = IndexOf(DrumNames, value); break;
                    case "polarity": IsPositive = value != "-"; break;
                    case "volts": Volts = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
                    case "amps": Amps = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
                    case "firmware": string[] v = value.Split('.'); Major = int.Parse(v[0]); Minor = int.Parse(v[1]); break;
                    case "mode": InBootloader = value == "bootloader"; break;
                    case "corrupt": Corrupt = value == "1"; break;
                    default: throw new ArgumentException("Unknown setting " + key);
                }
            }
        }

        static int IndexOf(string[] names, string name)
        {
            int i = Array.FindIndex(names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new ArgumentException(name + " is none of " + string.Join(", ", names));
            return i;
        }

        void Run()
        {
            PtyLink link = null;
            bool linkIsBootloader = false;
            byte[] buffer = new byte[ReportLength];
            DateTime nextReport = DateTime.UtcNow;
            while (running)
            {
                lock (this)
                {
                    if (InBootloader && DateTime.UtcNow >= restartAt)
                    {
                        InBootloader = false;
                        Log("Power cycled: application side restarted");
                    }
                    if (link == null || linkIsBootloader != InBootloader)
                    {
                        if (link != null) { link.Dispose(); close(slave); }
                        linkIsBootloader = InBootloader;
                        FireRelay = false; // the board restarts
                        restartAt = DateTime.MaxValue;
                        received.Clear();
                        string name = string.Format("{0:x4}_{1:x4}", VendorId, InBootloader ? BootloaderProductId : ApplicationProductId);
                        link = new PtyLink(Path.Combine(Properties.HidNative.DeviceFolder, name));
                        slave = open(link.SlavePath, 0x902 /* O_RDWR | O_NOCTTY | O_NONBLOCK */);
                        Log((InBootloader ? "Bootloader" : "Application") + " side at " + link.LinkPath);
                    }
                    if (!InBootloader && DateTime.UtcNow >= nextReport)
                    {
                        // Only the newest report waits for the host, as a HID device's would.
                        tcflush(slave, 0 /* TCIFLUSH */);
                        link.Write(DataReport());
                        nextReport = DateTime.UtcNow.AddMilliseconds(100);
                    }
                }
                int n = link.Read(buffer, 10);
                lock (this)
                {
                    for (int i = 0; i < n; i++)
                        received.Add(buffer[i]);
                    while (received.Count >= ReportLength)
                    {
                        byte[] report = received.GetRange(0, ReportLength).ToArray();
                        received.RemoveRange(0, ReportLength);
                        if (InBootloader)
                            TakeBootloaderBytes(report, link);
                        else
                            TakeCommand(report);
                    }
                }
            }
            if (link != null) { link.Dispose(); close(slave); }
        }

        byte[] DataReport()
        {
            // The shot curve: volts rise to the set value in half a second; the current follows
            // them and stops after two seconds, when the shot is over.
            double t = (DateTime.UtcNow - relayOn).TotalSeconds;
            double volts = FireRelay ? Volts * Math.Min(1, t / 0.5) : 0;
            double amps = FireRelay && t < 2 ? Amps * Math.Min(1, t / 0.5) : 0;
            int milliAmps = (int)Math.Round((IsPositive ? amps : -amps) * 1000);
            int tenthVolts = (int)Math.Round(volts * 10);
            return new byte[]
            {
                0, (byte)Arm, (byte)Drum, (byte)((FireRelay ? 1 : 0) | (IsPositive ? 2 : 0)),
                (byte)tenthVolts, (byte)(tenthVolts >> 8), (byte)milliAmps, (byte)(milliAmps >> 8), (byte)Major, (byte)Minor,
            }.Pad();
        }

        void TakeCommand(byte[] report)
        {
            bool on = report[2] != 0;
            switch (report[1])
            {
                case 1:
                    if (on && !FireRelay) relayOn = DateTime.UtcNow;
                    FireRelay = on;
                    Log("Fire relay " + (on ? "on" : "off"));
                    break;
                case 2:
                    Audio = on;
                    Log("Audio while shooting " + (on ? "on" : "off"));
                    break;
                case 3:
                    Calibrations++;
                    Log("Calibrated");
                    break;
            }
        }

        void TakeBootloaderBytes(byte[] report, PtyLink link)
        {
            for (int i = 1; i < report.Length; i++)
            {
                byte b = report[i];
                if (escaped) { frame.Add(b); escaped = false; }
                else if (b == Dle) escaped = true;
                else if (b == Soh) frame.Clear();
                else if (b != Eot) frame.Add(b);
                else if (frame.Count >= 3 && Crc16Calculator.ComputeCrc16(frame.GetRange(0, frame.Count - 2).ToArray()) == (frame[frame.Count - 2] | frame[frame.Count - 1] << 8))
                {
                    byte[] reply = Execute(frame.GetRange(0, frame.Count - 2).ToArray());
                    frame.Clear();
                    if (reply != null)
                        link.Write(Frame(reply));
                }
            }
        }

        /// <summary>Carries out one bootloader command; null when the device gives no answer.</summary>
        byte[] Execute(byte[] command)
        {
            switch (command[0])
            {
                case 1:
                    return new byte[] { 1, (byte)Major, (byte)Minor };
                case 2:
                    for (int i = 0; i < Flash.Length; i++) Flash[i] = 0xFF;
                    corruptNext = Corrupt;
                    lastWritten = -1;
                    if (HangAfterErase)
                        tcflow(slave, 0 /* TCOOFF */);
                    Log("Flash erased");
                    return new byte[] { 2 };
                case 3:
                    return ProgramFlash(command) ? new byte[] { 3 } : null;
                case 4:
                    uint start = BitConverter.ToUInt32(command, 1), length = BitConverter.ToUInt32(command, 5);
                    if (corruptNext && lastWritten >= 0)
                        Flash[lastWritten] ^= 0xFF;
                    corruptNext = false;
                    List<byte> image = new List<byte>();
                    for (uint a = start - FlashStart; a < start - FlashStart + length; a++)
                        image.Add(a < Flash.Length ? Flash[a] : (byte)0xFF);
                    ushort crc = Crc16Calculator.ComputeCrc16(image.ToArray());
                    Log(string.Format("CRC 0x{0:X4} over 0x{1:X8}, {2} bytes; power cycle in {3} ms", crc, start, length, PowerCycleMs));
                    restartAt = DateTime.UtcNow.AddMilliseconds(PowerCycleMs);
                    return new byte[] { 4, (byte)crc, (byte)(crc >> 8) };
                case 5:
                    restartAt = DateTime.UtcNow;
                    return null;
            }
            return null;
        }

        uint extended, segment;
        long lastWritten = -1;

        /// <summary>Writes the binary hex records of a PROGRAM_FLASH command; false at a record whose checksum is wrong.</summary>
        bool ProgramFlash(byte[] command)
        {
            for (int r = 1; r < command.Length; r += command[r] + 5)
            {
                int count = command[r];
                byte sum = 0;
                for (int i = 0; i < count + 5 && r + i < command.Length; i++) sum += command[r + i];
                if (sum != 0 || r + count + 5 > command.Length)
                {
                    Log("Bad record checksum: no answer");
                    return false;
                }
                int type = command[r + 3];
                if (type == 4) { extended = (uint)(command[r + 4] << 24 | command[r + 5] << 16); segment = 0; }
                else if (type == 2) { segment = (uint)(command[r + 4] << 12 | command[r + 5] << 4); extended = 0; }
                else if (type != 0) extended = segment = 0;
                else
                {
                    uint address = ((uint)(command[r + 1] << 8 | command[r + 2]) + extended + segment | 0x80000000) - FlashStart;
                    for (int i = 0; i < count; i++, address++)
                    {
                        if (address >= Flash.Length) continue;
                        Flash[address] = command[r + 4 + i];
                        lastWritten = address;
                    }
                }
            }
            return true;
        }

        static byte[] Frame(byte[] body)
        {
            ushort crc = Crc16Calculator.ComputeCrc16(body);
            List<byte> bytes = new List<byte> { 0, Soh };
            foreach (byte b in new List<byte>(body) { (byte)crc, (byte)(crc >> 8) })
            {
                if (b == Soh || b == Eot || b == Dle) bytes.Add(Dle);
                bytes.Add(b);
            }
            bytes.Add(Eot);
            return bytes.ToArray().Pad();
        }

        public void Dispose()
        {
            running = false;
            worker.Join();
        }

        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern int tcflush(int fd, int queue);
        [DllImport("libc")] static extern int tcflow(int fd, int action);
    }

    static class ReportExtensions
    {
        /// <summary>Pads a report with zeros to the whole report length.</summary>
        public static byte[] Pad(this byte[] bytes)
        {
            byte[] report = new byte[Properties.HidNative.ReportByteLength];
            Array.Copy(bytes, report, Math.Min(bytes.Length, report.Length));
            return report;
        }
    }
}
