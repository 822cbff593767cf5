namespace ZENRALIX
{
    partial class Form12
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbPRMG = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtSetValue = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.btnSET = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbPRMG);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Location = new System.Drawing.Point(3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 48);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "速度倍率設定";
            // 
            // cmbPRMG
            // 
            this.cmbPRMG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPRMG.FormattingEnabled = true;
            this.cmbPRMG.Location = new System.Drawing.Point(53, 18);
            this.cmbPRMG.Name = "cmbPRMG";
            this.cmbPRMG.Size = new System.Drawing.Size(261, 20);
            this.cmbPRMG.TabIndex = 1;
            this.cmbPRMG.SelectedIndexChanged += new System.EventHandler(this.CmbPRMG_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 21);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 12);
            this.label11.TabIndex = 0;
            this.label11.Text = "PRMG：";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(80, 63);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(83, 12);
            this.label33.TabIndex = 2;
            this.label33.Text = "レジスタ設定値：";
            // 
            // txtSetValue
            // 
            this.txtSetValue.Location = new System.Drawing.Point(185, 60);
            this.txtSetValue.Name = "txtSetValue";
            this.txtSetValue.ReadOnly = true;
            this.txtSetValue.Size = new System.Drawing.Size(40, 19);
            this.txtSetValue.TabIndex = 3;
            this.txtSetValue.Text = "12B";
            this.txtSetValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(229, 63);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(11, 12);
            this.label18.TabIndex = 4;
            this.label18.Text = "h";
            // 
            // btnSET
            // 
            this.btnSET.Location = new System.Drawing.Point(248, 57);
            this.btnSET.Name = "btnSET";
            this.btnSET.Size = new System.Drawing.Size(75, 23);
            this.btnSET.TabIndex = 5;
            this.btnSET.Text = "設定";
            this.btnSET.UseVisualStyleBackColor = true;
            this.btnSET.Click += new System.EventHandler(this.BtnSET_Click);
            // 
            // Form12
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 87);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.txtSetValue);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.btnSET);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Form12";
            this.Text = "PRMG";
            this.Load += new System.EventHandler(this.Form12_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbPRMG;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtSetValue;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Button btnSET;
    }
}
