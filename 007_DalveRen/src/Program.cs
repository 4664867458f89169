/*
 * Starts the DalveRen window with a list of server strings taken from the command line or, if
 * there are none, from the registry, and runs the message loop until FormMain closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DalveRen
{
	static class Program
	{
		// Arguments are the servers as "host|port|connectionType|WCF"; without arguments the
		// servers come from HKCU\Software\DalroLor\modules\DalveRen\Servers (one per line).
		[STAThread]
		static void Main(string[] args)
		{
			List<string> servers = new List<string>(args);
			// Registry servers are read only when no argument was given; a missing key or value
			// leaves the list empty and the tree shows only the local machine.
			if (servers.Count == 0)
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\DalroLor\modules\DalveRen"))
				{
					object o = key == null ? null : key.GetValue("Servers");
					if (o is string[])
						servers.AddRange((string[])o);
					else if (o is string)
						servers.AddRange(((string)o).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
				}
			}
			// Both calls must come before the first window is created, so they precede
			// constructing FormMain.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormMain(servers.ToArray()));
		}
	}
}
