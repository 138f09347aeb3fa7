/*
 * Holds rows taken from an Excel sheet as plain strings, one row per flat, with no key and no type
 * checks. Rows are added through AddeImportExcelRow, which fills every column by position. They
 * are read back through the indexer and the typed row's getters.
 */
using System;
using System.Data;

namespace ImportExcel
{
    /// <summary>
    /// Квартиры, прочитанные из файла Excel (таблица eImportExcel)
    /// </summary>
    public class XSDImportExcel : DataSet
    {
        public XSDImportExcel()
        {
            DataSetName = "XSDImportExcel";
            Namespace = "http://tempuri.org/XSDImportExcel.xsd";
            Tables.Add(new eImportExcelDataTable());
        }

        public eImportExcelDataTable eImportExcel
        {
            get { return (eImportExcelDataTable)Tables["eImportExcel"]; }
        }

        public class eImportExcelDataTable : DataTable
        {
            public eImportExcelDataTable() : base("eImportExcel")
            {
                // All eight columns are strings. Their order here is the order AddeImportExcelRow
                // relies on when it assigns ItemArray.
                foreach (string c in new string[] { "Name", "Floor", "FlatNumber", "GVSFirst", "HVSFirst", "GVSNumber", "HVSNumber", "Flat" })
                    Columns.Add(c, typeof(string));
            }
            public int Count { get { return Rows.Count; } }
            public eImportExcelRow this[int index] { get { return (eImportExcelRow)Rows[index]; } }
            public eImportExcelRow AddeImportExcelRow(string Name, string Floor, string FlatNumber, string GVSFirst, string HVSFirst, string GVSNumber, string HVSNumber, string Flat)
            {
                eImportExcelRow row = (eImportExcelRow)NewRow();
                // ItemArray assigns by position, so Name goes to column 0 and Flat to column 7;
                // swapping two arguments silently swaps their columns.
                row.ItemArray = new object[] { Name, Floor, FlatNumber, GVSFirst, HVSFirst, GVSNumber, HVSNumber, Flat };
                Rows.Add(row);
                return row;
            }
            protected override Type GetRowType() { return typeof(eImportExcelRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new eImportExcelRow(builder); }
        }

        public class eImportExcelRow : DataRow
        {
            internal eImportExcelRow(DataRowBuilder rb) : base(rb) { }
            /// <summary>
            /// The getters cast straight to string, so a cell left as DBNull throws
            /// InvalidCastException. Name, GVSNumber and HVSNumber have no getter here and are
            /// reached by column name.
            /// </summary>
            public string Floor { get { return (string)this["Floor"]; } }
            public string FlatNumber { get { return (string)this["FlatNumber"]; } }
            public string GVSFirst { get { return (string)this["GVSFirst"]; } }
            public string HVSFirst { get { return (string)this["HVSFirst"]; } }
            /// <summary>Канал квартиры в модуле этажа (столбец Flat)</summary>
            public string FlatChannel { get { return (string)this["Flat"]; } }
        }
    }
}
