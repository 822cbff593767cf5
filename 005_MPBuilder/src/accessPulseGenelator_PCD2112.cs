/*
 * Drives a multi-axis pulse-output device through a USB serial adapter and turns flowchart
 * settings into register values and generated sample sources. The device is reached either as a
 * raw SPI-style byte stream or over a framed UART/BLE link. Each hardware operation appends bytes
 * to the shared PileUpBuffer at the shared cursor index, and SendUsb ships them and resets index.
 * A BusType of 100 selects the UART path in every dispatcher; any other value selects SPI. In UART
 * mode SendUsb adds a length byte and checksums and leaves the reply in ReadBuffer; SPI callers
 * call ReadUsb themselves before the PickUp methods decode ReadBuffer into MSTS, port and REGD.
 * CulcRegs converts user speeds, times and pulse counts into PCL_REG_D values, and the Generate
 * methods write C#, C++ and text samples from the same tables.
 */
using System;

namespace MP_Builder
{
    /// <summary>
    /// Per-axis shadow values (c_renv1, c_scom, c_ucom, c_riop and others) live in this object and
    /// its base class. Several hardware paths touch axis 0 only, even when their loops run over
    /// AxisConts: InitPulseGenelator, ChangeExcitation_ON/OFF, and the REGD and MSTS decoders.
    /// </summary>
    public class accessPulseGenelator_PCD2112 : accessPulseGenelator
    {
        /// <summary>
        /// Used to turn a 16-bit counter whose top bit is set into its signed value: 0xFF10 (65296)
        /// minus 65536 gives -240. It is also the exclusive upper bound for DataPoint in
        /// SendExeDatas.
        /// </summary>
        const int MAX_TAG = 65536;
        /// <summary>
        /// Serves as 256 in three roles: the high-byte multiplier for CpuVer in CheckHardType, the
        /// port mask 0x100 in Check_PortIsIn, and the base of the chunk limits in SendExeDatas (248
        /// and 252 payload bytes).
        /// </summary>
        const int MAX_REG = 256;
        const int MAX_BUFF = 4096;
        /// <summary>
        /// Sizes the per-axis scratch arrays. The Command array in OneSetExecute has MaxAxis + 1 =
        /// 5 slots, one per start value 0x40 to 0x44.
        /// </summary>
        const int MaxAxis = 4;

        /// <summary>
        /// Indices into RegByte, RegName, RegR and RegW, in the order of the RegName table in
        /// SetInitial_datas. Status is index 14 and RIOP is 16, the numbers hard-coded in the
        /// status and port readers and in the RIOP writes.
        /// </summary>
        public const int RENV2 = 0;
        public const int RENV1 = 1;
        public const int RDS = 2;
        public const int RUS = 3;
        public const int RDR = 4;
        public const int RUR = 5;
        public const int RMG = 6;
        public const int RDP = 7;
        public const int RFL = 8;
        public const int RFH1 = 9;
        public const int RFH2 = 10;
        public const int RMV = 11;
        public const int RMD = 12;
        public const int RCOM = 13;
        public const int RSTS = 14;
        public const int RIST = 15;
        public const int RIOP = 16;
        public const int RCUN = 17;
        public const int RDWC = 18;
        public const int RSPD = 19;

        /// <summary>
        /// Shadow of the RIOP register per axis, starting at 0x0101 (bits 0 and 8 set). ExSetting
        /// sets or clears bit 0 before each RIOP write, the shadow is updated to what was written,
        /// and Check_PortIsIn tests bits 0x100 and 0x200 of it.
        /// </summary>
        public uint[] c_riop = new uint[] { 0x0101, 0x0101, 0x0101, 0x0101 };

        /// <summary>
        /// Byte width of each register, indexed like the constants above; GetNumber turns a
        /// register code into this index. Read and write frames carry exactly this many data bytes,
        /// and SPI_PickUpRegdat assembles this many bytes MSB first. RMV (11) and the status word
        /// (14) are 4 bytes, RMG (6) is 2, the command register (13) is 1.
        /// </summary>
        public int[] RegByte = new int[] { 4, 4, 2, 2, 2, 2, 2, 3, 2, 2, 2, 4, 2, 1, 4, 2, 2, 4, 4, 2 };

        /// <summary>
        /// Leaves fm1 as the base class initialises it. SendUsb, ReadUsb, the UI helpers and the
        /// generators all dereference fm1, so it must be set before any of them runs.
        /// </summary>
        public accessPulseGenelator_PCD2112()
        {
        }

        /// <summary>
        /// Keeps the form, which supplies the FTDI handle hFTDI, the BLE state, the flowchart
        /// tables and the controls used by the methods below.
        /// </summary>
        public accessPulseGenelator_PCD2112(Form1 f)
        {
            fm1 = f;
        }

        /// <summary>
        /// Appends a seven-byte SPI frame with no register code and no data: three bytes, then
        /// three zero bytes, ending before the trailer the read frames use. CheckHard sends it on
        /// its own after each device probe.
        /// </summary>
        public void SPI_Dumy_PileUp()
        {
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x1B;
            PileUpBuffer[index++] = 0x35;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x00;
        }

        /// <summary>
        /// Appends a 16-byte SPI read of register code RegR[14]. The fifth byte, 0x05, is
        /// RegByte[14] + 1, and four zero bytes follow the register code, one per status byte
        /// expected back. The select byte has 0x03 in the low bits and Ds in bits 4-5, so Ds = 1
        /// gives 0x13.
        /// </summary>
        public void SPI_Read_Status_PileUp()
        {
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x1B;
            PileUpBuffer[index++] = 0x35;
            PileUpBuffer[index++] = 0x05;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = (byte)(0x03 | (Ds << 4));
            PileUpBuffer[index++] = (byte)RegR[14];
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x1B;
            PileUpBuffer[index++] = 0x87;
        }

        /// <summary>
        /// Appends the two-byte UART status request: opcode 0x01, then a byte with 0x0F in the low
        /// nibble and Ds in the top two bits (Ds = 2 gives 0x8F). SetCheckSum later prefixes the
        /// length and appends the checksums when SendUsb runs.
        /// </summary>
        public void UART_Read_Status_PileUp()
        {
            PileUpBuffer[index++] = 0x01;
            PileUpBuffer[index++] = (byte)(0x0f | (Ds << 6));
        }

        /// <summary>
        /// Chooses the frame format by BusType: 100 gives the UART request, every other value the
        /// SPI frame. All the dispatch methods below use this same test.
        /// </summary>
        public override void Read_Status_PileUp()
        {
            if (BusType != 100)
            {
                SPI_Read_Status_PileUp();
            }
            else
            {
                UART_Read_Status_PileUp();
            }
        }

        /// <summary>
        /// Same shape as the SPI status read, but for register code RegR[16]. The count byte is
        /// 0x03 = RegByte[16] + 1 and two zero bytes follow, so the frame is 14 bytes instead of
        /// 16.
        /// </summary>
        public void SPI_Read_Port_PileUp()
        {
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x1B;
            PileUpBuffer[index++] = 0x35;
            PileUpBuffer[index++] = 0x03;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = (byte)(0x03 | (Ds << 4));
            PileUpBuffer[index++] = (byte)RegR[16];
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x1B;
            PileUpBuffer[index++] = 0x87;
        }

        /// <summary>
        /// UART port request: opcode 0x03 with the same Ds and low-nibble byte as the status
        /// request.
        /// </summary>
        public void UART_Read_Port_PileUp()
        {
            PileUpBuffer[index++] = 0x03;
            PileUpBuffer[index++] = (byte)(0x0f | (Ds << 6));
        }

        public override void Read_Port_PileUp()
        {
            if (BusType != 100)
            {
                SPI_Read_Port_PileUp();
            }
            else
            {
                UART_Read_Port_PileUp();
            }
        }

        /// <summary>
        /// Copies one reply byte into port[0]; only the first port byte is kept, whichever bus was
        /// used.
        /// </summary>
        public void SPI_PickUpPort(int SpiOfset)
        {
            port[0] = ReadBuffer[SpiOfset];
        }

        /// <summary>
        /// The UART branch also goes through SPI_PickUpPort, only with the second offset, so UART
        /// replies are read at I2cOfset. Read_STATUS passes (8, 4) and both ReadPort variants pass
        /// (2, 4).
        /// </summary>
        public override void PickUpPort(int SpiOfset, int I2cOfset)
        {
            if (BusType != 100)
            {
                SPI_PickUpPort(SpiOfset);
            }
            else
            {
                SPI_PickUpPort(I2cOfset);
            }
        }


        /// <summary>
        /// Turns the piled bytes into a UART frame in place: it shifts them up one slot, writes a
        /// length byte at index 0, then appends two checksums. SendCnt enters as the payload size
        /// and leaves as the full frame size, payload + 3. Example: payload {0x03, 0x0F} with index
        /// 2 becomes {0x04, 0x03, 0x0F, 0x13, 0x03} and SendCnt 5. PileUpBuffer must have room for
        /// three more bytes than the payload.
        /// </summary>
        public void SetCheckSum(ref int SendCnt)
        {
            byte sum0, sum1;


            // Copies from the top down so each byte moves before its slot is overwritten; copying
            // upward would repeat PileUpBuffer[0] over the whole payload.
            for (int i = (SendCnt - 1); i >= 0; i--)
            {
                PileUpBuffer[i + 1] = PileUpBuffer[i];
            }

            sum0 = 0x00;
            sum1 = 0x00;

            // The length byte is the new count plus one, which is also the final frame length
            // minus one once the two checksums are added. Counts above 255 wrap through the & 255.
            SendCnt = SendCnt + 1;
            PileUpBuffer[0] = (byte)((SendCnt + 1) & 255);
            // sum0 adds the bytes at even positions and sum1 those at odd positions, each wrapping
            // modulo 256 through the byte cast. The length byte at position 0 is part of sum0, so
            // it is covered by the checksum as well.
            for (int i = 0; i < SendCnt; i++)
            {
                if ((i % 2) == 0)
                {
                    sum0 = (byte)(sum0 + PileUpBuffer[i]);
                }
                else
                {
                    sum1 = (byte)(sum1 + PileUpBuffer[i]);
                }
            }
            PileUpBuffer[SendCnt++] = sum0;
            PileUpBuffer[SendCnt++] = sum1;
        }

        /// <summary>
        /// Builds a port read from index 0, sends it, reads the reply and takes port[0] from
        /// ReadBuffer[2]. PickUpPort runs even when the send or read failed, so port[0] may then
        /// hold a byte from an earlier reply; the returned status tells the caller which case
        /// occurred.
        /// </summary>
        public FTD2XX_NET.FTDI.FT_STATUS SPI_ReadPort()
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            uint ReadedNum = 0;

