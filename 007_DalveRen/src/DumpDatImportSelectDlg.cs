/*
 * A dialog in which the user picks which parts of a dump to import: profiles, groups, rights and
 * variables. The flags passed to the constructor first decide which check boxes are enabled.
 * Pressing OK overwrites those same flags with the check box states, and the read-only properties
 * then return them. The window's size and position are restored on construction and stored on
 * close, keyed by the module name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RentaRo.Common;
using RentaRo.Common.Definitions;
using RentaRo.Exceptions;
using RentaRo.GUI.LanlerelFormular;
using System.Reflection;

namespace DalveRen
{
	public class DumpDatImportSelectDlg : LanlerelForm
	{
		#region properties

		private bool _fProfiles;
		private bool _fGroups;
		private bool _fRights;
		private bool _fVariables;

		private Button btCancel;
		private IContainer components;

		private string _sModule = string.Empty;

		public DumpDatImportSelectDlg(string sModule, bool fProfiles, bool fGroups, bool fRights, bool fVariables)
		{
			_sModule = sModule;
			_fProfiles = fProfiles;
			_fGroups = fGroups;
			_fRights = fRights;
			_fVariables = fVariables;

			#region Constructor
			InitializeComponent();

			// after initializing load Lanlerel profile settings
			// "InitializeBaseComponent" has to be called in every subclass
			InitializeBaseComponent(Assembly.GetCallingAssembly());

			// load last size and position of window
			RestoreWindowPos(_sModule, RESTORETYPE.SIZE_POS);
			#endregion
		}

		#region clean up
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#endregion

		#region Windows Form Designer generated code
		private CheckBox chkProfiles;
		private CheckBox chkGroups;
		private CheckBox chkRights;
		private CheckBox chkVariables;
		private Button btOK;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btCancel = new System.Windows.Forms.Button();
			this.chkProfiles = new System.Windows.Forms.CheckBox();
			this.chkGroups = new System.Windows.Forms.CheckBox();
			this.chkRights = new System.Windows.Forms.CheckBox();
			this.chkVariables = new System.Windows.Forms.CheckBox();
			this.btOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(190, 105);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(106, 23);
			this.btCancel.TabIndex = 2;
			this.btCancel.Text = "TXT_CANCEL";
			this.btCancel.UseVisualStyleBackColor = true;
			// 
			// chkProfiles
			// 
			this.chkProfiles.AutoSize = true;
			this.chkProfiles.Location = new System.Drawing.Point(13, 13);
			this.chkProfiles.Name = "chkProfiles";
			this.chkProfiles.Size = new System.Drawing.Size(143, 17);
			this.chkProfiles.TabIndex = 3;
			this.chkProfiles.Text = "TXT_DUMP_PROFILES";
			this.chkProfiles.UseVisualStyleBackColor = true;
			this.chkProfiles.CheckedChanged += new System.EventHandler(this.CheckBoxChanged);
			// 
			// chkGroups
			// 
			this.chkGroups.AutoSize = true;
			this.chkGroups.Location = new System.Drawing.Point(13, 36);
			this.chkGroups.Name = "chkGroups";
			this.chkGroups.Size = new System.Drawing.Size(137, 17);
			this.chkGroups.TabIndex = 4;
			this.chkGroups.Text = "TXT_DUMP_GROUPS";
			this.chkGroups.UseVisualStyleBackColor = true;
			this.chkGroups.CheckedChanged += new System.EventHandler(this.CheckBoxChanged);
			// 
			// chkRights
			// 
			this.chkRights.AutoSize = true;
			this.chkRights.Location = new System.Drawing.Point(13, 59);
			this.chkRights.Name = "chkRights";
			this.chkRights.Size = new System.Drawing.Size(132, 17);
			this.chkRights.TabIndex = 5;
			this.chkRights.Text = "TXT_DUMP_RIGHTS";
			this.chkRights.UseVisualStyleBackColor = true;
			this.chkRights.CheckedChanged += new System.EventHandler(this.CheckBoxChanged);
			// 
			// chkVariables
			// 
			this.chkVariables.AutoSize = true;
			this.chkVariables.Location = new System.Drawing.Point(12, 82);
			this.chkVariables.Name = "chkVariables";
			this.chkVariables.Size = new System.Drawing.Size(150, 17);
			this.chkVariables.TabIndex = 6;
			this.chkVariables.Text = "TXT_DUMP_VARIABLES";
			this.chkVariables.UseVisualStyleBackColor = true;
			this.chkVariables.CheckedChanged += new System.EventHandler(this.CheckBoxChanged);
			// 
			// btOK
			// 
			this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(78, 105);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(106, 23);
			this.btOK.TabIndex = 7;
			this.btOK.Text = "TXT_APPLY";
			this.btOK.UseVisualStyleBackColor = true;
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// DumpDatImportSelectDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(308, 140);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.chkVariables);
			this.Controls.Add(this.chkRights);
			this.Controls.Add(this.chkGroups);
			this.Controls.Add(this.chkProfiles);
			this.Controls.Add(this.btCancel);
			this.MinimumSize = new System.Drawing.Size(324, 178);
			this.Name = "DumpDatImportSelectDlg";
			this.Text = "TXT_DUMP_IMPORT_SELECT";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DumpDatImportSelectDlg_FormClosed);
			this.Load += new System.EventHandler(this.DumpDatImportSelectDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// OK starts disabled because the check boxes start unchecked; CheckBoxChanged enables it
		/// once any box is ticked.
		/// </summary>
		private void DumpDatImportSelectDlg_Load(object sender, EventArgs e)
		{
			// default values are set in constructor according to server state
			btOK.Enabled = false;
			chkGroups.Enabled = _fGroups;
			chkRights.Enabled = _fRights;
			chkProfiles.Enabled = _fProfiles;
			chkVariables.Enabled = _fVariables;
		}

		private void DumpDatImportSelectDlg_FormClosed(object sender, FormClosedEventArgs e)
		{
			StoreWindowPos(_sModule);
		}

		public bool Profiles
		{
			get { return _fProfiles; }
		}
		public bool Groups
		{
			get	{ return _fGroups; }
		}

		public bool Rights
		{
			get { return _fRights; }
		}

		public bool Variables
		{
			get { return _fVariables; }
		}

		/// <summary>
		/// This runs only for OK. After Cancel, the properties still return the availability flags
		/// passed to the constructor, so callers need the dialog result to tell the two apart.
		/// </summary>
		private void btOK_Click(object sender, EventArgs e)
		{
			_fGroups	= chkGroups.Checked;
			_fRights	= chkRights.Checked;
			_fProfiles	= chkProfiles.Checked;
			_fVariables = chkVariables.Checked;
		}

		/// <summary>
		/// Check valid content in
		/// checkbox enables OK button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheckBoxChanged(object sender, EventArgs e)
		{
			// The user can't tick a disabled box, so only the parts passed in as available can
			// enable OK.
			btOK.Enabled =
				chkGroups.Checked ||
				chkRights.Checked ||
				chkProfiles.Checked ||
				chkVariables.Checked;		
		}
	}
}
