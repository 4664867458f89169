using System;
using System.Collections.Generic;

namespace RentaRo.Statistics
{
	// Call statistics of a service client, one item per function name; callers lock it.
	public class StatisticContainer
	{
		private SortedDictionary<string, StatisticsContainerItem> m_Items = new SortedDictionary<string, StatisticsContainerItem>();

		public void Set(string sName, TimeSpan tsDuration, bool fSuccess)
		{
			StatisticsContainerItem item;
			if (!m_Items.TryGetValue(sName, out item))
			{
				item = new StatisticsContainerItem(sName);
				m_Items.Add(sName, item);
			}
			item.Add(tsDuration, fSuccess);
		}

		// The items as text, e.g. for the local server's g.remotestatistic.
		public string[] ToStringArray()
		{
			List<string> list = new List<string>();
			foreach (StatisticsContainerItem item in m_Items.Values)
				list.Add(item.ToString());
			return list.ToArray();
		}
	}
}
