/*
 * Loads and saves access rights and their descriptions for a DS_RIGHTS. RIGHTS is keyed by module,
 * user group and right id, and RIGHTSDESCRIPTION by module, right id and language. Fill_DS reads
 * both tables through one private query builder that adds a filter for each value given, and
 * UpdateDataSet writes both tables in one DM_Helper transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Text;

namespace DBLayer.DataManager
{
    public class DM_RIGHT : System.ComponentModel.Component
    {
        private ConnectionManager m_cm;
        private OleDbConnection m_Connection = new OleDbConnection();
        private OleDbDataAdapter m_daRights;
        private OleDbDataAdapter m_daRightsDescription;

        public DM_RIGHT()
        {
            m_cm = new ConnectionManager(ref m_Connection);
            m_daRights = DM_Helper.Adapter(m_Connection, "RIGHTS", 3, "MODULE", OleDbType.WChar, "USERGROUP", OleDbType.WChar, "RIGHTID", OleDbType.WChar,
                "PERMISSION", OleDbType.Integer, "SYNCINFO", OleDbType.Integer, "LASTCHANGE", OleDbType.DBTimeStamp);
            m_daRightsDescription = DM_Helper.Adapter(m_Connection, "RIGHTSDESCRIPTION", 3, "MODULE", OleDbType.WChar, "RIGHTID", OleDbType.WChar,
                "LANGUAGE", OleDbType.Integer, "DESCRIPTION", OleDbType.WChar, "LASTCHANGE", OleDbType.DBTimeStamp);
        }

        // "*" leaves a filter out. A right id "id" matches the stored "id¶cid" as well as "id"; the
        // language (an LCID as text) filters the descriptions only, the group the rights only.
        public void Fill_DS(string sModule, string sGroup, string sRightID, string sLanguage, ref DS_RIGHTS ds, bool fClear)
        {
            if (fClear)
                ds.Clear();
            Fill(ds.RIGHTS, "[USERGROUP]", sGroup, sModule, sRightID);
            // The language goes in as an int so DM_Helper.Fill binds it as Integer; int.Parse
            // throws on non-numeric text after RIGHTS has already been filled.
            Fill(ds.RIGHTSDESCRIPTION, "[LANGUAGE]", sLanguage == null || sLanguage == "*" ? null : (object)int.Parse(sLanguage), sModule, sRightID);
        }

        /// <summary>
        /// sColumn is put into the SQL as given, so callers pass it bracketed; "1 = 1" lets every
        /// filter begin with AND. Values are added in the order of their marks, which positional
        /// parameters need.
        /// </summary>
        private void Fill(DataTable table, string sColumn, object oValue, string sModule, string sRightID)
        {
            List<object> values = new List<object>();
            StringBuilder sb = new StringBuilder("SELECT * FROM [" + table.TableName + "] WHERE (1 = 1)");
            if (oValue != null && !"*".Equals(oValue))
            {
                sb.Append(" AND (" + sColumn + " = ?)");
                values.Add(oValue);
            }
            if (sModule != null && sModule != "*")
            {
                sb.Append(" AND ([MODULE] = ?)");
                values.Add(sModule);
            }
            if (sRightID != null && sRightID != "*")
            {
                // Three values fill the three marks: an exact match, or the stored id starting
                // with the id plus '¶'. For "R1" the first 3 characters are compared with "R1¶",
                // so "R1¶7" matches and "R10" does not.
                sb.Append(" AND ([RIGHTID] = ? OR substr([RIGHTID], 1, length(?) + 1) = ? || '¶')");
                values.AddRange(new object[] { sRightID, sRightID, sRightID });
            }
            DM_Helper.Fill(m_cm, table, sb.Append(" ORDER BY [MODULE], [RIGHTID], " + sColumn).ToString(), values.ToArray());
        }

        // With fConsoleOutput the number of rows sent is written to the console.
        public void UpdateDataSet(DS_RIGHTS ds, bool fConsoleOutput)
        {
            // Taken before the update because afterwards the rows no longer count as changes; the
            // counts include added, modified and deleted rows, and nothing is printed when there
            // were no changes.
            DataSet changes = ds.GetChanges();
            DM_Helper.Update(m_cm, ds, m_daRights, m_daRightsDescription);
            if (fConsoleOutput && changes != null)
                Console.WriteLine("DM_RIGHT.UpdateDataSet: {0} RIGHTS, {1} RIGHTSDESCRIPTION row(s) written", changes.Tables["RIGHTS"].Rows.Count, changes.Tables["RIGHTSDESCRIPTION"].Rows.Count);
        }
    }
}
