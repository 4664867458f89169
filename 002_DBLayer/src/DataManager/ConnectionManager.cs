/*
 * Manages one caller-supplied OleDbConnection, tracks its open state through the flags inherited
 * from ConnectionManagerBase, and can run one transaction on it. registerTransactionConnection
 * binds commands either to this manager's transaction or, when an external manager is set, to that
 * manager's connection and transaction, and remembers each bound command. Commit, rollback and
 * clearing the external manager point the remembered commands back at this connection without a
 * transaction. Callers open first, then begin a transaction, register commands, commit or roll
 * back, and close last.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Collections;
using System.Data;

namespace DBLayer.DataManager
{
    public class ConnectionManager : ConnectionManagerBase
    {
        public OleDbConnection Connection
        {
            get { return connection; }
        }

        public OleDbTransaction Transaction
        {
            get
            {
                return transaction;
            }
        }

        private OleDbConnection connection;
        private OleDbTransaction transaction;
        /// <summary>
        /// When set, registerTransactionConnection binds commands to this other manager's
        /// connection and transaction instead of this one's.
        /// </summary>
        private ConnectionManager externTransactionConnection;
        /// <summary>
        /// Every command bound by registerTransactionConnection, in call order;
        /// resetChangedCommands and setTransactionTimeout iterate over it.
        /// </summary>
        private ArrayList changedCommnads;


        /// <summary>
        /// The connection string comes from Config, which reads it from the registry on first use
        /// and keeps it; it replaces whatever string the passed connection already had.
        /// </summary>
        public ConnectionManager(ref OleDbConnection connection)
        {
            this.connection = connection;
            this.connection.ConnectionString = Config.getDBConnectionString();
            this.changedCommnads = new ArrayList();
        }

        public ConnectionManager(ref OleDbConnection connection, string connectionString)
        {
            this.connection = connection;
            this.connection.ConnectionString = connectionString;
            this.changedCommnads = new ArrayList();
        }

        public void setExternTransactionConnection(ConnectionManager connectionManager)
        {
            this.externTransactionConnection = connectionManager;
        }

        /// <summary>
        /// Clears the transaction and restores this manager's connection on each remembered
        /// command, undoing bindings to a finished or external transaction.
        /// </summary>
        public void resetChangedCommands()
        {
            foreach (OleDbCommand cmd in changedCommnads)
            {
                cmd.Transaction = null;
                cmd.Connection = this.connection;
            }
        }

        public void cleanExternTranactionConnection()
        {
            resetChangedCommands();
            this.externTransactionConnection = null;
        }

        public void registerTransactionConnection(ConnectionManager externManager)
        {
            // Commands bound to the previous external manager are pointed back at this connection
            // before the new one takes over.
            cleanExternTranactionConnection();
            this.externTransactionConnection = externManager;
        }

        public void registerTransactionConnection(OleDbDataAdapter da)
        {
            registerTransactionConnection(da.SelectCommand);
            registerTransactionConnection(da.InsertCommand);
            registerTransactionConnection(da.DeleteCommand);
            registerTransactionConnection(da.UpdateCommand);

        }

        /// <summary>
        /// Connection and transaction are copied at call time, so a transaction begun later on the
        /// external manager is not picked up. Without an external manager only the transaction is
        /// set, so the command must already use this connection; before beginTransaction that
        /// transaction is null.
        /// </summary>
        public void registerTransactionConnection(OleDbCommand cmd)
        {
            if (cmd != null)
            {
                if (this.externTransactionConnection != null)
                {
                    // use external connection
                    cmd.Connection = this.externTransactionConnection.Connection;
                    cmd.Transaction = this.externTransactionConnection.Transaction;
                }
                else
                {
                    // use this connection
                    cmd.Transaction = this.Transaction;
                }
                this.changedCommnads.Add(cmd);
            }
        }

        /// <summary>
        /// Only commands already registered get the timeout, so call this after
        /// registerTransactionConnection.
        /// </summary>
        public void setTransactionTimeout(int v)
        {
            foreach (OleDbCommand cmd in this.changedCommnads)
            {
                this.setCommandTimeout(cmd, v);
            }
        }

        /// <summary>
        /// Null commands are skipped because an adapter may lack some of its four commands.
        /// </summary>
        public void setCommandTimeout(OleDbDataAdapter da, int v)
        {
            setCommandTimeout(da.SelectCommand, v);
            setCommandTimeout(da.InsertCommand, v);
            setCommandTimeout(da.DeleteCommand, v);
            setCommandTimeout(da.UpdateCommand, v);
        }

        public void setCommandTimeout(OleDbCommand cmd, int v)
        {
            if (cmd != null) cmd.CommandTimeout = v;
        }


        public override void open()
        {
            // Opening twice is harmless because the provider's Open runs only while the flag is
            // false.
            if (!connectionOpened)
            {
                connection.Open();
            }
            connectionIdle = false;
            connectionOpened = true;
        }

        public void beginTransaction()
        {
            // Requires open() first; each call overwrites the stored transaction with a new one.
            if (connectionOpened)
            {
             this.transaction = connection.BeginTransaction();
            }
            else
            {
                throw new Exception("Cannot open transaction on closed connection.");
            }
        }

        public void commitTransaction()
        {
            if (transaction != null)
            {
                transaction.Commit();
                // Bound commands are detached so they no longer reference the committed
                // transaction; with no transaction this method does nothing.
                resetChangedCommands();
                transaction = null;
            }
        }

        public void rollbackTransaction()
        {
            if (transaction != null)
            {
                transaction.Rollback();
                resetChangedCommands();
                transaction = null;
            }
        }

        public override void close()
        {
            // Throws when not opened, so every close must follow a successful open; any pending
            // transaction is only forgotten, not committed.
            if (!connectionOpened)
            {
                throw new Exception("Cannot close closed connection.");
            }
            connection.Close();
            connectionIdle = false;
            connectionOpened = false;
            this.transaction = null;
        }

        /// <summary>
        /// Hack für ODBC Wizard bug: zieht Einträg aus den gelöschten
        /// Rows eines Datanset und schmeißt sie aus den Tables raus.
        /// dient der Vorbereitung eines UPDATE VORHER, dann werden die gelöschten
        /// nicht ein 2. Mal mit gelöscht!
        /// </summary>
        internal void RemoveDeletedRows(DataSet ds)
        {
            foreach (DataTable table in ds.Tables)
            {
                this.RemoveDeletedRows(table);
            }
        } 

        internal void RemoveDeletedRows(DataTable table)
        {
            // Empty filter and sort with the Deleted state return exactly the rows marked for
            // deletion; removing them drops their pending deletes from the table.
            DataRow[] deletedRows = table.Select("", "", DataViewRowState.Deleted);
            foreach (DataRow r in deletedRows)
            {
                table.Rows.Remove(r);
            }
        }


    }
}
