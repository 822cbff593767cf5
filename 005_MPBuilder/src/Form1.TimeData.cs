/*
 * Turns each program line's stored command words (COMM, ToolSel, AxisUse, PTMODE and related
 * arrays) into two human-readable reports: a text timing report and a CSV listing. WriteTimeData
 * writes the timing block for wait and pattern lines and adds to the caller's running wait,
 * move-time, home-return and commented-out counters. While doing so it fills the per-axis grid AS
 * through SetValues, which picks, masks or marks each cell by drive mode and operation mode.
 * WtiteCsvData then decodes the command word into rows, copying pattern cells out of AS with
 * SetPatternMaje, and emits every row through WriteFileCsv. For a pattern line, WriteTimeData must
 * fill AS before WtiteCsvData reads it.
 */
using System;
using System.Windows.Forms;
using FTD2XX_NET;
using System.IO;

namespace MP_Builder
{
public partial class Form1 : System.Windows.Forms.Form
{
	/// <summary>
	/// Writes the timing block only when ToolSel is 2 (wait) or 3 (pattern). For a line that is not
	/// commented out, it adds to WaitT, MoveT[axis] or OrgCnt[axis]. Every ignored line adds one to
	/// IgnoreCnt. When FS_Version is set, it also fills AS[axis, row, col] for the CSV writer: row
	/// 0 is the operation, row 1 the drive mode, row 2 the direction, rows 3 to 8 the values (col 0
	/// pulses, col 1 ms) and row 9 the remark.
	/// </summary>
	void WriteTimeData(int TagNumber, System.IO.StreamWriter tim_writer,
		int LineCnt, ref ulong[] MoveT, ref ulong WaitT,
		ref ulong[] OrgCnt, ref ulong IgnoreCnt,
		ref string[,,] AS)
	{
		// Field labels for the pulse and time lines. Only the sum labels SW4 and SW8 appear in the
		// special home-return and sensor cases.
		const string SW1 = "加速パルス     = ";
		const string SW2 = "減速パルス     = ";
		const string SW3 = "定速パルス     = ";
		const string SW4 = "トータルパルス = ";
		const string SW5 = "加速時間       = ";
		const string SW6 = "減速時間       = ";
		const string SW7 = "定速時間       = ";
		const string SW8 = "トータル時間   = ";
		string stall;

		//---------------------------
		// Timeファイルの書き込み
		//---------------------------

		if ((ToolSel[TagNumber] == 2) || (ToolSel[TagNumber] == 3))			// パターンまたは待機なら
		{
			tim_writer.WriteLine("");
			tim_writer.WriteLine("");
			tim_writer.WriteLine("");
			tim_writer.WriteLine("#==============================================================================");
			// D5 zero-pads the line counter, so 42 is written as LINE = 00042.
			tim_writer.WriteLine("LINE = " + LineCnt.ToString("D5"));

			//***************************　  normal or comment out
			stall = "< normal >";
			// The block is still printed for an ignored line, but the wait and move totals below
			// skip it.
			if (Ignore[TagNumber] == true)
			{
				stall = "★ コメントアウトされています。★";
				IgnoreCnt++;
			}
			tim_writer.WriteLine(stall);

			//***************************　 comment
			if (Comnt[TagNumber] != "")
			{
				tim_writer.WriteLine("[ " + Comnt[TagNumber] + " ]");
			}
			else
			{
				tim_writer.WriteLine("[ no comment ]");
			}


			//***************************　 パターン実行 または　待機
			if (ToolSel[TagNumber] == 2)
			{
				// The wait time is split over two 16-bit command words, with word 2 as the high
				// half. For example, word 2 = 1 and word 1 = 0x86A0 give 65536 + 34464 = 100000
				// ms.
				ulong wt = ((ulong)(COMM[TagNumber, 2]) << 16) + COMM[TagNumber, 1];
				tim_writer.WriteLine("  WAIT");
				tim_writer.WriteLine("   WaitTime    = " + wt + " ms");
				if (Ignore[TagNumber] == false)
				{
					WaitT += wt;
				}
			}
			else
			{
				// These are declared outside the axis loop, so ms, ms2 and ms3 keep the last used
				// axis's values until reassigned. The AS filling below reads them for every axis.
				string ms = "";
				string ms2 = "";
				string ms3 = "";
				ulong all_t = 0;

				// Only a zero in command word 3 is treated as a single pattern; any other value
				// gets the not-implemented notice below.
				if (COMM[TagNumber, 3] == 0)			// Pattern command
				{
					string[] str_axis = { "X", "Y", "Z", "U" };
					// Indexed by PTMODE: 0 and 1 are the two constant-speed modes, and 2 and 3 are
					// the linear and S-curve accel/decel modes.
					string[] str_md = { "FL定速", "FH定速", "直線加減速", "S字加減速" };
					//===========軸ごとの読み込み 開始

					int msk = 0x1;
					// Bit axcnt of AxisUse marks axis X, Y, Z or U as used. msk walks 0x1, 0x2,
					// 0x4 and 0x8.
					for (int axcnt = 0; axcnt < 4; axcnt++)
					{
						if ((AxisUse[TagNumber] & msk) == msk)
						{
							// The axis is selected and CulcRegs runs before anything else for this
							// axis. Every value written below is then read from the l_* labels and
							// OpModeStr.
							hPulGen.SelAxis = axcnt;
							hPulGen.CulcRegs(this, TagNumber);		// UpPules,DnPulesとその時間TimesUp,TimesDn　計算される
																	//-------------------

							tim_writer.WriteLine(" ------------------------------------------------------------------------------");
							tim_writer.WriteLine(" " + str_axis[axcnt] + "-axis is used");
							tim_writer.WriteLine("  " + OpModeStr);
							tim_writer.WriteLine("  " + str_md[PTMODE[TagNumber,axcnt]]);

							// In constant-speed modes there is no ramp, so the accel and decel
							// pulses and times are written as 0. The whole move is the top-speed
							// part.
							if (PTMODE[TagNumber, axcnt] == 0 || PTMODE[TagNumber, axcnt] == 1)
							{
								//***************************　   速度
								tim_writer.WriteLine("   speed ---------------------");
								if (PTMODE[TagNumber, axcnt] == 0)
								{
									ms = "FL定速";
									tim_writer.WriteLine("    LowSpeed    = " + l_PRFL.Text + " pps");
									tim_writer.WriteLine("    HighSpeed   = x");
								}
								else
								{
									ms = "FH定速";
									tim_writer.WriteLine("    LowSpeed    = x");
									tim_writer.WriteLine("    HighSpeed   = " + l_PRFH.Text + " pps");
								}
                                //***************************　   パルス数

                                tim_writer.WriteLine("   pulse ---------------------");
                                // Plain home return has no pulse count. The limited and
                                // distance-analysis variants show l_PRMV as the total. The push
                                // variant also shows t_PRMV_sub as the push amount.
                                if (OpModeStr == "原点復帰")
								{
									tim_writer.WriteLine("    原点復帰のため、パルス数の指定はありません。");
								}
								else if (OpModeStr == "原点復帰 (制限付き)" || OpModeStr == "原点復帰 (距離の解析)")
								{ 
								    tim_writer.WriteLine("    " + SW4 + l_PRMV.Text + " pulse");
								}

								else if (OpModeStr == "原点復帰 (距離の解析+押込)")
								{
									tim_writer.WriteLine("    " + SW4 + l_PRMV.Text + " pulse");
									tim_writer.WriteLine("    " + SW4 + t_PRMV_sub.Text + " pulse (押し込み量)");
								}
								else if (OpModeStr == "位置決め (センサー入力後)" )
								{
									tim_writer.WriteLine("    " + SW4 + l_PRMV.Text + " pulse (原点復帰のパルスは含みません)");
								}
								else
								{
									tim_writer.WriteLine("    " + SW1 + "0 pulse");
									tim_writer.WriteLine("    " + SW2 + "0 pulse");
									tim_writer.WriteLine("    " + SW3 + l_PRMV.Text + " pulse");
									tim_writer.WriteLine("    " + SW4 + l_PRMV.Text + " pulse");
								}

								//***************************　　　　　　　　　時間
								tim_writer.WriteLine("   time ----------------------");
								tim_writer.WriteLine("    " + SW5 + "0 ms");
								tim_writer.WriteLine("    " + SW6 + "0 ms");
								tim_writer.WriteLine("    " + SW7 + l_TopTime.Text + " ms");
								tim_writer.WriteLine("    " + SW8 + l_TopTime.Text + " ms");

								// l_TopTime must hold a plain non-negative integer here, or
								// ulong.Parse throws. ms2 and ms3 are blanked because the
								// constant-speed modes have no separate total cells.
								all_t = ulong.Parse(l_TopTime.Text);
								ms2 = "";
								ms3 = "";
							}
							else			// 加減速ドライブ
							{
								ms = "加減速";
								//***************************　   速度
								tim_writer.WriteLine("   speed ---------------------");
								//***************************　   速度
								tim_writer.WriteLine("    LowSpeed    = " + l_PRFL.Text + " pps");
								tim_writer.WriteLine("    HighSpeed   = " + l_PRFH.Text + " pps");
								//***************************　   パルス数
								tim_writer.WriteLine("   pulse ---------------------");
								if (OpModeStr == "原点復帰")
								{
									tim_writer.WriteLine("    原点復帰のため、パルス数の指定はありません。");
								}
								else if (OpModeStr == "位置決め (センサー入力後)")
								{
									tim_writer.WriteLine("    " + SW1 + l_UpPulse.Text + " pulse");
									tim_writer.WriteLine("    " + SW2 + l_DwPulse.Text + " pulse");
									tim_writer.WriteLine("    " + SW3 + l_PRMV.Text + " pulse");
									tim_writer.WriteLine("    " + SW4 + l_PRMV.Text + " pulse (原点復帰のパルスは含みません)");
								}
								else
								{
									tim_writer.WriteLine("    " + SW1 + l_UpPulse.Text + " pulse");
									tim_writer.WriteLine("    " + SW2 + l_DwPulse.Text + " pulse");
									tim_writer.WriteLine("    " + SW3 + l_PRMV.Text + " pulse");
									tim_writer.WriteLine("    " + SW4 + l_PRMV.Text + " pulse");
								}

								// ms2 and ms3 feed AS row 8, the pulse and time totals. ms3 is
								// also printed as the total time.
								ms2 = PCL_SET_D[TagNumber, axcnt, PULSE_s].ToString();
								ms3 = SetTortal();

								//***************************　　　　　　　　　時間
								tim_writer.WriteLine("   time ----------------------");
								tim_writer.WriteLine("    " + SW5 + l_UpTime.Text + " ms");
								tim_writer.WriteLine("    " + SW6 + l_DwTime.Text + " ms");
								tim_writer.WriteLine("    " + SW7 + l_TopTime.Text + " ms");
								tim_writer.WriteLine("    " + SW8 + ms3);

								all_t = SetTortal_ulong();
							}

							if (Ignore[TagNumber] == false)
							{
								// Lines whose length depends on a sensor are counted in OrgCnt
								// instead of adding time. "原点復帰 (制限付き)" is not in this list, so
								// its time does go into MoveT.
								if ((OpModeStr == "原点復帰")
									|| (OpModeStr == "原点復帰 (距離の解析)")
									|| (OpModeStr == "位置決め (センサー入力後)")
									|| (OpModeStr == "原点復帰 (距離の解析+押込)"))
								{
									OrgCnt[axcnt]++;
								}
								else
								{
									MoveT[axcnt] += all_t;
								}
							}
						}
						else
						{
							tim_writer.WriteLine(" ------------------------------------------------------------------------------");
							tim_writer.WriteLine(" " + str_axis[axcnt] + "-axis is unused");
							tim_writer.WriteLine("   この軸は未使用です。");
						}

						// The mask is shifted before the CSV block. The FS_Version block runs for
						// used and unused axes alike.
						msk <<= 1;
						//====================================　csv file への書き込み
						if (FS_Version == true)
						{
							string[] str_sr = { "CW", "CCW" };
							// SetValues sets home to 1 when a cell gets ＠ and to 2 when it gets β.
							// Because it never resets home, the last marked cell decides which
							// legend row 9 col 1 shows.
							int home = 0;

							// Rows 0 and 1 must be written before any SetValues call, because
							// SetValues decides its masking from AS[axcnt,0,0] and AS[axcnt,1,0].
							AS[axcnt, 0, 0] = OpModeStr;
							AS[axcnt, 0, 1] = "";
							AS[axcnt, 1, 0] = ms;
							AS[axcnt, 1, 1] = "";

							AS[axcnt, 2, 0] = str_sr[pulse_cw[TagNumber, axcnt]];
							AS[axcnt, 2, 1] = "";
							// The target for rows 3 to 9 is also passed as AS, but SetValues reads
							// only rows 0 and 1 from it.
							AS[axcnt, 3, 0] = SetValues(AS, axcnt, l_PRFL.Text, "", 3, 0, ref home);
							AS[axcnt, 3, 1] = "";
							AS[axcnt, 4, 0] = SetValues(AS, axcnt, l_PRFH.Text, "", 4, 0, ref home);
							AS[axcnt, 4, 1] = "";
							AS[axcnt, 5, 0] = SetValues(AS, axcnt, l_UpPulse.Text, "", 5, 0, ref home);
							AS[axcnt, 5, 1] = SetValues(AS, axcnt, l_UpTime.Text, "", 5, 1, ref home);
							AS[axcnt, 6, 0] = SetValues(AS, axcnt, l_PRMV.Text, "", 6, 0, ref home);
							AS[axcnt, 6, 1] = SetValues(AS, axcnt, l_TopTime.Text, "", 6, 1, ref home);
							AS[axcnt, 7, 0] = SetValues(AS, axcnt, l_DwPulse.Text, "", 7, 0, ref home);
							AS[axcnt, 7, 1] = SetValues(AS, axcnt, l_DwTime.Text, "", 7, 1, ref home);
							AS[axcnt, 8, 0] = SetValues(AS, axcnt, ms2, "", 8, 0, ref home);
							AS[axcnt, 8, 1] = SetValues(AS, axcnt, ms3, "", 8, 1, ref home);

							string t0 = PCL_SET_D[TagNumber, axcnt, PULSE_s].ToString();
							string t1 = PCL_REG_D[TagNumber, axcnt, Prmv_ps].ToString();

							// Row 9 turns into the distance-analysis remark: t0 is the target
							// distance and t1 is the push amount.
							AS[axcnt, 9, 0] = SetValues(AS, axcnt, t0, t1, 9, 0, ref home);

							if (home == 1)
							{
								AS[axcnt, 9, 1] = "  ＠：原点復帰までのパルス数 または 移動時間";
							}
							else if (home == 2)
                            {
								AS[axcnt, 9, 1] = "  β：原点復帰までと、押し込み のパルス数 または 移動時間";
							}
							else
							{
								AS[axcnt, 9, 1] = "";
							}
						}
					}
					//======================================================
				}
				else			// 複合動作に関するデータの出力　未実装
					{
					tim_writer.WriteLine(" ------------------------------------------------------------------------------");
					tim_writer.WriteLine(" ★ 複合動作に関するデータ出力は未実装です。★");
				}
				//==========================================================
			}
		}
	}




