/*
 * Reads and writes rows of the ALIVE table over OleDb, through a ConnectionManager whose
 * connection string comes from Config instead of the designer value. Fill_DS builds a fresh select
 * on each call, either for the whole table or for one station and user, and fills the caller's
 * dataset. UpdateDataSet sends the dataset's changes through the designer-built adapter inside one
 * transaction and removes deleted rows only after the commit. Each public method opens and closes
 * the connection itself.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;

namespace DBLayer.DataManager
{
	/// <summary>
	/// Zusammenfassung für DM_Alive.
	/// </summary>
	public class DM_Alive : System.ComponentModel.Component
	{
        private ConnectionManager m_cm;
		private System.ComponentModel.IContainer components;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
		private System.Data.OleDb.OleDbDataAdapter oleDAAlive;

		public DM_Alive()
		{
			InitializeComponent();
            // InitializeComponent must run first, since the manager sets the connection string on
            // the connection object it creates.
            m_cm = new ConnectionManager(ref this.oleDbConnection1);
		}

		public DM_Alive(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
            m_cm = new ConnectionManager(ref this.oleDbConnection1);
		}

        /// <summary>
        /// Fills a DS_Alive dataset with data from the Database.
        /// Dataset for filling must be provided in order to prevent the
        /// non deterministic output of typed datasets which result
        /// from using the table adapters Fill Method.
        /// </summary>
        /// <param name="ds">DS_Alive dataset to fill.</param>
        /// <param name="fClear">Set to true if dataset should be cleared. Leaves unchanged otherwise.</param>
        public void Fill_DS(string sStation, string sUser, ref DS_Alive ds, bool fClear)
        {
            if (fClear)
                ds.Clear();

            m_cm.open();
            try
            {
                String command = string.Empty;
                OleDbCommand selectCommand = new OleDbCommand();
                selectCommand.Connection = m_cm.Connection;

                // A star in either argument drops both filters, so station "*" with user "u1"
                // still returns every row.
                if (sStation == "*" || sUser == "*")            
                {
                    command = String.Format("SELECT * FROM ALIVE");
                }
                else
                {
                    command = "SELECT * FROM ALIVE WHERE (STATION = ? AND DPUUSER = ?)";
                    // Positional ? placeholders bind in Add order, so station must be added before
                    // user; null becomes an empty string, which does not match NULL columns.
                    selectCommand.Parameters.Add("STATION", OleDbType.WChar).Value = sStation ?? string.Empty;
                    selectCommand.Parameters.Add("DPUUSER", OleDbType.WChar).Value = sUser ?? string.Empty;
                }
                selectCommand.CommandText = command;
                OleDbDataAdapter da = new OleDbDataAdapter(selectCommand);
                da.Fill(ds, "ALIVE");
             }
                catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // close() throws on a closed connection, which is why open() stays outside the
                // try.
                m_cm.close();
            }

        }

        public void UpdateDataSet(DS_Alive ds)
        {
            m_cm.open();
            // Must follow open(); beginTransaction throws on a closed connection.
            m_cm.beginTransaction();
            try
            {
                // All four adapter commands are bound to the transaction started above.
                this.m_cm.registerTransactionConnection(oleDAAlive);

                // Deletes are sent first from a copy holding only deleted rows. The following
                // Update sends only added and modified rows, so deletes are not repeated. The
                // deleted rows are removed from ds only after the commit succeeded.
                DataSet deletedDS = ds.GetChanges(DataRowState.Deleted);
                bool fDeleted = false;
                if ((deletedDS != null) && (deletedDS.Tables.Count > 0))
                {
                    // The copy keeps the typed table name, so indexing by ds.ALIVE.TableName finds
                    // its ALIVE table.
                    oleDAAlive.Update(deletedDS.Tables[ds.ALIVE.TableName]);
                    fDeleted = true;
                }
                oleDAAlive.Update(ds.ALIVE.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent));

                this.m_cm.commitTransaction();

                if (fDeleted)
                    this.m_cm.RemoveDeletedRows(ds);
            }
            catch (Exception ex)
            {
                // The rollback undoes the deletes and updates already sent; the failure is then
                // passed on to the caller.
                this.m_cm.rollbackTransaction();
                throw ex;
            }
            finally
            {
                m_cm.close();
            }
        }

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DM_Alive));
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbInsertCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbDeleteCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDAAlive = new System.Data.OleDb.OleDbDataAdapter();
            // 
            // oleDbConnection1
            // 
            this.oleDbConnection1.ConnectionString = "Provider=SQLNCLI.1;Data Source=db-server.example\\SQLEXPRESS;Integrated Security=SSPI;Initi" +
                "al Catalog=DPUSERVER";
            // 
            // oleDbSelectCommand1
            // 
            this.oleDbSelectCommand1.CommandText = "SELECT     STATION, DPUUSER, MODULE, C_TIMESTAMP, S_TIMESTAMP, MESSAGE, ACTION\r\nFROM" +
                "         ALIVE\r\nWHERE     (STATION = ?) AND (DPUUSER = ?)";
            this.oleDbSelectCommand1.Connection = this.oleDbConnection1;
            this.oleDbSelectCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("STATION", System.Data.OleDb.OleDbType.WChar, 128, "STATION"),
            new System.Data.OleDb.OleDbParameter("DPUUSER", System.Data.OleDb.OleDbType.WChar, 128, "DPUUSER")});
            // 
            // oleDbInsertCommand1
            // 
            this.oleDbInsertCommand1.CommandText = "INSERT INTO [ALIVE] ([STATION], [DPUUSER], [MODULE], [C_TIMESTAMP], [S_TIMESTAMP]" +
                ", [MESSAGE], [ACTION]) VALUES (?, ?, ?, ?, ?, ?, ?)";
            this.oleDbInsertCommand1.Connection = this.oleDbConnection1;
            this.oleDbInsertCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("STATION", System.Data.OleDb.OleDbType.WChar, 0, "STATION"),
            new System.Data.OleDb.OleDbParameter("DPUUSER", System.Data.OleDb.OleDbType.WChar, 0, "DPUUSER"),
            new System.Data.OleDb.OleDbParameter("MODULE", System.Data.OleDb.OleDbType.WChar, 0, "MODULE"),
            new System.Data.OleDb.OleDbParameter("C_TIMESTAMP", System.Data.OleDb.OleDbType.DBTimeStamp, 0, "C_TIMESTAMP"),
            new System.Data.OleDb.OleDbParameter("S_TIMESTAMP", System.Data.OleDb.OleDbType.DBTimeStamp, 0, "S_TIMESTAMP"),
            new System.Data.OleDb.OleDbParameter("MESSAGE", System.Data.OleDb.OleDbType.WChar, 0, "MESSAGE"),
            new System.Data.OleDb.OleDbParameter("ACTION", System.Data.OleDb.OleDbType.Integer, 0, "ACTION")});
            // 
            // oleDbUpdateCommand1
            // 
            this.oleDbUpdateCommand1.CommandText = resources.GetString("oleDbUpdateCommand1.CommandText");
            this.oleDbUpdateCommand1.Connection = this.oleDbConnection1;
            this.oleDbUpdateCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("STATION", System.Data.OleDb.OleDbType.WChar, 0, "STATION"),
            new System.Data.OleDb.OleDbParameter("DPUUSER", System.Data.OleDb.OleDbType.WChar, 0, "DPUUSER"),
            new System.Data.OleDb.OleDbParameter("MODULE", System.Data.OleDb.OleDbType.WChar, 0, "MODULE"),
            new System.Data.OleDb.OleDbParameter("C_TIMESTAMP", System.Data.OleDb.OleDbType.DBTimeStamp, 0, "C_TIMESTAMP"),
            new System.Data.OleDb.OleDbParameter("S_TIMESTAMP", System.Data.OleDb.OleDbType.DBTimeStamp, 0, "S_TIMESTAMP"),
            new System.Data.OleDb.OleDbParameter("MESSAGE", System.Data.OleDb.OleDbType.WChar, 0, "MESSAGE"),
            new System.Data.OleDb.OleDbParameter("ACTION", System.Data.OleDb.OleDbType.Integer, 0, "ACTION"),
            new System.Data.OleDb.OleDbParameter("Original_STATION", System.Data.OleDb.OleDbType.WChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "STATION", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_DPUUSER", System.Data.OleDb.OleDbType.WChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DPUUSER", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("IsNull_MODULE", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "MODULE", System.Data.DataRowVersion.Original, true, null),
            new System.Data.OleDb.OleDbParameter("Original_MODULE", System.Data.OleDb.OleDbType.WChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "MODULE", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_C_TIMESTAMP", System.Data.OleDb.OleDbType.DBTimeStamp, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "C_TIMESTAMP", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_S_TIMESTAMP", System.Data.OleDb.OleDbType.DBTimeStamp, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "S_TIMESTAMP", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_MESSAGE", System.Data.OleDb.OleDbType.WChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "MESSAGE", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("IsNull_ACTION", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "ACTION", System.Data.DataRowVersion.Original, true, null),
            new System.Data.OleDb.OleDbParameter("Original_ACTION", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ACTION", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDbDeleteCommand1
            // 
            this.oleDbDeleteCommand1.CommandText = resources.GetString("oleDbDeleteCommand1.CommandText");
            this.oleDbDeleteCommand1.Connection = this.oleDbConnection1;
            this.oleDbDeleteCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Original_STATION", System.Data.OleDb.OleDbType.WChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "STATION", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_DPUUSER", System.Data.OleDb.OleDbType.WChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DPUUSER", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("IsNull_MODULE", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "MODULE", System.Data.DataRowVersion.Original, true, null),
            new System.Data.OleDb.OleDbParameter("Original_MODULE", System.Data.OleDb.OleDbType.WChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "MODULE", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_C_TIMESTAMP", System.Data.OleDb.OleDbType.DBTimeStamp, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "C_TIMESTAMP", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_S_TIMESTAMP", System.Data.OleDb.OleDbType.DBTimeStamp, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "S_TIMESTAMP", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_MESSAGE", System.Data.OleDb.OleDbType.WChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "MESSAGE", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("IsNull_ACTION", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "ACTION", System.Data.DataRowVersion.Original, true, null),
            new System.Data.OleDb.OleDbParameter("Original_ACTION", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ACTION", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDAAlive
            // 
            this.oleDAAlive.DeleteCommand = this.oleDbDeleteCommand1;
            this.oleDAAlive.InsertCommand = this.oleDbInsertCommand1;
            this.oleDAAlive.SelectCommand = this.oleDbSelectCommand1;
            this.oleDAAlive.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "ALIVE", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("STATION", "STATION"),
                        new System.Data.Common.DataColumnMapping("DPUUSER", "DPUUSER"),
                        new System.Data.Common.DataColumnMapping("MODULE", "MODULE"),
                        new System.Data.Common.DataColumnMapping("C_TIMESTAMP", "C_TIMESTAMP"),
                        new System.Data.Common.DataColumnMapping("S_TIMESTAMP", "S_TIMESTAMP"),
                        new System.Data.Common.DataColumnMapping("MESSAGE", "MESSAGE"),
                        new System.Data.Common.DataColumnMapping("ACTION", "ACTION")})});
            this.oleDAAlive.UpdateCommand = this.oleDbUpdateCommand1;

		}
		#endregion
	}
}
