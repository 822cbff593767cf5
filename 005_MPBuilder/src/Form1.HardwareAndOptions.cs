/*
 * Menu and control handlers on the main form switch language, units, animation speed, breakpoints
 * and options, and respond when a hardware board is chosen. Choosing a board in cb_SelHardWare
 * replaces hPulGen with the pulse-generator access class matched to the board name, then either
 * carries over or sets its BusType. It then reloads initial data, axis count and ini settings, and
 * updates which menus and axis controls are shown. Bt_HardSet_Click runs the board's external
 * setup program from the OBROVIK folder and exchanges settings with it through set_file.ini, which
 * SaveFile_hst writes beforehand and LoadHardSet reads back afterwards. Several handlers overwrite
 * the shared selection state (SelTag, RowIndexWork, ProFlag, LoadAnalysis) so they can reuse
 * per-row drawing methods, then restore it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Diagnostics;
using Culc_PCL;
using FTD2XX_NET;

namespace MP_Builder
{
	public partial class Form1 : System.Windows.Forms.Form
	{

		/// <summary>
		/// The clicked menu item's Tag is the language number. Tags 0 and 1 are used directly as
		/// Lng. Any higher tag is a loaded language table: Lng becomes 2 and LanguageNumber keeps
		/// the tag, so tag 3 gives LanguageNumber 3 and Lng 2.
		/// </summary>
		private void language_A_Click(System.Object sender, System.EventArgs e)
		{
			int LngTmp;
			bool LangChenge = false;
			System.Windows.Forms.ToolStripMenuItem ts = (System.Windows.Forms.ToolStripMenuItem)sender;

			LngTmp = Convert.ToInt32(ts.Tag);
			// Built-in languages are compared against Lng, because for them Lng and the tag are
			// the same value.
			if (LngTmp <= 1)
			{
				if (Lng != LngTmp)
				{
					LanguageNumber = LngTmp;
					LangChenge = true;
					Lng = LngTmp;
				}
			}
			else
			{
				// All loaded tables share Lng 2, so a change is detected through LanguageNumber
				// instead, and the table strings are reloaded with LoadMenuString(1).
				if (LanguageNumber != LngTmp)
				{
					LanguageNumber = LngTmp;
					LangChenge = true;
					Lng = 2;
					LoadMenuString(1);
				}
			}

			// Menus, the property panel and the checkmarks are redrawn only when the language
			// actually changed.
			if (LangChenge)
			{
				ChangeMenuString(Lng);
				// Row 0 is never treated as a selected part, so the properties are reloaded only
				// for rows above 0.
				if (RowIndexWork > 0)
				{
					LngTmp = Convert.ToInt32(FlowChart[0, RowIndexWork].Tag);
					SetProperty(LngTmp);
				}
				SetInitial();

				// Only the clicked item stays checked, so the language menu behaves like a radio
				// group.
				foreach (ToolStripMenuItem item in language_SEL.DropDownItems)
				{
					if (item.Equals(sender))
						item.Checked = true;
					else
						item.Checked = false;
				}
			}

			// hMSP is synced on every click, including when nothing changed, but only if that
			// window exists.
			if (hMSP != null) hMSP.Lng = Lng;
		}

		private void ViewKatamuki_Click(System.Object sender, System.EventArgs e)
		{
			// The check is toggled first, then ChangeBool is given the inverse of cb_use and the
			// display is reinitialised.
			ViewKatamuki.Checked = !ViewKatamuki.Checked;
			ChangeBool(!cb_use.Checked);
			SetInitial();
		}

		private void SelMilli_Click(System.Object sender, System.EventArgs e)
		{
			int AcDcTmp;
			System.Windows.Forms.ToolStripMenuItem ts = (System.Windows.Forms.ToolStripMenuItem)sender;

			// The menu item's Tag is the unit type. Nothing happens if the item for the current
			// AcDcType is clicked.
			AcDcTmp = Convert.ToInt32(ts.Tag);
			if (AcDcType != AcDcTmp)
			{
				SwapUnits(AcDcTmp);
				SetDesignation();
				SetInitial();
				// When a part is selected, the up and down time boxes are refilled from PCL_SET_D
				// for the selected axis and the registers are recalculated, so the shown values
				// follow the new units.
				if (SelTag >= 0)
				{
					t_UpTime.Text = PCL_SET_D[SelTag, hPulGen.SelAxis, UP_mSEC_s].ToString();
					t_DwTime.Text = PCL_SET_D[SelTag, hPulGen.SelAxis, DOWN_mSEC_s].ToString();
					hPulGen.CulcRegs( this, SelTag);
				}
			}
		}

		// Double-Click
		private void lv_Message_DoubleClick(System.Object sender, System.EventArgs e)
		{
			string s,ss = "";
			int loc = -1;

			// The first column of the first selected message is parsed for a four-digit hex
			// flow-chart row number.
			s = lv_Message.Items[lv_Message.SelectedItems[0].Index].SubItems[0].Text;
			// First format: the hex number at the start, followed by " :". For example, "001A :
			// ..." gives row 26.
			if ((s.Length >= 6) && (s[4] == ' ') && (s[5] == ':'))
			{
				ss = s.Substring(0, 4);
				loc = Convert.ToInt32(ss, 16);
			}

			// Second format: two spaces after the first four characters and a closing parenthesis
			// at the end. Here the four hex digits just before ")" are used, so "... (0010)" gives
			// row 16.
			if ((s.Length >= 6) && (s[4] == ' ') && (s[5] == ' ') && (s[s.Length - 1] == ')'))
			{
				ss = s.Substring(s.Length - 5, 4);
				loc = Convert.ToInt32(ss, 16);
			}

			// loc stays -1 unless one format matched. In that case the chart scrolls to the row,
			// the previous selection (if above row 0) goes back to white, and the new row is
			// painted sky blue.
			if (loc >= 0)
			{
				FlowChart.FirstDisplayedScrollingRowIndex = loc; //行がおかしくなったら、削除してやり直し
				if (SelRow > 0) PaintCell(SelRow, Color.White, 25);
				RowIndexWork = loc;
				SelRow = loc;
				PaintCell(SelRow, Color.SkyBlue, 26);

				// ProFlag is held true only while the tool tab and the properties of the found
				// part are refreshed.
				ProFlag = true;
				int org_tag = Convert.ToInt32(FlowChart[0, loc].Tag);
				p_tool.Visible = false;
				TabViewCont(ToolSel[org_tag], org_tag);
				SetProperty(org_tag);
				ProFlag = false;

			}
		}

		private void bt_test_Click(System.Object sender, System.EventArgs e)
		{
			// Row 0 of COMM for the four axes is copied into COMM_share before MultiCommand sends
			// it.
			for (int AxCup = 0; AxCup < 4; AxCup++)	COMM_share[AxCup] = COMM[0,AxCup];
			hPulGen.MultiCommand(this, 0);

		}

		/// <summary>
		/// Version text is Ver plus suffixes: "β" when not RealVersion, then "-FS" and "-AM", then
		/// the Wi-Fi version as four hex digits when WifiVer is 0 or more. For example, Ver "2.1"
		/// with FS_Version and WifiVer 0x12 gives "2.1-FS  [ Wi-Fi_Version = 0012 ]".
		/// </summary>
		public string MakeVersion()
		{
			string vv;

			vv = Ver;
			if (!RealVersion) vv = vv + "β";
			if (FS_Version) vv = vv + "-FS";
			if (AM_Version) vv = vv + "-AM";

			if (WifiVer >= 0) vv = vv + "  [ Wi-Fi_Version = " + WifiVer.ToString("X04") + " ]";
			return vv;
		}

		private void SetVersionForm()
		{
			// For BLE_Stage 11 or BusType 100, the CPU version line is shown between the version
			// and build lines and gets a "0x" prefix. Otherwise it is hidden and the build line
			// moves up directly under the version line.
			if (BLE_Stage == 11 || hPulGen.BusType == 100)
			{
				int RENV0;		//２行目の縦
				int RENV1;		//３行目の縦

				RENV0 = hVer.l_ver.Height;

				hVer.l_cpuver.Visible = true;
				hVer.l_cpuver.Top = RENV0 + hVer.l_ver.Top;
				RENV1 = (hVer.l_cpuver.Height + hVer.l_cpuver.Top);
				hVer.l_date.Top = RENV1;

				hVer.l_ver.Text = "PC Version = " + MakeVersion();
				hVer.l_cpuver.Text = "CPU Version = 0x" + CpuVer.ToString("X4");
				hVer.l_date.Text = "Build " + date;


			}
			else
			{
				int RENV0;		//２行目の縦
				RENV0 = hVer.l_ver.Height;	//２行目の縦

				hVer.l_cpuver.Visible = false;
				hVer.l_date.Top =  RENV0 + hVer.l_ver.Top;

				hVer.l_ver.Text = "PC Version = " + MakeVersion();
				hVer.l_cpuver.Text = "CPU Version = " + CpuVer.ToString("X4");
				hVer.l_date.Text = "Build " + date;

			}

			// The picture and l_npm are placed below the build line in either layout, so they
			// follow whichever height was chosen above.
			hVer.pb_npm.Top = hVer.l_date.Top + hVer.l_date.Height + 4;
			hVer.l_npm.Top = hVer.l_date.Top + hVer.l_date.Height + RENV2;
		}

		private void versionVToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			// A new Form2 is created on first use or after the previous one was closed and
			// disposed. It is owned by this form and is filled in before it is shown; an existing
			// window is only refreshed and activated.
			if ((hVer == null) || (hVer.IsDisposed))
			{
				hVer = new Form2();
				hVer.Owner = (System.Windows.Forms.Form)this;

				SetVersionForm();

				hVer.Show();
			}
			else
			{
				SetVersionForm();

				hVer.Activate();
			}
		}

		private void Form1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only Esc (0x1B) is handled: it ends any drag in progress and restores the normal
			// cursor.
			if (e.KeyChar == 0x1B)
			{
				if (DragMode > 0)
				{
					DragMode = 0;
					Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Writes only a comment header, containing the board title, Ver, date and the current
		/// time. Returns 0 on success, or -1 after showing mess_str[Lng, 3] if any exception
		/// occurs.
		/// </summary>
		private int Generate_CLanguage_Source()
		{
			string title;
			DateTime dt = DateTime.Now;

			try
			{
				// The title names the board, or says No_select when HardNum is -1.
				if (HardNum > -1)
					title = "#  Motion Pattern Builder   ( for " + HARD_NAME[HardNum] + " )";
				else
					title = "#  Motion Pattern Builder   ( for No_select )";

				// The output file is named by the hardware name itself and is relative to the
				// current directory. Passing false overwrites it, and the encoding is Shift_JIS.
				System.IO.StreamWriter sr = new System.IO.StreamWriter(HARD_NAME[HardNum], false, Encoding.GetEncoding("shift_jis"));
				sr.WriteLine("//////////////////////////////////////////////////////////////////////////////");
				sr.WriteLine("//");
				sr.WriteLine(title);
				sr.WriteLine("//  Version = " + Ver + " (" + date + ")");
				sr.WriteLine("//");
				sr.WriteLine("//  Generate C Language source file.");
				sr.WriteLine("//  " + dt.ToString());
				sr.WriteLine("//");
				sr.WriteLine("//  SAMPLE DRIVES Co., Ltd.");
				sr.WriteLine("//");
				sr.WriteLine("//////////////////////////////////////////////////////////////////////////////");
				sr.Close();
				sr.Dispose();

			}
			catch (Exception)
			{
				CustomMessageBox.Show(this, mess_str[Lng, 3] + " (" + HARD_NAME[HardNum] + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return -1;

			}

			return 0;
		}

		/// <summary>
		/// Flow_Start checks the flow first and reports err and opt. A nonzero err shows
		/// mess_str[Lng, ScrolW] and returns false. A nonzero opt asks for confirmation, and
		/// answering No returns false without generating anything.
		/// </summary>
		private bool MakeSourceCode(int type)
		{
			DialogResult ret;
			int err = 0;
			int opt = 0;
			bool chk = true;

			Flow_Start(ref err, ref opt);
			if (err == 0)
			{
				if (opt != 0)
				{
					ret = CustomMessageBox.Show(this, mess_str[Lng, 28], mess_str[Lng, 29], MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (ret == DialogResult.No)
					{
						chk = false;
					}
				}
				if (chk)
				{
					// type 0 generates C#, 1 the C header, 2 functions, 3 a register setting
					// example, and any other value C++. Only the C# and C++ generators set chk;
					// types 1 to 3 leave it true.
					if (type == 0)
					{
						chk = hPulGen.Generate_CSharp_Source(this, PclFileName);
					}
					else if (type == 1)
					{
						Generate_CLanguage_Source();
					}
					else if (type == 2)
					{
						hPulGen.Generate_Function_Source(this, PclFileName);
					}
					else if (type == 3)
					{
						hPulGen.Generate_RegisterSettingExample(this, PclFileName);
						//前面に出す
						TopMost = true;
						TopMost = false;
					}
					else
					{
						chk = hPulGen.Generate_Cpp_Source(this, PclFileName);
					}
				}
			}
			else
			{
				CustomMessageBox.Show(this, mess_str[Lng, ScrolW], "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				chk = false;
			}

			opt = 0;
			return chk;
		}

		private void stepExeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Step execution is shown by appending " (s)" to the start button text taken from
			// butt_str.
			if (!stepExeToolStripMenuItem.Checked)
			{
				stepExeToolStripMenuItem.Checked = true;
				bt_start.Text = butt_str[Lng, 0] + " (s)";
			}
			else
			{
				stepExeToolStripMenuItem.Checked = false;
				bt_start.Text = butt_str[Lng, 0];
			}
		}

		private void Cb_SelHardWare_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Before any board has been chosen, Refresh_Flow is set so that SelectedIndexChanged
			// re-places the existing parts.
			if (HardNum == -1)
			{
				Refresh_Flow = true;
			}
			else
			{
				if (cb_SelHardWare.SelectedIndex != HardNum)
				{
					// Switching to a different board is refused once the flow has more than three
					// rows: an error is shown and the combo box returns to HardNum.
					if (FlowChart.RowCount > 3)
					{
						CustomMessageBox.Show(this, mess_str[Lng, 55], "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						cb_SelHardWare.SelectedIndex = HardNum;
					}
				}
			}
		}

		/// <summary>
		/// AxisUse_set is 1 for PSPC4 or BRILANIX_CustomOrder boards. Otherwise it has one bit per
		/// axis below NewConts, so 3 gives 0b0111 = 7, and any count of 4 or more gives 0xF.
		/// </summary>
		private void ChangeAxisConts(int NewConts, string HardName)
		{
			hPulGen.AxisConts = NewConts;
			if (HardName.Contains("PSPC4") || HardName.Contains(BRILANIX_CustomOrder))
			{
				AxisUse_set = 1;
			}
			else
			{
				AxisUse_set = 0;
				int bit_pos;
				bit_pos = 1;
				for (int ax = 0; ax < 4; ax++)
				{
					if (NewConts > ax)
						AxisUse_set |= bit_pos;

					bit_pos = (bit_pos << 1);
				}
			}
		}

		/// <summary>
		/// Y, Z and U labels are shown up to the axis count, and cb_use is placed 10 pixels to the
		/// right of the last visible label. Any count other than 1 to 3, including 0, is treated as
		/// four axes.
		/// </summary>
		private void SetSelAxisCheckBox(int AxisCount)
		{
			switch (AxisCount)
			{
				case 1:
					{
						l_SelAxis_X.Enabled = false;
						l_SelAxis_Y.Visible = false;
						l_SelAxis_Z.Visible = false;
						l_SelAxis_U.Visible = false;
						cb_use.Left = l_SelAxis_X.Left + l_SelAxis_X.Width + 10;
						cb_use.Visible = false;
						if (HARD_NAME[HardNum].Contains("FMC32")) cb_use.Visible = true;
					}
					break;

				case 2:
					{
						l_SelAxis_X.Enabled = true;
						l_SelAxis_Y.Visible = true;
						l_SelAxis_Z.Visible = false;
						l_SelAxis_U.Visible = false;
						cb_use.Left = l_SelAxis_Y.Left + l_SelAxis_Y.Width + 10;
						cb_use.Visible = true;
					}
					break;

				case 3:
					{
						l_SelAxis_X.Enabled = true;
						l_SelAxis_Y.Visible = true;
						l_SelAxis_Z.Visible = true;
						l_SelAxis_U.Visible = false;
						cb_use.Left = l_SelAxis_Z.Left + l_SelAxis_Z.Width + 10;
						cb_use.Visible = true;
					}
					break;

				default:
					{
						l_SelAxis_X.Enabled = true;
						l_SelAxis_Y.Visible = true;
						l_SelAxis_Z.Visible = true;
						l_SelAxis_U.Visible = true;
						cb_use.Left = l_SelAxis_U.Left + l_SelAxis_U.Width + 10;
						cb_use.Visible = true;
					}
					break;
			}
		}

		private void Cb_SelHardWare_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// A valid index unlocks the tools, the test menu, the start button and hardware setup.
			// It then loads the clock and axis count from the tables indexed by HardNum.
			if (cb_SelHardWare.SelectedIndex >= 0)
			{
				l_OpeningMessage.Visible = false;
				p_tool.Enabled = true;
				testTToolStripMenuItem.Enabled = true;
				bt_start.Enabled = true;
				bt_HardSet.Enabled = true;

				HardNum = cb_SelHardWare.SelectedIndex;
				int oldDeviceType = DeviceType;

				t_clk.Text = SystemClock[HardNum].ToString();
				// ChangeAxisConts still acts on the previous hPulGen here, and SetSelAxisCheckBox
				// reads the count it just set.
				ChangeAxisConts(int.Parse(OBROVIK_AX[HardNum]), HARD_NAME[HardNum]);

				uint org_renv = hPulGen.c_renv1[0];
				SetSelAxisCheckBox(hPulGen.AxisConts);

				FtdiOpenExStr = PRODUCT_NAME[HardNum];
				OpenHardName = HARD_NAME[HardNum];

				if (HardNum >= 0)
				{
					// The first matching branch wins, with names matched exactly or by substring.
					// Moving a broad match such as "PCL61" or "_PPC" earlier would change which
					// class some boards get.
					if (HARD_NAME[HardNum] == "PCL6115-EV" || HARD_NAME[HardNum] == "PCL6125-EB"
							 || HARD_NAME[HardNum].Contains("PCL61"))
					{
						//最大出力周波数が１３００ＫＨｚ

						hPulGen = new accessPulseGenelator(this);

					}
					else if (HARD_NAME[HardNum] == "PSPC4_I2C")
					{
						//最大出力周波数が２０００ＫＨｚ
						//I2Cﾊﾞｽ接続

						hPulGen = new accessPulseGenelator_PSPC4_I2C(this);

						//Ver 2.0.0以降ならFTDIバス接続をデフォルトに
						if ((double.Parse(Ver) < 2) && (FS_Version == false))
						{
							// PSPC4_I2C picks BusType 1 when Ver read as a number is below 2
							// outside the FS build; otherwise it picks BusType 0.
							hPulGen.BusType = 1;		//I2Cﾊﾞｽ(Ver 2.0.1.8) -> FTDIﾊﾞｽ Ver 1.2.0以降
						}
						else
						{
							hPulGen.BusType = 0;		//FTDIﾊﾞｽ(Ver 2.0.1.8) -> I2Cﾊﾞｽ Ver 1.2.0以前
						}
					}
					else if (HARD_NAME[HardNum] == "PSPC4-FPGA(SPI)")
					{
						//SPIﾊﾞｽ接続(fpga_v1x1_uｺﾏﾝﾄﾞ付)

						hPulGen = new accessPulseGenelator_PSPC4_I2C(this);

						//SPIﾊﾞｽ対応でﾀﾞｳﾝﾛｰﾄﾞしていたらI2Cバス ?
						hPulGen.BusType = 0;
						// PSPC4-FPGA(SPI) defaults to BusType 0, and uses 1 only when SpecialBus
						// is "I2C".
						if (SpecialBus == "I2C")
						{
							hPulGen.BusType = 1;
						}
					}
					else if (HARD_NAME[HardNum] == "PSPC4-USER-EV" || HARD_NAME[HardNum] == "PSPC4-USER-EV (old)")
					{
						//SPIﾊﾞｽ接続(fpga_v1x1_uｺﾏﾝﾄﾞ付)

						int BusTypeKeep = hPulGen.BusType;
						// BusType is read from the old object before it is replaced and copied to
						// the new one, so the bus choice survives the board change.
						hPulGen = new accessPulseGenelator_PSPC4_I2C(this);
						hPulGen.BusType = BusTypeKeep;
					}
					else if (HARD_NAME[HardNum] == OTH_hard)
					{
						//目詰まり検出機能付き
						int BusTypeKeep = hPulGen.BusType;
						hPulGen = new accessPulseGenelator_PSPC4_I2C(this);
						hPulGen.BusType = BusTypeKeep;

					}
					else if (HARD_NAME[HardNum].Contains("_PPC"))
					{
						int BusTypeKeep = hPulGen.BusType;
						hPulGen = new accessPulseGenelator_PCL6045BL(this);
						hPulGen.BusType = BusTypeKeep;
					}
					else if (HARD_NAME[HardNum].Contains("PCD46"))
					{
						int BusTypeKeep = hPulGen.BusType;
						hPulGen = new accessPulseGenelator_PCD46x1(this);
						hPulGen.BusType = BusTypeKeep;
					}
					else if (HARD_NAME[HardNum].Contains("PCD2112") || HARD_NAME[HardNum].Contains("FMC32") || HARD_NAME[HardNum].Contains("FMCC32"))
					{
						int BusTypeKeep = hPulGen.BusType;
						hPulGen = new accessPulseGenelator_PCD2112(this);
						hPulGen.BusType = BusTypeKeep;
					}
					else if ( HARD_NAME[ HardNum] == "PSPC4_Wifi")
					{
						// PSPC4_Wifi always starts on BusType 0, whatever the previous object had.
						hPulGen = new accessPulseGenelator_PSPC4_Wifi( this);
						hPulGen.BusType = 0;		//FTDIﾊﾞｽ(Ver 2.0.1.8) -> I2Cﾊﾞｽ Ver 1.2.0以前
					}
					else if (HARD_NAME[HardNum].Contains(BRILANIX_CustomOrder))
					{
						int BusTypeKeep = hPulGen.BusType;
						hPulGen = new accessPulseGenelator_PSPC4_UART(this);
						hPulGen.BusType = BusTypeKeep;
					}
					else
					{
						// Any unrecognised name gets the base class, and BusType is not set.
						hPulGen = new accessPulseGenelator(this);
					}
				}
				// The axis count is applied again after SetInitial_datas, because hPulGen is a new
				// object here.
				hPulGen.SetInitial_datas();		//軸数と初期値
				hPulGen.AxisConts = int.Parse(OBROVIK_AX[HardNum]);
				// Settings are loaded from the ini file listed for this board in OBROVIK_INI.
				LoadHarhIni(OBROVIK_INI[HardNum]); // Load setting.ini

				int ix=0;
				SetOpeModeMenu(Lng, ref ix);

				// The X checkbox is always shown; Y, Z and U are shown only up to the new object's
				// axis count.
				ck_fk_x.Visible = true;
				if (hPulGen.AxisConts > 1) ck_fk_y.Visible = true; else ck_fk_y.Visible = false;
				if (hPulGen.AxisConts > 2) ck_fk_z.Visible = true; else ck_fk_z.Visible = false;
				if (hPulGen.AxisConts > 3) ck_fk_u.Visible = true; else ck_fk_u.Visible = false;

				//世代が違うデバイスへ接続時に呼ぶ
				ChangeMenuString(Lng);
			}
			else
			{
				// A negative index disables hardware setup and marks that no board is selected.
				bt_HardSet.Enabled = false;
				HardNum = -1;
			}

			// Refresh_Flow is cleared inside FlowChartRefresh, so this redraw runs once per
			// request.
			if (Refresh_Flow)
			{
				FlowChartRefresh();
				SetProperty(SelTag);
			}


			// Menu visibility follows three cases. FS and AM builds export only the register
			// setting example, and show ResetOut only for OTH_hard. Other builds with a board
			// enable C# and C++. With no board selected, every export item is off.
			if (FS_Version || AM_Version)
			{
				exportPToolStripMenuItem.Enabled = true;
				csharpToolStripMenuItem.Enabled = false;
				csharpToolStripMenuItem.Visible = true;
				Cpp.Enabled = false;
				Cpp.Visible = false;
				cBuilderToolStripMenuItem.Enabled = false;   //Ｂ言語削除
				cBuilderToolStripMenuItem.Visible = false;
				functionFToolStripMenuItem.Enabled = false;
				functionFToolStripMenuItem.Visible = false;
				registerSetExStripMenuItem.Enabled = true;
				registerSetExStripMenuItem.Visible = true;
				if (HardNum >= 0 && HARD_NAME[HardNum] == OTH_hard)
					ResetOut.Visible = true;
				else
					ResetOut.Visible = false;
			}
			else if (HardNum >= 0)
			{
				exportPToolStripMenuItem.Enabled = true;
				csharpToolStripMenuItem.Enabled = true;
				csharpToolStripMenuItem.Visible = true;
				Cpp.Enabled = true;
				Cpp.Visible = true;
				cBuilderToolStripMenuItem.Enabled = false;   //Ｂ言語削除
				cBuilderToolStripMenuItem.Visible = false;
				functionFToolStripMenuItem.Enabled = false;
				functionFToolStripMenuItem.Visible = false;
				registerSetExStripMenuItem.Enabled = false;
				registerSetExStripMenuItem.Visible = false;
				ResetOut.Visible = false;
			}
			else
			{
				exportPToolStripMenuItem.Enabled = false;
				csharpToolStripMenuItem.Enabled = false;
				csharpToolStripMenuItem.Visible = false;
				Cpp.Enabled = false;
				Cpp.Visible = false;
				cBuilderToolStripMenuItem.Enabled = false;   //Ｂ言語削除
				cBuilderToolStripMenuItem.Visible = false;
				functionFToolStripMenuItem.Enabled = false;
				functionFToolStripMenuItem.Visible = false;
				registerSetExStripMenuItem.Enabled = false;
				registerSetExStripMenuItem.Visible = false;
				ResetOut.Visible = false;
			}

			// BRILANIX_CustomOrder boards hide the preregister, highlight and stop-button options
			// and also uncheck the first two.
			if (HardNum >= 0 && HARD_NAME[HardNum].Contains(BRILANIX_CustomOrder))
			{
				UsePreregister.Visible = false;
				DoNotHighlight.Visible = false;
				UsePreregister.Checked = false;
				DoNotHighlight.Checked = false;
				StopButtonEnabled.Visible = false;
			}
			else
			{
				UsePreregister.Visible = true;
				DoNotHighlight.Visible = true;
				StopButtonEnabled.Visible = true;
			}

			// The separator is shown only while at least one of the items next to it is visible.
			toolStripMenuItem6.Visible = ResetOut.Visible | animationAToolStripMenuItem.Visible;

			FlowChart.Focus();
		}

		private void SetExcelOutCheck()
		{
			// For PSPC4 boards the two checkboxes are shown only in FS or AM builds; in other
			// builds their visibility is left unchanged. Any other board hides both.
			if (cb_SelHardWare.Text.Contains("PSPC4"))
			{
				if (FS_Version || AM_Version)
				{
					cb_wait_all.Visible = true;			//全軸同時開始待ち
					cb_excel_out.Visible = true;		//pclエクセル出力(エクセルからpcl出力済みはuncheck)
				}
			}
			else
			{
				cb_wait_all.Visible = false;
				cb_excel_out.Visible = false;
			}
		}

		private void Cb_SelHardWare_TextChanged(System.Object sender, System.EventArgs e)
		{
			SetExcelOutCheck();
		}

		private void FlowChartRefresh()
		{
			int StashSelTag, StashRowIndxw;
			// LoadAnalysis, SelTag and RowIndexWork are saved and restored around the loop,
			// because PartsPlacement reads them as the current part and row.
			bool dandori = LoadAnalysis;


			LoadAnalysis = true;
			StashSelTag = SelTag;
			StashRowIndxw = RowIndexWork;
			Refresh_Flow = false;
			// Parts sit on even rows starting at row 2. Only rows currently on screen are
			// re-placed, and rows with a negative tag are skipped.
			for (int rowC = 2; rowC < FlowChart.Rows.Count; rowC = rowC + 2)
			{
				if (FlowChart.Rows[rowC].Displayed)
				{
					SelTag = Convert.ToInt32(FlowChart[0, rowC].Tag);
					if (SelTag >= 0)
					{
						RowIndexWork = rowC;
						PartsPlacement(ToolSel[SelTag], SelTag);
					}
				}
			}
			SelTag = StashSelTag;
			RowIndexWork = StashRowIndxw;
			LoadAnalysis = dandori;
		}

		public void ExecProcess(string ObrovikPath, string ComLine, string IniFile)
		{
			// Runs the program with ComLine and IniFile joined by a space, with no window and
			// stdout redirected. It blocks the calling thread until the program exits.
			System.Diagnostics.Process p = new System.Diagnostics.Process();

			p.StartInfo.FileName = ObrovikPath;
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.RedirectStandardInput = false;
			p.StartInfo.CreateNoWindow = true;

			// SynchronizingObject makes the process events run on this form's thread.
			p.SynchronizingObject = this;
			p.EnableRaisingEvents = true;

			p.StartInfo.FileName = ObrovikPath;
			p.StartInfo.Arguments = ComLine + " " + IniFile;
			p.Start();
			p.BeginOutputReadLine();

			p.WaitForExit();
			p.Close();
		}

		private void Bt_HardSet_Click(System.Object sender, System.EventArgs e)
		{
			// A disabled form means a setup program is already running, so repeated clicks are
			// ignored.
			if (this.Enabled == false) return;							//二重起動を防ぐ
			if (HardNum < 0) return;

			string dir_hst, dir_obrovik, exe_name,ax_work,ini_name;

			dir_hst = System.IO.Directory.GetCurrentDirectory();
			dir_obrovik = dir_hst + "\\OBROVIK\\";

			// The program, its arguments and its ini come from per-board tables. The one named
			// board below substitutes its own dedicated set.
			exe_name = OBROVIK_EXE[HardNum];
			ax_work = OBROVIK_AX[HardNum];
			ini_name = OBROVIK_INI[HardNum];


			//EXE名の決定
			if(HARD_NAME[HardNum].Contains("よせる君"))
			{
				//よせる君は専用専用のEXEを起動する

				exe_name = SettingExeSpl;
				ax_work = SettingAxSpl;
				ini_name = SettingIniSpl;

			}


			// The board's setup program must be present in the OBROVIK folder; if it is missing, a
			// warning is shown and nothing runs.
			if (File.Exists(dir_obrovik + exe_name) == true)
			{
				// The timer is paused only while the program runs and is restarted at the end of
				// this branch.
				timer1.Stop();

				// The working directory is switched so the setup program and set_file.ini are
				// resolved inside OBROVIK, and it is switched back further down.
				Directory.SetCurrentDirectory(dir_obrovik);

				//ゴミを削除する
				if (File.Exists("set_file.ini") == true) File.Delete("set_file.ini");

				//旧レジスタ用 .hstの代わりにset_file.iniファイルを使う
				if ((SetFileOn == 1) || (SetTargetObrovik == true))
					SaveFile_hst("set_file.ini","ini", false);

				// The form stays disabled until the program exits and is re-enabled at the end of
				// the handler on both paths.
				this.Enabled = false;


				//HARDとiniを起動
				ExecProcess(exe_name, ax_work, ini_name);

				//前面に出す
				TopMost = true;
				TopMost = false;

				//アプリの応答待ち防止のためにApplication.DoEvents()をかける
				Application.DoEvents();

				// set_file.ini present after the program exits means new settings to load.
				// DevSelNum_ignore keeps the previously chosen device while loading.
				if (File.Exists("set_file.ini") == true)
				{
					//DeviceSelectNumberを変更するまでFTDIバス内を探すデバイスは事前のものとする
					DevSelNum_ignore = true;
					LoadHardSet("set_file.ini", false,true);
					DevSelNum_ignore = false;

					defaultFlag = 2;
					// With the bus open, all four axes (mask 0xF) are reinitialised with the
					// loaded settings.
					if (FTDI_on)
					{
						MessCnts = 0;
						hPulGen.InitAxis = 0xF;
						hPulGen.InitPulseGenelator(1);
					}

					string kaku = Path.GetFileNameWithoutExtension(ini_name);
					Select_Get_HardSetting(kaku, 1);

					ChangeMenuString(Lng);


				}

				// The original directory is restored before the timer starts again, so later
				// relative paths resolve as before.
				Directory.SetCurrentDirectory(dir_hst);

				timer1.Start();
			}
			else
			{
				string msg;
				// Lng 0 shows the Japanese message; any other language shows the English one.
				if (Lng == 0) msg = "「" + exe_name + "」が見つかりません。";
				else msg = "\"" + exe_name + "\" not found.";
				CustomMessageBox.Show(this, msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			this.Enabled = true;

		}

		//カレントディレクトリ移動して保存する（.hstを置き換えた.iniを保存する）
		private void SaveFile_hst(string SaveFileName,string kaku, bool add)
		{
			// Writes the per-axis register file. With add false, the extension becomes kaku and
			// the file is overwritten; with add true, a header block is appended. Each axis lists
			// the PendingStart and ExcelOut flags, DeviceSelectNumber, s_NumberOfSetRegs initial
			// values, then scomCnt[ax] commands and ucomCnt[ax] undo commands. The arrays hold
			// four axes.
			uint[,] init_reg = new uint[4, hPulGen.s_NumberOfRegTypes];	//初期値
			uint[,] sco_com = new uint[4, hPulGen.s_MaxComm];			//start command
			uint[,] undo_com = new uint[4, hPulGen.s_MaxComm];			//undo command

			string fileNew, dir;

			fileNew = SaveFileName;

			if (add == false)
			{
				fileNew = Path.ChangeExtension(SaveFileName, kaku);	//保存時に新規（add= false）なら拡張子.iniで新規作成
				dir = System.IO.Directory.GetCurrentDirectory();
			}

			System.IO.StreamWriter sr = new System.IO.StreamWriter(fileNew, add, Encoding.GetEncoding("shift_jis"));

			if (add)
			{
				//設定ファイル内の付加情報
				sr.Write("\n");
				sr.Write("\n");
				sr.Write("\n");
				sr.Write("#########################################################\n");
				sr.Write("# Hardware setting information\n");
				sr.Write("#  (Legacy \".hst\" file information)\n");
				sr.Write("#########################################################\n");
				sr.Write("\n");
			}

			// GetRegInitialDat fills all three arrays before any values are written.
			hPulGen.GetRegInitialDat(init_reg, sco_com, undo_com);
			for (int ax = 0; ax < hPulGen.AxisConts; ax++)
			{
				if (ax > 0)
				{
					sr.Write("##########################################\n");
					sr.Write("# next axis\n");
				}

				if (PendingStart)
				{
					sr.Write("# PendingStart = use\n");
				}
				else
				{
					sr.Write("# PendingStart = not use\n");
				}

				//pclのエクセル出力
				if (cb_excel_out.Checked)
				{
					sr.Write("# ExcelOut = on\n");
				}
				else
				{
					sr.Write("# ExcelOut = off\n");
				}

				sr.Write("# DeviceSelectNumber = " + hPulGen.Ds.ToString() + "\n");

				sr.Write("# default\n");
				for (int i = 0; i < hPulGen.s_NumberOfSetRegs; i++)
				{
					// The "# value" marker goes before index DefaultCnt, splitting defaults from
					// individually set registers. If DefaultCnt is outside the register range, no
					// marker is written.
					if ( i == hPulGen.DefaultCnt)
					{
						//デフォルト値と個別指定レジスタの区切りに「value」表記を追加
						sr.Write("# value\n");
					}
					sr.Write(init_reg[ax, i].ToString() + "\n");
				}

				sr.Write("# command\n");
				for (int i = 0; i < hPulGen.scomCnt[ax]; i++)
				{
					sr.Write(sco_com[ax, i].ToString() + "\n");
				}

				sr.Write("# command-undo\n");
				for (int i = 0; i < hPulGen.ucomCnt[ax]; i++)
				{
					sr.Write(undo_com[ax, i].ToString() + "\n");

				}
			}

			sr.WriteLine("##########################################");
			sr.WriteLine("# rename port");
			// The rename-port section follows once, after all axes.
			AddRenameInfomation_sub(sr);

			sr.Close();
		}

		private void CheckAxisUse(int AxUse, int SelAx)
		{
			// ProFlag is forced true while cb_use is changed and is then restored to its earlier
			// value, not simply cleared.
			bool ProFlag_backup = ProFlag;
			ProFlag = true;
			// A clear bit for the axis means it is in use, so cb_use is checked. For example,
			// AxUse 0x105 and axis 1 give bit 0, so it is checked.
			int wr = (AxUse >> SelAx) & 1;
			if (wr == 0)
				cb_use.Checked = true;
			else
				cb_use.Checked = false;

			ProFlag = ProFlag_backup;	//上２行を非同期処理できるように
		}

		private void ChekAxisSelect(ref int AxUse)
		{
			int SelAx, i;

			// Bits 8 to 11 hold the selected axis, so 0x20F selects axis 2.
			SelAx = (AxUse >> 8) & 0xF;
			if (SelAx >= hPulGen.AxisConts)
			{
				// An axis beyond the current count resets the caller's value to 0xF and selects
				// axis 0.
				AxUse = 0xF;	//可用変更発生時は4軸用に強制的に変更
				SelAx = 0;
			}
			for (i = 0; i < 4; i++)
			{
				// Only the selected axis label is highlighted; its use checkbox and
				// hPulGen.SelAxis follow it.
				if (i == SelAx)
				{
					l_SelAxis[i].BackColor = Color.LightBlue;
					CheckAxisUse(AxUse, i);
					hPulGen.SelAxis = i;
				}
				else
				{
					l_SelAxis[i].BackColor = System.Drawing.SystemColors.Control;
				}
			}
		}

		private void L_SelAxis_X_Click(System.Object sender, System.EventArgs e)
		{
			Label LS = (Label)sender;
			// The label's Tag string is the axis index. Tags above AxisConts are ignored.
			int t = Int32.Parse((string)LS.Tag);
			if (t > hPulGen.AxisConts) return;

			if (hPulGen.SelAxis != t)
			{
				// Only bits 8 to 11 of the part's AxisUse are replaced, so the per-axis bits in 0
				// to 3 are kept.
				AxisUse[SelTag] = AxisUse[SelTag] & ~0xF00;
				AxisUse[SelTag] = AxisUse[SelTag] | ((t << 8) & 0xF00);

				int org_tag = Convert.ToInt32(FlowChart[0, RowIndexWork].Tag);
				SetProperty(org_tag);
			}
		}

		private void UsePreregisterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			UsePreregister.Checked = !UsePreregister.Checked;

			// Mark for modification
			if (FlowChart.Rows.Count > 3)
				ModifyF = 1;
		}

		private void DoNotHighlight_Click(object sender, EventArgs e)
		{
			DoNotHighlight.Checked = !DoNotHighlight.Checked;

			// Mark for modification
			if (FlowChart.Rows.Count > 3)
				ModifyF = 1;
		}

		private void DisableBreakpoints_Click(object sender, EventArgs e)
		{
			// Toggling this option does not mark the flow as modified.
			DisableBreakpoints.Checked = !DisableBreakpoints.Checked;
		}

		private void ClearAllBreakpoints_Click(object sender, EventArgs e)
		{
			DialogResult ret;
			string msg = mess_str[Lng, 45];
			// The message text stores "\n" as two characters, so it is turned into real line
			// breaks here.
			if (msg.Contains("\\n")) msg = msg.Replace("\\n", Environment.NewLine);
			ret = CustomMessageBox.Show(this, msg, mess_str[Lng, 29], MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
			if (ret == System.Windows.Forms.DialogResult.Yes)
			{


				int stashTag, stashIndx;
				stashTag = SelTag;
				stashIndx = RowIndexWork;


				// Every row from 2 is checked, not only even rows. Rows with a negative tag or a
				// negative ToolSel are skipped.
				for (int RowCount = 2; RowCount < FlowChart.RowCount; RowCount++)
				{
					SelTag = Convert.ToInt32(FlowChart[0, RowCount].Tag);
					if (SelTag >= 0)
					{
						if (ToolSel[SelTag] >= 0)
						{
							if ((Debug[SelTag] & 1) != 0)
							{
								// The mask clears bit 0, the breakpoint bit, and also bit 31. Only
								// rows that actually had a breakpoint are redrawn and mark the
								// flow as modified.
								Debug[SelTag] = Debug[SelTag] & 0x7FFFFFFE;
								RowIndexWork = RowCount;
								DrawFrow(SelTag);
								ModifyF = 1;
							}
						}
					}
				}

				SelTag = stashTag;
				RowIndexWork = stashIndx;
			}
		}

		private void HighHToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// High speed turns animation on and uses steps of 3 for markers and 2 for separators.
			NoAnimation = false;
			Anime_Marker_Del = 3;
			Anime_Sep_Del = 2;
			Anime_Marker_Add = 3;
			Anime_Sep_Add = 2;

			highHToolStripMenuItem.Checked = true;
			lowLToolStripMenuItem.Checked = false;
			noAiminationNToolStripMenuItem.Checked = false;
			SetInitial();
		}

		private void Lv_Message_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				//'右ボタンがクリックされたとき

				Point pt;
				pt = Cursor.Position;

				// The shared context menu is opened at the mouse position with only the clipboard
				// and clear items visible.
				PopMenu_copy.Visible = false;
				PopMenu_del.Visible = false;
				PopMenu_past.Visible = false;
				PopMenu_Clipboard.Visible = true;
				InsertFile.Visible = false;
				PopMenu_Clear.Visible = true;
				PopMenu_ignore.Visible = false;
				PopMenu_Stop.Visible = false;
				PopMenu_StartHere.Visible = false;
				PopMenu_CopyFrom.Visible = false;
				contextMenuStrip1.Show(pt);


			}
		}
		private void PopMenu_Clipboard_Click(object sender, EventArgs e)
		{
			CopyListViewToClipboard(lv_Message);
		}

		private void InsertFile_Click(object sender, EventArgs e)
		{
			if (FlowChart.RowCount > 3)
			{
				//ファイル挿入


				int i;
				// Counting down from 0xFF00 stops one above the highest tag marked in
				// UseTagNumber. For example, if tag 40 is the highest used, i ends at 41; that
				// value is then passed to LoadFile.
				i = 0xFF00;
				while (!UseTagNumber[i - 1]) i--;


				openFileDialog1.Filter = "Setting information|*.pcl|All|*.*";
				openFileDialog1.FileName = "";

				if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// The ecf and hst names are derived from the chosen pcl file by changing its
					// extension. The flow is marked modified only when LoadFile returns 0.
					ecf_name = Path.ChangeExtension(this.openFileDialog1.FileName, "ecf");
					hst_name = Path.ChangeExtension(this.openFileDialog1.FileName, "hst");
					PclFileName = openFileDialog1.FileName;

					int ret;
					ret = LoadFile(this.openFileDialog1.FileName, i);
					if (ret == 0) ModifyF = 1;

				}
			}


		}

		private string CheckWork()
		{ 
			string StrTmp = "";

			// Returns the first line of work.txt from the current directory, or "" when the file
			// is missing. A file with no lines gives null.
			if (File.Exists("work.txt") == true)
			{
				StreamReader wfile = new StreamReader("work.txt", Encoding.GetEncoding("shift_jis"));
				StrTmp = wfile.ReadLine();

				wfile.Close();
				wfile.Dispose();
			}

			return StrTmp;
		}
		private void RestoreFlowchartRToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//最後の操作修復

			PclFileName = CheckWork();
			ecf_name = Path.ChangeExtension(PclFileName, "ecf");
			hst_name = Path.ChangeExtension(PclFileName, "hst");
			if (LoadFile("work.pcl", 0) == 0)
			{
				// After a successful restore, the flow counts as unmodified, the hardware settings
				// are reloaded, the restore menu items are hidden and the title names the recorded
				// file.
				ModifyF = 0;
				l_limit.Text = MakeLimitStr(LNsel, LPsel, LLsel);
				LoadHardSet(hst_name, true, false);
				restoreFlowchartRToolStripMenuItem.Visible = false;
				toolStripMenuItem7.Visible = false;
				this.Text = "  Motion Pattern Builder      [" + Path.GetFileName(PclFileName) + "]";
				if (SpecialBus == "I2C")
				{
					//I2Cﾊﾞｽ専用
					this.Text = this.Text + "  ===== I2C bus selected =====";
				}
			}
		}
	}
}
