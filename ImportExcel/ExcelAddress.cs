using System.Text.RegularExpressions;

namespace ImportExcel
{
    public partial class ExcelAddress
    {
        /// <summary>
        /// Разбирает адрес A1 ("$B$3") на { "B", "3" }: сначала буквы столбца, потом номер строки.
        /// null, если адрес не такой.
        /// </summary>
        public static string[] Extract(string Address)
        {
            Match m = Regex.Match(Address, @"^\$?([A-Za-z]+)\$?(\d+)$");
            if (!m.Success)
                return null;
            return new string[] { m.Groups[1].Value, m.Groups[2].Value };
        }
    }
}
