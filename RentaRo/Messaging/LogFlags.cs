namespace RentaRo.Messaging
{
	public enum LogLevel : uint
	{
		SERVICE_PROTOCOL = 0x10,
		SERVICE_RESULT = 0x200000
	}

	// UserState + LogType give the log mask of a line.
	public enum UserState : uint
	{
		INTERFACE = 0
	}

	public enum LogType : uint
	{
		DEBUG = 0x10,
		BORDER = 0x200000
	}

	public static class LogTrace
	{
		public const uint FlowControl = 0x10;
	}

	public static class DpuEvtLogFlags
	{
		public const uint LOG_FUNCTION_BORDERS = 0x10;
		public const uint LOG_INFO = 0x800000;
	}
}
