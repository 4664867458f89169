/*
 * Shows the status of the local "DpuLocalServer" service as a two- or three-column table and, for
 * administrators, lets the user start, stop or restart it and open a control panel. Init sets up
 * the buttons, reads the refresh period from the registry, defines the table columns, triggers the
 * first fetch and starts a service watch whose events drive the buttons and traffic light. Each
 * fetch goes FillList, then ExecCommand on a worker thread, then GetServerState, which builds rows
 * through AddItem and AddClientState and stores them in the shared m_cs state. The worker posts a
 * ready message, and Ready hands over to DoUpdateLocalList, which fills the table, clears
 * m_cs.Busy and re-arms the timer. The timer is stopped on every tick and restarted only after a
 * fetch completes, so fetches never overlap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

using RentaRo;
using RentaRo.Common.Enums;
using RentaRo.DpuRPC;
using RentaRo.ErrorCodes;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.GUI;
using RentaRo.HelpClasses;
using RentaRo.RegistryClasses;
using RentaRo.Service;
using RentaRo.LocalStorage;
using RentaRo.Statistics;

namespace DalveRen
{
	/// <summary>
	/// Page control built on DpuNodeControl. It uses the inherited m_cs fetch state,
	/// m_NodeDescriptor, PostToParent and resource lookups.
	/// </summary>
	public class Local : DpuNodeControl
	{
		/// <summary>
		/// Posted to the parent at the start of Init, with wParam 0.
		/// </summary>
		private const int WM_INITPAGE = 1031;

		/// <summary>
		/// Set when Restart is pressed while the service is running. The next timer tick that sees
		/// the service STOPPED clears it and starts the service again. It also keeps the timer
		/// re-armed when m_nDuration is 0.
		/// </summary>
		private bool m_fRestart = false;
		/// <summary>
		/// True only while btStartCtrlPanel_Click runs the control panel. It stops
		/// DpuServiceHandlerEvent from posting WM_CHANGEPAGE with wParam 1 on a STOPPED event.
		/// </summary>
		private bool m_fControlPanelRunning = false;
		/// <summary>
		/// The watch is started in Init and Refresh and stopped in DeInit.
		/// </summary>
		private DpuService	m_Service = new DpuService("DpuLocalServer");

		/// <summary>
		/// Refresh period in seconds. 0 turns periodic refresh off. It is replaced by the registry
		/// value in Init and by the settings dialog.
		/// </summary>
		private int	m_nDuration = 5;

		private System.ComponentModel.IContainer components;

		private RentaRo.GUI.EnterpriseManager.PageHeader pageHeader;
		private TrafficLight c_trafficLight;

		/// <summary>
		/// Starts with the designer's 10 ms interval, so the first tick comes almost at once. Init
		/// or SettingsDlg then sets the real period.
		/// </summary>
		private System.Windows.Forms.Timer timerRefresh;

		private RentaRo.GUI.EnterpriseManager.EnterpriseTable table;

		private System.Windows.Forms.Button btRestart;
		private System.Windows.Forms.Button btStart;
		private System.Windows.Forms.Button btStop;

		private System.Windows.Forms.Button btStartCtrlPanel;

		/// <summary>
		/// Text shown for _2_BOOL rows. Init replaces m_sYes and m_sNo with resource strings.
		/// </summary>
		private string m_sYes = "ja";
		private string m_sNo = "nein";
		/// <summary>
		/// Placeholder for values that are empty, missing, default dates or MinValue/MaxValue time
		/// spans.
		/// </summary>
		private string m_sEmpty = "- - -";

		/// <summary>
		/// All three constructors build the controls, register the page as its own window handle
		/// and start the refresh timer.
		/// </summary>
		public Local(FormMain formMain) : base(formMain)
		{
			InitializeComponent();

			WndHdl = this;

			timerRefresh.Start();
		}
		public Local(FormMain formMain, NodeDescriptor nd, ProgramStyle style,  ClientState state, string sModule) : base(formMain, nd, style, state, sModule)
		{
			InitializeComponent();

			WndHdl = this;

			timerRefresh.Start();
		}
		public Local(FormMain formMain, TreeNode tn, ProgramStyle style, ClientState state, string sModule) : base(formMain, tn, style, state, sModule)
		{
			InitializeComponent();

			WndHdl = this;

			timerRefresh.Start();
		}
		/// <summary>
		/// The NodeDescriptor AdminMode flag decides both whether the service buttons are shown and
		/// whether the statistics column exists.
		/// </summary>
		public override void Init(bool fUseLocalTime, STORAGEMODE StorageMode)
		{
			PostToParent(WM_INITPAGE, (IntPtr) 0, IntPtr.Zero);

			m_sYes = GetResourceString("TXT_TBL_YES");
			m_sNo = GetResourceString("TXT_TBL_NO");

			// For administrators in admin mode the buttons start disabled. They become usable once
			// the service watch reports a state through UpdateServiceState. For everyone else they
			// are hidden.
			if ((m_NodeDescriptor.AdminMode == true) && (FormMain.IsAnAdministrator() == true))
			{
				btStart.Enabled = false;
				btRestart.Enabled = false;
				btStop.Enabled = false;

				SetImageToButton(btStart, "ServiceStart_16.bmp", false, TextImageRelation.ImageBeforeText);
				SetImageToButton(btRestart, "ServiceRestart_16.bmp", false, TextImageRelation.ImageBeforeText);
				SetImageToButton(btStop, "ServiceStop_16.bmp", false, TextImageRelation.ImageBeforeText);
				SetImageToButton(btStartCtrlPanel, "CtrlPanel_16.bmp", false, TextImageRelation.ImageBeforeText);
			}
			else
			{
				btStart.Visible = false;
				btRestart.Visible = false;
				btStop.Visible = false;

				btStartCtrlPanel.Visible = false;
			}

			UseLocalTime = fUseLocalTime;
			m_StorageMode = StorageMode;

			try
			{
				// The value is stored per page Name, so several pages of this type keep separate
				// periods. If reading fails, the exception is swallowed and m_nDuration keeps its
				// previous value.
				RegistryBase r = new RegistryBase(Registry.CurrentUser, "Software\\DalroLor\\modules\\DalveRen\\");
				r.Open(RegistryBase.OPEN_MODE.READONLY);

				m_nDuration = r.GPPI(this.Name + "_LocalHomeTimeOut", 5);

				r.Close();
			}
			catch {}

			// For example, a stored 5 gives a 5000 ms interval, while 0 leaves the timer off.
			if (m_nDuration == 0)
			{
				timerRefresh.Enabled = false;
			}
			else
			{
				timerRefresh.Interval = (m_nDuration * 1000);
				timerRefresh.Enabled = true;
			}

			// Column widths follow the shape of the array built in GetServerState. Admin mode adds
			// an unnamed third column for the statistics values.
			TupelArrayList tal = new TupelArrayList();
			tal.Add(GetResourceString("TXT_TBL_NAME"), 275);
			tal.Add(GetResourceString("TXT_TBL_STATUS"), 140);
			if (m_NodeDescriptor.AdminMode == true)
			{
				tal.Add("", 140);
			}

			string sEmptyText = GetResourceString("TXT_TABLE_EMPTY");

			table.Initialize(
				"DalveRen",
				tal,
				sEmptyText,
				new string[] { },
				-1,
				null,
				DpuGridColor,
				DpuBackColor,
				null, 
				null,
				null,
				EnterpriseTable.MARKCOLUMN.NONE,
				EnterpriseTable.MARKSTYLE.NONE,
				EnterpriseTable.CHECKBOXVISIBLE.DEFAULT,
				String.Empty,
				EnterpriseTable.HEADERCLICKABLE.NONE,
				EnterpriseTable.SELECTABLE.ONECLICK,
				EnterpriseTable.SELECTIONMODE.FULLROWSELECT,
				null);

			// A tick from the timer started in the constructor cannot launch a second fetch,
			// because FillList checks m_cs.Busy.
			FillList();

			pageHeader.Image = GetImage48("Local_48.bmp");

			// Service state changes arrive in DpuServiceHandlerEvent.
			m_Service.StartWatch(100, new DpuServiceHandlerEvent(DpuServiceHandlerEvent));
		}
		/// <summary>
		/// Undoes Init: stops the service watch, releases the table and stops the refresh timer.
		/// </summary>
		public override void DeInit()
		{
			m_Service.StopWatch();
			table.DeInit();
			timerRefresh.Stop();
		}
		/// <summary>
		/// Both flags are ignored. Refresh only restarts the service watch and the timer.
		/// </summary>
		public override void Refresh (bool fFillList, bool fUpdateButtons)
		{
			m_Service.StartWatch(100, new DpuServiceHandlerEvent(DpuServiceHandlerEvent));
			timerRefresh.Start();
		}
		/// <summary>
		/// Maps a service state to button availability and the traffic light. UNKNOWN disables all
		/// three buttons without changing the light. The click handlers use it to block repeated
		/// clicks until the next watch event.
		/// </summary>
		private void UpdateServiceState(DpuService.State state)
		{
			switch (state)
			{
				case DpuService.State.UNKNOWN:
					btRestart.Enabled = false;
					btStart.Enabled = false;
					btStop.Enabled = false;
					break;
				case DpuService.State.STOPPED:
					btRestart.Enabled = true;
					btStart.Enabled = true;
					btStop.Enabled = false;
					c_trafficLight.Mode = TrafficLight.MODE.RED;
					break;
				case DpuService.State.RUNNING:
					btRestart.Enabled = true;
					btStart.Enabled = false;
					btStop.Enabled = true;
					c_trafficLight.Mode = TrafficLight.MODE.GREEN;
					break;
				case DpuService.State.START_PENDING:
					btRestart.Enabled = false;
					btStart.Enabled = false;
					btStop.Enabled = false;
					c_trafficLight.Mode = TrafficLight.MODE.YELLOW_RED;
					break;
				case DpuService.State.STOP_PENDING:
					btRestart.Enabled = false;
					btStart.Enabled = false;
					btStop.Enabled = false;
					c_trafficLight.Mode = TrafficLight.MODE.YELLOW_GREEN;
					break;
				case DpuService.State.CONTINUE_PENDING:
					btRestart.Enabled = false;
					btStart.Enabled = false;
					btStop.Enabled = false;
					c_trafficLight.Mode = TrafficLight.MODE.DEFAULT;
					break;
			}
		}
		private void DpuServiceHandlerEvent(DpuServiceEventArgs e)
		{
			// When the service stops, the parent gets WM_CHANGEPAGE with wParam 1, unless the
			// control panel is open.
			if ((e.StateCurrent == DpuService.State.STOPPED) && (m_fControlPanelRunning == false))
			{
				PostToParent((int) WNDMSG.WM_CHANGEPAGE, (IntPtr) 1, IntPtr.Zero);
			}

			UpdateServiceState(e.StateCurrent);
		}
		/// <summary>
		/// Stopping first means only one fetch is in flight. DoUpdateLocalList starts the timer
		/// again when the fetch finishes.
		/// </summary>
		private void timerRefresh_Tick(object sender, System.EventArgs e)
		{
			timerRefresh.Stop();
			timerRefresh.Enabled = false;

			FillList();

			// Second half of a restart. btRestart_Click stopped the service and set m_fRestart,
			// and the service is started only once it reports STOPPED.
			if ((m_fRestart == true) && (m_Service.GetState(false) == DpuService.State.STOPPED))
			{
				m_fRestart = false;
				PostToParent((int) WNDMSG.WM_CHANGEPAGE, IntPtr.Zero, IntPtr.Zero);
				m_Service.Start();
			}
		}
		/// <summary>
		/// Does nothing while a previous fetch is still running. Otherwise it resets the error, the
		/// completion event and the command parameters before starting a new worker thread.
		/// </summary>
		private void FillList()
		{
			if (m_cs.Busy == false)
			{
				m_cs.Busy = true;

				pageHeader.WaitCircleState = true;

				m_cs.Error = String.Empty;

				m_cs.Event.Reset();

				m_cs.ExecControlParam = new ExecControl();
				m_cs.ExecControlParam.Command = ExecControl.COMMAND.FILL;

				// The UI language is captured here, because ExecCommand applies it to the worker
				// thread so resource strings in the rows match the UI.
				m_cs.ThreadCulture= Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

				// Paired with StopTickCount in Ready.
				StartTickCount();

				m_cs.Thread = new Thread(new ThreadStart(ExecCommand));
				m_cs.Thread.Start();
			}
		}
		/// <summary>
		/// MinValue and MaxValue mark a statistic without a measurement. Callers show m_sEmpty for
		/// them.
		/// </summary>
		private bool IsTimeSpanMinMax(TimeSpan ts)
		{
			if ((ts == TimeSpan.MinValue) || (ts == TimeSpan.MaxValue))
			{
				return true;
			}

			return false;
		}
		/// <summary>
		/// Appends one row under key dic.Count, so keys run 0, 1, 2, ... with no gaps.
		/// GetServerState relies on this when it reads dic[i]. The row is added even when the
		/// mode's condition fails and nothing was put into the container. The meaning of s2 depends
		/// on the mode: a reply parameter name, a literal value, or a resource key.
		/// </summary>
		private void AddItem(ref Dictionary<int, ItemContainer> dic, DpuRPCXmlReply reply, ItemContainer.MODE mode, string s1, string s2, string s3 = "")
		{
			int n = dic.Count;
			ItemContainer ic = new ItemContainer(this, mode);

			// These lookups always treat s2 as a parameter name, even in modes where s2 holds a
			// value.
			int nValueCount = reply.GetParamValueCount(reply.MethodName, s2);
			string sValue = reply.GetParamValue(reply.MethodName, s2);

			switch (mode)
			{
				case ItemContainer.MODE._2_STANDARD:
				{
					if (nValueCount > 0)
					{
						ic.Add(GetResourceString(s1), sValue, String.Empty);
					}
				}
				break;

				case ItemContainer.MODE._2_BOOL:
				{
					// Only the exact string "1" shows as yes. Any other value, including a missing
					// parameter, shows as no.
					if (sValue == "1")
					{
						ic.Add(GetResourceString(s1), m_sYes, String.Empty);
					}
					else
					{
						ic.Add(GetResourceString(s1), m_sNo, String.Empty);
					}
				}
				break;

				case ItemContainer.MODE._2_STRING1:
				{
					if (nValueCount > 0)
					{
						// A parameter that is present but empty shows the placeholder.
						ic.Add(GetResourceString(s1), sValue.Length > 0 ? sValue : m_sEmpty, String.Empty);
					}
				}
				break;

				case ItemContainer.MODE._2_STRING2:
				{
					// Here s2 is already the display value. An empty string, such as an unmapped
					// storage mode, becomes the placeholder.
					ic.Add(GetResourceString(s1), s2.Length > 0 ? s2 : m_sEmpty, String.Empty);
				}
				break;

				case ItemContainer.MODE._2_STRING3:
				{
					ic.Add(GetResourceString(s1), GetResourceString(s2), String.Empty);
				}
				break;

				case ItemContainer.MODE._2_STRING4:
				{
					ic.Add(s1, GetResourceString(s2), String.Empty);
				}
				break;

				case ItemContainer.MODE._2_STRING5:
				{
					ic.Add(s1, s2, String.Empty);
				}
				break;

				case ItemContainer.MODE._3_STRING5:
				{
					ic.Add(s1, s2, s3);
				}
				break;


				// A value equal to a default DateTime's text shows the placeholder. When
				// UseLocalTime is set, a parsable value is converted to local time. Otherwise, or
				// if parsing fails, " (UT)" is appended.
				case ItemContainer.MODE._2_DATE:
				{
					if (nValueCount > 0)
					{
						string sDefault = new DateTime().ToString();

						string value = sValue;

						if (value == sDefault)
						{
							value = null;
						}
						else if (value != m_sEmpty)
						{
							if (UseLocalTime == true)
							{
								DateTime ltime;
								if (DateTime.TryParse(value, out ltime) == true)
								{
									// TryParse of a text without zone information gives an
									// Unspecified kind, which ToLocalTime treats as UTC.
									ltime = ltime.ToLocalTime();
									value = ltime.ToString();
								}
								else
								{
									value = value + " (UT)";
								}
							}
							else
							{
								value = value + " (UT)";
							}
						}

						ic.Add(GetResourceString(s1), value != null ? value : m_sEmpty, String.Empty);
					}
				}
				break;
			}

			dic.Add(n, ic);
		}
		/// <summary>
		/// Each "g.clientstate" value is split on '¶'. A single field means one state for the whole
		/// server. More fields mean one entry per client, holding state and process ID. A first
		/// field of "-1" means there is no module. In admin mode, statistics rows follow.
		/// </summary>
		private void AddClientState(ref Dictionary<int, ItemContainer> dic, DpuRPCXmlReply reply)
		{
			string[] S = reply.GetParamValue(reply.MethodName, "g.clientstate").Split('¶');

			if (S.Length > 1)
			{
				if (S[0] == "-1")
				{
					AddItem(ref dic, reply, ItemContainer.MODE._2_STRING3, "TXT_TBL_MODULE", "TXT_TBL_NO_MODULE");
				}
				else
				{
					string[] sValues = reply.GetParamValues(reply.MethodName, "g.clientstate");
					foreach (string sValue in sValues)
					{
						string[] sV = sValue.Split('¶');
						int nPID = 0;
						try
						{
							// If the ID is missing or not a number, nPID stays 0.
							nPID = Convert.ToInt32(sV[1]);
						}
						catch (Exception) {}

						string sName = string.Empty;
						try
						{
							// The row label is "module:pid". Clients whose process or module name
							// cannot be read get no row.
							Process p = Process.GetProcessById(nPID);
							sName = String.Format("{0}:{1}", p.MainModule.ModuleName, nPID);
						}
						catch (Exception) {}
						
						if (sName != string.Empty)
						{
							ClientState state = new ClientState(sV[0]);
							switch (state.State)
							{
								case CLIENTSTATE.TERMINATED:
									AddItem(ref dic, reply, ItemContainer.MODE._2_STRING4, sName, "TXT_TBL_TERMINATED");
									break;
								case CLIENTSTATE.STARTED:
									AddItem(ref dic, reply, ItemContainer.MODE._2_STRING4, sName, "TXT_TBL_STARTED");
									break;
								case CLIENTSTATE.BUSY:
									AddItem(ref dic, reply, ItemContainer.MODE._2_STRING4, sName, "TXT_TBL_BUSY");
									break;
								case CLIENTSTATE.IDLE:
									AddItem(ref dic, reply, ItemContainer.MODE._2_STRING4, sName, "TXT_TBL_IDLE");
									break;
								case CLIENTSTATE.CONFIG:
									AddItem(ref dic, reply, ItemContainer.MODE._2_STRING4, sName, "TXT_TBL_CONFIG");
									break;
								default:
									// States not listed above show as terminated.
									AddItem(ref dic, reply, ItemContainer.MODE._2_STRING4, sName, "TXT_TBL_TERMINATED");
									break;
							}
						}
					}
				}
			}
			else
			{
				ClientState state = new ClientState(reply.GetParamValue(reply.MethodName, "g.clientstate"));
				switch (state.State)
				{
					case CLIENTSTATE.TERMINATED:
						AddItem(ref dic, reply, ItemContainer.MODE._2_STRING3, "TXT_TBL_CLIENTSTATE", "TXT_TBL_TERMINATED");
						break;
					case CLIENTSTATE.STARTED:
						AddItem(ref dic, reply, ItemContainer.MODE._2_STRING3, "TXT_TBL_CLIENTSTATE", "TXT_TBL_STARTED");
						break;
					case CLIENTSTATE.BUSY:
						AddItem(ref dic, reply, ItemContainer.MODE._2_STRING3, "TXT_TBL_CLIENTSTATE", "TXT_TBL_BUSY");
						break;
					case CLIENTSTATE.IDLE:
						AddItem(ref dic, reply, ItemContainer.MODE._2_STRING3, "TXT_TBL_CLIENTSTATE", "TXT_TBL_IDLE");
						break;
					case CLIENTSTATE.CONFIG:
						AddItem(ref dic, reply, ItemContainer.MODE._2_STRING3, "TXT_TBL_CLIENTSTATE", "TXT_TBL_CONFIG");
						break;
					default:
						AddItem(ref dic, reply, ItemContainer.MODE._2_STRING3, "TXT_TBL_CLIENTSTATE", "TXT_TBL_TERMINATED");
						break;
				}
			}
			// For each "g.remotestatistic" value there are nine rows across three columns. The
			// first row carries the statistic's name, later rows leave it blank, the second column
			// holds the label and the third the value.
			if (m_NodeDescriptor.AdminMode == true)
			{
				string[] sVsS = reply.GetParamValues(reply.MethodName, "g.remotestatistic");
				foreach (string sVs in sVsS)
				{
					StatisticsContainerItem sc = new StatisticsContainerItem(sVs);

					string s1;
					string s2;
					string s3;

					s1 = sc.Name;

					s2 = "success count";
					s3 = sc.SuccessCount.ToString();
					AddItem(ref dic, reply, ItemContainer.MODE._3_STRING5, s1, s2, s3);

					s1 = "";
					s2 = "success last duration";
					if (IsTimeSpanMinMax(sc.SuccessLstDuration) == true)
					{
						s3 = m_sEmpty;
					}
					else
					{
						s3 = String.Format("{0}", sc.SuccessLstDuration);
					}
					AddItem(ref dic, reply, ItemContainer.MODE._3_STRING5, s1, s2, s3);

					s1 = "";
					s2 = "success min duration";
					if (IsTimeSpanMinMax(sc.SuccessMinDuration) == true)
					{
						s3 = m_sEmpty;
					}
					else
					{
						s3 = String.Format("{0}", sc.SuccessMinDuration);
					}
					AddItem(ref dic, reply, ItemContainer.MODE._3_STRING5, s1, s2, s3);

					s1 = "";
					s2 = "success max duration";
					if (IsTimeSpanMinMax(sc.SuccessMaxDuration) == true)
					{
						s3 = m_sEmpty;
					}
					else
					{
						s3 = String.Format("{0}", sc.SuccessMaxDuration);
					}
					AddItem(ref dic, reply, ItemContainer.MODE._3_STRING5, s1, s2, s3);

					s1 = "";
					s2 = "success avr duration";
					if (IsTimeSpanMinMax(sc.SuccessAvrDuration) == true)
					{
						s3 = m_sEmpty;
					}
					else
					{
						s3 = String.Format("{0}", sc.SuccessAvrDuration);
					}
					AddItem(ref dic, reply, ItemContainer.MODE._3_STRING5, s1, s2, s3);

					s1 = "";
					s2 = "failure count";
					s3 = sc.FailureCount.ToString();
					AddItem(ref dic, reply, ItemContainer.MODE._3_STRING5, s1, s2, s3);

					s1 = "";
					s2 = "failuremin last duration";
					if (IsTimeSpanMinMax(sc.FailureLstDuration) == true)
					{
						s3 = m_sEmpty;
					}
					else
					{
						s3 = String.Format("{0}", sc.FailureLstDuration);
					}
					AddItem(ref dic, reply, ItemContainer.MODE._3_STRING5, s1, s2, s3);

					s1 = "";
					s2 = "failuremin min duration";
					if (IsTimeSpanMinMax(sc.FailureMinDuration) == true)
					{
						s3 = m_sEmpty;
					}
					else
					{
						s3 = String.Format("{0}", sc.FailureMinDuration);
					}
					AddItem(ref dic, reply, ItemContainer.MODE._3_STRING5, s1, s2, s3);

					s1 = "";
					s2 = "failuremin max duration";
					if (IsTimeSpanMinMax(sc.FailureMaxDuration) == true)
					{
						s3 = m_sEmpty;
					}
					else
					{
						s3 = String.Format("{0}", sc.FailureMaxDuration);
					}
					AddItem(ref dic, reply, ItemContainer.MODE._3_STRING5, s1, s2, s3);

					s1 = "";
					s2 = "failuremin avr duration";
					if (IsTimeSpanMinMax(sc.FailureAvrDuration) == true)
					{
						s3 = m_sEmpty;
					}
					else
					{
						s3 = String.Format("{0}", sc.FailureAvrDuration);
					}
					AddItem(ref dic, reply, ItemContainer.MODE._3_STRING5, s1, s2, s3);
				}
			}
		}
		/// <summary>
		/// Queries the server synchronously over the pipe and returns S indexed as [column, row].
		/// On a reply fault it returns false, puts the fault text in m_cs.Error and leaves S as a
		/// 0×0 array.
		/// </summary>
		private bool GetServerState(out string[,] S)
		{
			bool fSuccess = false;
			Dictionary<int, ItemContainer> dic = new Dictionary<int, ItemContainer>();
			S = new string[0, 0];
			try
			{
				DpuRPCXmlRequest request = new DpuRPCXmlRequest();
				// The request names the current user and asks for statistics with "1".
				request.AddParamValue("ServerStatus", "g.user", Environment.UserName);
				request.AddParamValue("ServerStatus", "g.statistics", "1");

				DpuRPCXmlReply reply = RentaRo.DpuPipe.DpuPipeConnection.Post(request);

				ErrorCode nFaultCode = ErrorCode.FREE;
				string sFaultString = String.Empty;
				if (reply.GetFault("ServerStatus", ref nFaultCode, ref sFaultString) == false)
				{
					fSuccess = true;

					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_MODULE", "g.module");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_MACHINE", "g.machine");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_MACHINE_IP", "g.ip");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_VERSION", "g.version");
					AddItem(ref dic, reply, ItemContainer.MODE._2_BOOL, "TXT_TBL_VERSIONCOMPATIBLE", "g.versioncompatible");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STRING1, "TXT_TBL_LICPROFILES", "g.licsubprofiles");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STRING1, "TXT_TBL_LICSPECIAL", "g.licsoftkeyinfo");
					AddItem(ref dic, reply, ItemContainer.MODE._2_BOOL, "TXT_TBL_LOGGING_ENABLED", "g.logging");

					// One row is added for each "g.currentprofile" value, each labelled "current
					// profile".
					int nProfileCount = reply.GetParamValueCount(request.GetMethodName(0), "g.currentprofile");
					for (int i = 0; i < nProfileCount; i++)
					{
						string sProfileValue = reply.GetParamValue(request.GetMethodName(0), "g.currentprofile", i);
						AddItem(ref dic, reply, ItemContainer.MODE._2_STRING2, "TXT_TBL_CURRENT_PROFILE", sProfileValue);
					}

					AddItem(ref dic, reply, ItemContainer.MODE._2_BOOL, "TXT_TBL_ADJUST_ON_START", "g.adjustonstart");
					AddItem(ref dic, reply, ItemContainer.MODE._2_BOOL, "TXT_TBL_CASE_SENSITIV", "g.casesensitivity");
					AddItem(ref dic, reply, ItemContainer.MODE._2_BOOL, "TXT_TBL_SECURE_REPOSITORY", "g.securerepository");
					AddItem(ref dic, reply, ItemContainer.MODE._2_BOOL, "TXT_TBL_SECURE_TRANSMISSION", "g.serversecuretransmission");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_TIMEOUT_FEEDBACK", "g.timeoutfeedbackclient");

					// Modes 0, 1 and 2 map to resource text. Any other value leaves sMode empty,
					// which shows as the placeholder.
					if (reply.GetParamValueCount(reply.MethodName, "g.storagemode") > 0)
					{
						int nMode = reply.GetParamValueInt32(request.GetMethodName(0), "g.storagemode");
						string sMode = "";
						switch (nMode)
						{
							case 0:
								sMode = GetResourceString("TXT_TBL_STORAGEMODE_ALLUSER");
								break;
							case 1:
								sMode = GetResourceString("TXT_TBL_STORAGEMODE_SINGLEUSER");
								break;
							case 2:
								sMode = GetResourceString("TXT_TBL_STORAGEMODE_DPUSERVER");
								break;
						}

						AddItem(ref dic, reply, ItemContainer.MODE._2_STRING2, "TXT_TBL_STORAGEMODE", sMode);
					}

					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_REMOTEHOST", "g.remotehost");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_PORT", "g.port");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_BASEPROTOCOL", "g.baseprotocol");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_REMOTEIP", "g.remoteip");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_PINGFAULTS", "g.pingfaults");
					AddItem(ref dic, reply, ItemContainer.MODE._2_STANDARD, "TXT_TBL_PINGSUCCESS", "g.pingsuccess");
					AddItem(ref dic, reply, ItemContainer.MODE._2_DATE, "TXT_TBL_LAST_PING_ATTEMPT", "g.lastpingattempt");
					AddItem(ref dic, reply, ItemContainer.MODE._2_DATE, "TXT_TBL_LAST_PING_SUCCESS", "g.lastpingsuccess");
					if (reply.GetParamValueCount(reply.MethodName, "g.servercurrentavail") > 0)
					{
						string s = "";
						// Exactly "0" means the server is unreachable. Any other value means
						// reachable.
						if (reply.GetParamValue(request.GetMethodName(0), "g.servercurrentavail") == "0")
						{
							s = GetResourceString("TXT_SERVER_REACHABLE_STATUS_FAILS");
						}
						else
						{
							s = GetResourceString("TXT_SERVER_REACHABLE_STATUS_OK");
						}

						AddItem(ref dic, reply, ItemContainer.MODE._2_STRING2, "TXT_TBL_SERVER_CURRENTLY_AVAIL", s);
					}

					AddClientState(ref dic, reply);

					if (m_NodeDescriptor.AdminMode == true)
					{
						// For example, 25 rows in admin mode give string[3, 25]. Without admin
						// mode the third column is dropped.
						S = new string[3, dic.Count];
					}
					else
					{
						S = new string[2, dic.Count];
					}

					for (int i = 0; i < dic.Count; i++)
					{
						ItemContainer ic = dic[i];

						S[0, i] = ic.String1;
						S[1, i] = ic.String2;
						if (m_NodeDescriptor.AdminMode == true)
						{
							S[2, i] = ic.String3;
						}
					}
				}
				else
				{
					m_cs.Error = sFaultString;
				}
			}
			catch (Exception)
			{
				// A failed pipe post counts as failure: the traffic light turns red and the table
				// is cleared.
				S = new string[2, 1];

				S[0, 0] = GetResourceString("TXT_SERVER");
				S[1, 0] = GetResourceString("TXT_SERVER_REACHABLE_STATUS_FAILS");

				fSuccess = false;
			}
			return fSuccess;
		}
		/// <summary>
		/// Enables SettingsDlg for this page.
		/// </summary>
		public override bool HasSettingsDlg()
		{
			return true;
		}
		/// <summary>
		/// Copy and Print forward to the table, using the inherited clipboard and printer settings.
		/// </summary>
		public override void	Copy()
		{
			table.PutToClipboard(ClipboardFormat, ClipboardFormatDelimiterChar, ClipboardFormatFillChar);
		}
		public override bool	CanCopy()
		{
			return table.CanCopy();
		}
		public override void	Print()
		{
			table.Print(pageHeader.Text, pageHeader.Image, PrinterSettings.Bitonal, PrinterSettings.TableHeader, PrinterSettings.Gridlines, PrinterSettings.MarginLeft, PrinterSettings.MarginRight, PrinterSettings.MarginTop, PrinterSettings.MarginBottom);
		}
		public override bool	CanPrint()
		{
			return table.CanPrint();
		}
		/// <summary>
		/// Offers the current period, or 0 if the timer is off, and saves the chosen value under
		/// the same registry name Init reads. The new value is applied to the timer at once. If
		/// saving fails, it still takes effect for this session.
		/// </summary>
		public override void SettingsDlg()
		{
			int nDuration = 0;
			if(timerRefresh.Enabled == true)
			{
				nDuration = timerRefresh.Interval / 1000;
			}

			HomeSettingsDlg hsd = new HomeSettingsDlg(nDuration);
			if (hsd.ShowDialog() == DialogResult.OK)
			{
				try
				{
					RegistryBase r = new RegistryBase(Registry.CurrentUser, "Software\\DalroLor\\modules\\DalveRen\\");
					r.Open(RegistryBase.OPEN_MODE.READWRITE);

					r.SPPI(this.Name + "_LocalHomeTimeOut", hsd.Duration);

					r.Close();
				}
				catch {}

				m_nDuration = hsd.Duration;
				if (m_nDuration == 0)
				{
					timerRefresh.Enabled = false;
				}
				else
				{
					timerRefresh.Interval = (m_nDuration * 1000);
					timerRefresh.Enabled = true;
				}
			}
		}
		/// <summary>
		/// Runs on the worker thread started by FillList. The start time it records is what
		/// DoUpdateLocalList checks for the timeout.
		/// </summary>
		private void ExecCommand()
		{
			m_cs.DateTimeThreadStart = DateTime.Now;

			try
			{
				Thread.CurrentThread.CurrentUICulture= new CultureInfo(m_cs.ThreadCulture, true);
			}
			catch {}

			try
			{
				string[,] S;
				// Flag reports whether the server answered without fault. An exception lands in
				// ErrorList instead.
				m_cs.ExecControlParam.Flag = GetServerState(out S);
				m_cs.ExecControlParam._2DimList1 = S;
			}
			catch (Exception exp)
			{
				m_cs.ExecControlParam.ErrorList.Add(exp.Message);
			}
			finally
			{
				// The event is set and the ready message posted even after an exception, so Ready
				// runs for every fetch.
				m_cs.Event.Set();
				PostReadyMessage(null);
			}
		}
		/// <summary>
		/// Completes a fetch on the page side and stops the tick count started in FillList.
		/// </summary>
		protected override void Ready()
		{
			DoUpdateLocalList();
			StopTickCount();
		}

		/// <summary>
		/// Handles a finished or timed-out fetch. If the event is not yet set and the timeout has
		/// not passed, it returns at once and m_cs.Busy stays true.
		/// </summary>
		private void DoUpdateLocalList()
		{
			bool fTimeOut = false;

			// Past the timeout the fetch counts as finished with an error, and the worker thread
			// is aborted.
			if ((DateTime.Now - m_cs.DateTimeThreadStart) > m_cs.TimeSpanThreadTimeOut)
			{
				m_cs.Error = GetResourceString("TXT_THREAD_TIMEOUT");
				fTimeOut = true;
			}

			if ((m_cs.Event.WaitOne(1, false) == true) || (fTimeOut == true))
			{
				if ((fTimeOut == true) && (m_cs.Thread != null))
				{
					m_cs.Thread.Abort();
				}

				// The second dimension is the row count, so copying is enabled only when at least
				// one row exists.
				if (m_cs.ExecControlParam._2DimList1.GetLength(1) > 0)
				{
					EnableApplicationsCopyButton(true, true);
				}
				else
				{
					EnableApplicationsCopyButton(false, false);
				}

				// There are three outcomes. A success fills the table and turns the light green. A
				// reply without success turns it red and empties the table. A set error shows the
				// error text, taken from the worker's error list if it has entries.
				if (m_cs.Error == String.Empty)
				{
					if (m_cs.ExecControlParam.Flag == true)
					{
						if (m_cs.ExecControlParam.ErrorList.Count == 0)
						{
							table.FillTable(m_cs.ExecControlParam._2DimList1, null, DpuBackColors, DpuForeColors, EnterpriseTable.PUMPMESSAGES.ON, EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.NO);
							table.SetHeader(0, 0);
						}

						c_trafficLight.Mode = TrafficLight.MODE.GREEN;
						btRestart.Enabled = true;
					}
					else
					{
						EnableApplicationsCopyButton(false, false);

						c_trafficLight.Mode = TrafficLight.MODE.RED;
						btRestart.Enabled = true;
						table.ClearTable();
					}
				}
				else
				{
					EnableApplicationsCopyButton(false, false);

					string sMessage = String.Empty;
					if (m_cs.ExecControlParam.ErrorList.Count > 0)
					{
						sMessage = m_cs.ExecControlParam.ErrorListString;
					}
					else
					{
						sMessage = m_cs.Error;
					}

					table.SetErrorText(sMessage, true);
				}

				FireAction(ActionEventArgs.ActionState.IDLE);

				// Clearing Busy here lets the next FillList start.
				m_cs.Busy = false;

				pageHeader.WaitCircleState = false;

				// The timer is re-armed when periodic refresh is on or a restart is still pending.
				if ((m_nDuration != 0) || m_fRestart)
				{
					timerRefresh.Start();
				}
			}
		}
		/// <summary>
		/// Disables the buttons first. A stopped service is simply started. A running one is
		/// stopped, with m_fRestart and the timer arranging for the start on a later tick. In any
		/// other state nothing happens and the buttons stay disabled until the next watch event.
		/// </summary>
		private void btRestart_Click(object sender, System.EventArgs e)
		{
			try
			{
				UpdateServiceState(DpuService.State.UNKNOWN);

				DpuService.State state = m_Service.GetState(false);
				switch (state)
				{
					case DpuService.State.STOPPED:
						PostToParent((int) WNDMSG.WM_CHANGEPAGE, IntPtr.Zero, IntPtr.Zero);
						m_Service.Start();
						break;
					case DpuService.State.RUNNING:
						m_fRestart = true;
						timerRefresh.Start();
						m_Service.Stop();
						break;
				}
			}
			catch (Exception) {}
		}

		/// <summary>
		/// The parent gets WM_CHANGEPAGE with wParam 0 before the service starts.
		/// </summary>
		private void btStart_Click(object sender, System.EventArgs e)
		{
			try
			{
				PostToParent((int) WNDMSG.WM_CHANGEPAGE, IntPtr.Zero, IntPtr.Zero);

				UpdateServiceState(DpuService.State.UNKNOWN);

				m_Service.Start();
			}
			catch (Exception) {}
		}

		private void btStop_Click(object sender, System.EventArgs e)
		{
			try
			{
				UpdateServiceState(DpuService.State.UNKNOWN);

				m_Service.Stop();
			}
			catch (Exception) {}
		}

		/// <summary>
		/// Brackets the blocking control panel run with parent messages: wParam 0 before and 1
		/// after, for both WM_GETUNLOADFLAG and WM_CHANGEPAGE. m_fControlPanelRunning is true only
		/// for the duration of the run.
		/// </summary>
		private void btStartCtrlPanel_Click(object sender, System.EventArgs e)
		{
			PostToParent((int) WNDMSG.WM_GETUNLOADFLAG, IntPtr.Zero, IntPtr.Zero);

			PostToParent((int) WNDMSG.WM_CHANGEPAGE, IntPtr.Zero, IntPtr.Zero);
			m_fControlPanelRunning = true;

			CrtlPanelFactory cn = new CrtlPanelFactory();
			cn.ExecuteSynchron(CrtlPanelFactory.PAGE_ID.UNKNOWN);

			m_fControlPanelRunning = false;
			PostToParent((int) WNDMSG.WM_CHANGEPAGE, (IntPtr) 1, IntPtr.Zero);

			PostToParent((int) WNDMSG.WM_GETUNLOADFLAG, (IntPtr) 1, IntPtr.Zero);
		}

		#region Component Designer generated code
		/// <summary>
		/// Disposes the designer container, which owns the timer, and then the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the header, traffic light, table and buttons. The timer is enabled here with a
		/// 10 ms interval and its Tick wired to timerRefresh_Tick.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pageHeader = new RentaRo.GUI.EnterpriseManager.PageHeader();
			this.c_trafficLight = new RentaRo.GUI.TrafficLight();
			this.timerRefresh = new System.Windows.Forms.Timer(this.components);
			this.table = new RentaRo.GUI.EnterpriseManager.EnterpriseTable();
			this.btRestart = new System.Windows.Forms.Button();
			this.btStart = new System.Windows.Forms.Button();
			this.btStop = new System.Windows.Forms.Button();
			this.btStartCtrlPanel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pageHeader
			// 
			this.pageHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.pageHeader.BackColor = System.Drawing.SystemColors.Control;
			this.pageHeader.EnableProgress = false;
			this.pageHeader.Image = null;
			this.pageHeader.Location = new System.Drawing.Point(10, 3);
			this.pageHeader.Name = "pageHeader";
			this.pageHeader.ProgressMax = 100;
			this.pageHeader.ProgressMin = 0;
			this.pageHeader.ProgressValue = 100;
			this.pageHeader.Size = new System.Drawing.Size(780, 45);
			this.pageHeader.TabIndex = 0;
			this.pageHeader.Text = "TXT_LOCAL_STATUS";
			this.pageHeader.WaitCircleState = false;
			// 
			// c_trafficLight
			// 
			this.c_trafficLight.Location = new System.Drawing.Point(10, 56);
			this.c_trafficLight.Mode = RentaRo.GUI.TrafficLight.MODE.YELLOW_RED;
			this.c_trafficLight.Name = "c_trafficLight";
			this.c_trafficLight.Size = new System.Drawing.Size(159, 152);
			this.c_trafficLight.TabIndex = 1;
			this.c_trafficLight.UserMode = RentaRo.GUI.TrafficLight.USERMODE.TRAN;
			// 
			// timerRefresh
			// 
			this.timerRefresh.Enabled = true;
			this.timerRefresh.Interval = 10;
			this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
			// 
			// table
			// 
			this.table.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.table.Checked = false;
			this.table.Location = new System.Drawing.Point(167, 56);
			this.table.MinimumSize = new System.Drawing.Size(100, 80);
			this.table.MultiSelect = false;
			this.table.Name = "table";
			this.table.Size = new System.Drawing.Size(630, 533);
			this.table.SpaceBetweenButtons = 3;
			this.table.SpaceBetweenHeader = 10;
			this.table.TabIndex = 2;
			this.table.TabStop = false;
			this.table.XPadding = 3;
			this.table.YPadding = 3;
			// 
			// btRestart
			// 
			this.btRestart.Location = new System.Drawing.Point(10, 223);
			this.btRestart.Name = "btRestart";
			this.btRestart.Size = new System.Drawing.Size(146, 23);
			this.btRestart.TabIndex = 3;
			this.btRestart.Text = "TXT_SERVICE_RESTART";
			this.btRestart.UseVisualStyleBackColor = true;
			this.btRestart.Click += new System.EventHandler(this.btRestart_Click);
			// 
			// btStart
			// 
			this.btStart.Location = new System.Drawing.Point(10, 252);
			this.btStart.Name = "btStart";
			this.btStart.Size = new System.Drawing.Size(146, 23);
			this.btStart.TabIndex = 4;
			this.btStart.Text = "TXT_SERVICE_START";
			this.btStart.UseVisualStyleBackColor = true;
			this.btStart.Click += new System.EventHandler(this.btStart_Click);
			// 
			// btStop
			// 
			this.btStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btStop.Location = new System.Drawing.Point(10, 281);
			this.btStop.Name = "btStop";
			this.btStop.Size = new System.Drawing.Size(146, 23);
			this.btStop.TabIndex = 5;
			this.btStop.Text = "TXT_SERVICE_STOP";
			this.btStop.UseVisualStyleBackColor = true;
			this.btStop.Click += new System.EventHandler(this.btStop_Click);
			// 
			// btStartCtrlPanel
			// 
			this.btStartCtrlPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btStartCtrlPanel.Location = new System.Drawing.Point(10, 323);
			this.btStartCtrlPanel.Name = "btStartCtrlPanel";
			this.btStartCtrlPanel.Size = new System.Drawing.Size(146, 23);
			this.btStartCtrlPanel.TabIndex = 6;
			this.btStartCtrlPanel.Text = "TXT_START_CONTROL_PANEL";
			this.btStartCtrlPanel.UseVisualStyleBackColor = true;
			this.btStartCtrlPanel.Click += new System.EventHandler(this.btStartCtrlPanel_Click);
			// 
			// Local
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btStartCtrlPanel);
			this.Controls.Add(this.btStop);
			this.Controls.Add(this.btStart);
			this.Controls.Add(this.btRestart);
			this.Controls.Add(this.table);
			this.Controls.Add(this.c_trafficLight);
			this.Controls.Add(this.pageHeader);
			this.Name = "Local";
			this.Size = new System.Drawing.Size(801, 600);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
