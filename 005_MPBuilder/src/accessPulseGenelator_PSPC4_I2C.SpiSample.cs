/*
 * Writes a text file of C-style SPI register-setting samples for the PSPC4 from the motion flows
 * held in Form1, and checks that the FL value each axis carries from one motion block to the next
 * stays consistent. Generate_RegisterSettingExample derives a txt_sample path beside the PCL file,
 * calls I2C_Generate and then SPI_Generate, and may launch SampleGenerater.exe. SPI_Generate walks
 * the flow chart rows in order. It keeps the PRMD overrides set by PreReg rows in Prmd_def, SelSig
 * and SigLebel and applies them to later ExecFl rows. OTH_FlChangeCheck does a linear FL pass and,
 * if a loop block exists, hands over to the recursive JumpFlCheck; both read block data through
 * Get_FL, Get_AxUse and Check_FH, which pick the main or sub-flow register tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Culc_PCL;


namespace MP_Builder
{
    public partial class accessPulseGenelator_PSPC4_I2C : accessPulseGenelator
    {
        /// <summary>
        /// Writes the file section by section: header, fixed status and remaining-pulse read
        /// examples, RENV1/RENV2 initial settings, excitation on and off port commands, then one
        /// block per ExecFl row of the flow chart.
        /// </summary>
        private void SPI_Generate(Form1 f, string PclFileName)
        {
            Form1 fm1 = f;
            int flnum;
            string strHead;
            string strFile = "";
            string m1 = "    ";
            string m2 = "        ";
            string[] ax = new string[] { "X", "Y", "Z", "U" };
            // Per-axis register table: columns 0 to 7 hold the current flow's values in the order
            // they are printed and passed to MakeSPIStr, and columns 11 and 12 hold RENV1 and
            // RENV2 for the initial-setting lines.
            uint[,] Dt = new uint[CONTS, 13];
            // Start command per axis for the current flow; 99999 marks an axis the flow does not
            // use, which the start-command grouping below and MakeSPIStr_C skip.
            uint[] Stdt = new uint[CONTS];
            int AxUse, SetAxUse, i;
            int PreAxUse = 0;
            string PreComm;
            var dt = System.DateTime.Now;

            // A HardNum of -1 means no hardware is selected, so HARD_NAME is not indexed.
            if (fm1.HardNum > -1)
            {
                strHead = "//  Motion Patterns Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
            }
            else
            {
                strHead = "//  Motion Patterns Builder  ( for No_select )";
            }

            // A bare txt_sample folder path with no base name appended falls back to tmp_SPI.txt;
            // otherwise the base name gets an _SPI.txt suffix, e.g. ...\txt_sample\demo becomes
            // ...\txt_sample\demo_SPI.txt.
            if (PclFileName != @"txt_sample\")
            {
                strFile = PclFileName + "_SPI.txt";
            }
            else
            {
                strFile = @"txt_sample\tmp_SPI.txt";
            }

            // Passing false overwrites any earlier sample rather than appending; the Japanese text
            // written below needs the Shift_JIS encoding.
            StreamWriter sw = new StreamWriter(strFile, false, Encoding.GetEncoding("shift_jis"));

            sw.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            sw.WriteLine("//");
            sw.WriteLine(strHead);
            sw.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            // PRODUCT_NAME is indexed with HardNum only when a hardware is selected, as in the
            // header above.
            sw.WriteLine("//   Description = [" + (fm1.HardNum > -1 ? fm1.PRODUCT_NAME[fm1.HardNum] : "") + "]");
            sw.WriteLine("//");
            sw.WriteLine("//  Generate register setting sample for SPI-bus.");
            sw.WriteLine("//   " + dt.ToString());
            sw.WriteLine("//");
            sw.WriteLine("//  Example Devices Co., Ltd.");
            sw.WriteLine("//");
            sw.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            sw.WriteLine("");
            sw.WriteLine(m1 + "//====================================================================================");
            sw.WriteLine(m1 + "//  ステータス読み出し例");
            sw.WriteLine(m1 + "//------------------------------------------------------");
            sw.WriteLine(m1 + "//  ---------------------");
            sw.WriteLine(m1 + "//   全軸の読み出し例");
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//     ・RSTSの内容をSPIのMOSIから送信します。");
            sw.WriteLine(m1 + "//       1バイト目 下位4bitが軸指定です。");
            sw.WriteLine(m1 + "//     ・2バイト目以降はシリアルクロック発生用のダミーと考えてください。");
            sw.WriteLine(m1 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            sw.WriteLine(m1 + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            sw.WriteLine(m1 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw.WriteLine(m1 + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
            sw.WriteLine(m1 + "//");
            // The low 4 bits of the first byte select axes, so 0x1F asks for all four; eight 0xFF
            // dummies clock out 4 axes x 2 status bytes. The X-only form below uses 0x11 and two
            // dummies.
            sw.WriteLine(m1 + "    char RSTS[] = {0x1F, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};");
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//  ---------------------");
            sw.WriteLine(m1 + "//   X軸だけの読み出し例");
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//     ・RSTSの内容をSPIのMOSIから送信します。");
            sw.WriteLine(m1 + "//       1バイト目 下位4bitが軸指定です。");
            sw.WriteLine(m1 + "//     ・2バイト目以降はシリアルクロック発生用のダミーと考えてください。");
            sw.WriteLine(m1 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            sw.WriteLine(m1 + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            sw.WriteLine(m1 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw.WriteLine(m1 + "//  ---------------------");
            sw.WriteLine(m1 + "    char RSTS[] = {0x11, 0xFF, 0xFF};");
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//------------------------------------------------------------------------------------");
            sw.WriteLine("");
            sw.WriteLine(m1 + "//====================================================================================");
            sw.WriteLine(m1 + "//  残パルス数読み出し例");
            sw.WriteLine(m1 + "//------------------------------------------------------");
            sw.WriteLine(m1 + "//  ---------------------");
            sw.WriteLine(m1 + "//   全軸の読み出し例");
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//     ・RRPLSの内容をSPIのMOSIから送信します。");
            sw.WriteLine(m1 + "//       1バイト目 下位4bitが軸指定です。");
            sw.WriteLine(m1 + "//       2バイト目 残パルス (RPLS) の読出しコマンドです。");
            sw.WriteLine(m1 + "//     ・3バイト目以降はシリアルクロック発生用のダミーと考えてください。");
            sw.WriteLine(m1 + "//       ダミー送信のタイミングで、PSPC4が残パルス情報を出力します。");
            sw.WriteLine(m1 + "//     ・残パルスは2バイトで構成され、4軸分で8バイトとなります。");
            sw.WriteLine(m1 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw.WriteLine(m1 + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
            sw.WriteLine(m1 + "//");
            // Same layout with the 0xDE read command as second byte: 0x0F selects all axes, then 8
            // dummy bytes for 4 axes x 2 bytes, 10 bytes in all; the X-only form is 0x01, 0xDE and
            // two dummies.
            sw.WriteLine(m1 + "    char RRPLS[] = {0x0F, 0xDE, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};");
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//  ---------------------");
            sw.WriteLine(m1 + "//   X軸だけの読み出し例");
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//     ・RRPLSの内容をSPIのMOSIから送信します。");
            sw.WriteLine(m1 + "//       1バイト目 下位4bitが軸指定です。");
            sw.WriteLine(m1 + "//       2バイト目 残パルス (RPLS) の読出しコマンドです。");
            sw.WriteLine(m1 + "//     ・3バイト目以降はシリアルクロック発生用のダミーと考えてください。");
            sw.WriteLine(m1 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            sw.WriteLine(m1 + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            sw.WriteLine(m1 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw.WriteLine(m1 + "//  ---------------------");
            sw.WriteLine(m1 + "    char RRPLS[] = {0x01, 0xDE, 0xFF, 0xFF};");
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//------------------------------------------------------------------------------------");
            sw.WriteLine("");
            sw.WriteLine(m1 + "//====================================================================================");
            sw.WriteLine(m1 + "//  初期設定");
            sw.WriteLine(m1 + "//------------------------------------------------------");

            // Copying RENV1/RENV2 into columns 11 and 12 lets the same MakeSPIStr path used for
            // flows emit them, with 0x0f selecting all four axes. Stdt is still all zeros at this
            // point, so no axis carries the 99999 marker.
            for (int ct = 0; ct < AxisConts; ct++)
            {
                sw.WriteLine(m1 + "//  ---------------------");
                sw.WriteLine(m1 + "//   " + ax[ct] + "軸の設定値");
                sw.WriteLine(m1 + "//  ---------------------");
                sw.WriteLine(m1 + "//   RENV1 = " + c_renv1[ct].ToString("X04") + ";");
                sw.WriteLine(m1 + "//   RENV2 = " + c_renv2[ct].ToString("X04") + ";");
                Dt[ct, 11] = c_renv1[ct];
                Dt[ct, 12] = c_renv2[ct];
            }
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//SPIでのレジスタ書き込みと 書き込みデータ");
            sw.WriteLine(m1 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
            sw.WriteLine(m1 + "//    2バイト目＝レジスタ書き込みコマンド");
            sw.WriteLine(m1 + "//    それ以降 ＝書き込みデータ");
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "    " + MakeSPIStr(11, Dt, Stdt, 0x0f));
            sw.WriteLine(m1 + "    " + MakeSPIStr(12, Dt, Stdt, 0x0f));
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//------------------------------------------------------------------------------------");
            sw.WriteLine("");

            //励磁オン状態設定
            sw.WriteLine(m1 + "//====================================================================================");
            sw.WriteLine(m1 + "//  励磁オン設定");
            sw.WriteLine(m1 + "//------------------------------------------------------");

            // sttTxt collects each axis's C array text and sttNm flags whether the axis had any
            // non-zero command, so only those arrays are written.
            string[] sttTxt = new string[] { "", "", "", "" };
            int[] sttNm = new int[4];
            // pt is the axis-select bit shifted once per axis: X 0x01, Y 0x02, Z 0x04, U 0x08; it
            // becomes the first byte of the array.
            for (int ct = 0, pt = 0x01; ct < AxisConts; ct++)
            {
                string s1 = "// ";
                for (int i1 = 0; i1 < 8; i1++)
                {
                    if (c_scom[ct, i1] != 0)
                    {
                        string s = "High";
                        // A command below 24 is labelled Low and its port number is its low 3
                        // bits: 0x12 (18) prints PORT2=Low, 0x1B (27) prints PORT3=High.
                        if (c_scom[ct, i1] < 24)
                        {
                            s = "Low";
                        }
                        s1 += "  PORT" + (c_scom[ct, i1] & 0x07).ToString() + "=" + s;
                        // The first non-zero command opens the array with the axis-select byte and
                        // later ones are appended, e.g. Y with 0x12 and 0x1B gives char ExON_Y[] =
                        // {0x02, 0x12, 0x1B};.
                        if (sttNm[ct] == 0)
                        {
                            sttNm[ct] = 1;
                            sttTxt[ct] += "[] = {0x" + pt.ToString("X02") + ", 0x" + c_scom[ct, i1].ToString("X02");
                        }
                        else
                        {
                            sttTxt[ct] += ", 0x" + c_scom[ct, i1].ToString("X02");
                        }
                    }
                }
                // An axis with no commands still gets a text here (char ExON_X};) but its sttNm
                // stays 0, so it is never written.
                sttTxt[ct] = "char ExON_" + ax[ct] + sttTxt[ct] + "};";
                // s1 still equal to its prefix means no port was listed, so the axis heading is
                // left out.
                if (s1 != "// ")
                {
                    sw.WriteLine(m1 + "//  ---------------------");
                    sw.WriteLine(m1 + "//   " + ax[ct] + "軸の設定値");
                    sw.WriteLine(m1 + "//  ---------------------");
                    sw.WriteLine(m1 + s1);
                }
                pt <<= 1;
            }
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//SPIでの書き込みと 書き込みデータ");
            sw.WriteLine(m1 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
            sw.WriteLine(m1 + "//    2バイト目＝コマンド");
            sw.WriteLine(m1 + "//");
            for (int ct = 0; ct < CONTS; ct++)
            {
                if (sttNm[ct] == 1)
                {
                    sw.WriteLine(m1 + "    " + sttTxt[ct]);
                }
            }
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//------------------------------------------------------------------------------------");
            sw.WriteLine("");

            //励磁オフ状態設定
            sw.WriteLine(m1 + "//====================================================================================");
            sw.WriteLine(m1 + "//  励磁オフ設定");
            sw.WriteLine(m1 + "//------------------------------------------------------");

            string[] uStt = new string[] { "", "", "", "" };
            // sttNm is reused as the has-command flag for the excitation-off arrays and must be
            // cleared first, or an axis that had an on command but no off command would print an
            // empty ExOFF_ array.
            sttNm[0] = 0;
            sttNm[1] = 0;
            sttNm[2] = 0;
            sttNm[3] = 0;
            // Same encoding as the excitation-on loop, reading c_ucom instead of c_scom and
            // producing ExOFF_ arrays.
            for (int ct = 0, pt = 0x01; ct < AxisConts; ct++)
            {
                string s1 = "// ";
                for (int i1 = 0; i1 < 8; i1++)
                {
                    if (c_ucom[ct, i1] != 0)
                    {
                        string s = "High";
                        if (c_ucom[ct, i1] < 24)
                        {
                            s = "Low";
                        }
                        s1 += "  PORT" + (c_ucom[ct, i1] & 0x07).ToString() + "=" + s;
                        if (sttNm[ct] == 0)
                        {
                            sttNm[ct] = 1;
                            uStt[ct] += "[] = {0x" + pt.ToString("X02") + ", 0x" + c_ucom[ct, i1].ToString("X02");
                        }
                        else
                        {
                            uStt[ct] += ", 0x" + c_ucom[ct, i1].ToString("X02");
                        }
                    }
                }
                uStt[ct] = "char ExOFF_" + ax[ct] + uStt[ct] + "};";
                if (s1 != "// ")
                {
                    sw.WriteLine(m1 + "//  ---------------------");
                    sw.WriteLine(m1 + "//   " + ax[ct] + "軸の設定値");
                    sw.WriteLine(m1 + "//  ---------------------");
                    sw.WriteLine(m1 + s1);
                }
                pt <<= 1;
            }
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//SPIでの書き込みと 書き込みデータ");
            sw.WriteLine(m1 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
            sw.WriteLine(m1 + "//    2バイト目＝コマンド");
            sw.WriteLine(m1 + "//");
            for (int ct = 0; ct < CONTS; ct++)
            {
                if (sttNm[ct] == 1)
                {
                    sw.WriteLine(m1 + "    " + uStt[ct]);
                }
            }
            sw.WriteLine(m1 + "//");
            sw.WriteLine(m1 + "//------------------------------------------------------------------------------------");
            sw.WriteLine("");

            //パルス生成実行
            sw.WriteLine(m1 + "//====================================================================================");
            sw.WriteLine(m1 + "//  レジスタ設定とスタートコマンド");
            sw.WriteLine(m1 + "//====================================================================================");

            // PRMD overrides start at their defaults for the walk; PreReg rows met later in the
            // flow chart change them for the ExecFl rows that follow.
            for (i = 0; i < CONTS; i++)
            {
                Prmd_def[i] = true;
                SelSig[i] = 0;
                SigLebel[i] = 0;
            }

            // Rows from index 2 onward are walked in display order; the Tag holds the flow number,
            // negative for rows without a flow. dcnt numbers only ExecFl rows, starting at 1.
            for (int t = 2, dcnt = 1; t < fm1.FlowChart.RowCount; t++)
            {
                flnum = Convert.ToInt32(fm1.FlowChart[0, t].Tag);
                if (flnum >= 0 && fm1.ToolSel[flnum] == (int)ActionMode.ExecFl)
                {
                    sw.WriteLine("");
                    sw.WriteLine(m1 + "//------------------------------------------------------------------------------------");
                    sw.WriteLine(m1 + "//  フロー番号 = " + (dcnt++).ToString("d"));
                    sw.WriteLine(m1 + "//  コメント   = " + fm1.Comnt[flnum]);
                    sw.WriteLine(m1 + "//  動作する軸 = 0x" + (fm1.AxisUse[flnum] & 0x0f).ToString("X02"));
                    sw.WriteLine(m1 + "//------------------------------------------------------");
                    sw.WriteLine(m1 + "//レジスタへの設定値");

                    SetAxUse = 0;
                    // Only the low 4 bits of AxisUse are axis flags; bit i, tested through Pow(i),
                    // selects axis i.
                    AxUse = (int)fm1.AxisUse[flnum] & 0x0f;
                    for (i = 0; i < AxisConts; i++)
                    {
                        if ((AxUse & Pow(i)) == Pow(i))
                        {
                            // Column 0 comes from PCL_SET_D and columns 1 to 7 come from PCL_REG_D
                            // at PRFL, PRFH, PRUR, PRDR, PRMG, PRDP and PRMD.
                            Dt[i, 0] = fm1.PCL_SET_D[flnum, i, 0];
                            Dt[i, 1] = fm1.PCL_REG_D[flnum, i, fm1.PRFL_s];
                            Dt[i, 2] = fm1.PCL_REG_D[flnum, i, fm1.PRFH_s];
                            Dt[i, 3] = fm1.PCL_REG_D[flnum, i, fm1.PRUR_s];
                            Dt[i, 4] = fm1.PCL_REG_D[flnum, i, fm1.PRDR_s];
                            Dt[i, 5] = fm1.PCL_REG_D[flnum, i, fm1.PRMG_s];
                            Dt[i, 6] = fm1.PCL_REG_D[flnum, i, fm1.PRDP_s];
                            Dt[i, 7] = fm1.PCL_REG_D[flnum, i, fm1.PRMD_s];
                            // A PreReg override for this axis patches PRMD; a negative SelSig or
                            // SigLebel, which comes from a zero COMM field, leaves its bits
                            // untouched.
                            if (!Prmd_def[i])
                            {
                                if (SelSig[i] >= 0)
                                {
                                    // Clears bits 4-5 and inserts the low 2 bits of SelSig, so
                                    // SelSig 2 turns 0x0000 into 0x0020.
                                    Dt[i, 7] = (Dt[i, 7] & 0xffffffcf) | ((uint)(((int)SelSig[i] & 0x03) << 4));
                                }
                                if (SigLebel[i] >= 0)
                                {
                                    // Clears bit 6 and inserts bit 0 of SigLebel, so SigLebel 1
                                    // adds 0x0040.
                                    Dt[i, 7] = (Dt[i, 7] & 0xffffffbf) | ((uint)(((int)SigLebel[i] & 0x01) << 6));
                                }
                            }
                            Stdt[i] = fm1.PCL_REG_D[flnum, i, fm1.START_s];

                            sw.WriteLine(m1 + "//  ---------------------");
                            sw.WriteLine(m1 + "//   " + ax[i] + "軸の設定値");
                            sw.WriteLine(m1 + "//  ---------------------");
                            for (int ct = 0; ct < 8; ct++)
                            {
                                sw.WriteLine(m1 + "//   " + string.Format("{0,-4}", RegName[CT[ct]]) + " = 0x" + Dt[i, ct].ToString("X04") + ";");
                            }
                            sw.WriteLine(m1 + "//   Start command = 0x" + Stdt[i].ToString("X02") + ";");
                            // SetAxUse collects the axes actually written and becomes the
                            // axis-select byte of every SPI line for this flow.
                            SetAxUse |= Pow(i);
                        }
                        else
                        {
                            // Marks the axis as unused so the start-command grouping leaves it
                            // out.
                            Stdt[i] = 99999;
                        }
                    }

                    int comm = SetAxUse;

                    sw.WriteLine(m1 + "//");
                    sw.WriteLine(m1 + "//SPIでのレジスタ書き込みと 書き込みデータ");
                    sw.WriteLine(m1 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
                    sw.WriteLine(m1 + "//    2バイト目＝レジスタ書き込みコマンド");
                    sw.WriteLine(m1 + "//    それ以降 ＝書き込みデータ");
                    sw.WriteLine(m1 + "//");

                    bool hflag = false;
                    for (int ct = 0; ct < AxisConts; ct++)
                    {
                        // OPMODE 6 on any axis triggers the printed note that the sample cannot
                        // reproduce that mode's distance analysis.
                        if (fm1.OPMODE[flnum, ct] == 6)
                        {
                            hflag = true;
                        }
                    }
                    if (hflag)
                    {
                        sw.WriteLine(m1 + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                        sw.WriteLine(m1 + "//  「原点復帰動作 (距離の解析)」が使用されています。");
                        sw.WriteLine(m1 + "//   この動作は MP_Builder 内で処理しているため、以下に");
                        sw.WriteLine(m1 + "//   出力したサンプルでは 距離の解析は行えません。");
                        sw.WriteLine(m1 + "//   以下の動作は「原点復帰動作 (制限付き)」と同じです。");
                        sw.WriteLine(m1 + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                        sw.WriteLine(m1 + "//");
                    }

                    // One SPI line per register column 0 to 7, each addressed to the axes in comm.
                    for (int ct = 0; ct < 8; ct++)
                    {
                        sw.WriteLine(m1 + "    " + MakeSPIStr(ct, Dt, Stdt, comm));
                    }
                    sw.WriteLine(m1 + "//");
                    sw.WriteLine(m1 + "//SPIでのコマンド書き込みと スタートコマンド");
                    sw.WriteLine(m1 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
                    sw.WriteLine(m1 + "//    2バイト目＝コマンド /  同じコマンドがある場合、書き込み軸指定で同時に書き込みます");
                    sw.WriteLine(m1 + "//");
                    // Axes sharing a start command are merged. stcom is indexed by command minus
                    // 80, so start commands must lie in 80..83 (0x50..0x53). E.g. X and Z with
                    // 0x51 and Y with 0x50 give {0x02, 0x50} for Y and {0x05, 0x51} for XZ,
                    // written in ascending command order.
                    int[] stcom = new int[CONTS];
                    // The four-element initializer requires CONTS to be 4.
                    string[] stcom_n = new string[CONTS] { "", "", "", "" };
                    for (int ct = 0, a = 0x01; ct < CONTS; ct++)
                    {
                        if (Stdt[ct] != 99999)
                        {
                            stcom[(int)Stdt[ct] - 80] |= a;
                            stcom_n[(int)Stdt[ct] - 80] += ax[ct];
                        }
                        a <<= 1;
                    }
                    for (int ct = 0; ct < CONTS; ct++)
                    {
                        if (stcom[ct] != 0)
                        {
                            string st = "char StartCom_" + stcom_n[ct] + "[] = {0x" + stcom[ct].ToString("X02") + ", 0x" + (ct + 80).ToString("X02") + "};";
                            sw.WriteLine(m1 + "    " + st);
                        }
                    }

                    // PreAxUse is passed by ref so NextUseAxis can carry it from one ExecFl row to
                    // the next; the returned text is printed as the recommended axes to poll.
                    PreComm = NextUseAxis(fm1, t, fm1.FlowChart.RowCount, ref PreAxUse);

                    sw.WriteLine(m1 + "//");
                    sw.WriteLine(m1 + "//状態確認でチェックすべき軸の推奨値");
                    sw.WriteLine(m1 + "//  次のフローでの使用軸になっています。");
                    sw.WriteLine(m1 + "//  分岐命令で別のフローへ遷移する場合、遷移先のフローが使用する軸を適用すべきです。");
                    sw.WriteLine(m1 + "//  （直後に分岐命令がある場合は注意してください）");
                    sw.WriteLine(m1 + "//");
                    sw.WriteLine(m1 + "    " + PreComm);
                    sw.WriteLine(m1 + "//");
                    sw.WriteLine(m1 + "//------------------------------------------------------------------------------------");

                    sw.WriteLine("");
                }

                // PreReg rows are handled in the same pass, so they only affect ExecFl rows below
                // them.
                if (flnum >= 0 && fm1.ToolSel[flnum] == (int)ActionMode.PreReg)
                {
                    // A zero command byte in COMM[,0] or no axis bits in COMM[,1] resets every
                    // axis to the default PRMD handling.
                    if (((fm1.COMM[flnum, 0] & 0xff) == 0) || ((fm1.COMM[flnum, 1] & 0x0f) == 0))
                    {
                        for (i = 0; i < CONTS; i++)
                        {
                            Prmd_def[i] = true;
                            SelSig[i] = 0;
                            SigLebel[i] = 0;
                        }
                    }
                    else
                    {
                        for (i = 0; i < CONTS; i++)
                        {
                            // Axes flagged in COMM[,1] get overrides from COMM[,2] and COMM[,3]
                            // minus 1 and the rest are reset, so each PreReg row replaces rather
                            // than merges with the previous one.
                            if ((fm1.COMM[flnum, 1] & Pow(i)) != 0)
                            {
                                Prmd_def[i] = false;
                                SelSig[i] = fm1.COMM[flnum, 2] - 1;
                                SigLebel[i] = fm1.COMM[flnum, 3] - 1;
                            }
                            else
                            {
                                Prmd_def[i] = true;
                                SelSig[i] = 0;
                                SigLebel[i] = 0;
                            }
                        }
                    }
                }
            }
            sw.Close();
            sw.Dispose();
        }

        /// <summary>
        /// Looks ahead from row NowNum for the axes the next motion will use. It returns the low 4
        /// bits of AxisUse from the first later ExecFl row, or UseAllAx if a Loop_st row comes
        /// first or the rows run out at LastNum. Other rows are skipped; e.g. with row 6 PreReg and
        /// row 7 ExecFl with AxisUse 0x13, NowNum 5 returns 0x03.
        /// </summary>
        private int NextUseAxis_FS(Form1 fm1, int NowNum, int LastNum, int UseAllAx)
        {
            int SearchNum = NowNum;         //検索対象としているフローのＮｏ.
            int ret = 0;
            int flnum;
            int judge = 0;                  // 0:未判定～ 1:フローが見つかり使用軸が存在する～ 2:最後まで来てしまった～

            do
            {
                SearchNum++;
                if (SearchNum >= LastNum)
                {
                    ret = UseAllAx;
                    judge = 2;
                    break;
                }
                flnum = Convert.ToInt32(fm1.FlowChart[0, SearchNum].Tag);
                if (flnum >= 0 && fm1.ToolSel[flnum] == (int)ActionMode.ExecFl)
                {
                    judge = 1;
                    ret = (int)fm1.AxisUse[flnum] & 0x0f;
                }
                else
                    if (flnum >= 0 && fm1.ToolSel[flnum] == (int)ActionMode.Loop_st)
                    {
                        judge = 1;
                        ret = UseAllAx;
                    }
            }
            while (judge == 0);

            return ret;
        }

        /// <summary>
        /// Builds one brace-enclosed C initializer row: the axis-select byte, the write command
        /// RegW[CT[number]] (plus 0x20 when BusType is 1), then two data bytes per used axis in
        /// axis order. The row for number 0 opens with { and later ones with ,{ so consecutive rows
        /// form one list.
        /// </summary>
        private string MakeSPIStr_C(int number, uint[,] RegData, uint[] StaCom, int AxSelCode)
        {
            int Bit8 = 0;
            if (BusType == 1)
            {
                Bit8 = 0x20;
            }

            string s1 = "\t {";
            if (number > 0)
            {
                s1 = "\t," + "{";
            }
            string spiStr = s1 + "\t0x" + AxSelCode.ToString("X02") + "\t,0x" + (RegW[CT[number]] + Bit8).ToString("X02");
            for (int ct = 0; ct < 4; ct++)
            {
                // Unused axes marked 99999 contribute no bytes, so the data length follows the
                // axis-select code.
                if (StaCom[ct] != 99999)
                {
                    // Only the lowest two bytes of the 32-bit value are written; BitConverter
                    // follows host byte order, so on little-endian machines w[0] is the low byte,
                    // e.g. 0x01F4 gives 0xF4, 0x01.
                    Byte[] w = BitConverter.GetBytes(RegData[ct, number]);
                    spiStr += "\t," + "0x" + w[0].ToString("X02") + "\t,0x" + w[1].ToString("X02");
                }
            }
            spiStr += "\t}";
            return spiStr;
        }

        /// <summary>
        /// Pauses the timer on fm1 while it looks for SampleGenerater.exe in CurDir. It runs the
        /// program through ExecProcess, or shows a warning in Japanese (Lng 0) or English, then
        /// resumes the timer.
        /// </summary>
        private void Run_SampleGenerater(Form1 fm1)
        {
            fm1.TimerEnable = false;

            string exefs = Path.Combine(fm1.CurDir, "SampleGenerater.exe");
            if (File.Exists(exefs))
            {
                fm1.ExecProcess(exefs, "", "");
            }
            else
            {
                string messfs = "";
                if (fm1.Lng == 0)
                {
                    messfs = "「SampleGenerater.exe」が見つかりません。";
                }
                else
                {
                    messfs = "\"SampleGenerater.exe\" not found.";
                }
                MessageBox.Show(messfs, "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            }

            fm1.TimerEnable = true;

        }


        /// <summary>
        /// Turns the PCL path into txt_sample\&lt;base name&gt; beside it, creating the folder if
        /// needed: C:\work\demo.pcl becomes C:\work\txt_sample\demo, and SPI_Generate then writes
        /// C:\work\txt_sample\demo_SPI.txt. I2C output is produced before SPI output.
        /// </summary>
        public override void Generate_RegisterSettingExample(Form1 fm1, string PclFileName)
        {

            string nameStr = Path.GetFileName(PclFileName);
            // LastIndexOf finds the last occurrence, so a folder name that repeats the file name
            // does not cut the path early.
            int delpos = PclFileName.LastIndexOf(nameStr);
            if (delpos >= 0)
            {
                PclFileName = PclFileName.Substring(0, delpos);
            }
            PclFileName += "txt_sample";

            if (!Directory.Exists(PclFileName))
            {
                Directory.CreateDirectory(PclFileName);
            }
            // Only the last extension is stripped: demo.v2.pcl becomes demo.v2.
            delpos = nameStr.LastIndexOf(".");
            if (delpos >= 0)
            {
                nameStr = nameStr.Substring(0, delpos);
            }
            PclFileName += @"\" + nameStr;

            I2C_Generate(fm1, PclFileName);
            SPI_Generate(fm1, PclFileName);

            if (fm1.FS_Version)
            {
                Run_SampleGenerater(fm1);           //SampleGenerater.exe でのサンプル生成を同時に実行する
            }
        }

        /// <summary>
        /// Repeats the FL comparison across loop back-edges. With chk false it walks the whole
        /// chart, tracking each axis's last FL and finding Loop_st blocks. For each one it finds
        /// the row whose LABEL_S matches the block's LABEL_J and recurses from there with chk true
        /// and EndLoop set to the loop block's row. This compares the FL left at the loop end with
        /// the first block each axis reaches after the loop start. FlCheck, PreFL and PreFlowPoint
        /// are shared arrays, so the caller resumes with whatever the recursion left in them.
        /// </summary>
        public void JumpFlCheck(Form1 fm1, int top, bool chk,
                                int[] FlCheck, uint[] PreFL, int[] PreFlowPoint, ref bool ErrorFlag,
                                ref int ret, ref int Wret, int EndLoop, string jpStr, int MaxJmp)
        {
            string[] ax = new string[] { "X軸", "Y軸", "Z軸", "U軸" };

            // MaxJmp counts nesting depth and is passed by value; the top call passes 0, so at
            // most ten levels do any work, which stops loops that reach each other from recursing
            // without end.
            MaxJmp++;
            if (MaxJmp > 10)
            {
                return;
            }

            int fnum;
            int command;
            int axuse;
            // flag_use marks axes still waiting for their first comparison; with chk false none
            // are compared at this level.
            bool[] flag_use = new bool[] { chk, chk, chk, chk };

            for (int i = top; i < fm1.FlowChart.RowCount; i++)
            {
                // In a recursive pass EndLoop is the Loop_st row that started it, so the scan
                // stops on reaching it again; at the top level EndLoop is 0, below the start row
                // 2, so it never stops early.
                if (i == EndLoop)
                {
                    return;
                }

                fnum = Convert.ToInt32(fm1.FlowChart[0, i].Tag);

                if (fnum >= 0 && fm1.ToolSel[fnum] >= 0)
                {
                    command = fm1.COMM[fnum, 0] & 0xff00;

                    if (command == (int)BlockCheck.Jump)
                    {
                        if (chk)        // too_long なジャンプが見つかった場合終了
                        {
                            return;
                        }
                        // ジャンプが見つかった場合、ここより前でエラー判定しなくする
                        FlCheck[0] = FlCheck[1] = FlCheck[2] = FlCheck[3] = -1;
                    }
                    else if (command == (int)BlockCheck.NoOperation && !fm1.Ignore[fnum])
                    {
                        axuse = Get_AxUse(fnum, true);
                        for (int j = 0; j < CONTS; j++)
                        {
                            if ((axuse & 0x01) == 1)
                            {
                                if (FlCheck[j] != -1)
                                {
                                    if (flag_use[j])
                                    {
                                        // Only the first block per axis after the loop start is
                                        // checked, comparing its first-step FL with the last-step
                                        // FL recorded before the jump back; a value of 81 in
                                        // register column 14 on either side suppresses the report.
                                        if (Get_FL(fnum, j, true) != PreFL[j])
                                        {
                                            if (Check_FH(fnum, j, true) != 1)                  // 変化あるの変化なし
                                            {
                                                if (Check_FH(FlCheck[j], j, false) != 1)        // 変化ありの変化なしだとエラー出さない
                                                {
                                                    // The Preregister checkbox decides between an error
                                                    // and a warning; the support message points to the
                                                    // row that supplied the compared FL.
                                                    if (fm1.UsePreregister.Checked)
                                                    {
                                                        fm1.ErrorMess(i, ax[j] + fm1.mess_str[fm1.Lng, 31] + "(from " + jpStr + ")", ref ErrorFlag, ref ret);
                                                    }
                                                    else
                                                    {
                                                        fm1.WarningMess(i, ax[j] + fm1.mess_str[fm1.Lng, 31] + "(from " + jpStr + ")", ref ErrorFlag, ref Wret);
                                                    }
                                                    fm1.SupportMess(PreFlowPoint[j], "Compared value are FL=" + PreFL[j].ToString());
                                                }
                                            }
                                        }
                                        flag_use[j] = false;
                                    }
                                }
                                // Tracking is updated for every block using the axis, checked or
                                // not, and stores the FL of its last step.
                                FlCheck[j] = fnum;
                                PreFL[j] = Get_FL(fnum, j, false);
                                PreFlowPoint[j] = i;
                            }
                            axuse >>= 1;
                        }

                        if (chk)    // too_long Loopの処理の場合
                        {
                            // Ends the recursive pass once every axis is either untracked or
                            // already compared, since nothing more can be reported.
                            if (FlCheck[0] == -1 || flag_use[0] == false)
                                if (FlCheck[1] == -1 || flag_use[1] == false)
                                    if (FlCheck[2] == -1 || flag_use[2] == false)
                                        if (FlCheck[3] == -1 || flag_use[3] == false)
                                        {
                                            break;
                                        }
                        }
                    }
                    else if (command == (int)BlockCheck.Loop_st)
                    {
                        // Searches the whole chart from row 2 for the label this loop jumps to;
                        // with no match the loop is not followed.
                        int loopFstart = -1;
                        for (int k = 2; k < fm1.FlowChart.RowCount; k++)
                        {
                            int fnum2 = Convert.ToInt32(fm1.FlowChart[0, k].Tag);
                            if (fnum2 >= 0 && fm1.ToolSel[fnum2] >= 0)
                            {
                                if (fm1.LABEL_S[fnum2] == fm1.LABEL_J[fnum])
                                {
                                    loopFstart = k;
                                    break;
                                }
                            }
                        }
                        if (loopFstart > -1)
                        {
                            string jpStr2 = fm1.LABEL_J[fnum];
                            // jpStr2 builds the label chain shown in messages, e.g. B <- A when
                            // loop B is reached inside loop A's pass.
                            if (jpStr != "")
                            {
                                jpStr2 = jpStr2 + " <- " + jpStr;
                            }
                            JumpFlCheck(fm1, loopFstart, true, FlCheck, PreFL, PreFlowPoint, ref ErrorFlag, ref ret, ref Wret, i, jpStr2, MaxJmp);
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Does a linear pass over the chart. Each non-ignored NoOperation block is compared, axis
        /// by axis, with the previous such block on that axis. A change of FL is reported unless
        /// either side has 81 in register column 14. Jump blocks and loop blocks numbered 0 break
        /// the chain, so blocks across them are not compared. If any loop block exists, JumpFlCheck
        /// then repeats the check across loop back-edges.
        /// </summary>
        public override void OTH_FlChangeCheck(Form1 fm1, ref bool ErrorFlag, ref int ret, ref int Wret)
        {
            int[] FlCheck = new int[] { -1, -1, -1, -1 };        // check fnum
            int[] PreFlowPoint = new int[CONTS];                 // check point    // for add [message support v1.3r2]
            string[] ax = new string[] { "X軸", "Y軸", "Z軸", "U軸" };
            int fnum;
            int command;
            int i, j;
            bool too_long = false;
            int axuse;
            uint[] PreFL = new uint[CONTS];                     // revision6   2009.6.8

            i = 2;
            while (i < fm1.FlowChart.RowCount)
            {
                fnum = Convert.ToInt32(fm1.FlowChart[0, i].Tag);

                if (fnum >= 0 && fm1.ToolSel[fnum] >= 0)
                {
                    command = fm1.COMM[fnum, 0] & 0xff00;

                    if (command == (int)BlockCheck.NoOperation && !fm1.Ignore[fnum])
                    {
                        // Get_AxUse reads the first step; bit 0 is X and the mask is shifted right
                        // once per axis.
                        axuse = Get_AxUse(fnum, true);
                        for (j = 0; j < CONTS; j++)
                        {
                            if ((axuse & 0x01) == 1)
                            {
                                if (FlCheck[j] != -1)
                                {
                                    // Example: the previous block on X ended with FL 100 and this
                                    // one starts with FL 200, so the X message is raised unless
                                    // Check_FH returns 1 for either side.
                                    if (Get_FL(fnum, j, true) != PreFL[j])
                                    {
                                        if (Check_FH(fnum, j, true) != 1)              //変化なしの変化ありだとエラー出さない
                                        {
                                            if (Check_FH(FlCheck[j], j, false) != 1)           // 変化ありの変化なしだとエラー出さない
                                            {
                                                if (fm1.UsePreregister.Checked)
                                                {
                                                    fm1.ErrorMess(i, ax[j] + fm1.mess_str[fm1.Lng, 30], ref ErrorFlag, ref ret);
                                                }
                                                else
                                                {
                                                    fm1.WarningMess(i, ax[j] + fm1.mess_str[fm1.Lng, 30], ref ErrorFlag, ref Wret);
                                                }
                                                fm1.SupportMess(PreFlowPoint[j], "Compared value are FL=" + PreFL[j].ToString());
                                            }
                                        }
                                    }
                                }
                                // The last-step FL is stored, so a block with sub-steps is
                                // compared by its final value against the next block's first
                                // value.
                                FlCheck[j] = fnum;
                                PreFL[j] = Get_FL(fnum, j, false);
                                PreFlowPoint[j] = i;
                            }
                            axuse >>= 1;
                        }
                    }
                    else if (command == (int)BlockCheck.Jump)
                    {
                        FlCheck[0] = FlCheck[1] = FlCheck[2] = FlCheck[3] = -1;
                    }
                    else if (command == (int)BlockCheck.Loop_st)
                    {
                        // too_long only records that a loop block exists, which decides whether
                        // JumpFlCheck runs.
                        too_long = true;
                        int loopNo = fm1.COMM[fnum, 0] & 0xff;
                        if (loopNo == 0)
                        {
                            FlCheck[0] = FlCheck[1] = FlCheck[2] = FlCheck[3] = -1;
                        }
                    }
                }
                i++;
            }
            // Tracking is cleared so the top-level pass of JumpFlCheck starts with no previous
            // block on any axis.
            FlCheck[0] = FlCheck[1] = FlCheck[2] = FlCheck[3] = -1;

            if (too_long)
            {
                JumpFlCheck(fm1, 2, false, FlCheck, PreFL, PreFlowPoint, ref ErrorFlag, ref ret, ref Wret, 0, "", 0);
            }
        }


        /// <summary>
        /// A COMM[tag,3] of 0 selects the block's own values in PCL_REG_D. Otherwise it is a
        /// 1-based sub-flow number into PCL_REG_D_sub, read at step 0 when top is true or at its
        /// last step when false. FL is register column 1, e.g. COMM[tag,3] 3 with PCL_REG_D_cnt[2]
        /// 5 and top false reads PCL_REG_D_sub[2,4,axis,1]. fm1 here is a member of the class, not
        /// a parameter.
        /// </summary>
        public uint Get_FL(int tag, int axis, bool top)
        {
            uint ret = 0;

            if (fm1.COMM[tag, 3] == 0)
            {
                ret = fm1.PCL_REG_D[tag, axis, 1];
            }
            else
            {
                int subfl = fm1.COMM[tag, 3] - 1;

                int subfl1 = 0;
                if (!top)
                {
                    subfl1 = fm1.PCL_REG_D_cnt[subfl] - 1;
                }
                ret = fm1.PCL_REG_D_sub[subfl, subfl1, axis, 1];
            }
            return ret;
        }

        /// <summary>
        /// Uses the same main-or-sub-flow selection as Get_FL and returns the axis-use mask from
        /// AxisUse or AxisUse_sub for the chosen step.
        /// </summary>
        public int Get_AxUse(int tag, bool top)
        {
            int ret = 0;

            if (fm1.COMM[tag, 3] == 0)
            {
                ret = fm1.AxisUse[tag];
            }
            else
            {
                int subfl = fm1.COMM[tag, 3] - 1;

                int subfl1 = 0;
                if (!top)
                {
                    subfl1 = fm1.PCL_REG_D_cnt[subfl] - 1;
                }
                ret = fm1.AxisUse_sub[subfl, subfl1];
            }
            return ret;
        }

        /// <summary>
        /// Returns 1 when register column 14 of the chosen block or sub-flow step equals 81,
        /// otherwise 0; step selection follows Get_FL.
        /// </summary>
        public int Check_FH(int tag, int axis, bool top)
        {
            int ret = 0;     //0：変化なし、1：変化あり

            uint glb_prmd;

            if (fm1.COMM[tag, 3] == 0)
            {
                glb_prmd = fm1.PCL_REG_D[tag, axis, 14];
            }
            else
            {
                int subfl = fm1.COMM[tag, 3] - 1;

                int subfl1 = 0;
                if (!top)
                {
                    subfl1 = fm1.PCL_REG_D_cnt[subfl] - 1;
                }
                glb_prmd = fm1.PCL_REG_D_sub[subfl, subfl1, axis, 14];
            }

            if (glb_prmd == 81)
            {
                ret = 1;
            }

            return ret;
        }


    }
}
