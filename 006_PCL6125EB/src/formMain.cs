/*
 * Fills several child dialogs with captions from FormMenu, indexed by SelL, and with register
 * values from RegV_X or RegV_Y, decoding bit fields into combo boxes and check boxes. Clicks on
 * register labels drive the editor: a right press toggles the display base, and a double click
 * picks the axis, highlights the label and loads the value into data_tx or data_ty. CommandExe
 * checks status bits or parses the typed value into WriteDx/WriteDy, and sets CommFlag only if
 * nothing failed. Register_datachange consumes the DataChangeX/DataChangeY flags to refresh cached
 * speeds and times, and closing the form saves SelL and the bases.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace PCL6125_EB
{
    public partial class formMain : Form
    {
        // ***** RENV4画面のメニュー設定 *****
        public void SetMenu_Form11(int type, uint regD)
        {
            int i;
            // mIdx walks FormMenu[SelL, 10, 0..33] in exactly the order the controls below are
            // filled, so inserting or moving a control shifts every later label.
            int mIdx = 0;
            uint regVal;

            if (hRenv4 != null)
            {
                // Type 0 reads register 30 of the axis picked by rb_x/rb_y and also stores both
                // axes' values in hRenv4.regX/regY. Any other type shows the caller's regD and
                // leaves regX/regY untouched. Nothing happens while hRenv4 is null.
                if (type == 0)
                {
                    if (hRenv4.rb_x.Checked)
                    {
                        regVal = RegV_X[30];
                    }
                    else
                    {
                        regVal = RegV_Y[30];
                    }
                    hRenv4.regX = RegV_X[30];
                    hRenv4.regY = RegV_Y[30];
                }
                else
                {
                    regVal = regD;
                }

                hRenv4.l_renv4.Text = Int2Str(regVal, Keta_XY[30], 0, 1);

                hRenv4.t_l3t.Text = FormMenu[SelL, 10, mIdx];
                mIdx++;
                // Items are cleared before refilling so repeated calls do not append duplicates.
                // The list is filled before SelectedIndex is set, because an index beyond the item
                // count would throw.
                hRenv4.cb_l3t.Items.Clear();
                for (i = 0; i < 8; i++)
                {
                    hRenv4.cb_l3t.Items.Add(FormMenu[SelL, 10, mIdx]);
                    mIdx++;
                }
                // Bits 0–2 pick one of the 8 entries, so the masked index is always 0–7 and in
                // range. Example: regVal 0x4A5 gives cb_l3t 5, sets bit 0x20 for ck_l3md, gives
                // cb_l3f (0xA5 >> 6) & 3 = 2 and cb_l4t (0x4A5 >> 8) & 7 = 4.
                hRenv4.cb_l3t.SelectedIndex = (int)(regVal & 7);

                hRenv4.ck_l3tl.Text = FormMenu[SelL, 10, mIdx];
                mIdx++;
                // Bits 3, 4 and 5 (0x8, 0x10, 0x20) go to ck_l3tl, ck_l3dt and ck_l3md in turn,
                // each taking its label first, which is why the next field starts at bit 6.
                SetCheckBox(hRenv4.ck_l3tl, regVal, 0x8u);
                hRenv4.ck_l3dt.Text = FormMenu[SelL, 10, mIdx];
                mIdx++;
                SetCheckBox(hRenv4.ck_l3dt, regVal, 0x10u);
                hRenv4.ck_l3md.Text = FormMenu[SelL, 10, mIdx];
                mIdx++;
                SetCheckBox(hRenv4.ck_l3md, regVal, 0x20u);

                hRenv4.t_l3f.Text = FormMenu[SelL, 10, mIdx];
                mIdx++;
                hRenv4.cb_l3f.Items.Clear();
                for (i = 0; i < 4; i++)
                {
                    hRenv4.cb_l3f.Items.Add(FormMenu[SelL, 10, mIdx]);
                    mIdx++;
                }
                // Bits 6–7 select among the 4 cb_l3f entries, so the index is always 0–3.
                hRenv4.cb_l3f.SelectedIndex = (int)((regVal >> 6) & 3);

                hRenv4.t_l4t.Text = FormMenu[SelL, 10, mIdx];
                mIdx++;
                hRenv4.cb_l4t.Items.Clear();
                for (i = 0; i < 8; i++)
                {
                    hRenv4.cb_l4t.Items.Add(FormMenu[SelL, 10, mIdx]);
                    mIdx++;
                }
                // The second group repeats the first layout 8 bits higher: bits 8–10 here, check
                // bits 11–13 (0x800, 0x1000, 0x2000) and bits 14–15 for cb_l4f.
                hRenv4.cb_l4t.SelectedIndex = (int)((regVal >> 8) & 7);

                hRenv4.ck_l4tl.Text = FormMenu[SelL, 10, mIdx];
                mIdx++;
                SetCheckBox(hRenv4.ck_l4tl, regVal, 0x800u);
                hRenv4.ck_l4dt.Text = FormMenu[SelL, 10, mIdx];
                mIdx++;
                SetCheckBox(hRenv4.ck_l4dt, regVal, 0x1000u);
                hRenv4.ck_l4md.Text = FormMenu[SelL, 10, mIdx];
                mIdx++;
                SetCheckBox(hRenv4.ck_l4md, regVal, 0x2000u);

                hRenv4.t_l4f.Text = FormMenu[SelL, 10, mIdx];
                mIdx++;
                hRenv4.cb_l4f.Items.Clear();
                for (i = 0; i < 4; i++)
                {
                    hRenv4.cb_l4f.Items.Add(FormMenu[SelL, 10, mIdx]);
                    mIdx++;
                }
                hRenv4.cb_l4f.SelectedIndex = (int)((regVal >> 14) & 3);

                // These shared labels come from fixed FormMenu positions outside section 10, the
                // same ones the RIRQ and RMG screens use.
                hRenv4.l_target.Text = FormMenu[SelL, 6, 46];
                hRenv4.rb_x.Text = FormMenu[SelL, 0, 27];
                hRenv4.rb_y.Text = FormMenu[SelL, 0, 28];
                hRenv4.Text = GetContents(FormMenu[SelL, 0, 14]);
            }
        }

        // ***** RIRQ画面のメニュー設定 *****
        public void SetMenu_Form12(int type, uint regD)
        {
            // mIdx walks FormMenu[SelL, 11, 0..17]: one caption for the register line, then one
            // label per check box in the order below.
            int mIdx = 0;
            uint regVal;

            if (hRirq != null)
            {
                // Same source rule as the RENV4 screen, but for register 25.
                if (type == 0)
                {
                    if (hRirq.rb_x.Checked)
                    {
                        regVal = RegV_X[25];
                    }
                    else
                    {
                        regVal = RegV_Y[25];
                    }
                    hRirq.regX = RegV_X[25];
                    hRirq.regY = RegV_Y[25];
                }
                else
                {
                    regVal = regD;
                }

                hRirq.l_rirq.Text = Int2Str(regVal, Keta_XY[25], 0, 1);
                hRirq.ll_rirq.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;

                // Bits 0 through 14 map one to one onto the check boxes in order. Bit 15 (0x8000)
                // has no check box, so the last two boxes jump to bits 16 and 17.
                hRirq.ck_iren.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_iren, regVal, 0x1u);
                hRirq.ck_irnm.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irnm, regVal, 0x2u);
                hRirq.ck_irus.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irus, regVal, 0x4u);
                hRirq.ck_irue.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irue, regVal, 0x8u);
                hRirq.ck_irds.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irds, regVal, 0x10u);
                hRirq.ck_irde.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irde, regVal, 0x20u);
                hRirq.ck_irc1.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irc1, regVal, 0x40u);
                hRirq.ck_irc2.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irc2, regVal, 0x80u);
                hRirq.ck_irlt.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irlt, regVal, 0x100u);
                hRirq.ck_irol.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irol, regVal, 0x200u);
                hRirq.ck_irsd.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irsd, regVal, 0x400u);
                hRirq.ck_irdr.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irdr, regVal, 0x800u);
                hRirq.ck_irsa.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irsa, regVal, 0x1000u);
                hRirq.ck_irez.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irez, regVal, 0x2000u);
                hRirq.ck_irby.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irby, regVal, 0x4000u);
                hRirq.ck_irl3.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                // mIdx keeps counting by one here although the bit jumps from 0x4000 to 0x10000,
                // so the labels stay contiguous while the bits do not.
                SetCheckBox(hRirq.ck_irl3, regVal, 0x10000u);
                hRirq.ck_irl4.Text = FormMenu[SelL, 11, mIdx];
                mIdx++;
                SetCheckBox(hRirq.ck_irl4, regVal, 0x20000u);

                hRirq.l_target.Text = FormMenu[SelL, 6, 46];
                hRirq.rb_x.Text = FormMenu[SelL, 0, 27];
                hRirq.rb_y.Text = FormMenu[SelL, 0, 28];
                hRirq.Text = GetContents(FormMenu[SelL, 0, 15]);
            }
        }

        // ***** RMG/PRMG画面のメニュー設定 *****
        public void SetMenu_Form13(int RegNum, int type, uint regD)
        {
            uint regVal;

            if (hRmg != null)
            {
                // gidx holds the register index last chosen by reg_dClick. Index 13 gets the PRMG
                // captions and any other index the RMG ones.
                if (gidx == 13)
                {
                    hRmg.Text = "PRMG";
                    hRmg.ll_rmg.Text = "PRMG =";
                    hRmg.lll_rmg.Text = "PRMG =";
                }
                else
                {
                    hRmg.Text = "RMG";
                    hRmg.ll_rmg.Text = "RMG =";
                    hRmg.lll_rmg.Text = "RMG =";
                }

                // RegNum picks the register, unlike the fixed indexes of the other screens; type
                // works as it does there.
                if (type == 0)
                {
                    if (hRmg.rb_x.Checked)
                    {
                        regVal = RegV_X[RegNum];
                    }
                    else
                    {
                        regVal = RegV_Y[RegNum];
                    }
                    hRmg.regX = RegV_X[RegNum];
                    hRmg.regY = RegV_Y[RegNum];
                }
                else
                {
                    regVal = regD;
                }

                hRmg.l_rmg.Text = Int2Str(regVal, Keta_XY[RegNum], 0, 1);
                hRmg.l_mag.Text = FormMenu[SelL, 12, 0];
                hRmg.l_commt.Text = FormMenu[SelL, 12, 1];

                // 倍率計算
                double dVal = regVal;
                // The value is widened to double before adding 1, so regVal 0xFFFFFFFF gives 1200
                // / 4294967296 instead of a uint wrap to zero. regVal 0 gives 1200 and regVal 299
                // gives 4. The result is shown with the default ToString format.
                double mag = 1200d / (dVal + 1d);
                hRmg.t_rmg.Text = mag.ToString();

                hRmg.l_target.Text = FormMenu[SelL, 6, 46];
                hRmg.rb_x.Text = FormMenu[SelL, 0, 27];
                hRmg.rb_y.Text = FormMenu[SelL, 0, 28];
                hRmg.Text = GetContents(FormMenu[SelL, 0, 16]);
            }
        }

        // ***** X軸速度制御画面のメニュー設定 *****
        public void SetMenu_Form14()
        {
            if (hSpCntX != null)
            {
                // The title joins the X caption FormMenu[SelL, 0, 27] with the screen name, and
                // the five mode entries are FormMenu[SelL, 13, 4..8]. SetMenu_Form17 builds the Y
                // screen from the same entries with the Y caption.
                hSpCntX.Text = FormMenu[SelL, 0, 27] + FormMenu[SelL, 13, 0];
                hSpCntX.ck_const.Text = FormMenu[SelL, 13, 1];
                hSpCntX.ck_curve.Text = FormMenu[SelL, 13, 2];
                hSpCntX.l_move.Text = FormMenu[SelL, 13, 3];
                hSpCntX.cb_selmode.Items.Clear();
                for (int i = 0; i < 5; i++)
                {
                    hSpCntX.cb_selmode.Items.Add(FormMenu[SelL, 13, 4 + i]);
                }
                hSpCntX.bt_exec.Text = FormMenu[SelL, 13, 9];
                hSpCntX.bt_stop.Text = FormMenu[SelL, 13, 10];
                hSpCntX.l_com.Text = FormMenu[SelL, 13, 11];
            }
        }

        // ***** X軸速度制御画面のエラー表示 *****
        public void SetError_Form14(int ErrorF)
        {
            // An ErrorF of 0 or below leaves the previous error text as it is. A positive code
            // maps to FormMenu[SelL, 13, ErrorF + 11], so ErrorF 1 shows entry 12.
            if (hSpCntX != null && ErrorF > 0)
            {
                hSpCntX.l_ErrorC.Text = FormMenu[SelL, 13, ErrorF + 11];
            }
        }

        // ***** 直線補間画面のメニュー設定 *****
        public void SetMenu_Form15()
        {
            // Labels start at FormMenu[SelL, 14, 4] and run one per control up to entry 23 for
            // bt_save.
            int mIdx = 4;

            if (hLinerI != null)
            {
                hLinerI.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.MenuStripTop.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenuS.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenu1.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenu2.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenu3.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenu4.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenu5.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenu6.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenu7.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenu8.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenu9.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.SubMenu10.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.bt_add.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.bt_del.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.bt_ini.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.bt_exe.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.bt_abort.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.bt_next.Text = FormMenu[SelL, 14, mIdx];
                mIdx++;
                hLinerI.bt_save.Text = FormMenu[SelL, 14, mIdx];
            }
        }

        // ***** バージョン画面のメニュー設定 *****
        public void SetMenu_Form16()
        {
            if (hVer != null)
            {
                hVer.l_name.Text = FormMenu[SelL, 13, 19];
                // Version and VerDate are joined with plain string concatenation and no
                // formatting.
                hVer.l_ver.Text = "Ver. " + Version + "  /  " + VerDate;
            }
        }

        // ***** Y軸速度制御画面のメニュー設定 *****
        public void SetMenu_Form17()
        {
            if (hSpCntY != null)
            {
                hSpCntY.Text = FormMenu[SelL, 0, 28] + FormMenu[SelL, 13, 0];
                hSpCntY.ck_const.Text = FormMenu[SelL, 13, 1];
                hSpCntY.ck_curve.Text = FormMenu[SelL, 13, 2];
                hSpCntY.l_move.Text = FormMenu[SelL, 13, 3];
                hSpCntY.cb_selmode.Items.Clear();
                for (int i = 0; i < 5; i++)
                {
                    hSpCntY.cb_selmode.Items.Add(FormMenu[SelL, 13, 4 + i]);
                }
                hSpCntY.bt_exec.Text = FormMenu[SelL, 13, 9];
                hSpCntY.bt_stop.Text = FormMenu[SelL, 13, 10];
                hSpCntY.l_com.Text = FormMenu[SelL, 13, 11];
            }
        }

        // ***** Y軸速度制御画面のエラー表示 *****
        public void SetError_Form17(int ErrorF)
        {
            if (hSpCntY != null && ErrorF > 0)
            {
                // The offset is 12 here against 11 in SetError_Form14, so ErrorF 1 shows
                // FormMenu[SelL, 13, 13].
                hSpCntY.l_ErrorC.Text = FormMenu[SelL, 13, ErrorF + 12];
            }
        }

        // ***** 終了時　デバイスクローズと設定ファイル保存 *****
        private void formMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Nothing is closed or saved when FtErr is nonzero, so base changes made in that
            // session are not written on exit.
            if (FtErr == 0)
            {
                hFTDI.LSI_Close();

                int i;
                // StreamWriter(path) replaces any existing file. The layout is 94 lines: a line
                // starting with "#", SelL, a second "#" line, 45 Base_X values, a third "#" line
                // and 45 Base_Y values, each ended by "\n" only. Reordering these writes changes
                // the format any reader of iniFileName must parse.
                StreamWriter sw = new StreamWriter(iniFileName);
                sw.Write("# 言語\n");
                sw.Write(SelL + "\n");
                sw.Write("# 基数-X\n");
                for (i = 0; i < 45; i++)
                {
                    sw.Write(Base_X[i] + "\n");
                }
                sw.Write("# 基数-Y\n");
                for (i = 0; i < 45; i++)
                {
                    sw.Write(Base_Y[i] + "\n");
                }
                sw.Close();
            }
        }

        // ***** データのチェック結果をHighlightする *****
        private void HighLightCheck(int NowIdx, ref int PreIdx)
        {
            // Indexes encode the axis: below 100 is X, and 100 and up is Y at index - 100. Values
            // of 0 and 1 count as no selection, so labels 0 and 1 are never highlighted. The old
            // label is cleared before the new one is marked, so through this method at most one
            // label across both axes stays yellow.
            if (PreIdx > 1)
            {
                if (PreIdx < 100)
                {
                    //X軸設定データレジスタ
                    Reg_X[PreIdx].BackColor = Color.White;
                }
                else
                {
                    //Y軸設定データレジスタ
                    Reg_Y[PreIdx - 100].BackColor = Color.White;
                }

                // -1 marks that nothing is highlighted. If NowIdx is 0 or 1, PreIdx stays -1 after
                // the clear.
                PreIdx = -1;
            }
            if (NowIdx > 1)
            {
                if (NowIdx < 100)
                {
                    Reg_X[NowIdx].BackColor = Color.Yellow;
                }
                else
                {
                    Reg_Y[NowIdx - 100].BackColor = Color.Yellow;
                }

                // Example: NowIdx 105 paints Reg_Y[5] yellow and stores 105, so the next call
                // whitens Reg_Y[5] again.
                PreIdx = NowIdx;
            }
        }

        // *************************************
        // ***** データテキストボックス設定 *****
        // *************************************
        // ***** X軸データ設定 *****
        public void Set_data_tx(uint DataVal, int idx)
        {
            // These register indexes are always shown with a sign. Indexes 14 and 15 are signed
            // only while bit 0x2000 of register 16 or 17, respectively, is set for this axis.
            // Every other index is shown unsigned.
            if (idx == 2 || idx == 3 || idx == 27 || idx == 29 || idx == 31 || idx == 32 || idx == 33 ||
                idx == 34 || idx == 36 || idx == 38 || idx == 40 || idx == 42)
            {
                data_tx.Text = Int2StrS(DataVal, Keta_XY[idx], Base_X[idx], 0); // ±付き 整数に変換
            }
            else if (idx == 14)
            {
                if ((RegV_X[16] & 0x2000) != 0)
                {
                    data_tx.Text = Int2StrS(DataVal, Keta_XY[idx], Base_X[idx], 0); // ±付き 整数に変換
                }
                else
                {
                    data_tx.Text = Int2Str(DataVal, Keta_XY[idx], Base_X[idx], 0); // 整数に変換
                }
            }
            else if (idx == 15)
            {
                if ((RegV_X[17] & 0x2000) != 0)
                {
                    data_tx.Text = Int2StrS(DataVal, Keta_XY[idx], Base_X[idx], 0); // ±付き 整数に変換
                }
                else
                {
                    data_tx.Text = Int2Str(DataVal, Keta_XY[idx], Base_X[idx], 0); // 整数に変換
                }
            }
            else
            {
                data_tx.Text = Int2Str(DataVal, Keta_XY[idx], Base_X[idx], 0); // 整数に変換
            }

            // Base 0 means hex, where 8 digits cover 32 bits. Any other base is decimal, where 11
            // characters fit the longest value "-2147483648". reg_dClick afterwards replaces the
            // hex limit with Keta_XY[idx].
            if (Base_X[idx] == 0)
            {
                base_lx.Text = "h";
                data_tx.MaxLength = 8;
            }
            else
            {
                base_lx.Text = "d";
                data_tx.MaxLength = 11;
            }
        }

        // ***** Y軸データ設定 *****
        public void Set_data_ty(uint DataVal, int idx)
        {
            // Same rules as Set_data_tx, but reading Base_Y and the register 16/17 bits of RegV_Y
            // and writing the Y controls.
            if (idx == 2 || idx == 3 || idx == 27 || idx == 29 || idx == 31 || idx == 32 || idx == 33 ||
                idx == 34 || idx == 36 || idx == 38 || idx == 40 || idx == 42)
            {
                data_ty.Text = Int2StrS(DataVal, Keta_XY[idx], Base_Y[idx], 0); // ±付き 整数に変換
            }
            else if (idx == 14)
            {
                if ((RegV_Y[16] & 0x2000) != 0)
                {
                    data_ty.Text = Int2StrS(DataVal, Keta_XY[idx], Base_Y[idx], 0); // ±付き 整数に変換
                }
                else
                {
                    data_ty.Text = Int2Str(DataVal, Keta_XY[idx], Base_Y[idx], 0); // 整数に変換
                }
            }
            else if (idx == 15)
            {
                if ((RegV_Y[17] & 0x2000) != 0)
                {
                    data_ty.Text = Int2StrS(DataVal, Keta_XY[idx], Base_Y[idx], 0); // ±付き 整数に変換
                }
                else
                {
                    data_ty.Text = Int2Str(DataVal, Keta_XY[idx], Base_Y[idx], 0); // 整数に変換
                }
            }
            else
            {
                data_ty.Text = Int2Str(DataVal, Keta_XY[idx], Base_Y[idx], 0); // 整数に変換
            }

            if (Base_Y[idx] == 0)
            {
                base_ly.Text = "h";
                data_ty.MaxLength = 8;
            }
            else
            {
                base_ly.Text = "d";
                data_ty.MaxLength = 11;
            }
        }

        // ***** レジスタアドレス　ダブルクリックイベント *****
        private void reg_dClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The label's Tag holds its register index as text, 100 or more for the Y axis. A Tag
            // that is not an integer makes int.Parse throw.
            int idx = int.Parse((string)((Label)eventSender).Tag);

            // reg_MouseClick sets MouseButtonR on a right press, so a double click that follows
            // right clicks only resets the flag and changes no selection.
            if (MouseButtonR == 1)   // マウス右ボタンダブルクリック
            {
                MouseButtonR = 0;
                return;
            }

            //軸選択
            if (idx < 100)
            {
                AxisSel = 0;
                // JSel is ORed and never cleared here, so picking X and then Y leaves JSel 3 and
                // shows "03". The axis check box is only ever set here, never cleared.
                JSel |= 1;
                cb_X.Checked = true;
            }
            else
            {
                idx -= 100;
                AxisSel = 1;
                JSel |= 2;
                cb_Y.Checked = true;
            }

            sel_t.Text = string.Format("{0:X2}", JSel);
            // gidx keeps the index without the Y offset, and SetMenu_Form13 compares it with 13.
            gidx = idx;

            // ***** ポーリング用テーブル中に含まれるレジスタはコマンドとデータレジスタ *****
            if (RegW[idx] > 0)
            {
                com_t.Text = string.Format("{0:X2}", RegW[idx]);
                RCom = (byte)RegW[idx];

                //X軸またはY軸用のHighLightを実行
                if (AxisSel == 0)
                {
                    HighLightCheck(idx, ref HiIdx);

                    Set_data_tx(RegV_X[idx], idx);

                    // データを編集可能とします
                    if (Base_X[idx] == 0)
                    {
                        // This overrides the hex limit of 8 set by Set_data_tx with the register's
                        // own digit count from Keta_XY, while decimal stays at 11.
                        data_tx.MaxLength = Keta_XY[idx];
                    }
                    else
                    {
                        data_tx.MaxLength = 11;
                    }
                }
                else
                {
                    HighLightCheck(idx + 100, ref HiIdx);

                    Set_data_ty(RegV_Y[idx], idx);

                    // データを編集可能とします
                    if (Base_Y[idx] == 0)
                    {
                        data_ty.MaxLength = Keta_XY[idx];
                    }
                    else
                    {
                        data_ty.MaxLength = 11;
                    }
                }

                // DefF decides whether MM30_01 is enabled; the menu item is made visible either
                // way.
                DefNum = DefF[idx];

                // 規定値の有効性
                if (DefF[idx] == 0)
                {
                    MM30_01.Visible = true;
                    MM30_01.Enabled = false;
                }
                else
                {
                    MM30_01.Visible = true;
                    MM30_01.Enabled = true;
                }

                if (AxisSel == 0)
                {
                    // The whole value is focused and selected so that typing replaces it at once.
                    data_tx.Focus();
                    data_tx.SelectAll();
                }
                else
                {
                    data_ty.Focus();
                    data_ty.SelectAll();
                }
            }
        }

        // ***** 基数切替　マウス右クリック（MouseDownイベント） *****
        private void reg_MouseClick(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // WinForms raises MouseDown before a double click on the same label, which is why
            // MouseButtonR is set here and read in reg_dClick.
            if (eventArgs.Button == System.Windows.Forms.MouseButtons.Right) // マウス右ボタン
            {
                string sIdx = (string)((Label)eventSender).Tag;
                // Idx keeps the raw tag value for DispReg, while idx drops the 100 offset so that
                // RegW is indexed per register. Both are parsed from the same Tag.
                int Idx = int.Parse(sIdx);
                int idx = int.Parse(sIdx);

                MouseButtonR = 1;
                if (Idx < 100)      //X軸
                {
                    // Each right click toggles between 0 (hex) and 1 (decimal), so two clicks
                    // restore the original base.
                    if (Base_X[Idx] == 0)  //基数16→基数10
                    {
                        Base_X[Idx] = 1;
                    }
                    else
                    {
                        Base_X[Idx] = 0;
                    }
                }
                else                 //Y軸
                {
                    idx -= 100;
                    if (Base_Y[Idx - 100] == 0)  //基数16→基数10
                    {
                        Base_Y[Idx - 100] = 1;
                    }
                    else
                    {
                        Base_Y[Idx - 100] = 0;
                    }
                }
                //データレジスタ設定
                DispReg(Idx);
                // RCom is also set here, so a right click changes the pending command even without
                // a double click.
                RCom = (byte)RegW[idx];
            }
            else if (eventArgs.Button == System.Windows.Forms.MouseButtons.Left) // マウス左ボタン
            {
                MouseButtonR = 0;
            }
        }

        // *********************************
        // ***** コマンド設定テキストボックス *****
        // *********************************

        public void CommandExe()
        {
            // axisError collects bit 1 for X and bit 2 for Y. Any set bit blocks CommFlag for both
            // axes.
            int axisError = 0;

            if (cb_X.Checked || cb_Y.Checked)
            {
                if (cb_X.Checked)
                {
                    // *****　搬送型動作コマンド　ON　***** ドライブ中
                    // 動作命令
                    if (RCom < 0x80 && RCom >= 0x50)
                    {
                        // When register 17 has both bits 0x41 set, the sign bit of register 2
                        // picks the mask; otherwise bit 0x8 of register 17 does. Mask 0x1800 or
                        // 0x2800 of register 1 must then be clear. Example: register 2 =
                        // 0xFFFFFF00, register 17 = 0x41 and register 1 = 0x2000 take the second
                        // branch and flag X.
                        if (((RegV_X[2] & 0x80000000) == 0) && (RegV_X[17] & 0x41) == 0x41)
                        {
                            if ((RegV_X[1] & 0x1800) != 0)
                            {
                                axisError |= 1;
                            }
                        }
                        else if (((RegV_X[2] & 0x80000000) != 0) && ((RegV_X[17] & 0x41) == 0x41))
                        {
                            if ((RegV_X[1] & 0x2800) != 0)
                            {
                                axisError |= 1;
                            }
                        }
                        else if ((RegV_X[17] & 0x8) == 0)
                        {
                            if ((RegV_X[1] & 0x1800) != 0)
                            {
                                axisError |= 1;
                            }
                        }
                        else
                        {
                            if ((RegV_X[1] & 0x2800) != 0)
                            {
                                axisError |= 1;
                            }
                        }

                        // 動作命令不可条件
                        if ((RegV_X[35] & 0x80) == 0x80)
                        {
                            axisError |= 1;
                        }
                        else if ((RegV_X[35] & 0x40) == 0x40)
                        {
                            if ((RegV_X[17] & 0x1000000) == 0x1000000)
                            {
                                axisError |= 1;
                            }
                        }
                        else if ((RegV_X[35] & 0x4000) == 0x4000)
                        {
                            if ((RegV_X[24] & 0x10) == 0x10)
                            {
                                axisError |= 1;
                            }
                        }
                    }
                    // レジスタ書き込み
                    else
                    {
                        // When data_tx is disabled, WriteDx is left as it was and no value is
                        // parsed.
                        if (data_tx.Enabled == true)
                        {
                            if (base_lx.Text == "h")      // Hexa表示
                            {
                                // Convert.ToInt32 throws FormatException on text that is not hex
                                // and OverflowException past 32 bits. Either one shows a data
                                // error and nothing is sent.
                                try
                                {
                                    WriteDx = Convert.ToInt32(data_tx.Text, 16);
                                }
                                catch (Exception)
                                {
                                    ShowDataError();
                                    return;
                                }
                            }
                            else                           // Decimal表示
                            {
                                double tmp;
                                // Text that fails to parse or does not fit in 32 bits shows a
                                // data error. The cast to int truncates, so 12.9 becomes 12.
                                if (!double.TryParse(data_tx.Text, out tmp) || tmp < int.MinValue || tmp > uint.MaxValue)
                                {
                                    ShowDataError();
                                    return;
                                }
                                // The accepted range runs from int.MinValue to uint.MaxValue.
                                // Going through long and then an unchecked int cast maps the upper
                                // half onto negatives, so 4294967295 becomes -1 (bit pattern
                                // 0xFFFFFFFF), while -5 stays -5.
                                WriteDx = unchecked((int)(long)tmp);
                            }
                        }
                    }
                }

                // The Y checks follow the same rules after X. An X data error returns first, so Y
                // is then not examined.
                if (cb_Y.Checked)
                {
                    // *****　搬送型動作コマンド　ON　***** ドライブ中
                    // 動作命令
                    if (RCom < 0x80 && RCom >= 0x50)
                    {
                        if (((RegV_Y[2] & 0x80000000) == 0) && (RegV_Y[17] & 0x41) == 0x41)
                        {
                            if ((RegV_Y[1] & 0x1800) != 0)
                            {
                                axisError |= 2;
                            }
                        }
                        else if (((RegV_Y[2] & 0x80000000) != 0) && ((RegV_Y[17] & 0x41) == 0x41))
                        {
                            if ((RegV_Y[1] & 0x2800) != 0)
                            {
                                axisError |= 2;
                            }
                        }
                        else if ((RegV_Y[17] & 0x8) == 0)
                        {
                            if ((RegV_Y[1] & 0x1800) != 0)
                            {
                                axisError |= 2;
                            }
                        }
                        else
                        {
                            if ((RegV_Y[1] & 0x2800) != 0)
                            {
                                axisError |= 2;
                            }
                        }
                        // 動作命令不可条件
                        if ((RegV_Y[35] & 0x80) == 0x80)
                        {
                            axisError |= 2;
                        }
                        else if ((RegV_Y[35] & 0x40) == 0x40)
                        {
                            if ((RegV_Y[17] & 0x1000000) == 0x1000000)
                            {
                                axisError |= 2;
                            }
                        }
                        else if ((RegV_Y[35] & 0x4000) == 0x4000)
                        {
                            if ((RegV_Y[24] & 0x10) == 0x10)
                            {
                                axisError |= 2;
                            }
                        }
                    }
                    // レジスタ書き込み
                    else
                    {
                        if (data_ty.Enabled == true)
                        {
                            if (base_ly.Text == "h")        // Hexa表示
                            {
                                // A data error here returns after the X branch may already have
                                // updated WriteDx, and CommFlag stays unset.
                                try
                                {
                                    WriteDy = Convert.ToInt32(data_ty.Text, 16);
                                }
                                catch (Exception)
                                {
                                    ShowDataError();
                                    return;
                                }
                            }
                            else                             // Decimal表示
                            {
                                double tmp;
                                if (!double.TryParse(data_ty.Text, out tmp) || tmp < int.MinValue || tmp > uint.MaxValue)
                                {
                                    ShowDataError();
                                    return;
                                }
                                WriteDy = unchecked((int)(long)tmp);
                            }
                        }
                    }
                }

                // Setting CommFlag to 1 is the only outcome of a clean pass; this method itself
                // sends nothing to the device.
                if (axisError == 0)
                {
                    CommFlag = 1;
                }
                else
                {
                    if (SelL == 0)
                    {
                        MessageBox.Show(" 軸エラー\r\n" + " ステータス，拡張ステータス情報を確認してください!", "エラー");
                    }
                    else
                    {
                        MessageBox.Show(" Axis Error\r\n" + " Check the status and extended status information!", "Error");
                    }
                }
            }
            else
            {
                // Reached when neither axis check box is ticked. SelL 0 selects the Japanese
                // message and any other value the English one.
                if (SelL == 0)
                {
                    MessageBox.Show(" 軸選択エラー\r\n" + " 軸チェックボックスを確認してください!", "エラー");
                }
                else
                {
                    MessageBox.Show(" Axis Sellect Error\r\n" + " Check the axis checkbox!", "Error");
                }
            }
        }

        // ***** 入力データエラー表示 *****
        private void ShowDataError()
        {
            // SelL 0 gives the Japanese text and any other value the English one, as in
            // CommandExe.
            if (SelL == 0)
            {
                MessageBox.Show(" データエラー\r\n" + " 入力データを確認してください!", "エラー");
            }
            else
            {
                MessageBox.Show(" Data Error\r\n" + " Check the input data!", "Error");
            }
        }

        // ***** 速度データの変更検知 ***** 20200318************************
        public void Register_datachange()
        {
            // flag is shared by both axes but reset to 0 after each recompute, so Y recomputes
            // only when its own bits ask for it.
            int flag = 0;
            int intgap;
            double updouble, dndouble;

            if (DataChangeX != 0)
            {
                // Each DataChangeX bit is cleared with a mask once handled, so a later call does
                // not repeat it. Bit 0x01 refreshes MoveDataX only and does not trigger a
                // recompute. Bits 0x02 to 0x80 all trigger one, and bits 0x08 to 0x80 cache
                // nothing themselves.
                if ((DataChangeX & 0x01) != 0)
                {
                    this.MoveDataX = (int)RegV_X[2];
                    DataChangeX &= 0xfe;
                }
                if ((DataChangeX & 0x02) != 0)
                {
                    this.StartSpeedX = (int)RegV_X[4];
                    DataChangeX &= 0xfd;
                    flag = 1;
                }
                if ((DataChangeX & 0x04) != 0)
                {
                    this.TopSpeedX = (int)RegV_X[6];
                    DataChangeX &= 0xfb;
                    flag = 1;
                }
                if ((DataChangeX & 0x08) != 0)
                {
                    DataChangeX &= 0xf7;
                    flag = 1;
                }
                if ((DataChangeX & 0x10) != 0)
                {
                    DataChangeX &= 0xef;
                    flag = 1;
                }
                if ((DataChangeX & 0x20) != 0)
                {
                    DataChangeX &= 0xdf;
                    flag = 1;
                }
                if ((DataChangeX & 0x40) != 0)
                {
                    DataChangeX &= 0xbf;
                    flag = 1;
                }
                if ((DataChangeX & 0x80) != 0)
                {
                    DataChangeX &= 0x7f;
                    flag = 1;
                }

                // *******ポーリング速度データ*******
                if (flag == 1)
                {
                    flag = 0;

                    // 演算表示
                    intgap = (int)(RegV_X[6] - RegV_X[4]);

                    // The divisor is picked by bit 0x400 of RMD (register 16), for Y as well.
                    if ((RegV_X[16] & 0x400) == 0)    // パルスorエンコーダ
                    {
                        // The gap is register 6 minus register 4 as uint, cast to int, so register
                        // 6 below register 4 gives a negative gap. The 1d makes the product a
                        // double, so it cannot overflow int. Example: registers 6 = 1000, 4 = 200
                        // and 8 = 99 with divisor 9830.4 give 800 * 100 / 9830.4 = 8.14; the
                        // divisor 4915.2 gives 16.28.
                        updouble = intgap * (RegV_X[8] + 1d) / 9830.4;
                        dndouble = intgap * (RegV_X[10] + 1d) / 9830.4;
                    }
                    else
                    {
                        updouble = intgap * (RegV_X[8] + 1d) / 4915.2;
                        dndouble = intgap * (RegV_X[10] + 1d) / 4915.2;
                    }

                    // With register 10 at 0, the down value copies the up value instead of using 0
                    // + 1 as its factor.
                    if (RegV_X[10] == 0)
                    {
                        dndouble = updouble;
                    }

                    // The int cast truncates toward zero and then 1 is added, so 8.14 gives
                    // UpTimeX 9 and an exact 8.0 also gives 9.
                    UpTimeX = (int)updouble + 1;
                    DownTimeX = (int)dndouble + 1;
                }
            }

            // Same steps for the Y axis, using DataChangeY and RegV_Y.
            if (DataChangeY != 0)
            {
                if ((DataChangeY & 0x01) != 0)
                {
                    this.MoveDataY = (int)RegV_Y[2];
                    DataChangeY &= 0xfe;
                }
                if ((DataChangeY & 0x02) != 0)
                {
                    this.StartSpeedY = (int)RegV_Y[4];
                    DataChangeY &= 0xfd;
                    flag = 1;
                }
                if ((DataChangeY & 0x04) != 0)
                {
                    this.TopSpeedY = (int)RegV_Y[6];
                    DataChangeY &= 0xfb;
                    flag = 1;
                }
                if ((DataChangeY & 0x08) != 0)
                {
                    DataChangeY &= 0xf7;
                    flag = 1;
                }
                if ((DataChangeY & 0x10) != 0)
                {
                    DataChangeY &= 0xef;
                    flag = 1;
                }
                if ((DataChangeY & 0x20) != 0)
                {
                    DataChangeY &= 0xdf;
                    flag = 1;
                }
                if ((DataChangeY & 0x40) != 0)
                {
                    DataChangeY &= 0xbf;
                    flag = 1;
                }
                if ((DataChangeY & 0x80) != 0)
                {
                    DataChangeY &= 0x7f;
                    flag = 1;
                }

                // *******ポーリング速度データ*******
                if (flag == 1)
                {
                    flag = 0;

                    // 演算表示
                    intgap = (int)(RegV_Y[6] - RegV_Y[4]);

                    // As for X, bit 0x400 of register 16 chooses between 9830.4 and 4915.2.
                    if ((RegV_Y[16] & 0x400) == 0)   // パルスorエンコーダ
                    {
                        updouble = intgap * (RegV_Y[8] + 1d) / 9830.4;
                        dndouble = intgap * (RegV_Y[10] + 1d) / 9830.4;
                    }
                    else
                    {
                        updouble = intgap * (RegV_Y[8] + 1d) / 4915.2;
                        dndouble = intgap * (RegV_Y[10] + 1d) / 4915.2;
                    }

                    if (RegV_Y[10] == 0)
                    {
                        dndouble = updouble;
                    }
                    UpTimeY = (int)updouble + 1;
                    DownTimeY = (int)dndouble + 1;
                }
            }
        }

        // ***** コマンド実行ボタン *****
        private void MM30_00_Click(object sender, EventArgs e)
        {
            // Commands from 0xC0 upward are ignored here without a message; everything below goes
            // through CommandExe's checks.
            if (RCom < 0xC0)
            {
                CommandExe();
            }
        }
    }
}
