// Stands in for System.Data.OleDb.OleDbParameter: a positional parameter handed to SQLite by its value.
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbParameter : DbParameter
    {
        private OleDbType m_Type;
        private object m_Value;

        public OleDbParameter(string name, OleDbType dataType)
        {
            ParameterName = name;
            m_Type = dataType;
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
            : this(name, dataType)
        {
            Size = size;
            SourceColumn = srcColumn;
        }

        /// <summary>
        /// The precision and scale arguments are dropped in this stub, while the real class stores
        /// them in its Precision and Scale properties.
        /// </summary>
        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable,
            byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
            : this(parameterName, dbType, size, srcColumn)
        {
            Direction = direction;
            IsNullable = isNullable;
            SourceVersion = srcVersion;
            m_Value = value;
        }

        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction,
            byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, bool sourceColumnNullMapping, object value)
            : this(parameterName, dbType, size, sourceColumn)
        {
            Direction = direction;
            SourceVersion = sourceVersion;
            SourceColumnNullMapping = sourceColumnNullMapping;
            m_Value = value;
        }

        public override DbType DbType
        {
            // Only Integer and DBTimeStamp get their own DbType here, and every other OleDbType
            // reads as String. The real class maps each type, for example Boolean to
            // DbType.Boolean.
            get { return m_Type == OleDbType.Integer ? DbType.Int32 : m_Type == OleDbType.DBTimeStamp ? DbType.DateTime : DbType.String; }
            set { m_Type = value == DbType.Int32 ? OleDbType.Integer : value == DbType.DateTime ? OleDbType.DBTimeStamp : OleDbType.WChar; }
        }

        public override void ResetDbType()
        {
            // This stub resets to WChar, while the real class goes back to a type inferred from
            // Value.
            m_Type = OleDbType.WChar;
        }

        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        // An OLE DB timestamp carries no DateTimeKind, so none reaches the stored text.
        internal object DbValue
        {
            get
            {
                if (m_Value == null || m_Value is DBNull)
                    return DBNull.Value;
                if (m_Type == OleDbType.DBTimeStamp)
                    return DateTime.SpecifyKind(Convert.ToDateTime(m_Value), DateTimeKind.Unspecified);
                if (m_Type == OleDbType.Integer)
                    return Convert.ToInt32(m_Value);
                return Convert.ToString(m_Value);
            }
        }
    }
}
