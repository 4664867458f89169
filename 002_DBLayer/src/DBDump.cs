/*
 * Copies tables between the database and XML files over an OLE DB connection, whose string must be
 * set through ConnectionString before either method runs. DataBaseToFiles reads each listed table
 * and writes it with its schema, collecting failures per table instead of stopping.
 * FilesToDataBase reads each file, empties the matching table and inserts every row with
 * positional parameters, all inside one transaction, so a failure on any file rolls back every
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace DBLayer
{
    // Copies whole tables between the database and files: one XML file (schema and rows) per table,
    // named <table><FileExtention>. Reading a file back replaces the table's rows.
    public class DBDump
    {
        /// <summary>
        /// Write-only; each method opens its own connection from it.
        /// </summary>
        private string m_sConnectionString;

        public string ConnectionString
        {
            set { m_sConnectionString = value; }
        }

        public string FileExtention
        {
            get { return ".dump"; }
        }

        /// <summary>
        /// Returns true only when every table was written; each failure adds "table: message" to
        /// exceptions and the loop goes on. A failure to open the connection is not caught here.
        /// </summary>
        public bool DataBaseToFiles(string[] tables, string sPath, out List<string> exceptions)
        {
            exceptions = new List<string>();
            using (OleDbConnection cn = new OleDbConnection(m_sConnectionString))
            {
                cn.Open();
                foreach (string sTable in tables)
                {
                    try
                    {
                        DataTable table = new DataTable(sTable);
                        // The connection is already open, so Fill uses it and leaves it open for
                        // the next table.
                        new OleDbDataAdapter("SELECT * FROM [" + sTable + "]", cn).Fill(table);
                        // WriteSchema stores the column types with the rows, which ReadXml needs
                        // to rebuild typed columns; for table ORDERS the file is ORDERS.dump in
                        // sPath.
                        table.WriteXml(Path.Combine(sPath, sTable + FileExtention), XmlWriteMode.WriteSchema);
                    }
                    catch (Exception e)
                    {
                        exceptions.Add(sTable + ": " + e.Message);
                    }
                }
            }
            return exceptions.Count == 0;
        }

        // The table is named by the file name up to its first dot; all files go in one transaction.
        public void FilesToDataBase(List<string> files)
        {
            using (OleDbConnection cn = new OleDbConnection(m_sConnectionString))
            {
                cn.Open();
                OleDbTransaction tr = cn.BeginTransaction();
                try
                {
                    foreach (string sFile in files)
                    {
                        DataTable table = new DataTable();
                        table.ReadXml(sFile);
                        // "ORDERS.dump" gives "ORDERS"; a table name that contains a dot is cut at
                        // that dot.
                        string sTable = Path.GetFileName(sFile).Split('.')[0];
                        // Deleting first makes the file's rows replace the current ones; the
                        // delete is undone with everything else if a later step fails.
                        OleDbCommand delete = new OleDbCommand("DELETE FROM [" + sTable + "]", cn);
                        delete.Transaction = tr;
                        delete.ExecuteNonQuery();
                        string sNames = "", sMarks = "";
                        foreach (DataColumn col in table.Columns)
                        {
                            // Columns NAME and VALUE give "[NAME], [VALUE]" and "?, ?", in the
                            // same order.
                            sNames += (sNames == "" ? "[" : ", [") + col.ColumnName + "]";
                            sMarks += sMarks == "" ? "?" : ", ?";
                        }
                        foreach (DataRow row in table.Rows)
                        {
                            OleDbCommand insert = new OleDbCommand("INSERT INTO [" + sTable + "] (" + sNames + ") VALUES (" + sMarks + ")", cn);
                            insert.Transaction = tr;
                            // OLE DB parameters bind by position, so they are added in column
                            // order to match the marks; DateTime maps to DBTimeStamp, string to
                            // WChar and every other type to Integer.
                            foreach (DataColumn col in table.Columns)
                                insert.Parameters.Add(col.ColumnName, col.DataType == typeof(DateTime) ? OleDbType.DBTimeStamp
                                    : col.DataType == typeof(string) ? OleDbType.WChar : OleDbType.Integer).Value = row[col];
                            insert.ExecuteNonQuery();
                        }
                    }
                    tr.Commit();
                }
                catch
                {
                    // Undoes the deletes and inserts of every file handled so far, then rethrows
                    // the original exception.
                    tr.Rollback();
                    throw;
                }
            }
        }
    }
}
