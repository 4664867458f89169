namespace DpuRegister
{
    partial class RegisterLicense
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.edHelp = new System.Windows.Forms.TextBox();
            this.grpPro = new System.Windows.Forms.GroupBox();
            this.c_ProdKeyApply = new System.Windows.Forms.Button();
            this.lblPro7 = new System.Windows.Forms.Label();
            this.c_ProdKeyInsertClipboard = new System.Windows.Forms.Button();
            this.lblPro6 = new System.Windows.Forms.Label();
            this.c_ProKey1 = new System.Windows.Forms.TextBox();
            this.lblPro5 = new System.Windows.Forms.Label();
            this.c_ProKey2 = new System.Windows.Forms.TextBox();
            this.lblPro4 = new System.Windows.Forms.Label();
            this.c_ProKey3 = new System.Windows.Forms.TextBox();
            this.lblPro3 = new System.Windows.Forms.Label();
            this.c_ProKey4 = new System.Windows.Forms.TextBox();
            this.lblPro2 = new System.Windows.Forms.Label();
            this.c_ProKey5 = new System.Windows.Forms.TextBox();
            this.c_ProdKeyClear = new System.Windows.Forms.Button();
            this.c_ProKey6 = new System.Windows.Forms.TextBox();
            this.lblPro1 = new System.Windows.Forms.Label();
            this.c_ProKey7 = new System.Windows.Forms.TextBox();
            this.c_ProKey8 = new System.Windows.Forms.TextBox();
            this.grpProfAct = new System.Windows.Forms.GroupBox();
            this.btActGetActivation = new System.Windows.Forms.Button();
            this.grpAct = new System.Windows.Forms.GroupBox();
            this.c_ActKeyApply = new System.Windows.Forms.Button();
            this.c_ActKey5 = new System.Windows.Forms.TextBox();
            this.lblAct7 = new System.Windows.Forms.Label();
            this.c_ActKey8 = new System.Windows.Forms.TextBox();
            this.c_ActKeyInsertClipboard = new System.Windows.Forms.Button();
            this.c_ActKey7 = new System.Windows.Forms.TextBox();
            this.lblAct6 = new System.Windows.Forms.Label();
            this.lblAct1 = new System.Windows.Forms.Label();
            this.c_ActKey1 = new System.Windows.Forms.TextBox();
            this.c_ActKey6 = new System.Windows.Forms.TextBox();
            this.lblAct5 = new System.Windows.Forms.Label();
            this.c_ActKeyClear = new System.Windows.Forms.Button();
            this.c_ActKey2 = new System.Windows.Forms.TextBox();
            this.lblAct2 = new System.Windows.Forms.Label();
            this.lblAct4 = new System.Windows.Forms.Label();
            this.c_ActKey4 = new System.Windows.Forms.TextBox();
            this.c_ActKey3 = new System.Windows.Forms.TextBox();
            this.lblAct3 = new System.Windows.Forms.Label();
            this.btCancel = new System.Windows.Forms.Button();
            this.btHelp = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.grpPro.SuspendLayout();
            this.grpProfAct.SuspendLayout();
            this.grpAct.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.edHelp);
            this.groupBox1.Location = new System.Drawing.Point(17, 16);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Size = new System.Drawing.Size(616, 117);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "TXT_REGISTER_LICENSE_HELP";
            // 
            // edHelp
            // 
            this.edHelp.Location = new System.Drawing.Point(23, 23);
            this.edHelp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.edHelp.Multiline = true;
            this.edHelp.Name = "edHelp";
            this.edHelp.ReadOnly = true;
            this.edHelp.Size = new System.Drawing.Size(571, 80);
            this.edHelp.TabIndex = 0;
            this.edHelp.TabStop = false;
            this.edHelp.Text = "TXT_REGISTER_LICENSE_HELPTEXT";
            // 
            // grpPro
            // 
            this.grpPro.Controls.Add(this.c_ProdKeyApply);
            this.grpPro.Controls.Add(this.lblPro7);
            this.grpPro.Controls.Add(this.c_ProdKeyInsertClipboard);
            this.grpPro.Controls.Add(this.lblPro6);
            this.grpPro.Controls.Add(this.c_ProKey1);
            this.grpPro.Controls.Add(this.lblPro5);
            this.grpPro.Controls.Add(this.c_ProKey2);
            this.grpPro.Controls.Add(this.lblPro4);
            this.grpPro.Controls.Add(this.c_ProKey3);
            this.grpPro.Controls.Add(this.lblPro3);
            this.grpPro.Controls.Add(this.c_ProKey4);
            this.grpPro.Controls.Add(this.lblPro2);
            this.grpPro.Controls.Add(this.c_ProKey5);
            this.grpPro.Controls.Add(this.c_ProdKeyClear);
            this.grpPro.Controls.Add(this.c_ProKey6);
            this.grpPro.Controls.Add(this.lblPro1);
            this.grpPro.Controls.Add(this.c_ProKey7);
            this.grpPro.Controls.Add(this.c_ProKey8);
            this.grpPro.Location = new System.Drawing.Point(17, 150);
            this.grpPro.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpPro.Name = "grpPro";
            this.grpPro.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpPro.Size = new System.Drawing.Size(616, 114);
            this.grpPro.TabIndex = 1;
            this.grpPro.TabStop = false;
            this.grpPro.Text = "TXT_REGISTER_LICENSE_PRODUCTKEY";
            // 
            // c_ProdKeyApply
            // 
            this.c_ProdKeyApply.Location = new System.Drawing.Point(395, 68);
            this.c_ProdKeyApply.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProdKeyApply.Name = "c_ProdKeyApply";
            this.c_ProdKeyApply.Size = new System.Drawing.Size(200, 28);
            this.c_ProdKeyApply.TabIndex = 43;
            this.c_ProdKeyApply.Text = "TXT_REGISTER_LICENSE_APPLY";
            this.c_ProdKeyApply.UseVisualStyleBackColor = true;
            this.c_ProdKeyApply.Click += new System.EventHandler(this.c_ProdKeyApply_Click);
            // 
            // lblPro7
            // 
            this.lblPro7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPro7.Location = new System.Drawing.Point(521, 25);
            this.lblPro7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPro7.Name = "lblPro7";
            this.lblPro7.Size = new System.Drawing.Size(13, 25);
            this.lblPro7.TabIndex = 42;
            this.lblPro7.Text = "-";
            this.lblPro7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ProdKeyInsertClipboard
            // 
            this.c_ProdKeyInsertClipboard.Location = new System.Drawing.Point(23, 68);
            this.c_ProdKeyInsertClipboard.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProdKeyInsertClipboard.Name = "c_ProdKeyInsertClipboard";
            this.c_ProdKeyInsertClipboard.Size = new System.Drawing.Size(235, 28);
            this.c_ProdKeyInsertClipboard.TabIndex = 35;
            this.c_ProdKeyInsertClipboard.Text = "TXT_INSERT_FROM_CLIPBOARD";
            this.c_ProdKeyInsertClipboard.UseVisualStyleBackColor = true;
            this.c_ProdKeyInsertClipboard.Click += new System.EventHandler(this.Clipboard_Click);
            // 
            // lblPro6
            // 
            this.lblPro6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPro6.Location = new System.Drawing.Point(448, 25);
            this.lblPro6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPro6.Name = "lblPro6";
            this.lblPro6.Size = new System.Drawing.Size(13, 25);
            this.lblPro6.TabIndex = 41;
            this.lblPro6.Text = "-";
            this.lblPro6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ProKey1
            // 
            this.c_ProKey1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ProKey1.Location = new System.Drawing.Point(21, 25);
            this.c_ProKey1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProKey1.MaxLength = 40;
            this.c_ProKey1.Name = "c_ProKey1";
            this.c_ProKey1.Size = new System.Drawing.Size(59, 22);
            this.c_ProKey1.TabIndex = 26;
            this.c_ProKey1.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // lblPro5
            // 
            this.lblPro5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPro5.Location = new System.Drawing.Point(375, 25);
            this.lblPro5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPro5.Name = "lblPro5";
            this.lblPro5.Size = new System.Drawing.Size(13, 25);
            this.lblPro5.TabIndex = 40;
            this.lblPro5.Text = "-";
            this.lblPro5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ProKey2
            // 
            this.c_ProKey2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ProKey2.Location = new System.Drawing.Point(95, 25);
            this.c_ProKey2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProKey2.MaxLength = 40;
            this.c_ProKey2.Name = "c_ProKey2";
            this.c_ProKey2.Size = new System.Drawing.Size(59, 22);
            this.c_ProKey2.TabIndex = 28;
            this.c_ProKey2.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // lblPro4
            // 
            this.lblPro4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPro4.Location = new System.Drawing.Point(301, 25);
            this.lblPro4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPro4.Name = "lblPro4";
            this.lblPro4.Size = new System.Drawing.Size(13, 25);
            this.lblPro4.TabIndex = 39;
            this.lblPro4.Text = "-";
            this.lblPro4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ProKey3
            // 
            this.c_ProKey3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ProKey3.Location = new System.Drawing.Point(168, 25);
            this.c_ProKey3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProKey3.MaxLength = 40;
            this.c_ProKey3.Name = "c_ProKey3";
            this.c_ProKey3.Size = new System.Drawing.Size(59, 22);
            this.c_ProKey3.TabIndex = 29;
            this.c_ProKey3.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // lblPro3
            // 
            this.lblPro3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPro3.Location = new System.Drawing.Point(228, 25);
            this.lblPro3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPro3.Name = "lblPro3";
            this.lblPro3.Size = new System.Drawing.Size(13, 25);
            this.lblPro3.TabIndex = 38;
            this.lblPro3.Text = "-";
            this.lblPro3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ProKey4
            // 
            this.c_ProKey4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ProKey4.Location = new System.Drawing.Point(241, 25);
            this.c_ProKey4.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProKey4.MaxLength = 40;
            this.c_ProKey4.Name = "c_ProKey4";
            this.c_ProKey4.Size = new System.Drawing.Size(59, 22);
            this.c_ProKey4.TabIndex = 30;
            this.c_ProKey4.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // lblPro2
            // 
            this.lblPro2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPro2.Location = new System.Drawing.Point(155, 25);
            this.lblPro2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPro2.Name = "lblPro2";
            this.lblPro2.Size = new System.Drawing.Size(13, 25);
            this.lblPro2.TabIndex = 37;
            this.lblPro2.Text = "-";
            this.lblPro2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ProKey5
            // 
            this.c_ProKey5.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ProKey5.Location = new System.Drawing.Point(315, 25);
            this.c_ProKey5.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProKey5.MaxLength = 40;
            this.c_ProKey5.Name = "c_ProKey5";
            this.c_ProKey5.Size = new System.Drawing.Size(59, 22);
            this.c_ProKey5.TabIndex = 31;
            this.c_ProKey5.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // c_ProdKeyClear
            // 
            this.c_ProdKeyClear.Location = new System.Drawing.Point(265, 68);
            this.c_ProdKeyClear.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProdKeyClear.Name = "c_ProdKeyClear";
            this.c_ProdKeyClear.Size = new System.Drawing.Size(121, 28);
            this.c_ProdKeyClear.TabIndex = 36;
            this.c_ProdKeyClear.Text = "TXT_CLEAR";
            this.c_ProdKeyClear.UseVisualStyleBackColor = true;
            this.c_ProdKeyClear.Click += new System.EventHandler(this.Clear_Click);
            // 
            // c_ProKey6
            // 
            this.c_ProKey6.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ProKey6.Location = new System.Drawing.Point(388, 25);
            this.c_ProKey6.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProKey6.MaxLength = 40;
            this.c_ProKey6.Name = "c_ProKey6";
            this.c_ProKey6.Size = new System.Drawing.Size(59, 22);
            this.c_ProKey6.TabIndex = 32;
            this.c_ProKey6.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // lblPro1
            // 
            this.lblPro1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPro1.Location = new System.Drawing.Point(81, 25);
            this.lblPro1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPro1.Name = "lblPro1";
            this.lblPro1.Size = new System.Drawing.Size(13, 25);
            this.lblPro1.TabIndex = 27;
            this.lblPro1.Text = "-";
            this.lblPro1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ProKey7
            // 
            this.c_ProKey7.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ProKey7.Location = new System.Drawing.Point(461, 25);
            this.c_ProKey7.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProKey7.MaxLength = 40;
            this.c_ProKey7.Name = "c_ProKey7";
            this.c_ProKey7.Size = new System.Drawing.Size(59, 22);
            this.c_ProKey7.TabIndex = 33;
            this.c_ProKey7.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // c_ProKey8
            // 
            this.c_ProKey8.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ProKey8.Location = new System.Drawing.Point(535, 25);
            this.c_ProKey8.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ProKey8.MaxLength = 40;
            this.c_ProKey8.Name = "c_ProKey8";
            this.c_ProKey8.Size = new System.Drawing.Size(59, 22);
            this.c_ProKey8.TabIndex = 34;
            this.c_ProKey8.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // grpProfAct
            // 
            this.grpProfAct.Controls.Add(this.btActGetActivation);
            this.grpProfAct.Location = new System.Drawing.Point(16, 272);
            this.grpProfAct.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpProfAct.Name = "grpProfAct";
            this.grpProfAct.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpProfAct.Size = new System.Drawing.Size(617, 75);
            this.grpProfAct.TabIndex = 2;
            this.grpProfAct.TabStop = false;
            this.grpProfAct.Text = "TXT_REGISTER_LICENSE_GET_ACTIVATION_HEADER";
            // 
            // btActGetActivation
            // 
            this.btActGetActivation.Location = new System.Drawing.Point(23, 31);
            this.btActGetActivation.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btActGetActivation.Name = "btActGetActivation";
            this.btActGetActivation.Size = new System.Drawing.Size(572, 28);
            this.btActGetActivation.TabIndex = 0;
            this.btActGetActivation.Text = "TXT_REGISTER_LICENSE_GET_ACTIVATION";
            this.btActGetActivation.UseVisualStyleBackColor = true;
            this.btActGetActivation.Click += new System.EventHandler(this.btActGetActivation_Click);
            // 
            // grpAct
            // 
            this.grpAct.Controls.Add(this.c_ActKeyApply);
            this.grpAct.Controls.Add(this.c_ActKey5);
            this.grpAct.Controls.Add(this.lblAct7);
            this.grpAct.Controls.Add(this.c_ActKey8);
            this.grpAct.Controls.Add(this.c_ActKeyInsertClipboard);
            this.grpAct.Controls.Add(this.c_ActKey7);
            this.grpAct.Controls.Add(this.lblAct6);
            this.grpAct.Controls.Add(this.lblAct1);
            this.grpAct.Controls.Add(this.c_ActKey1);
            this.grpAct.Controls.Add(this.c_ActKey6);
            this.grpAct.Controls.Add(this.lblAct5);
            this.grpAct.Controls.Add(this.c_ActKeyClear);
            this.grpAct.Controls.Add(this.c_ActKey2);
            this.grpAct.Controls.Add(this.lblAct2);
            this.grpAct.Controls.Add(this.lblAct4);
            this.grpAct.Controls.Add(this.c_ActKey4);
            this.grpAct.Controls.Add(this.c_ActKey3);
            this.grpAct.Controls.Add(this.lblAct3);
            this.grpAct.Location = new System.Drawing.Point(16, 367);
            this.grpAct.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpAct.Name = "grpAct";
            this.grpAct.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpAct.Size = new System.Drawing.Size(617, 114);
            this.grpAct.TabIndex = 3;
            this.grpAct.TabStop = false;
            this.grpAct.Text = "TXT_REGISTER_LICENSE_ACTIVATION";
            // 
            // c_ActKeyApply
            // 
            this.c_ActKeyApply.Location = new System.Drawing.Point(396, 66);
            this.c_ActKeyApply.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKeyApply.Name = "c_ActKeyApply";
            this.c_ActKeyApply.Size = new System.Drawing.Size(200, 28);
            this.c_ActKeyApply.TabIndex = 61;
            this.c_ActKeyApply.Text = "TXT_REGISTER_LICENSE_APPLY";
            this.c_ActKeyApply.UseVisualStyleBackColor = true;
            this.c_ActKeyApply.Click += new System.EventHandler(this.c_ActKeyApply_Click);
            // 
            // c_ActKey5
            // 
            this.c_ActKey5.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ActKey5.Location = new System.Drawing.Point(316, 23);
            this.c_ActKey5.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKey5.MaxLength = 40;
            this.c_ActKey5.Name = "c_ActKey5";
            this.c_ActKey5.Size = new System.Drawing.Size(59, 22);
            this.c_ActKey5.TabIndex = 49;
            this.c_ActKey5.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // lblAct7
            // 
            this.lblAct7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAct7.Location = new System.Drawing.Point(523, 23);
            this.lblAct7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAct7.Name = "lblAct7";
            this.lblAct7.Size = new System.Drawing.Size(13, 25);
            this.lblAct7.TabIndex = 60;
            this.lblAct7.Text = "-";
            this.lblAct7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ActKey8
            // 
            this.c_ActKey8.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ActKey8.Location = new System.Drawing.Point(536, 23);
            this.c_ActKey8.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKey8.MaxLength = 40;
            this.c_ActKey8.Name = "c_ActKey8";
            this.c_ActKey8.Size = new System.Drawing.Size(59, 22);
            this.c_ActKey8.TabIndex = 52;
            this.c_ActKey8.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // c_ActKeyInsertClipboard
            // 
            this.c_ActKeyInsertClipboard.Location = new System.Drawing.Point(24, 66);
            this.c_ActKeyInsertClipboard.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKeyInsertClipboard.Name = "c_ActKeyInsertClipboard";
            this.c_ActKeyInsertClipboard.Size = new System.Drawing.Size(235, 28);
            this.c_ActKeyInsertClipboard.TabIndex = 53;
            this.c_ActKeyInsertClipboard.Text = "TXT_INSERT_FROM_CLIPBOARD";
            this.c_ActKeyInsertClipboard.UseVisualStyleBackColor = true;
            this.c_ActKeyInsertClipboard.Click += new System.EventHandler(this.Clipboard_Click);
            // 
            // c_ActKey7
            // 
            this.c_ActKey7.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ActKey7.Location = new System.Drawing.Point(463, 23);
            this.c_ActKey7.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKey7.MaxLength = 40;
            this.c_ActKey7.Name = "c_ActKey7";
            this.c_ActKey7.Size = new System.Drawing.Size(59, 22);
            this.c_ActKey7.TabIndex = 51;
            this.c_ActKey7.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // lblAct6
            // 
            this.lblAct6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAct6.Location = new System.Drawing.Point(449, 23);
            this.lblAct6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAct6.Name = "lblAct6";
            this.lblAct6.Size = new System.Drawing.Size(13, 25);
            this.lblAct6.TabIndex = 59;
            this.lblAct6.Text = "-";
            this.lblAct6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAct1
            // 
            this.lblAct1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAct1.Location = new System.Drawing.Point(83, 23);
            this.lblAct1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAct1.Name = "lblAct1";
            this.lblAct1.Size = new System.Drawing.Size(13, 25);
            this.lblAct1.TabIndex = 45;
            this.lblAct1.Text = "-";
            this.lblAct1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ActKey1
            // 
            this.c_ActKey1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ActKey1.Location = new System.Drawing.Point(23, 23);
            this.c_ActKey1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKey1.MaxLength = 40;
            this.c_ActKey1.Name = "c_ActKey1";
            this.c_ActKey1.Size = new System.Drawing.Size(59, 22);
            this.c_ActKey1.TabIndex = 44;
            this.c_ActKey1.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // c_ActKey6
            // 
            this.c_ActKey6.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ActKey6.Location = new System.Drawing.Point(389, 23);
            this.c_ActKey6.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKey6.MaxLength = 40;
            this.c_ActKey6.Name = "c_ActKey6";
            this.c_ActKey6.Size = new System.Drawing.Size(59, 22);
            this.c_ActKey6.TabIndex = 50;
            this.c_ActKey6.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // lblAct5
            // 
            this.lblAct5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAct5.Location = new System.Drawing.Point(376, 23);
            this.lblAct5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAct5.Name = "lblAct5";
            this.lblAct5.Size = new System.Drawing.Size(13, 25);
            this.lblAct5.TabIndex = 58;
            this.lblAct5.Text = "-";
            this.lblAct5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ActKeyClear
            // 
            this.c_ActKeyClear.Location = new System.Drawing.Point(267, 66);
            this.c_ActKeyClear.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKeyClear.Name = "c_ActKeyClear";
            this.c_ActKeyClear.Size = new System.Drawing.Size(121, 28);
            this.c_ActKeyClear.TabIndex = 54;
            this.c_ActKeyClear.Text = "TXT_CLEAR";
            this.c_ActKeyClear.UseVisualStyleBackColor = true;
            this.c_ActKeyClear.Click += new System.EventHandler(this.Clear_Click);
            // 
            // c_ActKey2
            // 
            this.c_ActKey2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ActKey2.Location = new System.Drawing.Point(96, 23);
            this.c_ActKey2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKey2.MaxLength = 40;
            this.c_ActKey2.Name = "c_ActKey2";
            this.c_ActKey2.Size = new System.Drawing.Size(59, 22);
            this.c_ActKey2.TabIndex = 46;
            this.c_ActKey2.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // lblAct2
            // 
            this.lblAct2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAct2.Location = new System.Drawing.Point(156, 23);
            this.lblAct2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAct2.Name = "lblAct2";
            this.lblAct2.Size = new System.Drawing.Size(13, 25);
            this.lblAct2.TabIndex = 55;
            this.lblAct2.Text = "-";
            this.lblAct2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAct4
            // 
            this.lblAct4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAct4.Location = new System.Drawing.Point(303, 23);
            this.lblAct4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAct4.Name = "lblAct4";
            this.lblAct4.Size = new System.Drawing.Size(13, 25);
            this.lblAct4.TabIndex = 57;
            this.lblAct4.Text = "-";
            this.lblAct4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_ActKey4
            // 
            this.c_ActKey4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ActKey4.Location = new System.Drawing.Point(243, 23);
            this.c_ActKey4.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKey4.MaxLength = 40;
            this.c_ActKey4.Name = "c_ActKey4";
            this.c_ActKey4.Size = new System.Drawing.Size(59, 22);
            this.c_ActKey4.TabIndex = 48;
            this.c_ActKey4.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // c_ActKey3
            // 
            this.c_ActKey3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_ActKey3.Location = new System.Drawing.Point(169, 23);
            this.c_ActKey3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.c_ActKey3.MaxLength = 40;
            this.c_ActKey3.Name = "c_ActKey3";
            this.c_ActKey3.Size = new System.Drawing.Size(59, 22);
            this.c_ActKey3.TabIndex = 47;
            this.c_ActKey3.TextChanged += new System.EventHandler(this.KeySegmentTextChanged);
            // 
            // lblAct3
            // 
            this.lblAct3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAct3.Location = new System.Drawing.Point(229, 23);
            this.lblAct3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAct3.Name = "lblAct3";
            this.lblAct3.Size = new System.Drawing.Size(13, 25);
            this.lblAct3.TabIndex = 56;
            this.lblAct3.Text = "-";
            this.lblAct3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(416, 489);
            this.btCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(217, 28);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "TXT_REGISTER_LICENSE_CANCEL";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btHelp
            // 
            this.btHelp.Enabled = false;
            this.btHelp.Location = new System.Drawing.Point(187, 489);
            this.btHelp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btHelp.Name = "btHelp";
            this.btHelp.Size = new System.Drawing.Size(217, 28);
            this.btHelp.TabIndex = 5;
            this.btHelp.Text = "TXT_HELP";
            this.btHelp.UseVisualStyleBackColor = true;
            // 
            // RegisterLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(653, 535);
            this.Controls.Add(this.btHelp);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.grpAct);
            this.Controls.Add(this.grpProfAct);
            this.Controls.Add(this.grpPro);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterLicense";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TXT_LICENSE";
            this.Load += new System.EventHandler(this.RegisterLicense_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpPro.ResumeLayout(false);
            this.grpPro.PerformLayout();
            this.grpProfAct.ResumeLayout(false);
            this.grpAct.ResumeLayout(false);
            this.grpAct.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox edHelp;
        private System.Windows.Forms.GroupBox grpPro;
        private System.Windows.Forms.GroupBox grpProfAct;
        private System.Windows.Forms.GroupBox grpAct;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btHelp;
        private System.Windows.Forms.Button c_ProdKeyApply;
        private System.Windows.Forms.Label lblPro7;
        private System.Windows.Forms.Button c_ProdKeyInsertClipboard;
        private System.Windows.Forms.Label lblPro6;
        private System.Windows.Forms.TextBox c_ProKey1;
        private System.Windows.Forms.Label lblPro5;
        private System.Windows.Forms.TextBox c_ProKey2;
        private System.Windows.Forms.Label lblPro4;
        private System.Windows.Forms.TextBox c_ProKey3;
        private System.Windows.Forms.Label lblPro3;
        private System.Windows.Forms.TextBox c_ProKey4;
        private System.Windows.Forms.Label lblPro2;
        private System.Windows.Forms.TextBox c_ProKey5;
        private System.Windows.Forms.Button c_ProdKeyClear;
        private System.Windows.Forms.TextBox c_ProKey6;
        private System.Windows.Forms.Label lblPro1;
        private System.Windows.Forms.TextBox c_ProKey7;
        private System.Windows.Forms.TextBox c_ProKey8;
        private System.Windows.Forms.Button c_ActKeyApply;
        private System.Windows.Forms.TextBox c_ActKey5;
        private System.Windows.Forms.Label lblAct7;
        private System.Windows.Forms.TextBox c_ActKey8;
        private System.Windows.Forms.Button c_ActKeyInsertClipboard;
        private System.Windows.Forms.TextBox c_ActKey7;
        private System.Windows.Forms.Label lblAct6;
        private System.Windows.Forms.Label lblAct1;
        private System.Windows.Forms.TextBox c_ActKey1;
        private System.Windows.Forms.TextBox c_ActKey6;
        private System.Windows.Forms.Label lblAct5;
        private System.Windows.Forms.Button c_ActKeyClear;
        private System.Windows.Forms.TextBox c_ActKey2;
        private System.Windows.Forms.Label lblAct2;
        private System.Windows.Forms.Label lblAct4;
        private System.Windows.Forms.TextBox c_ActKey4;
        private System.Windows.Forms.TextBox c_ActKey3;
        private System.Windows.Forms.Label lblAct3;
        private System.Windows.Forms.Button btActGetActivation;
    }
}
