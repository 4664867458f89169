namespace RentaRo.HelpClasses
{
	public enum LogLevelValues : uint
	{
		FUNCTION_ENTRY = 0x10
	}

	// Bit indexes of the ALIVE.ACTION flags; a removed station is told to fetch its data again.
	public enum EAlivemModes
	{
		DELETE = 0
	}
}
