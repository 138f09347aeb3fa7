/*
 * Drives devices that use the first protocol type. A parameter name is turned into a read or write
 * command through PrefectCommand, first by the full name and then by its letters alone. Depending
 * on the command, the request data is a channel mask, a parameter number, value bytes or nothing,
 * and it goes out through the inherited Exchange. Answers are decoded per command, and a write
 * counts as done only when the answer repeats the expected echo bytes. Names with no command here
 * fall through to the Pulsar base methods.
 */
using System;
using System.Text;
using DeviceWork;

namespace PulsarWork
{
    /// <summary>
    /// Прибор с протоколом 1-го типа (команды CommandPulsarM, имена PrefectCommand).
    /// Имена, которых нет в таблицах 1-го типа, обслуживает Pulsar.
    /// </summary>
    public class PulsarM : Pulsar
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public PulsarM()
        {
        }

        /// <summary>
        /// Разделить имя на буквы и номер в конце: K5 - K и 5
        /// </summary>
        private static string Letters(string name)
        {
            // Strips trailing digits only: K5 gives K, K05 gives K, B gives B, and a name made
            // only of digits gives an empty string.
            return name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
        }

        /// <summary>
        /// Получить байты проверки: маска канала, бит n-1 для K&lt;n&gt; или V&lt;n&gt;
        /// </summary>
        /// <param name="param">имя канала</param>
        /// <returns>4 байта, младший вперед</returns>
        protected virtual byte[] GetChackChannel(string param)
        {
            // The number is whatever follows the letters, so a name with no digits throws
            // FormatException. Example: K5 gives n = 5, 1 << 4 = 16, which becomes the bytes 10 00
            // 00 00 on a little-endian machine. C# masks the shift count to five bits, so only n
            // from 1 to 32 gives distinct bits.
            int n = Convert.ToInt32(param.Substring(Letters(param).Length));
            return BitConverter.GetBytes((UInt32)1 << (n - 1));
        }

        /// <summary>
        /// Получить байты проверки
        /// </summary>
        /// <param name="param">string[ 4 ] - типа параметра K или V и Номер канала.</param>
        protected virtual byte[] GetChackChannel(string[] param)
        {
            // Only the first element, the name, is used here; the other three are ignored.
            return GetChackChannel(param[0]);
        }

        private static byte[] Join(byte[] a, byte[] b)
        {
            byte[] r = new byte[a.Length + b.Length];
            a.CopyTo(r, 0);
            b.CopyTo(r, a.Length);
            return r;
        }

        private static byte Command(string name, bool write)
        {
            // Looks up the full name first, so a name listed with its digits wins. Only when that
            // lookup misses is the letters-only name tried.
            byte com = write ? PrefectCommand.GetWCurrentComm(name) : PrefectCommand.GetRCurrentComm(name);
            if (com == CommandPulsarM.ErrorData)
                com = write ? PrefectCommand.GetWCurrentComm(Letters(name)) : PrefectCommand.GetRCurrentComm(Letters(name));
            return com;
        }

        private static byte[] Number(string name)
        {
            return BitConverter.GetBytes(PrefectCommand.GetNumbeParametr(name));
        }

