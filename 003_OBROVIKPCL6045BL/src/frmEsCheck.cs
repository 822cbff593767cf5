/*
 * Loads each axis's preset register values, display radix and output-port wiring from text
 * settings files into the static hMonitor array and the port arrays. It shows them in a grid with
 * one column per axis and one row per displayed register, and lets the user edit values, switch a
 * cell's radix, switch ports on and off with their polarity, and save. Load reads the files, Shown
 * builds REGTABLE2 and the grid and starts the timer, and each tick copies hMonitor into the cells
 * through fnMonitorRefresh. Reading, refreshing and saving all walk register indices with
 * NextRegNum, so the three must stay in step. Saving writes both files and clears modify, which
 * the closing handler checks before it lets the form close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using BeldeVo;     /* tbDataSet (002_BeldeVo/src) */

/*  frmEsCheck  »  Hardware settings   »   »  METHOD  */

namespace OBROVIK_PCL6045BL
{
    /// <summary>
    /// Form for editing each axis's preset registers and output-port settings. It loads from
    /// OBROVIK_PCL6045BL_PPC.ini (or the file named by the second argument), then from set_file.ini.
    /// Saving writes both files again.
    /// </summary>
    public class frmEsCheck : Form
    {
        /// <summary>
        /// Appended to the window title in Shown and passed to the about box together with VerDate.
        /// </summary>
        public String Version = "0.01";
        public String VerDate = "2021.12.09";

        public TextBox[] txtCommand;
        /// <summary>
        /// Alias of dgvRegisterMonitor that is assigned only in frmEsCheck_Shown, so the handlers
        /// that use it depend on Shown having run.
        /// </summary>
        private DataGridView dgv;
        private GroupBox[] grpAxis;
        public static byte RegisterCommand;
        public static bool CombREGAdd;
        public static bool CombREGDelete;

        private System.ComponentModel.IContainer components = null;

        /* sub window */
        private frmAboutBox hInstAboutBox = null;
        /// <summary>
        /// Each register dialog is created on demand by its Launch method, shown modally with the
        /// axis column in Tag, and disposed afterwards, so the IsDisposed check lets the next
        /// launch build a fresh instance.
        /// </summary>
        private tbPRMG hInstPRMG = null;    /* PRMG register */
        private tbPRMD hInstPRMD = null;    /* PRMD register */
        private tbRENV1 hInstRENV1 = null;  /* RENV1 register */
        private tbRENV2 hInstRENV2 = null;  /* RENV2 register */
        private tbRENV3 hInstRENV3 = null;  /* RENV3 register */
        private tbRENV4 hInstRENV4 = null;  /* RENV4 register */
        private tbRENV5 hInstRENV5 = null;  /* RENV5 register */
        private tbRENV6 hInstRENV6 = null;  /* RENV6 register */
        private tbRENV7 hInstRENV7 = null;  /* RENV7 register */
        private tbRIRQ hInstRIRQ = null;    /* RIRQ register */
        /// <summary>
        /// Generic value-entry dialog used by LaunchDataSet for rows that have no dedicated
        /// register dialog.
        /// </summary>
        private tbDataSet hInstDataSet = null;

        /// <summary>
        /// The second command-line argument replaces this name, and Load resolves it against the
        /// working directory.
        /// </summary>
        private String IniFileArg = "OBROVIK_PCL6045BL_PPC.ini";    /* mp_builder ini file */
        /// <summary>
        /// Captured once in Load and used as the base for every file path the form reads or writes.
        /// </summary>
        private string stCurrentDir = "";
        /// <summary>
        /// Full path that Load reads and SaveParameters rewrites.
        /// </summary>
        private String iniFileName = "";                        /* inifileName Fullpath */

        /// <summary>
        /// Full path of set_file.ini, which Load reads and deletes and makeSetFile writes again.
        /// </summary>
        private String SetFileName = "";                        /* setFileName Fullpath */

        /// <summary>
        /// 0 selects the Japanese texts and 1 the English ones; it is the first index into FormMenu
        /// and is written back into every axis block on save.
        /// </summary>
        public int Lng = 0;          /* language */
        /// <summary>
        /// Set to 1 by any edit and cleared to 0 after both files are saved; the closing handler
        /// asks for confirmation only while it is 1.
        /// </summary>
        public int modify = 0;
        /// <summary>
        /// Written as a side effect of CheckAxis and CheckAxis2 and read by the port click handlers
        /// right after those calls.
        /// </summary>
        public int SelAxis = 0;
        /// <summary>
        /// Makes fnMonitorRefresh rewrite every cell even when the value is unchanged; it is set by
        /// the default buttons and cleared at the end of the next refresh.
        /// </summary>
        public bool BaseChange = false;

        /// <summary>
        /// Indexed as [language, form section, line]; Load fills it from the menu text file,
        /// entries 0 and 1 of section 0 hold the closing prompt text and caption, and SetLangMain
        /// reads the menu captions from entry 2 onward.
        /// </summary>
        public string[,,] FormMenu = new string[3, 156, 128];

        public static decimal decBaseClock = 19660800;     /* 19.6608MHz */

        /* max register defs */
        public static int MAX_REG = 42;
        /// <summary>
        /// Sizes REGCMD_PRE.
        /// </summary>
        private static int MAX_PREREG = 13;
        /// <summary>
        /// Number of grid rows; it must equal the number of REGTABLE rows whose display flag is
        /// true (RMV to RMD, RUS, RDS, RENV1 to RENV7 and RIRQ give 18), because REGTABLE2, the
        /// grid and every NextRegNum walk assume exactly this many.
        /// </summary>
        public static int REG_ROW = 18;

        public static bool RegisterFlag = false;
        public static int RegisterAxis = 0;
        public static byte[] RegisterData = new byte[4];

        //REGTABLE(row,0) = NUMBER
        //REGTABLE(row,1) = REG_NAME
        //REGTABLE(row,2) = BYTES
        //REGTABLE(row,3) = DISPLAY_ENABLE
        //REGTABLE(row,4) = RO_REG = 1 / NDRO_REG = 2
        //REGTABLE(row,5) = 0:ST_NON 1:ST_INTERRUPT 2:ST_SWITCH
        //REGTABLE(row,6) = 0:DISPLAY_NON 1:DISPLAY_DNO_2COS_2SEL
        //REGTABLE(row,7) = 0:NORMAL 1:RFL 2:RFH/RMV 3:RUS/RDS 4:RDP 5:RFA
        public static object[,] REGTABLE = new object[,]{
                        {0,"RMV",1,true,1,0,0,1},
                        {1,"RFL",1,true,1,0,0,0},
                        {2,"RFH",1,true,1,0,0,0},
                        {3,"RUR",1,true,1,0,0,0},
                        {4,"RDR",1,true,1,0,0,0},
                        {5,"RMG",1,true,1,0,0,0},
                        {6,"RDP",1,true,1,0,0,4},
                        {7,"RMD",1,true,1,0,0,0},
                        {8,"RIP",1,false,1,0,0,1},
                        {9,"RUS",1,true,1,0,0,0},
                        {10,"RDS",1,true,1,0,0,0},
                        {11,"RFA",1,false,0,1,0,0},
                        {12,"RENV1",1,true,0,1,1,0},
                        {13,"RENV2",1,true,0,1,0,0},
                        {14,"RENV3",1,true,0,1,0,0},
                        {15,"RENV4",1,true,0,1,0,0},
                        {16,"RENV5",1,true,0,1,0,0},
                        {17,"RENV6",1,true,0,1,0,0},
                        {18,"RENV7",1,true,0,1,0,0},
                        {19,"RCUN1",1,false,0,0,2,1},
                        {20,"RCUN2",1,false,0,0,0,1},
                        {21,"RCUN3",1,false,0,0,0,3},
                        {22,"RCUN4",1,false,0,0,0,1},
                        {23,"RCMP1",1,false,0,1,2,1},
                        {24,"RCMP2",1,false,0,1,0,1},
                        {25,"RCMP3",1,false,0,1,0,1},
                        {26,"RCMP4",1,false,0,1,0,1},
                        {27,"RCMP5",1,false,1,1,0,1},
                        {28,"RIRQ",1,true,0,1,0,0},
                        {29,"RLTC1",0,false,0,0,2,1},
                        {30,"RLTC2",0,false,0,0,0,1},
                        {31,"RLTC3",0,false,0,0,0,5},
                        {32,"RLTC4",0,false,0,0,0,1},
                        {33,"RSTS",0,false,0,0,0,0},
                        {34,"REST",1,false,0,2,0,0},
                        {35,"RIST",1,false,0,2,0,0},
                        {36,"RPLS",0,false,0,0,0,0},
                        {37,"RSDP",0,false,0,0,0,0},
                        {38,"RSDC",0,false,0,0,0,0},
                        {44,"RCI",1,false,1,1,0,0},
                        {45,"RCIC",0,false,0,0,0,0},
                        {47,"RIPS",0,false,0,0,0,0}};

        /// <summary>
        /// Compact copy of the displayed REGTABLE rows built in Shown; only the first REG_ROW rows
        /// are filled and only columns 0 to 6 are copied, so the display-format code in column 7
        /// stays in REGTABLE.
        /// </summary>
        public static object[,] REGTABLE2 = new object[REG_ROW + 2, 7];

        public static byte[] REGCMD = new byte[MAX_REG];
        public static byte[] REGCMD_PRE = new byte[MAX_PREREG];
        public static int Count_open = 0;
        public static int CombREGTarget_X = 0;
        public static int CombREGTarget_Y = 0;

        /// <summary>
        /// After SetLangMain it holds the FormMenu index that follows the last menu caption, which
        /// is 20 (start 2 plus 18 captions).
        /// </summary>
        public int AxixNum = 0;

        /*--------------------------------------------------------------
         *------フィールド
         *--------------------------------------------------------------*/
        private MouseButtons m_mb = MouseButtons.Left;
        /// <summary>
        /// Grid cell under the last mouse press, -1 for a header; the double-click handler relies
        /// on these because its EventArgs carries no position.
        /// </summary>
        private int HitCol = -1, HitRow = -1;

        /* ポート情報 */
        private int[,] port_k_v, port_v, port_u_v;
        /// <summary>
        /// Label grids laid out as [axis, port] for rows X, Y, Z, U, matching port_k_v (port in
        /// use), port_v (command value) and port_u_v (undo value) index for index.
        /// </summary>
        private Label[,] port_k_l, port_l, port_u_l;

        /* 軸の数 */
        public int MAX_AXIS = 4;

        private bool[,] CombREG_open = new bool[4, REG_ROW];
        /* Monitor */
        public struct Monitor
        {
            public uint MSTSW;
            public uint SSTSW;
            /// <summary>
            /// Register values indexed by REGTABLE row number, sized MAX_REG in Load.
            /// </summary>
            public uint[] Register;
            /// <summary>
            /// Parallel array used for the rows whose REGTABLE column 4 is 1 (the "P" rows); both
            /// files load the same value into Register and PreRegister.
            /// </summary>
            public uint[] PreRegister;
            public Boolean REST;
            public Boolean RIST;
            /// <summary>
            /// Radix per register index, 10 or 16, copied into the grid cell Tags in Shown.
            /// </summary>
            public int[] BaseVal;
        }
        /* ※構造体内の配列はnewだけでは生成されないため、ロード時にループで初期化する。 */
        public static Monitor[] hMonitor = new Monitor[4];

        public bool InitialRead = true;

        /* モニタ定義 */
        public bool SRSTRead = false;
        public int MSTSR = 0;
        public bool CommandFlag = false;
        public int CommandAxis = 0;
        public byte[] CommandData = new byte[2];

        public int OutPortAxis = 0;
        private byte[] OutPortData = new byte[2];

        /*--------------------------------------------------------------
         *------Version関連
         *--------------------------------------------------------------*/
        /* CPUバージョン */
        public uint CpuSoftVer = 0;

        public uint FpgaVer = 0;

        /* ソケットつながってる */
        public bool SocketFPGA = false;

        public static int MAX_REGrow_NUM = 1;

        /*--------------------------------------------------------------
         *------コンストラクタ
         *--------------------------------------------------------------*/
        public frmEsCheck()
        {
            // Must come first so the designer controls exist before anything else touches them.
            InitializeComponent();
            this.MaximizeBox = false;

            /* コマンド引数チェック
             * 第1引数 : 軸数 (2 / 4)
             * 第2引数 : iniファイル名
             */
            string[] cmds = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the executable path at index 0, so argcnt > 1 means at least
            // one user argument was given.
            int argcnt = 0;
            foreach (string Argument in cmds)
            {
                argcnt++;
            }
            
            if (argcnt > 1)
            {
                // A first argument that is not an integer makes int.Parse throw out of the
                // constructor; a number other than 2 or 4, such as 3, falls back to 4 below.
                MAX_AXIS = int.Parse(cmds[1]);
                if (MAX_AXIS != 2 && MAX_AXIS != 4)
                {
                    MAX_AXIS = 4;   /* ２か４以外の場合は４扱い */
                }
                if (argcnt > 2)
                {
                    // Replaces the default settings file name with the second argument.
                    IniFileArg = cmds[2];
                }
            }
            else
            {
                MAX_AXIS = 4;   /* 引数なしは４扱い */
            }


        }

