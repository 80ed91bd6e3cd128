// The surface firing panel stand-in as a program (not a part of the product); see Panel.cs.
//   mono PanelStandIn.exe LINK [CONFIG-FILE | "CONFIG LINE"]...
// e.g. mono PanelStandIn.exe /dev/ttyUSB90 "switch 0A 0 3.2 25 12 1" "switch 0B 0 3.2 25 12 1"
// It serves until it is stopped (Ctrl+C or kill), then removes its link.
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Unix;
using Mono.Unix.Native;

namespace StandIns
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: PanelStandIn.exe LINK [CONFIG-FILE | \"CONFIG LINE\"]...");
                return 2;
            }
            var lines = new List<string>();
            for (int i = 1; i < args.Length; i++)
                lines.AddRange(File.Exists(args[i]) ? File.ReadAllLines(args[i]) : new[] { args[i] });
            using (Panel panel = Panel.Load(lines))
            {
                panel.Start(args[0]);
                Console.WriteLine("Panel stand-in on {0} with {1} switches", args[0], panel.Switches.Count);
                UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
            }
            return 0;
        }
    }
}
