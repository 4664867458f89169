/*
 * Typed data set linking stations to station groups and profiles to station groups, built like
 * DS_RIGHTS. DS_Table supplies the columns from name/type pairs and creates the nested row
 * classes. Each row property reads through DS_Row.Get, which throws on DBNull.
 */
using System;
using System.Data;

namespace DBLayer.DataManager
{
    public class DS_Station : DataSet
    {
        public DS_Station()
        {
            DataSetName = "DS_Station";
            Namespace = "http://tempuri.org/DS_Station.xsd";
            Tables.Add(new STATION_GROUPDataTable());
            // Tables are registered under the names given to their base constructors, and the
            // STATION_GROUP and PROFILE_GROUP getters look them up by those names; a renamed table
            // makes its getter return null.
            Tables.Add(new PROFILE_GROUPDataTable());
        }

        public STATION_GROUPDataTable STATION_GROUP
        {
            get { return (STATION_GROUPDataTable)Tables["STATION_GROUP"]; }
        }

        public PROFILE_GROUPDataTable PROFILE_GROUP
        {
            get { return (PROFILE_GROUPDataTable)Tables["PROFILE_GROUP"]; }
        }

        public class STATION_GROUPDataTable : DS_Table<STATION_GROUPRow>
        {
            public STATION_GROUPDataTable()
                : base("STATION_GROUP", "STATION", typeof(string), "STATIONGROUP", typeof(string))
            {
            }

            public STATION_GROUPRow NewSTATION_GROUPRow() { return (STATION_GROUPRow)NewRow(); }
            public void AddSTATION_GROUPRow(STATION_GROUPRow row) { Rows.Add(row); }
        }

        public class STATION_GROUPRow : DS_Row
        {
            internal STATION_GROUPRow(DataRowBuilder rb) : base(rb) { }

            public string STATION { get { return Get<string>("STATION"); } set { this["STATION"] = value; } }
            public string STATIONGROUP { get { return Get<string>("STATIONGROUP"); } set { this["STATIONGROUP"] = value; } }
        }

        public class PROFILE_GROUPDataTable : DS_Table<PROFILE_GROUPRow>
        {
            /// <summary>
            /// Besides its two string keys, PROFILE_GROUP carries an int SYNCINFO; reading it on a
            /// row where it was never set throws StrongTypingException.
            /// </summary>
            public PROFILE_GROUPDataTable()
                : base("PROFILE_GROUP", "PROFILE", typeof(string), "STATIONGROUP", typeof(string), "SYNCINFO", typeof(int))
            {
            }

            public PROFILE_GROUPRow NewPROFILE_GROUPRow() { return (PROFILE_GROUPRow)NewRow(); }
            public void AddPROFILE_GROUPRow(PROFILE_GROUPRow row) { Rows.Add(row); }
        }

        public class PROFILE_GROUPRow : DS_Row
        {
            internal PROFILE_GROUPRow(DataRowBuilder rb) : base(rb) { }

            public string PROFILE { get { return Get<string>("PROFILE"); } set { this["PROFILE"] = value; } }
            public string STATIONGROUP { get { return Get<string>("STATIONGROUP"); } set { this["STATIONGROUP"] = value; } }
            public int SYNCINFO { get { return Get<int>("SYNCINFO"); } set { this["SYNCINFO"] = value; } }
        }
    }
}
