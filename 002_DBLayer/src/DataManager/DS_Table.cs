/*
 * Base classes for the typed data sets. A table adds its columns from name/type pairs and has
 * DataTable create rows of its own row type. Rows read their columns through a typed getter that
 * rejects DBNull.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace DBLayer.DataManager
{
    public abstract class DS_Row : DataRow
    {
        protected DS_Row(DataRowBuilder rb)
            : base(rb)
        {
        }

        /// <summary>
        /// DBNull throws StrongTypingException; any other value is unboxed directly, so T must
        /// match the column type exactly (an int column read as long throws InvalidCastException).
        /// </summary>
        protected T Get<T>(string sColumn)
        {
            object o = this[sColumn];
            if (o is DBNull)
                throw new StrongTypingException("The value for column '" + sColumn + "' in table '" + Table.TableName + "' is DBNull.", null);
            return (T)o;
        }
    }

    public abstract class DS_Table<TRow> : DataTable, IEnumerable where TRow : DS_Row
    {
        protected DS_Table(string sName, params object[] aColumns)
            : base(sName)
        {
            // aColumns alternates name and type, stepping by two, so it must hold an even number
            // of entries.
            for (int i = 0; i < aColumns.Length; i += 2)
                Columns.Add((string)aColumns[i], (Type)aColumns[i + 1]);
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            // The NonPublic flag lets Activator reach the internal DataRowBuilder constructors of
            // the row classes here.
            return (TRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { builder }, null);
        }
    }
}