        /*--------------------------------------------------------------
         *------ロードイベント
         *--------------------------------------------------------------*/
        private void frmEsCheck_Load(object sender, EventArgs e)
        {
            int lpnm;
            string iniStr;
            string wkIniFile;
            // -2 matches no data branch, so data lines that appear before any recognised '#'
            // header are skipped.
            int Mode = -2;
            int RegNum = 0;
            int Port = 0;
            int Aloop = 0;

            Visible = false;

            // Paths resolve against the process working directory, which differs from the
            // executable's folder when the program is started from elsewhere.
            stCurrentDir = System.Environment.CurrentDirectory;//Form1.exe があるフォルダのパスを取得

            int i;

            // Only MAX_AXIS axes get arrays, so with 2 axes hMonitor[2] and hMonitor[3] keep null
            // arrays and nothing may index those axes.
            for (i = 0; i < MAX_AXIS; i++)
            {
                hMonitor[i].MSTSW = 0;
                hMonitor[i].SSTSW = 0;
                hMonitor[i].Register = new uint[MAX_REG];
                // PreRegister is sized MAX_REG like Register, although at most 18 of its entries
                // are ever read or written.
                hMonitor[i].PreRegister = new uint[MAX_REG];
                hMonitor[i].REST = false;
                hMonitor[i].RIST = false;
                hMonitor[i].BaseVal = new int[MAX_REG];
            }

            /*--------------------------------------------------------------
             *------配線初期化
             *--------------------------------------------------------------*/
            port_k_v = new int[4, 8];
            port_v = new int[4, 8];
            port_u_v = new int[4, 8];

            // All four rows are built even for a 2-axis run; the Z and U labels still exist on
            // their hidden panels.
            port_k_l = new Label[,] {{l_use_x0,l_use_x1,l_use_x2,l_use_x3,l_use_x4,l_use_x5,l_use_x6,l_use_x7},
                                                {l_use_y0,l_use_y1,l_use_y2,l_use_y3,l_use_y4,l_use_y5,l_use_y6,l_use_y7},
                                                {l_use_z0,l_use_z1,l_use_z2,l_use_z3,l_use_z4,l_use_z5,l_use_z6,l_use_z7},
                                                {l_use_u0,l_use_u1,l_use_u2,l_use_u3,l_use_u4,l_use_u5,l_use_u6,l_use_u7}};
            port_l = new Label[,] {{l_init_x0,l_init_x1,l_init_x2,l_init_x3,l_init_x4,l_init_x5,l_init_x6,l_init_x7},
                                            {l_init_y0,l_init_y1,l_init_y2,l_init_y3,l_init_y4,l_init_y5,l_init_y6,l_init_y7},
                                            {l_init_z0,l_init_z1,l_init_z2,l_init_z3,l_init_z4,l_init_z5,l_init_z6,l_init_z7},
                                            {l_init_u0,l_init_u1,l_init_u2,l_init_u3,l_init_u4,l_init_u5,l_init_u6,l_init_u7}};
            port_u_l = new Label[,] {{l_undo_x0,l_undo_x1,l_undo_x2,l_undo_x3,l_undo_x4,l_undo_x5,l_undo_x6,l_undo_x7},
                                                {l_undo_y0,l_undo_y1,l_undo_y2,l_undo_y3,l_undo_y4,l_undo_y5,l_undo_y6,l_undo_y7},
                                                {l_undo_z0,l_undo_z1,l_undo_z2,l_undo_z3,l_undo_z4,l_undo_z5,l_undo_z6,l_undo_z7},
                                                {l_undo_u0,l_undo_u1,l_undo_u2,l_undo_u3,l_undo_u4,l_undo_u5,l_undo_u6,l_undo_u7}};

            /*--------------------------------------------------------------
             *------ini読み取り 
             *--------------------------------------------------------------*/
            //ファイル名を作る
            iniFileName = stCurrentDir + "\\" + IniFileArg;

            /* 読取り */
            StreamReader iniReader = null;
            // Any exception, whether a missing file, an empty line (iniStr[0] on ""), a
            // non-numeric value or an index past the arrays, ends reading here and keeps whatever
            // was read before it.
            try
            {
                // Shift_JIS is used because headers such as 言語, 基数 and レジスタ値 are matched as text
                // below.
                StreamReader sr = new StreamReader(iniFileName, System.Text.Encoding.GetEncoding("shift_jis"));
                iniReader = sr;
                Mode = -2;
                RegNum = 0;
                Aloop = 0;
                Port = 0;

                while ((iniStr = sr.ReadLine()) != null)
                {
                    // Lines starting with '#' are headers matched with Contains, so "command-undo"
                    // has to be tested before "command", which it also contains.
                    if (iniStr[0] == '#')
                    {
                        if (iniStr.Contains("言語"))
                        {
                            // The language value is on the next line; '0' selects Japanese and
                            // anything else English, and at end of file ReadLine returns null,
                            // which throws into the catch.
                            iniStr = sr.ReadLine();
                            if (iniStr[0] == '0')
                            {
                                Lng = 0;   /* JPN */
                            }
                            else
                            {
                                Lng = 1;  /* ENG */
                            }
                        }
                        else if (iniStr.Contains("基数"))
                        {
                            // A radix section restarts the register walk at 0 and first sets every
                            // BaseVal of the current axis to 16, so registers not listed stay
                            // hexadecimal.
                            RegNum = 0;
                            Mode = 0;
                            for (i = 0; i < MAX_REG; i++)
                            {
                                hMonitor[Aloop].BaseVal[i] = 16;
                            }

                        }
                        else if (iniStr.Contains("レジスタ値"))
                        {
                            RegNum = 0;
                            // A register section zeroes both arrays of the current axis before the
                            // listed values are laid over them.
                            Mode = 1;
                            for (i = 0; i < MAX_REG; i++)
                            {
                                hMonitor[Aloop].Register[i] = 0;
                                hMonitor[Aloop].PreRegister[i] = 0;
                            }

                        }
                        else if (iniStr.Contains("command-undo"))
                        {
                            // Only the undo values are cleared here; the in-use flags set by the
                            // preceding command section must survive.
                            Port = 0;
                            Mode = 2;
                            for (i = 0; i < 8; i++)
                            {
                                port_u_v[Aloop, i] = 0;
                            }

                        }
                        else if (iniStr.Contains("command"))
                        {
                            // The command section clears the in-use flags along with the command
                            // values, so within an axis it must come before command-undo or it
                            // would wipe flags the undo section set.
                            Port = 0;
                            Mode = 3;
                            for (i = 0; i < 8; i++)
                            {
                                port_k_v[Aloop, i] = 0;
                                port_v[Aloop, i] = 0;
                            }
                        }
                        else if (iniStr.Contains("next axis"))
                        {
                            // There is no bound check: a "next axis" past MAX_AXIS leads to null
                            // arrays or an index past 3, which throws into the catch.
                            Aloop++;
                        }
                    }
                    else
                    {
                        if (Mode == 0)   /*基数*/
                        {
                            int BASE = 16;
                            // "0" selects decimal and any other text hexadecimal, matching the 0
                            // and 1 that SaveParameters writes.
                            if (iniStr == "0")
                            {
                                BASE = 10;
                            }
                            else
                            {
                                BASE = 16;
                            }
                            hMonitor[Aloop].BaseVal[RegNum] = BASE;
                            // NextRegNum puts the n-th data line on the same register index that
                            // grid row n shows.
                            NextRegNum(ref RegNum);
                        }
                        else if (Mode == 1)      /* レジスタ値 */
                        {
                            // Values are parsed as decimal; a hexadecimal string would throw into
                            // the catch.
                            hMonitor[Aloop].Register[RegNum] = uint.Parse(iniStr);
                            hMonitor[Aloop].PreRegister[RegNum] = uint.Parse(iniStr);
                            NextRegNum(ref RegNum);

                        }
                        else if (Mode == 2)  /* フラグポート undo */
                        {
                            // Any nonzero value marks the port as in use; a ninth value in one
                            // section raises an index error into the catch.
                            port_u_v[Aloop, Port] = int.Parse(iniStr);
                            if (port_u_v[Aloop, Port] != 0)
                            {
                                port_k_v[Aloop, Port] = 1;
                            }
                            Port++;
                        }
                        else if (Mode == 3)   /* フラグポート */
                        {
                            // Same rule as the undo section: a nonzero command value marks the
                            // port in use.
                            port_v[Aloop, Port] = int.Parse(iniStr);
                            if (port_v[Aloop, Port] != 0)
                            {
                                port_k_v[Aloop, Port] = 1;
                            }
                            Port++;
                        }
                    }
                }
                //終了処理
                sr.Close();
                sr.Dispose();
            }
            catch
            {
                // Closes the reader left open by the exception; the values already read stay in
                // place.
                if (iniReader != null)
                {
                    iniReader.Close();
                }
            }

            /*
             * 言語設定だけMP_Builderから持ってくる。
             */
            /* ファイル名を作る */
            wkIniFile = stCurrentDir.Substring(0, stCurrentDir.LastIndexOf(Path.DirectorySeparatorChar) + 1) + "MP_Builder.ini";
            /* 読取り */
            try
            {
                // The file is looked up in the parent of the working directory, for example C:\a\b
                // gives C:\a\MP_Builder.ini; a first character 'A' selects Japanese and overrides
                // the language read above, and a missing file or empty first line is silently
                // ignored.
                StreamReader sr = new StreamReader(wkIniFile, System.Text.Encoding.GetEncoding("shift_jis"));
                iniStr = sr.ReadLine();
                if (iniStr[0] == 'A')
                {
                    Lng = 0;   /* JPN */
                }
                else
                {
                    Lng = 1;   /* ENG */
                }
                //終了処理
                sr.Close();
                sr.Dispose();

            }
            catch
            {

            }


            /* ファイル名を作る set_file */
            SetFileName = stCurrentDir + "\\set_file.ini";
            /* SetFile
             * ini同様の形式で、レジスタ値とポート設定だけを扱う。
             */
            iniReader = null;
            // set_file.ini uses the same layout but only register values and port settings; its
            // values replace those just read, and it is opened with StreamReader's default
            // encoding, so only its ASCII headers are matched.
            try
            {
                StreamReader sr = new StreamReader(SetFileName);
                iniReader = sr;
                Mode = -2;
                RegNum = 0;
                Aloop = 0;
                Port = 0;

                while ((iniStr = sr.ReadLine()) != null)
                {
                    if (iniStr[0] == '#')
                    {
                        // "# default" opens the register section here and zeroes both arrays of
                        // the current axis first.
                        if (iniStr.Contains("default"))
                        {
                            RegNum = 0;
                            Mode = 1;
                            for (i = 0; i < MAX_REG; i++)
                            {
                                hMonitor[Aloop].Register[i] = 0;
                                hMonitor[Aloop].PreRegister[i] = 0;
                            }
                        }
                        else if (iniStr.Contains("command-undo"))
                        {
                            Port = 0;
                            Mode = 2;
                            for (i = 0; i < 8; i++)
                            {
                                port_u_v[Aloop, i] = 0;
                            }

                        }
                        else if (iniStr.Contains("command"))
                        {
                            Port = 0;
                            Mode = 3;
                            for (i = 0; i < 8; i++)
                            {
                                port_k_v[Aloop, i] = 0;
                                port_v[Aloop, i] = 0;
                            }
                        }
                        else if (iniStr.Contains("rename port"))
                        {
                            // Mode 99 matches no data branch, so the lines under a rename port
                            // header are read and skipped.
                            Port = 0;
                            Mode = 99;
                        }
                        else if (iniStr.Contains("next axis"))
                        {
                            Aloop++;
                        }
                    }
                    else
                    {
                        if (Mode == 1)      /* レジスタ値 */
                        {
                            hMonitor[Aloop].Register[RegNum] = uint.Parse(iniStr);
                            hMonitor[Aloop].PreRegister[RegNum] = uint.Parse(iniStr);
                            NextRegNum(ref RegNum);

                        }
                        else if (Mode == 2)  /* フラグポート undo */
                        {
                            port_u_v[Aloop, Port] = int.Parse(iniStr);
                            if (port_u_v[Aloop, Port] != 0)
                            {
                                port_k_v[Aloop, Port] = 1;
                            }
                            Port++;
                        }
                        else if (Mode == 3)   /* フラグポート */
                        {
                            port_v[Aloop, Port] = int.Parse(iniStr);
                            if (port_v[Aloop, Port] != 0)
                            {
                                port_k_v[Aloop, Port] = 1;
                            }
                            Port++;
                        }
                    }
                }
                //終了処理
                sr.Close();
                sr.Dispose();
            }
            catch
            {
                if (iniReader != null)
                {
                    iniReader.Close();
                }
            }

            /* setFileは読み込み後に削除する */
            if (System.IO.File.Exists(SetFileName))
            {
                try
                {
                    System.IO.File.Delete(SetFileName);
                }
                catch
                {
                    iniStr = "";
                }
            }


            // Only colours are set here: an unused port turns all three labels gray, while a used
            // port turns its use label tomato and each polarity label red or blue by its value.
            for (int axis = 0; axis < MAX_AXIS; axis++)
            {
                for (int port = 0; port < 8; port++)
                {

                    if (port_k_v[axis, port] == 0)      /* 回線がつながってない（ND） */
                    {
                        port_k_l[axis, port].ForeColor = Color.Gray;
                        port_l[axis, port].ForeColor = Color.Gray;
                        port_u_l[axis, port].ForeColor = Color.Gray;
                    }
                    else        /* 回線がつながってる */
                    {
                        /* ここでは色だけ操作する */
                        port_k_l[axis, port].ForeColor = Color.Tomato;

                        // A value equal to 24 plus the port index is shown red and anything else
                        // blue; for port 3, 27 is red and 19 (0x10 + 3) is blue.
                        if (port_v[axis, port] - 24 - port == 0)
                        {
                            /* Command */
                            /* RED = TRUE */
                            port_l[axis, port].ForeColor = Color.Red;
                        }
                        else
                        {
                            /* Blue = TRUE */
                            port_l[axis, port].ForeColor = Color.Blue;
                        }
                        /*u command*/
                        if (port_u_v[axis, port] - 24 - port == 0)
                        {
                            /* Command */
                            /* RED = TRUE */
                            port_u_l[axis, port].ForeColor = Color.Red;
                        }
                        else
                        {
                            /* Blue = TRUE */
                            port_u_l[axis, port].ForeColor = Color.Blue;
                        }
                    }
                }

            }

            /*--------------------------------------------------------------
             *------文章 
             *--------------------------------------------------------------*/
            string iniFileMenu = stCurrentDir + "\\OBROVIK_PCL6045BL_menu_text.ini";
            // A missing file or a malformed line lands in the catch, which shows the message and
            // leaves FormMenu partly filled.
            try
            {
                StreamReader sr = new StreamReader(iniFileMenu, System.Text.Encoding.GetEncoding("shift_jis"));
                // Starts at -1 so the first "Form nunber countup !!" marker selects section 0; a
                // text line before any marker indexes -1 and throws into the catch.
                int FormLoop = -1;
                lpnm = 0;
                int Lpnm = 0;
                while ((iniStr = sr.ReadLine()) != null)
                {
                    // Lines starting with '#' are skipped, and text lines start with 'j' or 'e'
                    // plus one separator character, which Substring(2) drops.
                    if (iniStr[0] != '#')
                    {
                        if (iniStr.Contains("Form nunber countup !!"))
                        {
                            FormLoop++;
                            lpnm = 0;
                        }
                        else
                        {
                            // A line starting with neither letter keeps the language of the
                            // previous line.
                            if (iniStr[0] == 'j')
                            {
                                Lpnm = 0;
                            }
                            else if (iniStr[0] == 'e')
                            {
                                Lpnm = 1;
                            }
                            // A line shorter than two characters makes Substring throw into the
                            // catch.
                            FormMenu[Lpnm, FormLoop, lpnm] = iniStr.Substring(2, iniStr.Length - 2);
                            // The index advances only after an 'e' line, so a 'j' line and the 'e'
                            // line after it fill the same index: "j:ファイル" then "e:File" both land
                            // at entry 0 and the next pair at entry 1.
                            lpnm += Lpnm;

                        }
                    }
                }

                //終了処理
                sr.Close();
                sr.Dispose();
            }
            catch
            {
                MessageBox.Show("menu_text\nOBROVIK_PCL6045BL_menu_text.ini is not found.");
            }

            // Applies the captions now that both the language and FormMenu are known.
            SetLangMain();
        }

        private void SetLangMain()
        {
            if (Lng == 0)   /* JPN */
            {
                this.日本語JToolStripMenuItem.Checked = true;
                this.英語EToolStripMenuItem.Checked = false;
            }
            else    /* ENG */
            {
                this.日本語JToolStripMenuItem.Checked = false;
                this.英語EToolStripMenuItem.Checked = true;
            }

            // Entries 0 and 1 are reserved for the closing prompt, so the captions start at 2 and
            // must follow the menu text file in exactly this order.
            int lpnm = 2;

            //ファイルメニュー
            this.ファイルFToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];
            this.exitEToolStripMenuItem1.Text = FormMenu[Lng, 0, lpnm++];

