/*
 * Runs the Pulsar meter classes against meters on socat links and on TCP ports, and checks their
 * frame checking and status text with no line. On joins a meter object to a port and can record
 * every frame sent. Each serial test uses its own link number, so the links do not clash. Values
 * are checked by writing and reading back, and sent frames by byte offset: address 0 to 3,
 * function 4, frame length 5, data from 6.
 */
using System;
using System.Collections.Generic;
using DeviceWork;
using PulsarWork;
using SerialTepl;
using Xunit;

namespace Tests
{
    public class PulsarWorkTests
    {
        // A meter object on a serial line, joined as the program joins it.
        static T On<T>(IConnectorSerial port, List<byte[]> sent = null) where T : DeviceBase, new()
        {
            var pul = new T();
            // Each frame sent is added in order, so the last entry is the latest request.
            if (sent != null) pul.InfoSendBytes = b => sent.Add(b);
            pul.ComPort = port;
            // The port is given the meter's FindE. The FindE test below shows it answers 1 for a
            // partial reply, 0 for a whole valid one and 2 for a bad one.
            port.FindE = pul.FindE;
            return pul;
        }

        static SeriallPort Port(int com)
        {
            // Two tries per request, on a line of 9600 baud, 8 data bits and no parity, with the
            // stop bits given as the string 1.
            var port = new SeriallPort { AfteTime = 300, MaxRepeat = 2 };
            Assert.True(port.Connect(new RS232Info(com, 9600, "1", EParity.None, 8)));
            return port;
        }

        [Fact]
        public void ProbeGivesTheAddressAndTheType()
        {
            using (Socat.Meters(21, "00001234:99"))
            {
                var port = Port(21);
                var pul = On<Pulsar>(port);
                var adr = pul.GetCurrPar("", "I", "", "", "");
                Assert.Equal(192, adr.Qualit);
                Assert.Equal("00001234", (string)adr.Value);
                Assert.Equal(99, (int)pul.GetCurrPar("00001234", "T", "", "", "").Value);
                port.Close();
            }
        }

        [Fact]
        public void TypeOneMeterKeepsWhatIsWritten()
        {
            using (Socat.Meters(22, "00000005:99"))
            {
                var port = Port(22);
                var sent = new List<byte[]>();
                var pul = On<PulsarM>(port, sent);
                Assert.Equal(0.0, pul.GetCurrPar("00000005", "K3", "", "", "").Value);
                // The text 12,5 is read back as the double 12.5, while the untouched K4 stays 0.
                Assert.Equal(192, pul.NewCurrPar("00000005", "K3", "", "", "", "12,5").Qualit);
                Assert.Equal(12.5, pul.GetCurrPar("00000005", "K3", "", "", "").Value);
                Assert.Equal(0.0, pul.GetCurrPar("00000005", "K4", "", "", "").Value);

                var when = DateTime.Now.AddDays(-3);
                // The clock is set three days back. The read allows two seconds before that and
                // five after, for the time the frames take.
                Assert.Equal(192, pul.NewCurrPar("00000005", "D", "", "", "", when.ToString()).Qualit);
                Assert.InRange((DateTime)pul.GetCurrPar("00000005", "D", "", "", "").Value, when.AddSeconds(-2), when.AddSeconds(5));

                Assert.Equal(192, pul.NewCurrPar("00000005", "LN", "", "", "", "7").Qualit);
                Assert.Equal(7.0, pul.GetCurrPar("00000005", "LN", "", "", "").Value);
                // the protocol version L is parameter 5, the pause between sends P parameter 4
                Assert.Equal(192, pul.NewCurrPar("00000005", "L", "", "", "", "2").Qualit);
                // Bytes 6 and 7 of the latest frame carry the parameter number, low byte first.
                Assert.Equal(new byte[] { 5, 0 }, new ArraySegment<byte>(sent[sent.Count - 1], 6, 2));
                pul.GetCurrPar("00000005", "P", "", "", "");
                Assert.Equal(new byte[] { 4, 0 }, new ArraySegment<byte>(sent[sent.Count - 1], 6, 2));
                // S answers a raw block of 16 bytes, not a number.
                Assert.Equal(16, ((byte[])pul.GetCurrPar("00000005", "S", "", "", "").Value).Length);

                Assert.Equal(192, pul.NewCurrPar("00000005", "KAdd2", "", "", "", "41").Qualit);
                Assert.Equal(41.0, pul.GetCurrPar("00000005", "KAdd2", "", "", "").Value);
                port.Close();
            }
        }

        [Fact]
        public void Pulsar256SendsTheChannelNumberAsCheckBytes()
        {
            using (Socat.Meters(23, "00000112:112"))
            {
                var port = Port(23);
                var sent = new List<byte[]>();
                var pul = On<Pulsar256_M>(port, sent);
                Assert.Equal(192, pul.NewCurrPar("00000112", "K5", "", "", "", "3").Qualit);
                // This model sends the channel as four bytes from offset 6, low byte first, so
                // channel 5 becomes 5, 0, 0, 0.
                Assert.Equal(new byte[] { 5, 0, 0, 0 }, new ArraySegment<byte>(sent[0], 6, 4));
                Assert.Equal(3.0, pul.GetCurrPar("00000112", "K5", "", "", "").Value);
                port.Close();
            }
        }

        [Fact]
        public void TypeTwoMeterKeepsNamedValues()
        {
            using (Socat.Meters(24, "00000002:2"))
            {
                var port = Port(24);
                var pul = On<Pulsar>(port);
                Assert.Equal(192, pul.NewCurrPar("00000002", "K7", "", "", "", "150").Qualit);
                Assert.Equal(150.0, pul.GetCurrPar("00000002", "K7", "", "", "").Value);
                port.Close();
            }
        }

