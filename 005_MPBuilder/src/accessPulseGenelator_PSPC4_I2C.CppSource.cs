/*
 * Generates a C++ sample project for a four-axis motion controller from the flow chart held in
 * fm1. It writes a data header holding per-axis register values for each motion step, and a flow
 * source whose switch on ExePoint gets one case per step. Generate_Cpp_Source makes two passes
 * over the flow-chart rows: the first counts entries and records label positions, and the second
 * writes data blocks and case code while three counters advance together. It then copies fixed
 * support files into the output folder. The private helpers format comment lines, closing braces,
 * file details and single C declaration lines for these writes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Culc_PCL;
using System.IO;
using StreamWriter = System.IO.StreamWriter;

namespace MP_Builder
{
    public partial class accessPulseGenelator_PSPC4_I2C : accessPulseGenelator
    {
        /// <summary>
        /// Returns false when opening or writing either generated file fails. A failure while
        /// copying the support files is shown in a message but leaves the result true.
        /// </summary>
        override public bool Generate_Cpp_Source(Form1 f, string PclFileName)
        {
            bool r = true;
            int ExeJumpTotal = 0;

            // The order of these names matches the axis index k or n used into PCL_REG_D and
            // PCL_REG_D_sub, and bit 0 upward of AxisUse.
            string[] axs = { "X-axis", "Y-axis", "Z-axis", "U-axis" };

            // ソースフォルダ
            string fsam = fm1.CurDir + "\\GenelatSource\\PSPC4_sample";
            string fcom = fm1.CurDir + "\\GenelatSource\\CommonSource";
            // 出力先
            string fout = fm1.CurDir + "\\Samples\\cpp\\PSPC4_sample\\Sample_MPB";
            // The folder is created before the writers open, because StreamWriter does not create
            // missing directories.
            if (!System.IO.Directory.Exists(fout)) {
                System.IO.Directory.CreateDirectory(fout);
            }
            
            //ファイル名
            string fdataFileName = fout + "\\MpbSample_data.h";
            string fflowFileName = fout + "\\MpbSample_flow.cpp";

            System.IO.StreamWriter data1 = null;
            System.IO.StreamWriter flow = null;

            string name = "";
            try {
                // Both files are written in Shift_JIS and overwritten, not appended. data1 is
                // opened before flow, and the catch block relies on that order to tell which file
                // failed to open.
                data1 = new System.IO.StreamWriter(fdataFileName, false, UTF8Encoding.GetEncoding("shift_jis"));
                flow = new System.IO.StreamWriter(fflowFileName, false, UTF8Encoding.GetEncoding("shift_jis"));
                
                String PclFname = "<<Not set>>";
                String PclPath = "<<Not set>>";
                GetFileInfo(PclFileName, ref PclFname, ref PclPath);

                // The label table holds at most 1000 labels. lLine stores each label's position
                // counted over kept rows, and a -1 entry ends the list.
                string[] lLabel = new string[1000];
                int[] lLine = new int[1000];
                int ll = 0;
                int ekn = 0;
                // The first pass starts at row 2 and skips rows whose Tag or ToolSel entry is
                // negative, the same rule the second pass uses. i counts every kept row.
                for (int j = 2, i = 0; j < fm1.FlowChart.RowCount; j++) {
                    int tn = Convert.ToInt32(fm1.FlowChart[0, j].Tag);
                    if (tn < 0) {
                        continue;
                    }
                    if (fm1.ToolSel[tn] < 0) {
                        continue;
                    }
                    if (fm1.LABEL_S[tn] != "") {
                        lLabel[ll] = fm1.LABEL_S[tn];
                        lLine[ll++] = i;
                    }

                    // The high byte of COMM[tn,0] selects the command kind (0 motion, 1 register
                    // operation, 2 jump, 3 wait, 4 no-op). The low byte selects the variant within
                    // that kind.
                    byte BigNum = (byte)((fm1.COMM[tn, 0] & 0xff00) >> 8);
                    if (BigNum == 0) {
                        // A zero in COMM[tn,3] means one data block. Otherwise it is a 1-based
                        // index into PCL_REG_D_cnt, giving the number of sub-steps. For example,
                        // COMM[tn,3]=2 with PCL_REG_D_cnt[1]=3 adds 3 to both ekn and
                        // ExeJumpTotal.
                        if (fm1.COMM[tn, 3] == 0) {
                            ekn++;
                            ExeJumpTotal++;
                        }
                        else {
                            int subi = fm1.COMM[tn, 3] - 1;
                            ekn+= fm1.PCL_REG_D_cnt[subi];
                            ExeJumpTotal+=fm1.PCL_REG_D_cnt[subi];
                        }
                    }
                    else {
                        // Non-motion rows add one case to ExeJumpTotal but nothing to ekn, so ekn
                        // counts motion data blocks only.
                        ExeJumpTotal++;
                    }
                    i++;
                }
                lLine[ll] = -1;
                FlowSampleHeader_cpp(flow, PclFname, PclPath);
                // The header gets both totals before any block is written, which is why the first
                // pass must finish before output starts.
                DataSampleHeader_cpp(data1, PclFname, PclPath, ExeJumpTotal, ekn);

                int AxisUse = 0;
                // ExeJump is the index of the next data block and the argument to MotioneProcess.
                // ExeNum is the next case number. ctrln is the flow number printed in comments,
                // one per emitted row.
                for (int j = 2, ExeJump = 0, ExeNum = 0, ctrln = 0; j < fm1.FlowChart.RowCount; j++) {
                    int tn = Convert.ToInt32(fm1.FlowChart[0, j].Tag);
                    if (tn < 0) {
                        continue;
                    }
                    if (fm1.ToolSel[tn] < 0) {
                        continue;
                    }

                    byte BigNum = (byte)((fm1.COMM[tn, 0] & 0xff00) >> 8);
                    byte LowNum = (byte)(fm1.COMM[tn, 0] & 0x00ff);

                    if (BigNum == 0) {
                        string cstr1 = "             ";  //13 
                        string cstrt = "             ";  //13 
                        // Each data block is left open after its axis rows. It is closed with "},"
                        // when the next motion block begins, and the last one is closed after the
                        // loop.
                        if (ExeJump > 0) {
                            data1.WriteLine("             },");
                        }

                        StrOutComment(data1, fm1.Comnt[tn], ctrln, cstrt);

                        if (fm1.COMM[tn, 3] == 0) {
                            data1.WriteLine(cstrt + "{");
                            // Bit 0 of AxisUse is the X axis, and the value shifts right once per
                            // axis. For example, 0x5 writes register values for X and Z and zero
                            // rows for Y and U.
                            AxisUse = fm1.AxisUse[tn];
                            for (int k = 0; k < 4; k++) {
                                cstrt = "               ";  //15 
                                data1.WriteLine(cstrt + "// " + axs[k] + " -----------------------");
                                if ((AxisUse & 0x01) == 1) {
                                    data1.WriteLine(cstrt + "{");
                                    data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D[tn, k, fm1.PRMV_s].ToString("X08") + ", // PRMV");
                                    data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D[tn, k, fm1.PRFL_s].ToString("X08") + ", // PRFL");
                                    data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D[tn, k, fm1.PRFH_s].ToString("X08") + ", // PRFH");
                                    data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D[tn, k, fm1.PRUR_s].ToString("X08") + ", // PRUR");
                                    data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D[tn, k, fm1.PRDR_s].ToString("X08") + ", // PRDR");
                                    data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D[tn, k, fm1.PRDP_s].ToString("X08") + ", // PRDP");
                                    data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D[tn, k, fm1.PRMD_s].ToString("X08") + ", // PRMD");
                                    // The start command is written with two hex digits, while the
                                    // other registers use eight.
                                    data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D[tn, k, fm1.START_s].ToString("X02") + "  // Start command");
                                    data1.WriteLine(cstrt + lastKakko(k, 4));
                                }
                                else {
                                    // An unused axis still gets eight values, so every axis entry
                                    // has the same shape.
                                    data1.WriteLine(cstrt + "{ 0, 0, 0, 0, 0, 0, 0, 0 " + lastKakko(k, 4));
                                }
                                AxisUse = AxisUse >> 1;
                            }

                            cstrt = "               ";  //15 
                            cstr1 = MakeCaseLine((ExeNum));
                            StrOutLabelComment(flow, fm1.LABEL_S[tn], fm1.Comnt[tn], ctrln, cstrt, cstr1);

                            // Each motion case passes its data block index. The returned Add is
                            // added to ExePoint after the switch.
                            flow.WriteLine(cstrt + "Add = pspc4_hw.MotioneProcess(" + (ExeJump) + ");");
                            flow.WriteLine(cstrt + "break;");
                            ExeJump++;
                            ExeNum++;
                        }
                        else {
                            // k is the 0-based sub-table index. Each sub-step m gets its own case
                            // and data block, so a row with 3 sub-steps emits 3 cases under one
                            // flow number, each repeating the label and comment.
                            for (int k = fm1.COMM[tn, 3] - 1, m = 0; m < fm1.PCL_REG_D_cnt[k]; m++) {
                                cstrt = "               ";  //15 
                                cstr1 = MakeCaseLine((ExeNum));
                                StrOutLabelComment(flow, fm1.LABEL_S[tn], fm1.Comnt[tn], ctrln, cstrt, cstr1);

                                cstrt = "             ";  //13 
                                StrOutMulti(data1, cstrt, m, fm1.PCL_REG_D_cnt[k]);

                                data1.WriteLine(cstrt + "{");
                                AxisUse = fm1.AxisUse_sub[k, m];
                                for (int n = 0; n < 4; n++) {
                                    cstrt = "               ";  //15 
                                    data1.WriteLine(cstrt + "// " + axs[n] + " -----------------------");
                                    if ((AxisUse & 0x01) == 1) {
                                        data1.WriteLine(cstrt + "{");
                                        data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D_sub[k, m, n, fm1.PRMV_s].ToString("X08") + ", // PRMV");
                                        data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D_sub[k, m, n, fm1.PRFL_s].ToString("X08") + ", // PRFL");
                                        data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D_sub[k, m, n, fm1.PRFH_s].ToString("X08") + ", // PRFH");
                                        data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D_sub[k, m, n, fm1.PRUR_s].ToString("X08") + ", // PRUR");
                                        data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D_sub[k, m, n, fm1.PRDR_s].ToString("X08") + ", // PRDR");
                                        data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D_sub[k, m, n, fm1.PRDP_s].ToString("X08") + ", // PRDP");
                                        data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D_sub[k, m, n, fm1.PRMD_s].ToString("X08") + ", // PRMD");
                                        data1.WriteLine(cstrt + "  0x" + fm1.PCL_REG_D_sub[k, m, n, fm1.START_s].ToString("X02") + "  // Start command");
                                        data1.WriteLine(cstrt + lastKakko(n, 4));
                                    }
                                    else {
                                        data1.WriteLine(cstrt + "{ 0, 0, 0, 0, 0, 0, 0, 0 " + lastKakko(n, 4));
                                    }
                                    AxisUse = AxisUse >> 1;
                                }
                                // Sub-blocks are separated here. The last sub-step's block stays
                                // open, like the single-step path, and is closed later.
                                if (m + 1 < fm1.PCL_REG_D_cnt[k]) {
                                    data1.WriteLine("             },");
                                }

                                cstrt = "              ";  //14 
                                flow.WriteLine(cstrt + "Add = pspc4_hw.MotioneProcess(" + (ExeJump) + ");");
                                flow.WriteLine(cstrt + "break;");
                                ExeJump++;
                                ExeNum++;
                            }
                        }
                        ctrln++;
                    }
                    else if (BigNum == 1) {
                        string cstr = "               ";  //15 
                        string cstr1 = MakeCaseLine((ExeNum));
                        StrOutLabelComment(flow, fm1.LABEL_S[tn], fm1.Comnt[tn], ctrln, cstr, cstr1);
                        // drc1 and drc2 are C expressions that index REG by COMM[tn,1] and
                        // COMM[tn,2].
                        string drc1 = "REG[" + fm1.COMM[tn, 1].ToString() + "]";
                        string drc2 = "REG[" + fm1.COMM[tn, 2].ToString() + "]";
                        switch (LowNum) {
                            case 0:
                                // Variant 0 loads an immediate value. ZeroFlag is fixed from that
                                // value at generation time, and OverFlag is cleared. LowNum values
                                // above 4 produce a case containing only break.
                                if (fm1.COMM[tn, 2] == 0) {
                                    flow.WriteLine(cstr + "ZeroFlag = true;");
                                }
                                else {
                                    flow.WriteLine(cstr + "ZeroFlag = false;");
                                }
                                flow.WriteLine(cstr + "OverFlag = false;");
                                flow.WriteLine(cstr + drc1 + " = " + fm1.COMM[tn, 2].ToString() + ";");
                                break;
                            case 1:
                                flow.WriteLine(cstr + drc1 + " = pspc4_hw.REG_Addition(" + drc1 + ", " + drc2 + ");");
                                break;
                            case 2:
                                flow.WriteLine(cstr + drc1 + " = pspc4_hw.REG_Subtraction(" + drc1 + ", " + drc2 + ");");
                                break;
                            case 3:
                                flow.WriteLine(cstr + drc1 + " = pspc4_hw.REG_Addition(" + drc1 + ", " + fm1.COMM[tn, 2].ToString() + ");");
                                break;
                            case 4:
                                flow.WriteLine(cstr + drc1 + " = pspc4_hw.REG_Subtraction(" + drc1 + ", " + fm1.COMM[tn, 2].ToString() + ");");
                                break;
                        }
                        flow.WriteLine(cstr + "break;");
                        ExeNum++;
                        ctrln++;
                    }
                    else if (BigNum == 2) {
                        // The jump target case number comes from SerchJumpPoint, using the label
                        // tables built in the first pass and the motion count ekn.
                        int label = SerchJumpPoint(lLabel, lLine, fm1.LABEL_J[tn], ekn);
                        string cstr = "               ";  //15 
                        string cstr1 = MakeCaseLine((ExeNum));
                        StrOutLabelComment(flow, fm1.LABEL_S[tn], fm1.Comnt[tn], ctrln, cstr, cstr1);
                        string drc1 = "REG[" + fm1.COMM[tn, 1].ToString() + "]";
                        switch (LowNum) {
                            case 0:
                                // Setting Add to 0 keeps ExePoint at the target, because the
                                // generated code adds Add to ExePoint after the switch. The
                                // conditional variants do this only when their test holds.
                                flow.WriteLine(cstr + "ExePoint = " + label.ToString() + "; ");
                                flow.WriteLine(cstr + "Add = 0; ");
                                break;
                            case 1:
                                flow.WriteLine(cstr + "if(ZeroFlag == true)");
                                flow.WriteLine(cstr + "{");
                                flow.WriteLine(cstr + "    ExePoint = " + label.ToString() + ";");
                                flow.WriteLine(cstr + "    Add = 0;");
                                flow.WriteLine(cstr + "}");
                                break;
                            case 2:
                                flow.WriteLine(cstr + "if(ZeroFlag == false)");
                                flow.WriteLine(cstr + "{");
                                flow.WriteLine(cstr + "    ExePoint = " + label.ToString() + ";");
                                flow.WriteLine(cstr + "    Add = 0;");
                                flow.WriteLine(cstr + "}");
                                break;
                            case 3:
                                flow.WriteLine(cstr + "if(OverFlag == true)");
                                flow.WriteLine(cstr + "{");
                                flow.WriteLine(cstr + "    ExePoint = " + label.ToString() + ";");
                                flow.WriteLine(cstr + "    Add = 0;");
                                flow.WriteLine(cstr + "}");
                                break;
                            case 4:
                                // Variants 4 and 5 compare register COMM[tn,1] with the immediate
                                // value COMM[tn,2].
                                flow.WriteLine(cstr + "if(" + drc1 + " == " + fm1.COMM[tn, 2].ToString() + ")");
                                flow.WriteLine(cstr + "{");
                                flow.WriteLine(cstr + "    ExePoint = " + label.ToString() + ";");
                                flow.WriteLine(cstr + "    Add = 0;");
                                flow.WriteLine(cstr + "}");
                                break;
                            case 5:
                                flow.WriteLine(cstr + "if(" + drc1 + " != " + fm1.COMM[tn, 2].ToString() + ")");
                                flow.WriteLine(cstr + "{");
                                flow.WriteLine(cstr + "    ExePoint = " + label.ToString() + ";");
                                flow.WriteLine(cstr + "    Add = 0;");
                                flow.WriteLine(cstr + "}");
                                break;
                        }
                        flow.WriteLine(cstr + "break;");
                        ExeNum++;
                        ctrln++;
                    }
                    else if (BigNum == 3) {
                        // Wait
                        string cstr = "               ";  //15 
                        // ExeNum is post-incremented here, which has the same effect as the
                        // separate increment in the other branches.
                        string cstr1 = MakeCaseLine((ExeNum++));
                        StrOutLabelComment(flow, fm1.LABEL_S[tn], fm1.Comnt[tn], ctrln, cstr, cstr1);
                        // COMM[tn,2] forms the high 16 bits and COMM[tn,1] the low 16. For
                        // example, 1 and 0x2345 give 0x12345, written as 74565.
                        uint wtdata = ((uint)fm1.COMM[tn, 2] << 16) | (uint)fm1.COMM[tn, 1];
                        flow.WriteLine(cstr + "Add = pspc4_hw.WaitExe(" + wtdata.ToString() + ");");
                        flow.WriteLine(cstr + "break;");
                        ctrln++;
                    }
                    else if (BigNum == 4) {
                        // Nop
                        string cstr = "               ";  //15 
                        string cstr1 = MakeCaseLine((ExeNum++));
                        StrOutLabelComment(flow, fm1.LABEL_S[tn], fm1.Comnt[tn], ctrln, cstr, cstr1);
                        flow.WriteLine(cstr + "// NOP");
                        flow.WriteLine(cstr + "break;");
                        ctrln++;
                    }
                }

                // Closes the last open data block and then the array.
                data1.WriteLine("             }");
                data1.WriteLine("           };");

                // An ExePoint past the last numbered case falls to default, which waits on
                // CheckMotionStatus.
                flow.WriteLine("    default   : // Wait for all axes to stop");
                flow.WriteLine("               Add = pspc4_hw.CheckMotionStatus();");
                flow.WriteLine("               break;");
                flow.WriteLine("  } // switch(ExePoint)");
                flow.WriteLine("");
                flow.WriteLine("  ExePoint = ExePoint + Add;");

                data1.WriteLine("}; // class");
                data1.WriteLine("");
                data1.WriteLine("#endif");

                flow.WriteLine("}");

                // Writers are closed here on success. After an exception they are closed in the
                // catch block instead.
                flow.Close();
                flow.Dispose();
                data1.Close();
                data1.Dispose();
            }
            catch (System.Exception) {
                r = false;
                // Which writers are non-null shows where the failure happened. If neither is set,
                // the data file failed to open. If only data1 is set, the flow file failed to
                // open. If both are set, the failure happened during writing; both are closed and
                // no message is shown.
                if (data1 == null && flow == null) {
                    fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + fdataFileName + ")", "Error");
                }
                else if (data1 != null && flow == null){
                    fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + fflowFileName + ")", "Error");
                    data1.Close();
                    data1.Dispose();
                }
                else {
                    flow.Close();
                    flow.Dispose();
                    data1.Close();
                    data1.Dispose();
                }
            }
            name = "";
            // name is updated before each copy so the error message names the file that failed.
            // Copying stops at the first failure, and existing files are overwritten.
            try {
                name = "Sample_MPB.ino";
                System.IO.File.Copy(fcom + "\\" + name, fout + "\\" + name, true);
                name = "LCD_control.cpp";
                System.IO.File.Copy(fcom + "\\" + name, fout + "\\" + name, true);
                name = "LCD_control.h";
                System.IO.File.Copy(fcom + "\\" + name, fout + "\\" + name, true);
                name = "SW_control.cpp";
                System.IO.File.Copy(fcom + "\\" + name, fout + "\\" + name, true);
                name = "SW_control.h";
                System.IO.File.Copy(fcom + "\\" + name, fout + "\\" + name, true);
                name = "MpbSample_flow.h";
                System.IO.File.Copy(fcom + "\\" + name, fout + "\\" + name, true);
                // The TargetDevice files come from the PSPC4_sample folder. All the others come
                // from CommonSource.
                name = "TargetDevice.cpp";
                System.IO.File.Copy(fsam + "\\" + name, fout + "\\" + name, true);
                name = "TargetDevice.h";
                System.IO.File.Copy(fsam + "\\" + name, fout + "\\" + name, true);
            }
            catch (System.Exception) {
                fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + name + ")", "Error");
            }
            return r;
        }

        /// <summary>
        /// Returns "}" for the last index and "}," otherwise. For example, with last=4, now=3 gives
        /// "}" and now=1 gives "},".
        /// </summary>
        private string lastKakko(int now, int last)
        {
            string line = "},";
            if (now == last - 1)
            {
                line = line = "}";
            }
            return line;
        }

        /// <summary>
        /// Produces no output for this generator.
        /// </summary>
        override public void Generate_Function_Source(Form1 f, string PclFileName)
        {
        }

        /// <summary>
        /// An empty path sets both outputs to "&lt;&lt;Not set&gt;&gt;". If Path throws, the
        /// exception is swallowed, and any value already assigned stays in place.
        /// </summary>
        private void GetFileInfo(String PclFileName, ref String fname, ref String dname)
        {
            if (PclFileName == "")
            {
                fname = "<<Not set>>";
                dname = "<<Not set>>";
            }
            else
            {
                try
                {
                    fname = Path.GetFileName(PclFileName);
                    dname = Path.GetDirectoryName(PclFileName);
                }
                catch { }
            }
        }

        /// <summary>
        /// Pads the header line with '=' to 53 characters. For example, 13 spaces plus "//
        /// FlowNumber = 5 " is 31 characters, so 22 '=' are added. A longer line gets no padding.
        /// </summary>
        private void StrOutComment(StreamWriter writer, string ComStr, int FlowNumber, string spc)
        {
            string str = spc + "// FlowNumber = " + FlowNumber.ToString() + " ";
            for (int l = str.Length; l < 53; l++) {
                str = str + "=";
            }
            writer.WriteLine(str);

            if (ComStr != "")
            {
                writer.WriteLine(spc + "// [" + ComStr + " ]");
            }
        }

        /// <summary>
        /// The sub-step is shown 1-based, so m=0 of 3 prints "1 / 3".
        /// </summary>
        private void StrOutMulti(StreamWriter writer, string spc, int sub, int subAll)
        {
            string str = spc + "//  MultipleOperation = " + (sub+1).ToString() + " / " + subAll.ToString() + "  ";
            writer.WriteLine(str);
        }

        /// <summary>
        /// The first line opens the case using spcTop from MakeCaseLine. The label is written two
        /// columns left of spc, so a 15-space indent puts it at column 13; the indent never goes
        /// below 0.
        /// </summary>
        private void StrOutLabelComment(StreamWriter writer, string LabelStr, string ComStr, int FlowNumber, string spc, string spcTop)
        {
            writer.WriteLine(spcTop + "// FlowNumber = " + FlowNumber.ToString() + " =====================");
            if (LabelStr != "")
            {
                int len = spc.Length; len -= 2;
                if (len < 0) { len = 0; }
                string sst = ""; for (int m = 0; m < len; m++) { sst += " "; }
                writer.WriteLine(sst + LabelStr + ":");
            }

            if (ComStr != "")
            {
                writer.WriteLine(spc + "// [ " + ComStr + " ]");
            }
        }

        /// <summary>
        /// Scans forward from NowNum+1 to the next row whose tool is 3 and returns that row's axis
        /// bits, ORing them into UseAllAx. If LastNum is reached first, it returns the accumulated
        /// UseAllAx instead.
        /// </summary>
        private string NextUseAxis(Form1 fm1, int NowNum, int LastNum, ref int UseAllAx)
        {
            int AxUse = 0;
            int i = NowNum;
            int tn = 0;
            int zikai = 0;

            do {
                i++;
                if (i >= LastNum) {
                    AxUse = UseAllAx;
                    zikai = 2;
                    break;
                }
                tn = Convert.ToInt32(fm1.FlowChart[0, i].Tag);
                // Rows with a negative Tag are passed over without ending the scan.
                if ((tn >= 0) && (fm1.ToolSel[tn] == 3)) {
                    zikai = 1;
                }
            } while (zikai == 0);

            if (zikai == 1) {
                // Only the low four bits are kept, one per axis. For example, 0x15 becomes 0x5,
                // giving "int ChkAxis = 0x05;".
                AxUse = (fm1.AxisUse[tn] & 0xf);
                UseAllAx = UseAllAx | AxUse;
            }

            return "int ChkAxis = 0x" + AxUse.ToString("X02") + ";";
        }

        /// <summary>
        /// Builds a C char array declaration named from RegName. It starts with 0x60, then the axis
        /// select code, then the RegW code, and the name is left-padded to 11 columns.
        /// </summary>
        private string MakeI2cStr(int number, uint[,] RegData, uint[] StaCom, int AxSelCode)
        {
            int st = 0;
            // When BusType is 0, 32 is subtracted from the RegW code.
            if (BusType == 0) {
                st = 32;     // Send Address
            }
            string sttr = "char " + RegName[CT[number]] + "[]";
            string str = string.Format("{0,-11}", sttr) + " = {0x60, 0x" + AxSelCode.ToString("X02") + ", 0x" + (RegW[CT[number]] - st).ToString("X02");
            for (int i = 0; i < 4; i++) {
                // Axes whose StaCom entry equals 99999 add no bytes.
                if (StaCom[i] == 99999) {
                    continue;
                }
                // Only the two lowest bytes are appended, low byte first on a little-endian
                // machine. For example, 0x1234 adds ", 0x34, 0x12".
                Byte[] tmp = System.BitConverter.GetBytes(RegData[i, number]);
                str += ", 0x" + tmp[0].ToString("X02") + ", 0x" + tmp[1].ToString("X02");
            }
            str += "};";
            return str;
        }
    }
}
