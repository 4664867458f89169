using System;

namespace RentaRo.HelpClasses
{
	// A string set that keeps the order of first insertion. Two sets are equal when they hold the same
	// strings, in any order.
	public class UniqueStringArray : StringArray
	{
		public enum ConvertEnum
		{
			UpperOnly
		}

		public UniqueStringArray()
		{
		}

		public UniqueStringArray(string[] values) : base(values)
		{
		}

		public UniqueStringArray(StringArray values) : base(values)
		{
		}

		public override void Add(string s)
		{
			if (!m_List.Contains(s))
				m_List.Add(s);
		}

		public void Add(string s, ConvertEnum convert)
		{
			Add(s.ToUpperInvariant());
		}

		public void Clear()
		{
			m_List.Clear();
		}

		public static UniqueStringArray operator +(UniqueStringArray a, UniqueStringArray b)
		{
			return a + b.ToStringArray();
		}

		public static UniqueStringArray operator +(UniqueStringArray a, string[] b)
		{
			UniqueStringArray result = new UniqueStringArray(a);
			result.Add(b);
			return result;
		}

		public static UniqueStringArray operator -(UniqueStringArray a, UniqueStringArray b)
		{
			UniqueStringArray result = new UniqueStringArray();
			foreach (string s in a)
				if (!b.Contains(s))
					result.Add(s);
			return result;
		}

		public override bool Equals(object obj)
		{
			UniqueStringArray other = obj as UniqueStringArray;
			if (other == null || other.Count != Count)
				return false;
			foreach (string s in other)
				if (!Contains(s))
					return false;
			return true;
		}

		public override int GetHashCode()
		{
			int nHash = 0;
			foreach (string s in m_List)
				nHash ^= s == null ? 0 : s.GetHashCode();
			return nHash;
		}
	}
}
