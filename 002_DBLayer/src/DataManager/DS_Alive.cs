/*
 * Typed data set holding the single ALIVE table. The nested table class passes column names and
 * types to DS_Table, and the row class reads each column through Get and writes it through the
 * indexer.
 */
using System;
using System.Data;

namespace DBLayer.DataManager
{
    public class DS_Alive : DataSet
    {
        public DS_Alive()
        {
            DataSetName = "DS_Alive";
            Namespace = "http://tempuri.org/DS_Alive.xsd";
            Tables.Add(new ALIVEDataTable());
        }

        public ALIVEDataTable ALIVE
        {
            // The cast holds because the constructor adds an ALIVEDataTable under the name
            // "ALIVE".
            get { return (ALIVEDataTable)Tables["ALIVE"]; }
        }

        public class ALIVEDataTable : DS_Table<ALIVERow>
        {
            /// <summary>
            /// Columns in order: STATION, DPUUSER and MODULE as strings, C_TIMESTAMP and
            /// S_TIMESTAMP as DateTime, MESSAGE as string and ACTION as int; the properties below
            /// use the same names.
            /// </summary>
            public ALIVEDataTable()
                : base("ALIVE", "STATION", typeof(string), "DPUUSER", typeof(string), "MODULE", typeof(string), "C_TIMESTAMP", typeof(DateTime),
                      "S_TIMESTAMP", typeof(DateTime), "MESSAGE", typeof(string), "ACTION", typeof(int))
            {
            }

            public void AddALIVERow(ALIVERow row) { Rows.Add(row); }
        }

        public class ALIVERow : DS_Row
        {
            /// <summary>
            /// Internal, so code outside the assembly cannot build these rows directly.
            /// </summary>
            internal ALIVERow(DataRowBuilder rb) : base(rb) { }

            public string STATION { get { return Get<string>("STATION"); } set { this["STATION"] = value; } }
            public string DPUUSER { get { return Get<string>("DPUUSER"); } set { this["DPUUSER"] = value; } }
            public string MODULE { get { return Get<string>("MODULE"); } set { this["MODULE"] = value; } }
            public DateTime C_TIMESTAMP { get { return Get<DateTime>("C_TIMESTAMP"); } set { this["C_TIMESTAMP"] = value; } }
            public DateTime S_TIMESTAMP { get { return Get<DateTime>("S_TIMESTAMP"); } set { this["S_TIMESTAMP"] = value; } }
            public string MESSAGE { get { return Get<string>("MESSAGE"); } set { this["MESSAGE"] = value; } }
            public int ACTION { get { return Get<int>("ACTION"); } set { this["ACTION"] = value; } }
        }
    }
}
