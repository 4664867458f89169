namespace DalveRen
{
    partial class LicensePropertyDlg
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicensePropertyDlg));
            this.btCancel = new System.Windows.Forms.Button();
            this.table = new RentaRo.GUI.XPTable.Models.Table();
            this.columnModel = new RentaRo.GUI.XPTable.Models.ColumnModel();
            this.tableModel = new RentaRo.GUI.XPTable.Models.TableModel();
            ((System.ComponentModel.ISupportInitialize)(this.table)).BeginInit();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(280, 323);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(103, 23);
            this.btCancel.TabIndex = 6;
            this.btCancel.Text = "TXT_CANCEL";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // table
            // 
            this.table.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.table.ColumnModel = this.columnModel;
            this.table.Location = new System.Drawing.Point(12, 12);
            this.table.Name = "table";
            this.table.Size = new System.Drawing.Size(371, 305);
            this.table.TabIndex = 7;
            this.table.TableModel = this.tableModel;
            this.table.Text = "table";
            // 
            // LicensePropertyDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(391, 358);
            this.Controls.Add(this.table);
            this.Controls.Add(this.btCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LicensePropertyDlg";
            this.ShowInTaskbar = false;
            this.Text = "TXT_DLG_LICENSEPROPERTY";
            this.Load += new System.EventHandler(this.LicensePropertyDlg_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LicenseProperty_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.table)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btCancel;
        private RentaRo.GUI.XPTable.Models.Table table;
        private RentaRo.GUI.XPTable.Models.ColumnModel columnModel;
        private RentaRo.GUI.XPTable.Models.TableModel tableModel;
    }
}
