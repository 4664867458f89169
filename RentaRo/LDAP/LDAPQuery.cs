using System;
using System.Collections.Generic;
using System.DirectoryServices;
using RentaRo.Logging;

namespace RentaRo.LDAP
{
	// Membership of a computer account in directory groups.
	public class LDAPQuery
	{
		public enum OBJECTCLASSES
		{
			group
		}

		private DpuLogging m_Log;

		public LDAPQuery(DpuLogging log)
		{
			m_Log = log;
		}

		// True when the computer sStation is a member of a group of the domain that matches sFilter
		// (an LDAP filter, or a plain group name). A directory that cannot be reached gives false.
		public bool IsMemberOf(string sStation, string sFilter, string sDomain, OBJECTCLASSES objectClass)
		{
			try
			{
				using (DirectoryEntry root = new DirectoryEntry("LDAP://" + sDomain))
				{
					string sGroupFilter = sFilter.StartsWith("(") ? sFilter : "(cn=" + sFilter + ")";
					HashSet<string> groups = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
					using (DirectorySearcher searcher = new DirectorySearcher(root, "(&(objectClass=" + objectClass + ")" + sGroupFilter + ")", new string[] { "distinguishedName" }))
					using (SearchResultCollection results = searcher.FindAll())
						foreach (SearchResult result in results)
							foreach (object dn in result.Properties["distinguishedName"])
								groups.Add(dn.ToString());
					using (DirectorySearcher searcher = new DirectorySearcher(root, "(&(objectClass=computer)(cn=" + sStation + "))", new string[] { "memberOf" }))
					{
						SearchResult computer = searcher.FindOne();
						if (computer != null)
							foreach (object dn in computer.Properties["memberOf"])
								if (groups.Contains(dn.ToString()))
									return true;
					}
				}
			}
			catch (Exception e)
			{
				if (m_Log != null)
					m_Log.LogMsg(0x100, "LDAPQuery.IsMemberOf()", " exception=\"" + e.Message + "\"");
			}
			return false;
		}
	}
}
