/*
 * Holds the parameter rows shown for a device: internal name, display name, value as text, an
 * error flag with its comment, and the fWrite flag. Rows are made with NewCurrParamRow, filled,
 * and appended with AddCurrParamRow. After that, Count and the indexer see them in insertion
 * order.
 */
using System;
using System.Data;

namespace MainForm
{
    /// <summary>
    /// Таблица параметров прибора в окне (текущие, системные, дополнительные)
    /// </summary>
    public class dsCurr : DataSet
    {
        public dsCurr()
        {
            DataSetName = "dsCurr";
            Namespace = "http://tempuri.org/dsCurr.xsd";
            Tables.Add(new CurrParamDataTable());
        }

        public CurrParamDataTable CurrParam
        {
            get { return (CurrParamDataTable)Tables["CurrParam"]; }
        }

        public class CurrParamDataTable : DataTable
        {
            public CurrParamDataTable() : base("CurrParam")
            {
                Columns.Add("Name", typeof(string));
                Columns.Add("DisplayName", typeof(string));
                Columns.Add("Value", typeof(string));
                // Error and fWrite are bool columns with no default value, so a new row leaves
                // them DBNull until they are assigned.
                Columns.Add("Error", typeof(bool));
                Columns.Add("CommentEr", typeof(string));
                Columns.Add("fWrite", typeof(bool));
            }
            public int Count { get { return Rows.Count; } }
            public CurrParamRow this[int index] { get { return (CurrParamRow)Rows[index]; } }
            public CurrParamRow NewCurrParamRow() { return (CurrParamRow)NewRow(); }
            public void AddCurrParamRow(CurrParamRow row) { Rows.Add(row); }
            protected override Type GetRowType() { return typeof(CurrParamRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CurrParamRow(builder); }
        }

        public class CurrParamRow : DataRow
        {
            internal CurrParamRow(DataRowBuilder rb) : base(rb) { }
            public string Name { get { return (string)this["Name"]; } set { this["Name"] = value; } }
            public string DisplayName { get { return (string)this["DisplayName"]; } set { this["DisplayName"] = value; } }
            public string Value { get { return (string)this["Value"]; } set { this["Value"] = value; } }
            /// <summary>
            /// These getters unbox to bool, so reading Error or fWrite on a row where it was never
            /// set throws InvalidCastException. Set both when the row is created.
            /// </summary>
            public bool Error { get { return (bool)this["Error"]; } set { this["Error"] = value; } }
            public string CommentEr { get { return (string)this["CommentEr"]; } set { this["CommentEr"] = value; } }
            public bool fWrite { get { return (bool)this["fWrite"]; } set { this["fWrite"] = value; } }
        }
    }
}
