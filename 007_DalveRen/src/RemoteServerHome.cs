/*
 * Shows the live status of one server node in a table with a traffic light, and, for the local
 * machine in admin mode, lets the user start, stop or restart the local service and open a control
 * panel. Init sets the poll timer to 10 ms so the first poll runs at once. Each poll tick starts a
 * worker thread (ExecGetState) that fetches the status strings into m_ServerData and m_fConnected,
 * then signals m_EventGetState. The refresh timer checks that event without blocking the UI,
 * renders the result, and re-arms polling every m_nDuration seconds. Service watch events and the
 * restart button drive the button states and m_fRestart.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Threading;

using RentaRo.LocalStorage;
using RentaRo.GUI;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.GUI.RibbonControls;
using RentaRo.HelpClasses;
using RentaRo.Service;
using RentaRo.RegistryClasses;
using RentaRo.Exceptions;
using DpuProxyLayerWCF.Proxies;

namespace DalveRen
{
	public class RemoteServerHome : DpuNodeControl
	{
		/// <summary>
		/// Posted to the parent to restart the page. The first argument is 1 after a service state
		/// change and 0 before the control panel opens.
		/// </summary>
		const int MESSAGE_RESTART_ENTERPRISE_MANAGER	= 1027;
		const int MESSAGE_REFRESH_TIMER					= 1028;	// lParam 0: stop, 1: start

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Reset in timerPoll_Tick before each worker starts and set in ExecGetState's finally
		/// block. timerRefresh_Tick uses it to tell when the worker has finished.
		/// </summary>
		AutoResetEvent			m_EventGetState		= new AutoResetEvent(false);
		Thread					m_ThreadGetState;
		/// <summary>
		/// Raw status strings from the last successful ServerStatus call. They are written on the
		/// worker thread and parsed on the UI thread only after m_EventGetState is set.
		/// </summary>
		string					[] m_ServerData		= new string[0];
		bool					m_fConnected;
		/// <summary>
		/// Created on the first poll, or in ShowRegisterDlg, and reused by later calls. Close
		/// closes it and sets it to null so the next poll builds a new one.
		/// </summary>
		DpuProxyLayerWCF.Proxies.DpuServiceClient m_sc;
		/// <summary>
		/// Poll interval in seconds, loaded from and saved to the registry. A value of 0 stops the
		/// timers in SettingsDlg and keeps timerRefresh_Tick from re-arming polling.
		/// </summary>
		int						m_nDuration			= 5;	// Seconds
        /// <summary>
        /// The local service behind the Start, Stop and Restart buttons and the state watch.
        /// </summary>
        DpuService              m_Service           = new DpuService("DpuServer");
        /// <summary>
        /// Set by the restart button after it stops a running service. The next poll tick starts
        /// the service again once it reports PAUSED or STOPPED.
        /// </summary>
        bool                    m_fRestart;
        /// <summary>
        /// True only while btStartCtrlPanel_Click is blocked in the control panel. It keeps
        /// DpuServiceHandlerEvent from asking the parent to restart during that time.
        /// </summary>
        bool                    m_fControlPanelRunning;
        
        /// <summary>
        /// Row 0 holds labels and row 1 holds values, with one column per status element. The table
        /// is rebuilt on every successful refresh.
        /// </summary>
        string					[,] m_Content		= new string[0,0];

		private System.Windows.Forms.Timer timerPoll;
		private RentaRo.GUI.EnterpriseManager.PageHeader pageHeader;
		private System.Windows.Forms.Timer timerRefresh;
		private RentaRo.GUI.TrafficLight c_trafficLight;
		private RentaRo.GUI.EnterpriseManager.EnterpriseTable table;
        private Button btStop;
        private Button btStart;
        private Button btRestart;
        private Button btRegister;
        private Button btStartCtrlPanel;

		/// <summary>
		/// Both constructors only forward the node source (descriptor or tree node) to the base and
		/// build the controls.
		/// </summary>
		public RemoteServerHome(FormMain formMain, NodeDescriptor nd, 
												ProgramStyle style, 
												ClientState state,
												string sModule) : 
			base(formMain, nd, style, state, sModule)
		{
			InitializeComponent();
		}

		public RemoteServerHome(FormMain formMain, TreeNode tn, 
												ProgramStyle style, 
												ClientState state,
												string sModule) : 
			base(formMain, tn, style, state, sModule)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Aborts the last poll worker, if one was ever started.
		/// </summary>
		~RemoteServerHome()
		{
			if (m_ThreadGetState != null)
				m_ThreadGetState.Abort();
        }

        /// <summary>
        /// Init must run before polling: it registers the text keys, sets button visibility, loads
        /// the interval, starts the first poll, prepares the table and header, and then starts the
        /// service watch.
        /// </summary>
        public override void Init(bool fUseLocalTime, 
															RentaRo.Common.Enums.STORAGEMODE StorageMode)
		{
			// The keys collected in m_Text are handed to ServerStatusContainer when the server
			// data is parsed.
			AddText(ref m_Text, "TXT_TBL_YES");
			AddText(ref m_Text, "TXT_TBL_NO");
            AddText(ref m_Text, "TXT_TBL_MODULE");
            AddText(ref m_Text, "TXT_TBL_VERSION");
			AddText(ref m_Text, "TXT_TBL_MACHINE_IP");
			AddText(ref m_Text, "TXT_TBL_SECURE_TRANSMISSION");
			AddText(ref m_Text, "TXT_TBL_SECURE_REPOSITORY");
			AddText(ref m_Text, "TXT_TBL_TIMEOUT_SERVER");
			AddText(ref m_Text, "TXT_TBL_TIMEOUT_SLOTS");
			            
			AddText(ref m_Text, "TXT_TBL_LOGGING_ENABLED");
			AddText(ref m_Text, "TXT_TBL_STARTED_AT");
			AddText(ref m_Text, "TXT_TBL_PORT");
			AddText(ref m_Text, "TXT_TBL_DATASOURCE");
			AddText(ref m_Text, "TXT_TBL_DATABASE");
			AddText(ref m_Text, "TXT_TBL_DBUSERID");
			AddText(ref m_Text, "TXT_TBL_DBSTATUS");
            AddText(ref m_Text, "TXT_TBL_DBSTATUS_OK");
			AddText(ref m_Text, "TXT_TBL_DBSECURITYMODE");
			AddText(ref m_Text, "TXT_TBL_SECURITYMODE_USER_PASSWORD");
            AddText(ref m_Text, "TXT_TBL_USERID");
			AddText(ref m_Text, "TXT_TBL_LICENSE");
			
			AddText(ref m_Text, "TXT_TBL_LICENSE_FREE");
			AddText(ref m_Text, "TXT_TBL_LICENSE_ACTIVATE");
			AddText(ref m_Text, "TXT_TBL_LICENSE_BLOCKED");
			AddText(ref m_Text, "TXT_TBL_MAMAGED_LICENSES");
			AddText(ref m_Text, "TXT_TBL_LICENSE");
			AddText(ref m_Text, "TXT_TBL_LICENSE_BLOCKED_NO_SOFTWARE");
			AddText(ref m_Text, "TXT_TBL_DONGLEVERSION");
			AddText(ref m_Text, "TXT_TBL_DONGLENUMBER");
			AddText(ref m_Text, "TXT_TBL_LICENSE_BLOCKED_NO_DONGLE");
			AddText(ref m_Text, "TXT_TBL_LICENSE_BLOCKED_DONGLE_CHANGED");
			AddText(ref m_Text, "TXT_TBL_LICENSE_BLOCKED_WRONG_VERSION");
			AddText(ref m_Text, "TXT_TBL_LICENSE_BLOCKED_DONGLE_NO_KEY");
			AddText(ref m_Text, "TXT_TBL_HARDLOCK_AT_START");
			AddText(ref m_Text, "TXT_TBL_DONGLETYPE_SOFT");
			AddText(ref m_Text, "TXT_TBL_DONGLETYPE_HARD");
            AddText(ref m_Text, "TXT_TBL_DONGLETYPE");

			// Hidden until a refresh finds a red license value longer than 20 characters.
			btRegister.Visible = false;
            
            // Determine status of the server

            String sIP = m_NodeDescriptor.Host.ToLower();

            try
            {
                sIP = PoolFunctions.CalcIP(m_NodeDescriptor.Host, false);
            }
            catch (Exception)
            {
                // nix
            }
            
            // Same fallback for the local machine name. For example, if both lookups fail, "SRV1"
            // as machine name and "srv1" as host still match.
            String sLocalIP = System.Environment.MachineName.ToLower();

            try
            {
                sLocalIP = PoolFunctions.CalcIP(System.Environment.MachineName, false);
            }
            catch (Exception)
            {
                // nix
            }
            
            // The service buttons appear only in admin mode, with the service installed, on the
            // same machine, and for an administrator. They start disabled until UpdateServiceState
            // or a refresh tick enables them.
            if (m_NodeDescriptor.AdminMode && m_Service.Exists() &&
                sIP == sLocalIP && FormMain.IsAnAdministrator())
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
                RegistryBase reg = new RegistryBase(	Microsoft.Win32.Registry.CurrentUser, 
                    @"Software\DalroLor\modules\DalveRen\");
                reg.Open(RegistryBase.OPEN_MODE.READ_ONLY);
                // Reads the per-page interval with a default of 5. Any registry failure also
                // leaves 5.
                m_nDuration = reg.GPPI(Name+"_RemoteHomeTimeOut",5);
                reg.Close();
            }
            catch
            {
            }

            // To avoid 'SERVER OFFLINE !!' on initial state.
            timerPoll.Interval = 10;
            // The refresh timer is stopped first so no refresh tick runs before the first poll has
            // reset the event.
            ControlRefreshTimer(false);
            ControlPollTimer(true);
            
            TupelArrayList taColumns	= new TupelArrayList();
            // Two columns: name 200 wide and status 130 wide.
            taColumns.Add(GetResourceString("TXT_TBL_NAME"), 200);
            taColumns.Add(GetResourceString("TXT_TBL_STATUS"), 130);
            
            table.Initialize(	"DalveRen", 
                taColumns, 
                GetResourceString("TXT_TABLE_IS_FILLING"),
                new string[0],
                -1, 
                null,
                DpuGridColor,
                DpuBackColor,
                null,
                null,
                null,
                EnterpriseTable.MARKCOLUMN.USE_FIRST_COLUMN,
                EnterpriseTable.MARKSTYLE.ROW,
                EnterpriseTable.CHECKBOXVISIBLE.VISIBLE,
                "",
                EnterpriseTable.HEADERCLICKABLE.NOT_ON_SORT_COLUMN,
                EnterpriseTable.SELECTABLE.SELECTABLE,
                EnterpriseTable.SELECTIONMODE.COMPLETE_ROW,
                null);
            
            String sName = m_NodeDescriptor.Host;
            
            // The port is shown only when it is not 9091. For example, "srv1" with port "8080"
            // becomes "srv1:8080", while port "9091" stays "srv1".
            if (m_NodeDescriptor.Port != "9091")
            {
                sName = sName + ":" + m_NodeDescriptor.Port;
            }
            
            SetHeader(	pageHeader, 
                sName,
                GetImage48("Server_48.bmp"), 
                Color.Black);

            StartWatch();
        }

        /// <summary>
        /// Subscribes to service state changes only when the node's host resolves to the same IP as
        /// this machine's DNS host name. Any resolution failure means no watch is set up.
        /// </summary>
        private void StartWatch()
        {
            try
            {
                String sLocalIP = PoolFunctions.CalcIP(Dns.GetHostName(), false);
                String sRepositoryIP = PoolFunctions.CalcIP(m_NodeDescriptor.Host, false);

                if (sLocalIP == sRepositoryIP)
                {
                    m_Service.StartWatch(100, new DpuServiceHandlerEvent(DpuServiceHandlerEvent));
                }
            }
            catch
            {
                // ignore exceptions here
            }
        }

        /// <summary>
        /// A request to enable is honored only while IsClosing is false, so a late call after
        /// DeInit or Close cannot restart polling.
        /// </summary>
        private void ControlPollTimer(bool fEnable)
        {
            if (fEnable)
            {
                if (!IsClosing)
                {
                    timerPoll.Enabled = true;
                    timerPoll.Start();
                }
                else
                {
                    timerPoll.Enabled = false;
                    timerPoll.Stop();
                }
            }
            else
            {
                timerPoll.Enabled = false;
                timerPoll.Stop();
            }
        }

        /// <summary>
        /// Same gating as ControlPollTimer, applied to the refresh timer.
        /// </summary>
        private void ControlRefreshTimer(bool fEnable)
        {
            if (fEnable)
            {
                if (!IsClosing)
                {
                    timerRefresh.Enabled = true;
                    timerRefresh.Start();
                }
                else
                {
                    timerRefresh.Enabled = false;
                    timerRefresh.Stop();
                }
            }
            else
            {
                timerRefresh.Enabled = false;
                timerRefresh.Stop();
            }
        }
        
        /// <summary>
        /// The watch is stopped first so no service event touches the buttons after teardown.
        /// IsClosing is set before the timers stop so later enable calls are ignored.
        /// </summary>
        public override void DeInit()
		{
            m_Service.StopWatch();

            IsClosing = true;
            ControlPollTimer(false);
            ControlRefreshTimer(false);
            table.DeInit();
        }
        
        /// <summary>
        /// Besides stopping the timers, Close aborts the last worker and drops the client so a
        /// later poll reconnects.
        /// </summary>
        public override void Close()
		{
			IsClosing = true;
			ControlPollTimer(false);
			ControlRefreshTimer(false);

			if (m_ThreadGetState != null)
            {
				m_ThreadGetState.Abort();
            }
            
            if (m_sc != null)
            {
				m_sc.Close();
                m_sc = null;
            }
		}

        
		/// <summary>
		/// Clears IsClosing so that ControlPollTimer(true) works again after DeInit or Close. The
		/// 10 ms interval makes the next poll run almost at once.
		/// </summary>
		public override void Refresh(bool fFillList, bool fUpdateButtons)
		{
            StartWatch();
            
            IsClosing = false;
			// Refresh nach Aktion
			timerPoll.Interval = 10;
			ControlRefreshTimer(false);
			ControlPollTimer(true);
		}
        
        /// <summary>
        /// Maps a service state to the button states and light colour. NOT_INSTALLED only disables
        /// the buttons and leaves the light as it is. Any other state changes nothing.
        /// </summary>
        private void UpdateServiceState(DpuService.State state)
        {
            switch (state)
            {
                case DpuService.State.NOT_INSTALLED:
                    {
                        btRestart.Enabled = false;
                        btStart.Enabled = false;
                        btStop.Enabled = false;
                        break;
                    }
                    
                case DpuService.State.PAUSED:
                    {
                        btRestart.Enabled = true;
                        btStart.Enabled = true;
                        btStop.Enabled = false;
                        c_trafficLight.Mode = TrafficLight.MODE.RED;
                        break;
                    }

                case DpuService.State.RUNNING:
                    {
                        btRestart.Enabled = true;
                        btStart.Enabled = false;
                        btStop.Enabled = true;
                        c_trafficLight.Mode = TrafficLight.MODE.GREEN;
                        break;
                    }
                    
                case DpuService.State.START_PENDING:
                    {
                        btRestart.Enabled = false;
                        btStart.Enabled = false;
	                    btStop.Enabled = false;
                        c_trafficLight.Mode = TrafficLight.MODE.YELLOW;
                        break;
                    }
                    
                case DpuService.State.STOP_PENDING:
                    {
                        btRestart.Enabled = false;
                        btStart.Enabled = false;
	                    btStop.Enabled = false;
                        c_trafficLight.Mode = TrafficLight.MODE.STOP_PESDING;
                        break;
                    }
                    
                case DpuService.State.STOPPED:
                    {
                        btRestart.Enabled = true;
                        btStart.Enabled = true;
	                    btStop.Enabled = false;
                        c_trafficLight.Mode = TrafficLight.MODE.RED;
                        
                        break;
                    }
            }
        }

        /// <summary>
        /// Callback registered by StartWatch. After the optional restart request, it applies the
        /// reported state to the buttons.
        /// </summary>
        private void DpuServiceHandlerEvent(DpuServiceEventArgs e)
        {
            // PAUSED or STOPPED while the control panel is not running asks the parent to restart with wParam
            // 1.
            if ((e.StateCurrent == DpuService.State.PAUSED || e.StateCurrent == DpuService.State.STOPPED) &&
                !m_fControlPanelRunning)
            {
                PostToParent(MESSAGE_RESTART_ENTERPRISE_MANAGER, 
                    (IntPtr)1, (IntPtr)0);
            }

            UpdateServiceState(e.StateCurrent);
        }
        
		/// <summary>
		/// The poll timer turns itself off so only one worker runs per cycle. The refresh timer, at
		/// 5000 ms from the designer, then checks for the result. DoEvents lets the wait circle
		/// paint before the tick continues.
		/// </summary>
		private void timerPoll_Tick(object sender, System.EventArgs e)
		{
			ControlPollTimer(false);
			// Must be reset before the thread starts, or the refresh tick could see the previous
			// cycle's signal and show stale data.
			m_EventGetState.Reset();
			StartTickCount();
			// A new thread is made on every tick. The field keeps only the latest one, for Abort.
			m_ThreadGetState = new Thread(new ThreadStart(ExecGetState));
			m_ThreadGetState.Start();
			ControlRefreshTimer(true);
			pageHeader.WaitCircleState = true;
			Application.DoEvents();
            
            // Complete a service restart requested by the restart button
            if (m_fRestart)
            {
                // Second half of a restart: the stop was issued in btRestart_Click, and the start
                // waits until the service reports PAUSED or STOPPED.
                if (m_Service.GetState(false) == DpuService.State.PAUSED || m_Service.GetState(false) == DpuService.State.STOPPED)
                {
                    m_fRestart = false;
                    m_Service.Start();
                }
            }
		}

		/// <summary>
		/// Runs on the worker thread. Any exception counts as not connected, and the finally block
		/// always signals the event so the refresh tick proceeds even after a failure.
		/// </summary>
		private void ExecGetState()
		{
            try
            {
			if (m_sc == null)
				m_sc = CreateServiceClient(false, 2000);

                m_ServerData = m_sc.ServerStatus(System.Environment.MachineName, System.Environment.UserName);              
                m_fConnected = true;
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException)
            {
                m_fConnected = false;
            }
            catch (DpuException)
            {
                m_fConnected = false;
            }
            catch (Exception)
            {
                m_fConnected = false;
                //Server not reachable.
            }
            finally
            {
                m_EventGetState.Set();
            }
		}

		/// <summary>
		/// WaitOne with 1 ms checks without blocking the UI. If the worker is not done, only the
		/// refresh timer is re-armed and the check repeats. Once done, the data or an empty table
		/// is shown and polling is re-armed.
		/// </summary>
		private void timerRefresh_Tick(object sender, System.EventArgs e)
		{
			ControlRefreshTimer(false);
			ControlPollTimer(false);

			if (m_EventGetState.WaitOne(1, false))
			{
				pageHeader.WaitCircleState = false;
				Application.DoEvents();

				if (m_fConnected)
				{
					ServerStatusContainer	sscTable = new ServerStatusContainer(m_Text);
					sscTable.Parse(m_ServerData, DpuForeColor, DpuBackColor, UseLocalTime);

					if (sscTable.HasData)
					{
						// One column per element. For example, 3 parsed elements give a 2 by 3
						// array and 3 row colours.
						m_Content = new string[2, sscTable.Count];
						System.Drawing.Color[] aColors = new System.Drawing.Color[sscTable.Count];
						int nElement = 0;

						foreach(ServerStatusElement sse in sscTable.Collection.Values)
						{
							aColors[nElement] = sse.Color;
							m_Content[0, nElement] = sse.Label;
							m_Content[1, nElement] = sse.Value;
							
							// The license row is matched by label. The register button is shown
							// when its value is longer than 20 characters and coloured red. The
							// code here only ever makes the button visible; Init hides it.
							if (	sscTable.Collection.Contains("TXT_TBL_LICENSE") && sscTable.Collection["TXT_TBL_LICENSE"].Label == sse.Label && 
									sse.Value.Length > 20 &&
									sse.Color == Color.Red)
							{
								btRegister.Visible = true;
							}
							
							nElement += 1;
						}

						table.FillTable(m_Content, 
								null,
								DpuBackColors, 
								aColors, 
								EnterpriseTable.PUMPMESSAGES.PUMP, 
								EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.NOT_INTERPRET);

						StopTickCount();

						EnableApplicationsCopyButton(true, true);
					}
					else
					{
						EnableApplicationsCopyButton(false, false);
					}

					// A reachable server is treated as running: the light turns green, and Stop
					// and Restart are enabled while Start is disabled, whatever the local service
					// reports.
					c_trafficLight.Mode = TrafficLight.MODE.GREEN;
					m_NodeDescriptor.ServerStatus = SERVER_STATUS.RUNNING;

					// For example, m_nDuration 5 gives the next poll a 5000 ms interval.
					if (m_nDuration > 0)
						timerPoll.Interval = m_nDuration * 1000;

					btRestart.Enabled = true;
					btStop.Enabled = true;
					btStart.Enabled = false;
				}
				else
				{
					// The temporary message is cleared before the rows, so the unreachable state
					// shows an empty table.
					table.SetTempEmptyMessage("");
					
					table.ClearTable();

					c_trafficLight.Mode = TrafficLight.MODE.RED;
					m_NodeDescriptor.ServerStatus = SERVER_STATUS.STOPPED;

					if (m_nDuration > 0)
						timerPoll.Interval = m_nDuration * 1000;

					btRestart.Enabled = true;
					btStop.Enabled = false;
					btStart.Enabled = true;
				}
				// With m_nDuration 0, polling stays off after this result until SettingsDlg or
				// Refresh enables it.
				if (m_nDuration > 0)
					ControlPollTimer(true);
			}
			else
				ControlRefreshTimer(true);
			}

		public override bool HasSettingsDlg()
		{
			return true;
		}
		
		public override bool CanCopy()
		{
			return table.CanCopy();
		}
		
		public override void Copy()
		{
			table.PutToClipboard(ClipboardFormat, ClipboardFormatDelimiterChar, ClipboardFormatFillChar);
		}
		
		public override bool CanPrint()
		{
			return table.CanPrint();
		}
		
		public override void Print()
		{
			table.Print(	pageHeader.Text, 
                pageHeader.Image, 
                PrinterSettings.Bitonal,
                PrinterSettings.TableHeader,
                PrinterSettings.Gridlines,
                PrinterSettings.MarginLeft, 
                PrinterSettings.MarginRight, 
                PrinterSettings.MarginTop, 
                PrinterSettings.MarginBottom);
		}

		/// <summary>
		/// The new duration is written under the same registry value Init reads. If the write
		/// fails, the value still applies for this session.
		/// </summary>
		public override void SettingsDlg()
		{
			HomeSettingsDlg dlg = new HomeSettingsDlg(m_nDuration);
			
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				try
				{
					RegistryBase reg = new RegistryBase(	Microsoft.Win32.Registry.CurrentUser, 
									@"Software\DalroLor\modules\DalveRen\");
					reg.Open(RegistryBase.OPEN_MODE.READ_WRITE);
					reg.SPPI(Name+"_RemoteHomeTimeOut", dlg.Duration);
					reg.Close();
				}
				catch
				{
				}

				m_nDuration = dlg.Duration;

				// 0 stops both timers. Otherwise, for example, 10 sets a 10000 ms interval and
				// polling resumes.
				if (m_nDuration == 0)
				{
					ControlPollTimer(false);
					ControlRefreshTimer(false);
				}
				else
				{
					timerPoll.Interval = m_nDuration * 1000;
					ControlPollTimer(true);
				}
			}
		}

        /// <summary>
        /// Any exception from querying or controlling the service is swallowed, leaving the buttons
        /// as they are.
        /// </summary>
        private void btRestart_Click(object sender, EventArgs e)
        {
            try
            {
                DpuService.State state = m_Service.GetState(false);

                // PAUSED or STOPPED is started directly. RUNNING is stopped, and the poll tick finishes the
                // restart. Other states do nothing.
                if (state == DpuService.State.PAUSED || state == DpuService.State.STOPPED)
                {
                    m_Service.Start();
                }
                else
                {
                    if (state == DpuService.State.RUNNING)
                    {
                        m_fRestart = true;
                        m_Service.Stop();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asks the server for its system ID and user, creating a client from the node's
        /// technology, host and port if none exists. A non-numeric port or failed call is caught
        /// and stored in m_cs.Error. The finally block sets m_cs.Event and returns m_State to IDLE
        /// in every case.
        /// </summary>
        private void ShowRegisterDlg()
        {
            String sSystemID = "";
            String sUser = "";

            try
            {
                String	[] aValues = new String[0];
                String sHost = m_NodeDescriptor.Host;
                int nPort = Convert.ToInt32(m_NodeDescriptor.Port);

			    if (m_sc == null)
                {
                    m_sc = new DpuProxyLayerWCF.Proxies.DpuServiceClient(m_NodeDescriptor.WS_Technology, sHost, nPort, "DEM");
                }

                m_sc.GetEmuInformation(System.Environment.MachineName, System.Environment.UserName, out aValues);
                
			    // With fewer than two values, both strings stay empty and the error box is shown
			    // instead of the dialog.
			    if (aValues.Length >= 2)
			    {
                    sSystemID = aValues[0];
				    sUser = aValues[1];
			    }
			}
            catch (DpuException e)
            {
                m_cs.Error = GetResourceErrorString(e.ErrorCode, e.MessageStack);
            }
            catch (Exception er)
            {
                m_cs.Error = er.Message;
            }
			finally
			{
                m_cs.Event.Set();
				m_State = ActionEventArgs.ActionState.IDLE;
			}
			
		    String sProductID = PoolFunctions.GetWindowsProductID();
		    String sMacAddress = PoolFunctions.GetMacAddress();

		    if (sSystemID != "" && sUser != "")
		    {
                DpuRegister.FormDpuRegister dlg = new DpuRegister.FormDpuRegister(	"", 
			        sProductID,
			        sMacAddress,
			        sUser,
			        sSystemID,
			        System.Environment.UserName,
			        System.Environment.MachineName,
			        1);	// DpuRegister is running as closeDlg, not as new process.

			    dlg.ShowDialog();
		    }
		    else
		    {
			    MessageBox.Show(GetResourceString("TXT_REMOTE_REGISTER_ERROR2"), "Register");
		    }
        }

        private void btRegister_Click(object sender, EventArgs e)
        {
            ShowRegisterDlg();
        }

        /// <summary>
        /// Start failures are swallowed. The button state follows later service events or refresh
        /// ticks.
        /// </summary>
        private void btStart_Click(object sender, EventArgs e)
        {
            try
            {
                m_Service.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stop failures are swallowed in the same way.
        /// </summary>
        private void btStop_Click(object sender, EventArgs e)
        {
            try
            {
                m_Service.Stop();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The refresh timer is halted and a restart is posted before the blocking control panel
        /// opens. The flag covers only the blocking call. Afterwards, a restart with first argument
        /// 1 and a timer resume with first argument 1 are posted.
        /// </summary>
        private void btStartCtrlPanel_Click(object sender, EventArgs e)
        {
            PostToParent(MESSAGE_REFRESH_TIMER, IntPtr.Zero, IntPtr.Zero);
            // Restart to refresh server state
            PostToParent(MESSAGE_RESTART_ENTERPRISE_MANAGER, IntPtr.Zero, (IntPtr)0);

            m_fControlPanelRunning = true;
            new CrtlPanelFactory().ExecuteSynchron(CrtlPanelFactory.PAGE_ID.EMPTY);
            m_fControlPanelRunning = false;

            // Restart to refresh server state if service state has changed
            PostToParent(MESSAGE_RESTART_ENTERPRISE_MANAGER, (IntPtr)1, IntPtr.Zero);
            PostToParent(MESSAGE_REFRESH_TIMER, (IntPtr)1, (IntPtr)0);
	    }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed disposal releases the timers held in components.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
			
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerPoll = new System.Windows.Forms.Timer(this.components);
            this.pageHeader = new RentaRo.GUI.EnterpriseManager.PageHeader();
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.c_trafficLight = new RentaRo.GUI.TrafficLight();
            this.table = new RentaRo.GUI.EnterpriseManager.EnterpriseTable();
            this.btStop = new System.Windows.Forms.Button();
            this.btStart = new System.Windows.Forms.Button();
            this.btRestart = new System.Windows.Forms.Button();
            this.btRegister = new System.Windows.Forms.Button();
            this.btStartCtrlPanel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // timerPoll
            // 
            this.timerPoll.Tick += new System.EventHandler(this.timerPoll_Tick);
            // 
            // pageHeader
            // 
            this.pageHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.pageHeader.BackColor = System.Drawing.SystemColors.Control;
            this.pageHeader.EnableProgress = false;
            this.pageHeader.Image = null;
            this.pageHeader.Location = new System.Drawing.Point(10, 4);
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.ProgressMax = 100;
            this.pageHeader.ProgressMin = 0;
            this.pageHeader.ProgressValue = 100;
            this.pageHeader.Size = new System.Drawing.Size(787, 45);
            this.pageHeader.TabIndex = 6;
            this.pageHeader.Text = "TXT_SERVER";
            this.pageHeader.WaitCircleState = false;
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 5000;
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // c_trafficLight
            // 
            this.c_trafficLight.Location = new System.Drawing.Point(10, 56);
            this.c_trafficLight.Mode = RentaRo.GUI.TrafficLight.MODE.YELLOW;
            this.c_trafficLight.Name = "c_trafficLight";
            this.c_trafficLight.Size = new System.Drawing.Size(159, 152);
            this.c_trafficLight.TabIndex = 7;
            this.c_trafficLight.UserMode = RentaRo.GUI.TrafficLight.USERMODE.HORIZONTAL;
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
            this.table.TabIndex = 8;
            this.table.XPadding = 3;
            this.table.YPadding = 3;
            // 
            // btStop
            // 
            this.btStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btStop.Location = new System.Drawing.Point(10, 281);
            this.btStop.Name = "btStop";
            this.btStop.Size = new System.Drawing.Size(146, 23);
            this.btStop.TabIndex = 11;
            this.btStop.Text = "TXT_SERVICE_STOP";
            this.btStop.UseVisualStyleBackColor = true;
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // btStart
            // 
            this.btStart.Location = new System.Drawing.Point(10, 252);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(146, 23);
            this.btStart.TabIndex = 10;
            this.btStart.Text = "TXT_SERVICE_START";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // btRestart
            // 
            this.btRestart.Location = new System.Drawing.Point(10, 223);
            this.btRestart.Name = "btRestart";
            this.btRestart.Size = new System.Drawing.Size(146, 23);
            this.btRestart.TabIndex = 9;
            this.btRestart.Text = "TXT_SERVICE_RESTART";
            this.btRestart.UseVisualStyleBackColor = true;
            this.btRestart.Click += new System.EventHandler(this.btRestart_Click);
            // 
            // btRegister
            // 
            this.btRegister.Location = new System.Drawing.Point(10, 352);
            this.btRegister.Name = "btRegister";
            this.btRegister.Size = new System.Drawing.Size(146, 23);
            this.btRegister.TabIndex = 13;
            this.btRegister.Text = "TXT_REMOTE_REGISTER";
            this.btRegister.UseVisualStyleBackColor = true;
            this.btRegister.Click += new System.EventHandler(this.btRegister_Click);
            // 
            // btStartCtrlPanel
            // 
            this.btStartCtrlPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btStartCtrlPanel.Location = new System.Drawing.Point(10, 323);
            this.btStartCtrlPanel.Name = "btStartCtrlPanel";
            this.btStartCtrlPanel.Size = new System.Drawing.Size(146, 23);
            this.btStartCtrlPanel.TabIndex = 12;
            this.btStartCtrlPanel.Text = "TXT_START_CONTROL_PANEL";
            this.btStartCtrlPanel.UseVisualStyleBackColor = true;
            this.btStartCtrlPanel.Click += new System.EventHandler(this.btStartCtrlPanel_Click);
            // 
            // RemoteServerHome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.btStartCtrlPanel);
            this.Controls.Add(this.btStop);
            this.Controls.Add(this.btStart);
            this.Controls.Add(this.btRestart);
            this.Controls.Add(this.btRegister);
            this.Controls.Add(this.table);
            this.Controls.Add(this.c_trafficLight);
            this.Controls.Add(this.pageHeader);
            this.Name = "RemoteServerHome";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
