using System.Threading;

namespace RentaRo.Threading
{
	// Waits of the worker threads that end early when the process shuts down. The results follow
	// WaitForSingleObject: 0 signalled, 258 timed out, 259 shut down.
	public static class DpuThread
	{
		private const int WAIT_OBJECT_0 = 0;
		private const int WAIT_TIMEOUT = 258;
		private const int WAIT_SHUTDOWN = 259;

		private static ManualResetEvent s_Shutdown = new ManualResetEvent(false);

		public static bool IsShutdown
		{
			get { return s_Shutdown.WaitOne(0); }
		}

		// Called by the start program when the process ends; every waiting thread returns 259.
		public static void Shutdown()
		{
			s_Shutdown.Set();
		}

		public static int Wait(int nMilliseconds)
		{
			return s_Shutdown.WaitOne(nMilliseconds) ? WAIT_SHUTDOWN : WAIT_TIMEOUT;
		}

		public static int Wait(int nMilliseconds, WaitHandle handle, bool fExitContext)
		{
			int n = WaitHandle.WaitAny(new WaitHandle[] { s_Shutdown, handle }, nMilliseconds, fExitContext);
			return n == 0 ? WAIT_SHUTDOWN : n == 1 ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
		}
	}
}
