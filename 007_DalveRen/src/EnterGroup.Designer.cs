namespace DalveRen
{
    partial class EnterGroup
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
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.edResult = new System.Windows.Forms.TextBox();
            this.chkLDAP = new System.Windows.Forms.CheckBox();
            this.lblLDAPServer = new System.Windows.Forms.Label();
            this.lblLDAPGroup = new System.Windows.Forms.Label();
            this.edLDAPServer = new System.Windows.Forms.TextBox();
            this.edLDAPGroup = new System.Windows.Forms.TextBox();
            this.radioAuth1 = new System.Windows.Forms.RadioButton();
            this.radioAuth2 = new System.Windows.Forms.RadioButton();
            this.btnTest = new System.Windows.Forms.Button();
            this.edLDAPPass = new System.Windows.Forms.TextBox();
            this.edLDAPUser = new System.Windows.Forms.TextBox();
            this.lblLDAPPass = new System.Windows.Forms.Label();
            this.lblLDAPUser = new System.Windows.Forms.Label();
            this.chkLDAPPassAuth = new System.Windows.Forms.CheckBox();
            this.chkLDAPSSLTLS = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(38, 239);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(103, 23);
            this.btOk.TabIndex = 6;
            this.btOk.Text = "TXT_APPLY";
            this.btOk.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(152, 239);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(103, 23);
            this.btCancel.TabIndex = 7;
            this.btCancel.Text = "TXT_CANCEL";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // edResult
            // 
            this.edResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edResult.Location = new System.Drawing.Point(12, 12);
            this.edResult.Name = "edResult";
            this.edResult.Size = new System.Drawing.Size(360, 20);
            this.edResult.TabIndex = 0;
            this.edResult.TextChanged += new System.EventHandler(this.edResult_TextChanged);
            // 
            // chkLDAP
            // 
            this.chkLDAP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.chkLDAP.AutoSize = true;
            this.chkLDAP.Location = new System.Drawing.Point(13, 39);
            this.chkLDAP.Name = "chkLDAP";
            this.chkLDAP.Size = new System.Drawing.Size(126, 17);
            this.chkLDAP.TabIndex = 1;
            this.chkLDAP.Text = "TXT_GROUP_LDAP";
            this.chkLDAP.UseVisualStyleBackColor = true;
            this.chkLDAP.CheckedChanged += new System.EventHandler(this.chkLDAP_CheckedChanged);
            // 
            // lblLDAPServer
            // 
            this.lblLDAPServer.Location = new System.Drawing.Point(31, 190);
            this.lblLDAPServer.Name = "lblLDAPServer";
            this.lblLDAPServer.Size = new System.Drawing.Size(86, 13);
            this.lblLDAPServer.TabIndex = 2;
            this.lblLDAPServer.Text = "TXT_GROUP_LDAP_SERVER_LBL";
            // 
            // lblLDAPGroup
            // 
            this.lblLDAPGroup.Location = new System.Drawing.Point(31, 212);
            this.lblLDAPGroup.Name = "lblLDAPGroup";
            this.lblLDAPGroup.Size = new System.Drawing.Size(86, 13);
            this.lblLDAPGroup.TabIndex = 4;
            this.lblLDAPGroup.Text = "TXT_GROUP_LDAP_GROUP_LBL";
            // 
            // edLDAPServer
            // 
            this.edLDAPServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edLDAPServer.Location = new System.Drawing.Point(118, 187);
            this.edLDAPServer.Name = "edLDAPServer";
            this.edLDAPServer.Size = new System.Drawing.Size(254, 20);
            this.edLDAPServer.TabIndex = 3;
            // 
            // edLDAPGroup
            // 
            this.edLDAPGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edLDAPGroup.Location = new System.Drawing.Point(118, 209);
            this.edLDAPGroup.Name = "edLDAPGroup";
            this.edLDAPGroup.Size = new System.Drawing.Size(254, 20);
            this.edLDAPGroup.TabIndex = 5;
            // 
            // radioAuth1
            // 
            this.radioAuth1.AutoSize = true;
            this.radioAuth1.Location = new System.Drawing.Point(33, 65);
            this.radioAuth1.Name = "radioAuth1";
            this.radioAuth1.Size = new System.Drawing.Size(133, 17);
            this.radioAuth1.TabIndex = 8;
            this.radioAuth1.TabStop = true;
            this.radioAuth1.Text = "TXT_GROUP_AUTH1";
            this.radioAuth1.UseVisualStyleBackColor = true;
            // 
            // radioAuth2
            // 
            this.radioAuth2.AutoSize = true;
            this.radioAuth2.Location = new System.Drawing.Point(201, 65);
            this.radioAuth2.Name = "radioAuth2";
            this.radioAuth2.Size = new System.Drawing.Size(133, 17);
            this.radioAuth2.TabIndex = 9;
            this.radioAuth2.TabStop = true;
            this.radioAuth2.Text = "TXT_GROUP_AUTH2";
            this.radioAuth2.UseVisualStyleBackColor = true;
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTest.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnTest.Location = new System.Drawing.Point(269, 239);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(103, 23);
            this.btnTest.TabIndex = 10;
            this.btnTest.Text = "TXT_TEST";
            this.btnTest.UseVisualStyleBackColor = true;
            // 
            // edLDAPPass
            // 
            this.edLDAPPass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edLDAPPass.Location = new System.Drawing.Point(118, 120);
            this.edLDAPPass.Name = "edLDAPPass";
            this.edLDAPPass.UseSystemPasswordChar = true;
            this.edLDAPPass.Size = new System.Drawing.Size(254, 20);
            this.edLDAPPass.TabIndex = 14;
            // 
            // edLDAPUser
            // 
            this.edLDAPUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edLDAPUser.Location = new System.Drawing.Point(118, 98);
            this.edLDAPUser.Name = "edLDAPUser";
            this.edLDAPUser.Size = new System.Drawing.Size(254, 20);
            this.edLDAPUser.TabIndex = 12;
            // 
            // lblLDAPPass
            // 
            this.lblLDAPPass.Location = new System.Drawing.Point(31, 123);
            this.lblLDAPPass.Name = "lblLDAPPass";
            this.lblLDAPPass.Size = new System.Drawing.Size(86, 13);
            this.lblLDAPPass.TabIndex = 13;
            this.lblLDAPPass.Text = "TXT_GROUP_LDAP_PASS";
            // 
            // lblLDAPUser
            // 
            this.lblLDAPUser.Location = new System.Drawing.Point(31, 101);
            this.lblLDAPUser.Name = "lblLDAPUser";
            this.lblLDAPUser.Size = new System.Drawing.Size(86, 13);
            this.lblLDAPUser.TabIndex = 11;
            this.lblLDAPUser.Text = "TXT_GROUP_LDAP_USER";
            // 
            // chkLDAPPassAuth
            // 
            this.chkLDAPPassAuth.AutoSize = true;
            this.chkLDAPPassAuth.Location = new System.Drawing.Point(34, 155);
            this.chkLDAPPassAuth.Name = "chkLDAPPassAuth";
            this.chkLDAPPassAuth.Size = new System.Drawing.Size(162, 17);
            this.chkLDAPPassAuth.TabIndex = 15;
            this.chkLDAPPassAuth.Text = "TXT_GROUP_PASS_AUTH";
            this.chkLDAPPassAuth.UseVisualStyleBackColor = true;
            // 
            // chkLDAPSSLTLS
            // 
            this.chkLDAPSSLTLS.AutoSize = true;
            this.chkLDAPSSLTLS.Location = new System.Drawing.Point(202, 155);
            this.chkLDAPSSLTLS.Name = "chkLDAPSSLTLS";
            this.chkLDAPSSLTLS.Size = new System.Drawing.Size(144, 17);
            this.chkLDAPSSLTLS.TabIndex = 16;
            this.chkLDAPSSLTLS.Text = "TXT_GROUP_SSL_TLS";
            this.chkLDAPSSLTLS.UseVisualStyleBackColor = true;
            // 
            // EnterGroup
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(384, 276);
            this.ControlBox = false;
            this.Controls.Add(this.chkLDAPSSLTLS);
            this.Controls.Add(this.chkLDAPPassAuth);
            this.Controls.Add(this.edLDAPPass);
            this.Controls.Add(this.edLDAPUser);
            this.Controls.Add(this.lblLDAPPass);
            this.Controls.Add(this.lblLDAPUser);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.radioAuth2);
            this.Controls.Add(this.radioAuth1);
            this.Controls.Add(this.edLDAPGroup);
            this.Controls.Add(this.edLDAPServer);
            this.Controls.Add(this.lblLDAPGroup);
            this.Controls.Add(this.lblLDAPServer);
            this.Controls.Add(this.chkLDAP);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.edResult);
            this.MinimumSize = new System.Drawing.Size(400, 315);
            this.Name = "EnterGroup";
            this.ShowInTaskbar = false;
            this.Text = "EnterGroup";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EnterGroup_FormClosed);
            this.Load += new System.EventHandler(this.EnterGroup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.TextBox edResult;
        private System.Windows.Forms.CheckBox chkLDAP;
        private System.Windows.Forms.Label lblLDAPServer;
        private System.Windows.Forms.Label lblLDAPGroup;
        private System.Windows.Forms.TextBox edLDAPServer;
        private System.Windows.Forms.TextBox edLDAPGroup;
        private System.Windows.Forms.RadioButton radioAuth1;
        private System.Windows.Forms.RadioButton radioAuth2;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.TextBox edLDAPPass;
        private System.Windows.Forms.TextBox edLDAPUser;
        private System.Windows.Forms.Label lblLDAPPass;
        private System.Windows.Forms.Label lblLDAPUser;
        private System.Windows.Forms.CheckBox chkLDAPPassAuth;
        private System.Windows.Forms.CheckBox chkLDAPSSLTLS;
    }
}
