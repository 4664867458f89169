using System.Windows.Forms;
using RentaRo.HelpClasses;

namespace RentaRo.GUI.Selection
{
	// Chooses one entry of a list of "display¶value" entries; the list shows the display parts.
	public class ListSelectionDlg : Form
	{
		private ListBox m_List = new ListBox();
		private UniqueStringArray m_Content = new UniqueStringArray();
		private string m_sSelection = string.Empty;

		public ListSelectionDlg(string sTitle)
		{
			Text = sTitle;
			ClientSize = new System.Drawing.Size(360, 260);
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			m_List.SetBounds(10, 10, 340, 205);
			m_List.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_List.DoubleClick += delegate { if (m_List.SelectedIndex >= 0) DialogResult = DialogResult.OK; };
			Button btOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			btOK.SetBounds(190, 225, 75, 25);
			Button btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			btCancel.SetBounds(275, 225, 75, 25);
			Controls.AddRange(new Control[] { m_List, btOK, btCancel });
			AcceptButton = btOK;
			CancelButton = btCancel;
			FormClosing += delegate
			{
				if (DialogResult == DialogResult.OK && m_List.SelectedIndex >= 0)
					m_sSelection = m_Content[m_List.SelectedIndex];
			};
		}

		public UniqueStringArray Content
		{
			get { return m_Content; }
			set
			{
				m_Content = value;
				m_List.Items.Clear();
				foreach (string s in m_Content)
					m_List.Items.Add(s.Split('¶')[0]);
				Selection = m_sSelection;
			}
		}

		public string Selection
		{
			get { return m_sSelection; }
			set
			{
				m_sSelection = value;
				for (int i = 0; i < m_Content.Count; i++)
					if (m_Content[i] == value)
						m_List.SelectedIndex = i;
			}
		}
	}
}
