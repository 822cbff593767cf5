/*
 * Manages the main form's device connection and its table of flowchart steps. SelectDeviceType
 * turns a detected device code into settings file names, a pulse-generator object and visible axis
 * checkboxes, and FTDI_OpenClose and FTDI_Close toggle the link over BLE, FTDI or Wifi. Each step
 * is slot dtnum across many parallel arrays such as PCL_SET_D, PTMODE, COMM and LABEL_S.
 * Clear_DataStruct and VariableClear reset those slots, BackUp_DataStruct copies steps into the
 * _back arrays, ToClipboard writes those copies one value per line, and Paste_DataStruct copies
 * them back and gives each pasted step a fresh block number. The rest lays out the grid and panels
 * and loads the UI text tables from ini files.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using FTD2XX_NET;

namespace MP_Builder
{
    /// <summary>
    /// Child class - Main form
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Decodes a device code whose high nibble becomes the axis count. Codes handled by a
        /// device case create a pulse-generator object and refresh the axis UI. 0xff, 0xffff and
        /// any other unhandled value return a status and reset DeviceType to OTHERS. For a
        /// recognised device the returned status is the enum's default value, so callers tell
        /// failure apart by the three fallback values.
        /// </summary>
        private FTDI.FT_STATUS SelectDeviceType(int DeviceTp)
        {
            // Stays at the enum's default value for every recognised device; only the three
            // fallback cases overwrite it.
            FTDI.FT_STATUS ftStatus1 = new FTDI.FT_STATUS();
            // Defaults set before the switch: the device cases overwrite the file names, and
            // SettingAxSpl takes the low nibble as text, e.g. 0x43 gives "3".
            SettingIniSpl = "ZENRALIX_USER_EV.ini";
            SettingExeSpl = "ZENRALIX_I2C.exe";
            SettingAxSpl = (DeviceTp & 0x0F).ToString();

            switch(DeviceTp)
            {
                case 0x40:
                    BLE_name = " /PSPC4";
                    // Clearing DeviceTp skips the setup block after the switch, so this case
                    // creates no hPulGen and leaves the axis checkboxes as they were; SettingAxSpl
                    // is forced to 4 instead of the low nibble 0.
                    DeviceTp = 0;
                    DeviceType = (int)DeviceKindOpe.PSPC4;
                    SettingAxSpl = "4";  // 決め打ち
                    break;
                case 0x11:  // Device:1(0x10),Axis 1(0x01)
                case 0x21:
                case 0x41:
                    SettingIniSpl = "OBROVIK_PCL6145_PPC.ini";
                    SettingExeSpl = "OBROVIK_PCL6115EV.exe";
                    // The digit is the high nibble, floored at 1: 0x21 gives " /PCL6125", 0x41
                    // gives " /PCL6145" and 0x11 gives " /PCL6115".
                    BLE_name = " /PCL61" + (((DeviceTp & 0xF0) / 16) >= 1 ? ((DeviceTp & 0xF0) / 16) : 1) + "5";
                    // A new pulse-generator object replaces any earlier one; BusType is set right
                    // after construction, before the shared setup below calls SetInitial_datas.
                    hPulGen = new accessPulseGenelator(this);
                    hPulGen.BusType = 0x64;
                    DeviceType = (int)DeviceKindOpe.PCL6145;
                    break;
                case 0xE7:  // Device:14,Axis 7
                    BLE_name = " /PCD2112";
                    SettingIniSpl = "OBROVIK_PCD2112.ini";
                    SettingExeSpl = "OBROVIK_PCD2112.exe";
                    hPulGen = new accessPulseGenelator_PCD2112(this);
                    hPulGen.BusType = 0x64;
                    DeviceType = (int)DeviceKindOpe.PCD2112;
                    break;
                case 0x13:  // Device:1(0x10),Axis 3(0x03)
                case 0x23:
                case 0x43:
                    SettingIniSpl = "OBROVIK_PCD46x1_SPC.ini";
                    SettingExeSpl = "BeldeVo.exe";
                    // Same high-nibble rule as above: 0x43 gives " /PCD4641A" and 0x13 gives "
                    // /PCD4611A".
                    BLE_name = " /PCD46" + (((DeviceTp & 0xF0) / 16) >= 1 ? ((DeviceTp & 0xF0) / 16) : 1) + "1A";
                    hPulGen = new accessPulseGenelator_PCD46x1(this);
                    hPulGen.BusType = 0x64;
                    DeviceType = (int)DeviceKindOpe.PCD46x1;
                    break;
                // Each fallback sets a status, empties the ini name and zeroes DeviceTp so that no
                // setup runs and hPulGen keeps whatever object it held.
                case 0xff:
                    ftStatus1 = FTDI.FT_STATUS.USER_NOHIT;	// デバイスが未検出
                    SettingIniSpl = "";
                    DeviceTp = 0;
                    DeviceType = (int)DeviceKindOpe.OTHERS; // 未定義
                    break;
                case 0xffff:
                    ftStatus1 = FTDI.FT_STATUS.USER_CANCEL;	// ユーザーがキャンセルした
                    SettingIniSpl = "";
                    DeviceTp = 0;
                    DeviceType = (int)DeviceKindOpe.OTHERS; // 未定義
                    break;
                default:
                    ftStatus1 = FTDI.FT_STATUS.NOT_MATCH;	// デバイス・台数不一致
                    SettingIniSpl = "";
                    DeviceTp = 0;
                    DeviceType = (int)DeviceKindOpe.OTHERS; // 未定義
                    break;
            }
            // Runs only for the PCL, PCD46x1 and 0xE7 cases; by now hPulGen refers to the object
            // created in the matching case.
            if(DeviceTp != 0)
            {
                hPulGen.SetInitial_datas();

                // The axis count is the high nibble: 0x21 gives 2, 0x43 gives 4 and 0xE7 gives 14.
                // It is also stored as text under the current hardware index.
                hPulGen.AxisConts = (DeviceTp & 0xF0) >> 4;
                OBROVIK_AX[HardNum] = hPulGen.AxisConts.ToString();

                // Receives the ini file name chosen in the switch above.
                LoadHarhIni(SettingIniSpl);

                int ly = 0;
                SetOpeModeMenu(Lng, ref ly);
                // X is always shown; Y, Z and U appear only when AxisConts exceeds 1, 2 and 3
                // respectively, so a 2-axis device shows X and Y.
                ck_fk_x.Visible = true;
                if(hPulGen.AxisConts > 1)
                {
                    ck_fk_y.Visible = true;
                }
                else
                {
                    ck_fk_y.Visible = false;
                }
                if(hPulGen.AxisConts > 2)
                {
                    ck_fk_z.Visible = true;
                }
                else
                {
                    ck_fk_z.Visible = false;
                }
                if(hPulGen.AxisConts > 3)
                {
                    ck_fk_u.Visible = true;
                }
                else
                {
                    ck_fk_u.Visible = false;
                }
                // Menu text and the axis checkboxes are refreshed last, from the axis count just
                // set.
                ChangeMenuString(Lng);
                SetSelAxisCheckBox(hPulGen.AxisConts);
            }
            return ftStatus1;
        }

        /// <summary>
        /// Closes whichever link is active, checked in this order: BLE first, then the FTDI path
        /// when Wifi is off, otherwise Wifi. Every path ends by clearing FTDI_on and OnDevice, and
        /// FTDI_OpenClose reads FTDI_on to choose its next action.
        /// </summary>
        private void FTDI_Close()
        {
            if(clsBLE.isBleFind)
            {
                clsBLE.isBleFind = false;
                // The BLE path only resets the flag and BusType; it makes no close call on hFTDI.
                hPulGen.BusType = 0; // disable発生回避
            }
            else if(!Wifi_on)
            {
                hFTDI.LSI_Close();
            }
            else
            {
                // The red message is shown only during the Wifi close and is hidden again at the
                // end of this branch.
                l_OpeningMessage.Text            = "Wifi クローズ処理中";             // Wifi close processing
                l_OpeningMessage.ForeColor       = System.Drawing.Color.Red;
                l_OpeningMessage.Visible         = true;
                // DoEvents lets the message paint before the hardware check, the socket close and
                // the new Wifi search run.
                System.Windows.Forms.Application.DoEvents();
                hPulGen.CheckHard(ref ftStatusG);
                hFTDI.Wifi_udp.Close();
                // After the UDP socket is closed, a new search runs with the profile stored in
                // hFTDI.PreProfile.
                SerachWifi(hFTDI.PreProfile);
                l_OpeningMessage.Visible         = false;
            }
            // Both flags are cleared after any of the three paths, so the next FTDI_OpenClose call
            // opens again.
            FTDI_on = false;
            OnDevice = false;
        }

        /// <summary>
        /// Toggles the connection based on FTDI_on. When closed it calls FTDI_Open and returns that
        /// status. When open it closes the link, re-enables hardware selection and returns 6, the
        /// same value the open path checks as an error.
        /// </summary>
        private int FTDI_OpenClose()
        {
            int ftStatus1;

            if(FTDI_on == false)
            {
                ftStatus1 = FTDI_Open();
                if(ftStatus1 == 6) // エラー
                {
                    // The error box appears only when a hardware entry is selected (HardNum >= 0)
                    // and BLE_Stage is not 5; hGeneralPurpose is hidden first when it exists.
                    if(HardNum >= 0)
                    {
                        if(BLE_Stage != 5)
                        {
                            if(hGeneralPurpose != null)
                            {
                                hGeneralPurpose.Visible = false;
                            }
                            MessageBox.Show(HARD_NAME[HardNum] + "   " + mess_str[Lng, 10], "Error");   // Device cannot be detected. Please confirm if the device is turned on.
                        }
                    }
                }
            }
            else
            {
                FTDI_Close();
                ftStatus1 = 6;
                cb_SelHardWare.Enabled = true;
            }
            return ftStatus1;
        }


        /// <summary>
        /// Resets step slot dtnum to its empty state. Every one of the AXISNUM axes gets zero
        /// settings, the PTMODE default, and zero pulse direction and mode. The command words,
        /// labels, comment and debug value are cleared, and ToolSel becomes -1.
        /// </summary>
        private void Clear_DataStruct(int dtnum)
        {
            int i, j;
            int tmp_onestop;

            for(i = 0 ; i < AXISNUM ; i ++)
            {
                for(j = 0 ; j < 6 ; j ++)
                {
                    // Six settings per axis, the same six that BackUp_DataStruct and
                    // Paste_DataStruct copy.
                    PCL_SET_D[dtnum, i, j] = 0;
                }
                tmp_onestop = 0;
                if(HardNum >= 0)
                {
                    // On PSPC4 hardware, or hardware whose name contains BRILANIX_CustomOrder, each
                    // axis defaults PTMODE to 1. All other hardware defaults it to 0.
                    if((HARD_NAME[HardNum].Contains("PSPC4")) || (HARD_NAME[HardNum].Contains(BRILANIX_CustomOrder)))
                    {
                        tmp_onestop = 1;
                    }
                }
                PTMODE[dtnum, i] = tmp_onestop;
                pulse_cw[dtnum, i] = 0;
                OPMODE[dtnum, i] = 0;
            }
            ErrorType[dtnum] = 0;
            AxisUse[dtnum] = 0x0;

            for(i = 0 ; i < 4 ; i ++)
            {
                COMM[dtnum, i] = 0;
            }
            // Only the register row of the axis selected in hPulGen is cleared, not every axis as
            // in VariableClear, so hPulGen must exist before this is called.
            for(i = 0 ; i < 15 ; i ++)
            {
                PCL_REG_D[dtnum, hPulGen.SelAxis, i] = 0;
            }

            LABEL_S[dtnum] = "";
            LABEL_J[dtnum] = "";
            ToolSel[dtnum] = -1;
            Comnt[dtnum] = "";
            Ignore[dtnum] = false;

            Debug[dtnum] = 0;
        }


        /// <summary>
        /// Copies the block attached to step dtnum into backup slot num. COMM[dtnum, 3] holds the
        /// block number plus one, and the copy happens only when COMM[dtnum, 0] is 0 and that field
        /// is nonzero; e.g. a stored 5 copies block 4.
        /// </summary>
        private void BackUp_BlockData(int dtnum, int num)
        {
            int i, j;
            int nn;

            nn = COMM[dtnum, 3];
            if((COMM[dtnum, 0] == 0) && (nn > 0))
            {
                nn = nn - 1; // 表示処置の結果、+1されているため元に戻す
                // Only the first InBlockCnt points of each axis are copied; backup entries past
                // that count keep whatever they held.
                for(i = 0 ; i < AXISNUM ; i++)
                {
                    InBlockCnt_back[num, i] = InBlockCnt[nn, i];
                    for(j = 0 ; j < InBlockCnt[nn, i] ; j++)
                    {
                        PointValue_back[num, i, j, 0] = PointValue[nn, i, j, 0];
                        PointValue_back[num, i, j, 1] = PointValue[nn, i, j, 1];
                    }
                }
                UseAxis_D_back[num] = UseAxis_D[nn];
                UseAxisInfo_D_back[num] = UseAxisInfo_D[nn];
                MaxTime_D_back[num] = MaxTime_D[nn];
            }
        }


        /// <summary>
        /// Copies step dtnum into backup slot num, field by field, mirroring Paste_DataStruct, and
        /// then backs up its block. When cp is nonzero the start label is stored empty, so a later
        /// paste of this slot restores an empty LABEL_S; the jump label is always kept.
        /// </summary>
        private void BackUp_DataStruct(int dtnum, int num, int cp)
        {
            int i, j;

            for(i = 0 ; i < AXISNUM ; i ++)
            {
                for(j = 0 ; j < 6 ; j ++)        //Do not include next axis coordinates
                {
                    PCL_SET_D_back[num, i, j] = PCL_SET_D[dtnum, i, j];
                }
                PTMODE_back[num, i] = PTMODE[dtnum, i];
                pulse_cw_back[num, i] = pulse_cw[dtnum, i];
                OPMODE_back[num, i] = OPMODE[dtnum, i];
            }
            ErrorType_back[num] = ErrorType[dtnum];
            AxisUse_back[num] = AxisUse[dtnum];

            Comnt_back[num] = Comnt[dtnum];
            Ignore_back[num] = Ignore[dtnum];

            Debug_back[num] = Debug[dtnum];

            for(i = 0 ; i < 4 ; i ++)
            {
                COMM_back[num, i] = COMM[dtnum, i];
            }

            // Register rows are copied only for the first AxisConts axes, while the settings above
            // cover all AXISNUM axes; rows beyond AxisConts in the backup keep older values.
            for(j = 0 ; j < hPulGen.AxisConts ; j ++)
            {
                for(i = 0 ; i < 15 ; i ++)
                {
                    PCL_REG_D_back[num, j, i] = PCL_REG_D[dtnum, j, i];   //All axes are copied
                }
            }
            if(cp == 0)
            {
                LABEL_S_back[num] = LABEL_S[dtnum];
            }
            else
            {
                LABEL_S_back[num] = "";
            }
            LABEL_J_back[num] = LABEL_J[dtnum];
            ToolSel_back[num] = ToolSel[dtnum];

            // Runs last; it reads the block number from the live COMM of dtnum, not from the copy
            // just made.
            BackUp_BlockData(dtnum, num);
        }

        /// <summary>
        /// Ends each value with a bare "\n", so each field takes one line; a comment string that
        /// itself holds a newline would span several lines.
        /// </summary>
        private void Clipboard_BuffAppend(StringBuilder buffer, string str)
        {
            buffer.Append(str);
            buffer.Append("\n");
        }
        /// <summary>
        /// Writes every backup slot from 0 to BackCnt-1 as text and puts it on the clipboard. The
        /// text opens with a fixed header line, the process id, BackCnt and a dashed line, and then
        /// each slot in turn. The number of lines per slot varies: register rows depend on
        /// AxisConts, and block points appear only for block steps and follow InBlockCnt. Reading
        /// the text back therefore needs the same field order and the same AxisConts.
        /// </summary>
        private void ToClipboard()
        {
            StringBuilder sb = new StringBuilder();

            Clipboard_BuffAppend(sb, "MP_Builder flow data");  // 格納ファイルの認識用ヘッダ
            Clipboard_BuffAppend(sb, ProcessID.ToString());  // プロセスID
            Clipboard_BuffAppend(sb, BackCnt.ToString());

            Clipboard_BuffAppend(sb, "-------------------------------");
            for(int i = 0 ; i < BackCnt ; i++)
            {
                // Per axis: six settings, then PTMODE, pulse direction and mode, which gives nine
                // lines per axis.
                for(int k = 0 ; k < AXISNUM ; k++)
                {
                    for(int j = 0 ; j < 6 ; j++)
                    {
                        Clipboard_BuffAppend(sb, PCL_SET_D_back[i, k, j].ToString());
                    }
                    Clipboard_BuffAppend(sb, PTMODE_back[i, k].ToString());
                    Clipboard_BuffAppend(sb, pulse_cw_back[i, k].ToString());
                    Clipboard_BuffAppend(sb, OPMODE_back[i, k].ToString());
                }
                Clipboard_BuffAppend(sb, ErrorType_back[i].ToString());
                Clipboard_BuffAppend(sb, AxisUse_back[i].ToString());

                Clipboard_BuffAppend(sb, Comnt_back[i]);
                Clipboard_BuffAppend(sb, Ignore_back[i].ToString());

                Clipboard_BuffAppend(sb, Debug_back[i].ToString());

                for(int j = 0 ; j < 4 ; j++)
                {
                    Clipboard_BuffAppend(sb, COMM_back[i, j].ToString());
                }
                // One group of 15 register values per axis up to AxisConts, matching what
                // BackUp_DataStruct copied.
                for(int k = 0 ; k < hPulGen.AxisConts ; k ++)
                {
                    for(int cn = 0 ; cn < 15 ; cn++)
                    {
                        Clipboard_BuffAppend(sb, PCL_REG_D_back[i, k, cn].ToString());   //All axes are copied
                    }
                }

                // When CripBack is -1 the label comes from the backup. Otherwise CripBack is a
                // flowchart row: its column-0 Tag is read as a step number, that step's current
                // start label is written, and CripBack moves down two rows for the next slot, so a
                // start at row 3 reads rows 3, 5 and 7 for three slots.
                if(CripBack == -1)
                {
                    Clipboard_BuffAppend(sb, LABEL_S_back[i]);
                }
                else
                {
                    int ot = Convert.ToInt32(FlowChart[0, CripBack].Tag);
                    Clipboard_BuffAppend(sb, LABEL_S[ot]);

                    CripBack = CripBack + 2;
                }
                Clipboard_BuffAppend(sb, LABEL_J_back[i]);
                Clipboard_BuffAppend(sb, ToolSel_back[i].ToString());

                // The raw block field is written still plus one, so a stored 0 means no block.
                // Point data follows only for a block step, with each axis's point count written
                // before its pairs.
                int cnt = COMM_back[i, 3];
                Clipboard_BuffAppend(sb, cnt.ToString());
                if((COMM_back[i, 0] == 0) && (cnt > 0))
                {
                    cnt = cnt - 1; // 表示処置の結果、+1されているため元に戻す

                    for(int j = 0 ; j < AXISNUM ; j++)
                    {
                        Clipboard_BuffAppend(sb, InBlockCnt_back[i, j].ToString());
                        for(int k = 0 ; k < InBlockCnt_back[i, j] ; k++)
                        {
                            Clipboard_BuffAppend(sb, PointValue_back[i, j, k, 0].ToString());
                            Clipboard_BuffAppend(sb, PointValue_back[i, j, k, 1].ToString());
                        }
                    }
                    Clipboard_BuffAppend(sb, UseAxis_D_back[i].ToString());
                    Clipboard_BuffAppend(sb, UseAxisInfo_D_back[i].ToString());
                    Clipboard_BuffAppend(sb, MaxTime_D_back[i].ToString());
                }
            }

            // The whole buffer is set in one call and replaces the clipboard's previous text.
            Clipboard.SetText(sb.ToString());
        }

        /// <summary>
        /// Tells whether a paste can go ahead by counting unused entries among the first 100 block
        /// numbers and requiring at least BackCnt of them. Every backup slot counts as needing a
        /// block, even one without a block; e.g. 3 free numbers and BackCnt 4 return false.
        /// </summary>
        private bool Check_PastBlock()
        {
            bool res = false;

            int cnt = 0;
            for(int i = 0 ; i < 100 ; i++)
            {
                if(UseBlockNumber[i] == false)
                {
                    cnt++;
                }
            }
            if(BackCnt <= cnt)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Gives a pasted step its own block. When backup slot num refers to a block, a number from
        /// GetNextBlockNumber is claimed and stored plus one in COMM[dtnum, 3], and the backed-up
        /// points and block values are copied there. The pasted step thus does not share the source
        /// step's block number.
        /// </summary>
        private void Paste_BlockData(int dtnum, int num)
        {
            int tmp = COMM_back[num, 3];
            if((COMM_back[num, 0] == 0) && (tmp > 0))
            {
                tmp = GetNextBlockNumber();
                // Flagged as used before the copy; Check_PastBlock counts these flags.
                UseBlockNumber[tmp] = true;
                // Overwrites the block field that Paste_DataStruct has just copied from the
                // backup, so this must run after that copy.
                COMM[dtnum, 3] = (ushort)(tmp + 1);
                for(int j = 0 ; j < AXISNUM ; j++)
                {
                    InBlockCnt[tmp, j] = InBlockCnt_back[num, j];
                    for(int k = 0 ; k < InBlockCnt_back[num, j] ; k++)
                    {
                        PointValue[tmp, j, k, 0] = PointValue_back[num, j, k, 0];
                        PointValue[tmp, j, k, 1] = PointValue_back[num, j, k, 1];
                    }
                }
                UseAxis_D[tmp] = UseAxis_D_back[num];
                UseAxisInfo_D[tmp] = UseAxisInfo_D_back[num];
                MaxTime_D[tmp] = MaxTime_D_back[num];
            }
        }

        /// <summary>
        /// Restores backup slot num into step dtnum, the reverse of BackUp_DataStruct, then calls
        /// Paste_BlockData to attach a new block. LABEL_S comes back exactly as stored, which is
        /// empty when the backup was taken with cp nonzero.
        /// </summary>
        private void Paste_DataStruct(int dtnum, int num)
        {
            int i, j;

            for(i = 0 ; i < AXISNUM ; i ++)
            {
                for(j = 0 ; j < 6 ; j ++)
                {
                    PCL_SET_D[dtnum, i, j] = PCL_SET_D_back[num, i, j];
                }
                PTMODE[dtnum, i] = PTMODE_back[num, i];
                pulse_cw[dtnum, i] = pulse_cw_back[num, i];
                OPMODE[dtnum, i] = OPMODE_back[num, i];
            }
            ErrorType[dtnum] = ErrorType_back[num];
            AxisUse[dtnum] = AxisUse_back[num];

            Comnt[dtnum] = Comnt_back[num];
            Ignore[dtnum] = Ignore_back[num];

            Debug[dtnum] = Debug_back[num];

            for(i = 0 ; i < 4 ; i ++)
            {
                COMM[dtnum, i] = COMM_back[num, i];
            }

            // As in the backup, register rows are restored only for the first AxisConts axes; rows
            // of other axes in dtnum keep their previous values.
            for(j = 0 ; j < hPulGen.AxisConts ; j ++)
            {
                for(i = 0 ; i < 15 ; i ++)
                {
                    PCL_REG_D[dtnum, j, i] = PCL_REG_D_back[num, j, i];   //All axes are copied
                }
            }
            LABEL_S[dtnum] = LABEL_S_back[num];
            LABEL_J[dtnum] = LABEL_J_back[num];
            ToolSel[dtnum] = ToolSel_back[num];

            Paste_BlockData(dtnum, num);
        }

        /// <summary>
        /// Returns the lowest index below FlowChart.RowCount whose UseTagNumber flag is false. If
        /// every checked index is in use the result is 0, the same as when index 0 is free;
        /// UseTagNumber needs at least RowCount entries.
        /// </summary>
        private int GetNextTagNumber()
        {
            int i, dp = 0;

            for(i = 0 ; i < FlowChart.RowCount ; i++)
            {
                if(UseTagNumber[i] == false)
                {
                    dp = i;
                    break;
                }
            }
            return dp;
        }

        /// <summary>
        /// Shows tab TabOnNum and decides whether the label and comment boxes can be edited. A
        /// negative tagNum skips the command check; when step tagNum holds command 1026 the comment
        /// box stays disabled.
        /// </summary>
        private void TabViewCont(int TabOnNum, int tagNum)
        {
            bool flg = true;

            flg = true;
            if(tagNum >= 0)
            {
                if(COMM[tagNum, 0] == 1026)
                {
                    flg = false;
                }
            }

            // Pages switch only when the tab changes, NowTab is non-negative and TabOnNum is below
            // 6; the old page is hidden before the new one is shown, then NowTab is updated.
            if((NowTab != TabOnNum) && (0 <= NowTab) && (6 > TabOnNum))
            {
                ChangeTabPageVisible(NowTab, false);
                ChangeTabPageVisible(TabOnNum, true);
                NowTab = TabOnNum;
            }
            // While BreakRow is non-negative the edit boxes are left as they are; otherwise the
            // pause tab disables both and every other tab enables the label box.
            if(BreakRow >= 0)
            {
                ;
            }
            else if(TabOnNum == (int)TabLabel.pauseTab)
            {
                t_label.Enabled = false;
                t_comnt.Enabled = false;
            }
            else
            {
                t_label.Enabled = true;
                t_comnt.Enabled = flg;
            }
        }

        // 変数初期化
        private void VariableClear()
        {
            // Resets the whole step table and related state. Every slot up to MAX_TAG gets cleared
            // registers for all axes, the PTMODE default, and cleared commands and labels, and its
            // tag is marked free. The 256 entries of REG, the 15 of PCL_REG_PRE and the jump-label
            // list are cleared too. The method then calls Block_clear and sets the tolerance index
            // to 0 and the timeout to 10 s.
            uint i;
            int j;
            int tmp_onestop;

            // システム変数データ初期化
            for(i = 0 ; i < MAX_TAG ; i ++)
            {
                for(j = 0 ; j < AXISNUM ; j ++)
                {
                    for(int k = 0 ; k < 15 ; k ++)
                    {
                        PCL_REG_D[i, j, k] = 0;
                    }
                    for(int k = 0 ; k < 6 ; k ++)
                    {
                        PCL_SET_D[i, j, k] = 0;
                    }
                    tmp_onestop = 0;
                    if(HardNum >= 0)
                    {
                        // Same PTMODE default as in Clear_DataStruct, decided per slot from
                        // HardNum; with no hardware selected (HardNum < 0) it stays 0.
                        if((HARD_NAME[HardNum].Contains("PSPC4")) || (HARD_NAME[HardNum].Contains(BRILANIX_CustomOrder)))
                        {
                            tmp_onestop = 1;
                        }
                    }
                    PTMODE[i, j] = tmp_onestop;
                    pulse_cw[i, j] = 0;
                    OPMODE[i, j] = 0;

                }
                ErrorType[i] = 0;
                AxisUse[i] = 0x0;

                Ignore[i] = false;
                Debug[i] = 0;
            }
            for(i = 0 ; i < 15 ; i ++)
            {
                PCL_REG_PRE[i] = 0;
            }
            for(i = 0 ; i < MAX_TAG ; i++)
            {
                for(j = 0 ; j < 4 ; j ++)
                {
                    COMM[i, j] = 0;
                }
                LABEL_S[i] = "";
                LABEL_J[i] = "";
                // Clearing UseTagNumber frees every tag, so the next GetNextTagNumber call returns
                // 0.
                UseTagNumber[i] = false;
                ToolSel[i] = -1;
                Comnt[i] = "";
            }
            for(i = 0 ; i < 256 ; i ++)
            {
                REG[i] = 0;
            }

            NextTagNumber = 0;

            c_jump_label.Items.Clear();
            // No row is selected after the reset.
            SelRow = -1;
            RowIndexWork = 0;

            Block_clear();
            // The tolerance value is stored even when the combo box is still empty; the index is
            // shown only once the box has items.
            Set_cm_Tolerance(0);
            Set_cm_Timeup(10);
        }

        /// <summary>
        /// Stores the tolerance and, when the combo box has items, uses the same number as its
        /// selected index, so wr1 must be a valid index into that list.
        /// </summary>
        private void Set_cm_Tolerance(int wr1)
        {
            ToleranceValue = wr1;
            if(cm_Tolerance.Items.Count > 0)
            {
                cm_Tolerance.SelectedIndex = wr1;
            }
        }

        /// <summary>
        /// Converts seconds to milliseconds before SetTimeUpIndex runs; 10 gives 10000 ms.
        /// </summary>
        private void Set_cm_Timeup(int wr1)
        {
            OrgTimeUp_ms = wr1 * 1000;
            SetTimeUpIndex();
        }

        /// <summary>
        /// Lays out the grid and side panels from the client size. The grid takes the width left of
        /// p_properties, and its last column gets what the three fixed columns and the scroll bar
        /// leave. p_mess fills the height below p_properties, and the tool panel takes
        /// p_properties' position. Later lines read sizes set by earlier ones, so the order
        /// matters.
        /// </summary>
        void SetFlowChartGrid()
        {
            FlowChart.Columns[0].Width = 110;
            FlowChart.Columns[1].Width = FlowW;
            FlowChart.Columns[2].Width = 110;

            int argw = this.ClientSize.Width - p_properties.Width - 3;
            FlowChart.Width = argw;
            // Example: client width 1200 and p_properties width 300 give a grid 897 wide; with
            // FlowW 100 and ScrolW 20 the last column is 897 - 110 - 100 - 110 - 20 = 557.
            argw = argw - 110 - FlowW - 110 - ScrolW;
            FlowChart.Columns[3].Width = argw;

            int argh = this.ClientSize.Height - menuStrip1.Height - p_menu.Height - 6;
            FlowChart.Height = argh;

            p_properties.Left = FlowChart.Width + 2;
            p_properties.Top = FlowChart.Top;
            p_mess.Left = p_properties.Left;
            // p_mess starts one pixel below p_properties and takes the remaining client height
            // minus one.
            argh = (p_properties.Top + p_properties.Height + 1);
            p_mess.Top = argh;
            p_mess.Width = p_properties.Width;
            argh = this.ClientSize.Height - argh - 1;
            p_mess.Height = argh;

            lv_Message.Height = p_mess.Height - l_message.Top - l_message.Height - 8;
            lv_Message.Width = p_mess.Width - 6;

            p_menu.Width = (this.ClientSize.Width - 2);
            p_tool_bar.Width = p_tool.Width;

            // The buttons follow START from its right edge; when the stop button is hidden, the
            // fast-stop button moves into its slot.
            if(StopButtonEnabled.Checked)
            {
                bt_stop.Visible = true;
                bt_stop.Left = bt_start.Right + 6;
                bt_FStop.Left = bt_stop.Right + 5;
            }
            else
            {
                bt_stop.Visible = false;
                bt_FStop.Left = bt_start.Right + 6;
            }
            // Exit is right-aligned in the tool bar with a 3-pixel margin.
            bt_exit.Left = p_tool_bar.Width - bt_exit.Width - 3;

            bt_exit.BackColor = System.Drawing.Color.FromArgb(0xff, 0xff, 0xc0);
            dg_cur.Top = p_tool_bar.Height + 15;
            dg_cur.Width = p_tool.Width - MarkerH;
            dg_cur.Left = 15;
            dg_cur.Height = 122;
            // The second column fills the grid width less CurH and 2 pixels.
            dg_cur.Columns[1].Width = dg_cur.Width - CurH - 2;

            p_tool.Left = p_properties.Left;
            p_tool.Top = p_properties.Top;
            p_tool.Height = p_tool_bar.Height * 2 + 120 + 10;
            p_tool.Width = p_properties.Width;

            bt_tool.Left = p_menu.Width - bt_tool.Width - 2;
            cb_wait_all.Left = bt_tool.Left - cb_wait_all.Width;

            cb_excel_out.Top = cb_wait_all.Top;
            cb_excel_out.Left = cb_wait_all.Left - cb_excel_out.Width - 4;

            p_limit.Top = 2;
            // p_limit is placed at the top right before SetDevSelNum, which positions its own
            // panel relative to p_limit.
            p_limit.Left = this.ClientSize.Width - p_limit.Width - 2;
            l_OpeningMessage.Width = FlowChart.Width - 27;

            SetDevSelNum();
        }

        /// <summary>
        /// Sets the device-number label and combo box side by side in p_DevSelNum and sizes the
        /// panel to hold both with 4 pixels spare. It places the panel 2 pixels left of p_limit at
        /// the same top and height, so p_limit must already be positioned.
        /// </summary>
        public void SetDevSelNum()
        {
            l_DevSelNum.Left = 2;
            cb_DevSelNum.Left = l_DevSelNum.Width + 2;
            p_DevSelNum.Height = p_limit.Height;
            p_DevSelNum.Width = l_DevSelNum.Width + cb_DevSelNum.Width + 4;
            p_DevSelNum.Top = p_limit.Top;
            p_DevSelNum.Left = p_limit.Left - p_DevSelNum.Width - 2;
        }

        /// <summary>
        /// Starts an empty flow: clears all step data through VariableClear, then rebuilds the grid
        /// with only three rows.
        /// </summary>
        void FlowChart_init()
        {
            Graphics g;

            g = this.CreateGraphics();

            VariableClear();
            FlowChart.Rows.Clear();
            FlowChart.Rows.Add();
            FlowChart.Rows.Add();
            FlowChart.Rows.Add();

            // The grid holds the start marker, the connector and the end marker (rows 0 to 2).
            FlowChart.Rows[0].Height = MarkerH;
            FlowChart.Rows[1].Height = 14;
            FlowChart.Rows[2].Height = MarkerH;


            //初期2行設置                  
            FlowChart[1, 0].Value = iml_st.Images[0];   //enabled
            FlowChart[1, 1].Value = iml_tate.Images[0];
            FlowChart[1, 2].Value = iml_st.Images[1];   //disenabled

            // Columns 0 and 2 of all three rows get the same jump image.
            FlowChart[0, 0].Value = iml_jmp.Images[2];   //enabled
            FlowChart[0, 1].Value = iml_jmp.Images[2];
            FlowChart[0, 2].Value = iml_jmp.Images[2];
            FlowChart[2, 0].Value = iml_jmp.Images[2];   //enabled
            FlowChart[2, 1].Value = iml_jmp.Images[2];
            FlowChart[2, 2].Value = iml_jmp.Images[2];


            // Column-0 tags give the fixed rows negative values, -10, -1 and -20, unlike the tag
            // numbers from GetNextTagNumber, which are 0 or more; ToClipboard reads this same Tag
            // as a step number.
            FlowChart[0, 0].Tag = (-10);
            FlowChart[0, 1].Tag = (-1);
            FlowChart[0, 2].Tag = (-20);
        }

        /// <summary>
        /// Returns the next text entry. With first 0 it starts from str, otherwise it reads a new
        /// line; then it skips lines starting with '#' and drops the first two characters, e.g.
        /// "E:File" gives "File". An empty line, the end of the file or a one-character line
        /// throws, and LoadMenuString catches that.
        /// </summary>
        private string NextLangage(StreamReader reader, int first, string str)
        {
            string ss;

            if(first == 0)
            {
                ss = str;
            }
            else
            {
                ss = reader.ReadLine();
            }
            while(ss[0] == '#')
            {
                ss = reader.ReadLine();
            }
            string d1 = (ss.Substring(2, (ss.Length - 2)));
            return d1;
        }

        /// <summary>
        /// Fills the UI text tables from an ini file. LType 0 reads menu_text.ini into rows 0 and 1
        /// of each table. Any other value reads LanguageFile[LanguageNumber] into row 2 and
        /// discards the first line of each pair. Sections are read in a fixed order with fixed
        /// entry counts, so the file has to follow that layout.
        /// </summary>
        private void LoadMenuString(int LType)
        {
            string ss;
            string d1;
            int cnt = -1;
            int tb = 0;

            try
            {
                StreamReader sr;

                if(LType == 0) // default
                {
                    sr = new StreamReader("menu_text.ini", System.Text.Encoding.Default);
                }
                else
                {
                    sr = new StreamReader(LanguageFile[LanguageNumber], System.Text.Encoding.Default);

                    // Skips to the "[Language]" line and three lines after it. If the marker is
                    // missing every later read returns null, the main loop never runs and row 2
                    // stays unchanged.
                    do
                    {
                        ss = sr.ReadLine();
                    } while((ss != null) && (ss != "[Language]"));
                    ss = sr.ReadLine();    // スペース吸収
                    ss = sr.ReadLine();
                    ss = sr.ReadLine();
                }
                // At top level, lines starting with '#' or 'M' are skipped; the next other line
                // starts the section picked by cnt, which then advances by one. After section 18
                // cnt is 19 and matches no case, so any remaining lines are ignored.
                while((ss = sr.ReadLine()) != null)
                {
                    if(ss[0] != '#')
                    {
                        if(ss[0] != 'M')
                        {
                            switch(cnt)
                            {
                                // Each entry takes two lines. The first is the current line for
                                // entry 0 and a fresh read for the others; the second is always a
                                // fresh read. Here 5 entries use 10 lines plus any '#' lines.
                                case -1:
                                    for(int i = 0 ; i < 5 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            Xmenu_str[0, tb] = NextLangage(sr, i, ss);
                                            Xmenu_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            Xmenu_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 0:
                                    for(int i = 0 ; i < 55 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            menu_str[0, tb] = NextLangage(sr, i, ss);
                                            menu_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            menu_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 1:
                                    for(int i = 0 ; i < 11 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            butt_str[0, tb] = NextLangage(sr, i, ss);
                                            butt_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            butt_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 2:
                                    for(int i = 0 ; i < 3 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            Flow_str[0, tb] = NextLangage(sr, i, ss);
                                            Flow_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            Flow_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 3:
                                    for(int i = 0 ; i < 5 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            tool_str[0, tb] = NextLangage(sr, i, ss);
                                            tool_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            tool_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 4:
                                    for(int i = 0 ; i < 9 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            prop_str[0, tb] = NextLangage(sr, i, ss);
                                            prop_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            prop_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 5:
                                    for(int i = 0 ; i < 8 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            rpro_str[0, tb] = NextLangage(sr, i, ss);
                                            rpro_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            rpro_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 6:
                                    for(int i = 0 ; i < 20 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            jpro_str[0, tb] = NextLangage(sr, i, ss);
                                            jpro_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            jpro_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 7:
                                    for(int i = 0 ; i < 31 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            wpro_str[0, tb] = NextLangage(sr, i, ss);
                                            wpro_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            wpro_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 8:
                                    for(int i = 0 ; i < 26 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            mpro_str[0, tb] = NextLangage(sr, i, ss);
                                            mpro_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            mpro_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 9:
                                    for(int i = 0 ; i < 20 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            pepr_str[0, tb] = NextLangage(sr, i, ss);
                                            pepr_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            pepr_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 10:
                                    for(int i = 0 ; i < 2 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            opro_str[0, tb] = NextLangage(sr, i, ss);
                                            opro_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            opro_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 11:
                                    // The largest section: 176 entries, 352 lines plus comments.
                                    for(int i = 0 ; i < 176 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            mess_str[0, tb] = NextLangage(sr, i, ss);
                                            mess_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            mess_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 12:
                                    for(int i = 0 ; i < 3 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            mess_sav[0, tb] = NextLangage(sr, i, ss);
                                            mess_sav[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            mess_sav[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 13:
                                    for(int i = 0 ; i < 11 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            popm_str[0, tb] = NextLangage(sr, i, ss);
                                            popm_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            popm_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 14:
                                    // 出力完了ダイアログ用 - Output completed dialog
                                    for(int i = 0 ; i < 3 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            otger_str[0, tb] = NextLangage(sr, i, ss);
                                            otger_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            otger_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 15:
                                    // FM3ラダーサンプルダイアログ用
                                    for(int i = 0 ; i < 6 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            fm3_lb_str[0, tb] = NextLangage(sr, i, ss);
                                            fm3_lb_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            fm3_lb_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 16:
                                    //FM3 ラダー起動ボタン用
                                    for(int i = 0 ; i < 4 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            fm3_bt_str[0, tb] = NextLangage(sr, i, ss);
                                            fm3_bt_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            fm3_bt_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 17:
                                    // FM4ラダー起動ダイアログ用
                                    for(int i = 0 ; i < 3 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            fm4_lb_str[0, tb] = NextLangage(sr, i, ss);
                                            fm4_lb_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            fm4_lb_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                                case 18:
                                    //FM4 ラダー起動ボタン用
                                    for(int i = 0 ; i < 2 ; i ++)
                                    {
                                        if(LType == 0)
                                        {
                                            fm4_bt_str[0, tb] = NextLangage(sr, i, ss);
                                            fm4_bt_str[1, tb++] = NextLangage(sr, 999, ss);
                                        }
                                        else
                                        {
                                            d1 = NextLangage(sr, i, ss);
                                            fm4_bt_str[2, tb++] = NextLangage(sr, 999, ss);
                                        }
                                    }
                                    tb = 0;
                                    cnt++;
                                    break;
                            }
                        }
                    }
                }
                sr.Close();
                sr.Dispose();
            }
            catch(Exception)
            {
                // Any read or parse failure, a missing file included, leaves the tables partly
                // filled and sets menu_str[0, 0] to "X" as the only sign of it.
                menu_str[0, 0] = "X";
            }
        }
    }
}
