/*
 * Loads saved motion pattern files and hardware setting files into the form. LoadFile reads a
 * Shift_JIS pattern file, checks its device label against the selected hardware, and reads the
 * speed-limit header. It passes body lines to LoadFlowData and then LoadMultiData, and builds two
 * grid rows per loaded item, either replacing the chart (offset 0) or merging after markers at
 * PasteIndex. An embedded hardware section is parsed by LoadHardSet_sub from the same reader and
 * sets hst_read, which makes the next LoadHardSet call skip its own read once. LoadHardSet and
 * LoadHarhIni parse per-axis register defaults, command lists and port renames for hPulGen.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Media;
using Culc_PCL;
using FTD2XX_NET;

namespace MP_Builder
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns 0 on success, and -1 when the user cancels a device mismatch or an exception is
        /// raised while reading. Offset 0 replaces the whole chart; a positive offset merges the
        /// file's items into the open chart, with tag numbers placed after offset.
        /// </summary>
        private int LoadFile(string LoadFileName, int offset)
        {
            string str_buf = "";
            int i = 0;
            int j, k;
            int ErrorResult = 0;
            string lmess;
            int e;
            int err_Cnt = 0;
            string LoadDevice = "";
            // b1 is added to offset to get the first tag number: 0 on a full load and 1 on a
            // merge, so a merge at offset 40 numbers its items from 41.
            int b1 = 1;
            // Keeps the hardware index chosen before the load. On cancel it is put back into
            // HardNum, and a negative value makes the hardware be taken from the file.
            int OhkHardNum = -1;
            // Filled by LoadFlowData from the file and compared with AcDcType after the read.
            int Old_AcDcType = 0;
            bool OldViewKatamuki = false;
            double Ver_dou = double.Parse(Ver);
            // Passed by ref to every reader call, so all helpers share one running line counter.
            int line_count = 0;

            // Every exit path, including the cancel return, calls FileLoadMode(true, "") to undo
            // this.
            FileLoadMode(false, "Loading .....");
            if (hMSP != null) { hMSP.Close(); }
            ErrorResult = 0;
            OhkHardNum = HardNum;
            // A full load clears the previous pattern and the hardware selection; a merge keeps
            // both.
            if (offset == 0)
            {
                VariableClear();
                FlowChart_init();
                UsePreregister.Checked = false;
                DoNotHighlight.Checked = false;
                HardWareName = "";
                HardNum = -1;
                bt_HardSet.Enabled = false;
                b1 = 0;
            }
            LoadNow = true;
            LoadAnalysis = true;
            // lmess is the text shown if an exception is raised; the helpers receive it by ref and
            // may replace it.
            lmess = mess_str[Lng, 3] + " (" + LoadFileName + ")";
            // ProFlag is forced on for the load and restored from pfPermit on the cancel path,
            // after the read, and again after the catch.
            bool pfPermit = ProFlag;
            ProFlag = true;
            try
            {
                StreamReader fs = new StreamReader(LoadFileName, System.Text.Encoding.GetEncoding("shift_jis"));
                i = 0;
                j = 0;
                // i, j and k go to LoadFlowData by ref. After the read, i is used as the number of
                // loaded items, which decides below whether any rows are built.
                k = 7;
                // The first two header lines are read and discarded; only the third one is parsed.
                str_buf = ReadLineFromFile(fs, ref line_count);        //Software name &　Ver
                str_buf = ReadLineFromFile(fs, ref line_count);         //target
                str_buf = ReadLineFromFile(fs, ref line_count);         //#type
                // The third header line carries the device in the form "( for NAME )", as the save
                // writes it. For "( for PSPC4_I2C )", pos points at "for " and pos1 stops at the
                // blank before ')', which the copy loop below (l < pos1) leaves out.
                int pos = str_buf.IndexOf("for ") ;
                // If no ')' follows the name, pos1 stays 0, the copy loop does not run and
                // LoadDevice stays empty.
                int pos1 = 0;
                for (int l = pos + 4; l < str_buf.Length; l++)
                {
                   
                    if (str_buf[l] == ')')
                    {
                        pos1 = l - 1;
                        break;
                    }
                }
                for (int l = pos + 4; l < pos1; l++)
                {
                    LoadDevice += str_buf[l].ToString();
                }
                HardWareName = LoadDevice;             //Hardware label
                string errmess = "";
                // Three older device labels are folded into one current label so that they match
                // the hardware table.
                if (LoadDevice == "PSPC4_I2C") { HardWareName = "PSPC4-USER-EV"; }
                if (LoadDevice == "PSPC4-FPGA(SPI)") { HardWareName = "PSPC4-USER-EV"; }
                if (LoadDevice == "PSPC4-USER-EV (old)") { HardWareName = "PSPC4-USER-EV"; }
                if (offset == 0)
                {
                    int cs = 0;
                    string cs_str = "";
                    string csDevice = HardWareName;
                    // For a label containing BRILANIX_CustomOrder, one extra header line names the
                    // device variant, and csDevice becomes the name compared with the combo box.
                    if (HardWareName.Contains(BRILANIX_CustomOrder))
                    {
                        // This line is consumed here, so the limit scan below continues from the
                        // line after it.
                        string zaiko = ReadLineFromFile(fs, ref line_count);

                        // A line naming the board itself is used whole as the device name.
                        // Otherwise the first matching variant substring sets the code cs and a
                        // suffix; if none matches, cs stays 0 and csDevice keeps HardWareName.
                        if (zaiko.Contains("/PSPC4") != true)
                        {
                            if (zaiko.Contains("PCL6115")) { cs = RENV6; cs_str = "/PCL6115"; }
                            else if (zaiko.Contains("PCL6125")) { cs = 33; cs_str = "/PCL6125"; }
                            else if (zaiko.Contains("PCL6145")) { cs = 65; cs_str = "/PCL6145"; }
                            else if (zaiko.Contains("PCD2112")) { cs = RENV7; cs_str = "/PCD2112"; }
                            else if (zaiko.Contains("PCD4611")) { cs = 19; cs_str = "/PCD4611"; }            //ScrolW=19
                            else if (zaiko.Contains("PCD4621")) { cs = 35; cs_str = "/PCD4621"; }
                            else if (zaiko.Contains("PCD4641")) { cs = 67; cs_str = "/PCD4641"; }
                            if (cs > 0)
                            {
                                csDevice = BRILANIX_CustomOrder + cs_str;
                            }
                        }
                        else
                        {
                            csDevice = zaiko;
                        }
                    }

                    // Compares the combo selection with the file's device. An empty selection
                    // clears OhkHardNum, so the hardware comes from the file.
                    bool cds = CheckDeviceName(cb_SelHardWare.Text, csDevice);
                    if (cb_SelHardWare.Text == "") { OhkHardNum = -1; }
                    // The mismatch prompt appears only with FTDI_on. Without it, the saved index
                    // is dropped and the file's hardware name is always looked up.
                    if (FTDI_on == true)
                    {
                        if (cds != true)              //デバイスタイプをロードデータと比較
                        {
                            errmess = mess_str[Lng, 99];                   //確　認
                            errmess = errmess + "\n\n" + mess_str[Lng, 52] + "\n    " + cb_SelHardWare.Text;   //現在のHWSシリーズ
                            errmess = errmess + "\n\n" + mess_str[Lng, 53] + "\n    " + csDevice;      //ロードファイルのHWSシリーズ
                            errmess = errmess + "\n\n " + mess_str[Lng, 54];        //受け入れますか？
                            errmess = errmess + "\n\n\n " + mess_str[Lng, 175];        //デバイスタイプが異なるため、ロード出来ません
                            DialogResult ret1 = CustomMessageBox.Show(this, errmess, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Information);
                            // Cancel undoes the flags and hardware index set above and returns -1
                            // before any item is read; Retry carries on with the load.
                            if (ret1 == DialogResult.Cancel)
                            {
                                fs.Close();
                                fs.Dispose();
                                LoadNow = false;
                                LoadAnalysis = false;
                                ProFlag = pfPermit;
                                HardNum = OhkHardNum;
                                FileLoadMode(true, "");
                                return -1;
                            }
                        }
                    }
                    else if (FTDI_on != true)
                    {
                        OhkHardNum = -1;
                    }
                    // A file saved without hardware ends with an empty HardWareName instead of a
                    // table lookup.
                    if (HardWareName == "No_select")
                    {
                        HardWareName = "";
                        ChangeAxisConts(1, "");
                    }
                    else
                    {
                        // A valid OhkHardNum is kept as it is; otherwise the file's name is looked
                        // up in HARD_NAME. A name not found in the table leaves HardNum at -1 and
                        // the set button disabled.
                        while (true)
                        {
                            if (OhkHardNum < 0)
                            {
                                errmess = " " + HardWareName + "  " + mess_str[Lng, 23];      //は予約されていないHARDWAREです！
                                for (int m = 0; m < HardCnt; m++)
                                {
                                    if (HardWareName == HARD_NAME[m])
                                    {
                                        HardNum = m;
                                        cb_SelHardWare.SelectedIndex = HardNum;
                                        bt_HardSet.Enabled = true;
                                        // The axis count comes from OBROVIK_AX at the same index,
                                        // parsed as an integer.
                                        ChangeAxisConts(int.Parse(OBROVIK_AX[m]), HARD_NAME[m]);
                                        // Only when the extra header line matched a variant: the
                                        // device type, combo text and BLE_name follow that
                                        // variant, and the menu strings are rebuilt for it.
                                        if (cs > 0) {
                                            SelectDeviceType(cs);
                                            cb_SelHardWare.Text = csDevice;
                                            BLE_name = cs_str;
                                            ChangeMenuString(Lng);
                                             }
                                    }
                                }
                            }
                            else
                            {
                                HardNum = OhkHardNum;                              //success continue };
                                if (HardNum >= 0) { bt_HardSet.Enabled = true; }
                            }
                            // A second pass runs only when HardNum is still -1 while OhkHardNum is
                            // set and FTDI_on is off. It clears OhkHardNum so the name lookup
                            // runs; in every other case one pass ends the loop.
                            if (HardNum == -1 && OhkHardNum >= 0 && FTDI_on != true)
                            {
                                OhkHardNum = -1;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // A merge needs OhkHardNum to index HARD_NAME. When the file's name differs,
                    // CheckHardName decides HardNum and may rewrite HardWareName, which is passed
                    // by ref.
                    if (HardWareName != HARD_NAME[OhkHardNum])
                    {
                        errmess = mess_str[Lng, 52] + "\n    " + HARD_NAME[OhkHardNum];      //現在のHWSシリーズ
                        errmess = errmess + "\n\n" + mess_str[Lng, 53] + "\n    " + HardWareName;      //ロードファイルのHWSシリーズ
                        errmess = errmess + "\n\n " + mess_str[Lng, 54];        //受け入れますか？
                       
                       
                        HardNum = CheckHardName(ref HardWareName, HARD_NAME[OhkHardNum], OhkHardNum);
                        
                    }
                }

                // On a full load the speed limits reset to LinitDefo and are then read from the
                // header. A merge keeps the open pattern's limits and target name.
                if (offset == 0)
                {
                    LPsel = LinitDefo;
                    LLsel = LinitDefo;
                    // The scan starts with the third header line still in str_buf and stops at the
                    // header's fixed closing line. GetTarget rewrites str_buf through its ref
                    // parameter, and that result is taken as the value; a limit that is not an
                    // integer falls back to LinitDefo.
                    while (str_buf != "#  ELROVEX Co., Ltd.")
                    {
                        if (str_buf.Contains("Target name      = ")) { GetTarget(ref str_buf); LNsel = str_buf; }
                        if (str_buf.Contains("High speed limit = ")) { GetTarget(ref str_buf); if (int.TryParse(str_buf, out LPsel) == false) { LPsel = LinitDefo; } }
                        if (str_buf.Contains("Low speed limit  = ")) { GetTarget(ref str_buf); if (int.TryParse(str_buf, out LLsel) == false) { LLsel = LinitDefo; } }
                        str_buf = ReadLineFromFile(fs, ref line_count);
                    }
                }
                // On both load kinds, a high limit equal to LinitDefo also resets the target name
                // to LNselDefo_s.
                if (LPsel == LinitDefo) 
                { LNsel = LNselDefo_s; }                        //#  Defo initial

                e = 1;
                int LoadFlag = 0;
                int xeVer = 0;
                int xMultiVer = 0;
                int xLinitLow = 0;
                int xLinitHight = 0;
                int xUorR = 0;
                // Tolerance and time-up are reset to 0 and 10 before the body lines are read.
                Set_cm_Tolerance(0);
                Set_cm_Timeup(10);
                // Cleared here and set only if an embedded hardware section is parsed; a true
                // value makes LoadHardSet skip its own read once.
                hst_read = false;
                while ((str_buf = ReadLineFromFile(fs, ref line_count)) != null)      //ファイル最終行までループ
                {
                    // The embedded section is always the last part handled: its parser takes over
                    // the same reader, and this loop stops after it.
                    if (str_buf.Contains("Hardware setting information"))        //内部で初期化命令[Hardware setting information]を検出したら
                    {
                        hst_read = LoadHardSet_sub(fs, LoadFileName, true, false);  //データのロード処理を実行
                        break;
                    }
                    else if (LoadFlag == 0)
                    {
                        // LoadFlowData handles lines while LoadFlag is 0. A return of -1 stops the
                        // read, and any other non-zero value sends all following lines to
                        // LoadMultiData.
                        LoadFlag = LoadFlowData(offset, str_buf,
                                                ref i, ref j, ref k,
                                                ref err_Cnt, ref lmess, ref xeVer,
                                                b1, ref Old_AcDcType, ref OldViewKatamuki,
                                                ref e, ref xLinitLow, ref line_count, fs);
                        if (LoadFlag == -1) { break; }
                    }
                    else
                    {
                        LoadMultiData(str_buf, ref k, ref xMultiVer, ref xLinitLow,
                                                   ref xLinitHight, ref xUorR,
                                                   ref lmess, ref line_count, fs);
                    }
                }
                // Reached only when no exception was raised; the catch does its own cleanup.
                fs.Close();
                fs.Dispose();
                LoadNow = false;
                ProFlag = pfPermit;
            }
            catch (Exception)
            {
                // The failure path resets the chart, marks ToolSel[offset] as empty, shows lmess
                // and sets i to 0, so no rows are built below.
                VariableClear();
                FlowChart_init();
                ToolSel[offset] = -1;
                CustomMessageBox.Show(this, lmess, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                i = 0;
                ModifyF = 0;
                VariableClear();
                FlowChart_init();
                ErrorResult = -1;
                LoadNow = false;
            }

            // Repeated here so that the catch path also restores ProFlag.
            ProFlag = pfPermit;
            // Old_AcDcType holds the unit type read from the file. If it differs from the current
            // one, a merge is refused with a message and no rows are built; a full load adopts the
            // file's unit type.
            if (AcDcType != Old_AcDcType)
            {
                if (offset > 0)
                {
                    string mes = "加減速設定単位(ms or pulse)が異なるため、マージできません。";
                    if (Lng > 0)
                    {
                        mes = "Since the acceleration / deceleration setting units are different, they cannot be merged.";
                    }
                    CustomMessageBox.Show(this, mes, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    i = 0;
                }
                else
                {
                    AcDcType = Old_AcDcType;
                    SetDesignation();
                }
            }

            // Rows are built only when at least one item was read and the unit-type check above
            // did not reset i.
            if (i > 0)
            {
                if (offset == 0)             //先頭
                {
                    // k is the row after which the next item's pair of rows is inserted; a full
                    // load starts after row 1.
                    k = 1;
                }
                else
                {
                    // On a merge, an Insert= marker and an END= marker, both carrying the file
                    // name, wrap the new items. For offset 40 and 5 items, the markers are set
                    // with 40 and 40 + 5 + 1 = 46, the items take tags 41 to 45, and k starts at
                    // the returned PasteIndex so the rows go between the markers.
                    PasteIndex = InsertMarkerSet(PasteIndex, offset, "Insert=", Path.GetFileName(LoadFileName));
                    InsertMarkerSet(PasteIndex, offset + i + 1, "END=", Path.GetFileName(LoadFileName));
                    k = PasteIndex;
                    // Pending window messages are processed and the thread pauses 500 ms before
                    // the rows are built.
                    CheckWindowsEvent();
                    System.Threading.Thread.Sleep(500);
                }
                // j runs over the item tags, from offset + b1 up to offset + b1 + i - 1.
                j = offset + b1;
                for (int m = 0; m < i; m++, j++)           //ツールボタン個数分ループ
                {
                    // Two inserts at the same index give two new rows: k + 1 for the item and k +
                    // 2 for the 14-pixel spacer below it.
                    FlowChart.Rows.Insert(k + 1);
                    FlowChart.Rows.Insert(k + 1);
                    FlowChart.Rows[k + 1].Height = FlowH;
                    FlowChart.Rows[k + 2].Height = 14;
                    UseTagNumber[j] = true;
                    // Column 0 tags map a row back to its item; -1 marks a spacer row.
                    FlowChart[0, k + 1].Tag = j;
                    FlowChart[0, k + 2].Tag = -1;
                    ErrorType[j] = 0;
                    // SelTag and RowIndexWork name the item and the row that the register and
                    // drawing calls below act on.
                    SelTag = j;
                    RowIndexWork = k + 1;
                    // Registers are computed for each axis in turn, selecting that axis on hPulGen
                    // first.
                    for (int axisC = 0; axisC < hPulGen.AxisConts; axisC++)
                    {
                        hPulGen.SelAxis = axisC;
                        hPulGen.CulcRegs(this, SelTag);
                    }
                    PartsPlacement(ToolSel[j], SelTag);
                    // An item with no label gets the blank image in column 0; a labelled item is
                    // drawn and registered through InsLabel.
                    if (LABEL_S[j] == "")
                    {
                        FlowChart[0, k + 1].Value = iml_jmp.Images[2];
                    }
                    else
                    {
                        LabelTextDraw(LABEL_S[j]);
                        InsLabel(LABEL_S[j]);
                    }
                    // Tool type 1 draws its target text from LABEL_J. Other types get the vertical
                    // connector in the spacer row and a blank cell in column 2.
                    if (ToolSel[j] == 1)
                    {
                        BranchTextDraw(LABEL_J[j]);
                    }
                    else
                    {
                        FlowChart[1, k + 2].Value = iml_tate.Images[0];
                        FlowChart[2, k + 1].Value = iml_jmp.Images[2];
                    }
                    FlowChart[3, k + 1].Value = Comnt[j];
                    FlowChart[0, k + 2].Value = iml_jmp.Images[2];
                    FlowChart[2, k + 2].Value = iml_jmp.Images[2];
                    // Moves past the two rows just filled, so the next item goes below them.
                    k += 2;
                }
                // Recomputed from the tags now in use after the new items were added.
                NextTagNumber = GetNextTagNumber();
                if (offset == 0)
                {
                    // Only a full load renames the window after the file; a merge keeps the
                    // current title.
                    this.Text = "  Motion Pattern Builder      [" + Path.GetFileName(LoadFileName) + "]";
                    if (SpecialBus == "I2C")
                    {
                        this.Text = this.Text + "  ===== I2C bus selected =====";
                    }
                }
                RowIndexWork = 0;
            }
            else
            {
                // With nothing loaded, the slot at offset is marked -1.
                ToolSel[offset] = -1;
            }
            // Shared cleanup for every path that reaches this point, whether the load succeeded or
            // not.
            FlowChart.CurrentCell = null;
            lv_Message.Items.Clear();
            TabViewCont(5, -1);
            FileLoadMode(true, "");
            LoadAnalysis = false;
            return ErrorResult;
        }
        /// <summary>
        /// Brings cb_DevSelNum to the selection number num read from a setting file. Nothing
        /// changes while the combo is hidden or already shows num. With FTDI_on, DeviceType 0 and
        /// DevSelNum_ignore off, the user chooses whether the file's number wins, and a second box
        /// reports the result; in any other case the number is taken without asking.
        /// </summary>
        private void CheckDevSelNum(int num)
        {
            if (cb_DevSelNum.Visible != true) { return; }
            if (cb_DevSelNum.SelectedIndex != num)
            {
                if (FTDI_on == true && DeviceType == 0 && DevSelNum_ignore == false)
                {
                    DialogResult ret;
                    string s = "ロードデータ内のデバイス選択番号と、選択中のデバイス選択番号が異なります。\n\nロードデータの番号を優先しますか？";
                    ret = CustomMessageBox.Show(this, s, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (ret == DialogResult.Yes)
                    {
                        cb_DevSelNum.SelectedIndex = num;
                        s = "デバイス選択番号がロードデータ内の番号に変更されました。";
                    }
                    else { s = "ロードデータ内のデバイス選択番号は無視されます。"; }
                    CustomMessageBox.Show(this, s, "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else { cb_DevSelNum.SelectedIndex = num; }
            }
        }
        /// <summary>
        /// Reads the start-up register defaults and signal renames from a file in the OBROVIK folder
        /// under the current directory. The working directory is changed for the read and put back
        /// on both paths.
        /// </summary>
        private void LoadHarhIni(string LoadFileName)
        {
            string str_buf;

            StreamReader fs;
            uint sfDef;
            // One row per axis, up to 4. DefoSF holds register defaults, DefoSFcmd and
            // DefoSFcmd_un hold the command and undo lists, and the list lengths are kept in
            // DefoSF_Cnt and DefoSFun_Cnt. A fifth axis index throws into the catch.
            uint[,] DefoSF = new uint[4, hPulGen.s_NumberOfRegTypes];
            uint[,] DefoSFcmd = new uint[4, hPulGen.s_MaxComm];
            int[] DefoSF_Cnt = new int[4];
            uint[,] DefoSFcmd_un = new uint[4, hPulGen.s_MaxComm];
            int[] DefoSFun_Cnt = new int[4];
            // Values the file may override: PendingStart on and Excel output off.
            PendingStart = true;
            cb_excel_out.Checked = false;
            // Kept so that both the success path and the catch can return to the starting
            // directory.
            string path_buf = Directory.GetCurrentDirectory();
            try
            {
                string myPath = path_buf + @"\OBROVIK\";
                Directory.SetCurrentDirectory(myPath);
                fs = new StreamReader(LoadFileName, System.Text.Encoding.GetEncoding("shift_jis"));

                // Clears all rename names, 4 axes by 8 ports, so ports the file does not name keep
                // empty names.
                for (int a = 0; a < 4; a++)
                {
                    int m = 0;
                    while (m < 8)
                    {
                        hPulGen.SignalReName[a, m] = "";
                        m++;
                    }
                }
                // w tracks the section. It starts at -2, and each unrecognised comment line adds
                // 1, so the third such line after the start or after a next-axis line reaches 1
                // (register defaults); 2 is the command list, 3 the undo list and 100 the renames.
                int w = -2;
                int n = 0;
                int p;
                // p is the axis index; it starts at 0 and that axis's list counts are cleared.
                DefoSF_Cnt[p = 0] = 0;
                DefoSFun_Cnt[p] = 0;
                int ds_num = -1;
                while ((str_buf = fs.ReadLine()) != null)      //ファイル最終行までループ
                {
                    sfDef = hPulGen.c_renv1[0];             //無効レジスタ番号
                    // Every line is indexed at position 0, so an empty line throws and ends in the
                    // catch, where no defaults are applied.
                    if (str_buf[0] == '#')                      //コメント記述行
                    {
                        // Moves to the next axis row and restarts the section count and value
                        // index.
                        if (str_buf.Contains("next axis"))
                        {
                            p++;
                            w = -2;
                            n = 0;
                            DefoSF_Cnt[p] = 0;
                            DefoSFun_Cnt[p] = 0;
                        }
                        else if (str_buf.Contains("rename port"))        //リネーム信号名
                        {
                            // Rename names restart at axis 0, port 0.
                            w = 100;
                            p = 0;
                            n = 0;
                        }
                        else if (str_buf == "# PendingStart = use")        //PendingStart使用
                        {
                            PendingStart = true;
                        }
                        else if (str_buf == "# PendingStart = not use")        //PendingStart不使用
                        {
                            PendingStart = false;
                        }
                        else if (str_buf == "# ExcelOut = on")
                        {
                            cb_excel_out.Checked = true;        //<cb>  ExcelOut:on
                        }
                        else if (str_buf == "# ExcelOut = off")
                        {
                            cb_excel_out.Checked = false;       //<cb>  ExcelOut:off
                        }
                        else if (str_buf == "# 言語")
                        {
                            // The language heading sets w to -1, so its value lines are skipped;
                            // the next heading moves to 0, which is skipped as well.
                            w = -1;
                        }
                        else if ((str_buf.Contains("Motion Pattern Builder") == true && str_buf.Contains("Hardware setting") == true))
                        {
                            // Skips ahead to the block whose selection number equals hPulGen.Ds.
                            // Only the single character at index 26 is parsed, and a non-digit
                            // gives -1. If the file ends first, a message is shown and the read
                            // stops.
                            while (hPulGen.Ds != ds_num)
                            {
                                str_buf = fs.ReadLine();
                                if (str_buf == null)
                                {
                                    MessageBox.Show("Bad Setting file !", "ERROR !");
                                    break;
                                }
                                else
                                {
                                    if (str_buf.Contains("Device selection number") == true)
                                    {
                                        string s = "";
                                        s += str_buf[26].ToString();
                                        if (int.TryParse(s, out ds_num) == false) { ds_num = -1; }
                                    }
                                }
                            }
                            if (str_buf == null) { break; }
                        }
                        else if (str_buf.Contains("Device selection number") == true && ds_num > -1) { break; }
                        else
                        {
                            w++;
                            n = 0;
                        }
                    }
                    else              //defo_num = 1:sfdef,  defo_num = 2:cmd
                    {
                        // Value lines in sections -1 and 0 carry nothing that is stored.
                        if (w == -1) { continue; }
                        if (w == 0) { continue; }
                        if (w == 1)
                        {
                            // Register defaults are stored in file order; n counts them within the
                            // current axis.
                            DefoSF[p, n] = (uint)(long.Parse(str_buf));          //#define		
                            n++;
                        }
                        else if (w == 2)
                        {
                            // The byte cast keeps only the low 8 bits of each command value, so
                            // 300 is stored as 44.
                            DefoSFcmd[p, DefoSF_Cnt[p]] = (byte)(long.Parse(str_buf));           //#define	
                            DefoSF_Cnt[p]++;
                        }
                        else if (w == 3)
                        {
                            DefoSFcmd_un[p, DefoSFun_Cnt[p]] = (byte)(long.Parse(str_buf));           //#define	
                            DefoSFun_Cnt[p]++;
                        }
                        else if (w == 100)
                        {
                            // A "-" keeps the port's empty name. After PortConts names the next
                            // axis begins, so with PortConts 8 the ninth name goes to axis 1, port
                            // 0.
                            if (str_buf != "-")
                            {
                                hPulGen.SignalReName[p, n] = str_buf;
                            }
                            n++;
                            if (n == hPulGen.PortConts) { p++; n = 0; }
                        }
                    }
                }
                fs.Close();
                fs.Dispose();
                // Defaults reach hPulGen only after a complete read; any exception skips this
                // step.
                Directory.SetCurrentDirectory(path_buf);
                hPulGen.SetRegInitialDat(DefoSF, DefoSFcmd, DefoSF_Cnt, DefoSFcmd_un, DefoSFun_Cnt);
            }
            catch
            {
                // The failure path closes hGeneralPurpose if it exists, returns to the starting
                // directory and shows the message; the parsed arrays are dropped.
                if (hGeneralPurpose != null) hGeneralPurpose.Close();
                str_buf = "";
                Directory.SetCurrentDirectory(path_buf);
                string err_str = "Not found initial file [ " + LoadFileName + "]";
                err_str += "\n ( it may be broken ? )";
                err_str += "\n\nCannot be a valid override. ";
                CustomMessageBox.Show(this, err_str, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Runs after both success and failure: cb_wait_all is drawn black when PendingStart is
            // used and gray otherwise.
            if (PendingStart == true)
            {
                cb_wait_all.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                cb_wait_all.ForeColor = System.Drawing.Color.Gray;
            }
        }
        /// <summary>
        /// Reads a hardware setting file and, depending on comp, FSet and SetTargetObrovik, applies
        /// its register defaults and port renames. If LoadFile has just parsed an embedded setting
        /// section (hst_read true), the call only clears that flag and reads nothing, so those
        /// values are not read twice.
        /// </summary>
        private void LoadHardSet(string LoadFileName, bool comp, bool FSet)
        {
            if (hst_read == true)
            {
                hst_read = false;
            }
            else
            {
                string str_buf;

                StreamReader fs;
                uint[,] DefoSF = new uint[4, hPulGen.s_NumberOfRegTypes];
                uint[,] DefoSFcmd = new uint[4, hPulGen.s_MaxComm];
                int[] DefoSF_Cnt = new int[4];
                uint[,] DefoSFcmd_un = new uint[4, hPulGen.s_MaxComm];
                int[] DefoSFun_Cnt = new int[4];
                // Defaults here are PendingStart on and Excel output on.
                PendingStart = true;
                cb_excel_out.Checked = true;
                // pflag becomes 1 once the file opens, so the catch can tell an open failure,
                // which shows a message, from a parse failure, which does not.
                int pflag = 0;
                try
                {
                    fs = new StreamReader(LoadFileName, System.Text.Encoding.GetEncoding("shift_jis"));
                    pflag = 1;
                    // Renames are gathered here first and copied to hPulGen only if the file is
                    // adopted below.
                    string[,] RenamePortBuf = new string[4, 8] {
                                                                        {"", "", "", "", "", "", "", ""},
                                                                        {"", "", "", "", "", "", "", ""},
                                                                        {"", "", "", "", "", "", "", ""},
                                                                        {"", "", "", "", "", "", "", ""} };
                    int p = 0;
                    int w = 0;
                    // _page stays 0 unless a DeviceSelectNumber line gives a value from 0 to 3.
                    int _page = 0;
                    int _port = -1;
                    DefoSF_Cnt[p] = 0;
                    DefoSFun_Cnt[p] = 0;
                    while ((str_buf = fs.ReadLine()) != null)      //ファイル最終行までループ
                    {
                        // w is 0 in the header state, 1 in a command list and 2 in an undo list.
                        // Header comments such as the option lines are recognised only in state 0.
                        if (str_buf[0] == '#' && w == 0)
                        {
                            // Reads up to s_NumberOfRegTypes - 1 register values for axis p and
                            // skips other comment lines. A command or command-undo heading ends
                            // the block early and switches state; if the file ends inside the
                            // block, the null line throws into the catch.
                            if (str_buf == "# default")
                            {
                                int m = 0;
                                while (m < hPulGen.s_NumberOfRegTypes - 1)
                                {
                                    str_buf = fs.ReadLine();

                                    if (str_buf[0] != '#')                  //コメント行以外
                                    {
                                        DefoSF[p, m] = (uint)(long.Parse(str_buf));
                                        m++;
                                    }
                                    else
                                    {
                                        if (str_buf == "# command")        //次の受信データ
                                        {
                                            w = 1;
                                            DefoSF_Cnt[p] = 0;
                                            break;
                                        }
                                        else if (str_buf == "# command-undo")        //次の受信データ
                                        {
                                            w = 2;
                                            DefoSFun_Cnt[p] = 0;
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (str_buf == "# command")        //次の受信データ
                            {
                                w = 1;
                                DefoSF_Cnt[p] = 0;
                            }
                            else if (str_buf == "# PendingStart = use")        //PendingStart使用
                            {
                                PendingStart = true;
                            }
                            else if (str_buf == "# PendingStart = not use")        //PendingStart不使用
                            {
                                PendingStart = false;
                            }
                            else if (str_buf == "# ExcelOut = on")
                            {
                                cb_excel_out.Checked = true;        //<cb>  ExcelOut:on
                            }
                            else if (str_buf == "# ExcelOut = off")
                            {
                                cb_excel_out.Checked = false;       //<cb>  ExcelOut:off
                            }
                            else if (str_buf == "# rename port")        //リネーム信号名
                            {
                                // In the header state a rename heading ends the whole read, so
                                // renames are collected only when that heading follows a command
                                // or undo list.
                                break;
                            }
                            else if (str_buf.Contains("DeviceSelectNumber") == true)
                            {
                                string s = "";
                                // All digits on the line are joined, so "DeviceSelectNumber = 2"
                                // gives 2. A line without digits makes int.Parse throw, and a
                                // value above 3 is ignored.
                                for (int m = 0; m < str_buf.Length; m++)
                                {
                                    if (str_buf[m] >= '0' && str_buf[m] <= '9') { s += str_buf[m].ToString(); }
                                }
                                int d = int.Parse(s);
                                if (d >= 0 && d <= 3) { _page = d; }
                            }

                        }
                        else if (str_buf[0] == '#')
                        {
                            // Characters 2 to 5 spelling "next" move to the next axis and back to
                            // the header state. A comment line shorter than 6 characters throws
                            // here.
                            if (str_buf[2] == 'n' && str_buf[3] == 'e' && str_buf[4] == 'x' && str_buf[5] == 't')
                            {
                                p++;
                                w = 0;
                            }
                            else if (str_buf == "# command-undo")        //次の受信データ
                            {
                                w = 2;
                                DefoSFun_Cnt[p] = 0;
                            }
                            else if (str_buf == "# rename port")        //リネーム信号名
                            {
                                _port = 0; p = 0;
                                // The rename list runs to the end of the file: each line fills the
                                // next port, "-" leaves it empty, and after PortConts ports the
                                // next axis begins.
                                while ((str_buf = fs.ReadLine()) != null)
                                {
                                    if (str_buf != "-")
                                    {
                                        RenamePortBuf[p, _port] = str_buf;

                                    }
                                    _port++;
                                    if (_port == hPulGen.PortConts) { p++; _port = 0; }
                                }
                            }
                        }
                        else              //defo_num = 1:sfdef,  defo_num = 2:cmd
                        {
                            // Value lines go to the command list in state 1 and to the undo list
                            // in any other state.
                            if (w == 1)
                            {
                                DefoSFcmd[p, DefoSF_Cnt[p]] = (uint)(long.Parse(str_buf));           //#define	
                                DefoSF_Cnt[p]++;
                            }
                            else
                            {
                                DefoSFcmd_un[p, DefoSFun_Cnt[p]] = (uint)(long.Parse(str_buf));           //#define	
                                DefoSFun_Cnt[p]++;
                            }
                        }
                    }
                    fs.Close();
                    fs.Dispose();
                    // The selection number is reconciled only while the hardware set button is
                    // enabled.
                    if (bt_HardSet.Enabled == true) { CheckDevSelNum(_page); }
                    bool soFlag = true;
                    // With comp, soFlag stays true only when the register data and all 4 by 8
                    // renames equal what hPulGen already holds; without comp it stays true.
                    if (comp == true)
                    {
                        soFlag = hPulGen.CheckRegInitialDat(DefoSF, DefoSFcmd, DefoSF_Cnt, DefoSFcmd_un, DefoSFun_Cnt);
                        if (soFlag == true)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    if (hPulGen.SignalReName[i, j] != RenamePortBuf[i, j])
                                    {
                                        soFlag = false;
                                    }
                                }
                            }
                        }
                    }
                    bool lFlag = true;
                    // With SetTargetObrovik set, the file is applied only through FSet. A
                    // difference only raises a warning, and only with FTDI_on.
                    if (SetTargetObrovik == true)
                    {
                        lFlag = false;
                        if (soFlag != true)
                        {
                            if (FTDI_on == true)
                            {
                                string s = mess_str[Lng, 49];           //現在のシリーズと異なります。HWS設定に反映されません
                                s = s.Replace("\\n", Environment.NewLine);
                                CustomMessageBox.Show(this, s, "Warning !", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise a differing file is adopted: the menu shows its name with a
                        // note, the renames are copied, and the jump and wait-signal menus are
                        // rebuilt. An identical file, or any file when comp is false, changes
                        // nothing unless FSet is set.
                        if (soFlag != true)
                        {
                            string s = Path.GetFileNameWithoutExtension(LoadFileName) + " (" + mess_str[Lng, 50] + ")";
                            obrovik_menu.Text = s;
                            int m;
                            for (int a = 0; a < 4; a++)
                            {
                                m = 0;
                                while (m < 8)
                                {
                                    hPulGen.SignalReName[a, m] = RenamePortBuf[a, m];
                                    m++;
                                }
                            }
                            m = 0;
                            SetJumpMenu(Lng, ref m);
                            SetWaitSignalSelectMenu(Lng);
                        }
                        else
                        {
                            lFlag = false;
                        }
                    }
                    // FSet forces the register defaults in; SetFileOn is set only when they were
                    // applied without FSet.
                    if (lFlag == true || FSet == true)
                    {
                        hPulGen.SetRegInitialDat(DefoSF, DefoSFcmd, DefoSF_Cnt, DefoSFcmd_un, DefoSFun_Cnt);
                        if (FSet != true)
                        {
                            SetFileOn = 1;
                        }
                    }
                }
                catch
                {
                    // The message covers a file that could not be opened. In every failure,
                    // Failed_LoadHardSet receives the partly filled arrays and defaultFlag.
                    if (pflag == 0)
                    {
                        string s = mess_str[Lng, 168] + "\n\n";
                        s = s + mess_str[Lng, 169] + "\n\n";        //Hardware設定ファイルに記された内容が正しくありません（見たくないかもしれ
                        s += mess_str[Lng, 170];                    //ませんが、メモ帳で中身を確認して下さい）
                        CustomMessageBox.Show(this, s, "Warning !", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    hPulGen.Failed_LoadHardSet(ref DefoSF, ref DefoSFcmd, ref DefoSFcmd_un, ref DefoSF_Cnt, ref defaultFlag);
                }
                if (PendingStart == true)
                {
                    cb_wait_all.ForeColor = System.Drawing.Color.Black;
                }
                else
                {
                    cb_wait_all.ForeColor = System.Drawing.Color.Gray;
                }
            }
        }
        /// <summary>
        /// Same parsing and adoption rules as LoadHardSet, but reads from a reader that LoadFile
        /// has already positioned, does not close it, and skips empty lines. Returns false with no
        /// message when any exception is raised; LoadFile stores the result in hst_read, so a
        /// failed parse leaves LoadHardSet to read the file itself later.
        /// </summary>
        private bool LoadHardSet_sub(StreamReader file, string LoadFileName, bool comp, bool FSet)
        {
            bool retOK = true;

            string str_buf;

            uint[,] DefoSF = new uint[4, hPulGen.s_NumberOfRegTypes];
            uint[,] DefoSFcmd = new uint[4, hPulGen.s_MaxComm];
            uint[,] DefoSFcmd_un = new uint[4, hPulGen.s_MaxComm];
            int[] DefoSF_Cnt = new int[4];
            int[] DefoSFun_Cnt = new int[4];
            PendingStart = true;
            cb_excel_out.Checked = true;

            try
            {
                string[,] RenamePortBuf = new string[4, 8] {
                                                                        {"", "", "", "", "", "", "", ""},
                                                                        {"", "", "", "", "", "", "", ""},
                                                                        {"", "", "", "", "", "", "", ""},
                                                                        {"", "", "", "", "", "", "", ""} };
                int p = 0;
                int w = 0;
                int _port = -1;
                int _page = 0;
                DefoSF_Cnt[p] = 0;
                DefoSFun_Cnt[p] = 0;
                while ((str_buf = file.ReadLine()) != null)      //ファイル最終行までループ
                {
                    // Blank lines are skipped here, so they may separate sections in the embedded
                    // block.
                    if (str_buf == "") { continue; }
                    if (str_buf[0] == '#' && w == 0)
                    {
                        if (str_buf == "# default")
                        {
                            int m = 0;
                            while (m < hPulGen.s_NumberOfRegTypes - 1)
                            {
                                str_buf = file.ReadLine();

                                if (str_buf[0] != '#')                  //コメント行以外
                                {
                                    DefoSF[p, m] = (uint)(long.Parse(str_buf));
                                    m++;
                                }
                                else
                                {
                                    if (str_buf == "# command")        //次の受信データ
                                    {
                                        w = 1;
                                        DefoSF_Cnt[p] = 0;
                                        break;
                                    }
                                    else if (str_buf == "# command-undo")        //次の受信データ
                                    {
                                        w = 2;
                                        DefoSFun_Cnt[p] = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (str_buf == "# command")        //次の受信データ
                        {
                            w = 1;
                            DefoSF_Cnt[p] = 0;
                        }
                        else if (str_buf == "# PendingStart = use")        //PendingStart使用
                        {
                            PendingStart = true;
                        }
                        else if (str_buf == "# PendingStart = not use")        //PendingStart不使用
                        {
                            PendingStart = false;
                        }
                        else if (str_buf == "# ExcelOut = on")
                        {
                            cb_excel_out.Checked = true;        //<cb>  ExcelOut:on
                        }
                        else if (str_buf == "# ExcelOut = off")
                        {
                            cb_excel_out.Checked = false;       //<cb>  ExcelOut:off
                        }
                        else if (str_buf == "# rename port")        //リネーム信号名
                        {
                            break;
                        }
                        else if (str_buf.Contains("DeviceSelectNumber") == true)
                        {
                            string s = "";
                            for (int m = 0; m < str_buf.Length; m++)
                            {
                                if (str_buf[m] >= '0' && str_buf[m] <= '9') { s += str_buf[m].ToString(); }
                            }
                            int d = int.Parse(s);
                            if (d >= 0 && d <= 3) { _page = d; }
                        }
                    }
                    else if (str_buf[0] == '#')
                    {
                        if (str_buf[2] == 'n' && str_buf[3] == 'e' && str_buf[4] == 'x' && str_buf[5] == 't')
                        {
                            p++;
                            w = 0;
                        }
                        else if (str_buf == "# command-undo")        //次の受信データ
                        {
                            w = 2;
                            DefoSFun_Cnt[p] = 0;
                        }
                        else if (str_buf == "# rename port")        //リネーム信号名
                        {
                            _port = 0; p = 0;
                            // Reads to the end of the shared reader; LoadFile ends its own loop
                            // once this method returns.
                            while ((str_buf = file.ReadLine()) != null)
                            {
                                if (str_buf != "-")
                                {
                                    RenamePortBuf[p, _port] = str_buf;

                                }
                                _port++;
                                if (_port == hPulGen.PortConts) { p++; _port = 0; }
                            }
                        }

                    }
                    else              //defo_num = 1:sfdef,  defo_num = 2:cmd
                    {
                        if (w == 1)
                        {
                            DefoSFcmd[p, DefoSF_Cnt[p]] = (uint)(long.Parse(str_buf));           //#define	
                            DefoSF_Cnt[p]++;
                        }
                        else
                        {
                            DefoSFcmd_un[p, DefoSFun_Cnt[p]] = (uint)(long.Parse(str_buf));           //#define	
                            DefoSFun_Cnt[p]++;
                        }
                    }
                }
                // Same device-number and comparison steps as in LoadHardSet, now applied to the
                // embedded section.
                if (bt_HardSet.Enabled == true) { CheckDevSelNum(_page); }
                bool soFlag = true;
                if (comp == true)
                {
                    soFlag = hPulGen.CheckRegInitialDat(DefoSF, DefoSFcmd, DefoSF_Cnt, DefoSFcmd_un, DefoSFun_Cnt);
                    if (soFlag == true)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                if (hPulGen.SignalReName[i, j] != RenamePortBuf[i, j])
                                {
                                    soFlag = false;
                                }
                            }
                        }
                    }
                }
                bool lFlag = true;
                if (SetTargetObrovik == true)
                {
                    lFlag = false;
                    if (soFlag != true)
                    {
                        if (FTDI_on == true)
                        {
                            string s = mess_str[Lng, 49];           //現在のシリーズと異なります。HWS設定に反映されません
                            s = s.Replace("\\n", Environment.NewLine);
                            CustomMessageBox.Show(this, s, "Warning !", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    if (soFlag != true)
                    {
                        string s = Path.GetFileNameWithoutExtension(LoadFileName) + " (" + mess_str[Lng, 50] + ")";
                        obrovik_menu.Text = s;
                        int m;
                        for (int a = 0; a < 4; a++)
                        {
                            m = 0;
                            while (m < 8)
                            {
                                hPulGen.SignalReName[a, m] = RenamePortBuf[a, m];
                                m++;
                            }
                        }
                        m = 0;
                        SetJumpMenu(Lng, ref m);
                        SetWaitSignalSelectMenu(Lng);
                    }
                    else
                    {
                        lFlag = false;
                    }
                }
                if (lFlag == true || FSet == true)
                {
                    hPulGen.SetRegInitialDat(DefoSF, DefoSFcmd, DefoSF_Cnt, DefoSFcmd_un, DefoSFun_Cnt);
                    if (FSet != true)
                    {
                        SetFileOn = 1;
                    }
                }
            }
            catch
            {
                // On failure the arrays go to Failed_LoadHardSet as in LoadHardSet, and the caller
                // gets false.
                retOK = false;
                hPulGen.Failed_LoadHardSet(ref DefoSF, ref DefoSFcmd, ref DefoSFcmd_un, ref DefoSF_Cnt, ref defaultFlag);
            }
            if (PendingStart == true)
            {
                cb_wait_all.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                cb_wait_all.ForeColor = System.Drawing.Color.Gray;
            }
            return retOK;
        }
    }
}
