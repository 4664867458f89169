/*
 * Modal dialog that edits a refresh interval in seconds; the caller shows it and reads Duration
 * after OK.
 */
using System.Windows.Forms;

namespace DalveRen
{
	public class HomeSettingsDlg : Form
	{
		private NumericUpDown m_Seconds = new NumericUpDown();

		public HomeSettingsDlg(int nSeconds)
		{
			Text = LanlerelNodeControl.ResourceString("TXT_SETTINGS");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(360, 90);
			Label lbl = new Label();
			lbl.Text = LanlerelNodeControl.ResourceString("TXT_REFRESH_INTERVAL");
			lbl.SetBounds(10, 14, 240, 20);
			m_Seconds.SetBounds(260, 12, 90, 20);
			m_Seconds.Maximum = 3600;
			// NumericUpDown throws when Value lies outside Minimum (0 by default) and Maximum, so
			// the input is clamped first: 5000 becomes 3600 and -1 becomes 0.
			m_Seconds.Value = System.Math.Max(0, System.Math.Min(3600, nSeconds));
			Button btOK = new Button();
			btOK.Text = "OK";
			btOK.DialogResult = DialogResult.OK;
			btOK.SetBounds(190, 55, 75, 25);
			Button btCancel = new Button();
			btCancel.Text = LanlerelNodeControl.ResourceString("TXT_CANCEL");
			btCancel.DialogResult = DialogResult.Cancel;
			btCancel.SetBounds(275, 55, 75, 25);
			Controls.AddRange(new Control[] { lbl, m_Seconds, btOK, btCancel });
			AcceptButton = btOK;
			CancelButton = btCancel;
		}

		public int Duration
		{
			// With no decimal places set, the value is a whole number and the cast loses nothing.
			get { return (int)m_Seconds.Value; }
		}
	}
}
