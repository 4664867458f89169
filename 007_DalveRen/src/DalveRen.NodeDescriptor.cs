/*
 * Holds the data behind one tree view node: node type, server status, an address made of host,
 * port, connection type and web service technology, a list of server strings, the node's control
 * and client state, the admin mode switch and several UI flags. The constructors either take the
 * address parts directly or parse them from a pipe-separated server string
 * "host|port|connectiontype", which may carry a fourth technology part. ExtServerName builds and
 * parses that same form. Apart from the constructors, IsHostDLSHost, WS_TechnologyString and
 * ExtServerName, the properties just read or write their fields.
 */
using System;
using System.Windows.Forms;
using RentaRo.HelpClasses;
using RentaRo.Common.Enums;
using RentaRo.LocalStorage;
using RentaRo.Common.Definitions;

namespace DalveRen
{
	/// <summary>
	/// Descriptor for tree node, server node in treeview
	/// default is a DLS TcpIp connection,
	/// a.k.a. configured directly with IP, port
	/// and connection type (SSL)
	/// or a group of directly configured severs (IP+port+SSL)
	/// </summary>
	public class NodeDescriptor
	{
		#region members
		private SERVER_STATUS m_ServerStatus;
		private NODE_TYPE m_Type;
		private TreeNode m_Node;
		private LanlerelNodeControl m_NodeControl;

		private string m_sHost = string.Empty;
		private string m_Port = string.Empty;
		private string m_ConnectionType = string.Empty;

		private WS_TECHNOLOGY_TYPE m_WS_Technology;
		/// <summary>
		/// Each entry is a server string; the list-based constructor reads only the first entry
		/// (index 0) to fill Host, Port, ConnectionType and the technology.
		/// </summary>
		private UniqueStringArray m_Servers = new UniqueStringArray();

		private ClientState m_ClientState = new ClientState();

		// mode flag: admin / user mode
		private bool m_fAdminMode = false;

		// additional flags
		private bool m_fImport = false;
		private bool m_fExport = false;
		private bool m_fDiscrete = false;
		private bool m_fSelect = false;	// (Enter) Key

		// Enter Key and value
		private bool m_fEnterKey = false;
		private string m_sEnterKeyText = string.Empty;

		// local server names: host names of the local servers when connected
		private UniqueStringArray m_LocalServerHosts = new UniqueStringArray();

		#endregion



		#region interfaces

		/// <summary>
		/// Host, Port and ConnectionType stay empty here, so ExtServerName returns an empty string
		/// and Servers stays an empty list.
		/// </summary>
		public NodeDescriptor(
			TreeNode node,
			NODE_TYPE type,
			bool fAdminMode)
		{
			m_Node = node;
			Type = type;
			m_fAdminMode = fAdminMode;
		}

		public NodeDescriptor(
			TreeNode node,
			NODE_TYPE type,
			WS_TECHNOLOGY_TYPE WS_Technology,
			string sHost, string sPort, string sConnectionType,
			bool fAdminMode)
		{
			m_Node = node;
			Type = type;
			m_WS_Technology = WS_Technology;
			Host = sHost;
			Port = sPort;
			m_fAdminMode = fAdminMode;
			ConnectionType = sConnectionType;
		}

		/// <summary>
		/// The address comes from the first list entry. A fourth part equal to exactly "WCF"
		/// selects WCF, and any other fourth part selects WSE. With only three parts, the
		/// technology keeps its default.
		/// </summary>
		public NodeDescriptor(
			TreeNode node,
			NODE_TYPE type, 
			UniqueStringArray Servers, 
			bool fAdminMode)
		{
			m_Node = node;
			Type = type;
			m_Servers = Servers;
			m_fAdminMode = fAdminMode;

			// first entry contains server list
			try 
			{
				string[] arSplit = m_Servers[0].ToString().Split('|');
				Host = arSplit[0];
				Port = arSplit[1];
				ConnectionType = arSplit[2];
				if (arSplit.Length > 3)
					m_WS_Technology = arSplit[3] == "WCF" 
						? WS_TECHNOLOGY_TYPE.WCF
						: WS_TECHNOLOGY_TYPE.WSE;
			}
			catch (Exception)
			{
				// With fewer than three parts, the indexing throws after some fields are already
				// set. For "srv01|4711", Host and Port are assigned, then arSplit[2] throws. Host
				// is then replaced by the whole entry "srv01|4711", while Port keeps "4711".
				if (m_Servers.Count > 0)
					Host = m_Servers[0].ToString();
			}
		}

		

		/// <summary>
		/// Parses the same way as the list constructor, but the given string also becomes the only
		/// entry of Servers.
		/// </summary>
		public NodeDescriptor(
			TreeNode node, 
			NODE_TYPE type, 
			string sServer,
			bool fAdminMode)
		{
			m_Node = node;
			Type = type;
			m_fAdminMode = fAdminMode;
			m_Servers.Add(sServer);

			try 
			{
				string[] arSplit = sServer.Split('|');
				Host = arSplit[0];
				Port = arSplit[1];
				ConnectionType = arSplit[2];
				if (arSplit.Length > 3)
					m_WS_Technology = arSplit[3] == "WCF" 
						? WS_TECHNOLOGY_TYPE.WCF
						: WS_TECHNOLOGY_TYPE.WSE;
			}
			catch (Exception)
			{
				// A string without a pipe, e.g. "srv01", throws at arSplit[1] and ends with Host =
				// "srv01" and Port empty.
				Host = sServer;
			}
		}

