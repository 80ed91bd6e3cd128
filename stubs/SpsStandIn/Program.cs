// Command line of the SPS stand-in (see SpsStandIn.cs):
//   mono SpsStandIn.exe [settings file] [key=value ...]
// Settings come from the arguments and from the file, one key=value a line ('#' starts a comment);
// the file is read again whenever it changes, and a setting whose value changed there takes effect.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

namespace StandIns
{
    static class Program
    {
        static int Main(string[] args)
        {
            SpsStandIn sps = new SpsStandIn { Log = s => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + s) };
            string file = null;
            try
            {
                foreach (string arg in args)
                {
                    if (arg.Contains("=")) Apply(sps, arg);
                    else file = arg;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message + "\nusage: mono SpsStandIn.exe [settings file] [key=value ...]\n" +
                    "keys: arm=" + string.Join("|", SpsStandIn.ArmNames) + " drum=" + string.Join("|", SpsStandIn.DrumNames) +
                    " polarity=+|- volts=300 amps=0.8 firmware=1.21 mode=application|bootloader corrupt=0|1");
                return 2;
            }
            // Ends on Ctrl+C or kill, so that the device's link is removed.
            UnixSignal[] stop = { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };
            Dictionary<string, string> applied = new Dictionary<string, string>();
            DateTime read = DateTime.MinValue;
            do
            {
                if (file != null && File.Exists(file) && File.GetLastWriteTimeUtc(file) != read)
                {
                    read = File.GetLastWriteTimeUtc(file);
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string setting = line.Split('#')[0].Trim();
                        string key = setting.Split('=')[0].Trim();
                        string old;
                        if (setting.Length == 0 || applied.TryGetValue(key, out old) && old == setting)
                            continue;
                        applied[key] = setting;
                        try { Apply(sps, setting); }
                        catch (Exception e) { Console.Error.WriteLine(file + ": " + e.Message); }
                    }
                }
            } while (UnixSignal.WaitAny(stop, 500) == 500);
            sps.Dispose();
            return 0;
        }

        static void Apply(SpsStandIn sps, string setting)
        {
            string[] pair = setting.Split('=');
            sps.Set(pair[0].Trim().ToLowerInvariant(), pair[1].Trim());
            Console.WriteLine("Set " + setting);
        }
    }
}
