/*
 * Holds three display colors for background, text and grid, each freely settable, which start as
 * light gray, black and white smoke until a caller replaces them.
 */
using System.Drawing;

namespace DalveRen
{
	/// <summary>
	/// summary description for Style
	/// </summary>
	public class ProgramStyle
	{
		private Color m_BackColor = Color.LightGray;
		private Color m_ForeColor = Color.Black;
		private Color m_GridColor = Color.WhiteSmoke;

		#region interfaces

		#region back color
		public Color BackColor
		{
			get { return m_BackColor; }
			set { m_BackColor = value; }
		}
		#endregion
		#region fore color
		public Color ForeColor
		{
			get { return m_ForeColor; }
			set { m_ForeColor = value; }
		}
		#endregion
		#region grid color
		public Color GridColor
		{
			get { return m_GridColor; }
			set { m_GridColor = value; }
		}
		#endregion

		#endregion
	}
}
