using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DalveRen.Tests
{
	// Windows Forms on Mono needs an X display: without one an Xvfb is started on a free display
	// number, and a shell ends it once the test process is gone.
	static class Display
	{
		private static bool s_fStarted;

		public static void Ensure()
		{
			lock (typeof(Display))
			{
				if (s_fStarted || !String.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
					return;
				int n = 90;
				while (File.Exists("/tmp/.X" + n + "-lock"))
					n++;
				string sScript = String.Format("Xvfb :{0} -nolisten tcp -screen 0 1024x768x24 & x=$!; while kill -0 {1} 2>/dev/null; do sleep 1; done; kill $x",
					n, Process.GetCurrentProcess().Id);
				Process.Start(new ProcessStartInfo("sh", "-c \"" + sScript + "\"") { UseShellExecute = false });
				for (int i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + n); i++)
					Thread.Sleep(50);
				Environment.SetEnvironmentVariable("DISPLAY", ":" + n);
				s_fStarted = true;
			}
		}
	}
}
