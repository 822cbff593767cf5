/*
 * Binds the property panels of the flow chart editor to the selected step's row of COMM. Every
 * handler first checks that a step is selected (SelTag >= 0) and that its ToolSel kind matches the
 * panel. It then parses its control, packs the value into COMM[SelTag, n], adds ModifyA to ModifyF
 * when the stored value changes, and redraws the step text. Setting a text box from code raises
 * its own TextChanged, so values often reach COMM through a second handler call. Shared handlers
 * also cover labels, comments, device choice, keyboard editing and opening a dropped .pcl file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MP_Builder
{
    public partial class Form1 : Form
    {
        //-----------------------------------------------
        // レジスタ演算のプロパティ (COMM[,0] = 0x100 + 演算、[,1] = レジスタ、[,2] = 値またはレジスタ)
        //-----------------------------------------------
        private bool RegSelected()
        {
            // Every register handler calls this before touching COMM, so no write uses index -1 or
            // lands in a step of another kind.
            return SelTag >= 0 && ToolSel[SelTag] == 0;
        }

        private void cb_AddSub_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!RegSelected() || cb_AddSub.SelectedIndex < 0) return;
            // The CmbObject key holds the operation number as text: mode 0 shows p_sub, 1 and 2
            // show p_reg, and 3 and 4 show p_cal.
            int mode = int.Parse(((CmbObject)cb_AddSub.SelectedItem).Key.ToString());
            p_sub.Visible = mode == 0;
            p_reg.Visible = mode == 1 || mode == 2;
            p_cal.Visible = mode == 3 || mode == 4;
            // Only the low 4 bits are compared, so choosing the mode the step already has leaves
            // COMM and the modify count as they are.
            if ((COMM[SelTag, 0] & 15) != mode)
            {
                COMM[SelTag, 0] = (ushort)(0x100 + mode);
                // 表示中の入力欄の値を演算の値にする
                TextBox tb = mode == 0 ? t_SubVal : (mode < 3 ? t_regnum2 : t_subv);
                // Filling the visible box raises its TextChanged, which reads the new mode and
                // stores the value through SetRegValue with that box's limit. For example, a [,2]
                // of 1000 moved to mode 1 becomes "255" and is stored as 255.
                tb.Text = COMM[SelTag, 2].ToString();
                ModifyF += ModifyA;
            }
            RegTextDraw();
        }

        // 入力欄の値 (0～max、超えたら max に直す) を COMM[SelTag, n] に入れる
        private void SetRegValue(TextBox tb, int n, int max)
        {
            int v;
            // Empty or unparsable text is taken as 0.
            if (!int.TryParse(tb.Text, out v)) v = 0;
            if (v > max)
            {
                // The new text raises TextChanged again, and that second call stores max. For
                // example, typing 300 into t_RegNum shows "255" and then stores 255.
                tb.Text = max.ToString();
                return;
            }
            // Writing and marking the document modified happen only on a real change, so
            // redisplaying a step does not flag it.
            if (COMM[SelTag, n] != v)
            {
                COMM[SelTag, n] = (ushort)v;
                ModifyF += ModifyA;
            }
        }

        private void t_RegNum_TextChanged(object sender, EventArgs e)
        {
            if (!RegSelected()) return;
            SetRegValue(t_RegNum, 1, 255);
            RegTextDraw();
        }

        private void t_SubVal_TextChanged_1(object sender, EventArgs e)
        {
            // Modes 0, 1-2 and 3-4 all keep their value in COMM[,2], so each box stores only while
            // its own mode is active.
            if (!RegSelected() || (COMM[SelTag, 0] & 15) != 0) return;
            SetRegValue(t_SubVal, 2, 65535);
            RegTextDraw();
        }

        private void t_regnum2_TextChanged(object sender, EventArgs e)
        {
            // A SelTag of -1 is read as row 0 here, so this read cannot index -1 before
            // RegSelected rejects the call.
            int mode = COMM[SelTag < 0 ? 0 : SelTag, 0] & 15;
            if (!RegSelected() || (mode != 1 && mode != 2)) return;
            SetRegValue(t_regnum2, 2, 255);
            RegTextDraw();
        }

        private void t_subv_TextChanged(object sender, EventArgs e)
        {
            int mode = COMM[SelTag < 0 ? 0 : SelTag, 0] & 15;
            if (!RegSelected() || (mode != 3 && mode != 4)) return;
            SetRegValue(t_subv, 2, 65535);
            RegTextDraw();
        }

        // レジスタ番号の UP/DOWN (0～255)
        private void StepRegNum(TextBox tb, int d)
        {
            int v;
            // A failed parse leaves v at 0, so up on an empty box gives "1".
            int.TryParse(tb.Text, out v);
            v += d;
            // A step out of 0-255 is dropped (255 + 1 leaves the text as is). A valid step changes
            // the text, and the box's TextChanged stores it.
            if (0 <= v && v <= 255) tb.Text = v.ToString();
        }

        private void bt_up_Click(object sender, EventArgs e) { StepRegNum(t_RegNum, 1); }
        private void bt_down_Click(object sender, EventArgs e) { StepRegNum(t_RegNum, -1); }
        private void bt_up2_Click(object sender, EventArgs e) { StepRegNum(t_regnum2, 1); }
        private void bt_down2_Click(object sender, EventArgs e) { StepRegNum(t_regnum2, -1); }
        private void bt_up3_Click(object sender, EventArgs e) { StepRegNum(tb_CompReg, 1); }
        private void bt_down3_Click(object sender, EventArgs e) { StepRegNum(tb_CompReg, -1); }

        //-----------------------------------------------
        // 分岐のプロパティ (COMM[,0] = 0x200 + 条件、[,1] = レジスタまたはポート、[,2] = 比較値)
        //-----------------------------------------------
        private bool JumpSelected()
        {
            return SelTag >= 0 && ToolSel[SelTag] == 1;
        }

        private void cb_JumpSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!JumpSelected() || cb_JumpSel.SelectedIndex < 0) return;
            int mode = int.Parse(((CmbObject)cb_JumpSel.SelectedItem).Key.ToString());
            // Modes 4 and 5 show the register and value inputs, and modes 6 and 7 show the signal
            // list.
            bool comp = mode == 4 || mode == 5;
            tb_CompReg.Visible = tb_CompVal.Visible = bt_up3.Visible = bt_down3.Visible = label21.Visible = l_CompVal.Visible = comp;
            cb_Signal.Visible = mode == 6 || mode == 7;
            if ((COMM[SelTag, 0] & 15) != mode)
            {
                COMM[SelTag, 0] = (ushort)(0x200 + mode);
                // On a mode switch the current register text is stored directly, because its
                // TextChanged will not fire while the text stays the same. For modes 6 and 7 the
                // current signal key is stored the same way.
                if (comp) SetRegValue(tb_CompReg, 1, 255);
                else if (cb_Signal.Visible) Cb_Signal_SelectedIndexChanged_1(sender, e);
                ModifyF += ModifyA;
            }
            JumpTextDraw();
        }

        private void Cb_Signal_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            int mode = COMM[SelTag < 0 ? 0 : SelTag, 0] & 15;
            // Nothing is stored while ProFlag is set.
            if (ProFlag || !JumpSelected() || (mode != 6 && mode != 7) || cb_Signal.SelectedIndex < 0) return;
            int key = int.Parse(((CmbObject)cb_Signal.SelectedItem).Key.ToString());
            if (COMM[SelTag, 1] != key)
            {
                COMM[SelTag, 1] = (ushort)key;
                ModifyF += ModifyA;
            }
            JumpTextDraw();
        }

        private void tb_CompReg_TextChanged(object sender, EventArgs e)
        {
            int mode = COMM[SelTag < 0 ? 0 : SelTag, 0] & 15;
            if (!JumpSelected() || (mode != 4 && mode != 5)) return;
            SetRegValue(tb_CompReg, 1, 255);
            JumpTextDraw();
        }

        private void tb_CompVal_TextChanged(object sender, EventArgs e)
        {
            if (!JumpSelected()) return;
            // The compare value is stored whatever the branch mode is.
            SetRegValue(tb_CompVal, 2, 65535);
            JumpTextDraw();
        }

        private void c_jump_label_TextChanged(object sender, EventArgs e)
        {
            if (!JumpSelected()) return;
            // The branch label lives in LABEL_J and is redrawn even when it is unchanged.
            if (LABEL_J[SelTag] != c_jump_label.Text)
            {
                LABEL_J[SelTag] = c_jump_label.Text;
                ModifyF += ModifyA;
            }
            BranchTextDraw(LABEL_J[SelTag]);
        }

        //-----------------------------------------------
        // 待ちのプロパティ (COMM[,0] = 0x300 + 種類、[,1][,2] = 時間 ms の下位・上位、[,3] = 軸ごとの励磁モード)
        //-----------------------------------------------
        private bool WaitSelected()
        {
            return SelTag >= 0 && ToolSel[SelTag] == 2;
        }

        private void cb_Sel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!WaitSelected() || cb_Sel.SelectedIndex < 0) return;
            // Wait types are compared with the low 8 bits of COMM[,0], unlike the 4-bit masks of
            // the other kinds.
            int type = int.Parse(((CmbObject)cb_Sel.SelectedItem).Key.ToString());
            // 0/1: 時間、2: レジスタ読み出し、3: 励磁の変更と時間、4: 入力の比較、5: 信号の状態
            panel7.Visible = type == 0 || type == 1 || type == 3;
            panel8.Visible = type == 4;
            p_wait_ex.Visible = type == 3;
            p_wait_signal.Visible = type == 5;
            // The exciting-mode panel takes panel8's place and the signal panel takes panel7's
            // place. Each is visible only when the panel it covers is hidden.
            p_wait_ex.Location = panel8.Location;
            p_wait_signal.Location = panel7.Location;
            if ((COMM[SelTag, 0] & 255) != type)
            {
                COMM[SelTag, 0] = (ushort)(0x300 + type);
                // Choosing type 5 stores the signal already selected, with no need to pick it
                // again.
                if (type == 5) Cb_wait_SigSel_SelectedIndexChanged(sender, e);
                ModifyF += ModifyA;
            }
            WaitTextDraw(-1);
        }

        private void t_time_TextChanged(object sender, EventArgs e)
        {
            if (!WaitSelected()) return;
            ulong v;
            // Parsing as ulong lets values above uint.MaxValue be caught, and such a value is put
            // back as uint.MaxValue; empty or bad text becomes 0.
            if (!ulong.TryParse(t_time.Text, out v)) v = 0;
            if (v > uint.MaxValue)
            {
                t_time.Text = uint.MaxValue.ToString();
                return;
            }
            if ((uint)COMM[SelTag, 2] * MAX_TAG + COMM[SelTag, 1] != v)
            {
                // Milliseconds are split into 16-bit halves: 100000 (0x186A0) gives [,1] = 0x86A0
                // (34464) and [,2] = 1.
                COMM[SelTag, 1] = (ushort)(v & 0xffff);
                COMM[SelTag, 2] = (ushort)(v >> 16);
                ModifyF += ModifyA;
            }
            WaitTextDraw(-1);
        }

        // 16 進の入力値
        private void SetHexValue(TextBox tb, int n)
        {
            int v;
            // Hex text that fails to parse or exceeds 0xFFFF is stored as 0 rather than clamped.
            if (!int.TryParse(tb.Text, System.Globalization.NumberStyles.HexNumber, null, out v) || v > 0xffff) v = 0;
            if (COMM[SelTag, n] != v)
            {
                COMM[SelTag, n] = (ushort)v;
                ModifyF += ModifyA;
            }
            WaitTextDraw(-1);
        }

        private void tb_MaskVal2_TextChanged(object sender, EventArgs e)
        {
            // Mask and compare values are stored only for wait type 4.
            if (WaitSelected() && (COMM[SelTag, 0] & 255) == 4) SetHexValue(tb_MaskVal2, 1);
        }

        private void tb_CompVal2_TextChanged(object sender, EventArgs e)
        {
            if (WaitSelected() && (COMM[SelTag, 0] & 255) == 4) SetHexValue(tb_CompVal2, 2);
        }

        // 軸ごとの励磁モード (Tag がその軸のビット位置)
        private void cb_ax_X_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            if (ProFlag || !WaitSelected() || cb.SelectedIndex < 0) return;
            // Each axis combo's Tag is its bit shift. Its 4-bit field is cleared and then set to
            // SelectedIndex; Tag "8" with index 2 clears bits 8-11 and sets 0x200.
            int sft = int.Parse(cb.Tag.ToString());
            int v = (COMM[SelTag, 3] & ~(15 << sft)) | (cb.SelectedIndex << sft);
            if (COMM[SelTag, 3] != v)
            {
                COMM[SelTag, 3] = (ushort)v;
                ModifyF += ModifyA;
            }
            WaitTextDraw(-1);
        }

        // 待つ信号とレベル (COMM[,1]: bit8 レベル、bit4-7 軸、bit0-3 ポート)
        private void Cb_wait_SigSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ProFlag || !WaitSelected() || (COMM[SelTag, 0] & 255) != 5 || cb_wait_SigSel.SelectedIndex < 0) return;
            int key = int.Parse(((CmbObject)cb_wait_SigSel.SelectedItem).Key.ToString());
            // Key 6 with level index 1 packs as 0x100 | (6 / 4) << 4 | 6 % 4 = 0x112.
            int v = (cb_wait_SigLebel.SelectedIndex == 1 ? 0x100 : 0) | ((key / 4) << 4) | (key % 4);
            if (COMM[SelTag, 1] != v)
            {
                COMM[SelTag, 1] = (ushort)v;
                ModifyF += ModifyA;
            }
            WaitTextDraw(-1);
        }

        //-----------------------------------------------
        // その他のプロパティ: 出力ポート (COMM[,1]: X,Y  COMM[,2]: Z,U  各軸 8 ビット = 上位 4 使用、下位 4 レベル)
        //-----------------------------------------------
        private void SetOutPortBit(string name, int ofs, bool on)
        {
            // Bits are written only when COMM[,0] is 1028 for the selected step.
            if (SelTag < 0 || COMM[SelTag, 0] != 1028) return;
            // The control name gives the target bit. "ck_Z_use_2" gives axis 2, word [,2] and bit
            // 1 << (0 + 4 + 2) = 0x40. "l_U_level_1" gives axis 3, word [,2] and bit 1 << (8 + 0 +
            // 1) = 0x200.
            int ax = "XYZU".IndexOf(name[name.IndexOf('_') + 1]);
            int port = name[name.Length - 1] - '0';
            int n = ax < 2 ? 1 : 2;
            int bit = 1 << ((ax & 1) * 8 + ofs + port);
            COMM[SelTag, n] = (ushort)(on ? COMM[SelTag, n] | bit : COMM[SelTag, n] & ~bit);
            OtherTextDraw();
            // Here ModifyF is increased by 1, not by ModifyA.
            ModifyF++;
        }

        private void Ck_X_use_0_Click(object sender, EventArgs e)
        {
            CheckBox ck = (CheckBox)sender;
            // "ck_X_use_0" maps to its level label "l_X_level_0", which is enabled only while the
            // checkbox is both checked and enabled.
            Control lv = ck.Parent.Controls[ck.Name.Replace("ck_", "l_").Replace("_use_", "_level_")];
            if (lv != null) lv.Enabled = ck.Checked && ck.Enabled;
            SetOutPortBit(ck.Name, 4, ck.Checked);
        }

        private void L_X_level_0_Click(object sender, EventArgs e)
        {
            Label l = (Label)sender;
            // Any text other than "High" switches to High, so the label toggles on each click.
            bool high = l.Text != "High";
            l.Text = high ? "High" : "Low";
            l.ForeColor = high ? Color.Red : Color.Blue;
            SetOutPortBit(l.Name, 0, high);
        }

        //-----------------------------------------------
        // パターンのプロパティ
        //-----------------------------------------------
        private void L_Tv_MouseClick(object sender, MouseEventArgs e)
        {
            cm_Tolerance.Visible = true;
            // The hidden combo is shown already dropped down, and a selection hides it again.
            cm_Tolerance.DroppedDown = true;
        }

        private void Cm_Tolerance_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cm_Tolerance.SelectedIndex < 0) return;
            if (ToleranceValue != cm_Tolerance.SelectedIndex) ModifyF += ModifyA;
            ToleranceValue = cm_Tolerance.SelectedIndex;
            l_Tv.Text = ToleranceValue.ToString();
            cm_Tolerance.Visible = false;
        }

        private void l_tu_MouseClick(object sender, MouseEventArgs e)
        {
            cm_TimeUp.Visible = true;
            cm_TimeUp.DroppedDown = true;
        }

        private void cm_TimeUp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cm_TimeUp.SelectedIndex < 0) return;
            if (OrgTimeUp_ms != TimeUpList[cm_TimeUp.SelectedIndex]) ModifyF += ModifyA;
            OrgTimeUp_ms = TimeUpList[cm_TimeUp.SelectedIndex];
            // TimeUpList values are in ms, and the label shows whole seconds: 1500 shows "1".
            l_tu.Text = (OrgTimeUp_ms / 1000).ToString();
            cm_TimeUp.Visible = false;
        }

        // 複数運転で使う軸 (UseAxisInfo_D のビット)
        private void ck_fk_x_Click(object sender, EventArgs e)
        {
            // COMM[,3] holds target + 1, so 0 means no multiple-operation target.
            if (!Check_MultipleOperation(SelTag) || COMM[SelTag, 3] == 0) return;
            int target = COMM[SelTag, 3] - 1;
            int ax = Array.IndexOf(new CheckBox[] { ck_fk_x, ck_fk_y, ck_fk_z, ck_fk_u }, sender);
            // Clicking an axis flips its bit in the target's axis mask.
            int info = UseAxisInfo_D[target] ^ (1 << ax);
            // 使う軸は 1 つ以上残す
            if ((info & 15) != 0)
            {
                UseAxisInfo_D[target] = info;
                // An axis with no points gets two SetPoint calls, at 0 and at MaxTime_D[target],
                // so its pattern spans the whole time range.
                if (InBlockCnt[target, ax] == 0)
                {
                    InBlockCnt[target, ax] = 2;
                    SetPoint(target, ax, 0, 0, 0);
                    SetPoint(target, ax, 1, MaxTime_D[target], 0);
                }
                // Only the low 4 bits of AxisUse are replaced, and the upper bits stay as they
                // were.
                AxisUse[SelTag] = (AxisUse[SelTag] & 0xFFF0) | info;
                ModifyF += ModifyA;
            }
            MultipleOperationCreationText_and_Image(true);
            // An open pattern editor is reloaded for the target so it shows the new axis set.
            if (hMSP != null && !hMSP.IsDisposed && hMSP.Visible)
            {
                hMSP.Target = -1;
                hMSP.ChangeData(target);
            }
        }

        // 複数運転の速度パターン編集を開く
        private void Button2_Click(object sender, EventArgs e)
        {
            if (!Check_MultipleOperation(SelTag) || COMM[SelTag, 3] == 0) return;
            int target = COMM[SelTag, 3] - 1;
            // The editor is created once and reused until disposed. Each opening resets its view
            // to the full 0..MaxTime range.
            if (hMSP == null || hMSP.IsDisposed)
            {
                hMSP = new MakeSpeedPattern(this, target) { Owner = this, Lng = Lng };
            }
            hMSP.MaxTime = MaxTime_D[target];
            hMSP.ViewMinTime = 0;
            hMSP.ViewMaxTime = hMSP.MaxTime;
            hMSP.TimeWidth = hMSP.MaxTime;
            hMSP.Target = -1;
            hMSP.ChangeData(target);
            hMSP.Show();
            hMSP.Activate();
        }

        //-----------------------------------------------
        // 共通
        //-----------------------------------------------
        private void t_label_TextChanged(object sender, EventArgs e)
        {
            // LabelChange は入力中のラベル (label_work と同じなら変更なし)。確認は t_label_Leave で行う
            LabelChange = t_label.Text;
            // LabelChange follows every keystroke. The label is written to LABEL_S only while
            // ModifyA is nonzero.
            if (SelTag < 0 || ModifyA == 0) return;
            LABEL_S[SelTag] = t_label.Text;
            LabelTextDraw(t_label.Text);
            ModifyF += ModifyA;
        }

        private void t_comnt_TextChanged(object sender, EventArgs e)
        {
            if (SelTag < 0 || Comnt[SelTag] == t_comnt.Text) return;
            Comnt[SelTag] = t_comnt.Text;
            // Row 0 is skipped, and the grid's comment cell follows the text.
            if (RowIndexWork > 0 && RowIndexWork < FlowChart.RowCount) FlowChart[(int)DGCOL.COMENT, RowIndexWork].Value = t_comnt.Text;
            ModifyF += ModifyA;
        }

        private void Cb_DevSelNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (hPulGen == null || cb_DevSelNum.SelectedIndex < 0) return;
            hPulGen.Ds = cb_DevSelNum.SelectedIndex;
            // The device index is set before the connection check so that the check uses it.
            CheckConected(false);
        }

        // スタートの保留は、ハードウェア設定で使うとした (PendingStart) ときだけ切り替えられる
        private void Cb_wait_all_MouseDown(object sender, MouseEventArgs e)
        {
            // AutoCheck is set on MouseDown, before the click toggles, so the checkbox stays as it
            // is when PendingStart is false.
            cb_wait_all.AutoCheck = PendingStart;
        }

        // Excel 出力を切り替えたら、原点解析のログは新しく取り直す
        private void Cb_excel_out_CheckedChanged(object sender, EventArgs e)
        {
            Log4ExcelWriterF = false;
        }

        private void StopButtonEnabled_Click(object sender, EventArgs e)
        {
            StopButtonEnabled.Checked = !StopButtonEnabled.Checked;
            SetFlowChartGrid();             // STOP shows or hides at once, as on a resize
        }

        private void Menu_StatusOfLSI_Click(object sender, EventArgs e)
        {
            if (!FTDI_on || !bt_start.Enabled)
            {
                // The LSI status is read only while FTDI_on is set and the start button is
                // enabled.
                CustomMessageBox.Show(this, mess_str[Lng, 48], "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Preparation_GeneralPurpose(9);
            hGeneralPurpose.l_status.Text = hPulGen.GetStatusOfLSI();
            hGeneralPurpose.Show();
        }

        // ハードウェア設定ファイル (OBROVIK\<ini 名>\*.ini) のエクスポート・インポート・削除
        private void HardSettingFiles(int type)
        {
            if (HardNum < 0)
            {
                CustomMessageBox.Show(this, mess_str[Lng, 90], "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Preparation_GeneralPurpose(type);
            // The folder is CurDir\OBROVIK\ plus the base name of the selected ini. Types 3, 4 and
            // 5 choose export, import or delete.
            hGeneralPurpose.Folder = CurDir + "\\OBROVIK\\" + Path.GetFileNameWithoutExtension(OBROVIK_INI[HardNum]);
            hGeneralPurpose.ShowDialog();
        }

        private void ExportEToolStripMenuItem_Click(object sender, EventArgs e) { HardSettingFiles(3); }
        private void InportIToolStripMenuItem_Click(object sender, EventArgs e) { HardSettingFiles(4); }
        private void EditDToolStripMenuItem_Click(object sender, EventArgs e) { HardSettingFiles(5); }

        // 選択中のパーツの削除・切り取り (Delete、Ctrl+X)、コピー (Ctrl+C)、その下への貼り付け (Ctrl+V)
        private void FlowChart_KeyDown(object sender, KeyEventArgs e)
        {
            // Editing keys work only when start is enabled, stop is disabled and the selected row
            // is a step row below row 0.
            if (!bt_start.Enabled || bt_stop.Enabled || SelRow <= 0 || SelRow >= FlowChart.RowCount) return;
            // Rows whose first-cell Tag is negative are never deleted, copied or pasted over.
            if (Convert.ToInt32(FlowChart[0, SelRow].Tag) < 0) return;
            if (e.KeyCode == Keys.Delete || (e.Control && e.KeyCode == Keys.X))
            {
                RowIndexWork = SelRow;
                // SelRow is cleared before the delete runs, so it no longer points at the removed
                // row.
                SelRow = -1;
                PopMenu_del_Click(sender, e);
            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                RowIndexWork = SelRow;
                FlowCopy();
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                // Paste goes just below the selected row.
                PasteIndex = SelRow + 1;
                FlowPast();
            }
            else return;
            // Only the keys handled here are marked Handled, and all other keys fall through
            // unchanged.
            e.Handled = true;
        }

        // .pcl ファイルのドロップで開く
        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            // The copy cursor shows only for a .pcl file while start is enabled.
            e.Effect = DropFile(e) != null && bt_start.Enabled ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            string f = DropFile(e);
            if (f == null || !bt_start.Enabled) return;
            if (ModifyF != 0)
            {
                DialogResult r = CustomMessageBox.Show(this, mess_str[Lng, RENV6], mess_str[Lng, 29], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                // Unsaved changes: Cancel stops the load, Yes stops it when saving returns
                // nonzero, and No discards the changes.
                if (r == DialogResult.Cancel || (r == DialogResult.Yes && FilseSel_SaveFile() != 0)) return;
            }
            // The .ecf and .hst file names share the dropped file's path and base name.
            ecf_name = Path.ChangeExtension(f, "ecf");
            hst_name = Path.ChangeExtension(f, "hst");
            PclFileName = f;
            openFileDialog1.FileName = f;
            // ModifyF is cleared only when LoadFile returns 0, yet hardware settings are loaded in
            // either case.
            if (LoadFile(f, 0) == 0)
            {
                ModifyF = 0;
                l_limit.Text = MakeLimitStr(LNsel, LPsel, LLsel);
            }
            LoadHardSet(hst_name, true, false);
            ChangeMenuString(Lng);
        }

        private string DropFile(DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // Only the first dropped file is used, and the extension check ignores case.
            if (files == null || files.Length == 0 || !files[0].EndsWith(".pcl", StringComparison.OrdinalIgnoreCase)) return null;
            return files[0];
        }
    }
}
