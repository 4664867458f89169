/*
 * Holds one script problem as a message plus a position, X being the column and Y the line. Parse
 * errors take their position from the error extent, while runtime records, exceptions and plain
 * messages use 0,0. The ErrorRecord form appends the script stack trace.
 */
using System;
using System.Management.Automation;
using System.Management.Automation.Language;

namespace LorvaZa
{
	public class ActiveScriptError
	{
		public int X { get; private set; }
		public int Y { get; private set; }
		public string Message { get; private set; }
		public ActiveScriptError(int x, int y, string message)
		{
			X = x;
			Y = y;
			Message = message;
		}
		public ActiveScriptError(string message)
		{
			X = 0;
			Y = 0;
			Message = message;
		}
		public ActiveScriptError(ParseError error)
		{
			X = error.Extent.StartColumnNumber;
			Y = error.Extent.StartLineNumber;
			Message = error.Message;
		}
		public ActiveScriptError(ErrorRecord error)
		{
			X = 0;
			Y = 0;
			Message = error.Exception.Message + "\r\n" + error.ScriptStackTrace;
		}
		public ActiveScriptError(Exception exception)
		{
			X = 0;
			Y = 0;
			Message = exception.Message;
		}
	}
}
