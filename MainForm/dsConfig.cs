/*
 * Holds program settings in one table whose columns are a network address, a port name and speed,
 * a line-test flag, two timeouts and a repeat limit. Rows are created with NewConfigRow and
 * appended with AddConfigRow. The table has no Count, and the indexer throws
 * IndexOutOfRangeException when the table has no rows.
 */
using System;
using System.Data;

namespace MainForm
{
    /// <summary>
    /// Настройки программы (Configs.xml)
    /// </summary>
    public class dsConfig : DataSet
    {
        public dsConfig()
        {
            DataSetName = "dsConfig";
            Namespace = "http://tempuri.org/dsConfig.xsd";
            Tables.Add(new ConfigDataTable());
        }

        public ConfigDataTable Config
        {
            get { return (ConfigDataTable)Tables["Config"]; }
        }

        public class ConfigDataTable : DataTable
        {
            public ConfigDataTable() : base("Config")
            {
                Columns.Add("NetAdr", typeof(string));
                Columns.Add("ComPort", typeof(string));
                // PortSpeed, the two timeouts and MaxRepeat are int columns and TestLine is bool,
                // so loaded XML values must parse to those types.
                Columns.Add("PortSpeed", typeof(int));
                Columns.Add("TestLine", typeof(bool));
                Columns.Add("AfteTimeOut", typeof(int));
                Columns.Add("BefoTimeOut", typeof(int));
                Columns.Add("MaxRepeat", typeof(int));
            }
            public ConfigRow this[int index] { get { return (ConfigRow)Rows[index]; } }
            public ConfigRow NewConfigRow() { return (ConfigRow)NewRow(); }
            public void AddConfigRow(ConfigRow row) { Rows.Add(row); }
            protected override Type GetRowType() { return typeof(ConfigRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ConfigRow(builder); }
        }

        public class ConfigRow : DataRow
        {
            internal ConfigRow(DataRowBuilder rb) : base(rb) { }
            public string NetAdr { get { return (string)this["NetAdr"]; } set { this["NetAdr"] = value; } }
            public string ComPort { get { return (string)this["ComPort"]; } set { this["ComPort"] = value; } }
            /// <summary>
            /// The value-type getters unbox directly. A column left as DBNull, for example because
            /// its element was missing from the loaded XML, throws InvalidCastException, so every
            /// field needs a value before it is read.
            /// </summary>
            public int PortSpeed { get { return (int)this["PortSpeed"]; } set { this["PortSpeed"] = value; } }
            public bool TestLine { get { return (bool)this["TestLine"]; } set { this["TestLine"] = value; } }
            public int AfteTimeOut { get { return (int)this["AfteTimeOut"]; } set { this["AfteTimeOut"] = value; } }
            public int BefoTimeOut { get { return (int)this["BefoTimeOut"]; } set { this["BefoTimeOut"] = value; } }
            public int MaxRepeat { get { return (int)this["MaxRepeat"]; } set { this["MaxRepeat"] = value; } }
        }
    }
}