	//***************************************************************
	void WriteFileCsv(ref string[] str, System.IO.StreamWriter csv_writer, int use)
	//***************************************************************
	{
		string file_str;

		// Joins str[0..use-1] with commas, with no quoting or escaping. A null element becomes an
		// empty field. When use is 1 or less, only str[0] is written.
		file_str = str[0];
		for (int n = 1; n < use; n++)
		{
			file_str += "," + str[n];
		}
		csv_writer.WriteLine(file_str);

		// Clearing the first four cells makes the next row of the same block leave the line
		// number, label, tool and axis columns blank. Cells from index 4 up are kept, so callers
		// must overwrite them.
		str[0] = "";
		str[1] = "";
		str[2] = "";
		str[3] = "";
	}


	//***************************************************************
	bool CheckHomeReturn(string[,,] AS, int ax)
	//***************************************************************
	{
		bool ss = false;
		// Only the three home-return operations count here. The limited variant and
		// sensor-triggered positioning are left out.
		if (AS[ax, 0, 0] == "原点復帰" || AS[ax, 0, 0] == "原点復帰 (距離の解析)" || AS[ax, 0, 0] == "原点復帰 (距離の解析+押込)")
		{
			ss = true;
		}
		return ss;
	}

	//***************************************************************
	string SetValues(string[,,] AS, int ax, string str, string st2, int now1, int now2, ref int home)
	//***************************************************************
	{
		// Returns the text for cell (now1, now2) of axis ax. now1 is the AS row and now2 selects
		// pulse (0) or ms (1). A cell that does not apply to the drive mode becomes "-" without a
		// unit.
		string stall = str;
		string hyphen = "-";
		string[,] Units = { { " pulse", " pulse" }, { " ms", " ms" } };

		// FL constant speed has no FH, accel, decel or total cells. FH constant speed has no FL
		// cell instead. Accel/decel drives lose only the decel and total cells, and only when
		// homing. The inner home checks under FL and FH mask rows already masked above.
		if (AS[ax, 1, 0] == "FL定速")
		{
			if (now1 == 4 || now1 == 5 || now1 == 7 || now1 == 8)	stall = hyphen;
			if (CheckHomeReturn(AS, ax) == true)
			{
				if (now1 == 5 || now1 == 7 || now1 == 8) stall = hyphen;		// 原点復帰なら
			}
		}
		else if (AS[ax, 1, 0] == "FH定速")
		{
			if (now1 == 3 || now1 == 5 || now1 == 7 || now1 == 8)	stall = hyphen;
			if (CheckHomeReturn(AS, ax) == true)
			{
				if (now1 == 5 || now1 == 7 || now1 == 8) stall = hyphen;		// 原点復帰なら
			}
		}
		else
		{
			if (CheckHomeReturn(AS, ax) == true)
			{
				if (now1 == 7 || now1 == 8) stall = hyphen;		// 原点復帰なら
			}
		}

		if (stall != hyphen)
        {
			// Totals and time cells are cut at the first space, keeping only the leading number.
			// For example, "250 ms" becomes "250"; the unit is appended again at the end.
			if (now1 == 8 || now2 == 1)
			{
				string work = "";
				for (int i = 0; i < stall.Length; i++)
				{
					if ( stall[i] == ' ' ) break;
					work += stall[i];
				}
				stall = work;
			}
			// Row 6 is the constant-speed section. A homing move has no fixed length, so it shows
			// ＠ (or β when pushing). Sensor positioning adds "+＠", and the limited mode shows its
			// value as a maximum, e.g. "＠(max 1000)".
			if (now1 == 6)
			{
				if (AS[ax, 0, 0] == "原点復帰" || AS[ax, 0, 0] == "原点復帰 (距離の解析)")
				{
					stall = "＠";
				}
				else if (AS[ax, 0, 0] == "位置決め (センサー入力後)")
				{
					stall += "+＠";
				}
				else if (AS[ax, 0, 0] == "原点復帰 (距離の解析+押込)")
				{
					stall = "β";
				}
				else if (AS[ax, 0, 0] == "原点復帰 (制限付き)")
				{
					stall = "＠(max " + stall + ")";
				}
			}
			if (now1 == 8)
			{
				if (AS[ax, 0, 0] == "位置決め (センサー入力後)" || AS[ax, 0, 0] == "原点復帰 (距離の解析)")
				{
					stall += "+＠";
				}
				else if (AS[ax, 0, 0] == "原点復帰 (制限付き)")
				{
					stall = "＠(max " + stall + ")";
				}
			}
			// Row 9 is the remark. It stays blank except for the two distance-analysis modes,
			// which show the target str, ToleranceValue and, for the push mode, st2.
			if (now1 == 9)
			{
				if (AS[ax, 0, 0] == "原点復帰 (距離の解析)")
				{
					stall = "目標距離 ＝ " + str + " pulse、  許容範囲 ＝ ± " + ToleranceValue;
				}
				else if (AS[ax, 0, 0] == "原点復帰 (距離の解析+押込)")
				{
					stall = "目標距離 ＝ " + str + " pulse、  許容範囲 ＝ ± " + ToleranceValue + " pulse、  押し込み ＝ " + st2;
				}
				else
				{
					stall = "";
				}
			}

			// The marker is reported through home so the caller can add the matching legend.
			if (stall.Contains("＠"))
			{
				home = 1;
			}
			else if (stall.Contains("β"))
			{
				home = 2;
			}

			if (stall != "" && stall != hyphen)
			{
				// Units[now2, 0] gives " pulse" for now2 = 0 and " ms" for now2 = 1. For example,
				// accel mode with sensor positioning, row 6, time 250 ends as "250+＠ ms" with home
				// = 1. The row 9 remark also gets " pulse".
				stall += Units[now2, 0];
			}
		}
		return stall;
	}

