namespace RentaRo.Log
{
	public static class LogFilter
	{
		public const uint LogMethodCall = 0x10;
		public const uint Usage1 = 0x200000;
	}

	// Bit indexes of the ALIVE.ACTION flags; Default asks a station to fetch its data again.
	public enum RunMode
	{
		Default = 0
	}
}
