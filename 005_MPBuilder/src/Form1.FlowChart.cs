/*
 * Handles the mouse and the property panel for the flowchart grid. Parts sit on even rows, whose
 * first cell's Tag holds the part's tag number, and each odd row is a separator tagged -1.
 * Hovering paints rows through PaintCell and SeparatorCursorSet, and MousePF remembers the last
 * painted row so it can be restored. CellMouseDown records the pressed marker and arms a drag;
 * CellMouseClick selects a part or a Shift range and fills the panel through SetProperty;
 * CellMouseUp either inserts a new part of kind cusel below the clicked separator or completes a
 * drag move. Part data lives in arrays shared by tag (COMM, ToolSel, AxisUse, PCL_SET_D, LABEL_S,
 * Comnt), and the SetIndex_ helpers map packed COMM fields back to combo items by key.
 */
using FTD2XX_NET;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Markup;
namespace MP_Builder
{
    public partial class Form1 : Form
    {
        //位置をRowWorkの行セルの色を変更する
        private void PaintCell(int RowWork, Color col, int num)
        {
            // When TstC is 1, each paint request is logged with its row and the caller's num code
            // (1 to 6, or 0 from SetMultipleLine), before any bounds check, so out-of-range rows
            // are logged too.
            if (TstC == 1)
            {
                string works = "Row=" + RowWork + "  : num=" + num;
                TstCWriter.WriteLine(works);
            }
            // NoHighlight turns all row coloring off; only columns 0 to 3 are painted, and rows
            // outside 0..RowCount-1 are ignored.
            if (!NoHighlight)
            {
                if (RowWork < 0) return;
                if (FlowChart.RowCount - 1 < RowWork) return;
                FlowChart.Rows[RowWork].Cells[0].Style.BackColor = col;
                FlowChart.Rows[RowWork].Cells[1].Style.BackColor = col;
                FlowChart.Rows[RowWork].Cells[2].Style.BackColor = col;
                FlowChart.Rows[RowWork].Cells[3].Style.BackColor = col;
            }
        }
        private void SeparatorCursorSet(int Point,Color col)
        {
            // Same painting as PaintCell without the log; only the upper bound is checked, and
            // callers never pass a MousePF of -1 or a negative hovered row.
            if (!NoHighlight)
            {
                if (FlowChart.RowCount - 1 < Point) return;
                FlowChart.Rows[Point].Cells[0].Style.BackColor = col;
                FlowChart.Rows[Point].Cells[1].Style.BackColor = col;
                FlowChart.Rows[Point].Cells[2].Style.BackColor = col;
                FlowChart.Rows[Point].Cells[3].Style.BackColor = col;
            }
        }
        //マウスが動いている位置を検出してカーソルを表示する
        private void FlowChart_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            //フローチャート作りのカーソル変更
            if ((dg_mouse < 10) && (DragMode == 0))
            {
                // Even rows are markers and odd rows are separators; a header hover has RowIndex
                // -1, and -1 % 2 is -1 in C#, so it falls to the else branch where no separator is
                // painted.
                if (e.RowIndex % 2 == 0) {
                    // While a Shift range end is set, marker hover highlighting is suspended so
                    // the SkyBlue range stays visible.
                    if (RowIndexWork_MultipleSP == -1)
                    {
                        if (MousePF != e.RowIndex)
                        {
                            // The Tag may hold an int or a string (the drag path writes strings);
                            // Convert.ToInt32 accepts both.
                            int TagN = Convert.ToInt32(FlowChart[0, e.RowIndex].Tag);
                            if (TagN >= 0)
                            {
                                // The previously hovered row goes back to white unless it is the
                                // selected row or the break row, whose colors belong to selection
                                // and breakpoint display.
                                if ((MousePF >= 0) && (MousePF != SelRow) && (MousePF != BreakRow)) PaintCell(MousePF, Color.White, 1);
                                MousePF = e.RowIndex;
                                if ((MousePF != SelRow) && (MousePF != BreakRow))
                                {
                                    PaintCell(e.RowIndex, Color.LemonChiffon, 2);
                                    CheckWindowsEvent();
                                }
                            }
                            else
                            {
                                //追加フローのアンカー
                                if ((TagN == -10) || (TagN == -20)) { if ((MousePF != -1) && (MousePF != SelRow) && (MousePF != BreakRow)) { PaintCell(MousePF, Color.White, 3); MousePF = -1; } }
                            }
                        }
                    }
                }
                else
                {
                    //追加フローアンカーのアンカー
                    if (MousePF != e.RowIndex)
                    {
                        // Only odd, non-negative rows are painted here; MousePF then moves to that
                        // separator so the next move can restore it.
                        if (e.RowIndex % 2 == 1)
                            SeparatorCursorSet(e.RowIndex, Color.GreenYellow);
                        if ((MousePF != -1) && (MousePF != SelRow) && (MousePF != BreakRow))
                            SeparatorCursorSet(MousePF, Color.White);
                        MousePF = e.RowIndex;
                    }
                }
            }
            //フローチャート移動のカーソル変更
            else if ((dg_mouse >= 10) || (DragMode == 2))
            {
                // In insert mode (dg_mouse 10 or more) or during an active move, only separators
                // light up, in YellowGreen, as drop targets; here the previous row is whitened
                // even when it is SelRow or BreakRow.
                if (MousePF != e.RowIndex)
                {
                    if (e.RowIndex % 2 == 1)
                        SeparatorCursorSet(e.RowIndex, Color.YellowGreen);
                    if (MousePF != -1)
                        SeparatorCursorSet(MousePF, Color.White);
                    MousePF = e.RowIndex;
                }
            }
            // The time and row of the last move are recorded on every call, whichever branch ran.
            Tick = Environment.TickCount;
            RowWorks = e.RowIndex;
        }
        //マウスがなくなったらドラッグモードを解除
        private void FlowChart_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Leaving the grid cancels a pressed-but-unmoved drag (DragMode 1) but keeps an active
            // move (DragMode 2), which CellMouseUp finishes.
            if (DragMode != 2) DragMode = 0;
        }
        //選択したパーツの情報をプロパティに表示
        private void SetProperty(int tg)
        {
            // A negative tag means no part; while p_tool is visible the panel is not refilled,
            // which is why CellMouseClick hides p_tool before calling this.
            if (tg < 0) return;
            if (p_tool.Visible) return;
            // ModifyA is 0 while the controls are filled and returns to 1 at the end. SelTag is
            // set first so the helpers below (SetIndex_cb_OpeMode, CulcRegs) act on the new part.
            ModifyA = 0;
            SelTag = tg;
            bool flagWork;
            int mode, dataNo;
            // ToolSel codes differ from cusel: insertion maps cusel 2 to ToolSel 3 (pulse, COMM 0)
            // and cusel 3 to ToolSel 2 (wait, COMM 768).
            switch (ToolSel[tg])
            {
                case 0:
                    t_RegNum.Text = COMM[tg, 1].ToString();
                    // The low 4 bits of COMM[tg,0] pick the register operation; a new register
                    // part starts at 256, giving mode 0. On FMC32 hardware, mode 4 is shown as
                    // item 1.
                    mode = COMM[tg, 0] & 15;
                    if (HARD_NAME[HardNum].Contains("FMC32") && (mode == 4)) mode = 1;
                    cb_AddSub.SelectedIndex = mode;
                    t_SubVal.Text = COMM[tg, 2].ToString();
                    t_subv.Text = COMM[tg, 2].ToString();
                    t_regnum2.Text = COMM[tg, 2].ToString();
                    break;
                case 1:
                    SetIndex_cb_JumpSet(tg);
                    tb_CompReg.Text = COMM[tg, 1].ToString();
                    tb_CompVal.Text = COMM[tg, 2].ToString();
                    c_jump_label.Text = LABEL_J[tg];
                    break;
                case 2:
                    AxisUse[tg] = 15;
                    SetIndex_cb_Sel(tg);
                    // The wait time is split across two words as COMM[tg,2] × MAX_TAG +
                    // COMM[tg,1]; a new wait part holds 0 and 100, so it shows 100.
                    t_time.Text = (COMM[tg, 2] * MAX_TAG + COMM[tg, 1]).ToString();
                    if (cb_ax_X.Items.Count > 0)
                    {
                        // ProFlag is saved, forced true while the four axis combos are set from
                        // the 4-bit fields of COMM[tg,3], and then restored.
                        flagWork = ProFlag;
                        ProFlag = true;
                        cb_ax_X.SelectedIndex = SetExMode(COMM[tg, 3], 0);
                        cb_ax_Y.SelectedIndex = SetExMode(COMM[tg, 3], 4);
                        cb_ax_Z.SelectedIndex = SetExMode(COMM[tg, 3], 8);
                        // The fourth field's shift comes from RENV2 instead of the fixed 0, 4 and
                        // 8 steps used for the first three.
                        cb_ax_U.SelectedIndex = SetExMode(COMM[tg, 3], RENV2);
                        ProFlag = flagWork;
                    }
                    if (HARD_NAME[HardNum].Contains("PSPC4"))
                    {
                        // On PSPC4, a wait whose low byte is 5 selects an input port; when the
                        // packed port key has no combo item, the port name is written into the
                        // combo as free text.
                        if ((COMM[tg, 0] & 255) == 5)
                        {
                            int portIndex = CheckInputPortVariation(tg);
                            if (portIndex < 0) cb_wait_SigSel.Text = MakePortName(tg);
                        }
                    }
                    break;
                case 3:
                    // ChekAxisSelect receives AxisUse[tg] by reference before the fields for
                    // hPulGen.SelAxis are read.
                    ChekAxisSelect(ref AxisUse[tg]);
                    // Slots follow PclSetIni: 0 pulse count, 1 start speed, 2 top speed, 3 up
                    // time, 4 down time; slot 2 feeds t_PRFH and slot 1 feeds t_PRFL.
                    t_PRMV.Text = PCL_SET_D[tg, hPulGen.SelAxis, 0].ToString();
                    t_PRFH.Text = PCL_SET_D[tg, hPulGen.SelAxis, 2].ToString();
                    t_PRFL.Text = PCL_SET_D[tg, hPulGen.SelAxis, 1].ToString();
                    t_UpTime.Text = PCL_SET_D[tg, hPulGen.SelAxis, 3].ToString();
                    t_DwTime.Text = PCL_SET_D[tg, hPulGen.SelAxis, 4].ToString();
                    flagWork = ProFlag;
                    ProFlag = false;
                    hPulGen.CulcRegs(this, SelTag);
                    cb_cw.SelectedIndex = pulse_cw[tg, hPulGen.SelAxis];
                    if (!(HardNum < 0))
                    {
                        // When bit 1 of FUNCTION for the chosen hardware is clear, operation mode
                        // 3 is replaced by 0 in the stored OPMODE, not just in the display; this
                        // is skipped when HardNum is negative.
                        if (((FUNCTION[HardNum] & 2) == 0) && (OPMODE[tg, hPulGen.SelAxis] == 3))
                            OPMODE[tg, hPulGen.SelAxis] = 0;
                    }
                    // Clearing the index to -1 under ProFlag true and then selecting under ProFlag
                    // false makes SetIndex_cb_OpeMode cause a real index change, even when the new
                    // part uses the same item as the last one.
                    ProFlag = true;
                    cb_OpeMode.SelectedIndex = -1;
                    ProFlag = false;
                    SetIndex_cb_OpeMode(tg, hPulGen.SelAxis);
                    ProFlag = flagWork;
                    cb_PatMode.SelectedIndex = PTMODE[tg, hPulGen.SelAxis];
                    // ErrorType values are offset by 1000 before SetMessErr.
                    SetMessErr(ErrorType[tg] - 1000);
                    dataNo = COMM[SelTag, 3];
                    // For a pulse part with COMM code 0 and data number N above 0, an open hMSP
                    // view switches to entry N-1 with its time window reset to the full range. For
                    // example, N=3 gives target 2 and MaxTime_D[2]. Nothing happens if the view
                    // already shows that target.
                    if ((COMM[SelTag, 0] == 0) && (dataNo > 0))
                    {
                        if ((hMSP != null) && hMSP.Visible)
                        {
                            int target = COMM[SelTag, 3] - 1;
                            if (hMSP.Target != target)
                            {
                                pb_fk_c.Image = null;
                                hMSP.MaxTime = MaxTime_D[dataNo - 1];
                                hMSP.ViewMinTime = 0;
                                hMSP.ViewMaxTime = hMSP.MaxTime;
                                hMSP.TimeWidth = hMSP.MaxTime;
                                hMSP.Target = -1;
                                hMSP.ChangeData(target);
                            }
                        }
                    }
                    UseAxisChange_CheckedChanged();
                    break;
                case 4:
                    // SetFlag is true only while the cb_oth index is being set.
                    SetFlag = true;
                    SetIndex_cb_oth(tg);
                    SetFlag = false;
                    // Other-part subtypes are absolute COMM codes 1025 to 1028. Codes 1025, 1027
                    // and 1028 are filled by OTH_SetToolsParts with selector 1, 3 or 4; 1026 (log)
                    // is filled here.
                    if (COMM[tg, 0] == 1025)
                    {
                        hPulGen.OTH_SetToolsParts(this, tg, 1);
                    }
                    else if (COMM[tg, 0] == 1026)
                    {
                        string logText = "";
                        CountStrComment(Comnt[tg], ref logText);
                        t_log.Text = logText;
                        // The log part keeps its register-output switch in COMM[tg,1] (1 means
                        // checked) and its register number in COMM[tg,2].
                        ck_LogRegOut.Checked = COMM[tg, 1] == 1;
                        t_LogRegNum.Text = COMM[tg, 2].ToString();
                    }
                    else if (COMM[tg, 0] == 1027)
                    {
                        hPulGen.OTH_SetToolsParts(this, tg, 3);
                    }
                    else if (COMM[tg, 0] == 1028)
                    {
                        // COMM_share receives the part's four COMM words before OTH_SetToolsParts
                        // is called with selector 4.
                        for (int i = 0; i < 4; i++) COMM_share[i] = COMM[tg, i];
                        hPulGen.OTH_SetToolsParts(this, tg, 4);
                    }
                    break;
            }
            // label_work keeps a copy of the label as displayed, taken after t_label is set.
            t_label.Text = LABEL_S[tg];
            t_comnt.Text = Comnt[tg];
            label_work = t_label.Text;
            ModifyA = 1;
        }
        //入力ポートの設定をコンボボックスに反映し、該当する項目の位置を返す
        private int CheckInputPortVariation(int tag_num)
        {
            int found = -1;
            // COMM[tag_num,1] packs bit 8 as the level, bits 4 to 7 as the group and bits 0 to 3
            // as the bit. For example, 0x123 gives level 1, group 2 and bit 3, so the key is 2×4+3
            // = 11.
            int level = (COMM[tag_num, 1] & 256) >> 8;
            int group = (COMM[tag_num, 1] & 240) >> 4;
            int bit = COMM[tag_num, 1] & 15;
            int portKey = group * 4 + bit;
            bool flagWork = ProFlag;
            // ProFlag is forced true only around the level combo change.
            ProFlag = true;
            cb_wait_SigLebel.SelectedIndex = level;
            ProFlag = flagWork;
            // Selects and returns the first item whose key equals portKey; with no match it
            // returns -1 and leaves cb_wait_SigSel unchanged.
            for (int i = 0; i < cb_wait_SigSel.Items.Count; i++)
            {
                CmbObject item = (CmbObject)cb_wait_SigSel.Items[i];
                if (portKey == int.Parse(item.Key.ToString()))
                {
                    cb_wait_SigSel.SelectedIndex = i;
                    found = i;
                    break;
                }
            }
            return found;
        }
        //軸ごとのモード(4bit)を取り出す
        private int SetExMode(ushort ExMode, int sft)
        {
            // Extracts one 4-bit field. For ExMode 0x0A3, shift 0 gives 3, while shift 4 gives 10,
            // which is above 4 and becomes 0, so the result is always 0 to 4.
            int mode = (ExMode >> sft) & 15;
            if (mode > 4) mode = 0;
            return mode;
        }
        public void SetIndex_cb_OpeMode(int tags, int SelAx)
        {
            // Check_MultipleOperation is asked about SelTag; when it is true, the item with key 9
            // is chosen instead of the stored OPMODE.
            int target = OPMODE[tags, SelAx];
            if (Check_MultipleOperation(SelTag)) target = 9;
            int index = -1;
            for (int i = 0; i < cb_OpeMode.Items.Count; i++)
            {
                CmbObject item = (CmbObject)cb_OpeMode.Items[i];
                if (int.Parse(item.Key.ToString()) == target)
                {
                    index = i;
                    break;
                }
            }
            // With no matching key the first item is chosen, so the index is never -1 here.
            cb_OpeMode.SelectedIndex = (index >= 0) ? index : 0;
        }
        private void SetIndex_cb_JumpSet(int tags)
        {
            // The branch kind is the low nibble of COMM[tags,0]; a new branch (512) gives key 0.
            int target = COMM[tags, 0] & 15;
            int index = -1;
            for (int i = 0; i < cb_JumpSel.Items.Count; i++)
            {
                CmbObject item = (CmbObject)cb_JumpSel.Items[i];
                if (int.Parse(item.Key.ToString()) == target)
                {
                    index = i;
                    break;
                }
            }
            cb_JumpSel.SelectedIndex = (index >= 0) ? index : 0;
            // The signal is the low nibble of COMM[tags,1].
            target = COMM[tags, 1] & 15;
            index = -1;
            for (int i = 0; i < cb_Signal.Items.Count; i++)
            {
                CmbObject item = (CmbObject)cb_Signal.Items[i];
                if (int.Parse(item.Key.ToString()) == target)
                {
                    index = i;
                    break;
                }
            }
            // Unlike the other lookups there is no fallback, so an unmatched signal sets index -1
            // and clears the selection; an empty list is left untouched.
            if (cb_Signal.Items.Count > 0) cb_Signal.SelectedIndex = index;
        }
        private void SetIndex_cb_Sel(int tags)
        {
            // The wait kind is the low nibble of COMM[tags,0]; a new wait part (768) gives key 0.
            int target = COMM[tags, 0] & 15;
            int index = -1;
            for (int i = 0; i < cb_Sel.Items.Count; i++)
            {
                CmbObject item = (CmbObject)cb_Sel.Items[i];
                if (int.Parse(item.Key.ToString()) == target)
                {
                    index = i;
                    break;
                }
            }
            cb_Sel.SelectedIndex = (index >= 0) ? index : 0;
        }
        public void SetIndex_cb_oth(int tags)
        {
            // Keys are relative to BackMax, so a new other part (COMM = BackMax) maps to key 0 and
            // code 1025 maps to 1025 - BackMax.
            int target = COMM[tags, 0] - BackMax;
            int index = -1;
            for (int i = 0; i < cb_oth.Items.Count; i++)
            {
                CmbObject item = (CmbObject)cb_oth.Items[i];
                if (int.Parse(item.Key.ToString()) == target)
                {
                    index = i;
                    break;
                }
            }
            cb_oth.SelectedIndex = (index >= 0) ? index : 0;
        }
        private void SetSelectColor()
        {
            // The old selection is whitened only when it is above row 0 and is not the break row.
            if (SelRow != BreakRow)
                if (SelRow > 0) PaintCell(SelRow, Color.White, 4);
            // If the clicked row is the break row, SelRow is left unchanged and nothing is
            // painted, so the breakpoint color stays.
            if (RowIndexWork != BreakRow)
            {
                SelRow = RowIndexWork;
                PaintCell(SelRow, Color.SkyBlue, 5);
            }
        }

        private void SetMultipleLine(int StartPoint,int EndPoint,Color col )
        {
            // Steps two rows at a time so only marker rows are touched; StartPoint is not painted
            // but EndPoint is. For example, 4 to 10 paints 6, 8 and 10, and 10 to 4 paints 8, 6
            // and 4.
            int av = 2;
            int MlP = StartPoint;
            if (StartPoint > EndPoint) av = -2;
            // The loop stops only when MlP equals EndPoint, so the two points must differ by a
            // nonzero multiple of 2; SelRow is left at EndPoint.
            do
            {
                MlP = MlP + av;
                SelRow = MlP;
                PaintCell(MlP, col, 0);
            } while (MlP != EndPoint);
        }
        //パーツをクリックしたら該当パーツの情報を表示
        private void FlowChart_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // ProFlag and ModifyA are switched back further down only when the click hit a row
            // (RowIndex 0 or more).
            ProFlag = true;
            ModifyA = 0;
            // RowIndexSub is set in CellMouseDown when a marker is pressed; it is used once here
            // and reset to 0.
            if (RowIndexSub > 0) {
                RowIndexWork = RowIndexSub;
                RowIndexSub = 0;
            }
            //複数カーソルモード
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // The first Shift click anchors the range at the current selection, or at the
                // clicked row when nothing is selected; later Shift clicks move only the range end.
                if (RowIndexWork_MultipleST == -1) RowIndexWork_MultipleST = (SelRow >= 0) ? SelRow : RowIndexWork;
                if (RowIndexWork_MultipleST != RowIndexWork) RowIndexWork_MultipleSP = RowIndexWork;
            }
            else
            {
                // A non-Shift, non-right click clears a painted range: its rows go white, SelRow
                // returns to the range start and all three range fields reset to -1. A right click
                // keeps the range.
                if (RowIndexWork_MultipleSP_pre != -1)
                {
                    if (e.Button != MouseButtons.Right) 
                    {
                        SetMultipleLine(RowIndexWork_MultipleST, RowIndexWork_MultipleSP_pre, Color.White);
                        SelRow = RowIndexWork_MultipleST;
                        RowIndexWork_MultipleST = -1;
                        RowIndexWork_MultipleSP = -1;
                        RowIndexWork_MultipleSP_pre = -1;
                    }
                }
            }
            // Row 0 is excluded. The Tag is read from RowIndexWork, which may be the row pressed
            // in CellMouseDown rather than e.RowIndex.
            if (RowIndexWork > 0)
            {
                if (e.RowIndex % 2 == 0)
                {
                    int TagN = Convert.ToInt32(FlowChart[0, RowIndexWork].Tag);
                    if (TagN >= 0)
                    {
                        // p_tool must be hidden before SetProperty, which returns early while it
                        // is visible.
                        p_tool.Visible = false;
                        TabViewCont(ToolSel[TagN], TagN);
                        if (RowIndexWork_MultipleSP == -1)
                            SetSelectColor();
                        else
                        {
                            // The previously painted range is cleared before the new one is
                            // painted, so shrinking a range leaves no SkyBlue rows behind; SP_pre
                            // remembers the painted end.
                            if (RowIndexWork_MultipleSP_pre != -1) SetMultipleLine(RowIndexWork_MultipleST, RowIndexWork_MultipleSP_pre, Color.White);
                            SetMultipleLine(RowIndexWork_MultipleST, RowIndexWork_MultipleSP, Color.SkyBlue);
                            RowIndexWork_MultipleSP_pre = RowIndexWork_MultipleSP;
                        }
                        SetFlag = true;
                        SetProperty(TagN);
                        SetFlag = false;
                        // Pulse parts also refresh the image for the selected axis.
                        if (ToolSel[TagN] == 3) changeImage_pb1(SelTag, hPulGen.SelAxis);
                    }
                }
            }
            //追加フロー生成時
            if (e.RowIndex >= 0)
            {
                ProFlag = false;
                ModifyA = 1;
                if (e.Button == MouseButtons.Right)
                {
                    // Cursor.Position is in screen coordinates, which
                    // contextMenuStrip1.Show(Point) expects.
                    Point a1 = Cursor.Position;
                    int TagN = Convert.ToInt32(FlowChart[0, e.RowIndex].Tag);
                    PopMenu_copy.Visible = true;
                    PopMenu_del.Visible = true;
                    PopMenu_past.Visible = true;
                    PopMenu_Clipboard.Visible = false;
                    InsertFile.Visible = true;
                    PopMenu_Clear.Visible = false;
                    PopMenu_ignore.Visible = true;
                    PopMenu_Stop.Visible = true;
                    PopMenu_StartHere.Visible = true;
                    PopMenu_CopyFrom.Visible = false;
                    //パーツクリックの上でのRClick
                    if (TagN >= 0)
                    {
                        // On a part, copy, delete, ignore and stop are enabled, with their checks
                        // taken from Ignore[TagN] and bit 0 of Debug[TagN]; paste and file insert
                        // are disabled.
                        PopMenu_copy.Enabled = true;
                        PopMenu_del.Enabled = true;
                        PopMenu_past.Enabled = false;
                        InsertFile.Enabled = false;
                        PopMenu_ignore.Enabled = true;
                        PopMenu_ignore.Checked = Ignore[TagN];
                        PopMenu_Stop.Enabled = true;
                        PopMenu_Stop.Checked = (Debug[TagN] & 1) == 1;
                        // Start-here is offered only when bt_start is enabled and no break row is
                        // set.
                        if ((bt_start.Enabled == true) && (BreakRow < 0)) PopMenu_StartHere.Enabled = true;
                        else PopMenu_StartHere.Enabled = false;
                        // The menu opens only while bt_stop is disabled, and a pending label edit
                        // (LabelChange not empty) is checked first.
                        if (!bt_stop.Enabled)
                        {
                            if (LabelChange != "")
                            {
                                LabelErrorCheck();
                            }
                            contextMenuStrip1.Show(a1);
                        }
                    }
                    //追加フロー上でのRClick
                    else if (TagN == -1)
                    {
                        // On a separator (tag -1), PasteIndex keeps the row for paste and file
                        // insert; anchors tagged -10 or -20 get no menu.
                        PasteIndex = e.RowIndex;
                        PopMenu_copy.Enabled = false;
                        PopMenu_del.Enabled = false;
                        PopMenu_past.Enabled = true;
                        InsertFile.Enabled = true;
                        PopMenu_ignore.Enabled = false;
                        PopMenu_Stop.Enabled = false;
                        PopMenu_StartHere.Enabled = false;
                        if (!bt_stop.Enabled)
                        {
                            if (LabelChange != "") { LabelErrorCheck(); }
                            contextMenuStrip1.Show(a1);
                        }
                    }
                }
                FlowChart.Focus();
            }
        }
        //頻繁に使われるControlの表示エラー対策に使用
        private void SetControlUpdate(bool cnt)
        {
            // true suspends updates on the fixed set of 13 controls and false resumes them; calls
            // must be paired over the same set.
            if (cnt)
            {//リフレッシュ停止
                BeginControlUpdate(pb1);
                BeginControlUpdate(t_PRFH);
                BeginControlUpdate(t_PRFL);
                BeginControlUpdate(t_UpTime);
                BeginControlUpdate(t_DwTime);
                BeginControlUpdate(l_PRFH);
                BeginControlUpdate(l_PRFL);
                BeginControlUpdate(label7);
                BeginControlUpdate(label3);
                BeginControlUpdate(label10);
                BeginControlUpdate(label5);
                BeginControlUpdate(label6);
                BeginControlUpdate(panel4);
            }
            else
            {//リフレッシュ開始
                EndControlUpdate(pb1);
                EndControlUpdate(t_PRFH);
                EndControlUpdate(t_PRFL);
                EndControlUpdate(t_UpTime);
                EndControlUpdate(t_DwTime);
                EndControlUpdate(l_PRFH);
                EndControlUpdate(l_PRFL);
                EndControlUpdate(label7);
                EndControlUpdate(label3);
                EndControlUpdate(label10);
                EndControlUpdate(label5);
                EndControlUpdate(label6);
                EndControlUpdate(panel4);
            }
        }
        //フローチャートアニメーション表示(新しい行の挿入)
        private void DispAni(int RowIX, Image Imlabl, Image ImFlaw, Image ImJump)
        {
            // Inserts a blank row at RowIX and fills image columns 0 to 2; column 3 (comment)
            // stays empty, and rows from RowIX on shift down by one.
            FlowChart.Rows.Insert(RowIX);
            FlowChart[0, RowIX].Value = Imlabl;
            FlowChart[1, RowIX].Value = ImFlaw;
            FlowChart[2, RowIX].Value = ImJump;
        }
        //行の削除
        private void DeletFlow(int RonIx)
        {
            // Shrinks marker row RonIx and its separator RonIx+1 step by step before removal. For
            // example, MarkerH 40 with step 10 sets heights 40, 30, 20 and 10, while the separator
            // drops from 14 by Anime_Sep_Del, clamped at 0.
            if (!NoAnimation)
            {
                int howHigh = MarkerH;
                int howHighS = 14;
                while (howHigh > 0)
                {
                    FlowChart.Rows[RonIx].Height = howHigh;
                    FlowChart.Rows[RonIx + 1].Height = howHighS;
                    howHigh = howHigh - Anime_Marker_Del;
                    howHighS = howHighS - Anime_Sep_Del;
                    if (howHighS < 0) howHighS = 0;
                    CheckWindowsEvent();
                }
            }
            // Removing at RonIx twice takes the marker and then the separator that moved up into
            // its place.
            FlowChart.Rows.RemoveAt(RonIx);
            FlowChart.Rows.RemoveAt(RonIx);
        }
        //行の追加
        private void AddFlow(int RonIx)
        {
            // The separator is inserted first and the marker then at the same index, leaving the
            // marker at RonIx and the separator at RonIx+1. The marker images come from ImLablWk,
            // ImFlowWk and ImJumpWk; both callers run GetImage just before.
            DispAni(RonIx, iml_jmp.Images[2], ImFlow2Wk, iml_jmp.Images[2]);//セパレータ部の追加
            DispAni(RonIx, ImLablWk, ImFlowWk, ImJumpWk);//マーカー部の追加
            if (!NoAnimation)
            {
                // Both rows start at height 0 and grow by Anime_Marker_Add and Anime_Sep_Add,
                // clamped to MarkerH and 14. For example, MarkerH 40 with step 15 gives 15, 30 and
                // 40.
                FlowChart.Rows[RonIx].Height = 0;
                FlowChart.Rows[RonIx + 1].Height = 0;
                int howHigh = 0;
                int howHighS = 0;
                while (howHigh < MarkerH)
                {
                    howHigh = howHigh + Anime_Marker_Add;
                    howHighS = howHighS + Anime_Sep_Add;
                    if (howHigh >= MarkerH) howHigh = MarkerH;
                    if (howHighS >= 14) howHighS = 14;
                    FlowChart.Rows[RonIx].Height = howHigh;
                    FlowChart.Rows[RonIx + 1].Height = howHighS;
                    CheckWindowsEvent();
                }
            }
        }
        //モード追加時のAccFrq・InitFrq・DriveFrq・Acc・Dec記載（MODEの追加があった場合は以下を記載する）
        private void PclSetIni(int tag, int IniAxis)
        {
            // Copies hPulGen's current values for axis IniAxis into slots 0 to 4 of the part's
            // PCL_SET_D entry.
            PCL_SET_D[tag, IniAxis, 0] = hPulGen.c_pulse[IniAxis];
            PCL_SET_D[tag, IniAxis, 1] = hPulGen.c_StartSpeed[IniAxis];
            PCL_SET_D[tag, IniAxis, 2] = hPulGen.c_TopSpeed[IniAxis];
            PCL_SET_D[tag, IniAxis, 3] = hPulGen.c_UpSec[IniAxis];
            PCL_SET_D[tag, IniAxis, 4] = hPulGen.c_DownSec[IniAxis];
        }
        //フローチャートにクリックがあったときに挿入処理を行う
        private void FlowChart_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            int RowWork;
            string ss;
            string zz;
            // Buffers for GetRegInitialDat: 4 axes each, sized by hPulGen's register-type and
            // command counts.
            uint[,] PRD2 = new uint[4, hPulGen.s_NumberOfRegTypes];
            uint[,] cPRD2 = new uint[4, hPulGen.s_MaxComm];
            uint[,] pPRD2 = new uint[4, hPulGen.s_MaxComm];
            //追加部を選択したら発生
            if (dg_mouse >= 10)
            {
                // Insertion happens only in insert mode (dg_mouse 10 or more) on a separator row;
                // the new part takes tag NextTagNumber.
                if (e.RowIndex % 2 == 1)
                {
                    // ModifyF accumulates ModifyA, which is 1 once a click or SetProperty has
                    // finished.
                    ModifyF = ModifyF + ModifyA;
                    lv_Message.Items.Clear();
                    RowWork = e.RowIndex;
                    Clear_DataStruct(NextTagNumber);
                    SelTag = NextTagNumber;
                    // cusel picks the part kind and its starting COMM code: 0 register (256), 1
                    // branch (512), 2 pulse (ToolSel 3, code 0), 3 wait (ToolSel 2, 768 with 100
                    // in COMM[,1]), 4 other (BackMax). Any other value becomes a register part.
                    switch (cusel)
                    {
                        case  0:
                            ToolSel[NextTagNumber] = 0;
                            COMM[NextTagNumber, 0] = 256;
                            break;
                        case  1:
                            ToolSel[NextTagNumber] = 1;
                            COMM[NextTagNumber, 0] = 512;
                            break;
                        case  2:
                            ToolSel[NextTagNumber] = 3;
                            COMM[NextTagNumber, 0] = 0;
                            AxisUse[NextTagNumber] = AxisUse_set;
                            hPulGen.GetRegInitialDat(PRD2, cPRD2, pPRD2);
                            // Each of the 4 axes gets default speeds through PclSetIni, register
                            // slots 0 to 7 from the GetRegInitialDat buffer and slot 14 from
                            // hPulGen.c_comm.
                            for (int i = 0; i < 4; i++)
                            {
                                PclSetIni(NextTagNumber, i);                                
                                PCL_REG_D[NextTagNumber, i, 0] = PRD2[i,0];
                                PCL_REG_D[NextTagNumber, i, 1] = PRD2[i,1];
                                PCL_REG_D[NextTagNumber, i, 2] = PRD2[i,2];
                                PCL_REG_D[NextTagNumber, i, 3] = PRD2[i,3];
                                PCL_REG_D[NextTagNumber, i, 4] = PRD2[i,4];
                                PCL_REG_D[NextTagNumber, i, 5] = PRD2[i,5];
                                PCL_REG_D[NextTagNumber, i, 6] = PRD2[i,6];
                                PCL_REG_D[NextTagNumber, i, 7] = PRD2[i,7];
                                PCL_REG_D[NextTagNumber, i, 14] = hPulGen.c_comm[i];
                            }
                            break;
                        case  3:
                            ToolSel[NextTagNumber] = 2;
                            COMM[NextTagNumber, 0] = 768;
                            COMM[NextTagNumber, 1] = 100;
                            AxisUse[NextTagNumber] = 15;
                            break;
                        case  4:
                            COMM[NextTagNumber, 0] = BackMax;
                            ToolSel[NextTagNumber] = 4;
                            break;
                        default:
                            ToolSel[NextTagNumber] = 0;
                            COMM[NextTagNumber, 0] = 256;
                            break;
                    }
                    GetImage(-1, cusel, 0, 0);
                    // AddFlow at RowWork+1 puts the marker directly below the clicked separator
                    // with a new separator under it; the heights are then forced to FlowH and 14
                    // after the grow animation.
                    AddFlow(RowWork + 1);
                    FlowChart.Rows[RowWork + 1].Height = FlowH;
                    FlowChart.Rows[RowWork + 2].Height = 14;
                    UseTagNumber[NextTagNumber] = true;
                    FlowChart[0, RowWork + 1].Tag = NextTagNumber;
                    // The new separator is tagged -1 as an insertion anchor, and RowIndexWork
                    // points at the new marker.
                    FlowChart[0, RowWork + 2].Tag = -1;
                    ErrorType[NextTagNumber] = 0;
                    RowIndexWork = RowWork + 1;
                    switch (cusel)
                    {
                        case 0:
                            DrawText_REG("REG0 = 0", Brushes.Black,1,-1,26,8,22);
                            break;
                        case 1:
                            DrawText("Branch", "", 1, Brushes.Black, iml_flow, 1, 80, 15, 10);
                            break;
                        case 2:
                            int cnt = 2;
                            // PSPC4 and one custom hardware name raise every AxisSet entry from 2
                            // to 3.
                            if (!(HardNum < 0))
                            {
                                if ((HARD_NAME[HardNum].Contains("PSPC4")) ||
                                    (HARD_NAME[HardNum].Contains(BRILANIX_CustomOrder))) cnt = 3;
                            }
                            int[] AxisSet = new[] { cnt,cnt,cnt,cnt };
                            // When every axis of hPulGen.AxisConts is used (for example AxisConts
                            // 3 with mask 7, which is 2³−1), the text lists exactly that many CW
                            // entries. Otherwise the mask 1, 3, 7 or 15 picks a four-column text
                            // with dashes for unused axes.
                            if (Math.Pow(2, hPulGen.AxisConts) - 1 == AxisUse[NextTagNumber])
                            {
                                switch (hPulGen.AxisConts)
                                {
                                    case 2:
                                        ss = "CW CW";
                                        zz = "Operation = P P";
                                        break;
                                    case 3:
                                        ss = "CW CW CW";
                                        zz = "Operation = P P P";
                                        break;
                                    case 4:
                                        ss = "CW CW CW CW";
                                        zz = "Operation = P P P P";
                                        break;
                                    default:
                                        ss = "CW";
                                        zz = "Operation = P";
                                        break;
                                }
                            }
                            else
                            {
                                switch (AxisUse[NextTagNumber])
                                {
                                    case 1: ss = "CW -- -- --"; zz = "Operation = P - - -"; break;
                                    case 3: ss = "CW CW -- --"; zz = "Operation = P P - -"; break;
                                    case 7: ss = "CW CW CW -"; zz = "Operation = P P P -"; break;
                                    case 15: ss = "CW CW CW CW"; zz = "Operation = P P P P"; break;
                                    default: ss = "-- -- -- --"; zz = "Operation = - - - -"; break;
                                }
                            }
                            DrawText_PC(ss,zz, AxisSet, Brushes.Black, AxisUse[NextTagNumber], 1, 70, 8, 22);
                            break;
                        case 3:
                            DrawText("WAIT 100ms", "", 0, Brushes.Black, iml_flow, 1, 64, 15, MarkerH);
                            break;
                        case 4:
                            DrawText("No operation", "", 0, Brushes.Black, iml_flow, 1, 50, 15, FlowH);
                            break;
                    }
                    // Any previous selection is whitened and cleared, since the new part is not
                    // painted as selected.
                    if (SelRow > 0)
                    {
                        PaintCell(SelRow, Color.White, 6);
                        SelRow = -1;
                    }
                    // A fresh tag is fetched last, so the next insertion does not reuse this one.
                    NextTagNumber = GetNextTagNumber();
                }
            }
            //フローモードDrag中の動作
            if ((DragMode > 0) && (((Control.MouseButtons) & MouseButtons.Left)!=MouseButtons.Left))
            {
                // This branch runs once the left button is up; DragMode 1 (pressed without a move)
                // is just reset, while DragMode 2 completes the move.
                if (DragMode == 2)
                {
                    this.Cursor = Cursors.Default;
                    int RowMove = e.RowIndex;
                    if (RowMove % 2 == 1)
                    {
                        // Drops on the marker's own separators (RowIndexWork−1 and +1) are
                        // ignored. For example, with the marker at 6 and a drop at 11, rows 6 and
                        // 7 are deleted, the target shifts to 9 and the part is re-added at 10,
                        // with MousePF also shifted by 2.
                        if ((RowIndexWork + 1 < RowMove) || (RowIndexWork - 1 > RowMove))
                        {
                            // GetImage is called with the old row before that row is deleted.
                            GetImage(RowIndexWork, cusel, 0,1);
                            DeletFlow(RowIndexWork);
                            if (RowIndexWork < RowMove)
                            {
                                RowMove = RowMove - 2;
                                MousePF = MousePF - 2;
                            }
                            AddFlow(RowMove + 1);
                            FlowChart.Rows[RowMove + 1].Height = FlowH;
                            FlowChart.Rows[RowMove + 2].Height = 14;
                            // Tags are written as strings here; readers use Convert.ToInt32, which
                            // accepts either form.
                            FlowChart[0, RowMove + 1].Tag = TagWork.ToString();
                            FlowChart[0, RowMove + 2].Tag = "-1";
                            // SelTag and RowIndexWork move to the part before PartsPlacement, and
                            // the comment cell is refilled because DispAni leaves column 3 empty.
                            SelTag = TagWork;
                            RowIndexWork = RowMove + 1;
                            PartsPlacement(ToolSel[TagWork], SelTag);
                            FlowChart[3, RowIndexWork].Value = Comnt[SelTag];
                            PasteMenyuBack = false;
                            // A completed move counts as one modification regardless of ModifyA.
                            ModifyF = ModifyF + 1;
                            ClearFlowChartCusor();
                        }
                    }
                    SelRow = -1;
                }
                // DragMode returns to 0 here in both drag states.
                DragMode = 0;
            }
        }
        //クリックが発生したときのRowの場所を取得
        private void FlowChart_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks (RowIndex -1) are ignored.
            if (e.RowIndex < 0) return;
            int TagN = Convert.ToInt32(FlowChart[0, e.RowIndex].Tag);
            if (e.RowIndex % 2 == 0)
            {
                if (TagN >= 0)
                {
                    // Only marker rows holding a part (tag 0 or more) are recorded, for
                    // CellMouseClick to pick up.
                    RowIndexSub = e.RowIndex;
                    //フローチャート移動モード中のクリック操作
                    if ((e.ColumnIndex == 1) && (e.Button == MouseButtons.Left))
                    {
                        if (TagN >= 0)
                        {
                            // Pressing the left button in column 1 arms a drag (DragMode 1) and
                            // records the row, time and tag; RowIndexWork is set now so
                            // CellMouseClick and CellMouseUp work on this row.
                            RowPre = e.RowIndex;
                            RowIndexWork = RowPre;
                            Tick = Environment.TickCount;
                            TagWork = Convert.ToInt32(FlowChart[0, RowIndexSub].Tag);
                            DragMode = 1;
                        }
                    }
                }
            }
        }
        //MouseUp操作
        private void FlowChart_MouseUp(object sender, MouseEventArgs e)
        {
            FlowChart.ClearSelection();
            // Released over a cell, the drag is left to FlowChart_CellMouseUp (Mono raises it
            // after this handler, .NET before).
            if (DragMode > 0 && FlowChart.HitTest(e.X, e.Y).RowIndex < 0)
            {
                // Releasing outside any row cancels both drag states and restores the default
                // cursor.
                DragMode = 0;
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// ボタンの文言を復元させ、シングル実行ボタン利用を許可する
        /// </summary>
        private void ButtomTextUndo() {
            // The button text is taken from mpro_str by language Lng and ExeNumber.
            b_go.Text = mpro_str[Lng, ExeNumber];
            SingleExecutionEnableChange(true);
        }
        /// <summary>
        /// 進捗を表示
        /// </summary>
        public void DispCounter(int ax)
        {
            // From a non-UI thread, the update is marshalled through Invoke to CounterUpdate,
            // which blocks until the UI thread has written the label; on the UI thread it is
            // written directly. Both paths show hPulGen.Counter[ax] in hCounter.l_counter[ax].
            if (this.InvokeRequired)
            {
                Invoke(new Action<int>(CounterUpdate), ax);
            }
            else
            {
                hCounter.l_counter[ax].Text = hPulGen.Counter[ax].ToString();
            }
        }
        /// <summary>
        /// CounterDispを変更する
        /// </summary>
        private void CounterUpdate(int loops)
        {
            // Same write as DispCounter's direct path; loops is the axis index.
            hCounter.l_counter[loops].Text = hPulGen.Counter[loops].ToString();
        }
    }
}
