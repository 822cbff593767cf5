/*
 * Reads a hardware settings file and a flow file for four axes, checks the flow, and writes the
 * resulting register writes as C array text. LoadHstFile fills the per-axis c_* registers and
 * DevSelNumNow, then copies the registers into the all_* slot for its file number. LoadPclFile
 * parses numbered flow steps into the per-step arrays through a line-driven state machine.
 * Flow_ErrorCheck validates labels and branches, stores resolved branch targets in COMM[i,3], and
 * calls CulcRegs for each used axis, which overwrites the PCL_REG_D values read from the file;
 * SaveFile and FlChangeCheck read PCL_REG_D, so they see derived values only after that check has
 * run. SaveFile records each emitted array name in FuncN, FuncC and FuncID, which the two
 * definition writers later turn into table rows, and every stage reports problems to a
 * StreamWriter and counts them in Form1's SampleError or SampleWarning.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
namespace SampleGenerater
{
    /// <summary>
    /// All state lives in instance fields sized for MAX_TAG steps and four axes, and the methods
    /// share it, so one instance must be driven through load, check and save in that order for each
    /// file. Every public method is virtual, so a subclass can replace any single stage.
    /// </summary>
    public class DeviceSpecific
    {
        /// <summary>
        /// Written before each emitted array row and repeated by SetTab to align the trailing
        /// comments.
        /// </summary>
        private string             tb         = "\t";   // タブ
        /// <summary>
        /// Tab width in columns used by SetTab and by both definition writers to count how many
        /// tabs reach an alignment column; it is used as a divisor, so it must not be zero.
        /// </summary>
        public int             TabC       = 4;    // タブタイプ
        /// <summary>
        /// Prefix written before every output line; being empty, output starts at column 0.
        /// </summary>
        private string             bk1        = "";
        /// <summary>
        /// Value given to AxisUse when the first tool line of a step has ToolSel 2 or 3; the later
        /// tool lines of the same step overwrite it.
        /// </summary>
        private int                AxisUse_set= 0;      // 軸指定の装飾値
        /// <summary>
        /// Index 0..3 is the axis number, which is also the bit position in AxisUse; used only for
        /// the text of output comments.
        /// </summary>
        public string[] stAx = new string[]{"X","Y","Z","U"};     // 軸名称

        /// <summary>
        /// Counts the "LINE" headers seen by LoadPclFile, and every per-step loop in this class
        /// runs from 0 to TabNum.
        /// </summary>
        public int       TabNum;                     // 読み込んだﾌﾛｰ数
        public string    label_work;

        // 配置データ
        private const int MAX_TAG = 65536;
        /// <summary>
        /// Sizes UseReg, which gets one flag for each register number from 0 to 255 taken from
        /// COMM.
        /// </summary>
        private const int MAX_REG = 256;
        private const int PSPC4_AxisCntC = 4;
        private const int AxisUse_def = 0;
        /// <summary>
        /// Four numbers per step, parsed from the line right after the step header. FlChangeCheck
        /// reads the high byte of column 0 as the step kind, and Flow_ErrorCheck overwrites column
        /// 3 of branch steps with the index of the target step.
        /// </summary>
        public ushort[,]  COMM   = new ushort[MAX_TAG ,4];                      // ｺﾏﾝﾄﾞ
        /// <summary>
        /// Start label of a step; branch targets in LABEL_J are matched against these strings.
        /// </summary>
        public string[]   LABEL_S= new string[MAX_TAG];                         // ﾗﾍﾞﾙ文字列
        /// <summary>
        /// Branch target label; an empty string means none was given.
        /// </summary>
        public string[]   LABEL_J= new string[MAX_TAG];                         // ｼﾞｬﾝﾌﾟ先文字列
        public string[]   Comnt  = new string[MAX_TAG];                         // ｺﾒﾝﾄ
        public ushort[,]  COMMr  = new ushort[MAX_TAG ,4];                      // ｺﾏﾝﾄﾞ
        /// <summary>
        /// Set when a '#' line directly after the step header contains "ignore"; SaveFile skips
        /// such steps.
        /// </summary>
        public bool[]     Ignore = new bool[MAX_TAG];                           // 無視

        // 部品データ
        public int[,]     PTMODE   = new int[MAX_TAG ,4];                       // 速度ﾊﾟﾀｰﾝﾓｰﾄﾞ
        /// <summary>
        /// Per step and axis; CulcRegs reads it as cw_flg, and only the value 1 changes the PRMD
        /// value it builds.
        /// </summary>
        public int[,]     pulse_cw = new int[MAX_TAG ,4];                       // ﾊﾟﾙｽ幅
        /// <summary>
        /// Per step and axis; CulcRegs switches on this value to pick the low bits of PRMD and to
        /// skip or relax some checks.
        /// </summary>
        public int[,]     OPMODE   = new int[MAX_TAG ,4];                       // ﾊﾟﾙｽ列ﾓｰﾄﾞ

        // ﾊﾟﾙｽ列生成用設定（PCL_SET）
        private const int PULSE            = 0;    // 移動量
        private const int START_SPEED      = 1;    // 開始速度
        private const int TOP_SPEED        = 2;    // 最高速度
        private const int UP_mSEC          = 3;    // 加速時間
        private const int DOWN_mSEC        = 4;    // 減速時間
        private const int NumberOfSettings = 5;    // 5ﾚｼﾞｽﾀ分
        /// <summary>
        /// Five settings per step and axis, read in state 4 of LoadPclFile; CulcRegs reads index 0
        /// as the move amount and 1..4 as start speed, top speed, acceleration time and
        /// deceleration time, in the order of the constants above.
        /// </summary>
        public uint[,,] PCL_SET_D = new uint[MAX_TAG, 4, NumberOfSettings];   // ﾊﾟﾙｽ列生成用ﾚｼﾞｽﾀ（PCL_SET）
        // PCL用ﾚｼﾞｽﾀ
        public const int pspc4_RMV  =  0;        //  RMV
        /// <summary>
        /// A separate numbering from the PCL_REG_D index constants below, so the two sets must not
        /// be mixed when indexing.
        /// </summary>
        public const int pspc4_PRMV =  1;        //  *PRMV
        public const int pspc4_RFH  =  2;        //  RFH
        public const int pspc4_PRFH =  3;        //  *PRFH
        public const int pspc4_RUR  =  4;        //  RUR
        public const int pspc4_PRUR =  5;        //  *PRUR
        public const int pspc4_RDR  =  6;        //  RDR
        public const int pspc4_PRDR =  7;        //  *PRDR
        public const int pspc4_RDP  =  8;        //  RDP
        public const int pspc4_PRDP =  9;        //  *PRDP
        public const int pspc4_RMD  = 10;        //  RMD
        public const int pspc4_PRMD = 11;        //  *PRMD
        public const int pspc4_RFL  = 12;        //  RFL
        public const int pspc4_RMG  = 13;        //  RMG
        public const int pspc4_RENV1= 14;        //  RENV1
        public const int pspc4_RENV2= 15;        //  RENV2
        public const int pspc4_SRCUNL=16;        //  SRCUNL
        public const int pspc4_SRCUNH=17;        //  SRCUNH
        public const int pspc4_SRIRQ= 18;        //  SRIRQ
        public const int pspc4_SRIST= 19;        //  SRIST
        public const int pspc4_SRPLS= 20;        //  SRPLS
        public const int pspc4_SRSPD= 21;        //  SRSPD

        /// <summary>
        /// These name the third index of PCL_REG_D. CulcRegs writes indexes 0..7 and START (14),
        /// and SaveFile emits 0..7 followed by START in the same layout.
        /// </summary>
        private const int PRMV      =  0;        //  PRMV
        private const int PRFL      =  1;        //  PRFL
        private const int PRFH      =  2;        //  PRFH	
        private const int PRUR      =  3;        //  PRUR	
        private const int PRDR      =  4;        //  PRDR　	
        private const int PRMG      =  5;        //  PRMG	

        private const int PRDP      =  6;        //  PRDP		
        private const int PRMD      =  7;        //  PRMD		
        private const int PRIP      =  8;        //  PRIP		
        private const int PRUS      =  9;        //  PRUS		
        private const int PRDS      = 10;        //  PRDS		
        private const int RENV1     = 11;        //  RENV1		
        private const int RENV2     = 12;        //  RENV2		
        private const int RENV3     = 13;        //  RENV3		
        private const int START     = 14;        //  START		
        /// <summary>
        /// Sizes PCL_REG_D and matches the 15 values LoadPclFile reads per axis line in state 5,
        /// where the count is written as a literal 15.
        /// </summary>
        private const int NumberOfRegTypes = 15; // 15ﾚｼﾞｽﾀ分
        /// <summary>
        /// SaveFile emits the first eight register entries (0..7) per axis; Rtb and RegN both have
        /// eight entries, so this bound indexes them safely.
        /// </summary>
        private const int UsePatternMake = 8;

        /// <summary>
        /// First loaded from the flow file in state 5; CulcRegs then overwrites indexes 0..7 and 14
        /// for each axis it checks without error.
        /// </summary>
        public uint[,,] PCL_REG_D = new uint[MAX_TAG, 4, NumberOfRegTypes];   // ﾊﾟﾙｽ列生成用ﾚｼﾞｽﾀ（PCL_REG）

        // ﾊﾟﾙｽ列生成用ﾚｼﾞｽﾀ （RMD）
        public uint[]  c_prmd=new uint[4];
        /// <summary>
        /// RENV1 per axis from the most recent LoadHstFile; Flow_ErrorCheck tests its bits when
        /// checking input-selection steps.
        /// </summary>
        public uint[]  c_renv1=new uint[4];
        /// <summary>
        /// RENV2 per axis, parsed through a long so values above the int range still fit.
        /// </summary>
        public uint[]  c_renv2=new uint[4];

        // 移動量計算用ﾚｼﾞｽﾀ
        public uint[,] c_scom = new uint[4, 20]; // ｺﾏﾝﾄﾞﾁｪｯｸ用ﾚｼﾞｽﾀ
        /// <summary>
        /// Up to eight values per axis are filled from each "# command" and "# command-undo"
        /// section, although each row has 20 columns.
        /// </summary>
        public uint[,] c_ucom = new uint[4, 20]; // ｺﾏﾝﾄﾞﾁｪｯｸ用ﾚｼﾞｽﾀ

        /// <summary>
        /// -1 after VariableClear marks an empty step, and FlChangeCheck skips negative entries;
        /// values 0 to 4 select which checks and which output a step gets.
        /// </summary>
        public int[]   ToolSel = new int[MAX_TAG];// 部品
        /// <summary>
        /// Bit n selects axis n; for example, 5 selects X and Z. A ToolSel 2 step with no axes read
        /// becomes 15, which selects all four axes.
        /// </summary>
        public int[]   AxisUse = new int[MAX_TAG];// 各軸

        // ﾚｼﾞｽﾀﾁｪｯｸ用ﾃﾞｰﾀ
        public bool[]  UseReg = new bool[MAX_REG];// ﾌﾛｰに使用されるﾚｼﾞｽﾀ

        // ECHEK Flow
        const int MaxComm = 20;
        const int EV_COMM = 0;
        const int DATA1   = 1;
        const int DATA2   = 2;
        const int DATA3   = 3;
        const int NumberOfComDatas = 4;
        /// <summary>
        /// Set before each risky step so that the catch blocks can report which stage failed.
        /// </summary>
        private string  ErrStr = "";                // ｴﾗｰ用文字列
        /// <summary>
        /// Shared input for CulcRegs; Flow_ErrorCheck sets it before each call, so the caller must
        /// set it before calling CulcRegs directly.
        /// </summary>
        public int       SelAxis = 0;                // ﾊﾟﾙｽ装飾対象軸
        /// <summary>
        /// Holds 1000 plus CulcRegs' error code; 1000 means no error. It is overwritten for each
        /// axis calculated on the same step.
        /// </summary>
        public int[]     ErrorType   = new int[MAX_TAG];

        // Difinition_TBL
        const int MAX_DEFI = 100000;
        /// <summary>
        /// FuncN, FuncC and FuncID are parallel: for each saved file, SaveFile stores the array
        /// name, a comment line and an ",ID_" entry, followed by a blank separator in FuncN.
        /// </summary>
        private string[] FuncN = new string[MAX_DEFI];              // 関数名
        private string[] FuncC = new string[MAX_DEFI];              // コメント文（フローコメントではない）
        private string[] FuncID= new string[MAX_DEFI];              // ＩＤ文字列

        /// <summary>
        /// The next free slot in the Func* arrays; it grows by two for each file saved.
        /// </summary>
        public int       FuncCnt = 0;                               // 関数ｶｳﾝﾀ


        // パルス列生成用データ（入力）
        const int MaxFiles = 500;                                                  // 最大読込ﾌｧｲﾙ数
        /// <summary>
        /// The all_* arrays are indexed by the FileNum passed to LoadHstFile and are filled only
        /// when that file loads without error.
        /// </summary>
        public uint[,]  all_prmd = new uint[MaxFiles, 4];                                   // レジスタ情報（MaxFiles個）
        public uint[,]  all_renv1 = new uint[MaxFiles, 4];                                  // レジスタ情報（MaxFiles個）
        public uint[,]  all_renv2 = new uint[MaxFiles, 4];                                  // レジスタ情報（MaxFiles個）
        public uint[,,]  all_scom = new uint[MaxFiles, 4, 20];                              // レジスタ情報（MaxFiles個）
        public uint[,,]  all_ucom = new uint[MaxFiles, 4, 20];                              // レジスタ情報（MaxFiles個）
        /// <summary>
        /// True means the PRMD value is written unchanged. LoadHstFile resets these to true, and
        /// ToolSel 4 steps in SaveFile change them for the steps that follow.
        /// </summary>
        public bool[]    Prmd_def = new bool[]{ true, true, true, true };                  // ﾚｼﾞｽﾀ初期値設定
        /// <summary>
        /// Signal field that SaveFile places into PRMD bits 4-5 when Prmd_def for the axis is
        /// false.
        /// </summary>
        public int[]     SelSig = new int[4];                                              // 選択された信号の種類
        /// <summary>
        /// Level bit that SaveFile places into PRMD bit 6 when Prmd_def for the axis is false.
        /// </summary>
        public int[]     SigLebel = new int[4];                                            // 選択された信号ごとのﾚﾍﾞﾙ指定
        /// <summary>
        /// Device selection number recorded for each loaded file; it stays 0 when the file has no
        /// valid DeviceSelectNumber line.
        /// </summary>
        public int[]     DevSelNum = new int[MaxFiles];                                     // 読みこまれたファイルの入出力番号

        private int      DevSelNumCom = 0;                                                 // DevSelNum が全て 0 かどうかのチェック用
        /// <summary>
        /// Taken from the DeviceSelectNumber line and 0 when none is present; SaveFile multiplies
        /// it by 64 to form the top bits of the first byte of each row.
        /// </summary>
        private int      DevSelNumNow = 0;                                                 // 指定されているデバイス選択番号
        /// <summary>
        /// LoadHstFile only ever sets these flags to true, so they gather the numbers used across
        /// all loaded files.
        /// </summary>
        public bool[]    UseDevSelNum = new bool[4];                                       // 使用されているデバイス選択番号

        // 予備レジスタ番号並べ直し用データ（出力）
        public int[] RegW = new int[] {  144, 128, 145, 129, 146, 130, 147, 131, 148, 132, 149, 133,
                                         150, 151, 152, 153, 154, 155, 156, 157, 158, 159 };

        // 設定データの取り出しﾃｰﾌﾞﾙ
        public int[] Rtb = new int[] { 1, 12, 3, 5, 7, 13, 9, 11 };

        /******************************************************************
        *    データのｶﾝﾏで区切られた文字列を数値に変換する関数
        ******************************************************************/
        private int GetNum( string str, ref int top )
        {
            int i;
            string s;
            int ret=0;

            // Scans from top to the next comma, converts the text in between and moves top past
            // that comma; for example, "12,34," returns 12 with top=3, then 34 with top=6. With no
            // comma left, it returns 0 and leaves top unchanged, which is why the loader appends a
            // comma to each line. An empty field makes Convert.ToInt32 throw, which the loader's
            // catch reports.
            i = top;
            while(i < str.Length){
                if(str[i] == ','){
                    s = str.Substring(top, i-top);
                    ret = System.Convert.ToInt32(s);
                    top = i+1;
                    break;
                }
                i++;
            }
            return( ret );
        }

        /******************************************************************
        *    各変数の初期化
        ******************************************************************/
        private void VariableClear(){
            // Resets the settings, registers, modes and axis masks of every one of the 65536 step
            // slots, then the commands, labels, tool selections and ignore flags.
            for(int k = 0; k < MAX_TAG; k++){
                for(int j = 0; j < 4; j++){
                    for (int i = 0; i < 15; i++)
                    {
                        PCL_REG_D[k,j,i] = 0;
                    }
                    for (int i = 0; i < 5; i++)
                    {
                        PCL_SET_D[k,j,i] = 0;
                    }
                    PTMODE[k,j]   = 0;
                    pulse_cw[k,j] = 0;
                    OPMODE[k,j]   = 0;
                }
                AxisUse[k]    = 0;
            }
            for(int k = 0; k < MAX_TAG; k++){
                for(int j=0; j < 4; j++){
                    COMM[k,j]   = 0;
                }
                LABEL_S[k]="";
                LABEL_J[k]="";

                // -1 marks the slot as holding no step.
                ToolSel[k] = -1;
                Ignore[k] = false;
            }
        }

        /*****************************************************************
        *   軸データの初期化
        *****************************************************************/
        private void PclSetIni(int tag,int IniAxis)
        {
            // Zeroes the five PCL_SET_D settings of one step and axis.
            PCL_SET_D[tag,IniAxis,0]=0;        /*************　移動量 ***********/
            PCL_SET_D[tag,IniAxis,1]=0;        /*************　開始速度 ***********/
            PCL_SET_D[tag,IniAxis,2]=0;        /*************　最高速度 ***********/
            PCL_SET_D[tag,IniAxis,3]=0;        /*************　加速時間 ***********/
            PCL_SET_D[tag,IniAxis,4]=0;        /*************　減速時間 ***********/
        }
        
        /******************************************************************
        *    データのｶﾝﾏで区切られた文字列を数値に変換する関数（ｱﾝｻｲﾝﾄﾞ）
        ******************************************************************/
        private uint GetNumUint( string str, ref int top )
        {
            int i;
            string s;
            uint ret=0;

            // Same comma scan as GetNum, but parses as 64-bit and then truncates to 32 bits in the
            // default unchecked context: "-1" gives 4294967295 and "4294967296" gives 0.
            i = top;
            while (i < str.Length)
            {
                if(str[i] == ','){
                    s = str.Substring(top, i-top);
                    long u32ret=0;
                    u32ret = System.Convert.ToInt64(s);
                    ret = (uint)u32ret;
                    top = i+1;
                    break;
                }
                i++;
            }
            return( ret );
        }

        /******************************************************************
        *   先頭22文字を除去する
        ******************************************************************/
        private void GetTarget(ref string str)
        {
            // Keeps the characters from index 22 onward, so a line of 22 characters or fewer
            // becomes empty.
            string retstr = "";
            for (int i = 22; i < str.Length; i++)
            {
                retstr += str[i].ToString();
            }
            str = retstr;
        }

        /******************************************************************
        *   ハードウェア設定ファイルの読込
        ******************************************************************/
        public virtual int LoadHstFile(Form1 fm1, string LoadFileName, StreamWriter wt, int FileNum)
        {
            StreamReader rd;
            string s="";
            long lVal = 0;

            // Clears the per-axis working registers and the signal selection before each file, so
            // values from a previously loaded file cannot carry into this one.
            for (int i = 0; i < 4; i++)
            {
                c_prmd[i] = 0;
                c_renv1[i]=0;
                c_renv2[i]=0;
                for (int j = 0; j < MaxComm; j++)
                {
                    c_scom[i, j] = 0;
                    c_ucom[i, j] = 0;
                }
                Prmd_def[i] = true;
                SelSig[i] = 0;
                SigLebel[i] = 0;
            }

            rd = null;
            s="";
            lVal = 0;

            DevSelNum[FileNum] = 0;
            DevSelNumCom = 0;
            DevSelNumNow = 0;

            try{
                bool chkDevSelNum = false;
                // ErrStr first holds the open-failure message and is replaced by the content
                // message once the file is open; the catch prints whichever one is current.
                ErrStr = "["+LoadFileName+"] このファイルをオープンできない。";
                // The file is read as Shift-JIS text.
                rd = new StreamReader(LoadFileName, System.Text.Encoding.GetEncoding("shift_jis"));
                wt.WriteLine(" ① ハードウェア設定ファイルの読み込み処理");

                ErrStr = "["+LoadFileName+"] このファイルの内容がおかしい。";
                // Incremented at each "# default" line, so the first block fills axis 0. A "#
                // value" or command block before any "# default", or a fifth "# default", indexes
                // out of range; the exception ends in the catch and the method returns -1.
                int AxisNo=-1;
                while ((s = rd.ReadLine()) != null){
                    // This inner loop lets one line be examined more than once: the command
                    // sections `continue` with s holding the first non-numeric line, so a section
                    // marker directly after a short list is still recognised. Every other path
                    // reaches the final break.
                    while(true)
                    {
                        // All digits anywhere on the line are concatenated, so "DeviceSelectNumber
                        // = 2" gives 2. A line with no digits makes int.Parse("") throw, and
                        // values outside 0..3 are ignored, leaving the number at 0.
                        if (s.Contains("DeviceSelectNumber"))
                        {
                            chkDevSelNum = true;
                            string tmpstr = "";
                            for (int i = 0; i < s.Length; i++)
                            {
                                if (s[i] >= '0' && s[i] <= '9')
                                {
                                    tmpstr += s[i].ToString();
                                }
                            }
                            int tmp = int.Parse(tmpstr);
                            if (tmp >= 0 && tmp <= 3)
                            {
                                DevSelNum[FileNum] = tmp;
                                DevSelNumCom = tmp;
                                DevSelNumNow = tmp;
                                UseDevSelNum[tmp] = true;
                            }
                        }
                        // Reads eight more lines and parses only the eighth as this axis's PRMD.
                        if (s == "# default")
                        {
                            AxisNo++;
                            for (int i = 0; i < 8; i++)
                            {
                                s = rd.ReadLine();
                            }
                            c_prmd[AxisNo]=(uint)int.Parse(s);
                        }
                        // The next two lines are RENV1 and RENV2; RENV2 goes through a long so
                        // values up to the uint maximum parse.
                        if (s == "# value")
                        {
                            s = rd.ReadLine();
                            c_renv1[AxisNo]=(uint)int.Parse(s);
                            s = rd.ReadLine();
                            lVal = long.Parse(s);
                            c_renv2[AxisNo]=(uint)lVal;
                        }
                        // Takes up to eight numeric lines into c_scom[AxisNo,0..7]. At end of file
                        // ReadLine gives null, TryParse rejects it, and the s != null test stops
                        // the line from being examined again.
                        if (s == "# command")
                        {
                            bool retry = false;
                            for (int i = 0; i < 8; i++)
                            {
                                s = rd.ReadLine();
                                if (Int64.TryParse(s, out lVal))
                                {
                                    c_scom[AxisNo, i] = (uint)lVal;
                                }
                                else
                                {
                                    retry = true;
                                    break;
                                }
                            }
                            // 数値でない行はもう一度判定する
                            if (retry && s != null) { continue; }
                        }
                        // Same handling as "# command", filling c_ucom instead.
                        if (s == "# command-undo")
                        {
                            bool retry = false;
                            for (int i = 0; i < 8; i++)
                            {
                                s = rd.ReadLine();
                                if (Int64.TryParse(s, out lVal))
                                {
                                    c_ucom[AxisNo, i] = (uint)lVal;
                                }
                                else
                                {
                                    retry = true;
                                    break;
                                }
                            }
                            if (retry && s != null) { continue; }
                        }
                        break;
                    }
                }
                rd.Close();
                rd.Dispose();

                //入出力番号を指定して無い場合は 0 を指定する
                if (chkDevSelNum == false)
                {
                    // With no DeviceSelectNumber line, number 0 is marked as used, matching
                    // DevSelNumNow's value of 0.
                    UseDevSelNum[0] = true;
                }

            }catch(Exception e1){
                // Prints ErrStr, counts an error, closes the reader if it was opened and returns
                // -1 before the copy below, so the all_* slot for FileNum keeps its earlier
                // contents.
                wt.WriteLine("*** ERROR ***");
                wt.WriteLine("      "+ErrStr);
                wt.WriteLine("");
                wt.WriteLine("    このファイルに対する処理は中断します。");
                wt.WriteLine("");
                wt.WriteLine("    エラーがありました");
                wt.WriteLine("");
                fm1.SampleError++;
                if (rd != null)
                {
                    rd.Close();
                    rd.Dispose();
                }
                return(-1);
            }

            // Copies this file's registers into slot FileNum; only all 20 command columns are
            // copied, including the unfilled ones, which are zero.
            for (int i = 0; i < 4; i++)
            {
                all_prmd[FileNum,i] = c_prmd[i];
                all_renv1[FileNum, i] = c_renv1[i];
                all_renv2[FileNum, i] = c_renv2[i];
                for (int j = 0; j < MaxComm; j++)
                {
                    all_scom[FileNum, i, j] = c_scom[i, j];
                    all_ucom[FileNum, i, j] = c_ucom[i, j];
                }
            }

            wt.WriteLine("    正常終了");
            wt.WriteLine("");
            return(0);
        }

        /******************************************************************
        *   フローファイルの読込
        ******************************************************************/
        public virtual int LoadPclFile(Form1 fm1, string LoadFileName, StreamWriter wt)
        {
            string s;
            int line=0;
            int state=-1;
            int j=0;
            int tag=0;

            int tmp;
            int k=0;
            string TagetCpu="";
            bool notTarget = false;
            // Only the step count is reset here; the step arrays are cleared only when a
            // line-number mismatch calls VariableClear.
            TabNum = 0;

            try{
                ErrStr = "["+LoadFileName+"] このファイルをオープンできない。";
                StreamReader rd = new StreamReader(LoadFileName, System.Text.Encoding.GetEncoding("shift_jis"));
                wt.WriteLine(" ② フロー ファイルの読み込み処理");

                // 初期化処理
                line = 0;
                tag = 0;
                // State 7 skips lines until the next "LINE" header; states 0 to 6 then read the
                // fixed sequence of lines that make up one step.
                state = 7; // 読み飛ばし期間
                k = 0;

                // The first two lines are skipped, and the third holds the target name.
                s=rd.ReadLine();
                s=rd.ReadLine();
                s=rd.ReadLine();// Target name
                // Collects characters from column 34 up to the first space, so "ABC DEF" gives
                // "ABC". A space at column 34 itself leaves the name empty.
                for (int i = 34,sp=0; i < s.Length; i++)
                {
                    if(s[i]==' '){sp=-1;}
                    else
                    {
                        if (sp < 0) { } else { TagetCpu += s[i].ToString(); }
                    }
                }

                int HiLim, LoLim;
                string nSel;

                // LinitDefo_s serves as the "not specified" value for both limits.
                HiLim = fm1.LinitDefo_s;
                LoLim = fm1.LinitDefo_s;
                nSel = "";
                // 上限と下限の速度をﾁｪｯｸして、指定値とﾌｧｲﾙに記録された値が一致するかを確認する。
                while (s !="#  ELROVEX Co., Ltd.")
				{
					// Scans header lines, starting with the target line already read, until the
					// fixed closing header line. If the file ends first, s becomes null, Contains
					// throws, and the catch reports a load error.
					if (s.Contains("Target name      = "))
					{
                        GetTarget(ref s);
                        nSel = s;
                    }
					if (s.Contains("High speed limit = "))
					{
                    	GetTarget(ref s);
                        // A value that cannot be parsed is treated as not specified.
                        if (int.TryParse(s, out HiLim) == false) { HiLim = fm1.LinitDefo_s; }
					}
					if (s.Contains("Low speed limit  = "))
					{
                    	GetTarget(ref s);
                        if (int.TryParse(s, out LoLim) == false) { LoLim = fm1.LinitDefo_s; }
					}
					s = rd.ReadLine();
				}

                // サンプル出力時に上限速度が指定されていないとき
                if (HiLim == fm1.LinitDefo_s)
                {
                    nSel = fm1.LNselDefo_s;
                }

                // A file without a top-speed limit gets a warning, not an error.
                if(HiLim == fm1.LinitDefo_s)
                {
                    wt.WriteLine("*** Warning ***");
                    wt.WriteLine("      フロー作成時に最高速度の上限設定がなされていません。");
                    wt.WriteLine("");
                    fm1.SampleWarning++;
                }
                // (+)チェック
				if (HiLim!=fm1.LinitDefo_s && HiLim!=fm1.LPsel)
				{
					// Reached when the file's limit differs from the LPsel chosen for output: it
					// is a warning if LPsel is the unset value, otherwise an error. For example, a
					// file limit of 5000 with LPsel 8000 is an error.
					if(fm1.LinitDefo_s==fm1.LPsel)
                    {
                        wt.WriteLine("*** Warning ***");
                        wt.WriteLine("      フロー作成時には最高速度の上限値が設定されていたが、サンプル出力値は設定されていません。");
                        wt.WriteLine("");
                        fm1.SampleWarning++;
                    }
                    else
                    {
                        wt.WriteLine("*** ERROR ***");
                        wt.WriteLine("      最高速度の上限設定エラー：フロー作成時の指定値と サンプル出力時の指定値が異なっています。");
                        wt.WriteLine("");
                        fm1.SampleError++;
                    }
                }
                // (-)チェック
                if (LoLim != fm1.LinitDefo_s && LoLim != fm1.LLsel)
                {
                    // Same rule for the low limit against LLsel.
                    if (fm1.LinitDefo_s == fm1.LLsel)
                    {
                        wt.WriteLine("*** Warning ***");
                        wt.WriteLine("      フロー作成時には最低速度の上限値が設定されていたが、サンプル出力値は設定されていません。");
                        wt.WriteLine("");
                        fm1.SampleWarning++;
                    }
                    else
                    {
                        wt.WriteLine("*** ERROR ***");
                        wt.WriteLine("      最低速度の上限設定エラー：フロー作成時の指定値と サンプル出力時の指定値が異なっています。");
                        wt.WriteLine("");
                        fm1.SampleError++;
                    }
                }
                // Only a file whose target name contains the expected device string is parsed; any
                // other file is reported, counted as an error and marked notTarget.
                if(TagetCpu.Contains("PSPC4")){
                    while((s = rd.ReadLine()) != null){
                        //データ１行分＋最後尾裝飾用コンマ
                        s = s + ",";

                        // A '#' line while in state 0, that is directly after the header, sets
                        // Ignore for the step; when there are several such lines, the last one
                        // decides.
                        if (s[0] == '#')
                        {
                            if (state == 0)
                            {
                                Ignore[tag] = (s.Contains("ignore"));
                            }
                        }
                        else
                        {
                            if (state == 0)
                            {
                                // State 0: four comma-separated command numbers for the step.
                                j=0;
                                ErrStr = "コマンドデータが4軸分より少ない";
                                COMM[tag,0]=(ushort)GetNum(s, ref j);
                                COMM[tag,1]=(ushort)GetNum(s, ref j);
                                COMM[tag,2]=(ushort)GetNum(s, ref j);
                                COMM[tag,3]=(ushort)GetNum(s, ref j);
                                state=1;
                            }else    if(state == 1){
                                // States 1, 2 and 6 drop the appended comma; a blank line, which
                                // is "," at this point, gives an empty string.
                                if (s[0] == ',' && s.Length == 1) { LABEL_S[tag] = ""; }
                                else { LABEL_S[tag] = s.Substring(0, s.Length - 1); }
                                state = 2;
                            }else    if(state == 2){
                                if (s[0] == ',' && s.Length == 1) { LABEL_J[tag] = ""; }
                                else { LABEL_J[tag] = s.Substring(0, s.Length - 1); }
                                state = 3;
                            }else    if(state == 3){
                                j=0;
                                ErrStr = "部品情報の読込エラー";
                                // State 3 reads four tool lines; k is the axis number of the
                                // current line.
                                if(k<4){
                                    if(k == 0)
                                    {
                                        // Only the first tool line carries ToolSel as its first
                                        // field.
                                        ToolSel[tag] = GetNum(s, ref j);
                                        if (ToolSel[tag] == 3 || ToolSel[tag] == 2)
                                        {
                                            AxisUse[tag] = AxisUse_set;
                                            if (ToolSel[tag] == 2 && AxisUse[tag] == 0)
                                            {
                                                AxisUse[tag] = 0;
                                            }
                                        }
                                        else
                                        {
                                            AxisUse[tag] = 0;
                                        }
                                    }
                                    else
                                    {
                                        // On the second to fourth lines the first field overwrites
                                        // AxisUse, so the fourth line's value stands. It is forced
                                        // to 0 unless ToolSel is 2 or 3, and a ToolSel 2 step with
                                        // 0 becomes 15, which selects all axes.
                                        AxisUse[tag] = GetNum(s, ref j);
                                        if (ToolSel[tag] != 3 && ToolSel[tag] != 2 )
                                        {
                                          AxisUse[tag] = 0;
                                        }
                                        if (ToolSel[tag] == 2 && AxisUse[tag] == 0)
                                        {
                                            AxisUse[tag] = 15;
                                        }
                                    }
                                    // The remaining three fields of each tool line set the modes
                                    // for axis k.
                                    PTMODE[tag, k] = GetNum(s, ref j);
                                    pulse_cw[tag, k] = GetNum(s, ref j);
                                    OPMODE[tag, k] = GetNum(s, ref j);
                                    k++;
                                    if (k == 4)
                                    {
                                        k = 0;
                                        state = 4;
                                    }
                                }
                            }
                            else if (state == 4)
                            {
                                j = 0;
                                ErrStr = "パターン作成情報(PCL_SET_D)の読込エラー";
                                if (k < 4)
                                {
                                    // State 4: one line per axis with five unsigned settings each.
                                    for (int u = 0; u < NumberOfSettings; u++)
                                    {
                                        PCL_SET_D[tag, k, u] = GetNumUint(s, ref j);
                                    }
                                    k++;
                                    if (k == 4)
                                    {
                                        for (int u = k; u < 4; u++) { PclSetIni(tag, u); }
                                        k = 0;
                                        state = 5;
                                    }
                                }
                            }
                            else if (state == 5)
                            {
                                j = 0;
                                ErrStr = "レジスタ値(PCL_REG_D)の読込エラー";
                                if (k < 4)
                                {
                                    // State 5: one line per axis with 15 register values each.
                                    for (int u = 0; u < 15; u++ )
                                    {
                                        PCL_REG_D[tag, k, u] = GetNumUint(s, ref j);
                                    }
                                    k++;
                                    if (k == 4)
                                    {
                                        k = 0;
                                        state = 6;
                                    }
                                }
                            }
                            else if (state == 6)
                            {
                                // The step comment line; after it the reader waits for the next
                                // header.
                                if (s[0] == ',' && s.Length == 1) { Comnt[tag] = ""; }
                                else{ Comnt[tag] = s.Substring(0, s.Length- 1); }
                                state = 7;
                            }else{

                                if( s[0]=='L' && s[1]=='I' && s[2]=='N' && s[3]=='E' ){
                                    TabNum++;
                                    string st = s.Substring(5, 5);
                                    tmp=System.Convert.ToInt32(st);
                                    if(tmp == line){
                                        state = 0;
                                        tag = line;
                                        line++;
                                    } else {
                                        // A number out of sequence clears every step and stops
                                        // reading; the method still returns 0.
                                        VariableClear();
                                        line = 0;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }else{
                    wt.WriteLine("*** ERROR ***");
                    wt.WriteLine("      ターゲットがPSPC4ではありません。");
                    wt.WriteLine("        ( 指定されたターゲット＝ " + TagetCpu + " )");
                    wt.WriteLine("");
                    wt.WriteLine("    このファイルに対する処理は中断します。");

                    fm1.SampleError++;
                    notTarget = true;
                }
                rd.Close();
                rd.Dispose();
            }catch(Exception e){
                // State is -1 only if opening the file failed, before state 7 was set; that case
                // prints ErrStr without counting an error. Any later failure reports the step and
                // stage and counts one.
                wt.WriteLine("*** ERROR ***");
                if(state == -1){
                    wt.WriteLine("      "+ErrStr);
                }
                else{
                    wt.WriteLine("      "+tag.ToString()+"番目の項目読み込み時のエラー");
                    wt.WriteLine("        エラーステージ＝"+state.ToString());
                    wt.WriteLine("        "+ErrStr);
                    wt.WriteLine("");
                    wt.WriteLine("    このファイルに対する処理は中断します。");
                    wt.WriteLine("");

                    fm1.SampleError++;
                }

                return(-1);
            }
            if (!notTarget)
            {
              // SampleError accumulates across files, so an error from an earlier file also makes
              // this file report errors.
              if(fm1.SampleError == 0){
                  wt.WriteLine("    正常終了");
              }else{
                  wt.WriteLine("    エラーがありました");
              }
            }
          
            wt.WriteLine("");

            return(0);
        }

        /******************************************************************
        *   各軸のﾚｼﾞｽﾀ
        ******************************************************************/
        public virtual void CulcRegs(Form1 fm1, int SelTag)
        {
            // Derives the registers for step SelTag on axis SelAxis from PCL_SET_D and the step's
            // three modes. Results are written to PCL_REG_D indexes 0..7 and 14 only when every
            // check passes, and ErrorType[SelTag] always receives 1000 plus the error code, where
            // 0 means no error.
            uint id01, id02, id03, id04, id05;
            double d1,d2;
            uint u32a,u32b;
            uint nEquat;
            uint fl, fh;            // 倍率で割った開始速度・最高速度
            uint ur, dr;            // 加速・減速レート
            uint dp;                // 減速開始点
            uint sqDiff;
            uint upPls, dnPls, mvPls;
            int erf;

            erf = 0;
            id01 = PCL_SET_D[SelTag, SelAxis, 1];	// 開始速度
            id02 = PCL_SET_D[SelTag, SelAxis, 2];	// 最高速度
            id03 = PCL_SET_D[SelTag, SelAxis, 3];	// 加速時間
            id04 = PCL_SET_D[SelTag, SelAxis, 4];	// 減速時間
            id05 = PCL_SET_D[SelTag, SelAxis, 0];	// 移動量
            int pls_flg = OPMODE[SelTag, SelAxis];
            int cw_flg = pulse_cw[SelTag, SelAxis];
            int ptmode = PTMODE[SelTag, SelAxis];

            uint prid;
            uint prmd_d;

            // Clears the low four bits of the file's PRMD and rebuilds them: bit 3 when cw_flg is
            // 1, except in mode 4, then low bits chosen by pls_flg. For example, 0x1234 with
            // cw_flg 1 and pls_flg 0 gives 0x1238 | 0x2 = 0x123A.
            prid = c_prmd[SelAxis] & 0xfffffff0;

            if (cw_flg == 1){
                if (pls_flg != 4){
                    prid = prid | 0x8;
                }
            }

            switch (pls_flg)
            {
                case 0://連動
                    prmd_d = prid | 0x2;
                    break;
                case 1://単独
                    prmd_d = prid | 0x4;
                    break;
                case 4://リミットセンサ使った原点復帰デモ
                    prmd_d = prid | 0x3;
                    break;
                case 5://定速運転デモ
                    prmd_d = prid | 0x5;
                    break;
                case 6:
                    prmd_d = prid | 0x5;
                    // Mode 6 presets error 11, so every later check and every register write is
                    // skipped.
                    erf = 11;
                    break;
                case 10:
                    prmd_d = prid | 0x4;
                    break;
                default:
                    prmd_d = prid | 0x2;
                    break;
            }

            if (erf == 0)
            {
                // Only the first failing check in this chain sets erf: code 1 when the start or
                // top speed is zero; code 2 when the top speed (ptmode > 0) or the start speed
                // (ptmode 0) exceeds 3276700; code 3 when top ≤ start with ptmode > 1; codes 9 and
                // 10 when the speeds exceed the chosen LPsel or LLsel.
                if ((id01 == 0) || (id02 == 0))
                {
                    erf = 1;
                }
                else if ((id02 > 3276700) && (ptmode > 0))
                {
                    erf = 2;
                }
                else if ((id01 > 3276700) && (ptmode == 0))
                {
                    erf = 2;
                }
                else if ((id02 <= id01) && (ptmode > 1))
                {
                    erf = 3;
                }
                else if ((id02 > fm1.LPsel) && (ptmode > 0))
                {
                    erf = 9;
                }
                else if ((id01 > fm1.LLsel) && (ptmode != 1))
                {
                    erf = 10;
                }
                else
                {
                    // The larger of the two speeds picks the pair u32a/u32b: u32b divides both
                    // speeds, and u32a is stored as register 5. For example, 1000 gives 299 and 1;
                    // 200000 lies between 163835 and 327670 and gives 29 and 10.
                    if (id02 > id01) {
                        nEquat = id02;
                    }
                    else {
                        nEquat = id01;
                    }

                    if(nEquat < 0x007fff){
                        u32a = 299;
                        u32b = 1;
                    }else if(nEquat < 0x00fffe){
                        u32a = 149;
                        u32b = 2;
                    }else if(nEquat < 0x027ffb){
                        u32a = 59;
                        u32b = 5;
                    }else if(nEquat < 0x04fff6){
                        u32a = 29;
                        u32b = 10;
                    }else if(nEquat < 0x09ffec){
                        u32a = 14;
                        u32b = 20;
                    }else if(nEquat < 1638350){
                        u32a =  5;
                        u32b = 50;
                    }else if(nEquat < 3276700){
                        u32a =  2;
                        u32b =100;
                    }else{
                        u32a =  2;
                        u32b =100;
                    }

                    // 倍率が大きくて PRFL 速度が出せないかのチェック
                    if ((id01 < u32b) && (pls_flg != 1))
                    {
                        erf = 4;
                    }
                    else
                    {
                        // These are integer quotients, so 200000 with u32b=10 gives 20000. Error
                        // 4, checked just above, covers a start speed below u32b, which would give
                        // fl=0, except in mode 1.
                        fl = id01 / u32b;
                        fh = id02 / u32b;

                        // Only ptmode 2 derives rates: d = time * 9830.4 / (fh - fl) - 1. With
                        // fl=100, fh=1000 and a time of 100, this gives 1091.27, so the rate is
                        // 1091.
                        if (ptmode == 2)
                        {
                            d1 = id03 * 9830.4 / ((double)fh - (double)fl) - 1;
                            d2 = id04 * 9830.4 / ((double)fh - (double)fl) - 1;
                        }
                        else
                        {
                            d1 = 0;
                            d2 = 0;
                        }

                        if (id03 == 0)
                        {
                            // A zero acceleration time uses 1 here so the range check passes; both
                            // the rate and the pulses are set to 0 further down.
                            d1 = 1;     // ｾﾞﾛｾｯﾄ不可：緊急対応「ｾﾞﾛｾｯﾄ」→「1」
                        }
                        if (id04 == 0)
                        {
                            d2 = 0;
                        }
                        ur = (uint)d1;
                        dr = (uint)d2;

                        // A rate above 65535 gives error 5 for acceleration or 6 for deceleration.
                        if (ur > 65535)
                        {
                            erf = 5;
                        }
                        else if (dr > 65535)
                        {
                            erf = 6;
                        }
                        else
                        {
                            // Computed in uint. Pulses = (fh² - fl²) * (rate + 1) / ((u32a + 1) *
                            // 65536); for the example above, 990000 * 1092 / (300 * 65536) ≈
                            // 54.98, which gives 54.
                            sqDiff = fh * fh - fl * fl;
                            if (ptmode == 2)
                            {
                                d1 = sqDiff * (ur + 1d) / ((u32a + 1d) * 65536d);
                                d2 = sqDiff * (dr + 1d) / ((u32a + 1d) * 65536d);
                            }
                            else
                            {
                                d1 = 0;
                                d2 = 0;
                            }
                            if (id03 == 0)
                            {
                                d1 = 0;
                                ur = 0;
                            }
                            if (id04 == 0)
                            {
                                d2 = 0;
                                dr = 0;
                            }
                            upPls = (uint)d1;
                            dnPls = (uint)d2;

                            // Except in mode 10, the ramp pulses are taken from the move amount:
                            // 1000 - 54 - 54 = 892. A move of 100 wraps in uint, and the (int)
                            // cast below reads the result as -8, giving error 7 unless pls_flg is
                            // 1.
                            mvPls = id05;
                            if (pls_flg != 10)
                            {
                                mvPls = mvPls - upPls - dnPls;
                            }

                            if (((int)mvPls < 0) && (pls_flg != 1))
                            {
                                erf = 7;
                            }
                            else
                            {
                                // The START value depends on ptmode: above 1 it is 0x53, or 0x52
                                // when the acceleration time is 0; 0 gives 0x50 and 1 gives 0x51.
                                // The deceleration point is set only for ptmode above 1.
                                if (ptmode > 1)
                                {
                                    dp = dnPls;
                                    if (id03 == 0)
                                    {
                                        PCL_REG_D[SelTag, SelAxis, 14] = 0x52;
                                    }
                                    else
                                    {
                                        PCL_REG_D[SelTag, SelAxis, 14] = 0x53;
                                    }
                                }
                                else
                                {
                                    if (ptmode == 0)
                                    {
                                        PCL_REG_D[SelTag, SelAxis, 14] = 0x50;
                                    }
                                    else
                                    {
                                        PCL_REG_D[SelTag, SelAxis, 14] = 0x51;
                                    }
                                    dp = 0;
                                }

                                if (pls_flg == 1)
                                {
                                    // In mode 1 the stored move amount is 0.
                                    PCL_REG_D[SelTag, SelAxis, 0] = 0;
                                }
                                else
                                {
                                    PCL_REG_D[SelTag, SelAxis, 0] = id05;
                                }
                                PCL_REG_D[SelTag, SelAxis, 1] = fl;
                                PCL_REG_D[SelTag, SelAxis, 2] = fh;
                                PCL_REG_D[SelTag, SelAxis, 3] = ur;
                                PCL_REG_D[SelTag, SelAxis, 4] = dr;
                                PCL_REG_D[SelTag, SelAxis, 5] = u32a;
                                PCL_REG_D[SelTag, SelAxis, 6] = dp;
                                PCL_REG_D[SelTag, SelAxis, 7] = prmd_d;
                            }
                        }
                    }
                }
            }

            // Set on every path, so the caller can read the result right after the call.
            ErrorType[SelTag] = erf + 1000;

        }

        /******************************************************************
        *   Flow内容の整合をチェックする
        ******************************************************************/

        public virtual int Flow_ErrorCheck(Form1 fm1, StreamWriter wt)
        {
            // Checks for duplicate labels first and returns -1 at the first duplicate, then runs
            // per-step checks that keep going and return -1 if any step failed. UseReg is rebuilt
            // from scratch on each call.
            int i, j, ErrCnt,ret;
            bool wFlag;
            int k;
            string[] LABEL_D = new string[MAX_TAG];
            int[] LABEL_A = new int[MAX_TAG];

            ret = 0;

            wFlag = true;



            for (i = 0; i < MAX_REG; i++) { UseReg[i] = false; }

            wt.WriteLine(" ③ ファイル内容のチェック");

            // LABEL_D and LABEL_A list each distinct start label with its step index; k is the
            // count, and the entry at k is kept empty as an end marker.
            k = 0;
            LABEL_D[k] = "";
            LABEL_A[k] = 0;

            //ラベルの重複チェック;
            for (i = 0; i < TabNum; i++)
            {
                // Steps without a label are skipped. A duplicate returns -1 at once, without
                // adding to SampleError.
                if (LABEL_S[i] != "")
                {
                    ErrCnt = 0;
                    for (j = 0; j < k; j++)
                    {
                        if (LABEL_S[i] == LABEL_D[j])
                        {
                            ErrCnt = -1;
                        }
                    }
                    if (ErrCnt == 0)
                    {
                        LABEL_D[k] = LABEL_S[i];
                        LABEL_A[k] = i;
                        k++;
                        LABEL_D[k] = "";
                        LABEL_A[k] = 0;
                    }
                    else
                    {
                        wt.WriteLine("*** ERROR ***");
                        wt.WriteLine("      二重定義されているラベルがあります。");
                        wt.WriteLine("    ");
                        wt.WriteLine("    このファイルに対する処理は中断します。");
                        wt.WriteLine("");

                        ret = -1;
                        return ret;
                    }
                }
            }
            for (i = 0; i < TabNum; i++)
            {
                if (ToolSel[i] == 0)
                {
                    // A ToolSel 0 step marks the register number in COMM[i,1] as used, and for
                    // commands 257 and 258 also the one in COMM[i,2].
                    UseReg[COMM[i,1]] = true;
                    if (COMM[i, 0] == 257 || COMM[i, 0] == 258)
                    {
                        UseReg[COMM[i, 2]] = true;
                    }
                }
                if (ToolSel[i] == 1)
                {
                    // A branch step needs a target that is not its own label and that exists. When
                    // found, COMM[i,3] receives the target's step index; for example, "LOOP"
                    // defined on step 5 gives 5. These errors set the return value but do not add
                    // to SampleError.
                    if (LABEL_J[i] == "")
                    {
                        ErrStr = "分岐先が指定されていない。";
                        wt.WriteLine("*** ERROR ***");
                        wt.WriteLine("      " + i.ToString() + " ; " + ErrStr);
                        wt.WriteLine("");
                        ret = -1;
                    }
                    else if (LABEL_S[i] == LABEL_J[i])
                    {
                        ErrStr = "自分自身への分岐（意味のない無限ループ）。";
                        wt.WriteLine("*** ERROR ***");
                        wt.WriteLine("      " + i.ToString() + " ; " + ErrStr);
                        wt.WriteLine("");
                        ret = -1;
                    }
                    else
                    {
                        ErrCnt = -1;
                        for (j = 0; j < k; j++)
                        {
                            if (LABEL_D[j] == LABEL_J[i])
                            {
                                COMM[i, 3] = (ushort)LABEL_A[j];
                                ErrCnt = 0;
                                break;
                            }
                        }
                        if (ErrCnt == -1)
                        {
                            ErrStr = "分岐先が存在しない。";
                            wt.WriteLine("*** ERROR ***");
                            wt.WriteLine("      " + i.ToString() + " ; " + ErrStr);
                            wt.WriteLine("");
                            ret = -1;
                        }
                    }
                }

                if (ToolSel[i] == 3)
                {
                    // AxisUse bits are tested from X upward; for example, 0b0101 runs CulcRegs for
                    // axes 0 and 2. The first axis with an error counts once and ends the loop, so
                    // later axes of that step are not calculated.
                    int axisuse = AxisUse[i];
                    for (j = 0; j < 4; j++)
                    {
                        if ((axisuse & 0x01) == 1)
                        {
                            SelAxis = j;
                            ErrStr = "";
                            CulcRegs(fm1, i);

                            // Codes with no message here, including 1000, leave ErrStr empty and
                            // count as a pass.
                            switch (ErrorType[i])
                            {
                                case 1001: ErrStr = "全ての設定値がゼロ"; break;
                                case 1002: ErrStr = "PRFHの値が許容値より大きい"; break;
                                case 1003: ErrStr = "PRFH ≦ PRFL"; break;
                                case 1004: ErrStr = "倍率が大きくてPRFL速度が出せない"; break;
                                case 1005: ErrStr = "加速レートの値が許容値より大きい"; break;
                                case 1006: ErrStr = "減速レートの値が許容値より大きい"; break;
                                case 1007: ErrStr = "移動量が少ないためトップ速度に到達しない"; break;
                                case 1009: ErrStr = "最高速度が設定された上限値を超えている"; break;
                                case 1010: ErrStr = "最低速度が設定された上限値を超えている"; break;
                                case 1011: ErrStr = "距離の解析を伴う原点復帰動作が使用されている";
                                    break;
                            }
                            if (ErrStr != "")
                            {
                                wt.WriteLine("*** ERROR ***");
                                wt.WriteLine("      " + i.ToString() + " : " + ErrStr);
                                wt.WriteLine("");
                                ret = -1;
                                fm1.SampleError++;
                                break;
                            }
                        }
                        axisuse = axisuse >> 1;
                    }
                }
                // 入力選択を行っている場合のチェック

                if (ToolSel[i] == 4)
                {
                    // For input selection, COMM[i,2] values 1..4 pick a two-bit field of RENV1 and
                    // COMM[i,1] is the axis mask. Any selected axis with a nonzero field is
                    // reported: for example, field 2 with mask 3 and c_renv1[1] = 0x400 reports
                    // "Y_".
                    int ecode = 0;
                    int ecode2 = 0;
                    int work1 = COMM[i, 2];
                    int work2 = COMM[i, 1];

                    if (work1 > 0)
                    {
                        switch (work1)
                        {
                            case 0x01: ecode2 = 0x000300;
                                break;
                            case 0x02: ecode2 = 0x000c00;
                                break;
                            case 0x03: ecode2 = 0x003000;
                                break;
                            case 0x04: ecode2 = 0x00c000;
                                break;
                            default: ecode2 = 0;
                                break;
                        }
                        int nn,i0,ii;

                        for (nn=0,i0=work2,ii=1 ; nn < 4 ; nn++){
                            if ( (i0 & 0x1) == 0x1){
                                
                                if ((c_renv1[nn] & ecode2) != 0)
                                {
                                    ecode |= ii;
                                }
                            }
                            i0 = i0 >> 1;
                            ii = ii << 1;
                        }

                        if (ecode > 0)
                        {
                            string estr = "";

                            if ((ecode & 0x01) != 0) { estr += "X_"; }
                            if ((ecode & 0x02) != 0) { estr += "Y_"; }
                            if ((ecode & 0x04) != 0) { estr += "Z_"; }
                            if ((ecode & 0x08) != 0) { estr += "U_"; }

                            estr += "軸の環境設定１レジスタの設定内容の変更が必要です。";

                            wt.WriteLine("*** ERROR ***");
                            // The flow number is printed one-based, and hstr adds one space per
                            // digit so the second line lines up under the first.
                            string strln = (i+1).ToString();
                            int lncnt = strln.Length;
                            string hstr = "";
                            for(int k0=0;k0<lncnt;k0++){
                                hstr += " ";
                            }
                            wt.WriteLine("      フロー番号＝ " + (strln) + " : 指定された信号は入力ではありません。");
                            wt.WriteLine("                   " + hstr + "   " + estr);
                            wt.WriteLine("");

                            fm1.SampleError++;
                        }
                    }
                }
            }

       
            return(ret);
        }

        /******************************************************************
         * 下位2ﾊﾞｲﾄ分の文字列出力用関数（16進数表示）
         ******************************************************************/
        private void SetRegData(ref string str, uint dat)
        {
            uint value1,value2;
            
            // Emits only the low two bytes, low byte first, and replaces str: 0x12345678 gives ",
            // 0x78, 0x56".
            value1 = dat & 0xff;

            dat = dat >> 8;
            value2 = dat & 0xff;
            
            str= ", 0x" + value1.ToString("X02")+", 0x" + value2.ToString("X02");
        }

        /******************************************************************
         * べき乗計算用
         ******************************************************************/
        private int Pow(int pow)
        {
            // 2 to the power pow, by repeated doubling: Pow(6) = 64, and Pow(ax) is the bit for
            // axis ax.
            int ret=1;
            for (int i = 0; i < pow; i++)
            {
                ret *= 2;
            }
            return ret;
        }

        /******************************************************************
         * Tab数文字列生成用関数
         ******************************************************************/
        private string SetTab(int Max, int len,string tb,int tbc)
        {
            // Counts the tabs needed to go from column len to column Max. With Max=32 and tbc=4,
            // len 20 gives 12/4 = 3 tabs, and len 21 gives 11/4 = 2 plus 1 for the partial stop,
            // also reaching column 32.
            string st="";
            int n1 = Max-len;
            int n2 = len%tbc;

            n1 = n1 / tbc;
            if (n2 == 0) { n1 = n1; } else { n1++; }
            for (int i = 0; i < n1; i++) { st += tb; }
            return (st);
        }


        /******************************************************************
        *   サンプル（レジスタ書き込みデータ）の出力
        ******************************************************************/
        public virtual int SaveFile(Form1 fm1, StreamWriter wt, StreamWriter wte, string KeyWord, string FileCmt)
        {
            // Rtb の順 (PCL_REG_D の 0..7) に書き込むレジスタの名前
            string[] RegN = new string[] { "PRMV", "RFL", "PRFH", "PRUR", "PRDR", "RMG", "PRDP", "PRMD" };
            // True only when the button text is exactly this string; it decides whether axes
            // sharing a START value get separate start rows.
            bool Separat = (fm1.bt_genelate.Text == "サンプル出力\nスタートコマンドを 分離");
            // 1バイト目の上位2ビットがデバイス選択番号、下位4ビットが軸選択
            int Dsel = DevSelNumNow * Pow(6);
            string st, sd = "";

            // キーワードは配列名と ID になるので、空や他のファイルとの重複は出力しない
            if (KeyWord == "" || Array.IndexOf(FuncN, KeyWord, 0, FuncCnt) >= 0)
            {
                // Array.IndexOf searches only the first FuncCnt entries. On rejection nothing is
                // written and nothing is recorded.
                wte.WriteLine("*** ERROR ***");
                wte.WriteLine("      キーワード [" + KeyWord + "] が空か、他のファイルと重複しています。");
                wte.WriteLine("");
                fm1.SampleError++;
                return (-1);
            }

            wt.WriteLine(bk1 + "//==========================================================");
            wt.WriteLine(bk1 + "//  [" + KeyWord + "] " + FileCmt);
            wt.WriteLine(bk1 + "//    デバイス選択番号 = " + DevSelNumNow);
            wt.WriteLine(bk1 + "//    { 軸選択 + デバイス選択番号 * 0x40, レジスタ書き込みコマンド, データ下位, データ上位 }");
            wt.WriteLine(bk1 + "//    { 軸選択 + デバイス選択番号 * 0x40, スタートコマンド }");
            wt.WriteLine(bk1 + "//==========================================================");
            // The array is declared [][4]; start rows give only two initialisers, and C fills the
            // rest of each row with zeros.
            wt.WriteLine(bk1 + "const unsigned char " + KeyWord + "[][4] = {");

            // Steps are handled in order, so a ToolSel 4 step changes the PRMD output of every
            // later step until another such step; only ToolSel 3 steps emit rows.
            for (int tag = 0; tag < TabNum; tag++)
            {
                if (Ignore[tag]) { continue; }

                if (ToolSel[tag] == 4)
                {
                    // 入力信号の選択：これ以降の動作の PRMD を書き換える（条件 0 か軸なしで元に戻す）
                    // COMM の値は 1 大きい。0 (-1) はそのビットを変えない
                    for (int k = 0; k < 4; k++)
                    {
                        bool sel = (COMM[tag, 0] & 0xff) != 0 && (COMM[tag, 1] & Pow(k)) != 0;
                        Prmd_def[k] = !sel;
                        SelSig[k] = sel ? COMM[tag, 2] - 1 : 0;
                        SigLebel[k] = sel ? COMM[tag, 3] - 1 : 0;
                    }
                }
                if (ToolSel[tag] != 3) { continue; }

                wt.WriteLine(bk1 + tb + "// フロー番号 = " + (tag + 1) + " : " + Comnt[tag]);
                for (int ax = 0; ax < 4; ax++)
                {
                    if ((AxisUse[tag] & Pow(ax)) == 0) { continue; }
                    for (int u = 0; u < UsePatternMake; u++)
                    {
                        uint dat = PCL_REG_D[tag, ax, u];
                        // When an input selection is active, bits 4-5 come from SelSig and bit 6
                        // from SigLebel: 0x1238 with signal 2 and level 1 gives 0x1268.
                        if (u == PRMD && Prmd_def[ax] == false)
                        {
                            if (SelSig[ax] >= 0) { dat = (dat & ~0x30u) | (uint)((SelSig[ax] & 3) << 4); }
                            if (SigLebel[ax] >= 0) { dat = (dat & ~0x40u) | (uint)((SigLebel[ax] & 1) << 6); }
                        }
                        SetRegData(ref sd, dat);
                        // The first byte is Dsel | axis bit, so device 1 on axis Z gives 0x44. The
                        // second byte is RegW at index Rtb[u], so Rtb, RegW and RegN must stay in
                        // matching order.
                        st = "{0x" + (Dsel | Pow(ax)).ToString("X02") + ", 0x" + RegW[Rtb[u]].ToString("X02") + sd + "},";
                        wt.WriteLine(bk1 + tb + st + SetTab(32, st.Length, tb, TabC) + "// " + stAx[ax] + " " + RegN[u]);
                    }
                }

                // スタートコマンド：合体なら同じコマンドの軸をまとめて一度に、分離なら軸ごとに書く
                int done = 0;
                // done holds the axes already written. When not separating, later axes with the
                // same START value join the current one: with X and Z at 0x53 and Y at 0x52, this
                // gives a row 0x05 "XZ START" and then a row 0x02 "Y START".
                for (int ax = 0; ax < 4; ax++)
                {
                    if ((AxisUse[tag] & Pow(ax)) == 0 || (done & Pow(ax)) != 0) { continue; }
                    uint sta = PCL_REG_D[tag, ax, START];
                    int axs = Pow(ax);
                    string nm = stAx[ax];
                    for (int a2 = ax + 1; a2 < 4 && !Separat; a2++)
                    {
                        if ((AxisUse[tag] & Pow(a2)) != 0 && PCL_REG_D[tag, a2, START] == sta)
                        {
                            axs |= Pow(a2);
                            nm += stAx[a2];
                        }
                    }
                    done |= axs;
                    st = "{0x" + (Dsel | axs).ToString("X02") + ", 0x" + sta.ToString("X02") + "},";
                    wt.WriteLine(bk1 + tb + st + SetTab(32, st.Length, tb, TabC) + "// " + nm + " START");
                }
            }
            wt.WriteLine(bk1 + "};");
            wt.WriteLine("");

            // Recorded only after the array is fully written, so a rejected keyword never appears
            // in the definition tables.
            FuncN[FuncCnt] = KeyWord;
            FuncC[FuncCnt] = "// " + FileCmt;
            FuncID[FuncCnt] = ",ID_" + KeyWord;
            FuncCnt++;
            // ファイルの区切り。DATA2 では空行になり、最後の区切りは出力されない（FuncCnt - 1 まで）
            FuncN[FuncCnt++] = "";

            return (0);
        }

        /******************************************************************
        *   関数定義テーブルの出力
        ******************************************************************/
        public virtual void OutputDefinition_DATA2(Form1 fm1, StreamWriter wt1, StreamWriter wte, string DefiFile)
        {

            string st = "";
            int maxv1 = 0;
            int maxv2 = 0;
            int n1;

            // Finds the longest array name, ignoring blank separators.
            for (int i = 0; i < FuncCnt; i++)
            {
                if (FuncN[i] != null)
                {
                    if (FuncN[i] != "" )
                    {
                        if (maxv1 < FuncN[i].Length) { maxv1 = FuncN[i].Length; }
                    }
                }
            }
            // 23 is the length of the fixed text ",sizeof(" + ") / sizeof(" + "[0])", and 4 is "&"
            // plus "[0]". Each width is then raised to the next multiple of TabC, or by a full
            // TabC when it is already a multiple: a longest name of 10 gives 16 and 44.
            maxv2 = (maxv1 * 2 + 23);
            maxv1 = maxv1 + 4;
            n1 = maxv1 % TabC;
            maxv1 = maxv1 + (TabC - n1);
            n1 = maxv2 % TabC;
            maxv2 = maxv2 + (TabC - n1);

            // Stopping at FuncCnt - 1 drops the final separator; each blank entry before it
            // becomes an empty line.
            for (int i = 0; i < FuncCnt - 1; i++)
            {
                if (FuncN[i] != null && FuncN[i] != "")
                {
                    st = tb + ",{" + tb + "&";
                    st = st + FuncN[i] + "[0]";
                    st += SetTab(maxv1, FuncN[i].Length + 4, tb, TabC);
                    st = st + ",sizeof(" + FuncN[i] + ") / sizeof(" + FuncN[i] + "[0])";
                    st += SetTab(maxv2, (FuncN[i].Length * 2 + 23), tb, TabC);
                    st = st + "}" + tb + FuncC[i];
                }
                else { st = ""; }
                wt1.WriteLine(bk1+st);
            }
        }

        /******************************************************************
        *   PA_Definion_TBL.txtを読み込んで情報を作る
        ******************************************************************/
        public virtual void OutputDefinition_TBL_ID(Form1 fm1, StreamWriter wt0, StreamWriter wte, string DefiFile)
        {
            string st="";

            try{
                string s;
                // Read in the system default encoding, unlike the Shift-JIS input files.
                StreamReader rd = new StreamReader(DefiFile, System.Text.Encoding.Default);

                // Lines other than "[Insert]" are not copied to the output, and each "[Insert]"
                // line writes the full list of IDs.
                while( (s=rd.ReadLine()) != null ){
                    // [Insert]が出てくるところまで空読み
                    if (s != "[Insert]") { continue; }

                    int maxv1 = 0;
                    int n1;

                    for (int i = 0; i < FuncCnt; i++)
                    {
                        if (FuncN[i] != null)
                        {
                            if (FuncN[i] != "")
                            {
                                // The column width comes from the longest ",ID_" entry, rounded up
                                // the same way as in OutputDefinition_DATA2.
                                if (maxv1 < FuncID[i].Length) { maxv1 = FuncID[i].Length; }
                            }
                        }
                    }

                    n1 = maxv1 % TabC;
                    maxv1 = maxv1 + (TabC - n1);

                    for (int i = 0; i < FuncCnt - 1; i++)
                    {
                        if (FuncN[i] != null)
                        {
                            if (FuncN[i] != "")
                            {
                                // Each row is the ID, padding tabs, two more tabs and then the
                                // comment.
                                st = tb + FuncID[i];
                                st += SetTab(maxv1, FuncID[i].Length, tb, TabC);
                                st = st + tb + tb + FuncC[i];

                                wt0.WriteLine(bk1 + st);
                            }
                            else { st = ""; }
                        }
                    }
                }
                rd.Close();
                rd.Dispose();
            }catch(Exception e1){
                // The error goes both into the generated file as comment lines and into the error
                // log.
                wt0.WriteLine("//*************************************************");
                wt0.WriteLine("// ERROR");
                wt0.WriteLine("//  [ Definition_TBL_ID.txt ] を開くことができないため、共通定義の出力に失敗しました。");
                wt0.WriteLine("");
                wte.WriteLine("*** ERROR ***");
                wte.WriteLine("      [ Definition_TBL_ID.txt ] を開くことができないため、共通定義の出力に失敗しました。");
                wte.WriteLine("");
                fm1.SampleError++;
             }
        }

        /******************************************************************
        *   FLが同じファイルで使用されているかのチェック
        ******************************************************************/
        public virtual int FlChangeCheck(Form1 fm1, StreamWriter wte, ref int errc)
        {
            // Checks that FL (PCL_REG_D index 1) stays the same between consecutive ordinary
            // steps, and in a second pass across branches. Each mismatch adds to errc, and any
            // mismatch makes the result -1.
            int ret = 0;
            int t1 = -1;
            int i;
            string[] w1=new string[]{"X軸","Y軸","Z軸","U軸"};
            int t2,j;
            bool sflg = false;
            int u1=0;

            for (i = 0; i < TabNum; i++)
            {
                t2 = i;
                if (t2<0) { continue; }
                if(ToolSel[t2]<0) { continue; }

                // The high byte of COMM[t,0] is the step kind: 0 is an ordinary step, 0x300 breaks
                // the chain, and 0x200 is a branch that requires the second pass.
                j = COMM[t2, 0] & 0xff00;
                if (j == 0)
                {
                    // t1 and u1 hold the previous ordinary step and its axes. Only axes used by
                    // both steps are compared, and only when neither step has PTMODE 1: u1 =
                    // 0b0011 with 0b0110 compares only Y.
                    if (t1 == -1) {
                        t1 = t2;
                        u1 = AxisUse[t2];
                    }else{
                        //比較を条件に入れるように書き換え
                        int axisuse = AxisUse[t2];
                        int u2 = u1;
                        for (j = 0; j<4; j++)
                        {
                            if (((axisuse & 0x01) == 1) && ((u2 & 0x01) == 1))
                            {
                                if (PTMODE[t1, j] != 1 && PTMODE[t2, j] != 1)
                                {
                                    if (PCL_REG_D[t2, j, 1] != PCL_REG_D[t1, j, 1]){
                                        wte.WriteLine("*** ERROR ***");
                                        wte.WriteLine("      フロー番号＝ " + (t2 + 1).ToString() + " ：" + w1[j] + "の FL速度が変化しています。");
                                        wte.WriteLine("");

                                        errc++;
                                        ret = -1;
                                    }
                                }
                            }
                            axisuse = axisuse >> 1;
                            u2 = u2 >> 1;
                        }
                        // The current step becomes the reference for the next one.
                        t1 = t2;
                        u1 = AxisUse[t2];
                    }
                }
                else if (j == 0x300)
                {
                    t1 = -1;
                }
                else if (j == 0x200)
                {
                    sflg = true;
                }
            }
            // The second pass starts at step 2. At a 0x200 step it jumps to one before the step
            // whose start label matches the branch target, compares the first ordinary step it
            // reaches with t1, then returns to fromjmp to carry on after the branch.
            if (sflg == true)
            {
                int backjmp = 0;
                int fromjmp = 0;
                sflg = false;
                for (i = 2; i < TabNum; i++)
                {
                    t2 = i;
                    if (t2 < 0) { continue; }
                    if (ToolSel[t2] < 0) { continue; }

                    j = COMM[t2, 0] & 0xff00;
                    if (j == 0x300)
                    {
                        // A 0x300 step during a detour returns to the branch point, and u1 = 0
                        // leaves no axes to compare.
                        if (sflg) { sflg = false; i = fromjmp; }
                        u1 = 0;           // 使われている軸を使わせないため
                    }
                    else if (j == 0x200)
                    {
                        // Meeting the same branch step again ends the detour instead of jumping a
                        // second time.
                        if (sflg == true && backjmp == t2)
                        {
                            sflg = false;
                            i = fromjmp;
                        }
                        else
                        {
                            sflg = true;

                            backjmp = t2;
                            fromjmp = i;

                            if (LABEL_J[backjmp] != "")
                            {
                                int t4;
                                int j2 = 0;
                                for (j2 = 0; j2 < TabNum; j2++)
                                {
                                    t4 = j2;
                                    if (t4 < 0) { continue; }
                                    if (ToolSel[t4] < 0) { continue; }

                                    if (LABEL_S[t4] == LABEL_J[backjmp])
                                    {
                                        i = j2-1;
                                        break;
                                    }
                                }
                            }
                            // If no step carries the target label, i is still fromjmp and the
                            // detour is cancelled.
                            if (fromjmp == i)
                            {
                                sflg = false;
                                i = fromjmp;
                            }
                        }
                    }
                    else if (j == 0)
                    {
                        if (sflg == true)
                        {
                            int axisuse = AxisUse[t2];
                            int u2 = u1;
                            for (j = 0; j < 4; j++)
                            {
                                if (((axisuse & 0x01) == 1) && ((u2 & 0x01) == 1))
                                {
                                    if (PCL_REG_D[t2, j, 1] != PCL_REG_D[t1, j, 1])
                                    {

                                        wte.WriteLine("*** ERROR ***");
                                        wte.WriteLine("      フロー番号＝ " + (t2 + 1).ToString() + " ：" + w1[j] + "の FL速度が 分岐元より変化しています。");
                                        wte.WriteLine("");

                                        errc++;
                                        ret = -1;
                                    }
                                }
                                axisuse = axisuse >> 1;
                                u2 = u2 >> 1;
                            }

                            // One comparison per detour, then it resumes after the branch.
                            sflg = false;
                            i = fromjmp;
                        }
                        else
                        {
                            // Outside a detour, ordinary steps update the reference step and its
                            // axes.
                            t1 = t2;
                            u1 = AxisUse[t2];
                        }
                    }
                }
            }

            return (ret);
        }


    }
}
