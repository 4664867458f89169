using HardLockDriver;

namespace RentaRo.License
{
	// Access to the hardlock dongle: its status, the port it was found at, and the texts of its status values.
	public static class HardLock
	{
		// Password shared by server and clients for the parameter encryption of the web methods.
		private const string PWD = "DalroLor.DpuServer.W2C";

		public static string GetPWD()
		{
			return PWD;
		}

		internal static int Query(out int nPosition)
		{
			return HardLockDevice.Login(out nPosition);
		}

		public static string ErrorTranslate(int nStatus)
		{
			switch (nStatus)
			{
				case -2:
					return "no hardlock found";
				case -92:
					return "version mismatch";
				case -98:
					return "hardlock in use";
				case -99:
					return "licence expired";
				case 99:
					return "emulation";
				default:
					return nStatus >= 0 ? "ok" : string.Format("hardlock error {0}", nStatus);
			}
		}
	}
}
