/*
 * Loads and saves the three division tables of a DS_Division: divisions, the stations of each
 * division, and station aliases. DIVISION_STATION and STATION_ALIAS use both of their columns as
 * key, so an edit to either value updates the row found by its original pair.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;

namespace DBLayer.DataManager
{
    public class DM_Division : System.ComponentModel.Component
    {
        private ConnectionManager m_cm;
        private OleDbConnection m_Connection = new OleDbConnection();
        private OleDbDataAdapter m_daDivision;
        private OleDbDataAdapter m_daDivisionStation;
        private OleDbDataAdapter m_daStationAlias;

        public DM_Division()
        {
            m_cm = new ConnectionManager(ref m_Connection);
            m_daDivision = DM_Helper.Adapter(m_Connection, "DIVISION", 1, "DIVISION", OleDbType.WChar, "DESCRIPTION", OleDbType.WChar);
            m_daDivisionStation = DM_Helper.Adapter(m_Connection, "DIVISION_STATION", 2, "DIVISION", OleDbType.WChar, "STATION", OleDbType.WChar);
            m_daStationAlias = DM_Helper.Adapter(m_Connection, "STATION_ALIAS", 2, "STATION", OleDbType.WChar, "ALIAS", OleDbType.WChar);
        }

        // Fills DIVISION, DIVISION_STATION and STATION_ALIAS completely.
        public void Fill_DS(ref DS_Division ds, bool fClear)
        {
            if (fClear)
                ds.Clear();
            DM_Helper.FillWhere(m_cm, ds.DIVISION, "[DIVISION]");
            DM_Helper.FillWhere(m_cm, ds.DIVISION_STATION, "[DIVISION], [STATION]");
            DM_Helper.FillWhere(m_cm, ds.STATION_ALIAS, "[STATION], [ALIAS]");
        }

        public void UpdateDataSet(DS_Division ds)
        {
            // All three adapters share one transaction: deletions of every table go first, then
            // inserts and updates, and a failure in any table rolls back the others.
            DM_Helper.Update(m_cm, ds, m_daDivision, m_daDivisionStation, m_daStationAlias);
        }
    }
}
