/*
 * Turns the per-step command table fm1.COMM into display text, fills and restores the "other
 * operation" menus and port check boxes, and drives PSPC4 motion and port commands over USB. Port
 * direction and counter-mode decisions come from the cached environment words c_renv1, c_renv2 and
 * c_scom. Device traffic always follows one order: queue commands or register writes with the
 * *_PileUp helpers, call SendUsb, and only when it returns status 0 call ReadUsb into ReadBuffer.
 * Status polls refresh MSTS through PickUpStatus, and the UI-driven entry points clear
 * fm1.TimerFlag when they finish so the next timed action can run.
 */
using System.Drawing;
using System.Windows.Forms;

using FTD2XX_NET;

using static FTD2XX_NET.FTDI;
namespace MP_Builder {
	public partial class accessPulseGenelator_PSPC4_I2C : accessPulseGenelator {

		/// <summary>
		/// Fills two text lines (st1, st2) and layout values (Top, MX, MY) for one flow step. The
		/// low byte of COMM[SelTag,0] selects the step type 0 to 4; any other type leaves all ref
		/// outputs as the caller passed them.
		/// </summary>
		public override void OTH_MakeFrowMess( Form1 fm1, int SelTag, ref string st1, ref string st2, ref int Top, ref int MX , ref int MY ) {
			if( (fm1.COMM [ SelTag, 0 ] & 0xFF) == 0 ) {
				st1 = "No operation";
				st2 = "";
				Top = 70 ;
				MX = 15;
				MY = 40;

			} else if( (fm1.COMM [ SelTag, 0 ] & 0xFF) == 1 ) {
				st1 = "Axis = " ;
				// Bits 0 to 3 of COMM[SelTag,1] select X, Y, Z and U; for example 0x05 gives "Axis
				// =  X Z", with two spaces because each name carries its own leading space.
				if( (fm1.COMM [ SelTag, 1 ] & 0x01) != 0 ) {
					st1 = st1 + " X";
				}
				if( (fm1.COMM [ SelTag, 1 ] & 0x02) != 0 ) {
					st1 = st1 + " Y";
				}
				if( (fm1.COMM [ SelTag, 1 ] & 0x04) != 0 ) {
					st1 = st1 + " Z";
				}
				if( (fm1.COMM [ SelTag, 1 ] & 0x08) != 0 ) {
					st1 = st1 + " U";
				}
				// The string still equals its starting value only when no axis bit was set.
				if( st1 == "Axis = " ) {
					st1 = "Axis No select (No operation)";
					st2 = "";
					Top = 20 ;
					MX = 15;
					MY = 40;
				} else {

					// Sensor codes 1 to 4 map to P0 to P3 and the level codes 1 and 2 to Low and
					// High; 0 or any other value is shown as default.
					switch(  fm1.COMM [ SelTag, 2 ] ) {
						case 1:
							st2 = "Sensor = P0";
							break;
						case 2:
							st2 = "Sensor = P1";
							break;
						case 3:
							st2 = "Sensor = P2";
							break;
						case 4:
							st2 = "Sensor = P3";
							break;
						default:
							st2 = "Sensor = default";
							break;
					}
					switch( fm1.COMM [ SelTag, 3 ] ) {
						case 1:
							st2 = st2 + " (ON = Low)";
							break;
						case 2:
							st2 = st2 + " (ON = High)";
							break;
						default:
							st2 = st2 + " (ON = default)";
							break;
					}
					Top = 20 ;
					MX = 15;
					MY = 40;
				}
			} else if( (fm1.COMM [ SelTag, 0 ] & 0xFF) == 2 ) {
				st1 = "Log output";
				st2 = "";
				Top = 70 ;
				MX = 15;
				MY = 40;

			} else if( (fm1.COMM [ SelTag, 0 ] & 0xFF) == 3 ) {
				st1 = "Axis = " ;
				if( (fm1.COMM [ SelTag, 1 ] & 0x01) != 0 ) {
					st1 = st1 + " X";
				}
				if( (fm1.COMM [ SelTag, 1 ] & 0x02) != 0 ) {
					st1 = st1 + " Y";
				}
				if( (fm1.COMM [ SelTag, 1 ] & 0x04) != 0 ) {
					st1 = st1 + " Z";
				}
				if( (fm1.COMM [ SelTag, 1 ] & 0x08) != 0 ) {
					st1 = st1 + " U";
				}
				if( st1 == "Axis = " ) {
					st1 = "Axis No select (No operation)";
					st2 = "";
					Top = 20 ;
					MX = 15;
					MY = 40;
				} else {
					// For the counter-clear step the axis list moves to the second line under a
					// fixed heading.
					st2 = st1;
					st1 = "Clear counter register ";
					Top = 30 ;
					MX = 15;
					MY = 40;
				}

			} else if( (fm1.COMM [ SelTag, 0 ] & 0xFF) == 4 ) {

				// Each 8-bit group packs one axis: high nibble = ports used, low nibble = their
				// levels. COMM[SelTag,1] holds X in bits 0-7 and Y in bits 8-15; COMM[SelTag,2]
				// holds Z and U the same way. An axis is listed only when its used nibble is
				// nonzero.
				st2 = "";
				// ds starts empty and SetPotValue sets it to a space, so each axis after the first
				// is separated by one space.
				string ds = "";
				if( (fm1.COMM [ SelTag, 1 ] & 0xF0) != 0 ) {
					st2 = SetPotValue( "X", (fm1.COMM [ SelTag, 1 ] & 0xF0) >> 4,  (fm1.COMM [ SelTag, 1 ] & 0x0F) , ref ds);
				}
				if( (fm1.COMM [ SelTag, 1 ] & 0xF000) != 0 ) {
					st2 =  st2 + SetPotValue( "Y", (fm1.COMM [ SelTag, 1 ] & 0xF000) >> 12,  (fm1.COMM [ SelTag, 1 ] & 0x0F00) >> 8 , ref ds);
				}
				if( (fm1.COMM [ SelTag, 2 ] & 0xF0) != 0 ) {
					st2 = st2 + SetPotValue( "Z", (fm1.COMM [ SelTag, 2 ] & 0xF0) >> 4,  (fm1.COMM [ SelTag, 2 ] & 0x0F) , ref ds);
				}
				if( (fm1.COMM [ SelTag, 2 ] & 0xF000) != 0 ) {
					st2 =  st2 + SetPotValue( "U", (fm1.COMM [ SelTag, 2 ] & 0xF000) >> 12,  (fm1.COMM [ SelTag, 2 ] & 0x0F00) >> 8 , ref ds);
				}
				if( st2 == "" ) {
					st1 = "Axis No select (No operation)";
					st2 = "";
					Top = 20 ;
					MX = 15;
					MY = 40;
				} else {
					st1 = "Change the output level";

					// The scratch bitmap only supplies a Graphics to measure the text in
					// fm1.d_font; Top centres it in 200 pixels and is capped at 30, so a width of
					// 120 gives 40, capped to 30, and a width of 180 gives 10.
					Bitmap bmp = new Bitmap(300,300);
					Graphics dst = Graphics.FromImage(bmp);

					SizeF ss = dst.MeasureString(st2, fm1.d_font );
					Top = (200 -(int)ss.Width) / 2 ;
					dst.Dispose();
					if( Top > 30 ) {
						Top = 30;
					}
					MX = 15;
					MY = 40;
				}




			}

		}

