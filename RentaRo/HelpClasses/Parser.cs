using System;
using System.Globalization;
using System.IO;

namespace RentaRo.HelpClasses
{
	public static class Parser
	{
		// A decimal number; text that is none gives 0.
		public static int Int32(string s)
		{
			int n;
			return int.TryParse(s == null ? null : s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
		}
	}

	public static class PathFormatter
	{
		// sFolder names a special folder as "%name%" (e.g. %commonapplicationdata%); sPath is below it,
		// with '\' or '/' as separators.
		public static string GetPath(string sFolder, string sPath)
		{
			Environment.SpecialFolder folder;
			if (!Enum.TryParse(sFolder.Trim('%'), true, out folder))
				throw new ArgumentException("unknown folder " + sFolder);
			return Path.Combine(Environment.GetFolderPath(folder), sPath.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
		}
	}
}
