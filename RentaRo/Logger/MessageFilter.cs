/*
 * Holds one mask constant with the value 0x10.
 */
namespace RentaRo.Logger
{
	public static class MessageFilter
	{
		public const uint Soap = 0x10;
	}
}
