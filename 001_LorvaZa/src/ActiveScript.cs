/*
 * Hosts a PowerShell runspace as a small script engine driven by a state machine. Initialize opens
 * a default runspace and AddExposedObject injects host variables into it. AddScript parses the
 * script, gives each function definition an increasing dispatch ID and queues the script, and
 * Connect runs it once so those functions get defined. CallFunction then invokes a recorded
 * function by ID in the same runspace. Failures come back as EError codes, while detailed messages
 * pile up in Errors until ClearErrors.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Language;
using System.Management.Automation.Runspaces;
using System.Linq;

namespace LorvaZa
{
	public class ActiveScript
	{
		/// <summary>
		/// The flow goes UnInitialized, then Initialized, then Started once a script is queued,
		/// then Connected once it has run; Close moves Started or Connected back to Initialized.
		/// </summary>
		public enum EState
		{ 
			UnInitialized,
			Initialized,
			Started,
			Connected,
			Disconnected,
			Closed
		}
		/// <summary>
		/// Only the code is returned; the detailed text of Error failures is appended to Errors.
		/// </summary>
		public enum EError
		{
			Ok,
			Internal,
			Error,
			NotFound,
			WrongState,
			WrongParamCount
		}
		/// <summary>
		/// Dispatch ID handed to the next parsed function; it starts at 1 and Close resets it, so
		/// IDs are valid only until the next Close.
		/// </summary>
		int _dispIDNext;
		readonly List<ActiveScriptError> _scriptErrors = new List<ActiveScriptError>();
		/// <summary>
		/// Keyed by dispatch ID, so Functions and name lookups see definitions in parse order.
		/// </summary>
		readonly SortedList<int, ActiveScriptFunction> _scriptFunctions = new SortedList<int, ActiveScriptFunction>();
		EState _state;
		PowerShell _powerShell;
		Runspace _runspace;
		InitialSessionState _initialSessionState;

		public EState State => _state;
		public IList<ActiveScriptError> Errors => _scriptErrors;
		public IList<ActiveScriptFunction> Functions => _scriptFunctions.Values;

		public ActiveScript()
		{
			_dispIDNext = 1;
			_state = EState.UnInitialized;
			_powerShell = null;
			_initialSessionState = null;
			_runspace = null;
		}
		/// <summary>
		/// From Initialized, the old runspace is closed and replaced, so variables added earlier
		/// must be added again; Started or Connected need Close first.
		/// </summary>
		public EError Initialize()
		{
			switch (_state)
			{
				case EState.UnInitialized:
					_initialSessionState = InitialSessionState.CreateDefault();
					_runspace = RunspaceFactory.CreateRunspace(_initialSessionState);
					_runspace.Open();
					_state = EState.Initialized;
					return EError.Ok;
				case EState.Initialized:
					_runspace.Close();
					_initialSessionState = InitialSessionState.CreateDefault();
					_runspace = RunspaceFactory.CreateRunspace(_initialSessionState);
					_runspace.Open();
					return EError.Ok;
				default:
					return EError.WrongState;
			}
		}
		public void ClearErrors()
		{
			_scriptErrors.Clear();
		}
		public EError AddExposedObject(string name, object value)
		{
			if (_state != EState.Initialized)
			{
				return EError.WrongState;
			}
			// Defines a variable in the runspace under this name, so the name "app" becomes $app
			// in the script.
			_runspace.SessionStateProxy.SetVariable(name, value);
			return EError.Ok;
		}
		public EError AddScript(string script)
		{
			if (_state != EState.Initialized)
			{
				return EError.WrongState;
			}
			Token[] tokens;
			ParseError[] errors;
			ScriptBlockAst scriptBlockAst = Parser.ParseInput(script, out tokens, out errors);

			// Any parse error rejects the whole script: the state stays Initialized and every
			// error is recorded with its position.
			if (errors.Length > 0)
			{
				_scriptErrors.AddRange(errors.Select(e => new ActiveScriptError(e)).ToList());
				return EError.Error;
			}
			else
			{
				// IDs exist right after AddScript, but the functions themselves are defined only
				// when Connect runs the script.
				InternalParseFunctions(scriptBlockAst);

				_powerShell = PowerShell.Create();
				// Sharing the runspace lets definitions made by Connect persist for later
				// CallFunction calls.
				_powerShell.Runspace = _runspace;
				_powerShell.AddScript(script);
				_state = EState.Started;
				return EError.Ok;
			}
		}
		/// <summary>
		/// Works in any state; with duplicate names the lowest ID wins, and dispID is left
		/// unchanged on NotFound.
		/// </summary>
		public EError GetIDOfFunction(string name, ref int dispID)
		{
			ActiveScriptFunction item = _scriptFunctions.Values.FirstOrDefault(e => e.Name == name);
			if (item == null)
			{
				return EError.NotFound;
			}
			else
			{
				dispID = item.DispID;
				return EError.Ok;
			}
		}
		/// <summary>
		/// The runspace and exposed variables stay; only the function table, IDs and queued
		/// pipeline are dropped.
		/// </summary>
		public EError Close()
		{
			if (_state != EState.Started && _state != EState.Connected)
			{
				return EError.WrongState;
			}
			_scriptFunctions.Clear();
			_dispIDNext = 1;
			_powerShell = null;
			_state = EState.Initialized;
			return EError.Ok;
		}
		public EError Connect()
		{
			if (_state != EState.Started)
			{
				return EError.WrongState;
			}
			try
			{
				// Cleared so that only errors from this run decide the outcome.
				_powerShell.Streams.Error.Clear();
				_powerShell.Invoke();
				// Non-terminating errors written by the script also count as failure.
				if (_powerShell.Streams.Error.Count == 0)
				{
					_state = EState.Connected;
					return EError.Ok;
				}
				else
				{
					foreach (var err in _powerShell.Streams.Error)
					{
						_scriptErrors.Add(new ActiveScriptError(err));
					}
				}
			}
			catch (Exception ex)
			{
				_scriptErrors.Add(new ActiveScriptError(ex));
			}

			// On any failure the state drops back to Initialized with an empty function table, so
			// the script must be added again.
			Close();
			return EError.Error;
		}
		public ActiveScriptResult CallFunction(int dispID)
		{
			return CallFunction(dispID, null);
		}
		/// <summary>
		/// Arguments are bound positionally, and their number must match the declared parameters
		/// exactly: function f($a,$b) needs two items, and null counts as zero.
		/// </summary>
		public ActiveScriptResult CallFunction(int dispID, List<object> parameters)
		{
			if (_state != EState.Connected)
			{
				return new ActiveScriptResult(EError.WrongState);
			}
			if (!_scriptFunctions.TryGetValue(dispID, out ActiveScriptFunction scriptFunction))
			{
				return new ActiveScriptResult(EError.NotFound);
			}
			int count = parameters != null ? parameters.Count : 0;
			if (scriptFunction.Parameters.Count != count)
			{
				return new ActiveScriptResult(EError.WrongParamCount);
			}
			try
			{
				// Clearing removes the script queued by AddScript and the previous call, so only
				// the named function runs.
				_powerShell.Commands.Clear();
				_powerShell.Streams.Error.Clear();
				if (parameters != null)
				{
					_powerShell.AddCommand(scriptFunction.Name).AddParameters(parameters);
				}
				else
				{
					_powerShell.AddCommand(scriptFunction.Name);
				}
				var results = _powerShell.Invoke();
				if (_powerShell.Streams.Error.Count != 0)
				{
					foreach (var err in _powerShell.Streams.Error)
					{
						_scriptErrors.Add(new ActiveScriptError(err));
					}
					return new ActiveScriptResult(EError.Error);
				}
				return new ActiveScriptResult(results);
			}
			catch (Exception ex)
			{
				// The error is placed at the function's definition, since the exception carries no
				// script position here.
				_scriptErrors.Add(new ActiveScriptError(scriptFunction.X, scriptFunction.Y, "CallFunction " + scriptFunction.Name + ": " + ex.Message));
				return new ActiveScriptResult(EError.Error);
			}
		}
		/// <summary>
		/// The recursive search also finds functions nested inside other functions or script
		/// blocks. Parameters come from either f($a) syntax or a param block in the body. It
		/// returns false only for a null AST.
		/// </summary>
		bool InternalParseFunctions(ScriptBlockAst scriptBlockAst)
		{
			if (scriptBlockAst == null)
			{
				return false;
			}
			var functionDefinitions = scriptBlockAst.FindAll(
				ast => ast is FunctionDefinitionAst,
				true).OfType<FunctionDefinitionAst>();
			foreach (var functionDefinition in functionDefinitions)
			{
				string name = functionDefinition.Name;
				List<string> parameters = new List<string>();
				var declared = functionDefinition.Parameters ?? functionDefinition.Body.ParamBlock?.Parameters;
				if (declared != null)
				{
					foreach (var parameter in declared)
					{
						// Stores the parameter's source text, such as "[int]$x = 5"; only the
						// count is used when calling.
						parameters.Add(parameter.Extent.Text);
					}
				}
				ActiveScriptFunction item = new ActiveScriptFunction(functionDefinition.Extent.StartColumnNumber, functionDefinition.Extent.StartLineNumber, name, _dispIDNext, parameters);
				_scriptFunctions.Add(_dispIDNext++, item);
			}
			return true;
		}
	}
}
