/*
 * Starts up and shuts down the main window and runs the tool palette grid, where the user picks a
 * flowchart element kind with the mouse. At load, Form1_Load reads language files, the initial
 * settings, the hardware list and the limit definitions. It then lays out the controls and builds
 * the palette, opens the device link, shows a caution if a work file was left behind, and starts a
 * high-priority background thread. SetInitial writes the current settings back to MP_Builder.ini
 * as plain text lines. Closing is refused while BreakRow is set, or while the device is open with
 * the start button disabled; otherwise the device and thread are stopped and the work files
 * removed. The palette handlers share MousePT, dg_mouse and cusel to track hover, press and the
 * chosen tool.
 */
using FTD2XX_NET;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace MP_Builder
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rewrites the settings file from scratch, one fact per line, in a fixed order: language,
        /// animation quality, four inching step/speed pairs, the optional FS/AM/WIFI flags, the
        /// accel/decel unit, slope display, the Wi-Fi address and BLE debug. The flag and address
        /// lines are written only when they apply, so the position of every later line depends on
        /// which of them appear.
        /// </summary>
        public void SetInitial()
        {


            // The path is relative, so the file lands in the current working directory; append is
            // false, so earlier content is replaced. It is encoded as Shift_JIS.
            StreamWriter sw = new StreamWriter("MP_Builder.ini", false, Encoding.GetEncoding("shift_jis"));

            ///////////////////////////////
            if (Lng == 0)
            {
                sw.WriteLine("A  is selected.");
            }
            else if (Lng == 1)
            {
                sw.WriteLine("B  is selected.");
            }
            else if (Lng == 2)
            {
                // For Lng 2 the name comes from Language[LanguageNumber], which GetLanguage fills
                // from a .lng file; every other value of Lng writes a fixed line.
                sw.WriteLine(Language[LanguageNumber] + "  is selected.");
            }
            else
            {
                sw.WriteLine("X  is selected.");
            }
            // High is tested first, so it wins if both items are checked; with neither checked the
            // legacy no-animation line is written.
            if (highHToolStripMenuItem.Checked == true)
            {
                sw.WriteLine("High quality is selected.");
            }
            else if (lowLToolStripMenuItem.Checked == true)
            {
                sw.WriteLine("Low quality is selected.");
            }
            else
            {
                sw.WriteLine("No Animation (Legacy quality) is selected.");
            }
            // Writes eight lines, step then speed for indices 0 to 3, so both arrays must hold at
            // least four entries.
            for (int a = 0; a < 4; a++)
            {
                sw.WriteLine(InchingStep[a].ToString());
                sw.WriteLine(InchingSpeed[a].ToString());
            }
            // Each flag adds its line only when true; false writes nothing rather than an "off"
            // line.
            if (FS_Version == true)
            {
                sw.WriteLine("FS");
            }
            if (AM_Version == true)
            {
                sw.WriteLine("AM");
            }
            if (Wifi_Version == true)
            {
                sw.WriteLine("WIFI");
            }
            if (AcDcType == 0)
            {
                sw.WriteLine("Designation of Accel/Decel is Milli second");
            }
            else
            {
                sw.WriteLine("Designation of Accel/Decel is Number of pulses");
            }
            if (ViewKatamuki.Checked == true)
            {
                sw.WriteLine("Slope display/On");
            }
            else
            {
                sw.WriteLine("Slope display/Off");
            }
            // The address is written only when it differs from WifiAddressDefo, so the default
            // address is never stored in the file.
            if (WifiAddress != WifiAddressDefo)
            {
                sw.WriteLine("Wi-Fi address = " + WifiAddress);
            }
            if (BleDebug == false)
            {
                sw.WriteLine("BLE_DEBUG OFF");
            }
            else
            {
                sw.WriteLine("BLE_DEBUG ON");
            }
            // Close flushes the buffered lines to disk; until then the file may be incomplete.
            sw.Close();
            sw.Dispose();
        }


        /// <summary>
        /// Fills slots 0 and 1 with fixed names, then scans the current directory for *.lng files.
        /// In each file it looks for a "[Language]" line and reads the three lines after it,
        /// dropping their first two characters. The first two become ALng_str rows 0 and 1, and the
        /// third becomes the language name in row 2. Each file found is stored at index
        /// LanguageCounts, gets a menu item sharing the language_A_Click handler with its index as
        /// Tag, and then raises LanguageCounts by one. A file without a "[Language]" line adds
        /// nothing. Example: with LanguageCounts 2, a third line "x=English" gives "English" and
        /// menu text "English (&amp;2)".
        /// </summary>
        private void GetLanguage()
        {
            Language[0] = "A";
            Language[1] = "B";
            String Buffer;
            String CrLf;
            String CurDir = Directory.GetCurrentDirectory();
            string[] files = Directory.GetFileSystemEntries(CurDir, "*.lng");
            // Takes the third top-level menu item by position, so reordering the menu strip
            // changes which menu is used.
            ToolStripMenuItem M1 = (ToolStripMenuItem)menuStrip1.Items[2];   // file
            // The sixth drop-down entry of that menu receives the language items.
            ToolStripMenuItem M2 = (ToolStripMenuItem)M1.DropDownItems[5];   // Language

            for (int i = 0; i < files.Length; i++)
            {
                StreamReader fin = new StreamReader(files[i], Encoding.Default);
                while ((Buffer = fin.ReadLine()) != null)
                {
                    if (Buffer == "[Language]")
                    {
                        // The "&" makes the following digit the menu access key, so the language
                        // can be picked from the keyboard.
                        CrLf = " (&" + LanguageCounts.ToString() + ")";
                        Buffer = fin.ReadLine();
                        // Each of the three lines must exist and be at least two characters long,
                        // or ReadLine returns null or Substring throws.
                        ALng_str[0, LanguageCounts] = Buffer.Substring(2, Buffer.Length - 2) + CrLf;
                        Buffer = fin.ReadLine();
                        ALng_str[1, LanguageCounts] = Buffer.Substring(2, Buffer.Length - 2) + CrLf;
                        Buffer = fin.ReadLine();
                        Language[LanguageCounts] = Buffer.Substring(2, Buffer.Length - 2);
                        ALng_str[2, LanguageCounts] = Language[LanguageCounts] + CrLf;
                        LanguageFile[LanguageCounts] = files[i];
                        Buffer = Language[LanguageCounts] + " (&" + LanguageCounts.ToString() + ")";
                        M2.DropDownItems.Add(Buffer, null, new System.EventHandler(this.language_A_Click));
                        // Sets the tag through index LanguageCounts, so this reaches the new item
                        // only when M2 held exactly LanguageCounts entries before the Add.
                        M2.DropDownItems[LanguageCounts].Tag = LanguageCounts;
                        LanguageCounts++;
                        // Only the first "[Language]" block of a file is used; the rest of the
                        // file is not read.
                        break;
                    }
                }
                fin.Close();
                fin.Dispose();
            }
        }
        /// <summary>
        /// Loads the limit table from Setting\LimitSetting.ini into LimitName, LimitPps and
        /// LimiLow. Slot 0 always holds the default selection entry. The parser is a state machine
        /// in sw: 0 before the start marker, 1 after it, 2 reading a target name, 3 the high pps, 4
        /// the low pps and -1 after the end marker. Marker lines start with "#". In state -1 every
        /// marker but the start one is ignored, and data lines are ignored too. Lines of one
        /// character or less are skipped. On return LimitCnt counts slot 0 plus every entry read.
        /// </summary>
        private void GetLimit()
        {
            int sw = 0, pps;
            string Buffer = "";

            // The Setting folder is created even when no limit file exists, so the folder is
            // present for later file access.
            if (Directory.Exists(CurDir + "\\Setting") == false)
            {
                Directory.CreateDirectory(CurDir + "\\Setting");
            }
            string FolderPath = CurDir + "\\Setting\\LimitSetting.ini";

            // Without a file the table holds only the default entry, and LimitCnt 1 matches the
            // count reached by the parsing path.
            if (File.Exists(FolderPath) == false)
            {
                LimitName[0] = LNselDefo_s;
                LimitPps[0] = LinitDefo;
                LimiLow[0] = LinitDefo;
                LimitCnt = 1; // +select
                l_limit.Text = LimitName[0];
                return;
            }
            StreamReader fins = new StreamReader(FolderPath, Encoding.GetEncoding("shift_jis"));
            // Slot 0 is reset to the default entry before parsing, so entries from the file always
            // start at index 1.
            LimitCnt = 0;
            LimitName[0] = LNselDefo_s;
            LimitPps[0] = LinitDefo;
            LimiLow[0] = LinitDefo;

            if (fins != null)
            {
                while ((Buffer = fins.ReadLine()) != null)
                {
                    if (Buffer.Length > 1)
                    {
                        if (Buffer[0] == '#')
                        {
                            if (Buffer == ("#Start Limit definition"))
                            {
                                sw = 1;
                            }
                            else if ((sw > 0) && (Buffer == ("#Target")))
                            {
                                // A repeated "#Target" while already in state 2 does not open a
                                // new entry; a new slot opens only after another marker has moved
                                // sw away from 2. Each new slot starts with LinitDefo for both pps
                                // values.
                                if (sw != 2)
                                {
                                    sw = 2;
                                    LimitCnt++;
                                    LimitPps[LimitCnt] = LinitDefo;
                                    LimiLow[LimitCnt] = LinitDefo;
                                }
                            }
                            else if ((sw > 0) && (Buffer == ("#H-pps")))
                            {
                                sw = 3;
                            }
                            else if ((sw > 0) && (Buffer == ("#L-pps")))
                            {
                                sw = 4;
                            }
                            else if ((sw > 0) && (Buffer == ("#End Limit definition")))
                            {
                                sw = -1;
                            }
                            continue;
                        }
                        if (sw == 2)
                        {
                            // A name equal to either spelling of the default selection is not
                            // stored. Its slot is given back by lowering LimitCnt, but only while
                            // LimitCnt is above 1.
                            if (Buffer != LNselDefo_s && Buffer != LNselDefo_jp)
                            {
                                LimitName[LimitCnt] = Buffer;
                            }
                            else
                            {
                                if (LimitCnt > 1)
                                {
                                    LimitCnt--;
                                }
                            }
                        }
                        else if (sw == 3)
                        {
                            // A value that is not an integer shows message 32 after the entry
                            // name, and falls back to LinitDefo.
                            if (Int32.TryParse(Buffer, out pps) == false)
                            {
                                MessageBox.Show(LimitName[LimitCnt] + mess_str[Lng, 32], "Error");
                                pps = LinitDefo;
                            }
                            // The high value is stored only when it differs from LinitDefo; the
                            // slot already holds LinitDefo from when it was opened.
                            if (pps != LinitDefo) { LimitPps[LimitCnt] = pps; }
                        }
                        else if (sw == 4)
                        {
                            if (Int32.TryParse(Buffer, out pps) == false)
                            {
                                MessageBox.Show(LimitName[LimitCnt] + mess_str[Lng, 32], "Error");
                                pps = LinitDefo;
                            }
                            // Unlike the high value, the low value is stored every time, including
                            // the fallback.
                            LimiLow[LimitCnt] = pps;
                        }
                    }
                }
                fins.Close();
                fins.Dispose();
            }
            // Adds the default slot 0 to the count. Example: a file with two targets leaves
            // LimitCnt at 2 after the loop, and 3 after this line.
            LimitCnt++;  // + select
            l_limit.Text = LimitName[0];
        }
        /// <summary>
        /// Assigning an empty ContextMenu to each input control replaces its built-in edit menu, so
        /// a right-click on these fields shows no menu.
        /// </summary>
        private void DisableContextMenu()
        {
            cb_SelHardWare.ContextMenu = new ContextMenu();
            t_clk.ContextMenu = new ContextMenu();
            t_comnt.ContextMenu = new ContextMenu();
            cb_AddSub.ContextMenu = new ContextMenu();
            t_RegNum.ContextMenu = new ContextMenu();
            t_SubVal.ContextMenu = new ContextMenu();
            t_regnum2.ContextMenu = new ContextMenu();
            t_subv.ContextMenu = new ContextMenu();
            cb_JumpSel.ContextMenu = new ContextMenu();
            tb_CompReg.ContextMenu = new ContextMenu();
            tb_CompVal.ContextMenu = new ContextMenu();
            cb_Signal.ContextMenu = new ContextMenu();
            c_jump_label.ContextMenu = new ContextMenu();
            cb_Sel.ContextMenu = new ContextMenu();
            t_time.ContextMenu = new ContextMenu();
            tb_MaskVal2.ContextMenu = new ContextMenu();
            tb_CompVal2.ContextMenu = new ContextMenu();
            tb_Description.ContextMenu = new ContextMenu();
            cb_ax_X.ContextMenu = new ContextMenu();
            cb_ax_Y.ContextMenu = new ContextMenu();
            cb_ax_Z.ContextMenu = new ContextMenu();
            cb_ax_U.ContextMenu = new ContextMenu();
            t_PRFH.ContextMenu = new ContextMenu();
            t_PRMV.ContextMenu = new ContextMenu();
            t_PRFL.ContextMenu = new ContextMenu();
            t_UpTime.ContextMenu = new ContextMenu();
            t_DwTime.ContextMenu = new ContextMenu();
            cb_cw.ContextMenu = new ContextMenu();
            cb_OpeMode.ContextMenu = new ContextMenu();
            cb_PatMode.ContextMenu = new ContextMenu();
            cb_oth.ContextMenu = new ContextMenu();
            cb_oth2.ContextMenu = new ContextMenu();
            cb_oth3.ContextMenu = new ContextMenu();
            t_log.ContextMenu = new ContextMenu();
            t_LogRegNum.ContextMenu = new ContextMenu();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The BLE device name is set before FTDI_Open runs further down.
            clsBLE.BLE_NAME = BRILANIX_CustomOrder;
            DisableContextMenu();
            cb_wait.Visible = false;

            // DoubleBuffered is a protected property of DataGridView, so reflection with NonPublic
            // is needed to switch it on for FlowChart. This reduces flicker when the grid redraws.
            Type dgvType = typeof(DataGridView);
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered",
                BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(FlowChart, true, null);

            // Order X, Y, Z, U, so an axis index from 0 to 3 picks the matching label.
            l_SelAxis = new Label[] { l_SelAxis_X, l_SelAxis_Y, l_SelAxis_Z, l_SelAxis_U };

            // The pulse generator gets a reference to this form and must exist before the axis and
            // hardware calls below use it.
            hPulGen = new accessPulseGenelator(this);
            defaultFlag = 0;
            HardWareName = "";
            HardCnt = 0;
            hPulGen.SelAxis = 0;
            ChangeAxisConts(1, "");
            // With KeyPreview the form sees key events before the focused control does.
            this.KeyPreview = true;
            // GetLanguage fills the language tables and menu items before GetInitial and
            // LoadMenuString run.
            GetLanguage();
            GetInitial();
            GetHardWare();
            LoadMenuString(0);

            // LoadMenuString(0) always runs; a second call with 1 happens only when Lng is above
            // 1.
            if (Lng > 1)
            {
                LoadMenuString(1);
            }
            // CurDir is set here and is needed later by GetLimit, the work-file check and the log
            // folder. A folder name containing "_FS", such as "MPB_FS", turns FS_Version on;
            // nothing here turns it off.
            CurDir = System.IO.Directory.GetCurrentDirectory();
            string BaseDir = Path.GetFileName(CurDir);
            if (BaseDir.Contains("_FS"))
            {
                FS_Version = true;
            }

            VariableClear();
            FlowChart_init();
            SetFlowChartGrid();
            // The tool panel is disabled while the opening message covers the flow chart area,
            // inset 2 pixels on each side.
            p_tool.Enabled = false;
            l_OpeningMessage.Visible = true;
            l_OpeningMessage.Top = 76;
            l_OpeningMessage.Left = FlowChart.Left + 2;
            l_OpeningMessage.Width = FlowChart.Width - 4;
            l_OpeningMessage.Height = 100;
            l_OpeningMessage.BackColor = Color.White;

            testTToolStripMenuItem.Enabled = false;
            bt_start.Enabled = false;

            FlowChart.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable; //部分列のソート機能を無効にする
            FlowChart.AllowUserToResizeColumns = false;                         // COLUMドラッグを禁止
            FlowChart.AllowUserToResizeRows = false;                            // 行のドラッグを禁止
            FlowChart.ClearSelection();

            ////////////////////////////
            l_PRMV.Parent = pb1;
            // After reparenting to pb1 a label's Top and Left are relative to pb1, so pb1's offset
            // is subtracted to keep it at the same spot on screen while it draws over the picture.
            // The same pattern repeats for the labels below.
            l_PRMV.Top = l_PRMV.Top - pb1.Top;
            l_PRMV.Left = l_PRMV.Left - pb1.Left;
            l_TopTime.Parent = pb1;
            l_TopTime.Top = l_TopTime.Top - pb1.Top;
            l_TopTime.Left = l_TopTime.Left - pb1.Left;
            
            l_UpPulse.Parent = pb1;
            l_UpPulse.Top = l_UpPulse.Top - pb1.Top;
            l_UpPulse.Left = l_UpPulse.Left - pb1.Left;
            l_DwPulse.Parent = pb1;
            l_DwPulse.Top = l_DwPulse.Top - pb1.Top;
            l_DwPulse.Left = l_DwPulse.Left - pb1.Left;
            label16.Parent = pb1;
            label16.Top = label16.Top - pb1.Top;
            label16.Left = label16.Left - pb1.Left;
            label18.Parent = pb1;
            label18.Top = label18.Top - pb1.Top;
            label18.Left = label18.Left - pb1.Left;
            label20.Parent = pb1;
            label20.Top = label20.Top - pb1.Top;
            label20.Left = label20.Left - pb1.Left;
            label22.Parent = pb1;
            label22.Top = label22.Top - pb1.Top;
            label22.Left = label22.Left - pb1.Left;
            label4.Parent = pb1;
            label4.Top = label4.Top - pb1.Top;
            label4.Left = label4.Left - pb1.Left;

            p_ErrorC.Visible = false;
            l_LabelError.Visible = false;
            l_UpTime.Parent = pb1;
            l_UpTime.Top = l_UpTime.Top - pb1.Top;
            l_UpTime.Left = l_UpTime.Left - pb1.Left;
            label12.Parent = pb1;
            label12.Top = label12.Top - pb1.Top;
            label12.Left = label12.Left - pb1.Left;
            l_DwTime.Parent = pb1;
            l_DwTime.Top = l_DwTime.Top - pb1.Top;
            l_DwTime.Left = l_DwTime.Left - pb1.Left;
            label14.Parent = pb1;
            label14.Top = label14.Top - pb1.Top;
            label14.Left = label14.Left - pb1.Left;
            l_total.Parent = pb1;
            // l_total sits MAX_LNG above l_UpTime. The two slope labels sit RENV7 above l_total
            // and RENV7 in from pb1's left and right edges.
            l_total.Top = l_UpTime.Top - MAX_LNG;
            l_total.Left = 0;
            l_UpKatamuki.Parent = pb1;
            l_UpKatamuki.Top = l_total.Top - RENV7;
            l_UpKatamuki.Left = RENV7;
            l_DwKatamuki.Parent = pb1;
            l_DwKatamuki.Top = l_UpKatamuki.Top;
            l_DwKatamuki.Left = pb1.Width - l_DwKatamuki.Width - RENV7;
            l_PRMV_sub.Parent = pb1;
            l_PRMV_sub.Top = label4.Top;
            // l_PRMV_sub starts 2 pixels inside label4's right edge, on the same row.
            l_PRMV_sub.Left = label4.Left + label4.Width - 2;

            t_PRMV_sub.Top = t_PRMV.Top;
            // Keeps t_PRMV_sub on t_PRMV's row, to the right of it, past the widths of label4 and
            // l_PRMV_sub, less 4 pixels.
            t_PRMV_sub.Left = t_PRMV.Left + t_PRMV.Width + label4.Width + l_PRMV_sub.Width - 4;

            p_MultipleOperations.Top = 0;
            p_MultipleOperations.Left = 0;

            pb_fk_c.Top = 0;
            pb_fk_c.Left = 0;
            // pb_fk_c is moved to pb_fk's top-left corner, and pb_fk is given a transparent
            // background.
            pb_fk_c.Parent = pb_fk;
            pb_fk_c.Parent.BackColor = Color.Transparent;


            l_SelAxis_X.Enabled = false;
            l_SelAxis_Y.Visible = false;
            l_SelAxis_Z.Visible = false;
            l_SelAxis_U.Visible = false;

            cb_use.Left = l_SelAxis_X.Left + l_SelAxis_X.Width + 10;
            cb_use.Visible = false;

            TabPageManager(tab_ProSet);
            pb1.Image = iml_set.Images[0];

            // Centers the window on the primary screen.
            this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
            this.Top = (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;

            // Builds one cursor per tool from embedded resources. Their order matches palette rows
            // 0 to 4, which dg_cur_MouseDown relies on.
            CR_REG = new Cursor(new System.IO.MemoryStream(Properties.Resources.CUR_REG));
            CR_JMP = new Cursor(new System.IO.MemoryStream(Properties.Resources.CUR_JMP));
            CR_PAT = new Cursor(new System.IO.MemoryStream(Properties.Resources.CUR_PAT));
            CR_WAT = new Cursor(new System.IO.MemoryStream(Properties.Resources.CUR_WAT));
            CR_OTH = new Cursor(new System.IO.MemoryStream(Properties.Resources.CUR_OTH));

            // One row per tool (rows 0 to 4).
            dg_cur.Rows.Add();
            dg_cur.Rows.Add();
            dg_cur.Rows.Add();
            dg_cur.Rows.Add();
            dg_cur.Rows.Add();
            // Each palette row gets height CurH, the tool image in column "cur" and its caption in
            // column 1; the caption column is read-only.
            dg_cur.Rows[0].Height = CurH;
            dg_cur.Rows[1].Height = CurH;
            dg_cur.Rows[2].Height = CurH;
            dg_cur.Rows[3].Height = CurH;
            dg_cur.Rows[4].Height = CurH;
            dg_cur["cur", 0].Value = iml_bt.Images[0];
            dg_cur["cur", 1].Value = iml_bt.Images[1];
            dg_cur["cur", 2].Value = iml_bt.Images[2];
            dg_cur["cur", 3].Value = iml_bt.Images[3];
            dg_cur["cur", 4].Value = iml_bt.Images[4];
            dg_cur[1, 0].Value = "  Register operation";
            dg_cur[1, 1].Value = "  Branch control";
            dg_cur[1, 2].Value = "  Pattern creation";
            dg_cur[1, 3].Value = "  Wait for condition";
            dg_cur[1, 4].Value = "  Other control";

            dg_cur.AllowUserToResizeColumns = false;                   // COLUMドラッグを禁止
            dg_cur.AllowUserToResizeRows = false;                      // 行のドラッグを禁止
            dg_cur.Columns[1].ReadOnly = true;


            // Only tab page 5 is left visible, and NowTab records it.
            ChangeTabPageVisible(0, false);
            ChangeTabPageVisible(1, false);
            ChangeTabPageVisible(2, false);
            ChangeTabPageVisible(3, false);
            ChangeTabPageVisible(4, false);
            ChangeTabPageVisible(5, true);
            NowTab = 5;
            dg_cur.ClearSelection();
            p_tool.Visible = true;
            // IniEnd 1 lets Form1_Resize rebuild the grid; resize events during loading are
            // ignored until this point.
            IniEnd = 1;
            cb_DevSelNum.SelectedIndex = 0;
            // The device-number panel shows for FS or AM builds, or when the selected hardware
            // name contains "PSPC4". A negative HardNum means no hardware and skips the name
            // check.
            if ((FS_Version == true) || (AM_Version == true))
            {
                p_DevSelNum.Visible = true;
            }
            else
            {
                p_DevSelNum.Visible = false;
                if (HardNum >= 0)
                {
                    if (HARD_NAME[HardNum].Contains("PSPC4"))
                    {
                        p_DevSelNum.Visible = true;
                    }
                }
            }
            // The result indexes the iml_flow image list for the connection icon. When it is 7 and
            // a BLE name is known, the hardware box shows the hardware name followed by the BLE
            // name.
            int rts = FTDI_Open();

            p_UsbState.Image = iml_flow.Images[rts];
            if (rts == 7)
            {
                if (BLE_name != "")
                {

                    cb_SelHardWare.Text = HARD_NAME[HardNum] + BLE_name;
                    ChangeMenuString(Lng);
                }
            }
            ChangeMenuString(Lng);
            GetLimit();
            // Starts the 100 ms timer only after the device is opened and the limits are loaded.
            timer1.Interval = 100;
            timer1.Start();
            // Input method editing is turned off on these fields, so keystrokes go in directly as
            // typed characters.
            t_label.ImeMode = ImeMode.Disable;
            cb_AddSub.ImeMode = ImeMode.Disable;
            t_RegNum.ImeMode = ImeMode.Disable;
            t_SubVal.ImeMode = ImeMode.Disable;
            t_regnum2.ImeMode = ImeMode.Disable;
            t_subv.ImeMode = ImeMode.Disable;
            cb_JumpSel.ImeMode = ImeMode.Disable;
            tb_CompReg.ImeMode = ImeMode.Disable;
            tb_CompVal.ImeMode = ImeMode.Disable;
            c_jump_label.ImeMode = ImeMode.Disable;
            cb_Sel.ImeMode = ImeMode.Disable;
            t_time.ImeMode = ImeMode.Disable;
            tb_MaskVal2.ImeMode = ImeMode.Disable;
            tb_CompVal2.ImeMode = ImeMode.Disable;
            t_PRFH.ImeMode = ImeMode.Disable;
            t_PRFL.ImeMode = ImeMode.Disable;
            t_UpTime.ImeMode = ImeMode.Disable;
            t_DwTime.ImeMode = ImeMode.Disable;
            t_PRMV.ImeMode = ImeMode.Disable;
            cb_cw.ImeMode = ImeMode.Disable;
            cb_PatMode.ImeMode = ImeMode.Disable;
            cb_oth.ImeMode = ImeMode.Disable;

            // All four work images start as the same list entry.
            ImLablWk = iml_jmp.Images[2];
            ImFlowWk = iml_jmp.Images[2];
            ImJumpWk = iml_jmp.Images[2];
            ImFlow2Wk = iml_jmp.Images[2];

            //////////////// Tolerance comboBox
            cm_Tolerance.Top = l_Tv.Top - 6;
            // Places the tolerance list over l_Tv, offers values 0 to 9, and shows 0 to start.
            cm_Tolerance.Left = l_Tv.Left + 8;
            cm_Tolerance.Items.Clear();
            cm_Tolerance.Items.Add("0");
            cm_Tolerance.Items.Add("1");
            cm_Tolerance.Items.Add("2");
            cm_Tolerance.Items.Add("3");
            cm_Tolerance.Items.Add("4");
            cm_Tolerance.Items.Add("5");
            cm_Tolerance.Items.Add("6");
            cm_Tolerance.Items.Add("7");
            cm_Tolerance.Items.Add("8");
            cm_Tolerance.Items.Add("9");
            l_Tv.Text = "0";

            //////////////// Time_UP_out comboBox
            cm_TimeUp.Top = l_tu.Top - 6;
            cm_TimeUp.Left = l_tu.Left + 8;

            cm_TimeUp.Items.Clear();
            // Each entry is TimeUpList divided by 1000; for example 10000 is listed as "10". l_tu
            // then starts at "10" before SetTimeUpIndex runs.
            for (int aa = 0; aa < TimeUpList.Length; aa++)
            {
                cm_TimeUp.Items.Add((TimeUpList[aa]/1000).ToString());
            }

            l_TimeUp.Top = 6;
            l_TimeUp.Left = 2;
            l_tu.Top = 4;
            l_tu.Left = 38;
            l_tu.Text = ("10");
            l_ts.Top = 6;
            l_ts.Left = 56;
            SetTimeUpIndex();

            // Both logs are truncated on open; FormClosing closes them under the same conditions.
            if (hPulGen.TstW == 1)
            {
                hPulGen.TstWriter = new System.IO.StreamWriter("test.log", false, Encoding.GetEncoding("shift_jis"));
            }
            if (TstC == 1)
            {
                TstCWriter = new System.IO.StreamWriter("test_C.log", false, Encoding.GetEncoding("shift_jis"));
            }
            ////////////////
            string MutexName = "MotionPatternBuilder_2020";
            // createdNew is true only when no other running process holds this mutex name. The
            // work files are deleted on a normal close, so a work.pcl found at startup means the
            // closing path did not run. In that case a caution made from messages 25 to 27 appears
            // and the restore menu items are revealed.
            bool createdNew;
            Mutex mutex = new Mutex(true, MutexName, out createdNew);
            string work;
            // 前回終了していない場合
            if (createdNew == true)
            {
                work = CheckWork();
                if (work != "")
                {
                    if (System.IO.File.Exists(CurDir + "\\" + "work.pcl"))
                    {
                        string CAUTION;

                        CAUTION = mess_str[Lng, 25] + "\n";

                        CAUTION = CAUTION + mess_str[Lng, 26] + "\n\n";
                        CAUTION = CAUTION + mess_str[Lng, 27];

                        MessageBox.Show(CAUTION, "Caution");
                        restoreFlowchartRToolStripMenuItem.Visible = true;
                        toolStripMenuItem7.Visible = true;
                    }
                }
            }
            // Creates the log folder under CurDir if it is missing.
            if (Directory.Exists(CurDir + "\\log") == false)
            {
                Directory.CreateDirectory(CurDir + "\\log");
            }

            // The thread is created with Highest priority. ThreadRunning is set false and
            // ThreadLoop true before Start, so ThreadProc sees its loop flag already set.
            System.Diagnostics.Process hProc = System.Diagnostics.Process.GetCurrentProcess();
            ProcessID = hProc.Id;
            Threads = new Thread(ThreadProc);
            Threads.Priority = System.Threading.ThreadPriority.Highest;
            ThreadRunning = false;
            ThreadLoop = true;
            Threads.Start();
        }

        /// <summary>
        /// Closing is cancelled with a warning while BreakRow is 0 or more, using message 44 when
        /// start is enabled and 43 otherwise. It is also cancelled with message 43 when the device
        /// is open and start is disabled. Otherwise SoftwareExit decides: 0 lets the close proceed
        /// and shuts down the device, BLE service and thread; any other value cancels. The log
        /// writers and work files are then cleaned up in this branch.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            string msg = "";

            if (BreakRow >= 0)
            {
                if (bt_start.Enabled == true)
                {
                    msg = mess_str[Lng, 44];
                }
                else
                {
                    msg = mess_str[Lng, 43];
                }
                // Message texts may hold a literal backslash followed by n, which is turned into a
                // real line break here.
                if (msg.Contains("\\n"))
                {
                    msg = msg.Replace("\\n", Environment.NewLine);
                }

                MessageBox.Show(msg, mess_str[Lng, 29], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                e.Cancel = true;
            }
            else if ((FTDI_on == true) && (bt_start.Enabled == false))
            {
                msg = mess_str[Lng, 43];
                if (msg.Contains("\\n"))
                {
                    msg = msg.Replace("\\n", Environment.NewLine);
                }
                MessageBox.Show(msg, mess_str[Lng, 29], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                e.Cancel = true;
            }
            else
            {
                int gg = SoftwareExit();
                if (gg == 0)
                {
                    FTDI_Close();
                    if (clsBLE.isBleFind == true)
                    {
                        clsBLE.CHARACTERISTIC_UUID_RX.Service.Dispose();
                    }
                    // Both flags are cleared before Join, so ThreadProc can leave its loop and
                    // Join can return.
                    ThreadRunning = false;
                    ThreadLoop = false;
                    Threads.Join();
                    Threads.Abort();
                }
                else
                {
                    e.Cancel = true;
                }
                if (hPulGen.TstW == 1)
                {
                    hPulGen.TstWriter.Close();
                    hPulGen.TstWriter.Dispose();
                }
                if (TstC == 1)
                {
                    TstCWriter.Close();
                    TstCWriter.Dispose();
                }
                // Removes the three work files, so the next start does not show the leftover-work
                // caution.
                if (System.IO.File.Exists(CurDir + "\\" + "work.pcl"))
                {
                    System.IO.File.Delete(CurDir + "\\" + "work.pcl");
                }
                if (System.IO.File.Exists(CurDir + "\\" + "work.hst"))
                {
                    System.IO.File.Delete(CurDir + "\\" + "work.hst");
                }
                if (System.IO.File.Exists(CurDir + "\\" + "work.txt"))
                {
                    System.IO.File.Delete(CurDir + "\\" + "work.txt");
                }
            }
        }

        /// <summary>
        /// Normally calls FTDI_OpenClose and uses its code. If an earlier BLE step set BleRetry,
        /// that flag is consumed instead and code 77 is used. Code 7 waits, pumping events, while
        /// TimerFlag is 1001, then shows the BLE name. Any other code, 77 included, takes the else
        /// branch first. There, when BLE_Stage is 11, one MAX_UART_TRANSFER_2 byte is sent, the
        /// stage is reset and BleRetry is armed, so the next click takes the 77 path.
        /// </summary>
        private void p_UsbState_Click(object sender, EventArgs e)
        {
            int rts = 0;

            if (clsBLE.BleRetry == false)
            {
                rts = FTDI_OpenClose();
            }
            else
            {
                clsBLE.BleRetry = false;
                rts = 77;
            }
            if (rts == 7)
            {
                while (TimerFlag == 1001)
                {
                    CheckWindowsEvent();
                }

                if (BLE_name != "")
                {
                    cb_SelHardWare.Text = HARD_NAME[HardNum] + BLE_name;
                    ChangeMenuString(Lng);
                }

            }
            else
            {
                if ((FS_Version == false) && (AM_Version == false))
                {
                    p_DevSelNum.Visible = false;
                }
                if (BLE_Stage == 11)
                {
                    hPulGen.index = 0;
                    hPulGen.PileUpBuffer[hPulGen.index++] = MAX_UART_TRANSFER_2;
                    hPulGen.SendUsb();
                    BLE_Stage = 0;
                    FtdiOpenExStr = "";
                    clsBLE.textLog = "";
                    clsBLE.BleRetry = true;
                }
            }
            // Marks BLE as connected: BusType 100, the device flags set, hardware selection locked
            // and stage 11. It sends byte 249, and then maps the code to 7 for the icon.
            if (rts == 77)
            {
                clsBLE.isBleFind = true;
                hPulGen.BusType = 100;
                FTDI_on = true;
                OnDevice = true;
                cb_SelHardWare.Enabled = false;
                BLE_Stage = 11;
                FtdiOpenExStr = "GARVIRIO simple unit B";
                clsBLE.textLog = "Conect";
                hPulGen.index = 0;
                hPulGen.PileUpBuffer[hPulGen.index++] = 249;
                hPulGen.SendUsb();

                rts = 7;
            }
            p_UsbState.Image = iml_flow.Images[rts];
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            // Rebuilds the grid only after Form1_Load has finished.
            if (IniEnd == 1)
            {
                SetFlowChartGrid();
            }
        }

        /// <summary>
        /// Clears the flow chart highlights, repainting them white with codes 27 and 28, and
        /// removes the hover color from the palette row before showing the tool panel. The check on
        /// SelRow is above 0, so row 0 is never repainted here.
        /// </summary>
        private void ToolBox_On()
        {
            if (SelRow > 0)
            {
                PaintCell(SelRow, Color.White, 27);
                SelRow = -1;
            }
            if (MousePF > 0)
            {
                PaintCell(MousePF, Color.White, 28);
                MousePF = -1;
            }
            dg_cur.ClearSelection();
            if (MousePT >= 0)
            {
                dg_cur.Rows[MousePT].Cells[0].Style.BackColor = Color.White;
                dg_cur.Rows[MousePT].Cells[1].Style.BackColor = Color.White;
            }
            p_tool.Visible = true;
        }
        private void bt_tool_Click(object sender, EventArgs e)
        {
            ToolBox_On();
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            p_tool.Visible = false;
        }

        private void bt_exit_MouseEnter(object sender, EventArgs e)
        {
            // White while the pointer is over the exit button, and back to light yellow (255, 255,
            // 192) when it leaves.
            bt_exit.BackColor = Color.FromArgb(255, 255, 255);
        }

        private void bt_exit_MouseLeave(object sender, EventArgs e)
        {
            bt_exit.BackColor = Color.FromArgb(255, 255, 192);
        }

        /// <summary>
        /// dg_mouse is 0 outside the palette, 1 while hovering, 10 right after a tool is pressed
        /// and 11 once the pointer moves after that. Entering sets hover only below 10, so a tool
        /// already picked is kept.
        /// </summary>
        private void dg_cur_MouseEnter(object sender, EventArgs e)
        {
            if (dg_mouse < 10)
            {
                dg_mouse = 1;
            }
        }

        private void dg_cur_MouseLeave(object sender, EventArgs e)
        {
            // Leaving resets state only from hover. With a tool picked (10 or 11) the tool cursor
            // stays, so it can be carried outside the palette.
            if (dg_mouse == 1)
            {
                dg_cur.ClearSelection();
                dg_mouse = 0;
                Cursor = Cursors.Default;
            }
        }

        private void dg_cur_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // While hovering, moving onto a new row whitens the old one and highlights the new
            // one. Example: moving from row 1 to row 3 whitens row 1, colors row 3 and sets
            // MousePT to 3.
            if (dg_mouse == 1)
            {
                if (MousePT != e.RowIndex)
                {
                    if (MousePT >= 0)
                    {
                        dg_cur.Rows[MousePT].Cells[0].Style.BackColor = Color.White;
                        dg_cur.Rows[MousePT].Cells[1].Style.BackColor = Color.White;
                    }
                    MousePT = e.RowIndex;
                    dg_cur.Rows[e.RowIndex].Cells[0].Style.BackColor = Color.LemonChiffon;
                    dg_cur.Rows[e.RowIndex].Cells[1].Style.BackColor = Color.LemonChiffon;
                }
            }
            else
            {
                // The first move after a press changes state 10 to 11 and clears the grid's own
                // selection.
                if (dg_mouse == 10)
                {
                    dg_mouse = 11;
                    dg_cur.ClearSelection();
                }
            }
        }

        private void dg_cur_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void dg_cur_MouseDown(object sender, MouseEventArgs e)
        {
            // Picks the tool cursor from the hovered row; rows 0 to 4 match the cursors built in
            // Form1_Load. A MousePT of -1 leaves the cursor unchanged.
            switch (MousePT)
            {
                case 0:
                    this.Cursor = CR_REG;
                    break;
                case 1:
                    this.Cursor = CR_JMP;
                    break;
                case 2:
                    this.Cursor = CR_PAT;
                    break;
                case 3:
                    this.Cursor = CR_WAT;
                    break;
                case 4:
                    this.Cursor = CR_OTH;
                    break;
                case 5:
                    this.Cursor = Cursors.Default;
                    break;
            }
            // Records the chosen tool in cusel and enters the pressed state.
            if (MousePT >= 0)
            {
                cusel = MousePT;
                dg_mouse = 10;
                dg_cur.Rows[MousePT].Cells[0].Style.BackColor = Color.LemonChiffon;
                dg_cur.Rows[MousePT].Cells[1].Style.BackColor = Color.LemonChiffon;
            }
            // Releasing capture lets later mouse events, including the button release, reach the
            // control under the pointer rather than the palette.
            dg_cur.Capture = false;
        }

        private void dg_cur_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A release on a palette cell cancels the pick: default cursor and back to hover
            // state.
            dg_cur.ClearSelection();
            this.Cursor = Cursors.Default;
            dg_mouse = 1;
        }
    }
}
