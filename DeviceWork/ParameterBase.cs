namespace DeviceWork
{
    /// <summary>
    /// Общее для значений параметров
    /// </summary>
    public class ParameterBase
    {
        /// <summary>
        /// Коды достоверности (ParametrValue.Qualit)
        /// </summary>
        public class TQuality
        {
            /// <summary>
            /// Достоверное значение
            /// </summary>
            public const int BQGood = 192;
            /// <summary>
            /// Нет питания
            /// </summary>
            public const int BQNoPower = 28;
            /// <summary>
            /// Нет сигнала
            /// </summary>
            public const int BQNoSignal = 8;
        }
    }
}
