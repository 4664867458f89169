// Stands in for System.Data.OleDb.OleDbTransaction: a SQLite transaction on the OleDbConnection.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Dispose neither rolls back nor ends m_Inner, unlike the real transaction.
    /// </summary>
    public sealed class OleDbTransaction : DbTransaction
    {
        private OleDbConnection m_Connection;
        internal SqliteTransaction m_Inner;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
        {
            m_Connection = connection;
            m_Inner = inner;
        }

        public new OleDbConnection Connection
        {
            get { return m_Connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_Connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return m_Inner.IsolationLevel; }
        }

        public override void Commit()
        {
            OleDbException.Run(() => { m_Inner.Commit(); return 0; });
            m_Connection = null;
        }

        public override void Rollback()
        {
            OleDbException.Run(() => { m_Inner.Rollback(); return 0; });
            m_Connection = null;
        }
    }
}
