/*
 * Builds the management window: a toolbar, a tree of the local machine and the configured servers,
 * a page area and a status line. Each tree node's Tag holds a NodeDescriptor, and selecting a node
 * creates the page class for its NODE_TYPE by reflection the first time and reuses it after that.
 * Only one page, m_Current, is active at a time; toolbar clicks, keys and action events go only to
 * it. Pages talk back through HandleMessage and EnableCopyButton, and a one-second timer recolours
 * server nodes from their reported status.
 */
using System;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using RentaRo.Common.Enums;
using RentaRo.HelpClasses;

namespace DalveRen
{
	public class FormMain : Form
	{
		const int MESSAGE_RESTART_ENTERPRISE_MANAGER = 1027;
		const int MESSAGE_REFRESH_TIMER = 1028;
		const int WM_INITPAGE = 1031;
		const string MODULE = "DalveRen";

		private string[] m_saServers;
		private bool m_fUseLocalTime = true;
		/// <summary>
		/// Pages clear this through WM_GETUNLOADFLAG; while it is false, neither the tree selection
		/// nor the form can change away from the current page.
		/// </summary>
		private bool m_fUnloadAllowed = true;
		private ProgramStyle m_Style = new ProgramStyle();
		/// <summary>
		/// The page currently shown, or null when the selected node has no descriptor.
		/// </summary>
		private LanlerelNodeControl m_Current;
		private TreeView m_Tree = new TreeView();
		private Panel m_PageArea = new Panel();
		private ToolStrip m_Tools = new ToolStrip();
		private ToolStripButton m_btUpdate, m_btCopy, m_btPrint, m_btSettings;
		private ToolStripStatusLabel m_Hint = new ToolStripStatusLabel();
		private Timer m_RefreshTimer = new Timer();

		public FormMain(string[] saServers)
		{
			m_saServers = saServers;
			Text = "Enterprise Manager";
			Size = new Size(1100, 700);
			KeyPreview = true;
			// Each handler checks the page's own Can* method again, because a button can stay
			// enabled after the page's state changes.
			m_btUpdate = AddTool("TXT_UPDATE", delegate { if (m_Current != null && m_Current.CanUpdate()) m_Current.UpDate(); });
			m_btCopy = AddTool("TXT_COPY", delegate { if (m_Current != null && m_Current.CanCopy()) m_Current.Copy(); });
			m_btPrint = AddTool("TXT_PRINT", delegate { if (m_Current != null && m_Current.CanPrint()) m_Current.Print(); });
			m_btSettings = AddTool("TXT_SETTINGS", delegate { if (m_Current != null && m_Current.HasSettingsDlg()) m_Current.SettingsDlg(); });
			m_Tree.Dock = DockStyle.Left;
			m_Tree.Width = 260;
			m_Tree.HideSelection = false;
			m_Tree.BeforeSelect += delegate (object s, TreeViewCancelEventArgs e) { e.Cancel = !m_fUnloadAllowed; };
			m_Tree.AfterSelect += delegate (object s, TreeViewEventArgs e) { ShowPage(e.Node); };
			m_PageArea.Dock = DockStyle.Fill;
			StatusStrip status = new StatusStrip { AutoSize = false };
			status.Items.Add(m_Hint);
			// The Fill panel is added first so that it docks last and takes the space the status
			// strip, toolbar, tree and splitter leave over.
			Controls.Add(m_PageArea);
			Controls.Add(new Splitter { Dock = DockStyle.Left });
			Controls.Add(m_Tree);
			Controls.Add(m_Tools);
			Controls.Add(status);
			m_RefreshTimer.Interval = 1000;
			m_RefreshTimer.Tick += delegate { UpdateServerNodes(m_Tree.Nodes); };
			// A missing key keeps local time on; a nonzero UseLocalTime value turns it on, zero
			// turns it off, and any read or conversion error is ignored.
			try
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\DalroLor\modules\" + MODULE))
					if (key != null)
						m_fUseLocalTime = Convert.ToInt32(key.GetValue("UseLocalTime", 1)) != 0;
			}
			catch
			{
			}
			BuildTree();
			m_RefreshTimer.Start();
		}

