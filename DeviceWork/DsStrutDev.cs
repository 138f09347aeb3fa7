/*
 * Typed DataSet that holds device types and, under each type, its parameters, laid out so that
 * ReadXml and WriteXml of the parameter files map straight onto it. The parent table has an
 * auto-incremented hidden key, and the child table carries the same hidden column. A nested
 * relation joins them, so parameters appear as child elements of their device type and the key is
 * never written to the XML. Rows come out typed because each table overrides its row type and row
 * builder.
 */
using System;
using System.Data;

namespace DeviceWork
{
    /// <summary>
    /// Структура параметров приборов (PulsarCurrent.xml, PulsarSystem.xml, PulsarSets.XML):
    /// DeviceParam - тип прибора, вложенные Parametrs - его параметры
    /// </summary>
    public class DsStrutDev : DataSet
    {
        public DsStrutDev()
        {
            DataSetName = "DsStrutDev";
            Namespace = "http://tempuri.org/DsStrutDev.xsd";
            Tables.Add(new DeviceParamDataTable());
            Tables.Add(new ParametrsDataTable());
            // The relation needs both tables to be added first. Nested makes XML reading fill the
            // child DeviceParam_Id from the enclosing element, which is how each parameter gets
            // attached to its parent.
            Relations.Add(new DataRelation("DeviceParam_Parametrs", DeviceParam.Columns["DeviceParam_Id"], Tables["Parametrs"].Columns["DeviceParam_Id"]) { Nested = true });
        }

        public DeviceParamDataTable DeviceParam
        {
            get { return (DeviceParamDataTable)Tables["DeviceParam"]; }
        }

        public class DeviceParamDataTable : DataTable
        {
            public DeviceParamDataTable() : base("DeviceParam")
            {
                // AutoIncrement numbers parent rows in insertion order. As the primary key the
                // column must be unique, and the Hidden mapping keeps it out of the written XML.
                DataColumn id = Columns.Add("DeviceParam_Id", typeof(int));
                id.AutoIncrement = true;
                id.ColumnMapping = MappingType.Hidden;
                Columns.Add("Name", typeof(string)).ColumnMapping = MappingType.Attribute;
                PrimaryKey = new DataColumn[] { id };
            }
            public int Count { get { return Rows.Count; } }
            public DeviceParamRow this[int index] { get { return (DeviceParamRow)Rows[index]; } }
            protected override Type GetRowType() { return typeof(DeviceParamRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeviceParamRow(builder); }
        }

        public class ParametrsDataTable : DataTable
        {
            public ParametrsDataTable() : base("Parametrs")
            {
                foreach (string c in new string[] { "Name", "NameDisplay", "Value" })
                    Columns.Add(c, typeof(string)).ColumnMapping = MappingType.Attribute;
                // Foreign key with no constraint beyond the relation, so many parameters can share
                // one parent id.
                Columns.Add("DeviceParam_Id", typeof(int)).ColumnMapping = MappingType.Hidden;
            }
            protected override Type GetRowType() { return typeof(ParametrsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ParametrsRow(builder); }
        }

        public class DeviceParamRow : DataRow
        {
            internal DeviceParamRow(DataRowBuilder rb) : base(rb) { }
            public string Name { get { return (string)this["Name"]; } set { this["Name"] = value; } }
            public ParametrsRow[] GetParametrsRows()
            {
                // The array cast works because the child array is created with the type GetRowType
                // returns, here ParametrsRow. A type with no parameters gives an empty array.
                return (ParametrsRow[])GetChildRows("DeviceParam_Parametrs");
            }
        }

        public class ParametrsRow : DataRow
        {
            internal ParametrsRow(DataRowBuilder rb) : base(rb) { }
            /// <summary>
            /// Name and NameDisplay cast directly, so reading them throws when the attribute was
            /// absent from the XML; only Value checks for DBNull.
            /// </summary>
            public string Name { get { return (string)this["Name"]; } set { this["Name"] = value; } }
            public string NameDisplay { get { return (string)this["NameDisplay"]; } set { this["NameDisplay"] = value; } }
            /// <summary>Заводское значение; null, если его нет</summary>
            public string Value { get { return IsNull("Value") ? null : (string)this["Value"]; } set { this["Value"] = value; } }
        }
    }
}