            //レジスタ
            this.レジスタRToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];
            this.tsmiPRMG.Text = FormMenu[Lng, 0, lpnm++];
            this.tsmiPRMD.Text = FormMenu[Lng, 0, lpnm++];
            this.tsmiRENV1.Text = FormMenu[Lng, 0, lpnm++];
            this.tsmiRENV2.Text = FormMenu[Lng, 0, lpnm++];
            this.tsmiRENV3.Text = FormMenu[Lng, 0, lpnm++];
            this.aToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];
            this.rENV5環境設定５5ToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];
            this.rENV6環境設定６6ToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];
            this.rENV7環境設定７7ToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];
            this.tsmiRIRQ.Text = FormMenu[Lng, 0, lpnm++];

            //ヘルプ
            this.ヘルプHToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];
            this.言語LToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];
            this.日本語JToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];
            this.英語EToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];
            // After this caption lpnm is 20, the value stored in AxixNum.
            this.バージョン情報AToolStripMenuItem.Text = FormMenu[Lng, 0, lpnm++];

            /* 軸名称 */
            AxixNum = lpnm;
        }

        /*--------------------------------------------------------------
         *------初期化関数
         *--------------------------------------------------------------*/
        private void NextRegNum(ref int Rsel)
        {
            // Advances a register index in display order, skipping registers 8 and 11 and visiting
            // 28 after 18; from 0 the walk is 0 to 7, 9, 10, 12 to 18, 28, then 8, which is
            // exactly the REGTABLE rows with the display flag, so step n of the walk is the
            // register behind grid row n.
            Rsel += 1;

            if (Rsel == 8 || Rsel == 11)
            {
                Rsel += 1;
            }
            else if (Rsel == 19)
            {
                // After RENV7 (18) the next displayed register is RIRQ (28).
                Rsel = 28;
            }
            else if (Rsel == 29)
            {
                // After 28 the walk returns to 8, which is where a nineteenth value (such as the
                // extra line SaveParameters writes) is stored.
                Rsel = 8;
            }
        }



        /*--------------------------------------------------------------
         *------表示イベント
         *--------------------------------------------------------------*/
        private void frmEsCheck_Shown(object sender, EventArgs e)
        {
            // Assigned before anything else here because the timer, the formatting and the
            // double-click handlers all go through dgv.
            dgv = dgvRegisterMonitor;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.MintCream;
            dgv.RowHeadersDefaultCellStyle.BackColor = Color.MintCream;
            // Without turning off header visual styles the MintCream header colours set above
            // would not be used.
            dgv.EnableHeadersVisualStyles = false;

            int RegNum = 0;
            String wkStr = "";

            /* lang region */
            int CellWidth;
            int ColumnWidth;
            int RowHeight;
            int ColumnHeight;
            int frmW;
            int frmH;
            int p_toHead_w;     /* pannelと画面のズレ */
            int preg8flag = 0;

            /*--------------------------------------------------------------
             *------Monitor配置 
             *--------------------------------------------------------------*/
            {
                //行は表示レジスタの数だけ用意する。
                {
                    // REGTABLE2 keeps REGTABLE's order, which is also NextRegNum's order, so grid
                    // row i, REGTABLE2 row i and step i of the walk all refer to the same
                    // register.
                    int loop = 0;
                    int Rtem = 0;
                    for (loop = 0; loop < MAX_REG; loop++)
                    {
                        if ((bool)REGTABLE[loop, 3] == true)
                        {
                            for (Rtem = 0; Rtem < 7; Rtem++)
                            {
                                if (Rtem == 1) /* Regnameの時はプリレジスタに"P"をつける */
                                {
                                    wkStr = "";
                                    if ((int)REGTABLE[loop, 4] == 1)
                                    {
                                        wkStr = "P";
                                    }
                                    // Rows whose column 4 is 1 get a "P" prefix, so "RMV" becomes
                                    // "PRMV" while "RENV1" stays unchanged.
                                    REGTABLE2[RegNum, Rtem] = wkStr + REGTABLE[loop, Rtem];
                                }
                                else
                                {
                                    REGTABLE2[RegNum, Rtem] = REGTABLE[loop, Rtem];
                                }
                            }
                            RegNum += 1;
                        }
                    }
                }
               
                //列を用意する
                //列の幅と高さ。
                ColumnWidth = 70;
                ColumnHeight = 24;
                //行の高さと幅
                RowHeight = 151;
                // 17 fits the 9pt font (height 12) with 5 to spare; a taller fallback font needs
                // more, as Mono draws no cell text whose line does not fit.
                CellWidth = Math.Max(17, dgv.DefaultCellStyle.Font.Height + 5);

                //一時的な列の余白位置設定。
                p_toHead_w = 10;

                // RowHeight (151) sets each column's width and CellWidth (17 or more) each row's height.
                dgv.Columns[0].Width = RowHeight;
                // Column 0 comes from the designer as X軸, so only columns 1 to MAX_AXIS-1 are
                // added here, named "Y軸", "Z軸", "U軸" by getREGAXIS.
                for (int loop = 1; loop < MAX_AXIS; loop++)
                {
                    dgv.Columns.Add(new DataGridViewTextBoxColumn());
                    dgv.Columns[loop].Name = getREGAXIS(loop) + "軸";
                    dgv.Columns[loop].HeaderText = dgv.Columns[loop].Name;
                    dgv.Columns[loop].SortMode = DataGridViewColumnSortMode.NotSortable;
                    dgv.Columns[loop].Width = RowHeight;
                    dgv.Columns[loop].Resizable = DataGridViewTriState.False;

                }
                int i;
                // Exactly REG_ROW rows are added, each headed with its REGTABLE2 name.
                for (i = 0; i < REG_ROW; i++)
                {
                    //行を追加します。rowは配下のセルを含む、1行単位の情報です。
                    RegNum = dgv.Rows.Add();
                    dgv.Rows[RegNum].Height = CellWidth;
                    dgv.Rows[RegNum].HeaderCell.Value = (string)REGTABLE2[i, 1];
                }
                dgv.RowHeadersWidth = ColumnWidth;
                dgv.ColumnHeadersHeight = ColumnHeight;
                // Width is 70 + 152 per axis: 678 for 4 axes, 374 for 2. Height is 24 + 17 × 18
                // rows + 4 = 334 (370 with 19-pixel rows).
                dgv.Width = ColumnWidth + (RowHeight + 1) * MAX_AXIS;
                dgv.Height = ColumnHeight + CellWidth * dgv.Rows.Count + 4;
                // The grid sits 10 pixels from the left edge and 27 from the top.
                dgv.Location = new Point(p_toHead_w, 27);

                // With 2 axes the Z and U port panels are hidden and the title names the 2-axis
                // chip; any other count shows all four.
                switch (MAX_AXIS)
                {
                    case 2:
                        this.Text = "  Hardware settings : PCL6025B";
                        p_bt.Left = p_port_x.Left;
                        p_port_z.Visible = false;
                        p_port_u.Visible = false;
                        break;

                    default:
                        p_bt.Left = p_port_z.Left;
                        this.Text = "  Hardware settings for : PCL6045BL";
                        p_port_z.Visible = true;
                        p_port_u.Visible = true;
                        break;
                }
                this.Text += "   /   Ver " + Version + "  (" + VerDate + ")";
                // The port panels are lined up directly under the grid, with the button panel
                // under them.
                p_port_x.Top = dgvRegisterMonitor.Top + dgvRegisterMonitor.Height;
                p_port_y.Top = p_port_x.Top;
                p_port_z.Top = p_port_x.Top;
                p_port_u.Top = p_port_x.Top;
                p_bt.Top = p_port_x.Top + p_port_x.Height;
            }

            // The form width is the grid width plus the same margin on both sides.
            frmW = (dgvRegisterMonitor.Left * 2) + dgvRegisterMonitor.Width;
            frmH = (dgvRegisterMonitor.Height) + p_port_x.Height + p_bt.Height + 30;   //定義完了
            this.ClientSize = new Size(frmW, frmH);

            /* 共通処理系のセル生成用 */
            for (int loopx = 0; loopx < dgv.ColumnCount; loopx++)
            {
                for (int loopy = 0; loopy < REG_ROW; loopy++)
                {
                    if ((Convert.ToBoolean(REGTABLE2[loopy, 3]) == false) && (loopx % 2 != 0))
                    {
                        dgv[loopx, loopy].Value = "";
                    }
                    else
                    {
                        if (Convert.ToInt16(REGTABLE2[loopy, 4]) > 1)     /* 書き込みレジスタはボタンにして見た目もボタン、プロパティ３で判別 */
                        {
                            dgv[loopx, loopy] = new DataGridViewButtonCell();
                            if ((int)REGTABLE2[loopy, 6] == 1)
                            {
                                dgv[loopx, loopy].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                dgv[loopx, loopy].Style.ForeColor = Color.Blue;
                                dgv[loopx, loopy].Value = "-";
                            }
                            else
                            {
                                dgv[loopx, loopy].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                dgv[loopx, loopy].Style.ForeColor = Color.Blue;
                                dgv[loopx, loopy].Value = "+";
                            }
                        }
                        else
                        {
                            dgv[loopx, loopy].Value = 0;
                        }
                    }
                    // Every cell starts as hexadecimal; the next block replaces this with the
                    // radix read from the file.
                    dgv[loopx, loopy].Tag = 16;
                }
            }

            /*--------------------------------------------------------------
             *--　レジスタ基数
             *--------------------------------------------------------------*/
            {
                preg8flag = 0;
                // For each axis the walk maps grid row n to its register index, for example row 8
                // to BaseVal[9], so each cell gets the radix saved for its own register.
                for (int axs = 0; axs < MAX_AXIS; axs++)
                {
                    preg8flag = 0;
                    for (int nro = 0; nro < REG_ROW; nro++)
                    {
                        dgvRegisterMonitor[axs, nro].Tag = hMonitor[axs].BaseVal[preg8flag];     /* .iniからとってきて、nro行目に定義するよ */
                        NextRegNum(ref preg8flag);
                    }
                }
            }
            // Started only now because fnMonitorRefresh calls Value.Equals on every cell and needs
            // the values set above.
            tmrComm.Start();     /* 通信タイマ起動 */
        }


        /*--------------------------------------------------------------
         *------クローズ処理
         *--------------------------------------------------------------*/
        private void frmEsCheck_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The refresh stops while the prompt is open and restarts only when closing is
            // cancelled.
            if (tmrComm.Enabled == true)
            {
                this.tmrComm.Stop();
            }

            if (modify == 1)
            {
                // Entries 0 and 1 of section 0 give the prompt text and caption; answering Yes
                // closes the form without saving.
                if (MessageBox.Show(FormMenu[Lng, 0, 0], FormMenu[Lng, 0, 1],
                       MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    /* 「いいえ」が選択された時 */
                    e.Cancel = true;
                    this.tmrComm.Start();   /* 表示更新を続ける */
                }
            }
        }

        private void レジスタ設定LToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {

        }

        private void レジスタ保存SToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void exitEToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /*----------------------------------------------------------------------------
           入力データ設定
           ---------------------------------------------------------------------------*/
        private void LaunchDataSet()
        {
            // Maps the grid row to a register index: rows 0 to 7 map to themselves and rows 8 and
            // 9 (PRUS, PRDS) to registers 9 and 10, because register 8 is not displayed.
            int HitRegister = HitRow;
            if (HitRegister == 8 || HitRegister == 9) /* RIP/RUS reg */
            {
                HitRegister += 1;
            }
            UInt32 dispNum = 0;
            UInt32 inpNum = 0;

            // Same rule as fnMonitorRefresh and the savers: column 4 of 0 reads Register and 1
            // reads PreRegister.
            if ((int)REGTABLE2[HitRow, 4] == 0)
            {
                dispNum = hMonitor[HitCol].Register[HitRegister];
            }
            else
            {
                dispNum = hMonitor[HitCol].PreRegister[HitRegister];
            }


            if ((hInstDataSet == null) || (hInstDataSet.IsDisposed))
            {
                hInstDataSet = new tbDataSet();
                hInstDataSet.Owner = this;
                // The cell Tag sets the entry radix: 10 gives decimal text marked "d", and
                // anything else, binary included, gives hexadecimal marked "h".
                if (Convert.ToInt32(dgv[HitCol, HitRow].Tag) == 10)
                {
                    hInstDataSet.l_base.Text = "d";
                    hInstDataSet.tb_data.Text = dispNum.ToString();
                }
                else
                {
                    hInstDataSet.l_base.Text = "h";
                    hInstDataSet.tb_data.Text = dispNum.ToString("X");
                }
                hInstDataSet.l_name.Text = (string)REGTABLE2[HitRow, 1];
                // Modal, so this method continues only after the dialog closes.
                hInstDataSet.ShowDialog();
                if (hInstDataSet.SetFlag == true)
                {
                    if (Convert.ToInt32(dgv[HitCol, HitRow].Tag) == 10)
                    {
                        // Text that does not parse in the chosen radix throws out of this handler.
                        inpNum = UInt32.Parse(hInstDataSet.tb_data.Text);
                    }
                    else
                    {
                        inpNum = UInt32.Parse(hInstDataSet.tb_data.Text, NumberStyles.HexNumber);
                    }
                    // Only a changed value is stored and marks the form modified; the grid shows
                    // it on the next timer tick.
                    if (dispNum != inpNum)
                    {
                        if ((int)REGTABLE2[HitRow, 4] == 0)
                        {
                            hMonitor[HitCol].Register[HitRegister] = inpNum;
                        }
                        else
                        {
                            hMonitor[HitCol].PreRegister[HitRegister] = inpNum;
                        }
                        modify = 1;
                    }
                }
                // Disposed after every use, so each launch creates a new dialog.
                hInstDataSet.Dispose();
            }
            else
            {
                hInstDataSet.Activate();
            }
        }

        /*
         * Launch設定 
         */
        private void LaunchiPRMG()
        {
            int FirstPRMD = fnfindREGrow_fromREGNAME("PRMG");

            if ((hInstPRMG == null) || (hInstPRMG.IsDisposed))
            {
                hInstPRMG = new tbPRMG();
                hInstPRMG.Owner = this;

                // Passes the grid's current column, which is the axis index, or -1 when no cell is
                // current.
                hInstPRMG.Tag = dgvRegisterMonitor.CurrentCellAddress.X;
                hInstPRMG.ShowDialog();

                hInstPRMG.Dispose();
            }
            else
            {
                hInstPRMG.Activate();
            }
        }

        /*
         * PRMG設定 クリック
         * */
        private void tsmiPRMG_Click(object sender, EventArgs e)
        {
            // The menu path uses the grid's current column exactly as the double-click does.
            LaunchiPRMG();
        }

        /*
         * Launch設定 
         */
        private void LaunchiPRMD()
        {
            if ((hInstPRMD == null) || (hInstPRMD.IsDisposed))
            {
                hInstPRMD = new tbPRMD();
                hInstPRMD.Owner = this;

                // Same pattern as LaunchiPRMG: the axis column goes in Tag and the dialog runs
                // modally.
                hInstPRMD.Tag = dgvRegisterMonitor.CurrentCellAddress.X;
                hInstPRMD.ShowDialog();

                hInstPRMD.Dispose();
            }
            else
            {
                hInstPRMD.Activate();
            }
        }

        /*
         * PRMD設定 クリック
         * */
        private void tsmiPRMD_Click(object sender, EventArgs e)
        {
            LaunchiPRMD();
        }

        /*
         * Launch設定 
         */
        private void LaunchRENV1()
        {
            if ((hInstRENV1 == null) || (hInstRENV1.IsDisposed))
            {
                hInstRENV1 = new tbRENV1();
                hInstRENV1.Owner = this;

                // Same pattern for the RENV1 dialog.
                hInstRENV1.Tag = dgvRegisterMonitor.CurrentCellAddress.X;
                hInstRENV1.ShowDialog();

                hInstRENV1.Dispose();
            }
            else
            {
                hInstRENV1.Activate();
            }
        }

        /*
         * RENV1設定 クリック
         * */
        private void tsmiRENV1_Click(object sender, EventArgs e)
        {
            LaunchRENV1();
        }


        /*
         * Launch設定 
         */
        private void LaunchRENV2()
        {
            if ((hInstRENV2 == null) || (hInstRENV2.IsDisposed))
            {
                hInstRENV2 = new tbRENV2();
                hInstRENV2.Owner = this;

                // Same pattern for the RENV2 dialog.
                hInstRENV2.Tag = dgvRegisterMonitor.CurrentCellAddress.X;
                hInstRENV2.ShowDialog();

                hInstRENV2.Dispose();
                hInstRENV2.Dispose();
            }
            else
            {
                hInstRENV2.Activate();
            }
        }

        /*
         * RENV2設定 クリック
         * */
        private void tsmiRENV2_Click(object sender, EventArgs e)
        {
            LaunchRENV2();
        }

        /*
        * Launch設定 
        */
        private void LaunchRENV3()
        {
            if ((hInstRENV3 == null) || (hInstRENV3.IsDisposed))
            {
                hInstRENV3 = new tbRENV3();
                hInstRENV3.Owner = this;

                // Same pattern for the RENV3 dialog.
                hInstRENV3.Tag = dgvRegisterMonitor.CurrentCellAddress.X;
                hInstRENV3.ShowDialog();

                hInstRENV3.Dispose();
            }
            else
            {
                hInstRENV3.Activate();
            }
        }

        /*
         * RENV3設定 クリック
         * */
        private void tsmiRENV3_Click(object sender, EventArgs e)
        {
            LaunchRENV3();
        }

        /*
       * Launch設定 
       */
        private void LaunchRENV4()
        {
            if ((hInstRENV4 == null) || (hInstRENV4.IsDisposed))
            {
                hInstRENV4 = new tbRENV4();
                hInstRENV4.Owner = this;

                // Same pattern for the RENV4 dialog, which is also opened by aToolStripMenuItem.
                hInstRENV4.Tag = dgvRegisterMonitor.CurrentCellAddress.X;
                hInstRENV4.ShowDialog();

                hInstRENV4.Dispose();
            }
            else
            {
                hInstRENV4.Activate();
            }
        }

        /*
         * RENV4設定 クリック
         * */
        private void tsmiRENV4_Click(object sender, EventArgs e)
        {
            LaunchRENV4();
        }

        /*
      * Launch設定 
      */
        private void LaunchRENV5()
        {
            if ((hInstRENV5 == null) || (hInstRENV5.IsDisposed))
            {
                hInstRENV5 = new tbRENV5();
                hInstRENV5.Owner = this;

                // Same pattern for the RENV5 dialog.
                hInstRENV5.Tag = dgvRegisterMonitor.CurrentCellAddress.X;
                hInstRENV5.ShowDialog();

                hInstRENV5.Dispose();
            }
            else
            {
                hInstRENV5.Activate();
            }
        }

        /*
         * RENV5設定 クリック
         * */
        private void tsmiRENV5_Click(object sender, EventArgs e)
        {
            LaunchRENV5();
        }

        /*
      * Launch設定 
      */
        private void LaunchRENV6()
        {
            if ((hInstRENV6 == null) || (hInstRENV6.IsDisposed))
            {
                hInstRENV6 = new tbRENV6();
                hInstRENV6.Owner = this;

                // Same pattern for the RENV6 dialog.
                hInstRENV6.Tag = dgvRegisterMonitor.CurrentCellAddress.X;
                hInstRENV6.ShowDialog();

                hInstRENV6.Dispose();
            }
            else
            {
                hInstRENV6.Activate();
            }
        }

        /*
         * RENV6設定 クリック
         * */
        private void tsmiRENV6_Click(object sender, EventArgs e)
        {
            LaunchRENV6();
        }

        /*
      * Launch設定 
      */
        private void LaunchRENV7()
        {
            if ((hInstRENV7 == null) || (hInstRENV7.IsDisposed))
            {
                hInstRENV7 = new tbRENV7();
                hInstRENV7.Owner = this;

                // Same pattern for the RENV7 dialog.
                hInstRENV7.Tag = dgvRegisterMonitor.CurrentCellAddress.X;
                hInstRENV7.ShowDialog();

                hInstRENV7.Dispose();
            }
            else
            {
                hInstRENV7.Activate();
            }
        }

        /*
         * RENV7設定 クリック
         * */
        private void tsmiRENV7_Click(object sender, EventArgs e)
        {
            LaunchRENV7();
        }

        /*
      * Launch設定 
      */
        private void LaunchRIRQ()
        {
            if ((hInstRIRQ == null) || (hInstRIRQ.IsDisposed))
            {
                hInstRIRQ = new tbRIRQ();
                hInstRIRQ.Owner = this;

                // Same pattern for the RIRQ dialog.
                hInstRIRQ.Tag = dgvRegisterMonitor.CurrentCellAddress.X;
                hInstRIRQ.ShowDialog();

                hInstRIRQ.Dispose();
            }
            else
            {
                hInstRIRQ.Activate();
            }
        }

        /*
         * RIRQ設定 クリック
         * */
        private void tsmiRIRQ_Click(object sender, EventArgs e)
        {
            LaunchRIRQ();
        }


        /*--------------------------------------------------------------
         *------ヘルプ項目
         *--------------------------------------------------------------*/
        /* バージョン情報 */
        private void バージョン情報AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new about box is built each time with the version strings and disposed after its
            // modal run.
            hInstAboutBox = new frmAboutBox(this.Version, this.VerDate);
            hInstAboutBox.Owner = this;
            hInstAboutBox.ShowDialog();
            hInstAboutBox.Dispose();
        }



        /*--------------------------------------------------------------
         *--------------------------------------------------------------
         *オブジェクト
         *--------------------------------------------------------------
         *--------------------------------------------------------------*/
        private bool IsTheSameCellValue(int column, int row)
        {
            // Reports true only when this cell and the one above it both hold empty strings; it is
            // called only for rows 1 and up, so row - 1 is always valid.
            DataGridViewCell cell1 = dgv[column, row];
            DataGridViewCell cell2 = dgv[column, row - 1];
            if (cell1.Value.ToString() == "" && cell2.Value.ToString() == "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void dgvMonitor_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            /* 行ヘッダか列ヘッダの場合は何もしない */
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            // Cells hold either the int 0 set in Shown or a uint written by the refresh, and
            // Convert handles both.
            uint val = Convert.ToUInt32(e.Value);
            if (val != 0)
            {
                e.CellStyle.ForeColor = Color.Blue;
                e.CellStyle.SelectionForeColor = Color.SkyBlue;
            }

            if (e.ColumnIndex >= (MAX_AXIS * 2))
            {
                e.CellStyle.ForeColor = Color.Gray;
                e.CellStyle.SelectionForeColor = Color.Silver;
            }

            // Tag 2 shows eight binary digits, for example 5 as "00000101 b"; PadLeft does not
            // shorten, so values above 255 show more digits.
            if (Convert.ToInt32(dgv[e.ColumnIndex, e.RowIndex].Tag) == 2)
            {
                /* ８ビット２進表記 */
                e.Value = Convert.ToString(val, 2).PadLeft(8, '0') + " b";
            }
            else if (Convert.ToInt32(dgv[e.ColumnIndex, e.RowIndex].Tag) == 10)
            {
                // Decimal display may be signed, depending on the register's format code.
                e.Value = fnDecimalToStringFormatting(e.ColumnIndex, e.RowIndex, val);
            }
            else
            {
                // The default display is eight hex digits, for example 299 as "0000012B h".
                e.Value = val.ToString("X8") + " h";
            }

            // Marks the value as final so the grid does not format it again.
            e.FormattingApplied = true;
        }

        public static string fnDecimalToStringFormatting(int ColumnIndex, int RowIndex, uint uintValue)
        {
            string work1;
            // The format code comes from REGTABLE column 7 at the given row index; codes 1 to 3
            // treat bits 27, 23 or 15 as a sign, and 4 and 5 also depend on a mode bit held in
            // another register of the same axis.
            switch ((int)REGTABLE[RowIndex, 7])  /* Reg定義表示形式 */
            {
                case 1:
                    {
                        /* 数値表示 通常レジスタ */
                        if ((uintValue & 0x08000000) != 0)  /* MSBを符号で見ている。 */
                        {
                            // A 28-bit two's-complement reading: 0x0FFFFFFF masks to 134217727,
                            // and 134217728 - 134217727 gives "-1".
                            work1 = "-" + (134217728 - (uintValue & 0x07FFFFFF)).ToString();
                        }
                        else
                        {
                            work1 = uintValue.ToString();
                        }
                        break;
                    }
                case 2:
                    {
                        /* 数値表示 RFL / RFH */
                        if ((uintValue & 0x00800000) != 0)
                        {
                            // A 24-bit reading: 0x00FFFFFE masks to 8388606, and 8388608 - 8388606
                            // gives "-2".
                            work1 = "-" + (8388608 - (uintValue & 0x007FFFFF)).ToString();
                        }
                        else
                        {
                            work1 = uintValue.ToString();
                        }
                        break;
                    }
                case 3:
                    {
                        /* 数値表示 RUS / RDS */
                        if ((uintValue & 0x00008000) != 0)
                        {
                            // A 16-bit reading: 0xFFFF masks to 32767, and 32768 - 32767 gives
                            // "-1".
                            work1 = "-" + (32768 - (uintValue & 0x00007FFF)).ToString();
                        }
                        else
                        {
                            work1 = uintValue.ToString();
                        }
                        break;
                    }
                case 4:
                    {
                        /* 数値表示　通常レジスタ(RDPの場合) */
                        if (((hMonitor[ColumnIndex / 2].Register[7] & 0x00002000) != 0) || ((uintValue & 0x00800000) == 0))
                        {
                            // The value is shown unsigned when bit 13 of register 7 (RMD in
                            // REGTABLE) of the axis at ColumnIndex / 2 is set, or when bit 23 of
                            // the value is clear.
                            work1 = uintValue.ToString();
                        }
                        else
                        {
                            work1 = "-" + (8388608 - (uintValue & 0x007FFFFF)).ToString();
                        }
                        break;
                    }
                case 5:
                    {
                        /* 数値表示　通常レジスタ(RFAの場合) */
                        if (((hMonitor[ColumnIndex / 2].Register[16] & 0x00004000) != 0) || ((uintValue & 0x00800000) == 0))
                        {
                            // The value is shown unsigned when bit 14 of register 16 (RENV5 in
                            // REGTABLE) of that axis is set, or when bit 23 of the value is clear.
                            work1 = uintValue.ToString();
                        }
                        else
                        {
                            // The negative form subtracts the low 15 bits from 0x80000 (524288),
                            // so 0x00800001 shows as "-524287".
                            work1 = "-" + (0x80000 - (uintValue & 0x00007FFF)).ToString();
                        }
                        break;
                    }
                default:
                    {
                        // Any other code shows the plain unsigned value.
                        work1 = uintValue.ToString();
                        break;
                    }
            }
            return work1;
        }

        /*
         * セルの罫線描画
         * 上のセルと値が違う場合だけ上罫線を引く
         */
        private void dgvMonitor_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            /* 下線は引かない。 */
            e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;

            // Headers and row 0 keep their default top border; from row 1 down the top border is
            // drawn only where this cell and the one above are not both empty, so runs of empty
            // cells read as one block.
            if (e.RowIndex < 1 || e.ColumnIndex < 0)    /*part of List*/
            {
                return;
            }

            /* 上のセルと違う値の場合は上罫線描画 */
            if (!IsTheSameCellValue(e.ColumnIndex, e.RowIndex))
            {
                e.AdvancedBorderStyle.Top = this.dgv.AdvancedCellBorderStyle.Top;
            }
        }

        private void dgvMonitor_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Records the button and the hit cell at the press, because the later DoubleClick
            // event carries neither.
            this.m_mb = e.Button;
            DataGridView.HitTestInfo hti = ((DataGridView)sender).HitTest(e.X, e.Y);
            this.HitCol = hti.ColumnIndex;
            this.HitRow = hti.RowIndex;
        }

        private void dgvMonitor_CellClick(object sender, DataGridViewCellEventArgs e)  /* 選択 */
        {
            DataGridView dgv = (DataGridView)sender;

            // A click on the top-left header corner, where both indices are -1, clears the
            // selection.
            if (e.ColumnIndex < 0 && e.RowIndex < 0)     /*part of List*/
            {
                dgv.ClearSelection();
                return;
            }
            int X = dgv.CurrentCellAddress.X;
            int Y = dgv.CurrentCellAddress.Y;

        }

        public static string getREGAXIS(int X)
        {
            // Maps axis indices 0 to 3 to X, Y, Z and U; any other index gives an empty string.
            switch (X)
            {
                case 0:
                    return "X";
                case 1:
                    return "Y";
                case 2:
                    return "Z";
                case 3:
                    return "U";
                default:
                    return "";
            }
        }

        /*
        個別処理　編集DataSetLaunch
         * 左ダブルクリックで設定画面、それ以外で基数(10/16)切替
        */

        private void dgvMonitor_DoubleClick(object sender, EventArgs e)
        {
            int X = this.dgv.CurrentCellAddress.X;
            int Y = this.dgv.CurrentCellAddress.Y;

            // Returns only when both indices are negative; a single header hit is caught by the
            // HitCol and HitRow checks below.
            if (X < 0 && Y < 0)
            {
                return;
            }

            if (m_mb.Equals(MouseButtons.Left))
            {
                if (HitCol < 0)
                {
                    return;
                }

                if (HitRow < 0)
                {
                    return;
                }

                // Cases follow REGTABLE2 row order: row 5 is PRMG, 7 PRMD, 10 to 16 RENV1 to RENV7
                // and 17 RIRQ; every other row opens the generic value entry.
                switch (HitRow)
                {
                    case 5:
                        LaunchiPRMG();
                        break;
                    case 7:
                        LaunchiPRMD();
                        break;
                    case 10:
                        LaunchRENV1();
                        break;
                    case 11:
                        LaunchRENV2();
                        break;
                    case 12:
                        LaunchRENV3();
                        break;
                    case 13:
                        LaunchRENV4();
                        break;
                    case 14:
                        LaunchRENV5();
                        break;
                    case 15:
                        LaunchRENV6();
                        break;
                    case 16:
                        LaunchRENV7();
                        break;
                    case 17:
                        LaunchRIRQ();
                        break;
                    default:
                        LaunchDataSet();
                        break;
                }
            }
            else
            {
                if (HitCol < 0)
                {
                    return;
                }

                if (HitRow < 0)
                {
                    return;
                }

                // Any button other than left switches that one cell between decimal and
                // hexadecimal; a binary Tag of 2 becomes 10.
                if (Convert.ToInt32(dgv[HitCol, HitRow].Tag) == 10)
                {
                    dgv[HitCol, HitRow].Tag = 16;
                }
                else
                {
                    dgv[HitCol, HitRow].Tag = 10;
                }
                this.ActiveControl = null; /* focus消し */
                dgv.Focus();
            }
        }

        private void dgvMonitor_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return is intercepted; every other key keeps the grid's default handling.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                return;
            }
        }

        /*
         * ArrowKey上下 : キーが上がった時の処理
         */
        private void dgvMonitor_KeyUp(object sender, KeyEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            int X = dgv.CurrentCellAddress.X;
            int Y = dgv.CurrentCellAddress.Y;

            if (X < 0 || Y < 0)
            {
                return;
            }
        }


        public static int fnfindREGrow_fromREGNAME(String REGNAME)
        {
            // A linear search over exactly MAX_REG rows, which is REGTABLE's row count; it returns
            // the row position rather than the number in column 0 (RCI is row 39, numbered 44),
            // and a missing name also returns 0, the same as RMV.
            for (int loop = 0; loop < MAX_REG; loop++)
            {
                if ((String)REGTABLE[loop, 1] == REGNAME)
                    return loop;
            }
            return 0;
        }

        /*--------------------------------------------------------------
         *------ボタン配列更新
         *--------------------------------------------------------------*/
        private void fnMonitorRefresh()
        {
            // Walks each axis in grid order with NextRegNum and picks Register or PreRegister by
            // REGTABLE2 column 4, the same selection LaunchDataSet and the savers use.
            int Rsel = 0;
            for (int axs = 0; axs < MAX_AXIS; axs++)
            {
                Rsel = 0;
                for (int loop = 0; loop < REG_ROW; loop++)
                {
                    uint wkRegister = 0;
                    if ((int)REGTABLE2[loop, 4] == 0)
                    {
                        wkRegister = hMonitor[axs].Register[Rsel];
                    }
                    else
                    {
                        wkRegister = hMonitor[axs].PreRegister[Rsel];
                    }
                    // Only changed values are written, which keeps ticks without edits from
                    // redrawing the grid; the initial cells hold a boxed int 0, which never equals
                    // a uint, so the first tick writes every cell.
                    if (!dgv[axs, loop].Value.Equals(wkRegister) || BaseChange == true)
                    {
                        dgv[axs, loop].Value = wkRegister;
                    }
                    NextRegNum(ref Rsel);
                }
            }
            BaseChange = false;
        }


        /*--------------------------------------------------------------
         *------Timer割り込みによる処理
         *--------------------------------------------------------------*/
        private void tmrComm_Tick(object sender, EventArgs e)
        {
            // The timer is stopped around the refresh so the next interval counts from the end of
            // this one.
            this.tmrComm.Stop();

            fnMonitorRefresh();

            this.tmrComm.Start();
        }

        private void SaveParameters()
        {
            /* コントロールファイル
             * response & register
             */
            StreamWriter sw = new StreamWriter(iniFileName, false, System.Text.Encoding.GetEncoding("shift_jis"));

            // The writer overwrites the settings file in Shift_JIS; a failure to open or write it
            // throws out of the save click before modify is cleared.
            string work;
            int Rsel = 0;
            for (int axis = 0; axis < MAX_AXIS; axis++)
            {
                // The first axis starts without a separator, and each later axis is preceded by "#
                // next axis", which Load uses to move to the next axis.
                switch (axis)
                {
                    case 0:
                        work = "X";
                        break;
                    default:
                        sw.Write("##########################################\n");
                        sw.Write("# next axis\n");
                        switch (axis)
                        {
                            case 1:
                                work = "Y";
                                break;
                            case 2:
                                work = "Z";
                                break;
                            default:
                                work = "U";
                                break;
                        }
                        break;
                }

                // The language is written into every axis block, and Load takes the last one it
                // reads.
                sw.Write("# 言語\n");
                sw.Write(Lng + "\n");
                // Load recognises this header by the word 基数, so the axis letter after it is only
                // for readers.
                sw.Write("# 基数-" + work + "\n");
                Rsel = 0;

                for (int i = 0; i < REG_ROW; i++)
                {
                    int j = 0;
                    // A Tag of 16 is written as 1 and anything else, binary included, as 0, which
                    // Load reads back as decimal.
                    if ((int)dgv[axis, i].Tag == 16)
                    {
                        j = 1;
                    }
                    sw.Write(j.ToString() + "\n");
                    NextRegNum(ref Rsel);
                }
                // A nineteenth radix line; on load the walk has reached register 8 by then, so
                // this 0 sets BaseVal[8] to decimal.
                sw.Write("0\n");

                sw.Write("# レジスタ値-" + work + "\n");
                Rsel = 0;
                for (int i = 0; i < REG_ROW; i++)
                {
                    uint wkRegister = 0;
                    if ((int)REGTABLE2[i, 4] == 0)
                    {
                        wkRegister = hMonitor[axis].Register[Rsel];
                    }
                    else
                    {
                        wkRegister = hMonitor[axis].PreRegister[Rsel];
                    }
                    // Written in decimal, the only form Load's uint.Parse accepts.
                    sw.Write(wkRegister.ToString() + "\n");
                    NextRegNum(ref Rsel);
                }
                // Written before command-undo because Load's command section clears the in-use
                // flags that the undo section then sets again.
                sw.Write("# command\n");
                for (int port = 0; port < 8; port++)
                {
                    if (port_k_v[axis, port] == 1)
                    {
                        // A used port writes its command value as two digits, for example 5 as
                        // "05"; an unused port writes "00", which Load reads as 0 and so leaves
                        // the port unused.
                        sw.Write(port_v[axis, port].ToString("d02") + "\n");
                    }
                    else
                    {
                        sw.Write("00" + "\n");
                    }
                }
                sw.Write("# command-undo\n");
                for (int port = 0, FlPort = 16; port < 8; port++, FlPort++)
                {
                    if (port_k_v[axis, port] == 1)
                    {
                        // Undo values follow the same rule, so a port switched off loses both of
                        // its values on the next load.
                        sw.Write(port_u_v[axis, port].ToString("d02") + "\n");
                    }
                    else
                    {
                        sw.Write("00" + "\n");
                    }
                }


                // This register list is written for the first axis only; none of its lines
                // contains a header word Load looks for, so Load skips all of them.
                if (axis == 0)
                {
                    sw.Write("##########################################\n");
                    sw.Write("# レジスタの並び\n");
                    sw.Write("# prmv\n");
                    sw.Write("# prfl\n");
                    sw.Write("# prfh\n");
                    sw.Write("# prur\n");
                    sw.Write("# prdr\n");
                    sw.Write("# prmg\n");
                    sw.Write("# prdp\n");
                    sw.Write("# prmd\n");
                    sw.Write("# prus\n");
                    sw.Write("# prds\n");
                    sw.Write("# renv1\n");
                    sw.Write("# renv2\n");
                    sw.Write("# renv3\n");
                    sw.Write("# renv4\n");
                    sw.Write("# renv5\n");
                    sw.Write("# renv6\n");
                    sw.Write("# renv7\n");
                    sw.Write("# rirq\n");
                    sw.Write("# (rip)\n");
                }
            }

            //終了処理
            sw.Close();
            sw.Dispose();
        }

        private void makeSetFile()
        {
            // Written in the same layout as the settings file, but with a "# default" register
            // section and no language or radix sections; Load reads it back and deletes it.
            StreamWriter sw = new StreamWriter(SetFileName, false, System.Text.Encoding.GetEncoding("shift_jis"));

            int Rsel = 0;
            for (int axis = 0; axis < MAX_AXIS; axis++)
            {
                if (axis > 0)
                {
                    sw.Write("##########################################\n");
                    sw.Write("# next axis\n");
                }
                // Load's set_file reader starts the register walk at this header.
                sw.Write("# default\n");

                Rsel = 0;
                for (int i = 0; i < REG_ROW; i++)
                {
                    uint wkRegister = 0;
                    if ((int)REGTABLE2[i, 4] == 0)
                    {
                        wkRegister = hMonitor[axis].Register[Rsel];
                    }
                    else
                    {
                        wkRegister = hMonitor[axis].PreRegister[Rsel];
                    }
                    sw.Write(wkRegister.ToString() + "\n");
                    NextRegNum(ref Rsel);
                }
                sw.Write("# command\n");
                for (int port = 0, FlPort = 16; port < 8; port++, FlPort++)
                {
                    if (port_k_v[axis, port] == 1)
                    {
                        sw.Write(port_v[axis, port].ToString("d02") + "\n");
                    }
                    else
                    {
                        sw.Write("00" + "\n");
                    }
                }
                sw.Write("# command-undo\n");
                for (int port = 0, FlPort = 16; port < 8; port++, FlPort++)
                {
                    if (port_k_v[axis, port] == 1)
                    {
                        sw.Write(port_u_v[axis, port].ToString("d02") + "\n");
                    }
                    else
                    {
                        sw.Write("00" + "\n");
                    }
                }

            }

            //終了処理
            sw.Close();
            sw.Dispose();
        }


        private void Bt_save_Click(object sender, EventArgs e)
        {
            // The settings file is written first, and modify is cleared only if both writes
            // complete without throwing.
            SaveParameters();
            makeSetFile();
            modify = 0;
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /* 軸IDの取得 */
        private int CheckAxis(int tads)
        {
            // Label Tags encode axis * 100 + port, so "203" sets SelAxis to 2 and returns port 3.
            if (tads >= 300)
            {
                tads -= 300;
                SelAxis = 3;    /* U軸 */
            }
            else if (tads >= 200)
            {
                tads -= 200;
                SelAxis = 2;    /* Z軸 */
            }
            else if (tads >= 100)
            {
                tads -= 100;   /* Y軸 */
                SelAxis = 1;
            }
            else
            {
                SelAxis = 0;    /* X軸 */
            }
            return tads;
        }

        /* 軸IDの取得 undo */
        private int CheckAxis2(int tads, ref int IorU)
        {
            // Undo labels add 1000 to the same code, so "1102" sets IorU to 1 and SelAxis to 1 and
            // returns port 2.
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
                SelAxis = 3;    /* U軸 */
            }
            else if (tads >= 200)
            {
                tads -= 200;
                SelAxis = 2;    /* Z軸 */
            }
            else if (tads >= 100)
            {
                tads -= 100;   /* Y軸 */
                SelAxis = 1;
            }
            else
            {
                SelAxis = 0;    /* X軸 */
            }
            return tads;
        }




        /*
         * port_use_をクリック！
         */
        private void l_use_x7_Click(object sender, EventArgs e)
        {
            // Shared by all 32 use labels; the label's own ForeColor holds the state, gray meaning
            // unused.
            var sed = (Label)sender;
            int tads = int.Parse((string)sed.Tag);

            tads = CheckAxis(tads);

            // Switching a port on enables its polarity labels and gives any zero value the blue
            // default 0x10 + port, for example 21 for port 5, before the polarity colours are set
            // again.
            if (sed.ForeColor == Color.Gray)      /* 回線がつながってない（ND） */
            {
                sed.ForeColor = Color.Tomato;
                port_k_v[SelAxis, tads] = 1;
                port_l[SelAxis, tads].Enabled = true;
                port_u_l[SelAxis, tads].Enabled = true;
                if (port_v[SelAxis, tads] == 0x0)
                {
                    port_v[SelAxis, tads] = 0x10 + tads;
                }
                if (port_u_v[SelAxis, tads] == 0x0)
                {
                    port_u_v[SelAxis, tads] = 0x10 + tads;
                }
                /* Command */
                if (port_v[SelAxis, tads] - 24 - tads == 0)
                {
                    port_l[SelAxis, tads].ForeColor = Color.Red;
                }
                else
                {
                    port_l[SelAxis, tads].ForeColor = Color.Blue;
                }
                /* undo */
                if (port_u_v[SelAxis, tads] - 24 - tads == 0)
                {
                    port_u_l[SelAxis, tads].ForeColor = Color.Red;
                }
                else
                {
                    port_u_l[SelAxis, tads].ForeColor = Color.Blue;
                }
            }
            else     /* 回線がつながってる */
            {
                // Switching a port off keeps port_v and port_u_v, but the savers write "00" for an
                // unused port, so those values are gone after the next load.
                sed.ForeColor = Color.Gray;
                port_k_v[SelAxis, tads] = 0;
                port_l[SelAxis, tads].Enabled = false;
                port_l[SelAxis, tads].ForeColor = Color.Gray;
                port_u_l[SelAxis, tads].Enabled = false;
                port_u_l[SelAxis, tads].ForeColor = Color.Gray;
            }
            modify = 1;
        }

        private void l_init_x7_Click(object sender, EventArgs e)
        {
            // Shared by the command and undo labels of every axis; IorU picks which array is
            // written.
            var sed = (Label)sender;
            int IorU = 0;
            int tads = int.Parse((string)sed.Tag);
            tads = CheckAxis2(tads, ref IorU);

            // Blue switches to red and stores 24 + port; any other colour, gray included, switches
            // to blue and stores 0x10 + port, so for port 3 the values are 27 and 19.
            if (sed.ForeColor == Color.Blue)      /* Blueの場合 */
            {
                /* ボタン押下時、表裏切り替え */
                sed.ForeColor = Color.Red;
                if (IorU == 0)
                {
                    port_v[SelAxis, tads] = 24 + tads;
                }
                else
                {
                    port_u_v[SelAxis, tads] = 24 + tads;
                }
            }
            else
            {
                sed.ForeColor = Color.Blue;
                if (IorU == 0)
                {
                    port_v[SelAxis, tads] = 0x10 + tads;
                }
                else
                {
                    port_u_v[SelAxis, tads] = 0x10 + tads;
                }
            }
            modify = 1;
        }

        /*
         * 軸　デフォルト
         */
        private void bt_def_x_Click(object sender, EventArgs e)
        {
            // The button's Tag holds the axis index 0 to 3; the Z and U buttons sit on panels
            // hidden in 2-axis mode.
            int axs = int.Parse((string)((Button)sender).Tag);

            /* Reg */
            hMonitor[axs].Register[0] = 2000;  /* prmv */
            hMonitor[axs].Register[1] = 100;    /* prfl */
            hMonitor[axs].Register[2] = 5000;     /* prfh */
            hMonitor[axs].Register[3] = 0;     /* prur */
            hMonitor[axs].Register[4] = 0;     /* prdr */
            hMonitor[axs].Register[5] = 299;       /* prmg */
            hMonitor[axs].Register[6] = 0;     /* prdp */
            hMonitor[axs].Register[7] = 65;    /* prmd */
            hMonitor[axs].Register[8] = 0;    /* prus */
            hMonitor[axs].Register[9] = 0;    /* prds */
            hMonitor[axs].Register[10] = 0;   /* renv1 */
            hMonitor[axs].Register[11] = 0;   /* renv2 */
            hMonitor[axs].Register[12] = 2;   /* renv3 */
            hMonitor[axs].Register[13] = 0;   /* renv4 */
            hMonitor[axs].Register[14] = 0;   /* renv5 */
            hMonitor[axs].Register[15] = 0;   /* renv6 */
            hMonitor[axs].Register[16] = 0;   /* renv7 */
            hMonitor[axs].Register[17] = 0;   /* rirq */
            hMonitor[axs].Register[18] = 0;
            hMonitor[axs].Register[28] = 0;   /* (rip) */

            // Copies indices 0 to 28 so that Register and PreRegister hold the same defaults
            // whichever array a row displays.
            for (int Reg = 0; Reg < 29; Reg++)
            {
                hMonitor[axs].PreRegister[Reg] = hMonitor[axs].Register[Reg];
            }

            // Makes the next tick rewrite every cell even where the value did not change.
            BaseChange = true;
        }

        /*---------------------------------言語系----------------------------------*/
        /* JP */
        private void 日本語JToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The captions are rebuilt only when the language actually changes; the choice is
            // written to the file on the next save.
            if (this.Lng != 0)
            {
                this.Lng = 0;
                SetLangMain();
            }
        }

        /* EN */
        private void 英語EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.Lng != 1)
            {
                this.Lng = 1;
                SetLangMain();
            }
        }


        /* 破棄 */
        protected override void Dispose(bool disposing)
        {
            // The components container holds tmrComm, so disposing it also releases the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windowsの Form デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。 
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEsCheck));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.レジスタ設定LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.レジスタ保存SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.レジスタRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPRMG = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPRMD = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiRENV1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRENV2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRENV3 = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rENV5環境設定５5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rENV6環境設定６6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rENV7環境設定７7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiRIRQ = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.言語LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.日本語JToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.英語EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.バージョン情報AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.dgvRegisterMonitor = new System.Windows.Forms.DataGridView();
            this.X軸 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tmrComm = new System.Windows.Forms.Timer(this.components);
            this.p_port_x = new System.Windows.Forms.Panel();
            this.bt_def_x = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label113 = new System.Windows.Forms.Label();
            this.label114 = new System.Windows.Forms.Label();
            this.label115 = new System.Windows.Forms.Label();
            this.label116 = new System.Windows.Forms.Label();
            this.label117 = new System.Windows.Forms.Label();
            this.label118 = new System.Windows.Forms.Label();
            this.label119 = new System.Windows.Forms.Label();
            this.l_undo_x0 = new System.Windows.Forms.Label();
            this.l_undo_x1 = new System.Windows.Forms.Label();
            this.l_undo_x2 = new System.Windows.Forms.Label();
            this.l_undo_x3 = new System.Windows.Forms.Label();
            this.l_undo_x4 = new System.Windows.Forms.Label();
            this.l_undo_x5 = new System.Windows.Forms.Label();
            this.l_undo_x6 = new System.Windows.Forms.Label();
            this.l_undo_x7 = new System.Windows.Forms.Label();
            this.l_init_x0 = new System.Windows.Forms.Label();
            this.l_init_x1 = new System.Windows.Forms.Label();
            this.l_init_x2 = new System.Windows.Forms.Label();
            this.l_init_x3 = new System.Windows.Forms.Label();
            this.l_init_x4 = new System.Windows.Forms.Label();
            this.l_init_x5 = new System.Windows.Forms.Label();
            this.l_init_x6 = new System.Windows.Forms.Label();
            this.l_init_x7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.l_use_x0 = new System.Windows.Forms.Label();
            this.l_use_x1 = new System.Windows.Forms.Label();
            this.l_use_x2 = new System.Windows.Forms.Label();
            this.l_use_x3 = new System.Windows.Forms.Label();
            this.l_use_x4 = new System.Windows.Forms.Label();
            this.l_use_x5 = new System.Windows.Forms.Label();
            this.l_use_x6 = new System.Windows.Forms.Label();
            this.l_use_x7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.p_port_y = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.l_undo_y0 = new System.Windows.Forms.Label();
            this.l_undo_y1 = new System.Windows.Forms.Label();
            this.l_undo_y2 = new System.Windows.Forms.Label();
            this.l_undo_y3 = new System.Windows.Forms.Label();
            this.l_undo_y4 = new System.Windows.Forms.Label();
            this.l_undo_y5 = new System.Windows.Forms.Label();
            this.l_undo_y6 = new System.Windows.Forms.Label();
            this.l_undo_y7 = new System.Windows.Forms.Label();
            this.l_init_y0 = new System.Windows.Forms.Label();
            this.l_init_y1 = new System.Windows.Forms.Label();
            this.l_init_y2 = new System.Windows.Forms.Label();
            this.l_init_y3 = new System.Windows.Forms.Label();
            this.l_init_y4 = new System.Windows.Forms.Label();
            this.l_init_y5 = new System.Windows.Forms.Label();
            this.l_init_y6 = new System.Windows.Forms.Label();
            this.l_init_y7 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.l_use_y0 = new System.Windows.Forms.Label();
            this.l_use_y1 = new System.Windows.Forms.Label();
            this.l_use_y2 = new System.Windows.Forms.Label();
            this.l_use_y3 = new System.Windows.Forms.Label();
            this.l_use_y4 = new System.Windows.Forms.Label();
            this.l_use_y5 = new System.Windows.Forms.Label();
            this.l_use_y6 = new System.Windows.Forms.Label();
            this.l_use_y7 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.bt_def_y = new System.Windows.Forms.Button();
            this.p_port_z = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label65 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.label67 = new System.Windows.Forms.Label();
            this.label68 = new System.Windows.Forms.Label();
            this.label69 = new System.Windows.Forms.Label();
            this.label70 = new System.Windows.Forms.Label();
            this.label71 = new System.Windows.Forms.Label();
            this.label72 = new System.Windows.Forms.Label();
            this.l_undo_z0 = new System.Windows.Forms.Label();
            this.l_undo_z1 = new System.Windows.Forms.Label();
            this.l_undo_z2 = new System.Windows.Forms.Label();
            this.l_undo_z3 = new System.Windows.Forms.Label();
            this.l_undo_z4 = new System.Windows.Forms.Label();
            this.l_undo_z5 = new System.Windows.Forms.Label();
            this.l_undo_z6 = new System.Windows.Forms.Label();
            this.l_undo_z7 = new System.Windows.Forms.Label();
            this.l_init_z0 = new System.Windows.Forms.Label();
            this.l_init_z1 = new System.Windows.Forms.Label();
            this.l_init_z2 = new System.Windows.Forms.Label();
            this.l_init_z3 = new System.Windows.Forms.Label();
            this.l_init_z4 = new System.Windows.Forms.Label();
            this.l_init_z5 = new System.Windows.Forms.Label();
            this.l_init_z6 = new System.Windows.Forms.Label();
            this.l_init_z7 = new System.Windows.Forms.Label();
            this.label89 = new System.Windows.Forms.Label();
            this.label90 = new System.Windows.Forms.Label();
            this.label91 = new System.Windows.Forms.Label();
            this.l_use_z0 = new System.Windows.Forms.Label();
            this.l_use_z1 = new System.Windows.Forms.Label();
            this.l_use_z2 = new System.Windows.Forms.Label();
            this.l_use_z3 = new System.Windows.Forms.Label();
            this.l_use_z4 = new System.Windows.Forms.Label();
            this.l_use_z5 = new System.Windows.Forms.Label();
            this.l_use_z6 = new System.Windows.Forms.Label();
            this.l_use_z7 = new System.Windows.Forms.Label();
            this.label100 = new System.Windows.Forms.Label();
            this.bt_def_z = new System.Windows.Forms.Button();
            this.p_port_u = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label101 = new System.Windows.Forms.Label();
            this.label102 = new System.Windows.Forms.Label();
            this.label103 = new System.Windows.Forms.Label();
            this.label104 = new System.Windows.Forms.Label();
            this.label105 = new System.Windows.Forms.Label();
            this.label106 = new System.Windows.Forms.Label();
            this.label107 = new System.Windows.Forms.Label();
            this.label108 = new System.Windows.Forms.Label();
            this.l_undo_u0 = new System.Windows.Forms.Label();
            this.l_undo_u1 = new System.Windows.Forms.Label();
            this.l_undo_u2 = new System.Windows.Forms.Label();
            this.l_undo_u3 = new System.Windows.Forms.Label();
            this.l_undo_u4 = new System.Windows.Forms.Label();
            this.l_undo_u5 = new System.Windows.Forms.Label();
            this.l_undo_u6 = new System.Windows.Forms.Label();
            this.l_undo_u7 = new System.Windows.Forms.Label();
            this.l_init_u0 = new System.Windows.Forms.Label();
            this.l_init_u1 = new System.Windows.Forms.Label();
            this.l_init_u2 = new System.Windows.Forms.Label();
            this.l_init_u3 = new System.Windows.Forms.Label();
            this.l_init_u4 = new System.Windows.Forms.Label();
            this.l_init_u5 = new System.Windows.Forms.Label();
            this.l_init_u6 = new System.Windows.Forms.Label();
            this.l_init_u7 = new System.Windows.Forms.Label();
            this.label132 = new System.Windows.Forms.Label();
            this.label133 = new System.Windows.Forms.Label();
            this.label134 = new System.Windows.Forms.Label();
            this.l_use_u0 = new System.Windows.Forms.Label();
            this.l_use_u1 = new System.Windows.Forms.Label();
            this.l_use_u2 = new System.Windows.Forms.Label();
            this.l_use_u3 = new System.Windows.Forms.Label();
            this.l_use_u4 = new System.Windows.Forms.Label();
            this.l_use_u5 = new System.Windows.Forms.Label();
            this.l_use_u6 = new System.Windows.Forms.Label();
            this.l_use_u7 = new System.Windows.Forms.Label();
            this.label143 = new System.Windows.Forms.Label();
            this.bt_def_u = new System.Windows.Forms.Button();
            this.p_bt = new System.Windows.Forms.Panel();
            this.bt_exit = new System.Windows.Forms.Button();
            this.bt_save = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRegisterMonitor)).BeginInit();
            this.p_port_x.SuspendLayout();
            this.panel2.SuspendLayout();
            this.p_port_y.SuspendLayout();
            this.panel1.SuspendLayout();
            this.p_port_z.SuspendLayout();
            this.panel3.SuspendLayout();
            this.p_port_u.SuspendLayout();
            this.panel4.SuspendLayout();
            this.p_bt.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.レジスタRToolStripMenuItem,
            this.ヘルプHToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // ファイルFToolStripMenuItem
            // 
            this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.レジスタ設定LToolStripMenuItem,
            this.レジスタ保存SToolStripMenuItem,
            this.toolStripSeparator4,
            this.exitEToolStripMenuItem1});
            this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
            resources.ApplyResources(this.ファイルFToolStripMenuItem, "ファイルFToolStripMenuItem");
            // 
            // レジスタ設定LToolStripMenuItem
            // 
            this.レジスタ設定LToolStripMenuItem.Name = "レジスタ設定LToolStripMenuItem";
            resources.ApplyResources(this.レジスタ設定LToolStripMenuItem, "レジスタ設定LToolStripMenuItem");
            this.レジスタ設定LToolStripMenuItem.Click += new System.EventHandler(this.レジスタ設定LToolStripMenuItem_Click);
            // 
            // レジスタ保存SToolStripMenuItem
            // 
            this.レジスタ保存SToolStripMenuItem.Name = "レジスタ保存SToolStripMenuItem";
            resources.ApplyResources(this.レジスタ保存SToolStripMenuItem, "レジスタ保存SToolStripMenuItem");
            this.レジスタ保存SToolStripMenuItem.Click += new System.EventHandler(this.レジスタ保存SToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // exitEToolStripMenuItem1
            // 
            this.exitEToolStripMenuItem1.Name = "exitEToolStripMenuItem1";
            resources.ApplyResources(this.exitEToolStripMenuItem1, "exitEToolStripMenuItem1");
            this.exitEToolStripMenuItem1.Click += new System.EventHandler(this.exitEToolStripMenuItem1_Click);
            // 
            // レジスタRToolStripMenuItem
            // 
            this.レジスタRToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPRMG,
            this.tsmiPRMD,
            this.toolStripSeparator2,
            this.tsmiRENV1,
            this.tsmiRENV2,
            this.tsmiRENV3,
            this.aToolStripMenuItem,
            this.rENV5環境設定５5ToolStripMenuItem,
            this.rENV6環境設定６6ToolStripMenuItem,
            this.rENV7環境設定７7ToolStripMenuItem,
            this.toolStripSeparator5,
            this.tsmiRIRQ});
            this.レジスタRToolStripMenuItem.Name = "レジスタRToolStripMenuItem";
            resources.ApplyResources(this.レジスタRToolStripMenuItem, "レジスタRToolStripMenuItem");
            // 
            // tsmiPRMG
            // 
            this.tsmiPRMG.Name = "tsmiPRMG";
            resources.ApplyResources(this.tsmiPRMG, "tsmiPRMG");
            this.tsmiPRMG.Click += new System.EventHandler(this.tsmiPRMG_Click);
            // 
            // tsmiPRMD
            // 
            this.tsmiPRMD.Name = "tsmiPRMD";
            resources.ApplyResources(this.tsmiPRMD, "tsmiPRMD");
            this.tsmiPRMD.Click += new System.EventHandler(this.tsmiPRMD_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsmiRENV1
            // 
            this.tsmiRENV1.Name = "tsmiRENV1";
            resources.ApplyResources(this.tsmiRENV1, "tsmiRENV1");
            this.tsmiRENV1.Click += new System.EventHandler(this.tsmiRENV1_Click);
            // 
            // tsmiRENV2
            // 
            this.tsmiRENV2.Name = "tsmiRENV2";
            resources.ApplyResources(this.tsmiRENV2, "tsmiRENV2");
            this.tsmiRENV2.Click += new System.EventHandler(this.tsmiRENV2_Click);
            // 
            // tsmiRENV3
            // 
            this.tsmiRENV3.Name = "tsmiRENV3";
            resources.ApplyResources(this.tsmiRENV3, "tsmiRENV3");
            this.tsmiRENV3.Click += new System.EventHandler(this.tsmiRENV3_Click);
            // 
            // aToolStripMenuItem
            // 
            this.aToolStripMenuItem.Name = "aToolStripMenuItem";
            resources.ApplyResources(this.aToolStripMenuItem, "aToolStripMenuItem");
            this.aToolStripMenuItem.Click += new System.EventHandler(this.tsmiRENV4_Click);
            // 
            // rENV5環境設定５5ToolStripMenuItem
            // 
            this.rENV5環境設定５5ToolStripMenuItem.Name = "rENV5環境設定５5ToolStripMenuItem";
            resources.ApplyResources(this.rENV5環境設定５5ToolStripMenuItem, "rENV5環境設定５5ToolStripMenuItem");
            this.rENV5環境設定５5ToolStripMenuItem.Click += new System.EventHandler(this.tsmiRENV5_Click);
            // 
            // rENV6環境設定６6ToolStripMenuItem
            // 
            this.rENV6環境設定６6ToolStripMenuItem.Name = "rENV6環境設定６6ToolStripMenuItem";
            resources.ApplyResources(this.rENV6環境設定６6ToolStripMenuItem, "rENV6環境設定６6ToolStripMenuItem");
            this.rENV6環境設定６6ToolStripMenuItem.Click += new System.EventHandler(this.tsmiRENV6_Click);
            // 
            // rENV7環境設定７7ToolStripMenuItem
            // 
            this.rENV7環境設定７7ToolStripMenuItem.Name = "rENV7環境設定７7ToolStripMenuItem";
            resources.ApplyResources(this.rENV7環境設定７7ToolStripMenuItem, "rENV7環境設定７7ToolStripMenuItem");
            this.rENV7環境設定７7ToolStripMenuItem.Click += new System.EventHandler(this.tsmiRENV7_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsmiRIRQ
            // 
            this.tsmiRIRQ.Name = "tsmiRIRQ";
            resources.ApplyResources(this.tsmiRIRQ, "tsmiRIRQ");
            this.tsmiRIRQ.Click += new System.EventHandler(this.tsmiRIRQ_Click);
            // 
            // ヘルプHToolStripMenuItem
            // 
            this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.言語LToolStripMenuItem,
            this.バージョン情報AToolStripMenuItem});
            this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
            resources.ApplyResources(this.ヘルプHToolStripMenuItem, "ヘルプHToolStripMenuItem");
            // 
            // 言語LToolStripMenuItem
            // 
            this.言語LToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.日本語JToolStripMenuItem,
            this.英語EToolStripMenuItem});
            this.言語LToolStripMenuItem.Name = "言語LToolStripMenuItem";
            resources.ApplyResources(this.言語LToolStripMenuItem, "言語LToolStripMenuItem");
            // 
            // 日本語JToolStripMenuItem
            // 
            this.日本語JToolStripMenuItem.Name = "日本語JToolStripMenuItem";
            resources.ApplyResources(this.日本語JToolStripMenuItem, "日本語JToolStripMenuItem");
            this.日本語JToolStripMenuItem.Click += new System.EventHandler(this.日本語JToolStripMenuItem_Click);
            // 
            // 英語EToolStripMenuItem
            // 
            this.英語EToolStripMenuItem.Name = "英語EToolStripMenuItem";
            resources.ApplyResources(this.英語EToolStripMenuItem, "英語EToolStripMenuItem");
            this.英語EToolStripMenuItem.Click += new System.EventHandler(this.英語EToolStripMenuItem_Click);
            // 
            // バージョン情報AToolStripMenuItem
            // 
            this.バージョン情報AToolStripMenuItem.Name = "バージョン情報AToolStripMenuItem";
            resources.ApplyResources(this.バージョン情報AToolStripMenuItem, "バージョン情報AToolStripMenuItem");
            this.バージョン情報AToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報AToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "reg";
            this.openFileDialog1.FileName = "*.reg";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "reg";
            this.saveFileDialog1.FileName = "*.reg";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // dgvRegisterMonitor
            // 
            this.dgvRegisterMonitor.AllowUserToAddRows = false;
            this.dgvRegisterMonitor.AllowUserToDeleteRows = false;
            this.dgvRegisterMonitor.AllowUserToResizeColumns = false;
            this.dgvRegisterMonitor.AllowUserToResizeRows = false;
            this.dgvRegisterMonitor.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvRegisterMonitor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvRegisterMonitor.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dgvRegisterMonitor, "dgvRegisterMonitor");
            this.dgvRegisterMonitor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvRegisterMonitor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.X軸});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRegisterMonitor.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvRegisterMonitor.MultiSelect = false;
            this.dgvRegisterMonitor.Name = "dgvRegisterMonitor";
            this.dgvRegisterMonitor.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRegisterMonitor.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvRegisterMonitor.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvRegisterMonitor.RowTemplate.Height = 21;
            this.dgvRegisterMonitor.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvRegisterMonitor.ShowCellToolTips = false;
            this.dgvRegisterMonitor.StandardTab = true;
            this.dgvRegisterMonitor.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMonitor_CellClick);
            this.dgvRegisterMonitor.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvMonitor_CellFormatting);
            this.dgvRegisterMonitor.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvMonitor_CellPainting);
            this.dgvRegisterMonitor.DoubleClick += new System.EventHandler(this.dgvMonitor_DoubleClick);
            this.dgvRegisterMonitor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvMonitor_KeyDown);
            this.dgvRegisterMonitor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvMonitor_KeyUp);
            this.dgvRegisterMonitor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvMonitor_MouseDown);
            // 
            // X軸
            // 
            resources.ApplyResources(this.X軸, "X軸");
            this.X軸.Name = "X軸";
            this.X軸.ReadOnly = true;
            this.X軸.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.X軸.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tmrComm
            // 
            this.tmrComm.Tick += new System.EventHandler(this.tmrComm_Tick);
            // 
            // p_port_x
            // 
            this.p_port_x.Controls.Add(this.bt_def_x);
            this.p_port_x.Controls.Add(this.panel2);
            resources.ApplyResources(this.p_port_x, "p_port_x");
            this.p_port_x.Name = "p_port_x";
            // 
            // bt_def_x
            // 
            resources.ApplyResources(this.bt_def_x, "bt_def_x");
            this.bt_def_x.Name = "bt_def_x";
            this.bt_def_x.Tag = "0";
            this.bt_def_x.UseVisualStyleBackColor = true;
            this.bt_def_x.Click += new System.EventHandler(this.bt_def_x_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label113);
            this.panel2.Controls.Add(this.label114);
            this.panel2.Controls.Add(this.label115);
            this.panel2.Controls.Add(this.label116);
            this.panel2.Controls.Add(this.label117);
            this.panel2.Controls.Add(this.label118);
            this.panel2.Controls.Add(this.label119);
            this.panel2.Controls.Add(this.l_undo_x0);
            this.panel2.Controls.Add(this.l_undo_x1);
            this.panel2.Controls.Add(this.l_undo_x2);
            this.panel2.Controls.Add(this.l_undo_x3);
            this.panel2.Controls.Add(this.l_undo_x4);
            this.panel2.Controls.Add(this.l_undo_x5);
            this.panel2.Controls.Add(this.l_undo_x6);
            this.panel2.Controls.Add(this.l_undo_x7);
            this.panel2.Controls.Add(this.l_init_x0);
            this.panel2.Controls.Add(this.l_init_x1);
            this.panel2.Controls.Add(this.l_init_x2);
            this.panel2.Controls.Add(this.l_init_x3);
            this.panel2.Controls.Add(this.l_init_x4);
            this.panel2.Controls.Add(this.l_init_x5);
            this.panel2.Controls.Add(this.l_init_x6);
            this.panel2.Controls.Add(this.l_init_x7);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.l_use_x0);
            this.panel2.Controls.Add(this.l_use_x1);
            this.panel2.Controls.Add(this.l_use_x2);
            this.panel2.Controls.Add(this.l_use_x3);
            this.panel2.Controls.Add(this.l_use_x4);
            this.panel2.Controls.Add(this.l_use_x5);
            this.panel2.Controls.Add(this.l_use_x6);
            this.panel2.Controls.Add(this.l_use_x7);
            this.panel2.Controls.Add(this.label1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label113
            // 
            resources.ApplyResources(this.label113, "label113");
            this.label113.Name = "label113";
            // 
            // label114
            // 
            resources.ApplyResources(this.label114, "label114");
            this.label114.Name = "label114";
            // 
            // label115
            // 
            resources.ApplyResources(this.label115, "label115");
            this.label115.Name = "label115";
            // 
            // label116
            // 
            resources.ApplyResources(this.label116, "label116");
            this.label116.Name = "label116";
            // 
            // label117
            // 
            resources.ApplyResources(this.label117, "label117");
            this.label117.Name = "label117";
            // 
            // label118
            // 
            resources.ApplyResources(this.label118, "label118");
            this.label118.Name = "label118";
            // 
            // label119
            // 
            resources.ApplyResources(this.label119, "label119");
            this.label119.Name = "label119";
            // 
            // l_undo_x0
            // 
            resources.ApplyResources(this.l_undo_x0, "l_undo_x0");
            this.l_undo_x0.Name = "l_undo_x0";
            this.l_undo_x0.Tag = "1000";
            this.l_undo_x0.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_x1
            // 
            resources.ApplyResources(this.l_undo_x1, "l_undo_x1");
            this.l_undo_x1.Name = "l_undo_x1";
            this.l_undo_x1.Tag = "1001";
            this.l_undo_x1.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_x2
            // 
            resources.ApplyResources(this.l_undo_x2, "l_undo_x2");
            this.l_undo_x2.Name = "l_undo_x2";
            this.l_undo_x2.Tag = "1002";
            this.l_undo_x2.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_x3
            // 
            resources.ApplyResources(this.l_undo_x3, "l_undo_x3");
            this.l_undo_x3.Name = "l_undo_x3";
            this.l_undo_x3.Tag = "1003";
            this.l_undo_x3.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_x4
            // 
            resources.ApplyResources(this.l_undo_x4, "l_undo_x4");
            this.l_undo_x4.Name = "l_undo_x4";
            this.l_undo_x4.Tag = "1004";
            this.l_undo_x4.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_x5
            // 
            resources.ApplyResources(this.l_undo_x5, "l_undo_x5");
            this.l_undo_x5.Name = "l_undo_x5";
            this.l_undo_x5.Tag = "1005";
            this.l_undo_x5.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_x6
            // 
            resources.ApplyResources(this.l_undo_x6, "l_undo_x6");
            this.l_undo_x6.Name = "l_undo_x6";
            this.l_undo_x6.Tag = "1006";
            this.l_undo_x6.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_x7
            // 
            resources.ApplyResources(this.l_undo_x7, "l_undo_x7");
            this.l_undo_x7.Name = "l_undo_x7";
            this.l_undo_x7.Tag = "1007";
            this.l_undo_x7.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_x0
            // 
            resources.ApplyResources(this.l_init_x0, "l_init_x0");
            this.l_init_x0.Name = "l_init_x0";
            this.l_init_x0.Tag = "0";
            this.l_init_x0.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_x1
            // 
            resources.ApplyResources(this.l_init_x1, "l_init_x1");
            this.l_init_x1.Name = "l_init_x1";
            this.l_init_x1.Tag = "1";
            this.l_init_x1.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_x2
            // 
            resources.ApplyResources(this.l_init_x2, "l_init_x2");
            this.l_init_x2.Name = "l_init_x2";
            this.l_init_x2.Tag = "2";
            this.l_init_x2.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_x3
            // 
            resources.ApplyResources(this.l_init_x3, "l_init_x3");
            this.l_init_x3.Name = "l_init_x3";
            this.l_init_x3.Tag = "3";
            this.l_init_x3.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_x4
            // 
            resources.ApplyResources(this.l_init_x4, "l_init_x4");
            this.l_init_x4.Name = "l_init_x4";
            this.l_init_x4.Tag = "4";
            this.l_init_x4.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_x5
            // 
            resources.ApplyResources(this.l_init_x5, "l_init_x5");
            this.l_init_x5.Name = "l_init_x5";
            this.l_init_x5.Tag = "5";
            this.l_init_x5.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_x6
            // 
            resources.ApplyResources(this.l_init_x6, "l_init_x6");
            this.l_init_x6.Name = "l_init_x6";
            this.l_init_x6.Tag = "6";
            this.l_init_x6.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_x7
            // 
            resources.ApplyResources(this.l_init_x7, "l_init_x7");
            this.l_init_x7.Name = "l_init_x7";
            this.l_init_x7.Tag = "7";
            this.l_init_x7.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // l_use_x0
            // 
            resources.ApplyResources(this.l_use_x0, "l_use_x0");
            this.l_use_x0.Name = "l_use_x0";
            this.l_use_x0.Tag = "0";
            this.l_use_x0.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_x1
            // 
            resources.ApplyResources(this.l_use_x1, "l_use_x1");
            this.l_use_x1.Name = "l_use_x1";
            this.l_use_x1.Tag = "1";
            this.l_use_x1.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_x2
            // 
            resources.ApplyResources(this.l_use_x2, "l_use_x2");
            this.l_use_x2.Name = "l_use_x2";
            this.l_use_x2.Tag = "2";
            this.l_use_x2.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_x3
            // 
            resources.ApplyResources(this.l_use_x3, "l_use_x3");
            this.l_use_x3.Name = "l_use_x3";
            this.l_use_x3.Tag = "3";
            this.l_use_x3.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_x4
            // 
            resources.ApplyResources(this.l_use_x4, "l_use_x4");
            this.l_use_x4.Name = "l_use_x4";
            this.l_use_x4.Tag = "4";
            this.l_use_x4.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_x5
            // 
            resources.ApplyResources(this.l_use_x5, "l_use_x5");
            this.l_use_x5.Name = "l_use_x5";
            this.l_use_x5.Tag = "5";
            this.l_use_x5.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_x6
            // 
            resources.ApplyResources(this.l_use_x6, "l_use_x6");
            this.l_use_x6.Name = "l_use_x6";
            this.l_use_x6.Tag = "6";
            this.l_use_x6.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_x7
            // 
            resources.ApplyResources(this.l_use_x7, "l_use_x7");
            this.l_use_x7.Name = "l_use_x7";
            this.l_use_x7.Tag = "7";
            this.l_use_x7.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // p_port_y
            // 
            this.p_port_y.Controls.Add(this.panel1);
            this.p_port_y.Controls.Add(this.bt_def_y);
            resources.ApplyResources(this.p_port_y, "p_port_y");
            this.p_port_y.Name = "p_port_y";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label29);
            this.panel1.Controls.Add(this.label30);
            this.panel1.Controls.Add(this.label31);
            this.panel1.Controls.Add(this.label32);
            this.panel1.Controls.Add(this.label33);
            this.panel1.Controls.Add(this.label34);
            this.panel1.Controls.Add(this.label35);
            this.panel1.Controls.Add(this.label36);
            this.panel1.Controls.Add(this.l_undo_y0);
            this.panel1.Controls.Add(this.l_undo_y1);
            this.panel1.Controls.Add(this.l_undo_y2);
            this.panel1.Controls.Add(this.l_undo_y3);
            this.panel1.Controls.Add(this.l_undo_y4);
            this.panel1.Controls.Add(this.l_undo_y5);
            this.panel1.Controls.Add(this.l_undo_y6);
            this.panel1.Controls.Add(this.l_undo_y7);
            this.panel1.Controls.Add(this.l_init_y0);
            this.panel1.Controls.Add(this.l_init_y1);
            this.panel1.Controls.Add(this.l_init_y2);
            this.panel1.Controls.Add(this.l_init_y3);
            this.panel1.Controls.Add(this.l_init_y4);
            this.panel1.Controls.Add(this.l_init_y5);
            this.panel1.Controls.Add(this.l_init_y6);
            this.panel1.Controls.Add(this.l_init_y7);
            this.panel1.Controls.Add(this.label53);
            this.panel1.Controls.Add(this.label54);
            this.panel1.Controls.Add(this.label55);
            this.panel1.Controls.Add(this.l_use_y0);
            this.panel1.Controls.Add(this.l_use_y1);
            this.panel1.Controls.Add(this.l_use_y2);
            this.panel1.Controls.Add(this.l_use_y3);
            this.panel1.Controls.Add(this.l_use_y4);
            this.panel1.Controls.Add(this.l_use_y5);
            this.panel1.Controls.Add(this.l_use_y6);
            this.panel1.Controls.Add(this.l_use_y7);
            this.panel1.Controls.Add(this.label64);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // l_undo_y0
            // 
            resources.ApplyResources(this.l_undo_y0, "l_undo_y0");
            this.l_undo_y0.Name = "l_undo_y0";
            this.l_undo_y0.Tag = "1100";
            this.l_undo_y0.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_y1
            // 
            resources.ApplyResources(this.l_undo_y1, "l_undo_y1");
            this.l_undo_y1.Name = "l_undo_y1";
            this.l_undo_y1.Tag = "1101";
            this.l_undo_y1.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_y2
            // 
            resources.ApplyResources(this.l_undo_y2, "l_undo_y2");
            this.l_undo_y2.Name = "l_undo_y2";
            this.l_undo_y2.Tag = "1102";
            this.l_undo_y2.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_y3
            // 
            resources.ApplyResources(this.l_undo_y3, "l_undo_y3");
            this.l_undo_y3.Name = "l_undo_y3";
            this.l_undo_y3.Tag = "1103";
            this.l_undo_y3.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_y4
            // 
            resources.ApplyResources(this.l_undo_y4, "l_undo_y4");
            this.l_undo_y4.Name = "l_undo_y4";
            this.l_undo_y4.Tag = "1104";
            this.l_undo_y4.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_y5
            // 
            resources.ApplyResources(this.l_undo_y5, "l_undo_y5");
            this.l_undo_y5.Name = "l_undo_y5";
            this.l_undo_y5.Tag = "1105";
            this.l_undo_y5.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_y6
            // 
            resources.ApplyResources(this.l_undo_y6, "l_undo_y6");
            this.l_undo_y6.Name = "l_undo_y6";
            this.l_undo_y6.Tag = "1106";
            this.l_undo_y6.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_y7
            // 
            resources.ApplyResources(this.l_undo_y7, "l_undo_y7");
            this.l_undo_y7.Name = "l_undo_y7";
            this.l_undo_y7.Tag = "1107";
            this.l_undo_y7.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_y0
            // 
            resources.ApplyResources(this.l_init_y0, "l_init_y0");
            this.l_init_y0.Name = "l_init_y0";
            this.l_init_y0.Tag = "100";
            this.l_init_y0.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_y1
            // 
            resources.ApplyResources(this.l_init_y1, "l_init_y1");
            this.l_init_y1.Name = "l_init_y1";
            this.l_init_y1.Tag = "101";
            this.l_init_y1.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_y2
            // 
            resources.ApplyResources(this.l_init_y2, "l_init_y2");
            this.l_init_y2.Name = "l_init_y2";
            this.l_init_y2.Tag = "102";
            this.l_init_y2.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_y3
            // 
            resources.ApplyResources(this.l_init_y3, "l_init_y3");
            this.l_init_y3.Name = "l_init_y3";
            this.l_init_y3.Tag = "103";
            this.l_init_y3.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_y4
            // 
            resources.ApplyResources(this.l_init_y4, "l_init_y4");
            this.l_init_y4.Name = "l_init_y4";
            this.l_init_y4.Tag = "104";
            this.l_init_y4.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_y5
            // 
            resources.ApplyResources(this.l_init_y5, "l_init_y5");
            this.l_init_y5.Name = "l_init_y5";
            this.l_init_y5.Tag = "105";
            this.l_init_y5.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_y6
            // 
            resources.ApplyResources(this.l_init_y6, "l_init_y6");
            this.l_init_y6.Name = "l_init_y6";
            this.l_init_y6.Tag = "106";
            this.l_init_y6.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_y7
            // 
            resources.ApplyResources(this.l_init_y7, "l_init_y7");
            this.l_init_y7.Name = "l_init_y7";
            this.l_init_y7.Tag = "107";
            this.l_init_y7.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // label53
            // 
            resources.ApplyResources(this.label53, "label53");
            this.label53.Name = "label53";
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.Name = "label55";
            // 
            // l_use_y0
            // 
            resources.ApplyResources(this.l_use_y0, "l_use_y0");
            this.l_use_y0.Name = "l_use_y0";
            this.l_use_y0.Tag = "100";
            this.l_use_y0.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_y1
            // 
            resources.ApplyResources(this.l_use_y1, "l_use_y1");
            this.l_use_y1.Name = "l_use_y1";
            this.l_use_y1.Tag = "101";
            this.l_use_y1.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_y2
            // 
            resources.ApplyResources(this.l_use_y2, "l_use_y2");
            this.l_use_y2.Name = "l_use_y2";
            this.l_use_y2.Tag = "102";
            this.l_use_y2.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_y3
            // 
            resources.ApplyResources(this.l_use_y3, "l_use_y3");
            this.l_use_y3.Name = "l_use_y3";
            this.l_use_y3.Tag = "103";
            this.l_use_y3.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_y4
            // 
            resources.ApplyResources(this.l_use_y4, "l_use_y4");
            this.l_use_y4.Name = "l_use_y4";
            this.l_use_y4.Tag = "104";
            this.l_use_y4.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_y5
            // 
            resources.ApplyResources(this.l_use_y5, "l_use_y5");
            this.l_use_y5.Name = "l_use_y5";
            this.l_use_y5.Tag = "105";
            this.l_use_y5.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_y6
            // 
            resources.ApplyResources(this.l_use_y6, "l_use_y6");
            this.l_use_y6.Name = "l_use_y6";
            this.l_use_y6.Tag = "106";
            this.l_use_y6.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_y7
            // 
            resources.ApplyResources(this.l_use_y7, "l_use_y7");
            this.l_use_y7.Name = "l_use_y7";
            this.l_use_y7.Tag = "107";
            this.l_use_y7.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // label64
            // 
            resources.ApplyResources(this.label64, "label64");
            this.label64.Name = "label64";
            // 
            // bt_def_y
            // 
            resources.ApplyResources(this.bt_def_y, "bt_def_y");
            this.bt_def_y.Name = "bt_def_y";
            this.bt_def_y.Tag = "1";
            this.bt_def_y.UseVisualStyleBackColor = true;
            this.bt_def_y.Click += new System.EventHandler(this.bt_def_x_Click);
            // 
            // p_port_z
            // 
            this.p_port_z.Controls.Add(this.panel3);
            this.p_port_z.Controls.Add(this.bt_def_z);
            resources.ApplyResources(this.p_port_z, "p_port_z");
            this.p_port_z.Name = "p_port_z";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label65);
            this.panel3.Controls.Add(this.label66);
            this.panel3.Controls.Add(this.label67);
            this.panel3.Controls.Add(this.label68);
            this.panel3.Controls.Add(this.label69);
            this.panel3.Controls.Add(this.label70);
            this.panel3.Controls.Add(this.label71);
            this.panel3.Controls.Add(this.label72);
            this.panel3.Controls.Add(this.l_undo_z0);
            this.panel3.Controls.Add(this.l_undo_z1);
            this.panel3.Controls.Add(this.l_undo_z2);
            this.panel3.Controls.Add(this.l_undo_z3);
            this.panel3.Controls.Add(this.l_undo_z4);
            this.panel3.Controls.Add(this.l_undo_z5);
            this.panel3.Controls.Add(this.l_undo_z6);
            this.panel3.Controls.Add(this.l_undo_z7);
            this.panel3.Controls.Add(this.l_init_z0);
            this.panel3.Controls.Add(this.l_init_z1);
            this.panel3.Controls.Add(this.l_init_z2);
            this.panel3.Controls.Add(this.l_init_z3);
            this.panel3.Controls.Add(this.l_init_z4);
            this.panel3.Controls.Add(this.l_init_z5);
            this.panel3.Controls.Add(this.l_init_z6);
            this.panel3.Controls.Add(this.l_init_z7);
            this.panel3.Controls.Add(this.label89);
            this.panel3.Controls.Add(this.label90);
            this.panel3.Controls.Add(this.label91);
            this.panel3.Controls.Add(this.l_use_z0);
            this.panel3.Controls.Add(this.l_use_z1);
            this.panel3.Controls.Add(this.l_use_z2);
            this.panel3.Controls.Add(this.l_use_z3);
            this.panel3.Controls.Add(this.l_use_z4);
            this.panel3.Controls.Add(this.l_use_z5);
            this.panel3.Controls.Add(this.l_use_z6);
            this.panel3.Controls.Add(this.l_use_z7);
            this.panel3.Controls.Add(this.label100);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // label65
            // 
            resources.ApplyResources(this.label65, "label65");
            this.label65.Name = "label65";
            // 
            // label66
            // 
            resources.ApplyResources(this.label66, "label66");
            this.label66.Name = "label66";
            // 
            // label67
            // 
            resources.ApplyResources(this.label67, "label67");
            this.label67.Name = "label67";
            // 
            // label68
            // 
            resources.ApplyResources(this.label68, "label68");
            this.label68.Name = "label68";
            // 
            // label69
            // 
            resources.ApplyResources(this.label69, "label69");
            this.label69.Name = "label69";
            // 
            // label70
            // 
            resources.ApplyResources(this.label70, "label70");
            this.label70.Name = "label70";
            // 
            // label71
            // 
            resources.ApplyResources(this.label71, "label71");
            this.label71.Name = "label71";
            // 
            // label72
            // 
            resources.ApplyResources(this.label72, "label72");
            this.label72.Name = "label72";
            // 
            // l_undo_z0
            // 
            resources.ApplyResources(this.l_undo_z0, "l_undo_z0");
            this.l_undo_z0.Name = "l_undo_z0";
            this.l_undo_z0.Tag = "1200";
            this.l_undo_z0.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_z1
            // 
            resources.ApplyResources(this.l_undo_z1, "l_undo_z1");
            this.l_undo_z1.Name = "l_undo_z1";
            this.l_undo_z1.Tag = "1201";
            this.l_undo_z1.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_z2
            // 
            resources.ApplyResources(this.l_undo_z2, "l_undo_z2");
            this.l_undo_z2.Name = "l_undo_z2";
            this.l_undo_z2.Tag = "1202";
            this.l_undo_z2.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_z3
            // 
            resources.ApplyResources(this.l_undo_z3, "l_undo_z3");
            this.l_undo_z3.Name = "l_undo_z3";
            this.l_undo_z3.Tag = "1203";
            this.l_undo_z3.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_z4
            // 
            resources.ApplyResources(this.l_undo_z4, "l_undo_z4");
            this.l_undo_z4.Name = "l_undo_z4";
            this.l_undo_z4.Tag = "1204";
            this.l_undo_z4.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_z5
            // 
            resources.ApplyResources(this.l_undo_z5, "l_undo_z5");
            this.l_undo_z5.Name = "l_undo_z5";
            this.l_undo_z5.Tag = "1205";
            this.l_undo_z5.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_z6
            // 
            resources.ApplyResources(this.l_undo_z6, "l_undo_z6");
            this.l_undo_z6.Name = "l_undo_z6";
            this.l_undo_z6.Tag = "1206";
            this.l_undo_z6.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_z7
            // 
            resources.ApplyResources(this.l_undo_z7, "l_undo_z7");
            this.l_undo_z7.Name = "l_undo_z7";
            this.l_undo_z7.Tag = "1207";
            this.l_undo_z7.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_z0
            // 
            resources.ApplyResources(this.l_init_z0, "l_init_z0");
            this.l_init_z0.Name = "l_init_z0";
            this.l_init_z0.Tag = "200";
            this.l_init_z0.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_z1
            // 
            resources.ApplyResources(this.l_init_z1, "l_init_z1");
            this.l_init_z1.Name = "l_init_z1";
            this.l_init_z1.Tag = "201";
            this.l_init_z1.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_z2
            // 
            resources.ApplyResources(this.l_init_z2, "l_init_z2");
            this.l_init_z2.Name = "l_init_z2";
            this.l_init_z2.Tag = "202";
            this.l_init_z2.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_z3
            // 
            resources.ApplyResources(this.l_init_z3, "l_init_z3");
            this.l_init_z3.Name = "l_init_z3";
            this.l_init_z3.Tag = "203";
            this.l_init_z3.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_z4
            // 
            resources.ApplyResources(this.l_init_z4, "l_init_z4");
            this.l_init_z4.Name = "l_init_z4";
            this.l_init_z4.Tag = "204";
            this.l_init_z4.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_z5
            // 
            resources.ApplyResources(this.l_init_z5, "l_init_z5");
            this.l_init_z5.Name = "l_init_z5";
            this.l_init_z5.Tag = "205";
            this.l_init_z5.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_z6
            // 
            resources.ApplyResources(this.l_init_z6, "l_init_z6");
            this.l_init_z6.Name = "l_init_z6";
            this.l_init_z6.Tag = "206";
            this.l_init_z6.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_z7
            // 
            resources.ApplyResources(this.l_init_z7, "l_init_z7");
            this.l_init_z7.Name = "l_init_z7";
            this.l_init_z7.Tag = "207";
            this.l_init_z7.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // label89
            // 
            resources.ApplyResources(this.label89, "label89");
            this.label89.Name = "label89";
            // 
            // label90
            // 
            resources.ApplyResources(this.label90, "label90");
            this.label90.Name = "label90";
            // 
            // label91
            // 
            resources.ApplyResources(this.label91, "label91");
            this.label91.Name = "label91";
            // 
            // l_use_z0
            // 
            resources.ApplyResources(this.l_use_z0, "l_use_z0");
            this.l_use_z0.Name = "l_use_z0";
            this.l_use_z0.Tag = "200";
            this.l_use_z0.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_z1
            // 
            resources.ApplyResources(this.l_use_z1, "l_use_z1");
            this.l_use_z1.Name = "l_use_z1";
            this.l_use_z1.Tag = "201";
            this.l_use_z1.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_z2
            // 
            resources.ApplyResources(this.l_use_z2, "l_use_z2");
            this.l_use_z2.Name = "l_use_z2";
            this.l_use_z2.Tag = "202";
            this.l_use_z2.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_z3
            // 
            resources.ApplyResources(this.l_use_z3, "l_use_z3");
            this.l_use_z3.Name = "l_use_z3";
            this.l_use_z3.Tag = "203";
            this.l_use_z3.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_z4
            // 
            resources.ApplyResources(this.l_use_z4, "l_use_z4");
            this.l_use_z4.Name = "l_use_z4";
            this.l_use_z4.Tag = "204";
            this.l_use_z4.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_z5
            // 
            resources.ApplyResources(this.l_use_z5, "l_use_z5");
            this.l_use_z5.Name = "l_use_z5";
            this.l_use_z5.Tag = "205";
            this.l_use_z5.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_z6
            // 
            resources.ApplyResources(this.l_use_z6, "l_use_z6");
            this.l_use_z6.Name = "l_use_z6";
            this.l_use_z6.Tag = "206";
            this.l_use_z6.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_z7
            // 
            resources.ApplyResources(this.l_use_z7, "l_use_z7");
            this.l_use_z7.Name = "l_use_z7";
            this.l_use_z7.Tag = "207";
            this.l_use_z7.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // label100
            // 
            resources.ApplyResources(this.label100, "label100");
            this.label100.Name = "label100";
            // 
            // bt_def_z
            // 
            resources.ApplyResources(this.bt_def_z, "bt_def_z");
            this.bt_def_z.Name = "bt_def_z";
            this.bt_def_z.Tag = "2";
            this.bt_def_z.UseVisualStyleBackColor = true;
            this.bt_def_z.Click += new System.EventHandler(this.bt_def_x_Click);
            // 
            // p_port_u
            // 
            this.p_port_u.Controls.Add(this.panel4);
            this.p_port_u.Controls.Add(this.bt_def_u);
            resources.ApplyResources(this.p_port_u, "p_port_u");
            this.p_port_u.Name = "p_port_u";
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.label101);
            this.panel4.Controls.Add(this.label102);
            this.panel4.Controls.Add(this.label103);
            this.panel4.Controls.Add(this.label104);
            this.panel4.Controls.Add(this.label105);
            this.panel4.Controls.Add(this.label106);
            this.panel4.Controls.Add(this.label107);
            this.panel4.Controls.Add(this.label108);
            this.panel4.Controls.Add(this.l_undo_u0);
            this.panel4.Controls.Add(this.l_undo_u1);
            this.panel4.Controls.Add(this.l_undo_u2);
            this.panel4.Controls.Add(this.l_undo_u3);
            this.panel4.Controls.Add(this.l_undo_u4);
            this.panel4.Controls.Add(this.l_undo_u5);
            this.panel4.Controls.Add(this.l_undo_u6);
            this.panel4.Controls.Add(this.l_undo_u7);
            this.panel4.Controls.Add(this.l_init_u0);
            this.panel4.Controls.Add(this.l_init_u1);
            this.panel4.Controls.Add(this.l_init_u2);
            this.panel4.Controls.Add(this.l_init_u3);
            this.panel4.Controls.Add(this.l_init_u4);
            this.panel4.Controls.Add(this.l_init_u5);
            this.panel4.Controls.Add(this.l_init_u6);
            this.panel4.Controls.Add(this.l_init_u7);
            this.panel4.Controls.Add(this.label132);
            this.panel4.Controls.Add(this.label133);
            this.panel4.Controls.Add(this.label134);
            this.panel4.Controls.Add(this.l_use_u0);
            this.panel4.Controls.Add(this.l_use_u1);
            this.panel4.Controls.Add(this.l_use_u2);
            this.panel4.Controls.Add(this.l_use_u3);
            this.panel4.Controls.Add(this.l_use_u4);
            this.panel4.Controls.Add(this.l_use_u5);
            this.panel4.Controls.Add(this.l_use_u6);
            this.panel4.Controls.Add(this.l_use_u7);
            this.panel4.Controls.Add(this.label143);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // label101
            // 
            resources.ApplyResources(this.label101, "label101");
            this.label101.Name = "label101";
            // 
            // label102
            // 
            resources.ApplyResources(this.label102, "label102");
            this.label102.Name = "label102";
            // 
            // label103
            // 
            resources.ApplyResources(this.label103, "label103");
            this.label103.Name = "label103";
            // 
            // label104
            // 
            resources.ApplyResources(this.label104, "label104");
            this.label104.Name = "label104";
            // 
            // label105
            // 
            resources.ApplyResources(this.label105, "label105");
            this.label105.Name = "label105";
            // 
            // label106
            // 
            resources.ApplyResources(this.label106, "label106");
            this.label106.Name = "label106";
            // 
            // label107
            // 
            resources.ApplyResources(this.label107, "label107");
            this.label107.Name = "label107";
            // 
            // label108
            // 
            resources.ApplyResources(this.label108, "label108");
            this.label108.Name = "label108";
            // 
            // l_undo_u0
            // 
            resources.ApplyResources(this.l_undo_u0, "l_undo_u0");
            this.l_undo_u0.Name = "l_undo_u0";
            this.l_undo_u0.Tag = "1300";
            this.l_undo_u0.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_u1
            // 
            resources.ApplyResources(this.l_undo_u1, "l_undo_u1");
            this.l_undo_u1.Name = "l_undo_u1";
            this.l_undo_u1.Tag = "1301";
            this.l_undo_u1.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_u2
            // 
            resources.ApplyResources(this.l_undo_u2, "l_undo_u2");
            this.l_undo_u2.Name = "l_undo_u2";
            this.l_undo_u2.Tag = "1302";
            this.l_undo_u2.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_u3
            // 
            resources.ApplyResources(this.l_undo_u3, "l_undo_u3");
            this.l_undo_u3.Name = "l_undo_u3";
            this.l_undo_u3.Tag = "1303";
            this.l_undo_u3.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_u4
            // 
            resources.ApplyResources(this.l_undo_u4, "l_undo_u4");
            this.l_undo_u4.Name = "l_undo_u4";
            this.l_undo_u4.Tag = "1304";
            this.l_undo_u4.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_u5
            // 
            resources.ApplyResources(this.l_undo_u5, "l_undo_u5");
            this.l_undo_u5.Name = "l_undo_u5";
            this.l_undo_u5.Tag = "1305";
            this.l_undo_u5.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_u6
            // 
            resources.ApplyResources(this.l_undo_u6, "l_undo_u6");
            this.l_undo_u6.Name = "l_undo_u6";
            this.l_undo_u6.Tag = "1306";
            this.l_undo_u6.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_undo_u7
            // 
            resources.ApplyResources(this.l_undo_u7, "l_undo_u7");
            this.l_undo_u7.Name = "l_undo_u7";
            this.l_undo_u7.Tag = "1307";
            this.l_undo_u7.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_u0
            // 
            resources.ApplyResources(this.l_init_u0, "l_init_u0");
            this.l_init_u0.Name = "l_init_u0";
            this.l_init_u0.Tag = "300";
            this.l_init_u0.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_u1
            // 
            resources.ApplyResources(this.l_init_u1, "l_init_u1");
            this.l_init_u1.Name = "l_init_u1";
            this.l_init_u1.Tag = "301";
            this.l_init_u1.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_u2
            // 
            resources.ApplyResources(this.l_init_u2, "l_init_u2");
            this.l_init_u2.Name = "l_init_u2";
            this.l_init_u2.Tag = "302";
            this.l_init_u2.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_u3
            // 
            resources.ApplyResources(this.l_init_u3, "l_init_u3");
            this.l_init_u3.Name = "l_init_u3";
            this.l_init_u3.Tag = "303";
            this.l_init_u3.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_u4
            // 
            resources.ApplyResources(this.l_init_u4, "l_init_u4");
            this.l_init_u4.Name = "l_init_u4";
            this.l_init_u4.Tag = "304";
            this.l_init_u4.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_u5
            // 
            resources.ApplyResources(this.l_init_u5, "l_init_u5");
            this.l_init_u5.Name = "l_init_u5";
            this.l_init_u5.Tag = "305";
            this.l_init_u5.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_u6
            // 
            resources.ApplyResources(this.l_init_u6, "l_init_u6");
            this.l_init_u6.Name = "l_init_u6";
            this.l_init_u6.Tag = "306";
            this.l_init_u6.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // l_init_u7
            // 
            resources.ApplyResources(this.l_init_u7, "l_init_u7");
            this.l_init_u7.Name = "l_init_u7";
            this.l_init_u7.Tag = "307";
            this.l_init_u7.Click += new System.EventHandler(this.l_init_x7_Click);
            // 
            // label132
            // 
            resources.ApplyResources(this.label132, "label132");
            this.label132.Name = "label132";
            // 
            // label133
            // 
            resources.ApplyResources(this.label133, "label133");
            this.label133.Name = "label133";
            // 
            // label134
            // 
            resources.ApplyResources(this.label134, "label134");
            this.label134.Name = "label134";
            // 
            // l_use_u0
            // 
            resources.ApplyResources(this.l_use_u0, "l_use_u0");
            this.l_use_u0.Name = "l_use_u0";
            this.l_use_u0.Tag = "300";
            this.l_use_u0.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_u1
            // 
            resources.ApplyResources(this.l_use_u1, "l_use_u1");
            this.l_use_u1.Name = "l_use_u1";
            this.l_use_u1.Tag = "301";
            this.l_use_u1.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_u2
            // 
            resources.ApplyResources(this.l_use_u2, "l_use_u2");
            this.l_use_u2.Name = "l_use_u2";
            this.l_use_u2.Tag = "302";
            this.l_use_u2.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_u3
            // 
            resources.ApplyResources(this.l_use_u3, "l_use_u3");
            this.l_use_u3.Name = "l_use_u3";
            this.l_use_u3.Tag = "303";
            this.l_use_u3.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_u4
            // 
            resources.ApplyResources(this.l_use_u4, "l_use_u4");
            this.l_use_u4.Name = "l_use_u4";
            this.l_use_u4.Tag = "304";
            this.l_use_u4.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_u5
            // 
            resources.ApplyResources(this.l_use_u5, "l_use_u5");
            this.l_use_u5.Name = "l_use_u5";
            this.l_use_u5.Tag = "305";
            this.l_use_u5.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_u6
            // 
            resources.ApplyResources(this.l_use_u6, "l_use_u6");
            this.l_use_u6.Name = "l_use_u6";
            this.l_use_u6.Tag = "306";
            this.l_use_u6.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // l_use_u7
            // 
            resources.ApplyResources(this.l_use_u7, "l_use_u7");
            this.l_use_u7.Name = "l_use_u7";
            this.l_use_u7.Tag = "307";
            this.l_use_u7.Click += new System.EventHandler(this.l_use_x7_Click);
            // 
            // label143
            // 
            resources.ApplyResources(this.label143, "label143");
            this.label143.Name = "label143";
            // 
            // bt_def_u
            // 
            resources.ApplyResources(this.bt_def_u, "bt_def_u");
            this.bt_def_u.Name = "bt_def_u";
            this.bt_def_u.Tag = "3";
            this.bt_def_u.UseVisualStyleBackColor = true;
            this.bt_def_u.Click += new System.EventHandler(this.bt_def_x_Click);
            // 
            // p_bt
            // 
            this.p_bt.Controls.Add(this.bt_exit);
            this.p_bt.Controls.Add(this.bt_save);
            resources.ApplyResources(this.p_bt, "p_bt");
            this.p_bt.Name = "p_bt";
            // 
            // bt_exit
            // 
            resources.ApplyResources(this.bt_exit, "bt_exit");
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.UseVisualStyleBackColor = true;
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // bt_save
            // 
            resources.ApplyResources(this.bt_save, "bt_save");
            this.bt_save.Name = "bt_save";
            this.bt_save.UseVisualStyleBackColor = true;
            this.bt_save.Click += new System.EventHandler(this.Bt_save_Click);
            // 
            // frmEsCheck
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.p_bt);
            this.Controls.Add(this.p_port_u);
            this.Controls.Add(this.p_port_z);
            this.Controls.Add(this.p_port_y);
            this.Controls.Add(this.p_port_x);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.dgvRegisterMonitor);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "frmEsCheck";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEsCheck_FormClosing);
            this.Load += new System.EventHandler(this.frmEsCheck_Load);
            this.Shown += new System.EventHandler(this.frmEsCheck_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRegisterMonitor)).EndInit();
            this.p_port_x.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.p_port_y.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.p_port_z.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.p_port_u.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.p_bt.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MenuStrip menuStrip1;
        private ToolStripMenuItem ファイルFToolStripMenuItem;
        private ToolStripMenuItem レジスタ保存SToolStripMenuItem;
        private ToolStripMenuItem レジスタ設定LToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem exitEToolStripMenuItem1;
        /// <summary>
        /// Set up with a "reg" extension, and its FileOk handler does nothing.
        /// </summary>
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Created inside the components container; no Interval is set in code, so it runs at the
        /// Timer default.
        /// </summary>
        private Timer tmrComm;
        private ToolStripMenuItem ヘルプHToolStripMenuItem;
        private ToolStripMenuItem バージョン情報AToolStripMenuItem;
        /// <summary>
        /// Public grid; the code in this class reaches it mostly through the dgv alias set in
        /// Shown.
        /// </summary>
        public DataGridView dgvRegisterMonitor;
        private ToolStripMenuItem レジスタRToolStripMenuItem;
        private ToolStripMenuItem tsmiPRMG;
        private ToolStripMenuItem tsmiPRMD;
        private ToolStripMenuItem tsmiRENV1;
        private ToolStripMenuItem tsmiRENV2;
        private ToolStripMenuItem tsmiRENV3;
        private ToolStripMenuItem tsmiRIRQ;

        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator5;

        /// <summary>
        /// Despite its name, this is the RENV4 menu entry: it is wired to tsmiRENV4_Click and takes
        /// its caption from FormMenu like its neighbours.
        /// </summary>
        private ToolStripMenuItem aToolStripMenuItem;
        private ToolStripMenuItem rENV5環境設定５5ToolStripMenuItem;
        private ToolStripMenuItem rENV6環境設定６6ToolStripMenuItem;
        private ToolStripMenuItem rENV7環境設定７7ToolStripMenuItem;
        /// <summary>
        /// Holds the X axis port labels and default button; Shown lines it up with the Y, Z and U
        /// panels under the grid.
        /// </summary>
        private Panel p_port_x;
        private Button bt_def_x;
        private Panel panel2;
        /// <summary>
        /// Use labels carry Tags of axis * 100 + port ("0" to "307") and are all handled by
        /// l_use_x7_Click.
        /// </summary>
        private Label l_use_x0;
        private Label l_use_x1;
        private Label l_use_x2;
        private Label l_use_x3;
        private Label l_use_x4;
        private Label l_use_x5;
        private Label l_use_x6;
        private Label l_use_x7;
        private Label label1;
        /// <summary>
        /// Undo labels carry Tags of 1000 + axis * 100 + port and share l_init_x7_Click with the
        /// command labels.
        /// </summary>
        private Label l_undo_x0;
        private Label l_undo_x1;
        private Label l_undo_x2;
        private Label l_undo_x3;
        private Label l_undo_x4;
        private Label l_undo_x5;
        private Label l_undo_x6;
        private Label l_undo_x7;
        /// <summary>
        /// Command labels carry Tags of axis * 100 + port and are recoloured red or blue by
        /// l_init_x7_Click.
        /// </summary>
        private Label l_init_x0;
        private Label l_init_x1;
        private Label l_init_x2;
        private Label l_init_x3;
        private Label l_init_x4;
        private Label l_init_x5;
        private Label l_init_x6;
        private Label l_init_x7;
        private Label label10;
        private Label label12;
        private Label label11;
        private Panel p_port_y;
        private Button bt_def_y;
        private Panel p_port_z;
        private Button bt_def_z;
        private Panel p_port_u;
        private Button bt_def_u;
        /// <summary>
        /// Designer-made column 0; Shown adds the columns for the other axes.
        /// </summary>
        private DataGridViewTextBoxColumn X軸;
        /// <summary>
        /// Panel holding the save and exit buttons, placed under the port panels in Shown.
        /// </summary>
        private Panel p_bt;
        private Button bt_exit;
        private Button bt_save;
        private Label label3;
        private Label label113;
        private Label label114;
        private Label label115;
        private Label label116;
        private Label label117;
        private Label label118;
        private Label label119;
        private Panel panel1;
        private Label label29;
        private Label label30;
        private Label label31;
        private Label label32;
        private Label label33;
        private Label label34;
        private Label label35;
        private Label label36;
        private Label l_undo_y0;
        private Label l_undo_y1;
        private Label l_undo_y2;
        private Label l_undo_y3;
        private Label l_undo_y4;
        private Label l_undo_y5;
        private Label l_undo_y6;
        private Label l_undo_y7;
        private Label l_init_y0;
        private Label l_init_y1;
        private Label l_init_y2;
        private Label l_init_y3;
        private Label l_init_y4;
        private Label l_init_y5;
        private Label l_init_y6;
        private Label l_init_y7;
        private Label label53;
        private Label label54;
        private Label label55;
        private Label l_use_y0;
        private Label l_use_y1;
        private Label l_use_y2;
        private Label l_use_y3;
        private Label l_use_y4;
        private Label l_use_y5;
        private Label l_use_y6;
        private Label l_use_y7;
        private Label label64;
        private Panel panel3;
        private Label label65;
        private Label label66;
        private Label label67;
        private Label label68;
        private Label label69;
        private Label label70;
        private Label label71;
        private Label label72;
        private Label l_undo_z0;
        private Label l_undo_z1;
        private Label l_undo_z2;
        private Label l_undo_z3;
        private Label l_undo_z4;
        private Label l_undo_z5;
        private Label l_undo_z6;
        private Label l_undo_z7;
        private Label l_init_z0;
        private Label l_init_z1;
        private Label l_init_z2;
        private Label l_init_z3;
        private Label l_init_z4;
        private Label l_init_z5;
        private Label l_init_z6;
        private Label l_init_z7;
        private Label label89;
        private Label label90;
        private Label label91;
        private Label l_use_z0;
        private Label l_use_z1;
        private Label l_use_z2;
        private Label l_use_z3;
        private Label l_use_z4;
        private Label l_use_z5;
        private Label l_use_z6;
        private Label l_use_z7;
        private Label label100;
        private Panel panel4;
        private Label label101;
        private Label label102;
        private Label label103;
        private Label label104;
        private Label label105;
        private Label label106;
        private Label label107;
        private Label label108;
        private Label l_undo_u0;
        private Label l_undo_u1;
        private Label l_undo_u2;
        private Label l_undo_u3;
        private Label l_undo_u4;
        private Label l_undo_u5;
        private Label l_undo_u6;
        private Label l_undo_u7;
        private Label l_init_u0;
        private Label l_init_u1;
        private Label l_init_u2;
        private Label l_init_u3;
        private Label l_init_u4;
        private Label l_init_u5;
        private Label l_init_u6;
        private Label l_init_u7;
        private Label label132;
        private Label label133;
        private Label label134;
        private Label l_use_u0;
        private Label l_use_u1;
        private Label l_use_u2;
        private Label l_use_u3;
        private Label l_use_u4;
        private Label l_use_u5;
        private Label l_use_u6;
        private Label l_use_u7;
        private Label label143;
        /// <summary>
        /// Parent of the two language items, whose checkmarks SetLangMain keeps in line with Lng.
        /// </summary>
        private ToolStripMenuItem 言語LToolStripMenuItem;
        private ToolStripMenuItem 日本語JToolStripMenuItem;
        private ToolStripMenuItem 英語EToolStripMenuItem;
    }
}
