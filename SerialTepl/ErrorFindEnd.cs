namespace SerialTepl
{
    /// <summary>
    /// Ошибки получения результата, используется внутри модуля.
    /// </summary>
    public class ErrorFindEnd
    {
        /// <summary>
        /// Нормальный результат
        /// </summary>
        public const int NoError = 0;
        /// <summary>
        /// Неправильный конец телеграммы
        /// </summary>
        public const int NoEnd = 1;
        /// <summary>
        /// Ошибка контрольной суммы
        /// </summary>
        public const int CrcError = 2;
    }
}
