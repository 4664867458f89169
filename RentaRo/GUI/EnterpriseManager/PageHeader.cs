using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RentaRo.GUI.Wait;

namespace RentaRo.GUI.EnterpriseManager
{
	public class PageHeader : UserControl
	{
		private PictureBox m_Picture = new PictureBox();
		private Label m_Label = new Label();
		private WaitCircle m_WaitCircle = new WaitCircle();
		private ProgressBar m_Progress = new ProgressBar();

		public PageHeader()
		{
			m_Picture.SetBounds(0, 0, 48, 45);
			m_Picture.SizeMode = PictureBoxSizeMode.CenterImage;
			m_Label.SetBounds(54, 0, 400, 45);
			m_Label.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			m_Label.TextAlign = ContentAlignment.MiddleLeft;
			m_Label.Font = new Font(Font.FontFamily, 14f, FontStyle.Bold);
			m_WaitCircle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_WaitCircle.Running = false;
			m_Progress.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_Progress.Visible = false;
			Controls.AddRange(new Control[] { m_WaitCircle, m_Progress, m_Picture, m_Label });
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			m_Label.Width = System.Math.Max(0, Width - 54 - 200);
			m_WaitCircle.SetBounds(Width - 40, 6, 32, 32);
			m_Progress.SetBounds(Width - 195, 12, 150, 20);
		}

		[Browsable(true)]
		public override string Text
		{
			get { return m_Label.Text; }
			set { m_Label.Text = value; }
		}

		public Image Image
		{
			get { return m_Picture.Image; }
			set { m_Picture.Image = value; }
		}

		public bool WaitCircleState
		{
			get { return m_WaitCircle.Running; }
			set { m_WaitCircle.Running = value; }
		}

		public bool EnableProgress
		{
			get { return m_Progress.Visible; }
			set { m_Progress.Visible = value; }
		}

		public int ProgressMin
		{
			get { return m_Progress.Minimum; }
			set { m_Progress.Minimum = value; }
		}

		public int ProgressMax
		{
			get { return m_Progress.Maximum; }
			set { m_Progress.Maximum = value; }
		}

		public int ProgressValue
		{
			get { return m_Progress.Value; }
			set { m_Progress.Value = System.Math.Max(m_Progress.Minimum, System.Math.Min(m_Progress.Maximum, value)); }
		}
	}
}
