/*
 * Handles the main form's clicks for per-axis port selection, axis focus, register dialogs,
 * two-language help pop-ups and the advanced port window. A port label click toggles a value in
 * port_k_v for the current SelAxis and restyles the paired port_l and port_u_l labels from port_v
 * and port_u_v. A text box double click reads axis and register from its Tag, sets gidx and
 * SelAxis, and calls a Launch_ method. The advanced window (hAdvancePort) is created once and
 * reused until disposed, with its captions filled from FormMenu row 14 for the language in SelL.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENRALIX
{	
	public partial class formMain : System.Windows.Forms.Form
	{
		private void port_k_x_7_Click(object sender, System.EventArgs e) 
		{
			// The Tag holds an integer string, and CheckAxis turns it into the column index used
			// in the three port arrays for the axis currently in SelAxis.
			Label label = (Label)sender;
			string strKey = (string)label.Tag;
			int no = CheckAxis(int.Parse(strKey));

			// The label's color is the toggle state: Gray means off and turns it on, while any
			// other color takes the else branch and turns it off.
			if (label.BackColor == Color.Gray)
			{	// 選択
				label.BackColor = Color.Tomato;
				port_k_v[SelAxis, no] = 1;
				port_l[SelAxis, no].Enabled = true;
				port_u_l[SelAxis, no].Enabled = true;
				// On enable, each paired label shows its stored value: 0 paints it Blue and any
				// non-zero value paints it Red.
				if (port_v[SelAxis, no] == 0)
				{	// 非選択
					port_l[SelAxis, no].BackColor = Color.Blue;
				}
				else
				{	// 選択
					port_l[SelAxis, no].BackColor = Color.Red;
				}
				if (port_u_v[SelAxis, no] == 0)
				{	// 非選択
					port_u_l[SelAxis, no].BackColor = Color.Blue;
				}
				else
				{	// 選択
					port_u_l[SelAxis, no].BackColor = Color.Red;
				}
			}
			else
			{	// 非選択
				// Turning off disables and grays both paired labels but leaves port_v and port_u_v
				// untouched, so the next enable restores their Blue or Red colors.
				label.BackColor = Color.Gray;
				port_k_v[SelAxis, no] = 0;
                port_l[SelAxis, no].Enabled = false;
				port_l[SelAxis, no].BackColor = Color.Gray;
                port_u_l[SelAxis, no].Enabled = false;
				port_u_l[SelAxis, no].BackColor = Color.Gray;
			}
			// Set after either branch, so every toggle leaves modify at 1.
			modify = 1;
		}

		private void MM10_00_Click(object sender, System.EventArgs e) 
		{
			Label label = (Label)sender;
			string strKey = (string)label.Tag;
			// The Tag is parsed straight into SelAxis, which is then given to SetAxisForcus.
			SelAxis = int.Parse(strKey);
			
            SetAxisForcus(SelAxis);
		}

		private void prmd_tx_DoubleClick(object sender, System.EventArgs e) 
		{
			TextBox tb = (TextBox)sender;
			string strKey = (string)tb.Tag;
			// The Tag packs axis and register code into one number: the hundreds part masked to
			// its low four bits is the axis, and the last two digits are the code. For example,
			// Tag "307" gives ax = 3 and px = 7, which opens PRMD for axis 3.
			int no = int.Parse(strKey);
			int ax = (no/100)&0x0f;
			int px = no%100;
			
            // Focus moves to ax before the switch. For an unknown code, SelAxis is still the
            // previous axis, so the default case moves focus back to it.
            SetAxisForcus(ax);

            switch(px)
			{
                // gidx and SelAxis are set before each Launch_ call, so the launched dialog works
                // on the register and axis just decoded.
                case 7:             gidx = PRMD;    SelAxis = ax;   Launch_RMD();   break;
                case 5:             gidx = PRMG;    SelAxis = ax;   Launch_RMG();   break;
                case 8:             gidx = RENV1;   SelAxis = ax;   Launch_RENV1();  break;
                case 9:             gidx = RENV2;   SelAxis = ax;   Launch_RENV2();  break;
                case 10:            gidx = RIRQ;    SelAxis = ax;   Launch_RIRQ();   break;
                default:            SetAxisForcus(SelAxis);             break;
			}
		}

		private void prmv_nlx_Click(object sender, System.EventArgs e) 
		{
			// In this and each of the following help handlers, SelL 0 shows the Japanese text and
			// any other value shows the English text.
			if (SelL == 0)
			{
                MessageBox.Show("PRMV:\n 移動量(目標位置)設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRMV:\n Feeding amount(Target position)Setting\n Read/Write", "Pre-register contents");
			}
		}
		private void prfl_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("PRFL:\n FL速度設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRFL:\n FL speed Setting\n Read/Write", "Pre-register contents");
			}
		}
		private void prfh_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("PRFH:\n FH速度設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRFH:\n FH speed Setting\n Read/Write", "Pre-register contents");
			}
		}
		private void prur_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("PRUR:\n 加速レート設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRUR:\n Acceleration Rate Setting\n Read/Write", "Pre-register contents");
			}
		}
		private void prdr_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("PRDR:\n 減速レート設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRDR:\n Deceleration Rate Setting\n Read/Write", "Pre-register contents");
			}
		}
		private void prdp_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("PRDP:\n スローダウンポイント設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRDP:\n Slow-down point Setting\n Read/Write", "Pre-register contents");
			}
		}

		private void prip_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("PRIP:\n 直線補間の主軸移動量設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRIP:\n Linear interpolation main axis feed data Setting\n Read/Write", "Pre-register contents");
			}
		}

		private void prus_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("PRUS:\n 加速時S字区間設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRUS:\n Acceleration S-curve section Setting\n Read/Write", "Pre-register contents");
			}
		}
		private void prds_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("PRDS:\n 減速時S字区間設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRDS:\n Deceleration S-curve section Setting\n Read/Write", "Pre-register contents");
			}
		}
		private void prmd_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("PRMD:\n 動作モード設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRMD:\n Operation mode Setting\n Read/Write", "Pre-register contents");
			}
		}
		private void prmg_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("PRMG:\n 速度倍率設定\n 読出し/書込み", "プリレジスタ内容");
			}
			else
			{
                MessageBox.Show("PRMG:\n Speed magnification Rate Setting\n Read/Write", "Pre-register contents");
			}
		}
		private void renv1_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                // The register handlers (RENV1 to RENV3, RIRQ) use a "Register contents" caption,
                // while the PR handlers above use "Pre-register contents".
                MessageBox.Show("RENV1:\n 環境設定1\n 読出し/書込み", "レジスタ内容");
			}
			else
			{
				MessageBox.Show("RENV1:\n Environment Setting 1\n Read/Write", "Register contents");
			}
		}
		private void renv2_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("RENV2:\n 環境設定2\n 読出し/書込み", "レジスタ内容");
			}
			else
			{
				MessageBox.Show("RENV2:\n Environment Setting 2\n Read/Write", "Register contents");
			}
		}
		private void renv3_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("RENV3:\n 環境設定3\n 読出し/書込み", "レジスタ内容");
			}
			else
			{
				MessageBox.Show("RENV3:\n Environment Setting 3\n Read/Write", "Register contents");
			}
		}
		private void rirq_nlx_Click(object sender, System.EventArgs e) 
		{
			if (SelL == 0)
			{
                MessageBox.Show("RIRQ:\n イベント割込み要因設定\n 読出し/書込み", "レジスタ内容");
			}
			else
			{
				MessageBox.Show("RIRQ:\n Event interrupt factor Setting\n Read/Write", "Register contents");
			}
		}
		private void SetAdvancedForm(string stAx)
		{
			// hAdvancePort must already exist; Launch_PortAdvance calls this only right after
			// creating it.
			hAdvancePort.l_ax.Text = stAx;
		}
		private void Launch_PortAdvance(string stAx)
		{
            // A new Form2 is built only when none exists or the old one was disposed. The reuse
            // path sets setFlag and activates the window but does not change the axis text or the
            // captions.
            if ((hAdvancePort == null) || hAdvancePort.IsDisposed)
            {
                hAdvancePort = new Form2(this);
                SetAdvancedForm(stAx);
                hAdvancePort.setFlag = 1;

                SetMenuNewForm2();
                // Passing this makes the main form the owner of the advanced window.
                hAdvancePort.Show(this);
            }
            else
            {
                hAdvancePort.setFlag = 1;
                hAdvancePort.Activate();
            }
		}
		private void SetMenuNewForm2()
		{
			// FormMenu[SelL,14,k] holds the captions: entry 0 is the title, entries 1 and 2 are
			// the two choices shared by all four cb_zk combos, and entries 3 to 17 are read in
			// order below.
			hAdvancePort.Text = FormMenu[SelL,14,0]; // 画面タイトル

			// writeIdx goes back to 1 before each combo, so all four get the same pair of entries
			// 1 and 2.
			int writeIdx = 1;
			hAdvancePort.cb_zk_p0.Items.Clear();
			hAdvancePort.cb_zk_p0.Items.Add(FormMenu[SelL,14,writeIdx]); 
			hAdvancePort.cb_zk_p0.Items.Add(FormMenu[SelL,14,writeIdx+1]); 
			writeIdx = 1;
			hAdvancePort.cb_zk_p1.Items.Clear();
			hAdvancePort.cb_zk_p1.Items.Add(FormMenu[SelL,14,writeIdx]); 
			hAdvancePort.cb_zk_p1.Items.Add(FormMenu[SelL,14,writeIdx+1]); 
			writeIdx = 1;
			hAdvancePort.cb_zk_p2.Items.Clear();
			hAdvancePort.cb_zk_p2.Items.Add(FormMenu[SelL,14,writeIdx]); 
			hAdvancePort.cb_zk_p2.Items.Add(FormMenu[SelL,14,writeIdx+1]); 
			writeIdx = 1;
			hAdvancePort.cb_zk_p3.Items.Clear();
			hAdvancePort.cb_zk_p3.Items.Add(FormMenu[SelL,14,writeIdx]); 
			hAdvancePort.cb_zk_p3.Items.Add(FormMenu[SelL,14,writeIdx+1]); 
			// Jumps past the shared pair to entry 3. After that, each ++ moves to the next
			// caption, and the filter combo takes entries 6 to 9.
			writeIdx = 3;

			hAdvancePort.l_sencer.Text = FormMenu[SelL,14,writeIdx++];

			hAdvancePort.l_InLebel.Text = FormMenu[SelL,14,writeIdx++]; // 入力レベル
			hAdvancePort.l_InFilter.Text = FormMenu[SelL,14,writeIdx++]; // 入力フィルタ
			hAdvancePort.cb_InFilter.Items.Clear();
			hAdvancePort.cb_InFilter.Items.Add(FormMenu[SelL,14,writeIdx++]); 
			hAdvancePort.cb_InFilter.Items.Add(FormMenu[SelL,14,writeIdx++]); 
			hAdvancePort.cb_InFilter.Items.Add(FormMenu[SelL,14,writeIdx++]); 
			hAdvancePort.cb_InFilter.Items.Add(FormMenu[SelL,14,writeIdx++]); 

			hAdvancePort.ck_ExControl.Text = FormMenu[SelL,14,writeIdx++]; // 非常停止入力制御
			// No increment here, so l_port_name_ex and l_port_name_cdw both show entry 11.
			hAdvancePort.l_port_name_ex.Text =	FormMenu[SelL,14,writeIdx];
			hAdvancePort.l_port_name_cdw.Text =	FormMenu[SelL,14,writeIdx++];
			hAdvancePort.l_ExLebel.Text = FormMenu[SelL,14,writeIdx++]; // レベルセレクト 

			hAdvancePort.ck_CdwControl.Text = FormMenu[SelL,14,writeIdx++]; // 減速信号入力制御構成
			hAdvancePort.l_CdwLebel.Text = FormMenu[SelL,14,writeIdx++];

			hAdvancePort.l_DelayStart.Text = FormMenu[SelL,14,writeIdx++]; // 入力遅延（カウンタ立ち上がり）
			hAdvancePort.l_DelayCurrent.Text = FormMenu[SelL,14,writeIdx++]; // 入力遅延（カウンタ現在値）

			// This last read uses entry 17, so row 14 needs at least 18 entries for the current
			// language.
			hAdvancePort.ck_InvertDirection.Text = FormMenu[SelL,14,writeIdx++]; // 反転更新制御

		}
		private void bt_Advanced_X_Click(object sender, System.EventArgs e) 
		{
			Button b = (Button)sender;
			string strKey = (string)b.Tag;
			// The button's Tag becomes SelAxis before the focus change and the axis name are
			// worked out.
			SelAxis = int.Parse(strKey);
			
            SetAxisForcus(SelAxis);

			string str = "";
			// Axes 0 to 3 map to X, Y, Z and U. Any other value shows "X-axis", but SelAxis keeps
			// the parsed number.
			switch (SelAxis)
			{
				case (0):	str = "X-axis";		break;
				case (1):	str = "Y-axis";		break;
				case (2):	str = "Z-axis";		break;
				case (3):	str = "U-axis";		break;
				default:	str = "X-axis";		break;
			}

			Launch_PortAdvance(str);
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only when disposing is true. base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
