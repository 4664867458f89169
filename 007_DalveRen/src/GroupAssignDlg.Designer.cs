namespace DalveRen
{
    partial class GroupAssignDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupAssignDlg));
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.shellFolderBrowser1 = new RentaRo.GUI.FolderBrowser.ShellFolderBrowser();
            this.groupSelection = new RentaRo.GUI.Selection.GroupSelection();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(391, 283);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(103, 23);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "TXT_APPLY";
            this.btOk.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(500, 283);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(103, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "TXT_CANCEL";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // shellFolderBrowser1
            // 
            this.shellFolderBrowser1.Title = null;
            // 
            // groupSelection
            // 
            this.groupSelection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupSelection.BackColor = System.Drawing.SystemColors.Control;
            this.groupSelection.Location = new System.Drawing.Point(13, 13);
            this.groupSelection.MainMenuEditItem = null;
            this.groupSelection.Name = "groupSelection";
            this.groupSelection.ObjectName = "";
            this.groupSelection.Size = new System.Drawing.Size(595, 257);
            this.groupSelection.TabIndex = 3;
            // 
            // GroupAssignDlg
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(620, 311);
            this.Controls.Add(this.groupSelection);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(582, 312);
            this.Name = "GroupAssignDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "TXT_GROUPSTATIONASSIGN";
            this.Load += new System.EventHandler(this.GroupAssignDlg_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GroupAssignDlg_FormClosed);
            this.ResizeEnd += new System.EventHandler(this.GroupAssignDlg_ResizeEnd);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private RentaRo.GUI.FolderBrowser.ShellFolderBrowser shellFolderBrowser1;
        private RentaRo.GUI.Selection.GroupSelection groupSelection;
    }
}
