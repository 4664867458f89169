/*
 * Loads and saves G_VARIABLE rows (name, value, station, user and last change) between the
 * database and a DS_G_Variable, with NAME alone as the key that updates and deletes match on.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;

namespace DBLayer.DataManager
{
    public class DM_G_Variable : System.ComponentModel.Component
    {
        private ConnectionManager m_cm;
        private OleDbConnection m_Connection = new OleDbConnection();
        private OleDbDataAdapter m_daG_Variable;

        public DM_G_Variable()
        {
            m_cm = new ConnectionManager(ref m_Connection);
            m_daG_Variable = DM_Helper.Adapter(m_Connection, "G_VARIABLE", 1, "NAME", OleDbType.WChar, "VALUE", OleDbType.WChar,
                "STATION", OleDbType.WChar, "DPUUSER", OleDbType.WChar, "LASTCHANGE", OleDbType.DBTimeStamp);
        }

        // An empty name fills every variable.
        public void Fill_DS(string sName, ref DS_G_Variable ds, bool fClear)
        {
            if (fClear)
                ds.Clear();
            // An empty name becomes null so FillWhere drops the NAME filter; rows come back
            // ordered by NAME.
            DM_Helper.FillWhere(m_cm, ds.G_VARIABLE, "[NAME]", "NAME", sName == "" ? null : sName);
        }

        public void UpdateDataSet(DS_G_Variable ds)
        {
            DM_Helper.Update(m_cm, ds, m_daG_Variable);
        }
    }
}
