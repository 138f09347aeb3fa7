// Stand-in for Microsoft.Office.Interop.Excel: Excel is a host program that is not rebuilt here.
// Only the members that ImportExcel calls, reading the workbook with ExcelDataReader
// (.xls, .xlsx, .csv).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSearchDirection { xlNext = 1, xlPrevious = 2 }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { }
    }

    public class ApplicationClass : Application { }

    public class Workbooks
    {
        /// <summary>
        /// Only Filename is used; Excel's Password, ReadOnly, Delimiter and the other arguments are
        /// ignored here.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            var sheets = new Sheets();
            using (var stream = File.OpenRead(Filename))
            using (var reader = Filename.EndsWith(".csv", StringComparison.OrdinalIgnoreCase)
                ? ExcelReaderFactory.CreateCsvReader(stream, new ExcelReaderConfiguration { FallbackEncoding = Encoding.UTF8 }) : ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = Cell(reader.GetValue(i));
                        rows.Add(row);
                    }
                    sheets.List.Add(new Worksheet(reader.Name ?? Path.GetFileNameWithoutExtension(Filename), rows));
                } while (reader.NextResult());
            }
            return new Workbook(sheets);
        }

        // As in Excel: a number is a double, text a string, an empty cell null.
        static object Cell(object value)
        {
            double d;
            if (value is string s)
            {
                if (s == "") return null;
                if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                return s;
            }
            if (value == null || value is DateTime || value is bool) return value;
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }

    public class Workbook
    {
        public Workbook(Sheets sheets) { Sheets = sheets; }
        public Sheets Sheets { get; }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> List = new List<Worksheet>();
        public int Count => List.Count;
        public object this[object Index] => List[Convert.ToInt32(Index) - 1];
    }

    public class Worksheet
    {
        internal readonly List<object[]> Rows;
        public Worksheet(string name, List<object[]> rows) { Name = name; Rows = rows; }
        public string Name { get; set; }
        /// <summary>
        /// Here this is always the single cell A1; in Excel it is the whole rectangle of used
        /// cells.
        /// </summary>
        public Range UsedRange => new Range(this, 1, 1);

        /// <summary>
        /// Cell2 is ignored, and a range such as "A1:C3" throws; Excel returns the rectangle
        /// between both cells.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            var m = Regex.Match(Cell1.ToString(), @"^\$?([A-Za-z]+)\$?(\d+)$");
            if (!m.Success) throw new ArgumentException("address", nameof(Cell1));
            int col = 0;
            foreach (char c in m.Groups[1].Value.ToUpperInvariant()) col = col * 26 + c - 'A' + 1;
            return new Range(this, int.Parse(m.Groups[2].Value), col);
        }

        internal object Value(int row, int col)
        {
            if (row > Rows.Count || col > Rows[row - 1].Length) return null;
            return Rows[row - 1][col - 1];
        }
    }

    public class Range
    {
        readonly Worksheet sheet;
        readonly int row, col;
        internal Range(Worksheet sheet, int row, int col) { this.sheet = sheet; this.row = row; this.col = col; }

        public object Value2 => sheet.Value(row, col);

        // The first cell, row by row, whose text holds What, ignoring case; null when none does.
        public Range Find(object What, object After, object LookIn, object LookAt, object SearchOrder,
            XlSearchDirection SearchDirection, object MatchCase, object MatchByte, object SearchFormat)
        {
            // After, LookAt, SearchDirection and MatchCase are ignored here; Excel honours them
            // and starts after the After cell.
            string what = What.ToString();
            for (int r = 1; r <= sheet.Rows.Count; r++)
                for (int c = 1; c <= sheet.Rows[r - 1].Length; c++)
                {
                    object v = sheet.Value(r, c);
                    if (v != null && v.ToString().IndexOf(what, StringComparison.CurrentCultureIgnoreCase) >= 0)
                        return new Range(sheet, r, c);
                }
            return null;
        }

        public string get_Address(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle,
            object External, object RelativeTo)
        {
            // The result is always in absolute A1 form, unlike Excel, which follows the absolute
            // flags and ReferenceStyle.
            string letters = "";
            for (int c = col; c > 0; c = (c - 1) / 26) letters = (char)('A' + (c - 1) % 26) + letters;
            return "$" + letters + "$" + row;
        }
    }
}
