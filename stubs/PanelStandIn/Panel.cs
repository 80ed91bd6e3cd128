// Surface firing panel stand-in (not a part of the product). It plays the panel and the string
// of downhole switches behind it on a pseudo-terminal linked where the program looks for the
// panel's serial port (e.g. /dev/ttyUSB90). Every 7-byte frame [id, flags1, flags2, d3, d4, d5,
// crc] is checked with the protocol's own CRC (CommandCrc) and answered from the request and
// the state below:
//  - protocol A (id < 0x80): the wireline supply (on/off, voltage, current limit; the current is
//    the idle line current plus a draw per powered switch, with its peak), the OR, K1, K2, bias
//    and SPS control relays, the revision, and the shooting V/I capture (0x63 streams 0x5D
//    frames; a switch whose firing is enabled fires on the shot, draws the detonator current and
//    answers no more);
//  - protocol B (id >= 0x80): relayed to the one switch that answers, the top powered switch not
//    in hibernation. Power on wakes the top switch, "W/L ON - Hibernate" passes power to the next
//    one, and when no switch answers (the end of the string) the reply has TimeoutNoResponse set.
// The state nibble codes (1 run, 2 hibernate, 3 armed, 4 fire enabled) are the stand-in's own;
// the program only sends them back. Config lines (a file or arguments):
//   revision 17.1                  the panel's revision
//   current 2 20                   idle line mA, mA per powered switch
//   shot 200 50                    shooting supply V and detonator ohms, for a capture
//   switch 0A 0 3.2 25 12.0 1      id (hex), type, revision, temperature C, voltage V, detonator
// Switch type: 0 gun, plug or release ballistic; 1 safety sub; 2 electronic release tool (the
// value QueryToolType answers; the real codes are not known). The detonator value is what
// QueryDetoStatus answers: ohms on V3 switches, bit 0 set for a connected one on V2.
// The panel's dsPIC30F bootloader (stubs/DspicStandIn) answers on the same port: Serve hands it
// the bytes whose first one is below 0x50, as its commands (0x02-0x08, 38400 baud) never clash
// with these ids. After its reset the panel runs the new firmware, whose revision (in tenths) is
// the low byte of its first EEPROM word, when it has one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Talvevex.Communication;

namespace StandIns
{
    public sealed class Panel : IDisposable
    {
        public sealed class Switch
        {
            public byte Id;
            public int Type;
            public double Revision, Temperature, Voltage;
            public short Deto;
            public int State;
            /// <summary>The firing window (s) of the last enable-fire command the switch took.</summary>
            public int FireWindow;
            public bool Fired;
        }

        private const int Off = 0, Run = 1, Hibernate = 2, Armed = 3, Fire = 4;
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public readonly List<Switch> Switches = new List<Switch>();
        public byte Revision = 171;
        public int IdleCurrent = 2, SwitchCurrent = 20, ShootingVolts = 200, DetoOhms = 50;
        /// <summary>Line noise: this many next replies reach the host with a wrong CRC.</summary>
        public int CorruptReplies;
        /// <summary>Line noise: this many stray bytes reach the host ahead of the next reply.</summary>
        public int StrayBytes;
        public readonly DspicStandIn Bootloader = new DspicStandIn();

        private readonly object sync = new object();
        private PtyLink pty;
        private Thread server, capture;
        private volatile bool running, capturing;
        private bool psOn, orClosed, k1Perf, k2Perf, biasManual, sps1, sps2;
        private int volts, limit, peak, shotVolts, shotMilliamps, captureSeconds, capturePeriod;

        public static Panel Load(IEnumerable<string> lines)
        {
            var panel = new Panel();
            foreach (string line in lines)
            {
                string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0 || w[0].StartsWith("#"))
                    continue;
                Func<int, double> n = i => double.Parse(w[i], Invariant);
                switch (w[0])
                {
                    case "revision": panel.Revision = (byte)Math.Round(n(1) * 10); break;
                    case "current": panel.IdleCurrent = (int)n(1); panel.SwitchCurrent = (int)n(2); break;
                    case "shot": panel.ShootingVolts = (int)n(1); panel.DetoOhms = (int)n(2); break;
                    case "switch":
                        panel.Switches.Add(new Switch { Id = byte.Parse(w[1], NumberStyles.HexNumber), Type = (int)n(2), Revision = n(3), Temperature = n(4), Voltage = n(5), Deto = (short)n(6) });
                        break;
                    default: throw new FormatException("Unknown config line: " + line);
                }
            }
            return panel;
        }

        public void Start(string linkPath)
        {
            pty = new PtyLink(linkPath);
            running = true;
            server = new Thread(Serve) { IsBackground = true };
            server.Start();
        }

