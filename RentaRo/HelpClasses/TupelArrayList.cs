using System;
using System.Collections.Generic;

namespace RentaRo.HelpClasses
{
	// An ordered list of (name, value) pairs, e.g. column header and width.
	public class TupelArrayList
	{
		private List<KeyValuePair<string, object>> m_List = new List<KeyValuePair<string, object>>();

		public int Count
		{
			get { return m_List.Count; }
		}

		public void Add(string sName, string sValue)
		{
			m_List.Add(new KeyValuePair<string, object>(sName, sValue));
		}

		public void Add(string sName, int nValue)
		{
			m_List.Add(new KeyValuePair<string, object>(sName, nValue));
		}

		public string GetString(int n)
		{
			return m_List[n].Key;
		}

		public string GetValue(int n)
		{
			return Convert.ToString(m_List[n].Value);
		}

		public int GetInt(int n)
		{
			return Convert.ToInt32(m_List[n].Value);
		}
	}
}
