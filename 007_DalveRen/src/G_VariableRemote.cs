/*
 * Shows a table of remote G variables (name and current value) fetched from a DpuServiceClient,
 * and lets the user refresh it, remove the marked variables or, in admin mode, reset them.
 * FillList, Remove and Reset run on the UI thread. Each sets the Busy flag on m_cs, packs a
 * command into a fresh ExecControl and starts a worker thread running Exec. Exec calls the
 * service, writes the returned name and value lists or error texts into that same ExecControl,
 * sets m_cs.Event and posts a ready message. Ready then hands over to DoUpdateList, which checks
 * the event or a timeout, fills the table or shows the error, and clears Busy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using System.ComponentModel;
using System.ServiceModel;
using RentaRo;
using RentaRo.Exceptions;
using RentaRo.ErrorCodes;
using RentaRo.Common.Enums;
using RentaRo.Common;
using RentaRo.HelpClasses;
using RentaRo.GUI;
using RentaRo.GUI.RibbonControls;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.LocalStorage;
using DpuProxyLayerWCF;
using DpuProxyLayerWCF.Proxies;

namespace DalveRen
{
    public class G_VariableRemote : DpuNodeControl
    {
        #region Private Data
        private TimeSpan m_tsThreadTimeOut = new TimeSpan(0, 0, 60);
        /// <summary>
        /// Button IDs passed to ButtonDescription in Init and matched again in
        /// tableRemote_ButtonEvent, so each value must stay distinct.
        /// </summary>
        private const int BT_UPDATE = 0;
        private const int BT_REMOVE = 1;
        private const int BT_RESET = 2;
        /// <summary>
        /// Tags of the rows that were marked when an action started; Exec empties it after a remove
        /// or reset because the table then gets a completely new list.
        /// </summary>
        private StringArray m_MarkedRowsTags;
        /// <summary>
        /// Created inside Exec on the worker thread when it is null, and closed in Exec's finally
        /// block at the end of each run.
        /// </summary>
        private DpuServiceClient m_sc;
        #endregion

        #region Constructors and Destructors
        public G_VariableRemote(FormMain formMain): base(formMain)
        {
            InitializeComponent();
        }

        public G_VariableRemote(FormMain formMain, NodeDescriptor nd, ProgramStyle style, ClientState state, string sModule): base(formMain, nd, style, state, sModule)
        {
            InitializeComponent();

            // Unlike the single-argument constructor, this one assigns WndHdl to the control
            // itself.
            WndHdl = this;
        }
        public G_VariableRemote(FormMain formMain, TreeNode tn, ProgramStyle style, ClientState state, string sModule) : base(formMain, tn, style, state, sModule)
        {
            InitializeComponent();

            // Same WndHdl assignment as the NodeDescriptor constructor, for pages built from a
            // tree node.
            WndHdl = this;
        }
        ~G_VariableRemote()
        {
        }
        #endregion

        #region DpuControlBase Implementation and Overrides
        /// <summary>
        /// Builds the button set, the column headers and the page header, then starts the first
        /// load with FillList.
        /// </summary>
        public override void  Init(bool fUseLocalTime, STORAGEMODE StorageMode)
        {
 	        // Parent Implementation
            this.UseLocalTime = fUseLocalTime;

            // Set local Gui
            ButtonDescriptionCollection bd = new ButtonDescriptionCollection();
            // Update uses SINGLE behaviour, while Remove and Reset allow multiple marked rows or a
            // single click.
            bd.Add(new ButtonDescription(BT_UPDATE, GetResourceString("TXT_UPDATE"), ButtonDescription.BEHAVIOR.SINGLE, GetImage16("Update_16.png"), true));
            bd.Add(new ButtonDescription(BT_REMOVE, GetResourceString("TXT_REMOVE"), ButtonDescription.BEHAVIOR.MULTIPLE_AND_ALLOW_SINGLE_CLICK, GetImage16("Delete_16.bmp"), true));

            // The Reset button exists only in admin mode, so BT_RESET can reach
            // tableRemote_ButtonEvent only then.
            if (m_NodeDescriptor.AdminMode)
            {
                bd.Add(new ButtonDescription(BT_RESET, GetResourceString("TXT_RESET"), ButtonDescription.BEHAVIOR.MULTIPLE_AND_ALLOW_SINGLE_CLICK, GetImage16("Reset_16.bmp"), true));
            }

            // Only two visible columns are declared; the mark checkbox column comes from
            // MARKCOLUMN.YES, which is why DoUpdateList builds three cells per row.
            TupelArrayList header = new TupelArrayList();
            header.Add(GetResourceString("TXT_TBL_VARIABLE_NAME"), 200);
            header.Add(GetResourceString("TXT_TBL_VARIABLE_ACTUAL"), 100);

            // Multi-selection with a checkbox mark column and clickable headers; the initial error
            // text is shown until DoUpdateList fills the table.
            table.Initialize("DalveRen"
                , header
                , GetResourceString("TXT_TABLE_IS_FILLING")
                , new string[] { GetResourceString("TXT_G_VARIABLE") }
                , 0
                , bd
                , DpuGridColor
                , DpuBackColor
                , null
                , null
                , null
                , EnterpriseTable.MARKCOLUMN.YES
                , EnterpriseTable.MARKSTYLE.CHECKBOX
                , EnterpriseTable.CHECKBOXVISIBLE.NO
                , String.Empty
                , EnterpriseTable.HEADERCLICKABLE.YES
                , EnterpriseTable.SELECTABLE.YES
                , EnterpriseTable.SELECTIONMODE.MULTI
                , null);

            SetHeader(this.pageHeader
                  , String.Empty
                  , GetImage48("Variable_48.bmp")
                  , Color.Black);

            FillList();
        }
        /// <summary>
        /// Releases the table; no worker thread is stopped here.
        /// </summary>
        public override void DeInit()
        {
            table.DeInit();
        }

        public override bool CanUpdate() { return true; }
        /// <summary>
        /// A manual update is a full reload through the same worker path as the Update button.
        /// </summary>
        public override void UpDate()
        {
            FillList();
        }

        public override void Copy()
        {
            table.PutToClipboard(ClipboardFormat, ClipboardFormatDelimiterChar, ClipboardFormatFillChar);
        }
        public override bool CanCopy()
        { return table.CanCopy(); }

        public override void Print()
        {
            table.Print(this.pageHeader.Text
                  , this.pageHeader.Image
                  , PrinterSettings.Bitonal
                  , PrinterSettings.TableHeader
                  , PrinterSettings.Gridlines
                  , PrinterSettings.MarginLeft
                  , PrinterSettings.MarginRight
                  , PrinterSettings.MarginTop
                  , PrinterSettings.MarginBottom);
        }
        public override bool CanPrint()
        { return table.CanPrint(); }

        /// <summary>
        /// Ctrl+End scrolls to the last row and Ctrl+Home to the first; all other keys are ignored.
        /// </summary>
        public override void  HandleKey(Keys key, bool fControl)
        {
            if ((fControl) && (key == Keys.End))
            {
                // Set vscroll to end
                table.ScrollToRow(table.GetRowsCount() - 1);
            }
            else if ((fControl) && (key == Keys.Home))
            {
                // Set vscroll to begin
                table.ScrollToRow(0);
            }
        }
        public override void SelectAll()
        {
            table.SelectAll();
        }

        // ----------------------
        // Refreshing the Control
        // ----------------------
        public override void Refresh(bool fFillList, bool fUpdateButtons)
        {
            if (fFillList) FillList();
        }

        /// <summary>
        /// Runs after the worker has posted its ready message and completes the current action on
        /// the UI thread.
        /// </summary>
        protected override void Ready()
        {
            DoUpdateList();
        }
        #endregion

        #region Private Implementation
        /// <summary>
        /// If a run is already in progress (Busy set), the call is dropped without any message.
        /// </summary>
        private void FillList()
        {
            if (!m_cs.Busy)
            {
                FireAction(ActionEventArgs.ActionState.BUSY);
                m_cs.Busy = true;

                // Save current marked (checked) and selected rows
                m_MarkedRowsTags = new StringArray(table.GetMarkedRowsTags());

                // Save sortering parameters
                table.StoreSortParams();

                // Tell EnterpriseGrid we want to fill it
                table.SetErrorText(GetResourceString("TXT_TABLE_IS_FILLING"), false);

                // Show loading technique
                pageHeader.WaitCircleState = true;

                // Error and Event must be cleared before the thread starts, otherwise DoUpdateList
                // could pick up the previous run's signal or error and show a stale result.
                m_cs.Error = String.Empty;
                m_cs.Event.Reset();

                // A new ExecControl per run keeps the lists and ErrorList empty; the worker writes
                // into this instance and DoUpdateList reads the same one back through
                // m_cs.ExecControlParam.
                m_cs.ExecControlParam = new ExecControl();
                m_cs.ExecControlParam.Command = ExecControl.COMMAND.FILL;
                // Starts the elapsed-time measurement that StopTickCount ends in DoUpdateList
                // after a successful fill.
                StartTickCount();
                m_cs.Thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(Exec));
                m_cs.Thread.Start(m_cs.ExecControlParam);
            }
        }

        /// <summary>
        /// Sends the column-0 content of every marked row to the service for deletion, then reloads
        /// the list on the same worker run.
        /// </summary>
        private void Remove()
        {
            if (!m_cs.Busy)
            {
                FireAction(ActionEventArgs.ActionState.BUSY);
                m_cs.Busy = true;

                // Save current marked (checked) and selected rows
                m_MarkedRowsTags = new StringArray(table.GetMarkedRowsTags());

                // Be sure that we have any markings
                string[] ams = table.GetMarkedColumnContent(0);

                // With nothing marked no thread is started and the page goes back to idle.
                if (ams.Length > 0)
                {
                    // Save sortering parameters
                    table.StoreSortParams();

                    // Show loading technique
                    pageHeader.WaitCircleState = true;

                    m_cs.Error = String.Empty;
                    m_cs.Event.Reset();

                    m_cs.ExecControlParam = new ExecControl();
                    m_cs.ExecControlParam.Command = ExecControl.COMMAND.REMOVE;
                    // List1 carries the marked entries to the worker, which later replaces it with
                    // the freshly read names.
                    m_cs.ExecControlParam.List1.Add(ams);
                    StartTickCount();
                    m_cs.Thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(Exec));
                    m_cs.Thread.Start(m_cs.ExecControlParam);
                }
                else
                {
                    FireAction(ActionEventArgs.ActionState.IDLE);
                    m_cs.Busy = false;
                }
            }
        }

        /// <summary>
        /// Same flow as Remove, but the worker calls ResetGVariable for the marked entries before
        /// reloading.
        /// </summary>
        private void Reset()
        {
            if (!m_cs.Busy)
            {
                FireAction(ActionEventArgs.ActionState.BUSY);
                m_cs.Busy = true;

                // Save current marked (checked) and selected rows
                m_MarkedRowsTags = new StringArray(table.GetMarkedRowsTags());

                // Be sure that we have any markings
                string[] ams = table.GetMarkedColumnContent(0);

                if (ams.Length > 0)
                {
                    // Save sortering parameters
                    table.StoreSortParams();

                    // Show loading technique
                    pageHeader.WaitCircleState = true;

                    m_cs.Error = String.Empty;
                    m_cs.Event.Reset();

                    m_cs.ExecControlParam = new ExecControl();
                    m_cs.ExecControlParam.Command = ExecControl.COMMAND.RESET;
                    m_cs.ExecControlParam.List1.Add(ams);
                    StartTickCount();
                    m_cs.Thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(Exec));
                    m_cs.Thread.Start(m_cs.ExecControlParam);
                }
                else
                {
                    FireAction(ActionEventArgs.ActionState.IDLE);
                    m_cs.Busy = false;
                }
            }
        }

        /// <summary>
        /// Worker thread body: runs one command against the service and leaves the result or errors
        /// in the ExecControl for DoUpdateList.
        /// </summary>
        private void Exec(object obj)
        {
            // Recorded first, so the timeout in DoUpdateList is measured from the moment this
            // thread actually runs.
            m_cs.DateTimeThreadStart = System.DateTime.Now;

            ExecControl.COMMAND cmd = ExecControl.COMMAND.UNKNOWN;
            ExecControl ec = null;
            // With a null argument the command stays UNKNOWN and the switch runs no service call.
            if (obj != null)
            {
                ec = (ExecControl)obj;
                cmd = ec.Command;
            }

            try
            {
			if (m_sc == null)
				m_sc = CreateServiceClient();

                int count;
                string[] names, values;

                switch (cmd)
                {
                    case ExecControl.COMMAND.REMOVE:
                        // After the delete the full list is read again, so the table shows the
                        // state the service now holds and not a locally edited copy.
                        m_sc.DeleteGVariable(System.Environment.MachineName,
                            System.Environment.UserName, ec.List1.ToStringArray());

                        // Get variable list and all its values
                        count = 0;
                        names = new string[] { };
                        values = new string[] { };
                        // count is passed by reference and names and values come back as out
                        // parameters; only names and values are used afterwards.
                        m_sc.GetGVariableList(System.Environment.MachineName,
                            System.Environment.UserName, ref count, out names, out values);

                        // The result lists overwrite the input lists in the same ExecControl that
                        // DoUpdateList will read.
                        ec.List1 = new StringArray(names);
                        ec.List2 = new StringArray(values);

                        // Clear our internal state because this is a complete new list
                        m_MarkedRowsTags.RemoveAll();

                        break;

                    case ExecControl.COMMAND.RESET:
                        m_sc.ResetGVariable(System.Environment.MachineName,
                            System.Environment.UserName, ec.List1.ToStringArray());

                        // Get new variable list and all its values
                        count = 0;
                        names = new string[] { };
                        values = new string[] { };
                        m_sc.GetGVariableList(System.Environment.MachineName,
                            System.Environment.UserName, ref count, out names, out values);

                        ec.List1 = new StringArray(names);
                        ec.List2 = new StringArray(values);

                        // Clear our internal state because this is a complete new list
                        m_MarkedRowsTags.RemoveAll();

                        break;

                    // A plain refresh keeps m_MarkedRowsTags, unlike remove and reset, which clear
                    // it because the rows have changed.
                    case ExecControl.COMMAND.FILL:
                        // Get variable list and all its values
                        count = 0;
                        names = new string[] { };
                        values = new string[] { };
                        m_sc.GetGVariableList(System.Environment.MachineName,
                            System.Environment.UserName, ref count, out names, out values);

                        ec.List1 = new StringArray(names);
                        ec.List2 = new StringArray(values);

                        break;
                }
            }
            catch (ThreadAbortException ta)
            {
                System.Console.WriteLine("Exec() abort exception: {0}", ta.Message);
            }
            catch (DpuException de)
            {
                // Known error codes are turned into localized texts; any other code falls back to
                // the exception's MessageStack.
                switch (de.ErrorCode)
                {
                    case ErrorCode.E_NO_PIPE:
                        ec.ErrorList.Add(this.GetResourceString("TXT_NO_PIPE"));
                        break;

                    case ErrorCode.E_LICENSE_BLOCKED_NO_DONGLE:
                        ec.ErrorList.Add(this.GetResourceString("TXT_TBL_LICENSE_BLOCKED_NO_DONGLE"));
                        break;

                    case ErrorCode.E_LICENSE_BLOCKED_WRONG_VERSION:
                        ec.ErrorList.Add(this.GetResourceString("TXT_TBL_LICENSE_BLOCKED_WRONG_VERSION"));
                        break;

                    default:
                        ec.ErrorList.Add(de.MessageStack);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failed fill only records the message for the table, while a failed remove or
                // reset also shows a message box from this worker thread.
                if (cmd == ExecControl.COMMAND.FILL)
                {
                    ec.ErrorList.Add(ex.Message);
                }
                else
                {
                    ec.ErrorList.Add(ex.Message);
                    MessageBox.Show(ex.Message);
                }
            }
            finally
            {
                // Order matters: the event is set before the ready message is posted, so
                // DoUpdateList sees the signal when Ready runs.
                if (m_sc != null) m_sc.Close();

                m_cs.Event.Set();

                PostReadyMessage(null);
            }
        }

        /// <summary>
        /// Does nothing until the worker has signalled or the timeout has passed; only then does it
        /// update the table and clear Busy.
        /// </summary>
        private void DoUpdateList()
        {
            bool fTimeOut = false;

            // For example, a run that started 90 s ago with a 60 s TimeSpanThreadTimeOut sets the
            // timeout text and fTimeOut to true.
            if ((System.DateTime.Now - m_cs.DateTimeThreadStart) > m_cs.TimeSpanThreadTimeOut)
            { m_cs.Error = this.GetResourceString("TXT_THREAD_TIMEOUT"); fTimeOut = true; }

            // WaitOne waits at most 1 ms; if neither signal nor timeout is present, Busy stays set
            // and a later Ready call has to finish the run.
            if (m_cs.Event.WaitOne(1, false) || fTimeOut)
            {
                // The timed-out worker is aborted, which raises ThreadAbortException in Exec.
                if ((fTimeOut) && (m_cs.Thread != null)) m_cs.Thread.Abort();

                // Check error code
                if ((m_cs.Error == String.Empty) && (m_cs.ExecControlParam.ErrorList.Count == 0))
                {
                    try
                    {
                        // Fill table
                        string[,] rows;

                        StringArray l1 = m_cs.ExecControlParam.List1;
                        StringArray l2 = m_cs.ExecControlParam.List2;
                        // An empty result still fills an empty 3x0 array so old rows disappear,
                        // and it disables copying.
                        if (l1.Count == 0)
                        {
                            //No Datas
                            EnableApplicationsCopyButton(false, false);

                            rows = new string[3, 0];

                            table.FillTable(rows
                                    , null
                                    , DpuBackColors
                                    , DpuForeColors
                                    , EnterpriseTable.PUMPMESSAGES.YES
                                    , EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.YES);
                            table.SetHeader(0, 0);
                            table.SetErrorText(this.GetResourceString("TXT_TABLE_EMPTY"), true);
                        }
                        else
                        {
                            // Cells are indexed [column, row]: column 0 is the empty mark cell, 1
                            // the name and 2 the value. With names {"A","B"} and values {"1","2"},
                            // rows[1,0] is "A" and rows[2,1] is "2". l2 must hold at least as many
                            // entries as l1.
                            rows = new string[3, l1.Count];

                            for (int i = 0; i < l1.Count; i++)
                            {
                                rows[0, i] = "";
                                rows[1, i] = l1[i].ToString();
                                rows[2, i] = l2[i].ToString();
                            }

                            table.FillTable(rows
                                    , null
                                    , DpuBackColors
                                    , DpuForeColors
                                    , EnterpriseTable.PUMPMESSAGES.YES
                                    , EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.YES);
                            // Re-applies the sort order saved by StoreSortParams before the worker
                            // started.
                            table.Sort();

                            EnableApplicationsCopyButton(true, true);
                        }
                        StopTickCount();
                    }
                    catch (Exception ex)
                    {
                        table.SetErrorText(string.Format(this.GetResourceString("TXT_ERROR"), ex.Message), true);
                    }
                }
                else//...an error has occured
                {
                    // The resource text is used as a format with one placeholder; errors collected
                    // by the worker take priority over m_cs.Error, which holds the timeout text.
                    string sMsg = this.GetResourceString("TXT_ERROR_LOCAL_SERVER");
                    if (m_cs.ExecControlParam.ErrorList.Count > 0)
                    {
                        table.SetErrorText(string.Format(sMsg, m_cs.ExecControlParam.ErrorListString), true);
                    }
                    else
                    {
                        table.SetErrorText(string.Format(sMsg, m_cs.Error), true);
                    }
                }

                // Busy is cleared here, after the result or error is shown, so every button
                // press before this point is ignored by FillList, Remove and Reset.
                FireAction(ActionEventArgs.ActionState.IDLE);
                m_cs.Busy = false;

                // Hide loading technique
                pageHeader.WaitCircleState = false;
            }
        }

        /// <summary>
        /// Only events from this page's own table are handled. A multi-button event is routed by
        /// its ID, and a single-button event always triggers a refresh.
        /// </summary>
        private void tableRemote_ButtonEvent(object sender, ButtonEventArgs e)
        {
            if (sender == table)
            {
                switch (e.Type)
                {
                    case ButtonEventArgs.BUTTONTYPE.MULTIBUTTON:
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

                    case ButtonEventArgs.BUTTONTYPE.SINGLEBUTTON:
                        FillList();
                        break;
                }
            }
        }
        #endregion

        #region OnDispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components container is released only on explicit disposal, not from
            // the finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.pageHeader.Text = "TXT_G_VARIABLE";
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
            // G_VariableRemote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.table);
            this.Controls.Add(this.pageHeader);
            this.Name = "G_VariableRemote";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Private Data
        /// <summary>
        /// Header that shows the page title and the wait circle switched on and off around each
        /// worker run.
        /// </summary>
        private PageHeader pageHeader;
        /// <summary>
        /// Grid that holds the variable rows, marks and buttons; it raises ButtonEvent, which is
        /// wired in InitializeComponent.
        /// </summary>
        private EnterpriseTable table;
        private IContainer components = null;
        #endregion
    }
}
