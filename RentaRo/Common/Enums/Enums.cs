namespace RentaRo.Common.Enums
{
	// The client technology; the old web-service path has a name per file, all one value.
	public enum WS_TECHNOLOGY_TYPE
	{
		WSE = 0, WSE30 = 0, WSE2 = 0, WSE_LOCAL = 0, ASMX = 0, WS = 0,
		WCF = 1,
		WCF_HTTP = 2
	}

	public enum BaseProtocol
	{
		HTTP = 0, SOAP = 0, BP_DPS = 0, NONSECURE = 0, TCP = 0
	}

	// The storage mode a page shows: 0 all users (the local server also reports 1 single user and
	// 2 server, see DalveRen Local.cs).
	public enum STORAGEMODE
	{
		ALLUSER = 0
	}

	// SILENT_ON is the mode that logs (see 003 DpuService.GetProfile1).
	public enum SILENT_MODE
	{
		SILENT_ON,
		SILENT_OFF
	}

	// Log masks, combined with '|' and handed to LogMsg(uint, ...).
	public static class LoggingLevel
	{
		public const uint COMMON = 0x10;
		public const uint ERROR = 0x100;
		public const uint STATISTIC = 0x200000;
	}
}
