namespace SampleGenerater
{
    partial class Form3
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
            this.l_message = new System.Windows.Forms.Label();
            this.b_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // l_message
            // 
            this.l_message.Location = new System.Drawing.Point(12, 9);
            this.l_message.Name = "l_message";
            this.l_message.Size = new System.Drawing.Size(300, 30);
            this.l_message.TabIndex = 0;
            // 
            // b_ok
            // 
            this.b_ok.Location = new System.Drawing.Point(237, 40);
            this.b_ok.Name = "b_ok";
            this.b_ok.Size = new System.Drawing.Size(75, 23);
            this.b_ok.TabIndex = 1;
            this.b_ok.Text = "OK";
            this.b_ok.UseVisualStyleBackColor = true;
            this.b_ok.Click += new System.EventHandler(this.B_ok_Click);
            // 
            // Form3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 81);
            this.Controls.Add(this.l_message);
            this.Controls.Add(this.b_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sample Generater";
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.Label l_message;
        public System.Windows.Forms.Button b_ok;
    }
}
