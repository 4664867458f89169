/*
 * Starts either empty or from the text form. Add updates one half of an eight-slot array: slots
 * 0–3 hold the last, minimum, maximum and average duration of successes, and slots 4–7 the same
 * for failures. The properties just read those slots back.
 */
using System;
using System.Globalization;

namespace RentaRo.Statistics
{
	// Call statistics of one remote function: counts and durations of successful and failed calls.
	// As text: "name¶successes¶failures" then last, min, max and average duration of the successes
	// and of the failures in ticks; TimeSpan.MinValue/MaxValue mean "no call yet".
	public class StatisticsContainerItem
	{
		private string m_sName;
		private long m_nSuccessCount;
		private long m_nFailureCount;
		/// <summary>
		/// Each minimum starts at MaxValue so that the first duration is always smaller than it.
		/// The last, maximum and average slots start at MinValue.
		/// </summary>
		private TimeSpan[] m_ts = { TimeSpan.MinValue, TimeSpan.MaxValue, TimeSpan.MinValue, TimeSpan.MinValue,
			TimeSpan.MinValue, TimeSpan.MaxValue, TimeSpan.MinValue, TimeSpan.MinValue };
		private TimeSpan m_tsSuccessSum = TimeSpan.Zero;
		private TimeSpan m_tsFailureSum = TimeSpan.Zero;

		public StatisticsContainerItem(string sItem)
		{
			string[] S = sItem.Split('¶');
			m_sName = S[0];
			// Text with fewer than 11 fields keeps only the name, so "Foo" gives a Foo item with
			// zero counts and the initial durations.
			if (S.Length < 11)
				return;
			m_nSuccessCount = Int64.Parse(S[1], CultureInfo.InvariantCulture);
			m_nFailureCount = Int64.Parse(S[2], CultureInfo.InvariantCulture);
			for (int i = 0; i < 8; i++)
				m_ts[i] = new TimeSpan(Int64.Parse(S[3 + i], CultureInfo.InvariantCulture));
		}

		public void Add(TimeSpan tsDuration, bool fSuccess)
		{
			// The offset picks the half to update: 0 for successes, 4 for failures.
			int o = fSuccess ? 0 : 4;
			long n = fSuccess ? ++m_nSuccessCount : ++m_nFailureCount;
			TimeSpan sum = fSuccess ? (m_tsSuccessSum += tsDuration) : (m_tsFailureSum += tsDuration);
			m_ts[o] = tsDuration;
			if (tsDuration < m_ts[o + 1])
				m_ts[o + 1] = tsDuration;
			if (tsDuration > m_ts[o + 2])
				m_ts[o + 2] = tsDuration;
			// The average is the running sum divided by the count; successes of 100 and 300 ticks
			// give 200.
			m_ts[o + 3] = new TimeSpan(sum.Ticks / n);
		}

		public string Name { get { return m_sName; } }
		public long SuccessCount { get { return m_nSuccessCount; } }
		public long FailureCount { get { return m_nFailureCount; } }
		public TimeSpan SuccessLstDuration { get { return m_ts[0]; } }
		public TimeSpan SuccessMinDuration { get { return m_ts[1]; } }
		public TimeSpan SuccessMaxDuration { get { return m_ts[2]; } }
		public TimeSpan SuccessAvrDuration { get { return m_ts[3]; } }
		public TimeSpan FailureLstDuration { get { return m_ts[4]; } }
		public TimeSpan FailureMinDuration { get { return m_ts[5]; } }
		public TimeSpan FailureMaxDuration { get { return m_ts[6]; } }
		public TimeSpan FailureAvrDuration { get { return m_ts[7]; } }
	}
}
