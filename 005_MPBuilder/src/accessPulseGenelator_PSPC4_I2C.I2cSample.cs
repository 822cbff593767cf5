/*
 * Writes a Shift-JIS text file of ready-to-paste C byte arrays and explanatory comments showing
 * how to drive the motion controller over I2C, using settings already held by the main form and by
 * this class. I2C_Generate writes a fixed header and fixed status and remaining-pulse read
 * examples. It then emits per-axis environment registers, excitation on/off port commands, and one
 * register-and-start block per motion row of the flow chart. Register lines come from MakeI2cStr.
 * Rows of the second handled tool type only update the per-axis mode override state (Prmd_def,
 * SelSig, SigLebel), which later motion rows read, so row order in the flow chart changes the
 * output.
 */
using System;
using System.Windows.Forms;

namespace MP_Builder
{
    public partial class accessPulseGenelator_PSPC4_I2C : accessPulseGenelator
    {
        /// <summary>
        /// Produces the whole sample file in one pass; inHandle supplies the hardware choice, flow
        /// chart rows and per-row register tables, while c_renv1/c_renv2, c_scom and c_ucom come
        /// from this class. AxisConts must not exceed 4, because axstr, RegData, StaCom and the
        /// flag arrays are all sized for four axes (X, Y, Z, U in that order).
        /// </summary>
        private void I2C_Generate (Form1 inHandle, string PclFileName)
        {
            Form1 f = inHandle;
            int i;
            string CommentH;
            string FileName="";
            string indent = "    ";
            string indent2 = "        ";
            string[] axstr = new string[] { "X", "Y", "Z", "U" };
            // Rows 0 to 7 of each axis hold the eight motion registers of the current flow row,
            // and rows 11 and 12 hold RENV1 and RENV2; the row index is what MakeI2cStr receives
            // as its register number.
            UInt32[,] RegData = new UInt32[4, 13];
            // Per-axis start command for the current motion row; the value 99999 marks an axis
            // that the row does not use and is tested for before any start or register bytes are
            // emitted for it.
            UInt32[] StaCom = new UInt32[4];
            int AxSelCode;
            // Passed by reference to NextUseAxis on every motion row, so its value carries over
            // from one row to the next.
            int a_turn = 0;
            string s;
            DateTime dt = System.DateTime.Now;

            // HardNum of -1 or below means no hardware has been selected, so a placeholder name is
            // used and the description line further down is left empty.
            if (f.HardNum > -1) CommentH = "//  Motion Patterns Builder  ( for " + f.HARD_NAME[f.HardNum] + " )";
            else CommentH = "//  Motion Patterns Builder  ( for No_select )";
            // The exact string "txt_sample\\" (a folder with no base name) writes to a fixed
            // temporary file instead; any other value gets "_I2C.txt" appended, so "abc" becomes
            // "abc_I2C.txt".
            if (PclFileName != "txt_sample\\") FileName = PclFileName + "_I2C.txt";
            else FileName = "txt_sample\\tmp_I2C.txt";

            // The append flag is false, so an existing file of that name is overwritten rather
            // than extended.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(FileName, false, System.Text.Encoding.GetEncoding("shift_jis"));

            sw.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            sw.WriteLine("//");
            sw.WriteLine(CommentH);
            sw.WriteLine("//   Version = " + f.Ver + " (" + f.date + ")");
            sw.WriteLine("//   Description = [" + (f.HardNum > -1 ? f.PRODUCT_NAME[f.HardNum] : "") + "]");
            sw.WriteLine("//");
            sw.WriteLine("//  Generate register setting sample for I2C-bus.");
            sw.WriteLine("//   " + dt.ToString());
            sw.WriteLine("//");
            sw.WriteLine("//  ELROVEX Co., Ltd.");
            sw.WriteLine("//");
            sw.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            sw.WriteLine("");
            // The status and remaining-pulse read sections are fixed text, identical for every
            // flow, and they take no data from the form or from this class.
            sw.WriteLine(indent + "//====================================================================================");
            sw.WriteLine(indent + "//  ステータス読み出し例");
            sw.WriteLine(indent + "//------------------------------------------------------");
            sw.WriteLine(indent + "//  ---------------------");
            sw.WriteLine(indent + "//   全軸の読み出し例");
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//     ・RSTS_AとRSTS_Bの内容を続けてI2Cで送信します。");
            sw.WriteLine(indent + "//       RSTS_Aの2バイト目 下位4bitが軸指定です。");
            sw.WriteLine(indent + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
            sw.WriteLine(indent + "//     ・まず、RSTS_A配列の内容をI2Cで送信します。");
            sw.WriteLine(indent + "//     ・次に、RSTS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
            sw.WriteLine(indent + "//       シリアルクロック発生用のダミーと考えてください。");
            sw.WriteLine(indent + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            sw.WriteLine(indent + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
            sw.WriteLine(indent + "//       返す必要がある点に注意してください。");
            sw.WriteLine(indent + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            sw.WriteLine(indent + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw.WriteLine(indent + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
            sw.WriteLine(indent + "//     ・最後のステータス情報の受信後は、PSPC4に対してNACKを返してくだ");
            sw.WriteLine(indent + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
            sw.WriteLine(indent + "//       り、以降のI2C通信が行えません。");
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "    char RSTS_A[] = {0x60, 0x0F};");
            sw.WriteLine(indent + "    char RSTS_B[] = {0x61, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};");
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//  ---------------------");
            sw.WriteLine(indent + "//   X軸だけの読み出し例");
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//     ・RSTS_AとRSTS_Bの内容を続けてI2Cで送信します。");
            sw.WriteLine(indent + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
            sw.WriteLine(indent + "//     ・まず、RSTS_A配列の内容をI2Cで送信します。");
            sw.WriteLine(indent + "//       RSTS_Aの2バイト目 下位4bitが軸指定です。");
            sw.WriteLine(indent + "//     ・次に、RSTS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
            sw.WriteLine(indent + "//       シリアルクロック発生用のダミーと考えてください。");
            sw.WriteLine(indent + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            sw.WriteLine(indent + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
            sw.WriteLine(indent + "//       返す必要がある点に注意してください。");
            sw.WriteLine(indent + "//     ・ステータスは2バイトで構成されます。");
            sw.WriteLine(indent + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw.WriteLine(indent + "//     ・最後のステータス情報の受信後は、PSPC4に対してNACKを返してくだ");
            sw.WriteLine(indent + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
            sw.WriteLine(indent + "//       り、以降のI2C通信が行えません。");
            sw.WriteLine(indent + "//  ---------------------");
            sw.WriteLine(indent + "    char RSTS_A[] = {0x60, 0x01};");
            sw.WriteLine(indent + "    char RSTS_B[] = {0x61, 0xFF, 0xFF};");
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//------------------------------------------------------------------------------------");
            sw.WriteLine("");
            sw.WriteLine(indent + "//====================================================================================");
            sw.WriteLine(indent + "//  残パルス数読み出し例");
            sw.WriteLine(indent + "//------------------------------------------------------");
            sw.WriteLine(indent + "//  ---------------------");
            sw.WriteLine(indent + "//   全軸の読み出し例");
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//     ・RRPLS_AとRRPLS_Bの内容を続けてI2Cで送信します。");
            sw.WriteLine(indent + "//       RRPLS_Aの2バイト目 下位4bitが軸指定です。");
            sw.WriteLine(indent + "//       RRPLS_Aの3バイト目 残パルス (RPLS) の読出しコマンドです。");
            sw.WriteLine(indent + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
            sw.WriteLine(indent + "//     ・まず、RRPLS_A配列の内容をI2Cで送信します。");
            sw.WriteLine(indent + "//     ・次に、RRPLS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
            sw.WriteLine(indent + "//       シリアルクロック発生用のダミーと考えてください。");
            sw.WriteLine(indent + "//       ダミー送信のタイミングで、PSPC4が残パルス情報を出力します。");
            sw.WriteLine(indent + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
            sw.WriteLine(indent + "//       返す必要がある点に注意してください。");
            sw.WriteLine(indent + "//     ・残パルスは2バイトで構成され、4軸分で8バイトとなります。");
            sw.WriteLine(indent + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw.WriteLine(indent + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
            sw.WriteLine(indent + "//     ・最後の残パルス情報の受信後は、PSPC4に対してNACKを返してくだ");
            sw.WriteLine(indent + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
            sw.WriteLine(indent + "//       り、以降のI2C通信が行えません。");
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "    char RRPLS_A[] = {0x60, 0x1F, 0x7E};");
            sw.WriteLine(indent + "    char RRPLS_B[] = {0x61, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};");
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//  ---------------------");
            sw.WriteLine(indent + "//   X軸だけの読み出し例");
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//     ・RRPLS_AとRRPLS_Bの内容を続けてI2Cで送信します。");
            sw.WriteLine(indent + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
            sw.WriteLine(indent + "//     ・まず、RRPLS_A配列の内容をI2Cで送信します。");
            sw.WriteLine(indent + "//       RRPLS_Aの2バイト目 下位4bitが軸指定です。");
            sw.WriteLine(indent + "//       RRPLS_Aの3バイト目 残パルス (RPLS) の読出しコマンドです。");
            sw.WriteLine(indent + "//     ・次に、RRPLS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
            sw.WriteLine(indent + "//       シリアルクロック発生用のダミーと考えてください。");
            sw.WriteLine(indent + "//       ダミー送信のタイミングで、PSPC4が残パルス情報を出力します。");
            sw.WriteLine(indent + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
            sw.WriteLine(indent + "//       返す必要がある点に注意してください。");
            sw.WriteLine(indent + "//     ・残パルスは2バイトで構成されます。");
            sw.WriteLine(indent + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw.WriteLine(indent + "//     ・最後の残パルス情報の受信後は、PSPC4に対してNACKを返してくだ");
            sw.WriteLine(indent + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
            sw.WriteLine(indent + "//       り、以降のI2C通信が行えません。");
            sw.WriteLine(indent + "//  ---------------------");
            sw.WriteLine(indent + "    char RRPLS_A[] = {0x60, 0x11, 0x7E};");
            sw.WriteLine(indent + "    char RRPLS_B[] = {0x61, 0xFF, 0xFF};");
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//------------------------------------------------------------------------------------");

            sw.WriteLine("");
            sw.WriteLine(indent + "//====================================================================================");
            sw.WriteLine(indent + "//  初期設定");
            sw.WriteLine(indent + "//------------------------------------------------------");

            // Prints each axis's RENV1 and RENV2 as four hex digits and stores them in RegData
            // rows 11 and 12, so that the two MakeI2cStr calls below can turn them into write
            // arrays.
            for (int n = 0; n < AxisConts; n++)
            {
                #region な、生成
                sw.WriteLine(indent + "//  ---------------------");
                sw.WriteLine(indent + "//   " + axstr[n] + "軸の設定値");
                sw.WriteLine(indent + "//  ---------------------");
                sw.WriteLine(indent + "//   RENV1 = " + c_renv1[n].ToString("X04") + ";");
                sw.WriteLine(indent + "//   RENV2 = " + c_renv2[n].ToString("X04") + ";");
                RegData[n, 11] = c_renv1[n];
                RegData[n, 12] = c_renv2[n];
                #endregion な、生成
            }
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//I2Cでのレジスタ書き込みと 書き込みデータ");
            sw.WriteLine(indent + "//    1バイト目＝デバイス選択（デバイス番号）");
            sw.WriteLine(indent + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
            sw.WriteLine(indent + "//    3バイト目＝レジスタ書き込みコマンド");
            sw.WriteLine(indent + "//    それ以降 ＝書き込みデータ");
            sw.WriteLine(indent + "//");
            // The axis select 0x1F is the register-access bit 0x10 together with all four axis
            // bits. StaCom is still all zero at this point, not 99999, so every axis counts as
            // used in these two lines.
            sw.WriteLine(indent + "    " + MakeI2cStr(11, RegData, StaCom, 0x1F));
            sw.WriteLine(indent + "    " + MakeI2cStr(12, RegData, StaCom, 0x1F));
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//------------------------------------------------------------------------------------");

            sw.WriteLine("");
            sw.WriteLine(indent + "//====================================================================================");
            sw.WriteLine(indent + "//  励磁オン設定");
            sw.WriteLine(indent + "//------------------------------------------------------");

            // WStr collects one byte-array line per axis and FlgD records whether that axis got at
            // least one command; FlgD is what decides printing, so an axis with no commands emits
            // nothing even though its WStr is still wrapped.
            string[] WStr = new string[] { "", "", "", "" };
            int[] FlgD = new int[4];

            // Axis bit of the current axis, shifted left once per axis so that it takes the values
            // 0x01, 0x02, 0x04 and 0x08 for X, Y, Z and U.
            int b_num2 = 0x01;
            for (int i2 = 0; i2 < AxisConts; i2++)
            {
                #region な、生成
                string s2 = "// ";

                for (int i3 = 0; i3 < 8; i3++)
                {
                    // A zero entry means an empty slot and is skipped. The low three bits give the
                    // port number, and values below 24 print as Low. For example, Y with entries
                    // 0x10 and 0x1A prints "PORT0=Low  PORT2=High" and builds "char ExON_Y[] =
                    // {0x60, 0x02, 0x10, 0x1A};".
                    if (c_scom[i2, i3] != 0)
                    {
                        string ss = "High";
                        if (c_scom[i2, i3] < 24) ss = "Low";
                        s2 += "  PORT" + (c_scom[i2, i3] & 0x07).ToString() + "=" + ss;

                        // The first command found for an axis opens the array with the fixed first
                        // byte and the axis bit; each later command only appends another byte.
                        if (FlgD[i2] == 0)
                        {
                            FlgD[i2] = 1;
                            WStr[i2] += "[] = {0x60, 0x" + b_num2.ToString("X02") + ", 0x" + c_scom[i2, i3].ToString("X02");
                        }
                        else
                        {
                            WStr[i2] += ", 0x" + c_scom[i2, i3].ToString("X02");
                        }
                    }
                }
                WStr[i2] = "char ExON_" + axstr[i2] + WStr[i2] + "};";

                // The port summary is printed only when at least one slot was non-zero, so axes
                // without excitation commands produce no heading.
                if (s2 != "// ")
                {
                    sw.WriteLine(indent + "//  ---------------------");
                    sw.WriteLine(indent + "//   " + axstr[i2] + "軸の設定値");
                    sw.WriteLine(indent + "//  ---------------------");
                    sw.WriteLine(indent + s2);
                }

                b_num2 <<= 1;
                #endregion な、生成
            }
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//I2Cでの書き込みと 書き込みデータ");
            sw.WriteLine(indent + "//    1バイト目＝デバイス選択（デバイス番号）");
            sw.WriteLine(indent + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
            sw.WriteLine(indent + "//    3バイト目＝コマンド");
            sw.WriteLine(indent + "//");
            for (int n = 0; n < 4; n++)
            {
                if (FlgD[n] == 1) sw.WriteLine(indent + "    " + WStr[n]);
            }
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//------------------------------------------------------------------------------------");

            sw.WriteLine("");
            sw.WriteLine(indent + "//====================================================================================");
            sw.WriteLine(indent + "//  励磁オフ設定");
            sw.WriteLine(indent + "//------------------------------------------------------");

            string[] WStr2 = new string[] { "", "", "", "" };
            // FlgD is reused for the off section, so it must be cleared here; without this, every
            // axis that had an on command would print an off array even when it has none.
            FlgD[0] = 0; FlgD[1] = 0; FlgD[2] = 0; FlgD[3] = 0;

            int b_num3 = 0x01;
            // Same construction as the excitation-on loop, but reading c_ucom and naming the
            // arrays ExOFF_; the Low/High and port rules are the same.
            for (int i2 = 0; i2 < AxisConts; i2++)
            {
                #region な、生成
                string s2 = "// ";

                for (int i3 = 0; i3 < 8; i3++)
                {
                    if (c_ucom[i2, i3] != 0)
                    {
                        string ss = "High";
                        if (c_ucom[i2, i3] < 24) ss = "Low";
                        s2 += "  PORT" + (c_ucom[i2, i3] & 0x07).ToString() + "=" + ss;

                        if (FlgD[i2] == 0)
                        {
                            FlgD[i2] = 1;
                            WStr2[i2] += "[] = {0x60, 0x" + b_num3.ToString("X02") + ", 0x" + c_ucom[i2, i3].ToString("X02");
                        }
                        else
                        {
                            WStr2[i2] += ", 0x" + c_ucom[i2, i3].ToString("X02");
                        }
                    }
                }
                WStr2[i2] = "char ExOFF_" + axstr[i2] + WStr2[i2] + "};";

                if (s2 != "// ")
                {
                    sw.WriteLine(indent + "//  ---------------------");
                    sw.WriteLine(indent + "//   " + axstr[i2] + "軸の設定値");
                    sw.WriteLine(indent + "//  ---------------------");
                    sw.WriteLine(indent + s2);
                }
                b_num3 <<= 1;
                #endregion な、生成
            }
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//I2Cでの書き込みと 書き込みデータ");
            sw.WriteLine(indent + "//    1バイト目＝デバイス選択（デバイス番号）");
            sw.WriteLine(indent + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
            sw.WriteLine(indent + "//    3バイト目＝コマンド");
            sw.WriteLine(indent + "//");
            for (int n = 0; n < 4; n++)
            {
                if (FlgD[n] == 1) sw.WriteLine(indent + "    " + WStr2[n]);
            }
            sw.WriteLine(indent + "//");
            sw.WriteLine(indent + "//------------------------------------------------------------------------------------");

            sw.WriteLine("");
            sw.WriteLine(indent + "//====================================================================================");
            sw.WriteLine(indent + "//  レジスタ設定とスタートコマンド");
            sw.WriteLine(indent + "//====================================================================================");

            // Resets the mode override state so that the first motion rows use their stored PRMD
            // values unchanged until a row of the override tool type changes this.
            for (int n = 0; n < 4; n++)
            {
                Prmd_def[n] = true;
                SelSig[n] = 0;
                SigLebel[n] = 0;
            }

            // Rows 0 and 1 of the grid are skipped. n2 numbers only the motion rows actually
            // written, starting at 1, so flow numbers in the file can differ from grid row
            // numbers.
            for (int n = 2, n2 = 1; n < f.FlowChart.RowCount; n++)
            {
                #region な、生成
                // The tag of column 0 indexes the per-row tables of the form; a negative tag marks
                // a row with nothing to generate.
                i = Convert.ToInt32(f.FlowChart[0, n].Tag);
                if (i < 0) continue;
                if (f.ToolSel[i] == 3)
                {
                    sw.WriteLine("");
                    sw.WriteLine(indent + "//------------------------------------------------------------------------------------");
                    sw.WriteLine(indent + "//  フロー番号 = " + n2++.ToString("d"));
                    sw.WriteLine(indent + "//  コメント   = " + f.Comnt[i]);
                    sw.WriteLine(indent + "//  動作する軸 = 0x" + (f.AxisUse[i] & 0x0f).ToString("X02"));
                    sw.WriteLine(indent + "//------------------------------------------------------");
                    sw.WriteLine(indent + "//レジスタへの設定値");
                    // Collects the axis bits of the axes this row moves; only the low four bits of
                    // AxisUse are looked at.
                    AxSelCode = 0;
                    int ul = f.AxisUse[i] & 0x0f,
                        b_num = 0x01;
                    bool Res_on = false;

                    for (int n3 = 0; n3 < AxisConts; n3++)
                    {
                        #region な、生成
                        // Only axes whose bit is set in AxisUse get register values and a start
                        // command; every other axis has its start command set to 99999, which the
                        // later output steps treat as unused.
                        if ((ul & b_num) == b_num)
                        {
                            RegData[n3, 0] = f.PCL_SET_D[i, n3, 0];
                            RegData[n3, 1] = f.PCL_REG_D[i, n3, f.PRFL_s];
                            RegData[n3, 2] = f.PCL_REG_D[i, n3, f.PRFH_s];
                            RegData[n3, 3] = f.PCL_REG_D[i, n3, f.PRUR_s];
                            RegData[n3, 4] = f.PCL_REG_D[i, n3, f.PRDR_s];
                            RegData[n3, 5] = f.PCL_REG_D[i, n3, f.PRMG_s];
                            RegData[n3, 6] = f.PCL_REG_D[i, n3, f.PRDP_s];
                            RegData[n3, 7] = f.PCL_REG_D[i, n3, f.PRMD_s];
                            // When an earlier override row has taken this axis, bits 4–5 of PRMD
                            // are replaced by SelSig and bit 6 by SigLebel. A negative value,
                            // which comes from a stored setting of 0, leaves that field as it was.
                            // Example: PRMD 0xF5 with SelSig 2 and SigLebel 0 gives 0xE5 and then
                            // 0xA5.
                            if (Prmd_def[n3] == false)
                            {
                                if (SelSig[n3] >= 0) RegData[n3, 7] = (RegData[n3, 7] & ~((UInt32)0x30)) | (UInt32)((SelSig[n3] & 3) << 4);
                                if (SigLebel[n3] >= 0) RegData[n3, 7] = (RegData[n3, 7] & ~((UInt32)0x40)) | (UInt32)((SigLebel[n3] & 1) << 6);
                            }
                            StaCom[n3] = f.PCL_REG_D[i, n3, f.START_s];

                            sw.WriteLine(indent + "//  ---------------------");
                            sw.WriteLine(indent + "//   " + axstr[n3] + "軸の設定値");
                            sw.WriteLine(indent + "//  ---------------------");
                            // The eight register names are looked up through CT, so the printed
                            // name order follows CT and not RegData's own row order.
                            for (int n4 = 0; n4 < 8; n4++)
                            {
                                sw.WriteLine(indent + "//   " + string.Format("{0,-4}", RegName[CT[n4]]) + " = 0x" + RegData[n3, n4].ToString("X04") + ";");
                            }
                            sw.WriteLine(indent + "//   Start command = 0x" + StaCom[n3].ToString("X02") + ";");
                            AxSelCode |= b_num;
                        }
                        else StaCom[n3] = 99999;

                        b_num <<= 1;
                        #endregion な、生成
                    }
                    #region な、生成
                    // Adds the register-access bit 0x10 to the axis bits; for example AxisUse 0x05
                    // (X and Z) gives 0x15, which is then passed to every MakeI2cStr call of this
                    // row.
                    AxSelCode = AxSelCode | 0x10;
                    sw.WriteLine(indent + "//");
                    sw.WriteLine(indent + "//I2Cでのレジスタ書き込みと 書き込みデータ");
                    sw.WriteLine(indent + "//    1バイト目＝デバイス選択（デバイス番号）");
                    sw.WriteLine(indent + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
                    sw.WriteLine(indent + "//    3バイト目＝レジスタ書き込みコマンド");
                    sw.WriteLine(indent + "//    それ以降 ＝書き込みデータ");
                    sw.WriteLine(indent + "//");
                    // Looks at operating mode 6 on every axis up to AxisConts, not only on the
                    // axes this row uses, and prints the notice once if any of them match.
                    for (int n3 = 0; n3 < AxisConts; n3++)
                    {
                        if (f.OPMODE[i, n3] == 6) Res_on = true;
                    }
                    if (Res_on == true)
                    {
                        sw.WriteLine(indent + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                        sw.WriteLine(indent + "//  「原点復帰動作 (距離の解析)」が使用されています。");
                        sw.WriteLine(indent + "//   この動作は MP_Builder 内で処理しているため、以下に");
                        sw.WriteLine(indent + "//   出力したサンプルでは 距離の解析は行えません。");
                        sw.WriteLine(indent + "//   以下の動作は「原点復帰動作 (制限付き)」と同じです。");
                        sw.WriteLine(indent + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                        sw.WriteLine(indent + "//");
                    }
                    // One write line for each of the eight motion registers, built by MakeI2cStr
                    // from RegData and StaCom.
                    for (int n3 = 0; n3 < 8; n3++)
                    {
                        sw.WriteLine(indent + "    " + MakeI2cStr(n3, RegData, StaCom, AxSelCode));
                    }

                    sw.WriteLine(indent + "//");
                    sw.WriteLine(indent + "//I2Cでのコマンド書き込みと スタートコマンド");
                    sw.WriteLine(indent + "//    1バイト目＝デバイス選択（デバイス番号）");
                    sw.WriteLine(indent + "//    2バイト目＝軸選択コード（コマンド書き込み + 書き込み軸選択）");
                    sw.WriteLine(indent + "//    3バイト目＝コマンドデータ  同じコマンドがある場合、書き込み軸指定で同時に書き込みます");
                    sw.WriteLine(indent + "//");
                    int[] ba9 = new int[4];
                    string[] CMDstr = new string[] { "", "", "", "" };
                    // Groups axes by start command, so that axes sharing a command are started by
                    // one write. The index StaCom minus 0x50 requires each used axis's command to
                    // be 0x50 to 0x53. Example: X and Z with 0x52 and Y with 0x50 give ba9[0]=0x02
                    // "Y" and ba9[2]=0x05 "XZ".
                    for (int h = 0, b_bit = 0x01; h < 4; h++)
                    {
                        if (StaCom[h] != 99999)
                        {
                            ba9[StaCom[h] - 0x50] |= b_bit;
                            CMDstr[StaCom[h] - 0x50] += axstr[h];
                        }
                        b_bit <<= 1;
                    }
                    // Lines come out in order of command value, and the axis byte here holds only
                    // the axis bits without 0x10, e.g. "StartCom_XZ[] = {0x60, 0x05, 0x52};".
                    for (int h = 0; h < 4; h++)
                    {
                        if (ba9[h] != 0)
                        {
                            string v = "char " + "StartCom_" + CMDstr[h] + "[] = {0x60, 0x" + ba9[h].ToString("X02") + ", 0x" + (h + 0x50).ToString("X02") + "};";
                            sw.WriteLine(indent + "    " + v);
                        }
                    }
                    #endregion な、生成

                    // NextUseAxis gets the current row, the row count and the shared a_turn, and
                    // its returned string is written verbatim as the axes to check before the next
                    // step.
                    s = NextUseAxis(f, n, f.FlowChart.RowCount, ref a_turn);
                    sw.WriteLine(indent + "//");
                    sw.WriteLine(indent + "//状態確認でチェックすべき軸の推奨値");
                    sw.WriteLine(indent + "//  次のフローでの使用軸になっています。");
                    sw.WriteLine(indent + "//  分岐命令で別のフローへ遷移する場合、遷移先のフローが使用する軸を適用すべきです。");
                    sw.WriteLine(indent + "//  （直後に分岐命令がある場合は注意してください）");
                    sw.WriteLine(indent + "//");
                    sw.WriteLine(indent + "    " + s);
                    sw.WriteLine(indent + "//");
                    sw.WriteLine(indent + "//------------------------------------------------------------------------------------");
                    sw.WriteLine("");

                }
                else if (f.ToolSel[i] == 4)
                {
                    #region な、生成
                    // A zero low byte in COMM[i,0], or no axis bits in the low nibble of
                    // COMM[i,1], turns the override off for all four axes.
                    if (((f.COMM[i, 0] & 0xff) == 0) || ((f.COMM[i, 1] & 0x0f) == 0))
                    {
                        for (int k = 0; k < 4; k++)
                        {
                            Prmd_def[k] = true;
                            SelSig[k] = 0;
                            SigLebel[k] = 0;
                        }
                    }
                    else
                    {
                        // Each axis whose bit is set in COMM[i,1] takes the stored signal select
                        // and level, minus one, for later motion rows. Every other axis goes back
                        // to its default, so each override row fully replaces the previous
                        // override state.
                        for (int k = 0; k < 4; k++)
                        {
                            if ((f.COMM[i, 1] & Pow(k)) != 0)
                            {
                                Prmd_def[k] = false;
                                SelSig[k] = f.COMM[i, 2] - 1;
                                SigLebel[k] = f.COMM[i, 3] - 1;
                            }
                            else
                            {
                                Prmd_def[k] = true;
                                SelSig[k] = 0;
                                SigLebel[k] = 0;
                            }
                        }
                    }
                    #endregion な、生成
                }
                #endregion な、生成
            }
            // The file is closed only here, after the last grid row, so any exception thrown
            // earlier leaves the writer open.
            sw.Close();
            sw.Dispose();
        }

        /// <summary>
        /// Returns 2 raised to pow by repeated doubling, e.g. Pow(0)=1 and Pow(3)=8. A zero or
        /// negative argument returns 1, and arguments of 31 and above overflow int.
        /// </summary>
        private int Pow (int pow)
        {
            int r = 1;
            for (int n = 0; n < pow; n++) r *= 2;
            return r;
        }

        /// <summary>
        /// Builds one SPI-style C array line for a register. It writes the axis select code, then
        /// the write command of the register plus 0x20 when BusType is 1, then two bytes per used
        /// axis in X-to-U order. Only the low 16 bits of each register value are emitted.
        /// </summary>
        private string MakeSPIStr (int number, UInt32[,] RegData, UInt32[] StaCom, int AxSelCode)
        {
            int f = 0;
            if (BusType == 1) f = 0x20;

            // The name is padded to 11 characters so that the "=" signs line up from one line to
            // the next.
            string s = "char " + RegName[CT[number]] + "[]";
            String v = string.Format("{0,-11}", s) + " = {0x" + AxSelCode.ToString("X02");
            v += ", 0x" + (RegW[CT[number]] + f).ToString("X02");
            for (int i6 = 0; i6 < 4; i6++)
            {
                if (StaCom[i6] != 99999)
                {
                    // The first two bytes from GetBytes are the low and high bytes on a
                    // little-endian machine, so 0x1234 becomes ", 0x34, 0x12" there. Axes marked
                    // 99999 add no bytes, so the array length depends on how many axes are used.
                    Byte[] b = BitConverter.GetBytes(RegData[i6, number]);
                    v += ", 0x" + b[0].ToString("X02") + ", 0x" + b[1].ToString("X02");
                }
            }
            v += "};";

            return v;
        }
    }
}
