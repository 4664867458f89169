using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace RentaRo.GUI.Translator
{
	// The TXT_ texts of an assembly: the string entries of its embedded .resources (compiled .resx).
	// A key without a text stands for itself, so a text that is no key stays as it is.
	public class Translator
	{
		private Dictionary<string, string> m_Texts = new Dictionary<string, string>();

		public void Init(Assembly assembly)
		{
			m_Texts.Clear();
			foreach (string sName in assembly.GetManifestResourceNames())
			{
				if (!sName.EndsWith(".resources"))
					continue;
				using (Stream stream = assembly.GetManifestResourceStream(sName))
				using (ResourceReader reader = new ResourceReader(stream))
				{
					foreach (DictionaryEntry entry in reader)
						if (entry.Value is string && ((string)entry.Key).StartsWith("TXT_"))
							m_Texts[(string)entry.Key] = (string)entry.Value;
				}
			}
		}

		public string GetResourceString(string sKey)
		{
			string sText;
			return sKey != null && m_Texts.TryGetValue(sKey, out sText) ? sText : sKey;
		}

		// Replaces the TXT_ keys in the texts of a control and of everything inside it.
		public void TranslateControl(Control control)
		{
			control.Text = GetResourceString(control.Text);
			ListView list = control as ListView;
			if (list != null)
				foreach (ColumnHeader column in list.Columns)
					column.Text = GetResourceString(column.Text);
			ToolStrip strip = control as ToolStrip;
			if (strip != null)
				foreach (ToolStripItem item in strip.Items)
					item.Text = GetResourceString(item.Text);
			foreach (Control child in control.Controls)
				TranslateControl(child);
		}
	}
}
