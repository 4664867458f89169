using System.IO;
using System.Xml;

namespace RentaRo.GUI.EnterpriseManager
{
	public class ShowProfile : ShowText
	{
		public ShowProfile(string sModule, string sFile, object owner, bool fReadOnly)
			: base(sModule, ContentType.TEXT, CancelButtonType.HIDE, Indent(sFile), Path.GetFileName(sFile))
		{
			m_Text.ReadOnly = fReadOnly;
		}

		private static string Indent(string sFile)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(sFile);
			StringWriter sw = new StringWriter();
			using (XmlTextWriter xw = new XmlTextWriter(sw))
			{
				xw.Formatting = Formatting.Indented;
				doc.Save(xw);
			}
			return sw.ToString();
		}
	}
}
