/*
 * Runs the form's periodic work on a timer. Each tick, timer1_Tick stops the timer and steps the
 * BLE device-selection sequence. It then hands the current device operation, chosen by TimerFlag,
 * to timer_sub, which does one step and usually writes the next TimerFlag for the following tick.
 * After that the tick handles flowchart drag cursors and auto-scroll, starts deferred run requests
 * signalled through demon, and restarts the timer. SetGeneralPurpose lays out the shared Form8
 * dialog for each mode, and Preparation_GeneralPurpose creates that dialog first when needed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FTD2XX_NET;
using System.Runtime.InteropServices;
using System.Threading;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Storage.Streams;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Foundation;
using System.Linq;

namespace MP_Builder
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// タイマー内のｻﾌﾞ
        /// </summary>
        /// <param name="PreRegFlag">フロー動作か。事前に登録ﾌﾗｸﾞ</param>
        private void timer_sub(bool PreRegFlag)
        {
            //作動のｺﾏﾝﾄﾞをするマシンに転送
            if (TimerFlag == 10)
            {
                // The low four bits of AxisUse are per-axis flags, with bit 0 as X through bit 3
                // as U, as the register log further down reads them. For example, AxisUse 0x25
                // gives SelAxis 0x5, which is X and Z.
                int SelAxis = AxisUse[SelTag] & 0xf;

                // A negative NextSelTag means there is no next step, so the current tag stands in
                // and the AxisUse index below stays valid.
                if (NextSelTag < 0)
                    NextSelTag = SelTag;
                int NextAxis = AxisUse[NextSelTag] & 0xf; //塞ぐのが無事終わったらまた使う

                //事前に停止情報を記録するため
                if (PreRegFlag)
                {
                    // With pre-registration, an empty next-axis mask becomes 0xf, all four axes,
                    // so the stop wait still has axes to record against.
                    if (NextAxis == 0)
                        NextAxis = 0xf; //最後のポートが軸指定なしだったとき、次がないため
                }

                //待機
                if (hPulGen.WaitStopMotion(SelAxis, NextAxis, PreRegFlag, ref PreRegStatus, true, SelTag, NextSelTag))
                {

                    // Standalone execution ends here: the button text is restored and TimerFlag
                    // 1002 makes the next tick send the undo/initial data through
                    // UndoPulseGenelatorSub.
                    if (AloneExe)
                    {
                        ButtomTextUndo();
                        TimerFlag = 1002;
                    }
                    else
                    {
                        // PreRegStatus chooses what happens next. With 2, the highlight moves to
                        // LasPreRowWk and TimerFlag stays 10, so waiting continues. With 1 the
                        // wait ends. With 0 the highlight moves to RowWk and the wait ends.
                        if (PreRegFlag && !NotComFlag)
                        {
                            if (PreRegStatus == 2)
                            {
                                if (PreRowWk != LasPreRowWk)
                                {
                                    PaintCell(PreRowWk, Color.White, 7);

                                    PreRowWk = LasPreRowWk;
                                    PaintCell(PreRowWk, PreCol, 8);
                                }
                            }
                            else if (PreRegStatus == 1)
                            {
                                TimerFlag = 0;
                            }
                            else if (PreRegStatus == 0)
                            {
                                if (PreRowWk != RowWk)
                                {
                                    PaintCell(PreRowWk, Color.White, 9);

                                    PreRowWk = RowWk;
                                    PaintCell(PreRowWk, PreCol, 10);
                                }
                                else
                                {
                                    // Same row as before, so the highlight is only cleared, not
                                    // moved.
                                    PaintCell(PreRowWk, Color.White, 9);
                                }
                                TimerFlag = 0;
                            }
                        }
                        else
                        {
                            TimerFlag = 0;
                        }

                    }
                }

                // Counter mirroring runs only outside pre-registration. Each of the four counters
                // that differs from the device copy is copied and redrawn, and events are pumped
                // between updates.
                if (!PreRegFlag)
                {
                    if (hPulGen.hCounter)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (hCounter.Counter[i] != hPulGen.Counter[i])
                            {
                                hCounter.Counter[i] = hPulGen.Counter[i];
                                DispCounter(i);
                                CheckWindowsEvent();
                            }
                        }
                    }
                }

            }

            //作動待ち開始
            else if (TimerFlag == MAX_LNG)
            {
                // 0xf passes all four axes as both the current and the next set, with tag 0, so
                // this waits until every axis has stopped.
                int SelAxis = 0xf;

                //待機
                if (hPulGen.WaitStopMotion(SelAxis, SelAxis, PreRegFlag, ref PreRegStatus, false, 0, 0))
                {
                    // ButtomTextUndo touches controls, so when timer_sub runs off the UI thread
                    // the call is marshalled back with Invoke.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(delegate
                        {
                            ButtomTextUndo();
                        }));
                    }
                    else
                    {
                        ButtomTextUndo();
                    }

                    // Same status handling as the TimerFlag 10 branch, but status 1 has no case
                    // here, so TimerFlag is left unchanged and this wait repeats on the next tick.
                    if (PreRegFlag && !NotComFlag)
                    {
                        if (PreRegStatus == 2)//RENの際
                        {
                            PaintCell(PreRowWk, Color.White, 11);

                            PreRowWk = LasPreRowWk;
                            PaintCell(PreRowWk, PreCol, RENV2);

                        }
                        else if (PreRegStatus == 0)//最後の１ポート
                        {
                            PaintCell(PreRowWk, Color.White, RENV3);
                            PreRowWk = RowWk;
                            // On the last step of a flow run, the final row is cleared to white
                            // instead of being left highlighted.
                            if (!RunFlowLast)
                                PaintCell(PreRowWk, PreCol, 14);
                            else
                                PaintCell(PreRowWk, Color.White, 14);

                            TimerFlag = 0;
                        }
                    }
                    else
                    {
                        TimerFlag = 0;
                    }

                }
            }

            //Execの実行中
            else if (TimerFlag == 11)
            {
                // OneSetExecute returns the next state. -10 means the set has been sent: the
                // current row's highlight is cleared, the pending row becomes RowWk, and state 10
                // then waits for motion to stop.
                TimerFlag = hPulGen.OneSetExecute(this, TimerFlag, SelTag, ref WaitCom);
                if (TimerFlag == -10)
                {
                    //今
                    PaintCell(PreRowWk, System.Drawing.Color.White, 7);

                    //次
                    PreRowWk = RowWk;

                    TimerFlag = 10;
                }
                OldSelTag = NowNomber;
                // LasPreRowWk keeps the row just executed, which the PreRegStatus 2 handling later
                // moves the highlight to.
                LasPreRowWk = RowWk;

                WaitCounts = 0;

                //レジスタ書込の際　＋　MRを値書き込み
                if (!DoNotHighlight.Checked)
                {
                    // The register dump is written only on the UI thread and only while
                    // DoNotHighlight is unchecked. Otherwise nothing is logged.
                    if (!this.InvokeRequired)
                    {
                        lv_Message.Items.Add("  -- Write to REG --------------");

                        int wk = AxisUse[SelTag];
                        string[] msn = { "X", "Y", "Z", "U" };
                        // wk is shifted right once per axis, so bit i of AxisUse selects axis i.
                        // msn has four names, which fits the four flag bits.
                        for (int i = 0; i < hPulGen.AxisConts; i++)
                        {
                            if ((wk & 0x1) == 1)
                            {
                                lv_Message.Items.Add("   -- " + msn[i] + "-axis --");
                                for (int j = 0; j < UsePatternMake_s; j++)
                                {
                                    // Only pattern slots with a non-negative CT entry are shown.
                                    // The stored value is passed through SetOptionRegDat with the
                                    // axis's option settings before printing. For example, 0x1F4
                                    // prints as "000001F4h".
                                    if (hPulGen.CT[j] >= 0)
                                    {
                                        uint val = PCL_REG_D[SelTag, i, j];
                                        val = hPulGen.SetOptionRegDat(j, val, hPulGen.Prmd_def[i], hPulGen.SelSig[i], hPulGen.SigLebel[i]);
                                        lv_Message.Items.Add("   " + hPulGen.RegName[hPulGen.CT[j]] + " = " + val.ToString("X08") + "h");
                                    }
                                }
                            }
                            wk >>= 1;
                        }
                        lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
                    }
                }
            }
            //上野STOPを実行している時にデータをマシンへ書込むとSTOPがキャンセルされてしまうためUSBの転送終了後にSTOPを実行させる
            else if (TimerFlag == RENV2)
            {
                // StopCommand is called once, or twice when pre-registering, each time with the
                // state returned by the previous call. PreRegStatus is then reset to 0 and
                // ForcedExe is set.
                TimerFlag = hPulGen.StopCommand(TimerFlag);
                if (PreRegFlag)
                    TimerFlag = hPulGen.StopCommand(TimerFlag);

                ForcedExe = true;
                PreRegStatus = 0;

                //サブが何かしらの理由で止まったとき、強制終了する
                if (FStopCnt > 2)
                {
                    // Once FStopCnt is above 2, the stop sequence is abandoned. TimerFlag goes to
                    // 0, or to 1002 for standalone runs so the undo data is still sent.
                    FStopCnt = 0;
                    TimerFlag = 0;
                    if (AloneExe)
                    {
                        ButtomTextUndo();
                        TimerFlag = 1002;
                    }
                }

            }
            //原点復帰
            else if (TimerFlag == MarkerH || TimerFlag == 31 || TimerFlag == 32 || TimerFlag == 33)
            {
                // Origin return is a multi-step sequence: OrgOnePulseExe returns the next state
                // (MarkerH, 31–33 or another value) for the next tick.
                TimerFlag = hPulGen.OrgOnePulseExe(this, TimerFlag, BeforeSelTag);
            }
            else if (TimerFlag == 35)
            {
                // This branch does not change TimerFlag, so the status is read again on every tick
                // until another part of the code changes the state.
                hPulGen.Read_STATUS();
            }
            else if (TimerFlag == 50)
            {
                // Excitation is changed once for InitAxis using column 3 of the current
                // sub-command entry, then the state goes idle.
                hPulGen.ChangeExcitation_General(hPulGen.InitAxis, COMMr[Sub_CommrNum, 3], 1);
                TimerFlag = 0;
            }
            else if (TimerFlag == 1001)
            {
                // MessCnts is reset so that only the messages InitPulseGenelator(0) adds to
                // MessStr are counted and logged below. Its status goes into ftStatusG, which
                // timer1_Tick checks for a USB failure after timer_sub returns.
                MessCnts = 0;

                int nosenz = hPulGen.Ds;
                ftStatusG = hPulGen.InitPulseGenelator(0); //基板を探すための初期化　実行ごとに呼ばれる

                if (!DoNotHighlight.Checked)
                {
                    lv_Message.Items.Add("  -- Initial -----------");
                    for (int i = 0; i < MessCnts; i++)
                    {
                        lv_Message.Items.Add(MessStr[i]);
                    }
                    lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
                }

                TimerFlag = 0;
            }
            else if (TimerFlag == 1002)
            {
                UndoPulseGenelatorSub();

                TimerFlag = 0;
            }
            else if (DefaultTimeWidth <= TimerFlag && TimerFlag < 4000)
            {
                // DefaultTimeWidth through 3499 runs ordinary inching. 3500–3999 runs Inching_F6
                // with the offset as the starting axis number, so 3502 gives axis 2.
                if (DefaultTimeWidth <= TimerFlag && TimerFlag < 3500)
                {
                    hPulGen.Inching(this, hCounter);
                }
                else
                {
                    int Start_AxNum = TimerFlag - 3500;
                    hPulGen.Inching_F6(this, Start_AxNum);
                }
            }
            //read RPLS_REG　※モニタの値を拾ってくる
            else if (TimerFlag == 4000)
            {
                // The RPLS read is retried on every tick until it returns FT_OK.
                if (hPulGen.ReadRpls() == FTDI.FT_STATUS.FT_OK)
                {
                    TimerFlag = 0;
                }
            }
            else if (TimerFlag >= 4100 && TimerFlag <= 4199)//ｻﾌﾞ
            {
                // The sub number is the low nibble of the offset, so 4103 gives 3 and 4117 gives
                // 17 & 0xf = 1. TimerFlag is not changed here.
                byte SubNo = (byte)((TimerFlag - 4100) & 0x0f);
                hPulGen.Comm_Exec(this, (byte)0x20, SubNo);
            }
            //マニュアル中
            else if (TimerFlag == 4200)
            {
                // Manual mode 0 runs once and goes idle. States 4201–4203 keep their flag, so
                // MultiCommand is called again on each tick.
                hPulGen.MultiCommand(this, 0);

                TimerFlag = 0;
            }
            else if (TimerFlag == 4201)
            {
                hPulGen.MultiCommand(this, 1);
            }
            else if (TimerFlag == 4202)
            {
                hPulGen.MultiCommand(this, 2);
            }
            else if (TimerFlag == 4203)
            {
                hPulGen.MultiCommand(this, 3);
            }

            //定期的にポート監視
            const int Defualt_port = 10;
            // The disconnect check runs only on ticks where timer1_Tick has set TimerFlag_port to
            // 10, and the counter is cleared afterwards. It is skipped over Wi-Fi and in BLE stage
            // 11.
            if (TimerFlag_port == Defualt_port)
            {
                if (!Wifi_on && BLE_Stage != 11)
                {
                    //リアルタイムにデバイスが取り外されたか監視する
                    if ((uint)hPulGen.ReadPort() != (uint)FTDI.FT_STATUS.FT_OK)
                    {
                        int fok = FTDI_OpenClose();
                        // Result 6 is the image index this form also shows on USB errors. On that
                        // result every one of the four UseDevNo entries is cleared.
                        if (fok == 6)
                        {
                            p_UsbState.Image = iml_flow.Images[fok];
                            MessageBox.Show(mess_str[Lng, 46], "Error !!!");
                            for (int i = 0; i < 4; i++)
                            {
                                UseDevNo[i] = false;
                            }
                        }
                    }
                }
                TimerFlag_port = 0;
            }
            
        }
        
        /// <summary>
        /// マシンに初期化データを転送
        /// </summary>
        private FTDI.FT_STATUS UndoPulseGenelatorSub()
        {
            // Sends the closing initialisation with InitPulseGenelator(1). The collected messages
            // are logged only when that returns FT_OK, and the status is returned either way.
            FTDI.FT_STATUS ftStatusG2 = FTDI.FT_STATUS.FT_OK; //FTD2XX-00001822.h
            //アンドゥ
            MessCnts = 0;
            ftStatusG2 = hPulGen.InitPulseGenelator(1); //通信終了時を呼ばれる　(軸の電流0・脱調検出をTruint
            if (ftStatusG2 == FTDI.FT_STATUS.FT_OK)
            {
                if (!DoNotHighlight.Checked)
                {
                    //フローリスト
                    lv_Message.Items.Add("  -- Undo -----------");
                    for (int i = 0; i < MessCnts; i++)
                    {
                        lv_Message.Items.Add(MessStr[i]);
                    }
                    lv_Message.EnsureVisible(lv_Message.Items.Count - 1);
                }
            }

            return ftStatusG2;
        }

        /// <summary>
        /// All four content panels are hidden first, so only the panel for the requested type
        /// becomes visible. A type with no branch below leaves the dialog with no panel shown.
        /// </summary>
        private void SetGeneralPurpose(int type)
        {

            hGeneralPurpose.p_SelBle.Visible = false;
            hGeneralPurpose.p_wait.Visible = false;
            hGeneralPurpose.p_FileManagement.Visible = false;
            hGeneralPurpose.p_status.Visible = false;

            hGeneralPurpose.type = type;

            //BLE選択
            if (type == 0)
            {

                // Selection-list layout: the buttons sit 8 px under the 136 px list, and the panel
                // ends 4 px below the buttons. Select starts disabled.
                hGeneralPurpose.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                hGeneralPurpose.p_SelBle.Top = 0;
                hGeneralPurpose.p_SelBle.Left = 0;
                hGeneralPurpose.lb_sel.DrawMode = DrawMode.OwnerDrawFixed;
                hGeneralPurpose.lb_sel.ItemHeight = 22;
                hGeneralPurpose.lb_sel.Height = 136;
                hGeneralPurpose.bt_cancel.Top = hGeneralPurpose.lb_sel.Height + 8;
                hGeneralPurpose.bt_select.Top = hGeneralPurpose.bt_cancel.Top;

                hGeneralPurpose.p_SelBle.Height = hGeneralPurpose.bt_cancel.Top + hGeneralPurpose.bt_cancel.Height + 4;
                hGeneralPurpose.Width = hGeneralPurpose.p_SelBle.Width;
                hGeneralPurpose.Height = hGeneralPurpose.p_SelBle.Height;

                Size ssz = new Size(hGeneralPurpose.p_SelBle.Width, hGeneralPurpose.p_SelBle.Height);
                hGeneralPurpose.ClientSize = ssz;
                hGeneralPurpose.lb_sel.Items.Clear();
                hGeneralPurpose.p_SelBle.Visible = true;
                hGeneralPurpose.bt_select.Enabled = false;
                hGeneralPurpose.Text = mess_str[Lng, 82];

            }
            //処理中・bluetooth接続中
            else if (type == 1 || type == 2)
            {

                // Borderless wait layout. The three labels sit at 27, 46 and 65 px, 19 px apart,
                // each one pixel narrower than p_wait_top.
                hGeneralPurpose.FormBorderStyle = FormBorderStyle.None;
                hGeneralPurpose.p_wait.Top = 0;
                hGeneralPurpose.p_wait.Left = 0;
                hGeneralPurpose.Width = hGeneralPurpose.p_wait.Width;
                hGeneralPurpose.Height = hGeneralPurpose.p_wait.Height;

                Size wsz = new Size(hGeneralPurpose.p_wait.Width, hGeneralPurpose.p_wait.Height);
                hGeneralPurpose.ClientSize = wsz;

                hGeneralPurpose.label1.Top = 27;
                hGeneralPurpose.label2.Top = 46;
                hGeneralPurpose.label3.Top = 65;
                hGeneralPurpose.label1.Left = 6;
                hGeneralPurpose.label2.Left = 6;
                hGeneralPurpose.label3.Left = 6;
                hGeneralPurpose.label1.Width = hGeneralPurpose.p_wait_top.Width - 1;
                hGeneralPurpose.label2.Width = hGeneralPurpose.p_wait_top.Width - 1;
                hGeneralPurpose.label3.Width = hGeneralPurpose.p_wait_top.Width - 1;

                //bluetooth接続中
                if (type == 1)
                {
                    // Type 1 shows only the middle label with a fixed connecting text. Type 2
                    // shows the first and third labels with empty text for the caller to fill in.
                    hGeneralPurpose.label1.Visible = false;
                    hGeneralPurpose.label2.Visible = true;
                    hGeneralPurpose.label3.Visible = false;
                    hGeneralPurpose.label2.Text = "BLE 接続中";
                    hGeneralPurpose.p_wait.Visible = true;
                    hGeneralPurpose.Text = "  Wait";

                }
                else if (type == 2)
                {
                    hGeneralPurpose.label1.Visible = true;
                    hGeneralPurpose.label2.Visible = false;
                    hGeneralPurpose.label3.Visible = true;
                    hGeneralPurpose.label1.Text = "";
                    hGeneralPurpose.label3.Text = "";
                    hGeneralPurpose.p_wait.Visible = true;
                    hGeneralPurpose.Text = "  Wait";
                }
            }
            //エクスポート与インポート
            else if (type == 3 || type == 5)
            {
                // Export and import stack p_exp, p_exp_bt and p_edit vertically, and the container
                // height is the sum of the three. The import panels are hidden.
                hGeneralPurpose.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                hGeneralPurpose.p_FileManagement.Top = 0;
                hGeneralPurpose.p_FileManagement.Left = 0;
                hGeneralPurpose.p_FileManagement.Height = hGeneralPurpose.p_exp.Height + hGeneralPurpose.p_exp_bt.Height + hGeneralPurpose.p_edit.Height;
                hGeneralPurpose.p_FileManagement.Width = hGeneralPurpose.p_exp.Width;
                hGeneralPurpose.p_FileManagement.Visible = true;

                Size fsz = new Size(hGeneralPurpose.p_FileManagement.Width, hGeneralPurpose.p_FileManagement.Height);
                hGeneralPurpose.ClientSize = fsz;

                hGeneralPurpose.p_exp.Top = 0;
                hGeneralPurpose.p_exp.Left = 0;
                hGeneralPurpose.p_exp.Visible = true;
                hGeneralPurpose.p_exp_bt.Top = hGeneralPurpose.p_exp.Height;
                hGeneralPurpose.p_exp_bt.Left = 0;
                hGeneralPurpose.p_exp_bt.Visible = true;
                hGeneralPurpose.p_edit.Top = hGeneralPurpose.p_exp.Height + hGeneralPurpose.p_exp_bt.Height;
                hGeneralPurpose.p_edit.Left = 0;
                hGeneralPurpose.p_edit.Visible = true;

                hGeneralPurpose.p_inp.Visible = false;
                hGeneralPurpose.p_inp_bt.Visible = false;

                //エクスポート
                if (type == 3)
                {
                    // Export shows the Export button at half the panel width, starting disabled.
                    // Import (type 5) shows the disabled Delete button in its place.
                    hGeneralPurpose.bt_Export.Left = 1;
                    hGeneralPurpose.bt_Export.Width = hGeneralPurpose.p_exp.Width / 2;
                    hGeneralPurpose.bt_Export.Enabled = false;
                    hGeneralPurpose.bt_Export.Visible = true;

                    hGeneralPurpose.bt_Delete.Visible = false;
                }
                //インポート
                else
                {
                    hGeneralPurpose.bt_Export.Visible = false;
                    hGeneralPurpose.bt_Delete.Left = 1;
                    hGeneralPurpose.bt_Delete.Enabled = false;
                    hGeneralPurpose.bt_Delete.Visible = true;
                }



                //インポート・エクスポート文字
                if (type == 3 || type == 5)
                {
                    hGeneralPurpose.Text = mess_str[Lng, 88];

                }


            }
            //指定区間に挿入
            else if (type == 4)
            {
                // Insert layout puts the import panel, the import button and p_exp side by side,
                // with 3 px gaps, plus p_edit under p_exp. For example, widths 200, 40 and 300
                // give a container width of 546 and p_exp.Left 246.
                hGeneralPurpose.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                hGeneralPurpose.p_FileManagement.Top = 0;
                hGeneralPurpose.p_FileManagement.Left = 0;
                hGeneralPurpose.p_FileManagement.Height = hGeneralPurpose.p_exp.Height + hGeneralPurpose.p_edit.Height;
                hGeneralPurpose.p_FileManagement.Width = (hGeneralPurpose.p_inp.Width + hGeneralPurpose.bt_Inport.Width + hGeneralPurpose.p_exp.Width) + 6;
                hGeneralPurpose.p_FileManagement.Visible = true;

                Size fsz = new Size(hGeneralPurpose.p_FileManagement.Width, hGeneralPurpose.p_FileManagement.Height);
                hGeneralPurpose.ClientSize = fsz;

                hGeneralPurpose.bt_Inport.Left = hGeneralPurpose.p_inp.Width + 3;

                hGeneralPurpose.p_exp.Top = 0;
                hGeneralPurpose.p_exp.Left = hGeneralPurpose.p_inp.Width + hGeneralPurpose.bt_Inport.Width + 6;
                hGeneralPurpose.p_exp.Visible = true;
                hGeneralPurpose.p_edit.Top = hGeneralPurpose.p_exp.Height;
                hGeneralPurpose.p_edit.Left = hGeneralPurpose.p_exp.Left;
                hGeneralPurpose.p_edit.Visible = true;

                hGeneralPurpose.p_inp.Visible = true;
                hGeneralPurpose.p_inp_bt.Visible = true;

                hGeneralPurpose.bt_Inport.Enabled = false;

                hGeneralPurpose.bt_Delete.Visible = false;
                hGeneralPurpose.bt_Export.Visible = false;

                if (type == 4)
                    hGeneralPurpose.Text = mess_str[Lng, 88];

            }
            //コントローラのステータス表示
            else if (type == 9)
            {
                // Status layout sizes the dialog to p_status with a fixed title.
                hGeneralPurpose.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                hGeneralPurpose.p_status.Top = 0;
                hGeneralPurpose.p_status.Left = 0;
                hGeneralPurpose.p_status.Visible = true;
                hGeneralPurpose.Width = hGeneralPurpose.p_status.Width;
                hGeneralPurpose.Height = hGeneralPurpose.p_status.Height;

                Size ssz = new Size(hGeneralPurpose.p_status.Width, hGeneralPurpose.p_status.Height);
                hGeneralPurpose.ClientSize = ssz;
                hGeneralPurpose.Text = "  Status of LSI";
            }
            //EEPROM書き込みとＶｅｒｉｆｙ
            else if (type == 10 || type == 11)
            {
                // Uses the same wait layout as types 1/2. Only label1's text differs between
                // writing (10) and verifying (11).
                hGeneralPurpose.FormBorderStyle = FormBorderStyle.None;
                hGeneralPurpose.p_wait.Top = 0;
                hGeneralPurpose.p_wait.Left = 0;
                hGeneralPurpose.Width = hGeneralPurpose.p_wait.Width;
                hGeneralPurpose.Height = hGeneralPurpose.p_wait.Height;

                Size wsz = new Size(hGeneralPurpose.p_wait.Width, hGeneralPurpose.p_wait.Height);
                hGeneralPurpose.ClientSize = wsz;

                hGeneralPurpose.label1.Top = 27;
                hGeneralPurpose.label2.Top = 46;
                hGeneralPurpose.label3.Top = 65;
                hGeneralPurpose.label1.Left = 6;
                hGeneralPurpose.label2.Left = 6;
                hGeneralPurpose.label3.Left = 6;
                hGeneralPurpose.label1.Width = hGeneralPurpose.p_wait_top.Width - 1;
                hGeneralPurpose.label2.Width = hGeneralPurpose.p_wait_top.Width - 1;
                hGeneralPurpose.label3.Width = hGeneralPurpose.p_wait_top.Width - 1;
                hGeneralPurpose.label1.Visible = true;
                hGeneralPurpose.label2.Visible = false;
                hGeneralPurpose.label3.Visible = true;

                if (type == 10)
                    hGeneralPurpose.label1.Text = "EEPROM 書き込み中";
                else
                    hGeneralPurpose.label1.Text = "Verify (Operational data)";

                hGeneralPurpose.p_wait.Visible = true;

                hGeneralPurpose.Text = "  FMC32";

            }

        }

        /// <summary>
        /// 汎用フォーム
        /// </summary>
        /// <param name="type">
        /// 0:BLE選択
        /// </param>
        public void Preparation_GeneralPurpose(int type)
        {

            // The dialog is created only when missing or disposed, and is reused otherwise. It is
            // owned by this form, so it stays with it.
            if (hGeneralPurpose == null || hGeneralPurpose.IsDisposed)
            {
                hGeneralPurpose = new Form8(this);
                hGeneralPurpose.Owner = this;
            }

            SetGeneralPurpose(type);

        }

        /// <summary>
        /// Blocks on the UI thread, pumping events, until the BLE side sets textLog to "Conect".
        /// If that value does not arrive within the wait limit, the search stops and the stage returns to 0.
        /// </summary>
        private void BLE_SelectCheck()
        {
            // Stage 10 marks a connection in progress. textLog is cleared so that a value left
            // over from earlier cannot end the wait loop at once.
            BLE_Stage = 10;
            clsBLE.SelBleNumber = hGeneralPurpose.Selection;

            clsBLE.isBleFind = true;
            clsBLE.textLog = "";
            const int ConnectWaitMs = 30000;
            // The elapsed time is a difference of TickCount values, so the 30 s limit still works
            // when TickCount wraps past int.MaxValue.
            int waitStart = Environment.TickCount;
            while (clsBLE.textLog != "Conect")
            {
                if (Environment.TickCount - waitStart > ConnectWaitMs)
                {
                    clsBLE.WatcherControl(false);
                    BLE_Stage = 0;
                    return;
                }
                CheckWindowsEvent();
                Thread.Sleep(1);
            }

            //該当する本体が無いか
            string delicard_name = hGeneralPurpose.lb_sel.SelectedItem.ToString();
            string devi_temp = "";
            for (int i = 0; i < delicard_name.Length; i++)
            {
                if (delicard_name[i] == '_')
                    break;
                else
                    devi_temp += delicard_name[i];
            }

            for (int i = 0; i < HardCnt; i++)
            {
                if (HARD_NAME[i].Contains(devi_temp))
                {
                    HardNum = i;
                    break;
                }
            }

            // HardNum is set only when a match is found. On success, stage 11 is the connected-BLE
            // state that timer1_Tick and the port check test for.
            if (HardNum >= 0)
            {
                BLE_Stage = 11;

                int fok = FTDI_OpenClose();
                p_UsbState.Image = iml_flow.Images[fok];
                cb_SelHardWare.Text = delicard_name + BLE_name;

                ChangeMenuString(Lng);
            }
            else
            {
                BLE_Stage = 0;
            }
        }

        /// <summary>
        /// Runs once per tick while BLE_Stage is 5 to 2, stepping down each time. Stage 5 opens an
        /// empty selection dialog. Stages 4 and 3 add at most one newly found name per tick. Stage
        /// 2 shows the list as a modal dialog, or reports that nothing was found.
        /// </summary>
        private void BLE_SelectControl()
        {
            if (BLE_Stage == 2)
            {
                if (clsBLE.AddBleNumber > 0)
                {
                    // Stage 1 keeps timer1_Tick from calling this again during the modal dialog.
                    // BLE_SelectCheck then sets the stage to 10 and then to 11 or 0.
                    BLE_Stage--;
                    hGeneralPurpose.Selection = -1;
                    hGeneralPurpose.ShowDialog();
                    if (hGeneralPurpose.Selection >= 0)
                    {
                        SetGeneralPurpose(1);
                        hGeneralPurpose.Show();

                        CheckWindowsEvent();
                        BLE_SelectCheck();
                        hGeneralPurpose.Close();
                    }
                    else
                    {
                        clsBLE.WatcherControl(false);
                        BLE_Stage = 0;
                    }
                }
                else
                {
                    // Nothing was found: the watcher is stopped. For one specific hardware name, a
                    // not-found message is shown in Japanese or English.
                    clsBLE.WatcherControl(false);
                    BLE_Stage = 0;
                    if (HardNum >= 0)
                    {
                        if (HARD_NAME[HardNum].Contains("よせる君"))
                        {
                            string messs = "";
                            if (Lng == 0)
                            {
                                messs = "「" + BRILANIX_CustomOrder + "」が見つかりません。";
                            }
                            else
                            {
                                messs = "\"" + BRILANIX_CustomOrder + "\" not found.";
                            }

                            MessageBox.Show(messs, "ERROR !!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                        }
                    }
                }
            }
            else
            {
                if (BLE_Stage == 5)
                {
                    clsBLE.AddBleNumber = 0;
                    Preparation_GeneralPurpose(0);
                }
                else
                {
                    // Names are taken in discovery order. AddBleNumber advances only when a
                    // non-null name is added, so a null entry is tried again on a later stage.
                    if (clsBLE.AddBleNumber < clsBLE.BleNumberCnt)
                    {
                        string tmp = clsBLE.BleName[clsBLE.AddBleNumber];
                        if (tmp != null)
                        {
                            clsBLE.AddBleNumber++;
                            hGeneralPurpose.lb_sel.Items.Add(tmp);
                        }
                    }
                    hPulGen.BusType = 0;
                }
                BLE_Stage--;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

            // A negative blew counts up by one per tick. When it reaches 0, the missing-Bluetooth
            // warning is shown, but only if a hardware entry is selected.
            if (clsBLE.blew < 0)
            {
                clsBLE.blew++;
                if (clsBLE.blew == 0)
                {
                    if (cb_SelHardWare.SelectedIndex >= 0)
                    {
                        string messs = "Bluetooth機器 が無いか、バージョンが 4.0 未満です。";
                        if (Lng > 0)
                        {
                            messs = "There is no Bluetooth device or the version is less than 4.0.";
                        }
                        MessageBox.Show(messs, "ERROR !!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    }
                }
            }

            if (!TimerEnable)
                return;

            if (ThreadRunningStatus)
                return;

            // The timer is stopped and TimerEnable cleared for the rest of the tick, so event
            // pumping or modal dialogs inside this handler cannot start another tick body. Every
            // path that reaches the end restarts the timer.
            timer1.Stop();
            TimerEnable = false;
            if (ForceEnd)
                Close();

            if (BLE_Stage <= 5 && BLE_Stage >= 2)
            {
                BLE_SelectControl();
            }

            // After a drag, the cursor is restored once the left button is no longer held down.
            if (dg_mouse >= 10)
            {
                if ((Control.MouseButtons & MouseButtons.Left) != MouseButtons.Left)
                {
                    this.Cursor = Cursors.Default;
                    dg_mouse = 1;
                }
            }

            if (OnDevice)
            {
                //指定CHの全作動待ち
                if (BLE_Stage == 11)
                {
                    // A pending debug-mode change is sent as the single byte 0xf1 before the
                    // status poll.
                    if (BleDebugModeChange)
                    {
                        BleDebugModeChange = false;
                        hPulGen.index = 0;
                        hPulGen.PileUpBuffer[hPulGen.index++] = 0xf1;
                        hPulGen.SendUsb();
                    }

                    uint ExecCurData = 0;
                    int tFRS = 0, tTRS = 0, tX = 0;
                    int ds = 0;
                    // Over BLE the status is polled every tick and the returned values are
                    // discarded. timer_sub then runs with pre-registration turned off.
                    hPulGen.CheckExe(this, ref ds, ref tFRS, ref tTRS, ref tX, ref ExecCurData);
                    timer_sub(false);

                }
                else
                {
                    timer_sub(PreRegFlag);
                }

                if (TimerFlag != 10 || TimerFlag != MAX_LNG)
                {
                    // Arms the port-disconnect check in timer_sub for the next tick.
                    TimerFlag_port = 10;
                }

                //USB通信異常
                if ((uint)ftStatusG != (uint)FTDI.FT_STATUS.FT_OK)
                {
                    OnDevice = false;
                    ButtomTextUndo();
                    p_UsbState.Image = iml_flow.Images[6];
                    MessageBox.Show(mess_str[Lng, 0], "Error !!!");
                    ftStatusG = FTDI.FT_STATUS.FT_OK;
                }
            }
            else
            {
                // Without a device, any pending state is cancelled and the button text restored.
                Thread.Sleep(50);
                if (TimerFlag != 0)
                {
                    ButtomTextUndo();
                    TimerFlag = 0;
                }
            }
            //FlowChartをドラッグドロップするとき

            if (DragMode == 1)
            {
                int tmp = Environment.TickCount;
                // The drag becomes active only after MAX_LIMT ms. The cursor then reflects the
                // dragged tool type 0–4, and the type is saved in ToolSel_back[0].
                if (Tick + MAX_LIMT < tmp)
                {
                    switch (ToolSel[TagWork])
                    {
                        case 0:
                            this.Cursor = CR_REG;
                            break;
                        case 1:
                            this.Cursor = CR_JMP;
                            break;
                        case 2:
                            this.Cursor = CR_WAT;
                            break;
                        case 3:
                            this.Cursor = CR_PAT;
                            break;
                        case 4:
                            this.Cursor = CR_OTH;
                            break;
                        default:
                            break;

                    }
                    ToolSel_back[0] = ToolSel[TagWork];
                    DragMode = 2;

                    SetSelectColor();

                }
            }
            else if (DragMode == 2)
            {
                //カーソル　を移動させたとき、自動スクロールは出来ないか
                int tmp = Environment.TickCount;

                // Auto-scroll runs at most every 300 ms. It looks two rows ahead in the drag
                // direction, or one near the edge, and moves the current cell there only when that
                // row is off screen, which makes the grid scroll. For example, RowPre 8 and
                // RowWorks 10 in 30 rows give hgt 12.
                if (Tick + 300 < tmp)
                {
                    Tick = tmp;
                    int hgt = -1;
                    if (RowPre < RowWorks)
                    {
                        if (RowWorks + 2 <= FlowChart.Rows.Count - 1)
                            hgt = RowWorks + 2;
                        else if (RowWorks + 1 <= FlowChart.Rows.Count - 1)
                            hgt = RowWorks + 1;
                    }
                    else
                    {
                        if (RowWorks - 2 >= 0)
                            hgt = RowWorks - 2;
                        else if (RowWorks - 1 >= 0)
                            hgt = RowWorks - 1;
                    }
                    if (hgt >= 0)
                    {
                        if (!FlowChart.Rows[hgt].Displayed)
                        {
                            RowPre = RowWorks;
                            RowWorks = hgt;
                            FlowChart.CurrentCell = FlowChart[0, RowWorks];
                            FlowChart.ClearSelection();
                        }
                    }
                }
            }



            if (demon == 1)
            {
                // The timer is restarted before the deferred call, so ticks keep running while
                // bt_start_Click_sub waits.
                timer1.Start();
                TimerEnable = true;
                demon = 0;

                //緊急停止
                // Run after this tick returns: bt_start_Click_sub waits for the timer to take
                // TimerFlag 1001, which Mono's timer does not do while its own tick runs.
                BeginInvoke((Action)bt_start_Click_sub);
            }
            //ブレーキ強制停止後の終了メッセージ
            else if (demon == 2)
            {
                demon = 0;
                int DummyCh = 4;
                int dmp1 = 0, dmp2 = 0, dmp3 = 0;
                uint dmp4 = 0;

                // Reads the device's end status after a forced brake stop. The code in
                // ReadBuffer[1] selects the message.
                hPulGen.CheckExe(this, ref dmp1, ref dmp2, ref dmp3, ref DummyCh, ref dmp4);

                if (hPulGen.ReadBuffer[1] == 38)
                {
                    CustomMessageBox.Show(this, mess_str[Lng, 164], "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (hPulGen.ReadBuffer[1] == 0xFC)
                {
                    CustomMessageBox.Show(this, mess_str[Lng, 165], "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (hPulGen.ReadBuffer[1] == 0xFD)
                {
                    CustomMessageBox.Show(this, mess_str[Lng, 166], "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // 0xFC and 0xFD are tested first because 0xFC would otherwise match the 0xF1
                    // mask and 0xFD the 0xF2 mask. The masks are tried in order: 0xF6 gives 0xF6 &
                    // 0xF1 = 0xF0 (first warning), 0xF5 gives the second, and 0xF3 gives the
                    // third.
                    if ((hPulGen.ReadBuffer[1] & 0xF1) == 0xF0)
                    {
                        string dummy = mess_str[Lng, 171] + "\n\n";
                        dummy += mess_str[Lng, 170] + "\n\n";
                        dummy += mess_str[Lng, 174];
                        CustomMessageBox.Show(this, dummy, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if ((hPulGen.ReadBuffer[1] & 0xF2) == 0xF0)
                    {
                        string dummy = mess_str[Lng, 172] + "\n\n";
                        dummy += mess_str[Lng, 170] + "\n\n";
                        dummy += mess_str[Lng, 174];
                        CustomMessageBox.Show(this, dummy, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if ((hPulGen.ReadBuffer[1] & 0xF4) == 0xF0)
                    {
                        string dummy = mess_str[Lng, 173] + "\n\n";
                        dummy += mess_str[Lng, 170] + "\n\n";
                        dummy += mess_str[Lng, 174];
                        CustomMessageBox.Show(this, dummy, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        CustomMessageBox.Show(this, "Write failed.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            else if (demon >= 10)
            {

                timer1.Start();
                TimerEnable = true;

                // The step index comes from the tens digit, so demon 30 (or 35) gives HIk 2.
                // Check_MultipleOperation chooses between running a single step and testing a
                // multiple operation at RowIndexWork.
                int HIk = demon / 10 - 1;
                demon = 0;
                // Run after this tick returns, as for demon 1: the step waits for the timer to take
                // TimerFlag 1001.
                if (!Check_MultipleOperation(HIk))
                {
                    BeginInvoke((Action)(() => b_go_Click_sub(HIk)));
                }
                else
                {
                    if (hMSP != null)
                        hMSP.GoFlag = true;
                    BeginInvoke((Action)(() => TestOf_MultipleOperation(HIk, RowIndexWork)));
                }

            }

            //BLEモード解除時にデバイスインスタンス文字列か消された、デバイス選択から抜けた
            if (BLE_Stage == 11 && !clsBLE.isBleFind && FTDI_on)
            {
                // The BLE connection was dropped, so the form returns to a state where USB
                // hardware can be chosen again and reports the error.
                BLE_Stage = 0;
                FTDI_on = false;
                FTDI_on = false;
                OnDevice = false;
                cb_SelHardWare.Enabled = true;
                p_UsbState.Image = iml_flow.Images[6];

                MessageBox.Show(mess_str[Lng, 81], "Error");
            }

            timer1.Start();
            TimerEnable = true;
        }

    }

}
