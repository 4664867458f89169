namespace DalveRen
{
	partial class LoggingRemote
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.pageHeader = new RentaRo.GUI.EnterpriseManager.PageHeader();
			this.table = new RentaRo.GUI.EnterpriseManager.EnterpriseTable();
			this.SuspendLayout();
			// 
			// pageHeader
			// 
			this.pageHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pageHeader.Location = new System.Drawing.Point(10, 3);
			this.pageHeader.Name = "pageHeader";
			this.pageHeader.Size = new System.Drawing.Size(780, 45);
			this.pageHeader.TabIndex = 17;
			this.pageHeader.Text = "TXT_LOGGING_REMOTE";
			this.pageHeader.WaitCircleState = false;
			// 
			// table
			// 
			this.table.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.table.Checked = false;
			this.table.Location = new System.Drawing.Point(10, 50);
			this.table.MinimumSize = new System.Drawing.Size(100, 80);
			this.table.MultiSelect = true;
			this.table.Name = "table";
			this.table.Size = new System.Drawing.Size(780, 545);
			this.table.SpaceBetweenButtons = 3;
			this.table.SpaceBetweenHeader = 10;
			this.table.TabIndex = 18;
			this.table.XPadding = 3;
			this.table.YPadding = 3;
			this.table.ButtonEvent += new RentaRo.GUI.EnterpriseManager.ButtonEventHandler(this.RightsTableRemote_ButtonEvent);
			// 
			// LoggingRemote
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.table);
			this.Controls.Add(this.pageHeader);
			this.Name = "LoggingRemote";
			this.Size = new System.Drawing.Size(800, 600);
			this.ResumeLayout(false);
		}

		#endregion

		private RentaRo.GUI.EnterpriseManager.PageHeader pageHeader;
		private RentaRo.GUI.EnterpriseManager.EnterpriseTable table;
	}
}
