namespace SerialTepl
{
    /// <summary>
    /// Описание делегата для метода, который фиксирует конец телеграммы
    /// </summary>
    /// <param name="sbIn">Строка - полученная телегамма</param>
    /// <param name="sbOut">Строка - передаваемая телегамма</param>
    public delegate int FindEnd(string sbIn, string sbOut);
}
