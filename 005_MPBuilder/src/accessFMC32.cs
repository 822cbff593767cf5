using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FTD2XX_NET;

namespace MP_Builder
{
    /// <summary>
    /// FMC32 board data: import of an FMC32 program (.dpg with its pattern data .edt) into a flow,
    /// and the write of a flow into the board's ROM.
    ///
    /// .dpg: one command a line, "[label:] command [; comment]":
    ///   Pn / Sn   pattern n of the .edt (S: the axis is not driven)
    ///   Rr=v      REGr = v          Rr-v   REGr = REGr - v
    ///   J label   jump              Nr,label  jump while REGr is not 0
    ///   Wms       wait (ms)         E1 / E0   excitation on / off
    /// .edt: one pattern a line, "n, pulses, start pps, top pps, up ms, down ms, direction (0 CW,
    ///   1 CCW), speed pattern (PTMODE), operation (OPMODE)"; ';' starts a comment.
    ///
    /// ROM (SPI serial EEPROM, 64-byte pages, behind the board's MPSSE on ADBUS5): addresses 0-31
    /// are the pattern records, one page each (PatDat's 14 words in 34 bytes, high byte first as
    /// the chip takes them, then their sum); from address 32 on, the program area follows byte by
    /// byte: the commands above with jumps as command numbers, each ended by ';', then 0xFF.
    /// </summary>
    public class accessFMC32
    {
        public string FMC32_prog_file = "";
        public string FMC32_data_file = "";
        public string Convert_file = "";
        // RMV, RFL, RFH1, RFH2, RUR, RDR, RMG, RDP, RMD, RUS, RDS, RENV1, RENV2, start command
        public uint[,] PatDat = new uint[32, 14];
        static readonly int[] PatBytes = { 4, 2, 2, 2, 2, 2, 2, 3, 2, 2, 2, 4, 4, 1 };
        const int RecBytes = 34;
        const int ProgMax = 256;

