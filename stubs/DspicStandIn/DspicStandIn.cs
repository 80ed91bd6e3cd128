// Stand-in for the firing panel's dsPIC30F serial bootloader (not a part of the product), the
// other end of Dspic30fProgrammer (Talvevex.BootloaderPIC16) at 38400 baud on a pseudo-terminal linked where the program
// looks for a serial port. It answers the read of row 0 with its own reset goto, acknowledges
// (0x01) each program row, EEPROM row and configuration word, keeps what it was sent, and counts
// the resets (0x08, no answer). An unknown command byte is answered 0x00, which makes the host
// send again. Program memory holds 24-bit instructions by PC address; what was never written
// reads 0xFFFFFF.
using System;
using System.Collections.Generic;
using System.Threading;

namespace StandIns
{
    public sealed class DspicStandIn : IDisposable
    {
        public readonly Dictionary<int, int> ProgramMemory = new Dictionary<int, int> { { 0, 0x040C00 }, { 2, 0x000000 } };
        public readonly Dictionary<int, int> Eeprom = new Dictionary<int, int>();
        public readonly int[] Config = { 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF };
        public int Resets;
        public Action<string> Log = s => { };

        readonly PtyLink link;
        readonly Thread worker;
        readonly List<byte> pending = new List<byte>();
        volatile bool running = true;
        int configWord = 7;

        /// <summary>The bootloader side of a panel stand-in, which hands it its bytes (see TakeCommand).</summary>
        public DspicStandIn()
        {
        }

        public DspicStandIn(string portLink)
        {
            link = new PtyLink(portLink);
            worker = new Thread(Run) { IsBackground = true };
            worker.Start();
        }

        void Run()
        {
            byte[] buffer = new byte[256];
            while (running)
            {
                int n = link.Read(buffer, 50);
                for (int i = 0; i < n; i++)
                    pending.Add(buffer[i]);
                byte[] reply;
                while ((reply = TakeCommand(pending)) != null)
                    link.Write(reply);
            }
        }

        /// <summary>Carries out the command at the head of the bytes received, taking it out of them; null until it has all come.</summary>
        public byte[] TakeCommand(List<byte> pending)
        {
            if (pending.Count == 0)
                return null;
            int need = configWord < 7 ? 3 : pending[0] == 0x02 || pending[0] == 0x07 ? 4 : pending[0] == 0x03 ? 4 + 96 : pending[0] == 0x05 ? 4 + 32 : 1;
            if (pending.Count < need)
                return null;
            byte[] c = pending.GetRange(0, need).ToArray();
            pending.RemoveRange(0, need);
            int address = c.Length >= 4 ? c[1] | c[2] << 8 | c[3] << 16 : 0;
            if (configWord < 7)
                return StoreConfig(c[0], c[1], c[2]);
            switch (c[0])
            {
                case 0x02:
                    byte[] row = new byte[96];
                    for (int i = 0; i < 32; i++)
                    {
                        int word;
                        if (!ProgramMemory.TryGetValue(address + 2 * i, out word)) word = 0xFFFFFF;
                        row[3 * i] = (byte)(word >> 16);
                        row[3 * i + 1] = (byte)(word >> 8);
                        row[3 * i + 2] = (byte)word;
                    }
                    return row;
                case 0x03:
                    for (int i = 0; i < 32; i++)
                        ProgramMemory[address + 2 * i] = c[4 + 3 * i] | c[5 + 3 * i] << 8 | c[6 + 3 * i] << 16;
                    Log(string.Format("Program row 0x{0:X6} written", address));
                    return new byte[] { 0x01 };
                case 0x05:
                    for (int i = 0; i < 16; i++)
                        Eeprom[address + 2 * i] = c[4 + 2 * i] | c[5 + 2 * i] << 8;
                    Log(string.Format("EEPROM row 0x{0:X6} written", address));
                    return new byte[] { 0x01 };
                case 0x07:
                    configWord = 0;
                    return StoreConfig(c[1], c[2], c[3]);
                case 0x08:
                    Resets++;
                    Log("Reset: the new firmware runs");
                    return new byte[0];
            }
            return new byte[] { 0x00 };
        }

        /// <summary>Configuration words come as [empty, low byte, high byte], word 0 after 0x07 and six more after it.</summary>
        byte[] StoreConfig(byte empty, byte low, byte high)
        {
            if (empty == 0)
                Config[configWord] = low | high << 8;
            configWord = configWord == 6 ? 7 : configWord + 1;
            return new byte[] { 0x01 };
        }

        public void Dispose()
        {
            running = false;
            worker?.Join();
            link?.Dispose();
        }
    }
}
