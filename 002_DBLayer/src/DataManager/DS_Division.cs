/*
 * Typed data set for the three tables DM_Division fills and saves: DIVISION, DIVISION_STATION and
 * STATION_ALIAS. Each table class hands its name and string columns to DS_Table, and each row
 * class exposes the columns as properties that read through Get and write through the indexer. The
 * table properties look tables up by name, so they depend on the constructor having added all
 * three.
 */
using System;
using System.Data;

namespace DBLayer.DataManager
{
    public class DS_Division : DataSet
    {
        public DS_Division()
        {
            DataSetName = "DS_Division";
            Namespace = "http://tempuri.org/DS_Division.xsd";
            // The names must equal the ones the adapters map "Table" to, since DM_Helper.Update
            // looks each table up through that mapping.
            Tables.Add(new DIVISIONDataTable());
            Tables.Add(new DIVISION_STATIONDataTable());
            Tables.Add(new STATION_ALIASDataTable());
        }

        public DIVISIONDataTable DIVISION
        {
            get { return (DIVISIONDataTable)Tables["DIVISION"]; }
        }

        public DIVISION_STATIONDataTable DIVISION_STATION
        {
            get { return (DIVISION_STATIONDataTable)Tables["DIVISION_STATION"]; }
        }

        public STATION_ALIASDataTable STATION_ALIAS
        {
            get { return (STATION_ALIASDataTable)Tables["STATION_ALIAS"]; }
        }

        public class DIVISIONDataTable : DS_Table<DIVISIONRow>
        {
            public DIVISIONDataTable()
                : base("DIVISION", "DIVISION", typeof(string), "DESCRIPTION", typeof(string))
            {
            }

            public DIVISIONRow NewDIVISIONRow() { return (DIVISIONRow)NewRow(); }
            public void AddDIVISIONRow(DIVISIONRow row) { Rows.Add(row); }
        }

        public class DIVISIONRow : DS_Row
        {
            internal DIVISIONRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// DIVISION is the key column that DM_Division's adapter matches, by its original
            /// value, when updating or deleting.
            /// </summary>
            public string DIVISION { get { return Get<string>("DIVISION"); } set { this["DIVISION"] = value; } }
            public string DESCRIPTION { get { return Get<string>("DESCRIPTION"); } set { this["DESCRIPTION"] = value; } }
        }

        public class DIVISION_STATIONDataTable : DS_Table<DIVISION_STATIONRow>
        {
            /// <summary>
            /// The columns match the adapter's key pair, DIVISION then STATION, whose original
            /// values find the row on update or delete.
            /// </summary>
            public DIVISION_STATIONDataTable()
                : base("DIVISION_STATION", "DIVISION", typeof(string), "STATION", typeof(string))
            {
            }

            public DIVISION_STATIONRow NewDIVISION_STATIONRow() { return (DIVISION_STATIONRow)NewRow(); }
            public void AddDIVISION_STATIONRow(DIVISION_STATIONRow row) { Rows.Add(row); }
        }

        public class DIVISION_STATIONRow : DS_Row
        {
            internal DIVISION_STATIONRow(DataRowBuilder rb) : base(rb) { }

            public string DIVISION { get { return Get<string>("DIVISION"); } set { this["DIVISION"] = value; } }
            public string STATION { get { return Get<string>("STATION"); } set { this["STATION"] = value; } }
        }

        /// <summary>
        /// The class declares no typed helpers, so rows are added through the base NewRow and
        /// Rows.Add.
        /// </summary>
        public class STATION_ALIASDataTable : DS_Table<STATION_ALIASRow>
        {
            public STATION_ALIASDataTable()
                : base("STATION_ALIAS", "STATION", typeof(string), "ALIAS", typeof(string))
            {
            }
        }

        public class STATION_ALIASRow : DS_Row
        {
            internal STATION_ALIASRow(DataRowBuilder rb) : base(rb) { }

            public string STATION { get { return Get<string>("STATION"); } set { this["STATION"] = value; } }
            public string ALIAS { get { return Get<string>("ALIAS"); } set { this["ALIAS"] = value; } }
        }
    }
}