		/// <summary>
		/// Builds "Ax=" plus four characters, one per port, with port 0 rightmost because each
		/// character is prepended: H or L for a used port by its level bit, x for an unused one.
		/// Example: UsePort 0x3, PortLevel 0x5 gives "X=xxLH". Returns empty when no port bit is
		/// set, but still sets space to " ".
		/// </summary>
		private string SetPotValue( string Ax, int UsePort, int PortLevel, ref string space ) {
			string st = "";
			bool Use = false;
			for(int i=0; i<4; i++) {
				if( ( UsePort & 0x01 ) == 1 ) {
					Use = true;
					if( ( PortLevel & 0x01 ) == 1 ) {
						st = "H" + st ;
					} else {
						st = "L" + st;
					}
				} else {
					st = "x" + st;
				}
				UsePort >>= 1;
				PortLevel >>= 1;
			}
			st = space + Ax + "=" + st;
			space = " ";
			if( !Use ) {
				st = "";
			}

			return st;
		}


		/// <summary>
		/// Lng 0 selects Japanese text, anything else English. The 17 strings are consumed below in
		/// a fixed order, so both lists must keep the same order and count.
		/// </summary>
		public override void OTH_ChangeMenuString( Form1 fm1 , int Lng ) {
			string[] st = new string[ 20 ];
			int cnt = 0;
			if( Lng == 0 ) {
				st[ cnt ++ ] = "センサー信号の設定";
				st[ cnt ++ ] = "ログ出力";
				st[ cnt ++ ] = "カウンタのクリア";
				st[ cnt ++ ] = "出力ポートの値を変更";
				st[ cnt ++ ] = "軸の選択";
				st[ cnt ++ ] = "センサー信号の選択";
				st[ cnt ++ ] = "デフォルト";
				st[ cnt ++ ] = "センサー信号は P0";
				st[ cnt ++ ] = "センサー信号は P1";
				st[ cnt ++ ] = "センサー信号は P2";
				st[ cnt ++ ] = "センサー信号は P3";
				st[ cnt ++ ] = "有効レベルの選択";
				st[ cnt ++ ] = "デフォルト";
				st[ cnt ++ ] = "ローレベルでオン";
				st[ cnt ++ ] = "ハイレベルでオン";
				st[ cnt ++ ] = "出力文字列";
				st[ cnt ++ ] = "レジスタ値を出力する";

			} else {
				st[ cnt ++ ] = "Sensor signal settings";
				st[ cnt ++ ] = "Log output";
				st[ cnt ++ ] = "Clear counter register";
				st[ cnt ++ ] = "Change the value of the output port";
				st[ cnt ++ ] = "Axis selection";
				st[ cnt ++ ] = "Sensor signal selection";
				st[ cnt ++ ] = "Default";
				st[ cnt ++ ] = "Sensor signal is P0";
				st[ cnt ++ ] = "Sensor signal is P1";
				st[ cnt ++ ] = "Sensor signal is P2";
				st[ cnt ++ ] = "Sensor signal is P3";
				st[ cnt ++ ] = "Effective level selection";
				st[ cnt ++ ] = "Default";
				st[ cnt ++ ] = "On at Low level";
				st[ cnt ++ ] = "On at High level";
				st[ cnt ++ ] = "Output string";
				st[ cnt ++ ] = "Output register value";

			}

			cnt = 0;

			// Tags 1 to 4 match the step types that OTH_MakeFrowMess decodes from the low byte of
			// COMM[SelTag,0].
			Form1.CmbObject cmbj = new Form1.CmbObject( 1, st[ cnt++]);
			fm1.cb_oth.Items.Add( cmbj );

			cmbj = new Form1.CmbObject( 2, st[ cnt++] );
			fm1.cb_oth.Items.Add( cmbj );

			cmbj = new Form1.CmbObject( 3, st[ cnt++]);
			fm1.cb_oth.Items.Add( cmbj );

			cmbj = new Form1.CmbObject( 4, st[ cnt++]);
			fm1.cb_oth.Items.Add( cmbj );

			fm1.l_selasix.Text = st[ cnt++];
			fm1.l_seloth2.Text = st[ cnt++];
			// cb_oth2 gets five entries and cb_oth3 three; OTH_SetToolsParts selects into these
			// lists by index.
			fm1.cb_oth2.Items.Clear();
			fm1.cb_oth2.Items.Add( st[ cnt++] );
			fm1.cb_oth2.Items.Add( st[ cnt++] );
			fm1.cb_oth2.Items.Add( st[ cnt++] );
			fm1.cb_oth2.Items.Add( st[ cnt++] );
			fm1.cb_oth2.Items.Add( st[ cnt++] );

			fm1.l_seloth3.Text = st[ cnt++];
			fm1.cb_oth3.Items.Clear();
			fm1.cb_oth3.Items.Add( st[ cnt++] );
			fm1.cb_oth3.Items.Add( st[ cnt++] );
			fm1.cb_oth3.Items.Add( st[ cnt++] );

			fm1.l_OtuStr.Text = st[ cnt++];
			fm1.ck_LogRegOut.Text = st[ cnt++];

			CheckBox[ , ] chk = new CheckBox[ 4, 4 ];
			chk[ 0, 0 ] = fm1.ck_X_use_0;
			chk[ 0, 1 ] = fm1.ck_X_use_1;
			chk[ 0, 2 ] = fm1.ck_X_use_2;
			chk[ 0, 3 ] = fm1.ck_X_use_3;

			chk[ 1, 0 ] = fm1.ck_Y_use_0;
			chk[ 1, 1 ] = fm1.ck_Y_use_1;
			chk[ 1, 2 ] = fm1.ck_Y_use_2;
			chk[ 1, 3 ] = fm1.ck_Y_use_3;

			chk[ 2, 0 ] = fm1.ck_Z_use_0;
			chk[ 2, 1 ] = fm1.ck_Z_use_1;
			chk[ 2, 2 ] = fm1.ck_Z_use_2;
			chk[ 2, 3 ] = fm1.ck_Z_use_3;

			chk[ 3, 0 ] = fm1.ck_U_use_0;
			chk[ 3, 1 ] = fm1.ck_U_use_1;
			chk[ 3, 2 ] = fm1.ck_U_use_2;
			chk[ 3, 3 ] = fm1.ck_U_use_3;

			Label[ , ] llbl = new Label[ 4, 4 ];
			llbl[ 0, 0 ] = fm1.l_X_level_0;
			llbl[ 0, 1 ] = fm1.l_X_level_1;
			llbl[ 0, 2 ] = fm1.l_X_level_2;
			llbl[ 0, 3 ] = fm1.l_X_level_3;

			llbl[ 1, 0 ] = fm1.l_Y_level_0;
			llbl[ 1, 1 ] = fm1.l_Y_level_1;
			llbl[ 1, 2 ] = fm1.l_Y_level_2;
			llbl[ 1, 3 ] = fm1.l_Y_level_3;

			llbl[ 2, 0 ] = fm1.l_Z_level_0;
			llbl[ 2, 1 ] = fm1.l_Z_level_1;
			llbl[ 2, 2 ] = fm1.l_Z_level_2;
			llbl[ 2, 3 ] = fm1.l_Z_level_3;

			llbl[ 3, 0 ] = fm1.l_U_level_0;
			llbl[ 3, 1 ] = fm1.l_U_level_1;
			llbl[ 3, 2 ] = fm1.l_U_level_2;
			llbl[ 3, 3 ] = fm1.l_U_level_3;




			// Axis i and port j: a check box is enabled only if Check_PortIsOut reports that port
			// as an output, and its level label only if the box is also checked. All labels
			// restart as "Low".
			for(int i=0;i<4; i++) {
				for(int j=0; j<4; j++) {
					bool Use = Check_PortIsOut( ( ushort )j , i , true );
					chk[ i, j ].Enabled = Use;
					llbl[ i, j ].Enabled = chk[ i, j ].Checked & Use;
					llbl[ i, j ].Text = "Low";
				}
			}



		}


