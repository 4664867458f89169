/*
 * Wraps a CallFunction outcome: either an error code with an empty collection, or the invocation's
 * PSObjects marked Ok. Result returns the first PSObject, while ObjectFirst and ObjectList unwrap
 * BaseObject for host code, keeping null items as null.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System.Management.Automation;

namespace LorvaZa
{
	public class ActiveScriptResult
	{
		readonly Collection<PSObject> _results;

		public ActiveScriptResult(ActiveScript.EError error)
		{
			_results = new Collection<PSObject>();
			Error = error;
		}
		public ActiveScriptResult(Collection<PSObject> result)
		{
			_results = result;
			Error = ActiveScript.EError.Ok;
		}

		public bool Success => Error == ActiveScript.EError.Ok;
		public ActiveScript.EError Error { get; private set; }
		public int Count => _results.Count;
		public object Result => _results?.FirstOrDefault();
		public Collection<PSObject> Results => _results;
		public object ObjectFirst => _results?.FirstOrDefault()?.BaseObject;
		public List<object> ObjectList => _results.Select(e => e?.BaseObject).ToList();
	}
}