		public static bool IsAnAdministrator()
		{
			try
			{
				// Any failure to query the current identity counts as not an administrator.
				return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
			}
			catch
			{
				return false;
			}
		}

		private ToolStripButton AddTool(string sKey, EventHandler handler)
		{
			ToolStripButton bt = new ToolStripButton(LanlerelNodeControl.ResourceString(sKey), null, handler);
			m_Tools.Items.Add(bt);
			return bt;
		}

		/// <summary>
		/// Returns null without adding anything when the assembly has no page class for the type,
		/// so callers must check the result. The factory gets the new TreeNode so the descriptor
		/// can hold it.
		/// </summary>
		private TreeNode AddNode(TreeNodeCollection nodes, string sText, NODE_TYPE type, Func<TreeNode, NodeDescriptor> descriptor)
		{
			if (PageType(type) == null)
				return null;
			TreeNode tn = new TreeNode(sText);
			tn.Tag = descriptor(tn);
			nodes.Add(tn);
			return tn;
		}

		/// <summary>
		/// Maps the node type to a class name in the DalveRen namespace of this assembly; a type
		/// with no case, or a class that is not there, gives null.
		/// </summary>
		private static Type PageType(NODE_TYPE type)
		{
			string sClass;
			switch (type)
			{
				case NODE_TYPE.LOCAL: sClass = "Local"; break;
				case NODE_TYPE.SERVER: sClass = "RemoteServerHome"; break;
				case NODE_TYPE.RIGHTS_LOCAL: sClass = "RightsLocal"; break;
				case NODE_TYPE.RIGHTS_REMOTE: sClass = "RightsRemote"; break;
				case NODE_TYPE.LOGGING_REMOTE: sClass = "LoggingRemote"; break;
				case NODE_TYPE.C_VARIABLE_LOCAL: sClass = "C_VariableLocal"; break;
				case NODE_TYPE.C_VARIABLE_REMOTE: sClass = "C_VariableRemote"; break;
				case NODE_TYPE.G_VARIABLE_REMOTE: sClass = "G_VariableRemote"; break;
				case NODE_TYPE.MIGRATION: sClass = "Migration"; break;
				default: return null;
			}
			return typeof(FormMain).Assembly.GetType("DalveRen." + sClass);
		}

