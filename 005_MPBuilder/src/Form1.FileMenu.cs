using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Culc_PCL;
using FTD2XX_NET;

namespace MP_Builder
{
	public partial class Form1 : Form
	{
		private int SaveFile(string SaveFileName)
		{
			int num = 0;
			string text = null;
			int[] array = new int[100];
			int num2 = 0;
			string text2 = SaveFileName;
			string text3 = Path.ChangeExtension(text2, ".tim");
			string text4 = Path.ChangeExtension(text2, ".wk");
			string csvFileName = Path.ChangeExtension(text2, ".csv");
			ulong[] array2 = new ulong[4];
			ulong num3 = 0UL;
			ulong[] array3 = new ulong[4];
			ulong num4 = 0UL;
			// The accessories folder next to the save target is deleted with everything in it
			// before each save. It is not rebuilt in this method.
			string directoryName = Path.GetDirectoryName(SaveFileName);
			directoryName += "\\accessories";
			if (Directory.Exists(directoryName))
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(directoryName);
				directoryInfo.Delete(true);
			}
			// The busy indicator is shown only for user saves. The internal work file is written
			// without it.
			if (!SaveFileName.Contains("work.pcl"))
			{
				FileLoadMode(false, "Saving .....");
				Thread.Sleep(300);
			}
			DateTime now = DateTime.Now;
			StreamWriter streamWriter = null;
			StreamWriter streamWriter2 = null;
			StreamWriter streamWriter3 = null;
			try
			{
				bool flag = HardNum > -1;
				if (flag)
				{
					text = "#  Motion Pattern Builder   ( for " + this.HARD_NAME[HardNum] + " )";
				}
				else
				{
					text = "#  Motion Pattern Builder   ( for No_select )";
				}
				streamWriter = new StreamWriter(SaveFileName, false, Encoding.GetEncoding("shift_jis"));
				streamWriter2 = new StreamWriter(text4, false, Encoding.GetEncoding("shift_jis"));
				bool fs_Version = FS_Version;
				if (fs_Version)
				{
					streamWriter3 = new StreamWriter(csvFileName, false, Encoding.GetEncoding("shift_jis"));
				}
				streamWriter.WriteLine("#########################################################");
				streamWriter.WriteLine("#");
				streamWriter.WriteLine(text);
				// This indexes HARD_NAME with HardNum even when HardNum is -1, unlike the header
				// line above it, which checks that case.
				bool flag2 = cb_SelHardWare.Text != this.HARD_NAME[HardNum];
				if (flag2)
				{
					streamWriter.WriteLine("#                           ( " + cb_SelHardWare.Text + " )");
				}
				streamWriter.WriteLine("#  Version = " + this.Ver);
				streamWriter.WriteLine("#  " + now.ToString());
				streamWriter.WriteLine("#");
				bool flag3 = this.LPsel != this.LinitDefo;
				if (flag3)
				{
					streamWriter.WriteLine("#  Target name      = " + this.LNsel);
					streamWriter.WriteLine("#  High speed limit = " + this.LPsel.ToString());
					bool flag4 = this.LLsel != this.LinitDefo;
					if (flag4)
					{
						streamWriter.WriteLine("#  Low speed limit  = " + this.LLsel.ToString());
					}
					else
					{
						streamWriter.WriteLine("#  Low speed limit  = Not set");
					}
					streamWriter.WriteLine("#");
				}
				streamWriter.WriteLine("#  ELROVEX Co., Ltd.");
				streamWriter.WriteLine("#");
				streamWriter.WriteLine("#########################################################");
				streamWriter.WriteLine("#");
				bool @checked = this.UsePreregister.Checked;
				string text5;
				if (@checked)
				{
					text5 = "UsePreRegister";
				}
				else
				{
					text5 = "NotPreRegister";
				}
				text5 += " Hspeed";
				bool checked2 = this.DoNotHighlight.Checked;
				if (checked2)
				{
					text5 += " ViewStep";
				}
				else
				{
					text5 += " NoStep";
				}
				streamWriter.WriteLine(text5);
				bool flag5 = this.AcDcType == 0;
				if (flag5)
				{
					text5 = "Designation of Accel/Decel is Milli second";
				}
				else
				{
					text5 = "Designation of Accel/Decel is Number of pulses";
				}
				streamWriter.WriteLine(text5);
				bool @checked3 = this.ViewKatamuki.Checked;
				if (@checked3)
				{
					text5 = "Slope display/On";
				}
				else
				{
					text5 = "Slope display/Off";
				}
				streamWriter.WriteLine(text5);
				streamWriter.WriteLine("Tolerance range for origin analysis = " + this.ToleranceValue.ToString());
				streamWriter.WriteLine("Timeup value for origin analysis = " + (this.OrgTimeUp_ms / 1000).ToString());
				int num6 = -1;
				// Rows 0 and 1 are skipped. Rows whose tag is negative, or whose ToolSel is
				// negative, are also left out, and LINE numbers count only the rows that are
				// written.
				for (int i = 2; i < this.FlowChart.RowCount; i++)
				{
					int num7 = Convert.ToInt32(this.FlowChart[0, i].Tag);
					bool flag6 = num7 < 0;
					if (!flag6)
					{
						bool flag7 = this.ToolSel[num7] < 0;
						if (!flag7)
						{
							num6++;
							streamWriter.WriteLine("#-----------");
							streamWriter.WriteLine("LINE=" + num6.ToString("D5"));
							string text6 = "# COMM";
							bool flag8 = this.Ignore[num7];
							if (flag8)
							{
								text6 += " ignore";
							}
							bool flag9 = (this.Debug[num7] & 1) != 0;
							if (flag9)
							{
								text6 += " berak";
							}
							streamWriter.WriteLine(text6);
							for (int j = 0; j < 4; j++)
							{
								bool flag10 = j != 0;
								if (flag10)
								{
									streamWriter.Write(",");
								}
								// For column 3 of a step whose COMM[.,0] is 0, a nonzero value is
								// stored as an index into the multiple-operation data. A 1 is
								// written as a marker in its place, and the value minus one is
								// queued for DataSave after all steps. For example, COMM=5 writes
								// "1" and queues index 4.
								bool flag11 = j == 3 && this.COMM[num7, 0] == 0 && this.COMM[num7, 3] != 0;
								if (flag11)
								{
									// The array holds 100 entries, so more than 100 such steps
									// would go past its end.
									array[num2++] = this.COMM[num7, 3] - 1;
									streamWriter.Write("1");
								}
								else
								{
									streamWriter.Write(this.COMM[num7, j].ToString());
								}
							}
							// WriteTimeData fills this per-step table, and WtiteCsvData then reads
							// it. The CSV row for a step must therefore be written after that
							// step's time data.
							string[,,] array4 = new string[4, 10, 2];
							streamWriter.WriteLine("");
							// Move times, wait time, origin counts and ignore count build up
							// across all steps. They are totals for the whole flow, not per step.
							this.WriteTimeData(num7, streamWriter2, num6, ref array2, ref num3, ref array3, ref num4, ref array4);
							bool fs_Version2 = this.FS_Version;
							if (fs_Version2)
							{
								this.WtiteCsvData(num7, streamWriter3, num6, array4, SaveFileName);
							}
							streamWriter.WriteLine("# LABEL_S / J");
							streamWriter.WriteLine(this.LABEL_S[num7]);
							streamWriter.WriteLine(this.LABEL_J[num7]);
							streamWriter.WriteLine("# ToolSel,PTMODE,cw,OPMODE");
							// FMC32 files get an extra line before the axis rows. It is P when the
							// step uses one axis or has a nonzero COMM[.,0], and S otherwise.
							bool flag12 = this.HARD_NAME[HardNum].Contains("FMC32");
							if (flag12)
							{
								bool flag13 = this.AxisUse[num7] == 1 || this.COMM[num7, 0] != 0;
								if (flag13)
								{
									streamWriter.WriteLine("P");
								}
								else
								{
									streamWriter.WriteLine("S");
								}
							}
							// Row 0 holds ToolSel, and the other rows repeat AxisUse in the same
							// column. The reader must use this same row order.
							for (int j = 0; j < this.hPulGen.AxisConts; j++)
							{
								bool flag14 = j == 0;
								if (flag14)
								{
									streamWriter.Write(this.ToolSel[num7].ToString() + ",");
								}
								else
								{
									streamWriter.Write(this.AxisUse[num7].ToString() + ",");
								}
								streamWriter.Write(this.PTMODE[num7, j].ToString() + ",");
								streamWriter.Write(this.pulse_cw[num7, j].ToString() + ",");
								streamWriter.WriteLine(this.OPMODE[num7, j].ToString());
							}
							streamWriter.WriteLine("# PCL_SET_D");
							for (int j = 0; j < this.hPulGen.AxisConts; j++)
							{
								for (int k = 0; k < 6; k++)
								{
									bool flag15 = k != 0;
									if (flag15)
									{
										streamWriter.Write(",");
									}
									streamWriter.Write(this.PCL_SET_D[num7, j, k].ToString());
								}
								streamWriter.WriteLine("");
							}
							streamWriter.WriteLine("# PCL_REG_D");
							for (int j = 0; j < this.hPulGen.AxisConts; j++)
							{
								for (int k = 0; k < 15; k++)
								{
									bool flag16 = k != 0;
									if (flag16)
									{
										streamWriter.Write(",");
									}
									streamWriter.Write(this.PCL_REG_D[num7, j, k].ToString());
								}
								streamWriter.WriteLine("");
							}
							// For COMM code 1026, the comment is saved with its line count in the
							// header, and the "\r \n" breaks are turned into normal line breaks.
							bool flag17 = this.COMM[num7, 0] != 1026;
							if (flag17)
							{
								streamWriter.WriteLine("# Comment");
								streamWriter.WriteLine(this.Comnt[num7]);
							}
							else
							{
								string text7 = "";
								int num8 = this.CountStrComment(this.Comnt[num7], ref text7);
								streamWriter.WriteLine("# Comment : " + num8.ToString());
								streamWriter.WriteLine(text7);
							}
						}
					}
				}
				// The multiple-operation blocks go after all steps, in the order they were queued.
				// The header is written only when at least one block exists.
				for (int k = 0; k < num2; k++)
				{
					bool flag18 = k == 0;
					if (flag18)
					{
						streamWriter.WriteLine("#########################################################");
						streamWriter.WriteLine("# Multiple Operation Data");
						streamWriter.WriteLine("#########################################################");
					}
					this.DataSave(streamWriter, array[k]);
				}
				// The streams are closed before MakeTimeCountsFile runs, because that method
				// reopens the .wk file for reading and then deletes it.
				bool fs_Version3 = this.FS_Version;
				if (fs_Version3)
				{
					streamWriter3.Close();
					streamWriter3.Dispose();
				}
				streamWriter2.Close();
				streamWriter2.Dispose();
				streamWriter.Close();
				streamWriter.Dispose();
				this.MakeTimeCountsFile(text4, text3, array2, num3, array3, num4);
				this.ModifyF = 0;
			}
			catch (Exception)
			{
				Form1.CustomMessageBox.Show(this, this.mess_str[this.Lng, 3] + " (" + SaveFileName + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				num = -1;
				bool flag19 = streamWriter3 != null;
				if (flag19)
				{
					streamWriter3.Close();
					streamWriter3.Dispose();
				}
				bool flag20 = streamWriter2 != null;
				if (flag20)
				{
					streamWriter2.Close();
					streamWriter2.Dispose();
				}
				bool flag21 = streamWriter != null;
				if (flag21)
				{
					streamWriter.Close();
					streamWriter.Dispose();
				}
			}
			// The hst file is always saved. FS builds call this a second time with the final flag
			// set to false.
			this.SaveFile_hst(SaveFileName, "hst", true);
			bool fs_Version4 = this.FS_Version;
			if (fs_Version4)
			{
				this.SaveFile_hst(SaveFileName, "hst", false);
			}
			this.defaultFlag = 1;
			this.FileLoadMode(true, "");
			return num;
		}

