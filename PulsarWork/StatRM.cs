using System;


namespace PulsarWork
{
    /// <summary>
    /// класс описываюший структуру статуса
    /// </summary>
    public class StatRM
    {
        /// <summary>
        /// счетчик
        /// </summary>
        private Pulsar pulsar;
        /// <summary>
        /// Создать его
        /// </summary>
        /// <param name="puls"></param>
        public StatRM(Pulsar puls)
        {
            // The Pulsar is kept only to decode the date bytes in GetStrStatus.
            pulsar = puls;
        }
        /// <summary>
        /// Номер модуля
        /// </summary>
        public UInt16 NumbRM;
        /// <summary>
        /// байты структуры
        /// </summary>
        public byte[] ByteStruct = new byte[22]; 

        /// <summary>
        /// Преобразуем номер РМ в массив
        /// </summary>
        /// <param name="Numb">номер</param>
        /// <returns></returns>
        public byte[] NumbRMToByte(ushort Numb)
        {

            // The result is little-endian: the low byte goes to b[0] and the high byte to b[1],
            // e.g. 0x1234 gives {0x34, 0x12}.
            byte[] b = new byte[2];
            // Padding the hex text to four digits keeps both Substring calls in range for values
            // below 0x1000, e.g. 0xA becomes "000A".
            string ff = Numb.ToString("X");
            while (ff.Length < 4)
                ff = "0" + ff;
            b[1] = Convert.ToByte(ff.Substring(0, 2), 16);
            b[0] = Convert.ToByte(ff.Substring(2, 2), 16);
            return b;
        }
        /// <summary>
        /// Получить номер модуля из байтов
        /// </summary>
        /// <param name="bAdr">байты в которых номер модуля</param>
        /// <returns>ushort номер РМ</returns>
        public UInt16 SetNumbRM(byte[] bAdr)
        {
            // Reads back little-endian, the reverse of NumbRMToByte; bAdr needs at least two
            // bytes.
            NumbRM = (ushort)(bAdr[0] + 256 * bAdr[1]);
            return NumbRM;
        }
       
        /// <summary>
        /// Получить строчки с его текущим сстатусом
        /// </summary>
        /// <returns>Строка</returns>
        public string GetStrStatus()
        {
            // Offsets 16 to 21 of the 22-byte structure hold the module time in the form
            // Pulsar.GetDate expects.
            byte[] d = new byte[6];
            for (int i = 0; i < d.Length; i++)
                d[i] = ByteStruct[16 + i];

            DateTime dt = DateTime.Now;
             bool err = false ;
            pulsar.GetDate(ref d, ref dt, out err);
            String strt = "";
            if (!err)
                strt = dt.ToString();
            else
                strt = "не опред.";
            // The high nibble of byte 8 gives one frequency and the low nibble the other, each in
            // steps of 250; e.g. 0x34 gives 750/1000.
            int Rf = ((ByteStruct[8] >> 4) & 0x0F) * 250;
            int Tf = (ByteStruct[8] & 0x0F) * 250;
            // Byte 12 is printed as a battery percentage exactly as stored, with no range check.
            return strt + " ф=" + Rf + "/" + Tf + " бат.=" + ByteStruct[12] + "%";
        }
        /// <summary>
        /// канал в модуль
        /// 0,1=1
        /// 2,3=2
        /// 4,5=3 ...
        /// </summary>
        /// <param name="Chann">канал - первый</param>
        /// <returns></returns>
        private UInt16 ChannToMod(UInt16 Chann)
        {
            // Channels are 1-based and two share a module: channels 1 and 2 give module 1, 3 and 4
            // give module 2. Channel 0 gives 0 because the integer division truncates toward zero.
            return (UInt16)((Chann - 1) / 2 + 1);
        }
        /// <summary>
        /// Получить модуля вс описании его положения
        /// на которым он находиться
        /// 00 602 AdrModMod
        /// 01  .  
        /// 02  .
        /// 03  .  2*Modul
        /// 04  .    / 6
        /// 05 694    AdrModChann
        /// 06  . 
        /// 07 .  628+22*Modul
        /// .   / 22  AdrStruct
        /// 22  .            AdrStructChann
        /// 23  .  
        /// 25  .
        /// 27 654 
        /// 
        /// 
        /// </summary>
        /// <param name="Modul">Номер модуля</param>
        /// <returns>его положение</returns>
        public UInt16 AdrModMod(UInt16 Modul)
        {

            // Each module has a 2-byte slot from address 602; module 1 is 602 and module 3 is 606.
            // Modul must be at least 1, or the subtraction wraps the UInt16.
            return (UInt16)(602 + 2 * (Modul-1));

        }
        /// <summary>
        /// Где начинаеться информацмя о модуле
        /// </summary>
        /// <param name="Modul">Номер модуля</param>
        /// <returns>Его положение</returns>
        public UInt16 AdrStruct(UInt16 Modul)
        {
            // 22-byte structure blocks begin at 628; module 2 starts at 650.
            return (UInt16)(628 + 22 * (Modul-1));
        }
        /// <summary>
        /// По номеру канала найти в каком модуле секция  информации
        /// </summary>
        /// <param name="Chann"></param>
        /// <returns></returns>
        public UInt16 AdrStructChann(UInt16 Chann)

