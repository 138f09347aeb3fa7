using System;

namespace PulsarWork
{
    /// <summary>
    /// Описывает класс команд для 2-го типа камуникации
    /// </summary>

    public class CommandPulsar
    {
        /// <summary>
        /// Установка кварца
        /// </summary>
        public const byte SetKvarc = 0x55;
        /// <summary>
        /// Чтения данных с параметрами приборов
        /// </summary>
        public const byte ReadData = 0x03;
        /// <summary>
        /// записть данных
        /// </summary>
        public const byte WriteData = 0x06;
        /// <summary>
        /// Чтение архива и LCD
        /// </summary>
        public const byte ReadArh = 0x65;
        /// <summary>
        /// Тест диодов
        /// </summary>
        public const byte TestDiod = 0x67;
        /// <summary>
        /// Запись Адреса счетчика
        /// </summary>
        public const byte WriteAdrRM = 0x08;
        /// <summary>
        /// чтение адреса RM-3
        /// </summary>
        public const byte GetAdress = 0x00;
        /// <summary>
        /// Номер версии
        /// </summary>
        public const byte Version = 0x33;
    }
}
