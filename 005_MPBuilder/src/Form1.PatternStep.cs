/*
 * Builds the display text and preview images for the selected step and handles the controls that
 * edit it. Per-step arrays indexed by SelTag and axis (AxisUse, OPMODE, PTMODE, pulse_cw, COMM)
 * feed the text builders, and PointValue with InBlockCnt feed the multiple-operation waveform
 * drawn into pb_fk. Most edit handlers run in one order: return while ProFlag is set, write the
 * new value into PCL_SET_D or COMM, call hPulGen.CulcRegs, redraw, then add ModifyA to ModifyF,
 * which records nothing while ModifyA is 0. Axis loops read a bitmask whose bit 0 is the first
 * axis and shift it right once per axis. KeyDown and KeyPress handlers share KeyCancel to drop
 * unwanted keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FTD2XX_NET;
using Culc_PCL;

namespace MP_Builder
{ 
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds two text lines and four colors for the selected step and hands them to
        /// DrawText_PC. The first line gives a direction per axis and the second gives one letter
        /// per axis from OPMODE. A step for which Check_MultipleOperation is true skips all of this
        /// and is drawn by the multiple-operation path.
        /// </summary>
        private void PatternCreationTextDraw()
        {
            if (Check_MultipleOperation(SelTag))
            {
                MultipleOperationCreationText_and_Image(true);
            }
            else
            {
                string st0 = "";
                string st1;
                string st2 = "";
                int axis = AxisUse[SelTag];
                // With FMC32 hardware the mask is replaced by 1, so only the first axis counts as
                // in use, whatever AxisUse holds.
                if (HARD_NAME[HardNum].Contains("FMC32"))
                {
                    axis = (int)1;          //YZU   use but not use axis
                }
                // Bit 0 of the mask belongs to axis 0 and the mask shifts right after each axis.
                // With mask 5, four axes, pulse_cw all 0 and no OPMODE of 4, st0 becomes "CW   --
                // CW   --".
                for (int i = 0; i < hPulGen.AxisConts; i++)
                {
                    // An axis in use whose OPMODE is 4 is shown as " --", the same as an unused
                    // axis.
                    if ((axis & 1) == 1 && OPMODE[SelTag, i] != 4)
                    {
                        // A pulse_cw value of 0 means CW, and any other value shows CCW.
                        if (pulse_cw[SelTag, i] == 0)
                        {
                            st0 += st2 + "CW";
                        }
                        else
                        {
                            st0 += st2 + "CCW";
                        }
                    }
                    else
                    {
                        st0 += st2 + " --";
                    }
                    axis >>= 1;
                    // The separator is empty for the first axis, so the line never starts with
                    // spaces.
                    st2 = "  ";
                }
                st1 = "Operation =";
                axis = AxisUse[SelTag];
                if (HARD_NAME[HardNum].Contains("FMC32"))
                {
                    axis = (int)1;          //YZU   use but not use axis
                }
                for (int i = 0; i < hPulGen.AxisConts; i++)
                {
                    if ((axis & 1) == 1)
                    {
                        // Each listed OPMODE value maps to one letter. Values with no case, such
                        // as 0, 9 or 10, fall to " P".
                        switch (OPMODE[SelTag, i])
                        {
                            case 1: st1 += " O"; break;
                            case 2: st1 += " L"; break;
                            case 3: st1 += " C"; break;
                            case 4: st1 += " T"; break;
                            case 5: st1 += " U"; break;
                            case 6: st1 += " A"; break;
                            case 7: st1 += " Q"; break;
                            case 8: st1 += " E"; break;
                            case 11: st1 += " a"; break;
                            default: st1 += " P"; break;
                        }
                        // The real AxisUse is tested here, not the forced mask. With FMC32,
                        // AxisUse 0, OPMODE 2 on the first axis and four axes, st1 becomes
                        // "Operation = L/S - - -".
                        if (HARD_NAME[HardNum].Contains("FMC32") && AxisUse[SelTag] == 0)
                        {
                            st1 += "/S";
                        }
                    }
                    else
                    {
                        st1 += " -";
                    }
                    axis >>= 1;
                }
                // The color array always holds four entries and reads OPMODE and PTMODE for axes 0
                // to 3, whatever AxisConts is. OPMODE 4 gets 7, and any other mode gets PTMODE
                // plus 2, so PTMODE 1 gives 3.
                int[] color1 = new int[4];
                for (int i = 0; i < 4; i++)
                {
                    if (OPMODE[SelTag, i] != 4)
                    {
                        color1[i] = PTMODE[SelTag, i] + 2;
                    }
                    else
                    {
                        color1[i] = 7;
                    }
                }
                // The mask is rebuilt because both loops above shifted it down to zero.
                axis = AxisUse[SelTag];
                if (HARD_NAME[HardNum].Contains("FMC32"))
                {
                    axis = (int)1;          //YZU   use but not use axis
                }
                DrawText_PC(st0, st1, color1, Brushes.Black, axis, 1, 70, 8, 22);                 //Draw image on PC´
            }
        }

        /// <summary>
        /// Draws the fixed heading with an empty second line and color 6 for every axis. The axis
        /// mask comes from UseAxisInfo_D of the block, not from AxisUse of the step.
        /// </summary>
        private void DrawText_MultiOperation(int target)
        {
            string s0 = "Multiple Operation";
            string s1 = "";
            int[] c0 = new int[] { 6, 6, 6, 6 };
            DrawText_PC(s0, s1, c0, Brushes.Black, UseAxisInfo_D[target], 1, 70, 15, 22);        //Draw image on PC´
        }

        /// <summary>
        /// COMM[SelTag, 3] holds the block number plus one, where 0 means no block. Nothing happens
        /// unless COMM[SelTag, 0] is 0 and a block is set. AllDraw false redraws only the preview,
        /// and the preview is skipped while LoadAnalysis is set.
        /// </summary>
        public void MultipleOperationCreationText_and_Image(bool AllDraw)
        {
            int target = COMM[SelTag, 3];
            if ((COMM[SelTag, 0] == 0) && (target > 0))          //for use multi-operation
            {
                // From here target is the zero-based block index into UseAxisInfo_D, MaxTime_D,
                // InBlockCnt and PointValue.
                target--;
                if (AllDraw)
                {
                    DrawText_MultiOperation(target);
                }
                if (!LoadAnalysis)
                {
                    int axis = UseAxisInfo_D[target];
                    // The checkbox array has four entries and is indexed by the axis counter, so
                    // AxisConts above 4 would index past it.
                    CheckBox[] cb = { ck_fk_x, ck_fk_y, ck_fk_z, ck_fk_u };
                    bool stat = false;
                    PictureBox pb1 = this.pb_fk;
                    Bitmap p = new Bitmap(pb1.Width, pb1.Height);
                    Graphics g = Graphics.FromImage(p);
                    int margin = 3;
                    // Four strips share the box with three gaps of margin between them. A box 100
                    // pixels high gives strips (100 - 9) / 4 = 22 high, starting every 25 pixels
                    // at 0, 25, 50 and 75.
                    int height = (pb1.Height - margin * 3) / 4;
                    int width = pb1.Width;
                    double maxTime = MaxTime_D[target];
                    double PointsH = 0;
                    double PointsW = 0;
                    double center = height / 2d;
                    var dp = new Pen(Color.Orange, 1f);
                    var b = new SolidBrush(Color.LightYellow);
                    int menmoryH = height + margin;
                    // Each axis gets its own strip. In-use axes are filled light yellow with an
                    // orange border, the others gainsboro with a gray border, and the matching
                    // checkbox is set to whether the axis is in use.
                    for (int axisCnt = 0; axisCnt < hPulGen.AxisConts; axisCnt++)
                    {
                        dp.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        if ((axis & 1) == 1)
                        {
                            stat = true;
                            b = new SolidBrush(Color.LightYellow);
                            dp.Color = Color.Orange;
                        }
                        else
                        {
                            stat = false;
                            b = new SolidBrush(Color.Gainsboro);
                            dp.Color = Color.Gray;
                        }
                        int TopP = menmoryH * axisCnt;
                        // BottomP and RightEnd are the last pixel row and column of the strip, so
                        // the border lies inside the bitmap.
                        int BottomP = height + TopP - 1;
                        int RightEnd = width - 1;
                        Rectangle r = new Rectangle(0, TopP, width, height);
                        g.FillRectangle(b, r);
                        g.DrawLine(dp, 0, TopP, RightEnd, TopP);
                        g.DrawLine(dp, RightEnd, TopP, RightEnd, BottomP);
                        g.DrawLine(dp, RightEnd, BottomP, 0, BottomP);
                        g.DrawLine(dp, 0, BottomP, 0, TopP);
                        cb[axisCnt].Checked = stat;
                        if (stat)
                        {
                            // The middle line of the strip is the zero level that
                            // Draw_MultipleOperationImage measures values from.
                            g.DrawLine(dp, 0, (int)TopP + (int)center, width, TopP + (int)center);
                            int cnt = InBlockCnt[target, axisCnt];
                            // Values from -MxPps to +MxPps span height - 1 pixels, and time 0 to
                            // maxTime spans the width. For a strip 22 high with MxPps 1000, this
                            // gives 21 / 2000 = 0.0105 pixels per unit. For a width of 400 with
                            // maxTime 2000, it gives 0.2 pixels per time unit.
                            PointsH = (double)(height - 1) / (double)(MxPps[axisCnt] * 2);
                            PointsW = (double)(width / maxTime);
                            // The same pen object is reused, so its color is switched to green for
                            // the waveform. The next axis resets it.
                            dp.Color = Color.Green;
                            dp.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            Draw_MultipleOperationImage(g, dp, axisCnt, target, cnt, menmoryH, width, maxTime, PointsH, PointsW, center);
                        }
                        axis >>= 1;
                    }
                    // The Graphics object is released before the finished bitmap replaces the box
                    // image.
                    g.Dispose();
                    pb1.Image = p;
                }
            }
        }

        /// <summary>
        /// Draws a polyline through the PCnt points of one axis. Index 0 of a point is its time and
        /// index 1 its value. Y grows upward from Center, and the line is moved down by pb_h times
        /// the axis number into that axis's strip. Segments of zero length are skipped.
        /// </summary>
        public void Draw_MultipleOperationImage(Graphics g, Pen GridPen, int SelAx, int Target, int PCnt, int pb_h, int pb_w, double TimeWidth, double DotH, double DotW, double Center)
        {
            int x1 = 0;
            int y1 = 0;
            for (int i = 0; i < PCnt; i++)
            {
                int x2 = (int)(PointValue[Target, SelAx, i, 0] * DotW);
                // Example: Center 11, DotH 0.0105, value 1000, SelAx 1 and pb_h 25 give 11 - 10.5
                // = 0.5. The int cast makes that 0, and adding 25 gives y = 25.
                int y2 = (int)(Center - (double)(PointValue[Target, SelAx, i, 1] * DotH)) + pb_h * SelAx;   //YShift
                // The first point only sets the start, so no line is drawn from the origin.
                if (i > 0)
                {
                    if (x1 != x2 || y1 != y2)
                        g.DrawLine(GridPen, x1, y1, x2, y2);
                }
                x1 = x2;
                y1 = y2;
            }
        }

        /// <summary>
        /// Marks the selected time range on pb_fk_c with two vertical lines. A new blank bitmap is
        /// always assigned, so a range covering all of 0 to MaxTime clears earlier markers.
        /// </summary>
        public void Draw_MultipleOperationRange(int target, int Xmax, int Xmin, int MaxTime)
        {
            PictureBox PB = pb_fk_c;
            Bitmap p = new Bitmap(PB.Width, PB.Height);
            Graphics g = Graphics.FromImage(p);
            if ((Xmin > 0) || (Xmax < MaxTime))
            {
                Pen dp = new Pen(Color.SpringGreen, 1f);
                var b = new SolidBrush(Color.LightYellow);
                // With a width of 400 and MaxTime 2000, Div is 0.2. Xmin 500 then lands at x = 100
                // and Xmax 1500 at x = 300.
                double Div = (double)PB.Width / (double)MaxTime;
                int Start = (int)((double)Xmin * Div);
                int End = (int)((double)Xmax * Div);
                g.DrawLine(dp, Start, 0, Start, PB.Height);
                g.DrawLine(dp, End, 0, End, PB.Height);
            }
            g.Dispose();
            PB.Image = p;
        }

        /// <summary>
        /// Draws one axis's points into a separate box, with no strip offset. The time of the last
        /// point fills the width, and height - 2 pixels cover -MxPps to +MxPps. An axis with no
        /// points draws nothing.
        /// </summary>
        public void PutPoint_mini(PictureBox pb, Graphics g, int SelAx, int Target)
        {
            int cnt = InBlockCnt[Target, SelAx];
            if (cnt == 0) return;
            Pen dp = new Pen(Color.MediumBlue, 2f);
            dp.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            double maxmaxTim = PointValue[Target, SelAx, cnt - 1, 0];
            double scaleH = (double)(pb.Height - 2) / (double)(MxPps[SelAx] * 2);
            double scaleW = (double)(pb.Width / maxmaxTim);
            // The zero level is the vertical middle of the whole box, because the box shows a
            // single axis.
            double maxVal = pb.Height / 2d;
            dp.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            dp.Color = Color.MediumBlue;
            int x1 = 0;
            int y1 = 0;
            for (int i = 0; i < cnt; i++)
            {
                int x2 = (int)(PointValue[Target, SelAx, i, 0] * scaleW);
                int y2 = (int)(maxVal - (double)(PointValue[Target, SelAx, i, 1] * scaleH));
                if (i > 0)
                {
                    if (x1 != x2 || y1 != y2)
                        g.DrawLine(dp, x1, y1, x2, y2);
                }
                x1 = x2;
                y1 = y2;
            }
        }

        /// <summary>
        /// Lets edit handlers refresh the step text without calling the builder by name.
        /// </summary>
        public void ChangePatternCreationText()
        {
            PatternCreationTextDraw();
        }

        /// <summary>
        /// PartsType chooses which text builder draws the step, with 0 to 4 as listed. Any other
        /// value draws no step text, but the label step below still runs.
        /// </summary>
        private void PartsPlacement(int PartsType, int TagNum)
        {
            switch (PartsType) {
            case 0:
                RegTextDraw();
                break;
            case 1:
                JumpTextDraw();
                DrawText(LABEL_J[TagNum], "", 0, Brushes.Black, iml_jmp, 2, MAX_LNG, 15, 100);
                break;
            case 2:
                WaitTextDraw(-1);
                break;
            case 3:
                PatternCreationTextDraw();
                break;
            case 4:
                OtherTextDraw();
                break;
            }
            if (LabelView == true)          //label view
            {
                // Type 4 is excluded because OtherTextDraw already draws LABEL_S itself.
                if (PartsType != 4)          //not label set
                {
                    if (LABEL_S[SelTag] != "")          //label text not nothing
                    {
                        DrawText(LABEL_S[SelTag], "", 1, SetTextColor(), iml_jmp, 0, 4, 15, 100);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the register values of step stag in lv_Message. Nothing is listed unless ModifyA
        /// is nonzero and ProFlag is true. Axis headings appear only with more than one axis, and
        /// index 3 and above are all headed U.
        /// </summary>
        public void DispRegs(int stag)
        {
            if(ModifyA==0)          return;
            if(ProFlag==false)      return;

            lv_Message.Items.Add("-----------------------------------------------------");
            for (int i = 0; i < hPulGen.AxisConts; i++)
            {
                if (hPulGen.AxisConts > 1)
                {
                    string st;
                    switch (i)
                    {
                        case 0: st = "[[ X-Axis ]]"; break;
                        case 1: st = "[[ Y-Axis ]]"; break;
                        case 2: st = "[[ Z-Axis ]]"; break;
                        default: st = "[[ U-Axis ]]"; break;
                    }
                    lv_Message.Items.Add(st);
                }
                // Values are printed in hexadecimal with 8 or 4 digits, and COMM is read at the
                // fixed register index 14 with 2 digits.
                lv_Message.Items.Add("PRMV = 0x" + PCL_REG_D[stag, i, PRMV].ToString("X8") + "; PRFL = 0x" + PCL_REG_D[stag, i, PRFL].ToString("X4") + ";     PRFH = 0x" + PCL_REG_D[stag, i, PRFH].ToString("X4") + ";");
                lv_Message.Items.Add("PRUR = 0x" + PCL_REG_D[stag, i, PRUR].ToString("X4") + ";     PRDR = 0x" + PCL_REG_D[stag, i, PRDR].ToString("X4") + ";     PRMG = 0x" + PCL_REG_D[stag, i, PRMG].ToString("X4") + ";");
                lv_Message.Items.Add("PRDP = 0x" + PCL_REG_D[stag, i, PRDP].ToString("X8") + "; PRMD = 0x" + PCL_REG_D[stag, i, PRMD].ToString("X8") + "; COMM = 0x" + PCL_REG_D[stag, i, 14].ToString("X2") + ";");
            }
            lv_Message.Items.Add("");
            // Scrolls the list so the blank separator line just added is in view.
            lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
        }

        /// <summary>
        /// Codes of 100000 and above leave the label and panel as they are. Codes from 1 to MAX_LNG
        /// - 1 show pepr_str at index code - 1. Larger positive codes show the panel with empty
        /// text, and 0 or less clears the text and hides the panel.
        /// </summary>
        public void SetMessErr(int ErrorFlag)
        {
            if (ErrorFlag >= 100000)
                return;
            if (ErrorFlag > 0 && ErrorFlag < MAX_LNG)
            {
                l_ErrorC.Text = "Error = " + pepr_str[Lng, ErrorFlag - 1];
            }
            else
            {
                l_ErrorC.Text = "";
            }
            if (ErrorFlag > 0)
                p_ErrorC.Visible = true;
            else
                p_ErrorC.Visible = false;
        }

        /// <summary>
        /// The start command is set before UseAxisChange_CheckedChanged, so that step sees the new
        /// pattern mode.
        /// </summary>
        private void cb_PatMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            hPulGen.SetStartCommand(this, SelTag);
            UseAxisChange_CheckedChanged();
            ModifyF += ModifyA;
        }

        /// <summary>
        /// Chooses the preview picture for one step and axis. While changeImage_pb1_cansel is above
        /// 0, each call only counts it down and leaves the image as it is.
        /// </summary>
        public void changeImage_pb1(int ViewTag, int ViewAxis)
        {
            if (changeImage_pb1_cansel > 0)
                changeImage_pb1_cansel--;
            else
            {
                // With cb_use checked on hardware other than FMC32, the fixed image 4 is shown.
                // Otherwise the image depends on PTMODE.
                if (cb_use.Checked == false || HARD_NAME[HardNum].Contains("FMC32"))
                {
                    int iNum = PTMODE[ViewTag, ViewAxis];
                    // PTMODE 2 and 3 pick other images from the up and down pulse labels. PTMODE 2
                    // with up "0" and down "120" gives 5, down "0" with up nonzero gives 6, and
                    // both "0" gives 7. Both nonzero keeps 2, and 3 maps the same way to 8, 9 and
                    // 10.
                    if (iNum == 2)
                    {
                        if (l_UpPulse.Text == "0" && l_DwPulse.Text != "0")
                            iNum = 5;
                        else if (l_UpPulse.Text != "0" && l_DwPulse.Text == "0")
                            iNum = 6;
                        else if (l_UpPulse.Text == "0" && l_DwPulse.Text == "0")
                            iNum = 7;
                    }
                    else if (iNum == 3)
                    {
                        if (l_UpPulse.Text == "0" && l_DwPulse.Text != "0")
                            iNum = 8;
                        else if (l_UpPulse.Text != "0" && l_DwPulse.Text == "0")
                            iNum = 9;
                        else if (l_UpPulse.Text == "0" && l_DwPulse.Text == "0")
                            iNum = 10;
                    }
                    // ImgSelPre and TimerPre remember the last index and OPMODE, so the picture is
                    // replaced only when one of them changes. With OPMODE 4 the grayscale version
                    // is shown.
                    if (ImgSelPre != iNum || OPMODE[ViewTag, ViewAxis] != TimerPre)
                    {
                        if (OPMODE[ViewTag, ViewAxis] == 4)
                        {
                            pb1.Image = grayscale(iml_set.Images[iNum]);
                            TimerPre = 4;
                        }
                        else
                        {
                            pb1.Image = iml_set.Images[iNum];
                            TimerPre = OPMODE[ViewTag, ViewAxis];
                        }
                        iml_set.Tag = iNum;
                        ImgSelPre = iNum;
                    }
                }
                else
                {
                    // Only ImgSelPre is updated here, so a later return to the PTMODE branch
                    // redraws whenever its index differs from 4.
                    if (ImgSelPre != 4)
                    {
                        pb1.Image = iml_set.Images[4];
                        ImgSelPre = 4;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the chosen direction index for the selected axis. The text is then redrawn
        /// because st0 reads pulse_cw, and the registers are recomputed.
        /// </summary>
        private void Cb_cw_SelectionChangeCommitted(object sender, EventArgs e)
        {
            pulse_cw[SelTag, hPulGen.SelAxis] = cb_cw.SelectedIndex;
            ChangePatternCreationText();
            hPulGen.CulcRegs(this, SelTag);
            ModifyF += ModifyA;
        }

        /// <summary>
        /// Point num of an axis holds time W at index 0 and value H at index 1.
        /// </summary>
        public void SetPoint(int target, int SelAx, int num, int W, int H)
        {
            PointValue[target, SelAx, num, 0] = W;
            PointValue[target, SelAx, num, 1] = H;
        }

        /// <summary>
        /// Stores the chosen operation mode for the selected axis and rebuilds the controls around
        /// it. The image skip counter is set even when ProFlag makes the handler return at once.
        /// The combo item's Key is parsed as the OPMODE number.
        /// </summary>
        private void Cb_OpeMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            changeImage_pb1_cansel = 1;
            if (ProFlag)
                return;
            CmbObject item = (CmbObject)cb_OpeMode.SelectedItem;
            OPMODE[SelTag, hPulGen.SelAxis] = int.Parse(item.Key.ToString());
            l_total.Visible = t_UpTime.Enabled;
            if (Check_MultipleOperation(SelTag))
            {
                int target = COMM[SelTag, 3];
                // A new block is taken only when COMM[SelTag, 0] is 0 and the step has no block
                // yet. A negative result from GetNextBlockNumber leaves the step without one, but
                // the panel is still shown.
                if (COMM[SelTag, 0] == 0 && target == 0)
                {
                    target = GetNextBlockNumber();
                    if (target >= 0)
                    {
                        // A block whose four axes have no points gets two points per axis, (0, 0)
                        // and (MaxTime_D, 0), a flat line over the whole time. A block that
                        // already holds points keeps them.
                        if (InBlockCnt[target, 0] == 0 && InBlockCnt[target, 1] == 0 && InBlockCnt[target, 2] == 0 && InBlockCnt[target, 3] == 0)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                InBlockCnt[target, i] = 2;
                                SetPoint(target, i, 0, 0, 0);
                                SetPoint(target, i, 1, (int)MaxTime_D[target], 0);
                            }
                        }
                        UseBlockNumber[target] = true;
                        // The block is stored plus one, so that 0 keeps meaning no block.
                        COMM[SelTag, 3] = (ushort)(target + 1);
                    }
                }
                // Pattern mode and direction are locked while the step uses multiple operation.
                p_MultipleOperations.Visible = true;
                cb_PatMode.Enabled = false;
                cb_cw.Enabled = false;
                MultipleOperationCreationText_and_Image(true);
            }
            else
            {
                // Leaving multiple operation frees the block in UseBlockNumber only when
                // COMM[SelTag, 0] is 0, but the block reference is cleared in every case.
                int target = COMM[SelTag, 3];
                if (COMM[SelTag, 0] == 0)
                {
                    if (target > 0)
                    {
                        UseBlockNumber[target - 1] = false;
                    }
                }
                COMM[SelTag, 3] = 0;
                changeImage_pb1(SelTag, hPulGen.SelAxis);
                p_MultipleOperations.Visible = false;
                // Shift is the mask bit of the selected axis. Axis 2, for example, gives 4.
                int Shift = (int)1 << hPulGen.SelAxis;
                if ((AxisUse[SelTag] & Shift) != 0)
                {
                    if (OPMODE[SelTag, hPulGen.SelAxis] == 1 || OPMODE[SelTag, hPulGen.SelAxis] == 7 || OPMODE[SelTag, hPulGen.SelAxis] == 8)
                    {
                        RMV_change(false);
                        l_total.Visible = false;
                    }
                    else if (OPMODE[SelTag, hPulGen.SelAxis] == 4)
                    {
                        // Setting SelectedIndex raises the combo's SelectedIndexChanged event if
                        // the index changes.
                        cb_PatMode.SelectedIndex = (int)1;
                        RMV_change(true);
                    }
                    else if (OPMODE[SelTag, hPulGen.SelAxis] == 5)
                    {
                        RMV_change(true);
                    }
                    else
                    {
                        // This chain tests the same bit already checked above, so for axes 0 to 3
                        // it always calls RMV_change(true). Axis 4 or above calls nothing.
                        if ((AxisUse[SelTag] & 1) != 0 && hPulGen.SelAxis == 0)
                        {
                            RMV_change(true);
                        }
                        else if ((AxisUse[SelTag] & 2) != 0 && hPulGen.SelAxis == 1)
                        {
                            RMV_change(true);
                        }
                        else if ((AxisUse[SelTag] & 4) != 0 && hPulGen.SelAxis == 2)
                        {
                            RMV_change(true);
                        }
                        else if ((AxisUse[SelTag] & 8) != 0 && hPulGen.SelAxis == 3)
                        {
                            RMV_change(true);
                        }
                    }
                }
                else
                {
                    RMV_change(false);
                }
                // For BRILANIX_CustomOrder hardware with DeviceType 0, cb_PatMode is refilled with
                // mpro_str entries 14 to 16 and set to PTMODE. A PTMODE outside 0 to 2 makes
                // SelectedIndex throw ArgumentOutOfRangeException.
                if (HARD_NAME[HardNum].Contains(BRILANIX_CustomOrder))
                {
                    if (DeviceType == 0)
                    {
                        int ch = 14;
                        int num = PTMODE[SelTag, hPulGen.SelAxis];
                        cb_PatMode.Items.Clear();
                        cb_PatMode.Items.Add(mpro_str[Lng, ch++]);
                        cb_PatMode.Items.Add(mpro_str[Lng, ch++]);
                        cb_PatMode.Items.Add(mpro_str[Lng, ch++]);
                        cb_PatMode.SelectedIndex = num;
                    }
                }
                // The step text is not redrawn while LoadNow is set, but registers and axis use
                // are still updated.
                if (LoadNow == false)
                {
                    ChangePatternCreationText();
                }
                hPulGen.CulcRegs(this, SelTag);
                UseAxisChange_CheckedChanged();
            }
            SetVisble_PRMV_sub();
            // OPMODE 6 and 11 show the tolerance and time-up panels, and every other mode hides
            // them.
            if (OPMODE[SelTag, hPulGen.SelAxis] == 6 || OPMODE[SelTag, hPulGen.SelAxis] == 11)
            {
                p_Tolerance.Visible = true;
                p_TimeUp.Visible = true;
            }
            else
            {
                p_Tolerance.Visible = false;
                p_TimeUp.Visible = false;
            }
            ModifyF += ModifyA;
        }

        /// <summary>
        /// Stores the entered count in PRMV for the selected axis. ProFlag is held true while this
        /// handler rewrites t_PRMV.Text, so the TextChanged event raised by that write returns at
        /// once. The earlier value is restored afterwards.
        /// </summary>
        private void t_PRMV_TextChanged(object sender, EventArgs e)
        {
            if (ProFlag)
                return;
            bool flag = ProFlag;
            ProFlag = true;
            if (t_PRMV.Text == "")
                t_PRMV.Text = "0";
            RMV_CCW_MAX = false;
            // Convert.ToInt64 throws FormatException on text that is not a whole number.
            Int64 ret = Convert.ToInt64(t_PRMV.Text);
            if (cb_cw.SelectedIndex == 0)
            {
                // Counts of 2^31 and above are clamped to 0x7fffffff. In CW the box then shows
                // 2147483647. In CCW it shows 2147483648, and RMV_CCW_MAX records that difference
                // while the register stays 0x7fffffff.
                if (ret < 2147483648L)
                {
                    PCL_SET_D[SelTag, hPulGen.SelAxis, PRMV] = (UInt32)ret;
                }
                else
                {
                    PCL_SET_D[SelTag, hPulGen.SelAxis, PRMV] = 0x7fffffff;
                    t_PRMV.Text = "2147483647";
                }
            }
            else
            {
                if (ret < 2147483648L)
                {
                    PCL_SET_D[SelTag, hPulGen.SelAxis, PRMV] = (UInt32)ret;
                }
                else
                {
                    PCL_SET_D[SelTag, hPulGen.SelAxis, PRMV] = 0x7fffffff;
                    t_PRMV.Text = "2147483648";
                    RMV_CCW_MAX = true;
                }
            }
            ProFlag = flag;
            // The error label's visibility is saved, so the picture is refreshed only when
            // CulcRegs shows or hides the error.
            bool bl = l_ErrorC.Visible;
            hPulGen.CulcRegs(this, SelTag);
            if (bl != l_ErrorC.Visible)
            {
                changeImage_pb1(SelTag, hPulGen.SelAxis);
            }
            ModifyF += ModifyA;
        }

        private void t_PRFH_TextChanged(object sender, EventArgs e)
        {
            if (ProFlag)
                return;
            // An empty box is written back as "0", so an empty entry counts as zero.
            // Convert.ToUInt32 throws on negative or non-numeric text.
            if (t_PRFH.Text == "")
                t_PRFH.Text = "0";
            PCL_SET_D[SelTag, hPulGen.SelAxis, PRFH] = Convert.ToUInt32(t_PRFH.Text);
            hPulGen.CulcRegs(this, SelTag);
            // The slope labels are refreshed after the registers, since they follow a change of
            // frequency.
            SetSlop(l_UpKatamuki, l_DwKatamuki);
            ModifyF += ModifyA;
        }

        private void t_PRFL_TextChanged(object sender, EventArgs e)
        {
            if (ProFlag)
                return;
            if (t_PRFL.Text == "")
                t_PRFL.Text = "0";
            PCL_SET_D[SelTag, hPulGen.SelAxis, PRFL] = Convert.ToUInt32(t_PRFL.Text);
            hPulGen.CulcRegs(this, SelTag);
            SetSlop(l_UpKatamuki, l_DwKatamuki);
            ModifyF += ModifyA;
        }

        private void t_UpTime_TextChanged(object sender, EventArgs e)
        {
            if (ProFlag)
                return;
            // Up time is written to PRUR. The picture is refreshed after the recompute, because
            // the image choice reads the pulse labels.
            if (t_UpTime.Text == "")
                t_UpTime.Text = "0";
            PCL_SET_D[SelTag, hPulGen.SelAxis, PRUR] = Convert.ToUInt32(t_UpTime.Text);
            hPulGen.CulcRegs(this, SelTag);
            ModifyF += ModifyA;
            changeImage_pb1(SelTag, hPulGen.SelAxis);
        }

        private void t_DwTime_TextChanged(object sender, EventArgs e)
        {
            if (ProFlag)
                return;
            // Down time goes to PRDR, with the same order of steps as the up-time box.
            if (t_DwTime.Text == "")
                t_DwTime.Text = "0";
            PCL_SET_D[SelTag, hPulGen.SelAxis, PRDR] = Convert.ToUInt32(t_DwTime.Text);
            hPulGen.CulcRegs(this, SelTag);
            ModifyF += ModifyA;
            changeImage_pb1(SelTag, hPulGen.SelAxis);
        }

        /// <summary>
        /// PRMG is stored without a register recompute or redraw.
        /// </summary>
        private void T_PRMV_sub_TextChanged(object sender, EventArgs e)
        {
            if (ProFlag)
                return;
            if (t_PRMV_sub.Text == "")
                t_PRMV_sub.Text = "0";
            PCL_SET_D[SelTag, hPulGen.SelAxis, PRMG] = Convert.ToUInt32(t_PRMV_sub.Text);
            ModifyF += ModifyA;
        }

        /// <summary>
        /// hPulGen.OTH_MakeFrowMess fills both text lines and three layout numbers through ref
        /// arguments. The label is drawn whenever it is not empty, without checking LabelView.
        /// </summary>
        private void OtherTextDraw()
        {
            string st0 = "";
            string st1 = "";
            int num0 = 0;
            int set0 = 0;
            int set1 = 0;
            hPulGen.OTH_MakeFrowMess(this, SelTag, ref st0, ref st1, ref num0, ref set0, ref set1);
            DrawText(st0, st1, 0, Brushes.Black, iml_flow, 1, num0, set0, set1);                        //Draw image on PC´
            if (LABEL_S[SelTag] != "")          //label text not nothing
            {
                DrawText(LABEL_S[SelTag], "", 1, SetTextColor(), iml_jmp, 0, 4, 15, 100);
            }
        }

        private void cb_cw_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every typed character is discarded, so the direction can change only by selecting
            // from the list.
            e.Handled = true;
        }

        /// <summary>
        /// The item Key selects which panels show. 1 shows p_oth with its second and third
        /// selectors, 3 shows p_oth without them, 2 shows the log panel and 4 the port-output
        /// panel, and 0, 11 and RENV2 show none. The log panel disables the comment box. Other
        /// values leave the panels as they were.
        /// </summary>
        private void cb_oth_SelectedIndexChanged(object sender, EventArgs e)
        {
            CmbObject item = (CmbObject)cb_oth.Items[cb_oth.SelectedIndex];
            int num = int.Parse(item.Key.ToString());
            if (num == 0)
            {
                p_oth.Visible = false;
                p_oth_log.Visible = false;
                p_oth_port_out.Visible = false;
                t_comnt.Enabled = true;
            }
            else if (num == 1)
            {
                p_oth.Visible = true;
                p_oth_log.Visible = false;
                p_oth_port_out.Visible = false;
                t_comnt.Enabled = true;
                l_seloth2.Visible = true;
                l_seloth3.Visible = true;
                cb_oth2.Visible = true;
                cb_oth3.Visible = true;
            }
            else if (num == 2)
            {
                p_oth.Visible = false;
                p_oth_log.Visible = true;
                p_oth_port_out.Visible = false;
                // The log and port-output panels are moved to the place of p_oth, raised by RENV2.
                p_oth_log.Top = p_oth.Top - RENV2;
                p_oth_log.Left = p_oth.Left;
                t_comnt.Enabled = false;
            }
            else if (num == 3)
            {
                p_oth.Visible = true;
                p_oth_log.Visible = false;
                p_oth_port_out.Visible = false;
                t_comnt.Enabled = true;
                l_seloth2.Visible = false;
                l_seloth3.Visible = false;
                cb_oth2.Visible = false;
                cb_oth3.Visible = false;
            }
            else if (num == 4)
            {
                p_oth.Visible = false;
                p_oth_log.Visible = false;
                p_oth_port_out.Visible = true;
                p_oth_port_out.Top = p_oth.Top - RENV2;
                p_oth_port_out.Left = p_oth.Left;
                t_comnt.Enabled = true;
            }
            else if (num == 11 || num == RENV2)
            {
                p_oth.Visible = false;
                p_oth_log.Visible = false;
                p_oth_port_out.Visible = false;
                t_comnt.Enabled = true;
            }
            if (SetFlag == false)
            {
                // The step index of the current row is read from the Tag of its first FlowChart
                // cell.
                int nowScrol = Convert.ToInt32(FlowChart[0, RowIndexWork].Tag);
                SetProperty(nowScrol);
            }
        }

        /// <summary>
        /// The step code is stored as BackMax plus the item Key. It is redrawn and counted as
        /// modified only when it changes, and ModifyF is raised by 1 whatever ModifyA is.
        /// </summary>
        private void Cb_oth_SelectedValueChanged(object sender, EventArgs e)
        {
            CmbObject item = (CmbObject)cb_oth.Items[cb_oth.SelectedIndex];
            int num = int.Parse(item.Key.ToString());
            if (COMM[SelTag, 0] != (ushort)(BackMax + num))
            {
                COMM[SelTag, 0] = (ushort)(BackMax + num);
                OtherTextDraw();
                ModifyF++;
            }
            // When the stored code equals 1026, the log controls are loaded from COMM entries 1
            // and 2 and from the step comment.
            if (COMM[SelTag, 0] == 1026)
            {
                ck_LogRegOut.Checked = COMM[SelTag, 1] == 1;
                t_LogRegNum.Text = COMM[SelTag, 2].ToString();
                string mess = "";
                int ret2 = CountStrComment(Comnt[SelTag], ref mess);
                t_log.Text = mess;
            }
        }

        /// <summary>
        /// Builds an error text from mess_str entry 39, then one axis prefix for each set bit, then
        /// entries FlowH and 41. An err of 5 gives the prefixes "X_Z_".
        /// </summary>
        private string MakeIoMess(int err)
        {
            string er = mess_str[Lng, 39] + "\n\n";
            if ((err & 1) != 0)
                er += "X_";
            if ((err & 2) != 0)
                er += "Y_";
            if ((err & 4) != 0)
                er += "Z_";
            if ((err & 8) != 0)
                er += "U_";
            er += mess_str[Lng, FlowH] + "\n\n";
            er += mess_str[Lng, 41];
            return er;
        }

        /// <summary>
        /// The checkbox Tag is a port bit. Checking it asks Check_PortIsIn whether the bit may be
        /// used with the port in COMM entry 2, where 0 means yes, and then ORs the bit into the low
        /// four bits of COMM entry 1. A refusal shows the message and unchecks the box.
        /// </summary>
        private void Cb_sel_X_Click(object sender, EventArgs e)
        {
            int nowScrol = Convert.ToInt32(FlowChart[0, RowIndexWork].Tag);
            var ck = (CheckBox)sender;
            int port = Convert.ToInt32(ck.Tag);
            if (ck.Checked)
            {
                int err = hPulGen.Check_PortIsIn(COMM[nowScrol, 2], port);
                if (err == 0)
                {
                    COMM[nowScrol, 1] = (ushort)(COMM[nowScrol, 1] | (0xf & port));
                }
                else
                {
                    string ermes = MakeIoMess(err);
                    MessageBox.Show(ermes, "Error");
                    ck.Checked = false;
                }
            }
            else
            {
                // Unchecking ANDs with port ^ 0xf, which keeps only the other low bits. 0b1011
                // with port 2 becomes 0b1001.
                COMM[nowScrol, 1] = (ushort)(COMM[nowScrol, 1] & (port ^ 0xf));
            }
            OtherTextDraw();
            ModifyF++;
        }

        /// <summary>
        /// A new port is kept only if Check_PortIsIn accepts it together with the bits already set.
        /// Otherwise the list goes back to the stored port.
        /// </summary>
        private void Cb_oth2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int nowScrol = Convert.ToInt32(FlowChart[0, RowIndexWork].Tag);
            ushort port = (ushort)cb_oth2.SelectedIndex;
            if (COMM[SelTag, 2] != port)
            {
                int err = hPulGen.Check_PortIsIn(port, COMM[nowScrol, 1]);
                if (err == 0)
                {
                    COMM[SelTag, 2] = port;
                    OtherTextDraw();
                    ModifyF++;
                }
                else
                {
                    string ermes = MakeIoMess(err);
                    MessageBox.Show(ermes, "Error");
                    cb_oth2.SelectedIndex = COMM[SelTag, 2];
                }
            }
        }

        private void Cb_oth3_SelectedValueChanged(object sender, EventArgs e)
        {
            // The third selector's index is stored in COMM entry 3, with a redraw only on change.
            if (COMM[SelTag, 3] != (ushort)cb_oth3.SelectedIndex)
            {
                COMM[SelTag, 3] = (ushort)cb_oth3.SelectedIndex;
                OtherTextDraw();
                ModifyF++;
            }
        }

        private void t_PRFH_KeyDown(object sender, KeyEventArgs e)
        {
            var tb = (TextBox)sender;
            // Ctrl+C copies the whole text. Ctrl+V replaces the whole text, but only when the
            // clipboard parses as an int.
            if (e.KeyCode == Keys.C && e.Control)
                Clipboard.SetData(DataFormats.Text, tb.Text);
            if (e.KeyCode == Keys.V && e.Control)
            {
                int i = 0;
                string st = Clipboard.GetText();
                if (int.TryParse(st, out i))
                {
                    tb.Text = st;
                }
            }
            else
            {
                // The KeyCode value is compared with ASCII ranges. Digits, numpad digits and
                // Backspace pass, and any other key sets KeyCancel so that the following KeyPress
                // is swallowed. A key with no KeyPress, such as an arrow, leaves no flag behind
                // for the next key, and Ctrl+V keeps the flag its Ctrl key set, so the pasted
                // text comes only from the branch above.
                KeyCancel = false;
                char c = (char)e.KeyCode;
                if (c < 0x30 || 0x39 < c)//not 0 - 9
                {
                    if (c < 0x60 || 0x69 < c)//not numpad 0 - 9
                    {
                        if (c != 0x08)//Back space
                        {
                            KeyCancel = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The flag is used up by a single KeyPress, so it cannot block a later key.
        /// </summary>
        private void t_PRFH_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (KeyCancel)
            {
                KeyCancel = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Works like t_PRFH_KeyDown, but also lets the A to F key codes through, so hexadecimal
        /// digits can be typed.
        /// </summary>
        private void tb_MaskVal2_KeyDown(object sender, KeyEventArgs e)
        {
            KeyCancel = false;
            ushort k = (ushort)e.KeyCode;
            if (k < 0x30 || 0x39 < k)
            {
                if (k < 0x60 || 0x69 < k)
                {
                    if (k < 0x41 || 0x46 < k)
                    {
                        if (k != 0x08)
                        {
                            KeyCancel = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A drag that comes back into the chart with the left button already released is ended
        /// here.
        /// </summary>
        private void FlowChart_MouseEnter(object sender, EventArgs e)
        {
            MouseFlag = 1;
            if (DragMode > 0)
            {
                if ((Control.MouseButtons & MouseButtons.Left) != MouseButtons.Left)
                {
                    DragMode = 0;
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// MousePF is the row under the pointer, where -1 means none. It is painted white unless it
        /// is the selected row or the break row, whose marking is kept.
        /// </summary>
        private void ClearFlowChartCusor()
        {
            if (MousePF >= 0 && MousePF != SelRow && MousePF != BreakRow)
            {
                PaintCell(MousePF, Color.White, 15);
                MousePF = -1;
            }
        }

        private void FlowChart_MouseLeave(object sender, EventArgs e)
        {
            MouseFlag = 0;
            // The hover row is kept while the context menu is open. Leaving the chart ends any
            // drag.
            if (contextMenuStrip1.Visible == false)
            {
                ClearFlowChartCusor();
            }
            if (DragMode > 0)
            {
                DragMode = 0;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// label_work is the step's current label and LabelChange the edited one. An empty current
        /// label adds the new one, an empty new label deletes the old one, and otherwise the old
        /// one is renamed. Adding or renaming to a label already in c_jump_label is refused.
        /// </summary>
        private void LabelErrorCheck()
        {
            if (ProFlag)
                return;
            int erat = 0;
            l_LabelError.Visible = false;
            if (label_work != LabelChange)
            {
                if (label_work == "")
                {
                    if (CheckLabel(LabelChange) < 0)
                    {
                        InsLabel(LabelChange);
                    }
                    else
                    {
                        erat = 1;
                    }
                }
                else
                {
                    if (LabelChange == "")
                    {
                        DelLabel(label_work);
                    }
                    else
                    {
                        if (CheckLabel(LabelChange) < 0)
                        {
                            ChangeLabel(LabelChange, label_work);
                        }
                        else
                        {
                            erat = 1;
                        }
                    }
                }
            }
            // On refusal the error text is shown and the text box is reset to the old label.
            // Otherwise the step's error type is cleared, even when nothing changed.
            if (erat > 0)
            {
                l_LabelError.Text = "\" " + LabelChange + " \"" + mess_str[Lng, RENV7];
                l_LabelError.Visible = true;
                t_label.Text = label_work;
            }
            else
            {
                ErrorType[SelTag] = 0;
                label_work = LabelChange;
            }
            // LabelChange goes back to the label in use, so the same edit is applied at most once
            // and a later check without an edit changes nothing.
            LabelChange = label_work;
        }

        /// <summary>
        /// Searches c_jump_label in order with an exact, case-sensitive string comparison, and
        /// returns the first matching index or -1.
        /// </summary>
        private int CheckLabel(string LabelSt)
        {
            int retNum = -1;
            for (int k = 0; k < c_jump_label.Items.Count; k++)
            {
                if (c_jump_label.Items[k].ToString() == LabelSt)
                {
                    retNum = k;
                    break;
                }
            }
            return retNum;
        }
    }        
}
