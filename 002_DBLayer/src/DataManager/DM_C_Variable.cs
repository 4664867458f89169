/*
 * Loads and saves the C_VARIABLE rows of a DS_C_Variable, a name with two integer counters,
 * through the shared DM_Helper adapter, filtered fill and transactional update.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;

namespace DBLayer.DataManager
{
    public class DM_C_Variable : System.ComponentModel.Component
    {
        private ConnectionManager m_cm;
        private OleDbConnection m_Connection = new OleDbConnection();
        private OleDbDataAdapter m_daC_Variable;

        public DM_C_Variable()
        {
            // The adapter below is built on the same m_Connection that is handed here.
            m_cm = new ConnectionManager(ref m_Connection);
            m_daC_Variable = DM_Helper.Adapter(m_Connection, "C_VARIABLE", 1, "NAME", OleDbType.WChar, "ACTUAL", OleDbType.Integer, "PACKET", OleDbType.Integer);
        }

        // An empty name fills every counter.
        public void Fill_DS(string sName, ref DS_C_Variable ds, bool fClear)
        {
            if (fClear)
                ds.Clear();
            // A null or "*" name also reaches FillWhere unfiltered, since FillWhere skips both;
            // rows come back ordered by NAME.
            DM_Helper.FillWhere(m_cm, ds.C_VARIABLE, "[NAME]", "NAME", sName == "" ? null : sName);
        }

        public void UpdateDataSet(DS_C_Variable ds)
        {
            DM_Helper.Update(m_cm, ds, m_daC_Variable);
        }
    }
}
