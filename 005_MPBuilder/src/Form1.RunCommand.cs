/*
 * Runs a table-driven motion flow and handles the logging and data packing around it. RunCommand
 * walks the rows of COMMr, with TAGr and ROWr as parallel arrays, from a start index up to a 65535
 * terminator. Each row is dispatched on the high byte of word 0: pulse output, register
 * arithmetic, jumps, waits, or port and control actions. Most hardware work is requested by
 * setting TimerFlag to a code and pumping window events until another handler resets it to zero,
 * so the shared fields TimerFlag, FlowStop and PreRegStatus control progress. On hardware whose
 * name matches the checked substring, waits and port changes are queued in the Wait arrays and
 * replayed after the main loop. The run then restores the UI, closes the log, may export to Excel
 * and reports origin errors; CollectData separately packs per-axis register words into REG_DS and
 * sends them.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static MP_Builder.accessPulseGenelator_PSPC4_I2C;

namespace MP_Builder
{
    public partial class Form1 : Form
    {
		/// <summary>
		/// StartFrow is the first COMMr index to run. In each row, word 0 holds a group in its high
		/// byte and a sub-operation in its low byte, and words 1 to 3 are operands. Word 3 is also
		/// the jump target index.
		/// </summary>
		private void RunCommand(int  StartFrow)   // 処理フロー実行
		{
			int RCommandAdd;
			int v, w, p;

            // Runs with COMMrCnt before any scan of COMMr. The main loop treats the row at index
            // COMMrCnt specially: it sets DumyCom and skips the step-stop check there.
            AddCOMMr_last(COMMrCnt); 

			PreCol = Color.Gold;
			Col = Color.Gold;
			OrgAnaAxis = 0;
			OrgAnaAxis2 = 0;
			OrgAnaAxis2p = 0;
			// Clears AxisUse for the tag of every wait-group row (0x03xx), up to the terminator.
			// SelTag is only scratch here and is reset to 0 further down.
			for (int g=0; COMMr[g,0] != 65535; g++)
			{
				if ((COMMr[g,0] & 0xff00) == 0x300)
				{
					SelTag = TAGr[g];
					AxisUse[SelTag] = 0;
				}
			}

			//ポートコントロールのPreRegister対応用
			for(int w2=0; w2<256; w2++)
            {
				// Zeroing all 256 registers gives register arithmetic and register-compare jumps a
				// known starting state on each run.
				REG[w2] = 0;
            }

			lv_Message.Items.Add("");
			lv_Message.Items.Add("===========================");
			lv_Message.Items.Add(" START !!");

			// Scrolling and pumping events here lets START appear before the loop starts blocking.
			lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
			CheckWindowsEvent();

			RCommandAdd = StartFrow;
			// PreRowWk is seeded from the first row so the first highlight repaint has a valid
			// row, even when StartFrow is not 0.
			PreRowWk = ROWr[0];
            
			//PreRegister使用可否
			if (UsePreregister.Checked && !stepExeToolStripMenuItem.Checked)
            {
				// Pre-registering is disabled in step mode, whatever the checkbox says.
				PreRegFlag = true;
            }
            else
            {
				PreRegFlag = false;
            }

			//処理フローダイアログのハイライト表示可否
			if (FTDI_on && DoNotHighlight.Checked && !stepExeToolStripMenuItem.Checked)
			{
				NoHighlight = true;
			}
            else
            {
				NoHighlight = false;
            }

			if(FTDI_on && !stepExeToolStripMenuItem.Checked)
            {
				// timer1 is stopped only in continuous device mode. It is restarted
				// unconditionally near the end, and ThreadRunning is cleared there too.
				timer1.Stop();
				ThreadRunning = true;
			}
			SelTag = 0;

			//プリレジでハイライト表示する場合は、薄い色進行表示スタート
			if (PreRegFlag && FTDI_on && !stepExeToolStripMenuItem.Checked)
			{
				// The lighter colour marks rows being pre-registered. PreCol stays gold for the
				// row the hardware is actually running.
				Col = Color.LightCyan;
			}

			// allignmentAdjust is the step added to RCommandAdd after each row. It is 1 normally
			// and 0 after a taken jump, because RCommandAdd then already holds the target.
			int allignmentAdjust = 1;
			RunFlowLast = false;

			InitAxisSub = 0;
			DumyCom = false;
			while (COMMr[RCommandAdd, 0] != 65535) // H5FFFF
			{
				//処理フロー検知停止指定
				if (COMMr[RCommandAdd, 0] == 0xFFFE)
				{
					RCommandAdd++;
					continue;
				}

				NowNomber = RCommandAdd;

				// On a stop request, the loop waits while TimerFlag equals RENV2 and then leaves.
				// The end-of-run processing below still executes.
				if (FlowStop)
				{
					while (TimerFlag == RENV2)
					{
						CheckWindowsEvent();
					}
					FlowStop = false;
					break;
				}

				//処理フロー検知選択列
				RowWk = ROWr[RCommandAdd];

				// With pre-registering active, PreRowWk follows RowWk only while PreRegStatus is
				// 0. This keeps the highlight on the row the hardware is executing while later
				// rows are queued.
				if (PreRegFlag && FTDI_on)
				{
					//ハードのReadRegisterから抜けた場合、直前の行番号を保存しておく
					if (PreRegStatus == 0)
						PreRowWk = RowWk;
				}
				else
				{
					//PreRegisterが無効の場合は、常に最新の処理行番号を使用する
					PreRowWk = RowWk;
				}

				allignmentAdjust = 1;

				// Example: a word 0 of 0x0203 gives comNo 0x0200 (jump group) and comNo2 3 (jump
				// when R_OVER is set).
				int comNo = COMMr[RCommandAdd, 0] & 0xff00;
				int comNo2 = COMMr[RCommandAdd, 0] & 0x00ff;

				if (RCommandAdd == COMMrCnt)
				{
					DumyCom = true;
				}

				w = comNo;

				if (!RunFlowLast)
				{
					if (!NoHighlight)
					{
						//処理フローDGの現在行を移動
						FlowChart.CurrentCell = FlowChart[0, RowWk];

						FlowChart.ClearSelection();

						// The running row is painted in PreCol. The pending row gets Col only when
						// pre-registering has moved ahead of it.
						PaintCell(PreRowWk, PreCol, 20);
						if (PreRegStatus != 0 && PreRowWk != RowWk && PreRegFlag == true)
						{
							PaintCell(RowWk, Col, 21);
						}
					}
				}
				//処理フローフロー停止フラグのチェック
				if (RCommandAdd != COMMrCnt)
				{
					// StepExeCheck returning 1 ends the run, with the current row painted white.
					// The COMMrCnt row never gets this check.
					if (StepExeCheck(RCommandAdd) == 1)
					{
						PaintCell(RowWk, Color.White, 22);
						break;
					}
				}

				// NotComFlag is reset for each row and set only by the register and jump groups,
				// and only when PreRegStatus is 0.
				NotComFlag = false;

                switch (comNo)
				{
					case 0x0000:// パルス出力
						{
							SelTag = TAGr[RCommandAdd];
							// A negative tag on the following row means it has none, so the
							// current tag is used instead.
							NextSelTag = TAGr[RCommandAdd + 1];

							if (NextSelTag < 0)
							{
								NextSelTag = SelTag;
							}

							// Any queued waits are copied into the Ex arrays before the pulse.
							// Otherwise the Ex counters restart at 0.
							if (WaitCnts > 0)
                            {
								CopyEx();
                            }
							else
                            {
								WaitCntsEx = 0;
								WaitNowEx = 0;
							}

							OrgAnaAxis2p = Get_OrgAnalysis2();

							// While the request for code 11 is pending, a non-negative WaitRow
							// moves the highlight to that row when StTimeEx[WaitNowEx,1] exceeds
							// 150. WaitRow is then set back to -1 so the move happens once.
							TimerFlag = 11;
							while (TimerFlag != 0)
							{
								if (WaitRow >= 0)
								{
									if(StTimeEx[WaitNowEx, 1] > 150)
                                    {
										PaintCell(PreRowWk, Color.White, 7);
										PreRowWk = ROWr[WaitRow];
										PaintCell(PreRowWk, PreCol, 8);
									}
									WaitRow = -1;
								}
								CheckWindowsEvent();
							}

							// The origin analysis flagged by the previous pulse row runs only
							// after this pulse request completes.
							if (OrgAnalysisFlag)
							{
								Origin_Analysis();
								OrgAnalysisFlag = false;
								OrgAnaAxis = 0;
								OrgAnaAxis2 = 0;
							}

							OrgAnalysisFlag = Set_OrgAnalysisFlag(ref OrgAnaAxis, ref OrgAnaAxis2);
							if (OrgAnaAxis > 0 || OrgAnaAxis2 > 0)
							{
								if (ErrOrgNum == 0)
                                {
									// OrgNum records (index + 1) * 2 only while ErrOrgNum is 0;
									// for example, index 4 gives 10.
									OrgNum = (RCommandAdd + 1) << 1;
									ErrOrgNum = 0;
								}
							}
						}
						break;

					//レジスタ演算　A = A X B
					case 0x0100:		// レジスタ演算
						// Word 1 names the destination register. Sub-operation 0 loads word 2; 1
						// and 2 add or subtract the register named in word 2; 3 and 4 add or
						// subtract word 2 as an immediate. The result is cut to 16 bits after the
						// check, so 65530 + 10 stores 4 and 5 - 10 stores 65531.
						switch (comNo2)
						{
						case 0:
							REG[COMMr[RCommandAdd, 1]] = (ushort)COMMr[RCommandAdd, 2];
							break;
						case 1:
							v = REG[COMMr[RCommandAdd, 1]];
							w = REG[COMMr[RCommandAdd, 2]];
							v = v + w;
							OverCheck(v);
							REG[COMMr[RCommandAdd, 1]] = (ushort)v;
							break;
						case 2:
							v = REG[COMMr[RCommandAdd, 1]];
							w = REG[COMMr[RCommandAdd, 2]];
							v = v - w;
							UnderCheck(v);
							REG[COMMr[RCommandAdd, 1]] = (ushort)v;
							break;
						case 3:
							v = REG[COMMr[RCommandAdd, 1]];
							w = COMMr[RCommandAdd, 2];
							v = v + w;
							OverCheck(v);
							REG[COMMr[RCommandAdd, 1]] = (ushort)v;
							break;
						case 4:
							v = REG[COMMr[RCommandAdd, 1]];
							w = COMMr[RCommandAdd, 2];
							v = v - w;
							UnderCheck(v);
							REG[COMMr[RCommandAdd, 1]] = (ushort)v;
							break;
						}
						// Walks the whole table to find the display row for each register row with
						// the same destination register. Counter advances on every row except a
						// pulse row whose non-zero word 3 repeats the previous one, so consecutive
						// rows with the same flow number count once. The first row gives Counter
						// 0, so RowIndexWork becomes 2.
						if (!NoHighlight)
						{
							v = SelTag;
							int SelTag2, Counter, ChangeFlag;
							Counter = -1;
							SelTag2 = -1;
							p = 0;
							while (COMMr[p, 0] != 65535)
							{
								ChangeFlag = 1;
								//処理NoがPCLファイルの場合は、処理フロー番号が異なる場合のみで、処理フローNoが増加
								if (COMMr[p, 0] == 0x00)
								{
									//処理フローNoが異なれば、加算
									if(COMMr[p, 3] != 0)
                                    {
										if (COMMr[p, 3] == SelTag2)
										{
											ChangeFlag = 0;
										}
										else
										{
											SelTag2 = COMMr[p, 3];
										}
									}
								}
								Counter = Counter + ChangeFlag;

								//レジスタ演算時に処理Noが一致したらレジスタ表示を行う
								if ((COMMr[p, 0] & 0xff00) == 0x0100)
								{
									if (COMMr[p, 1] == COMMr[RCommandAdd, 1])
									{
										RowIndexWork = (Counter+1) * 2;
										SelTag = TAGr[p];
										RegTextDraw();
									}
								}

								p++;
							}
							// SelTag was borrowed for drawing and is restored here.
							SelTag = v;
						}
						NextSelTag = TAGr[RCommandAdd + 1];
						if (NextSelTag < 0)
						{
							NextSelTag = SelTag;
						}

						if(PreRegStatus == 0)
							NotComFlag = true;

						// Register operations make no hardware request, so TimerFlag is cleared
						// directly.
						TimerFlag = 0;
						break;

					//条件分岐
					case 0x0200:		// ジャンプ
						int SpecialFlow = -1;
						// Sub-operation 0 jumps always. 1 and 2 jump on R_ZERO set or clear, 3 on
						// R_OVER, and 4 and 5 when the register named in word 1 equals or differs
						// from word 2. 6 and 7 test a port bit for low or high.
						switch (comNo2)
						{
						case 0:
							RCommandAdd = COMMr[RCommandAdd, 3];
							allignmentAdjust = 0;
							break;
						case 1:
							if (R_ZERO)
							{
								RCommandAdd = COMMr[RCommandAdd, 3];
								allignmentAdjust = 0;
							}
							break;
						case 2:
							if (!R_ZERO)
							{
								RCommandAdd = COMMr[RCommandAdd, 3];
								allignmentAdjust = 0;
							}
							break;
						case 3:
							if (R_OVER)
							{
								RCommandAdd = COMMr[RCommandAdd, 3];
								allignmentAdjust = 0;
							}
							break;
						case 4:
							if (REG[COMMr[RCommandAdd, 1]] == COMMr[RCommandAdd, 2])
							{
								RCommandAdd = COMMr[RCommandAdd, 3];
								allignmentAdjust = 0;
							}
							break;
						case 5:
							if (REG[COMMr[RCommandAdd, 1]] != COMMr[RCommandAdd, 2])
							{
								RCommandAdd = COMMr[RCommandAdd, 3];
								allignmentAdjust = 0;
							}
							break;
						case 6:
							SpecialFlow = 0;
							break;
						case 7:
							SpecialFlow = 1;
							break;
						}

						if (SpecialFlow >= 0)
						{
							int jj = 0, kk = 0;
							// SetJumpString2 fills jj and kk from word 1, and these are used as
							// the port index and the bit shift. For example, with port[jj] =
							// 0b0100 and kk = 2, jp is 1, so only sub-operation 7 jumps.
							SetJumpString2(COMMr[RCommandAdd, 1], ref jj, ref kk);
							int jp = hPulGen.port[jj];
							jp = jp >> kk;
							jp &= 1;
							if (jp == SpecialFlow)
							{
								RCommandAdd = COMMr[RCommandAdd, 3];
								allignmentAdjust = 0;
							}
						}

						// After a taken jump, allignmentAdjust is 0, so this reads the target
						// row's tag rather than the next row's.
						NextSelTag = TAGr[RCommandAdd + allignmentAdjust];
						if (NextSelTag < 0)
						{
							NextSelTag = SelTag;
						}

						if(PreRegStatus == 0)
							NotComFlag = true;

						// The jump waits for request code 10 to be handled before moving on.
						TimerFlag = 10;
                        while (TimerFlag != 0)
						{
							CheckWindowsEvent();
						}
						break;

					//パルスジェネレータへの動作指定
					case 0x0300:
						// The queued path needs the matching hardware, continuous mode, and any
						// sub-operation except 2. Sub-operation 2 must read registers
						// synchronously below.
						if (HARD_NAME[HardNum].Contains("PSPC4") && !stepExeToolStripMenuItem.Checked && comNo2 != 0x02)
						{
							UInt32 num1 = COMMr[RCommandAdd, 1];
							UInt32 num2 = ((UInt32)COMMr[RCommandAdd, 2]) << 16;
							// The 32-bit wait time takes word 2 as its high half and word 1 as its
							// low half. For example, word 1 = 0x86A0 and word 2 = 0x0001 give
							// 100000.
							UInt32 waittimer = num2 & 0xffff0000 | num1 & 0x0000ffff;

							//取得時間単位 :1ms

							//パルス送信中なら待ち以外指示を停止
							if ((hPulGen.MSTS[0] & 3) == 0 && (hPulGen.MSTS[1] & 3) == 0 &&
								(hPulGen.MSTS[2] & 3) == 0 && (hPulGen.MSTS[3] & 3) == 0 &&
								WaitCnts == WaitNow)
							{
								StTime[WaitCnts, 0] = GetTime();
								if (comNo2 == 1)
								{
									TimerFlag = 4202;
									while (TimerFlag != 0)
									{
										CheckWindowsEvent();
									}
								}
								else if (comNo2 == 3)
								{
									Sub_CommrNum = RCommandAdd;
									TimerFlag = 50;
									while (TimerFlag != 0)
									{
										CheckWindowsEvent();
									}
								}
								ssw.Reset();
								ssw.Start();
							}
							else
								StTime[WaitCnts, 0] = 0xffffffff;

							// Each queue slot stores the type, sub-operation, word 3 and the row
							// index. WaitCnts and PureWaitOnly both count the entry.
							StTime[WaitCnts, 1] = waittimer;
							ComType[WaitCnts] = 0x03;
							WaitType[WaitCnts] = (byte)comNo2;
							PortStatWait[WaitCnts] = COMMr[RCommandAdd, 3];
							CommLoopWait[WaitCnts] = RCommandAdd;
							WaitCnts++;
							PureWaitOnly++;
						}
						else
						{
							bool stopAll = false;
							TimerFlag = 20;
							do
							{
								// If the handler turns request 20 into 12, the whole run was
								// reset. The case is then left without performing the wait.
								if (TimerFlag == 12)	//停止（全部リセット）だった場合
								{
									stopAll = true;
									break;
								}

								TimerFlag_port = 10;
								Application.DoEvents();
								CheckWindowsEvent();
							} while (TimerFlag != 0);

							if (stopAll)
								break;

							TimerFlag = 4201;
							while (TimerFlag != 0)
							{
								CheckWindowsEvent();
							}

							// A pending origin analysis is done before the wait, with the
							// remaining-pulse values read into zan for the previous tag's axes.
							if (OrgAnalysisFlag)
							{
								TimerFlag = 4000;
								while (TimerFlag != 0)
								{
									CheckWindowsEvent();
								}

								//ＤＯ２５，３５論理確認用
								int ZNowAxis = AxisUse[SelTag] & 15;
								hPulGen.CheckRPLS(AxisUse[BeforeSelTag] & 15, ref zan[0], ref zan[1], ref zan[2], ref zan[3]);

								Origin_Analysis();
								OrgAnalysisFlag = false;
								OrgAnaAxis = 0;
								OrgAnaAxis2 = 0;
							}


							int RowIndexWork_work;
							RowIndexWork_work = RowIndexWork;
							// RowIndexWork is pointed at this row for WaitTextDraw and restored
							// after drawing.
							RowIndexWork = (RCommandAdd + 1) * 2;

							UInt32 time1 = COMMr[RCommandAdd, 1];
							UInt32 time2 = ((UInt32)COMMr[RCommandAdd, 2]) << 16;
							UInt32 time3 = ((time2 & 0xffff0000) | time1 & 0x0000ffff);

							v = SelTag;
							SelTag = TAGr[RCommandAdd];
							switch (comNo2)
							{
								case 0:
									HighPrecisionWaitTime(time3);
									break;
								case 1:
									// Excitation of hPulGen.InitAxis is off only for the duration
									// of the wait.
									hPulGen.ChangeExcitation_OFF(hPulGen.InitAxis);
									HighPrecisionWaitTime(time3);
									hPulGen.ChangeExcitation_ON(hPulGen.InitAxis); //待ち時間終了後に励磁ON
									break;
								case 2:
									// Sub-operation 2 stores the CheckRPLS results in
									// REG[MAX_UART_TRANSFER] and REG[253] to REG[255], sets R_ZERO
									// from its return value and clears R_OVER. A following jump
									// with sub-operation 1 or 2 therefore tests that result.
									if (OnDevice)
									{
										TimerFlag = 4000;
										while (TimerFlag != 0)
										{
											CheckWindowsEvent();
										}
										R_OVER = false;
										R_ZERO = hPulGen.CheckRPLS(AxisUse[BeforeSelTag] & 15, ref REG[MAX_UART_TRANSFER], ref REG[253], ref REG[254], ref REG[255]);
									}
									break;
								case 3:
									Sub_CommrNum = RCommandAdd;
									// Sub_CommrNum and TimerFlag are set to 50 before the timed
									// wait, but here they are not waited on.
									TimerFlag = 50;
									HighPrecisionWaitTime(time3);
									break;
								case 5:		// pin=L/H
									// Word 1 packs the port index in bits 4-5, the pin in bits 0-1
									// and the wanted level in bit 8. For example, 0x0112 polls
									// until bit 2 of port[1] reads 1.
									int JNum = (COMMr[RCommandAdd, 1] & 0x30) >> 4;
									int PNum = COMMr[RCommandAdd, 1] & 3;
									int HLnum = (COMMr[RCommandAdd, 1] & 0x100) >> 8;
									int kkk = 0;

									do
									{
										kkk = hPulGen.port[JNum];
										kkk = kkk >> PNum;
										kkk = kkk & 1;
										CheckWindowsEvent();
									} while (kkk != HLnum);

									break;

							}

							if (!DoNotHighlight.Checked)//ハイライト表示をしない場合は処理なし
							{
								WaitTextDraw(-1);
							}
							SelTag = v;

							RowIndexWork = RowIndexWork_work;
						}
						break;

					//パルスジェネレータへのコントロール指定
					case 0x0400:
                        // On the matching hardware, a port change is queued even in step mode. If
                        // the last queued slot is also a port change, it is overwritten, so
                        // back-to-back changes merge into one slot with PortChangeFirst false.
                        if (HARD_NAME[HardNum].Contains("PSPC4") && comNo2 == 4)
                        {
							PortChangeFirst = true;
							if (WaitCnts > 0)
							{
								if (ComType[WaitCnts - 1] == 0x04)
								{
									WaitCnts--;
									PortChangeFirst = false;
								}
							}
							for (int m = 0; m < 4; m++)
							{
								COMM_share[m] = COMMr[RCommandAdd, m];
							}

							TimerFlag = 4200;
							while (TimerFlag != 0)
							{
								CheckWindowsEvent();

								// A stop request ends the wait early and is consumed here, so the
								// main loop does not see it.
								if (FlowStop)
								{
									FlowStop = false;
									break;
								}
							}
							ComType[WaitCnts] = 0x04;
							WaitType[WaitCnts] = (byte)comNo2;
							CommLoopWait[WaitCnts] = RCommandAdd;
							WaitCnts++;
						}
                        else
                        {
							if (comNo2 < 0x02)
							{
								SelTag = TAGr[RCommandAdd];
								hPulGen.OTH_PRMD_option(this, SelTag);
							}
							else if (comNo2 == 0x02)
							{
								LogOutControl(RCommandAdd);
							}
							else if (comNo2 == 0x03)
							{
								// Only the low 4 bits of word 1 count, so the range is 1 to 15 and
								// 0 skips the step. For example, word 1 = 0x25 sends request 4105.
								int timerMs = COMMr[RCommandAdd, 1] & 15;
								if (timerMs >= 1)
								{
									TimerFlag = 4100 + timerMs;
									while (TimerFlag != 0)
									{
										CheckWindowsEvent();
										if (FlowStop)
										{
											FlowStop = false;
											break;
										}
									}
								}
							}
							else if (comNo2 == 0x04)
							{
								for (int n = 0; n < 4; n++)
								{
									COMM_share[n] = COMMr[RCommandAdd, n];
								}

								TimerFlag = 4200;
								while (TimerFlag != 0)
								{
									CheckWindowsEvent();

									if (FlowStop)
									{
										FlowStop = false;
										break;
									}
								}
							}
							else if (comNo2 == 0x0B)
							{
								hPulGen.ChangeExcitation_ON(0);
							}
							else if (comNo2 == 0x0C)
							{
								hPulGen.ChangeExcitation_OFF(0);
							}
						}
						break;
				}

				RCommandAdd += allignmentAdjust;

				// The finished row is whitened unless the terminator is next. The last highlight
				// is cleared after the loop.
				if (COMMr[RCommandAdd, 0] != 65535)
				{
					PaintCell(RowWk, Color.White, 23);
				}

			}

            // The end-of-run drain waits for motion, for TimerFlag to clear and for
            // pre-registering to finish. It then replays the queued entries in order: wait entries
            // through their start checks and timed wait, and port entries by restoring PortComRst
            // and PortComSet and sending 4201. Every branch advances WaitNowEx, so the loop ends.
            if (HARD_NAME[HardNum].Contains("PSPC4"))
            {
				while (PositionMove)
				{
					CheckWindowsEvent();
				}

				while (TimerFlag != 0)
				{
					CheckWindowsEvent();
				}

				while (PreRegStatus != 0)
				{
					hPulGen.WaitStopMotion(0x0f, 0x0f, PreRegFlag, ref PreRegStatus, true, 0, 0);
					CheckWindowsEvent();
				}

				if (WaitCnts > 0)
				{
					CopyEx();
				}
				while (WaitCntsEx > WaitNowEx)
				{
					if (ComTypeEx[WaitNowEx] == 0x03)
					{
						if (CheckWaitFirst(WaitNowEx))
						{
							if (WaitTypeEx[WaitNowEx] == 1)
							{
								TimerFlag = 4202;
								while (TimerFlag != 0)
								{
									CheckWindowsEvent();
								}
							}
							else if (WaitTypeEx[WaitNowEx] == 3)
							{
								Sub_CommrNum = CommLoopWaitEx[WaitNowEx];
								TimerFlag = 50;
								while (TimerFlag != 0)
								{
									CheckWindowsEvent();
								}
							}

							//ハイライト箇所と模様移動箇所間に不自然な色が残ってしまう箇所の消去と表示対象箇所の更新
							if (StTimeEx[WaitNowEx, 1] > 150)
							{
								PaintCell(PreRowWk, Color.White, 7);
								PreRowWk = ROWr[CommLoopWaitEx[WaitNowEx]];
								PaintCell(PreRowWk, PreCol, 8);
							}

							WaitRow = -1;
						}

						HighPrecisionWaitTime_3(WaitNowEx);
						if (WaitTypeEx[WaitNowEx] == 1)
						{
							TimerFlag = 4203;
							while (TimerFlag != 0)
							{
								CheckWindowsEvent();
							}
						}
						WaitNowEx++;
					}
					else if (ComTypeEx[WaitNowEx] == 0x04)
					{
						for (int m = 0; m < 4; m++)
						{
							PortComRst[m] = PortComRst_PSPC4_Ex[WaitNowEx, m];
							PortComSet[m] = PortComSet_PSPC4_Ex[WaitNowEx, m];
						}

						TimerFlag = 4201;
						while (TimerFlag != 0)
						{
							CheckWindowsEvent();
						}
						WaitNowEx++;
					}
					else
					{
						WaitNowEx++;
					}
				}
			}

			RunFlowLast = true;
			//RunFlowスレッド中でtimer1_Tick処理が行われて、前回のAllwork実行状態が残り、次のAllWorkが行われるのを防ぐために、
			//最終行で、timer1_Tick処理があると戻りが発生するためにスキップさせる。
			//Stepexeの場合はそもそもtimer1_tick処理が行われないので不要
			if (FTDI_on && !stepExeToolStripMenuItem.Checked)
			{
				while (TimerFlag == 12)
				{
					CheckWindowsEvent();
				}


				// Request 20 is repeated while pre-registering is still pending. If the handler
				// clears it while ForcedExe is set, PreRegStatus is forced to 0 and ForcedExe is
				// consumed.
				while (PreRegStatus != 0)
				{

					TimerFlag = 20;
					while (TimerFlag == 20)
					{
						Application.DoEvents();

						if (TimerFlag == 0 && ForcedExe == true)
						{
							PreRegStatus = 0;
							ForcedExe = false;
							break;
						}
					}
				}

				// A pending port output change is sent once the handler is idle.
				if (PortOutputChangeFlag)
				{
					while (TimerFlag != 0)
					{
						CheckWindowsEvent();
					}

					TimerFlag = 4201;
					while (TimerFlag != 0)
					{
						CheckWindowsEvent();
					}
				}

				if (OrgAnalysisFlag)
				{
					while (TimerFlag != 0)
					{
						CheckWindowsEvent();
					}
					TimerFlag = 4000;
					while (TimerFlag != 0)
					{
						CheckWindowsEvent();
					}

					//ＤＯ２５，３５論理確認用
					int ZNowAxis = AxisUse[SelTag] & 15;
					hPulGen.CheckRPLS(AxisUse[BeforeSelTag] & 15, ref zan[0], ref zan[1], ref zan[2], ref zan[3]);

					Origin_Analysis();
					OrgAnalysisFlag = false;
					OrgAnaAxis = 0;
					OrgAnaAxis2 = 0;
				}
			}

			//コマンドが許す限り実行し続けるため待ち
			while (TimerFlag == 20)
			{
				Application.DoEvents();
			}

			//色つきマーカーを削除
			PaintCell(PreRowWk, Color.White, 24);

			RunFlowLast = false;

			FlowChart.CurrentCell = FlowChart[0, PreRowWk];
			FlowChart.ClearSelection();

			// ThreadRunning is cleared and ThreadRunningStatus is polled every 100 ms. The same
			// wait repeats after UndoPulseGenelatorSub.
			if (ThreadRunningStatus)
			{
				ThreadRunning = false;
				//スレッド呼び出しの終了状態になるまで待つ
				while (ThreadRunningStatus)
					Thread.Sleep(100);
			}


			//Subroutineで初回設定CommandがPowerON以外取りこぼされるのを防ぐたまの処理
			if (InitAxisSub != 0)
			{
				// The InitAxisSub bits are merged into InitAxis with OR, so bits that are already
				// set are kept.
				hPulGen.InitAxis = hPulGen.InitAxis | InitAxisSub;
			}

			//各Gain設定デフォルト値設定処理を行う
			UndoPulseGenelatorSub();

			lv_Message.Items.Add("===========================");
			lv_Message.Items.Add(" STOP !!");
			// The list scrolls to STOP only when LogReport is off.
			if (!LogReport)
			{
				lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
			}
			FlowStop = false;

			if (ThreadRunningStatus)
			{
				ThreadRunning = false;
				//スレッド呼び出しの終了状態になるまで待つ
				while (ThreadRunningStatus)
					Thread.Sleep(100);
			}

			timer1.Start();

			//ダイアログのハイライト表示をしない可否はstop押下時戻す
			if (NoHighlight)
			{
				NoHighlight = false;
			}
			// The order of the final steps is: close the log, export, reset LastAxisUse, then show
			// any origin error, after which ErrOrgNum becomes -1.
			LogFileClose();

			OutPut_Org_Excel();

			LastAxisUse[1] = 0;
			LastAxisUse[0] = 0;

			if (ErrOrgNum > 0)
			{
				DispOrgCheckErr();
				ErrOrgNum = -1;
			}
		}

		/// <summary>
		/// Acts once for each time Log4ExcelWriterF is set. The flag is cleared even when the
		/// checkbox is off, so that run's export is dropped. DoEvents paints the progress form
		/// before ReadAndExcel blocks.
		/// </summary>
		private void OutPut_Org_Excel()
		{
			if (Log4ExcelWriterF)
			{
				Log4ExcelWriterF = false;

				if (cb_excel_out.Checked)
				{
					Preparation_GeneralPurpose(2);
					hGeneralPurpose.Show();
					hGeneralPurpose.label1.Text = "Excelファイル作成の事前処理";
					hGeneralPurpose.label3.Text = "";
					Application.DoEvents();

					//Excel出力作成&ファイルオープン
					hExcel.ReadAndExcel(this, LogFileCounts, ToleranceValue);

					hGeneralPurpose.Close();
				}
			}
		}
		/// <summary>
		/// After ErrorMess, the newest message-list item is turned yellow and a blank line is
		/// added. A modal box then shows the same mess_str text for language Lng.
		/// </summary>
		private void DispOrgCheckErr()
		{
			int errcode = 0;
			bool FileEnable = false;
			ErrorMess(ErrOrgNum, mess_str[Lng, 162], ref FileEnable, ref errcode);
			lv_Message.Items[lv_Message.Items.Count - 1].BackColor = Color.Yellow;
			lv_Message.Items.Add("");
			lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
			Form1.CustomMessageBox.Show(this, mess_str[Lng, 162], "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// Writes the footer, closes and disposes the writer, and clears LogWriterF, so a second
		/// call does nothing.
		/// </summary>
		private void LogFileClose()
		{
			if (LogWriterF)
			{
				LogWriter.WriteLine("");
				LogWriter.WriteLine("------------------------------------------------------------------------------");
				LogWriter.WriteLine(" <Log end>");
				LogWriter.WriteLine("");
				LogWriter.Close();
				LogWriter.Dispose();
				LogWriterF = false;
			}
		}

		/// <summary>
		/// Creates a log folder next to PclFileName and a .log file with the same name in it. For
		/// example, D:\x\run.pcl gives D:\x\log\run.log. An empty name gives work.log under CurDir,
		/// and a name not found in its path gives work_x.log. Returns false only if opening the
		/// writer throws; on success it writes the header and updates FileName.
		/// </summary>
		private bool CheckLogFileName(ref string FileName)
		{
			string path = PclFileName;
			string LogPath;
			string work;

			if (path == "")
			{
				path = CurDir + "\\";
				FileName = "work.log";
			}
			else
			{
				FileName = Path.GetFileName(path);
				int index = PclFileName.LastIndexOf(FileName);
				if (index >= 0)
				{
					path = PclFileName.Substring(0, index);
				}
				else
				{
					path = CurDir + "\\";
					FileName = "work_x.log";
				}
				FileName = Path.ChangeExtension(FileName, "log");
			}
			path = path + "log";

			if (Directory.Exists(path) == false)
			{
				Directory.CreateDirectory(path);
			}
			LogPath = path + "\\" + FileName;

			try
			{
				// The file is overwritten, not appended, and is written in Shift_JIS.
				LogWriter = new StreamWriter(LogPath, false, Encoding.GetEncoding("Shift_JIS"));
			}
			catch
			{
				return false;
			}

			work = "";
			if (HardNum > -1)
			{
				work = "#  Motion Pattern Builder   ( for " + HARD_NAME[HardNum] + " )";
			}
			else
			{
				work = "#  Motion Pattern Builder   ( for No_select )";
			}

			DateTime dt = DateTime.Now;

			LogWriter.WriteLine("##############################################################################");
			LogWriter.WriteLine("#");
			LogWriter.WriteLine(work);
			LogWriter.WriteLine("#    Version       : " + MakeVersion() + " (" + date + ")");
			LogWriter.WriteLine("#    Log file name : " + FileName);
			LogWriter.WriteLine("#    Creation date : " + dt.ToString());
			LogWriter.WriteLine("#");
			LogWriter.WriteLine("#  Example Motion Systems Inc.");
			LogWriter.WriteLine("#");
			LogWriter.WriteLine("##############################################################################");
			LogWriter.WriteLine("");
			LogWriter.WriteLine(" <Log start>");
			return true;
		}

		/// <summary>
		/// Writes a separator and then the comment for the row's tag, and leaves SelTag set to that
		/// tag. When word 1 is 1, it also writes the register named in word 2. For example, REG[5]
		/// = 42 prints " 42  (REG5)".
		/// </summary>
		private void LogOutControl(int DtNum)
		{
			LogWriteSub("------------------------------------------------------------------------------");

			SelTag = TAGr[DtNum];
			int counter;
			string result = "";
			counter = CountStrComment(Comnt[SelTag], ref result);
			LogWriter.Write(result + "\r\n");

			if (COMMr[DtNum, 1] == 1)
			{
				int cnt = COMMr[DtNum, 2];
				LogWriter.Write(" " + REG[cnt].ToString() + "  (REG" + cnt.ToString() + ")" + "\r\n" + "\r\n");
			}
		}

		/// <summary>
		/// Calls LSI_CheckRead until it returns 0. The bytes land in a local buffer and are
		/// discarded.
		/// </summary>
		public void AllReadUsb()
		{
			byte[] ret = new byte[256];
			UInt32 ret2;
			do
			{
				ret2 = hFTDI.LSI_CheckRead(ref ret);
			} while (ret2 != 0);
		}

		//
		// DESCRIPTION: UPDATE SEND UART DATA FROM TABLE DATA
		//
		private int CollectData()
		{
			int SelTag;
			int Axis;
			TBytes temp;
			temp = new TBytes();
			byte[] temp2 = new byte[4];
			int posi = 1;

			if (DeviceType == 2)
			{
				// posi +1 copies bytes from byte 0 upward. With -1 for DeviceType 2, the bytes are
				// copied from SendByte[pcl]-1 downward; for example, 2 bytes are sent as Byte1
				// then Byte0.
				posi = -1;
			}

			for (int i = 0; COMMr[i, 0] != 65535; i++)
			{
				if (COMMr[i, 0] == 0x00)
				{
					SelTag = TAGr[i];
					Axis = AxisUse[SelTag] & 15;

					int tag = TAGr[i + 1];
					int worknum = Axis;
					if (tag >= 0)
					{
						if ((AxisUse[tag] & 15) != 0)
							worknum = AxisUse[tag] & 15;
					}
					COMMr[i, 1] = (ushort)((worknum << 8) | Axis);

					COMMr[i, 2] = (ushort)DataPoint;

					// numAxis is shifted right on each pass, so bit j of Axis selects axis j. A
					// mask of 0b0101 packs axes 0 and 2.
					for (int j = 0, numAxis = Axis; j < 4; j++)
					{
						if ((numAxis & 1) == 1)
						{
							for (int pcl = 0; pcl < 8; pcl++) //PCLSETを8つ出力
							{
								if (pcl != 5) //PCLREG_Dは出力不要
								{
									temp.Word = PCL_REG_D[SelTag, j, pcl];
									temp2[0] = temp.Byte0;
									temp2[1] = temp.Byte1;
									temp2[2] = temp.Byte2;
									temp2[3] = temp.Byte3;

									int startPoint = 0;
									//FWの逆順の場合は出力順を逆順
									if (DeviceType == 2)
									{
										startPoint = hPulGen.SendByte[pcl] - 1;
									}
									if (DeviceType == 3 && pcl == 7)
									{
										startPoint = 1;
									}

									for (int k = 0; k < hPulGen.SendByte[pcl]; k++)
									{
										REG_DS[DataPoint++] = temp2[startPoint];
										startPoint = startPoint + posi;
									}
								}
								if (pcl == 7) //BSY:当該軸に対して、PCLCMD終了後に設定する。
								{
									// offset_2 lands on the first of the seven registers just
									// written only when each of them sent two bytes.
									int offset = DataPoint - 2;
									int offset_2 = DataPoint - 14; //2Write×7

                                    if (OPMODEr[i, j] == 6 || OPMODEr[i, j] == 11)
                                    {
                                        // For modes 6 and 11, the low three bits of that byte are
                                        // forced to 7 and the other bits are kept.
                                        REG_DS[offset] = (byte)(REG_DS[offset] & 0xF8);
                                        REG_DS[offset] = (byte)(REG_DS[offset] | 7);

                                        if (OPMODEr[i, j] == 6)
                                        {
                                            //PCLRST (MODE[6])
                                            REG_DS[offset_2] = 0;
                                            REG_DS[offset_2 + 1] = 0;
                                        }
                                        else
                                        {
                                            //PASET (MODE[11])
                                            short chk = (short)PCL_SET_D[SelTag, j, 5];
                                            REG_DS[offset_2] = (byte)(chk & 0xFF);
                                            REG_DS[offset_2 + 1] = (byte)((chk >> 8) & 0xFF);
                                        }
                                    }
                                }

                            }

							// Each axis block ends with one extra byte, the low byte of register
							// slot 14.
							REG_DS[DataPoint++] = (byte)(PCL_REG_D[SelTag, j, 14] & 0xFF);
                        }
						numAxis = numAxis >> 1;
					}
				}
			}

			int ret1 = hPulGen.SendDatas(this);
			return ret1;
		}

		/// <summary>
		/// When hCounter is set, request 3020 is sent and the method waits until the handler
		/// changes it. It then re-enables the start controls, adds " (s)" to the start label in
		/// step mode, and disables the stop controls.
		/// </summary>
		private void Last_startClick()
		{
			if (hPulGen.hCounter)
			{
				TimerFlag = 3020;
				while (TimerFlag == 3020)
				{
					CheckWindowsEvent();
				}
			}

			stepExeToolStripMenuItem.Enabled = true;
			bt_start.Enabled = true;
			bt_HardSet.Enabled = true;

			if (!stepExeToolStripMenuItem.Checked)
			{
				bt_start.Text = butt_str[Lng, 0];
			}
			else
			{
				bt_start.Text = butt_str[Lng, 0] + " (s)";
			}
			startSToolStripMenuItem.Enabled = true;
			FlowChart.Enabled = true;
			bt_stop.Enabled = false;
			bt_FStop.Enabled = false;
			fstopPToolStripMenuItem.Enabled = false;
		}
	}
}
