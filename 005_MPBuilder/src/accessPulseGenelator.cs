using System;
using System.IO;
using FTD2XX_NET;

namespace MP_Builder
{
    /// <summary>
    /// Base of the board drivers (Form1.hPulGen) and itself the driver of the PCL61x5 family
    /// (PCL6115, PCL6125, PCL6145). BusType 100 selects the board CPU's framed UART/BLE protocol;
    /// any other value sends SPI frames through the FTDI chip's MPSSE engine, as PCL6125_EB does:
    /// [Ds &lt;&lt; 6 | kind &lt;&lt; 4 | axis bits][code][data, high byte first], kind 0 being a
    /// register or a command and kind 1 the status. Register writes use the codes 0x80-0xBF, reads
    /// the same code + 0x40, and codes below 0x80 are commands. The register tables are indexed so
    /// that table index t is also column t of the hardware-setting rows (RegDat) of the ini files.
    /// </summary>
    public class accessPulseGenelator
    {
        public const int CONTS = 4;
        const int MAX_BUFF = 4096;
        const int FRAME = 6;            // bytes of one SPI register frame: control, code, 4 data

        // Columns of the UART siblings' register rows.
        protected const int c_prmv_COMMAND = 0;
        protected const int c_prfl_COMMAND = 1;
        protected const int c_prfh_COMMAND = 2;
        protected const int c_prur_COMMAND = 3;
        protected const int c_prdr_COMMAND = 4;
        protected const int c_prmg_COMMAND = 5;
        protected const int c_prdp_COMMAND = 6;
        protected const int c_prmd_COMMAND = 7;
        protected const int c_renv1_COMMAND = 11;
        protected const int c_renv2_COMMAND = 12;

        // PCL61x5 commands.
        protected const byte CMD_STOP = 0x49;
        protected const byte CMD_STAFL = 0x50;      // start at FL; 0x51 at FH, 0x52 FL->FH, 0x53 with ramp down

        public Form1 fm1;
        public byte[] PileUpBuffer = new byte[MAX_BUFF];
        public int index = 0;
        public byte[] ReadBuffer = new byte[MAX_BUFF];

        public int AxisConts = 4;
        public int SelAxis = 0;
        public int BusType = 0;
        public int InitAxis = 0;
        public int PortConts = 4;
        public int DefaultCnt = 10;
        public int MaxRegs = 22;
        public int Ds = 0;
        public int TstW = 0;
        public int s_MaxComm = 16;
        public int s_NumberOfRegTypes = 19;
        public int s_NumberOfSetRegs = 18;
        public string DeviceType = "";
        public bool UseSAccel = true;
        public bool hCounter = false;
        public StreamWriter TstWriter;

        public int[] RegW = new int[64];
        public int[] RegR = new int[64];
        public int[] ReadF = new int[64];
        public string[] RegName = new string[64];
        public int[] CT = new int[14];
        public int[] SendByte = new int[16];
        public uint[,] REGD = new uint[4, 64];

        public uint[] MSTS = new uint[4];
        public uint[] SSTS = new uint[4];
        public int[] Counter = new int[4];
        public int[] port = new int[4];
        public bool[] Prmd_def = new bool[] { true, true, true, true };
        public int[] SelSig = new int[4];
        public int[] SigLebel = new int[4];
        public string[] AxisN = new string[] { "X", "Y", "Z", "U" };

        public uint[] c_renv1 = new uint[4], c_renv2 = new uint[4], c_prmv = new uint[4], c_prfl = new uint[4];
        public uint[] c_prfh = new uint[4], c_prur = new uint[4], c_prdr = new uint[4], c_prmg = new uint[4];
        public uint[] c_prdp = new uint[4], c_prmd = new uint[4], c_rirq = new uint[4], c_comm = new uint[4];
        public uint[] c_prus = new uint[4], c_prds = new uint[4], c_pulse = new uint[4];
        public uint[] c_TopSpeed = new uint[4], c_StartSpeed = new uint[4], c_UpSec = new uint[4], c_DownSec = new uint[4];
        public uint[,] c_scom, c_ucom, c_scomDef;
        public int[] scomCnt = new int[4], ucomCnt = new int[4], scomCntDef = new int[4];
        public uint s_prmv = 0, s_prfl = 100, s_prfh = 1000, s_prur = 1000, s_prdr = 0, s_prmg = 299;
        public uint s_prdp = 0, s_prmd = 0x41, s_renv1 = 0, s_renv2 = 0, s_rirq = 0;

        public string[,] SignalReName = new string[4, 8];
        public string[,] SignalType = new string[4, 8];

        /// <summary>Every hardware-setting column of each axis (RegDat), by table index.</summary>
        protected uint[,] c_set = new uint[4, 64];
        /// <summary>Table indexes of the status, port, counter and pulse registers.</summary>
        protected int StatusReg = 19, PortReg = 20, CounterReg = 18, PlsReg = 21;
        /// <summary>Largest speed register value and pulse count; SharedRate: one rate register for up and down.</summary>
        protected uint MaxSpeedReg = 65535, MaxPulse = 134217727;
        protected bool SharedRate = false;

