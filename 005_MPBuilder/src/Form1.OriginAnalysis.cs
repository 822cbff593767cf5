/*
 * Analyses an origin return for the selected tag and reports how far each axis ended from its
 * origin point. Set_OrgAnalysisFlag picks the axes in an origin mode and records the tag in
 * BeforeSelTag. Origin_Analysis reads the axis masks in OrgAnaAxis and OrgAnaAxis2 and computes
 * each axis's deviation from zan and PCL_SET_D. It writes the result to lv_Message, to LogWriter
 * and, through the Log4Excel methods, to numbered Shift_JIS files. The same partial class also
 * snapshots and clears the wait buffers and fills in a final command record for a new tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;



namespace MP_Builder
{
    /// <summary>
    /// Form1 の概要の説明です
    /// </summary>
    public  partial class Form1 : System.Windows.Forms.Form
    {

        //-------------------表示データの先頭ページをいじる場合、使う関数たち-------------------
        // FlowChart.FirstDisplayedScrollingRowIndex = ChecRows;  で表示中のトップ行を変更できるのがCheckDisplaydの目的。

        private void CheckDisplayd(int ChecRows)
        //現在表示されてないなら、ChecRowsの行を表示する。
        {
            // FlowChart[0, ChecRows] would throw for a row that does not exist, so out-of-range
            // and negative rows return before the cell is read.
            if (FlowChart.Rows.Count <= ChecRows) { return; }   //行数以上の数で実行されたら何もしない事


            if (ChecRows < 0) { return; }
            if (FlowChart[0, ChecRows].Displayed == false)
            {
                // When called from a worker thread, the work is marshalled to the UI thread
                // through FlowDisplaydOn and this call returns without scrolling itself.
                if (this.InvokeRequired)
                {
                    this.Invoke(new System.Action<int>(FlowDisplaydOn), new object[] { ChecRows });
                    return;
                }
                FlowChart.FirstDisplayedScrollingRowIndex = ChecRows;
            }
        }


        //標準出力用======================
        private void LogWriteSub(string str)
        {
            // Text is dropped silently while LogWriterF is false, so callers need no check of
            // their own.
            if (LogWriterF == true) { LogWriter.WriteLine(str); }
        }


        private bool Set_OrgAnalysisFlag(ref int OrgAxis, ref int OrgAxis2)
        {
            //     原点復帰分析すべき軸を抽出する。
            //　　　　　　OrgAxis 原点復帰の分析対象軸の出力
            bool flag = false;
            // Only the low four bits of AxisUse count, one bit per axis with bit 0 as the first
            // axis; for example AxisUse 0x13 gives m = 0x3, so only the first two axes are
            // considered.
            int m = AxisUse[SelTag] & 0x0000000f;       //使用軸を仕分けする。
            OrgAxis = 0;                       //ビットで立てていく
            // OrgAxis is cleared even on this early return, but OrgAxis2 is only ever ORed into,
            // so the caller must pass it in as zero.
            if (OnDevice == false) { return false; }  //DEMOならそのまま抜ける


            int x = 0x00000001;
            // x walks 0x1, 0x2, 0x4, 0x8 in step with i; axes past the fourth cannot match because
            // m has no higher bits.
            for (int i = 0x00000000; i < hPulGen.AxisConts; i++)
            {
                // Origin_M sets a bit in OrgAxis only, while Origin_2 sets it in both masks; with
                // axis 0 in Origin_M and axis 1 in Origin_2, OrgAxis becomes 0x3 and OrgAxis2
                // gains 0x2.
                if (((m & x) != 0x00000000) && OPMODE[SelTag, i] == (int)MP_Builder_Mode.Origin_M) { BeforeSelTag = SelTag; flag = true; OrgAxis = OrgAxis | x; }
                if (((m & x) != 0x00000000) && OPMODE[SelTag, i] == (int)MP_Builder_Mode.Origin_2) { BeforeSelTag = SelTag; flag = true; OrgAxis = OrgAxis | x; OrgAxis2 = OrgAxis2 | x; }
                x = x << 1;
            }

            // WaitCnts rises by one per call that finds any origin axis, however many axes
            // matched.
            if (flag == true) { WaitCnts = WaitCnts + 1; }          //原点
            return flag;
        }

        /// <summary>
        /// Returns only the Origin_2 bits, using the same mask walk as Set_OrgAnalysisFlag, and 0
        /// when no device is in use.
        /// </summary>
        private int Get_OrgAnalysis2()
        {
            int x = 0;
            int m = AxisUse[SelTag] & 0x0000000f;
            if (OnDevice == false) { return 0; }


            int y = 0x00000001;
            for (int i = 0x00000000; i < hPulGen.AxisConts; i++)
            {
                if (((m & y) != 0x00000000) && OPMODE[SelTag, i] == (int)MP_Builder_Mode.Origin_2) { x = x | y; }
                y = y << 1;
            }
            return x;
        }


        private void Origin_Analysis()
        {
            //     原点復帰を分析する。
            //     分析結果はlv_Messageとファイルに出力される。
            int OrgAxis = OrgAnaAxis;
            // Indexed by the axis number i to label each result line.
            string[] ax = new string[] { " X-axis ", " Y-axis ", " Z-axis ", " U-axis " };
            string text = "";



            LogWriteSub("");
            LogWriteSub("==============================================================================");
            // The header names the tag that BeforeSelTag recorded, which can differ from the
            // current SelTag.
            LogWriteSub(mess_str[Lng, 66] + " : " + Comnt[BeforeSelTag]);


            lv_Message.Items.Add("");
            lv_Message.Items.Add(mess_str[Lng, 66] + " : " + Comnt[BeforeSelTag]);
            lv_Message.Items[lv_Message.Items.Count - 1].ForeColor = System.Drawing.Color.DodgerBlue;

            // The excel log is opened once before the axis loop and closed after it, so each
            // Log4ExcelFile call in the loop writes to this open file.
            Log4ExcelFileOpen(BeforeSelTag);     //=============追加20230513===========
            int TVal = ToleranceValue;
            for (int i = 0x0000; i < hPulGen.AxisConts; i++)       // X Y Z 軸を抜き出す
            {

                // An axis is reported only when its bit is set in the mask and the recorded tag
                // still has it in an origin mode.
                if ((OrgAxis & (0x0001 << i)) != 0x0000 &&
                    ((OPMODE[BeforeSelTag, i] == (int)MP_Builder_Mode.Origin_M) ||
                    (OPMODE[BeforeSelTag, i] == (int)MP_Builder_Mode.Origin_2)))
                {
                    //-----------------開始
                    int Okj = 0;
                    int Okj2 = 0;
                    // Origin_2 axes take the error from zan minus PCL_SET_D index 5; for example
                    // zan 1200, index 5 = 200 and a planned 1000 give Okj2 = 1000 and Okj = 0.
                    if ((OrgAnaAxis2 & (0x0001 << i)) != 0)
                    {

                        Okj2 = zan[i] - (int)(PCL_SET_D[BeforeSelTag, i, 5]);  //エラー量 Eq
                        Okj = (int)(PCL_SET_D[BeforeSelTag, i, PULSE_s]) - Okj2;

                    }
                    else
                    {
                        // Other origin axes measure against AnalysisPositioning: zan 530 with
                        // AnalysisPositioning 500 and a planned 1000 give Okj = 30 and Okj2 = 970.
                        Okj = zan[i] - (int)AnalysisPositioning;
                        Okj2 = (int)(PCL_SET_D[BeforeSelTag, i, PULSE_s]) - Okj;       //　動作：原点前
                    }


                    // A positive ErrOrgNum skips the distance check, and each axis gets the error
                    // message with zeros in the excel log.
                    if (ErrOrgNum <= 0)
                    {


                        //--------- 変更 ---------２０１４年2月5日---
                        //　移動距離がマイナスの時の処理が抜けていた。Mplusを－方向に動かしたときの処理を追加した。 
                        if (Okj - TVal > 0)     //原点復帰で、原点戻り地点から＋方向で距離以上離れている場合 
                        {
                            // R_OVER and R_ZERO are overwritten for every axis that reaches this
                            // check, so after the loop they describe the last such axis.
                            R_OVER = false;
                            R_ZERO = false;
                            // The log text is split over several lines, while the list view gets
                            // the same figures on one line.
                            text = ax[i] + "\r\n " + mess_str[Lng, 68] + "\r\n             " + mess_str[Lng, 74] + (Okj2).ToString() + mess_str[Lng, 73] + "  ( " + Okj.ToString() + mess_str[Lng, 73] + mess_str[Lng, 71] + ")";
                            lv_Message.Items.Add(ax[i] + mess_str[Lng, 74] + (Okj2).ToString() + mess_str[Lng, 73] + " ( " + Okj.ToString() + mess_str[Lng, 73] + mess_str[Lng, 71] + ")");
                            // Tomato marks a result outside tolerance, and DodgerBlue marks one
                            // inside it.
                            lv_Message.Items[lv_Message.Items.Count - 1].ForeColor = System.Drawing.Color.Tomato;
                            // Scrolls the list so the newest result is visible.
                            lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
                        }
                        else if (Okj + TVal < 0)     //原点復帰で、原点戻り地点から－方向で距離以上離れている場合 
                        {
                            R_OVER = true;
                            R_ZERO = false;
                            // Okj is negated so that the minus-side distance is shown as a
                            // positive number next to its direction text.
                            text = ax[i] + "\r\n " + mess_str[Lng, 69] + "\r\n             " + mess_str[Lng, 74] + (Okj2).ToString() + mess_str[Lng, 73] + "  ( " + (Okj * -1).ToString() + mess_str[Lng, 73] + mess_str[Lng, 72] + ")";
                            lv_Message.Items.Add(ax[i] + mess_str[Lng, 74] + (Okj2).ToString() + mess_str[Lng, 73] + " ( " + (Okj * -1).ToString() + mess_str[Lng, 73] + mess_str[Lng, 72] + ")");
                            lv_Message.Items[lv_Message.Items.Count - 1].ForeColor = System.Drawing.Color.Tomato;
                            lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
                        }
                        else     //原点復帰OK
                        {
                            // An exact zero gets its own message; any other value within ±TVal is
                            // reported together with the tolerance used.
                            if (Okj == 0)
                            {
                                R_OVER = false;
                                R_ZERO = true;
                                text = ax[i] + "\r\n " + mess_str[Lng, 67] + "\r\n             " + mess_str[Lng, 74] + (Okj2).ToString() + mess_str[Lng, 73];
                                lv_Message.Items.Add(ax[i] + mess_str[Lng, 74] + (Okj2).ToString() + mess_str[Lng, 73] + " ( " + mess_str[Lng, 70] + ")");
                                lv_Message.Items[lv_Message.Items.Count - 1].ForeColor = System.Drawing.Color.DodgerBlue;
                                lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
                            }
                            else
                            {
                                R_OVER = false;
                                R_ZERO = true;
                                text = ax[i] + "\r\n " + mess_str[Lng, 159] + "\r\n             " + mess_str[Lng, 74] + (Okj2).ToString() + mess_str[Lng, 73];
                                lv_Message.Items.Add(ax[i] + mess_str[Lng, 74] + (Okj2).ToString() + mess_str[Lng, 73] + " ( " + mess_str[Lng, 160] + TVal.ToString() + ")");
                                lv_Message.Items[lv_Message.Items.Count - 1].ForeColor = System.Drawing.Color.DodgerBlue;
                                lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
                            }
                        }


                        //標準出力用======================
                        LogWriteSub(text);
                        // The blank line separates the axes in the text log.
                        LogWriteSub("");
                        //                                                     実行予定   実際値    エラー
                        Log4ExcelFile(i, (int)(PCL_SET_D[BeforeSelTag, i, PULSE_s]), Okj2, Okj);   //=============追加20230513================
                        //================================
                        //-----------------終了

                    }
                    else
                    {
                        // Only the error message is shown; no axis label is added in this branch.
                        text = mess_str[Lng, 75];

                        lv_Message.Items.Add(text);
                        lv_Message.Items[lv_Message.Items.Count - 1].ForeColor = System.Drawing.Color.Red;
                        lv_Message.EnsureVisible(lv_Message.Items.Count - 1);


                        //標準出力用======================
                        LogWriteSub(text);
                        LogWriteSub("");
                        // Zeros stand in for actual and error, so each analysed axis still gets a
                        // row in the excel log.
                        Log4ExcelFile(i, (int)(PCL_SET_D[BeforeSelTag, i, PULSE_s]), 0, 0);   //=============追加20230513================
                        //================================
                    }



                }
            }
            Log4ExcelFileClose();
        }
        //標準出力用===================================================================
        private void Log4ExcelFileOpen(int seltag)
        {
            //--追加----
            if (cb_excel_out.Checked == true)
            {

                //LogFileCounts:nnn 最大値ファイルを番号で示す
                //LogRowMax   :100
                //もし、100行超えていたら、LogFileCounts =ファイルIdを+１する。

                //もし、Log4ExcelWriterF=false(最初）ならLogFileCounts=0　& 行数呼称変数を0にする
                if (Log4ExcelWriterF == false)
                {
                    // Before the first file has been written, both the file number and the entry
                    // counter start again from zero.
                    LogFileCounts = 0;
                    LogRowMax = 0;
                }
                else                //   Log4ExcelWriterF=ture(最初以外)
                {
                    // LogRowMax counts calls to this method, one per analysed tag, not text lines;
                    // on the hundredth the file number rises and append is turned off for the new
                    // file.
                    if (LogRowMax >= 100)  //   Log4ExcelWriterF=ture(最初以外)  LogRowMax=100(100行まで）
                    {
                        LogFileCounts++;
                        Log4ExcelWriterF = false;
                        LogRowMax = 0;
                    }
                }
                // Log4ExcelWriterF doubles as the append flag, so a fresh file is overwritten and
                // later calls append; LogFileCounts 3 gives log\log4excel_0003.log.
                Log4ExcelWriter = new System.IO.StreamWriter(CurDir + "\\log\\log4excel_" + LogFileCounts.ToString("d04") + ".log", Log4ExcelWriterF, System.Text.Encoding.GetEncoding("Shift_JIS"));
                //---------
                if (Log4ExcelWriterF == false)
                {
                    // The form caption is written once at the top of each new file.
                    Log4ExcelWriter.WriteLine(this.Text);
                    Log4ExcelWriterF = true;
                }

                // Each analysis block starts with "#" and the tag's comment.
                Log4ExcelWriter.WriteLine("#");
                Log4ExcelWriter.WriteLine(Comnt[seltag]);
                LogRowMax++;    //=追加=
            }
        }

        /// <summary>
        /// Works like Log4ExcelFileOpen, but writes the "#" and comment block only when the tag
        /// differs from the last one recorded in Pre_seltag.
        /// </summary>
        private void Log4ExcelFileOpen_ble(int seltag)
        {

            //--追加----
            if (cb_excel_out.Checked == true)
            {

                //LogFileCounts:nnn 最大値ファイルを番号で示す
                //LogRowMax   :100
                //もし、100行超えていたら、LogFileCounts =ファイルIdを+１する。

                //もし、Log4ExcelWriterF=false(最初）ならLogFileCounts=0　& 行数呼称変数を0にする
                if (Log4ExcelWriterF == false)
                {
                    LogFileCounts = 0;
                    LogRowMax = 0;
                }
                else                //   Log4ExcelWriterF=ture(最初以外)
                {
                    if (LogRowMax >= 100)  //   Log4ExcelWriterF=ture(最初以外)  LogRowMax=100(100行まで）
                    {
                        LogFileCounts++;
                        Log4ExcelWriterF = false;
                        LogRowMax = 0;
                    }
                }
                Log4ExcelWriter = new System.IO.StreamWriter(CurDir + "\\log\\log4excel_" + LogFileCounts.ToString("d04") + ".log", Log4ExcelWriterF, System.Text.Encoding.GetEncoding("Shift_JIS"));
                //---------
                if (Log4ExcelWriterF == false)
                {
                    Log4ExcelWriter.WriteLine(this.Text);
                    Log4ExcelWriterF = true;
                }

                //同じタグは記録しない
                if (seltag != Pre_seltag)
                {
                    Log4ExcelWriter.WriteLine("#");
                    Log4ExcelWriter.WriteLine(Comnt[seltag]);
                    Pre_seltag = seltag;
                }

                // The counter rises even when the tag block was skipped, so repeated tags still
                // move toward the file change.
                LogRowMax++;
            }
        }

        /// <summary>
        /// Writes axis, expected, actual and difference on separate lines, each after the first
        /// prefixed with a space, and only while cb_excel_out is checked.
        /// </summary>
        private void Log4ExcelFile(int ax, int Expected, int actual, int Difference)
        {
            //--追加----
            if (cb_excel_out.Checked == true)
                Log4ExcelWriter.WriteLine(ax.ToString() + "\r\n " + Expected.ToString() + "\r\n " + actual.ToString() + "\r\n " + Difference.ToString());
        }


        private void Log4ExcelFileClose()
        {//--追加----
            if (cb_excel_out.Checked == true)
            {
                // The writer is closed only while the checkbox is checked, the same condition
                // under which it was opened.
                Log4ExcelWriter.Close();
                Log4ExcelWriter.Dispose();
            }
        }

        //標準出力用=ここまで ===========追加20230513================


        private void CopyEx()
        {

            // Copies the first WaitCnts wait entries into the Ex arrays, then zeroes the originals
            // and the counters; Ex entries past WaitCnts keep their earlier values.
            WaitCntsEx = WaitCnts;
            WaitNowEx = WaitNow;
            for (int a = 0x0000; a < WaitCntsEx; a++)
            {
                StTimeEx[a, 0] = StTime[a, 0];
                StTimeEx[a, 1] = StTime[a, 1];
                CommLoopWaitEx[a] = CommLoopWait[a];
                ComTypeEx[a] = ComType[a];
                WaitTypeEx[a] = WaitType[a];
                PortStatWaitEx[a] = PortStatWait[a];


                // Each entry holds four port bytes in both the reset and the set tables.
                for (int b = 0x0000; b < 4; b++)
                {
                    PortComRst_PSPC4_Ex[a, b] = PortComRst_PSPC4[a, b];     //port OFF
                    PortComSet_PSPC4_Ex[a, b] = PortComSet_PSPC4[a, b];     //port ON
                    PortComRst_PSPC4[a, b] = 0x00;                          //port OFF
                    PortComSet_PSPC4[a, b] = 0x00;                          //port ON
                }

                StTime[a, 0] = 0x00000000;
                StTime[a, 1] = 0x00000000;
                CommLoopWait[a] = 0x00000000;
                ComType[a] = 0x00;
                WaitType[a] = 0x00;
                PortStatWait[a] = 0x0000;
            }

            // With the counters at zero, the live buffers are empty again while the Ex copies keep
            // the snapshot.
            WaitCnts = 0x00000000;
            WaitNow = 0x00000000;
        }

        private void ClearWaitBuff()
        {

            // Clears a fixed 50 entries in both the live and the Ex buffers; PortStatWait and
            // PortStatWaitEx are not touched here.
            for (int a = 0x0000; a < 50; a++)
            {
                // The counters are reset inside the loop, which repeats the same assignment on
                // every pass.
                WaitCnts = 0x00000000;
                WaitNow = 0x00000000;
                StTime[a, 0] = 0x00000000;
                StTime[a, 1] = 0x00000000;
                ComType[a] = 0x00;
                WaitType[a] = 0x00;
                CommLoopWait[a] = 0x00000000;

                WaitCntsEx = 0x00000000;
                WaitNowEx = 0x00000000;
                StTimeEx[a, 0] = 0x00000000;
                StTimeEx[a, 1] = 0x00000000;
                ComTypeEx[a] = 0x00;
                WaitTypeEx[a] = 0x00;
                CommLoopWaitEx[a] = 0x00000000;


                for (int b = 0x0000; b < 4; b++)
                {
                    PortComRst_PSPC4[a, b] = 0x00;
                    PortComSet_PSPC4[a, b] = 0x00;
                    PortComRst_PSPC4_Ex[a, b] = 0x00;
                    PortComSet_PSPC4_Ex[a, b] = 0x00;
                }

            }
        }


        // beforeSave LAST Comm設定して終えたときに呼ばれる事を期待し、ComRecordTableを用意したります。
        private void AddCOMMr_last(int LastComm)
        {
            //見かけAxis
            for (int i = 0; i < 4; i++)
            {
                // Sets default parameters for every one of the four axes of NextTagNumber; 0x2710
                // is 10000.
                PCL_SET_D[NextTagNumber, i, 0] = 0x00000000;
                PCL_SET_D[NextTagNumber, i, 1] = 0x00002710;
                PCL_SET_D[NextTagNumber, i, 2] = 0x00002710;
                PCL_SET_D[NextTagNumber, i, 3] = 0x00000000;
                PCL_SET_D[NextTagNumber, i, 4] = 0x00000000;
                PCL_SET_D[NextTagNumber, i, 5] = 0x00000000;
                PTMODE[NextTagNumber, i] = 1;           //PCLS"b"なので、Initはb mode。 PCLSならば台形モードとなるはず。
                pulse_cw[NextTagNumber, i] = 0x00;


                PCL_REG_D[NextTagNumber, i, 0] = 0x00000000;
                PCL_REG_D[NextTagNumber, i, 1] = 0x00002710;
                PCL_REG_D[NextTagNumber, i, 2] = 0x00002710;
                PCL_REG_D[NextTagNumber, i, 3] = 0x00000000;
                PCL_REG_D[NextTagNumber, i, 4] = 0x00000000;
                // Registers 5 and 7 take each axis's values from hPulGen, while register 14 takes
                // c_comm[1] for all axes.
                PCL_REG_D[NextTagNumber, i, 5] = hPulGen.c_prmg[i];
                PCL_REG_D[NextTagNumber, i, 6] = 0x00000000;
                PCL_REG_D[NextTagNumber, i, 7] = hPulGen.c_prmd[i];
                PCL_REG_D[NextTagNumber, i, 14] = hPulGen.c_comm[0x0001];

                // Clears the mode of every axis in the final command record.
                OPMODEr[LastComm, i] = 0;
            }

            // The new tag starts with hPulGen.InitAxis as its axis-use mask.
            AxisUse[NextTagNumber] = hPulGen.InitAxis;
            COMMr[LastComm, 0] = 0x0000;
            COMMr[LastComm, 1] = 0x0000;
            COMMr[LastComm, 2] = 0x0000;
            COMMr[LastComm, 3] = 0x0000;
            // Writes 0xffff into the first column of the following record, so COMMr needs a row at
            // LastComm + 1.
            COMMr[LastComm + 1, 0] = 0xffff;
            // Links the final record to NextTagNumber; that number is read here but not advanced.
            TAGr[LastComm] = NextTagNumber;
            // Copies the row of the previous record, so LastComm must be at least 1.
            ROWr[LastComm] = ROWr[LastComm - 1];



        }




    }
}
