namespace RentaRo.GUI.LanlerelFormular
{
	public class LanlerelForm : RentaRo.GUI.DpuFormular.DpuForm
	{
	}
}
