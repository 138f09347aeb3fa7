using System;
using System.Globalization;
using System.Text;
using DeviceWork;
using SerialTepl;

namespace PulsarWork
{
    /// <summary>
    /// Прибор с протоколом 2-го типа (команды CommandPulsar).
    /// Кадр: ADDR(4, BCD) F(1) L(1) DATA(n) ID(2) CRC(2), L = n + 10, CRC-16/MODBUS младшим байтом вперед.
    /// </summary>
    public class Pulsar : DeviceBase
    {
        /// <summary>
        /// Счетчик запросов: ID кадра
        /// </summary>
        private ushort fID = 0;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Pulsar()
        {
        }

        #region Кадр

        /// <summary>
        /// CRC-16/MODBUS первых count байт
        /// </summary>
        private static ushort Crc(byte[] bs, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= bs[i];
                for (int j = 0; j < 8; j++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        /// <summary>
        /// Обмен с прибором: послать команду F с данными и получить данные ответа.
        /// Качество: 192 - ответ, 4 - прибор ответил ошибкой, 12 - ответа нет.
        /// </summary>
        /// <param name="NetAdr">сетевой адрес, 8 цифр; "" - любой прибор на линии</param>
        /// <param name="F">команда</param>
        /// <param name="data">данные запроса</param>
        /// <param name="answer">данные ответа (null, если ответа нет)</param>
        /// <param name="adr">адрес в ответе</param>
        protected ParametrValue Exchange(string NetAdr, byte F, byte[] data, out byte[] answer, out string adr)
        {
            ParametrValue pv = new ParametrValue();
            answer = null;
            adr = "";
            string sadr = NetAdr.PadLeft(8, '0');
            byte[] bs = new byte[data.Length + 10];
            for (int i = 0; i < 4; i++)
                bs[i] = Convert.ToByte(sadr.Substring(2 * i, 2), 16);
            bs[4] = F;
            bs[5] = (byte)bs.Length;
            Array.Copy(data, 0, bs, 6, data.Length);
            fID++;
            bs[bs.Length - 4] = (byte)fID;
            bs[bs.Length - 3] = (byte)(fID >> 8);
            ushort crc = Crc(bs, bs.Length - 2);
            bs[bs.Length - 2] = (byte)crc;
            bs[bs.Length - 1] = (byte)(crc >> 8);

            byte[] ret = ComPort.SendArray(bs);
            if (ret == null || ret.Length < 10 || ret.Length < ret[5])
            {
                pv.Qualit = 12;
                return pv;
            }
            for (int i = 0; i < 4; i++)
                adr += ret[i].ToString("X2");
            answer = new byte[ret[5] - 10];
            Array.Copy(ret, 6, answer, 0, answer.Length);
            if (ret[4] == CommandPulsarM.ErrorData && F != CommandPulsarM.ErrorData)
                pv.Qualit = 4;
            return pv;
        }

        /// <summary>
        /// Конец ответа: 1 - ответ не полный, 0 - верный, 2 - неверный (посылается снова)
        /// </summary>
        public override int FindE(string sbIn, string sbOut)
        {
            if (sbOut.Length < 6 || sbOut.Length < sbOut[5])
                return ErrorFindEnd.NoEnd;
            int l = sbOut[5];
            if (l < 10 || sbIn.Length < 10)
                return ErrorFindEnd.CrcError;
            byte[] bs = new byte[l];
            for (int i = 0; i < l; i++)
                bs[i] = (byte)sbOut[i];
            ushort crc = Crc(bs, l - 2);
            if (bs[l - 2] != (byte)crc || bs[l - 1] != (byte)(crc >> 8))
                return ErrorFindEnd.CrcError;
            if (sbOut.Substring(l - 4, 2) != sbIn.Substring(sbIn.Length - 4, 2))
                return ErrorFindEnd.CrcError;
            if (sbIn.Substring(0, 4) != "\0\0\0\0" && sbOut.Substring(0, 4) != sbIn.Substring(0, 4))
                return ErrorFindEnd.CrcError;
            return ErrorFindEnd.NoError;
        }

        #endregion

        /// <summary>
        /// Дата из 6 байт: год-2000, месяц, день, час, минута, секунда
        /// </summary>
        /// <param name="d">байты даты</param>
        /// <param name="dt">дата</param>
        /// <param name="err">true - дата не верна</param>
        public void GetDate(ref byte[] d, ref DateTime dt, out bool err)
        {
            try
            {
                dt = new DateTime(2000 + d[0], d[1], d[2], d[3], d[4], d[5]);
                err = false;
            }
            catch
            {
                err = true;
            }
        }

        /// <summary>
        /// Прочитать параметр NameP2 прибора с адресом NameP1
        /// </summary>
        public override ParametrValue GetCurrPar(string NameP1, string NameP2, string NameP3, string NameP4, string NameP5)
        {
            byte[] answer;
            string adr;
            ParametrValue pv;
            switch (NameP2)
            {
                case "I":
                    pv = Exchange(NameP1, CommandPulsar.GetAdress, new byte[0], out answer, out adr);
                    if (pv.Qualit == ParameterBase.TQuality.BQGood)
                        pv.Value = adr;
                    break;
                case "T":
                    pv = Exchange(NameP1, CommandPulsar.Version, new byte[0], out answer, out adr);
                    if (pv.Qualit == ParameterBase.TQuality.BQGood)
                    {
                        if (answer.Length > 0)
                            pv.Value = (int)answer[0];
                        else
                            pv.Qualit = 4;
                    }
                    break;
                case "S":
                    pv = Exchange(NameP1, CommandPulsar.TestDiod, new byte[0], out answer, out adr);
                    if (pv.Qualit == ParameterBase.TQuality.BQGood)
                        pv.Value = answer;
                    break;
                default:
                    pv = Exchange(NameP1, CommandPulsar.ReadData, Encoding.ASCII.GetBytes(NameP2), out answer, out adr);
                    if (pv.Qualit == ParameterBase.TQuality.BQGood)
                    {
                        string s = Encoding.ASCII.GetString(answer);
                        double d;
                        // B группа проверяет строкой
                        if (NameP2 != PrefectCommand.B && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                            pv.Value = d;
                        else
                            pv.Value = s;
                    }
                    break;
            }
            return pv;
        }

        /// <summary>
        /// Записать значение NewValue в параметр NameP2 прибора с адресом NameP1
        /// </summary>
        public override ParametrValue NewCurrPar(string NameP1, string NameP2, string NameP3, string NameP4, string NameP5, object NewValue)
        {
            byte[] answer;
            string adr;
            byte[] data = Encoding.ASCII.GetBytes(NameP2 + "=" + Convert.ToString(NewValue));
            ParametrValue pv = Exchange(NameP1, CommandPulsar.WriteData, data, out answer, out adr);
            if (pv.Qualit == ParameterBase.TQuality.BQGood && Convert.ToBase64String(answer) != Convert.ToBase64String(data))
                pv.Qualit = 4;
            return pv;
        }
    }
}
