/*
 * Shows the log lines that the remote logging server keeps for this machine name and user name, in
 * a table, and lets the user reload them, clear them, switch logging on or off and copy rows.
 * FillList and ClearList start a worker thread running Exec, which calls the service client and
 * puts the result into m_cs.ExecControlParam. Exec then sets m_cs.Event and posts a ready message,
 * so the main thread's Ready calls DoUpdateRemoteList to fill the table. m_cs.Busy keeps a second
 * worker from starting; only DoUpdateRemoteList clears it. Table button clicks arrive through
 * RightsTableRemote_ButtonEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Management;

using RentaRo;
using RentaRo.HelpClasses;
using RentaRo.GUI.RibbonControls;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.Common;
using RentaRo.Common.Enums;
using RentaRo.Exceptions;
using RentaRo.SystemInformation;
using RentaRo.LocalStorage;

using LanlerelProxyLayerWCF.Proxies;


namespace DalveRen
{
	/// <summary>
	/// Klasse zur Anzeige auf dem Loggingserver abgelegt Logs
	/// </summary>
	public partial class LoggingRemote: LanlerelNodeControl
	{
		/// <summary>
		/// Button IDs handed to the table in Init and matched against e.ButtonID in
		/// RightsTableRemote_ButtonEvent, so each value must stay distinct.
		/// </summary>
		const int BT_UPDATE					= 0;
		const int BT_REMOVE					= 1;
        const int BT_LOGGING_ON				= 2;
        const int BT_LOGGING_OFF			= 3;
		const int BT_COPY					= 4;

        const string EVERYONE = "__@EVERYONE@__";

		private string m_sPermissionUndef = string.Empty;
		private string m_sPermissionAllowed = string.Empty;
		private string m_sPermissionForbidden = string.Empty;

		TimeSpan m_tsThreadTimeOut = new TimeSpan (0, 0, 60);


		/// <summary>
		/// Constructor for Node
		/// </summary>
		public LoggingRemote(FormMain formMain) : base(formMain)
		{
			InitializeComponent();
		}


		/// <summary>
		/// Constructor for Node
		/// </summary>
		/// <param name="nd"></param>
		public LoggingRemote(FormMain formMain, NodeDescriptor nd, ProgramStyle style, ClientState state, string sModule)
			: base(formMain, nd, style, state, sModule) 
		{
			InitializeComponent();
			WndHdl = this;
		}


		/// <summary>
		/// Constructor for folder
		/// </summary>
		/// <param name="tn"></param>
		public LoggingRemote(FormMain formMain, TreeNode tn, ProgramStyle style, ClientState state, string sModule)
			: base(formMain, tn, style, state, sModule) 
		{
			InitializeComponent();
			WndHdl = this;
		}


		~LoggingRemote()
		{
		}


		/// <summary>
		/// Builds the toolbar buttons and columns, sets the header from the node's host, then
		/// starts the first load; the rows appear only later, when Ready runs.
		/// </summary>
		public override void Init(bool fUseLocalTime, STORAGEMODE StorageMode)
		{
			UseLocalTime = fUseLocalTime;
			m_StorageMode = StorageMode;

            ButtonDescriptionCollection bdc = new ButtonDescriptionCollection();
			bdc.Add(new ButtonDescription(BT_UPDATE, this.GetResourceString("TXT_UPDATE"), ButtonDescription.BEHAVIOR.EXECUTE, GetImage16("Update_16.png"), true));
			bdc.Add(new ButtonDescription(BT_REMOVE, this.GetResourceString("TXT_LOGGING_CLEAR"), ButtonDescription.BEHAVIOR.TOGGLE, GetImage16("Delete_16.bmp"), true));
			bdc.Add(new ButtonDescription(BT_LOGGING_ON, this.GetResourceString("TXT_LOGGING_ON"), ButtonDescription.BEHAVIOR.PUSH, GetImage16("LoggingOn_16.bmp"), true));
			bdc.Add(new ButtonDescription(BT_LOGGING_OFF, this.GetResourceString("TXT_LOGGING_OFF"), ButtonDescription.BEHAVIOR.PUSH, GetImage16("LoggingOff_16.bmp"), true));
			bdc.Add(new ButtonDescription(BT_COPY, this.GetResourceString("TXT_COPY"), ButtonDescription.BEHAVIOR.TOGGLE, GetImage16("Copy_16.bmp"), true));

			// Five columns in the order timestamp, station, user, module, message;
			// DoUpdateRemoteList fills five fields per row in this same order, so the count here
			// and the field count of 5 there must agree.
			TupelArrayList tal = new TupelArrayList ();
			tal.Add (this.GetResourceString("TXT_TBL_TIMESTAMP"), 120);
			tal.Add (this.GetResourceString("TXT_TBL_STATION"), 100);
			tal.Add (this.GetResourceString("TXT_TBL_USER"), 100);
			tal.Add (this.GetResourceString("TXT_TBL_MODULE"), 70);
			tal.Add (this.GetResourceString("TXT_TBL_MESSAGE"), 500);

			table.Initialize ("DalveRen", tal, this.GetResourceString("TXT_TABLE_IS_FILLING"), new string[] { this.GetResourceString("TXT_LOGGING_REMOTE") }, 0, bdc, LanlerelGridColor, LanlerelBackColor, null, null, null, EnterpriseTable.MARKCOLUMN.NONE, EnterpriseTable.MARKSTYLE.BACKCOLOR, EnterpriseTable.CHECKBOXVISIBLE.NONE, string.Empty, EnterpriseTable.HEADERCLICKABLE.TRUE, EnterpriseTable.SELECTABLE.NONE, EnterpriseTable.SELECTIONMODE.PREFER_ROWS, null);

			SetHeader(pageHeader, m_NodeDescriptor.Host, GetImage48("Logging_48.bmp"), Color.Black);

			FillList ();
		}


		public override void DeInit()
		{
			table.DeInit();
        }


		/// <summary>
		/// User has right to change ....
		/// </summary>
		public override bool CanUpdate ()
		{
			return true;
		}


        /// <summary>
        /// Erstmal nur die Auswahl neu einlesen
        /// </summary>
		public override void UpDate() 
		{
			FillList(); 
		}


		public override void Refresh(bool fFillList, bool fUpdateButtons)
		{
			if (fFillList)
				FillList();
		}

		/// <summary>
		/// Behandle eine Taste im Formular
		/// Die Funktion wird vom Hauptfenster regelm‰ﬂig aufgerufen.
		/// Wird das Event im Formular abgefangen, ist keine Behandlung 
		/// im Hauptfenster mehr noetig
		/// </summary>
		/// <param name="key"></param>
		/// <param name="fControl"></param>
		public override void HandleKey(Keys key, bool fControl)
		{
			// Only Ctrl+Home and Ctrl+End are handled, jumping to the first and last row; every
			// other key is left to the main window.
			if (fControl)
				switch(key)
				{
					case	Keys.Home:
					{
						table.ScrollToRow(0);
						break;
					}
					case	Keys.End:
					{
						table.ScrollToRow(table.GetRowsCount()-1);
						break;
					}
				}
		}


		/// <summary>
		/// Called from main form thread
		/// 
		/// </summary>
		protected override void Ready()
		{
			// Runs after Exec has posted its ready message; DoUpdateRemoteList changes nothing if
			// the worker has neither finished nor timed out.
			DoUpdateRemoteList();
		}



		# region Private Functions


		/// <summary>
		/// If a worker is already running, the request is dropped, not queued.
		/// </summary>
		private void FillList()
		{
			if (!m_cs.Busy)
			{
				// disable context menus
				FireAction (ActionEventArgs.ActionState.BUSY);

				table.StoreSortParams ();
				table.SetErrorText(this.GetResourceString("TXT_TABLE_IS_FILLING"), false);
				m_cs.Busy = true;
				this.pageHeader.WaitCircleState = true;
				m_cs.Error = string.Empty; 
				// Reset before the thread starts, so DoUpdateRemoteList cannot see the signal left
				// by the previous run.
				m_cs.Event.Reset (); 
				// A fresh ExecControl per run keeps results and errors of an older run out of this
				// one; the thread gets it as its parameter and DoUpdateRemoteList reads the same
				// object through m_cs.ExecControlParam.
				m_cs.ExecControlParam = new ExecControl ();
				m_cs.ExecControlParam.Command = ExecControl.COMMAND.FILL;
				StartTickCount ();
				m_cs.Thread = new Thread (Exec); 
				m_cs.Thread.Start (m_cs.ExecControlParam); 
			}
		}


		/// <summary>
		/// Same sequence as FillList, but the worker runs the REMOVE command and the waiting text
		/// is set with true instead of false.
		/// </summary>
		private void ClearList()
		{
			if (!m_cs.Busy)
			{
				// disable context menus
				FireAction (ActionEventArgs.ActionState.BUSY);

				table.StoreSortParams ();
				table.SetErrorText(this.GetResourceString("TXT_TABLE_IS_CLEARING"), true);
				m_cs.Busy = true;
				this.pageHeader.WaitCircleState = true;
				m_cs.Error = string.Empty; 
				m_cs.Event.Reset (); 
				m_cs.ExecControlParam = new ExecControl ();
				m_cs.ExecControlParam.Command = ExecControl.COMMAND.REMOVE;
				StartTickCount ();
				m_cs.Thread = new Thread (Exec); 
				m_cs.Thread.Start (m_cs.ExecControlParam); 
			}
		}


		private void Exec(object obj)
		{
			// Read by DoUpdateRemoteList to decide whether the worker has run too long.
			m_cs.DateTimeThreadStart = DateTime.Now;

			ExecControl.COMMAND eCommand = ExecControl.COMMAND.UNKNOWN;
			ExecControl ec = null;
			if (obj != null)
			{
				ec = (ExecControl) obj;
				eCommand = ec.Command;
			}

			try
			{
				LanlerelServiceClient client = CreateServiceClient ();

				// A Port that is not a number throws here; the general catch then records the
				// message as an error.
				int port = Convert.ToInt32 (m_NodeDescriptor.Port);
				client.RightNowNoConnectionErrorMsg = NLSStringProvider.GetResourceString ("TXT_RIGHT_NOW_NO_CONNECTION");

				switch(eCommand)
				{
					case	ExecControl.COMMAND.FILL:
					{
                        bool logState = false;
                        string[] logContent = new string[0];

                        // logState reports whether logging is switched on; it becomes Flag, which
                        // decides in DoUpdateRemoteList whether rows or the "logging off" message
                        // are shown.
                        client.GetLogContent (Environment.MachineName, Environment.UserName, 5000, out logContent, out logState);

                        ec.List1.Add(logContent);
                        ec.Flag = logState;
						break;
					}
					case	ExecControl.COMMAND.REMOVE:
					{
                        // After clearing, the content is read again so the table shows what
                        // remains and the current logging state.
                        client.ClearLogContent (Environment.MachineName, Environment.UserName);
                        string[] logContent = new string[0];
                        bool logState = false;

                        client.GetLogContent(Environment.MachineName, Environment.UserName, 5000, out logContent, out logState);

                        ec.List1.Add(logContent);
                        ec.Flag = logState;
						break;
					}
				}

				return;
			}
			catch (LanlerelException dex)
			{
				// Errors while filling are only recorded for the table; errors while clearing are
				// also shown at once in a message box.
				if (eCommand == ExecControl.COMMAND.FILL)
					ec.ErrorList.Add(dex.Message);
				else
				{
					ec.ErrorList.Add(dex.MessageStack);
					MessageBox.Show(dex.MessageStack);
				}
			}
			catch (ThreadAbortException taex)
			{
				// Reached when DoUpdateRemoteList aborts the thread on timeout; no entry is added
				// here, the timeout text is already in m_cs.Error.
				Console.WriteLine(string.Format("ExecRightsRemote() abort exception: {0}", taex.Message));
			}
			catch (Exception ex)
			{
				if (eCommand == ExecControl.COMMAND.FILL)
					ec.ErrorList.Add(ex.Message);
				else
				{
					ec.ErrorList.Add(ex.Message);
					MessageBox.Show(ex.Message);
				}
			}
			finally
			{
				// Runs on success, error and abort alike, so the main thread always gets to
				// process the run and clear Busy.
				m_cs.Event.Set();
				PostReadyMessage (null);
			}
		}


		private void DoUpdateRemoteList()
		{
			bool fTimeout = false;

			// For a limit of 60 seconds, a thread started at 10:00:00 and checked at 10:01:01
			// counts as timed out, even if it has not signalled.
			if (DateTime.Now - m_cs.DateTimeThreadStart > m_cs.TimeSpanThreadTimeOut)
			{
				m_cs.Error = this.GetResourceString("TXT_THREAD_TIMEOUT");
				fTimeout = true;
			}

			// Waits at most one millisecond; if the worker has not signalled and no timeout
			// occurred, the control stays busy until a later call.
			if (m_cs.Event.WaitOne (1, false) || fTimeout)
			{
				if (fTimeout)
                {
                    if (m_cs.Thread != null)
                    {
                        m_cs.Thread.Abort();
                    }
                }

				// Treated as success only when there is neither timeout text nor any error
				// collected by the worker.
				if(m_cs.Error == string.Empty && m_cs.ExecControlParam.ErrorList.Count == 0)
				{
					try
					{
                        if (m_cs.ExecControlParam.Flag == true)
                        {
                            // No lines at all: an empty table with five columns is shown together
                            // with the empty message.
                            if (m_cs.ExecControlParam.List1.Count == 0)
                            {
                                string[,] content = new string[5, 0];

                                table.FillTable(content, null, LanlerelBackColors, LanlerelForeColors, EnterpriseTable.PUMPMESSAGES.PUMP, EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.FALSE);
                                table.SetErrorText(this.GetResourceString("TXT_TABLE_EMPTY"), true);
                                table.SetHeader(0, 0);
                            }
                            else
                            {
                                // The array has one row slot per line with five fields.
                                string[,] ct = new string[5, Array.FindAll(m_cs.ExecControlParam.List1.ToStringArray(), l => l.Split('|').Length == 5).Length];

                                // Only lines that split into exactly five '|' fields become rows:
                                // "a|b|c|d|e" gives one row, "a|b|c" is skipped; count is the next
                                // free row index and matches the size computed above.
                                int count = 0;
                                foreach (string logString in m_cs.ExecControlParam.List1)
                                {
                                    string[] logEl = logString.Split('|');
                                    if (logEl.Length == 5)
                                    {
                                        for (int i = 0; i < 5; i++)
                                            ct[i, count] = logEl[i];
                                        ++count;
                                    }
                                }

                                table.FillTable(ct, null, LanlerelBackColors, LanlerelForeColors, EnterpriseTable.PUMPMESSAGES.PUMP, EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.FALSE);
                                if (count == 0) 
                                    table.SetErrorText(this.GetResourceString("TXT_TABLE_EMPTY"), true);
                                table.Sort(0, SortOrder.Ascending);
                                table.Sort();
                                StopTickCount();
                            }

                            //enable stop button, disable looging button
                            table.EnableButton(BT_LOGGING_ON, false);
                            table.EnableButton(BT_LOGGING_OFF, true);
                        }
                        else
                        {
                            // Logging is off on the server: no rows are loaded, a message is shown
                            // instead and only the On button is enabled.
                            table.SetTempEmptyMessage(this.GetResourceString("TXT_LOGGING_STATE_OFF"));
                            table.EnableButton(BT_LOGGING_ON, true);
                            table.EnableButton(BT_LOGGING_OFF, false);
                            table.SetHeader(0, 0);
                        }
					}
					catch(Exception ex)
					{
                        table.SetErrorText(string.Format(this.GetResourceString("TXT_ERROR"), ex.Message), true);
					}
				}
				else
				{
					// The resource text is used as a format string; {0} gets the worker's
					// collected errors or else the timeout text.
					string strError = this.GetResourceString("TXT_ERROR_REMOTE_SERVER");
					if (m_cs.ExecControlParam.ErrorList.Count > 0)
						table.SetErrorText(string.Format(strError, m_cs.ExecControlParam.ErrorListString), true);
					else
						table.SetErrorText(string.Format(strError, m_cs.Error), true);
				}

				// enable  context menus
				FireAction (ActionEventArgs.ActionState.IDLE);

				// Busy is cleared only here, so FillList and ClearList refuse new runs until the
				// previous result has been handled.
				m_cs.Busy = false;
				this.pageHeader.WaitCircleState = false;
			}
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="fState"></param>
		private void SwitchLoggingState (bool fState)
		{
			// Runs on the UI thread without the worker; fState is passed by ref, and the value the
			// server returns decides which of the two buttons is enabled.
			try
			{
                CreateServiceClient().EnableLogging (Environment.MachineName, Environment.UserName, ref fState);

                if (fState == true)
                {
                    table.EnableButton(BT_LOGGING_ON, false);
                    table.EnableButton(BT_LOGGING_OFF, true);
                }
                else
                {
                    table.EnableButton(BT_LOGGING_ON, true);
                    table.EnableButton(BT_LOGGING_OFF, false);
                }
			}
			catch (Exception ex)
			{
				// A failure is only shown as a temporary message; the buttons keep their state.
				table.SetTempEmptyMessage (ex.Message);
			}
		}

		
		/// <summary>
		/// Copies the selected rows, or all rows when none is selected; fields are joined with '|'
		/// and rows end with CRLF, so a row ("x","y") becomes "x|y". TrimEnd also drops separators
		/// of trailing empty fields: ("x","") gives just "x".
		/// </summary>
		private void CopyContentToClipBoard()
		{
			string[,] sa;

			if (table.GetSelectedRowsCount () > 0)
			{
				table.GetSelectedRowsIndices ();
				sa = table.GetSelectedRowsContent ();
			}
			else
				sa = table.GetRowsContent ();

			string s = "";
			for (int i=0; i<sa.GetLength(0); i++)
			{
				string sLine = "";
				for (int j=0; j<sa.GetLength(1); j++)
				{
					sLine += sa[i, j];
					sLine += "|";
				}
				s += sLine.TrimEnd ('|');
				s += "\r\n";
			}

			Clipboard.SetText  (s);
		}

		#endregion


		#region "EnterpriseTable Event"

		/// <summary>
		/// Callback falls Taste gedr¸ckt
		/// </summary>
		private void RightsTableRemote_ButtonEvent (object sender, ButtonEventArgs e)
		{
			// Ignores events from any sender other than this control's own table.
			if (sender == table)
			{
				switch (e.Type)
				{
                    case ButtonEventArgs.BUTTONTYPE.BUTTON:
                        switch (e.ButtonID)
                        {
                            case BT_UPDATE:
                                FillList();
                                break;
                            case BT_REMOVE:
                                ClearList();
                                break;
                            // The logging state is switched first, then the list is reloaded so
                            // the table shows the content under the new state.
                            case BT_LOGGING_ON:
                                SwitchLoggingState(true);
                                this.FillList();
                                break;
                            case BT_LOGGING_OFF:
                                SwitchLoggingState(false);
                                this.FillList();
                                break;
                            case BT_COPY:
                                CopyContentToClipBoard ();
                                break;
                            default:
                                break;
                        }
                        break;
                    // A checkbox click in the table also just reloads the list.
                    case ButtonEventArgs.BUTTONTYPE.CHECKBOX:
                        FillList();
		                break;
				}
			}
		}

		#endregion
	}
}
