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
	}
}
