/*
 * Saves the flow chart to a Shift_JIS text file with companion time and CSV files, loads or
 * imports pattern files, writes a pattern to FMC32 ROM and reads it back to verify it, and handles
 * clearing, source generation and exit checks. SaveFile writes a header, the settings lines and
 * one block per flow row. It then writes the queued multiple-operation records through DataSave,
 * and MakeTimeCountsFile turns the .wk work file into a .tim summary. Several handlers share one
 * unsaved-changes prompt loop that calls FilseSel_SaveFile and asks again while that save returns
 * non-zero. ModifyF is the shared modified flag, and a successful save or load sets it back to 0.
 */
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
		/// <summary>
		/// Returns 0 on success and -1 when any write throws. The companion files take the same
		/// base name in the same folder, so "C:\p\a.pcl" gives a.tim, a.wk and a.csv.
		/// </summary>
		private int SaveFile(string SaveFileName)
		{
			int result = 0;
			string titleLine = null;
			// Holds up to 100 zero-based slot indexes queued from column 3 of COMM while rows are
			// written. DataSave emits them after all rows.
			int[] multiOpIndexes = new int[100];
			int multiOpCount = 0;
			string text2 = SaveFileName;
			string timFileName = Path.ChangeExtension(text2, ".tim");
			string wkFileName = Path.ChangeExtension(text2, ".wk");
			string csvFileName = Path.ChangeExtension(text2, ".csv");
			// WriteTimeData adds to these per-axis (X, Y, Z, U) totals by ref for every written
			// row, so after the loop they hold sums over the whole flow.
			ulong[] moveTimes = new ulong[4];
			ulong waitTime = 0UL;
			ulong[] originCounts = new ulong[4];
			ulong ignoreCount = 0UL;
			string directoryName = Path.GetDirectoryName(SaveFileName);
			// The "accessories" folder beside the save target is deleted with its contents before
			// each save.
			directoryName += "\\accessories";
			if (Directory.Exists(directoryName))
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(directoryName);
				directoryInfo.Delete(true);
			}
			// Saving to a name that contains "work.pcl" skips the busy display and the 300 ms
			// pause. FileLoadMode(true, "") still runs at the end in every case.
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
				if (HardNum > -1)
				{
					titleLine = "#  Motion Pattern Builder   ( for " + this.HARD_NAME[HardNum] + " )";
				}
				else
				{
					titleLine = "#  Motion Pattern Builder   ( for No_select )";
				}
				// Each writer overwrites its file because append is false. The CSV writer is
				// created only when FS_Version is set, and the later closes test the same flag.
				streamWriter = new StreamWriter(SaveFileName, false, Encoding.GetEncoding("shift_jis"));
				streamWriter2 = new StreamWriter(wkFileName, false, Encoding.GetEncoding("shift_jis"));
				if (FS_Version)
				{
					streamWriter3 = new StreamWriter(csvFileName, false, Encoding.GetEncoding("shift_jis"));
				}
				streamWriter.WriteLine("#########################################################");
				streamWriter.WriteLine("#");
				streamWriter.WriteLine(titleLine);
				// An extra title line is written when the hardware combo box text differs from the
				// HARD_NAME entry for HardNum.
				if (cb_SelHardWare.Text != this.HARD_NAME[HardNum])
				{
					streamWriter.WriteLine("#                           ( " + cb_SelHardWare.Text + " )");
				}
				streamWriter.WriteLine("#  Version = " + this.Ver);
				streamWriter.WriteLine("#  " + now.ToString());
				streamWriter.WriteLine("#");
				// The target block is written only when LPsel differs from LinitDefo. Inside it,
				// the low limit reads "Not set" when LLsel still equals LinitDefo.
				if (this.LPsel != this.LinitDefo)
				{
					streamWriter.WriteLine("#  Target name      = " + this.LNsel);
					streamWriter.WriteLine("#  High speed limit = " + this.LPsel.ToString());
					if (this.LLsel != this.LinitDefo)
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
				// Three tokens are joined with spaces, and "Hspeed" is always the middle one. For
				// example, preregister checked and DoNotHighlight unchecked gives "UsePreRegister
				// Hspeed NoStep".
				bool @checked = this.UsePreregister.Checked;
				string settingLine;
				if (@checked)
				{
					settingLine = "UsePreRegister";
				}
				else
				{
					settingLine = "NotPreRegister";
				}
				settingLine += " Hspeed";
				if (this.DoNotHighlight.Checked)
				{
					settingLine += " ViewStep";
				}
				else
				{
					settingLine += " NoStep";
				}
				streamWriter.WriteLine(settingLine);
				if (this.AcDcType == 0)
				{
					settingLine = "Designation of Accel/Decel is Milli second";
				}
				else
				{
					settingLine = "Designation of Accel/Decel is Number of pulses";
				}
				streamWriter.WriteLine(settingLine);
				if (this.ViewKatamuki.Checked)
				{
					settingLine = "Slope display/On";
				}
				else
				{
					settingLine = "Slope display/Off";
				}
				streamWriter.WriteLine(settingLine);
				streamWriter.WriteLine("Tolerance range for origin analysis = " + this.ToleranceValue.ToString());
				// Integer division truncates the timeout, so 2500 ms is saved as 2.
				streamWriter.WriteLine("Timeup value for origin analysis = " + (this.OrgTimeUp_ms / 1000).ToString());
				int lineNumber = -1;
				// Data rows start at index 2, and the column-0 Tag of each row gives its data
				// slot. Rows with a negative tag or a negative ToolSel are skipped and use no LINE
				// number, so the written LINE values run 00000, 00001 and so on without gaps.
				for (int i = 2; i < this.FlowChart.RowCount; i++)
				{
					int tagNumber = Convert.ToInt32(this.FlowChart[0, i].Tag);
					if (tagNumber >= 0)
					{
						if (this.ToolSel[tagNumber] >= 0)
						{
							lineNumber++;
							streamWriter.WriteLine("#-----------");
							streamWriter.WriteLine("LINE=" + lineNumber.ToString("D5"));
							// The comment line gets " ignore" when the slot's Ignore flag is set
							// and " berak" when bit 0 of its Debug value is set.
							string commLine = "# COMM";
							if (this.Ignore[tagNumber])
							{
								commLine += " ignore";
							}
							if ((this.Debug[tagNumber] & 1) != 0)
							{
								commLine += " berak";
							}
							streamWriter.WriteLine(commLine);
							for (int j = 0; j < 4; j++)
							{
								if (j != 0)
								{
									streamWriter.Write(",");
								}
								// When COMM column 0 is 0 and column 3 is non-zero, the file gets
								// "1" and the stored value minus one is queued. For example, a
								// column-3 value of 5 writes "1" and queues slot 4 for DataSave.
								if (j == 3 && this.COMM[tagNumber, 0] == 0 && this.COMM[tagNumber, 3] != 0)
								{
									multiOpIndexes[multiOpCount++] = this.COMM[tagNumber, 3] - 1;
									streamWriter.Write("1");
								}
								else
								{
									streamWriter.Write(this.COMM[tagNumber, j].ToString());
								}
							}
							// WriteTimeData fills this table and WtiteCsvData then reads it, so
							// the time data for a row has to be written before its CSV data.
							string[,,] stepTable = new string[4, 10, 2];
							// Ends the comma-separated COMM line that the loop above left open.
							streamWriter.WriteLine("");
							this.WriteTimeData(tagNumber, streamWriter2, lineNumber, ref moveTimes, ref waitTime, ref originCounts, ref ignoreCount, ref stepTable);
							if (this.FS_Version)
							{
								this.WtiteCsvData(tagNumber, streamWriter3, lineNumber, stepTable, SaveFileName);
							}
							streamWriter.WriteLine("# LABEL_S / J");
							streamWriter.WriteLine(this.LABEL_S[tagNumber]);
							streamWriter.WriteLine(this.LABEL_J[tagNumber]);
							streamWriter.WriteLine("# ToolSel,PTMODE,cw,OPMODE");
							// On FMC32 hardware a marker line comes first. It is "P" when AxisUse
							// is 1 or COMM column 0 is non-zero, and "S" otherwise.
							if (this.HARD_NAME[HardNum].Contains("FMC32"))
							{
								if (this.AxisUse[tagNumber] == 1 || this.COMM[tagNumber, 0] != 0)
								{
									streamWriter.WriteLine("P");
								}
								else
								{
									streamWriter.WriteLine("S");
								}
							}
							// Writes one line per axis up to hPulGen.AxisConts. The first line
							// starts with ToolSel and the others start with AxisUse, followed by
							// PTMODE, pulse_cw and OPMODE.
							for (int j = 0; j < this.hPulGen.AxisConts; j++)
							{
								if (j == 0)
								{
									streamWriter.Write(this.ToolSel[tagNumber].ToString() + ",");
								}
								else
								{
									streamWriter.Write(this.AxisUse[tagNumber].ToString() + ",");
								}
								streamWriter.Write(this.PTMODE[tagNumber, j].ToString() + ",");
								streamWriter.Write(this.pulse_cw[tagNumber, j].ToString() + ",");
								streamWriter.WriteLine(this.OPMODE[tagNumber, j].ToString());
							}
							streamWriter.WriteLine("# PCL_SET_D");
							// Each axis gets one line of 6 comma-separated PCL_SET_D values.
							for (int j = 0; j < this.hPulGen.AxisConts; j++)
							{
								for (int k = 0; k < 6; k++)
								{
									if (k != 0)
									{
										streamWriter.Write(",");
									}
									streamWriter.Write(this.PCL_SET_D[tagNumber, j, k].ToString());
								}
								streamWriter.WriteLine("");
							}
							streamWriter.WriteLine("# PCL_REG_D");
							// Each axis gets one line of 15 comma-separated PCL_REG_D values.
							for (int j = 0; j < this.hPulGen.AxisConts; j++)
							{
								for (int k = 0; k < 15; k++)
								{
									if (k != 0)
									{
										streamWriter.Write(",");
									}
									streamWriter.Write(this.PCL_REG_D[tagNumber, j, k].ToString());
								}
								streamWriter.WriteLine("");
							}
							// For any command other than 1026 the comment text is written as
							// stored. For 1026 it is normalized by CountStrComment, and the header
							// carries the line count.
							if (this.COMM[tagNumber, 0] != 1026)
							{
								streamWriter.WriteLine("# Comment");
								streamWriter.WriteLine(this.Comnt[tagNumber]);
							}
							else
							{
								string commentText = "";
								int commentLineCount = this.CountStrComment(this.Comnt[tagNumber], ref commentText);
								streamWriter.WriteLine("# Comment : " + commentLineCount.ToString());
								streamWriter.WriteLine(commentText);
							}
						}
					}
				}
				// The multiple-operation header is written only before the first queued entry, so
				// nothing is added when no rows were queued.
				for (int k = 0; k < multiOpCount; k++)
				{
					if (k == 0)
					{
						streamWriter.WriteLine("#########################################################");
						streamWriter.WriteLine("# Multiple Operation Data");
						streamWriter.WriteLine("#########################################################");
					}
					this.DataSave(streamWriter, multiOpIndexes[k]);
				}
				// The writers are closed before MakeTimeCountsFile reads the .wk file. ModifyF is
				// cleared only after every step has succeeded.
				if (this.FS_Version)
				{
					streamWriter3.Close();
					streamWriter3.Dispose();
				}
				streamWriter2.Close();
				streamWriter2.Dispose();
				streamWriter.Close();
				streamWriter.Dispose();
				this.MakeTimeCountsFile(wkFileName, timFileName, moveTimes, waitTime, originCounts, ignoreCount);
				this.ModifyF = 0;
			}
			catch (Exception)
			{
				// Closes only the writers that had already been created before the exception.
				Form1.CustomMessageBox.Show(this, this.mess_str[this.Lng, 3] + " (" + SaveFileName + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				result = -1;
				if (streamWriter3 != null)
				{
					streamWriter3.Close();
					streamWriter3.Dispose();
				}
				if (streamWriter2 != null)
				{
					streamWriter2.Close();
					streamWriter2.Dispose();
				}
				if (streamWriter != null)
				{
					streamWriter.Close();
					streamWriter.Dispose();
				}
			}
			// The .hst file is written after both success and failure. With FS_Version set,
			// SaveFile_hst is called a second time with false.
			this.SaveFile_hst(SaveFileName, "hst", true);
			if (this.FS_Version)
			{
				this.SaveFile_hst(SaveFileName, "hst", false);
			}
			// Any save attempt sets defaultFlag to 1. The prompt loops only treat defaultFlag 2 as
			// unsaved.
			this.defaultFlag = 1;
			this.FileLoadMode(true, "");
			return result;
		}

		/// <summary>
		/// The .tim summary is built only for FS or AM builds, but the .wk work file is deleted in
		/// every case. Each axis total is its move time plus the shared wait time, so X with 1200
		/// ms moving and 300 ms waiting reports 1500 ms.
		/// </summary>
		private void MakeTimeCountsFile(string TimeDataWk, string TimeData, ulong[] MoveT, ulong WaitT, ulong[] OrgCnt, ulong IgnoreCnt)
		{
			if (this.FS_Version || this.AM_Version)
			{
				StreamReader streamReader = new StreamReader(TimeDataWk, Encoding.GetEncoding("shift_jis"));
				StreamWriter streamWriter = new StreamWriter(TimeData, false, Encoding.GetEncoding("shift_jis"));
				ulong xTotal = MoveT[0] + WaitT;
				ulong yTotal = MoveT[1] + WaitT;
				ulong zTotal = MoveT[2] + WaitT;
				ulong uTotal = MoveT[3] + WaitT;
				string headingText = "注：繰り返し処理がある場合、繰り返し回数は考慮されていません\n\nSTARTからENDまでの時間";
				// The origin-return note is placed in front of the heading when any axis has a
				// non-zero origin count.
				if ((OrgCnt[0] > 0UL || OrgCnt[1] > 0UL || OrgCnt[2] > 0UL) || OrgCnt[3] != 0UL)
				{
					headingText = "注：原点復帰動作がありますが、この時間は集計されていません\n" + headingText;
				}
				string[] axisNames = new string[]
				{
					"X",
					"Y",
					"Z",
					"U"
				};
				string[] totalLines = new string[]
				{
					"    X軸 = " + xTotal.ToString() + " ミリ秒",
					"    Y軸 = " + yTotal.ToString() + " ミリ秒",
					"    Z軸 = " + zTotal.ToString() + " ミリ秒",
					"    U軸 = " + uTotal.ToString() + " ミリ秒"
				};
				// An axis with zero move time shows a not-moving line instead of its total, even
				// when the wait time is non-zero.
				for (int i = 0; i < 4; i++)
				{
					if (MoveT[i] == 0UL)
					{
						totalLines[i] = "    " + axisNames[i] + "軸 = 動作していません";
					}
				}
				bool flag3 = this.HardNum > -1;
				string titleLine;
				if (flag3)
				{
					titleLine = "#  Motion Pattern Builder   ( for " + this.HARD_NAME[this.HardNum] + " )";
				}
				else
				{
					titleLine = "#  Motion Pattern Builder   ( for No_select )";
				}
				streamWriter.WriteLine("#########################################################");
				streamWriter.WriteLine("#");
				streamWriter.WriteLine(titleLine);
				streamWriter.WriteLine("#  Version = " + this.Ver);
				streamWriter.WriteLine("#");
				streamWriter.WriteLine("#    Time information.");
				streamWriter.WriteLine("#");
				streamWriter.WriteLine("#########################################################");
				streamWriter.WriteLine("");
				streamWriter.WriteLine("#==============================================================================");
				streamWriter.WriteLine(headingText);
				streamWriter.WriteLine(totalLines[0]);
				streamWriter.WriteLine(totalLines[1]);
				streamWriter.WriteLine(totalLines[2]);
				streamWriter.WriteLine(totalLines[3]);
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
				string wkLine;
				// Copies the .wk file line by line after the summary as the detail section.
				while ((wkLine = streamReader.ReadLine()) != null)
				{
					streamWriter.WriteLine(wkLine);
				}
				streamWriter.Close();
				streamWriter.Dispose();
				streamReader.Close();
				streamReader.Dispose();
			}
			File.Delete(TimeDataWk);
		}

		/// <summary>
		/// Writes one multiple-operation record for slot scnt. UseAxisInfo_D is a bitmask with bit
		/// 0 for X through bit 3 for U. Each set bit adds an axis block holding InBlockCnt pairs
		/// from PointValue, so a mask of 5 writes only the X and Z blocks.
		/// </summary>
		private void DataSave(StreamWriter DataWriter, int scnt)
		{
			string[] axisNames = new string[]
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
			int axisBit = 1;
			for (int i = 0; i < 4; i++)
			{
				if ((this.UseAxisInfo_D[scnt] & axisBit) != 0)
				{
					DataWriter.WriteLine("-- " + axisNames[i] + "-axis");
					DataWriter.WriteLine(i.ToString());
					DataWriter.WriteLine("--");
					for (int j = 0; j < this.InBlockCnt[scnt, i]; j++)
					{
						DataWriter.WriteLine(this.PointValue[scnt, i, j, 0].ToString());
						DataWriter.WriteLine(this.PointValue[scnt, i, j, 1].ToString());
					}
					DataWriter.WriteLine("-- end data axis-" + axisNames[i]);
				}
				axisBit <<= 1;
			}
			DataWriter.WriteLine("-- Axis information end");
		}

		/// <summary>
		/// Replaces each three-character "\r \n" sequence with "\r\n" and copies every other
		/// character unchanged. The count starts at 1 and grows by one per replaced sequence, so
		/// text with two separators returns 3 and an empty string returns 1 with empty output.
		/// </summary>
		private int CountStrComment(string ComStrOrg, ref string CommentStr)
		{
			int lineCount = 1;
			CommentStr = "";
			for (int i = 0; i < ComStrOrg.Length; i++)
			{
				if ((ComStrOrg[i] == '\r' && ComStrOrg[i + 1] == ' ') && ComStrOrg[i + 2] == '\n')
				{
					CommentStr += "\r\n";
					i += 2;
					lineCount++;
				}
				else
				{
					CommentStr += ComStrOrg[i].ToString();
				}
			}
			return lineCount;
		}

		/// <summary>
		/// A menu Tag of 0 opens a .pcl file directly. Any other Tag converts a .dpg program
		/// through an external converter and then loads the resulting .pcl.
		/// </summary>
		private void loadDataLToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
			int menuTag = int.Parse((string)toolStripMenuItem.Tag);
			for (;;)
			{
				// The prompt appears when data is modified, or when defaultFlag is 2 and the chart
				// has more than 3 rows. Yes saves and, if that save fails or is cancelled, asks
				// again. No continues without saving, and Cancel leaves the handler.
				if (this.ModifyF != 0 || (this.defaultFlag == 2 && this.FlowChart.RowCount > 3))
				{
					DialogResult dialogResult = Form1.CustomMessageBox.Show(this, this.mess_str[this.Lng, this.RENV6], this.mess_str[this.Lng, 29], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					if (dialogResult == DialogResult.Yes)
					{
						int saveResult = this.FilseSel_SaveFile();
						if (saveResult != 0)
						{
							continue;
						}
					}
					else
					{
						if (dialogResult == DialogResult.Cancel)
						{
							return;
						}
					}
				}
				break;
			}
			if (menuTag == 0)
			{
				if (this.openFileDialog1.FileName != "")
				{
					// The dialog opens in the folder of the previously chosen file.
					this.openFileDialog1.InitialDirectory = Path.GetDirectoryName(this.openFileDialog1.FileName);
				}
				this.openFileDialog1.Filter = "Setting information|*.pcl|All|*.*";
				if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// The .ecf and .hst names are derived from the chosen .pcl. The hardware
					// settings are loaded from the .hst even when LoadFile returns non-zero.
					this.ecf_name = Path.ChangeExtension(this.openFileDialog1.FileName, "ecf");
					this.hst_name = Path.ChangeExtension(this.openFileDialog1.FileName, "hst");
					this.PclFileName = this.openFileDialog1.FileName;
					int loadResult = this.LoadFile(this.openFileDialog1.FileName, 0);
					if (loadResult == 0)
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
				if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// The converter is run from the fmc32 subfolder of CurDir. It leaves a .tmp
					// file next to the input whose first line is checked for the failure text, and
					// the .pcl is expected beside the input. The .tmp file is deleted after the
					// check in either case.
					string text = this.CurDir + "\\fmc32\\FMC32_converter.exe";
					this.ExecProcess(text, this.openFileDialog1.FileName, "");
					text = Path.ChangeExtension(this.openFileDialog1.FileName, "tmp");
					if (File.Exists(text))
					{
						StreamReader streamReader = new StreamReader(text, Encoding.Default);
						string firstLine = streamReader.ReadLine();
						streamReader.Close();
						streamReader.Dispose();
						if (!firstLine.Contains("Conversion failed."))
						{
							this.ecf_name = Path.ChangeExtension(this.openFileDialog1.FileName, "ecf");
							this.PclFileName = Path.ChangeExtension(this.openFileDialog1.FileName, "pcl");
							int loadResult = this.LoadFile(this.PclFileName, 0);
							if (loadResult == 0)
							{
								this.ModifyF = 0;
								this.l_limit.Text = this.MakeLimitStr(this.LNsel, this.LPsel, this.LLsel);
							}
							// The current directory is reset to CurDir before the hardware ini for
							// HardNum is loaded.
							Directory.SetCurrentDirectory(this.CurDir);
							this.LoadHarhIni(this.OBROVIK_INI[this.HardNum]);
						}
						File.Delete(text);
					}
				}
			}
		}

		/// <summary>
		/// Converts in-process through hFMC32 instead of an external program. For example,
		/// D:\x\prog.dpg uses D:\x\prog.edt as the data file and writes D:\x\convert\prog.pcl,
		/// creating the convert folder if needed. An empty string from Convert2MPB means success.
		/// </summary>
		private void Import_menu_Click(object sender, EventArgs e)
		{
			for (;;)
			{
				if (this.ModifyF != 0 || (this.defaultFlag == 2 && this.FlowChart.RowCount > 3))
				{
					DialogResult dialogResult = Form1.CustomMessageBox.Show(this, this.mess_str[this.Lng, this.RENV6], this.mess_str[this.Lng, 29], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					int saveResult;
					if (dialogResult == DialogResult.Yes)
					{
						saveResult = this.FilseSel_SaveFile();
						if (saveResult != 0)
						{
							continue;
						}
					}
					else
					{
						if (dialogResult == DialogResult.Cancel)
						{
							return;
						}
					}
				}
				break;
			}
			this.openFileDialog1.Filter = "FMC32 Data Program file|*.dpg|All|*.*";
			this.openFileDialog1.FileName = "";
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				this.hFMC32.FMC32_prog_file = this.openFileDialog1.FileName;
				this.hFMC32.FMC32_data_file = Path.ChangeExtension(this.openFileDialog1.FileName, "edt");
				this.hFMC32.Convert_file = Path.GetDirectoryName(this.openFileDialog1.FileName);
				this.hFMC32.Convert_file += "\\convert";
				if (!Directory.Exists(this.hFMC32.Convert_file))
				{
					Directory.CreateDirectory(this.hFMC32.Convert_file);
				}
				this.hFMC32.Convert_file = this.hFMC32.Convert_file + "\\" + Path.GetFileNameWithoutExtension(this.openFileDialog1.FileName) + ".pcl";
				string convertResult = this.hFMC32.Convert2MPB(this);
				if (convertResult == "")
				{
					this.ecf_name = Path.ChangeExtension(this.hFMC32.Convert_file, "ecf");
					this.hst_name = Path.ChangeExtension(this.hFMC32.Convert_file, "hst");
					this.PclFileName = this.hFMC32.Convert_file;
					this.openFileDialog1.FileName = this.hFMC32.Convert_file;
					int loadResult = this.LoadFile(this.hFMC32.Convert_file, 0);
					if (loadResult == 0)
					{
						this.ModifyF = 0;
						this.l_limit.Text = this.MakeLimitStr(this.LNsel, this.LPsel, this.LLsel);
					}
					this.LoadHarhIni(this.OBROVIK_INI[this.HardNum]);
					// Writes the .hst file beside the converted .pcl.
					this.SaveFile_hst(this.hFMC32.Convert_file, "hst", true);
				}
			}
		}

		/// <summary>
		/// When OtherProducts is 1, this checks the flow, clears the 32 by 14 PatDat table, runs
		/// the FMC32 flow check, sends the data to ROM and then reads both ROM areas back to verify
		/// them. When OtherProducts is 2, it only sets demon to 2.
		/// </summary>
		private void WiteRom_menu_Click(object sender, EventArgs e)
		{
			if (this.OtherProducts == 1)
			{
				int errorCount = 0;
				int warningCount = 0;
				int sendResult = 0;
				this.Flow_Start(ref errorCount, ref warningCount);
				for (int i = 0; i < 32; i++)
				{
					int num4 = 0;
					while (num4 < 14)
					{
						this.hFMC32.PatDat[i, num4] = 0U;
						num4++;
					}
				}
				// Continues only when Flow_Start reports no errors. Warnings alone do not stop the
				// write.
				if (errorCount == 0)
				{
					string[] errorLines = new string[50];
					string errorText = "";
					int recordCount = 0;
					int num6 = this.hFMC32.CheckFlow4FMC32(this, ref errorLines, ref errorText, ref recordCount);
					// A positive result is the number of error lines, and each line is added to
					// lv_Message in red.
					if (num6 > 0)
					{
						for (int j = 0; j < num6; j++)
						{
							this.lv_Message.Items.Add(errorLines[j]);
							this.lv_Message.Items[this.lv_Message.Items.Count - 1].ForeColor = Color.Red;
						}
						this.lv_Message.EnsureVisible(this.lv_Message.Items.Count - 1);
						Form1.CustomMessageBox.Show(this, errorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						if (errorText != "")
						{
							Form1.CustomMessageBox.Show(this, errorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else
						{
							if (!this.FTDI_on)
							{
								Form1.CustomMessageBox.Show(this, "FMC32 not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
							else
							{
								// For send results of 100 and above, 100 is subtracted to give the
								// failing flow number, so 103 reports flow 3. Negative values map
								// to the messages below, and any unmatched value gives "Other
								// error.".
								sendResult = this.hFMC32.SendRomDatas(this, this.CurDir + "\\tmp\\FMC32\\tmp.dat", recordCount);
								string message = "";
								if (sendResult != 0)
								{
									if (sendResult >= 100)
									{
										message = "Write failure.   Failure Flow number is " + (sendResult - 100).ToString();
									}
									else
									{
										if (sendResult == -1)
										{
											message = "Failure of first write enable command";
										}
										else
										{
											if (sendResult == -2)
											{
												message = "Wait for RDY (bit0=0) of first ROM status Failed";
											}
											else
											{
												if (sendResult == -11 || sendResult == -21)
												{
													message = "Did not enter write mode (" + sendResult.ToString() + ")";
												}
												else
												{
													if (sendResult == -12 || sendResult == -22)
													{
														message = "Ready did not change after writing (" + sendResult.ToString() + ")";
													}
													else
													{
														message = "Other error.";
													}
												}
											}
										}
									}
									Form1.CustomMessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								else
								{
									this.Preparation_GeneralPurpose(11);
									this.hGeneralPurpose.Show();
									int readError = 0;
									// Opens the read-back file in append mode. It is deleted at
									// the end of the verify so that each run starts empty.
									StreamWriter streamWriter = new StreamWriter(this.CurDir + "\\tmp\\FMC32\\tmp_read.dat", true, Encoding.GetEncoding("shift_jis"));
									byte[] readBuffer = new byte[64];
									ushort record = 0;
									// Data area: each record is read as 35 bytes and the first 34
									// are logged, for the recordCount records that were sent.
									while (record < recordCount)
									{
										// DoEvents lets the progress form repaint between the ROM
										// reads.
										this.hGeneralPurpose.label3.Text = (record + 1).ToString() + " / " + recordCount.ToString();
										Application.DoEvents();
										num6 = this.hFMC32.ReadFromRom(this, record, 35, ref readBuffer);
										if (num6 != 0)
										{
											readError = 1;
											break;
										}
										// Each record is written as "#P=" with its two-digit
										// number, then one decimal byte per line. The format has
										// to match tmp.dat for ContentsEqual to succeed.
										streamWriter.WriteLine("#P=" + record.ToString("d02"));
										for (int j = 0; j < 34; j++)
										{
											streamWriter.WriteLine(readBuffer[j].ToString());
										}
										record += 1;
									}
									streamWriter.Close();
									streamWriter.Dispose();
									this.hGeneralPurpose.label1.Text = "Verify (Program)";
									if (readError == 0)
									{
										streamWriter = new StreamWriter(this.CurDir + "\\tmp\\FMC32\\tmp_read.sdc", true, Encoding.GetEncoding("shift_jis"));
										// The program area is read from address 32 in up to 8
										// blocks of 32 bytes. Reading stops after the first 0xFF
										// byte, and that byte is still written, as two-digit hex.
										ushort address = 32;
										bool endReached = false;
										int block = 0;
										while (block < 8 && !endReached)
										{
											this.hGeneralPurpose.label3.Text = (block + 1).ToString();
											Application.DoEvents();
											num6 = this.hFMC32.ReadFromRom(this, address, 32, ref readBuffer);
											if (num6 != 0)
											{
												// readError is 1 for a data-area failure and 10 for
												// a program-area failure, and the message below
												// depends on it.
												readError = 10;
												break;
											}
											for (int j = 0; j < 32; j++)
											{
												streamWriter.WriteLine(readBuffer[j].ToString("X02"));
												if (readBuffer[j] == 255)
												{
													endReached = true;
													break;
												}
											}
											address += 32;
											block++;
										}
										streamWriter.Close();
										streamWriter.Dispose();
									}
									this.hGeneralPurpose.Close();
									if (readError == 0)
									{
										// Compares the files sent with the files read back. The
										// data area and the program area are reported separately.
										bool dataMatches = this.hFMC32.ContentsEqual(this.CurDir + "\\tmp\\FMC32\\tmp.dat", this.CurDir + "\\tmp\\FMC32\\tmp_read.dat");
										bool programMatches = this.hFMC32.ContentsEqual(this.CurDir + "\\tmp\\FMC32\\tmp.sdc", this.CurDir + "\\tmp\\FMC32\\tmp_read.sdc");
										if (dataMatches && programMatches)
										{
											message = "Normal end";
											Form1.CustomMessageBox.Show(this, message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										}
										else
										{
											message = "Verify error";
											if (!dataMatches)
											{
												message += "\n\n Data file mismatch";
											}
											if (!programMatches)
											{
												message += "\n\n Program file mismatch";
											}
											Form1.CustomMessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										}
									}
									else
									{
										if (readError == 1)
										{
											message = "Failed to read Data area";
										}
										else
										{
											message = "Failed to read Program area";
										}
										Form1.CustomMessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									// Both read-back files are removed whatever the verify result.
									if (File.Exists(this.CurDir + "\\tmp\\FMC32\\tmp_read.dat"))
									{
										File.Delete(this.CurDir + "\\tmp\\FMC32\\tmp_read.dat");
									}
									if (File.Exists(this.CurDir + "\\tmp\\FMC32\\tmp_read.sdc"))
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
				if (this.OtherProducts == 2)
				{
					this.demon = 2;
				}
			}
		}

		/// <summary>
		/// Unlike the load and exit prompts, this one appears only when ModifyF is non-zero. On
		/// Cancel the data is left as it is.
		/// </summary>
		private void DataClear()
		{
			for (;;)
			{
				if (this.ModifyF != 0)
				{
					DialogResult dialogResult = Form1.CustomMessageBox.Show(this, this.mess_str[this.Lng, this.RENV6], this.mess_str[this.Lng, 29], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					int saveResult;
					if (dialogResult == DialogResult.Yes)
					{
						saveResult = this.FilseSel_SaveFile();
						if (saveResult != 0)
						{
							continue;
						}
					}
					else
					{
						if (dialogResult == DialogResult.Cancel)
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
		/// Returns -1 when the dialog is cancelled, and SaveFile's result otherwise. The window
		/// title and ModifyF change only after a successful save.
		/// </summary>
		private int FilseSel_SaveFile()
		{
			int result = 0;
			this.saveFileDialog1.Title = this.mess_sav[this.Lng, 0];
			if (this.saveFileDialog1.FileName != "")
			{
				this.saveFileDialog1.InitialDirectory = Path.GetDirectoryName(this.saveFileDialog1.FileName);
			}
			this.saveFileDialog1.Filter = "Setting information|*.pcl|All|*.*";
			if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				this.ecf_name = Path.ChangeExtension(this.saveFileDialog1.FileName, "ecf");
				this.PclFileName = this.saveFileDialog1.FileName;
				result = this.SaveFile(this.saveFileDialog1.FileName);
				if (result == 0)
				{
					this.Text = "  Motion Pattern Builder      [" + Path.GetFileName(this.saveFileDialog1.FileName) + "]";
					if (this.SpecialBus == "I2C")
					{
						this.Text = this.Text + "  ===== I2C bus selected =====";
					}
					this.ModifyF = 0;
				}
			}
			else
			{
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Returns -1 when the user cancels the prompt and 0 otherwise, including after a
		/// successful save or after choosing No.
		/// </summary>
		private int SoftwareExit()
		{
			for (;;)
			{
				if (this.ModifyF != 0 || (this.defaultFlag == 2 && this.FlowChart.RowCount > 3))
				{
					DialogResult dialogResult = Form1.CustomMessageBox.Show(this, this.mess_str[this.Lng, this.RENV6], this.mess_str[this.Lng, 29], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					int saveResult;
					if (dialogResult == DialogResult.Yes)
					{
						saveResult = this.FilseSel_SaveFile();
						if (saveResult != 0)
						{
							continue;
						}
					}
					else
					{
						if (dialogResult == DialogResult.Cancel)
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

		/// <summary>
		/// With no current file name this falls back to Save As, otherwise it overwrites
		/// PclFileName directly.
		/// </summary>
		private void overwriteDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.PclFileName == "")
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
			if (this.SpecialBus == "I2C")
			{
				this.Text = this.Text + "  ===== I2C bus selected =====";
			}
			// Clears the selection and resets the tab view and selection state, so that no stale
			// row stays active.
			this.FlowChart.ClearSelection();
			this.TabViewCont(5, -1);
			this.SelRow = -1;
			this.MousePF = -1;
			this.p_tool.Visible = true;
			this.t_label.Text = "";
			this.t_comnt.Text = "";
			// For PCD hardware, preregister is unchecked and disabled. Other hardware has it
			// checked and enabled.
			if (!this.HARD_NAME[this.HardNum].Contains("PCD"))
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

		/// <summary>
		/// The menu Tag picks the kind of source. Generation is tried only when the chart has more
		/// than 4 rows, and message 101 is shown otherwise. Message 102 means success, and message
		/// 103 means failure, with a PSPC4 note added in Japanese when Lng is 0 and in English
		/// otherwise.
		/// </summary>
		private void csharpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
			int sourceType = int.Parse((string)toolStripMenuItem.Tag);
			string message = this.mess_str[this.Lng, 101];
			bool generated = false;
			if (this.FlowChart.Rows.Count > 4)
			{
				generated = this.MakeSourceCode(sourceType);
				if (generated)
				{
					message = this.mess_str[this.Lng, 102];
				}
				else
				{
					message = this.mess_str[this.Lng, 103];
					if (this.HARD_NAME[this.HardNum].Contains("PSPC4"))
					{
						if (this.Lng == 0)
						{
							message += "\n\nPSPC4 では利用できません。";
						}
						else
						{
							message += "\n\nNot available on PSPC4.";
						}
					}
				}
			}
			Form1.CustomMessageBox.Show(this, message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
			// Sample type 3 is produced only when the selected hardware text contains "PSPC4".
			if (this.cb_SelHardWare.Text.Contains("PSPC4"))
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

		/// <summary>
		/// Runs the flow check only for its own reporting, and the returned counts are not used.
		/// </summary>
		private void checkCToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int errorCount = 0;
			int warningCount = 0;
			this.Flow_Start(ref errorCount, ref warningCount);
		}
	}
}
