/*
 * Turns the motion settings of the selected tag and axis into PSPC4 register values, error codes
 * and display text, and supplies the low-level pieces for talking to the device over I2C through
 * an FTDI adapter. CulcRegs reads from and writes to the main form. It validates speeds, times and
 * pulse counts in a fixed order, scales the speeds into a band and derives the rate registers. It
 * then either stores the results in PCL_REG_D or leaves them untouched and reports an error code.
 * The *_PileUp helpers each append bytes to the shared PileUpBuffer at index, so a transfer is
 * built by calling them in bus order (start, bytes with acknowledge, reads, stop) before SendUsb
 * is called, as CheckHard does. CheckHard probes the four device numbers with a write and
 * readback, using the RegR/RegW codes that SetInitial_datas fills per BusType, and the remaining
 * methods write the heads of generated C++ sources and format their jump targets and case labels.
 */
using FTD2XX_NET;
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace MP_Builder
{
    public partial class accessPulseGenelator_PSPC4_I2C : accessPulseGenelator
    {

//==============================================================================
//   CulcRegs()
//==============================================================================
        public override void CulcRegs(Form1 f, int SelTag)
        {
            // Inside this method fm1 is a local that refers to the passed form; it hides the
            // class-level fm1 that CheckHard and the header writers use.
            Form1 fm1 = f;

            // When ProFlag is set the method does nothing at all: no registers, labels, error code
            // or redisplay are updated.
            if (!f.ProFlag)
            {

                //***** コントロール変数 *****
                int sm = 0;
                uint stv;
                uint sls;
                uint dtup;
                uint dtdwn;
                uint move;
                uint push;

                int RegName;
                int ent_mode;
                int ext;
                bool Opk;

                // All inputs come from the settings of the selected tag and the axis in SelAxis.
                // push is only used for mode 11.
                stv = fm1.PCL_SET_D[SelTag, SelAxis, fm1.TOP_SPEED_s];
                sls = fm1.PCL_SET_D[SelTag, SelAxis, fm1.START_SPEED_s];
                dtup = fm1.PCL_SET_D[SelTag, SelAxis, fm1.UP_mSEC_s];
                dtdwn = fm1.PCL_SET_D[SelTag, SelAxis, fm1.DOWN_mSEC_s];
                move = fm1.PCL_SET_D[SelTag, SelAxis, fm1.PULSE_s];
                push = fm1.PCL_SET_D[SelTag, SelAxis, fm1.PUSH_RPG_s];
                // RegName holds the operation mode number that chooses the PRMD low nibble.
                // ent_mode chooses the speed profile: 0 gives start command 0x50, 1 gives 0x51,
                // and values above 1 give the ramped commands 0x52/0x53 further down.
                RegName = fm1.OPMODE[SelTag, SelAxis];
                ext = fm1.pulse_cw[SelTag, SelAxis];
                ent_mode = fm1.PTMODE[SelTag, SelAxis];
                Opk = fm1.RMV_CCW_MAX;

                // Moves above 0xFFFF are rejected with code 12 before anything is computed, so the
                // only effects are the disabled Go button, the error message and the redisplay.
                if (move > 0xFFFF)
                {
                    sm = 12;
                }
                else
                {
                    int[] fdmod = new int[4];
                    int[] otmod = new int[4];
                    uint modeBase;
                    uint tmp_PRMD;
                    uint load;
                    uint prmg;
                    uint cof;

                    for (int k = 0; k < AxisConts; k++)
                    {
                        fdmod[k] = fm1.OPMODE[SelTag, k];      //OPMODE-domain
                        otmod[k] = fm1.PTMODE[SelTag, k];      //PTMODE-domain
                    }

                    // modeBase keeps the upper bits of the axis' stored PRMD and clears the low
                    // nibble, which the switch refills with the operation code. Example: c_prmd
                    // 0x0002 with ext 1 and RegName 0 gives 0x0000, then 0x0008, then 0x000A.
                    modeBase = c_prmd[SelAxis] & 0xFFFFFFF0;
                    // ext == 1 adds bit 3 for every mode except the interval timer (4), which
                    // never gets it.
                    if (ext == 1)//[-]pulse output
                    {
                        if (RegName != 4)
                        {
                            modeBase |= 0x0008;
                        }
                    }
                    // Unknown mode numbers fall back to positioning (0x2). Modes 5 and 6 share
                    // 0x5, and modes 1, 10 and 11 share 0x4, so they differ only in how PRMV and
                    // the push register are filled later. OpModeStr is set here even if a later
                    // check fails.
                    switch (RegName)
                    {
                        case 0://Positoning
                            tmp_PRMD = modeBase | 0x0002;
                            f.OpModeStr = "位置決め";
                            break;

                        case 1://Home Return
                            tmp_PRMD = modeBase | 0x0004;
                            f.OpModeStr = "原点復帰";
                            break;

                        case 4://Interval Timer
                            tmp_PRMD = modeBase | 0x0003;		//34rmd-datasheet
                            f.OpModeStr = "タイマー";
                            break;

                        case 5://Home Return(Limited)
                            tmp_PRMD = modeBase | 0x0005;
                            f.OpModeStr = "原点復帰 (制限付き)";
                            break;

                        case 6://Home Return(pase search)
                            tmp_PRMD = modeBase | 0x0005;
                            f.OpModeStr = "原点復帰 (距離の解析)";
                            break;

                        case 10://Positoning(Sensor input)
                            tmp_PRMD = modeBase | 0x0004;
                            f.OpModeStr = "位置決め (センサー入力後)";
                            break;

                        case 11://Home Return(pase+push)
                            tmp_PRMD = modeBase | 0x0004;
                            f.OpModeStr = "原点復帰 (距離の解析+押込)";
                            break;

                        default://Positoning
                            tmp_PRMD = modeBase | 0x0002;
                            f.OpModeStr = "位置決め";
                            break;

                    }//switch

                    // Checks in order: a zero speed (1); a speed above 3276700 (2), where the top
                    // speed counts only for ent_mode > 0 and the start speed only for ent_mode 0;
                    // top not above start in ramped mode (3); top above LPsel (9); start above
                    // LLsel unless ent_mode is 1 (10).
                    if (stv == 0 || sls == 0)
                    {
                        sm = 1;
                    }
                    else if (stv > 3276700 && ent_mode > 0)
                    {
                        sm = 2;
                    }
                    else if (sls > 3276700 && ent_mode == 0)
                    {
                        sm = 2;
                    }
                    else if (stv <= sls && ent_mode > 1)
                    {
                        sm = 3;
                    }
                    else if (stv > fm1.LPsel && ent_mode > 0)
                    {
                        sm = 9;
                    }
                    else if (sls > fm1.LLsel && ent_mode != 1)
                    {
                        sm = 10;
                    }
                    else
                    {
                        // load is the larger speed. Each band limit is 32767 * cof (32767, 65534 =
                        // 2 * 32767, 163835 = 5 * 32767 ... 3276700 = 100 * 32767), so the larger
                        // speed divided by cof stays below 32767.
                        if (stv >= sls)
                        {
                            load = stv;
                        }
                        else
                        {
                            load = sls;
                        }

                        // In every band (prmg + 1) * cof is 300, so the frequency shown later,
                        // scaled speed * 300 / (prmg + 1), equals scaled speed * cof and gives
                        // back the requested speed less the division remainder. Example: stv
                        // 100000 and sls 1000 fall in the 163835 band, giving prmg 59, cof 5, bstv
                        // 20000, bsls 200, and a shown PRFH of 20000 * 300 / 60 = 100000.
                        if (load < 32767)
                        {
                            prmg = 299; cof = 1;
                        }
                        else if (load < 65534)
                        {
                            prmg = 149; cof = 2;
                        }
                        else if (load < 163835)
                        {
                            prmg = 59; cof = 5;
                        }
                        else if (load < 327670)
                        {
                            prmg = 29; cof = 10;
                        }
                        else if (load < 655340)
                        {
                            prmg = 14; cof = 20;
                        }
                        else if (load < 1638350)
                        {
                            prmg = 5; cof = 50;
                        }
                        else if (load < 3276700)
                        {
                            prmg = 2; cof = 100;
                        }
                        else
                        {
                            // Loads of 3276700 and above reuse the last band. With ent_mode 0 the
                            // top speed is not range-checked above, so it can reach this branch.
                            prmg = 2; cof = 100;
                        }

                        // A start speed below cof would scale to bsls 0, so it is rejected with
                        // code 4, except for mode 1, which accepts it.
                        if ((sls < cof) && RegName != 1)
                        {
                            sm = 4;
                        }
                        else
                        {
                            uint bsls;
                            uint bstv;
                            uint up;
                            uint down;
                            uint dp;
                            uint sum;
                            uint upPls;
                            uint dwPls;
                            uint mainPls;
                            double upVal;
                            double dwVal;

                            // Integer division truncates: sls 1999 with cof 5 gives bsls 399, so
                            // the stored PRFL stands for 1995, not 1999.
                            bsls = sls / cof;
                            bstv = stv / cof;

                            // AcDcType 1 uses the squared-speed relation. The other branch derives
                            // the rates linearly from the speed difference and the ramp time.
                            if (fm1.AcDcType == 1)
                            {
                                if (dtup == 0)
                                {
                                    upVal = 0;
                                }
                                else
                                {
                                    // This is the inverse of the ramp pulse count computed below,
                                    // sum * (rate + 1) / ((prmg + 1) * 65536), so here dtup is
                                    // handled as a ramp pulse count. After the rate is rounded up,
                                    // dtup is overwritten with the ramp time from the same formula
                                    // the up-time display uses.
                                    upVal = (double)dtup * (double)(prmg + 1u) * 65536.0 / (bstv * bstv - bsls * bsls) - 1.0;
                                    upVal = Math.Ceiling(upVal);
                                    dtup = (uint)Math.Ceiling((bstv - bsls) * (upVal + 1.0) / 9830.4);
                                }
                                if (dtdwn == 0)
                                {
                                    dwVal = 0;
                                }
                                else
                                {
                                    dwVal = (double)dtdwn * (double)(prmg + 1u) * 65536.0 / (bstv * bstv - bsls * bsls) - 1.0;
                                    dwVal = Math.Ceiling(dwVal);
                                    dtdwn = (uint)Math.Ceiling((bstv - bsls) * (dwVal + 1.0) / 9830.4);
                                }
                            }
                            else
                            {
                                if (ent_mode == 2)
                                { // on if UP/Down type
                                    // Rate = time * 9830.4 / (bstv - bsls) - 1. Example: dtup 100,
                                    // bstv 20000, bsls 200 gives 983040 / 19800 - 1 ≈ 48.65, which
                                    // the cast below truncates to 48.
                                    upVal = dtup * 9830.4 / ((double)bstv - (double)bsls) - 1.0;
                                    dwVal = dtdwn * 9830.4 / ((double)bstv - (double)bsls) - 1.0;
                                }
                                else
                                {
                                    upVal = 0;
                                    dwVal = 0;
                                }

                                // A zero up time sets upVal to 1 only for the range test; up
                                // itself is reset to 0 after the test. A zero down time gives a
                                // down rate of 0.
                                if (dtup == 0)
                                {
                                    upVal = 1;
                                }

                                if (dtdwn == 0)
                                {
                                    dwVal = 0;
                                }
                            }

                            up = (uint)upVal;
                            down = (uint)dwVal;

                            // Rates that do not fit in 16 bits are rejected: code 5 for the up
                            // rate, code 6 for the down rate.
                            if (up > 65535)
                            {
                                sm = 5;
                            }
                            else if (down > 65535)
                            {
                                sm = 6;
                            }
                            else
                            {
                                // sum is bstv² - bsls² in uint. Below the 3276700 limit bstv stays
                                // under 32767, so the square fits.
                                sum = bstv * bstv - bsls * bsls;
                                if (ent_mode == 2)
                                {
                                    // Ramp pulses = sum * (rate + 1) / ((prmg + 1) * 65536).
                                    // Continuing the example, sum = 399960000, and with rate 48
                                    // and prmg 59 the up ramp takes 399960000 * 49 / 3932160 ≈
                                    // 4984 pulses.
                                    upVal = sum * (up + 1.0) / ((prmg + 1.0) * 65536.0);
                                    dwVal = sum * (down + 1.0) / ((prmg + 1.0) * 65536.0);
                                }
                                else
                                {
                                    upVal = 0;
                                    dwVal = 0;
                                }
                                // Zero times force both the pulse count and the rate to 0 after
                                // the range test. dp set here is assigned again in the ent_mode
                                // branch below before it is used.
                                if (dtup == 0)
                                {
                                    upVal = 0;
                                    up = 0;
                                }
                                if (dtdwn == 0)
                                {
                                    dwVal = 0;
                                    down = 0;
                                    dp = 0;
                                }
                                upPls = (uint)upVal;
                                dwPls = (uint)dwVal;
                                // mainPls is computed in uint, so a move shorter than both ramps
                                // wraps around, and the int cast shows it as negative. Example:
                                // move 9000 against ramps of 4984 + 4984 wraps to 4294966328, read
                                // as -968. Code 7 rejects this except in modes 1 and 10.
                                mainPls = move - upPls - dwPls;

                                if ((RegName != 10 && RegName != 1) && (int)mainPls < 0)
                                {
                                    sm = 7;
                                }
                                else
                                {
                                    double freq;
                                    long topTime;
                                    double rateStep;
                                    double decSq;
                                    double remSq;
                                    double endSpd;
                                    double dwTime;

                                    // From here the results go both to the form labels and to
                                    // PCL_REG_D. For modes 1 and 10 a wrapped mainPls is shown as
                                    // its large unsigned value.
                                    fm1.l_PRMV.Text = mainPls.ToString("d");
                                    // The start commands match the STAFL/STAFH/STAD/STAUD values
                                    // defined in the generated data header. Ramped profiles use
                                    // 0x53, or 0x52 when the up time is zero. ent_mode 0 and 1 use
                                    // 0x50 and 0x51 and store a PRDP of 0.
                                    if (ent_mode > 1)
                                    {
                                        fm1.l_UpPulse.Text = upPls.ToString("d");
                                        fm1.l_DwPulse.Text = dwPls.ToString("d");
                                        dp = dwPls;
                                        if (dtup == 0)
                                        {
                                            fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x52;
                                        }
                                        else
                                        {
                                            fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x53;
                                        }
                                    }
                                    else
                                    {
                                        if (ent_mode == 0)
                                        {
                                            fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x50;
                                        }
                                        else
                                        {
                                            fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x51;
                                        }
                                        dp = 0;
                                    }

                                    // PRFH shows the running speed: the start speed for ent_mode 0
                                    // and the top speed otherwise, each as scaled value * 300 /
                                    // (prmg + 1).
                                    if (ent_mode == 0)
                                    {
                                        freq = bsls * 300.0 / (prmg + 1.0);
                                        fm1.l_PRFH.Text = ((int)freq).ToString("d");
                                    }
                                    else
                                    {
                                        freq = bstv * 300.0 / (prmg + 1.0);
                                        fm1.l_PRFH.Text = ((int)freq).ToString("d");
                                    }
                                    // topTime is mainPls / freq scaled by 1000. freq is then
                                    // reused, so PRFL always shows the start-speed frequency.
                                    topTime = (long)(mainPls * 1.0 / freq * 1000.0);
                                    fm1.l_TopTime.Text = topTime.ToString("d");
                                    freq = bsls * 300.0 / (prmg + 1.0);
                                    fm1.l_PRFL.Text = ((int)freq).ToString("d");

                                    // Estimates the speed left after dp deceleration pulses,
                                    // endSpd = sqrt(bstv² - dp * (prmg + 1) * 65536 / (down + 1)),
                                    // and the time to get there. dp * (prmg + 1u) is multiplied in
                                    // uint before the double multiply. The result is shown only
                                    // when CorrectCalculationError is set.
                                    rateStep = 65536.0 / (down + 1u);
                                    decSq = (double)(dp * (prmg + 1u) * rateStep);
                                    remSq = (double)(bstv * bstv - decSq);
                                    endSpd = Math.Sqrt(remSq);
                                    dwTime = (double)(bstv - endSpd) * (down + 1.0) / 9830.4;

                                    // Display times invert the linear rate formula: (bstv - bsls)
                                    // * (rate + 1) / 9830.4. With the example (19800, rate 48) the
                                    // up time is 19800 * 49 / 9830.4 ≈ 98.7, shown as 98.
                                    sum = bstv - bsls;
                                    if (ent_mode == 2)
                                    {
                                        upVal = sum * (up + 1.0) / 9830.4;
                                        dwVal = sum * (down + 1.0) / 9830.4;
                                    }
                                    else
                                    {
                                        upVal = 0;
                                        dwVal = 0;
                                    }
                                    // A zero down rate with a non-zero down time shows the up time
                                    // as the down time.
                                    if (down == 0 && dtdwn != 0)
                                    {
                                        dwVal = upVal;
                                    }

                                    fm1.l_UpTime.Text = ((int)upVal).ToString("d");
                                    fm1.l_DwTime.Text = ((int)dwVal).ToString("d");

                                    // This replaces the integer down time with the endSpd-based
                                    // estimate, to one decimal place.
                                    if (fm1.CorrectCalculationError)
                                    {
                                        fm1.l_DwTime.Text = dwTime.ToString("0.0");
                                    }

                                    // PRMV holds the target: 0 for mode 1, the move added to
                                    // AnalysisPositioning for mode 6, and the raw move for every
                                    // other mode.
                                    if (RegName == 1)
                                    {        //ORIGIN_RET
                                        fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMV_s] = 0;
                                    }
                                    else if (RegName == 6)
                                    {   //ORIGIN_RET(pase search)
                                        fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMV_s] = fm1.AnalysisPositioning + move;
                                    }
                                    else
                                    {
                                        fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMV_s] = move;
                                    }

                                    // PRFL and PRFH receive the scaled speeds bsls and bstv, which
                                    // the chip multiplies back through prmg, not the requested
                                    // speeds.
                                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRFL_s] = bsls;
                                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRFH_s] = bstv;
                                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRUR_s] = up;
                                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRDR_s] = down;
                                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMG_s] = prmg;
                                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRDP_s] = dp;
                                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMD_s] = tmp_PRMD;

                                    // The push register is cleared for every mode other than 11,
                                    // so a value from an earlier mode 11 calculation does not stay
                                    // behind.
                                    if (RegName == 11)
                                    {
                                        fm1.PCL_REG_D[SelTag, SelAxis, fm1.Prmv_ps] = push;
                                    }
                                    else
                                    {
                                        fm1.PCL_REG_D[SelTag, SelAxis, fm1.Prmv_ps] = 0;
                                    }
                                    // Go is enabled only on this success path; any non-zero sm
                                    // disables it again below.
                                    fm1.b_go.Enabled = true;
                                }
                            }
                        }
                    }
                }

                if (sm != 0)
                {
                    fm1.b_go.Enabled = false;
                }

                // SetMessErr receives the code even when it is 0. ErrorType stores non-zero codes
                // offset by 1000, so code 7 is kept as 1007.
                fm1.SetMessErr(sm);
                if (sm == 0)
                {
                    fm1.ErrorType[SelTag] = 0;
                }
                else
                {
                    fm1.ErrorType[SelTag] = sm + 1000;
                }
                // DispRegs runs on every path. On a failure PCL_REG_D still holds the values of
                // the last successful calculation.
                fm1.DispRegs(SelTag);
            }
        }



