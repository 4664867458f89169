// Stands in for the COM directory object picker (helper DLL behind IADObjectPicker): a plain dialog where user names are typed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObjectPickerHelper2Lib
{
	public class ADObjectPicker : IADObjectPicker
	{
		private string[] m_Picked = new string[0];

		public uint ScopeTypeFlags { get; set; }
		public uint ScopeFlags { get; set; }
		public uint UplevelFilterFlags_Both { get; set; }
		public uint UplevelFilterFlags_Mixed { get; set; }
		public uint UplevelFilterFlags_Native { get; set; }
		public uint DownLevelFilterFlags { get; set; }
		public uint InitInfo_OptionFlags { get; set; }

		// The picked names, one string each; empty when the dialog was cancelled.
		public object ADObjectsColl
		{
			get { return m_Picked; }
		}

		public void InvokeDialog(int hWnd)
		{
			using (Form dlg = new Form())
			{
				TextBox edNames = new TextBox { Multiline = true, Dock = DockStyle.Fill };
				Button btOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
				dlg.Text = "Select users (one name per line)";
				dlg.ClientSize = new Size(300, 160);
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.Controls.Add(edNames);
				dlg.Controls.Add(btOk);
				m_Picked = new string[0];
				if (dlg.ShowDialog(Control.FromHandle(new IntPtr(hWnd))) == DialogResult.OK)
					m_Picked = edNames.Text.Split(new[] { '\r', '\n', ';' }, StringSplitOptions.RemoveEmptyEntries);
			}
		}
	}
}
