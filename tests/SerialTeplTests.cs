/*
 * Tests the serial, TCP and mind clients against real transports: a socat pty bridged to a TCP
 * peer, a loopback TCP listener, and a loopback UDP socket. FindFourBytes is the FindE callback
 * every client gets. Answer plays the far device on a background thread, reading one request per
 * listed reply and recording each read's size. Tests compare SendArray's result with the accepted
 * reply and count reads to see how often a request was sent.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SerialTepl;
using Xunit;

namespace Tests
{
    public class SerialTeplTests
    {
        static readonly byte[] Request = { 1, 2, 3 };

        // A reply is whole at 4 bytes; it is good when it starts with 0xAA.
        static int FindFourBytes(string sbIn, string sbOut)
        {
            if (sbOut.Length < 4) return 1;
            // Bytes arrive as chars, so 0xAA is compared as char 0xAA; a reply such as
            // {0x55,0,0,0} gives 2.
            return sbOut[0] == (char)0xAA ? 0 : 2;
        }

        // Answers each request that arrives with the next of the given replies (null: none).
        static List<int> Answer(TcpClient peer, params byte[][] replies)
        {
            // Filled by the thread after Answer returns, so callers read it while it may still
            // grow.
            var sizes = new List<int>();
            var t = new Thread(() =>
            {
                var s = peer.GetStream();
                var buf = new byte[256];
                foreach (var reply in replies)
                {
                    int n = s.Read(buf, 0, buf.Length);
                    lock (sizes) sizes.Add(n);
                    if (reply != null) s.Write(reply, 0, reply.Length);
                }
            }) { IsBackground = true };
            t.Start();
            return sizes;
        }

        static SeriallPort Open(int com)
        {
            // MaxRepeat 3 matches the three silent requests the second test expects before
            // SendArray gives null.
            var port = new SeriallPort { FindE = FindFourBytes, AfteTime = 500, MaxRepeat = 3 };
            // The com number must match the Com<n> link that Socat.PtyToTcp created in the working
            // directory.
            Assert.True(port.Connect(new RS232Info(com, 9600, "1", EParity.None, 8)));
            return port;
        }

        [Fact]
        public void SerialPortSendArrayGivesTheReplyThatFindEAccepts()
        {
            TcpClient peer;
            using (Socat.PtyToTcp(31, out peer))
            {
                var port = Open(31);
                Answer(peer, new byte[] { 0xAA, 9, 8, 7 });
                Assert.Equal(new byte[] { 0xAA, 9, 8, 7 }, port.SendArray(Request));
                port.Close();
            }
        }

        [Fact]
        public void SerialPortSendsAgainWhenFindEFinishesWithTwoAndGivesNullWithoutAReply()
        {
            TcpClient peer;
            using (Socat.PtyToTcp(32, out peer))
            {
                var port = Open(32);
                // The 0x55 reply makes FindFourBytes return 2, so the port sends again and accepts
                // the 0xAA reply: two reads.
                var got = Answer(peer, new byte[] { 0x55, 0, 0, 0 }, new byte[] { 0xAA, 1, 1, 1 });
                Assert.Equal(new byte[] { 0xAA, 1, 1, 1 }, port.SendArray(Request));
                Assert.Equal(2, got.Count);

                // Three reads with no answers, one per try allowed by MaxRepeat.
                got = Answer(peer, null, null, null);
                Assert.Null(port.SendArray(Request));
                Socat.WaitFor(() => got.Count == 3);
                Assert.Equal(3, got.Count);
                port.Close();
            }
        }

        [Fact]
        public void TcpClientConnectsAndExchanges()
        {
            // Port 0 lets the system pick a free port, read back on the next line.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int portNumber = ((IPEndPoint)listener.LocalEndpoint).Port;
            var client = new SerialTCPClient { FindE = FindFourBytes, AfteTime = 1000, BefoTime = 10 };
            Assert.True(client.Connect(new TCPInfo("127.0.0.1", portNumber, false)));
            // Connect already completed against the listener's backlog, so accepting afterwards
            // does not block.
            var peer = listener.AcceptTcpClient();
            Answer(peer, new byte[] { 0xAA, 4, 5, 6 });
            Assert.Equal(new byte[] { 0xAA, 4, 5, 6 }, client.SendArray(Request));
            client.Close();
            listener.Stop();
        }

        // A converter that takes the speed frames but never answers BEGIN_TRANSIT; its settings
        // port is on this machine, not on the broadcast address.
        [Fact]
        public void MindClientConnectFailsWhenTheTransitGetsNoAnswer()
        {
            var settings = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1460));
            var frames = 0;
            new Thread(() =>
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                // Each datagram is counted and answered with 50 zero bytes; a SocketException ends
                // the loop and the thread.
                try { while (true) { settings.Receive(ref from); frames++; settings.Send(new byte[50], 50, from); } }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var mind = new SerialTCPMindClient();
            // GetField finds the private field by name; if it is renamed, GetField returns null
            // and SetValue throws.
            typeof(SerialTCPMindClient).GetField("broadcastIP", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(mind, IPAddress.Loopback);

            Assert.False(mind.Connect(new MindInfo((IPEndPoint)listener.LocalEndpoint)));
            Assert.False(mind.Connected);
            Assert.Equal(1, frames);
            settings.Close();
            listener.Stop();
        }
    }
}
