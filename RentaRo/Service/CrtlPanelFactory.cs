using System.Windows.Forms;

namespace RentaRo.Service
{
	// Opens the control panel of the DPU services. The panel is a separate program of the product
	// that this machine lacks: a plain modal message stands in for it.
	public class CrtlPanelFactory
	{
		public enum PAGE_ID { UNKNOWN, EMPTY }

		public void ExecuteSynchron(PAGE_ID page)
		{
			MessageBox.Show("The service control panel is not installed on this machine.", "Control panel (" + page + ")");
		}
	}
}