            index = 0;
            Read_Port_PileUp();
            fts = SendUsb();
            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                fts = ReadUsb(ref ReadBuffer, ref ReadedNum);
            }
            PickUpPort(2, 4);
            return fts;
        }

        /// <summary>
        /// Writes the UART port request inline instead of through UART_Read_Port_PileUp. SendUsb
        /// then frames it, waits for the reply and fills ReadBuffer, so no ReadUsb call follows;
        /// port[0] is updated from offset 4 only when the exchange succeeded.
        /// </summary>
        public FTD2XX_NET.FTDI.FT_STATUS UART_ReadPort()
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            uint ReadedNum = 0;

            index = 0;
            PileUpBuffer[index++] = 0x03;
            PileUpBuffer[index++] = (byte)(0x0f | (Ds << 6));

            fts = SendUsb();
            if(fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                PickUpPort(2, 4);
            }

            return FTD2XX_NET.FTDI.FT_STATUS.FT_OK;
        }

        public override FTD2XX_NET.FTDI.FT_STATUS ReadPort()
        {
            if (BusType != 100)
            {
                return SPI_ReadPort();
            }
            else
            {
                return UART_ReadPort();
            }
        }

        /// <summary>
        /// Maps a register code from the RegR/RegW tables back to its table index, e.g. 0x1F (RMV)
        /// gives 11 and 0x2C (RIOP) gives 16. A code that is not listed falls through to 0, so the
        /// caller then uses RegByte[0], four data bytes.
        /// </summary>
        public int GetNumber(int comm)
        {
            int ret = 0;

            switch (comm)
            {
                case 0x04: ret = 0; break;
                case 0x08: ret = 1; break;
                case 0x0c: ret = 2; break;
                case 0x0e: ret = 3; break;
                case 0x10: ret = 4; break;
                case 0x12: ret = 5; break;
                case 0x14: ret = 6; break;
                case 0x16: ret = 7; break;
                case 0x19: ret = 8; break;
                case 0x1b: ret = 9; break;
                case 0x1d: ret = 10; break;
                case 0x1f: ret = 11; break;
                case 0x23: ret = 12; break;
                case 0x25: ret = 13; break;
                case 0x26: ret = 14; break;
                case 0x2a: ret = 15; break;
                case 0x2c: ret = 16; break;
                case 0x2e: ret = 17; break;
                case 0x32: ret = 18; break;
                case 0x36: ret = 19; break;
            }
            return ret;
        }
        /// <summary>
        /// Generic SPI register read: the count byte is RegByte + 1 and that many zero bytes follow
        /// the register code, so the reply holds the whole register. Example: comm 0x14 (RMG, 2
        /// bytes) gives count 0x03 and two zero bytes, 14 bytes in all with the four-byte trailer.
        /// </summary>
        public void SPI_Read_REG_PileUp(int comm)
        {
            int cnt = RegByte[GetNumber(comm)];
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x1B;
            PileUpBuffer[index++] = 0x35;
            PileUpBuffer[index++] = (byte)(cnt + 1);
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = (byte)(0x03 | (Ds << 4));
            PileUpBuffer[index++] = (byte)comm;
            for (int m = 0; m < cnt; m++)
            {
                PileUpBuffer[index++] = 0x00;
            }
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x1B;
            PileUpBuffer[index++] = 0x87;
        }

        /// <summary>
        /// Three-byte UART request: opcode 0x02, the Ds and low-nibble byte, and the register code.
        /// The reply width is not stated in the request; PickUpRegdat later decodes
        /// RegByte[TargetReg] bytes starting at offset 2.
        /// </summary>
        public void UART_Read_REG_PileUp(int comm)
        {
            byte SumBits = 0x0f;
            PileUpBuffer[index++] = 0x02;
            PileUpBuffer[index++] = (byte)(SumBits | (Ds << 6));
            PileUpBuffer[index++] = (byte)comm;
        }

        public override void Read_REG_PileUp(int comm)
        {
            if (BusType != 100)
            {
                SPI_Read_REG_PileUp(comm);
            }
            else
            {
                UART_Read_REG_PileUp(comm);
            }
        }

        /// <summary>
        /// Reads four bytes MSB first into MSTS[0] through the TBytes overlay: ReadBuffer[ofset]
        /// lands in Byte3, the top byte of Word. Bytes 0x08, 0x00, 0x12, 0x34 give 0x08001234. Only
        /// the axis 0 slot is written.
        /// </summary>
        public void SPI_PickUpStatus(int ofset)
        {
            TBytes wk;
            wk = new TBytes();
            wk.Byte3 = ReadBuffer[ofset];
            wk.Byte2 = ReadBuffer[ofset + 1];
            wk.Byte1 = ReadBuffer[ofset + 2];
            wk.Byte0 = ReadBuffer[ofset + 3];
            MSTS[0] = wk.Word;
        }

        /// <summary>
        /// Both bus types use the same decoder; only the offset chosen by the caller differs.
        /// </summary>
        public override void PickUpStatus(int ofset)
        {
            if (BusType != 100)
            {
                SPI_PickUpStatus(ofset);
            }
            else
            {
                SPI_PickUpStatus(ofset);
            }
        }

        /// <summary>
        /// Shifts in RegByte[TargetReg] bytes MSB first: three bytes 0x01, 0x02, 0x03 give
        /// 0x010203. A 4-byte value with its top bit set goes negative in the int, and the cast to
        /// uint keeps the same bits. The result is stored in REGD[0, TargetReg], axis 0 only.
        /// </summary>
        public void SPI_PickUpRegdat(int TargetReg, int ofset)
        {
            int bytes = RegByte[TargetReg];
            int reg_dat = 0;

            for (int i = 0; i < bytes; i++)
            {
                reg_dat = (reg_dat << 8) | (ReadBuffer[ofset + i] & 255);
            }
            REGD[0, TargetReg] = (uint)reg_dat;
        }

        public override void PickUpRegdat(int TargetReg, int ofset)
        {
            if (BusType != 100)
            {
                SPI_PickUpRegdat(TargetReg, ofset);
            }
            else
            {
                SPI_PickUpRegdat(TargetReg, ofset);
            }
        }

        // --------------------------------------------
        public override FTD2XX_NET.FTDI.FT_STATUS Read_STATUS()
        {
            // Status and port reads are piled into one buffer and sent together, so a single
            // transfer returns both. In the SPI stream the four status bytes start at offset 2 and
            // the port byte is at offset 8; in UART mode the port byte is taken from offset 4. The
            // decoders run even when the transfer failed, building values from whatever ReadBuffer
            // holds.
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            uint ReadedNum = 0;

            index = 0;
            Read_Status_PileUp();
            Read_Port_PileUp();
            fts = SendUsb();
            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                fts = ReadUsb(ref ReadBuffer, ref ReadedNum);
            }
            PickUpStatus(2);
            PickUpPort(8, 4);
            return fts;
        }

        /// <summary>
        /// Sends the same combined status and port request as Read_STATUS, but reads through
        /// LSI_Read_first, asking for 10 bytes. An FT_EEPROM_READ_FAILED result from that call is
        /// turned into FT_OK, so only other errors reach the caller; the decoders use the same
        /// offsets 2 and 8.
        /// </summary>
        public FTD2XX_NET.FTDI.FT_STATUS SPI_Read_STATUS_first()
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            uint ReadAllnum = 0;
            int sizeBufAll = 0;

            index = 0;
            Read_Status_PileUp();
            ReadAllnum = 10;
            Read_Port_PileUp();
            fts = SendUsb();
            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                fts = fm1.hFTDI.LSI_Read_first(ref ReadBuffer, ref ReadAllnum);
                if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_EEPROM_READ_FAILED)
                {
                    fts = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;
                    byte num = PileUpBuffer[0];
                    sizeBufAll = index;
                }
            }
            PickUpStatus(2);
            PickUpPort(8, 4);
            return fts;
        }

        /// <summary>
        /// Over UART there is no separate first read; this simply runs Read_STATUS and passes its
        /// status on.
        /// </summary>
        public FTD2XX_NET.FTDI.FT_STATUS UART_PickUpStatus()
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();

            fts = Read_STATUS();

            return fts;
        }

        /// <summary>
        /// WaitStopMotion calls this for its first poll and Read_STATUS for later ones, so only the
        /// SPI path differs between the two.
        /// </summary>
        public override FTD2XX_NET.FTDI.FT_STATUS Read_STATUS_first()
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            if (BusType != 100)
            {
                fts = SPI_Read_STATUS_first();
            }
            else
            {
                fts = UART_PickUpStatus();
            }
            return fts;
        }

        /// <summary>
        /// Reads one register by table index: the RegR code is sent, the reply read, and the bytes
        /// at offset 2 decoded into REGD[0, TargetReg]. Read_REG_PileUp receives the register code
        /// while PickUpRegdat receives the index, because RegByte is indexed by position and
        /// GetNumber maps the code back to it.
        /// </summary>
        private FTD2XX_NET.FTDI.FT_STATUS SPI_Read_REG(int TargetReg)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            uint ReadedNum = 0;

            index = 0;
            Read_REG_PileUp((byte)RegR[TargetReg]);
            fts = SendUsb();
            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                fts = ReadUsb(ref ReadBuffer, ref ReadedNum);
            }
            PickUpRegdat(TargetReg, 2);
            return fts;
        }

        /// <summary>
        /// Builds the same three bytes as UART_Read_REG_PileUp inline. SendUsb frames, sends and
        /// receives, so the reply is already in ReadBuffer when PickUpRegdat runs; when the
        /// exchange failed REGD is left as it was.
        /// </summary>
        private FTD2XX_NET.FTDI.FT_STATUS UART_Read_REG(int TargetReg)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            uint ReadedNum = 0;

            index = 0;
            PileUpBuffer[index++] = 0x02;
            PileUpBuffer[index++] = (byte)((Ds << 6) | 0x0f);
            PileUpBuffer[index++] = (byte)RegR[TargetReg];

            fts = SendUsb();
            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                PickUpRegdat(TargetReg, 2);
            }

            return fts;
        }

        /// <summary>
        /// ReadRpls calls this with index 18, and CheckRPLS then tests the value left in REGD[0,
        /// 18].
        /// </summary>
        public override FTD2XX_NET.FTDI.FT_STATUS Read_REG(int TargetReg)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            if (BusType != 100)
            {
                fts = SPI_Read_REG(TargetReg);
            }
            else
            {
                fts = UART_Read_REG(TargetReg);
            }

            return fts;
        }


        /// <summary>
        /// SPI register write: its fourth byte differs from the read frames, the count byte is
        /// RegByte + 1, the select byte has 0x02 in the low bits with Ds in bits 4-5, and the data
        /// follow MSB first. The frame carries no axis mask; the device is chosen by Ds alone. It
        /// ends with three trailer bytes, one fewer than the read frames.
        /// </summary>
        private void SPI_Write_REG_PileUp(uint RegD, byte Jsc, byte comm)
        {
            TBytes wk;
            wk = new TBytes();
            int cnt = RegByte[GetNumber(comm)];
            wk.Word = RegD;
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x1B;
            PileUpBuffer[index++] = 0x11;
            PileUpBuffer[index++] = (byte)(cnt+1);
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = (byte)(0x02 | (Ds << 4));
            PileUpBuffer[index++] = (byte)comm;
            // Emits cnt bytes from the top down: j starts at 8 * (cnt - 1) and drops by 8 each
            // pass. RegD 0x00012345 with cnt 3 yields 0x01, 0x23, 0x45; bits above the register
            // width are dropped.
            for (int i = 0; i < cnt; i++)
            {
                int j = (cnt - i - 1) * 8;
                PileUpBuffer[index++] = (byte)((RegD >> j) & 0xff);
            }
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x1B;
        }

        /// <summary>
        /// Opcode 0x12, then Ds in the top two bits ORed with the axis mask Jsc, which is not
        /// masked here, then the register code and the value MSB first, with the same width rule as
        /// the SPI frame. Ds 0, Jsc 0x01, RMG 1199 gives 0x12, 0x01, 0x14, 0x04, 0xAF.
        /// </summary>
        private void UART_Write_REG_PileUp(uint RegD, byte Jsc, byte comm)
        {
            int cnt = RegByte[GetNumber(comm)];
            PileUpBuffer[index++] = 0x12;
            PileUpBuffer[index++] = (byte)((Ds << 6) | Jsc);
            PileUpBuffer[index++] = comm;
            for (int i = 0; i < cnt; i++)
            {
                int j = (cnt - i - 1) * 8;
                PileUpBuffer[index++] = (byte)((RegD >> j) & 0xff);
            }
        }

        public override void Write_REG_PileUp(uint RegD, byte Jsc, byte comm)
        {
            if (BusType != 100)
            {
                SPI_Write_REG_PileUp(RegD, Jsc, comm);
            }
            else
            {
                UART_Write_REG_PileUp(RegD, Jsc, comm);
            }
        }

        /// <summary>
        /// A command is sent as a one-byte data write to the command register RegR[13]: the count
        /// byte 0x02 is RegByte[13] + 1, and comm follows as the data byte. The select byte carries
        /// Ds only, as in the register write frame, with no axis mask.
        /// </summary>
        private void SPI_Write_COM_PileUp(byte Jsc, byte comm)
        {
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = 0x1B;
            PileUpBuffer[index++] = 0x11;
            PileUpBuffer[index++] = 0x02;
            PileUpBuffer[index++] = 0x00;
            PileUpBuffer[index++] = (byte)(0x02 | (Ds << 4));
            PileUpBuffer[index++] = (byte)RegR[13];
            PileUpBuffer[index++] = comm;
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x1B;
        }

        /// <summary>
        /// Opcode 0x11 with (Ds &lt;&lt; 6) | (Jsc &amp; 0x0F); &amp; binds tighter than | in C#,
        /// so only Jsc is masked to its axis nibble. Ds 1 with Jsc 0x0F gives 0x4F.
        /// </summary>
        private void UART_Write_COM_PileUp(byte Jsc, byte comm)
        {
            PileUpBuffer[index++] = 0x11;
            PileUpBuffer[index++] = (byte)((Ds << 6) | Jsc & 0x0F);
            PileUpBuffer[index++] = comm;
        }

        public override void Write_COM_PileUp(byte Jsc, byte comm)
        {
            if (BusType != 100)
            {
                SPI_Write_COM_PileUp(Jsc, comm);
            }
            else
            {
                UART_Write_COM_PileUp(Jsc, comm);
            }
        }

        /// <summary>
        /// Starts from an empty buffer, so anything piled before the call is discarded; callers
        /// that need several commands in one transfer use Write_COM_PileUp and SendUsb directly.
        /// </summary>
        public override FTD2XX_NET.FTDI.FT_STATUS Write_COM(byte Jsc, byte comm)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();

            index = 0;
            Write_COM_PileUp(Jsc, comm);
            fts = SendUsb();
            return fts;
        }

        // -----------------------
        public FTD2XX_NET.FTDI.FT_STATUS USB_SendUsb()
        {
            // Raw SPI path: writes the piled bytes unchanged and resets index. With nothing piled
            // it skips the device and returns the default FT_STATUS, which is FT_OK. No reply is
            // read here; callers follow up with ReadUsb.
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();

            if (index > 0)
            {
                fts = fm1.hFTDI.LSI_Write(PileUpBuffer, index);
                index = 0;
            }
            return fts;
        }

        /// <summary>
        /// Framed request-reply exchange. SetCheckSum frames the piled bytes once, then the frame
        /// is written through the FTDI handle (BLE_Stage 0) or the BLE helper (BLE_Stage 11) and
        /// the reply is read into ReadBuffer. Any other BLE_Stage fails at once with
        /// FT_OTHER_ERROR. index is reset on every exit except the early return taken when the BLE
        /// device is lost.
        /// </summary>
        public FTD2XX_NET.FTDI.FT_STATUS UART_SendUsb()
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            int RetryCom = 0;
            uint ReadedNum = 0;

            // Framing happens before the loop, and index keeps the framed length until after it,
            // so a retry resends identical bytes instead of wrapping the frame a second time.
            SetCheckSum(ref index);
            while (true)
            {
                if (fm1.BLE_Stage == 0)
                {
                    fts = fm1.hFTDI.LSI_Write(PileUpBuffer, index);
                }
                else if (fm1.BLE_Stage == 11)
                {
                    // SendBLE returns no status, so on this branch fts keeps its default FT_OK and
                    // the reply wait below always runs.
                    clsBLE.SendBLE(fm1, index);
                }
                else
                {
                    fts = FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR;
                    RetryCom = 3;
                }
                // A failed write skips both the reply and the retry logic and leaves the loop with
                // that status.
                if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    if (fm1.BLE_Stage == 0)
                    {
                        fts = ReadUsb(ref ReadBuffer, ref ReadedNum);
                    }
                    else if (fm1.BLE_Stage == 11)
                    {
                        int AlreadReadCnt = 0;
                        while (true)
                        {
                            // Spins while no BLE bytes have arrived, pumping Windows messages so
                            // that events keep being processed. If isBleFind turns false the
                            // method returns FT_OTHER_ERROR at once, without resetting index.
                            while (clsBLE.TXcnt == 0)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if(clsBLE.isBleFind == false)
                                {
                                    return FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR;
                                }
                            }
                            // Copies only the bytes not taken yet, from AlreadReadCnt up to TXcnt,
                            // so bytes already moved are not copied again after TXcnt is cleared
                            // and filled again.
                            for (; AlreadReadCnt < clsBLE.TXcnt; AlreadReadCnt++)
                            {
                                ReadBuffer[AlreadReadCnt] = clsBLE.TXdata[AlreadReadCnt];
                            }
                            ReadedNum = (uint)clsBLE.TXcnt;
                            // Byte 0 of a reply is its length minus one, like the frames
                            // SetCheckSum builds, so the loop ends once that many bytes plus one
                            // have arrived. Otherwise TXcnt is cleared and more data are awaited.
                            // A 5-byte reply has byte 0 = 4 and completes when 5 bytes are in.
                            if(ReadBuffer[0] <= AlreadReadCnt - 1)
                            {
                                break;
                            }
                            clsBLE.TXcnt = 0;
                        }
                    }
                    else
                    {
                        fts = FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR;
                        RetryCom = 3;
                    }
                    // Reply code 0xFC in byte 1, or a failed read, counts as a failed attempt: the
                    // first two lead to a resend through continue, and the third ends with
                    // FT_INVALID_PARAMETER.
                    if ((ReadBuffer[1] == 0xfc) || (fts != FTD2XX_NET.FTDI.FT_STATUS.FT_OK))
                    {
                        RetryCom++;
                        if (RetryCom < 3)
                        {
                            continue;
                        }
                        else
                        {
                            fts = FTD2XX_NET.FTDI.FT_STATUS.FT_INVALID_PARAMETER;
                        }
                    }
                    // Reply code 0xFD is reported as FT_OTHER_ERROR without a retry. It is tested
                    // after the retry block, so it also replaces FT_INVALID_PARAMETER when the
                    // last failed attempt carried it.
                    if (ReadBuffer[1] == 0xfd)
                    {
                        fts = FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR;
                    }
                }
                break;
            }
            index = 0;

            return fts;
        }

        public override FTD2XX_NET.FTDI.FT_STATUS SendUsb()
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();

            if (BusType != 100)
            {
                fts = USB_SendUsb();
            }
            else
            {
                fts = UART_SendUsb();
            }
            return fts;
        }

        /// <summary>
        /// Reads from the FTDI handle into the buffer passed in; within this class callers always
        /// pass the shared ReadBuffer.
        /// </summary>
        private FTD2XX_NET.FTDI.FT_STATUS SPI_ReadUsb(ref byte[] ReadBuffer, ref uint numBytesRead)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            fts = fm1.hFTDI.LSI_Read(ref ReadBuffer, ref numBytesRead);
            return fts;
        }

        /// <summary>
        /// Collects a BLE reply the same way UART_SendUsb does and sets numBytesRead to the number
        /// of bytes copied. With a BLE_Stage other than 11 it reads nothing and reports
        /// FT_OTHER_ERROR. Reply codes 0xFC and 0xFD in byte 1 both give FT_OTHER_ERROR here, with
        /// none of the retries UART_SendUsb makes.
        /// </summary>
        private FTD2XX_NET.FTDI.FT_STATUS UART_ReadUsb(ref byte[] ReadBuffer, ref uint numBytesRead)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();

            if (fm1.BLE_Stage == 11)
            {
                int AlreadReadCnt = 0;
                while (true)
                {
                    while (clsBLE.TXcnt == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        if (clsBLE.isBleFind == false)
                        {
                            return FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR;
                        }
                    }
                    for (; AlreadReadCnt < clsBLE.TXcnt; AlreadReadCnt++)
                    {
                        ReadBuffer[AlreadReadCnt] = clsBLE.TXdata[AlreadReadCnt];
                    }
                    numBytesRead = (uint)AlreadReadCnt;
                    if (ReadBuffer[0] <= AlreadReadCnt - 1)
                    {
                        break;
                    }
                    clsBLE.TXcnt = 0;
                }
            }
            else
            {
                fts = FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR;
            }
            if (ReadBuffer[1] == 0xfc)
            {
                fts = FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR;
            }
            if (ReadBuffer[1] == 0xfd)
            {
                fts = FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR;
            }

            return fts;
        }

        public override FTD2XX_NET.FTDI.FT_STATUS ReadUsb(ref byte[] ReadBuffer, ref uint numBytesRead)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            
            if (BusType != 100)
            {
                fts = SPI_ReadUsb(ref ReadBuffer, ref numBytesRead);
            }
            else
            {
                fts = UART_ReadUsb(ref ReadBuffer, ref numBytesRead);
            }
            return fts;
        }

        /// <summary>
        /// Clears the cached main and sub status words and the first 40 REGD slots of each
        /// configured axis; SetInitial_datas sets s_NumberOfRegTypes to that same 40.
        /// </summary>
        public override void InitDatas()
        {
            int i, j;

            for (j = 0; j < AxisConts; j++)
            {
                MSTS[j] = 0;
                SSTS[j] = 0;
                for (i = 0; i < 40; i++)
                {
                    REGD[j, i] = 0;
                }
            }
        }

        /// <summary>
        /// Handles axis 0 only: j is 0 and checkbit 0x01, so only bit 0 of InitAxis is tested. type
        /// 0 writes RENV2, RENV1 and 1199 to RegW[6] (RMG); then, unless the hardware name contains
        /// the checked text, RIOP is rewritten for every type. Everything goes out in one SendUsb
        /// after InitDatas has cleared the cached status and registers.
        /// </summary>
        public override FTD2XX_NET.FTDI.FT_STATUS InitPulseGenelator(int type)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            uint ReadedNum = 0;
            index = 0;

            //-------------------------------------
            int j = 0;
            int checkbit = 0x01;
            if ((InitAxis & checkbit) != 0)
            {
                if (type == 0)
                {
                    Write_REG_PileUp(c_renv2[j], (byte)checkbit, (byte)RegW[0]);
                    Write_REG_PileUp(c_renv1[j], (byte)checkbit, (byte)RegW[1]);
                    Write_REG_PileUp(1199, (byte)checkbit, (byte)RegW[6]);
                    // Register values are logged to MessStr as 8-digit hex unless DoNotHighlight
                    // is checked; the RENV1 default from SetInitial_datas appears as "   RENV1 =
                    // 00800002h".
                    if (fm1.DoNotHighlight.Checked == false)
                    {
                        if (type == 0)
                        {
                            fm1.MessStr[fm1.MessCnts++] = "   RENV2 = " + c_renv2[j].ToString("X08") + "h";
                            fm1.MessStr[fm1.MessCnts++] = "   RENV1 = " + c_renv1[j].ToString("X08") + "h";
                        }
                    }
                }
                // RIOP bit 0 starts from the shadow c_riop[0]. It is set when any of the first
                // four turn-on commands is 0x18 (type 0) and cleared when any of the first four
                // turn-off commands is 0x10 (other types). Example: c_riop[0] = 0x0101 and
                // c_ucom[0,0] = 0x10 with type 1 gives 0x0100, which is written and kept as the
                // new shadow.
                if (!(fm1.HARD_NAME[fm1.HardNum].Contains("FMC32")))
                {
                    uint wk = c_riop[j];
                    for (int i = 0; i < 4; i++)
                    {
                        if (type == 0 && c_scom[j, i] == 0x18)
                        {
                            ExSetting(3, 1, ref wk);
                        }
                        else if (type != 0 && c_ucom[j, i] == 0x10)
                        {
                            ExSetting(2, 1, ref wk);
                        }
                    }
                    Write_REG_PileUp(wk, (byte)checkbit, (byte)RegW[16]);
                    c_riop[j] = wk;
                }
            }

            checkbit = checkbit << 1;
            //-------------------------------------
            

            InitDatas();
            fts = SendUsb();

            return fts;
        }
        /// <summary>
        /// Applies one port change to WkRiop: com 2 clears the bits of PortSet, com 3 sets them,
        /// and any other com leaves WkRiop alone. With WkRiop 0x0101 and PortSet 1, com 2 gives
        /// 0x0100 and com 3 keeps 0x0101. A log line is added unless DoNotHighlight is checked or
        /// com is 0; for other com values its text part is empty.
        /// </summary>
        private void ExSetting(uint com, uint PortSet, ref uint WkRiop)
        {
            string s = "";
            if (com == 2)
            {
                // リセット
                PortSet = ~PortSet;
                WkRiop = WkRiop & PortSet;
                s = "0 (reset)";
            }
            else if (com == 3)
            {
                // ポートセット
                WkRiop = WkRiop | PortSet;
                s = "1 (set)";
            }
            if ((fm1.DoNotHighlight.Checked == false) && (com != 0))
            {
                fm1.MessStr[fm1.MessCnts++] = "   PORT0 = " + s;
            }
        }

        /// <summary>
        /// For each axis whose bit is set in InitAxis, piles every nonzero entry of its eight
        /// turn-off commands c_ucom as a command write, with that axis bit as Jsc (axis 1 uses
        /// 0x02). Zero entries are skipped rather than ending the list. Nothing is sent when no
        /// command was piled, and fts then stays at its default FT_OK.
        /// </summary>
        public override FTD2XX_NET.FTDI.FT_STATUS UndoPulseGenelator()
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            uint ReadedNum = 0;
            int i, j;

            index = 0;
            for (j = 0, i = 0x01; j < AxisConts; j++)
            { 
                if ((InitAxis & i) != 0)
                {
                    for (int k = 0; k < 8; k++)
                    {
                        if (c_ucom[j, k] != 0x00)
                        {
                            Write_COM_PileUp((byte)i, (byte)c_ucom[j, k]);
                        }
                    }
                }
                i = i << 1;
            }

            if (index > 0)
            {
                fts = SendUsb();
            }

            return fts;
        }

        /// <summary>
        /// Works on axis 0 with mask 0x01 whatever Axis is: when the first turn-on command is 0x18,
        /// RIOP bit 0 is set in the shadow and written. Otherwise nothing is sent and the default
        /// FT_OK is returned.
        /// </summary>
        public override FTD2XX_NET.FTDI.FT_STATUS ChangeExcitation_ON(int Axis)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();

            index = 0;

            //-------------------------------------
            if (c_scom[0, 0] == 0x18)
            {
                uint wk = c_riop[0];
                ExSetting(3, 1, ref wk);
                Write_REG_PileUp(wk, 0x01, (byte)RegW[16]);
                c_riop[0] = wk;
                fts = SendUsb();
            }
            //-------------------------------------

            return fts;
        }

        /// <summary>
        /// Mirror of ChangeExcitation_ON: when the first turn-off command of axis 0 is 0x10, RIOP
        /// bit 0 is cleared, written and kept in the shadow.
        /// </summary>
        public override FTD2XX_NET.FTDI.FT_STATUS ChangeExcitation_OFF(int Axis)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();

            index = 0;

            //-------------------------------------
            if (c_ucom[0, 0] == 0x10)
            {
                uint wk = c_riop[0];
                ExSetting(2, 1, ref wk);
                Write_REG_PileUp(wk, 0x01, (byte)RegW[16]);
                c_riop[0] = wk;
                fts = SendUsb();
            }
            //-------------------------------------
            return fts;
        }

        /// <summary>
        /// Reports 0 for every request; general excitation changes are not carried out by this
        /// device class.
        /// </summary>
        public override int ChangeExcitation_General(int Axis, ushort com, int type)
        {
            return 0;
        }

        /// <summary>
        /// Polls status once and answers whether the monitored axes may be treated as stopped.
        /// MoniAxis is a bit mask, and an axis is busy when bits 24-27 of its MSTS word are
        /// nonzero. When none is busy, ret is true only if the carried counter PreRegStatus is
        /// below 3. PreRegStatus is written back: 0 when busy or when the read failed, otherwise
        /// the incoming value whenever MoniAxis is 0 or names an axis below AxisConts.
        /// </summary>
        public override bool WaitStopMotion(int MoniAxis, int NextMoniAx, bool PreRegUse, ref int PreRegStatus, bool first, int A, int B)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            bool ret;
            int PCounter;
            int[] PreV = new int[MaxAxis];
            bool busy = false;

            PreRegUse = false;      // 未使用

            int tAxis = MoniAxis;
            // PreV gets PreRegStatus in each monitored axis slot and 0 elsewhere; the largest
            // monitored slot later becomes PCounter.
            for (int i = 0, t = tAxis; i < AxisConts; i++)
            {
                if ((t & 0x01) == 0x01)
                {
                    PreV[i] = PreRegStatus;
                }
                else
                {
                    PreV[i] = 0;
                }
                t = t >> 1;
            }

            PCounter = 0;
            ret = true;
            if (first == false)
            {
                fts = Read_STATUS();
            }
            else
            {
                fts = Read_STATUS_first();
            }
            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                for (int i = 0, t = tAxis; i < AxisConts; i++)
                {
                    if ((t & 0x01) == 0x01)
                    {
                        if (PreRegUse == false)
                        {
                            // Bits 24-27 hold the state nibble that GetStatusOfLSI decodes, where
                            // 0 is Stop; any other state marks the axis busy. MSTS[0] = 0x08000000
                            // (Accelerating) gives busy, ret false and PCounter 0.
                            if ((MSTS[i] & (0x0f << 24)) != 0x00)
                            {
                                ret = false;
                                PCounter = 0;
                                busy = true;
                                break;
                            }
                        }
                    }
                    t = t >> 1;
                }

                if (busy == false)
                {
                    if (tAxis == 0)
                    {
                        PCounter = PreRegStatus;
                    }
                    else
                    {
                        // PCを決定する
                        for (int i = 0, t = tAxis; i < AxisConts; i++)
                        {
                            if ((t & 0x01) == 0x01)
                            {
                                if (PCounter < PreV[i])
                                {
                                    PCounter = PreV[i];
                                }
                            }
                            t = t >> 1;
                        }
                    }
                }
            }
            else
            {
                ret = false;
            }
            // Example: MoniAxis 0b1, PreRegStatus 2 and an idle axis give PCounter 2 and ret true;
            // with PreRegStatus 3 the result is false although the axis is idle. A failed status
            // read leaves ret false and PCounter 0.
            if (busy == false && fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                if (PCounter < 3)
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }

            // Debug trace written when TstW is 1; it prints the main and sub status of slots 0 and
            // 1 in hex whatever AxisConts is, then the masks, the counter and the result.
            if (TstW == 1)
            {

                string s = MSTS[0].ToString("X4") + "h  " + MSTS[1].ToString("X4") + "h  ";
                s += "sub:" + SSTS[0].ToString("X4") + "h  " + SSTS[1].ToString("X4") + "h  ";
                s += " prss: " + PreV[0].ToString() + "  " + PreV[1].ToString();
                s += "  Axis: " + Convert.ToString(tAxis, 2);
                s += "  AxisCnts: " + Convert.ToString(AxisConts);
                s += "  PreRegStatus= " + PCounter.ToString();
                s += "  Tag= " + A.ToString() + "  " + B.ToString();
                if (ret)
                {
                    s += "  : OK";
                }
                else
                {
                    s += "  : xxxxxx";
                }
                s += "  ax = " + Convert.ToString(MoniAxis, 2) + ", " + Convert.ToString(NextMoniAx, 2);
                s += "  PreRegflag = " + Convert.ToString(PreRegStatus);
                s += "  PreReg = " + Convert.ToString(first);
                TstWriter.WriteLine(s);
            }
            // Written on every path, including the failed read, where it becomes 0.
            PreRegStatus = PCounter;
            return ret;

        }

        /// <summary>
        /// Sends command 0x31 with the all-axes mask 0x0F. On success 10 is returned in place of
        /// the caller's flag; on failure NowFlag is handed back unchanged.
        /// </summary>
        public override int StopCommand(int NowFlag)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();

            index = 0;
            Write_COM_PileUp(0x0F, 0x31);          // COM ALL AXIS ,STOPコマンド
            fts = SendUsb();

            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                return 10;
            }
            else
            {
                return NowFlag;
            }

        }



        // 個別設定時のレジスタ書き換え処理
        public override uint SetOptionRegDat(int RegNo, uint RegD, bool DefFlag, int SignalFlag, int LebelFlag)
        {
            //ドライバタイプのレジスタがないので、ダミー
            return RegD;
        }


        //---- 1パターンだけ実行 (Org等) ----
        public override int OneSetExecute(Form1 f, int NowFlag, int SelTag, ref int WaitCom)
        {
            // Writes one flowchart entry's registers and start commands in a single transfer. Each
            // axis set in AxisUse[SelTag] gets its first UsePatternMake_s pattern values; axes are
            // then grouped by start value so that one command write covers every axis sharing it.
            // WaitCom reports whether any axis's PRMD low nibble is 1, 2 or 3, and the return is
            // 10 on success or NowFlag.
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            int[] pos = new int[MaxAxis];
            int[] Start = new int[MaxAxis];
            int UseComFlag = 0;
            Form1 F = f;

            index = 0;
            int AxisBit = F.AxisUse[SelTag];
            for (int j = 0, k = 0x01; j < AxisConts; j++)
            {
                if ((AxisBit & 0x01) == 0x01)
                {
                    for (int pattern = 0; pattern < F.UsePatternMake_s; pattern++)
                    {
                        // PCL_REG_D[SelTag, j, pattern] is written to register RegW[CT[pattern]]
                        // with the axis bit k as Jsc, so UsePatternMake_s must stay below the
                        // first CT slot that holds -1 (slot 8).
                        Write_REG_PileUp(F.PCL_REG_D[SelTag, j, pattern], (byte)k, (byte)RegW[CT[pattern]]);
                    }

                    { //個別設定時のOff, Moving
                        pos[j] = 0;
                        Start[j] = 1;
                        uint ttt = F.PCL_REG_D[SelTag, j, F.PRMD_s];
                        // The condition reduces to: the low nibble of PRMD is 1, 2 or 3. The
                        // default 0x485 has nibble 5 and leaves UseComFlag at 0; 0x483 sets it.
                        if (!(((ttt & 0x00F) != 0x001) && ((ttt & 0x00F) != 0x002)) || ((ttt & 0x00F) == 0x003))
                        {
                            UseComFlag = 1;      // source list data に設定するか?
                        }
                    }
                }
                else
                {
                    Start[j] = 0;
                }
                k = k << 1;
                AxisBit = AxisBit >> 1;
            }
            int[] Command = new int[MaxAxis + 1];
            // Command[s - 0x40] collects the axis bits per start value, so start values must lie
            // in 0x40..0x44 to fit the five slots. Two axes both at 0x43 give Command[3] = 0x03
            // and a single command write.
            for (int j = 0, l = 0x01; j < AxisConts; j++) //COMM 処理
            {
                if (pos[j] == 0 && Start[j] == 1)
                {
                    int s = (int)F.PCL_REG_D[SelTag, j, F.START_s]; //Communication AxSel Set
                    Command[s - 0x40] = Command[s - 0x40] | l;
                }
                l = l << 1;
            }


            for (int j = 0; j < MaxAxis + 1; j++)
            {
                if (Command[j] != 0)
                {
                    // Start value 0x42 is sent as command 0x41 followed by 0x63. When bit 23 of
                    // the RENV1 shadow held by F.hPulGen is set, four 0x00 commands go between
                    // them. Every other start value j is sent as 0x40 + j.
                    if (j == 0x02)
                    {
                        Write_COM_PileUp((byte)Command[j], 0x41);//also FMC input mode

                        //also Stepping motor input mode
                        if ((F.hPulGen.c_renv1[0] & 0x00800000) != 0x00000000)
                        {
                            Write_COM_PileUp((byte)Command[j], 0x00);
                            Write_COM_PileUp((byte)Command[j], 0x00);
                            Write_COM_PileUp((byte)Command[j], 0x00);
                            Write_COM_PileUp((byte)Command[j], 0x00);
                        }
                        Write_COM_PileUp((byte)Command[j], 0x63);
                    }
                    else
                    {
                        Write_COM_PileUp((byte)Command[j], (byte)(0x40 + j));
                    }
                }
            }
            // One transfer carries all register writes followed by all start commands, so every
            // axis receives its registers before any start command is sent.
            fts = SendUsb();
            WaitCom = UseComFlag;
            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                return 10;
            }
            else
            {
                return NowFlag;
            }
        }

        public override int OrgOnePulseExe(Form1 f, int NowFlag, int SelTag)
        {
            return 0;
        }

        /// <summary>
        /// Returns true only when every configured axis matches: PRMD, RENV1, RENV2 and RIOP
        /// against columns 8, 11, 12 and 13, the live and default turn-on command counts and lists,
        /// and the turn-off command count and list. A mismatch clears ret, but the loops still run
        /// to the end.
        /// </summary>
        public override bool CheckRegInitialDat(UInt32[,] RegDat, UInt32[,] ComDat, Int32[] ComCnt, UInt32[,] U_ComDat, Int32[] U_ComCnt)
        {
            bool ret = true;

            for (int i = 0; i < AxisConts; i++)
            {
                if (c_prmd[i] != RegDat[i, 8]) ret = false;
                if (c_renv1[i] != RegDat[i, 11]) ret = false;
                if (c_renv2[i] != RegDat[i, 12]) ret = false;
                if (c_riop[i] != RegDat[i, 13]) ret = false;

                if (scomCnt[i] != ComCnt[i]) ret = false;
                if (scomCntDef[i] != ComCnt[i]) ret = false;
                for (int j = 0; j < scomCnt[i]; j++)
                {
                    if (c_scom[i, j] != ComDat[i, j]) ret = false;
                    if (c_scomDef[i, j] != ComDat[i, j]) ret = false;
                }
                if (ucomCnt[i] != U_ComCnt[i]) ret = false;
                for (int j = 0; j < ucomCnt[i]; j++)
                {
                    if (c_ucom[i, j] != U_ComDat[i, j]) ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Loads the per-axis shadows from the saved tables. Columns 0-2 feed both the display
        /// values (c_pulse, c_StartSpeed, c_TopSpeed) and the register shadows. The method also
        /// derives the ramp times and makes the loaded turn-on commands the new defaults.
        /// </summary>
        public override void SetRegInitialDat(UInt32[,] RegDat, UInt32[,] ComDat, Int32[] ComCnt, UInt32[,] U_ComDat, Int32[] U_ComCnt)
        {
            UInt32 kyori;
            double sec0;
            double sec1;

            for (int i = 0; i < AxisConts; i++)
            {
                c_pulse[i] = RegDat[i, 0];
                c_StartSpeed[i] = RegDat[i, 1];
                c_TopSpeed[i] = RegDat[i, 2];

                c_prmv[i] = RegDat[i, 0];
                c_prfl[i] = RegDat[i, 1];
                c_prfh[i] = RegDat[i, 2];
                c_prur[i] = RegDat[i, 4];
                c_prdr[i] = RegDat[i, 5];
                c_prmg[i] = RegDat[i, 6];
                c_prdp[i] = RegDat[i, 7];
                c_prmd[i] = RegDat[i, 8];
                c_prus[i] = RegDat[i, 9];
                c_prds[i] = RegDat[i, 10];
                c_renv1[i] = RegDat[i, 11];
                c_renv2[i] = RegDat[i, 12];

                // Ramp time = (FH - FL) * (UR + 1) * 2 / 9830.4, truncated to an integer. FH 1000,
                // FL 100 and UR 99 give 900 * 100 * 2 / 9830.4 = 18.3, so c_UpSec is 18. A zero DR
                // makes the down time equal to the up time.
                kyori = (c_prfh[i] - c_prfl[i]);
                sec0 = ((kyori * (c_prur[i] + 1.0)) * 2.0) / 9830.4;
                if (c_prdr[i] == 0)
                {
                    sec1 = sec0;
                }
                else
                {
                    sec1 = ((kyori * (c_prdr[i] + 1.0)) * 2.0) / 9830.4;
                }
                c_UpSec[i] = (UInt32)sec0;
                c_DownSec[i] = (UInt32)sec1;

                scomCnt[i] = ComCnt[i];
                // Loaded commands also become the defaults, so a CheckRegInitialDat with the same
                // tables afterwards finds both live and default lists equal.
                scomCntDef[i] = ComCnt[i];
                for (int j = 0; j < scomCnt[i]; j++)
                {
                    c_scom[i, j] = ComDat[i, j];
                    c_scomDef[i, j] = ComDat[i, j];
                }
                ucomCnt[i] = U_ComCnt[i];
                for (int j = 0; j < ucomCnt[i]; j++)
                {
                    c_ucom[i, j] = U_ComDat[i, j];
                }

                // c_comm[i] starts as 0x40 + i, but the loop after this one copies c_comm[0] into
                // slots 1-3, so all four end as 0x40 once axis 0 has been loaded.
                c_comm[i] = (uint)(0x40 + i);
            }
            for (int j = 1; j < 4; j++)
            {
                c_comm[j] = c_comm[0];
            }
        }

        /// <summary>
        /// Inverse of SetRegInitialDat for saving. Column 3 receives PRFH a second time, and
        /// columns 9 and 10 take PRUS and PRDS. All s_MaxComm command entries are copied, not just
        /// the counted ones.
        /// </summary>
        public override void GetRegInitialDat(UInt32[,] RegDat, UInt32[,] ComDat, UInt32[,] U_ComDat)
        {
            for (int i = 0; i < AxisConts; i++)
            {
                RegDat[i, 0] = c_prmv[i];
                RegDat[i, 1] = c_prfl[i];
                RegDat[i, 2] = c_prfh[i];
                RegDat[i, 3] = c_prfh[i];
                RegDat[i, 4] = c_prur[i];
                RegDat[i, 5] = c_prdr[i];
                RegDat[i, 6] = c_prmg[i];
                RegDat[i, 7] = c_prdp[i];
                RegDat[i, 8] = c_prmd[i];
                RegDat[i, 9] = c_prus[i];
                RegDat[i, 10] = c_prds[i];
                RegDat[i, 11] = c_renv1[i];
                RegDat[i, 12] = c_renv2[i];
                for (int j = 0; j < s_MaxComm; j++)
                {
                    ComDat[i, j] = c_scom[i, j];
                }
                for (int j = 0; j < s_MaxComm; j++)
                {
                    U_ComDat[i, j] = c_ucom[i, j];
                }
            }

        }

        /// <summary>
        /// Fallback used when saved settings could not be loaded. Register columns get the s_
        /// defaults, command counts return to their defaults, and each counted command entry, live
        /// and default, is zeroed and copied into both output tables. CCnt and defaultFlag end as
        /// 0; columns 3, 9 and 10 keep whatever was passed in.
        /// </summary>
        public override void Failed_LoadHardSet(ref UInt32[,] RegDat, ref UInt32[,] ComDat, ref UInt32[,] U_ComDat, ref Int32[] CCnt, ref Int32 defaultFlag)
        {
            for (int i = 0; i < AxisConts; i++)
            {
                RegDat[i, 0] = (uint)s_prmv;
                RegDat[i, 1] = (uint)s_prfl;
                RegDat[i, 2] = (uint)s_prfh;
                RegDat[i, 4] = (uint)s_prur;
                RegDat[i, 5] = (uint)s_prdr;
                RegDat[i, 6] = (uint)s_prmg;
                RegDat[i, 7] = (uint)s_prdp;
                RegDat[i, 8] = (uint)s_prmd;
                RegDat[i, 11] = (uint)s_renv1;
                RegDat[i, 12] = (uint)s_renv2;
                scomCnt[i] = scomCntDef[i];      // 初期ロードの情報をもたないので、デフォルトを適用する。
                for (int j = 0; j < scomCnt[i]; j++)
                {
                    c_scomDef[i, j] = 0x00;
                    c_scom[i, j] = c_scomDef[i, j];
                    ComDat[i, j] = c_scom[i, j];
                    U_ComDat[i, j] = c_scom[i, j];
                }
                CCnt[i] = 0;
                defaultFlag = 0;
            }
        }
        /// <summary>
        /// Stores the pattern mode chosen in the combo box for the selected tag and axis, picks a
        /// start value from it, refreshes the picture and the text, then runs CulcRegs. Mode 0
        /// gives 0x40, mode 1 gives 0x1C3, and modes 2 and above give 0x43. CulcRegs rewrites
        /// START_s with 0x40-0x43 whenever its calculation succeeds.
        /// </summary>
        public override void SetStartCommand(Form1 f, int SelTag)
        {
            Form1 F = f;
            int selectpatin = F.cb_PatMode.SelectedIndex;
            // Only the low nibble of the combo index is kept, so index 17 acts as mode 1.
            selectpatin = selectpatin & 0x0f;
            F.PTMODE[SelTag, SelAxis] = selectpatin;

            if (F.PTMODE[SelTag, SelAxis] < 2)  //0と1(L to H or H to L)
            {
                if (F.PTMODE[SelTag, SelAxis] == 0)
                {
                    F.PCL_REG_D[SelTag, SelAxis, F.START_s] = 0x40;
                }
                else //move
                {                    
                    F.PCL_REG_D[SelTag, SelAxis, F.START_s] = 0x1c3;
                }
            }
            else
            {
                F.PCL_REG_D[SelTag, SelAxis, F.START_s] = 0x43;
            }

            F.changeImage_pb1(SelTag, SelAxis);
            F.ChangePatternCreationText();
            /* Regs の再計算 */
            CulcRegs(F, SelTag);
        }

        /// <summary>
        /// Converts the user's speeds, ramp times and pulse count for the selected tag and axis
        /// into register values, shows derived figures on the form and records an error code.
        /// Validation is a chain of else-if tests, so only the first failing rule sets errcode, and
        /// b_go is enabled only after all of them pass. While ProFlag is set nothing is
        /// recalculated or displayed.
        /// </summary>
        public override void CulcRegs(Form1 f, int SelTag)
        {
            uint U3;
            uint U4;
            long tttt;
            double DD1;
            double DD2;
            int errcode;
            uint KEISUU;
            uint DOWNMOVE;
            uint WPRFH;
            uint WPRFL;
            uint WPRUR;
            uint WPRDR;
            uint WPRDP;
            uint mrmg;
            uint UpPulse;
            uint DownPulse;
            uint U0;
            uint TOP_SPEED;
            uint START_SPEED;
            uint UP_SEC;
            uint DOWN_SEC;
            uint PULSE;
            int opcode;
            int inchingSt;
            int[] aplang_sga = new int[MaxAxis];
            int[] PTMODEs16 = new int[MaxAxis];
            bool saturation;
            uint mrmd;
            int AnaSubCalc;
            bool goEnabled = false;

            Form1 F = f;
            if (F.ProFlag == true)
            {
                // まったくアップデートしない
            }
            else
            {
                errcode = 0;
                TOP_SPEED = F.PCL_SET_D[SelTag, SelAxis, F.TOP_SPEED_s];
                START_SPEED = F.PCL_SET_D[SelTag, SelAxis, F.START_SPEED_s];
                UP_SEC = F.PCL_SET_D[SelTag, SelAxis, F.UP_mSEC_s];
                DOWN_SEC = F.PCL_SET_D[SelTag, SelAxis, F.DOWN_mSEC_s];
                PULSE = F.PCL_SET_D[SelTag, SelAxis, F.PULSE_s];
                opcode = F.OPMODE[SelTag, SelAxis];
                inchingSt = F.pulse_cw[SelTag, SelAxis];
                // AnaSubCalc is the pattern mode. Modes 0 and 1 get no ramp, since every ramp
                // formula below yields 0 for them; modes 2 and 3 use two different formula sets.
                AnaSubCalc = F.PTMODE[SelTag, SelAxis];
                saturation = F.RMV_CCW_MAX;

                // 268435455 is 0x0FFFFFFF, the largest pulse count accepted; anything larger stops
                // here with error 12 and leaves the registers unchanged.
                if (PULSE > 268435455)
                {
                    errcode = 12;
                }
                else
                {
                    for (int k = 0; k < AxisConts; k++)
                    {
                        aplang_sga[k] = F.OPMODE[SelTag, k];
                        PTMODEs16[k] = F.PTMODE[SelTag, k];
                    }
                    // The low nibble of the axis's PRMD shadow is cleared and replaced by the
                    // operation code chosen from opcode, and bit 4 is set for inching unless
                    // opcode is 4. Example: c_prmd 0x485, opcode 5 with inching gives 0x480 |
                    // 0x010 | 0x002 = 0x492.
                    mrmd = c_prmd[SelAxis] & 0xfffffff0;

                    if (inchingSt == 1)
                    {
                        if (opcode != 4)
                        {
                            mrmd |= 0x010;
                        }
                    }
                    // Opcodes without a case, 6 among them, fall back to code 5 like opcode 0.
                    switch (opcode)
                    {
                        case 0: mrmd |= 0x005;  //    原点復帰動作（リミット付き）
                            break;

                        case 1: mrmd |= 0x001;  //    原点復帰動作（制限付き）
                            break;

                        case 4: mrmd |= 0x006;  //    ハード制限付き位置決め（絶対位置）
                            break;

                        case 5: mrmd |= 0x002;  //    対向原点復帰動作
                            break;

                        case 7: mrmd |= 0x003;  //    原点位置決め動作
                            break;

                        case 8: mrmd |= 0x004;  //    共通原点復帰動作
                            break;

                        default: mrmd |= 0x005;  //   原点復帰動作（リミット付き）
                            break;
                    }

                    // The assignments inside the test copy START_SPEED into U4 and TOP_SPEED into
                    // U3. Because || short-circuits, U3 is only assigned when U4 is nonzero, and
                    // in that case error 1 is set and U3 is not needed.
                    if ((U4 = START_SPEED) == 0 || (U3 = TOP_SPEED) == 0)
                    {
                        errcode = 1;            // 速度設定エラー
                    }
                    else if (U3 > 2457300 && AnaSubCalc > 0)
                    {
                        // The 2457300 limit applies to the top speed in modes 1-3 and to the start
                        // speed in mode 0, the speed that the mode 0 display below is based on.
                        errcode = 2;            // 周波数オーバー
                    }
                    else if (U4 > 2457300 && AnaSubCalc == 0)
                    {
                        errcode = 2;            // 周波数オーバー
                    }
                    else if (U3 <= U4 && AnaSubCalc > 1)
                    {
                        // Ramp modes (2 and 3) need a top speed above the start speed, else error
                        // 3. LPsel and LLsel are further form limits on the top speed (modes 1-3)
                        // and the start speed (every mode but 1), giving errors 9 and 10.
                        errcode = 3;            // No movement
                    }
                    else if ((U3 > F.LPsel) && (AnaSubCalc > 0))
                    {
                        errcode = 9;        // LPSEL over
                    }
                    else if ((U4 > F.LLsel) && (AnaSubCalc != 1))
                    {
                        errcode = 10;       // LLSEL over
                    }
                    else
                    {

                        if (U3 > U4)
                        {
                            U0 = U3;
                        }
                        else
                        {
                            U0 = U4;
                        }  //最大速度

                        // U0, the larger speed, selects the RMG value mrmg and the speed unit
                        // KEISUU. In every row but the last, KEISUU = 1200 / (mrmg + 1): 1199
                        // gives 1, 599 gives 2, 119 gives 10. Example: U0 = 50000 falls in the <
                        // 81920 row, so mrmg is 119 and KEISUU is 10.
                        if (U0 < 8192)
                        {
                            mrmg = 1199;
                            KEISUU = 1;
                        }
                        else if (U0 < 16384)
                        {
                            mrmg = 599;
                            KEISUU = 2;
                        }
                        else if (U0 < 40960)
                        {
                            mrmg = 239;
                            KEISUU = 5;
                        }
                        else if (U0 < 81920)
                        {
                            mrmg = 119;
                            KEISUU = 10;
                        }
                        else if (U0 < 163840)
                        {
                            mrmg = 59;
                            KEISUU = 20;
                        }
                        else if (U0 < 409600)
                        {
                            mrmg = 23;
                            KEISUU = 50;
                        }
                        else if (U0 < 819200)
                        {
                            mrmg = 11;
                            KEISUU = 100;
                        }
                        else if (U0 < 1638400)
                        {
                            mrmg = 5;
                            KEISUU = 200;
                        }
                        else if (U0 < 2457600)
                        {
                            mrmg = 3;
                            KEISUU = 300;
                        }
                        else
                        {
                            mrmg = 3;
                            KEISUU = 100;
                        }

                        // Speeds are stored in KEISUU units, so a start speed below one unit would
                        // become 0; that gives error 4 except for opcode 1.
                        if (U4 < KEISUU && opcode != 1)
                        {                      // 開始速度が最小分解能を下回った場合
                            errcode = 4;                         // 周波数エラー
                        }
                        else
                        {
                            // Integer division drops the remainders: KEISUU 10 with start 1000 and
                            // top 50000 gives WPRFL 100 and WPRFH 5000, while a top of 50009 still
                            // gives 5000.
                            WPRFL = U4 / KEISUU;
                            WPRFH = U3 / KEISUU;
                            // AcDcType 1 uses squared-speed formulas and replaces UP_SEC and
                            // DOWN_SEC with times recomputed from the rounded rate values. Other
                            // types use linear formulas and keep the requested times.
                            if (F.AcDcType == 1)
                            {
                                if (UP_SEC == 0)
                                {
                                    DD1 = 0;
                                    UP_SEC = 0;
                                }
                                else
                                {
                                    double wk1_UP_SEC = 0.0;
                                    if (AnaSubCalc == 2)
                                    {
                                        // Rate value from the requested time: UP_SEC * (mrmg + 1)
                                        // * 8192 / (FH² - FL²) - 1, rounded up; the time is then
                                        // recomputed from it as (FH - FL) * (rate + 1) * 2 /
                                        // 19660.8 and rounded up. Mode 3 uses 4096 and 4 / 9830.4
                                        // instead.
                                        DD1 = (double)UP_SEC * (mrmg + 1.0) * 8192.0 / ((double)WPRFH * WPRFH - (double)WPRFL * WPRFL) - 1.0;
                                        DD1 = Math.Ceiling(DD1);
                                        wk1_UP_SEC = Math.Ceiling(((double)WPRFH - WPRFL) * (DD1 + 1.0) * 2.0 / 19660.8);
                                    }
                                    else if (AnaSubCalc == 3)
                                    {
                                        DD1 = (double)UP_SEC * (mrmg + 1.0) * 4096.0 / ((double)WPRFH * WPRFH - (double)WPRFL * WPRFL) - 1.0;
                                        DD1 = Math.Ceiling(DD1);
                                        wk1_UP_SEC = Math.Ceiling(((double)WPRFH - WPRFL) * (DD1 + 1.0) * 4.0 / 9830.4);
                                    }
                                    else
                                    {
                                        DD1 = 0;
                                    }
                                    // In AcDcType 1 with a mode other than 2 or 3, wk1_UP_SEC
                                    // stays 0, so UP_SEC becomes 0 and the later checks treat the
                                    // up ramp as absent.
                                    UP_SEC = (uint)wk1_UP_SEC;
                                }
                                if (DOWN_SEC == 0)
                                {
                                    DD2 = 0;
                                    DOWN_SEC = 0;
                                }
                                else
                                {
                                    double wk1_UP_SEC = 0.0;
                                    if (AnaSubCalc == 2)
                                    {
                                        DD2 = (double)DOWN_SEC * (mrmg + 1.0) * 8192.0 / ((double)WPRFH * WPRFH - (double)WPRFL * WPRFL) - 1.0;
                                        DD2 = Math.Ceiling(DD2);
                                        wk1_UP_SEC = Math.Ceiling(((double)WPRFH - WPRFL) * (DD2 + 1.0) * 2.0 / 19660.8);
                                    }
                                    else if (AnaSubCalc == 3)
                                    {
                                        DD2 = (double)DOWN_SEC * (mrmg + 1.0) * 4096.0 / ((double)WPRFH * WPRFH - (double)WPRFL * WPRFL) - 1.0;
                                        DD2 = Math.Ceiling(DD2);
                                        wk1_UP_SEC = Math.Ceiling(((double)WPRFH - WPRFL) * (DD2 + 1.0) * 4.0 / 9830.4);
                                    }
                                    else
                                    {
                                        DD2 = 0;
                                    }
                                    DOWN_SEC = (uint)wk1_UP_SEC;
                                }
                            }
                            else
                            {
                                if (AnaSubCalc == 2)
                                {
                                    // Linear formula: rate = UP_SEC * 4915.2 / (FH - FL) - 1,
                                    // truncated by the uint cast below. FH 5000, FL 100 and UP_SEC
                                    // 100 give 100 * 4915.2 / 4900 - 1 = 99.3, so WPRUR is 99.
                                    // Mode 3 uses 2457.6, half the factor.
                                    DD1 = (double)UP_SEC * 4915.2 / (WPRFH - (double)WPRFL) - 1;
                                    DD2 = (double)DOWN_SEC * 4915.2 / (WPRFH - (double)WPRFL) - 1;
                                }
                                else if (AnaSubCalc == 3)
                                {
                                    DD1 = (double)UP_SEC * 2457.6 / (WPRFH - (double)WPRFL) - 1;
                                    DD2 = (double)DOWN_SEC * 2457.6 / (WPRFH - (double)WPRFL) - 1;
                                }
                                else
                                {
                                    DD1 = 0;
                                    DD2 = 0;
                                }
                                // A zero up time forces DD1 to 1 here while a zero down time gives
                                // 0. The up rate is set back to 0 after the range check whenever
                                // UP_SEC is 0.
                                if (UP_SEC == 0)
                                {
                                    DD1 = 1;
                                }
                                if (DOWN_SEC == 0)
                                {
                                    DD2 = 0;
                                }
                            }
                            WPRUR = (uint)DD1;
                            WPRDR = (uint)DD2;
                            // Rates must fit in 16 bits: 65535 is the largest accepted value,
                            // otherwise error 5 for the up ramp or 6 for the down ramp.
                            if (WPRUR > 65535)
                            {
                                errcode = 5;                        // NG：UP時間オーバ
                            }
                            else if (WPRDR > 65535)
                            {
                                errcode = 6;                        // NG：DOWN時間オーバ
                            }
                            else
                            {
                                // Pulses spent ramping in mode 2: (FH + FL - 0.5)(FH - FL)(rate +
                                // 1) / ((mrmg + 1) * 8192). With FH 5000, FL 100, rate 99 and mrmg
                                // 119 that is 5099.5 * 4900 * 100 / 983040 = 2541.9, so UpPulse is
                                // 2541. Mode 3 uses (FH + FL)(FH - FL + 0.25) over 4096.
                                double area = 0;
                                if (AnaSubCalc == 2)
                                {
                                    area = ((double)WPRFH + WPRFL - 0.5) * ((double)WPRFH - WPRFL);
                                    DD1 = area * (WPRUR + 1.0) / ((mrmg + 1.0) * 8192.0);
                                    DD2 = area * (WPRDR + 1.0) / ((mrmg + 1.0) * 8192.0);
                                }
                                else if (AnaSubCalc == 3)
                                {
                                    area = ((double)WPRFH + WPRFL) * ((double)WPRFH - WPRFL + 0.25);
                                    DD1 = area * (WPRUR + 1.0) / ((mrmg + 1.0) * 4096.0);
                                    DD2 = area * (WPRDR + 1.0) / ((mrmg + 1.0) * 4096.0);
                                }
                                else
                                {
                                    DD1 = 0;
                                    DD2 = 0;
                                }
                                if (UP_SEC == 0)
                                {
                                    DD1 = 0;
                                    WPRUR = 0;
                                }
                                if (DOWN_SEC == 0)
                                {
                                    DD2 = 0;
                                    WPRDR = 0;
                                    WPRDP = 0;
                                }
                                UpPulse = (uint)DD1;
                                DownPulse = (uint)DD2;
                                // Pulses left at top speed = total minus both ramps. PULSE 10000
                                // with 2541 pulses up and 2541 down leaves 4918.
                                DOWNMOVE = PULSE;
                                DOWNMOVE = DOWNMOVE - UpPulse - DownPulse;

                                // The subtraction is unsigned, so a shortfall wraps and the int
                                // cast shows it as negative: PULSE 4000 with 5082 ramp pulses
                                // gives error 7. Opcode 1 accepts any result because its PRMV is
                                // set to 0 below.
                                if ((int)DOWNMOVE < 0 && opcode != 1)
                                {
                                    errcode = 7;
                                }
                                else
                                {
                                    F.l_PRMV.Text = DOWNMOVE.ToString("d");
                                    // Ramp modes publish the pulse counts and set RDP to the
                                    // down-ramp pulses. Mode 2 clears PRMD bit 5, and its mask
                                    // also clears bits 30-31; mode 3 sets bit 5. The start value
                                    // becomes 0x42 when the displayed up pulses are "0" and 0x43
                                    // otherwise, while modes 0 and 1 get 0x40 and 0x41 and an RDP
                                    // of 0.
                                    if (AnaSubCalc > 1)
                                    {
                                        F.l_UpPulse.Text = UpPulse.ToString("d");
                                        F.l_DwPulse.Text = DownPulse.ToString("d");
                                        WPRDP = DownPulse;
                                        if (AnaSubCalc == 2)
                                        {
                                            mrmd &= 0x3FFFFFDF;
                                        }
                                        else
                                        {
                                            mrmd |= 0x020;
                                        }
                                        if (F.l_UpPulse.Text == "0")
                                        {
                                            F.PCL_REG_D[SelTag, SelAxis, F.START_s] = 0x42;
                                        }
                                        else
                                        {
                                            F.PCL_REG_D[SelTag, SelAxis, F.START_s] = 0x43;
                                        }
                                    }
                                    else
                                    {
                                        if (AnaSubCalc == 0)
                                        {
                                            F.PCL_REG_D[SelTag, SelAxis, F.START_s] = 0x40;
                                        }
                                        else
                                        {
                                            F.PCL_REG_D[SelTag, SelAxis, F.START_s] = 0x41;
                                        }
                                        WPRDP = 0;
                                    }

                                    // The speed shown is the register value times 1200 / (mrmg +
                                    // 1), which equals KEISUU in every row but the last: WPRFH
                                    // 5000 with mrmg 119 shows 50000, and mode 0 shows the FL
                                    // speed instead. The top-speed time is DOWNMOVE / speed *
                                    // 1000, e.g. 4918 / 50000 * 1000 = 98.
                                    if (AnaSubCalc == 0)
                                    {
                                        DD1 = WPRFL * 1200.0 / (mrmg + 1.0);
                                        F.l_PRFH.Text = ((int)DD1).ToString("d");
                                    }
                                    else
                                    {
                                        DD1 = WPRFH * 1200.0 / (mrmg + 1.0);
                                        F.l_PRFH.Text = ((int)DD1).ToString("d");
                                    }
                                    tttt = (long)(DOWNMOVE * 1.0 / DD1 * 1000.0);
                                    F.l_TopTime.Text = tttt.ToString("d");
                                    DD1 = WPRFL * 1200.0 / (mrmg + 1.0);
                                    F.l_PRFL.Text = ((int)DD1).ToString("d");
                                    // KEISUU is reused here to hold FH - FL in register units. The
                                    // shown ramp time is (FH - FL)(rate + 1) / 4915.2 in mode 2,
                                    // e.g. 4900 * 100 / 4915.2 = 99.7, displayed as 99; mode 3
                                    // divides by 2457.6.
                                    KEISUU = WPRFH - WPRFL;
                                    if (AnaSubCalc == 2)
                                    {
                                        DD1 = (double)KEISUU * (WPRUR + 1.0) / 4915.2;
                                        DD2 = (double)KEISUU * (WPRDR + 1.0) / 4915.2;
                                    }
                                    else if (AnaSubCalc == 3)
                                    {
                                        DD1 = (double)KEISUU * (WPRUR + 1.0) / 2457.6;
                                        DD2 = (double)KEISUU * (WPRDR + 1.0) / 2457.6;
                                    }
                                    else
                                    {                   // 試運転ボタンが無効
                                        DD1 = 0;
                                        DD2 = 0;
                                    }
                                    // A zero down rate with a nonzero down time shows the up-ramp
                                    // time for the down ramp as well.
                                    if (WPRDR == 0 && DOWN_SEC != 0)
                                    {
                                        DD2 = DD1;
                                    }
                                    F.l_UpTime.Text = ((int)DD1).ToString("d");
                                    F.l_DwTime.Text = ((int)DD2).ToString("d");
                                    // PRMV gets 0 for opcode 1, the form's AnalysisPositioning
                                    // offset plus PULSE for opcode 6, and PULSE for every other
                                    // opcode; the remaining registers are stored as computed.
                                    if (opcode == 1) // 制限付き原点復帰
                                    {
                                        F.PCL_REG_D[SelTag, SelAxis, F.PRMV_s] = 0; //カンチガイしそうなので0の方がいい
                                    }
                                    else if (opcode == 6)
                                    {
                                        F.PCL_REG_D[SelTag, SelAxis, F.PRMV_s] = (uint)(F.AnalysisPositioning + PULSE);
                                    }
                                    else
                                    {
                                        F.PCL_REG_D[SelTag, SelAxis, F.PRMV_s] = PULSE;
                                    }
                                    F.PCL_REG_D[SelTag, SelAxis, F.PRFL_s] = WPRFL;
                                    F.PCL_REG_D[SelTag, SelAxis, F.PRFH_s] = WPRFH;
                                    F.PCL_REG_D[SelTag, SelAxis, F.PRUR_s] = WPRUR;
                                    F.PCL_REG_D[SelTag, SelAxis, F.PRDR_s] = WPRDR;
                                    F.PCL_REG_D[SelTag, SelAxis, F.PRMG_s] = mrmg;
                                    F.PCL_REG_D[SelTag, SelAxis, F.PRDP_s] = WPRDP;
                                    F.PCL_REG_D[SelTag, SelAxis, F.PRMD_s] = mrmd;

                                    // Error 100001 is recorded for ramp modes with zero up pulses
                                    // when the hardware name contains the checked text. b_go is
                                    // still enabled, because the registers have already been
                                    // stored.
                                    if ((AnaSubCalc == 2 || AnaSubCalc == 3)
                                        && F.l_UpPulse.Text == "0"
                                        && F.HARD_NAME[F.HardNum].Contains("FMC32"))
                                    {
                                        errcode = 100001;
                                    }
                                    F.b_go.Enabled = true;
                                    goEnabled = true;
                                }
                            }
                        }
                    }
                }
                // b_go is disabled whenever a validation failed. SetMessErr shows the code,
                // ErrorType stores it offset by 1000 (error 7 becomes 1007) or 0 on success, and
                // DispRegs refreshes the register view in every case.
                if (goEnabled == false)
                {
                    F.b_go.Enabled = false;
                }
                F.SetMessErr(errcode);
                if (errcode == 0)
                {
                    F.ErrorType[SelTag] = 0x00;
                }
                else
                {
                    F.ErrorType[SelTag] = errcode + 1000;
                }
                F.DispRegs(SelTag);
            }
        }

        /// <summary>
        /// Sends the two-byte check request and reads a version and a baud-rate code from the
        /// reply, with 255 meaning no usable reply. fm1.AllReadUsb runs first when BLE_Stage is 0.
        /// Example: reply bytes 2-4 of 0x01, 0x23, 0x05 give CpuVer 0x0123 (1 * 256 + 35 = 291) and
        /// a return of 5.
        /// </summary>
        public override int CheckHardType() // 繋がったHWを認識する。
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            int BaudRate = 255;

            index = 0;
            if (fm1.BLE_Stage == 0)
            {
                fm1.AllReadUsb();
            }

            PileUpBuffer[index++] = 0xf0;                            // Command CHECK STAGE コマンド
            PileUpBuffer[index++] = 0x41;                            // 

            fts = SendUsb();
            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                // The reply length is its byte 0 + 1, over FTDI and BLE alike.
                if (ReadBuffer[0] + 1 >= 6)
                {
                    fm1.CpuVer = (ushort)((ReadBuffer[2] * MAX_REG) + ReadBuffer[3]);
                    BaudRate = ReadBuffer[4];
                }
                else
                {
                    BaudRate = 255;
                }
            }
            return BaudRate;
        }



        /// <summary>
        /// Probes device selects 0-3: it writes 0x12345678 to the register picked by CT[PRMV_s],
        /// reads it back, and marks the device present when REGD[0, 11] reads 0x02345678, the
        /// written value with its top four bits cleared. A present device has the register cleared
        /// again. Ds is restored afterwards; the first present device is selected in the form and
        /// fts becomes FT_OK, or FT_OTHER_ERROR when none answered.
        /// </summary>
        public override void CheckHard(ref FTD2XX_NET.FTDI.FT_STATUS fts)
        {
            for (int d = 0; d < 4; d++)
            {
                fm1.UseDevNo[d] = false;
            }
            int orgDs = Ds;
            for (Ds = 0; Ds < 4; Ds++)                  // ４つの Deviceをチェック
            {
                index = 0;
                uint ReadedNum = 0;

                // レジスタに０以外を入れる、 ２バイト目が０以外であることが条件
                Write_REG_PileUp(0x12345678, 0x01, (byte)RegW[CT[fm1.PRMV_s]]);
                fts = SendUsb();
                fm1.AllReadUsb();

                // REG を読み取る、 ０以外を読み取れることが条件
                Read_REG_PileUp((byte)RegR[CT[fm1.PRMV_s]]);
                fts = SendUsb();

                if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    fts = ReadUsb(ref ReadBuffer, ref ReadedNum);
                    // The reply is decoded as register index 11 (RMV, 4 bytes), so the comparison
                    // assumes CT[PRMV_s] is 11.
                    PickUpRegdat(11, 2);
                    if (REGD[0, 11] == 0x02345678)
                    {
                        Write_REG_PileUp(0x0000, 0x01, (byte)RegW[CT[fm1.PRMV_s]]);
                        fts = SendUsb();
                        fm1.UseDevNo[Ds] = true;
                    }
                }

                index = 0;

                // スレーブ セレクト信号のリセット
                SPI_Dumy_PileUp();
                fts = SendUsb();
            }
            Ds = orgDs;

            int iii = -1;
            for (int d = 0; d < 4; d++)
            {
                if (fm1.UseDevNo[d] == true)
                {
                    iii = d;
                    break;
                }
            }

            if (iii >= 0)
            {
                fts = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;
                fm1.cb_DevSelNum.SelectedIndex = iii;
                fm1.CheckConected(false);
            }
            else
            {
                fts = FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR;
            }
        }

        /// <summary>
        /// Fills the device tables the base class works from: names and read/write codes for the 20
        /// registers, the CT map from pattern slot to register index, frame byte counts and
        /// per-axis defaults. The order of RegName, RegR and RegW matches the index constants and
        /// RegByte.
        /// </summary>
        public override void SetInitial_datas()
        {
            UseSAccel = true;
            DeviceType = "PCD2112";
            MaxRegs = 20;
            s_NumberOfRegTypes = 40;
            s_NumberOfSetRegs = 39;
            DefaultCnt = 0x0b;
            // MaxRegs matches the 20 entries of RegName, RegR, RegW and RegByte.
            PortConts = 2;

            ReadF[0] = 1;   // dummy
            ReadF[1] = 1;   // dummy
            ReadF[2] = 1;   // dummy
            ReadF[3] = 1;   // dummy
            ReadF[4] = 1;   // dummy
            ReadF[5] = 1;   // dummy
            ReadF[6] = 1;   // dummy
            ReadF[7] = 1;   // dummy
            ReadF[8] = 1;   // dummy
            ReadF[9] = 1;   // dummy
            ReadF[10] = 1;  // dummy
            ReadF[11] = 1;   // dummy
            ReadF[12] = 1;  // dummy
            ReadF[13] = 1;  // dummy
            ReadF[14] = 4;   // dummy
            ReadF[15] = 3;   // dummy
            ReadF[16] = 2;   // dummy
            ReadF[17] = 2;   // dummy
            ReadF[18] = 2;   // dummy
            ReadF[19] = 2;   // dummy

            RegName[0] = "RENV2";    //wite    A
            RegName[1] = "RENV1";    //wite    A
            RegName[2] = "RDS";    //read
            RegName[3] = "RUS";    //read
            RegName[4] = "RDR";    //read
            RegName[5] = "RUR";    //read
            RegName[6] = "RMG";    //read
            RegName[7] = "RDP";    //read
            RegName[8] = "RFL";    //read
            RegName[9] = "RFH1";    //read
            RegName[10] = "RFH2";    //read
            RegName[11] = "RMV";    //read
            RegName[12] = "RMD";    //read
            RegName[13] = "RCOM";    //wite    A
            RegName[14] = "RSTS";    //read
            RegName[15] = "RIST";    //read
            RegName[16] = "RIOP";    //read
            RegName[17] = "RCUN";    //read
            RegName[18] = "RDWC";    //read
            RegName[19] = "RSPD";    //read

            // --------------------
            //ドライバ依存
            //    READ pcd2112
            RegR[0] = 0x04;    //  Renv2
            // GetNumber must list exactly these codes with the same indices, or reads and writes
            // take the wrong width from RegByte.
            RegR[1] = 0x08;    //  Renv1
            RegR[2] = 0x0C;    //  Rds
            RegR[3] = 0x0E;    //  Rus
            RegR[4] = 0x10;    //  Rdr
            RegR[5] = 0x12;    //  Rur
            RegR[6] = 0x14;    //  Rmg
            RegR[7] = 0x16;    //  Rdp
            RegR[8] = 0x19;    //  Rfl
            RegR[9] = 0x1B;    //  Rfh1
            RegR[10] = 0x1D;   //  Rfh2
            RegR[11] = 0x1F;   //  Rmv
            RegR[12] = 0x23;   //  Rmd
            RegR[13] = 0x25;   //  Rcom
            RegR[14] = 0x26;   //  Rsts
            RegR[15] = 0x2A;   //  Rist
            RegR[16] = 0x2C;   //  Riop
            RegR[17] = 0x2E;   //  Rcun
            RegR[18] = 0x32;   //  Rdwc
            RegR[19] = 0x36;   //  Rspd

            //   WRITE  pcd2112
            RegW[0] = 0x04;    //  Renv2
            // Write codes equal the read codes one for one, so GetNumber serves both tables.
            RegW[1] = 0x08;    //  Renv1
            RegW[2] = 0x0C;    //  Rds
            RegW[3] = 0x0E;    //  Rus
            RegW[4] = 0x10;    //  Rdr
            RegW[5] = 0x12;    //  Rur
            RegW[6] = 0x14;    //  Rmg
            RegW[7] = 0x16;    //  Rdp
            RegW[8] = 0x19;   //  Rfl
            RegW[9] = 0x1B;   //  Rfh1
            RegW[10] = 0x1D;  //  Rfh2
            RegW[11] = 0x1F;  //  Rmv
            RegW[12] = 0x23;  //  Rmd
            RegW[13] = 0x25;  //  Rcom
            RegW[14] = 0x26;  //  Rsts
            RegW[15] = 0x2A;  //  Rist
            RegW[16] = 0x2C;  //  Riop
            RegW[17] = 0x2E;  //  Rcun
            RegW[18] = 0x32;  //  Rdwc
            RegW[19] = 0x36;  //  Rspd

            // 先頭にデータを持つレジスタをI2Cのアドレスで取得するようにしてあります
            //CT : (0 : RMV , 1: RFL, 2: RFH1, 3: RUR, 4: RDR, 5: RMG, 6:RDP,   7: RMD,     8: free, 9: RUS,  10:RDS, 11:RENV1, 12:RENV2, 13: free)
            CT[0] = 11;       //  O  RMV
            // CT maps a pattern slot (0 RMV, 1 RFL, ... 12 RENV2) to a register index; slots 8 and
            // 13 hold -1 and must never be used as indices. OneSetExecute, CheckHard and the
            // generators all go through this map, e.g. CT[5] = 6 selects RegW[6] = 0x14.
            CT[1] = 8;        //  O  RFL
            CT[2] = 9;       //  X  RFH1
            CT[3] = 5;        //  O  RUR
            CT[4] = 4;        //  O  RDR
            CT[5] = 6;        //  O  RMG
            CT[6] = 7;        //  O  RDP
            CT[7] = 12;        //  O  RMD
            CT[8] = -1;          // X  free

            CT[9] = 3;        //  O
            CT[10] = 2;       //  SS not use
            CT[11] = 1;       //  RENV1
            CT[12] = 0;       //  RENV2
            CT[13] = -1;         //  free

            // Protocol Byte Count
            // Writeの場合
            // byte[0] 0x4 ( I2C address)
            // byte[1] R/W, 軸選択, レジスタアドレス
            // byte[2] data
            // 
            // Readの場合
            // byte[0] 0x4 ( I2C address)
            // byte[1] R/W, 軸選択, レジスタアドレス
            // byte[2] 読み出し用バイト数
            SendByte[0] = 0x04;    //110   renv2
            // Byte counts for the first eight registers: 4 for RENV2, 3 for RMG and 2 for the
            // rest.
            SendByte[1] = 0x02;    //111   renv1
            SendByte[2] = 0x02;    //112   rds
            SendByte[3] = 0x02;    //113   rus
            SendByte[4] = 0x02;    //114   rdr
            SendByte[5] = 0x02;    //115   rur
            SendByte[6] = 0x03;    //116   rmg
            SendByte[7] = 0x02;    //117   rdp

            // 個別初期値の初期化
            for (int i = 0; i < 4; i++)
            {
                // Per-axis defaults: RMG 1199, the same value InitPulseGenelator and SendExeDatas
                // send, PRMD 0x485, and RENV1 (8 << 20) + 2 = 0x00800002, which has bit 23 set,
                // the bit CdwCheck and ExCdwSet test. RENV2 is assigned twice and ends as 0x0101.
                c_prmg[i] = 1199;
                c_prmd[i] = 0x485;
                c_renv1[i] = (8 << 20) + (2 << 0);
                c_renv2[i] = 0;
                c_renv2[i] = 0x0101;
            }
        }


        // マニュアル記載の位置に目的のファンクションをよぶようにするために新規作製。
        public override bool Generate_CSharp_Source(Form1 f, string PclFileName)
        {
            // Writes sample_Data.cs and sample_Flow.cs and copies two support sources next to
            // them. Each flowchart row from 2 on that has a tool yields a data block or a flow
            // statement: the high byte of COMM[tool, 0] picks the kind (0 motion, 1 register
            // arithmetic, 2 branch, 3 wait, 4 other) and the low byte the variant. Returns false
            // when writing failed; a copy failure only shows a message.
            bool ret = true;
            int FCnt = (fm1.FlowChart.RowCount - 3) / 2;
            string wstr;
            string openPath = fm1.CurDir + "\\GenelatSource\\PCD2112_sample";
            string outPath = fm1.CurDir + "\\Samples\\cs";

            // The Samples\\cs folder and its subfolder are created when missing; existing output
            // files are overwritten because the writers open with append false.
            if (!System.IO.Directory.Exists(outPath))
            {
                System.IO.Directory.CreateDirectory(outPath);
            }

            outPath = outPath + "\\PCD2112_sample";
            if (!System.IO.Directory.Exists(outPath))
            {
                System.IO.Directory.CreateDirectory(outPath);
            }

            string fileData = outPath + "\\sample_Data.cs";
            string fileFlow = outPath + "\\sample_Flow.cs";

            System.IO.StreamWriter sw_data = null;
            System.IO.StreamWriter sw_flow = null;

            try
            {
                sw_data = new System.IO.StreamWriter(fileData, false, System.Text.Encoding.GetEncoding("UTF-8"));
                sw_flow = new System.IO.StreamWriter(fileFlow, false, System.Text.Encoding.GetEncoding("UTF-8"));
                string fname = "<<Not set>>";    // file path の分解
                string dname = "<<Not set>>";    // file path の分解
                GetFileInfo(PclFileName, ref fname, ref dname);

                FlowSampleHeader(sw_flow, FCnt, fname, dname);   //共通ヘッダー
                DataSampleHeader(sw_data, fname, dname);   //共通ヘッダー
                int cnt = 0;
                int addFlow = 0;
                for (int i = 2; i < fm1.FlowChart.RowCount; ++i)
                {
                    // The row Tag holds the tool number; rows whose tool number or ToolSel entry
                    // is negative produce nothing.
                    int tool = System.Convert.ToInt32(fm1.FlowChart[0, i].Tag);
                    if ((tool >= 0) && (fm1.ToolSel[tool] >= 0))
                    {
                        // bunki and jyouken split COMM[tool, 0] into its high and low bytes:
                        // 0x0204 is kind 2 (branch) with variant 4 (register equal to a constant).
                        byte bunki = (byte)((fm1.COMM[tool, 0] & 0xFF00) >> 8);
                        byte jyouken = (byte)(fm1.COMM[tool, 0] & 0x00FF);
                        //------------------------------------------------
                        if (bunki == 0)
                        {
                            /////////////コメント
                            wstr = "             ";
                            // Motion entries are elements of one RegDat initializer. Each new
                            // entry first closes the previous block with "}," once at least one
                            // block exists, and the last block is closed after the loop.
                            if (addFlow > 0)
                            {
                                sw_data.WriteLine("             },");
                            }
                            StrOutComment(sw_data, fm1.Comnt[tool], cnt, wstr);

                            // A COMM[tool, 3] of 0 means a single pattern: nine values for axis 0,
                            // eight registers in hex plus the start value, when its bit is set in
                            // AxisUse, and one MotioneProcess call with the running block number
                            // addFlow. Otherwise the entry expands to a set of sub-patterns.
                            if (fm1.COMM[tool, 3] == 0)
                            {
                                sw_data.WriteLine(wstr + "{");
                                int work = fm1.AxisUse[tool];
                                wstr = "               ";
                                int i2 = 0;
                                sw_data.WriteLine(wstr + "// X-axis -----------------------");
                                if ((work & 0x01) == 0x01)
                                {
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D[tool, i2, fm1.PRMV_s].ToString("X08") + ", // RMV");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D[tool, i2, fm1.PRFL_s].ToString("X08") + ", // RFL");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D[tool, i2, fm1.PRFH_s].ToString("X08") + ", // RFH1");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D[tool, i2, fm1.PRUR_s].ToString("X08") + ", // RUR");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D[tool, i2, fm1.PRDR_s].ToString("X08") + ", // RDR");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D[tool, i2, fm1.PRMG_s].ToString("X08") + ", // RMG");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D[tool, i2, fm1.PRDP_s].ToString("X08") + ", // RDP");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D[tool, i2, fm1.PRMD_s].ToString("X08") + ", // RMD");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D[tool, i2, fm1.START_s].ToString("X02") + "  // Start command");
                                }
                                wstr = "            ";
                                StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, wstr, wstr);
                                sw_flow.WriteLine(wstr + "fm1.hFlow.MotioneProcess(fm1, " + addFlow.ToString() + ");");
                                sw_flow.WriteLine("");
                                addFlow++;
                            }
                            else
                            {
                                wstr = "            ";
                                StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, wstr, wstr);
                                // COMM[tool, 3] - 1 selects the sub-pattern set, so a value of 1
                                // selects set 0; each of its PCL_REG_D_cnt patterns becomes its
                                // own block and call.
                                int SubAxis = fm1.COMM[tool, 3] - 1;
                                for (int k = 0; k < fm1.PCL_REG_D_cnt[SubAxis]; k++)
                                {
                                    wstr = "             ";
                                    StrOutMulti(sw_data, wstr, k, fm1.PCL_REG_D_cnt[SubAxis]);
                                    sw_data.WriteLine(wstr + "{");
                                    wstr = "               ";
                                    int i2 = 0;
                                    sw_data.WriteLine(wstr + "// X-axis -----------------------");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D_sub[SubAxis, k, i2, fm1.PRMV_s].ToString("X08") + ", // PRMV");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D_sub[SubAxis, k, i2, fm1.PRFL_s].ToString("X08") + ", // PRFL");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D_sub[SubAxis, k, i2, fm1.PRFH_s].ToString("X08") + ", // PRFH");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D_sub[SubAxis, k, i2, fm1.PRUR_s].ToString("X08") + ", // PRUR");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D_sub[SubAxis, k, i2, fm1.PRDR_s].ToString("X08") + ", // PRDR");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D_sub[SubAxis, k, i2, fm1.PRMG_s].ToString("X08") + ", // PRMG");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D_sub[SubAxis, k, i2, fm1.PRDP_s].ToString("X08") + ", // PRDP");
                                    sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D_sub[SubAxis, k, i2, fm1.PRMD_s].ToString("X08") + ", // PRMD");
                                    // A start value of 0x42 is emitted as 0xFF with a warning note
                                    // instead of the value itself.
                                    if (fm1.PCL_REG_D_sub[SubAxis, k, i2, fm1.START_s] == 0x42)
                                    {
                                        sw_data.WriteLine(wstr + "  0xFF  // Start command (Warning)");
                                    }
                                    else
                                    {
                                        sw_data.WriteLine(wstr + "  0x" + fm1.PCL_REG_D_sub[SubAxis, k, i2, fm1.START_s].ToString("X02") + "  // Start command");
                                    }
                                    // Inner blocks of a set are closed here; the last block of the
                                    // set is closed by the next motion entry or after the loop,
                                    // like a single block.
                                    if (k + 1 < fm1.PCL_REG_D_cnt[SubAxis])
                                    {
                                        sw_data.WriteLine("             },");
                                    }
                                    wstr = "            ";
                                    // Each block of a set gets its own MotioneProcess call,
                                    // numbered consecutively through addFlow.
                                    sw_flow.WriteLine(wstr + "fm1.hFlow.MotioneProcess(fm1, " + addFlow.ToString() + ");");
                                    addFlow++;
                                }
                                sw_flow.WriteLine("");
                            }
                            // cnt numbers every emitted flowchart entry for the comments while
                            // addFlow counts data blocks, so the two differ once arithmetic,
                            // branch or wait entries or sets appear.
                            cnt++;
                        }
                        //------------------------------------------------
                        else if (bunki == 1)
                        {
                            string space = "            ";
                            StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, space, space);
                            // srcStr names the target register COMM[tool, 1] and dstStr the second
                            // register COMM[tool, 2]; in cases 3 and 4 the constant COMM[tool, 2]
                            // stands in place of dstStr.
                            string srcStr = "fm1.hFlow.REG[" + fm1.COMM[tool, 1].ToString() + "]";
                            string dstStr = "fm1.hFlow.REG[" + fm1.COMM[tool, 2].ToString() + "]";

                            switch (jyouken)
                            {
                                // Assignment sets ZeroFlag from whether the constant is 0 and
                                // clears OverFlag before storing the constant, so a branch on
                                // either flag right after sees the assigned value's state.
                                case 0: //Assignment
                                    if (fm1.COMM[tool, 2] == 0)
                                    {
                                        sw_flow.WriteLine(space + "fm1.hFlow.ZeroFlag = true;");
                                    }
                                    else
                                    {
                                        sw_flow.WriteLine(space + "fm1.hFlow.ZeroFlag = false;");
                                    }
                                    sw_flow.WriteLine(space + "fm1.hFlow.OverFlag = false;");
                                    sw_flow.WriteLine(space + srcStr + " = " + fm1.COMM[tool, 2].ToString() + ";");
                                    break;
                                case 1: //Addition
                                    sw_flow.WriteLine(space + "fm1.hFlow.REG_Addition(ref " + srcStr + ", " + dstStr + ");");
                                    break;
                                case 2: //Subtraction
                                    sw_flow.WriteLine(space + "fm1.hFlow.REG_Subtraction(ref " + srcStr + ", " + dstStr + ");");
                                    break;
                                case 3: //Addition
                                    sw_flow.WriteLine(space + "fm1.hFlow.REG_Addition(ref " + srcStr + ", " + fm1.COMM[tool, 2].ToString() + ");");
                                    break;
                                case 4: //Subtraction
                                    sw_flow.WriteLine(space + "fm1.hFlow.REG_Subtraction(ref " + srcStr + ", " + fm1.COMM[tool, 2].ToString() + ");");
                                    break;
                            }
                            sw_flow.WriteLine("");
                            cnt++;
                        }
                        //------------------------------------------------
                        else if (bunki == 2)
                        {
                            string space = "            ";
                            StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, space, space);
                            string srcStr = "fm1.hFlow.REG[" + fm1.COMM[tool, 1].ToString() + "]";
                            switch (jyouken)
                            {
                                // Branches become goto statements to LABEL_J[tool]; the labels
                                // themselves are written by StrOutLabelComment from LABEL_S, and a
                                // C# goto to a label that does not exist does not compile.
                                case 0: //Non_condition
                                    sw_flow.WriteLine(space + "goto " + fm1.LABEL_J[tool] + ";");
                                    break;
                                case 1: //Zero_flag = 1
                                    sw_flow.WriteLine(space + "if(fm1.hFlow.ZeroFlag == true)");
                                    sw_flow.WriteLine(space + "{");
                                    sw_flow.WriteLine(space + "    goto " + fm1.LABEL_J[tool] + ";");
                                    sw_flow.WriteLine(space + "}");
                                    break;
                                case 2: //Zero_flag = 0
                                    sw_flow.WriteLine(space + "if(fm1.hFlow.ZeroFlag == false)");
                                    sw_flow.WriteLine(space + "{");
                                    sw_flow.WriteLine(space + "    goto " + fm1.LABEL_J[tool] + ";");
                                    sw_flow.WriteLine(space + "}");
                                    break;
                                case 3: //Over_flag = 1
                                    sw_flow.WriteLine(space + "if(fm1.hFlow.OverFlag == true)");
                                    sw_flow.WriteLine(space + "{");
                                    sw_flow.WriteLine(space + "    goto " + fm1.LABEL_J[tool] + ";");
                                    sw_flow.WriteLine(space + "}");
                                    break;
                                case 4: //REG=0
                                    // Cases 4 and 5 compare the register with the constant
                                    // COMM[tool, 2], jumping when equal or when different.
                                    sw_flow.WriteLine(space + "if(" + srcStr + " == " + fm1.COMM[tool, 2].ToString() + ")");
                                    sw_flow.WriteLine(space + "{");
                                    sw_flow.WriteLine(space + "    goto " + fm1.LABEL_J[tool] + ";");
                                    sw_flow.WriteLine(space + "}");
                                    break;
                                case 5: //REG!=0
                                    sw_flow.WriteLine(space + "if(" + srcStr + " != " + fm1.COMM[tool, 2].ToString() + ")");
                                    sw_flow.WriteLine(space + "{");
                                    sw_flow.WriteLine(space + "    goto " + fm1.LABEL_J[tool] + ";");
                                    sw_flow.WriteLine(space + "}");
                                    break;
                            }
                            sw_flow.WriteLine("");
                            cnt++;
                        }
                        else if (bunki == 3)
                        {
                            //-------------------
                            string space = "            ";
                            StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, space, space);

                            // The wait time is two 16-bit halves, COMM[tool, 2] high and
                            // COMM[tool, 1] low: 1 and 0x86A0 give 0x186A0 = 100000.
                            uint waitTime = ((uint)(fm1.COMM[tool, 2])) << 16 | (uint)fm1.COMM[tool, 1];
                            sw_flow.WriteLine(space + "fm1.hFlow.Wait(fm1, " + waitTime.ToString() + ");");
                            sw_flow.WriteLine("");
                            cnt++;
                        }
                        else if (bunki == 4)
                        {
                            string space = "            ";
                            StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, space, space);
                            // When the hardware name lacks the checked text, every 'other' entry
                            // becomes a NOP comment. Otherwise codes 11 and 12, the two menu items
                            // added by OTH_ChangeMenuString, become InitPulseGenelator calls with
                            // 1 or 2, guarded at run time by the Targetname test.
                            if (fm1.HARD_NAME[fm1.HardNum].Contains("FMC") == false)
                            {
                                //FMC32じゃない場合
                                    sw_flow.WriteLine(space + "// NOP");
                            }
                            else
                            {
                                if (jyouken == 11 || jyouken == 12)
                                {
                                    sw_flow.WriteLine(space + "// Excitation control");
                                    sw_flow.WriteLine(space + "if (Targetname.Contains(\"FMC\") == true)");
                                    sw_flow.WriteLine(space + "{");
                                    if (jyouken == 11)
                                    {
                                        sw_flow.WriteLine(space + "    // Excitation ON");
                                        sw_flow.WriteLine(space + "    fm1.hFlow.InitPulseGenelator(fm1, 1);");
                                    }
                                    else
                                    {
                                        sw_flow.WriteLine(space + "    // Excitation OFF");
                                        sw_flow.WriteLine(space + "    fm1.hFlow.InitPulseGenelator(fm1, 2);");
                                    }
                                    sw_flow.WriteLine(space + "}");
                                }
                                else
                                {
                                    sw_flow.WriteLine(space + "// NOP");
                                }
                            }
                            sw_flow.WriteLine("");
                            cnt++;
                        }
                    }
                }
                // Closes the last data block and the RegDat initializer opened by
                // DataSampleHeader, then finishes FlowChartExe with a wait for all axes, the final
                // excitation-off step and a return of 0, or -1 when FlowData_stop is set.
                sw_data.WriteLine("             }");
                sw_data.WriteLine("           };");

                sw_flow.WriteLine("            // ====================================");
                sw_flow.WriteLine("            //Wait for completion of operation of all axes");
                sw_flow.WriteLine("            fm1.hFlow.WaitMotionEnd(fm1, 0, fm1.hDataSmp.UseAxis);");
                sw_flow.WriteLine("");
                sw_flow.WriteLine("            //-----------------------------------------");
                sw_flow.WriteLine("            // Flowchart processing END ---------------");
                sw_flow.WriteLine("            //-----------------------------------------");
                sw_flow.WriteLine("");
                sw_flow.WriteLine("            // ====================================");
                sw_flow.WriteLine("            // If FMC32, excitation off");
                sw_flow.WriteLine("            if (Targetname.Contains(\"FMC\") == true)");
                sw_flow.WriteLine("            {");
                sw_flow.WriteLine("                fm1.hFlow.InitPulseGenelator(fm1, 2);");
                sw_flow.WriteLine("            }");
                sw_flow.WriteLine("");
                sw_flow.WriteLine("            // ====================================");
                sw_flow.WriteLine("            if (fm1.hFTDI.FlowData_stop == false)");
                sw_flow.WriteLine("            {");
                sw_flow.WriteLine("                //All actions completed");
                sw_flow.WriteLine("                return (0);");
                sw_flow.WriteLine("            }");
                sw_flow.WriteLine("            else");
                sw_flow.WriteLine("            {");
                sw_flow.WriteLine("                //interruption");
                sw_flow.WriteLine("                return (-1);");
                sw_flow.WriteLine("            }");
                sw_flow.WriteLine("        } // FlowChartExe()");
                sw_flow.WriteLine("    }");
                sw_flow.WriteLine("}");

                sw_data.WriteLine("    }");
                sw_data.WriteLine("}");

                sw_flow.Close();
                sw_flow.Dispose();
                sw_data.Close();
                sw_data.Dispose();
            }
            catch (System.Exception)
            {
                ret = false;

                // The message names the data file when neither writer opened and the flow file
                // when only the data writer opened. When both writers were open, the data writer
                // is closed and no message is shown.
                if ((sw_data == null) && (sw_flow == null))
                {
                    System.Windows.Forms.MessageBox.Show(fm1.mess_str[fm1.Lng, 3] + " (" + fileData + ")", "Error");
                }
                else if ((sw_data != null) && (sw_flow == null))
                {
                    System.Windows.Forms.MessageBox.Show(fm1.mess_str[fm1.Lng, 3] + " (" + fileFlow + ")", "Error");
                }
                else
                {
                    sw_data.Close();
                    sw_data.Dispose();
                }
            }

            string copyname = "";
            try
            {
                // The support sources overwrite existing copies; copyname tracks the file in
                // progress, so the message names the one that failed, and the second copy is
                // skipped once the first fails.
                copyname = "clsFTDI.cs";
                System.IO.File.Copy(openPath + "\\" + copyname, outPath + "\\" + copyname, true);
                copyname = "FlowProcess.cs";
                System.IO.File.Copy(openPath + "\\" + copyname, outPath + "\\" + copyname, true);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(fm1.mess_str[fm1.Lng, 3] + " (" + copyname + ")", "Error");
            }

            return ret;
        }

        /// <summary>
        /// Writes the banner, includes and extern declarations of the C++ flow file, a begin() that
        /// writes the initial RMG, RENV1 and RENV2 values, and the opening of execute() with its
        /// switch on ExePoint. Generate_Cpp_Source then adds the cases and closes the switch and
        /// the function.
        /// </summary>
        private void FlowSampleHeader_cpp(System.IO.StreamWriter writer, string fname, string dname)
        {
            string title_str = "//  Motion Pattern Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
            System.DateTime dt = System.DateTime.Now;

            if (fm1.HardNum == -1)
            {
                title_str = "//  Motion Pattern Builder  ( for No_select )";
            }

            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            writer.WriteLine(title_str);
            writer.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            writer.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
            writer.WriteLine("//");
            writer.WriteLine("//  Generate C# flow source file.");
            writer.WriteLine("//   name   = " + fname);
            writer.WriteLine("//   folder = " + dname);
            writer.WriteLine("//   date   = " + dt.ToString());
            writer.WriteLine("//");
            writer.WriteLine("//  Example Drives Corp.");
            writer.WriteLine("//");
            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("");
            writer.WriteLine("#include \"MpbSample_data.h\"");
            writer.WriteLine("#include \"TargetDevice.h\"");
            writer.WriteLine("#include \"MpbSample_flow.h\"");
            writer.WriteLine("");
            writer.WriteLine("void DebugTxt(int wr1);");
            writer.WriteLine("");
            writer.WriteLine("extern Mpb_Samples sample;");
            writer.WriteLine("extern int ExePoint;//Number of execution point");
            writer.WriteLine("extern unsigned short REG[WorkBuffSize];");
            writer.WriteLine("extern bool ZeroFlag;");
            writer.WriteLine("extern bool OverFlag;");
            writer.WriteLine("");
            writer.WriteLine("Target_Device pcd2112_hw;");
            writer.WriteLine("");
            writer.WriteLine("///////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            writer.WriteLine("void  MPB_flowchart::begin(void)");
            writer.WriteLine("{");
            writer.WriteLine("  pcd2112_hw.WriteReg_hw_ini(WRMG, sample.rmg_ini);");
            writer.WriteLine("  pcd2112_hw.WriteReg_hw_ini(WRENV1, sample.Renv1_ini);");
            writer.WriteLine("  pcd2112_hw.WriteReg_hw_ini(WRENV2, sample.Renv2_ini);");
            writer.WriteLine("}");
            writer.WriteLine("");
            writer.WriteLine("");
            writer.WriteLine("/////////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("void  MPB_flowchart::execute(void)");
            writer.WriteLine("{");
            writer.WriteLine("  int Add = 1;");
            writer.WriteLine("");
            writer.WriteLine("  switch(ExePoint)");
            writer.WriteLine("  {");
        }

        /// <summary>
        /// Writes the C++ data header up to the opening of RegDat: fixed index and start-code
        /// defines, TortalPoints = FCnt, the device number Ds, RegDatCnt = mcCnt motion parts, the
        /// register-code table and the initial RENV1, RENV2 and RMG values. rmg_ini is written as
        /// the fixed 0x012B, not taken from a shadow.
        /// </summary>
        private void DataSampleHeader_cpp(System.IO.StreamWriter writer, string fname, string dname, int FCnt, int mcCnt)
        {
            string title_str = "//  Motion Pattern Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
            int[] wk = new int[] { 1, 3, 7, 15 };
            System.DateTime dt = System.DateTime.Now;

            if (fm1.HardNum == -1)
            {
                title_str = "//  Motion Pattern Builder  ( for No_select )";
            }

            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            writer.WriteLine(title_str);
            writer.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            writer.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
            writer.WriteLine("//");
            writer.WriteLine("//  Generate C++ data source file.");
            writer.WriteLine("//   name   = " + fname);
            writer.WriteLine("//   folder = " + dname);
            writer.WriteLine("//   date   = " + dt.ToString());
            writer.WriteLine("//");
            writer.WriteLine("//  Example Drives Corp.");
            writer.WriteLine("//");
            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("");
            writer.WriteLine("#ifndef _MPB_SAMPLE_DATA_H_");
            writer.WriteLine("#define _MPB_SAMPLE_DATA_H_");
            writer.WriteLine("");
            writer.WriteLine("//----------------------------------------------");
            writer.WriteLine("#define AxisCnt 1");
            writer.WriteLine("#define RegCnt  7");
            writer.WriteLine("");
            writer.WriteLine("#define WPRMV  0");
            writer.WriteLine("#define WRFL   1");
            writer.WriteLine("#define WPRFH  2");
            writer.WriteLine("#define WPRUR  3");
            writer.WriteLine("#define WPRDR  4");
            writer.WriteLine("#define WPRDP  5");
            writer.WriteLine("#define WPRMD  6");
            writer.WriteLine("#define WRMG   7");
            writer.WriteLine("#define WRENV1 8");
            writer.WriteLine("#define WRENV2 9");
            writer.WriteLine("#define STAFL  0x50");
            writer.WriteLine("#define STAFH  0x51");
            writer.WriteLine("#define STAD   0x52  // There is no STAD command, so this is a dummy command.");
            writer.WriteLine("#define STAUD  0x53");
            writer.WriteLine("");
            writer.WriteLine("class Mpb_Samples");
            writer.WriteLine("{");
            writer.WriteLine("  public:");
            writer.WriteLine("");
            writer.WriteLine("  //----------------------------------------------");
            writer.WriteLine("  //");
            writer.WriteLine("  const int TortalPoints = " + FCnt.ToString() + ";//case Counts");
            writer.WriteLine("  static const char Ds = " + Ds.ToString() + "; //Device Address");
            writer.WriteLine("  static const int RegDatCnt = " + mcCnt.ToString() + ";//Number of pattern parts in FlowChart");
            writer.WriteLine("");
            writer.WriteLine("  char RegWt[10] = ");
            writer.WriteLine("               {");
            writer.WriteLine("                0x1F, //RMV");
            writer.WriteLine("                0x19, //RFL");
            writer.WriteLine("                0x1B, //RFH1");
            writer.WriteLine("                0x12, //RUR");
            writer.WriteLine("                0x10, //RDR");
            writer.WriteLine("                0x16, //RDP");
            writer.WriteLine("                0x23, //RMD");
            writer.WriteLine("                0x14, //RMG");
            writer.WriteLine("                0x08, //RENV1");
            writer.WriteLine("                0x04  //RENV2");
            writer.WriteLine("               };");
            writer.WriteLine("");
            writer.WriteLine("");
            writer.WriteLine("");
            writer.WriteLine("  short Renv1_ini[1] =");
            writer.WriteLine("          {");
            writer.WriteLine("            0x" + c_renv1[0].ToString("X8"));
            writer.WriteLine("          };");
            writer.WriteLine("");
            writer.WriteLine("  short Renv2_ini[1] =");
            writer.WriteLine("          {");
            writer.WriteLine("            0x" + c_renv2[0].ToString("X8"));
            writer.WriteLine("          };");
            writer.WriteLine("");
            writer.WriteLine("  short rmg_ini[1] =");
            writer.WriteLine("          {");
            writer.WriteLine("            0x012B");
            writer.WriteLine("          };");
            writer.WriteLine("");
            writer.WriteLine("");
            writer.WriteLine("  ////////////////////////////////////////////////////////////////////");
            writer.WriteLine("  //flow datas");
            writer.WriteLine("  short RegDat[RegDatCnt][AxisCnt][(RegCnt + 1)] =");
            writer.WriteLine("           {");
        }

        /// <summary>
        /// Looks up a label in the parallel arrays built by Generate_Cpp_Source and returns its
        /// case index. The scan stops at the first JmpPoint of -1, which is why that array ends
        /// with a -1 sentinel. With labels A and B at cases 3 and 7, target B gives 7 and an
        /// unknown label gives MaxAdd.
        /// </summary>
        public int SerchJumpPoint(string[] Label, int[] JmpPoint, string target, int MaxAdd)
        {
            int ret = -1;
            for (int i = 0; JmpPoint[i] >= 0; i++)
            {
                if (Label[i] == target)
                {
                    ret = JmpPoint[i];
                    break;
                }
            }
            if (ret == -1)
            {
                ret = MaxAdd;
            }
            return ret;
        }

        /// <summary>
        /// Right-aligns the case number in a three-character field: 5 gives "    case   5 : ", 42
        /// gives "    case  42 : ", and 123 or more gets no padding.
        /// </summary>
        public string MakeCaseLine(int cnt)
        {
            string ret = "    case ";
            if (cnt < 10)
            {
                ret = ret + "  ";
            }
            else if (cnt < 100)
            {
                ret = ret + " ";
            }
            ret = ret + cnt.ToString() + " : ";
            return ret;
        }

        /// <summary>
        /// Writes the C++ data header and flow source under Samples\\cpp, then copies the common
        /// and device support files. A first pass counts switch cases (FCnt) and motion parts
        /// (MaxMultiF) and records the case index of each labelled row. The second pass writes one
        /// case per motion part or other entry, so case numbers (i2) and jump targets agree.
        /// Returns false when writing failed.
        /// </summary>
        public override bool Generate_Cpp_Source(Form1 f, string PclFileName)
        {
            bool ret = true;
            int FCnt = 0;
            string[] txtAxis = new string[]{ "X-axis", "Y-axis", "Z-axis", "U-axis" };
            string openPath = fm1.CurDir + "\\GenelatSource\\PCD2112_sample";
            string comPath = fm1.CurDir + "\\GenelatSource\\CommonSource";
            string outPath = fm1.CurDir + "\\Samples\\cpp\\PCD2112_sample\\Sample_MPB";
            int MaxMultiF = 0;

            if (!System.IO.Directory.Exists(outPath))
            {
                System.IO.Directory.CreateDirectory(outPath);
            }

            string fileData = outPath + "\\MpbSample_data.h";
            string fileFlow = outPath + "\\MpbSample_flow.cpp";

            System.IO.StreamWriter sw_data = null;
            System.IO.StreamWriter sw_flow = null;

            try
            {
                // These files are written in Shift-JIS, while the C# samples use UTF-8.
                sw_data = new System.IO.StreamWriter(fileData, false, System.Text.Encoding.GetEncoding("shift_jis"));
                sw_flow = new System.IO.StreamWriter(fileFlow, false, System.Text.Encoding.GetEncoding("shift_jis"));

                string fname = "<<Not set>>";    // file path の分解
                string dname = "<<Not set>>";    // file path の分解
                GetFileInfo(PclFileName, ref fname, ref dname);
                
                string[] labelName = new string[1000];
                int[] labelAdd = new int[1000];
                int labelCnt = 0;
                string vstr;


                for (int i = 2, cnt = 0; i < fm1.FlowChart.RowCount; ++i)
                {
                    int tool = System.Convert.ToInt32(fm1.FlowChart[0, i].Tag);
                    if ((tool >= 0) && (fm1.ToolSel[tool] >= 0))
                    {
                        // Labels are recorded before the row is counted, so labelAdd holds the
                        // case at which that row begins.
                        if (fm1.LABEL_S[tool] != "")
                        {
                            labelName[labelCnt] = fm1.LABEL_S[tool];
                            labelAdd[labelCnt] = FCnt;
                            labelCnt++;
                        }

                        byte bunki = (byte)((fm1.COMM[tool, 0] & 0xFF00) >> 8);
                        if (bunki == 0)
                        {
                            if (fm1.COMM[tool, 3] == 0)
                            {
                                // A single motion pattern is one case and one data block, and a
                                // sub-pattern set adds PCL_REG_D_cnt of each; every other kind is
                                // one case.
                                MaxMultiF++;
                                FCnt++;
                            }
                            else
                            {
                                int SubAxis = fm1.COMM[tool, 3] - 1;
                                MaxMultiF = MaxMultiF + fm1.PCL_REG_D_cnt[SubAxis];
                                FCnt = FCnt + fm1.PCL_REG_D_cnt[SubAxis];
                            }
                        }
                        else
                        {
                            FCnt = FCnt + 1;
                        }
                        cnt++;
                    }
                }
                // Terminator for SerchJumpPoint's scan; with 1000 slots, labelCnt must stay below
                // 1000.
                labelAdd[labelCnt] = -1;

                FlowSampleHeader_cpp(sw_flow, fname, dname);   //共通ヘッダー
                DataSampleHeader_cpp(sw_data, fname, dname, FCnt, MaxMultiF);   //共通ヘッダー
                {
                    int cnt = 0;
                    // addMulti numbers data blocks for MotioneProcess, i2 numbers switch cases,
                    // and cnt numbers flowchart entries for the comments.
                    int addMulti = 0;
                    int i2 = 0;
                    for (int i = 2; i < fm1.FlowChart.RowCount; ++i)
                    {
                        int tool = System.Convert.ToInt32(fm1.FlowChart[0, i].Tag);
                        if ((tool >= 0) && (fm1.ToolSel[tool] >= 0))
                        {
                            byte bunki = (byte)((fm1.COMM[tool, 0] & 0xFF00) >> 8);
                            byte jyouken = (byte)(fm1.COMM[tool, 0] & 0x00FF);
                            //------------------------------------------------
                            if (bunki == 0)
                            {
                                vstr = "             ";
                                if (addMulti > 0)
                                {
                                    sw_data.WriteLine("             },");
                                }
                                StrOutComment(sw_data, fm1.Comnt[tool], cnt, vstr);

                                if (fm1.COMM[tool, 3] == 0)
                                {
                                    sw_data.WriteLine(vstr + "{");
                                    int work = fm1.AxisUse[tool];
                                    // Only axis 0 is emitted (j < 1). lastKakko(0, 1) gives "}"
                                    // because 0 is the last of one axis.
                                    for (int j = 0; j < 1; j++)
                                    {
                                        vstr = "               ";
                                        sw_data.WriteLine(vstr + "// " + txtAxis[j] + " -----------------------");
                                        if ((work & 0x01) == 0x01)
                                        {                            
                                            sw_data.WriteLine(vstr + "{");
                                            sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D[tool, j, fm1.PRMV_s].ToString("X08") + ", // PRMV");
                                            sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D[tool, j, fm1.PRFL_s].ToString("X08") + ", // PRFL");
                                            sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D[tool, j, fm1.PRFH_s].ToString("X08") + ", // PRFH");
                                            sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D[tool, j, fm1.PRUR_s].ToString("X08") + ", // PRUR");
                                            sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D[tool, j, fm1.PRDR_s].ToString("X08") + ", // PRDR");
                                            sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D[tool, j, fm1.PRDP_s].ToString("X08") + ", // PRDP");
                                            sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D[tool, j, fm1.PRMD_s].ToString("X08") + ", // PRMD");
                                            sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D[tool, j, fm1.START_s].ToString("X02") + "  // Start command");
                                            sw_data.WriteLine(vstr + lastKakko(j, 1));
                                        }
                                        else
                                        {
                                            // An unused axis gets eight zeros, keeping every block
                                            // RegCnt + 1 = 8 values wide as the header declares.
                                            // RMG is not among the eight; the C++ sample writes it
                                            // once in begin().
                                            sw_data.WriteLine(vstr + "{ 0, 0, 0, 0, 0, 0, 0, 0 " + lastKakko(j, 1));
                                        }
                                        work = work >> 1;
                                    }
                                    vstr = "               ";
                                    string LuisekiStr = MakeCaseLine(i2);
                                    StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, vstr, LuisekiStr);
                                    // MotioneProcess returns the value added to ExePoint after the
                                    // switch, so the generated code advances by whatever it
                                    // returns; jumps set ExePoint themselves and Add to 0.
                                    sw_flow.WriteLine(vstr + "Add = pcd2112_hw.MotioneProcess(" + addMulti.ToString() + ");");
                                    sw_flow.WriteLine(vstr + "break;");
                                    addMulti++;
                                    i2++;
                                }
                                else
                                {
                                    // k is the sub-pattern set (COMM[tool, 3] - 1) and s the block
                                    // within it; each block becomes its own case, and
                                    // AxisUse_sub[k, s] gives its axes.
                                    for (int k = (fm1.COMM[tool, 3] - 1), s = 0; s < fm1.PCL_REG_D_cnt[k]; s++)
                                    {
                                        vstr = "               ";
                                        string LuisekiStr = MakeCaseLine(i2);
                                        StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, vstr, LuisekiStr);
                                        vstr = "             ";
                                        StrOutMulti(sw_data, vstr, s, fm1.PCL_REG_D_cnt[k]);
                                        sw_data.WriteLine(vstr + "{");
                                        int work = fm1.AxisUse_sub[k, s];
                                        for (int j = 0; j < 1; j++)
                                        {
                                            vstr = "               ";
                                            sw_data.WriteLine(vstr + "// " + txtAxis[j] + " -----------------------");
                                            if ((work & 0x01) == 0x01)
                                            {
                                                sw_data.WriteLine(vstr + "{");
                                                sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D_sub[k, s, j, fm1.PRMV_s].ToString("X08") + ", // PRMV");
                                                sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D_sub[k, s, j, fm1.PRFL_s].ToString("X08") + ", // PRFL");
                                                sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D_sub[k, s, j, fm1.PRFH_s].ToString("X08") + ", // PRFH");
                                                sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D_sub[k, s, j, fm1.PRUR_s].ToString("X08") + ", // PRUR");
                                                sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D_sub[k, s, j, fm1.PRDR_s].ToString("X08") + ", // PRDR");
                                                sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D_sub[k, s, j, fm1.PRDP_s].ToString("X08") + ", // PRDP");
                                                sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D_sub[k, s, j, fm1.PRMD_s].ToString("X08") + ", // PRMD");
                                                sw_data.WriteLine(vstr + "  0x" + fm1.PCL_REG_D_sub[k, s, j, fm1.START_s].ToString("X02") + "  // Start command");
                                                sw_data.WriteLine(vstr + lastKakko(j, 1));
                                            }
                                            else
                                            {
                                                sw_data.WriteLine(vstr + "{ 0, 0, 0, 0, 0, 0, 0, 0 " + lastKakko(j, 1));
                                            }
                                            work = work >> 1;
                                        }
                                        if (s + 1 < fm1.PCL_REG_D_cnt[k])
                                        {
                                            sw_data.WriteLine("             },");
                                        }
                                        vstr = "              ";
                                        sw_flow.WriteLine(vstr + "Add = pcd2112_hw.MotioneProcess(" + addMulti.ToString() + ");");
                                        sw_flow.WriteLine(vstr + "break;");
                                        addMulti++;
                                        i2++;
                                    }
                                }
                                cnt++;
                            }
                            //------------------------------------------------
                            else if (bunki == 1)
                            {
                                string vvstr = "               ";
                                string LuisekiStr = MakeCaseLine(i2);
                                StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, vvstr, LuisekiStr);
                                string srcStr = "REG[" + fm1.COMM[tool, 1].ToString() + "]";
                                string dstStr = "REG[" + fm1.COMM[tool, 2].ToString() + "]";

                                switch (jyouken)
                                {
                                    case 0: //Assignment
                                        if (fm1.COMM[tool, 2] == 0)
                                        {
                                            sw_flow.WriteLine(vvstr + "ZeroFlag = true;");
                                        }
                                        else
                                        {
                                            sw_flow.WriteLine(vvstr + "ZeroFlag = false;");
                                        }
                                        sw_flow.WriteLine(vvstr + "OverFlag = false;");
                                        sw_flow.WriteLine(vvstr + srcStr + " = " + fm1.COMM[tool, 2].ToString() + ";");
                                        break;
                                    case 1: //Addition
                                        // The C++ helpers return the new register value instead of
                                        // taking it by ref as in the C# sample.
                                        sw_flow.WriteLine(vvstr + srcStr + " = pcd2112_hw.REG_Addition(" + srcStr + ", " + dstStr + ");");
                                        break;
                                    case 2: //Subtraction
                                        sw_flow.WriteLine(vvstr + srcStr + " = pcd2112_hw.REG_Subtraction(" + srcStr + ", " + dstStr + ");");
                                        break;
                                    case 3: //Addition
                                        sw_flow.WriteLine(vvstr + srcStr + " = pcd2112_hw.REG_Addition(" + srcStr + ", " + fm1.COMM[tool, 2].ToString() + ");");
                                        break;
                                    case 4: //Subtraction
                                        sw_flow.WriteLine(vvstr + srcStr + " = pcd2112_hw.REG_Subtraction(" + srcStr + ", " + fm1.COMM[tool, 2].ToString() + ");");
                                        break;
                                }
                                sw_flow.WriteLine(vvstr + "break;");
                                i2++;
                                cnt++;
                            }
                            //------------------------------------------------
                            else if (bunki == 2)
                            {
                                // Jump targets are resolved to case numbers here because the C++
                                // output is a switch on ExePoint rather than goto; an unknown
                                // label yields MaxMultiF.
                                int jmpPoint = SerchJumpPoint(labelName, labelAdd, fm1.LABEL_J[tool], MaxMultiF);
                                string vvstr = "               ";
                                string LuisekiStr = MakeCaseLine(i2);
                                StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, vvstr, LuisekiStr);
                                string srcStr = "REG[" + fm1.COMM[tool, 1].ToString() + "]";
                                switch (jyouken)
                                {
                                    case 0: //Non_condition
                                        // Setting Add to 0 stops the ExePoint + Add line at the
                                        // end of execute() from moving past the new target.
                                        sw_flow.WriteLine(vvstr + "ExePoint = " + jmpPoint.ToString() + "; ");
                                        sw_flow.WriteLine(vvstr + "Add = 0; ");
                                        break;
                                    case 1: //Zero_flag = 1
                                        sw_flow.WriteLine(vvstr + "if(ZeroFlag == true)");
                                        sw_flow.WriteLine(vvstr + "{");
                                        sw_flow.WriteLine(vvstr + "    ExePoint = " + jmpPoint.ToString() + ";");
                                        sw_flow.WriteLine(vvstr + "    Add = 0;");
                                        sw_flow.WriteLine(vvstr + "}");
                                        break;
                                    case 2: //Zero_flag = 0
                                        sw_flow.WriteLine(vvstr + "if(ZeroFlag == false)");
                                        sw_flow.WriteLine(vvstr + "{");
                                        sw_flow.WriteLine(vvstr + "    ExePoint = " + jmpPoint.ToString() + ";");
                                        sw_flow.WriteLine(vvstr + "    Add = 0;");
                                        sw_flow.WriteLine(vvstr + "}");
                                        break;
                                    case 3: //Over_flag = 1
                                        sw_flow.WriteLine(vvstr + "if(OverFlag == true)");
                                        sw_flow.WriteLine(vvstr + "{");
                                        sw_flow.WriteLine(vvstr + "    ExePoint = " + jmpPoint.ToString() + ";");
                                        sw_flow.WriteLine(vvstr + "    Add = 0;");
                                        sw_flow.WriteLine(vvstr + "}");
                                        break;
                                    case 4: //REG=0
                                        sw_flow.WriteLine(vvstr + "if(" + srcStr + " == " + fm1.COMM[tool, 2].ToString() + ")");
                                        sw_flow.WriteLine(vvstr + "{");
                                        sw_flow.WriteLine(vvstr + "    ExePoint = " + jmpPoint.ToString() + ";");
                                        sw_flow.WriteLine(vvstr + "    Add = 0;");
                                        sw_flow.WriteLine(vvstr + "}");
                                        break;
                                    case 5: //REG!=0
                                        sw_flow.WriteLine(vvstr + "if(" + srcStr + " != " + fm1.COMM[tool, 2].ToString() + ")");
                                        sw_flow.WriteLine(vvstr + "{");
                                        sw_flow.WriteLine(vvstr + "    ExePoint = " + jmpPoint.ToString() + ";");
                                        sw_flow.WriteLine(vvstr + "    Add = 0;");
                                        sw_flow.WriteLine(vvstr + "}");
                                        break;
                                }
                                sw_flow.WriteLine(vvstr + "break;");
                                i2++;
                                cnt++;
                            }
                            //------------------------------------------------
                            else if (bunki == 3)
                            {
                                string vvstr = "               ";
                                string LuisekiStr = MakeCaseLine(i2);
                                StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, vvstr, LuisekiStr);

                                uint waitTime = ((uint)(fm1.COMM[tool, 2])) << 16 | (uint)fm1.COMM[tool, 1];
                                sw_flow.WriteLine(vvstr + "Add = pcd2112_hw.WaitExe(" + waitTime.ToString() + ");");
                                sw_flow.WriteLine(vvstr + "break;");
                                i2++;
                                cnt++;
                            }
                            else if (bunki == 4)
                            {
                                string vvstr = "               ";
                                string LuisekiStr = MakeCaseLine(i2);
                                StrOutLabelComment(sw_flow, fm1.LABEL_S[tool], fm1.Comnt[tool], cnt, vvstr, LuisekiStr);
                                // Other entries become empty cases in the C++ output, excitation
                                // codes included, which the C# sample turns into calls.
                                sw_flow.WriteLine(vvstr + "// NOP");
                                sw_flow.WriteLine(vvstr + "break;");
                                i2++;
                                cnt++;
                            }
                        }
                    }
                }
                sw_data.WriteLine("             }");
                sw_data.WriteLine("           };");

                // Case numbers past the last entry fall to default, which keeps polling
                // CheckMotionStatus; after the switch ExePoint advances by Add.
                sw_flow.WriteLine("    default   : // Wait for all axes to stop");
                sw_flow.WriteLine("               Add = pcd2112_hw.CheckMotionStatus();");
                sw_flow.WriteLine("               break;");
                sw_flow.WriteLine("  } // switch(ExePoint)");
                sw_flow.WriteLine("");
                sw_flow.WriteLine("  ExePoint = ExePoint + Add;");

                sw_data.WriteLine("}; // class");
                sw_data.WriteLine("");
                sw_data.WriteLine("#endif");

                sw_flow.WriteLine("}");

                sw_flow.Close();
                sw_flow.Dispose();
                sw_data.Close();
                sw_data.Dispose();
            }
            catch (System.Exception)
            {
                ret = false;

                // When both writers opened both are closed; when only the data writer opened, the
                // flow file is named and the data writer closed; when none opened, the data file
                // is named.
                if ((sw_data == null) && (sw_flow == null))
                {
                    fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + fileData + ")", "Error");
                }
                else if ((sw_data != null) && (sw_flow == null))
                {
                    fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + fileFlow + ")", "Error");
                    sw_data.Close();
                    sw_data.Dispose();
                }
                else
                {
                    sw_flow.Close();
                    sw_flow.Dispose();
                    sw_data.Close();
                    sw_data.Dispose();
                }
            }

            string copyname = "";
            try
            {
                // The sketch and its helper sources come from CommonSource and the device sources
                // from the device folder, all overwriting existing copies; copyname names the file
                // that failed.
                copyname = "Sample_MPB.ino";
                System.IO.File.Copy(comPath + "\\" + copyname, outPath + "\\" + copyname, true);

                copyname = "LCD_control.cpp";
                System.IO.File.Copy(comPath + "\\" + copyname, outPath + "\\" + copyname, true);
                copyname = "LCD_control.h";
                System.IO.File.Copy(comPath + "\\" + copyname, outPath + "\\" + copyname, true);

                copyname = "SW_control.cpp";
                System.IO.File.Copy(comPath + "\\" + copyname, outPath + "\\" + copyname, true);
                copyname = "SW_control.h";
                System.IO.File.Copy(comPath + "\\" + copyname, outPath + "\\" + copyname, true);

                copyname = "MpbSample_flow.h";
                System.IO.File.Copy(comPath + "\\" + copyname, outPath + "\\" + copyname, true);

                copyname = "TargetDevice.cpp";
                System.IO.File.Copy(openPath + "\\" + copyname, outPath + "\\" + copyname, true);
                copyname = "TargetDevice.h";
                System.IO.File.Copy(openPath + "\\" + copyname, outPath + "\\" + copyname, true);

            }
            catch
            {
                fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + copyname + ")", "Error");
            }

            return ret;
        }

        public override void Generate_Function_Source(Form1 f, string PclFileName)
        {
            return;
        }

        /// <summary>
        /// Finds the axes the next motion row will use, for the recommended-check line of the text
        /// samples. It scans the rows after NowNum for the first whose ToolSel is 3, returns its
        /// low-nibble AxisUse mask and ORs it into UseAllAx. If no such row remains before LastNum,
        /// it returns the union gathered so far. A next motion row with mask 0x03 gives "int
        /// ChkAxis = 0x03;".
        /// </summary>
        private string NextUseAxis(Form1 fm1, int NowNum, int LastNum, ref int UseAllAx)
        {
            int wktag = NowNum;
            int AxT = 0;
            int Tool = 0;
            int flag = 0;

            do
            {
                wktag++;
                if (wktag >= LastNum)
                {
                    AxT = UseAllAx;
                    flag = 2;
                    break;
                }
                Tool = Convert.ToInt32(fm1.FlowChart[0, wktag].Tag);
                if (Tool >= 0)
                {
                    if (fm1.ToolSel[Tool] == 3)// 送り
                    {
                        flag = 1;
                    }
                }
            } while (flag == 0);

            if (flag == 1)
            {
                AxT = fm1.AxisUse[Tool] & 0x0F;
                UseAllAx = UseAllAx | AxT;
            }
            return "int ChkAxis = 0x" + AxT.ToString("X02") + ";";
        }

        /// <summary>
        /// Formats one register write as a C array: device byte 0x60, the axis-select code, the
        /// register code lowered by 32 when BusType is 0, then two bytes per axis whose start value
        /// is not the 99999 marker, low byte first as BitConverter gives on a little-endian
        /// machine. Only the low 16 bits of each value are written. With BusType 1, number 0, code
        /// 0x11 and RMV 10000 the line is "char RMV[]  = {0x60, 0x11, 0x1F, 0x10, 0x27};".
        /// </summary>
        string MakeI2cStr(int number, UInt32[,] RegData, UInt32[] StaCom, int AxSelCode)
        {
            int Polling = 0;
            if (BusType == 0)
            {
                Polling = 32;
            }
            string cat;
            cat = "char " + RegName[CT[number]] + "[]";
            string s = cat.PadRight(11) + " = {0x60, 0x" + AxSelCode.ToString("X02") + ", 0x" + (RegW[CT[number]] - Polling).ToString("X02");

            for (int i = 0; i < MaxAxis; i++)
            {
                if (StaCom[i] != 99999)
                {
                    byte[] b = BitConverter.GetBytes(RegData[i, number]);
                    s = s + ", 0x" + b[0].ToString("X02") + ", 0x" + b[1].ToString("X02");
                }
            }
            s = s + "};";

            return s;
        }

        /// <summary>
        /// Writes a commented text file of I2C byte arrays: fixed status and remaining-pulse read
        /// examples, the RENV1/RENV2 initial writes, turn-on and turn-off command arrays per axis,
        /// then for each motion row its register writes, grouped start commands and the recommended
        /// axis mask. Override rows (ToolSel 4) update Prmd_def, SelSig and SigLebel, which then
        /// patch PRMD bits 4-6 of later motion rows. The file is PclFileName + "_I2C.txt", or a
        /// temporary name for the bare sample folder.
        /// </summary>
        private void I2C_Generate(Form1 f, string PclFileName)
        {
            Form1 F = f;
            int tool;

            string s;
            string openPath;
            string comPath = "    ";
            string wstr = "        ";

            // Excitation --------
            string[] exStr = new string[] { "X", "Y", "Z", "U" };
            UInt32[,] wk = new uint[MaxAxis, 13];
            UInt32[] sta = new uint[MaxAxis];
            int AxSelCode;
            int bitChk;
            int UseAllAx = 0;

            System.DateTime dt = System.DateTime.Now;
            if (F.HardNum > -1)
            {
                s = "//  Motion Patterns Builder  ( for " + F.HARD_NAME[F.HardNum] + " )";
            }
            else
            {
                s = "//  Motion Patterns Builder  ( for No_select )";
            }

            if (PclFileName != "txt_sample\\")
            {
                openPath = PclFileName + "_I2C.txt";
            }
            else
            {
                openPath = "txt_sample\\tmp_I2C.txt";
            }
            System.IO.StreamWriter sw_data = new System.IO.StreamWriter(openPath, false, System.Text.Encoding.GetEncoding("shift_jis"));

            sw_data.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            sw_data.WriteLine("//");
            sw_data.WriteLine(s);
            sw_data.WriteLine("//   Version = " + F.Ver + " (" + F.date + ")");
            sw_data.WriteLine("//   Description = [" + F.PRODUCT_NAME[F.HardNum] + "]");
            sw_data.WriteLine("//");
            sw_data.WriteLine("//  Generate register setting sample for I2C-bus.");
            sw_data.WriteLine("//   " + dt.ToString("G"));
            sw_data.WriteLine("//");
            sw_data.WriteLine("//  Example Drives Corp.");
            sw_data.WriteLine("//");
            sw_data.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            sw_data.WriteLine("");

            // ステータス読み込み
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  ステータス読み出し例"); 
            sw_data.WriteLine(comPath + "//------------------------------------------------------");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.WriteLine(comPath + "//   全軸の読み出し例");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//     ・RSTS_AとRSTS_Bの内容を続けてI2Cで送信します。");
            sw_data.WriteLine(comPath + "//       RSTS_Aの2バイト目 下位4bitが軸指定です。");
            sw_data.WriteLine(comPath + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
            sw_data.WriteLine(comPath + "//     ・まず、RSTS_A配列の内容をI2Cで送信します。");
            sw_data.WriteLine(comPath + "//     ・次に、RSTS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
            sw_data.WriteLine(comPath + "//       シリアルクロック発生用のダミーと考えてください。");
            sw_data.WriteLine(comPath + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            sw_data.WriteLine(comPath + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
            sw_data.WriteLine(comPath + "//       返す必要がある点に注意してください。");
            sw_data.WriteLine(comPath + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            sw_data.WriteLine(comPath + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw_data.WriteLine(comPath + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
            sw_data.WriteLine(comPath + "//     ・最後のステータス情報の受信後は、PSPC4に対してNACKを返してくだ");
            sw_data.WriteLine(comPath + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
            sw_data.WriteLine(comPath + "//       り、以降のI2C通信が行えません。");
            sw_data.WriteLine(comPath + "//");
            // The all-axis status request is a two-byte write followed by a read frame of eight
            // dummy bytes, two per axis; the single-axis form uses two.
            sw_data.WriteLine(comPath + "    char RSTS_A[] = {0x60, 0x0F};");
            s = "    char RSTS_B[] = {0x61";
            for(int i = 0; i < 8; i++)
            {
                s += ", 0xFF";
            }
            s += "};";
            sw_data.WriteLine(comPath + s);
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.WriteLine(comPath + "//   X軸だけの読み出し例");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//     ・RSTS_AとRSTS_Bの内容を続けてI2Cで送信します。");
            sw_data.WriteLine(comPath + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
            sw_data.WriteLine(comPath + "//     ・まず、RSTS_A配列の内容をI2Cで送信します。");
            sw_data.WriteLine(comPath + "//       RSTS_Aの2バイト目 下位4bitが軸指定です。");
            sw_data.WriteLine(comPath + "//     ・次に、RSTS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
            sw_data.WriteLine(comPath + "//       シリアルクロック発生用のダミーと考えてください。");
            sw_data.WriteLine(comPath + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            sw_data.WriteLine(comPath + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
            sw_data.WriteLine(comPath + "//       返す必要がある点に注意してください。");
            sw_data.WriteLine(comPath + "//     ・ステータスは2バイトで構成されます。");
            sw_data.WriteLine(comPath + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw_data.WriteLine(comPath + "//     ・最後のステータス情報の受信後は、PSPC4に対してNACKを返してくだ");
            sw_data.WriteLine(comPath + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
            sw_data.WriteLine(comPath + "//       り、以降のI2C通信が行えません。");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.WriteLine(comPath + "    char RSTS_A[] = {0x60, 0x01};");            // 各軸単体で取得するようにした
            s = "    char RSTS_B[] = {0x61";
            for (int i = 0; i < 2; i++)
            {
                s += ", 0xFF";
            }
            s += "};";
            sw_data.WriteLine(comPath + s);
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
            sw_data.WriteLine("");

            // 残パルス数読み出し
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  残パルス数読み出し例"); 
            sw_data.WriteLine(comPath + "//------------------------------------------------------");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.WriteLine(comPath + "//   全軸の読み出し例");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//     ・RRPLS_AとRRPLS_Bの内容を続けてI2Cで送信します。");
            sw_data.WriteLine(comPath + "//       RRPLS_Aの2バイト目 下位4bitが軸指定です。");
            sw_data.WriteLine(comPath + "//       RRPLS_Aの3バイト目 残パルス (RPLS) の読出しコマンドです。");
            sw_data.WriteLine(comPath + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
            sw_data.WriteLine(comPath + "//     ・まず、RRPLS_A配列の内容をI2Cで送信します。");
            sw_data.WriteLine(comPath + "//     ・次に、RRPLS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
            sw_data.WriteLine(comPath + "//       シリアルクロック発生用のダミーと考えてください。");
            sw_data.WriteLine(comPath + "//       ダミー送信のタイミングで、PSPC4が残パルス情報を出力します。");
            sw_data.WriteLine(comPath + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
            sw_data.WriteLine(comPath + "//       返す必要がある点に注意してください。");
            sw_data.WriteLine(comPath + "//     ・残パルスは2バイトで構成され、4軸分で8バイトとなります。");
            sw_data.WriteLine(comPath + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw_data.WriteLine(comPath + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
            sw_data.WriteLine(comPath + "//     ・最後の残パルス情報の受信後は、PSPC4に対してNACKを返してくだ");
            sw_data.WriteLine(comPath + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
            sw_data.WriteLine(comPath + "//       り、以降のI2C通信が行えません。");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "    char RRPLS_A[] = {0x60, 0x1F, 0x7E};");
            s = "    char RRPLS_B[] = {0x61";
            for (int i = 0; i < 8; i++)
            {
                s = s + ", 0xFF";
            }
            s = s + "};";
            sw_data.WriteLine(comPath + s);
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.WriteLine(comPath + "//   X軸だけの読み出し例");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//     ・RRPLS_AとRRPLS_Bの内容を続けてI2Cで送信します。");
            sw_data.WriteLine(comPath + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
            sw_data.WriteLine(comPath + "//     ・まず、RRPLS_A配列の内容をI2Cで送信します。");
            sw_data.WriteLine(comPath + "//       RRPLS_Aの2バイト目 下位4bitが軸指定です。");
            sw_data.WriteLine(comPath + "//       RRPLS_Aの3バイト目 残パルス (RPLS) の読出しコマンドです。");
            sw_data.WriteLine(comPath + "//     ・次に、RRPLS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
            sw_data.WriteLine(comPath + "//       シリアルクロック発生用のダミーと考えてください。");
            sw_data.WriteLine(comPath + "//       ダミー送信のタイミングで、PSPC4が残パルス情報を出力します。");
            sw_data.WriteLine(comPath + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
            sw_data.WriteLine(comPath + "//       返す必要がある点に注意してください。");
            sw_data.WriteLine(comPath + "//     ・残パルスは2バイトで構成されます。");
            sw_data.WriteLine(comPath + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw_data.WriteLine(comPath + "//     ・最後の残パルス情報の受信後は、PSPC4に対してNACKを返してくだ");
            sw_data.WriteLine(comPath + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
            sw_data.WriteLine(comPath + "//       り、以降のI2C通信が行えません。");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.WriteLine(comPath + "    char RRPLS_A[] = {0x60, 0x01, 0x7E};");         // 各軸単体で取得するようにした
            s = "    char RRPLS_B[] = {0x61";
            for (int i = 0; i < 2; i++)
            {
                s = s + ", 0xFF";
            }
            s = s + "};";
            sw_data.WriteLine(comPath + s);
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
            sw_data.WriteLine("");

            // 初期設定
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  初期設定");
            sw_data.WriteLine(comPath + "//------------------------------------------------------");

            // wk columns 11 and 12 receive RENV1 and RENV2 so that MakeI2cStr can use slot numbers
            // 11 and 12 through the CT map. sta is still all 0 at this point, so all MaxAxis axes
            // get bytes, whatever AxisConts is.
            for (int i = 0; i < AxisConts; i++)
            {
                sw_data.WriteLine(comPath + "//  ---------------------");
                sw_data.WriteLine(comPath + "//   " + exStr[i] + "軸の設定値");
                sw_data.WriteLine(comPath + "//  ---------------------");
                sw_data.WriteLine(comPath + "//   RENV1 = " + c_renv1[i].ToString("X04") + ";");
                sw_data.WriteLine(comPath + "//   RENV2 = " + c_renv2[i].ToString("X04") + ";");
                wk[i, 11] = c_renv1[i];
                wk[i, 12] = c_renv2[i];
            }
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//I2Cでのレジスタ書き込みと 書き込みデータ");
            sw_data.WriteLine(comPath + "//    1バイト目＝デバイス選択（デバイス番号）");
            sw_data.WriteLine(comPath + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
            sw_data.WriteLine(comPath + "//    3バイト目＝レジスタ書き込みコマンド");
            sw_data.WriteLine(comPath + "//    それ以降 ＝書き込みデータ");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "    " + MakeI2cStr(11, wk, sta, 0x1F));
            sw_data.WriteLine(comPath + "    " + MakeI2cStr(12, wk, sta, 0x1F));
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
            sw_data.WriteLine("");

            // 励磁オン書き込み
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  励磁オン設定");
            sw_data.WriteLine(comPath + "//------------------------------------------------------");

            string[] strWork = new string[4] { "", "", "", "" };
            int[] cntX;
            cntX = new int[4];
            // For each axis, the nonzero entries of its eight turn-on commands are listed as PORTn
            // settings, where the low three bits give n and codes below 0x18 read as Low, and
            // gathered into one array whose second byte is that axis's bit. c_scom[0,0] = 0x18
            // gives "PORT0=High" and {0x60, 0x01, 0x18}. cntX marks axes that produced an array.
            for (int j = 0, i = 0x01; j < AxisConts; j++)
            {
                string cat = "// ";
                for (int i2 = 0; i2 < 8; i2++)
                {
                    if (c_scom[j, i2] != 0)
                    {
                        string setOrReset = "High";
                        if (c_scom[j, i2] < 0x18)
                        {
                            setOrReset = "Low";
                        }
                        cat = cat + "  PORT" + (c_scom[j, i2] & 0x07).ToString() + "=" + setOrReset;

                        if (cntX[j] == 0)
                        {
                            cntX[j] = 1;
                            strWork[j] = strWork[j] + "[] = {0x60, 0x" + i.ToString("X02") + ", 0x" + c_scom[j, i2].ToString("X02");
                        }
                        else
                        {
                            strWork[j] = strWork[j] + ", 0x" + c_scom[j, i2].ToString("X02");
                        }
                    }
                }
                // Every axis gets a string even without commands, but only axes marked in cntX are
                // printed below.
                strWork[j] = "char ExON_" + exStr[j] + strWork[j] + "};";
                if (cat != "// ")
                {
                    sw_data.WriteLine(comPath + "//  ---------------------");
                    sw_data.WriteLine(comPath + "//   " + exStr[j] + "軸の設定値");
                    sw_data.WriteLine(comPath + "//  ---------------------");
                    sw_data.WriteLine(comPath + cat);
                }
                i = i << 1;
            }
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//I2Cでの書き込みと 書き込みデータ");
            sw_data.WriteLine(comPath + "//    1バイト目＝デバイス選択（デバイス番号）");
            sw_data.WriteLine(comPath + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
            sw_data.WriteLine(comPath + "//    3バイト目＝コマンド");
            sw_data.WriteLine(comPath + "//");
            for (int j = 0; j < 4; j++)
            {
                if (cntX[j] == 1)
                {
                    sw_data.WriteLine(comPath + "    " + strWork[j]);
                }
            }
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
            sw_data.WriteLine("");

            // 励磁オフ書き込み
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  励磁オフ設定");
            sw_data.WriteLine(comPath + "//------------------------------------------------------");
            string[] strOffWork = new string[] { "", "", "", "" };

            // cntX is reused for the turn-off arrays, so it is cleared first.
            cntX[0] = 0;
            cntX[1] = 0;
            cntX[2] = 0;
            cntX[3] = 0;
            for (int j = 0, i = 0x01; j < AxisConts; j++)
            {
                string cat = "// ";
                for (int i2 = 0; i2 < 8; i2++)
                {
                    if (c_ucom[j, i2] != 0)
                    {
                        string setOrReset = "High";
                        if (c_ucom[j, i2] < 0x18)
                        {
                            setOrReset = "Low";
                        }
                        cat = cat + "  PORT" + (c_ucom[j, i2] & 0x07).ToString() + "=" + setOrReset;

                        if (cntX[j] == 0)
                        {
                            cntX[j] = 1;
                            strOffWork[j] = strOffWork[j] + "[] = {0x60, 0x" + i.ToString("X02") + ", 0x" + c_ucom[j, i2].ToString("X02");
                        }
                        else
                        {
                            strOffWork[j] = strOffWork[j] + ", 0x" + c_ucom[j, i2].ToString("X02");
                        }
                    }
                }
                strOffWork[j] = "char ExOFF_" + exStr[j] + strOffWork[j] + "};";
                if (cat != "// ")
                {
                    sw_data.WriteLine(comPath + "//  ---------------------");
                    sw_data.WriteLine(comPath + "//   " + exStr[j] + "軸の設定値");
                    sw_data.WriteLine(comPath + "//  ---------------------");
                    sw_data.WriteLine(comPath + cat);
                }
                i = i << 1;
            }
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//I2Cでの書き込みと 書き込みデータ");
            sw_data.WriteLine(comPath + "//    1バイト目＝デバイス選択（デバイス番号）");
            sw_data.WriteLine(comPath + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
            sw_data.WriteLine(comPath + "//    3バイト目＝コマンド");
            sw_data.WriteLine(comPath + "//");
            for (int j = 0; j < 4; j++)
            {
                if (cntX[j] == 1)
                {
                    sw_data.WriteLine(comPath + "    " + strOffWork[j]);
                }
            }
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
            sw_data.WriteLine("");

            // 書込データ
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  レジスタ設定とスタートコマンド");
            sw_data.WriteLine(comPath + "//====================================================================================");

            // Overrides start at their defaults for the walk through the flowchart; override rows
            // met later change them for the motion rows that follow.
            for (int i = 0; i < 4; i++)
            {
                Prmd_def[i] = true;
                SelSig[i] = 0;
                SigLebel[i] = 0;
            }
            for (int i = 2, flowNumber = 1; i < F.FlowChart.RowCount; ++i)
            {////////////////////////
                tool = Convert.ToInt32(F.FlowChart[0, i].Tag);
                if ((tool >= 0) && (F.ToolSel[tool] == 3))  // 送り
                {
                    //-------------------------------------------
                    sw_data.WriteLine("");
                    sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
                    // flowNumber counts motion rows only, starting from 1.
                    sw_data.WriteLine(comPath + "//  フロー番号 = " + flowNumber++.ToString("d"));
                    sw_data.WriteLine(comPath + "//  コメント   = " + F.Comnt[tool]);
                    sw_data.WriteLine(comPath + "//  動作する軸 = 0x" + (F.AxisUse[tool] & 0x0F).ToString("X02"));
                    sw_data.WriteLine(comPath + "//------------------------------------------------------");
                    //-------------------------------------------
                    sw_data.WriteLine(comPath + "//レジスタへの設定値");
                    // For each axis in the row's mask, wk receives the eight pattern values in CT
                    // slot order, with column 0 from PCL_SET_D (the entered value) rather than the
                    // computed PRMV. sta holds the start value, or the 99999 marker for unused
                    // axes, which MakeI2cStr and the start grouping skip.
                    AxSelCode = 0;
                    bitChk = F.AxisUse[tool] & 0x0F;
                    for (int j = 0, i2 = 0x01; j < AxisConts; j++)
                    {
                        if ((bitChk & i2) == i2)
                        {
                            wk[j, 0] = F.PCL_SET_D[tool, j, 0];
                            wk[j, 1] = F.PCL_REG_D[tool, j, F.PRFL_s];
                            wk[j, 2] = F.PCL_REG_D[tool, j, F.PRFH_s];
                            wk[j, 3] = F.PCL_REG_D[tool, j, F.PRUR_s];
                            wk[j, 4] = F.PCL_REG_D[tool, j, F.PRDR_s];
                            wk[j, 5] = F.PCL_REG_D[tool, j, F.PRMG_s];
                            wk[j, 6] = F.PCL_REG_D[tool, j, F.PRDP_s];
                            wk[j, 7] = F.PCL_REG_D[tool, j, F.PRMD_s];
                            // With an override, PRMD bits 4-5 take SelSig and bit 6 takes
                            // SigLebel; a negative value, from a COMM entry of 0, keeps the
                            // original bits. PRMD 0x485 with SelSig 2 gives (0x485 & ~0x30) | 0x20
                            // = 0x4A5.
                            if (Prmd_def[j] == false)
                            {
                                if (SelSig[j] >= 0)
                                {
                                    wk[j, 7] = (wk[j, 7] & 0xffffffcf) | (UInt32)((SelSig[j] & 0x03) << 4);
                                }
                                if (SigLebel[j] >= 0)
                                {
                                    wk[j, 7] = (wk[j, 7] & 0xffffffbf) | (UInt32)((SigLebel[j] & 0x01) << 6);
                                }
                            }
                            sta[j] = F.PCL_REG_D[tool, j, F.START_s];
                            sw_data.WriteLine(comPath + "//  ---------------------");
                            sw_data.WriteLine(comPath + "//   " + exStr[j] + "軸の設定値");
                            sw_data.WriteLine(comPath + "//  ---------------------");
                            for (int i3 = 0; i3 < 8; i3++)
                            {
                                sw_data.WriteLine(comPath + "//   " + RegName[CT[i3]].PadRight(4) + " = 0x" + wk[j, i3].ToString("X04") + ";");
                            }
                            sw_data.WriteLine(comPath + "//   " + "Start command = 0x" + sta[j].ToString("X02") + ";");

                            // AxSelCode collects the bits of the axes that received values; 0x10
                            // is then ORed in, so axes X and Z give 0x15.
                            AxSelCode = AxSelCode | i2;
                        }
                        else
                        {
                            sta[j] = 99999;
                        }
                        i2 = i2 << 1;
                    }
                    AxSelCode = 0x10 | AxSelCode;
                    sw_data.WriteLine(comPath + "//");
                    sw_data.WriteLine(comPath + "//I2Cでのレジスタ書き込みと 書き込みデータ");
                    sw_data.WriteLine(comPath + "//    1バイト目＝デバイス選択（デバイス番号）");
                    sw_data.WriteLine(comPath + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
                    sw_data.WriteLine(comPath + "//    3バイト目＝レジスタ書き込みコマンド");
                    sw_data.WriteLine(comPath + "//    それ以降 ＝書き込みデータ");
                    sw_data.WriteLine(comPath + "//");
                    // -----------
                    int orgFlag = 0;
                    // Opcode 6 is finished inside this program, so a warning is written that the
                    // sample behaves like a plain limited homing run.
                    for (int j = 0, t2 = 1; j < AxisConts; j++)
                    {
                        if (F.OPMODE[tool, j] == 6)
                        {
                            orgFlag = 1;
                        }
                    }
                    if (orgFlag == 1)
                    {
                        sw_data.WriteLine(comPath + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                        sw_data.WriteLine(comPath + "//  「原点復帰動作 (距離の解析)」が使用されています。");
                        sw_data.WriteLine(comPath + "//   この動作は MP_Builder 内で処理しているため、以下に");
                        sw_data.WriteLine(comPath + "//   出力したサンプルでは 距離の解析は行えません。");
                        sw_data.WriteLine(comPath + "//   以下の動作は「原点復帰動作 (制限付き)」と同じです。");
                        sw_data.WriteLine(comPath + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                        sw_data.WriteLine(comPath + "//");
                    }
                    // -----------
                    for (int j = 0; j < 8; j++)
                    {
                        // Writes the eight pattern registers, slots 0 to 7, for all selected axes
                        // at once.
                        sw_data.WriteLine(comPath + "    " + MakeI2cStr(j, wk, sta, AxSelCode));
                    }

                    sw_data.WriteLine(comPath + "//");
                    sw_data.WriteLine(comPath + "//I2Cでのコマンド書き込みと スタートコマンド");
                    sw_data.WriteLine(comPath + "//    1バイト目＝デバイス選択（デバイス番号）");
                    sw_data.WriteLine(comPath + "//    2バイト目＝軸選択コード（コマンド書き込み + 書き込み軸選択）");
                    sw_data.WriteLine(comPath + "//    3バイト目＝コマンドデータ  同じコマンドがある場合、書き込み軸指定で同時に書き込みます");
                    sw_data.WriteLine(comPath + "//");

                    int[] cnt4 = new int[4];
                    string[] name4 = new string[4] { "", "", "", "" };
                    // Axes are grouped by start value, which must lie in 0x50..0x53 to index cnt4.
                    // Each group becomes one array with the axes' bits and a name built from their
                    // letters: X and Y both at 0x51 give StartCom_XY with mask 0x03.
                    for (int j = 0, t2 = 1; j < 4; j++)
                    {
                        if (sta[j] != 99999)
                        {
                            cnt4[sta[j] - 0x50] = cnt4[sta[j] - 0x50] | t2;
                            name4[sta[j] - 0x50] = name4[sta[j] - 0x50] + exStr[j];
                        }
                        t2 = t2 << 1;
                    }
                    for (int j = 0; j < 4; j++)
                    {
                        if (cnt4[j] != 0)
                        {
                            string con4 = "char StartCom_" + name4[j] + "[] = {0x60, 0x" + cnt4[j].ToString("X02") + ", 0x" + (j + 0x50).ToString("X02") + "};";
                            sw_data.WriteLine(comPath + "    " + con4);
                        }
                    }

                    // The recommended mask is the next motion row's axes, as found by NextUseAxis.
                    string nextstr = NextUseAxis(F, i, F.FlowChart.RowCount, ref UseAllAx);
                    sw_data.WriteLine(comPath + "//");
                    sw_data.WriteLine(comPath + "//状態確認でチェックすべき軸の推奨値");
                    sw_data.WriteLine(comPath + "//  次のフローでの使用軸になっています。");
                    sw_data.WriteLine(comPath + "//  分岐命令で別のフローへ遷移する場合、遷移先のフローが使用する軸を適用すべきです。");
                    sw_data.WriteLine(comPath + "//  （直後に分岐命令がある場合は注意してください）");
                    sw_data.WriteLine(comPath + "//");
                    sw_data.WriteLine(comPath + "    " + nextstr);
                    sw_data.WriteLine(comPath + "//");
                    sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
                    sw_data.WriteLine("");
                }
                else if ((tool >= 0) && (F.ToolSel[tool] == 4))  // オーバーライト
                {
                    // An override row with code 0 or with no axis bits resets every axis to the
                    // defaults; otherwise each axis named in COMM[tool, 1] takes SelSig =
                    // COMM[tool, 2] - 1 and SigLebel = COMM[tool, 3] - 1.
                    if (((F.COMM[tool, 0] & 0xFF) == 0x00) || ((F.COMM[tool, 1] & 0x0F) == 0x00))
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            Prmd_def[j] = true;
                            SelSig[j] = 0;
                            SigLebel[j] = 0;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            if ((F.COMM[tool, 1] & (UInt16)Pow(j)) != 0x00)      // 個別設定あり
                            {
                                Prmd_def[j] = false;
                                SelSig[j] = F.COMM[tool, 2] - 1;
                                SigLebel[j] = F.COMM[tool, 3] - 1;
                            }
                            else
                            {
                                Prmd_def[j] = true;
                                SelSig[j] = 0;
                                SigLebel[j] = 0;
                            }
                        }
                    }
                }
            }/////////////////////////
            sw_data.Close();
            sw_data.Dispose();
        }

        /// <summary>
        /// Integer 2 to the power pow by repeated doubling: Pow(3) = 8, and a pow of 0 or below
        /// gives 1. Used to test axis bit j.
        /// </summary>
        int Pow(int pow)
        {
            int kopi = 1;
            for (int i = 0; i < pow; i++)
            {
                kopi = kopi * 2;
            }
            return kopi;
        }

        /// <summary>
        /// SPI form of MakeI2cStr: there is no device byte, and the register code is raised by 32
        /// when BusType is 1 instead of being lowered; RMV with BusType 1 becomes 0x3F.
        /// </summary>
        string MakeSPIStr(int number, UInt32[,] RegData, UInt32[] StaCom, int AxSelCode)
        {
            int Polling = 0;
            if (BusType == 1)
            {
                Polling = 32;
            }
            string cat;
            cat = "char " + RegName[CT[number]] + "[]";
            string s = cat.PadRight(11) + " = {0x" + AxSelCode.ToString("X02") + ", 0x" + (RegW[CT[number]] + Polling).ToString("X02");

            for (int i = 0; i < MaxAxis; i++)
            {
                if (StaCom[i] != 99999)
                {
                    byte[] b = BitConverter.GetBytes(RegData[i, number]);
                    s = s + ", 0x" + b[0].ToString("X02") + ", 0x" + b[1].ToString("X02");
                }
            }
            s = s + "};";

            return s;
        }

        /// <summary>
        /// Same sections and override handling as I2C_Generate, written as SPI byte arrays to
        /// PclFileName + "_SPI.txt". The first byte of each array is the select code, no device
        /// byte is emitted, and register-write select codes get no extra bit.
        /// </summary>
        private void SPI_Generate(Form1 f, string PclFileName)
        {
            Form1 F = f;
            int tool;

            string s;
            string openPath;
            string comPath = "    ";
            string wstr = "        ";

            // Excitation --------
            string[] exStr = new string[] { "X", "Y", "Z", "U" };
            UInt32[,] wk = new uint[MaxAxis, 13];
            UInt32[] sta = new uint[MaxAxis];
            int AxSelCode;
            int bitChk;
            int UseAllAx = 0;

            System.DateTime dt = System.DateTime.Now;
            if (F.HardNum > -1)
            {
                s = "//  Motion Patterns Builder  ( for " + F.HARD_NAME[F.HardNum] + " )";
            }
            else
            {
                s = "//  Motion Patterns Builder  ( for No_select )";
            }

            if (PclFileName != "txt_sample\\")
            {
                openPath = PclFileName + "_SPI.txt";
            }
            else
            {
                openPath = "txt_sample\\tmp_SPI.txt";
            }
            System.IO.StreamWriter sw_data = new System.IO.StreamWriter(openPath, false, System.Text.Encoding.GetEncoding("shift_jis"));

            sw_data.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            sw_data.WriteLine("//");
            sw_data.WriteLine(s);
            sw_data.WriteLine("//   Version = " + F.Ver + " (" + F.date + ")");
            sw_data.WriteLine("//   Description = [" + F.PRODUCT_NAME[F.HardNum] + "]");
            sw_data.WriteLine("//");
            sw_data.WriteLine("//  Generate register setting sample for SPI-bus.");
            sw_data.WriteLine("//   " + dt.ToString("G"));
            sw_data.WriteLine("//");
            sw_data.WriteLine("//  Example Drives Corp.");
            sw_data.WriteLine("//");
            sw_data.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            sw_data.WriteLine("");

            // ステータス読み込み
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  ステータス読み出し例"); 
            sw_data.WriteLine(comPath + "//------------------------------------------------------");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.WriteLine(comPath + "//   全軸の読み出し例");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//     ・RSTSの内容をSPIのMOSIから送信します。");
            sw_data.WriteLine(comPath + "//       1バイト目 下位4bitが軸指定です。");
            sw_data.WriteLine(comPath + "//     ・2バイト目以降はシリアルクロック発生用のダミーと考えてください。");
            sw_data.WriteLine(comPath + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            sw_data.WriteLine(comPath + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            sw_data.WriteLine(comPath + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw_data.WriteLine(comPath + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
            sw_data.WriteLine(comPath + "//");
            // The read arrays are written piece by piece with Write, one dummy 0xFF per expected
            // reply byte: eight for all axes, two for a single axis.
            sw_data.Write(comPath + "    char RSTS[] = {0x1F");
            for (int i = 0; i < 8; i++)
            {
                sw_data.Write(", 0xFF");
            }
            sw_data.WriteLine("};");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.WriteLine(comPath + "//   X軸だけの読み出し例");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//     ・RSTSの内容をSPIのMOSIから送信します。");
            sw_data.WriteLine(comPath + "//       1バイト目 下位4bitが軸指定です。");
            sw_data.WriteLine(comPath + "//     ・2バイト目以降はシリアルクロック発生用のダミーと考えてください。");
            sw_data.WriteLine(comPath + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            sw_data.WriteLine(comPath + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            sw_data.WriteLine(comPath + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.Write(comPath + "    char RSTS[] = {0x11");
            for (int i = 0; i < 2; i++)
            {
                sw_data.Write(", 0xFF");
            }
            sw_data.WriteLine("};");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
            sw_data.WriteLine("");

            // 残パルス数読み出し
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  残パルス数読み出し例"); 
            sw_data.WriteLine(comPath + "//------------------------------------------------------");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.WriteLine(comPath + "//   全軸の読み出し例");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//     ・RRPLSの内容をSPIのMOSIから送信します。");
            sw_data.WriteLine(comPath + "//       1バイト目 下位4bitが軸指定です。");
            sw_data.WriteLine(comPath + "//       2バイト目 残パルス (RPLS) の読出しコマンドです。");
            sw_data.WriteLine(comPath + "//     ・3バイト目以降はシリアルクロック発生用のダミーと考えてください。");
            sw_data.WriteLine(comPath + "//       ダミー送信のタイミングで、PSPC4が残パルス情報を出力します。");
            sw_data.WriteLine(comPath + "//     ・残パルスは2バイトで構成され、4軸分で8バイトとなります。");
            sw_data.WriteLine(comPath + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw_data.WriteLine(comPath + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
            sw_data.WriteLine(comPath + "//");
            sw_data.Write(comPath + "    char RRPLS[] = {0x0F, 0xDE");
            for (int i = 0; i < 8; i++)
            {
                sw_data.Write(", 0xFF");
            }
            sw_data.WriteLine("};");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.WriteLine(comPath + "//   X軸だけの読み出し例");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//     ・RRPLSの内容をSPIのMOSIから送信します。");
            sw_data.WriteLine(comPath + "//       1バイト目 下位4bitが軸指定です。");
            sw_data.WriteLine(comPath + "//       2バイト目 残パルス (RPLS) の読出しコマンドです。");
            sw_data.WriteLine(comPath + "//     ・3バイト目以降はシリアルクロック発生用のダミーと考えてください。");
            sw_data.WriteLine(comPath + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            sw_data.WriteLine(comPath + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            sw_data.WriteLine(comPath + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            sw_data.WriteLine(comPath + "//  ---------------------");
            sw_data.Write(comPath + "    char RRPLS[] = {0x01, 0xDE");
            for (int i = 0; i < 2; i++)
            {
                sw_data.Write(", 0xFF");
            }
            sw_data.WriteLine("};");
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
            sw_data.WriteLine("");

            // 初期設定
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  初期設定");
            sw_data.WriteLine(comPath + "//------------------------------------------------------");

            for (int i = 0; i < AxisConts; i++)
            {
                sw_data.WriteLine(comPath + "//  ---------------------");
                sw_data.WriteLine(comPath + "//   " + exStr[i] + "軸の設定値");
                sw_data.WriteLine(comPath + "//  ---------------------");
                sw_data.WriteLine(comPath + "//   RENV1 = " + c_renv1[i].ToString("X04") + ";");
                sw_data.WriteLine(comPath + "//   RENV2 = " + c_renv2[i].ToString("X04") + ";");
                wk[i, 11] = c_renv1[i];
                wk[i, 12] = c_renv2[i];
            }
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//SPIでのレジスタ書き込みと 書き込みデータ");
            sw_data.WriteLine(comPath + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
            sw_data.WriteLine(comPath + "//    2バイト目＝レジスタ書き込みコマンド");
            sw_data.WriteLine(comPath + "//    それ以降 ＝書き込みデータ");
            sw_data.WriteLine(comPath + "//");
            // Select code 0x0F addresses all four axes for the initial RENV writes.
            sw_data.WriteLine(comPath + "    " + MakeSPIStr(11, wk, sta, 0x0F));
            sw_data.WriteLine(comPath + "    " + MakeSPIStr(12, wk, sta, 0x0F));
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
            sw_data.WriteLine("");

            // 励磁オン書き込み
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  励磁オン設定");
            sw_data.WriteLine(comPath + "//------------------------------------------------------");

            string[] strWork = new string[4] { "", "", "", "" };
            int[] cntX;
            cntX = new int[4];
            for (int j = 0, i = 0x01; j < AxisConts; j++)
            {
                string cat = "// ";
                for (int i2 = 0; i2 < 8; i2++)
                {
                    if (c_scom[j, i2] != 0)
                    {
                        string setOrReset = "High";
                        if (c_scom[j, i2] < 0x18)
                        {
                            setOrReset = "Low";
                        }
                        cat = cat + "  PORT" + (c_scom[j, i2] & 0x07).ToString() + "=" + setOrReset;

                        if (cntX[j] == 0)
                        {
                            cntX[j] = 1;
                            strWork[j] = strWork[j] + "[] = {0x" + i.ToString("X02") + ", 0x" + c_scom[j, i2].ToString("X02");
                        }
                        else
                        {
                            strWork[j] = strWork[j] + ", 0x" + c_scom[j, i2].ToString("X02");
                        }
                    }
                }
                strWork[j] = "char ExON_" + exStr[j] + strWork[j] + "};";
                if (cat != "// ")
                {
                    sw_data.WriteLine(comPath + "//  ---------------------");
                    sw_data.WriteLine(comPath + "//   " + exStr[j] + "軸の設定値");
                    sw_data.WriteLine(comPath + "//  ---------------------");
                    sw_data.WriteLine(comPath + cat);
                }
                i = i << 1;
            }
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//SPIでの書き込みと 書き込みデータ");
            sw_data.WriteLine(comPath + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
            sw_data.WriteLine(comPath + "//    2バイト目＝コマンド");
            sw_data.WriteLine(comPath + "//");
            for (int j = 0; j < 4; j++)
            {
                if (cntX[j] == 1)
                {
                    sw_data.WriteLine(comPath + "    " + strWork[j]);
                }
            }
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
            sw_data.WriteLine("");

            // 励磁オフ書き込み
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  励磁オフ設定");
            sw_data.WriteLine(comPath + "//------------------------------------------------------");
            string[] strOffWork = new string[] { "", "", "", "" };

            cntX[0] = 0x00;
            cntX[1] = 0x00;
            cntX[2] = 0x00;
            cntX[3] = 0x00;
            for (int j = 0, i = 0x01; j < AxisConts; j++)
            {
                string cat = "// ";
                for (int i2 = 0; i2 < 8; i2++)
                {
                    if (c_ucom[j, i2] != 0)
                    {
                        string setOrReset = "High";
                        if (c_ucom[j, i2] < 0x18)
                        {
                            setOrReset = "Low";
                        }
                        cat = cat + "  PORT" + (c_ucom[j, i2] & 0x07).ToString() + "=" + setOrReset;

                        if (cntX[j] == 0)
                        {
                            cntX[j] = 1;
                            strOffWork[j] = strOffWork[j] + "[] = {0x" + i.ToString("X02") + ", 0x" + c_ucom[j, i2].ToString("X02");
                        }
                        else
                        {
                            strOffWork[j] = strOffWork[j] + ", 0x" + c_ucom[j, i2].ToString("X02");
                        }
                    }
                }
                strOffWork[j] = "char ExOFF_" + exStr[j] + strOffWork[j] + "};";
                if (cat != "// ")
                {
                    sw_data.WriteLine(comPath + "//  ---------------------");
                    sw_data.WriteLine(comPath + "//   " + exStr[j] + "軸の設定値");
                    sw_data.WriteLine(comPath + "//  ---------------------");
                    sw_data.WriteLine(comPath + cat);
                }
                i = i << 1;
            }
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//SPIでの書き込みと 書き込みデータ");
            sw_data.WriteLine(comPath + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
            sw_data.WriteLine(comPath + "//    2バイト目＝コマンド");
            sw_data.WriteLine(comPath + "//");
            for (int j = 0; j < 4; j++)
            {
                if (cntX[j] == 1)
                {
                    sw_data.WriteLine(comPath + "    " + strOffWork[j]);
                }
            }
            sw_data.WriteLine(comPath + "//");
            sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
            sw_data.WriteLine("");

            // 書込データ
            sw_data.WriteLine(comPath + "//====================================================================================");
            sw_data.WriteLine(comPath + "//  レジスタ設定とスタートコマンド");
            sw_data.WriteLine(comPath + "//====================================================================================");

            for (int i = 0; i < 4; i++)
            {
                Prmd_def[i] = true;
                SelSig[i] = 0;
                SigLebel[i] = 0;
            }
            for (int i = 2, flowNumber = 1; i < F.FlowChart.RowCount; ++i)
            {////////////////////////
                tool = Convert.ToInt32(F.FlowChart[0, i].Tag);
                if ((tool >= 0) && (F.ToolSel[tool] == 3))  // 送り
                {
                    //-------------------------------------------
                    sw_data.WriteLine("");
                    sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
                    sw_data.WriteLine(comPath + "//  フロー番号 = " + flowNumber++.ToString("d"));
                    sw_data.WriteLine(comPath + "//  コメント   = " + F.Comnt[tool]);
                    sw_data.WriteLine(comPath + "//  動作する軸 = 0x" + (F.AxisUse[tool] & 0x0F).ToString("X02"));
                    sw_data.WriteLine(comPath + "//------------------------------------------------------");
                    //-------------------------------------------
                    sw_data.WriteLine(comPath + "//レジスタへの設定値");
                    AxSelCode = 0;
                    bitChk = F.AxisUse[tool] & 0x0F;
                    for (int j = 0, i2 = 0x01; j < AxisConts; j++)
                    {
                        if ((bitChk & i2) == i2)
                        {
                            wk[j, 0] = F.PCL_SET_D[tool, j, 0];
                            wk[j, 1] = F.PCL_REG_D[tool, j, F.PRFL_s];
                            wk[j, 2] = F.PCL_REG_D[tool, j, F.PRFH_s];
                            wk[j, 3] = F.PCL_REG_D[tool, j, F.PRUR_s];
                            wk[j, 4] = F.PCL_REG_D[tool, j, F.PRDR_s];
                            wk[j, 5] = F.PCL_REG_D[tool, j, F.PRMG_s];
                            wk[j, 6] = F.PCL_REG_D[tool, j, F.PRDP_s];
                            wk[j, 7] = F.PCL_REG_D[tool, j, F.PRMD_s];
                            if (Prmd_def[j] == false)
                            {
                                if (SelSig[j] >= 0)
                                {
                                    wk[j, 7] = (wk[j, 7] & 0xffffffcf) | (UInt32)((SelSig[j] & 0x03) << 4);
                                }
                                if (SigLebel[j] >= 0)
                                {
                                    wk[j, 7] = (wk[j, 7] & 0xffffffbf) | (UInt32)((SigLebel[j] & 0x01) << 6);
                                }
                            }
                            sta[j] = F.PCL_REG_D[tool, j, F.START_s];
                            sw_data.WriteLine(comPath + "//  ---------------------");
                            sw_data.WriteLine(comPath + "//   " + exStr[j] + "軸の設定値");
                            sw_data.WriteLine(comPath + "//  ---------------------");
                            for (int i3 = 0; i3 < 8; i3++)
                            {
                                sw_data.WriteLine(comPath + "//   " + RegName[CT[i3]].PadRight(4) + " = 0x" + wk[j, i3].ToString("X04") + ";");
                            }
                            sw_data.WriteLine(comPath + "//   " + "Start command = 0x" + sta[j].ToString("X02") + ";");

                            AxSelCode = AxSelCode | i2;
                        }
                        else
                        {
                            sta[j] = 99999;
                        }
                        i2 = i2 << 1;
                    }
                    // Unlike the I2C form, no 0x10 is added, so the select code is just the axis
                    // mask.
                    AxSelCode = 0x00 | AxSelCode;
                    sw_data.WriteLine(comPath + "//");
                    sw_data.WriteLine(comPath + "//SPIでのレジスタ書き込みと 書き込みデータ");
                    sw_data.WriteLine(comPath + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
                    sw_data.WriteLine(comPath + "//    2バイト目＝レジスタ書き込みコマンド");
                    sw_data.WriteLine(comPath + "//    それ以降 ＝書き込みデータ");
                    sw_data.WriteLine(comPath + "//");
                    // -----------
                    int orgFlag = 0;
                    for (int j = 0, t2 = 1; j < AxisConts; j++)
                    {
                        if (F.OPMODE[tool, j] == 6)
                        {
                            orgFlag = 1;
                        }
                    }
                    if (orgFlag == 1)
                    {
                        sw_data.WriteLine(comPath + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                        sw_data.WriteLine(comPath + "//  「原点復帰動作 (距離の解析)」が使用されています。");
                        sw_data.WriteLine(comPath + "//   この動作は MP_Builder 内で処理しているため、以下に");
                        sw_data.WriteLine(comPath + "//   出力したサンプルでは 距離の解析は行えません。");
                        sw_data.WriteLine(comPath + "//   以下の動作は「原点復帰動作 (制限付き)」と同じです。");
                        sw_data.WriteLine(comPath + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
                        sw_data.WriteLine(comPath + "//");
                    }
                    // -----------
                    for (int j = 0; j < 8; j++)
                    {
                        sw_data.WriteLine(comPath + "    " + MakeSPIStr(j, wk, sta, AxSelCode));
                    }

                    sw_data.WriteLine(comPath + "//");
                    sw_data.WriteLine(comPath + "//SPIでのコマンド書き込みと スタートコマンド");
                    sw_data.WriteLine(comPath + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
                    sw_data.WriteLine(comPath + "//    2バイト目＝コマンド /  同じコマンドがある場合、書き込み軸指定で同時に書き込みます");
                    sw_data.WriteLine(comPath + "//");

                    // Same start grouping as in I2C_Generate, without the device byte.
                    int[] cnt4 = new int[4] { 0x00, 0x00, 0x00, 0x00 };
                    string[] name4 = new string[4] { "", "", "", "" };
                    for (int j = 0, t2 = 1; j < 4; j++)
                    {
                        if (sta[j] != 99999)
                        {
                            cnt4[sta[j] - 0x50] = cnt4[sta[j] - 0x50] | t2;
                            name4[sta[j] - 0x50] = name4[sta[j] - 0x50] + exStr[j];
                        }
                        t2 = t2 << 1;
                    }
                    for (int j = 0; j < 4; j++)
                    {
                        if (cnt4[j] != 0)
                        {
                            string con4 = "char StartCom_" + name4[j] + "[] = {0x" + cnt4[j].ToString("X02") + ", 0x" + (j + 0x50).ToString("X02") + "};";
                            sw_data.WriteLine(comPath + "    " + con4);
                        }
                    }

                    string nextstr = NextUseAxis(F, i, F.FlowChart.RowCount, ref UseAllAx);
                    sw_data.WriteLine(comPath + "//");
                    sw_data.WriteLine(comPath + "//状態確認でチェックすべき軸の推奨値");
                    sw_data.WriteLine(comPath + "//  次のフローでの使用軸になっています。");
                    sw_data.WriteLine(comPath + "//  分岐命令で別のフローへ遷移する場合、遷移先のフローが使用する軸を適用すべきです。");
                    sw_data.WriteLine(comPath + "//  （直後に分岐命令がある場合は注意してください）");
                    sw_data.WriteLine(comPath + "//");
                    sw_data.WriteLine(comPath + "    " + nextstr);
                    sw_data.WriteLine(comPath + "//");
                    sw_data.WriteLine(comPath + "//------------------------------------------------------------------------------------");
                    sw_data.WriteLine("");
                }
                else if ((tool >= 0) && (F.ToolSel[tool] == 4))  // オーバーライト
                {
                    if (((F.COMM[tool, 0] & 0xFF) == 0x00) || ((F.COMM[tool, 1] & 0x0F) == 0x00))
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            Prmd_def[j] = true;
                            SelSig[j] = 0;
                            SigLebel[j] = 0;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            if ((F.COMM[tool, 1] & (UInt16)Pow(j)) != 0x00)      // 個別設定あり
                            {
                                Prmd_def[j] = false;
                                SelSig[j] = F.COMM[tool, 2] - 1;
                                SigLebel[j] = F.COMM[tool, 3] - 1;
                            }
                            else
                            {
                                Prmd_def[j] = true;
                                SelSig[j] = 0;
                                SigLebel[j] = 0;
                            }
                        }
                    }
                }
            }/////////////////////////
            sw_data.Close();
            sw_data.Dispose();
        }

        /// <summary>
        /// Variant of NextUseAxis that returns the mask as a number. It stops at the next row whose
        /// ToolSel is 3, giving that row's low-nibble axes, or 2, giving UseAllAx, and returns
        /// UseAllAx at the end. UseAllAx is passed by value, so nothing is accumulated.
        /// </summary>
        private int NextUseAxis_FS(Form1 fm1, int NowNum, int LastNum, int UseAllAx)
        {
            int wktag = NowNum;
            int AxT = 0;
            int Tool = 0;
            int flag = 0;

            do
            {
                wktag++;
                if (wktag >= LastNum)
                {
                    AxT = UseAllAx;
                    flag = 2;
                    break;
                }
                Tool = Convert.ToInt32(fm1.FlowChart[0, wktag].Tag);
                if (Tool >= 0)
                {
                    if (fm1.ToolSel[Tool] == 3) // 送り
                    {
                        flag = 1;
                        AxT = fm1.AxisUse[Tool] & 0x0F;
                    }
                    else if (fm1.ToolSel[Tool] == 2) // ファンクション
                    {
                        flag = 1;
                        AxT = UseAllAx;
                    }
                }
            } while (flag == 0);
            return AxT;
        }

        /// <summary>
        /// One row of a C initializer table: tab-separated bytes in braces, with a leading comma on
        /// every row after number 0, and the same register-code and two-bytes-per-axis rules as
        /// MakeSPIStr.
        /// </summary>
        string MakeSPIStr_C(int number, UInt32[,] RegData, UInt32[] StaCom, int AxSelCode)
        {
            int Polling = 0;
            if (BusType == 1)
            {
                Polling = 32;
            }
            string cat;
            cat = "\t {";
            if(number > 0)
            {
                cat = "\t,{";
            }

            string s = cat + "\t0x" + AxSelCode.ToString("X02") + "\t,0x" + (RegW[CT[number]] + Polling).ToString("X02");

            for (int i = 0; i < MaxAxis; i++)
            {
                if (StaCom[i] != 99999)
                {
                    byte[] b = BitConverter.GetBytes(RegData[i, number]);
                    s = s + "\t,0x" + b[0].ToString("X02") + "\t,0x" + b[1].ToString("X02");
                }
            }
            s = s + "\t}";

            return s;
        }

        /// <summary>
        /// Runs the external generator found in CurDir while the form timer is off, or shows a
        /// warning in the chosen language when it is missing; the timer is re-enabled either way.
        /// </summary>
        private void Run_SampleGenerater(Form1 fm1)
        {
            fm1.TimerEnable = false;
            string execFile = System.IO.Path.Combine(fm1.CurDir, "SampleGenerater.exe");
            if (System.IO.File.Exists(execFile))// 同じディレクトリにあるかどうかを調べる
            {
                fm1.ExecProcess(execFile, "", "");
            }
            else   // SampleGenerater.exeが同じフォルダにない場合。
            {
                string s = "";
                if (fm1.Lng == 0)
                {
                    s = "「SampleGenerater.exe」が見つかりません。";
                }
                else
                {
                    s = "\"SampleGenerater.exe\" not found.";
                }
                System.Windows.Forms.MessageBox.Show(s, "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);    // 見つからない旨をウィンドウ表示し終了
            }
            fm1.TimerEnable = true;
        }

        /// <summary>
        /// Closing brace for an axis block: "}" for the last of last blocks and "}," before the
        /// others, so lastKakko(0, 1) gives "}".
        /// </summary>
        string lastKakko(int now, int last)
        {
            string wsStr = "},";
            if (now == (last - 1))
            {
                wsStr = wsStr = "}";
            }
            return wsStr;
        }

        /// <summary>
        /// Splits a path into file name and folder with System.IO.Path. An empty path gives the
        /// &lt;&lt;Not set&gt;&gt; markers, and an exception leaves both outputs as they came in.
        /// </summary>
        void GetFileInfo(string PclFileName, ref string fname, ref string dname)
        {
            if (PclFileName == "")
            {
                fname = "<<Not set>>";    // file path の分解
                dname = "<<Not set>>";    // file path の分解
            }
            else
            {
                try
                {
                    fname = System.IO.Path.GetFileName(PclFileName);    // file name の抽出
                    dname = System.IO.Path.GetDirectoryName(PclFileName);    // file path の抽出
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes the banner and the opening of FlowChartExe in the C# flow file;
        /// Generate_CSharp_Source appends the statements and closes the class. Targetname is
        /// replaced by a fixed string when the hardware name contains the checked text, and the
        /// generated method begins by turning excitation on when Targetname matches its own test.
        /// </summary>
        private void FlowSampleHeader(System.IO.StreamWriter writer, int flowCnts, string fname, string dname)
        {
            string title_str = "//  Motion Pattern Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
            System.DateTime dt = System.DateTime.Now;

            if (fm1.HardNum == -1)
            {
                title_str = "//  Motion Pattern Builder  ( for No_select )";
            }

            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            writer.WriteLine(title_str);
            writer.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            writer.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
            writer.WriteLine("//");
            writer.WriteLine("//  Generate C# flow source file.");
            writer.WriteLine("//   name   = " + fname);
            writer.WriteLine("//   folder = " + dname);
            writer.WriteLine("//   date   = " + dt.ToString());
            writer.WriteLine("//");
            writer.WriteLine("//  Example Drives Corp.");
            writer.WriteLine("//");
            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("");
            writer.WriteLine("namespace MP_Builder_Sample");
            writer.WriteLine("{");
            writer.WriteLine("    public class FlowSample");
            writer.WriteLine("    {");
            writer.WriteLine("        ////////////////////////////////////////////////////////////////////");
            writer.WriteLine("        //");
            writer.WriteLine("        //FTDI open name");
            writer.WriteLine("        public string Description = \"" + fm1.PRODUCT_NAME[fm1.HardNum] + "\";");
            writer.WriteLine("        //Control target name");
            if (fm1.HARD_NAME[fm1.HardNum].Contains("Pichi Convert"))
            {
                writer.WriteLine("        public string Targetname = \"PCD2112 PichConvert\";");
            }
            else
            {
                writer.WriteLine("        public string Targetname = \"" + fm1.HARD_NAME[fm1.HardNum] + "\";");
            }
            writer.WriteLine("        ////////////////////////////////////////////////////////////////////");
            writer.WriteLine("        /// <summary>");
            writer.WriteLine("        //Flowchart processing");
            writer.WriteLine("        /// <summary>");
            writer.WriteLine("        public int FlowChartExe(Form1 fm1)");
            writer.WriteLine("        {");
            writer.WriteLine("            // If FMC32, excitation on");
            writer.WriteLine("            if (Targetname.Contains(\"FMC\") == true)");
            writer.WriteLine("            {");
            writer.WriteLine("                fm1.hFlow.InitPulseGenelator(fm1, 1);");
            writer.WriteLine("            }");
            writer.WriteLine("");
            writer.WriteLine("            //-----------------------------------------");
            writer.WriteLine("            // Flowchart processing START -------------");
            writer.WriteLine("            //-----------------------------------------");
            writer.WriteLine("");
        }

        /// <summary>
        /// Writes a flow-number banner padded with '=' to 53 characters, then the user comment if
        /// there is one. With 13 spaces and FlowNumber 0 the prefix is 31 characters, so 22 '='
        /// follow.
        /// </summary>
        void StrOutComment(System.IO.StreamWriter writer, string ComStr, int FlowNumber, string spc)
        {
            string wkstr;
            wkstr = spc + "// FlowNumber = " + FlowNumber.ToString() + " ";
            for (int i = wkstr.Length; i < 53; i++)
            {
                wkstr = wkstr + "=";
            }
            writer.WriteLine(wkstr);
            if (ComStr != "")
            {
                writer.WriteLine(spc + "// [" + ComStr + " ]");
            }
        }
        /// <summary>
        /// Numbers a sub-pattern block from 1: sub 0 of 3 gives "//  MultipleOperation = 1 / 3  ".
        /// </summary>
        void StrOutMulti(System.IO.StreamWriter writer, string spc, int sub, int subAll)
        {
            string wstr = spc + "//  MultipleOperation = " + (sub + 1).ToString() + " / " + subAll.ToString() + "  ";
            writer.WriteLine(wstr);
        }

        /// <summary>
        /// Writes the banner after spcTop, which in the C++ output is the case prefix from
        /// MakeCaseLine, so the case line is produced here. Then comes the label, if any, indented
        /// two less than spc (12 spaces give 10), which supplies the C# goto targets, and then the
        /// comment.
        /// </summary>
        void StrOutLabelComment(System.IO.StreamWriter writer, string LabelStr, string ComStr, int FlowNumber, string spc, string spcTop)
        {
            //ComStr : fm1.Comnt[tool]
            //LabelStr : L_[N]の部分
            string gomi;

            writer.WriteLine(spcTop + "// FlowNumber = " + FlowNumber.ToString() + " =====================");
            if (LabelStr != "")
            {
                int len = spc.Length;
                len -= 2;
                if (len < 0) len = 0;
                gomi = "";
                for (int j = 0; j < len; j++)
                {
                    gomi += " ";
                }
                writer.WriteLine(gomi + LabelStr + ":");
            }
            if (ComStr != "")
            {
                writer.WriteLine(spc + "// [ " + ComStr + " ]");
            }
        }

        /// <summary>
        /// Writes the banner and the DataSample fields: Ds, AxisConts, UseAxis fixed at 0x01, axis
        /// 0's RENV1 and RENV2, and 4 x 8 tables of turn-on (c_scom) and turn-off (c_ucom)
        /// commands. It ends with the opening of RegDat, which Generate_CSharp_Source fills and
        /// closes.
        /// </summary>
        private void DataSampleHeader(System.IO.StreamWriter writer, string fname, string dname)
        {
            string title_str = "//  Motion Pattern Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
            System.DateTime dt = System.DateTime.Now;

            if (fm1.HardNum == -1)
            {
                title_str = "//  Motion Pattern Builder  ( for No_select )";
            }

            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            writer.WriteLine(title_str);
            writer.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            writer.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
            writer.WriteLine("//");
            writer.WriteLine("//  Generate C# data source file.");
            writer.WriteLine("//   name   = " + fname);
            writer.WriteLine("//   folder = " + dname);
            writer.WriteLine("//   date   = " + dt.ToString());
            writer.WriteLine("//");
            writer.WriteLine("//  Example Drives Corp.");
            writer.WriteLine("//");
            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("");
            writer.WriteLine("");
            writer.WriteLine("namespace MP_Builder_Sample");
            writer.WriteLine("{");
            writer.WriteLine("    public class DataSample");
            writer.WriteLine("    {");
            writer.WriteLine("");
            writer.WriteLine("        ////////////////////////////////////////////////////////////////////");
            writer.WriteLine("        // Ds : Device select number");
            writer.WriteLine("        // AxisConts : number of axes");
            writer.WriteLine("        // UseAxis : Axis designation state");
            writer.WriteLine("        // ");
            writer.WriteLine("        public byte Ds = " + Ds.ToString() + ";");
            writer.WriteLine("        public int AxisConts = " + AxisConts.ToString() + ";");
            writer.WriteLine("        public byte UseAxis = 0x01;");
            writer.WriteLine("        //");

            writer.WriteLine("        //Initialization data of RENV1 register");
            {
                writer.WriteLine("        public uint Renv1_ini = 0x" + c_renv1[0].ToString("X8") + ";");
            }

            writer.WriteLine("        //Initialization data of RENV2 register");
            {
                writer.WriteLine("        public uint Renv2_ini = 0x" + c_renv2[0].ToString("X8") + ";");
            }

            writer.WriteLine("        //set data of Generic port ");
            writer.WriteLine("        public uint[,] Port_set = new uint[,]");
            writer.WriteLine("          {");
            for (int i = 0; i < 4; i++)
            {
                writer.WriteLine("            {");
                for (int k = 0; k < 8; k++)
                {
                    if (k < 7)
                    {
                        writer.WriteLine("              0x" + c_scom[i, k].ToString("X2") + ",");
                    }
                    else
                    {
                        writer.WriteLine("              0x" + c_scom[i, k].ToString("X2"));
                    }
                }
                if (i < 3)
                {
                    writer.WriteLine("            },");
                }
                else
                {
                    writer.WriteLine("            }");
                }

            }
            writer.WriteLine("          };");
            writer.WriteLine("        //General-purpose port reset data");
            writer.WriteLine("        public uint[,] Port_reset = new uint[,]");
            writer.WriteLine("          {");
            for (int i = 0; i < 4; i++)
            {
                writer.WriteLine("            {");
                for (int k = 0; k < 8; k++)
                {
                    if (k < 7)
                    {
                        writer.WriteLine("              0x" + c_ucom[i, k].ToString("X2") + ",");
                    }
                    else
                    {
                        writer.WriteLine("              0x" + c_ucom[i, k].ToString("X2"));
                    }
                }
                if (i < 3)
                {
                    writer.WriteLine("            },");
                }
                else
                {
                    writer.WriteLine("            }");
                }
            }
            writer.WriteLine("          };");
            writer.WriteLine("");
            writer.WriteLine("        ////////////////////////////////////////////////////////////////////");
            writer.WriteLine("        //Data + start command");
            writer.WriteLine("        //RegDat[DataNumber, axis, reg]");
            writer.WriteLine("        public uint[,] RegDat= new uint[,]");
            writer.WriteLine("           {");
        }

        public override void Generate_RegisterSettingExample(Form1 fm1, string PclFileName)
        {
            return;
        }

        public override void OTH_FlChangeCheck(Form1 fm1, ref bool ErrorFlag, ref int ret, ref int Wret)
        {
        }

        /// <summary>
        /// Gives the display text and layout numbers for an 'other' entry, chosen by the low byte
        /// of COMM[SelTag, 0]: 0 is no operation, 11 and 12 are excitation on and off. Any other
        /// code leaves every output untouched.
        /// </summary>
        public override void OTH_MakeFrowMess(Form1 fm1, int SelTag, ref string st1, ref string st2, ref int Top, ref int MX, ref int MY)
        {
            if ((fm1.COMM[SelTag, 0] & 0xFF) == 0)
            {
                st1 = "No operation";
                st2 = "";
                Top = 50;
                MX = 15;
                MY = 40;
            }
            else if ((fm1.COMM[SelTag, 0] & 0xFF) == 11)
            {
                st1 = "Excitation = ON (FMC32)";
                st2 = "";
                Top = 30;
                MX = 15;
                MY = 40;
            }
            else if ((fm1.COMM[SelTag, 0] & 0xFF) == 12)
            {
                st1 = "Excitation = OFF (FMC32)";
                st2 = "";
                Top = 30;
                MX = 15;
                MY = 40;

            }
        }

        /// <summary>
        /// Adds two items with codes 11 and 12 to cb_oth, labelled in Japanese when Lng is 0 and in
        /// English otherwise; the codes match those handled by OTH_MakeFrowMess and the C#
        /// generator.
        /// </summary>
        public override void OTH_ChangeMenuString(Form1 fm1, int Lng)
        {
            string[] lbl;
            Form1.CmbObject cc;
            lbl = new string[20] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

            int i = 0;

            if (Lng == 0)
            {
                lbl[i++] = " 励磁オン";
                lbl[i++] = " 励磁オフ";
            }
            else
            {
                lbl[i++] = "Excitation on";
                lbl[i++] = "Excitation off";
            }

            i = 0;

            cc = new Form1.CmbObject(11, lbl[i++]);
            fm1.cb_oth.Items.Add(cc);
            cc = new Form1.CmbObject(12, lbl[i++]);
            fm1.cb_oth.Items.Add(cc);
        }

        /// <summary>
        /// For types 1 and 3, restores the axis check boxes from bits 0-3 of COMM[SelTag, 1] and
        /// the two combo boxes from the low nibbles of COMM[SelTag, 2] and 3; a mask of 0x05 ticks
        /// X and Z. Other types change nothing.
        /// </summary>
        public override void OTH_SetToolsParts(Form1 fm1, int SelTag, int type)
        {
            if ((type == 1) || (type == 3))  // Excitation
            {
                fm1.cb_sel_X.Checked = false;
                fm1.cb_sel_Y.Checked = false;
                fm1.cb_sel_Z.Checked = false;
                fm1.cb_sel_U.Checked = false;
                if ((fm1.COMM[SelTag, 1] & 0x0001) != 0)
                {
                    fm1.cb_sel_X.Checked = true;
                }
                if ((fm1.COMM[SelTag, 1] & 0x0002) != 0)
                {
                    fm1.cb_sel_Y.Checked = true;
                }
                if ((fm1.COMM[SelTag, 1] & 0x0004) != 0)
                {
                    fm1.cb_sel_Z.Checked = true;
                }
                if ((fm1.COMM[SelTag, 1] & 0x0008) != 0)
                {
                    fm1.cb_sel_U.Checked = true;
                }
                fm1.cb_oth2.SelectedIndex = fm1.COMM[SelTag, 2] & 0x0F;
                fm1.cb_oth3.SelectedIndex = fm1.COMM[SelTag, 3] & 0x0F;

            }
            else if (type == 4)//Overwrite
            {
                //NOP
                return;
            }
        }

        /// <summary>
        /// Sets the per-axis PRMD overrides from one override entry with the same rules as the
        /// override rows in the text generators. Code 0 or no axis bits resets all four axes;
        /// otherwise each named axis gets SelSig = COMM[SelTag, 2] - 1 and SigLebel = COMM[SelTag,
        /// 3] - 1.
        /// </summary>
        public override void OTH_PRMD_option(Form1 fm1, int SelTag)
        {
            if (((fm1.COMM[SelTag, 0] & 0xFF) == 0x00) || ((fm1.COMM[SelTag, 1] & 0x0F) == 0x00))
            {
                for (int j = 0; j < 4; j++)
                {
                    Prmd_def[j] = true;
                    SelSig[j] = 0;
                    SigLebel[j] = 0;
                }
            }
            else
            {

                if (((fm1.COMM[SelTag, 0] & 0xFF) == 0x00) || ((fm1.COMM[SelTag, 1] & 0x0F) == 0x00))
                {
                    for (int j = 0; j < 4; j++)
                    {
                        Prmd_def[j] = true;
                        SelSig[j] = 0;
                        SigLebel[j] = 0;
                    }
                }
                else
                {
                    for (int j = 0; j < 4; j++)
                    {
                        if ((fm1.COMM[SelTag, 1] & (UInt16)Pow(j)) != 0x00)      // 個別設定あり
                        {
                            Prmd_def[j] = false;
                            SelSig[j] = fm1.COMM[SelTag, 2] - 1;
                            SigLebel[j] = fm1.COMM[SelTag, 3] - 1;
                        }
                        else
                        {
                            Prmd_def[j] = true;
                            SelSig[j] = 0;
                            SigLebel[j] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports that no port is an output, for every selection.
        /// </summary>
        public override bool Check_PortIsOut(ushort Select, int AxSel, bool detail)
        {
            return false;
        }

        /// <summary>
        /// Returns a mask of the axes in AxSel whose RIOP shadow has the tested bit: Select 1 tests
        /// 0x100 and 2 tests 0x200, and any other positive Select tests nothing, giving 0.
        /// c_riop[0] = 0x0101 with Select 1 and AxSel 0x01 gives 0x01.
        /// </summary>
        public override int Check_PortIsIn(ushort Select, int AxSel)
        {
            int ret = 0;
            int port;
            if (Select > 0)
            {
                switch (Select)
                {
                    case 1:
                        port = MAX_REG;
                        break;
                    case 2:
                        port = 0x200;
                        break;
                    default:
                        port = 0;
                        break;
                }
                for (int i = 0, t = AxSel, t2 = 0x01; i < MaxAxis; i++)
                {
                    if ((t & 0x01) == 0x01)
                    {
                        if (((long)c_riop[i] & port) != 0)
                        {
                            ret = ret | t2;
                        }
                    }
                    t = t >> 1;
                    t2 = t2 << 1;
                }
            }
            else
            {
                ret = 0;
            }
            return ret;
        }

        /// <summary>
        /// Dispatches on fm1.TimerFlag: 3000-3009 send command 0x20 to one axis and zero its
        /// counter, 3010-3019 run an inching move and poll until it ends, and 3020 reads all
        /// counters. TimerFlag is cleared at the end in every case.
        /// </summary>
        public override void Inching(Form1 fm1, Form5 hCounterForm)
        {
            int Incing = fm1.TimerFlag;
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            UInt32 ReadeSize = 0;

            byte KeyOn = 0x01;
            int Axis = 0;
            if (Incing < 3010)
            {
                // Axis = TimerFlag - 3000 and KeyOn is its bit, so 3002 gives axis 2 and 0x04; the
                // counter is cleared only when the send succeeded and the axis is below MaxAxis.
                Axis = Incing - 3000;
                KeyOn = (byte)(KeyOn << Axis);
                Write_COM_PileUp(KeyOn, 0x20);          // STP Reset
                fts = SendUsb();
                if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    if ((Axis >= 0) && (Axis < MaxAxis))
                    {
                        Counter[Axis] = 0;
                        if (hCounter == true)
                        {
                            fm1.DispCounter(Axis);
                        }
                    }
                }
            }
            else if (Incing < 3020)
            {
                fm1.bt_start.Enabled = false;
                Axis = Incing - 3010;

                // Codes 3015-3019 reuse axis slots 0-4 with Jsc 0x0A instead of 0x02, so 3016 is
                // slot 1 with 0x0A; Jsc is written later as a register value.
                UInt32 Jsc = 0x02;                      // アフターイメージ返り値の軸
                if (Axis >= 5)
                {
                    Axis -= 5;
                    Jsc = 0x0a;                        // アフターイメージ返り値の軸
                }

                // KeyOn comes from the counter form's InchingAx for the slot, so it may name
                // several axes.
                KeyOn = (byte)fm1.hCounter.InchingAx[Axis];     // インチング軸
                if ((Axis >= 0) && (Axis < MaxAxis))
                {
                    // Speed and step come from the counter form's text boxes, and Convert.ToUInt32
                    // throws on empty or non-numeric text. ChangeExcitation_ON resets index and
                    // sends on its own first; each axis in KeyOn then gets four register writes,
                    // and one 0x51 command goes with them in a single transfer.
                    uint SppedT = Convert.ToUInt32(hCounterForm.t_speed[Axis].Text);
                    uint KasokuT = 299;
                    uint stepT = Convert.ToUInt32(hCounterForm.t_step[Axis].Text);
                    ChangeExcitation_ON(15);
                    for (int legs = 0, t = 1; legs < MaxAxis; legs++)
                    {
                        if ((t & KeyOn) != 0)
                        {
                            Write_REG_PileUp(stepT, (byte)t, (byte)RegW[1]);
                            Write_REG_PileUp(SppedT, (byte)t, (byte)RegW[3]);
                            Write_REG_PileUp(KasokuT, (byte)t, (byte)RegW[13]);
                            Write_REG_PileUp(Jsc, (byte)t, (byte)RegW[11]);      // Inching用の設定
                        }
                        t = t << 1;
                    }

                    Write_COM_PileUp(KeyOn, 0x51);              // INCH RESET
                    fts = SendUsb();
                }

                // Wait for finish
                // (depends on F5 key)
                int counts = 0;
                int Oaxsis = SelAxis;
                bool Breakflag = false;
                // Each round reads status into MSTS, then piles a 0x24 command and a RIOP read,
                // with SelAxis set to Axis + 1 only while piling, and decodes the counter. The
                // loop ends when a send fails or when the state nibble of MSTS[0] is 0; if KeyOn
                // lacks bit 0, Breakflag stays true and one round ends it.
                do
                {
                    Read_Status_PileUp();
                    fts = SendUsb();
                    if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        fts = ReadUsb(ref ReadBuffer, ref ReadeSize);
                        PickUpStatus(2);
                    }
                    SelAxis = Axis + 1;
                    Write_COM_PileUp(KeyOn, 0x24);              // read => 状態変化
                    Read_REG_PileUp((byte)RegR[16]);                  // Counter read
                    SelAxis = Oaxsis;
                    fts = SendUsb();
                    if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        fts = ReadUsb(ref ReadBuffer, ref ReadeSize);
                        Breakflag = true;
                        int ofst = 0;
                        int tt = 0x01;
                        {
                            if ((tt & KeyOn) != 0)
                            {
                                if ((MSTS[ofst] & 0x0F000000) != 0)
                                {
                                    Breakflag = false;
                                }
                                // Counter bytes are signed and little-endian: low byte at 2 + 2 *
                                // slot, high at 3 + 2 * slot. Bytes 0x10, 0xFF give 0xFF10 - 65536
                                // = -240.
                                counts = ReadBuffer[ofst * 2 + 3] * 256 + ReadBuffer[ofst * 2 + 2];
                                if ((ReadBuffer[ofst * 2 + 3] & 0x80) != 0)
                                {
                                    counts = counts - MAX_TAG;
                                }
                                hCounterForm.l_counter[ofst].Text = counts.ToString();
                            }
                            tt = tt << 1;
                        }
                        fm1.CheckWindowsEvent();
                    }
                    else
                    {
                        break;
                    }
                } while (Breakflag == false);

                

                // Excitation is turned off and the start button re-enabled even when polling ended
                // on a failed send.
                ChangeExcitation_OFF(15);
                fm1.bt_start.Enabled = true;
            }
            else if (Incing == 3020)    // Wait カウンタ値のみ取得する
            {
                // 3020 reads RIOP for all axes after a 0x24 command and decodes four signed 16-bit
                // counters the same way, refreshing each display when the counter window is open.
                int counts = 0;
                Write_COM_PileUp(15, 0x24);              // read => 状態変化
                Read_REG_PileUp((byte)RegR[16]);                  // Counter read
                fts = SendUsb();
                if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    uint ReadeSize2 = 0;
                    fts = ReadUsb(ref ReadBuffer, ref ReadeSize2);
                    for (int i = 0; i < MaxAxis; i++)
                    {
                        counts = ReadBuffer[i * 2 + 3] * 256 + ReadBuffer[i * 2 + 2];
                        if ((ReadBuffer[i * 2 + 3] & 0x80) != 0)
                        {
                            counts = counts - MAX_TAG;
                        }
                        Counter[i] = counts;
                        if (hCounter == true)
                        {
                            fm1.DispCounter(i);
                        }
                    }
                }
            }
            fm1.TimerFlag = 0;
        }

        /// <summary>
        /// Appends one command to whatever is already piled, since index is not reset, and sends
        /// it; TimerFlag is cleared only when the send succeeded.
        /// </summary>
        public override void Comm_Exec(Form1 fm1, byte Comm, byte Jsc)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();

            Write_COM_PileUp(Jsc, Comm);
            fts = SendUsb();
            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                fm1.TimerFlag = 0;
            }
        }

        /// <summary>
        /// Multiple commands are not sent for this device; the request flag is simply cleared.
        /// </summary>
        public override void MultiCommand(Form1 fm1, int commA)
        {
            fm1.TimerFlag = 0;
        }

        /// <summary>
        /// Jog on axis bit 0: writes 1 to RegW[11], 100 to RegW[9], RMG 1199 and mode 0x05, or 0x15
        /// when Inchi is 10 or more, to RegW[12], then command 0x41. It then polls status until the
        /// state nibble of MSTS[Inchi] clears; an Inchi of 10 or more is reduced by 10 to pick that
        /// slot.
        /// </summary>
        public override void Inching_F6(Form1 fm1, int Inchi)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            UInt32 ReadeSize = 0;
            byte KeyOn = 0x01;
            fm1.TimerFlag = 0;
            UInt32 J = 0x05;
            UInt32 TopPPS = 100;
            UInt32 MrmgData = 1199;
            UInt32 KasokuT = 0x01;
            //jog

            if (Inchi >= 10)
            {
                J = 0x15;
                Inchi -= 10;
            }

            if (KeyOn > 0)
            {
                Write_REG_PileUp(KasokuT, (byte)KeyOn, (byte)RegW[11]);
                Write_REG_PileUp(TopPPS, (byte)KeyOn, (byte)RegW[9]); // Top setting
                Write_REG_PileUp(MrmgData, (byte)KeyOn, (byte)RegW[6]); //1msec

                Write_REG_PileUp(J, (byte)KeyOn, (byte)RegW[12]); // Jog mode

                Write_COM_PileUp(KeyOn, 0x41);              // JOG

                fts = SendUsb();

                // Wait for finish
                // (depends on F6 key)

                do
                {
                    Read_Status_PileUp();
                    fts = SendUsb();
                    if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        fts = ReadUsb(ref ReadBuffer, ref ReadeSize);
                        PickUpStatus(2);
                    }
                }
                while ((MSTS[Inchi] & 0x0F000000) != 0);
            }
        }

        /// <summary>
        /// Reads register index 18 into REGD[0, 18] for CheckRPLS.
        /// </summary>
        public override FTD2XX_NET.FTDI.FT_STATUS ReadRpls()
        {
            return Read_REG(18);
        }

        /// <summary>
        /// True when the last read left REGD[0, 18] at 0, false otherwise.
        /// </summary>
        public override bool CheckRPLS(int SelAx, ref ushort REG_X, ref ushort REG_Y, ref ushort REG_Z, ref ushort REG_U)
        {
            bool ret = false;
            if (REGD[0, 18] == 0)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// cr[0] is 0x02 when bit 23 of axis 0's RENV1 is set, as in the default 0x00800002, and 0
        /// otherwise; the other three entries are always 0.
        /// </summary>
        public override void CdwCheck(ref byte[] cr)
        {
            byte Cdw = 0;
            if ((c_renv1[0] & 0x00800000) == 0x00800000)
            {
                Cdw = 0x02;
            }
            cr[0] = Cdw;
            cr[1] = 0;
            cr[2] = 0;
            cr[3] = 0;
        }
        
        /// <summary>
        /// Writes RENV1 of axis Ax with bit 19 either as stored or flipped, and only when bit 23 is
        /// set. EX_off always equals the stored c_renv1[Ax] and EX_unit the same value with bit 19
        /// inverted: 0x00800002 gives EX_off 0x00800002 and EX_unit 0x00880002. OnFlag 1 and 2 send
        /// the stored value, 0 and any other value the flipped one; the shadow itself does not
        /// change.
        /// </summary>
        public override void ExCdwSet(int OnFlag, int Ax)
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();

            uint EX_off = c_renv1[Ax] & 0xfff7ffff;
            uint EX_unit = c_renv1[Ax] | 0x00080000;
            int chbit = (0x01 << Ax);

            index = 0;

            if ((c_renv1[Ax] & 0x00080000) == 0x00080000)
            {
                EX_off = c_renv1[Ax] | 0x00080000;
                EX_unit = c_renv1[Ax] & 0xfff7ffff;
            }

            if ((c_renv1[Ax] & 0x00800000) == 0x00800000)
            {
                if (OnFlag == 0)        // 強制OFF
                {
                    Write_REG_PileUp(EX_unit, (byte)chbit, (byte)RegW[1]);      // renv1
                }
                else if (OnFlag == 1)   // 強制ON
                {
                    Write_REG_PileUp(EX_off, (byte)chbit, (byte)RegW[1]);      // renv1
                }
                else if (OnFlag == 2)   // 押しながらON
                {
                    Write_REG_PileUp(EX_off, (byte)chbit, (byte)RegW[1]);      // renv1
                }
                else                            // LET GO
                {
                    Write_REG_PileUp(EX_unit, (byte)chbit, (byte)RegW[1]);      // renv1
                }
                fts = SendUsb();
            }
        }

        /// <summary>
        /// Reads status, with the result not checked, and describes axis 0: the state name from
        /// bits 24-27, then one line per set flag bit. MSTS[0] = 0x09200000 gives "FH1 speed" and
        /// "ORG is ON".
        /// </summary>
        public override string GetStatusOfLSI()
        {
            uint[] ReadT = new uint[AxisConts];
            string txt = "X-axis-------------\r\n";
            Read_STATUS();
            txt += "  RSTS = " + MSTS[0].ToString("X8") + "h\r\n";

            uint test = (MSTS[0] >> 24) & 0x0f;
            switch (test)
            {
                case 0x00: txt += "   Stop" + "\r\n"; break;
                case 0x01: txt += "   Wait switch control" + "\r\n"; break;
                case 0x02: txt += "   Wait STA signal" + "\r\n"; break;
                case 0x03: txt += "   Wait manual pulser signal" + "\r\n"; break;
                case 0x04: txt += "   Wait direction change timer" + "\r\n"; break;
                case 0x05: txt += "   Wait ERC signal off-timer" + "\r\n"; break;
                case 0x06: txt += "   Wait Current-up-timer end" + "\r\n"; break;
                case 0x07: txt += "   FL speed" + "\r\n"; break;
                case 0x08: txt += "   Accelerating" + "\r\n"; break;
                case 0x09: txt += "   FH1 speed" + "\r\n"; break;
                case 0x0a: txt += "   FH2 speed" + "\r\n"; break;
                case 0x0b: txt += "   Decelerating" + "\r\n"; break;
                default: txt += "   Other states" + "\r\n"; break;
            }
            if ((MSTS[0] & 0x00020000) == 0x00020000) { txt += "   -EL is ON" + "\r\n"; }
            if ((MSTS[0] & 0x00040000) == 0x00040000) { txt += "   +EL is ON" + "\r\n"; }
            if ((MSTS[0] & 0x00080000) == 0x00080000) { txt += "   SD latch is ON" + "\r\n"; }
            if ((MSTS[0] & 0x00100000) == 0x00100000) { txt += "   SD is ON" + "\r\n"; }
            if ((MSTS[0] & 0x00200000) == 0x00200000) { txt += "   ORG is ON" + "\r\n"; }
            if ((MSTS[0] & 0x00400000) == 0x00400000) { txt += "   INP is ON" + "\r\n"; }
            if ((MSTS[0] & 0x00800000) == 0x00800000) { txt += "   ERC/CDW is ON" + "\r\n"; }
            if ((MSTS[0] & 0x20000000) == 0x20000000) { txt += "   STA is ON (Low)" + "\r\n"; }
            if ((MSTS[0] & 0x40000000) == 0x40000000) { txt += "   STP is ON" + "\r\n"; }
            if ((MSTS[0] & 0x80000000) == 0x80000000) { txt += "   INT is ON" + "\r\n"; }
            return txt;
        }


        /// <summary>
        /// Shows progress only for uploads larger than 1800 units: type 0 opens the dialog at 0,
        /// type 1 updates it to now / vol, and type 2 closes it. Smaller uploads skip all three, so
        /// opening and closing stay paired.
        /// </summary>
        private void DispMess(int type, int vol, int now)
        {
            if (vol > 1800)
            {
                if (type == 0)
                {
                    fm1.Preparation_GeneralPurpose(2);

                    fm1.hGeneralPurpose.Show();
                    fm1.hGeneralPurpose.label1.Text = "進捗";
                    fm1.hGeneralPurpose.label3.Text = "0 / " + vol.ToString();
                    System.Windows.Forms.Application.DoEvents();
                }
                else if (type == 1)
                {
                    fm1.hGeneralPurpose.label3.Text = now.ToString() + " / " + vol.ToString();
                    System.Windows.Forms.Application.DoEvents();
                }
                else if (type == 2)
                {
                    fm1.hGeneralPurpose.Close();
                }
            }

        }

        /// <summary>
        /// Uploads the compiled flowchart over the framed link in four stages: an initialization
        /// frame (0x24), the port command lists (0x25), the command rows (0x20, then 0x21 for each
        /// further chunk) and the data bytes (0x22, then 0x23). Each frame goes through SendUsb,
        /// which frames it. The timer is off throughout and restored on every return; results are
        /// 0, -1 for the first two stages, -2 or -100 for rows, -3 or -200 for data.
        /// </summary>
        private int SendExeDatas(Form1 fm1)
        {
            fm1.TimerEnable = false;

            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            int MesCode = 0;
            TBytes tbyt;
            tbyt = new TBytes();
            int wkCC = 0;

            // 進捗状況
            int yetVol = 40;
            // The progress total is 40 plus one per command row plus DataPoint; the counter starts
            // at 40 and then advances 2 per word sent and 1 per data byte.
            int now = yetVol;
            for (int i = 0; fm1.COMMr[i, 0] != 0xffff; i++)
            {
                yetVol++;
            }
            yetVol += fm1.DataPoint;
            DispMess(0, yetVol, 0);

            wkCC = 0;
            index = 0;
            // Frame 0x24 holds a Ds << 6 select byte, the InitAxis nibble, RMG 1199 as two bytes
            // high first (0x04, 0xAF), then axis 0's RENV1 and RENV2 as four bytes each, high
            // first: 13 bytes before framing.
            PileUpBuffer[index++] = 0x24;
            PileUpBuffer[index++] = (byte)(0x00 | (Ds << 6));
            PileUpBuffer[index++] = (byte)(InitAxis & 0x0f);

            tbyt.Word = 1199;   // MRMG set
            PileUpBuffer[index++] = tbyt.Byte1;
            PileUpBuffer[index++] = tbyt.Byte0;

            tbyt.Word = c_renv1[0];
            PileUpBuffer[index++] = tbyt.Byte3;
            PileUpBuffer[index++] = tbyt.Byte2;
            PileUpBuffer[index++] = tbyt.Byte1;
            PileUpBuffer[index++] = tbyt.Byte0;

            tbyt.Word = c_renv2[0];
            PileUpBuffer[index++] = tbyt.Byte3;
            PileUpBuffer[index++] = tbyt.Byte2;
            PileUpBuffer[index++] = tbyt.Byte1;
            PileUpBuffer[index++] = tbyt.Byte0;

            fts = SendUsb();
            if (fts != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                fm1.TimerEnable = true;
                return -1;
            }

            // 出力ポート
            wkCC = 0;
            index = 0;
            // Frame 0x25 carries axis 0's first four turn-on commands, then its first four
            // turn-off commands, one byte each.
            PileUpBuffer[index++] = 0x25;                            //COMMUNICATION COMM REGISTER DATA送出
            for (int i = 0; i < 4; i++)
            {
                PileUpBuffer[index++] = (byte)c_scom[0, i];
            }
            for (int i = 0; i < 4; i++)
            {
                PileUpBuffer[index++] = (byte)c_ucom[0, i];
            }
            fts = SendUsb();
            if (fts != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                fm1.TimerEnable = true;
                return -1;
            }

            wkCC = 0;
            index = 0;
            PileUpBuffer[index++] = 0x20;                                    //COMMUNICATION REGISTER DATA送出
            // Each row is four 16-bit words sent low byte first. In word 0, a high byte other than
            // 0xFF keeps only its low nibble and gains 0x20 in step mode, or 0x10 at a breakpoint
            // row when breakpoints are enabled. 0x0341 at a breakpoint becomes 0x41, 0x13.
            for(int i = 0; fm1.COMMr[i, 0] != 0xffff; i++)
            {
                // The 0xFFFF terminator must come within 1024 rows, otherwise -100 is returned
                // before the remaining rows are sent.
                if (i >= 1024)
                {
                    fm1.TimerEnable = true;
                    return -100;
                }
                for (int j = 0; j < 4; j++)
                {
                    tbyt.Word = fm1.COMMr[i, j];
                    PileUpBuffer[index++] = tbyt.Byte0;
                    byte tmpB1 = tbyt.Byte1;
                    if (j == 0)
                    {
                        if (tmpB1 != 0xFF)
                        {
                            tmpB1 &= 0x0F;
                            if (fm1.stepExeToolStripMenuItem.Checked == true)
                            {
                                //GUIでステップ送りがONならstepexeフラグ(32)を立てる
                                tmpB1 |= 0x20;
                            }
                            else
                            {
                                //ブレークポイントを見る
                                if (fm1.DisableBreakpoints.Checked == false)
                                {
                                    if ((fm1.Debug_r[i] & 1) == 1)
                                    {
                                        tmpB1 |= 0x10;
                                    }
                                }
                            }
                        }
                    }
                    PileUpBuffer[index++] = tmpB1;
                    wkCC += 2;
                    now += 2;
                }
                // A chunk is flushed once 248 payload bytes are piled, which is 31 rows of 8
                // bytes, and the next chunk starts with 0x21. A partial chunk is sent after the
                // loop; with no rows at all no 0x20 frame goes out.
                if (wkCC >= (MAX_REG - 8))
                {
                    fts = SendUsb();
                    if (fts != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        fm1.TimerEnable = true;
                        return -2;
                    }
                    index = 0;
                    wkCC = 0;
                    PileUpBuffer[index++] = 0x21;
                    DispMess(1, yetVol, now);
                }
            }
            if (wkCC > 0)
            {
                fts = SendUsb();
                if (fts != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    fm1.TimerEnable = true;
                    return -2;
                }
            }
            DispMess(1, yetVol, now);

            // 動作データ
            wkCC = 0;
            index = 0;
            PileUpBuffer[index++] = 0x22;
            int dataPoint = fm1.DataPoint;
            // DataPoint must be below 65536. Data bytes go out in chunks of 252, the first under
            // 0x22 and the rest under 0x23.
            if (dataPoint >= MAX_TAG)
            {
                fm1.TimerEnable = true;
                return -200;
            }
            for (int i = 0; i < dataPoint; i++)
            {
                PileUpBuffer[index++] = fm1.REG_DS[i];
                wkCC++;
                now++;
                if (wkCC >= (MAX_REG - 4))
                {
                    fts = SendUsb();
                    if (fts != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        fm1.TimerEnable = true;
                        return -3;
                    }
                    index = 0;
                    wkCC = 0;
                    PileUpBuffer[index++] = 0x23;
                    DispMess(1, yetVol, now);
                }
            }
            if (wkCC > 0)
            {
                fts = SendUsb();
                if (fts != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    fm1.TimerEnable = true;
                    return -3;
                }
            }
            DispMess(2, yetVol, now);
            fm1.TimerEnable = true;
            return (MesCode);
        }

        public override int SendDatas(Form1 fm1)
        {
            return SendExeDatas(fm1);
        }

        /// <summary>
        /// Decodes one signed 16-bit counter per axis, low byte first at ofset + 3 + 2i, into
        /// Counter, and refreshes the display when the counter window is open. With ofset 14, axis
        /// 0 reads bytes 17 and 18.
        /// </summary>
        private void PickUpCounterDat_pcd2(Form5 hCounterForm, int ofset)
        {
            TBytes wk;
            wk = new TBytes();
            wk.Byte2 = 0;
            wk.Byte3 = 0;
            for (int i = 0; i < AxisConts; i++)                     // AXISのカウンタ値取得
            {
                int ofst = i * 2 + ofset + 3;
                wk.Byte0 = ReadBuffer[ofst];
                wk.Byte1 = ReadBuffer[ofst + 1];
                wk.Byte2 = 0x00;
                wk.Byte3 = 0x00;
                int counts = (int)wk.Word;
                if ((ReadBuffer[ofst + 1] & 0x80) != 0)
                {
                    counts = counts - MAX_TAG;
                }
                Counter[i] = counts;
                if (hCounter == true)
                {
                    fm1.DispCounter(i);
                }
            }
        }


        /// <summary>
        /// Decodes the optional record that follows the counters in a status reply. Flag bit 1
        /// means a register-change record (a number, then a 16-bit value high first); otherwise bit
        /// 2 means an origin-analysis record of the same shape, plus OrgChkJk from flag bits 3-4,
        /// so flag 0x0C gives OrgChkJk 1. Both numbers are reset to -1 first, so -1 means no
        /// record.
        /// </summary>
        public void PickUpReg_Org_pcd2(byte RegChengeFlag, int num)
        {
            TBytes wk;
            wk = new TBytes();
            wk.Byte3 = 0;
            wk.Byte2 = 0;
            fm1.RegChangeNum = -1;
            fm1.OrgAnaNum = -1;

            if ((RegChengeFlag & 0x02) == 0x02)                // レジスタ書換え検出をした   
            {
                fm1.RegChangeNum = ReadBuffer[num++];

                wk.Byte1 = ReadBuffer[num++];
                wk.Byte0 = ReadBuffer[num++];
                fm1.RegChangeValue = (int)wk.Word;
            }
            else if ((RegChengeFlag & 0x04) == 0x04)           // 原点解析が適用され、その結果を返す
            {
                fm1.OrgAnaNum = ReadBuffer[num++];

                wk.Byte1 = ReadBuffer[num++];
                wk.Byte0 = ReadBuffer[num++];
                fm1.OrgAnaValue = (int)wk.Word;

                fm1.OrgChkJk = (RegChengeFlag >> 3) & 0x03;

            }
        }

        /// <summary>
        /// Drives a flowchart run on the controller according to start: 1 sends start (0x30), 2
        /// forces a stop (0x38), 3 pauses (0x39), anything else polls status (0x32). The first
        /// three resend until byte 1 of the reply echoes the command and return -1 after 11 failed
        /// tries; start is changed to 101, 0 or 103.
        /// </summary>
        public override int CheckExe(Form1 fm1, ref int NowReal, ref int NowFlow, ref int ExeFlow, ref int start, ref uint Wtime)
        {
            int MesCode = 0;
            int k = 0;
            TBytes wkB;
            wkB = new TBytes();
            // wkB splits StartFrowWifi into bytes; 0x30 is followed by its low then high byte, so
            // row 300 gives 0x2C, 0x01.
            wkB.Word = (uint)fm1.StartFrowWifi;

            if (start == 1)
            {
                //フローチャート動作開始送信
                byte cm = 0x30;
                start = 101;        //30hの2回目送信強制
                while (true)
                {
                    index = 0;
                    PileUpBuffer[index++] = cm;
                    PileUpBuffer[index++] = wkB.Byte0;
                    PileUpBuffer[index++] = wkB.Byte1;
                    SendUsb();
                    // Success is judged only from the echoed command in ReadBuffer[1]; the status
                    // SendUsb returns is not consulted.
                    if (ReadBuffer[1] == cm)
                    {
                        break;
                    }
                    k++;
                    if (k > 10)
                    {
                        return (-1);
                    }
                }

                // NowFlow = (StartFrowWifi + 1) * 2, so start row 0 gives 2 and row 3 gives 8.
                NowFlow = ((fm1.StartFrowWifi + 1) * 2);
                ExeFlow = NowFlow;
                NowReal = 0;
            }
            else if (start == 2)
            {
                //フローチャート動作強制終了（ホスト停止時）
                while (true)
                {
                    index = 0;
                    PileUpBuffer[index++] = 0x38;
                    SendUsb();
                    if (ReadBuffer[1] == 0x38)
                    {
                        break;
                    }
                    k++;
                    if (k > 10)
                    {
                        return (-1);
                    }
                }
                start = 0;
            }
            else if (start == 3)
            {
                //フローチャート動作一時停止
                start = 103;        //39hの2回目送信強制
                while (true)
                {
                    index = 0;
                    PileUpBuffer[index++] = 0x39;
                    SendUsb();
                    if (ReadBuffer[1] == 0x39)
                    {
                        break;
                    }
                    k++;
                    if (k > 10)
                    {
                        return (-1);
                    }
                }
            }
            else
            {
                //ステータス取得
                TBytes wk;
                wk = new TBytes();

                index = 0;
                PileUpBuffer[index++] = 0x32;

                SendUsb();
                if (ReadBuffer[1] == 0x32)
                {
                    byte RegCgF = 0;
                    // Bytes 2-7 all 0xFF with byte 8 zero mark a finished run: only ports and
                    // counters are taken, BreakWifi is cleared and 100 is returned.
                    if ((ReadBuffer[2] == 255) && (ReadBuffer[3] == 255) && (ReadBuffer[4] == 255) && (ReadBuffer[5] == 255) && (ReadBuffer[6] == 255) && (ReadBuffer[7] == 255) && (ReadBuffer[8] == 0))
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            // A finished reply fills four port slots from bytes 13-16 whatever
                            // AxisConts is, and the counters are decoded from offset 14.
                            port[i] = ReadBuffer[i + 13];                                   // 13-16
                        }
                        PickUpCounterDat_pcd2(fm1.hCounter, 14);      //残パルス値取得
                        fm1.BreakWifi = 0;
                        MesCode = 100;
                    }
                    else
                    {
                        wk.Byte3 = 0;
                        wk.Byte2 = 0;
                        // Bit 7 of a position's high byte means no position yet and gives -1;
                        // otherwise the 16-bit value, high byte first, indexes ROWr to get the
                        // flowchart row.
                        if ((ReadBuffer[2] & 0x80) == 0x80)
                        {
                            //ファーストステータス
                            NowFlow = -1;
                            NowReal = -1;
                        }
                        else
                        {
                            wk.Byte1 = ReadBuffer[2];
                            wk.Byte0 = ReadBuffer[3];
                            NowReal = (int)wk.Word;
                            NowFlow = fm1.ROWr[NowReal];

                        }
                        if ((ReadBuffer[4] & 0x80) == 0x80)
                        {
                            //ファーストステータス
                            ExeFlow = -1;
                        }
                        else
                        {
                            wk.Byte1 = ReadBuffer[4];
                            wk.Byte0 = ReadBuffer[5];
                            ExeFlow = fm1.ROWr[(int)wk.Word];
                        }

                        wk.Byte1 = ReadBuffer[6];
                        wk.Byte0 = ReadBuffer[7];
                        fm1.OrgChkPoint = fm1.ROWr[(int)wk.Word];

                        // Byte 8 holds the record flags for PickUpReg_Org_pcd2 in bits 1-4 and the
                        // break flag in bit 0; bytes 9-12 hold the wait time, high byte first.
                        RegCgF = (byte)(ReadBuffer[8] & 0x1E);                               // ０以降に変更したため、０はマスク
                        fm1.BreakWifi = (byte)(ReadBuffer[8] & 0x01);
                        wk.Byte3 = ReadBuffer[9];
                        wk.Byte2 = ReadBuffer[10];
                        wk.Byte1 = ReadBuffer[11];
                        wk.Byte0 = ReadBuffer[12];
                        Wtime = wk.Word;
                        for (int i = 0; i < AxisConts; i++)
                        {
                            port[i] = ReadBuffer[i + 13];                                   // 13-16
                        }
                        // Layout after the ports: with AxisConts 1 the port is byte 13, AD_Ofset
                        // 11 puts the counter at bytes 14-15, and the record starts at 11 + 2 + 3
                        // = 16.
                        int AD_Ofset = 10 + AxisConts;
                        PickUpCounterDat_pcd2(fm1.hCounter, AD_Ofset);                 // 残パルス値取得
                        AD_Ofset = AD_Ofset + (AxisConts * 2) + 3;
                        PickUpReg_Org_pcd2(RegCgF, AD_Ofset);                                            //　レジスタ変更とみなされた場合、内容を更新する。
                    }
                }
                else
                {
                    // A reply that does not echo 0x32 sets all three positions to -1 and returns
                    // 0.
                    NowFlow = -1;
                    ExeFlow = -1;
                    NowReal = -1;
                }

            }
            return MesCode;
        }

        /// <summary>
        /// Appends a three-byte frame to whatever is already piled and sends it, busy-waits 10000
        /// ticks (1 ms, at 100 ns per tick), then sends a second three-byte frame that differs only
        /// in its second byte. The wait spins the CPU and blocks the calling thread.
        /// </summary>
        private FTD2XX_NET.FTDI.FT_STATUS SPI_ResetSignal()
        {
            FTD2XX_NET.FTDI.FT_STATUS fts = new FTD2XX_NET.FTDI.FT_STATUS();
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x08;
            PileUpBuffer[index++] = 0x1B;
            fts = SendUsb();
            if (fts == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                long CCC = System.DateTime.Now.Ticks + 10000;
                for (long ccc = 0; ccc <= CCC; ccc = System.DateTime.Now.Ticks)
                {
                    //何もしない空ループ繰り返し
                }
                PileUpBuffer[index++] = 0x80;
                PileUpBuffer[index++] = 0x18;
                PileUpBuffer[index++] = 0x1B;
                fts = SendUsb();
            }
            return fts;
        }

        /// <summary>
        /// The framed link has no reset signal; this always reports FT_OTHER_ERROR.
        /// </summary>
        private FTD2XX_NET.FTDI.FT_STATUS UART_ResetSignal()
        {
            return FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR; //受付用なので無効
        }

        public override FTD2XX_NET.FTDI.FT_STATUS ResetSignal()
        {
            if (BusType != 100)
            {
                return SPI_ResetSignal();
            }
            else
            {
                return UART_ResetSignal();
            }

        }


        /// <summary>
        /// Overlays four bytes on one uint through explicit field offsets, used to split and
        /// assemble multi-byte values. On a little-endian machine Byte0 is the least significant
        /// byte: Word 0x12345678 gives Byte0 0x78 and Byte3 0x12. Assigning a byte changes Word in
        /// place.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
        public struct TBytes
        {
            [System.Runtime.InteropServices.FieldOffset(0)]
            public byte Byte0;
            [System.Runtime.InteropServices.FieldOffset(1)]
            public byte Byte1;
            [System.Runtime.InteropServices.FieldOffset(2)]
            public byte Byte2;
            [System.Runtime.InteropServices.FieldOffset(3)]
            public byte Byte3;
            [System.Runtime.InteropServices.FieldOffset(0)]
            public uint Word;
        }
    }
}
