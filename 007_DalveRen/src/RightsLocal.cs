/*
 * Shows the rights from a local rights provider in a marked table and lets the user remove,
 * publish, adjust or create rights, choose a publication server, or view the rights as XML. Each
 * data action follows one pattern on the UI thread: record the marked row tags and sort state,
 * fill the shared m_cs.ExecControlParam, set m_cs.Busy, and start a worker thread on ExecCommand.
 * ExecCommand performs the request, reloads the whole rights document into Document1, collects
 * errors in its error list, then signals m_cs.Event and posts a ready message. Ready calls
 * DoUpdateLocalList, which turns the XML into table rows, marks again the rows that were marked
 * before, and clears the busy state. The selected server is read from the current user's registry
 * in UpdateHost and written back in DeInit.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using RentaRo;
using RentaRo.Common;
using RentaRo.Common.Enums;
using RentaRo.DpuRPC;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.ExtensionMethods;
using RentaRo.GUI;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.GUI.RibbonControls;
using RentaRo.GUI.Wait;
using RentaRo.HelpClasses;
using RentaRo.NamedPipes;
using RentaRo.Rights;
using RentaRo.RegistryClasses;
using RentaRo.LocalStorage;
using RentaRo.GUI.Selection;
using RentaRo.GUI.ComputerBrowser;


namespace DalveRen
{
	public class RightsLocal : DpuNodeControl
	{

		#region Members

		/// <summary>
		/// Created in Init; every worker command calls it, and DeInit closes its connection.
		/// </summary>
		private DpuLocalRightsProvider              m_RightProvider                 ;

		/// <summary>
		/// Tags of the rows that were marked when the last action started, so the refill can mark
		/// them again; REMOVE and PUBLISH clear it after they succeed.
		/// </summary>
		private StringArray                         m_MarkedRowsTags                ;

		/// <summary>
		/// Localized texts for the permission codes "0", "1" and "2", loaded in Init and used by
		/// GetPermissionText.
		/// </summary>
		private string m_sPermissionUndef       = string.Empty;
		private string m_sPermissionAllowed     = string.Empty;
		private string m_sPermissionForbidden   = string.Empty;

		private System.TimeSpan m_tsThreadTimeOut = new System.TimeSpan( 0, 0, 60 );

		/// <summary>
		/// Button IDs passed to the table; RightsTable_ButtonEvent dispatches on the same values.
		/// </summary>
		private const int BT_UPDATE             = 0    ;
		private const int BT_REMOVE             = 1    ;
		private const int BT_PUBLISH            = 2    ;
		private const int BT_ADJUST             = 3    ;
		private const int BT_ASSIGN_SERVER      = 4    ;
		private const int BT_CREATE_NEW_USER    = 5    ;
		private const int BT_SHOW_XML           = 6    ;

		/// <summary>
		/// Group name that stands for everyone in the rights XML; the localized TXT_EVERYONE text
		/// replaces it for display and is turned back into it when users are added.
		/// </summary>
		private const string EVERYONE           = "__@EVERYONE@__";

		private System.ComponentModel.IContainer components;
		private RentaRo.GUI.EnterpriseManager.PageHeader pageHeader;
		private RentaRo.GUI.EnterpriseManager.EnterpriseTable table;

		#endregion

		#region Construction/Destruction

		public RightsLocal( FormMain formMain )
			: base( formMain )
		{
			InitializeComponent  ();
			WndHdl                      = this;
		}
		public RightsLocal( FormMain formMain, NodeDescriptor nd, ProgramStyle style, ClientState state, string sModule )
			: base( formMain, nd, style, state, sModule )
		{
			InitializeComponent  ();
			WndHdl                      = this;
		}
		public RightsLocal( FormMain formMain, TreeNode tn, ProgramStyle style, ClientState state, string sModule )
			: base( formMain, tn, style, state, sModule )
		{
			InitializeComponent  ();
			WndHdl                      = this;
		}
		~RightsLocal()
		{
		}

		/// <summary>
		/// Initialization must run in this order: the provider and texts are set first, then the
		/// buttons, the columns and the table, and InitState is set to true before FillList,
		/// because FillList does nothing while InitState is false.
		/// </summary>
		public override void Init( bool fUseLocalTime, STORAGEMODE StorageMode )
		{
			UseLocalTime        = fUseLocalTime                         ;
			m_StorageMode       = StorageMode                           ;

			m_RightProvider     = new DpuLocalRightsProvider ()          ;

			m_sPermissionUndef      = GetResourceString( "TXT_RIGHT_STATUS_UNDEF" )     ;
			m_sPermissionAllowed    = GetResourceString( "TXT_RIGHT_STATUS_ALLOWED" )   ;
			m_sPermissionForbidden  = GetResourceString( "TXT_RIGHT_STATUS_FORBIDDEN" ) ;

			ButtonDescriptionCollection BD = new ButtonDescriptionCollection();
			// Update and Show XML are push buttons, Remove and Publish are check buttons, and
			// Adjust, Assign Server and New User use LOCK behavior; the ID comes first in each
			// description.
			BD.Add( new ButtonDescription( BT_UPDATE,                GetResourceString( "TXT_UPDATE" )             , ButtonDescription.BEHAVIOR.PUSH  , GetImage16( "Update_16.png" )        , true ) );
			BD.Add( new ButtonDescription( BT_REMOVE,                GetResourceString( "TXT_REMOVE" )             , ButtonDescription.BEHAVIOR.CHECK , GetImage16( "Delete_16.bmp" )        , true ) );
			BD.Add( new ButtonDescription( BT_PUBLISH,               GetResourceString( "TXT_PUBLISH" )            , ButtonDescription.BEHAVIOR.CHECK , GetImage16( "UserToServer_16.bmp" )  , true ) );
			BD.Add( new ButtonDescription( BT_ADJUST,                GetResourceString( "TXT_ADJUST" )             , ButtonDescription.BEHAVIOR.LOCK  , GetImage16( "ServerToUser_16.bmp" )  , true ) );
			BD.Add( new ButtonDescription( BT_ASSIGN_SERVER,         GetResourceString( "TXT_ASSIGN_SERVER" )      , ButtonDescription.BEHAVIOR.LOCK  , GetImage16( "Server_16.bmp" )         , true ) );
			BD.Add( new ButtonDescription( BT_CREATE_NEW_USER,       GetResourceString( "TXT_NEW_DPUSERVER_USER" ) , ButtonDescription.BEHAVIOR.LOCK  , GetImage16( "Division_16.bmp" )       , true ) );

			// The Show XML button is added only in admin mode.
			if (m_NodeDescriptor.AdminMode)
				BD.Add( new ButtonDescription( BT_SHOW_XML,          GetResourceString( "TXT_SHOW_XML" )           , ButtonDescription.BEHAVIOR.PUSH  , GetImage16( "Save_16.bmp" )                 , true ) );

			// Header texts with their column widths, in the same order as rows 1 to 6 of the array
			// that DoUpdateLocalList builds; row 0 of that array holds the mark.
			TupelArrayList tlh = new TupelArrayList();
			tlh.Add( GetResourceString( "TXT_TBL_MODULE" ),      100 );
			tlh.Add( GetResourceString( "TXT_TBL_DESCRIPTION" ), 170 );
			tlh.Add( GetResourceString( "TXT_TBL_RIGHT" )      ,  80 );
			tlh.Add( GetResourceString( "TXT_TBL_TYPE" )       , 100 );
			tlh.Add( GetResourceString( "TXT_TBL_GROUP" )      , 100 );
			tlh.Add( GetResourceString( "TXT_TBL_TIMESTAMP" )  , 120 );

			table.Initialize( "DalveRen"
					, tlh
					, GetResourceString( "TXT_TABLE_IS_FILLING" )
					, new string[]{GetResourceString( "TXT_RIGHTS_LOCAL" )}
					, 0
					, BD
					, DpuGridColor
					, DpuBackColor
					, null
					, null
					, null
					, EnterpriseTable.MARKCOLUMN.SHOW
					, EnterpriseTable.MARKSTYLE.MARK
					, EnterpriseTable.CHECKBOXVISIBLE.FALSE
					, string.Empty
					, EnterpriseTable.HEADERCLICKABLE.TRUE
					, EnterpriseTable.SELECTABLE.TRUE
					, EnterpriseTable.SELECTIONMODE.STANDARD
					, null );

			// UpdateHost runs before FillList so the header and ExtServerName show the chosen
			// server before the first load.
			UpdateHost ()            ;
			UpdateButtons ()            ;
			InitState = true            ;

			FillList ()  ;

			pageHeader.Image = GetImage48( "Rights_48.bmp" );
		}

		/// <summary>
		/// Picks the publication server: the registry value CurrPublicationServerRights if it is
		/// still in the node's server list, otherwise the first server. For example, with servers A
		/// and B and a stored B, B is used; a stored C, or a failed registry read, falls back to A.
		/// </summary>
		private void UpdateHost()
		{
			if (m_NodeDescriptor.Servers.Count > 0)
			{
				string sServerReg = m_NodeDescriptor.Servers[0].ToString();
				string sServerSelected = sServerReg;
				try
				{
					RegistryBase regSoftware = new RegistryBase(Registry.CurrentUser, "Software\\DalroLor\\modules\\DalveRen\\");
					regSoftware.Open(RegistryBase.OPEN_MODE.READ);
					// GPPS gets sServerReg as its default, so a missing value gives the first
					// server.
					sServerSelected = regSoftware.GPPS("CurrPublicationServerRights", sServerReg);
					regSoftware.Close();
				}
				catch { }

				string sServerToUse = string.Empty;

				if (m_NodeDescriptor.Servers.Contains(sServerSelected))
					sServerToUse = sServerSelected;
				else
					sServerToUse = sServerReg;

				m_NodeDescriptor.ExtServerName = sServerToUse;
			}
			else
			{
				// With no servers, the external server name and the host are both cleared.
				m_NodeDescriptor.ExtServerName			= string.Empty;
				m_NodeDescriptor.Host						= string.Empty;
			}

			// The header shows host and technology, drawn green when the host is a DLS host and
			// black otherwise.
			SetHeader( pageHeader, m_NodeDescriptor.Host + " " + m_NodeDescriptor.WS_TechnologyString, m_NodeDescriptor.IsHostDLSHost ? Color.Green : Color.Black );
		}
		/// <summary>
		/// While a command runs, Remove, Publish and Adjust are locked and disabled; Publish and
		/// Adjust also stay locked when there is no server, and Assign Server is enabled only when
		/// one exists.
		/// </summary>
		private void UpdateButtons()
		{
			bool fBusy = _ClientState.State != CLIENTSTATE.IDLE;
			bool fExistsServer = m_NodeDescriptor.Servers.Count > 0;

			table.LockButton( BT_REMOVE            ,  fBusy                 )        ;
			table.EnableButton( BT_REMOVE          , !fBusy                 )        ;
			table.LockButton( BT_PUBLISH           ,  fBusy || !fExistsServer          )        ;
			table.EnableButton( BT_PUBLISH         , !fBusy                 )        ;
			table.LockButton( BT_ADJUST            ,  fBusy || !fExistsServer          )        ;
			table.EnableButton( BT_ADJUST          , !fBusy                 )        ;
			table.EnableButton( BT_ASSIGN_SERVER   , fExistsServer          )        ;
		}

		/// <summary>
		/// Only after a successful Init is the chosen server saved for the next session and the
		/// provider connection closed; registry write errors are ignored.
		/// </summary>
		public override void DeInit()
		{
			if ( InitState == true )
			{
				try
				{
					RegistryBase regSoftware = new RegistryBase( Registry.CurrentUser, "Software\\DalroLor\\modules\\DalveRen\\" )            ;
					regSoftware.Open( RegistryBase.OPEN_MODE.WRITE )                     ;
					regSoftware.SPPS( "CurrPublicationServerRights", m_NodeDescriptor.ExtServerName )     ;
					regSoftware.Close ();
				}
				catch
				{
				}

				table.DeInit ();

				if ( m_RightProvider != null )
					m_RightProvider.CloseConnection () ;
			}
			table.DeInit ();
		}

		#endregion

		#region Node Control Member

		public override bool CanUpdate()
		{
			return true;
		}

		/// <summary>
		/// Updates only the header color and reloads; the button states are left as they are.
		/// </summary>
		public override void UpDate()
		{
			pageHeader.ForeColor = m_NodeDescriptor.IsHostDLSHost ? Color.Green : Color.Black ;
			FillList ()          ;
		}

		/// <summary>
		/// UpdateHost runs each time, while buttons and list are refreshed only when asked.
		/// </summary>
		public override void Refresh( bool fFillList, bool fUpdateButtons )
		{
			if ( fUpdateButtons == true )
				UpdateButtons ()                         ;
			UpdateHost ()                                ;
			if ( fFillList == true )
				FillList ()                              ;
		}

		/// <summary>
		/// Ctrl+Home scrolls to the first row and Ctrl+End to the last; other keys and keys without
		/// Ctrl are ignored.
		/// </summary>
		public override void HandleKey( System.Windows.Forms.Keys key, bool fControl )
		{
			if (fControl)
			{
				switch(key)
				{
					case Keys.Home:
						table.ScrollToRow(0);
						break;
					case Keys.End:
						table.ScrollToRow(table.GetRowsCount() - 1);
						break;
				}
			}
		}

		public override void SelectAll()
		{
			table.SelectAll();
		}

		#endregion

		#region DialogHandler

		/// <summary>
		/// Maps the group node's text to a status label: "0" undefined, "1" allowed, "2" forbidden;
		/// any other value gives an empty string.
		/// </summary>
		private string GetPermissionText( string sPermission )
		{
			string sPermissionText = string.Empty;

			switch ( sPermission )
			{
				case "0" : sPermissionText = m_sPermissionUndef ; break;
				case "1" : sPermissionText = m_sPermissionAllowed ; break;
				case "2" : sPermissionText = m_sPermissionForbidden ; break;
			}

			return sPermissionText;
		}

		#endregion

		#region Actions

		private void btUpdateLocal_Click(object sender, EventArgs e)
		{
			FillList ()          ;
		}

		/// <summary>
		/// Starts a FILL on a worker thread; a call while busy or before Init finishes is ignored
		/// rather than queued.
		/// </summary>
		private void FillList()
		{
			if ( m_cs.Busy == false && InitState == true )
			{
				FireAction( ActionEventArgs.ActionState.BUSY ) ;

				// The marked tags are taken before the refill so DoUpdateLocalList can mark the
				// same rows again.
				m_MarkedRowsTags      = new StringArray ( table.GetMarkedRowsTags () ) ;

				table.StoreSortParams();

				table.SetErrorText( GetResourceString( "TXT_TABLE_IS_FILLING" ), false )         ;
				m_cs.Busy                   = true                                  ;
				pageHeader.WaitCircleState  = true                                  ;
				m_cs.Error                  = string.Empty                          ;
				m_cs.Event.Reset ()                                                 ;
				// A new ExecControl each time, so Document1 and the error list hold only this
				// run's result.
				m_cs.ExecControlParam       = new ExecControl ()                    ;
				m_cs.ExecControlParam.Command       = ExecControl.COMMAND.FILL          ;
				// Tick counting stops in DoUpdateLocalList after a fill that finds rights.
				StartTickCount ()                                                   ;
				m_cs.Thread = new System.Threading.Thread
						( new System.Threading.ParameterizedThreadStart( ExecCommand ) )  ;
				m_cs.Thread.Start( m_cs.ExecControlParam )                          ;
			}
		}

		/// <summary>
		/// Starts an ADJUST of the local rights against the current host; it keeps the marked rows
		/// but sends none of them.
		/// </summary>
		private void Adjust()
		{
			if ( m_cs.Busy == false )
			{
				FireAction( ActionEventArgs.ActionState.BUSY ) ;

				m_cs.Busy                   = true                                  ;
				m_MarkedRowsTags      = new StringArray ( table.GetMarkedRowsTags () ) ;
				table.StoreSortParams();

				pageHeader.WaitCircleState  = true                                  ;
				m_cs.Error                  = string.Empty                          ;
				m_cs.Event.Reset ()                                                 ;
				m_cs.ExecControlParam       = new ExecControl ()                    ;
				m_cs.ExecControlParam.Command       = ExecControl.COMMAND.ADJUST           ;
				StartTickCount ()                                                   ;
				m_cs.Thread = new System.Threading.Thread
						(new System.Threading.ParameterizedThreadStart( ExecCommand ) )   ;
				m_cs.Thread.Start( m_cs.ExecControlParam )                          ;
			}
		}

		/// <summary>
		/// Starts a CREATE for the given module and users; unlike the other starters it does not
		/// take the marked tags again, so the previous set is used for re-marking.
		/// </summary>
		private void CreateNewRights( string sModule, UniqueStringArray Users )
		{
			if ( m_cs.Busy == false )
			{
				FireAction( ActionEventArgs.ActionState.BUSY ) ;

				m_cs.Busy                   = true                                  ;
				table.StoreSortParams();

				pageHeader.WaitCircleState  = true                                  ;
				m_cs.Error                  = string.Empty                          ;
				m_cs.Event.Reset ()                                                 ;
				m_cs.ExecControlParam       = new ExecControl ()                    ;
				m_cs.ExecControlParam.Param1        = sModule                               ;
				m_cs.ExecControlParam.UList1        = Users                                 ;
				m_cs.ExecControlParam.Command       = ExecControl.COMMAND.CREATE        ;
				StartTickCount ()                                                   ;
				m_cs.Thread = new System.Threading.Thread
						( new System.Threading.ParameterizedThreadStart( ExecCommand ) )  ;
				m_cs.Thread.Start( m_cs.ExecControlParam )                          ;
			}
		}

		/// <summary>
		/// Starts REMOVE or PUBLISH for the marked rows, sending each row's tag with the
		/// placeholder "__COMMAND__" replaced by "0". For example, "DpuServer¶g1¶r1¶__COMMAND__¶5"
		/// is sent as "DpuServer¶g1¶r1¶0¶5".
		/// </summary>
		private void ActionHelper( ExecControl.COMMAND cmd )
		{
			if ( m_cs.Busy == false )
			{
				FireAction( ActionEventArgs.ActionState.BUSY ) ;

				m_cs.Busy                   = true                                  ;
				m_MarkedRowsTags        = new StringArray ( table.GetMarkedRowsTags () ) ;
				table.StoreSortParams();

				pageHeader.WaitCircleState  = true                                  ;
				m_cs.Error                  = string.Empty                          ;
				m_cs.Event.Reset ()                                                 ;
				m_cs.ExecControlParam       = new ExecControl ()                    ;
				m_cs.ExecControlParam.Command       = cmd                                   ;

				// The loop count comes from the first dimension of the marked content and the tags
				// are taken from the marked row indices, so both must describe the same rows.
				int[]      rows         = table.GetMarkedRows        () ;
				string[,]  RowsContent  = table.GetMarkedRowsContent () ;

				int nCount = RowsContent.GetLength (0) ;
				for (int i = 0 ; i < nCount ; i++)
				{
					string sRef = table.GetRowTag (rows [i]) ;
					sRef = sRef.Replace ("__COMMAND__", "0") ;
					m_cs.ExecControlParam.UList1.Add( sRef ) ;
				}

				StartTickCount ()                                                   ;
				m_cs.Thread = new System.Threading.Thread
						( new System.Threading.ParameterizedThreadStart( ExecCommand ) )    ;
				m_cs.Thread.Start( m_cs.ExecControlParam )                          ;
			}
		}

		/// <summary>
		/// Worker thread body: DateTimeThreadStart is set first because DoUpdateLocalList measures
		/// the timeout from it.
		/// </summary>
		private void ExecCommand( object obj )
		{
			m_cs.DateTimeThreadStart = DateTime.Now            ;

			ExecControl.COMMAND cmd = ExecControl.COMMAND.UNKNOWN              ;
			ExecControl     pe  = null                              ;
			if ( obj != null )
			{
				pe = (ExecControl) obj ;
				cmd = pe.Command                                            ;
			}

			try
			{
				switch ( cmd )
				{
					// "*" for all three filters reloads every local right; each later command ends
					// with the same reload so the table shows the new state.
					case ExecControl.COMMAND.FILL :
						pe.Document1 = m_RightProvider.GetLocalRights( "*", "*", "*" ) ;
						break ;

					case ExecControl.COMMAND.REMOVE :
						m_RightProvider.PerformLocalRights( pe.UList1, "remove", "", "", "" ) ;
						pe.Document1 = m_RightProvider.GetLocalRights( "*", "*", "*" ) ;
						// After a successful remove or publish the old marks no longer apply, so
						// none are restored.
						m_MarkedRowsTags.RemoveAll()                                     ;
						break ;

					case ExecControl.COMMAND.PUBLISH :
						// Publishing targets the node's current host, port and technology.
						m_RightProvider.PerformLocalRights( pe.UList1, "publish", m_NodeDescriptor.Host, m_NodeDescriptor.Port, m_NodeDescriptor.WS_TechnologyString ) ;
						pe.Document1 = m_RightProvider.GetLocalRights( "*", "*", "*" ) ;
						m_MarkedRowsTags.RemoveAll()                                     ;
						break ;

					case ExecControl.COMMAND.ADJUST :
						m_RightProvider.AdjustRights ( m_NodeDescriptor.Host, m_NodeDescriptor.Port, m_NodeDescriptor.ConnectionType, m_NodeDescriptor.WS_TechnologyString ) ;
						pe.Document1 = m_RightProvider.GetLocalRights( "*", "*", "*" ) ;
						break ;

					case ExecControl.COMMAND.CREATE :
						m_RightProvider.CreateDpuUserRights( pe.Param1, pe.UList1.ToStringArray() ) ;
						pe.Document1 = m_RightProvider.GetLocalRights( "*", "*", "*" ) ;
						break ;

					case ExecControl.COMMAND.UNKNOWN :
						break ;
				}
			}
			catch ( DpuException ex )
			{
				// Errors are added to the error list instead of being thrown; a missing pipe gets
				// the localized TXT_NO_PIPE text and any other code the exception message.
				switch ( cmd )
				{
					case ExecControl.COMMAND.UNKNOWN :
					case ExecControl.COMMAND.FILL :
					case ExecControl.COMMAND.REMOVE :
					case ExecControl.COMMAND.PUBLISH :
					case ExecControl.COMMAND.ADJUST :
					case ExecControl.COMMAND.CREATE :
						if ( ex.ErrorCode == ErrorCode.DPU_E_NOPIPE )
							pe.ErrorList.Add( GetResourceString( "TXT_NO_PIPE" ) ) ;
						else
							pe.ErrorList.Add( ex.Message ) ;
						break ;
				}
			}
			catch ( Exception ex )
			{
				pe.ErrorList.Add( ex.Message ) ;
			}
			finally
			{
				// Runs on success and failure alike, so the waiting UI side is always released.
				m_cs.Event.Set () ;
				PostReadyMessage( null ) ;
			}
		}

		protected override void Ready()
		{
			DoUpdateLocalList () ;
		}


		/// <summary>
		/// Called on the UI thread: it goes on when the worker has signaled or the run has lasted
		/// longer than m_cs.TimeSpanThreadTimeOut, and otherwise returns with the control still
		/// busy.
		/// </summary>
		private void DoUpdateLocalList()
		{
			bool fTimeout = false                  ;
			if ( ( DateTime.Now - m_cs.DateTimeThreadStart ) > m_cs.TimeSpanThreadTimeOut )
			{
				m_cs.Error          = GetResourceString( "TXT_THREAD_TIMEOUT" ) ;
				fTimeout    = true                     ;
			}

			// The single "|" evaluates WaitOne in every case; WaitOne waits at most one
			// millisecond here.
			if ( m_cs.Event.WaitOne( 1, false ) | fTimeout )
			{
				// On timeout the worker thread is aborted, and the timeout text in m_cs.Error
				// sends control to the error branch.
				if ( fTimeout && m_cs.Thread != null )
					m_cs.Thread.Abort () ;

				// The table is filled only when there is no timeout, no worker error and a
				// document.
				if ( m_cs.Error == string.Empty && m_cs.ExecControlParam.ErrorList.Count == 0 && m_cs.ExecControlParam.Document1 != null )
				{
					string sXPathRight = "envelope/out/module/right" ;
					XmlNodeList RightList  = m_cs.ExecControlParam.Document1.SelectNodes ( sXPathRight ) ;

					try
					{
						string sEveryone    = GetResourceString( "TXT_EVERYONE" );

						string sXPathRightGroup = "envelope/out/module/right/group" ;
						XmlNodeList RightGroupList  ;
						int nC1 = 0, nC = 0;
						// Every group under every right becomes one table row, so the row count is
						// the number of group nodes, not of rights.
						RightGroupList  = m_cs.ExecControlParam.Document1.SelectNodes ( sXPathRightGroup ) ;
						nC1             = RightGroupList.Count ;

						if ( nC1 == 0 )   // Keine Berechtigungen
						{
							EnableApplicationsCopyButton( false, false );

							// Seven rows of data with no columns clear the table before the empty
							// text is shown.
							string[,]   RightsTable     = new string [7, 0] ;
							table.FillTable( RightsTable
									, null
									, DpuBackColors
									, DpuForeColors
									, EnterpriseTable.PUMPMESSAGES.YES
									, EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.YES ) ;
							table.SetHeader( 0, 0 ) ;
							table.SetErrorText( GetResourceString( "TXT_TABLE_EMPTY" ), true ) ;
						}
						else
						{
							// Array rows: 0 mark, 1 module, 2 description, 3 status, 4 kind, 5
							// group, 6 last change; one column per group.
							string[,]   RightsTable     = new string [7, nC1] ;
							string[]    aRowTags        = new string [nC1] ;
							foreach ( XmlNode xnRight in RightList )
							{
								XmlNodeList GroupList = xnRight.SelectNodes ( "group" ) ;

								// Picks the description whose language attribute equals the UI
								// culture's LCID modulo 16; for example LCID 1033 gives "9". With
								// no match the description stays empty.
								string sLanguageXPath = string.Format( "description[@language='{0}']"
										, System.Threading.Thread.CurrentThread.CurrentUICulture.LCID % 16 ) ;
								XmlNodeList DescriptionList = xnRight.SelectNodes ( sLanguageXPath ) ;
								string sDescription = string.Empty ;
								if ( DescriptionList.Count > 0 ) sDescription = DescriptionList [0].InnerText ;

								string sModule      = XmlHelper.GetAttribute ( xnRight.ParentNode, "name" )     ;
								string sRight       = XmlHelper.GetAttribute ( xnRight, "name" )                ;
								string sKind        = XmlHelper.GetAttribute ( xnRight, "cid" )                 ;

								foreach ( XmlNode xnG in GroupList )
								{                                    
									string sGroupName   = XmlHelper.GetAttribute ( xnG, "name" ) ;
									string sGroup       = sGroupName ;
									string sPermission  = XmlHelper.GetAttribute ( xnG, "lastchange" ) ;
									string sStatus      = GetPermissionText ( xnG.InnerText ) ;

									if ( sGroupName == EVERYONE )
										sGroup = sEveryone ;

									// The lastchange attribute is converted through GetStoredDate
									// using the UseLocalTime setting from Init.
									sPermission = GetStoredDate( UseLocalTime, sPermission ) ;

									string sK = sKind ;
									// Kind from cid: null, empty or "0" is configuration, a number
									// below 40000 is configuration, 40000 and above is action, and
									// text that Convert.ToInt32 cannot parse, such as "abc", shows
									// "-".
									if ( sKind == null || sKind == "" || sKind == "0" )
									{
										sK = GetResourceString( "TXT_RIGHTS_CONF" );
									}
									else
									{
										try
										{
											if ( Convert.ToInt32( sKind ) < 40000 )
												sK = GetResourceString( "TXT_RIGHTS_CONF" );
											else
												sK = GetResourceString( "TXT_RIGHTS_ACTION" );
										}
										catch
										{
											sK = "-";
										}
									}

									// An empty description falls back to the raw cid; it is
									// declared outside the group loop, so the other groups of the
									// same right keep that value.
									if ( sDescription == string.Empty )
										sDescription = sKind ;

									// The tag joins module, raw group name, right, placeholder and
									// cid with '¶'; ActionHelper later sends it as the right's
									// reference.
									string rowTag = string.Format( "{0}¶{1}¶{2}¶{3}¶{4}", sModule, sGroupName, sRight, "__COMMAND__", sKind ) ;
									// A row is marked again only if its tag matches exactly a tag
									// marked before the command.
									RightsTable [0, nC] = m_MarkedRowsTags.Contains( rowTag ) ? "1" : "" ;
									
									
									RightsTable [1, nC] = sModule ;
									RightsTable [2, nC] = sDescription ;
									RightsTable [3, nC] = sStatus ;
									RightsTable [4, nC] = sK ;
									RightsTable [5, nC] = sGroup ;
									RightsTable [6, nC] = sPermission ;
									aRowTags [nC] = rowTag ;
									nC++ ;
									// Pumps messages after each row so the UI stays responsive
									// during large fills.
									Application.DoEvents();
								}
							}

							table.FillTable( RightsTable
									, aRowTags
									, DpuBackColors
									, DpuForeColors
									, EnterpriseTable.PUMPMESSAGES.YES
									, EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.YES ) ;

							EnableApplicationsCopyButton( true, true );
							StopTickCount ()                         ;
						}

						RightList  = null       ;
					}
					catch ( Exception ex )
					{
						table.SetErrorText(string.Format(GetResourceString("TXT_ERROR"), ex.Message), true);

					}
				}
				else
				{
					// Worker errors come before m_cs.Error, such as a timeout.
					string sError = string.Empty ;
					if ( m_cs.ExecControlParam.ErrorList.Count > 0 )
						sError = m_cs.ExecControlParam.ErrorListString ;
					else
						sError = m_cs.Error ;

					table.SetErrorText( sError, true ) ;
				}
				// Runs after both success and error, so the next command can start.
				FireAction( ActionEventArgs.ActionState.IDLE )  ;
				m_cs.Busy = false;
				pageHeader.WaitCircleState = false;
			}
		}

		/// <summary>
		/// Asks over the pipe for the current user's rights to be written to a temporary file, then
		/// opens that file in a ShowProfile window; errors are shown in a message box.
		/// </summary>
		private void ShowXml()
		{
			string sTempFile = Path.GetTempFileName (); ;

			try
			{
				try
				{
					DpuRPCXmlRequest XmlRequest = new DpuRPCXmlRequest ()  ;
					XmlRequest.AddParamValue( "WriteRightsAsXml", "g.user", Environment.UserName ) ;
					XmlRequest.AddParamValue( "WriteRightsAsXml", "g.filename", sTempFile ) ;

					// A reply with a fault for WriteRightsAsXml is turned into a DpuException with
					// the returned code and message.
					DpuRPCXmlReply XmlReply = RentaRo.DpuPipe.DpuPipeConnection.Post( XmlRequest ) ;

					ErrorCode errorCode = 0;
					string errorMessage = string.Empty;
					if ( XmlReply.GetFault( "WriteRightsAsXml", ref errorCode, ref errorMessage ) )
						throw new DpuException( "DalveRen", "WriteRightsAsXml()", errorMessage, errorCode ) ;

					ShowProfile dlg = new ShowProfile ( "DalveRen", sTempFile, null, true ) ;
					dlg.Show () ;
				}
				catch ( NamedPipeIOException )
				{
					// A pipe I/O failure becomes DPU_E_NOPIPE, and any other failure becomes
					// DPU_E_GENERALFAILURE, so the outer catch gets a DpuException.
					throw new DpuException( "DalveRen", "WriteRightsAsXml()", "no pipe", ErrorCode.DPU_E_NOPIPE ) ;
				}
				catch ( DpuException ex )
				{
					throw ex ;
				}
				catch ( Exception ex )
				{
					throw new DpuException( "DalveRen", "WriteRightsAsXml()", ex.Message, ErrorCode.DPU_E_GENERALFAILURE ) ;
				}
			}
			catch ( DpuException ex )
			{
				MessageBox.Show( ex.Message, "Message from DLS" ) ;
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, "Message from DLS" ) ;
			}

			// The temporary file is deleted whether the request worked or not, and a failed delete
			// is ignored.
			try
			{
				File.Delete ( sTempFile ) ;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Lets the user pick accounts and creates DpuServer rights for those not already in the
		/// last loaded rights document; the check is case-insensitive, so "Alice" and "alice" count
		/// as the same account.
		/// </summary>
		private void CreateNewUser()
		{
			// The existing names come from Document1 of the last command, so they are only as
			// current as the last reload.
			StringArray ExistingUser = GetExistingUserNames ( "DpuServer" ) ;

			string Everyone = GetResourceString ( "TXT_EVERYONE" ) ;
			ComputerBrowser cb = new RentaRo.GUI.ComputerBrowser.ComputerBrowser () ;
			string[] sUsers = cb.BrowseForUsers ( this.Handle, 0x80020021u ) ;
			// If the browser returns no users, nothing is started.
			if (sUsers.Length == 0) return ;

			UniqueStringArray ToAdd = new UniqueStringArray() ;

			m_cs.ExecControlParam.UList1.Clear() ;
			foreach ( string sUser in sUsers )
			{
				string sUser1 = sUser ;
				// The localized Everyone name is stored as the internal EVERYONE token so it
				// matches group names in the XML.
				if ( sUser1 == Everyone )
					sUser1 = EVERYONE ;

				if ( ! ExistingUser.ContainsNoCase( sUser1 ) )
					ToAdd.Add( sUser1 ) ;
			}

			// If every picked user already exists, no command starts.
			if ( ToAdd.Count > 0 )
			{
				CreateNewRights (  "DpuServer", ToAdd ) ;
			}
		}

		/// <summary>
		/// Collects the name attributes of all groups of the given module in the last loaded
		/// document; nodes without a name attribute are skipped through the empty catch, and an
		/// empty result means no document or no groups.
		/// </summary>
		private UniqueStringArray GetExistingUserNames( string sModule ) 
		{
			UniqueStringArray ExistingUser = new UniqueStringArray () ;
			if (m_cs.ExecControlParam.Document1 != null)
			{
				XmlDocument doc = m_cs.ExecControlParam.Document1 ;
				string xpath = string.Format( "envelope/out/module[@name='{0}']/right/group", sModule ) ;
				XmlNodeList	nodes = doc.SelectNodes( xpath ) ;

				foreach ( XmlNode node in nodes )
				{
					try 
					{
						string sUser = node.Attributes[ "name" ].InnerText.ToString() ;

						if ( ! string.IsNullOrEmpty ( sUser ) )
							ExistingUser.Add ( sUser ) ;
					}
					catch {}
				}
			}
			return ExistingUser ;
		}

		#endregion

		#region Events

		/// <summary>
		/// Handles only events from this control's table; a press runs the button's action, and any
		/// unpress reloads the list.
		/// </summary>
		private void RightsTable_ButtonEvent(object sender, ButtonEventArgs e)
		{
			if (sender == table)
			{
				switch (e.Type)
				{
					case ButtonEventArgs.BUTTONTYPE.PRESSED:

						switch (e.ButtonID)
						{
							case BT_UPDATE:
								FillList();
								break;

							case BT_REMOVE:
								ActionHelper(ExecControl.COMMAND.REMOVE);
								break;

							case BT_PUBLISH:
								ActionHelper(ExecControl.COMMAND.PUBLISH);
								break;

							case BT_ADJUST:
								Adjust();
								break;

							case BT_ASSIGN_SERVER:
								ChooseServer();
								break;

							case BT_SHOW_XML:
								ShowXml();
								break;

							case BT_CREATE_NEW_USER:
								CreateNewUser();
								break;
						}
						break;

					case ButtonEventArgs.BUTTONTYPE.UNPRESSED:
						FillList();
						break;
				}
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Builds list entries as "display¶raw" from the node's servers, with the raw form split on
		/// '|'. For example, "srv|8080|1|WCF" has four parts and a WCF technology, so it becomes
		/// "srv, WCF¶srv|8080|1|WCF"; other strings show the first part only.
		/// </summary>
		public void ChooseServer()
		{
			UniqueStringArray ValueList = new UniqueStringArray( ) ;
			foreach ( string s in m_NodeDescriptor.Servers )
			{
				string [] aS = s.Split( '|' ) ;
				if ( aS.Length == 4 )
					if ( aS [3] == "WSE" || aS [3] == "WCF" )
						aS [0] = aS[0] + ", " + aS [3] ;

				ValueList.Add( string.Format ( "{0}¶{1}", aS [0], s ) ) ;
			}

			ListSelectionDlg dlg = new ListSelectionDlg( GetResourceString( "TXT_SELECT_SERVER" ) ) ;
			dlg.Content = ValueList ;
			// Preselects the current server in the same display¶raw form, built from host, port,
			// connection type and technology.
			dlg.Selection = string.Format ( "{0}, {3}¶{0}|{1}|{2}|{3}", m_NodeDescriptor.Host, m_NodeDescriptor.Port, m_NodeDescriptor.ConnectionType, m_NodeDescriptor.WS_TechnologyString ) ;

			if ( dlg.ShowDialog() == DialogResult.OK )
			{
				// The part after '¶' is the raw server string that becomes the external server
				// name; DeInit stores it in the registry.
				string [] aS = dlg.Selection.Split ( '¶' ) ;

                m_NodeDescriptor.ExtServerName = aS[1];

				SetHeader( pageHeader, m_NodeDescriptor.Host + " " + m_NodeDescriptor.WS_TechnologyString, m_NodeDescriptor.IsHostDLSHost ? Color.Green : Color.Black ) ;
			}
		}

		/// <summary>
		/// The settings dialog is the server choice, so it is offered only when servers exist.
		/// </summary>
		public override bool HasSettingsDlg()
		{
			return m_NodeDescriptor.Servers.Count > 0 ;
		}

		public override void SettingsDlg()
		{
			ChooseServer() ;
		}

		#endregion

		#region ApplicationsEventHandling

		/// <summary>
		/// Copy and print delegate to the table using the shared clipboard and printer settings;
		/// printing uses the page header text and image as its title.
		/// </summary>
		public override void Copy()
		{
			table.PutToClipboard( ClipboardFormat, ClipboardFormatDelimiterChar, ClipboardFormatFillChar );
		}

		public override bool CanCopy()
		{
			return table.CanCopy ();
		}

		public override void Print()
		{
			table.Print( pageHeader.Text, pageHeader.Image, PrinterSettings.Bitonal, PrinterSettings.TableHeader, PrinterSettings.Gridlines, PrinterSettings.MarginLeft, PrinterSettings.MarginRight, PrinterSettings.MarginTop, PrinterSettings.MarginBottom );
		}

		public override bool CanPrint()
		{
			return table.CanPrint ();
		}

		#endregion

		#region Component Designer

		/// <summary>
		/// Disposes the designer's components container before the base class cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout: the header is anchored at the top and the table fills the rest, and the
		/// table's ButtonEvent is wired to RightsTable_ButtonEvent here.
		/// </summary>
		private void InitializeComponent()
		{
			this.pageHeader = new RentaRo.GUI.EnterpriseManager.PageHeader();
			this.table = new RentaRo.GUI.EnterpriseManager.EnterpriseTable();
			this.SuspendLayout();
			// 
			// pageHeader
			// 
			this.pageHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
			this.table.MultiSelect = false;
			this.table.Name = "table";
			this.table.Size = new System.Drawing.Size(780, 545);
			this.table.SpaceBetweenButtons = 3;
			this.table.SpaceBetweenHeader = 10;
			this.table.TabIndex = 18;
			this.table.XPadding = 3;
			this.table.YPadding = 3;
			this.table.ButtonEvent += new RentaRo.GUI.EnterpriseManager.ButtonEventHandler(this.RightsTable_ButtonEvent);
			// 
			// RightsLocal
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.table);
			this.Controls.Add(this.pageHeader);
			this.Name = "RightsLocal";
			this.Size = new System.Drawing.Size(800, 600);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