//==============================================================================
//   Pack and GO Section
//==============================================================================

//******************************
// StartCondition_PileUp()
//******************************
        private void StartCondition_PileUp()
        {
            // I2C start: both lines high (0x03), then SDA low while SCL stays high (0x01), then
            // SCL low (0x00). The third byte 0x03 of each triple, per the line comments, makes
            // Bit0 (SCL) and Bit1 (SDA) outputs.
            PileUpBuffer[index++] = 0x80;		// WRITE Port0
            PileUpBuffer[index++] = 0x03;		// START Bit 落ち
            PileUpBuffer[index++] = 0x03;		// from 0 to 3 採用の場合、Bit0:SCLO 出力｀L｀Bit1:SDAO 出力｀L
            PileUpBuffer[index++] = 0x80;		// WRITE Port0
            PileUpBuffer[index++] = 0x01;		// START Bit 立ち上がり
            PileUpBuffer[index++] = 0x03;		// from 1 to 3 採用の場合、Bit0:SCLO 出力＼L＼Bit1:SDAO 出力｀L
            PileUpBuffer[index++] = 0x80;		// WRITE Port0
            PileUpBuffer[index++] = 0x00;		// START Bit
            PileUpBuffer[index++] = 0x03;		// Bit1,Bit0:SCLO,SDAO 出力｀L｀リセット
        }

