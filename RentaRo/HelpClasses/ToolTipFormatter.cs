using System;
using System.Drawing;
using System.Text;

namespace RentaRo.HelpClasses
{
	// Lines "label:\tvalue" become one text whose values start in the same column: each label is
	// padded with spaces to the width (measured with m_gr/m_font) of the widest label.
	public class ToolTipFormatter
	{
		protected Graphics m_gr;
		protected Font m_font;

		public string Format(StringArray lines)
		{
			float fMax = 0;
			foreach (string s in lines)
				fMax = Math.Max(fMax, Width(Label(s)));
			StringBuilder sb = new StringBuilder();
			foreach (string s in lines)
			{
				if (sb.Length > 0)
					sb.Append(Environment.NewLine);
				int nTab = s.IndexOf('\t');
				if (nTab < 0)
				{
					sb.Append(s);
					continue;
				}
				string sLabel = Label(s) + " ";
				while (Width(sLabel) <= fMax)
					sLabel += " ";
				sb.Append(sLabel).Append(s.Substring(nTab + 1));
			}
			return sb.ToString();
		}

		private static string Label(string s)
		{
			int nTab = s.IndexOf('\t');
			return nTab < 0 ? string.Empty : s.Substring(0, nTab);
		}

		private float Width(string s)
		{
			if (m_gr == null || m_font == null)
				return s.Length;
			using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
			{
				format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
				return m_gr.MeasureString(s, m_font, int.MaxValue, format).Width;
			}
		}
	}
}
