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

		// A text as an XPath string literal, so a value containing ' or " does not break the query.
		public static string ToXPathLiteral(string sValue)
		{
			if (sValue.IndexOf('\'') < 0) return "'" + sValue + "'";
			if (sValue.IndexOf('"') < 0) return "\"" + sValue + "\"";
			return "concat('" + sValue.Replace("'", "',\"'\",'") + "')";
		}
	}
}
