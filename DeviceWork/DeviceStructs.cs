using System;
using System.Collections.Generic;

namespace DeviceWork
{
    /// <summary>
    /// Single reading. Defaults are the creation time and quality 192.
    /// </summary>
    public class ParametrValue
    {
        /// <summary>
        /// Значение, возвращенное устройством
        /// </summary>
        public Object Value = null;
        /// <summary>
        /// Время для значения
        /// </summary>
        public DateTime Time = DateTime.Now;
        /// <summary>
        /// Бит достоверности
        /// </summary>
        public int Qualit = ParameterBase.TQuality.BQGood;
    }
    /// <summary>
    /// Archive records of one kind. Arhivs starts out null.
    /// </summary>
    public class ParametrValueArhivs
    {
        /// <summary>
        /// список с архивными данными(класс ParametrValue)
        /// </summary>
        public List<ParametrValue> Arhivs;
        /// <summary>
        /// На какой архив следует разделять, см (класс TypeArhiv)
        /// </summary>
        public int typearh = -1;
        /// <summary>
        /// Строка параметр для определения значения в будущем
        /// </summary>
        public string ParametrRead = string.Empty;
    }

    /// <summary>
    /// Parse result of a packet. ArhivList starts out null, and DeviceDate defaults to
    /// DateTime.MinValue.
    /// </summary>
    public class ParametrsValuesRecieved
    {
        public List<ParametrValueArhivs> ArhivList;
        public bool ParsingError = false;
        public string NetAdress = string.Empty;
        public Byte TypeDevice = 0;
        public Byte FirmwareVersion = 0;
        public DateTime DeviceDate = new DateTime(0);
    }

}
