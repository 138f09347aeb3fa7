// Stand-in for SerialStreamReader.SerialStream, outside code that cannot be had here: only the
// members SeriallPort calls. It opens the named device file (the \\.\ prefix taken off, so
// \\.\Com1 is the file Com1 in the working directory: a socat pseudo-terminal link, or a link to
// a real port), sets the line with stty, and reads with poll so that ReadByte waits no longer
// than the timeouts say.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace SerialStreamReader
{
    public class SerialStream
    {
        public enum Parity : byte { NO = 0, ODD = 1, EVEN = 2, MARK = 3, SPACE = 4 }
        public enum StopBits : byte { ONE = 0, ONEHALF = 1, TWO = 2 }
        public enum FlowControl { NONE }

        public struct DCB
        {
            public uint BaudRate;
            public byte ByteSize;
            public byte Parity;
            public byte StopBits;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd { public int fd; public short events; public short revents; }

        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern int read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int poll(ref PollFd fds, uint nfds, int timeout);
        [DllImport("libc", SetLastError = true)] static extern int ioctl(int fd, uint request, ref int arg);

        const int O_NOCTTY = 0x100;
        const uint TIOCMBIS = 0x5416, TIOCMBIC = 0x5417;
        const int TIOCM_DTR = 0x002, TIOCM_RTS = 0x004;

        readonly string path;
        int fd;
        int readMultiplier, readConstant;
        DCB settings;

        public SerialStream(string name, FileAccess access)
        {
            path = name.StartsWith(@"\\.\") ? name.Substring(4) : name;
            int flags = access == FileAccess.Read ? 0 : access == FileAccess.Write ? 1 : 2;
            fd = open(path, flags | O_NOCTTY);
            if (fd < 0)
                throw new IOException("cannot open " + path + ": errno " + Marshal.GetLastWin32Error());
        }

        /// <summary>Times in ms, as in the COMMTIMEOUTS of a serial port; a read of one byte waits
        /// multiplier + constant.</summary>
        public void SetTimeouts(int readInterval, int readMultiplier, int readConstant, int writeMultiplier, int writeConstant)
        {
            this.readMultiplier = readMultiplier;
            this.readConstant = readConstant;
        }

        public bool SetPortSettings(uint baudRate, FlowControl flowControl, Parity parity, byte dataBits, StopBits stopBits)
        {
            settings = new DCB { BaudRate = baudRate, ByteSize = dataBits, Parity = (byte)parity, StopBits = (byte)stopBits };
            string par = parity == Parity.NO ? "-parenb" : "parenb " + (parity == Parity.ODD || parity == Parity.MARK ? "parodd" : "-parodd")
                + (parity == Parity.MARK || parity == Parity.SPACE ? " cmspar" : " -cmspar");
            string args = "-F " + path + " " + baudRate + " cs" + dataBits + " " + par
                + (stopBits == StopBits.ONE ? " -cstopb" : " cstopb") + " -crtscts -ixon -ixoff raw -echo";
            try
            {
                using (Process p = Process.Start(new ProcessStartInfo("stty", args) { UseShellExecute = false, RedirectStandardError = true }))
                {
                    p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    return p.ExitCode == 0;
                }
            }
            catch (Exception)
            {
                return false;   // no stty: the device keeps its line settings
            }
        }

        public bool GetPortSettings(ref DCB dcb)
        {
            dcb = settings;
            return true;
        }

        /// <summary>The next byte, or -1 when none came within the read timeout.</summary>
        public int ReadByte()
        {
            if (fd < 0) throw new InvalidOperationException("port closed");
            PollFd p = new PollFd { fd = fd, events = 1 };
            if (poll(ref p, 1, readMultiplier + readConstant) <= 0 || (p.revents & 1) == 0)
                return -1;
            byte[] b = new byte[1];
            if (read(fd, b, (IntPtr)1) != 1)
                throw new InvalidOperationException("read failed: errno " + Marshal.GetLastWin32Error());
            return b[0];
        }

        public void Write(byte[] buffer)
        {
            if (fd < 0) throw new InvalidOperationException("port closed");
            for (int done = 0; done < buffer.Length; )
            {
                byte[] rest = new byte[buffer.Length - done];
                Array.Copy(buffer, done, rest, 0, rest.Length);
                int n = write(fd, rest, (IntPtr)rest.Length);
                if (n <= 0) throw new IOException("write failed: errno " + Marshal.GetLastWin32Error());
                done += n;
            }
        }

        public void Close()
        {
            if (fd >= 0) close(fd);
            fd = -1;
        }

        public bool Dtr { set { SetLine(TIOCM_DTR, value); } }
        public bool Rts { set { SetLine(TIOCM_RTS, value); } }

        // A pseudo-terminal has no modem lines: there the request fails and is let be.
        void SetLine(int line, bool on)
        {
            ioctl(fd, on ? TIOCMBIS : TIOCMBIC, ref line);
        }
    }
}
