/*
 * Checks a flow chart of commands held in the FlowChart grid, compiles it into a flat executable
 * table and, at run time, drives waits, step and breakpoint pauses and row highlighting.
 * Flow_ErrorCheck walks the grid rows, reads per-command arrays indexed by each row's Tag, counts
 * errors and warnings, resolves jump labels into COMM and copies usable commands into COMMr, ROWr,
 * TAGr and OPMODEr, ending the table with a 0xffff marker. Flow_Start reports the counts, and
 * Save_ExecutableCommand writes a binary file built from COMMr. ThreadProc repeatedly polls
 * hPulGen.CheckExe through timer_sub, timer_sub_BLE or an inline loop and paints the current and
 * previous rows. The UI and this thread share flags such as FlowStop, StepFlag, TimerFlag,
 * NoHighlight, SelTag and RowIndexWork, and run-time code maps compiled entry n to grid row
 * (n+1)*2, so the check must run before it.
 */
using FTD2XX_NET;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Culc_PCL;
using System.Net.Sockets;


namespace MP_Builder
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns true when any compiled command needs input analysis: code 0x402 or 0x304, or a
        /// code-0 entry with an axis in mode 6. ret and Wret are zeroed here and only grow, with
        /// ErrorMess adding to ret. Rows are scanned from grid row 2 in three passes: labels,
        /// per-command checks, then compilation into COMMr.
        /// </summary>
        private bool Flow_ErrorCheck(ref int ret, ref int Wret)
        {
            int i;
            int j;
            int ts;
            bool keep_up;
            int no;
            int NESTC1;
            int NESTC2;
            int tg;
            int wcnt;

            bool inp_flag;
            bool mcod_flag;
            // Holds, per axis, the OPMODE of PATT rows already checked without error, in row
            // order; -1 means no PATT row above has set that axis. An INPUT 0x302 row therefore
            // only sees PATT rows above it. It is sized for four axes, matching the four explicit
            // tests at the 0x302 check.
            int[] a_OPMODE_start = new int[4] { -1, -1, -1, -1 };

            ret = 0; 		// ERROR COUNTER
            Wret = 0;		// WARNING COUNTER
            keep_up = true;
            inp_flag = false;

            // Cleared on every check so marks from an earlier run do not remain; the WAIT branch
            // below sets the registers it reads.
            for (ts = 0; ts < 256; ts++)
            {
                UseReg[ts] = false;
            }
            // ========================================================================
            //   ブロック使用数の計測
            // ========================================================================
            Copy_UseBlockNumber();

            // ========================================================================
            //  ラベル番地チェック
            // ========================================================================
            wcnt = 0;
            no = -1;
            for (i = 2; i < FlowChart.RowCount; i++)
            {
                no++;
                // Convert.ToInt32 turns a null Tag into 0, so a row without a Tag is read as tag
                // 0. Rows with negative tags, and tags whose ToolSel is negative, are skipped.
                tg = System.Convert.ToInt32(FlowChart[0, i].Tag);
                if (tg < 0)
                    continue;
                if (ToolSel[tg] < 0)
                    continue;

                if (LABEL_S[tg] != "")
                {
                    NESTC2 = 0;
                    // Linear search of the wcnt labels stored so far. On a match NESTC2 becomes
                    // -1, the first row keeps the label, and each later duplicate raises message
                    // 11.
                    for (ts = 0; ts < wcnt; ts++)
                    {
                        if (LABEL_S[tg] == LbelList[ts])
                        {
                            NESTC2 = -1;
                        }
                    }
                    if (NESTC2 == 0)
                    {
                        LbelList[wcnt] = LABEL_S[tg];
                        LabelLine[wcnt] = (i / 2) - 1;
                        wcnt++;
                    }
                    else
                    {												// ラベルの2重指定
                        ErrorMess(i, mess_str[Lng, 11], ref keep_up, ref ret);
                    }
                }
            }

            // ========================================================================
            //  使用軸の分析データ生成
            // ========================================================================
            hPulGen.InitAxis = 0;
            // Second pass. Unlike the label pass it skips rows marked Ignore, so ignored commands
            // are neither checked nor counted for registers or axes.
            for (i = 2; i < FlowChart.RowCount; i++)
            {
                tg = System.Convert.ToInt32(FlowChart[0, i].Tag);
                if (tg < 0)
                    continue;
                if (ToolSel[tg] < 0)
                    continue;
                if (Ignore[tg] == true)
                    continue;

                // Codes 257 and 258 read two registers, COMM[tg,1] and COMM[tg,2]; any other code
                // reads only COMM[tg,1]. The values index the 256-entry UseReg array, so they must
                // lie in 0..255.
                if (ToolSel[tg] == 0)
                {
                    // -------------------------
                    //   WAIT コマンド
                    // -------------------------
                    if ((COMM[tg, 0] == 257) || (COMM[tg, 0] == 258))
                    {
                        UseReg[(int)COMM[tg, 1]] = true;
                        UseReg[(int)COMM[tg, 2]] = true;
                    }
                    else
                    {
                        UseReg[(int)COMM[tg, 1]] = true;
                    }
                }

                // -------------------------
                //   JMP コマンド
                // -------------------------
                if (ToolSel[tg] == 1)
                {
                    // Low byte of the command code. Only modes 6 and 7 may name the row's own
                    // label; every other mode gets message RENV3 for that.
                    int JumMode = (COMM[tg, 0] & 0x00ff);

                    // **** ラベル指定の有無確認 ****
                    if (LABEL_J[tg] == "")
                    {												// JMPラベルなし
                        ErrorMess(i, mess_str[Lng, RENV2], ref keep_up, ref ret);
                    }
                    // **** 自身を指定していないか ****
                    else if ((LABEL_S[tg] == LABEL_J[tg]) && (JumMode != 6) && (JumMode != 7))
                    {						// 自身を指定は不可
                        ErrorMess(i, mess_str[Lng, RENV3], ref keep_up, ref ret);
                    }
                    else
                    {
                        // **** ジャンプ先のアドレスデータ設定（COMM[3]へ）****
                        NESTC2 = -1;
                        // Looks the target up in the label table from the first pass and stores
                        // its command line in COMM[tg,3]; for example, a label found on grid row
                        // 10 stores 4. With no match, COMM[tg,3] keeps its old value and message
                        // 14 is raised.
                        for (NESTC1 = 0; NESTC1 < wcnt; NESTC1++)
                        {
                            if (LbelList[NESTC1] == LABEL_J[tg])
                            {
                                COMM[tg, 3] = (ushort)LabelLine[NESTC1];
                                NESTC2 = 0;
                                break;
                            }
                        }
                        if (NESTC2 == -1)
                        {
                            ErrorMess(i, mess_str[Lng, 14], ref keep_up, ref ret);
                        }
                    }

                    // **** 過充電が動作して絶対横断が動かないことの確認 ****
                    if (((COMM[tg, 0] & 0x00ff) == 6) || ((COMM[tg, 0] & 0x00ff) == 7))
                    {  // 絶対横断 
                        int ichi = 0;
                        int reg = 0;
                        // SetJumpString2 splits COMM[tg,1] into a bit position ichi and a register
                        // reg. Check_PortIsIn is then asked about register reg+1 with mask 1<<ichi
                        // (ichi 3 gives 0x08), and a result of 1 is reported as message 80.
                        SetJumpString2((int)COMM[tg, 1], ref ichi, ref reg);
                        if (hPulGen.Check_PortIsIn((ushort)(reg + 1), (1 << ichi)) == 1)
                        {
                            ErrorMess(i, mess_str[Lng, 80], ref keep_up, ref ret);
                        }
                    }
                }


                if (ToolSel[tg] == 2)
                {
                    // -------------------------
                    //   INPUT コマンド
                    // -------------------------
                    // MCOD待ちなのに ポートの情報がなければ・・・
                    if (COMM[tg, 0] == 0x302)
                    {
                        // For code 0x302 the row passes only when at least one PATT row above set
                        // an axis and every set axis among the first AxisConts has mode 5. For
                        // example, {5,-1,-1,-1} passes, while {5,2,-1,-1} and all -1 both give
                        // message 65.
                        mcod_flag = false;
                        for (ts = 0; ts < hPulGen.AxisConts; ts++)
                        {
                            if ((a_OPMODE_start[ts] != 5) && (a_OPMODE_start[ts] != -1))
                            {
                                mcod_flag = true;
                            }
                        }
                        if ((a_OPMODE_start[0] == -1) && (a_OPMODE_start[1] == -1) && (a_OPMODE_start[2] == -1) && (a_OPMODE_start[3] == -1))
                        {
                            mcod_flag = true;
                        }
                        if (mcod_flag == true)
                        {
                            ErrorMess(i, mess_str[Lng, 65], ref keep_up, ref ret);
                        }
                    }

                    if ((COMM[tg, 0] & 0x00ff) == 0x05)
                    {
                        // 一度COD変化監視モードにして、監視を行う
                        bool mem = ProFlag;
                        // ProFlag is forced true only while CheckInputPortVariation runs and is
                        // then restored, so the caller's setting is kept. A negative result gives
                        // message 161.
                        ProFlag = true;
                        int w = CheckInputPortVariation(tg);
                        if (w < 0)
                        {
                            ErrorMess(i, mess_str[Lng, 161], ref keep_up, ref ret);
                        }
                        ProFlag = mem;    // 戻しておく
                    }
                }

                // -------------------------
                //   PATT コマンド
                // -------------------------
                if (ToolSel[tg] == 3)
                {
                    // A COMM[tg,3] of 0 means a single pattern. Any other value is one more than
                    // the index of a multiple-operation entry in UseAxisInfo_D.
                    if (COMM[tg, 3] == 0)
                    {
                        int cd = 0;
                        // AxisUse[tg] holds an axis bit mask in its low bits. It is merged into
                        // InitAxis and shifted right once per axis, so bit 0 always tests the
                        // current axis.
                        int can = AxisUse[tg];
                        hPulGen.InitAxis = hPulGen.InitAxis | can;
                        for (int axisNo = 0; axisNo < hPulGen.AxisConts; axisNo++)
                        {
                            if ((can & 0x1) == 1)
                            {
                                hPulGen.SelAxis = axisNo;
                                // CulcRegs computes for hPulGen.SelAxis and leaves a result code
                                // in ErrorType[tg]. Codes 1001 to 1010 map to message 15 and
                                // 101001 to message 76; any other code is not treated as an error.
                                hPulGen.CulcRegs(this, tg);
                                switch (ErrorType[tg])
                                {
                                    case 1001:
                                    case 1002:
                                    case 1003:
                                    case 1004:
                                    case 1005:
                                    case 1006:
                                    case 1007:
                                    case 1008:
                                    case 1009:
                                    case 1010:
                                        ErrorMess(i, mess_str[Lng, 15], ref keep_up, ref ret);
                                        cd = 1;
                                        break;
                                    case 101001:
                                        ErrorMess(i, mess_str[Lng, 76], ref keep_up, ref ret);
                                        cd = 1;
                                        break;
                                }
                                if (cd > 0)
                                {
                                    // On the first failing axis, its number is stored in bits 8 to
                                    // 11 of AxisUse and the axis loop stops. For example, mask 0x5
                                    // failing on axis 2 gives (0x5 & 0x7ffff0ff) | 0x200 = 0x205.
                                    AxisUse[tg] = (AxisUse[tg] & 0x7ffff0ff) | (axisNo << 8);
                                    break;
                                }
                                else
                                {
                                    // Only axes computed without error record their mode for the
                                    // later INPUT 0x302 check.
                                    a_OPMODE_start[axisNo] = OPMODE[tg, axisNo];
                                }
                            }
                            can = can >> 1;
                        }
                    }
                    else
                    {
                        bool flags, flags2;
                        flags = false;
                        flags2 = false;
                        // The entry is created and checked first, then deployed with the same
                        // UseAxisInfo_D element. flags adds error 87, while flags2 only increments
                        // Wret and shows no message.
                        Cleate_MultipleOperation(tg, ref flags, ref flags2);
                        MultipleOperations_Deployment(tg, UseAxisInfo_D[(int)COMM[tg, 3] - 1]);

                        if (flags == true)
                        {            // MPA設定間違い　
                            ErrorMess(i, mess_str[Lng, 87], ref keep_up, ref ret);
                        }
                        if (flags2 == true)
                        {            // MPA設定キャパオーバー
                            Wret++;
                        }
                    }
                }

                // -------------------------
                //   OPE コマンド
                // -------------------------
                if (ToolSel[tg] == 4)
                {
                    // Check_PortIsIn returns a set of axis bits, bit 0 for X through bit 3 for U.
                    // Each set bit adds a prefix, so 0x5 yields "X:Z:" before message 42. A result
                    // of zero or below gives no message.
                    int regNo = hPulGen.Check_PortIsIn(COMM[tg, 2], COMM[tg, 1]);
                    if (regNo > 0)
                    {
                        string msg = "";
                        if ((regNo & 0x1) != 0)
                            msg += "X:";
                        if ((regNo & 0x2) != 0)
                            msg += "Y:";
                        if ((regNo & 0x4) != 0)
                            msg += "Z:";
                        if ((regNo & 0x8) != 0)
                            msg += "U:";
                        msg += mess_str[Lng, 42];
                        ErrorMess(i, msg, ref keep_up, ref ret);
                    }
                }
            }
            // ********************************
            //   2017/09/04  軸使用CHECK
            // ********************************
            hPulGen.OTH_FlChangeCheck(this, ref keep_up, ref ret, ref Wret);

            // ==========================================================
            //   背景色反映させるためにブロック数の抽出をやる
            // ==========================================================
            Copy_UseBlockNumber();



            // ========================================================================
            //  コマンドデータブロックを初期化する。
            // ========================================================================
            i = 2;
            no = 0;
            // Third pass, where no is the next COMMr slot. Every row that passes the tag tests
            // takes a slot, ignored rows included, so ignored commands keep their place in the
            // sequence.
            for (i = 2; i < FlowChart.RowCount; i++)
            {
                tg = System.Convert.ToInt32(FlowChart[0, i].Tag);
                if (tg < 0)
                    continue;
                if (ToolSel[tg] < 0)
                    continue;

                if (Ignore[tg] == false)
                {
                    // Copies the row directly unless its code is 0 and COMM[tg,3] is nonzero,
                    // meaning a code-0 row that refers to a multiple-operation entry; such rows
                    // are expanded in the else branch instead.
                    if ((COMM[tg, 0] != 0) || ((COMM[tg, 0] == 0) && (COMM[tg, 3] == 0)))
                    {
                        COMMr[no, 0] = COMM[tg, 0];

                        // ********************************
                        //   2017/09/04  分析機能求め
                        // ********************************
                        if ((COMMr[no, 0] == 0x402) || (COMMr[no, 0] == 0x304) ||
                                (checkAnalysisMode(no, tg) == true))
                        {
                            inp_flag = true;
                        }

                        COMMr[no, 1] = COMM[tg, 1];
                        COMMr[no, 2] = COMM[tg, 2];
                        COMMr[no, 3] = COMM[tg, 3];

                        ROWr[no] = i;
                        TAGr[no] = tg;

                        Debug_r[no] = Debug[tg];

                        for (j = 0; j < 4; j++)
                        {
                            OPMODEr[no, j] = (ushort)OPMODE[tg, j];
                        }
                    }
                    else
                    {
                        // MultipleOperations_Alignment takes no by reference and may move it. The
                        // decrement cancels the no++ at the end of the loop, so the next row
                        // starts right after whatever it placed. These rows also add their axes to
                        // InitAxis, which the checking pass does only for single patterns.
                        MultipleOperations_Alignment(ref no, tg, i);
                        no--;
                        hPulGen.InitAxis = hPulGen.InitAxis | AxisUse[tg];
                    }
                }
                else
                {
                    // Ignored rows keep their slot with the 0xfffe marker so later entries do not
                    // shift.
                    COMMr[no, 0] = 0xfffe;
                }
                no++;
            }
            // 0xffff ends the table for loops such as DispChangeReg, and COMMrCnt counts the
            // entries without it. COMMr needs room for this marker one slot past the last entry.
            COMMr[no, 0] = 0xffff;
            COMMrCnt = no;
            TestOutPut();

            return inp_flag;
        }

        /// <summary>
        /// Only builds and checks the entry; the caller deploys it afterwards with the same
        /// UseAxisInfo_D element. COMM[tags,3] is one-based, so a value of 1 selects entry 0.
        /// hMSP.GoFlag is set only when hMSP exists.
        /// </summary>
        private void Cleate_MultipleOperation(int tags, ref bool error, ref bool warning)
        {
            if (hMSP != null)
                hMSP.GoFlag = true;

            // ***********************************************************
            //   MPA生成本体の呼び出し
            // ***********************************************************
            int tagNo = (int)COMM[tags, 3] - 1;           // TAG番号
            int asisInfo = UseAxisInfo_D[tagNo];        // 軸情報

            Cleate_MSP(tagNo, asisInfo);

            ErrorCheck_MultipleOperation(ref error, ref warning, asisInfo);
        }

        /// <summary>
        /// Returns true only when compiled entry Vtag has code 0 and some axis below
        /// hPulGen.AxisConts has mode 6 in row tag. The code test does not depend on the axis, so
        /// for any nonzero code the loop changes nothing and false is returned.
        /// </summary>
        private bool checkAnalysisMode(int Vtag, int tag)
        {

            bool Using_flag;
            int tagAx;
            Using_flag = false;

            for (tagAx = 0; tagAx < hPulGen.AxisConts; tagAx++)
            {
                if (COMMr[Vtag, 0] == 0)
                {
                    if (OPMODE[tag, tagAx] == 6)
                    {    // MCOD
                        Using_flag = true;
                        break;
                    }
                }
            }
            return Using_flag;
        }

        /// <summary>
        /// Clears lv_Message, runs the check with the caller's counters, appends the totals and
        /// scrolls to the last line. The return value is Flow_ErrorCheck's analysis flag.
        /// </summary>
        private bool Flow_Start(ref int errc, ref int warc)
        {
            bool FlowFlag;

            lv_Message.Items.Clear();
            lv_Message.Items.Add("<<< Flow check Start >>>");
            FlowFlag = Flow_ErrorCheck(ref errc, ref warc);
            lv_Message.Items.Add("===========================");
            lv_Message.Items.Add("Error   = " + errc.ToString());
            lv_Message.Items.Add("Warning = " + warc.ToString());
            lv_Message.Items.Add("===========================");
            lv_Message.Items.Add("<<< Flow check End >>>");
            lv_Message.Items.Add("-----------------------------------");
            lv_Message.EnsureVisible(lv_Message.Items.Count - 1);

            return FlowFlag;
        }

        /// <summary>
        /// Writes ecf_name, replacing any existing file, in this order: a header string; allr
        /// (entry count) and regr (code-0 count) as uint; "COMM" followed by four values per entry;
        /// "REG" followed by 4 by 15 PCL_REG_D values per code-0 entry; then "END". BinaryWriter
        /// length-prefixes the strings. Every loop stops at the first ToolSel of -1, so the REG
        /// section holds exactly regr blocks and a reader can size both sections from the two
        /// counts.
        /// </summary>
        private void Save_ExecutableCommand()
        {
            int i, j, k;
            uint allr, regr;
            DateTime dt = DateTime.Now;

            allr = 0;
            regr = 0;

            for (i = 0; ToolSel[i] != -1; i++)
            {
                allr++;
                if (COMMr[i, 0] == 0)
                {
                    regr++;
                }
            }

            FileStream array_f = new FileStream(ecf_name, FileMode.Create);
            BinaryWriter arrayw = new BinaryWriter(array_f);


            // dt.ToString() follows the current culture, so the header text depends on the
            // machine's settings.
            arrayw.Write("Motion Pattern Builder   ( for ******* ) Ver." + Ver + ":" + dt.ToString());
            arrayw.Write(allr);
            arrayw.Write(regr);
            arrayw.Write("COMM");
            for (i = 0; ToolSel[i] != -1; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    arrayw.Write(COMMr[i, j]);
                }
            }

            arrayw.Write("REG");
            for (i = 0; ToolSel[i] != -1; i++)
            {
                if (COMMr[i, 0] == 0)
                {
                    for (j = 0; j < 4; j++)
                    {
                        for (k = 0; k < 15; k++)
                        {
                            arrayw.Write(PCL_REG_D[i, j, k]);
                        }
                    }
                }
            }
            arrayw.Write("END");

            arrayw.Close();
            array_f.Close();
            arrayw.Dispose();
            array_f.Dispose();
        }

        /// <summary>
        /// Above 0xffff (for example 0x10000) sets R_OVER, exactly 0 sets R_ZERO, and anything
        /// else, negatives included, clears both.
        /// </summary>
        void OverCheck(int wr1)
        {
            if (wr1 > 0xffff)
            {
                R_OVER = true;
                R_ZERO = false;
            }
            else
            {
                if (wr1 == 0)
                {
                    R_OVER = false;
                    R_ZERO = true;
                }
                else
                {
                    R_OVER = false;
                    R_ZERO = false;
                }
            }
        }

        /// <summary>
        /// Low-side counterpart of OverCheck: below 0 sets the same R_OVER flag, 0 sets R_ZERO, and
        /// any positive value, even one above 0xffff, clears both.
        /// </summary>
        void UnderCheck(int wr1)
        {
            if (wr1 < 0)
            {
                R_OVER = true;
                R_ZERO = false;
            }
            else
            {
                if (wr1 == 0)
                {
                    R_OVER = false;
                    R_ZERO = true;
                }
                else
                {
                    R_OVER = false;
                    R_ZERO = false;
                }
            }
        }

        /// <summary>
        /// Busy-waits until GetTime() reaches start plus TimeValue, and returns at once for 0.
        /// TimerFlag equal to RENV2, or FlowStop, ends the wait early and clears TimerFlag. The sum
        /// is unsigned, so if it wraps past uint.MaxValue the target is small and the loop ends
        /// after one pass.
        /// </summary>
        public void HighPrecisionWaitTime(uint TimeValue)
        {
            uint dt;
            uint dtc = 0;
            int Weight;

            if (TimeValue == 0)
                return;

            // ***** 高精度の時間待ち *****
            Weight = 0;
            dt = GetTime() + TimeValue;
            do
            {
                if ((TimerFlag == RENV2) || (FlowStop == true))
                {
                    TimerFlag = 0;
                    break;
                }

                // Every 1001 iterations the remaining time dt - dtc is drawn unless DoNotHighlight
                // is checked, TimerFlag_port is set to 10 and pending window messages are
                // processed. This keeps the UI responsive and lets it set the stop flags.
                Weight++;
                if (Weight > 1000)
                {
                    if (DoNotHighlight.Checked == false)
                    {
                        WaitTextDraw((int)(dt - dtc));
                    }
                    TimerFlag_port = 10;
                    Application.DoEvents();
                    Weight = 0;
                }

                dtc = GetTime();
            } while (dtc < dt);
        }

        /// <summary>
        /// Only when StTimeEx[Wait_Now,0] equals uint.MaxValue is the shared stopwatch ssw
        /// restarted from zero and true returned; otherwise ssw keeps running from its earlier
        /// start.
        /// </summary>
        public bool CheckWaitFirst(int Wait_Now)
        {
            bool FlagRet = false;

            if (StTimeEx[Wait_Now, 0] == uint.MaxValue)
            {
                FlagRet = true;
                ssw.Reset();
                ssw.Start();
            }

            return (FlagRet);
        }

        /// <summary>
        /// Spins until ssw has run for StTimeEx[Wait_Now,1] milliseconds, ending early on TimerFlag
        /// RENV2 or FlowStop. Weight starts at the full wait, so waits of 150 ms or less draw
        /// nothing, and longer ones redraw the remaining time until it drops to 150 or below; a
        /// 1000 ms wait shows roughly 1000 down to 151.
        /// </summary>
        public void HighPrecisionWaitTime_3(int Wait_Now)
        {
            int Weight;
            Weight = (int)(StTimeEx[Wait_Now, 1]);

            TimeSpan ts = ssw.Elapsed;
            while (ts.TotalMilliseconds < StTimeEx[Wait_Now, 1])
            {
                if ((TimerFlag == RENV2) || (FlowStop == true))
                {
                    TimerFlag = 0;
                    break;
                }

                if (Weight > 150)
                {

                    int t1, r2;
                    t1 = SelTag;
                    r2 = RowIndexWork;
                    // WaitTextDraw works on SelTag and RowIndexWork, so both are pointed at the
                    // waiting command (through CommLoopWaitEx into TAGr and ROWr) and restored
                    // afterwards.
                    SelTag = TAGr[CommLoopWaitEx[Wait_Now]];
                    RowIndexWork = ROWr[CommLoopWaitEx[Wait_Now]];
                    Weight = (int)(StTimeEx[Wait_Now, 1] - ts.TotalMilliseconds);
                    WaitTextDraw(Weight);
                    SelTag = t1;
                    RowIndexWork = r2;

                    CheckWindowsEvent();
                }
                ts = ssw.Elapsed;
            }
            // The stopwatch is stopped and cleared here, so the next timed wait relies on
            // CheckWaitFirst to start it again.
            ssw.Stop();
            ssw.Reset();
            // Waits long enough to have shown a countdown get a final WaitTextDraw(-1) on the same
            // command.
            if (StTimeEx[Wait_Now, 1] > 150)
            {
                int t1, r2;
                t1 = SelTag;
                r2 = RowIndexWork;
                SelTag = TAGr[CommLoopWaitEx[Wait_Now]];
                RowIndexWork = ROWr[CommLoopWaitEx[Wait_Now]];
                WaitTextDraw(-1);
                SelTag = t1;
                RowIndexWork = r2;
            }
        }



        /// <summary>
        /// Enables or disables the editing controls together, with b_go and p_TimeUp hidden rather
        /// than disabled. StepExeCheck calls it with false while paused and with true when
        /// resuming.
        /// </summary>
        void BreakTabSet(bool flag)
        {
            lv_Message.Enabled = flag;
            t_comnt.Enabled = flag;
            t_label.Enabled = flag;
            tab_reg.Enabled = flag;
            tab_jmp.Enabled = flag;
            tab_wait.Enabled = flag;
            cb_use.Enabled = flag;
            t_PRFH.Enabled = flag;
            t_PRFL.Enabled = flag;
            t_PRMV.Enabled = flag;
            t_UpTime.Enabled = flag;
            t_DwTime.Enabled = flag;
            cb_cw.Enabled = flag;
            cb_OpeMode.Enabled = flag;
            b_go.Visible = flag;
            cb_PatMode.Enabled = flag;
            t_PRMV_sub.Enabled = flag;
            l_PRMV_sub.Enabled = flag;
            p_Tolerance.Enabled = flag;
            p_TimeUp.Visible = flag;
            tab_oth.Enabled = flag;
            tab_non.Enabled = flag;
        }

        /// <summary>
        /// Pauses before compiled entry ComLoop when step mode is on, or when bit 0 of its Debug
        /// value is set, breakpoints are not disabled and the row is not ignored. It returns 1 when
        /// the pause ends with StepFlag 2, which also clears FlowStop, and 0 otherwise, including
        /// when there is no pause.
        /// </summary>
        int StepExeCheck(int ComLoop)
        {
            int RetParam;
            int sTag = TAGr[ComLoop];
            RetParam = 0;
            bool BreakDebugFlag = false;

            if (((Debug[sTag] & 1) == 1) && (DisableBreakpoints.Checked == false) && (Ignore[sTag] == false))
            {
                BreakDebugFlag = true;
            }

            if ((stepExeToolStripMenuItem.Checked == true) || BreakDebugFlag)
            {
                bool z1;
                z1 = NoHighlight;
                NoHighlight = false;										// 背景色ドットはオフットする

                // Converts the entry to a grid row: entry 0 is row 2 and entry 3 is row 8.
                BreakRow = (ComLoop + 1) * 2;
                BreakTabSet(false);

                // MAX_LNG acts as a sentinel: messages are pumped until other code changes
                // TimerFlag or sets StepFlag.
                TimerFlag = MAX_LNG;
                do
                {
                    Application.DoEvents();
                    if (StepFlag != 0)
                    {
                        break;
                    }
                } while (TimerFlag == MAX_LNG);

                FlowChart.Enabled = true;
                bt_start.Enabled = true;
                NextStepActive = false;
                // Waits for StepFlag to become nonzero. The row is painted violet and scrolled
                // into view only on the first pass, and when hCounter exists each pass also waits
                // for TimerFlag to leave 3020.
                while (StepFlag == 0)
                {
                    TimerFlag_port = 10;
                    CheckWindowsEvent();
                    if (NextStepActive == false)
                    {
                        NextStepActive = true;
                        PaintCell(BreakRow, Color.Violet, RENV6);
                        if (FlowChart[0, BreakRow].Displayed == false)
                        {
                            FlowChart.FirstDisplayedScrollingRowIndex = BreakRow;
                        }
                    }
                    if (hCounter != null)
                    {
                        TimerFlag = 3020;
                        do
                        {
                            CheckWindowsEvent();
                        } while (TimerFlag == 3020);
                    }
                }

                // Restores the row colour from the highlight setting saved in z1: white when
                // highlighting was off, otherwise gold, or light cyan when UsePreregister is
                // checked.
                NextStepActive = true;
                FlowChart.Enabled = false;
                BreakTabSet(true);
                if (z1 == true)
                {
                    PaintCell(BreakRow, Color.White, RENV6);
                }
                else
                {
                    if (UsePreregister.Checked == false)
                    {
                        PaintCell(BreakRow, Color.Gold, RENV6);
                    }
                    else
                    {
                        PaintCell(BreakRow, Color.LightCyan, RENV6);
                    }
                }
                CheckWindowsEvent();
                NoHighlight = z1;
                BreakRow = -10;
                if (StepFlag == 2)
                {
                    RetParam = 1;
                    FlowStop = false;
                }
                // StepFlag is cleared so the next StepExeCheck waits again.
                StepFlag = 0;
                bt_start.Enabled = false;

                CheckWindowsEvent();
            }
            return RetParam;
        }

        private void message_test(string str)
        {
            lv_Message.Items.Add(str);
        }

        /// <summary>
        /// Colours the most recent item, so it must follow a message add; on an empty list,
        /// indexing Count-1 throws.
        /// </summary>
        private void message_color_test(Color col)
        {
            lv_Message.Items[lv_Message.Items.Count - 1].ForeColor = col;
            lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
        }

        /// <summary>
        /// Invoke runs message_test on the form's UI thread and blocks until it finishes, which
        /// lets ThreadProc and its helpers write to lv_Message.
        /// </summary>
        private void test_mess(string str)
        {
            this.Invoke(new Action<string>(message_test), str);

        }

        private void test_color_mess(Color col)
        {
            this.Invoke(new Action<Color>(message_color_test), col);
        }

        private void bt_start_en(bool enf)
        {
            bt_start.Enabled = enf;
        }

        /// <summary>
        /// One poll step for BLE stage 11. The ref parameters live in ThreadProc and carry state
        /// between calls: Z1 holds the saved NoHighlight, NowF and PreF the grid rows painted as
        /// current and previous, DispWait the row showing a wait countdown, and times that wait's
        /// length. hPulGen.CheckExe supplies id1, an index into COMMr, and id2 and id3, which are
        /// grid rows.
        /// </summary>
        private void timer_sub_BLE(ref bool Z1, ref int NowF, ref int PreF, ref int PreF_ble, ref int DispWait, ref uint times)
        {
            int id1 = -1;       // これから実行するINDEX
            int id2 = -1;       // 今実行しているINDEX
            int id3 = -1;       // 一つ前に実行したINDEXを探す（色を消すため）
            int RetFlag;
            bool ChangeFlag = false;
            uint mems = 0;

            // On a stop request the flags are cleared, CheckExe is called once and the log file is
            // closed, all before the regular poll below.
            if (FlowStop == true)       // 一時停止を受けた場合は、タイマーを停止させる
            {
                FlowStop = false;
                StepFlag = 0;
                TimerFlag = 0;
                hPulGen.CheckExe(this, ref id1, ref id2, ref id3, ref WifiStart, ref mems);
                LogFileClose();
            }

            id2 = -1;
            id3 = -1;

            RetFlag = hPulGen.CheckExe(this, ref id1, ref id2, ref id3, ref WifiStart, ref mems);
            DispChangeReg();                    // レジスタ変化点チェック

            // 101 saves NoHighlight into Z1 and forces highlighting on, and a RetFlag of 100
            // restores it from Z1, so both must come from the same run.
            if (WifiStart == 101)
            {
                WifiStart = 0;
                Z1 = NoHighlight;
                NoHighlight = false;            // WaterFallモードは中で毎回ラインを描くのは処理できない
                test_mess("START of frow color ----------------");
            }

            if (WifiStart == 103)
            {                // Break時の再起動だった場合は、開始時の処理を行わない
                WifiStart = 0;
                test_mess("Break re-start ----------------");
            }

            // End of flow: the thread loop stops, highlighted rows go white, and a pending
            // countdown row gets its full wait time redrawn. WifiStart returns to -1, so
            // ThreadProc takes the timer_sub path again if BLE_Stage is 0.
            if (RetFlag == 100)
            {
                ThreadRunning = false;
                NoHighlight = Z1;               // ハイライトのデフォルト値を戻す
                if (NowF > -1)
                {
                    PaintCell(NowF, Color.White, 0);
                    NowF = -1;
                }
                if (PreF > -1)
                {
                    PaintCell(PreF, Color.White, 0);
                    PreF = -1;
                }

                if (DispWait >= 0)
                {
                    RowIndexWork = DispWait;
                    WaitTextDraw_real((int)(times));
                    DispWait = -1;
                }

                test_mess("END of frow color ----------------");
                WifiStart = -1;         // 通信FLOW終了発生
                LogFileClose();

            }
            else
            {
                // While BreakWifi is 1 the start button is enabled, through Invoke when called
                // from the worker thread.
                if (BreakWifi == 1)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new Action<bool>(bt_start_en), true);
                    }
                    else
                    {
                        bt_start.Enabled = true;
                    }
                }

                // ********************************************************************
                //  WAIT>ポートセット　時間差モードがあるので、それは別処理となる
                // ********************************************************************
                if ((id1 >= 0) && (id2 == id3))
                {
                    if ((COMMr[id1, 0] == 0x301) || (COMMr[id1, 0] == 0x300))
                    {
                        uint memt;
                        uint memts;
                        memt = ((uint)(COMMr[id1, 1]));
                        memts = ((uint)(COMMr[id1, 2])) << 16;
                        times = (memts & 0xffff0000) | (memt & 0xffff);    // ｒ０はWAIT時間だ
                        RowIndexWork = id2;
                        SelTag = id1;
                        WaitTextDraw_real((int)(times - mems));
                        ChangeFlag = true;
                        DispWait = id2;
                        // The row goes gold only when it is not already current and some time
                        // remains, that is, when times differs from mems.
                        if ((NowF != id2) && (times != mems))
                        {
                            if (id2 >= 0)
                            {
                                NowF = id2;
                                PaintCell(id2, Color.Gold, 0);
                            }
                        }
                    }
                    else
                    {
                        // When the current command is not a wait, any countdown still shown is
                        // finished by drawing the full time, and the gold row is cleared.
                        if (DispWait >= 0)
                        {
                            RowIndexWork = DispWait;
                            WaitTextDraw_real((int)(times));
                            ChangeFlag = true;
                            DispWait = -1;
                            if (NowF >= 0)
                            {
                                PaintCell(NowF, Color.White, 0);
                                NowF = -1;
                            }
                        }
                    }
                }
                // ******************************************************
                //  現在位置の表示　id1の対処のため、行では別処理だが、ここでやります。
                // ******************************************************
                if ((NowF > -1) && (NowF != id2) && (id2 != id3))
                {
                    PaintCell(NowF, Color.White, 0);
                    NowF = -1;
                    ChangeFlag = true;
                }
                if ((PreF > -1) && (PreF != id3))
                {
                    PaintCell(PreF, Color.White, 0);
                    PreF = -1;
                    ChangeFlag = true;
                }

                // *****************************************
                // 各コマンドをRUNで処理するか、一時停止で処理するか
                // *****************************************
                if (BreakWifi == 0)
                {     /// ブレイク中は、1つ前と次を表示する

                    // On leaving a break, NowF is transformed before being painted white; a NowF
                    // of 10 becomes -(10 + 100000) = -100010.
                    if (BreakNow == true)
                    {			/// １つ前は１００００を足しておく。
                        NowF = NowF + 100000;
                        NowF = NowF * -1;
                        PaintCell(NowF, Color.White, 0);
                        BreakNow = false;
                    }

                    // Only rows above 2 are considered, and only when compiled entry (id2/2)-1 has
                    // code 0; id2 of 8 checks entry 3. Rows of other commands are not painted sky
                    // blue in this path.
                    if (id2 > 2)
                    {			// 2は削除します。
                        if ((id2 > -1) && (NowF != id2) && (id2 != id3) && (COMMr[(id2 / 2) - 1, 0] == 0))
                        {
                            PaintCell(id2, Color.SkyBlue, 0);
                            NowF = id2;
                            ChangeFlag = true;
                        }
                    }
                    // The previous row is painted gold. If it is also the current row, NowF is
                    // dropped so that row is not cleared as an old current row on the next poll.
                    if ((id3 > -1) && (PreF != id3))
                    {
                        PaintCell(id3, Color.Gold, 0);

                        PreF = id3;

                        if (id3 == NowF)
                        {  //　NOWとPREが同じになったら、NOWを消す
                            NowF = -1;
                        }
                        ChangeFlag = true;
                    }
                    CheckDisplayd(NowF);
                }
                else
                {
                    // While broken, the first poll paints id3 white and id2 violet and sets
                    // BreakNow; later polls repaint only when id2 moves.
                    if (BreakNow == false)
                    {
                        PaintCell(id3, Color.White, 0);
                        PaintCell(id2, Color.Violet, 0);
                        NowF = id2;
                        BreakNow = true;
                        ChangeFlag = true;
                        CheckDisplayd(NowF);
                    }
                    else
                    {
                        if (NowF != id2)
                        {
                            PaintCell(NowF, Color.White, 0);
                            PaintCell(id2, Color.Violet, 0);
                            NowF = id2;
                            ChangeFlag = true;
                            CheckDisplayd(NowF);
                        }
                    }
                }
                // Messages are pumped only when a cell changed.
                if (ChangeFlag)
                {
                    Application.DoEvents();
                    ChangeFlag = false;
                }
            }
        }

        /// <summary>
        /// Applies pending register and origin-analysis events. A register change is shown on every
        /// compiled command whose high byte is 0x01 (codes 0x0100 to 0x01ff) and whose first field
        /// names that register. REG is written only at the first such command, so with no match REG
        /// keeps its old value. RegChangeNum is reset to -1 so each change is processed once.
        /// </summary>
        private void DispChangeReg()
        {
            bool firstChange = true;
            int sTag;
            if (RegChangeNum >= 0)
            {
                sTag = SelTag;
                for (int ComNo = 0; COMMr[ComNo, 0] != 0xffff; ComNo++)
                {
                    if ((COMMr[ComNo, 0] & 0xff00) == 0x0100)
                    {
                        if (COMMr[ComNo, 1] == RegChangeNum)
                        {

                            if (firstChange)
                            {
                                firstChange = false;
                                REG[RegChangeNum] = (ushort)RegChangeValue;
                            }
                            // RegTextDraw works on RowIndexWork and SelTag; SelTag is saved before
                            // the loop and restored after it.
                            RowIndexWork = (ComNo + 1) * 2;
                            SelTag = TAGr[ComNo];
                            RegTextDraw();
                        }

                    }
                }
                SelTag = sTag;
                RegChangeNum = -1;
            }

            // Origin analysis for grid row OrgChkPoint and axis OrgChkJk. A negative Tag on that
            // row skips the analysis, but SelTag is still restored and OrgAnaNum reset to -1, so
            // each request is handled once.
            if (OrgAnaNum >= 0)
            { // 原点分析

                int sTag2 = SelTag;

                SelTag = System.Convert.ToInt32(FlowChart[0, OrgChkPoint].Tag);
                if (SelTag >= 0)
                {
                    Log4ExcelFileOpen_ble(SelTag);

                    int MonitorTolerance = ToleranceValue;

                    string[] axs = { " X-axis ", " Y-axis ", " Z-axis ", " U-axis " };

                    string msgs = "";

                    bool first_msg = true;
                    Int32 Result1, Result2;

                    // A heading is printed for a new row. It is printed again when the same axis
                    // of the same row reports twice, which also clears all four axis flags; on one
                    // row, X then Y prints it once, and a second X prints it again.
                    if (OrgChkPoint == OrgChkPoint_Pre)
                    {
                        first_msg = false;
                        for (int axs_c = 0; axs_c < 4; axs_c++)
                        {
                            if (OrgChkJkUse[axs_c] == true)
                            {
                                if (axs_c == OrgChkJk)
                                {
                                    first_msg = true;
                                    OrgChkJkUse[0] = false;
                                    OrgChkJkUse[1] = false;
                                    OrgChkJkUse[2] = false;
                                    OrgChkJkUse[3] = false;
                                    break;
                                }
                            }
                        }
                    }

                    if (first_msg == true)
                    {
                        LogWriteSub("\r\n==============================================================================");
                        LogWriteSub(mess_str[Lng, 66] + " : " + Comnt[SelTag]);

                        test_mess("");
                        test_mess(mess_str[Lng, 66] + " : " + Comnt[SelTag]);
                        test_color_mess(Color.DodgerBlue);
                        OrgChkPoint_Pre = OrgChkPoint;
                    }

                    OrgChkJkUse[OrgChkJk] = true;
                    // Result1 is register 0 of the axis minus AnalysisPositioning, and Result2 is
                    // its distance from OrgAnaValue. An OrgAnaValue of 0xffff instead reports
                    // message 75 and records the row in ErrOrgNum.
                    Result1 = (Int32)PCL_REG_D[SelTag, OrgChkJk, 0] - (int)AnalysisPositioning;         // 計測原点値

                    Result2 = Result1 - OrgAnaValue;
                    if (OrgAnaValue == 0xffff)
                    {
                        test_mess(axs[OrgChkJk] + mess_str[Lng, 75]);

                        test_color_mess(Color.Tomato);
                        ErrOrgNum = OrgChkPoint;
                    }
                    else
                    {
                        // With a tolerance of 3, a Result2 of 5 is above the band (messages 68 and
                        // 71), -5 is below it (69 and 72, shown as 5), and 2 is within it. Within
                        // the band, exactly 0 gives messages 67 and 70 and any other value gives
                        // 159 and 160 with the tolerance. R_OVER is set only for the below case,
                        // and R_ZERO for every result within the band.
                        if ((Result2 - MonitorTolerance) > 0)
                        {
                            R_OVER = false;
                            R_ZERO = false;
                            msgs = axs[OrgChkJk] + "\r\n " + mess_str[Lng, 68] + "\r\n             " + mess_str[Lng, 74] + OrgAnaValue.ToString() + mess_str[Lng, 73] +
                                                                  "  ( " + Result2.ToString() + mess_str[Lng,73] + mess_str[Lng,71] + ")";

                            test_mess(axs[OrgChkJk] + mess_str[Lng, 74] + OrgAnaValue.ToString() + mess_str[Lng, 73] + " ( " + Result2.ToString() + mess_str[Lng, 73] + mess_str[Lng, 71] + ")");

                            test_color_mess(Color.Tomato);
                        }
                        else if ((Result2 + MonitorTolerance) < 0)
                        {
                            R_OVER = true;
                            R_ZERO = false;
                            msgs = axs[OrgChkJk] + "\r\n " + mess_str[Lng, 69] + "\r\n             " + mess_str[Lng, 74] + OrgAnaValue.ToString() + mess_str[Lng, 73] +
                                                                  "  ( " + (Result2 * -1).ToString() + mess_str[Lng, 73] + mess_str[Lng, 72] + ")";

                            test_mess(axs[OrgChkJk] + mess_str[Lng, 74] + OrgAnaValue.ToString() + mess_str[Lng, 73] + " ( " + (Result2 * -1).ToString() + mess_str[Lng, 73] + mess_str[Lng, 72] + ")");
                            test_color_mess(Color.Tomato);
                        }
                        else
                        {
                            if (Result2 == 0)
                            {
                                R_OVER = false;
                                R_ZERO = true;
                                msgs = axs[OrgChkJk] + "\r\n " + mess_str[Lng, 67] + "\r\n             " + mess_str[Lng, 74] + OrgAnaValue.ToString() + mess_str[Lng, 73];

                                test_mess(axs[OrgChkJk] + mess_str[Lng, 74] + OrgAnaValue.ToString() + mess_str[Lng, 73] + " ( " + mess_str[Lng, 70] + ")");
                            }
                            else
                            {
                                R_OVER = false;
                                R_ZERO = true;

                                msgs = axs[OrgChkJk] + "\r\n " + mess_str[Lng, 159] + "\r\n             " + mess_str[Lng, 74] + OrgAnaValue.ToString() + mess_str[Lng, 73];

                                test_mess(axs[OrgChkJk] + mess_str[Lng, 74] + OrgAnaValue.ToString() + mess_str[Lng, 73] + " ( " + mess_str[Lng, 160] +MonitorTolerance.ToString() + ")");
                            }
                            test_color_mess(Color.DodgerBlue);
                        }
                    }
                    // Both logs are written for every analysed value, and the spreadsheet log is
                    // closed even when the row had no valid tag.
                    Log4ExcelFile(OrgChkJk, (Int32)PCL_SET_D[SelTag, OrgChkJk, PULSE_s], OrgAnaValue, Result2);
                    LogWriteSub(msgs + "\r\n");
                }
                SelTag = sTag2;
                OrgAnaNum = -1;
                Log4ExcelFileClose();
            }
        }


        /// <summary>
        /// Worker loop for the run-time display. The innermost loop runs while ThreadRunning is
        /// true and picks timer_sub when WifiStart is -1 and BLE_Stage is 0, timer_sub_BLE when
        /// BLE_Stage is 11, and the inline poll otherwise. The locals hold highlight state across
        /// iterations for timer_sub_BLE and the inline poll. The method returns only when
        /// ThreadLoop is false and ThreadRunning is also false.
        /// </summary>
        private void ThreadProc()
        {

            bool Z1;
            int NowF, PreF, PreF_ble;
            int DispWait;
            uint times;

            Z1 = false;
            NowF = -1;
            PreF = -1;
            PreF_ble = -1;
            DispWait = -1;
            times = 0;

            while (true)
            {
                while (ThreadLoop == true)
                {
                    while (ThreadRunning == true)
                    {
                        // ThreadRunningStatus is true while polling and is cleared once
                        // ThreadRunning falls.
                        ThreadRunningStatus = true;

                        if ((WifiStart == -1) && (BLE_Stage == 0))
                        {
                            timer_sub(PreRegFlag);
                        }
                        else
                            if (BLE_Stage == 11)
                        {
                            // ****************************************************************
                            // ***** BLE 関わる	　ここから							   *****
                            // ****************************************************************
                            timer_sub_BLE(ref Z1, ref NowF, ref PreF, ref PreF_ble, ref DispWait, ref times);
                        }
                        else {
                            // ****************************************************************
                            // ***** BLE 関わる	　いったんここまで					   *****
                            // ****************************************************************
                            int id1 = -1;       // これから実行するINDEX
                            int id2 = -1;       // これから・今・・・どの実行TAG行のことか
                            int id3 = -1;       // 一つ前に実行したTAG行のことか
                            int RetFlagNo = 0;
                            bool ChangeFlag = false;
                            uint mems = 0;

                            if (FlowStop == true)       // 一時停止を受けた場合は、タイマーを停止させる
                            {
                                FlowStop = false;
                                StepFlag = 0;
                                TimerFlag = 0;
                                // The stop call passes a local RowMode of 2 instead of WifiStart,
                                // so that call cannot change WifiStart.
                                int RowMode = 2;
                                hPulGen.CheckExe(this, ref id1, ref id2, ref id3, ref RowMode, ref mems);
                                LogFileClose();
                            }
                            id2 = -1;
                            id3 = -1;

                            // Same poll as timer_sub_BLE, except that wait rows are handled
                            // whatever id2 and id3 are, and any row above -1 can be painted sky
                            // blue.
                            RetFlagNo = hPulGen.CheckExe(this, ref id1, ref id2, ref id3, ref WifiStart, ref mems);

                            if (WifiStart == 101)
                            {
                                WifiStart = 0;
                                Z1 = NoHighlight;
                                NoHighlight = false;            // WaterFallモードは中で毎回ラインを描くのは処理できない
                                test_mess("START of frow color ----------------");
                            }

                            if (WifiStart == 103)
                            {                // Break時の再起動だった場合は、開始時の処理を行わない
                                WifiStart = 0;
                                test_mess("Break re-start ----------------");
                            }

                            if (RetFlagNo == 100)
                            {
                                ThreadRunning = false;
                                NoHighlight = Z1;               // ハイライトのデフォルト値を戻す
                                if (NowF > -1)
                                {
                                    PaintCell(NowF, Color.White, 0);
                                    NowF = -1;
                                }
                                if (PreF > -1)
                                {
                                    PaintCell(PreF, Color.White, 0);
                                    PreF = -1;
                                }

                                if (DispWait >= 0)
                                {
                                    RowIndexWork = DispWait;
                                    WaitTextDraw((int)(times));
                                    DispWait = -1;
                                }

                                test_mess("END of frow color ----------------");
                                WifiStart = -1;         // 通信FLOW終了発生
                                LogFileClose();

                            }
                            else
                            {

                                if (BreakWifi == 1)
                                {
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new Action<bool>(bt_start_en), true);
                                    }
                                    else
                                    {
                                        bt_start.Enabled = true;
                                    }
                                    Application.DoEvents();
                                }

                                // ********************************************************************
                                //  WAIT>ポートセット　時間差モードがあるので、それは別処理となる
                                // ********************************************************************
                                if (id1 >= 0)
                                {
                                    // Wait display here has no id2 == id3 condition and does not
                                    // paint the wait row gold.
                                    if ((COMMr[id1, 0] == 0x301) || (COMMr[id1, 0] == 0x300))
                                    {
                                        uint memt;
                                        uint memts;
                                        memt = ((uint)(COMMr[id1, 1]));
                                        memts = ((uint)(COMMr[id1, 2])) << 16;
                                        times = (memts & 0xffff0000) | (memt & 0xffff);    // ｒ０はWAIT時間だ
                                        RowIndexWork = id2;
                                        SelTag = id1;
                                        WaitTextDraw((int)(times - mems));
                                        DispWait = id2;
                                    }
                                    else
                                    {
                                        if (DispWait >= 0)
                                        {
                                            RowIndexWork = DispWait;
                                            WaitTextDraw((int)(times));
                                            DispWait = -1;
                                        }
                                    }
                                }

                                // ******************************************************
                                //  現在位置の表示　id1の対処のため、行では別処理だが、ここでやります。
                                // ******************************************************
                                if ((NowF > -1) && (NowF != id2) && (id2 != id3))
                                {
                                    PaintCell(NowF, Color.White, 0);
                                    NowF = -1;
                                    ChangeFlag = true;
                                }

                                if ((PreF > -1) && (PreF != id3))
                                {
                                    PaintCell(PreF, Color.White, 0);
                                    PreF = -1;
                                    ChangeFlag = true;
                                }

                                // *****************************************
                                // 各コマンドをRUNで処理するか、一時停止で処理するか
                                // *****************************************
                                if (BreakWifi == 0)
                                {     /// ブレイク中は、1つ前と次を表示する

                                    // Same transform as in timer_sub_BLE: a NowF of 10 is painted
                                    // as -100010.
                                    if (BreakNow == true)
                                    {			/// １つ前は１００００を足しておく。
                                        NowF = NowF + 100000;
                                        NowF = NowF * -1;
                                        PaintCell(NowF, Color.White, 0);
                                        BreakNow = false;
                                    }

                                    if ((id2 > -1) && (NowF != id2) && (id2 != id3))
                                    {
                                        PaintCell(id2, Color.SkyBlue, 0);
                                        NowF = id2;
                                        ChangeFlag = true;
                                    }
                                    if ((id3 > -1) && (PreF != id3))
                                    {
                                        PaintCell(id3, Color.Gold, 0);
                                        PreF = id3;

                                        if (id3 == NowF)
                                        {  //　NOWとPREが同じになったら、NOWを消す
                                            NowF = -1;
                                        }
                                        ChangeFlag = true;
                                    }

                                    CheckDisplayd(NowF);
                                }
                                else
                                {
                                    if (BreakNow == false)
                                    {
                                        PaintCell(id3, Color.White, 0);
                                        PaintCell(id2, Color.Violet, 0);
                                        NowF = id2;
                                        BreakNow = true;
                                        ChangeFlag = true;
                                        CheckDisplayd(NowF);
                                    }
                                    else
                                    {
                                        if (NowF != id2)
                                        {
                                            PaintCell(NowF, Color.White, 0);
                                            PaintCell(id2, Color.Violet, 0);
                                            NowF = id2;
                                            ChangeFlag = true;
                                            CheckDisplayd(NowF);
                                        }
                                    }
                                }
                                if (ChangeFlag)
                                {
                                    Application.DoEvents();
                                    ChangeFlag = false;
                                }
                            }
                        }
                    }
                    if (ThreadRunningStatus == true)
                    {
                        ThreadRunningStatus = false;
                    }
                    // While idle the thread sleeps, so the runtime can suspend it (garbage
                    // collection) and the idle wait does not take a whole CPU.
                    System.Threading.Thread.Sleep(1);
                }

                if (ThreadRunning == false)
                {
                    break;
                }

                // Reached when ThreadLoop was cleared while ThreadRunning stayed true; after the
                // message box, ThreadLoop is set again and polling resumes.
                MessageBox.Show("Thread run out", "message");
                ThreadLoop = true;
            }
        }

        /// <summary>
        /// Scrolls the grid so row ChecRows is the first displayed row.
        /// </summary>
        private void FlowDisplaydOn(int ChecRows)
        {

            FlowChart.FirstDisplayedScrollingRowIndex = ChecRows;

        }

    } // Form1's end
} // namspace end