		/// <summary>
		/// The local machine node is kept only if it has its own page or at least one child page;
		/// each server becomes a top node with its remote children.
		/// </summary>
		private void BuildTree()
		{
			bool fAdmin = IsAnAdministrator();
			UniqueStringArray servers = new UniqueStringArray(m_saServers);

			TreeNode tnLocal = new TreeNode(Environment.MachineName);
			tnLocal.Tag = PageType(NODE_TYPE.LOCAL) == null ? null : new NodeDescriptor(tnLocal, NODE_TYPE.LOCAL, fAdmin);
			AddNode(tnLocal.Nodes, Res("TXT_RIGHTS"), NODE_TYPE.RIGHTS_LOCAL, tn => new NodeDescriptor(tn, NODE_TYPE.RIGHTS_LOCAL, servers, fAdmin));
			AddNode(tnLocal.Nodes, Res("TXT_COUNTER"), NODE_TYPE.C_VARIABLE_LOCAL, tn => new NodeDescriptor(tn, NODE_TYPE.C_VARIABLE_LOCAL, fAdmin));
			AddNode(tnLocal.Nodes, Res("TXT_MIGRATION"), NODE_TYPE.MIGRATION, tn => new NodeDescriptor(tn, NODE_TYPE.MIGRATION, fAdmin));
			if (tnLocal.Tag != null || tnLocal.Nodes.Count > 0)
				m_Tree.Nodes.Add(tnLocal);

			foreach (string sServer in servers)
			{
				TreeNode tnServer = AddNode(m_Tree.Nodes, "", NODE_TYPE.SERVER, tn => new NodeDescriptor(tn, NODE_TYPE.SERVER, sServer, fAdmin));
				if (tnServer == null)
					continue;
				NodeDescriptor nd = (NodeDescriptor)tnServer.Tag;
				// The descriptor built from the server string supplies Host and Port, so the label
				// is set after AddNode has created it.
				tnServer.Text = nd.Host + ":" + nd.Port;
				AddNode(tnServer.Nodes, Res("TXT_RIGHTS"), NODE_TYPE.RIGHTS_REMOTE, tn => new NodeDescriptor(tn, NODE_TYPE.RIGHTS_REMOTE, sServer, fAdmin));
				AddNode(tnServer.Nodes, Res("TXT_COUNTER"), NODE_TYPE.C_VARIABLE_REMOTE, tn => new NodeDescriptor(tn, NODE_TYPE.C_VARIABLE_REMOTE, sServer, fAdmin));
				AddNode(tnServer.Nodes, Res("TXT_G_VARIABLE"), NODE_TYPE.G_VARIABLE_REMOTE, tn => new NodeDescriptor(tn, NODE_TYPE.G_VARIABLE_REMOTE, sServer, fAdmin));
				AddNode(tnServer.Nodes, Res("TXT_LOGGING_REMOTE"), NODE_TYPE.LOGGING_REMOTE, tn => new NodeDescriptor(tn, NODE_TYPE.LOGGING_REMOTE, sServer, fAdmin));
			}
			m_Tree.ExpandAll();
			// Selecting the first node raises AfterSelect, which opens its page through ShowPage.
			if (m_Tree.Nodes.Count > 0)
				m_Tree.SelectedNode = m_Tree.Nodes[0];
		}

		private static string Res(string sKey)
		{
			return LanlerelNodeControl.ResourceString(sKey);
		}

		/// <summary>
		/// Deactivates the old page first, then disables copy and print until the new page enables
		/// them through EnableCopyButton.
		/// </summary>
		private void ShowPage(TreeNode tn)
		{
			if (m_Current != null)
			{
				m_Current.DeInit();
				m_Current.Visible = false;
				m_Current = null;
			}
			EnableCopyButton(false, false);
			NodeDescriptor nd = tn.Tag as NodeDescriptor;
			if (nd == null)
				return;
			if (nd.NodeControl == null)
			{
				// The page class must have a constructor taking (FormMain, NodeDescriptor,
				// ProgramStyle, ClientState, string), or CreateInstance throws.
				LanlerelNodeControl page = (LanlerelNodeControl)Activator.CreateInstance(PageType(nd.Type), this, nd, m_Style, nd.ClientState, MODULE);
				page.Dock = DockStyle.Fill;
				page.ActionEvent += Page_ActionEvent;
				nd.NodeControl = page;
				m_PageArea.Controls.Add(page);
				// m_Current is set before Init so action events the page raises during Init pass
				// the sender check in Page_ActionEvent.
				m_Current = page;
				page.Init(m_fUseLocalTime, STORAGEMODE.ALLUSER);
			}
			else
			{
				// A page already built for this node is reused: shown again and refreshed, without
				// a second Init.
				m_Current = nd.NodeControl;
				m_Current.Visible = true;
				m_Current.Refresh(true, true);
			}
			UpdateCommands();
		}

		/// <summary>
		/// Walks the whole tree recursively; only the active page gets DeInit, and every cached
		/// page is closed, disposed and removed from its descriptor.
		/// </summary>
		private void UnloadPages(TreeNodeCollection nodes)
		{
			foreach (TreeNode tn in nodes)
			{
				NodeDescriptor nd = tn.Tag as NodeDescriptor;
				if (nd != null && nd.NodeControl != null)
				{
					if (nd.NodeControl == m_Current)
						m_Current.DeInit();
					nd.NodeControl.Close();
					nd.NodeControl.Dispose();
					nd.NodeControl = null;
				}
				UnloadPages(tn.Nodes);
			}
			m_Current = null;
		}

