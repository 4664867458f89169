using System;
using System.IO;
using System.Linq;

namespace RentaRo.HelpClasses
{
	// A file or folder path; '\' and '/' both separate. The file lists are sorted.
	public class AdvPath
	{
		private string m_sPath;

		public AdvPath(string sPath)
		{
			m_sPath = sPath.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
		}

		public void AddDirectorySeparatorChar()
		{
			if (!m_sPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				m_sPath += Path.DirectorySeparatorChar;
		}

		public string FileNameWithoutExtension
		{
			get { return Path.GetFileNameWithoutExtension(m_sPath); }
		}

		public string ExtentionWithoutDot
		{
			get { return Path.GetExtension(m_sPath).TrimStart('.'); }
		}

		// The files of the folder with extension sExt (".tbx").
		public string[] GetFiles(string sExt, bool fFullPath, bool fIgnoreCase, bool fSorted)
		{
			StringComparison cmp = fIgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			return List(Directory.GetFiles(m_sPath).Where(f => string.Equals(Path.GetExtension(f), sExt, cmp)), fFullPath, fSorted);
		}

		// The files of the folder whose name is sMask (wildcards * and ? allowed).
		public string[] GetFilesByMask(string sMask, bool fFullPath, bool fIgnoreCase)
		{
			string sPattern = "^" + System.Text.RegularExpressions.Regex.Escape(sMask).Replace("\\*", ".*").Replace("\\?", ".") + "$";
			System.Text.RegularExpressions.RegexOptions options = fIgnoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None;
			return List(Directory.GetFiles(m_sPath).Where(f => System.Text.RegularExpressions.Regex.IsMatch(Path.GetFileName(f), sPattern, options)), fFullPath, true);
		}

		public string[] GetSubDirs(bool fFullPath)
		{
			return List(Directory.GetDirectories(m_sPath), fFullPath, true);
		}

		private static string[] List(System.Collections.Generic.IEnumerable<string> paths, bool fFullPath, bool fSorted)
		{
			string[] result = paths.Select(p => fFullPath ? p : Path.GetFileName(p)).ToArray();
			if (fSorted)
				Array.Sort(result, StringComparer.OrdinalIgnoreCase);
			return result;
		}
	}
}
