// Stands in for System.Data.OleDb.OleDbType: the column types the code names, with their OLE DB values.
namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3,
        DBTimeStamp = 135,
        WChar = 202
    }
}