		private void UpdateServerNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode tn in nodes)
			{
				NodeDescriptor nd = tn.Tag as NodeDescriptor;
				// Green for RUNNING, red for STOPPED, the tree's default colour for every other
				// status.
				if (nd != null && nd.Type == NODE_TYPE.SERVER)
					tn.ForeColor = nd.ServerStatus == SERVER_STATUS.RUNNING ? Color.Green : nd.ServerStatus == SERVER_STATUS.STOPPED ? Color.Red : m_Tree.ForeColor;
				UpdateServerNodes(tn.Nodes);
			}
		}

		/// <summary>
		/// Copy and print are not set here; the page controls them through EnableCopyButton.
		/// </summary>
		private void UpdateCommands()
		{
			bool fPage = m_Current != null;
			m_btUpdate.Enabled = fPage && m_Current.CanUpdate();
			m_btSettings.Enabled = fPage && m_Current.HasSettingsDlg();
		}

		private void Page_ActionEvent(object sender, ActionEventArgs e)
		{
			// Events from pages that are hidden but still working are dropped so they cannot
			// change the toolbar or status line.
			if (sender != m_Current)
				return;
			switch (e.State)
			{
				case ActionEventArgs.ActionState.BUSY:
					m_Hint.Text = "...";
					m_btUpdate.Enabled = false;
					break;
				case ActionEventArgs.ActionState.IDLE:
					// Only the busy marker is cleared, so a hint set meanwhile, such as the time
					// from StopTickCount, stays visible.
					if (m_Hint.Text == "...")
						m_Hint.Text = String.Empty;
					UpdateCommands();
					break;
				case ActionEventArgs.ActionState.HINT:
					m_Hint.Text = e.Hint;
					break;
			}
		}

		public void EnableCopyButton(bool fCopy, bool fPrint)
		{
			m_btCopy.Enabled = fCopy;
			m_btPrint.Enabled = fPrint;
		}

		/// <summary>
		/// Reached through PostToParent, so it runs on the UI thread. For each flag message a
		/// nonzero wParam means on and zero means off.
		/// </summary>
		public void HandleMessage(int nMsg, IntPtr wParam, IntPtr lParam)
		{
			switch (nMsg)
			{
				case (int)WNDMSG.WM_GETUNLOADFLAG:
					m_fUnloadAllowed = wParam != IntPtr.Zero;
					break;
				case (int)WNDMSG.WM_CHANGEPAGE:
				case WM_INITPAGE:
					UpdateCommands();
					break;
				case MESSAGE_RESTART_ENTERPRISE_MANAGER:
					if (wParam != IntPtr.Zero)
						UpdateServerNodes(m_Tree.Nodes);
					break;
				case MESSAGE_REFRESH_TIMER:
					m_RefreshTimer.Enabled = wParam != IntPtr.Zero;
					break;
			}
		}

		/// <summary>
		/// KeyPreview lets the form see keys before the focused control: Ctrl+A selects all, F5
		/// updates only when the page allows it, and every other key goes to the page.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (m_Current == null)
				return;
			if (e.Control && e.KeyCode == Keys.A)
				m_Current.SelectAll();
			else if (e.KeyCode == Keys.F5 && m_Current.CanUpdate())
				m_Current.UpDate();
			else
				m_Current.HandleKey(e.KeyCode, e.Control);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Closing is refused while the current page has blocked unloading.
			if (!m_fUnloadAllowed)
			{
				e.Cancel = true;
				return;
			}
			// The timer is stopped first so no tick touches tree nodes while pages are torn down.
			m_RefreshTimer.Stop();
			UnloadPages(m_Tree.Nodes);
			base.OnFormClosing(e);
		}
	}
}
