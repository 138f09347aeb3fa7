using System;

namespace PulsarWork
{
    /// <summary>
    /// Описывает класс команд для 1-го типа камуникации
    /// </summary>
    public class CommandPulsarM
    {

        /// <summary>
        /// Ошибка чтения данных, нижний уровень
        /// </summary>
        public const byte ErrorData = 0;
        /// <summary>
        /// Чтение текущих значений с прибора
        /// </summary>
        public const byte ReadCurrent = 1;
        /// <summary>
        /// Запись текущих значений давления в приборе
        /// </summary>
        public const byte WriteCurrent = 3;
        /// <summary>
        /// чтение текущих дата и время прибора
        /// </summary>
        public const byte RDTime = 4;
        /// <summary>
        /// Запись текущих Дата и время  в приборе
        /// </summary>
        public const byte WDTime = 5;
        /// <summary>
        /// Чтение архива K22 прибора.
        /// </summary>
        public const byte GetArhivData = 6;
        /// <summary>
        /// чтение массы пэ
        /// </summary>
        public const byte RMassaPec = 7;
        /// <summary>
        /// Запись массы пэ
        /// </summary>
        public const byte WMassaPec = 8;
        /// <summary>
        /// Тест диодов
        /// </summary>
        public const byte TestDiod = 9;
        /// <summary>
        /// Чтение параметра
        /// </summary>
        public const byte RParametr = 10;
        /// <summary>
        /// Запись параметра
        /// </summary>
        public const byte WParametr = 11;
        /// <summary>
        /// чтение архива ошибок
        /// </summary>
        public const byte ReadErrorArh = 12;
        /// <summary>
        /// чтение байта квартирного выключателя
        /// </summary>
        public const byte ReadKVM = 14;
        /// <summary>
        /// Запись байта квартирного выключателя
        /// </summary>
        public const byte WriteKVM = 15;
        /// <summary>
        /// чтение номера счетчика последнего
        /// </summary>
        public const byte ReadNS = 16;
        /// <summary>
        /// Запись адреса
        /// </summary>
        public const byte WriteAdd = 17;
        /// <summary>
        /// Чтение строкового параметра
        /// </summary>
        public const byte ReadStringParam = 18;
        /// <summary>
        /// Запись строкового параметра
        /// </summary>
        public const byte WriteStringParam = 19;
        /// <summary>
        /// Описывает номера параметров можели M_3
        /// </summary>
        public class NumbeParametr
        {
            /// <summary>
            /// Значение автоматического переподключения в секундах
            /// </summary>
            public const ushort AutoJampTime = 0x0001;
            /// <summary>
            /// Номер кольца
            /// </summary>
            public const ushort NumbeRing = 0x0002;
            /// <summary>
            /// Время работы передачтчика посылки
            /// </summary>
            public const ushort TimePic = 0x0003;
            /// <summary>
            /// Пауз между посылками
            /// </summary>
            public const ushort PausePic = 0x0004;
            /// <summary>
            /// Номер версии
            /// </summary>
            public const ushort Version = 0x0005;
            /// <summary>
            /// Диагностика 
            /// </summary>
            public const ushort Diagnostic = 0x0006;
            /// <summary>
            /// Телефонный номер
            /// </summary>
            public const ushort NumbeTel = 0x0007;
            /// <summary>
            /// Статус модуля - 1
            /// </summary>
            public const ushort StatusMod1 = 0x0A;
            /// <summary>
            /// Статус модуля - 2
            /// </summary>
            public const ushort StatusMod2 = 0x0B;
            /// <summary>
            /// Статус модуля - 3
            /// </summary>
            public const ushort StatusMod3 = 0x0C;
            /// <summary>
            /// Статус модуля - 4
            /// </summary>
            public const ushort StatusMod4 = 0x0D;
            /// <summary>
            /// Статус модуля - 5
            /// </summary>
            public const ushort StatusMod5 = 0x0E;
            /// <summary>
            /// Статус модуля - 6
            /// </summary>
            public const ushort StatusMod6 = 0x0F;
            /// <summary>
            /// Статус модуля - 7
            /// </summary>
            public const ushort StatusMod7 = 0x10;
            /// <summary>
            /// Статус модуля - 8
            /// </summary>
            public const ushort StatusMod8 = 0x11;
            /// <summary>
            /// Статус модуля - 9
            /// </summary>
            public const ushort StatusMod9 = 0x30;
            /// <summary>
            /// Статус модуля - 10
            /// </summary>
            public const ushort StatusMod10 = 0x31;
            /// <summary>
            /// Статус модуля - 11
            /// </summary>
            public const ushort StatusMod11 = 0x32;
            /// <summary>
            /// Статус модуля - 12
            /// </summary>
            public const ushort StatusMod12 = 0x33;
            /// <summary>
            /// Репитер
            /// </summary>
            public const ushort Repetor = 0x13;
            /// <summary>
            /// Время отсутствия посылки
            /// </summary>
            public const ushort NoPitTime = 0x12;
            /// <summary>
            /// Начало массива  
            /// </summary>
            public const ushort QE1 = 0x15;
            /// <summary>
            /// QE2 to QE7 continue the array begun at QE1, one parameter number each, 0x16 to 0x1B.
            /// </summary>
            public const ushort QE2 = 0x16;
            public const ushort QE3 = 0x17;
            public const ushort QE4 = 0x18;
            public const ushort QE5 = 0x19;
            public const ushort QE6 = 0x1A;
            public const ushort QE7 = 0x1B;
            /// <summary>
            /// Нормальная скорость передачи данных последовательного интерфейса счетчика.TNSD
            /// </summary>
            public const ushort NSB = 0x20;
            /// <summary>
            /// Master
            /// </summary>
            public const ushort SH1 = 0x21;
            /// <summary>
            /// SH2 to SH5 follow SH1 in sequence, 0x22 to 0x25.
            /// </summary>
            public const ushort SH2 = 0x22;
            public const ushort SH3 = 0x23;
            public const ushort SH4 = 0x24;
            public const ushort SH5 = 0x25;
            /// <summary>
            /// These numbers lie outside the small consecutive ranges above; the GPRS ones start at
            /// 0x100 and need both bytes of the ushort.
            /// </summary>
            public const ushort UDPPORT = 0x55;
            public const ushort UPDIP = 0x56;
            public const ushort PINGPRS = 0x100;
            public const ushort APN = 0x101;
            public const ushort LoginGPRS = 0x102;
            public const ushort PasswordGPRS = 0x103;
        }
    }
}
