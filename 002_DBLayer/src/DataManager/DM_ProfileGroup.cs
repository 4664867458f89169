/*
 * Loads and saves the PROFILE_GROUP rows of a DS_Station; the PROFILE and STATIONGROUP pair is the
 * key, while SYNCINFO is an ordinary integer column.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;

namespace DBLayer.DataManager
{
    public class DM_ProfileGroup : System.ComponentModel.Component
    {
        private ConnectionManager m_cm;
        private OleDbConnection m_Connection = new OleDbConnection();
        private OleDbDataAdapter m_daProfileGroup;

        public DM_ProfileGroup()
        {
            m_cm = new ConnectionManager(ref m_Connection);
            m_daProfileGroup = DM_Helper.Adapter(m_Connection, "PROFILE_GROUP", 2, "PROFILE", OleDbType.WChar, "STATIONGROUP", OleDbType.WChar, "SYNCINFO", OleDbType.Integer);
        }

        // Fills PROFILE_GROUP; null or "*" leaves a column unfiltered.
        public void Fill_DS(string sProfile, string sGroup, ref DS_Station ds, bool fClear)
        {
            if (fClear)
                ds.Clear();
            // Example: sProfile "*" and sGroup "G1" give "WHERE [STATIONGROUP] = ?" with "G1",
            // ordered by group then profile.
            DM_Helper.FillWhere(m_cm, ds.PROFILE_GROUP, "[STATIONGROUP], [PROFILE]", "PROFILE", sProfile, "STATIONGROUP", sGroup);
        }

        public void UpdateDataSet(DS_Station ds)
        {
            // Only the PROFILE_GROUP table of ds is sent; the other tables of the DS_Station are
            // left as they are.
            DM_Helper.Update(m_cm, ds, m_daProfileGroup);
        }
    }
}