//******************************
// StopCondition_PileUp()
//******************************
        private void StopCondition_PileUp()
        {
            // I2C stop: with SCL high and SDA low (0x01), SDA is raised (0x03). This starts from
            // the low lines left by the byte and read steps.
            PileUpBuffer[index++] = 0x80;		// WRITE Port0
            PileUpBuffer[index++] = 0x01;		// START Bit 落ち
            PileUpBuffer[index++] = 0x03;		// from 0 to 3 採用の場合、Bit0:SCLO 出力｀L｀Bit1:SDAO 出力＼L
            PileUpBuffer[index++] = 0x80;		// WRITE Port0
            PileUpBuffer[index++] = 0x03;		// START Bit 立ち上がり
            PileUpBuffer[index++] = 0x03;		// from 1 to 3 採用の場合、Bit0:SCLO 出力＼L
        }

//******************************
// SendByteAndCheckACK_PileUp()
//******************************
        private void SendByteAndCheckACK_PileUp(byte data, ref uint Rcnt, ref uint Acnt)
        {
            // The data byte follows the 0x11 command. The next triple (value 0x00, mask 0x01)
            // keeps only SCL as an output, releasing SDA so the device can drive the acknowledge
            // that the 0x22 command samples. The last triple drives both lines low again. Rcnt and
            // Acnt each grow by one reply byte, which AckCheck examines later.
            PileUpBuffer[index++] = 0x11;		// 通信
            PileUpBuffer[index++] = 0;
            PileUpBuffer[index++] = 0;
            PileUpBuffer[index++] = data;
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x00;		// Port0
            PileUpBuffer[index++] = 0x01;		// ライン
            PileUpBuffer[index++] = 0x22;		// 通信
            PileUpBuffer[index++] = 0;
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x00;		// Port0
            PileUpBuffer[index++] = 0x03;		// ライン
            Rcnt++;
            Acnt++;
        }
