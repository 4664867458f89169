/*
 * Lists the migratable files of an older installation folder in a table and migrates the marked
 * ones through the native LanlerelMigrationLayer.dll. Init reads the folder from the registry and
 * arms a one-shot timer whose tick calls FillList, which scans fixed subfolders and writes rows
 * whose tags are full file paths. A perform click reaches Migrate, which sorts the marked rows
 * into six lists by their type text and hands them, inside an ExecControl kept in m_cs, to
 * ExecCommand on a worker thread. The worker posts progress codes that Progress turns into
 * progress-bar and hint updates. Its ready message leads through Ready to DoUpdateList, which
 * shows the errors or refills the table. DeInit writes the chosen folder back to the registry.
 */
#region USING DIRECTIVES

using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Reflection;
using System.Drawing;
using RentaRo;
using RentaRo.HelpClasses;
using RentaRo.RegistryClasses;
using RentaRo.LocalStorage;
using RentaRo.ErrorCodes;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.GUI.RibbonControls;
using RentaRo.GUI.FolderBrowser;

#endregion

namespace DalveRen
{
    /// <summary>
    /// Page that lists the migratable files of an older installation folder and migrates the marked
    /// ones on a worker thread through LanlerelMigrationLayer.dll. Progress, completion and errors
    /// come back to the UI thread through the base class's Progress and Ready overrides.
    /// </summary>
    public class Migration : LanlerelNodeControl
    {
        #region CTRUCTORS
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="formMain">Application Main Form</param>
		public Migration(FormMain formMain):
		base(formMain)
		{
            InitializeComponent();
            WndHdl = this;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="formMain">Application Main Form</param>
        /// <param name="nd">Tabs descriptor</param>
        /// <param name="style">Lanlerel Scan appearance</param>
		public Migration(FormMain formMain, NodeDescriptor nd,
                         ProgramStyle style, ClientState state, string sModule) :
		base(formMain, nd, style, state, sModule)
		{
            InitializeComponent();
            WndHdl = this;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="formMain">Application Main Form</param>
        /// <param name="tn">TreeNode decribing Page</param>
        /// <param name="style">Lanlerel Scan appearance</param>
		public Migration(FormMain formMain, TreeNode tn, ProgramStyle style,
                         ClientState state, string sModule) :
		base(formMain, tn, style, state, sModule)
		{
            InitializeComponent();
            WndHdl = this;
        }
        #endregion

        #region CONSTANTS
   
        #region BUTTONS 

		#region BUTTON INDEX

        /// <summary>
        /// Button IDs given to ButtonDescription in Init and matched again in Table_ButtonEvent;
        /// EnableButton, LockButton and ShowButton address the buttons by the same numbers, so each
        /// value must stay unique.
        /// </summary>
        const int BT_UPDATE = 0;
        const int BT_MIGRATION_SELECT = 1;
        const int BT_MIGRATION_PERFORM = 2;
        const int BT_MIGRATION_CANCEL = 3;
                
        #endregion
        #endregion

        #endregion

        #region IMPORTS

        /// <summary>
        /// Called once per worker run with the page's window handle, which Migrate reads on the UI
        /// thread; its return value is not checked.
        /// </summary>
        [DllImport( "LanlerelMigrationLayer.dll",
                    CharSet = CharSet.Ansi,
                    EntryPoint = "LanlerelMigrateSetParentHWnd")]
        private static extern short LanlerelMigrateSetParentHWnd(IntPtr hWnd);

        /// <summary>
        /// The migrate calls below return a short that ExecCommand treats as success when it is 0
        /// and as an error code otherwise; strings are marshalled as ANSI, and every call in this
        /// file passes true for fMessagePump.
        /// </summary>
        [DllImport( "LanlerelMigrationLayer.dll",
                    CharSet = CharSet.Ansi,
                    EntryPoint = "LanlerelMigrateConfiguration")]
        private static extern short LanlerelMigrateConfiguration(
                                        [In] string szTask,
                                        [In] bool fMessagePump);

        /// <summary>
        /// Receives the sub-configuration files from GetSubIDs whose type text is neither the TBX
        /// nor the key text.
        /// </summary>
        [DllImport( "LanlerelMigrationLayer.dll",
                    CharSet = CharSet.Ansi,
                    EntryPoint = "LanlerelMigrateSubConfiguration")]
        private static extern short LanlerelMigrateSubConfiguration(
                                        [In] string szSubId,
                                        [In] bool fMessagePump);

        /// <summary>
        /// Receives the paths of rows typed TXT_MIGRATION_CFG, that is the dpuscan.cfg files found
        /// in the root.
        /// </summary>
        [DllImport( "LanlerelMigrationLayer.dll",
                    CharSet = CharSet.Ansi,
                    EntryPoint = "LanlerelMigrateCfg")]
        private static extern short LanlerelMigrateCfg(
                                        [In] string szCfg,
                                        [In] bool fMessagePump);

        /// <summary>
        /// Receives the paths of the .rgi files found in the root.
        /// </summary>
        [DllImport( "LanlerelMigrationLayer.dll",
                    CharSet = CharSet.Ansi,
                    EntryPoint = "LanlerelMigrateRGI")]
        private static extern short LanlerelMigrateRGI(
                                        [In] string szRGI,
                                        [In] bool fMessagePump);

        [DllImport( "LanlerelMigrationLayer.dll",
                    CharSet = CharSet.Ansi,
                    EntryPoint = "LanlerelMigrateTBX")]
        private static extern short LanlerelMigrateTBX(
                                        [In] string szTBX,
                                        [In] bool fMessagePump);

        /// <summary>
        /// Receives all marked key files at once, joined into one '¶'-separated string by
        /// ExecCommand.
        /// </summary>
        [DllImport( "LanlerelMigrationLayer.dll",
                    CharSet = CharSet.Ansi,
                    EntryPoint = "LanlerelMigrateKeys")]
        private static extern short LanlerelMigrateKeys(
                                        [In] string szTBX,
                                        [In] bool fMessagePump);

        /// <summary>
        /// Used in two steps: with a null buffer it only reports through its return and nSize;
        /// index -1 addresses the summary message and 0 upward the single errors.
        /// </summary>
        [DllImport( "LanlerelMigrationLayer.dll",
                    CharSet = CharSet.Ansi,
                    EntryPoint = "LanlerelMigrateGetLastError")]
        private static extern short LanlerelMigrateGetLastError(int nLine,
                                                           StringBuilder szError,
                                                           ref int nSize);
        #endregion

        #region WINDOWS CONTROLS

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox grpHeader;
        private System.Windows.Forms.Label lblHeader;
        private RentaRo.GUI.EnterpriseManager.PageHeader pageHeader;
        private RentaRo.GUI.EnterpriseManager.EnterpriseTable table;
        /// <summary>
        /// Shown by SelectPath; its Initialized, SelChanged and ValidateFailed events are wired to
        /// the handlers in the folder-browsing region.
        /// </summary>
        private RentaRo.GUI.FolderBrowser.ShellFolderBrowser shellFolderBrowser;
        /// <summary>
        /// One-shot timer armed at the end of Init to build the list after the page has settled.
        /// </summary>
        private System.Windows.Forms.Timer timerStart;
        #endregion

        #region DATA

        /// <summary>
        /// Root of the installation being migrated: read in Init, replaced in SelectPath with a
        /// trailing separator, written back in DeInit. Every scan path in FillList and GetSubIDs is
        /// built from it.
        /// </summary>
        private string   m_sMigrationPath = string.Empty;

        /// <summary>
        /// Stays true until Init finds the DLL next to the executing assembly; while true, Init and
        /// Refresh leave the perform button's enabled and locked state alone.
        /// </summary>
        private bool     m_fLanlerelMigrationLayerMissing = true;

        /// <summary>
        /// wParam codes posted by ExecCommand and decoded in Progress as 0, -1 and -2; the phase
        /// codes 1 to 6 are posted as plain numbers instead.
        /// </summary>
        private IntPtr CMD_RESET_PROGRESS_RANGE = IntPtr.Zero;
        private IntPtr CMD_SET_PROGRESS_VALUE   = (IntPtr)(-1);
        private IntPtr CMD_SET_PROGRESS_RANGE   = (IntPtr)(-2);

        /// <summary>
        /// Tags of the rows marked when FillList last started; new rows whose full path is in here
        /// are marked again, so marks survive a refresh as long as the file path is unchanged.
        /// </summary>
        private StringArray   m_MarkedRowsTags;

        #endregion

        #region PUBLIC METHODS

        #region MIGRATION INTERFACE METHODS
        
        /// <summary>
        /// Initialize Page
        /// </summary>
        /// <param name="fUseLocalTime">true: using local time for database</param>
        /// <param name="StorageMode">database</param>
		public override void Init(bool fUseLocalTime,
                                  RentaRo.Common.Enums.STORAGEMODE StorageMode)
		{
			UseLocalTime = fUseLocalTime;
			m_StorageMode = StorageMode;

            // The DLL is looked for only in the folder of the executing assembly, not on the
            // search path.
            string sPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            m_fLanlerelMigrationLayerMissing = !File.Exists(Path.Combine(sPath, "LanlerelMigrationLayer.dll"));

            // When the value is absent GPPS is given c:\ as its default; any exception is
            // swallowed and leaves m_sMigrationPath at its initial empty string.
            try
            {
                RegistryBase rb =
                    new RegistryBase(Microsoft.Win32.Registry.CurrentUser,
                    "Software\\DalroLor\\modules\\DalveRen\\");
                rb.Open(RegistryBase.OPEN_MODE.READ);
                m_sMigrationPath = rb.GPPS("MigrationPath", "c:\\");
                rb.Close();
            }
            catch
            {
            }

            // RibbonButtons
            ButtonDescriptionCollection btd = new ButtonDescriptionCollection();

            // ** button **
            btd.Add(new ButtonDescription(  BT_UPDATE,
                                            GetResourceString("TXT_UPDATE"),
                                            ButtonDescription.BEHAVIOR.NORMAL,
                                            GetImage16("Update_16.png"),
                                            true));
            // ** button **
            btd.Add(new ButtonDescription(  BT_MIGRATION_SELECT,
                                            GetResourceString("TXT_SELECT_MIGRATION"),
                                            ButtonDescription.BEHAVIOR.NORMAL,
                                            GetImage16("OpenFolder_16.bmp"),
                                            true));
            // ** button **
            if (m_fLanlerelMigrationLayerMissing == true)
            {
                btd.Add(new ButtonDescription(  BT_MIGRATION_PERFORM,
                                                GetResourceString("TXT_PERFORM_MIGRATION"),
                                                ButtonDescription.BEHAVIOR.SERVER_FUNCTION,
                                                GetImage16("ProfilesOld_16.bmp"),
                                                true));
            }
            else
            {
                btd.Add(new ButtonDescription(  BT_MIGRATION_PERFORM,
                                                GetResourceString("TXT_PERFORM_MIGRATION"), 
                                                ButtonDescription.BEHAVIOR.LOCAL_FUNCTION,
                                                GetImage16("ProfilesOld_16.bmp"),
                                                true));
            }
            // ** button **
            btd.Add(new ButtonDescription(  BT_MIGRATION_CANCEL,
                                            GetResourceString("TXT_CANCEL_MIGRATION"),
                                            ButtonDescription.BEHAVIOR.CANCEL_BUTTON,
                                            GetImage16("TurnOff_16.bmp"),
                                            false));
                                    
            TupelArrayList tal = new TupelArrayList();
            tal.Add(GetResourceString("TXT_TBL_NAME"), 130);
            tal.Add(GetResourceString("TXT_TBL_TYPE"), 230);

            string[] saLastColumn = new string[1];
            saLastColumn[0] = GetResourceString("TXT_MIGRATION_CONF_PROFILE");

            // FillList reads table.Checked, the state of the visible checkbox, to decide whether
            // files from GetSubIDs get rows; MULTI marking lets several rows go into one migration
            // run.
            table.Initialize("DalveRen",
                            tal,
                            GetResourceString("TXT_TABLE_EMPTY"),
                            saLastColumn,
                            0,
                            btd,
                            LanlerelGridColor,
                            LanlerelBackColor,
                            null,
                            null,
                            null,
                            EnterpriseTable.MARKCOLUMN.SHOW,
                            EnterpriseTable.MARKSTYLE.MULTI,
                            EnterpriseTable.CHECKBOXVISIBLE.VISIBLE,
                            GetResourceString("TXT_MIGRATION_SHOW_SUBIDS"),
                            EnterpriseTable.HEADERCLICKABLE.YES,
                            EnterpriseTable.SELECTABLE.YES,
                            EnterpriseTable.SELECTIONMODE.NO_OWNERDRAW,
                            null);

            // The header shows the current folder; SelectPath sets it again after a new choice.
            SetHeader(pageHeader, m_sMigrationPath, GetImage48("Migration_48.bmp"), Color.Black);

            // While the client is not idle the perform button starts disabled and locked; Refresh
            // later sets both from the client state. Nothing is changed here when the DLL is
            // missing.
            if ((_ClientState.State != CLIENTSTATE.IDLE) &&
                (m_fLanlerelMigrationLayerMissing == false))
            {
                // erst durch Refresh enablen
                table.EnableButton(BT_MIGRATION_PERFORM, false);
                table.LockButton(BT_MIGRATION_PERFORM, true);
            }

            // craziness : initialisierung wird wohl zuerst die ursprünglichen
            // defaults anzeigen. Nach dem initial Settle des TableControls soll
            // die Liste erzeugt werden.
            InitState = true;
            // InitState gates FillList and table_ListEvent; the timer defers the first FillList
            // until after Init has returned.
            timerStart.Enabled = true;
        }

        private void timerStart_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped before FillList because FillTable pumps messages, and a
            // still-running timer could tick again and start a second fill inside the first.
            timerStart.Stop();
            timerStart.Enabled = false;
            FillList();
        }

        /// <summary>
        /// Deinitialize page and save user settings (splitter positions, etc)
        /// </summary>
        public override void DeInit()
        {
            // CREATE mode makes the key if it is absent; any failure is swallowed so table.DeInit
            // below still runs.
            try
            {
                RegistryBase rb = new RegistryBase(Microsoft.Win32.Registry.CurrentUser,
                    "Software\\DalroLor\\modules\\DalveRen\\");
                rb.Open(RegistryBase.OPEN_MODE.CREATE);
                rb.SPPS("MigrationPath", m_sMigrationPath);
                rb.Close();
            }
            catch
            {
            }

            table.DeInit();
        }

        /// <summary>
        /// Refresh Page
        /// </summary>
        /// <param name="fLocalTime">true: using local time for database query (relative dates like "today", "time span", etc)</param>
        /// <param name="fForce">Refresh all items independent from ListChanged Argument</param>
        public override void Refresh(bool fLocalTime, bool fForce)
        {
            // Both parameters are ignored; only the client state matters.
            bool fIDLE = (_ClientState.State == CLIENTSTATE.IDLE);

            // With the DLL present, the perform button is usable only while the client state is
            // IDLE and locked otherwise; without it the button keeps the state Init gave it.
            if (m_fLanlerelMigrationLayerMissing == false)
            {
                // Lock/Unlock buttons
                table.LockButton(BT_MIGRATION_PERFORM, fIDLE == false);
                table.EnableButton(BT_MIGRATION_PERFORM, fIDLE);
            }
        }

        /// <summary>
        /// Query if page can be updated
        /// </summary>
        /// <returns>true if page can be updated</returns>
        public override bool CanUpdate()
        {
            // The list can be rebuilt at any time; UpDate just reruns FillList, which does nothing
            // until Init has set InitState.
            return true;
        }
        
        /// <summary>
        /// Update page
        /// </summary>
        public override void UpDate()
        {
            FillList();
        }

        /// <summary>
        /// Handle Key
        /// </summary>
        /// <param name="key">key</param>
        public override void HandleKey(Keys key, bool fControl)
        {
            // Only Ctrl+Home and Ctrl+End act, scrolling to the first and last row; on an empty
            // table the End case passes -1 to ScrollToRow.
            if (fControl == true)
            {
                switch (key)
                {
                    case    Keys.Home:
                            table.ScrollToRow(0);
                            break;
                    case    Keys.End:
                            table.ScrollToRow(table.GetRowsCount() - 1);
                            break;
                    default:
                            break;

                }
            }
        }

        /// <summary>
        /// Select all Entries in a list
        /// </summary>
        public override void SelectAll()
        {
            table.SelectAll();
        }

        #endregion
        #endregion

        #region PRVATE METHODS

        #region FillList

        /// <summary>
        /// Collects sub-configuration files by extension, each from the subfolder of the same name,
        /// except .tbx from the root itself and .key from EXT next to .ext. Files are added as
        /// found, so an exception in one folder skips the remaining lookups but keeps what was
        /// already gathered; the result may be empty, never null.
        /// </summary>
        private UniqueStringArray GetSubIDs()
        {
            
            UniqueStringArray gsa = new UniqueStringArray();
            
            try
            {

                AdvPath ap = new AdvPath(m_sMigrationPath);
                gsa.Add(ap.GetFiles(".tbx", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "CLA" + @"\");
                gsa.Add(ap.GetFiles(".cla", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "BAR" + @"\");
                gsa.Add(ap.GetFiles(".bar", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "BTE" + @"\");
                gsa.Add(ap.GetFiles(".bte", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "BRO" + @"\");
                gsa.Add(ap.GetFiles(".bro", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "COL" + @"\");
                gsa.Add(ap.GetFiles(".col", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "DSP" + @"\");
                gsa.Add(ap.GetFiles(".dsp", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "EXT" + @"\");
                gsa.Add(ap.GetFiles(".ext", true, true, true));

                // EXT is read twice. FillList turns each extension into a TXT_CONF_ resource key,
                // so .key files get the TXT_CONF_KEY type text, which Migrate routes to the key
                // list.
                ap = new AdvPath(m_sMigrationPath + @"\" + "EXT" + @"\");
                gsa.Add(ap.GetFiles(".key", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "INF" + @"\");
                gsa.Add(ap.GetFiles(".inf", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "STA" + @"\");
                gsa.Add(ap.GetFiles(".sta", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "OCR" + @"\");
                gsa.Add(ap.GetFiles(".ocr", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "MOD" + @"\");
                gsa.Add(ap.GetFiles(".mod", true, true, true));

                ap = new AdvPath(m_sMigrationPath + @"\" + "UDD" + @"\");
                gsa.Add(ap.GetFiles(".udd", true, true, true));
            }
            catch
            {
            }

            return gsa;
        }

        /// <summary>
        /// Rebuilds the table from the folder: it snapshots the marked rows, scans the root, 2DO
        /// and GetSubIDs, writes one row per file and restores marks by path. Rows go in the order
        /// RGI, CFG, 2DO, then sub IDs when table.Checked is set, and the tag list gsH follows the
        /// same order, so row i is tagged with the full path of its file.
        /// </summary>
        private void FillList()
        {
            StartTickCount();

            if (InitState == true)
            {
                // Taken before FillTable replaces the rows, since afterwards the old marks are
                // gone.
                m_MarkedRowsTags = new StringArray(table.GetMarkedRowsTags());

                lblHeader.Text = GetResourceString("TXT_MIGRATION");
                SetHeader(lblHeader, m_sMigrationPath, Color.Black);

                // The wait circle is cleared again once the table has been filled or cleared
                // below.
                pageHeader.WaitCircleState = true;

                // Sort parameters are stored before the rows are replaced; table.Sort follows
                // FillTable below.
                table.StoreSortParams();

                AdvPath ap = new AdvPath(m_sMigrationPath + @"\" + "2DO" + @"\");
                UniqueStringArray gs2do = new UniqueStringArray();
                UniqueStringArray gsSubIDs = GetSubIDs();
                UniqueStringArray gsRGI = new UniqueStringArray();
                UniqueStringArray gsCFG = new UniqueStringArray();
                // A folder without 2DO (e.g. the default c:\ before one was chosen) is no installation
                // and lists no files of its own.
                try
                {
                    // All three scans share one try: an IOException from the 2DO lookup also skips
                    // the RGI and dpuscan.cfg lookups in the root.
                    gs2do.Add(ap.GetFiles(".2do", true, true, true));
                    ap = new AdvPath(m_sMigrationPath + @"\");
                    gsRGI.Add(ap.GetFiles(".rgi", true, true, true));
                    // Matched by file-name mask rather than extension, so only files named
                    // dpuscan.cfg are listed.
                    gsCFG.Add(ap.GetFilesByMask("dpuscan.cfg", true, true));
                }
                catch (IOException)
                {
                }

                // Concatenated in the same order in which the rows are written below.
                UniqueStringArray gsH = 
                    gsRGI + gsCFG + gs2do + gsSubIDs;

                int    nI = 0;
                // The content array is indexed [column, row]: column 0 holds the mark ("1" or
                // empty), 1 the file name without extension, 2 the type text Migrate later
                // compares. With 2 RGI, 1 CFG and 3 2DO files and sub IDs hidden it is [3, 6].
                string[,] saTableContent = new string[0,0];
           
                if (table.Checked == true)
                {
                    saTableContent = new string[ 3, gsCFG.Count + gsRGI.Count + gs2do.Count + gsSubIDs.Count];
                }
                else
                {
                    saTableContent = new string[ 3, gsCFG.Count + gsRGI.Count + gs2do.Count];
                }
            
                string sType = GetResourceString("TXT_MIGRATION_RGI");
                foreach (string s in gsRGI)
                {
                    ap = new AdvPath(s);
                    // A row is marked again when its full path was among the tags marked before
                    // the refill.
                    saTableContent[0,nI] = (m_MarkedRowsTags.Contains(s) == true) ? "1" : "";
                    saTableContent[1,nI] = ap.FileNameWithoutExtension;
                    saTableContent[2,nI] = sType;
                    nI++;
                }

                sType = GetResourceString("TXT_MIGRATION_CFG");
                foreach (string s in gsCFG)
                {
                    ap = new AdvPath(s);
                    saTableContent[0,nI] = (m_MarkedRowsTags.Contains(s) == true) ? "1" : "";
                    saTableContent[1,nI] = ap.FileNameWithoutExtension;
                    saTableContent[2,nI] = sType;
                    nI++;
                }

                sType = GetResourceString("TXT_MIGRATION_CONFIGURATION");
                foreach (string s in gs2do)
                {
                    ap = new AdvPath(s);
                    saTableContent[0,nI] = (m_MarkedRowsTags.Contains(s) == true) ? "1" : "";
                    saTableContent[1,nI] = ap.FileNameWithoutExtension;
                    saTableContent[2,nI] = sType;
                    nI++;
                }

                if (table.Checked == true)
                {
                    foreach (string s in gsSubIDs)
                    {
                        ap = new AdvPath(s);
                        // The type text comes from the extension: x.tbx gives TXT_CONF_TBX and
                        // y.key gives TXT_CONF_KEY; Migrate matches these two texts and sends
                        // every other sub ID to LanlerelMigrateSubConfiguration.
                        string sKey = string.Format("TXT_CONF_{0}", ap.ExtentionWithoutDot.ToUpper());
                        saTableContent[0,nI] = (m_MarkedRowsTags.Contains(s) == true) ? "1" : "";
                        saTableContent[1,nI] = ap.FileNameWithoutExtension;
                        saTableContent[2,nI] = GetResourceString(sKey);
                        nI++;
                    }
                }

                // nI counts the rows written; with none, the table is cleared and the copy command
                // disabled instead of filling an empty array.
                if (nI > 0)
                {
                    // PUMPMESSAGES lets the UI process messages during the fill;
                    // INTERPRETFIRSTCOLUMNASMARK turns column 0 into the row marks.
                    table.FillTable(saTableContent,
                                    gsH.ToStringArray(),
                                    LanlerelBackColors, LanlerelForeColors,
                                    EnterpriseTable.PUMPMESSAGES.YES,
                                    EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.YES);

                    table.Sort();

                    EnableApplicationsCopyButton(true, true);
                }
                else
                {
                    EnableApplicationsCopyButton(false, false);

                    table.ClearTable();
                }

                pageHeader.WaitCircleState = false;

                StopTickCount();
            }
        }

        #endregion

        #region TABLE EVENT

        /// <summary>
        /// Only events from this page's table are handled. SERVERFUNCTION events are dispatched by
        /// button ID, while any LOCALFUNCTION event, whichever button raised it, just rebuilds the
        /// list.
        /// </summary>
        private void Table_ButtonEvent(object sender, ButtonEventArgs e)
        {
            if (sender == table)
            {
                switch (e.Type)
                {
                    case    ButtonEventArgs.BUTTONTYPE.SERVERFUNCTION:
                            switch (e.ButtonID)
                            {
                                default:
                                        break;
                                // update
                                case    Migration.BT_UPDATE:
                                        FillList();
                                        break;
                                // select migration
                                case    Migration.BT_MIGRATION_SELECT:
                                        SelectPath();
                                        break;
                               // perform migration
                                case    Migration.BT_MIGRATION_PERFORM:
                                        Migrate(null);
                                        break;
                                // cancel migration
                                case    Migration.BT_MIGRATION_CANCEL:
                                        // This only sets the flag ExecCommand checks before each
                                        // item, so a native call already running finishes first;
                                        // the button is disabled to show the request was taken,
                                        // and Ready hides it when the worker ends.
                                        m_cs.ExecControlParam.CancelOperation = true;
                                        table.EnableButton(BT_MIGRATION_CANCEL, false);
                                        break;
                            }
                            break;

                    case    ButtonEventArgs.BUTTONTYPE.LOCALFUNCTION:
                            FillList();
                            break;
                }
            }
        }

        /// <summary>
        /// Execute Migration
        /// </summary>
        /// <param name="Single2DoFiles">Execute Migration for single files</param>
        private void Migrate(StringArray Single2DoFiles)
        {
            // Execute via ButtonEvent
            if (Single2DoFiles == null)
            {
                // get marked Rows
	            string[,] saMessage = table.GetMarkedRowsContent();
                // Row nI of the marked content is paired with naCorVis[nI] to fetch its tag; this
                // content is indexed [row, column], unlike the array FillList builds.
                int[]     naCorVis = table.GetMarkedRows();

                StringArray gsCfgList = new StringArray();
                StringArray gsSubIdList = new StringArray();
                StringArray gsProfileList = new StringArray();
                StringArray gsRGIList = new StringArray();
                StringArray gsTBXList = new StringArray();
                StringArray gsKeyList = new StringArray();

                // Rows are routed by comparing their type column with the same resource strings
                // FillList wrote, so these keys must change in both places; if two texts are
                // equal, the earlier branch wins.
                string sConfiguration = GetResourceString("TXT_MIGRATION_CONFIGURATION");
                string sConfigurationCfg = GetResourceString("TXT_MIGRATION_CFG");
                string sConfigurationRGI = GetResourceString("TXT_MIGRATION_RGI");

                string sConfTBX = GetResourceString("TXT_CONF_TBX");
                string sConfUSR = GetResourceString("TXT_CONF_KEY");

                for (int nI = 0; nI < saMessage.GetLength(0); nI++)
                {
                    string sTag = table.GetRowTag(naCorVis[nI]);

                    string sType = saMessage[nI,2];
                    if (sType == sConfiguration)
                    {
                        gsCfgList.Add(sTag);
                    }
                    else if (sType == sConfigurationRGI)
                    {
                        gsRGIList.Add(sTag);
                    }
                    else if (sType == sConfigurationCfg)
                    {
                        gsProfileList.Add(sTag);
                    }
                    else if (sType == sConfTBX)
                    {
                        gsTBXList.Add(sTag);
                    }
                    else if (sType == sConfUSR)
                    {
                        gsKeyList.Add(sTag);
                    }
                    else
                    {
                        // Every other sub-ID type, such as the CLA or STA files, ends up in the
                        // sub-configuration list.
                        gsSubIdList.Add(sTag);
                    }
                }

                // The worker starts only when at least one row was routed; with nothing marked the
                // click has no effect.
                if (gsCfgList.Count > 0 || 
                    gsSubIdList.Count > 0 ||
                    gsProfileList.Count > 0 ||
                    gsRGIList.Count > 0 ||
                    gsTBXList.Count > 0 ||
                    gsKeyList.Count > 0)
                {
                    // The page goes busy before the thread starts: only the cancel button stays
                    // enabled, and Ready reverses this when the worker reports back.
                    table.ShowButton(BT_MIGRATION_CANCEL, true);
                    table.EnableControls(false, BT_MIGRATION_CANCEL);
                    FireAction(ActionEventArgs.ActionState.BUSY);
                    m_cs.Busy = true;
                    pageHeader.WaitCircleState = true;
                
                    // Error and Event are cleared before the thread starts, because DoUpdateList
                    // reads both and would otherwise see the previous run's result.
                    m_cs.Error = string.Empty;
                    m_cs.Event.Reset();
				
				    m_cs.ExecControlParam = new ExecControl();
				    m_cs.ExecControlParam.Command = ExecControl.COMMAND.UNKNOWN;
                    m_cs.ExecControlParam.List1 = gsCfgList;
                    m_cs.ExecControlParam.List2 = gsSubIdList;
                    m_cs.ExecControlParam.List3 = gsRGIList;
                    m_cs.ExecControlParam.List4 = gsProfileList;
                    m_cs.ExecControlParam.List5 = gsTBXList;
                    m_cs.ExecControlParam.List6 = gsKeyList;
                    // The handle is read here on the UI thread; ExecCommand passes it to
                    // LanlerelMigrateSetParentHWnd.
                    m_cs.ExecControlParam.hWnd  = this.Handle;

                    // m_cs.ExecControlParam is shared: the worker fills its ErrorList and reads
                    // CancelOperation, while Progress and DoUpdateList read its lists on the UI
                    // thread.
                    m_cs.Thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ExecCommand));
                    m_cs.Thread.Start(m_cs.ExecControlParam);
                }
            }
            // execute for single file
            else
            {
                // Drag-and-drop path: the given .2do paths become the configuration list and the
                // other five lists are null, which ExecCommand skips. There is no emptiness check
                // here, so an empty list still starts a worker, which sets a progress range of 0.
                table.ShowButton(BT_MIGRATION_CANCEL, true);
                table.EnableControls(false, BT_MIGRATION_CANCEL);
                FireAction(ActionEventArgs.ActionState.BUSY);
                m_cs.Busy = true;
                pageHeader.WaitCircleState = true;
                
                m_cs.Error = string.Empty;
                m_cs.Event.Reset();
				
				m_cs.ExecControlParam = new ExecControl();
				m_cs.ExecControlParam.Command = ExecControl.COMMAND.UNKNOWN;
                m_cs.ExecControlParam.List1 = Single2DoFiles;
                m_cs.ExecControlParam.List2 = null;
                m_cs.ExecControlParam.List3 = null;
                m_cs.ExecControlParam.List4 = null;
                m_cs.ExecControlParam.List5 = null;
                m_cs.ExecControlParam.List6 = null;
                m_cs.ExecControlParam.hWnd  = this.Handle;

                m_cs.Thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ExecCommand));
                m_cs.Thread.Start(m_cs.ExecControlParam);
            }
        }

        /// <summary>
        /// Builds one string per native message. Slot 0 holds the summary message when there is one,
        /// and the individual errors follow it.
        /// </summary>
        private string[] GetLastErrorFromMigrationLayer()
        {
            string[] sa = new string[0];

            int nLength = 0;
            // With a null buffer, the return for index 0 is taken as the number of single errors
            // and the return for index -1 as the summary indicator; nLength receives the buffer
            // size the query needs.
            short nErrors = LanlerelMigrateGetLastError(0, null, ref nLength);
            short nMessage = LanlerelMigrateGetLastError(-1, null, ref nLength);

            // One slot for the summary when nMessage is positive, plus one per error: nMessage 1
            // and nErrors 2 give three slots, with the summary in 0 and the errors in 1 and 2.
            // With nMessage 0 the errors start at slot 0.
            sa = new string[Math.Min((int)nMessage, 1) + nErrors];

            if (nMessage > 0)
            {
                // The length from the -1 query above is reused as the buffer capacity.
                StringBuilder sb = new StringBuilder(nLength);
                LanlerelMigrateGetLastError(-1, sb, ref nLength);
                sa[0] = sb.ToString();
            } 

            for (int nI = 0; nI < nErrors; nI++)
            {
                // Each error is read in two calls: first to get its length into nLength, then into
                // a buffer of that capacity.
                LanlerelMigrateGetLastError(nI, null, ref nLength);
                StringBuilder sb = new StringBuilder(nLength);
                LanlerelMigrateGetLastError(nI, sb, ref nLength);
                // get error message
                sa[sa.Length - nErrors + nI] = sb.ToString();
            }

            return sa;
        }

        /// <summary>
        /// Worker-thread body: migrates the lists in a fixed order (configurations, sub IDs, RGIs,
        /// profiles, TBX files, keys), posting progress to the UI thread and collecting failures in
        /// ecp.ErrorList. Cancellation is checked before each item. The finally block signals
        /// m_cs.Event and posts the ready message, in that order, whatever happens in the try.
        /// </summary>
        private void ExecCommand(object obj)
        {
            // Start time for the timeout test in DoUpdateList.
            m_cs.DateTimeThreadStart = System.DateTime.Now;
            ExecControl ecp = null;

            if (obj != null)
            {
	            ecp = (ExecControl) obj;
            }
            try
            {
                // The range is the total number of items across all lists: 2 configurations and 3
                // RGIs give 5.
                int nTotalMaximumCount = 0;
            
                #region CONFIGURATION PHASE
            
                if (ecp.List1 != null)
                {
                    nTotalMaximumCount += ecp.List1.Count;
                }
                if (ecp.List2 != null)
                {
                    nTotalMaximumCount += ecp.List2.Count;
                }
                if (ecp.List3 != null)
                {
                    nTotalMaximumCount += ecp.List3.Count;
                }
                if (ecp.List4 != null)
                {
                    nTotalMaximumCount += ecp.List4.Count;
                }
                if (ecp.List5 != null)
                {
                    nTotalMaximumCount += ecp.List5.Count;
                }
                if (ecp.List6 != null)
                {
                    nTotalMaximumCount += ecp.List6.Count;
                }

                PostProgressMessage(null, CMD_SET_PROGRESS_RANGE, (IntPtr)nTotalMaximumCount);
                int nCounter=0;

                // message table
                ErrorMessage em = new ErrorMessage();

                LanlerelMigrateSetParentHWnd(ecp.hWnd);
                #region MIGRATE CONFIGURATION
            
                bool fCalculateFirstExecTime = true;

                // List1 is read without a null check; both Migrate paths set it to a list.
                for (int nI = 0; nI < ecp.List1.Count &&
		                            ecp.CancelOperation == false; nI++)
                {
                    string sTask = ecp.List1[nI].ToString();

                    // Phase code 1 with the item index lets Progress show that item's path as a
                    // hint.
                    PostProgressMessage(null, (IntPtr)1, (IntPtr)nI);

                    // Calculate Suggested Timeout by executing first call
                    // + send Progress message
                    DateTime dtBegin = System.DateTime.Now;
                        short nResult = LanlerelMigrateConfiguration(sTask, true);
                    TimeSpan tmsp = System.DateTime.Now - dtBegin;
                    PostProgressMessage(null, CMD_SET_PROGRESS_VALUE, (IntPtr) (++nCounter));

                    // Configuration failures take their text from the DLL's own error buffer; the
                    // later phases build "message¶path" from the return code instead.
                    if (nResult != 0)
                    {
                        ecp.ErrorList.Add(GetLastErrorFromMigrationLayer());
                    }

                    // Set first Exec Time outside func
                    // TimeOut = TimeSpan * 1.5 * MaxProgress
                    if (fCalculateFirstExecTime == true)
                    {
                        // The timeout is the first configuration's duration times 1.5 times the
                        // item count: 400 ms and 5 items give 3000 ms. Only this loop sets it, so
                        // a run without configurations keeps whatever value m_cs held before.
                        m_cs.TimeSpanThreadTimeOut = new TimeSpan(0, 0, 0, 0, 
                                                                  Convert.ToInt32(tmsp.TotalMilliseconds * 1.5 * nTotalMaximumCount));
                        fCalculateFirstExecTime = false;
                    }
                }

                #endregion

                #region MIGRATE SubConfigurations

                if (ecp.List2 != null)
                {
                    for (int nI = 0; nI < ecp.List2.Count &&
		                            ecp.CancelOperation == false; nI++)
                    {
            	        string sTask = ecp.List2[nI].ToString();

                        PostProgressMessage(null, (IntPtr)2, (IntPtr)nI);
		

                        short nResult = LanlerelMigrateSubConfiguration(sTask, true);

                        if (nResult != 0)
                        {
                            // The '¶' separator lets GetErrorListString format the code's message
                            // and the file path with TXT_ERROR_IN.
                            ecp.ErrorList.Add(string.Format("{0}¶{1}", em.GetMessage(nResult), sTask));
                        }

                        PostProgressMessage(null, CMD_SET_PROGRESS_VALUE, (IntPtr) (++nCounter));
                    }
                }

                #endregion

                #region MIGRATE RGIs

                if (ecp.List3 != null)
                {
                    for (int nI = 0; nI < ecp.List3.Count &&
		                            ecp.CancelOperation == false; nI++)
                    {
                        string sTask = ecp.List3[nI].ToString();

                        PostProgressMessage(null, (IntPtr)3, (IntPtr)nI);

                        short nResult = LanlerelMigrateRGI(sTask, true);

                        if (nResult != 0)
                        {
                            ecp.ErrorList.Add(string.Format("{0}¶{1}", em.GetMessage(nResult), sTask));
                        }

                        PostProgressMessage(null, CMD_SET_PROGRESS_VALUE, (IntPtr) (++nCounter));
                    }

                }
                #endregion

                #region MIGRATE Profiles

                if (ecp.List4 != null)
                {
                    for (int nI = 0; nI < ecp.List4.Count &&
		                            ecp.CancelOperation == false; nI++)
                    {
            	        string sTask = ecp.List4[nI].ToString();

                        PostProgressMessage(null, (IntPtr)4, (IntPtr)nI);

                        short nResult = LanlerelMigrateCfg(sTask, true);

                        if (nResult != 0)
                        {
                            ecp.ErrorList.Add(string.Format("{0}¶{1}", em.GetMessage(nResult), sTask));
                        }

                        PostProgressMessage(null, CMD_SET_PROGRESS_VALUE, (IntPtr) (++nCounter));
                    }
                }

                #endregion

                #region MIGRATE TBXs

                if (ecp.List5 != null)
                {
                    for (int nI = 0; nI < ecp.List5.Count &&
		                            ecp.CancelOperation == false; nI++)
                    {
                        string sTask = ecp.List5[nI].ToString();

                        PostProgressMessage(null, (IntPtr)5, (IntPtr)nI);

                        short nResult = LanlerelMigrateTBX(sTask, true);

                        if (nResult != 0)
                        {
                            ecp.ErrorList.Add(string.Format("{0}¶{1}", em.GetMessage(nResult), sTask));
                        }

                        PostProgressMessage(null, CMD_SET_PROGRESS_VALUE, (IntPtr) (++nCounter));
                    }
                }
                #endregion

                #region MIGRATE KEYS

                // Keys go to the DLL in one call, not one per file, and the cancel flag is checked
                // once before it.
                if (ecp.List6 != null && ecp.List6.Count > 0)
                {
                    if (ecp.CancelOperation == false)
                    {
                        // The paths are joined with '¶' and given a trailing one: keys a and b
                        // give "a¶b¶".
                        string sTask = ecp.List6.GetSeparatedList('¶');
                        sTask += "¶";

                        // Index 0 is posted, so the hint shows only the first key path.
                        PostProgressMessage(null, (IntPtr)6, (IntPtr)0);

                        short nResult = LanlerelMigrateKeys(sTask, true);

                        if (nResult != 0)
                        {
                            // The task string holds every key path, so after splitting on '¶'
                            // GetErrorListString shows only the first one in TXT_ERROR_IN.
                            ecp.ErrorList.Add(string.Format("{0}¶{1}", em.GetMessage(nResult), sTask));
                        }

                        PostProgressMessage(null, CMD_SET_PROGRESS_VALUE, (IntPtr)(++nCounter));
                    }
                }

                #endregion
             
                #endregion

                // Code 0 makes Progress clear the hint and hide the bar.
                PostProgressMessage(null, CMD_RESET_PROGRESS_RANGE, IntPtr.Zero);
            }
            catch (Exception ex)
            {
                // An exception ends all remaining phases; its message joins the per-item errors
                // that DoUpdateList shows.
                ecp.ErrorList.Add(ex.Message);
            }
            finally
            {
                // Set before the ready message is posted, so DoUpdateList, run from Ready, sees
                // the run as done within its 1 ms wait.
                m_cs.Event.Set();
                PostReadyMessage(null);
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker's ready message: it hides the cancel button,
        /// evaluates the run in DoUpdateList, then re-enables the table controls Migrate disabled.
        /// </summary>
        protected override void Ready()
        {
            table.ShowButton(BT_MIGRATION_CANCEL, false);
            DoUpdateList();
            table.EnableControls(true, null);
        }

        /// <summary>
        /// Decodes the messages ExecCommand posts: the negative codes and 0 drive the header's
        /// progress bar, and 1 to 6 show the path being migrated by indexing lParam into the
        /// matching list of m_cs.ExecControlParam, the same object the worker reads.
        /// </summary>
        protected override void Progress(IntPtr wParam, IntPtr lParam)
        {
            switch ((int) wParam)
            {
                // lParam is the item total; the value restarts at 0 and the bar is shown.
                case    -2:    //CMD_SET_PROGRESS_RANGE
                        pageHeader.ProgressMin = 0;
                        pageHeader.ProgressMax = (int) lParam;
                        pageHeader.ProgressValue = 0;
                        pageHeader.EnableProgress = true;
                        break;

                case    -1:    //CMD_SET_PROGRESS_VALUE
                        pageHeader.ProgressValue = (int) lParam;
                        break;

                case    0:     //CMD_RESET_PROGRESS_RANGE
                        FireAction(ActionEventArgs.ActionState.HINT, "");
                        pageHeader.EnableProgress = false;
                        break;

                case    1:     //CMD_EXECUTING_IMPORT_CONFIGURATION
                        FireAction(ActionEventArgs.ActionState.HINT, m_cs.ExecControlParam.List1[(int) lParam].ToString());
                        break;

                case    2:     //CMD_EXECUTING_IMPORT_SUBCONFIGURATION
                        FireAction(ActionEventArgs.ActionState.HINT, m_cs.ExecControlParam.List2[(int) lParam].ToString());
                        break;

                case    3:     //CMD_EXECUTING_IMPORT_RGIS
                        FireAction(ActionEventArgs.ActionState.HINT, m_cs.ExecControlParam.List3[(int) lParam].ToString());
                        break;

                case    4:     //CMD_EXECUTING_IMPORT_PROFILES
                        FireAction(ActionEventArgs.ActionState.HINT, m_cs.ExecControlParam.List4[(int) lParam].ToString());
                        break;

                case    5:     //CMD_EXECUTING_IMPORT_TBX
                        FireAction(ActionEventArgs.ActionState.HINT, m_cs.ExecControlParam.List5[(int) lParam].ToString());
                        break;

                // The key phase posts index 0, so this shows the first key path.
                case    6:     //CMD_EXECUTING_IMPORT_KEYS
                        FireAction(ActionEventArgs.ActionState.HINT, m_cs.ExecControlParam.List6[(int) lParam].ToString());
                        break;

                default:
                        break;
            }
        }
 
        /// <summary>
        /// When the run has finished or has exceeded m_cs.TimeSpanThreadTimeOut, aborts a timed-out
        /// thread, then either refills the list on success or shows the errors, and finally clears
        /// the busy state. If neither holds, it returns with the page still busy.
        /// </summary>
        private void DoUpdateList()
        {
            bool fTimedOut = false;
            // A 1 ms wait, so this only checks whether the worker has signalled and does not block
            // the UI thread. Only a worker that has not finished can time out.
            bool fDone = m_cs.Event.WaitOne(1, false);

            // With a 3000 ms timeout, a worker that has not signalled 3500 ms after its start
            // counts as timed out.
            if (!fDone && (System.DateTime.Now - m_cs.DateTimeThreadStart) > m_cs.TimeSpanThreadTimeOut)
            {
                m_cs.Error = GetResourceString("TXT_THREAD_TIMEOUT");
                fTimedOut = true;
            }

            if (fDone || fTimedOut)
            {
                // Only a timed-out thread is aborted; a finished worker has already signalled the
                // event.
                if (fTimedOut && m_cs.Thread != null)
                {
                    m_cs.Thread.Abort();
                }

                // Success needs an empty m_cs.Error and no collected errors; only then is the list
                // rebuilt to show the migrated state.
                if (m_cs.Error == string.Empty && m_cs.ExecControlParam.ErrorList.Count == 0)
                {
                    FillList();
                }
                else
                {
                    string sMessage = GetResourceString("TXT_ERROR_LOCAL_SERVER");

                    // Worker errors take precedence; m_cs.Error, such as the timeout text, is
                    // shown only when the worker collected none.
                    if (m_cs.ExecControlParam.ErrorList.Count > 0)
                    {
                        table.SetErrorText(string.Format(sMessage, GetErrorListString(m_cs.ExecControlParam.ErrorList)), true);
                    }
                    else
                    {
                        StringArray sa = new StringArray();
                        sa.Add(m_cs.Error);
                        table.SetErrorText(string.Format(sMessage, GetErrorListString(sa)), true);
                    }
                }
                
                m_cs.Busy = false;
                pageHeader.WaitCircleState = false;
				FireAction(ActionEventArgs.ActionState.IDLE);
			}
	    } 

        /// <summary>
        /// Joins the distinct errors with newlines, with none after the last.
        /// </summary>
        private string GetErrorListString(StringArray ErrorList)
        {
            string sError = string.Empty;

            UniqueStringArray ua = new UniqueStringArray(ErrorList);
            for (int nI = 0; nI < ua.Count; nI++)
            {
                string sTempResult = ua[nI].ToString();

                // "text¶path" becomes TXT_ERROR_IN filled with the text and the path, and any
                // parts after the second are dropped; a string without '¶' is used unchanged.
                string[] sa = sTempResult.Split(new char[1] {'¶'});
                if (sa.Length > 1)
                {
                    sTempResult = string.Format(GetResourceString("TXT_ERROR_IN"), sa[0], sa[1]);
                }
                
                sError += sTempResult;
                if (nI < ua.Count - 1)
                {
                    sError += "\n";
                }
            }

            return sError;
        }



        #endregion

        #region BUTTON INTERFACE
        /// <summary>
        /// Check if this page has a settings dialog
        /// </summary>
        public override bool HasSettingsDlg()
        {
          // The settings dialog is the folder browser opened by SelectPath.
          return true;
        }

        /// <summary>
        /// Run settings dialog
        /// </summary>
        public override void SettingsDlg()
        {
            SelectPath();
        }

        /// <summary>
        /// Copy ListView to clipboard
        /// </summary>
        public override void Copy()
        {
            table.PutToClipboard(ClipboardFormat, ClipboardFormatDelimiterChar, ClipboardFormatFillChar);
	    }

        /// <summary>
        /// Query if list can be copied to clipboard
        /// </summary>
        public override bool CanCopy()
        {
            return table.CanCopy();
        }

        /// <summary>
        /// Print ListView
        /// </summary>
        public override void Print()
        {            
            // The page header's text and image serve as the printout's title.
            table.Print(pageHeader.Text, pageHeader.Image, 
                        PrinterSettings.Bitonal,
                        PrinterSettings.TableHeader,
                        PrinterSettings.Gridlines,
                        PrinterSettings.MarginLeft,
                        PrinterSettings.MarginRight,
                        PrinterSettings.MarginTop,
                        PrinterSettings.MarginBottom);
        }

        /// <summary>
        /// Query if list can be printed
        /// </summary>
        public override bool CanPrint()
        {
            return table.CanPrint();
        }

        #endregion
        #endregion

        #region FOLDER BROWSING

        /// <summary>
        /// Query if a given path is a LanlerelScan path by scanning subdirs 
        /// There must be a subdir called CLA and a subdir called 2DO
        /// </summary>
        private bool IsLanlerelScanPath(string sPath)
        {
            // Subfolder names from GetSubDirs are compared ignoring case: a folder holding 2do and
            // Cla qualifies, while one holding only 2DO does not.
            AdvPath ap = new AdvPath(sPath);
            ap.AddDirectorySeparatorChar();

            UniqueStringArray gs = new UniqueStringArray(ap.GetSubDirs(false));
            return (gs.ContainsNoCase("2DO") && gs.ContainsNoCase("CLA"));
        }

        /// <summary>
        /// Selection changed: validate that it is a lanlerel scan directory 
        /// </summary>
        private void shellFolderBrowser_SelChanged(object sender, FolderSelChangedEventArgs e)
        {
            // Any exception while reading the folder leaves the OK button in its previous state.
            try
            {
                this.shellFolderBrowser.EnableOkButton(IsLanlerelScanPath(e.CurSelFolderPath));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Folder Browser initialized - force Path
        /// </summary>
        private void shellFolderBrowser_Initialized(object sender, System.EventArgs e)
        {
            // DoEvents after each call lets the dialog process the selection before the expand,
            // and the expand before the OK state is set from the stored folder. Only IOException
            // is caught here.
            shellFolderBrowser.SetSelection(m_sMigrationPath);
            Application.DoEvents();
            shellFolderBrowser.SetExpanded(m_sMigrationPath);
            Application.DoEvents();
            try
            {
                shellFolderBrowser.EnableOkButton(IsLanlerelScanPath(m_sMigrationPath));
            }
            catch (IOException) { }
        }

        /// <summary>
        /// Show Error Message
        /// </summary>
        private void shellFolderBrowser_ValidateFailed(object sender, ValidateFailedEventArgs args)
        {
            // Raised for invalid typed names because SelectPath sets BIF_VALIDATE.
            MessageBox.Show(GetResourceString("TXT_ILLEGAL_PATH"));
        }

        #endregion

        #region SELECT PATH

        /// <summary>
        /// Selection a Path
        /// </summary>
        private void SelectPath()
        {
            shellFolderBrowser.Title = GetResourceString("TXT_MIGRATION_PATH_TO_DPUSCAN");
            // SelChanged enables OK only for folders that IsLanlerelScanPath accepts, so a
            // confirmed choice holds both 2DO and CLA.
            shellFolderBrowser.BrowseFlags =
                    BrowseFlags.BIF_RETURNONLYFSDIRS        | 
                    BrowseFlags.BIF_STATUS                  |
                    BrowseFlags.BIF_VALIDATE                |
                    BrowseFlags.BIF_USENEWUI                |
                    BrowseFlags.BIF_NONEWFOLDERBUTTON;

            // Cancelling leaves the path and the list unchanged.
            if (shellFolderBrowser.ShowDialog(this))
            {
                m_sMigrationPath = shellFolderBrowser.FolderPath;
                // A trailing separator is kept so the header shows the folder consistently.
                if (!m_sMigrationPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    m_sMigrationPath += Path.DirectorySeparatorChar;
                }
                SetHeader(pageHeader, m_sMigrationPath, Color.Black);
                FillList();
            }
        }

        private void table_ListEvent(object sender, ListEventArgs e)
        {
            // Events before Init are ignored.
            if (InitState == false)
            {
                return;
            }

            if (e.Operation == ListEventArgs.OPERATION.DOUBLECLICK)
            {
                // Files open on double-click only in admin mode; the row tag is the full path
                // FillList stored.
                if (m_NodeDescriptor.AdminMode == true)
                {
                    string sTag = e.RowTag;

                    if (File.Exists(sTag) == true)
                    {
                        string sTempFile;
                        string sExt = Path.GetExtension(sTag).ToLower();

                        // RGI and XML files are copied to the temp folder under their own name
                        // with .xml, overwriting an older copy, and shown with ShowProfile, so
                        // x.rgi is shown from x.xml in the temp folder. Any other file opens as
                        // text.
                        if ((sExt == ".rgi") || (sExt == ".xml"))
                        {
                            sTempFile = Path.GetTempPath();
                            sTempFile += Path.GetFileNameWithoutExtension(sTag);
                            sTempFile += ".xml";
                            File.Copy(sTag, sTempFile, true);

                            ShowProfile sp = new ShowProfile("DalveRen",sTempFile, null, true);
                            sp.Show();
                        }
                        else
                        {
                            ShowText st = new ShowText("DalveRen", ShowText.ContentType.FILE, ShowText.CancelButtonType.HIDE, sTag, sTag);
                            st.Show();
                        }
 
                    }
                    else
                    {
                        MessageBox.Show(string.Format("File '{0}' does not exist", sTag));
                    }
                }
            }
        }

        #endregion

        #region DRAG N DROP

        private void Migration_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            IDataObject data = e.Data;
            
            // Only files with the .2do extension, compared ignoring case, are passed on; they go
            // to Migrate's single-file path, and other dropped files are ignored.
            if (data.GetDataPresent(DataFormats.FileDrop, true))
            {
                e.Effect = DragDropEffects.Copy;
           
                string[] asFile = (string[]) data.GetData(DataFormats.FileDrop);

                StringArray sa = new StringArray();

                foreach (string s in asFile)
                {
                    if (Path.GetExtension(s).ToLower() == ".2do")
                    {
                        sa.Add(s);
                    }
                }
                Migrate(sa);
            }

            // Reset so the next drag computes its effect afresh.
            m_DropEffect = DragDropEffects.None;
            m_fDragOver = false;
        }
    
        private void Migration_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The effect is computed once per drag and cached in m_DropEffect; later DragOver
            // events reuse it until DragDrop or DragLeave clear the flag. Copy is offered when at
            // least one file has the .2do extension.
            if (m_fDragOver == false)
            {
                m_fDragOver = true;
                IDataObject data = e.Data;
        
                if (data.GetDataPresent(DataFormats.FileDrop, true))
                {
                    string[] asFile = (string[]) data.GetData(DataFormats.FileDrop);

                    bool fDropOk = false;

                    foreach (string s in asFile)
                    {
                        if (Path.GetExtension(s).ToLower() == ".2do")
                        {
                            fDropOk = true;
                        }
                    }

                    if (fDropOk == true)
                    {
                        m_DropEffect = DragDropEffects.Copy;
                    }
                }
            }
            e.Effect = m_DropEffect;
        }

        private void Migration_DragLeave(object sender, System.EventArgs e)
        {
            m_DropEffect = DragDropEffects.None;
            m_fDragOver = false;
        }


        #endregion

        #region Windows Forms Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the start timer; base.Dispose runs in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpHeader = new System.Windows.Forms.GroupBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pageHeader = new RentaRo.GUI.EnterpriseManager.PageHeader();
            this.table = new RentaRo.GUI.EnterpriseManager.EnterpriseTable();
            this.shellFolderBrowser = new RentaRo.GUI.FolderBrowser.ShellFolderBrowser();
            this.timerStart = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // grpHeader
            // 
            this.grpHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpHeader.Location = new System.Drawing.Point(10, 40);
            this.grpHeader.Name = "grpHeader";
            this.grpHeader.Size = new System.Drawing.Size(780, 7);
            this.grpHeader.TabIndex = 7;
            this.grpHeader.TabStop = false;
            // 
            // lblHeader
            // 
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(10, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(780, 25);
            this.lblHeader.TabIndex = 6;
            this.lblHeader.Text = "TXT_MIGRATION";
            // 
            // pageHeader
            // 
            this.pageHeader.AllowDrop = true;
            this.pageHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pageHeader.BackColor = System.Drawing.SystemColors.Control;
            this.pageHeader.EnableProgress = false;
            this.pageHeader.Location = new System.Drawing.Point(10, 3);
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.ProgressMax = 100;
            this.pageHeader.ProgressMin = 0;
            this.pageHeader.ProgressValue = 100;
            this.pageHeader.Size = new System.Drawing.Size(780, 45);
            this.pageHeader.TabIndex = 27;
            this.pageHeader.Text = "TXT_MIGRATION";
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
            this.table.TabIndex = 28;
            this.table.XPadding = 3;
            this.table.YPadding = 3;
            this.table.ButtonEvent += new RentaRo.GUI.EnterpriseManager.ButtonEventHandler(this.Table_ButtonEvent);
            this.table.ListEvent += new RentaRo.GUI.EnterpriseManager.ListEventHandler(this.table_ListEvent);
            // 
            // shellFolderBrowser
            // 
            this.shellFolderBrowser.Title = null;
            this.shellFolderBrowser.Initialized += new System.EventHandler(this.shellFolderBrowser_Initialized);
            this.shellFolderBrowser.ValidateFailed += new RentaRo.GUI.FolderBrowser.ValidateFailedEventHandler(this.shellFolderBrowser_ValidateFailed);
            this.shellFolderBrowser.SelChanged += new RentaRo.GUI.FolderBrowser.FolderSelChangedEventHandler(this.shellFolderBrowser_SelChanged);
            // 
            // timerStart
            // 
            this.timerStart.Tick += new System.EventHandler(this.timerStart_Tick);
            // 
            // Migration
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.table);
            this.Controls.Add(this.pageHeader);
            this.Name = "Migration";
            this.Size = new System.Drawing.Size(800, 600);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.Migration_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Migration_DragDrop);
            this.DragLeave += new System.EventHandler(this.Migration_DragLeave);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
