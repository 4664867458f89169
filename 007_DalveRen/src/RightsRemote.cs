/*
 * A Windows Forms page that shows the access rights a remote service reports for the node's host
 * and lets the user remove the marked ones. Init sets up the columns and ribbon buttons, then
 * starts a fill. FillList and Remove put an ExecControl request into m_cs and run ExecRightsRemote
 * on a worker thread. That thread calls the service client, stores the reply document on the same
 * ExecControl, sets m_cs.Event and posts a ready message. Ready calls DoUpdateList, which turns
 * the XML into table rows and clears m_cs.Busy, the flag that keeps requests one at a time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using RentaRo.Common.Enums;
using RentaRo.Exceptions;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.GUI.RibbonControls;
using RentaRo.HelpClasses;
using RentaRo.LocalStorage;
using RentaRo.Misc;
using LanlerelProxyLayerWCF.Proxies;

namespace DalveRen
{
    public class RightsRemote : LanlerelNodeControl
    {
        /// <summary>
        /// Localized permission texts, loaded in Init and empty until then. GetPermissionText
        /// returns them for the codes "0", "1" and "2".
        /// </summary>
        private string m_sPermissionUndef = String.Empty;
        private string m_sPermissionAllowed = String.Empty;
        private string m_sPermissionForbidden = String.Empty;
        /// <summary>
        /// Tags of the rows marked before the last request, each in the form name¶cid as built in
        /// DoUpdateList. DoUpdateList uses them to check the same rows again after a refill, and a
        /// completed REMOVE empties them.
        /// </summary>
        private StringArray m_MarkedRowsTags;
        private TimeSpan m_tsThreadTimeOut = new TimeSpan(0, 0, 60);
        /// <summary>
        /// Only the remainder of the UI culture LCID divided by 16 is kept. For LCID 1033 that is
        /// 9. It is sent to GetRights and matched as the description language attribute.
        /// </summary>
        private int m_nLCID = Thread.CurrentThread.CurrentUICulture.LCID % 16;
        /// <summary>
        /// These IDs are handed to the ribbon buttons in Init and come back as e.ButtonID in
        /// tableRemote_ButtonEvent.
        /// </summary>
        private const int BT_UPDATE = 0;
        private const int BT_REMOVE = 1;
        /// <summary>
        /// The group name the service uses for everyone. It is swapped with the localized
        /// TXT_EVERYONE text when rows are shown and when a remove request is built.
        /// </summary>
        private const string EVERYONE = "__@EVERYONE@__";
        /// <summary>
        /// Created on the first worker run and then kept for later runs. It is closed in the
        /// finally block after each run.
        /// </summary>
        private LanlerelServiceClient m_sc = null;

        private System.ComponentModel.IContainer components;
        private RentaRo.GUI.EnterpriseManager.PageHeader pageHeader;
        private RentaRo.GUI.EnterpriseManager.EnterpriseTable table;

        public RightsRemote(FormMain formMain) : base(formMain)
        {
            InitializeComponent();
        }

        public RightsRemote(FormMain formMain, NodeDescriptor nd, ProgramStyle style, ClientState state, string sModule): base(formMain, nd, style, state, sModule)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            WndHdl = this;
        }

        public RightsRemote(FormMain formMain, TreeNode tn, ProgramStyle style, ClientState state, string sModule): base(formMain, tn, style, state, sModule)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            WndHdl = this;
        }

        #region destructor
        ~RightsRemote()
        {
        }
        #endregion

        #region Other stuff
        /// <summary>
        /// Loads texts, ribbon buttons and columns into the table before FillList. The permission
        /// texts must be set before the first reply is turned into rows.
        /// </summary>
        public override void Init(Boolean fUseLocalTime, STORAGEMODE StorageMode)
        {
            UseLocalTime = fUseLocalTime;

            // Interface
            m_sPermissionUndef = GetResourceString("TXT_RIGHT_STATUS_UNDEF");
            m_sPermissionAllowed = GetResourceString("TXT_RIGHT_STATUS_ALLOWED");
            m_sPermissionForbidden = GetResourceString("TXT_RIGHT_STATUS_FORBIDDEN");

            // Only the two buttons are known to tableRemote_ButtonEvent. Any other ID is ignored
            // there.
            ButtonDescriptionCollection abtRibbonButtons = new ButtonDescriptionCollection();
            abtRibbonButtons.Add(new ButtonDescription(BT_UPDATE, GetResourceString("TXT_UPDATE"), ButtonDescription.BEHAVIOR.IMMEDIATE_ACTION, GetImage16("Update_16.png"), true));
            abtRibbonButtons.Add(new ButtonDescription(BT_REMOVE, GetResourceString("TXT_REMOVE"), ButtonDescription.BEHAVIOR.CHECK_ACTION, GetImage16("Delete_16.bmp"), true));

            // Six visible columns with their widths. The data passed to FillTable has seven rows,
            // because row 0 holds the checkbox mark for MARKCOLUMN.FIRST.
            TupelArrayList tue = new TupelArrayList();
            tue.Add(GetResourceString("TXT_TBL_MODULE"), 85);
            tue.Add(GetResourceString("TXT_TBL_DESCRIPTION"), 225);
            tue.Add(GetResourceString("TXT_TBL_RIGHT"), 100);
            tue.Add(GetResourceString("TXT_TBL_TYPE"), 100);
            tue.Add(GetResourceString("TXT_TBL_GROUP"), 100);
            tue.Add(GetResourceString("TXT_TBL_TIMESTAMP"), 120);
            // With INTERPRETFIRSTCOLUMNASMARK.INTERPRET in FillTable, the first data row is read
            // as the checkbox state, "1" meaning checked.
            table.Initialize("DalveRen", tue, GetResourceString("TXT_TABLE_IS_FILLING"), new string[] { GetResourceString("TXT_RIGHTS_LOCAL") }, 0, abtRibbonButtons, LanlerelGridColor, LanlerelBackColor, null, null, null, EnterpriseTable.MARKCOLUMN.FIRST, EnterpriseTable.MARKSTYLE.CHECKBOXES, EnterpriseTable.CHECKBOXVISIBLE.VISIBLE, String.Empty, EnterpriseTable.HEADERCLICKABLE.CLICKABLE, EnterpriseTable.SELECTABLE.NOTSELECTABLE, EnterpriseTable.SELECTIONMODE.SINGLESELECTION, null);

            // The header shows the host that the node descriptor points to, which is also the host
            // the service client connects to.
            SetHeader(pageHeader, m_NodeDescriptor.Host, GetImage48("Rights_48.bmp"), Color.Black);

            FillList();
        }

        public override void DeInit()
        {
            table.DeInit();
        }

        public override bool CanUpdate()
        {
            return true;
        }

        public override void UpDate()
        {
            FillList();
        }

        public override void Copy()
        {
            table.PutToClipboard(ClipboardFormat, ClipboardFormatDelimiterChar, ClipboardFormatFillChar);
        }

        public override bool CanCopy()
        {
            return table.CanCopy();
        }

        public override void Print()
        {
            table.Print(this.pageHeader.Text, this.pageHeader.Image, PrinterSettings.Bitonal, PrinterSettings.TableHeader, PrinterSettings.Gridlines, PrinterSettings.MarginLeft, PrinterSettings.MarginRight, PrinterSettings.MarginTop, PrinterSettings.MarginBottom);
        }

        public override bool CanPrint()
        {
            return table.CanPrint();
        }

        /// <summary>
        /// Ctrl+Home jumps to the first row and Ctrl+End to the last one. Every other key, and any
        /// key without Control, does nothing.
        /// </summary>
        public override void HandleKey(Keys key, Boolean fControl)
        {
            if (fControl)
            {
                switch (key)
                {
                    case Keys.Home:
                        table.ScrollToRow(0);
                        break;
                    case Keys.End:
                        table.ScrollToRow(table.GetRowsCount() - 1);
                        break;
                    default: break;
                }
            }
        }

        public override void SelectAll()
        {
            table.SelectAll();
        }

        /// <summary>
        /// Only a true fFillList starts a new request. A call made while a request is running is
        /// dropped by FillList.
        /// </summary>
        public override void Refresh(Boolean fFillList, Boolean fUpdateButtons)
        {
            if (fFillList)
            {
                FillList();
            }
        }

        /// <summary>
        /// Any other code, including null, matches no case and gives an empty string.
        /// </summary>
        private string GetPermissionText(string sPermission)
        {
            string s = String.Empty;

            switch (sPermission)
            {
                case "0": s = m_sPermissionUndef; break;
                case "1": s = m_sPermissionAllowed; break;
                case "2": s = m_sPermissionForbidden; break;
            }

            return s;
        }

        /// <summary>
        /// XPath 1.0 literals have no escape character, so the value is wrapped in whichever quote
        /// it does not contain. If it contains both kinds, the value is split at each ' and joined
        /// with concat. Example: a'b"c becomes concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string sValue)
        {
            if (sValue == null) sValue = String.Empty;
            if (sValue.IndexOf('\'') < 0) return "'" + sValue + "'";
            if (sValue.IndexOf('"') < 0) return "\"" + sValue + "\"";
            return "concat('" + sValue.Replace("'", "',\"'\",'") + "')";
        }
        #endregion

        #region NodeControl methods
        /// <summary>
        /// Runs after ExecRightsRemote posts its ready message, and passes control to DoUpdateList.
        /// </summary>
        protected override void Ready()
        {
            DoUpdateList();
        }

        /// <summary>
        /// Starts a background FILL request. The Busy flag allows only one request at a time and is
        /// cleared in DoUpdateList, so a call made while a request is running is dropped
        /// silently.
        /// </summary>
        private void FillList()
        {
            if (!m_cs.Busy)
            {
                FireAction(ActionEventArgs.ActionState.BUSY);
                m_cs.Busy = true;

                // Save marked rows
                m_MarkedRowsTags = new StringArray(table.GetMarkedRowsTags());

                // Interface
                table.StoreSortParams();
                table.SetErrorText(GetResourceString("TXT_TABLE_IS_FILLING"), false);
                pageHeader.WaitCircleState = true;

                // Clears any timeout text left from the last request, because DoUpdateList treats
                // a non-empty Error as a failure.
                m_cs.Error = String.Empty;
                // Reset before the thread starts, so a WaitOne in DoUpdateList can only succeed
                // when this request finishes.
                m_cs.Event.Reset();
                m_cs.ExecControlParam = new ExecControl();
                m_cs.ExecControlParam.Command = ExecControl.COMMAND.FILL;
                StartTickCount();
                // The ExecControl is passed to the thread as its argument and is also kept in
                // m_cs. The worker writes its reply document into it, and DoUpdateList reads that
                // document from there.
                m_cs.Thread = new Thread(new ParameterizedThreadStart(ExecRightsRemote));
                m_cs.Thread.Start(m_cs.ExecControlParam);
            }
        }

        /// <summary>
        /// Starts a background REMOVE request for the marked rows. When nothing is marked, no
        /// thread is started and the page goes back to idle.
        /// </summary>
        private void Remove()
        {
            if (!m_cs.Busy)
            {
                FireAction(ActionEventArgs.ActionState.BUSY);
                m_cs.Busy = true;

                // Save marked rows
                m_MarkedRowsTags = new StringArray(table.GetMarkedRowsTags());
                // The marked rows' cell texts, indexed by row and then column, in the fill layout:
                // column 1 is module and column 5 is group.
                string[,] s2scaMarkedRows = table.GetMarkedRowsContent();

                if (s2scaMarkedRows.GetLength(0) > 0)
                {
                    // Interface
                    table.StoreSortParams();
                    pageHeader.WaitCircleState = true;

                    m_cs.Error = String.Empty;
                    m_cs.Event.Reset();
                    m_cs.ExecControlParam = new ExecControl();
                    m_cs.ExecControlParam.Command = ExecControl.COMMAND.REMOVE;

                    // Starts as null and is passed by ref to every AddRemoveRequest call, so all
                    // removals go into the single document handed to the worker.
                    XmlDocument xdoc = null;

                    // When every row is marked, one wildcard request replaces one request per row.
                    // For example, 3 rows with 3 marked gives a single "*" request.
                    if (s2scaMarkedRows.GetLength(0) == table.GetRowsCount())
                    {
                        // "Remove all" -> Use wildcards
                        XmlEnvelopeHelper.AddRemoveRequest(ref xdoc, "*", "*", "*", "");
                    }
                    else
                    {
                        // Rows show the localized everyone text, so it is turned back into the
                        // service's group name before sending.
                        string sEveryone = GetResourceString("TXT_EVERYONE");
                        // Entry i of this array is taken as the table row of entry i in
                        // s2scaMarkedRows. Both must list the marked rows in the same order.
                        int[] anMarkedRows = table.GetMarkedRows();

                        for (int i = 0; i < s2scaMarkedRows.GetLength(0); i++)
                        {
                            string sModule1 = s2scaMarkedRows[i, 1];
                            string sUserGroup = s2scaMarkedRows[i, 5];
                            if (sUserGroup == sEveryone) sUserGroup = EVERYONE;
                            // The tag was built as name¶cid in DoUpdateList. Part 0 is the right
                            // name, and part 1 is what is sent in the permission argument.
                            string[] saTag = table.GetRowTag(anMarkedRows[i]).Split('¶');
                            string sName = saTag[0];
                            string sPermission = "0";
                            if (saTag.Length != 0)
                            {
                                sPermission = saTag[1];
                            }

                            XmlEnvelopeHelper.AddRemoveRequest(ref xdoc, sModule1, sUserGroup, sName, sPermission);
                        }
                    }

                    m_cs.ExecControlParam.Document1 = xdoc;

                    // Go ahead...
                    StartTickCount();
                    m_cs.Thread = new Thread(new ParameterizedThreadStart(ExecRightsRemote));
                    m_cs.Thread.Start(m_cs.ExecControlParam);
                }
                else
                {
                    // Nothing is marked, so no thread runs. The flag is reset here, because
                    // DoUpdateList will not run for this call.
                    FireAction(ActionEventArgs.ActionState.IDLE);
                    m_cs.Busy = false;
                }
            }
        }

        private void ExecRightsRemote(object obj)
        {
            // Time stamp for the timeout check in DoUpdateList. It is set on the worker thread
            // when the worker begins.
            m_cs.DateTimeThreadStart = DateTime.Now;

            ExecControl.COMMAND cmd = ExecControl.COMMAND.UNKNOWN;
            ExecControl ecp = null;

            // With no argument the command stays UNKNOWN and no service call is made, but the
            // finally block still signals completion.
            if (obj != null)
            {
                ecp = (ExecControl)obj;
                cmd = ecp.Command;
            }

            try
            {
            string serverHost = m_NodeDescriptor.Host;
            int serverPort = Convert.ToInt32(m_NodeDescriptor.Port);
            WS_TECHNOLOGY_TYPE serverTechnologyType = m_NodeDescriptor.WS_Technology;

            // The service client is built from the node descriptor's host, port and technology
            // only when none exists yet.
            if(m_sc == null) m_sc = new LanlerelServiceClient(serverTechnologyType, serverHost, serverPort, "DEM");

                XmlDocument documentOut = new XmlDocument();
                switch (cmd)
                {
                    case ExecControl.COMMAND.FILL:
                        // FILL asks for every module, group and name with "*", and for
                        // descriptions in the m_nLCID language.
                        m_sc.GetRights(System.Environment.MachineName, System.Environment.UserName, "*", "*", "*", m_nLCID.ToString(), ref documentOut);
                        ecp.Document1 = documentOut;
                        break;
                    case ExecControl.COMMAND.REMOVE:
                        m_sc.RemoveRights(System.Environment.MachineName, System.Environment.UserName, ecp.Document1);
                        // After removing, the list is read again in the same run, so the reply
                        // replaces the table as a FILL would.
                        m_sc.GetRights(System.Environment.MachineName, System.Environment.UserName, "*", "*", "*", "*", ref documentOut);
                        ecp.Document1 = documentOut;
                        // The removed rows are gone, so no saved mark should check a row after the
                        // refill.
                        m_MarkedRowsTags.RemoveAll();
                        break;
                    default:
                        break;
                }
            }
            catch (ThreadAbortException te)
            {
                // DoUpdateList aborts the thread on timeout, which lands here. The abort is only
                // logged.
                Console.WriteLine(string.Format("ExecRightsRemote() abort exception: {0}", te.Message));
            }
            catch (LanlerelException de)
            {
                // The error goes into ErrorList, which DoUpdateList checks to show the failure. A
                // failed REMOVE also shows a message box from this worker thread.
                if (cmd == ExecControl.COMMAND.FILL)
                {
                    ecp.ErrorList.Add(GetResourceErrorString(de.ErrorCode, de.MessageStack));
                }
                else
                {
                    ecp.ErrorList.Add(GetResourceErrorString(de.ErrorCode, de.MessageStack));
                    MessageBox.Show(de.MessageStack);
                }
            }
            catch (Exception e)
            {
                if (cmd == ExecControl.COMMAND.FILL)
                {
                    ecp.ErrorList.Add(e.Message);
                }
                else
                {
                    ecp.ErrorList.Add(e.Message);
                    MessageBox.Show(e.Message);
                }
            }
            finally
            {
                // The event is set before the ready message is posted, so the WaitOne in
                // DoUpdateList sees the finished request.
                if (m_sc != null) m_sc.Close();
                m_cs.Event.Set();
                PostReadyMessage(null);
            }
        }

        private void DoUpdateList()
        {
            bool fTimeOut = false;

            // The elapsed time since the worker started is checked against
            // m_cs.TimeSpanThreadTimeOut. Going past it sets the timeout text as the error.
            if ((DateTime.Now - m_cs.DateTimeThreadStart) > m_cs.TimeSpanThreadTimeOut)
            {
                m_cs.Error = GetResourceString("TXT_THREAD_TIMEOUT");
                fTimeOut = true;
            }

            // WaitOne waits at most 1 ms. If the worker has not finished and time has not run out,
            // the method returns without change and Busy stays set.
            if (m_cs.Event.WaitOne(1, false) || fTimeOut)
            {
                if (fTimeOut && m_cs.Thread != null)
                {
                    // The thread is aborted only on timeout. m_cs.Error is then non-empty, so the
                    // error branch below shows the timeout text.
                    m_cs.Thread.Abort();
                }

                // Rows are built only when there is no timeout text and the worker recorded no
                // error.
                if ((String.Compare(m_cs.Error, String.Empty) == 0) && (m_cs.ExecControlParam.ErrorList.Count == 0))
                {
                    try
                    {
                        // Two reply shapes are handled: rights directly under the root, or under a
                        // nested rights element. The description path below follows the same
                        // choice.
                        Boolean fUseSimpleList = (m_cs.ExecControlParam.Document1.SelectSingleNode("rights/rights") == null);
                        XmlNodeList xnl = null;

                        if (fUseSimpleList)
                        {
                            xnl = m_cs.ExecControlParam.Document1.SelectNodes("rights/right");
                        }
                        else
                        {
                            xnl = m_cs.ExecControlParam.Document1.SelectNodes("rights/rights/right");
                        }

                        // An empty result still gets a 7 by 0 array: the mark row plus the six
                        // columns, with no entries.
                        if (xnl.Count == 0)
                        {
                            EnableApplicationsCopyButton(false, false);
                            string[,] s2scaElements = new string[7, 0];
                            table.FillTable(s2scaElements, null, LanlerelBackColors, LanlerelForeColors, EnterpriseTable.PUMPMESSAGES.PUMP, EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.INTERPRET);
                            table.SetHeader(0, 0);
                            table.SetErrorText(GetResourceString("TXT_TABLE_EMPTY"), true);
                        }
                        else
                        {
                            string sEveryone = GetResourceString("TXT_EVERYONE");
                            int i = 0;
                            string sConfiguration = GetResourceString("TXT_RIGHTS_CONF");
                            string sAction = GetResourceString("TXT_RIGHTS_ACTION");
                            // The first index is the column, the second is the row, and there is
                            // one row per right node.
                            string[,] s2scaElements = new string[7, xnl.Count];
                            string[] saTag = new string[xnl.Count];

                            foreach (XmlNode xn in xnl)
                            {
                                // Right
                                string sName = XmlHelper.GetAttribute(xn, "name");
                                // Description
                                string sID = XmlHelper.GetAttribute(xn, "cid");
                                // Module
                                string sModule = XmlHelper.GetAttribute(xn, "module");
                                // Permission
                                string sPermission = XmlHelper.GetAttribute(xn, "permission");
                                // Group
                                string sUserGroup = XmlHelper.GetAttribute(xn, "group");
                                // Timestamp
                                string sTimeStamp = XmlHelper.GetAttribute(xn, "lastchange");

                                // Resolve descriptions
                                string sDescription = String.Empty;
                                string sPath;
                                if (fUseSimpleList)
                                {
                                    // The language is compared as text with m_nLCID, for example
                                    // '9'. Name and module are quoted by ToXPathLiteral, so quotes
                                    // in them do not break the query.
                                    sPath = String.Format("rights/description[@name={0} and @module={1} and @language='{2}']", ToXPathLiteral(sName), ToXPathLiteral(sModule), m_nLCID);
                                }
                                else
                                {
                                    sPath = String.Format("rights/descriptions/description[@name={0} and @module={1} and @language='{2}']", ToXPathLiteral(sName), ToXPathLiteral(sModule), m_nLCID);
                                }
                                XmlNode xnDescription = m_cs.ExecControlParam.Document1.SelectSingleNode(sPath);

                                if (xnDescription != null)
                                {
                                    sDescription = xnDescription.InnerText;
                                }
                                else
                                {
                                    // When there is no description in this language, the numeric
                                    // or text cid is shown instead.
                                    sDescription = sID; // No description found -> use ID as description
                                }

                                // Permission
                                sPermission = GetPermissionText(sPermission);

                                // Group
                                if (sUserGroup == EVERYONE)
                                {
                                    sUserGroup = sEveryone;
                                }

                                // Timestamp
                                sTimeStamp = GetStoredDate(UseLocalTime, sTimeStamp);

                                // Right type
                                string sType = String.Empty;
                                int nValue;
                                // A numeric cid below 40000 is a configuration right, and 40000 or
                                // more is an action right. For example, "120" gives configuration
                                // and "40500" gives action. A cid that does not parse also counts
                                // as configuration.
                                if (Int32.TryParse(sID, out nValue))
                                {
                                    if (nValue < 40000)
                                    {
                                        sType = sConfiguration;
                                    }
                                    else
                                    {
                                        sType = sAction;
                                    }
                                }
                                else
                                {
                                    sType = sConfiguration;
                                }

                                // A row is checked again when its name¶cid tag was among the rows
                                // marked before the request.
                                s2scaElements[0, i] = m_MarkedRowsTags.Contains(String.Format("{0}¶{1}", sName, sID)) ? "1" : "";
                                s2scaElements[1, i] = sModule;
                                s2scaElements[2, i] = sDescription;
                                s2scaElements[3, i] = sPermission;
                                s2scaElements[4, i] = sType;
                                s2scaElements[5, i] = sUserGroup;
                                s2scaElements[6, i] = sTimeStamp;
                                saTag[i] = String.Format("{0}¶{1}", sName, sID);
                                i++;
                            }

                            table.FillTable(s2scaElements, saTag, LanlerelBackColors, LanlerelForeColors, EnterpriseTable.PUMPMESSAGES.PUMP, EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.INTERPRET);
                            // Sorting by the parameters stored before the request keeps the user's
                            // order across refills.
                            table.Sort();

                            EnableApplicationsCopyButton(true, true);
                            StopTickCount();
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure while reading the XML or filling the table is shown as the
                        // table's error text, and the page still returns to idle below.
                        table.SetErrorText(String.Format(GetResourceString("TXT_ERROR"), e.Message), true);
                    }
                }
                else
                {
                    // Errors the worker recorded take priority. Otherwise the timeout text in
                    // m_cs.Error is shown.
                    string sMessage = GetResourceString("TXT_ERROR_LOCAL_SERVER");

                    if (m_cs.ExecControlParam.ErrorList.Count > 0)
                    {
                        table.SetErrorText(String.Format(sMessage, m_cs.ExecControlParam.ErrorListString), true);
                    }
                    else
                    {
                        table.SetErrorText(String.Format(sMessage, m_cs.Error), true);
                    }
                }

                // Reached once the request finished or timed out. It ends the busy state that
                // FillList or Remove set, so new requests are accepted again.
                FireAction(ActionEventArgs.ActionState.IDLE);
                m_cs.Busy = false;
                pageHeader.WaitCircleState = false;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Only events from this page's table are handled. A left click on Update refills, a left
        /// click on Remove removes the marked rows, and a right click refills.
        /// </summary>
        private void tableRemote_ButtonEvent(object sender, ButtonEventArgs e)
        {
            if (sender == table)
            {
                switch (e.Type)
                {
                    case ButtonEventArgs.BUTTONTYPE.LEFT_BUTTON:
                        switch (e.ButtonID)
                        {
                            case BT_UPDATE:
                                FillList();
                                break;
                            case BT_REMOVE:
                                Remove();
                                break;
                        }
                        break;
                    case ButtonEventArgs.BUTTONTYPE.RIGHT_BUTTON:
                        FillList();
                        break;
                }
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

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
            this.pageHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pageHeader.Location = new System.Drawing.Point(10, 3);
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.Size = new System.Drawing.Size(780, 45);
            this.pageHeader.TabIndex = 17;
            this.pageHeader.Text = "TXT_RIGHTS";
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
            this.table.Name = "table";
            this.table.Size = new System.Drawing.Size(780, 545);
            this.table.TabIndex = 18;
            this.table.ButtonEvent += new RentaRo.GUI.EnterpriseManager.ButtonEventHandler(this.tableRemote_ButtonEvent);
            // 
            // RightsRemote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.table);
            this.Controls.Add(this.pageHeader);
            this.Name = "RightsRemote";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
