// Stands in for System.Data.OleDb.OleDbException: carries the SQLite error of a failed call.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbException : DbException
    {
        private OleDbException(SqliteException inner)
            : base(inner.Message, inner)
        {
        }

        internal static T Run<T>(Func<T> f)
        {
            try
            {
                return f();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
        }
    }
}
