using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace RentaRo.TransferStream
{
	// Uploads of a file in pieces. The opening container names the file (<container name="x.dat"/>),
	// each following container carries a piece as Base64 text. The pieces gather in a temporary file
	// that Commit moves into the transfer folder and Rollback drops.
	public class TransferManager
	{
		private Dictionary<Guid, string> m_Targets = new Dictionary<Guid, string>();
		private string m_sFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "dalrolor", "DpuServer", "Transfer");

		private string TempFile(Guid guid)
		{
			return Path.Combine(m_sFolder, guid.ToString("N") + ".part");
		}

		public Guid CreateInstance(XmlNode nodeContainer)
		{
			XmlAttribute name = nodeContainer.Attributes == null ? null : nodeContainer.Attributes["name"];
			string sName = name == null ? string.Empty : name.Value;
			if (sName.Length == 0)
				throw new ArgumentException("the container names no file");
			Guid guid = Guid.NewGuid();
			Directory.CreateDirectory(m_sFolder);
			File.WriteAllBytes(TempFile(guid), new byte[0]);
			lock (m_Targets)
				m_Targets[guid] = Path.Combine(m_sFolder, sName);
			return guid;
		}

		private string Target(Guid guid)
		{
			lock (m_Targets)
			{
				string sTarget;
				if (!m_Targets.TryGetValue(guid, out sTarget))
					throw new ArgumentException("no transfer " + guid);
				return sTarget;
			}
		}

		public void Receive(Guid guid, XmlNode nodeContainer)
		{
			Target(guid);
			byte[] data = Convert.FromBase64String(nodeContainer.InnerText);
			using (FileStream fs = new FileStream(TempFile(guid), FileMode.Append))
				fs.Write(data, 0, data.Length);
		}

		public void Commit(Guid guid)
		{
			string sTarget = Target(guid);
			if (File.Exists(sTarget))
				File.Delete(sTarget);
			File.Move(TempFile(guid), sTarget);
			lock (m_Targets)
				m_Targets.Remove(guid);
		}

		public void Rollback(Guid guid)
		{
			Target(guid);
			File.Delete(TempFile(guid));
			lock (m_Targets)
				m_Targets.Remove(guid);
		}
	}
}
