namespace ZENRALIX
{
    partial class Form2
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.l_ax = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ck_ExControl = new System.Windows.Forms.CheckBox();
            this.p_ex = new System.Windows.Forms.Panel();
            this.l_ExLebel = new System.Windows.Forms.Label();
            this.cb_ExLebel = new System.Windows.Forms.ComboBox();
            this.cb_PortNo_Ex = new System.Windows.Forms.ComboBox();
            this.l_port_name_ex = new System.Windows.Forms.Label();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.bt_save = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_zk_p3 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_zk_p2 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cb_zk_p1 = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cb_zk_p0 = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cb_sencer = new System.Windows.Forms.ComboBox();
            this.l_sencer = new System.Windows.Forms.Label();
            this.l_InLebel = new System.Windows.Forms.Label();
            this.cb_InLebel = new System.Windows.Forms.ComboBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.ck_CdwControl = new System.Windows.Forms.CheckBox();
            this.p_cdw = new System.Windows.Forms.Panel();
            this.cb_DelayCurrent = new System.Windows.Forms.ComboBox();
            this.l_DelayCurrent = new System.Windows.Forms.Label();
            this.cb_DelayStart = new System.Windows.Forms.ComboBox();
            this.l_DelayStart = new System.Windows.Forms.Label();
            this.l_CdwLebel = new System.Windows.Forms.Label();
            this.cb_CdwLebel = new System.Windows.Forms.ComboBox();
            this.cb_PortNo_Cdw = new System.Windows.Forms.ComboBox();
            this.l_port_name_cdw = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ck_InvertDirection = new System.Windows.Forms.CheckBox();
            this.l_InFilter = new System.Windows.Forms.Label();
            this.cb_InFilter = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.p_ex.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.p_cdw.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // l_ax
            // 
            this.l_ax.AutoSize = true;
            this.l_ax.Location = new System.Drawing.Point(5, 6);
            this.l_ax.Name = "l_ax";
            this.l_ax.Size = new System.Drawing.Size(39, 12);
            this.l_ax.TabIndex = 0;
            this.l_ax.Text = "X-axis";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.ck_ExControl);
            this.panel1.Controls.Add(this.p_ex);
            this.panel1.Location = new System.Drawing.Point(320, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(145, 118);
            this.panel1.TabIndex = 1;
            // 
            // ck_ExControl
            // 
            this.ck_ExControl.AutoSize = true;
            this.ck_ExControl.Location = new System.Drawing.Point(3, 3);
            this.ck_ExControl.Name = "ck_ExControl";
            this.ck_ExControl.Size = new System.Drawing.Size(100, 16);
            this.ck_ExControl.TabIndex = 1;
            this.ck_ExControl.Tag = "0";
            this.ck_ExControl.Text = "励磁制御を行う";
            this.ck_ExControl.UseVisualStyleBackColor = true;
            this.ck_ExControl.CheckedChanged += new System.EventHandler(this.ck_ExControl_CheckedChanged);
            this.ck_ExControl.Click += new System.EventHandler(this.Ck_ExControl_Click);
            this.ck_ExControl.MouseHover += new System.EventHandler(this.Ck_ExControl_MouseHover);
            // 
            // p_ex
            // 
            this.p_ex.Controls.Add(this.l_ExLebel);
            this.p_ex.Controls.Add(this.cb_ExLebel);
            this.p_ex.Controls.Add(this.cb_PortNo_Ex);
            this.p_ex.Controls.Add(this.l_port_name_ex);
            this.p_ex.Location = new System.Drawing.Point(19, 20);
            this.p_ex.Name = "p_ex";
            this.p_ex.Size = new System.Drawing.Size(121, 89);
            this.p_ex.TabIndex = 0;
            // 
            // l_ExLebel
            // 
            this.l_ExLebel.AutoSize = true;
            this.l_ExLebel.Location = new System.Drawing.Point(3, 47);
            this.l_ExLebel.Name = "l_ExLebel";
            this.l_ExLebel.Size = new System.Drawing.Size(81, 12);
            this.l_ExLebel.TabIndex = 6;
            this.l_ExLebel.Text = "励磁オンの論理";
            // 
            // cb_ExLebel
            // 
            this.cb_ExLebel.FormattingEnabled = true;
            this.cb_ExLebel.Items.AddRange(new object[] {
            "Low",
            "High"});
            this.cb_ExLebel.Location = new System.Drawing.Point(27, 62);
            this.cb_ExLebel.Name = "cb_ExLebel";
            this.cb_ExLebel.Size = new System.Drawing.Size(87, 20);
            this.cb_ExLebel.TabIndex = 5;
            this.cb_ExLebel.Tag = "1";
            this.cb_ExLebel.SelectionChangeCommitted += new System.EventHandler(this.Cb_PortNo_Ex_SelectionChangeCommitted);
            // 
            // cb_PortNo_Ex
            // 
            this.cb_PortNo_Ex.FormattingEnabled = true;
            this.cb_PortNo_Ex.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cb_PortNo_Ex.Location = new System.Drawing.Point(27, 19);
            this.cb_PortNo_Ex.Name = "cb_PortNo_Ex";
            this.cb_PortNo_Ex.Size = new System.Drawing.Size(64, 20);
            this.cb_PortNo_Ex.TabIndex = 4;
            this.cb_PortNo_Ex.Tag = "0";
            this.cb_PortNo_Ex.SelectionChangeCommitted += new System.EventHandler(this.Cb_PortNo_Ex_SelectionChangeCommitted);
            // 
            // l_port_name_ex
            // 
            this.l_port_name_ex.AutoSize = true;
            this.l_port_name_ex.Location = new System.Drawing.Point(5, 5);
            this.l_port_name_ex.Name = "l_port_name_ex";
            this.l_port_name_ex.Size = new System.Drawing.Size(57, 12);
            this.l_port_name_ex.TabIndex = 2;
            this.l_port_name_ex.Text = "ポート番号";
            // 
            // bt_cancel
            // 
            this.bt_cancel.Location = new System.Drawing.Point(225, 305);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(102, 23);
            this.bt_cancel.TabIndex = 2;
            this.bt_cancel.Text = "cancel";
            this.bt_cancel.UseVisualStyleBackColor = true;
            this.bt_cancel.Click += new System.EventHandler(this.bt_cancel_Click);
            // 
            // bt_save
            // 
            this.bt_save.Location = new System.Drawing.Point(349, 305);
            this.bt_save.Name = "bt_save";
            this.bt_save.Size = new System.Drawing.Size(117, 23);
            this.bt_save.TabIndex = 3;
            this.bt_save.Text = "Exit";
            this.bt_save.UseVisualStyleBackColor = true;
            this.bt_save.Click += new System.EventHandler(this.bt_save_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.cb_zk_p3);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.cb_zk_p2);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.cb_zk_p1);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.cb_zk_p0);
            this.panel2.Location = new System.Drawing.Point(7, 25);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(132, 118);
            this.panel2.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 25;
            this.label2.Text = "PORT-3";
            // 
            // cb_zk_p3
            // 
            this.cb_zk_p3.AutoCompleteCustomSource.AddRange(new string[] {
            "入力",
            "出力"});
            this.cb_zk_p3.FormattingEnabled = true;
            this.cb_zk_p3.Items.AddRange(new object[] {
            "入力",
            "出力"});
            this.cb_zk_p3.Location = new System.Drawing.Point(57, 88);
            this.cb_zk_p3.Name = "cb_zk_p3";
            this.cb_zk_p3.Size = new System.Drawing.Size(59, 20);
            this.cb_zk_p3.TabIndex = 26;
            this.cb_zk_p3.Tag = "3";
            this.cb_zk_p3.SelectionChangeCommitted += new System.EventHandler(this.Cb_zk_p0_SelectionChangeCommitted);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 12);
            this.label3.TabIndex = 23;
            this.label3.Text = "PORT-2";
            // 
            // cb_zk_p2
            // 
            this.cb_zk_p2.AutoCompleteCustomSource.AddRange(new string[] {
            "入力",
            "出力"});
            this.cb_zk_p2.FormattingEnabled = true;
            this.cb_zk_p2.Items.AddRange(new object[] {
            "入力",
            "出力"});
            this.cb_zk_p2.Location = new System.Drawing.Point(57, 62);
            this.cb_zk_p2.Name = "cb_zk_p2";
            this.cb_zk_p2.Size = new System.Drawing.Size(59, 20);
            this.cb_zk_p2.TabIndex = 24;
            this.cb_zk_p2.Tag = "2";
            this.cb_zk_p2.SelectionChangeCommitted += new System.EventHandler(this.Cb_zk_p0_SelectionChangeCommitted);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "PORT-1";
            // 
            // cb_zk_p1
            // 
            this.cb_zk_p1.AutoCompleteCustomSource.AddRange(new string[] {
            "入力",
            "出力"});
            this.cb_zk_p1.FormattingEnabled = true;
            this.cb_zk_p1.Items.AddRange(new object[] {
            "入力",
            "出力"});
            this.cb_zk_p1.Location = new System.Drawing.Point(57, 34);
            this.cb_zk_p1.Name = "cb_zk_p1";
            this.cb_zk_p1.Size = new System.Drawing.Size(59, 20);
            this.cb_zk_p1.TabIndex = 22;
            this.cb_zk_p1.Tag = "1";
            this.cb_zk_p1.SelectionChangeCommitted += new System.EventHandler(this.Cb_zk_p0_SelectionChangeCommitted);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 12);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 12);
            this.label7.TabIndex = 19;
            this.label7.Text = "PORT-0";
            // 
            // cb_zk_p0
            // 
            this.cb_zk_p0.AutoCompleteCustomSource.AddRange(new string[] {
            "入力",
            "出力"});
            this.cb_zk_p0.FormattingEnabled = true;
            this.cb_zk_p0.Items.AddRange(new object[] {
            "入力",
            "出力"});
            this.cb_zk_p0.Location = new System.Drawing.Point(57, 8);
            this.cb_zk_p0.Name = "cb_zk_p0";
            this.cb_zk_p0.Size = new System.Drawing.Size(59, 20);
            this.cb_zk_p0.TabIndex = 20;
            this.cb_zk_p0.Tag = "0";
            this.cb_zk_p0.SelectionChangeCommitted += new System.EventHandler(this.Cb_zk_p0_SelectionChangeCommitted);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.l_InFilter);
            this.panel3.Controls.Add(this.cb_InFilter);
            this.panel3.Controls.Add(this.cb_sencer);
            this.panel3.Controls.Add(this.l_sencer);
            this.panel3.Controls.Add(this.l_InLebel);
            this.panel3.Controls.Add(this.cb_InLebel);
            this.panel3.Location = new System.Drawing.Point(142, 25);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(176, 118);
            this.panel3.TabIndex = 37;
            // 
            // cb_sencer
            // 
            this.cb_sencer.FormattingEnabled = true;
            this.cb_sencer.Items.AddRange(new object[] {
            "PORT-0",
            "PORT-1",
            "PORT-2",
            "PORT-3"});
            this.cb_sencer.Location = new System.Drawing.Point(27, 16);
            this.cb_sencer.Name = "cb_sencer";
            this.cb_sencer.Size = new System.Drawing.Size(89, 20);
            this.cb_sencer.TabIndex = 32;
            this.cb_sencer.Tag = "100";
            // 
            // l_sencer
            // 
            this.l_sencer.AutoSize = true;
            this.l_sencer.Location = new System.Drawing.Point(5, 4);
            this.l_sencer.Name = "l_sencer";
            this.l_sencer.Size = new System.Drawing.Size(68, 12);
            this.l_sencer.TabIndex = 31;
            this.l_sencer.Tag = "0";
            this.l_sencer.Text = "センサー選択";
            this.l_sencer.MouseHover += new System.EventHandler(this.L_sencer_MouseHover);
            // 
            // l_InLebel
            // 
            this.l_InLebel.AutoSize = true;
            this.l_InLebel.Location = new System.Drawing.Point(3, 42);
            this.l_InLebel.Name = "l_InLebel";
            this.l_InLebel.Size = new System.Drawing.Size(120, 12);
            this.l_InLebel.TabIndex = 30;
            this.l_InLebel.Tag = "1";
            this.l_InLebel.Text = "センサー信号のオン論理";
            this.l_InLebel.MouseHover += new System.EventHandler(this.L_InLebel_MouseHover);
            // 
            // cb_InLebel
            // 
            this.cb_InLebel.FormattingEnabled = true;
            this.cb_InLebel.Items.AddRange(new object[] {
            "Low",
            "High"});
            this.cb_InLebel.Location = new System.Drawing.Point(29, 56);
            this.cb_InLebel.Name = "cb_InLebel";
            this.cb_InLebel.Size = new System.Drawing.Size(87, 20);
            this.cb_InLebel.TabIndex = 29;
            this.cb_InLebel.Tag = "101";
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.ck_CdwControl);
            this.panel4.Controls.Add(this.p_cdw);
            this.panel4.Location = new System.Drawing.Point(7, 149);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(458, 118);
            this.panel4.TabIndex = 38;
            // 
            // ck_CdwControl
            // 
            this.ck_CdwControl.AutoSize = true;
            this.ck_CdwControl.Location = new System.Drawing.Point(3, 3);
            this.ck_CdwControl.Name = "ck_CdwControl";
            this.ck_CdwControl.Size = new System.Drawing.Size(138, 16);
            this.ck_CdwControl.TabIndex = 5;
            this.ck_CdwControl.Tag = "1";
            this.ck_CdwControl.Text = "カレントダウン制御を行う";
            this.ck_CdwControl.UseVisualStyleBackColor = true;
            this.ck_CdwControl.CheckedChanged += new System.EventHandler(this.ck_CdwControl_CheckedChanged_1);
            this.ck_CdwControl.Click += new System.EventHandler(this.Ck_ExControl_Click);
            this.ck_CdwControl.MouseHover += new System.EventHandler(this.Ck_CdwControl_MouseHover);
            // 
            // p_cdw
            // 
            this.p_cdw.Controls.Add(this.cb_DelayCurrent);
            this.p_cdw.Controls.Add(this.l_DelayCurrent);
            this.p_cdw.Controls.Add(this.cb_DelayStart);
            this.p_cdw.Controls.Add(this.l_DelayStart);
            this.p_cdw.Controls.Add(this.l_CdwLebel);
            this.p_cdw.Controls.Add(this.cb_CdwLebel);
            this.p_cdw.Controls.Add(this.cb_PortNo_Cdw);
            this.p_cdw.Controls.Add(this.l_port_name_cdw);
            this.p_cdw.Location = new System.Drawing.Point(18, 21);
            this.p_cdw.Name = "p_cdw";
            this.p_cdw.Size = new System.Drawing.Size(435, 89);
            this.p_cdw.TabIndex = 4;
            // 
            // cb_DelayCurrent
            // 
            this.cb_DelayCurrent.FormattingEnabled = true;
            this.cb_DelayCurrent.Items.AddRange(new object[] {
            "93  ---  100 ms",
            "186  ---  200 ms",
            "373  ---  400 ms",
            "746  ---  800 ms"});
            this.cb_DelayCurrent.Location = new System.Drawing.Point(161, 61);
            this.cb_DelayCurrent.Name = "cb_DelayCurrent";
            this.cb_DelayCurrent.Size = new System.Drawing.Size(121, 20);
            this.cb_DelayCurrent.TabIndex = 10;
            this.cb_DelayCurrent.Tag = "13";
            this.cb_DelayCurrent.SelectionChangeCommitted += new System.EventHandler(this.Cb_PortNo_Ex_SelectionChangeCommitted);
            // 
            // l_DelayCurrent
            // 
            this.l_DelayCurrent.AutoSize = true;
            this.l_DelayCurrent.Location = new System.Drawing.Point(139, 46);
            this.l_DelayCurrent.Name = "l_DelayCurrent";
            this.l_DelayCurrent.Size = new System.Drawing.Size(192, 12);
            this.l_DelayCurrent.TabIndex = 9;
            this.l_DelayCurrent.Text = "Delay from stop to current reduction";
            this.l_DelayCurrent.MouseHover += new System.EventHandler(this.L_DelayCurrent_MouseHover);
            // 
            // cb_DelayStart
            // 
            this.cb_DelayStart.FormattingEnabled = true;
            this.cb_DelayStart.Items.AddRange(new object[] {
            "1.4  ---  1.6 ms",
            "11  ---  13ms",
            "96  ---  100 ms",
            "373  ---  400 ms"});
            this.cb_DelayStart.Location = new System.Drawing.Point(161, 19);
            this.cb_DelayStart.Name = "cb_DelayStart";
            this.cb_DelayStart.Size = new System.Drawing.Size(121, 20);
            this.cb_DelayStart.TabIndex = 8;
            this.cb_DelayStart.Tag = "12";
            this.cb_DelayStart.SelectionChangeCommitted += new System.EventHandler(this.Cb_PortNo_Ex_SelectionChangeCommitted);
            // 
            // l_DelayStart
            // 
            this.l_DelayStart.AutoSize = true;
            this.l_DelayStart.Location = new System.Drawing.Point(139, 5);
            this.l_DelayStart.Name = "l_DelayStart";
            this.l_DelayStart.Size = new System.Drawing.Size(117, 12);
            this.l_DelayStart.TabIndex = 7;
            this.l_DelayStart.Text = "スタートまでの遅延時間";
            this.l_DelayStart.MouseHover += new System.EventHandler(this.L_DelayStart_MouseHover);
            // 
            // l_CdwLebel
            // 
            this.l_CdwLebel.AutoSize = true;
            this.l_CdwLebel.Location = new System.Drawing.Point(3, 46);
            this.l_CdwLebel.Name = "l_CdwLebel";
            this.l_CdwLebel.Size = new System.Drawing.Size(101, 12);
            this.l_CdwLebel.TabIndex = 6;
            this.l_CdwLebel.Text = "カレントダウンの論理";
            // 
            // cb_CdwLebel
            // 
            this.cb_CdwLebel.FormattingEnabled = true;
            this.cb_CdwLebel.Items.AddRange(new object[] {
            "Low",
            "High"});
            this.cb_CdwLebel.Location = new System.Drawing.Point(27, 61);
            this.cb_CdwLebel.Name = "cb_CdwLebel";
            this.cb_CdwLebel.Size = new System.Drawing.Size(87, 20);
            this.cb_CdwLebel.TabIndex = 5;
            this.cb_CdwLebel.Tag = "11";
            this.cb_CdwLebel.SelectionChangeCommitted += new System.EventHandler(this.Cb_PortNo_Ex_SelectionChangeCommitted);
            // 
            // cb_PortNo_Cdw
            // 
            this.cb_PortNo_Cdw.FormattingEnabled = true;
            this.cb_PortNo_Cdw.Items.AddRange(new object[] {
            "1",
            "3"});
            this.cb_PortNo_Cdw.Location = new System.Drawing.Point(27, 19);
            this.cb_PortNo_Cdw.Name = "cb_PortNo_Cdw";
            this.cb_PortNo_Cdw.Size = new System.Drawing.Size(64, 20);
            this.cb_PortNo_Cdw.TabIndex = 4;
            this.cb_PortNo_Cdw.Tag = "10";
            this.cb_PortNo_Cdw.SelectionChangeCommitted += new System.EventHandler(this.Cb_PortNo_Ex_SelectionChangeCommitted);
            // 
            // l_port_name_cdw
            // 
            this.l_port_name_cdw.AutoSize = true;
            this.l_port_name_cdw.Location = new System.Drawing.Point(5, 5);
            this.l_port_name_cdw.Name = "l_port_name_cdw";
            this.l_port_name_cdw.Size = new System.Drawing.Size(57, 12);
            this.l_port_name_cdw.TabIndex = 2;
            this.l_port_name_cdw.Text = "ポート番号";
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.ck_InvertDirection);
            this.panel5.Location = new System.Drawing.Point(7, 273);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(458, 26);
            this.panel5.TabIndex = 39;
            // 
            // ck_InvertDirection
            // 
            this.ck_InvertDirection.AutoSize = true;
            this.ck_InvertDirection.Location = new System.Drawing.Point(3, 5);
            this.ck_InvertDirection.Name = "ck_InvertDirection";
            this.ck_InvertDirection.Size = new System.Drawing.Size(163, 16);
            this.ck_InvertDirection.TabIndex = 0;
            this.ck_InvertDirection.Text = "出力パルスの方向を反転する";
            this.ck_InvertDirection.UseVisualStyleBackColor = true;
            // 
            // l_InFilter
            // 
            this.l_InFilter.AutoSize = true;
            this.l_InFilter.Location = new System.Drawing.Point(5, 80);
            this.l_InFilter.Name = "l_InFilter";
            this.l_InFilter.Size = new System.Drawing.Size(65, 12);
            this.l_InFilter.TabIndex = 34;
            this.l_InFilter.Tag = "1";
            this.l_InFilter.Text = "ノイズフィルタ";
            // 
            // cb_InFilter
            // 
            this.cb_InFilter.FormattingEnabled = true;
            this.cb_InFilter.Items.AddRange(new object[] {
            "0.3μ秒以下を無視",
            "1.2m秒以下を無視",
            "9m秒以下を無視",
            "39m秒以下を無視"});
            this.cb_InFilter.Location = new System.Drawing.Point(31, 93);
            this.cb_InFilter.Name = "cb_InFilter";
            this.cb_InFilter.Size = new System.Drawing.Size(140, 20);
            this.cb_InFilter.TabIndex = 33;
            this.cb_InFilter.Tag = "101";
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 336);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.bt_save);
            this.Controls.Add(this.bt_cancel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.l_ax);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Form2";
            this.Text = "PORT 詳細設定";
            this.Activated += new System.EventHandler(this.Form2_Activated);
            this.Load += new System.EventHandler(this.Form2_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.p_ex.ResumeLayout(false);
            this.p_ex.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.p_cdw.ResumeLayout(false);
            this.p_cdw.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bt_cancel;
        private System.Windows.Forms.Button bt_save;
        public System.Windows.Forms.Label l_ax;
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox cb_zk_p3;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox cb_zk_p2;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.ComboBox cb_zk_p1;
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.ComboBox cb_zk_p0;
        private System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.ComboBox cb_sencer;
        public System.Windows.Forms.Label l_sencer;
        public System.Windows.Forms.Label l_InLebel;
        public System.Windows.Forms.ComboBox cb_InLebel;
        public System.Windows.Forms.Label l_port_name_ex;
        private System.Windows.Forms.Panel panel4;
        public System.Windows.Forms.CheckBox ck_CdwControl;
        public System.Windows.Forms.CheckBox ck_ExControl;
        public System.Windows.Forms.Panel p_ex;
        public System.Windows.Forms.Panel p_cdw;
        public System.Windows.Forms.Label l_ExLebel;
        public System.Windows.Forms.ComboBox cb_ExLebel;
        public System.Windows.Forms.ComboBox cb_PortNo_Ex;
        public System.Windows.Forms.Label l_CdwLebel;
        public System.Windows.Forms.ComboBox cb_CdwLebel;
        public System.Windows.Forms.ComboBox cb_PortNo_Cdw;
        public System.Windows.Forms.Label l_port_name_cdw;
        public System.Windows.Forms.Label l_DelayCurrent;
        public System.Windows.Forms.Label l_DelayStart;
        public System.Windows.Forms.ComboBox cb_DelayCurrent;
        public System.Windows.Forms.ComboBox cb_DelayStart;
        private System.Windows.Forms.Panel panel5;
        public System.Windows.Forms.CheckBox ck_InvertDirection;
        public System.Windows.Forms.Label l_InFilter;
        public System.Windows.Forms.ComboBox cb_InFilter;

    }
}
