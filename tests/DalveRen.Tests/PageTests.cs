using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using RentaRo.Common.Enums;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.LocalStorage;
using RentaRo.Logging;
using Xunit;

namespace DalveRen.Tests
{
	public class PageTests
	{
		private static IEnumerable<Control> All(Control c)
		{
			foreach (Control child in c.Controls)
			{
				yield return child;
				foreach (Control cc in All(child))
					yield return cc;
			}
		}

		private static NodeDescriptor Node(NODE_TYPE type, int nPort)
		{
			return new NodeDescriptor(null, type, "127.0.0.1|" + nPort + "|HTTP|WCF", true);
		}

		class LogPage : LoggingRemote
		{
			public LogPage() : base(null, Node(NODE_TYPE.LOGGING_REMOTE, 1), new ProgramStyle(), new ClientState(), "DalveRen")
			{
			}

			public string[,] Deliver(params string[] lines)
			{
				m_cs.ExecControlParam = new ExecControl();
				m_cs.ExecControlParam.List1.Add(lines);
				m_cs.ExecControlParam.Flag = true;
				m_cs.DateTimeThreadStart = DateTime.Now;
				m_cs.Event.Set();
				Ready();
				return All(this).OfType<EnterpriseTable>().First().GetRowsContent();
			}
		}

		[Fact]
		public void LogLinesWithFiveFieldsBecomeRowsSortedByTime()
		{
			Display.Ensure();
			using (LogPage page = new LogPage())
			{
				string[,] rows = page.Deliver("2026-01-02 10:00|PC2|bob|DEM|second", "broken line", "2026-01-01 09:00|PC1|ann|DEM|first", "a|b|c|d|e|f");
				Assert.Equal(2, rows.GetLength(0));
				Assert.Equal(new[] { "2026-01-01 09:00", "PC1", "ann", "DEM", "first" }, Enumerable.Range(0, 5).Select(c => rows[0, c]));
				Assert.Equal("second", rows[1, 4]);
			}
		}

		class RightsPage : RightsRemote
		{
			public RightsPage(int nPort) : base(null, Node(NODE_TYPE.RIGHTS_REMOTE, nPort), new ProgramStyle(), new ClientState(), "DalveRen")
			{
			}

			public void WaitIdle()
			{
				PageTests.WaitIdle(() => m_cs.Busy);
			}
		}

		private static void WaitIdle(Func<bool> busy)
		{
			for (int i = 0; i < 500 && (busy() || i == 0); i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.False(busy());
		}

		class LocalPage : Local
		{
			public LocalPage() : base(null, Node(NODE_TYPE.LOCAL, 1), new ProgramStyle(), new ClientState(), "DalveRen")
			{
			}

			public void WaitIdle()
			{
				PageTests.WaitIdle(() => m_cs.Busy);
			}
		}

		// Without the local server the local status page reads as failed: red light, no rows.
		[Fact]
		public void LocalPageWithoutLocalServerShowsRed()
		{
			Display.Ensure();
			string sPipe = RentaRo.DpuPipe.DpuPipeConnection.PipeName;
			RentaRo.DpuPipe.DpuPipeConnection.PipeName = "NoSuchPipe" + Guid.NewGuid().ToString("N");
			try
			{
				using (Form form = new Form())
				{
					LocalPage page = new LocalPage();
					form.Controls.Add(page);
					form.Show();
					page.Init(false, STORAGEMODE.ALLUSER);
					page.WaitIdle();
					Assert.Equal(RentaRo.GUI.TrafficLight.MODE.RED, All(page).OfType<RentaRo.GUI.TrafficLight>().First().Mode);
					Assert.Equal(0, All(page).OfType<EnterpriseTable>().First().GetRowsCount());
				}
			}
			finally
			{
				RentaRo.DpuPipe.DpuPipeConnection.PipeName = sPipe;
			}
		}

		// The server as its start program opens it for the Enterprise Manager (module DEM): the
		// licensed GetRights is refused, and the page shows the refusal as a server error.
		[Fact]
		public void RightsPageShowsTheServersLicenceRefusal()
		{
			Display.Ensure();
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			string sLog = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PageTests" + nPort + ".log");
			ServiceHost host = DpuWebServiceLayerWCF.Program.OpenHost(new DpuWebServiceLayerWCF.DpuService(false, new DpuLogManager(sLog, uint.MaxValue, true), nPort), nPort, "DEM");
			try
			{
				using (Form form = new Form())
				{
					RightsPage page = new RightsPage(nPort);
					page.Dock = DockStyle.Fill;
					form.Controls.Add(page);
					form.Show();
					page.Init(false, STORAGEMODE.ALLUSER);
					page.WaitIdle();
					EnterpriseTable table = All(page).OfType<EnterpriseTable>().First();
					Assert.Equal(0, table.GetRowsCount());
					Assert.Contains(All(table), c => c.Visible && c.Text.StartsWith("The server reported an error: ") && c.Text.Contains("The server has no licence."));
				}
			}
			finally
			{
				host.Close();
				System.IO.File.Delete(sLog);
			}
		}
	}
}
