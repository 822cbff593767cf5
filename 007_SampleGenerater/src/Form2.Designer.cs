namespace SampleGenerater
{
    partial class Form2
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
            this.l_title = new System.Windows.Forms.Label();
            this.l_comment = new System.Windows.Forms.Label();
            this.lb_FileList = new System.Windows.Forms.ListBox();
            this.p_FaleName = new System.Windows.Forms.Panel();
            this.t_FileName = new System.Windows.Forms.TextBox();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.bt_select = new System.Windows.Forms.Button();
            this.p_FaleName.SuspendLayout();
            this.SuspendLayout();
            // 
            // l_title
            // 
            this.l_title.Location = new System.Drawing.Point(12, 9);
            this.l_title.Name = "l_title";
            this.l_title.Size = new System.Drawing.Size(560, 20);
            this.l_title.TabIndex = 0;
            // 
            // l_comment
            // 
            this.l_comment.Location = new System.Drawing.Point(12, 32);
            this.l_comment.Name = "l_comment";
            this.l_comment.Size = new System.Drawing.Size(560, 20);
            this.l_comment.TabIndex = 1;
            // 
            // lb_FileList
            // 
            this.lb_FileList.Location = new System.Drawing.Point(12, 55);
            this.lb_FileList.Name = "lb_FileList";
            this.lb_FileList.Size = new System.Drawing.Size(560, 184);
            this.lb_FileList.TabIndex = 2;
            this.lb_FileList.SelectedIndexChanged += new System.EventHandler(this.Lb_FileList_SelectedIndexChanged);
            this.lb_FileList.DoubleClick += new System.EventHandler(this.Bt_select_Click);
            // 
            // p_FaleName
            // 
            this.p_FaleName.Controls.Add(this.t_FileName);
            this.p_FaleName.Location = new System.Drawing.Point(12, 243);
            this.p_FaleName.Name = "p_FaleName";
            this.p_FaleName.Size = new System.Drawing.Size(560, 26);
            this.p_FaleName.TabIndex = 3;
            // 
            // t_FileName
            // 
            this.t_FileName.Location = new System.Drawing.Point(3, 3);
            this.t_FileName.Name = "t_FileName";
            this.t_FileName.Size = new System.Drawing.Size(554, 19);
            this.t_FileName.TabIndex = 0;
            this.t_FileName.TextChanged += new System.EventHandler(this.T_FileName_TextChanged);
            // 
            // bt_cancel
            // 
            this.bt_cancel.Location = new System.Drawing.Point(386, 277);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(90, 28);
            this.bt_cancel.TabIndex = 5;
            this.bt_cancel.Text = "キャンセル";
            this.bt_cancel.UseVisualStyleBackColor = true;
            this.bt_cancel.Click += new System.EventHandler(this.Bt_cancel_Click);
            // 
            // bt_select
            // 
            this.bt_select.Location = new System.Drawing.Point(482, 277);
            this.bt_select.Name = "bt_select";
            this.bt_select.Size = new System.Drawing.Size(90, 28);
            this.bt_select.TabIndex = 4;
            this.bt_select.Text = "選択";
            this.bt_select.UseVisualStyleBackColor = true;
            this.bt_select.Click += new System.EventHandler(this.Bt_select_Click);
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 317);
            this.Controls.Add(this.l_title);
            this.Controls.Add(this.l_comment);
            this.Controls.Add(this.lb_FileList);
            this.Controls.Add(this.p_FaleName);
            this.Controls.Add(this.bt_cancel);
            this.Controls.Add(this.bt_select);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sample Generater";
            this.Resize += new System.EventHandler(this.Form2_Resize);
            this.p_FaleName.ResumeLayout(false);
            this.p_FaleName.PerformLayout();
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.Label l_title;
        public System.Windows.Forms.Label l_comment;
        public System.Windows.Forms.ListBox lb_FileList;
        public System.Windows.Forms.Panel p_FaleName;
        public System.Windows.Forms.TextBox t_FileName;
        public System.Windows.Forms.Button bt_cancel;
        public System.Windows.Forms.Button bt_select;
    }
}