		/// <summary>
		/// This builds the .tim summary from the totals and then copies the detailed .wk lines
		/// below it. The summary is produced only for FS or AM builds, but the .wk file is always
		/// deleted.
		/// </summary>
		private void MakeTimeCountsFile(string TimeDataWk, string TimeData, ulong[] MoveT, ulong WaitT, ulong[] OrgCnt, ulong IgnoreCnt)
		{
			bool fs_Version = this.FS_Version || this.AM_Version;
			if (fs_Version)
			{
				StreamReader streamReader = new StreamReader(TimeDataWk, Encoding.GetEncoding("shift_jis"));
				StreamWriter streamWriter = new StreamWriter(TimeData, false, Encoding.GetEncoding("shift_jis"));
				// An axis total is its pulse time plus the shared wait time. For example, with X
				// moving 1200 ms and a wait of 300 ms, the total is 1500 ms.
				ulong num = MoveT[0] + WaitT;
				ulong num2 = MoveT[1] + WaitT;
				ulong num3 = MoveT[2] + WaitT;
				ulong num4 = MoveT[3] + WaitT;
				string text = "注：繰り返し処理がある場合、繰り返し回数は考慮されていません\n\nSTARTからENDまでの時間";
				// When any origin return occurred, a note is added that its time is not counted.
				bool flag = (OrgCnt[0] > 0UL || OrgCnt[1] > 0UL || OrgCnt[2] > 0UL) || OrgCnt[3] != 0UL;
				if (flag)
				{
					text = "注：原点復帰動作がありますが、この時間は集計されていません\n" + text;
				}
				string[] array = new string[]
				{
					"X",
					"Y",
					"Z",
					"U"
				};
				string[] array2 = new string[]
				{
					"    X軸 = " + num.ToString() + " ミリ秒",
					"    Y軸 = " + num2.ToString() + " ミリ秒",
					"    Z軸 = " + num3.ToString() + " ミリ秒",
					"    U軸 = " + num4.ToString() + " ミリ秒"
				};
				for (int i = 0; i < 4; i++)
				{
					// An axis with no pulse time shows a not-moving line instead of a wait-only
					// total.
					bool flag2 = MoveT[i] == 0UL;
					if (flag2)
					{
						array2[i] = "    " + array[i] + "軸 = 動作していません";
					}
				}
				bool flag3 = this.HardNum > -1;
				string text2;
				if (flag3)
				{
					text2 = "#  Motion Pattern Builder   ( for " + this.HARD_NAME[this.HardNum] + " )";
				}
				else
				{
					text2 = "#  Motion Pattern Builder   ( for No_select )";
				}
				streamWriter.WriteLine("#########################################################");
				streamWriter.WriteLine("#");
				streamWriter.WriteLine(text2);
				streamWriter.WriteLine("#  Version = " + this.Ver);
				streamWriter.WriteLine("#");
				streamWriter.WriteLine("#    Time information.");
				streamWriter.WriteLine("#");
				streamWriter.WriteLine("#########################################################");
				streamWriter.WriteLine("");
				streamWriter.WriteLine("#==============================================================================");
				streamWriter.WriteLine(text);
				streamWriter.WriteLine(array2[0]);
				streamWriter.WriteLine(array2[1]);
				streamWriter.WriteLine(array2[2]);
				streamWriter.WriteLine(array2[3]);
				streamWriter.WriteLine("");
				streamWriter.WriteLine("  内訳");
				streamWriter.WriteLine("    パルス出力時間");
				streamWriter.WriteLine("      X軸            = " + MoveT[0].ToString() + " ミリ秒");
				streamWriter.WriteLine("      Y軸            = " + MoveT[1].ToString() + " ミリ秒");
				streamWriter.WriteLine("      Z軸            = " + MoveT[2].ToString() + " ミリ秒");
				streamWriter.WriteLine("      U軸            = " + MoveT[3].ToString() + " ミリ秒");
				streamWriter.WriteLine("    WAIT時間");
				streamWriter.WriteLine("      全軸           = " + WaitT.ToString() + " ミリ秒");
				streamWriter.WriteLine("    原点復帰処理回数");
				streamWriter.WriteLine("      X軸            = " + OrgCnt[0].ToString() + " 回");
				streamWriter.WriteLine("      Y軸            = " + OrgCnt[1].ToString() + " 回");
				streamWriter.WriteLine("      Z軸            = " + OrgCnt[2].ToString() + " 回");
				streamWriter.WriteLine("      U軸            = " + OrgCnt[3].ToString() + " 回");
				streamWriter.WriteLine("    無視フロー個数");
				streamWriter.WriteLine("                     = " + IgnoreCnt.ToString() + " 個");
				streamWriter.WriteLine("");
				streamWriter.WriteLine("#==============================================================================");
				streamWriter.WriteLine("# 以下、詳細な集計");
				string text3;
				while ((text3 = streamReader.ReadLine()) != null)
				{
					streamWriter.WriteLine(text3);
				}
				streamWriter.Close();
				streamWriter.Dispose();
				streamReader.Close();
				streamReader.Dispose();
			}
			File.Delete(TimeDataWk);
		}

