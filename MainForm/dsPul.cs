/*
 * Holds the device list of a group: sequence number, address, type code, type name and comment.
 * DataSetName RegList and the namespace set the root element and namespace used when the list is
 * read from or written to XML. The table turns the standard row events into typed events that
 * carry the row, so subscribers get a RegestratorRow without casting.
 */
using System;
using System.Data;

namespace MainForm
{
    /// <summary>
    /// Список приборов группы (Pulsar.pul)
    /// </summary>
    public class dsPul : DataSet
    {
        /// <summary>
        /// Signature shared by both typed events. The event argument carries only the row, not the
        /// DataRowAction.
        /// </summary>
        public delegate void RegestratorRowChangeEventHandler(object sender, RegestratorRowChangeEvent e);

        public dsPul()
        {
            DataSetName = "RegList";
            Namespace = "http://tempuri.org/XMLSchema.xsd";
            Tables.Add(new RegestratorDataTable());
        }

        public RegestratorDataTable Regestrator
        {
            get { return (RegestratorDataTable)Tables["Regestrator"]; }
        }

        public class RegestratorDataTable : DataTable
        {
            public event RegestratorRowChangeEventHandler RegestratorRowChanged;
            public event RegestratorRowChangeEventHandler RegestratorRowDeleting;

            public RegestratorDataTable() : base("Regestrator")
            {
                Columns.Add("nn", typeof(long));
                Columns.Add("Adress", typeof(string));
                Columns.Add("Typ", typeof(long));
                Columns.Add("TypName", typeof(string));
                Columns.Add("Comment", typeof(string));
            }
            public int Count { get { return Rows.Count; } }
            public RegestratorRow this[int index] { get { return (RegestratorRow)Rows[index]; } }
            public RegestratorRow NewRegestratorRow() { return (RegestratorRow)NewRow(); }
            public void AddRegestratorRow(RegestratorRow row) { Rows.Add(row); }
            protected override Type GetRowType() { return typeof(RegestratorRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RegestratorRow(builder); }

            /// <summary>
            /// Calls the base first so ordinary RowChanged handlers run, then raises the typed
            /// event. RowChanged fires alike for adds, edits, commits and rollbacks, and because
            /// the action is dropped, handlers cannot tell these apart.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (RegestratorRowChanged != null)
                    RegestratorRowChanged(this, new RegestratorRowChangeEvent((RegestratorRow)e.Row));
            }
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                // Raised before the row is removed, so handlers can still read its fields.
                base.OnRowDeleting(e);
                if (RegestratorRowDeleting != null)
                    RegestratorRowDeleting(this, new RegestratorRowChangeEvent((RegestratorRow)e.Row));
            }
        }

        public class RegestratorRow : DataRow
        {
            internal RegestratorRow(DataRowBuilder rb) : base(rb) { }
            public long nn { get { return (long)this["nn"]; } set { this["nn"] = value; } }
            public string Adress { get { return (string)this["Adress"]; } set { this["Adress"] = value; } }
            public long Typ { get { return (long)this["Typ"]; } set { this["Typ"] = value; } }
            public string TypName { get { return (string)this["TypName"]; } set { this["TypName"] = value; } }
            public string Comment { get { return (string)this["Comment"]; } set { this["Comment"] = value; } }
            /// <summary>
            /// nn is a long column that can be DBNull. Check IsnnNull before calling the nn getter,
            /// which otherwise throws InvalidCastException.
            /// </summary>
            public bool IsnnNull() { return IsNull("nn"); }
        }

        public class RegestratorRowChangeEvent : EventArgs
        {
            public RegestratorRowChangeEvent(RegestratorRow row) { Row = row; }
            public RegestratorRow Row { get; private set; }
        }
    }
}