		/// <summary>
		/// Repacks the COMM-style layout held in fm1.COMM_share[1] and [2] into two 16-bit masks
		/// with four bits per axis (X bits 0-3, Y 4-7, Z 8-11, U 12-15): Use from the used nibbles,
		/// Bit from the level nibbles. Example: COMM_share[1] = 0x0035 gives Use low nibble 3 and
		/// Bit low nibble 5.
		/// </summary>
		private void OutPortEnable_Lebel_set( ref int Use , ref int Bit ) {
			Use = ( ( (int)fm1.COMM_share[2]         ) & 0xF000 ) |
					( ( (int)fm1.COMM_share[2] << 4 ) & 0x0F00 ) |
					( ( (int)fm1.COMM_share[1] >> 8 ) & 0x00F0 ) |
					( ( (int)fm1.COMM_share[1] >> 4 ) & 0x000F );

			Bit = ( ( (int)fm1.COMM_share[2] <<  4  ) & 0xF000 ) |
					( ( (int)fm1.COMM_share[2] <<  8 ) & 0x0F00 ) |
					( ( (int)fm1.COMM_share[1] >>  4 ) & 0x00F0 ) |
					( ( (int)fm1.COMM_share[1]      ) & 0x000F );
		}


		/// <summary>
		/// Types 1 and 3 restore the axis check boxes and the sensor/level combo selections; type 4
		/// restores the output-port grid.
		/// </summary>
		public override void OTH_SetToolsParts( Form1 fm1 , int SelTag, int type ) {
			if( type == 1 || type == 3 ) {
				fm1.cb_sel_X.Checked = ( ( fm1.COMM[ SelTag, 1 ] & 0x01 ) != 0 );
				fm1.cb_sel_Y.Checked = ( ( fm1.COMM[ SelTag, 1 ] & 0x02 ) != 0 );
				fm1.cb_sel_Z.Checked = ( ( fm1.COMM[ SelTag, 1 ] & 0x04 ) != 0 );
				fm1.cb_sel_U.Checked = ( ( fm1.COMM[ SelTag, 1 ] & 0x08 ) != 0 );

				// ComboBox.SelectedIndex throws ArgumentOutOfRangeException past the item list, so
				// the stored values must be 0-4 for cb_oth2 and 0-2 for cb_oth3.
				fm1.cb_oth2.SelectedIndex = fm1.COMM[ SelTag, 2 ] & 0x0F;
				fm1.cb_oth3.SelectedIndex = fm1.COMM[ SelTag, 3 ] & 0x0F;

			} else if( type == 4 ) {
				int Use = 0, Bit = 0;
				OutPortEnable_Lebel_set( ref Use, ref Bit );

				CheckBox[] chk = new CheckBox[ 16 ];
  		   	   	chk[  0 ] = fm1.ck_X_use_0;
  		   	   	chk[  1 ] = fm1.ck_X_use_1;
  		   	   	chk[  2 ] = fm1.ck_X_use_2;
  		   	   	chk[  3 ] = fm1.ck_X_use_3;

  		   	   	chk[  4 ] = fm1.ck_Y_use_0;
  		   	   	chk[  5 ] = fm1.ck_Y_use_1;
  		   	   	chk[  6 ] = fm1.ck_Y_use_2;
  		   	   	chk[  7 ] = fm1.ck_Y_use_3;

  		   	   	chk[  8 ] = fm1.ck_Z_use_0;
  		   	   	chk[  9 ] = fm1.ck_Z_use_1;
	  		   	chk[ 10 ] = fm1.ck_Z_use_2;
  		   	   	chk[ 11 ] = fm1.ck_Z_use_3;

  		   	   	chk[ 12 ] = fm1.ck_U_use_0;
  		   	   	chk[ 13 ] = fm1.ck_U_use_1;
  		   	   	chk[ 14 ] = fm1.ck_U_use_2;
  		   	   	chk[ 15 ] = fm1.ck_U_use_3;

				Label[] llbl = new Label[ 16 ];
				 llbl[ 0 ] = fm1.l_X_level_0;
				 llbl[ 1 ] = fm1.l_X_level_1;
				 llbl[ 2 ] = fm1.l_X_level_2;
				 llbl[ 3 ] = fm1.l_X_level_3;

				 llbl[ 4 ] = fm1.l_Y_level_0;
				 llbl[ 5 ] = fm1.l_Y_level_1;
				 llbl[ 6 ] = fm1.l_Y_level_2;
				 llbl[ 7 ] = fm1.l_Y_level_3;

				 llbl[ 8 ] = fm1.l_Z_level_0;
				 llbl[ 9 ] = fm1.l_Z_level_1;
				llbl[ 10 ] = fm1.l_Z_level_2;
				llbl[ 11 ] = fm1.l_Z_level_3;

				llbl[ 12 ] = fm1.l_U_level_0;
				llbl[ 13 ] = fm1.l_U_level_1;
				llbl[ 14 ] = fm1.l_U_level_2;
				llbl[ 15 ] = fm1.l_U_level_3;

				// Index i is axis*4 + port, the same order as the bits of Use and Bit, which both
				// shift right once per box. A label is enabled only when its box is checked and
				// was left enabled by the port-direction check.
				for( int i=0; i<16; i++ ) {
					if( ( Use & 0x01 ) == 0 ) {
						chk[ i ].Checked = false;
					} else {
						chk[ i ].Checked = true;
					}

					if( chk[ i ].Checked && chk[ i ].Enabled ) {
						llbl[ i ].Enabled = true;
					} else {
						llbl[ i ].Enabled = false;
					}

					if( ( Bit & 0x01 ) == 0 ) {
						llbl[ i ].Text = "Low";
						llbl[ i ].ForeColor = Color.Blue;
					} else {
						llbl[ i ].Text = "High";
						llbl[ i ].ForeColor = Color.Red;
					}
					Use >>= 1;
					Bit >>= 1;
				}
			}

		}
		public override void OTH_PRMD_option(Form1 fm1, int SelTag) {

			// Runs for step type 0 or when any axis bit is set. Each selected axis goes to
			// defaults only when both sensor and level codes are 0; otherwise both are stored
			// minus one, so sensor 2 with level 0 gives SelSig 1 and SigLebel -1.
			if( ( fm1.COMM [ SelTag , 0 ] & 0xFF ) == 0 || ( fm1.COMM [ SelTag , 1 ] & 0x0F ) > 0 ) {

				for(int i=0; i<4; i++) {
					if( ( fm1.COMM [ SelTag , 1 ] & ( ushort )Pow( i ) ) != 0 ) {
						if( fm1.COMM [ SelTag , 2 ] == 0 &&  fm1.COMM [ SelTag , 3 ] == 0 )
						{
							Prmd_def[ i ] = true;
							SelSig[ i ] = 0;
							SigLebel[ i ] = 0;
						}
						else {
							Prmd_def[ i ] = false;
							SelSig[ i ] = fm1.COMM [ SelTag , 2 ] -1;
							SigLebel[ i ] =  fm1.COMM [ SelTag , 3 ] -1;
						}
					}
				}
			}

		}

