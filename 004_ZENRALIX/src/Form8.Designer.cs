namespace ZENRALIX
{
	partial class Form8
	{
		private System.ComponentModel.IContainer components = null;
		public System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cmbP3M;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbP2M;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox cmbP1M;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbP0M;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cmbFTM2;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.ComboBox cmbFTM0;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.ComboBox cmbPREV;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.TextBox txtSetValue;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Button btnSET;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbPMD;

		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form8));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbPMD = new System.Windows.Forms.ComboBox();
			this.cmbP3M = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbP2M = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cmbP1M = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbP0M = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cmbFTM2 = new System.Windows.Forms.ComboBox();
			this.label18 = new System.Windows.Forms.Label();
			this.cmbFTM0 = new System.Windows.Forms.ComboBox();
			this.label30 = new System.Windows.Forms.Label();
			this.cmbPREV = new System.Windows.Forms.ComboBox();
			this.label31 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.txtSetValue = new System.Windows.Forms.TextBox();
			this.label33 = new System.Windows.Forms.Label();
			this.btnSET = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "PMD000_G.png");
			this.imageList1.Images.SetKeyName(1, "PMD001_G.png");
			this.imageList1.Images.SetKeyName(2, "PMD010_G.png");
			this.imageList1.Images.SetKeyName(3, "PMD011_G.png");
			this.imageList1.Images.SetKeyName(4, "PMD100_G.png");
			this.imageList1.Images.SetKeyName(5, "PMD101_G.png");
			this.imageList1.Images.SetKeyName(6, "PMD110_G.png");
			this.imageList1.Images.SetKeyName(7, "PMD111_G.png");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.cmbPMD);
			this.groupBox1.Controls.Add(this.cmbP3M);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cmbP2M);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.cmbP1M);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.cmbP0M);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.cmbFTM2);
			this.groupBox1.Controls.Add(this.label18);
			this.groupBox1.Controls.Add(this.cmbFTM0);
			this.groupBox1.Controls.Add(this.label30);
			this.groupBox1.Controls.Add(this.cmbPREV);
			this.groupBox1.Controls.Add(this.label31);
			this.groupBox1.Controls.Add(this.label32);
			this.groupBox1.Location = new System.Drawing.Point(4, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(344, 260);
			this.groupBox1.TabIndex = 54;
			this.groupBox1.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(53, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(229, 14);
			this.label2.TabIndex = 17;
			this.label2.Text = "                (+)                           (-)";
			// 
			// cmbPMD
			// 
			this.cmbPMD.BackColor = System.Drawing.SystemColors.ScrollBar;
			this.cmbPMD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPMD.FormattingEnabled = true;
			this.cmbPMD.Location = new System.Drawing.Point(55, 32);
			this.cmbPMD.Name = "cmbPMD";
			this.cmbPMD.Size = new System.Drawing.Size(278, 20);
			this.cmbPMD.TabIndex = 16;
			this.cmbPMD.SelectedIndexChanged += new System.EventHandler(this.CmbPMD_SelectedIndexChanged);
			// 
			// cmbP3M
			// 
			this.cmbP3M.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbP3M.FormattingEnabled = true;
			this.cmbP3M.Location = new System.Drawing.Point(55, 229);
			this.cmbP3M.Name = "cmbP3M";
			this.cmbP3M.Size = new System.Drawing.Size(278, 20);
			this.cmbP3M.TabIndex = 15;
			this.cmbP3M.SelectedIndexChanged += new System.EventHandler(this.CmbPMD_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 232);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 12);
			this.label1.TabIndex = 14;
			this.label1.Text = "P3M：";
			// 
			// cmbP2M
			// 
			this.cmbP2M.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbP2M.FormattingEnabled = true;
			this.cmbP2M.Location = new System.Drawing.Point(55, 203);
			this.cmbP2M.Name = "cmbP2M";
			this.cmbP2M.Size = new System.Drawing.Size(278, 20);
			this.cmbP2M.TabIndex = 13;
			this.cmbP2M.SelectedIndexChanged += new System.EventHandler(this.CmbPMD_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 206);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(33, 12);
			this.label9.TabIndex = 12;
			this.label9.Text = "P2M：";
			// 
			// cmbP1M
			// 
			this.cmbP1M.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbP1M.FormattingEnabled = true;
			this.cmbP1M.Location = new System.Drawing.Point(55, 177);
			this.cmbP1M.Name = "cmbP1M";
			this.cmbP1M.Size = new System.Drawing.Size(278, 20);
			this.cmbP1M.TabIndex = 11;
			this.cmbP1M.SelectedIndexChanged += new System.EventHandler(this.CmbPMD_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 180);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(33, 12);
			this.label3.TabIndex = 10;
			this.label3.Text = "P1M：";
			// 
			// cmbP0M
			// 
			this.cmbP0M.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbP0M.FormattingEnabled = true;
			this.cmbP0M.Location = new System.Drawing.Point(55, 151);
			this.cmbP0M.Name = "cmbP0M";
			this.cmbP0M.Size = new System.Drawing.Size(278, 20);
			this.cmbP0M.TabIndex = 9;
			this.cmbP0M.SelectedIndexChanged += new System.EventHandler(this.CmbPMD_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 154);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(33, 12);
			this.label5.TabIndex = 8;
			this.label5.Text = "P0M：";
			// 
			// cmbFTM2
			// 
			this.cmbFTM2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFTM2.FormattingEnabled = true;
			this.cmbFTM2.Location = new System.Drawing.Point(55, 125);
			this.cmbFTM2.Name = "cmbFTM2";
			this.cmbFTM2.Size = new System.Drawing.Size(278, 20);
			this.cmbFTM2.TabIndex = 7;
			this.cmbFTM2.SelectedIndexChanged += new System.EventHandler(this.CmbPMD_SelectedIndexChanged);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(6, 128);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(40, 12);
			this.label18.TabIndex = 6;
			this.label18.Text = "FTM2：";
			// 
			// cmbFTM0
			// 
			this.cmbFTM0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFTM0.FormattingEnabled = true;
			this.cmbFTM0.Location = new System.Drawing.Point(55, 99);
			this.cmbFTM0.Name = "cmbFTM0";
			this.cmbFTM0.Size = new System.Drawing.Size(278, 20);
			this.cmbFTM0.TabIndex = 5;
			this.cmbFTM0.SelectedIndexChanged += new System.EventHandler(this.CmbPMD_SelectedIndexChanged);
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(6, 102);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(40, 12);
			this.label30.TabIndex = 4;
			this.label30.Text = "FTM0：";
			// 
			// cmbPREV
			// 
			this.cmbPREV.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPREV.FormattingEnabled = true;
			this.cmbPREV.Location = new System.Drawing.Point(55, 73);
			this.cmbPREV.Name = "cmbPREV";
			this.cmbPREV.Size = new System.Drawing.Size(278, 20);
			this.cmbPREV.TabIndex = 3;
			this.cmbPREV.SelectedIndexChanged += new System.EventHandler(this.CmbPMD_SelectedIndexChanged);
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(6, 76);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(41, 12);
			this.label31.TabIndex = 2;
			this.label31.Text = "PREV：";
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(6, 37);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(35, 12);
			this.label32.TabIndex = 0;
			this.label32.Text = "PMD：";
			// 
			// txtSetValue
			// 
			this.txtSetValue.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.txtSetValue.Location = new System.Drawing.Point(196, 273);
			this.txtSetValue.Name = "txtSetValue";
			this.txtSetValue.ReadOnly = true;
			this.txtSetValue.Size = new System.Drawing.Size(54, 19);
			this.txtSetValue.TabIndex = 53;
			this.txtSetValue.Text = "00000000";
			this.txtSetValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(107, 276);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(83, 12);
			this.label33.TabIndex = 52;
			this.label33.Text = "レジスタ設定値：";
			// 
			// btnSET
			// 
			this.btnSET.Location = new System.Drawing.Point(273, 271);
			this.btnSET.Name = "btnSET";
			this.btnSET.Size = new System.Drawing.Size(75, 23);
			this.btnSET.TabIndex = 51;
			this.btnSET.Text = "設定";
			this.btnSET.UseVisualStyleBackColor = true;
			this.btnSET.Click += new System.EventHandler(this.BtnSET_Click);
			// 
			// Form8
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(352, 298);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.txtSetValue);
			this.Controls.Add(this.label33);
			this.Controls.Add(this.btnSET);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form8";
			this.Text = "RENV1";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form8_FormClosed);
			this.Load += new System.EventHandler(this.Form8_Load);
			this.Shown += new System.EventHandler(this.Form8_Shown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