        /// <summary>
        /// Прочитать параметр NameP2 прибора с адресом NameP1
        /// </summary>
        public override ParametrValue GetCurrPar(string NameP1, string NameP2, string NameP3, string NameP4, string NameP5)
        {
            // ErrorData marks a name with no command here; such names go to the base protocol
            // unchanged.
            byte com = Command(NameP2, false);
            if (com == CommandPulsarM.ErrorData)
                return base.GetCurrPar(NameP1, NameP2, NameP3, NameP4, NameP5);
            byte[] data;
            switch (com)
            {
                case CommandPulsarM.ReadCurrent:
                case CommandPulsarM.RMassaPec:
                    // This request data is built before the try below, so a channel number that
                    // fails to parse throws to the caller instead of setting quality 4.
                    data = GetChackChannel(new string[] { NameP2, NameP3, NameP4, NameP5 });
                    break;
                case CommandPulsarM.RParametr:
                case CommandPulsarM.ReadStringParam:
                    data = Number(NameP2);
                    break;
                default:
                    data = new byte[0];
                    break;
            }
            byte[] answer;
            string adr;
            ParametrValue pv = Exchange(NameP1, com, data, out answer, out adr);
            if (pv.Qualit != ParameterBase.TQuality.BQGood)
                return pv;
            try
            {
                switch (com)
                {
                    case CommandPulsarM.ReadCurrent:
                    case CommandPulsarM.RMassaPec:
                    case CommandPulsarM.RParametr:
                        // The answer begins by repeating the request data, so the double is read
                        // right after it. For K5 the 4-byte mask is skipped and bytes 4 to 11 form
                        // the value. An answer that is too short throws and ends as quality 4.
                        pv.Value = BitConverter.ToDouble(answer, data.Length);
                        if (NameP2 == PrefectCommand.B)
                            pv.Value = Convert.ToString(pv.Value);
                        break;
                    case CommandPulsarM.RDTime:
                        DateTime dt = DateTime.Now;
                        bool err;
                        GetDate(ref answer, ref dt, out err);
                        if (err)
                            pv.Qualit = 4;
                        else
                            pv.Value = dt;
                        break;
                    case CommandPulsarM.ReadStringParam:
                        // The first two bytes of the answer are skipped. An answer shorter than
                        // two bytes throws and gives quality 4.
                        pv.Value = Encoding.ASCII.GetString(answer, 2, answer.Length - 2);
                        break;
                    case CommandPulsarM.ReadKVM:
                        // An empty answer throws IndexOutOfRangeException, which the catch below
                        // turns into quality 4.
                        pv.Value = (int)answer[0];
                        break;
                    default:
                        pv.Value = answer;
                        break;
                }
            }
            catch (Exception)
            {
                pv.Qualit = 4;
            }
            return pv;
        }

        /// <summary>
        /// Записать значение NewValue в параметр NameP2 прибора с адресом NameP1
        /// </summary>
        public override ParametrValue NewCurrPar(string NameP1, string NameP2, string NameP3, string NameP4, string NameP5, object NewValue)
        {
            byte com = Command(NameP2, true);
            if (com == CommandPulsarM.ErrorData)
                return base.NewCurrPar(NameP1, NameP2, NameP3, NameP4, NameP5, NewValue);
            byte[] data;
            byte[] echo;
            try
            {
                switch (com)
                {
                    case CommandPulsarM.WriteCurrent:
                    case CommandPulsarM.WMassaPec:
                        // For channel writes the expected answer is the channel mask alone, not
                        // the mask plus the value.
                        echo = GetChackChannel(new string[] { NameP2, NameP3, NameP4, NameP5 });
                        data = Join(echo, BitConverter.GetBytes(Convert.ToDouble(NewValue)));
                        break;
                    case CommandPulsarM.WDTime:
                        DateTime dt = DateTime.Parse(Convert.ToString(NewValue));
                        // The year is stored as year minus 2000 in one byte, so 2024-03-05
                        // 10:20:30 becomes 24, 3, 5, 10, 20, 30. DateTime.Parse reads the text in
                        // the current culture.
                        data = new byte[] { (byte)(dt.Year - 2000), (byte)dt.Month, (byte)dt.Day, (byte)dt.Hour, (byte)dt.Minute, (byte)dt.Second };
                        echo = data;
                        break;
                    case CommandPulsarM.WParametr:
                        echo = Number(NameP2);
                        data = Join(echo, BitConverter.GetBytes(Convert.ToDouble(NewValue)));
                        break;
                    case CommandPulsarM.WriteStringParam:
                        data = Join(Number(NameP2), Encoding.ASCII.GetBytes(Convert.ToString(NewValue)));
                        echo = data;
                        break;
                    case CommandPulsarM.WriteKVM:
                        // Convert.ToByte throws for values outside 0 to 255, and that lands in the
                        // catch below.
                        data = new byte[] { Convert.ToByte(NewValue) };
                        echo = data;
                        break;
                    default:
                        data = Encoding.ASCII.GetBytes(Convert.ToString(NewValue));
                        echo = data;
                        break;
                }
            }
            catch (Exception)
            {
                // значение не того вида: в прибор не посылается
                ParametrValue bad = new ParametrValue();
                bad.Qualit = 4;
                return bad;
            }
            byte[] answer;
            string adr;
            ParametrValue pv = Exchange(NameP1, com, data, out answer, out adr);
            // The Base64 strings serve only to compare byte contents. Any difference from the
            // expected echo turns a received answer into quality 4.
            if (pv.Qualit == ParameterBase.TQuality.BQGood && Convert.ToBase64String(answer) != Convert.ToBase64String(echo))
                pv.Qualit = 4;
            return pv;
        }
    }
}
