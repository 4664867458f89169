/*
 * A base form that translates its controls and keeps window placement and table column widths in a
 * per-user registry key for each module. Values are named after the form, plus the table name for
 * tables. Placement is stored as "left;top;width;height" and widths as semicolon-separated
 * numbers. The restore methods do nothing when no value was stored.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using RentaRo.GUI.XPTable.Models;

namespace RentaRo.GUI.DpuFormular
{
	public class DpuForm : Form
	{
		public enum RESTORETYPE { POS, POSANDSIZE, SIZE_POS = POSANDSIZE }

		protected RentaRo.GUI.Translator.Translator m_Translator = new RentaRo.GUI.Translator.Translator();

		protected void InitializeBaseComponent(Assembly assembly)
		{
			m_Translator.Init(assembly);
			m_Translator.TranslateControl(this);
		}

		private static RegistryKey OpenKey(string sModule)
		{
			// CreateSubKey opens the key or creates it, so reads on a fresh profile find an empty
			// key rather than null.
			return Registry.CurrentUser.CreateSubKey(@"Software\DalroLor\modules\" + sModule);
		}

		private static string Get(string sModule, string sName)
		{
			using (RegistryKey key = OpenKey(sModule))
				return key.GetValue(sName) as string;
		}

		private static void Set(string sModule, string sName, string sValue)
		{
			using (RegistryKey key = OpenKey(sModule))
				key.SetValue(sName, sValue);
		}

		protected void RestoreWindowPos(string sModule)
		{
			RestoreWindowPos(sModule, RESTORETYPE.POSANDSIZE);
		}

		protected void RestoreWindowPos(string sModule, RESTORETYPE type)
		{
			string s = Get(sModule, Name + "_WindowPos");
			if (s == null)
				return;
			// At least two numbers are needed, and four for POSANDSIZE; non-numeric text throws
			// FormatException.
			int[] an = Array.ConvertAll(s.Split(';'), Int32.Parse);
			StartPosition = FormStartPosition.Manual;
			Location = new System.Drawing.Point(an[0], an[1]);
			if (type == RESTORETYPE.POSANDSIZE)
				Size = new System.Drawing.Size(an[2], an[3]);
		}

		protected void StoreWindowPos(string sModule)
		{
			// Minimised or maximised bounds are not saved, so the last normal placement is kept.
			if (WindowState == FormWindowState.Normal)
				Set(sModule, Name + "_WindowPos", String.Format("{0};{1};{2};{3}", Left, Top, Width, Height));
		}

		protected void StoreXPTable(string sModule, Table table)
		{
			table.StoreWidths();
			string s = String.Empty;
			foreach (Column c in table.ColumnModel.Columns)
				s += c.Width + ";";
			Set(sModule, Name + "_" + table.Name, s.TrimEnd(';'));
		}

		protected void RestoreXPTable(string sModule, Table table)
		{
			string s = Get(sModule, Name + "_" + table.Name);
			if (s == null)
				return;
			string[] sa = s.Split(';');
			// Extra stored widths and extra columns are both ignored, so a changed column count
			// still restores the columns the two have in common.
			for (int i = 0; i < sa.Length && i < table.ColumnModel.Columns.Count; i++)
				table.ColumnModel.Columns[i].Width = Int32.Parse(sa[i]);
			table.ApplyWidths();
		}
	}
}
