namespace SampleGenerater
{
    partial class Form1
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bt_UpDate = new System.Windows.Forms.Button();
            this.tb_LimitValue = new System.Windows.Forms.TextBox();
            this.bt_genelate = new System.Windows.Forms.Button();
            this.bt_FimeName = new System.Windows.Forms.Button();
            this.tb_save = new System.Windows.Forms.TextBox();
            this.bt_SaveFolder = new System.Windows.Forms.Button();
            this.tb_folder = new System.Windows.Forms.TextBox();
            this.bt_SelFolder = new System.Windows.Forms.Button();
            this.OPD1 = new System.Windows.Forms.OpenFileDialog();
            this.SFD1 = new System.Windows.Forms.SaveFileDialog();
            this.dgv1 = new System.Windows.Forms.DataGridView();
            this.Col_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_dell = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_top = new System.Windows.Forms.Panel();
            this.l_exit = new System.Windows.Forms.Label();
            this.l_SizeChange = new System.Windows.Forms.Label();
            this.l_title = new System.Windows.Forms.Label();
            this.MS1 = new System.Windows.Forms.MenuStrip();
            this.fILEFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lOADToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSettingFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.overWriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oPTIONOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tAB文字数TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MS_tab_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MS_tab_3 = new System.Windows.Forms.ToolStripMenuItem();
            this.MS_tab_4 = new System.Windows.Forms.ToolStripMenuItem();
            this.MS_tab_5 = new System.Windows.Forms.ToolStripMenuItem();
            this.MS_tab_6 = new System.Windows.Forms.ToolStripMenuItem();
            this.MS_tab_7 = new System.Windows.Forms.ToolStripMenuItem();
            this.MS_tab_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.MS_tab_9 = new System.Windows.Forms.ToolStripMenuItem();
            this.MS_tab_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.IniValue_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p_back = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).BeginInit();
            this.p_top.SuspendLayout();
            this.MS1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.bt_UpDate);
            this.panel1.Controls.Add(this.tb_LimitValue);
            this.panel1.Controls.Add(this.bt_genelate);
            this.panel1.Controls.Add(this.bt_FimeName);
            this.panel1.Controls.Add(this.tb_save);
            this.panel1.Controls.Add(this.bt_SaveFolder);
            this.panel1.Controls.Add(this.tb_folder);
            this.panel1.Controls.Add(this.bt_SelFolder);
            this.panel1.Location = new System.Drawing.Point(2, 53);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(760, 79);
            this.panel1.TabIndex = 1;
            // 
            // bt_UpDate
            // 
            this.bt_UpDate.Location = new System.Drawing.Point(710, 3);
            this.bt_UpDate.Name = "bt_UpDate";
            this.bt_UpDate.Size = new System.Drawing.Size(45, 20);
            this.bt_UpDate.TabIndex = 8;
            this.bt_UpDate.Text = "更新";
            this.bt_UpDate.UseVisualStyleBackColor = true;
            this.bt_UpDate.Click += new System.EventHandler(this.Bt_UpDate_Click);
            // 
            // tb_LimitValue
            // 
            this.tb_LimitValue.BackColor = System.Drawing.Color.White;
            this.tb_LimitValue.ForeColor = System.Drawing.Color.Red;
            this.tb_LimitValue.Location = new System.Drawing.Point(116, 54);
            this.tb_LimitValue.Name = "tb_LimitValue";
            this.tb_LimitValue.ReadOnly = true;
            this.tb_LimitValue.Size = new System.Drawing.Size(489, 19);
            this.tb_LimitValue.TabIndex = 7;
            this.tb_LimitValue.TextChanged += new System.EventHandler(this.Tb_FileName_TextChanged);
            // 
            // bt_genelate
            // 
            this.bt_genelate.Location = new System.Drawing.Point(611, 42);
            this.bt_genelate.Name = "bt_genelate";
            this.bt_genelate.Size = new System.Drawing.Size(144, 33);
            this.bt_genelate.TabIndex = 4;
            this.bt_genelate.Text = "サンプル出力 (合体)";
            this.bt_genelate.UseVisualStyleBackColor = true;
            this.bt_genelate.Click += new System.EventHandler(this.Bt_genelate_Click);
            this.bt_genelate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Bt_genelate_MouseDown);
            // 
            // bt_FimeName
            // 
            this.bt_FimeName.Location = new System.Drawing.Point(3, 54);
            this.bt_FimeName.Name = "bt_FimeName";
            this.bt_FimeName.Size = new System.Drawing.Size(110, 20);
            this.bt_FimeName.TabIndex = 6;
            this.bt_FimeName.Text = "上限値の指定";
            this.bt_FimeName.UseVisualStyleBackColor = true;
            this.bt_FimeName.Click += new System.EventHandler(this.Bt_FimeName_Click);
            // 
            // tb_save
            // 
            this.tb_save.Location = new System.Drawing.Point(116, 29);
            this.tb_save.Name = "tb_save";
            this.tb_save.ReadOnly = true;
            this.tb_save.Size = new System.Drawing.Size(489, 19);
            this.tb_save.TabIndex = 5;
            // 
            // bt_SaveFolder
            // 
            this.bt_SaveFolder.Location = new System.Drawing.Point(3, 29);
            this.bt_SaveFolder.Name = "bt_SaveFolder";
            this.bt_SaveFolder.Size = new System.Drawing.Size(110, 20);
            this.bt_SaveFolder.TabIndex = 4;
            this.bt_SaveFolder.Text = "保存 フォルダ選択";
            this.bt_SaveFolder.UseVisualStyleBackColor = true;
            this.bt_SaveFolder.Click += new System.EventHandler(this.Bt_SaveFolder_Click);
            // 
            // tb_folder
            // 
            this.tb_folder.Location = new System.Drawing.Point(116, 4);
            this.tb_folder.Name = "tb_folder";
            this.tb_folder.ReadOnly = true;
            this.tb_folder.Size = new System.Drawing.Size(592, 19);
            this.tb_folder.TabIndex = 3;
            // 
            // bt_SelFolder
            // 
            this.bt_SelFolder.Location = new System.Drawing.Point(3, 3);
            this.bt_SelFolder.Name = "bt_SelFolder";
            this.bt_SelFolder.Size = new System.Drawing.Size(110, 20);
            this.bt_SelFolder.TabIndex = 1;
            this.bt_SelFolder.Text = "データ フォルダ選択";
            this.bt_SelFolder.UseVisualStyleBackColor = true;
            this.bt_SelFolder.Click += new System.EventHandler(this.Bt_SelFolder_Click_1);
            // 
            // OPD1
            // 
            this.OPD1.FileName = "openFileDialog1";
            // 
            // dgv1
            // 
            this.dgv1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_num,
            this.Col_dell,
            this.Col_name,
            this.Col_status});
            this.dgv1.Location = new System.Drawing.Point(2, 138);
            this.dgv1.MultiSelect = false;
            this.dgv1.Name = "dgv1";
            this.dgv1.RowHeadersVisible = false;
            this.dgv1.RowTemplate.Height = 21;
            this.dgv1.Size = new System.Drawing.Size(760, 274);
            this.dgv1.TabIndex = 3;
            this.dgv1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Dgv1_MouseDown);
            this.dgv1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Dgv1_MouseUp);
            // 
            // Col_num
            // 
            this.Col_num.HeaderText = "番号";
            this.Col_num.Name = "Col_num";
            this.Col_num.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Col_num.Width = 40;
            // 
            // Col_dell
            // 
            this.Col_dell.HeaderText = "選択";
            this.Col_dell.Name = "Col_dell";
            this.Col_dell.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Col_dell.Width = 40;
            // 
            // Col_name
            // 
            this.Col_name.HeaderText = "ファイル名";
            this.Col_name.Name = "Col_name";
            this.Col_name.Width = 470;
            // 
            // Col_status
            // 
            this.Col_status.HeaderText = "状態";
            this.Col_status.Name = "Col_status";
            this.Col_status.Width = 190;
            // 
            // p_top
            // 
            this.p_top.BackColor = System.Drawing.Color.LightSteelBlue;
            this.p_top.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_top.Controls.Add(this.l_exit);
            this.p_top.Controls.Add(this.l_SizeChange);
            this.p_top.Controls.Add(this.l_title);
            this.p_top.Location = new System.Drawing.Point(0, 0);
            this.p_top.Name = "p_top";
            this.p_top.Size = new System.Drawing.Size(764, 26);
            this.p_top.TabIndex = 7;
            this.p_top.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Panel2_MouseDown);
            this.p_top.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Panel2_MouseMove);
            this.p_top.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Panel2_MouseUp);
            // 
            // l_exit
            // 
            this.l_exit.Location = new System.Drawing.Point(736, 1);
            this.l_exit.Name = "l_exit";
            this.l_exit.Size = new System.Drawing.Size(27, 23);
            this.l_exit.TabIndex = 10;
            this.l_exit.Tag = "1";
            this.l_exit.Text = "Ｘ";
            this.l_exit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.l_exit.Click += new System.EventHandler(this.L_exit_Click);
            this.l_exit.MouseEnter += new System.EventHandler(this.L_SizeChange_MouseEnter);
            this.l_exit.MouseLeave += new System.EventHandler(this.L_SizeChange_MouseLeave);
            // 
            // l_SizeChange
            // 
            this.l_SizeChange.Location = new System.Drawing.Point(710, 1);
            this.l_SizeChange.Name = "l_SizeChange";
            this.l_SizeChange.Size = new System.Drawing.Size(27, 23);
            this.l_SizeChange.TabIndex = 9;
            this.l_SizeChange.Tag = "0";
            this.l_SizeChange.Text = "△";
            this.l_SizeChange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.l_SizeChange.Click += new System.EventHandler(this.L_SizeChange_Click);
            this.l_SizeChange.MouseEnter += new System.EventHandler(this.L_SizeChange_MouseEnter);
            this.l_SizeChange.MouseLeave += new System.EventHandler(this.L_SizeChange_MouseLeave);
            // 
            // l_title
            // 
            this.l_title.AutoSize = true;
            this.l_title.Location = new System.Drawing.Point(11, 6);
            this.l_title.Name = "l_title";
            this.l_title.Size = new System.Drawing.Size(35, 12);
            this.l_title.TabIndex = 8;
            this.l_title.Text = "label1";
            // 
            // MS1
            // 
            this.MS1.Dock = System.Windows.Forms.DockStyle.None;
            this.MS1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fILEFToolStripMenuItem,
            this.oPTIONOToolStripMenuItem});
            this.MS1.Location = new System.Drawing.Point(4, 29);
            this.MS1.Name = "MS1";
            this.MS1.Size = new System.Drawing.Size(138, 24);
            this.MS1.TabIndex = 2;
            this.MS1.Text = "menuStrip1";
            // 
            // fILEFToolStripMenuItem
            // 
            this.fILEFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lOADToolStripMenuItem,
            this.saveSettingFileToolStripMenuItem,
            this.overWriteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitEToolStripMenuItem});
            this.fILEFToolStripMenuItem.Name = "fILEFToolStripMenuItem";
            this.fILEFToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.fILEFToolStripMenuItem.Text = "File (&F)";
            // 
            // lOADToolStripMenuItem
            // 
            this.lOADToolStripMenuItem.Name = "lOADToolStripMenuItem";
            this.lOADToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.lOADToolStripMenuItem.Text = "Load setting file (&L)";
            this.lOADToolStripMenuItem.Click += new System.EventHandler(this.LOADToolStripMenuItem_Click);
            // 
            // saveSettingFileToolStripMenuItem
            // 
            this.saveSettingFileToolStripMenuItem.Name = "saveSettingFileToolStripMenuItem";
            this.saveSettingFileToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.saveSettingFileToolStripMenuItem.Text = "Save setting file (&S)";
            this.saveSettingFileToolStripMenuItem.Click += new System.EventHandler(this.SaveSettingFileToolStripMenuItem_Click);
            // 
            // overWriteToolStripMenuItem
            // 
            this.overWriteToolStripMenuItem.Name = "overWriteToolStripMenuItem";
            this.overWriteToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.overWriteToolStripMenuItem.Text = "Over write (&O)";
            this.overWriteToolStripMenuItem.Click += new System.EventHandler(this.OverWriteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(172, 6);
            // 
            // exitEToolStripMenuItem
            // 
            this.exitEToolStripMenuItem.Name = "exitEToolStripMenuItem";
            this.exitEToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.exitEToolStripMenuItem.Text = "Exit (&E)";
            this.exitEToolStripMenuItem.Click += new System.EventHandler(this.ExitEToolStripMenuItem_Click);
            // 
            // oPTIONOToolStripMenuItem
            // 
            this.oPTIONOToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tAB文字数TToolStripMenuItem,
            this.IniValue_ToolStripMenuItem});
            this.oPTIONOToolStripMenuItem.Name = "oPTIONOToolStripMenuItem";
            this.oPTIONOToolStripMenuItem.Size = new System.Drawing.Size(76, 20);
            this.oPTIONOToolStripMenuItem.Text = "Option (&O)";
            // 
            // tAB文字数TToolStripMenuItem
            // 
            this.tAB文字数TToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MS_tab_2,
            this.MS_tab_3,
            this.MS_tab_4,
            this.MS_tab_5,
            this.MS_tab_6,
            this.MS_tab_7,
            this.MS_tab_8,
            this.MS_tab_9,
            this.MS_tab_10});
            this.tAB文字数TToolStripMenuItem.Name = "tAB文字数TToolStripMenuItem";
            this.tAB文字数TToolStripMenuItem.Size = new System.Drawing.Size(294, 22);
            this.tAB文字数TToolStripMenuItem.Text = "TAB と スペース文字数の対応 (&T)";
            // 
            // MS_tab_2
            // 
            this.MS_tab_2.Name = "MS_tab_2";
            this.MS_tab_2.Size = new System.Drawing.Size(86, 22);
            this.MS_tab_2.Tag = "";
            this.MS_tab_2.Text = "2";
            this.MS_tab_2.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            // 
            // MS_tab_3
            // 
            this.MS_tab_3.Name = "MS_tab_3";
            this.MS_tab_3.Size = new System.Drawing.Size(86, 22);
            this.MS_tab_3.Tag = "";
            this.MS_tab_3.Text = "3";
            this.MS_tab_3.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            // 
            // MS_tab_4
            // 
            this.MS_tab_4.Checked = true;
            this.MS_tab_4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MS_tab_4.Name = "MS_tab_4";
            this.MS_tab_4.Size = new System.Drawing.Size(86, 22);
            this.MS_tab_4.Tag = "";
            this.MS_tab_4.Text = "4";
            this.MS_tab_4.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            // 
            // MS_tab_5
            // 
            this.MS_tab_5.Name = "MS_tab_5";
            this.MS_tab_5.Size = new System.Drawing.Size(86, 22);
            this.MS_tab_5.Tag = "";
            this.MS_tab_5.Text = "5";
            this.MS_tab_5.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            // 
            // MS_tab_6
            // 
            this.MS_tab_6.Name = "MS_tab_6";
            this.MS_tab_6.Size = new System.Drawing.Size(86, 22);
            this.MS_tab_6.Text = "6";
            this.MS_tab_6.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            // 
            // MS_tab_7
            // 
            this.MS_tab_7.Name = "MS_tab_7";
            this.MS_tab_7.Size = new System.Drawing.Size(86, 22);
            this.MS_tab_7.Text = "7";
            this.MS_tab_7.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            // 
            // MS_tab_8
            // 
            this.MS_tab_8.Name = "MS_tab_8";
            this.MS_tab_8.Size = new System.Drawing.Size(86, 22);
            this.MS_tab_8.Text = "8";
            this.MS_tab_8.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            // 
            // MS_tab_9
            // 
            this.MS_tab_9.Name = "MS_tab_9";
            this.MS_tab_9.Size = new System.Drawing.Size(86, 22);
            this.MS_tab_9.Text = "9";
            this.MS_tab_9.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            // 
            // MS_tab_10
            // 
            this.MS_tab_10.Name = "MS_tab_10";
            this.MS_tab_10.Size = new System.Drawing.Size(86, 22);
            this.MS_tab_10.Text = "10";
            this.MS_tab_10.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            // 
            // IniValue_ToolStripMenuItem
            // 
            this.IniValue_ToolStripMenuItem.Name = "IniValue_ToolStripMenuItem";
            this.IniValue_ToolStripMenuItem.Size = new System.Drawing.Size(294, 22);
            this.IniValue_ToolStripMenuItem.Text = "ファイルごとの初期設定値まとめ資料出力 (&M)";
            this.IniValue_ToolStripMenuItem.Click += new System.EventHandler(this.IniValue_ToolStripMenuItem_Click);
            // 
            // p_back
            // 
            this.p_back.BackColor = System.Drawing.SystemColors.Control;
            this.p_back.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_back.Location = new System.Drawing.Point(730, 29);
            this.p_back.Name = "p_back";
            this.p_back.Size = new System.Drawing.Size(29, 39);
            this.p_back.TabIndex = 8;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(764, 414);
            this.Controls.Add(this.p_top);
            this.Controls.Add(this.dgv1);
            this.Controls.Add(this.MS1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.p_back);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MS1;
            this.Name = "Form1";
            this.Text = "Sample Generater";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).EndInit();
            this.p_top.ResumeLayout(false);
            this.p_top.PerformLayout();
            this.MS1.ResumeLayout(false);
            this.MS1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.FolderBrowserDialog fbd;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bt_SelFolder;
        private System.Windows.Forms.OpenFileDialog OPD1;
        private System.Windows.Forms.SaveFileDialog SFD1;
        private System.Windows.Forms.DataGridView dgv1;
        private System.Windows.Forms.TextBox tb_folder;
        private System.Windows.Forms.TextBox tb_save;
        private System.Windows.Forms.Button bt_SaveFolder;
        private System.Windows.Forms.Panel p_top;
        private System.Windows.Forms.TextBox tb_LimitValue;
        private System.Windows.Forms.Button bt_FimeName;
        private System.Windows.Forms.Label l_title;
        private System.Windows.Forms.MenuStrip MS1;
        private System.Windows.Forms.Panel p_back;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label l_SizeChange;
        private System.Windows.Forms.Label l_exit;
        private System.Windows.Forms.ToolStripMenuItem fILEFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lOADToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSettingFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem overWriteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oPTIONOToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tAB文字数TToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MS_tab_2;
        private System.Windows.Forms.ToolStripMenuItem MS_tab_3;
        private System.Windows.Forms.ToolStripMenuItem MS_tab_4;
        private System.Windows.Forms.ToolStripMenuItem MS_tab_5;
        private System.Windows.Forms.ToolStripMenuItem MS_tab_6;
        private System.Windows.Forms.ToolStripMenuItem MS_tab_7;
        private System.Windows.Forms.ToolStripMenuItem MS_tab_8;
        private System.Windows.Forms.ToolStripMenuItem MS_tab_9;
        private System.Windows.Forms.ToolStripMenuItem MS_tab_10;
        private System.Windows.Forms.Button bt_UpDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_dell;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_status;
        public System.Windows.Forms.Button bt_genelate;
        private System.Windows.Forms.ToolStripMenuItem IniValue_ToolStripMenuItem;
    }
}
