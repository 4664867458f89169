using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace RentaRo.HelpClasses
{
	// The TXT_ texts of the calling assembly, without keeping a translator.
	public static class NLSStringProvider
	{
		private static Dictionary<Assembly, RentaRo.GUI.Translator.Translator> s_Translators = new Dictionary<Assembly, RentaRo.GUI.Translator.Translator>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetResourceString(string sKey)
		{
			Assembly assembly = Assembly.GetCallingAssembly();
			RentaRo.GUI.Translator.Translator translator;
			lock (s_Translators)
			{
				if (!s_Translators.TryGetValue(assembly, out translator))
				{
					translator = new RentaRo.GUI.Translator.Translator();
					translator.Init(assembly);
					s_Translators[assembly] = translator;
				}
			}
			return translator.GetResourceString(sKey);
		}
	}
}
