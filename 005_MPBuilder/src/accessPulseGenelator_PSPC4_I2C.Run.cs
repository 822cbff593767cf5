/*
 * Drives a four-axis pulse generator over an FTD2XX_NET USB link. Register writes and commands are
 * queued in a shared buffer with Write_REG_PileUp and Write_COM_PileUp, counted by `index` and
 * sent by SendUsb; Read_STATUS fills MSTS, which the wait logic inspects. OneSetExecute is the
 * main path: it loads each selected axis's registers from the form's PCL_REG_D, starts the axes
 * that need no waiting, and otherwise loops on WaitStopMotion. Inside that loop it releases
 * deferred starts and port commands and works through the form's wait list (WaitCntsEx and
 * WaitNowEx) until everything has finished, the user aborts or a timeout fires. The remaining
 * methods copy, check and reset the per-axis register and command tables, and pick the start
 * command for an axis.
 */
using System;
using FTD2XX_NET;
using System.Windows.Forms;
using System.Diagnostics;

namespace MP_Builder
{
    /// <summary>
    /// MP-16
    /// </summary>
    public partial class accessPulseGenelator_PSPC4_I2C : accessPulseGenelator
    {
        /// <summary>
        /// 全指定軸分のステータスを見て動作中でないか,判断する
        /// </summary>
        /// <return>
        /// * =0:すべてのモーターが停止中
        /// * =1:モーターが残り100PLS以上
        /// * =2:モーターが残り 50PLS以上
        /// * =3:モーターが完全に指定された位置に動作中
        /// </return>
        public override bool WaitStopMotion(int MoniAxis, int NextMoniAx, bool PreRegUse, ref int PreRegStatus, bool first, int A, int B)
        {
            FTDI.FT_STATUS ftStatus = 0;
            bool status;
            int PreAnsw;
            int[] tmpAnsw = new int[4];
            int Axis;
            // In pre-register mode the next step's axes are checked instead of the current ones;
            // each set bit of Axis selects one axis, starting at bit 0.
            if (!PreRegUse)
            {
                Axis = MoniAxis;
            }
            else
            {
                Axis = NextMoniAx;
            }
            // Each selected axis is seeded with the caller's previous grade and each unselected
            // axis with 0. The seed matters below: a seed of 3 turns a 0x100 reading into 2
            // instead of 1.
            for (int i = 0, ii = Axis; i < AxisConts; i++)
            {
                if ((ii & 1) == 1)
                {
                    tmpAnsw[i] = PreRegStatus;
                }
                else
                {
                    tmpAnsw[i] = 0;
                }
                ii >>= 1;
            }
            PreAnsw = 0;
            status = true;

            // MSTS is read only after this call reports FT_OK. On a failed read, status becomes
            // false and PreAnsw stays 0.
            if (!first)
            {
                ftStatus = Read_STATUS();
            }
            else
            {
                ftStatus = Read_STATUS_first();
            }
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                for (int i = 0, ii = Axis; i < AxisConts; i++)
                {
                    if ((ii & 1) == 1)
                    {
                        if (!PreRegUse)
                        {
                            // When hCounter is set, a counter read is queued, sent and read back
                            // into ReadBuffer. PicUpCounter then parses it before the motion bits
                            // are tested.
                            if (hCounter) {
                               uint ReadCnt = 0;
                               Read_Counter_PileUp();
                               ftStatus = SendUsb();
                               if (ftStatus == FTDI.FT_STATUS.FT_OK) {
                                   ftStatus = ReadUsb(ref ReadBuffer, ref ReadCnt);
                               }
                               PicUpCounter();
                            }
                            // Nonzero low two bits of an axis's MSTS count as still moving. The
                            // scan stops at the first such axis with grade 0 and a false result.
                            if ((MSTS[i] & 0x03) > 0)
                            {
                                PreAnsw = 0;
                                status = false;
                                break;
                            }
                        }
                        else
                        {
                            // Pre-register mode grades bits 8–9 of MSTS: 0x200 gives 3 and ends
                            // the scan, and 0x100 gives 2 if the seed was 3, otherwise 1. Any
                            // other value gives 0. For example, a seed of 3 and a reading of 0x100
                            // yields 2.
                            if ((MSTS[i] & 0x300) == 0x200)
                            {
                                tmpAnsw[i] = 3;
                                break;
                            }
                            if ((MSTS[i] & 0x300) == 0x100)
                            {
                                if (tmpAnsw[i] == 3)
                                {
                                    tmpAnsw[i] = 2;
                                }
                                else
                                {
                                    tmpAnsw[i] = 1;
                                }
                            }
                            else
                            {
                                tmpAnsw[i] = 0;
                            }
                        }
                    }
                    ii >>= 1;
                }
                if (status)
                {
                    // With no axis selected, the caller's previous grade passes through unchanged.
                    if (Axis == 0)
                    {
                        PreAnsw = PreRegStatus;
                    }
                    else
                    {
                        // The overall grade is the highest grade among the selected axes. For
                        // example, grades {1, 3} with Axis = 0b11 give 3.
                        for (int i = 0, ii = Axis; i < AxisConts; i++)
                        {
                            if ((ii & 1) == 1)
                            {
                                if (PreAnsw < tmpAnsw[i])
                                {
                                    PreAnsw = tmpAnsw[i];
                                }
                            }
                            ii >>= 1;
                        }
                    }
                }
            }
            else
            {
                status = false;
            }

            // Grade 3 makes the call report "not finished" even when every status read succeeded.
            if (PreAnsw >= 3)
            {
                status = false;
            }

            // Diagnostic trace, written only when TstW is 1, of the first two axes' status words,
            // their grades and the axis masks in binary. The printed PreRegStatus is still the
            // incoming value, because the ref is updated after this.
            if (TstW == 1)
            {
                String S1;
                S1 = MSTS[0].ToString("X4") + "h  " + MSTS[1].ToString("X4") + "h  ";
                S1 += "sub:" + SSTS[0].ToString("X4") + "h  " + SSTS[1].ToString("X4") + "h  ";
                S1 += " prss: " + tmpAnsw[0].ToString() + "  " + tmpAnsw[1].ToString();
                S1 += "  Axis: " + Convert.ToString(Axis, 2);
                S1 += "  AxisCnts: " + Convert.ToString(AxisConts);
                S1 += "  PreRegStatus= " + PreAnsw.ToString();
                S1 += "  Tag= " + A.ToString() + "  " + B.ToString();
                if (status)
                {
                    S1 += "  : OK";
                }
                else
                {
                    S1 += "  : xxxxxx";
                }
                S1 += "  ax = " + Convert.ToString(MoniAxis, 2) + ", " + Convert.ToString(NextMoniAx, 2);
                S1 += "  PreRegflag = " + Convert.ToString(PreRegStatus);
                S1 += "  PreReg = " + Convert.ToString(first);
                TstWriter.WriteLine(S1);
            }

            // The ref grade is written on every path. It is 0 after a failed read or a moving axis
            // in non-pre-register mode, so callers that test only this value cannot tell those
            // cases from "stopped".
            PreRegStatus = PreAnsw;

            return status;
        }

