/*
 * Fills the form's menus, labels, buttons and combo boxes with text from two-dimensional string
 * tables, where the first index is the language and the second is a running position. The text and
 * the choices depend on the selected board (HardNum, HARD_NAME, FUNCTION bits, CPU_ON) and on the
 * AM/FS edition flags. ChangeMenuString is the central routine. It walks a counter through each
 * table and passes that counter by ref to SetRegMenu, SetJumpMenu and SetOpeModeMenu, which
 * advance it by a fixed amount. For that reason, entries that are skipped must still be counted.
 * GetInitial reads MP_Builder.ini and GetHardWare reads the *.hard files; between them they set
 * the language, edition flags and per-board arrays that the menu builders read.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Media;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;   /* //210204_a */

namespace MP_Builder
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds cb_OpeMode, pairing a numeric code with a string from mpro_str for each entry.
        /// It always uses 12 table entries, starting at the incoming strcnt, whether or not the
        /// items are added. Starting from s = 0: code 0 uses entry 0 and code 10 uses entry 10.
        /// Code 1 uses entry 1, and the remaining codes use entry 2 plus an offset. strcnt leaves
        /// the method as 12. The list order is 0, [10], 1, 2, 3, 5, 6, 11, 7, 8, 4, 9, so a list
        /// position is not the code.
        /// </summary>
        private void SetOpeModeMenu(int lng, ref int strcnt)
        {
            this.cb_OpeMode.Items.Clear();
            CmbObject _Cmb;
            _Cmb = new CmbObject((int)0, mpro_str[lng, strcnt++]);
            this.cb_OpeMode.Items.Add(_Cmb);
            // With no board selected (HardNum -1), only codes 0 and 1 are offered.
            if (HardNum >= 0)
            {
                if (AM_Version || FS_Version)
                {
                    // Bit 0x80 is set by GetHardWare when the board's system-code line contains
                    // "positioning after senser". The offset +9 here is taken before strcnt's
                    // second increment, so it reads the entry two places below the one code 11
                    // uses.
                    if ((FUNCTION[HardNum] & 128) != 0)
                    {
                        _Cmb = new CmbObject(10, mpro_str[lng, strcnt+9]);
                        this.cb_OpeMode.Items.Add(_Cmb);
                    }
                }
            }
            _Cmb = new CmbObject(1, mpro_str[lng, strcnt++]);
            this.cb_OpeMode.Items.Add(_Cmb);
            // From here on, offsets are relative to strcnt after the two increments. With a start
            // of 0, these offsets point at entries 2 to 11.
            if (HardNum >= 0)
            {
                if ((FUNCTION[HardNum] & 1) != 0)
                {
                    _Cmb = new CmbObject(2, mpro_str[lng, strcnt]);
                    this.cb_OpeMode.Items.Add(_Cmb);
                }
                if ((FUNCTION[HardNum] & 2) != 0)
                {
                    _Cmb = new CmbObject(3, mpro_str[lng, strcnt + 1]);
                    this.cb_OpeMode.Items.Add(_Cmb);
                }
                // The function-bit choices below are offered only in the AM or FS edition, or for
                // a board whose name contains PCD2112. Their bits come from GetHardWare: 0x08
                // Limit Positioning, 0x10 Analysis Positioning, 0x20 Origin escape, 0x40 EL escape
                // and 0x04 Timer function.
                if (AM_Version || FS_Version || HARD_NAME[HardNum].Contains("PCD2112"))
                {
                    if ((FUNCTION[HardNum] & 8) != 0)
                    {
                        // An FMC32 board does not get code 5 even when bit 0x08 is set.
                        if (!HARD_NAME[HardNum].Contains("FMC32"))
                        {
                            _Cmb = new CmbObject(5, mpro_str[lng, strcnt + 2]);
                            this.cb_OpeMode.Items.Add(_Cmb);
                        }
                    }
                    if ((FUNCTION[HardNum] & 16) != 0)
                    {
                        // Bit 0x10 adds two entries, code 6 and code 11. Code 11's offset +9 reads
                        // the last of the 12 entries.
                        _Cmb = new CmbObject(6, mpro_str[lng, strcnt + 6]);
                        this.cb_OpeMode.Items.Add(_Cmb);
                        _Cmb = new CmbObject(11, mpro_str[lng, strcnt+9]);  /* //130712_b */
                        this.cb_OpeMode.Items.Add(_Cmb);                    /* //130712_b */
                    }
                    if ((FUNCTION[HardNum] & 32) != 0)
                    {
                        _Cmb = new CmbObject(7, mpro_str[lng, strcnt + 4]);
                        this.cb_OpeMode.Items.Add(_Cmb);
                    }
                    if ((FUNCTION[HardNum] & 64) != 0)
                    {
                        _Cmb = new CmbObject(8, mpro_str[lng, strcnt + 5]);
                        this.cb_OpeMode.Items.Add(_Cmb);
                    }
                    if ((FUNCTION[HardNum] & 4) != 0)
                    {
                        _Cmb = new CmbObject(4, mpro_str[lng, strcnt + 3]);
                        this.cb_OpeMode.Items.Add(_Cmb);
                    }
                }
                // Code 9 is left out only for a PSPC4 board in the AM or FS edition, and a
                // DeviceType above zero puts it back even then.
                if ( !(HARD_NAME[HardNum].Contains("PSPC4")&&(AM_Version||FS_Version)) || DeviceType > 0)
                { 
                    _Cmb = new CmbObject(9, mpro_str[lng, strcnt + 7]);
                    this.cb_OpeMode.Items.Add(_Cmb);
                }
            }
            // Adding a flat 10 keeps the caller's counter past this whole block however many items
            // were added. The caller later stores this value in ExeNumber.
            strcnt = strcnt + 10;
        }
        /// <summary>
        /// Sets three labels from rpro_str, then lists five add/subtract choices with codes 0 to 4.
        /// The counter always advances by 8 in total.
        /// </summary>
        private void SetRegMenu(int lng, ref int strcnt)
        {
            this.l_SelReg.Text = rpro_str[lng, strcnt++];
            this.l_subs.Text = rpro_str[lng, strcnt++];
            this.l_calval.Text = rpro_str[lng, strcnt++];
            /* add item */
            this.cb_AddSub.Items.Clear();
            CmbObject _Cmb;
            for (int i = 0; i < 5; i++)
            {
                if (HardNum >= 0)
                {
                    // An FMC32 board keeps only codes 0 and 4. For codes 1 to 3 the counter is
                    // still stepped before continue, so code 4 reads its own string rather than
                    // code 1's.
                    if (HARD_NAME[HardNum].Contains("FMC32"))
                    {
                        switch (i)
                        {
                            case 1:
                            case 2:
                            case 3:
                                {
                                    strcnt++;
                                    continue;
                                }
                        }
                    }
                }
                _Cmb = new CmbObject(i, rpro_str[lng, strcnt++]);
                this.cb_AddSub.Items.Add(_Cmb);
            }
        }
        /// <summary>
        /// Sets the jump labels, builds the jump choices from jpro_str, and then rebuilds the
        /// signal list from hPulGen's axis and port tables. It redraws the flow chart at the end.
        /// </summary>
        private void SetJumpMenu(int lng, ref int strcnt)
        {
            this.l_ActionSel.Text = jpro_str[lng, strcnt++];
            this.l_CompVal.Text = jpro_str[lng, strcnt++];
            this.l_ToBrabch.Text = jpro_str[lng, strcnt++];
            // The box is enabled first, so switching from an FMC32 board to another board makes it
            // editable again.
            this.tb_CompVal.Enabled = true;
            if (HardNum >= 0)
            {
                if (HARD_NAME[HardNum].Contains("FMC32"))
                {
                    // For FMC32 the compare value is fixed at "0" and cannot be edited.
                    tb_CompVal.Enabled = false;
                    tb_CompVal.Text = "0";
                }
            }
            this.cb_JumpSel.Items.Clear();
            CmbObject _Cmb;
            for (int i = 0; i < 8; i++)
            {
                if (HardNum >= 0)
                {
                    if (HARD_NAME[HardNum].Contains("FMC32"))
                    {
                        // FMC32 keeps only jump codes 0 and 5. Skipped codes still advance strcnt,
                        // so the remaining strings stay at their own positions, and strcnt always
                        // ends 11 past its start.
                        switch (i)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 6:
                            case 7:
                                 {
                                     strcnt++;
                                     continue;
                                 }
                        }
                    }
                }
                _Cmb = new CmbObject(i, jpro_str[lng, strcnt++]);
                this.cb_JumpSel.Items.Add(_Cmb);
            }
            // The selection is read before Clear, because clearing the items drops it.
            int index = this.cb_Signal.SelectedIndex;
            if (index < 0)
            {
               index = 0;
            }
            this.cb_Signal.Items.Clear();
            // Each axis k and port i for which Check_PortIsIn(i + 1, 1 << k) returns 0 becomes an
            // item, coded k * 4 + i. For example, axis 1, port 2 gives code 6 and bit mask 2.
            for (int k = 0; k < hPulGen.AxisConts; k++)
            {
                for (int i = 0; i < hPulGen.PortConts; i++)
                {
                    if (hPulGen.Check_PortIsIn((UInt16)(i + 1), 1 << k) == 0)
                    {
                        // The item text is a space plus the signal type, with " : " and the user's
                        // rename appended when a rename exists.
                        string s = " " + hPulGen.SignalType[k, i];
                        if (hPulGen.SignalReName[k, i] != "")
                        {
                            s += " : " + hPulGen.SignalReName[k, i];
                        }
                        _Cmb = new CmbObject(k * 4 + i, s);
                        this.cb_Signal.Items.Add(_Cmb);
                    }
                }
            }
            // ProFlag is held true while the selection is set in code and is then put back to
            // whatever it was before.
            bool flag = ProFlag;
            ProFlag = true;
            if (cb_Signal.Items.Count > 0)
            {
                // If the list has become shorter than the saved index, the last item is selected,
                // because WinForms rejects an index past the item count.
                if (index >= this.cb_Signal.Items.Count)
                {
                    index = this.cb_Signal.Items.Count - 1;
                }
                this.cb_Signal.SelectedIndex = index;
                this.cb_Signal.Enabled = true;
            }
            else
            {
                // When no port qualifies, fixed entry 11 of jpro_str is shown as plain text and
                // the box is disabled. That entry does not depend on strcnt.
                cb_Signal.Text = jpro_str[lng, 11];
                this.cb_Signal.Enabled = false;
            }
            ProFlag = flag;
            this.FlowChartRefresh();
        }
        /// <summary>
        /// Rebuilds cb_wait_SigSel from the same axis/port scan as SetJumpMenu. It restores the
        /// earlier choice by matching the selected item's ToString text against each new item's
        /// text, not by position.
        /// </summary>
        private void SetWaitSignalSelectMenu(int lng)
        {
            CmbObject _Cmb;
            int indexofstring = -1;
            string afterstring = "";
            if (cb_wait_SigSel.SelectedItem != null)
            {
                afterstring = cb_wait_SigSel.SelectedItem.ToString();
            }
            // index counts only the items actually added, so it equals the list position used for
            // SelectedIndex.
            int index = 0;
            this.cb_wait_SigSel.Items.Clear();
            for (int k = 0; k < hPulGen.AxisConts; k++)
            {
                for (int i = 0; i < hPulGen.PortConts; i++)
                {
                    if (hPulGen.Check_PortIsIn((UInt16)(i + 1), 1 << k) == 0)
                    {
                        string s = " " + hPulGen.SignalType[k, i];
                        if (hPulGen.SignalReName[k, i] != "")
                        {
                            s += " : " + hPulGen.SignalReName[k, i];
                        }
                        _Cmb = new CmbObject(k * 4 + i, s);
                        this.cb_wait_SigSel.Items.Add(_Cmb);
                        // If the same text occurs more than once, the last match wins.
                        if (s == afterstring)
                        {
                            indexofstring = index;
                        }
                        index++;
                    }
                }
            }
            bool flag = ProFlag;
            ProFlag = true;
            if (indexofstring >= 0)
            {
                this.cb_wait_SigSel.SelectedIndex = indexofstring;
                this.cb_wait_SigSel.Enabled = true;
            }
            else
            {
                // With no match, the box shows the earlier text, or jpro_str entry 11 if nothing
                // was selected before. No item is selected in this case, and Enabled is left as it
                // was.
                if (afterstring == "")
                {
                    cb_wait_SigSel.Text = jpro_str[lng, 11];
                }
                else
                {
                    cb_wait_SigSel.Text = afterstring;
                }
            }
            ProFlag = flag;
            this.FlowChartRefresh();
        }
        /// <summary>
        /// Re-labels the whole form for language index lng and shows or hides board-specific items.
        /// Each string table has its own counter s, which is reset to 0 before that table is read.
        /// </summary>
        private void ChangeMenuString(int lng)
        {
            // If the first menu string is "X", the method changes nothing.
            if (this.menu_str[0, 0] == "X")
            {
                return;
            }
            int s = 0;
            importIToolStripMenuItem.Text = Xmenu_str[lng, s++];//"I/O（SLIO/Futek）テスト（&Z）";
            // The import item and its separator are hidden and OtherProducts is reset on every
            // call. They come back only for the board kinds tested below.
            importIToolStripMenuItem.Visible = false;
            toolStripMenuItem11.Visible = false;
            OtherProducts = 0;
            if (HardNum >= 0)
			{//2016.11.17
                // FMC32 is matched on the board name. FMCC32 and PAN are matched on the hardware
                // combo's text. PAN shows the item but keeps import_menu hidden and sets
                // OtherProducts to 2 instead of 1.
                if (HARD_NAME[HardNum].Contains("FMC32"))
                {
                    toolStripMenuItem11.Visible = true;
                    importIToolStripMenuItem.Visible = true;
                    importIToolStripMenuItem.Text = importIToolStripMenuItem.Text + " [FMC32]  (&Z)";
                    import_menu.Visible = true;
                    WiteRom_menu.Visible = true;
                    OtherProducts = 1;
                }
                else if (cb_SelHardWare.Text.Contains("FMCC32"))
                {
                    toolStripMenuItem11.Visible = true;
                    importIToolStripMenuItem.Visible = true;
                    importIToolStripMenuItem.Text = importIToolStripMenuItem.Text + " [FMCC32]  (&Z)";
                    import_menu.Visible = true;
                    WiteRom_menu.Visible = true;
                    OtherProducts = 1;
                }
                else if (cb_SelHardWare.Text.Contains("PAN"))    //2017.01.18より PAN-1追加
                {
                    toolStripMenuItem11.Visible = true;
                    importIToolStripMenuItem.Visible = true;
                    importIToolStripMenuItem.Text = importIToolStripMenuItem.Text + " [PAN-1]  (&Z)";
                    import_menu.Visible = false;
                    WiteRom_menu.Visible = true;
                    OtherProducts = 2;
                }
                // These two strings are consumed only when a board is chosen; otherwise the
                // BRILANIX block below cannot run either, so the count of s stays consistent.
                import_menu.Text = Xmenu_str[lng, s++]; //"I/O（SLIO/Futek）テスト（&Z）";
                WiteRom_menu.Text = Xmenu_str[lng, s++]; //"ROMデータ　書き込み（&R）";
            }
            if(HardNum >= 0)
			{
                if(HARD_NAME[HardNum].Contains(BRILANIX_CustomOrder))//2017.02.16
                {
                    // C# evaluates operands left to right, so the two lines of the tooltip come
                    // from consecutive entries, in order.
                    StopButtonEnabled.ToolTipText = Xmenu_str[lng, s++] + "\n" + Xmenu_str[lng, s++];
                }
            }
            s = 0;
            loadDataLToolStripMenuItem.Text = menu_str[lng, s++];// "データを開く（O）";
            loadDataLToolStripMenuItem1.Text = menu_str[lng, s++];// "前回開いたデータを開く（R）";
            saveDataSToolStripMenuItem.Text = menu_str[lng, s++];// "名前を付けて保存（S）";
            overwriteDataToolStripMenuItem.Text = menu_str[lng, s++];// "上書き保存（O）";
            clearDataCToolStripMenuItem.Text = menu_str[lng, s++];// "フローチャートクリア（N）";
            exportPToolStripMenuItem.Text = menu_str[lng, s++];// "プログラムコードを書き出す（C）";
            csharpToolStripMenuItem.Text = menu_str[lng, s++];//"Chart#用プログラムコードを書き出す（#）";
            cBuilderToolStripMenuItem.Text = menu_str[lng, s++];//"Cbuilder用プログラムコードを書き出す（B）";
            exitToolStripMenuItem.Text = menu_str[lng, s++];//"終了（X）";
            restoreFlowchartRToolStripMenuItem.Text = menu_str[lng, s++];//"フローチャートを復元する（R）";
            testTToolStripMenuItem.Text = menu_str[lng, s++];// "接続テスト（&T）";
            checkCToolStripMenuItem.Text = menu_str[lng, s++];// "スキャン（&C）";
            startSToolStripMenuItem.Text = menu_str[lng, s++];// "スタート（&S）";
            fstopPToolStripMenuItem.Text = menu_str[lng, s++];// "急停止（&P）";
            stepExeToolStripMenuItem.Text = menu_str[lng, s++];// "ステップ実行（&E）";
            UsePreregister.Text = menu_str[lng, s++];// "通信時間短縮（&M）";
            // One menu_str entry is skipped here. After UsePreregister has used entry 15, s moves
            // from 16 to 17.
            s++;
            // The highlight item reads one of two adjacent entries and always moves past both.
            // Without a board, or on a board without CPU, it reads entry 17; on a CPU board it
            // reads 18. Either way s reaches 19, and after the next increment the breakpoint items
            // read entries 20 and 21.
            if (HardNum < 0)
            {
                DoNotHighlight.Text = menu_str[lng, s++];// "ハイライト表示しない（&H）";
                s++;
            }
            else
            {
                if (!CPU_ON[HardNum])
                {
                    DoNotHighlight.Text = menu_str[lng, s++];// "ハイライト表示しない（&H）";
                    s++;
                }
                else
                {
                    s++;// "常時更新（&H）";
                    DoNotHighlight.Text = menu_str[lng, s++];// "ハイライト表示しない（&H）";
                }
            }
            s++;
            DisableBreakpoints.Text = menu_str[lng, s++];// "ブレークポイント無効（&B）";
            ClearAllBreakpoints.Text = menu_str[lng, s++];// "全ブレークポイント解除（&S）";
            if (HardNum >= 0)
            {
                // PCD boards have UsePreregister forced off and disabled. On other boards it is
                // re-enabled and checked only if it was disabled, so a user's unchecked choice on
                // an enabled item is kept.
                if (HARD_NAME[HardNum].Contains("PCD"))
                {
                    UsePreregister.Checked = false;
                    UsePreregister.Enabled = false;
                }
                else
                {
                    if (!UsePreregister.Enabled)
                    {
                        UsePreregister.Checked = true;
                        UsePreregister.Enabled = true;
                    }
                }
            }
            StopButtonEnabled.Text = menu_str[lng, s++];// "Stopボタンによる停止有効（&P）";
            otherOToolStripMenuItem.Text = menu_str[lng, s++];// "その他（&O）";
            Edit_LimitSet.Text = menu_str[lng, s++];// "機能設定（&Z）";
            Menu_Edit_LimitSet.Text = menu_str[lng, s++];// "機能設定（&Z）";
            Menu_Exp_LimitSet.Text = menu_str[lng, s++];// "機能設定（&Z）";
            Menu_Inp_LimitSet.Text = menu_str[lng, s++];// "機能設定（&Z）";

            counterCheckCToolStripMenuItem.Text = menu_str[lng, s++];// "カウンタチェック（&C）";
            forcedExcitationControlToolStripMenuItem.Text = menu_str[lng, s++];// "強制励磁制御（&T）";
            Menu_StatusOfLSI.Text = menu_str[lng, s++];// "LSIのステータス表示(&L)";
            language_SEL.Text = menu_str[lng, s++];// "言語（&L）";
            language_A.Text = menu_str[lng, s++];// "日本語";
            language_B.Text = menu_str[lng, s++];// "English";
            SettingProperties.Text = menu_str[lng, s++];// "状態枠プロパティ配置（&O）";
            ViewKatamuki.Text = menu_str[lng, s++];// "斜め線を表示（&V）";
            Sel_AcDc.Text = menu_str[lng, s++];// "一定速度設定（&V）";
            SelMilli.Text = menu_str[lng, s++];// :mm系で設定（&M）";
            SelPulse.Text = menu_str[lng, s++];// :一桁だけの設定（&O）";
            Menu_SelOBROVIK.Text = menu_str[lng, s++];// "ハードウエアを自動で切り替え";
            menu_data_change.Text = menu_str[lng, s++];// "読み込み専有 MDB除外";
            Menu_ManOBROVIK.Text = menu_str[lng, s++];// "ハードウエアを手動で切り替え";
            Menu_export.Text = menu_str[lng, s++];// "抽出";
            Menu_inport.Text = menu_str[lng, s++];// "入出力";
            Menu_edit.Text = menu_str[lng, s++];// "編集";
            RenamePort_SelOBROVIK.Text = menu_str[lng, s++];// "信号名称";
            ResetOut.Text = menu_str[lng, s++];// "出力リセット(高速)";
            lowPulseOutput.Text = menu_str[lng, s++];// "Low->High出力";
            // Names for languages from index 2 upward go into submenu item 5 of the third
            // top-level menu. These names come from ALng_str and do not move s.
            if (LanguageCounts > 2)
            {
                int k;

                ToolStripMenuItem v = (ToolStripMenuItem)menuStrip1.Items[2];   /* //150216 */
                ToolStripMenuItem ma = (ToolStripMenuItem)v.DropDownItems[5];    //2017.06.09

                // lng==2の言語設定追加
                for (int i = 2; i < LanguageCounts; i++)
                {
                    // When lng is 2, only the chosen language's name comes from row 2; the others
                    // come from row 1. With LanguageCounts 4, LanguageNumber 3 and lng 2, item 2
                    // gets ALng_str[1, 2] and item 3 gets ALng_str[2, 3].
                    if (i != LanguageNumber && lng == 2)
                    {
                        k = 1;
                    }
                    else
                    {
                        k = lng;
                    }
                    ma.DropDownItems[i].Text = ALng_str[k, i];
                }
            }
            animationAToolStripMenuItem.Text = menu_str[lng, s++];// "描画アニメーション（&A）";
            highHToolStripMenuItem.Text = menu_str[lng, s++];// "高速モード（&H）";
            lowLToolStripMenuItem.Text = menu_str[lng, s++];// "低速モード（&L）";
            noAiminationNToolStripMenuItem.Text = menu_str[lng, s++];// "アニメーションなし（&N）";
            versionVToolStripMenuItem.Text = menu_str[lng, s++];// "バージョン情報（&V）";
            // The placeholder text is shown only when no board is selected. Otherwise the entry is
            // skipped, so the opening message still reads the entry after it.
            if (cb_SelHardWare.SelectedIndex == -1)
            {
                cb_SelHardWare.Text = menu_str[lng, s++];
            }
            else
            {
                s++;
            }
            l_OpeningMessage.Text = menu_str[lng, s++];// "ボード接続されていません。";
            s = 0;
            // A checked but disabled step item shows butt_str entry 4. A checked, enabled one
            // shows entry 0 with " (s)" added, and otherwise entry 0 is shown alone. In every case
            // s ends at 1, so the stop, fast-stop and tool buttons read entries 1, 2 and 3.
            if (!stepExeToolStripMenuItem.Enabled && stepExeToolStripMenuItem.Checked)
            {
                bt_start.Text = butt_str[lng, s++ + 4];//"ステップ(&S)";
            }
            else
            {
                if (stepExeToolStripMenuItem.Checked)
                {
                    bt_start.Text = butt_str[lng, s++] + " (s)";//"ステップ(&S)";
                }
                else
                {
                    bt_start.Text = butt_str[lng, s++];//"スタート(&S)";
                }
            }
            bt_stop.Text = butt_str[lng, s++];//"一時停止(&O)";
            bt_FStop.Text = butt_str[lng, s++];//"急停止(&F)";
            bt_tool.Text = butt_str[lng, s++];//部品を選ぶ(&S)
            this.l_ToolBox.Text = this.bt_tool.Text;
            s = 0;
            // Column 2 keeps its header; only columns 0, 1 and 3 are re-labelled.
            this.FlowChart.Columns[0].HeaderText = Flow_str[lng, s++];//"STEP";
            this.FlowChart.Columns[1].HeaderText = Flow_str[lng, s++];//"種別";
            this.FlowChart.Columns[3].HeaderText = Flow_str[lng, s++];// "実行";
            s = 0;
            this.dg_cur[1, 0].Value = tool_str[lng, s++];//"レジスタ";
            this.dg_cur[1, 1].Value = tool_str[lng, s++];//"ジャンプ";
            this.dg_cur[1, 2].Value = tool_str[lng, s++];//"テスト";
            this.dg_cur[1, 3].Value = tool_str[lng, s++];//"パターン";
            this.dg_cur[1, 4].Value = tool_str[lng, s++];//"その他";
            s = 0;
            this.l_label.Text = prop_str[lng, s++];//"ステップ名";
            this.tab_reg.Text = prop_str[lng, s++];//"レジスタ";
            this.tab_jmp.Text = prop_str[lng, s++];//"ジャンプ";
            this.tab_wait.Text = prop_str[lng, s++];//"テスト";
            this.tab_pat.Text = prop_str[lng, s++];//"パターン";
            this.tab_oth.Text = prop_str[lng, s++];//"その他";
            this.tab_non.Text = prop_str[lng, s++];//"未定";
            this.l_comm.Text = prop_str[lng, s++];// "ｺﾒﾝﾄ";
            this.l_message.Text = prop_str[lng, s++];//"プロパティ";
            s = 0;
            // Each sub-builder reads its own table from position 0. The value it leaves in s is
            // not used, because s is reset right after.
            this.SetRegMenu(lng, ref s);//"";
            s = 0;
            this.SetJumpMenu(lng, ref s);//"";
            s = 0;
            this.l_Selwait.Text = wpro_str[lng, s++];// "入力信号";
            this.l_maskV.Text = wpro_str[lng, s++];// "ﾏｽｸ:";
            this.l_CompValW.Text = wpro_str[lng, s++];//"比較値";
            this.tx_comm.Text = wpro_str[lng, s++];// "チェック(&C)";
            this.cb_Sel.Items.Clear();
            CmbObject _Cmb;

            _Cmb = new CmbObject(0, wpro_str[lng, s++]);//"入力信号";
            this.cb_Sel.Items.Add(_Cmb);
            // Code 1 is listed only in the AM edition, but s moves past its string in every
            // edition. With the four labels on entries 0 to 3, code 0 reads 4 and code 1 reads 5.
            if (AM_Version)
            {
                _Cmb = new CmbObject(1, wpro_str[lng, s]);//"I/O";　読み込み専有機能追加に伴い 11.11.25
                this.cb_Sel.Items.Add(_Cmb);
            }
            s++;
            // In the AM or FS edition, codes 3 and 2 are added in that order from entries s and s
            // + 1 (6 and 7 in the example). The four axis boxes each get the same five strings
            // from s + 2 to s + 6. The labels use s + 7 and s + 8, and code 5 uses s + 9.
            if (AM_Version || FS_Version)
            {
                l_wait_SigComment.Text = wpro_str[lng, s + 7];//"（待機信号名）";
                l_wait_SelSig.Text = wpro_str[lng, s + 8];//"（確認信号選択）";
                _Cmb = new CmbObject(3, wpro_str[lng, s]);
                cb_Sel.Items.Add(_Cmb);
                _Cmb = new CmbObject(2, wpro_str[lng, s + 1]);
                this.cb_Sel.Items.Add(_Cmb);
                this.cb_ax_X.Items.Clear();
                this.cb_ax_Y.Items.Clear();
                this.cb_ax_Z.Items.Clear();
                this.cb_ax_U.Items.Clear();
                for (int i = 0; i < 5; i++)
                {
                    int t = s + 2 + i;
                    this.cb_ax_X.Items.Add(wpro_str[lng, t]);
                    this.cb_ax_Y.Items.Add(wpro_str[lng, t]);
                    this.cb_ax_Z.Items.Add(wpro_str[lng, t]);
                    this.cb_ax_U.Items.Add(wpro_str[lng, t]);
                }
                _Cmb = new CmbObject(5, wpro_str[lng, s + 9]);  //130522
                this.cb_Sel.Items.Add(_Cmb);//"（外部パラメータ）";

                // The wait-signal list and the Low/High levels are filled only in these editions.
                this.SetWaitSignalSelectMenu(lng);

                this.cb_wait_SigLebel.Items.Clear();
                this.cb_wait_SigLebel.Items.Add("Low");
                this.cb_wait_SigLebel.Items.Add("High");
            }
            else
            {
                if (HardNum >= 0)
                {
                    // Outside AM and FS, a PCD2112 board whose name does not also contain FMC32
                    // gets code 2 alone.
                    if (!HARD_NAME[HardNum].Contains("FMC32") && HARD_NAME[HardNum].Contains("PCD2112"))    /* //160310_d */
                    {
                        _Cmb = new CmbObject(2, wpro_str[lng, s + 1]);
                        this.cb_Sel.Items.Add(_Cmb);
                    }
                }
            }
            s = 0;
            this.SetOpeModeMenu(lng, ref s);//"";

            // SetOpeModeMenu always moves s from 0 to 12, so ExeNumber is 12, the position of the
            // run-button text in mpro_str.
            ExeNumber = s;
            this.b_go.Text = mpro_str[lng, s++];
            s++;//"↓";
            this.cb_PatMode.Items.Clear();
            this.cb_PatMode.Items.Add(mpro_str[lng, s++]);//"モード";
            this.cb_PatMode.Items.Add(mpro_str[lng, s++]);//"照合";
            this.cb_PatMode.Items.Add(mpro_str[lng, s++]);//"ストローブ";
            // Only a board index above zero consults hPulGen.UseSAccel. Index 0 and no board add
            // the acceleration item directly. Either way the same entry is passed, so cb_use reads
            // the entry after it.
            if (HardNum > 0)
            {
                if (hPulGen.UseSAccel)
                {
                    this.cb_PatMode.Items.Add(mpro_str[lng, s++]);//"加速度";
                }
                else
                {
                    s++;
                }
            }
            else
            {
                this.cb_PatMode.Items.Add(mpro_str[lng, s++]);//"加速度";
            }
            this.cb_use.Text = mpro_str[lng, s++];//"選択(&S)";
            if (HardNum >= 0)
            {
                if (forcedExcitationControlToolStripMenuItem.Visible)
                {
                    // Forced-excitation control is hidden for PSPC4, FMC32 and
                    // BRILANIX_CustomOrder boards. It is not made visible again here for other
                    // boards.
                    if ((HARD_NAME[HardNum].Contains("PSPC4") || HARD_NAME[HardNum].Contains("FMC32")) || HARD_NAME[HardNum].Contains(BRILANIX_CustomOrder))//2017.02.16
                    {
                         forcedExcitationControlToolStripMenuItem.Visible = false;
                    }
                }
            }
            s++;
            // When the checkbox is wider than half of panel10, its tooltip repeats its text.
            // Otherwise the tooltip is cleared, so an earlier language's text does not linger.
            if (this.cb_use.PreferredSize.Width > (this.panel10.Width / 2))
            {
                this.toolTip1.SetToolTip(this.cb_use, this.cb_use.Text);
            }
            else
            {
                this.toolTip1.SetToolTip(this.cb_use, "");
            }
            this.cb_wait_all.Text = mpro_str[lng, s++];//"全て";
            this.cb_excel_out.Text = mpro_str[lng, s++];
            this.toolTip1.SetToolTip(this.cb_excel_out, mpro_str[lng, s++]);
            this.l_Tolerance.Text = mpro_str[lng,s++];

            s = 0;
            this.l_seloth.Text = opro_str[lng, s++];//"機能";
            this.cb_oth.Items.Clear();
            _Cmb = new CmbObject(0, opro_str[lng, s++]);//"サンプリング";
            this.cb_oth.Items.Add(_Cmb);
            // cb_oth gets only code 0 here; hPulGen.OTH_ChangeMenuString receives the form and the
            // language index.
            hPulGen.OTH_ChangeMenuString(this, lng);
            s = 0;

            PopMenu_copy.Text = popm_str[lng, s++];
            PopMenu_del.Text = popm_str[lng, s++];
            PopMenu_past.Text = popm_str[lng, s++];
            PopMenu_Clipboard.Text = popm_str[lng, s++];
            InsertFile.Text = popm_str[lng, s++];
            PopMenu_ignore.Text = popm_str[lng, s++];
            PopMenu_Clear.Text = popm_str[lng, s++];

            PopMenu_Stop.Text = popm_str[lng,s++];
            PopMenu_StartHere.Text = popm_str[lng,s++];
            SubPop_START.Text = popm_str[lng,s++];
            PopMenu_CopyFrom.Text = popm_str[lng,s++];

            LNselDefo_s = otger_str[lng, 0];
            LimitName[0] = LNselDefo_s;
            // The default limit name is refreshed in LimitName[0] every time, but l_limit shows it
            // only while the default limit is the one selected.
            if (LPsel == LinitDefo)
            {
                this.l_limit.Text = LNselDefo_s; 
            }
            l_DevSelNum.Text = otger_str[lng, 2];
            SetDevSelNum();
            // hMSP's controls are re-labelled only when hMSP exists, from fixed mess_str entries
            // 104 to 114.
            if (hMSP != null)
            {
                hMSP.label2.Text = mess_str[lng, 104];//"ステップモーションパルス制御";
                hMSP.SetPointPps.Text = mess_str[lng, 105];//"データ表記：パルス/秒" ;
                hMSP.ChangeTime.Text = mess_str[lng, 106];//"選択された移動量の加減速時間をすべて同じにする（&T)";
                hMSP.ChangeAllTime.Text = mess_str[lng, 107];//"1ステップ内の件数が2個以上あった場合の加減速時間をすべて一緒にする（&A)";
                hMSP.SetZero.Text = mess_str[lng, 108];//"選択した移動量の加減速時間をすべて0にする";
                hMSP.InsertPoint.Text = mess_str[lng, 109];//"選択された位置に挿入";
                hMSP.AddPoint.Text = mess_str[lng, 110];//"指定行より下位に追加";
                hMSP.DeletPoint.Text = mess_str[lng, 111];//"選択項目を削除";
                hMSP.DispPointInfo.Text = mess_str[lng, 112];//"移動量(&P)";
                hMSP.DispMoveInfo.Text = mess_str[lng, 113];//"移動軌跡(&M)";
                hMSP.DispAnalisysInfo.Text = mess_str[lng, 114];//"解析結果(&C)";
            }
            return;
        }
        /// <summary>
        /// Reads MP_Builder.ini from the working directory as Shift-JIS, one setting per line. The
        /// order is language, animation speed, four inching step/speed pairs, and then free keyword
        /// lines. Any exception ends reading and sets Lng to 0, and settings applied before the
        /// failure are kept.
        /// </summary>
        private void GetInitial()//MP_Back.isoより移行 2010.1.5
        {
            String line;
            String lineS = "";
            int i;
            try
            {
                System.IO.StreamReader file = new System.IO.StreamReader("MP_Builder.ini", System.Text.Encoding.GetEncoding("shift_jis"));
                line = file.ReadLine();
                // 'A' follows the system culture: ja-JP gives Japanese (0) and anything else
                // English (1). 'B' always gives English. Any other line is read up to its first
                // space as a language name. An empty first line makes line[0] throw, which ends in
                // the catch.
                if (line[0] == 'A')
                {
                    //「日本語(MS-933)」または「日本語」または「ja-JP」
                    if ((System.Globalization.CultureInfo.CurrentCulture.Name) == "ja-JP")
                    {
                        Lng = 0;
                        language_A.Checked = true;
                        language_B.Checked = false;
                        LanguageNumber = 0;
                    }
                    else
                    {
                        Lng = 1;
                        language_A.Checked = false;
                        language_B.Checked = true;
                        LanguageNumber = 1;
                    }
                }

                else if (line[0] == 'B')
                {
                    Lng = 1;
                    language_A.Checked = false;
                    language_B.Checked = true;
                    LanguageNumber = 1;
                }
                else
                {
                    for (i = 0; i < line.Length; i++)
                    {
                        if (line[i] != ' ')
                        {
                            lineS += line[i].ToString();
                        }
                        else
                        {
                            break;
                        }
                    }
                    LanguageNumber = -1;
                    // The name is compared with Language[2] and onward. If more than one matches,
                    // the last wins. With no match LanguageNumber stays -1 and Japanese is chosen.
                    for (i = 2; i < LanguageCounts; i++)
                    {
                        if (lineS == Language[i])
                        {
                            LanguageNumber = i;
                        }
                    }

                    if (LanguageNumber > 1)
                    {// 150817 lng==2の言語設定追加
                        Lng = 2;
                        language_A.Checked = false;
                        language_B.Checked = false;
                    }
                    else
                    {
                        Lng = 0;
                        language_A.Checked = true;
                        language_B.Checked = false;
                    }
                }

                ToolStripMenuItem v = (ToolStripMenuItem)menuStrip1.Items[2];   /* //150216 */
                ToolStripMenuItem ma = (ToolStripMenuItem)v.DropDownItems[0];    //2017.06.09

                int news;
                // Submenu entries whose Tag converts to a number above 1 are checked only when the
                // Tag equals LanguageNumber. Entries 0 and 1 were set directly above.
                foreach (ToolStripMenuItem rec in language_SEL.DropDownItems)
                {
                    news = Convert.ToInt32(rec.Tag);
                    if (news > 1)
                    {
                        if (news == LanguageNumber)
                        {
                            rec.Checked = true;
                        }
                        else
                        {
                            rec.Checked = false;
                        }
                    }
                }
                line = file.ReadLine();
                // A file that ends after the language line is treated as low-speed animation.
                if (line == null)
                {
                    line = "Low";//旧バージョンのために設定
                }
                // "H" uses animation steps of 3 and 2, "N" turns animation off, and any other text
                // uses RENV2 and 6.
                if (line[0] == 'H')
                {
                    NoAnimation = false;
                    Anime_Marker_Del = 3;
                    Anime_Sep_Del = 2;
                    Anime_Marker_Add = 3;
                    Anime_Sep_Add = 2;
                    highHToolStripMenuItem.Checked = true;
                    lowLToolStripMenuItem.Checked = false;
                    noAiminationNToolStripMenuItem.Checked = false;
                }
                else if (line[0] == 'N')
                {
                    NoAnimation = true;
                    highHToolStripMenuItem.Checked = false;
                    lowLToolStripMenuItem.Checked = false;
                    noAiminationNToolStripMenuItem.Checked = true;
                }
                else
                {
                    NoAnimation = false;
                    Anime_Marker_Del = RENV2;
                    Anime_Sep_Del = 6;
                    Anime_Marker_Add = RENV2;
                    Anime_Sep_Add = 6;
                    highHToolStripMenuItem.Checked = false;
                    lowLToolStripMenuItem.Checked = true;
                    noAiminationNToolStripMenuItem.Checked = false;
                }
                int ic = 0;
                bool inchingRead = true;
                // Reads up to four step/speed pairs. The first line that is not an integer stops
                // the loop and leaves inchingRead false. That line stays in line and is then
                // handled as the first keyword line.
                for (i = 0; i < 4; i++)
                {
                    line = file.ReadLine();
                    if (int.TryParse(line, out ic))
                    {
                        InchingStep[i] = ic;
                    }
                    else
                    {
                        inchingRead = false;
                        break;
                    }
                    line = file.ReadLine();
                    if (int.TryParse(line, out ic))
                    {
                        InchingSpeed[i] = ic;
                    }
                    else
                    {
                        inchingRead = false;
                        break;
                    }
                }
                // Only when all eight numbers parse are the edition flags cleared and SPI set as
                // the bus. Of the seven items SetOtherMenu hides, Edit_LimitSet,
                // toolStripMenuItem3 and toolStripMenuItem10 are shown again. The next line is
                // then read to start the keyword loop.
                if (inchingRead)
                {
                    FS_Version = false;
                    AM_Version = false;
                    Wifi_Version = false;
                    //150427
                    this.SetOtherMenu(false);
                    this.Edit_LimitSet.Visible = true;
                    this.toolStripMenuItem3.Visible = true;
                    this.Menu_SelOBROVIK.Visible = true;
                    this.Menu_ManOBROVIK.Visible = true;
                    this.toolStripMenuItem10.Visible = true;
                    SpecialBus = "SPI"; /*① SPI :  SPIで指定した場合 ②なにもつけない :SPIで指定した場合　. SPI */  /*I2C :  I2Cで指定した場合 　*/
                    line = file.ReadLine();
                }
                // AcDcType starts at 0 and SetDesignation runs once before the keywords. A later
                // DESIGNATION line containing PULSES sets it to 1 and runs SetDesignation again.
                AcDcType = 0;
                this.SetDesignation();
                              // 14.09.06 正式 AM版を読み取る
                while (line != null)
                {

                    // Keywords are case-insensitive because the line is upper-cased. AM, FS, I2C
                    // and WIFI must match the whole line; the other keywords only need to be
                    // contained in it, so "slope on" checks ViewKatamuki. Every line is tested
                    // against every keyword, and no keyword turns a setting back off.
                    string RV = line.ToUpper();
                    if (RV == "AM")
                    {
                        AM_Version = true;
                        //has motion
                        this.SetOtherMenu(true);
                    }
                    if (RV == "FS")
                    {
                        FS_Version = true;
                        //has motion
                        this.SetOtherMenu(true);
                    }
                    if (RV == "I2C")
                    {
                        SpecialBus = "I2C"; /*I2C :  I2Cで指定した場合 　*/
                    }
                    if(RV == "WIFI")
                    {
                        Wifi_Version = true;
                    }
                    if(RV.Contains("DESIGNATION"))
                    {
                        if(RV.Contains("PULSES"))
                        {
                            AcDcType = 1;
                        }
                        SetDesignation();
                    }
                    if(RV.Contains("SLOPE"))
                    {
                        if(RV.Contains("ON"))
                        {
                            ViewKatamuki.Checked = true;
                        }
                    }
                    if(RV.StartsWith("WI-FI ADDRESS") && line.Contains("="))
                    {
                        // The Wi-Fi board's address, e.g. "Wi-Fi address = 192.168.1.10".
                        WifiAddress = line.Substring(line.IndexOf('=') + 1).Trim();
                    }
                    if(RV.Contains("BLE_DEBUG"))
                    {
                        if(RV.Contains("ON"))
                        {
                            BleDebug = true;
                            BleDebugModeChange = true;
                        }
                    }
                    line = file.ReadLine();
                }
                file.Close();
                file.Dispose();

            }
            catch (Exception e)
            {
                // Only the language is reset; the other fields keep whatever was assigned before
                // the exception.
                Lng = 0;
            }
        }
        /// <summary>
        /// Shows or hides seven optional menu items together. GetInitial calls it with true when
        /// the AM or FS keyword appears and with false when the inching block was complete.
        /// </summary>
        private void SetOtherMenu(bool flag)
        {
            this.counterCheckCToolStripMenuItem.Visible = flag;
            this.Edit_LimitSet.Visible = flag;
            this.RenamePort_SelOBROVIK.Visible = flag;
            this.forcedExcitationControlToolStripMenuItem.Visible = flag;
            this.toolStripMenuItem8.Visible = flag;
            this.toolStripMenuItem10.Visible = flag;
            this.toolStripMenuItem3.Visible = flag;
        }
        /// <summary>
        /// Each *.hard file in the OBROVIK folder of the current working directory gives one board, in
        /// the order returned by GetFiles. Its lines are name, program, ini file, product, axes, a
        /// system-code line, then the clock.
        /// </summary>
        private void GetHardWare()
        {
            // The board list, selection and count are cleared first, so calling this again
            // rebuilds everything from the files.
            cb_SelHardWare.Items.Clear();
            cb_SelHardWare.SelectedIndex = -1;
            HardNum = -1;
            HardCnt = 0;
            string s;
            // Ver must parse as a number in the current culture, or Double.Parse throws before any
            // file is read. GetFiles likewise throws if the OBROVIK folder is missing.
            double version = Double.Parse(Ver);
            String curentDirectory = Directory.GetCurrentDirectory();
            s = curentDirectory + @"\OBROVIK\";
            string[] files = System.IO.Directory.GetFiles(s, "*.hard", System.IO.SearchOption.TopDirectoryOnly);

            for (int j = 0; j < files.Length; j++)
            {
                // Files are read with the system default encoding. HardCnt counts the files and
                // serves as the index into every per-board array.
                System.IO.StreamReader file = new System.IO.StreamReader(files[j], System.Text.Encoding.Default);
                HARD_NAME[HardCnt] = file.ReadLine();
                OBROVIK_EXE[HardCnt] = file.ReadLine();
                OBROVIK_INI[HardCnt] = file.ReadLine();
                PRODUCT_NAME[HardCnt] = file.ReadLine();
                OBROVIK_AX[HardCnt] = file.ReadLine();
                CPU_ON[HardCnt] = false;    //2016.11.17
                /*2016.12.2*/       // 20161221
                if (HARD_NAME[HardCnt] == "PSPC4_I2C")
                {
                    if (version >= 2.0)
                    {
                        HARD_NAME[HardCnt] = "PSPC4-USER-EV (old)";
                        PRODUCT_NAME[HardCnt] = "GARVIRIO PSPC4-USER-EV SPI";
                        OBROVIK_INI[HardCnt] = "ZENRALIX_USER_EV.ini";
                    }
                }
                /*2016.12.2*/
                /* システムコード識別*/
                string SYSCD = file.ReadLine();
                // FUNCTION is rebuilt as a bit mask from phrases in the system-code line. For
                // example, "Timer function" together with "EL escape" gives 0x04 | 0x40 = 0x44,
                // and SetOpeModeMenu then offers codes 4 and 8.
                FUNCTION[HardCnt] = 0;
                if (SYSCD.Contains("Timer function"))
                {
                    FUNCTION[HardCnt] = FUNCTION[HardCnt] | 0x04;
                }
                if (SYSCD.Contains("Limit Positioning"))
                {
                    FUNCTION[HardCnt] = FUNCTION[HardCnt] | 0x08;
                }
                if (SYSCD.Contains("Analysis Positioning"))
                {
                    FUNCTION[HardCnt] = FUNCTION[HardCnt] | 0x10;
                }
                if (SYSCD.Contains("Origin escape"))
                {
                    FUNCTION[HardCnt] = FUNCTION[HardCnt] | 0x20;
                }
                if (SYSCD.Contains("EL escape"))    //160602 ”
                {
                    FUNCTION[HardCnt] = FUNCTION[HardCnt] | 0x40;
                }
                if (SYSCD.Contains("positioning after senser"))
                {
                    FUNCTION[HardCnt] = FUNCTION[HardCnt] | 0x80;
                }

                // Any occurrence of "CPU" in the same line marks the board as having a CPU.
                // ChangeMenuString uses this to pick the highlight item's text.
                if (SYSCD.Contains("CPU"))      //2016.11.17
                {
                    CPU_ON[HardCnt] = true;
                }
                // A missing or non-numeric clock line leaves the clock at 0.0 instead of throwing.
                if (!double.TryParse(file.ReadLine(), out SystemClock[HardCnt]))
                {
                    SystemClock[HardCnt] = 0.0;
                }

                // The combo item is added in the same step as the arrays are filled, so a combo
                // index equals the board's array index.
                cb_SelHardWare.Items.Add(HARD_NAME[HardCnt]);
                HardCnt++;
                file.Close();
                file.Dispose();

            }
            return;
        }

    }
}
