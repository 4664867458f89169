/*
 * Tests the local pages' pipe requests against an in-process LocalRequestManager. The class
 * fixture writes DpuLocalServer.xml into a temp folder with three C-variables and one right
 * granted to the everyone group. It then sets a fresh local pipe name and starts the manager. All
 * tests of LocalPagesTests share this store, so changes made by one test stay visible to the
 * others. The rights tests go through DpuLocalRightsProvider, which reaches the manager over the
 * same static pipe name.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using DpuLocalServer;
using RentaRo.DpuPipe;
using RentaRo.DpuRPC;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.HelpClasses;
using RentaRo.LocalStorage;
using RentaRo.Statistics;
using Xunit;

// The local pages' requests against the local server replacement, started in-process on its own pipe.
public class LocalServerFixture : IDisposable
{
	public string Folder = Path.Combine(Path.GetTempPath(), "LocalPagesTests" + Guid.NewGuid().ToString("N"));
	private LocalRequestManager m_Manager;

	public LocalServerFixture()
	{
		Directory.CreateDirectory(Folder);
		// The C-variables are written in the order Scans, Pages, Jobs, which is the order
		// GetCVariableList returns them.
		File.WriteAllText(Path.Combine(Folder, "DpuLocalServer.xml"), "<store><settings storagemode=\"0\" remotehost=\"\" />"
			+ "<cvariables><cvariable name=\"Scans\" value=\"17\" /><cvariable name=\"Pages\" value=\"4\" /><cvariable name=\"Jobs\" value=\"9\" /></cvariables>"
			+ "<rights><module name=\"DpuServer\"><right name=\"Admin\" cid=\"40001\"><description language=\"9\">Administer</description>"
			+ "<group name=\"__@EVERYONE@__\" lastchange=\"2026-01-02T03:04:05Z\">2</group></right></module></rights><storage /></store>");
		// Set before Start; DpuPipeConnection.Post and the rights provider both use this static
		// name.
		DpuPipeConnection.PipeName = "LocalPagesTests" + Guid.NewGuid().ToString("N");
		m_Manager = new LocalRequestManager(null, false, new LocalStore(Folder));
		m_Manager.Start(DpuPipeConnection.PipeName);
	}

	public void Dispose()
	{
		m_Manager.Stop();
		Directory.Delete(Folder, true);
	}
}

public class LocalPagesTests : IClassFixture<LocalServerFixture>
{
	// C_VariableLocal's requests: list, delete, reset, each followed by the list again.
	private static DpuRPCXmlReply Post(string sMethod, string sName, params string[] values)
	{
		DpuRPCXmlRequest request = new DpuRPCXmlRequest();
		// Every request carries the machine and user as g.station and g.user, ahead of the
		// optional named parameter.
		request.AddParamValue(sMethod, "g.station", Environment.MachineName);
		request.AddParamValue(sMethod, "g.user", Environment.UserName);
		if (sName != null)
			request.AddParamValue(sMethod, sName, values);
		return DpuPipeConnection.Post(request);
	}

	private static string List()
	{
		DpuRPCXmlReply reply = Post("GetCVariableList", null);
		Assert.False(reply.HasFault("GetCVariableList"));
		string[] names = reply.GetParamValues("GetCVariableList", "g.names");
		uint[] values = reply.GetParamValuesUInt32("GetCVariableList", "g.values");
		// Names and values are paired by index, for example 'Scans=17'; both lists must be the
		// same length.
		return string.Join(",", names.Select((n, i) => n + "=" + values[i]));
	}

	[Fact]
	public void CVariablesListDeleteReset()
	{
		Assert.Equal("Scans=17,Pages=4,Jobs=9", List());
		// Deleting Pages removes only that entry, and the others keep their order.
		Assert.False(Post("DeleteCVariable", "name", "Pages").HasFault("DeleteCVariable"));
		Assert.Equal("Scans=17,Jobs=9", List());
		// Reset sets Scans to 0; the unknown name in the same request causes no fault.
		Assert.False(Post("ResetCVariable", "name", "Scans", "Unknown").HasFault("ResetCVariable"));
		Assert.Equal("Scans=0,Jobs=9", List());
	}

	// RightsLocal: list, add users (existing ones skipped), remove by the page's row tag.
	[Fact]
	public void RightsListCreateRemove()
	{
		DpuLocalRightsProvider provider = new DpuLocalRightsProvider();
		// Adds alice and the everyone group to the DpuServer rights; the existing everyone group
		// keeps its value 2, and alice is added with 1.
		provider.CreateDpuUserRights("DpuServer", new[] { "alice", "__@EVERYONE@__" });
		XmlDocument doc = provider.GetLocalRights("*", "*", "*");
		XmlNodeList groups = doc.SelectNodes("envelope/out/module[@name='DpuServer']/right[@name='Admin'][@cid='40001']/group");
		// Groups come back in stored order: the existing one first, the new one after it.
		Assert.Equal(new[] { "__@EVERYONE@__=2", "alice=1" }, groups.Cast<XmlElement>().Select(g => g.GetAttribute("name") + "=" + g.InnerText));
		Assert.Equal("Administer", doc.SelectSingleNode("envelope/out/module/right/description[@language='9']").InnerText);

		// The row tag is '¶'-joined: module, group, right, a 0 field and the cid; 'remove' takes
		// alice off the right.
		provider.PerformLocalRights(new StringArray(new[] { "DpuServer¶alice¶Admin¶0¶40001" }), "remove", "", "", "");
		Assert.Single(provider.GetLocalRights("*", "*", "*").SelectNodes("envelope/out/module/right/group"));
		// A module filter that matches nothing gives no module elements, not a fault.
		Assert.Equal(0, provider.GetLocalRights("Other", "*", "*").SelectNodes("envelope/out/module").Count);
	}

	// A fault reply and a missing pipe reach the page as DpuException with their codes.
	[Fact]
	public void RightsErrorsBecomeDpuExceptions()
	{
		DpuLocalRightsProvider provider = new DpuLocalRightsProvider();
		// The unknown action 'rename' gets a fault reply from the manager; it arrives as
		// DpuException with a code other than DPU_E_NOPIPE.
		DpuException fault = Assert.Throws<DpuException>(() => provider.PerformLocalRights(new StringArray(), "rename", "", "", ""));
		Assert.NotEqual(ErrorCode.DPU_E_NOPIPE, fault.ErrorCode);

		// Publish and adjust go to the chosen server through the client library; none listens here.
		Assert.Throws<DpuException>(() => provider.AdjustRights("127.0.0.1", "1", "0", "WCF"));

		string sPipe = DpuPipeConnection.PipeName;
		// No process serves this name; finally restores the fixture's name for the other tests.
		DpuPipeConnection.PipeName = "NoSuchPipe" + Guid.NewGuid().ToString("N");
		try
		{
			Assert.Equal(ErrorCode.DPU_E_NOPIPE, Assert.Throws<DpuException>(() => provider.GetLocalRights("*", "*", "*")).ErrorCode);
		}
		finally
		{
			DpuPipeConnection.PipeName = sPipe;
		}
	}
}

public class LocalStateTests
{
	[Fact]
	public void StatisticsTextGivesCountsAndDurations()
	{
		// Fields split at '¶': the name, success count 2, failure count 1, then durations in 100
		// ns ticks, so 300000 gives the 30 ms success maximum.
		StatisticsContainerItem item = new StatisticsContainerItem("Ping¶2¶1¶100000¶100000¶300000¶200000¶500000¶500000¶500000¶500000");
		Assert.Equal("Ping", item.Name);
		Assert.Equal(2, item.SuccessCount);
		Assert.Equal(1, item.FailureCount);
		Assert.Equal(TimeSpan.FromMilliseconds(10), item.SuccessLstDuration);
		Assert.Equal(TimeSpan.FromMilliseconds(30), item.SuccessMaxDuration);
		Assert.Equal(TimeSpan.FromMilliseconds(20), item.SuccessAvrDuration);
		Assert.Equal(TimeSpan.FromMilliseconds(50), item.FailureAvrDuration);
		// A name without counts leaves every duration at TimeSpan.MinValue.
		Assert.Equal(TimeSpan.MinValue, new StatisticsContainerItem("Idle").SuccessLstDuration);
	}
}