	/// <summary>
	/// Copies one column of axis ax from AS (type 0 for pulses, 1 for times) into CSV cells 4 to 11
	/// and RENV2/RENV3. This matches the header order written in WtiteCsvData.
	/// </summary>
	void SetPatternMaje(string[,,] AS, ref string[] str, int TagNumber, int ax, int type)
    {
		str[4] = AS[ax, 0, type];		// macro
		str[5] = AS[ax, 1, type];     // 動作
		str[6] = AS[ax, 2, type];     // 方向
		str[7] = AS[ax, 3, type];     // 定速
		str[8] = AS[ax, 4, type];     // 定速
		str[9] = AS[ax, 5, type];     // 加速
		str[10] = AS[ax, 6, type];     // 定速
		str[11] = AS[ax, 7, type];     // 減速
		str[RENV2] = AS[ax, 8, type];     // トータル
		str[RENV3] = AS[ax, 9, type];     // 備考
	}


	//***************************************************************
	void WtiteCsvData(int TagNumber, System.IO.StreamWriter csv_writer, int LineCnt, string[,,] AS,  string SaveFileName)
	//***************************************************************
	{
		int use = 0;

		//---------------------------
		// csv ファイルの書き込み
		//---------------------------
		if (LineCnt == 0)	// ヘッダー
		{
			// The banner appears only before the first line (LineCnt 0) and carries the current
			// local time and the save file name without its extension.
			DateTime dt = DateTime.Now;
			csv_writer.WriteLine("\"#########################################################\"");
			csv_writer.WriteLine("\"#    Motion Pattern Builder\"");
			csv_writer.WriteLine("\"#        Version = " + Ver + "\"");
			csv_writer.WriteLine("\"#        " + dt.ToString() + "\"");
			csv_writer.WriteLine("\"#        File name = " + Path.GetFileNameWithoutExtension(SaveFileName) + "\"");
			csv_writer.WriteLine("\"#    Sample Drive Co., Ltd.\"");
			csv_writer.WriteLine("\"#########################################################\"");
			csv_writer.WriteLine("");
		}

		//---------------------------------------------------
		csv_writer.WriteLine("_______________________________________________________________________________________________________________________________________");

		string msg = "";

		if (Comnt[TagNumber] != "")
		{
			msg = "\"行番号\",\"ラベル\",\"ツール\",\"ｺﾒﾝﾄ=「 " + Comnt[TagNumber] + " 」\"";
		}
		else
		{
			msg = "\"行番号\",\"ラベル\",\"ツール\"";
		}
		csv_writer.WriteLine(msg);

		// ***********************************
		string[] str = new string[MAX_LNG];

		str[0] = LineCnt.ToString();	// line
		str[1] = LABEL_S[TagNumber]; // ラベル


		int com1, com2;

		// The high byte of command word 0 picks the tool (0x00 pattern, 0x01 register, 0x02
		// branch, 0x03 wait, 0x04 other), and the low byte picks the sub-command. A high byte
		// outside these writes only the separator and title row.
		com1 = COMM[TagNumber, 0] & 0xFF00;
		com2 = COMM[TagNumber, 0] & 0x00FF;
		if (com1 == 0x0000)			// pattern
		{
			// ---- file書き込み
			string[] str_axis = { "X", "Y", "Z", "U" };
			use = 14;
			str[2] = "パターン作成";					// ツール
			str[3] = "軸";							// 軸
			str[4] = "オペレーション";					// オペレーション
			str[5] = "動作";							// 動作
			str[6] = "方向";	                        // 方向
			str[7] = "FL";							// 定速
			str[8] = "FH";							// 定速
			str[9] = "加速";		                // 加速
			str[10] = "定速";		                // 定速
			str[11] = "減速";		                // 減速
			str[RENV2] = "トータル";		                // トータル
			str[RENV3] = "備考";		                // 備考
			WriteFileCsv(ref str, csv_writer, use);
			int a = AxisUse[TagNumber];
			int am = 0x1;
			// Each axis gives two rows: pulses, then times. WriteFileCsv clears str[3] after the
			// first, so the axis letter appears only on the pulse row. An unused axis gets a "-"
			// row and then a row with only str[4] blanked.
			for (int i = 0; i < hPulGen.AxisConts; i++)
			{

				str[3] = str_axis[i];							// 軸
				if ((a & (am)) == am)
				{
					SetPatternMaje(AS, ref str, TagNumber, i, 0);
					WriteFileCsv(ref str, csv_writer, use);			// ---- file書き込み

					SetPatternMaje(AS, ref str, TagNumber, i, 1);
					WriteFileCsv(ref str, csv_writer, use);			// ---- file書き込み
				}
				else
				{
					str[4] = "未使用";					// オペレーション
					str[5] = "";							// 動作
					str[6] = "-";	                        // 方向
					str[7] = "-";							// 定速
					str[8] = "-";							// 定速
					str[9] = "-";		                // 加速
					str[10] = "-";		                // 定速
					str[11] = "-";		                // 減速
					str[RENV2] = "-";		                // トータル
					str[RENV3] = "-";		                // 備考
					WriteFileCsv(ref str, csv_writer, use);			// ---- file書き込み

					str[4] = "";					// オペレーション
					WriteFileCsv(ref str, csv_writer, use);			// ---- file書き込み
				}
				am <<= 1;
			}

		}
		else if (com1 == 0x0100)	// REG
		{
			use = 4;
			// An unlisted sub-command leaves str[3] null, so the row ends in an empty field.
			string ss = "REG" + COMM[TagNumber, 1].ToString("");
			int d = COMM[TagNumber, 2];
			str[2] = "レジスタ操作";					// ツール
			if (com2 == 0)
			{
				str[3] = ss + " = " + d.ToString();					// ワーク
			}
			else if (com2 == 1)
			{
				str[3] = ss + " = " + ss + " + REG" + d.ToString("");
			}
			else if (com2 == 2)
			{
				str[3] = ss + " = " + ss + " - REG" + d.ToString("");
			}
			else if (com2 == 3)
			{
				str[3] = ss + " = " + ss + " + " + d.ToString("");
			}
			else if (com2 == 4)
			{
				str[3] = ss + " = " + ss + " - " + d.ToString("");
			}
			WriteFileCsv(ref str, csv_writer, use);			// ---- file書き込み
		}
		else if (com1 == 0x0200)	// IF
		{
			use = 4;
			int reg = COMM[TagNumber, 1];
			int val = COMM[TagNumber, 2];
			int jmp = COMM[TagNumber, 3];
			string gt = " 行番号 ＝ " + jmp.ToString() + " へ分岐 )";
			str[2] = "分岐制御";					// ツール
			if (com2 == 0)
			{
				str[3] = "goto " + LABEL_J[TagNumber] + "    ( 無条件に" + gt;
			}
			else if (com2 == 1)
			{
				str[3] = "IF zero goto " + LABEL_J[TagNumber] + "    ( 直前の計算結果がゼロの場合に" + gt;
			}
			else if (com2 == 2)
			{
				str[3] = "IF not zero goto " + LABEL_J[TagNumber] + "    ( 直前の計算結果がゼロ以外の場合に" + gt;
			}
			else if (com2 == 3)
			{
				str[3] = "IF over(under) goto " + LABEL_J[TagNumber] + "    ( 直前の計算結果が桁あふれをした場合に" + gt;
			}
			else if (com2 == 4)
			{
				str[3] = "IF REG" + reg.ToString("") + " = " + val.ToString() + " goto " + LABEL_J[TagNumber] + gt;
			}
			else if (com2 == 5)
			{
				str[3] = "IF REG" + reg.ToString("") + " != " + val.ToString() + " goto " + LABEL_J[TagNumber] + gt;
			}
			else if (com2 == 6 || com2 == 7)
			{
				string ms = "";
				string[] strXYZ = { "X-axis ", "Y-axis ", "Z-axis ", "U-axis "};
				string[] cmdSel3 = { "PORT0", "PORT1", "PORT2", "PORT3"};
				// Bits 2 and 3 of reg select the axis, and bits 0 and 1 select the port. For
				// example, reg 0x6 gives Y-axis PORT2. Sub-command 6 waits for Low and 7 for High.
				int uint0 = (reg & 0x000C) >> 2;
				int uint1 = reg & 0x0003;
				if (com2 == 6)
				{
					ms = " = Low goto ";
				}
				else
				{
					ms = " = High goto ";
				}

				str[3] = "IF " + strXYZ[uint0] + cmdSel3[uint1] + ms + LABEL_J[TagNumber] + "    ( 指定した信号が 指定状態になった場合に" + gt;
			}
			else if (com2 == 8)
			{
				str[3] = "IF INT is goto " + LABEL_J[TagNumber] + gt;
			}
			WriteFileCsv(ref str, csv_writer, use);			// ---- file書き込み
		}
		else if (com1 == 0x0300)	// WAIT
		{
			use = 4;
			// The wait time is word 1 OR'd with word 2 shifted up 16 bits, the same split as in
			// WriteTimeData.
			int val = (COMM[TagNumber, 1] | (COMM[TagNumber, 2] << 16));
			str[2] = "ウェイト制御";					// ツール

			if (com2 == 0)
			{
				str[3] = "WAIT " + val.ToString() + " ms";
			}
			else if (com2 == 1)
			{
				use = 5;
				str[3] = "WAIT " + val.ToString() + " ms";	// 動作
				str[4] = " (ポート制御付き)";
			}
			else if (com2 == 2)
			{
				use = 5;
				str[3] = "WAIT Operation to complete";		// 動作
				str[4] = "動作完了を待つ (完了後に残パルスを確認)";		// 動作
			}
			else if (com2 == 3)
			{
				string[] strCMD = {
					"NOP","無励磁","弱励磁","強励磁","デフォルト",
					"bad","bad","bad","bad","bad","bad","bad","bad","bad","bad","bad"
				};
				use = 9;
				str[3] = "WAIT " + val.ToString() + " ms";		// 動作
				str[4] = " (励磁の詳細な制御)";

				// Command word 3 holds one 4-bit excitation code per axis: X in the lowest nibble
				// and U in the highest. strCMD has an entry for all 16 codes, and codes 5 to 15
				// show "bad".
				int cmd2 = (COMM[TagNumber, 3] & 0xF000) >> 12;
				int cmd3 = (COMM[TagNumber, 3] & 0x0F00) >> 8;
				int cmd4 = (COMM[TagNumber, 3] & 0x00F0) >> 4;
				int cmd5 = (COMM[TagNumber, 3] & 0x000F);
				str[5] = "X軸 = " + strCMD[cmd5];		// 動作
				str[6] = "Y軸 = " + strCMD[cmd4];		// 動作
				str[7] = "Z軸 = " + strCMD[cmd3];		// 動作
				str[8] = "U軸 = " + strCMD[cmd2];		// 動作
			}
			else if (com2 == 4)
			{
				str[3] = "欠番";
			}
			else if (com2 == 5)
			{
				string[] strPORT = { "( X-axis ", "( Y-axis ", "( Z-axis ", "( U-axis " };
				string[] cmdSel3 = { "PORT0 )", "PORT1 )", "PORT2 )", "PORT3 )" };
				// Word 1 bits 4 to 7 give the axis, bits 0 to 3 give the port, and bit 8 chooses
				// High over Low.
				int port_a = (COMM[TagNumber, 1] & 0xF0) >> 4;
				int port_b = (COMM[TagNumber, 1] & 0x0F);
				string s1 = " = Low";
				if ((COMM[TagNumber, 1] & 0x0100) != 0)
				{
					s1 = " = High";
				}
				str[3] = "WAIT " + strPORT[port_a] + cmdSel3[port_b] + s1;		// 動作
			}
			WriteFileCsv(ref str, csv_writer, use);			// ---- file書き込み

		}
		else if (com1 == 0x0400)	// OTHER
		{
			use = 4;
			int val = COMM[TagNumber, 1];
			int val1 = COMM[TagNumber, 2];
			int val2 = COMM[TagNumber, 3];
			str[2] = "その他の制御";					// ツール
			if (com2 == 0)
			{
				str[3] = "NOP";	// 動作
			}
			else if (com2 == 1)	// センサ         op1 = axis	op2 = ポート　op3 = 決定
			{
				use = 6;
				string[] cmdSel = { "デフォルトポート", "PORT0", "PORT1", "PORT2", "PORT3" };
				string[] cmdSel2 = { "デフォルト値", " = Low", " = High" };
				string[] strXYZ = { "X軸", "Y軸", "Z軸", "U軸" };
				str[3] = "センサ設定";		// 動作
				str[4] = "";		// 動作
				int mask = 0x1;
				string mrk = "";
				for (int i = 0; i < 4; i++)
				{
					if ((val & mask) == mask)
					{
						str[4] += mrk + strXYZ[i];		// 動作
						mrk = "，";
						use = 6;
					}
					mask <<= 1;
				}
				// Out-of-range port or level codes fall back to the default entry. For example,
				// val1 = 2 and val2 = 1 give "PORT1 = Low".
				if (val1 > 4) val1 = 0;
				if (val2 > 2) val2 = 0;

				str[5] = cmdSel[val1] + cmdSel2[val2];		// 動作
			}
			else if (com2 == 2)	// ログ出力		// op1 = ログNo.,	op2 = 出力時刻,	op3 = サンプル間隔
			{
				use = 5;
				str[3] = "ログ出力";		// 動作
				str[4] = "未対応";		// 動作
			}
			else if (com2 == 3)	// カウンタクリア
			{
				use = 5;
				string[] strXYZ = { "X軸", "Y軸", "Z軸", "U軸" };
				str[3] = "カウンタクリア";		// 動作
				str[4] = "";		// 動作
				int mask = 0x1;
				string mrk = "";
				for (int i = 0; i < 4; i++)
				{
					if ((val & mask) == mask)
					{
						str[4] += mrk + strXYZ[i];		// 動作
						mrk = "，";
					}
					mask <<= 1;
				}
			}
			else if (com2 == 4) // 出力ポート変更
			{
				use = 9;
				string mrk = "";
				string[] strXYZ = { "X", "Y", "Z", "U" };
				string[] cmd1 = { "PORT0", "PORT1", "PORT2", "PORT3" };
				string[] cmd2 = { "Low", "High" };
				str[3] = "出力ポート変更";		// 動作
				// The header row names the columns. Cell 5 is PORT3 and cell 8 is PORT0, so PTR
				// counts down from 8 as the bit index rises.
				str[4] = "軸";		// 動作
				str[5] = "PORT3";		// 動作
				str[6] = "PORT2";		// 動作
				str[7] = "PORT1";		// 動作
				str[8] = "PORT0";		// 動作
				WriteFileCsv(ref str, csv_writer, use);			// ---- file書き込み

				// Each axis uses one byte: X and Y from the low two bytes of val, Z and U from
				// val1. The low nibble a5 gives the levels, and the high nibble b2 marks which
				// ports change. For example, byte 0x31 gives PORT0 High, PORT1 Low and "-" for
				// PORT2 and PORT3.
				for (int axcnt = 0, a5 = 0, b2 = 0; axcnt < 4; axcnt++)
				{
					str[4] = strXYZ[axcnt];		// 動作
					if (axcnt < 2)
					{
						a5 = (val & 0x0F);
						val >>= 4;
						b2 = (val & 0x0F);
						val >>= 4;
					}
					else
					{
						a5 = (val1 & 0x0F);
						val1 >>= 4;
						b2 = (val1 & 0x0F);
						val1 >>= 4;
					}
					for (int i = 0, maski2 = 0x01, PTR = 8; i < 4; i++)
					{
						if ((b2 & maski2) == maski2)
						{
							int j = (a5 & 0x01);
							str[PTR] = cmd2[j];		// 動作
						}
						else
						{
							str[PTR] = "-";		// 動作
						}
						a5 >>= 1;
						maski2 <<= 1;
						PTR--;
					}
					// Only the X, Y and Z rows are written inside the loop. The U row stays in str
					// and is written by the final WriteFileCsv below.
					if( axcnt < 3 ) WriteFileCsv(ref str, csv_writer, use);			// ---- file書き込み
				}

				// By now val has been shifted right 16 bits. Axis names for any of its low four
				// bits that are set are added to the U row's axis cell.
				int mask = 0x1;
				mrk = "";
				for (int i = 0; i < 4; i++)
				{
					if ((val & mask) == mask)
					{
						str[4] += mrk + strXYZ[i];		// 動作
						mrk = "，";
					}
					mask <<= 1;
				}
			}
			// Writes the single row of every other-control sub-command, and the U row of the
			// output-port change.
			WriteFileCsv(ref str, csv_writer, use);			// ---- file書き込み
		}

	}

}
}