        public void Dispose()
        {
            running = capturing = false;
            server?.Join();
            capture?.Join();
            pty?.Dispose();
        }

        private void Serve()
        {
            var pending = new List<byte>();
            byte[] buffer = new byte[256];
            while (running)
            {
                int n = pty.Read(buffer, 100);
                if (n == 0)
                {
                    pending.Clear(); // a part frame left after a pause is dropped
                    continue;
                }
                for (int i = 0; i < n; i++)
                    pending.Add(buffer[i]);
                byte[] boot;
                while (pending.Count > 0 && pending[0] < 0x50 && (boot = Bootloader.TakeCommand(pending)) != null)
                {
                    pty.Write(boot);
                    if (boot.Length == 0 && Bootloader.Eeprom.TryGetValue(0x7FC000, out int word))
                        Revision = (byte)word;
                }
                while (pending.Count >= 7 && pending[0] >= 0x50)
                {
                    byte[] frame = pending.GetRange(0, 7).ToArray();
                    pending.RemoveRange(0, 7);
                    StopCapture();
                    Send(Answer(frame));
                    if (captureSeconds > 0)
                        StartCapture();
                }
            }
        }

        private void Send(byte[] reply)
        {
            lock (sync)
            {
                CommandCrc.MakeCrc(reply);
                if (StrayBytes > 0)
                {
                    pty.Write(new byte[StrayBytes]);
                    StrayBytes = 0;
                }
                if (CorruptReplies > 0)
                {
                    CorruptReplies--;
                    reply[6] ^= 0x5A;
                }
                pty.Write(reply);
            }
        }

        /// <summary>The reply to one frame, without its CRC.</summary>
        public byte[] Answer(byte[] frame)
        {
            lock (sync)
            {
                byte[] reply = (byte[])frame.Clone();
                if (!CommandCrc.IsCrcValid(frame))
                    return Reply(reply, 0x80, 0, 0, 0); // HostToPerfCrcError
                return frame[0] >= 0x80 ? AnswerB(reply) : AnswerA(reply);
            }
        }

        private byte[] AnswerA(byte[] r)
        {
            int data = (r[4] & 0x0F) << 8 | r[5];
            switch (r[0])
            {
                case 0x50: limit = data; break;
                case 0x51: data = Current(); break;
                case 0x52: data = peak; break;
                case 0x53: data = limit; break;
                case 0x54: volts = data; break;
                case 0x55: psOn = false; PowerSwitches(); break;
                case 0x56: psOn = true; volts = data; peak = 0; PowerSwitches(); break;
                case 0x57: data = psOn ? volts : 0; break;
                case 0x58: case 0x59: biasManual = r[0] == 0x59; break;
                case 0x5A: data = 0; break;
                case 0x5B: data = Revision; break;
                case 0x5C: break;
                case 0x5E: case 0x5F: orClosed = r[0] == 0x5E; break;
                case 0x60: case 0x61: k1Perf = r[0] == 0x61; break;
                case 0x62: return ReplyA(r, shotVolts, shotMilliamps);
                case 0x63: // the stream starts once this echo is sent
                    captureSeconds = r[4];
                    capturePeriod = Math.Max((int)r[5], 1);
                    return Reply(r, 0, r[3], r[4], r[5]);
                case 0x64: return Reply(r, 0, r[3], r[4], r[5]);
                case 0x65: psOn = orClosed = k1Perf = k2Perf = biasManual = sps1 = sps2 = false; PowerSwitches(); break;
                case 0x66: case 0x67: k2Perf = r[0] == 0x67; break;
                case 0x68: case 0x69: sps1 = r[0] == 0x68; break;
                case 0x6A: case 0x6B: sps2 = r[0] == 0x6A; break;
                default: return ReplyA(r, data, 0, 0x40); // InvalidCommandHostToPerf
            }
            return ReplyA(r, data);
        }

