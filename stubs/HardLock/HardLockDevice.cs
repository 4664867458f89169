// Stands in for the hardlock dongle and its driver: no dongle is attached, so every query reports status -2 at no port.
namespace HardLockDriver
{
	internal static class HardLockDevice
	{
		public const int NO_HARDLOCK = -2;

		public static int Login(out int nPosition)
		{
			nPosition = -1;
			return NO_HARDLOCK;
		}
	}
}
