/*
 * Keeps a log of the exchange as rows of string pairs: one column for what was written and one for
 * what was read. A row is built with NewInfoRow, filled, then appended with AddInfoRow. Until it
 * is appended, Count does not include it and the indexer cannot reach it.
 */
using System;
using System.Data;

namespace MainForm
{
    /// <summary>
    /// Протокол обмена: посланные и принятые байты
    /// </summary>
    public class DsInfo : DataSet
    {
        public DsInfo()
        {
            DataSetName = "DsInfo";
            Namespace = "http://tempuri.org/DsInfo.xsd";
            Tables.Add(new InfoDataTable());
        }

        public InfoDataTable Info
        {
            get { return (InfoDataTable)Tables["Info"]; }
        }

        public class InfoDataTable : DataTable
        {
            public InfoDataTable() : base("Info")
            {
                Columns.Add("WriteData", typeof(string));
                Columns.Add("ReadData", typeof(string));
            }
            public int Count { get { return Rows.Count; } }
            public InfoRow this[int index] { get { return (InfoRow)Rows[index]; } }
            public InfoRow NewInfoRow() { return (InfoRow)NewRow(); }
            public void AddInfoRow(InfoRow row) { Rows.Add(row); }
            protected override Type GetRowType() { return typeof(InfoRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new InfoRow(builder); }
        }

        public class InfoRow : DataRow
        {
            internal InfoRow(DataRowBuilder rb) : base(rb) { }
            /// <summary>
            /// Both getters cast directly, so reading a side that was never set throws
            /// InvalidCastException rather than returning null.
            /// </summary>
            public string WriteData { get { return (string)this["WriteData"]; } set { this["WriteData"] = value; } }
            public string ReadData { get { return (string)this["ReadData"]; } set { this["ReadData"] = value; } }
        }
    }
}
