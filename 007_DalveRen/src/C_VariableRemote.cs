/*
 * Shows a table of variable names and their current values, read through a service client, and
 * lets the user refresh the list, remove marked entries or, in admin mode, reset them. FillList,
 * Remove and Reset each mark the shared m_cs state as busy, record the marked rows and sort
 * settings, and start Exec on a new thread with a fresh ExecControl. Exec calls the service and
 * stores the returned names and values, or error texts, in that ExecControl. It then sets
 * m_cs.Event and calls PostReadyMessage. Ready calls DoUpdateList, which acts once the event is
 * set or the time limit has passed: it fills the table or shows the error, then clears Busy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Management;
using System.ServiceModel;

using DpuRegister;
using DpuProxyLayerWCF.Proxies;
using DpuRegister.LicenseManager;
using RentaRo.Common;
using RentaRo.Common.Data;
using RentaRo.Common.Enums;
using RentaRo.Common.Licensing;
using RentaRo.Converter;
using RentaRo.Common.Derivatives;
using RentaRo.Exceptions;
using RentaRo.GUI;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.GUI.RibbonControls;
using RentaRo.HelpClasses;
using RentaRo.LocalStorage;
using RentaRo.Log;
using RentaRo.RegistryDriver;
using RentaRo.Security;
using RentaRo.Security.Cryptography;
using RentaRo.Serialization;

namespace DalveRen
{
	/// <summary>
	/// Only one worker runs at a time. m_cs.Busy is set before a worker starts and is cleared only
	/// in DoUpdateList, or when Remove or Reset find no marked rows.
	/// </summary>
	public class C_VariableRemote : DpuNodeControl
	{
        #region Members

        /// <summary>
        /// Holds the tags of the rows that were marked when the last command started. The REMOVE
        /// and RESET branches of Exec empty it after the change; FILL keeps it.
        /// </summary>
        private StringArray m_MarkedRowsTags;

        private TimeSpan m_tsThreadTimeOut = new TimeSpan(0,0,60);

        /// <summary>
        /// Exec creates this client the first time it is null and closes it in its finally block
        /// after each run; in the shown code only the worker thread uses it.
        /// </summary>
        private DpuServiceClient m_sc = null;

        /// <summary>
        /// These must match the IDs 0, 1 and 2 passed to ButtonDescription in Init, because
        /// tableRemote_ButtonEvent dispatches on e.ButtonID.
        /// </summary>
        private const int BT_UPDATE	= 0;
        private const int BT_REMOVE	= 1;
        private const int BT_RESET	= 2;

        private System.ComponentModel.IContainer components;

	    #endregion
        private RentaRo.GUI.EnterpriseManager.PageHeader pageHeader;
        private EnterpriseTable table;

        #region Init

        //******************************************************************
		public C_VariableRemote(FormMain formMain) : base(formMain)
		{
			InitializeComponent();
		}
        //******************************************************************
        public C_VariableRemote(FormMain formMain, NodeDescriptor nd,
                                ProgramStyle style, ClientState state, string sModule)
            : base(formMain, nd, style, state, sModule)
		{
			InitializeComponent();

			// WndHdl is set here and in the TreeNode constructor, but not in the constructor that
			// takes only FormMain.
			WndHdl = this;
		}
        //******************************************************************
        public C_VariableRemote(FormMain formMain, TreeNode tn,
                                ProgramStyle style, ClientState state, string sModule)
            : base(formMain, tn, style, state, sModule)
		{
			InitializeComponent();

			WndHdl = this;
		}

        //*******************************************************************
        ~C_VariableRemote()
        {
        }

        #endregion

        #region Overrides

        //***********************************************************************

 		public override void Init(bool fUseLocalTime, STORAGEMODE StorageMode)
 		{
			// backup member variables
			this.UseLocalTime = fUseLocalTime;

            // buttons
            ButtonDescriptionCollection buttonDescriptions = new ButtonDescriptionCollection();
            // The first argument is the ID that tableRemote_ButtonEvent later compares with
            // BT_UPDATE, BT_REMOVE and BT_RESET. Update is a plain button; Remove and Reset use
            // SWITCH behaviour.
            buttonDescriptions.Add(new ButtonDescription(0, GetResourceString("TXT_UPDATE"),
                ButtonDescription.BEHAVIOR.BUTTON, GetImage16("Update_16.png"),
                true));
            buttonDescriptions.Add(new ButtonDescription(1, GetResourceString("TXT_REMOVE"),
                ButtonDescription.BEHAVIOR.SWITCH, GetImage16("Delete_16.bmp"),
                true));
            // The Reset button exists only in admin mode, so BT_RESET can arrive only when
            // AdminMode is true.
            if (m_NodeDescriptor.AdminMode)
            {
                buttonDescriptions.Add(new ButtonDescription(2, GetResourceString("TXT_RESET"),
                    ButtonDescription.BEHAVIOR.SWITCH, GetImage16("Reset_16.bmp"),
                    true));
            }

            // columns (marked column will be added by table control)
            TupelArrayList columnNames = new TupelArrayList();
            // The name column is 200 wide and the value column 100. DoUpdateList fills them from
            // rows 1 and 2 of its content array; row 0 feeds the mark column that the table adds.
            columnNames.Add(GetResourceString("TXT_TBL_VARIABLE_NAME"), 200);
            columnNames.Add(GetResourceString("TXT_TBL_VARIABLE_ACTUAL"), 100);

            // This must run before FillList at the end of Init, because FillList reads the table's
            // marks and sort parameters and sets its error text.
            table.Initialize("DalveRen", columnNames,
                GetResourceString("TXT_TABLE_IS_FILLING"), new string[] { GetResourceString("TXT_C_VARIABLE") }, 0,
                buttonDescriptions, DpuGridColor, DpuBackColor,
                null, null, null,
                EnterpriseTable.MARKCOLUMN.MULTISELECT,
                EnterpriseTable.MARKSTYLE.CHECK,
                EnterpriseTable.CHECKBOXVISIBLE.NONE,
                String.Empty,
                EnterpriseTable.HEADERCLICKABLE.ENABLED,
                EnterpriseTable.SELECTABLE.ENABLED,
                EnterpriseTable.SELECTIONMODE.FULLROWSELECT,
                null);


            // header
            SetHeader(pageHeader,"", GetImage48("Counter_48.bmp"), Color.Black);

            // fill table
 			FillList();
 		}


        //******************************************************************
        public override void DeInit()
        {
            table.DeInit();
		}

        //*******************************************************************
        public override bool CanUpdate()
        {
            // Updating is always offered, because FillList itself ignores the request while a
            // worker is busy.
            return (true);
        }
        //*******************************************************************
        public override void UpDate()
        {
            FillList();
        }

        //*******************************************************************
        public override void Copy()
		{
            table.PutToClipboard(ClipboardFormat, ClipboardFormatDelimiterChar, ClipboardFormatFillChar);
		}
        //*******************************************************************
        public override bool CanCopy()
        {
            return(table.CanCopy());
        }

        //*******************************************************************
        public override void Print()
        {
            // Prints the table under the header's text and image, with bitonal, header, gridline
            // and margin settings taken from PrinterSettings.
            table.Print(pageHeader.Text, pageHeader.Image,
                        PrinterSettings.Bitonal, PrinterSettings.TableHeader, PrinterSettings.Gridlines,
                        PrinterSettings.MarginLeft, PrinterSettings.MarginRight, PrinterSettings.MarginTop, PrinterSettings.MarginBottom);
        }
        //*******************************************************************
        public override bool CanPrint()
        {
            return(table.CanPrint());
        }

        //*******************************************************************
        public override void HandleKey(Keys key, bool fControl)
        {
            // Only Ctrl combinations are handled. Ctrl+Home scrolls to row 0 and Ctrl+End to
            // GetRowsCount()-1, so an empty table receives -1.
            if (fControl)
            {
                switch (key)
                {
                    case Keys.Home:
                        table.ScrollToRow(0);
                        break;

                    case Keys.End:
                        table.ScrollToRow(table.GetRowsCount()-1);
                        break;
                }
            }

            return;
        }

        //*******************************************************************
        public override void SelectAll()
        {
            table.SelectAll();
        }

        //*******************************************************************
        public override void Refresh(bool fFillList, bool fUpdateButtons)
        {
            // The list is refilled only when fFillList is true.
            if (fFillList)
            {
                FillList();
            }
        }

        //*******************************************************************
        protected override void Ready()
        {
            // Hands over to DoUpdateList, which does nothing until the worker has set m_cs.Event
            // or the time limit has passed.
            DoUpdateList();
        }

        #endregion

        #region FillList
        //***********************************************************************
        /// <summary>
        /// update the listview including the running column
        /// values are taken from the local cache
        /// </summary>
        private void FillList()
        {
            // Busy guards against starting a second worker while one is running; it is cleared
            // in DoUpdateList once the worker has finished or timed out.
            if (!m_cs.Busy)
            {
                // Busy is signalled to listeners first; the matching IDLE is fired in DoUpdateList
                // once results or errors are shown.
                FireAction(ActionEventArgs.ActionState.BUSY);
                m_cs.Busy = true;

                // store the tags of the marked rows
                m_MarkedRowsTags = new StringArray(table.GetMarkedRowsTags());

                // store sort params
                table.StoreSortParams();

                // the table shows a message
                table.SetErrorText(GetResourceString("TXT_TABLE_IS_FILLING"), true);
                // Starts the header's wait indicator; DoUpdateList turns it off again.
                pageHeader.WaitCircleState = true;

                // start a new thread in order to avoid blocking the calling thread
                m_cs.Error = String.Empty;
                // Clears the event that the previous run left set. Without this, DoUpdateList
                // would see the event signalled at once and read results before this worker had
                // written them.
                m_cs.Event.Reset();

                // A new ExecControl is created for each run, so DoUpdateList never reads an
                // earlier run's List1, uiList or ErrorList.
                m_cs.ExecControlParam = new ExecControl();

                //!!! exec fill list
                m_cs.ExecControlParam.Command = ExecControl.COMMAND.FILL;

                // Pairs with StopTickCount, which DoUpdateList calls only after a successful table
                // fill.
                StartTickCount();
                // The ExecControl reaches Exec as the thread argument. Exec writes its results
                // into that same object, which DoUpdateList reads through m_cs.ExecControlParam.
                m_cs.Thread = new Thread (new ParameterizedThreadStart(Exec));
                m_cs.Thread.Start(m_cs.ExecControlParam);
            }
        }
        #endregion

        #region Command button methods
        //*******************************************************************
        private void Remove()
        {
            // Follows the same start sequence as FillList, but Busy is set before the marks are
            // checked, so the empty case below has to undo it.
            if (!m_cs.Busy)
            {
                FireAction(ActionEventArgs.ActionState.BUSY);
                m_cs.Busy = true;

                // store the tags of the marked rows
                m_MarkedRowsTags = new StringArray(table.GetMarkedRowsTags());

                // get the marked columns
                string[] MarkedColumns = table.GetMarkedColumnContent(0);

                // check if something is selected
                if (MarkedColumns.GetLength(0) > 0)
                {
                    // store sort params
                    table.StoreSortParams();

                    // Unlike FillList, no filling text is set here, so the table keeps showing its
                    // rows while the worker runs.
                    pageHeader.WaitCircleState = true;

                    // start a new thread in order to avoid blocking the calling thread
                    m_cs.Error = String.Empty;
                    m_cs.Event.Reset();

                    m_cs.ExecControlParam = new ExecControl();

                    //!!! exec remove
                    m_cs.ExecControlParam.Command = ExecControl.COMMAND.REMOVE;
                    // The column-0 contents of the marked rows go to the worker in List1. Exec
                    // passes them to DeleteCVariable and then replaces List1 with the reloaded
                    // list.
                    m_cs.ExecControlParam.List1.Add(MarkedColumns);

                    StartTickCount();

                    m_cs.Thread = new Thread (new ParameterizedThreadStart(Exec));
                    m_cs.Thread.Start(m_cs.ExecControlParam);
                }
                else
                {
                    // With nothing marked, no thread is started and no worker will set the event,
                    // so the busy state is undone here.
                    FireAction(ActionEventArgs.ActionState.IDLE);
                    m_cs.Busy = false;
                }
            }
        }
        //*******************************************************************
        private void Reset()
        {
            // Mirrors Remove step by step; only the command differs, with RESET sent instead of
            // REMOVE.
            if (!m_cs.Busy)
            {
                FireAction(ActionEventArgs.ActionState.BUSY);
                m_cs.Busy = true;

                // store the tags of the marked rows
                m_MarkedRowsTags = new StringArray(table.GetMarkedRowsTags());

                // get the marked columns
                string[] MarkedColumns = table.GetMarkedColumnContent(0);

                // check if something is selected
                if (MarkedColumns.GetLength(0) > 0)
                {
                    // store sort params
                    table.StoreSortParams();

                    pageHeader.WaitCircleState = true;

                    // start a new thread in order to avoid blocking the calling thread
                    m_cs.Error = String.Empty;
                    m_cs.Event.Reset();

                    m_cs.ExecControlParam = new ExecControl();

                    //!!! exec reset
                    m_cs.ExecControlParam.Command = ExecControl.COMMAND.RESET;
                    // Exec passes these names to ResetCVariable and then, as for REMOVE, reloads
                    // the full list into List1.
                    m_cs.ExecControlParam.List1.Add(MarkedColumns);

                    StartTickCount();

                    m_cs.Thread = new Thread (new ParameterizedThreadStart(Exec));
                    m_cs.Thread.Start(m_cs.ExecControlParam);
                }
                else
                {
                    // Nothing is marked, so busy is undone without starting a thread, as in
                    // Remove.
                    FireAction(ActionEventArgs.ActionState.IDLE);
                    m_cs.Busy = false;
                }
            }
        }
        #endregion

        #region Exec
        //*******************************************************************
        private void Exec(Object obj)
        {
            // This is set on the worker thread itself, so DoUpdateList measures the time limit
            // from when this thread began running.
            m_cs.DateTimeThreadStart = DateTime.Now;

            // With a null argument the command stays UNKNOWN, and the switch below matches no
            // case.
            ExecControl.COMMAND Command = ExecControl.COMMAND.UNKNOWN;
            ExecControl ec = null;
            if (obj != null)
            {
                ec = (ExecControl)obj;
                Command = ec.Command;
            }

            try
            {
            // create local service instance on demand
            if (m_sc == null)
            {
                // The client is created lazily on the worker thread. The finally block calls Close
                // after every run, and the reference is kept.
                m_sc = CreateServiceClient();
            }

                int iPort = Convert.ToInt32(this.m_NodeDescriptor.Port);

                switch (Command)
                {
                    // Deletes the marked names and then rereads the whole list, so the table shows
                    // the state after the change.
                    case ExecControl.COMMAND.REMOVE:
                        {
                            // remove message list
                            m_sc.DeleteCVariable(Environment.MachineName, Environment.UserName, ec.List1.ToStringArray());

                            // fill message list
                            int iCount = 0;
                            // These empty arrays are replaced by the service's out parameters.
                            // iCount starts at 0 and is passed by ref.
                            string[] sMessageList = new string[0];
                            uint[] uiMessageList = new uint[0];

                            // Names and values come back as parallel arrays, and DoUpdateList
                            // pairs them by index. The value array must therefore be at least as
                            // long as the name array.
                            m_sc.GetCVariableList(Environment.MachineName, Environment.UserName, ref iCount, out sMessageList, out uiMessageList);
                            ec.List1 = new StringArray(sMessageList);
                            ec.uiList = uiMessageList;

                            // Empties the mark tags captured before the command, because the
                            // acted-on rows have been deleted.
                            m_MarkedRowsTags.RemoveAll();
                            break;
                        }
                    // FILL only reads, so m_MarkedRowsTags stays as FillList captured it.
                    case ExecControl.COMMAND.FILL:
                        {
                            // fill message list
                            int iCount = 0;
                            string[] sMessageList = new string[0];
                            uint[] uiMessageList = new uint[0];

                            m_sc.GetCVariableList(Environment.MachineName, Environment.UserName, ref iCount, out sMessageList, out uiMessageList);
                            ec.List1 = new StringArray(sMessageList);
                            ec.uiList = uiMessageList;
                            break;
                        }
                    case ExecControl.COMMAND.RESET:
                        {
                            // reset local cache
                            m_sc.ResetCVariable(Environment.MachineName, Environment.UserName, ec.List1.ToStringArray());

                            // fill message list
                            int iCount = 0;
                            string[] sMessageList = new string[0];
                            uint[] uiMessageList = new uint[0];

                            m_sc.GetCVariableList(Environment.MachineName, Environment.UserName, ref iCount, out sMessageList, out uiMessageList);
                            ec.List1 = new StringArray(sMessageList);
                            ec.uiList = uiMessageList;

                            // Empties the stored mark tags, as the REMOVE branch does.
                            m_MarkedRowsTags.RemoveAll();
                            break;
                        }
                }
            }
            catch (System.Threading.ThreadAbortException ThreadEx)
            {
                // DoUpdateList calls Thread.Abort when the time limit passes. Here only a console
                // line is written; the runtime re-raises the abort after this catch, and the
                // finally block still runs.
                Console.WriteLine(String.Format("Exec() abort exception: {0}", ThreadEx.Message));
                return;
            }
            catch (DpuException dpuEx)
            {
                // Known service error codes map to resource texts, and any other code uses the
                // exception's MessageStack. These texts go into ec.ErrorList, which DoUpdateList
                // shows in place of the table.
                switch (dpuEx.ErrorCode)
                {
                    case RentaRo.ErrorCodes.ErrorCode.NO_PIPE:
                        ec.ErrorList.Add(GetResourceString("TXT_NO_PIPE"));
                        break;

                    case RentaRo.ErrorCodes.ErrorCode.LICENSE_GIC_NOT_EXIST:
                        ec.ErrorList.Add(GetResourceString("TXT_TBL_LICENSE_BLOCKED_NO_DONGLE"));
                        break;

                    case RentaRo.ErrorCodes.ErrorCode.LICENSE_WRONG_VERSION:
                        ec.ErrorList.Add(GetResourceString("TXT_TBL_LICENSE_BLOCKED_WRONG_VERSION"));
                        break;

                    default:
                        ec.ErrorList.Add(dpuEx.MessageStack);
                        break;
                }

                return;
            }
            catch(Exception ex)
            {
                // Both branches record the message. For REMOVE and RESET a message box is also
                // shown, from this worker thread.
                if (Command == ExecControl.COMMAND.FILL)
                {
                    ec.ErrorList.Add(ex.Message);
                }
                else
                {
                    ec.ErrorList.Add(ex.Message);
                    MessageBox.Show(ex.Message);
                }
                return;
            }
            finally
            {
                // Runs after success, error or abort. It closes the client and then sets the event
                // before PostReadyMessage, so DoUpdateList finds the run marked finished.
                if (m_sc != null) m_sc.Close();

                m_cs.Event.Set();
                PostReadyMessage(null);
            }
        }

        //*******************************************************************
        private void DoUpdateList()
        {
            bool fTimeOut = false;
            // For example, with a 60-second TimeSpanThreadTimeOut and a worker that started 61
            // seconds ago, the difference exceeds the span and the TXT_THREAD_TIMEOUT text becomes
            // m_cs.Error.
            if (DateTime.Now - m_cs.DateTimeThreadStart > m_cs.TimeSpanThreadTimeOut)
            {
                m_cs.Error = GetResourceString("TXT_THREAD_TIMEOUT");
                fTimeOut = true;
            }

            // A 1 ms WaitOne only polls. If the event is not set and the limit has not passed,
            // nothing happens and Busy stays set.
            if (m_cs.Event.WaitOne(1, false) || fTimeOut)
            {
                // stop thread
                if (fTimeOut && (m_cs.Thread != null))
                {
                    // After the abort, the worker's ThreadAbortException handler returns and its
                    // finally block still sets the event.
                    m_cs.Thread.Abort();
                }

                // Results are used only when there is no timeout text and no worker error.
                if (m_cs.Error == String.Empty && m_cs.ExecControlParam.ErrorList.Count == 0)
                {
                    try
                    {
                        StringArray sMessageList = m_cs.ExecControlParam.List1;
                        uint[] uiMessageList = m_cs.ExecControlParam.uiList;

                        // message List empty
                        if (sMessageList.Count == 0)
                        {
                            // With no variables, copying is disabled, the table is emptied with a
                            // 3-by-0 array, and TXT_TABLE_EMPTY is shown as its text.
                            EnableApplicationsCopyButton(false, false);

                            // just to have the table emtpy
                            string[,] content = new string[3, 0];
                            table.FillTable(content, null,
                                DpuBackColors, DpuForeColors,
                                EnterpriseTable.PUMPMESSAGES.NONE,
                                EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.ENABLED);

                            table.SetHeader(0,0);
                            table.SetErrorText(GetResourceString("TXT_TABLE_EMPTY"), true);
                        }
                        else
                        {
                            // Each entry fills three rows: row 0 is an empty mark cell (first
                            // column read as mark), row 1 the name and row 2 the value. For
                            // example, names A and B with values 5 and 7 give content[1,0]=A,
                            // content[2,0]=5, content[1,1]=B and content[2,1]=7.
                            string[,] content = new string[3, sMessageList.Count];
                            for (int i = 0; i < sMessageList.Count; i++)
                            {
                                content[0, i] = "";
                                content[1, i] = sMessageList[i].ToString();
                                // uiMessageList is indexed by the name index. If the value array
                                // is shorter, this throws and the catch below shows the message as
                                // table text.
                                content[2, i] = uiMessageList[i].ToString();
                            }

                            // Fill in the data
                            table.FillTable(content, null,
                                DpuBackColors, DpuForeColors,
                                EnterpriseTable.PUMPMESSAGES.NONE,
                                EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.ENABLED);

                            // sort it
                            table.Sort();

                            // Copying is enabled only when rows exist. The Sort just before this
                            // reapplies the parameters saved by StoreSortParams when the command
                            // started.
                            EnableApplicationsCopyButton(true, true);
                        }

                        // Pairs with the StartTickCount call made in FillList, Remove or Reset.
                        StopTickCount();
                    }
                    catch (Exception ex)
                    {
                        // A failure while filling is shown in the table, and the busy state is
                        // still cleared below.
                        table.SetErrorText(String.Format(GetResourceString("TXT_ERROR"), ex.Message), true);
                    }
                }
                else
                {
                    // TXT_ERROR_LOCAL_SERVER is used as a format string. Worker errors take
                    // precedence over m_cs.Error, so a timeout text appears only when ErrorList is
                    // empty.
                    string sText = GetResourceString("TXT_ERROR_LOCAL_SERVER");

                    if (m_cs.ExecControlParam.ErrorList.Count > 0)
                    {
                        table.SetErrorText(String.Format(sText, m_cs.ExecControlParam.ErrorListString), true);
                    }
                    else
                    {
                        table.SetErrorText(String.Format(sText, m_cs.Error), true);
                    }
                }

                // Every path inside this block ends here, so a finished or timed-out run returns
                // the control to idle and stops the wait indicator.
                FireAction(ActionEventArgs.ActionState.IDLE);
                m_cs.Busy = false;

                pageHeader.WaitCircleState = false;
            }
        }

        #endregion

        #region EventHandler
        //*******************************************************************
        private void tableRemote_ButtonEvent(object sender, ButtonEventArgs e)
        {
            // Wired to the table's ButtonEvent in InitializeComponent; only events from this table
            // are handled.
            if (sender == table)
            {
                switch (e.Type)
                {
                    case ButtonEventArgs.BUTTONTYPE.COMMAND:
                        // Command IDs come from the ButtonDescriptions built in Init; an ID with
                        // no case here does nothing.
                        switch (e.ButtonID)
                        {
                            case BT_UPDATE:
                                FillList();
                                break;
                            case BT_REMOVE:
                                Remove();
                                break;
                            case BT_RESET:
                                Reset();
                                break;

                        }
                        break;

                    // A double-click on the table also refreshes the list.
                    case ButtonEventArgs.BUTTONTYPE.DOUBLECLICK:
                        FillList();
                        break;
                }
            }
        }
        #endregion

        #region Component Designer generated code
        //*******************************************************************
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only when disposing is true, before the base class
			// cleans up.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        //*******************************************************************
		private void InitializeComponent()
		{
            this.pageHeader = new RentaRo.GUI.EnterpriseManager.PageHeader();
            this.table = new RentaRo.GUI.EnterpriseManager.EnterpriseTable();
            this.SuspendLayout();
            // 
            // pageHeader
            // 
            this.pageHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pageHeader.BackColor = System.Drawing.SystemColors.Control;
            this.pageHeader.EnableProgress = false;
            this.pageHeader.Location = new System.Drawing.Point(10, 3);
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.ProgressMax = 100;
            this.pageHeader.ProgressMin = 0;
            this.pageHeader.ProgressValue = 100;
            this.pageHeader.Size = new System.Drawing.Size(780, 45);
            this.pageHeader.TabIndex = 17;
            this.pageHeader.Text = "TXT_COUNTER";
            this.pageHeader.WaitCircleState = false;
            // 
            // table
            // 
            this.table.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.table.Checked = false;
            this.table.Location = new System.Drawing.Point(10, 50);
            this.table.MinimumSize = new System.Drawing.Size(100, 80);
            this.table.MultiSelect = false;
            this.table.Name = "table";
            this.table.Size = new System.Drawing.Size(780, 545);
            this.table.SpaceBetweenButtons = 3;
            this.table.SpaceBetweenHeader = 10;
            this.table.TabIndex = 18;
            this.table.XPadding = 3;
            this.table.YPadding = 3;
            this.table.ButtonEvent += new RentaRo.GUI.EnterpriseManager.ButtonEventHandler(this.tableRemote_ButtonEvent);
            // 
            // C_VariableRemote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.table);
            this.Controls.Add(this.pageHeader);
            this.Name = "C_VariableRemote";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
