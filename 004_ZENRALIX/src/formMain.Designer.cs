using System;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Resources;

using System.Windows;
using System.Windows.Forms;
using System.Drawing;

namespace ZENRALIX
{
	/// <summary>
	/// アプリケーションのメイン フォームを表します。
	/// </summary>
	public partial class formMain : System.Windows.Forms.Form
	{
		#region Windows フォーム デザイナで生成されたコード 

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formMain));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.MM00_00 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM00_02 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM00_03 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM01_00 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM01_07 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM01_08 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM01_09 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM01_10 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM01_11 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM01_12 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM02_00 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM02_01 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM02_11 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM02_12 = new System.Windows.Forms.ToolStripMenuItem();
			this.MM02_03 = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.od1 = new System.Windows.Forms.OpenFileDialog();
			this.sd1 = new System.Windows.Forms.SaveFileDialog();
			this.MM10_00 = new System.Windows.Forms.Label();
			this.prmv_nlx = new System.Windows.Forms.Label();
			this.prmv_lx = new System.Windows.Forms.Label();
			this.prfl_nlx = new System.Windows.Forms.Label();
			this.prfl_lx = new System.Windows.Forms.Label();
			this.prfh_nlx = new System.Windows.Forms.Label();
			this.prfh_lx = new System.Windows.Forms.Label();
			this.prur_nlx = new System.Windows.Forms.Label();
			this.prur_lx = new System.Windows.Forms.Label();
			this.prdr_nlx = new System.Windows.Forms.Label();
			this.prdr_lx = new System.Windows.Forms.Label();
			this.prmg_nlx = new System.Windows.Forms.Label();
			this.prmg_lx = new System.Windows.Forms.Label();
			this.prdp_nlx = new System.Windows.Forms.Label();
			this.prdp_lx = new System.Windows.Forms.Label();
			this.prmd_nlx = new System.Windows.Forms.Label();
			this.prmd_lx = new System.Windows.Forms.Label();
			this.renv1_nlx = new System.Windows.Forms.Label();
			this.renv1_lx = new System.Windows.Forms.Label();
			this.rirq_nlx = new System.Windows.Forms.Label();
			this.rirq_lx = new System.Windows.Forms.Label();
			this.renv2_nlx = new System.Windows.Forms.Label();
			this.renv2_lx = new System.Windows.Forms.Label();
			this.prmv_tx = new System.Windows.Forms.TextBox();
			this.prfl_tx = new System.Windows.Forms.TextBox();
			this.prfh_tx = new System.Windows.Forms.TextBox();
			this.prur_tx = new System.Windows.Forms.TextBox();
			this.prdr_tx = new System.Windows.Forms.TextBox();
			this.prdp_tx = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel8 = new System.Windows.Forms.Panel();
			this.bt_Advanced_X = new System.Windows.Forms.Button();
			this.port_u_x_0 = new System.Windows.Forms.Label();
			this.port_u_x_1 = new System.Windows.Forms.Label();
			this.port_u_x_2 = new System.Windows.Forms.Label();
			this.port_u_x_3 = new System.Windows.Forms.Label();
			this.port_k_x_0 = new System.Windows.Forms.Label();
			this.port_k_x_1 = new System.Windows.Forms.Label();
			this.port_k_x_2 = new System.Windows.Forms.Label();
			this.port_k_x_3 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label98 = new System.Windows.Forms.Label();
			this.label99 = new System.Windows.Forms.Label();
			this.label100 = new System.Windows.Forms.Label();
			this.label101 = new System.Windows.Forms.Label();
			this.port_x_0 = new System.Windows.Forms.Label();
			this.port_x_1 = new System.Windows.Forms.Label();
			this.port_x_2 = new System.Windows.Forms.Label();
			this.port_x_3 = new System.Windows.Forms.Label();
			this.label114 = new System.Windows.Forms.Label();
			this.bt_defo_x = new System.Windows.Forms.Button();
			this.rirq_tx = new System.Windows.Forms.TextBox();
			this.renv2_tx = new System.Windows.Forms.TextBox();
			this.renv1_tx = new System.Windows.Forms.TextBox();
			this.prmg_tx = new System.Windows.Forms.TextBox();
			this.prmd_tx = new System.Windows.Forms.TextBox();
			this.bt_exit = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.bt_Advanced_Y = new System.Windows.Forms.Button();
			this.label152 = new System.Windows.Forms.Label();
			this.label153 = new System.Windows.Forms.Label();
			this.label154 = new System.Windows.Forms.Label();
			this.port_k_y_0 = new System.Windows.Forms.Label();
			this.port_k_y_1 = new System.Windows.Forms.Label();
			this.port_k_y_2 = new System.Windows.Forms.Label();
			this.port_k_y_3 = new System.Windows.Forms.Label();
			this.port_u_y_0 = new System.Windows.Forms.Label();
			this.port_u_y_1 = new System.Windows.Forms.Label();
			this.port_u_y_2 = new System.Windows.Forms.Label();
			this.port_u_y_3 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.port_y_0 = new System.Windows.Forms.Label();
			this.port_y_1 = new System.Windows.Forms.Label();
			this.port_y_2 = new System.Windows.Forms.Label();
			this.port_y_3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.bt_defo_y = new System.Windows.Forms.Button();
			this.rirq_ty = new System.Windows.Forms.TextBox();
			this.renv2_ty = new System.Windows.Forms.TextBox();
			this.renv1_ty = new System.Windows.Forms.TextBox();
			this.prmg_ty = new System.Windows.Forms.TextBox();
			this.prmd_ty = new System.Windows.Forms.TextBox();
			this.prdp_ty = new System.Windows.Forms.TextBox();
			this.prdr_ty = new System.Windows.Forms.TextBox();
			this.prur_ty = new System.Windows.Forms.TextBox();
			this.prfh_ty = new System.Windows.Forms.TextBox();
			this.prfl_ty = new System.Windows.Forms.TextBox();
			this.prmv_ty = new System.Windows.Forms.TextBox();
			this.renv2_ly = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.rirq_ly = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.renv1_ly = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.prmd_ly = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.prdp_ly = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.prmg_ly = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.prdr_ly = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.prur_ly = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.prfh_ly = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.prfl_ly = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.prmv_ly = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.MM10_00y = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.bt_Advanced_Z = new System.Windows.Forms.Button();
			this.label155 = new System.Windows.Forms.Label();
			this.label156 = new System.Windows.Forms.Label();
			this.label157 = new System.Windows.Forms.Label();
			this.port_k_z_0 = new System.Windows.Forms.Label();
			this.port_k_z_1 = new System.Windows.Forms.Label();
			this.port_k_z_2 = new System.Windows.Forms.Label();
			this.port_k_z_3 = new System.Windows.Forms.Label();
			this.port_u_z_0 = new System.Windows.Forms.Label();
			this.port_u_z_1 = new System.Windows.Forms.Label();
			this.port_u_z_2 = new System.Windows.Forms.Label();
			this.port_u_z_3 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label37 = new System.Windows.Forms.Label();
			this.label39 = new System.Windows.Forms.Label();
			this.label41 = new System.Windows.Forms.Label();
			this.port_z_0 = new System.Windows.Forms.Label();
			this.port_z_1 = new System.Windows.Forms.Label();
			this.port_z_2 = new System.Windows.Forms.Label();
			this.port_z_3 = new System.Windows.Forms.Label();
			this.label66 = new System.Windows.Forms.Label();
			this.bt_defo_z = new System.Windows.Forms.Button();
			this.rirq_tz = new System.Windows.Forms.TextBox();
			this.renv2_tz = new System.Windows.Forms.TextBox();
			this.renv1_tz = new System.Windows.Forms.TextBox();
			this.prmg_tz = new System.Windows.Forms.TextBox();
			this.prmd_tz = new System.Windows.Forms.TextBox();
			this.prdp_tz = new System.Windows.Forms.TextBox();
			this.prdr_tz = new System.Windows.Forms.TextBox();
			this.prur_tz = new System.Windows.Forms.TextBox();
			this.prfh_tz = new System.Windows.Forms.TextBox();
			this.prfl_tz = new System.Windows.Forms.TextBox();
			this.prmv_tz = new System.Windows.Forms.TextBox();
			this.renv2_lz = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.rirq_lz = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.renv1_lz = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.prmd_lz = new System.Windows.Forms.Label();
			this.label48 = new System.Windows.Forms.Label();
			this.prdp_lz = new System.Windows.Forms.Label();
			this.label50 = new System.Windows.Forms.Label();
			this.prmg_lz = new System.Windows.Forms.Label();
			this.label52 = new System.Windows.Forms.Label();
			this.prdr_lz = new System.Windows.Forms.Label();
			this.label54 = new System.Windows.Forms.Label();
			this.prur_lz = new System.Windows.Forms.Label();
			this.label56 = new System.Windows.Forms.Label();
			this.prfh_lz = new System.Windows.Forms.Label();
			this.label58 = new System.Windows.Forms.Label();
			this.prfl_lz = new System.Windows.Forms.Label();
			this.label60 = new System.Windows.Forms.Label();
			this.prmv_lz = new System.Windows.Forms.Label();
			this.label62 = new System.Windows.Forms.Label();
			this.MM10_00z = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel7 = new System.Windows.Forms.Panel();
			this.bt_Advanced_U = new System.Windows.Forms.Button();
			this.port_k_u_0 = new System.Windows.Forms.Label();
			this.port_k_u_1 = new System.Windows.Forms.Label();
			this.port_k_u_2 = new System.Windows.Forms.Label();
			this.port_k_u_3 = new System.Windows.Forms.Label();
			this.port_u_u_0 = new System.Windows.Forms.Label();
			this.port_u_u_1 = new System.Windows.Forms.Label();
			this.port_u_u_2 = new System.Windows.Forms.Label();
			this.port_u_u_3 = new System.Windows.Forms.Label();
			this.label86 = new System.Windows.Forms.Label();
			this.label88 = new System.Windows.Forms.Label();
			this.label90 = new System.Windows.Forms.Label();
			this.label68 = new System.Windows.Forms.Label();
			this.label70 = new System.Windows.Forms.Label();
			this.label72 = new System.Windows.Forms.Label();
			this.label74 = new System.Windows.Forms.Label();
			this.port_u_0 = new System.Windows.Forms.Label();
			this.port_u_1 = new System.Windows.Forms.Label();
			this.port_u_2 = new System.Windows.Forms.Label();
			this.port_u_3 = new System.Windows.Forms.Label();
			this.label97 = new System.Windows.Forms.Label();
			this.bt_defo_u = new System.Windows.Forms.Button();
			this.rirq_tu = new System.Windows.Forms.TextBox();
			this.renv2_tu = new System.Windows.Forms.TextBox();
			this.renv1_tu = new System.Windows.Forms.TextBox();
			this.prmg_tu = new System.Windows.Forms.TextBox();
			this.prmd_tu = new System.Windows.Forms.TextBox();
			this.prdp_tu = new System.Windows.Forms.TextBox();
			this.prdr_tu = new System.Windows.Forms.TextBox();
			this.prur_tu = new System.Windows.Forms.TextBox();
			this.prfh_tu = new System.Windows.Forms.TextBox();
			this.prfl_tu = new System.Windows.Forms.TextBox();
			this.prmv_tu = new System.Windows.Forms.TextBox();
			this.renv2_lu = new System.Windows.Forms.Label();
			this.label67 = new System.Windows.Forms.Label();
			this.rirq_lu = new System.Windows.Forms.Label();
			this.label69 = new System.Windows.Forms.Label();
			this.renv1_lu = new System.Windows.Forms.Label();
			this.label71 = new System.Windows.Forms.Label();
			this.prmd_lu = new System.Windows.Forms.Label();
			this.label79 = new System.Windows.Forms.Label();
			this.prdp_lu = new System.Windows.Forms.Label();
			this.label81 = new System.Windows.Forms.Label();
			this.prmg_lu = new System.Windows.Forms.Label();
			this.label83 = new System.Windows.Forms.Label();
			this.prdr_lu = new System.Windows.Forms.Label();
			this.label85 = new System.Windows.Forms.Label();
			this.prur_lu = new System.Windows.Forms.Label();
			this.label87 = new System.Windows.Forms.Label();
			this.prfh_lu = new System.Windows.Forms.Label();
			this.label89 = new System.Windows.Forms.Label();
			this.prfl_lu = new System.Windows.Forms.Label();
			this.label91 = new System.Windows.Forms.Label();
			this.prmv_lu = new System.Windows.Forms.Label();
			this.label93 = new System.Windows.Forms.Label();
			this.MM10_00u = new System.Windows.Forms.Label();
			this.bt_save = new System.Windows.Forms.Button();
			this.menuStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel8.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel7.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MM00_00,
            this.MM01_00,
            this.MM02_00});
			this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(825, 23);
			this.menuStrip1.TabIndex = 2;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// MM00_00
			// 
			this.MM00_00.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MM00_02,
            this.MM00_03});
			this.MM00_00.Name = "MM00_00";
			this.MM00_00.Size = new System.Drawing.Size(54, 19);
			this.MM00_00.Text = "File (&F)";
			// 
			// MM00_02
			// 
			this.MM00_02.Name = "MM00_02";
			this.MM00_02.Size = new System.Drawing.Size(115, 22);
			this.MM00_02.Text = "Save (&S)";
			this.MM00_02.Click += new System.EventHandler(this.MM00_02_Click);
			// 
			// MM00_03
			// 
			this.MM00_03.Name = "MM00_03";
			this.MM00_03.Size = new System.Drawing.Size(115, 22);
			this.MM00_03.Text = "END (&E)";
			this.MM00_03.Click += new System.EventHandler(this.MM00_03_Click);
			// 
			// MM01_00
			// 
			this.MM01_00.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MM01_07,
            this.MM01_08,
            this.MM01_09,
            this.MM01_10,
            this.MM01_11,
            this.MM01_12});
			this.MM01_00.Name = "MM01_00";
			this.MM01_00.Size = new System.Drawing.Size(58, 19);
			this.MM01_00.Text = "Tool (&T)";
			// 
			// MM01_07
			// 
			this.MM01_07.Name = "MM01_07";
			this.MM01_07.Size = new System.Drawing.Size(180, 22);
			this.MM01_07.Text = "PRMD   (&F)";
			this.MM01_07.Click += new System.EventHandler(this.MM01_07_Click);
			// 
			// MM01_08
			// 
			this.MM01_08.Name = "MM01_08";
			this.MM01_08.Size = new System.Drawing.Size(180, 22);
			this.MM01_08.Text = "RENV1   (&G)";
			this.MM01_08.Click += new System.EventHandler(this.MM01_08_Click);
			// 
			// MM01_09
			// 
			this.MM01_09.Name = "MM01_09";
			this.MM01_09.Size = new System.Drawing.Size(180, 22);
			this.MM01_09.Text = "RENV2   (&H)";
			this.MM01_09.Click += new System.EventHandler(this.MM01_09_Click);
			// 
			// MM01_10
			// 
			this.MM01_10.Name = "MM01_10";
			this.MM01_10.Size = new System.Drawing.Size(180, 22);
			this.MM01_10.Text = "RENV3   (&I)";
			this.MM01_10.Visible = false;
			this.MM01_10.Click += new System.EventHandler(this.MM01_10_Click);
			// 
			// MM01_11
			// 
			this.MM01_11.Name = "MM01_11";
			this.MM01_11.Size = new System.Drawing.Size(180, 22);
			this.MM01_11.Text = "RIRQ   (&J)";
			this.MM01_11.Click += new System.EventHandler(this.MM01_11_Click);
			// 
			// MM01_12
			// 
			this.MM01_12.Name = "MM01_12";
			this.MM01_12.Size = new System.Drawing.Size(180, 22);
			this.MM01_12.Text = "PRMG   (&K)";
			this.MM01_12.Click += new System.EventHandler(this.MM01_12_Click);
			// 
			// MM02_00
			// 
			this.MM02_00.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MM02_01,
            this.MM02_03});
			this.MM02_00.Name = "MM02_00";
			this.MM02_00.Size = new System.Drawing.Size(69, 19);
			this.MM02_00.Text = "Other (&O)";
			// 
			// MM02_01
			// 
			this.MM02_01.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MM02_11,
            this.MM02_12});
			this.MM02_01.Name = "MM02_01";
			this.MM02_01.Size = new System.Drawing.Size(143, 22);
			this.MM02_01.Text = "Language (&L)";
			// 
			// MM02_11
			// 
			this.MM02_11.Name = "MM02_11";
			this.MM02_11.Size = new System.Drawing.Size(136, 22);
			this.MM02_11.Text = "Japanese (&J)";
			this.MM02_11.Click += new System.EventHandler(this.japaneseJToolStripMenuItem_Click);
			// 
			// MM02_12
			// 
			this.MM02_12.Name = "MM02_12";
			this.MM02_12.Size = new System.Drawing.Size(136, 22);
			this.MM02_12.Text = "English (&E)";
			this.MM02_12.Click += new System.EventHandler(this.englishEToolStripMenuItem_Click);
			// 
			// MM02_03
			// 
			this.MM02_03.Name = "MM02_03";
			this.MM02_03.Size = new System.Drawing.Size(143, 22);
			this.MM02_03.Text = "Version (&V)";
			this.MM02_03.Click += new System.EventHandler(this.MM02_03_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "g_bak.bmp");
			this.imageList1.Images.SetKeyName(1, "LED_BON2.bmp");
			this.imageList1.Images.SetKeyName(2, "LED_aka.bmp");
			this.imageList1.Images.SetKeyName(3, "LED_RON2.bmp");
			this.imageList1.Images.SetKeyName(4, "LED_BON.bmp");
			// 
			// MM10_00
			// 
			this.MM10_00.BackColor = System.Drawing.Color.LightCyan;
			this.MM10_00.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MM10_00.Cursor = System.Windows.Forms.Cursors.Hand;
			this.MM10_00.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.MM10_00.Location = new System.Drawing.Point(7, 3);
			this.MM10_00.Name = "MM10_00";
			this.MM10_00.Size = new System.Drawing.Size(180, 23);
			this.MM10_00.TabIndex = 1;
			this.MM10_00.Tag = "0";
			this.MM10_00.Text = "X axis";
			this.MM10_00.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.MM10_00.Click += new System.EventHandler(this.MM10_00_Click);
			// 
			// prmv_nlx
			// 
			this.prmv_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.prmv_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.prmv_nlx.Location = new System.Drawing.Point(20, 30);
			this.prmv_nlx.Name = "prmv_nlx";
			this.prmv_nlx.Size = new System.Drawing.Size(55, 19);
			this.prmv_nlx.TabIndex = 7;
			this.prmv_nlx.Text = "PRMV";
			this.prmv_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.prmv_nlx.Click += new System.EventHandler(this.prmv_nlx_Click);
			// 
			// prmv_lx
			// 
			this.prmv_lx.BackColor = System.Drawing.SystemColors.Control;
			this.prmv_lx.Location = new System.Drawing.Point(161, 30);
			this.prmv_lx.Name = "prmv_lx";
			this.prmv_lx.Size = new System.Drawing.Size(16, 19);
			this.prmv_lx.TabIndex = 8;
			this.prmv_lx.Tag = "0";
			this.prmv_lx.Text = "h";
			this.prmv_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prfl_nlx
			// 
			this.prfl_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.prfl_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.prfl_nlx.Location = new System.Drawing.Point(20, 50);
			this.prfl_nlx.Name = "prfl_nlx";
			this.prfl_nlx.Size = new System.Drawing.Size(55, 19);
			this.prfl_nlx.TabIndex = 11;
			this.prfl_nlx.Text = "RFL";
			this.prfl_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.prfl_nlx.Click += new System.EventHandler(this.prfl_nlx_Click);
			// 
			// prfl_lx
			// 
			this.prfl_lx.BackColor = System.Drawing.SystemColors.Control;
			this.prfl_lx.Location = new System.Drawing.Point(161, 50);
			this.prfl_lx.Name = "prfl_lx";
			this.prfl_lx.Size = new System.Drawing.Size(16, 19);
			this.prfl_lx.TabIndex = 12;
			this.prfl_lx.Tag = "1";
			this.prfl_lx.Text = "h";
			this.prfl_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prfh_nlx
			// 
			this.prfh_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.prfh_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.prfh_nlx.Location = new System.Drawing.Point(20, 70);
			this.prfh_nlx.Name = "prfh_nlx";
			this.prfh_nlx.Size = new System.Drawing.Size(55, 19);
			this.prfh_nlx.TabIndex = 15;
			this.prfh_nlx.Text = "PRFH";
			this.prfh_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.prfh_nlx.Click += new System.EventHandler(this.prfh_nlx_Click);
			// 
			// prfh_lx
			// 
			this.prfh_lx.BackColor = System.Drawing.SystemColors.Control;
			this.prfh_lx.Location = new System.Drawing.Point(161, 70);
			this.prfh_lx.Name = "prfh_lx";
			this.prfh_lx.Size = new System.Drawing.Size(16, 19);
			this.prfh_lx.TabIndex = 16;
			this.prfh_lx.Tag = "2";
			this.prfh_lx.Text = "h";
			this.prfh_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prur_nlx
			// 
			this.prur_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.prur_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.prur_nlx.Location = new System.Drawing.Point(20, 90);
			this.prur_nlx.Name = "prur_nlx";
			this.prur_nlx.Size = new System.Drawing.Size(55, 19);
			this.prur_nlx.TabIndex = 19;
			this.prur_nlx.Text = "PRUR";
			this.prur_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.prur_nlx.Click += new System.EventHandler(this.prur_nlx_Click);
			// 
			// prur_lx
			// 
			this.prur_lx.BackColor = System.Drawing.SystemColors.Control;
			this.prur_lx.Location = new System.Drawing.Point(161, 90);
			this.prur_lx.Name = "prur_lx";
			this.prur_lx.Size = new System.Drawing.Size(16, 19);
			this.prur_lx.TabIndex = 20;
			this.prur_lx.Tag = "3";
			this.prur_lx.Text = "h";
			this.prur_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prdr_nlx
			// 
			this.prdr_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.prdr_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.prdr_nlx.Location = new System.Drawing.Point(20, 110);
			this.prdr_nlx.Name = "prdr_nlx";
			this.prdr_nlx.Size = new System.Drawing.Size(55, 19);
			this.prdr_nlx.TabIndex = 23;
			this.prdr_nlx.Text = "PRDR";
			this.prdr_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.prdr_nlx.Click += new System.EventHandler(this.prdr_nlx_Click);
			// 
			// prdr_lx
			// 
			this.prdr_lx.BackColor = System.Drawing.SystemColors.Control;
			this.prdr_lx.Location = new System.Drawing.Point(161, 110);
			this.prdr_lx.Name = "prdr_lx";
			this.prdr_lx.Size = new System.Drawing.Size(16, 19);
			this.prdr_lx.TabIndex = 24;
			this.prdr_lx.Tag = "4";
			this.prdr_lx.Text = "h";
			this.prdr_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmg_nlx
			// 
			this.prmg_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.prmg_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.prmg_nlx.Location = new System.Drawing.Point(20, 130);
			this.prmg_nlx.Name = "prmg_nlx";
			this.prmg_nlx.Size = new System.Drawing.Size(55, 19);
			this.prmg_nlx.TabIndex = 27;
			this.prmg_nlx.Text = "RMG";
			this.prmg_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.prmg_nlx.Click += new System.EventHandler(this.prmg_nlx_Click);
			// 
			// prmg_lx
			// 
			this.prmg_lx.BackColor = System.Drawing.SystemColors.Control;
			this.prmg_lx.Location = new System.Drawing.Point(161, 130);
			this.prmg_lx.Name = "prmg_lx";
			this.prmg_lx.Size = new System.Drawing.Size(16, 19);
			this.prmg_lx.TabIndex = 28;
			this.prmg_lx.Tag = "10";
			this.prmg_lx.Text = "h";
			this.prmg_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prdp_nlx
			// 
			this.prdp_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.prdp_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.prdp_nlx.Location = new System.Drawing.Point(20, 150);
			this.prdp_nlx.Name = "prdp_nlx";
			this.prdp_nlx.Size = new System.Drawing.Size(55, 19);
			this.prdp_nlx.TabIndex = 31;
			this.prdp_nlx.Text = "PRDP";
			this.prdp_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.prdp_nlx.Click += new System.EventHandler(this.prdp_nlx_Click);
			// 
			// prdp_lx
			// 
			this.prdp_lx.BackColor = System.Drawing.SystemColors.Control;
			this.prdp_lx.Location = new System.Drawing.Point(161, 150);
			this.prdp_lx.Name = "prdp_lx";
			this.prdp_lx.Size = new System.Drawing.Size(16, 19);
			this.prdp_lx.TabIndex = 32;
			this.prdp_lx.Tag = "5";
			this.prdp_lx.Text = "h";
			this.prdp_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmd_nlx
			// 
			this.prmd_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.prmd_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.prmd_nlx.Location = new System.Drawing.Point(20, 170);
			this.prmd_nlx.Name = "prmd_nlx";
			this.prmd_nlx.Size = new System.Drawing.Size(55, 19);
			this.prmd_nlx.TabIndex = 35;
			this.prmd_nlx.Text = "PRMD";
			this.prmd_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.prmd_nlx.Click += new System.EventHandler(this.prmd_nlx_Click);
			// 
			// prmd_lx
			// 
			this.prmd_lx.BackColor = System.Drawing.SystemColors.Control;
			this.prmd_lx.Location = new System.Drawing.Point(161, 170);
			this.prmd_lx.Name = "prmd_lx";
			this.prmd_lx.Size = new System.Drawing.Size(16, 19);
			this.prmd_lx.TabIndex = 36;
			this.prmd_lx.Tag = "9";
			this.prmd_lx.Text = "h";
			this.prmd_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// renv1_nlx
			// 
			this.renv1_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.renv1_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.renv1_nlx.Location = new System.Drawing.Point(20, 190);
			this.renv1_nlx.Name = "renv1_nlx";
			this.renv1_nlx.Size = new System.Drawing.Size(55, 19);
			this.renv1_nlx.TabIndex = 49;
			this.renv1_nlx.Text = "RENV1";
			this.renv1_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.renv1_nlx.Click += new System.EventHandler(this.renv1_nlx_Click);
			// 
			// renv1_lx
			// 
			this.renv1_lx.BackColor = System.Drawing.SystemColors.Control;
			this.renv1_lx.Location = new System.Drawing.Point(161, 190);
			this.renv1_lx.Name = "renv1_lx";
			this.renv1_lx.Size = new System.Drawing.Size(16, 19);
			this.renv1_lx.TabIndex = 50;
			this.renv1_lx.Tag = "11";
			this.renv1_lx.Text = "h";
			this.renv1_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// rirq_nlx
			// 
			this.rirq_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.rirq_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rirq_nlx.Location = new System.Drawing.Point(20, 230);
			this.rirq_nlx.Name = "rirq_nlx";
			this.rirq_nlx.Size = new System.Drawing.Size(55, 19);
			this.rirq_nlx.TabIndex = 51;
			this.rirq_nlx.Text = "RIRQ";
			this.rirq_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rirq_nlx.Click += new System.EventHandler(this.rirq_nlx_Click);
			// 
			// rirq_lx
			// 
			this.rirq_lx.BackColor = System.Drawing.SystemColors.Control;
			this.rirq_lx.Location = new System.Drawing.Point(161, 230);
			this.rirq_lx.Name = "rirq_lx";
			this.rirq_lx.Size = new System.Drawing.Size(16, 19);
			this.rirq_lx.TabIndex = 52;
			this.rirq_lx.Tag = "14";
			this.rirq_lx.Text = "h";
			this.rirq_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// renv2_nlx
			// 
			this.renv2_nlx.BackColor = System.Drawing.SystemColors.ControlLight;
			this.renv2_nlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.renv2_nlx.Location = new System.Drawing.Point(20, 210);
			this.renv2_nlx.Name = "renv2_nlx";
			this.renv2_nlx.Size = new System.Drawing.Size(55, 19);
			this.renv2_nlx.TabIndex = 53;
			this.renv2_nlx.Text = "RENV2";
			this.renv2_nlx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.renv2_nlx.Click += new System.EventHandler(this.renv2_nlx_Click);
			// 
			// renv2_lx
			// 
			this.renv2_lx.BackColor = System.Drawing.SystemColors.Control;
			this.renv2_lx.Location = new System.Drawing.Point(161, 210);
			this.renv2_lx.Name = "renv2_lx";
			this.renv2_lx.Size = new System.Drawing.Size(16, 19);
			this.renv2_lx.TabIndex = 54;
			this.renv2_lx.Tag = "12";
			this.renv2_lx.Text = "h";
			this.renv2_lx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmv_tx
			// 
			this.prmv_tx.Location = new System.Drawing.Point(75, 30);
			this.prmv_tx.Name = "prmv_tx";
			this.prmv_tx.ShortcutsEnabled = false;
			this.prmv_tx.Size = new System.Drawing.Size(85, 19);
			this.prmv_tx.TabIndex = 85;
			this.prmv_tx.Tag = "0";
			this.prmv_tx.Text = "00000000";
			this.prmv_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmv_tx.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prmv_tx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prmv_tx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prmv_tx.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prmv_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prfl_tx
			// 
			this.prfl_tx.Location = new System.Drawing.Point(75, 50);
			this.prfl_tx.Name = "prfl_tx";
			this.prfl_tx.ShortcutsEnabled = false;
			this.prfl_tx.Size = new System.Drawing.Size(85, 19);
			this.prfl_tx.TabIndex = 86;
			this.prfl_tx.Tag = "1";
			this.prfl_tx.Text = "00000000";
			this.prfl_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prfl_tx.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prfl_tx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prfl_tx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prfl_tx.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prfl_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prfh_tx
			// 
			this.prfh_tx.Location = new System.Drawing.Point(75, 70);
			this.prfh_tx.Name = "prfh_tx";
			this.prfh_tx.ShortcutsEnabled = false;
			this.prfh_tx.Size = new System.Drawing.Size(85, 19);
			this.prfh_tx.TabIndex = 87;
			this.prfh_tx.Tag = "2";
			this.prfh_tx.Text = "00000000";
			this.prfh_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prfh_tx.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prfh_tx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prfh_tx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prfh_tx.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prfh_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prur_tx
			// 
			this.prur_tx.Location = new System.Drawing.Point(75, 90);
			this.prur_tx.Name = "prur_tx";
			this.prur_tx.ShortcutsEnabled = false;
			this.prur_tx.Size = new System.Drawing.Size(85, 19);
			this.prur_tx.TabIndex = 88;
			this.prur_tx.Tag = "3";
			this.prur_tx.Text = "00000000";
			this.prur_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prur_tx.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prur_tx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prur_tx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prur_tx.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prur_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prdr_tx
			// 
			this.prdr_tx.Location = new System.Drawing.Point(75, 110);
			this.prdr_tx.Name = "prdr_tx";
			this.prdr_tx.ShortcutsEnabled = false;
			this.prdr_tx.Size = new System.Drawing.Size(85, 19);
			this.prdr_tx.TabIndex = 89;
			this.prdr_tx.Tag = "4";
			this.prdr_tx.Text = "00000000";
			this.prdr_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prdr_tx.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prdr_tx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prdr_tx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prdr_tx.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prdr_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prdp_tx
			// 
			this.prdp_tx.Location = new System.Drawing.Point(75, 150);
			this.prdp_tx.Name = "prdp_tx";
			this.prdp_tx.ShortcutsEnabled = false;
			this.prdp_tx.Size = new System.Drawing.Size(85, 19);
			this.prdp_tx.TabIndex = 90;
			this.prdp_tx.Tag = "6";
			this.prdp_tx.Text = "00000000";
			this.prdp_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prdp_tx.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prdp_tx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prdp_tx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prdp_tx.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prdp_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.panel8);
			this.panel1.Controls.Add(this.bt_defo_x);
			this.panel1.Controls.Add(this.rirq_tx);
			this.panel1.Controls.Add(this.renv2_tx);
			this.panel1.Controls.Add(this.renv1_tx);
			this.panel1.Controls.Add(this.prmg_tx);
			this.panel1.Controls.Add(this.prmd_tx);
			this.panel1.Controls.Add(this.prdp_tx);
			this.panel1.Controls.Add(this.prdr_tx);
			this.panel1.Controls.Add(this.prur_tx);
			this.panel1.Controls.Add(this.prfh_tx);
			this.panel1.Controls.Add(this.prfl_tx);
			this.panel1.Controls.Add(this.prmv_tx);
			this.panel1.Controls.Add(this.renv2_lx);
			this.panel1.Controls.Add(this.renv2_nlx);
			this.panel1.Controls.Add(this.rirq_lx);
			this.panel1.Controls.Add(this.rirq_nlx);
			this.panel1.Controls.Add(this.renv1_lx);
			this.panel1.Controls.Add(this.renv1_nlx);
			this.panel1.Controls.Add(this.prmd_lx);
			this.panel1.Controls.Add(this.prmd_nlx);
			this.panel1.Controls.Add(this.prdp_lx);
			this.panel1.Controls.Add(this.prdp_nlx);
			this.panel1.Controls.Add(this.prmg_lx);
			this.panel1.Controls.Add(this.prmg_nlx);
			this.panel1.Controls.Add(this.prdr_lx);
			this.panel1.Controls.Add(this.prdr_nlx);
			this.panel1.Controls.Add(this.prur_lx);
			this.panel1.Controls.Add(this.prur_nlx);
			this.panel1.Controls.Add(this.prfh_lx);
			this.panel1.Controls.Add(this.prfh_nlx);
			this.panel1.Controls.Add(this.prfl_lx);
			this.panel1.Controls.Add(this.prfl_nlx);
			this.panel1.Controls.Add(this.prmv_lx);
			this.panel1.Controls.Add(this.prmv_nlx);
			this.panel1.Controls.Add(this.MM10_00);
			this.panel1.Location = new System.Drawing.Point(8, 27);
			this.panel1.Name = "panel1";
			this.panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.panel1.Size = new System.Drawing.Size(195, 388);
			this.panel1.TabIndex = 3;
			// 
			// panel8
			// 
			this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel8.Controls.Add(this.bt_Advanced_X);
			this.panel8.Controls.Add(this.port_u_x_0);
			this.panel8.Controls.Add(this.port_u_x_1);
			this.panel8.Controls.Add(this.port_u_x_2);
			this.panel8.Controls.Add(this.port_u_x_3);
			this.panel8.Controls.Add(this.port_k_x_0);
			this.panel8.Controls.Add(this.port_k_x_1);
			this.panel8.Controls.Add(this.port_k_x_2);
			this.panel8.Controls.Add(this.port_k_x_3);
			this.panel8.Controls.Add(this.label9);
			this.panel8.Controls.Add(this.label5);
			this.panel8.Controls.Add(this.label1);
			this.panel8.Controls.Add(this.label98);
			this.panel8.Controls.Add(this.label99);
			this.panel8.Controls.Add(this.label100);
			this.panel8.Controls.Add(this.label101);
			this.panel8.Controls.Add(this.port_x_0);
			this.panel8.Controls.Add(this.port_x_1);
			this.panel8.Controls.Add(this.port_x_2);
			this.panel8.Controls.Add(this.port_x_3);
			this.panel8.Controls.Add(this.label114);
			this.panel8.Location = new System.Drawing.Point(20, 280);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(140, 100);
			this.panel8.TabIndex = 112;
			// 
			// bt_Advanced_X
			// 
			this.bt_Advanced_X.Location = new System.Drawing.Point(52, 73);
			this.bt_Advanced_X.Name = "bt_Advanced_X";
			this.bt_Advanced_X.Size = new System.Drawing.Size(81, 22);
			this.bt_Advanced_X.TabIndex = 147;
			this.bt_Advanced_X.Tag = "0";
			this.bt_Advanced_X.Text = "Advanced";
			this.bt_Advanced_X.UseVisualStyleBackColor = true;
			this.bt_Advanced_X.Click += new System.EventHandler(this.bt_Advanced_X_Click);
			// 
			// port_u_x_0
			// 
			this.port_u_x_0.AutoSize = true;
			this.port_u_x_0.BackColor = System.Drawing.Color.Blue;
			this.port_u_x_0.Location = new System.Drawing.Point(124, 58);
			this.port_u_x_0.Name = "port_u_x_0";
			this.port_u_x_0.Size = new System.Drawing.Size(9, 12);
			this.port_u_x_0.TabIndex = 146;
			this.port_u_x_0.Tag = "1000";
			this.port_u_x_0.Text = " ";
			this.port_u_x_0.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_x_1
			// 
			this.port_u_x_1.AutoSize = true;
			this.port_u_x_1.BackColor = System.Drawing.Color.Blue;
			this.port_u_x_1.Location = new System.Drawing.Point(111, 58);
			this.port_u_x_1.Name = "port_u_x_1";
			this.port_u_x_1.Size = new System.Drawing.Size(9, 12);
			this.port_u_x_1.TabIndex = 145;
			this.port_u_x_1.Tag = "1001";
			this.port_u_x_1.Text = " ";
			this.port_u_x_1.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_x_2
			// 
			this.port_u_x_2.AutoSize = true;
			this.port_u_x_2.BackColor = System.Drawing.Color.Blue;
			this.port_u_x_2.Location = new System.Drawing.Point(98, 58);
			this.port_u_x_2.Name = "port_u_x_2";
			this.port_u_x_2.Size = new System.Drawing.Size(9, 12);
			this.port_u_x_2.TabIndex = 144;
			this.port_u_x_2.Tag = "1002";
			this.port_u_x_2.Text = " ";
			this.port_u_x_2.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_x_3
			// 
			this.port_u_x_3.AutoSize = true;
			this.port_u_x_3.BackColor = System.Drawing.Color.Blue;
			this.port_u_x_3.Location = new System.Drawing.Point(85, 58);
			this.port_u_x_3.Name = "port_u_x_3";
			this.port_u_x_3.Size = new System.Drawing.Size(9, 12);
			this.port_u_x_3.TabIndex = 143;
			this.port_u_x_3.Tag = "1003";
			this.port_u_x_3.Text = " ";
			this.port_u_x_3.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_k_x_0
			// 
			this.port_k_x_0.AutoSize = true;
			this.port_k_x_0.BackColor = System.Drawing.Color.Tomato;
			this.port_k_x_0.Location = new System.Drawing.Point(124, 19);
			this.port_k_x_0.Name = "port_k_x_0";
			this.port_k_x_0.Size = new System.Drawing.Size(9, 12);
			this.port_k_x_0.TabIndex = 138;
			this.port_k_x_0.Tag = "0";
			this.port_k_x_0.Text = " ";
			this.port_k_x_0.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_x_1
			// 
			this.port_k_x_1.AutoSize = true;
			this.port_k_x_1.BackColor = System.Drawing.Color.Tomato;
			this.port_k_x_1.Location = new System.Drawing.Point(111, 19);
			this.port_k_x_1.Name = "port_k_x_1";
			this.port_k_x_1.Size = new System.Drawing.Size(9, 12);
			this.port_k_x_1.TabIndex = 137;
			this.port_k_x_1.Tag = "1";
			this.port_k_x_1.Text = " ";
			this.port_k_x_1.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_x_2
			// 
			this.port_k_x_2.AutoSize = true;
			this.port_k_x_2.BackColor = System.Drawing.Color.Tomato;
			this.port_k_x_2.Location = new System.Drawing.Point(98, 19);
			this.port_k_x_2.Name = "port_k_x_2";
			this.port_k_x_2.Size = new System.Drawing.Size(9, 12);
			this.port_k_x_2.TabIndex = 136;
			this.port_k_x_2.Tag = "2";
			this.port_k_x_2.Text = " ";
			this.port_k_x_2.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_x_3
			// 
			this.port_k_x_3.AutoSize = true;
			this.port_k_x_3.BackColor = System.Drawing.Color.Tomato;
			this.port_k_x_3.Location = new System.Drawing.Point(85, 19);
			this.port_k_x_3.Name = "port_k_x_3";
			this.port_k_x_3.Size = new System.Drawing.Size(9, 12);
			this.port_k_x_3.TabIndex = 135;
			this.port_k_x_3.Tag = "3";
			this.port_k_x_3.Text = " ";
			this.port_k_x_3.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(50, 57);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(29, 12);
			this.label9.TabIndex = 130;
			this.label9.Text = "undo";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(54, 39);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(21, 12);
			this.label5.TabIndex = 129;
			this.label5.Text = "init";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(52, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(23, 12);
			this.label1.TabIndex = 128;
			this.label1.Text = "use";
			// 
			// label98
			// 
			this.label98.AutoSize = true;
			this.label98.Location = new System.Drawing.Point(123, 6);
			this.label98.Name = "label98";
			this.label98.Size = new System.Drawing.Size(11, 12);
			this.label98.TabIndex = 127;
			this.label98.Text = "0";
			// 
			// label99
			// 
			this.label99.AutoSize = true;
			this.label99.Location = new System.Drawing.Point(111, 6);
			this.label99.Name = "label99";
			this.label99.Size = new System.Drawing.Size(11, 12);
			this.label99.TabIndex = 126;
			this.label99.Text = "1";
			// 
			// label100
			// 
			this.label100.AutoSize = true;
			this.label100.Location = new System.Drawing.Point(98, 6);
			this.label100.Name = "label100";
			this.label100.Size = new System.Drawing.Size(11, 12);
			this.label100.TabIndex = 125;
			this.label100.Text = "2";
			// 
			// label101
			// 
			this.label101.AutoSize = true;
			this.label101.Location = new System.Drawing.Point(85, 6);
			this.label101.Name = "label101";
			this.label101.Size = new System.Drawing.Size(11, 12);
			this.label101.TabIndex = 124;
			this.label101.Text = "3";
			// 
			// port_x_0
			// 
			this.port_x_0.AutoSize = true;
			this.port_x_0.BackColor = System.Drawing.Color.Blue;
			this.port_x_0.Location = new System.Drawing.Point(124, 40);
			this.port_x_0.Name = "port_x_0";
			this.port_x_0.Size = new System.Drawing.Size(9, 12);
			this.port_x_0.TabIndex = 120;
			this.port_x_0.Tag = "0";
			this.port_x_0.Text = " ";
			this.port_x_0.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_x_1
			// 
			this.port_x_1.AutoSize = true;
			this.port_x_1.BackColor = System.Drawing.Color.Blue;
			this.port_x_1.Location = new System.Drawing.Point(111, 40);
			this.port_x_1.Name = "port_x_1";
			this.port_x_1.Size = new System.Drawing.Size(9, 12);
			this.port_x_1.TabIndex = 119;
			this.port_x_1.Tag = "1";
			this.port_x_1.Text = " ";
			this.port_x_1.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_x_2
			// 
			this.port_x_2.AutoSize = true;
			this.port_x_2.BackColor = System.Drawing.Color.Blue;
			this.port_x_2.Location = new System.Drawing.Point(98, 40);
			this.port_x_2.Name = "port_x_2";
			this.port_x_2.Size = new System.Drawing.Size(9, 12);
			this.port_x_2.TabIndex = 118;
			this.port_x_2.Tag = "2";
			this.port_x_2.Text = " ";
			this.port_x_2.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_x_3
			// 
			this.port_x_3.AutoSize = true;
			this.port_x_3.BackColor = System.Drawing.Color.Blue;
			this.port_x_3.Location = new System.Drawing.Point(85, 40);
			this.port_x_3.Name = "port_x_3";
			this.port_x_3.Size = new System.Drawing.Size(9, 12);
			this.port_x_3.TabIndex = 117;
			this.port_x_3.Tag = "3";
			this.port_x_3.Text = " ";
			this.port_x_3.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// label114
			// 
			this.label114.AutoSize = true;
			this.label114.Location = new System.Drawing.Point(2, 6);
			this.label114.Name = "label114";
			this.label114.Size = new System.Drawing.Size(35, 12);
			this.label114.TabIndex = 111;
			this.label114.Text = "PORT";
			// 
			// bt_defo_x
			// 
			this.bt_defo_x.Location = new System.Drawing.Point(20, 255);
			this.bt_defo_x.Name = "bt_defo_x";
			this.bt_defo_x.Size = new System.Drawing.Size(140, 19);
			this.bt_defo_x.TabIndex = 100;
			this.bt_defo_x.Tag = "0";
			this.bt_defo_x.Text = "default";
			this.bt_defo_x.UseVisualStyleBackColor = true;
			this.bt_defo_x.Click += new System.EventHandler(this.Button1_Click);
			// 
			// rirq_tx
			// 
			this.rirq_tx.Location = new System.Drawing.Point(75, 230);
			this.rirq_tx.Name = "rirq_tx";
			this.rirq_tx.ReadOnly = true;
			this.rirq_tx.ShortcutsEnabled = false;
			this.rirq_tx.Size = new System.Drawing.Size(85, 19);
			this.rirq_tx.TabIndex = 99;
			this.rirq_tx.Tag = "10";
			this.rirq_tx.Text = "00000000";
			this.rirq_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.rirq_tx.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.rirq_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv2_tx
			// 
			this.renv2_tx.Location = new System.Drawing.Point(75, 210);
			this.renv2_tx.Name = "renv2_tx";
			this.renv2_tx.ReadOnly = true;
			this.renv2_tx.ShortcutsEnabled = false;
			this.renv2_tx.Size = new System.Drawing.Size(85, 19);
			this.renv2_tx.TabIndex = 97;
			this.renv2_tx.Tag = "9";
			this.renv2_tx.Text = "00000000";
			this.renv2_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.renv2_tx.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.renv2_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv1_tx
			// 
			this.renv1_tx.Location = new System.Drawing.Point(75, 190);
			this.renv1_tx.Name = "renv1_tx";
			this.renv1_tx.ReadOnly = true;
			this.renv1_tx.ShortcutsEnabled = false;
			this.renv1_tx.Size = new System.Drawing.Size(85, 19);
			this.renv1_tx.TabIndex = 96;
			this.renv1_tx.Tag = "8";
			this.renv1_tx.Text = "00000000";
			this.renv1_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.renv1_tx.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.renv1_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmg_tx
			// 
			this.prmg_tx.Location = new System.Drawing.Point(75, 130);
			this.prmg_tx.Name = "prmg_tx";
			this.prmg_tx.ReadOnly = true;
			this.prmg_tx.ShortcutsEnabled = false;
			this.prmg_tx.Size = new System.Drawing.Size(85, 19);
			this.prmg_tx.TabIndex = 95;
			this.prmg_tx.Tag = "5";
			this.prmg_tx.Text = "00000000";
			this.prmg_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmg_tx.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.prmg_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmd_tx
			// 
			this.prmd_tx.Location = new System.Drawing.Point(75, 170);
			this.prmd_tx.Name = "prmd_tx";
			this.prmd_tx.ReadOnly = true;
			this.prmd_tx.ShortcutsEnabled = false;
			this.prmd_tx.Size = new System.Drawing.Size(85, 19);
			this.prmd_tx.TabIndex = 94;
			this.prmd_tx.Tag = "7";
			this.prmd_tx.Text = "00000000";
			this.prmd_tx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmd_tx.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.prmd_tx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// bt_exit
			// 
			this.bt_exit.Location = new System.Drawing.Point(693, 420);
			this.bt_exit.Name = "bt_exit";
			this.bt_exit.Size = new System.Drawing.Size(125, 34);
			this.bt_exit.TabIndex = 4;
			this.bt_exit.Text = "Exit";
			this.bt_exit.UseVisualStyleBackColor = true;
			this.bt_exit.Click += new System.EventHandler(this.Bt_exit_Click);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.panel5);
			this.panel2.Controls.Add(this.bt_defo_y);
			this.panel2.Controls.Add(this.rirq_ty);
			this.panel2.Controls.Add(this.renv2_ty);
			this.panel2.Controls.Add(this.renv1_ty);
			this.panel2.Controls.Add(this.prmg_ty);
			this.panel2.Controls.Add(this.prmd_ty);
			this.panel2.Controls.Add(this.prdp_ty);
			this.panel2.Controls.Add(this.prdr_ty);
			this.panel2.Controls.Add(this.prur_ty);
			this.panel2.Controls.Add(this.prfh_ty);
			this.panel2.Controls.Add(this.prfl_ty);
			this.panel2.Controls.Add(this.prmv_ty);
			this.panel2.Controls.Add(this.renv2_ly);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.rirq_ly);
			this.panel2.Controls.Add(this.label8);
			this.panel2.Controls.Add(this.renv1_ly);
			this.panel2.Controls.Add(this.label10);
			this.panel2.Controls.Add(this.prmd_ly);
			this.panel2.Controls.Add(this.label18);
			this.panel2.Controls.Add(this.prdp_ly);
			this.panel2.Controls.Add(this.label20);
			this.panel2.Controls.Add(this.prmg_ly);
			this.panel2.Controls.Add(this.label22);
			this.panel2.Controls.Add(this.prdr_ly);
			this.panel2.Controls.Add(this.label24);
			this.panel2.Controls.Add(this.prur_ly);
			this.panel2.Controls.Add(this.label26);
			this.panel2.Controls.Add(this.prfh_ly);
			this.panel2.Controls.Add(this.label28);
			this.panel2.Controls.Add(this.prfl_ly);
			this.panel2.Controls.Add(this.label30);
			this.panel2.Controls.Add(this.prmv_ly);
			this.panel2.Controls.Add(this.label32);
			this.panel2.Controls.Add(this.MM10_00y);
			this.panel2.Location = new System.Drawing.Point(213, 27);
			this.panel2.Name = "panel2";
			this.panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.panel2.Size = new System.Drawing.Size(195, 388);
			this.panel2.TabIndex = 5;
			// 
			// panel5
			// 
			this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel5.Controls.Add(this.bt_Advanced_Y);
			this.panel5.Controls.Add(this.label152);
			this.panel5.Controls.Add(this.label153);
			this.panel5.Controls.Add(this.label154);
			this.panel5.Controls.Add(this.port_k_y_0);
			this.panel5.Controls.Add(this.port_k_y_1);
			this.panel5.Controls.Add(this.port_k_y_2);
			this.panel5.Controls.Add(this.port_k_y_3);
			this.panel5.Controls.Add(this.port_u_y_0);
			this.panel5.Controls.Add(this.port_u_y_1);
			this.panel5.Controls.Add(this.port_u_y_2);
			this.panel5.Controls.Add(this.port_u_y_3);
			this.panel5.Controls.Add(this.label33);
			this.panel5.Controls.Add(this.label31);
			this.panel5.Controls.Add(this.label29);
			this.panel5.Controls.Add(this.label27);
			this.panel5.Controls.Add(this.port_y_0);
			this.panel5.Controls.Add(this.port_y_1);
			this.panel5.Controls.Add(this.port_y_2);
			this.panel5.Controls.Add(this.port_y_3);
			this.panel5.Controls.Add(this.label2);
			this.panel5.Location = new System.Drawing.Point(20, 280);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(140, 100);
			this.panel5.TabIndex = 111;
			// 
			// bt_Advanced_Y
			// 
			this.bt_Advanced_Y.Location = new System.Drawing.Point(53, 73);
			this.bt_Advanced_Y.Name = "bt_Advanced_Y";
			this.bt_Advanced_Y.Size = new System.Drawing.Size(81, 22);
			this.bt_Advanced_Y.TabIndex = 166;
			this.bt_Advanced_Y.Tag = "1";
			this.bt_Advanced_Y.Text = "Advanced";
			this.bt_Advanced_Y.UseVisualStyleBackColor = true;
			this.bt_Advanced_Y.Click += new System.EventHandler(this.bt_Advanced_X_Click);
			// 
			// label152
			// 
			this.label152.AutoSize = true;
			this.label152.Location = new System.Drawing.Point(51, 57);
			this.label152.Name = "label152";
			this.label152.Size = new System.Drawing.Size(29, 12);
			this.label152.TabIndex = 165;
			this.label152.Text = "undo";
			// 
			// label153
			// 
			this.label153.AutoSize = true;
			this.label153.Location = new System.Drawing.Point(55, 39);
			this.label153.Name = "label153";
			this.label153.Size = new System.Drawing.Size(21, 12);
			this.label153.TabIndex = 164;
			this.label153.Text = "init";
			// 
			// label154
			// 
			this.label154.AutoSize = true;
			this.label154.Location = new System.Drawing.Point(53, 18);
			this.label154.Name = "label154";
			this.label154.Size = new System.Drawing.Size(23, 12);
			this.label154.TabIndex = 163;
			this.label154.Text = "use";
			// 
			// port_k_y_0
			// 
			this.port_k_y_0.AutoSize = true;
			this.port_k_y_0.BackColor = System.Drawing.Color.Tomato;
			this.port_k_y_0.Location = new System.Drawing.Point(125, 18);
			this.port_k_y_0.Name = "port_k_y_0";
			this.port_k_y_0.Size = new System.Drawing.Size(9, 12);
			this.port_k_y_0.TabIndex = 162;
			this.port_k_y_0.Tag = "100";
			this.port_k_y_0.Text = " ";
			this.port_k_y_0.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_y_1
			// 
			this.port_k_y_1.AutoSize = true;
			this.port_k_y_1.BackColor = System.Drawing.Color.Tomato;
			this.port_k_y_1.Location = new System.Drawing.Point(112, 18);
			this.port_k_y_1.Name = "port_k_y_1";
			this.port_k_y_1.Size = new System.Drawing.Size(9, 12);
			this.port_k_y_1.TabIndex = 161;
			this.port_k_y_1.Tag = "101";
			this.port_k_y_1.Text = " ";
			this.port_k_y_1.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_y_2
			// 
			this.port_k_y_2.AutoSize = true;
			this.port_k_y_2.BackColor = System.Drawing.Color.Tomato;
			this.port_k_y_2.Location = new System.Drawing.Point(99, 18);
			this.port_k_y_2.Name = "port_k_y_2";
			this.port_k_y_2.Size = new System.Drawing.Size(9, 12);
			this.port_k_y_2.TabIndex = 160;
			this.port_k_y_2.Tag = "102";
			this.port_k_y_2.Text = " ";
			this.port_k_y_2.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_y_3
			// 
			this.port_k_y_3.AutoSize = true;
			this.port_k_y_3.BackColor = System.Drawing.Color.Tomato;
			this.port_k_y_3.Location = new System.Drawing.Point(86, 18);
			this.port_k_y_3.Name = "port_k_y_3";
			this.port_k_y_3.Size = new System.Drawing.Size(9, 12);
			this.port_k_y_3.TabIndex = 159;
			this.port_k_y_3.Tag = "103";
			this.port_k_y_3.Text = " ";
			this.port_k_y_3.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_u_y_0
			// 
			this.port_u_y_0.AutoSize = true;
			this.port_u_y_0.BackColor = System.Drawing.Color.Blue;
			this.port_u_y_0.Location = new System.Drawing.Point(125, 57);
			this.port_u_y_0.Name = "port_u_y_0";
			this.port_u_y_0.Size = new System.Drawing.Size(9, 12);
			this.port_u_y_0.TabIndex = 154;
			this.port_u_y_0.Tag = "1100";
			this.port_u_y_0.Text = " ";
			this.port_u_y_0.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_y_1
			// 
			this.port_u_y_1.AutoSize = true;
			this.port_u_y_1.BackColor = System.Drawing.Color.Blue;
			this.port_u_y_1.Location = new System.Drawing.Point(112, 57);
			this.port_u_y_1.Name = "port_u_y_1";
			this.port_u_y_1.Size = new System.Drawing.Size(9, 12);
			this.port_u_y_1.TabIndex = 153;
			this.port_u_y_1.Tag = "1101";
			this.port_u_y_1.Text = " ";
			this.port_u_y_1.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_y_2
			// 
			this.port_u_y_2.AutoSize = true;
			this.port_u_y_2.BackColor = System.Drawing.Color.Blue;
			this.port_u_y_2.Location = new System.Drawing.Point(99, 57);
			this.port_u_y_2.Name = "port_u_y_2";
			this.port_u_y_2.Size = new System.Drawing.Size(9, 12);
			this.port_u_y_2.TabIndex = 152;
			this.port_u_y_2.Tag = "1102";
			this.port_u_y_2.Text = " ";
			this.port_u_y_2.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_y_3
			// 
			this.port_u_y_3.AutoSize = true;
			this.port_u_y_3.BackColor = System.Drawing.Color.Blue;
			this.port_u_y_3.Location = new System.Drawing.Point(86, 57);
			this.port_u_y_3.Name = "port_u_y_3";
			this.port_u_y_3.Size = new System.Drawing.Size(9, 12);
			this.port_u_y_3.TabIndex = 151;
			this.port_u_y_3.Tag = "1103";
			this.port_u_y_3.Text = " ";
			this.port_u_y_3.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(124, 5);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(11, 12);
			this.label33.TabIndex = 127;
			this.label33.Text = "0";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(112, 5);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(11, 12);
			this.label31.TabIndex = 126;
			this.label31.Text = "1";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(99, 5);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(11, 12);
			this.label29.TabIndex = 125;
			this.label29.Text = "2";
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(86, 5);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(11, 12);
			this.label27.TabIndex = 124;
			this.label27.Text = "3";
			// 
			// port_y_0
			// 
			this.port_y_0.AutoSize = true;
			this.port_y_0.BackColor = System.Drawing.Color.Blue;
			this.port_y_0.Location = new System.Drawing.Point(125, 39);
			this.port_y_0.Name = "port_y_0";
			this.port_y_0.Size = new System.Drawing.Size(9, 12);
			this.port_y_0.TabIndex = 120;
			this.port_y_0.Tag = "100";
			this.port_y_0.Text = " ";
			this.port_y_0.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_y_1
			// 
			this.port_y_1.AutoSize = true;
			this.port_y_1.BackColor = System.Drawing.Color.Blue;
			this.port_y_1.Location = new System.Drawing.Point(112, 39);
			this.port_y_1.Name = "port_y_1";
			this.port_y_1.Size = new System.Drawing.Size(9, 12);
			this.port_y_1.TabIndex = 119;
			this.port_y_1.Tag = "101";
			this.port_y_1.Text = " ";
			this.port_y_1.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_y_2
			// 
			this.port_y_2.AutoSize = true;
			this.port_y_2.BackColor = System.Drawing.Color.Blue;
			this.port_y_2.Location = new System.Drawing.Point(99, 39);
			this.port_y_2.Name = "port_y_2";
			this.port_y_2.Size = new System.Drawing.Size(9, 12);
			this.port_y_2.TabIndex = 118;
			this.port_y_2.Tag = "102";
			this.port_y_2.Text = " ";
			this.port_y_2.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_y_3
			// 
			this.port_y_3.AutoSize = true;
			this.port_y_3.BackColor = System.Drawing.Color.Blue;
			this.port_y_3.Location = new System.Drawing.Point(86, 39);
			this.port_y_3.Name = "port_y_3";
			this.port_y_3.Size = new System.Drawing.Size(9, 12);
			this.port_y_3.TabIndex = 117;
			this.port_y_3.Tag = "103";
			this.port_y_3.Text = " ";
			this.port_y_3.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 12);
			this.label2.TabIndex = 111;
			this.label2.Text = "PORT";
			// 
			// bt_defo_y
			// 
			this.bt_defo_y.Location = new System.Drawing.Point(20, 255);
			this.bt_defo_y.Name = "bt_defo_y";
			this.bt_defo_y.Size = new System.Drawing.Size(140, 19);
			this.bt_defo_y.TabIndex = 100;
			this.bt_defo_y.Tag = "100";
			this.bt_defo_y.Text = "default";
			this.bt_defo_y.UseVisualStyleBackColor = true;
			this.bt_defo_y.Click += new System.EventHandler(this.Button1_Click);
			// 
			// rirq_ty
			// 
			this.rirq_ty.Location = new System.Drawing.Point(75, 230);
			this.rirq_ty.Name = "rirq_ty";
			this.rirq_ty.ReadOnly = true;
			this.rirq_ty.ShortcutsEnabled = false;
			this.rirq_ty.Size = new System.Drawing.Size(85, 19);
			this.rirq_ty.TabIndex = 99;
			this.rirq_ty.Tag = "110";
			this.rirq_ty.Text = "00000000";
			this.rirq_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.rirq_ty.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.rirq_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv2_ty
			// 
			this.renv2_ty.Location = new System.Drawing.Point(75, 210);
			this.renv2_ty.Name = "renv2_ty";
			this.renv2_ty.ReadOnly = true;
			this.renv2_ty.ShortcutsEnabled = false;
			this.renv2_ty.Size = new System.Drawing.Size(85, 19);
			this.renv2_ty.TabIndex = 97;
			this.renv2_ty.Tag = "109";
			this.renv2_ty.Text = "00000000";
			this.renv2_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.renv2_ty.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.renv2_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv1_ty
			// 
			this.renv1_ty.Location = new System.Drawing.Point(75, 190);
			this.renv1_ty.Name = "renv1_ty";
			this.renv1_ty.ReadOnly = true;
			this.renv1_ty.ShortcutsEnabled = false;
			this.renv1_ty.Size = new System.Drawing.Size(85, 19);
			this.renv1_ty.TabIndex = 96;
			this.renv1_ty.Tag = "108";
			this.renv1_ty.Text = "00000000";
			this.renv1_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.renv1_ty.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.renv1_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmg_ty
			// 
			this.prmg_ty.Location = new System.Drawing.Point(75, 130);
			this.prmg_ty.Name = "prmg_ty";
			this.prmg_ty.ReadOnly = true;
			this.prmg_ty.ShortcutsEnabled = false;
			this.prmg_ty.Size = new System.Drawing.Size(85, 19);
			this.prmg_ty.TabIndex = 95;
			this.prmg_ty.Tag = "105";
			this.prmg_ty.Text = "00000000";
			this.prmg_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmg_ty.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.prmg_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmd_ty
			// 
			this.prmd_ty.Location = new System.Drawing.Point(75, 170);
			this.prmd_ty.Name = "prmd_ty";
			this.prmd_ty.ReadOnly = true;
			this.prmd_ty.ShortcutsEnabled = false;
			this.prmd_ty.Size = new System.Drawing.Size(85, 19);
			this.prmd_ty.TabIndex = 94;
			this.prmd_ty.Tag = "107";
			this.prmd_ty.Text = "00000000";
			this.prmd_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmd_ty.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.prmd_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prdp_ty
			// 
			this.prdp_ty.Location = new System.Drawing.Point(75, 150);
			this.prdp_ty.Name = "prdp_ty";
			this.prdp_ty.ShortcutsEnabled = false;
			this.prdp_ty.Size = new System.Drawing.Size(85, 19);
			this.prdp_ty.TabIndex = 90;
			this.prdp_ty.Tag = "106";
			this.prdp_ty.Text = "00000000";
			this.prdp_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prdp_ty.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prdp_ty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prdp_ty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prdp_ty.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prdp_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prdr_ty
			// 
			this.prdr_ty.Location = new System.Drawing.Point(75, 110);
			this.prdr_ty.Name = "prdr_ty";
			this.prdr_ty.ShortcutsEnabled = false;
			this.prdr_ty.Size = new System.Drawing.Size(85, 19);
			this.prdr_ty.TabIndex = 89;
			this.prdr_ty.Tag = "104";
			this.prdr_ty.Text = "00000000";
			this.prdr_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prdr_ty.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prdr_ty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prdr_ty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prdr_ty.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prdr_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prur_ty
			// 
			this.prur_ty.Location = new System.Drawing.Point(75, 90);
			this.prur_ty.Name = "prur_ty";
			this.prur_ty.ShortcutsEnabled = false;
			this.prur_ty.Size = new System.Drawing.Size(85, 19);
			this.prur_ty.TabIndex = 88;
			this.prur_ty.Tag = "103";
			this.prur_ty.Text = "00000000";
			this.prur_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prur_ty.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prur_ty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prur_ty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prur_ty.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prur_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prfh_ty
			// 
			this.prfh_ty.Location = new System.Drawing.Point(75, 70);
			this.prfh_ty.Name = "prfh_ty";
			this.prfh_ty.ShortcutsEnabled = false;
			this.prfh_ty.Size = new System.Drawing.Size(85, 19);
			this.prfh_ty.TabIndex = 87;
			this.prfh_ty.Tag = "102";
			this.prfh_ty.Text = "00000000";
			this.prfh_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prfh_ty.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prfh_ty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prfh_ty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prfh_ty.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prfh_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prfl_ty
			// 
			this.prfl_ty.Location = new System.Drawing.Point(75, 50);
			this.prfl_ty.Name = "prfl_ty";
			this.prfl_ty.ShortcutsEnabled = false;
			this.prfl_ty.Size = new System.Drawing.Size(85, 19);
			this.prfl_ty.TabIndex = 86;
			this.prfl_ty.Tag = "101";
			this.prfl_ty.Text = "00000000";
			this.prfl_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prfl_ty.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prfl_ty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prfl_ty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prfl_ty.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prfl_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmv_ty
			// 
			this.prmv_ty.Location = new System.Drawing.Point(75, 30);
			this.prmv_ty.Name = "prmv_ty";
			this.prmv_ty.ShortcutsEnabled = false;
			this.prmv_ty.Size = new System.Drawing.Size(85, 19);
			this.prmv_ty.TabIndex = 85;
			this.prmv_ty.Tag = "100";
			this.prmv_ty.Text = "00000000";
			this.prmv_ty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmv_ty.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prmv_ty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prmv_ty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prmv_ty.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prmv_ty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv2_ly
			// 
			this.renv2_ly.BackColor = System.Drawing.SystemColors.Control;
			this.renv2_ly.Location = new System.Drawing.Point(161, 210);
			this.renv2_ly.Name = "renv2_ly";
			this.renv2_ly.Size = new System.Drawing.Size(16, 19);
			this.renv2_ly.TabIndex = 54;
			this.renv2_ly.Tag = "12";
			this.renv2_ly.Text = "h";
			this.renv2_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label6.Location = new System.Drawing.Point(20, 210);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(55, 19);
			this.label6.TabIndex = 53;
			this.label6.Text = "RENV2";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// rirq_ly
			// 
			this.rirq_ly.BackColor = System.Drawing.SystemColors.Control;
			this.rirq_ly.Location = new System.Drawing.Point(161, 230);
			this.rirq_ly.Name = "rirq_ly";
			this.rirq_ly.Size = new System.Drawing.Size(16, 19);
			this.rirq_ly.TabIndex = 52;
			this.rirq_ly.Tag = "14";
			this.rirq_ly.Text = "h";
			this.rirq_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Location = new System.Drawing.Point(20, 230);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(55, 19);
			this.label8.TabIndex = 51;
			this.label8.Text = "RIRQ";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// renv1_ly
			// 
			this.renv1_ly.BackColor = System.Drawing.SystemColors.Control;
			this.renv1_ly.Location = new System.Drawing.Point(161, 190);
			this.renv1_ly.Name = "renv1_ly";
			this.renv1_ly.Size = new System.Drawing.Size(16, 19);
			this.renv1_ly.TabIndex = 50;
			this.renv1_ly.Tag = "11";
			this.renv1_ly.Text = "h";
			this.renv1_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label10.Location = new System.Drawing.Point(20, 190);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(55, 19);
			this.label10.TabIndex = 49;
			this.label10.Text = "RENV1";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmd_ly
			// 
			this.prmd_ly.BackColor = System.Drawing.SystemColors.Control;
			this.prmd_ly.Location = new System.Drawing.Point(161, 170);
			this.prmd_ly.Name = "prmd_ly";
			this.prmd_ly.Size = new System.Drawing.Size(16, 19);
			this.prmd_ly.TabIndex = 36;
			this.prmd_ly.Tag = "9";
			this.prmd_ly.Text = "h";
			this.prmd_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label18
			// 
			this.label18.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label18.Location = new System.Drawing.Point(20, 170);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(55, 19);
			this.label18.TabIndex = 35;
			this.label18.Text = "PRMD";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prdp_ly
			// 
			this.prdp_ly.BackColor = System.Drawing.SystemColors.Control;
			this.prdp_ly.Location = new System.Drawing.Point(161, 150);
			this.prdp_ly.Name = "prdp_ly";
			this.prdp_ly.Size = new System.Drawing.Size(16, 19);
			this.prdp_ly.TabIndex = 32;
			this.prdp_ly.Tag = "5";
			this.prdp_ly.Text = "h";
			this.prdp_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label20
			// 
			this.label20.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label20.Location = new System.Drawing.Point(20, 150);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(55, 19);
			this.label20.TabIndex = 31;
			this.label20.Text = "PRDP";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmg_ly
			// 
			this.prmg_ly.BackColor = System.Drawing.SystemColors.Control;
			this.prmg_ly.Location = new System.Drawing.Point(161, 130);
			this.prmg_ly.Name = "prmg_ly";
			this.prmg_ly.Size = new System.Drawing.Size(16, 19);
			this.prmg_ly.TabIndex = 28;
			this.prmg_ly.Tag = "10";
			this.prmg_ly.Text = "h";
			this.prmg_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label22
			// 
			this.label22.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label22.Location = new System.Drawing.Point(20, 130);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(55, 19);
			this.label22.TabIndex = 27;
			this.label22.Text = "RMG";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prdr_ly
			// 
			this.prdr_ly.BackColor = System.Drawing.SystemColors.Control;
			this.prdr_ly.Location = new System.Drawing.Point(161, 110);
			this.prdr_ly.Name = "prdr_ly";
			this.prdr_ly.Size = new System.Drawing.Size(16, 19);
			this.prdr_ly.TabIndex = 24;
			this.prdr_ly.Tag = "4";
			this.prdr_ly.Text = "h";
			this.prdr_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label24
			// 
			this.label24.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label24.Location = new System.Drawing.Point(20, 110);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(55, 19);
			this.label24.TabIndex = 23;
			this.label24.Text = "PRDR";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prur_ly
			// 
			this.prur_ly.BackColor = System.Drawing.SystemColors.Control;
			this.prur_ly.Location = new System.Drawing.Point(161, 90);
			this.prur_ly.Name = "prur_ly";
			this.prur_ly.Size = new System.Drawing.Size(16, 19);
			this.prur_ly.TabIndex = 20;
			this.prur_ly.Tag = "3";
			this.prur_ly.Text = "h";
			this.prur_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label26
			// 
			this.label26.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label26.Location = new System.Drawing.Point(20, 90);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(55, 19);
			this.label26.TabIndex = 19;
			this.label26.Text = "PRUR";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prfh_ly
			// 
			this.prfh_ly.BackColor = System.Drawing.SystemColors.Control;
			this.prfh_ly.Location = new System.Drawing.Point(161, 70);
			this.prfh_ly.Name = "prfh_ly";
			this.prfh_ly.Size = new System.Drawing.Size(16, 19);
			this.prfh_ly.TabIndex = 16;
			this.prfh_ly.Tag = "2";
			this.prfh_ly.Text = "h";
			this.prfh_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label28
			// 
			this.label28.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label28.Location = new System.Drawing.Point(20, 70);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(55, 19);
			this.label28.TabIndex = 15;
			this.label28.Text = "PRFH";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prfl_ly
			// 
			this.prfl_ly.BackColor = System.Drawing.SystemColors.Control;
			this.prfl_ly.Location = new System.Drawing.Point(161, 50);
			this.prfl_ly.Name = "prfl_ly";
			this.prfl_ly.Size = new System.Drawing.Size(16, 19);
			this.prfl_ly.TabIndex = 12;
			this.prfl_ly.Tag = "1";
			this.prfl_ly.Text = "h";
			this.prfl_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label30
			// 
			this.label30.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label30.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label30.Location = new System.Drawing.Point(20, 50);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(55, 19);
			this.label30.TabIndex = 11;
			this.label30.Text = "RFL";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmv_ly
			// 
			this.prmv_ly.BackColor = System.Drawing.SystemColors.Control;
			this.prmv_ly.Location = new System.Drawing.Point(161, 30);
			this.prmv_ly.Name = "prmv_ly";
			this.prmv_ly.Size = new System.Drawing.Size(16, 19);
			this.prmv_ly.TabIndex = 8;
			this.prmv_ly.Tag = "0";
			this.prmv_ly.Text = "h";
			this.prmv_ly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label32
			// 
			this.label32.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label32.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label32.Location = new System.Drawing.Point(20, 30);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(55, 19);
			this.label32.TabIndex = 7;
			this.label32.Text = "PRMV";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MM10_00y
			// 
			this.MM10_00y.BackColor = System.Drawing.Color.DarkGray;
			this.MM10_00y.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MM10_00y.Cursor = System.Windows.Forms.Cursors.Hand;
			this.MM10_00y.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.MM10_00y.Location = new System.Drawing.Point(7, 3);
			this.MM10_00y.Name = "MM10_00y";
			this.MM10_00y.Size = new System.Drawing.Size(180, 23);
			this.MM10_00y.TabIndex = 1;
			this.MM10_00y.Tag = "1";
			this.MM10_00y.Text = "Y axis";
			this.MM10_00y.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.MM10_00y.Click += new System.EventHandler(this.MM10_00_Click);
			// 
			// panel3
			// 
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.panel6);
			this.panel3.Controls.Add(this.bt_defo_z);
			this.panel3.Controls.Add(this.rirq_tz);
			this.panel3.Controls.Add(this.renv2_tz);
			this.panel3.Controls.Add(this.renv1_tz);
			this.panel3.Controls.Add(this.prmg_tz);
			this.panel3.Controls.Add(this.prmd_tz);
			this.panel3.Controls.Add(this.prdp_tz);
			this.panel3.Controls.Add(this.prdr_tz);
			this.panel3.Controls.Add(this.prur_tz);
			this.panel3.Controls.Add(this.prfh_tz);
			this.panel3.Controls.Add(this.prfl_tz);
			this.panel3.Controls.Add(this.prmv_tz);
			this.panel3.Controls.Add(this.renv2_lz);
			this.panel3.Controls.Add(this.label36);
			this.panel3.Controls.Add(this.rirq_lz);
			this.panel3.Controls.Add(this.label38);
			this.panel3.Controls.Add(this.renv1_lz);
			this.panel3.Controls.Add(this.label40);
			this.panel3.Controls.Add(this.prmd_lz);
			this.panel3.Controls.Add(this.label48);
			this.panel3.Controls.Add(this.prdp_lz);
			this.panel3.Controls.Add(this.label50);
			this.panel3.Controls.Add(this.prmg_lz);
			this.panel3.Controls.Add(this.label52);
			this.panel3.Controls.Add(this.prdr_lz);
			this.panel3.Controls.Add(this.label54);
			this.panel3.Controls.Add(this.prur_lz);
			this.panel3.Controls.Add(this.label56);
			this.panel3.Controls.Add(this.prfh_lz);
			this.panel3.Controls.Add(this.label58);
			this.panel3.Controls.Add(this.prfl_lz);
			this.panel3.Controls.Add(this.label60);
			this.panel3.Controls.Add(this.prmv_lz);
			this.panel3.Controls.Add(this.label62);
			this.panel3.Controls.Add(this.MM10_00z);
			this.panel3.Location = new System.Drawing.Point(418, 27);
			this.panel3.Name = "panel3";
			this.panel3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.panel3.Size = new System.Drawing.Size(195, 388);
			this.panel3.TabIndex = 6;
			// 
			// panel6
			// 
			this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel6.Controls.Add(this.bt_Advanced_Z);
			this.panel6.Controls.Add(this.label155);
			this.panel6.Controls.Add(this.label156);
			this.panel6.Controls.Add(this.label157);
			this.panel6.Controls.Add(this.port_k_z_0);
			this.panel6.Controls.Add(this.port_k_z_1);
			this.panel6.Controls.Add(this.port_k_z_2);
			this.panel6.Controls.Add(this.port_k_z_3);
			this.panel6.Controls.Add(this.port_u_z_0);
			this.panel6.Controls.Add(this.port_u_z_1);
			this.panel6.Controls.Add(this.port_u_z_2);
			this.panel6.Controls.Add(this.port_u_z_3);
			this.panel6.Controls.Add(this.label35);
			this.panel6.Controls.Add(this.label37);
			this.panel6.Controls.Add(this.label39);
			this.panel6.Controls.Add(this.label41);
			this.panel6.Controls.Add(this.port_z_0);
			this.panel6.Controls.Add(this.port_z_1);
			this.panel6.Controls.Add(this.port_z_2);
			this.panel6.Controls.Add(this.port_z_3);
			this.panel6.Controls.Add(this.label66);
			this.panel6.Location = new System.Drawing.Point(20, 280);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(140, 100);
			this.panel6.TabIndex = 112;
			// 
			// bt_Advanced_Z
			// 
			this.bt_Advanced_Z.Location = new System.Drawing.Point(53, 73);
			this.bt_Advanced_Z.Name = "bt_Advanced_Z";
			this.bt_Advanced_Z.Size = new System.Drawing.Size(81, 22);
			this.bt_Advanced_Z.TabIndex = 166;
			this.bt_Advanced_Z.Tag = "2";
			this.bt_Advanced_Z.Text = "Advanced";
			this.bt_Advanced_Z.UseVisualStyleBackColor = true;
			this.bt_Advanced_Z.Click += new System.EventHandler(this.bt_Advanced_X_Click);
			// 
			// label155
			// 
			this.label155.AutoSize = true;
			this.label155.Location = new System.Drawing.Point(51, 57);
			this.label155.Name = "label155";
			this.label155.Size = new System.Drawing.Size(29, 12);
			this.label155.TabIndex = 165;
			this.label155.Text = "undo";
			// 
			// label156
			// 
			this.label156.AutoSize = true;
			this.label156.Location = new System.Drawing.Point(55, 39);
			this.label156.Name = "label156";
			this.label156.Size = new System.Drawing.Size(21, 12);
			this.label156.TabIndex = 164;
			this.label156.Text = "init";
			// 
			// label157
			// 
			this.label157.AutoSize = true;
			this.label157.Location = new System.Drawing.Point(53, 18);
			this.label157.Name = "label157";
			this.label157.Size = new System.Drawing.Size(23, 12);
			this.label157.TabIndex = 163;
			this.label157.Text = "use";
			// 
			// port_k_z_0
			// 
			this.port_k_z_0.AutoSize = true;
			this.port_k_z_0.BackColor = System.Drawing.Color.Tomato;
			this.port_k_z_0.Location = new System.Drawing.Point(125, 19);
			this.port_k_z_0.Name = "port_k_z_0";
			this.port_k_z_0.Size = new System.Drawing.Size(9, 12);
			this.port_k_z_0.TabIndex = 162;
			this.port_k_z_0.Tag = "200";
			this.port_k_z_0.Text = " ";
			this.port_k_z_0.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_z_1
			// 
			this.port_k_z_1.AutoSize = true;
			this.port_k_z_1.BackColor = System.Drawing.Color.Tomato;
			this.port_k_z_1.Location = new System.Drawing.Point(112, 19);
			this.port_k_z_1.Name = "port_k_z_1";
			this.port_k_z_1.Size = new System.Drawing.Size(9, 12);
			this.port_k_z_1.TabIndex = 161;
			this.port_k_z_1.Tag = "201";
			this.port_k_z_1.Text = " ";
			this.port_k_z_1.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_z_2
			// 
			this.port_k_z_2.AutoSize = true;
			this.port_k_z_2.BackColor = System.Drawing.Color.Tomato;
			this.port_k_z_2.Location = new System.Drawing.Point(99, 19);
			this.port_k_z_2.Name = "port_k_z_2";
			this.port_k_z_2.Size = new System.Drawing.Size(9, 12);
			this.port_k_z_2.TabIndex = 160;
			this.port_k_z_2.Tag = "202";
			this.port_k_z_2.Text = " ";
			this.port_k_z_2.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_z_3
			// 
			this.port_k_z_3.AutoSize = true;
			this.port_k_z_3.BackColor = System.Drawing.Color.Tomato;
			this.port_k_z_3.Location = new System.Drawing.Point(86, 19);
			this.port_k_z_3.Name = "port_k_z_3";
			this.port_k_z_3.Size = new System.Drawing.Size(9, 12);
			this.port_k_z_3.TabIndex = 159;
			this.port_k_z_3.Tag = "203";
			this.port_k_z_3.Text = " ";
			this.port_k_z_3.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_u_z_0
			// 
			this.port_u_z_0.AutoSize = true;
			this.port_u_z_0.BackColor = System.Drawing.Color.Blue;
			this.port_u_z_0.Location = new System.Drawing.Point(125, 58);
			this.port_u_z_0.Name = "port_u_z_0";
			this.port_u_z_0.Size = new System.Drawing.Size(9, 12);
			this.port_u_z_0.TabIndex = 154;
			this.port_u_z_0.Tag = "1200";
			this.port_u_z_0.Text = " ";
			this.port_u_z_0.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_z_1
			// 
			this.port_u_z_1.AutoSize = true;
			this.port_u_z_1.BackColor = System.Drawing.Color.Blue;
			this.port_u_z_1.Location = new System.Drawing.Point(112, 58);
			this.port_u_z_1.Name = "port_u_z_1";
			this.port_u_z_1.Size = new System.Drawing.Size(9, 12);
			this.port_u_z_1.TabIndex = 153;
			this.port_u_z_1.Tag = "1201";
			this.port_u_z_1.Text = " ";
			this.port_u_z_1.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_z_2
			// 
			this.port_u_z_2.AutoSize = true;
			this.port_u_z_2.BackColor = System.Drawing.Color.Blue;
			this.port_u_z_2.Location = new System.Drawing.Point(99, 58);
			this.port_u_z_2.Name = "port_u_z_2";
			this.port_u_z_2.Size = new System.Drawing.Size(9, 12);
			this.port_u_z_2.TabIndex = 152;
			this.port_u_z_2.Tag = "1202";
			this.port_u_z_2.Text = " ";
			this.port_u_z_2.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_z_3
			// 
			this.port_u_z_3.AutoSize = true;
			this.port_u_z_3.BackColor = System.Drawing.Color.Blue;
			this.port_u_z_3.Location = new System.Drawing.Point(86, 58);
			this.port_u_z_3.Name = "port_u_z_3";
			this.port_u_z_3.Size = new System.Drawing.Size(9, 12);
			this.port_u_z_3.TabIndex = 151;
			this.port_u_z_3.Tag = "1203";
			this.port_u_z_3.Text = " ";
			this.port_u_z_3.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(124, 6);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(11, 12);
			this.label35.TabIndex = 127;
			this.label35.Text = "0";
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Location = new System.Drawing.Point(112, 6);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(11, 12);
			this.label37.TabIndex = 126;
			this.label37.Text = "1";
			// 
			// label39
			// 
			this.label39.AutoSize = true;
			this.label39.Location = new System.Drawing.Point(99, 6);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(11, 12);
			this.label39.TabIndex = 125;
			this.label39.Text = "2";
			// 
			// label41
			// 
			this.label41.AutoSize = true;
			this.label41.Location = new System.Drawing.Point(86, 6);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(11, 12);
			this.label41.TabIndex = 124;
			this.label41.Text = "3";
			// 
			// port_z_0
			// 
			this.port_z_0.AutoSize = true;
			this.port_z_0.BackColor = System.Drawing.Color.Blue;
			this.port_z_0.Location = new System.Drawing.Point(125, 40);
			this.port_z_0.Name = "port_z_0";
			this.port_z_0.Size = new System.Drawing.Size(9, 12);
			this.port_z_0.TabIndex = 120;
			this.port_z_0.Tag = "200";
			this.port_z_0.Text = " ";
			this.port_z_0.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_z_1
			// 
			this.port_z_1.AutoSize = true;
			this.port_z_1.BackColor = System.Drawing.Color.Blue;
			this.port_z_1.Location = new System.Drawing.Point(112, 40);
			this.port_z_1.Name = "port_z_1";
			this.port_z_1.Size = new System.Drawing.Size(9, 12);
			this.port_z_1.TabIndex = 119;
			this.port_z_1.Tag = "201";
			this.port_z_1.Text = " ";
			this.port_z_1.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_z_2
			// 
			this.port_z_2.AutoSize = true;
			this.port_z_2.BackColor = System.Drawing.Color.Blue;
			this.port_z_2.Location = new System.Drawing.Point(99, 40);
			this.port_z_2.Name = "port_z_2";
			this.port_z_2.Size = new System.Drawing.Size(9, 12);
			this.port_z_2.TabIndex = 118;
			this.port_z_2.Tag = "202";
			this.port_z_2.Text = " ";
			this.port_z_2.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_z_3
			// 
			this.port_z_3.AutoSize = true;
			this.port_z_3.BackColor = System.Drawing.Color.Blue;
			this.port_z_3.Location = new System.Drawing.Point(86, 40);
			this.port_z_3.Name = "port_z_3";
			this.port_z_3.Size = new System.Drawing.Size(9, 12);
			this.port_z_3.TabIndex = 117;
			this.port_z_3.Tag = "203";
			this.port_z_3.Text = " ";
			this.port_z_3.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// label66
			// 
			this.label66.AutoSize = true;
			this.label66.Location = new System.Drawing.Point(3, 6);
			this.label66.Name = "label66";
			this.label66.Size = new System.Drawing.Size(35, 12);
			this.label66.TabIndex = 111;
			this.label66.Text = "PORT";
			// 
			// bt_defo_z
			// 
			this.bt_defo_z.Location = new System.Drawing.Point(20, 255);
			this.bt_defo_z.Name = "bt_defo_z";
			this.bt_defo_z.Size = new System.Drawing.Size(140, 19);
			this.bt_defo_z.TabIndex = 100;
			this.bt_defo_z.Tag = "200";
			this.bt_defo_z.Text = "default";
			this.bt_defo_z.UseVisualStyleBackColor = true;
			this.bt_defo_z.Click += new System.EventHandler(this.Button1_Click);
			// 
			// rirq_tz
			// 
			this.rirq_tz.Location = new System.Drawing.Point(75, 230);
			this.rirq_tz.Name = "rirq_tz";
			this.rirq_tz.ReadOnly = true;
			this.rirq_tz.ShortcutsEnabled = false;
			this.rirq_tz.Size = new System.Drawing.Size(85, 19);
			this.rirq_tz.TabIndex = 99;
			this.rirq_tz.Tag = "210";
			this.rirq_tz.Text = "00000000";
			this.rirq_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.rirq_tz.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.rirq_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv2_tz
			// 
			this.renv2_tz.Location = new System.Drawing.Point(75, 210);
			this.renv2_tz.Name = "renv2_tz";
			this.renv2_tz.ReadOnly = true;
			this.renv2_tz.ShortcutsEnabled = false;
			this.renv2_tz.Size = new System.Drawing.Size(85, 19);
			this.renv2_tz.TabIndex = 97;
			this.renv2_tz.Tag = "209";
			this.renv2_tz.Text = "00000000";
			this.renv2_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.renv2_tz.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.renv2_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv1_tz
			// 
			this.renv1_tz.Location = new System.Drawing.Point(75, 190);
			this.renv1_tz.Name = "renv1_tz";
			this.renv1_tz.ReadOnly = true;
			this.renv1_tz.ShortcutsEnabled = false;
			this.renv1_tz.Size = new System.Drawing.Size(85, 19);
			this.renv1_tz.TabIndex = 96;
			this.renv1_tz.Tag = "208";
			this.renv1_tz.Text = "00000000";
			this.renv1_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.renv1_tz.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.renv1_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmg_tz
			// 
			this.prmg_tz.Location = new System.Drawing.Point(75, 130);
			this.prmg_tz.Name = "prmg_tz";
			this.prmg_tz.ReadOnly = true;
			this.prmg_tz.ShortcutsEnabled = false;
			this.prmg_tz.Size = new System.Drawing.Size(85, 19);
			this.prmg_tz.TabIndex = 95;
			this.prmg_tz.Tag = "205";
			this.prmg_tz.Text = "00000000";
			this.prmg_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmg_tz.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.prmg_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmd_tz
			// 
			this.prmd_tz.Location = new System.Drawing.Point(75, 170);
			this.prmd_tz.Name = "prmd_tz";
			this.prmd_tz.ReadOnly = true;
			this.prmd_tz.ShortcutsEnabled = false;
			this.prmd_tz.Size = new System.Drawing.Size(85, 19);
			this.prmd_tz.TabIndex = 94;
			this.prmd_tz.Tag = "207";
			this.prmd_tz.Text = "00000000";
			this.prmd_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmd_tz.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.prmd_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prdp_tz
			// 
			this.prdp_tz.Location = new System.Drawing.Point(75, 150);
			this.prdp_tz.Name = "prdp_tz";
			this.prdp_tz.ShortcutsEnabled = false;
			this.prdp_tz.Size = new System.Drawing.Size(85, 19);
			this.prdp_tz.TabIndex = 90;
			this.prdp_tz.Tag = "206";
			this.prdp_tz.Text = "00000000";
			this.prdp_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prdp_tz.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prdp_tz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prdp_tz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prdp_tz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prdp_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prdr_tz
			// 
			this.prdr_tz.Location = new System.Drawing.Point(75, 110);
			this.prdr_tz.Name = "prdr_tz";
			this.prdr_tz.ShortcutsEnabled = false;
			this.prdr_tz.Size = new System.Drawing.Size(85, 19);
			this.prdr_tz.TabIndex = 89;
			this.prdr_tz.Tag = "204";
			this.prdr_tz.Text = "00000000";
			this.prdr_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prdr_tz.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prdr_tz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prdr_tz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prdr_tz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prdr_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prur_tz
			// 
			this.prur_tz.Location = new System.Drawing.Point(75, 90);
			this.prur_tz.Name = "prur_tz";
			this.prur_tz.ShortcutsEnabled = false;
			this.prur_tz.Size = new System.Drawing.Size(85, 19);
			this.prur_tz.TabIndex = 88;
			this.prur_tz.Tag = "203";
			this.prur_tz.Text = "00000000";
			this.prur_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prur_tz.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prur_tz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prur_tz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prur_tz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prur_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prfh_tz
			// 
			this.prfh_tz.Location = new System.Drawing.Point(75, 70);
			this.prfh_tz.Name = "prfh_tz";
			this.prfh_tz.ShortcutsEnabled = false;
			this.prfh_tz.Size = new System.Drawing.Size(85, 19);
			this.prfh_tz.TabIndex = 87;
			this.prfh_tz.Tag = "202";
			this.prfh_tz.Text = "00000000";
			this.prfh_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prfh_tz.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prfh_tz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prfh_tz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prfh_tz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prfh_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prfl_tz
			// 
			this.prfl_tz.Location = new System.Drawing.Point(75, 50);
			this.prfl_tz.Name = "prfl_tz";
			this.prfl_tz.ShortcutsEnabled = false;
			this.prfl_tz.Size = new System.Drawing.Size(85, 19);
			this.prfl_tz.TabIndex = 86;
			this.prfl_tz.Tag = "201";
			this.prfl_tz.Text = "00000000";
			this.prfl_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prfl_tz.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prfl_tz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prfl_tz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prfl_tz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prfl_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmv_tz
			// 
			this.prmv_tz.Location = new System.Drawing.Point(75, 30);
			this.prmv_tz.Name = "prmv_tz";
			this.prmv_tz.ShortcutsEnabled = false;
			this.prmv_tz.Size = new System.Drawing.Size(85, 19);
			this.prmv_tz.TabIndex = 85;
			this.prmv_tz.Tag = "200";
			this.prmv_tz.Text = "00000000";
			this.prmv_tz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmv_tz.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prmv_tz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prmv_tz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prmv_tz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prmv_tz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv2_lz
			// 
			this.renv2_lz.BackColor = System.Drawing.SystemColors.Control;
			this.renv2_lz.Location = new System.Drawing.Point(161, 210);
			this.renv2_lz.Name = "renv2_lz";
			this.renv2_lz.Size = new System.Drawing.Size(16, 19);
			this.renv2_lz.TabIndex = 54;
			this.renv2_lz.Tag = "12";
			this.renv2_lz.Text = "h";
			this.renv2_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label36
			// 
			this.label36.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label36.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label36.Location = new System.Drawing.Point(20, 210);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(55, 19);
			this.label36.TabIndex = 53;
			this.label36.Text = "RENV2";
			this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// rirq_lz
			// 
			this.rirq_lz.BackColor = System.Drawing.SystemColors.Control;
			this.rirq_lz.Location = new System.Drawing.Point(161, 230);
			this.rirq_lz.Name = "rirq_lz";
			this.rirq_lz.Size = new System.Drawing.Size(16, 19);
			this.rirq_lz.TabIndex = 52;
			this.rirq_lz.Tag = "14";
			this.rirq_lz.Text = "h";
			this.rirq_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label38
			// 
			this.label38.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label38.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label38.Location = new System.Drawing.Point(20, 230);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(55, 19);
			this.label38.TabIndex = 51;
			this.label38.Text = "RIRQ";
			this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// renv1_lz
			// 
			this.renv1_lz.BackColor = System.Drawing.SystemColors.Control;
			this.renv1_lz.Location = new System.Drawing.Point(161, 190);
			this.renv1_lz.Name = "renv1_lz";
			this.renv1_lz.Size = new System.Drawing.Size(16, 19);
			this.renv1_lz.TabIndex = 50;
			this.renv1_lz.Tag = "11";
			this.renv1_lz.Text = "h";
			this.renv1_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label40
			// 
			this.label40.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label40.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label40.Location = new System.Drawing.Point(20, 190);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(55, 19);
			this.label40.TabIndex = 49;
			this.label40.Text = "RENV1";
			this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmd_lz
			// 
			this.prmd_lz.BackColor = System.Drawing.SystemColors.Control;
			this.prmd_lz.Location = new System.Drawing.Point(161, 170);
			this.prmd_lz.Name = "prmd_lz";
			this.prmd_lz.Size = new System.Drawing.Size(16, 19);
			this.prmd_lz.TabIndex = 36;
			this.prmd_lz.Tag = "9";
			this.prmd_lz.Text = "h";
			this.prmd_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label48
			// 
			this.label48.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label48.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label48.Location = new System.Drawing.Point(20, 170);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(55, 19);
			this.label48.TabIndex = 35;
			this.label48.Text = "PRMD";
			this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prdp_lz
			// 
			this.prdp_lz.BackColor = System.Drawing.SystemColors.Control;
			this.prdp_lz.Location = new System.Drawing.Point(161, 150);
			this.prdp_lz.Name = "prdp_lz";
			this.prdp_lz.Size = new System.Drawing.Size(16, 19);
			this.prdp_lz.TabIndex = 32;
			this.prdp_lz.Tag = "5";
			this.prdp_lz.Text = "h";
			this.prdp_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label50
			// 
			this.label50.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label50.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label50.Location = new System.Drawing.Point(20, 150);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(55, 19);
			this.label50.TabIndex = 31;
			this.label50.Text = "PRDP";
			this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmg_lz
			// 
			this.prmg_lz.BackColor = System.Drawing.SystemColors.Control;
			this.prmg_lz.Location = new System.Drawing.Point(161, 130);
			this.prmg_lz.Name = "prmg_lz";
			this.prmg_lz.Size = new System.Drawing.Size(16, 19);
			this.prmg_lz.TabIndex = 28;
			this.prmg_lz.Tag = "10";
			this.prmg_lz.Text = "h";
			this.prmg_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label52
			// 
			this.label52.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label52.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label52.Location = new System.Drawing.Point(20, 130);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(55, 19);
			this.label52.TabIndex = 27;
			this.label52.Text = "RMG";
			this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prdr_lz
			// 
			this.prdr_lz.BackColor = System.Drawing.SystemColors.Control;
			this.prdr_lz.Location = new System.Drawing.Point(161, 110);
			this.prdr_lz.Name = "prdr_lz";
			this.prdr_lz.Size = new System.Drawing.Size(16, 19);
			this.prdr_lz.TabIndex = 24;
			this.prdr_lz.Tag = "4";
			this.prdr_lz.Text = "h";
			this.prdr_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label54
			// 
			this.label54.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label54.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label54.Location = new System.Drawing.Point(20, 110);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(55, 19);
			this.label54.TabIndex = 23;
			this.label54.Text = "PRDR";
			this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prur_lz
			// 
			this.prur_lz.BackColor = System.Drawing.SystemColors.Control;
			this.prur_lz.Location = new System.Drawing.Point(161, 90);
			this.prur_lz.Name = "prur_lz";
			this.prur_lz.Size = new System.Drawing.Size(16, 19);
			this.prur_lz.TabIndex = 20;
			this.prur_lz.Tag = "3";
			this.prur_lz.Text = "h";
			this.prur_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label56
			// 
			this.label56.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label56.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label56.Location = new System.Drawing.Point(20, 90);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(55, 19);
			this.label56.TabIndex = 19;
			this.label56.Text = "PRUR";
			this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prfh_lz
			// 
			this.prfh_lz.BackColor = System.Drawing.SystemColors.Control;
			this.prfh_lz.Location = new System.Drawing.Point(161, 70);
			this.prfh_lz.Name = "prfh_lz";
			this.prfh_lz.Size = new System.Drawing.Size(16, 19);
			this.prfh_lz.TabIndex = 16;
			this.prfh_lz.Tag = "2";
			this.prfh_lz.Text = "h";
			this.prfh_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label58
			// 
			this.label58.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label58.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label58.Location = new System.Drawing.Point(20, 70);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(55, 19);
			this.label58.TabIndex = 15;
			this.label58.Text = "PRFH";
			this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prfl_lz
			// 
			this.prfl_lz.BackColor = System.Drawing.SystemColors.Control;
			this.prfl_lz.Location = new System.Drawing.Point(161, 50);
			this.prfl_lz.Name = "prfl_lz";
			this.prfl_lz.Size = new System.Drawing.Size(16, 19);
			this.prfl_lz.TabIndex = 12;
			this.prfl_lz.Tag = "1";
			this.prfl_lz.Text = "h";
			this.prfl_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label60
			// 
			this.label60.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label60.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label60.Location = new System.Drawing.Point(20, 50);
			this.label60.Name = "label60";
			this.label60.Size = new System.Drawing.Size(55, 19);
			this.label60.TabIndex = 11;
			this.label60.Text = "RFL";
			this.label60.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmv_lz
			// 
			this.prmv_lz.BackColor = System.Drawing.SystemColors.Control;
			this.prmv_lz.Location = new System.Drawing.Point(161, 30);
			this.prmv_lz.Name = "prmv_lz";
			this.prmv_lz.Size = new System.Drawing.Size(16, 19);
			this.prmv_lz.TabIndex = 8;
			this.prmv_lz.Tag = "0";
			this.prmv_lz.Text = "h";
			this.prmv_lz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label62
			// 
			this.label62.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label62.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label62.Location = new System.Drawing.Point(20, 30);
			this.label62.Name = "label62";
			this.label62.Size = new System.Drawing.Size(55, 19);
			this.label62.TabIndex = 7;
			this.label62.Text = "PRMV";
			this.label62.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MM10_00z
			// 
			this.MM10_00z.BackColor = System.Drawing.Color.DarkGray;
			this.MM10_00z.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MM10_00z.Cursor = System.Windows.Forms.Cursors.Hand;
			this.MM10_00z.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.MM10_00z.Location = new System.Drawing.Point(7, 3);
			this.MM10_00z.Name = "MM10_00z";
			this.MM10_00z.Size = new System.Drawing.Size(180, 23);
			this.MM10_00z.TabIndex = 1;
			this.MM10_00z.Tag = "2";
			this.MM10_00z.Text = "Z axis";
			this.MM10_00z.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.MM10_00z.Click += new System.EventHandler(this.MM10_00_Click);
			// 
			// panel4
			// 
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel4.Controls.Add(this.panel7);
			this.panel4.Controls.Add(this.bt_defo_u);
			this.panel4.Controls.Add(this.rirq_tu);
			this.panel4.Controls.Add(this.renv2_tu);
			this.panel4.Controls.Add(this.renv1_tu);
			this.panel4.Controls.Add(this.prmg_tu);
			this.panel4.Controls.Add(this.prmd_tu);
			this.panel4.Controls.Add(this.prdp_tu);
			this.panel4.Controls.Add(this.prdr_tu);
			this.panel4.Controls.Add(this.prur_tu);
			this.panel4.Controls.Add(this.prfh_tu);
			this.panel4.Controls.Add(this.prfl_tu);
			this.panel4.Controls.Add(this.prmv_tu);
			this.panel4.Controls.Add(this.renv2_lu);
			this.panel4.Controls.Add(this.label67);
			this.panel4.Controls.Add(this.rirq_lu);
			this.panel4.Controls.Add(this.label69);
			this.panel4.Controls.Add(this.renv1_lu);
			this.panel4.Controls.Add(this.label71);
			this.panel4.Controls.Add(this.prmd_lu);
			this.panel4.Controls.Add(this.label79);
			this.panel4.Controls.Add(this.prdp_lu);
			this.panel4.Controls.Add(this.label81);
			this.panel4.Controls.Add(this.prmg_lu);
			this.panel4.Controls.Add(this.label83);
			this.panel4.Controls.Add(this.prdr_lu);
			this.panel4.Controls.Add(this.label85);
			this.panel4.Controls.Add(this.prur_lu);
			this.panel4.Controls.Add(this.label87);
			this.panel4.Controls.Add(this.prfh_lu);
			this.panel4.Controls.Add(this.label89);
			this.panel4.Controls.Add(this.prfl_lu);
			this.panel4.Controls.Add(this.label91);
			this.panel4.Controls.Add(this.prmv_lu);
			this.panel4.Controls.Add(this.label93);
			this.panel4.Controls.Add(this.MM10_00u);
			this.panel4.Location = new System.Drawing.Point(623, 27);
			this.panel4.Name = "panel4";
			this.panel4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.panel4.Size = new System.Drawing.Size(195, 388);
			this.panel4.TabIndex = 7;
			// 
			// panel7
			// 
			this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel7.Controls.Add(this.bt_Advanced_U);
			this.panel7.Controls.Add(this.port_k_u_0);
			this.panel7.Controls.Add(this.port_k_u_1);
			this.panel7.Controls.Add(this.port_k_u_2);
			this.panel7.Controls.Add(this.port_k_u_3);
			this.panel7.Controls.Add(this.port_u_u_0);
			this.panel7.Controls.Add(this.port_u_u_1);
			this.panel7.Controls.Add(this.port_u_u_2);
			this.panel7.Controls.Add(this.port_u_u_3);
			this.panel7.Controls.Add(this.label86);
			this.panel7.Controls.Add(this.label88);
			this.panel7.Controls.Add(this.label90);
			this.panel7.Controls.Add(this.label68);
			this.panel7.Controls.Add(this.label70);
			this.panel7.Controls.Add(this.label72);
			this.panel7.Controls.Add(this.label74);
			this.panel7.Controls.Add(this.port_u_0);
			this.panel7.Controls.Add(this.port_u_1);
			this.panel7.Controls.Add(this.port_u_2);
			this.panel7.Controls.Add(this.port_u_3);
			this.panel7.Controls.Add(this.label97);
			this.panel7.Location = new System.Drawing.Point(20, 280);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(140, 100);
			this.panel7.TabIndex = 112;
			// 
			// bt_Advanced_U
			// 
			this.bt_Advanced_U.Location = new System.Drawing.Point(52, 73);
			this.bt_Advanced_U.Name = "bt_Advanced_U";
			this.bt_Advanced_U.Size = new System.Drawing.Size(81, 22);
			this.bt_Advanced_U.TabIndex = 163;
			this.bt_Advanced_U.Tag = "3";
			this.bt_Advanced_U.Text = "Advanced";
			this.bt_Advanced_U.UseVisualStyleBackColor = true;
			this.bt_Advanced_U.Click += new System.EventHandler(this.bt_Advanced_X_Click);
			// 
			// port_k_u_0
			// 
			this.port_k_u_0.AutoSize = true;
			this.port_k_u_0.BackColor = System.Drawing.Color.Tomato;
			this.port_k_u_0.Location = new System.Drawing.Point(124, 20);
			this.port_k_u_0.Name = "port_k_u_0";
			this.port_k_u_0.Size = new System.Drawing.Size(9, 12);
			this.port_k_u_0.TabIndex = 162;
			this.port_k_u_0.Tag = "300";
			this.port_k_u_0.Text = " ";
			this.port_k_u_0.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_u_1
			// 
			this.port_k_u_1.AutoSize = true;
			this.port_k_u_1.BackColor = System.Drawing.Color.Tomato;
			this.port_k_u_1.Location = new System.Drawing.Point(111, 20);
			this.port_k_u_1.Name = "port_k_u_1";
			this.port_k_u_1.Size = new System.Drawing.Size(9, 12);
			this.port_k_u_1.TabIndex = 161;
			this.port_k_u_1.Tag = "301";
			this.port_k_u_1.Text = " ";
			this.port_k_u_1.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_u_2
			// 
			this.port_k_u_2.AutoSize = true;
			this.port_k_u_2.BackColor = System.Drawing.Color.Tomato;
			this.port_k_u_2.Location = new System.Drawing.Point(98, 20);
			this.port_k_u_2.Name = "port_k_u_2";
			this.port_k_u_2.Size = new System.Drawing.Size(9, 12);
			this.port_k_u_2.TabIndex = 160;
			this.port_k_u_2.Tag = "302";
			this.port_k_u_2.Text = " ";
			this.port_k_u_2.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_k_u_3
			// 
			this.port_k_u_3.AutoSize = true;
			this.port_k_u_3.BackColor = System.Drawing.Color.Tomato;
			this.port_k_u_3.Location = new System.Drawing.Point(85, 20);
			this.port_k_u_3.Name = "port_k_u_3";
			this.port_k_u_3.Size = new System.Drawing.Size(9, 12);
			this.port_k_u_3.TabIndex = 159;
			this.port_k_u_3.Tag = "303";
			this.port_k_u_3.Text = " ";
			this.port_k_u_3.Click += new System.EventHandler(this.port_k_x_7_Click);
			// 
			// port_u_u_0
			// 
			this.port_u_u_0.AutoSize = true;
			this.port_u_u_0.BackColor = System.Drawing.Color.Blue;
			this.port_u_u_0.Location = new System.Drawing.Point(124, 59);
			this.port_u_u_0.Name = "port_u_u_0";
			this.port_u_u_0.Size = new System.Drawing.Size(9, 12);
			this.port_u_u_0.TabIndex = 154;
			this.port_u_u_0.Tag = "1300";
			this.port_u_u_0.Text = " ";
			this.port_u_u_0.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_u_1
			// 
			this.port_u_u_1.AutoSize = true;
			this.port_u_u_1.BackColor = System.Drawing.Color.Blue;
			this.port_u_u_1.Location = new System.Drawing.Point(111, 59);
			this.port_u_u_1.Name = "port_u_u_1";
			this.port_u_u_1.Size = new System.Drawing.Size(9, 12);
			this.port_u_u_1.TabIndex = 153;
			this.port_u_u_1.Tag = "1301";
			this.port_u_u_1.Text = " ";
			this.port_u_u_1.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_u_2
			// 
			this.port_u_u_2.AutoSize = true;
			this.port_u_u_2.BackColor = System.Drawing.Color.Blue;
			this.port_u_u_2.Location = new System.Drawing.Point(98, 59);
			this.port_u_u_2.Name = "port_u_u_2";
			this.port_u_u_2.Size = new System.Drawing.Size(9, 12);
			this.port_u_u_2.TabIndex = 152;
			this.port_u_u_2.Tag = "1302";
			this.port_u_u_2.Text = " ";
			this.port_u_u_2.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_u_3
			// 
			this.port_u_u_3.AutoSize = true;
			this.port_u_u_3.BackColor = System.Drawing.Color.Blue;
			this.port_u_u_3.Location = new System.Drawing.Point(85, 59);
			this.port_u_u_3.Name = "port_u_u_3";
			this.port_u_u_3.Size = new System.Drawing.Size(9, 12);
			this.port_u_u_3.TabIndex = 151;
			this.port_u_u_3.Tag = "1303";
			this.port_u_u_3.Text = " ";
			this.port_u_u_3.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// label86
			// 
			this.label86.AutoSize = true;
			this.label86.Location = new System.Drawing.Point(46, 57);
			this.label86.Name = "label86";
			this.label86.Size = new System.Drawing.Size(29, 12);
			this.label86.TabIndex = 133;
			this.label86.Text = "undo";
			// 
			// label88
			// 
			this.label88.AutoSize = true;
			this.label88.Location = new System.Drawing.Point(48, 39);
			this.label88.Name = "label88";
			this.label88.Size = new System.Drawing.Size(21, 12);
			this.label88.TabIndex = 132;
			this.label88.Text = "init";
			// 
			// label90
			// 
			this.label90.AutoSize = true;
			this.label90.Location = new System.Drawing.Point(46, 18);
			this.label90.Name = "label90";
			this.label90.Size = new System.Drawing.Size(23, 12);
			this.label90.TabIndex = 131;
			this.label90.Text = "use";
			// 
			// label68
			// 
			this.label68.AutoSize = true;
			this.label68.Location = new System.Drawing.Point(122, 7);
			this.label68.Name = "label68";
			this.label68.Size = new System.Drawing.Size(11, 12);
			this.label68.TabIndex = 127;
			this.label68.Text = "0";
			// 
			// label70
			// 
			this.label70.AutoSize = true;
			this.label70.Location = new System.Drawing.Point(110, 7);
			this.label70.Name = "label70";
			this.label70.Size = new System.Drawing.Size(11, 12);
			this.label70.TabIndex = 126;
			this.label70.Text = "1";
			// 
			// label72
			// 
			this.label72.AutoSize = true;
			this.label72.Location = new System.Drawing.Point(97, 7);
			this.label72.Name = "label72";
			this.label72.Size = new System.Drawing.Size(11, 12);
			this.label72.TabIndex = 125;
			this.label72.Text = "2";
			// 
			// label74
			// 
			this.label74.AutoSize = true;
			this.label74.Location = new System.Drawing.Point(84, 7);
			this.label74.Name = "label74";
			this.label74.Size = new System.Drawing.Size(11, 12);
			this.label74.TabIndex = 124;
			this.label74.Text = "3";
			// 
			// port_u_0
			// 
			this.port_u_0.AutoSize = true;
			this.port_u_0.BackColor = System.Drawing.Color.Blue;
			this.port_u_0.Location = new System.Drawing.Point(124, 41);
			this.port_u_0.Name = "port_u_0";
			this.port_u_0.Size = new System.Drawing.Size(9, 12);
			this.port_u_0.TabIndex = 120;
			this.port_u_0.Tag = "300";
			this.port_u_0.Text = " ";
			this.port_u_0.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_1
			// 
			this.port_u_1.AutoSize = true;
			this.port_u_1.BackColor = System.Drawing.Color.Blue;
			this.port_u_1.Location = new System.Drawing.Point(111, 41);
			this.port_u_1.Name = "port_u_1";
			this.port_u_1.Size = new System.Drawing.Size(9, 12);
			this.port_u_1.TabIndex = 119;
			this.port_u_1.Tag = "301";
			this.port_u_1.Text = " ";
			this.port_u_1.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_2
			// 
			this.port_u_2.AutoSize = true;
			this.port_u_2.BackColor = System.Drawing.Color.Blue;
			this.port_u_2.Location = new System.Drawing.Point(98, 41);
			this.port_u_2.Name = "port_u_2";
			this.port_u_2.Size = new System.Drawing.Size(9, 12);
			this.port_u_2.TabIndex = 118;
			this.port_u_2.Tag = "302";
			this.port_u_2.Text = " ";
			this.port_u_2.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// port_u_3
			// 
			this.port_u_3.AutoSize = true;
			this.port_u_3.BackColor = System.Drawing.Color.Blue;
			this.port_u_3.Location = new System.Drawing.Point(85, 41);
			this.port_u_3.Name = "port_u_3";
			this.port_u_3.Size = new System.Drawing.Size(9, 12);
			this.port_u_3.TabIndex = 117;
			this.port_u_3.Tag = "303";
			this.port_u_3.Text = " ";
			this.port_u_3.Click += new System.EventHandler(this.Port_x_7_Click);
			// 
			// label97
			// 
			this.label97.AutoSize = true;
			this.label97.Location = new System.Drawing.Point(3, 7);
			this.label97.Name = "label97";
			this.label97.Size = new System.Drawing.Size(35, 12);
			this.label97.TabIndex = 111;
			this.label97.Text = "PORT";
			// 
			// bt_defo_u
			// 
			this.bt_defo_u.Location = new System.Drawing.Point(20, 255);
			this.bt_defo_u.Name = "bt_defo_u";
			this.bt_defo_u.Size = new System.Drawing.Size(140, 19);
			this.bt_defo_u.TabIndex = 100;
			this.bt_defo_u.Tag = "300";
			this.bt_defo_u.Text = "default";
			this.bt_defo_u.UseVisualStyleBackColor = true;
			this.bt_defo_u.Click += new System.EventHandler(this.Button1_Click);
			// 
			// rirq_tu
			// 
			this.rirq_tu.Location = new System.Drawing.Point(75, 230);
			this.rirq_tu.Name = "rirq_tu";
			this.rirq_tu.ReadOnly = true;
			this.rirq_tu.ShortcutsEnabled = false;
			this.rirq_tu.Size = new System.Drawing.Size(85, 19);
			this.rirq_tu.TabIndex = 99;
			this.rirq_tu.Tag = "310";
			this.rirq_tu.Text = "00000000";
			this.rirq_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.rirq_tu.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.rirq_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv2_tu
			// 
			this.renv2_tu.Location = new System.Drawing.Point(75, 210);
			this.renv2_tu.Name = "renv2_tu";
			this.renv2_tu.ReadOnly = true;
			this.renv2_tu.ShortcutsEnabled = false;
			this.renv2_tu.Size = new System.Drawing.Size(85, 19);
			this.renv2_tu.TabIndex = 97;
			this.renv2_tu.Tag = "309";
			this.renv2_tu.Text = "00000000";
			this.renv2_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.renv2_tu.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.renv2_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv1_tu
			// 
			this.renv1_tu.Location = new System.Drawing.Point(75, 190);
			this.renv1_tu.Name = "renv1_tu";
			this.renv1_tu.ReadOnly = true;
			this.renv1_tu.ShortcutsEnabled = false;
			this.renv1_tu.Size = new System.Drawing.Size(85, 19);
			this.renv1_tu.TabIndex = 96;
			this.renv1_tu.Tag = "308";
			this.renv1_tu.Text = "00000000";
			this.renv1_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.renv1_tu.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.renv1_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmg_tu
			// 
			this.prmg_tu.Location = new System.Drawing.Point(75, 130);
			this.prmg_tu.Name = "prmg_tu";
			this.prmg_tu.ReadOnly = true;
			this.prmg_tu.ShortcutsEnabled = false;
			this.prmg_tu.Size = new System.Drawing.Size(85, 19);
			this.prmg_tu.TabIndex = 95;
			this.prmg_tu.Tag = "305";
			this.prmg_tu.Text = "00000000";
			this.prmg_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmg_tu.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.prmg_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmd_tu
			// 
			this.prmd_tu.Location = new System.Drawing.Point(75, 170);
			this.prmd_tu.Name = "prmd_tu";
			this.prmd_tu.ReadOnly = true;
			this.prmd_tu.ShortcutsEnabled = false;
			this.prmd_tu.Size = new System.Drawing.Size(85, 19);
			this.prmd_tu.TabIndex = 94;
			this.prmd_tu.Tag = "307";
			this.prmd_tu.Text = "00000000";
			this.prmd_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmd_tu.DoubleClick += new System.EventHandler(this.prmd_tx_DoubleClick);
			this.prmd_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prdp_tu
			// 
			this.prdp_tu.Location = new System.Drawing.Point(75, 150);
			this.prdp_tu.Name = "prdp_tu";
			this.prdp_tu.ShortcutsEnabled = false;
			this.prdp_tu.Size = new System.Drawing.Size(85, 19);
			this.prdp_tu.TabIndex = 90;
			this.prdp_tu.Tag = "306";
			this.prdp_tu.Text = "00000000";
			this.prdp_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prdp_tu.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prdp_tu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prdp_tu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prdp_tu.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prdp_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prdr_tu
			// 
			this.prdr_tu.Location = new System.Drawing.Point(75, 110);
			this.prdr_tu.Name = "prdr_tu";
			this.prdr_tu.ShortcutsEnabled = false;
			this.prdr_tu.Size = new System.Drawing.Size(85, 19);
			this.prdr_tu.TabIndex = 89;
			this.prdr_tu.Tag = "304";
			this.prdr_tu.Text = "00000000";
			this.prdr_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prdr_tu.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prdr_tu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prdr_tu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prdr_tu.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prdr_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prur_tu
			// 
			this.prur_tu.Location = new System.Drawing.Point(75, 90);
			this.prur_tu.Name = "prur_tu";
			this.prur_tu.ShortcutsEnabled = false;
			this.prur_tu.Size = new System.Drawing.Size(85, 19);
			this.prur_tu.TabIndex = 88;
			this.prur_tu.Tag = "303";
			this.prur_tu.Text = "00000000";
			this.prur_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prur_tu.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prur_tu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prur_tu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prur_tu.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prur_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prfh_tu
			// 
			this.prfh_tu.Location = new System.Drawing.Point(75, 70);
			this.prfh_tu.Name = "prfh_tu";
			this.prfh_tu.ShortcutsEnabled = false;
			this.prfh_tu.Size = new System.Drawing.Size(85, 19);
			this.prfh_tu.TabIndex = 87;
			this.prfh_tu.Tag = "302";
			this.prfh_tu.Text = "00000000";
			this.prfh_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prfh_tu.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prfh_tu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prfh_tu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prfh_tu.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prfh_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prfl_tu
			// 
			this.prfl_tu.Location = new System.Drawing.Point(75, 50);
			this.prfl_tu.Name = "prfl_tu";
			this.prfl_tu.ShortcutsEnabled = false;
			this.prfl_tu.Size = new System.Drawing.Size(85, 19);
			this.prfl_tu.TabIndex = 86;
			this.prfl_tu.Tag = "301";
			this.prfl_tu.Text = "00000000";
			this.prfl_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prfl_tu.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prfl_tu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prfl_tu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prfl_tu.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prfl_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// prmv_tu
			// 
			this.prmv_tu.Location = new System.Drawing.Point(75, 30);
			this.prmv_tu.Name = "prmv_tu";
			this.prmv_tu.ShortcutsEnabled = false;
			this.prmv_tu.Size = new System.Drawing.Size(85, 19);
			this.prmv_tu.TabIndex = 85;
			this.prmv_tu.Tag = "300";
			this.prmv_tu.Text = "00000000";
			this.prmv_tu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.prmv_tu.TextChanged += new System.EventHandler(this.Prmv_tx_TextChanged);
			this.prmv_tu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyDown);
			this.prmv_tu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prmv_tx_KeyPress);
			this.prmv_tu.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Prmv_tx_KeyUp);
			this.prmv_tu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Prmv_tx_MouseDown);
			// 
			// renv2_lu
			// 
			this.renv2_lu.BackColor = System.Drawing.SystemColors.Control;
			this.renv2_lu.Location = new System.Drawing.Point(161, 212);
			this.renv2_lu.Name = "renv2_lu";
			this.renv2_lu.Size = new System.Drawing.Size(16, 19);
			this.renv2_lu.TabIndex = 54;
			this.renv2_lu.Tag = "12";
			this.renv2_lu.Text = "h";
			this.renv2_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label67
			// 
			this.label67.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label67.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label67.Location = new System.Drawing.Point(20, 210);
			this.label67.Name = "label67";
			this.label67.Size = new System.Drawing.Size(55, 19);
			this.label67.TabIndex = 53;
			this.label67.Text = "RENV2";
			this.label67.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// rirq_lu
			// 
			this.rirq_lu.BackColor = System.Drawing.SystemColors.Control;
			this.rirq_lu.Location = new System.Drawing.Point(161, 232);
			this.rirq_lu.Name = "rirq_lu";
			this.rirq_lu.Size = new System.Drawing.Size(16, 19);
			this.rirq_lu.TabIndex = 52;
			this.rirq_lu.Tag = "14";
			this.rirq_lu.Text = "h";
			this.rirq_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label69
			// 
			this.label69.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label69.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label69.Location = new System.Drawing.Point(20, 230);
			this.label69.Name = "label69";
			this.label69.Size = new System.Drawing.Size(55, 19);
			this.label69.TabIndex = 51;
			this.label69.Text = "RIRQ";
			this.label69.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// renv1_lu
			// 
			this.renv1_lu.BackColor = System.Drawing.SystemColors.Control;
			this.renv1_lu.Location = new System.Drawing.Point(161, 192);
			this.renv1_lu.Name = "renv1_lu";
			this.renv1_lu.Size = new System.Drawing.Size(16, 19);
			this.renv1_lu.TabIndex = 50;
			this.renv1_lu.Tag = "11";
			this.renv1_lu.Text = "h";
			this.renv1_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label71
			// 
			this.label71.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label71.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label71.Location = new System.Drawing.Point(20, 190);
			this.label71.Name = "label71";
			this.label71.Size = new System.Drawing.Size(55, 19);
			this.label71.TabIndex = 49;
			this.label71.Text = "RENV1";
			this.label71.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmd_lu
			// 
			this.prmd_lu.BackColor = System.Drawing.SystemColors.Control;
			this.prmd_lu.Location = new System.Drawing.Point(161, 172);
			this.prmd_lu.Name = "prmd_lu";
			this.prmd_lu.Size = new System.Drawing.Size(16, 19);
			this.prmd_lu.TabIndex = 36;
			this.prmd_lu.Tag = "9";
			this.prmd_lu.Text = "h";
			this.prmd_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label79
			// 
			this.label79.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label79.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label79.Location = new System.Drawing.Point(20, 170);
			this.label79.Name = "label79";
			this.label79.Size = new System.Drawing.Size(55, 19);
			this.label79.TabIndex = 35;
			this.label79.Text = "PRMD";
			this.label79.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prdp_lu
			// 
			this.prdp_lu.BackColor = System.Drawing.SystemColors.Control;
			this.prdp_lu.Location = new System.Drawing.Point(161, 152);
			this.prdp_lu.Name = "prdp_lu";
			this.prdp_lu.Size = new System.Drawing.Size(16, 19);
			this.prdp_lu.TabIndex = 32;
			this.prdp_lu.Tag = "5";
			this.prdp_lu.Text = "h";
			this.prdp_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label81
			// 
			this.label81.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label81.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label81.Location = new System.Drawing.Point(20, 150);
			this.label81.Name = "label81";
			this.label81.Size = new System.Drawing.Size(55, 19);
			this.label81.TabIndex = 31;
			this.label81.Text = "PRDP";
			this.label81.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmg_lu
			// 
			this.prmg_lu.BackColor = System.Drawing.SystemColors.Control;
			this.prmg_lu.Location = new System.Drawing.Point(161, 132);
			this.prmg_lu.Name = "prmg_lu";
			this.prmg_lu.Size = new System.Drawing.Size(16, 19);
			this.prmg_lu.TabIndex = 28;
			this.prmg_lu.Tag = "10";
			this.prmg_lu.Text = "h";
			this.prmg_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label83
			// 
			this.label83.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label83.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label83.Location = new System.Drawing.Point(20, 130);
			this.label83.Name = "label83";
			this.label83.Size = new System.Drawing.Size(55, 19);
			this.label83.TabIndex = 27;
			this.label83.Text = "RMG";
			this.label83.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prdr_lu
			// 
			this.prdr_lu.BackColor = System.Drawing.SystemColors.Control;
			this.prdr_lu.Location = new System.Drawing.Point(161, 112);
			this.prdr_lu.Name = "prdr_lu";
			this.prdr_lu.Size = new System.Drawing.Size(16, 19);
			this.prdr_lu.TabIndex = 24;
			this.prdr_lu.Tag = "4";
			this.prdr_lu.Text = "h";
			this.prdr_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label85
			// 
			this.label85.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label85.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label85.Location = new System.Drawing.Point(20, 110);
			this.label85.Name = "label85";
			this.label85.Size = new System.Drawing.Size(55, 19);
			this.label85.TabIndex = 23;
			this.label85.Text = "PRDR";
			this.label85.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prur_lu
			// 
			this.prur_lu.BackColor = System.Drawing.SystemColors.Control;
			this.prur_lu.Location = new System.Drawing.Point(161, 92);
			this.prur_lu.Name = "prur_lu";
			this.prur_lu.Size = new System.Drawing.Size(16, 19);
			this.prur_lu.TabIndex = 20;
			this.prur_lu.Tag = "3";
			this.prur_lu.Text = "h";
			this.prur_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label87
			// 
			this.label87.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label87.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label87.Location = new System.Drawing.Point(20, 90);
			this.label87.Name = "label87";
			this.label87.Size = new System.Drawing.Size(55, 19);
			this.label87.TabIndex = 19;
			this.label87.Text = "PRUR";
			this.label87.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prfh_lu
			// 
			this.prfh_lu.BackColor = System.Drawing.SystemColors.Control;
			this.prfh_lu.Location = new System.Drawing.Point(161, 72);
			this.prfh_lu.Name = "prfh_lu";
			this.prfh_lu.Size = new System.Drawing.Size(16, 19);
			this.prfh_lu.TabIndex = 16;
			this.prfh_lu.Tag = "2";
			this.prfh_lu.Text = "h";
			this.prfh_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label89
			// 
			this.label89.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label89.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label89.Location = new System.Drawing.Point(20, 70);
			this.label89.Name = "label89";
			this.label89.Size = new System.Drawing.Size(55, 19);
			this.label89.TabIndex = 15;
			this.label89.Text = "PRFH";
			this.label89.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prfl_lu
			// 
			this.prfl_lu.BackColor = System.Drawing.SystemColors.Control;
			this.prfl_lu.Location = new System.Drawing.Point(161, 52);
			this.prfl_lu.Name = "prfl_lu";
			this.prfl_lu.Size = new System.Drawing.Size(16, 19);
			this.prfl_lu.TabIndex = 12;
			this.prfl_lu.Tag = "1";
			this.prfl_lu.Text = "h";
			this.prfl_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label91
			// 
			this.label91.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label91.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label91.Location = new System.Drawing.Point(20, 50);
			this.label91.Name = "label91";
			this.label91.Size = new System.Drawing.Size(55, 19);
			this.label91.TabIndex = 11;
			this.label91.Text = "RFL";
			this.label91.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prmv_lu
			// 
			this.prmv_lu.BackColor = System.Drawing.SystemColors.Control;
			this.prmv_lu.Location = new System.Drawing.Point(161, 30);
			this.prmv_lu.Name = "prmv_lu";
			this.prmv_lu.Size = new System.Drawing.Size(16, 19);
			this.prmv_lu.TabIndex = 8;
			this.prmv_lu.Tag = "0";
			this.prmv_lu.Text = "h";
			this.prmv_lu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label93
			// 
			this.label93.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label93.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label93.Location = new System.Drawing.Point(20, 30);
			this.label93.Name = "label93";
			this.label93.Size = new System.Drawing.Size(55, 19);
			this.label93.TabIndex = 7;
			this.label93.Text = "PRMV";
			this.label93.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MM10_00u
			// 
			this.MM10_00u.BackColor = System.Drawing.Color.DarkGray;
			this.MM10_00u.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MM10_00u.Cursor = System.Windows.Forms.Cursors.Hand;
			this.MM10_00u.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.MM10_00u.Location = new System.Drawing.Point(7, 3);
			this.MM10_00u.Name = "MM10_00u";
			this.MM10_00u.Size = new System.Drawing.Size(180, 23);
			this.MM10_00u.TabIndex = 1;
			this.MM10_00u.Tag = "3";
			this.MM10_00u.Text = "U axis";
			this.MM10_00u.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.MM10_00u.Click += new System.EventHandler(this.MM10_00_Click);
			// 
			// bt_save
			// 
			this.bt_save.Location = new System.Drawing.Point(623, 420);
			this.bt_save.Name = "bt_save";
			this.bt_save.Size = new System.Drawing.Size(64, 34);
			this.bt_save.TabIndex = 9;
			this.bt_save.Text = "save";
			this.bt_save.UseVisualStyleBackColor = true;
			this.bt_save.Click += new System.EventHandler(this.MM00_02_Click);
			// 
			// formMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(825, 460);
			this.Controls.Add(this.bt_save);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.bt_exit);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "formMain";
			this.Text = "  Hard ware setting for PSPC4_user";
			this.Activated += new System.EventHandler(this.FormMain_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.Load += new System.EventHandler(this.formMain_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel8.ResumeLayout(false);
			this.panel8.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel6.ResumeLayout(false);
			this.panel6.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel7.ResumeLayout(false);
			this.panel7.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