		/// <summary>
		/// Returns renv1 unchanged unless detail is set and one of the four c_scom entries for
		/// AxSel has bit 0x10 set and a low nibble, with 8 subtracted when 8 or more, equal to
		/// Select; then it returns 0. Example: c_scom 0x1A gives 0xA, then 2, so Select 2 returns
		/// 0.
		/// </summary>
		public int Check_PortIsOutDetail( int renv1, ushort Select, int AxSel, bool detail) {
			int renv1_dmy = renv1;
			if( detail ) {
				for(int i=0; i<4; i++) {
					if( ( c_scom[AxSel,i] & 0x10) == 0x10 ) {
						uint Dm = c_scom[AxSel,i] & 0x0F;
						if( Dm >= 8 ) {
							Dm -= 8;
						}

						if( Select == Dm ) {
							renv1_dmy = 0;
							break;
						}
					}
				}
			}
			return renv1_dmy;
		}
		/// <summary>
		/// Each port owns a two-bit field in c_renv1[AxSel]: port 0 at 0x300, 1 at 0xC00, 2 at
		/// 0x3000 and 3 at 0xC000. The port counts as output when that field equals the expected
		/// value from Check_PortIsOutDetail. Select above 3 leaves check and bos at 0, so the test
		/// is 0 == 0 and returns true.
		/// </summary>
		public override bool Check_PortIsOut( ushort Select, int AxSel, bool detail ) {
			int check = 0;
			int bos = 0;
			if( Select >= 0 ) {
				switch( Select ) {
					case 0:
						check = Check_PortIsOutDetail( (int)MAX_REG, Select, AxSel, detail);
						bos = 0x300;
						break;
					case 1:
						check = Check_PortIsOutDetail( 0x400, Select, AxSel, detail);	// MAX_REG * 4 = 1024 = 0x400
						bos = 0xC00;
						break;
					case 2:
						check = Check_PortIsOutDetail( (int)MAX_BUFF, Select, AxSel, detail);
						bos = 0x3000;
						break;
					case 3:
						check = Check_PortIsOutDetail( 0x4000, Select, AxSel, detail);	// MAX_BUFF * 4 = 16384 = 0x4000
						bos = 0xC000;
						break;

					default:
						check = 0;
						break;

				}
				if( ( c_renv1[ AxSel ] & bos ) == check ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Select is one-based (1 = port 0 field … 4 = port 3 field) and AxSel is an axis bit mask.
		/// The result sets bit i for each selected axis whose field is nonzero; for example Select
		/// 2, AxSel 0x5, field set on X only gives 0x1. Select 0 or above 4 gives 0.
		/// </summary>
		public override int Check_PortIsIn( ushort Select, int AxSel) {
			int st = 0;
			int bos = 0;
			if( Select > 0 ) {
				switch( Select ) {
					case 1:
						 bos = 0x300;
						break;
					case 2:
						bos = 0xC00;
						break;
					case 3:
						bos = 0x3000;
						break;
					case 4:
						bos = 0xC000;
						break;
					default:
						bos = 0;
						break;
				}

				for(int i=0, j = AxSel, k=0x01; i<4 ;i++ ) {
					if( ( j & 0x01 ) == 1 ) {
						if( ( c_renv1[ i ] & bos ) != 0 ) {
							st |= k;
						} 
					}
					j >>= 1;
					k <<= 1;
				}
			} else {
				st = 0;
			}
			return st;
		}

		/// <summary>
		/// TimerFlag picks the action: 3000-3009 stops the axis TimerFlag-3000, 3010-3019 runs an
		/// inching move and polls until it ends, and 3020 reads all four counters. TimerFlag is
		/// cleared on every path.
		/// </summary>
		public override void Inching( Form1 fm1, Form5 hCounterForm ) {
			int TimerFlag = fm1.TimerFlag;
			FT_STATUS ftStatus = (FT_STATUS)0;
			uint RxBytes = 0;
			byte Jsc = 1;
			int nowAx = 0;

			if( TimerFlag < 3010 ) {		// 軸移動停止
				nowAx = TimerFlag - 3000;
				// Turns the axis number into its bit, so 3002 gives axis 2 and Jsc 4.
				Jsc <<= nowAx;
				Write_COM_PileUp( Jsc,(int)PSPC4_I2C_optCode.CMD_DEC_STOP );
				ftStatus = SendUsb();
				if( ftStatus == (FT_STATUS)0 ) {
					if( nowAx >= 0 && nowAx < 4 ) {
						// The stored counter is zeroed and redisplayed only after the stop command
						// was sent successfully.
						Counter[ nowAx ] = 0;
						if( hCounter ) {
							fm1.DispCounter( nowAx );
						}
					}
				}

			} else if( TimerFlag < 3020 ) {		// 寸単動作中
				fm1.bt_start.Enabled = false;
				// 3010-3014 use REG6 value 0x02; 3015-3019 subtract 5 and use 0x0A, so 3017 gives
				// axis index 2 with 0x0A. The axis mask itself comes from hCounter.InchingAx, so
				// one entry can move several axes.
				nowAx = TimerFlag - 3010;
				uint Reg6_2 = 0x02;
				if( nowAx >= 5 ) {
					nowAx -= 5;
					Reg6_2 = 0x0A;
				}
				Jsc = (byte)fm1.hCounter.InchingAx[ nowAx ];

				if( nowAx >= 0 && nowAx < 4 ) {
					// uint.Parse throws on empty, non-numeric or negative text in the speed or
					// step boxes, and nothing here catches it.
					uint REG7_Start = uint.Parse( hCounterForm.t_speed[nowAx].Text);
					uint REG13_Dec = 299;
					uint REG3_Inching = uint.Parse( hCounterForm.t_step[nowAx].Text );

					ChangeExcitation_ON(15);

					// The four registers are written to each selected axis on its own, then one
					// move command is issued for the whole mask.
					for(int i=0, k= 1; i<4 ; i++ ) {
						if( ( k & Jsc ) != 0 ) {
							Write_REG_PileUp( REG3_Inching, (byte)k,(byte)RegW[(int)Reg_memory._REG3_Inching] );
							Write_REG_PileUp( REG7_Start, (byte)k,(byte)RegW[(int)Reg_memory._REG7_Start] );
							Write_REG_PileUp( REG13_Dec, (byte)k,(byte)RegW[(int)Reg_memory._REG13_Dec] );
							Write_REG_PileUp( Reg6_2, (byte)k,(byte)RegW[(int)Reg_memory._REG6_Inching] );
						}
						k <<= 1;
					}
					Write_COM_PileUp( Jsc,(int)PSPC4_I2C_optCode.CMD_INC_P );		// 軸移動実行
					ftStatus = SendUsb();
				}
				int	i2,AxPrev;
				bool EndFlag = false;
				AxPrev = SelAxis;

				// Polls until every axis in Jsc reports MSTS low three bits equal to 0x04,
				// updating the counter labels each pass; any USB error leaves the loop early, and
				// excitation is switched off either way.
				do {
					Read_Status_PileUp();
					ftStatus = SendUsb();
					if( ftStatus == (FT_STATUS)0 ) {
						ftStatus = ReadUsb( ref ReadBuffer, ref RxBytes );
						PickUpStatus( 0 );
					}
					if( ftStatus != (FT_STATUS)0 ) {
						break;
					}


					// SelAxis is changed only while the counter read is queued and is restored
					// before SendUsb.
					SelAxis = nowAx + 1;
					Write_COM_PileUp( Jsc,(int)PSPC4_I2C_optCode.CMD_READ_REGISTER3);
					Read_REG_PileUp( (byte)RegR[(int)Reg_memory._R_REG3_Counter]);
					SelAxis = AxPrev;
					ftStatus = SendUsb();
					if( ftStatus == (FT_STATUS)0 ) {
						ftStatus = ReadUsb( ref ReadBuffer, ref RxBytes );
						if( ftStatus != (FT_STATUS)0 ) {
							break;
						}
						EndFlag = true;
						for(int i=0, k=1; i<4; i++ ) {
							if( ( k & Jsc ) != 0 ) {
								if( ( MSTS[ i ] & 0x07 ) != 0x04 ) {
									EndFlag = false;
								}
								// Each axis has two bytes from ReadBuffer[2], low byte first; the
								// value is high*MAX_REG + low, and MAX_TAG is subtracted when the
								// high byte's top bit is set, giving a signed count.
								i2 = ReadBuffer[ i*2+3 ] * MAX_REG + ReadBuffer[ i*2+2 ];
								if( ( ReadBuffer[ i*2+3 ] & 0x80 ) != 0 ) {
									i2 -= MAX_TAG;
								}
								hCounterForm.l_counter[i].Text = i2.ToString();
							}
							k = k <<1;
						}
						fm1.CheckWindowsEvent();
					} else {
						break;
					}
				} while( !EndFlag );


				ChangeExcitation_OFF(15);
				fm1.bt_start.Enabled = true;

			} else if( TimerFlag == 3020 ) {	// 読み込みカウンタ(REG)
				int i1=0, iCnt , nowAx_dmy;

				nowAx_dmy= SelAxis;

				// Mask 15 requests the counters of all four axes in one read.
				Write_COM_PileUp( (byte)15,(int)PSPC4_I2C_optCode.CMD_READ_REGISTER3);
				Read_REG_PileUp( (byte)RegR[(int)Reg_memory._R_REG3_Counter]);
				ftStatus = SendUsb();

				if( ftStatus == (FT_STATUS)0 ) {
					ftStatus = ReadUsb( ref ReadBuffer, ref RxBytes );
					for( iCnt=0; iCnt<4; iCnt++ ) {
						i1 = ReadBuffer[ iCnt*2+3 ] * MAX_REG + ReadBuffer[ iCnt*2+2 ];
						if( ( ReadBuffer[ iCnt*2+3 ] & 0x80 ) != 0 ) {
							i1 -= MAX_TAG;
						}
						Counter[ iCnt ] = i1;
						if( hCounter ) {
							fm1.DispCounter( iCnt );
						}
					}
				}
			}

			fm1.TimerFlag = 0;


		}


		/// <summary>
		/// TimerFlag is cleared only when the send succeeds, so a failed send leaves the pending
		/// action flagged.
		/// </summary>
		public override void Comm_Exec( Form1 fm1 , byte Comm, byte Jsc ) {
			FT_STATUS ftStatus = (FT_STATUS)0;

			Write_COM_PileUp( Jsc , Comm );
			ftStatus = SendUsb();   //軸移動実行コマンド送信＋データ送信
			if( ftStatus == (FT_STATUS)0 )  //送信成功時
				fm1.TimerFlag = 0;  //連続送信の為のタイマフラグクリア(フラグをクリアすると次の連続リーディングへ)
		}

		/// <summary>
		/// commA 0 merges the shared port settings into the reset/set masks for row WaitCnts, 1
		/// sends those masks as port commands, 2 and 3 switch excitation off or on for InitAxis.
		/// </summary>
		public override void MultiCommand( Form1 fm1, int commA ) {
			FT_STATUS ftStatus = (FT_STATUS)0;

			if( commA == 0 ) {

				int cnt0, cnt1,cnt2;
				int use=0, bit=0;
				OutPortEnable_Lebel_set( ref use, ref bit );

				// On the first port change the row is zeroed; otherwise earlier masks are kept and
				// only ports marked used are changed.
				if( fm1.PortChangeFirst ) {
					cnt1 = 0;
					while(cnt1 < 4 ) {
						fm1.PortComRst_PSPC4[fm1.WaitCnts, cnt1] = 0;
						fm1.PortComSet_PSPC4[fm1.WaitCnts, cnt1] = 0;
						cnt1 ++;
					}
				}

				// Example: X used nibble 0x3 with levels 0x1 sets bit 1 in Set and bit 2 in Rst,
				// clearing each from the other mask.
				for( cnt0 =0; cnt0 < 4; cnt0++ ) {
					for( cnt1=0, cnt2=1; cnt1<4; cnt1 ++ ) {
						if( ( use & 0x01 ) != 0 ) {
							if( ( bit & 0x01 ) == 0 ) {
								fm1.PortComRst_PSPC4[fm1.WaitCnts, cnt0] |= (byte)cnt2;
								fm1.PortComSet_PSPC4[fm1.WaitCnts, cnt0] &= ( (byte)~cnt2 );
							} else {
								fm1.PortComRst_PSPC4[fm1.WaitCnts, cnt0] &= ( (byte)~cnt2 );
								fm1.PortComSet_PSPC4[fm1.WaitCnts, cnt0] |= (byte)cnt2;
							}
						}
						use >>= 1;
						bit >>= 1;
						cnt2 <<= 1;
					}
					// The row is copied into PortComRst and PortComSet, which the commA 1 branch
					// reads.
					fm1.PortComRst[cnt0] = fm1.PortComRst_PSPC4[fm1.WaitCnts, cnt0];
					fm1.PortComSet[cnt0] = fm1.PortComSet_PSPC4[fm1.WaitCnts, cnt0];
				}



			} else if( commA == 1 ) {

				int cnt1, cnt2;
				// index is reset before queuing; with nothing queued SendUsb is skipped, ftStatus
				// stays 0 and TimerFlag is still cleared.
				index = 0;
				for(  cnt1=0, cnt2 = 1; cnt1<4; cnt1++ ) {
					for( int cnt3=0, cnt4=1; cnt3 < 4; cnt3 ++ ) {
						if( ( fm1.PortComRst[cnt1] & cnt4 ) == (int)cnt4 ) {
							// cnt2 is the axis bit and cnt3 the port offset added to the base
							// command; for one port the reset command is queued before the set
							// command.
							Write_COM_PileUp( (byte)cnt2, (byte)(PSPC_optCode.CMD_RESET_PORT + cnt3 ) );
						}
						if( ( fm1.PortComSet[cnt1] & cnt4 ) == (int)cnt4 ) {
							Write_COM_PileUp( (byte)cnt2, (byte)(PSPC_optCode.CMD_WRITE_PORT + cnt3) );
						}
						cnt4 <<= 1;
					}
					cnt2 <<= 1;
				}

				if( index > 0 ) {
					ftStatus = SendUsb();
				}
				if( ftStatus == (FT_STATUS)0 ) {  //送信成功時
					fm1.TimerFlag = 0;  //連続送信の為のタイマフラグクリア(フラグをクリアすると次の連続リーディングへ)
				}

			} else if( commA == 2 ) {
				ChangeExcitation_OFF( InitAxis );
				fm1.TimerFlag = 0;
			} else if( commA == 3 ) {
				ChangeExcitation_ON( InitAxis );
				fm1.TimerFlag = 0;
			}


		}


		/// <summary>
		/// Repeats the port-command sending of MultiCommand with commA 1 but leaves TimerFlag
		/// alone; cnt_test is fixed at 1, so that branch always runs.
		/// </summary>
		public void MultiCommand_fake( Form1 fm1 ) {
			FT_STATUS ftStatus = (FT_STATUS)0;

			int cnt_test = 1;
			if( cnt_test == 1 ) {
				int cnt1, cnt2;
				index = 0;
				for(  cnt1=0, cnt2 = 1; cnt1<4; cnt1++ ) {
					for( int cnt3=0, cnt4=1; cnt3 < 4; cnt3 ++ ) {
						if( ( fm1.PortComRst[cnt1] & cnt4 ) == (int)cnt4 ) {
							Write_COM_PileUp( (byte)cnt2, (byte)(PSPC_optCode.CMD_RESET_PORT + cnt3 ) );
						}
						if( ( fm1.PortComSet[cnt1] & cnt4 ) == (int)cnt4 ) {
							Write_COM_PileUp( (byte)cnt2, (byte)(PSPC_optCode.CMD_WRITE_PORT + cnt3) );
						}
						cnt4 <<= 1;
					}
					cnt2 <<= 1;
				}

				if( index > 0 ) {

					ftStatus = SendUsb();
				}
			}


		}






		/// <summary>
		/// Inchi 0-3 picks the axis and adding 10 switches REG6 to 0x0A, so 12 moves axis 2 (Jsc 4)
		/// with 0x0A. Speeds and step count are fixed here; any other value queues nothing.
		/// </summary>
		public override void Inching_F6( Form1 fm1 ,int Inchi ) {
			FT_STATUS ftStatus = (FT_STATUS)0;
			uint RxBytes = 0;
			byte Jsc = 0;
			fm1.TimerFlag = 0;//連続送信の為のタイマフラグクリア(フラグをクリアすると次の連続リーディングへ)

			uint Reg6_2 = 0x02;
			uint REG7_Start = 100;
			uint REG13_Dec = 299;
			uint REG3_Inching = 1;

			if( Inchi >= 10 ) {
				Reg6_2 = 0x0A;
				Inchi -= 10;
			}

			switch( Inchi ) {
				case 0:
					Jsc = 1;
					break;
				case 1:
					Jsc = 2;
					break;
				case 2:
					Jsc = 4;
					break;
				case 3:
					Jsc = 8;
					break;
				default:
					Jsc = 0;
					break;
			}
			if( Jsc > 0 ) {
				Write_REG_PileUp( REG3_Inching, Jsc, (byte)RegW[(int)Reg_memory._REG3_Inching] );
				Write_REG_PileUp( REG7_Start, Jsc, (byte)RegW[(int)Reg_memory._REG7_Start] );
				Write_REG_PileUp( REG13_Dec, Jsc, (byte)RegW[(int)Reg_memory._REG13_Dec] );
				Write_REG_PileUp( Reg6_2, Jsc, (byte)RegW[(int)Reg_memory._REG6_Inching] );
				Write_COM_PileUp( Jsc,0x51 );		// 軸移動実行


				ftStatus = SendUsb();

				int i1 = 0;
				int AxPrev;
				AxPrev = SelAxis;
				// Waits until that axis reports MSTS low three bits equal to 0x04, or stops on the
				// first USB error.
				do {
					Read_Status_PileUp();
					ftStatus = SendUsb();
					if( ftStatus == (FT_STATUS)0 ) {
						ftStatus = ReadUsb( ref ReadBuffer, ref RxBytes );

						PickUpStatus( 0 );

					}
					if( ftStatus != (FT_STATUS)0 ) {
						break;
					}
				} while( ( MSTS[ Inchi ] & 0x07 ) != 0x04 );


			}





		}
#region --- function for Inching register
		public override FT_STATUS ReadRpls() {
			return	Read_REG( (int)Reg_memory._R_RPLS_REG );
		}

		/// <summary>
		/// Copies the value cached in REGD for each axis bit in SelAx into its ref output and
		/// leaves unselected outputs unchanged. Returns true if any selected axis holds 0; SelAx
		/// 0x3 with X 5 and Y 0 sets both and returns true.
		/// </summary>
		public override bool CheckRPLS( int SelAx, ref ushort REG_X, ref ushort REG_Y, ref ushort REG_Z, ref ushort REG_U ) {
			bool ReEx = false;
			int ChkBit = SelAx;
			for( int i=0; i<4; i++ ) {
				if( ( ChkBit & 0x01 ) == 1 ) {
					if( REGD[ i, (int)Reg_memory._R_RPLS_REG ] == 0 ) {
						ReEx = true;
					}
					if( i == 0 ) {
						REG_X = (ushort)( REGD[ i, (int)Reg_memory._R_RPLS_REG ] );
					} else if( i == 1 ) {
						REG_Y = (ushort)( REGD[ i, (int)Reg_memory._R_RPLS_REG ] );
					} else if( i == 2 ) {
						REG_Z = (ushort)( REGD[ i, (int)Reg_memory._R_RPLS_REG ] );
					} else if( i == 3 ) {
						REG_U = (ushort)( REGD[ i, (int)Reg_memory._R_RPLS_REG ] );
					}
				}
				ChkBit >>= 1;
			}
			return ReEx;
		}
		/// <summary>
		/// cr[i] gets 2 when the port 1 field of c_renv1[i] is 11 and adds 8 when the port 3 field
		/// is 11, so both gives 10; cr needs at least four elements.
		/// </summary>
		public override void CdwCheck( ref byte[] cr) {
			byte WkBt = 0;
			for(int i=0; i<4; i++ ) {
				if( ( c_renv1[i] & 0x0C00 )== 0x0C00 ) {
					WkBt = 2;
				} else {
					WkBt = 0;
				}
				if( ( c_renv1[i] & 0xC000 ) == 0xC000 ) {
					WkBt |= 8;
				}
				cr[ i ] = WkBt;
				WkBt = 0;
			}
		}
		/// <summary>
		/// Ax must be 0-3. The command bases 0x10 (L) and 0x18 (H) swap when c_renv2 bit 0x10 is
		/// set. A port 1 or port 3 field of 11 enables command base+1 or base+3 and is rewritten to
		/// 01 in SetL_Data, so 0xCC00 becomes 0x4400.
		/// </summary>
		public override void ExCdwSet( int OnFlag , int Ax) {
			FT_STATUS ftStatus = (FT_STATUS)0;

			byte Cdw_L_PortNum = 0;
			byte Cdw_H_PortNum = 0;
			byte Cdw_L_PortGr = 0;
			byte Cdw_H_PortGr = 0;
			byte L_Cdw_PortNumTop = 0x10;
			byte H_Cdw_PortNumTop = 0x18;
			uint SetL_Data = c_renv1[ Ax ];
			int Bits=0x01;
			Bits = ( Bits << Ax );

			index = 0;
			ReadCnt = 0;

			if( ( c_renv2[ Ax ] & 0x10 ) == 0x10 ) {
				H_Cdw_PortNumTop = 0x10;
				L_Cdw_PortNumTop = 0x18;
			}
			if( ( c_renv1[ Ax ] & 0x0C00 ) == 0x0C00 ) {
				Cdw_H_PortNum = (byte)( H_Cdw_PortNumTop +1);
				Cdw_L_PortNum = (byte)( L_Cdw_PortNumTop +1);
				SetL_Data = ( SetL_Data & 0xFFFFF3FF ) | 0x400;
			}
			if( ( c_renv1[ Ax ] & 0xC000 ) == 0xC000 ) {
				Cdw_H_PortGr = (byte)( H_Cdw_PortNumTop +3);
				Cdw_L_PortGr = (byte)( L_Cdw_PortNumTop +3);
				SetL_Data = ( SetL_Data & 0xFFFF3FFF ) | 0x4000;
			}
			// OnFlag 0 writes the rewritten word and then the H commands; 1 sends the L commands
			// and then restores the original c_renv1; 2 sends only L and any other value only H.
			// Everything goes out in the one SendUsb at the end.
			if( OnFlag == 0 ) {

				Write_REG_PileUp( SetL_Data, (byte)Bits, (byte)RegW[(int)Reg_memory._REG14_Port] );

				if( Cdw_H_PortNum != 0 ) {
					Write_COM_PileUp( (byte)Bits, Cdw_H_PortNum );
				}
				if( Cdw_H_PortGr != 0 ) {
					Write_COM_PileUp( (byte)Bits, Cdw_H_PortGr );
				}


			} else if( OnFlag == 1 ) {
				if( Cdw_L_PortNum != 0 ) {
					Write_COM_PileUp( (byte)Bits, Cdw_L_PortNum );
				}
				if( Cdw_L_PortGr != 0 ) {
					Write_COM_PileUp( (byte)Bits, Cdw_L_PortGr );
				}
				Write_REG_PileUp( c_renv1[ Ax ], (byte)Bits, (byte)RegW[(int)Reg_memory._REG14_Port] );
			} else if( OnFlag == 2 ) {
				if( Cdw_L_PortNum != 0 ) {
					Write_COM_PileUp( (byte)Bits, Cdw_L_PortNum );
				}
				if( Cdw_L_PortGr != 0 ) {
					Write_COM_PileUp( (byte)Bits, Cdw_L_PortGr );
				}
			} else {
				if( Cdw_H_PortNum != 0 ) {
					Write_COM_PileUp( (byte)Bits, Cdw_H_PortNum );
				}
				if( Cdw_H_PortGr != 0 ) {
					Write_COM_PileUp( (byte)Bits, Cdw_H_PortGr );
				}
			}
			ftStatus = SendUsb();

		}

		/// <summary>
		/// Read_STATUS is called first, then one block per axis shows MSTS in hex with its busy,
		/// stop and CSTA bits. The state text comes from bits 4-6 of RealS[i] and register usage
		/// from bits 8-9. AxisConts must not exceed the four names in AxName.
		/// </summary>
		public override string GetStatusOfLSI() {
			uint[] RealS = new uint[ AxisConts ];
			string st ="";
			string[] AxName = new string[ 4 ] {
				"X-axis", "Y-axis", "Z-axis", "U-axis"
			 };
			Read_STATUS();
			for(int i=0; i<AxisConts; i++ ) {
				if( i > 0 ) {
					st += "\r\n";
				}
				st = st + AxName[i] + "-------------\r\n";
				st = st + "  STS = " + MSTS[ i ].ToString("X4") + "h\r\n";
				if( ( MSTS[ i ] & 0x02 ) == 0x02 ) {
					st += "   Busy\r\n";
				}
				if( ( MSTS[ i ] & 0x04 ) == 0x04 ) {
					st += "   Stop\r\n";
				}
				if( ( MSTS[ i ] & 0x80 ) == 0x80 ) {
					st += "   CSTA = Low\r\n";
				}


				uint status = ( RealS[ i ] >> 4)& 0x07;
				switch( status ) {
					case 0:
						st += "   Stop\r\n";
						break;
					case 1:
						st += "   Wait STA signal\r\n";
						break;
					case 2:
						st += "   Wait Current-up-timer end\r\n";
						break;
					case 3:
						st += "   FL speed\r\n";
						break;
					case 4:
						st += "   Accelerating\r\n";
						break;
					case 5:
						st += "   FH speed\r\n";
						break;
					case 6:
						st += "   Decelerating\r\n";
						break;
					default:
						st += "   Other states\r\n";
						break;
				}
				status = ( RealS[ i ] >> 8 ) & 0x03;
				switch( status ) {
					case 0:
						break;
					case 1:
						st += "   Register is used\r\n";
						st += "   (Pre-Register is not used)\r\n";
						break;
					case 2:
						st += "   Pre-Register is used\r\n";
						break;
					default:
						st += "   SPRF is BAD !!\r\n";
						break;
				}




			}


			return st;
		}
#endregion


		/// <summary>
		/// Does nothing and returns 0.
		/// </summary>
		public override int SendDatas( Form1 fm1 ) {

			return 0;
		}
		/// <summary>
		/// Does nothing, leaves every ref argument unchanged and returns 0.
		/// </summary>
		public override int CheckExe( Form1 fm1, ref int NowReal, ref int NowFlow, ref int ExeFlow, ref int start, ref uint Wtime ) {
			return 0;
		}

	}

}
