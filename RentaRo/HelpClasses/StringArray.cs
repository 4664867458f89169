using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace RentaRo.HelpClasses
{
	public class StringArray : IEnumerable<string>
	{
		protected List<string> m_List = new List<string>();

		public StringArray()
		{
		}

		public StringArray(string s)
		{
			Add(s);
		}

		public StringArray(string[] values)
		{
			Add(values);
		}

		public StringArray(StringArray values)
		{
			Add(values.ToStringArray());
		}

		public int Count
		{
			get { return m_List.Count; }
		}

		public string this[int n]
		{
			get { return m_List[n]; }
		}

		public virtual void Add(string s)
		{
			m_List.Add(s);
		}

		public void Add(string[] values)
		{
			if (values != null)
				foreach (string s in values)
					Add(s);
		}

		public bool Contains(string s)
		{
			return m_List.Contains(s);
		}

		public bool ContainsNoCase(string s)
		{
			return m_List.Exists(x => string.Equals(x, s, StringComparison.OrdinalIgnoreCase));
		}

		// The index of s at or after nStart, or -1.
		public int Find(string s, int nStart)
		{
			return nStart >= m_List.Count ? -1 : m_List.IndexOf(s, Math.Max(nStart, 0));
		}

		public void RemoveAll()
		{
			m_List.Clear();
		}

		public string[] ToStringArray()
		{
			return m_List.ToArray();
		}

		public string GetSeparatedList(char cSeparator)
		{
			return string.Join(cSeparator.ToString(), m_List.ToArray());
		}

		public IEnumerator<string> GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}
}
