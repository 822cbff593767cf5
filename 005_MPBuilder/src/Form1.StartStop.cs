/*
 * Runs and stops a pulse-generator sequence built in the flowchart grid, and reads a saved
 * sequence file back into the per-step arrays. StartSequence writes the chart out with Flow_Start,
 * picks a log file, saves a work copy and then either runs it on the PC through RunCommand or
 * transfers it with CollectData and spins until the board side sets WifiStart below zero. The stop
 * handlers only raise flags (FlowStop, StepFlag, WifiStart, TimerFlag) that the running loops
 * poll. Loading is line-driven: the caller feeds one line at a time to LoadFlowData or
 * LoadMultiData, and the ref counters passed in (stage, GetAxis, top, BlockCnt and the like) carry
 * the parser's position between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Culc_PCL;
using System.IO;
using System.Threading;
using System.Text;
using System.Diagnostics;
using System.Linq;
using FTD2XX_NET;

namespace MP_Builder
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Directory that the work copy work.pcl is saved into before each run.
        /// </summary>
        public string CurDir;                                            //カレントディレクトリ
        public accessPulseGenelator hPulGen;                             //パルスジェネレータアクセス用クラスのハンドル  
        /// <summary>
        /// Written as the first command word of a marker block made by InsertMarkerSet.
        /// </summary>
        const int BackMax = 1024;                                        //最大行数
        /// <summary>
        /// Reused for two things: the TimerFlag value set by a forced stop, and the index just past
        /// the 12-character "# Comment : " prefix where the comment line count starts.
        /// </summary>
        const int RENV2 = 12;
        /// <summary>
        /// Number of entries in the DevKind table in CheckDeviceName, so that loop checks all of
        /// them.
        /// </summary>
        const int RENV3 = 13;
        const int FlowH = 40;                                            //以下動作やり直しのため
        /// <summary>
        /// Row that DrawText draws into; InsertMarkerSet points it at the new row for one call and
        /// then restores it.
        /// </summary>
        int RowIndexWork;
        /// <summary>
        /// First index into mess_str and butt_str, selecting the language of the text shown.
        /// </summary>
        public int Lng;
        /// <summary>
        /// 0 while a run starts, 1 when Start is pressed while the step menu item is disabled, 2
        /// after either stop button.
        /// </summary>
        int StepFlag;
        StreamWriter LogWriter;
        private MenuStrip menuStrip1;
        private Panel p_properties;
        private ImageList iml_flow;
        private Panel p_menu;
        private Button bt_FStop;
        private ColumnHeader mess;
        private DataGridViewTextBoxColumn Comment;
        private ToolStripMenuItem startSToolStripMenuItem;
        private ToolStripMenuItem fstopPToolStripMenuItem;
        private Button bt_HardSet;
        public DataGridView FlowChart;
        private Label l_OpeningMessage;
        public ToolStripMenuItem UsePreregister;
        private Label l_limit;
        public ToolStripMenuItem DoNotHighlight;
        public Button bt_start;
        public Button bt_stop;
        public ToolStripMenuItem stepExeToolStripMenuItem;
        /// <summary>
        /// Stopped while a board-side run is awaited and started again once WifiStart has dropped
        /// below zero.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private Label l_DevSelNum;
        //プログラムを実行する
        private void StartSequence(int StartFrow)
        {
            // A chart with fewer than four rows is treated as empty and nothing runs.
            if (FlowChart.Rows.Count < 4)
                return;
            OneSetExeFirst = true;

            int LogOff = 0;
            int WorkNow = 0;
            AloneExe = false;
            OrgAnalysisFlag = false;
            PortOutputChangeFlag = false;
            if (stepExeToolStripMenuItem.Enabled == true)                               //ステップ動作禁止のチェック
            {
                AllReadUsb();                                                           //ポートリード　バックグラウンドで動かしているが念の為
                StepFlag = 0;
                this.Focus();
                bool StartSw = false;
                // MultipleOperationsAlone is one-shot: when set, Flow_Start is skipped so StartSw
                // stays false and LogOff stays 0, and it is cleared at once for the next call.
                if (MultipleOperationsAlone == false)
                {
                    StartSw = Flow_Start(ref LogOff, ref WorkNow);                          //フローチャートの内容をファイルに書き出し
                }
                MultipleOperationsAlone = false;
                DialogResult res;
                if (StartSw == true)
                {
                    // Closes a log left open by the previous run before a new log name is chosen.
                    if (LogWriter != null)
                    {
                        LogWriter.Close();
                        LogWriter.Dispose();
                    }
                    // Repeats until CheckLogFileName accepts a name or the user answers Yes; each
                    // No shows the rejected name and asks again. Answering Yes leaves LogWriterF
                    // false, which raises LogOff below and skips the run.
                    do
                    {
                        string str = "";
                        LogWriterF = CheckLogFileName(ref str);
                        if (LogWriterF == true) break;
                        res = MessageBox.Show(mess_str[Lng, 56] + str + mess_str[Lng, 57] + "\n\n" + mess_str[Lng, 58], "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                        if (res == DialogResult.No)
                            MessageBox.Show(mess_str[Lng, 59] + "\n\n  『 " + str + " 』", "Message");
                    } while (res == DialogResult.No);
                    if (LogWriterF == false)
                        LogOff++;

                }
                WaitCounts = 0;
                // Any nonzero LogOff, whether set by Flow_Start or by the log step above, ends the
                // call with no run and the buttons left as they were.
                if (LogOff == 0)
                {
                    int SaveModify;
                    if (WorkNow != 0)                                           //稼動中だったら動作確認をする
                    {
                        DialogResult result = MessageBox.Show(mess_str[Lng, 28], mess_str[Lng, 29], MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                        // Declining jumps to EndParts2, so no work copy is saved and no button
                        // changes.
                        if (result == DialogResult.No)
                            goto EndParts2;
                    }
                    SaveModify = ModifyF;           //変数を保存しておいて、セーブしているけど、変更ありにしたくないのでセーブ前に状態を戻す
                    SaveFile(CurDir + "\\work.pcl");
                    ModifyF = SaveModify;
                    // work.txt has no directory, so it lands in the process working directory, not
                    // CurDir, and holds one Shift-JIS line with the loaded file name.
                    StreamWriter streamWriter = new StreamWriter("work.txt", false, Encoding.GetEncoding("shift_jis"));
                    streamWriter.WriteLine(PclFileName);
                    streamWriter.Close();
                    streamWriter.Dispose();
                    // Waits until another handler changes TimerFlag from 1001; DoEvents keeps the
                    // message loop running so that can happen, and the UI is locked only after the
                    // wait ends.
                    TimerFlag = 1001;
                    while (TimerFlag == 1001)
                    {
                        Application.DoEvents();
                    }
                    bt_stop.Enabled = true;                                             //停止ボタン使用可
                    bt_FStop.Enabled = true;
                    fstopPToolStripMenuItem.Enabled = true;
                    FlowChart.Enabled = false;                                          //フローチャートのデータエリアを使用不可
                    if (stepExeToolStripMenuItem.Checked == true)                       //ステップ動作中ならボタンの表示を変更する
                        bt_start.Text = butt_str[Lng, 4];
                    bt_HardSet.Enabled = false;
                    bt_start.Enabled = false;
                    startSToolStripMenuItem.Enabled = false;
                    stepExeToolStripMenuItem.Enabled = false;
                    CheckWindowsEvent();
                    // Hides the current tab page and shows page 5 for the run.
                    ChangeTabPageVisible(NowTab, false);
                    NowTab = 5;
                    ChangeTabPageVisible(NowTab, true);
                    ToolBox_On();
                    // Bus types below 100 run from the PC unless the Wi-Fi, preregister and
                    // do-not-highlight options are all on; bus types of 100 and above always go
                    // through the board-side path below.
                    if (hPulGen.BusType < 100)
                    {
                        if ((Wifi_on == true && UsePreregister.Checked == true) && DoNotHighlight.Checked == true)
                        {
                            //ここに入ってくるのは delemiterブロックを使用しないという選択肢を選んだ時だけ
                            //ここでは、バックグランドで実行する事無く、すべてのデータを取り込んでから実行する
                            DataPoint = 0;
                            // A nonzero result from CollectData means the transfer failed; the
                            // buttons are put back and the run is dropped.
                            int trans_err = CollectData();
                            if (trans_err != 0)
                            {
                                MessageBox.Show("Wifi transfer failed", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                bt_HardSet.Enabled = true;
                                bt_start.Enabled = true;            //スタートボタン使用可
                                bt_stop.Enabled = false;            //停止ボタン使用不可
                                bt_FStop.Enabled = false;
                                Last_startClick();
                            }
                            else
                            {
                                // Hands the start row to the board-side run before WifiStart 1
                                // starts it.
                                StartFrowWifi = StartFrow;
                                ThreadRunning = true;
                                WifiStart = 1;
                                timer1.Stop();
                                int cnt2 = 0;
                                // Spins until WifiStart drops below zero, calling DoEvents only
                                // once in every 1001 passes so the stop buttons can still set
                                // WifiStart to 2.
                                while (WifiStart > -1)
                                {
                                    cnt2++;
                                    if (cnt2 > 1000)
                                    {
                                        Application.DoEvents();
                                        cnt2 = 0;
                                    }
                                }
                                // Runs only after the board-side run has ended, and before the
                                // timer is started again.
                                UndoPulseGenelatorSub();
                                timer1.Start();
                                Last_startClick();

                            }

                        }
                        else
                        {
                            // RunCommand returns when the local run ends, so Last_startClick
                            // follows it directly.
                            RunCommand(StartFrow);
                            Last_startClick();
                        }
                    }
                    else
                    {
                        // Clears the preselected tag and the Excel-log flag before this path
                        // collects the data.
                        Pre_seltag = -1;
                        Log4ExcelWriterF = false;
                        DataPoint = 0;
                        int trans_err = CollectData();
                        if (trans_err != 0)
                        {
                            MessageBox.Show("Data transfer failed", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            bt_HardSet.Enabled = true;
                            bt_start.Enabled = true;            //スタートボタン使用可
                            bt_stop.Enabled = false;            //停止ボタン使用不可
                            bt_FStop.Enabled = false;
                            Last_startClick();
                        }
                        else
                        {
                            StartFrowWifi = StartFrow;
                            ThreadRunning = true;
                            WifiStart = 1;
                            timer1.Stop();
                            int cnt2 = 0;
                            while (WifiStart > -1)
                            {
                                cnt2++;
                                if (cnt2 > 1000)
                                {
                                    Application.DoEvents();
                                    cnt2 = 0;
                                }
                            }
                            UndoPulseGenelatorSub();
                            timer1.Start();
                            Last_startClick();
                            // Origin-analysis errors gathered during the run are shown once;
                            // ErrOrgNum is then set to -1 before the Excel output is written.
                            if (ErrOrgNum > 0)
                            {
                                DispOrgCheckErr();
                                ErrOrgNum = -1;
                            }
                            OutPut_Org_Excel();
                        }

                    }
                }
            EndParts2:
                WorkNow = 0;
            }
            else
            {
                // Reached when the step menu item is disabled, which the branch above does once a
                // run starts; nothing runs here, only StepFlag is set to 1.
                StepFlag = 1;
            }
        }

        /// <summary>
        /// Clears the wait, sensor and fast-stop state before any check, so those resets happen
        /// even when the start is refused.
        /// </summary>
        private void bt_start_Click(object sender, EventArgs e)
        {
            PureWaitOnly = 0;
            FStopCnt = 0;
            SetPreregMessage();
            ClearWaitBuff();
            SensorFlagClear();
            // A yellow device-count label marks a start with no device, and the run is refused
            // with an error box.
            if (l_DevSelNum.ForeColor == Color.Yellow)                                          //デバイス無しで起動した場合
            {
                CustomMessageBox.Show(this, mess_str[Lng, 158], "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            else if (BLE_Stage == 11 && BreakWifi == 0)
            {
                // With BLE_Stage 11 and BreakWifi 0 the start does not run here; only demon is set
                // to 1.
                demon = 1;
            }
            else
            {
                bt_start_Click_sub();
            }
        }
        /// <summary>
        /// Does nothing unless NextStepActive is true. BreakWifi 0 runs the whole chart from row 0;
        /// otherwise Start is disabled and WifiStart is set to 3.
        /// </summary>
        private void bt_start_Click_sub()
        {
            if (NextStepActive == true)
            {
                if (BreakWifi == 0)
                    StartSequence(0);
                else
                {
                    bt_start.Enabled = false;
                    WifiStart = 3;
                    Application.DoEvents();
                }
            }
        }
        private void bt_stop_Click(object sender, EventArgs e)
        {
            FlowStop = true;                //シーケンスプログラムの停止
            StepFlag = 2;                   //次のフロー無し
            // On Wi-Fi or BLE a run on the board side (WifiStart above -1) stops on WifiStart 2.
            // FlowStop alone only stops the local loop, which a run from the PC is.
            if ((Wifi_on == true || BLE_Stage == 11) && WifiStart > -1) WifiStart = 2;
        }
        /// <summary>
        /// Like the Stop button, but it also counts presses in FStopCnt, handles pending window
        /// events first and sets TimerFlag to RENV2.
        /// </summary>
        public void bt_FStop_sub()
        {
            FStopCnt++;
            CheckWindowsEvent();
            FlowStop = true;                //シーケンスプログラムの停止
            TimerFlag = RENV2;
            StepFlag = 2;                   //次のフロー無し
            if ((Wifi_on == true || BLE_Stage == 11) && WifiStart > -1) WifiStart = 2;
        }

        private void bt_FStop_Click(object sender, EventArgs e)
        {
            bt_FStop_sub();
        }

        //ファイルを文字ｒ列から整数値に変換
        private int GetNum(string str, ref int top)
        {
            int i;
            string buff;
            int num = 0;
            i = top;
            for (; i < str.Length; i++)
            {
                if (str[i] == ',')
                {
                    buff = str.Substring(top, i - top);
                    num = Convert.ToInt32(buff);
                    top = i + 1;
                    break;
                }
            }
            return num;
        }

        //ファイルを文字ｒ列からuint値に変換
        private uint GetNumUint(string str, ref int top)
        {
            int i;
            string buff;
            uint num = 0;
            i = top;
            for (; i < str.Length; i++)
            {
                if (str[i] == ',')
                {
                    buff = str.Substring(top, i - top);
                    long num2 = Convert.ToInt64(buff);
                    num = (uint)(num2);
                    top = i + 1;
                    break;
                }
            }
            return num;
        }

        //コミットブロックを挿入
        private int InsertMarkerSet(int InsPoint, int SpecifyTag, string str, string FileName)
        {
            int Work = RowIndexWork;
            Clear_DataStruct(SpecifyTag);                                           //データの初期化
            COMM[SpecifyTag, 0] = (ushort)BackMax;
            ToolSel[SpecifyTag] = 4;
            Comnt[SpecifyTag] = str + "[ " + FileName + " ]";
            Ignore[SpecifyTag] = false;
            Debug[SpecifyTag] = 0;
            // The image must be built before AddFlow and DrawText use it for the new row.
            GetImage(-1, 4, 0, 0);                                                 //イメージリストを呼び出し、指定を作成
            AddFlow(InsPoint = InsPoint + 1);                                                 //行を追加
                                                                                       //フローチャートのコントロール初期化
            FlowChart.Rows[InsPoint].Height = FlowH;
            FlowChart.Rows[InsPoint + 1].Height = 14;
            UseTagNumber[SpecifyTag] = true;                                       //フロー中で使用された事を記憶
            FlowChart[0, InsPoint].Tag = SpecifyTag;
            FlowChart[0, InsPoint + 1].Tag = -1;
            FlowChart[3, InsPoint].Value = Comnt[SpecifyTag];
            ErrorType[SpecifyTag] = 0;
            // DrawText draws into RowIndexWork, so the new row is set for that one call and the
            // saved row put back after it.
            RowIndexWork = InsPoint;
            DrawText("No operation", "", 0, Brushes.Black, iml_flow, 1, 70, 15, FlowH);
            RowIndexWork = Work;
            return InsPoint = InsPoint + 1;
        }

        //ターゲット名を入力文字列から切り出す
        private void GetTarget(ref string str)
        {
            string strs = "";
            for (int i = 22; i < str.Length; i++)
            {
                strs += str[i];
            }
            str = strs;
        }

        //ファイル名からハード名を検索し選択中のハードと一致するかを確認する。
        private int CheckHardName(ref string FileWareName, string SelHardName, int SelHardNum)
        {
            int SelHardOrFileNum = -1;
            if (FileWareName == SelHardName)
            {
                SelHardOrFileNum = SelHardNum;
            }
            else
            {
                // USER-EV, OTH_hard, BLE_PSPC4 and PSPC4_Wifi accept each other's files.
                // PSPC4-FPGA(SPI) accepts all four, but none of them accepts an FPGA(SPI) file, so
                // selected PSPC4_Wifi with an FPGA(SPI) file returns -1.
                if (SelHardName == "PSPC4-USER-EV" && (FileWareName == OTH_hard ||
                                                        FileWareName == BLE_PSPC4 ||
                                                        FileWareName == "PSPC4_Wifi"
                                    ))
                {
                    FileWareName = SelHardName;
                    SelHardOrFileNum = SelHardNum;
                }
                if (SelHardName == OTH_hard && (FileWareName == "PSPC4-USER-EV" ||
                                                        FileWareName == BLE_PSPC4 ||
                                                        FileWareName == "PSPC4_Wifi"
                                    ))
                {
                    FileWareName = SelHardName;
                    SelHardOrFileNum = SelHardNum;
                }

                if (SelHardName == BLE_PSPC4  && (FileWareName == "PSPC4-USER-EV" ||
                                                        FileWareName == OTH_hard ||
                                                        FileWareName == "PSPC4_Wifi"
                                    ))
                {
                    FileWareName = SelHardName;
                    SelHardOrFileNum = SelHardNum;
                }
                if (SelHardName == "PSPC4_Wifi" && (FileWareName == OTH_hard ||
                                                        FileWareName == BLE_PSPC4 ||
                                                        FileWareName == "PSPC4-USER-EV"
                                    ))
                {
                    FileWareName = SelHardName;
                    SelHardOrFileNum = SelHardNum;
                }
                if (SelHardName == "PSPC4-FPGA(SPI)" && (FileWareName == OTH_hard ||
                                                        FileWareName == "PSPC4_Wifi" ||
                                                        FileWareName == BLE_PSPC4 ||
                                                        FileWareName == "PSPC4-USER-EV"
                                    ))
                {
                    FileWareName = SelHardName;
                    SelHardOrFileNum = SelHardNum;
                }
            }
            return SelHardOrFileNum;
        }

        //ファイルオープンモードの切替え
        private void FileLoadMode(bool SetBool, string mess)
        {
            if (SetBool == false)
            {
                //ファイルを開いている最中には選択項目をdisableする
                l_OpeningMessage.ForeColor = Color.Red;
                l_OpeningMessage.Visible = true;
                l_OpeningMessage.BackColor = Color.Azure;
                l_OpeningMessage.BorderStyle = BorderStyle.FixedSingle;
                l_OpeningMessage.Text = mess;
            }
            else
            {
                l_OpeningMessage.ForeColor = Color.LightBlue;

                l_OpeningMessage.Visible = false;
                l_OpeningMessage.BackColor = SystemColors.Control;
                l_OpeningMessage.BorderStyle = BorderStyle.None;
                l_OpeningMessage.Text = "ターゲットを選択してください";
            }
            p_menu.Enabled = SetBool;
            bt_HardSet.Enabled = SetBool;
            p_properties.Enabled = SetBool;
            l_limit.Enabled = SetBool;
            menuStrip1.Enabled = SetBool;
            // Repaints at once, since the load that follows runs on the UI thread.
            Application.DoEvents();
        }

        // Kept from one line of a comment to the next: the break to put before it ("" before the
        // first, set when the label lines of a step are read).
        string str2 = "";

        //動作プログラムをファイルからロード
        private int LoadFlowData(int offset, string str, ref int Lines, ref int WkLines, ref int stage, ref int top, ref string ErrStr, ref int GetAxis, int AddOfs, ref int AcDcType_Sub, ref bool Katamuki_Sub, ref int LogComment, ref int BlockCnt, ref int ReadLineCnt, StreamReader reader)
        {
            if (str.Contains("Multiple Operation Data"))
            {
                BlockCnt = 0;
                return 1;
            }
            // The trailing comma ends the last field for GetNum, keeps str non-empty so str[0] is
            // valid even on a blank line, and is removed again by each Substring(0, Length - 1).
            str += ",";
            if (str[0] == '#')
            {
                if (stage == 0)
                {
                    if (str.Contains("ignore") == true)
                    {
                        Ignore[WkLines] = true;
                    }
                    else
                        Ignore[WkLines] = false;
                    // Only lines that contain "berak" set Debug to 1; nothing here clears it.
                    if (str.Contains("berak") == true)
                    {
                        Debug[WkLines] = 1;
                    }
                }
                else if (stage == 6)
                {
                    // The line count starts after the 12-character prefix, so "# Comment : 2" sets
                    // LogComment 2 and empties the comment before lines are added. Any other #
                    // line in stage 6 sets LogComment 1.
                    if (str.Contains("# Comment : ") == true)
                    {
                        int cnt = RENV2;
                        LogComment = GetNum(str, ref cnt);
                        Comnt[WkLines] = "";
                    }
                    else
                        LogComment = 1;
                }
            }
            else if (stage == 0)
            {
                top = 0;
                ErrStr = mess_str[Lng, 4];
                // Each word is truncated to ushort, so values above 65535 wrap.
                COMM[WkLines, 0] = (ushort)GetNum(str, ref top);
                COMM[WkLines, 1] = (ushort)GetNum(str, ref top);
                COMM[WkLines, 2] = (ushort)GetNum(str, ref top);
                COMM[WkLines, 3] = (ushort)GetNum(str, ref top);
                // A block with command 0 and a 1 in word 3 gets a running block number instead, so
                // such steps become 1, 2, 3 in file order.
                if (COMM[WkLines, 0] == 0 && COMM[WkLines, 3] == 1)
                {
                    COMM[WkLines, 3] = (ushort)(++BlockCnt);
                }
                stage = 1;
                ErrStr = mess_str[Lng, 5];
            }
            else if (stage == 1)
            {
                // Clearing str2 here means the first comment line of the step is not preceded by a
                // line break.
                str2 = "";
                if (str[0] == ',' && str.Length == 1)
                    LABEL_S[WkLines] = str2;
                else
                    LABEL_S[WkLines] = str.Substring(0, str.Length - 1);
                ErrStr = mess_str[Lng, 6];
                stage = 2;
            }
            else if (stage == 2)
            {
                str2 = "";
                if (str[0] == ',' && str.Length == 1)
                    LABEL_J[WkLines] = str2;
                else
                    LABEL_J[WkLines] = str.Substring(0, str.Length - 1);
                stage = 3;
            }
            else if (stage == 3)
            {
                top = 0;
                ErrStr = mess_str[Lng, 7];
                ErrStr += "  :  Line = " + ReadLineCnt.ToString();
                // On FMC32 hardware this line only says whether the step uses an axis (a leading S
                // means none), and the axis data is the next line of the file.
                if (HARD_NAME[HardNum].Contains("FMC32"))
                {
                    if (str[0] == 'S')
                        AxisUse[WkLines] = 0;
                    else
                        AxisUse[WkLines] = 1;
                    str = ReadLineFromFile(reader, ref ReadLineCnt);
                    str += ",";
                }
                if (GetAxis < hPulGen.AxisConts)
                {
                    // The first field on axis 0 is the tool type; on other axes it is the axis-use
                    // mask. Only tools 2 and 3 keep a mask; tool 2 with mask 0 becomes 15, all
                    // four axis bits set.
                    if (GetAxis == 0)
                    {
                        ToolSel[WkLines] = GetNum(str, ref top);
                        if (ToolSel[WkLines] == 3 || ToolSel[WkLines] == 2)
                        {
                            if (!HARD_NAME[HardNum].Contains("FMC32"))
                                AxisUse[WkLines] = AxisUse_set;
                            if (ToolSel[WkLines] == 2 && AxisUse[WkLines] == 0)
                                AxisUse[WkLines] = 0;
                        }
                        else
                            AxisUse[WkLines] = 0;
                    }
                    else
                    {
                        AxisUse[WkLines] = GetNum(str, ref top);
                        if (ToolSel[WkLines] != 3 && ToolSel[WkLines] != 2)
                            AxisUse[WkLines] = 0;
                        if (ToolSel[WkLines] == 2 && AxisUse[WkLines] == 0)
                            AxisUse[WkLines] = 15;
                    }

                    PTMODE[WkLines, GetAxis] = GetNum(str, ref top);
                    pulse_cw[WkLines, GetAxis] = GetNum(str, ref top);
                    OPMODE[WkLines, GetAxis] = GetNum(str, ref top);

                    //コマンドテキストボックスに値がセットされるのでコマンドのチェックをする
                    SelTag = WkLines;
                    hPulGen.SelAxis = GetAxis;
                    // Tests the current axis's bit in the mask; with mask 5 (binary 0101) axes 0
                    // and 2 get their operation-mode box set and axes 1 and 3 do not.
                    int ii = 1 << GetAxis;
                    if ((AxisUse[WkLines] & ii) != 0)
                        SetIndex_cb_OpeMode(WkLines, GetAxis);

                    GetAxis++;
                    if (GetAxis == hPulGen.AxisConts)
                    {
                        GetAxis = 0;
                        stage = 4;
                    }
                }
            }
            else if (stage == 4)
            {
                top = 0;
                ErrStr = mess_str[Lng, 8];
                if (GetAxis < hPulGen.AxisConts)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        PCL_SET_D[WkLines, GetAxis, i] = GetNumUint(str, ref top);
                    }

                    GetAxis++;
                    if (GetAxis == hPulGen.AxisConts)
                    {
                        // Slots from AxisConts up to 3 get their defaults; with 2 axes PclSetIni
                        // runs for axes 2 and 3.
                        for (int i = GetAxis; i < 4; i++)
                        {
                            PclSetIni(WkLines, i);
                        }
                        GetAxis = 0;
                        stage = 5;
                    }
                }
            }
            else if (stage == 5)
            {
                top = 0;
                ErrStr = mess_str[Lng, 9];
                if (GetAxis < hPulGen.AxisConts)
                {
                    // Fifteen register words per axis, read by the same comma walk as stage 4.
                    for (int i = 0; i < 15;i++)
                    {
                        PCL_REG_D[WkLines, GetAxis, i] = GetNumUint(str, ref top);
                    }

                    GetAxis++;
                    if (GetAxis == hPulGen.AxisConts)
                    {
                        GetAxis = 0;
                        stage = 6;
                    }
                }
            }
            else if (stage == 6)
            {
                if (str[0] == ',' && str.Length == 1)
                    Comnt[WkLines] = Comnt[WkLines] + str2;
                else
                    Comnt[WkLines] = Comnt[WkLines] + str2 + str.Substring(0, str.Length - 1);
                // Later lines are joined with this break, so comment lines "a" and "b" give "a\r
                // \nb".
                str2 = "\r \n";
                LogComment--;
                if (LogComment <= 0)
                {
                    stage = 7;                          //編集の残りの行を読み込み
                }
            }
            else
            {
                // Characters 5 to 9 hold the step number and must equal Lines; a match starts a
                // new step at stage 0, stored at index Lines + offset + AddOfs.
                if (str[0] == 'L' && str[1] == 'I' && str[2] == 'N' && str[3] == 'E')
                {
                    //■スライス(上位桁を除く)・・Length-->5  行削除は空行になるだけ 対象が半角スペースで置き換わるのを厳密に見る場合には
                    //【 System.Text.RegularExpressions.RegexOptions option = RegexOptions.IgnoreCase; 】を使って判定してください s2
                    string str2s = str.Substring(5, 5);
                    if (Convert.ToInt32(str2s) == Lines)
                    {
                        stage = 0;
                        WkLines = Lines + offset + AddOfs;
                        Lines++;
                    }
                    else
                    {
                        //ファイルロードメッセージなし
                        VariableClear();
                        FlowChart_init();
                        CustomMessageBox.Show(this, mess_str[Lng, 2], "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Lines = 0;
                        return -1;
                    }
                }
                else if (str.Contains("Designation"))
                {
                    if (str.Contains("Milli"))
                        AcDcType_Sub = 0;
                    else
                        AcDcType_Sub = 1;
                    SetDesignation();
                }
                else if (str.Contains("Slope"))
                {
                    // Only sets the flag; a Slope line without "On" leaves it as passed in.
                    if (str.Contains("On"))
                        Katamuki_Sub = true;
                }
                else if (str.Contains("Tolerance range for origin analysis"))
                {
                    string number = "";
                    bool NumberPicFlag = false;
                    // Takes the text after '=' up to the added comma, skipping the one character
                    // right after '='; "... = 25" gives 25. Text that does not parse leaves the
                    // tolerance unchanged.
                    for(int i = 0; i < str.Length - 1; i++)
                    {
                        if(NumberPicFlag)
                        {
                            number += str[i];
                        }
                        else if(str[i] == '=')
                        {
                            i++;
                            NumberPicFlag = true;
                        }
                    }
                    if(NumberPicFlag)
                    {
                        int num = 0;
                        if (int.TryParse(number, out num))
                        {
                            Set_cm_Tolerance(num);
                        }
                    }
                }
                else if (str.Contains("Timeup value for origin analysis"))
                {
                    string number = "";
                    bool NumberPicFlag = false;
                    for (int i = 0; i < str.Length - 1; i++)
                    {
                        if (NumberPicFlag)
                        {
                            number += str[i];
                        }
                        else if (str[i] == '=')
                        {
                            i++;
                            NumberPicFlag = true;
                        }
                    }
                    // With no '=' the timeout is 10; text that does not parse makes TryParse set
                    // num to 0, and 0 is applied.
                    int num = 10;
                    if (NumberPicFlag)
                    {
                        int.TryParse(number, out num);
                    }
                    Set_cm_Timeup(num);
                }
                else
                {
                    // Only a load at offset 0 changes these menu options. Any other line of 28 or
                    // more characters, comma included, also reaches here and clears both unless it
                    // starts UsePreReg or has V at index 22.
                    if (offset == 0)
                    {
                        if (str.Length >= 28)
                        {
                            if (str[0] == 'U' && str[1] == 's' && str[2] == 'e' && str[3] == 'P' && str[4] == 'r' && str[5] == 'e' && str[6] == 'R' && str[7] == 'e' && str[8] == 'g')
                            {
                                UsePreregister.Checked = true;
                            }
                            else
                                UsePreregister.Checked = false;
                            if (str[22] == 'V')
                            {
                                DoNotHighlight.Checked = true;
                            }
                            else
                                DoNotHighlight.Checked = false;
                        }
                    }
                }
            }
            return 0;
        }

        //マルチ動作をファイルからロード
        private void LoadMultiData(string str, ref int stage, ref int num, ref int BlockCnt, ref int cnt, ref int MaxTimeSub, ref string ErrStr, ref int ReadLineCnt, StreamReader reader)
        {
            if (stage == 1)
            {
                // In stage 1 each point takes two lines, time then value, so the second is read
                // from the reader here; a line starting with '-' is left for the marker checks
                // below.
                if (str[0] != '-')
                {
                    PointValue[BlockCnt, num, cnt, 0] = int.Parse(str);
                    PointValue[BlockCnt, num, cnt, 1] = int.Parse(ReadLineFromFile(reader, ref ReadLineCnt));

                    cnt++;
                }
            }
            if (str.Contains("-- Axis information start"))                                              //ブロックでの使用軸情報
            {
                ErrStr = mess_str[Lng, 84];
                // The next two lines are read as the block's axis word and axis-use mask.
                UseAxis_D[BlockCnt] = int.Parse(ReadLineFromFile(reader, ref ReadLineCnt));
                UseAxisInfo_D[BlockCnt] = int.Parse(ReadLineFromFile(reader, ref ReadLineCnt));
                UseBlockNumber[BlockCnt] = true;        //当該LINEの使用状態の記憶
                MaxTimeSub = 0;
            }
            else if (str.Contains("-- Axis information end"))
            {
                MaxTime_D[BlockCnt] = MaxTimeSub;
                num = 0;
                //特別処理開始：未使用軸に0秒を一つだけ置く
                for (int i = 0, jj = 1; i < 4; i++, jj <<= 1)
                {
                    // Each axis whose bit is clear in the mask gets two points, (0, 0) and (100,
                    // 0); mask 3 (binary 0011) gives them to axes 2 and 3. BlockCnt then moves to
                    // the next block.
                    if ((UseAxisInfo_D[BlockCnt] & jj) == 0)
                    {
                        InBlockCnt[BlockCnt, i] = 2;
                        PointValue[BlockCnt, i, 0, 0] = 0;
                        PointValue[BlockCnt, i, 0, 1] = 0;
                        PointValue[BlockCnt, i, 1, 0] = 100;
                        PointValue[BlockCnt, i, 1, 1] = 0;
                    }
                }
                //特別処理終了
                BlockCnt++;
            }
            else if (str.Contains("-axis"))                                         //ブロックでの各軸データ
            {
                ErrStr = mess_str[Lng, 84];
                num = int.Parse(ReadLineFromFile(reader, ref ReadLineCnt));
                cnt = 0;
                stage = 1;
            }
            else if (str.Contains("-- end data axis-"))
            {
                // Stores the point count and raises MaxTimeSub to the time of the axis's last
                // point, which becomes the block's MaxTime_D at the end marker.
                if (stage == 1)
                {
                    InBlockCnt[BlockCnt, num] = cnt;        //点数
                    stage = 0;
                    if (MaxTimeSub < PointValue[BlockCnt, num, cnt - 1, 0])
                        MaxTimeSub = PointValue[BlockCnt, num, cnt - 1, 0];
                }
            }
        }

        /// <summary>
        /// Counts every line it reads, including look-ahead reads inside the parsers, so
        /// ReadLineCnt matches the line number used in error text.
        /// </summary>
        private string ReadLineFromFile(StreamReader reader, ref int cnt)
        {
            cnt++;
            return reader.ReadLine();
        }

        /// <summary>
        /// True when both names contain the same device-family entry from DevKind, matched as a
        /// case-sensitive substring; "PCL6145-A" and "PCL6145" match, while "PCL6046" and
        /// "PCL6045BL" share no entry and do not.
        /// </summary>
        bool CheckDeviceName(string SelHard, string SelFile)
        {
            bool EqualCk = false;
            string[] DevKind = { "PSPC4", "PCL6115", "PCL6125", "PCL6145", "PCD4611", "PCD4621", "PCD4641", "PCD2112", "FMC32", "FMCC32", "PCL6045BL", "PCL6025B" , "PCL6046" };
            int i, loops = RENV3;
            for (i = 0; i < loops; i++)
            {
                if (SelHard.Contains(DevKind[i]) && SelFile.Contains(DevKind[i]))
                {
                    EqualCk = true;
                    break;
                }
            }
            return EqualCk;
        }
    }
}
