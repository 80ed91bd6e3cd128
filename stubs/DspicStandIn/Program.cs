// Command line of the dsPIC30F bootloader stand-in (see DspicStandIn.cs):
//   mono DspicStandIn.exe /dev/ttyUSB91
// The port link is made there (making links in /dev needs root); Ctrl+C or kill ends it.
using System;
using Mono.Unix;
using Mono.Unix.Native;

namespace StandIns
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono DspicStandIn.exe <serial port link, e.g. /dev/ttyUSB91>");
                return 2;
            }
            using (DspicStandIn panel = new DspicStandIn(args[0]) { Log = s => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + s) })
            {
                Console.WriteLine("dsPIC30F bootloader at " + args[0]);
                UnixSignal[] stop = { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };
                while (UnixSignal.WaitAny(stop, 500) == 500)
                {
                }
            }
            return 0;
        }
    }
}
