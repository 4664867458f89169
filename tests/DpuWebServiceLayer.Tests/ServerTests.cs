/*
 * Tests the web service layer against one DpuService that the class fixture builds over a fresh
 * SQLite database. The fixture creates a temp folder and redirects Mono's registry into it. It
 * runs schema.sql from the test output folder and writes the connection string to the registry,
 * and only then creates the service. On dispose it shuts down DpuThread and the service, then
 * deletes the folder. The tests call both public service methods and internal cores directly, read
 * errors from SoapException details, and in one case reach the service through a pipe server.
 */
using System;
using System.IO;
using System.Web.Services.Protocols;
using System.Xml;
using DBLayer.DataManager;
using DpuWebServiceLayer;
using DpuWebServiceLayer.DpuServerLayer;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using RentaRo.Crypto;
using RentaRo.DpuPipe;
using RentaRo.DpuRPC;
using RentaRo.ErrorCodes;
using RentaRo.Logging;
using RentaRo.Threading;
using Xunit;

// One server on a fresh SQLite database made from 002's schema, with a registry of its own.
public class ServerFixture : IDisposable
{
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "DpuWebServiceLayer.Tests." + Guid.NewGuid().ToString("N"));
	public readonly DpuService Service;

	public ServerFixture()
	{
		Directory.CreateDirectory(Dir);
		// MONO_REGISTRY_PATH points Mono's registry emulation into the temp folder, so the
		// LocalMachine write below stays inside this run.
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
		string sDb = Path.Combine(Dir, "dpu.db");
		using (var c = new SqliteConnection("Data Source=" + sDb))
		{
			c.Open();
			// The whole schema file runs as the text of one command.
			using (var cmd = new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")), c))
				cmd.ExecuteNonQuery();
		}
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\DalroLor\DpuServer"))
			key.SetValue("DBConnectionString", "Provider=SQLOLEDB;Data Source=" + sDb + ";Initial Catalog=dpu");
		Service = new DpuService(true, new DpuLogManager(Path.Combine(Dir, "server.log"), 0xFFFFFFFF, true), 0);
	}

	public void Dispose()
	{
		// The folder is deleted last, after the service that writes server.log and uses dpu.db has
		// been shut down.
		DpuThread.Shutdown();
		Service.ShutDown();
		Directory.Delete(Dir, true);
	}
}

public class ServerTests : IClassFixture<ServerFixture>
{
	/// <summary>
	/// Method 0; CryptographyTests shows that method 0 leaves text unchanged.
	/// </summary>
	private const Cryptography.Method PLAIN = (Cryptography.Method)0;
	private readonly DpuService m_Svc;

	public ServerTests(ServerFixture f)
	{
		// The same service instance is shared by every test of the class, through the fixture.
		m_Svc = f.Service;
	}

	// The fault's <code> names the ErrorCode (any of its aliases).
	private static ErrorCode Code(Action call)
	{
		SoapException e = Assert.Throws<SoapException>(call);
		// Finds an element named code in any namespace of the detail; Enum.Parse throws if its
		// text is no name of ErrorCode.
		return (ErrorCode)Enum.Parse(typeof(ErrorCode), e.Detail.SelectSingleNode("//*[local-name()='code']").InnerText);
	}

	[Fact]
	public void LicensedCallsAreRefusedWithNoLicense()
	{
		XmlDocument doc = null;
		// The fresh database holds no licence, so the public entry point already fails with
		// e_NoLicense.
		Assert.Equal(ErrorCode.e_NoLicense, Code(() => m_Svc.CreateGroups1(0, "S1", "U", new[] { "G1" }, ref doc)));

		// The cores of every licensed job check the licence first.
		string[] a, b;
		uint[] u;
		uint v = 0;
		string s = null;
		XmlNode n = new XmlDocument().CreateElement("rights");
		// Each core gets the placeholder 't' and PLAIN as its first arguments; the out and ref
		// variables above only satisfy the signatures.
		Action[] cores =
		{
			() => m_Svc.AddProfileInt("t", PLAIN, "S1", "U", "P", 1, DateTime.UtcNow, "c", 0, "m"),
			() => m_Svc.AddSubProfileInt("t", PLAIN, "S1", "U", "P", 1, "SP", "T", 1, DateTime.UtcNow, "c", 0, "m"),
			() => m_Svc.CreateGroupsInt("t", PLAIN, new[] { "G1" }),
			() => m_Svc.GetProfileGroupInt("t", PLAIN, out a, out b, out u),
			() => m_Svc.GetDivisionListInt("t", PLAIN, "S1", "U", out a, out b),
			() => m_Svc.GetRightsInt("t", PLAIN, "S1", "U", "*", "*", "*", "0", ref n),
			() => m_Svc.GetCVariableInt("t", PLAIN, "S1", "U", "C1", ref v),
			() => m_Svc.GetGVariableInt("t", PLAIN, "S1", "U", "G1", ref s),
		};
		foreach (Action core in cores)
			Assert.Equal(ErrorCode.e_NoLicense, Code(core));
	}