        [Fact]
        public void NoAnswerGivesTwelveAndAnErrorReplyFour()
        {
            using (Socat.Meters(25, "00000005:99"))
            {
                var port = Port(25);
                var pul = On<PulsarM>(port);
                // With no meter at 6 the read gives 12, and the meter at 5 answering Mod13 with an
                // error gives 4.
                Assert.Equal(12, pul.GetCurrPar("00000006", "K1", "", "", "").Qualit);
                Assert.Equal(4, pul.GetCurrPar("00000005", "Mod13", "", "", "").Qualit);
                port.Close();
            }
        }

        /// <summary>
        /// Turns each byte into the char with the same code, the string form that FindE takes.
        /// </summary>
        static string Str(params byte[] bs) => new string(Array.ConvertAll(bs, b => (char)b));

        [Fact]
        public void FindEAcceptsOnlyAWholeReplyWithItsCrcIdAndAddress()
        {
            var pul = new Pulsar();
            // The capture port keeps the request without sending it. This lets the request's id at
            // bytes 6 and 7 be copied into a reply.
            var port = new Capture();
            pul.ComPort = port;
            pul.GetCurrPar("00000005", "T", "", "", "");
            string req = Str(port.Sent);
            // the same frame from the meter, F 0x33, with DATA 99 1
            byte[] reply = { 0, 0, 0, 5, 0x33, 12, 99, 1, port.Sent[6], port.Sent[7], 0, 0 };
            // CRC-16 as in Modbus: start at 0xFFFF, reflected polynomial 0xA001, computed over the
            // first ten bytes and stored low byte first at bytes 10 and 11.
            ushort crc = 0xFFFF;
            for (int i = 0; i < 10; i++)
            {
                crc ^= reply[i];
                for (int j = 0; j < 8; j++) crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            reply[10] = (byte)crc; reply[11] = (byte)(crc >> 8);
            // The first 8 bytes alone give 1 and the whole frame gives 0. A bit flipped in the CRC
            // or in the id gives 2.
            Assert.Equal(1, pul.FindE(req, Str(reply).Substring(0, 8)));
            Assert.Equal(0, pul.FindE(req, Str(reply)));
            var badCrc = (byte[])reply.Clone(); badCrc[10] ^= 1;
            Assert.Equal(2, pul.FindE(req, Str(badCrc)));
            var otherId = (byte[])reply.Clone(); otherId[8] ^= 1;
            Assert.Equal(2, pul.FindE(req, Str(otherId)));
        }

        class Capture : SerialPortBase
        {
            public byte[] Sent;
            /// <summary>
            /// Returns null, so the meter gets no reply; only the frame is kept.
            /// </summary>
            public override byte[] SendArray(byte[] OutBytes) { Sent = OutBytes; return null; }
        }

        [Fact]
        public void StatusShowsTheModuleDateOrNotDetermined()
        {
            var st = new StatRM(new Pulsar());
            // The six bytes from offset 16 are year within the century, month, day, hour, minute
            // and second, and byte 12 is the battery percent. A month of 13 at byte 17 is no date,
            // so the text starts with не опред.
            new byte[] { 24, 3, 5, 10, 20, 30 }.CopyTo(st.ByteStruct, 16);
            st.ByteStruct[8] = 0x34;
            st.ByteStruct[12] = 80;
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 30) + " ф=750/1000 бат.=80%", st.GetStrStatus());
            st.ByteStruct[17] = 13;
            Assert.StartsWith("не опред.", st.GetStrStatus());
        }

        [Fact]
        public void ModemDialsReadsAChannelAndHangsUp()
        {
            using (Socat.Meters(26, "--modem 00000005:99"))
            {
                // The first request dials, so GSMConnect is true after the write, and
                // DisconnectGSM hangs up.
                var gsm = new SerialGSM { AfteTime = 1000, MaxRepeat = 2 };
                Assert.True(gsm.Connect(new GSMInfo(26, 9600, "1", false, "89001234567")));
                var pul = On<PulsarM>(gsm);
                Assert.Equal(192, pul.NewCurrPar("00000005", "K2", "", "", "", "8").Qualit);
                Assert.True(gsm.GSMConnect);
                Assert.Equal(8.0, pul.GetCurrPar("00000005", "K2", "", "", "").Value);
                Assert.True(gsm.DisconnectGSM());
                Assert.False(gsm.GSMConnect);
                gsm.Close();
            }
        }

        [Fact]
        public void MoxaConnectsConfiguresAndCarriesAReading()
        {
            int data = Socat.FreePort(), command = Socat.FreePort();
            using (Socat.MetersOnTcp(data, "00000005:99"))
            using (Socat.MetersOnTcp(command, "--moxa"))
            {
                // Connect opens both ports, and SetConfig then applies the line settings in info
                // before any reading.
                var moxa = new SerialTCPClientMoxa { AfteTime = 1000, BefoTime = 20 };
                var info = new TCPInfoMoxa(9600, "1", EParity.None, 8, "127.0.0.1", data, command, false);
                Assert.True(moxa.Connect(info));
                Assert.True(moxa.SetConfig(info));
                var pul = On<PulsarM>(moxa);
                Assert.Equal(192, pul.NewCurrPar("00000005", "K1", "", "", "", "2").Qualit);
                Assert.Equal(2.0, pul.GetCurrPar("00000005", "K1", "", "", "").Value);
                moxa.Close();
            }
        }
    }
}
