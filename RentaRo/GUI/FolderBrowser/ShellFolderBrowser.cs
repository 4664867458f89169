using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RentaRo.GUI.FolderBrowser
{
	[Flags]
	public enum BrowseFlags
	{
		BIF_RETURNONLYFSDIRS = 0x1,
		BIF_STATUS = 0x4,
		BIF_VALIDATE = 0x20,
		BIF_USENEWUI = 0x50,
		BIF_NONEWFOLDERBUTTON = 0x200
	}

	public class FolderSelChangedEventArgs : EventArgs
	{
		public FolderSelChangedEventArgs(string sPath)
		{
			CurSelFolderPath = sPath;
		}

		public string CurSelFolderPath { get; private set; }
	}

	public class ValidateFailedEventArgs : EventArgs
	{
	}

	public delegate void FolderSelChangedEventHandler(object sender, FolderSelChangedEventArgs e);
	public delegate void ValidateFailedEventHandler(object sender, ValidateFailedEventArgs e);

	// The shell's folder dialog on FolderBrowserDialog: the chosen folder is reported through
	// SelChanged, and a folder the handler refuses (EnableOkButton(false)) is not taken.
	public class ShellFolderBrowser : Component
	{
		private bool m_fOkEnabled = true;
		private string m_sSelection = String.Empty;

		public event EventHandler Initialized;
		public event FolderSelChangedEventHandler SelChanged;
		public event ValidateFailedEventHandler ValidateFailed;

		public string Title { get; set; }
		public BrowseFlags BrowseFlags { get; set; }
		public string FolderPath { get; private set; }

		public void EnableOkButton(bool fEnable)
		{
			m_fOkEnabled = fEnable;
		}

		public void SetSelection(string sPath)
		{
			m_sSelection = sPath;
		}

		public void SetExpanded(string sPath)
		{
			m_sSelection = sPath;
		}

		public bool ShowDialog(IWin32Window owner)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				if (Initialized != null)
					Initialized(this, EventArgs.Empty);
				dlg.Description = Title;
				dlg.ShowNewFolderButton = (BrowseFlags & BrowseFlags.BIF_NONEWFOLDERBUTTON) == 0;
				dlg.SelectedPath = m_sSelection;
				while (dlg.ShowDialog(owner) == DialogResult.OK)
				{
					m_fOkEnabled = true;
					if (SelChanged != null)
						SelChanged(this, new FolderSelChangedEventArgs(dlg.SelectedPath));
					if (m_fOkEnabled)
					{
						FolderPath = dlg.SelectedPath;
						return true;
					}
					if ((BrowseFlags & BrowseFlags.BIF_VALIDATE) == 0)
						return false;
					if (ValidateFailed != null)
						ValidateFailed(this, new ValidateFailedEventArgs());
				}
				return false;
			}
		}
	}
}
