// Stand-in for the product's local DPU server: its store, one XML file (settings, C-variables, rights, storage values).
using System;
using System.IO;
using System.Xml;

namespace DpuLocalServer
{
	public class LocalStore
	{
		private string m_sFile;
		public XmlDocument Doc = new XmlDocument();

		public LocalStore(string sFolder)
		{
			Directory.CreateDirectory(sFolder);
			m_sFile = Path.Combine(sFolder, "DpuLocalServer.xml");
			if (File.Exists(m_sFile))
				Doc.Load(m_sFile);
			else
				Doc.LoadXml("<store><settings logging=\"0\" adjustonstart=\"0\" casesensitivity=\"0\" securerepository=\"0\" securetransmission=\"0\" "
					+ "timeoutfeedbackclient=\"60\" storagemode=\"0\" remotehost=\"\" port=\"\" baseprotocol=\"WCF\" random=\"" + Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant() + "\" />"
					+ "<cvariables /><rights /><storage /></store>");
			Save();
		}

		public XmlElement Part(string sName)
		{
			return Doc.DocumentElement[sName];
		}

		public string Setting(string sName)
		{
			return Part("settings").GetAttribute(sName);
		}

		public void Save()
		{
			string sTemp = m_sFile + ".tmp";
			Doc.Save(sTemp);
			if (File.Exists(m_sFile))
				File.Delete(m_sFile);
			File.Move(sTemp, m_sFile);
		}
	}
}