		/// <summary>
		/// This writes one multiple-operation block. UseAxisInfo_D is a bit mask where bit 0 is X,
		/// bit 1 is Y, bit 2 is Z and bit 3 is U, and only the set axes are written. For example, a
		/// mask of 5 writes X and Z.
		/// </summary>
		private void DataSave(StreamWriter DataWriter, int scnt)
		{
			string[] array = new string[]
			{
				"X",
				"Y",
				"Z",
				"U"
			};
			DataWriter.WriteLine("----------------------------------");
			DataWriter.WriteLine("-- Axis information start");
			DataWriter.WriteLine(this.UseAxis_D[scnt].ToString());
			DataWriter.WriteLine(this.UseAxisInfo_D[scnt].ToString());
			int num = 1;
			for (int i = 0; i < 4; i++)
			{
				bool flag = (this.UseAxisInfo_D[scnt] & num) != 0;
				if (flag)
				{
					DataWriter.WriteLine("-- " + array[i] + "-axis");
					DataWriter.WriteLine(i.ToString());
					DataWriter.WriteLine("--");
					// Each point is written as two lines, value 0 and then value 1.
					for (int j = 0; j < this.InBlockCnt[scnt, i]; j++)
					{
						DataWriter.WriteLine(this.PointValue[scnt, i, j, 0].ToString());
						DataWriter.WriteLine(this.PointValue[scnt, i, j, 1].ToString());
					}
					DataWriter.WriteLine("-- end data axis-" + array[i]);
				}
				num <<= 1;
			}
			DataWriter.WriteLine("-- Axis information end");
		}