        private byte[] AnswerB(byte[] r)
        {
            int index = Active();
            if (index < 0)
                return Reply(r, 0x10, 0, 0, 0); // TimeoutNoResponse: no switch answers
            Switch s = Switches[index];
            int query = -1;
            switch (r[0])
            {
                case 0x81:
                    s.State = Hibernate;
                    if (index + 1 < Switches.Count && !Switches[index + 1].Fired)
                        Switches[index + 1].State = Run;
                    break;
                case 0x82: s.State = Armed; break;
                case 0x88: case 0x89: case 0x97:
                    if (s.State != Armed && s.State != Fire)
                        return Reply(r, 0, 0x20, 0x60 | s.State, s.Id); // CmdCannotExecuteFromPresentState
                    s.State = Fire;
                    s.FireWindow = r[0] == 0x88 ? 12 : r[0] == 0x89 ? 30 : 120;
                    break;
                case 0x8A: query = (int)Math.Round(s.Revision * 10) * 2; break;
                case 0x8B:
                    double ratio = 1 + 0.003908 * s.Temperature;
                    query = (int)Math.Round(4096 * ratio / (1 + ratio));
                    break;
                case 0x8D: // guns read (V - 0.536) / 0.06998698 halved, the others V / 0.12329
                    query = s.Type == 0 ? 2 * (int)Math.Round((s.Voltage - 0.536) / 0.06998698) : (int)Math.Round(s.Voltage / 0.12329);
                    break;
                case 0x95: query = 2 * s.Type; break;
                case 0x96: query = 2 * s.Deto; break;
            }
            if (query >= 0)
                return Reply(r, 0, query >> 4, (query & 0x0F) << 4 | s.State, s.Id);
            // Status: W/L switch on in hibernation, detonator armed and fire enabled as armed,
            // run mode unless hibernating, 30 mA uplink.
            int status = s.State == Hibernate ? 0x04 : s.State == Armed ? 0x01 : s.State == Fire ? 0x03 : 0;
            return Reply(r, 0, status, (s.State == Hibernate ? 0 : 0x40) | 0x20 | s.State, s.Id);
        }

        /// <summary>The switch that answers: the first not hibernating, if it has power.</summary>
        private int Active()
        {
            if (!psOn || !orClosed)
                return -1;
            for (int i = 0; i < Switches.Count; i++)
                if (Switches[i].State != Hibernate)
                    return Switches[i].State == Off || Switches[i].Fired ? -1 : i;
            return -1;
        }

        private void PowerSwitches()
        {
            foreach (Switch s in Switches)
                s.State = Off;
            if (psOn && Switches.Count > 0 && !Switches[0].Fired)
                Switches[0].State = Run;
        }

        private int Current()
        {
            int current = 0;
            if (psOn)
            {
                current = IdleCurrent;
                foreach (Switch s in Switches)
                    if (s.State != Off && !s.Fired)
                        current += SwitchCurrent;
            }
            peak = Math.Max(peak, current);
            return current;
        }

        /// <summary>
        /// Streams 0x5D frames (V in data, mA in the second reading) every period for the given
        /// seconds. With the OR open and K1 in perf mode, a switch whose firing is enabled fires
        /// 300 ms in: the detonator draws V / ohms for 50 ms, then the switch is gone.
        /// </summary>
        private void StartCapture()
        {
            int seconds = captureSeconds, periodMs = capturePeriod;
            captureSeconds = 0;
            Switch armed = Switches.Find(s => s.State == Fire && !s.Fired);
            if (orClosed || !k1Perf)
                armed = null;
            capturing = true;
            capture = new Thread(() =>
            {
                for (int t = 0; capturing && t < seconds * 1000; t += periodMs)
                {
                    Thread.Sleep(periodMs);
                    lock (sync)
                    {
                        if (!capturing)
                            break;
                        bool shot = armed != null && t >= 300;
                        if (shot && t >= 350)
                            armed.Fired = true;
                        shotVolts = shot ? ShootingVolts : 0;
                        shotMilliamps = shot && !armed.Fired ? ShootingVolts * 1000 / DetoOhms : 0;
                        Send(ReplyA(new byte[] { 0x5D, 0, 0, 0, 0, 0, 0 }, shotVolts, shotMilliamps));
                    }
                }
                lock (sync)
                    shotVolts = shotMilliamps = 0;
            }) { IsBackground = true };
            capture.Start();
        }

        private void StopCapture()
        {
            capturing = false;
            capture?.Join();
            capture = null;
        }

        /// <summary>A protocol A reply: the data (12 bits, d4 low nibble and d5) and a second
        /// reading (12 bits, d3 and d4 high nibble).</summary>
        private byte[] ReplyA(byte[] r, int data, int second = 0, int flags1 = 0)
        {
            return Reply(r, flags1, second >> 4, (second & 0x0F) << 4 | (data >> 8 & 0x0F), data);
        }

        /// <summary>Sets the panel's flags (plus flags1) and the data bytes d3, d4, d5.</summary>
        private byte[] Reply(byte[] r, int flags1, int d3, int d4, int d5)
        {
            int current = Current();
            r[1] = (byte)(flags1 | (limit > 0 && current > limit ? 0x20 : 0) | (orClosed ? 0x04 : 0) | (k1Perf ? 0x02 : 0) | (psOn ? 0x01 : 0));
            r[2] = (byte)((biasManual ? 0x80 : 0) | (k2Perf ? 0x40 : 0) | (shotVolts > 0 ? 0x20 : 0) | (sps2 ? 0x02 : 0) | (sps1 ? 0x01 : 0));
            r[3] = (byte)d3;
            r[4] = (byte)d4;
            r[5] = (byte)d5;
            return r;
        }
    }
}
