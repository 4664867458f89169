using System;
using System.Xml;

namespace RentaRo.Messaging
{
	// A message for the clients: <message station="" user="" module="" subject="" text=""/>;
	// "*" as station or user addresses everyone.
	public class DpuMessage
	{
		public static class Level
		{
			public const uint DEBUG = 0x10;
			public const uint COPYRIGHT = 0x200000;
		}

		private XmlElement m_Element;

		// A message posted by a client: the document's <message> element (or its root).
		public DpuMessage(XmlDocument doc)
		{
			XmlElement element = doc.SelectSingleNode("//message") as XmlElement ?? doc.DocumentElement;
			if (element == null)
				throw new ArgumentException("message document is empty");
			m_Element = (XmlElement)new XmlDocument().ImportNode(element, true);
		}

		internal DpuMessage(string sStation, string sUser, string sModule, string sSubject, string sText)
		{
			m_Element = new XmlDocument().CreateElement("message");
			m_Element.SetAttribute("station", sStation);
			m_Element.SetAttribute("user", sUser);
			m_Element.SetAttribute("module", sModule);
			m_Element.SetAttribute("subject", sSubject);
			m_Element.SetAttribute("text", sText);
		}

		// A copy addressed to one station.
		internal DpuMessage For(string sStation)
		{
			DpuMessage copy = (DpuMessage)MemberwiseClone();
			copy.m_Element = (XmlElement)m_Element.CloneNode(true);
			copy.m_Element.SetAttribute("station", sStation);
			return copy;
		}

		internal string Station
		{
			get { return m_Element.GetAttribute("station"); }
		}

		internal bool IsFor(string sStation, string sUser)
		{
			return Matches(m_Element.GetAttribute("station"), sStation) && Matches(m_Element.GetAttribute("user"), sUser);
		}

		private static bool Matches(string sAddress, string sWho)
		{
			return string.IsNullOrEmpty(sWho) || sAddress == "*" || sAddress == "" || string.Equals(sAddress, sWho, StringComparison.OrdinalIgnoreCase);
		}

		internal XmlNode ToXml(XmlDocument doc)
		{
			return doc.ImportNode(m_Element, true);
		}
	}
}