		#region local server names
		public UniqueStringArray LocalServerHosts
		{
			get { return m_LocalServerHosts; }
			set { m_LocalServerHosts = value; }
		}

		public bool IsHostDLSHost
		{
			// Host is lower-cased before the lookup, so "SRV01" is looked up as "srv01".
			get { return m_LocalServerHosts.Contains(Host.ToLower()); }
		}
		#endregion
		
		#region lists
		public UniqueStringArray Servers
		{
			get { return m_Servers; }
			set { m_Servers = value; }
		}
		#endregion
		#region server status
		public SERVER_STATUS ServerStatus
		{
			get { return m_ServerStatus; }
			set { m_ServerStatus = value; }
		}
		#endregion
		#region node type
		public NODE_TYPE Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}
		#endregion
		#region host / server
		public string Host
		{
			get { return m_sHost; }
			set { m_sHost = value; }
		}
		#endregion
		#region port
		public string Port
		{
			get { return m_Port; }
			set { m_Port = value; }
		}
		#endregion
		#region connection type
		public string ConnectionType
		{
			get { return m_ConnectionType; }
			set { m_ConnectionType = value; }
		}
		#endregion
		public WS_TECHNOLOGY_TYPE WS_Technology
		{
			get { return m_WS_Technology; }
			set { m_WS_Technology = value; }
		}

		public string WS_TechnologyString
		{
			get
			{
				// Any value other than WSE is reported as "WCF".
				if (WS_TECHNOLOGY_TYPE.WSE == m_WS_Technology)
					return "WSE";
				else
					return "WCF";
			}
		  set
		  {
		    // The match ignores case, so "WSE" and "wse" both select WSE; any other text leaves
		    // the technology unchanged. Unlike the constructors, a lower-case "wcf" is recognised
		    // here.
		    var type = value.ToLower();
		    if("wse" == type)
		    {
		      WS_Technology = WS_TECHNOLOGY_TYPE.WSE;
		    }
        else if("wcf" == type)
		    {
          WS_Technology = WS_TECHNOLOGY_TYPE.WCF;
		    }
		  }
		}



		public string ExtServerName
		{
			get
			{
				// Four parts, e.g. "srv01|4711|SSL|WCF"; a node without host, port and type gives
				// an empty string.
				string sResult = string.Format("{0}|{1}|{2}|{3}",
					this.Host,
					this.Port,
					this.ConnectionType,
          this.WS_Technology == WS_TECHNOLOGY_TYPE.WSE ? "WSE" : "WCF");
				if(sResult.StartsWith("|||"))
					sResult=String.Empty;
				return sResult;
			}
			set
			{
        var serverName = value;
        // An empty string clears host, port and connection type and resets the technology to WCF,
        // the counterpart of the getter's empty result.
        if (serverName == string.Empty)
        {
          Host = string.Empty;
          Port = string.Empty;
          ConnectionType = string.Empty;

          WS_Technology = WS_TECHNOLOGY_TYPE.WCF;
        }
        else
        {
          var arSplit = serverName.Split('|');
          // Fewer than four parts changes nothing, e.g. "srv01|4711|SSL" leaves all four fields as
          // they were. The technology part ignores case, and anything but "wse" gives WCF, so the
          // getter's output set back here restores the same fields.
          if (arSplit.Length > 3)
          {
            Host = arSplit[0];
            Port = arSplit[1];
            ConnectionType = arSplit[2];

            WS_Technology = arSplit[3].ToLower() == "wse"
              ? WS_TECHNOLOGY_TYPE.WSE
              : WS_TECHNOLOGY_TYPE.WCF;
          }
        }

			}
		}
		#region server control
		public LanlerelNodeControl NodeControl
		{
			get { return m_NodeControl; }
			set { m_NodeControl = value; }
		}
		#endregion
		#region client state
		public ClientState ClientState
		{
			get { return m_ClientState; }
			set { m_ClientState = value; }
		}
		#endregion
		#region admin mode
		public bool AdminMode
		{
			get { return m_fAdminMode; }
			set { m_fAdminMode = value; }
		}
		#endregion
		#region flags
		public bool FlagImport
		{
			get { return m_fImport; }
			set { m_fImport = value; }
		}

		public bool FlagExport
		{
			get { return m_fExport; }
			set { m_fExport = value; }
		}
		public bool FlagDiscrete
		{
			get { return m_fDiscrete; }
			set { m_fDiscrete = value; }
		}
		public bool FlagSelect
		{
			get { return m_fSelect; }
			set { m_fSelect = value; }
		}
		public bool FlagEnterKey
		{
			get { return m_fEnterKey; }
			set { m_fEnterKey = value; }
		}
		public string EnterKeyText
		{
			get { return m_sEnterKeyText; }
			set { m_sEnterKeyText = value; }
		}
		#endregion

		#endregion
	}
}
