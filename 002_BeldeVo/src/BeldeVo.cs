/*
 * Loads register values and port settings for up to four axes from text files at startup, shows
 * them in a grid, hex boxes and clickable port labels, lets the user edit them, and writes them
 * back on save. The constructor fixes the axis count and ini name from the command line. The Load
 * handler then builds the grid, reads the ini, a language file in the parent directory, a set file
 * that is deleted once read, and a menu-text file, and then paints. Register values live in the
 * static hRegSts array. hRegSts_org is a snapshot taken after loading and after each save, and the
 * close handler compares against it to decide whether to prompt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BeldeVo
{
    /// <summary>
    /// Several fields are static, so their values belong to the type rather than to one instance of
    /// the form.
    /// </summary>
    public class BeldeVo : Form
    {
        //========================================//
        //= 定数・変数設定エリア                 =//
        //========================================//
        //------------------------------//
        // Version
        public string Vre = "0.01";
        /// <summary>
        /// Appended together with Vre to the window title at the end of SetDataGridView.
        /// </summary>
        public string DatVer = "2022.10.25";

        //------------------------------//
        // 詳細設定用ダイアログ

        R4倍率設定レジスタ詳細設定 dlgR4倍率設定レジスタ詳細設定 = null;
        R7環境設定レジスタ詳細設定 dlgR7環境設定レジスタ詳細設定 = null;

        Modesetting dlgModSettion = null;
        AboutBox dlgAboutBox = null;              

        //------------------------//
        // Register
        public static int REGwrtAxis = 0;

        /// <summary>
        /// Live register state per axis, always four slots even when MAX_AXIS is smaller. The REG,
        /// STS and COM arrays inside are created in BeldeVo_Load, so no element may be touched
        /// before that runs.
        /// </summary>
        public static RegSts[] hRegSts = new RegSts[4];
        /// <summary>
        /// Snapshot of the REG values that CopyValue fills and CompValue compares with hRegSts when
        /// the form closes; only its REG arrays are allocated.
        /// </summary>
        public static RegSts[] hRegSts_org = new RegSts[4];

        /// <summary>
        /// Axis count set by the constructor from the first command-line argument. It sizes the
        /// grid columns, the visible panels, every save/load loop and the title text.
        /// </summary>
        public static int MAX_AXIS = 4;
        public static bool NV0071use = false;
        public static bool frmRDGEN = false;

        /// <summary>
        /// Read by CellFormatting: when true, grid row 9 in hex is padded to six digits instead of
        /// two.
        /// </summary>
        public static bool Spi_if = false;
        public static bool InitialSPIread = false;
        public static int SPI_ChipSel = 0x0;

        private int REGwrtIndex;
        /// <summary>
        /// Port-in-use flags indexed [axis, port]: 1 when in use, else 0. The loaders set a flag
        /// for any nonzero command or undo value, and the use labels toggle it.
        /// </summary>
        public int[,] port_k_v;
        /// <summary>
        /// Command value per axis and port. The labels set it to 16+port (shown blue) or 24+port
        /// (shown red); a loaded file may hold other values.
        /// </summary>
        public int[,] port_v;
        /// <summary>
        /// Undo counterpart of port_v, saved and loaded under the '# command-undo' header and
        /// painted the same way.
        /// </summary>
        public int[,] port_u_v;
        /// <summary>
        /// Use labels indexed [axis, port] for ports 0 to 3, filled in BeldeVo_Load; gray means
        /// unused and tomato means in use.
        /// </summary>
        public Label[,] port_k_l;
        public Label[,] port_l;
        public Label[,] port_u_l;
        public static int SpiEDGE;
        public static int SpiEDGP;

        public static string selectedcpuif;

        public static int maxseqnum = 15;

        public static bool demomode = false;



        //------------------------//
        // Monitor
        private DataGridView dgv;

        /// <summary>
        /// Registers per axis; every REG array and every register save, load, copy and compare loop
        /// uses this count of 16.
        /// </summary>
        public uint MAX_REG = 16;
        /// <summary>
        /// Number of grid rows; only ten registers are shown, with row 9 taken from REG[11] instead
        /// of REG[9].
        /// </summary>
        public uint MAX_VEW_REG = 10;
        /// <summary>
        /// Position in this array equals the REG index, so RegName[11] names REG[11]. LaunchDataSet
        /// uses it as the title of the value dialog.
        /// </summary>
        public string[] RegName = { "RMV", "RFL", "RFH", "RUD", "RMG", "RDP", "RIDL",
                                    "RENV", "RCUN", "RSTS", "RIDC", "RIOP", "RSPD",
                                    "RSPO", "RSPM", "PRMD" };

        /// <summary>
        /// REG index of the register whose name heads grid row 7.
        /// </summary>
        public int REGINDEX_RENV = 7;
        public int REGINDEX_OUTMD = 18;

        public int NV0071chip = 0;

        private byte[] REGwrtData = new byte[3];
        private bool REGwrtFlag = false;

        /// <summary>
        /// Value-entry dialog, created anew when null or already disposed; otherwise the open
        /// instance is only activated.
        /// </summary>
        private tbDataSet hInstDataSet = null;
        /// <summary>
        /// Button of the last MouseDown on the grid. The DoubleClick handler reads it to choose
        /// between editing a value and changing the display base.
        /// </summary>
        MouseButtons m_mb = MouseButtons.Left;
        /// <summary>
        /// Column and row under the last MouseDown, from the grid hit test; both are -1 over
        /// headers or empty space.
        /// </summary>
        private int HitCol = -1;
        private int HitRow = -1;

        private bool SPIClockChangeFlag = false;

        //------------------------//
        // Command
        private bool COMwrtFlag = false;
        public int COMwrtAxis = 0;
        private byte[] COMwrtData = new byte[1];
        private int COMrstFlag = 0;

        //------------------------//
        // Version
        public UInt32 CpuSoftVer = 0;
        public UInt32 FpgaVer = 0;

        //------------------------//
        // 設定用ダイアログ
        public int SetData = 0;
        public int SetBase = 10; // 10進数、16進数、2進数をそれぞれ10, 16, 2と設定する。
        /// <summary>
        /// Axis index handed on to the detail dialogs. It is set from the current grid column, from
        /// a label tag, from a text-box tag or to 0 by the menu, just before it is needed.
        /// </summary>
        public int SelAxis = 0;
        /// <summary>
        /// Bit mask handed on to the command dialog: the menu sets 0x0b (bits 0, 1 and 3), while a
        /// double-click on a command box sets exactly one bit.
        /// </summary>
        public int CommSet = 0x0b;

        //------------------------//
        // ini file
        string IniFileArg = "OBROVIK_PCD46x1_SPC.ini";
        /// <summary>
        /// Working directory captured at load; the ini, set file and menu-text file are all located
        /// relative to it.
        /// </summary>
        string stCurrentDir = "";
        /// <summary>
        /// Full path of the ini that BeldeVo_Load reads and SaveParameters overwrites.
        /// </summary>
        string iniFileName = "";

        //------------------------//
        // [reg] file
        string SetFileName = "";

        //------------------------//
        // menues
        public int Lng = 0;
        /// <summary>
        /// Menu texts indexed [language, form, entry], with language 0 from 'j' lines and 1 from
        /// 'e' lines of the menu-text file. Sized for three languages, 156 forms and 128 entries.
        /// </summary>
        public string[,,] FormMenu = new string[3, 156, 128];

        /// <summary>
        /// 1 once the user changed something through a label or the value dialog, 0 after a save.
        /// The close handler ORs in CompValue before testing it.
        /// </summary>
        public int modify = 0;

        /// <summary>
        /// Runs before Load, so MAX_AXIS and IniFileArg are final by the time SetDataGridView and
        /// the file readers use them.
        /// </summary>
        public BeldeVo()
        {
            InitializeComponent();

            MaximizeBox = false;
            
            // The array starts with the program path, so its count is one more than the number of
            // real arguments.
            string[] ComLine = Environment.GetCommandLineArgs();
            int Lcnt = 0;
            foreach (string arg in ComLine)
            {
                Lcnt++;
            }


            // Example: arguments '2 my.ini' give Lcnt 3, MAX_AXIS 2 and IniFileArg 'my.ini'; a
            // single argument '3' gives Lcnt 2, and 3 is not accepted, so MAX_AXIS falls back to
            // 4.
            if (Lcnt > 1)
            {
                MAX_AXIS = int.Parse(ComLine[1]);
                if (MAX_AXIS != 1 && MAX_AXIS != 2 && MAX_AXIS != 4)
                {
                    MAX_AXIS = 4;
                }
                if (Lcnt > 2)
                {
                    IniFileArg = ComLine[2];
                }
            }
            else
            {
                MAX_AXIS = 4;
            }
            return;
        }

        //-------------------------------------------------------------------//
        //M                    ●フォームイベント関数                　　　　　　M//
        //-------------------------------------------------------------------//
        //◆ BeldeVo_Load ◆
        private void BeldeVo_Load(object sender, EventArgs e)
        {
            int i;
            int j;
	        StreamReader sp;
            string ln;

            menuStrip1.CanOverflow = true;
            stCurrentDir = System.Environment.CurrentDirectory;

            // The grid has to be built first because the ini's base block writes cell Tags in
            // dgvMonitor.
            SetDataGridView();

            // All four slots are prepared whatever MAX_AXIS is, because DispCommValue reads
            // REG[15] of all four axes.
            for (i = 0; i < 4; i++)
            {
                hRegSts[i].REG = new int[MAX_REG];
                hRegSts_org[i].REG = new int[MAX_REG];
                hRegSts[i].STS = new byte[4];
                hRegSts[i].COM = new byte[4];
                // Fixed COM bytes 0x00, 0x40, 0x80 and 0xC0, which differ only in their top two
                // bits.
                hRegSts[i].COM[0] = 0x00;
                hRegSts[i].COM[1] = 0x40;
                hRegSts[i].COM[2] = 0x80;
                hRegSts[i].COM[3] = 0xc0;
            }
            port_k_v = new int[4, 8];
            port_v = new int[4, 8];
            port_u_v = new int[4, 8];
            // Rows are axes X, Y, Z, U and columns ports 0 to 3, matching the first two indexes of
            // port_k_v. The designer tags on the same labels encode the same axis and port.
            port_k_l = new Label[,] { { l_use_x0, l_use_x1, l_use_x2, l_use_x3}, { l_use_y0, l_use_y1, l_use_y2, l_use_y3 },
                                      { l_use_z0, l_use_z1, l_use_z2, l_use_z3 }, { l_use_u0, l_use_u1, l_use_u2, l_use_u3} };
            port_l = new Label[,] { { l_init_x0, l_init_x1, l_init_x2, l_init_x3}, { l_init_y0, l_init_y1, l_init_y2, l_init_y3 },
                                      { l_init_z0, l_init_z1, l_init_z2, l_init_z3 }, { l_init_u0, l_init_u1, l_init_u2, l_init_u3} };
            port_u_l = new Label[,] { { l_undo_x0, l_undo_x1, l_undo_x2, l_undo_x3}, { l_undo_y0, l_undo_y1, l_undo_y2, l_undo_y3 }, 
                                      { l_undo_z0, l_undo_z1, l_undo_z2, l_undo_z3 }, { l_undo_u0, l_undo_u1, l_undo_u2, l_undo_u3} };
            // Indexed [byte of REG[15], axis]. Rows 1 and 2 hold the same count boxes, and
            // DispCommValue skips row 2.
            tbs = new TextBox[,] { { tx_stsm_x, tx_stsm_y, tx_stsm_z, tx_stsm_u },
                                    { tx_cntm_x, tx_cntm_y, tx_cntm_z, tx_cntm_u },
                                    { tx_cntm_x, tx_cntm_y, tx_cntm_z, tx_cntm_u },
                                    { tx_outm_x, tx_outm_y, tx_outm_z, tx_outm_u } };
            //
	        // ini Read
            iniFileName = stCurrentDir + @"\" + IniFileArg;
            sp = null;
	        try{
		        sp = new StreamReader( iniFileName );
                // pp selects how a plain line is stored: 0 base flags, 1 register values, 2 undo
                // ports, 3 command ports. The value -2 ignores lines until the first recognised
                // header. rr counts base or register lines, u counts port lines and rx is the
                // axis.
                int pp = -2;
                int rr = 0;
                int rx = 0;
                int u = 0;
                while( (ln = sp.ReadLine()) != null )
                {
			        // A line starting with '#' is a header. An empty line makes ln[0] throw, which
			        // ends reading through the catch below and keeps whatever was read so far.
			        if( ln[0] == '#'){
				        // The language value is on the line right after this header: '0' selects
				        // Japanese (0) and anything else English (1).
				        if( ln.Contains("言語") ){
					        ln = sp.ReadLine();
					        if( ln[0] == '0' ){
						        Lng = 0;
					        }else{
						        Lng = 1;
                            }
                        }else if (ln.Contains("基数") ){
                            // Before the base lines are read, all ten rows of the current axis
                            // column are reset to hex, so lines missing from the file leave hex.
                            rr = 0;
                            pp = 0;
                            for (i = 0; i < MAX_VEW_REG; i++)
                            {
                                dgvMonitor.Rows[i].Cells[rx].Tag = 0x10;
                            }
				        }
				        else if( ln.Contains("レジスタ値の並び") ){
				        }
				        else if( ln.Contains("レジスタ値") ){
					        // Reached only after the 'レジスタ値の並び' test above fails, which must stay
					        // first because that header contains this text. The listing block it
					        // introduces consists of '#' lines only, so it stores nothing.
					        rr = 0;
                            pp = 1;
                            for (i = 0; i < MAX_REG; i++)
                            {
                                hRegSts[rx].REG[i] = 0;
                            }
                        }else if(  ln.Contains("command-undo") ){
					        u = 0;
					        pp = 2;
					        for( i=0; i<8; i++){
						        port_u_v[rx, i] = 0;
					        }
				        } else if (ln.Contains("command")) {
					        u = 0;
					        pp = 3;
					        for( i=0; i<8; i++){
						        port_k_v[rx, i] = 0;
						        port_v[rx, i] = 0;
					        }
				        } else if (ln.Contains("next axis")) {
					        rx++;
                            if (rx >= MAX_AXIS)
                            {
                                break;
                            }
                        }
			        }else{
				        // Base line: exactly '0' marks decimal (Tag 0x0a) and anything else hex
				        // (Tag 0x10). Only the first ten lines reach the grid; further lines are
				        // counted and dropped.
				        if( pp == 0){
					        if( rr < 10) {
						        int ba = 0x10;
						        if( ln == "0" ){
							        ba = 0x0a;
						        }
						        dgvMonitor.Rows[rr].Cells[rx].Tag = ba;
					        }
					        rr++;
				        }else if( pp == 1){
					        // Register line number rr of the current axis; a seventeenth value
					        // would index past REG and end reading through the catch.
					        hRegSts[rx].REG[rr] = int.Parse(ln);
					        rr++;
				        }else if( pp == 2){
					        port_u_v[rx, u] = int.Parse(ln);
					        // A nonzero port value marks the port in use, while a zero leaves the
					        // flag as the command block set it. Example: '00' keeps the flag, '26'
					        // sets it.
					        if( port_u_v[rx, u] != 0 ){
						        port_k_v[rx, u] = 1;
					        }
					        u++;
				        }else if( pp == 3 ){
					        port_v[rx, u] = int.Parse(ln);
					        if( port_v[rx, u] != 0 ){
						        port_k_v[rx, u] = 1;
					        }
					        u++;
				        }
			        }
		        }

		        sp.Close();
                sp.Dispose();
	        }catch{
                if (sp != null)
                {
                    sp.Close();
                    sp.Dispose();
                }
                MessageBox.Show(IniFileArg + " の読み込みに失敗したか、ファイルがないかのどちらかです。");
	        }

	//
	// reg file に　[Language]　情報があったら　このへな
	        string stf;
            // Keeps the path up to and including the last separator, which is the parent of the
            // working directory; for a working directory D\A\B this gives D\A\.
            stf = stCurrentDir.Substring(0,stCurrentDir.LastIndexOf(Path.DirectorySeparatorChar)+1) + "MP_Builder.ini";
            sp = null;
	        try{
		        sp = new StreamReader( stf );
		        ln = sp.ReadLine();

		        // Only the first character counts: 'A' selects language 0 and anything else
		        // language 1, overriding the ini. A missing file is ignored without a message.
		        if (ln[0] == 'A' ){
			        Lng = 0;
		        }else{
			        Lng = 1;
		        }
		        sp.Close();
                sp.Dispose();
	        }catch{}
	//
	// reg file
            SetFileName = stCurrentDir + @"\" + "set_file.ini";
	        sp = null;
	        // Same layout as the ini except that register values follow '# default' and there are
	        // no base or language blocks. 'rename port' sets pp to 99, which no branch handles, so
	        // its lines are skipped.
	        try{
		        sp = new StreamReader( SetFileName );
		        int pp = -2;
                int rr = 0;
                int rx = 0;
                int u = 0;
                while ((ln = sp.ReadLine()) != null)
                {
			        if( ln[0] == '#'){
				        if( ln.Contains("default") ){
                            rr = 0;
                            pp = 1;
                            for (i = 0; i < MAX_REG; i++)
                            {
                                hRegSts[rx].REG[i] = 0;
                            }
				        }else if(  ln.Contains("command-undo") ){
					        u = 0;
					        pp = 2;
					        for( i=0; i<8; i++){
						        port_u_v[rx, i] = 0;
					        }
                        }
                        else if( ln.Contains("command") )
                        {
					        u = 0;
					        pp = 3;
					        for( i=0; i<8; i++){
						        port_k_v[rx, i] = 0;
						        port_v[rx, i] = 0;
					        }
				        }else if( ln.Contains("rename port")){
					        u = 0;
					        pp = 99;
				        }else if( ln.Contains("next axis") ){
					        rx++;
                        }
			        }else{
				        if( pp == 1){
					        hRegSts[rx].REG[rr] = int.Parse(ln);
					        rr++;
				        }else if( pp == 2){
					        port_u_v[rx, u] = int.Parse(ln);
					        if( port_u_v[rx, u] != 0 ){
						        port_k_v[rx, u] = 1;
					        }
					        u++;
				        }else if( pp == 3 ){
					        port_v[rx, u] = int.Parse(ln);
					        if( port_v[rx, u] != 0 ){
						        port_k_v[rx, u] = 1;
					        }
					        u++;
				        }
			        }
		        }

		        sp.Close();
                sp.Dispose();
	        }catch{
                if (sp != null)
                {
                    sp.Close();
                    sp.Dispose();
                }
            }
	        //
            if( System.IO.File.Exists(SetFileName) == true ){
                // The set file is deleted after reading, so it affects a single start; a failed
                // delete is ignored. makeSetFile writes it again on every save.
                try
                {
                    System.IO.File.Delete(SetFileName);
                }catch{
                    stf = "";
                }
            }

	        //---ポートの表示に基づいて正しいポートだけを表示するようにする
	        for( i=0; i<MAX_AXIS; i++){
		        // Only ports 0 to 3 are painted, though eight values per axis are loaded and
		        // saved. Example for port j = 2: value 26 (24+2) paints red, and 18 or any other
		        // value paints blue.
		        for( j=0; j<4; j++){
			        if( port_k_v[i, j] == 0 ){
				        port_k_l[i, j].ForeColor = Color.Gray;
				        port_l[i, j].ForeColor = Color.Gray;
				        port_u_l[i, j].ForeColor = Color.Gray;
			        } else {
				        port_k_l[i, j].ForeColor = Color.Tomato;
				        if( port_v[i, j]-24-j == 0 ){
					        port_l[i, j].ForeColor = Color.Red;
				        } else {
					        port_l[i, j].ForeColor = Color.Blue;
				        }
				        if( port_u_v[i, j]-24-j == 0 ){
					        port_u_l[i, j].ForeColor = Color.Red;
				        } else {
					        port_u_l[i, j].ForeColor = Color.Blue;
				        }
			        }
		        }
	        }

	//---言語の基になるファイル(BeldeVo_menu_text.ini)を読み込む
	        string mifile;
	        mifile = stCurrentDir + @"\" + "BeldeVo_menu_text.ini";
	        sp = null;
	        try{
		        // Read as Shift-JIS, while the ini is read with the StreamReader default and
		        // written as UTF-8.
		        sp = new StreamReader( mifile, System.Text.Encoding.GetEncoding("shift_jis") );
		        int pp;
		        // pp is the form index here. Starting at -1 means the first marker line makes it
		        // 0; a text line before any marker would use index -1 and throw.
		        pp = -1;
		        j=0;
		        int ll=0;
                while( (ln = sp.ReadLine()) != null )
                {
			        if( ln[0] == '#'){
				        // ---- Do nothing ---
			        }else{
				        if( ln.Contains("Form nunber countup !!") ){
					        pp++;
					        j=0;
				        }else{
					        // Example: 'j:ファイル' followed by 'e:File' stores both at entry j = 0
					        // for languages 0 and 1, and only the 'e' line moves j on to 1. A line
					        // starting with neither letter reuses the previous language.
					        if( ln[0] == 'j' ){
						        ll = 0;
					        }else if( ln[0] == 'e' ){
						        ll = 1;
					        }
					        // The first two characters, the language letter and its separator, are
					        // dropped.
					        FormMenu[ll, pp, j] = ln.Substring(2, ln.Length-2);
					        j += ll;
				        }
			        }
		        }
		        sp.Close();
                sp.Dispose();
	        }catch{
		        string ng="";
                if (sp != null)
                {
                    sp.Close();
                    sp.Dispose();
                    if (Lng == 0)
                    {
                        ng = "言語データの取り込みに失敗しました。";
                    }
                    else
                    {
                        ng = "Failed to import the language data. ";
                    }
                    MessageBox.Show("menu_text\nBeldeVo_menu_text.ini");
                }
                else
                {
                    if (Lng == 0)
                    {
                        ng = "言語データがありません。";
                    }
                    else
                    {
                        ng = "There is no language data. ";
                    }
                    MessageBox.Show("言語データがありません。\nBeldeVo_menu_text.ini");
                }
                MessageBox.Show(ng + "\n\nBeldeVo_menu_text.ini");
	        }

            
            // Placed after both language sources and the menu-text file, so the last Lng value
            // wins and the texts are present.
            SetLangMain();

            // The snapshot is taken only after all loading, so loaded values do not count as
            // changes when the form closes.
            CopyValue();



            DispValue();
            DispCommValue();

            return;
        }
        //
        // ------------------------------------------------------------//
        // ------------------------------------------------------------//
        // ------------------------------------------------------------//
        private void DispValue()
        {
	        int j;

            // Grid row j shows REG[j], but row 9 (RIOP) shows REG[11]; REG[15] appears in the
            // command boxes instead.
            for (int X = 0; X < MAX_AXIS; X++)
            {
                for (j = 0; j < MAX_VEW_REG; j++)
                {
                    dgv[X, j].Value = hRegSts[X].REG[j == 9 ? 11 : j];
                }
            }
        }

        private void DispCommValue()
        {
            
            // Fills the command boxes of all four axes, including hidden panels, with two hex
            // digits per byte of REG[15].
            for (int X = 0; X < 4; X++)
            {
                // GetBytes returns the bytes in machine order, so on little-endian hosts byte 0 is
                // the lowest. Example: 0x20000000 gives 00 00 00 20, so the status and count boxes
                // show 00 and the output box shows 20.
                byte[] txbuf = BitConverter.GetBytes(hRegSts[X].REG[15]);

                for (int i = 0; i < 4; i++)
                {
                    // Row 2 of tbs points to the same boxes as row 1, so skipping byte 2 keeps
                    // byte 1 in the count boxes.
                    if (i != 2)
                    {
                        tbs[i, X].Text = txbuf[i].ToString("X2");
                    }
                }
            }
        }

        private void SetLangMain()
        {
            // Check marks follow Lng so that only the current language is ticked.
            if (Lng == 0)
            {
                日本語JToolStripMenuItem.Checked = true;
                英語EToolStripMenuItem.Checked = false;
            }
            else
            {
                日本語JToolStripMenuItem.Checked = false;
                英語EToolStripMenuItem.Checked = true;
            }
            //ファイルFToolStripMenuItem
            int i = 2;
            // i grows after each read, so these items must stay in this order to match entries 2
            // to 12 of form 0. Entries 0 and 1 are reserved for the close prompt.
            ファイルFToolStripMenuItem.Text = FormMenu[Lng, 0, i++];
            exitEToolStripMenuItem1.Text = FormMenu[Lng, 0, i++];
            tOOLTToolStripMenuItem1.Text = FormMenu[Lng, 0, i++];
            倍率BToolStripMenuItem.Text = FormMenu[Lng, 0, i++];
            環境KToolStripMenuItem.Text = FormMenu[Lng, 0, i++];
            コマンドCToolStripMenuItem.Text = FormMenu[Lng, 0, i++];
            ヘルプHToolStripMenuItem.Text = FormMenu[Lng, 0, i++];
            言語LToolStripMenuItem.Text = FormMenu[Lng, 0, i++];
            日本語JToolStripMenuItem.Text = FormMenu[Lng, 0, i++];
            英語EToolStripMenuItem.Text = FormMenu[Lng, 0, i++];
            バージョン情報AToolStripMenuItem.Text = FormMenu[Lng, 0, i++];

        }

        //========================================//
        //= DataGridView設定エリア               =//
        //========================================//

        private void SetDataGridView()
        {
            int R = 0;

            // dgv and dgvMonitor refer to the same grid; the rest of the code uses either name.
            dgv = dgvMonitor;

            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.MintCream; // ●
            dgv.RowHeadersDefaultCellStyle.BackColor = Color.MintCream; // ●
            dgv.EnableHeadersVisualStyles = false;

            int RowsHeaderWidth;
            int ColmnHeaderHeight;
            int ColmnWidth;
            int RowHeight;
            int ColmnDiff;  //Increase in column width per column

            //ヘッダ計設定
            RowsHeaderWidth = 80;
            ColmnHeaderHeight = 24;

            //大きさ設定
            ColmnWidth = 100;
            // Mono draws no cell text in a row under 18 px (its default font is 13 px high).
            RowHeight = 18;
            // Extra width per column: 1 px for four axes, 3 for two and 4 for one.
            ColmnDiff = (  5) - MAX_AXIS;

            dgv.Columns[0].Width = ColmnWidth;
            // Column 0 comes from the designer. Columns for Y, Z and U are added here and named
            // with the axis letter plus '軸'.
            for (int i = 1; i < MAX_AXIS; i++)
            {
                dgv.Columns.Add(new DataGridViewTextBoxColumn());
                dgv.Columns[i].Name = getREGAXIS(i) + "軸";
                dgv.Columns[i].HeaderText = dgv.Columns[i].Name;
                dgv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgv.Columns[i].Width = ColmnWidth;
            }

            // Ten rows are added in grid order. Row 8 is RCUN (RegName[8]) and row 9 is RIOP
            // (RegName[11]), which matches the REG[11] mapping in DispValue and LaunchDataSet.
            R = dgv.Rows.Add();
            dgv.Rows[R].Height = RowHeight;
            dgv.Rows[R].HeaderCell.Value = ("RMV");

            R = dgv.Rows.Add();
            dgv.Rows[R].Height = RowHeight;
            dgv.Rows[R].HeaderCell.Value = ("RFL");

            R = dgv.Rows.Add();
            dgv.Rows[R].Height = RowHeight;
            dgv.Rows[R].HeaderCell.Value = ("RFH");

            R = dgv.Rows.Add();
            dgv.Rows[R].Height = RowHeight;
            dgv.Rows[R].HeaderCell.Value = ("RUD");

            R = dgv.Rows.Add();
            dgv.Rows[R].Height = RowHeight;
            dgv.Rows[R].HeaderCell.Value = ("RMG");

            R = dgv.Rows.Add();
            dgv.Rows[R].Height = RowHeight;
            dgv.Rows[R].HeaderCell.Value = ("RDP");

            R = dgv.Rows.Add();
            dgv.Rows[R].Height = RowHeight;
            dgv.Rows[R].HeaderCell.Value = ("RIDL");

            R = dgv.Rows.Add();
            dgv.Rows[R].Height = RowHeight;
            dgv.Rows[R].HeaderCell.Value = (RegName[REGINDEX_RENV]);

            R = dgv.Rows.Add();
            dgv.Rows[R].Height = RowHeight;
            dgv.Rows[R].HeaderCell.Value = (RegName[8]);
            
            R = dgv.Rows.Add();
            dgv.Rows[R].Height = RowHeight;
            dgv.Rows[R].HeaderCell.Value = (RegName[11]);

            dgv.AllowUserToResizeColumns = false;
            dgv.AllowUserToResizeRows = false;

            dgv.Columns[0].Resizable = DataGridViewTriState.False;
            dgv.Rows[0].Resizable = DataGridViewTriState.False;

            //
            p_com_x.Left = RowsHeaderWidth;
            // Each command panel starts one 100 px column plus one pixel to the right of the
            // previous one, so the panels line up under the grid columns. The port panels copy
            // these offsets.
            p_com_y.Left = p_com_x.Left + (100 + 1);
            p_com_z.Left = p_com_y.Left + (100 + 1);
            p_com_u.Left = p_com_z.Left + (100 + 1);

            p_port_x.Left = p_com_x.Left;
            p_port_y.Left = p_com_y.Left;
            p_port_z.Left = p_com_z.Left;
            p_port_u.Left = p_com_u.Left;

            // PCDX is subtracted from the grid width below; a single axis uses 1 instead of 5 - 1
            // = 4.
            int PCDX = 5 - MAX_AXIS;
            if (MAX_AXIS == 1)
            {
                PCDX = 1;
                p_port_y.Visible = false;
                p_port_z.Visible = false;
                p_port_u.Visible = false;
            }
            else if (MAX_AXIS == 2)
            {
                PCDX = 5 - MAX_AXIS;
                // PCD4621
                p_port_z.Visible = false;
                p_port_u.Visible = false;
            }
            dgv.RowHeadersWidth = RowsHeaderWidth;
            dgv.ColumnHeadersHeight = ColmnHeaderHeight;
            // Example widths: 4 axes 80+101*4-1 = 483, 2 axes 80+103*2-3 = 283, 1 axis 80+104-1 =
            // 183. Height with 10 rows is 24+18*10-4 = 200.
            dgv.Width = RowsHeaderWidth + (ColmnWidth + ColmnDiff) * MAX_AXIS - PCDX;
            dgv.Height = ColmnHeaderHeight + RowHeight * dgv.Rows.Count - 4;

            // Hides panels of unused axes, picks the base title by axis count and places the
            // button panel 70 px left of the last visible port panel.
            switch (MAX_AXIS)
            {
                case 1:
                    Text = "Hard set : PCD4611A";
                    p_bt.Left = p_port_x.Left - 70;
                    p_port_z.Visible = false;
                    p_port_u.Visible = false;
                    p_com_y.Visible = false;
                    p_com_z.Visible = false;
                    p_com_u.Visible = false;
                   break;
                case 2:
                    Text = "Hard set : PCD4621A";
                    p_bt.Left = p_port_y.Left - 70;
                    p_port_z.Visible = false;
                    p_port_u.Visible = false;
                    p_com_z.Visible = false;
                    p_com_u.Visible = false;
                    break;
                default: // 4
                    p_bt.Left = p_port_u.Left - 70;
                    Text = "Hard set : PCD4641A";
                    p_port_z.Visible = true;
                    p_port_u.Visible = true;
                    break;
            }
            Text = Text + "     Ver=" + Vre + " (" + DatVer + ")";

            p_bt.Top = p_port_x.Top + p_port_x.Height;

            // Width repeats the grid's left margin on both sides. Height stacks the grid, a
            // command panel, a port panel and the button panel, plus 34 px.
            int fw = dgv.Left * 2 + dgv.Width + 1;
            int fh = dgv.Height + p_com_x.Height + p_port_x.Height + p_bt.Height + 34;

            this.ClientSize = new System.Drawing.Size(fw, fh);

        }

        //-------------------------------------------------------------------//
        //M                    ●フォームイベント関数                　　　　　　M//
        //-------------------------------------------------------------------//
        //◆ BeldeVo_Shown ◆
        private void BeldeVo_Shown(object sender, EventArgs e)
        {
            // Runs after Load has sized the form, so centring on the primary screen uses the final
            // width and height.
            this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
            this.Top = (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
            this.StartPosition = FormStartPosition.Manual;
        }


        private void Bt_save_Click(object sender, EventArgs e)
        {
            // SaveParameters writes the ini and makeSetFile the set file. CopyValue then refreshes
            // the snapshot and modify is cleared, so closing right after a save does not prompt.
            SaveParameters();
            makeSetFile();
            CopyValue();
            modify = 0;
        }

        private void Bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        //--------------------------------------------------------------
        //---
        private void makeSetFile()
        {
            // Overwrites the set file (append false) in Shift-JIS with the layout BeldeVo_Load
            // reads. Each axis gets '# default' and MAX_REG values, then eight '# command' and
            // eight '# command-undo' lines, and axes are separated by '# next axis'.
            StreamWriter sw = new StreamWriter(SetFileName, false, System.Text.Encoding.GetEncoding("shift_jis"));

            for (int ua = 0; ua < MAX_AXIS; ua++)
            {
                if (ua > 0)
                {
                    sw.Write("##########################################\n");
                    sw.Write("# next axis\n");
                }

                sw.Write("# default\n");
                for (int ra = 0; ra < MAX_REG; ra++)
                {
                    sw.Write(hRegSts[ua].REG[ra].ToString() + "\n");
                }

                sw.Write("# command\n");
                for (int i = 0x10, ii = 0; ii < 8; i++, ii++)
                {
                    // A port not in use is written as '00', which the loader reads as 0, so the
                    // port stays unused after a reload. 'd02' pads to at least two digits, e.g. 5
                    // becomes '05'.
                    if (port_k_v[ua, ii] == 1)
                    {
                        sw.Write(port_v[ua, ii].ToString("d02") + "\n");
                    }
                    else
                    {
                        sw.Write("00\n");
                    }
                }
                sw.Write("# command-undo\n");
                for (int pi2 = 0x10, ii = 0; ii < 8; pi2++, ii++)
                {
                    if (port_k_v[ua, ii] == 1)
                    {
                        sw.Write(port_u_v[ua, ii].ToString("d02") + "\n");
                    }
                    else
                    {
                        sw.Write("00\n");
                    }
                }
            }
            sw.Close();
            sw.Dispose();
        }
        //-------------------------------//
        // iniファイルの保存
        //-------------------------------//
        private void SaveParameters()
        {
            // Overwrites the ini as UTF-8 in the header format BeldeVo_Load parses. Every axis
            // block repeats the language line, and the loader keeps the last one it reads.
            TextWriter tw = new StreamWriter(iniFileName, false, System.Text.Encoding.GetEncoding("UTF-8"));


            for (int i = 0; i < MAX_AXIS; i++)
            {
                string sx;
                // The axis letter is appended to the base and register headers; the loader matches
                // only the header text, so the letter does not affect reading.
                if (i == 0)
                {
                    sx = "X";
                }
                else
                {
                    tw.Write("##########################################\n");
                    tw.Write("# next axis\n");
                    switch (i)
                    {
                        case 1:
                            sx = "Y";
                            break;
                        case 2:
                            sx = "Z";
                            break;
                        default:
                            sx = "U";
                            break;
                    }
                }

                //
                //---言語を指定に従うようにする。
                //      Lng 0:jp 1:Eng
                tw.Write("# 言語\n");
                tw.Write(Lng + "\n");
                tw.Write("# 基数-" + sx + "\n"); // Base
                int m = 0;
                // Writes MAX_REG - 1 = 15 base lines: 1 for a hex cell and 0 otherwise, and 0 for
                // rows past the ten grid rows. A binary cell (Tag 2), or a cell whose Tag is still
                // null and converts to 0, is written as 0, which the loader reads back as decimal.
                for (int i1 = 0; i1 < MAX_REG - 1; i1++)
                {
                    m = 0;
                    if ((i1) < MAX_VEW_REG && Convert.ToInt32(dgvMonitor.Rows[i1].Cells[i].Tag) == 0x10)
                    {
                        m = 1;
                    }
                    tw.Write(m + "\n");
                }

                tw.Write("# レジスタ値-" + sx + "\n"); // Resister
                m = 0;
                for (int i1 = 0; i1 < MAX_REG; i1++)
                {
                    tw.Write(hRegSts[i].REG[i1] + "\n");
                }

                tw.Write("# command\n");
                for (int p = 0; p < 8; p++)
                {
                    if (port_k_v[i, p] == 1)
                    {
                        tw.Write(port_v[i, p].ToString("d02") + "\n");
                    }
                    else
                    {
                        tw.Write("00" + "\n");
                    }
                }

                int i_x = 16;
                tw.Write("# command-undo\n");
                for (int p = 0; p < 8; p++, i_x++)
                {
                    if (port_k_v[i, p] == 1)
                    {
                        tw.Write(port_u_v[i, p].ToString("d02") + "\n");
                    }
                    else
                    {
                        tw.Write("00" + "\n");
                    }
                }

                //
                if (i == 0)
                {
                    // The register-name listing is written once, after the first axis block. All
                    // its lines start with '#', and its header is matched by the loader's no-op
                    // branch.
                    tw.Write("##########################################\n");
                    tw.Write("# レジスタ値の並び\n");
                    tw.Write("# RMV\n");
                    tw.Write("# RFL\n");
                    tw.Write("# RFH\n");
                    tw.Write("# RUD\n");
                    tw.Write("# RMG\n");
                    tw.Write("# RDP\n");
                    tw.Write("# RIDL\n");
                    tw.Write("# RENV\n");
                    tw.Write("# RCUN\n");
                    tw.Write("# RSTS   書き込みは無効\n");
                    tw.Write("# RIDC   書き込みは無効\n");
                    tw.Write("# RIOP\n");
                    tw.Write("# RSPD   書き込みは無効\n");
                    tw.Write("# RSPO\n");
                    tw.Write("# RSPM\n");
                    tw.Write("# PRMD   制御コマンドなど\n");
                }
            }
            tw.Close();
            tw.Dispose();
        }

        //========================
        // X軸 -> X


        // X左の軸名
        public static string getREGAXIS(int X)
        {
            // Maps 0 to 3 to X, Y, Z and U, and any other value to an empty string.
            string s;
            switch (X)
            {
                case 0:
                    s = "X";
                    break;
                case 1:
                    s = "Y";
                    break;
                case 2:
                    s = "Z";
                    break;
                case 3:
                    s = "U";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;
        }


        //--------------------------------------------------------------
        //---
        private void BeldeVo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears when a port label was changed or a register differs from the last
            // snapshot. Answering No keeps the form open; Yes closes without saving.
            modify |= CompValue();
            if (modify == 1)
            {
                // The message text and caption are entries 0 and 1 of form 0 from the menu-text
                // file, in the current language.
                if (MessageBox.Show(FormMenu[Lng, 0, 0], FormMenu[Lng, 0, 1], MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                }

            }
            return;
        }

        //--------------------------------------------------------------
        //---

        private void レジスタ保存SToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void レジスタ設定LToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void exitEToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //
        // Monitor 
        //--------------------------------------------------------------
        private void Launch_倍率()
        {
            // The axis comes from the column of the current cell, whatever row is selected. The
            // grid is redrawn from hRegSts after the modal dialog closes and gets the focus back.
            SelAxis = dgvMonitor.CurrentCellAddress.X;
            dlgR4倍率設定レジスタ詳細設定 = new R4倍率設定レジスタ詳細設定();
            dlgR4倍率設定レジスタ詳細設定.Owner = this;
            dlgR4倍率設定レジスタ詳細設定.ShowDialog();

            int dlgSetDataR4 = SetData;
            dlgR4倍率設定レジスタ詳細設定.Dispose();

            DispValue();
            dgv.Focus();

        }
        private void Launch_環境()
        {
            // Same flow as Launch_倍率 for the environment dialog: axis from the current column,
            // modal dialog, then a redraw.
            DataGridView lt = dgvMonitor;
            SelAxis = dgvMonitor.CurrentCellAddress.X;
            dlgR7環境設定レジスタ詳細設定 = new R7環境設定レジスタ詳細設定();
            dlgR7環境設定レジスタ詳細設定.Owner = this;
            dlgR7環境設定レジスタ詳細設定.ShowDialog();

            int dlgSetDataR7 = SetData;
            dlgR7環境設定レジスタ詳細設定.Dispose();

            DispValue();
            lt.Focus();
        }
        //--------------------------------------------------------------
        //---
        private void LaunchDataSet()
        {
            // Grid row 9 shows REG[11], so the same mapping is applied before the register is read
            // or written.
            int Row = HitRow;
            if (Row == 9)
            {
                Row = 11;
            }
            // Read as unsigned, so a negative register shows without a sign; e.g. -1 appears as
            // FFFFFFFF in hex.
            UInt32 bf = (UInt32)hRegSts[dgvMonitor.CurrentCellAddress.X].REG[Row];
            UInt32 bb = 0;
            if ((hInstDataSet == null) || (hInstDataSet.IsDisposed))
            {
                hInstDataSet = new tbDataSet();
                hInstDataSet.Owner = this;
                // Only Tag 0x0a opens the dialog in decimal with 'd'. Any other Tag, including
                // binary and null, opens it in hex with 'h'.
                if (Convert.ToInt32(dgv[HitCol, HitRow].Tag) == 0x0a)
                {
                    hInstDataSet.l_base.Text = "d";
                    hInstDataSet.tb_data.Text = bf.ToString();
                }
                else
                {
                    hInstDataSet.l_base.Text = "h";
                    hInstDataSet.tb_data.Text = bf.ToString("X");
                }
                hInstDataSet.l_name.Text = RegName[Row];
                hInstDataSet.ShowDialog();
                // On confirm, the text is parsed in the same base, and text that does not parse
                // throws. The register and modify change only when the value differs, so
                // confirming an unchanged value leaves nothing pending.
                if (hInstDataSet.SetFlag == true)
                {
                    if (Convert.ToInt32(dgv[HitCol, HitRow].Tag) == 0x0a)
                    {
                        bb = UInt32.Parse(hInstDataSet.tb_data.Text);
                    }
                    else
                    {
                        bb = UInt32.Parse(hInstDataSet.tb_data.Text, System.Globalization.NumberStyles.HexNumber);
                    }
                    if (bf != bb)
                    {
                        hRegSts[dgvMonitor.CurrentCellAddress.X].REG[Row] = (int)bb;
                        modify = 1;
                    }
                }
                hInstDataSet.Dispose();
            }
            else
            {
                hInstDataSet.Activate();
            }
            DispValue();
        }
        //
        // COMMAND
        //--------------------------------------------------------------
        //---
        private void Launch_Command()
        {
            // Shows the command dialog modally and disposes it; the REG[15] boxes are refreshed
            // afterwards in either branch.
            if ((dlgModSettion == null) || (dlgModSettion.IsDisposed))
            {
                dlgModSettion = new Modesetting();
                dlgModSettion.Owner = this;
                dlgModSettion.ShowDialog();
                dlgModSettion.Dispose();
            }
            else
            {
                dlgModSettion.Activate();
            }
            DispCommValue();
        }
        //--------------------------------------------------------------
        //---
        private void 倍率BToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Launch_倍率();
        }

        private void 環境KToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Launch_環境();
        }

        private void コマンドCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu entry targets axis X with the fixed mask 0x0b.
            SelAxis = 0;
            CommSet = 0x0b; // b'1011
            Launch_Command();
        }

        private void バージョン情報AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the two version fields as they stand when the menu item is clicked.
            dlgAboutBox = new AboutBox(CpuSoftVer, FpgaVer);
            dlgAboutBox.Owner = this;
            dlgAboutBox.ShowDialog();
            dlgAboutBox.Dispose();
        }
        //--------------------------------------------------------------
        //---
        private void dgvMonitor_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgvM = dgvMonitor;
            // In the ten grid rows, nonzero values are drawn blue, with sky blue while selected.
            if (e.RowIndex < 10 && e.Value != null )
            {
                if (Convert.ToInt32(e.Value) != 0)
                {
                    e.CellStyle.ForeColor = Color.Blue;
                    e.CellStyle.SelectionForeColor = Color.SkyBlue;
                }
            }

            // The base is chosen by the cell Tag. Anything other than 0x0a or 2 is hex; a null Tag
            // converts to 0 and also lands here. 0x0a is decimal and 2 is binary.
            if (Convert.ToInt32(dgvM[e.ColumnIndex, e.RowIndex].Tag) != 0x0a &&
                Convert.ToInt32(dgvM[e.ColumnIndex, e.RowIndex].Tag) != 2)
            {
                string form_str;

                // Hex width by row: row 0 with 1000 gives '0003E8 h', row 1 with 100 gives '0064
                // h', row 6 with 3 gives '03 h'. Rows above 9 do not exist in this grid.
                switch (e.RowIndex)
                {
                    case 0:
                    case 8:
                    case 19: // SPIRSTS
                    case 20: // SPIRIDC
                    case 21: 
                    case 22:
                    case 23: // SPIRCTRL // SPIのコントロール・・・
                        form_str = "X6";
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 10:
                        form_str = "X4";
                        break;
                    case 6:
                    case 7:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                        form_str = "X2";
                        break;
                    case 9:
                        if (Spi_if == true)
                        {
                            form_str = "X6";
                        }
                        else
                        {
                            form_str = "X2";
                        }
                        break;
                    default:
                        form_str = "X";
                        break;
                }
                // When bit 0 of the axis's STS[3] is set, row 5 widens to six digits and row 7 to
                // four.
                if ((hRegSts[e.ColumnIndex].STS[3] & 1) != 0)
                {
                    switch (e.RowIndex)
                    {
                        case 5:
                            form_str = "X6";
                            break;
                        case 7:
                            form_str = "X4";
                            break;
                    }
                }

                e.Value = Convert.ToInt32(e.Value).ToString(form_str) + " h";
            }
            else if (Convert.ToInt32(dgvM[e.ColumnIndex, e.RowIndex].Tag) == 0x0a)
            {
                // Decimal adds ' d' to the plain number in every row; both switch branches produce
                // the same text.
                switch (e.RowIndex)
                {
                    case 19:
                    case 20:
                    case 21:
                    case 22: 
                    case 23:
                        e.Value = Convert.ToInt32(e.Value).ToString() + " d";
                        break;
                    default:
                        e.Value = Convert.ToInt32(e.Value).ToString() + " d";
                        break;
                }
            }
            else
            {
                // Binary: row 7 pads to 16 digits when STS[3] bit 0 is set and otherwise not at
                // all (pad to 1). Other rows pad to 8, e.g. 5 becomes '00000101 b'.
                if (e.RowIndex == 7)
                {
                    if ((hRegSts[e.ColumnIndex].STS[3] & 1) != 0)
                    {
                        e.Value = Convert.ToString(Convert.ToInt32(e.Value), 2).PadLeft(16, '0') + " b";
                    }
                    else
                    {
                        e.Value = Convert.ToString(Convert.ToInt32(e.Value), 2).PadLeft(1, '0') + " b";
                    }

                }
                else
                {
                    e.Value = Convert.ToString(Convert.ToInt32(e.Value), 2).PadLeft(8, '0') + " b";
                }
            }
            // Tells the grid the returned string is final, so it is shown without further
            // formatting.
            e.FormattingApplied = true;
        }
        //--------------------------------------------------------------
        //---
        private void dgvMonitor_MouseDown(object sender, MouseEventArgs e)
        {
            m_mb = e.Button; //ダイアログのキャンセル判定に使う

            // The hit test runs here because DoubleClick gives no coordinates; the double-click
            // handler then reads HitCol and HitRow.
            DataGridView.HitTestInfo ht = ((DataGridView)sender).HitTest(e.X, e.Y);

            HitCol = ht.ColumnIndex;
            HitRow = ht.RowIndex;
        }

        private void dgvMonitor_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgvM = (DataGridView)sender;

            //セル以外をクリックして戻ってきた場合は、前回の選択を解除する。
            if (e.ColumnIndex < 0 && e.RowIndex < 0)
            {
                dgvM.ClearSelection();
                return;
            }

            return;
        }
        //--------------------------------------------------------------
        //---
        private void dgvMonitor_DoubleClick(object sender, EventArgs e)
        {
            DataGridView dgvM = dgvMonitor;

            //ダブルクリックされてセルを判別し、
            if (dgvM.CurrentCellAddress.X < 0 || dgvM.CurrentCellAddress.Y < 0)
                return;

            // A left double-click edits: row 4 opens the 倍率 dialog, row 7 the 環境 dialog, and any
            // other row the value dialog.
            if (m_mb.Equals(MouseButtons.Left))
            {
                if (HitCol >= 0 && HitRow >= 0)
                {
                    switch (HitRow)
                    {
                        case 4:
                            Launch_倍率();
                            break;
                        case 7:
                            Launch_環境();
                            break;
                        default:
                            LaunchDataSet();
                            break;
                    }
                }
            }
            else
            {
                // Other buttons change the display base. Rows 7, 9 and from 11 up toggle between
                // hex and binary; the rest toggle between hex and decimal. A null Tag counts as 0,
                // so the first toggle goes to binary or decimal.
                if (7 == dgvM.CurrentCellAddress.Y ||
                    9 == dgvM.CurrentCellAddress.Y ||
                    11 <= dgvM.CurrentCellAddress.Y)
                {
                    if (Convert.ToInt32(dgvM.CurrentCell.Tag) == 2)
                    {
                        dgvM.CurrentCell.Tag = 0x10;
                    }
                    else
                    {
                        dgvM.CurrentCell.Tag = 2;
                    }
                }
                else
                {
                    if (Convert.ToInt32(dgvM.CurrentCell.Tag) == 0x0a)
                    {
                        dgvM.CurrentCell.Tag = 0x10;
                    }
                    else
                    {
                        dgvM.CurrentCell.Tag = 0x0a;
                    }
                }
            }
        }

        private void dgvMonitor_CurrentCellChanged(object sender, EventArgs e)
        {
        }


        private void fnMultiTextInputChange()
        {
        }


        private void dgvMonitor_KeyDown(object sender, KeyEventArgs e)
        {
            //Enterキーは無視する。
            if (Keys.Return == e.KeyCode)
            {
                // Marking Enter as handled stops the grid's own Enter processing, which would move
                // the current cell down one row.
                e.Handled = true;
                return;
            }
            else
            {
                return;
            }

        }

        private void dgvMonitor_KeyUp(object sender, KeyEventArgs e)
        {
        }

        //--------------------------------------------------------------
        //---
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void textBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void textBox_Enter(object sender, EventArgs e)
        {
        }

        private void btnREGwrt_Click(object sender, EventArgs e)
        {

        }

        private void btnCOMwrt_Click(object sender, EventArgs e)
        {
        }

        //---------------------------------------
        // ### Axis Check

        private int CheckAxis(int tads)
        {
            // Splits a label tag into axis and port: the hundreds give SelAxis and the remainder
            // is returned as the port. Example: '203' sets SelAxis 2 and returns 3; values from
            // 400 up still count as axis 3.
            if (tads >= 300)
            {
                tads = tads - 300;
                SelAxis = 3;
            }
            else if (tads >= 200)
            {
                tads = tads - 200;
                SelAxis = 2;
            }
            else if (tads >= 100)
            {
                tads = tads - 100;
                SelAxis = 1;
            }
            else
            {
                SelAxis = 0;
            }

            return tads;
        }


        private void L_use_x3_Click(object sender, EventArgs e)
        {
            // Gray means unused. Turning a port on fills a zero command or undo value with
            // 16+port, the blue state; e.g. port 1 gets 17 unless a value is already stored.
            Label l = (Label)sender;
            int pad = CheckAxis(int.Parse((string)l.Tag));
            if (l.ForeColor == Color.Gray)
            {
                l.ForeColor = Color.Tomato;
                port_k_v[SelAxis, pad] = 1;
                port_l[SelAxis, pad].Enabled = true;
                port_u_l[SelAxis, pad].Enabled = true;
                if (port_v[SelAxis, pad] == 0)
                {
                    port_v[SelAxis, pad] = 16 + pad;
                }
                if (port_u_v[SelAxis, pad] == 0)
                {
                    port_u_v[SelAxis, pad] = 16 + pad;
                }
                // Red when the value equals 24+port, the same rule the load painting uses.
                if (port_v[SelAxis, pad] - 24 - pad == 0)
                {
                    port_l[SelAxis, pad].ForeColor = Color.Red;
                }
                else
                {
                    port_l[SelAxis, pad].ForeColor = Color.Blue;
                }
                if (port_u_v[SelAxis, pad] - 24 - pad == 0)
                {
                    port_u_l[SelAxis, pad].ForeColor = Color.Red;
                }
                else
                {
                    port_u_l[SelAxis, pad].ForeColor = Color.Blue;
                }
            }
            else
            {
                // Turning a port off keeps port_v and port_u_v, so the values come back when it is
                // turned on again; both save routines write '00' for it meanwhile.
                l.ForeColor = Color.Gray;
                port_k_v[SelAxis, pad] = 0;
                port_l[SelAxis, pad].Enabled = false;
                port_l[SelAxis, pad].ForeColor = Color.Gray;
                port_u_l[SelAxis, pad].Enabled = false;
                port_u_l[SelAxis, pad].ForeColor = Color.Gray;
            }

            modify = 1;
        }

        //------------------------------------
        // ### Axis and U/I Check
        private int CheckAxis2(int tads, ref int IorU)
        {
            // Like CheckAxis, with 1000 added for undo labels. Example: '1203' sets IorU 1 and
            // SelAxis 2 and returns 3; '3' sets IorU 0 and SelAxis 0 and returns 3.
            if (tads >= 1000)
            {
                IorU = 1;
                tads = tads - 1000;
            }
            else
            {
                IorU = 0;
            }
            if (tads >= 300)
            {
                tads = tads - 300;
                SelAxis = 3;
            }
            else if (tads >= 200)
            {
                tads = tads - 200;
                SelAxis = 2;
            }
            else if (tads >= 100)
            {
                tads = tads - 100;
                SelAxis = 1;
            }
            else
            {
                SelAxis = 0;
            }
            return tads;
        }

        private void L_init_x3_Click(object sender, EventArgs e)
        {
            int UorI = 0;
            Label l = (Label)sender;
            int pad = CheckAxis2(int.Parse((string)l.Tag), ref UorI);
            // Toggles between blue (16+port) and red (24+port) in port_v, or in port_u_v for undo
            // labels; e.g. port 3 goes from 19 to 27 and back.
            if (l.ForeColor == Color.Blue)
            {
                l.ForeColor = Color.Red;
                if (UorI == 0)
                {
                    port_v[SelAxis, pad] = 24 + pad;
                }
                else
                {
                    port_u_v[SelAxis, pad] = 24 + pad;
                }
            }
            else
            {
                l.ForeColor = Color.Blue;
                if (UorI == 0)
                {
                    port_v[SelAxis, pad] = 16 + pad;
                }
                else
                {
                    port_u_v[SelAxis, pad] = 16 + pad;
                }
            }

            modify = 1;
        }

        private void 日本語JToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu texts are redrawn only when the language actually changes. The choice is
            // written to the ini on the next save.
            if (Lng != 0)
            {
                Lng = 0;
                SetLangMain();
            }
        }

        private void 英語EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Lng != 1)
            {
                Lng = 1;
                SetLangMain();
            }
        }

        private void bt_def_x_Click(object sender, EventArgs e)
        {
            // The button Tag gives the axis index, 0 for X through 3 for U. Registers 0 to 8, 11
            // and 15 get fixed values; 9, 10 and 12 to 14 are left alone.
            Button b = (Button)sender;
            int ix = int.Parse((string)b.Tag);
            hRegSts[ix].REG[0] = 1000;
            hRegSts[ix].REG[1] = 100;
            hRegSts[ix].REG[2] = 500;
            hRegSts[ix].REG[3] = 0;
            hRegSts[ix].REG[4] = 600;
            hRegSts[ix].REG[5] = 0;
            hRegSts[ix].REG[6] = 0;
            hRegSts[ix].REG[7] = 3;
            hRegSts[ix].REG[8] = 0;
            hRegSts[ix].REG[11] = 0;
            // REG[15] is shown in the command boxes; with this value only the output box shows a
            // nonzero byte, 20. modify is not set here, but CompValue still detects the change at
            // close.
            hRegSts[ix].REG[15] = 0x20000000;
            DispValue();
            DispCommValue();

        }

        private void Tx_stsm_x_DoubleClick(object sender, EventArgs e)
        {
            // The Tag is axis*10 + byte index. Example: tx_cntm_z has tag '21', which gives
            // SelAxis 2 and CommSet 1 << 1 = 2.
            TextBox b = (TextBox)sender;
            int ix = int.Parse((string)b.Tag);
            SelAxis = ix / 10;
            ix = ix - (SelAxis * 10);
            CommSet = 1 << (ix);
            Launch_Command();
        }

        private void CopyValue()
        {
            // Copies 16 values per used axis into the snapshot; the REG arrays on both sides must
            // already exist, which BeldeVo_Load ensures.
            for (int ai = 0; ai < MAX_AXIS; ai++)
            {
                for (int ii = 0; ii < 16; ii++)
                {
                    hRegSts_org[ai].REG[ii] = hRegSts[ai].REG[ii];
                }
            }
        }

        private int CompValue()
        {
            // Returns 1 if any register of any used axis differs from the snapshot, else 0. break
            // leaves only the inner loop, so later axes are still scanned, but the result stays 1.
            int bb = 0;
            for (int ai = 0; ai < MAX_AXIS; ai++)
            {
                for (int ii = 0; ii < 16; ii++)
                {
                    if (hRegSts_org[ai].REG[ii] != hRegSts[ai].REG[ii])
                    {
                        bb = 1;
                        break;
                    }
                }
            }
            return bb;
        }

        //========================================//
        //= デザイナで実装されたコードエリア     =//
        //========================================//
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private DataGridView dgvMonitor;
        /// <summary>
        /// Command boxes indexed [byte of REG[15], axis], built in BeldeVo_Load rather than by the
        /// designer.
        /// </summary>
        private TextBox[,] tbs;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem ファイルFToolStripMenuItem;
        private ToolStripMenuItem exitEToolStripMenuItem1;
        private ToolStripMenuItem tOOLTToolStripMenuItem1;
        private ToolStripMenuItem 倍率BToolStripMenuItem;
        private ToolStripMenuItem 環境KToolStripMenuItem;
        private ToolStripMenuItem コマンドCToolStripMenuItem;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem ヘルプHToolStripMenuItem;
        private ToolStripMenuItem バージョン情報AToolStripMenuItem;
        private DataGridViewTextBoxColumn X軸;
        private Panel p_port_u;
        private Panel panel4;
        private Label label101;
        private Label label102;
        private Label label103;
        private Label label104;
        private Label l_undo_u0;
        private Label l_undo_u1;
        private Label l_undo_u2;
        private Label l_undo_u3;
        private Label l_init_u0;
        private Label l_init_u1;
        private Label l_init_u2;
        private Label l_init_u3;
        private Label label132;
        private Label label133;
        private Label label134;
        private Label l_use_u0;
        private Label l_use_u1;
        private Label l_use_u2;
        private Label l_use_u3;
        private Label label143;
        private Button bt_def_u;
        private Panel p_port_z;
        private Panel p_port_y;
        private Panel panel1;
        private Label label29;
        private Label label30;
        private Label label31;
        private Label label32;
        private Label l_undo_y0;
        private Label l_undo_y1;
        private Label l_undo_y2;
        private Label l_undo_y3;
        private Label l_init_y0;
        private Label l_init_y1;
        private Label l_init_y2;
        private Label l_init_y3;
        private Label label53;
        private Label label54;
        private Label label55;
        private Label l_use_y0;
        private Label l_use_y1;
        private Label l_use_y2;
        private Label l_use_y3;
        private Label label64;
        private Button bt_def_y;
        private Panel panel3;
        private Label label65;
        private Label label66;
        private Label label67;
        private Label label68;
        private Label l_undo_z0;
        private Label l_undo_z1;
        private Label l_undo_z2;
        private Label l_undo_z3;
        private Label l_init_z0;
        private Label l_init_z1;
        private Label l_init_z2;
        private Label l_init_z3;
        private Label label89;
        private Label label90;
        private Label label91;
        private Label l_use_z0;
        private Label l_use_z1;
        private Label l_use_z2;
        private Label l_use_z3;
        private Label label100;
        private Button bt_def_z;
        private Button bt_save;
        private Button bt_exit;
        private Panel p_bt;
        private Panel panel2;
        private Label label3;
        private Label label113;
        private Label label114;
        private Label label115;
        private Label l_undo_x0;
        private Label l_undo_x1;
        private Label l_undo_x2;
        private Label l_undo_x3;
        private Label l_init_x0;
        private Label l_init_x1;
        private Label l_init_x2;
        private Label l_init_x3;
        private Label label10;
        private Label label12;
        private Label label11;
        private Label l_use_x0;
        private Label l_use_x1;
        private Label l_use_x2;
        private Label l_use_x3;
        private Label label1;
        private Button bt_def_x;
        private Panel p_port_x;
        private ToolStripMenuItem 言語LToolStripMenuItem;
        private ToolStripMenuItem 日本語JToolStripMenuItem;
        private ToolStripMenuItem 英語EToolStripMenuItem;
        private Panel p_com_x;
        private TextBox tx_stsm_x;
        private Label label2;
        private Label label4;
        private Label label5;
        private Label label6;
        private TextBox tx_outm_x;
        private Label label8;
        private TextBox tx_cntm_x;
        private Label label7;
        private Panel p_com_y;
        private TextBox tx_outm_y;
        private Label label9;
        private TextBox tx_cntm_y;
        private Label label13;
        private TextBox tx_stsm_y;
        private Label label14;
        private Panel p_com_z;
        private TextBox tx_outm_z;
        private Label label15;
        private TextBox tx_cntm_z;
        private Label label16;
        private TextBox tx_stsm_z;
        private Label label17;
        private Panel p_com_u;
        private TextBox tx_outm_u;
        private Label label18;
        private TextBox tx_cntm_u;
        private Label label19;
        private TextBox tx_stsm_u;
        private Label label20;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, where disposing
            // is true, before the base class releases the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldeVo));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tOOLTToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.倍率BToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.環境KToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.コマンドCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.言語LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.日本語JToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.英語EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.バージョン情報AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.dgvMonitor = new System.Windows.Forms.DataGridView();
            this.X軸 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_port_u = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label101 = new System.Windows.Forms.Label();
            this.label102 = new System.Windows.Forms.Label();
            this.label103 = new System.Windows.Forms.Label();
            this.label104 = new System.Windows.Forms.Label();
            this.l_undo_u0 = new System.Windows.Forms.Label();
            this.l_undo_u1 = new System.Windows.Forms.Label();
            this.l_undo_u2 = new System.Windows.Forms.Label();
            this.l_undo_u3 = new System.Windows.Forms.Label();
            this.l_init_u0 = new System.Windows.Forms.Label();
            this.l_init_u1 = new System.Windows.Forms.Label();
            this.l_init_u2 = new System.Windows.Forms.Label();
            this.l_init_u3 = new System.Windows.Forms.Label();
            this.label132 = new System.Windows.Forms.Label();
            this.label133 = new System.Windows.Forms.Label();
            this.label134 = new System.Windows.Forms.Label();
            this.l_use_u0 = new System.Windows.Forms.Label();
            this.l_use_u1 = new System.Windows.Forms.Label();
            this.l_use_u2 = new System.Windows.Forms.Label();
            this.l_use_u3 = new System.Windows.Forms.Label();
            this.label143 = new System.Windows.Forms.Label();
            this.bt_def_u = new System.Windows.Forms.Button();
            this.p_port_z = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label65 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.label67 = new System.Windows.Forms.Label();
            this.label68 = new System.Windows.Forms.Label();
            this.l_undo_z0 = new System.Windows.Forms.Label();
            this.l_undo_z1 = new System.Windows.Forms.Label();
            this.l_undo_z2 = new System.Windows.Forms.Label();
            this.l_undo_z3 = new System.Windows.Forms.Label();
            this.l_init_z0 = new System.Windows.Forms.Label();
            this.l_init_z1 = new System.Windows.Forms.Label();
            this.l_init_z2 = new System.Windows.Forms.Label();
            this.l_init_z3 = new System.Windows.Forms.Label();
            this.label89 = new System.Windows.Forms.Label();
            this.label90 = new System.Windows.Forms.Label();
            this.label91 = new System.Windows.Forms.Label();
            this.l_use_z0 = new System.Windows.Forms.Label();
            this.l_use_z1 = new System.Windows.Forms.Label();
            this.l_use_z2 = new System.Windows.Forms.Label();
            this.l_use_z3 = new System.Windows.Forms.Label();
            this.label100 = new System.Windows.Forms.Label();
            this.bt_def_z = new System.Windows.Forms.Button();
            this.p_port_y = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.l_undo_y0 = new System.Windows.Forms.Label();
            this.l_undo_y1 = new System.Windows.Forms.Label();
            this.l_undo_y2 = new System.Windows.Forms.Label();
            this.l_undo_y3 = new System.Windows.Forms.Label();
            this.l_init_y0 = new System.Windows.Forms.Label();
            this.l_init_y1 = new System.Windows.Forms.Label();
            this.l_init_y2 = new System.Windows.Forms.Label();
            this.l_init_y3 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.l_use_y0 = new System.Windows.Forms.Label();
            this.l_use_y1 = new System.Windows.Forms.Label();
            this.l_use_y2 = new System.Windows.Forms.Label();
            this.l_use_y3 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.bt_def_y = new System.Windows.Forms.Button();
            this.bt_save = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.p_bt = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label113 = new System.Windows.Forms.Label();
            this.label114 = new System.Windows.Forms.Label();
            this.label115 = new System.Windows.Forms.Label();
            this.l_undo_x0 = new System.Windows.Forms.Label();
            this.l_undo_x1 = new System.Windows.Forms.Label();
            this.l_undo_x2 = new System.Windows.Forms.Label();
            this.l_undo_x3 = new System.Windows.Forms.Label();
            this.l_init_x0 = new System.Windows.Forms.Label();
            this.l_init_x1 = new System.Windows.Forms.Label();
            this.l_init_x2 = new System.Windows.Forms.Label();
            this.l_init_x3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.l_use_x0 = new System.Windows.Forms.Label();
            this.l_use_x1 = new System.Windows.Forms.Label();
            this.l_use_x2 = new System.Windows.Forms.Label();
            this.l_use_x3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_def_x = new System.Windows.Forms.Button();
            this.p_port_x = new System.Windows.Forms.Panel();
            this.p_com_x = new System.Windows.Forms.Panel();
            this.tx_outm_x = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tx_cntm_x = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tx_stsm_x = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.p_com_y = new System.Windows.Forms.Panel();
            this.tx_outm_y = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tx_cntm_y = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tx_stsm_y = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.p_com_z = new System.Windows.Forms.Panel();
            this.tx_outm_z = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tx_cntm_z = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tx_stsm_z = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.p_com_u = new System.Windows.Forms.Panel();
            this.tx_outm_u = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tx_cntm_u = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.tx_stsm_u = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMonitor)).BeginInit();
            this.p_port_u.SuspendLayout();
            this.panel4.SuspendLayout();
            this.p_port_z.SuspendLayout();
            this.panel3.SuspendLayout();
            this.p_port_y.SuspendLayout();
            this.panel1.SuspendLayout();
            this.p_bt.SuspendLayout();
            this.panel2.SuspendLayout();
            this.p_port_x.SuspendLayout();
            this.p_com_x.SuspendLayout();
            this.p_com_y.SuspendLayout();
            this.p_com_z.SuspendLayout();
            this.p_com_u.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.tOOLTToolStripMenuItem1,
            this.ヘルプHToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // ファイルFToolStripMenuItem
            // 
            this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitEToolStripMenuItem1});
            this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
            resources.ApplyResources(this.ファイルFToolStripMenuItem, "ファイルFToolStripMenuItem");
            // 
            // exitEToolStripMenuItem1
            // 
            this.exitEToolStripMenuItem1.Name = "exitEToolStripMenuItem1";
            resources.ApplyResources(this.exitEToolStripMenuItem1, "exitEToolStripMenuItem1");
            this.exitEToolStripMenuItem1.Click += new System.EventHandler(this.exitEToolStripMenuItem1_Click);
            // 
            // tOOLTToolStripMenuItem1
            // 
            this.tOOLTToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.倍率BToolStripMenuItem,
            this.環境KToolStripMenuItem,
            this.コマンドCToolStripMenuItem});
            this.tOOLTToolStripMenuItem1.Name = "tOOLTToolStripMenuItem1";
            resources.ApplyResources(this.tOOLTToolStripMenuItem1, "tOOLTToolStripMenuItem1");
            // 
            // 倍率BToolStripMenuItem
            // 
            this.倍率BToolStripMenuItem.Name = "倍率BToolStripMenuItem";
            resources.ApplyResources(this.倍率BToolStripMenuItem, "倍率BToolStripMenuItem");
            this.倍率BToolStripMenuItem.Click += new System.EventHandler(this.倍率BToolStripMenuItem_Click);
            // 
            // 環境KToolStripMenuItem
            // 
            this.環境KToolStripMenuItem.Name = "環境KToolStripMenuItem";
            resources.ApplyResources(this.環境KToolStripMenuItem, "環境KToolStripMenuItem");
            this.環境KToolStripMenuItem.Click += new System.EventHandler(this.環境KToolStripMenuItem_Click);
            // 
            // コマンドCToolStripMenuItem
            // 
            this.コマンドCToolStripMenuItem.Name = "コマンドCToolStripMenuItem";
            resources.ApplyResources(this.コマンドCToolStripMenuItem, "コマンドCToolStripMenuItem");
            this.コマンドCToolStripMenuItem.Click += new System.EventHandler(this.コマンドCToolStripMenuItem_Click);
            // 
            // ヘルプHToolStripMenuItem
            // 
            this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.言語LToolStripMenuItem,
            this.バージョン情報AToolStripMenuItem});
            this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
            this.ヘルプHToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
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
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "reg";
            this.saveFileDialog1.FileName = "*.reg";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // dgvMonitor
            // 
            this.dgvMonitor.AllowUserToAddRows = false;
            this.dgvMonitor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMonitor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.X軸});
            resources.ApplyResources(this.dgvMonitor, "dgvMonitor");
            this.dgvMonitor.Name = "dgvMonitor";
            this.dgvMonitor.ReadOnly = true;
            this.dgvMonitor.RowTemplate.Height = 21;
            this.dgvMonitor.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMonitor_CellClick);
            this.dgvMonitor.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvMonitor_CellFormatting);
            this.dgvMonitor.CurrentCellChanged += new System.EventHandler(this.dgvMonitor_CurrentCellChanged);
            this.dgvMonitor.DoubleClick += new System.EventHandler(this.dgvMonitor_DoubleClick);
            this.dgvMonitor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvMonitor_KeyDown);
            this.dgvMonitor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvMonitor_KeyUp);
            this.dgvMonitor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvMonitor_MouseDown);
            // 
            // X軸
            // 
            resources.ApplyResources(this.X軸, "X軸");
            this.X軸.Name = "X軸";
            this.X軸.ReadOnly = true;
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
            this.panel4.Controls.Add(this.l_undo_u0);
            this.panel4.Controls.Add(this.l_undo_u1);
            this.panel4.Controls.Add(this.l_undo_u2);
            this.panel4.Controls.Add(this.l_undo_u3);
            this.panel4.Controls.Add(this.l_init_u0);
            this.panel4.Controls.Add(this.l_init_u1);
            this.panel4.Controls.Add(this.l_init_u2);
            this.panel4.Controls.Add(this.l_init_u3);
            this.panel4.Controls.Add(this.label132);
            this.panel4.Controls.Add(this.label133);
            this.panel4.Controls.Add(this.label134);
            this.panel4.Controls.Add(this.l_use_u0);
            this.panel4.Controls.Add(this.l_use_u1);
            this.panel4.Controls.Add(this.l_use_u2);
            this.panel4.Controls.Add(this.l_use_u3);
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
            // l_undo_u0
            // 
            resources.ApplyResources(this.l_undo_u0, "l_undo_u0");
            this.l_undo_u0.Name = "l_undo_u0";
            this.l_undo_u0.Tag = "1300";
            this.l_undo_u0.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_u1
            // 
            resources.ApplyResources(this.l_undo_u1, "l_undo_u1");
            this.l_undo_u1.Name = "l_undo_u1";
            this.l_undo_u1.Tag = "1301";
            this.l_undo_u1.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_u2
            // 
            resources.ApplyResources(this.l_undo_u2, "l_undo_u2");
            this.l_undo_u2.Name = "l_undo_u2";
            this.l_undo_u2.Tag = "1302";
            this.l_undo_u2.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_u3
            // 
            resources.ApplyResources(this.l_undo_u3, "l_undo_u3");
            this.l_undo_u3.Name = "l_undo_u3";
            this.l_undo_u3.Tag = "1303";
            this.l_undo_u3.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_u0
            // 
            resources.ApplyResources(this.l_init_u0, "l_init_u0");
            this.l_init_u0.Name = "l_init_u0";
            this.l_init_u0.Tag = "300";
            this.l_init_u0.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_u1
            // 
            resources.ApplyResources(this.l_init_u1, "l_init_u1");
            this.l_init_u1.Name = "l_init_u1";
            this.l_init_u1.Tag = "301";
            this.l_init_u1.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_u2
            // 
            resources.ApplyResources(this.l_init_u2, "l_init_u2");
            this.l_init_u2.Name = "l_init_u2";
            this.l_init_u2.Tag = "302";
            this.l_init_u2.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_u3
            // 
            resources.ApplyResources(this.l_init_u3, "l_init_u3");
            this.l_init_u3.Name = "l_init_u3";
            this.l_init_u3.Tag = "303";
            this.l_init_u3.Click += new System.EventHandler(this.L_init_x3_Click);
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
            this.l_use_u0.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_u1
            // 
            resources.ApplyResources(this.l_use_u1, "l_use_u1");
            this.l_use_u1.Name = "l_use_u1";
            this.l_use_u1.Tag = "301";
            this.l_use_u1.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_u2
            // 
            resources.ApplyResources(this.l_use_u2, "l_use_u2");
            this.l_use_u2.Name = "l_use_u2";
            this.l_use_u2.Tag = "302";
            this.l_use_u2.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_u3
            // 
            resources.ApplyResources(this.l_use_u3, "l_use_u3");
            this.l_use_u3.Name = "l_use_u3";
            this.l_use_u3.Tag = "303";
            this.l_use_u3.Click += new System.EventHandler(this.L_use_x3_Click);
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
            this.panel3.Controls.Add(this.l_undo_z0);
            this.panel3.Controls.Add(this.l_undo_z1);
            this.panel3.Controls.Add(this.l_undo_z2);
            this.panel3.Controls.Add(this.l_undo_z3);
            this.panel3.Controls.Add(this.l_init_z0);
            this.panel3.Controls.Add(this.l_init_z1);
            this.panel3.Controls.Add(this.l_init_z2);
            this.panel3.Controls.Add(this.l_init_z3);
            this.panel3.Controls.Add(this.label89);
            this.panel3.Controls.Add(this.label90);
            this.panel3.Controls.Add(this.label91);
            this.panel3.Controls.Add(this.l_use_z0);
            this.panel3.Controls.Add(this.l_use_z1);
            this.panel3.Controls.Add(this.l_use_z2);
            this.panel3.Controls.Add(this.l_use_z3);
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
            // l_undo_z0
            // 
            resources.ApplyResources(this.l_undo_z0, "l_undo_z0");
            this.l_undo_z0.Name = "l_undo_z0";
            this.l_undo_z0.Tag = "1200";
            this.l_undo_z0.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_z1
            // 
            resources.ApplyResources(this.l_undo_z1, "l_undo_z1");
            this.l_undo_z1.Name = "l_undo_z1";
            this.l_undo_z1.Tag = "1201";
            this.l_undo_z1.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_z2
            // 
            resources.ApplyResources(this.l_undo_z2, "l_undo_z2");
            this.l_undo_z2.Name = "l_undo_z2";
            this.l_undo_z2.Tag = "1202";
            this.l_undo_z2.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_z3
            // 
            resources.ApplyResources(this.l_undo_z3, "l_undo_z3");
            this.l_undo_z3.Name = "l_undo_z3";
            this.l_undo_z3.Tag = "1203";
            this.l_undo_z3.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_z0
            // 
            resources.ApplyResources(this.l_init_z0, "l_init_z0");
            this.l_init_z0.Name = "l_init_z0";
            this.l_init_z0.Tag = "200";
            this.l_init_z0.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_z1
            // 
            resources.ApplyResources(this.l_init_z1, "l_init_z1");
            this.l_init_z1.Name = "l_init_z1";
            this.l_init_z1.Tag = "201";
            this.l_init_z1.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_z2
            // 
            resources.ApplyResources(this.l_init_z2, "l_init_z2");
            this.l_init_z2.Name = "l_init_z2";
            this.l_init_z2.Tag = "202";
            this.l_init_z2.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_z3
            // 
            resources.ApplyResources(this.l_init_z3, "l_init_z3");
            this.l_init_z3.Name = "l_init_z3";
            this.l_init_z3.Tag = "203";
            this.l_init_z3.Click += new System.EventHandler(this.L_init_x3_Click);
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
            this.l_use_z0.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_z1
            // 
            resources.ApplyResources(this.l_use_z1, "l_use_z1");
            this.l_use_z1.Name = "l_use_z1";
            this.l_use_z1.Tag = "201";
            this.l_use_z1.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_z2
            // 
            resources.ApplyResources(this.l_use_z2, "l_use_z2");
            this.l_use_z2.Name = "l_use_z2";
            this.l_use_z2.Tag = "202";
            this.l_use_z2.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_z3
            // 
            resources.ApplyResources(this.l_use_z3, "l_use_z3");
            this.l_use_z3.Name = "l_use_z3";
            this.l_use_z3.Tag = "203";
            this.l_use_z3.Click += new System.EventHandler(this.L_use_x3_Click);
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
            this.panel1.Controls.Add(this.l_undo_y0);
            this.panel1.Controls.Add(this.l_undo_y1);
            this.panel1.Controls.Add(this.l_undo_y2);
            this.panel1.Controls.Add(this.l_undo_y3);
            this.panel1.Controls.Add(this.l_init_y0);
            this.panel1.Controls.Add(this.l_init_y1);
            this.panel1.Controls.Add(this.l_init_y2);
            this.panel1.Controls.Add(this.l_init_y3);
            this.panel1.Controls.Add(this.label53);
            this.panel1.Controls.Add(this.label54);
            this.panel1.Controls.Add(this.label55);
            this.panel1.Controls.Add(this.l_use_y0);
            this.panel1.Controls.Add(this.l_use_y1);
            this.panel1.Controls.Add(this.l_use_y2);
            this.panel1.Controls.Add(this.l_use_y3);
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
            // l_undo_y0
            // 
            resources.ApplyResources(this.l_undo_y0, "l_undo_y0");
            this.l_undo_y0.Name = "l_undo_y0";
            this.l_undo_y0.Tag = "1100";
            this.l_undo_y0.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_y1
            // 
            resources.ApplyResources(this.l_undo_y1, "l_undo_y1");
            this.l_undo_y1.Name = "l_undo_y1";
            this.l_undo_y1.Tag = "1101";
            this.l_undo_y1.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_y2
            // 
            resources.ApplyResources(this.l_undo_y2, "l_undo_y2");
            this.l_undo_y2.Name = "l_undo_y2";
            this.l_undo_y2.Tag = "1102";
            this.l_undo_y2.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_y3
            // 
            resources.ApplyResources(this.l_undo_y3, "l_undo_y3");
            this.l_undo_y3.Name = "l_undo_y3";
            this.l_undo_y3.Tag = "1103";
            this.l_undo_y3.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_y0
            // 
            resources.ApplyResources(this.l_init_y0, "l_init_y0");
            this.l_init_y0.Name = "l_init_y0";
            this.l_init_y0.Tag = "100";
            this.l_init_y0.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_y1
            // 
            resources.ApplyResources(this.l_init_y1, "l_init_y1");
            this.l_init_y1.Name = "l_init_y1";
            this.l_init_y1.Tag = "101";
            this.l_init_y1.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_y2
            // 
            resources.ApplyResources(this.l_init_y2, "l_init_y2");
            this.l_init_y2.Name = "l_init_y2";
            this.l_init_y2.Tag = "102";
            this.l_init_y2.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_y3
            // 
            resources.ApplyResources(this.l_init_y3, "l_init_y3");
            this.l_init_y3.Name = "l_init_y3";
            this.l_init_y3.Tag = "103";
            this.l_init_y3.Click += new System.EventHandler(this.L_init_x3_Click);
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
            this.l_use_y0.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_y1
            // 
            resources.ApplyResources(this.l_use_y1, "l_use_y1");
            this.l_use_y1.Name = "l_use_y1";
            this.l_use_y1.Tag = "101";
            this.l_use_y1.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_y2
            // 
            resources.ApplyResources(this.l_use_y2, "l_use_y2");
            this.l_use_y2.Name = "l_use_y2";
            this.l_use_y2.Tag = "102";
            this.l_use_y2.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_y3
            // 
            resources.ApplyResources(this.l_use_y3, "l_use_y3");
            this.l_use_y3.Name = "l_use_y3";
            this.l_use_y3.Tag = "103";
            this.l_use_y3.Click += new System.EventHandler(this.L_use_x3_Click);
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
            // bt_save
            // 
            resources.ApplyResources(this.bt_save, "bt_save");
            this.bt_save.Name = "bt_save";
            this.bt_save.UseVisualStyleBackColor = true;
            this.bt_save.Click += new System.EventHandler(this.Bt_save_Click);
            // 
            // bt_exit
            // 
            resources.ApplyResources(this.bt_exit, "bt_exit");
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.UseVisualStyleBackColor = true;
            this.bt_exit.Click += new System.EventHandler(this.Bt_exit_Click);
            // 
            // p_bt
            // 
            this.p_bt.Controls.Add(this.bt_exit);
            this.p_bt.Controls.Add(this.bt_save);
            resources.ApplyResources(this.p_bt, "p_bt");
            this.p_bt.Name = "p_bt";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label113);
            this.panel2.Controls.Add(this.label114);
            this.panel2.Controls.Add(this.label115);
            this.panel2.Controls.Add(this.l_undo_x0);
            this.panel2.Controls.Add(this.l_undo_x1);
            this.panel2.Controls.Add(this.l_undo_x2);
            this.panel2.Controls.Add(this.l_undo_x3);
            this.panel2.Controls.Add(this.l_init_x0);
            this.panel2.Controls.Add(this.l_init_x1);
            this.panel2.Controls.Add(this.l_init_x2);
            this.panel2.Controls.Add(this.l_init_x3);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.l_use_x0);
            this.panel2.Controls.Add(this.l_use_x1);
            this.panel2.Controls.Add(this.l_use_x2);
            this.panel2.Controls.Add(this.l_use_x3);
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
            // l_undo_x0
            // 
            resources.ApplyResources(this.l_undo_x0, "l_undo_x0");
            this.l_undo_x0.Name = "l_undo_x0";
            this.l_undo_x0.Tag = "1000";
            this.l_undo_x0.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_x1
            // 
            resources.ApplyResources(this.l_undo_x1, "l_undo_x1");
            this.l_undo_x1.Name = "l_undo_x1";
            this.l_undo_x1.Tag = "1001";
            this.l_undo_x1.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_x2
            // 
            resources.ApplyResources(this.l_undo_x2, "l_undo_x2");
            this.l_undo_x2.Name = "l_undo_x2";
            this.l_undo_x2.Tag = "1002";
            this.l_undo_x2.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_undo_x3
            // 
            resources.ApplyResources(this.l_undo_x3, "l_undo_x3");
            this.l_undo_x3.Name = "l_undo_x3";
            this.l_undo_x3.Tag = "1003";
            this.l_undo_x3.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_x0
            // 
            resources.ApplyResources(this.l_init_x0, "l_init_x0");
            this.l_init_x0.Name = "l_init_x0";
            this.l_init_x0.Tag = "0";
            this.l_init_x0.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_x1
            // 
            resources.ApplyResources(this.l_init_x1, "l_init_x1");
            this.l_init_x1.Name = "l_init_x1";
            this.l_init_x1.Tag = "1";
            this.l_init_x1.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_x2
            // 
            resources.ApplyResources(this.l_init_x2, "l_init_x2");
            this.l_init_x2.Name = "l_init_x2";
            this.l_init_x2.Tag = "2";
            this.l_init_x2.Click += new System.EventHandler(this.L_init_x3_Click);
            // 
            // l_init_x3
            // 
            resources.ApplyResources(this.l_init_x3, "l_init_x3");
            this.l_init_x3.Name = "l_init_x3";
            this.l_init_x3.Tag = "3";
            this.l_init_x3.Click += new System.EventHandler(this.L_init_x3_Click);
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
            this.l_use_x0.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_x1
            // 
            resources.ApplyResources(this.l_use_x1, "l_use_x1");
            this.l_use_x1.Name = "l_use_x1";
            this.l_use_x1.Tag = "1";
            this.l_use_x1.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_x2
            // 
            resources.ApplyResources(this.l_use_x2, "l_use_x2");
            this.l_use_x2.Name = "l_use_x2";
            this.l_use_x2.Tag = "2";
            this.l_use_x2.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // l_use_x3
            // 
            resources.ApplyResources(this.l_use_x3, "l_use_x3");
            this.l_use_x3.Name = "l_use_x3";
            this.l_use_x3.Tag = "3";
            this.l_use_x3.Click += new System.EventHandler(this.L_use_x3_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // bt_def_x
            // 
            resources.ApplyResources(this.bt_def_x, "bt_def_x");
            this.bt_def_x.Name = "bt_def_x";
            this.bt_def_x.Tag = "0";
            this.bt_def_x.UseVisualStyleBackColor = true;
            this.bt_def_x.Click += new System.EventHandler(this.bt_def_x_Click);
            // 
            // p_port_x
            // 
            this.p_port_x.Controls.Add(this.bt_def_x);
            this.p_port_x.Controls.Add(this.panel2);
            resources.ApplyResources(this.p_port_x, "p_port_x");
            this.p_port_x.Name = "p_port_x";
            // 
            // p_com_x
            // 
            this.p_com_x.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_com_x.Controls.Add(this.tx_outm_x);
            this.p_com_x.Controls.Add(this.label8);
            this.p_com_x.Controls.Add(this.tx_cntm_x);
            this.p_com_x.Controls.Add(this.label7);
            this.p_com_x.Controls.Add(this.tx_stsm_x);
            this.p_com_x.Controls.Add(this.label2);
            resources.ApplyResources(this.p_com_x, "p_com_x");
            this.p_com_x.Name = "p_com_x";
            // 
            // tx_outm_x
            // 
            resources.ApplyResources(this.tx_outm_x, "tx_outm_x");
            this.tx_outm_x.Name = "tx_outm_x";
            this.tx_outm_x.ReadOnly = true;
            this.tx_outm_x.Tag = "3";
            this.tx_outm_x.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // tx_cntm_x
            // 
            resources.ApplyResources(this.tx_cntm_x, "tx_cntm_x");
            this.tx_cntm_x.Name = "tx_cntm_x";
            this.tx_cntm_x.ReadOnly = true;
            this.tx_cntm_x.Tag = "1";
            this.tx_cntm_x.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // tx_stsm_x
            // 
            resources.ApplyResources(this.tx_stsm_x, "tx_stsm_x");
            this.tx_stsm_x.Name = "tx_stsm_x";
            this.tx_stsm_x.ReadOnly = true;
            this.tx_stsm_x.Tag = "0";
            this.tx_stsm_x.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // p_com_y
            // 
            this.p_com_y.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_com_y.Controls.Add(this.tx_outm_y);
            this.p_com_y.Controls.Add(this.label9);
            this.p_com_y.Controls.Add(this.tx_cntm_y);
            this.p_com_y.Controls.Add(this.label13);
            this.p_com_y.Controls.Add(this.tx_stsm_y);
            this.p_com_y.Controls.Add(this.label14);
            resources.ApplyResources(this.p_com_y, "p_com_y");
            this.p_com_y.Name = "p_com_y";
            // 
            // tx_outm_y
            // 
            resources.ApplyResources(this.tx_outm_y, "tx_outm_y");
            this.tx_outm_y.Name = "tx_outm_y";
            this.tx_outm_y.ReadOnly = true;
            this.tx_outm_y.Tag = "13";
            this.tx_outm_y.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // tx_cntm_y
            // 
            resources.ApplyResources(this.tx_cntm_y, "tx_cntm_y");
            this.tx_cntm_y.Name = "tx_cntm_y";
            this.tx_cntm_y.ReadOnly = true;
            this.tx_cntm_y.Tag = "11";
            this.tx_cntm_y.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // tx_stsm_y
            // 
            resources.ApplyResources(this.tx_stsm_y, "tx_stsm_y");
            this.tx_stsm_y.Name = "tx_stsm_y";
            this.tx_stsm_y.ReadOnly = true;
            this.tx_stsm_y.Tag = "10";
            this.tx_stsm_y.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // p_com_z
            // 
            this.p_com_z.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_com_z.Controls.Add(this.tx_outm_z);
            this.p_com_z.Controls.Add(this.label15);
            this.p_com_z.Controls.Add(this.tx_cntm_z);
            this.p_com_z.Controls.Add(this.label16);
            this.p_com_z.Controls.Add(this.tx_stsm_z);
            this.p_com_z.Controls.Add(this.label17);
            resources.ApplyResources(this.p_com_z, "p_com_z");
            this.p_com_z.Name = "p_com_z";
            // 
            // tx_outm_z
            // 
            resources.ApplyResources(this.tx_outm_z, "tx_outm_z");
            this.tx_outm_z.Name = "tx_outm_z";
            this.tx_outm_z.ReadOnly = true;
            this.tx_outm_z.Tag = "23";
            this.tx_outm_z.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // tx_cntm_z
            // 
            resources.ApplyResources(this.tx_cntm_z, "tx_cntm_z");
            this.tx_cntm_z.Name = "tx_cntm_z";
            this.tx_cntm_z.ReadOnly = true;
            this.tx_cntm_z.Tag = "21";
            this.tx_cntm_z.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // tx_stsm_z
            // 
            resources.ApplyResources(this.tx_stsm_z, "tx_stsm_z");
            this.tx_stsm_z.Name = "tx_stsm_z";
            this.tx_stsm_z.ReadOnly = true;
            this.tx_stsm_z.Tag = "20";
            this.tx_stsm_z.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // p_com_u
            // 
            this.p_com_u.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_com_u.Controls.Add(this.tx_outm_u);
            this.p_com_u.Controls.Add(this.label18);
            this.p_com_u.Controls.Add(this.tx_cntm_u);
            this.p_com_u.Controls.Add(this.label19);
            this.p_com_u.Controls.Add(this.tx_stsm_u);
            this.p_com_u.Controls.Add(this.label20);
            resources.ApplyResources(this.p_com_u, "p_com_u");
            this.p_com_u.Name = "p_com_u";
            // 
            // tx_outm_u
            // 
            resources.ApplyResources(this.tx_outm_u, "tx_outm_u");
            this.tx_outm_u.Name = "tx_outm_u";
            this.tx_outm_u.ReadOnly = true;
            this.tx_outm_u.Tag = "33";
            this.tx_outm_u.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // tx_cntm_u
            // 
            resources.ApplyResources(this.tx_cntm_u, "tx_cntm_u");
            this.tx_cntm_u.Name = "tx_cntm_u";
            this.tx_cntm_u.ReadOnly = true;
            this.tx_cntm_u.Tag = "31";
            this.tx_cntm_u.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // tx_stsm_u
            // 
            resources.ApplyResources(this.tx_stsm_u, "tx_stsm_u");
            this.tx_stsm_u.Name = "tx_stsm_u";
            this.tx_stsm_u.ReadOnly = true;
            this.tx_stsm_u.Tag = "30";
            this.tx_stsm_u.DoubleClick += new System.EventHandler(this.Tx_stsm_x_DoubleClick);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.p_com_u);
            this.Controls.Add(this.p_com_z);
            this.Controls.Add(this.p_com_y);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.p_com_x);
            this.Controls.Add(this.p_bt);
            this.Controls.Add(this.p_port_u);
            this.Controls.Add(this.p_port_z);
            this.Controls.Add(this.p_port_y);
            this.Controls.Add(this.p_port_x);
            this.Controls.Add(this.dgvMonitor);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BeldeVo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BeldeVo_FormClosing);
            this.Load += new System.EventHandler(this.BeldeVo_Load);
            this.Shown += new System.EventHandler(this.BeldeVo_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMonitor)).EndInit();
            this.p_port_u.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.p_port_z.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.p_port_y.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.p_bt.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.p_port_x.ResumeLayout(false);
            this.p_com_x.ResumeLayout(false);
            this.p_com_x.PerformLayout();
            this.p_com_y.ResumeLayout(false);
            this.p_com_y.PerformLayout();
            this.p_com_z.ResumeLayout(false);
            this.p_com_z.PerformLayout();
            this.p_com_u.ResumeLayout(false);
            this.p_com_u.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        //
        #endregion

    }
}
