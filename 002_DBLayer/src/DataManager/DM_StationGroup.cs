/*
 * Loads and saves the STATION_GROUP rows of a DS_Station, pairing stations with groups, with both
 * columns as key so an update finds the row by its original pair.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;

namespace DBLayer.DataManager
{
    public class DM_StationGroup : System.ComponentModel.Component
    {
        private ConnectionManager m_cm;
        private OleDbConnection m_Connection = new OleDbConnection();
        private OleDbDataAdapter m_daStationGroup;

        public DM_StationGroup()
        {
            m_cm = new ConnectionManager(ref m_Connection);
            m_daStationGroup = DM_Helper.Adapter(m_Connection, "STATION_GROUP", 2, "STATION", OleDbType.WChar, "STATIONGROUP", OleDbType.WChar);
        }

        // Fills STATION_GROUP; null or "*" leaves a column unfiltered.
        public void Fill_DS(string sStation, string sGroup, ref DS_Station ds, bool fClear)
        {
            if (fClear)
                ds.Clear();
            // Rows are ordered by group, then station; with both arguments null or "*" the whole
            // table is read.
            DM_Helper.FillWhere(m_cm, ds.STATION_GROUP, "[STATIONGROUP], [STATION]", "STATION", sStation, "STATIONGROUP", sGroup);
        }

        public void UpdateDataSet(DS_Station ds)
        {
            DM_Helper.Update(m_cm, ds, m_daStationGroup);
        }
    }
}
