// Stand-in for the product's local DPU server: its start. Arguments: [store folder] [-console].
using System;
using System.IO;
using System.Threading;
using RentaRo.DpuPipe;
using RentaRo.Logging;

namespace DpuLocalServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			bool fConsole = Array.IndexOf(args, "-console") >= 0;
			string sFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DpuLocalServer");
			foreach (string s in args)
			{
				if (s != "-console")
					sFolder = s;
			}
			LocalStore store = new LocalStore(sFolder);
			DpuLogManager log = new DpuLogManager(Path.Combine(sFolder, "DpuLocalServer.log"), 0xFFFFFFFF, store.Setting("logging") == "1");
			LocalRequestManager manager = new LocalRequestManager(log, fConsole, store);
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			manager.Start(DpuPipeConnection.PipeName);
			Console.WriteLine("DpuLocalServer: pipe {0}, store {1}; Ctrl+C stops.", DpuPipeConnection.PipeName, sFolder);
			stop.WaitOne();
			manager.Stop();
			return 0;
		}
	}
}
