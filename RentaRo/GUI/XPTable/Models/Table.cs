using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RentaRo.GUI.XPTable.Models
{
	public enum GridLines { None, Both }

	public class Column
	{
		public Column(string sText, int nWidth)
		{
			Text = sText;
			Width = nWidth;
		}

		public string Text { get; set; }
		public int Width { get; set; }
	}

	public class TextColumn : Column
	{
		public TextColumn(string sText, int nWidth) : base(sText, nWidth)
		{
		}
	}

	public class ColumnCollection : CollectionBase
	{
		public Column this[int n]
		{
			get { return (Column)List[n]; }
		}

		public void Add(Column column)
		{
			List.Add(column);
		}
	}

	public class ColumnModel
	{
		private ColumnCollection m_Columns = new ColumnCollection();

		public ColumnModel()
		{
		}

		public ColumnModel(Column[] columns)
		{
			foreach (Column c in columns)
				m_Columns.Add(c);
		}

		public ColumnCollection Columns
		{
			get { return m_Columns; }
		}
	}

	public class Cell
	{
		public Cell(string sText)
		{
			Text = sText;
		}

		public string Text { get; set; }
	}

	public class CellStyle
	{
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
	}

	public class CellCollection : CollectionBase
	{
		public Cell this[int n]
		{
			get { return (Cell)List[n]; }
		}

		public void Add(Cell cell)
		{
			List.Add(cell);
		}
	}

	public class Row
	{
		private CellCollection m_Cells = new CellCollection();

		public CellCollection Cells
		{
			get { return m_Cells; }
		}
	}

	public class RowCollection : CollectionBase
	{
		internal TableModel Model;

		public void Add(Row row)
		{
			List.Add(row);
			if (Model.Table != null)
				Model.Table.Rebuild();
		}
	}

	public class TableModel
	{
		private RowCollection m_Rows = new RowCollection();
		internal Table Table;

		public TableModel()
		{
			m_Rows.Model = this;
		}

		public RowCollection Rows
		{
			get { return m_Rows; }
		}
	}

	public class Table : Control, ISupportInitialize
	{
		private ListView m_List = new ListView();
		private ColumnModel m_ColumnModel = new ColumnModel();
		private TableModel m_TableModel;
		private int m_nUpdate;

		public Table()
		{
			m_List.Dock = DockStyle.Fill;
			m_List.View = View.Details;
			Controls.Add(m_List);
			TableModel = new TableModel();
		}

		public ColumnModel ColumnModel
		{
			get { return m_ColumnModel; }
			set { m_ColumnModel = value; Rebuild(); }
		}

		public TableModel TableModel
		{
			get { return m_TableModel; }
			set { m_TableModel = value; m_TableModel.Table = this; Rebuild(); }
		}

		public Color SortedColumnBackColor { get; set; }
		public string NoItemsText { get; set; }

		public GridLines GridLines
		{
			get { return m_List.GridLines ? GridLines.Both : GridLines.None; }
			set { m_List.GridLines = value != GridLines.None; }
		}

		public Color GridColor { get; set; }

		public bool FullRowSelect
		{
			get { return m_List.FullRowSelect; }
			set { m_List.FullRowSelect = value; }
		}

		public ColumnHeaderStyle HeaderStyle
		{
			get { return m_List.HeaderStyle; }
			set { m_List.HeaderStyle = value; }
		}

		public override Color BackColor
		{
			get { return m_List.BackColor; }
			set { m_List.BackColor = value; }
		}

		public void BeginUpdate()
		{
			m_nUpdate++;
		}

		public void EndUpdate()
		{
			if (m_nUpdate > 0 && --m_nUpdate == 0)
				Rebuild();
		}

		public void BeginInit()
		{
			BeginUpdate();
		}

		public void EndInit()
		{
			EndUpdate();
		}

		internal void Rebuild()
		{
			if (m_nUpdate > 0 || m_TableModel == null)
				return;
			m_List.BeginUpdate();
			m_List.Columns.Clear();
			m_List.Items.Clear();
			foreach (Column c in m_ColumnModel.Columns)
				m_List.Columns.Add(c.Text, c.Width);
			foreach (Row row in m_TableModel.Rows)
			{
				ListViewItem lvi = new ListViewItem(row.Cells.Count > 0 ? row.Cells[0].Text : "");
				for (int i = 1; i < row.Cells.Count; i++)
					lvi.SubItems.Add(row.Cells[i].Text);
				m_List.Items.Add(lvi);
			}
			m_List.EndUpdate();
		}

		internal void ApplyWidths()
		{
			for (int i = 0; i < m_List.Columns.Count && i < m_ColumnModel.Columns.Count; i++)
				m_List.Columns[i].Width = m_ColumnModel.Columns[i].Width;
		}

		internal void StoreWidths()
		{
			for (int i = 0; i < m_List.Columns.Count && i < m_ColumnModel.Columns.Count; i++)
				m_ColumnModel.Columns[i].Width = m_List.Columns[i].Width;
		}
	}
}
