using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using RentaRo.HelpClasses;

namespace RentaRo.Logging
{
	// One log file per process. A line is written when logging is enabled and its mask shares a bit
	// with the configured mask.
	public class DpuLogManager
	{
		// One lock for the process: the ASMX face builds a manager per request on the same file.
		private static readonly object m_Lock = new object();
		private string m_sLogFile;
		private uint m_uiMask;
		private bool m_fEnabled;
		private bool m_fClosed;

		public DpuLogManager(string sLogFile, uint uiMask, bool fEnabled)
		{
			m_sLogFile = sLogFile;
			m_uiMask = uiMask;
			m_fEnabled = fEnabled;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sLogFile)));
		}

		public bool IsLogEnabled()
		{
			return m_fEnabled;
		}

		public void Enable(bool fEnable)
		{
			m_fEnabled = fEnable;
		}

		// A debugger attached also takes the lines (to its output window).
		public bool IsLogOrDebugEnabled()
		{
			return m_fEnabled || Debugger.IsAttached;
		}

		public bool CheckMask(uint uiMask)
		{
			return (uiMask & m_uiMask) != 0;
		}

		public string GetTimeStamp()
		{
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
		}

		public void WriteNativeEqueued(string sLine)
		{
			if (Debugger.IsAttached)
				Debug.WriteLine(sLine);
			lock (m_Lock)
			{
				if (m_fEnabled && !m_fClosed)
					File.AppendAllText(m_sLogFile, sLine + Environment.NewLine, Encoding.UTF8);
			}
		}

		public StringArray GetCurrLogFileContent()
		{
			lock (m_Lock)
			{
				return new StringArray(File.Exists(m_sLogFile) ? File.ReadAllLines(m_sLogFile, Encoding.UTF8) : new string[0]);
			}
		}

		public void LogClear()
		{
			lock (m_Lock)
			{
				File.WriteAllText(m_sLogFile, string.Empty);
			}
		}

		public void Close()
		{
			lock (m_Lock)
			{
				m_fClosed = true;
			}
		}
	}
}
