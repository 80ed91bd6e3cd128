using System;
using System.IO;

namespace GunControl.Tests.Firmware
{
    /// <summary>
    /// A HID stand-in folder of one test's own. The folder is read from the environment, so the
    /// tests that open HID devices (the program's windows open the SPS) run one at a time, in the
    /// App collection.
    /// </summary>
    public class HidDeviceFolder : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "hid-test-" + Guid.NewGuid().ToString("N"));

        public HidDeviceFolder()
        {
            Environment.SetEnvironmentVariable("HID_DEVICE_DIR", Folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HID_DEVICE_DIR", null);
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }
    }
}