//******************************
// Immediate_PileUp()
//******************************
        private void Immediate_PileUp()
        {
            PileUpBuffer[index++] = 0x87;
        }
//******************************
// ReadByte_PileUp()
//******************************
        private void ReadByte_PileUp(bool Ack, ref uint Rcnt)
        {
            // Queues a 0x20 one-byte read, then the ACK or NACK to send back: ACK asks the device
            // for more bytes and NACK ends the read. The trailing triple releases SDA. Only Rcnt
            // grows, because a read byte is data, not an acknowledge.
            PileUpBuffer[index++] = 0x20;		// 通信
            PileUpBuffer[index++] = 0;
            PileUpBuffer[index++] = 0;
            if (Ack)
            {
                ACK_send_PileUp();
            }
            else
            {
                NACK_send_PileUp();
            }
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x00;		// Port0
            PileUpBuffer[index++] = 0x01;		// ライン
            Rcnt++;
        }
//******************************
// ReadMode_PileUp()
//******************************
        public void ReadMode_PileUp()
        {
            // Releases SDA by keeping only SCL as an output, with both values low, so the next bit
            // can come from the device.
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x00;		// Port0
            PileUpBuffer[index++] = 0x01;		// ライン
        }
//******************************
// ACK_send_PileUp()
//******************************
        public void ACK_send_PileUp()
        {
            // ACK: SDA is held low with both lines as outputs, then SCL pulses high (0x01) and low
            // again, so the device sees a low SDA during the clock. The first triple is repeated,
            // which holds the low level for one extra command.
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x00;		// Port0
            PileUpBuffer[index++] = 0x03;		// ライン
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x00;		// Port0
            PileUpBuffer[index++] = 0x03;		// ライン
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x01;		// Port0
            PileUpBuffer[index++] = 0x03;		// ライン
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x00;		// Port0
            PileUpBuffer[index++] = 0x03;		// ライン
        }
