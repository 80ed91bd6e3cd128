using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using StandIns;
using Talvevex.BootloaderPIC32;
using Talvevex.CFSoftware;
using Talvevex.GenericHIDUSB;
using Xunit;

namespace GunControl.Tests.Firmware
{
    [Collection("App")]
    public class HidDeviceTests : HidDeviceFolder
    {
        [Fact]
        public void OpenFailsWhenNoDeviceHasTheIds()
        {
            // Only product 2 is present, while the device searches for product 1.
            using (new PtyLink(Path.Combine(Folder, "26cc_0002")))
            {
                HIDUSBDevice hid = new HIDUSBDevice(0x26CC, 1);
                Assert.False(hid.Open());
                Assert.False(hid.IsOpen);
            }
        }

        [Fact]
        public void OpenFailsWhenTheDeviceRefusesReadingAndWriting()
        {
            string path = Path.Combine(Folder, "26cc_0001");
            HIDUSBDevice hid = new HIDUSBDevice(0x26CC, 1);
            using (new PtyLink(path))
                Assert.True(hid.Open());
            // Found by its ids, but a read-only file: the reopen for reading and writing fails.
            symlink("/sys/devices/system/cpu/online", path);
            Assert.False(hid.Open());
            Assert.False(hid.IsOpen);
            // With the open failed, writes are refused as well.
            Assert.False(hid.WriteRawBytes(new byte[] { 1 }));
        }

        [Fact]
        public void TheSpsIsPolledWhileTheFirmwareUpdatersDeviceExists()
        {
            using (new SpsStandIn())
            {
                int received = 0;
                SPSDevice sps = new SPSDevice((s, e) => received++);
                sps.Initialize();
                // The SPS update's programmer makes a HID device of its own after the SPS's.
                new PIC32(null);
                Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(Folder, "26cc_0002")), 2000));
                Assert.True(sps.Connect());
                Assert.True(SpinWait.SpinUntil(() => received > 0, 2000));
                sps.Shutdown();
            }
        }

        [Fact]
        public void ReadsAgainAfterAReadTimedOut()
        {
            using (PtyLink device = new PtyLink(Path.Combine(Folder, "26cc_0001")))
            {
                HIDUSBDevice hid = new HIDUSBDevice(0x26CC, 1);
                int received = 0;
                hid.DataReceived += (s, e) => received++;
                Assert.True(hid.Open());
                hid.ReadData();
                // Sleeping past ReadTimeoutMillisec lets the pending read time out, which leaves
                // the device closed.
                Thread.Sleep(hid.ReadTimeoutMillisec + 500);
                Assert.False(hid.IsOpen);
                Assert.True(hid.Open());
                // Here the read left from before the timeout takes the first report.
                for (int i = 0; i < 2; i++)
                {
                    // Each round queues a read, then writes one 65-byte report from the device
                    // side and allows 300 ms for it to arrive.
                    hid.ReadData();
                    Thread.Sleep(100);
                    device.Write(new byte[65]);
                    Thread.Sleep(300);
                }
                hid.Close();
                Assert.NotEqual(0, received);
            }
        }

        /// <summary>
        /// Binds libc's symlink(target, linkpath), used to place the link at the device path.
        /// </summary>
        [DllImport("libc")] private static extern int symlink(string target, string link);
    }
}
