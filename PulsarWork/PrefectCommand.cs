/*
 * Maps short text names of device values (K, D, V, Mod1, QE1, SH1 and so on) to the byte command
 * codes in CommandPulsarM and, for parameters, to the ushort numbers in
 * CommandPulsarM.NumbeParametr. GetRCurrentComm picks the read command, GetWCurrentComm the write
 * command and GetRArhComm the archive read command. GetNumbeParametr supplies the parameter number
 * for names that the read method sends to RParametr or to the string parameter commands. The
 * methods are static, keep no state and can be called in any order. Names they do not know yield
 * ErrorData (0) from the byte methods and 0 from GetNumbeParametr.
 */
using System;

namespace PulsarWork
{
    /// <summary>
    /// Класс описяваюший различные команды первого типа
    /// </summary>
    public class PrefectCommand
    {
        /// <summary>
        /// Суточный объем
        /// </summary>
        public const String K = "K";
        /// <summary>
        /// Дата и время
        /// </summary>
        public const String D = "D";
        /// <summary>
        /// Давление
        /// </summary>
        public const String V = "V";
        /// <summary>
        /// Скорость канала
        /// </summary>
        public const String S = "S";
        /// <summary>
        /// Архив ошибок
        /// </summary>
        public const String ER = "ER";
        /// <summary>
        /// Порог ошибки
        /// </summary>
        public const String FP = "FP";
        /// <summary>
        /// Время ошибки
        /// </summary>
        public const String FD = "FD";
        /// <summary>
        /// Абонентский номер 
        /// </summary>
        public const String B = "B";
        /// <summary>
        /// Версия протокола
        /// </summary>
        public const String L = "L";
        /// <summary>
        /// Номер кольца
        /// </summary>
        public const String LN = "LN";
        /// <summary>
        /// Пауза между посылками
        /// </summary>
        public const String P = "P";
        /// <summary>
        /// Регистры номеров ответов подчиненных 
        /// </summary>
        public const String RN = "RN";

        /// <summary>
        /// Номер модуля состояния 
        /// </summary>
        public const String Mod1 = "Mod1";
        /// <summary>
        /// Mod2 to Mod12 follow Mod1; GetNumbeParametr maps ModN to StatusModN, whose numbers run
        /// 0x0A to 0x11 for modules 1 to 8 and then jump to 0x30 to 0x33 for modules 9 to 12.
        /// </summary>
        public const String Mod2 = "Mod2";
        public const String Mod3 = "Mod3";
        public const String Mod4 = "Mod4";
        public const String Mod5 = "Mod5";
        public const String Mod6 = "Mod6";
        public const String Mod7 = "Mod7";
        public const String Mod8 = "Mod8";
        public const String Mod9 = "Mod9";
        public const String Mod10 = "Mod10";
        public const String Mod11 = "Mod11";
        public const String Mod12 = "Mod12";

        /// <summary>
        /// Признак репитера
        /// </summary>
        public const String Rep = "Rep";
        /// <summary>
        /// Время без передачи после получении
        /// </summary>
        public const String NoPit = "NoPit";
        /// <summary>
        /// максимальный адрес в кольце
        /// </summary>
        public const String WAdd = "WADD";

        /// <summary>
        /// Начало массива вкл. квартир. выкл.
        /// </summary>
        public const String QE1 = "QE1";
        /// <summary>
        /// QE2 to QE7 continue QE1; GetNumbeParametr maps them to consecutive parameter numbers
        /// 0x16 to 0x1B.
        /// </summary>
        public const String QE2 = "QE2";
        public const String QE3 = "QE3";
        public const string QE4 = "QE4";
        public const string QE5 = "QE5";
        public const string QE6 = "QE6";
        public const string QE7 = "QE7";

