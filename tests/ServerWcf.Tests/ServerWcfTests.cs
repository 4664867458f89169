/*
 * Integration tests that start two WCF service hosts in-process and call them through both the
 * hand-written client library and the generated proxy. The Servers fixture prepares everything
 * before any host opens: a temp folder, the registry redirect, a SQLite database built from
 * schema.sql, and the connection string in the registry. xUnit's IClassFixture builds it once for
 * the whole test class, so every test shares the same hosts and database rows. Dispose closes the
 * hosts before the folder is removed. Some tests check server state through SqlExecute, and others
 * open the SQLite file directly.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using DpuProxyLayerWCF.Proxies;
using DpuProxyLayerWCF.Proxies.Helper;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using RentaRo.Common.Enums;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.Logging;
using Xunit;
using Generated = DpuProxyLayerWCF.DpuWCFServiceProxy;
using WcfService = DpuWebServiceLayerWCF.DpuService;

// Servers A and B (module DpuServer) on free 127.0.0.1 ports over a fresh SQLite database made from
// schema.sql; this run's registry lives in a temporary folder (MONO_REGISTRY_PATH).
public class Servers : IDisposable
{
	/// <summary>
	/// The GUID suffix gives each fixture run its own folder for database, registry and per-port
	/// logs, and Dispose deletes it recursively.
	/// </summary>
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "serverwcf-" + Guid.NewGuid().ToString("N"));
	public readonly int PortA;
	public readonly int PortB;
	private readonly ServiceHost m_HostA;
	private readonly ServiceHost m_HostB;

	public Servers()
	{
		Directory.CreateDirectory(Dir);
		// This is set before the registry key below is created, so that key lands inside this
		// run's folder.
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
		string sDb = Path.Combine(Dir, "dpu.sqlite");
		using (SqliteConnection cn = new SqliteConnection("Data Source=" + sDb))
		{
			cn.Open();
			// schema.sql is read from the current working directory and runs as a single command.
			using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText("schema.sql"), cn))
				cmd.ExecuteNonQuery();
		}
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\DalroLor\DpuServer"))
			key.SetValue("DBConnectionString", "Provider=SQLNCLI.1;Data Source=" + sDb + ";Initial Catalog=DPUSERVER");
		// Hosts open only after the database and registry value exist.
		m_HostA = Start(out PortA);
		m_HostB = Start(out PortB);
	}

	private ServiceHost Start(out int nPort)
	{
		// Port 0 makes the OS choose a free loopback port; the listener is stopped at once so the
		// service host can bind that number.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		// Each host logs to a file named after its port, such as 40123.log, so the two hosts keep
		// separate logs.
		WcfService service = new WcfService(false, new DpuLogManager(Path.Combine(Dir, nPort + ".log"), uint.MaxValue, true), nPort);
		return DpuWebServiceLayerWCF.Program.OpenHost(service, nPort, "DpuServer");
	}

	/// <summary>
	/// The tests point this at either host, for example PortB for the mirror check.
	/// </summary>
	public DpuServiceClient Client(int nPort)
	{
		return new DpuServiceClient(WS_TECHNOLOGY_TYPE.WCF_HTTP, "127.0.0.1", nPort, "DpuServer");
	}

	public Generated.DpuServiceClient Proxy()
	{
		// The generated proxy always targets host A.
		return new Generated.DpuServiceClient(WcfBinding.Create(), WcfBinding.Address("127.0.0.1", PortA, "DpuServer"));
	}

	public void Dispose()
	{
		// Hosts and the thread pool are stopped before the folder holding database and logs is
		// deleted.
		m_HostA.Close();
		m_HostB.Close();
		RentaRo.Threading.DpuThread.Shutdown();
		Directory.Delete(Dir, true);
	}
}

public class ServerWcfTests : IClassFixture<Servers>
{
	/// <summary>
	/// The generated proxy takes the crypto method as an int, so the enum value is converted once
	/// here.
	/// </summary>
	private const int NoCrypto = (int)RentaRo.Crypto.Cryptography.Method.none;
	private readonly Servers m_Servers;
	private readonly DpuServiceClient m_Client;

	public ServerWcfTests(Servers servers)
	{
		m_Servers = servers;
		// xUnit builds a new test instance per test, but the fixture and its database are shared,
		// so rows written by one test stay for the others.
		m_Client = servers.Client(servers.PortA);
	}

	/// <summary>
	/// The command is wrapped in the envelope the service expects, and a false return fails the
	/// test at once. Callers search the returned document's OuterXml for results or messages.
	/// </summary>
	private XmlDocument Sql(string sCommand)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml("<envelope><in><command/><connection>Provider=DPUSERVER</connection></in></envelope>");
		doc.SelectSingleNode("envelope/in/command").InnerText = sCommand;
		Assert.True(m_Client.SqlExecute(ref doc));
		return doc;
	}

	[Fact]
	public void ConnectionAndStatusAnswerWithoutLicence()
	{
		Generated.DpuServiceClient proxy = m_Servers.Proxy();
		string sVersion = string.Empty, sMessage = string.Empty;
		proxy.TestConnection(NoCrypto, "st", "us", ref sVersion, ref sMessage);
		proxy.Ping("st", "us");
		Assert.NotEqual(string.Empty, sVersion);
		// The status text must hold the key and port joined by ¶, for example "g.port¶40123".
		Assert.Contains("g.port¶" + m_Servers.PortA, m_Client.ServerStatus("st", "us"));
	}

	[Fact]
	public void LogIsReadClearedAndSwitched()
	{
		bool fEnable = true;
		m_Client.EnableLogging("st", "us", ref fEnable);
		string[] Lines;
		bool fEnabled;
		m_Client.GetLogContent("st", "us", 100, out Lines, out fEnabled);
		Assert.True(fEnabled);
		Assert.NotEmpty(Lines);
		m_Client.ClearLogContent("st", "us");
		m_Client.GetLogContent("st", "us", 100, out Lines, out fEnabled);
		// After clearing, the entry written by the earlier EnableLogging call must be gone.
		Assert.DoesNotContain(Lines, l => l.Contains("EnableLogging"));

		fEnable = false;
		m_Client.EnableLogging("st", "us", ref fEnable);
		m_Client.GetLogContent("st", "us", 100, out Lines, out fEnabled);
		Assert.False(fEnabled);
		Assert.Empty(Lines);
		fEnable = true;
		// Logging is switched back on so later tests on the shared host still write a log.
		m_Client.EnableLogging("st", "us", ref fEnable);
	}

	// A flag set for a station comes back with its next heartbeat, once.
	[Fact]
	public void AliveNotificationIsStoredAndHandsOutTheFlagsSet()
	{
		uint uiAction = 99;
		m_Client.SendALiveNotification("alive-station", "alive-user", "st", "us", "DEM", DateTime.UtcNow, "hello", ref uiAction);
		// The 99 is overwritten with 0 because no flag was set for this station yet.
		Assert.Equal(0u, uiAction);
		Assert.Contains("alive-station", Sql("SELECT STATION FROM ALIVE").OuterXml);

		string sMessage = string.Empty;
		m_Servers.Proxy().SetAliveReturnState(NoCrypto, "st", "us", new[] { "alive-station" }, 3, true, ref sMessage);
		m_Client.SendALiveNotification("alive-station", "alive-user", "st", "us", "DEM", DateTime.UtcNow, "hello", ref uiAction);
		// The flag set above comes back as 8 on the next heartbeat, and the following heartbeat
		// gets 0 again.
		Assert.Equal(8u, uiAction);
		m_Client.SendALiveNotification("alive-station", "alive-user", "st", "us", "DEM", DateTime.UtcNow, "hello", ref uiAction);
		Assert.Equal(0u, uiAction);

		// A flag that cannot be written is reported, not answered as set.
		using (SqliteConnection cn = new SqliteConnection("Data Source=" + Path.Combine(m_Servers.Dir, "dpu.sqlite")))
		{
			cn.Open();
			// The trigger aborts every update of ALIVE, so the server's write fails; it is dropped
			// again so later tests can update the table.
			new SqliteCommand("CREATE TRIGGER NOWRITE BEFORE UPDATE ON ALIVE BEGIN SELECT RAISE(ABORT, 'no write'); END", cn).ExecuteNonQuery();
			Assert.ThrowsAny<FaultException>(() => m_Servers.Proxy().SetAliveReturnState(NoCrypto, "st", "us", new[] { "alive-station" }, 3, true, ref sMessage));
			new SqliteCommand("DROP TRIGGER NOWRITE", cn).ExecuteNonQuery();
		}
	}

	// A call of another station (the client library names none in its message document) leaves the
	// message waiting; its own station gets it once.
	[Fact]
	public void PostedMessageGoesOnceToItsStation()
	{
		Generated.DpuServiceClient proxy = m_Servers.Proxy();
		proxy.PostMessage(NoCrypto, "st", "us", "<message station=\"st\" user=\"us\" module=\"DEM\" text=\"reload\"/>");
		m_Client.ServerStatus("other", "us");
		string sMessage = "<request station=\"st\" user=\"us\"/>";
		proxy.GetMessage(NoCrypto, "st", "us", ref sMessage);
		Assert.Contains("reload", sMessage);
		// GetMessage replaced sMessage with its reply, so the request is rebuilt before asking
		// again.
		sMessage = "<request station=\"st\" user=\"us\"/>";
		proxy.GetMessage(NoCrypto, "st", "us", ref sMessage);
		Assert.DoesNotContain("reload", sMessage);
	}

	[Fact]
	public void DumpRoundTripRestoresRows()
	{
		Sql("INSERT INTO G_VARIABLE (NAME, VALUE) VALUES ('dumped', 'v1')");
		string[] Files = m_Client.CreateDBDump();
		Assert.Contains("G_VARIABLE.dump", Files);
		string[] Lines = m_Client.GetDbDump("G_VARIABLE.dump");
		// The order is: fetch the lines, clean up, empty the table, load the lines, import, clean
		// up. The row only reappears after $$$IMPORT$$$.
		m_Client.GetDbDump("$$$CLEANUP$$$");
		Sql("DELETE FROM G_VARIABLE");
		m_Client.SetDbDump("G_VARIABLE", Lines);
		m_Client.SetDbDump("$$$IMPORT$$$", new string[0]);
		m_Client.SetDbDump("$$$CLEANUP$$$", new string[0]);
		Assert.Contains("dumped", Sql("SELECT NAME FROM G_VARIABLE").OuterXml);
	}

	[Fact]
	public void SqlExecuteRefusesDropAndTheServersOwnCatalog()
	{
		// The refusal arrives as text in the result document, while SqlExecute itself still
		// returns true.
		Assert.Contains("not allowed", Sql("DROP TABLE ALIVE").OuterXml);
		XmlDocument doc = new XmlDocument();
		// Naming the catalog DPUSERVER directly yields a fault element naming it; the return value
		// is not checked here.
		doc.LoadXml("<envelope><in><command>SELECT 1</command><connection>Initial Catalog=DPUSERVER</connection></in></envelope>");
		m_Client.SqlExecute(ref doc);
		Assert.Contains("DPUSERVER", doc.SelectSingleNode("envelope/out/fault").InnerText);
	}

	[Fact]
	public void LicensedCallsAreRefused()
	{
		string sConfiguration, sMetaInfo;
		uint uiAdjustInfo;
		DateTime dtLastChange;
		// Without a licence both profile and group calls throw DpuException carrying e_NoLicense.
		DpuException ex = Assert.Throws<DpuException>(() => m_Client.GetProfile("st", "us", "P1", 1, out sConfiguration, out uiAdjustInfo, out sMetaInfo, out dtLastChange));
		Assert.Equal(ErrorCode.e_NoLicense, ex.ErrorCode);
		ex = Assert.Throws<DpuException>(() => m_Client.CreateGroups("st", "us", new string[] { "G1" }));
		Assert.Equal(ErrorCode.e_NoLicense, ex.ErrorCode);
	}

	[Fact]
	public void MirrorProfilesToSecondServer()
	{
		string sMessage = string.Empty;
		// Host A refuses to mirror to host B, and host B refuses a direct MirrorSubProfile as
		// well.
		DpuException ex = Assert.Throws<DpuException>(() => m_Client.MirrorProfiles("st", "us", "127.0.0.1", m_Servers.PortB, "wcf", NoCrypto, new string[] { "P1¶1" }, ref sMessage));
		Assert.Equal(ErrorCode.e_NoLicense, ex.ErrorCode);
		ex = Assert.Throws<DpuException>(() => m_Servers.Client(m_Servers.PortB).MirrorSubProfile("st", "us", new Generated.DpuServiceTransSubProfile { sName = "S1", sType = "T", nVersion = 1 }));
		Assert.Equal(ErrorCode.e_NoLicense, ex.ErrorCode);
	}

	[Fact]
	public void StatReportRunsTheStatProgram()
	{
		string sGuid = string.Empty;
		// The first call passes the options and returns no lines yet; sGuid is passed by ref into
		// the polls below.
		Assert.Empty(m_Client.CreateDpuStatReport(ref sGuid, "Station=st1;Period=7"));
		string[] Lines = new string[0];
		// Polling lasts at most 100 rounds of 100 ms, about 10 seconds, until lines arrive.
		for (int i = 0; i < 100 && Lines.Length == 0; i++)
		{
			Thread.Sleep(100);
			Lines = m_Client.CreateDpuStatReport(ref sGuid, null);
		}
		Assert.Contains("<tr><td>Station</td><td>st1</td></tr>", Lines);
	}
}
