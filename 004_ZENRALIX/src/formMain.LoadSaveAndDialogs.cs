/*
 * Loads, edits and saves register values, number bases and eight-entry port flags for up to four
 * axes, and connects the form's menus, text boxes and labels to them. On load the form first
 * builds its control arrays. It then reads a register and port ini file, trying one fallback name,
 * applies and deletes a one-shot set file, reads the two-column menu text, and sizes the form to
 * MaxAxis panels. Key, mouse and click handlers write edits into RegV_X, Base_X and the port
 * arrays and set modify, which FormClosing checks before the form may close. Saving writes the
 * same arrays back to both the ini file and the set file, in the section layout the loader
 * expects.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Text;

namespace ZENRALIX
{
    public partial class formMain : Form
    {

        //-------------------------------
        // 起動処理
        //-------------------------------
        private void formMain_Load(object sender, EventArgs e)
        {
            // Items that do not fit the menu width move to the overflow drop-down instead of being
            // cut off.
            menuStrip1.CanOverflow = true;
            foreach (ToolStripItem tsi in menuStrip1.Items)
            {
                tsi.Overflow = ToolStripItemOverflow.AsNeeded;
            }

            // FormMain_Activated clears TopMost, so the form comes to the front once at startup
            // and does not stay above other windows afterwards.
            TopMost = true;

            // 各レジスタ用配列
            Reg_X = new TextBox[4, 11] {
                        { prmv_tx, prfl_tx, prfh_tx, prur_tx, prdr_tx, prmg_tx, prdp_tx, prmd_tx, renv1_tx, renv2_tx, rirq_tx },
                        { prmv_ty, prfl_ty, prfh_ty, prur_ty, prdr_ty, prmg_ty, prdp_ty, prmd_ty, renv1_ty, renv2_ty, rirq_ty },
                        { prmv_tz, prfl_tz, prfh_tz, prur_tz, prdr_tz, prmg_tz, prdp_tz, prmd_tz, renv1_tz, renv2_tz, rirq_tz },
                        { prmv_tu, prfl_tu, prfh_tu, prur_tu, prdr_tu, prmg_tu, prdp_tu, prmd_tu, renv1_tu, renv2_tu, rirq_tu } };

            // レジスタラベル用配列
            Reg_b = new Label[4, 11] {
                        { prmv_lx, prfl_lx, prfh_lx, prur_lx, prdr_lx, prmg_lx, prdp_lx, prmd_lx, renv1_lx, renv2_lx, rirq_lx},
                        { prmv_ly, prfl_ly, prfh_ly, prur_ly, prdr_ly, prmg_ly, prdp_ly, prmd_ly, renv1_ly, renv2_ly, rirq_ly},
                        { prmv_lz, prfl_lz, prfh_lz, prur_lz, prdr_lz, prmg_lz, prdp_lz, prmd_lz, renv1_lz, renv2_lz, rirq_lz},
                        { prmv_lu, prfl_lu, prfh_lu, prur_lu, prdr_lu, prmg_lu, prdp_lu, prmd_lu, renv1_lu, renv2_lu, rirq_lu} };

            // パラレル出力信号位置用配列
            port_k_v = new int[4, 8];
            // port_v holds the per-axis command state, port_u_v the undo state and port_k_v
            // whether a port is used at all. Each is 4 axes by 8 ports, while each label array
            // below has only 4 columns per axis.
            port_v   = new int[4, 8];
            port_u_v = new int[4, 8];

            port_k_l = new Label[4, 4] {
                        { port_k_x_0, port_k_x_1, port_k_x_2, port_k_x_3 },
                        { port_k_y_0, port_k_y_1, port_k_y_2, port_k_y_3 },
                        { port_k_z_0, port_k_z_1, port_k_z_2, port_k_z_3 },
                        { port_k_u_0, port_k_u_1, port_k_u_2, port_k_u_3 } };

            port_l = new Label[4, 4] {
                        { port_x_0,   port_x_1,   port_x_2,   port_x_3 },
                        { port_y_0,   port_y_1,   port_y_2,   port_y_3 },
                        { port_z_0,   port_z_1,   port_z_2,   port_z_3 },
                        { port_u_0,   port_u_1,   port_u_2,   port_u_3 } };

            port_u_l = new Label[4, 4] {
                        { port_u_x_0, port_u_x_1, port_u_x_2, port_u_x_3 },
                        { port_u_y_0, port_u_y_1, port_u_y_2, port_u_y_3 },
                        { port_u_z_0, port_u_z_1, port_u_z_2, port_u_z_3 },
                        { port_u_u_0, port_u_u_1, port_u_u_2, port_u_u_3 } };

            //レジスタ名
            RegName = new string[15] { "PRMV", "PRFL", "PRFH", "PRUR", "PRDR", "PRDP", "PRIP", "PRUS", "PRDS", "PRMD", "PRMG", "RENV1", "RENV2", "RENV3", "RIRQ" };

            //レジスタ値
            RegV_X = new UInt32[4, 11] {
                { 100, 10, 500, 0, 0, 299, 0, 2, 2, 0, 0 },
                { 100, 10, 500, 0, 0, 299, 0, 2, 2, 0, 0 },
                { 100, 10, 500, 0, 0, 299, 0, 2, 2, 0, 0 },
                { 100, 10, 500, 0, 0, 299, 0, 2, 2, 0, 0 } };

            // データの桁の初期値
            DefF = new int[11] { 0, 0, 0, 0, 0, 2, 0, 1, 3, 4, 6 };

            // 16進、10進用配列
            Base_X = new int[4, 11];

            // データの桁の初期値
            Keta_XY = new int[11] { 8, 4, 4, 4, 4, 3, 6, 8, 8, 8, 8 };

            // メニュー用配列
            FormMenu = new string[2, 16, 60];

            //----------------------
            // 最初のINIファイル検索
            //----------------------
            string Path1 = System.Environment.CurrentDirectory;
            // All three cases build the same name from IniFileArg, so MaxAxis does not change
            // which file is tried first.
            string pf     = "";
            switch (MaxAxis)
            {
                case 2:
                    pf = "\\" + IniFileArg;
					break;

                case 4:
                    pf = "\\" + IniFileArg;
					break;

                default:
                    pf = "\\" + IniFileArg;
					break;
            }
            // Counts failed read attempts; the count decides both whether the fallback file is
            // tried and which message is shown.
            int err_mgs = 0;
            string str;

            // Runs at most twice: once with the first name and once with the fallback name after a
            // failure.
            while (true)
            {
                iniFileName = Path1 + pf;
                StreamReader iniReader = null;
                try
                {

                    StreamReader sr = new StreamReader(iniFileName);
                    iniReader = sr;

                    // it counts '#' header lines within one axis block, starting at -2. The first
                    // header gives -1 (language), then 0 (bases), 1 (register values), 2 (command
                    // ports) and 3 (undo ports); later headers push it past 3, so their lines are
                    // ignored. ik is the axis, iax the slot in the base or register list, ips the
                    // port slot, and bs and bs2 the codes expected for that port.
                    int it = -2;
                    int ik = 0;
                    int iax = 0;
                    int ips = 0;
                    byte bs = 24;
                    byte bs2 = 16;
                    while ((str = sr.ReadLine()) != null)
                    {
                        // Any exception in this loop jumps to the catch, such as an empty line, a
                        // header shorter than six characters, a non-numeric value or more entries
                        // than the arrays hold.
                        if (str[0] == '#')
                        {
                            // A '# next axis' header starts the next axis and resets every
                            // counter. The '#' separator line before it counts as an ordinary
                            // header.
                            if ((str[2] == 'n') && (str[3] == 'e') &&
                                (str[4] == 'x') && (str[5] == 't'))
                            {
                                ik++;
                                it = -2;
                                iax = 0;
                                ips = 0;
                                bs = 24;
                                bs2 = 16;
                            }
                            else
                            {
                                it++;
                                iax = 0;
                                ips = 0;
                                bs = 24;
                                bs2 = 16;
                            }
                        }
                        else if (it == -1)
                        {
                            // Language column: 0 checks the first language item, any other value
                            // checks the second.
                            SelL = Int32.Parse(str);
                            if (SelL == 0)
                            {
                                MM02_11.Checked = true;
                                MM02_12.Checked = false;
                            }
                            else
                            {
                                MM02_11.Checked = false;
                                MM02_12.Checked = true;
                            }
                        }
                        else if (it == 0)
                        {
                            // Bases are stored by position, column 0 upward, for as many lines as
                            // the section holds.
                            Base_X[ik, iax++] = Int32.Parse(str);
                        }
                        else if (it == 1)
                        {
                            // The value is parsed as Int64 and then cast, so values above the int
                            // range, up to the uint maximum, still load.
                            RegV_X[ik, iax++] = (UInt32)Int64.Parse(str);
                        }
                        else if (it == 2)
                        {
                            // In the command section, port i counts as on only when its code
                            // equals 24+i, because bs starts at 24 and steps once per line. For
                            // example, a third line (i=2) of 26 gives port_v 1, while 18 gives 0.
                            byte bt = (byte)Int64.Parse(str);
                            if (bt == bs)
                            {
                                port_v[ik, ips++] = 1;
                            }
                            else
                            {
                                port_v[ik, ips++] = 0;
                            }
                            ++bs;
                            ++bs2;
                        }
                        else if (it == 3)
                        {
                            // In the undo section, 24+i gives 1 and 16+i gives 2, which marks a
                            // port that is used but off. Anything else, such as 00, gives 0.
                            byte bt = (byte)Int64.Parse(str);
                            if (bt == bs)
                            {
                                port_u_v[ik, ips++] = 1;
                            }
                            else
                            {
                                if (bt == bs2)
                                {
                                    port_u_v[ik, ips++] = 2;
                                }
                                else
                                {
                                    port_u_v[ik, ips++] = 0;
                                }
                            }
                            ++bs;
                            ++bs2;
                        }
                    }
                    sr.Close();

                    //---------------------------------
                    // 演算処理
                    //---------------------------------
                    int i, j;
                    // A port is marked used when its command or undo flag is non-zero, and the
                    // marker 2 is then folded back to 0 so port_u_v holds only on or off. For
                    // example, codes 19 and 19 at i=3 give port_v 0 and port_u_v 2, which become
                    // port_k_v 1 and port_u_v 0. A port written as 00 in both sections stays 0 in
                    // all three arrays.
                    for (i = 0; i < 4; ++i)
                    {
                        for (j = 0; j < 8; ++j)
                        {
                            if ((port_v[i, j] == 0) && (port_u_v[i, j] == 0))
                            {
                                port_k_v[i, j] = 0;
                            }
                            else
                            {
                                port_k_v[i, j] = 1;
                                if (port_u_v[i, j] == 2)
                                {
                                    port_u_v[i, j] = 0;
                                }
                            }
                        }
                    }

                }
                catch
                {
                    // The reader is closed only if it was opened before the failure.
                    if (iniReader != null)
                    {
                        iniReader.Close();
                    }
                    // On the first failure the loop tries once more with the fixed
                    // ZENRALIX_I2C.ini. On the second failure it shows a message and gives up,
                    // and the built-in defaults stay in place.
                    ++err_mgs;
                    if (err_mgs == 1)
                    {
                        pf = "\\ZENRALIX_I2C.ini";
                        continue;
                    }
                    str = "";
                    MessageBox.Show("Initial file ?\n " + IniFileArg + " の読み込みに失敗したか、ファイルがないかのどちらかです。");
                }
                // Reached after a successful read or after the second failure, so the loop never
                // runs a third time. After a second failure, the values parsed before the error
                // are kept and the built-in defaults remain for the rest.
                break;
            }

            // A count of exactly one means the fallback file loaded after the first name failed.
            if (err_mgs == 1)
            {
                MessageBox.Show("Initial file ?\n " + IniFileArg + " が無いので ZENRALIX_I2C.ini で代用しました。");
            }

            //---------------------------------
            // set fileが存在する場合は設定して消す
            //---------------------------------
            SetFileName = Path1 + "\\set_file.ini";
            StreamReader setReader = null;
            try
            {
                StreamReader sr = new StreamReader(SetFileName);
                setReader = sr;

                // if1 is the axis. mod is the section: 0 for headers and register values, 1 for
                // command ports, 2 for undo ports. pt is the port slot, and bs is the code that
                // means on for that slot.
                int if1 = 0;
                int mod = 0;
                int pt = 0;
                byte bs = 24;
                while ((str = sr.ReadLine()) != null)
                {
                    // Short lines are padded so that str[1] can always be read below.
                    if (str.Length < 2)
                    {
                        str = str + "     ";
                    }
                    // In section 0, a header whose second character is not '#' is matched by its
                    // exact text. Its register values are read with separate ReadLine calls, so
                    // they never pass through the loop as lines of their own. A header starting
                    // with '##' falls through to the next branch.
                    if ((str[1] != '#') && (mod == 0))
                    {
                        if (str == "# default")
                        {       // レジスタ設定
                            // These values must be in the same order that makeSetFile writes them,
                            // since they are read by position after the header.
                            RegV_X[if1, PRMV] = (uint)Int64.Parse(sr.ReadLine());
                            RegV_X[if1, PRFL] = (uint)Int64.Parse(sr.ReadLine());
                            RegV_X[if1, PRFH] = (uint)Int64.Parse(sr.ReadLine());
                            RegV_X[if1, PRUR] = (uint)Int64.Parse(sr.ReadLine());
                            RegV_X[if1, PRDR] = (uint)Int64.Parse(sr.ReadLine());
                            RegV_X[if1, PRMG] = (uint)Int64.Parse(sr.ReadLine());
                            RegV_X[if1, PRDP] = (uint)Int64.Parse(sr.ReadLine());
                            RegV_X[if1, PRMD] = (uint)Int64.Parse(sr.ReadLine());
                        }
                        else if (str == "# value")
                        {
                            RegV_X[if1, RENV1] = (uint)Int64.Parse(sr.ReadLine());
                            RegV_X[if1, RENV2] = (uint)Int64.Parse(sr.ReadLine());
                            RegV_X[if1, RIRQ] = (uint)Int64.Parse(sr.ReadLine());
                        }
                        else if (str == "# command")
                        {
                            // Lines after this header are command port codes, until '#
                            // command-undo' switches to the undo section.
                            mod = 1;
                            bs = 24;
                        }
                    }
                    else if (str[0] == '#')
                    {
                        // '# next axis' moves to the next axis and returns to section 0. bs is
                        // reset only by the command headers.
                        if ((str[2] == 'n') && (str[3] == 'e') &&
                            (str[4] == 'x') && (str[5] == 't'))
                        {
                            ++if1;
                            mod = 0;
                            pt = 0;
                        }
                        else if (str == "# command-undo")
                        {
                            mod = 2;
                            pt = 0;
                            bs = 24;
                        }
                        else if (str == "# rename port")
                        {
                            // Reading stops at this header, and any lines after it are ignored.
                            break;
                        }
                    }
                    else
                    {
                        // A code of 0 marks the port unused. Any other code marks it used, and it
                        // is on only when it equals bs, the current 24+slot. For example, 29 in
                        // the sixth slot gives 1, and 21 gives 0.
                        byte bt = (byte)Int64.Parse(str);
                        if (bt == 0)
                        {
                            port_k_v[if1, pt++] = 0;
                        }
                        else
                        {
                            // The used flag is set before pt advances, so this write and the
                            // on/off write below land on the same port.
                            port_k_v[if1, pt] = 1;  // 出力端子マーク
                            int k;
                            if (bt == bs)
                            {
                                k = 1;
                            }
                            else
                            {
                                k = 0;
                            }
                            // Section 1 fills the command array, and section 2 fills the undo
                            // array.
                            if (mod == 1)
                            {
                                port_v[if1, pt++] = k;
                            }
                            else
                            {
                                port_u_v[if1, pt++] = k;
                            }
                        }
                        ++bs;
                    }
                }

                sr.Close();
            }
            catch
            {
                if (setReader != null)
                {
                    setReader.Close();
                }
                str = "";
            }
            // The file is deleted whether or not it parsed, so its values apply once, at the first
            // start after a save.
            if (File.Exists(SetFileName))
            {
                try
                {
                    // A failed delete is ignored, and loading carries on.
                    File.Delete(SetFileName);
                }
                catch
                {
                    str = "";
                }
            }

            //-----------------
            // メニューテキスト
            //-----------------
            string pf_menu = Path1 + "\\HSW_PSPC4_I2C_menu_text.ini";
            StreamReader mr;
            try
            {
                // The menu text is read as Shift-JIS.
                mr = new StreamReader(pf_menu, Encoding.GetEncoding("shift_jis"));
            }
            catch
            {
                str = "";
                MessageBox.Show("menu_text\nHSW_PSPC4_I2C_menu_text.ini がありません。。");
                // Returning here skips the menu text, the layout, the display set-up and
                // centering, and leaves first and modify unchanged.
                return;
            }

            // iM is the menu block and starts at -1, so the first 'M' line selects block 0. im is
            // the entry within the block, and imj is the language column.
            int iM = -1;
            int im = 0;
            int imj = 0;
            while ((str = mr.ReadLine()) != null)
            {
                // Blank lines are skipped, so str[0] is read only when the line has a character.
                if ((str.Length > 0) && (str[0] != '#'))
                {
                    if (str[0] == 'M')
                    {
                        ++iM;
                        im = 0;
                    }
                    else
                    {
                        // A 'j' line selects column 0 and an 'e' line column 1. Any other leading
                        // character keeps the current column.
                        if (str[0] == 'j')
                        {
                            imj = 0;
                        }
                        else if (str[0] == 'e')
                        {
                            imj = 1;
                        }
                        // The text after the first two characters is stored. For example, "e:File"
                        // as the first entry of block 0 stores "File" at [1, 0, 0].
                        FormMenu[imj, iM, im] = str.Substring(2, str.Length - 2);
                        // im advances only after a column-1 line, so a column-0 line and the
                        // column-1 line after it share one slot.
                        im += imj;
                    }
                }
            }
            mr.Close();

            // フォームをパネルが3つ入る大きさに変更
            int iY = this.ClientSize.Height;
            // Panels are placed left to right with 10-pixel gaps, panel n starting at 10*n +
            // width*(n-1). With a width of 300, panel2 starts at 320, panel3 at 630 and panel4 at
            // 940.
            panel1.Left = 10;
            panel2.Left = (panel1.Left * 2) + panel1.Width;
            panel3.Left = (panel1.Left * 3) + (panel1.Width * 2);
            panel4.Left = (panel1.Left * 4) + (panel1.Width * 3);
            // The client width fits two panels for 2, four panels for 4 and one panel for any
            // other MaxAxis. The save and exit buttons go under the last visible panel.
            switch (MaxAxis)
            {
                case 2:
                    int iX = ((panel1.Left * 3) + (panel1.Width * 2));
                    ClientSize = new System.Drawing.Size(iX, iY);
                    bt_save.Left = panel2.Left;
                    bt_exit.Left = panel2.Left + bt_save.Width + 6;
                    this.Text = "  Hardware settings for PSPC4 (2)";
                    break;

                case 4:
                    iX = ((panel1.Left * 5) + (panel1.Width * 4));
                    ClientSize = new System.Drawing.Size(iX, iY);
                    bt_save.Left = panel4.Left;
                    bt_exit.Left = panel4.Left + bt_save.Width + 6;
                    this.Text = "  Hardware settings for PSPC4_user";
                    break;

                default:
                    iX = (panel1.Left * 2) + panel1.Width;
                    ClientSize = new System.Drawing.Size(iX, iY);
                    bt_save.Left = panel1.Left;
                    bt_exit.Left = panel1.Left + bt_save.Width + 6;
                    this.Text = "  Hardware settings : PSPC4 (1)";
                    break;
            }

            // Menu text is applied first, and through AdjustmentMenu it also sets the height.
            // Centering then uses the final size.
            SetMenu_FormAll();
            AllDataDisp();
            AllDispBaseSet();
            // フォームを中央に
            this.Left = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
            this.Top = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
            // Manual keeps the position computed above instead of letting the system choose one.
            this.StartPosition = FormStartPosition.Manual;

            // modify is cleared last, so the form starts unmodified whatever the earlier steps
            // set.
            first = 1;
            modify = 0;

        }

        //-------------------------------
        // フォームアクティブ時
        //-------------------------------
        private void FormMain_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, so TopMost stays off after the first one.
            TopMost = false;
        }

        //-------------------------
        // メニュー位置調整
        //-------------------------
        private void AdjustmentMenu()
        {
            // form位置調整
            int iY = menuStrip1.Height + (panel3.Height) + bt_save.Height + 12;
            // Height is the menu, panel3 and one button, plus 12 pixels of margin; the width is
            // kept as the load step set it.
            int iX = ClientSize.Width;
            this.ClientSize = new Size(iX, iY);

            this.ClientSize = this.ClientSize;

            // Every panel sits 4 pixels below the menu, and both buttons sit 4 pixels below
            // panel1.
            panel1.Top = menuStrip1.Top + menuStrip1.Height + 4;
            panel2.Top = menuStrip1.Top + menuStrip1.Height + 4;
            panel3.Top = menuStrip1.Top + menuStrip1.Height + 4;
            panel4.Top = menuStrip1.Top + menuStrip1.Height + 4;

            bt_save.Top = panel1.Top + panel1.Height + 4;
            bt_exit.Top = panel1.Top + panel1.Height + 4;
        }

        //-------------------------
        // 値部分の文字列を切り出して返す
        //-------------------------
        private string GetContents(string str)
        {
            // Drops the last six characters; a string shorter than six characters throws
            // ArgumentOutOfRangeException.
            return (str.Substring(0, str.Length - 6));
        }

        //-------------------------
        // 基数に応じた入力桁数の設定
        //-------------------------
        private void AllDispBaseSet()
        {
            // Ten characters fit the largest decimal uint, 4294967295, and eight fit FFFFFFFF. Any
            // base other than 1 gets the hex length.
            for (int axs = 0; axs < MaxAxis; ++axs)
            {
                for (int i = 0; i < MaxReg; ++i)
                {
                    if (Base_X[axs, i] == 1)
                    {
                        Reg_X[axs, i].MaxLength = 10;
                    }
                    else
                    {
                        Reg_X[axs, i].MaxLength = 8;
                    }
                }
            }
        }

        //-------------------------
        // メニュー表示文字の設定
        //-------------------------
        private void SetMenu_FormAll()
        {
            // FormMenu must already be filled and SelL set, since both methods read FormMenu[SelL,
            // ...]. The layout is adjusted after the texts change.
            SetMenu_Form1();
            SetMenu_Form14();
            // 位置調整
            AdjustmentMenu();
        }

        //------------------------------
        // フォーム1
        //------------------------------
        private void SetMenu_Form1()
        {
            // Block 0 of the menu text holds these items, in the order their lines appear in the
            // file.
            MM00_00.Text = FormMenu[SelL, 0, 0];         // ファイル
            MM00_02.Text = FormMenu[SelL, 0, 1];         // 保存
            MM00_03.Text = FormMenu[SelL, 0, 2];         // 終了
            MM01_00.Text = FormMenu[SelL, 0, 3];         // 表示
            MM01_07.Text = FormMenu[SelL, 0, 4];         // PRMD
            MM01_08.Text = FormMenu[SelL, 0, 5];         // RENV1
            MM01_09.Text = FormMenu[SelL, 0, 6];         // RENV2
            MM01_10.Text = FormMenu[SelL, 0, 7];         // RENV3
            MM01_11.Text = FormMenu[SelL, 0, 8];         // RIRQ
            MM01_12.Text = FormMenu[SelL, 0, 9];         // PRMG
            MM02_00.Text = FormMenu[SelL, 0, 10];
            MM02_01.Text = FormMenu[SelL, 0, 11];
            MM02_03.Text = FormMenu[SelL, 0, 12];        // Version
            MM02_11.Text = FormMenu[SelL, 0, 13];        // 日本語
            MM02_12.Text = FormMenu[SelL, 0, 14];        // 英語

            MM10_00.Text = FormMenu[SelL, 0, 15];
            MM10_00y.Text = FormMenu[SelL, 0, 16];
            MM10_00z.Text = FormMenu[SelL, 0, 17];
            MM10_00u.Text = FormMenu[SelL, 0, 18];


        }

        //------------------------------
        // チェクボックスのチェック、アンチェックの設定
        //------------------------------
        public void SetCheckBox(CheckBox cb, uint RegV, UInt32 mask)
        {
            // The box is checked when any bit of mask is set in RegV. For example, mask 0x6 with
            // RegV 0x4 checks it.
            if ((RegV & mask) == 0)
            {
                cb.Checked = false;
            }
            else
            {
                cb.Checked = true;
            }
        }

        //------------------------------
        // フォーム14
        //------------------------------
        public void SetMenu_Form14()
        {
            // Does nothing until the version window exists.
            if (hVer != null)
            {
                hVer.l_name.Text = FormMenu[SelL, 12, 0];
                hVer.l_ver.Text = "Ver. " + Version + "  /  " + VerDate;
                // The chip label follows MaxAxis with the same three cases as the window title.
                switch (MaxAxis)
                {
                    case 2:
                        hVer.l_Asic.Text = "PSPC4 (2)";
                        break;

                    case 4:
                        hVer.l_Asic.Text = "PSPC4";
                        break;

                    default:
                        hVer.l_Asic.Text = "PSPC4 (1)";
                        break;
                }
            }
        }

        //-----------------
        // ファイルに書き込み（終了せず）
        //-----------------
        private void SaveParameters()
        {
            // *.iniファイルへの書込み
            StreamWriter sr = new StreamWriter(iniFileName, false, Encoding.GetEncoding("shift_jis"));

            // Axes 0 to 3 are written as X, Y, Z and U; any index of 3 or more uses U.
            string sxyz;
            int j = 0;
            // The ini file loaded at startup, which may be the fallback, is overwritten with the
            // current values.
            for (; j < MaxAxis; ++j) 
            {
                if (j == 0)
                {
                    sxyz = "X";
                }
                else
                {
                    // The loader advances the axis only on the '# next axis' header; the separator
                    // line just counts as a header.
                    sr.Write("##########################################\n");
                    sr.Write("# next axis\n");
                    switch (j)
                    {
                        case 1:
                            sxyz = "Y";
                            break;

                        case 2:
                            sxyz = "Z";
                            break;

                        default:
                            sxyz = "U";
                            break;
                    }
                }
                // The language is written for every axis; the loader keeps the last value it
                // reads.
                sr.Write("# 言語\n");
                sr.Write(SelL + "\n");
                sr.Write("# 基数-" + sxyz + "\n");
                for (int i = 0; i < MaxReg; ++i)
                {
                    sr.Write(Base_X[j, i] + "\n");
                }
                sr.Write("# レジスタ値-" + sxyz + "\n");
                // The loader stores register values by position, column 0 upward, so this order
                // must match the column order of these constants.
                sr.Write(RegV_X[j, PRMV] + "\n");
                sr.Write(RegV_X[j, PRFL] + "\n");
                sr.Write(RegV_X[j, PRFH] + "\n");
                sr.Write(RegV_X[j, PRUR] + "\n");
                sr.Write(RegV_X[j, PRDR] + "\n");
                sr.Write(RegV_X[j, PRMG] + "\n");
                sr.Write(RegV_X[j, PRDP] + "\n");
                sr.Write(RegV_X[j, PRMD] + "\n");
                sr.Write(RegV_X[j, RENV1] + "\n");
                sr.Write(RegV_X[j, RENV2] + "\n");
                sr.Write(RegV_X[j, RIRQ] + "\n");
                sr.Write("# command\n");
                {
                    // For port i, a used port is written as 16+i when off and 24+i when on, and an
                    // unused port as 00. For example, port 5 on is written as 29.
                    for (int i = 0, bd = 16; i < 8; ++i, ++bd)
                    {
                        if (port_k_v[j, i] == 1)
                        {
                            if (port_v[j, i] == 0)
                            {
                                sr.Write(bd.ToString() + "\n");
                            }
                            else
                            {
                                sr.Write((bd + 8).ToString() + "\n");
                            }
                        }
                        else
                        {
                            sr.Write("00\n");
                        }
                    }
                }
                // The undo section is written the same way from port_u_v, which the loader turns
                // back into 0 or 1.
                sr.Write("# command-undo\n");
                {
                    for (int i = 0, bd = 16; i < 8; ++i, ++bd)
                    {
                        if (port_k_v[j, i] == 1)
                        {
                            if (port_u_v[j, i] == 0)
                            {
                                sr.Write(bd.ToString() + "\n");
                            }
                            else
                            {
                                sr.Write((bd + 8).ToString() + "\n");
                            }
                        }
                        else
                        {
                            sr.Write("00\n");
                        }
                    }
                }
            }
            sr.Close();
        }
      
        //-----------------
        // setファイル作成（起動時に参照し、削除する）
        //-----------------
        private void makeSetFile()
        {
            // setファイルへの書込み
            StreamWriter sr = new StreamWriter(SetFileName, false, Encoding.GetEncoding("shift_jis"));

            // Only register values and port codes are written here; bases and language are kept
            // only in the ini file.
            for (int j = 0; j < MaxAxis; ++j)
            {
                if (j > 0)
                {
                    sr.Write("##########################################\n");
                    sr.Write("# next axis\n");
                }
                // Load matches these header lines by exact text, so they must match the strings it
                // compares.
                sr.Write("# default\n");
                sr.Write(RegV_X[j, PRMV] + "\n");
                sr.Write(RegV_X[j, PRFL] + "\n");
                sr.Write(RegV_X[j, PRFH] + "\n");
                sr.Write(RegV_X[j, PRUR] + "\n");
                sr.Write(RegV_X[j, PRDR] + "\n");
                sr.Write(RegV_X[j, PRMG] + "\n");
                sr.Write(RegV_X[j, PRDP] + "\n");
                sr.Write(RegV_X[j, PRMD] + "\n");
                sr.Write("# value\n");
                sr.Write(RegV_X[j, RENV1] + "\n");
                sr.Write(RegV_X[j, RENV2] + "\n");
                sr.Write(RegV_X[j, RIRQ] + "\n");
                sr.Write("# command\n");
                {
                    for (int i = 0, bd = 16; i < 8; ++i, ++bd)
                    {
                        if (port_k_v[j, i] == 1)
                        {
                            if (port_v[j, i] == 0)
                            {
                                sr.Write(bd.ToString() + "\n");
                            }
                            else
                            {
                                sr.Write((bd + 8).ToString() + "\n");
                            }
                        }
                        else
                        {
                            sr.Write("00\n");
                        }
                    }
                }
                sr.Write("# command-undo\n");
                {
                    for (int i = 0, bd = 16; i < 8; ++i, ++bd)
                    {
                        if (port_k_v[j, i] == 1)
                        {
                            if (port_u_v[j, i] == 0)
                            {
                                sr.Write(bd.ToString() + "\n");
                            }
                            else
                            {
                                sr.Write((bd + 8).ToString() + "\n");
                            }
                        }
                        else
                        {
                            sr.Write("00\n");
                        }
                    }
                }
            }
            sr.Close();
        }

        //------------------
        // 終了時保障
        //------------------
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With unsaved edits, the user is asked using menu text entries 24 (message) and 25
            // (caption). No cancels the close, and Yes closes without saving.
            if (modify == 1)
            {
                DialogResult dr = System.Windows.Forms.MessageBox.Show(FormMenu[SelL, 0, 24],
                    FormMenu[SelL, 0, 25], MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dr == System.Windows.Forms.DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        //-------------------------------
        // テキストフォーム起動
        //-------------------------------
        private void Launch_RMD()
        {
            // Keeps one window of each kind: a new one is created when none exists or the last was
            // closed and disposed, otherwise the open one is activated. Show(this) makes this form
            // its owner.
            if ((hRmd == null) || (hRmd.IsDisposed))
            {
                hRmd = new Form7(this);
                hRmd.Show(this);
            }
            else
            {
                hRmd.Activate();
            }
        }
        private void Launch_RENV1()
        {
            if ((hRenv1 == null) || (hRenv1.IsDisposed))
            {
                hRenv1 = new Form8(this);
                hRenv1.Show(this);
            }
            else
            {
                hRenv1.Activate();
            }
        }
        private void Launch_RENV2()
        {
            if ((hRenv2 == null) || (hRenv2.IsDisposed))
            {
                hRenv2 = new Form9(this);
                hRenv2.Show(this);
            }
            else
            {
                hRenv2.Activate();
            }
        }
        private void Launch_RENV3()
        {
        }
        private void Launch_RIRQ()
        {
            if ((hRirq == null) || (hRirq.IsDisposed))
            {
                hRirq = new Form11(this);
                hRirq.Show(this);
            }
            else
            {
                hRirq.Activate();
            }
        }
        private void Launch_RMG()
        {
            if ((hRmg == null) || (hRmg.IsDisposed))
            {
                hRmg = new Form12(this);
                hRmg.Show(this);
            }
            else
            {
                hRmg.Activate();
            }
        }

        //***************************
        // メニュー機能
        //***************************
        // RMD
        private void MM01_07_Click(object sender, EventArgs e)
        {
            // gidx is set to the register index before the window is created or activated.
            gidx = PRMD;
            Launch_RMD();
        }
        // ENV1
        private void MM01_08_Click(object sender, EventArgs e)
        {
            gidx = RENV1;
            Launch_RENV1();
        }
        // ENV2
        private void MM01_09_Click(object sender, EventArgs e)
        {
            gidx = RENV2;
            Launch_RENV2();
        }
        // ENV3
        private void MM01_10_Click(object sender, EventArgs e)
        {
        }
        // IRQ
        private void MM01_11_Click(object sender, EventArgs e)
        {
            gidx = RIRQ;
            Launch_RIRQ();
        }
        // PRMG
        private void MM01_12_Click(object sender, EventArgs e)
        {
            gidx = PRMG;
            Launch_RMG();
        }

        // バージョン
        private void MM02_03_Click(object sender, EventArgs e)
        {
            // hVer must be assigned before SetMenu_Form14 is called, because that method does
            // nothing while hVer is null.
            if ((hVer == null) || (hVer.IsDisposed))
            {
                hVer = new Form14();
                hVer.Owner = this;
                SetMenu_Form14();
                hVer.Show();
            }
            else
            {
                SetMenu_Form14();
                hVer.Activate();
            }
        }

        //----------------
        // 受信テキストのデータ処理
        //----------------
        private int RegData(string str, ref UInt32 RegData, ref byte Axis)
        {
            // Returns -1 for comment lines; otherwise it returns the name's position in RegName,
            // or -1 if no name matches.
            int ts_ret = -1;
            int ts_p1 = -1;
            int ts_p2 = -1;
            String nameStr;
            String valueStr;
            int ts;

            // For comment lines, RegData and Axis are left unchanged.
            if (str[0] == '#')
            {
                return (ts_ret);
            }

            // Only the first '=' separates the name from the value.
            for (ts = 0; ts < str.Length; ++ts)
            { //* =
                if (str[ts] == '=')
                {
                    ts_p2 = ts;
                    break;
                }
            }
            // The name runs from the third character up to '='. For example, "X:PRMD=2" gives name
            // PRMD and value 2, returns 9 (its position in RegName) and sets Axis to 1.
            nameStr = str.Substring(2, ts_p2 - 2);
            valueStr = str.Substring(ts_p2 + 1, (str.Length - ts_p2 - 1));

            for (ts = 0; ts < RegName.Length; ++ts)
            { //* 名前 n
                if (nameStr == RegName[ts])
                {
                    ts_p1 = ts;
                    break;
                }
            }
            // Axis is 1 for a line starting with 'X' and 2 for any other leading character.
            if (str[0] == 'X')
            {
                Axis = 1;
            }
            else
            {
                Axis = 2;
            }
            // UInt32.Parse throws on a negative, non-numeric or out-of-range value.
            RegData = UInt32.Parse(valueStr);
            ts_ret = ts_p1;
            return (ts_ret);
        }

        //*******************
        // メニュー機能
        //*******************
        // 保存クリック
        private void MM00_02_Click(object sender, EventArgs e)
        {
            // The ini file and the set file get the same values, and the unsaved flag is cleared
            // only after both writes return.
            SaveParameters();     // iniファイル書込み
            makeSetFile();                      // set file書込み
            modify = 0;
        }
        // 終了クリック
        private void MM00_03_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which asks first if there are unsaved edits.
            Close();
        }
        // 日本語クリック
        private void japaneseJToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Selects language column 0, updates both check marks and re-applies every menu text.
            SelL = 0;
            MM02_11.Checked = true;
            MM02_12.Checked = false;
            SetMenu_FormAll();
        }
        // 英語語クリック
        private void englishEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelL = 1;
            MM02_11.Checked = false;
            MM02_12.Checked = true;
            SetMenu_FormAll();
        }

        //* ------------
        //* チェックボックス数値取得
        //* ------------
        public uint CheckCk(CheckBox cb, int sft, uint val)
        {
            // The bit at sft is ORed into val when the box is checked. For example, val 0x10 with
            // sft 2 gives 0x14.
            UInt32 to = 0u;		
            if (cb.Checked == true) {
                to = 1;
            }
            to = val | (to << sft);
            return to;
        }
        //* ------------
        //* combo数値取得
        //* ------------
        public uint CheckSelIdx(ComboBox cb, int sft, int bits, uint val)
        {
            uint wi1;
            uint wl1 = 0u;
            for (int i = 0; i < bits; ++i)
            {
                wl1 = (wl1 << 1) & 1;
            }
            wi1 = (uint)cb.SelectedIndex;
            // The result is val ORed with the selected index shifted by sft. For example, index 3
            // with sft 4 and val 1 gives 0x31.
            wi1 = val | (wi1 << sft);
            return wi1;
        }

        //* ------------
        //* 軸チェック checkテキスト下３桁は添え字
        //* ------------
        private int CheckAxis(int tads)
        {
            // The hundreds in a tag choose the axis, and the remainder is returned. For example,
            // 205 sets SelAxis 2 and returns 5. Tags of 400 or more still give axis 3.
            if (tads >= 300)
            {
                tads -= 300;
                SelAxis = 3;
            }
            else if (tads >= 200)
            {
                tads -= 200;
                SelAxis = 2;
            }
            else if (tads >= 100)
            {
                tads -= 100;
                SelAxis = 1;
            }
            else
            {
                SelAxis = 0;
            }
            return tads;
        }
        //* ------------
        //* 軸 & port チェック checkテキスト下３桁は添え字
        //* ------------
        private int CheckAxis2(int tads, ref int IorU)
        {
            // An offset of 1000 marks the undo array. For example, 1203 gives IorU 1, SelAxis 2
            // and returns 3.
            if (tads >= 1000)
            {
                IorU = 1;
                tads -= 1000;
            }
            else
            {
                IorU = 0;
            }
            if (tads >= 300)
            {
                tads -= 300;
                SelAxis = 3;
            }
            else if (tads >= 200)
            {
                tads -= 200;
                SelAxis = 2;
            }
            else if (tads >= 100)
            {
                tads -= 100;
                SelAxis = 1;
            }
            else
            {
                SelAxis = 0;
            }
            return tads;
        }
        //----------------------------
        // 右クリックで基数切替
        //----------------------------
        private void Prmv_tx_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                string txs = (string)((TextBox)sender).Tag;
                // Here the local MaxAxis hides the field and holds the register index decoded from
                // the tag.
                int MaxAxis;
                MaxAxis = CheckAxis(Int32.Parse(txs));
                // Right-click toggles the register's base and its input length, then redraws that
                // one register.
                if (Base_X[SelAxis, MaxAxis] == 0)
                {
                    // 現在は16進表示なので、10進に変更
                    Base_X[SelAxis, MaxAxis] = 1;
                    Reg_X[SelAxis, MaxAxis].MaxLength = 10;
                }
                else
                {
                    // 現在は10進表示なので、16進に変更
                    Base_X[SelAxis, MaxAxis] = 0;
                    Reg_X[SelAxis, MaxAxis].MaxLength = 8;
                }
                DispReg(MaxAxis, MaxAxis, SelAxis);
            }
        }

        // キーダウンで入力キー絞り込み用
        private void Prmv_tx_KeyDown(object sender, KeyEventArgs e)
        {
            int kyo;
            int kyo_flg = 0;

            // Key codes compared here: 48–57 are top-row digits, 96–105 numpad digits, 65–70 A–F,
            // and 109 and 189 the two minus keys.
            kyo = (int)e.KeyCode;
            // Cleared on each key, so only the current key can be suppressed.
            KeyCansel = 0;

            // ファンクションキーはスルー
            if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right) || (e.KeyCode == Keys.ShiftKey) || (e.KeyCode == Keys.Back)) return;

            // Delete, the arrow keys, Shift and Backspace return above with KeyCansel still 0, so
            // editing keys always pass.
            TextBox thistxObj = (TextBox)sender;		//対象になったコントロールを取得
            string txs = (string)thistxObj.Tag;
            int MaxAxis;
            MaxAxis = CheckAxis(Int32.Parse(txs));
            if ((kyo < 48) || (kyo > 57))       //0-9
            {
                if ((kyo < 96) || (kyo > 105))  //テンキー0-9
                {
                    // In hex mode, only the letters A–F are allowed besides digits.
                    if (Base_X[SelAxis, MaxAxis] == 0)
                    {
                        if ((kyo < 65) || (kyo > 70)) KeyCansel = 1;       //A~F
                    }
                    else
                    {
                        // In decimal mode, a minus key is the only non-digit allowed, and only
                        // with the caret at position 0.
                        if ((thistxObj.SelectionStart != 0) || ((kyo != 109) && (kyo != 189)))
                        {
                            KeyCansel = 1;
                        }
                        else {
                            if ((kyo_flg == 1) && ((thistxObj.SelectionStart > 0) || (thistxObj.SelectionLength == 0)))
                            {
                                KeyCansel = 1;
                            }
                            else
                            {
                                // A minus sign is accepted only for register index 0 and
                                // suppressed for every other register.
                                if (MaxAxis == 0)
                                {
                                    kyo = 45;	//マイナス
                                }
                                else
                                {
                                    KeyCansel = 1;
                                }
                            }
                        }
                    }
                }
                else
                {	//テンキー
                    kyo = kyo - 48;
                }
            }
        }
        private void Prmv_tx_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress follows KeyDown for the same key, so the flag set there suppresses the
            // typed character here, and it is cleared for the next key.
            if (KeyCansel == 1)
            {
                KeyCansel = 0;
                e.Handled = true;		// イベントキャンセル
            }
        }

        private void Prmv_tx_KeyUp(object sender, KeyEventArgs e)
        {
            // After each key release, the whole text is re-parsed into RegV_X for the axis and
            // register from the tag.
            int its;
            TextBox thistxObj = (TextBox)sender;		//対象になったコントロールを取得
            string txs = (string)thistxObj.Tag;
            int MaxAxis;
            MaxAxis = CheckAxis(Int32.Parse(txs));
            if (Base_X[SelAxis, MaxAxis] == 0)
            {
                if (thistxObj.Text.Length == 0)
                {
                    its = 0;
                }
                else
                {
                    // Convert.ToInt32 with base 16 returns a negative number above 7FFFFFFF; for
                    // example, FFFFFFFF gives -1, which the cast back to uint restores as
                    // 0xFFFFFFFF.
                    its = Convert.ToInt32(thistxObj.Text, 16);
                }
            }
            else
            {
                double dblChkVal;
                // Text that does not parse, such as an empty box or a lone '-', gives 0.
                double.TryParse(thistxObj.Text, out dblChkVal);
                // Going through long and then an unchecked int keeps the full uint range. For
                // example, 4294967295 becomes -1 and is stored as 0xFFFFFFFF.
                its = unchecked((int)(long)dblChkVal);
            }
            if (RegV_X[SelAxis, MaxAxis] != its)
            {
                RegV_X[SelAxis, MaxAxis] = (UInt32)its;
            }
            return;
        }
        // default set
        private void Button1_Click(object sender, EventArgs e)
        {
            Button thiscbObj = (Button)sender;      //対象になったコントロールを取得
            string idx = (string)thiscbObj.Tag;

            int MaxAxis;
            MaxAxis = CheckAxis(Int32.Parse(idx));
            // The axis comes from the button's tag, and that axis's registers are reset to these
            // fixed values.
            RegV_X[SelAxis, PRMV] = 100;
            RegV_X[SelAxis, PRFL] = 10;
            RegV_X[SelAxis, PRFH] = 500;
            RegV_X[SelAxis, PRUR] = 0;
            RegV_X[SelAxis, PRDR] = 0;
            RegV_X[SelAxis, PRMG] = 299;
            RegV_X[SelAxis, PRDP] = 0;
            RegV_X[SelAxis, PRMD] = 2;
            RegV_X[SelAxis, RENV1] = 53250;
            RegV_X[SelAxis, RENV2] = 0;
            RegV_X[SelAxis, RIRQ] = 0;
            // Only the command flags are cleared; the used and undo flags keep their values.
            for (int i = 0; i < 8; ++i)
            {
                port_v[SelAxis, i] = 0;
            }
            AllDataDisp();
        }

        //----------------------------
        // 変更検知
        //----------------------------
        private void Prmv_tx_TextChanged(object sender, EventArgs e)
        {
            // Any text change marks the data unsaved, which makes FormClosing ask before the form
            // closes.
            modify = 1;
        }
        //----------------------------
        // 変更検知
        //----------------------------
        private void Exci_cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            modify = 1;
        }
 
        private void Bt_exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        //----------------------------
        // ポート名ラベルクリックで色反転
        //----------------------------
        private void Port_x_7_Click(object sender, EventArgs e)
        {
            int IorU = 0;
            Label thiscbObj = (Label)sender;      //対象になったコントロールを取得
            string txs = (string)thiscbObj.Tag;

            int MaxAxis;
            // IorU 1 sends the toggle to the undo array; otherwise the command array changes.
            MaxAxis = CheckAxis2(Int32.Parse(txs), ref IorU);

            // A blue label turns red and sets the flag to 1. A label of any other colour turns
            // blue and clears the flag.
            if (thiscbObj.BackColor == System.Drawing.Color.Blue)
            {
                thiscbObj.BackColor = System.Drawing.Color.Red;
                if (IorU == 0)
                {
                    port_v[SelAxis, MaxAxis] = 1;
                }
                else
                {
                    port_u_v[SelAxis, MaxAxis] = 1;
                }
            }
            else
            {
                thiscbObj.BackColor = System.Drawing.Color.Blue;
                if (IorU == 0)
                {
                    port_v[SelAxis, MaxAxis] = 0;
                }
                else
                {
                    port_u_v[SelAxis, MaxAxis] = 0;
                }
            }
            // Every toggle marks the data unsaved.
            modify = 1;
        }
    }
}
