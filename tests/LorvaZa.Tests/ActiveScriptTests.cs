/*
 * Tests ActiveScript, which runs functions written in PowerShell syntax that can use an exposed
 * object. Initialize, AddExposedObject, AddScript and Connect run in that order before any
 * function can be looked up or called. Functions are called by numeric ID, and the tests show that
 * a script's first function gets ID 1. Errors come back as EError values, with details in the
 * Errors list.
 */
using System.Collections.Generic;
using LorvaZa;
using Xunit;

public class ActiveScriptTests
{
	static ActiveScript Connected(string script)
	{
		var s = new ActiveScript();
		Assert.Equal(ActiveScript.EError.Ok, s.Initialize());
		// Seen by the script as $factor, with the value 10.
		Assert.Equal(ActiveScript.EError.Ok, s.AddExposedObject("factor", 10));
		Assert.Equal(ActiveScript.EError.Ok, s.AddScript(script));
		Assert.Equal(ActiveScript.EError.Ok, s.Connect());
		return s;
	}

	[Fact]
	public void CallsAFunctionByDispIdWithTheExposedObject()
	{
		var s = Connected("function Add($a, $b) { ($a + $b) * $factor }");
		int id = 0;
		Assert.Equal(ActiveScript.EError.Ok, s.GetIDOfFunction("Add", ref id));
		var r = s.CallFunction(id, new List<object> { 2, 3 });
		Assert.True(r.Success);
		// (2 + 3) * 10 = 50.
		Assert.Equal(50, r.ObjectFirst);
	}

	[Fact]
	public void ParamBlockFunctionsTakeTheirParameters()
	{
		var s = Connected("function Twice { param($x) $x * 2 }");
		// ID 1 is the only function of the script, a function with a param block.
		var r = s.CallFunction(1, new List<object> { 21 });
		Assert.Equal(ActiveScript.EError.Ok, r.Error);
		Assert.Equal(42, r.ObjectFirst);
	}

	[Fact]
	public void ParseErrorsLandInErrors()
	{
		var s = new ActiveScript();
		s.Initialize();
		Assert.Equal(ActiveScript.EError.Error, s.AddScript("function f( {"));
		Assert.NotEmpty(s.Errors);
		Assert.Equal(ActiveScript.EState.Initialized, s.State);
	}

	[Fact]
	public void ErrorPaths()
	{
		var s = new ActiveScript();
		Assert.Equal(ActiveScript.EError.WrongState, s.AddScript("1"));
		Assert.Equal(ActiveScript.EError.WrongState, s.CallFunction(1).Error);
		s = Connected("function One($a) { $a }");
		int id = 7;
		Assert.Equal(ActiveScript.EError.NotFound, s.GetIDOfFunction("Two", ref id));
		Assert.Equal(7, id);
		// There is no ID 2; ID 1 exists but needs one argument and gets none.
		Assert.Equal(ActiveScript.EError.NotFound, s.CallFunction(2).Error);
		Assert.Equal(ActiveScript.EError.WrongParamCount, s.CallFunction(1).Error);
	}

	[Fact]
	public void AThrowingFunctionGivesAnErrorAtItsPosition()
	{
		var s = Connected("\nfunction Bad { throw 'boom' }");
		var r = s.CallFunction(1);
		Assert.Equal(ActiveScript.EError.Error, r.Error);
		Assert.Contains(s.Errors, e => e.Y == 2 && e.Message.Contains("boom"));
	}
}
