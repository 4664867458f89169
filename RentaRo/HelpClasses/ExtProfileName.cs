using System;

namespace RentaRo.HelpClasses
{
	// The key a profile is stored under: "name¶version" for a profile, "name¶type¶version" for a
	// subprofile (e.g. "20_0¶LIC¶101") and "name¶type¶version¶sequence" for a profile assigned to a
	// group in a given order.
	public class ExtProfileName
	{
		public enum BASETYPE
		{
			DPUPROFILE = 0, SIMPLE_TABLE = 0,
			SUBPROFILE = 1, DEPENDENT_TABLE = 1,
			GROUP = 2
		}

		private const char SEPARATOR = '¶';

		private string m_sName = string.Empty;
		private string m_sType = string.Empty;
		private string m_sVersion = string.Empty;
		private int m_nSequence = -1;
		private BASETYPE m_BaseType = BASETYPE.DPUPROFILE;

		public ExtProfileName()
		{
		}

		public ExtProfileName(string sExtName)
		{
			string[] parts = sExtName.Split(SEPARATOR);
			switch (parts.Length)
			{
				case 2:
					m_sName = parts[0];
					m_sVersion = parts[1];
					break;
				case 3:
				case 4:
					m_sName = parts[0];
					m_sType = parts[1];
					m_sVersion = parts[2];
					m_BaseType = BASETYPE.SUBPROFILE;
					if (parts.Length == 4)
					{
						m_nSequence = Convert.ToInt32(parts[3]);
						m_BaseType = BASETYPE.GROUP;
					}
					break;
				default:
					throw new ArgumentException(string.Format("\"{0}\" is no extended profile name", sExtName));
			}
		}

		public ExtProfileName(string sName, string sVersion)
		{
			m_sName = sName;
			m_sVersion = sVersion;
		}

		public ExtProfileName(string sName, string sType, string sVersion)
		{
			m_sName = sName;
			m_sType = sType;
			m_sVersion = sVersion;
			m_BaseType = BASETYPE.SUBPROFILE;
		}

		public string Name
		{
			get { return m_sName; }
			set { m_sName = value; }
		}

		public string Type
		{
			get { return m_sType; }
			set { m_sType = value; }
		}

		public string Version
		{
			get { return m_sVersion; }
			set { m_sVersion = value; }
		}

		public int Version_
		{
			get { return Convert.ToInt32(m_sVersion); }
		}

		public int Sequence_
		{
			get { return m_nSequence; }
		}

		public BASETYPE BaseType
		{
			get { return m_BaseType; }
		}

		public void Build(BASETYPE baseType)
		{
			m_BaseType = baseType;
		}

		public string ExtName
		{
			get
			{
				switch (m_BaseType)
				{
					case BASETYPE.DPUPROFILE:
						return m_sName + SEPARATOR + m_sVersion;
					case BASETYPE.SUBPROFILE:
						return m_sName + SEPARATOR + m_sType + SEPARATOR + m_sVersion;
					default:
						return m_sName + SEPARATOR + m_sType + SEPARATOR + m_sVersion + SEPARATOR + m_nSequence;
				}
			}
		}
	}
}
