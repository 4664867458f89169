namespace RentaRo.Common
{
	public enum LogLevels : uint
	{
		DML_PROTOCOL = 0x10
	}

	// Bit indexes of the ALIVE.ACTION flags; bit 0 asks a station to fetch its data again.
	public enum ALIVEFUNCTION
	{
		FORCED_RESCAN = 0
	}
}
