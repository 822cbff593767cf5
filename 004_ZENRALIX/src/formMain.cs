/*
 * A Windows Forms window that shows eleven register values per axis in text boxes, each with a "d"
 * or "h" marker, and colours four port indicator labels per axis. The constructor reads the
 * command line to set the axis count and the ini file name, then highlights the first axis header.
 * AllDataDisp walks the axes and calls DispReg for each register index, and DispReg formats
 * through Int2Str or Int2StrS. The register and port arrays are indexed [axis, slot] and must be
 * allocated and filled before AllDataDisp or DispReg runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENRALIX {
	public partial class formMain : System.Windows.Forms.Form {
		private string Version = "1.06";
		private string VerDate = "2022.02.22";
		public decimal decBaseClock = 9830400;

		/// <summary>
		/// Index of the highlighted axis header; SetAxisForcus maps 1, 2 and 3 to the y, z and u
		/// headers and any other value to the first one.
		/// </summary>
		public int SelAxis =0;
		/// <summary>
		/// Number of axes AllDataDisp loops over; the constructor overwrites it with 1, 2 or 4.
		/// </summary>
		public int MaxAxis =4;
		private int KeyCansel=0;
		public int SelL =0;
		/// <summary>
		/// Used as the outer loop count around the port colouring in AllDataDisp.
		/// </summary>
		private int MaxReg=11;
		public int CommFlag = 0;
		public int gidx = 0;
		public int SelCurv = 0;
		
		/// <summary>
		/// Indexed [axis, slot], where slot is one of the register index fields PRMV..RIRQ; DispReg
		/// writes the formatted value here.
		/// </summary>
		private TextBox[,] Reg_X; //an array of TextBox controls
		/// <summary>
		/// Parallel to Reg_X; holds the "d" or "h" base marker for the same slot.
		/// </summary>
		private Label[,] Reg_b; //an array of Label controls
		/// <summary>
		/// A zero entry for [axis, port] greys out all three indicator labels of that port in
		/// AllDataDisp.
		/// </summary>
		public  int[,] port_k_v;
		/// <summary>
		/// Read only when the matching port_k_v entry is nonzero; 0 paints port_l blue, any other
		/// value red.
		/// </summary>
		public  int[,] port_v;
		/// <summary>
		/// Same rule as port_v, applied to the port_u_l labels.
		/// </summary>
		public  int[,] port_u_v;
		public Label[,] port_k_l;
		public Label[,] port_l;
		public Label[,] port_u_l;
		
		public int TopSpeed = 1000;
		public int StartSpeed = 100;
		public int UpTime =1000;
		public int DownTime = 1000;
		
		public int reg_prmv=2000;
		public int reg_prfl=0;
		public int reg_prfh=0;
		public int reg_prur=0;
		public int reg_prdr=0;
		public int reg_prmg=0;
		public int reg_prdp=0;
		public int reg_prmd=65;
		public int ErrorFlag = 0;
		
		private int first=0;
		public int modify=0;
		
		private string[] RegName;
		/// <summary>
		/// Raw register values [axis, register index], formatted by DispReg.
		/// </summary>
		public uint[,] RegV_X;
		/// <summary>
		/// Per [axis, register index]: 1 means decimal display, any other value hexadecimal.
		/// </summary>
		public int[,] Base_X;

		private string iniFileName;
		private string SetFileName;
		/// <summary>
		/// Replaced by the second command-line argument when one is given.
		/// </summary>
		private string IniFileArg = "\\ZENRALIX_USER_EV.ini";
		/// <summary>
		/// Hex digit width per register index, passed to the formatters as kt.
		/// </summary>
		public int[] Keta_XY;
		private int[] DefF;
		private int DefNum;
		private int HiIdx;
		public uint MainStatusX=0x210;

		/// <summary>
		/// Register indices 0 to 10; DispReg uses each both as the index into RegV_X/Base_X/Keta_XY
		/// and as the slot in Reg_X/Reg_b.
		/// </summary>
		public int PRMV = 0;
		public int PRFL = 1;
		public int PRFH = 2;
		public int PRUR = 3;
		public int PRDR = 4;
		public int PRMG = 5;
		public int PRDP = 6;
		public int PRMD = 7;
		public int RENV1 = 8;
		public int RENV2 = 9;
		public int RIRQ = 10;
		private int SetIndex=0;
		public string[,,] FormMenu;

		Form7 hRmd = null;
		Form8 hRenv1 = null;
		Form9 hRenv2 = null;
		Form10 hRenv3 = null;
		Form11 hRirq = null;
		Form12 hRmg = null;
		Form14 hVer = null;

		Form2 hAdvancePort = null;


		private MenuStrip menuStrip1;
		private ToolStripMenuItem MM00_00;
		private ToolStripMenuItem MM00_02;
		private ToolStripMenuItem MM00_03;
		private ToolStripMenuItem MM01_00;
		private ToolStripMenuItem MM01_07;
		private ToolStripMenuItem MM01_08;
		private ToolStripMenuItem MM01_09;
		private ToolStripMenuItem MM01_10;
		private ToolStripMenuItem MM01_11;
		private ToolStripMenuItem MM01_12;
		private ToolStripMenuItem MM02_00;
		private ToolStripMenuItem MM02_01;
		private ToolStripMenuItem MM02_03;
		private ToolStripMenuItem MM02_11;
		private ToolStripMenuItem MM02_12;
		private ImageList imageList1;
		private OpenFileDialog od1;
		private SaveFileDialog sd1;
		private Label MM10_00;
		private Label prmv_nlx;
		private Label prmv_lx;
		private Label prfl_nlx;
		private Label prfl_lx;
		private Label prfh_nlx;
		private Label prfh_lx;
		private Label prur_nlx;
		private Label prur_lx;
		private Label prdr_nlx;
		private Label prdr_lx;
		private Label prmg_nlx;
		private Label prmg_lx;
		private Label prdp_nlx;
		private Label prdp_lx;
		private Label prmd_nlx;
		private Label prmd_lx;
		private Label renv1_nlx;
		private Label renv1_lx;
		private Label rirq_nlx;
		private Label rirq_lx;
		private Label renv2_nlx;
		private Label renv2_lx;
		private TextBox prmv_tx;
		private TextBox prfl_tx;
		private TextBox prfh_tx;
		private TextBox prur_tx;
		private TextBox prdr_tx;
		private TextBox prdp_tx;
		private Panel panel1;
		private TextBox rirq_tx;
		private TextBox renv2_tx;
		private TextBox renv1_tx;
		private TextBox prmg_tx;
		private TextBox prmd_tx;
		private Button bt_defo_x;
		private Button bt_exit;
		private Panel panel2;
		private Button bt_defo_y;
		private TextBox rirq_ty;
		private TextBox renv2_ty;
		private TextBox renv1_ty;
		private TextBox prmg_ty;
		private TextBox prmd_ty;
		private TextBox prdp_ty;
		private TextBox prdr_ty;
		private TextBox prur_ty;
		private TextBox prfh_ty;
		private TextBox prfl_ty;
		private TextBox prmv_ty;
		private Label renv2_ly;
		private Label label6;
		private Label rirq_ly;
		private Label label8;
		private Label renv1_ly;
		private Label label10;
		private Label prmd_ly;
		private Label label18;
		private Label prdp_ly;
		private Label label20;
		private Label prmg_ly;
		private Label label22;
		private Label prdr_ly;
		private Label label24;
		private Label prur_ly;
		private Label label26;
		private Label prfh_ly;
		private Label label28;
		private Label prfl_ly;
		private Label label30;
		private Label prmv_ly;
		private Label label32;
		private Label MM10_00y;
		private Panel panel3;
		private Button bt_defo_z;
		private TextBox rirq_tz;
		private TextBox renv2_tz;
		private TextBox renv1_tz;
		private TextBox prmg_tz;
		private TextBox prmd_tz;
		private TextBox prdp_tz;
		private TextBox prdr_tz;
		private TextBox prur_tz;
		private TextBox prfh_tz;
		private TextBox prfl_tz;
		private TextBox prmv_tz;
		private Label renv2_lz;
		private Label label36;
		private Label rirq_lz;
		private Label label38;
		private Label renv1_lz;
		private Label label40;
		private Label prmd_lz;
		private Label label48;
		private Label prdp_lz;
		private Label label50;
		private Label prmg_lz;
		private Label label52;
		private Label prdr_lz;
		private Label label54;
		private Label prur_lz;
		private Label label56;
		private Label prfh_lz;
		private Label label58;
		private Label prfl_lz;
		private Label label60;
		private Label prmv_lz;
		private Label label62;
		private Label MM10_00z;
		private Panel panel4;
		private Button bt_defo_u;
		private TextBox rirq_tu;
		private TextBox renv2_tu;
		private TextBox renv1_tu;
		private TextBox prmg_tu;
		private TextBox prmd_tu;
		private TextBox prdp_tu;
		private TextBox prdr_tu;
		private TextBox prur_tu;
		private TextBox prfh_tu;
		private TextBox prfl_tu;
		private TextBox prmv_tu;
		private Label renv2_lu;
		private Label label67;
		private Label rirq_lu;
		private Label label69;
		private Label renv1_lu;
		private Label label71;
		private Label prmd_lu;
		private Label label79;
		private Label prdp_lu;
		private Label label81;
		private Label prmg_lu;
		private Label label83;
		private Label prdr_lu;
		private Label label85;
		private Label prur_lu;
		private Label label87;
		private Label prfh_lu;
		private Label label89;
		private Label prfl_lu;
		private Label label91;
		private Label prmv_lu;
		private Label label93;
		private Label MM10_00u;
		private Panel panel8;
		private Label label98;
		private Label label99;
		private Label label100;
		private Label label101;
		private Label port_x_0;
		private Label port_x_1;
		private Label port_x_2;
		private Label port_x_3;
		private Label label114;
		private Panel panel5;
		private Label label33;
		private Label label31;
		private Label label29;
		private Label label27;
		private Label port_y_0;
		private Label port_y_1;
		private Label port_y_2;
		private Label port_y_3;
		private Label label2;
		private Panel panel6;
		private Label label35;
		private Label label37;
		private Label label39;
		private Label label41;
		private Label port_z_0;
		private Label port_z_1;
		private Label port_z_2;
		private Label port_z_3;
		private Label label66;
		private Panel panel7;
		private Label label68;
		private Label label70;
		private Label label72;
		private Label label74;
		private Label port_u_0;
		private Label port_u_1;
		private Label port_u_2;
		private Label port_u_3;
		private Label label97;
		private Button bt_save;
		private Label port_u_x_0;
		private Label port_u_x_1;
		private Label port_u_x_2;
		private Label port_u_x_3;
		private Label port_k_x_0;
		private Label port_k_x_1;
		private Label port_k_x_2;
		private Label port_k_x_3;
		private Label label9;
		private Label label5;
		private Label label1;
		private Label label152;
		private Label label153;
		private Label label154;
		private Label port_k_y_0;
		private Label port_k_y_1;
		private Label port_k_y_2;
		private Label port_k_y_3;
		private Label port_u_y_0;
		private Label port_u_y_1;
		private Label port_u_y_2;
		private Label port_u_y_3;
		private Label label155;
		private Label label156;
		private Label label157;
		private Label port_k_z_0;
		private Label port_k_z_1;
		private Label port_k_z_2;
		private Label port_k_z_3;
		private Label port_u_z_0;
		private Label port_u_z_1;
		private Label port_u_z_2;
		private Label port_u_z_3;
		private Label port_k_u_0;
		private Label port_k_u_1;
		private Label port_k_u_2;
		private Label port_k_u_3;
		private Label port_u_u_0;
		private Label port_u_u_1;
		private Label port_u_u_2;
		private Label port_u_u_3;
		private Label label86;
		private Label label88;
		private Label label90;
		private Button bt_Advanced_X;
		private Button bt_Advanced_Y;
		private Button bt_Advanced_Z;
		private Button bt_Advanced_U;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public formMain() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			
			MaximizeBox = false;
			
			// Element 0 is the program path, so user arguments start at index 1.
			string[] slLine = Environment.GetCommandLineArgs();
			int cnt1 = 0;
			
			
			// Counts the arguments, giving the same value as slLine.Length.
			foreach (string elm in slLine) {
				cnt1++;
			}
			
			// Only runs when at least one user argument follows the program path.
			if( cnt1 > 1 ){
				// int.Parse throws FormatException on a non-numeric argument. A value other than
				// 1, 2 or 4 falls back to 1, so "ZENRALIX.exe 3" gives a single axis.
				MaxAxis = int.Parse( slLine[1] );
				if( MaxAxis != 1 && MaxAxis != 2 && MaxAxis != 4 ){
					MaxAxis = 1;
				}
				if( cnt1 > 2 ){
					IniFileArg = slLine[2];
				}
			}else{
				// With no arguments, all four axes are used.
				MaxAxis = 4;
			}
			
			SelAxis = 0;
			
			// SelAxis is 0, so the default case paints MM10_00 LightCyan and the other three
			// headers DarkGray.
			SetAxisForcus(SelAxis);
		}
		
		
		/// <summary>
		/// Decimal when bs is 1, otherwise uppercase hex padded to kt digits. For example, wr1 = 65
		/// with kt = 4 gives "0041", and with bs = 1 it gives "65".
		/// </summary>
		public string Int2Str(uint wr1,int kt,int bs,int mk)
		{
			if( bs == 1 ){
				return string.Format("{0:D}" ,wr1 );
			}else{
				string fmt = "{0:X" + kt + "}";
				return string.Format	(fmt ,wr1 );
			}
		}
		
		/// <summary>
		/// Same as Int2Str, except the decimal path casts to int first, so 0xFFFFFFFF shows as "-1"
		/// while the hex path still shows "FFFFFFFF" for kt = 8.
		/// </summary>
		public string Int2StrS(uint wr1,int kt,int bs,int mk)
		{
			if( bs == 1 ){
				return string.Format("{0:D}" ,(int)wr1 );
			}else{
				string fmt = "{0:X" + kt + "}";
				return string.Format	(fmt ,wr1 );
			}
		}
		
		/// <summary>
		/// Shows register idx of one axis in text box setP, with a "d" or "h" marker taken from
		/// that register's base. Index 0 (PRMV) alone is shown signed in decimal. Reg_X, Reg_b,
		/// RegV_X, Base_X and Keta_XY must be allocated and filled before the first call.
		/// </summary>
		public void DispReg(int idx,int setP,int Axis)
		{
			
			string wt;
			// Only PRMV takes the signed decimal route; the other registers show as unsigned.
			if( idx == PRMV ){
				wt = Int2StrS(RegV_X[Axis,idx],Keta_XY[idx],Base_X[Axis,idx],1);
			}else{
				wt = Int2Str(RegV_X[Axis,idx],Keta_XY[idx],Base_X[Axis,idx],1);
			}
			// setP chooses which text box receives the text, separately from idx, which chooses
			// the source value.
			Reg_X[Axis,setP].Text = wt;
			// The marker follows the same Base_X test that chose decimal or hex in the formatter.
			if( Base_X[Axis,idx] == 1 ){
				Reg_b[Axis,setP].Text = "d";
			}else{
				Reg_b[Axis,setP].Text = "h";
			}
			
		}
		
		private void AllDataDisp()
		{	
			// Each array's first dimension must be at least MaxAxis, or indexing throws
			// IndexOutOfRangeException.
			for( int k=0;k<MaxAxis;k++ ){
				// Each call passes the same index as register and slot, so every register appears
				// in its own box.
				DispReg(PRMV,PRMV,k);
				DispReg(PRFL,PRFL,k);
				DispReg(PRFH,PRFH,k);
				DispReg(PRUR,PRUR,k);
				DispReg(PRDR,PRDR,k);
				DispReg(PRMG,PRMG,k);
				DispReg(PRDP,PRDP,k);
				DispReg(PRMD,PRMD,k);
				DispReg(RENV1,RENV1,k);
				DispReg(RENV2,RENV2,k);
				DispReg(RIRQ,RIRQ,k);

				// Advanced setting
				for( int i=0;i<MaxReg;i++ )
				{
				// Four ports per axis, matching the port_*_0..3 label fields.
				for( int j=0;j<4;j++ )
				{
					// A port whose port_k_v entry is 0 shows all three of its labels in gray,
					// whatever port_v and port_u_v hold.
					if( port_k_v[k, j] == 0)
					{
						port_k_l[k, j].BackColor = Color.Gray;
						port_l[k, j].BackColor = Color.Gray;
						port_u_l[k, j].BackColor = Color.Gray;
					}
					else
					{
						// An enabled port marks its port_k_l label Tomato, then colours the other
						// two labels from their own values.
						port_k_l[k, j].BackColor = Color.Tomato;
						if( port_v[k, j] == 0)
							port_l[k, j].BackColor = Color.Blue;
						else
							port_l[k, j].BackColor = Color.Red;
						
						if( port_u_v[k, j] == 0)
							port_u_l[k, j].BackColor = Color.Blue;
						else
							port_u_l[k, j].BackColor = Color.Red;
					}
				}
				}
			}
		}
		
		/// <summary>
		/// Returns 1 for comm from 24 to 31 inclusive and 0 otherwise; for example 24 gives 1 and
		/// 32 gives 0.
		/// </summary>
		private int CheckCom(int comm)
		{
			int DataSizeS=0;
			if( comm>=24 && comm<=31 ){
				DataSizeS=1;
			}
			return DataSizeS;
		}
		/// <summary>
		/// Exactly one of the four header labels is painted LightCyan and the rest DarkGray. Values
		/// outside 1..3, including negatives, fall to the default case and highlight MM10_00.
		/// </summary>
		private void SetAxisForcus(int Axis)
		{
			switch (Axis)
			{
				case 1:
						MM10_00.BackColor	= Color.DarkGray;
						MM10_00y.BackColor	= Color.LightCyan;
						MM10_00z.BackColor	= Color.DarkGray;
						MM10_00u.BackColor	= Color.DarkGray;
					break;
				case 2:
						MM10_00.BackColor	= Color.DarkGray;
						MM10_00y.BackColor	= Color.DarkGray;
						MM10_00z.BackColor	= Color.LightCyan;
						MM10_00u.BackColor	= Color.DarkGray;
					break;
				case 3:
						MM10_00.BackColor	= Color.DarkGray;
						MM10_00y.BackColor	= Color.DarkGray;
						MM10_00z.BackColor	= Color.DarkGray;
						MM10_00u.BackColor	= Color.LightCyan;
					break;
				default:
						MM10_00.BackColor	= Color.LightCyan;
						MM10_00y.BackColor	= Color.DarkGray;
						MM10_00z.BackColor	= Color.DarkGray;
						MM10_00u.BackColor	= Color.DarkGray;
					break;
			}
		}
	}
}
