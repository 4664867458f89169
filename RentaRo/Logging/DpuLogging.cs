using System;

namespace RentaRo.Logging
{
	// A module's view of the shared log: its own switch on top of the manager's, its name in each line.
	public class DpuLogging
	{
		private DpuLogManager m_LogMgr;
		private string m_sModule;
		private bool m_fEnabled = true;

		public DpuLogging(DpuLogManager logMgr, string sModule)
		{
			m_LogMgr = logMgr;
			m_sModule = sModule;
		}

		public bool IsEnabled()
		{
			return m_fEnabled;
		}

		public void EnableLogging(bool fEnable)
		{
			m_fEnabled = fEnable;
		}

		public void LogMsg(uint uiMask, string sFunction, string sMsg)
		{
			if (m_LogMgr == null || !m_fEnabled || !m_LogMgr.IsLogOrDebugEnabled() || !m_LogMgr.CheckMask(uiMask))
				return;
			string sUser = Environment.UserName;
			if (sUser.Length > 10)
				sUser = sUser.Substring(0, 10);
			m_LogMgr.WriteNativeEqueued(string.Format("{0}|{1}|{2}|{3}|{4}{5}", m_LogMgr.GetTimeStamp(), Environment.MachineName, sUser, m_sModule, sFunction, sMsg));
		}
	}
}