		private int CountStrComment(string ComStrOrg, ref string CommentStr)
		{
			// The count starts at 1 because even text with no breaks is one line. For example,
			// "ab\r \ncd" gives 2 lines and the text "ab\r\ncd".
			int num = 1;
			CommentStr = "";
			for (int i = 0; i < ComStrOrg.Length; i++)
			{
				// Reads the next two characters without a bounds check, so it relies on a lone
				// '\r' never falling in the last two positions. The sequence "\r \n" is treated as
				// one line break: it is written as "\r\n" and counted as a new line.
				bool flag = (ComStrOrg[i] == '\r' && ComStrOrg[i + 1] == ' ') && ComStrOrg[i + 2] == '\n';
				if (flag)
				{
					CommentStr += "\r\n";
					i += 2;
					num++;
				}
				else
				{
					CommentStr += ComStrOrg[i].ToString();
				}
			}
			return num;
		}

		private void loadDataLToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
			int num = int.Parse((string)toolStripMenuItem.Tag);
			// The prompt repeats while a save chosen by the user fails or is cancelled. Choosing
			// No goes on without saving, and Cancel aborts the load.
			for (;;)
			{
				// A default state of 2 with more than three rows counts as unsaved, even when
				// ModifyF is 0.
				bool flag = this.ModifyF != 0 || (this.defaultFlag == 2 && this.FlowChart.RowCount > 3);
				if (flag)
				{
					DialogResult dialogResult = Form1.CustomMessageBox.Show(this, this.mess_str[this.Lng, this.RENV6], this.mess_str[this.Lng, 29], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					bool flag2 = dialogResult == DialogResult.Yes;
					if (flag2)
					{
						int num2 = this.FilseSel_SaveFile();
						bool flag3 = num2 != 0;
						if (flag3)
						{
							continue;
						}
					}
					else
					{
						bool flag5 = dialogResult == DialogResult.Cancel;
						if (flag5)
						{
							return;
						}
					}
				}
				break;
			}
			// A menu tag of 0 opens a .pcl file. Any other tag converts a .dpg file through the
			// external converter.
			bool flag6 = num == 0;
			if (flag6)
			{
				bool flag7 = this.openFileDialog1.FileName != "";
				if (flag7)
				{
					this.openFileDialog1.InitialDirectory = Path.GetDirectoryName(this.openFileDialog1.FileName);
				}
				this.openFileDialog1.Filter = "Setting information|*.pcl|All|*.*";
				bool flag8 = this.openFileDialog1.ShowDialog() == DialogResult.OK;
				if (flag8)
				{
					this.ecf_name = Path.ChangeExtension(this.openFileDialog1.FileName, "ecf");
					this.hst_name = Path.ChangeExtension(this.openFileDialog1.FileName, "hst");
					this.PclFileName = this.openFileDialog1.FileName;
					int num3 = this.LoadFile(this.openFileDialog1.FileName, 0);
					bool flag9 = num3 == 0;
					if (flag9)
					{
						this.ModifyF = 0;
						this.l_limit.Text = this.MakeLimitStr(this.LNsel, this.LPsel, this.LLsel);
					}
					this.LoadHardSet(this.hst_name, true, false);
					this.ChangeMenuString(this.Lng);
				}
			}
			else
			{
				this.openFileDialog1.Filter = "FMC32 program|*.dpg|All|*.*";
				bool flag10 = this.openFileDialog1.ShowDialog() == DialogResult.OK;
				if (flag10)
				{
					string text = this.CurDir + "\\fmc32\\FMC32_converter.exe";
					this.ExecProcess(text, this.openFileDialog1.FileName, "");
					// The converter reports through a .tmp file next to the input. Its first line
					// decides whether the .pcl it wrote beside the input gets loaded.
					text = Path.ChangeExtension(this.openFileDialog1.FileName, "tmp");
					bool flag11 = File.Exists(text);
					if (flag11)
					{
						StreamReader streamReader = new StreamReader(text, Encoding.Default);
						string text2 = streamReader.ReadLine();
						streamReader.Close();
						streamReader.Dispose();
						bool flag12 = !text2.Contains("Conversion failed.");
						if (flag12)
						{
							this.ecf_name = Path.ChangeExtension(this.openFileDialog1.FileName, "ecf");
							this.PclFileName = Path.ChangeExtension(this.openFileDialog1.FileName, "pcl");
							int num3 = this.LoadFile(this.PclFileName, 0);
							bool flag13 = num3 == 0;
							if (flag13)
							{
								this.ModifyF = 0;
								this.l_limit.Text = this.MakeLimitStr(this.LNsel, this.LPsel, this.LLsel);
							}
							Directory.SetCurrentDirectory(this.CurDir);
							this.LoadHarhIni(this.OBROVIK_INI[this.HardNum]);
						}
						// The .tmp file is deleted whether or not the conversion succeeded.
						File.Delete(text);
					}
				}
			}
		}