        //=======================================================
        // .dpg/.edt -> .pcl (Convert_file). "" is success, else the error shown.
        public string Convert2MPB(Form1 fm1)
        {
            string err = "";
            try
            {
                Encoding sjis = Encoding.GetEncoding("shift_jis");
                // pattern number -> pulses, start, top, up, down, direction, PTMODE, OPMODE
                Dictionary<int, uint[]> pat = new Dictionary<int, uint[]>();
                string[] lines = File.ReadAllLines(FMC32_data_file, sjis);
                for (int i = 0; i < lines.Length && err == ""; i++)
                {
                    string s = lines[i].Split(';')[0].Trim();
                    if (s == "") continue;
                    string[] f = s.Split(',');
                    uint[] v = new uint[f.Length];
                    if (f.Length != 9 || !f.Select((x, k) => uint.TryParse(x.Trim(), out v[k])).All(b => b) || v[0] > 31)
                        err = Path.GetFileName(FMC32_data_file) + " line " + (i + 1) + ": " + lines[i];
                    else
                        pat[(int)v[0]] = v.Skip(1).ToArray();
                }

                List<string[]> steps = new List<string[]>();      // label, command, comment, line
                HashSet<string> labels = new HashSet<string>();
                string label = "";
                lines = File.ReadAllLines(FMC32_prog_file, sjis);
                for (int i = 0; i < lines.Length && err == ""; i++)
                {
                    int c = lines[i].IndexOf(';');
                    string s = (c < 0 ? lines[i] : lines[i].Substring(0, c)).Trim();
                    c = s.IndexOf(':');
                    if (c >= 0)
                    {
                        label = s.Substring(0, c).Trim();
                        labels.Add(label);
                        s = s.Substring(c + 1).Trim();
                    }
                    if (s == "") continue;
                    c = lines[i].IndexOf(';');
                    steps.Add(new string[] { label, s, c < 0 ? "" : lines[i].Substring(c + 1).Trim(), (i + 1).ToString() });
                    label = "";
                }

                StringBuilder pcl = new StringBuilder();
                pcl.AppendLine("#########################################################");
                pcl.AppendLine("#");
                pcl.AppendLine("#  Motion Pattern Builder   ( for " + fm1.HARD_NAME[fm1.HardNum] + " )");
                pcl.AppendLine("#  Version = " + fm1.Ver);
                pcl.AppendLine("#  " + DateTime.Now.ToString());
                pcl.AppendLine("#");
                pcl.AppendLine("#  ELROVEX Co., Ltd.");
                pcl.AppendLine("#");
                pcl.AppendLine("#########################################################");
                pcl.AppendLine("#");
                pcl.AppendLine("UsePreRegister Hspeed NoStep");
                pcl.AppendLine("Designation of Accel/Decel is Milli second");
                pcl.AppendLine("Slope display/Off");
                for (int n = 0; n < steps.Count && err == ""; n++)
                {
                    string cmd = steps[n][1];
                    string arg = cmd.Substring(1).Trim();
                    string jump = "";
                    int tool;
                    uint[] comm = new uint[4];
                    uint[] p = new uint[8];
                    string[] a = arg.Split(new char[] { '=', '-', ',' }, 2);
                    uint r = 0, v = 0;
                    bool ok = true;
                    switch (char.ToUpper(cmd[0]))
                    {
                        case 'P':
                        case 'S':
                            tool = 3;
                            ok = uint.TryParse(arg, out r) && pat.TryGetValue((int)r, out p);
                            break;
                        case 'R':
                            tool = 0;
                            comm[0] = (uint)(arg.Contains("=") ? 256 : 260);
                            ok = a.Length == 2 && uint.TryParse(a[0], out comm[1]) && uint.TryParse(a[1], out comm[2]) && comm[2] <= 0xFFFF;
                            break;
                        case 'J':
                            tool = 1;
                            comm[0] = 512;
                            ok = labels.Contains(jump = arg);
                            break;
                        case 'N':
                            tool = 1;
                            comm[0] = 517;
                            ok = a.Length == 2 && uint.TryParse(a[0], out comm[1]) && labels.Contains(jump = a[1].Trim());
                            break;
                        case 'W':
                            tool = 2;
                            comm[0] = 768;
                            ok = uint.TryParse(arg, out v);
                            comm[1] = v & 0xFFFF;
                            comm[2] = v >> 16;
                            break;
                        case 'E':
                            tool = 4;
                            comm[0] = (uint)(arg == "1" ? 1035 : 1036);
                            ok = arg == "1" || arg == "0";
                            break;
                        default:
                            tool = -1;
                            ok = false;
                            break;
                    }
                    if (!ok)
                    {
                        err = Path.GetFileName(FMC32_prog_file) + " line " + steps[n][3] + ": " + cmd;
                        break;
                    }
                    pcl.AppendLine("#-----------");
                    pcl.AppendLine("LINE=" + n.ToString("D5"));
                    pcl.AppendLine("# COMM");
                    pcl.AppendLine(string.Join(",", comm));
                    pcl.AppendLine("# LABEL_S / J");
                    pcl.AppendLine(steps[n][0]);
                    pcl.AppendLine(jump);
                    pcl.AppendLine("# ToolSel,PTMODE,cw,OPMODE");
                    pcl.AppendLine(char.ToUpper(cmd[0]) == 'S' ? "S" : "P");
                    for (int j = 0; j < fm1.hPulGen.AxisConts; j++)
                    {
                        pcl.AppendLine(j == 0 ? tool + "," + p[6] + "," + p[5] + "," + p[7] : (char.ToUpper(cmd[0]) == 'S' ? "0" : "1") + ",0,0,0");
                    }
                    pcl.AppendLine("# PCL_SET_D");
                    for (int j = 0; j < fm1.hPulGen.AxisConts; j++)
                    {
                        pcl.AppendLine(j == 0 ? p[0] + "," + p[1] + "," + p[2] + "," + p[3] + "," + p[4] + ",0" : "0,0,0,0,0,0");
                    }
                    pcl.AppendLine("# PCL_REG_D");
                    for (int j = 0; j < fm1.hPulGen.AxisConts; j++)
                    {
                        pcl.AppendLine(string.Join(",", new uint[15]));
                    }
                    pcl.AppendLine("# Comment");
                    pcl.AppendLine(steps[n][2]);
                }
                if (err == "")
                {
                    File.WriteAllText(Convert_file, pcl.ToString(), sjis);
                }
            }
            catch (Exception e)
            {
                err = e.Message;
            }
            if (err != "")
            {
                Form1.CustomMessageBox.Show(fm1, "Conversion failed.\n\n" + err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return err;
        }

        //=======================================================
        // Checks that the flow fits the FMC32, fills PatDat and writes tmp\FMC32\tmp.dat (the
        // pattern records) and tmp.sdc (the program bytes) for SendRomDatas. Returns the number
        // of lines in ErrStr; Mess holds the error, "" when the flow can be written.
        public int CheckFlow4FMC32(Form1 fm1, ref string[] ErrStr, ref string Mess, ref int RecCnt)
        {
            int errs = 0;
            List<string> cmds = new List<string>();
            List<string> jumps = new List<string>();     // jump target label of each command
            Dictionary<string, int> labels = new Dictionary<string, int>();
            RecCnt = 0;
            Mess = "";
            for (int i = 2, flow = 0; i < fm1.FlowChart.RowCount; i++)
            {
                int tag = Convert.ToInt32(fm1.FlowChart[0, i].Tag);
                if (tag < 0 || fm1.ToolSel[tag] < 0) continue;
                flow++;
                if (fm1.LABEL_S[tag] != "") labels[fm1.LABEL_S[tag]] = cmds.Count;
                if (fm1.Ignore[tag]) continue;
                int c0 = fm1.COMM[tag, 0];
                string cmd = null;
                string jump = "";
                if (fm1.ToolSel[tag] == 3 && c0 == 0 && fm1.COMM[tag, 3] == 0)
                {
                    if (RecCnt < 32)
                    {
                        uint[] r = {
                            fm1.PCL_REG_D[tag, 0, fm1.PRMV_s], fm1.PCL_REG_D[tag, 0, fm1.PRFL_s],
                            fm1.PCL_REG_D[tag, 0, fm1.PRFH_s], fm1.PCL_REG_D[tag, 0, fm1.PRFH_s],
                            fm1.PCL_REG_D[tag, 0, fm1.PRUR_s], fm1.PCL_REG_D[tag, 0, fm1.PRDR_s],
                            fm1.PCL_REG_D[tag, 0, fm1.PRMG_s], fm1.PCL_REG_D[tag, 0, fm1.PRDP_s],
                            fm1.PCL_REG_D[tag, 0, fm1.PRMD_s], fm1.PCL_REG_D[tag, 0, fm1.PRUS_s],
                            fm1.PCL_REG_D[tag, 0, fm1.PRDS_s], fm1.hPulGen.c_renv1[0],
                            fm1.hPulGen.c_renv2[0], fm1.PCL_REG_D[tag, 0, fm1.START_s] };
                        for (int k = 0; k < 14; k++) PatDat[RecCnt, k] = r[k];
                    }
                    cmd = (fm1.AxisUse[tag] == 0 ? "S" : "P") + RecCnt++;
                }
                else if (fm1.ToolSel[tag] == 0 && (c0 == 256 || c0 == 260))
                    cmd = "R" + fm1.COMM[tag, 1] + (c0 == 256 ? "=" : "-") + fm1.COMM[tag, 2];
                else if (fm1.ToolSel[tag] == 1 && (c0 == 512 || (c0 == 517 && fm1.COMM[tag, 2] == 0)))
                {
                    cmd = c0 == 512 ? "J" : "N" + fm1.COMM[tag, 1] + ",";
                    jump = fm1.LABEL_J[tag];
                }
                else if (fm1.ToolSel[tag] == 2 && c0 == 768 && fm1.COMM[tag, 2] == 0)
                    cmd = "W" + fm1.COMM[tag, 1];
                else if (fm1.ToolSel[tag] == 4 && (c0 == 1035 || c0 == 1036))
                    cmd = c0 == 1035 ? "E1" : "E0";
                if (cmd == null)
                {
                    if (errs < ErrStr.Length)
                        ErrStr[errs++] = "Flow " + flow + " : not available on FMC32" + (!string.IsNullOrEmpty(fm1.Comnt[tag]) ? " (" + fm1.Comnt[tag] + ")" : "");
                    continue;
                }
                cmds.Add(cmd);
                jumps.Add(jump);
            }
            List<byte> prog = new List<byte>();
            for (int n = 0; n < cmds.Count; n++)
            {
                if (jumps[n] != "")
                {
                    if (!labels.ContainsKey(jumps[n]))
                    {
                        if (errs < ErrStr.Length) ErrStr[errs++] = "Label not found : " + jumps[n];
                        continue;
                    }
                    cmds[n] += labels[jumps[n]];
                }
                prog.AddRange(Encoding.ASCII.GetBytes(cmds[n] + ";"));
            }
            prog.Add(0xFF);
            if (errs > 0)
                Mess = "This flow can not be written to the FMC32.";
            else if (RecCnt > 32)
                Mess = "Too many patterns for the FMC32 (" + RecCnt + " / 32).";
            else if (prog.Count > ProgMax)
                Mess = "The program is too long for the FMC32 (" + prog.Count + " / " + ProgMax + " bytes).";
            if (Mess != "") return errs;

            string dir = fm1.CurDir + "\\tmp\\FMC32";
            Directory.CreateDirectory(dir);
            using (StreamWriter sw = new StreamWriter(dir + "\\tmp.dat", false, Encoding.GetEncoding("shift_jis")))
            {
                for (int n = 0; n < RecCnt; n++)
                {
                    sw.WriteLine("#P=" + n.ToString("d02"));
                    for (int k = 0; k < 14; k++)
                        for (int b = 0; b < PatBytes[k]; b++)
                            sw.WriteLine(((PatDat[n, k] >> (8 * (PatBytes[k] - 1 - b))) & 0xFF).ToString());
                }
            }
            using (StreamWriter sw = new StreamWriter(dir + "\\tmp.sdc", false, Encoding.GetEncoding("shift_jis")))
            {
                foreach (byte b in prog) sw.WriteLine(b.ToString("X02"));
            }
            return 0;
        }

        //=======================================================
        // Writes the records of DataFile and the program of its .sdc into the ROM. 0 is success;
        // -1/-2 the first write enable / ready, -11/-12 (records) and -21/-22 (program) write
        // enable not set / ready not back, 100 + n record n not sent, -3 program not sent.
        public int SendRomDatas(Form1 fm1, string DataFile, int RecCnt)
        {
            byte[] rx = new byte[8];
            if (Transfer(fm1, new byte[] { 0x06 }, ref rx) != 0) return -1;
            if (WaitReady(fm1) != 0) return -2;

            string[] dat = File.ReadAllLines(DataFile).Where(l => !l.StartsWith("#")).ToArray();
            for (int n = 0; n < RecCnt; n++)
            {
                byte[] rec = new byte[RecBytes + 1];
                for (int b = 0; b < RecBytes; b++)
                {
                    rec[b] = byte.Parse(dat[n * RecBytes + b]);
                    rec[RecBytes] += rec[b];
                }
                int r = WritePage(fm1, RomAddress(n), rec);
                if (r != 0) return r == -3 ? 100 + n : r - 10;
            }
            byte[] prog = File.ReadAllLines(Path.ChangeExtension(DataFile, "sdc")).Select(l => Convert.ToByte(l, 16)).ToArray();
            for (int k = 0; k < prog.Length; k += 32)
            {
                int r = WritePage(fm1, RomAddress(32 + k), prog.Skip(k).Take(32).ToArray());
                if (r != 0) return r == -3 ? -3 : r - 20;
            }
            return 0;
        }

        //=======================================================
        // Reads Len bytes at ROM address Adr (see the class comment) into Buf. 0 is success.
        public int ReadFromRom(Form1 fm1, ushort Adr, int Len, ref byte[] Buf)
        {
            int a = RomAddress(Adr);
            byte[] tx = new byte[Len + 3];
            tx[0] = 0x03;
            tx[1] = (byte)(a >> 8);
            tx[2] = (byte)a;
            byte[] rx = new byte[Len + 3];
            if (Transfer(fm1, tx, ref rx) != 0) return -1;
            Array.Copy(rx, 3, Buf, 0, Len);
            return 0;
        }

        public bool ContentsEqual(string File1, string File2)
        {
            return File.Exists(File1) && File.Exists(File2) && File.ReadAllBytes(File1).SequenceEqual(File.ReadAllBytes(File2));
        }

        private int RomAddress(int Adr)
        {
            return Adr < 32 ? Adr * 64 : 2048 + Adr - 32;
        }

        // Write enable, check that it took (status bit 1), write, wait for ready (status bit 0).
        // -1 write enable not set, -2 not ready again, -3 transfer failed.
        private int WritePage(Form1 fm1, int adr, byte[] data)
        {
            byte[] rx = new byte[data.Length + 3];
            if (Transfer(fm1, new byte[] { 0x06 }, ref rx) != 0) return -3;
            if (Transfer(fm1, new byte[] { 0x05, 0 }, ref rx) != 0) return -3;
            if ((rx[1] & 0x02) == 0) return -1;
            byte[] tx = new byte[data.Length + 3];
            tx[0] = 0x02;
            tx[1] = (byte)(adr >> 8);
            tx[2] = (byte)adr;
            data.CopyTo(tx, 3);
            if (Transfer(fm1, tx, ref rx) != 0) return -3;
            return WaitReady(fm1) == 0 ? 0 : -2;
        }

        private int WaitReady(Form1 fm1)
        {
            byte[] rx = new byte[2];
            for (int i = 0; i < 100; i++)
            {
                if (Transfer(fm1, new byte[] { 0x05, 0 }, ref rx) != 0) return -1;
                if ((rx[1] & 0x01) == 0) return 0;
                Thread.Sleep(1);
            }
            return -1;
        }

        // One SPI transfer with the ROM: its chip select (ADBUS5, an output here) high then low,
        // the bytes clocked out while as many are clocked in (MPSSE 0x31), chip select high.
        private int Transfer(Form1 fm1, byte[] tx, ref byte[] rx)
        {
            byte[] buf = new byte[tx.Length + 13];
            int i = 0;
            buf[i++] = 0x80; buf[i++] = 0x38; buf[i++] = 0x3B;
            buf[i++] = 0x80; buf[i++] = 0x18; buf[i++] = 0x3B;
            buf[i++] = 0x31; buf[i++] = (byte)(tx.Length - 1); buf[i++] = (byte)((tx.Length - 1) >> 8);
            tx.CopyTo(buf, i);
            i += tx.Length;
            buf[i++] = 0x80; buf[i++] = 0x38; buf[i++] = 0x3B;
            buf[i++] = 0x87;
            if (fm1.hFTDI.LSI_Write(buf, i) != FTDI.FT_STATUS.FT_OK) return -1;
            uint cnt = (uint)tx.Length;
            return fm1.hFTDI.LSI_Read_first(ref rx, ref cnt) == FTDI.FT_STATUS.FT_OK ? 0 : -1;
        }
    }
}
