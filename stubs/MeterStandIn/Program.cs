// Stand-in for the meters on one line, after ../shared/PROTOCOL.md: meters are devices and are not
// rebuilt. It reads requests on standard input and answers on standard output, so that socat puts
// it on a pseudo-terminal link or behind a TCP port:
//   MeterStandIn.exe 00000005:99 00000007:2      the meters ADDRESS:TYPE on the line
//   MeterStandIn.exe --moxa                      a Moxa converter's command port
//   MeterStandIn.exe --modem 00000005:99         a Hayes modem in front of the meters
// Values start at zero and change only through the writes received; each meter's clock is the
// machine's, shifted by the last time written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace MeterStandIn
{
    class Meter
    {
        public string Address;
        public int Type;
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        TimeSpan clockShift = TimeSpan.Zero;

        static readonly Dictionary<int, int> Channels = new Dictionary<int, int>
        {
            {1, 6}, {2, 10}, {5, 10}, {12, 10}, {14, 10}, {98, 1}, {100, 10}, {102, 2}, {103, 10}, {120, 24},
            {132, 1}, {145, 2}, {148, 10}, {153, 4}, {154, 2}, {166, 2}, {171, 24}, {172, 6}, {179, 32}, {180, 4}
        };
        int ChannelCount => Channels.TryGetValue(Type, out int n) ? n : 16;

        string Get(string name, string zero = "0") => values.TryGetValue(name, out string v) ? v : zero;
        double GetDouble(string name) => double.TryParse(Get(name), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
        void SetDouble(string name, byte[] d, int at) => values[name] = BitConverter.ToDouble(d, at).ToString("R", CultureInfo.InvariantCulture);

        // The channel a check field names: Pulsar256_M sends the number, the others a bit mask.
        string Channel(string letter, byte[] data)
        {
            uint v = BitConverter.ToUInt32(data, 0);
            int n = Type == 112 ? (int)v : Enumerable.Range(0, 32).FirstOrDefault(i => v == 1u << i) + 1;
            if (v == 0 || n < 1 || n > ChannelCount || (Type != 112 && v != 1u << (n - 1))) throw new ArgumentException();
            return letter + n;
        }

        static byte[] Join(byte[] a, byte[] b) => a.Concat(b).ToArray();

        /// <summary>The reply DATA for command F, or null: an error reply.</summary>
        public byte[] Serve(byte f, byte[] data)
        {
            string text = Encoding.ASCII.GetString(data);
            switch (f)
            {
                case 0x00: return new byte[0];
                case 0x33: return new byte[] { (byte)Type, 1 };
                case 0x67:
                case 9: return Enumerable.Repeat((byte)1, ChannelCount).ToArray();
                // 3 is ReadData of a name (type 2) or WriteCurrent (type 1), whose check bytes hold zeros
                case 0x03 when !data.Contains((byte)0): return Encoding.ASCII.GetBytes(Get(text));
                case 0x06:
                    int eq = text.IndexOf('=');
                    if (eq <= 0) return null;
                    values[text.Substring(0, eq)] = text.Substring(eq + 1);
                    return data;
                case 1:
                case 7:
                    if (data.Length != 4) return null;
                    return Join(data, BitConverter.GetBytes(GetDouble(Channel(f == 1 ? "K" : "V", data))));
                case 3:
                case 8:
                    if (data.Length != 12) return null;
                    SetDouble(Channel(f == 3 ? "K" : "V", data), data, 4);
                    return data.Take(4).ToArray();
                case 4:
                    DateTime t = DateTime.Now + clockShift;
                    return new byte[] { (byte)(t.Year - 2000), (byte)t.Month, (byte)t.Day, (byte)t.Hour, (byte)t.Minute, (byte)t.Second };
                case 5:
                    if (data.Length != 6) return null;
                    clockShift = new DateTime(2000 + data[0], data[1], data[2], data[3], data[4], data[5]) - DateTime.Now;
                    return data;
                case 10:
                case 11:
                case 18:
                case 19:
                    if (data.Length < 2 || BitConverter.ToUInt16(data, 0) == 0) return null;
                    string key = "#" + BitConverter.ToUInt16(data, 0);
                    byte[] number = data.Take(2).ToArray();
                    if (f == 10 && data.Length == 2) return Join(number, BitConverter.GetBytes(GetDouble(key)));
                    if (f == 11 && data.Length == 10) { SetDouble(key, data, 2); return number; }
                    if (f == 18 && data.Length == 2) return Join(number, Encoding.ASCII.GetBytes(Get("$" + key, "")));
                    if (f == 19) { values["$" + key] = Encoding.ASCII.GetString(data, 2, data.Length - 2); return data; }
                    return null;
                case 14: return new byte[] { byte.Parse(Get("RN")) };
                case 15:
                    if (data.Length != 1) return null;
                    values["RN"] = data[0].ToString();
                    return data;
                default: return null;
            }
        }
    }

    class Program
    {
        static readonly Stream Out = Console.OpenStandardOutput();
        static readonly List<Meter> Meters = new List<Meter>();
        static readonly List<byte> Line = new List<byte>();

        static void Send(byte[] bs) { Out.Write(bs, 0, bs.Length); Out.Flush(); }
        static void Send(string s) => Send(Encoding.ASCII.GetBytes(s));

        static ushort Crc(IList<byte> bs, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= bs[i];
                for (int j = 0; j < 8; j++) crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        static byte[] Bcd(string adr) => Enumerable.Range(0, 4).Select(i => Convert.ToByte(adr.Substring(2 * i, 2), 16)).ToArray();

        // Takes the whole frames from the line; a frame with a wrong CRC is dropped, as a meter does.
        static void Frames()
        {
            while (Line.Count >= 6)
            {
                int l = Line[5];
                if (l < 10) { Line.RemoveAt(0); continue; }
                if (Line.Count < l) return;
                byte[] frame = Line.Take(l).ToArray();
                Line.RemoveRange(0, l);
                ushort crc = Crc(frame, l - 2);
                if (frame[l - 2] != (byte)crc || frame[l - 1] != (byte)(crc >> 8)) continue;
                string adr = string.Concat(frame.Take(4).Select(b => b.ToString("X2")));
                byte[] data = frame.Skip(6).Take(l - 10).ToArray();
                foreach (Meter m in Meters.Where(m => adr == "00000000" || m.Address == adr))
                {
                    byte f = frame[4];
                    byte[] answer;
                    try { answer = m.Serve(f, data); }
                    catch (Exception) { answer = null; }
                    if (answer == null) { f = 0; answer = new byte[] { 1 }; }
                    byte[] reply = Bcd(m.Address).Concat(new byte[] { f, (byte)(answer.Length + 10) }).Concat(answer)
                        .Concat(new[] { frame[l - 4], frame[l - 3], (byte)0, (byte)0 }).ToArray();
                    crc = Crc(reply, reply.Length - 2);
                    reply[reply.Length - 2] = (byte)crc;
                    reply[reply.Length - 1] = (byte)(crc >> 8);
                    Send(reply);
                }
            }
        }

        // The command port of a Moxa converter: frames of command, length, data.
        static void Moxa()
        {
            while (Line.Count >= 2 && Line.Count >= 2 + Line[1])
            {
                byte cmd = Line[0];
                Line.RemoveRange(0, 2 + Line[1]);
                Send(cmd == 0x2C ? new byte[] { cmd, (byte)'O', (byte)'K', 0, 0, 0, 0, 0, 0 } : new byte[] { cmd, (byte)'O', (byte)'K' });
            }
        }

        static bool modemData, echo = true, verbose = true;

        static void Result(int code, string word) => Send(verbose ? "\r\n" + word + "\r\n" : code + "\r");

        // A Hayes modem: AT commands, then after a connect the meters' frames until +++.
        static void Modem()
        {
            // "+++" counts as an escape only when the buffered input is exactly those three
            // characters. There is no guard time of silence before and after it, which a Hayes
            // modem requires.
            if (Line.Count == 3 && Encoding.ASCII.GetString(Line.ToArray()) == "+++")
            {
                Line.Clear();
                modemData = false;
                Result(0, "OK");
                return;
            }
            if (modemData) { Frames(); return; }
            int cr;
            while ((cr = Line.IndexOf(13)) >= 0)
            {
                string cmd = Encoding.ASCII.GetString(Line.Take(cr).ToArray()).Trim().ToUpperInvariant();
                // The echo goes out a whole line at a time, only once its carriage return arrives.
                // A Hayes modem echoes each character as it is typed.
                if (echo) Send(Line.Take(cr + 1).ToArray());
                Line.RemoveRange(0, cr + 1);
                // ATD connects at once with no dialing, so there is never a BUSY or NO CARRIER
                // result. Any other line starting with AT gets OK, whereas a Hayes modem answers
                // ERROR to a command it does not know.
                if (cmd == "ATZ") echo = verbose = true;
                else if (cmd == "ATE0" || cmd == "ATE1") echo = cmd == "ATE1";
                else if (cmd == "ATV0" || cmd == "ATV1") verbose = cmd == "ATV1";
                else if (cmd.StartsWith("ATD")) { modemData = true; Line.Clear(); Result(1, "CONNECT"); return; }
                else if (!cmd.StartsWith("AT")) { Result(4, "ERROR"); continue; }
                Result(0, "OK");
            }
        }

        static void Main(string[] args)
        {
            Action serve = Frames;
            foreach (string a in args)
            {
                if (a == "--moxa") serve = Moxa;
                else if (a == "--modem") serve = Modem;
                else
                {
                    string[] p = a.Split(':');
                    Meters.Add(new Meter { Address = p[0].PadLeft(8, '0'), Type = int.Parse(p[1]) });
                }
            }
            Stream input = Console.OpenStandardInput();
            byte[] buf = new byte[4096];
            DateTime last = DateTime.Now;
            int n;
            while ((n = input.Read(buf, 0, buf.Length)) > 0)
            {
                // what is left of a request a while ago is noise on the line
                if (!modemData && serve != Modem && (DateTime.Now - last).TotalMilliseconds > 500) Line.Clear();
                last = DateTime.Now;
                Line.AddRange(buf.Take(n));
                serve();
            }
        }
    }
}
