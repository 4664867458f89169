/*
 * Lets the user pick a profile entry by scope, name, version, type, section and key, then read or
 * write that entry's value over an RPC pipe. The local profiles are loaded once into m_doc, and
 * each Update method fills one combo box with an XPath query over that document. When setting Text
 * selects a list item, the box raises SelectedIndexChanged, so one choice flows down the chain to
 * the key box and on to ReadValue. The six selections are saved to the module's current-user
 * registry key on close and restored on load, unless the second constructor supplied presets. Each
 * m_fPrevent flag stops its handler from re-entering while its update runs.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using RentaRo.DpuRPC;
using RentaRo.DpuPipe;
using RentaRo.Profiles;
using RentaRo.Exceptions;
using RentaRo.ErrorCodes;
using RentaRo.HelpClasses;
using RentaRo.RegistryClasses;
using RentaRo.NamedPipes;
using RentaRo.GUI.DpuFormular;
using Microsoft.Win32;

namespace DalveRen
{
	public partial class MaintainStorage : DpuForm
	{
		/// <summary>
		/// Names the registry key and window-position slot this form uses, and is passed into every
		/// DpuException it raises.
		/// </summary>
		private string m_sModule = String.Empty;

		/// <summary>
		/// Presets from the second constructor. Load only tests m_sSPName, so an empty name there
		/// falls back to the registry values.
		/// </summary>
		private string m_sSPName = String.Empty;
		private string m_sSPVersion = String.Empty;
		private string m_sSPType = String.Empty;

		/// <summary>
		/// One guard per selection handler, set only while that handler's Update call runs.
		/// </summary>
		private bool m_fPreventUpdateSPName = false;
		private bool m_fPreventUpdateSPVersion = false;
		private bool m_fPreventUpdateSPType = false;
		private bool m_fPreventUpdateSection = false;
		private bool m_fPreventUpdateKey = false;

        private DpuLocalProfilesProvider m_profilesProvider = new DpuLocalProfilesProvider();
        /// <summary>
        /// Starts as an empty document, so queries return no nodes until ReadProfiles succeeds; a
        /// failed reload keeps the previous document.
        /// </summary>
        private XmlDocument m_doc = new XmlDocument();
        
		/// <summary>
		/// Without presets, Load restores the last selections saved for m_sModule.
		/// </summary>
		public MaintainStorage(string sModule)
		{
			m_sModule = sModule;
 			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// Standardvorgaben
			//
			InitializeBaseComponent(System.Reflection.Assembly.GetCallingAssembly());
			RestoreWindowPos(m_sModule, RESTORETYPE.POS);
		}

		/// <summary>
		/// Section and key are not preset here, and Load forces the scope to "user".
		/// </summary>
		public MaintainStorage(string sModule, string sSPName, string sSPVersion, string sSPType)
		{
			m_sModule = sModule;
			m_sSPName = sSPName;
			m_sSPVersion = sSPVersion;
			m_sSPType = sSPType;
 			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// Standardvorgaben
			//
			InitializeBaseComponent(System.Reflection.Assembly.GetCallingAssembly());
			RestoreWindowPos(m_sModule, RESTORETYPE.POS);
		}

		private void MaintainStorage_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// The window position is stored first, so a registry failure below cannot lose it;
			// registry errors are swallowed so closing never fails.
			StoreWindowPos(m_sModule);
			try
			{
				RegistryBase Reg = new RegistryBase(Registry.CurrentUser,@"Software\DalroLor\modules\" + m_sModule + @"\");
				Reg.Open(RegistryBase.OPEN_MODE.READWRITE);
				// Each value is stored under the form Name plus the control Name, the same names
				// Load reads back through GPPS.
				Reg.SPPS(Name + cbbScope.Name, cbbScope.Text);
				Reg.SPPS(Name + cbbSPName.Name, cbbSPName.Text);
				Reg.SPPS(Name + cbbSPVersion.Name, cbbSPVersion.Text);
				Reg.SPPS(Name + cbbSPType.Name, cbbSPType.Text);
				Reg.SPPS(Name + cbbSection.Name, cbbSection.Text);
				Reg.SPPS(Name + cbbKey.Name, cbbKey.Text);
				Reg.Close();
			}
			catch
			{
			}
		}

		private void MaintainStorage_Load(object sender, System.EventArgs e)
		{
			cbbScope.Items.Add("user");
			cbbScope.Items.Add("global");
			if(0 == m_sSPName.Length)
			{
				try
				{
					RegistryBase Reg = new RegistryBase(Registry.CurrentUser,@"Software\DalroLor\modules\" + m_sModule + @"\");
					Reg.Open(RegistryBase.OPEN_MODE.READONLY);
					// Scope falls back to "user" and the other boxes to empty text when nothing is
					// stored.
					cbbScope.Text = Reg.GPPS(Name + cbbScope.Name, "user");
					cbbSPName.Text = Reg.GPPS(Name + cbbSPName.Name, "");
					cbbSPVersion.Text = Reg.GPPS(Name + cbbSPVersion.Name, "");
					cbbSPType.Text = Reg.GPPS(Name + cbbSPType.Name, "");
					cbbSection.Text = Reg.GPPS(Name + cbbSection.Name, "");
					cbbKey.Text = Reg.GPPS(Name + cbbKey.Name, "");
					Reg.Close();
				}
				catch
				{
				}
			}
			else
			{
				cbbScope.Text = "user";
				cbbSPName.Text = m_sSPName;
				cbbSPVersion.Text = m_sSPVersion;
				cbbSPType.Text = m_sSPType;
			}
			// Must run before UpdateSPName, because the whole cascade queries m_doc.
			ReadProfiles();
			// Starts the cascade; the texts set above survive only where a matching option is
			// found at each level.
			UpdateSPName(cbbScope.Text);
			
        }

        private void ReadProfiles()
        {
            try
            {
				// If this throws, the message is shown and m_doc is left unchanged.
				m_doc = m_profilesProvider.GetLocalProfiles(null, null, "*", "*", "*", "*", "*");
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
        }

		private void cbbScope_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!m_fPreventUpdateSPName)
			{
				m_fPreventUpdateSPName = true;
				UpdateSPName(cbbScope.Text);
				m_fPreventUpdateSPName = false;
			}
		}

		/*
		 * execute XPath to get the possible options for the SPName-box
		 */
		private void UpdateSPName(string sScope)
		{
			string sXPath;
			XmlNodeList nodes;
			// The current text is kept before the box is cleared, so a restored or earlier choice
			// can be reselected if still offered.
			string sText = cbbSPName.Text;
			// For scope "user" this gives envelope/out/subprofile[@location='user'].
			sXPath = String.Format("envelope/out/subprofile[@location='{0}']", sScope);
			nodes = m_doc.SelectNodes(sXPath);
			cbbSPName.Items.Clear();
			cbbSPName.Text = String.Empty;
			// With no matching nodes the box stays empty and no selection event fires, so the
			// lower boxes are not refilled.
			if(nodes.Count > 0)
            {
				UniqueStringArray aU = new UniqueStringArray();
                foreach(XmlNode node in nodes)
                {
					aU.Add(node.Attributes["name"].InnerText);
				}
				Boolean fFound = false;
				foreach(string value in aU)
				{
					if(value == sText)
						fFound = true;
					cbbSPName.Items.Add(value);
				}
				if(0 == cbbSPName.Items.Count)
				{
					cbbSPName.Text = "";
				}
				else
				{
					// Example: sText "A" with options {"B","A"} keeps "A"; sText "C" selects the
					// first option "B". Either way the selection drives UpdateSPVersion.
					if(fFound)
					{
						cbbSPName.Text = sText;
					}
					else
					{
						cbbSPName.Text = cbbSPName.Items[0].ToString();
					}
				}
			}						
		}

		private void cbbSPName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!m_fPreventUpdateSPVersion)
			{
				m_fPreventUpdateSPVersion = true;
				UpdateSPVersion(cbbScope.Text, cbbSPName.Text);
				m_fPreventUpdateSPVersion = false;
			}
		}

		/*
		 * execute XPath to get the possible options for the SPVersion-box
		 */
		private void UpdateSPVersion(string sScope, string sSPName)
		{
			string sXPath;
			XmlNodeList nodes;
			string sText = cbbSPVersion.Text;
			// Versions are limited to subprofiles matching both the chosen name and scope; the
			// keep-or-first rule matches UpdateSPName.
			sXPath = String.Format("envelope/out/subprofile[@name='{0}' and @location='{1}']", sSPName, sScope);
			nodes = m_doc.SelectNodes(sXPath);
			cbbSPVersion.Items.Clear();
			cbbSPVersion.Text = String.Empty;
			if(nodes.Count > 0)
            {
				UniqueStringArray aU = new UniqueStringArray();
				foreach(XmlNode node in nodes)
                {
					aU.Add(node.Attributes["version"].InnerText);
				}
				Boolean fFound = false;
				foreach(string value in aU)
				{
					if(value == sText)
						fFound = true;
					cbbSPVersion.Items.Add(value);
				}
				if(0 == cbbSPVersion.Items.Count)
				{
					cbbSPVersion.Text = "";
				}
				else
				{
					if(fFound)
					{
						cbbSPVersion.Text = sText;
					}
					else
					{
						cbbSPVersion.Text = cbbSPVersion.Items[0].ToString();
					}
				}
			}						
		}

		private void cbbSPVersion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!m_fPreventUpdateSPType)
			{
				m_fPreventUpdateSPType = true;
				UpdateSPType(cbbScope.Text, cbbSPName.Text, cbbSPVersion.Text);
				m_fPreventUpdateSPType = false;
			}
		}

		/*
		 * execute XPath to get the possible options for the SPType-box
		 */
		private void UpdateSPType(string sScope, string sSPName, string sSPVersion)
		{
			string sXPath;
			XmlNodeList nodes;
			string sText = cbbSPType.Text;
			// Types need a match on name, version and scope; the chosen type then drives
			// UpdateSection.
			sXPath = String.Format("envelope/out/subprofile[@name='{0}' and @version='{1}' and @location='{2}']", sSPName, sSPVersion, sScope);
			nodes = m_doc.SelectNodes(sXPath);
			cbbSPType.Items.Clear();
			cbbSPType.Text = String.Empty;
			if(nodes.Count > 0)
            {
				UniqueStringArray aU = new UniqueStringArray();
				foreach(XmlNode node in nodes)
                {
					aU.Add(node.Attributes["type"].InnerText);
				}
				Boolean fFound = false;
				foreach(string value in aU)
				{
					if(value == sText)
						fFound = true;
					cbbSPType.Items.Add(value);
				}
				if(0 == cbbSPType.Items.Count)
				{
					cbbSPType.Text = "";
				}
				else
				{
					if(fFound)
					{
						cbbSPType.Text = sText;
					}
					else
					{
						cbbSPType.Text = cbbSPType.Items[0].ToString();
					}
				}
			}						
		}

		private void cbbSPType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!m_fPreventUpdateSection)
			{
				m_fPreventUpdateSection = true;
				UpdateSection(cbbScope.Text, cbbSPName.Text, cbbSPVersion.Text, cbbSPType.Text);
				m_fPreventUpdateSection = false;
			}
		}

		/// <summary>
		/// Walks a section and its nested section children depth-first, adding each one as a
		/// slash-joined path. Example: section "a" containing "b", which contains "c", adds "a",
		/// "a/b" and "a/b/c". sParent is a local copy per call, so sibling sections do not see each
		/// other's names.
		/// </summary>
		private void CollectSections(XmlNode node, string sParent, ref UniqueStringArray U)
        {
			string sThis = node.Attributes["name"].InnerText;
			// The slash goes in only when a parent exists, so top-level sections get no leading
			// slash.
			if(0 < sParent.Length)
				sParent += "/";
			sParent += sThis;
			U.Add(sParent);
			XmlNodeList nodes;
			nodes = node.SelectNodes("section");
			foreach(XmlNode child in nodes)
            {
				CollectSections(child, sParent, ref U);
            }
        }

		/*
		 * execute XPath to get the possible options for the SPSection-box
		 */
		private void UpdateSection(string sScope, string sSPName, string sSPVersion, string sSPType)
		{
			// Selects only the top-level sections of the matching subprofile; nested ones are
			// reached through CollectSections.
			string sXPath = String.Format("envelope/out/subprofile[@name='{0}' and @version='{1}' and @type='{2}' and @location='{3}']/section",
				sSPName, sSPVersion, sSPType, sScope);
			string sText = cbbSection.Text;
			XmlNodeList nodes;
			nodes = m_doc.SelectNodes(sXPath);
			cbbSection.Items.Clear();
			cbbSection.Text = String.Empty;
			if(nodes.Count > 0)
            {
				UniqueStringArray aU = new UniqueStringArray();
				foreach(XmlNode node in nodes)
                {
					string sParent = "";
					// Each top-level section starts a fresh path with an empty parent.
					CollectSections(node, sParent, ref aU);
				}
				Boolean fFound = false;
				foreach(string value in aU)
				{
					if(value == sText)
						fFound = true;
					cbbSection.Items.Add(value);
				}
				if(0 == cbbSection.Items.Count)
				{
					cbbSection.Text = "";
				}
				else
				{
					if(fFound)
					{
						cbbSection.Text = sText;
					}
					else
					{
						cbbSection.Text = cbbSection.Items[0].ToString();
					}
				}
			}						
		}

		private void cbbSection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!m_fPreventUpdateKey)
			{
				m_fPreventUpdateKey = true;
				UpdateKeys(cbbScope.Text, cbbSPName.Text, cbbSPVersion.Text, cbbSPType.Text, cbbSection.Text);
				m_fPreventUpdateKey = false;
			}
		}

		/*
		 * execute XPath to get the possible options for the SPKey-box
		 */
		private void UpdateKeys(string sScope, string sSPName, string sSPVersion, string sSPType, string sSection)
		{
			// Reverses the path built by CollectSections: "a/b" becomes
			// /section[@name='a']/section[@name='b'], which leads to the keys of that exact nested
			// section. An empty section text yields /section[@name=''].
			string[] aS = sSection.Split('/');
			string S = String.Empty;
			foreach(string s in aS)
			{
				S += String.Format("/section[@name='{0}']", s);
			}
			string sXPath = String.Format("envelope/out/subprofile[@name='{0}' and @version='{1}' and @type='{2}' and @location='{3}']{4}/key",
				sSPName, sSPVersion, sSPType, sScope, S);
			string sText = cbbKey.Text;
			XmlNodeList nodes;
			nodes = m_doc.SelectNodes(sXPath);
			cbbKey.Items.Clear();
			cbbKey.Text = String.Empty;
			// The value box is cleared, so a value read for the previous key is not shown under
			// the new one.
			edValue.Text = "";
			if(nodes.Count > 0)
            {
				UniqueStringArray aU = new UniqueStringArray();
                foreach(XmlNode node in nodes)
                {
					aU.Add(node.Attributes["name"].InnerText);
				}
				Boolean fFound = false;
				foreach(string value in aU)
				{
					if(value == sText)
						fFound = true;
					cbbKey.Items.Add(value);
				}
				if(0 == cbbKey.Items.Count)
				{
					cbbKey.Text = "";
				}
				else
				{
					if(fFound)
					{
						cbbKey.Text = sText;
					}
					else
					{
						cbbKey.Text = cbbKey.Items[0].ToString();
					}
				}
			}
		}

		private void cbbKey_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reads triggered by a selection change stay silent; the Read button shows errors.
			ReadValue(true);
		}

		private void btRead_Click(object sender, System.EventArgs e)
		{
			ReadValue(false);
		}

		private void btWrite_Click(object sender, System.EventArgs e)
		{
			WriteValue();
		}

		/// <summary>
		/// Posts a SetValue request built from the six selections, the Windows user name and the
		/// edited text as a string value. A fault in the reply becomes a DpuException, and every
		/// failure ends in a message box titled with the form caption.
		/// </summary>
		private void WriteValue()
		{
			try
			{
				DpuRPCXmlRequest request = new DpuRPCXmlRequest();
				request.AddParamValue("SetValue", "g.category", cbbScope.Text);
				request.AddParamValue("SetValue", "g.user", System.Environment.UserName);
				request.AddParamValue("SetValue", "s.name", cbbSPName.Text);
				request.AddParamValue("SetValue", "s.type", cbbSPType.Text);
				request.AddParamValue("SetValue", "s.version", cbbSPVersion.Text);
				request.AddParamValue("SetValue", "s.section", cbbSection.Text);
				request.AddParamValue("SetValue", "s.key", cbbKey.Text);
				request.AddParamValue("SetValue", "s.default", "");
				request.AddParamValue("SetValue", "g.content", edValue.Text);
				request.AddParamValue("SetValue", "g.variabletype", "string");
				DpuRPCXmlReply reply = DpuPipeConnection.Post(request);
				RentaRo.ErrorCodes.ErrorCode ec = ErrorCode.OK;
				string sMessage = String.Empty;
				if(reply.GetFault("SetValue", ref ec, ref sMessage))
				{
					throw new DpuException(m_sModule, "MaintainStorage.WriteValue", sMessage, ec);
				}
			}
			catch(NamedPipeIOException )
			{
				try
				{
					throw new DpuException(m_sModule, "MaintainStorage.WriteValue", "no pipe", ErrorCode.FAIL_PIPE);
				}
				catch(DpuException ex)
				{
					MessageBox.Show(ex.Message, Text);
				}
			}
			catch(DpuException ex)
			{
				MessageBox.Show(ex.Message, Text);
			}
			catch(System.Exception ex)
			{
				try
				{
					throw new DpuException(m_sModule, "MaintainStorage.WriteValue", ex.Message, ErrorCode.FAIL_SYS);
				}
				catch(DpuException ex2)
				{
					MessageBox.Show(ex2.Message, Text);
				}
			}
			// Runs after success or failure and reloads only m_doc; the combo boxes are refilled
			// from it at the next selection change.
			ReadProfiles();
		}

		/// <summary>
		/// fSuppressErrors set to true hides the message boxes but still clears or disables edValue
		/// on a fault.
		/// </summary>
		private void ReadValue(bool fSuppressErrors)
		{
			try
			{
				DpuRPCXmlRequest request = new DpuRPCXmlRequest();
				request.AddParamValue("GetValue", "g.category", cbbScope.Text);
				request.AddParamValue("GetValue", "g.user", System.Environment.UserName);
				request.AddParamValue("GetValue", "s.name", cbbSPName.Text);
				request.AddParamValue("GetValue", "s.type", cbbSPType.Text);
				request.AddParamValue("GetValue", "s.version", cbbSPVersion.Text);
				request.AddParamValue("GetValue", "s.section", cbbSection.Text);
				request.AddParamValue("GetValue", "s.key", cbbKey.Text);
				request.AddParamValue("GetValue", "s.default", "");
				request.AddParamValue("GetValue", "g.variabletype", "string");
				DpuRPCXmlReply reply = DpuPipeConnection.Post(request);
				RentaRo.ErrorCodes.ErrorCode ec = ErrorCode.OK;
				string sMessage = String.Empty;
				if(reply.GetFault("GetValue", ref ec, ref sMessage))
				{
					edValue.Text = "";
					// Only NOTFOUND disables the value box; other faults leave its Enabled state
					// as it was.
					if(ec == ErrorCode.NOTFOUND)
					{
						edValue.Enabled = false;
					}
					throw new DpuException(m_sModule, "MaintainStorage.ReadValue", sMessage, ec);
				}
				// A successful read always re-enables the box, undoing an earlier NOTFOUND.
				edValue.Enabled = true;
				edValue.Text = reply.GetParamValue("GetValue", "g.content");
			}
			catch(NamedPipeIOException )
			{
				try
				{
					throw new DpuException(m_sModule, "MaintainStorage.ReadValue", "no pipe", ErrorCode.FAIL_PIPE);
				}
				catch(DpuException ex)
				{
					if(!fSuppressErrors)
						MessageBox.Show(ex.Message, Text);
				}
			}
			catch(DpuException ex)
			{
				if(!fSuppressErrors)
					MessageBox.Show(ex.Message, Text);
			}
			catch(System.Exception ex)
			{
				try
				{
					throw new DpuException(m_sModule, "MaintainStorage.ReadValue", ex.Message, ErrorCode.FAIL_SYS);
				}
				catch(DpuException ex2)
				{
					if(!fSuppressErrors)
						MessageBox.Show(ex2.Message, Text);
				}
			}
		}
	}
}
