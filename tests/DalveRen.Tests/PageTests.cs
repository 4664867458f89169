using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using RentaRo.Common.Enums;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.LocalStorage;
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
				for (int i = 0; i < 500 && (m_cs.Busy || i == 0); i++)
				{
					Application.DoEvents();
					Thread.Sleep(10);
				}
				Assert.False(m_cs.Busy);
			}
		}

		// A server with rights R00..R13 that answers GetRights and RemoveRights over SOAP.
		class RightsServer : IDisposable
		{
			private TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
			private List<string> m_Rights = new List<string>();
			public List<string> Removed = new List<string>();

			public RightsServer()
			{
				for (int i = 0; i < 14; i++)
					m_Rights.Add(String.Format("<right name=\"R{0:00}\" cid=\"{1}\" module=\"DEM\" permission=\"1\" group=\"{2}\" lastchange=\"2026-01-01 10:00:00\"/>",
						i, 39995 + i, i % 2 == 0 ? "__@EVERYONE@__" : "staff"));
				m_Listener.Start();
				new Thread(delegate ()
				{
					try
					{
						while (true)
						{
							TcpClient client = m_Listener.AcceptTcpClient();
							new Thread(delegate () { try { Serve(client.GetStream()); } catch (Exception) { } }) { IsBackground = true }.Start();
						}
					}
					catch (Exception) { }
				}) { IsBackground = true }.Start();
			}

			public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

			private void Serve(NetworkStream stream)
			{
				StreamReaderLite reader = new StreamReaderLite(stream);
				while (true)
				{
					int nLength = 0;
					string sAction = String.Empty;
					for (string sLine = reader.ReadLine(); sLine.Length > 0; sLine = reader.ReadLine())
					{
						if (sLine.StartsWith("Content-Length:"))
							nLength = Int32.Parse(sLine.Substring(15).Trim());
						if (sLine.StartsWith("SOAPAction:"))
							sAction = sLine;
						if (sLine.StartsWith("Expect:"))
							stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
					}
					XmlDocument request = new XmlDocument();
					request.LoadXml(Encoding.UTF8.GetString(reader.Read(nLength)));
					string sBody;
					if (sAction.Contains("RemoveRights"))
					{
						XmlDocument removes = new XmlDocument();
						removes.LoadXml(request.GetElementsByTagName("sNodeRemoves")[0].InnerText);
						foreach (XmlElement e in removes.SelectNodes("envelope/in/remove"))
						{
							Removed.Add(String.Join("|", e.GetAttribute("module"), e.GetAttribute("group"), e.GetAttribute("rightid"), e.GetAttribute("cid")));
							m_Rights.RemoveAll(r => r.Contains("name=\"" + e.GetAttribute("rightid") + "\""));
						}
						sBody = "<RemoveRightsResponse xmlns=\"http://dpuservice.example/\"><sNodeRemoves>&lt;envelope/&gt;</sNodeRemoves></RemoveRightsResponse>";
					}
					else
						sBody = "<GetRightsResponse xmlns=\"http://dpuservice.example/\"><sXmlRights>" + System.Security.SecurityElement.Escape(String.Concat(m_Rights)) + "</sXmlRights></GetRightsResponse>";
					byte[] body = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" + sBody + "</s:Body></s:Envelope>");
					byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + body.Length + "\r\n\r\n");
					stream.Write(head, 0, head.Length);
					stream.Write(body, 0, body.Length);
				}
			}

			public void Dispose()
			{
				m_Listener.Stop();
			}
		}

		class StreamReaderLite
		{
			private NetworkStream m_Stream;

			public StreamReaderLite(NetworkStream stream)
			{
				m_Stream = stream;
			}

			public string ReadLine()
			{
				StringBuilder sb = new StringBuilder();
				for (int c = m_Stream.ReadByte(); c != '\n'; c = m_Stream.ReadByte())
				{
					if (c < 0)
						throw new System.IO.EndOfStreamException();
					if (c != '\r')
						sb.Append((char)c);
				}
				return sb.ToString();
			}

			public byte[] Read(int nLength)
			{
				byte[] buf = new byte[nLength];
				for (int n = 0; n < nLength; )
					n += m_Stream.Read(buf, n, nLength - n);
				return buf;
			}
		}

		[Fact]
		public void RemoveSendsTheMarkedRightsAndMarksSurviveARefresh()
		{
			Display.Ensure();
			using (RightsServer server = new RightsServer())
			using (Form form = new Form())
			{
				RightsPage page = new RightsPage(server.Port);
				page.Dock = DockStyle.Fill;
				form.Controls.Add(page);
				form.Show();
				page.Init(false, STORAGEMODE.ALLUSER);
				page.WaitIdle();
				EnterpriseTable table = All(page).OfType<EnterpriseTable>().First();
				ListView list = All(table).OfType<ListView>().First();
				Button remove = All(table).OfType<Button>().First(b => b.Text == "Remove");
				Assert.Equal(14, table.GetRowsCount());

				remove.PerformClick();
				page.WaitIdle();
				Assert.Empty(server.Removed);

				list.Items[4].Checked = true;
				list.Items[9].Checked = true;
				remove.PerformClick();
				page.WaitIdle();
				Assert.Equal(new[] { "DEM|__@EVERYONE@__|R04|39999", "DEM|staff|R09|40004" }, server.Removed);
				Assert.Equal(12, table.GetRowsCount());

				list.Items[0].Checked = true;
				list.Items[5].Checked = true;
				page.UpDate();
				page.WaitIdle();
				Assert.Equal(new[] { "R00¶39995", "R06¶40001" }, table.GetMarkedRowsTags());
			}
		}
	}
}