//******************************
// NACK_send_PileUp()
//******************************
        public void NACK_send_PileUp()
        {
            // NACK: the same clock pulse with SDA high (0x02 before and after, 0x03 while SCL is
            // high), which tells the device to stop sending.
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x00;		// Port0
            PileUpBuffer[index++] = 0x03;		// ライン
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x02;		// Port0
            PileUpBuffer[index++] = 0x03;		// ライン
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x03;		// Port0
            PileUpBuffer[index++] = 0x03;		// ライン
            PileUpBuffer[index++] = 0x80;		// WRITE
            PileUpBuffer[index++] = 0x02;		// Port0
            PileUpBuffer[index++] = 0x03;		// ライン
        }

//******************************
// AckCheck()
//******************************
        private uint AckCheck(byte[] Rbuff, ref uint Acnt)
        {
            // Returns the 1-based position of the first reply byte with bit 0 set, or 0 when all
            // Acnt bytes have it clear. For Rbuff {0x00, 0x01, 0x00} and Acnt 3 it returns 2. Acnt
            // is reset to 0 either way, so the next batch counts from zero. Rbuff must hold at
            // least Acnt bytes.
            uint tmpadd = 0;
            for (uint i = 0; i < Acnt; i++)
            {
                if ((Rbuff[i] & 0x01) != 0)
                {
                    tmpadd = i + 1;						// Check ADD (1 = first byte; 0 = all ACK)
                    break;
                }
            }
            Acnt = 0;
            return tmpadd;
        }
        public override int CheckHardType()
        {
            return -1;
        }


        public override void CheckHard(ref FTDI.FT_STATUS fts)
        {
            // Ds is the loop variable itself, so the class-level Ds changes for each probe and is
            // restored from oldDs afterwards.
            bool anyHards = false;
            int oldDs = Ds;

            // UseDevNo is cleared first, so only devices that answer during this call end up
            // marked.
            for (int i = 0; i < 4; i++)
            {
                fm1.UseDevNo[i] = false;
            }
            for (Ds = 0; Ds < 4; Ds++)
            {
                uint dumcnt = 0;
                // Each probe writes 0x1234 to RMV, sends it, calls AllReadUsb, then queues and
                // sends a read of RMV before reading the reply.
                Write_REG_PileUp(0x1234, 1, (byte)RegW[RMV]);
                fts = SendUsb();
                fm1.AllReadUsb();
                Read_REG_PileUp((byte)RegR[RMV]);
                fts = SendUsb();
                if (fts == FTDI.FT_STATUS.FT_OK)
                {
                    fts = ReadUsb(ref ReadBuffer, ref dumcnt);
                    int testReadCnt;
                    // The 16-bit value is rebuilt as high * MAX_REG + low. For BusType 0 the bytes
                    // are at 3 and 2; for any other BusType they are at 10 and 9.
                    if (BusType == 0) testReadCnt = ReadBuffer[3] * MAX_REG + ReadBuffer[2];
                    else testReadCnt = ReadBuffer[10] * MAX_REG + ReadBuffer[9];
                    // A matching readback marks the device as present, and RMV is written back to
                    // 0 so the probe value does not stay in the device.
                    if (testReadCnt == 0x1234)
                    {
                        Write_REG_PileUp(0x0000, 1, (byte)RegW[RMV]);
                        fts = SendUsb();
                        fm1.UseDevNo[Ds] = true;
                        anyHards = true;
                    }
                }
            }
            Ds = oldDs;

            fm1.CheckConected(true);

            if (!anyHards)
            {
                fts = FTDI.FT_STATUS.FT_OTHER_ERROR;
            }

            fm1.SetDevSelNum();
            // The final status follows the first marked device. If one exists, fts becomes FT_OK
            // and the selector shows that device; otherwise FT_OTHER_ERROR replaces any status
            // from the last transfer.
            int SelectedDevice = -1;
            for (int i = 0; i < 4; i++)
            {
                if (fm1.UseDevNo[i])
                {
                    SelectedDevice = i;
                    break;
                }
            }
            if ((SelectedDevice >= 0))
            {
                fts = FTDI.FT_STATUS.FT_OK;
                fm1.cb_DevSelNum.SelectedIndex = SelectedDevice;
                fm1.CheckConected(false);
            }
            else
            {
                fts = FTDI.FT_STATUS.FT_OTHER_ERROR;
            }
        }

        public override void SetInitial_datas()
        {
            //*********** device specific ***************
            UseSAccel = false;
            // The 22 registers are named in RegName and indexed the same way in ReadF, RegR and
            // RegW.
            DeviceType = "PSPC4";
            MaxRegs = 22;     //the number of motion registers
            s_NumberOfRegTypes = 12;
            s_NumberOfSetRegs = 11;
            DefaultCnt = 8;

            PortConts = 4;
            ReadF[0] = 0; // RMV
            ReadF[1] = 1; // PRMV
            ReadF[2] = 0; // RFH
            ReadF[3] = 1; // PRFH
            ReadF[4] = 0; // RUR
            ReadF[5] = 1; // PRUR
            ReadF[6] = 0; // RDR
            ReadF[7] = 1; // PRDR
            ReadF[8] = 0; // RDP
            ReadF[9] = 1; // PRDP
            ReadF[10] = 0; // RMD
            ReadF[11] = 1; // PRMD
            ReadF[12] = 1; // RFL
            ReadF[13] = 1; // RMG
            ReadF[14] = 1; // RENV1
            ReadF[15] = 1; // RENV2
            ReadF[16] = 0; // SRCUNL
            ReadF[17] = 0; // SRCUNH
            ReadF[18] = 1; // SRIRQ
            ReadF[19] = 2; // RRIST
            ReadF[20] = 2; // SRPLS
            ReadF[21] = 2; // RSPD

            RegName[0] = "RMV";
            RegName[1] = "PRMV";
            RegName[2] = "RFH";
            RegName[3] = "PRFH";
            RegName[4] = "RUR";
            RegName[5] = "PRUR";
            RegName[6] = "RDR";
            RegName[7] = "PRDR";
            RegName[8] = "RDP";
            RegName[9] = "PRDP";
            RegName[10] = "RMD";
            RegName[11] = "PRMD";
            RegName[12] = "RFL";
            RegName[13] = "RMG";
            RegName[14] = "RENV1";
            RegName[15] = "RENV2";
            RegName[16] = "SRCUNL";
            RegName[17] = "SRCUNH";
            RegName[18] = "SRIRQ";
            RegName[19] = "RRIST";
            RegName[20] = "SRPLS";
            RegName[21] = "RSPD";

            // BusType 1 uses the same code for reading and writing. Other bus types read with
            // 0xC0/0xD0 codes and write with 0x80/0x90 codes. In both cases the odd indices 1 to
            // 11 (PRMV ... PRMD) take the lower group and the rest take the upper group.
            if (BusType == 1)
            {
                RegR[0] = 0x70;
                RegR[1] = 0x60;
                RegR[2] = 0x71;
                RegR[3] = 0x61;
                RegR[4] = 0x72;
                RegR[5] = 0x62;
                RegR[6] = 0x73;
                RegR[7] = 0x63;
                RegR[8] = 0x74;
                RegR[9] = 0x64;
                RegR[10] = 0x75;
                RegR[11] = 0x65;
                RegR[12] = 0x76;
                RegR[13] = 0x77;
                RegR[14] = 0x78;
                RegR[15] = 0x79;
                RegR[16] = 0x7A;
                RegR[17] = 0x7B;
                RegR[18] = 0x7C;     //SRIRQ
                RegR[19] = 0x7D;     //RRIST
                RegR[20] = 0x7E;     //SRPLS
                RegR[21] = 0x7F;  //RSPD

                RegW[0] = 0x70;
                RegW[1] = 0x60;
                RegW[2] = 0x71;
                RegW[3] = 0x61;
                RegW[4] = 0x72;
                RegW[5] = 0x62;
                RegW[6] = 0x73;
                RegW[7] = 0x63;
                RegW[8] = 0x74;
                RegW[9] = 0x64;
                RegW[10] = 0x75;
                RegW[11] = 0x65;
                RegW[12] = 0x76;
                RegW[13] = 0x77;
                RegW[14] = 0x78;
                RegW[15] = 0x79;
                RegW[16] = 0x7A;
                RegW[17] = 0x7B;
                RegW[18] = 0x7C;     //SRIRQ
                RegW[19] = 0x7D;     //RRIST
                RegW[20] = 0x7E;     //SRPLS
                RegW[21] = 0x7F;  //RSPD
            }
            else
            {
                RegR[0] = 0xD0;
                RegR[1] = 0xC0;
                RegR[2] = 0xD1;
                RegR[3] = 0xC1;
                RegR[4] = 0xD2;
                RegR[5] = 0xC2;
                RegR[6] = 0xD3;
                RegR[7] = 0xC3;
                RegR[8] = 0xD4;
                RegR[9] = 0xC4;
                RegR[10] = 0xD5;
                RegR[11] = 0xC5;
                RegR[12] = 0xD6;
                RegR[13] = 0xD7;
                RegR[14] = 0xD8;
                RegR[15] = 0xD9;
                RegR[16] = 0xDA;
                RegR[17] = 0xDB;
                RegR[18] = 0xDC;     //SRIRQ
                RegR[19] = 0xDD;     //RRIST
                RegR[20] = 0xDE;     //SRPLS
                RegR[21] = 0xDF;  //RSPD

                // These write codes are the ones the generated data header hard-codes in RegWt,
                // for example PRMV 0x80, RFL 0x96 and RMG 0x97.
                RegW[0] = 0x90;
                RegW[1] = 0x80;
                RegW[2] = 0x91;
                RegW[3] = 0x81;
                RegW[4] = 0x92;
                RegW[5] = 0x82;
                RegW[6] = 0x93;
                RegW[7] = 0x83;
                RegW[8] = 0x94;
                RegW[9] = 0x84;
                RegW[10] = 0x95;
                RegW[11] = 0x85;
                RegW[12] = 0x96;
                RegW[13] = 0x97;
                RegW[14] = 0x98;
                RegW[15] = 0x99;
                RegW[16] = 0x9A;
                RegW[17] = 0x9B;
                RegW[18] = 0x9C;     //SRIRQ
                RegW[19] = 0x9D;     //RRIST
                RegW[20] = 0x9E;     //SRPLS
                RegW[21] = 0x9F;  //RSPD

            }

            CT[0] = 1;
            CT[1] = 12;
            CT[2] = 3;
            CT[3] = 5;
            CT[4] = 7;
            CT[5] = 13;
            CT[6] = 9;
            CT[7] = 11;
            CT[8] = -1;
            CT[9] = -1;
            CT[10] = -1;
            CT[11] = 14;
            CT[12] = 15;
            CT[13] = -1;
            SendByte[0] = 0x02;
            SendByte[1] = 0x02;
            SendByte[2] = 0x02;
            SendByte[3] = 0x02;
            SendByte[4] = 0x02;
            SendByte[5] = 0x02;
            SendByte[6] = 0x02;
            SendByte[7] = 0x02;

            // Every axis starts with prmg 299. That equals the 0x012B written into rmg_ini of the
            // data header and the prmg of the slowest band in CulcRegs. CulcRegs replaces c_prmd's
            // low nibble anyway.
            for (int i = 0; i < 4; i++)
            {
                c_prmg[i] = 299;
                c_prmd[i] = 0x0002;

                c_renv1[i] = 0x0002;
                c_renv2[i] = 0x0000;		// deceleration pulse mask disable

            }
        }

        public override bool Generate_CSharp_Source(Form1 f, string PclFileName)
        {
            return false;
        }
        /// <summary>
        /// This writes the head of the flow source, ending with the switch on ExePoint still open;
        /// the caller must emit the cases and closing braces. When HardNum is -1, the header names
        /// No_select and the description is left empty.
        /// </summary>
        private void FlowSampleHeader_cpp(StreamWriter writer, string fname, string dname)
        {
            string window0 = "//  Motion Pattern Builder  ( for No_select )";
            DateTime clock = DateTime.Now;

            if (fm1.HardNum > -1)
                window0 = "//  Motion Pattern Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";


            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            writer.WriteLine(window0);
            writer.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            writer.WriteLine("//   Description = [" + (fm1.HardNum > -1 ? fm1.PRODUCT_NAME[fm1.HardNum] : "") + "]");
            writer.WriteLine("//");
            writer.WriteLine("//  Generate C# flow source file.");
            writer.WriteLine("//   name   = " + fname);
            writer.WriteLine("//   folder = " + dname);
            // The date line uses DateTime.Now at call time, so the output differs from run to run.
            writer.WriteLine("//   date   = " + clock.ToString());
            writer.WriteLine("//");
            writer.WriteLine("//  ELROVEX Co., Ltd.");
            writer.WriteLine("//");
            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("");
            // MpbSample_data.h is the file whose start DataSampleHeader_cpp writes; its include
            // guard is _MPB_SAMPLE_DATA_H_.
            writer.WriteLine("#include \"MpbSample_data.h\"");
            writer.WriteLine("#include \"TargetDevice.h\"");
            writer.WriteLine("#include \"MpbSample_flow.h\"");
            writer.WriteLine("");
            writer.WriteLine("void DebugTxt(int wr1);");
            writer.WriteLine("");
            writer.WriteLine("extern Mpb_Samples sample;");
            writer.WriteLine("extern int ExePoint;//Number of execution point");
            writer.WriteLine("extern unsigned short REG[WorkBuffSize];");
            writer.WriteLine("extern bool ZeroFlag;");
            writer.WriteLine("extern bool OverFlag;");
            writer.WriteLine("");
            writer.WriteLine("Target_Device pspc4_hw;");
            writer.WriteLine("");
            writer.WriteLine("///////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            // The generated begin() writes RMG, RENV1 and RENV2 once from the rmg_ini, Renv1_ini
            // and Renv2_ini arrays in the data header.
            writer.WriteLine("void  MPB_flowchart::begin(void)");
            writer.WriteLine("{");
            //----------------------------- Initialize ---------------------------------
            //--------------------------------------------------------------------------
            writer.WriteLine("  pspc4_hw.WriteReg_hw_ini(WRMG, sample.rmg_ini);");
            writer.WriteLine("  pspc4_hw.WriteReg_hw_ini(WRENV1, sample.Renv1_ini);");
            writer.WriteLine("  pspc4_hw.WriteReg_hw_ini(WRENV2, sample.Renv2_ini);");
            writer.WriteLine("}");
            writer.WriteLine("");

            writer.WriteLine("");
            writer.WriteLine("/////////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("void  MPB_flowchart::execute(void)");
            writer.WriteLine("{");
            writer.WriteLine("  int Add = 1;");
            writer.WriteLine("");
            writer.WriteLine("  switch(ExePoint)");
            writer.WriteLine("  {");
        }

        //*******************************************************************************
        // DataSampleHeader_cpp()
        //*******************************************************************************
        private void DataSampleHeader_cpp(StreamWriter writer, string fname, string dname, int FCnt, int mcCnt)
        {
            // Writes the head of the data header and leaves the include guard, the class and the
            // RegDat initializer open, so the caller must write the rows and close them. FCnt
            // becomes TortalPoints and mcCnt becomes RegDatCnt. The current Ds becomes the device
            // address, so Ds must already hold the wanted device.
            string window0 = "//  Motion Pattern Builder  ( for No_select )";
            DateTime clock = DateTime.Now;

            if (fm1.HardNum > -1)
                window0 = "//  Motion Pattern Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";

            //---------------------------- Save Files heard -------------------------------
            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            writer.WriteLine(window0);
            writer.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            writer.WriteLine("//   Description = [" + (fm1.HardNum > -1 ? fm1.PRODUCT_NAME[fm1.HardNum] : "") + "]");
            writer.WriteLine("//");
            writer.WriteLine("//  Generate C++ data source file.");
            writer.WriteLine("//   name   = " + fname);
            writer.WriteLine("//   folder = " + dname);
            writer.WriteLine("//   date   = " + clock.ToString());
            writer.WriteLine("//");
            writer.WriteLine("//  ELROVEX Co., Ltd.");
            writer.WriteLine("//");
            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");

            writer.WriteLine("");
            writer.WriteLine("#ifndef _MPB_SAMPLE_DATA_H_");
            writer.WriteLine("#define _MPB_SAMPLE_DATA_H_");
            writer.WriteLine("");
            writer.WriteLine("//----------------------------------------------");
            writer.WriteLine("#define AxisCnt 4");
            writer.WriteLine("#define RegCnt  7");
            writer.WriteLine("");
            // The indices WPRMV ... WRENV2 (0 to 9) follow the order of the RegWt table below.
            // RegCnt 7 covers the first seven, and each RegDat axis row holds RegCnt + 1 entries.
            writer.WriteLine("#define WPRMV  0");
            writer.WriteLine("#define WRFL   1");
            writer.WriteLine("#define WPRFH  2");
            writer.WriteLine("#define WPRUR  3");
            writer.WriteLine("#define WPRDR  4");
            writer.WriteLine("#define WPRDP  5");
            writer.WriteLine("#define WPRMD  6");
            writer.WriteLine("#define WRMG   7");
            writer.WriteLine("#define WRENV1 8");
            writer.WriteLine("#define WRENV2 9");
            writer.WriteLine("#define STAFL  0x50");
            writer.WriteLine("#define STAFH  0x51");
            writer.WriteLine("#define STAD   0x52");
            writer.WriteLine("#define STAUD  0x53");
            writer.WriteLine("");
            writer.WriteLine("class Mpb_Samples");
            writer.WriteLine("{");
            writer.WriteLine("  public:");
            writer.WriteLine("");
            writer.WriteLine("  //----------------------------------------------");
            writer.WriteLine("  //");
            writer.WriteLine("  const int TortalPoints = " + FCnt + ";//case Counts");
            writer.WriteLine("  static const char Ds = " + Ds + "; //Device Address");
            writer.WriteLine("  static const int RegDatCnt = " + mcCnt + ";//Number of pattern parts in FlowChart");
            writer.WriteLine("");

            // The codes are fixed to the non-BusType-1 RegW values, whatever BusType is in use.
            writer.WriteLine("  char RegWt[10] = ");
            writer.WriteLine("               {");
            writer.WriteLine("                0x80, //PRMV");
            writer.WriteLine("                0x96, //RFL");
            writer.WriteLine("                0x81, //PRFH");
            writer.WriteLine("                0x82, //PRUR");
            writer.WriteLine("                0x83, //PRDR");
            writer.WriteLine("                0x84, //PRDP");
            writer.WriteLine("                0x85, //PRMD");
            writer.WriteLine("                0x97, //RMG");
            writer.WriteLine("                0x98, //RENV1");
            writer.WriteLine("                0x99  //RENV2");
            writer.WriteLine("               };");
            writer.WriteLine("");
            writer.WriteLine("");
            writer.WriteLine("");
            writer.WriteLine("  short Renv1_ini[4] =");
            writer.WriteLine("          {");
            // Renv1_ini and Renv2_ini take the current c_renv1/c_renv2 of the four axes, each
            // written as eight hex digits.
            writer.WriteLine("            0x" + c_renv1[0].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv1[1].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv1[2].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv1[3].ToString("X8"));
            writer.WriteLine("          };");
            writer.WriteLine("");
            writer.WriteLine("  short Renv2_ini[4] =");
            writer.WriteLine("          {");
            writer.WriteLine("            0x" + c_renv2[0].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv2[1].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv2[2].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv2[3].ToString("X8"));
            writer.WriteLine("          };");

            writer.WriteLine("");
            writer.WriteLine("  short rmg_ini[4] =");
            writer.WriteLine("          {");
            // rmg_ini is fixed at 0x012B (299) for every axis instead of being taken from c_prmg.
            writer.WriteLine("            0x012B,");
            writer.WriteLine("            0x012B,");
            writer.WriteLine("            0x012B,");
            writer.WriteLine("            0x012B");
            writer.WriteLine("          };");
            writer.WriteLine("");
            writer.WriteLine("");
            writer.WriteLine("  ////////////////////////////////////////////////////////////////////");
            writer.WriteLine("  //flow datas");

            //*******************************************************************************
            writer.WriteLine("  short RegDat[RegDatCnt][AxisCnt][(RegCnt + 1)] =");
            writer.WriteLine("           {");
        }

        //********************************************************| ***********
        public int SerchJumpPoint(string[] Label, int[] JmpPoint, string target, int MaxAdd)
        {
            // Scans the parallel Label and JmpPoint arrays from index 0 until a negative JmpPoint
            // ends the list, and returns the JmpPoint of the first label equal to target. Example:
            // Label {"A", "B"}, JmpPoint {3, 7, -1}: target "B" returns 7, and target "C" returns
            // MaxAdd. The arrays need a negative JmpPoint after the last used entry.
            int OutAdd = -1;
            int flgIn = 0;
            for (int i = 0;
                (flgIn != -1) && (JmpPoint[i] >= 0);
                i++)
            {
                if (Label[i] == target)
                {
                    OutAdd = JmpPoint[i];
                    flgIn = -1;
                    break;
                }
            }
            if (OutAdd == -1) OutAdd = MaxAdd;
            return OutAdd;
        }
        //*******************************************************************************
        // MakeCaseLine(int cnt)
        //*******************************************************************************
        public string MakeCaseLine(int cnt)
        {
            // Pads the number to three columns so generated case labels line up: 7 gives "    case
            // 7 : ", 42 gives "    case  42 : ", and 100 or more gets no padding.
            string outstr;
            outstr = "    case ";
            if (cnt < 10)
                outstr = outstr + "  ";
            else if (cnt < 100)
                outstr = outstr + " ";
            outstr = outstr + cnt.ToString() + " : ";
            return outstr;
        }

        //*******************************************************************************

    }
}
