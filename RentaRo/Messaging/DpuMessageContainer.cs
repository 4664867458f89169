using System;
using System.Collections.Generic;
using System.Xml;

namespace RentaRo.Messaging
{
	// The messages waiting for the clients. A client asks with a document whose root carries its
	// station and user; it gets <messages> with what is addressed to it. A message to station "*"
	// goes to every station known to the container (AddStation).
	public class DpuMessageContainer
	{
		private List<DpuMessage> m_Messages = new List<DpuMessage>();
		private List<string> m_Stations = new List<string>();

		public void AddStation(string sStation)
		{
			lock (this)
			{
				if (!m_Stations.Exists(s => string.Equals(s, sStation, StringComparison.OrdinalIgnoreCase)))
					m_Stations.Add(sStation);
			}
		}

		public void AddMessage(DpuMessage message)
		{
			lock (this)
			{
				if (message.Station != "*")
					m_Messages.Add(message);
				else
					foreach (string s in m_Stations)
						m_Messages.Add(message.For(s));
			}
		}

		public void AddMessage(string sStation, string sUser, string sModule, string sSubject, string sText)
		{
			lock (this)
			{
				if (sStation != "*")
					m_Messages.Add(new DpuMessage(sStation, sUser, sModule, sSubject, sText));
				else
					foreach (string s in m_Stations)
						m_Messages.Add(new DpuMessage(s, sUser, sModule, sSubject, sText));
			}
		}

		// The messages for the station/user named on the request's root (none for a request that names
		// no station); fRemove takes the delivered ones out of the container.
		public XmlDocument GetMessageXml(bool fRemove, XmlDocument request)
		{
			XmlElement root = request == null ? null : request.DocumentElement;
			string sStation = root == null ? null : root.GetAttribute("station");
			string sUser = root == null ? null : root.GetAttribute("user");
			XmlDocument doc = new XmlDocument();
			XmlElement messages = doc.CreateElement("messages");
			doc.AppendChild(messages);
			if (string.IsNullOrEmpty(sStation))
				return doc;
			lock (this)
			{
				foreach (DpuMessage message in m_Messages)
					if (message.IsFor(sStation, sUser))
						messages.AppendChild(message.ToXml(doc));
				if (fRemove)
					m_Messages.RemoveAll(m => m.IsFor(sStation, sUser));
			}
			return doc;
		}
	}
}
