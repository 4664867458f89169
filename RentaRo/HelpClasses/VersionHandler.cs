using System.Reflection;
using System.Runtime.CompilerServices;

namespace RentaRo.HelpClasses
{
	public class VersionHandler
	{
		// "major.minor.build.revision" of the assembly that calls this method.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetCallingAssemblyVersionNumber()
		{
			return Assembly.GetCallingAssembly().GetName().Version.ToString();
		}
	}

	public class AssemblyInfo
	{
		private Assembly m_Assembly;

		public AssemblyInfo(Assembly assembly)
		{
			m_Assembly = assembly;
		}

		public System.Version Version
		{
			get { return m_Assembly.GetName().Version; }
		}
	}
}
