namespace ZENRALIX
{
    partial class Form7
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form7));
            this.panel1 = new System.Windows.Forms.Panel();
            this.l_rmd = new System.Windows.Forms.Label();
            this.ll_rmd = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.cmbSTAM = new System.Windows.Forms.ComboBox();
            this.cmbMSY = new System.Windows.Forms.ComboBox();
            this.cmbMETM = new System.Windows.Forms.ComboBox();
            this.cmbCUNH = new System.Windows.Forms.ComboBox();
            this.cmbMORD = new System.Windows.Forms.ComboBox();
            this.cmbLORD = new System.Windows.Forms.ComboBox();
            this.cmbSORD = new System.Windows.Forms.ComboBox();
            this.cmbEORD = new System.Windows.Forms.ComboBox();
            this.cmbLPTP = new System.Windows.Forms.ComboBox();
            this.cmbSPTP = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cmbMOD = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.l_rmd);
            this.panel1.Controls.Add(this.ll_rmd);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(501, 369);
            this.panel1.TabIndex = 0;
            // 
            // l_rmd
            // 
            this.l_rmd.Location = new System.Drawing.Point(62, 9);
            this.l_rmd.Name = "l_rmd";
            this.l_rmd.Size = new System.Drawing.Size(86, 17);
            this.l_rmd.TabIndex = 10;
            this.l_rmd.Text = "FFFF h";
            this.l_rmd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ll_rmd
            // 
            this.ll_rmd.Location = new System.Drawing.Point(3, 9);
            this.ll_rmd.Name = "ll_rmd";
            this.ll_rmd.Size = new System.Drawing.Size(58, 17);
            this.ll_rmd.TabIndex = 9;
            this.ll_rmd.Text = "RMD =";
            this.ll_rmd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(319, 384);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(175, 20);
            this.button1.TabIndex = 5;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.label23);
            this.groupBox3.Controls.Add(this.cmbSTAM);
            this.groupBox3.Controls.Add(this.cmbMSY);
            this.groupBox3.Controls.Add(this.cmbMETM);
            this.groupBox3.Controls.Add(this.cmbCUNH);
            this.groupBox3.Controls.Add(this.cmbMORD);
            this.groupBox3.Controls.Add(this.cmbLORD);
            this.groupBox3.Controls.Add(this.cmbSORD);
            this.groupBox3.Controls.Add(this.cmbEORD);
            this.groupBox3.Controls.Add(this.cmbLPTP);
            this.groupBox3.Controls.Add(this.cmbSPTP);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Location = new System.Drawing.Point(1, 79);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(492, 284);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "オプション設定";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 255);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 12);
            this.label12.TabIndex = 23;
            this.label12.Text = "STAM：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 229);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 12);
            this.label4.TabIndex = 16;
            this.label4.Text = "MSY：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 203);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 12);
            this.label9.TabIndex = 14;
            this.label9.Text = "METM：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 177);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 12);
            this.label6.TabIndex = 12;
            this.label6.Text = "CUNH：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 151);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(44, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "MORD：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 125);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 12);
            this.label14.TabIndex = 8;
            this.label14.Text = "LORD：";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 99);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(42, 12);
            this.label15.TabIndex = 6;
            this.label15.Text = "SORD：";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 73);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(42, 12);
            this.label21.TabIndex = 4;
            this.label21.Text = "EORD：";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 46);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(38, 12);
            this.label23.TabIndex = 2;
            this.label23.Text = "LPTP：";
            // 
            // cmbSTAM
            // 
            this.cmbSTAM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSTAM.FormattingEnabled = true;
            this.cmbSTAM.Location = new System.Drawing.Point(56, 252);
            this.cmbSTAM.Name = "cmbSTAM";
            this.cmbSTAM.Size = new System.Drawing.Size(430, 20);
            this.cmbSTAM.TabIndex = 24;
            this.cmbSTAM.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // cmbMSY
            // 
            this.cmbMSY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMSY.FormattingEnabled = true;
            this.cmbMSY.Location = new System.Drawing.Point(56, 226);
            this.cmbMSY.Name = "cmbMSY";
            this.cmbMSY.Size = new System.Drawing.Size(430, 20);
            this.cmbMSY.TabIndex = 17;
            this.cmbMSY.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // cmbMETM
            // 
            this.cmbMETM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMETM.FormattingEnabled = true;
            this.cmbMETM.Location = new System.Drawing.Point(56, 200);
            this.cmbMETM.Name = "cmbMETM";
            this.cmbMETM.Size = new System.Drawing.Size(430, 20);
            this.cmbMETM.TabIndex = 15;
            this.cmbMETM.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // cmbCUNH
            // 
            this.cmbCUNH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCUNH.FormattingEnabled = true;
            this.cmbCUNH.Location = new System.Drawing.Point(56, 174);
            this.cmbCUNH.Name = "cmbCUNH";
            this.cmbCUNH.Size = new System.Drawing.Size(430, 20);
            this.cmbCUNH.TabIndex = 13;
            this.cmbCUNH.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // cmbMORD
            // 
            this.cmbMORD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMORD.FormattingEnabled = true;
            this.cmbMORD.Location = new System.Drawing.Point(56, 148);
            this.cmbMORD.Name = "cmbMORD";
            this.cmbMORD.Size = new System.Drawing.Size(430, 20);
            this.cmbMORD.TabIndex = 11;
            this.cmbMORD.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // cmbLORD
            // 
            this.cmbLORD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLORD.FormattingEnabled = true;
            this.cmbLORD.Location = new System.Drawing.Point(56, 122);
            this.cmbLORD.Name = "cmbLORD";
            this.cmbLORD.Size = new System.Drawing.Size(430, 20);
            this.cmbLORD.TabIndex = 9;
            this.cmbLORD.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // cmbSORD
            // 
            this.cmbSORD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSORD.FormattingEnabled = true;
            this.cmbSORD.Location = new System.Drawing.Point(56, 96);
            this.cmbSORD.Name = "cmbSORD";
            this.cmbSORD.Size = new System.Drawing.Size(430, 20);
            this.cmbSORD.TabIndex = 7;
            this.cmbSORD.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // cmbEORD
            // 
            this.cmbEORD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEORD.FormattingEnabled = true;
            this.cmbEORD.Location = new System.Drawing.Point(56, 70);
            this.cmbEORD.Name = "cmbEORD";
            this.cmbEORD.Size = new System.Drawing.Size(430, 20);
            this.cmbEORD.TabIndex = 5;
            this.cmbEORD.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // cmbLPTP
            // 
            this.cmbLPTP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLPTP.FormattingEnabled = true;
            this.cmbLPTP.Location = new System.Drawing.Point(56, 44);
            this.cmbLPTP.Name = "cmbLPTP";
            this.cmbLPTP.Size = new System.Drawing.Size(430, 20);
            this.cmbLPTP.TabIndex = 3;
            this.cmbLPTP.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // cmbSPTP
            // 
            this.cmbSPTP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSPTP.FormattingEnabled = true;
            this.cmbSPTP.Location = new System.Drawing.Point(56, 18);
            this.cmbSPTP.Name = "cmbSPTP";
            this.cmbSPTP.Size = new System.Drawing.Size(430, 20);
            this.cmbSPTP.TabIndex = 1;
            this.cmbSPTP.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(6, 21);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(39, 12);
            this.label24.TabIndex = 0;
            this.label24.Text = "SPST：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.cmbMOD);
            this.groupBox1.Location = new System.Drawing.Point(1, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(492, 44);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "基本動作モードの設定";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 21);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(36, 12);
            this.label25.TabIndex = 0;
            this.label25.Text = "MOD：";
            // 
            // cmbMOD
            // 
            this.cmbMOD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMOD.FormattingEnabled = true;
            this.cmbMOD.Location = new System.Drawing.Point(56, 18);
            this.cmbMOD.Name = "cmbMOD";
            this.cmbMOD.Size = new System.Drawing.Size(430, 20);
            this.cmbMOD.TabIndex = 1;
            this.cmbMOD.SelectedIndexChanged += new System.EventHandler(this.CmbSTAM_SelectedIndexChanged);
            // 
            // Form7
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(506, 411);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form7";
            this.Text = "PRMD";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form7_FormClosed);
            this.Load += new System.EventHandler(this.Form7_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        public System.Windows.Forms.Label l_rmd;
        public System.Windows.Forms.Label ll_rmd;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cmbSTAM;
        private System.Windows.Forms.ComboBox cmbMSY;
        private System.Windows.Forms.ComboBox cmbMETM;
        private System.Windows.Forms.ComboBox cmbCUNH;
        private System.Windows.Forms.ComboBox cmbMORD;
        private System.Windows.Forms.ComboBox cmbLORD;
        private System.Windows.Forms.ComboBox cmbSORD;
        private System.Windows.Forms.ComboBox cmbEORD;
        private System.Windows.Forms.ComboBox cmbLPTP;
        private System.Windows.Forms.ComboBox cmbSPTP;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cmbMOD;
    }
}
