using System.Xml;

namespace RentaRo.Misc
{
	public static class XmlEnvelopeHelper
	{
		// Adds <remove module group rightid cid/> to envelope/in, creating the envelope when doc is
		// null; the server's RemoveRights reads in/remove.
		public static void AddRemoveRequest(ref XmlDocument doc, string sModule, string sGroup, string sRightID, string sCID)
		{
			if (doc == null)
			{
				doc = new XmlDocument();
				doc.LoadXml("<envelope><in/></envelope>");
			}
			XmlElement remove = doc.CreateElement("remove");
			remove.SetAttribute("module", sModule);
			remove.SetAttribute("group", sGroup);
			remove.SetAttribute("rightid", sRightID);
			remove.SetAttribute("cid", sCID);
			doc.SelectSingleNode("envelope/in").AppendChild(remove);
		}
	}
}
