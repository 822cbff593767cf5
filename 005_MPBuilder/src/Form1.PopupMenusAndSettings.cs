/*
 * Handles the main form's popup-menu actions, animation-level menu items, limit-setting dialogs
 * and files, axis-use toggling, port renaming and a set of small field-sync handlers. Per-step
 * data sits in arrays indexed by SelTag or by the Tag of a FlowChart row (Ignore, Debug, AxisUse,
 * COMM, OPMODE, PCL_SET_D, PCL_REG_D). Most handlers change one entry and then redraw through
 * DrawFrow, ChangePatternCreationText or SetProperty. Limit choices go from the Form3 dialog
 * either into the LNsel/LPsel/LLsel fields or to SaveLimit, which rewrites
 * CurDir\Setting\LimitSetting.ini; the import and export items copy that same file. Port names go
 * from the Form7 dialog into hPulGen.SignalReName, then into the hardware ini through
 * eHardSettingFile_ChangePortNames, and the jump and wait menus are rebuilt afterwards.
 */
using System;
using System.Windows.Forms;

namespace MP_Builder
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Selects the low animation level: RENV2 and a separator of 6 go to both the delete and
        /// the add marker settings, the three level items are re-ticked so only this one is
        /// checked, and SetInitial applies the values.
        /// </summary>
        private void LowLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NoAnimation = false;
            Anime_Marker_Del = RENV2;
            Anime_Sep_Del = 6;
            Anime_Marker_Add = RENV2;
            Anime_Sep_Add = 6;
            highHToolStripMenuItem.Checked = false;
            lowLToolStripMenuItem.Checked = true;
            noAiminationNToolStripMenuItem.Checked = false;
            SetInitial();
        }

        private void PopMenu_Clear_Click(object sender, EventArgs e)
        {
            lv_Message.Items.Clear();
        }

        private void PopMenu_ignore_Click(object sender, EventArgs e)
        {
            // The Tag in column 0 of row RowIndexWork holds the step index used by every per-step
            // array below.
            int tags = Convert.ToInt32(FlowChart[0, RowIndexWork].Tag);

            // Flips the ignore flag of that step; DrawFrow then redraws the step so the new state
            // shows.
            Ignore[tags] = !Ignore[tags];

            DrawFrow(tags);
            // The label is redrawn only when t_label holds text, and only after the step itself
            // has been redrawn.
            if (t_label.Text != "")
            {
                LabelTextDraw(t_label.Text);
            }
        }

        /// <summary>
        /// Redraws one step according to its tool type in ToolSel: 0 register, 1 jump, 2 wait, 3
        /// pattern creation, 4 other; any other value redraws nothing.
        /// </summary>
        private void DrawFrow(int tags)
        {
            switch (ToolSel[tags])
            {
                case 0: RegTextDraw(); break;
                case 1:
                    JumpTextDraw();
                    // The jump label drawn here is taken from LABEL_J at SelTag, not at the tags
                    // argument.
                    DrawText(LABEL_J[SelTag], "", 0, System.Drawing.Brushes.Black, iml_jmp, 2, MAX_LNG, 15, 100);
                    break;
                case 2: WaitTextDraw(-1); break;
                case 3: PatternCreationTextDraw(); break;
                case 4: OtherTextDraw(); break;
            }
        }

        private void PopMenu_Stop_Click(object sender, EventArgs e)
        {
            int tags = Convert.ToInt32(FlowChart[0, RowIndexWork].Tag);

            // Bit 0 of Debug is the stop mark of the step; this branch sets it when it is clear.
            if ((Debug[tags] & 1) == 0)
            {
                Debug[tags] |= 1;
            }
            else
            {
                // The mask 0x7FFFFFFE clears bit 0 and also bit 31; for example 0x80000001 becomes
                // 0x00000000, while 0x00000005 becomes 0x00000004.
                Debug[tags] = Debug[tags] & 0x7FFFFFFE;
            }

            DrawFrow(tags);
            // Unlike the ignore toggle, changing the stop mark sets ModifyF to mark the data as
            // changed.
            ModifyF = 1;
        }

        private void SubPop_START_Click(object sender, EventArgs e)
        {
            // Wait buffers are cleared before the run so that no state left from an earlier run is
            // seen by StartSequence.
            ClearWaitBuff();
            // Converts the clicked row to a step number: rows 6 and 7 both give 2, while rows 0
            // and 1 give -1.
            int t = RowIndexWork / 2 - 1;
            StartSequence(t);
        }

        /// <summary>
        /// Resets the sensor settings of each axis from 0 to AxisConts-1: Prmd_def becomes true and
        /// SelSig and SigLebel become 0.
        /// </summary>
        private void SensorFlagClear()
        {
            for (int t = 0; t < hPulGen.AxisConts; t++)
            {
                hPulGen.Prmd_def[t] = true;
                hPulGen.SelSig[t] = 0;
                hPulGen.SigLebel[t] = 0;
            }
        }

        private void NoAiminationNToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only NoAnimation is set here; the marker and separator values from the last chosen
            // level are kept.
            NoAnimation = true;
            highHToolStripMenuItem.Checked = false;
            lowLToolStripMenuItem.Checked = false;
            noAiminationNToolStripMenuItem.Checked = true;
            SetInitial();
        }

        /// <summary>
        /// Opens the limit or hardware dialog in one of five modes. t_edit chooses which panels and
        /// buttons are visible and sets v, which is 0 for the limit modes 0 and 1 and 1 for the
        /// hardware modes 2 to 4; v picks the window title and Form3_type. comment indexes the
        /// title text, and MenuTop is passed in and read back after the dialog closes to decide
        /// whether a confirmed limit is applied or saved.
        /// </summary>
        private void Form3_Show(int t_edit, int comment, int MenuTop)
        {
            bool est, flag, ght, hht, pht;
            int v;

            switch (t_edit)
            {
                case 0: est = true; flag = false; ght = false; hht = false; pht = false; v = 0; break;
                case 1: est = false; flag = true; ght = false; hht = false; pht = false; v = 0; break;
                case 2: est = false; flag = false; ght = true; hht = false; pht = false; v = 1; break;
                case 3: est = false; flag = false; ght = true; hht = true; pht = true; v = 1; break;
                case 4: est = false; flag = false; ght = true; hht = false; pht = true; v = 1; break;
                // An unknown mode returns at once, and no dialog is shown.
                default: est = false; flag = false; ght = false; v = 0; return;
            }

            // A new dialog is built only when none exists or the last one was disposed; otherwise
            // the existing window is brought forward.
            if (hLimtSel == null || hLimtSel.IsDisposed)
            {
                hLimtSel = new Form3(this)
                {
                    Owner = this,
                    p_edit = { Visible = est },
                    p_sel = { Visible = flag },
                    p_hard = { Visible = ght },
                    bt_HwAdd = { Visible = hht },
                    bt_HwCancel = { Visible = pht },
                    p_exit = { Visible = est },
                    MenuTop = MenuTop,
                    Text = fm3_lb_str[Lng, v],
                    l_title = { Text = fm3_lb_str[Lng, comment] },
                    bt_edit = { Text = fm3_bt_str[Lng, 0] },
                    bt_add = { Text = fm3_bt_str[Lng, 1] },
                    bt_dell = { Text = fm3_bt_str[Lng, 2] },
                    bt_exit = { Text = fm3_bt_str[Lng, 3] },
                    Form3_type = v
                };

                // Limit dialogs show label1 to label3 under a black title; hardware dialogs show
                // only label4, with otger_str text, under a red title.
                if (v == 0)
                {
                    hLimtSel.label1.Visible = true;
                    hLimtSel.label2.Visible = true;
                    hLimtSel.label3.Visible = true;
                    hLimtSel.label4.Visible = false;
                    hLimtSel.l_title.ForeColor = System.Drawing.Color.Black;
                }
                else
                {
                    hLimtSel.label1.Visible = false;
                    hLimtSel.label2.Visible = false;
                    hLimtSel.label3.Visible = false;
                    hLimtSel.label4.Visible = true;
                    hLimtSel.label4.Text = otger_str[Lng, 1];
                    hLimtSel.l_title.ForeColor = System.Drawing.Color.Red;
                }

                // ShowDialog blocks until the dialog closes; the dialog may change MenuTop, so the
                // value is read back before it is tested.
                hLimtSel.ShowDialog();
                MenuTop = hLimtSel.MenuTop;

                if (hLimtSel.SelectLimit == true)
                {
                    // With MenuTop 0 the chosen list entry is applied to the current selection;
                    // any other value saves the edited list through SaveLimit instead.
                    if (MenuTop == 0)
                    {
                        // MenuTop is 0 in this branch, so CntSel equals the list index and indexes
                        // LimitPps, LimiLow and LimitName directly.
                        CntSel = hLimtSel.lb_FileList.SelectedIndex + MenuTop;
                        LPsel = LimitPps[CntSel];
                        LLsel = LimiLow[CntSel];
                        LNsel = LimitName[CntSel];
                        l_limit.Text = hLimtSel.lb_FileList.Items[hLimtSel.lb_FileList.SelectedIndex].ToString();

                        // The modified mark is set only when FlowChart has more than 3 rows.
                        if (FlowChart.RowCount > 3)
                        {
                            ModifyF = 1;
                        }
                    }
                    else
                    {
                        SaveLimit();
                    }

                    // An open hMSP window is closed after a limit was confirmed in either branch.
                    if (hMSP != null)
                    {
                        hMSP.Close();
                    }
                }
                else if (hLimtSel.HardSelected > 0)
                {
                    // A positive HardSelected is kept as the hardware ini number to use.
                    HardIniSelNumber = hLimtSel.HardSelected;
                }
                else if (hLimtSel.HardSelected == -1 && pht)
                {
                    // A HardSelected of -1 is rewritten to -10 only when the cancel button was
                    // visible, which is the case in modes 3 and 4.
                    hLimtSel.HardSelected = -10;
                }

                // The dialog is disposed after each modal use, so the next call builds a new one
                // with the current texts.
                hLimtSel.Dispose();
            }
            else
            {
                hLimtSel.Activate();
            }
        }

        /// <summary>
        /// Rewrites LimitSetting.ini in Shift-JIS: a header with Ver and the current time, then the
        /// default target LNselDefo_s, then one block of name, H-pps and L-pps lines for each index
        /// from 1 to LimitCnt-1. With LimitCnt 3, blocks for entries 1 and 2 are written; entry 0
        /// is written only as its name. On any exception the user is asked: No retries the whole
        /// write from the start, Yes gives up.
        /// </summary>
        private void SaveLimit()
        {
            DateTime nowt;
            int t;

            nowt = DateTime.Now;

            while (true)
            {
                try
                {
                    // false means the file is overwritten, not appended to.
                    System.IO.StreamWriter sw0 = new System.IO.StreamWriter(
                        CurDir + "\\Setting\\LimitSetting.ini",
                        false, System.Text.Encoding.GetEncoding("shift_jis"));

                    sw0.WriteLine("#########################################################");
                    sw0.WriteLine("#");
                    sw0.WriteLine("#  Limits setting file");
                    sw0.WriteLine("#");
                    sw0.WriteLine("#  Motion Pattern Builder");
                    sw0.WriteLine("#  Version = " + Ver);
                    sw0.WriteLine("#  " + nowt.ToString());
                    sw0.WriteLine("#");
                    sw0.WriteLine("#  Example Motion Co., Ltd.");
                    sw0.WriteLine("#");
                    sw0.WriteLine("#########################################################");
                    sw0.WriteLine("#Start Limit definition");
                    sw0.WriteLine("#Target");
                    sw0.WriteLine(LNselDefo_s);
                    for (t = 1; t < LimitCnt; t++)
                    {
                        sw0.WriteLine("#Target");
                        sw0.WriteLine(LimitName[t]);
                        sw0.WriteLine("#H-pps");
                        sw0.WriteLine(LimitPps[t].ToString());
                        sw0.WriteLine("#L-pps");
                        sw0.WriteLine(LimiLow[t].ToString());
                    }
                    sw0.WriteLine("#End Limit definition");
                    sw0.Close();
                    sw0.Dispose();
                }
                catch (Exception)
                {
                    DialogResult result = CustomMessageBox.Show(this, mess_str[Lng, 37], mess_str[Lng, 29], MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.No)
                    {
                        // continue retries the write; every other answer falls through to the
                        // break below.
                        continue;
                    }
                }
                break;
            }
        }

        private void Menu_Edit_LimitSet_Click(object sender, EventArgs e)
        {
            // Edit mode, title text 2 and MenuTop 1, so a confirmed selection is saved through
            // SaveLimit unless the dialog sets MenuTop to 0.
            Form3_Show(0, 2, 1);
        }

        /// <summary>
        /// Copies the current LimitSetting.ini to the path chosen by the user, overwriting any file
        /// there, then reports success.
        /// </summary>
        private void Menu_Exp_LimitSet_Click(object sender, EventArgs e)
        {
            string limitsetting = CurDir + "\\Setting\\LimitSetting.ini";
            string save_name = "LimitSetting.ini";

            saveFileDialog1.Title = "Select Limit Setting folder";
            saveFileDialog1.Filter = "Limit Setting|*.ini|All|*.*";
            saveFileDialog1.FileName = save_name;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                System.IO.File.Copy(limitsetting, saveFileDialog1.FileName, true);
                CustomMessageBox.Show(this, mess_str[Lng, 144], "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Replaces LimitSetting.ini with a file chosen by the user. When the target already exists
        /// the user must confirm, and No leaves it untouched.
        /// </summary>
        private void Menu_Inp_LimitSet_Click(object sender, EventArgs e)
        {
            string dirStr;

            dirStr = CurDir + "\\Setting\\LimitSetting.ini";

            openFileDialog1.Title = "Select the Inport folder";
            openFileDialog1.Filter = "Limit Setting|*.ini|All|*.*";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (System.IO.File.Exists(dirStr))
                {
                    DialogResult result = CustomMessageBox.Show(this,
                        mess_str[Lng, 139] + "\n\n" + mess_str[Lng, 140],
                        "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.No) return;
                }

                while (true)
                {
                    try
                    {
                        // A failed copy asks the user again: Yes retries, No returns without the
                        // success message. This is the reverse of the Yes/No meaning in SaveLimit.
                        System.IO.File.Copy(openFileDialog1.FileName, dirStr, true);
                    }
                    catch
                    {
                        DialogResult result = CustomMessageBox.Show(this,
                            mess_str[Lng, 145] + "\n\n" + mess_str[Lng, 146],
                            "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes) continue;
                        else return;
                    }
                    break;
                }
                CustomMessageBox.Show(this, mess_str[Lng, 141], "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            // Selection mode, title text 3 and MenuTop 0, so a confirmed entry becomes the current
            // LPsel, LLsel and LNsel.
            Form3_Show(1, 3, 0);
        }

        #region UseAxis
        /// <summary>
        /// For hardware whose name does not contain "FMC32", updates the image for the step and the
        /// selected axis and passes the inverted check state to ChangeBool; for FMC32 nothing is
        /// done here.
        /// </summary>
        private void UseAxisChange_CheckedChanged()
        {
            if (!HARD_NAME[HardNum].Contains("FMC32"))
            {
                changeImage_pb1((int)SelTag, hPulGen.SelAxis);
                ChangeBool(!cb_use.Checked);
            }
        }

        private void Cb_use_CheckedChanged(object sender, EventArgs e)
        {
            // While ProFlag is true the change is ignored and nothing else runs.
            if (ProFlag)
            {

            }
            else UseAxisChange_CheckedChanged();
        }

        /// <summary>
        /// Updates the axis-use bits of the current step when the use box is clicked; FMC32
        /// hardware has a single on/off value instead of per-axis bits.
        /// </summary>
        private void Cb_use_Click(object sender, EventArgs e)
        {
            if (!HARD_NAME[HardNum].Contains("FMC32"))
            {
                uint mask, nm, use;

                // use is a mask of the axes that exist: 1, 3, 7 or 0xF for one to four axes, and 1
                // for any other count.
                switch (hPulGen.AxisConts)
                {
                    case 1: use = 1; break;
                    case 2: use = 3; break;
                    case 3: use = 7; break;
                    case 4: use = 0xF; break;
                    default: use = 1; break;
                }

                // mask is the bit of the selected axis and nm its complement; a SelAxis of 3 or
                // more maps to bit 3.
                switch (hPulGen.SelAxis)
                {
                    case 0: mask = 1; nm = 0xFFFFFFFE; break;
                    case 1: mask = 2; nm = 0xFFFFFFFD; break;
                    case 2: mask = 4; nm = 0xFFFFFFFB; break;
                    default: mask = 8; nm = 0xFFFFFFF7; break;
                }

                // Only the bit in mask changes, so bits outside it, such as the selected-axis bits
                // 8 and 9 read by SerchSelectAxis, are kept.
                uint d = (uint)(AxisUse[SelTag]);
                if (!cb_use.Checked)
                {
                    d |= mask;
                }
                else
                {
                    d &= nm;
                    // When clearing the bit would leave no bit set among the existing axes, the
                    // old value is restored and the box is unchecked. Example: 2 axes (use 3), low
                    // bits 0b10, SelAxis 1 gives 0 after clearing, so 0b10 is kept.
                    if ((d & use) == 0)
                    {
                        d = (uint)(AxisUse[SelTag]);
                        cb_use.Checked = false;
                    }
                }

                AxisUse[SelTag] = (int)d;
                ChangePatternCreationText();
            }
            else
            {
                // On FMC32 the whole value is toggled: 0 becomes 1, and any other value, including
                // several bits, becomes 0.
                if (AxisUse[SelTag] == 0) AxisUse[SelTag] = 1;
                else AxisUse[SelTag] = 0;

                ChangePatternCreationText();
            }
        }
        #endregion

        private void CounterCheckCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (hCounter == null || hCounter.IsDisposed)
            {
                // TimerFlag is set to 3020 only when a new counter window is created, not when an
                // existing one is reused.
                TimerFlag = 3020;

                hCounter = new Form5(this, hPulGen)
                {
                    Owner = this
                };

                hCounter.Show();
            }
            else
            {
                hCounter.Activate();
                hCounter.Show();
            }
        }

        private void ForcedExcitationControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The excitation window opens only while the FTDI link is on, the start button is
            // enabled and BreakRow is negative; otherwise message 48 is shown.
            if (FTDI_on && bt_start.Enabled == true && BreakRow < 0)
            {
                if (hExcitation == null || hExcitation.IsDisposed)
                {
                    hExcitation = new Form6(this, hPulGen);
                    hExcitation.Owner = this;
                    // first is set to 1 both when the window is created and when it is reused.
                    hExcitation.first = 1;
                    hExcitation.Show();
                }
                else
                {
                    hExcitation.first = 1;
                    hExcitation.Activate();
                    hExcitation.Show();
                }
                bt_start.Enabled = true;
            }
            else
            {
                CustomMessageBox.Show(this, mess_str[Lng, 48], "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Rewrites a hardware ini with new port names. The read pass splits the file into four
        /// device sections: the lines before "rename por" go into noName and the lines after it
        /// into lineStrP, per device number. The write pass emits a new header and, for each device
        /// 0 to 3, its stored lines. The device equal to hPulGen.Ds gets freshly generated rename
        /// lines, and the other devices get their old rename lines padded with "-" up to 16.
        /// </summary>
        private void eHardSettingFile_ChangePortNames(string filename)
        {
            string[,] lineStrP = new string[4, 32];
            int[] lineCntP = new int[4];
            bool seekFlag;
            int selectCnt;
            bool dmyFlag;
            string[,] noName = new string[5, MAX_LIMT];
            // "x" marks a device whose section stored no lines; on writing, such a device is
            // filled from the first section read (selectCnt).
            noName[0, 0] = "x";
            noName[1, 0] = "x";
            noName[2, 0] = "x";
            noName[3, 0] = "x";
            int tnum = 0;
            int[] noCnt = new int[5];
            string str;

            seekFlag = false;
            selectCnt = 0;
            dmyFlag = true;

            System.IO.StreamReader rdFile = new System.IO.StreamReader(filename, System.Text.Encoding.GetEncoding("shift_jis"));
            while ((str = rdFile.ReadLine()) != null)
            {
                // The device number is the single character at index 26; in the header this method
                // writes, "# Device selection number 2", that is the digit 2. A non-digit gives
                // device 0.
                if (str.Contains("Device selection number"))
                {
                    string tstr = "";
                    tstr += str[26].ToString();
                    if (!int.TryParse(tstr, out tnum)) tnum = 0;
                    noCnt[tnum] = 0;
                    // Skips the asterisk line that follows each section header, and the reset
                    // count drops any lines stored for that device before its header.
                    rdFile.ReadLine();
                    seekFlag = false;

                    if (dmyFlag)
                    {
                        // The number of the first section read is kept in selectCnt as the
                        // fallback source for empty devices.
                        selectCnt = tnum;
                        dmyFlag = false;
                    }
                }
                else if (str.Contains("rename por"))
                {
                    // The decrement removes the last stored line, which in a file written here is
                    // the "####" separator before "# rename port", so the separator is not written
                    // twice.
                    noCnt[tnum]--;
                    seekFlag = true;
                }
                else
                {
                    if (!seekFlag)
                    {
                        // Asterisk lines are skipped because the writer emits its own around each
                        // header.
                        if (!str.Contains("#**************"))
                        {
                            noName[tnum, noCnt[tnum]++] = str;
                        }
                    }
                    else
                    {
                        // Up to 32 rename lines are kept per device; once 32 are stored the count
                        // is held at 31, so each later line overwrites the last slot.
                        lineStrP[tnum, lineCntP[tnum]++] = str;
                        if (lineCntP[tnum] >= 32)
                        {
                            lineCntP[tnum] = 31;
                        }
                    }
                }
            }

            rdFile.Close();
            rdFile.Dispose();

            System.IO.StreamWriter wrFile = new System.IO.StreamWriter(filename, false, System.Text.Encoding.GetEncoding("shift_jis"));
            DateTime nowt = DateTime.Now;
            wrFile.WriteLine("##############################################################################");
            wrFile.WriteLine("#");
            wrFile.WriteLine("#  Motion Pattern Builder   ( Hardware setting by Change port name)");
            wrFile.WriteLine("#    Version       : " + MakeVersion() + " (" + date + ")");
            wrFile.WriteLine("#    Ini file name : " + System.IO.Path.GetFileName(filename));
            wrFile.WriteLine("#    Creation date : " + nowt.ToString());
            wrFile.WriteLine("#");
            wrFile.WriteLine("#  Example Motion Co., Ltd.");
            wrFile.WriteLine("#");
            wrFile.WriteLine("##############################################################################");
            wrFile.WriteLine("#");

            int order;
            for (int t1 = 0; t1 < 4; t1++)
            {
                // Devices without stored lines (slot 0 still "x") reuse the lines and rename data
                // of selectCnt.
                if (noName[t1, 0] == "x") order = selectCnt;
                else order = t1;

                wrFile.WriteLine("#**************************************************************************");
                wrFile.WriteLine("# Device selection number " + t1.ToString());
                wrFile.WriteLine("#**************************************************************************");
                for (int t2 = 0; t2 < noCnt[order]; ++t2)
                {
                    wrFile.WriteLine(noName[order, t2]);
                }

                wrFile.WriteLine("##########################################");
                wrFile.WriteLine("# rename port");

                if (hPulGen.Ds == t1)
                {
                    // Only the device number currently in hPulGen.Ds gets rename lines built from
                    // the current state.
                    AddRenameInfomation_sub(wrFile);
                }
                else
                {
                    // 書込み情報（元々ファイルに書かれていたもの）
                    int t3 = 0;
                    for (t3 = 0; t3 < lineCntP[order]; t3++)
                    {
                        wrFile.WriteLine(lineStrP[order, t3]);
                    }
                    // Pads with "-" so that a device has at least 16 rename lines; with 20 stored
                    // lines nothing is added.
                    for (int t4 = t3; t4 < 16; t4++)
                    {
                        wrFile.WriteLine("-");
                    }
                }
            }
            wrFile.Close();
            wrFile.Dispose();
        }

        private void RenamePort_SelOBROVIK_Click(object sender, EventArgs e)
        {
            // Renaming is offered only when SetTargetObrovik is true; otherwise messages 60 and 61
            // are shown.
            if (SetTargetObrovik)
            {
                if (hRenamePort == null || hRenamePort.IsDisposed)
                {
                    hRenamePort = new Form7(this)
                    {
                        Owner = this
                    };

                    hRenamePort.ShowDialog();

                    // The names are applied only when the dialog sets RenameFlag; closing it any
                    // other way changes nothing.
                    if (hRenamePort.RenameFlag)
                    {
                        for (int t = 0; t < hPulGen.AxisConts; t++)
                        {
                            for (int t1 = 0; t1 < hPulGen.PortConts; t1++)
                            {
                                // A name made of blanks only is stored as an empty string, not as
                                // the blanks themselves.
                                if (!CheckEmpty(hRenamePort.t_p[t, t1].Text))
                                {
                                    hPulGen.SignalReName[t, t1] = hRenamePort.t_p[t, t1].Text;
                                }
                                else
                                {
                                    hPulGen.SignalReName[t, t1] = "";
                                }
                            }
                        }

                        // The ini path is CurDir\OBROVIK\<ini name without
                        // extension>\<obrovik_menu text>.ini.
                        string dirname = CurDir + "\\OBROVIK\\" + System.IO.Path.GetFileNameWithoutExtension(OBROVIK_INI[HardNum]);
                        string filename = dirname + "\\" + obrovik_menu.Text + ".ini";

                        eHardSettingFile_ChangePortNames(filename);

                        int q = 0;
                        // The jump and wait-signal menus are rebuilt so that they list the new
                        // port names.
                        SetJumpMenu(Lng, ref q);
                        SetWaitSignalSelectMenu(Lng);
                    }

                    hRenamePort.Dispose();
                }
            }
            else
            {
                string mes = mess_str[Lng, 60] + "\n\n" + mess_str[Lng, 61];
                CustomMessageBox.Show(this, mes, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Returns true when every character is a space, a full-width space, a tab, CR or LF, and
        /// also for an empty string; "  a" gives false.
        /// </summary>
        private bool CheckEmpty(string str)
        {
            bool flag = true;

            for (int t = 0; t < str.Length; t++)
            {
                if (str[t] != ' ' && str[t] != '　' && str[t] != '\t' && str[t] != '\r' && str[t] != '\n')
                {
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Lays out the rename dialog for the current hardware. Each axis panel shows PortConts
        /// rows, and rows up to 8 and panels up to 4 are hidden. A port for which
        /// Check_PortIsIn(port number, axis bit) returns 0 is editable and shows its current name;
        /// other ports are disabled and blank. The panel and window are then sized from the counts
        /// and centred on the primary screen.
        /// </summary>
        public void SetForm7()
        {
            int cnt = 0, pCnt = 0;

            int t;
            for (t = 0; t < hPulGen.AxisConts; t++)
            {
                hRenamePort.p_p[t].Visible = true;
                cnt = 0;
                // pCnt ends equal to AxisConts; cnt is reset for each axis, so it ends as
                // PortConts.
                pCnt++;
                int t1;
                for (t1 = 0; t1 < hPulGen.PortConts; t1++)
                {
                    hRenamePort.l_p[t, t1].Visible = true;
                    hRenamePort.t_p[t, t1].Visible = true;
                    cnt++;
                    if (hPulGen.Check_PortIsIn((ushort)(t1 + 1), 1 << t) == 0)
                    {
                        hRenamePort.t_p[t, t1].Enabled = true;
                        hRenamePort.t_p[t, t1].Text = hPulGen.SignalReName[t, t1];
                    }
                    else
                    {
                        hRenamePort.t_p[t, t1].Enabled = false;
                        hRenamePort.t_p[t, t1].Text = "";
                    }
                }
                for (; t1 < 8; t1++)
                {
                    hRenamePort.l_p[t, t1].Visible = false;
                    hRenamePort.t_p[t, t1].Visible = false;
                }
            }
            for (; t < 4; t++)
            {
                hRenamePort.p_p[t].Visible = false;
            }
            // Width is one column of p_PX.Width + 3 per axis plus 4; for 2 axes and a column width
            // of 100 that is 2 * 103 + 4 = 210.
            hRenamePort.p_port.Width = pCnt * (hRenamePort.p_PX.Width + 3) + 4;
            hRenamePort.p_port.Height = cnt * (hRenamePort.t_p[0, 0].Height + 5) + CurH + RENV7;

            for (int t1 = 0; t1 < 4; t1++)
            {
                // All four axis panels get the same height, hidden ones included, 10 less than the
                // outer panel.
                hRenamePort.p_p[t1].Height = hRenamePort.p_port.Height - 10;
            }
            hRenamePort.ClientSize = new System.Drawing.Size(hRenamePort.p_port.Width + 4, hRenamePort.p_port.Height + 32);

            hRenamePort.p_buuton.Top = hRenamePort.p_port.Top + hRenamePort.p_port.Height + 2;
            // The button panel sits below the port panel, at the left edge of the last axis
            // column.
            hRenamePort.p_buuton.Left = (pCnt - 1) * (hRenamePort.p_PX.Width + 3) + 8;
            hRenamePort.Left = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - hRenamePort.Width) / 2;
            hRenamePort.Top = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - hRenamePort.Height) / 2;
        }

        /// <summary>
        /// Enables the counter, clear, inching and port panels only when neither UsePreregister nor
        /// DoNotHighlight is checked. Otherwise the first three are disabled and the port panel
        /// stays enabled only while DoNotHighlight is unchecked; for example, with only
        /// UsePreregister checked, just the port panel stays usable. hCounter must exist when this
        /// is called.
        /// </summary>
        public void CountersEnable()
        {
            if (!UsePreregister.Checked && !DoNotHighlight.Checked)
            {
                hCounter.p_counter.Enabled = true;
                hCounter.p_clear.Enabled = true;
                hCounter.p_inching.Enabled = true;
                hCounter.p_inching.Enabled = true;
                hCounter.p_port.Enabled = true;
            }
            else
            {
                hCounter.p_counter.Enabled = false;
                hCounter.p_clear.Enabled = false;
                hCounter.p_inching.Enabled = false;
                hCounter.p_port.Enabled = !DoNotHighlight.Checked;
            }
        }

        private void SetPreregMessage()
        {
            if (HardNum >= 0)
            {
                // The notice is shown for hardware whose name contains neither "PCD" nor "よせる君"
                // while preregister is off; with HardNum below 0 row 0 is left unchanged.
                if (!HARD_NAME[HardNum].Contains("PCD") && !HARD_NAME[HardNum].Contains("よせる君") && !UsePreregister.Checked)
                {
                    FlowChart[3, 0].Value = mess_str[Lng, 163];
                    FlowChart.Rows[0].DefaultCellStyle.BackColor = System.Drawing.Color.LavenderBlush;
                }
                else
                {
                    FlowChart[3, 0].Value = "";
                    FlowChart.Rows[0].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                }
            }
        }

        private void UsePreregister_CheckedChanged(object sender, EventArgs e)
        {
            // The counter panels are refreshed only when hPulGen.hCounter is true, since
            // CountersEnable uses hCounter directly.
            if (hPulGen.hCounter)
            {
                CountersEnable();
            }
            SetPreregMessage();
        }

        private void Bt_start_EnabledChanged(object sender, EventArgs e)
        {
            if (hPulGen.hCounter && FTDI_on)
            {
                // While start is disabled, inching and clear are turned off; when it is enabled
                // again, CountersEnable recomputes all panels from the check boxes.
                if (bt_start.Enabled == false)
                {
                    hCounter.p_inching.Enabled = false;
                    hCounter.p_clear.Enabled = false;
                }
                else
                {
                    CountersEnable();
                }
            }
            // The counter and rename menu items follow the start button in every case, whatever
            // the counter and FTDI state.
            counterCheckCToolStripMenuItem.Enabled = bt_start.Enabled;
            RenamePort_SelOBROVIK.Enabled = bt_start.Enabled;
        }

        private void menu_data_change_Click(object sender, EventArgs e)
        {
            if (HardNum >= 0)
            {
                string it = System.IO.Path.GetFileNameWithoutExtension(OBROVIK_INI[HardNum]);
                // Re-reads the hardware setting named after the current ini, then rebuilds the
                // jump, wait-signal and menu texts so they match the data just read.
                Select_Get_HardSetting(it, 10);
                {
                    int q = 0;
                    SetJumpMenu(Lng, ref q);

                    SetWaitSignalSelectMenu(Lng);

                    ChangeMenuString(Lng);
                }

            }
            else
            {
                CustomMessageBox.Show(this, mess_str[Lng, 90], "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void lowPulseOutput_Click(object sender, EventArgs e)
        {
            // After the signals are reset and while the counter flag is on, TimerFlag is set to
            // 3020 and messages are pumped until another handler changes it, or until one million
            // loop passes have run.
            hPulGen.ResetSignal();

            int cnt = 0;
            if (hPulGen.hCounter)
            {
                TimerFlag = 3020;
                while (TimerFlag == 3020)
                {
                    Application.DoEvents();

                    cnt++;

                    if (cnt > 1000000)
                    {
                        break;
                    }
                }
            }
        }

        #region Log Regist Number

        private void T_LogRegNum_TextChanged(object sender, EventArgs e)
        {
            if (ProFlag)
            {

            }
            else
            {
                // An empty box is turned into "0" before parsing; Convert.ToInt32 throws a
                // FormatException for any other non-numeric text.
                if (t_LogRegNum.Text == "")
                {
                    t_LogRegNum.Text = "0";
                }
                int t = Convert.ToInt32(t_LogRegNum.Text);
                // The value is clamped to 0 to 255 and written back in normal form; "300" becomes
                // "255" and "007" becomes "7", and COMM[SelTag, 2] receives the result.
                if (t >= 256)
                {
                    t_LogRegNum.Text = "255";
                    t = 255;
                }
                else if (t < 0)
                {
                    t_LogRegNum.Text = "0";
                    t = 0;
                }
                else
                {
                    t_LogRegNum.Text = t.ToString();
                }
                COMM[SelTag, 2] = ushort.Parse(t_LogRegNum.Text);
            }
        }

        #endregion Log Regist Number

        private void Ck_reg_out_CheckedChanged(object sender, EventArgs e)
        {
            p_oth_log2.Enabled = ck_LogRegOut.Checked;
            // COMM[SelTag, 1] becomes 1 when register output is checked and 0 otherwise, and the
            // options panel follows the same state.
            COMM[SelTag, 1] = 0;
            if (ck_LogRegOut.Checked)
            {
                COMM[SelTag, 1] = 1;
            }
        }

        /// <summary>
        /// Copies t_log into t_comnt character by character; "a\r\nb" becomes "a\r \nb", and any
        /// other character is copied unchanged.
        /// </summary>
        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
            string str = t_log.Text;
            string aa = "";
            for (int t = 0; t < str.Length; t++)
            {
                aa += str[t].ToString();
                // A space goes between the CR and LF of each line break in the copied text: "\r \n"
                // is the break that CountStrComment and the file load take.
                if (str[t] == '\r' && t + 1 < str.Length && str[t + 1] == '\n')
                {
                    aa += " ";
                }

            }
            t_comnt.Text = aa;
        }

        private void RMV_change(bool chk)
        {

        }

        private void L_UpTime_TextChanged(object sender, EventArgs e)
        {
            // The total label is recomputed through SetTortal each time the up-time text changes.
            l_total.Text = "Total = " + SetTortal();
        }

        private void L_UpPulse_TextChanged(object sender, EventArgs e)
        {
            // Both slope labels are recomputed from the new up-pulse value.
            SetSlop(l_UpKatamuki, l_DwKatamuki);
        }

        private void Bt_HardSet_EnabledChanged(object sender, EventArgs e)
        {
            p_tool.Enabled = bt_HardSet.Enabled;
        }

        private void CorrectCalculationErrorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the correction setting, syncs its menu tick and recomputes the registers of
            // the current step with the new setting.
            CorrectCalculationError = !CorrectCalculationError;
            correctCalculationErrorToolStripMenuItem.Checked = CorrectCalculationError;
            hPulGen.CulcRegs(this, (int)SelTag);
        }

        private int SerchSelectAxis()
        {
            // Bits 8 and 9 of AxisUse hold the selected axis index 0 to 3; 0x0203 gives 2.
            return ((AxisUse[SelTag] >> 8) & 0x3);
        }

        #region 【PopUp】
        /// <summary>
        /// Shows the context menu in copy-from-axis form at the cursor: every other item is hidden,
        /// and one axis item is shown for each axis that exists. Two axes hide Z and U, three hide
        /// U, and any other count shows all four. The item of the currently selected axis is then
        /// hidden, so the copy source is always another axis.
        /// </summary>
        private void ViewPopUpMenu()
        {
            bool x_axis = true, y_axis = true, z_axis = true, u_axis = true;

            if (hPulGen.AxisConts == 2)
            {
                z_axis = false;
                u_axis = false;
            }
            else if (hPulGen.AxisConts == 3)
            {
                u_axis = false;
            }

            System.Drawing.Point p = Cursor.Position;
            PopMenu_copy.Visible = false;
            PopMenu_del.Visible = false;
            PopMenu_past.Visible = false;
            PopMenu_Clipboard.Visible = false;

            InsertFile.Visible = false;

            PopMenu_Clear.Visible = false;
            PopMenu_ignore.Visible = false;
            PopMenu_Stop.Visible = false;
            PopMenu_StartHere.Visible = false;

            PopMenu_CopyFrom.Visible = true;

            ToolStripMenuItem[] m = { SubPop_X, SubPop_Y, SubPop_Z, SubPop_U };

            SubPop_X.Visible = x_axis;
            SubPop_Y.Visible = y_axis;
            SubPop_Z.Visible = z_axis;
            SubPop_U.Visible = u_axis;

            m[SerchSelectAxis()].Visible = false;

            contextMenuStrip1.Show(p);
        }

        private void P_InPoditioning_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is offered on right-click only when there is more than one axis.
                if (hPulGen.AxisConts > 1)
                {
                    ViewPopUpMenu();
                }
            }
        }

        private void SubPop_X_Click(object sender, EventArgs e)
        {
            // The clicked item's Tag gives the source axis p; the target s is the axis selected in
            // the step.
            ToolStripMenuItem t = (ToolStripMenuItem)sender;

            int p = Convert.ToInt32(t.Tag);
            int s = SerchSelectAxis();

            // Mode, pulse direction, pattern mode, PCL_SET_D entries 0 to 5 and PCL_REG_D entries
            // 0 to 7 and 14 are copied from p to s.
            OPMODE[SelTag, s] = OPMODE[SelTag, p];
            pulse_cw[SelTag, s] = pulse_cw[SelTag, p];
            PTMODE[SelTag, s] = PTMODE[SelTag, p];

            PCL_SET_D[SelTag, s, 0] = PCL_SET_D[SelTag, p, 0];
            PCL_SET_D[SelTag, s, 1] = PCL_SET_D[SelTag, p, 1];
            PCL_SET_D[SelTag, s, 2] = PCL_SET_D[SelTag, p, 2];
            PCL_SET_D[SelTag, s, 3] = PCL_SET_D[SelTag, p, 3];
            PCL_SET_D[SelTag, s, 4] = PCL_SET_D[SelTag, p, 4];
            PCL_SET_D[SelTag, s, 5] = PCL_SET_D[SelTag, p, 5];

            PCL_REG_D[SelTag, s, 0] = PCL_REG_D[SelTag, p, 0];
            PCL_REG_D[SelTag, s, 1] = PCL_REG_D[SelTag, p, 1];
            PCL_REG_D[SelTag, s, 2] = PCL_REG_D[SelTag, p, 2];
            PCL_REG_D[SelTag, s, 3] = PCL_REG_D[SelTag, p, 3];
            PCL_REG_D[SelTag, s, 4] = PCL_REG_D[SelTag, p, 4];
            PCL_REG_D[SelTag, s, 5] = PCL_REG_D[SelTag, p, 5];
            PCL_REG_D[SelTag, s, 6] = PCL_REG_D[SelTag, p, 6];
            PCL_REG_D[SelTag, s, 7] = PCL_REG_D[SelTag, p, 7];
            PCL_REG_D[SelTag, s, 14] = PCL_REG_D[SelTag, p, 14];

            uint use = (uint)AxisUse[SelTag];
            // The use bit of the target follows the source: a source in use sets the target bit; a
            // source not in use clears it unless no bit would remain. Example: AxisUse 0x0101
            // (target 1), source 0 in use gives low bits 3 and a result of 0x0103.
            uint axisFlags = use & 0x0F;
            uint d = axisFlags;
            uint b = 0x01U << p;
            uint a = 0x01U << s;
            if ((axisFlags & b) == 0)
            {
                d = (axisFlags & (~a));
                if (d == 0) d = axisFlags;
            }
            else
            {
                d = (axisFlags | a);
            }

            // & binds tighter than |, so this is (use & 0xFFF0) | d: the low four bits are
            // replaced, bits 4 to 15 are kept and bits above 15 are dropped.
            AxisUse[SelTag] = (int)use & 0xFFF0 | (int)d;
            SetProperty((int)SelTag);
        }
        #endregion

        /// <summary>
        /// Shows the time unit as "ms" when AcDcType is 0 and "pulse" for any other value, ticking
        /// the matching menu item and writing the unit into both labels.
        /// </summary>
        private void SetDesignation()
        {
            string s = "";
            if (AcDcType == 0)
            {
                s = "ms";
                SelMilli.Checked = true;
                SelPulse.Checked = false;
            }
            else
            {
                s = "pulse";
                SelMilli.Checked = false;
                SelPulse.Checked = true;
            }
            label5.Text = s;
            label6.Text = s;
        }

    }
}
