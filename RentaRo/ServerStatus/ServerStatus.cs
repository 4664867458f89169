using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;
using RentaRo.HelpClasses;

namespace RentaRo
{
	// Publishes a server's status values as "name¶value" lines in shared memory (an Int32 byte count, then UTF-8).
	// Mono shares a named map only inside one process, so the map is backed by a file in the temp folder:
	// "<name>.status" for a service (machine-wide), "<user>.<name>.status" otherwise.
	public class ServerStatus
	{
		// The status this process publishes; a newer one (the ASMX face builds one per request) replaces it.
		private static readonly object s_Lock = new object();
		private static MemoryMappedFile s_Map;

		public ServerStatus(string sName, ref TupelArrayList tupel, bool fGlobal)
		{
			StringBuilder sb = new StringBuilder();
			for (int n = 0; n < tupel.Count; n++)
			{
				sb.Append(tupel.GetString(n)).Append('¶').Append(tupel.GetValue(n)).Append('\n');
			}
			byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
			string sFile = Path.Combine(Path.GetTempPath(), (fGlobal ? "" : Environment.UserName + ".") + sName + ".status");
			// Mono maps an existing file of another size wrongly: a new file replaces the old one (readers keep theirs).
			lock (s_Lock)
			{
				if (s_Map != null)
					s_Map.Dispose();
				File.Delete(sFile);
				s_Map = MemoryMappedFile.CreateFromFile(sFile, FileMode.CreateNew, null, data.Length + 4);
				using (MemoryMappedViewAccessor view = s_Map.CreateViewAccessor())
				{
					view.Write(0, data.Length);
					view.WriteArray(4, data, 0, data.Length);
				}
			}
		}
	}
}
