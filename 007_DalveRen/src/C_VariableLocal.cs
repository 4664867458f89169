/*
 * Shows a list of C variables, each with a name and an unsigned value, taken from a local server
 * over a pipe RPC connection, and lets the user delete or reset the variables marked in the table.
 * FillList, Remove and Reset run on the UI thread. Each one sets m_cs.Busy, builds a new
 * ExecControl holding a command and starts Exec on a new thread with it. Exec posts the RPC
 * requests and writes the names and values, or the errors, back into that same ExecControl. It
 * then signals m_cs.Event and calls PostReadyMessage. DoUpdateList, reached through the Ready
 * override, reads the event or a timeout, fills the table or shows the error, and clears Busy.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using RentaRo.Common;
using RentaRo.Common.Enums;
using RentaRo.DpuPipe;
using RentaRo.DpuRPC;
using RentaRo.Exceptions;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.GUI.RibbonControls;
using RentaRo.HelpClasses;
using RentaRo.LocalStorage;
using RentaRo;

namespace DalveRen
{
  /// <summary>
  /// Control zeigt die lokalen C-Variablen an.
  /// </summary>
  public class C_VariableLocal : DpuNodeControl
  {
    #region [Member]

    TimeSpan m_tsThreadTimeOut = new TimeSpan( 0, 0, 60 );

    #region (Buttons)

    /// <summary>
    /// Button IDs passed to the ButtonDescription entries in Init and matched again in
    /// tableRemote_ButtonEvent. Both places must use the same values.
    /// </summary>
    const int BT_UPDATE = 0;
    const int BT_REMOVE = 1;
    const int BT_RESET = 2;

    #endregion

    /// <summary>
    /// Tags of the rows that were marked when the latest fill, remove or reset was started,
    /// captured before the worker thread runs.
    /// </summary>
    private StringArray m_MarkedRowsTags;
    private System.ComponentModel.IContainer components;
    private PageHeader pageHeader;
    private EnterpriseTable table;

    #endregion
        
    #region [Constructors]
    
    #region (public) C_VariableLocal(FormMain formMain)

    /// <summary>
    /// Unlike the other two constructors, this one does not set WndHdl.
    /// </summary>
    public C_VariableLocal( FormMain formMain )
      : base( formMain )
    {
      InitializeComponent();
    }

    #endregion

    #region (public) C_VariableLocal(FormMain formMain, NodeDescriptor nd, ProgramStyle style, ClientState state, String sModule)

    /// <summary>
    /// Standard-Konstruktor
    /// </summary>
    public C_VariableLocal( FormMain formMain, NodeDescriptor nd,  ProgramStyle style, ClientState state, string sModule )
      : base( formMain, nd, style, state, sModule )
    {
      InitializeComponent();
      WndHdl = this;
    }

    #endregion

    #region (public) C_VariableLocal(FormMain formMain, TreeNode tn, ProgramStyle style, ClientState state, String sModule)

    public C_VariableLocal( FormMain formMain, TreeNode tn, ProgramStyle style, ClientState state, string sModule )
      : base( formMain, tn, style, state, sModule )
    {
      InitializeComponent();
      WndHdl = this;
    }

    #endregion

    #region ~C_VariableLocal()

    ~C_VariableLocal()
    {
    }

    #endregion

    #endregion

    #region [Basic implementations]

    #region (public) Init()

    /// <summary>
    /// Stores the time setting, builds the buttons and column headings, and configures the table.
    /// It then starts the first load right away through FillList.
    /// </summary>
    public override void Init( bool fUseLocalTime, STORAGEMODE StorageMode )
    {
      // Save parameters global to variables:
      UseLocalTime = fUseLocalTime;

      // Specify buttons:
      ButtonDescriptionCollection buttons = new ButtonDescriptionCollection();

      buttons.Add( new ButtonDescription( BT_UPDATE, GetResourceString( "TXT_UPDATE" ), ButtonDescription.BEHAVIOR.ACTION, GetImage16( "Update_16.png" ), true ) );
      buttons.Add( new ButtonDescription( BT_REMOVE, GetResourceString( "TXT_REMOVE" ), ButtonDescription.BEHAVIOR.REPEAT, GetImage16( "Delete_16.bmp" ), true ) );
      // The reset button exists only in admin mode. Without it, no BT_RESET click reaches
      // tableRemote_ButtonEvent, so Reset cannot run.
      if ( m_NodeDescriptor.AdminMode )
      {
        buttons.Add( new ButtonDescription( BT_RESET, GetResourceString( "TXT_RESET" ), ButtonDescription.BEHAVIOR.REPEAT, GetImage16( "Reset_16.bmp" ), true ) );
      }
      // The two entries, for variable name and current value, are each given together with the
      // number shown.
      TupelArrayList mouseoverText = new TupelArrayList();
      mouseoverText.Add( GetResourceString( "TXT_TBL_VARIABLE_NAME" ), 200 );
      mouseoverText.Add( GetResourceString( "TXT_TBL_VARIABLE_ACTUAL" ), 100 );

      // The mark column and MARKFIRSTCOLUMN match DoUpdateList, which puts an empty mark string
      // into column 0 of every row it fills.
      table.Initialize( "DalveRen", mouseoverText, GetResourceString( "TXT_TABLE_IS_FILLING" ), new string[] { GetResourceString( "TXT_C_VARIABLE" ) }, 
        0, buttons, DpuGridColor, DpuBackColor, null, null, null, EnterpriseTable.MARKCOLUMN.YES, EnterpriseTable.MARKSTYLE.MARKFIRSTCOLUMN, 
        EnterpriseTable.CHECKBOXVISIBLE.NO, String.Empty, EnterpriseTable.HEADERCLICKABLE.YES, EnterpriseTable.SELECTABLE.YES, EnterpriseTable.SELECTIONMODE.ROW, null );

      SetHeader( pageHeader, "", GetImage48( "Counter_48.bmp" ), Color.Black );
      FillList();
    }

    #endregion

    #region (public) DeInit()

    public override void DeInit()
    {
      table.DeInit();
    }

    #endregion

    #region (public) CanUpdate()

    public override bool CanUpdate()
    {
      return true;
    }

    #endregion

    #region (public) Update()

    /// <summary>
    /// Delegates to FillList, so an update asked for while a request is running is dropped rather
    /// than queued.
    /// </summary>
    public override void UpDate()
    {
      FillList();
    }

    #endregion

    #region (public) Copy()

    public override void Copy()
    {
      table.PutToClipboard( ClipboardFormat, ClipboardFormatDelimiterChar, ClipboardFormatFillChar );
    }

    #endregion

    #region (public) CanCopy()

    public override bool CanCopy()
    {
      return table.CanCopy();
    }

    #endregion

    #region (public) Print()

    public override void Print()
    {
      table.Print( pageHeader.Text, pageHeader.Image, PrinterSettings.Bitonal, PrinterSettings.TableHeader, PrinterSettings.Gridlines, 
                   PrinterSettings.MarginLeft, PrinterSettings.MarginRight, PrinterSettings.MarginTop, PrinterSettings.MarginBottom );
    }

    #endregion

    #region (public) CanPrint()

    public override bool CanPrint()
    {
      return table.CanPrint();
    }

    #endregion

    #region (public) HandleKey()

    public override void HandleKey( Keys key, bool fControl )
    {
      if ( fControl )
      {
        switch ( key )
        {
          case Keys.End:
            {
              // Ctrl+End goes to the last row index, which is the row count minus one. Ctrl+Home
              // goes to row 0.
              table.ScrollToRow( table.GetRowsCount() - 1 );
              break;
            }
          case Keys.Home:
            {
              table.ScrollToRow( 0 );
              break;
            }
        }
      }
    }

    #endregion

    #region (public) SelectAll()

    /// <summary>
    /// Select the table content.
    /// </summary>
    public override void SelectAll()
    {
      table.SelectAll();
    }

    #endregion

    #region (public) Refresh()

    /// <summary>
    /// Only fFillList has an effect here. fUpdateButtons is not read.
    /// </summary>
    public override void Refresh( bool fFillList, bool fUpdateButtons )
    {
      if ( fFillList )
      {
        FillList();
      }
    }

    #endregion

    /// <summary>
    /// Completes the asynchronous request by handing over to DoUpdateList.
    /// </summary>
    protected override void Ready()
    {
      DoUpdateList();
    }

    #endregion

    #region [private Hilfsfunktionen]

    #region (private) FillList()

    /// <summary>
    /// Only one worker can run at a time. When m_cs.Busy is already set the call does nothing at
    /// all, with no message and no queueing.
    /// </summary>
    private void FillList()
    {
      if ( !m_cs.Busy )
      {
        FireAction( ActionEventArgs.ActionState.BUSY );
        // Busy is set before the thread starts, so a second click in between cannot start a second
        // worker.
        m_cs.Busy = true;

        // Marks are recorded before the reload replaces the rows.
        m_MarkedRowsTags = new StringArray( table.GetMarkedRowsTags() );

        // Sortierparameter merken
        table.StoreSortParams();

        // settings and start
        table.SetErrorText( GetResourceString( "TXT_TABLE_IS_FILLING" ), false );
        pageHeader.WaitCircleState = true;
        m_cs.Error = String.Empty;
        // Clearing the event stops DoUpdateList from mistaking the signal of the previous run for
        // the end of this one.
        m_cs.Event.Reset();
        // A fresh ExecControl keeps names, values and errors from an earlier run out of this
        // result.
        m_cs.ExecControlParam = new ExecControl();
        m_cs.ExecControlParam.Command = ExecControl.COMMAND.FILL;
        StartTickCount();
        // Exec gets the same ExecControl object that m_cs.ExecControlParam holds. The worker
        // writes into it and DoUpdateList later reads it from there.
        m_cs.Thread = new System.Threading.Thread( Exec );
        m_cs.Thread.Start( m_cs.ExecControlParam );
      }
    }

    #endregion

    #region (private) Remove()

    /// <summary>
    /// Same start sequence as FillList, but it sends the column 0 contents of the marked rows as
    /// the names to delete.
    /// </summary>
    private void Remove()
    {
      if ( !m_cs.Busy )
      {
        FireAction( ActionEventArgs.ActionState.BUSY );
        m_cs.Busy = true;

        m_MarkedRowsTags = new StringArray( table.GetMarkedRowsTags() );
        string[] names = table.GetMarkedColumnContent( 0 );
        // With no marked rows nothing is sent and the page goes back to idle.
        if ( names.GetLength( 0 ) > 0 )
        {
          // Sortierparameter merken
          table.StoreSortParams();

          // settings and start
          pageHeader.WaitCircleState = true;
          m_cs.Error = String.Empty;
          m_cs.Event.Reset();
          m_cs.ExecControlParam = new ExecControl();
          m_cs.ExecControlParam.Command = ExecControl.COMMAND.REMOVE;
          // Exec reads these names back with List1.ToStringArray() and passes all of them in one
          // DeleteCVariable call.
          m_cs.ExecControlParam.List1.Add( names );
          StartTickCount();
          m_cs.Thread = new System.Threading.Thread( Exec );
          m_cs.Thread.Start( m_cs.ExecControlParam );
        }
        else
        {
          // Nothing is marked, so the page returns to idle here, since no worker will reach
          // DoUpdateList.
          FireAction( ActionEventArgs.ActionState.IDLE );
          m_cs.Busy = false;
        }
      }
    }

    #endregion

    #region (private) Reset()

    /// <summary>
    /// Same flow as Remove, but with the RESET command, which sends the marked names to
    /// ResetCVariable.
    /// </summary>
    private void Reset()
    {
      if ( !m_cs.Busy )
      {
        FireAction( ActionEventArgs.ActionState.BUSY );
        m_cs.Busy = true;

        m_MarkedRowsTags = new StringArray( table.GetMarkedRowsTags() );
        string[] names = table.GetMarkedColumnContent( 0 );
        if ( names.GetLength( 0 ) > 0 )
        {
          // Sortierparameter merken
          table.StoreSortParams();

          // settings and start
          pageHeader.WaitCircleState = true;
          m_cs.Error = String.Empty;
          m_cs.Event.Reset();
          m_cs.ExecControlParam = new ExecControl();
          m_cs.ExecControlParam.Command = ExecControl.COMMAND.RESET;
          m_cs.ExecControlParam.List1.Add( names );
          StartTickCount();
          m_cs.Thread = new System.Threading.Thread( Exec );
          m_cs.Thread.Start( m_cs.ExecControlParam );
        }
        else
        {
          FireAction( ActionEventArgs.ActionState.IDLE );
          m_cs.Busy = false;
        }
      }
    }

    #endregion

    #region [private Worker-Thread]

    #region (private) Exec() 

    /// <summary>
    /// Runs on the worker thread. When obj is null, exe stays UNKNOWN and no case matches, yet the
    /// finally block still signals completion.
    /// </summary>
    private void Exec( object obj )
    {
      // DoUpdateList measures the timeout from this moment.
      m_cs.DateTimeThreadStart = DateTime.Now;
      ExecControl.COMMAND exe = ExecControl.COMMAND.UNKNOWN;
      ExecControl ec = null;
      if ( obj != null )
      {
        ec = ( ExecControl )obj;
        exe = ec.Command;
      }
      try
      {
        switch ( exe )
        {
          case ExecControl.COMMAND.FILL:
            {
              // Request variable list
              DpuRPCXmlRequest request = new DpuRPCXmlRequest();
              // The list is requested for this machine name and this user name.
              request.AddParamValue( "GetCVariableList", "g.station", Environment.MachineName );
              request.AddParamValue( "GetCVariableList", "g.user", Environment.UserName );

              // Send request to local server and wait for reply
              DpuRPCXmlReply reply = DpuPipeConnection.Post( request );

              // Analyse reply
              if ( !reply.HasFault( "GetCVariableList" ) )
              {
                // Names and values come back as parallel arrays. DoUpdateList indexes values with
                // the index of each name, so a values array shorter than names makes it fail and
                // show TXT_ERROR.
                string[] names = reply.GetParamValues( request.GetMethodName( 0 ), "g.names" );
                uint[] values = reply.GetParamValuesUInt32( request.GetMethodName( 0 ), "g.values" );
                ec.List1 = new StringArray( names );
                ec.uiList = values;
              }
              else AddFault( ec, reply, "GetCVariableList" );
              break;
            }
          case ExecControl.COMMAND.REMOVE:
            {
              DpuRPCXmlRequest request = new DpuRPCXmlRequest();
              // All marked names go in a single delete call. On success the list is fetched again
              // in the same run, so the table shows the state after the deletion.
              request.AddParamValue( "DeleteCVariable", "name", ec.List1.ToStringArray() );
              DpuRPCXmlReply reply = DpuPipeConnection.Post( request );
              if ( !reply.HasFault( "DeleteCVariable" ) )
              {
                request = new DpuRPCXmlRequest();
                request.AddParamValue( "GetCVariableList", "g.station", Environment.MachineName );
                request.AddParamValue( "GetCVariableList", "g.user", Environment.UserName );
                reply = DpuPipeConnection.Post( request );
                if ( !reply.HasFault( "GetCVariableList" ) )
                {
                  string[] names = reply.GetParamValues( request.GetMethodName( 0 ), "g.names" );
                  uint[] values = reply.GetParamValuesUInt32( request.GetMethodName( 0 ), "g.values" );
                  ec.List1 = new StringArray( names );
                  ec.uiList = values;
                }
                else AddFault( ec, reply, "GetCVariableList" );
              }
              else AddFault( ec, reply, "DeleteCVariable" );
              break;
            }
          // Mirrors REMOVE with ResetCVariable. If the reset faults, the error list is filled and
          // DoUpdateList shows the error instead of List1.
          case ExecControl.COMMAND.RESET:
            {
              DpuRPCXmlRequest request = new DpuRPCXmlRequest();
              request.AddParamValue( "ResetCVariable", "name", ec.List1.ToStringArray() );
              DpuRPCXmlReply reply = DpuPipeConnection.Post( request );
              if ( !reply.HasFault( "ResetCVariable" ) )
              {
                request = new DpuRPCXmlRequest();
                request.AddParamValue( "GetCVariableList", "g.station", Environment.MachineName );
                request.AddParamValue( "GetCVariableList", "g.user", Environment.UserName );
                reply = DpuPipeConnection.Post( request );
                if ( !reply.HasFault( "GetCVariableList" ) )
                {
                  string[] names = reply.GetParamValues( request.GetMethodName( 0 ), "g.names" );
                  uint[] values = reply.GetParamValuesUInt32( request.GetMethodName( 0 ), "g.values" );
                  ec.List1 = new StringArray( names );
                  ec.uiList = values;
                }
                else AddFault( ec, reply, "GetCVariableList" );
              }
              else AddFault( ec, reply, "ResetCVariable" );
              break;
            }
        }
      }
      catch ( System.Threading.ThreadAbortException tae )
      {
        // Reached when DoUpdateList aborts this thread after a timeout. Only a console line is
        // written, and the finally block still runs.
        Console.WriteLine( String.Format( "Exec() abort exception: {0}", tae.Message ) );
      }
      catch ( DpuException de )
      {
        // A failure to connect is shown as the no-pipe text. Any other DpuException is shown with
        // its message stack.
        if ( de.ErrorCode == RentaRo.ErrorCodes.ErrorCode.DPU_ERROR_FAILED_TO_CONNECT )
          ec.ErrorList.Add( GetResourceString( "TXT_NO_PIPE" ) );
        else
          ec.ErrorList.Add( de.MessageStack );
      }
      catch ( RentaRo.NamedPipes.NamedPipeIOException )
      {
        ec.ErrorList.Add( GetResourceString( "TXT_NO_PIPE" ) );
      }
      catch ( Exception ex )
      {
        // Both branches record the message. For any command other than FILL it is also shown in a
        // message box, raised from this worker thread.
        if ( exe == ExecControl.COMMAND.FILL )
          ec.ErrorList.Add( ex.Message );
        else
        {
          ec.ErrorList.Add( ex.Message );
          MessageBox.Show( ex.Message );
        }
      }
      finally
      {
        // Runs on success, fault and exception alike, so DoUpdateList always finds the event set
        // once the worker has finished.
        m_cs.Event.Set();
        PostReadyMessage( null );
      }
    }

    // A fault reply goes into the error list, so a failed list, delete or reset shows as an error.
    private void AddFault( ExecControl ec, DpuRPCXmlReply reply, string sMethod )
    {
      RentaRo.ErrorCodes.ErrorCode code = 0;
      string sText = String.Empty;
      // Fills code and sText from the fault of the named method in the reply.
      reply.GetFault( sMethod, ref code, ref sText );
      ec.ErrorList.Add( sText.Length > 0 ? sText : code.ToString() );
    }

    #endregion

    #region (private) DoUpdateList()

    /// <summary>
    /// Checks without blocking: WaitOne waits at most 1 ms. If the event is not set and the timeout
    /// has not passed, it returns with nothing changed and Busy still set.
    /// </summary>
    private void DoUpdateList()
    {
      bool fASync = false;
      // The elapsed time counts from DateTimeThreadStart, which Exec sets. For example, with a
      // 60-second timeout and a worker still running at 61 seconds, the timeout text is stored and
      // the worker is aborted.
      if ( ( DateTime.Now - m_cs.DateTimeThreadStart ) > m_cs.TimeSpanThreadTimeOut )
      {
        m_cs.Error = GetResourceString( "TXT_THREAD_TIMEOUT" );
        fASync = true; // thread consumtion asynchronous; UI request server asynchronous
      }
      if ( m_cs.Event.WaitOne( 1, false ) || fASync )
      {
        if ( fASync )
        {
          // Aborting raises ThreadAbortException inside Exec, whose finally block sets the event
          // again.
          if ( m_cs.Thread != null ) m_cs.Thread.Abort();
        }

        // Process content
        if ( m_cs.Error != String.Empty || m_cs.ExecControlParam.ErrorList.Count != 0 )
        {
          string strError = GetResourceString( "TXT_ERROR_LOCAL_SERVER" );
          if ( m_cs.ExecControlParam.ErrorList.Count > 0 )
            table.SetErrorText( String.Format( strError, m_cs.ExecControlParam.ErrorListString ), true );
          else
            table.SetErrorText( String.Format( strError, m_cs.Error ), true );
        }
        else
        {
          try
          {
            StringArray names = m_cs.ExecControlParam.List1;
            uint[] values = m_cs.ExecControlParam.uiList;
            // No variables: a 3-by-0 array empties the table, the header count is set to 0 and the
            // empty text is shown, with copying disabled.
            if ( names.Count == 0 )
            {
              EnableApplicationsCopyButton( false, false );
              // First index is the column and second is the row. For example, names {"a","b"} with
              // values {5,7} give list2[1,0]="a", list2[2,0]="5", list2[1,1]="b", list2[2,1]="7",
              // and an empty column 0.
              string[,] list2 = new string[3, 0];
              table.FillTable( list2, null, DpuBackColors, DpuForeColors, EnterpriseTable.PUMPMESSAGES.HANDLE, 
                               EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.YES );
              // Überschrift aktualisieren
              table.SetHeader( 0, 0 );
              table.SetErrorText( GetResourceString( "TXT_TABLE_EMPTY" ), true );
            }
            else
            {
              // rows in columns
              string[,] list2 = new string[3, names.Count];
              for ( int i = 0; i < names.Count; i++ )
              {
                list2[0, i] = ""; // colored sign
                list2[1, i] = names[i].ToString();
                list2[2, i] = values[i].ToString();
              }
              table.FillTable( list2, null, DpuBackColors, DpuForeColors, EnterpriseTable.PUMPMESSAGES.HANDLE, 
                               EnterpriseTable.INTERPRETFIRSTCOLUMNASMARK.YES  );
              // Rows are sorted after the table is filled. StoreSortParams ran before the request
              // was started.
              table.Sort();
              EnableApplicationsCopyButton( true, true );
            }
            // Pairs with the StartTickCount call made when the request began. It is skipped when
            // filling throws.
            StopTickCount();
          }
          catch ( Exception ex )
          {
            table.SetErrorText( String.Format( GetResourceString( "TXT_ERROR" ), ex.Message ), true );
          }
        }

        // Busy is cleared here, on every path that reached the event or the timeout (and where Remove
        // or Reset find nothing marked), so the next FillList, Remove or Reset can start.
        FireAction( ActionEventArgs.ActionState.IDLE );
        m_cs.Busy = false;
        // Stops the wait circle that FillList, Remove or Reset started.
        pageHeader.WaitCircleState = false;
      }
    }

    #endregion

    #endregion

    #region (private) tableRemote_ButtonEvent()

    /// <summary>
    /// Only events from this page's own table are handled. A left click dispatches on the button
    /// ID, and a double click always reloads.
    /// </summary>
    private void tableRemote_ButtonEvent( object sender, ButtonEventArgs e )
    {
      if ( sender == table )
      {
        switch ( e.Type )
        {
          case ButtonEventArgs.BUTTONTYPE.LeftButtonClick:
            {
              switch ( e.ButtonID )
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
            }
          case ButtonEventArgs.BUTTONTYPE.DoubleClick:
            {
              FillList();
              break;
            }
        }
      }
    }

    #endregion

    #endregion

    #region Component-Designer generierter Code

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Disposes the designer component container, if one exists, before base disposal.
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      pageHeader = new RentaRo.GUI.EnterpriseManager.PageHeader();
      table = new RentaRo.GUI.EnterpriseManager.EnterpriseTable();
      SuspendLayout();
      // 
      // pageHeader
      // 
      pageHeader.Anchor = ( ( AnchorStyles )( ( AnchorStyles.Top | AnchorStyles.Left ) | AnchorStyles.Right ) );
      pageHeader.BackColor = System.Drawing.SystemColors.Control;
      pageHeader.EnableProgress = false;
      pageHeader.Location = new System.Drawing.Point( 10, 3 );
      pageHeader.Name = "pageHeader";
      pageHeader.ProgressMax = 100;
      pageHeader.ProgressMin = 0;
      pageHeader.ProgressValue = 100;
      pageHeader.Size = new System.Drawing.Size( 780, 45 );
      pageHeader.TabIndex = 17;
      pageHeader.Text = "TXT_COUNTER";
      pageHeader.WaitCircleState = false;
      // 
      // table
      // 
      table.Anchor = ( ( AnchorStyles )( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
            | AnchorStyles.Left )
            | AnchorStyles.Right ) );
      table.Checked = false;
      table.Location = new System.Drawing.Point( 10, 50 );
      table.MinimumSize = new System.Drawing.Size( 100, 80 );
      table.MultiSelect = false;
      table.Name = "table";
      table.Size = new System.Drawing.Size( 780, 545 );
      table.SpaceBetweenButtons = 3;
      table.SpaceBetweenHeader = 10;
      table.TabIndex = 18;
      table.XPadding = 3;
      table.YPadding = 3;
      table.ButtonEvent += new RentaRo.GUI.EnterpriseManager.ButtonEventHandler( tableRemote_ButtonEvent );
      // 
      // C_VariableRemote
      // 
      AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add( table );
      Controls.Add( pageHeader );
      Name = "C_VariableLocal";
      Size = new System.Drawing.Size( 800, 600 );
      ResumeLayout( false );
    }

    #endregion

    #endregion
  }
}
