namespace DalveRen
{
    partial class GroupPropertyDlg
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

        private void InitializeComponent()
        {
            this.btCancel = new System.Windows.Forms.Button();
            this.lbGroups = new System.Windows.Forms.ListBox();
            this.grpGroups = new System.Windows.Forms.GroupBox();
            this.grpGroups.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(122, 127);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(103, 23);
            this.btCancel.TabIndex = 6;
            this.btCancel.Text = "TXT_CANCEL";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // lbGroups
            // 
            this.lbGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbGroups.FormattingEnabled = true;
            this.lbGroups.Location = new System.Drawing.Point(14, 19);
            this.lbGroups.Name = "lbGroups";
            this.lbGroups.Size = new System.Drawing.Size(185, 82);
            this.lbGroups.TabIndex = 0;
            // 
            // grpGroups
            // 
            this.grpGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpGroups.Controls.Add(this.lbGroups);
            this.grpGroups.Location = new System.Drawing.Point(12, 12);
            this.grpGroups.Name = "grpGroups";
            this.grpGroups.Size = new System.Drawing.Size(213, 109);
            this.grpGroups.TabIndex = 7;
            this.grpGroups.TabStop = false;
            this.grpGroups.Text = "TXT_CONTAIN_IN_GROUPS";
            // 
            // GroupPropertyDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(237, 162);
            this.Controls.Add(this.grpGroups);
            this.Controls.Add(this.btCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(245, 170);
            this.Name = "GroupPropertyDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.GroupPropertyDlg_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StationProperty_FormClosed);
            this.grpGroups.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.ListBox lbGroups;
        private System.Windows.Forms.GroupBox grpGroups;
    }
}
