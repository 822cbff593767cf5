namespace ZENRALIX
{
    partial class Form9
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form9));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbCUNL = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbIMSK = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbTWDT = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbLCDW = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbTCDW = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbTCUP = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtSetValue = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.btnSET = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbCUNL);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.cmbIMSK);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbTWDT);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cmbLCDW);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cmbTCDW);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.cmbTCUP);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Location = new System.Drawing.Point(3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(415, 181);
            this.groupBox1.TabIndex = 60;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "汎用ポート、EA/EB入力、PA/PB入力、原点復帰動作の仕様設定";
            // 
            // cmbCUNL
            // 
            this.cmbCUNL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCUNL.FormattingEnabled = true;
            this.cmbCUNL.Location = new System.Drawing.Point(53, 148);
            this.cmbCUNL.Name = "cmbCUNL";
            this.cmbCUNL.Size = new System.Drawing.Size(356, 20);
            this.cmbCUNL.TabIndex = 11;
            this.cmbCUNL.SelectedIndexChanged += new System.EventHandler(this.CmbTCUP_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 151);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "CUNL：";
            // 
            // cmbIMSK
            // 
            this.cmbIMSK.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIMSK.FormattingEnabled = true;
            this.cmbIMSK.Location = new System.Drawing.Point(53, 122);
            this.cmbIMSK.Name = "cmbIMSK";
            this.cmbIMSK.Size = new System.Drawing.Size(356, 20);
            this.cmbIMSK.TabIndex = 9;
            this.cmbIMSK.SelectedIndexChanged += new System.EventHandler(this.CmbTCUP_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 125);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "IMSK：";
            // 
            // cmbTWDT
            // 
            this.cmbTWDT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTWDT.FormattingEnabled = true;
            this.cmbTWDT.Location = new System.Drawing.Point(53, 96);
            this.cmbTWDT.Name = "cmbTWDT";
            this.cmbTWDT.Size = new System.Drawing.Size(356, 20);
            this.cmbTWDT.TabIndex = 7;
            this.cmbTWDT.SelectedIndexChanged += new System.EventHandler(this.CmbTCUP_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "TWDT：";
            // 
            // cmbLCDW
            // 
            this.cmbLCDW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLCDW.FormattingEnabled = true;
            this.cmbLCDW.Location = new System.Drawing.Point(53, 70);
            this.cmbLCDW.Name = "cmbLCDW";
            this.cmbLCDW.Size = new System.Drawing.Size(356, 20);
            this.cmbLCDW.TabIndex = 5;
            this.cmbLCDW.SelectedIndexChanged += new System.EventHandler(this.CmbTCUP_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "LCDW：";
            // 
            // cmbTCDW
            // 
            this.cmbTCDW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTCDW.FormattingEnabled = true;
            this.cmbTCDW.Location = new System.Drawing.Point(53, 44);
            this.cmbTCDW.Name = "cmbTCDW";
            this.cmbTCDW.Size = new System.Drawing.Size(356, 20);
            this.cmbTCDW.TabIndex = 3;
            this.cmbTCDW.SelectedIndexChanged += new System.EventHandler(this.CmbTCUP_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 47);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 12);
            this.label9.TabIndex = 2;
            this.label9.Text = "TCDW：";
            // 
            // cmbTCUP
            // 
            this.cmbTCUP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTCUP.FormattingEnabled = true;
            this.cmbTCUP.Location = new System.Drawing.Point(53, 18);
            this.cmbTCUP.Name = "cmbTCUP";
            this.cmbTCUP.Size = new System.Drawing.Size(356, 20);
            this.cmbTCUP.TabIndex = 1;
            this.cmbTCUP.SelectedIndexChanged += new System.EventHandler(this.CmbTCUP_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 21);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 12);
            this.label11.TabIndex = 0;
            this.label11.Text = "TCUP：";
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(320, 196);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(11, 12);
            this.label18.TabIndex = 59;
            this.label18.Text = "h";
            // 
            // txtSetValue
            // 
            this.txtSetValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSetValue.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSetValue.Location = new System.Drawing.Point(260, 193);
            this.txtSetValue.Name = "txtSetValue";
            this.txtSetValue.ReadOnly = true;
            this.txtSetValue.Size = new System.Drawing.Size(54, 19);
            this.txtSetValue.TabIndex = 58;
            this.txtSetValue.Text = "00000000";
            this.txtSetValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(-596, -237);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(83, 12);
            this.label13.TabIndex = 57;
            this.label13.Text = "レジスタ設定値：";
            // 
            // btnSET
            // 
            this.btnSET.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSET.Location = new System.Drawing.Point(337, 189);
            this.btnSET.Name = "btnSET";
            this.btnSET.Size = new System.Drawing.Size(75, 23);
            this.btnSET.TabIndex = 56;
            this.btnSET.Text = "設定";
            this.btnSET.UseVisualStyleBackColor = true;
            this.btnSET.Click += new System.EventHandler(this.BtnSET_Click);
            // 
            // Form9
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 217);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.txtSetValue);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.btnSET);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form9";
            this.Text = "RENV2";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form9_FormClosed);
            this.Load += new System.EventHandler(this.Form9_Load);
            this.Shown += new System.EventHandler(this.Form9_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbCUNL;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbIMSK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbTWDT;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbLCDW;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbTCDW;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmbTCUP;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtSetValue;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnSET;
    }
}
