// Stands in for System.Data.OleDb.OleDbConnection: opens the SQLite file named by the OLE DB string's Data Source.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string m_sConnectionString = string.Empty;
        internal SqliteConnection m_Inner;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return m_sConnectionString; }
            set
            {
                if (State != ConnectionState.Closed)
                    throw new InvalidOperationException("The connection is open.");
                m_sConnectionString = value ?? string.Empty;
            }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get
            {
                DbConnectionStringBuilder b = new DbConnectionStringBuilder();
                b.ConnectionString = m_sConnectionString;
                object o;
                return b.TryGetValue("Data Source", out o) ? o.ToString() : string.Empty;
            }
        }

        public override string ServerVersion
        {
            get { return m_Inner == null ? string.Empty : m_Inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return m_Inner == null ? ConnectionState.Closed : m_Inner.State; }
        }

        public override void Open()
        {
            if (State != ConnectionState.Closed)
                throw new InvalidOperationException("The connection is already open.");
            SqliteConnection c = new SqliteConnection("Data Source=" + DataSource + ";FailIfMissing=True");
            OleDbException.Run(() => { c.Open(); return 0; });
            m_Inner = c;
        }

        public override void Close()
        {
            if (m_Inner != null)
            {
                m_Inner.Dispose();
                m_Inner = null;
            }
        }

        public new OleDbTransaction BeginTransaction()
        {
            return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (m_Inner == null)
                throw new InvalidOperationException("The connection is closed.");
            return new OleDbTransaction(this, OleDbException.Run(() => m_Inner.BeginTransaction()));
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand(null, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }
}
