using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RentaRo.GUI.DpuFormular;

namespace RentaRo.GUI.EnterpriseManager
{
	public class ShowText : DpuForm
	{
		public enum ContentType { TEXT, FILE }
		public enum CancelButtonType { HIDE, SHOW }

		private string m_sModule;
		protected TextBox m_Text = new TextBox();

		public ShowText(string sModule, ContentType type, CancelButtonType cancel, string sContent, string sTitle)
		{
			m_sModule = sModule;
			Name = GetType().Name;
			Text = sTitle;
			Size = new Size(700, 500);
			m_Text.Multiline = true;
			m_Text.ReadOnly = true;
			m_Text.ScrollBars = ScrollBars.Both;
			m_Text.WordWrap = false;
			m_Text.Font = new Font(FontFamily.GenericMonospace, 9f);
			m_Text.Dock = DockStyle.Fill;
			m_Text.Text = type == ContentType.FILE ? File.ReadAllText(sContent) : sContent;
			FlowLayoutPanel pnl = new FlowLayoutPanel();
			pnl.Dock = DockStyle.Bottom;
			pnl.FlowDirection = FlowDirection.RightToLeft;
			pnl.AutoSize = true;
			Button btOK = new Button();
			btOK.Text = "OK";
			btOK.DialogResult = DialogResult.OK;
			btOK.Click += delegate { Close(); };
			Button btCancel = new Button();
			btCancel.Text = "Cancel";
			btCancel.Visible = cancel == CancelButtonType.SHOW;
			btCancel.Click += delegate { Close(); };
			pnl.Controls.Add(btCancel);
			pnl.Controls.Add(btOK);
			Controls.Add(m_Text);
			Controls.Add(pnl);
			AcceptButton = btOK;
			RestoreWindowPos(sModule);
			FormClosed += delegate { StoreWindowPos(m_sModule); };
		}
	}
}
