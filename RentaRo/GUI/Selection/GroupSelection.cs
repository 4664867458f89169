using System.Drawing;
using System.Windows.Forms;
using RentaRo.HelpClasses;

namespace RentaRo.GUI.Selection
{
	// Two lists, available and selected, with buttons to move entries between them; optional
	// buttons add a new entry to the available list or delete one from it.
	public class GroupSelection : UserControl
	{
		private Label m_Name = new Label();
		private ListBox m_Avail = new ListBox();
		private ListBox m_Select = new ListBox();
		private Button m_btAdd = new Button { Text = ">" };
		private Button m_btRemove = new Button { Text = "<" };
		private Button m_btUp = new Button { Text = "^" };
		private Button m_btDown = new Button { Text = "v" };
		private Button m_btNew = new Button { Text = "+" };
		private Button m_btDelete = new Button { Text = "-" };

		public GroupSelection()
		{
			m_Avail.SelectionMode = m_Select.SelectionMode = SelectionMode.MultiExtended;
			m_Avail.Sorted = true;
			m_btAdd.Click += delegate { Move(m_Avail, m_Select); };
			m_btRemove.Click += delegate { Move(m_Select, m_Avail); };
			m_Avail.DoubleClick += delegate { Move(m_Avail, m_Select); };
			m_Select.DoubleClick += delegate { Move(m_Select, m_Avail); };
			m_btUp.Click += delegate { Shift(-1); };
			m_btDown.Click += delegate { Shift(1); };
			m_btNew.Click += delegate { NewEntry(); };
			m_btDelete.Click += delegate
			{
				while (m_Avail.SelectedItems.Count > 0)
					m_Avail.Items.Remove(m_Avail.SelectedItems[0]);
			};
			m_btUp.Visible = m_btDown.Visible = false;
			Controls.AddRange(new Control[] { m_Name, m_Avail, m_Select, m_btAdd, m_btRemove, m_btUp, m_btDown, m_btNew, m_btDelete });
			CalcResize(Size);
		}

		public ToolStripMenuItem MainMenuEditItem { get; set; }

		public string ObjectName
		{
			get { return m_Name.Text; }
			set { m_Name.Text = value; }
		}

		public UniqueStringArray AvailList
		{
			get { return Items(m_Avail); }
			set { Fill(m_Avail, value); }
		}

		public UniqueStringArray SelectList
		{
			get { return Items(m_Select); }
			set { Fill(m_Select, value); }
		}

		public void SelectioMoveUpDownAvail(bool fMoveUpDown)
		{
			m_btUp.Visible = m_btDown.Visible = fMoveUpDown;
			m_Avail.Sorted = !fMoveUpDown;
		}

		public void ControlButtons(bool fNew, bool fDelete)
		{
			m_btNew.Visible = fNew;
			m_btDelete.Visible = fDelete;
		}

		public void CalcResize(Size size)
		{
			Size = size;
			int nList = (size.Width - 60) / 2;
			m_Name.SetBounds(0, 0, size.Width, 20);
			m_Avail.SetBounds(0, 22, nList, size.Height - 52);
			m_Select.SetBounds(nList + 60, 22, nList, size.Height - 52);
			m_btAdd.SetBounds(nList + 10, 40, 40, 25);
			m_btRemove.SetBounds(nList + 10, 70, 40, 25);
			m_btUp.SetBounds(0, size.Height - 27, 40, 25);
			m_btDown.SetBounds(45, size.Height - 27, 40, 25);
			m_btNew.SetBounds(nList - 85, size.Height - 27, 40, 25);
			m_btDelete.SetBounds(nList - 40, size.Height - 27, 40, 25);
		}

		// Lets go of the main menu; the lists stay readable for the dialog's caller.
		public void DeInit()
		{
			MainMenuEditItem = null;
		}

		private static UniqueStringArray Items(ListBox list)
		{
			UniqueStringArray usa = new UniqueStringArray();
			foreach (object o in list.Items)
				usa.Add(o.ToString());
			return usa;
		}

		private static void Fill(ListBox list, UniqueStringArray values)
		{
			list.Items.Clear();
			foreach (string s in values)
				list.Items.Add(s);
		}

		private static void Move(ListBox from, ListBox to)
		{
			while (from.SelectedItems.Count > 0)
			{
				to.Items.Add(from.SelectedItems[0]);
				from.Items.Remove(from.SelectedItems[0]);
			}
		}

		private void Shift(int nDelta)
		{
			int n = m_Avail.SelectedIndex;
			if (n < 0 || n + nDelta < 0 || n + nDelta >= m_Avail.Items.Count)
				return;
			object o = m_Avail.Items[n];
			m_Avail.Items.RemoveAt(n);
			m_Avail.Items.Insert(n + nDelta, o);
			m_Avail.SelectedIndex = n + nDelta;
		}

		private void NewEntry()
		{
			using (Form dlg = new Form { Text = m_Name.Text, ClientSize = new Size(260, 70), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
			{
				TextBox tb = new TextBox();
				tb.SetBounds(10, 10, 240, 20);
				Button btOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
				btOK.SetBounds(175, 38, 75, 25);
				dlg.Controls.AddRange(new Control[] { tb, btOK });
				dlg.AcceptButton = btOK;
				if (dlg.ShowDialog(this) == DialogResult.OK && tb.Text.Trim().Length > 0 && !m_Avail.Items.Contains(tb.Text.Trim()))
					m_Avail.Items.Add(tb.Text.Trim());
			}
		}
	}
}
