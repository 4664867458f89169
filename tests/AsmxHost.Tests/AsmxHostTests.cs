/*
 * Starts the service host once for all tests in the class and talks SOAP to it over loopback. The
 * fixture makes a temporary folder, creates a SQLite database there from schema.sql, and stores
 * its connection string in a per-run Mono registry. It then picks a free port, launches start.sh
 * with that port and polls Ping1 until the host answers. Soap wraps a method call in a SOAP
 * envelope and returns the response text, error responses included. Dispose stops the host and
 * removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using DpuProxyLayerWCF.Proxies;
using RentaRo.Common.Enums;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using Xunit;

// The ASMX face served by the IIS stand-in (stubs/iis/start.sh: nginx + fastcgi-mono-server4).
public class AsmxHostFixture : IDisposable
{
	public readonly int Port;
	readonly Process m_Host;
	readonly string m_sDir = Path.Combine(Path.GetTempPath(), "AsmxHost.Tests." + Guid.NewGuid().ToString("N"));

	public AsmxHostFixture()
	{
		string root = AppDomain.CurrentDomain.BaseDirectory;
		// Walks up from the test binaries until the solution file is found. If it is never found,
		// GetDirectoryName finally gives null and Path.Combine throws.
		while (!File.Exists(Path.Combine(root, "BackEnd.slnx")))
			root = Path.GetDirectoryName(root);
		// Port 0 makes the OS pick a free loopback port. The listener is stopped again at once so
		// the host can bind that number.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		Port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		// The service's settings live in this run's own registry, which the host inherits.
		Directory.CreateDirectory(m_sDir);
		// Set before the registry write below and before the host starts, so both use the same
		// registry folder.
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(m_sDir, "registry"));
		string sDb = Path.Combine(m_sDir, "dpu.db");
		using (SqliteConnection c = new SqliteConnection("Data Source=" + sDb))
		{
			c.Open();
			// schema.sql is read from the test output folder, not from the repository root found
			// above.
			new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")), c).ExecuteNonQuery();
		}
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\DalroLor\DpuServer"))
			key.SetValue("DBConnectionString", "Provider=SQLOLEDB;Data Source=" + sDb);
		// With UseShellExecute false the child gets this process's environment, including
		// MONO_REGISTRY_PATH.
		m_Host = Process.Start(new ProcessStartInfo("bash", Path.Combine(root, "stubs/iis/start.sh") + " " + Port) { UseShellExecute = false });
		// Up to 100 tries 300 ms apart, so about 30 seconds. An HTTP error still returns from Soap
		// and counts as up. Only a refused connection retries, and running out of tries does not
		// throw.
		for (int i = 0; i < 100; i++)
		{
			try { Soap("Ping1", ""); return; }
			catch (WebException) { System.Threading.Thread.Sleep(300); }
		}
	}

	/// <summary>
	/// sMethod names both the SOAPAction and the body element. sBody is inserted raw, so callers
	/// pass ready-made XML.
	/// </summary>
	public string Soap(string sMethod, string sBody)
	{
		using (WebClient wc = new WebClient())
		{
			wc.Headers["Content-Type"] = "text/xml; charset=utf-8";
			wc.Headers["SOAPAction"] = "\"http://calroro.com/" + sMethod + "\"";
			string env = "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><" + sMethod
				+ " xmlns=\"http://calroro.com/\">" + sBody + "</" + sMethod + "></soap:Body></soap:Envelope>";
			try { return wc.UploadString("http://127.0.0.1:" + Port + "/DpuServer/DpuService.asmx", env); }
			catch (WebException ex) when (ex.Response != null)
			{
				// Faults sent with an error status come back as text for the test to inspect. A
				// WebException with no response, such as a refused connection, still propagates.
				return new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
			}
		}
	}

	public void Dispose()
	{
		// SIGTERM goes through kill, which the script can handle to stop its servers. The second
		// wait makes sure the bash process itself has exited before its folder is deleted.
		Process.Start("kill", "-TERM " + m_Host.Id).WaitForExit();
		m_Host.WaitForExit();
		Directory.Delete(m_sDir, true);
	}
}

public class AsmxHostTests : IClassFixture<AsmxHostFixture>
{
	readonly AsmxHostFixture m_Host;
	public AsmxHostTests(AsmxHostFixture host) { m_Host = host; }

	// Every request builds a new service: a posted message and the log switch outlive the request.
	[Fact]
	public void MessageAndLogSwitchOutliveTheRequest()
	{
		// The caller identity for the requests: not secure, station PC2, user bob.
		const string sWho = "<nSecure>0</nSecure><sStation>PC2</sStation><sUser>bob</sUser>";
		m_Host.Soap("PostMessage1", sWho + "<docMessage><message station=\"PC2\" user=\"*\" module=\"DEM\" subject=\"s\" text=\"reload\"/></docMessage>");
		Assert.Contains("reload", m_Host.Soap("GetMessage1", sWho + "<docMessage><request station=\"PC2\" user=\"bob\"/></docMessage>"));

		// Logging is turned back on before the assertion, so a failure here does not leave it off
		// for the other test.
		m_Host.Soap("EnableLogging1", sWho + "<fEnable>false</fEnable>");
		string sStatus = m_Host.Soap("ServerStatus1", "");
		m_Host.Soap("EnableLogging1", sWho + "<fEnable>true</fEnable>");
		Assert.Contains("g.logging¶0", sStatus);
	}

	[Fact]
	public void ClientLibraryAsmxPathGetsAnswers()
	{
		DpuServiceClient client = new DpuServiceClient(WS_TECHNOLOGY_TYPE.ASMX, "127.0.0.1", m_Host.Port, "DpuServer");
		// With no dongle present, the status reports donglestatus -2.
		Assert.Contains("g.donglestatus¶-2", client.ServerStatus("PC1", "bob"));
		// Creating groups needs a licence, so the server's error comes back through the client
		// library as a DpuException carrying e_NoLicense.
		DpuException ex = Assert.Throws<DpuException>(() => client.CreateGroups("PC1", "bob", new[] { "G1" }));
		Assert.Equal(ErrorCode.e_NoLicense, ex.ErrorCode);
	}
}
