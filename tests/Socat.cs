using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// socat between a pseudo-terminal link Com&lt;n&gt; in the working directory and whatever
    /// socat address the test gives for the other end.
    /// </summary>
    public sealed class Socat : IDisposable
    {
        readonly Process process;

        public Socat(params string[] addresses)
        {
            process = Process.Start(new ProcessStartInfo("socat", "'" + string.Join("' '", addresses) + "'") { UseShellExecute = false });
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static void WaitFor(Func<bool> ready)
        {
            for (int i = 0; i < 100 && !ready(); i++) Thread.Sleep(50);
        }

        /// <summary>A pty link Com&lt;n&gt; whose other end is a TCP port the test connects to.</summary>
        public static Socat PtyToTcp(int com, out TcpClient peer)
        {
            int port = FreePort();
            File.Delete("Com" + com);
            var socat = new Socat("pty,raw,echo=0,link=Com" + com, "tcp-listen:" + port + ",bind=127.0.0.1,reuseaddr");
            WaitFor(() => File.Exists("Com" + com));
            peer = new TcpClient();
            for (int i = 0; ; i++)
                try { peer.Connect(IPAddress.Loopback, port); break; }
                catch (SocketException) when (i < 100) { Thread.Sleep(50); }
            return socat;
        }

        /// <summary>The meter stand-in on a pty link Com&lt;n&gt;, playing the meters given.</summary>
        public static Socat Meters(int com, string args)
        {
            File.Delete("Com" + com);
            var socat = new Socat("pty,raw,echo=0,link=Com" + com, "EXEC:\"mono MeterStandIn.exe " + args + "\"");
            WaitFor(() => File.Exists("Com" + com));
            return socat;
        }

        /// <summary>The meter stand-in behind a TCP port on 127.0.0.1.</summary>
        public static Socat MetersOnTcp(int port, string args)
        {
            var socat = new Socat("tcp-listen:" + port + ",bind=127.0.0.1,reuseaddr,fork", "EXEC:\"mono MeterStandIn.exe " + args + "\"");
            WaitFor(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } });
            return socat;
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
        }
    }
}
