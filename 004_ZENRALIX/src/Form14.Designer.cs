namespace ZENRALIX
{
    partial class Form14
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
            this.l_name = new System.Windows.Forms.Label();
            this.l_ver = new System.Windows.Forms.Label();
            this.l_Asic = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // l_name
            // 
            this.l_name.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.l_name.Location = new System.Drawing.Point(12, 12);
            this.l_name.Name = "l_name";
            this.l_name.Size = new System.Drawing.Size(276, 24);
            this.l_name.TabIndex = 0;
            // 
            // l_ver
            // 
            this.l_ver.Location = new System.Drawing.Point(12, 44);
            this.l_ver.Name = "l_ver";
            this.l_ver.Size = new System.Drawing.Size(276, 18);
            this.l_ver.TabIndex = 1;
            // 
            // l_Asic
            // 
            this.l_Asic.Location = new System.Drawing.Point(12, 66);
            this.l_Asic.Name = "l_Asic";
            this.l_Asic.Size = new System.Drawing.Size(276, 18);
            this.l_Asic.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(213, 92);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // Form14
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 124);
            this.Controls.Add(this.l_name);
            this.Controls.Add(this.l_ver);
            this.Controls.Add(this.l_Asic);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Form14";
            this.Text = "Version";
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.Label l_name;
        public System.Windows.Forms.Label l_ver;
        public System.Windows.Forms.Label l_Asic;
        private System.Windows.Forms.Button btnOK;
    }
}
