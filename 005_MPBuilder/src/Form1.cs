/*
 * Holds the main window's state for a motion-pattern editor and connects that window to the motion
 * hardware. Large per-row arrays with 65536 rows and four slots per row keep the edited pattern:
 * settings, register values, commands, labels and comments. The _back arrays beside them keep a
 * 1024-row copy. FTDI_Open picks an entry from the parallel hardware tables and opens it over
 * FTDI, Wi-Fi UDP or BLE, then checks it through hPulGen. It then calls Select_Get_HardSetting,
 * which lets the user pick a hardware .ini through the Form3 selector or builds a new one with
 * MakeHardSettingFile. CheckWindowsEvent lets long-running loops keep the window responsive.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using FTD2XX_NET;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Net.Sockets;
namespace MP_Builder
{
    public partial class Form1 : Form
    {

        //------------------------------------------------------------------------
        public Form1()
        {
            // C# runs every field initializer below before this constructor body, so the large
            // arrays are already allocated when the designer controls are built.
            InitializeComponent();
        }

        /// <summary>
        /// Called from long loops to pump the message queue. While a run is active with
        /// highlighting off and WaitCom at zero, it pumps only every so many calls and only when
        /// input is pending. In every other state it pumps on each call.
        /// </summary>
        public void CheckWindowsEvent()
        {
            // All three conditions must hold for the throttled path. If any one fails, the else
            // branch calls DoEvents every time, which is slower but keeps the UI fully live.
            if (ThreadRunning && NoHighlight && WaitCom == 0)
            {
                WaitCounts++;
                // WaitCounts counts calls between pumps. For example, if WaitMAx were 3, the first
                // three calls do nothing and the fourth resets the counter to 0 and checks for
                // input.
                if (WaitCounts > Form1.WaitMAx)
                {
                    WaitCounts = 0;
                    // GetInputState returns nonzero when mouse or keyboard input is waiting. If no
                    // input is waiting, the check is skipped and the cost of DoEvents is saved.
                    if (GetInputState() != 0) { Application.DoEvents(); }
                }
            }
            else
            {
                // Outside the throttled state, the queue is pumped unconditionally.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Shows a modal box owned by this form, with an OK button and the asterisk icon. st1 and
        /// st2 go to CustomMessageBox.Show in that order.
        /// </summary>
        public void CustomMessage(string st1, string st2) { CustomMessageBox.Show(this, st1, st2, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); }

       
        /// <summary>
        /// Sends message 11 with wParam 0 to the control's window handle. It must be paired with
        /// EndControlUpdate, which sends the same message with wParam 1. Reading control.Handle
        /// creates the handle if it does not exist yet.
        /// </summary>
        public static void BeginControlUpdate(Control control)
        {
            SendMessage(new HandleRef(control, control.Handle), 11, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Counterpart of BeginControlUpdate: sends message 11 with wParam 1. Call it after the
        /// batch of changes is done.
        /// </summary>
        public static void EndControlUpdate(Control control)
        {
            SendMessage(new HandleRef(control, control.Handle), 11, (IntPtr)1, IntPtr.Zero);
            // Invalidate is needed so the control repaints everything that changed between the
            // Begin and End calls.
            control.Invalidate();
        }

        //------------------------------------------------------------------------

        public string Ver = "3.32";
        /// <summary>
        /// Written next to MakeVersion() in the header that MakeHardSettingFile puts at the top of
        /// every hardware .ini.
        /// </summary>
        public string date = "2024.09.19";


     public ushort CpuVer = 0x0000;
        
        private bool RealVersion = true;
        /// <summary>
        /// FTDI_Open reads the static clsBLE.isBleFind flag and calls clsBLE.StartBle; this
        /// instance sits alongside them.
        /// </summary>
        public clsBLE hBLE = new clsBLE();
        /// <summary>
        /// FTDI_Open uses this object for LSI_Open, SetProfile and the Wifi_udp client, so all
        /// three share one connection state.
        /// </summary>
        public clsFTDI hFTDI = new clsFTDI();
        public MakeExcel_org hExcel = new MakeExcel_org();
        public accessFMC32 hFMC32 = new accessFMC32();

        /// <summary>
        /// Child forms stay null until they are created. Select_Get_HardSetting reads
        /// hLimtSel.HardSelected right after Form3_Show, so that call has to leave hLimtSel set.
        /// </summary>
        private Form2 hVer = null;
        private Form3 hLimtSel = null;
        public Form5 hCounter = null;
        private Form6 hExcitation = null;
        private Form7 hRenamePort = null;
        /// <summary>
        /// FTDI_Open checks this for null before hiding it when a device is not found.
        /// </summary>
        public Form8 hGeneralPurpose = null;
        MakeSpeedPattern hMSP = null;
        public WorkForm hWork = null;

        private TabPageInfo[] _tabPageInfos = null;
        private TabControl _tabControl = null;
        private int NowTab = -1;
        private int HardIniSelNumber = -1;


        /// <summary>
        /// FTDI_Open sets this true on a successful open, and also as soon as a Wi-Fi address is
        /// found, before the UDP connect has been tried. It sets it false on failure.
        /// </summary>
        public bool FTDI_on = false;

        
        FTDI.FT_STATUS ftStatusG = FTDI.FT_STATUS.FT_OK;
        public int TimerFlag, FStopCnt;
        public int TimerFlag_port;
        public bool TimerEnable = true;

        
        /// <summary>
        /// Mirrors the result of FTDI_Open: true when it returns 7, false when it returns 6.
        /// </summary>
        private bool OnDevice = false;


        public int ModifyF = 0;

        int ModifyA = 1;
        bool FlowStop = false;

        //-------------------------------------
        // 全体制御変数 V1.73
        //-------------------------------------
        int SetFileOn = 0;

        /// <summary>
        /// True after Select_Get_HardSetting has loaded or created a hardware .ini. False when no
        /// file was picked and the menu shows the default label.
        /// </summary>
        bool SetTargetObrovik = false;
        /// <summary>
        /// When empty, FTDI_Open scans the hardware tables. When set, it opens only this product
        /// string. It is cleared on failure and before a rescan, so the next attempt scans again.
        /// </summary>
        string FtdiOpenExStr = "";
        /// <summary>
        /// Only used to choose the bus type when FtdiOpenExStr is set; the scan path reads
        /// HARD_NAME instead.
        /// </summary>
        string OpenHardName = "";

        private string OTH_hard = "PSPC4-EXTERNAL";
        private string BLE_PSPC4 = "よせる君/PSPC4";


        /// <summary>
        /// Reset to -1 at the start of every FTDI_Open call.
        /// </summary>
        public int DeviceType = -1;
        bool DevSelNum_ignore = false;

        int AxisUse_set = 0;



        //-------------------------------------
        // ユーザ設定 V1.84
        //-------------------------------------
        public int PULSE_s = 0;




        /// <summary>
        /// Index values 0 to 5 for the last dimension of PCL_SET_D, which picks one of the six
        /// setting values stored per row and slot.
        /// </summary>
        public int START_SPEED_s = 0 + 1;
        public int TOP_SPEED_s = 0 + 2;

        public int  UP_mSEC_s = 0 + 3;
        public int  DOWN_mSEC_s = 0 + 4;
        public int  PUSH_RPG_s = 0 + 5;
        /// <summary>
        /// Equals 6, the size of the last dimension of PCL_SET_D and PCL_SET_D_back. Loops over the
        /// settings should use this as their bound.
        /// </summary>
        public int  NumberOfSettings_s = 0 + 6;

        //-------------------------------------
        // ユーザ設定変数; V1.55
        //    1024,NumberOfSettings_s
        //-------------------------------------
        public uint[,,] PCL_SET_D = new uint[65536, 4, 6];

        //-------------------------------------
        // ユーザ設定変数; V1.55
        //    1024,NumberOfSettings_s
        //-------------------------------------
        public int[,] PTMODE = new int[65536, 4];
        /// <summary>
        /// Same [row, slot] shape as PTMODE. The same row index addresses all of these arrays
        /// together.
        /// </summary>
        public int[,] pulse_cw = new int[65536, 4];
        public int[,] OPMODE = new int[65536, 4];

        public bool RMV_CCW_MAX = false;
        /// <summary>
        /// One entry per pattern row, parallel to the other 65536-row arrays.
        /// </summary>
        public int []ErrorType = new int [65536];
       

        //-------------------------------------
        // 
        //-------------------------------------
        string[] LbelList = new string[65536];     
        /// <summary>
        /// Parallel to LbelList: the same index gives a label and its line.
        /// </summary>
        int[] LabelLine = new int[65536];
        //-------------------------------------
        // TAG/ROWのセットは、SetUpdateData 内で行われる       
          public int []AxisUse = new int[65536];
        /// <summary>
        /// Only two entries, unlike the 65536-row AxisUse above.
        /// </summary>
        public int[] LastAxisUse = new int[2];
        
 
        //-------------------------------------
        // 制限無し/6025/9032片側モータドライバ V1.73
        //-------------------------------------
        public int AcDcType = 0;

       
        //-------------------------------------
        // v1.55
        //-------------------------------------
        public  UInt16[] COMM_share = new UInt16[4];
          /// <summary>
          /// The _back arrays hold only 1024 rows, against 65536 in the arrays they mirror. Any
          /// copy into them must stop at 1024 rows.
          /// </summary>
          uint[,,] PCL_SET_D_back = new uint[1024, 4, 6];
        int[,] PTMODE_back = new int[1024, 4];
        int[,] pulse_cw_back = new int[1024, 4];
        int[,] OPMODE_back = new int[1024, 4];
        UInt16[,] COMM_back = new UInt16[1024, 4];

        string[] LABEL_S_back = new string[1024];
        string[] LABEL_J_back = new string[1024];
        public  string[] Comnt_back = new string[1024];
        public  bool[] Ignore_back = new bool[1024];
        public  int[] Debug_back = new int[1024];
        /// <summary>
        /// Mirrors PCL_REG_D for the first 1024 rows, keeping the same 4-by-15 inner shape.
        /// </summary>
        public  uint[,,] PCL_REG_D_back = new uint[1024, 4, 15];
        public  int[] ToolSel_back = new int[1024];
        bool PasteMenyuBack = false;
        int[] ErrorType_back = new int[1024];
        int[] AxisUse_back = new int[1024];




        //-------------------------------------
        // パターン文設定; V1.62
        //-------------------------------------
        public int PRMV_s = 0;          // 0 x モータ移動
        public int PRFL_s = 0 + 1;      //1 初速_LOW単一速度型 y モータ移動
        public int PRFH_s = 0 + 2;      // 2 初速_HIGH
        public int PRUR_s = 0 + 3;      // 3 任意加速
        public int PRDR_s = 0 + 4;      // 4 任意減速
        public int PRMG_s = 0 + 5;      // 5 任意錘
        public int PRDP_s = 0 + 6;      // 6 任意分周比
        public int PRMD_s = 0 + 7;      //7 モータ方向反転
        public int PRIP_s = 0 + 8;      //8 原点補正
        public int PRUS_s = 0 + 9;      //  9 台形一段速度変更
        public int PRDS_s = 0 + 10;     //やせ台形自動変更
        // 11 モードⅡ
        public int RENV1_s = 0 + 11;    //11 許可荒れ1 Reatct_t
        public int RENV2_s = 0 + 12;    //12 許可荒れ2 ATRatio
        public int RENV3_s = 0 + 13;    //13 許可荒れ3 RtTime
        public int Prmv_ps = 0 + 13;    //13 単一速度
        public int START_s = 0 + 14;    //14 スタート

        public int RENV4_s = 0 + 15;    //15 減速指定距離
        public int RENV5_s = 0 + 16;    //16 許可荒れ5 TUU1
        public int RENV6_s = 0 + 17;    //17 許可荒れ6 TUU2
        public int RENV7_s = 0 + 18;    //18 許可荒れ7 TUU3

        /// <summary>
        /// Equals 15, the size of the last dimension of PCL_REG_D, PCL_REG_PRE, PCL_REG_D_back and
        /// PCL_REG_D_sub.
        /// </summary>
        public int NumberOfRegTypes_s = 0 + 15;
        public int UsePatternMake_s = 0 + 8;  // V1.65
 
       


        //-------------------------------------
        // パターン文設定変数; V1.55
        //-------------------------------------
        public uint[,,] PCL_REG_D = new uint[65536, 4, 15];
        /// <summary>
        /// Holds one row of 15 register values, matching the inner dimension of PCL_REG_D.
        /// </summary>
        private  uint[] PCL_REG_PRE = new uint[15];
        /// <summary>
        /// Per-row, per-slot command words. With PCL_REG_D at 65536 × 4 × 15 uints (about 15.7 MB),
        /// these tables are allocated with every Form1 instance.
        /// </summary>
        public UInt16[,] COMM = new UInt16[65536, 4];

        public string[] LABEL_S = new string[65536];
        public string[] LABEL_J = new string[65536];
        public string[] Comnt = new string[65536];

        //-------------------------------------
        // チェック、バックアップ、ディバック用; V1.58
        //-------------------------------------
        public UInt16[,] COMMr = new UInt16[65536, 4];
        /// <summary>
        /// Counter that goes with COMMr, the checking and debug copy of COMM.
        /// </summary>
        public int COMMrCnt = 0;
        public bool DumyCom = false;

        public UInt16[,] OPMODEr = new UInt16[65536, 4];
        public bool []Ignore = new bool[65536];
        public int[] Debug = new int[65536];
        public int[] Debug_r = new int[65536];
        public int[] TAGr = new int[65536];
        public int[] ROWr = new int[65536];

        //-------------------------------------
        // レジスタ情報; v1.55
        //-------------------------------------
        UInt16[] REG = new UInt16[256];
        bool R_ZERO = true;
        bool R_OVER = false;
        /// <summary>
        /// One flag per pattern tag, with 65536 entries like the row arrays.
        /// </summary>
        bool[] UseTagNumber = new bool[65536];

        public int[] ToolSel = new int[65536];
        //-------------------------------------
        // レジスタ使用宣言用; V1.61
        //-------------------------------------
        public bool[] UseReg = new bool[256];

        int IniEnd = 0;


        /// <summary>
        /// Default file name until one is chosen.
        /// </summary>
        string ecf_name = "tmp.ecf";
        string hst_name = "";


        //-------------------------------------
        // 言語用文字列; V1.69
        //-------------------------------------
        string[,] Xmenu_str = new string[3, 5];
        /// <summary>
        /// The first dimension of each language table is the language index Lng, with 3 entries, as
        /// in mess_str[Lng, 100] and otger_str[Lng, 0]. Lng must therefore stay between 0 and 2.
        /// </summary>
        string[,] menu_str = new string[3, 55];
        public string[,] butt_str = new string[3, 11];
        string[,] Flow_str = new string[3, 3];
        public string[,] tool_str = new string[3, 5];

        string[,] prop_str = new string[3, 10];
        string[,] rpro_str = new string[3, 9];
        string[,] jpro_str = new string[3, 20];
        string[,] wpro_str = new string[3, 31];
        string[,] mpro_str = new string[3, 26];
        string[,] pepr_str = new string[3, 20];
        string[,] opro_str = new string[3, 2];
        /// <summary>
        /// Holds 176 message strings per language. FTDI_Open shows entry 100 when a device is not
        /// found.
        /// </summary>
        public string[,] mess_str = new string[3, 176];
        string[,] mess_sav = new string[3, 3];


        string[,] popm_str = new string[3, 11];
        /// <summary>
        /// Entry 0 becomes slot 0 of HardSetName, the first line the hardware-setting selector
        /// shows.
        /// </summary>
        public string[,] otger_str = new string[3, 3];

        string[,] ALng_str = new string[3, 20];

        /// <summary>
        /// Up to 20 languages can be listed. LanguageCounts starts at 2, so only the first two
        /// entries count at first.
        /// </summary>
        string[] Language = new string[20];
        string[] LanguageFile = new string[20];
        int LanguageCounts = 2;
        /// <summary>
        /// Label and button texts per language for Form3 and Form4.
        /// </summary>
        string[,] fm3_lb_str = new string[3, 6];
        string[,] fm3_bt_str = new string[3, 4];
        public string[,] fm4_lb_str = new string[3, 3];
        public string[,] fm4_bt_str = new string[3, 2];

        int ExeNumber = 12;

        //-------------------------------------
        // 行と色の対比用; V1.69
        //-------------------------------------
        int RowWorks = -1;
        int RowPre = -1;

        int Tick = -1;
        /// <summary>
        /// The cursors stay null here and are assigned elsewhere before use.
        /// </summary>
        System.Windows.Forms.Cursor CR_REG = null;
        System.Windows.Forms.Cursor CR_PAT = null;
        System.Windows.Forms.Cursor CR_JMP = null;
        System.Windows.Forms.Cursor CR_WAT = null;
        System.Windows.Forms.Cursor CR_OTH = null;
        int cusel = 0;

        int DragMode = 0;

        int dg_mouse = 0;
        int MousePT = -1;
        int MousePF = -1;
        int RowIndexSub = 0;
        int RowIndexWork_MultipleST = -1;
        int RowIndexWork_MultipleSP = -1;
        int RowIndexWork_MultipleSP_pre = -1;
        int BackCnt = 0;
        int SelRow = -1;
        public int SelTag = -1;
        int NextSelTag = -1;
        int OldSelTag = -1;
        public int BeforeSelTag = -1;
        int NowNomber = -1;
        int RowWk = -1;
        int PreRowWk = -1;
        int BreakRow = -10;
        bool NextStepActive = true;
        bool ForceEnd = false;
        int LasPreRowWk = -1;
        Color PreCol = Color.Gold;
        Color Col = Color.Gold;
        bool NotComFlag = false;
        bool RunFlowLast = false;
        public bool ProFlag = false;
        bool SetFlag = false;
        bool KeyCancel = false;
        public Font d_font = new Font("MS UI Gothic", 9f);
        int MouseFlag = 0;

        string PclFileName = "";

        //-------------------------------------
        // V1.71
        //-------------------------------------
        bool LoadNow = false;
        bool LoadAnalysis = false;
        bool NoAnimation = false;   // V1.71-109

       

        bool  hst_read = false;

        int Anime_Marker_Del = 12;
        int Anime_Sep_Del = 6;
        int Anime_Marker_Add = 12;
        int Anime_Sep_Add = 6;



        //-----------------------------------------------
        //フラグ V1.74
        //-----------------------------------------------
        public     int PreRegStatus = 0;
        /// <summary>
        /// In FTDI_Open, an I2C-named entry gets bus type 1 only when Ver parses below 2.0 and this
        /// is false.
        /// </summary>
        public     bool FS_Version = false;
        public bool AM_Version = false;
        /// <summary>
        /// Enables the Wi-Fi fallback in FTDI_Open when the FTDI open fails.
        /// </summary>
        public bool Wifi_Version = false; 
        public bool CorrectCalculationError = false;

        /// <summary>
        /// Set to "I2C", it overrides whatever bus type FTDI_Open picked from the hardware name
        /// with 1, on both the scan path and the explicit path.
        /// </summary>
        public string SpecialBus = "SPI";

        
//-----------------------------------------------
//ハードごとの設定 V1.75
//-----------------------------------------------
        private string HardWareName = "";
        private int defaultFlag = 0;
        /// <summary>
        /// These are parallel tables with up to 50 hardware entries; the first HardCnt entries are
        /// filled. FTDI_Open reads HARD_NAME, PRODUCT_NAME, OBROVIK_AX and OBROVIK_INI at the same
        /// index, so all of them must be filled together.
        /// </summary>
        public  string[] HARD_NAME = new string[50];
        public  string[] OBROVIK_EXE = new string[50];
        public  string[] OBROVIK_INI = new string[50];
        public  string[] PRODUCT_NAME = new string[50];
        public  string[] OBROVIK_AX = new string [50];
        public  bool[] CPU_ON = new bool[50];
        public int[] FUNCTION = new int[50];
        public double[] SystemClock = new double[50];
        /// <summary>
        /// Up to 100 messages. FTDI_Open resets MessCnts to 0 after a successful open.
        /// </summary>
        public  string[] MessStr = new string[100];
         public  int MessCnts = 0;

        /// <summary>
        /// Index of the opened entry in the hardware tables, or -1. FTDI_Open sets it on a
        /// successful open and copies it to cb_SelHardWare.SelectedIndex.
        /// </summary>
        public int HardNum = -1;
        public  int HardCnt = 0;

        bool Refresh_Flow = false;
        /// <summary>
        /// WaitCom, WaitCounts, ThreadRunning and NoHighlight together decide the throttling in
        /// CheckWindowsEvent.
        /// </summary>
        int WaitCom = 0;
        int WaitCounts = 0;
        public bool ThreadRunning = false;
        public bool ThreadRunningStatus = false;
        public bool ThreadLoop = true;
        bool NoHighlight = false;
        public bool PreRegFlag = false;
        public bool AloneExe = false;

        /// <summary>
        /// These three tables share an index, with room for 500 entries.
        /// </summary>
        public string[] LimitName = new string[500];
        public int[] LimitPps = new int[500];
        public int[] LimiLow = new int[500];
        string LNsel = "";
        public int LPsel = 99999999;
        public int LLsel = 99999999;
        int CntSel = 0;
        public string LNselDefo_s = "制限は指定しない";
        public string LNselDefo_jp = "制限は指定しない";
        /// <summary>
        /// Slot 0 holds the label text. Slots 1 to HardSetNameCnt hold full .ini paths, and there
        /// is room for 500 slots.
        /// </summary>
        public string[] HardSetName = new string[500];
        public int HardSetNameCnt = 0;

        string LabelChange = "";
        int changeImage_pb1_cansel = 0;
        int ImgSelPre = -1;
        int TimerPre = -1;


        /// <summary>
        /// Rewrites CpTo as a four-device hardware .ini built from the base file CpFrom. Per-device
        /// sections and rename-port lines already in CpTo are kept, except for the device selected
        /// in cb_DevSelNum. That device, and any device without a saved section, gets the base
        /// file's lines. Both files are in shift_jis.
        /// </summary>
        private void MakeHardSettingFile(string CpFrom, string CpTo)
        {
            // Saved rename-port lines: 4 devices with up to 32 lines each.
            string[,] RenameNames = new string[4, 32];
            bool flag = false;
            int[] rncnts = new int[4];
            // Rows 0 to 3 hold the saved section of each device, and row 4 holds the base file.
            // The "x" put in rows 0 to 3 marks a device whose section was never found in CpTo.
            string[,] IniBuff = new string[5, MAX_LIMT];
            IniBuff[0, 0] = "x";
            IniBuff[1, 0] = "x";
            IniBuff[2, 0] = "x";
            IniBuff[3, 0] = "x";
            int num = 0; ;
            // Line counts per IniBuff row. Entry 4 counts base-file lines.
            int[] FileRowCnrs = new int[5];

            StreamReader sr1 ;
            sr1 = new StreamReader(CpFrom, System.Text.Encoding.GetEncoding("shift_jis"));
            string getstr;
            while ((getstr = sr1.ReadLine()) != null)
            {
                // Every line of the base file goes into row 4 unchanged.
                IniBuff[4, FileRowCnrs[4]++] = getstr;
            }
            sr1.Close();
            sr1.Dispose();



            if (File.Exists(CpTo))
            {
                sr1 = new StreamReader(CpTo, System.Text.Encoding.GetEncoding("shift_jis"));

                while ((getstr = sr1.ReadLine()) != null)
                {
                    // Parses the header written below. "# Device selection number " is 26
                    // characters long, so character 26 is the digit; for example "# Device
                    // selection number 2" gives num 2. A non-digit falls back to device 0.
                    if (getstr.Contains("Device selection number"))
                    {
                        string getstr2 = "";

                        getstr2 += getstr[26];
                        if (int.TryParse(getstr2, out num) == false)
                        {
                            num = 0;
                        }
                        // Resetting the count drops any lines stored for this device before its
                        // header. That includes the file's opening comment block, which lands in
                        // row 0 before the first section.
                        FileRowCnrs[num] = 0;
                        // Skips the asterisk line that closes the section header.
                        sr1.ReadLine();
                        flag = false;
                    }
                    else if (getstr.Contains("rename por"))
                    {
                        // The "##########" line before "# rename port" was already stored as
                        // content. Stepping the count back removes it, so it is not written twice.
                        FileRowCnrs[num]--;
                        flag = true;
                    }
                    else
                    {
                        if (flag == false)
                        {
                            // Lines with the asterisk border are skipped. The border is rewritten
                            // fresh for every section.
                            if (getstr.Contains("#**************") == false)
                            {
                                IniBuff[num, FileRowCnrs[num]++] = getstr;
                            }
                        }
                        else if (getstr.Contains("#**************") == false)
                        {
                            RenameNames[num, rncnts[num]++] = getstr;
                            // At most 32 rename lines are kept per device. Once the limit is
                            // reached, each further line overwrites slot 31.
                            if (rncnts[num] > 31)
                            {
                                rncnts[num] = 31;
                            }
                        }
                    }
                }
                sr1.Close();
                sr1.Dispose();
            }

            // The file is read and rewritten in shift_jis, so round trips keep the Japanese text.
            StreamWriter sw1 = new StreamWriter(CpTo, false, System.Text.Encoding.GetEncoding("shift_jis"));

            //現在日時を得る
            DateTime dt = DateTime.Now;
            // The fixed header is rewritten every time. Only the section and rename blocks below
            // carry data over from the old file.
            sw1.WriteLine("##############################################################################");
            sw1.WriteLine("#");
            sw1.WriteLine("#  Motion Pattern Builder   ( Hardware setting )");
            sw1.WriteLine("#    Version       : " + MakeVersion() + " (" + date + ")");
            sw1.WriteLine("#    Ini file name : " + Path.GetFileName(CpTo));
            sw1.WriteLine("#    Creation date : " + dt.ToString());
            sw1.WriteLine("#");
            sw1.WriteLine("#  Example Motion Devices Co., Ltd.");
            sw1.WriteLine("#");
            sw1.WriteLine("##############################################################################");
            sw1.WriteLine("#");

            int ax;
            for (int i = 0; i < 4; i++)
            {
                // Uses the base content (row 4) when the device had no saved section or is the one
                // currently selected. Otherwise its own saved lines are kept.
                if ((IniBuff[i, 0] == "x") || (cb_DevSelNum.SelectedIndex == i))
                {
                    // 便宜上入れた、デバイス番号0のユーザ個別設定が無し箇所
                    // デバイス番号がセレクトボタンのセレクト番号箇所
                    // IniBuff[4,] 内の内容が"0" と同内容になる
                    ax = 4;
                }
                else
                {
                    ax = i;
                }

                sw1.WriteLine("#**************************************************************************");
                sw1.WriteLine("# Device selection number " + (i).ToString());
                sw1.WriteLine("#**************************************************************************");
                // Writes the section body from the chosen IniBuff row.
                for (int j = 0; j < FileRowCnrs[ax]; j++)
                {
                    sw1.WriteLine(IniBuff[ax, j]);
                }

                sw1.WriteLine("##########################################");
                sw1.WriteLine("# rename port");
                int k = 0;
                // Saved rename lines are written back for device i, regardless of which row
                // supplied the section body.
                for (k = 0; k < rncnts[i]; k++)
                {
                    sw1.WriteLine(RenameNames[i,k]);
                }
                // Pads the block with "-" up to 16 lines. For example, 5 saved names are followed
                // by 11 dashes. With 16 or more names, nothing is added.
                for(int j = k;j<16;j++) { 
                    sw1.WriteLine("-");
                }

            }

            sw1.Close();
            sw1.Dispose();

        }

        /// <summary>
        /// HardSetDir is the executable name without its extension, and the folder searched is
        /// CurDir\OBROVIK\&lt;that name&gt;. Type 0 loads an existing .ini; any other type creates a
        /// new one from the base file.
        /// </summary>
        private void Select_Get_HardSetting(string HardSetDir, int type)
        {
            string getstr = "";
            int indexType = 2;
            //
            // HardSetDirパラメータは、実行ファイル名から拡張子を取ったもので渡される
            // OBROVIK フォルダ内の内容も、実行ファイル名から拡張子を取ったもの。大幅には変わらない、
            // 
            if (type > 9)
            {
                // A type of 10 or more picks indexType 4 for the selector and is reduced by 10.
                // For example, 10 becomes load mode 0 with indexType 4, and 11 becomes create mode
                // 1.
                indexType = 4;
                type -= 10;
            }
            // The folder is <CurDir>\OBROVIK\<name>, and the base file <name>.ini sits next to
            // that folder, not inside it.
            HardSetDir = CurDir + "\\OBROVIK\\" + HardSetDir;
            if (Directory.Exists(HardSetDir) == false)
            {
                // Only create mode 1 makes a missing folder. Any other type returns at once,
                // leaving the menu text and SetTargetObrovik as they were.
                if (type == 1)
                {
                    //basefileの中と，basefileは実行ファイル名から拡張子を取ったもの
                    Directory.CreateDirectory(HardSetDir);
                }
                else
                {
                    return;
                }
            }
            else
            {
                // nameList2 を作るのは、ファイルが存在した場合
                DirectoryInfo hDir = new DirectoryInfo(HardSetDir);
                //↓検索条件のドットのうしろにワイルドカードをつけるとすべての.iniファイルが取得できる。
                FileInfo[] hFiles = hDir.GetFiles("*.ini", SearchOption.AllDirectories);
                // The list is rebuilt from scratch. The pre-increment leaves slot 0 free for the
                // label, so files land in slots 1 to n.
                HardSetNameCnt = 0;
                foreach (FileInfo hF in hFiles)
                {
                    HardSetName[++HardSetNameCnt] = hF.FullName;
                }
            }

            // Load mode: offers the existing .ini files through the selector.
            if (type == 0)
            {
                //base
                HardSetName[0] = otger_str[Lng, 0];

                // With no .ini files found, the selector is not shown and the menu falls back to
                // the default label.
                if (HardSetNameCnt > 0)
                {
                    // The count grows by one to include the label in slot 0, so the selector sees
                    // n + 1 entries.
                    HardSetNameCnt++;
                    Form3_Show(indexType, 5, 0);


                    // A selection of 0 is the label slot, not a file, so only values above 0 load
                    // anything.
                    if (hLimtSel.HardSelected > 0)
                    {
                        LoadHarhIni(HardSetName[hLimtSel.HardSelected]);
                        SetTargetObrovik = true;

                        getstr = Path.GetFileNameWithoutExtension(HardSetName[hLimtSel.HardSelected]);
                    }
                }

            }
            else
            {
                //それ以外
                HardSetNameCnt++;
                // Create mode shows the selector with different arguments. The new file name comes
                // back in hLimtSel.addStr.
                Form3_Show(3, 4, 1);

                // v.2.4
                if (hLimtSel.HardSelected > 0)
                {
                    //実行ファイルがついた、**.iniファイルを<basefile>.ini からコピーする
                    string baseObrovik = HardSetDir + ".ini";
                    // For example, with addStr "A" and folder <CurDir>\OBROVIK\X, the base is
                    // <CurDir>\OBROVIK\X.ini and the new file is <CurDir>\OBROVIK\X\A.ini.
                    // MakeHardSettingFile merges into the new file if it already exists.
                    string newObrovik = HardSetDir + "\\" + hLimtSel.addStr + ".ini";

                    MakeHardSettingFile(baseObrovik, newObrovik);
                    SetTargetObrovik = true;
                    getstr = hLimtSel.addStr;
                }
            }

            // When nothing was loaded or created, the menu shows the default text and the target
            // flag is cleared.
            if (getstr == "")
            {
                getstr =   "デフォルト";
                SetTargetObrovik = false;
            }

            // A selection below -1 leaves the menu text unchanged.
            if (hLimtSel != null && hLimtSel.HardSelected >= -1)
            {
                obrovik_menu.Text = getstr;
            }
        }

        void AddRenameInfomation(string filename)
        {
            // Opened in append mode, so each call adds another rename-port block at the end of the
            // file.
            StreamWriter sw1 = new StreamWriter(filename, true, System.Text.Encoding.GetEncoding("shift_jis"));
            sw1.WriteLine("##########################################");
            sw1.WriteLine("# rename port");
            AddRenameInfomation_sub(sw1);
            sw1.Close();
            sw1.Dispose();
        }


        void AddRenameInfomation_sub(StreamWriter writer)
        {

            string getstr;

            // Writes one line per axis and port, axis by axis. For example, 2 axes with 3 ports
            // give 6 lines: ports 0 to 2 of axis 0, then of axis 1.
            for (int i = 0; i < hPulGen.AxisConts; i++)
            {
                for (int j = 0; j < hPulGen.PortConts; j++)
                {
                    getstr = hPulGen.SignalReName[i, j];
                    // An empty name is written as "-", the same placeholder MakeHardSettingFile
                    // uses for padding.
                    if (getstr == "")
                    {
                        getstr = "-";
                    }
                    writer.WriteLine(getstr);
                }
            }
        }

        /// <summary>
        /// Opens the motion hardware and returns 7 on success or 6 on failure. The loop retries
        /// only through its continue statements: rescanning the next hardware entry when a check
        /// fails, or going back to the Wi-Fi search. Every other path returns after one pass. On
        /// success it also loads the hardware .ini and initialises hPulGen.
        /// </summary>
        private int FTDI_Open()
        {
            FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;
            int ret;
            int busType = 0;
            DeviceType = -1;
            int searchStart = 0;
            int wifiRetry = 999;
            bool skipOpen = false;
            bool skipToWifi = false;

            // Stage 11 skips opening altogether: the BLE path is treated as already open with bus
            // type 100 and goes straight to the checks.
            if (BLE_Stage == 11)
            {
                if (!clsBLE.isBleFind)
                {
                    hPulGen.BusType = 100;
                    clsBLE.isBleFind = true;
                }
                ftStatus = FTDI.FT_STATUS.FT_OK;
                busType = 100;
                skipOpen = true;
            }

            while (true)
            {
                if (!skipOpen)
                {
                    if (!skipToWifi)
                    {
                        // Scan path: tries each entry from searchStart onward and stops at the
                        // first that opens.
                        if (FtdiOpenExStr == "")
                        {
                            for (int i = searchStart; i < HardCnt; i++)
                            {
                                busType = 0;
                                // Order matters: the first matching substring decides the bus
                                // type. For example, a name containing both an I2C tag and a later
                                // tag gets the I2C result, even when that result is 0.
                                if (HARD_NAME[i].Contains("I2C"))
                                {
                                    // Ver is parsed as a number here. A Ver that does not parse as
                                    // a double throws.
                                    if (double.Parse(Ver) < 2.0 && !FS_Version)
                                    {
                                        busType = 1;
                                    }
                                }
                                else if (HARD_NAME[i].Contains("PCL6045BL_PPC"))
                                {
                                    busType = 20;
                                }
                                else if (HARD_NAME[i].Contains("PCL6025B_PPC"))
                                {
                                    busType = 21;
                                }
                                else if (HARD_NAME[i].Contains("PCL6046_PPC"))
                                {
                                    busType = 30;
                                }
                                else if (HARD_NAME[i].Contains("_Pichi Convert"))
                                {
                                    busType = 0;
                                }
                                else if (HARD_NAME[i].Contains("FMC32"))
                                {
                                    busType = 10;
                                }
                                else if (HARD_NAME[i].Contains("FMCC32"))
                                {
                                    busType = 10;
                                }
                                else if (HARD_NAME[i].Contains(BRILANIX_CustomOrder))
                                {
                                    busType = 100;
                                }
                                // This override comes after the name checks, so it always wins.
                                if (SpecialBus == "I2C")
                                {
                                    busType = 1;
                                }
                                // The product string is opened with the chosen bus type. On
                                // success, searchStart moves past this entry, so a later rescan
                                // continues from the next one.
                                ftStatus = hFTDI.LSI_Open(PRODUCT_NAME[i], busType);
                                if (ftStatus == FTDI.FT_STATUS.FT_OK)
                                {
                                    HardNum = i;
                                    searchStart = HardNum + 1;
                                    SetFileOn = 0;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Explicit path: setting searchStart to HardCnt stops the rescan
                            // branches below from retrying.
                            searchStart = HardCnt;
                            if (OpenHardName.Contains("I2C"))
                            {
                                if (double.Parse(Ver) < 2.0 && !FS_Version)
                                {
                                    busType = 1;
                                }
                            }
                            else if (OpenHardName.Contains("PCL6045BL_PPC"))
                            {
                                busType = 20;
                            }
                            else if (OpenHardName.Contains("PCL6025B_PPC"))
                            {
                                busType = 21;
                            }
                            else if (OpenHardName.Contains("PCL6046_PPC"))
                            {
                                busType = 30;
                            }
                            else if (OpenHardName.Contains("_Pichi Convert"))
                            {
                                busType = 0;
                            }
                            else if (OpenHardName.Contains("FMC32"))
                            {
                                busType = 10;
                            }
                            else if (OpenHardName.Contains("PCD2112"))
                            {
                                busType = 0;
                            }
                            else if (OpenHardName.Contains(BRILANIX_CustomOrder))
                            {
                                busType = 100;
                            }
                            if (SpecialBus == "I2C")
                            {
                                busType = 1;
                            }
                            ftStatus = hFTDI.LSI_Open(FtdiOpenExStr, busType);
                        }
                    }
                    // skipToWifi lasts for one pass only.
                    skipToWifi = false;

                    // Wi-Fi fallback after a failed open. It starts from the current entry if that
                    // entry is a Wi-Fi one, and in that case arms wifiRetry for the retry check
                    // near the end.
                    if (ftStatus != FTDI.FT_STATUS.FT_OK && Wifi_Version)
                    {
                        int wifiStartNum = 0;
                        if (HardNum > -1)
                        {
                            if (HARD_NAME[HardNum].Contains("Wifi"))
                            {
                                wifiStartNum = HardNum;
                                wifiRetry = 0;
                            }
                        }
                        bool wifiEnd = false;
                        for (int i = wifiStartNum; i < HardCnt; i++)
                        {
                            if (HARD_NAME[i].Contains("Wifi"))
                            {
                                int researchCnt = 0;
                                while (true)
                                {
                                    hFTDI.SetProfile = PRODUCT_NAME[i];
                                    // SerachWifi's return code selects the branch below: 0 found,
                                    // -20 profile missing, -10 no Wi-Fi, -30 target not found, 1
                                    // null.
                                    ret = SerachWifi(hFTDI.SetProfile);
                                    if (ret == 0)
                                    {
                                        string targetIp = WifiAddress;
                                        HardNum = i;
                                        ftStatus = FTDI.FT_STATUS.FT_OK;
                                        FTDI_on = true;
                                        // The board is reached over UDP with local port 49153 and
                                        // remote port 49152 at the address set in MP_Builder.ini.
                                        // Connect is tried up to 10 times before the open fails.
                                        hFTDI.Wifi_udp = new UdpClient(49153);
                                        // Each failed Connect is retried at once with no delay.
                                        // The tenth failure marks the device as not found.
                                        int connectCnt = 0;
                                        while (true)
                                        {
                                            try
                                            {
                                                hFTDI.Wifi_udp.Connect(targetIp, 49152);
                                            }
                                            catch
                                            {
                                                connectCnt++;
                                                if (connectCnt < 10)
                                                {
                                                    continue;
                                                }
                                                ftStatus = FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND;
                                            }
                                            break;
                                        }
                                        // Any result from the found case ends the Wi-Fi search,
                                        // including a connect failure.
                                        wifiEnd = true;
                                        break;
                                    }
                                    if (ret == -20)
                                    {
                                        string mes = hFTDI.SetProfile + " という名前のネットはありますが、プロファイルが作成されていません。\n\n";
                                        mes = mes + "手動で " + hFTDI.SetProfile + " に接続してください。";
                                        MessageBox.Show(mes, "Error");
                                        wifiEnd = true;
                                        break;
                                    }
                                    // After -10 or 1 the message is shown and the search moves on
                                    // to the next Wi-Fi entry.
                                    if (ret == -10)
                                    {
                                        MessageBox.Show("Wi-Fi機能が無い、もしくは取得に失敗", "Error");
                                    }
                                    else if (ret == -30)
                                    {
                                        // For -30 the user is asked only once per entry. Yes
                                        // repeats the search, and a second -30 moves on.
                                        if (researchCnt == 0)
                                        {
                                            researchCnt++;
                                            DialogResult result = MessageBox.Show("ターゲットが見つかりません。\n\n電源投入、またはリセットした後に再検索しますか？。", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                            if (result == DialogResult.Yes)
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else if (ret == 1)
                                    {
                                        MessageBox.Show("null", "Error");
                                    }
                                    break;
                                }
                                if (wifiEnd)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else if (ftStatus != FTDI.FT_STATUS.FT_OK && busType == 100)
                    {
                        if (BLE_Stage == 0)
                        {
                            clsBLE.StartBle();
                        }
                        BLE_Stage = 5;
                    }
                }
                skipOpen = false;

                // Runs on both success and failure, so hPulGen.BusType and the combo box always
                // show the last entry tried.
                hPulGen.BusType = busType;
                cb_SelHardWare.SelectedIndex = HardNum;
                hPulGen.SelAxis = 0;
                if (ftStatus == FTDI.FT_STATUS.FT_OK)
                {
                    // FTDI-type buses are checked with CheckHard. The BLE bus instead reads a type
                    // and lets SelectDeviceType decide the status.
                    if (busType != 100)
                    {
                        hPulGen.CheckHard(ref ftStatus);
                    }
                    else
                    {
                        int hardType = hPulGen.CheckHardType();
                        ftStatus = SelectDeviceType(hardType);
                    }
                    if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    {
                        // For this group of generic product names, a failed check rescans from the
                        // next entry while entries remain.
                        if (PRODUCT_NAME[HardNum].Contains("Dual RS232-HS") || PRODUCT_NAME[HardNum].Contains("Dual RS232 A") || PRODUCT_NAME[HardNum].Contains("Dual RS232 B") || PRODUCT_NAME[HardNum].Contains("PSPC4-USER-EV") || PRODUCT_NAME[HardNum].Contains("PSPC4-EXTERNAL") || PRODUCT_NAME[HardNum].Contains("NPM PichConvert SPI"))
                        {
                            if (searchStart < HardCnt)
                            {
                                FTDI_Close();
                                FtdiOpenExStr = "";
                                continue;
                            }
                        }
                        else if (PRODUCT_NAME[HardNum].Contains("NPM simple unit B"))
                        {
                            // A not-found status on this product hides the general-purpose form,
                            // clears HardNum and reports the error. An invalid-parameter status
                            // rescans instead.
                            if (ftStatus == FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND)
                            {
                                if (hGeneralPurpose != null)
                                {
                                    hGeneralPurpose.Visible = false;
                                    HardNum = -1;
                                }
                                MessageBox.Show(mess_str[Lng, 100], "Error !!!");
                            }
                            else if (ftStatus == FTDI.FT_STATUS.FT_INVALID_PARAMETER)
                            {
                                if (searchStart < HardCnt)
                                {
                                    FTDI_Close();
                                    FtdiOpenExStr = "";
                                    continue;
                                }
                            }
                        }
                    }
                }

                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    // An EEPROM read failure after a Wi-Fi connect closes the UDP client and goes
                    // back to the Wi-Fi search without rescanning the FTDI entries.
                    if (ftStatus == FTDI.FT_STATUS.FT_EEPROM_READ_FAILED && wifiRetry == 0)
                    {
                        wifiRetry++;
                        hFTDI.Wifi_udp.Close();
                        skipToWifi = true;
                        continue;
                    }
                    // Failure: the device is closed, the explicit target is cleared so the next
                    // call scans, and 6 is returned.
                    FTDI_Close();
                    FTDI_on = false;
                    FtdiOpenExStr = "";
                    ret = 6;
                    OnDevice = false;
                }
                else
                {
                    // The axis count comes from the OBROVIK_AX text for the chosen entry; text that is
                    // not a number throws here.
                    hPulGen.AxisConts = int.Parse(OBROVIK_AX[HardNum]);
                    // The hardware .ini folder name comes from the entry's OBROVIK_INI file name.
                    // Entries with the custom-order name use SettingIniSpl instead.
                    string iniName = Path.GetFileNameWithoutExtension(OBROVIK_INI[HardNum]);
                    if (HARD_NAME[HardNum].Contains("よせる君"))
                    {
                        iniName = Path.GetFileNameWithoutExtension(SettingIniSpl);
                    }
                    // The setting selector is offered only when SetFileOn is 0. The scan path
                    // resets it to 0 on a successful open; the explicit path does not.
                    if (SetFileOn == 0)
                    {
                        Select_Get_HardSetting(iniName, 0);
                    }
                    FTDI_on = true;
                    ret = 7;
                    OnDevice = true;
                    MessCnts = 0;
                    hPulGen.InitAxis = 15;
                    hPulGen.InitPulseGenelator(1);
                    // The hardware choice is locked once a device is open.
                    cb_SelHardWare.Enabled = false;
                }
                return ret;
            }
        }



        //-----------------------------------------------
        //トレランス V1.84
        //-----------------------------------------------
        public int ToleranceValue = 0;
        /// <summary>
        /// Default value of 5000 for AnalysisPositioning.
        /// </summary>
        public UInt32 AnalysisPositioning = 5000;

        bool LogReport = false;

        public bool OrgAnalysisFlag = false;
        public UInt16[] zan = new UInt16[4];
        public UInt16[] gen = new UInt16[4];
        public int OrgAnaAxis = 0;
        public int OrgAnaAxis2 = 0;
        public int OrgAnaAxis2p = 0;

        public int OrgNum = 0;
        public int ErrOrgNum = 0;
        int Pre_seltag = 0;

        public int OrgTimeUp_ms = 10000;
        /// <summary>
        /// Time-up choices in milliseconds. The default OrgTimeUp_ms of 10000 is entry 6 of this
        /// list.
        /// </summary>
        public int[] TimeUpList = { 0, 5000, 6000, 7000, 8000, 9000, 10000, 15000, 20000, 25000 };

        public byte[] PortComRst = new byte[4];
        public byte[] PortComSet = new byte[4];

        /// <summary>
        /// Has 50 rows of 4 bytes each, the same 50-entry count as the hardware tables.
        /// </summary>
        public byte[,] PortComRst_PSPC4 = new byte[50, 4];
        public byte[,] PortComSet_PSPC4 = new byte[50, 4];

        public byte[,] PortComRst_PSPC4_Ex = new byte[50, 4];
        public byte[,] PortComSet_PSPC4_Ex = new byte[50, 4];

        public bool PortOutputChangeFlag = false;
        public bool PortChangeFirst = false;




        public int WaitCnts = 0;
        int WaitNow = 0;
        /// <summary>
        /// StTime, CommLoopWait, ComType, WaitType and PortStatWait share one index of up to 50
        /// waits. WaitCnts and WaitNow count and step through them.
        /// </summary>
        uint[,] StTime = new uint[50, 2];

        int[] CommLoopWait = new int[50];
        byte[] ComType = new byte[50];
        byte[] WaitType = new byte[50];

        UInt16[] PortStatWait = new UInt16[50];


        public int WaitCntsEx = 0;
        public int WaitNowEx = 0;
        public int PureWaitOnly = 0;
        /// <summary>
        /// These Ex arrays form a second set of 50-entry wait tables, shaped like the ones above.
        /// </summary>
        public uint[,] StTimeEx = new uint[50, 2];

        public int[] CommLoopWaitEx = new int[50];

        public byte[] ComTypeEx = new byte[50];
        public byte[] WaitTypeEx = new byte[50];
        public UInt16[] PortStatWaitEx = new UInt16[50];
        public bool PositionMove = false;
        public int WaitRow = -1;

        public Stopwatch ssw = new Stopwatch();


        //-----------------------------------------------
        //インチングの変数 V1.84
        //-----------------------------------------------
        public bool[] UseDevNo = new bool[4];
        /// <summary>
        /// Per-device inching defaults, one entry for each of the four UseDevNo devices.
        /// </summary>
        public int[] InchingStep = { 1, 1, 1, 1 };
        public int[] InchingSpeed = { 100, 100, 100, 100 };

        public int OtherProducts = 0;
        public bool Wifi_on = false;

        public int WifiStart = -1;
        public int StartFrowWifi = 0;
        public byte BreakWifi = 0;
        public bool BreakNow = false;
        public int WifiVer = -10;

        public int BlueStart = -1;
        /// <summary>
        /// FTDI_Open treats 0 as not started and 11 as skip opening, and sets 5 after starting the
        /// BLE scan.
        /// </summary>
        public int BLE_Stage = 0;

        /// <summary>
        /// A hardware name containing this text gets bus type 100 in both FTDI_Open paths.
        /// </summary>
        string BRILANIX_CustomOrder = "よせる君";

        public int RegChangeNum = -1;
        public int RegChangeValue = 0;
        public int OrgAnaNum = -1;
        public int OrgAnaValue = 0;

        public int OrgChkPoint = 0;
        public int OrgChkPoint_Pre = 0;
        public int OrgChkJk = 0;
        public bool[] OrgChkJkUse = { false, false, false,false };

 public string BLE_name = "";

        public string SettingExeSpl = "";
        public string SettingAxSpl = "";
        /// <summary>
        /// Used in place of OBROVIK_INI to name the hardware .ini folder for the custom-order
        /// entry.
        /// </summary>
        public string SettingIniSpl = "";

        public bool BleDebug = false;
        public bool BleDebugModeChange = false;



        //-----------------------------------------------
        //インチングの変数 V1.87
        //-----------------------------------------------

        bool LogWriterF = false;
        bool ForcedExe = false;
        bool Log4ExcelWriterF = false;
        int LogFileCounts = 0;
        int LogRowMax = 0;






        //-----------------------------------------------
        // 複数運転用に追加する変数 v1.88
        //-----------------------------------------------
        private bool[] UseTagNumberSub = new bool[65536];
        public int UseAxisInfoSub = 1;              // いくつの軸が使われているのか
        /// <summary>
        /// Equals 100, the first dimension of the block tables below.
        /// </summary>
        public int MaxBlockNumbers = 100;

        public int[,] InBlockCnt = new int[100, 4];
        private bool[] UseBlockNumber = new bool[100];
        public int[] UseAxis_D = new int[100];
        public int[] UseAxisInfo_D = new int[100];     // いくつの軸が使われているのか
        public int[] MaxTime_D = new int[100];

        /// <summary>
        /// At 100 × 4 × 256 × 2 ints this is 204,800 values, about 0.8 MB. PCL_REG_D_sub, at 100 ×
        /// 256 × 4 × 15, holds 1,536,000 uints, about 6 MB.
        /// </summary>
        public int[,,,] PointValue = new int[100,4,256,2];
        public UInt32[,,,] PCL_REG_D_sub = new UInt32[100, 256, 4, 15];
        public int[] PCL_REG_D_cnt = new int[100];


        /// <summary>
        /// Holds up to 256 entries per block, matching the 256 in PCL_REG_D_sub.
        /// </summary>
        public int[,] AxisUse_sub = new int[100, 256];

        //-----------------------------------------------
        // ブロック解析用の変数 v1.88
        //-----------------------------------------------
        public int[,] InBlockCnt_back = new int[1024, 4];
        public int[] UseAxis_D_back = new int[1024];
        public int[] UseAxisInfo_D_back = new int[1024];     // いくつの軸が使われているのか
        public int[] MaxTime_D_back = new int[1024];
        /// <summary>
        /// At 1024 × 4 × 256 × 2 ints this is 2,097,152 values, about 8 MB, allocated with every
        /// form.
        /// </summary>
        public int[,,,] PointValue_back = new int[1024, 4, 256, 2];

        public int[] StPulse = new int[4];
        /// <summary>
        /// Per-slot defaults of 250 and 1000 for four slots.
        /// </summary>
        public int[] MxPulse = { 250, 250, 250, 250 };
        public int[] MxPps = { 1000, 1000, 1000, 1000 };


        bool MultipleOperationsAlone = false;
        public bool OneSetExeFirst = true;
        int ProcessID = 0;
        int BuffNum = 0;

        bool LabelView = false;

        int CripBack = -1;
        public string OpModeStr = "";

        #region Test_
        //-----------------------------------------------
        // ブロック解析用の変数 v1.99
        //-----------------------------------------------

        public  bool PendingStart = true;
    public int TstC = 0;


        public int demon = 0;





        #endregion









        /// <summary>
        /// An 8192-byte buffer. DataPoint is the position index that goes with it.
        /// </summary>
        public  byte[] REG_DS = new byte[8192];
        public int DataPoint = 0;

        /// <summary>
        /// The designer's component container. It stays null unless designer code assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;



    }
}
