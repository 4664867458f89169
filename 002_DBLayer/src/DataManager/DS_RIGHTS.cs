/*
 * Typed data set with two tables: RIGHTS holds an int PERMISSION per MODULE, USERGROUP and
 * RIGHTID, and RIGHTSDESCRIPTION holds DESCRIPTION text per MODULE, RIGHTID and LANGUAGE. Each
 * table gets its columns from the name/type pairs it hands to DS_Table. DS_Table creates its rows
 * as the nested row classes. Their properties read through DS_Row.Get and write through the
 * untyped row indexer.
 */
using System;
using System.Data;

namespace DBLayer.DataManager
{
    public class DS_RIGHTS : DataSet
    {
        public DS_RIGHTS()
        {
            DataSetName = "DS_RIGHTS";
            Namespace = "http://tempuri.org/DS_RIGHTS.xsd";
            // The getters below look tables up by name, so the names passed to each table's base
            // constructor must stay "RIGHTS" and "RIGHTSDESCRIPTION"; with any other name the
            // indexer finds nothing and the getter returns null.
            Tables.Add(new RIGHTSDataTable());
            Tables.Add(new RIGHTSDESCRIPTIONDataTable());
        }

        public RIGHTSDataTable RIGHTS
        {
            get { return (RIGHTSDataTable)Tables["RIGHTS"]; }
        }

        public RIGHTSDESCRIPTIONDataTable RIGHTSDESCRIPTION
        {
            get { return (RIGHTSDESCRIPTIONDataTable)Tables["RIGHTSDESCRIPTION"]; }
        }

        public class RIGHTSDataTable : DS_Table<RIGHTSRow>
        {
            public RIGHTSDataTable()
                : base("RIGHTS", "MODULE", typeof(string), "USERGROUP", typeof(string), "RIGHTID", typeof(string), "PERMISSION", typeof(int), "SYNCINFO", typeof(int), "LASTCHANGE", typeof(DateTime))
            {
            }

            /// <summary>
            /// NewRow goes through DS_Table.NewRowFromBuilder, so the cast to RIGHTSRow holds; the
            /// row stays detached from the table until AddRIGHTSRow adds it.
            /// </summary>
            public RIGHTSRow NewRIGHTSRow() { return (RIGHTSRow)NewRow(); }
            public void AddRIGHTSRow(RIGHTSRow row) { Rows.Add(row); }
        }

        public class RIGHTSRow : DS_Row
        {
            internal RIGHTSRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Each getter throws StrongTypingException while its column is DBNull, which is the
            /// state of every column in a freshly created row, so fields must be set before they
            /// are read.
            /// </summary>
            public string MODULE { get { return Get<string>("MODULE"); } set { this["MODULE"] = value; } }
            public string USERGROUP { get { return Get<string>("USERGROUP"); } set { this["USERGROUP"] = value; } }
            public string RIGHTID { get { return Get<string>("RIGHTID"); } set { this["RIGHTID"] = value; } }
            public int PERMISSION { get { return Get<int>("PERMISSION"); } set { this["PERMISSION"] = value; } }
            public int SYNCINFO { get { return Get<int>("SYNCINFO"); } set { this["SYNCINFO"] = value; } }
            public DateTime LASTCHANGE { get { return Get<DateTime>("LASTCHANGE"); } set { this["LASTCHANGE"] = value; } }
        }

        public class RIGHTSDESCRIPTIONDataTable : DS_Table<RIGHTSDESCRIPTIONRow>
        {
            public RIGHTSDESCRIPTIONDataTable()
                : base("RIGHTSDESCRIPTION", "MODULE", typeof(string), "RIGHTID", typeof(string), "LANGUAGE", typeof(int), "DESCRIPTION", typeof(string), "LASTCHANGE", typeof(DateTime))
            {
            }

            public RIGHTSDESCRIPTIONRow NewRIGHTSDESCRIPTIONRow() { return (RIGHTSDESCRIPTIONRow)NewRow(); }
            public void AddRIGHTSDESCRIPTIONRow(RIGHTSDESCRIPTIONRow row) { Rows.Add(row); }
        }

        public class RIGHTSDESCRIPTIONRow : DS_Row
        {
            internal RIGHTSDESCRIPTIONRow(DataRowBuilder rb) : base(rb) { }

            public string MODULE { get { return Get<string>("MODULE"); } set { this["MODULE"] = value; } }
            public string RIGHTID { get { return Get<string>("RIGHTID"); } set { this["RIGHTID"] = value; } }
            public int LANGUAGE { get { return Get<int>("LANGUAGE"); } set { this["LANGUAGE"] = value; } }
            public string DESCRIPTION { get { return Get<string>("DESCRIPTION"); } set { this["DESCRIPTION"] = value; } }
            public DateTime LASTCHANGE { get { return Get<DateTime>("LASTCHANGE"); } set { this["LASTCHANGE"] = value; } }
        }
    }
}