        {
            UInt16 Mod = ChannToMod(Chann);
            return (UInt16)(628 + 22 * (Mod - 1));

        }
        /// <summary>
        /// По номеру канала найти в каком модуле его положение статуса профиля
        /// </summary>
        /// <param name="Chann"></param>
        /// <returns></returns>
        public UInt16 AdrModChann(UInt16 Chann)
        {
            UInt16 Mod = ChannToMod(Chann);
            return (UInt16)(602 + 2 * (Mod - 1));
        }
       /// <summary>
       /// По номеру канала найти в каком модуле его положение номера команды
       /// </summary>
       /// <param name="Chann"></param>
       /// <returns></returns>
        public UInt16 AdrComChann(UInt16 Chann)
        {
            // The command number sits 14 bytes into the module's structure block.
            return (UInt16)(AdrStructChann(Chann) + 14);
        }
       /// <summary>
        /// По номеру канала найти в каком модуле его положение
       /// </summary>
       /// <param name="Chann"></param>
       /// <returns></returns>
        public UInt16 AdrChannWrite(UInt16 Chann)
        {
            UInt16 ps=0;
            // An even channel, the second of its module, is written 4 bytes further in; e.g.
            // channel 4 gives 650 + 4 = 654.
            if ((UInt16)((double)Chann / 2) == ((double)Chann / 2))
                ps = 0x04;
            else ps = 0;
            return (UInt16)(AdrStructChann(Chann) + ps);
        }
        /// <summary>
        /// преобразовать байты в команду
        /// </summary>
        /// <param name="bcom"></param>
        /// <returns></returns>
        public UInt16 ByteToCom(byte[] bcom)
        {
            // Big-endian, the opposite order to SetNumbRM: bcom[0] is the high byte.
            return (UInt16)(bcom[0] * 256 + bcom[1]);
        }
        /// <summary>
        /// Преобразовать команду в байты
        /// </summary>
        /// <param name="Com"></param>
        /// <returns></returns>
        public byte[] ComToByte(ref UInt16 Com)

        {
            Byte[] d;
            d = new Byte[2];
            String s = Com.ToString("X");
            while (s.Length < 4)
                s = "0" + s;

            // High byte first, e.g. 0x0102 gives {0x01, 0x02}; this matches ByteToCom.
            d[0] = Convert.ToByte(s.Substring(0, 2), 16);
            d[1] = Convert.ToByte(s.Substring(2, 2), 16);
            return d;
        }

    }
}
