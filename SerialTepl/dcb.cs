namespace SerialTepl
{
    /// <summary>
    /// Структура подробного описания конфигурации Serial Port 
    /// </summary>
    public struct dcb
    {
        /// <summary>
        /// Скорость обмена по последовательному порту
        /// </summary>
        public int Speed;
        /// <summary>
        /// Паритет нечетный
        /// </summary>
        public bool oddControl;
        /// <summary>
        /// Кол-во стоповых бит
        /// </summary>
        public string StopBit; 
        /// <summary>
        /// Кол-во бит данных
        /// </summary>
        public int DataBit;
    }
}