        /// <summary>
        /// 強制減速停止命令を実行 
        /// </summary>
        public override int StopCommand(int NowFlag)
        {
            FTDI.FT_STATUS ftStatus = 0;
            // Resetting index discards anything queued earlier, so only this command goes out.
            // Elsewhere this first argument carries 1 << axis bits, so 0x0F addresses axes 0–3.
            index = 0;
            Write_COM_PileUp(0x0F, 0x49);
            ftStatus = SendUsb();
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                // Returns 10 after a successful send and otherwise leaves the caller's state value
                // unchanged.
                return 10;
            }
            return NowFlag;
        }

        //PROD-91対応
        public override uint SetOptionRegDat(int RegNo, uint RegD, bool DefFlag, int SignalFlag, int LebelFlag)
        {
            // Only register 7 is adjusted, and only when DefFlag is false. A negative flag leaves
            // its field as it is.
            if (RegNo == 7)
            {
                if (!DefFlag)
                {
                    if (SignalFlag >= 0)
                    {
                        // The mask clears bits 4–5 before the new value is added, so the addition
                        // acts as an OR. For example, RegD 0x73 with SignalFlag 1 becomes 0x43 +
                        // 0x10 = 0x53, and LebelFlag 0 then clears bit 6, giving 0x13.
                        RegD = (RegD & 0xFFFFFFCF) + ((uint)(SignalFlag & 0x3) << 4);
                    }
                    if (LebelFlag >= 0)
                    {
                        RegD = (RegD & 0xFFFFFFBF) + ((uint)(LebelFlag & 0x1) << 6);
                    }

                }
            }
            return RegD;
        }

        /// <summary>
        /// Reports whether any wait-list entry from st up to cnt − 1 has type 3. An empty range (st
        /// ≥ cnt) gives false. It reads the class member fm1, not a form passed to the caller.
        /// </summary>
        public bool CheckWaitProc(int st, int cnt)
        {
            bool ans = false;
            for (int i = st; i < cnt; i++)
            {
                if (fm1.ComTypeEx[i] == 3)
                {
                    ans = true;
                    break;
                }
            }
            return ans;
        }

        /// <summary>
        /// StTime is kept by the caller across loop passes, with 0 meaning "not started". The first
        /// qualifying call only records the start time and returns false. The check is inactive
        /// when OrgTimeUp_ms is 0 or less, or when both axis masks are 0.
        /// </summary>
        public bool ChkecTimeOut(ref int StTime, int OrgAxis, int OrgAxis2)
        {
            bool ans = false;
            if (fm1.OrgTimeUp_ms > 0)
            {
                if (OrgAxis > 0 || OrgAxis2 > 0)
                {
                    if (StTime == 0)
                    {
                        // TickCount is cut to 30 bits, so the stored value lies in 0..0x3FFFFFFF.
                        StTime = Environment.TickCount & 0x3FFFFFFF;
                    }
                    else
                    {
                        int NowTime = Environment.TickCount & 0x3FFFFFFF;
                        if (NowTime < StTime)                           //Tickカウンタは 24days でラップアラウンドするため
                        {
                            // One wrap of the 30-bit counter is undone here. For example, start
                            // 0x3FFFFF00 and now 0x00000100 become 0x40000100 − 0x3FFFFF00 = 512
                            // ms.
                            NowTime += 0x40000000;
                        }
                        int DeltaTime = NowTime - StTime;
                        if (DeltaTime > fm1.OrgTimeUp_ms)
                        {
                            ans = true;
                        }
                    }
                }
            }
            return ans;
        }


        /// <summary>
        /// 座標0クリア,原点復帰,単一パルス出力コマンドを実行
        /// </summary>
        public override int OneSetExecute(Form1 f, int NowFlag, int SelTag, ref int WaitCom)
        {
            FTDI.FT_STATUS ftStatus = 0;
            int[] Myaxis = new int[4];
            int[] OrgAxisUse = new int[4];
            bool WaitFlag = false;
            // This local hides the class member fm1. Helpers such as CheckWaitProc, ChkecTimeOut
            // and UpdateExCnts still read the member.
            Form1 fm1 = f;

            // PositionMove stays true for the whole call; every return path below sets it back to
            // false.
            fm1.PositionMove = true;
            index = 0;

            // LastAxisUse[1] becomes the previous step's axes, and it decides below whether a port
            // command must wait for that axis to stop.
            fm1.LastAxisUse[1] = fm1.LastAxisUse[0];
            fm1.LastAxisUse[0] = fm1.AxisUse[SelTag];

            // WCntAX and PendComRst hold per-port commands to send once that port's own axis
            // stops, with WaitAddChec as their port mask. PPAlis and PendComSet hold commands to
            // send once every monitored axis has stopped, with PendAddChec as their mask. Each
            // port has room for 8 entries.
            int[] WCntAX = new int[4];
            int WaitAddChec = 0;
            byte[,] PendComRst = new byte[4, 8];
            int[] PPAlis = new int[4];
            int PendAddChec = 0;
            byte[,] PendComSet = new byte[4, 8];
            uint pat, PArea;
            int[] AXmap;
            int DummyTag;
            int DummyFlag;
            int[] StartWait;
            Stopwatch sw;

            // A first wait-list entry of type 4/4 is a port reset/set step. Its masks are copied
            // into PortComRst and PortComSet, and their union is used as the axis mask for the
            // status check.
            if (fm1.WaitCntsEx > 0 && fm1.ComTypeEx[0] == 4 && fm1.WaitTypeEx[0] == 4)
            {
                int TmpMap = 0;
                int TmpAns;
                bool dmyBool;

                for (int i = 0; i < 4; i++)
                {
                    fm1.PortComRst[i] = fm1.PortComRst_PSPC4_Ex[0, i];
                    fm1.PortComSet[i] = fm1.PortComSet_PSPC4_Ex[0, i];
                    TmpMap = TmpMap | fm1.PortComRst_PSPC4_Ex[0, i] | fm1.PortComSet_PSPC4_Ex[0, i];
                }
                TmpAns = fm1.PreRegStatus;
                // A grade of 0 sends the port commands at once through MultiCommand_fake and
                // consumes the entry. Otherwise they are split into the pending lists for the
                // polling loop.
                dmyBool = WaitStopMotion(TmpMap, TmpMap, fm1.PreRegFlag, ref TmpAns, true, 0, 0);
                if (TmpAns == 0)
                {
                    MultiCommand_fake(fm1);
                    fm1.WaitNowEx++;
                }
                else
                {
                    // For each port i (bit SelPort), bit j of the reset mask produces code 0x10 +
                    // j and bit j of the set mask produces 0x18 + j. The LastAxisUse test does not
                    // depend on j, so all bits of one mask go to the same list. For example,
                    // PortComRst[1] = 0b0101 while axis 1 was idle in the last step puts 0x10 and
                    // 0x12 into PendComSet[1] and sets bit 0x02 in PendAddChec.
                    int SelPort;
                    SelPort = 0x01;
                    for (int i = 0; i < 4; i++)
                    {
                        if (fm1.PortComRst[i] != 0)
                        {
                            int FlagR, FlagD;
                            int Selbit;
                            FlagR = SelPort;
                            FlagD = 0;
                            Selbit = 0x01;
                            for (int j = 0; j < 4; j++)
                            {
                                if ((fm1.PortComRst[i] & Selbit) == Selbit)
                                {

                                    if ((fm1.LastAxisUse[1] & SelPort) == SelPort)
                                    {
                                        PendComRst[i, WCntAX[i]++] = (byte)(0x10 + j);
                                    }
                                    else
                                    {
                                        PendComSet[i, PPAlis[i]++] = (byte)(0x10 + j);
                                        FlagR = 0;
                                        FlagD = SelPort;
                                    }
                                }
                                Selbit <<= 1;
                            }
                            WaitAddChec |= FlagR;
                            PendAddChec |= FlagD;
                        }
                        // Set commands are split the same way as reset commands, using codes
                        // 0x18–0x1B.
                        if (fm1.PortComSet[i] != 0)
                        {
                            int FlagR, FlagD;
                            int Selbit;
                            FlagR = SelPort;
                            FlagD = 0;
                            Selbit = 0x01;
                            for (int j = 0; j < 4; j++)
                            {
                                if ((fm1.PortComSet[i] & Selbit) == Selbit)
                                {

                                    if ((fm1.LastAxisUse[1] & SelPort) == SelPort)
                                    {
                                        PendComRst[i, WCntAX[i]++] = (byte)(0x18 + j);
                                    }
                                    else
                                    {
                                        PendComSet[i, PPAlis[i]++] = (byte)(0x18 + j);
                                        FlagR = 0;
                                        FlagD = SelPort;
                                    }
                                }
                                Selbit <<= 1;
                            }
                            WaitAddChec |= FlagR;
                            PendAddChec |= FlagD;
                        }
                        SelPort <<= 1;
                    }
                }
            }

            int PortWait;
            PortWait = 0;
            //PortWait
            if (fm1.WaitCntsEx > 0 && fm1.ComTypeEx[0] == 3 && fm1.WaitTypeEx[0] == 3)
            {
                // Entry 0 is tested on nibble i, and any set bit there makes the loop wait
                // on port i.
                for (int i = 0, PT = 0x01, FL = 0x0F; i < 4; i++)
                {
                    // For example, PortStatWaitEx[0] = 0x0050 has only nibble 1 nonzero, so
                    // PortWait becomes 0x02.
                    if ((fm1.PortStatWaitEx[0] & FL) != 0)
                    {
                        PortWait |= PT;
                    }
                    PT <<= 1;
                    FL <<= 4;
                }
            }

            //--------------------------------------
            int WhenCnt;
            int Slct;

            // Register index 20 is used both to look up the read address RegR[WhenCnt] and as the
            // REGD column holding the value read back. pat and PArea carry the value and address
            // of each register write.
            WhenCnt = 20;
            pat = 0;
            PArea = 0;

            Slct = fm1.AxisUse[SelTag];
            for (int i = 0, ii = 0x01; i < AxisConts; i++)
            {
                //使用されている軸ならば
                if ((Slct & 1) == 1)
                {
                    //送るデータをレジスタに変換
                    bool PGO_prmd = false;
                    bool ZP_prmd = false;
                    // Register 7 with low three bits equal to 3, or a start command of 0x51, makes
                    // the loop below skip writing register index 1 for this axis.
                    if ((fm1.PCL_REG_D[SelTag, i, 7] & 0x07) == 0x03)
                    {
                        PGO_prmd = true;
                    }
                    if (fm1.PCL_REG_D[SelTag, i, fm1.START_s] == 0x51)
                    {
                        ZP_prmd = true;
                    }
                    // Registers 0 to UsePatternMake_s − 1 are queued for this axis alone (mask 1
                    // << i), each written to address RegW[CT[j]].
                    for (int j = 0; j < fm1.UsePatternMake_s; j++)
                    {
                        //prmdは 7:許容誤差の設定があるので
                        if (j == 7)
                        {
                            uint tmpData;
                            tmpData = fm1.PCL_REG_D[SelTag, i, j];
                            // Register 7 gets the same signal-select and level edits as
                            // SetOptionRegDat, taken from SelSig and SigLebel, unless Prmd_def is
                            // set for this axis.
                            if (!Prmd_def[i])
                            {
                                //パルス出力先の選択
                                if (SelSig[i] >= 0)
                                {
                                    tmpData = (tmpData & 0xFFFFFFCF) + ((uint)(SelSig[i] & 0x3) << 4);
                                }
                                //デバイスへのパルス論理の変更 Dev->LSI
                                if (SigLebel[i] >= 0)
                                {
                                    tmpData = (tmpData & 0xFFFFFFBF) + ((uint)(SigLebel[i] & 0x1) << 6);
                                }
                            }
                            if (fm1.OneSetExeFirst)
                            {
                                if (fm1.PendingStart)   //30219
                                {
                                    // On the first execution with PendingStart, bit 14 of register
                                    // 7 is forced on. For example, 0x00000013 becomes 0x00004013.
                                    tmpData &= 0xFFFFBFFF;
                                    tmpData |= 0x00004000;
                                }
                            }
                            pat = tmpData;
                            PArea = (uint)RegW[CT[j]];
                        }
                        else if (j == fm1.PRMV_s && ((fm1.OrgAnaAxis2p & (1 << i)) == (1 << i)))
                        {
                            // For axes in OrgAnaAxis2p, the PRMV_s register is written from the
                            // Prmv_ps slot instead of its own slot.
                            pat = fm1.PCL_REG_D[SelTag, i, fm1.Prmv_ps];
                            PArea = (uint)RegW[CT[j]];
                        }
                        else
                        {
                            pat = fm1.PCL_REG_D[SelTag, i, j];
                            PArea = (uint)RegW[CT[j]];
                        }
                        if (PGO_prmd || ZP_prmd)
                        {
                            if (j != 1)
                            {
                                Write_REG_PileUp(pat, (byte)(1 << i), (byte)PArea);
                            }
                        }
                        else
                        {
                            Write_REG_PileUp(pat, (byte)(1 << i), (byte)PArea);
                        }
                    }
                    // Myaxis = 0 together with OrgAxisUse = 1 marks the axis as active for the
                    // start-grouping loop that follows.
                    Myaxis[i] = 0;
                    OrgAxisUse[i] = 1;
                    uint SelPRMD;
                    SelPRMD = fm1.PCL_REG_D[SelTag, i, fm1.PRMD_s];
                    // A PRMD value whose low seven bits are 0x10 or 0x18 sets WaitFlag, which is
                    // returned to the caller through WaitCom.
                    if ((SelPRMD & 0x7F) == 0x10 || (SelPRMD & 0x7F) == 0x18)
                    {
                        WaitFlag = true;
                    }
                }
                else
                {
                    OrgAxisUse[i] = 0;
                }
                ii <<= 1;
                Slct >>= 1;
            }

            //-------------------------
            AXmap = new int[4];
            StartWait = new int[4];
            DummyTag = 0;
            DummyFlag = 0;
            for (int i = 0, ii = 0x01; i < AxisConts; i++)
            {
                // Each active axis is either started now, grouped by its start command, or
                // deferred. A deferred axis keeps its start command in StartWait and is tagged in
                // DummyTag.
                if (Myaxis[i] == 0x00 && OrgAxisUse[i] == 0x01)
                {
                    int Statlno = (int)fm1.PCL_REG_D[SelTag, i, fm1.START_s];

                    // Starting at once requires that the axis's port has no after-stop commands,
                    // that the axis is in neither origin-analysis mask, and that PureWaitOnly is
                    // 0.
                    if ((WaitAddChec & ii) == 0 && (fm1.OrgAnaAxis & ii) == 0x00 && (fm1.OrgAnaAxis2p & ii) == 0x00 && fm1.PureWaitOnly == 0)
                    {
                        // Start commands 0x50–0x53 (decimal 80–83) map to AXmap slots 0–3, and
                        // each slot collects the axes that share that command.
                        AXmap[Statlno - 80] = AXmap[Statlno - 80] | (1 << i);
                    }
                    else
                    {
                        StartWait[i] = (int)fm1.PCL_REG_D[SelTag, i, fm1.START_s];
                        if (!fm1.DumyCom || fm1.OrgAnaAxis != 0)
                        {
                            // DummyFlag is what sends control into the polling loop below. It is
                            // set when DumyCom is false, when any origin-analysis axis exists, or
                            // when a second-pass origin axis has no port wait.
                            DummyFlag = 1;
                        }
                        if ((WaitAddChec & ii) == 0 && (fm1.OrgAnaAxis & ii) == 0x00 && (fm1.OrgAnaAxis2p & ii) > 0)
                        {
                            DummyFlag = 1;
                        }
                        DummyTag |= ii;
                    }
                }
                ii <<= 1;
            }
            bool UseSNSD;
            UseSNSD = false;
            // One start command is queued per used slot. For example, axes 0 and 2 both using 0x50
            // produce the single command (0x05, 0x50).
            for (int i = 0; i < 4; i++)
            {
                if (AXmap[i] != 0)
                {
                    Write_COM_PileUp((byte)AXmap[i], (byte)(0x50 + i));
                    UseSNSD = true;
                }
            }
            // The extra (0x01, 0x06) command is added only on the first execution with a pending
            // start, when something was started and the wait-all box is unchecked.
            if (UseSNSD && fm1.OneSetExeFirst && !fm1.cb_wait_all.Checked && fm1.PendingStart)
            {
                Write_COM_PileUp(0x01, 0x06);
            }
            // Clearing this flag limits the bit-14 change and the command above to the first call.
            fm1.OneSetExeFirst = false;

            sw = new Stopwatch();
            sw.Start();
            // A step with no axis (the closing step of a flow without motion) has nothing to send.
            if (index > 0) ftStatus = SendUsb();

            // WaitCom is set even if the send fails.
            WaitCom = WaitFlag ? 1 : 0;

            /*通信結果による遷移処理 */
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                // The polling loop runs only when an axis start was deferred or port commands wait
                // for all motion to stop. Otherwise the step is finished once the send succeeds.
                if (DummyFlag > 0 || PendAddChec != 0)
                {
                    int PreAnsw = fm1.PreRegStatus;
                    bool status = false;
                    // Loop state: OrgChek_ holds origin-analysis axes still to be read, WaitLeft
                    // ports with after-stop commands, and PortLeft ports being waited on. MoniAxes
                    // is their union and is what gets polled. FstWaitBIt and SecondWaitBit collect
                    // axes that are ready to be started.
                    int OrgChek_ = fm1.OrgAnaAxis;
                    int WaitLeft = WaitAddChec;
                    int PendUsed = PendAddChec;
                    int PortLeft = PortWait;
                    int MoniAxes = OrgChek_ | WaitLeft | PortLeft;
                    bool ExcStatus = true;
                    bool RstrtFlag = true;
                    int OrgAnaBit = fm1.OrgAnaAxis2p;
                    int SecondWaitBit = 0;
                    int FstWaitBIt = 0;
                    // With several wait entries, or a first entry of type 3, the loop may not end
                    // until the whole wait list has been consumed; only then is RstrtFlag set
                    // again.
                    if (fm1.WaitCntsEx > 1 || fm1.ComTypeEx[0] == 3)
                    {
                        RstrtFlag = false;
                    }

                    int TimeUpSt = 0;

                    do
                    {
                        index = 0;
                        ExcStatus = true;
                        int ChekAxis = MoniAxes;
                        if (ChekAxis == 0)
                        {
                            // With nothing left to monitor, all four axes are polled, so the loop
                            // still waits for every motion to end.
                            ChekAxis = 0xF;
                        }
                        status = WaitStopMotion(ChekAxis, ChekAxis, fm1.PreRegFlag, ref PreAnsw, true, 0, 0);

                        // Grade 0 counts as stopped for the exit test, whatever WaitStopMotion
                        // returned.
                        if (PreAnsw == 0)
                        {
                            status = true;
                        }

                        // TimerFlag 12 aborts the loop without sending anything further.
                        if (fm1.TimerFlag == 12)
                        {
                            fm1.OrgAnalysisFlag = false;
                            fm1.PositionMove = false;
                            return 12;
                        }

                        bool FstOrgSw = true;
                        int ZanReadBit = 0;
                        int NotStartedOrgs = 0;
                        bool Read2WaitBit = false;
                        bool RunAxisPend = false;
                        bool RunChechFlag = false;
                        // The first branch handles tracked axes and ports. The other branch
                        // consumes one wait-list entry per pass once all motion has stopped.
                        if (OrgChek_ != 0 || WaitLeft != 0 || PendAddChec != 0 || OrgAnaBit != 0)
                        {
                            index = 0;
                            for (int j = 0, jj = 0x01; j < 4; j++)
                            {
                                if (((MoniAxes | OrgAnaBit) & (1 << j)) == (1 << j))
                                {
                                    if ((MSTS[j] & 0x03) == 0)
                                    {
                                        // An origin-analysis axis that has stopped queues one
                                        // command (0x0F, 0x24) and two register reads, once per
                                        // pass (FstOrgSw). It then moves to SecondWaitBit for
                                        // restart and ZanReadBit for recording. Once RunAxisPend
                                        // is set, further origin axes wait for a later pass.
                                        if ((fm1.OrgAnaAxis & (1 << j)) == (1 << j) && !RunAxisPend)
                                        {
                                            if (FstOrgSw)
                                            {
                                                FstOrgSw = false;
                                                ReadCnt = 0;
                                                Write_COM_PileUp(0x0F, 0x24);
                                                Read_REG_PileUp((byte)RegR[WhenCnt]);
                                                Read_REG_PileUp((byte)RegR[0x10]);
                                            }
                                            SecondWaitBit |= (1 << j);
                                            ZanReadBit |= (1 << j);
                                            OrgChek_ &= ~(1 << j);
                                            Read2WaitBit = true;
                                        }
                                        // A stopped OrgAnaAxis2p axis moves to FstWaitBIt, which
                                        // also gets the 0x20 command when started, and it is taken
                                        // out of SecondWaitBit.
                                        if ((OrgAnaBit & (1 << j)) == (1 << j))
                                        {
                                            FstWaitBIt |= 1 << j;
                                            OrgAnaBit &= ~(1 << j);
                                            NotStartedOrgs |= 1 << j;
                                            SecondWaitBit &= ~(1 << j);
                                        }
                                        // An axis's after-stop port commands are held back in any
                                        // pass that has queued the register read, so they go out
                                        // on a later pass.
                                        if (WCntAX[j] > 0 && !Read2WaitBit)
                                        {
                                            for (int k = 0; k < WCntAX[j]; k++)
                                            {
                                                Write_COM_PileUp((byte)(1 << j), PendComRst[j, k]);
                                            }
                                            NotStartedOrgs |= 1 << j;
                                            WaitLeft &= ~(1 << j);
                                            RunAxisPend = true;
                                        }
                                        MoniAxes = OrgChek_ | WaitLeft | PortLeft;
                                    }
                                    else
                                    {
                                        // One monitored axis still moving blocks the exit test for
                                        // this pass.
                                        ExcStatus = false;
                                    }
                                }
                                else
                                {
                                    if (PendAddChec != 0)
                                    {
                                        // While all-stopped port commands are pending, unmonitored
                                        // axes that are moving also block completion.
                                        if ((MSTS[j] & 0x03) != 0)
                                        {
                                            ExcStatus = false;
                                        }
                                    }
                                }
                                jj <<= 1;
                            }
                            if (Read2WaitBit)
                            {
                                ftStatus = SendUsb();
                                uint ReadByte = 20;
                                // After the send, 20 bytes are read back, and PickUpRegdat places
                                // the two registers into REGD (buffer offsets 0 and 10).
                                ftStatus = f.hFTDI.LSI_Read_first(ref ReadBuffer, ref ReadByte);
                                PickUpRegdat(WhenCnt, 0);
                                PickUpRegdat(0x10, 10);
                                for (int j = 0, jj = 0x01; j < 4; j++)
                                {
                                    if ((ZanReadBit & jj) == jj)
                                    {
                                        if ((fm1.OrgAnaAxis2 & jj) == 0)
                                        {
                                            // zan gets register 20 directly, or, for axes in
                                            // OrgAnaAxis2, the absolute value of register 0x10
                                            // taken as signed 16-bit. For example, 0xFFF6 reads as
                                            // −10 and is stored as 10.
                                            fm1.zan[j] = (ushort)REGD[j, 20];
                                        }
                                        else
                                        {
                                            int zww = (short)REGD[j, 0x10];
                                            if (zww < 0) zww *= -1;
                                            fm1.zan[j] = (ushort)zww;
                                        }
                                    }
                                    jj <<= 1;
                                }
                                // The wait index advances once all origin-analysis axes have been
                                // read and queued for start.
                                if (OrgChek_ == 0 && OrgAnaBit == 0)
                                {
                                    fm1.WaitNowEx++;
                                }
                            }
                            // Once nothing is monitored and no axis is moving, each flagged port's
                            // PendComSet commands are queued and the port is added to
                            // NotStartedOrgs. Clearing PendAddChec makes this happen once.
                            if (MoniAxes == 0 && PendAddChec != 0 && ExcStatus)
                            {
                                for (int j = 0, jj = 0x01; j < 4; j++)
                                {
                                    if ((PendAddChec & jj) == jj)
                                    {
                                        for (int k = 0; k < PPAlis[j]; k++)
                                        {
                                            Write_COM_PileUp((byte)(jj), PendComSet[j, k]);
                                        }
                                        NotStartedOrgs |= jj;
                                    }
                                    jj <<= 1;
                                }
                                PendAddChec = 0;
                            }
                            if (WaitAddChec != 0 || PendUsed != 0)
                            {
                                // When all port work of this step is done, one wait entry is
                                // consumed. Clearing WaitAddChec and PendUsed keeps it from being
                                // consumed twice.
                                if (WaitLeft == 0 && PendAddChec == 0)
                                {
                                    if (fm1.WaitCntsEx > fm1.WaitNowEx)
                                    {
                                        fm1.WaitNowEx++;
                                        WaitAddChec = 0;
                                        PendUsed = 0;
                                    }
                                }
                            }
                            if (index > 0)
                            {
                                ftStatus = SendUsb();
                                index = 0;
                            }
                        }
                        else
                        {
                            // A wait entry is processed only when the grade is 0. RunChechFlag set
                            // below keeps the timeout check from running in that pass.
                            if (fm1.WaitCntsEx > fm1.WaitNowEx)
                            {
                                if (PreAnsw == 0)
                                {
                                    if (fm1.ComTypeEx[fm1.WaitNowEx] == 3)
                                    {
                                        RstrtFlag = false;
                                        //2020/11/24抜本対策 残置を確認
                                        fm1.PureWaitOnly--;
                                        if (fm1.PureWaitOnly < 0)
                                        {
                                            fm1.PureWaitOnly = 0;
                                        }
                                        //自軸のCOM_STATの下位2bitが全部０になることの確認
                                        if (fm1.CheckWaitFirst(fm1.WaitNowEx))
                                        {
                                            // The queue is sent before the excitation change so
                                            // queued commands go out first.
                                            if (index > 0)
                                            {
                                                ftStatus = SendUsb();
                                                index = 0;
                                            }
                                            if (fm1.WaitTypeEx[fm1.WaitNowEx] == 1)
                                            {
                                                //優先度調整のため過電流保護を解除（コメント化取り消し）
                                                //過電流保護を解除(振動抑圧をＯＦＦにしないようにした）
                                                ChangeExcitation_OFF(InitAxis);
                                            }
                                            else if (fm1.WaitTypeEx[fm1.WaitNowEx] == 3)
                                            {
                                                // A port-status wait (type 3) changes excitation
                                                // with that entry's port mask and stops the loop
                                                // from monitoring ports.
                                                ChangeExcitation_General(InitAxis, fm1.PortStatWaitEx[fm1.WaitNowEx], 1);
                                                //残置追加に伴いクリア
                                                PortLeft = 0;
                                                MoniAxes = OrgChek_ | WaitLeft | PortLeft;
                                            }
                                            fm1.WaitRow = fm1.CommLoopWaitEx[fm1.WaitNowEx];
                                        }

                                        if (fm1.WaitCntsEx > 0)
                                        {
                                            if (fm1.WaitTypeEx[fm1.WaitNowEx] != 5)
                                            {
                                                fm1.HighPrecisionWaitTime_3(fm1.WaitNowEx);     //OemPcl 2020/10
                                            }
                                            else
                                            {   //読み取りIOに変更があれば終了する
                                                // StTimeEx[n, 1] packs the port in bits 4–5, the bit
                                                // in bits 0–1 and the target level in bit 8. For
                                                // example, 0x121 means port 2, bit 1, level 1.
                                                int PortCD = ((int)fm1.StTimeEx[fm1.WaitNowEx, 1] & 0x30) >> 4;
                                                int BitCd = (int)fm1.StTimeEx[fm1.WaitNowEx, 1] & 0x03;
                                                int TargetLev = ((int)fm1.StTimeEx[fm1.WaitNowEx, 1] & 0x100) >> 8;
                                                int DmyIn = port[PortCD];

                                                DmyIn = (DmyIn >> BitCd) & 0x01;
                                                // Busy-polls until the input reaches the level. An
                                                // abort clears TimerFlag here, so the abort check at
                                                // the top of the loop does not see it.
                                                while (DmyIn != TargetLev)
                                                {
                                                    if (fm1.TimerFlag == 12)
                                                    {
                                                        fm1.TimerFlag = 0;
                                                        break;
                                                    }
                                                    Read_STATUS_first();
                                                    DmyIn = port[PortCD];
                                                    DmyIn = (DmyIn >> BitCd) & 0x01;
                                                }

                                            }

                                        }

                                        // Excitation switched off for a type-1 wait is switched
                                        // back on after the wait.
                                        if (fm1.WaitTypeEx[fm1.WaitNowEx] == 1)
                                        {
                                            ChangeExcitation_ON(InitAxis);
                                        }
                                        // The entry is marked done (type 0) before the index moves
                                        // on.
                                        fm1.ComTypeEx[fm1.WaitNowEx] = 0;
                                        fm1.WaitNowEx++;
                                    }
                                    else if (fm1.ComTypeEx[fm1.WaitNowEx] == 4)
                                    {
                                        // A later port-command entry is sent at once, without the
                                        // split by previous-step axes used for entry 0.
                                        for (int j = 0; j < 4; j++)
                                        {
                                            fm1.PortComRst[j] = fm1.PortComRst_PSPC4_Ex[fm1.WaitNowEx, j];
                                            fm1.PortComSet[j] = fm1.PortComSet_PSPC4_Ex[fm1.WaitNowEx, j];
                                        }
                                        MultiCommand_fake(fm1);
                                        fm1.WaitNowEx++;
                                    }
                                    else
                                    {
                                        fm1.WaitNowEx++;
                                    }
                                    RunChechFlag = true;
                                }
                            }
                        }

                        // Once the whole wait list is consumed, the counters are reset, exit
                        // becomes possible, and every deferred axis still tagged in DummyTag is
                        // scheduled to start.
                        if (fm1.WaitCntsEx > 0 && fm1.WaitCntsEx == fm1.WaitNowEx)
                        {
                            fm1.WaitCntsEx = 0;
                            fm1.WaitNowEx = 0;
                            RstrtFlag = true;
                            NotStartedOrgs = DummyTag;
                        }
                        //↓通常Gｓｔａｔ発行
                        if (NotStartedOrgs > 0)
                        {
                            // Queued starts go out only when the wait list is fully consumed,
                            // including when both counters are 0. In the queue, 0x2B (and 0x20 for
                            // FstWaitBIt) comes before the grouped start commands.
                            if (fm1.WaitCntsEx == fm1.WaitNowEx)
                            {
                                if (FstWaitBIt > 0)
                                {
                                    byte[] AxSub = new byte[4];
                                    MakeStaComs(FstWaitBIt, AxSub, StartWait);
                                    Write_COM_PileUp((byte)FstWaitBIt, 0x2B);
                                    Write_COM_PileUp((byte)FstWaitBIt, 0x20);
                                    SetStaComs(AxSub);
                                    NotStartedOrgs &= ~FstWaitBIt;
                                    FstWaitBIt = 0;
                                }
                                if (SecondWaitBit > 0 || NotStartedOrgs > 0)
                                {
                                    byte[] AxSub = new byte[4];
                                    MakeStaComs(SecondWaitBit | NotStartedOrgs, AxSub, StartWait);
                                    Write_COM_PileUp((byte)(SecondWaitBit | NotStartedOrgs), 0x2B);
                                    SetStaComs(AxSub);
                                    SecondWaitBit = 0;
                                }
                                if (DummyFlag != 0)
                                {
                                    Write_COM_PileUp(0x01, 0x06);
                                }
                                ftStatus = SendUsb();
                            }
                        }
                        else
                        {
                            // Before the list ends, second-pass axes are started unless a type-3
                            // wait lies ahead. First-pass axes are started only when the list has
                            // ended or holds a single entry. Removing them from DummyTag keeps the
                            // end-of-list restart from starting them again.
                            if (SecondWaitBit > 0 || FstWaitBIt > 0)
                            {
                                if (SecondWaitBit > 0)
                                {
                                    if (!CheckWaitProc(fm1.WaitNowEx, fm1.WaitCntsEx))
                                    {
                                        byte[] AxSub = new byte[4];
                                        MakeStaComs(SecondWaitBit, AxSub, StartWait);
                                        Write_COM_PileUp((byte)SecondWaitBit, 0x2B);
                                        SetStaComs(AxSub);

                                        DummyTag &= ~SecondWaitBit;
                                        SecondWaitBit = 0;
                                    }
                                }
                                if (fm1.WaitCntsEx == fm1.WaitNowEx || fm1.WaitCntsEx == 1)
                                {
                                    if (FstWaitBIt > 0)
                                    {
                                        if (!CheckWaitProc(fm1.WaitNowEx, fm1.WaitCntsEx))
                                        {
                                            byte[] AxSub = new byte[4];
                                            MakeStaComs(FstWaitBIt, AxSub, StartWait);
                                            Write_COM_PileUp((byte)FstWaitBIt, 0x2B);
                                            Write_COM_PileUp((byte)FstWaitBIt, 0x20);
                                            SetStaComs(AxSub);
                                            DummyTag &= ~FstWaitBIt;
                                            FstWaitBIt = 0;
                                        }
                                    }
                                }
                                if (index > 0)
                                {
                                    // The (0x01, 0x06) command is added with the first such send
                                    // only, because DummyFlag is cleared here.
                                    if (DummyFlag != 0)
                                    {
                                        Write_COM_PileUp(0x01, 0x06);
                                        DummyFlag = 0;
                                    }
                                    ftStatus = SendUsb();
                                }
                            }
                        }

                        if (!RunChechFlag)
                        {
                            // The timeout counts only passes without wait-list work. On expiry the
                            // form's stop routine runs, the origin number is recorded in ErrOrgNum
                            // and 12 is returned.
                            if (ChkecTimeOut(ref TimeUpSt, OrgChek_, NotStartedOrgs))
                            {
                                fm1.bt_FStop_sub();
                                fm1.PositionMove = false;
                                fm1.ErrOrgNum = fm1.OrgNum;
                                return 12;
                            }
                        }

                        // Exit requires the motion check, every monitored axis stopped, and
                        // permission to restart.
                        if (status && ExcStatus && RstrtFlag)
                        {
                            //動作完了
                            break;
                        }
                    } while (true);

                    fm1.PositionMove = false;
                    // The polling path returns −10 and does not call UpdateExCnts, unlike the
                    // direct path, which returns 10.
                    return -10;
                }
                else
                {
                    //動作終了
                    fm1.PositionMove = false;
                    // Consumed wait entries are removed from the count so the next call starts at
                    // the first remaining one.
                    UpdateExCnts();
                    return 10;
                }
            }
            //通信が失敗したときは何もしない。
            fm1.PositionMove = false;
            // A failed send still rebases the wait counters and returns the caller's state value
            // unchanged.
            UpdateExCnts();
            return NowFlag;
        }

        /// <summary>
        /// Groups the axes in OrgChek by their stored start command (0x50–0x53 map to slots 0–3)
        /// and ignores any other value. For example, StComm {0x51, 0, 0x51, 0} with OrgChek 0x05
        /// gives AxSub[1] = 0x05. Values are OR-ed in, so callers pass a fresh array.
        /// </summary>
        private void MakeStaComs(int OrgChek, byte[] AxSub, int[] StComm)
        {
            for (int i = 0, ii = 0x01; i < 4; i++)
            {
                if ((OrgChek & ii) == ii)
                {
                    int S0;
                    //2019/11/07☆
                    //仕様では0x50～0x54をサポートしている
                    //実は UsePatternMake_s = 4なので０５０～０５３しか送信していなかったので、すべて（０５０～０５３）処理する。
                    S0 = StComm[i] - 0x50;
                    if (S0 >= 0 && S0 < 4)
                    {
                        AxSub[S0] = (byte)(AxSub[S0] | (byte)ii);
                    }
                }
                ii <<= 1;
            }
        }

        /// <summary>
        /// Queues one start command per nonzero slot, code 0x50 + slot, with the slot's axis mask.
        /// </summary>
        private void SetStaComs(byte[] AxSub)
        {
            for (int i = 0; i < 4; i++)
            {
                if (AxSub[i] != 0)
                {
                    Write_COM_PileUp(AxSub[i], (byte)(0x50 + i));
                }
            }
        }

        /// <summary>
        /// Rebases the wait list after a step: WaitCntsEx keeps only the unconsumed entries, for
        /// example 5 − 2 = 3, and WaitNowEx returns to 0. It reads the class member fm1.
        /// </summary>
        public void UpdateExCnts()
        {
            if (fm1.WaitCntsEx > 0)
            {
                fm1.WaitCntsEx = fm1.WaitCntsEx - fm1.WaitNowEx;
            }
            fm1.WaitNowEx = 0;
        }

        /// <summary>
        /// Copies register 20 of every selected axis into zan and reports true if any of them is 0.
        /// It always scans four axes, whatever AxisConts is.
        /// </summary>
        public bool CheckRPLS_2(int SelAx)
        {
            bool result = false;
            int ii = SelAx;
            for (int i = 0; i < 4; i++)
            {
                if ((ii & 1) == 1)
                {
                    if (REGD[i, 20] == 0)
                    {
                        result = true;
                    }
                    fm1.zan[i] = (ushort)REGD[i, 20];
                }
                ii >>= 1;
            }
            return result;
        }




        /// <summary>
        /// OrgAnalysis Axis One time Pulse 出力動作
        /// </summary>
        public override int OrgOnePulseExe(Form1 f, int NowFlag, int SelTag)
        {
            FTDI.FT_STATUS ftStatus = 0;
            Form1 fm1 = f;
            // The axis is encoded in the state value: NowFlag 30 gives axis 0 and 31 gives axis 1.
            int SelAx = NowFlag - 30; //0, 1

            // Runs only when bits 0 and 2 of register 7 are both set, and returns 0 otherwise.
            if ((fm1.PCL_REG_D[SelTag, SelAx, 7] & 0x05) == 0x05)
            {
                for (int i = 0; i < fm1.UsePatternMake_s; i++)
                {
                    uint tmpData;
                    tmpData = fm1.PCL_REG_D[SelTag, SelAx, i];
                    if (i == 0)
                    {
                        // Register 0 is forced to 1 for this output while the rest of the stored
                        // pattern is written unchanged.
                        tmpData = 0x00000001;
                    }
                    Write_REG_PileUp(tmpData, (byte)(1 << SelAx), (byte)RegW[CT[i]]);
                }
                Write_COM_PileUp((byte)(1 << SelAx), (byte)fm1.PCL_REG_D[SelTag, SelAx, fm1.START_s]);
                ftStatus = SendUsb();
                if (ftStatus == FTDI.FT_STATUS.FT_OK) {
                    // Returns 35 after a successful send and otherwise the unchanged state value.
                    return 35;
                }
                return NowFlag;
            }
            else
                return 0;
        }





        /// <summary>
        /// NB04,05 専用
        /// 現在配列にある内容がデフォルトルール通りか判断する
        /// </summary>
        /// <returns>True :ルール通り False:ルール違反</returns>
        public override bool CheckRegInitialDat(uint[,] RegDat, uint[,] ComDat, int[] ComCnt, uint[,] U_ComDat, int[] U_ComCnt)
        {
            // Every mismatch clears ret but the loop goes on, so all axes are compared. Command
            // lists must match both the current and the default copies, and only the first scomCnt
            // or ucomCnt entries are compared.
            bool ret = true;
            for (int i = 0; i < AxisConts; i++)
            {
                if (c_prmd[i] != RegDat[i, 7]) ret = false;
                if (c_renv1[i] != RegDat[i, 8]) ret = false;
                if (c_renv2[i] != RegDat[i, 9]) ret = false;

                if (scomCnt[i] != ComCnt[i]) ret = false;
                if (scomCntDef[i] != ComCnt[i]) ret = false;
                for (int j = 0; j < scomCnt[i]; j++)
                {
                    if (c_scom[i, j] != ComDat[i, j]) ret = false;
                    if (c_scomDef[i, j] != ComDat[i, j]) ret = false;
                }

                if (ucomCnt[i] != U_ComCnt[i]) ret = false;
                for (int j = 0; j < ucomCnt[i]; j++)
                {
                    if (c_ucom[i, j] != U_ComDat[i, j]) ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// NB06～, NB31
        /// 指令データを配列に格納する(呼び出し元にて基本指令データを上記配列にコピーしておくこと)
        /// </summary>
        /// <param name="RegDat">レジスタ内容</param>
        public override void SetRegInitialDat(uint[,] RegDat, uint[,] ComDat, int[] ComCnt, uint[,] U_ComDat, int[] U_ComCnt)
        {
            for (int i = 0; i < AxisConts; i++)
            {
                //レジスタ設定       
                c_pulse[i] = RegDat[i, 0];             //初速度
                // The first three registers are also stored as c_pulse, c_StartSpeed and
                // c_TopSpeed.
                c_StartSpeed[i] = RegDat[i, 1];        //開始速度
                c_TopSpeed[i] = RegDat[i, 2];          //動作速度

                c_prmv[i] = RegDat[i, 0];      //移動量
                c_prfl[i] = RegDat[i, 1];      //開始速度
                c_prfh[i] = RegDat[i, 2];      //動作速度
                c_prur[i] = RegDat[i, 3];      //加速レート
                c_prdr[i] = RegDat[i, 4];      //減速レート
                c_prmg[i] = RegDat[i, 5];      //パルス出力中の時間
                c_prdp[i] = RegDat[i, 6];      //パルス出力(UP/DIRピン)論理信号の設定
                c_prmd[i] = RegDat[i, 7];      //動作パターン
                c_renv1[i] = RegDat[i, 8];     //パラメータ区間設定１
                c_renv2[i] = RegDat[i, 9];     //パラメータ区間設定２
                c_rirq[i] = RegDat[i, 10];     //指令終了時の割込み NB06～

                // The speed difference is unsigned, so it is meant for the usual case where top
                // speed is at least start speed.
                uint i1 = c_prfh[i] - c_prfl[i]; //最大速度 - 開始速度 = 増速に使用するパルス出力数
                double lu, ld;
                // For example, prfh 1100, prfl 100 and prur 982 give 1000 × 983 / 9830.4 ≈ 99.996,
                // which is truncated to 99 when stored.
                lu = (i1 * (c_prur[i] + 1.0)) / 9830.4;  //加速時間(S)
                if (c_prdr[i] != 0)
                {
                    // A deceleration rate of 0 reuses the acceleration time.
                    ld = (i1 * (c_prdr[i] + 1.0)) / 9830.4;  //減速時間(S)
                }
                else
                {
                    ld = lu;
                }
                c_UpSec[i] = (uint)lu;
                c_DownSec[i] = (uint)ld;

                // Both the current and the default command counts and lists are taken from the
                // input, so CheckRegInitialDat passes immediately after this call.
                scomCnt[i] = ComCnt[i];
                scomCntDef[i] = ComCnt[i];
                for (int j = 0; j < scomCnt[i]; j++)
                {
                    c_scom[i, j] = ComDat[i, j];
                    c_scomDef[i, j] = ComDat[i, j];
                }

                ucomCnt[i] = U_ComCnt[i];
                for (int j = 0; j < ucomCnt[i]; j++)
                {
                    c_ucom[i, j] = U_ComDat[i, j];
                }

                // Each axis's start command defaults to 0x50 + axis index.
                c_comm[i] = (uint)(0x50 + i);
            }
        }


        /// <summary>
        /// NB06～, NB31
        /// 配列から各レジスタデータを取得する
        /// </summary>
        /// <param name="RegDat">[軸数,11]用の配列</param>
        public override void GetRegInitialDat(uint[,] RegDat, uint[,] ComDat, uint[,] U_ComDat)
        {
            for (int i = 0; i < AxisConts; i++)
            {
                RegDat[i, 0] = c_prmv[i];      //移動量
                RegDat[i, 1] = c_prfl[i];      //開始速度
                RegDat[i, 2] = c_prfh[i];      //動作速度
                RegDat[i, 3] = c_prur[i];      //加速レート
                RegDat[i, 4] = c_prdr[i];      //減速レート
                RegDat[i, 5] = c_prmg[i];      //パルス出力中の時間
                RegDat[i, 6] = c_prdp[i];      //パルス出力(UP/DIRピン)論理信号の設定
                RegDat[i, 7] = c_prmd[i];      //動作パターン
                RegDat[i, 8] = c_renv1[i];     //パラメータ区間設定１
                RegDat[i, 9] = c_renv2[i];     //パラメータ区間設定２
                RegDat[i, 10] = c_rirq[i];     //指令終了時の割込み NB06～

                // All s_MaxComm command slots are copied, whatever the stored counts are.
                for (int j = 0; j < s_MaxComm; j++)
                {
                    ComDat[i, j] = c_scom[i, j];
                }
                for (int j = 0; j < s_MaxComm; j++)
                {
                    U_ComDat[i, j] = c_ucom[i, j];
                }
            }
        }

        /// <summary>
        /// NB06～, NB31
        /// デフォルトデータをセットする
        /// </summary>
        public override void Failed_LoadHardSet(ref uint[,] RegDat, ref uint[,] ComDat, ref uint[,] U_ComDat, ref int[] CCnt, ref int defaultFlag)
        {
            for (int i = 0; i < AxisConts; i++)
            {
                // Every axis gets the same default register values.
                RegDat[i, 0] = s_prmv;      //移動量（初速度に読み替え）
                RegDat[i, 1] = s_prfl;      //開始速度
                RegDat[i, 2] = s_prfh;      //動作速度
                RegDat[i, 3] = s_prur;      //加速レート
                RegDat[i, 4] = s_prdr;      //減速レート
                RegDat[i, 5] = s_prmg;      //補正出力中の時間
                RegDat[i, 6] = s_prdp;      //パルス論理
                RegDat[i, 7] = s_prmd;      //動作パターン
                RegDat[i, 8] = s_renv1;     //パラメータ区間設定１
                RegDat[i, 9] = s_renv2;     //パラメータ区間設定２
                RegDat[i, 10] = s_rirq;     //指令終了時の割込み NB06～
                // The command count falls back to its default copy, and the default list entries
                // are zeroed first.
                scomCnt[i] = scomCntDef[i];
                for (int j = 0; j < scomCnt[i]; j++)
                {
                    c_scomDef[i, j] = 0;
                }

                //端末から読み込んだ物と違うので読み込まれた値を代入
                for (int j = 0; j < scomCnt[i]; j++)
                {
                    c_scom[i, j] = c_scomDef[i, j];
                    ComDat[i, j] = c_scom[i, j];
                    U_ComDat[i, j] = c_scom[i, j];
                }
                CCnt[i] = 0;
                // defaultFlag and each CCnt entry are set to 0 for every axis.
                defaultFlag = 0;
            }
        }

        /// <summary>
        /// Returns 8 as soon as another axis (not SelAxis) has the same operation mode but a
        /// different pattern. Otherwise it returns the caller's state value.
        /// </summary>
        int CheckInterpolationOPMode(int NowOP, int NowPT, int[] OthOP, int[] OthPT, int NowFlag)
        {
            for (int i = 0; i < AxisConts; i++)
            {
                if (i != SelAxis)
                {
                    if (NowOP == OthOP[i])
                    {
                        if (NowPT != OthPT[i])
                        {
                            return 8;
                        }
                    }
                }
            }
            return NowFlag;
        }
        

        /// <summary>
        /// マウスダウンしたときに、始動点を選択する
        /// </summary>
        public override void SetStartCommand(Form1 f, int SelTag)
        {
            Form1 fm1 = f;
            int SCMD;
            // Only the low four bits of the combo index are used as the pattern mode.
            SCMD = fm1.cb_PatMode.SelectedIndex & 0x0F;

            fm1.PTMODE[SelTag, SelAxis] = SCMD;
            // Mode 0 selects start command 0x50, mode 1 selects 0x51 and any higher mode selects
            // 0x53. 0x51 is the value OneSetExecute treats as skipping register index 1.
            if (fm1.PTMODE[SelTag, SelAxis] < 2)
            {    // STD-IN RUN
                if (fm1.PTMODE[SelTag, SelAxis] == 0)
                {
                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x50;  //L012
                }
                else
                {
                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x51;  //L004
                }
            }
            else
            {
                fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x53;      //L00E  
            }
            // After the start command changes, the pattern text, the derived registers and the
            // axis image are refreshed, in that order.
            fm1.ChangePatternCreationText();
            CulcRegs(fm1, SelTag);
            fm1.changeImage_pb1(SelTag, SelAxis);
        }
    }
}
