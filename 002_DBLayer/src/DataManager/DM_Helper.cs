using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;

namespace DBLayer.DataManager
{
    // What the data managers share: the adapter of one table, a fill through a parameterised
    // select and the transactional update with the deleted rows sent first (as DM_Alive does).
    internal static class DM_Helper
    {
        // aColumns holds column name and OleDbType pairs; the first nKeys columns are the key that
        // UPDATE and DELETE find the row by (its original values).
        internal static OleDbDataAdapter Adapter(OleDbConnection cn, string sTable, int nKeys, params object[] aColumns)
        {
            OleDbCommand insert = new OleDbCommand(null, cn);
            OleDbCommand update = new OleDbCommand(null, cn);
            OleDbCommand delete = new OleDbCommand(null, cn);
            StringBuilder names = new StringBuilder(), marks = new StringBuilder(), sets = new StringBuilder(), where = new StringBuilder();
            for (int i = 0; i < aColumns.Length; i += 2)
            {
                string sColumn = (string)aColumns[i];
                OleDbType type = (OleDbType)aColumns[i + 1];
                names.Append(i == 0 ? "" : ", ").Append("[" + sColumn + "]");
                marks.Append(i == 0 ? "?" : ", ?");
                sets.Append(i == 0 ? "" : ", ").Append("[" + sColumn + "] = ?");
                insert.Parameters.Add(new OleDbParameter(sColumn, type, 0, sColumn));
                update.Parameters.Add(new OleDbParameter(sColumn, type, 0, sColumn));
            }
            for (int i = 0; i < nKeys * 2; i += 2)
            {
                string sColumn = (string)aColumns[i];
                where.Append(i == 0 ? "" : " AND ").Append("([" + sColumn + "] = ?)");
                foreach (OleDbCommand cmd in new OleDbCommand[] { update, delete })
                    cmd.Parameters.Add(new OleDbParameter("Original_" + sColumn, (OleDbType)aColumns[i + 1], 0, ParameterDirection.Input, false,
                        0, 0, sColumn, DataRowVersion.Original, null));
            }
            insert.CommandText = "INSERT INTO [" + sTable + "] (" + names + ") VALUES (" + marks + ")";
            update.CommandText = "UPDATE [" + sTable + "] SET " + sets + " WHERE (" + where + ")";
            delete.CommandText = "DELETE FROM [" + sTable + "] WHERE (" + where + ")";
            OleDbDataAdapter da = new OleDbDataAdapter();
            da.InsertCommand = insert;
            da.UpdateCommand = update;
            da.DeleteCommand = delete;
            da.TableMappings.Add("Table", sTable);
            return da;
        }

        // Every value is one '?' of the select, in order.
        internal static void Fill(ConnectionManager cm, DataTable table, string sSelect, params object[] aValues)
        {
            cm.open();
            try
            {
                OleDbCommand cmd = new OleDbCommand(sSelect, cm.Connection);
                foreach (object o in aValues)
                    cmd.Parameters.Add("P" + cmd.Parameters.Count, o is int ? OleDbType.Integer : OleDbType.WChar).Value = o;
                new OleDbDataAdapter(cmd).Fill(table);
            }
            finally
            {
                cm.close();
            }
        }

        // aFilter holds column and value pairs; a value of null or "*" leaves its column unfiltered.
        internal static void FillWhere(ConnectionManager cm, DataTable table, string sOrderBy, params object[] aFilter)
        {
            StringBuilder sb = new StringBuilder("SELECT * FROM [" + table.TableName + "]");
            List<object> values = new List<object>();
            for (int i = 0; i < aFilter.Length; i += 2)
            {
                if (aFilter[i + 1] == null || "*".Equals(aFilter[i + 1]))
                    continue;
                sb.Append(values.Count == 0 ? " WHERE " : " AND ").Append("[" + aFilter[i] + "] = ?");
                values.Add(aFilter[i + 1]);
            }
            Fill(cm, table, sb.Append(" ORDER BY " + sOrderBy).ToString(), values.ToArray());
        }

        internal static void Update(ConnectionManager cm, DataSet ds, params OleDbDataAdapter[] adapters)
        {
            cm.open();
            cm.beginTransaction();
            try
            {
                foreach (OleDbDataAdapter da in adapters)
                    cm.registerTransactionConnection(da);

                DataSet deletedDS = ds.GetChanges(DataRowState.Deleted);
                if (deletedDS != null)
                {
                    foreach (OleDbDataAdapter da in adapters)
                        da.Update(deletedDS.Tables[da.TableMappings[0].DataSetTable]);
                }
                foreach (OleDbDataAdapter da in adapters)
                    da.Update(ds.Tables[da.TableMappings[0].DataSetTable].Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent));

                cm.commitTransaction();

                // Only the tables of this data manager lose their deleted rows, and only after the
                // commit, so a failed update leaves them in ds for a retry.
                foreach (OleDbDataAdapter da in adapters)
                    cm.RemoveDeletedRows(ds.Tables[da.TableMappings[0].DataSetTable]);
            }
            catch
            {
                cm.rollbackTransaction();
                throw;
            }
            finally
            {
                cm.close();
            }
        }
    }
}