        /// <summary>
        ///индикация во время сеансов связи по интерфейсу
        ///связи первого типа
        /// </summary>
        public const string VE1 = "VE1";
        public const string VE2 = "VE2";
         ///<summary>
         /// Автоматическое переподключение 
         ///</summary>
        public const string J = "J";
        /// <summary>
        /// Скорость обмена со счетчиком
        /// </summary>
        public const string NSB = "NSB";
        /// <summary>
        /// флаги включения режимов измерение уровня электропитания
        /// и измерение давления необходимого для работы в АСУ ТП СЭГГП. 
        /// </summary>
        public const string SENON = "SENON";
        public const string PRESON = "PRESON";
        public const string RAZNMINON = "RAZNMINON";
        public const string RAZNMAXON = "RAZNMAXON";
        /// <summary>
        /// мастера
        /// </summary>
        public const string SH1 = "SH1";
        /// <summary>
        /// SH2 to SH5 follow SH1 and map to parameter numbers 0x22 to 0x25.
        /// </summary>
        public const string SH2 = "SH2";
        public const string SH3 = "SH3";
        public const string SH4 = "SH4";
        public const string SH5 = "SH5";
        /// <summary>
        /// TelN maps to parameter NumbeTel (0x0007). PORTUDP and IPUDP are read through RParametr,
        /// while APNGPRS, LOGINGPRS, PASSWORDGPRS and PINGPRS go through the string parameter
        /// commands.
        /// </summary>
        public const string TelN = "TelN";
        public const string PORTUDP = "PORTUDP";
        public const string IPUDP = "IPUDP";
        public const string APNGPRS = "APNGPRS";
        public const string LOGINGPRS = "LOGINGPRS";
        public const string PASSWORDGPRS = "PASSWORDGPRS";
        public const string PINGPRS = "PINGPRS";

