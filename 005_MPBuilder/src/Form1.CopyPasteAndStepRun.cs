/*
 * Handles copy, cut, paste and step execution for the flowchart grid. Copy and delete save the
 * chosen row, or every second row of a range, through BackUp_DataStruct and publish it with
 * ToClipboard. FromClipboard reads the text back line by line into the *_back arrays, and FlowPast
 * inserts those items under fresh tag numbers. The Go button either runs one item by preparing
 * hPulGen registers and setting TimerFlag, or splits a multiple-operation block into sub-steps in
 * the COMMr/TAGr run list. BuffNum, BackCnt, PasteMenyuBack, the Im*Wk/Im*Bk image slots and the
 * RowIndexWork_Multiple* range markers are shared state.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace MP_Builder
{
		/// <summary>
		/// Form1 の概要の説明です。
		/// </summary>
	  public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// ラベル文字列を変更する
		/// </summary>
		private void ChangeLabel(string LabelIn, string LabelOt)
		{
			// CheckLabel supplies the list index of the old text, so the old text must already be
			// in c_jump_label; a negative index would make the indexer throw. ProFlag is true only
			// while the item is overwritten.
			int ss = CheckLabel(LabelOt);
			ProFlag = true;
			c_jump_label.Items[ss] = LabelIn;
			ProFlag = false;
		}

		/// <summary>
		/// Keeps the label list sorted by String.CompareTo by inserting before the first item that
		/// sorts after the new text. Inserting "B" into ["A","C"] gives a positive result against
		/// "A" and a negative one against "C", so "B" goes in at index 1. An equal item is not
		/// skipped, and the new text lands after it.
		/// </summary>
		private void InsLabel(string LabelSt)
		{
			int i, C = 0;
			//ラベル文字列をリストに挿入する
			i = 0;
			while (i < c_jump_label.Items.Count)
			{
				C = LabelSt.CompareTo(c_jump_label.Items[i]);
				if (C < 0)
				{
					c_jump_label.Items.Insert(i, LabelSt);
					break;
				}
				i++;
			}
			// C is still zero or above only when the loop ended without inserting. This includes
			// the empty list, where C keeps its starting value 0, so the text is appended.
			if (C >= 0)
			{
				c_jump_label.Items.Add(LabelSt);
			}
		}

		private void DelLabel(string LabelSt)
		{
			//ラベル文字列をリストから消す
			c_jump_label.Items.Remove(LabelSt);
		}

		/// <summary>
		/// Checking of the label text box on leaving it is delegated to LabelErrorCheck.
		/// </summary>
		private void t_label_Leave(object sender, System.EventArgs e)
		{
			LabelErrorCheck();
		}

		//--------------------------------------------------------------
		//フローチャート画像定義
		//--------------------------------------------------------------
		private void GetImage(int RowIx, int Parts, int cp, int mv)
		{
			// A negative RowIx means a part that is not yet on the grid. Its images are chosen
			// from the part type in Parts, and the label slot is always iml_jmp.Images[2]. Unknown
			// types get that same image in every slot.
			if (RowIx < 0)//個々のパーツコピー
			{
				//ラベル
				ImLablWk = iml_jmp.Images[2];
				//フロー
				switch (Parts)
				{
					case (int)TypePart.GROUP:
						ImFlowWk = Properties.Resources.F_Non_green;
						ImJumpWk = iml_jmp.Images[2];
						ImFlow2Wk = iml_tate.Images[0];
						break;
					case (int)TypePart.IF:
						ImFlowWk = Properties.Resources.F_IF_red;
						ImJumpWk = Properties.Resources.F_JUMP_red;
						ImFlow2Wk = iml_jmp.Images[2];
						break;
					case (int)TypePart.ADD:
						ImFlowWk = Properties.Resources.Non;
						ImJumpWk = iml_jmp.Images[2];
						ImFlow2Wk = iml_tate.Images[0];
						break;
					case (int)TypePart.SET:
						ImFlowWk = Properties.Resources.F_Non_orange;
						ImJumpWk = iml_jmp.Images[2];
						ImFlow2Wk = iml_tate.Images[0];
						break;
					case (int)TypePart.Parallel:
						ImFlowWk = Properties.Resources.F_Non_mizu;
						ImJumpWk = iml_jmp.Images[2];
						ImFlow2Wk = iml_tate.Images[0];
						break;
					default:
						ImFlowWk = iml_jmp.Images[2];
						ImJumpWk = iml_jmp.Images[2];
						ImFlow2Wk = iml_jmp.Images[2];
						break;
				}
			}
			else
			{
				//ラベル
				if (cp == 0)
				{
					// With cp == 0 the row keeps its own label picture. FlowCopy passes cp = 1, so
					// a copied item carries no label picture.
					ImLablWk = (Image)FlowChart[(int)DGCOL.LABL, RowIx].Value;
				}
				else
				{
					ImLablWk = iml_jmp.Images[2];
				}
				//フロー
				ImFlowWk = (Image)FlowChart[(int)DGCOL.FLOW, RowIx].Value;
				//ジャンプ
				ImJumpWk = (Image)FlowChart[(int)DGCOL.JUMP, RowIx].Value;
				//次行フロー
				ImFlow2Wk = (Image)FlowChart[(int)DGCOL.FLOW, RowIx + 1].Value;
				// The image slots also read the flow column of row RowIx + 1, so RowIx must not be
				// the last grid row. Only when mv is 0 are the four work images saved into the *Bk
				// slots, which FlowPast restores before inserting.
				if (mv == 0)
				{
					ImLablBk = ImLablWk;
					ImFlowBk = ImFlowWk;
					ImJumpBk = ImJumpWk;
					ImFlow2Bk = ImFlow2Wk;
				}
			}
		}
		/// <summary>
		/// Sets fixed neutral pictures in the *Bk slots. It is used for range copies and after
		/// reading the clipboard, where no single source row supplies the images.
		/// </summary>
		private void GetImageSingle()
		{
			//ラベル
			ImLablBk = iml_tate.Images[1];
			//フロー
			ImFlowBk = iml_tate.Images[0];
			//ジャンプ
			ImJumpBk = iml_tate.Images[1];
			//次行フロー
			ImFlow2Bk = iml_tate.Images[0];
		}
		private void FlowCopy()
		{
			LabelView = false;
			// RowIndexWork_MultipleSP == -1 means no range is selected, so only RowIndexWork is
			// copied into backup slot 0.
			if (RowIndexWork_MultipleSP == -1)
			{
				GetImage(RowIndexWork, cusel, 1, 0);
				// The label cell's Tag holds the item's tag number as text. Mode 1 is passed here
				// for copy, while FlowDelete passes 0.
				int TagCo = Convert.ToInt32(FlowChart[(int)DGCOL.LABL, RowIndexWork].Tag);
				BackUp_DataStruct(TagCo, 0, 1);
				BackCnt = 1;
				CripBack = RowIndexWork;
			}
			else
			{
				GetImageSingle();
				// The range highlight is painted white before the range markers are reset to -1 at
				// the end.
				SetMultipleLine(RowIndexWork_MultipleST, RowIndexWork_MultipleSP_pre, Color.White);

				int st = RowIndexWork_MultipleST;
				int sp = RowIndexWork_MultipleSP;

				// A range selected upward is swapped so that st <= sp. For example, ST = 9 and SP
				// = 3 give a loop over rows 3, 5, 7 and 9 with BackCnt ending at 4.
				if (RowIndexWork_MultipleSP < RowIndexWork_MultipleST)
				{
					st = RowIndexWork_MultipleSP;
					sp = RowIndexWork_MultipleST;
				}
				CripBack = st;
				BackCnt = 0;
				// The step is 2 because each item occupies two grid rows. FlowPast gives the
				// second row height 14 and Tag "-1".
				for (int i = st; i <= sp; i += 2)
				{
					int TagCo = Convert.ToInt32(FlowChart[(int)DGCOL.LABL, i].Tag);
					BackUp_DataStruct(TagCo, BackCnt++, 1);
				}
				RowIndexWork_MultipleST = -1;
				RowIndexWork_MultipleSP = -1;
				RowIndexWork_MultipleSP_pre = -1;
			}
			// PasteMenyuBack = true marks that paste data is now available.
			ToClipboard();
			PasteMenyuBack = true;
		}
		private void PopMenu_copy_Click(object sender, System.EventArgs e)
		{
			FlowCopy();
		}
		/// <summary>
		/// COMM[tags, 3] is a 1-based block number. Only an item with COMM[tags, 0] == 0 and a
		/// positive block number opens a block. For it, the four InBlockCnt counters of that block
		/// are zeroed and the number is freed. For example, COMM[t, 3] = 2 clears index 1.
		/// </summary>
		private void BlockClear(int tags)
		{
			int grp = COMM[tags, 3];
			if (COMM[tags, 0] == 0 && grp > 0)//ブロック開始
			{
				grp--;
				for (int i = 0; i < 4; i++)
				{
					InBlockCnt[grp, i] = 0;
				}
				UseBlockNumber[grp] = false;
			}
		}
		private void FlowDelete()
		{
			LabelView = true;
			CripBack = -1;
			// cp = 0 and mv = 0 keep the row's label picture and save all images into the *Bk
			// slots, so a cut can be pasted back with its pictures.
			GetImage(RowIndexWork, cusel, 0, 0);
			int TagCo;
			if (RowIndexWork_MultipleSP == -1)
			{
				// label_work holds the label text of the current row; when it is empty, nothing is
				// removed from the jump list.
				if (label_work != "")
				{
					DelLabel(label_work);
				}

				TagCo = Convert.ToInt32(FlowChart[(int)DGCOL.LABL, RowIndexWork].Tag);
				// Tag "-1" marks the row as holding no item. Clearing UseTagNumber releases the
				// tag number for GetNextTagNumber.
				FlowChart[(int)DGCOL.LABL, RowIndexWork].Tag = "-1";
				UseTagNumber[TagCo] = false;
				BackUp_DataStruct(TagCo, 0, 0);
				BackCnt = 1;
				// BlockClear reads COMM for this tag, so it runs here before Clear_DataStruct.
				BlockClear(TagCo);
				Clear_DataStruct(TagCo);
				DeletFlow(RowIndexWork);
			}
			else
			{
				SetMultipleLine(RowIndexWork_MultipleST, RowIndexWork_MultipleSP_pre, Color.White);

				int st = RowIndexWork_MultipleST;
				int sp = RowIndexWork_MultipleSP;

				if (RowIndexWork_MultipleSP < RowIndexWork_MultipleST)
				{
					st = RowIndexWork_MultipleSP;
					sp = RowIndexWork_MultipleST;
				}
				BackCnt = 0;
				// Each pass reads and deletes at row st, while i only counts the passes. For
				// example, st = 4 and sp = 8 give three passes.
				for (int i = st; i <= sp; i += 2)
				{
					TagCo = Convert.ToInt32(FlowChart[(int)DGCOL.LABL, st].Tag);
					FlowChart[(int)DGCOL.LABL, st].Tag = "-1";
					UseTagNumber[TagCo] = false;
					// The label is taken from LABEL_S for each tag, because label_work refers only
					// to the current row.
					if (LABEL_S[TagCo] != "")
					{
						DelLabel(LABEL_S[TagCo]);
					}
					BackUp_DataStruct(TagCo, BackCnt++, 0);
					Clear_DataStruct(TagCo);
					BlockClear(TagCo);
					DeletFlow(st);
				}
				RowIndexWork_MultipleST = -1;
				RowIndexWork_MultipleSP = -1;
				RowIndexWork_MultipleSP_pre = -1;
			}
			ToClipboard();
			// The next free tag is computed again after the tags above were released.
			NextTagNumber = GetNextTagNumber();
			//Select Cell初期化
			FlowChart.CurrentCell = null;
			//Selected Cell初期化
			FlowChart.ClearSelection();
			PasteMenyuBack = true;
			ModifyF++;
		}
		private void PopMenu_del_Click(object sender, System.EventArgs e)
		{
			// After deleting, the menu handler also clears the selection and calls TabViewCont(5,
			// -1).
			FlowDelete();
			FlowChart.ClearSelection();
			TabViewCont(5, -1);
		}
		/// <summary>
		/// Reads from the shared cursor BuffNum up to the next '\n', moves past that newline and
		/// returns the text without it. For "AB\nC" starting at 0, the first call returns "AB" with
		/// BuffNum 3, and the next returns "C" with BuffNum 4. At the end of the buffer it returns
		/// "". BuffNum must be set to 0 before a new buffer is read.
		/// </summary>
		private string GetWordFromBuff(string Buff)
		{
			string A = "";
			for (; BuffNum < Buff.Length; BuffNum++)
			{
				if (Buff[BuffNum] == '\n')
				{
					BuffNum++;
					break;
				}
				A += Buff[BuffNum].ToString();
			}
			return A;
		}
		/// <summary>
		/// Reads the next line as an int. A failed parse adds 1 to err and leaves v at 0. The
		/// result is false on a failed parse or when the value differs from val's previous content.
		/// val is overwritten and Datcnt incremented in every case. For example, val 5 and line "7"
		/// return false with val 7 and err unchanged.
		/// </summary>
		private bool GetWordFromBuffSub(string buffer, ref uint val, ref int err, ref int Datcnt) //uint
		{
			bool io = true; ;
			int v = 0;
			string st;
			st = GetWordFromBuff(buffer);
			if (!Int32.TryParse(st, out v))
			{
				err = err + 1;
				io = false;//数値以外ならエラー
			}
			if (val != v)
			{
				io = false;//不一致ならエラー
			}
			val = (uint)v;
			Datcnt = Datcnt + 1;
			return io;
		}
		/// <summary>
		/// Same sequence as the uint overload without a cast.
		/// </summary>
		private bool GetWordFromBuffSub(string buffer, ref int val, ref int err, ref int Datcnt) //int
		{
			bool io = true; ;
			int v = 0;
			string st;
			st = GetWordFromBuff(buffer);
			if (!Int32.TryParse(st, out v))
			{
				err = err + 1;
				io = false;//数値以外ならエラー
			}
			if (val != v)
			{
				io = false;//不一致ならエラー
			}
			val = v;
			Datcnt = Datcnt + 1;
			return io;
		}
		/// <summary>
		/// Same sequence for ushort. The comparison uses the int value, and the cast happens
		/// afterward.
		/// </summary>
		private bool GetWordFromBuffSub(string buffer, ref ushort val, ref int err, ref int Datcnt) //ushort
		{
			bool io = true; ;
			int v = 0;
			string st;
			st = GetWordFromBuff(buffer);
			if (!Int32.TryParse(st, out v))
			{
				err = err + 1;
				io = true;
			}
			if (val != v)
			{
				io = false;//不一致ならエラー
			}
			val = (ushort)v;
			Datcnt = Datcnt + 1;
			return io;
		}
		/// <summary>
		/// Takes the line text as it is, with no parsing, so err is never changed. It returns false
		/// only when the text differs from the previous val.
		/// </summary>
		private bool GetWordFromBuffSub(string buffer, ref string val, ref int err, ref int Datcnt)	//string
		{
			bool io = true; ;
			string str;
			str = GetWordFromBuff(buffer);
			if (val != str)
			{
				io = false;//不一致ならエラー
			}
			val = str;
			Datcnt = Datcnt + 1;
			return io;
		}
		/// <summary>
		/// Only "true" in any letter case gives true; any other text, including an empty line,
		/// gives false. err is never changed.
		/// </summary>
		private bool GetWordFromBuffSub(string buffer, ref bool val, ref int err, ref int Datcnt)	//bool
		{
			bool io = true;
			string str;
			bool b = false;
			str = GetWordFromBuff(buffer);
			if (str.ToLower() == "true")
			{
				b = true;
			}
			if (val != b)
			{
				io = false;//不一致ならエラー
			}
			val = b;
			Datcnt = Datcnt + 1;
			return io;
		}

		private void FromClipboard()
		{
			int i;
			int BufferInProcessID = 0;
			bool ret;
			bool PasteMenyuWork = false;
			// With no text on the clipboard, nothing is read and PasteMenyuBack keeps its value.
			if (System.Windows.Forms.Clipboard.ContainsText())
			{
				// The earlier availability flag is kept in PasteMenyuWork and cleared during
				// parsing. The outcome is written back at the end.
				PasteMenyuWork = PasteMenyuBack;
				PasteMenyuBack = false;
				string buffer = System.Windows.Forms.Clipboard.GetText();
				BuffNum = 0;
				//先頭ワード
				string GetWord = GetWordFromBuff(buffer);
				//プロセスIDチェック1
				string BufferInProcessID_str = GetWordFromBuff(buffer);
				// A failed parse leaves 0, which fails the BufferInProcessID > 0 test below.
				Int32.TryParse(BufferInProcessID_str, out BufferInProcessID);
				//プロセスIDチェック2
				BufferInProcessID_str = GetWordFromBuff(buffer);
				// BackCnt is overwritten with the item count from the clipboard. It sets both the
				// read loop here and the number of items FlowPast inserts.
				Int32.TryParse(BufferInProcessID_str, out BackCnt);
				// Data is parsed only when it has the expected header and a positive process ID
				// different from this instance's ProcessID. Data carrying this instance's own ID
				// is not read again; the arrays are left as they are and the saved flag is
				// restored.
				if (GetWord == "MP_Builder flow data" && ProcessID != BufferInProcessID && BufferInProcessID > 0)
				{
					// One more line is read and discarded before the first item.
					GetWord = GetWordFromBuff(buffer);
					//本データ読み込み
					ret = true;
					int err_tmp = 0;
					int Datcnt_tmp = 0;
					// Fields are positional and must be in the order they were written. For each
					// axis: six PCL_SET_D values, then PTMODE, pulse_cw and OPMODE. Then
					// ErrorType, AxisUse, comment, Ignore, Debug, four COMM values, 15 registers
					// per axis, both labels, the tool and the block number. Only numeric parse
					// failures counted in err_tmp decide the outcome.
					for (int j = 0; j < BackCnt; j++)
					{

						for (i = 0; i < 4; i++)
						{
							for (int k = 0; k < 6; k++)
							{
								ret = GetWordFromBuffSub(buffer, ref PCL_SET_D_back[j, i, k], ref err_tmp, ref Datcnt_tmp);
							}
							ret = GetWordFromBuffSub(buffer, ref PTMODE_back[j, i], ref err_tmp, ref Datcnt_tmp);
							ret = GetWordFromBuffSub(buffer, ref pulse_cw_back[j, i], ref err_tmp, ref Datcnt_tmp);
							ret = GetWordFromBuffSub(buffer, ref OPMODE_back[j, i], ref err_tmp, ref Datcnt_tmp);
						}
						ret = GetWordFromBuffSub(buffer, ref ErrorType_back[j], ref err_tmp, ref Datcnt_tmp);
						ret = GetWordFromBuffSub(buffer, ref AxisUse_back[j], ref err_tmp, ref Datcnt_tmp);
						ret = GetWordFromBuffSub(buffer, ref Comnt_back[j], ref err_tmp, ref Datcnt_tmp);
						ret = GetWordFromBuffSub(buffer, ref Ignore_back[j], ref err_tmp, ref Datcnt_tmp);
						ret = GetWordFromBuffSub(buffer, ref Debug_back[j], ref err_tmp, ref Datcnt_tmp);
						for (i = 0; i < 4; i++)
						{
							ret = GetWordFromBuffSub(buffer, ref COMM_back[j, i], ref err_tmp, ref Datcnt_tmp);
						}
						for(int n = 0; n < hPulGen.AxisConts; n++)
						{
							for (i = 0; i < 15; i++)
							{
								ret = GetWordFromBuffSub(buffer, ref PCL_REG_D_back[j, n, i], ref err_tmp, ref Datcnt_tmp);
							}
						}
						ret = GetWordFromBuffSub(buffer, ref LABEL_S_back[j], ref err_tmp, ref Datcnt_tmp);
						ret = GetWordFromBuffSub(buffer, ref LABEL_J_back[j], ref err_tmp, ref Datcnt_tmp);
						ret = GetWordFromBuffSub(buffer, ref ToolSel_back[j], ref err_tmp, ref Datcnt_tmp);

						GetWord = GetWordFromBuff(buffer);
						Datcnt_tmp++;
						// The block number line decides whether point data follows. Only a
						// block-opening item, with COMM_back[j, 0] == 0 and a positive number,
						// carries counts, points and axis data. Otherwise the next item starts on
						// the next line.
						int grp = Int32.Parse(GetWord);
						if (COMM_back[j, 0] == 0 && grp > 0)//ブロック開始
						{
							grp--;
							for (i = 0; i < 4; i++)
							{
								ret = GetWordFromBuffSub(buffer, ref InBlockCnt_back[j, i], ref err_tmp, ref Datcnt_tmp);

								// The loop bound is taken from the count just read, so the reads
								// stay in step with the written data.
								for (int j2 = 0; j2 < InBlockCnt_back[j, i]; j2++)
								{
									ret = GetWordFromBuffSub(buffer, ref PointValue_back[j, i, j2, 0], ref err_tmp, ref Datcnt_tmp);
									ret = GetWordFromBuffSub(buffer, ref PointValue_back[j, i, j2, 1], ref err_tmp, ref Datcnt_tmp);
								}
							}
							ret = GetWordFromBuffSub(buffer, ref UseAxis_D_back[j], ref err_tmp, ref Datcnt_tmp);
							ret = GetWordFromBuffSub(buffer, ref UseAxisInfo_D_back[j], ref err_tmp, ref Datcnt_tmp);
							ret = GetWordFromBuffSub(buffer, ref MaxTime_D_back[j], ref err_tmp, ref Datcnt_tmp);
						}
					}
					// Paste is allowed only when no numeric field failed to parse. Pasted rows
					// then get the neutral pictures from GetImageSingle.
					if (err_tmp == 0)
					{
						PasteMenyuWork = true;
						LabelView = true;
						GetImageSingle();
					}
					else
					{
						PasteMenyuWork = false;
					}
				}
				else if (GetWord != "MP_Builder flow data")
				{
					// Text that lacks the header disables paste.
					PasteMenyuWork = false;
				}
				PasteMenyuBack = PasteMenyuWork;
			}
		}
		private void FlowPast()
		{
			FromClipboard();
			// Messages come from mess_str, indexed by the language Lng and a message number.
			if (!PasteMenyuBack)
			{
				string msg1 = mess_str[Lng, 97] + "\n" + mess_str[Lng, 98];
				System.Windows.Forms.MessageBox.Show(msg1, "Error !!!");
			}
			else if (!Check_PastBlock())
			{
				//ブロック関連で貼り付けできない
				string msg = mess_str[Lng, 96];
				System.Windows.Forms.MessageBox.Show(msg, "Error !!!");
			}
			else
			{
				// The highlights of the selected row and the mouse row are painted white and
				// forgotten before inserting. Row 0 is not treated as a selection because the
				// tests use > 0.
				if (SelRow > 0)
				{
					PaintCell(SelRow, Color.White, RENV7);
					SelRow = -1;
				}
				if (MousePF > 0)
				{
					PaintCell(MousePF, Color.White, ScrolW);
					MousePF = -1;
				}
				TabViewCont(5, -1);

				// Items go after row PasteIndex and take two rows each, CI + 1 and CI + 2. With
				// PasteIndex 6 and BackCnt 2, the first item uses rows 7 and 8, and the second
				// uses rows 9 and 10.
				int CI = PasteIndex;
				ImLablWk = ImLablBk;
				ImFlowWk = ImFlowBk;
				ImJumpWk = ImJumpBk;
				ImFlow2Wk = ImFlow2Bk;
				for (int j = 0; j < BackCnt; j++)
				{
					RowIndexWork = CI + 1;
					AddFlow(RowIndexWork);
					//FlowH
					FlowChart.Rows[CI + 1].Height = FlowH;
					FlowChart.Rows[CI + 2].Height = 14;
					FlowChart[(int)DGCOL.LABL, RowIndexWork].Tag = NextTagNumber.ToString();	//Tag
					FlowChart[(int)DGCOL.LABL, RowIndexWork + 1].Tag = "-1";					//Tag
					// Backup j is copied into the new tag, which is then marked used and made
					// SelTag for PartsPlacement.
					Paste_DataStruct(NextTagNumber, j);
					UseTagNumber[NextTagNumber] = true;
					SelTag = NextTagNumber;
					PartsPlacement(ToolSel_back[j], SelTag);
					FlowChart[(int)DGCOL.COMENT, CI + 1].Value = Comnt_back[j];
					// The label is added to the jump list only when CheckLabel does not find it.
					// The backup label is cleared afterward.
					if (LABEL_S_back[j] != "")
					{
						if (CheckLabel(LABEL_S_back[j]) < 0)
							InsLabel(LABEL_S_back[j]);
					}
					LABEL_S_back[j] = "";
					CI = CI + 2;


					// From the second item on, label pictures are blank, so only the first pasted
					// item keeps the saved label picture.
					ImLablWk = iml_jmp.Images[2];
					ImLablBk = iml_jmp.Images[2];
					// A new tag number is fetched because the current one is now in use.
					NextTagNumber = GetNextTagNumber();
				}
				//Select Cell初期化
				FlowChart.CurrentCell = null;
				//Selected Cell初期化
				FlowChart.ClearSelection();

				ModifyF++;

			}
		}

		private void PopMenu_past_Click(object sender, System.EventArgs e)
		{
			FlowPast();
		}
		private void b_go_Click_sub(int tags)
		{
			PreRegFlag = false;
			OrgAnalysisFlag = false;
			PortOutputChangeFlag = false;
			OneSetExeFirst = true;
			// tags must equal SelTag. Otherwise a message shows both values and nothing runs,
			// although the four flags above are already reset.
			if (tags != SelTag)
			{
				string MSg1 = mess_str[Lng, 1] + "\n" +
							 "    RowIndexWork = " + tags.ToString() + "\n" +
							 "    SelTag = " + SelTag.ToString() +
							 "\n\nMaybe a bug...";
				System.Windows.Forms.MessageBox.Show(MSg1, "Error !!!");
			}
			else
			{
				// Only items whose ErrorType is RUN are executed; for others, only focus returns
				// to the button.
				if (ErrorType[SelTag] == (int)OBJECTMODE.RUN)//実行
				{
					//Set Speed
					{
						//PC comand
						int Sel_back = hPulGen.SelAxis;
						// Register values are computed for every axis, starting with the axis
						// after SelAxis and wrapping around. With AxisConts 4 and SelAxis 1, the
						// order is 2, 3, 0, 1, and SelAxis is then restored.
						int CSel = hPulGen.SelAxis;
						for (int i = 0; i < hPulGen.AxisConts; i++)
						{
							CSel++;
							if (CSel >= hPulGen.AxisConts)
							{
								CSel = 0;
							}
							hPulGen.SelAxis = CSel;
							hPulGen.CulcRegs(this, tags);
						}
						hPulGen.SelAxis = Sel_back;
					}
					// When the button shows the start text, a single run starts. Otherwise
					// TimerFlag = RENV2 is set for the full run.
					if ((b_go.Text == mpro_str[Lng, ExeNumber]))//単独または先頭
					{
						AllReadUsb();

						//Start Button setting
						SingleExecutionEnableChange(false);
						b_go.Text = mpro_str[Lng, (ExeNumber + 1)];

						CheckWindowsEvent();

						/////////////////////
						////モーション開始前スクリプト実行
						hPulGen.InitAxis = AxisUse[tags];
						// TimerFlag 1001 requests the pre-motion script, and window events are
						// processed until another handler changes TimerFlag. TimerFlag 11 together
						// with AloneExe then starts the single run.
						TimerFlag = 1001;
						while (TimerFlag == 1001)
						{
							CheckWindowsEvent();
						}
						/////////////////////
						NextSelTag = SelTag;
						BeforeSelTag = tags;
						TimerFlag = 11;
						AloneExe = true;
					}
					else//全実行
					{
						TimerFlag = RENV2;
					}
				}
				b_go.Focus();
			}
		}

		private int LookFirst(int[] ms, int AxUse)
		{
			// Returns the smallest ms value among the axes whose bit is set in the low four bits
			// of AxUse, or 0x7fffffff when none is set. For ms {5, 3, 9, 1} and AxUse 0b0111, the
			// result is 3.
			int Ret = 0x7fffffff;

			for (int AxCnt = 0, mask = 1; AxCnt < 4; AxCnt++)
			{
				if ((AxUse & mask) == mask)
				{
					if (Ret > ms[AxCnt]) Ret = ms[AxCnt];
				}
				mask <<= 1;
			}
			return Ret;
		}

		private void TestOf_MultipleOperation(int tags, int RowIdx)
		{
			bool error = false;
			bool warning = false;

			Copy_UseBlockNumber();
			
			// COMM[tags, 3] is the 1-based block number, and UseAxisInfo_D of that block gives the
			// axis mask.
			int Target = COMM[tags, 3] - 1;
			int AxUse = UseAxisInfo_D[Target];

			Cleate_MSP(Target, AxUse);

			ErrorCheck_MultipleOperation(ref error, ref warning, AxUse);

			// An error stops the run with a message. A warning asks first, and the run continues
			// only when WorkMessage returns 1.
			if (error == true)
			{
				string str = "エラーがあるため実行できません。";
				if (Lng > 0) str = "Cannot be executed due to an error.";
				WorkMessage(str, "Error", 2);
			}
			else {
				int Yes_No = 1;
				if (warning == true)
				{
					string str = "ワーニングのため、指定動作にならない可能性がありますが、実行しますか？";
					if (Lng > 0) str = "It may not be the specified operation by warning. Do you want to do it?";
					Yes_No = WorkMessage(str, "Warning", 4);
				}
				if (Yes_No == 1)
				{
					int TagSub = 0;
					MultipleOperations_Deployment(tags, AxUse);
					// Deployment fills PCL_REG_D_sub for the block. Alignment turns it into COMMr
					// entries and leaves TagSub one past the last entry, where the end marker
					// goes.
					MultipleOperations_Alignment (ref TagSub, tags, RowIdx);
					// comm means end.
					COMMr[TagSub, 0] = 65535;
					// COMMrCnt receives the number of run entries, not counting the end marker.
					COMMrCnt = TagSub;
					MultipleOperationsAlone = true;
					// Axis Sequence Start
					StartSequence(0);
				}
			}
		}

		public int ConfirmAsicTyoe()
		{
			// The index is chosen from substrings of HARD_NAME[HardNum]. The first chain sets
			// pclName to false when none of its names match. The second chain runs in every case,
			// and a match there replaces the first result. Names matched by neither chain fall
			// back on DeviceType: 0 gives 10, 1 gives 2, 2 gives 4 and 3 gives 3. Any other
			// DeviceType leaves 0.
			int igpm = 0;// (item nuber where IGPM in comboASICIVersion)
			bool pclName = true;

			if (HARD_NAME[HardNum].Contains("PCL6045"))
				igpm = 0;
			else if (HARD_NAME[HardNum].Contains("PCL6046"))
				igpm = 1;
			else if (HARD_NAME[HardNum].Contains("PCL6115") || HARD_NAME[HardNum].Contains("PCL6125") || HARD_NAME[HardNum].Contains("PCL6145"))
				igpm = 2;
			else
				pclName = false;

			if (HARD_NAME[HardNum].Contains("PCD4611") || HARD_NAME[HardNum].Contains("PCD4621") || HARD_NAME[HardNum].Contains("PCD4641"))
				igpm = 3;
			else if (HARD_NAME[HardNum].Contains("PCD2112") || HARD_NAME[HardNum].Contains("FMC32"))
				igpm = 4;
			else if (HARD_NAME[HardNum].Contains("G9103"))
				igpm = 5;
			else if (HARD_NAME[HardNum].Contains("PSPC4"))
			{
				// For this family, DeviceType is forced to 0 with index 10 unless hPulGen.BusType
				// is 100. With BusType 100, DeviceType picks the index.
				if (hPulGen.BusType != 100)
				{
					igpm = 10;
					DeviceType = 0;
				}
				else
				{
					if (DeviceType == 0) igpm = 10;
					else if (DeviceType == 1) igpm = 2;
					else if (DeviceType == 2) igpm = 4;
					else if (DeviceType == 3) igpm = 3;

				}
			}
			else if (!pclName)
			{
				if (DeviceType == 0) igpm = 10;
				else if (DeviceType == 1) igpm = 2;
				else if (DeviceType == 2) igpm = 4;
				else if (DeviceType == 3) igpm = 3;
			}
			return igpm;
		}

		private void Cleate_MSP(int Target, int AxUse)
		{

			// On first use, a MakeSpeedPattern is created with -1 and only Target set, its load
			// handler is run directly and the form is closed. Later calls reuse the instance, set
			// the axis mask and UseAxis_D of the block, reload it and clear GoFlag.
			if (hMSP == null) {
				hMSP = new MakeSpeedPattern(this, -1);
				hMSP.Target = Target;
				hMSP.MakeSpeedPattern_Load(hMSP, new System.EventArgs());
				hMSP.Close();
			}
			else {
				hMSP.Target = Target;
				hMSP.UseAxisInfo = AxUse;
				hMSP.UseAxis = UseAxis_D[Target];
				hMSP.MakeSpeedPattern_Load(hMSP, new System.EventArgs());
				hMSP.GoFlag = false;
			}
		}

		private void ErrorCheck_MultipleOperation(ref bool error, ref bool warning, int AxUse)
		{
			for (int AxCnt = 0, mask = 1; AxCnt < 4; AxCnt++)
			{
				if ((AxUse & mask) == mask)
				{
					for (int LineCnt = 0; LineCnt < hMSP.PC[AxCnt]; LineCnt++)
					{
						if (hMSP.Error[AxCnt, LineCnt] != 0)
						{
							error = true;
							break;
						}
						else if (hMSP.Warning[AxCnt, LineCnt] != 0)
						{
							warning = true;
						}
					}
				}
				mask <<= 1;
			}
		}

		private void TestOutPut()
		{
			// Writes each run entry up to the 65535 end marker to BlockTest.txt in Shift_JIS. For
			// every axis in the entry's AxisUse, registers 0 to 6 are written in decimal, and
			// register 7 and register 14 in hexadecimal.
			System.IO.StreamWriter sw1 = new System.IO.StreamWriter("BlockTest.txt", false, System.Text.Encoding.GetEncoding("shift_jis"));
			string[] axsnam = { "X", "Y", "Z", "U" };
			string[] reg = { "PRMV", "PRFL", "PRFH", "PRUR", "PRDR", "PRMG", "PRDP", "PRMD" };

			for (int i = 0; COMMr[i, 0] != 65535; i++)
			{
				sw1.WriteLine("-----------------------");
				int ax = AxisUse[TAGr[i]];
				for (int j = 0, mask = 1; j < 4; j++)
				{
					if ((ax & mask) == mask)
					{
						sw1.WriteLine("Axis = " + axsnam[j] + "********");
						for (int k = 0; k < 8; k++)
						{
							if(k < 7) sw1.WriteLine(reg[k] + " = " + PCL_REG_D[TAGr[i], j, k].ToString());
							else      sw1.WriteLine(reg[k] + " = " + PCL_REG_D[TAGr[i], j, k].ToString("X") + "h");
						}
						sw1.WriteLine("COM = " + PCL_REG_D[TAGr[i], j, 14].ToString("X") + "h");
					}
					mask <<= 1;
				}
			}
			sw1.Close();
			sw1.Dispose();
		}

		private void MultipleOperations_Deployment(int tags, int AxUse)
		{
			int Target = COMM[tags, 3] - 1;
			int[] ms = new int[4];
			// LinePoint holds each axis's next line in the hMSP pattern, and Dirs holds its next
			// direction entry.
			int[] LinePoint = new int[4] { 0, 0, 0, 0 };
			int MinVal, i2;
			int LptCnt=0, TagSubCnt=0;
			int[] Dirs = new int[] { 0, 0, 0, 0 };

			//spd,bk smooth
			for (int i = 0; i < 16 * 16; i++)
			{
				int i1, ReFlg;
				for (i1 = 0, i2 = 0, ReFlg = 1; i1 < 4; i1++)
				{
                    {
                        if ((AxUse & ReFlg) == ReFlg && hMSP.PcNum[i1] > LinePoint[i1])
                        {
                            LptCnt = hMSP.LinePoint[i1, LinePoint[i1], 0];
                            ms[i1] = hMSP.PV[i1, LptCnt, 0];
						}
						else
						{
							ms[i1] = 0;
							// An axis with no lines left is dropped from AxUse for good. i2 counts
							// the axes lacking lines in this pass, and four means all of them are
							// done.
							AxUse &= (~ReFlg);
							i2++;
							if (i2 == 4) goto END;
						}
					}
					ReFlg <<= 1;
				}
				MinVal = LookFirst(ms, AxUse);
				ReFlg = 0;
				for (int AxCnt = 0, mask = 1; AxCnt < 4; AxCnt++)			  	//AxesLoop
				{
					if ((AxUse & mask) == mask)
					{
						if (MinVal == ms[AxCnt])
						{
							int LineSta = hMSP.LinePoint[AxCnt, LinePoint[AxCnt], 0];
							int LineEnd = hMSP.LinePoint[AxCnt, LinePoint[AxCnt], 1];
							int LineCnt = 0;
							// The pulse count is the sum of PLSsub after LineSta up to LineEnd.
							// When that sum is 0, it falls back to the PV difference between the
							// start of the following line and this line's start.
							for (int p = LineSta + 1; p <= LineEnd; p++) LineCnt += hMSP.PLSsub[AxCnt, p]; //圧縮できればいいが…。

							if (LineCnt == 0)
							{
								//line division
								LineCnt = hMSP.PV[AxCnt, hMSP.LinePoint[AxCnt, LinePoint[AxCnt] + 1, 0], 0] - hMSP.PV[AxCnt, hMSP.LinePoint[AxCnt, LinePoint[AxCnt], 0], 0];
							}

							LptCnt = LinePoint[AxCnt];
							// Register 0 takes the pulse count with the axis's next direction from
							// Dirs. Registers 1 to 7 and 14 take this line's pattern values, and
							// register 5 takes the shared RMG.
							PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 0] = (uint)hMSP.ConvertPulse2Minus(hMSP.Direction[AxCnt, Dirs[AxCnt]++], LineCnt);
							PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 1] = (uint)hMSP.FLpps[AxCnt, LptCnt];
							PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 2] = (uint)hMSP.Real_RFH[AxCnt, LptCnt];
							PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 3] = (uint)hMSP.UpRate[AxCnt, LptCnt];
							PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 4] = (uint)hMSP.DwRate[AxCnt, LptCnt];
							PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 5] = (uint)hMSP.RMG;
							PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 6] = (uint)hMSP.Real_RDP[AxCnt, LptCnt];
							PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 7] = (uint)hMSP.Real_RMD[AxCnt, LptCnt];
							PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 14] = (uint)hMSP.Real_COM[AxCnt, LptCnt];

							LinePoint[AxCnt]++;
							ReFlg |= mask;

							// A zero speed in register 1 or 2 is replaced by GetSpeedDefo(0).
							if (PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 1] == 0) PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 1] = GetSpeedDefo(0);
							if (PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 2] == 0) PCL_REG_D_sub[Target, TagSubCnt, AxCnt, 2] = GetSpeedDefo(0);
						}
					}
					mask <<= 1;
				}
				// ReFlg holds the mask of the axes that got a line in this step.
				AxisUse_sub[Target, TagSubCnt] = ReFlg;
				TagSubCnt++;
			}
			END: ;
			PCL_REG_D_cnt[Target] = TagSubCnt;
		}

		public uint GetSpeedDefo(int type)
		{
			// Type 0 reads LLsel and any other type reads LPsel. The value 99999999 is turned into
			// 1.
			uint spd = 1;
			if (type == 0)
			{
				spd = (uint)LLsel;
			}
			else
			{
				spd = (uint)LPsel;
			}
			if (spd == 99999999)
			{
				spd = 1;
			}
			return spd;
		}

		private void MultipleOperations_Alignment(ref int TagSub, int tags, int RowIdx)
		{
			int Target = COMM[tags, 3] - 1;
			// The first sub-step reuses tags itself, and each later one takes a number from
			// GetNextTagNumberSub after the current number is marked in UseTagNumberSub.
			int tags_New = tags;
			for (int TaSub = 0; TaSub < PCL_REG_D_cnt[Target]; TaSub++)
			{
				UseTagNumberSub[tags_New] = true;
				AxisUse[tags_New] = AxisUse_sub[Target, TaSub];
				TAGr[TagSub] = tags_New;
				// Every entry repeats the four COMM values and the row of the block item. Only the
				// axes in the step's mask get OPMODEr and the 15 registers copied into PCL_REG_D.
				COMMr[TagSub, 0] = COMM[tags, 0];
				COMMr[TagSub, 1] = COMM[tags, 1];
				COMMr[TagSub, 2] = COMM[tags, 2];
				COMMr[TagSub, 3] = COMM[tags, 3];
				ROWr[TagSub] = RowIdx;
				int ax = AxisUse_sub[Target, TaSub];
				for (int AxCnt = 0, mask = 1; AxCnt < 4; AxCnt++)
				{
					if ((ax & mask) == mask)
					{
                        OPMODEr[TagSub, AxCnt] = (ushort)OPMODE[tags, AxCnt];
						for (int j = 0; j < 15; j++)
						{
							PCL_REG_D[tags_New, AxCnt, j] = PCL_REG_D_sub[Target, TaSub, AxCnt, j];
						}
					}
					mask <<= 1;
				}
				TagSub++;
				tags_New = GetNextTagNumberSub();
			}
		}

		private void b_go_Click(object sender, System.EventArgs e)
		{
			// When the button shows the start text, the counters are reset. During a run, FStopCnt
			// counts presses, and the third press and any after it set TimerFlag = RENV2.
			if ((b_go.Text == mpro_str[Lng, ExeNumber]))//単独または先頭
			{
				PureWaitOnly = 0;
				FStopCnt = 0;
			}
			else
			{
				FStopCnt++;
				if (FStopCnt > 2)
				{
					TimerFlag = RENV2;
				}
			}
			OrgAnaAxis2p = Get_OrgAnalysis2();

			ClearWaitBuff();
			SensorFlagClear();

			// A yellow device-number label blocks the run and shows a message.
			if (l_DevSelNum.ForeColor == Color.Yellow)
			{
				MessageBox.Show(mess_str[Lng, 158], "Error");
			}
			else {
				int tags = Convert.ToInt32(FlowChart[(int)DGCOL.LABL, RowIndexWork].Tag);
				if (BLE_Stage == (STGF2.DICONNECT) && BreakWifi == 0)
				{
					//再接続要
					if (b_go.Text == mpro_str[Lng, ExeNumber])
					{
						// While disconnected with BreakWifi 0, a start request is stored in demon
						// as (tags + 1) * 10; for example, tag 4 gives 50.
						demon = ((tags + 1) * 10);
					}
					else
					{
						TimerFlag = RENV2;
					}
				}
				else
				{
					// Items that are not a multiple-operation block take the single-step path, and
					// blocks take the sub-step sequence path.
					if (!Check_MultipleOperation(tags))
					{
						b_go_Click_sub(tags);
					}
					else
					{
						// Speedデータ画面の再計算から立ち上げられていない場合、速度がダイアログに登録されていないのでゼロ除算が発生する。その対策
						if (hMSP != null) hMSP.GoFlag = true;
						TestOf_MultipleOperation(tags, RowIndexWork);
					}
				}
			}
		}

		public void ErrorMess(int FlowCnt, string str, ref bool errf, ref int errc)
		{
			// While errf is true, the two header lines are written first and errf is cleared. The
			// header therefore appears once for each check pass, shared with WarningMess.
			if (errf == true)
			{
				lv_Message.Items.Add("===========================");
				lv_Message.Items.Add("Lines: <error(warning) message>\n");
				errf = false;
			}
			// The line number is shown as four hexadecimal digits, so 26 appears as 001A.
			lv_Message.Items.Add(FlowCnt.ToString("X04") + " : " + str);
			lv_Message.Items[lv_Message.Items.Count - 1].ForeColor = Color.Red;
			errc++;
		}

		public void WarningMess(int FlowCnt, string str, ref bool errf, ref int wrrc)
		{
			if (errf == true)
			{
				lv_Message.Items.Add("===========================");
				lv_Message.Items.Add("Lines: <error(warning) message>\n");
				errf = false;
			}
			lv_Message.Items.Add(FlowCnt.ToString("X04") + " : " + str);
			// Warnings use the same header and number format as ErrorMess, in green, and are
			// counted in wrrc.
			lv_Message.Items[lv_Message.Items.Count - 1].ForeColor = Color.LimeGreen;
			wrrc++;
		}

		public void SupportMess(int FlowCnt, string str)
		{
			// Support notes are indented, with the hexadecimal line number in parentheses, and are
			// not counted.
			lv_Message.Items.Add("       " + str + " (" + FlowCnt.ToString("X04") + ")");
			lv_Message.Items[lv_Message.Items.Count - 1].ForeColor = Color.ForestGreen;
		}
	}
}