	[Fact]
	public void LicenceAdministrationReportsTheEmptyStateAndRefusesKeys()
	{
		XmlDocument doc = null;
		string[] result;
		// One key is submitted; the first '¶' field of the first result entry must not be '0' for
		// this refused key.
		m_Svc.SetLicense1(0, "S1", "U", new[] { "ABCD-EFGH-IJKL-MNOP-QRST-UVWX-YZ12-3456" }, out result, ref doc);
		Assert.NotEqual("0", result[0].Split('¶')[0]);

		m_Svc.GetEmuInformation1(0, "S1", "U", out result, ref doc);
		// On the fresh state the information list is empty.
		Assert.Empty(result);
		// The overview needs the division list, which is licensed.
		Assert.Equal(ErrorCode.e_NoLicense, Code(() => m_Svc.GetLicenseOverView1(0, "S1", "U", out result, ref doc)));

		m_Svc.ServerStatus1(0, "S1", "U", out result, ref doc);
		// Status entries are 'name¶value' strings: licence 0, dongle status -2 and a managed
		// maximum of 0.
		Assert.Contains("g.license¶0", result);
		Assert.Contains("g.donglestatus¶-2", result);
		Assert.Contains("g.managedlicsmax¶0", result);
	}

	[Fact]
	public void ProfileDataAndStationGroupsBehindTheCheck()
	{
		DS_Profile ds = new DS_Profile();
		DS_Profile.PROFILERow p = ds.PROFILE.NewPROFILERow();
		// Name and version joined by '¶', the profile form that ExtProfileName parses from
		// 'Orders¶3'.
		p.PROFILE = "Orders¶3";
		p.CONFIGURATION = "cfg";
		p.SYNCINFO = 0;
		p.LASTCHANGE = DateTime.UtcNow;
		ds.PROFILE.AddPROFILERow(p);
		// Written through the service's internal update, then read back directly by the data
		// manager, by name 'Orders' and version 3.
		m_Svc.UpdateDataInt("t", "S1", "U", ds);
		DS_Profile back = new DS_Profile();
		new DM_DpuProfile().Fill_DS_Tbl_PROFILE_byProfileName("Orders", 3, true, ref back);
		Assert.Equal("cfg", back.PROFILE[0].CONFIGURATION);

		DS_Station st = new DS_Station();
		DS_Station.STATION_GROUPRow r = st.STATION_GROUP.NewSTATION_GROUPRow();
		r.STATION = "WS7";
		r.STATIONGROUP = "Scan";
		st.STATION_GROUP.AddSTATION_GROUPRow(r);
		// The station group row is stored by the data manager, without going through the service.
		new DM_StationGroup().UpdateDataSet(st);
		string[] groups, stations;
		// The single stored row gives WS7 the groups ['Scan'].
		m_Svc.GetStationGroupIntern("t", PLAIN, "WS7", out groups, out stations);
		Assert.Equal(new[] { "Scan" }, groups);
	}

	[Fact]
	public void PipeServerAnswersHardlockInformationFromTheNoDongleState()
	{
		string sPipe = "DpuServerTest" + Guid.NewGuid().ToString("N");
		// A second pipe server on its own GUID-named pipe, hosting the fixture's service, with a
		// log mask of 0.
		DpuServerRequestManager mgr = new DpuServerRequestManager(new DpuLogManager(Path.Combine(Path.GetTempPath(), sPipe + ".log"), 0, false), false);
		mgr.SetServiceHost(m_Svc);
		mgr.Start(sPipe);
		// The static pipe name is saved here and restored in finally, so later posts by other code
		// are unaffected.
		string sOld = DpuPipeConnection.PipeName;
		try
		{
			DpuPipeConnection.PipeName = sPipe;
			DpuRPCXmlRequest request = new DpuRPCXmlRequest();
			request.AddParamValue("GetHardlockInformation", "g.station", "S1");
			DpuRPCXmlReply reply = DpuPipeConnection.Post(request);
			// The no-dongle state answers licence type 0, hardlock position -1, versionmax the
			// full uint range, and inuse 0.
			Assert.Equal(0, reply.GetParamValueInt32("GetHardlockInformation", "g.lictype"));
			Assert.Equal(-1, reply.GetParamValueInt32("GetHardlockInformation", "g.hardlockposition"));
			Assert.Equal(uint.MaxValue.ToString(), reply.GetParamValue("GetHardlockInformation", "g.versionmax"));
			Assert.Equal("0", reply.GetParamValue("GetHardlockInformation", "g.inuse"));
		}
		finally
		{
			DpuPipeConnection.PipeName = sOld;
			mgr.Stop();
		}
	}
}
