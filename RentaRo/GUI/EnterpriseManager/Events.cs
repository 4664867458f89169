using RentaRo.GUI.RibbonControls;

namespace RentaRo.GUI.EnterpriseManager
{
	public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);
	public delegate void ListEventHandler(object sender, ListEventArgs e);

	public class ListEventArgs : System.EventArgs
	{
		public enum OPERATION { DOUBLECLICK }

		public ListEventArgs(OPERATION operation, string sRowTag)
		{
			Operation = operation;
			RowTag = sRowTag;
		}

		public OPERATION Operation { get; private set; }
		public string RowTag { get; private set; }
	}

	public class Filter
	{
	}
}
