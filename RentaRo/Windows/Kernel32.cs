using System.Diagnostics;

namespace RentaRo.Windows
{
	public static class Kernel32
	{
		// The terminal-services session of this process (0 for services and where there are none).
		public static int GetWindowsSessionID()
		{
			using (Process process = Process.GetCurrentProcess())
				return process.SessionId;
		}
	}
}
