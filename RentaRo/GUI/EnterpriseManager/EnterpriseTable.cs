/*
 * A list-view table with a button bar, a title header and an overlay message, fed by column-major
 * string arrays and reporting clicks through ButtonEvent and ListEvent. Initialize builds the
 * columns, restoring widths saved by DeInit, along with the buttons and texts. FillTable replaces
 * all rows and keeps each row's full data and tag in a RowData, which the getters read back for
 * marked, selected or all rows. When the first column is interpreted as a mark, it becomes the row
 * checkbox and "marked" means checked; otherwise it means selected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using RentaRo.GUI.RibbonControls;
using RentaRo.HelpClasses;

namespace RentaRo.GUI.EnterpriseManager
{
	public class EnterpriseTable : UserControl
	{
		public enum MARKCOLUMN { NONE, SHOW, FIRST, YES, MULTISELECT, USE_FIRST_COLUMN }
		public enum MARKSTYLE { NONE, MARK, CHECKBOXES, MARKFIRSTCOLUMN, CHECK, CHECKBOX, BACKCOLOR, MULTI, ROW }
		public enum CHECKBOXVISIBLE { DEFAULT, FALSE, VISIBLE, NO, NONE }
		/// <summary>
		/// Every member except NONE equals 1, so only NONE versus anything else matters, as
		/// Initialize checks.
		/// </summary>
		public enum HEADERCLICKABLE { NONE = 0, TRUE = 1, CLICKABLE = 1, YES = 1, ENABLED = 1, NOT_ON_SORT_COLUMN = 1 }
		public enum SELECTABLE { ONECLICK, TRUE, NOTSELECTABLE, YES, ENABLED, NONE, SELECTABLE }
		public enum SELECTIONMODE { FULLROWSELECT, STANDARD, SINGLESELECTION, ROW, MULTI, PREFER_ROWS, NO_OWNERDRAW, COMPLETE_ROW }
		public enum PUMPMESSAGES { ON, YES, PUMP, HANDLE, NONE }
		/// <summary>
		/// Only YES and its aliases, which share the value 1, turn marking on in FillTable.
		/// </summary>
		public enum INTERPRETFIRSTCOLUMNASMARK { NO = 0, FALSE = 0, NOT_INTERPRET = 0, YES = 1, INTERPRET = 1, ENABLED = 1 }

		private class RowData
		{
			/// <summary>
			/// Holds every column of the row as given, including the mark column that the list
			/// items omit.
			/// </summary>
			public string[] Data;
			public string Tag;
		}

		private class Sorter : IComparer<ListViewItem>
		{
			public int Column;
			public SortOrder Order = SortOrder.None;

			public int Compare(ListViewItem x, ListViewItem y)
			{
				string a = x.SubItems.Count > Column ? x.SubItems[Column].Text : "";
				string b = y.SubItems.Count > Column ? y.SubItems[Column].Text : "";
				double da, db;
				// Compares numerically only when both texts parse as numbers, so "9" sorts before
				// "10". Otherwise it falls back to a case-insensitive text compare, where "10"
				// sorts before "9".
				int n = Double.TryParse(a, out da) && Double.TryParse(b, out db) ? da.CompareTo(db) : String.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
				return Order == SortOrder.Descending ? -n : n;
			}
		}

		public event ButtonEventHandler ButtonEvent;
		public event ListEventHandler ListEvent;

		private FlowLayoutPanel m_Buttons = new FlowLayoutPanel();
		private CheckBox m_CheckBox = new CheckBox();
		private Label m_Header = new Label();
		private ListView m_List = new ListView();
		private Label m_Message = new Label();
		private Sorter m_Sorter = new Sorter();
		private Dictionary<int, Button> m_ButtonMap = new Dictionary<int, Button>();
		/// <summary>
		/// Lock and enable states are kept apart, so a button is usable only when it is enabled and
		/// not locked.
		/// </summary>
		private Dictionary<int, bool> m_Locked = new Dictionary<int, bool>();
		private Dictionary<int, bool> m_Enabled = new Dictionary<int, bool>();
		private string m_sModule = String.Empty;
		private string[] m_saTitles = new string[0];
		private int m_nTitle = -1;
		/// <summary>
		/// The text shown when FillTable receives no rows.
		/// </summary>
		private string m_sTempEmpty = String.Empty;
		private bool m_fMarks;
		private int m_nStoredSortColumn;
		private SortOrder m_StoredSortOrder = SortOrder.None;
		/// <summary>
		/// True while the list is rebuilt, so the ItemChecked events raised by setting Checked on
		/// new items do not redo the header for each row.
		/// </summary>
		private bool m_fFilling;

		public EnterpriseTable()
		{
			m_Buttons.Dock = DockStyle.Top;
			m_Buttons.AutoSize = true;
			m_Buttons.WrapContents = true;
			m_CheckBox.AutoSize = true;
			m_CheckBox.Visible = false;
			// The checkbox reports as a button event with ID -1.
			m_CheckBox.CheckedChanged += delegate { OnButton(ButtonEventArgs.BUTTONTYPE.CHECKBOX, -1); };
			m_Buttons.Controls.Add(m_CheckBox);
			m_Header.Dock = DockStyle.Top;
			m_Header.Height = 20;
			m_Header.TextAlign = ContentAlignment.MiddleLeft;
			m_List.Dock = DockStyle.Fill;
			m_List.View = View.Details;
			m_List.FullRowSelect = true;
			m_List.HideSelection = false;
			m_List.ColumnClick += List_ColumnClick;
			m_List.DoubleClick += List_DoubleClick;
			m_List.ItemChecked += delegate { if (!m_fFilling) UpdateHeader(); };
			m_Message.AutoSize = false;
			m_Message.TextAlign = ContentAlignment.MiddleCenter;
			m_Message.BackColor = SystemColors.Window;
			m_Message.Visible = false;
			// A sibling over the list: Mono does not draw a label inside a ListView that shows later.
			m_List.Resize += delegate { m_Message.SetBounds(m_List.Left, m_List.Top + 30, m_List.ClientSize.Width, 40); };
			// Docking is applied from the last-added control back. The button bar takes the top
			// edge, the header goes below it and the list fills the rest. The undocked message,
			// added first, lies in front.
			Controls.Add(m_Message);
			Controls.Add(m_List);
			Controls.Add(m_Header);
			Controls.Add(m_Buttons);
		}

		public bool Checked
		{
			get { return m_CheckBox.Checked; }
			set { m_CheckBox.Checked = value; }
		}

		public bool MultiSelect
		{
			get { return m_List.MultiSelect; }
			set { m_List.MultiSelect = value; }
		}

		public int SpaceBetweenButtons { get; set; }
		public int SpaceBetweenHeader { get; set; }
		public int XPadding { get; set; }
		public int YPadding { get; set; }

		public void Initialize(string sModule, TupelArrayList columns, string sEmptyText, string[] saTitles, int nTitle,
			ButtonDescriptionCollection buttons, Color gridColor, Color backColor, Hashtable htColumnFormat, Hashtable htColumnAlign,
			TupelArrayList columnToolTips, MARKCOLUMN markColumn, MARKSTYLE markStyle, CHECKBOXVISIBLE checkBoxVisible,
			string sCheckBoxText, HEADERCLICKABLE headerClickable, SELECTABLE selectable, SELECTIONMODE selectionMode, Filter filter)
		{
			m_sModule = sModule;
			m_saTitles = saTitles ?? new string[0];
			m_nTitle = nTitle;
			m_List.BackColor = backColor;
			m_List.GridLines = true;
			m_List.HeaderStyle = headerClickable == HEADERCLICKABLE.NONE ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.Clickable;
			m_List.Columns.Clear();
			// Saved widths take precedence over the given ones for the columns they cover. The
			// result is null when no widths were saved or they fail to parse.
			int[] anWidths = RestoreWidths();
			for (int i = 0; columns != null && i < columns.Count; i++)
				m_List.Columns.Add(columns.GetString(i), anWidths != null && i < anWidths.Length ? anWidths[i] : columns.GetInt(i));
			m_CheckBox.Text = sCheckBoxText;
			m_CheckBox.Visible = !String.IsNullOrEmpty(sCheckBoxText);
			if (buttons != null)
				foreach (ButtonDescription bd in buttons)
					AddButton(bd);
			// The checkbox itself is one child, so more than one child means at least one button
			// exists.
			m_Buttons.Visible = m_Buttons.Controls.Count > 1 || m_CheckBox.Visible;
			m_sTempEmpty = sEmptyText;
			ShowMessage(sEmptyText);
			UpdateHeader();
		}

		private void AddButton(ButtonDescription bd)
		{
			Button bt = new Button();
			bt.Text = bd.Text;
			bt.Image = bd.Image;
			bt.TextImageRelation = TextImageRelation.ImageBeforeText;
			bt.AutoSize = true;
			bt.Margin = new Padding(0, 0, SpaceBetweenButtons, YPadding);
			// Cancel buttons are created hidden but still mapped, so ShowButton can reveal them.
			bt.Visible = bd.Behavior != ButtonDescription.BEHAVIOR.CANCEL_BUTTON;
			// Server-function buttons start disabled whatever bd.Enabled says.
			m_Enabled[bd.ID] = bd.Enabled && bd.Behavior != ButtonDescription.BEHAVIOR.SERVER_FUNCTION;
			bt.Enabled = m_Enabled[bd.ID];
			int nID = bd.ID;
			bt.Click += delegate { OnButton(ButtonEventArgs.BUTTONTYPE.BUTTON, nID); };
			bt.MouseUp += delegate (object s, MouseEventArgs e) { if (e.Button == MouseButtons.Right) OnButton(ButtonEventArgs.BUTTONTYPE.RIGHT_BUTTON, nID); };
			m_ButtonMap[nID] = bt;
			m_Buttons.Controls.Add(bt);
			// Moves the checkbox to the last position after each add, so it follows all buttons in
			// the flow.
			m_Buttons.Controls.SetChildIndex(m_CheckBox, m_Buttons.Controls.Count - 1);
		}

		private void OnButton(ButtonEventArgs.BUTTONTYPE type, int nID)
		{
			if (ButtonEvent != null)
				ButtonEvent(this, new ButtonEventArgs(type, nID));
		}

		public void DeInit()
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				foreach (ColumnHeader ch in m_List.Columns)
					sb.Append(ch.Width).Append(';');
				// Widths are saved with a trailing semicolon, which RestoreWidths trims. Any
				// failure is swallowed, so this method does not throw.
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\DalroLor\modules\" + m_sModule))
					key.SetValue(WidthsName, sb.ToString());
			}
			catch
			{
			}
		}

		private string WidthsName
		{
			// Keyed by parent and control name, so two tables on the same form keep separate
			// widths.
			get { return (Parent != null ? Parent.Name : Name) + "_" + Name + "_Columns"; }
		}

		private int[] RestoreWidths()
		{
			try
			{
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\DalroLor\modules\" + m_sModule))
				{
					string s = key == null ? null : key.GetValue(WidthsName) as string;
					return s == null ? null : Array.ConvertAll(s.TrimEnd(';').Split(';'), Int32.Parse);
				}
			}
			catch
			{
				return null;
			}
		}

		public void FillTable(string[,] content, string[] saTags, Color[] backColors, Color[] foreColors, PUMPMESSAGES pump, INTERPRETFIRSTCOLUMNASMARK interpret)
		{
			m_fMarks = interpret == INTERPRETFIRSTCOLUMNASMARK.YES;
			int nFirst = m_fMarks ? 1 : 0;
			// content is indexed [column, row], so a 3x2 array holds three columns of two rows.
			int nCols = content.GetLength(0);
			int nRows = content.GetLength(1);
			m_fFilling = true;
			m_List.BeginUpdate();
			m_List.Items.Clear();
			m_List.CheckBoxes = m_fMarks;
			// Adds blank 100-pixel columns when the data has more visible columns than Initialize
			// created; surplus columns are kept.
			while (m_List.Columns.Count < nCols - nFirst)
				m_List.Columns.Add(String.Empty, 100);
			for (int r = 0; r < nRows; r++)
			{
				RowData rd = new RowData();
				rd.Data = new string[nCols];
				for (int c = 0; c < nCols; c++)
					rd.Data[c] = content[c, r] ?? String.Empty;
				// Rows beyond saTags get a null tag.
				rd.Tag = saTags != null && r < saTags.Length ? saTags[r] : null;
				// With marks on, column 0 is the mark and column 1 becomes the item text. For
				// example, the row {"1","A","B"} shows A and B and starts checked.
				ListViewItem lvi = new ListViewItem(nCols > nFirst ? rd.Data[nFirst] : String.Empty);
				for (int c = nFirst + 1; c < nCols; c++)
					lvi.SubItems.Add(rd.Data[c]);
				lvi.Tag = rd;
				lvi.Checked = m_fMarks && rd.Data[0] == "1";
				if (backColors != null && backColors.Length > 0)
					lvi.BackColor = backColors[r % backColors.Length];
				if (foreColors != null && foreColors.Length > 0)
					lvi.ForeColor = foreColors[r % foreColors.Length];
				m_List.Items.Add(lvi);
			}
			m_List.EndUpdate();
			m_fFilling = false;
			ShowMessage(nRows == 0 ? m_sTempEmpty : String.Empty);
			UpdateHeader();
			// Only PUMP processes pending messages; the other values do nothing here.
			if (pump == PUMPMESSAGES.PUMP)
				Application.DoEvents();
		}

		private void ShowMessage(string s)
		{
			m_Message.Text = s;
			m_Message.Visible = !String.IsNullOrEmpty(s);
			m_Message.BringToFront();
		}

		private void UpdateHeader()
		{
			string sTitle = m_nTitle >= 0 && m_nTitle < m_saTitles.Length ? m_saTitles[m_nTitle] : String.Empty;
			// Counts checked items when marking is on, and selected items otherwise.
			SetHeader(m_List.Items.Count, m_fMarks ? m_List.CheckedItems.Count : m_List.SelectedItems.Count);
			// The header is hidden whenever there is no title, either because the index is out of
			// range or because the title is empty.
			m_Header.Visible = sTitle.Length > 0;
		}

		public void SetHeader(int nRows, int nMarked)
		{
			string sTitle = m_nTitle >= 0 && m_nTitle < m_saTitles.Length ? m_saTitles[m_nTitle] : String.Empty;
			// An empty table shows only the title; otherwise the text reads like "Users (2/5)" for
			// 2 marked rows of 5.
			m_Header.Text = nRows == 0 ? sTitle : String.Format("{0} ({1}/{2})", sTitle, nMarked, nRows);
		}

		public void SetErrorText(string sText, bool fClear)
		{
			// With fClear the rows are removed first, so only the message remains.
			if (fClear)
				ClearTable();
			ShowMessage(sText);
		}

		public void SetTempEmptyMessage(string sText)
		{
			m_sTempEmpty = sText;
			// The text is shown at once, and FillTable shows it again whenever no rows arrive.
			ShowMessage(sText);
		}

		public void ClearTable()
		{
			m_List.Items.Clear();
			UpdateHeader();
		}

		public void StoreSortParams()
		{
			m_nStoredSortColumn = m_Sorter.Column;
			m_StoredSortOrder = m_Sorter.Order;
		}

		/// <summary>
		/// Reapplies the column and order saved by StoreSortParams. Before the first
		/// StoreSortParams call the saved order is None, so nothing is sorted.
		/// </summary>
		public void Sort()
		{
			Sort(m_nStoredSortColumn, m_StoredSortOrder);
		}

		public void Sort(int nColumn, SortOrder order)
		{
			m_Sorter.Column = nColumn;
			m_Sorter.Order = order;
			// None only records the column and leaves the current row order.
			if (order == SortOrder.None)
				return;
			ListViewItem[] items = new ListViewItem[m_List.Items.Count];
			m_List.Items.CopyTo(items, 0);
			m_fFilling = true;
			m_List.BeginUpdate();
			m_List.Items.Clear();
			// OrderBy is stable, so rows with equal cells keep their previous relative order.
			m_List.Items.AddRange(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(items, lvi => lvi, m_Sorter)));
			m_List.EndUpdate();
			m_fFilling = false;
		}

		private void List_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// A second click on a column already sorted ascending switches it to descending; any
			// other click sorts ascending.
			Sort(e.Column, m_Sorter.Column == e.Column && m_Sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
		}

		private void List_DoubleClick(object sender, EventArgs e)
		{
			// The selected row's tag is sent only when ListEvent has a handler and a row is
			// selected. Otherwise the double click is raised as a button event with ID -1.
			if (ListEvent != null && m_List.SelectedItems.Count > 0)
				ListEvent(this, new ListEventArgs(ListEventArgs.OPERATION.DOUBLECLICK, ((RowData)m_List.SelectedItems[0].Tag).Tag));
			else
				OnButton(ButtonEventArgs.BUTTONTYPE.DOUBLECLICK, -1);
		}

		private List<ListViewItem> MarkedItems()
		{
			List<ListViewItem> l = new List<ListViewItem>();
			foreach (ListViewItem lvi in m_List.Items)
				if (m_fMarks ? lvi.Checked : lvi.Selected)
					l.Add(lvi);
			return l;
		}

		public string[] GetMarkedRowsTags()
		{
			return MarkedItems().ConvertAll(lvi => ((RowData)lvi.Tag).Tag).ToArray();
		}

		public int[] GetMarkedRows()
		{
			// Indices are positions in the current, possibly sorted, list, not in the array given
			// to FillTable.
			return MarkedItems().ConvertAll(lvi => lvi.Index).ToArray();
		}

		public string[,] GetMarkedRowsContent()
		{
			List<ListViewItem> l = MarkedItems();
			// Returns rows from RowData including the mark column, indexed [row, column], unlike
			// FillTable's input. With marks on, column 0 is always "1", because only checked rows
			// are returned.
			int nCols = l.Count > 0 ? ((RowData)l[0].Tag).Data.Length : 0;
			string[,] sa = new string[l.Count, nCols];
			for (int r = 0; r < l.Count; r++)
				for (int c = 0; c < nCols; c++)
					sa[r, c] = m_fMarks && c == 0 ? "1" : ((RowData)l[r].Tag).Data[c];
			return sa;
		}

		public string[] GetMarkedColumnContent(int nColumn)
		{
			// nColumn counts visible columns, so with marks on it is one less than the matching
			// RowData index.
			return MarkedItems().ConvertAll(lvi => lvi.SubItems[nColumn].Text).ToArray();
		}

		public string GetRowTag(int nRow)
		{
			// nRow is a position in the current list, so after sorting it may not match the
			// FillTable row.
			return ((RowData)m_List.Items[nRow].Tag).Tag;
		}

		public int GetRowsCount()
		{
			return m_List.Items.Count;
		}

		private string[,] Content(IList items)
		{
			// Uses only the visible cells, indexed [row, column], with empty text where an item
			// has fewer subitems than there are columns.
			string[,] sa = new string[items.Count, m_List.Columns.Count];
			for (int r = 0; r < items.Count; r++)
				for (int c = 0; c < m_List.Columns.Count; c++)
				{
					ListViewItem lvi = (ListViewItem)items[r];
					sa[r, c] = c < lvi.SubItems.Count ? lvi.SubItems[c].Text : String.Empty;
				}
			return sa;
		}

		public string[,] GetRowsContent()
		{
			return Content(m_List.Items);
		}

		public int GetSelectedRowsCount()
		{
			return m_List.SelectedItems.Count;
		}

		public int[] GetSelectedRowsIndices()
		{
			int[] an = new int[m_List.SelectedIndices.Count];
			m_List.SelectedIndices.CopyTo(an, 0);
			return an;
		}

		public string[,] GetSelectedRowsContent()
		{
			return Content(m_List.SelectedItems);
		}

		private void ApplyButtonState(int nID)
		{
			bool fLocked;
			m_Locked.TryGetValue(nID, out fLocked);
			// A button missing from m_Locked counts as unlocked, because TryGetValue leaves false.
			m_ButtonMap[nID].Enabled = m_Enabled[nID] && !fLocked;
		}

		public void EnableButton(int nID, bool fEnable)
		{
			// Unknown IDs are ignored, so callers need not check which buttons exist.
			if (!m_ButtonMap.ContainsKey(nID))
				return;
			m_Enabled[nID] = fEnable;
			ApplyButtonState(nID);
		}

		public void LockButton(int nID, bool fLock)
		{
			if (!m_ButtonMap.ContainsKey(nID))
				return;
			m_Locked[nID] = fLock;
			ApplyButtonState(nID);
		}

		public void ShowButton(int nID, bool fShow)
		{
			if (m_ButtonMap.ContainsKey(nID))
				m_ButtonMap[nID].Visible = fShow;
		}

		public void EnableControls(bool fEnable, int? nExceptID)
		{
			// A null nExceptID matches no ID, so every button changes; the lock state still
			// applies.
			foreach (int nID in m_ButtonMap.Keys)
				if (nID != nExceptID)
				{
					m_Enabled[nID] = fEnable;
					ApplyButtonState(nID);
				}
			m_CheckBox.Enabled = fEnable;
			m_List.Enabled = fEnable;
		}

		public void ScrollToRow(int nRow)
		{
			if (nRow >= 0 && nRow < m_List.Items.Count)
				m_List.EnsureVisible(nRow);
		}

		public void SelectAll()
		{
			foreach (ListViewItem lvi in m_List.Items)
				lvi.Selected = true;
		}

		public bool CanCopy()
		{
			return m_List.Items.Count > 0;
		}

		public bool CanPrint()
		{
			return m_List.Items.Count > 0;
		}

		private string GetText(char cDelimiter, char cFill)
		{
			string[,] sa = GetRowsContent();
			// Each column's width is the longest of its header and cells, and is used for padding.
			int[] anWidth = new int[sa.GetLength(1)];
			for (int c = 0; c < anWidth.Length; c++)
			{
				anWidth[c] = m_List.Columns[c].Text.Length;
				for (int r = 0; r < sa.GetLength(0); r++)
					anWidth[c] = Math.Max(anWidth[c], sa[r, c].Length);
			}
			StringBuilder sb = new StringBuilder();
			// Row -1 is the header line, so the header is written before the data rows.
			for (int r = -1; r < sa.GetLength(0); r++)
			{
				for (int c = 0; c < anWidth.Length; c++)
				{
					string s = r < 0 ? m_List.Columns[c].Text : sa[r, c];
					// A NUL fill character means no padding, as for delimited text; any other
					// character pads each cell to its column width.
					sb.Append(cFill == '\0' ? s : s.PadRight(anWidth[c], cFill));
					if (c < anWidth.Length - 1)
						sb.Append(cDelimiter);
				}
				sb.Append("\r\n");
			}
			return sb.ToString();
		}

		public void PutToClipboard(TextDataFormat format, char cDelimiter, char cFill)
		{
			Clipboard.SetText(GetText(cDelimiter, cFill), format);
		}

		public void Print(string sTitle, Image image, bool fBitonal, bool fTableHeader, bool fGridlines,
			int nMarginLeft, int nMarginRight, int nMarginTop, int nMarginBottom)
		{
			string[,] sa = GetRowsContent();
			// The page handler captures nRow, so each PrintPage call continues where the previous
			// page stopped.
			int nRow = 0;
			PrintDocument doc = new PrintDocument();
			doc.DocumentName = sTitle;
			doc.DefaultPageSettings.Margins = new Margins(nMarginLeft, nMarginRight, nMarginTop, nMarginBottom);
			doc.PrintPage += delegate (object s, PrintPageEventArgs e)
			{
				float y = e.MarginBounds.Top;
				float fLine = Font.GetHeight(e.Graphics) + 2;
				// The title and optional image are drawn only on the first page, before any row is
				// printed.
				if (nRow == 0)
				{
					if (image != null)
						e.Graphics.DrawImage(image, e.MarginBounds.Left, y);
					e.Graphics.DrawString(sTitle, Font, Brushes.Black, e.MarginBounds.Left + (image != null ? image.Width + 8 : 0), y);
					y += Math.Max(fLine, image != null ? image.Height : 0) + fLine;
				}
				string[] saHeader = new string[sa.GetLength(1)];
				for (int c = 0; c < saHeader.Length; c++)
					saHeader[c] = m_List.Columns[c].Text;
				// When fTableHeader is set, each page starts at -1 to print the header and then
				// jumps to nRow. The first data row of each page is printed even if it overruns
				// the bottom margin.
				for (int r = fTableHeader ? -1 : nRow; r < sa.GetLength(0) && (y + fLine < e.MarginBounds.Bottom || r == nRow); r = r < 0 ? nRow : r + 1)
				{
					float x = e.MarginBounds.Left;
					for (int c = 0; c < saHeader.Length; c++)
					{
						RectangleF rc = new RectangleF(x, y, m_List.Columns[c].Width, fLine);
						e.Graphics.DrawString(r < 0 ? saHeader[c] : sa[r, c], Font, Brushes.Black, rc);
						if (fGridlines)
							e.Graphics.DrawRectangle(Pens.Gray, rc.X, rc.Y, rc.Width, rc.Height);
						x += rc.Width;
					}
					y += fLine;
					// Only data rows advance nRow; the header row leaves it unchanged.
					if (r >= 0)
						nRow = r + 1;
				}
				// Another page is requested while rows remain.
				e.HasMorePages = nRow < sa.GetLength(0);
			};
			PrintDialog dlg = new PrintDialog();
			dlg.Document = doc;
			// Nothing prints if the dialog is cancelled.
			if (dlg.ShowDialog() == DialogResult.OK)
				doc.Print();
		}
	}
}
