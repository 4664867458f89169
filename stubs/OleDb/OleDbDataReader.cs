// Stands in for System.Data.OleDb.OleDbDataReader: reads the SQLite result sets of OleDbCommand.ExecuteReader.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Unlike the real reader, this is no DbDataReader, so it cannot go where IDataReader is
    /// expected.
    /// </summary>
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader m_Inner;

        internal OleDbDataReader(SqliteDataReader inner)
        {
            m_Inner = inner;
        }

        public int FieldCount
        {
            get { return m_Inner.FieldCount; }
        }

        public string GetName(int ordinal)
        {
            return m_Inner.GetName(ordinal);
        }

        public object GetValue(int ordinal)
        {
            return OleDbException.Run(() => m_Inner.GetValue(ordinal));
        }

        public bool Read()
        {
            return OleDbException.Run(() => m_Inner.Read());
        }

        public bool NextResult()
        {
            return OleDbException.Run(() => m_Inner.NextResult());
        }

        public void Close()
        {
            m_Inner.Close();
        }

        public void Dispose()
        {
            m_Inner.Dispose();
        }
    }
}