        public accessPulseGenelator()
        {
            c_scom = new uint[4, s_MaxComm];
            c_ucom = new uint[4, s_MaxComm];
            c_scomDef = new uint[4, s_MaxComm];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    SignalReName[i, j] = "";
                    SignalType[i, j] = (j < PortConts) ? "P" + j : "";
                }
            }
            PCL61x5_Tables();
        }

        public accessPulseGenelator(Form1 f) : this()
        {
            fm1 = f;
        }

        /// <summary>
        /// The PCL61x5 register set: the 18 setting registers in the order of the ini files (RMV to
        /// RDS, then RENV1-7 and RIRQ), then the counter, status, port and pulse registers.
        /// </summary>
        void PCL61x5_Tables()
        {
            DeviceType = "PCL61x5";
            UseSAccel = true;
            MaxRegs = 22;
            s_NumberOfRegTypes = 19;
            s_NumberOfSetRegs = 18;
            DefaultCnt = 10;
            string[] names = { "RMV", "RFL", "RFH", "RUR", "RDR", "RMG", "RDP", "RMD", "RUS", "RDS",
                               "RENV1", "RENV2", "RENV3", "RENV4", "RENV5", "RENV6", "RENV7", "RIRQ",
                               "RCUN1", "RSTS", "RIOP", "RPLS" };
            int[] codes = { 0x80, 0x81, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87, 0x89, 0x8A,
                            0x9C, 0x9D, 0x9E, 0x9F, 0xA0, 0xA1, 0xA2, 0xA8, 0xA3, 0xB1, 0xB2, 0xB4 };
            SetTable(names, codes, 19);
            // CT: pattern slot -> table index (RMV, RFL, RFH, RUR, RDR, RMG, RDP, RMD, -, RUS, RDS, RENV1, RENV2, -)
            int[] ct = { 0, 1, 2, 3, 4, 5, 6, 7, -1, 8, 9, 10, 11, -1 };
            Array.Copy(ct, CT, 14);
            StatusReg = 19; PortReg = 20; CounterReg = 18; PlsReg = 21;
            MaxSpeedReg = 65535;
            MaxPulse = 134217727;
            SharedRate = false;
            for (int i = 0; i < 4; i++)
            {
                c_prmg[i] = 299;
                c_prmd[i] = 0x41;
                c_comm[i] = CMD_STAFL + 3u;
                c_set[i, CT[5]] = c_prmg[i];
                c_set[i, CT[7]] = c_prmd[i];
            }
        }

        /// <summary>
        /// Fills RegName, RegW, RegR, ReadF and SendByte. Registers from readOnlyFrom on are read
        /// only (RegW 0). Write codes are 0x80 and up; the read code is the write code with bit 6.
        /// </summary>
        protected void SetTable(string[] names, int[] codes, int readOnlyFrom)
        {
            for (int i = 0; i < names.Length; i++)
            {
                RegName[i] = names[i];
                RegR[i] = codes[i] | 0x40;
                RegW[i] = (i < readOnlyFrom) ? codes[i] : 0;
                ReadF[i] = (RegW[i] == 0) ? 2 : 1;
            }
            for (int i = 0; i < SendByte.Length; i++)
            {
                SendByte[i] = 4;
            }
        }

        public virtual void SetInitial_datas()
        {
            PCL61x5_Tables();
        }

        //==========================================================================
        //  Frames
        //==========================================================================

        /// <summary>
        /// Sums for the UART frame: the piled bytes move up by one behind a length byte (frame
        /// length - 1), then the sum of the even-index bytes and the sum of the odd-index bytes
        /// follow. SendCnt becomes the frame length.
        /// </summary>
        protected void SetCheckSum(ref int SendCnt)
        {
            byte sumEven = 0, sumOdd = 0;
            Array.Copy(PileUpBuffer, 0, PileUpBuffer, 1, SendCnt);
            SendCnt++;
            PileUpBuffer[0] = (byte)((SendCnt + 1) & 0xFF);
            for (int i = 0; i < SendCnt; i++)
            {
                if ((i % 2) == 0) sumEven += PileUpBuffer[i]; else sumOdd += PileUpBuffer[i];
            }
            PileUpBuffer[SendCnt++] = sumEven;
            PileUpBuffer[SendCnt++] = sumOdd;
        }

        /// <summary>One SPI frame (chip select low ... high); data goes high byte first, dataBytes of it.</summary>
        void SPI_Frame(int sel, byte comm, uint data, int dataBytes, bool read)
        {
            PileUpBuffer[index++] = 0x80;               // chip select low
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x1B;
            PileUpBuffer[index++] = (byte)(read ? 0x35 : 0x11);
            PileUpBuffer[index++] = (byte)(dataBytes + 1);
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = (byte)(sel | (Ds << 6));
            PileUpBuffer[index++] = comm;
            for (int i = dataBytes - 1; i >= 0; i--)
            {
                PileUpBuffer[index++] = (byte)(data >> (8 * i));
            }
            PileUpBuffer[index++] = 0x80;               // chip select high
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x1B;
        }

        public virtual void Write_REG_PileUp(uint RegD, byte Jsc, byte comm)
        {
            if (BusType != 100)
            {
                SPI_Frame(Jsc & 0x0F, comm, RegD, 4, false);
            }
            else
            {
                PileUpBuffer[index++] = 0x12;           // register write, low byte first
                PileUpBuffer[index++] = (byte)((Ds << 6) | (Jsc & 0x0F));
                PileUpBuffer[index++] = comm;
                for (int i = 0; i < 4; i++) PileUpBuffer[index++] = (byte)(RegD >> (8 * i));
            }
        }

        public virtual void Write_COM_PileUp(byte Jsc, byte comm)
        {
            if (BusType != 100)
            {
                SPI_Frame(Jsc & 0x0F, comm, 0, 0, false);
            }
            else
            {
                PileUpBuffer[index++] = 0x11;
                PileUpBuffer[index++] = (byte)((Ds << 6) | (Jsc & 0x0F));
                PileUpBuffer[index++] = comm;
            }
        }

        /// <summary>Reads register comm of every axis: SPI 6 bytes an axis, UART [0x02][4 bytes an axis].</summary>
        public virtual void Read_REG_PileUp(int comm)
        {
            if (BusType != 100)
            {
                for (int a = 0; a < AxisConts; a++) SPI_Frame(1 << a, (byte)comm, 0, 4, true);
                PileUpBuffer[index++] = 0x87;           // send the answers at once
            }
            else
            {
                PileUpBuffer[index++] = 0x02;
                PileUpBuffer[index++] = (byte)(0x0F | (Ds << 6));
                PileUpBuffer[index++] = (byte)comm;
            }
        }

        public virtual void Read_Status_PileUp()
        {
            if (BusType != 100)
            {
                for (int a = 0; a < AxisConts; a++) SPI_Frame(0x10 | (1 << a), 0x00, 0, 4, true);
                PileUpBuffer[index++] = 0x87;
            }
            else
            {
                PileUpBuffer[index++] = 0x01;           // answer: [0x01][2 bytes an axis]
                PileUpBuffer[index++] = (byte)(0x0F | (Ds << 6));
            }
        }

        public virtual void Read_Port_PileUp()
        {
            if (BusType != 100)
            {
                Read_REG_PileUp(RegR[PortReg]);
            }
            else
            {
                PileUpBuffer[index++] = 0x03;           // answer: [0x03][1 byte an axis]
                PileUpBuffer[index++] = (byte)(0x0F | (Ds << 6));
            }
        }

        /// <summary>Value of axis a in a register answer that starts at ofset.</summary>
        uint RegAnswer(int ofset, int a)
        {
            int p = (BusType != 100) ? ofset + a * FRAME + 2 : ofset + a * 4;
            if (BusType != 100)
                return (uint)((ReadBuffer[p] << 24) | (ReadBuffer[p + 1] << 16) | (ReadBuffer[p + 2] << 8) | ReadBuffer[p + 3]);
            return (uint)(ReadBuffer[p] | (ReadBuffer[p + 1] << 8) | (ReadBuffer[p + 2] << 16) | (ReadBuffer[p + 3] << 24));
        }

        public virtual void PickUpStatus(int ofset)
        {
            for (int a = 0; a < AxisConts; a++)
            {
                MSTS[a] = (BusType != 100) ? RegAnswer(ofset, a)
                    : (uint)(ReadBuffer[ofset + a * 2] | (ReadBuffer[ofset + a * 2 + 1] << 8));
            }
        }

        /// <summary>SpiOfset: start of the SPI port answer; I2cOfset: start of the UART port bytes.</summary>
        public virtual void PickUpPort(int SpiOfset, int I2cOfset)
        {
            for (int a = 0; a < AxisConts; a++)
            {
                port[a] = (BusType != 100) ? (int)(RegAnswer(SpiOfset, a) & 0xFF) : ReadBuffer[I2cOfset + a];
            }
        }

        public virtual void PickUpRegdat(int TargetReg, int ofset)
        {
            for (int a = 0; a < AxisConts; a++)
            {
                REGD[a, TargetReg] = RegAnswer(ofset, a);
            }
        }

        //==========================================================================
        //  Transfer
        //==========================================================================

        public virtual FTDI.FT_STATUS SendUsb()
        {
            FTDI.FT_STATUS fts = FTDI.FT_STATUS.FT_OK;
            if (BusType != 100)
            {
                if (index > 0)
                {
                    fts = fm1.hFTDI.LSI_Write(PileUpBuffer, index);
                }
                index = 0;
                return fts;
            }

            // UART: one framed request, one answer; 0xFC asks to send again (3 tries), 0xFD is an error.
            int retry = 0;
            uint cnt = 0;
            SetCheckSum(ref index);
            while (true)
            {
                if (fm1.BLE_Stage == 0)
                {
                    fts = fm1.hFTDI.LSI_Write(PileUpBuffer, index);
                    if (fts == FTDI.FT_STATUS.FT_OK) fts = fm1.hFTDI.LSI_Read(ref ReadBuffer, ref cnt);
                }
                else if (fm1.BLE_Stage == 11)
                {
                    clsBLE.SendBLE(fm1, index);
                    fts = ReadBle();
                    if (fts != FTDI.FT_STATUS.FT_OK) return fts;
                }
                else
                {
                    fts = FTDI.FT_STATUS.FT_OTHER_ERROR;
                    retry = 3;
                }
                if (ReadBuffer[1] == 0xFC || fts != FTDI.FT_STATUS.FT_OK)
                {
                    if (++retry < 3) continue;
                    fts = FTDI.FT_STATUS.FT_INVALID_PARAMETER;
                }
                else if (ReadBuffer[1] == 0xFD)
                {
                    fts = FTDI.FT_STATUS.FT_OTHER_ERROR;
                }
                break;
            }
            index = 0;
            return fts;
        }

        /// <summary>Collects BLE notifications until the answer's own length (byte 0) has come.</summary>
        FTDI.FT_STATUS ReadBle()
        {
            int got = 0;
            while (true)
            {
                while (clsBLE.TXcnt == 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (!clsBLE.isBleFind) return FTDI.FT_STATUS.FT_OTHER_ERROR;
                }
                for (; got < clsBLE.TXcnt; got++) ReadBuffer[got] = clsBLE.TXdata[got];
                if (ReadBuffer[0] <= got - 1) return FTDI.FT_STATUS.FT_OK;
                clsBLE.TXcnt = 0;
            }
        }

        /// <summary>SPI: the answer to the frames sent. UART: SendUsb has already read it.</summary>
        public virtual FTDI.FT_STATUS ReadUsb(ref byte[] ReadBuffer, ref uint numBytesRead)
        {
            if (BusType == 100)
            {
                numBytesRead = (uint)ReadBuffer[0] + 1;
                return FTDI.FT_STATUS.FT_OK;
            }
            return fm1.hFTDI.LSI_Read(ref ReadBuffer, ref numBytesRead);
        }

        FTDI.FT_STATUS Transfer()
        {
            uint cnt = 0;
            FTDI.FT_STATUS fts = SendUsb();
            if (fts == FTDI.FT_STATUS.FT_OK) fts = ReadUsb(ref ReadBuffer, ref cnt);
            return fts;
        }

        public virtual FTDI.FT_STATUS Write_COM(byte Jsc, byte comm)
        {
            index = 0;
            Write_COM_PileUp(Jsc, comm);
            return SendUsb();
        }

        public virtual FTDI.FT_STATUS Read_REG(int TargetReg)
        {
            index = 0;
            Read_REG_PileUp(RegR[TargetReg]);
            FTDI.FT_STATUS fts = Transfer();
            if (fts == FTDI.FT_STATUS.FT_OK) PickUpRegdat(TargetReg, (BusType != 100) ? 0 : 2);
            return fts;
        }

        /// <summary>Status and port in one transfer.</summary>
        public virtual FTDI.FT_STATUS Read_STATUS()
        {
            index = 0;
            Read_Status_PileUp();
            Read_Port_PileUp();
            FTDI.FT_STATUS fts = Transfer();
            if (fts == FTDI.FT_STATUS.FT_OK)
            {
                PickUpStatus((BusType != 100) ? 0 : 2);
                PickUpPort(AxisConts * FRAME, 11);
            }
            return fts;
        }

        public virtual FTDI.FT_STATUS Read_STATUS_first()
        {
            return Read_STATUS();
        }

        public virtual FTDI.FT_STATUS ReadPort()
        {
            index = 0;
            Read_Port_PileUp();
            FTDI.FT_STATUS fts = Transfer();
            if (fts == FTDI.FT_STATUS.FT_OK) PickUpPort(0, 2);
            return fts;
        }

        /// <summary>Pulses left (PlsReg); a chip without that register reads its status instead.</summary>
        public virtual FTDI.FT_STATUS ReadRpls()
        {
            return (PlsReg >= 0) ? Read_REG(PlsReg) : Read_STATUS();
        }

        /// <summary>SPI: pulses the reset line (bit 4) low for 1 ms. The UART board has none.</summary>
        public virtual FTDI.FT_STATUS ResetSignal()
        {
            if (BusType == 100) return FTDI.FT_STATUS.FT_OTHER_ERROR;
            index = 0;
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x08;
            PileUpBuffer[index++] = 0x1B;
            FTDI.FT_STATUS fts = SendUsb();
            System.Threading.Thread.Sleep(1);
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x1B;
            if (fts == FTDI.FT_STATUS.FT_OK) fts = SendUsb();
            index = 0;
            return fts;
        }

        //==========================================================================
        //  Board check
        //==========================================================================

        /// <summary>
        /// UART: 0xF0 0x41 asks the board CPU for its version (answer bytes 2-3), its devices
        /// (byte 4, a bit each) and its type code (byte 5), which is returned; 0xFF when no answer
        /// came, 0xFFFF when the answer was too short.
        /// </summary>
        public virtual int CheckHardType()
        {
            int ret = 0xFF;
            index = 0;
            if (fm1.BLE_Stage == 0) fm1.AllReadUsb();
            PileUpBuffer[index++] = 0xF0;
            PileUpBuffer[index++] = 0x41;
            if (SendUsb() == FTDI.FT_STATUS.FT_OK)
            {
                // The answer's length is its byte 0 + 1, over USB and BLE alike.
                if (ReadBuffer[0] + 1 >= 6)
                {
                    fm1.CpuVer = (ushort)(ReadBuffer[2] * 256 + ReadBuffer[3]);
                    int first = -1;
                    for (int i = 0; i < 4; i++)
                    {
                        fm1.UseDevNo[i] = (ReadBuffer[4] & (1 << i)) != 0;
                        if (fm1.UseDevNo[i] && first < 0) first = i;
                    }
                    if (first >= 0)
                    {
                        fm1.cb_DevSelNum.SelectedIndex = first;
                        fm1.CheckConected(false);
                    }
                    ret = ReadBuffer[5];
                }
                else
                {
                    ret = 0xFFFF;
                }
            }
            return ret;
        }

        /// <summary>
        /// Looks for the devices 0-3: writes 0x12345678 to RMV of axis X, reads it back and
        /// clears it. Every device that gives it back is in use; the first becomes the selection.
        /// FT_OTHER_ERROR when none answers.
        /// </summary>
        public virtual void CheckHard(ref FTDI.FT_STATUS fts)
        {
            int orgDs = Ds;
            int found = -1;
            int rmv = CT[0];
            fm1.CheckConected(true);
            for (Ds = 0; Ds < 4; Ds++)
            {
                fm1.UseDevNo[Ds] = false;
                index = 0;
                Write_REG_PileUp(0x12345678 & MaxPulse, 0x01, (byte)RegW[rmv]);
                fts = SendUsb();
                if (BusType != 100) fm1.AllReadUsb();
                if (fts == FTDI.FT_STATUS.FT_OK) fts = Read_REG(rmv);
                if (fts == FTDI.FT_STATUS.FT_OK && REGD[0, rmv] == (0x12345678 & MaxPulse))
                {
                    index = 0;
                    Write_REG_PileUp(0, 0x01, (byte)RegW[rmv]);
                    fts = SendUsb();
                    fm1.UseDevNo[Ds] = true;
                    if (found < 0) found = Ds;
                }
            }
            Ds = orgDs;
            fm1.SetDevSelNum();
            if (found >= 0)
            {
                fts = FTDI.FT_STATUS.FT_OK;
                fm1.cb_DevSelNum.SelectedIndex = found;
                fm1.CheckConected(false);
            }
            else
            {
                fts = FTDI.FT_STATUS.FT_OTHER_ERROR;
            }
        }

        //==========================================================================
        //  Initial data (the ini file's hardware setting)
        //==========================================================================

        public virtual void InitDatas()
        {
            for (int a = 0; a < AxisConts; a++)
            {
                MSTS[a] = 0;
                SSTS[a] = 0;
                for (int i = 0; i < 40; i++) REGD[a, i] = 0;
            }
        }

        /// <summary>
        /// For each axis in InitAxis: type 0 (Init.HardSet) writes the environment registers
        /// (table indexes DefaultCnt and up) and the start-side commands, any other type the
        /// undo commands. The writes are listed in fm1.MessStr.
        /// </summary>
        public virtual FTDI.FT_STATUS InitPulseGenelator(int type)
        {
            FTDI.FT_STATUS fts = FTDI.FT_STATUS.FT_OK;
            for (int a = 0; a < AxisConts; a++)
            {
                byte bit = (byte)(1 << a);
                if ((InitAxis & bit) == 0) continue;
                index = 0;
                if (type == (int)Init.HardSet)
                {
                    for (int t = DefaultCnt; t < s_NumberOfSetRegs; t++)
                    {
                        if (RegW[t] == 0) continue;
                        Write_REG_PileUp(c_set[a, t], bit, (byte)RegW[t]);
                        Mess("   " + RegName[t] + "_" + AxisN[a] + " = " + c_set[a, t].ToString("X08") + "h");
                    }
                }
                PileUpCommands(a, type == (int)Init.HardSet);
                if (index > 0)
                {
                    fts = SendUsb();
                    if (fts != FTDI.FT_STATUS.FT_OK) break;
                }
            }
            InitDatas();
            return fts;
        }

        void Mess(string s)
        {
            if (!fm1.DoNotHighlight.Checked && fm1.MessCnts < fm1.MessStr.Length)
            {
                fm1.MessStr[fm1.MessCnts++] = s;
            }
        }

        /// <summary>The non-zero start-side (on) or undo-side commands of one axis.</summary>
        void PileUpCommands(int a, bool on)
        {
            int n = on ? scomCnt[a] : ucomCnt[a];
            for (int k = 0; k < n && k < s_MaxComm; k++)
            {
                uint c = on ? c_scom[a, k] : c_ucom[a, k];
                if (c != 0)
                {
                    Write_COM_PileUp((byte)(1 << a), (byte)c);
                    Mess("   COMMAND_" + AxisN[a] + " = " + c.ToString("X02") + "h");
                }
            }
        }

        public virtual FTDI.FT_STATUS UndoPulseGenelator()
        {
            return InitPulseGenelator(1);
        }

        /// <summary>Excitation follows the ini's commands: on sends the start-side ones, off the undo ones.</summary>
        FTDI.FT_STATUS Excitation(int Axis, bool on)
        {
            FTDI.FT_STATUS fts = FTDI.FT_STATUS.FT_OK;
            int mask = (Axis == 0) ? InitAxis : Axis;
            index = 0;
            for (int a = 0; a < AxisConts; a++)
            {
                if ((mask & (1 << a)) != 0) PileUpCommands(a, on);
            }
            if (index > 0) fts = SendUsb();
            return fts;
        }

        public virtual FTDI.FT_STATUS ChangeExcitation_ON(int Axis)
        {
            return Excitation(Axis, true);
        }

        public virtual FTDI.FT_STATUS ChangeExcitation_OFF(int Axis)
        {
            return Excitation(Axis, false);
        }

        /// <summary>
        /// A wait step's excitation change (type Comex.MultipleComSend): com holds four bits an
        /// axis, X in bits 0-3, as the wait's choices: 0 no change, 1 and 3 on, 2 and 4 off (by
        /// the ini's start-side or undo commands, the only excitation control this family has).
        /// As in the PSPC4 classes, com names the axes (not Axis), and they join fm1.InitAxisSub.
        /// The result has, four bits an axis, bit 0 set when the axis has on commands and bit 1
        /// when it has off commands.
        /// </summary>
        public virtual int ChangeExcitation_General(int Axis, ushort com, int type)
        {
            int ret = 0;
            index = 0;
            for (int a = 0; a < AxisConts; a++)
            {
                if (scomCnt[a] > 0) ret |= 1 << (4 * a);
                if (ucomCnt[a] > 0) ret |= 2 << (4 * a);
                int op = (com >> (4 * a)) & 0x0F;
                if (type == (int)Comex.MultipleComSend && op >= 1 && op <= 4)
                {
                    PileUpCommands(a, op % 2 == 1);
                    fm1.InitAxisSub |= 1 << a;
                }
            }
            if (index > 0) SendUsb();
            return ret;
        }

        public virtual bool CheckRegInitialDat(uint[,] RegDat, uint[,] ComDat, int[] ComCnt, uint[,] U_ComDat, int[] U_ComCnt)
        {
            for (int a = 0; a < AxisConts; a++)
            {
                for (int t = 0; t < s_NumberOfSetRegs; t++)
                {
                    if (c_set[a, t] != RegDat[a, t]) return false;
                }
                if (scomCnt[a] != ComCnt[a] || ucomCnt[a] != U_ComCnt[a]) return false;
                for (int k = 0; k < scomCnt[a]; k++)
                {
                    if (c_scom[a, k] != ComDat[a, k]) return false;
                }
                for (int k = 0; k < ucomCnt[a]; k++)
                {
                    if (c_ucom[a, k] != U_ComDat[a, k]) return false;
                }
            }
            return true;
        }

        public virtual void SetRegInitialDat(uint[,] RegDat, uint[,] ComDat, int[] ComCnt, uint[,] U_ComDat, int[] U_ComCnt)
        {
            for (int a = 0; a < AxisConts; a++)
            {
                for (int t = 0; t < s_NumberOfSetRegs; t++) c_set[a, t] = RegDat[a, t];
                c_prmv[a] = Col(a, 0); c_prfl[a] = Col(a, 1); c_prfh[a] = Col(a, 2); c_prur[a] = Col(a, 3);
                c_prdr[a] = Col(a, 4); c_prmg[a] = Col(a, 5); c_prdp[a] = Col(a, 6); c_prmd[a] = Col(a, 7);
                c_prus[a] = Col(a, 9); c_prds[a] = Col(a, 10); c_renv1[a] = Col(a, 11); c_renv2[a] = Col(a, 12);
                c_pulse[a] = c_prmv[a];
                c_StartSpeed[a] = c_prfl[a];
                c_TopSpeed[a] = c_prfh[a];
                // Ramp times in ms, as CulcRegs works them out (linear ramp).
                double span = (c_prfh[a] > c_prfl[a]) ? c_prfh[a] - c_prfl[a] : 0;
                c_UpSec[a] = (uint)(span * (c_prur[a] + 1.0) / 4915.2);
                c_DownSec[a] = (c_prdr[a] == 0) ? c_UpSec[a] : (uint)(span * (c_prdr[a] + 1.0) / 4915.2);
                scomCnt[a] = scomCntDef[a] = Math.Min(ComCnt[a], s_MaxComm);
                ucomCnt[a] = Math.Min(U_ComCnt[a], s_MaxComm);
                for (int k = 0; k < s_MaxComm; k++)
                {
                    c_scom[a, k] = c_scomDef[a, k] = (k < scomCnt[a]) ? ComDat[a, k] : 0;
                    c_ucom[a, k] = (k < ucomCnt[a]) ? U_ComDat[a, k] : 0;
                }
                c_comm[a] = CMD_STAFL + 3u;
            }
        }

        /// <summary>Setting of axis a for pattern slot s (0 when the device has no such register).</summary>
        uint Col(int a, int s)
        {
            return (CT[s] >= 0) ? c_set[a, CT[s]] : 0;
        }

        public virtual void GetRegInitialDat(uint[,] RegDat, uint[,] ComDat, uint[,] U_ComDat)
        {
            for (int a = 0; a < AxisConts; a++)
            {
                for (int t = 0; t < s_NumberOfSetRegs; t++) RegDat[a, t] = c_set[a, t];
                for (int k = 0; k < s_MaxComm; k++)
                {
                    ComDat[a, k] = c_scom[a, k];
                    U_ComDat[a, k] = c_ucom[a, k];
                }
            }
        }

        /// <summary>The hardware setting could not be read: the s_ defaults, and no commands.</summary>
        public virtual void Failed_LoadHardSet(ref uint[,] RegDat, ref uint[,] ComDat, ref uint[,] U_ComDat, ref int[] CCnt, ref int defaultFlag)
        {
            uint[] def = { s_prmv, s_prfl, s_prfh, s_prur, s_prdr, s_prmg, s_prdp, s_prmd, 0, 0, 0, s_renv1, s_renv2 };
            for (int a = 0; a < AxisConts; a++)
            {
                for (int s = 0; s < def.Length; s++)
                {
                    if (CT[s] >= 0) RegDat[a, CT[s]] = def[s];
                }
                for (int k = 0; k < s_MaxComm; k++)
                {
                    c_scomDef[a, k] = c_scom[a, k] = ComDat[a, k] = U_ComDat[a, k] = 0;
                }
                scomCnt[a] = 0;
                CCnt[a] = 0;
            }
            defaultFlag = 0;
        }

        //==========================================================================
        //  Flow steps
        //==========================================================================

        /// <summary>
        /// Picks the start command from the pattern mode: 0 start at FL (0x50), 1 at FH (0x51),
        /// 2 and 3 (linear, S-curve) with ramps (0x53), then works out the registers.
        /// </summary>
        public virtual void SetStartCommand(Form1 f, int SelTag)
        {
            int mode = f.cb_PatMode.SelectedIndex & 0x0F;
            f.PTMODE[SelTag, SelAxis] = mode;
            f.PCL_REG_D[SelTag, SelAxis, f.START_s] = (uint)(CMD_STAFL + Math.Min(mode, 3));
            f.ChangePatternCreationText();
            CulcRegs(f, SelTag);
            f.changeImage_pb1(SelTag, SelAxis);
        }

        /// <summary>
        /// Turns the step's entries for SelAxis (pulses, start and top speed in pps, up and down
        /// time in ms) into register values. Speeds are register x 300 / (RMG + 1) pps; a linear
        /// ramp lasts (RFH - RFL) x (RUR + 1) / 4915.2 ms, an S-curve twice that. The error codes
        /// are those of the ERROR enum; the result shows in the property labels.
        /// </summary>
        public virtual void CulcRegs(Form1 f, int SelTag)
        {
            if (f.ProFlag) return;

            int ax = SelAxis;
            uint top = f.PCL_SET_D[SelTag, ax, f.TOP_SPEED_s];
            uint start = f.PCL_SET_D[SelTag, ax, f.START_SPEED_s];
            uint upMs = f.PCL_SET_D[SelTag, ax, f.UP_mSEC_s];
            uint dwMs = f.PCL_SET_D[SelTag, ax, f.DOWN_mSEC_s];
            uint pulse = f.PCL_SET_D[SelTag, ax, f.PULSE_s];
            int op = f.OPMODE[SelTag, ax];
            int mode = f.PTMODE[SelTag, ax];
            ERROR err = ERROR.NoError;

            // Operation: positioning 0x41, home return 0x10 (limited 0x12), timer 0x47, after a sensor 0x42.
            uint rmd = c_prmd[ax] & 0xFFFFFF80;
            uint[] mods = { 0x41, 0x10, 0x41, 0x41, 0x47, 0x12, 0x12, 0x41, 0x41, 0x41, 0x42, 0x10 };
            rmd |= (op >= 0 && op < mods.Length) ? mods[op] : 0x41u;
            if (f.pulse_cw[SelTag, ax] == 1 && op != 4) rmd |= 0x08;        // [-] direction

            uint fast = Math.Max(top, start);
            uint cof = 0;
            foreach (uint c in new uint[] { 1, 2, 3, 4, 5, 6, 10, 12, 15, 20, 25, 30, 50, 60, 75, 100 })
            {
                if (fast / c <= MaxSpeedReg) { cof = c; break; }
            }
            if (pulse > MaxPulse) err = ERROR.LargePulse;
            else if (top == 0 || start == 0) err = ERROR.NotInput;
            else if (cof == 0) err = ERROR.too_much;
            else if (top <= start && mode > 1) err = ERROR.HperL;
            else if (top > f.LPsel && mode > 0) err = ERROR.LimitOverL;
            else if (start > f.LLsel && mode != 1) err = ERROR.LimitOverH;
            else if (start < cof && op != 1) err = ERROR.LittleSpeed;

            if (err == ERROR.NoError)
            {
                uint prmg = 300 / cof - 1;
                uint fl = start / cof, fh = top / cof;
                double k = (mode == 3) ? 2457.6 : 4915.2;       // rate steps per ms and register unit
                double span = (double)fh - fl;
                uint ur = (mode > 1 && upMs > 0) ? (uint)Math.Max(0, upMs * k / span - 1) : 0;
                uint dr = (mode > 1 && dwMs > 0) ? (uint)Math.Max(0, dwMs * k / span - 1) : 0;
                if (SharedRate) dr = 0;
                double upT = (mode > 1 && upMs > 0) ? span * (ur + 1.0) / k : 0;
                double dwT = (mode > 1 && (dwMs > 0 || SharedRate)) ? span * ((SharedRate ? ur : dr) + 1.0) / k : 0;
                // Pulses of a ramp: the mean of the two speeds over the ramp's time.
                uint upP = (uint)((fh + fl) * cof * upT / 2000.0);
                uint dwP = (uint)((fh + fl) * cof * dwT / 2000.0);
                if (ur > 65535) err = ERROR.too_much1;
                else if (dr > 65535) err = ERROR.too_much2;
                else if ((long)pulse - upP - dwP < 0 && op != 1 && op != 10) err = ERROR.LittlePulse;
                else
                {
                    uint main = pulse - upP - dwP;
                    double freq = ((mode == 0) ? fl : fh) * 300.0 / (prmg + 1.0);
                    f.l_PRMV.Text = main.ToString("d");
                    f.l_UpPulse.Text = (mode > 1) ? upP.ToString("d") : "0";
                    f.l_DwPulse.Text = (mode > 1) ? dwP.ToString("d") : "0";
                    f.l_PRFH.Text = ((int)freq).ToString("d");
                    f.l_PRFL.Text = ((int)(fl * 300.0 / (prmg + 1.0))).ToString("d");
                    f.l_TopTime.Text = ((long)(main / freq * 1000.0)).ToString("d");
                    f.l_UpTime.Text = ((int)upT).ToString("d");
                    f.l_DwTime.Text = ((int)dwT).ToString("d");
                    uint sta = (mode > 1) ? (upMs == 0 ? CMD_STAFL + 2u : CMD_STAFL + 3u) : (uint)(CMD_STAFL + mode);
                    if (mode == 3) rmd |= 0x0400;                   // S-curve
                    f.PCL_REG_D[SelTag, ax, f.PRMV_s] = (op == 1) ? 0 : (op == 6) ? f.AnalysisPositioning + pulse : pulse;
                    f.PCL_REG_D[SelTag, ax, f.PRFL_s] = fl;
                    f.PCL_REG_D[SelTag, ax, f.PRFH_s] = fh;
                    f.PCL_REG_D[SelTag, ax, f.PRUR_s] = ur;
                    f.PCL_REG_D[SelTag, ax, f.PRDR_s] = dr;
                    f.PCL_REG_D[SelTag, ax, f.PRMG_s] = prmg;
                    f.PCL_REG_D[SelTag, ax, f.PRDP_s] = (mode > 1) ? dwP : 0;
                    f.PCL_REG_D[SelTag, ax, f.PRMD_s] = rmd;
                    f.PCL_REG_D[SelTag, ax, f.START_s] = sta;
                }
            }
            f.b_go.Enabled = (err == ERROR.NoError);
            f.SetMessErr((int)err);
            f.ErrorType[SelTag] = (err == ERROR.NoError) ? 0 : (int)err + 1000;
            f.DispRegs(SelTag);
        }

        public virtual uint SetOptionRegDat(int RegNo, uint RegD, bool DefFlag, int SignalFlag, int LebelFlag)
        {
            return RegD;
        }

        /// <summary>
        /// Writes the step's registers to each of its axes, then starts them, axes with the same
        /// start command together. 10 once sent (the state that waits for the stop), else NowFlag.
        /// </summary>
        public virtual int OneSetExecute(Form1 f, int NowFlag, int SelTag, ref int WaitCom)
        {
            int[] start = new int[4];
            index = 0;
            for (int a = 0; a < AxisConts; a++)
            {
                if ((f.AxisUse[SelTag] & (1 << a)) == 0) continue;
                for (int p = 0; p < f.UsePatternMake_s; p++)
                {
                    if (CT[p] < 0 || RegW[CT[p]] == 0) continue;
                    uint v = SetOptionRegDat(p, f.PCL_REG_D[SelTag, a, p], Prmd_def[a], SelSig[a], SigLebel[a]);
                    Write_REG_PileUp(v, (byte)(1 << a), (byte)RegW[CT[p]]);
                }
                int s = (int)(f.PCL_REG_D[SelTag, a, f.START_s] & 0xFF) - CMD_STAFL;
                if (s >= 0 && s < 4) start[s] |= 1 << a;
            }
            FTDI.FT_STATUS fts = SendUsb();
            for (int s = 0; s < 4 && fts == FTDI.FT_STATUS.FT_OK; s++)
            {
                if (start[s] != 0) fts = Write_COM((byte)start[s], (byte)(CMD_STAFL + s));
            }
            WaitCom = 0;
            return (fts == FTDI.FT_STATUS.FT_OK) ? 10 : NowFlag;
        }

        public virtual int OrgOnePulseExe(Form1 f, int NowFlag, int SelTag)
        {
            return 0;
        }

        /// <summary>
        /// One status poll: false while an axis of MoniAxis runs (status bits 0-1). When all have
        /// stopped, PreRegStatus carries the highest count of the monitored axes and the result is
        /// true while it is below 3.
        /// </summary>
        public virtual bool WaitStopMotion(int MoniAxis, int NextMoniAx, bool PreRegUse, ref int PreRegStatus, bool first, int A, int B)
        {
            FTDI.FT_STATUS fts = first ? Read_STATUS_first() : Read_STATUS();
            bool busy = fts != FTDI.FT_STATUS.FT_OK;
            for (int a = 0; a < AxisConts && !busy; a++)
            {
                if ((MoniAxis & (1 << a)) != 0 && (MSTS[a] & 0x03) != 0) busy = true;
            }
            if (busy) PreRegStatus = 0;
            bool ret = !busy && PreRegStatus < 3;
            if (TstW == 1 && TstWriter != null)
            {
                TstWriter.WriteLine(MSTS[0].ToString("X4") + "h  " + MSTS[1].ToString("X4") + "h  Axis: " + Convert.ToString(MoniAxis, 2)
                    + "  PreRegStatus= " + PreRegStatus + "  Tag= " + A + "  " + B + (ret ? "  : OK" : "  : xxxxxx"));
            }
            return ret;
        }

        /// <summary>Stops every axis at once; 10 when sent (wait for the stop), else NowFlag.</summary>
        public virtual int StopCommand(int NowFlag)
        {
            return (Write_COM(0x0F, CMD_STOP) == FTDI.FT_STATUS.FT_OK) ? 10 : NowFlag;
        }

        public virtual void Comm_Exec(Form1 fm1, byte Comm, byte Jsc)
        {
            if (Write_COM(Jsc, Comm) == FTDI.FT_STATUS.FT_OK)
            {
                fm1.TimerFlag = 0;
            }
        }

        public virtual void MultiCommand(Form1 fm1, int commA)
        {
            fm1.TimerFlag = 0;
        }

        /// <summary>
        /// Form5's requests in fm1.TimerFlag: 3000-3009 clear the counter of axis n; 3010-3019
        /// move the axes of InchingAx[n] by the step at the speed given (3015 and up: the other
        /// direction) and wait for them to stop; 3020 reads all counters.
        /// </summary>
        public virtual void Inching(Form1 fm1, Form5 hCounterForm)
        {
            int flag = fm1.TimerFlag;
            int rcun = CounterReg;
            if (flag < (int)Init.InitialExe)
            {
                int n = flag - (int)Init.Counter0;
                index = 0;
                Write_REG_PileUp(0, (byte)(1 << n), (byte)RegW[rcun]);
                if (SendUsb() == FTDI.FT_STATUS.FT_OK && n >= 0 && n < 4)
                {
                    Counter[n] = 0;
                    if (hCounter) fm1.DispCounter(n);
                }
            }
            else if (flag < 3020)
            {
                int n = flag - (int)Init.Counter0s;
                uint dir = 0;
                if (n >= 5)
                {
                    n -= 5;
                    dir = 0x08;
                }
                if (n >= 0 && n < 4)
                {
                    fm1.bt_start.Enabled = false;
                    byte axes = (byte)fm1.hCounter.InchingAx[n];
                    uint speed = uint.Parse(hCounterForm.t_speed[n].Text);
                    uint step = uint.Parse(hCounterForm.t_step[n].Text);
                    uint cof = Math.Max(1, (speed + MaxSpeedReg - 1) / MaxSpeedReg);
                    ChangeExcitation_ON(axes);
                    index = 0;
                    Write_REG_PileUp(step, axes, (byte)RegW[CT[0]]);
                    Write_REG_PileUp(speed / cof, axes, (byte)RegW[CT[1]]);
                    Write_REG_PileUp(300 / cof - 1, axes, (byte)RegW[CT[5]]);
                    Write_REG_PileUp(0x41 | dir, axes, (byte)RegW[CT[7]]);
                    Write_COM_PileUp(axes, CMD_STAFL);
                    if (SendUsb() == FTDI.FT_STATUS.FT_OK)
                    {
                        while (Moving(axes))
                        {
                            ReadCounters(axes, hCounterForm);
                            fm1.CheckWindowsEvent();
                        }
                    }
                    ReadCounters(axes, hCounterForm);
                    ChangeExcitation_OFF(axes);
                    fm1.bt_start.Enabled = true;
                }
            }
            else if (flag == 3020)
            {
                ReadCounters(0x0F, hCounterForm);
            }
            fm1.TimerFlag = 0;
        }

        void ReadCounters(int axes, Form5 hCounterForm)
        {
            if (Read_REG(CounterReg) != FTDI.FT_STATUS.FT_OK) return;
            for (int a = 0; a < AxisConts; a++)
            {
                if ((axes & (1 << a)) == 0) continue;
                Counter[a] = (int)REGD[a, CounterReg];
                if (hCounter) fm1.DispCounter(a);
            }
        }

        /// <summary>F6 inching of axis Inchi (10 and up: the other direction): one pulse at 100 pps, waited for until it stops.</summary>
        public virtual void Inching_F6(Form1 fm1, int Inchi)
        {
            fm1.TimerFlag = 0;
            uint dir = 0;
            if (Inchi >= 10)
            {
                dir = 0x08;
                Inchi -= 10;
            }
            if (Inchi < 0 || Inchi >= AxisConts) return;
            byte bit = (byte)(1 << Inchi);
            index = 0;
            Write_REG_PileUp(1, bit, (byte)RegW[CT[0]]);
            Write_REG_PileUp(100, bit, (byte)RegW[CT[1]]);
            Write_REG_PileUp(299, bit, (byte)RegW[CT[5]]);
            Write_REG_PileUp(0x41 | dir, bit, (byte)RegW[CT[7]]);   // positioning
            Write_COM_PileUp(bit, CMD_STAFL);
            if (SendUsb() != FTDI.FT_STATUS.FT_OK) return;
            while (Moving(bit))
            {
                fm1.CheckWindowsEvent();
            }
        }

        /// <summary>true while an axis of the mask runs (status bits 0-1); false once stopped or when the read fails.</summary>
        bool Moving(int axes)
        {
            if (Read_STATUS() != FTDI.FT_STATUS.FT_OK) return false;
            for (int a = 0; a < AxisConts; a++)
            {
                if ((axes & (1 << a)) != 0 && (MSTS[a] & 0x03) != 0) return true;
            }
            return false;
        }

        /// <summary>true when every axis of SelAx has no pulses left (the last ReadRpls); the counts go to the refs.</summary>
        public virtual bool CheckRPLS(int SelAx, ref ushort REG_X, ref ushort REG_Y, ref ushort REG_Z, ref ushort REG_U)
        {
            uint[] left = new uint[4];
            for (int a = 0; a < 4; a++)
            {
                left[a] = (PlsReg >= 0) ? REGD[a, PlsReg] : MSTS[a] & 0x03;
            }
            REG_X = (ushort)left[0];
            REG_Y = (ushort)left[1];
            REG_Z = (ushort)left[2];
            REG_U = (ushort)left[3];
            for (int a = 0; a < AxisConts; a++)
            {
                if ((SelAx & (1 << a)) != 0 && left[a] != 0) return false;
            }
            return true;
        }

        public virtual void CdwCheck(ref byte[] cr)
        {
            for (int i = 0; i < 4 && i < cr.Length; i++) cr[i] = 0;
        }

        public virtual void ExCdwSet(int OnFlag, int Ax)
        {
        }

        public virtual string GetStatusOfLSI()
        {
            string txt = "";
            if (Read_STATUS() != FTDI.FT_STATUS.FT_OK) return "No answer from " + DeviceType + "\r\n";
            for (int a = 0; a < AxisConts; a++)
            {
                txt += AxisN[a] + "-axis-------------\r\n";
                txt += "  " + RegName[StatusReg] + " = " + MSTS[a].ToString("X8") + "h\r\n";
                txt += ((MSTS[a] & 0x03) == 0) ? "   Stop\r\n" : "   Operating\r\n";
                txt += "  PORT = " + port[a].ToString("X2") + "h\r\n";
            }
            return txt;
        }

        public virtual bool Check_PortIsOut(ushort Select, int AxSel, bool detail)
        {
            return false;
        }

        /// <summary>0: the port can be used as an input on every axis of AxSel (all can, here).</summary>
        public virtual int Check_PortIsIn(ushort Select, int AxSel)
        {
            return 0;
        }

        /// <summary>
        /// SPI: flows run step by step from the host; there is no flow to download (-1). UART: the
        /// unit's CPU takes the flow that Form1.CollectData built, in the PSPC4 unit's frames: the
        /// operating conditions (24h: the axes, then RMG, RENV1 and RENV2 of each axis in this
        /// family's four bytes, low byte first, then the time-out in s), the on and off commands
        /// (25h), the flow rows (20h, then 21h; four words a row, low byte first) and the data
        /// bytes (22h, then 23h). 0 when all went; -1, -2, -3 when a part failed; -100 / -200 when
        /// the flow or its data is too long.
        /// </summary>
        public virtual int SendDatas(Form1 fm1)
        {
            if (BusType != 100) return -1;
            fm1.TimerEnable = false;
            int ret = -1;
            index = 0;
            PileUpBuffer[index++] = 0x24;
            PileUpBuffer[index++] = (byte)(Ds << 6);
            PileUpBuffer[index++] = (byte)(InitAxis & 0x0F);
            foreach (uint[] reg in new uint[][] { c_prmg, c_renv1, c_renv2 })
            {
                for (int a = 0; a < 4; a++)
                {
                    for (int k = 0; k < 4; k++) PileUpBuffer[index++] = (byte)(reg[a] >> (8 * k));
                }
            }
            PileUpBuffer[index++] = (byte)(fm1.OrgTimeUp_ms / 1000);
            if (SendUsb() == FTDI.FT_STATUS.FT_OK)
            {
                PileUpBuffer[index++] = 0x25;
                for (int a = 0; a < 4; a++)
                {
                    for (int j = 0; j < 4; j++) PileUpBuffer[index++] = (byte)c_scom[a, j];
                }
                for (int a = 0; a < 4; a++)
                {
                    for (int j = 0; j < 4; j++) PileUpBuffer[index++] = (byte)c_ucom[a, j];
                }
                ret = (SendUsb() == FTDI.FT_STATUS.FT_OK) ? SendFlow(fm1) : -1;
            }
            fm1.TimerEnable = true;
            return ret;
        }

        int SendFlow(Form1 f)
        {
            int rows = 0;
            while (f.COMMr[rows, 0] != 0xFFFF) rows++;
            if (rows > MAX_BUFF / 4) return -100;
            if (f.DataPoint >= 0x10000) return -200;
            byte[] flow = new byte[rows * 8];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    uint w = f.COMMr[i, j];
                    // The first word's high byte keeps its low four bits (FFh stays): 20h marks
                    // step mode, 10h a breakpoint.
                    if (j == 0 && (w >> 8) != 0xFF)
                    {
                        w &= 0x0FFF;
                        if (f.stepExeToolStripMenuItem.Checked) w |= 0x2000;
                        else if (!f.DisableBreakpoints.Checked && (f.Debug_r[i] & 0x01) != 0) w |= 0x1000;
                    }
                    flow[i * 8 + j * 2] = (byte)w;
                    flow[i * 8 + j * 2 + 1] = (byte)(w >> 8);
                }
            }
            if (!SendParts(0x20, flow, flow.Length, 31 * 8)) return -2;
            if (!SendParts(0x22, f.REG_DS, f.DataPoint, 126 * 2)) return -3;
            return 0;
        }

        /// <summary>count bytes of data, part bytes a frame: the first frame starts with code, the others with code + 1.</summary>
        bool SendParts(byte code, byte[] data, int count, int part)
        {
            for (int p = 0; p == 0 || p < count; p += part)
            {
                index = 0;
                PileUpBuffer[index++] = (byte)((p == 0) ? code : code + 1);
                for (int k = p; k < count && k < p + part; k++) PileUpBuffer[index++] = data[k];
                if (SendUsb() != FTDI.FT_STATUS.FT_OK) return false;
            }
            return true;
        }

        /// <summary>
        /// SPI: no flow runs on the board (100, ended). UART: start 1 starts the downloaded flow
        /// at step fm1.StartFrowWifi (30h, then start 101), 2 stops it (38h, then 0), 3 goes on
        /// after a break (39h, then 103), 4 clears an alarm (26h), 1000 does nothing; any other
        /// value asks where the run stands (32h). The answer holds the step running, the step
        /// last run and the origin-check step (two bytes each, high first; bit 15: none), a flag
        /// byte (bit 0 stopped at a break, bit 1 a register changed, bit 2 an origin analysis),
        /// the wait time (4 bytes, high first), a port byte an axis, each axis's counter (4
        /// bytes, low first), then the changed register's number and value (4 bytes, high
        /// first). Six FFh and a zero flag byte: the run has ended, and 100 is returned.
        /// </summary>
        public virtual int CheckExe(Form1 fm1, ref int NowReal, ref int NowFlow, ref int ExeFlow, ref int start, ref uint Wtime)
        {
            if (BusType != 100)
            {
                NowReal = NowFlow = ExeFlow = -1;
                start = 0;
                return 100;
            }
            if (start == 1000) return 0;
            if (start >= 1 && start <= 4)
            {
                byte c = new byte[] { 0x30, 0x38, 0x39, 0x26 }[start - 1];
                for (int n = 0; ; n++)
                {
                    index = 0;
                    PileUpBuffer[index++] = c;
                    if (c == 0x30)
                    {
                        PileUpBuffer[index++] = (byte)fm1.StartFrowWifi;
                        PileUpBuffer[index++] = (byte)(fm1.StartFrowWifi >> 8);
                    }
                    if ((SendUsb() == FTDI.FT_STATUS.FT_OK && ReadBuffer[1] == c) || c == 0x26) break;
                    if (n >= 10) return -1;
                }
                if (start == 1)
                {
                    // Flow rows are two apart from row 2 on, so step n is row (n + 1) x 2.
                    NowFlow = ExeFlow = (fm1.StartFrowWifi + 1) * 2;
                    NowReal = 0;
                }
                start = (start == 2) ? 0 : (start == 4) ? 4 : start + 100;
                return 0;
            }
            index = 0;
            PileUpBuffer[index++] = 0x32;
            if (SendUsb() != FTDI.FT_STATUS.FT_OK || ReadBuffer[1] != 0x32)
            {
                NowFlow = ExeFlow = NowReal = -1;
                return 0;
            }
            int q = 13 + AxisConts;
            for (int a = 0; a < AxisConts; a++)
            {
                port[a] = ReadBuffer[13 + a];
                Counter[a] = (int)Word(q + a * 4, false);
                if (hCounter) fm1.DispCounter(a);
            }
            if (Word(2, true) == 0xFFFFFFFF && (Word(6, true) >> 16) == 0xFFFF && ReadBuffer[8] == 0)
            {
                fm1.BreakWifi = 0;
                return 100;
            }
            uint now = Word(2, true) >> 16, exe = Word(4, true) >> 16;
            NowReal = ((now & 0x8000) != 0) ? -1 : (int)now;
            NowFlow = (NowReal < 0) ? -1 : fm1.ROWr[now];
            ExeFlow = ((exe & 0x8000) != 0) ? -1 : fm1.ROWr[exe];
            fm1.OrgChkPoint = fm1.ROWr[Word(6, true) >> 16];
            fm1.BreakWifi = (byte)(ReadBuffer[8] & 0x01);
            Wtime = Word(9, true);
            fm1.RegChangeNum = fm1.OrgAnaNum = -1;
            q += AxisConts * 4;
            if ((ReadBuffer[8] & 0x02) != 0)
            {
                fm1.RegChangeNum = ReadBuffer[q];
                fm1.RegChangeValue = (int)Word(q + 1, true);
            }
            else if ((ReadBuffer[8] & 0x04) != 0)
            {
                fm1.OrgAnaNum = ReadBuffer[q];
                fm1.OrgAnaValue = (int)Word(q + 1, true);
            }
            return 0;
        }

        /// <summary>Four bytes of ReadBuffer from p, high byte first or low byte first.</summary>
        uint Word(int p, bool highFirst)
        {
            uint v = 0;
            for (int k = 0; k < 4; k++) v = (v << 8) | ReadBuffer[highFirst ? p + k : p + 3 - k];
            return v;
        }

        //==========================================================================
        //  "Other" tool items and source export: none for this family but item 0
        //==========================================================================

        public virtual void OTH_ChangeMenuString(Form1 fm1, int Lng)
        {
        }

        public virtual void OTH_FlChangeCheck(Form1 fm1, ref bool ErrorFlag, ref int ret, ref int Wret)
        {
        }

        /// <summary>The text of an "other" step in the flow: this family's list offers only item 0, no operation.</summary>
        public virtual void OTH_MakeFrowMess(Form1 fm1, int SelTag, ref string st1, ref string st2, ref int Top, ref int MX, ref int MY)
        {
            if ((fm1.COMM[SelTag, 0] & 0xFF) == 0)
            {
                st1 = "No operation";
                st2 = "";
                Top = 50;
                MX = 15;
                MY = 40;
            }
        }

        public virtual void OTH_PRMD_option(Form1 fm1, int SelTag)
        {
            for (int a = 0; a < 4; a++)
            {
                Prmd_def[a] = true;
                SelSig[a] = 0;
                SigLebel[a] = 0;
            }
        }

        public virtual void OTH_SetToolsParts(Form1 fm1, int SelTag, int type)
        {
        }

        public virtual bool Generate_CSharp_Source(Form1 f, string PclFileName)
        {
            return false;
        }

        public virtual bool Generate_Cpp_Source(Form1 f, string PclFileName)
        {
            return false;
        }

        public virtual void Generate_Function_Source(Form1 f, string PclFileName)
        {
        }

        public virtual void Generate_RegisterSettingExample(Form1 fm1, string PclFileName)
        {
        }
    }
}
