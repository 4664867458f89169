using System;

namespace RentaRo.HelpClasses
{
	// A list entry found by up to three string keys (compared without case), carrying a tag. Lists of
	// them are sorted and searched with List.Sort/BinarySearch.
	public class MultiKeyListItem<T> : IComparable
	{
		private string[] m_Keys;
		private T m_Tag;

		public MultiKeyListItem(string sKey1, string sKey2, string sKey3, T tag)
		{
			m_Keys = new string[] { sKey1, sKey2, sKey3 };
			m_Tag = tag;
		}

		public MultiKeyListItem(string sKey1, string sKey2, string sKey3) : this(sKey1, sKey2, sKey3, default(T))
		{
		}

		public MultiKeyListItem(string sKey1, string sKey2, T tag) : this(sKey1, sKey2, null, tag)
		{
		}

		public T Tag
		{
			get { return m_Tag; }
		}

		public int CompareTo(object obj)
		{
			MultiKeyListItem<T> other = (MultiKeyListItem<T>)obj;
			for (int i = 0; i < m_Keys.Length; i++)
			{
				int n = string.Compare(m_Keys[i], other.m_Keys[i], StringComparison.OrdinalIgnoreCase);
				if (n != 0)
					return n;
			}
			return 0;
		}
	}
}
