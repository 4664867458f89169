/*
 * Describes one parsed script function: where it is defined (X column, Y line), its name, its
 * dispatch ID, and its parameter texts, whose count CallFunction checks.
 */
using System.Collections.Generic;

namespace LorvaZa
{
	public class ActiveScriptFunction
	{
		public int X { get; private set; }
		public int Y { get; private set; }
		public string Name { get; private set; }
		public int DispID { get; private set; }
		public List<string> Parameters { get; private set; }
		public ActiveScriptFunction(int x, int y, string name, int dispID, List<string> parameters)
		{
			X = x;
			Y = y;
			Name = name;
			DispID = dispID;
			Parameters = parameters;
		}
	}
}
