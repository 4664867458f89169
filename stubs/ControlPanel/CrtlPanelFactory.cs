// Stands in for the product's control panel of the DPU services (a separate program): a plain modal message.
using System.Windows.Forms;

namespace RentaRo.Service
{
	public class CrtlPanelFactory
	{
		public enum PAGE_ID { UNKNOWN, EMPTY }

		public void ExecuteSynchron(PAGE_ID page)
		{
			MessageBox.Show("The service control panel is not installed on this machine.", "Control panel (" + page + ")");
		}
	}
}
