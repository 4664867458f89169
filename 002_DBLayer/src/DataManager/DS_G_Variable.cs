/*
 * Typed data set holding G_VARIABLE, the named string values with station, user and last-change
 * time that DM_G_Variable reads and writes. The table class declares the five columns and typed
 * New/Add helpers, and the row class maps each column to a property.
 */
using System;
using System.Data;

namespace DBLayer.DataManager
{
    public class DS_G_Variable : DataSet
    {
        public DS_G_Variable()
        {
            DataSetName = "DS_G_Variable";
            Namespace = "http://tempuri.org/DS_G_Variable.xsd";
            Tables.Add(new G_VARIABLEDataTable());
        }

        public G_VARIABLEDataTable G_VARIABLE
        {
            get { return (G_VARIABLEDataTable)Tables["G_VARIABLE"]; }
        }

        public class G_VARIABLEDataTable : DS_Table<G_VARIABLERow>
        {
            /// <summary>
            /// LASTCHANGE is DateTime here and bound as DBTimeStamp by the adapter; the names must
            /// match the adapter's source columns for an update to find the values.
            /// </summary>
            public G_VARIABLEDataTable()
                : base("G_VARIABLE", "NAME", typeof(string), "VALUE", typeof(string), "STATION", typeof(string), "DPUUSER", typeof(string), "LASTCHANGE", typeof(DateTime))
            {
            }

            /// <summary>
            /// The new row is detached until AddG_VARIABLERow puts it in the table, where the next
            /// update sends it as an insert.
            /// </summary>
            public G_VARIABLERow NewG_VARIABLERow() { return (G_VARIABLERow)NewRow(); }
            public void AddG_VARIABLERow(G_VARIABLERow row) { Rows.Add(row); }
        }

        public class G_VARIABLERow : DS_Row
        {
            internal G_VARIABLERow(DataRowBuilder rb) : base(rb) { }

            public string NAME { get { return Get<string>("NAME"); } set { this["NAME"] = value; } }
            public string VALUE { get { return Get<string>("VALUE"); } set { this["VALUE"] = value; } }
            public string STATION { get { return Get<string>("STATION"); } set { this["STATION"] = value; } }
            public string DPUUSER { get { return Get<string>("DPUUSER"); } set { this["DPUUSER"] = value; } }
            public DateTime LASTCHANGE { get { return Get<DateTime>("LASTCHANGE"); } set { this["LASTCHANGE"] = value; } }
        }
    }
}
