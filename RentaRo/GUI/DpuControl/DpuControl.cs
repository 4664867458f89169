/*
 * A base user control that only sets the system control background color.
 */
using System.Windows.Forms;

namespace RentaRo.GUI.DpuControl
{
	public class DpuControl : UserControl
	{
		public DpuControl()
		{
			BackColor = System.Drawing.SystemColors.Control;
		}
	}
}