        /// <summary>
        /// Определяет команду по ее имени для считывания
        /// </summary>
        /// <param name="com">Имя команды</param>
        /// <returns>Выходная команда</returns>
        public static byte GetRCurrentComm(string com)
        {
            // Case labels are string constants, so matching is exact and case-sensitive: "k"
            // matches no case. A null com matches no case and then fails with
            // NullReferenceException at the IndexOf call below.
            switch (com)
            {
                // The four GPRS settings are text values, so they are read with ReadStringParam
                // rather than RParametr; their numbers come from GetNumbeParametr (0x100 to
                // 0x103).
                case PrefectCommand.APNGPRS:
                case PrefectCommand.LOGINGPRS:
                case PrefectCommand.PASSWORDGPRS:
                case PrefectCommand.PINGPRS:
                    return CommandPulsarM.ReadStringParam;
                // WAdd returns WriteAdd here too, the same code that GetWCurrentComm gives it.
                case PrefectCommand.WAdd:
                    return CommandPulsarM.WriteAdd;
                // K, the daily volume, is read with ReadCurrent; D, the date and time, with
                // RDTime.
                case PrefectCommand.K:
                    return CommandPulsarM.ReadCurrent;
                case PrefectCommand.D:
                    return CommandPulsarM.RDTime;
                // S maps to the TestDiod command code (9).
                case PrefectCommand.S:
                    return CommandPulsarM.TestDiod;
                case PrefectCommand.ER:
                    return CommandPulsarM.ReadErrorArh;
                // Every name in this group shares RParametr, and each one also has a case in
                // GetNumbeParametr, so a caller can obtain both the command and the parameter
                // number.
                case PrefectCommand.FD:
                case PrefectCommand.FP:
                case PrefectCommand.B:
                case PrefectCommand.L:
                case PrefectCommand.LN:
                case PrefectCommand.P:
                case PrefectCommand.Mod1:
                case PrefectCommand.Mod2:
                case PrefectCommand.Mod3:
                case PrefectCommand.Mod4:
                case PrefectCommand.Mod5:
                case PrefectCommand.Mod6:
                case PrefectCommand.Mod7:
                case PrefectCommand.Mod8:
                case PrefectCommand.Mod9:
                case PrefectCommand.Mod10:
                case PrefectCommand.Mod11:
                case PrefectCommand.Mod12:
                case PrefectCommand.NoPit:
                case PrefectCommand.Rep:
                case PrefectCommand.QE1:
                case PrefectCommand.QE2:
                case PrefectCommand.QE3:
                case PrefectCommand.QE4:
                case PrefectCommand.QE5:
                case PrefectCommand.QE6:
                case PrefectCommand.QE7:
                case PrefectCommand.NSB:
                case PrefectCommand.SH1:
                case PrefectCommand.SH2:
                case PrefectCommand.SH3:
                case PrefectCommand.SH4:
                case PrefectCommand.SH5:
                case PrefectCommand.TelN:
                case PrefectCommand.PORTUDP:
                case PrefectCommand.IPUDP:
                    return CommandPulsarM.RParametr;
                // V is read with RMassaPec; RN, the slave answer registers, with ReadKVM.
                case PrefectCommand.V:
                    return CommandPulsarM.RMassaPec;
                case PrefectCommand.RN:
                    return CommandPulsarM.ReadKVM;
            }
            // Any other name that contains "Mod" anywhere is still treated as a parameter read.
            // For example "Mod13" returns RParametr here, yet GetNumbeParametr has no case for it
            // and returns 0.
            if (com.IndexOf("Mod") >= 0)
                return CommandPulsarM.RParametr;

            // ErrorData lets callers tell an unknown name from a real command.
            return CommandPulsarM.ErrorData;
        }
        /// <summary>
        /// Узнать номер параметра если команда вида RParametr
        ///  иначе -ошибка
        /// </summary>
        /// <param name="com">Имя параметра</param>
        /// <returns>Номер</returns>
        public static ushort GetNumbeParametr(string com)
        {
            // Only names that reach RParametr or ReadStringParam in GetRCurrentComm have a case
            // here; K, D, V, S, ER, RN and WAdd fall through to the final 0.
            switch (com)
            {
                // PORTUDP and IPUDP map to 0x55 and 0x56. The GPRS names that follow map to 0x100
                // to 0x103, numbers above a byte, which is why these values are ushort.
                case PrefectCommand.PORTUDP:
                    return CommandPulsarM.NumbeParametr.UDPPORT;
                case PrefectCommand.IPUDP:
                    return CommandPulsarM.NumbeParametr.UPDIP;
                case PrefectCommand.APNGPRS:
                    return CommandPulsarM.NumbeParametr.APN;
                case PrefectCommand.LOGINGPRS:
                    return CommandPulsarM.NumbeParametr.LoginGPRS;
                case PrefectCommand.PASSWORDGPRS:
                    return CommandPulsarM.NumbeParametr.PasswordGPRS;
                case PrefectCommand.PINGPRS:
                    return CommandPulsarM.NumbeParametr.PINGPRS;
                // FD maps to TimePic (0x0003), FP to PausePic (0x0004) and B to Diagnostic
                // (0x0006).
                case PrefectCommand.FD:
                    return CommandPulsarM.NumbeParametr.TimePic;
                case PrefectCommand.FP:
                    return CommandPulsarM.NumbeParametr.PausePic;
                case PrefectCommand.B:
                    return CommandPulsarM.NumbeParametr.Diagnostic;
                // L, the protocol version, maps to Version.
                case PrefectCommand.L:
                    return CommandPulsarM.NumbeParametr.Version ;
                case PrefectCommand.LN:
                    return CommandPulsarM.NumbeParametr.NumbeRing ;
                // P, the pause between sends, maps to PausePic, the number FP also has.
                case PrefectCommand.P:
                    return CommandPulsarM.NumbeParametr.PausePic;
                // Module status numbers: Mod1 is 0x0A, counting up to Mod8 at 0x11.
                case PrefectCommand.Mod1:
                    return CommandPulsarM.NumbeParametr.StatusMod1;
                case PrefectCommand.Mod2:
                    return CommandPulsarM.NumbeParametr.StatusMod2;
                case PrefectCommand.Mod3:
                    return CommandPulsarM.NumbeParametr.StatusMod3;
                case PrefectCommand.Mod4:
                    return CommandPulsarM.NumbeParametr.StatusMod4;
                case PrefectCommand.Mod5:
                    return CommandPulsarM.NumbeParametr.StatusMod5;
                case PrefectCommand.Mod6:
                    return CommandPulsarM.NumbeParametr.StatusMod6;
                case PrefectCommand.Mod7:
                    return CommandPulsarM.NumbeParametr.StatusMod7;
                case PrefectCommand.Mod8:
                    return CommandPulsarM.NumbeParametr.StatusMod8;
                // Mod9 to Mod12 map to 0x30 to 0x33, not to the values after 0x11; 0x12 and 0x13
                // are used by NoPitTime and Repetor.
                case PrefectCommand.Mod9:
                    return CommandPulsarM.NumbeParametr.StatusMod9;
                case PrefectCommand.Mod10:
                    return CommandPulsarM.NumbeParametr.StatusMod10;
                case PrefectCommand.Mod11:
                    return CommandPulsarM.NumbeParametr.StatusMod11;
                case PrefectCommand.Mod12:
                    return CommandPulsarM.NumbeParametr.StatusMod12;
                // NoPit maps to NoPitTime (0x12) and Rep to Repetor (0x13).
                case PrefectCommand.NoPit:
                    return CommandPulsarM.NumbeParametr.NoPitTime;
                case PrefectCommand.Rep:
                    return CommandPulsarM.NumbeParametr.Repetor;
                // QE1 starts the run 0x15 to 0x1B that continues through QE7.
                case PrefectCommand.QE1:
                    return CommandPulsarM.NumbeParametr.QE1;
                case PrefectCommand.QE2:
                    return CommandPulsarM.NumbeParametr.QE2;
                case PrefectCommand.QE3:
                    return CommandPulsarM.NumbeParametr.QE3;
                case PrefectCommand.QE4:
                    return CommandPulsarM.NumbeParametr.QE4;
                case PrefectCommand.QE5:

                    return CommandPulsarM.NumbeParametr.QE5;

                case PrefectCommand.QE6:
                    return CommandPulsarM.NumbeParametr.QE6;

                case PrefectCommand.QE7:
                    return CommandPulsarM.NumbeParametr.QE7;

                // NSB, the exchange speed with the meter, is parameter 0x20.
                case PrefectCommand.NSB:
                    return CommandPulsarM.NumbeParametr.NSB;

                case PrefectCommand.SH1:
                    return CommandPulsarM.NumbeParametr.SH1;

                case PrefectCommand.SH2:
                    return CommandPulsarM.NumbeParametr.SH2;

                case PrefectCommand.SH3:
                    return CommandPulsarM.NumbeParametr.SH3;

                case PrefectCommand.SH4:
                    return CommandPulsarM.NumbeParametr.SH4;

                case PrefectCommand.SH5:
                    return CommandPulsarM.NumbeParametr.SH5;
                case PrefectCommand.TelN:
                    return CommandPulsarM.NumbeParametr.NumbeTel;
            }

            // No NumbeParametr constant equals 0, so 0 always means the name has no parameter
            // number.
            return 0;
        }
        /// <summary>
        /// Опрделить значения для Записи переменной типа com
        /// </summary>
        /// <param name="com">Имя переменной</param>
        /// <returns>Команда для записи</returns>
        public static byte GetWCurrentComm(string com)
        {
            // The write lookup is narrower than the read lookup and has no "Mod" substring
            // fallback. S, ER, B, P, NSB, every Mod name and every QE name except QE5 all return
            // ErrorData here.
            switch (com)
            {
                // WAdd gives WriteAdd, the same code as in the read lookup; K gives WriteCurrent
                // and D gives WDTime.
                case PrefectCommand.WAdd:
                    return CommandPulsarM.WriteAdd;
                case PrefectCommand.K:
                    return CommandPulsarM.WriteCurrent;
                case PrefectCommand.D:

                    return CommandPulsarM.WDTime;
                // V, read with RMassaPec, is written with WMassaPec.
                case PrefectCommand.V:
                    return CommandPulsarM.WMassaPec;

                // Only these parameter names are accepted for WParametr; QE5 is the only QE entry
                // in the list.
                case PrefectCommand.FD:
                case PrefectCommand.FP:
                case PrefectCommand.L:
                case PrefectCommand.LN:
                case PrefectCommand.Rep:
                case PrefectCommand.NoPit:
                case PrefectCommand.QE5:
                case PrefectCommand.SH1:
                case PrefectCommand.SH2:
                case PrefectCommand.SH3:
                case PrefectCommand.SH4:
                case PrefectCommand.SH5:
                case PrefectCommand.TelN:
                case PrefectCommand.PORTUDP:
                case PrefectCommand.IPUDP:
                    return CommandPulsarM.WParametr;
                // RN is written with WriteKVM, the counterpart of ReadKVM used for reading.
                case PrefectCommand.RN:
                    return CommandPulsarM.WriteKVM;
                // The GPRS text settings are written with WriteStringParam, matching the
                // ReadStringParam used to read them.
                case PrefectCommand.APNGPRS:
                case PrefectCommand.LOGINGPRS:
                case PrefectCommand.PASSWORDGPRS:
                case PrefectCommand.PINGPRS:
                    return CommandPulsarM.WriteStringParam;
            }

            // ErrorData marks a name that cannot be written.
            return CommandPulsarM.ErrorData;
        }
        /// <summary>
        /// определяет код чтения архива из имени канала
        /// </summary>
        /// <param name="com">Имя канала</param>
        /// <returns>Код чтения</returns>
        public static byte GetRArhComm(string com)
        {
            // Only K has an archive command, GetArhivData (6); any other name, V included, gets
            // ErrorData.
            switch (com)
            {
                case PrefectCommand.K:
                    return CommandPulsarM.GetArhivData ;
            }
            return CommandPulsarM.ErrorData;
        }
    }
}
