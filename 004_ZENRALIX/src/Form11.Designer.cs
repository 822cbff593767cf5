namespace ZENRALIX
{
    partial class Form11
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form11));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbIRPR = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbIRPC = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cmbIRWD = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbIRP3 = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cmbIRP2 = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbIRP1 = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cmbIRP0 = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cmbIRDE = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cmbIRDS = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cmbIRUE = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cmbIRUS = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cmbIRCS = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cmbIRSE = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cmbIRPE = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.cmbIRME = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.txtSetValue = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.btnSET = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbIRPR);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.cmbIRPC);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.cmbIRWD);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.cmbIRP3);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.cmbIRP2);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.cmbIRP1);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.cmbIRP0);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.cmbIRDE);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.cmbIRDS);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.cmbIRUE);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.cmbIRUS);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.cmbIRCS);
            this.groupBox1.Controls.Add(this.label24);
            this.groupBox1.Controls.Add(this.cmbIRSE);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.cmbIRPE);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.cmbIRME);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Location = new System.Drawing.Point(7, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(737, 234);
            this.groupBox1.TabIndex = 63;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "イベント割込み要因設定";
            // 
            // cmbIRPR
            // 
            this.cmbIRPR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRPR.FormattingEnabled = true;
            this.cmbIRPR.Location = new System.Drawing.Point(420, 172);
            this.cmbIRPR.Name = "cmbIRPR";
            this.cmbIRPR.Size = new System.Drawing.Size(307, 20);
            this.cmbIRPR.TabIndex = 29;
            this.cmbIRPR.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(376, 175);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(37, 12);
            this.label14.TabIndex = 28;
            this.label14.Text = "IRPR：";
            // 
            // cmbIRPC
            // 
            this.cmbIRPC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRPC.FormattingEnabled = true;
            this.cmbIRPC.Location = new System.Drawing.Point(420, 146);
            this.cmbIRPC.Name = "cmbIRPC";
            this.cmbIRPC.Size = new System.Drawing.Size(307, 20);
            this.cmbIRPC.TabIndex = 27;
            this.cmbIRPC.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(376, 149);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(37, 12);
            this.label15.TabIndex = 26;
            this.label15.Text = "IRPC：";
            // 
            // cmbIRWD
            // 
            this.cmbIRWD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRWD.FormattingEnabled = true;
            this.cmbIRWD.Location = new System.Drawing.Point(420, 120);
            this.cmbIRWD.Name = "cmbIRWD";
            this.cmbIRWD.Size = new System.Drawing.Size(307, 20);
            this.cmbIRWD.TabIndex = 25;
            this.cmbIRWD.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(376, 123);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(39, 12);
            this.label13.TabIndex = 24;
            this.label13.Text = "IRWD：";
            // 
            // cmbIRP3
            // 
            this.cmbIRP3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRP3.FormattingEnabled = true;
            this.cmbIRP3.Location = new System.Drawing.Point(420, 94);
            this.cmbIRP3.Name = "cmbIRP3";
            this.cmbIRP3.Size = new System.Drawing.Size(307, 20);
            this.cmbIRP3.TabIndex = 23;
            this.cmbIRP3.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(376, 97);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(35, 12);
            this.label16.TabIndex = 22;
            this.label16.Text = "IRP3：";
            // 
            // cmbIRP2
            // 
            this.cmbIRP2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRP2.FormattingEnabled = true;
            this.cmbIRP2.Location = new System.Drawing.Point(420, 68);
            this.cmbIRP2.Name = "cmbIRP2";
            this.cmbIRP2.Size = new System.Drawing.Size(307, 20);
            this.cmbIRP2.TabIndex = 21;
            this.cmbIRP2.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(376, 71);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(35, 12);
            this.label17.TabIndex = 20;
            this.label17.Text = "IRP2：";
            // 
            // cmbIRP1
            // 
            this.cmbIRP1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRP1.FormattingEnabled = true;
            this.cmbIRP1.Location = new System.Drawing.Point(420, 42);
            this.cmbIRP1.Name = "cmbIRP1";
            this.cmbIRP1.Size = new System.Drawing.Size(307, 20);
            this.cmbIRP1.TabIndex = 19;
            this.cmbIRP1.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(376, 45);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(35, 12);
            this.label18.TabIndex = 18;
            this.label18.Text = "IRP1：";
            // 
            // cmbIRP0
            // 
            this.cmbIRP0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRP0.FormattingEnabled = true;
            this.cmbIRP0.Location = new System.Drawing.Point(420, 16);
            this.cmbIRP0.Name = "cmbIRP0";
            this.cmbIRP0.Size = new System.Drawing.Size(307, 20);
            this.cmbIRP0.TabIndex = 17;
            this.cmbIRP0.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(376, 19);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(35, 12);
            this.label19.TabIndex = 16;
            this.label19.Text = "IRP0：";
            // 
            // cmbIRDE
            // 
            this.cmbIRDE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRDE.FormattingEnabled = true;
            this.cmbIRDE.Location = new System.Drawing.Point(51, 203);
            this.cmbIRDE.Name = "cmbIRDE";
            this.cmbIRDE.Size = new System.Drawing.Size(307, 20);
            this.cmbIRDE.TabIndex = 15;
            this.cmbIRDE.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(7, 206);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(37, 12);
            this.label20.TabIndex = 14;
            this.label20.Text = "IRDE：";
            // 
            // cmbIRDS
            // 
            this.cmbIRDS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRDS.FormattingEnabled = true;
            this.cmbIRDS.Location = new System.Drawing.Point(51, 177);
            this.cmbIRDS.Name = "cmbIRDS";
            this.cmbIRDS.Size = new System.Drawing.Size(307, 20);
            this.cmbIRDS.TabIndex = 13;
            this.cmbIRDS.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(7, 180);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(37, 12);
            this.label21.TabIndex = 12;
            this.label21.Text = "IRDS：";
            // 
            // cmbIRUE
            // 
            this.cmbIRUE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRUE.FormattingEnabled = true;
            this.cmbIRUE.Location = new System.Drawing.Point(51, 148);
            this.cmbIRUE.Name = "cmbIRUE";
            this.cmbIRUE.Size = new System.Drawing.Size(307, 20);
            this.cmbIRUE.TabIndex = 11;
            this.cmbIRUE.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 151);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(37, 12);
            this.label22.TabIndex = 10;
            this.label22.Text = "IRUE：";
            // 
            // cmbIRUS
            // 
            this.cmbIRUS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRUS.FormattingEnabled = true;
            this.cmbIRUS.Location = new System.Drawing.Point(51, 122);
            this.cmbIRUS.Name = "cmbIRUS";
            this.cmbIRUS.Size = new System.Drawing.Size(307, 20);
            this.cmbIRUS.TabIndex = 9;
            this.cmbIRUS.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 125);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(37, 12);
            this.label23.TabIndex = 8;
            this.label23.Text = "IRUS：";
            // 
            // cmbIRCS
            // 
            this.cmbIRCS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRCS.FormattingEnabled = true;
            this.cmbIRCS.Location = new System.Drawing.Point(51, 96);
            this.cmbIRCS.Name = "cmbIRCS";
            this.cmbIRCS.Size = new System.Drawing.Size(307, 20);
            this.cmbIRCS.TabIndex = 7;
            this.cmbIRCS.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(6, 99);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(37, 12);
            this.label24.TabIndex = 6;
            this.label24.Text = "IRCS：";
            // 
            // cmbIRSE
            // 
            this.cmbIRSE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRSE.FormattingEnabled = true;
            this.cmbIRSE.Location = new System.Drawing.Point(51, 70);
            this.cmbIRSE.Name = "cmbIRSE";
            this.cmbIRSE.Size = new System.Drawing.Size(307, 20);
            this.cmbIRSE.TabIndex = 5;
            this.cmbIRSE.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 73);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(36, 12);
            this.label25.TabIndex = 4;
            this.label25.Text = "IRSE：";
            // 
            // cmbIRPE
            // 
            this.cmbIRPE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRPE.FormattingEnabled = true;
            this.cmbIRPE.Location = new System.Drawing.Point(51, 44);
            this.cmbIRPE.Name = "cmbIRPE";
            this.cmbIRPE.Size = new System.Drawing.Size(307, 20);
            this.cmbIRPE.TabIndex = 3;
            this.cmbIRPE.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 47);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(36, 12);
            this.label26.TabIndex = 2;
            this.label26.Text = "IRPE：";
            // 
            // cmbIRME
            // 
            this.cmbIRME.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIRME.FormattingEnabled = true;
            this.cmbIRME.Location = new System.Drawing.Point(51, 18);
            this.cmbIRME.Name = "cmbIRME";
            this.cmbIRME.Size = new System.Drawing.Size(307, 20);
            this.cmbIRME.TabIndex = 1;
            this.cmbIRME.SelectedIndexChanged += new System.EventHandler(this.CmbIRME_SelectedIndexChanged);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(6, 21);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(38, 12);
            this.label27.TabIndex = 0;
            this.label27.Text = "IRME：";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(652, 251);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(11, 12);
            this.label28.TabIndex = 62;
            this.label28.Text = "h";
            // 
            // txtSetValue
            // 
            this.txtSetValue.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSetValue.Location = new System.Drawing.Point(592, 248);
            this.txtSetValue.Name = "txtSetValue";
            this.txtSetValue.ReadOnly = true;
            this.txtSetValue.Size = new System.Drawing.Size(54, 19);
            this.txtSetValue.TabIndex = 61;
            this.txtSetValue.Text = "00000000";
            this.txtSetValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(503, 251);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(83, 12);
            this.label30.TabIndex = 60;
            this.label30.Text = "レジスタ設定値：";
            // 
            // btnSET
            // 
            this.btnSET.Location = new System.Drawing.Point(669, 246);
            this.btnSET.Name = "btnSET";
            this.btnSET.Size = new System.Drawing.Size(75, 23);
            this.btnSET.TabIndex = 59;
            this.btnSET.Text = "設定";
            this.btnSET.UseVisualStyleBackColor = true;
            this.btnSET.Click += new System.EventHandler(this.BtnSET_Click);
            // 
            // Form11
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 277);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.txtSetValue);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.btnSET);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form11";
            this.Text = "RIRQ";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form11_FormClosed);
            this.Load += new System.EventHandler(this.Form11_Load);
            this.Shown += new System.EventHandler(this.Form11_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbIRPR;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cmbIRPC;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cmbIRWD;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cmbIRP3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cmbIRP2;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox cmbIRP1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cmbIRP0;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox cmbIRDE;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox cmbIRDS;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox cmbIRUE;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox cmbIRUS;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cmbIRCS;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox cmbIRSE;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cmbIRPE;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox cmbIRME;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox txtSetValue;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button btnSET;
    }
}
