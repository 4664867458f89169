// Stands in for System.Data.OleDb.OleDbCommand: runs its text on SQLite, its parameters bound in order to the '?' marks.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private OleDbConnection m_Connection;
        private OleDbTransaction m_Transaction;
        private readonly OleDbParameterCollection m_Parameters = new OleDbParameterCollection();
        private SqliteCommand m_Inner;

        public OleDbCommand()
        {
            CommandTimeout = 30;
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
            : this()
        {
            CommandText = cmdText;
            m_Connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        public new OleDbTransaction Transaction
        {
            get { return m_Transaction; }
            set { m_Transaction = value; }
        }

        public new OleDbParameterCollection Parameters
        {
            get { return m_Parameters; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_Connection; }
            set { m_Connection = (OleDbConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_Transaction; }
            set { m_Transaction = (OleDbTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return m_Parameters; }
        }

        private SqliteCommand Prepared()
        {
            if (m_Connection == null || m_Connection.m_Inner == null)
                throw new InvalidOperationException("The command needs an open connection.");
            ReleaseInner();
            m_Inner = new SqliteCommand(CommandText, m_Connection.m_Inner);
            if (m_Transaction != null && m_Transaction.Connection != null)
                m_Inner.Transaction = m_Transaction.m_Inner;
            m_Inner.CommandTimeout = CommandTimeout;
            foreach (OleDbParameter p in m_Parameters)
                m_Inner.Parameters.Add(new SqliteParameter(p.DbType, p.DbValue));
            return m_Inner;
        }

        private void ReleaseInner()
        {
            if (m_Inner != null)
                m_Inner.Dispose();
            m_Inner = null;
        }

        public override int ExecuteNonQuery()
        {
            return OleDbException.Run(() => Prepared().ExecuteNonQuery());
        }

        public override object ExecuteScalar()
        {
            return OleDbException.Run(() => Prepared().ExecuteScalar());
        }

        public new OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader((SqliteDataReader)ExecuteDbDataReader(CommandBehavior.Default));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return OleDbException.Run(() => Prepared().ExecuteReader(behavior));
        }

        public override void Cancel()
        {
            if (m_Inner != null)
                m_Inner.Cancel();
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter(null, OleDbType.WChar);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ReleaseInner();
            base.Dispose(disposing);
        }
    }
}
