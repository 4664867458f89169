/*
 * Typed data set for profiles. PROFILE and SUBPROFILE each hold a name, configuration and meta
 * text, a SYNCINFO integer and a last-change time, and PROFILE_ASSIGN links a profile name to a
 * sub-profile name. DM_DpuProfile fills these tables in different combinations and saves all three
 * together. Table and row classes pass column names and types to DS_Table and DS_Row and expose
 * typed accessors.
 */
using System;
using System.Data;

namespace DBLayer.DataManager
{
    public class DS_Profile : DataSet
    {
        public DS_Profile()
        {
            DataSetName = "DS_Profile";
            Namespace = "http://tempuri.org/DS_Profile.xsd";
            Tables.Add(new PROFILEDataTable());
            Tables.Add(new SUBPROFILEDataTable());
            // The order of adding does not set the write order; DM_DpuProfile.UpdateDataSet sets
            // it through its adapter order.
            Tables.Add(new PROFILE_ASSIGNDataTable());
        }

        public PROFILEDataTable PROFILE
        {
            get { return (PROFILEDataTable)Tables["PROFILE"]; }
        }

        public SUBPROFILEDataTable SUBPROFILE
        {
            get { return (SUBPROFILEDataTable)Tables["SUBPROFILE"]; }
        }

        public PROFILE_ASSIGNDataTable PROFILE_ASSIGN
        {
            get { return (PROFILE_ASSIGNDataTable)Tables["PROFILE_ASSIGN"]; }
        }

        public class PROFILEDataTable : DS_Table<PROFILERow>
        {
            /// <summary>
            /// The names match the PROFILE adapter's source columns; PROFILE alone is the key for
            /// updates and deletes.
            /// </summary>
            public PROFILEDataTable()
                : base("PROFILE", "PROFILE", typeof(string), "CONFIGURATION", typeof(string), "METAINFO", typeof(string), "SYNCINFO", typeof(int), "LASTCHANGE", typeof(DateTime))
            {
            }

            public PROFILERow NewPROFILERow() { return (PROFILERow)NewRow(); }
            public void AddPROFILERow(PROFILERow row) { Rows.Add(row); }
        }

        public class PROFILERow : DS_Row
        {
            internal PROFILERow(DataRowBuilder rb) : base(rb) { }

            public string PROFILE { get { return Get<string>("PROFILE"); } set { this["PROFILE"] = value; } }
            public string CONFIGURATION { get { return Get<string>("CONFIGURATION"); } set { this["CONFIGURATION"] = value; } }
            public string METAINFO { get { return Get<string>("METAINFO"); } set { this["METAINFO"] = value; } }
            public int SYNCINFO { get { return Get<int>("SYNCINFO"); } set { this["SYNCINFO"] = value; } }
            public DateTime LASTCHANGE { get { return Get<DateTime>("LASTCHANGE"); } set { this["LASTCHANGE"] = value; } }
            /// <summary>
            /// Checks METAINFO for DBNull, so callers can test it before reading the METAINFO
            /// property.
            /// </summary>
            public bool IsMETAINFONull() { return IsNull("METAINFO"); }
        }

        public class SUBPROFILEDataTable : DS_Table<SUBPROFILERow>
        {
            public SUBPROFILEDataTable()
                : base("SUBPROFILE", "SUBPROFILE", typeof(string), "CONFIGURATION", typeof(string), "METAINFO", typeof(string), "SYNCINFO", typeof(int), "LASTCHANGE", typeof(DateTime))
            {
            }

            public SUBPROFILERow NewSUBPROFILERow() { return (SUBPROFILERow)NewRow(); }
            /// <summary>
            /// Added rows are sent as inserts by DM_DpuProfile.UpdateDataSet, after the deletions
            /// of every table.
            /// </summary>
            public void AddSUBPROFILERow(SUBPROFILERow row) { Rows.Add(row); }
        }

        public class SUBPROFILERow : DS_Row
        {
            internal SUBPROFILERow(DataRowBuilder rb) : base(rb) { }

            public string SUBPROFILE { get { return Get<string>("SUBPROFILE"); } set { this["SUBPROFILE"] = value; } }
            public string CONFIGURATION { get { return Get<string>("CONFIGURATION"); } set { this["CONFIGURATION"] = value; } }
            public string METAINFO { get { return Get<string>("METAINFO"); } set { this["METAINFO"] = value; } }
            public int SYNCINFO { get { return Get<int>("SYNCINFO"); } set { this["SYNCINFO"] = value; } }
            public DateTime LASTCHANGE { get { return Get<DateTime>("LASTCHANGE"); } set { this["LASTCHANGE"] = value; } }
            /// <summary>
            /// Same DBNull test as on PROFILERow, here for the sub-profile's METAINFO.
            /// </summary>
            public bool IsMETAINFONull() { return IsNull("METAINFO"); }
        }

        public class PROFILE_ASSIGNDataTable : DS_Table<PROFILE_ASSIGNRow>
        {
            /// <summary>
            /// Both columns form the adapter's key, so changing a link updates the row found by its
            /// original profile and sub-profile pair.
            /// </summary>
            public PROFILE_ASSIGNDataTable()
                : base("PROFILE_ASSIGN", "PROFILE", typeof(string), "SUBPROFILE", typeof(string))
            {
            }

            /// <summary>
            /// A new link is detached until AddPROFILE_ASSIGNRow; the next UpdateDataSet inserts it
            /// after any deletions in all three tables.
            /// </summary>
            public PROFILE_ASSIGNRow NewPROFILE_ASSIGNRow() { return (PROFILE_ASSIGNRow)NewRow(); }
            public void AddPROFILE_ASSIGNRow(PROFILE_ASSIGNRow row) { Rows.Add(row); }
        }

        public class PROFILE_ASSIGNRow : DS_Row
        {
            internal PROFILE_ASSIGNRow(DataRowBuilder rb) : base(rb) { }

            public string PROFILE { get { return Get<string>("PROFILE"); } set { this["PROFILE"] = value; } }
            public string SUBPROFILE { get { return Get<string>("SUBPROFILE"); } set { this["SUBPROFILE"] = value; } }
        }
    }
}
