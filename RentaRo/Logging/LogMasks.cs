namespace RentaRo.Logging
{
	// Log masks of the server: 0x10 function entry/leave, 0x100 exceptions, the high bits results.
	public static class MSGTYPES
	{
		public const uint FCT_ENTRY = 0x10;
		public const uint FCT_LEAVE = 0x10;
		public const uint EXCEPTION = 0x100;
	}

	public static class LogMaskDefs
	{
		public const uint GLOBAL_MASK_INTERFACE = 0x10;
		public const uint GLOBAL_MASK_STATIONS = 0x20;
		public const uint GLOBAL_MASK_END = 0x200000;
	}

	public static class LogMessageMatrix
	{
		public static class LogLevel
		{
			public const uint Log_FuncBeg_check = 0x10;
			public const uint Log_LicenseCall = 0x10000;
			public const uint Log_DatabaseCall = 0x200000;
		}
	}
}
