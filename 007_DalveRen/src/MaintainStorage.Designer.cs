namespace DalveRen
{
    partial class MaintainStorage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cbbScope = new System.Windows.Forms.ComboBox();
            this.edValue = new System.Windows.Forms.TextBox();
            this.btRead = new System.Windows.Forms.Button();
            this.btWrite = new System.Windows.Forms.Button();
            this.cbbSPName = new System.Windows.Forms.ComboBox();
            this.cbbSPVersion = new System.Windows.Forms.ComboBox();
            this.cbbSPType = new System.Windows.Forms.ComboBox();
            this.cbbSection = new System.Windows.Forms.ComboBox();
            this.cbbKey = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(358, 188);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 16;
            this.btCancel.Text = "TXT_CANCEL";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "TXT_MAINTAIN_SCOPE";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "TXT_MAINTAIN_SPNAME";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(154, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "TXT_MAINTAIN_SPVERSION";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(134, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "TXT_MAINTAIN_SPTYPE";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 109);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(139, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "TXT_MAINTAIN_SECTION";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(113, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "TXT_MAINTAIN_KEY";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 158);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(127, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "TXT_MAINTAIN_VALUE";
            // 
            // cbbScope
            // 
            this.cbbScope.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbScope.FormattingEnabled = true;
            this.cbbScope.Location = new System.Drawing.Point(180, 8);
            this.cbbScope.Name = "cbbScope";
            this.cbbScope.Size = new System.Drawing.Size(253, 21);
            this.cbbScope.TabIndex = 1;
            this.cbbScope.SelectedIndexChanged += new System.EventHandler(this.cbbScope_SelectedIndexChanged);
            // 
            // edValue
            // 
            this.edValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edValue.Location = new System.Drawing.Point(180, 155);
            this.edValue.Name = "edValue";
            this.edValue.Size = new System.Drawing.Size(253, 20);
            this.edValue.TabIndex = 13;
            // 
            // btRead
            // 
            this.btRead.Location = new System.Drawing.Point(15, 188);
            this.btRead.Name = "btRead";
            this.btRead.Size = new System.Drawing.Size(75, 23);
            this.btRead.TabIndex = 14;
            this.btRead.Text = "TXT_MAINTAIN_READ";
            this.btRead.UseVisualStyleBackColor = true;
            this.btRead.Click += new System.EventHandler(this.btRead_Click);
            // 
            // btWrite
            // 
            this.btWrite.Location = new System.Drawing.Point(96, 188);
            this.btWrite.Name = "btWrite";
            this.btWrite.Size = new System.Drawing.Size(75, 23);
            this.btWrite.TabIndex = 15;
            this.btWrite.Text = "TXT_MAINTAIN_WRITE";
            this.btWrite.UseVisualStyleBackColor = true;
            this.btWrite.Click += new System.EventHandler(this.btWrite_Click);
            // 
            // cbbSPName
            // 
            this.cbbSPName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbSPName.FormattingEnabled = true;
            this.cbbSPName.Location = new System.Drawing.Point(180, 33);
            this.cbbSPName.Name = "cbbSPName";
            this.cbbSPName.Size = new System.Drawing.Size(253, 21);
            this.cbbSPName.TabIndex = 3;
            this.cbbSPName.SelectedIndexChanged += new System.EventHandler(this.cbbSPName_SelectedIndexChanged);
            // 
            // cbbSPVersion
            // 
            this.cbbSPVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbSPVersion.FormattingEnabled = true;
            this.cbbSPVersion.Location = new System.Drawing.Point(180, 57);
            this.cbbSPVersion.Name = "cbbSPVersion";
            this.cbbSPVersion.Size = new System.Drawing.Size(253, 21);
            this.cbbSPVersion.TabIndex = 5;
            this.cbbSPVersion.SelectedIndexChanged += new System.EventHandler(this.cbbSPVersion_SelectedIndexChanged);
            // 
            // cbbSPType
            // 
            this.cbbSPType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbSPType.FormattingEnabled = true;
            this.cbbSPType.Location = new System.Drawing.Point(180, 82);
            this.cbbSPType.Name = "cbbSPType";
            this.cbbSPType.Size = new System.Drawing.Size(253, 21);
            this.cbbSPType.TabIndex = 7;
            this.cbbSPType.SelectedIndexChanged += new System.EventHandler(this.cbbSPType_SelectedIndexChanged);
            // 
            // cbbSection
            // 
            this.cbbSection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbSection.FormattingEnabled = true;
            this.cbbSection.Location = new System.Drawing.Point(180, 106);
            this.cbbSection.Name = "cbbSection";
            this.cbbSection.Size = new System.Drawing.Size(253, 21);
            this.cbbSection.TabIndex = 9;
            this.cbbSection.SelectedIndexChanged += new System.EventHandler(this.cbbSection_SelectedIndexChanged);
            // 
            // cbbKey
            // 
            this.cbbKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbKey.FormattingEnabled = true;
            this.cbbKey.Location = new System.Drawing.Point(180, 130);
            this.cbbKey.Name = "cbbKey";
            this.cbbKey.Size = new System.Drawing.Size(253, 21);
            this.cbbKey.TabIndex = 11;
            this.cbbKey.SelectedIndexChanged += new System.EventHandler(this.cbbKey_SelectedIndexChanged);
            // 
            // MaintainStorage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(457, 216);
            this.ControlBox = false;
            this.Controls.Add(this.cbbKey);
            this.Controls.Add(this.cbbSection);
            this.Controls.Add(this.cbbSPType);
            this.Controls.Add(this.cbbSPVersion);
            this.Controls.Add(this.cbbSPName);
            this.Controls.Add(this.btWrite);
            this.Controls.Add(this.btRead);
            this.Controls.Add(this.edValue);
            this.Controls.Add(this.cbbScope);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btCancel);
            this.MaximumSize = new System.Drawing.Size(1000, 250);
            this.MinimumSize = new System.Drawing.Size(300, 250);
            this.Name = "MaintainStorage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "TXT_MAINTAIN_STORAGE";
            this.Load += new System.EventHandler(this.MaintainStorage_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MaintainStorage_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbbScope;
        private System.Windows.Forms.TextBox edValue;
        private System.Windows.Forms.Button btRead;
        private System.Windows.Forms.Button btWrite;
        private System.Windows.Forms.ComboBox cbbSPName;
        private System.Windows.Forms.ComboBox cbbSPVersion;
        private System.Windows.Forms.ComboBox cbbSPType;
        private System.Windows.Forms.ComboBox cbbSection;
        private System.Windows.Forms.ComboBox cbbKey;
    }
}
