using System;
using System.Diagnostics;

namespace RentaRo.Logging
{
	// Writes to the system event log under the caller's source. Logging must never break the caller, so
	// every failure (no event log, no right to create the source) is swallowed.
	public static class DpuEventLog
	{
		public enum EventType
		{
			Information,
			Warning,
			Error
		}

		public enum EventID
		{
			GENERAL = 0,
			SERVER_EXCEPTION = 1000,
			NoLicenseAvailable = 1001,
			LognomexReceiptKeysImportResult = 1002
		}

		public static void WriteInfo(string sSource, string sMsg, EventID id)
		{
			Write(sSource, sMsg, EventLogEntryType.Information, id);
		}

		public static void WriteWarn(string sSource, string sMsg)
		{
			Write(sSource, sMsg, EventLogEntryType.Warning, EventID.GENERAL);
		}

		public static void WriteWarn(string sSource, string sMsg, EventID id)
		{
			Write(sSource, sMsg, EventLogEntryType.Warning, id);
		}

		public static void WriteError(string sSource, string sMsg, EventID id)
		{
			Write(sSource, sMsg, EventLogEntryType.Error, id);
		}

		private static void Write(string sSource, string sMsg, EventLogEntryType type, EventID id)
		{
			try
			{
				if (!EventLog.SourceExists(sSource))
					EventLog.CreateEventSource(sSource, "Application");
				EventLog.WriteEntry(sSource, sMsg, type, (int)id);
			}
			catch (Exception)
			{
			}
		}
	}
}
