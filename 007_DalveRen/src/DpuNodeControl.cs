/*
 * DpuNodeControl forwards each constructor unchanged to LanlerelNodeControl. ActionEventArgs is
 * the payload a page raises to tell FormMain whether it is busy, idle or has a status hint. WNDMSG
 * holds two message numbers that FormMain.HandleMessage handles next to its own private ones.
 */
using System.Windows.Forms;
using RentaRo.LocalStorage;

namespace DalveRen
{
	/// <summary>
	/// Adds no behaviour of its own, so it must keep the constructor shapes the base class takes.
	/// </summary>
	public class DpuNodeControl : LanlerelNodeControl
	{
		public DpuNodeControl(FormMain formMain) : base(formMain)
		{
		}

		public DpuNodeControl(FormMain formMain, NodeDescriptor nd, ProgramStyle style, ClientState state, string sModule)
			: base(formMain, nd, style, state, sModule)
		{
		}

		public DpuNodeControl(FormMain formMain, TreeNode tn, ProgramStyle style, ClientState state, string sModule)
			: base(formMain, tn, style, state, sModule)
		{
		}
	}

	public class ActionEventArgs : System.EventArgs
	{
		public enum ActionState { IDLE, BUSY, HINT }

		/// <summary>
		/// sHint is only read by FormMain when state is HINT; for BUSY and IDLE it is ignored.
		/// </summary>
		public ActionEventArgs(ActionState state, string sHint)
		{
			State = state;
			Hint = sHint;
		}

		public ActionState State { get; private set; }
		public string Hint { get; private set; }
	}

	/// <summary>
	/// Pages pass these through PostToParent, and FormMain's private constants 1027, 1028 and 1031
	/// share the same number space, so a new value must not collide with them.
	/// </summary>
	public enum WNDMSG
	{
		WM_CHANGEPAGE = 1025,
		WM_GETUNLOADFLAG = 1026
	}
}
