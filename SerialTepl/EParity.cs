namespace SerialTepl
{
    /// <summary>
    /// Паритет при работе с COM портом
    /// </summary>
    public enum EParity
    {
        /// <summary>
        /// Без паритета
        /// </summary>
        None = 0,
        /// <summary>
        /// Нечетности суммы бит
        /// </summary>
        Odd = 1,
        /// <summary>
        /// Четности суммы бит
        /// </summary>
        Even = 2,
        /// <summary>
        /// Паритет всегда единица
        /// </summary>
        Mark = 3,
        /// <summary>
        /// Паритет всегда ноль
        /// </summary>
        Space = 4
    }
}
