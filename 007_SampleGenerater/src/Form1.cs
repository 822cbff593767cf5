/*
 * Main window of a tool that works on a chosen data folder. It lists every .pcl file there in a
 * grid, checks that each has a companion .hst file, and on Generate passes each selected file
 * through the DeviceSpecific instance held in hDevGen. The results are three include files, a log
 * and, optionally, an Excel summary, all written to the save folder. Setting files (.stt in the
 * Setting folder) save and restore the folders, the chosen limit, the include names and the file
 * list with its selection marks. Form2 is rebuilt as a picker for limits or setting files, and
 * Form3 shows progress. Modfy marks unsaved changes, RowNum must equal the grid's row count, and
 * the grid row index is also the index into hDevGen's per-file arrays.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Drawing;

namespace SampleGenerater
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Created in Form1_Load. It holds the tab width (TabC), the per-row device numbers and
        /// register defaults, and it does the per-file load, check and output steps that
        /// Bt_genelate_Click calls in order.
        /// </summary>
        private DeviceSpecific hDevGen;
        private string DATA1_name;
        private string DATA2_name;
        private string TBL_ID_name;

        /// <summary>
        /// Reset and incremented once per selected row that reaches LoadHstFile in
        /// Bt_genelate_Click. MakeExcel then overwrites it with the index of the last written data
        /// row.
        /// </summary>
        public int AllF = 0;

        // ターゲット名 文字配列数の定数
        private const int MAX_LIMT    = 500;

        /// <summary>
        /// Appears in the title bar, the startup warning caption, and the headers of the .stt, log
        /// and generated include files.
        /// </summary>
        public string Ver = "1.09";
        /// <summary>
        /// Always shown next to Ver, in the title bar and in the setting and log headers.
        /// </summary>
        public string Dates = "2023.08.01";   // 年、月、日を半角で 8桁で設定(最後の文字のみ)

        // 定数宣言 (Limit info.)最大数
        private const int LinitDefo = 99999999;
        /// <summary>
        /// Display text meaning that no limit is set. It pairs with the sentinel LinitDefo:
        /// MakeLimitStr returns this text whenever the high limit equals LinitDefo, SaveSetting
        /// writes it in that case, and LoadSetting compares against it to skip the numeric line.
        /// </summary>
        private const string LNselDefo = "制限は指定しない";

        /// <summary>
        /// Number of entries parsed from LimitSetting.ini. While parsing it is the index of the
        /// current #Target entry, starting at -1; at the end it is raised by one to become a count.
        /// </summary>
        private int LimitCnt = 0;

        // Form2 (ファイル一覧のフォーム) への参照変数初期化
        private Form2 hGenFileSel = null;
        // Formへの参照
        private Form3 hMessage  = null;

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //   各フォルダ、ファイル名の設定
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        public string CurDir = "";
        /// <summary>
        /// Folder holding the .pcl and .hst inputs. It starts as the working folder and is replaced
        /// by the folder dialog or by a loaded setting file.
        /// </summary>
        public string FlowDir = "";
        /// <summary>
        /// Output folder. Each time a data folder is chosen it resets to that folder's
        /// Generated_Sample subfolder, and Bt_genelate_Click creates it if it is missing.
        /// </summary>
        public string SaveDir = "";
        /// <summary>
        /// CurDir plus \Setting. It holds the .stt files and LimitSetting.ini, and Form1_Load
        /// creates it when absent.
        /// </summary>
        public string SetDir = "";
        /// <summary>
        /// Base name, without .stt, of the last loaded or saved setting file. Over write saves to
        /// it, and it is shown in brackets in the title.
        /// </summary>
        public string SetFil = "";

        /// <summary>
        /// Output file names. Slots 0, 1 and 2 are opened in Bt_genelate_Click as wt0, wt1 and wt3.
        /// LoadSetting appends names from the include section starting at slot 0 and then resets
        /// slots 0 to 2 to their fixed defaults.
        /// </summary>
        public string[] SmpFil = { "", "", "", "", "", "", "", "", "", "" };
        /// <summary>
        /// Next free SmpFil slot while LoadSetting reads the include section. It is reset to 0
        /// before each load.
        /// </summary>
        public int SmpFilCnt = 0;

        //-----------------------------
        // マウス設定
        //-----------------------------
        private int MouseOn = 0;
        /// <summary>
        /// Last screen position of the cursor during a title-bar drag. Each move is measured
        /// against it and then it is updated.
        /// </summary>
        private int PreMX;
        private int PreMY;

        /// <summary>
        /// Count of grid rows. Every loop over dgv1 uses it as the bound, so it must be changed
        /// together with dgv1.Rows, as FlowChart_init, GetAllFlowFile and LoadSetting do.
        /// </summary>
        public int RowNum = 0;

        /// <summary>
        /// Selected rows whose .pcl file is missing, as counted by CheckFiles. Timer1_Tick keeps
        /// Generate and Save disabled while this is above zero.
        /// </summary>
        public int ErrCnt = 0;
        /// <summary>
        /// Selected rows whose .pcl exists but whose .hst file is missing, as counted by
        /// CheckFiles.
        /// </summary>
        public int WarCnt = 0;

        //-----------------------------
        // その他
        //-----------------------------
        public int NowTop = 0;
        /// <summary>
        /// Window height saved before stretching. Zero means the window is at its normal size, so
        /// the next click on the size label stretches it.
        /// </summary>
        public int NowHigh = 0;
        /// <summary>
        /// Grid height saved together with NowHigh, so the grid can be put back when the window is
        /// restored.
        /// </summary>
        public int NowHigh2 = 0;

        public string SetFileName = "";
        /// <summary>
        /// Unsaved-change flag. It is set to 1 by folder, selection and limit changes. SaveSetting
        /// clears it only after a successful write, and a load clears it. Closing and loading keep
        /// prompting while it is above zero.
        /// </summary>
        public int Modfy = 0;

        // 上限値の指定（ 文字列 / 配列数 / 配列数 + [ XXX ] ）
        private string[] LimitName = new string[MAX_LIMT];
        /// <summary>
        /// High limit per LimitSetting.ini entry, parallel to LimitName and LimiLow by index.
        /// LinitDefo means that no limit is set.
        /// </summary>
        private int[] LimitPps = new int[MAX_LIMT];
        /// <summary>
        /// Low limit per entry, parallel to LimitPps. LinitDefo means that no low limit is set.
        /// </summary>
        private int[] LimiLow = new int[MAX_LIMT];
        public int LinitDefo_s = 99999999;
        /// <summary>
        /// High limit of the chosen entry, or LinitDefo for none. SaveSetting and ErrorLog_Top both
        /// test it against LinitDefo.
        /// </summary>
        public int LPsel = 99999999;
        /// <summary>
        /// Low limit of the chosen entry, or LinitDefo. When LoadSetting restores a setting, it
        /// looks this value up again by name in LimitSetting.ini.
        /// </summary>
        public int LLsel = 99999999;
        public string LNselDefo_s = "制限は指定しない";
        /// <summary>
        /// Target name of the chosen limit entry. It is written to the setting file and the log
        /// header, and it is the key LoadSetting uses to find the low limit again.
        /// </summary>
        string LNsel = "制限は指定しない";

        // エラー情報
        public int SampleError = 0;
        /// <summary>
        /// Warning total for one Generate run. It is reset at the start and, together with
        /// SampleError, decides the final message and whether the log opens in Notepad.
        /// </summary>
        public int SampleWarning = 0;
        /// <summary>
        /// Set when Flow_ErrorCheck rejects a file. It adds the output-failure line to the final
        /// message and makes that message taller.
        /// </summary>
        public bool BadOutput = false;

        /// <summary>
        /// 位置とサイズを指定してウィンドウを移動する
        /// </summary>
        [DllImport("User32.dll")]
        static extern int MoveWindow(IntPtr hWnd, int x, int y,
            int nWidth, int nHeight, int bRepaint);

        public Form1()
        {
            InitializeComponent();

        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        // パネル操作、フォームを移動するときの管理
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Panel2_MouseDown(object sender, MouseEventArgs e)
        {
            // Uses the screen cursor position rather than e's coordinates, so later moves measure
            // in the same coordinates even though the form itself moves. The form has no border,
            // so this panel is the only way to drag it.
            PreMX = Cursor.Position.X;
            PreMY = Cursor.Position.Y;
            MouseOn = 1;
        }
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        // ウィンドウの移動
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Panel2_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves happen only between MouseDown and MouseUp on the title panel.
            if (MouseOn == 1)
            {
                if (PreMX != Cursor.Position.X || PreMY != Cursor.Position.Y)
                {
                    // Form の位置を指定
                    Point FormP = Location;
                    int Xsa;
                    int Ysa;

                    // The form moves by the cursor delta. Example: a press at (500,300) followed
                    // by a move to (510,295) gives Xsa=-10 and Ysa=5, so the form shifts 10 right
                    // and 5 up.
                    Xsa = PreMX - Cursor.Position.X;
                    Ysa = PreMY - Cursor.Position.Y;

                    FormP.X = FormP.X - Xsa;
                    FormP.Y = FormP.Y - Ysa;
                    Location = FormP;

                    // Takes the new position as the base so that the next MouseMove applies only
                    // the extra movement.
                    PreMX = Cursor.Position.X;
                    PreMY = Cursor.Position.Y;
                }
            }
        }
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        // マウスのボタンを離した時
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Panel2_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag. After this, MouseMove does nothing.
            MouseOn = 0;
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //          基本設定ファイル（.ini）のロード
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊
        private void Form1_Load(object sender, EventArgs e)
        {
            // Holds each line read from SampleGenerater.ini in turn.
            string tabs;
            tabs = "";

            // フォームの位置、大きさ

            bool ChgF = false;
            // The working folder. MP_Builder.ini and SampleGenerater.ini are opened by relative
            // name, so both resolve against it, and the Setting and CommonSource paths are built
            // from it.
            CurDir = Directory.GetCurrentDirectory();

            // Startup gate. The tool runs only if the folder name contains "_FS" or MP_Builder.ini
            // has a line that is exactly "FS".
            string CstDir = Path.GetFileName(CurDir);
            if (CstDir.Contains("_FS")) {
                ChgF = true;
            }

            // Any failure to read MP_Builder.ini, including a missing file, forces ChgF to false
            // even when the folder name had matched.
            try {
                string readLines;
                StreamReader readSX = new StreamReader("MP_Builder.ini", System.Text.Encoding.GetEncoding("shift_jis"));
                while ((readLines = readSX.ReadLine()) != null) {
                    if( readLines == "FS")
                    {
                        ChgF = true;
                    }
                }
                readSX.Close();
                readSX.Dispose();
            }
            catch
            {
                ChgF = false;
            }
            // When the gate fails, a warning is shown and the form closes before any control or
            // file is set up.
            if( ChgF == false)
            {
                MessageBox.Show("この環境では使用できません。", "警告   ( Ver " + Ver + " )", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                Close();
            }
            else
            {
                //------------------
                // 長方形全体の再描画設定
                this.Left = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
                this.Top = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;

                // p_back covers the client area below the title panel as a bordered background.
                // L_SizeChange_Click keeps its height in step with the form.
                p_back.Top = p_top.Height;
                p_back.Left = 0;
                p_back.Width = p_top.Width;
                p_back.Height = this.Height - p_top.Height;
                // Brings the window to the front at startup. Form1_Activated turns this off on the
                // first activation.
                TopMost = true;

                //------------------
                // タイトルの作成
                l_title.Text = "Sample Generater      Ver：" + Ver + "  (" + Dates + ")";

                //------------------
                // 基本ファイル名の作成

                FlowDir = CurDir;
                // Setting files live under the working folder and not under the data folder, so
                // they survive a change of data folder.
                SetDir = CurDir + "\\Setting";
                if (Directory.Exists(SetDir) == false)
                {
                    Directory.CreateDirectory(SetDir);
                }

                //------------------
                // class の初期化

                // ＤｇＶ の初期化
                dgv1.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv1.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                dgv1.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgv1.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                // ＤｇＶ に対するユーザーの操作設定
                dgv1.AllowUserToResizeColumns = false;
                // Row resizing and sorting are disabled. Rows are addressed by position, and
                // hDevGen's per-file arrays are indexed by that same row number, so a sort would
                // break the pairing.
                dgv1.AllowUserToResizeRows = false;
                foreach (DataGridViewColumn c in dgv1.Columns)
                    c.SortMode = DataGridViewColumnSortMode.NotSortable;

                //------------------
                // ボタンのカラー設定
                bt_SaveFolder.Enabled = false;      // 出力先フォルダの指定ボタン
                // Both stay disabled here. Timer1_Tick enables them once a folder is set and no
                // errors are counted.
                bt_genelate.Enabled = false;        // ジェネレータの実行ボタン
                overWriteToolStripMenuItem.Enabled = false;

                // The device helper must exist before the ini is read, because the tab count is
                // stored straight into its TabC.
                hDevGen = new DeviceSpecific(); //デバイスごとの制御クラス
                StreamReader hIni;

                hIni = null;
                // Set when the ini is missing, unreadable or has unknown mode lines. It causes the
                // ini to be rewritten with current values below.
                bool initialErrF = false;

                //------------------
                // イニシャルファイルの読み込み
                try
                {
                    // Expected layout of the six lines: tab count; DATA1, DATA2 and TBL_ID names;
                    // start-command mode; Excel summary flag. A missing or non-numeric first line
                    // makes int.Parse throw, so every default in the catch block applies.
                    hIni = new StreamReader("SampleGenerater.ini", System.Text.Encoding.GetEncoding("shift_jis"));

                    tabs = hIni.ReadLine();    // tab 文字数
                    this.hDevGen.TabC = int.Parse(tabs);

                    DATA1_name = hIni.ReadLine();
                    DATA2_name = hIni.ReadLine();
                    TBL_ID_name = hIni.ReadLine();

                    tabs = hIni.ReadLine();    
                    // The button caption holds the start-command mode. SaveIni and the right-click
                    // toggle both compare against these exact texts, so the wording must stay in
                    // step across all three places.
                    if( tabs == "Sta-command is Separat.")
                    {
                        bt_genelate.Text = "サンプル出力\nスタートコマンドを 分離";
                    }
                    else if(tabs == "Sta-command is not Separat.")
                    {
                        bt_genelate.Text = "サンプル出力\nスタートコマンドを 合体";
                    }
                    else
                    {
                        bt_genelate.Text = "サンプル出力\nスタートコマンドを 合体";
                        initialErrF = true;
                    }

                    tabs = hIni.ReadLine();

                    // Switches the Excel summary that Bt_genelate_Click produces after output.
                    // Unknown text turns it off and marks the ini for rewriting.
                    if (tabs == "Create initial value by Excel.")
                    {
                        IniValue_ToolStripMenuItem.Checked = true;
                    }
                    else if (tabs == "Do not create initial value by Excel.")
                    {
                        IniValue_ToolStripMenuItem.Checked = false;
                    }
                    else
                    {
                        IniValue_ToolStripMenuItem.Checked = false;
                        initialErrF = true;
                    }

                    hIni.Close();
                    hIni.Dispose();
                }
                catch (System.Exception)
                {
                    // Defaults for a missing or broken ini: tab width 4, the standard include
                    // names, and the combined start-command mode.
                    this.hDevGen.TabC = 4;
                    DATA1_name = "Definition_DATA1.inc";
                    DATA2_name = "Definition_DATA2.inc";
                    TBL_ID_name = "Definition_TBL_ID.inc";
                    bt_genelate.Text = "サンプル出力\nスタートコマンドを 合体";
                    if (hIni != null)
                    {
                        hIni.Close();
                        hIni.Dispose();
                    }
                    initialErrF = true;

                }
                // Rewrites the ini with a tab count of 4, the current names and the current mode
                // lines, so the next start finds a complete file.
                if (initialErrF)
                {
                    SaveIni(string.Format("{0}", 4));
                }

                // インクルードファイルの
                if( DATA1_name == "")
                {
                    // Blank include names from the ini fall back to the default file names.
                    DATA1_name = "Definition_DATA1.inc";
                }
                if (DATA2_name == "")
                {
                    DATA2_name = "Definition_DATA2.inc";
                }
                if (TBL_ID_name == "")
                {
                    TBL_ID_name = "Definition_TBL_ID.inc";
                }

                // Copies the include names into the output slots used by Bt_genelate_Click and
                // SaveSetting.
                SmpFil[0] = DATA1_name;
                SmpFil[1] = DATA2_name;
                SmpFil[2] = TBL_ID_name;



                // Ticks the tab-width menu item that matches the value read or defaulted above.
                SetTabC(hDevGen.TabC);

                // From here on, Timer1_Tick keeps the Generate, Save and Update buttons in step
                // with the form state.
                timer1.Start();     // 定期的にボタンの表示を更新

            }
        }

        private void Form1_Activated(object sender, EventArgs e)
        {
            // Clears the TopMost set during load, so the window stops staying above other windows
            // once it has been shown.
            TopMost = false;
        }


        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //      ×ボタン　（ウィンドウを閉じるとき）
        //        ・異常終了の判定
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Starts as None, so a close with no unsaved changes is never cancelled.
            DialogResult result = DialogResult.None;
            // Asks again until the changes are saved or declined. A successful SaveSetting clears
            // Modfy and ends the loop. A cancelled picker leaves Modfy set, so the question
            // repeats. No leaves the loop and the form closes.
            while (Modfy > 0)
            {
                result = MessageBox.Show("ファイルを保存しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    while (true)
                    {
                        // Opens the save picker. If the chosen name already exists, Yes keeps it,
                        // No reopens the picker, and Cancel clears the name so that SaveSetting
                        // writes nothing and the outer question repeats.
                        ShowForm2(2);

                        if (System.IO.File.Exists(SetDir + "\\" + hGenFileSel.SelectFileName + ".stt"))
                        {
                            result = MessageBox.Show("上書き保存しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            if (result == DialogResult.Yes)
                            {
                                break;
                            }
                            else if (result == DialogResult.No)
                            {
                                continue;
                            }
                            else
                            {
                                hGenFileSel.SelectFileName = "";

                            }
                        }
                        break;
                    }
                    // An empty name makes SaveSetting return at once without clearing Modfy.
                    SaveSetting(hGenFileSel.SelectFileName);
                }
                else
                {
                    break;
                }
            }
            // Cancel on the save question keeps the window open.
            if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //　　次を選択するとき、値を変える
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void SelFolder_ListUp()
        {
            // Opens at the current data folder. The folder dialog cannot create a new folder here,
            // because the source folder must already hold .pcl files.
            fbd.Description = "データのあるフォルダを選択してください。";
            fbd.RootFolder = Environment.SpecialFolder.Desktop;

            string SelKouDir = FlowDir + "\\";
            fbd.SelectedPath = SelKouDir;

            // 新規フォルダ作成ボタンの表示
            fbd.ShowNewFolderButton = false;
            // Previous path, kept so that Modfy is set only when the folder really changes.
            string NowDir = tb_folder.Text;

            // ダイアログを表示する
            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                // Form上のテキストボックスに結果（選択したフォルダの名称）を表示する
                FlowDir = fbd.SelectedPath;

                tb_folder.Text = FlowDir;
                tb_folder.SelectionStart = tb_folder.Text.Length;

                // 保存先をまるめます。必要なら自分で書き換えて
                SaveDir = FlowDir + "\\Generated_Sample";
                tb_save.Text = SaveDir;
                tb_save.SelectionStart = tb_save.Text.Length;
                if (!Directory.Exists(SaveDir))
                {
                    Directory.CreateDirectory(SaveDir);
                }

                //------------------
                // ソースファイルの一覧
                FlowChart_init();
                GetAllFlowFile();
                bt_SaveFolder.Enabled = true;
                bt_FimeName.Enabled = true;

                // ソースファイルのチェック
                CheckFiles();

                // Picking the same folder again rebuilds the list but does not mark the settings
                // dirty.
                if (NowDir != tb_folder.Text)
                {
                    Modfy = 1;
                }
            }

        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //　　入力ファイルを選択するとき
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Bt_SelFolder_Click_1(object sender, EventArgs e)
        {
            SelFolder_ListUp();
        }
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //　　出力先フォルダを選択するとき
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Bt_SaveFolder_Click(object sender, EventArgs e)
        {
            // Holds the starting path for the save-folder dialog.
            string kome;

            fbd.Description = "保存策のフォルダを選択してください。";
            fbd.RootFolder = Environment.SpecialFolder.Desktop;

            kome = SaveDir + "\\";
            fbd.SelectedPath = kome;

            // 新規フォルダ作成ボタンの表示
            fbd.ShowNewFolderButton = true;
            string LastDir = tb_save.Text;

            // ダイアログを表示する
            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                // Form上のテキストボックスに結果（選択したフォルダの名称）を表示する
                SaveDir = fbd.SelectedPath;
                tb_save.Text = SaveDir;
                tb_save.SelectionStart = tb_save.Text.Length;
                // The settings are marked changed only when the path differs from before.
                if (LastDir != tb_save.Text)
                {
                    Modfy = 1;
                }
            }
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //　　メインリストにあるファイルの存在チェック
        //
        //　　警告の色を付ける
        //
        //　　中止するかどうかの判定用にエラー数を数える
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void CheckFiles()
        {
            // Recomputes the status text, row colours and counts for every row, from the files now
            // on disk.
            string fln;
            Color backRow  = Color.LightGray;
            Color backCell = Color.LightPink;
            ErrCnt = 0;
            WarCnt = 0;
            for (int cnt = 0; cnt < RowNum; cnt++)
            {
                // Column 2 holds the base name without extension. The .pcl and .hst paths are
                // built from it and FlowDir.
                fln = FlowDir + "\\" + dgv1.Rows[cnt].Cells[2].Value.ToString();

                // A missing .pcl is an error and a missing .hst only a warning. Unselected rows
                // still get the status text but do not add to ErrCnt or WarCnt, so they cannot
                // block Generate.
                if (File.Exists(fln + ".pcl") == false)
                {
                    dgv1.Rows[cnt].Cells[3].Value = "ERROR : ファイルが存在しない";
                    backCell = Color.LightPink;
                    if( dgv1.Rows[cnt].Cells[1].Value.ToString() != "") ErrCnt++;
                }
                else if (File.Exists(fln + ".hst") == false)
                {
                    dgv1.Rows[cnt].Cells[3].Value = "Warning : ＊.ｈｓｔ が存在しない";
                    backCell = Color.LemonChiffon;
                    if (dgv1.Rows[cnt].Cells[1].Value.ToString() != "") WarCnt++;
                }
                else
                {
                    backCell = Color.White;
                }

                // Selected rows take the status colour (pink, lemon or white). Unselected rows are
                // always grey whatever their status.
                if (dgv1.Rows[cnt].Cells[1].Value.ToString() == "✔")
                {
                    dgv1.Rows[cnt].DefaultCellStyle.BackColor = backCell;
                }
                else
                {
                    dgv1.Rows[cnt].DefaultCellStyle.BackColor = backRow;

                }
            }
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //　　新しいガントチャートを作るとき初期化する
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void FlowChart_init()
        {
            // Resets the row count together with the grid so the two stay equal.
            RowNum = 0;
            dgv1.Rows.Clear();
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //　　フォルダのファイルを調査して、リストアップするとき
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void GetAllFlowFile()
        {
            // Adds one row per .pcl in FlowDir, in the order GetFiles returns them: a 1-based
            // number, the selected mark, the base name and an empty status.
            try
            {
                string[] RenkFile = System.IO.Directory.GetFiles(FlowDir, "*.pcl");

                foreach (string s in RenkFile)
                {
                    dgv1.Rows.Add();
                    dgv1[0, RowNum].Value = (RowNum + 1).ToString();

                    dgv1[1, RowNum].Value = "✔";
                    dgv1[2, RowNum].Value = System.IO.Path.GetFileNameWithoutExtension(s);
                    dgv1[3, RowNum].Value = "";

                    RowNum++;
                }
            }
            catch (System.Exception)
            {
                // If the folder cannot be listed, the path falls back to the working folder and
                // the folder dialog opens again, which calls back into this method when a folder
                // is chosen.
                FlowDir = CurDir;
                SelFolder_ListUp();
            }
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //　チェックボックスのマウスの左クリックで動作するはずのメソッド
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Dgv1_MouseDown(object sender, MouseEventArgs e)
        {
            // Toggles the selection mark when the user clicks column 1. The click is found with
            // HitTest on the mouse position, so it works without the cell entering edit mode.
            string nowstr;
            if (RowNum > 0)
            {
                // dgv1で押されたところのセルを取得
                DataGridView dgv = (DataGridView)sender;
                DataGridView.HitTestInfo hit = dgv.HitTest(e.X, e.Y);     // 座標 から HitTest で行、列を取得

                //  [削除]　の列番号が１の場合
                if (hit.ColumnIndex == 1 && hit.RowIndex >= 0 && hit.RowIndex < RowNum)
                {
                    nowstr = dgv1.Rows[hit.RowIndex].Cells[1].Value.ToString();

                    if (nowstr == "✔")
                    {
                        dgv1[1, hit.RowIndex].Value = "";
                        dgv1.Rows[hit.RowIndex].DefaultCellStyle.BackColor = Color.LightGray;
                    }
                    else
                    {
                        // When a row is selected again, its colour is restored from the first
                        // letter of the status CheckFiles wrote: 'E' pink, 'W' lemon, and an empty
                        // status white.
                        nowstr = dgv1.Rows[hit.RowIndex].Cells[3].Value.ToString();
                        dgv1[1, hit.RowIndex].Value = "✔";

                        if (nowstr.Length > 0)
                        {
                            if (nowstr[0] == 'E')
                            {
                                dgv1.Rows[hit.RowIndex].DefaultCellStyle.BackColor = Color.LightPink;
                            }
                            else if (nowstr[0] == 'W')
                            {
                                dgv1.Rows[hit.RowIndex].DefaultCellStyle.BackColor = Color.LemonChiffon;
                            }
                        }
                        else
                        {
                            dgv1.Rows[hit.RowIndex].DefaultCellStyle.BackColor = Color.White;
                        }
                    }
                    // Any toggle marks the settings as changed. ErrCnt and WarCnt are recounted
                    // only by CheckFiles.
                    Modfy = 1;
                }
            }
        }

        /// <summary>
        /// Drops the grid's cell highlight after each click and moves focus to the read-only limit
        /// box, so no cell stays selected.
        /// </summary>
        private void Dgv1_MouseUp(object sender, MouseEventArgs e)
        {
            dgv1.ClearSelection();
            tb_LimitValue.Focus();
        }

        private void L_SizeChange_Click(object sender, EventArgs e)
        {
            // Toggles between filling the working-area height and the saved geometry. NowHigh==0
            // means the window is at its normal size.
            Screen scn;
            int sh;

            if (NowHigh == 0)
            {
                NowTop = this.Top;
                NowHigh = this.Height;
                NowHigh2 = dgv1.Height;

                // Uses the screen the form is on, not the primary one. Example: a working area
                // 1040 high with the grid top at 138 gives a grid height of 1040-138-4=898.
                scn = Screen.FromControl(this);

                sh = scn.WorkingArea.Height;

                this.Top = 0;
                this.Height = sh;
                dgv1.Height = sh - dgv1.Top - 4;
                l_SizeChange.Text = "▽";
            }
            else
            {
                // Restores the saved top, height and grid height, then sets NowHigh back to 0 so
                // the next click stretches again.
                this.Top = NowTop;
                this.Height = NowHigh;
                dgv1.Height = NowHigh2;
                NowHigh = 0;
                l_SizeChange.Text = "△";
            }
            // Keeps the background panel filling everything below the title bar in both states.
            p_back.Height = this.Height - p_top.Height;
        }

        private void L_exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        // 上限値の表示文字列の作成
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private string MakeLimitStr(string name, int lim, int low)
        {
            // Builds the list and text-box wording for one limit entry. Example: name "ABC", lim
            // 3000 and low LinitDefo give "Limit ( 3000/    -) pps : ABC"; with low 500 the result
            // is "Limit ( 3000/  500) pps : ABC". {0, 5} right-aligns to width five.
            string wk = LNselDefo;

            // The no-limit sentinel gives the fixed no-limit text, whatever the name and low value
            // are.
            if (lim == LinitDefo)
            {
                wk = LNselDefo;
            }
            else
            {
                wk = "Limit (" + string.Format("{0, 5}", lim) + "/";
                if (low == LinitDefo)
                {
                    wk = wk + "    -) pps : " + name;
                }
                else
                {
                    wk = wk + string.Format("{0, 5}", low) + ") pps : " + name;
                }
            }
            return (wk);
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //          ファイル名選択用サブメニューの文章
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private bool SetForm2_SelLimit()
        {
            // Turns Form2 into the limit picker and fills its list from Setting\LimitSetting.ini.
            // It returns false when the file cannot be read. LoadSetting also calls it on a hidden
            // Form2, only to fill the limit arrays.
            string comment = "";
            // Held false while titles, button positions and the height change, and set to true
            // only after the list is filled.
            hGenFileSel.ReSize = false;

            hGenFileSel.l_title.Text = "【上限値の選択】";
            hGenFileSel.l_comment.Text = "制約条件を選択してください";


            // The file-name panel is hidden, so the buttons sit right under the list and the
            // height is the sum of the visible parts plus 74.
            hGenFileSel.p_FaleName.Visible = false;

            hGenFileSel.bt_cancel.Top = hGenFileSel.lb_FileList.Top + hGenFileSel.lb_FileList.Height + 4;
            hGenFileSel.bt_select.Top = hGenFileSel.lb_FileList.Top + hGenFileSel.lb_FileList.Height + 4;
            hGenFileSel.Height = hGenFileSel.l_title.Height + hGenFileSel.l_comment.Height + hGenFileSel.lb_FileList.Height + hGenFileSel.bt_select.Height + 74;

            hGenFileSel.lb_FileList.Items.Clear();

            try
            {
                int Index_L = 0;
                int Val;
                
                //--------------------------------
                // 条件設定ファイルから文字を取り込む
                //--------------------------------
                StreamReader sr = new StreamReader(CurDir + "\\Setting\\LimitSetting.ini", System.Text.Encoding.GetEncoding("shift_jis"));

                // Starts at -1, so the first "#Target" makes entry 0.
                LimitCnt = -1;
                while ((comment = sr.ReadLine()) != null)
                {
                    if (comment.Length > 1)
                    {
                        if (comment[0] != '#')
                        {
                            // A name line sets LimitName for the current entry. If several data
                            // lines follow one "#Target", the last one wins.
                            if (Index_L == 2)
                            {
                                LimitName[LimitCnt] = comment;
                            }
                            else if (Index_L == 3)
                            {
                                // A non-numeric high limit is reported and treated as no limit.
                                // Because it is then not stored, the entry keeps the LinitDefo set
                                // by "#Target".
                                if (!int.TryParse(comment, out Val))
                                {
                                    MessageBox.Show(LimitName[LimitCnt] + " の上限値に数値以外の文字列が指定されているため、無効とします。", "Error");
                                    Val = LinitDefo;
                                }
                                if (Val != LinitDefo)
                                {
                                    LimitPps[LimitCnt] = Val;
                                }
                            }
                            else if (Index_L == 4)
                            {
                                // The low limit is stored even when it is the no-limit sentinel,
                                // whether that came from the file or from a parse failure.
                                if (!int.TryParse(comment, out Val))
                                {
                                    MessageBox.Show(LimitName[LimitCnt] + " の上限値に数値以外の文字列が指定されているため、無効とします。", "Error");
                                    Val = LinitDefo;
                                }
                                LimiLow[LimitCnt] = Val;
                            }
                        }
                        else
                        {
                            if (comment == "#Start Limit definition")
                            {
                                Index_L = 1;
                            }
                            else if (Index_L > 0 && comment == "#Target")
                            {
                                Index_L = 2;
                                // Each "#Target" opens a new entry, and its high and low limits
                                // start as no limit.
                                LimitCnt++;
                                LimitPps[LimitCnt] = LinitDefo;
                                LimiLow[LimitCnt] = LinitDefo;
                            }
                            else if (Index_L > 0 && comment == "#H-pps")
                            {
                                Index_L = 3;
                            }
                            else if (Index_L > 0 && comment == "#L-pps")
                            {
                                Index_L = 4;
                            }
                            else if (Index_L > 0 && comment == "#End Limit definition")
                            {
                                // -1 makes every later marker test fail, and data lines match no
                                // Index_L case, so the rest of the file is ignored.
                                Index_L = -1;
                            }
                        }
                    }
                }
                sr.Close();
                sr.Dispose();
            }
            catch (System.Exception e)
            {
                // On any read failure, one no-limit entry is prepared, an error box is shown and
                // false is returned, so ShowForm2 disposes the picker without showing it.
                System.Console.WriteLine(e.ToString());
                //--------------------------------
                // 初期値を入力しておく
                //--------------------------------
                LimitCnt = 0;
                LimitName[0] = LNselDefo;
                LimitPps[0] = LinitDefo;

                MessageBox.Show("条件設定ファイル (LimitSetting.ini) を開くことができません。", "Error");
                return false;
            }

            // Turns the last index into a count. Example: three "#Target" blocks leave LimitCnt at
            // 2, which becomes 3. A file with no "#Target" gives 0 and an empty list.
            LimitCnt++;
            // List index i matches array index i. ShowForm2 relies on this to read the name and
            // limits back from the selected index.
            for (int Index_L = 0; Index_L < LimitCnt; Index_L++)
            {
                comment = MakeLimitStr(LimitName[Index_L], LimitPps[Index_L], LimiLow[Index_L]);
                hGenFileSel.lb_FileList.Items.Add(comment);
            }

            //--------------
            hGenFileSel.SelectFileName = "";
            hGenFileSel.bt_select.Enabled = false;

            hGenFileSel.ReSize = true;

            return true;

        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //_    ファイル名選択用サブメニューの文章       _
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void SetForm2_Setting(int type)
        {
            // Turns Form2 into the setting-file picker. Type 1 is loading, where the name box is
            // disabled so only a listed file can be chosen. Any other type is saving, where a new
            // name may also be typed.
            int FileCnt = 0;
            hGenFileSel.ReSize = false;
            if (type == 1)
            {
                hGenFileSel.t_FileName.Enabled = false;

                hGenFileSel.l_title.Text = "【設定ファイルの読出し】";
                hGenFileSel.l_comment.Text = "読出しを行う 設定ファイルを選択を選択してください";
            }
            else
            {
                hGenFileSel.t_FileName.Enabled = true;

                hGenFileSel.l_title.Text = "【設定ファイルの保存】 ： 設定ファイル名を選択、もしくは入力してください";
                hGenFileSel.l_comment.Text = "保存を行う 設定ファイルを選択を選択してください";
            }

            hGenFileSel.p_FaleName.Visible = true;

            // With the file-name panel shown, the buttons go below both the list and the panel,
            // and the height adds the panel plus 78.
            hGenFileSel.bt_cancel.Top = hGenFileSel.lb_FileList.Top + hGenFileSel.lb_FileList.Height + hGenFileSel.p_FaleName.Height + 8;
            hGenFileSel.bt_select.Top = hGenFileSel.bt_cancel.Top;
            hGenFileSel.Height = hGenFileSel.l_title.Height + hGenFileSel.l_comment.Height + hGenFileSel.lb_FileList.Height + hGenFileSel.bt_select.Height + hGenFileSel.p_FaleName.Height + 78;

            hGenFileSel.lb_FileList.Items.Clear();

            try
            {
                // Lists the .stt base names in the Setting folder. A listing failure is only
                // written to the console and leaves the list empty.
                string[] SettFile = Directory.GetFiles(SetDir, "*.stt");
                foreach (string s in SettFile)
                {
                    hGenFileSel.lb_FileList.Items.Add(Path.GetFileNameWithoutExtension(s));
                    FileCnt++;
                }
            }
            catch (System.Exception err)
            {
                System.Console.WriteLine(err.ToString());
            }
            //--------------
            hGenFileSel.SelectFileName = "";
            hGenFileSel.bt_select.Enabled = false;

            hGenFileSel.ReSize = true;
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //      ファイル名選択用のサブフォーム表示する
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void ShowForm2(int type)
        {
            // Kept so the limit is marked changed only when the chosen text differs.
            string Old = tb_LimitValue.Text;
            // A new modal Form2 is built for each call and disposed afterwards. Only an undisposed
            // instance left over is activated instead. Callers read SelectFileName from the field
            // after this returns.
            if (this.hGenFileSel == null || this.hGenFileSel.IsDisposed)
            {
                this.hGenFileSel = new Form2();
                this.hGenFileSel.Owner = this; // 親フォームに親子関係として認識させたい場合はこれを記入。

                // Type 0 is the limit picker. If LimitSetting.ini cannot be read, the form is
                // disposed and nothing is selected.
                if (type == 0)
                {
                    if (!SetForm2_SelLimit())
                    {
                        hGenFileSel.Dispose();
                        return;
                    }
                }
                else
                {
                    SetForm2_Setting(type);
                }

                this.hGenFileSel.ShowDialog();

                hGenFileSel.Dispose();
            }
            else
            {
                this.hGenFileSel.Activate();
            }

            // For the limit picker, the chosen item's text goes into tb_LimitValue, and the same
            // list index pulls the name and the high and low limits from the parallel arrays.
            if (type == 0)
            {
                if (hGenFileSel.SelectFileName != "")
                {
                    tb_LimitValue.Text = hGenFileSel.SelectFileName;
                    LNsel = LimitName[hGenFileSel.lb_FileList.SelectedIndex];
                    LPsel = LimitPps[hGenFileSel.lb_FileList.SelectedIndex];
                    LLsel = LimiLow[hGenFileSel.lb_FileList.SelectedIndex];

                    if (Old != tb_LimitValue.Text)
                    {
                        Modfy = 1;
                    }
                }
            }
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //       ファイル名選択用のサブフォーム表示する
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void ShowForm3()
        {
            // Progress window, shown modelessly so Bt_genelate_Click can keep running and update
            // its text. A window that is still open is reused.
            if (this.hMessage == null || this.hMessage.IsDisposed)
            {
                this.hMessage = new Form3();
                this.hMessage.Owner = this; // 親フォームに親子関係として認識させたい場合はこれを記入。
                this.hMessage.TopMost = true;
                this.hMessage.Show();
            }
            else
            {
                this.hMessage.Activate();
            }
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //      （ターゲット上限値スペシフィック）
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Bt_FimeName_Click(object sender, EventArgs e)
        {
            // Opens the limit picker. A choice updates tb_LimitValue and LNsel, LPsel and LLsel.
            ShowForm2(0);
        }


        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        // タイマーで定期的に実行
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Timer1_Tick(object sender, EventArgs e)
        {

            //--------------------------------------------
            // 実行ボタンの表示
            //--------------------------------------------
            if (ErrCnt == 0 && bt_SaveFolder.Enabled && bt_SaveFolder.Enabled)
            {
                // Generate and Save are enabled only while no selected row lacks its .pcl and the
                // save-folder button is enabled. That button is enabled by choosing a data folder
                // or by loading a setting with one.
                bt_genelate.Enabled = true;
                saveSettingFileToolStripMenuItem.Enabled = true;
            }
            else
            {
                bt_genelate.Enabled = false;
                saveSettingFileToolStripMenuItem.Enabled = false;
            }

            //--------------------------------------------
            // 最新の情報に更新ボタンの表示
            //--------------------------------------------
            if (tb_folder.Text != "")
            {
                // Update rescans the data folder, so it is available only when a folder path is
                // shown.
                bt_UpDate.Enabled = true;
            }
            else
            {
                bt_UpDate.Enabled = false;
            }

        }

        private void L_SizeChange_MouseEnter(object sender, EventArgs e)
        {
            // Shared by both title labels. Tag "0" marks the size label, and any other tag (the
            // exit label has "1") gets the close-button highlight.
            Label l = (Label)sender;

            if (l.Tag.ToString() == "0")
            {
                l.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            }
            else  // 閉じるボタンの場合
            {
                l.BackColor = Color.LightCoral;
            }
        }

        private void L_SizeChange_MouseLeave(object sender, EventArgs e)
        {
            Label l = (Label)sender;
            // Restores the title panel colour so the label blends in again.
            l.BackColor = System.Drawing.Color.LightSteelBlue;
        }

        private void Tb_FileName_TextChanged(object sender, EventArgs e)
        {
            // Wired to the limit text box. Every text change marks the settings dirty, including
            // changes made by LoadSetting, which is why the load handler clears Modfy at its end.
            Modfy = 1;
        }

        private void LOADToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result;
            // Offers to save unsaved changes first. Yes opens the save picker and repeats if
            // nothing was saved, Cancel aborts the load, and No goes on without saving.
            while (Modfy > 0)
            {
                result = MessageBox.Show("ファイルを保存しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    ShowForm2(2);
                    SaveSetting(hGenFileSel.SelectFileName);
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
                else
                {
                    break;
                }
            }

            // Opens the load picker. An empty choice makes LoadSetting return at once, leaving the
            // grid and folders as they were.
            ShowForm2(1);
            SetFil = hGenFileSel.SelectFileName;
            LoadSetting(SetFil);

            if (SetFil != "")
            {
                l_title.Text = "Sample Generater      Ver：" + Ver + "  (" + Dates + ")   [" + System.IO.Path.GetFileName(SetFil) + "]";
            }
            // Rechecks the files of the loaded list, because the setting file stores no status and
            // they may have changed on disk.
            CheckFiles();

            Modfy = 0;
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //        設定ファイルを読み込む
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void LoadSetting(string fn)
        {
            // Reads a setting file written by SaveSetting. Marker lines select a mode: 1 and 2 for
            // the data and save folders, 10 and 11 for the limit name and value, 20 for include
            // names, 30 for file entries. The file is opened without a try, so a missing file
            // throws out to the caller.
            if (fn == "")
            {
                return;
            }
            string comment;
            int mode = 0;
            // The grid and include counter are cleared before reading, so the loaded list replaces
            // the current one completely.
            RowNum = 0;
            SmpFilCnt = 0;
            dgv1.Rows.Clear();

            //--------------------------------
            // 条件設定ファイルから文字を取り込む
            //--------------------------------
            StreamReader sr = new StreamReader(SetDir + "\\" + fn + ".stt", System.Text.Encoding.GetEncoding("shift_jis"));

            while ((comment = sr.ReadLine()) != null)
            {
                // Lines of one character or less are skipped in every section.
                if (comment.Length > 1)
                {
                    if (comment[0] != '#')
                    {
                        if (mode == 1)   // 入力ファイル先
                        {
                            // "null" is what SaveSetting writes for an empty data folder. It
                            // clears the path and disables the save-folder button, so Timer1_Tick
                            // keeps Generate disabled.
                            if (comment == "null")
                            {
                                comment = "";
                                tb_folder.Enabled = false;
                                bt_SaveFolder.Enabled = false;
                            }
                            else
                            {
                                tb_folder.Enabled = true;
                                bt_SaveFolder.Enabled = true;
                            }
                            FlowDir = comment;
                            tb_folder.Text = FlowDir;
                            // Only the first data line after the marker is the data folder. Every
                            // later line before the next marker overwrites the save folder.
                            mode = 2;
                        }
                        else if (mode == 2) // 出力先フォルダ
                        {
                            if (comment == "null")
                            {
                                comment = "";
                                tb_save.Enabled = false;
                                bt_FimeName.Enabled = false;
                            }
                            else
                            {
                                tb_save.Enabled = true;
                                bt_FimeName.Enabled = true;
                            }
                            SaveDir = comment;
                            tb_save.Text = SaveDir;
                        }
                        else if (mode == 10)  // 上限値の設定
                        {
                            LNsel = comment;
                            mode++;
                            // The low limit comes back from LimitSetting.ini's entry of that
                            // name, read as the limit picker reads it.
                            LLsel = LinitDefo;
                            if (LNsel != LNselDefo)
                            {
                                // A throwaway Form2 is filled but never shown, only so that
                                // SetForm2_SelLimit reloads LimitName and LimiLow. It also
                                // replaces the hGenFileSel field. The search covers the first
                                // LimitCnt entries, and an unknown name keeps the low limit at
                                // none.
                                using (hGenFileSel = new Form2())
                                {
                                    if (SetForm2_SelLimit())
                                    {
                                        int i = Array.IndexOf(LimitName, LNsel, 0, LimitCnt);
                                        if (i >= 0)
                                        {
                                            LLsel = LimiLow[i];
                                        }
                                    }
                                }
                            }

                            // With the no-limit name, mode jumps past 11 to 12. The numeric line
                            // that follows is then read by no branch and ignored.
                            if (LNsel == LNselDefo)
                            {
                                LPsel = LinitDefo;
                                tb_LimitValue.Text = MakeLimitStr(LNsel, LPsel, LLsel);
                                mode++;
                            }
                        }
                        else if (mode == 11)   // 上限値の設定
                        {
                            // A non-numeric value makes int.Parse throw out of this method. The
                            // sentinel value maps the name back to the no-limit text.
                            LPsel = int.Parse(comment);
                            if (LPsel == LinitDefo)
                            {
                                LNsel = LNselDefo;
                            }

                            tb_LimitValue.Text = MakeLimitStr(LNsel, LPsel, LLsel);
                            mode++;
                        }
                        else if (mode == 20)  // include ファイルの設定
                        {
                            // Set early, but Timer1_Tick recomputes this button on its next tick
                            // from ErrCnt and the save-folder button.
                            bt_genelate.Enabled = true;
                            // SmpFil has ten slots, and SmpFilCnt counts up from 0 for each load.
                            SmpFil[SmpFilCnt++] = comment;
                        }
                        else if (mode == 30)   // 各ファイルの取り込み
                        {
                            dgv1.Rows.Add();
                            dgv1[0, RowNum].Value = (RowNum + 1).ToString();

                            // Each file entry is two lines: "valid" selects the row, any other
                            // text leaves it unselected. The next line is read directly as the
                            // base name, so the name is taken even if it is one character long.
                            if (comment == "valid") dgv1[1, RowNum].Value = "✔";
                            else dgv1[1, RowNum].Value = "";

                            comment = sr.ReadLine();
                            dgv1[2, RowNum].Value = comment;

                            dgv1[3, RowNum].Value = "";

                            RowNum++;
                        }
                    }
                    else
                    {
                        // Markers must match exactly. Other '#' lines, such as "# end of files",
                        // leave the current mode as it is.
                        if (comment == "# Setting items")
                        {
                            mode = 1;
                        }
                        else if (comment == "# Limit information")
                        {
                            mode = 10;
                        }
                        else if (comment == "# include file name")
                        {
                            mode = 20;
                        }
                        else if (comment == "# files")
                        {
                            mode = 30;
                        }
                    }
                }
            }
            //---------------------------------
            // 読み込んだファイル
            //---------------------------------
            sr.Close();
            sr.Dispose();

            // Slots 0 to 2 are forced back to the fixed Definition_*.inc names. If any had
            // differed, the setting file is rewritten at once, so loaded files always carry the
            // default names afterwards.
            bool SetF = false;
            if (SmpFil[0] != "Definition_DATA1.inc")
            {
                SetF = true;
                SmpFil[0] = "Definition_DATA1.inc";
            }
            if (SmpFil[1] != "Definition_DATA2.inc")
            {
                SetF = true;
                SmpFil[1] = "Definition_DATA2.inc";
            }
            if (SmpFil[2] != "Definition_TBL_ID.inc")
            {
                SetF = true;
                SmpFil[2] = "Definition_TBL_ID.inc";
            }

            if (SetF)
            {
                SaveSetting(fn);
            }
            // A loaded file can now be overwritten in place through SetFil.
            overWriteToolStripMenuItem.Enabled = true;
            return;
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //        設定ファイルを保存する
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void SaveSetting(string fn)
        {
            // An empty name comes from a cancelled or empty picker, and nothing is written.
            if (fn == "")
            {
                return;
            }
            DateTime dt = DateTime.Now;

            // The current file name and title are updated before the write is tried.
            SetFil = fn;
            overWriteToolStripMenuItem.Enabled = true;
            l_title.Text = "Sample Generater      Ver：" + Ver + "  (" + Dates + ")   [" + System.IO.Path.GetFileName(SetFil) + "]";

            try
            {
                // Overwrites the whole file in Shift_JIS. The layout is a banner, then the "#
                // Setting items", "# Limit information", "# include file name" and "# files"
                // sections that LoadSetting parses.
                StreamWriter wt = new StreamWriter(SetDir + "\\" + fn + ".stt", false, System.Text.Encoding.GetEncoding("shift_jis"));
                wt.WriteLine("#########################################################");
                wt.WriteLine("#");
                wt.WriteLine("#  Sample Generater setting file");
                wt.WriteLine("#  Version = " + Ver + "  (" + Dates + ")");
                wt.WriteLine("#  " + dt.ToString());
                wt.WriteLine("#");
                wt.WriteLine("#  ELROVEX Co., Ltd.");
                wt.WriteLine("#");
                wt.WriteLine("#########################################################");
                wt.WriteLine("#");
                wt.WriteLine("# Setting items");

                // Empty paths are written as "null", because LoadSetting skips empty lines and a
                // missing line would shift the save folder into the data-folder slot.
                if (tb_folder.Text != "")
                {
                    wt.WriteLine(tb_folder.Text);
                }
                else
                {
                    wt.WriteLine("null");
                }

                if (tb_save.Text != "")
                {
                    wt.WriteLine(tb_save.Text);
                }
                else
                {
                    wt.WriteLine("null");
                }

                wt.WriteLine("# Limit information");
                // With no limit, or a high limit of 0, the no-limit text is written and the value
                // becomes LinitDefo. Example: LPsel 0 writes the no-limit text followed by the
                // sentinel, so a reload sees no limit.
                if (LPsel == LinitDefo)
                {
                    wt.WriteLine(LNselDefo);
                }
                else if (LPsel == 0)
                {
                    wt.WriteLine(LNselDefo);
                    LPsel = LinitDefo;

                }
                else
                {
                    wt.WriteLine(LNsel);
                }
                wt.WriteLine("" + LPsel);

                wt.WriteLine("# include file name");
                wt.WriteLine(SmpFil[0]);
                wt.WriteLine(SmpFil[1]);
                wt.WriteLine(SmpFil[2]);

                
                wt.WriteLine("#");
                wt.WriteLine("# files");

                // Each row becomes two lines, "valid" or "invalid" and then the base name, in grid
                // order, which is the order LoadSetting rebuilds.
                for (int i = 0; i < RowNum; i++)
                {
                    if (this.dgv1.Rows[i].Cells[1].Value.ToString() == "✔")
                    {
                        wt.WriteLine("valid");
                    }
                    else
                    {
                        wt.WriteLine("invalid");
                    }
                    wt.WriteLine(this.dgv1.Rows[i].Cells[2].Value.ToString());
                }
                wt.WriteLine("# end of files");

                wt.Close();
                wt.Dispose();

                // The dirty flag is cleared only when the whole file was written. On failure the
                // error box appears and Modfy stays set.
                Modfy = 0;
            }
            catch (System.Exception)
            {
                MessageBox.Show(" 指定されたファイル (" + fn + ".stt) は開くことができません。", "Error");
            }
        }


        /// <summary>
        /// Save As. It keeps reopening the picker until a new name is given or overwriting is
        /// confirmed. Cancel on the overwrite question returns without saving, and an empty name
        /// reaches SaveSetting, which ignores it.
        /// </summary>
        private void SaveSettingFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 名前を付けて保存する場合は、setfileは ""になっている

            while (true)
            {
                ShowForm2(2);

                if (System.IO.File.Exists(SetDir + "\\" + hGenFileSel.SelectFileName + ".stt"))
                {
                    DialogResult result = MessageBox.Show("上書き保存しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.Yes)
                    {
                        break;
                    }
                    else if (result == DialogResult.No)
                    {
                        continue;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    break;
                }
            }


            SaveSetting(hGenFileSel.SelectFileName);
        }

        /// <summary>
        /// This menu item is enabled only after a load or save has set SetFil. With an empty
        /// SetFil, SaveSetting writes nothing.
        /// </summary>
        private void OverWriteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 上書き保存する場合は、SetFilを指定する
            SaveSetting(SetFil);

        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //      ログファイルのヘッダを出力する
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void ErrorLog_Top(StreamWriter wt)
        {
            // Writes the log banner with the setting file name. The target name and the high and
            // low limits are added only when a high limit is set, and a missing low limit is
            // logged as not set.
            DateTime dt = DateTime.Now;

            wt.WriteLine("################################################################################");
            wt.WriteLine("#");
            wt.WriteLine("#  Sample Generater log");
            wt.WriteLine("#  Version = " + Ver + "  (" + Dates + ")");
            wt.WriteLine("#  " + dt.ToString());
            wt.WriteLine("#");
            wt.WriteLine("#  設定ファイル = " + Path.GetFileName(SetFil));
            wt.WriteLine("#");
            if (LPsel != LinitDefo)
            {
                wt.WriteLine("#  Target name      = " + LNsel);
                wt.WriteLine("#  High speed limit = " + LPsel);
                if (LLsel != LinitDefo)
                {
                    wt.WriteLine("#  Low speed limit  = " + LLsel);
                }
                else
                {
                    wt.WriteLine("#  Low speed limit  = Not set");
                }
                wt.WriteLine("#");

            }


            wt.WriteLine("#  ELROVEX Co., Ltd.");
            wt.WriteLine("#");
            wt.WriteLine("################################################################################");
            wt.WriteLine("");

        }
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //      サンプルファイルのヘッダを出力する
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Sample_Top(StreamWriter wt0, StreamWriter wt1)
        {
            // Writes the banner block to wt1.
            DateTime dt = DateTime.Now;

            wt1.WriteLine("################################################################################");
            wt1.WriteLine("#");
            wt1.WriteLine("#  Sample Generater log");
            wt1.WriteLine("#  Version = " + Ver + "  (" + Dates + ")");
            wt1.WriteLine("#  " + dt.ToString());
            wt1.WriteLine("#");
            wt1.WriteLine("#  ELROVEX Co., Ltd.");
            wt1.WriteLine("#");
            wt1.WriteLine("################################################################################");
            wt1.WriteLine("");


        }

        private void Bt_genelate_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click toggles the start-command mode that the button caption stores. Any
            // caption other than the combined text counts as separated and switches back to
            // combined. A Yes answer saves the change to the ini with the current tab width.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                string changeStr = "";
                string Mes1 = "サンプルファイルの出力フォーマットを変更しますか？\n\n";
                Mes1 = Mes1 + "「Yes」を選択すると、";
                if (bt_genelate.Text == "サンプル出力\nスタートコマンドを 合体")
                {
                    changeStr = "サンプル出力\nスタートコマンドを 分離";
                    Mes1 = Mes1 + "「合体」 から 「分離」 へ変更されます。";
                }
                else
                {
                    changeStr = "サンプル出力\nスタートコマンドを 合体";
                    Mes1 = Mes1 + "「分離」 から 「合体」 へ変更されます。";
                }


                DialogResult answer = MessageBox.Show(Mes1, "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (answer == DialogResult.Yes)
                {
                    bt_genelate.Text = changeStr;
                    SaveIni(hDevGen.TabC.ToString());
                }
            }
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //      特定ファイルの主に定義をコピーする
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void CopyData(StreamReader reader, StreamWriter wt1)
        {
            // Writes a comment banner and the list of device numbers used, then copies every line
            // of reader. Example: UseDevSelNum {true, false, true, false} gives "0, 2".
            DateTime dt = DateTime.Now;

            wt1.WriteLine("//======================================================");
            wt1.WriteLine("//");
            wt1.WriteLine("//  Sample Generater");
            wt1.WriteLine("//  Version = " + Ver);
            wt1.WriteLine("//  " + dt.ToString());
            wt1.WriteLine("//");

            string line = "// 使用されているデバイス選択番号 = ";
            string sep = "";

            for (int i = 0; i < 4; i++)
            {
                if (hDevGen.UseDevSelNum[i])
                {
                    line = line + sep + string.Format("{0:D}", i);
                    sep = ", ";
                }
            }

            wt1.WriteLine(line);

            wt1.WriteLine("//");
            wt1.WriteLine("//======================================================");

            wt1.WriteLine("");
            wt1.WriteLine("");

            // Copies the rest of reader line by line, with no changes.
            while ((line = reader.ReadLine()) != null)
            {
                wt1.WriteLine(line);
            }
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        //
        //     サンプルプログラムを一つにまとめるとき
        //
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊+
        private void Bt_genelate_Click(object sender, EventArgs e)
        {
            string filename;
            int rc = 0;
            string errs = "";
            // Counts this run only.
            AllF = 0;

            //------------------
            // 初期化
            //------------------

            for (int j = 0; j < 4; j++)
            {
                // The device-use flags are cleared per run, so CopyData reports only devices seen
                // in this run. This form only reads them.
                hDevGen.UseDevSelNum[j] = false;
            }

            //------------------
            // ファイルオープン
            //------------------
            StreamWriter wt0, wt1, wt2, wt3, wt4;
            string tmp;
            wt0 = null;
            wt1 = null;
            wt2 = null;
            wt3 = null;
            wt4 = null;

            //------------------
            // 処理中メッセージを表示する
            //------------------
            ShowForm3();
            // Shows the progress text. DoEvents lets the window paint before the long synchronous
            // work blocks the UI thread.
            hMessage.l_message.Text = "処理中";
            hMessage.l_message.Height = 30;
            hMessage.Height = 120;

            hMessage.b_ok.Top = 40;

            Application.DoEvents();

            //------------------
            // 初期化
            //------------------
            SampleError = 0;
            // Totals are per run. The device steps add to SampleError and SampleWarning through
            // the form reference they receive.
            SampleWarning = 0;
            BadOutput = false;

            //------------------
            // フォルダの準備
            //------------------
            if (!Directory.Exists(SaveDir))
            {
                Directory.CreateDirectory(SaveDir);
            }

            try
            {
                //------------------
                // ファイルオープン
                //------------------
                errs = "一時ファイル(tmp.txt) を開くことができません。";
                // errs is set before each step, so the catch block's message names the file that
                // was being opened. tmp.txt gathers SaveFile output and is later copied, after a
                // header, into the SmpFil[0] file.
                wt4 = new StreamWriter(SaveDir + "\\tmp.txt", false, System.Text.Encoding.GetEncoding("shift_jis"));

                errs = SmpFil[0] + " を開くことができません。";
                wt0 = new StreamWriter(SaveDir + "\\" + SmpFil[0], false, System.Text.Encoding.GetEncoding("shift_jis"));

                errs = SmpFil[1] + " を開くことができません。";
                wt1 = new StreamWriter(SaveDir + "\\" + SmpFil[1], false, System.Text.Encoding.GetEncoding("shift_jis"));

                errs = SmpFil[2] + " を開くことができません。";
                wt3 = new StreamWriter(SaveDir + "\\" + SmpFil[2], false, System.Text.Encoding.GetEncoding("shift_jis"));

                errs = "SampleGenerater.log を開くことができません。";
                // The log receives every step result. The DATA2 and TBL_ID outputs go to wt1 and
                // wt3.
                wt2 = new StreamWriter(SaveDir + "\\SampleGenerater.log", false, System.Text.Encoding.GetEncoding("shift_jis"));

                //------------------
                // ログファイルの出力
                //------------------
                ErrorLog_Top(wt2);

                //---------------------------------------------------
                //  ファイルの読み出し
                //---------------------------------------------------
                hDevGen.FuncCnt = 0;

                // For each selected row the steps run in order: .hst load, .pcl load, error check,
                // change check, file-name split, sample output. A non-zero result stops the chain
                // for that row only.
                for (int ix = 0; ix < RowNum; ix++ )
                {
                    string on_off = dgv1.Rows[ix].Cells[1].Value.ToString();
                    if (dgv1.Rows[ix].Cells[1].Value.ToString() == "") continue;

                    // Flow データの読み出し
                    wt2.WriteLine("--------------------------------------------------------------------------------");
                    wt2.WriteLine(dgv1.Rows[ix].Cells[2].Value.ToString() + ".pcl");
                    wt2.WriteLine("--");

                    // hst ファイルの読み出し調査 
                    filename = FlowDir + "\\" + dgv1.Rows[ix].Cells[2].Value.ToString() + ".hst";
                    // The row index is passed in. The later comparison and the Excel summary read
                    // DevSelNum and the all_* arrays with this same index.
                    rc = hDevGen.LoadHstFile(this, filename, wt2, ix);
                    AllF++;

                    if (rc == 0)
                    {
                        filename = FlowDir + "\\" + dgv1.Rows[ix].Cells[2].Value.ToString() + ".pcl";
                        rc = hDevGen.LoadPclFile(this, filename, wt2);

                        if (rc == 0)
                        {
                            rc = hDevGen.Flow_ErrorCheck(this, wt2);
							if (rc == 0)
							{
                                // ファイル変更点があるか調査する
                                rc = hDevGen.FlChangeCheck(this, wt2, ref SampleError);
                                if (rc == 0 && SampleError == 0)
                                {
                                    wt2.WriteLine("    正常終了");
                                }
                                else
                                {
                                    wt2.WriteLine("    終了");
                                }
                                wt2.WriteLine("");
                                // Sample 出力処理
                                wt2.WriteLine(" ④ ファイル名チェック");
                                
                                // [ ] でファイル名を分解する
                                string[] TargetCmt = {"", ""};
                                int TargetCnt = -1;
                                string cmn = dgv1.Rows[ix].Cells[2].Value.ToString();
                                for (int i = 0; i < cmn.Length; i++)
                                {
                                    if (cmn[i] == '[')
                                    {
                                        TargetCnt = 0;
                                    }
                                    else if(cmn[i] == ']')
                                    {
                                        TargetCnt = 1;
                                    }
                                    else if(TargetCnt >= 0)
                                    {
                                        TargetCmt[TargetCnt] = TargetCmt[TargetCnt] + cmn[i];
                                    }
                                }
                                // Only a name that reached a ']' is accepted. With no '[' the
                                // counter stays -1, and with '[' but no ']' it stays 0, and both
                                // are logged as errors.
                                if (TargetCnt == 1)
                                {

                                    wt2.WriteLine("    正常終了");
                                    wt2.WriteLine("");



                                    wt2.WriteLine(" ⑤ サンプル出力処理");

                                    // Sample_out 処理
                                    rc = hDevGen.SaveFile(this, wt4, wt2, TargetCmt[0], TargetCmt[1]);
                                    if (rc == 0)
                                    {
                                        wt2.WriteLine("    正常終了");
                                        wt2.WriteLine("");

                                    }
                                    else
                                    {
                                        wt2.WriteLine("    終了");
                                        wt2.WriteLine("");

                                    }
                                }
                                else
                                {
                                    wt2.WriteLine("*** ERROR ***");
                                    wt2.WriteLine("      ファイル名のルール違反");
                                    wt2.WriteLine("        キーワードとファイルに分離できません。");
                                    wt2.WriteLine("    このファイルに対する処理は中断します。");

                                    wt2.WriteLine("");

                                    SampleError++;
                                }
                            }
                            else
                            {
                                wt2.WriteLine("    ***** このファイルに対する処理は中断します。 ***********");
                                wt2.WriteLine("");

                                // Only a failed error check marks the output as failed. Failed
                                // .hst or .pcl loads skip the file without setting this flag here.
                                BadOutput = true;

                            }
                        }
                    }
                }

                //------------------
                // スフェシフィック出力
                //------------------
                wt2.WriteLine("--------------------------------------------------------------------------------");
                wt2.WriteLine("まとめ");
                wt2.WriteLine("--");

                wt2.WriteLine("  ◎Definition_DATA2.txt 最終出力処理");

                // The final DATA2 and TBL_ID outputs use template files from CommonSource under
                // the working folder, not under the data folder.
                tmp = this.CurDir + "\\CommonSource\\Definition_DATA2.txt";
                hDevGen.OutputDefinition_DATA2(this, wt1, wt2, tmp);

                wt2.WriteLine("    終了");
                wt2.WriteLine("");

                wt2.WriteLine("  ◎Definition_TBL_ID.txt 最終出力処理");

                tmp = this.CurDir + "\\CommonSource\\Definition_TBL_ID.txt";
                hDevGen.OutputDefinition_TBL_ID(this, wt3, wt2, tmp);

                wt2.WriteLine("    終了");
                wt2.WriteLine("");

                // デバイスごとにハードデフォルトチェック

                for (int j = 0; j < 4; j++)
                {

                    // For each device number 0 to 3, the first selected row using it is the
                    // reference. Every later row with that number is compared axis by axis, and
                    // each mismatch is logged as an error and counted.
                    int OLDix = -1;
                    bool writeF = false;
                    for (int ix = 0; ix < RowNum; ix++)
                    {
                        if (dgv1.Rows[ix].Cells[1].Value.ToString() == "") continue;
                        if (hDevGen.DevSelNum[ix] != j) continue;

                        if (OLDix == -1)
                        {
                            OLDix = ix;
                            wt2.WriteLine("");
                            wt2.WriteLine("");
                            wt2.WriteLine("  ◎ハード設定ファイルがすべて一致しているかの確認  (デバイス選択番号 = " + j + " )");
                            wt2.WriteLine("    ( " + dgv1.Rows[ix].Cells[2].Value.ToString() + ".hst との比較 )");
                        }

                        if (OLDix == ix) continue;

                        // If the previous file produced errors, a blank line is written before the
                        // next file's heading.
                        if (writeF)
                        {
                            wt2.WriteLine("");
                            writeF = false;
                        }
                        wt2.WriteLine("    ・" + dgv1.Rows[ix].Cells[2].Value.ToString() + ".hst の 確認");
                        for (int mh = 0; mh < 4; mh++)
                        {
                            // The low seven bits are masked off before PRMD values are compared,
                            // so values that differ only there count as equal. Example: 0x1234 and
                            // 0x1210 both become 0x1200.
                            uint old_prmd = hDevGen.all_prmd[OLDix, mh] & 0xFFFFFF80;
                            uint val_prmd = hDevGen.all_prmd[ix, mh] & 0xFFFFFF80;
                            if (val_prmd != old_prmd)
                            {
                                wt2.WriteLine("*** ERROR ***");
                                errs = "      " + hDevGen.stAx[mh] + "軸の RMD デフォルト値が、他と異なります。";
                                wt2.WriteLine(errs);

                                SampleError++;
                                writeF = true;
                            }
                            if (hDevGen.all_renv1[ix, mh] != hDevGen.all_renv1[OLDix, mh])
                            {
                                wt2.WriteLine("*** ERROR ***");
                                errs = "      " + hDevGen.stAx[mh] + "軸の RENV1 デフォルト値が、他と異なります。";
                                wt2.WriteLine(errs);

                                SampleError++;
                                writeF = true;
                            }
                            if (hDevGen.all_renv2[ix, mh] != hDevGen.all_renv2[OLDix, mh])
                            {
                                wt2.WriteLine("*** ERROR ***");
                                errs = "      " + hDevGen.stAx[mh] + "軸の RENV2 デフォルト値が、他と異なります。";
                                wt2.WriteLine(errs);

                                SampleError++;
                                writeF = true;
                            }
                            // Eight setting commands and eight restore commands per axis are
                            // compared one by one. The message numbers them from 1.
                            for (int h = 0; h < 8; h++)
                            {
                                if (hDevGen.all_scom[ix, mh, h] != hDevGen.all_scom[OLDix, mh, h])
                                {
                                    wt2.WriteLine("*** ERROR ***");
                                    errs = "      " + hDevGen.stAx[mh] + "軸の " + (h + 1) + "番目の設定コマンドの値が、他と異なります。";
                                    wt2.WriteLine(errs);

                                    SampleError++;
                                    writeF = true;
                                }
                                if (hDevGen.all_ucom[ix, mh, h] != hDevGen.all_ucom[OLDix, mh, h])
                                {
                                    wt2.WriteLine("*** ERROR ***");
                                    errs = "      " + hDevGen.stAx[mh] + "軸の " + (h + 1) + "番目の元に戻すコマンドの値が、他と異なります。";
                                    wt2.WriteLine(errs);

                                    SampleError++;
                                    writeF = true;
                                }
                            }
                        }
                    }
                }

                wt2.WriteLine("    終了");
                wt2.WriteLine("");

                //------------------
                // ファイルの終了を記載
                //------------------
                if (SampleError == 0 && SampleWarning == 0)
                {
                    wt2.WriteLine("  正常終了");
                    wt2.WriteLine("    (エラーはありませんでした)");
                }
                else
                {
                    if (SampleError != 0)
                    {
                        wt2.WriteLine("  " + SampleError + "件のエラーがありました");
                    }
                    if (SampleWarning != 0)
                    {
                        wt2.WriteLine("  " + SampleWarning + "件のワーニングがありました");
                    }
                }
                wt2.WriteLine("");

                // The temporary writer must be closed before tmp.txt is reopened for reading and
                // copied into the first include file.
                wt4.Close();
                wt4.Dispose();

                StreamReader reader;
                reader = new StreamReader(SaveDir + "\\tmp.txt", System.Text.Encoding.GetEncoding("shift_jis"));
                CopyData(reader, wt0);
                reader.Close();
                reader.Dispose();

                // tmp.txt is deleted after the copy, then the log and the other outputs are
                // closed.
                File.Delete(SaveDir + "\\tmp.txt");
                wt2.Close();
                wt2.Dispose();

                wt3.Close();
                wt3.Dispose();

                wt1.Close();
                wt1.Dispose();

                wt0.Close();
                wt0.Dispose();

                // The Excel summary is built only after every output file is closed, and only when
                // the option is ticked.
                if (IniValue_ToolStripMenuItem.Checked)
                {
                    hMessage.l_message.Text = "まとめ資料の作成中";
                    System.Windows.Forms.Application.DoEvents();

                    MakeExcel();
                }
                if (SampleError != 0 || SampleWarning != 0)
                {
                    // On errors or warnings the log opens in Notepad. After waiting for its
                    // window, the window is sized to half the screen width (at most 700) and five
                    // sixths of the height (at most 800), then centred. Example: on 1920x1080,
                    // 700x800 at (610,140).
                    string file = "notepad.exe";
                    Process p = Process.Start(file, "\"" + SaveDir + "\\SampleGenerater.log\"");

                    //プロセスがWindowを作るまで待つ
                    p.WaitForInputIdle();

                    int width = Screen.PrimaryScreen.Bounds.Width / 2;
                    int height = Screen.PrimaryScreen.Bounds.Height * 5 / 6;

                    if (width > 700) width = 700;
                    if (height > 800) height = 800;

                    int x = (Screen.PrimaryScreen.Bounds.Width - width) / 2;
                    int y = (Screen.PrimaryScreen.Bounds.Height - height) / 2;

                    MoveWindow(p.MainWindowHandle, x, y, width, height, 1 /*true*/);

                }


            }
            catch (System.Exception err)
            {
                // Shows the message for the step that failed, then closes the log and output
                // writers that had been opened.
                MessageBox.Show(errs, "Error");
                System.Console.WriteLine(err.ToString());

                if (wt2 != null)
                {
                    wt2.Close();
                    wt2.Dispose();
                }
                if (wt3 != null)
                {
                    wt3.Close();
                    wt3.Dispose();
                }
                if (wt1 != null)
                {
                    wt1.Close();
                    wt1.Dispose();
                }
                if (wt0 != null)
                {
                    wt0.Close();
                    wt0.Dispose();
                }
            }

            // The final message window is sized to its text. With problems the label is 90 high,
            // or 110 with BadOutput, the window is label plus 100, and the OK button is at label
            // plus 30.
            string comment = "";
            if (SampleError == 0 && SampleWarning == 0)
            {
                comment = "終了しました。";

                hMessage.l_message.Height = 30;
                hMessage.Height = 120;
                hMessage.b_ok.Top = 40;
            }
            else
            {
                hMessage.l_message.Height = 90;
                comment = "エラー もしくは ワーニングがあります。\r\n\r\n";
                comment = comment + "Error   : " + string.Format("{0, 4}", SampleError) + "件\r\n";
                comment = comment + "Warning : " + string.Format("{0, 4}", SampleWarning) + "件\r\n";

                if(BadOutput)
                {
                    comment += "\r\n\r\nサンプルファイルの出力に失敗しました。";
                    hMessage.l_message.Height = 110;
                }
                comment += "\r\n\r\nログファイルを確認してください。";
                hMessage.Height = hMessage.l_message.Height + 100;

                hMessage.b_ok.Top = hMessage.l_message.Height + 30;
            }
            hMessage.l_message.Text = comment;

            Application.DoEvents();

        }

        private void SetTabC(int tabc)
        {
            // Ticks exactly the item equal to tabc. A value outside 2 to 10 leaves every item
            // unticked.
            this.MS_tab_2.Checked = 2 == tabc;
            this.MS_tab_3.Checked = 3 == tabc;
            this.MS_tab_4.Checked = 4 == tabc;
            this.MS_tab_5.Checked = 5 == tabc;

            this.MS_tab_6.Checked = 6 == tabc;
            this.MS_tab_7.Checked = 7 == tabc;
            this.MS_tab_8.Checked = 8 == tabc;
            this.MS_tab_9.Checked = 9 == tabc;
            this.MS_tab_10.Checked = 10 == tabc;
        }

        private void SaveIni(string tabs)
        {
            // Writes the six lines in the order Form1_Load reads them. The mode lines are derived
            // from the button caption and the menu tick, and a write failure only shows an error
            // box.
            try
            {
                StreamWriter SW = new StreamWriter(CurDir + "\\SampleGenerater.ini", false, System.Text.Encoding.GetEncoding("shift_jis"));

                SW.WriteLine(string.Format("{0}", tabs));

                SW.WriteLine(DATA1_name);
                SW.WriteLine(DATA2_name);
                SW.WriteLine(TBL_ID_name);
                if (this.bt_genelate.Text == "サンプル出力\nスタートコマンドを 分離")
                {
                    SW.WriteLine("Sta-command is Separat.");
                }
                else
                {
                    SW.WriteLine("Sta-command is not Separat.");
                }
                if (IniValue_ToolStripMenuItem.Checked)
                {
                    SW.WriteLine("Create initial value by Excel.");
                }
                else
                {
                    SW.WriteLine("Do not create initial value by Excel.");
                }
                SW.Close();
                SW.Dispose();
            }
            catch (System.Exception)
            {
                MessageBox.Show(" イニシャルファイル (SampleGenerater.ini) を開くことができません。", "Error");
            }
        }

        private void ToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // Shared by all nine tab-width items. The item's text is the number, which becomes
            // TabC and is saved to the ini.
            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            hDevGen.TabC = int.Parse(item.Text);

            SetTabC(hDevGen.TabC);
            SaveIni(item.Text);
        }

        private void Bt_UpDate_Click(object sender, EventArgs e)
        {
            // Rescans the data folder but keeps the selection marks by file name. Example: a
            // previously unselected "A" stays unselected, a new file comes in selected, and a
            // deleted file disappears.
            string[,] hContents = new string[MAX_LIMT, 2];

            // The old marks and names are copied out first, because FlowChart_init clears the
            // grid.
            int OldRow = RowNum;
            for (int i = 0; i < RowNum; i++)
            {
                hContents[i, 0] = dgv1.Rows[i].Cells[1].Value.ToString();
                hContents[i, 1] = dgv1.Rows[i].Cells[2].Value.ToString();
            }

            FlowChart_init();
            GetAllFlowFile();

            // ソースファイルのチェック

            for (int i = 0; i < RowNum; i++)
            {
                for (int j = 0; j < OldRow; j++)
                {
                    // Matching is by exact base name. The number column is renumbered in the new
                    // file order.
                    if (dgv1.Rows[i].Cells[2].Value.ToString() == hContents[j, 1])
                    {
                        dgv1.Rows[i].Cells[1].Value = hContents[j, 0];
                    }
                }
            }
            // The statuses and counts are refreshed for the merged list, which is then marked as
            // changed.
            CheckFiles();

            Modfy = 1;
        }

        private void ExitEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CellDrawLine(Microsoft.Office.Interop.Excel.Range rgn, int Top, int Bottom, int Left, int Right)
        {
            // Draws a continuous line on each edge whose flag is non-zero and leaves the other
            // edges unchanged.
            if(Top != 0)
            {
                rgn.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            }
            if (Bottom != 0)
            {
                rgn.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            }
            if (Left != 0)
            {
                rgn.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            }
            if (Right != 0)
            {
                rgn.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            }
        }

        private void SetCellTop(Microsoft.Office.Interop.Excel.Worksheet ws1, string str, int col, int Top)
        {
            // Writes text into the cell at row Top and column col and fills it yellow. Note the
            // argument order: column first, then row.
            Microsoft.Office.Interop.Excel.Range rgn = ws1.Cells[Top, col];
            rgn.Value2 = str;


            rgn.Interior.Color = System.Drawing.Color.Yellow;
        }

        private bool FileAccessCheck(string fname)
        {
            // Returns true when the file cannot be opened with exclusive read-write access, for
            // example while another program has it open. It returns false once the open succeeds,
            // and the stream is closed in finally.
            FileStream F = null;
            try
            {
                F = new FileStream(fname, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (F != null) F.Close();
            }
            return false;
        }

        private void IniValue_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the Excel summary option and saves it to the ini at once with the current
            // tab width.
            IniValue_ToolStripMenuItem.Checked = !IniValue_ToolStripMenuItem.Checked;
            SaveIni(hDevGen.TabC.ToString());


        }

        private void MakeExcel()
        {
            // Builds a one-sheet workbook named "Summary". Row 1 has the merged PRMD, RENV1 and
            // RENV2 group heads and row 2 the column names. From row 3 there is one row per
            // selected file, grouped by device number, with each register in hex. Values that
            // differ from the group's first file are shown in red.
            int col;
            Microsoft.Office.Interop.Excel.Range hExcelRange;
            string OutDataDir = SaveDir;
            string saveNmSt = OutDataDir + "\\ファイルごとの初期設定値まとめ.xlsx";

            // An existing summary must be deleted first. If it is locked, Yes retries and No gives
            // up without building one. The loop ends once the file is gone.
            while (System.IO.File.Exists(saveNmSt))
            {
                if (FileAccessCheck(saveNmSt))
                {
                    DialogResult result;
                    string wk = saveNmSt + " が開かれたままです。\n\n";
                    wk += "ファイルをを閉じてください。";
                    result = MessageBox.Show(wk, "EEROR", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.Yes)
                    {
                        continue;
                    }
                    else if (result == DialogResult.No)
                    {
                        MessageBox.Show("初期設定値のまとめファイルの作成は行いません", "Warning");
                        return;
                    }
                }

                System.IO.File.Delete(saveNmSt);
            }

            // Runs Excel through COM automation with the window hidden. The workbook is saved and
            // closed and Excel quits at the end.
            Microsoft.Office.Interop.Excel.Application xls = new Microsoft.Office.Interop.Excel.Application();

            xls.Visible = false;

            //新しいBookを追加
            Microsoft.Office.Interop.Excel.Workbook wb = xls.Workbooks.Add();
            Microsoft.Office.Interop.Excel.Worksheet ws = wb.Sheets[1]; //Sheet1を編集

            ws.Select();
            ws.Name = "Summary";

            // Column widths are in Excel character units: A is the device number, B the running
            // number, C the file name, and D to O the four axes for each of the three registers.
            int MojisuMax = 8;
            int MojiWa = 4;
            int Wsize1 = 20;// Ａ列 
            int Wsize2 = 5; // Ｂ列
            int Wsize3 = 50; // Ｃ列
            int Wsize4 = MojisuMax;
            int Wsize5 = MojisuMax;
            int Wsize6 = MojisuMax;
            int Wsize7 = MojisuMax;    // Ｇ列
            int Wsize8 = MojisuMax;    // Ｈ列
            int Wsize9 = MojisuMax;    // Ｉ列
            int Wsize10 = MojisuMax;    // Ｊ列
            int Wsize11 = MojisuMax;    // Ｋ列
            int Wsize12 = MojisuMax;    // Ｌ列
            int Wsize13 = MojisuMax;    // Ｍ列
            int Wsize14 = MojisuMax;    // Ｎ列
            int Wsize15 = MojisuMax;    // Ｏ列

            ws = wb.Sheets[1];
            ws.Columns["A", Type.Missing].ColumnWidth = Wsize1;
            ws.Columns["B", Type.Missing].ColumnWidth = Wsize2;
            ws.Columns["C", Type.Missing].ColumnWidth = Wsize3;
            ws.Columns["D", Type.Missing].ColumnWidth = Wsize4;
            ws.Columns["E", Type.Missing].ColumnWidth = Wsize5;
            ws.Columns["F", Type.Missing].ColumnWidth = Wsize6;
            ws.Columns["G", Type.Missing].ColumnWidth = Wsize7;
            ws.Columns["H", Type.Missing].ColumnWidth = Wsize8;
            ws.Columns["I", Type.Missing].ColumnWidth = Wsize9;
            ws.Columns["J", Type.Missing].ColumnWidth = Wsize10;
            ws.Columns["K", Type.Missing].ColumnWidth = Wsize11;
            ws.Columns["L", Type.Missing].ColumnWidth = Wsize12;
            ws.Columns["M", Type.Missing].ColumnWidth = Wsize13;
            ws.Columns["N", Type.Missing].ColumnWidth = Wsize14;
            ws.Columns["O", Type.Missing].ColumnWidth = Wsize15;


            // Each group head spans its four axis columns: D to G, H to K and L to O.
            ws.Range["D1:G1", Type.Missing].Merge(Type.Missing);
            ws.Range["H1:K1", Type.Missing].Merge(Type.Missing);
            ws.Range["L1:O1", Type.Missing].Merge(Type.Missing);

            SetCellTop(ws, "PRMD", 4, 1);
            SetCellTop(ws, "RENV1", 8, 1);
            SetCellTop(ws, "RENV2", 12, 1);
            int curRow = 2;
            SetCellTop(ws, "Device select numbet = X", 2, curRow);

            string[] dr0Ns = { "デバイス選択番号", "No.", "ファイル名", "X", "Y", "Z", "U", "X", "Y", "Z", "U", "X", "Y", "Z", "U" };
            ws.Range[ws.Cells[2, 1], ws.Cells[2, 15]].Value2 = dr0Ns;

            ws.Range["A2:O2", Type.Missing].Interior.Color = System.Drawing.Color.Yellow;

            ws = wb.Sheets[1];

            // Holds the A-column range to merge for each device group, left empty when a device
            // has no files.
            string[] StartRange = { "", "", "", "" };

            //---------------
            // データを配列に落とし込む
            int n = 0;
            // n is the running data row. Row n lands on sheet row n+3, and after each non-empty
            // group n skips one spacer row. dataArr2 marks the cells to colour red.
            string[,] dataArr = new string[RowNum * 4, 15];
            int[,] dataArr2 = new int[RowNum * 4, 12];
            
            for (int id = 0; id < 4; id++ )
            {
                int Num1 = 0;
                // Example: device 0 with two files uses n 0 and 1, so StartRange is A3:A4 and n
                // becomes 3. Device 1 with one file then sits on sheet row 6.
                int Start = n + 1;
                // -1 means that no reference value exists yet. The first file of each group sets
                // the reference for every axis, and later files are flagged where they differ.
                int[] OLDprmd = { -1, -1, -1, -1 };
                int[] OLDrenv1 = { -1, -1, -1, -1 };
                int[] OLDrenv2 = { -1, -1, -1, -1 };

                for (int i = 0; i < RowNum; i++)
                {
                    if (dgv1.Rows[i].Cells[1].Value.ToString() == "") continue;
                    if (hDevGen.DevSelNum[i] != id) continue;

                    col = 1;
                    if (Num1 == 0)
                    {
                        // The device number is written only on the group's first row, and the
                        // A-column merge then spans the whole group.
                        dataArr[n, 0] = id.ToString();
                        Num1 = 1;
                    }
                    // The number column shows n+1, which counts spacer rows too. In the example
                    // above the device 1 file is numbered 4.
                    dataArr[n, col++] = string.Format("{0}", n + 1);
                    dataArr[n, col++] = "" + dgv1.Rows[i].Cells[2].Value.ToString();

                    for (int h = 0; h < 4; h++)
                    {
                        dataArr2[n, 0 + h] = 0;
                        // At least four uppercase hex digits plus "h". Example: 0x12 becomes
                        // "0012h", and wider values keep all their digits.
                        dataArr[n, col + h] = string.Format("{0:X04}h", hDevGen.all_prmd[i, h]);
                        if (OLDprmd[h] == -1)
                        {
                            OLDprmd[h] = (int)hDevGen.all_prmd[i, h];
                        }
                        else
                        {
                            if (OLDprmd[h] != (int)hDevGen.all_prmd[i, h])
                            {
                                dataArr2[n, 0 + h] = 1;
                            }
                        }
                    }
                    col = col + 4;

                    for (int h = 0; h < 4; h++)
                    {
                        dataArr2[n, 4 + h] = 0;
                        dataArr[n, col + h] = string.Format("{0:X04}h", hDevGen.all_renv1[i, h]);
                        if (OLDrenv1[h] == -1)
                        {
                            OLDrenv1[h] = (int)hDevGen.all_renv1[i, h];
                        }
                        else
                        {
                            if (OLDrenv1[h] != (int)hDevGen.all_renv1[i, h])
                            {
                                dataArr2[n, 4 + h] = 1;
                            }
                        }
                    }
                    col = col + 4;

                    for (int h = 0; h < 4; h++)
                    {
                        dataArr2[n, 8 + h] = 0;
                        dataArr[n, col + h] = string.Format("{0:X04}h", hDevGen.all_renv2[i, h]);
                        if (OLDrenv2[h] == -1)
                        {
                            OLDrenv2[h] = (int)hDevGen.all_renv2[i, h];
                        }
                        else
                        {
                            if (OLDrenv2[h] != (int)hDevGen.all_renv2[i, h])
                            {
                                dataArr2[n, 8 + h] = 1;
                            }
                        }
                    }

                    n++;
                }
                if (Num1 == 1)
                {
                    StartRange[id] = "A" + (Start + 2).ToString() + ":" + "A" + (n + 2).ToString();
                    n = n + Num1;
                }
            }

            int rw = 3;
            // The last index that was used. With n ending at 5 in the example, AllF is 4 and the
            // data block covers sheet rows 3 to 6, columns A to O.
            AllF = n - 1;
            ws.Range[ws.Cells[rw, 1], ws.Cells[AllF + rw - 1, 15]].Value2 = dataArr;

            for (int h = 0; h < 4; h++)
            {
                if (StartRange[h] != "")
                {
                    ws.Range[StartRange[h], Type.Missing].Merge(Type.Missing);
                }
            }

            // Inside horizontal lines cover rows 1 to AllF+3. Inside vertical lines cover columns
            // A to P over rows 1 to AllF+2.
            hExcelRange = ws.Range[ws.Cells[1, 1], ws.Cells[AllF + 3, 15]];
            hExcelRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideHorizontal].LineStyle 
                = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

            hExcelRange = ws.Range[ws.Cells[1, 1], ws.Cells[AllF + 2, 16]];
            hExcelRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideVertical].LineStyle 
                = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;


            hExcelRange = ws.Range[ws.Cells[2, 1], ws.Cells[AllF + 2, 1]];
            hExcelRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

            hExcelRange = ws.Range[ws.Cells[1, 4], ws.Cells[AllF + 2, 15]];
            hExcelRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

            hExcelRange = ws.Range[ws.Cells[3, 2], ws.Cells[AllF + 2, 2]];
            hExcelRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;

            // Selecting row 3 before freezing keeps the two header rows in view while scrolling.
            hExcelRange = ws.Range[ws.Cells[3, 1], ws.Cells[3, 15]];
            hExcelRange.Select();
            xls.ActiveWindow.FreezePanes = true;
            // dataArr2 row i and flag j map to sheet row i+3 and column j+4, so flags 0 to 11
            // colour the cells in columns D to O.
            for (int i = 0; i < AllF; i++)
            {
                for (int j = 0; j < 12; j++)
                {
                    if( dataArr2[i, j]== 1)
                    {
                        hExcelRange = ws.Cells[i + 3, j + 4];
                        hExcelRange.Font.Color = System.Drawing.Color.Red;
                    }
                }
            }

            // ブックを保存
            wb.SaveAs(saveNmSt
            , Type.Missing, Type.Missing, Type.Missing, Type.Missing
            , Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing
            , Type.Missing, Type.Missing);

            // ブックを閉じる
            wb.Close(false, Type.Missing, Type.Missing);

            //Excelのプロセスを終了
            xls.Quit();

        }
    }
}
