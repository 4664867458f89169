using System.Xml;

namespace RentaRo.HelpClasses
{
	public static class XmlHelper
	{
		// The value of a required attribute; a missing one is an error of the document.
		public static string GetAttribute(XmlNode node, string sName)
		{
			XmlAttribute attr = node.Attributes == null ? null : node.Attributes[sName];
			if (attr == null)
				throw new XmlException(string.Format("attribute \"{0}\" missing in <{1}>", sName, node.Name));
			return attr.Value;
		}
	}
}