		private void Import_menu_Click(object sender, EventArgs e)
		{
			for (;;)
			{
				bool flag = this.ModifyF != 0 || (this.defaultFlag == 2 && this.FlowChart.RowCount > 3);
				if (flag)
				{
					DialogResult dialogResult = Form1.CustomMessageBox.Show(this, this.mess_str[this.Lng, this.RENV6], this.mess_str[this.Lng, 29], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					int num;
					bool flag2 = dialogResult == DialogResult.Yes;
					if (flag2)
					{
						num = this.FilseSel_SaveFile();
						bool flag3 = num != 0;
						if (flag3)
						{
							continue;
						}
					}
					else
					{
						bool flag5 = dialogResult == DialogResult.Cancel;
						if (flag5)
						{
							return;
						}
					}
				}
				break;
			}
			this.openFileDialog1.Filter = "FMC32 Data Program file|*.dpg|All|*.*";
			this.openFileDialog1.FileName = "";
			bool flag6 = this.openFileDialog1.ShowDialog() == DialogResult.OK;
			if (flag6)
			{
				this.hFMC32.FMC32_prog_file = this.openFileDialog1.FileName;
				this.hFMC32.FMC32_data_file = Path.ChangeExtension(this.openFileDialog1.FileName, "edt");
				this.hFMC32.Convert_file = Path.GetDirectoryName(this.openFileDialog1.FileName);
				this.hFMC32.Convert_file += "\\convert";
				bool flag7 = !Directory.Exists(this.hFMC32.Convert_file);
				if (flag7)
				{
					Directory.CreateDirectory(this.hFMC32.Convert_file);
				}
				// The converted .pcl goes into a convert subfolder next to the .dpg file, which is
				// created when needed.
				this.hFMC32.Convert_file = this.hFMC32.Convert_file + "\\" + Path.GetFileNameWithoutExtension(this.openFileDialog1.FileName) + ".pcl";
				string text = this.hFMC32.Convert2MPB(this);
				// An empty string from Convert2MPB means success. Only then are the file names
				// switched and the file loaded.
				bool flag8 = text == "";
				if (flag8)
				{
					this.ecf_name = Path.ChangeExtension(this.hFMC32.Convert_file, "ecf");
					this.hst_name = Path.ChangeExtension(this.hFMC32.Convert_file, "hst");
					this.PclFileName = this.hFMC32.Convert_file;
					this.openFileDialog1.FileName = this.hFMC32.Convert_file;
					int num = this.LoadFile(this.hFMC32.Convert_file, 0);
					bool flag9 = num == 0;
					if (flag9)
					{
						this.ModifyF = 0;
						this.l_limit.Text = this.MakeLimitStr(this.LNsel, this.LPsel, this.LLsel);
					}
					this.LoadHarhIni(this.OBROVIK_INI[this.HardNum]);
					this.SaveFile_hst(this.hFMC32.Convert_file, "hst", true);
				}
			}
		}

		private void WiteRom_menu_Click(object sender, EventArgs e)
		{
			bool flag = this.OtherProducts == 1;
			if (flag)
			{
				int num = 0;
				int num2 = 0;
				int num3 = 0;
				this.Flow_Start(ref num, ref num2);
				// The pattern table for all 32 flows, with 14 words each, is cleared before the
				// flow check fills it.
				for (int i = 0; i < 32; i++)
				{
					int num4 = 0;
					while (num4 < 14)
					{
						this.hFMC32.PatDat[i, num4] = 0U;
						num4++;
					}
				}
				bool flag2 = num == 0;
				if (flag2)
				{
					string[] array = new string[50];
					string text = "";
					int num5 = 0;
					// A positive return is the number of error lines in the array. Zero with a
					// nonempty text is a single error. Only zero with empty text allows the write.
					int num6 = this.hFMC32.CheckFlow4FMC32(this, ref array, ref text, ref num5);
					bool flag3 = num6 > 0;
					if (flag3)
					{
						for (int j = 0; j < num6; j++)
						{
							this.lv_Message.Items.Add(array[j]);
							this.lv_Message.Items[this.lv_Message.Items.Count - 1].ForeColor = Color.Red;
						}
						this.lv_Message.EnsureVisible(this.lv_Message.Items.Count - 1);
						Form1.CustomMessageBox.Show(this, text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						bool flag4 = text != "";
						if (flag4)
						{
							Form1.CustomMessageBox.Show(this, text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else
						{
							bool ftdi_on = this.FTDI_on;
							if (!ftdi_on)
							{
								Form1.CustomMessageBox.Show(this, "FMC32 not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
							else
							{
								num3 = this.hFMC32.SendRomDatas(this, this.CurDir + "\\tmp\\FMC32\\tmp.dat", num5);
								string text2 = "";
								bool flag5 = num3 != 0;
								if (flag5)
								{
									// Codes of 100 and above hold a flow number offset by 100. For
									// example, 103 means flow 3 failed.
									bool flag6 = num3 >= 100;
									if (flag6)
									{
										text2 = "Write failure.   Failure Flow number is " + (num3 - 100).ToString();
									}
									else
									{
										bool flag7 = num3 == -1;
										if (flag7)
										{
											text2 = "Failure of first write enable command";
										}
										else
										{
											bool flag8 = num3 == -2;
											if (flag8)
											{
												text2 = "Wait for RDY (bit0=0) of first ROM status Failed";
											}
											else
											{
												bool flag9 = num3 == -11 || num3 == -21;
												if (flag9)
												{
													text2 = "Did not enter write mode (" + num3.ToString() + ")";
												}
												else
												{
													bool flag10 = num3 == -12 || num3 == -22;
													if (flag10)
													{
														text2 = "Ready did not change after writing (" + num3.ToString() + ")";
													}
													else
													{
														text2 = "Other error.";
													}
												}
											}
										}
									}
									Form1.CustomMessageBox.Show(this, text2, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								else
								{
									this.Preparation_GeneralPurpose(11);
									this.hGeneralPurpose.Show();
									int num7 = 0;
									// The file is opened in append mode, so any tmp_read file
									// still present would be added to. Both read files are deleted
									// at the end of this branch.
									StreamWriter streamWriter = new StreamWriter(this.CurDir + "\\tmp\\FMC32\\tmp_read.dat", true, Encoding.GetEncoding("shift_jis"));
									byte[] array2 = new byte[64];
									ushort num8 = 0;
									// Data area: each record is read as 35 bytes and the first 34
									// are logged, for the num5 records that were sent.
									while (num8 < num5)
									{
										this.hGeneralPurpose.label3.Text = (num8 + 1).ToString() + " / " + num5.ToString();
										Application.DoEvents();
										num6 = this.hFMC32.ReadFromRom(this, num8, 35, ref array2);
										bool flag11 = num6 == 0;
										if (!flag11)
										{
											// A 1 marks a data-area read failure. A 10 marks a
											// program-area failure. 0 means both reads worked.
											num7 = 1;
											break;
										}
										streamWriter.WriteLine("#P=" + num8.ToString("d02"));
										for (int j = 0; j < 34; j++)
										{
											streamWriter.WriteLine(array2[j].ToString());
										}
										num8 += 1;
									}
									streamWriter.Close();
									streamWriter.Dispose();
									this.hGeneralPurpose.label1.Text = "Verify (Program)";
									bool flag12 = num7 == 0;
									if (flag12)
									{
										streamWriter = new StreamWriter(this.CurDir + "\\tmp\\FMC32\\tmp_read.sdc", true, Encoding.GetEncoding("shift_jis"));
										// Program area: up to 8 blocks of 32 bytes are read,
										// starting at address 32. The first 0xFF byte ends the
										// read after it has been written.
										ushort num9 = 32;
										bool endReached = false;
										int num10 = 0;
										while (num10 < 8 && !endReached)
										{
											this.hGeneralPurpose.label3.Text = (num10 + 1).ToString();
											Application.DoEvents();
											num6 = this.hFMC32.ReadFromRom(this, num9, 32, ref array2);
											bool flag13 = num6 == 0;
											if (!flag13)
											{
												num7 = 10;
												break;
											}
											for (int j = 0; j < 32; j++)
											{
												streamWriter.WriteLine(array2[j].ToString("X02"));
												bool flag14 = array2[j] == 255;
												if (flag14)
												{
													endReached = true;
													break;
												}
											}
											num9 += 32;
											num10++;
										}
										streamWriter.Close();
										streamWriter.Dispose();
									}
									this.hGeneralPurpose.Close();
									bool flag15 = num7 == 0;
									if (flag15)
									{
										// The check passes only when both read files exactly match
										// the files that were written.
										bool flag16 = this.hFMC32.ContentsEqual(this.CurDir + "\\tmp\\FMC32\\tmp.dat", this.CurDir + "\\tmp\\FMC32\\tmp_read.dat");
										bool flag17 = this.hFMC32.ContentsEqual(this.CurDir + "\\tmp\\FMC32\\tmp.sdc", this.CurDir + "\\tmp\\FMC32\\tmp_read.sdc");
										bool flag18 = flag16 && flag17;
										if (flag18)
										{
											text2 = "Normal end";
											Form1.CustomMessageBox.Show(this, text2, "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										}
										else
										{
											text2 = "Verify error";
											bool flag19 = !flag16;
											if (flag19)
											{
												text2 += "\n\n Data file mismatch";
											}
											bool flag20 = !flag17;
											if (flag20)
											{
												text2 += "\n\n Program file mismatch";
											}
											Form1.CustomMessageBox.Show(this, text2, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										}
									}
									else
									{
										bool flag21 = num7 == 1;
										if (flag21)
										{
											text2 = "Failed to read Data area";
										}
										else
										{
											text2 = "Failed to read Program area";
										}
										Form1.CustomMessageBox.Show(this, text2, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									bool flag22 = File.Exists(this.CurDir + "\\tmp\\FMC32\\tmp_read.dat");
									if (flag22)
									{
										File.Delete(this.CurDir + "\\tmp\\FMC32\\tmp_read.dat");
									}
									bool flag23 = File.Exists(this.CurDir + "\\tmp\\FMC32\\tmp_read.sdc");
									if (flag23)
									{
										File.Delete(this.CurDir + "\\tmp\\FMC32\\tmp_read.sdc");
									}
								}
							}
						}
					}
				}
			}
			else
			{
				bool flag24 = this.OtherProducts == 2;
				if (flag24)
				{
					this.demon = 2;
				}
			}
		}

		private void DataClear()
		{
			// Unlike the other prompts, this one checks only ModifyF.
			for (;;)
			{
				bool flag = this.ModifyF != 0;
				if (flag)
				{
					DialogResult dialogResult = Form1.CustomMessageBox.Show(this, this.mess_str[this.Lng, this.RENV6], this.mess_str[this.Lng, 29], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					int num;
					bool flag2 = dialogResult == DialogResult.Yes;
					if (flag2)
					{
						num = this.FilseSel_SaveFile();
						bool flag3 = num != 0;
						if (flag3)
						{
							continue;
						}
					}
					else
					{
						bool flag5 = dialogResult == DialogResult.Cancel;
						if (flag5)
						{
							return;
						}
					}
				}
				break;
			}
			this.VariableClear();
			this.FlowChart_init();
			this.ModifyF = 0;
		}

		/// <summary>
		/// Returns 0 on a successful save, -1 when the dialog is cancelled, and otherwise the
		/// result from SaveFile. The prompt loops above retry on any nonzero value.
		/// </summary>
		private int FilseSel_SaveFile()
		{
			int num = 0;
			this.saveFileDialog1.Title = this.mess_sav[this.Lng, 0];
			bool flag = this.saveFileDialog1.FileName != "";
			if (flag)
			{
				this.saveFileDialog1.InitialDirectory = Path.GetDirectoryName(this.saveFileDialog1.FileName);
			}
			this.saveFileDialog1.Filter = "Setting information|*.pcl|All|*.*";
			bool flag2 = this.saveFileDialog1.ShowDialog() == DialogResult.OK;
			if (flag2)
			{
				this.ecf_name = Path.ChangeExtension(this.saveFileDialog1.FileName, "ecf");
				this.PclFileName = this.saveFileDialog1.FileName;
				num = this.SaveFile(this.saveFileDialog1.FileName);
				bool flag3 = num == 0;
				if (flag3)
				{
					this.Text = "  Motion Pattern Builder      [" + Path.GetFileName(this.saveFileDialog1.FileName) + "]";
					bool flag4 = this.SpecialBus == "I2C";
					if (flag4)
					{
						this.Text = this.Text + "  ===== I2C bus selected =====";
					}
					this.ModifyF = 0;
				}
			}
			else
			{
				num = -1;
			}
			return num;
		}

		private int SoftwareExit()
		{
			for (;;)
			{
				bool flag = this.ModifyF != 0 || (this.defaultFlag == 2 && this.FlowChart.RowCount > 3);
				if (flag)
				{
					DialogResult dialogResult = Form1.CustomMessageBox.Show(this, this.mess_str[this.Lng, this.RENV6], this.mess_str[this.Lng, 29], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					int num;
					bool flag2 = dialogResult == DialogResult.Yes;
					if (flag2)
					{
						num = this.FilseSel_SaveFile();
						bool flag3 = num != 0;
						if (flag3)
						{
							continue;
						}
					}
					else
					{
						bool flag5 = dialogResult == DialogResult.Cancel;
						if (flag5)
						{
							return -1;
						}
					}
				}
				break;
			}
			return 0;
		}

		private void saveDataSToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.FilseSel_SaveFile();
		}

		private void overwriteDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// An empty file name means nothing has been saved or loaded yet, so Save As is used
			// instead.
			bool flag = this.PclFileName == "";
			if (flag)
			{
				this.FilseSel_SaveFile();
			}
			else
			{
				this.SaveFile(this.PclFileName);
			}
		}

		private void clearDataCToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.DataClear();
			this.ModifyA = 0;
			this.Text = "  Motion Pattern Builder";
			bool flag = this.SpecialBus == "I2C";
			if (flag)
			{
				this.Text = this.Text + "  ===== I2C bus selected =====";
			}
			this.FlowChart.ClearSelection();
			this.TabViewCont(5, -1);
			this.SelRow = -1;
			this.MousePF = -1;
			this.p_tool.Visible = true;
			this.t_label.Text = "";
			this.t_comnt.Text = "";
			// Preregister is allowed, and turned on, only when the hardware name does not contain
			// PCD.
			bool flag2 = !this.HARD_NAME[this.HardNum].Contains("PCD");
			if (flag2)
			{
				this.UsePreregister.Checked = true;
				this.UsePreregister.Enabled = true;
			}
			else
			{
				this.UsePreregister.Checked = false;
				this.UsePreregister.Enabled = false;
			}
			this.DoNotHighlight.Checked = false;
			this.PclFileName = "";
		}

		private void csharpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
			int num = int.Parse((string)toolStripMenuItem.Tag);
			string text = this.mess_str[this.Lng, 101];
			bool flag = false;
			// Code is generated only when the flow has more than 4 rows. Otherwise the message at
			// index 101 is shown.
			bool flag2 = this.FlowChart.Rows.Count > 4;
			if (flag2)
			{
				flag = this.MakeSourceCode(num);
				bool flag3 = flag;
				if (flag3)
				{
					text = this.mess_str[this.Lng, 102];
				}
				else
				{
					text = this.mess_str[this.Lng, 103];
					bool flag4 = this.HARD_NAME[this.HardNum].Contains("PSPC4");
					if (flag4)
					{
						bool flag5 = this.Lng == 0;
						if (flag5)
						{
							text += "\n\nPSPC4 では利用できません。";
						}
						else
						{
							text += "\n\nNot available on PSPC4.";
						}
					}
				}
			}
			Form1.CustomMessageBox.Show(this, text, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void cBuilderToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.MakeSourceCode(1);
		}

		private void FunctionFToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.MakeSourceCode(2);
		}

		private void RegisterSetExStripMenuItem_Click(object sender, EventArgs e)
		{
			// Register-set samples exist only for PSPC4 hardware.
			bool flag = this.cb_SelHardWare.Text.Contains("PSPC4");
			if (flag)
			{
				this.MakeSourceCode(3);
			}
			else
			{
				Form1.CustomMessageBox.Show(this, "No sample output.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void checkCToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int num = 0;
			int num2 = 0;
			this.Flow_Start(ref num, ref num2);
		}
	}
}
