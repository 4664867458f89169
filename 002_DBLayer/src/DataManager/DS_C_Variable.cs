/*
 * Typed data set for C_VARIABLE, the name and two integer columns that DM_C_Variable fills and
 * saves; the table class adds a typed factory and adder, and the row class exposes each column as
 * a property.
 */
using System;
using System.Data;

namespace DBLayer.DataManager
{
    public class DS_C_Variable : DataSet
    {
        public DS_C_Variable()
        {
            DataSetName = "DS_C_Variable";
            Namespace = "http://tempuri.org/DS_C_Variable.xsd";
            Tables.Add(new C_VARIABLEDataTable());
        }

        public C_VARIABLEDataTable C_VARIABLE
        {
            get { return (C_VARIABLEDataTable)Tables["C_VARIABLE"]; }
        }

        public class C_VARIABLEDataTable : DS_Table<C_VARIABLERow>
        {
            /// <summary>
            /// The names match the source columns of DM_C_Variable's adapter, so an update finds
            /// each value by name.
            /// </summary>
            public C_VARIABLEDataTable()
                : base("C_VARIABLE", "NAME", typeof(string), "ACTUAL", typeof(int), "PACKET", typeof(int))
            {
            }

            /// <summary>
            /// The cast needs NewRow to produce a C_VARIABLERow; the row stays detached until
            /// AddC_VARIABLERow adds it.
            /// </summary>
            public C_VARIABLERow NewC_VARIABLERow() { return (C_VARIABLERow)NewRow(); }
            public void AddC_VARIABLERow(C_VARIABLERow row) { Rows.Add(row); }
        }

        public class C_VARIABLERow : DS_Row
        {
            internal C_VARIABLERow(DataRowBuilder rb) : base(rb) { }

            public string NAME { get { return Get<string>("NAME"); } set { this["NAME"] = value; } }
            public int ACTUAL { get { return Get<int>("ACTUAL"); } set { this["ACTUAL"] = value; } }
            public int PACKET { get { return Get<int>("PACKET"); } set { this["PACKET"] = value; } }
        }
    }
}
