// Stands in for System.Data.OleDb.OleDbParameterCollection: the ordered parameters of an OleDbCommand.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> m_List = new List<OleDbParameter>();

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter p = new OleDbParameter(parameterName, oleDbType);
            m_List.Add(p);
            return p;
        }

        public override int Add(object value)
        {
            // A null value is added here as an entry. System.Data's OleDbParameterCollection
            // throws ArgumentNullException for it, and also rejects a parameter already held by
            // another collection, which this stub does not check.
            m_List.Add((OleDbParameter)value);
            return m_List.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object o in values)
                Add(o);
        }

        public override void Clear() { m_List.Clear(); }
        public override bool Contains(object value) { return IndexOf(value) >= 0; }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)m_List).CopyTo(array, index); }
        public override int Count { get { return m_List.Count; } }
        public override IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
        public override int IndexOf(object value) { return m_List.IndexOf(value as OleDbParameter); }
        public override int IndexOf(string parameterName) { return m_List.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { m_List.Insert(index, (OleDbParameter)value); }
        public override void Remove(object value) { m_List.Remove((OleDbParameter)value); }
        public override void RemoveAt(int index) { m_List.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { m_List.RemoveAt(IndexOf(parameterName)); }
        public override object SyncRoot { get { return ((ICollection)m_List).SyncRoot; } }
        protected override DbParameter GetParameter(int index) { return m_List[index]; }
        protected override DbParameter GetParameter(string parameterName) { return m_List[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { m_List[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { m_List[IndexOf(parameterName)] = (OleDbParameter)value; }
    }
}
