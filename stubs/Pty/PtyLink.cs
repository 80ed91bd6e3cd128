// Pseudo-terminal for the device stand-ins (not a part of the product): opens a pty in raw mode
// and links its slave side where the program looks for a device (a serial port such as
// /dev/ttyUSB90, or an entry of the HID stand-in's device folder); the stand-in reads and writes
// the master side.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace StandIns
{
    public sealed class PtyLink : IDisposable
    {
        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int ptsname_r(int fd, byte[] buf, IntPtr len);
        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)] private static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern int poll(short[] fds, uint nfds, int timeout);

        private const int O_RDWR = 2, O_NOCTTY = 0x100;
        private int master = -1, slave = -1;

        public string LinkPath { get; private set; }
        public string SlavePath { get; private set; }

        public PtyLink(string linkPath)
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("Cannot open a pseudo-terminal");
            byte[] name = new byte[128];
            ptsname_r(master, name, (IntPtr)name.Length);
            SlavePath = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
            // The slave stays open here, so the master never sees a hang-up between two clients.
            slave = open(SlavePath, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            LinkPath = linkPath;
            Directory.CreateDirectory(Path.GetDirectoryName(linkPath));
            unlink(linkPath);
            if (symlink(SlavePath, linkPath) != 0)
                throw new IOException("Cannot link " + linkPath);
        }

        [DllImport("libc", SetLastError = true)] private static extern int symlink(string target, string link);
        [DllImport("libc", SetLastError = true)] private static extern int unlink(string path);

        /// <summary>Waits up to timeoutMs for bytes and reads what came; 0 when none did.</summary>
        public int Read(byte[] buffer, int timeoutMs)
        {
            short[] pfd = { (short)master, 0, 1 /* POLLIN */, 0 };
            if (master < 0 || poll(pfd, 1, timeoutMs) <= 0)
                return 0;
            long n = (long)read(master, buffer, (IntPtr)buffer.Length);
            return n > 0 ? (int)n : 0;
        }

        public void Write(byte[] data)
        {
            if (master >= 0)
                write(master, data, (IntPtr)data.Length);
        }

        public void Dispose()
        {
            if (LinkPath != null)
                unlink(LinkPath);
            if (slave >= 0) close(slave);
            if (master >= 0) close(master);
            slave = master = -1;
        }
    }
}
