/*
 * Checks the XML RPC request and reply types by serializing them and parsing the result back, and
 * checks the named-pipe transport with two request managers running in the test process.
 * DpuRPCTests works only in memory. PipeTests gives every instance fresh pipe names, starts a
 * plain local manager and an echoing server manager on them, and posts requests that only the
 * server manager can answer.
 */
using System;
using RentaRo.DpuPipe;
using RentaRo.DpuRPC;
using RentaRo.ErrorCodes;
using Xunit;

public class DpuRPCTests
{
	[Fact]
	public void RequestAndReplyRoundTripTypedParams()
	{
		var request = new DpuRPCXmlRequest();
		// A value containing markup characters, the '¶' separator, CR/LF and surrounding spaces
		// must come back unchanged.
		request.AddParamValue("DeleteCVariable", "g.user", "a <b> ¶\r\n c ");
		// Adding a second parameter to the same method still gives one method; an array becomes
		// one multi-valued parameter.
		request.AddParamValue("DeleteCVariable", "name", new[] { "x", "y" });
		var request2 = new DpuRPCXmlRequest();
		request2.DeSerialize(request.Serialize());
		Assert.Equal(1, request2.GetMethodCount());
		Assert.Equal("DeleteCVariable", request2.GetMethodName(0u));
		Assert.Equal("a <b> ¶\r\n c ", request2.GetParamValue("DeleteCVariable", "g.user"));
		Assert.Equal(new[] { "x", "y" }, request2.GetParamValues("DeleteCVariable", "name"));

		var reply = new DpuRPCXmlReply();
		reply.SetMethodName("ServerStatus");
		reply.AddParamValue("ServerStatus", "g.storagemode", -2);
		reply.AddParamValue("ServerStatus", "g.values", 7u);
		// 4000000000 fits a uint but not an int, so this list has to be read with the UInt32
		// reader.
		reply.AddParamValue("ServerStatus", "g.values", 4000000000u);
		reply.AddParamValue("ServerStatus", "g.logging", true);
		reply.AddParamValue("ServerStatus", "g.versionmax", uint.MaxValue);
		var reply2 = new DpuRPCXmlReply();
		reply2.DeSerialize(reply.Serialize());
		Assert.Equal("ServerStatus", reply2.MethodName);
		Assert.False(reply2.HasFault("ServerStatus"));
		Assert.Equal(-2, reply2.GetParamValueInt32("ServerStatus", "g.storagemode"));
		Assert.Equal(new uint[] { 7, 4000000000 }, reply2.GetParamValuesUInt32("ServerStatus", "g.values"));
		// A bool true is written as the text '1'.
		Assert.Equal("1", reply2.GetParamValue("ServerStatus", "g.logging"));
		// uint.MaxValue, 4294967295, read through the Int32 reader comes back as -1.
		Assert.Equal(-1, reply2.GetParamValueInt32("ServerStatus", "g.versionmax"));
		Assert.Equal(0, reply2.GetParamValueCount("ServerStatus", "g.missing"));
		// Index 2 lies past the two stored values of g.values; the reader returns an empty string
		// rather than throwing.
		Assert.Equal("", reply2.GetParamValue("ServerStatus", "g.values", 2));
	}

	[Fact]
	public void FaultRoundTripsAndAnswersForAMissingMethod()
	{
		var reply = new DpuRPCXmlReply();
		reply.SetFault("undef", ErrorCode.HTTP_BAD_REQUEST, "bad xml");
		var reply2 = new DpuRPCXmlReply();
		reply2.DeSerialize(reply.Serialize());
		ErrorCode code = ErrorCode.OK;
		string text = "";
		// The fault was stored under method 'undef', yet GetFault answers true for 'GetValue',
		// which the reply does not contain, and hands back that fault's code and text.
		Assert.True(reply2.GetFault("GetValue", ref code, ref text));
		Assert.Equal(ErrorCode.HTTP_BAD_REQUEST, code);
		Assert.Equal("bad xml", text);
		// A serialized reply cannot be parsed as a request; DeSerialize throws XmlException.
		Assert.Throws<System.Xml.XmlException>(() => new DpuRPCXmlRequest().DeSerialize(reply.Serialize()));
	}
}

// Every test here posts through the static pipe names, so they run in one class, one after the other.
public class PipeTests
{
	/// <summary>
	/// Server-side manager that answers Echo itself and hands every other method to the base
	/// Switcher.
	/// </summary>
	private class EchoManager : DpuRequestManager
	{
		public EchoManager() : base(null, false) { }

		public override ErrorCode Switcher(string sRequest, ref string sReply, bool f2nd, uint uiPipeNo)
		{
			var request = new DpuRPCXmlRequest();
			request.DeSerialize(sRequest);
			if (request.GetMethodName(0) != "Echo")
				return base.Switcher(sRequest, ref sReply, true, uiPipeNo);
			var reply = new DpuRPCXmlReply();
			// Appends the number of the pipe the request arrived on; only this class produces that
			// text.
			reply.AddParamValue("Echo", "g.text", request.GetParamValue("Echo", "g.text") + " from " + uiPipeNo);
			sReply = reply.Serialize();
			return ErrorCode.NO_ERROR;
		}
	}

	public PipeTests()
	{
		// GUID-suffixed names keep this run apart from any other pipe on the machine.
		DpuPipeConnection.PipeName = "DpuPipeTestLocal_" + Guid.NewGuid().ToString("N");
		DpuPipeConnection.ServerPipeName = "DpuPipeTestServer_" + Guid.NewGuid().ToString("N");
	}

	private static DpuRPCXmlReply Post(string sMethod, string sName, params string[] values)
	{
		var request = new DpuRPCXmlRequest();
		// All values go into one multi-valued parameter of the given method.
		request.AddParamValue(sMethod, sName, values);
		return DpuPipeConnection.Post(request);
	}

	[Fact]
	public void RequestIsForwardedToTheServerAndUnknownMethodsAreRefused()
	{
		// The local manager has no Echo handling, so a 'hello from ' reply shows the request went
		// on to the server manager.
		var local = new DpuRequestManager(null, false);
		var server = new EchoManager();
		local.Start(DpuPipeConnection.PipeName);
		server.Start(DpuPipeConnection.ServerPipeName);
		try
		{
			DpuRPCXmlReply reply = Post("Echo", "g.text", "hello");
			Assert.False(reply.HasFault("Echo"));
			Assert.StartsWith("hello from ", reply.GetParamValue("Echo", "g.text"));

			reply = Post("Nothing", "g.text", "x");
			ErrorCode code = ErrorCode.OK;
			string text = "";
			Assert.True(reply.GetFault("Nothing", ref code, ref text));
			Assert.Equal(ErrorCode.SYSTEM_ERROR, code);
		}
		finally
		{
			local.Stop();
			server.Stop();
		}
		// Once both managers are stopped, a post throws NamedPipeIOException instead of returning
		// a fault.
		Assert.Throws<RentaRo.NamedPipes.NamedPipeIOException>(() => Post("Echo", "g.text", "late"));
	}
}
