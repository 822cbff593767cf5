namespace PCL6125_EB
{
    partial class formMain
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.MM01_00 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_01 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_03 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_04 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_05 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_06 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_07 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_08 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_09 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_11 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_12 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_13 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_14 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_14X = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_14Y = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_15 = new System.Windows.Forms.ToolStripMenuItem();
            this.MM01_16 = new System.Windows.Forms.ToolStripMenuItem();
            this.l_sel = new System.Windows.Forms.Label();
            this.sel_t = new System.Windows.Forms.TextBox();
            this.l_com = new System.Windows.Forms.Label();
            this.com_t = new System.Windows.Forms.TextBox();
            this.MM30_00 = new System.Windows.Forms.Button();
            this.MM30_01 = new System.Windows.Forms.Button();
            this.cb_X = new System.Windows.Forms.CheckBox();
            this.data_tx = new System.Windows.Forms.TextBox();
            this.base_lx = new System.Windows.Forms.Label();
            this.cb_Y = new System.Windows.Forms.CheckBox();
            this.data_ty = new System.Windows.Forms.TextBox();
            this.base_ly = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.p_l = new System.Windows.Forms.PictureBox();
            this.p_s = new System.Windows.Forms.PictureBox();
            this.p_c = new System.Windows.Forms.PictureBox();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MM01_00});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(620, 24);
            // 
            // MM01_00
            // 
            this.MM01_00.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MM01_01,
            this.MM01_03,
            this.MM01_04,
            this.MM01_05,
            this.MM01_06,
            new System.Windows.Forms.ToolStripSeparator(),
            this.MM01_07,
            this.MM01_08,
            this.MM01_09,
            this.MM01_10,
            this.MM01_11,
            this.MM01_12,
            this.MM01_13,
            new System.Windows.Forms.ToolStripSeparator(),
            this.MM01_14,
            this.MM01_14X,
            this.MM01_14Y,
            this.MM01_15,
            new System.Windows.Forms.ToolStripSeparator(),
            this.MM01_16});
            this.MM01_00.Name = "MM01_00";
            this.MM01_00.Text = "View";
            this.MM01_01.Name = "MM01_01";
            this.MM01_01.Text = "Status";
            this.MM01_01.Click += new System.EventHandler(this.MM01_01_Click);
            this.MM01_03.Name = "MM01_03";
            this.MM01_03.Text = "RSTS";
            this.MM01_03.Click += new System.EventHandler(this.MM01_03_Click);
            this.MM01_04.Name = "MM01_04";
            this.MM01_04.Text = "REST";
            this.MM01_04.Click += new System.EventHandler(this.MM01_04_Click);
            this.MM01_05.Name = "MM01_05";
            this.MM01_05.Text = "RIST";
            this.MM01_05.Click += new System.EventHandler(this.MM01_05_Click);
            this.MM01_06.Name = "MM01_06";
            this.MM01_06.Text = "Speed";
            this.MM01_06.Click += new System.EventHandler(this.MM01_06_Click);
            this.MM01_07.Name = "MM01_07";
            this.MM01_07.Text = "RMD";
            this.MM01_07.Click += new System.EventHandler(this.MM01_07_Click);
            this.MM01_08.Name = "MM01_08";
            this.MM01_08.Text = "RENV1";
            this.MM01_08.Click += new System.EventHandler(this.MM01_08_Click);
            this.MM01_09.Name = "MM01_09";
            this.MM01_09.Text = "RENV2";
            this.MM01_09.Click += new System.EventHandler(this.MM01_09_Click);
            this.MM01_10.Name = "MM01_10";
            this.MM01_10.Text = "RENV3";
            this.MM01_10.Click += new System.EventHandler(this.MM01_10_Click);
            this.MM01_11.Name = "MM01_11";
            this.MM01_11.Text = "RENV4";
            this.MM01_11.Click += new System.EventHandler(this.MM01_11_Click);
            this.MM01_12.Name = "MM01_12";
            this.MM01_12.Text = "RIRQ";
            this.MM01_12.Click += new System.EventHandler(this.MM01_12_Click);
            this.MM01_13.Name = "MM01_13";
            this.MM01_13.Text = "PRMG";
            this.MM01_13.Click += new System.EventHandler(this.MM01_13_Click);
            this.MM01_14.Name = "MM01_14";
            this.MM01_14.Text = "Speed control X/Y";
            this.MM01_14.Click += new System.EventHandler(this.MM01_14_Click);
            this.MM01_14X.Name = "MM01_14X";
            this.MM01_14X.Text = "Speed control X";
            this.MM01_14X.Click += new System.EventHandler(this.MM01_14X_Click);
            this.MM01_14Y.Name = "MM01_14Y";
            this.MM01_14Y.Text = "Speed control Y";
            this.MM01_14Y.Click += new System.EventHandler(this.MM01_14Y_Click);
            this.MM01_15.Name = "MM01_15";
            this.MM01_15.Text = "Linear interpolation";
            this.MM01_15.Click += new System.EventHandler(this.MM01_15_Click);
            this.MM01_16.Name = "MM01_16";
            this.MM01_16.Text = "Version";
            this.MM01_16.Click += new System.EventHandler(this.MM01_16_Click);
            // 
            // l_sel
            // 
            this.l_sel.Location = new System.Drawing.Point(8, 33);
            this.l_sel.Name = "l_sel";
            this.l_sel.Size = new System.Drawing.Size(60, 18);
            this.l_sel.Text = "Select";
            // 
            // sel_t
            // 
            this.sel_t.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.sel_t.Location = new System.Drawing.Point(70, 30);
            this.sel_t.MaxLength = 2;
            this.sel_t.Name = "sel_t";
            this.sel_t.Size = new System.Drawing.Size(30, 19);
            this.sel_t.TextChanged += new System.EventHandler(this.sel_t_TextChanged);
            this.sel_t.KeyDown += new System.Windows.Forms.KeyEventHandler(this.com_t_KeyDown);
            this.sel_t.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.com_t_KeyPress);
            // 
            // l_com
            // 
            this.l_com.Location = new System.Drawing.Point(160, 33);
            this.l_com.Name = "l_com";
            this.l_com.Size = new System.Drawing.Size(70, 18);
            this.l_com.Text = "Command";
            // 
            // com_t
            // 
            this.com_t.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.com_t.Location = new System.Drawing.Point(232, 30);
            this.com_t.MaxLength = 2;
            this.com_t.Name = "com_t";
            this.com_t.Size = new System.Drawing.Size(30, 19);
            this.com_t.KeyDown += new System.Windows.Forms.KeyEventHandler(this.com_t_KeyDown);
            this.com_t.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.com_t_KeyPress);
            this.com_t.TextChanged += new System.EventHandler(this.com_t_TextChanged);
            this.com_t.Leave += new System.EventHandler(this.com_t_Leave);
            // 
            // MM30_00
            // 
            this.MM30_00.Location = new System.Drawing.Point(320, 28);
            this.MM30_00.Name = "MM30_00";
            this.MM30_00.Size = new System.Drawing.Size(130, 23);
            this.MM30_00.Text = "Execute";
            this.MM30_00.Click += new System.EventHandler(this.MM30_00_Click);
            // 
            // MM30_01
            // 
            this.MM30_01.Location = new System.Drawing.Point(460, 28);
            this.MM30_01.Name = "MM30_01";
            this.MM30_01.Size = new System.Drawing.Size(150, 23);
            this.MM30_01.Text = "Bit setting";
            this.MM30_01.Visible = false;
            this.MM30_01.Click += new System.EventHandler(this.MM30_01_Click);
            // 
            // cb_X
            // 
            this.cb_X.AutoCheck = false;
            this.cb_X.Location = new System.Drawing.Point(8, 58);
            this.cb_X.Name = "cb_X";
            this.cb_X.Size = new System.Drawing.Size(80, 20);
            this.cb_X.Text = "X";
            // 
            // data_tx
            // 
            this.data_tx.Enabled = false;
            this.data_tx.Location = new System.Drawing.Point(90, 58);
            this.data_tx.Name = "data_tx";
            this.data_tx.Size = new System.Drawing.Size(110, 19);
            this.data_tx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.com_tx_KeyDown);
            this.data_tx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.com_t_KeyPress);
            // 
            // base_lx
            // 
            this.base_lx.Location = new System.Drawing.Point(204, 61);
            this.base_lx.Name = "base_lx";
            this.base_lx.Size = new System.Drawing.Size(20, 18);
            this.base_lx.Text = "h";
            // 
            // cb_Y
            // 
            this.cb_Y.AutoCheck = false;
            this.cb_Y.Location = new System.Drawing.Point(320, 58);
            this.cb_Y.Name = "cb_Y";
            this.cb_Y.Size = new System.Drawing.Size(80, 20);
            this.cb_Y.Text = "Y";
            // 
            // data_ty
            // 
            this.data_ty.Enabled = false;
            this.data_ty.Location = new System.Drawing.Point(402, 58);
            this.data_ty.Name = "data_ty";
            this.data_ty.Size = new System.Drawing.Size(110, 19);
            this.data_ty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.com_ty_KeyDown);
            this.data_ty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.com_t_KeyPress);
            // 
            // base_ly
            // 
            this.base_ly.Location = new System.Drawing.Point(516, 61);
            this.base_ly.Name = "base_ly";
            this.base_ly.Size = new System.Drawing.Size(20, 18);
            this.base_ly.Text = "h";
            // 
            // timer1
            // 
            this.timer1.Interval = 100;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // p_l, p_s, p_c (直線、S字、定速の絵: 速度制御画面が使う)
            // 
            this.p_l.Name = "p_l";
            this.p_l.Visible = false;
            this.p_s.Name = "p_s";
            this.p_s.Visible = false;
            this.p_c.Name = "p_c";
            this.p_c.Visible = false;
            // 
            // レジスタアドレスラベルと値ボックス (X: Tag 0-44, Y: Tag 100-144), 2列で並べる
            // 
            this.Reg_X = new System.Windows.Forms.Control[45];
            this.Reg_Y = new System.Windows.Forms.Control[45];
            for (int i = 0; i < 45; i++)
            {
                for (int ax = 0; ax < 2; ax++)
                {
                    int x = 8 + ax * 312 + (i % 2) * 150;
                    int y = 90 + (i / 2) * 19;
                    System.Windows.Forms.Label adr = new System.Windows.Forms.Label();
                    adr.Location = new System.Drawing.Point(x, y + 2);
                    adr.Size = new System.Drawing.Size(52, 16);
                    adr.Tag = (i + ax * 100).ToString();
                    adr.Text = RegName[i];
                    adr.DoubleClick += new System.EventHandler(this.reg_dClick);
                    adr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.reg_MouseClick);
                    System.Windows.Forms.Label val = new System.Windows.Forms.Label();
                    val.BackColor = System.Drawing.Color.White;
                    val.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    val.Location = new System.Drawing.Point(x + 54, y);
                    val.Size = new System.Drawing.Size(90, 18);
                    val.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                    if (ax == 0) this.Reg_X[i] = val; else this.Reg_Y[i] = val;
                    this.Controls.Add(adr);
                    this.Controls.Add(val);
                }
            }
            // 
            // formMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 534);
            this.Controls.Add(this.l_sel);
            this.Controls.Add(this.sel_t);
            this.Controls.Add(this.l_com);
            this.Controls.Add(this.com_t);
            this.Controls.Add(this.MM30_00);
            this.Controls.Add(this.MM30_01);
            this.Controls.Add(this.cb_X);
            this.Controls.Add(this.data_tx);
            this.Controls.Add(this.base_lx);
            this.Controls.Add(this.cb_Y);
            this.Controls.Add(this.data_ty);
            this.Controls.Add(this.base_ly);
            this.Controls.Add(this.p_l);
            this.Controls.Add(this.p_s);
            this.Controls.Add(this.p_c);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "formMain";
            this.Text = "PCL6125-EB";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formMain_FormClosed);
            this.Load += new System.EventHandler(this.formMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MM01_00;
        private System.Windows.Forms.ToolStripMenuItem MM01_01;
        private System.Windows.Forms.ToolStripMenuItem MM01_03;
        private System.Windows.Forms.ToolStripMenuItem MM01_04;
        private System.Windows.Forms.ToolStripMenuItem MM01_05;
        private System.Windows.Forms.ToolStripMenuItem MM01_06;
        private System.Windows.Forms.ToolStripMenuItem MM01_07;
        private System.Windows.Forms.ToolStripMenuItem MM01_08;
        private System.Windows.Forms.ToolStripMenuItem MM01_09;
        private System.Windows.Forms.ToolStripMenuItem MM01_10;
        private System.Windows.Forms.ToolStripMenuItem MM01_11;
        private System.Windows.Forms.ToolStripMenuItem MM01_12;
        private System.Windows.Forms.ToolStripMenuItem MM01_13;
        private System.Windows.Forms.ToolStripMenuItem MM01_14;
        private System.Windows.Forms.ToolStripMenuItem MM01_14X;
        private System.Windows.Forms.ToolStripMenuItem MM01_14Y;
        private System.Windows.Forms.ToolStripMenuItem MM01_15;
        private System.Windows.Forms.ToolStripMenuItem MM01_16;
        private System.Windows.Forms.Label l_sel;
        private System.Windows.Forms.TextBox sel_t;
        private System.Windows.Forms.Label l_com;
        private System.Windows.Forms.TextBox com_t;
        private System.Windows.Forms.Button MM30_00;
        private System.Windows.Forms.Button MM30_01;
        private System.Windows.Forms.CheckBox cb_X;
        private System.Windows.Forms.TextBox data_tx;
        private System.Windows.Forms.Label base_lx;
        private System.Windows.Forms.CheckBox cb_Y;
        private System.Windows.Forms.TextBox data_ty;
        private System.Windows.Forms.Label base_ly;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox p_l;
        private System.Windows.Forms.PictureBox p_s;
        private System.Windows.Forms.PictureBox p_c;
        private System.Windows.Forms.Control[] Reg_X;
        private System.Windows.Forms.Control[] Reg_Y;
    }
}
