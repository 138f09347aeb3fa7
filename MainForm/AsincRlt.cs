namespace MainForm
{
    /// <summary>
    /// Объект, передаваемый каждой операции над группой приборов
    /// </summary>
    public class AsincRlt
    {
    }
}
