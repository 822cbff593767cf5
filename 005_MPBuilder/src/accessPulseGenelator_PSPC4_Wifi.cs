/*
 * Drives a four-axis pulse controller over a UDP socket and turns the pattern editor's settings
 * into register values, flow data and sample source text. Most hardware calls append small records
 * to the shared PileUpBuffer through the *_PileUp methods, starting at index 2. SendUsb then fills
 * in the two-byte length header, sends the datagram and waits in ReceiveUdp for the reply, which
 * replaces ReadBuffer. The PickUp methods read per-axis 16-bit values from fixed offsets in
 * ReadBuffer, starting at byte 3, into MSTS, REGD, port and Counter. Because index, PileUpBuffer
 * and ReadBuffer are shared, each pile-up must start at index 2 and the reply must be read before
 * the next exchange. The rest computes registers in CulcRegs, checks FL values along the flow
 * chart and writes C++, I2C and SPI sample files.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using FTD2XX_NET;
using FT_STATUS = FTD2XX_NET.FTDI.FT_STATUS;

namespace MP_Builder
{
    /// <summary>
    /// All traffic goes through fm1.hFTDI.Wifi_udp. Every exchange is one datagram out and one
    /// datagram back, so the methods are not safe to interleave: they share index, PileUpBuffer and
    /// ReadBuffer. Return values follow the FT_STATUS type of the USB driver library: FT_OK for
    /// success, and FT_EEPROM_READ_FAILED for every timeout or unacknowledged request in this
    /// class.
    /// </summary>
    public class accessPulseGenelator_PSPC4_Wifi : accessPulseGenelator
    {
        /// <summary>
        /// 65536. It is subtracted from a 16-bit counter whose top bit is set, so the unsigned
        /// bytes read as a negative count; 0xFFFF becomes -1.
        /// </summary>
        const Int32 MAX_TAG = 0x10000;
        /// <summary>
        /// 256. CheckHard multiplies the first version byte by it, so reply bytes 0x01 and 0x02
        /// give version 258.
        /// </summary>
        const Int32 MAX_REG = 0x100;
        /// <summary>
        /// Minimum size of the ReadBuffer that ReceiveUdp allocates. Fixed-offset reads past the
        /// datagram's own length, such as byte 19 in CheckExe, therefore stay inside the array and
        /// read 0.
        /// </summary>
        const Int32 MAX_BUFF = 0x1000;
        const Int32 MaxAxis = 4;

        /// <summary>
        /// Indices 0-21 into RegName, RegR, RegW and the second dimension of REGD, in the order
        /// SetInitial_datas fills RegName. For example, RegW[RENV1] is the write code for RENV1 and
        /// RegR[SRCUNL] is the read code for SRCUNL.
        /// </summary>
        public const int RMV = 0;
        public const int PRMV = 1;
        public const int RFH = 2;
        public const int PRFH = 3;
        public const int RUR = 4;
        public const int PRUR = 5;
        public const int RDR = 6;
        public const int PRDR = 7;
        public const int RDP = 8;
        public const int PRDP = 9;
        public const int RMD = 10;
        public const int PRMD = 11;
        public const int RFL = 12;
        public const int RMG = 13;
        public const int RENV1 = 14;
        public const int RENV2 = 15;
        public const int SRCUNL = 16;
        public const int SRCUNH = 17;
        public const int SRIRQ = 18;
        public const int SRIST = 19;
        public const int SRPLS = 20;
        public const int SRSPD = 21;

        public const bool Ack = true;
        public const bool Nack = false;

        UInt32 ReadCnt;
        UInt32 AckCnt;

        public accessPulseGenelator_PSPC4_Wifi()
        {
            ReadCnt = 0;
            AckCnt = 0;
        }

        /// <summary>
        /// Keeps the form because every exchange goes through f.hFTDI.Wifi_udp, and many methods
        /// write their results straight into its controls and arrays.
        /// </summary>
        public accessPulseGenelator_PSPC4_Wifi(Form1 f)
        {
            fm1 = f;
            ReadCnt = 0;
            AckCnt = 0;
        }

        /*=================================================================================
         *=================================================================================
         * Main procedure
         *=================================================================================
         *=================================================================================
         */
        public override void Read_Status_PileUp()
        {
            byte selReg;

            // Appends a two-byte status request: code 1, then the selector. After SendUsb the
            // reply carries two status bytes per axis from byte 3, which PickUpStatus(0) reads, as
            // Inching does.
            PileUpBuffer[index++] = 1;  //MSTSー SSTS
            // The selector puts Ds in the top two bits and 0x0f, all four axis bits, in the low
            // bits. For example, Ds 1 gives 0x4F.
            selReg = (byte)(0x0f | (Ds << 6));
            PileUpBuffer[index++] = selReg;
        }

        /////////////////////////////////////////////////////////////////
        public override void Read_Port_PileUp()
        {
            byte selReg;

            // Port request record, code 3 with the all-axis selector. The reply holds one port
            // byte per axis, read by PickUpPort.
            PileUpBuffer[index++] = 3; //port
            selReg = (byte)(0x0f | (Ds << 6));
            PileUpBuffer[index++] = selReg;
        }
        public override void PickUpPort(Int32 SpiOfset, Int32 I2cOfset)
        {
            // Copies one byte per axis starting at byte 3 + SpiOfset of the reply. With SpiOfset
            // 0, axes 0 to 3 come from bytes 3 to 6.
            for (int axs = 0, ofset = 0; axs < AxisConts; axs++)
            {
                ofset = axs + SpiOfset + 3;
                port[axs] = ReadBuffer[ofset];
            }
        }
        public override FT_STATUS ReadPort()
        {
            // Builds a one-record datagram in place. Bytes 0 and 1 are the length header, which
            // counts the payload bytes minus one, so 0,1 announces the two bytes that follow: code
            // 3 and the selector.
            PileUpBuffer[0] = 0;
            PileUpBuffer[1] = 1;
            PileUpBuffer[2] = 3;
            PileUpBuffer[3] = (byte)(0x0f | (Ds << 6));

            fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, 4);
            // ReceiveUdp returns 0 only after five seconds without a reply. That is reported with
            // the same failure status that every timeout in this class uses.
            if (ReceiveUdp() == 0) {
                return FT_STATUS.FT_EEPROM_READ_FAILED;
            }
            PickUpPort(0, 999999);
            return FT_STATUS.FT_OK;
        }

        public override void Read_REG_PileUp(Int32 comm)
        {
            byte selReg;

            // Appends code 2, the all-axis selector and the register code comm. Callers pass a
            // code taken from RegR, as Read_Counter_PileUp does, not a RegName index; Read_REG
            // does that translation itself.
            PileUpBuffer[index++] = 2;  //Register Read
            selReg = (byte)(0x0f | (Ds << 6));
            PileUpBuffer[index++] = selReg;
            PileUpBuffer[index++] = (byte)comm;
            return;
        }
        public override void PickUpStatus(Int32 ofset)
        {
            TBytes TBydat;

            TBydat = new TBytes();
            TBydat.Byte2 = 0;
            TBydat.Byte3 = 0;

            // Rebuilds each axis's 16-bit status from its low byte and then its high byte. With
            // ofset 0, axis 2 comes from bytes 7 and 8. Byte2 and Byte3 are cleared once before
            // the loop, so Word holds only these two bytes.
            for (int axs = 0; axs < AxisConts; axs++)
            {
                int reof = axs * 2 + ofset + 3;
                TBydat.Byte0 = ReadBuffer[reof];
                TBydat.Byte1 = ReadBuffer[reof + 1];
                MSTS[axs] = TBydat.Word;
            }
            return;
        }
        public override void PickUpRegdat(Int32 TargetReg, Int32 ofset)
        {
            TBytes TBydat;

            TBydat = new TBytes();
            TBydat.Byte2 = 0;
            TBydat.Byte3 = 0;

            // Same layout as PickUpStatus: axis n is read from bytes 2n + ofset + 3 and 2n + ofset
            // + 4. The value is stored under TargetReg, so the caller must pass the index that was
            // read.
            for (int axs = 0; axs < AxisConts; axs++)
            {
                int reof = axs * 2 + ofset + 3;
                TBydat.Byte0 = ReadBuffer[reof];
                TBydat.Byte1 = ReadBuffer[reof + 1];
                REGD[axs, TargetReg] = TBydat.Word;
            }
        }

        /// <summary>
        /// Reads counter values in the PickUpStatus layout and, when hCounter is set, redraws each
        /// axis on the form. Inching passes ofset 1, because its request begins with a three-byte
        /// command record, and CheckExe passes 15.
        /// </summary>
        private void PickUpCounterDat(Form5 hCounterForm, Int32 ofset)
        {
            TBytes TBydat;

            TBydat = new TBytes();
            TBydat.Byte2 = 0;
            TBydat.Byte3 = 0;

            for (int axs = 0; axs < AxisConts; axs++)
            {
                int reof = axs * 2 + ofset + 3;
                TBydat.Byte0 = ReadBuffer[reof];
                TBydat.Byte1 = ReadBuffer[reof + 1];
                TBydat.Byte2 = 0;
                TBydat.Byte3 = 0;
                // Bits 16 and up were cleared above, so the cast yields 0-65535. A set top bit
                // then turns the value negative: bytes 0xFE, 0xFF give 65534 - 65536 = -2.
                Int32 dat = (Int32)TBydat.Word;
                if ((ReadBuffer[reof + 1] & 0x80) != 0)
                {   //FPGA Bug対応
                    dat -= MAX_TAG;
                }
                Counter[axs] = dat;
                // hCounter gates both this display call and the counter reads inside
                // WaitStopMotion.
                if (hCounter)
                {
                    fm1.DispCounter(axs);
                }
            }
        }
        public override	FT_STATUS Read_STATUS()
        {
            // A three-byte datagram: header 0,0, meaning one payload byte, and code 1 with no
            // selector byte. The reply is read with PickUpStatus(0).
            PileUpBuffer[0] = 0;
            PileUpBuffer[1] = 0;
            PileUpBuffer[2] = 1;

            fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, 3);
            if (ReceiveUdp() == 0) {
                return FT_STATUS.FT_EEPROM_READ_FAILED;
            }
            PickUpStatus(0);
            return FT_STATUS.FT_OK;
        }

        public override FT_STATUS Read_STATUS_first()
        {
            // The first poll of a wait uses the same request as every later poll.
            return Read_STATUS(); 
        }

        public override FT_STATUS Read_REG(Int32 TargetReg)
        {
            // Starts at 2 to leave room for the length header. After the three-byte record cnt is
            // 5, so the header written below becomes 0,2.
            int cnt = 2;
            PileUpBuffer[cnt++] = 2;                     //Register Read
            PileUpBuffer[cnt++] = (byte)((Ds << 6) | 15);
            // TargetReg is a RegName index here and is turned into a code through RegR.
            // Read_REG_PileUp, by contrast, takes the code itself.
            PileUpBuffer[cnt++] = (byte)RegR[TargetReg];

            PileUpBuffer[0] = 0;
            PileUpBuffer[1] = (byte)(cnt - 3);

            fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, cnt);

            if (ReceiveUdp() == 0)
            {
                return FT_STATUS.FT_EEPROM_READ_FAILED;
            }
            // The values land under the same index that was read, so Read_REG(SRPLS) fills
            // REGD[axis, 20] for every axis.
            PickUpRegdat(TargetReg, 0);
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Appends a five-byte register write: code 18, a selector with Jsc as the axis mask, the
        /// register code comm, and then the low 16 bits of RegD, low byte first. For example,
        /// 0x1234 is sent as 0x34, 0x12. Bits above 16 are not sent.
        /// </summary>
        public override void Write_REG_PileUp(UInt32 RegD, byte Jsc, byte comm)
        {
            TBytes TBydat;

            TBydat = new TBytes();
            TBydat.Word = RegD;

            PileUpBuffer[index++] = 18;                //Register Write
            PileUpBuffer[index++] = (byte)((Ds << 6) | Jsc);
            PileUpBuffer[index++] = comm;
            PileUpBuffer[index++] = TBydat.Byte0;
            PileUpBuffer[index++] = TBydat.Byte1;
            return;
        }


        public override void Write_COM_PileUp(byte Jsc, byte comm)
        {
            // Three-byte command record: code 17, a selector with Jsc as the axis mask, and the
            // command byte.
            PileUpBuffer[index++] = 17;                //Comm Write
            PileUpBuffer[index++] = (byte)((Ds << 6) | Jsc);
            PileUpBuffer[index++] = comm;
        }

        /// <summary>
        /// Sends one command at once without reading or resetting index. It always writes bytes 0
        /// to 4 of PileUpBuffer, so it overwrites the start of any pile-up in progress.
        /// </summary>
        public override FT_STATUS Write_COM(byte Jsc, byte comm)
        {
            int cnt = 2;

            PileUpBuffer[cnt++] = 17;                  //Comm Write
            PileUpBuffer[cnt++] = (byte)((Ds << 6) | Jsc);
            PileUpBuffer[cnt++] = comm;

            PileUpBuffer[0] = 0;
            PileUpBuffer[1] = (byte)(cnt - 3);

            fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, cnt);
            if (ReceiveUdp() == 0) {
                return FT_STATUS.FT_EEPROM_READ_FAILED;
            }
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Sends PileUpBuffer[0..index) as one datagram and waits for the reply. Every pile-up
        /// starts at 2, so index - 3 is the payload length minus one. One command record leaves
        /// index at 5, which gives header 0,2, with the high byte in byte 0.
        /// </summary>
        public override FT_STATUS SendUsb()
        {
            int cnt = 0;
            TBytes TBydat;

            TBydat = new TBytes();
            TBydat.Word = (UInt32)(index - 3);
            PileUpBuffer[0] = TBydat.Byte1;
            PileUpBuffer[1] = TBydat.Byte0;
            // A Send that throws is retried at once, up to 11 attempts in all, before the method
            // gives up without waiting for a reply.
            while (true) {
            try {
                fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, index);
                break;
            } catch {
                cnt++;
                if (cnt > 10) {
                    return FT_STATUS.FT_EEPROM_READ_FAILED;
                }
            }
            }
            // Only a received reply resets index to 2 and clears ReadCnt. After a failure, index
            // stays where the pile-up ended.
            if (ReceiveUdp() == 0) {
                return FT_STATUS.FT_EEPROM_READ_FAILED;
            }
            index = 2;
            ReadCnt = 0;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Collects one more reply datagram without sending anything and reports its length in
        /// numBytesRead. OneSetExecute calls it after SendUsb, before it picks up register 20.
        /// </summary>
        public override FT_STATUS ReadUsb(ref byte[] ReadBuffer, ref UInt32 numBytesRead)
        {
            numBytesRead = (UInt32)ReceiveUdp();
            if (numBytesRead == 0) {
                return FT_STATUS.FT_EEPROM_READ_FAILED;
            }
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Zeroes MSTS, SSTS and REGD slots 0-39 for the AxisConts axes.
        /// </summary>
        public override void InitDatas()
        {
            for (int nx = 0; nx < AxisConts; nx++) {
                MSTS[nx] = 0;
                SSTS[nx] = 0;
                for (int reg = 0; reg < 40; reg++) {
                    REGD[nx, reg] = 0;
                }
            }
        }

        /// <summary>
        /// Builds one datagram that configures every axis whose bit is set in InitAxis. For each
        /// such axis it writes RENV1 and RENV2, then sends the axis's nonzero setup commands:
        /// c_scom when type is 0, c_ucom otherwise. axsm is both the InitAxis test bit and the
        /// selector axis mask, so axis 2 uses 4.
        /// </summary>
        public override	FT_STATUS InitPulseGenelator(Int32 type)
        {
            FT_STATUS fts = 0;	//FT_STATUS
            UInt32 numBytesWritten = 0;
            Int32 axsm = 1;

            index = 2;
            ReadCnt = 0;
            for (int axs = 0, Jsc = 1; axs < AxisConts; axs++) {
                if ((InitAxis & axsm) != 0) {
                    Write_REG_PileUp(c_renv1[axs], (byte)axsm, (byte)RegW[RENV1]);
                    Write_REG_PileUp(c_renv2[axs], (byte)axsm, (byte)RegW[RENV2]);
                    // The RENV lines are logged only for type 0 and only while DoNotHighlight is
                    // unchecked. The port lines are logged for both types.
                    if (!fm1.DoNotHighlight.Checked && type == 0) {
                        fm1.MessStr[fm1.MessCnts++] = "   RENV1_" + AxisN[axs] + " = " + c_renv1[axs].ToString("X08") + "h";
                        fm1.MessStr[fm1.MessCnts++] = "   RENV2_" + AxisN[axs] + " = " + c_renv2[axs].ToString("X08") + "h";
                    }
                    for (int com = 0; com < 8; com++) {
                        if (type == 0) {
                            if (c_scom[axs, com] != 0) {
                                Write_COM_PileUp((byte)axsm, (byte)c_scom[axs, com]);
                                if (!fm1.DoNotHighlight.Checked) {
                                    fm1.MessStr[fm1.MessCnts++] = "   PORT" + com.ToString() + "_" + AxisN[axs] + " = " + c_scom[axs, com].ToString("X02") + "h";
                                }
                            }
                        } else {
                            if (c_ucom[axs, com] != 0) {
                                Write_COM_PileUp((byte)axsm, (byte)c_ucom[axs, com]);
                                if (!fm1.DoNotHighlight.Checked) {
                                    fm1.MessStr[fm1.MessCnts++] = "   PORT" + com.ToString() + "_" + AxisN[axs] + " = " + c_ucom[axs, com].ToString("X02") + "h";
                                }
                            }
                        }
                    }
                }
                axsm = axsm << 1;
            }
            // InitDatas runs before the send, so the status and register tables read zero even
            // when the send fails.
            InitDatas();
            fts = SendUsb();		//結果をUSBで書き込む
            return fts;
        }

        /// <summary>
        /// Sends the c_ucom commands of every InitAxis axis in one datagram. Unlike
        /// InitPulseGenelator, it does not rewrite RENV1 or RENV2.
        /// </summary>
        public override FT_STATUS UndoPulseGenelator()
        {
            FT_STATUS fts = 0;//FT_STATUS
            UInt32 numBytesWritten = 0;
            Int32 axsm = 1;

            index = 2;
            ReadCnt = 0;
            for (int axs = 0, Jsc = 1; axs < AxisConts; axs++) {
                if ((InitAxis & axsm) != 0) {
                    for (int com = 0; com < 8; com++) {
                        if (c_ucom[axs, com] != 0) {
                            Write_COM_PileUp((byte)axsm, (byte)c_ucom[axs, com]);
                        }
                    }
                }
                axsm = axsm << 1;
            }
            if (index > 0) {
                fts = SendUsb();    //結果をUSBで書き込む
            }
            return fts;
        }

        /// <summary>
        /// For each axis bit in Axis, sends that axis's nonzero c_scom commands in one datagram. It
        /// resets index to 2 and sends at once, which is why Inching calls it before piling up its
        /// own registers.
        /// </summary>
        public override FT_STATUS ChangeExcitation_ON(Int32 Axis)
        {
            FT_STATUS fts = 0;//FT_STATUS
            UInt32 numBytesWritten = 0;
            Int32 axsm = 1;

            index = 2;
            ReadCnt = 0;
            for (int axs = 0, Jsc = 1; axs < AxisConts; axs++) {
                if ((Axis & axsm) != 0) {
                    for (int com = 0; com < 8; com++) {
                        if (c_scom[axs, com] != 0) {
                            Write_COM_PileUp((byte)axsm, (byte)c_scom[axs, com]);
                        }
                    }
                }
                axsm = axsm << 1;
            }
            fts = SendUsb();    //結果をUSBで書き込む
            return fts;
        }

        /// <summary>
        /// For each axis in Axis, sends c_ucom[axs, com] at every position where c_scom is nonzero.
        /// On and off entries are paired by their position in the two tables.
        /// </summary>
        public override FT_STATUS ChangeExcitation_OFF(Int32 Axis)
        {
            FT_STATUS fts = 0;//FT_STATUS
            UInt32 numBytesWritten = 0;
            Int32 axsm = 1;

            index = 2;
            ReadCnt = 0;
            for (int axs = 0, Jsc = 1; axs < AxisConts; axs++) {
                if ((Axis & axsm) != 0) {
                    for (int com = 0; com < 8; com++) {
                        if (c_scom[axs, com] != 0) {
                            Write_COM_PileUp((byte)axsm, (byte)c_ucom[axs, com]);
                        }
                    }
                }
                axsm = axsm << 1;
            }
            fts = SendUsb();    //結果をUSBで書き込む
            return fts;
        }


        /// <summary>
        /// Derives per-axis on/off command pairs and returns them as a bit map, ucnt. Bit 4*axis is
        /// set when the axis has a nonzero c_scom entry. Bit 4*axis+1 is set when its RENV1 has
        /// field 0x0c00 or field 0xc000 fully set. With type 1 it also piles up, for each axis bit
        /// in Axis, the sequence chosen by that axis's nibble of com. It never sends, so the caller
        /// must follow with SendUsb.
        /// </summary>
        public override Int32 ChangeExcitation_General(Int32 Axis, UInt16 com, Int32 type)
        {

            FT_STATUS fts = 0;//FT_STATUS
            // Working copy of RENV1. The loop below rewrites the selected field from 11 to 01 here
            // and leaves c_renv1 unchanged.
            UInt32[] renv1 = new UInt32[4];
            for (int npod = 0; npod < 4; npod++) {
                renv1[npod] = c_renv1[npod];
            }

            UInt32[] scom = new UInt32[4];
            UInt32[] ucom = new UInt32[4];
            Int32 ucnt = 0;
            // Only the first nonzero c_scom entry of each axis is used, together with the c_ucom
            // at the same position. comap moves four bits per axis, so axis 1 sets bit 4 of ucnt.
            for (int axs = 0, Jsc = 1, comap = 1; axs < 4; axs++) {
                for (int jcom = 0; jcom < 8; jcom++) {
                    if (c_scom[axs, jcom] != 0) {
                        scom[axs] = c_scom[axs, jcom];
                        ucom[axs] = c_ucom[axs, jcom];
                        ucnt |= comap;
                        break;
                    }
                }
                Jsc = Jsc << 1;
                comap = comap << 4;
            }

            UInt32[] renvC = new UInt32[4];
            UInt32[] renvT = new UInt32[4];
            // renvC and renvT are the two command codes for the pin whose RENV1 field is 11; RENV2
            // bit 0x10 swaps them. Example: RENV1 0x0C02 with RENV2 0 gives renvC 0x11, renvT 0x19
            // and a working RENV1 of 0x0402.
            for (int axs = 0, Jsc = 1, comap = 2; axs < 4; axs++) {
                if ((c_renv1[axs] & 0x0c00) == 0x0c00) {	//COMB が PSOTV_RV ならば
                    if ((c_renv2[axs] & 0x10) == 0x10) {		//NPOLV_RVである
                        renvC[axs] = 0x19;
                        renvT[axs] = 0x11;
                    } else {
                        renvC[axs] = 0x11;
                        renvT[axs] = 0x19;
                    }
                    ucnt |= comap;
                    renv1[axs] = renv1[axs] & 0xf3ff;
                    renv1[axs] = renv1[axs] | 0x0400;
                } else if ((c_renv1[axs] & 0xc000) == 0xc000) {	//COMD が PSOTV_RV ならば
                    if ((c_renv2[axs] & 0x10) == 0x10) {		//NPOLV_RVである
                        renvC[axs] = 0x1b;
                        renvT[axs] = 0x13;
                    } else {
                        renvC[axs] = 0x13;
                        renvT[axs] = 0x1b;
                    }
                    ucnt |= comap;
                    renv1[axs] = renv1[axs] & 0x3fff;
                    renv1[axs] = renv1[axs] | 0x4000;
                }
                Jsc = Jsc << 1;
                comap = comap << 4;
            }

            if (type == 1) {		//type = 1 励磁On/Off、　ここから
                // comap steps by four, so each axis reads its own nibble. com 0x0210 gives case 0
                // for axis 0, case 1 for axis 1 and case 2 for axis 2.
                for (int axs = 0, Jsc = 1, comap = 0; axs < 4; axs++) {
                    if ((Axis & Jsc) != 0) {
                        int compt = (com >> comap) & 0xf;
                        switch (compt) {
                            case 0:
                                break;
                            // Cases 1 to 3 write the rewritten RENV1 first, then the excitation
                            // command, then renvC or renvT. Case 1 uses the ucom and cases 2 and 3
                            // the scom. Case 4 reverses the order: ucom and renvC first, then the
                            // unmodified c_renv1 is written back.
                            case 1:   //On
                                Write_REG_PileUp(renv1[axs], (byte)Jsc, (byte)RegW[RENV1]);
                                Write_COM_PileUp((byte)Jsc, (byte)ucom[axs]);
                                Write_COM_PileUp((byte)Jsc, (byte)renvC[axs]);
                                break;
                            case 2:  //励磁On
                                Write_REG_PileUp(renv1[axs], (byte)Jsc, (byte)RegW[RENV1]);
                                Write_COM_PileUp((byte)Jsc, (byte)scom[axs]);
                                Write_COM_PileUp((byte)Jsc, (byte)renvC[axs]);
                                break;
                            case 3:   //Off
                                Write_REG_PileUp(renv1[axs], (byte)Jsc, (byte)RegW[RENV1]);
                                Write_COM_PileUp((byte)Jsc, (byte)scom[axs]);
                                Write_COM_PileUp((byte)Jsc, (byte)renvT[axs]);
                                break;
                            case 4:  //励磁On
                                Write_COM_PileUp((byte)Jsc, (byte)ucom[axs]);
                                Write_COM_PileUp((byte)Jsc, (byte)renvC[axs]);
                                Write_REG_PileUp(c_renv1[axs], (byte)Jsc, (byte)RegW[RENV1]);
                                break;
                            default:
                                break;
                        }
                    }
                    Jsc = Jsc << 1;
                    comap += 4;
                }
            }		//type = 1 励磁On/Off、ここまで
            // ucnt is returned for every type, so a caller can ask which axes have these commands
            // without piling anything up.
            return ucnt;
        }

        /// <summary>
        /// Reads the counters from the reply to Read_Counter_PileUp. The request begins with a
        /// three-byte command record, so axis data starts at byte 4, and axis 1 comes from bytes 6
        /// and 7.
        /// </summary>
        public void PicUpCounter()
        {
            TBytes TBydat;

            TBydat = new TBytes();
            TBydat.Byte2 = 0;
            TBydat.Byte3 = 0;
            for (int axs = 0, reof = 0; axs < AxisConts; axs++)
            {
                reof = axs * 2 + 4;	//NCLS_5byte+Result_4byte
                TBydat.Byte0 = ReadBuffer[reof];
                TBydat.Byte1 = ReadBuffer[reof + 1];

                Counter[axs] = (Int32)TBydat.Word;
                if ((TBydat.Byte1 & 0x80) != 0)
                {   //FPGA Bug対応
                    Counter[axs] = Counter[axs] - MAX_TAG;
                }
            }
        }
        /// <summary>
        /// Piles up command 0x24 to all four axes and then a read of SRCUNL. Both records go out in
        /// the caller's next SendUsb, and the counter bytes are read by PicUpCounter or
        /// PickUpCounterDat with ofset 1.
        /// </summary>
        public void Read_Counter_PileUp()
        {

            Write_COM_PileUp(0x0f, 0x24);
            Read_REG_PileUp(RegR[SRCUNL]);	//16bit Data
        }


        /// <summary>
        /// Reads status once and reports whether the monitored axes have stopped. Without PreRegUse
        /// the mask is MoniAxis, and any monitored axis with MSTS bit 0 or 1 set counts as moving.
        /// With PreRegUse the mask is NextMoniAx, and MSTS bits 8-9 give a per-axis state from 0 to
        /// 3. PreRegStatus carries the previous state in and the highest new state out; a state of
        /// 3 makes the method return false. A and B are only logged.
        /// </summary>
        public override Boolean WaitStopMotion(Int32 MoniAxis, Int32 NextMoniAx,
            Boolean PreRegUse, ref Int32 PreRegStatus, Boolean first, Int32 A, Int32 B)
        {
            FT_STATUS fts = 0;//FT_STATUS
            Boolean MotionEnd = false, okink;
            Int32 PreRegStatusIN;
            Int32[] stattmp = new Int32[4];
            int elp;
            if (!PreRegUse)
            {
                elp = MoniAxis;
            }
            else
            {
                elp = NextMoniAx;
            }

            // Seeds each monitored axis with the previous overall state, so an axis that was 3 and
            // now reports 0x0100 steps down to 2 instead of 1.
            for (int nax = 0, wk_Moni = elp; nax < AxisConts; nax++)
            {
                if ((wk_Moni & 1) == 1) {
                    stattmp[nax] = PreRegStatus;
                }
                else {
                    stattmp[nax] = 0;
                }
                wk_Moni >>= 1;
            }

            PreRegStatusIN = 0;
            MotionEnd = true;
            Boolean Moving = false;
            if (!first)
            {
                fts = Read_STATUS();
            }
            else {
                fts = Read_STATUS_first();
            }
            if (fts == FT_STATUS.FT_OK)
            {
                for (int nx = 0, wk_Moni = elp; nx < AxisConts; nx++)
                {
                    if ((wk_Moni & 1) == 1) {
                        if (!PreRegUse)
                        {
                            // With counter display on, each monitored axis triggers its own
                            // counter read and send. fts is overwritten, but the status test below
                            // still uses the MSTS from the read above.
                            if (hCounter)
                            {
                                UInt32 ki=0;
                                Read_Counter_PileUp();
                                fts = SendUsb();
                                PicUpCounter();
                            }
                            // Stops scanning at the first moving axis. PreRegStatusIN stays 0, and
                            // the aggregation block below is skipped.
                            if ((MSTS[nx] & 0x0003) != 0)
                            {
                                PreRegStatusIN = 0;
                                MotionEnd = false;
                                Moving = true;
                                break;
                            }
                        }
                        else {
                            // 0x0200 in bits 8-9 sets state 3 and ends the scan, so axes after it
                            // keep their seeded values. 0x0100 means state 2 after a 3 and state 1
                            // otherwise.
                            if ((MSTS[nx] & 0x0300) == 0x0200) {
                                stattmp[nx] = 3;
                                break;
                            }
                            else if ((MSTS[nx] & 0x0300) == 0x0100) {
                                if (stattmp[nx] == 3) {
                                    stattmp[nx] = 2;
                                }
                                else {
                                    stattmp[nx] = 1;
                                }
                            }
                            else {
                                stattmp[nx] = 0;
                            }
                        }
                    }
                    wk_Moni >>= 1;
                }

                // Takes the highest state over the monitored axes. With an empty mask, the
                // previous PreRegStatus passes through unchanged. Example: states 1 and 3 give 3.
                if (!Moving)
                {
                    if (elp == 0) {
                        PreRegStatusIN = PreRegStatus;
                    }
                    else {
                        for (int nam = 0, wk_Moni = elp; nam < AxisConts; nam++) {
                            if ((wk_Moni & 1) == 1) {
                                if (PreRegStatusIN < stattmp[nam]) {
                                    PreRegStatusIN = stattmp[nam];
                                }
                            }
                            wk_Moni >>= 1;
                        }
                    }
                }
            }
            else
            {
                MotionEnd = false;
            }
            // Whenever no axis was seen moving, including after a failed status read, the result
            // is decided only by the state: anything below 3 ends the wait.
            if (!Moving)
            {
                if (PreRegStatusIN < 3) {	// Stable pulse state
                    MotionEnd = true;
                }
                else {	// Check if pondering is completed
                    MotionEnd = false;
                }
            }

            // When TstW is 1, writes one diagnostic line per call with the first two axes' status
            // words, their states, the masks in binary and the final decision.
            if (TstW == 1)
            {
                string str;
                str = MSTS[0].ToString("X4") + "h  " + MSTS[1].ToString("X4") + "h  ";
                str += "sub:" + SSTS[0].ToString("X4") + "h  " + SSTS[1].ToString("X4") + "h  ";
                str += " prss: " + stattmp[0].ToString() + "  " + stattmp[1].ToString();
                str += "  Axis: " + Convert.ToString(elp, 2);
                str += "  AxisCnts: " + Convert.ToString(AxisConts);
                str += "  PreRegStatus= " + PreRegStatusIN.ToString();
                str += "  Tag= " + A.ToString() + "  " + B.ToString();
                if (MotionEnd)
                {
                    str += "  : OK";
                }
                else
                {
                    str += "  : xxxxxx";
                }
                str += "  ax = " + Convert.ToString(MoniAxis, 2) + ", " + Convert.ToString(NextMoniAx, 2);
                str += "  PreRegflag = " + Convert.ToString(PreRegStatus);
                str += "  PreReg = " + Convert.ToString(first);
                TstWriter.WriteLine(str);
            }
            // PreRegStatus is written back on every path, including the moving case, where it
            // becomes 0.
            PreRegStatus = PreRegStatusIN;
            return (MotionEnd);
        }

        /// <summary>
        /// Sends command 0x49 to all four axes. Write_COM_PileUp keeps the Ds bits in the selector.
        /// Success returns 10 as the new flag value; failure returns NowFlag unchanged.
        /// </summary>
        public override Int32 StopCommand(Int32 NowFlag)
        {
            FT_STATUS fts = 0;//FT_STATUS
            index = 2;
            Write_COM_PileUp(0x0f, 0x49);
            fts = SendUsb();    //結果をUSBで書き込む
            if (fts == FT_STATUS.FT_OK)
            {
                return 10;
            }
            return NowFlag;
        }


        /// <summary>
        /// Acts only for register number 7 and only when DefFlag is false. The low two bits of
        /// SignalFlag replace bits 4-5 and the low bit of LebelFlag replaces bit 6; a negative flag
        /// keeps the old bits. Example: RegD 0x02, SignalFlag 2 and LebelFlag 1 give 0x62.
        /// </summary>
        public override UInt32 SetOptionRegDat(Int32 RegNo, UInt32 RegD, Boolean DefFlag, Int32 SignalFlag, Int32 LebelFlag)
        {
            if (RegNo == 7)
            {
                if (!DefFlag)
                {
                    if (SignalFlag >= 0)
                    {
                        RegD = (RegD & 0xffffffcf) | (UInt32)((SignalFlag & 0x03) << 4);
                    }
                    if (LebelFlag >= 0)
                    {
                        RegD = (RegD & 0xffffffbf) | (UInt32)((LebelFlag & 0x01) << 6);
                    }
                }
            }
            return RegD;
        }

        /// <summary>
        /// Sends one flow step, SelTag: register writes for every axis in AxisUse[SelTag], followed
        /// by start commands grouped by command code. When port changes are pending or
        /// OrgAnalysisFlag is set, it builds a second datagram with port commands, delayed starts
        /// and a register read, holds it while WaitStopMotion polls, and then sends it. Returns 10
        /// on success, 12 when TimerFlag becomes 12 and NowFlag on failure.
        /// </summary>
        public override Int32 OneSetExecute(Form1 f, Int32 NowFlag, Int32 SelTag, ref Int32 WaitCom)
        {
            Form1 fm1;

            fm1 = f;
            FT_STATUS fts = 0;//FT_STATUS
            index = 2;
            Int32[] SCOM = new Int32[4]
				{ 0, 0, 0, 0 };
            Int32[] NEXT = new Int32[4]
				{ 0, 0, 0, 0 };
            Int32 wait = 0;
            Boolean wa001 = false;
            Int32 Jsc = 0;
            byte[] Newcom = new byte[8]
                { 0,0,0,0,0,0,0,0 };
            byte[] Setcom = new byte[8]
                { 0,0,0,0,0,0,0,0 };
            Int32 comSel = 0;
            // Pending port changes become command pairs: Newcom holds 0x10 + port or 0x18 + port
            // and Setcom its axis mask, the same codes MultiCommand sends. Jsc collects every axis
            // touched; those axes are started only from the second datagram.
            if (fm1.PortOutputChangeFlag)
            {
                for (int cnt = 0; cnt < 4; cnt++)
                {
                    if (fm1.PortComRst[cnt] != 0)
                    {
                        Setcom[comSel] = fm1.PortComRst[cnt];
                        Newcom[comSel++] = (byte)(0x10 + cnt);
                        Jsc |= (Int32)fm1.PortComRst[cnt];
                    }
                    if (fm1.PortComSet[cnt] != 0)
                    {
                        Setcom[comSel] = fm1.PortComSet[cnt];
                        Newcom[comSel++] = (byte)(0x18 + cnt);
                        Jsc |= (Int32)fm1.PortComSet[cnt];
                    }
                }
                fm1.PortOutputChangeFlag = false;
                wa001 = true;
                index = 2;
            }
            UInt32 wap = 0;
            UInt32 jmq = 0;
            Int32 wak = fm1.AxisUse[SelTag];
            // Exep is the single-axis selector for the register writes, and wak shifts AxisUse
            // right so that bit 0 always tests the current axis.
            for (Int32 loaps = 0, Exep = 1; loaps < AxisConts; loaps++)
            {
                if ((wak & 1) == 1)
                {
                    // Slot wait_s is written to register RegW[CT[wait_s]]. Slot 7 is PRMD, where
                    // the sensor choice and level from the last option step replace bits 4-5 and
                    // bit 6 unless Prmd_def is set for the axis.
                    for (int wait_s = 0; wait_s < fm1.UsePatternMake_s; wait_s++)
                    {
                        if ((wait_s == 7) && (!Prmd_def[loaps]))
                        {
                            UInt32 WPrmd = fm1.PCL_REG_D[SelTag, loaps, wait_s];
                            if (SelSig[loaps] >= 0)
                            {
                                WPrmd = (WPrmd & 0xffffffcf) | (((UInt32)(SelSig[loaps] & 0x03)) << 4);
                            }
                            if (SigLebel[loaps] >= 0)
                            {
                                WPrmd = (WPrmd & 0xffffffbf) | (((UInt32)(SigLebel[loaps] & 0x01)) << 6);
                            }
                            wap = WPrmd;
                            jmq = (byte)RegW[CT[wait_s]];
                        }
                        else
                        {
                            wap = fm1.PCL_REG_D[SelTag, loaps, wait_s];
                            jmq = (byte)RegW[CT[wait_s]];
                        }
                        Write_REG_PileUp(wap, (byte)Exep, (byte)jmq);
                    }
                    SCOM[loaps] = 0;
                    NEXT[loaps] = 1;
                    UInt32 wad = fm1.PCL_REG_D[SelTag, loaps, fm1.PRMD_s];
                    // WaitCom is raised when the stored PRMD low seven bits are 0x10 or 0x18. The
                    // value is read from the step's stored PRMD slot, not from the patched value
                    // written above.
                    if (((wad & 0x7f) == 0x10) || ((wad & 0x7f) == 0x18))
                    {
                        wait = 1;
                    }
                }
                else
                {
                    NEXT[loaps] = 0;
                }
                Exep = Exep << 1;
                wak = wak >> 1;
            }


            Int32[] SCOMc = new Int32[4];
            Int32[] SCOMc2 = new Int32[4];
            // Groups axes by start command: the code minus 0x50 indexes SCOMc, or SCOMc2 for
            // port-touched axes, and the axis bit is ORed in. X and Z both starting with 0x53 thus
            // share one command with mask 0x05. The start code must lie in 0x50-0x53 for the index
            // to fall within the four-element arrays.
            for (Int32 loaps = 0, Exep = 1; loaps < AxisConts; loaps++)
            {
                if ((SCOM[loaps] == 0) && (NEXT[loaps] == 1))
                {
                    Int32 comt = (Int32)(fm1.PCL_REG_D[SelTag, loaps, fm1.START_s]);
                    if ((Jsc & Exep) == 0)
                    {
                        SCOMc[(comt - 0x50)] |= Exep;
                    }
                    else
                    {
                        SCOMc2[(comt - 0x50)] |= Exep;
                    }
                }
                Exep = Exep << 1;
            }
            // Start commands for axes untouched by port changes go into the first datagram, one
            // record per distinct code, with the grouped axis mask as selector.
            for (int loaps = 0; loaps < 4; loaps++)
            {
                if (SCOMc[loaps] != 0)
                {
                    Write_COM_PileUp((byte)SCOMc[loaps], (byte)(0x50 + loaps));
                }
            }

            Stopwatch sw;
            sw = new Stopwatch();
            sw.Start();

            // WaitCom is set whether or not the send succeeded.
            fts = SendUsb();    //結果をUSBで書き込む
            WaitCom = wait;

            if (fts == FT_STATUS.FT_OK)
            {
                Int32 sta = 20;
                // A second datagram is built when origin analysis needs register 20 read back, or
                // when port changes were made. Its start commands for port-touched axes are each
                // preceded by command 0x2b.
                if ((fm1.OrgAnalysisFlag) || (wa001))
                {
                    index = 2;
                    if (fm1.OrgAnalysisFlag)
                    {
                        ReadCnt = 0;
                        Read_REG_PileUp(RegR[sta]);
                    }
                    if (comSel > 0)
                    {
                        for (int cnt = 0; cnt < comSel; cnt++)
                        {
                            // Port commands are placed before the delayed start commands in this
                            // datagram.
                            Write_COM_PileUp(Setcom[cnt], Newcom[cnt]);
                        }
                    }
                    for (int loaps = 0; loaps < 4; loaps++)
                    {
                        if (SCOMc2[loaps] != 0)
                        {
                            Write_COM_PileUp((byte)SCOMc2[loaps], 0x2b);
                            Write_COM_PileUp((byte)SCOMc2[loaps], (byte)(0x50 + loaps));
                        }
                    }

                    // WaitStopMotion sends through Read_STATUS, which rewrites the start of
                    // PileUpBuffer. The pending datagram is therefore copied to Bl first and
                    // restored afterwards together with index.
                    Int32 WaitPrgStr = fm1.PreRegStatus;
                    Boolean okink = false;
                    Int32 cpc = index;
                    Byte[] Bl = new Byte[cpc];
                    for (int cnt = 0; cnt < cpc; cnt++) {
                        Bl[cnt] = PileUpBuffer[cnt];
                    }
                    index = 0;
                    // Polls with the port-touched axes plus OrgAnaAxis as the mask. It repeats
                    // while WaitStopMotion reports stopped and the pre-register state stays above
                    // 0. TimerFlag 12 aborts and clears OrgAnalysisFlag.
                    do {
                        okink = WaitStopMotion(
                            Jsc | fm1.OrgAnaAxis,
                            Jsc | fm1.OrgAnaAxis,
                            fm1.PreRegFlag,
                            ref WaitPrgStr,
                            true,
                            0,
                            0
                            );
                        if (fm1.TimerFlag == 12)
                        {    //Stop!
                            fm1.OrgAnalysisFlag = false;
                            return 12;
                        }
                    } while ((okink == true) && (WaitPrgStr > 0));
                    for (int cnt = 0; cnt < cpc; cnt++) {
                        PileUpBuffer[cnt] = Bl[cnt];
                    }
                    // Restoring index lets SendUsb send the saved records with a freshly computed
                    // length header.
                    index = cpc;
                    fm1.PreRegStatus = WaitPrgStr;
                    fts = SendUsb();    //結果をUSBで書き込む
                }

                // Collects the reply that holds register 20 into REGD and copies it to fm1.zan for
                // the axes of the previous step.
                if (fm1.OrgAnalysisFlag)
                {
                    UInt32 ac = 0;
                    fts = ReadUsb(ref ReadBuffer, ref ac);
                    PickUpRegdat(sta, 0);
                    CheckRPLS_2(fm1.AxisUse[fm1.BeforeSelTag] & 0x0f);	//原点サーチのときは限定的
                }
                return 10;
            }
            return NowFlag;
        }


        /// <summary>
        /// Copies REGD[ax, 20], the SRPLS slot, into fm1.zan for each axis bit of SelAx. Returns
        /// true when any selected value is 0.
        /// </summary>
        public Boolean CheckRPLS_2(Int32 SelAx)
        {
            Boolean rplszero = false;
            Int32 the_axis = SelAx;
            for (int ax = 0; ax < 4; ax++)
            {
                if ((the_axis & 1) == 1)
                {
                    if (REGD[ax, 20] == 0)
                    {
                        rplszero = true;
                    }
                    fm1.zan[ax] = (UInt16)(REGD[ax, 20]);
                }
                the_axis = the_axis >> 1;
            }
            return rplszero;
        }


        //
        //								1 Pattern 原点復帰サーチ
        //
        public override Int32 OrgOnePulseExe(Form1 f, Int32 NowFlag, Int32 SelTag)
        {
            Form1 fm1;

            fm1 = f;
            FT_STATUS fts = 0;//FT_STATUS
            Int32 fnum;
            fnum = NowFlag - 30;
            if ((fm1.PCL_REG_D[SelTag, fnum, 7] & 0x05) == 0x05)
            {
                for (int loaps = 0; loaps < fm1.UsePatternMake_s; loaps++)
                {
                    UInt32 wap = fm1.PCL_REG_D[SelTag, fnum, loaps];
                    if (loaps == 0)
                    {
                        wap = 1;
                    }
                    Write_REG_PileUp(wap, (byte)(1 << fnum), (byte)RegW[CT[loaps]]);
                }
                Write_COM_PileUp((byte)(1 << fnum), (byte)(fm1.PCL_REG_D[SelTag, fnum, fm1.START_s]));
                fts = SendUsb();    //結果をUSBで書き込む
                if (fts == FT_STATUS.FT_OK)
                {
                    return 35;
                }
                return NowFlag;
            }
            return 0;
        }

        //
        //								レジスタの初期値をフローチャートにセットできるかのチェック
        //
        public override Boolean CheckRegInitialDat(UInt32[,] RegDat, UInt32[,] ComDat, Int32[] ComCnt, UInt32[,] U_ComDat, Int32[] U_ComCnt)
        {
            Boolean regist_ok = true;
            for (int k = 0; k < AxisConts; k++)
            {
                if (c_prmd[k] != RegDat[k, 7])
                {
                    regist_ok = false;
                }
                if (c_renv1[k] != RegDat[k, 8])
                {
                    regist_ok = false;
                }
                if (c_renv2[k] != RegDat[k, 9])
                {
                    regist_ok = false;
                }
                if (scomCnt[k] != ComCnt[k])
                {
                    regist_ok = false;
                }
                if (scomCntDef[k] != ComCnt[k])
                {
                    regist_ok = false;
                }
                for (int m = 0; m < scomCnt[k]; m++)
                {
                    if (c_scom[k, m] != ComDat[k, m])
                    {
                        regist_ok = false;
                    }
                    if (c_scomDef[k, m] != ComDat[k, m])
                    {
                        regist_ok = false;
                    }
                }
                if (ucomCnt[k] != U_ComCnt[k])
                {
                    regist_ok = false;
                }
                for (int m = 0; m < ucomCnt[k]; m++)
                {
                    if (c_ucom[k, m] != U_ComDat[k, m])
                    {
                        regist_ok = false;
                    }
                }
            }
            return regist_ok;
        }

        //
        //								レジスタの初期値をフローチャートにセット
        //
        public override void SetRegInitialDat(UInt32[,] RegDat, UInt32[,] ComDat, Int32[] ComCnt, UInt32[,] U_ComDat, Int32[] U_ComCnt)
        {
            UInt32 w;
            Double ww, ww2;
            for (int k = 0; k < AxisConts; k++)
            {
                c_pulse[k] = RegDat[k, 0];
                c_StartSpeed[k] = RegDat[k, 1];
                c_TopSpeed[k] = RegDat[k, 2];

                c_prmv[k] = RegDat[k, 0];
                c_prfl[k] = RegDat[k, 1];
                c_prfh[k] = RegDat[k, 2];
                c_prur[k] = RegDat[k, 3];
                c_prdr[k] = RegDat[k, 4];
                c_prmg[k] = RegDat[k, 5];
                c_prdp[k] = RegDat[k, 6];
                c_prmd[k] = RegDat[k, 7];
                c_renv1[k] = RegDat[k, 8];
                c_renv2[k] = RegDat[k, 9];
                c_rirq[k] = RegDat[k, 10];
                // Ramp times follow (PRFH - PRFL) * (rate + 1) / 9830.4. For example, PRFH 1000,
                // PRFL 100 and PRUR 99 give 900 * 100 / 9830.4 = 9.15, stored as 9. A zero PRDR
                // reuses the up time as the down time.
                w = c_prfh[k] - c_prfl[k];
                ww = w * (c_prur[k] + 1d) / 9830.4;
                if (c_prdr[k] == 0)
                {
                    ww2 = ww;
                }
                else
                {
                    ww2 = w * (c_prdr[k] + 1d) / 9830.4;
                }
                c_UpSec[k] = (UInt32)ww;
                c_DownSec[k] = (UInt32)ww2;

                // scomCnt and scomCntDef both take ComCnt, so CheckRegInitialDat finds them equal
                // until Failed_LoadHardSet changes one of them.
                scomCnt[k] = ComCnt[k];
                scomCntDef[k] = ComCnt[k];
                Int32 m = 0;
                while (m < scomCnt[k]) {
                    c_scom[k, m] = ComDat[k, m];
                    c_scomDef[k, m] = ComDat[k, m];
                    m++;
                }

                ucomCnt[k] = U_ComCnt[k];
                Int32 hm = 0;
                while (hm < ucomCnt[k]) {
                    c_ucom[k, hm] = U_ComDat[k, hm];
                    hm++;
                }

                // c_comm gets 0x50 plus the axis index, so axis 3 gets 0x53.
                c_comm[k] = (UInt32)(0x50 + k);
            }
        }

        //
        //								フローチャート上にあるレジスタの初期値をセットする
        //
        public override void GetRegInitialDat(UInt32[,] RegDat, UInt32[,] ComDat, UInt32[,] U_ComDat)
        {
            for (int k = 0; k < AxisConts; k++)
            {
                RegDat[k, 0] = c_prmv[k];
                RegDat[k, 1] = c_prfl[k];
                RegDat[k, 2] = c_prfh[k];
                RegDat[k, 3] = c_prur[k];
                RegDat[k, 4] = c_prdr[k];
                RegDat[k, 5] = c_prmg[k];
                RegDat[k, 6] = c_prdp[k];
                RegDat[k, 7] = c_prmd[k];
                RegDat[k, 8] = c_renv1[k];
                RegDat[k, 9] = c_renv2[k];
                RegDat[k, 10] = c_rirq[k];
                Int32 m = 0;
                while (m < s_MaxComm) {
                    ComDat[k, m] = c_scom[k, m];
                    m++;
                }
                Int32 hm = 0;
                while (hm < s_MaxComm) {
                    U_ComDat[k, hm] = c_ucom[k, hm];
                    hm++;
                }
            }
        }

        //
        //								失敗したときの 初期値のセット
        //
        public override void Failed_LoadHardSet(ref UInt32[,] RegDat, ref UInt32[,] ComDat, ref UInt32[,] U_ComDat, ref Int32[] CCnt, ref Int32 defaultFlag)
        {
            for (int k = 0; k < AxisConts; k++)
            {
                RegDat[k, 0] = s_prmv;
                RegDat[k, 1] = s_prfl;
                RegDat[k, 2] = s_prfh;
                RegDat[k, 3] = s_prur;
                RegDat[k, 4] = s_prdr;
                RegDat[k, 5] = s_prmg;
                RegDat[k, 6] = s_prdp;
                RegDat[k, 7] = s_prmd;
                RegDat[k, 8] = s_renv1;
                RegDat[k, 9] = s_renv2;
                RegDat[k, 10] = s_rirq;
                scomCnt[k] = scomCntDef[k];
                Int32 m = 0;
                while (m < scomCnt[k]) {
                    c_scomDef[k, m] = 0;
                    c_scom[k, m] = c_scomDef[k, m];
                    ComDat[k, m] = c_scom[k, m];
                    U_ComDat[k, m] = c_scom[k, m];
                    m++;
                }

                CCnt[k] = 0;
                defaultFlag = 0;	// Device
            }
        }

        //
        //								Check interpolation & OPMODEが同じであるか
        //
        private Int32 CheckInterpolationOPMode(Int32 NowOP, Int32 NowPT, Int32[] OthOP, Int32[] OthPT, Int32 NowFlag)
        {
            for (int axs = 0; axs < AxisConts; axs++)
            {
                if (axs != SelAxis)
                {
                    if (NowOP == OthOP[axs])
                    {
                        if (NowPT != OthPT[axs])
                        {
                            return 8;
                        }
                    }
                }
            }
            return NowFlag;
        }



        //
        //								パルスモードのスタートコマンドを求める
        //
        public override void SetStartCommand(Form1 f, Int32 SelTag)
        {
            Form1 fm1;

            fm1 = f;
            Int32 ptmode = fm1.cb_PatMode.SelectedIndex;
            ptmode = ptmode & 0x0f;
            fm1.PTMODE[SelTag, SelAxis] = ptmode;
            if (fm1.PTMODE[SelTag, SelAxis] < 2)
            {
                if (fm1.PTMODE[SelTag, SelAxis] == 0)
                {
                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x50;
                }
                else
                {
                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x51;
                }
            }
            else
            {
                fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x53;
            }
            fm1.changeImage_pb1(SelTag, SelAxis);

            fm1.ChangePatternCreationText();	//パターンの起動コマンドを16進数
            CulcRegs(fm1, SelTag);
        }

        //
        //								　レジスタの値を求める
        //               
        public override void CulcRegs(Form1 f, Int32 SelTag)
        {
            Form1 fm1;

            fm1 = f;
            if (fm1.ProFlag)
            {
                return;
            }
            Int32 erp = 0;

            // Inputs come from PCL_SET_D for the selected step and axis. The results go to
            // PCL_REG_D, which OneSetExecute and the source generators read.
            UInt32 top_Sp = fm1.PCL_SET_D[SelTag, SelAxis, fm1.TOP_SPEED_s];	//3276700 を超えない
            UInt32 sta_Sp = fm1.PCL_SET_D[SelTag, SelAxis, fm1.START_SPEED_s];	//0 ではいけない
            UInt32 jp = fm1.PCL_SET_D[SelTag, SelAxis, fm1.UP_mSEC_s];
            UInt32 dp = fm1.PCL_SET_D[SelTag, SelAxis, fm1.DOWN_mSEC_s];
            UInt32 pulse = fm1.PCL_SET_D[SelTag, SelAxis, fm1.PULSE_s];
            Int32 OPMODE = fm1.OPMODE[SelTag, SelAxis];
            Int32 Direct = fm1.pulse_cw[SelTag, SelAxis];
            Int32 PTMODE = fm1.PTMODE[SelTag, SelAxis];
            Boolean CCW_SetOK = fm1.RMV_CCW_MAX;

            // PRMV is sent as 16 bits by Write_REG_PileUp, so a pulse count of 65536 or more gives
            // error 12.
            if (pulse > 0xffff)
            {
                erp = 12;
            }
            else
            {
                Int32[] opmode = new Int32[4];
                Int32[] ptmode = new Int32[4];
                for (int vc = 0; vc < AxisConts; vc++)
                {
                    opmode[vc] = fm1.OPMODE[SelTag, vc];
                    ptmode[vc] = fm1.PTMODE[SelTag, vc];
                }
                // PRMD keeps the upper bits of c_prmd and takes its low nibble from direction and
                // operation mode. Bit 3 is set for direction 1 unless OPMODE is 4, and 2, 4, 3 or
                // 5 is added for OPMODE 0, 1, 4 or 5. Example: c_prmd 0x42, Direct 1 and OPMODE 0
                // give 0x4A.
                UInt32 prmod = (UInt32)(c_prmd[SelAxis] & 0xfffffff0);
                if (Direct == 1)
                {
                    if (OPMODE != 4)
                    {
                        prmod |= 0x08;
                    }
                }
                UInt32 qma;
                switch (OPMODE)
                {
                    case 0:
                        qma = prmod | 0x02;
                        break;
                    case 1:
                        qma = prmod | 0x04;
                        break;
                    case 4:
                        qma = prmod | 0x03;
                        break;
                    case 5:
                        qma = prmod | 0x05;
                        break;
                    default:
                        qma = prmod | 0x02;
                        break;
                }

                // Only the first failing check sets erp. 1 means a zero speed; 2 a speed above
                // 3276700; 3 a top speed not above the start speed in ramped modes; 9 and 10 the
                // top or start speed above the LPsel or LLsel limit.
                if ((top_Sp == 0) || (sta_Sp == 0))
                {
                    erp = 1;
                }
                else if ((top_Sp > 3276700) && (PTMODE > 0))
                {
                    erp = 2;
                }
                else if ((sta_Sp > 3276700) && (PTMODE == 0))
                {
                    erp = 2;
                }
                else if ((top_Sp <= sta_Sp) && (PTMODE > 1))
                {
                    erp = 3;
                }
                else if ((top_Sp > fm1.LPsel) && (PTMODE > 0))
                {
                    erp = 9;
                }
                else if ((sta_Sp > fm1.LLsel) && (PTMODE != 1))
                {
                    erp = 10;
                }
                else
                {
                    // The larger speed picks a divisor l_qaq2 and a matching dPRFH. (dPRFH + 1) *
                    // l_qaq2 equals 300 in every row, so a speed of 50000 gives divisor 2 and 149,
                    // and 150 * 2 = 300.
                    UInt32 basespeed;
                    if (sta_Sp > top_Sp)
                    {
                        basespeed = sta_Sp;
                    }
                    else
                    {
                        basespeed = top_Sp;
                    }

                    UInt32 dPRFH, l_qaq2;
                    if (basespeed < 32767)
                    {
                        dPRFH = 299;
                        l_qaq2 = 1;
                    }
                    else if (basespeed < 65534)
                    {
                        dPRFH = 149;
                        l_qaq2 = 2;
                    }
                    else if (basespeed < 163835)
                    {
                        dPRFH = 59;
                        l_qaq2 = 5;
                    }
                    else if (basespeed < 327670)
                    {
                        dPRFH = 29;
                        l_qaq2 = 10;
                    }
                    else if (basespeed < 655340)
                    {
                        dPRFH = 14;
                        l_qaq2 = 20;
                    }
                    else if (basespeed < 1638350)
                    {
                        dPRFH = 5;
                        l_qaq2 = 50;
                    }
                    else if (basespeed < 3276700)
                    {
                        dPRFH = 2;
                        l_qaq2 = 100;
                    }
                    else
                    {
                        dPRFH = 2;
                        l_qaq2 = 100;
                    }

                    // A start speed below the divisor would become 0 after division, so it gives
                    // error 4 unless OPMODE is 1.
                    if ((sta_Sp < l_qaq2) && (OPMODE != 1))
                    {
                        erp = 4;
                    }
                    else
                    {
                        // Speeds are divided by l_qaq2 before they are stored: 50000 and 1000 with
                        // divisor 2 become 25000 and 500.
                        UInt32 dStartSpeed, dTopSpeed;
                        dStartSpeed = sta_Sp / l_qaq2;
                        dTopSpeed = top_Sp / l_qaq2;

                        double basepulseUp, basepulseDw;
                        // AcDcType 1 derives the rate from the time through the squared speeds:
                        // rate = time * (dPRFH + 1) * 65536 / (top² - start²) - 1, rounded up. It
                        // then recomputes jp and dp as the time that the rounded rate gives. All
                        // other types use the linear form in the else branch.
                        if (fm1.AcDcType == 1)
                        {
                            if (jp == 0)
                            {
                                basepulseUp = 0;
                                jp = 0;
                            }
                            else
                            {
                                basepulseUp = (double)jp * (dPRFH + 1) * 65536d / (dTopSpeed * dTopSpeed - dStartSpeed * dStartSpeed) - 1;
                                //自前で動く形状パルス数は次の1ステップ分まで自前で駆動
                                basepulseUp = System.Math.Ceiling(basepulseUp);
                                // Example: jp 100, speeds 10000 and 1000, dPRFH 299 give 100 * 300
                                // * 65536 / 99,000,000 - 1 = 18.86, rounded up to 19. jp then
                                // becomes ceil(9000 * 20 / 9830.4) = 19.
                                double htes = System.Math.Ceiling((dTopSpeed - dStartSpeed) * (basepulseUp + 1) / 9830.4);
                                jp = (UInt32)htes;
                            }

                            if (dp == 0)
                            {
                                basepulseDw = 0;
                                dp = 0;
                            }
                            else
                            {
                                basepulseDw = (double)dp * (dPRFH + 1) * 65536d / (dTopSpeed * dTopSpeed - dStartSpeed * dStartSpeed) - 1;
                                basepulseDw = System.Math.Ceiling(basepulseDw);
                                double htes = System.Math.Ceiling((dTopSpeed - dStartSpeed) * (basepulseDw + 1) / 9830.4);
                                dp = (UInt32)htes;
                            }
                        }
                        else
                        {
                            if (PTMODE == 2)
                            {
                                // Linear ramp: rate = time * 9830.4 / (top - start) - 1. jp 100
                                // from 1000 to 10000 gives 100 * 9830.4 / 9000 - 1 = 108.2, which
                                // becomes PRUR 108.
                                basepulseUp = jp * 9830.4 / ((double)dTopSpeed - (double)dStartSpeed) - 1;
                                basepulseDw = dp * 9830.4 / ((double)dTopSpeed - (double)dStartSpeed) - 1;
                            }
                            else
                            {
                                basepulseUp = 0;
                                basepulseDw = 0;
                            }
                            // A zero up time sets basepulseUp to 1 here, while a zero down time
                            // sets 0. The zero-time checks further down then clear PRUR anyway.
                            if (jp == 0)
                            {
                                basepulseUp = 1;
                            }
                            if (dp == 0)
                            {
                                basepulseDw = 0;
                            }
                        }
                        UInt32 PRUR = (UInt32)basepulseUp;
                        UInt32 PRDR = (UInt32)basepulseDw;
                        // Both rates are written as 16-bit registers, so a value above 0xffff
                        // gives error 5 for the up rate or error 6 for the down rate.
                        if (PRUR > 0xffff)
                        {
                            erp = 5;
                        }
                        else if (PRDR > 0xffff)
                        {
                            erp = 6;
                        }
                        else
                        {
                            UInt32 prdp;
                            double ww, ww2;
                            // The pulses spent ramping are drop * (rate + 1) / ((dPRFH + 1) *
                            // 65536). With speeds 10000 and 1000, PRUR 108 and dPRFH 299 this is
                            // 99,000,000 * 109 / 19,660,800 = 548.9, so UpPulse is 548.
                            UInt32 drop = dTopSpeed * dTopSpeed - dStartSpeed * dStartSpeed;
                            if (PTMODE == 2)
                            {
                                ww = drop * (PRUR + 1d) / ((dPRFH + 1d) * 65536d);
                                ww2 = drop * (PRDR + 1d) / ((dPRFH + 1d) * 65536d);
                            }
                            else
                            {
                                ww = 0;
                                ww2 = 0;
                            }
                            // A zero time zeroes both the ramp pulses and the rate. This overrides
                            // the 1 set above for jp 0, so a missing ramp contributes nothing.
                            if (jp == 0)
                            {
                                ww = 0;
                                PRUR = 0;
                            }
                            if (dp == 0)
                            {
                                ww2 = 0;
                                PRDR = 0;
                                prdp = 0;
                            }
                            UInt32 UpPulse = (UInt32)ww;
                            UInt32 DwPulse = (UInt32)ww2;
                            UInt32 prmv = pulse;
                            // Except in OPMODE 10, the ramp pulses are taken out of the total:
                            // 5000 pulses with 548 up and 548 down leave 3904 at constant speed.
                            if (OPMODE != 10)
                            {		// SameTimeを含まないならば
                                prmv = prmv - UpPulse - DwPulse;
                            }

                            // The unsigned difference is tested as signed, so a ramp longer than
                            // the move shows up as negative and gives error 7. OPMODE 1 is exempt;
                            // it stores PRMV 0 anyway.
                            if (((Int32)prmv < 0) && (OPMODE != 1))
                            {
                                erp = 7;
                            }
                            else
                            {
                                fm1.l_PRMV.Text = prmv.ToString("d");
                                // Ramped modes use 0x53, or 0x52 when the up time is 0, and put
                                // the down-ramp pulse count in PRDP. Other modes keep 0x50 or 0x51
                                // and PRDP 0.
                                if (PTMODE > 1)
                                {
                                    fm1.l_UpPulse.Text = UpPulse.ToString("d");	//result
                                    fm1.l_DwPulse.Text = DwPulse.ToString("d");	//result
                                    prdp = DwPulse;
                                    if (jp == 0)
                                    {
                                        fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x52;
                                    }
                                    else
                                    {
                                        fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x53;
                                    }
                                }
                                else
                                {
                                    if (PTMODE == 0)
                                    {
                                        fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x50;
                                    }
                                    else
                                    {
                                        fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x51;
                                    }
                                    prdp = 0;
                                }
                                // The displayed speed is divided speed * 300 / (dPRFH + 1), which
                                // undoes the division because the product is 300: 25000 * 300 /
                                // 150 = 50000.
                                if (PTMODE == 0)
                                {
                                    ww = dStartSpeed * 300d / (dPRFH + 1d);
                                    fm1.l_PRFH.Text = ((int)ww).ToString("d");
                                }
                                else
                                {
                                    ww = dTopSpeed * 300d / (dPRFH + 1d);
                                    fm1.l_PRFH.Text = ((int)ww).ToString("d");
                                }
                                long htes;
                                // Time at constant speed is prmv / speed * 1000, truncated to a
                                // whole number for the label.
                                htes = (long)(prmv * 1d / ww * 1000d);
                                fm1.l_TopTime.Text = htes.ToString("d");
                                ww = dStartSpeed * 300d / (dPRFH + 1d);
                                fm1.l_PRFL.Text = ((int)ww).ToString("d");

                                // Displayed times use (top - start) * (rate + 1) / 9830.4, the
                                // inverse of the linear rate formula. A computed down rate of 0
                                // with a nonzero down time shows the up time instead.
                                UInt32 difspe = dTopSpeed - dStartSpeed;
                                if (PTMODE == 2)
                                {
                                    ww = difspe * (PRUR + 1d) / 9830.4;
                                    ww2 = difspe * (PRDR + 1d) / 9830.4;
                                }
                                else
                                {
                                    ww = 0;
                                    ww2 = 0;
                                }
                                if ((PRDR == 0) && (dp != 0))
                                {
                                    ww2 = ww;
                                }

                                fm1.l_UpTime.Text = ((int)ww).ToString("d");
                                fm1.l_DwTime.Text = ((int)ww2).ToString("d");
                                // PRMV is stored as the user's full pulse count, not the reduced
                                // constant-speed count shown in l_PRMV. OPMODE 1 stores 0.
                                if (OPMODE == 1)
                                {
                                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMV_s] = 0;
                                }
                                else
                                {
                                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMV_s] = pulse;
                                }
                                // The divided speeds go into PRFL and PRFH, and PRMG gets dPRFH,
                                // the same value the display formulas divide by. The three must
                                // therefore always be stored together.
                                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRFL_s] = dStartSpeed;
                                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRFH_s] = dTopSpeed;
                                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRUR_s] = PRUR;
                                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRDR_s] = PRDR;
                                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMG_s] = dPRFH;
                                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRDP_s] = prdp;
                                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMD_s] = qma;
                                fm1.b_go.Enabled = true;
                            }
                        }
                    }
                }
            }
            // SetMessErr runs for 0 as well, so a previous error message is replaced. DispRegs
            // then redraws the stored register values.
            if (erp != 0)
            {
                fm1.b_go.Enabled = false;
            }
            fm1.SetMessErr(erp);
            if (erp == 0)
            {
                fm1.ErrorType[SelTag] = 0;
            }
            else
            {
                fm1.ErrorType[SelTag] = erp + 1000;
            }
            fm1.DispRegs(SelTag);
        }

        //
        //              Wi-FI受信
        //
        int ReceiveUdp()
        {
            int ret = 1;
            DateTime Since = DateTime.Now;
            double Sincedb;
            while (fm1.hFTDI.Wifi_udp.Available == 0) {
                DateTime Nowaa = DateTime.Now;
                Sincedb = (Nowaa - Since).TotalSeconds;
                if (Sincedb > 5) {
                    ret = 0;
                    break;
                }
            }
            if (ret > 0) {
                ret = fm1.hFTDI.Wifi_udp.Available;
                System.Net.IPEndPoint RemoteIpEndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
                byte[] received = fm1.hFTDI.Wifi_udp.Receive(ref RemoteIpEndPoint);
                ReadBuffer = new byte[Math.Max(received.Length, MAX_BUFF)];
                Buffer.BlockCopy(received, 0, ReadBuffer, 0, received.Length);
            }
            return ret;
        }

        /*
         *  実ハード稼動時。ハードの種類を実際に調べる
         */
        public override int CheckHardType()
        {
            return -1;
        }


        /// <summary>
        /// Connects or disconnects the link depending on fm1.Wifi_on. When the link is off, it
        /// sends 0xff and acts on the third reply byte. 0xff runs a register write and read-back
        /// test, reads the version and marks the device in use. 0xfe asks the user whether to take
        /// over. Anything else returns status 17. When the link is on, it sends 0xfe and clears
        /// Wifi_on without waiting for a reply.
        /// </summary>
        public override void CheckHard(ref FT_STATUS fts)
        {
            int errcnt=0;

            if (!fm1.Wifi_on) {
                int retry;
                while (true) {
                    PileUpBuffer[0] = 0;
                    PileUpBuffer[1] = 0;
                    PileUpBuffer[2] = 0xff;

                    // A Send that throws is retried every 200 ms, up to 20 attempts, before the
                    // method fails.
                    try {
                        fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, 3);
                    } catch {
                        errcnt++;
                        if (errcnt < 20) {
                            System.Threading.Thread.Sleep(200);
                            continue;
                        }
                        fts = FT_STATUS.FT_EEPROM_READ_FAILED;
                        return;
                    }

                    retry = ReceiveUdp();

                    // retry holds the reply length: more than two bytes is a usable reply, 0 a
                    // timeout, and 1 or 2 a short reply that is retried up to 10 times in all.
                    if (retry > 2) {
                        if (ReadBuffer[2] == 0xff) {
                            // Writes 0x1234 to register RegW[0] of axis 1, low byte 0x34 first as
                            // Write_REG_PileUp orders it, and reads it back with RegR[0]. Only an
                            // exact match in reply bytes 3 and 4 accepts the link.
                            int lp = 2;
                            PileUpBuffer[lp++] = 0x12;
                            PileUpBuffer[lp++] = (byte)((Ds << 6) | 1);
                            PileUpBuffer[lp++] = (byte)(RegW[0]);
                            PileUpBuffer[lp++] = 0x34;
                            PileUpBuffer[lp++] = 0x12;
                            PileUpBuffer[1] = (byte)(lp - 3);
                            fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, lp);
                            if (ReceiveUdp() == 0) {
                                fts = FT_STATUS.FT_EEPROM_READ_FAILED;
                                return;
                            }

                            lp = 2;
                            PileUpBuffer[lp++] = 0x02;
                            PileUpBuffer[lp++] = (byte)((Ds << 6) | 1);
                            PileUpBuffer[lp++] = (byte)(RegR[0]);
                            PileUpBuffer[1] = (byte)(lp - 3);
                            fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, lp);
                            if (ReceiveUdp() == 0) {
                                fts = FT_STATUS.FT_EEPROM_READ_FAILED;
                                return;
                            }
                            if ((ReadBuffer[3] == 0x34) && (ReadBuffer[4] == 0x12)) {

                                // Writes 0 back to the same register. This selector is 1 alone,
                                // without the Ds bits used in the test above.
                                lp = 2;
                                PileUpBuffer[lp++] = 0x12;
                                PileUpBuffer[lp++] = (byte)(1);
                                PileUpBuffer[lp++] = (byte)(RegW[0]);
                                PileUpBuffer[lp++] = 0x00;
                                PileUpBuffer[lp++] = 0x00;
                                PileUpBuffer[1] = (byte)(lp - 3);
                                fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, lp);
                                if (ReceiveUdp() == 0) {
                                    fts = FT_STATUS.FT_EEPROM_READ_FAILED;
                                    return;
                                }

                                // Asks for the version with code 0xf0 up to 11 times. A reply
                                // starting 0, 2, 0xf0 ends the loop. SendUsb resets index to 2
                                // after each reply.
                                retry = 0;
                                while (true) {
                                    index = 2;
                                    PileUpBuffer[index++] = 0xf0;   //Ver読み出し
                                    SendUsb();
                                    if ((ReadBuffer[0] == 0) && (ReadBuffer[1] == 2) && (ReadBuffer[2] == 0xf0)) {
                                        break;
                                    }
                                    retry++;
                                    if (retry > 10) {
                                        fm1.WifiVer = -1;
                                        break;
                                    }
                                }
                                // The version is byte 3 * 256 + byte 4 of the last reply; -1 means
                                // no valid reply arrived.
                                if (retry <= 10) {
                                    fm1.WifiVer = (int)(ReadBuffer[3] * MAX_REG + ReadBuffer[4]);
                                }
                                // The device that read back is the one in use, as over USB.
                                fm1.UseDevNo[Ds] = true;
                                fm1.cb_DevSelNum.SelectedIndex = Ds;
                                fm1.CheckConected(false);
                                fm1.Wifi_on = true;
                            } else {
                                // A failed read-back sends 0xfe before reporting failure.
                                PileUpBuffer[0] = 0;
                                PileUpBuffer[1] = 0;
                                PileUpBuffer[2] = 0xfe;
                                fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, 3);
                                fts = FT_STATUS.FT_EEPROM_READ_FAILED;
                                return;
                            }
                        } else if (ReadBuffer[2] == 0xfe) {
                            // The dialog asks whether to take the device over from another user,
                            // with No as the default. Yes sends 0xfe and goes round the loop to
                            // send 0xff again; No returns status 17.
                            DialogResult dres = MessageBox.Show("誰かが使用中です。\n\n処理を奪い取りますか？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            if (dres == System.Windows.Forms.DialogResult.Yes) {
                                PileUpBuffer[0] = 0;
                                PileUpBuffer[1] = 0;
                                PileUpBuffer[2] = 0xfe;
                                fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, 3);
                                if (ReceiveUdp() == 0) {
                                    fts = FT_STATUS.FT_EEPROM_READ_FAILED;
                                    return;
                                }
                                continue;
                            }
                            fts = (FT_STATUS)17;
                            return;
                        } else {
                            fts = (FT_STATUS)17;
                            return;
                        }
                    } else if (retry == 0) {
                        fts = FT_STATUS.FT_EEPROM_READ_FAILED;
                        return;
                    } else {
                        // Short replies are retried without a pause; the tenth one ends with
                        // failure.
                        errcnt++;
                        if (errcnt < 10) {
                            continue;
                        }
                        fts = FT_STATUS.FT_EEPROM_READ_FAILED;
                        return;
                    }
                    break;
                }
            } else {
                // Wifi_on is cleared without waiting for a reply, so the next call goes down the
                // connect branch.
                PileUpBuffer[0] = 0;
                PileUpBuffer[1] = 0;
                PileUpBuffer[2] = 0xfe;
                fm1.hFTDI.Wifi_udp.Send(PileUpBuffer, 3);
                fm1.Wifi_on = false;
            }
        }
        /// <summary>
        /// Fills the per-device tables: register names, a ReadF value per register, the read and
        /// write code tables RegR and RegW chosen by BusType, the slot-to-register map CT, and
        /// defaults for RMG, PRMD and RENV. RegName order matches the RMV to SRSPD constants
        /// declared at the top of the class.
        /// </summary>
        public override void SetInitial_datas( )
        {
            UseSAccel = false;

            DeviceType = "PSPC4";

            // MaxRegs 22 matches RegName entries 0-21, the range every table below covers.
            MaxRegs = 22;
            s_NumberOfRegTypes = 12;
            s_NumberOfSetRegs = 11;
            DefaultCnt = 8;
            PortConts = 4;

            ReadF[0] = 0;
            ReadF[1] = 1;
            ReadF[2] = 0;
            ReadF[3] = 1;
            ReadF[4] = 0;
            ReadF[5] = 1;
            ReadF[6] = 0;
            ReadF[7] = 1;
            ReadF[8] = 0;
            ReadF[9] = 1;
            ReadF[10] = 0;
            ReadF[11] = 1;
            ReadF[12] = 1;
            ReadF[13] = 1;
            ReadF[14] = 1;
            ReadF[15] = 1;
            ReadF[16] = 0;
            ReadF[17] = 0;
            ReadF[18] = 1;
            ReadF[19] = 2;
            ReadF[20] = 2;
            ReadF[21] = 2;

            RegName[0] = "RMV";
            RegName[1] = "PRMV";
            RegName[2] = "RFH";
            RegName[3] = "PRFH";
            RegName[4] = "RUR";
            RegName[5] = "PRUR";
            RegName[6] = "RDR";
            RegName[7] = "PRDR";
            RegName[8] = "RDP";
            RegName[9] = "PRDP";
            RegName[10] = "RMD";
            RegName[11] = "PRMD";
            RegName[12] = "RFL";
            RegName[13] = "RMG";
            RegName[14] = "RENV1";
            RegName[15] = "RENV2";
            RegName[16] = "SRCUNL";
            RegName[17] = "SRCUNH";
            RegName[18] = "SRIRQ";
            RegName[19] = "RRIST";
            RegName[20] = "SRPLS";
            RegName[21] = "RSPD";


            // Two code tables are chosen by BusType. Every register read and write in this class
            // goes through RegR or RegW, so both tables must list the 22 registers in RegName
            // order.
            if (BusType == 1)
            {
                RegR[0] = 112;
                RegR[1] = 96;
                RegR[2] = 113;
                RegR[3] = 97;
                RegR[4] = 114;
                RegR[5] = 98;
                RegR[6] = 115;
                RegR[7] = 99;
                RegR[8] = 116;
                RegR[9] = 100;
                RegR[10] = 117;
                RegR[11] = 117;
                RegR[12] = 118;
                RegR[13] = 119;
                RegR[14] = 120;
                RegR[15] = 121;
                RegR[16] = 122;
                RegR[17] = 123;
                RegR[18] = 124;
                RegR[19] = 125;
                RegR[20] = 126;
                RegR[21] = 127;

                RegW[0] = 112;
                RegW[1] = 96;
                RegW[2] = 113;
                RegW[3] = 97;
                RegW[4] = 114;
                RegW[5] = 98;
                RegW[6] = 115;
                RegW[7] = 99;
                RegW[8] = 116;
                RegW[9] = 100;
                RegW[10] = 117;
                RegW[11] = 101;
                RegW[12] = 118;
                RegW[13] = 119;
                RegW[14] = 120;
                RegW[15] = 121;
                RegW[16] = 122;
                RegW[17] = 123;
                RegW[18] = 124;
                RegW[19] = 125;
                RegW[20] = 126;
                RegW[21] = 127;
            }
            else {
                RegR[0] = 208;
                RegR[1] = 192;
                RegR[2] = 209;
                RegR[3] = 193;
                RegR[4] = 210;
                RegR[5] = 194;
                RegR[6] = 211;
                RegR[7] = 195;
                RegR[8] = 212;
                RegR[9] = 196;
                RegR[10] = 213;
                RegR[11] = 197;
                RegR[12] = 214;
                RegR[13] = 215;
                RegR[14] = 216;
                RegR[15] = 217;
                RegR[16] = 218;
                RegR[17] = 219;
                RegR[18] = 220;
                RegR[19] = 221;
                RegR[20] = 222;
                RegR[21] = 223;

                RegW[0] = 144;
                RegW[1] = 128;
                RegW[2] = 145;
                RegW[3] = 129;
                RegW[4] = 146;
                RegW[5] = 130;
                RegW[6] = 147;
                RegW[7] = 131;
                RegW[8] = 148;
                RegW[9] = 132;
                RegW[10] = 149;
                RegW[11] = 133;
                RegW[12] = 150;
                RegW[13] = 151;
                RegW[14] = 152;
                RegW[15] = 153;
                RegW[16] = 154;
                RegW[17] = 155;
                RegW[18] = 156;
                RegW[19] = 157;
                RegW[20] = 158;
                RegW[21] = 159;
            }

            // CT maps a pattern slot to a RegName index. Slot 0 goes to 1 (PRMV), slot 1 to 12
            // (RFL), slot 5 to 13 (RMG), slot 7 to 11 (PRMD), and slots 11 and 12 to RENV1 and
            // RENV2; -1 marks slots with no register.
            CT[0] = 1;
            CT[1] = 12;
            CT[2] = 3;
            CT[3] = 5;
            CT[4] = 7;
            CT[5] = 13;
            CT[6] = 9;
            CT[7] = 11;
            CT[8] = -1;
            CT[9] = -1;
            CT[10] = -1;
            CT[11] = 14;
            CT[12] = 15;
            CT[13] = -1;

            SendByte[0] = 2;
            SendByte[1] = 2;
            SendByte[2] = 2;
            SendByte[3] = 2;
            SendByte[4] = 2;
            SendByte[5] = 2;
            SendByte[6] = 2;
            SendByte[7] = 2;

            // RMG 299 matches the 0x12B that SendDatas and the generated data header write for
            // every axis.
            for (int k = 0; k < 4; k++) {
                c_prmg[k] = 299;
                c_prmd[k] = 2;
                c_renv1[k] = 2;
                c_renv2[k] = 0;
            }
        }


        /**************************************************
         *  生成　C#
         */
        public override bool Generate_CSharp_Source(Form1 f, string PclFileName)
        {
            return false;
        }



        /**************************************************
         *  生成　C++
         */
        void FlowSampleHeader_cpp(System.IO.StreamWriter writer, string fname, string dname)
        {
            string Title = "//  Motion Pattern Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
            DateTime now = DateTime.Now;
            if (fm1.HardNum == -1)
            {
                Title = "//  Motion Pattern Builder  ( for No_select )";
            }

            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            writer.WriteLine(Title);
            writer.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            writer.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
            writer.WriteLine("//");
            writer.WriteLine("//  Generate C# flow source file.");
            writer.WriteLine("//   name   = " + fname);
            writer.WriteLine("//   folder = " + dname);
            writer.WriteLine("//   date   = " + now.ToString());
            writer.WriteLine("//");
            writer.WriteLine("//  SYTEREN PULSE MOTOR Co., Ltd.");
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
            writer.WriteLine("Target_Device pspc4_hw;");
            writer.WriteLine("");
            writer.WriteLine("///////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            writer.WriteLine("void  MPB_flowchart::begin(void)");
            writer.WriteLine("{");
            writer.WriteLine("  pspc4_hw.WriteReg_hw_ini(WRMG, sample.rmg_ini);");
            writer.WriteLine("  pspc4_hw.WriteReg_hw_ini(WRENV1, sample.Renv1_ini);");
            writer.WriteLine("  pspc4_hw.WriteReg_hw_ini(WRENV2, sample.Renv2_ini);");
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
        /// Writes the data header up to the opening brace of the RegDat array. FCnt becomes
        /// TortalPoints and mcCnt becomes RegDatCnt. Renv1_ini and Renv2_ini get c_renv1 and
        /// c_renv2 as eight hex digits each, and rmg_ini gets four copies of 0x012B, which is 299.
        /// </summary>
        void DataSampleHeader_cpp(System.IO.StreamWriter writer, string fname, string dname, int FCnt, int mcCnt)
        {
            string Title = "//  Motion Pattern Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
            int[] d_Pw = new int[] { 1, 3, 7, 0xf };
            DateTime now = DateTime.Now;

            if (fm1.HardNum == -1)
            {
                Title = "//  Motion Pattern Builder  ( for No_select )";
            }

            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("//");
            writer.WriteLine(Title);
            writer.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            writer.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
            writer.WriteLine("//");
            writer.WriteLine("//  Generate C++ data source file.");
            writer.WriteLine("//   name   = " + fname);
            writer.WriteLine("//   folder = " + dname);
            writer.WriteLine("//   date   = " + now.ToString());
            writer.WriteLine("//");
            writer.WriteLine("//  SYTEREN PULSE MOTOR Co., Ltd.");
            writer.WriteLine("//");
            writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
            writer.WriteLine("");
            writer.WriteLine("#ifndef _MPB_SAMPLE_DATA_H_");
            writer.WriteLine("#define _MPB_SAMPLE_DATA_H_");
            writer.WriteLine("");
            writer.WriteLine("//----------------------------------------------");
            writer.WriteLine("#define AxisCnt 4");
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
            writer.WriteLine("#define STAD   0x52");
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
            writer.WriteLine("                0x80, //PRMV");
            writer.WriteLine("                0x96, //RFL");
            writer.WriteLine("                0x81, //PRFH");
            writer.WriteLine("                0x82, //PRUR");
            writer.WriteLine("                0x83, //PRDR");
            writer.WriteLine("                0x84, //PRDP");
            writer.WriteLine("                0x85, //PRMD");
            writer.WriteLine("                0x97, //RMG");
            writer.WriteLine("                0x98, //RENV1");
            writer.WriteLine("                0x99  //RENV2");
            writer.WriteLine("               };");
            writer.WriteLine("");
            writer.WriteLine("");
            writer.WriteLine("");
            writer.WriteLine("  short Renv1_ini[4] =");
            writer.WriteLine("          {");
            writer.WriteLine("            0x" + c_renv1[0].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv1[1].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv1[2].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv1[3].ToString("X8"));
            writer.WriteLine("          };");
            writer.WriteLine("");
            writer.WriteLine("  short Renv2_ini[4] =");
            writer.WriteLine("          {");
            writer.WriteLine("            0x" + c_renv2[0].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv2[1].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv2[2].ToString("X8") + ",");
            writer.WriteLine("            0x" + c_renv2[3].ToString("X8"));
            writer.WriteLine("          };");
            writer.WriteLine("");
            writer.WriteLine("  short rmg_ini[4] =");
            writer.WriteLine("          {");
            writer.WriteLine("            0x012B,");
            writer.WriteLine("            0x012B,");
            writer.WriteLine("            0x012B,");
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
        /// Searches Label linearly until the first negative JmpPoint, which Generate_Cpp_Source
        /// places after the last label. Returns the matching label's flow number, or MaxAdd when
        /// the label is missing.
        /// </summary>
        public int SerchJumpPoint(string[] Label, Int32[] JmpPoint, string target, int MaxAdd)
        {
            int rev=-1;
            for (int cnt = 0; ; cnt++)
            {
                if (JmpPoint[cnt] < 0)
                    break;
                if (Label[cnt] == target)
                {
                    rev = JmpPoint[cnt];
                    break;
                }
            }
            if (rev == -1)
                rev = MaxAdd;
            return rev;
        }

        /// <summary>
        /// Right-aligns the case number in three characters: 7 gives "    case   7 : " and 42 gives
        /// "    case  42 : ". Numbers of 100 and above get no padding.
        /// </summary>
        public string MakeCaseLine(int cnt)
        {
            string aaa = "    case ";
            if (cnt < 10)
            {
                aaa += "  ";
            }
            else if (cnt < 100)
            {
                aaa += " ";
            }
            aaa += cnt.ToString() + " : ";
            return aaa;
        }

        /// <summary>
        /// Writes MpbSample_data.h and MpbSample_flow.cpp for the current flow chart and then
        /// copies fixed support files beside them. A first pass counts data blocks and cases and
        /// collects labels. A second pass writes one switch case per step and, for operations, one
        /// RegDat block of four axes by eight values. Returns false only when writing the two files
        /// fails; a failed copy shows a message but keeps the result.
        /// </summary>
        public override bool Generate_Cpp_Source(Form1 f, string PclFileName)
        {
            bool flbn = true;
            int mcCnt = 0;
            string[] axname = new string[] { "X-axis", "Y-axis", "Z-axis", "U-axis" };
            // All paths hang off CurDir. The destination folder is created when missing, and files
            // already there are overwritten.
            string SourceFolder = fm1.CurDir + "\\GenelatSource\\PSPC4_sample";
            string CommonSourceFolder = fm1.CurDir + "\\GenelatSource\\CommonSource";
            string DestFolder = fm1.CurDir + "\\Samples\\cpp\\PSPC4_sample\\Sample_MPB";

            if (!System.IO.Directory.Exists(DestFolder))
            {
                System.IO.Directory.CreateDirectory(DestFolder);
            }

            string DatSourceFile = DestFolder + "\\MpbSample_data.h";
            string FlowSourceFile = DestFolder + "\\MpbSample_flow.cpp";
            System.IO.StreamWriter cpp = null;
            System.IO.StreamWriter flo = null;
            try
            {
                // Both writers use Shift_JIS and replace any existing file of the same name.
                cpp = new System.IO.StreamWriter(DatSourceFile, false, System.Text.Encoding.GetEncoding("shift_jis"));
                flo = new System.IO.StreamWriter(FlowSourceFile, false, System.Text.Encoding.GetEncoding("shift_jis"));

                //----- FileName 情報
                string FileName = "<<Not set>>";
                string DirectryName = "<<Not set>>";
                GetFileInfo(PclFileName, ref FileName, ref DirectryName);

                int Ccnt = 0;
                // Room for up to 1000 labels. NumberOfNames gets -1 after the last one as the end
                // marker for SerchJumpPoint.
                string[] LabelName = new string[1000];
                int[] NumberOfNames = new int[1000];
                Ccnt = 0;
                int ECNT = 0;
                // Rows 0 and 1 are skipped, and a negative Tag or ToolSel marks a row without a
                // step. flw counts steps, and each label maps to the flw of its step.
                for (int k = 2, flw = 0; k < fm1.FlowChart.RowCount; k++)
                {
                    int tag = Convert.ToInt32(fm1.FlowChart[0, k].Tag);
                    if (tag >= 0)
                    {
                        if (fm1.ToolSel[tag] >= 0)
                        {
                            if (fm1.LABEL_S[tag] != "")
                            {
                                LabelName[Ccnt] = fm1.LABEL_S[tag];
                                NumberOfNames[Ccnt++] = flw;
                            }
                            // The high byte of COMM[tag, 0] is the step kind, 0 for operations. An
                            // operation with COMM[tag, 3] 0 is one data block; otherwise COMM[tag,
                            // 3] - 1 selects a sub-pattern list that adds PCL_REG_D_cnt blocks and
                            // cases. ECNT counts data blocks and mcCnt counts all cases.
                            byte flag = (byte)((fm1.COMM[tag, 0] & 0xff00) >> 8);
                            if (flag == 0)
                            {
                                if (fm1.COMM[tag, 3] == 0)
                                {	//	Operation flow sub-key	
                                    ECNT++;
                                    mcCnt++;
                                }
                                else
                                {
                                    int fdsg = fm1.COMM[tag, 3] - 1;
                                    ECNT += fm1.PCL_REG_D_cnt[fdsg];
                                    mcCnt += fm1.PCL_REG_D_cnt[fdsg];
                                }
                            }
                            else
                            {
                                mcCnt++;
                            }
                            flw++;
                        }
                    }
                }
                NumberOfNames[Ccnt] = -1;

                FlowSampleHeader_cpp(flo, FileName, DirectryName);

                // mcCnt, the case count, becomes TortalPoints, and ECNT, the block count, becomes
                // RegDatCnt.
                DataSampleHeader_cpp(cpp, FileName, DirectryName, mcCnt, ECNT);
                // p numbers the switch cases and mcCnt2 the RegDat blocks. Both advance for
                // operations, but only p advances for other steps, so MotioneProcess receives the
                // block number, not the case number.
                for (int k = 2, p = 0, mcCnt2 = 0, flw = 0; k < fm1.FlowChart.RowCount; k++)
                {
                    int tag = Convert.ToInt32(fm1.FlowChart[0, k].Tag);
                    if (tag >= 0)
                    {
                        if (fm1.ToolSel[tag] >= 0)
                        {
                            byte fl = (byte)((fm1.COMM[tag, 0] & 0xff00) >> 8);
                            byte fl2 = (byte)(fm1.COMM[tag, 0] & 0xff);
                            if (fl == 0)
                            {	// Operation
                                string kkh7 = "             ";
                                string kkh7s = "             ";
                                // Each new operation first closes the previous RegDat entry, so
                                // only the last entry is left open and is closed after the loop.
                                if (mcCnt2 > 0)
                                {
                                    cpp.WriteLine("             },");
                                }
                                StrOutComment(cpp, fm1.Comnt[tag], flw, kkh7s);
                                if (fm1.COMM[tag, 3] == 0)
                                {	//	Operation		
                                    cpp.WriteLine(kkh7s + "{");
                                    int ussss = fm1.AxisUse[tag];
                                    // Writes one row of eight values per axis, in X, Y, Z, U
                                    // order. An axis missing from AxisUse gets a row of zeros, so
                                    // every block has four rows.
                                    for (int kk2 = 0; kk2 < 4; kk2++)
                                    {
                                        kkh7s = "               ";
                                        cpp.WriteLine(kkh7s + "// " + axname[kk2] + " -----------------------");
                                        if ((ussss & 1) == 1)
                                        {	//使用する軸
                                            cpp.WriteLine(kkh7s + "{");
                                            cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D[tag, kk2, fm1.PRMV_s].ToString("X08") + ", // PRMV");
                                            cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D[tag, kk2, fm1.PRFL_s].ToString("X08") + ", // PRFL");
                                            cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D[tag, kk2, fm1.PRFH_s].ToString("X08") + ", // PRFH");
                                            cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D[tag, kk2, fm1.PRUR_s].ToString("X08") + ", // PRUR");
                                            cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D[tag, kk2, fm1.PRDR_s].ToString("X08") + ", // PRDR");
                                            cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D[tag, kk2, fm1.PRDP_s].ToString("X08") + ", // PRDP");
                                            cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D[tag, kk2, fm1.PRMD_s].ToString("X08") + ", // PRMD");
                                            cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D[tag, kk2, fm1.START_s].ToString("X02") + "  // Start command");
                                            cpp.WriteLine(kkh7s + lastKakko(kk2, 4));
                                        }
                                        else
                                        {			//使用しない軸
                                            cpp.WriteLine(kkh7s + "{ 0, 0, 0, 0, 0, 0, 0, 0 " + lastKakko(kk2, 4));
                                        }
                                        ussss = ussss >> 1;
                                    }
                                    kkh7s = "               ";
                                    kkh7 = MakeCaseLine(p);
                                    StrOutLabelComment(flo, fm1.LABEL_S[tag], fm1.Comnt[tag], flw, kkh7s, kkh7);
                                    flo.WriteLine(kkh7s + "Add = pspc4_hw.MotioneProcess(" + mcCnt2.ToString() + ");");
                                    flo.WriteLine(kkh7s + "break;");
                                    mcCnt2++;
                                    p++;
                                }
                                else
                                {							//フローの中のサブキー処理
                                    // A sub-pattern step expands into one case and one block per
                                    // part. Every part is labelled with the same step's label and
                                    // comment.
                                    int subnum = fm1.COMM[tag, 3] - 1;
                                    for (int k2 = 0; k2 < fm1.PCL_REG_D_cnt[subnum]; k2++)
                                    {
                                        kkh7s = "               ";
                                        kkh7 = MakeCaseLine(p);
                                        StrOutLabelComment(flo, fm1.LABEL_S[tag], fm1.Comnt[tag], flw, kkh7s, kkh7);
                                        kkh7s = "             ";
                                        StrOutMulti(cpp, kkh7s, k2, fm1.PCL_REG_D_cnt[subnum]);
                                        cpp.WriteLine(kkh7s + "{");
                                        int ussss = fm1.AxisUse_sub[subnum, k2];
                                        for (int kk2 = 0; kk2 < 4; kk2++)
                                        {
                                            kkh7s = "               ";
                                            cpp.WriteLine(kkh7s + "// " + axname[kk2] + " -----------------------");
                                            if ((ussss & 1) == 1)
                                            {	//使用する軸
                                                cpp.WriteLine(kkh7s + "{");
                                                cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D_sub[subnum, k2, kk2, fm1.PRMV_s].ToString("X08") + ", // PRMV");
                                                cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D_sub[subnum, k2, kk2, fm1.PRFL_s].ToString("X08") + ", // PRFL");
                                                cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D_sub[subnum, k2, kk2, fm1.PRFH_s].ToString("X08") + ", // PRFH");
                                                cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D_sub[subnum, k2, kk2, fm1.PRUR_s].ToString("X08") + ", // PRUR");
                                                cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D_sub[subnum, k2, kk2, fm1.PRDR_s].ToString("X08") + ", // PRDR");
                                                cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D_sub[subnum, k2, kk2, fm1.PRDP_s].ToString("X08") + ", // PRDP");
                                                cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D_sub[subnum, k2, kk2, fm1.PRMD_s].ToString("X08") + ", // PRMD");
                                                cpp.WriteLine(kkh7s + "  0x" + fm1.PCL_REG_D_sub[subnum, k2, kk2, fm1.START_s].ToString("X02") + "  // Start command");
                                                cpp.WriteLine(kkh7s + lastKakko(kk2, 4));
                                            }
                                            else
                                            {			//使用しない軸
                                                cpp.WriteLine(kkh7s + "{ 0, 0, 0, 0, 0, 0, 0, 0 " + lastKakko(kk2, 4));
                                            }
                                            ussss = ussss >> 1;
                                        }
                                        if ((k2 + 1) < fm1.PCL_REG_D_cnt[subnum])
                                        {
                                            cpp.WriteLine("             },");
                                        }
                                        kkh7s = "              ";
                                        flo.WriteLine(kkh7s + "Add = pspc4_hw.MotioneProcess(" + mcCnt2.ToString() + ");");
                                        flo.WriteLine(kkh7s + "break;");
                                        mcCnt2++;
                                        p++;
                                    }
                                }
                                flw++;
                            }
                            else if (fl == 1)
                            {	//演算
                                string kkh7 = "               ";
                                string kkh = MakeCaseLine(p);
                                StrOutLabelComment(flo, fm1.LABEL_S[tag], fm1.Comnt[tag], flw, kkh7, kkh);
                                // Arithmetic kinds by low byte: 0 loads the constant COMM[tag, 2]
                                // and sets ZeroFlag from it; 1 and 2 add or subtract register
                                // COMM[tag, 2]; 3 and 4 add or subtract the constant itself.
                                string kh = "REG[" + fm1.COMM[tag, 1].ToString() + "]";
                                string kh2 = "REG[" + fm1.COMM[tag, 2].ToString() + "]";
                                switch (fl2)
                                {
                                    case 0:
                                        if (fm1.COMM[tag, 2] == 0)
                                        {
                                            flo.WriteLine(kkh7 + "ZeroFlag = true;");
                                        }
                                        else
                                        {
                                            flo.WriteLine(kkh7 + "ZeroFlag = false;");
                                        }
                                        flo.WriteLine(kkh7 + "OverFlag = false;");
                                        flo.WriteLine(kkh7 + kh + " = " + fm1.COMM[tag, 2].ToString() + ";");
                                        break;
                                    case 1:
                                        flo.WriteLine(kkh7 + kh + " = pspc4_hw.REG_Addition(" + kh + ", " + kh2 + ");");
                                        break;
                                    case 2:
                                        flo.WriteLine(kkh7 + kh + " = pspc4_hw.REG_Subtraction(" + kh + ", " + kh2 + ");");
                                        break;
                                    case 3:
                                        flo.WriteLine(kkh7 + kh + " = pspc4_hw.REG_Addition(" + kh + ", " + fm1.COMM[tag, 2].ToString() + ");");
                                        break;
                                    case 4:
                                        flo.WriteLine(kkh7 + kh + " = pspc4_hw.REG_Subtraction(" + kh + ", " + fm1.COMM[tag, 2].ToString() + ");");
                                        break;
                                    default:
                                        break;
                                }
                                flo.WriteLine(kkh7 + "break;");
                                p++;
                                flw++;
                            }
                            else if (fl == 2)
                            {	//分岐
                                // The branch target is looked up by label, and a missing label
                                // jumps to ECNT. Low byte 0 jumps always, 1 to 3 test ZeroFlag or
                                // OverFlag, and 4 and 5 compare a register with the constant. Add
                                // 0 keeps the final ExePoint + Add from moving off the target.
                                int jmpnum = SerchJumpPoint(LabelName, NumberOfNames, fm1.LABEL_J[tag], ECNT); //exenum から見て
                                string kkh7 = "               ";
                                string kkh = MakeCaseLine(p);
                                StrOutLabelComment(flo, fm1.LABEL_S[tag], fm1.Comnt[tag], flw, kkh7, kkh);
                                string kh = "REG[" + fm1.COMM[tag, 1].ToString() + "]";
                                switch (fl2)
                                {
                                    case 0: //Jump TABLE
                                        flo.WriteLine(kkh7 + "ExePoint = " + jmpnum.ToString() + "; ");
                                        flo.WriteLine(kkh7 + "Add = 0; ");
                                        break;
                                    case 1:
                                        flo.WriteLine(kkh7 + "if(ZeroFlag == true)");
                                        flo.WriteLine(kkh7 + "{");
                                        flo.WriteLine(kkh7 + "    ExePoint = " + jmpnum.ToString() + ";");
                                        flo.WriteLine(kkh7 + "    Add = 0;");
                                        flo.WriteLine(kkh7 + "}");
                                        break;
                                    case 2:
                                        flo.WriteLine(kkh7 + "if(ZeroFlag == false)");
                                        flo.WriteLine(kkh7 + "{");
                                        flo.WriteLine(kkh7 + "    ExePoint = " + jmpnum.ToString() + ";");
                                        flo.WriteLine(kkh7 + "    Add = 0;");
                                        flo.WriteLine(kkh7 + "}");
                                        break;
                                    case 3:
                                        flo.WriteLine(kkh7 + "if(OverFlag == true)");
                                        flo.WriteLine(kkh7 + "{");
                                        flo.WriteLine(kkh7 + "    ExePoint = " + jmpnum.ToString() + ";");
                                        flo.WriteLine(kkh7 + "    Add = 0;");
                                        flo.WriteLine(kkh7 + "}");
                                        break;
                                    case 4:
                                        flo.WriteLine(kkh7 + "if(" + kh + " == " + fm1.COMM[tag, 2].ToString() + ")");
                                        flo.WriteLine(kkh7 + "{");
                                        flo.WriteLine(kkh7 + "    ExePoint = " + jmpnum.ToString() + ";");
                                        flo.WriteLine(kkh7 + "    Add = 0;");
                                        flo.WriteLine(kkh7 + "}");
                                        break;
                                    case 5:
                                        flo.WriteLine(kkh7 + "if(" + kh + " != " + fm1.COMM[tag, 2].ToString() + ")");
                                        flo.WriteLine(kkh7 + "{");
                                        flo.WriteLine(kkh7 + "    ExePoint = " + jmpnum.ToString() + ";");
                                        flo.WriteLine(kkh7 + "    Add = 0;");
                                        flo.WriteLine(kkh7 + "}");
                                        break;
                                    default:
                                        break;
                                }
                                flo.WriteLine(kkh7 + "break;");
                                p++;
                                flw++;
                            }
                            else if (fl == 3)
                            {	//時間待ち
                                string kkh7 = "               ";
                                string kkh = MakeCaseLine(p);
                                StrOutLabelComment(flo, fm1.LABEL_S[tag], fm1.Comnt[tag], flw, kkh7, kkh);
                                // The wait time joins two 16-bit fields, COMM[tag, 2] as the high
                                // half and COMM[tag, 1] as the low half: 1 and 500 give 66036.
                                uint uu = (uint)((uint)(fm1.COMM[tag, 2]) << 16 | (uint)(fm1.COMM[tag, 1]));
                                flo.WriteLine(kkh7 + "Add = pspc4_hw.WaitExe(" + uu.ToString() + ");");
                                flo.WriteLine(kkh7 + "break;");
                                p++;
                                flw++;
                            }
                            else if (fl == 4)
                            {	//*** NOP ***
                                string kkh7 = "               ";
                                string kkh = MakeCaseLine(p);
                                StrOutLabelComment(flo, fm1.LABEL_S[tag], fm1.Comnt[tag], flw, kkh7, kkh);
                                flo.WriteLine(kkh7 + "// NOP");
                                flo.WriteLine(kkh7 + "break;");
                                p++;
                                flw++;
                            }
                        }
                    }
                }
                // Closes the last RegDat entry and the array. The class and the header guard are
                // closed after the flow tail.
                cpp.WriteLine("             }");
                cpp.WriteLine("           };");

                // The default case handles every ExePoint beyond the last numbered case.
                flo.WriteLine("    default   : // Wait for all axes to stop");
                flo.WriteLine("               Add = pspc4_hw.CheckMotionStatus();");
                flo.WriteLine("               break;");
                flo.WriteLine("  } // switch(ExePoint)");
                flo.WriteLine("");
                // ExePoint advances by Add after every case. Add is whatever the case's call
                // returned, or 0 after a branch has set ExePoint itself.
                flo.WriteLine("  ExePoint = ExePoint + Add;");
                
                cpp.WriteLine("}; // class");
                cpp.WriteLine("");
                cpp.WriteLine("#endif");
                
                flo.WriteLine("}");
                flo.Close();
                flo.Dispose();
                cpp.Close();
                cpp.Dispose();
            }
            catch (System.Exception)
            {
                flbn = false;
                // Closes whichever writers were opened. The message names the data file when
                // neither writer opened, and the flow file when only the data writer did.
                if ((cpp == null) && (flo == null))
                {
                    fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + DatSourceFile + ")", "Error");
                }
                else if ((cpp != null) && (flo == null))
                {
                    fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + FlowSourceFile + ")", "Error");
                    cpp.Close();
                    cpp.Dispose();
                }
                else
                {
                    flo.Close();
                    flo.Dispose();
                    cpp.Close();
                    cpp.Dispose();
                }
            }
            // Shared files come from CommonSource and the two device files from the device sample
            // folder; existing copies in the destination are overwritten. The first file that
            // fails to copy stops the copying and is named in the message.
            string[] ffn = { "Sample_MPB.ino", "LCD_control.cpp", "LCD_control.h", "SW_control.cpp", "SW_control.h", "MpbSample_flow.h" };
            string filename = "";
            try {
                for (int k = 0; k < ffn.Length; k++) {
                    filename = ffn[k];
                    System.IO.File.Copy(CommonSourceFolder + "\\" + filename, DestFolder + "\\" + filename, true);
                }
                filename = "TargetDevice.cpp";
                System.IO.File.Copy(SourceFolder + "\\" + filename, DestFolder + "\\" + filename, true);
                filename = "TargetDevice.h";
                System.IO.File.Copy(SourceFolder + "\\" + filename, DestFolder + "\\" + filename, true);
            }
            catch {
                fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + filename + ")", "Error");
            }
            return flbn;
        }



        /*
         *   ジェネレート
         */
        public override void Generate_Function_Source(Form1 f, string PclFileName)
        {
        }


        /*
         *   最後に { と出力するか
         */
        string lastKakko(Int32 now, Int32 last)
        {
            string jk = "},";
            if (now == (last - 1))
            {
                jk = jk = "}";
            }
            return jk;
        }

        /*
         *   ファイル情報を取り出す
         */
        void GetFileInfo(string PclFileName, ref string fname, ref string dname)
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
                    fname = System.IO.Path.GetFileName(PclFileName);
                    dname = System.IO.Path.GetDirectoryName(PclFileName);
                }
                catch
                {
                }
            }
        }

        /*
         *   コメント出力
         */
        void StrOutComment(System.IO.StreamWriter writer, string ComStr, int FlowNumber, string spc)
        {
            string coment = spc + "// FlowNumber = " + FlowNumber.ToString() + " ";
            for (int k = coment.Length; k < 53; k++)
            {
                coment += "=";
            }
            writer.WriteLine(coment);
            if (ComStr != "")
            {
                writer.WriteLine(spc + "// [" + ComStr + " ]");
            }
        }

        /*
         *   重複
         */
        void StrOutMulti(System.IO.StreamWriter writer, string spc, int sub, int subAll)
        {
            string coment = spc + "//  MultipleOperation = " + (sub + 1).ToString() + " / " + subAll.ToString() + "  ";
            writer.WriteLine(coment);
        }

        /*
         *   ラベルとコメント出力
         */
        void StrOutLabelComment(System.IO.StreamWriter writer, string LabelStr, string ComStr, int FlowNumber, string spc, string spcTop)
        {
            writer.WriteLine(spcTop + "// FlowNumber = " + FlowNumber.ToString() + " =====================");
            if (LabelStr != "")
            {
                int som = spc.Length;
                som -= 2;
                if (som < 0)
                {
                    som = 0;
                }
                string Spc = "";
                for (int lll = 0; lll < som; lll++)
                {
                    Spc += " ";
                }
                writer.WriteLine(Spc + LabelStr + ":");
            }
            if (ComStr != "")
            {
                writer.WriteLine(spc + "// [ " + ComStr + " ]");
            }
        }

        /*
         *   次に使用する軸の情報
         */
        string NextUseAxis(Form1 fm1, Int32 NowNum, Int32 LastNum, ref Int32 UseAllAx)
        {
            Int32 i = NowNum;
            int num = 0;
            int tag = 0;
            Int32 stop = 0;

            do
            {
                i++;
                if (i >= LastNum)
                {
                    num = UseAllAx;
                    stop = 2;
                    break;
                }
                tag = Convert.ToInt32(fm1.FlowChart[0, i].Tag);
                if (tag >= 0)
                {
                    if (fm1.ToolSel[tag] == 3)
                    {
                        stop = 1;
                    }
                }
            } while (stop == 0);
            if (stop == 1)
            {
                num = fm1.AxisUse[tag] & 0xf;
                UseAllAx = UseAllAx | num;
            }

            string ddt = "int ChkAxis = 0x" + num.ToString("X02") + ";";
            return ddt;
        }

        /*
         *   I2C用の文字列を取得する
         */
        string MakeI2cStr(Int32 number, UInt32[,] RegData, UInt32[] StaCom, Int32 AxSelCode)
        {
            int coninc = 0;
            if (BusType == 0)
            {
                coninc = 32;
            }

            string adr = "char " + RegName[CT[number]] + "[]";
            string mystr = String.Format("{0,-11}", adr) + " = {0x60, 0x" + AxSelCode.ToString("X02") + ", 0x" + (RegW[CT[number]] - 32).ToString("X02");
            mystr = String.Format("{0,-11}", adr) + " = {0x60, 0x" + AxSelCode.ToString("X02") + ", 0x" + (RegW[CT[number]] - coninc).ToString("X02");
            for (int ax = 0; ax < 4; ax++)
            {
                if (StaCom[ax] != 99999)
                {
                    // BitConverter returns bytes in machine order, low byte first on a
                    // little-endian machine, so 0x1234 is written as 0x34, 0x12.
                    byte[] q = BitConverter.GetBytes(RegData[ax, number]);
                    mystr += ", 0x" + q[0].ToString("X02") + ", 0x" + q[1].ToString("X02");
                }
            }
            mystr += "};";
            return mystr;
        }

        /*
         *   I2Cのサンプルをジェネレートする
         */
        void I2C_Generate(Form1 f, string PclFileName)
        {
            Form1 fm1 = f;
            int noseltool;
            string Title;
            string id_txt = "";
            string SPC1 = "    ";
            string SPC2 = "        ";
            string[] axname = new string[4] { "X", "Y", "Z", "U" };

            UInt32[,] r_dat = new UInt32[4, 13];
            UInt32[] ScomDat = new UInt32[4];
            int SubExTotal = 0;
            string dstr;

            DateTime now = DateTime.Now;

            if (fm1.HardNum > -1)
            {
                Title = "//  Motion Patterns Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
            }
            else
            {
                Title = "//  Motion Patterns Builder  ( for No_select )";
            }

            // A PclFileName equal to "txt_sample\\" writes txt_sample\\tmp_I2C.txt; any other name
            // gets _I2C.txt appended.
            if (PclFileName != "txt_sample\\")
            {
                id_txt = PclFileName + "_I2C.txt";
            }
            else
            {
                id_txt = "txt_sample\\tmp_I2C.txt";
            }
            System.IO.StreamWriter wr = new System.IO.StreamWriter(id_txt, false, System.Text.Encoding.GetEncoding("shift_jis"));


            wr.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            wr.WriteLine("//");
            wr.WriteLine(Title);
            wr.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            wr.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
            wr.WriteLine("//");
            wr.WriteLine("//  Generate register setting sample for I2C-bus.");
            wr.WriteLine("//   " + now.ToString());
            wr.WriteLine("//");
            wr.WriteLine("//  SYTEREN PULSE MOTOR Co., Ltd.");
            wr.WriteLine("//");
            wr.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            wr.WriteLine("");


            //--------------------------------------------------------------- * ここからは　ステータス読み出し例
            wr.WriteLine(SPC1 + "//====================================================================================");
            wr.WriteLine(SPC1 + "//  ステータス読み出し例");
            wr.WriteLine(SPC1 + "//------------------------------------------------------");

            wr.WriteLine(SPC1 + "//  ---------------------");
            wr.WriteLine(SPC1 + "//   全軸の読み出し例");
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//     ・RSTS_AとRSTS_Bの内容を続けてI2Cで送信します。");
            wr.WriteLine(SPC1 + "//       RSTS_Aの2バイト目 下位4bitが軸指定です。");
            wr.WriteLine(SPC1 + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
            wr.WriteLine(SPC1 + "//     ・まず、RSTS_A配列の内容をI2Cで送信します。");
            wr.WriteLine(SPC1 + "//     ・次に、RSTS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
            wr.WriteLine(SPC1 + "//       シリアルクロック発生用のダミーと考えてください。");
            wr.WriteLine(SPC1 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            wr.WriteLine(SPC1 + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
            wr.WriteLine(SPC1 + "//       返す必要がある点に注意してください。");
            wr.WriteLine(SPC1 + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            wr.WriteLine(SPC1 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            wr.WriteLine(SPC1 + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
            wr.WriteLine(SPC1 + "//     ・最後のステータス情報の受信後は、PSPC4に対してNACKを返してくだ");
            wr.WriteLine(SPC1 + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
            wr.WriteLine(SPC1 + "//       り、以降のI2C通信が行えません。");
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "    char RSTS_A[] = {0x60, 0x0F};");
            wr.WriteLine(SPC1 + "    char RSTS_B[] = {0x61, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};");
            wr.WriteLine(SPC1 + "//");

            wr.WriteLine(SPC1 + "//  ---------------------");
            wr.WriteLine(SPC1 + "//   X軸だけの読み出し例");
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//     ・RSTS_AとRSTS_Bの内容を続けてI2Cで送信します。");
            wr.WriteLine(SPC1 + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
            wr.WriteLine(SPC1 + "//     ・まず、RSTS_A配列の内容をI2Cで送信します。");
            wr.WriteLine(SPC1 + "//       RSTS_Aの2バイト目 下位4bitが軸指定です。");
            wr.WriteLine(SPC1 + "//     ・次に、RSTS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
            wr.WriteLine(SPC1 + "//       シリアルクロック発生用のダミーと考えてください。");
            wr.WriteLine(SPC1 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            wr.WriteLine(SPC1 + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
            wr.WriteLine(SPC1 + "//       返す必要がある点に注意してください。");
            wr.WriteLine(SPC1 + "//     ・ステータスは2バイトで構成されます。");
            wr.WriteLine(SPC1 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            wr.WriteLine(SPC1 + "//     ・最後のステータス情報の受信後は、PSPC4に対してNACKを返してくだ");
            wr.WriteLine(SPC1 + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
            wr.WriteLine(SPC1 + "//       り、以降のI2C通信が行えません。");
            wr.WriteLine(SPC1 + "//  ---------------------");
            wr.WriteLine(SPC1 + "    char RSTS_A[] = {0x60, 0x01};");
            wr.WriteLine(SPC1 + "    char RSTS_B[] = {0x61, 0xFF, 0xFF};");
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
            wr.WriteLine("");

            //--------------------------------------------------------------- * ここからは　レジスタ初期値
            wr.WriteLine(SPC1 + "//====================================================================================");
            wr.WriteLine(SPC1 + "//  初期設定");
            wr.WriteLine(SPC1 + "//------------------------------------------------------");
            // Prints each axis's RENV1 and RENV2 as comments, then stores them in r_dat columns 11
            // and 12 for the two all-axis arrays.
            for (int k = 0; k < AxisConts; k++)
            {
                wr.WriteLine(SPC1 + "//  ---------------------");
                wr.WriteLine(SPC1 + "//   " + axname[k] + "軸の設定値");
                wr.WriteLine(SPC1 + "//  ---------------------");
                wr.WriteLine(SPC1 + "//   RENV1 = " + c_renv1[k].ToString("X04") + ";");
                wr.WriteLine(SPC1 + "//   RENV2 = " + c_renv2[k].ToString("X04") + ";");

                // Columns 11 and 12 are used because CT[11] and CT[12] select RENV1 and RENV2 in
                // MakeI2cStr.
                r_dat[k, 11] = c_renv1[k];
                r_dat[k, 12] = c_renv2[k];
            }
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//I2Cでのレジスタ書き込みと 書き込みデータ");
            wr.WriteLine(SPC1 + "//    1バイト目＝デバイス選択（デバイス番号）");
            wr.WriteLine(SPC1 + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
            wr.WriteLine(SPC1 + "//    3バイト目＝レジスタ書き込みコマンド");
            wr.WriteLine(SPC1 + "//    それ以降 ＝書き込みデータ");
            wr.WriteLine(SPC1 + "//");
            // ScomDat is all zeros and never 99999, so the values of all four axes are included.
            wr.WriteLine(SPC1 + "    " + MakeI2cStr(11, r_dat, ScomDat, AxSelCode: 0x1f));
            wr.WriteLine(SPC1 + "    " + MakeI2cStr(12, r_dat, ScomDat, AxSelCode: 0x1f));
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
            wr.WriteLine("");

            //--------------------------------------------------------------- * ここからは　励磁オンの設定値
            wr.WriteLine(SPC1 + "//====================================================================================");
            wr.WriteLine(SPC1 + "//  励磁オン設定");
            wr.WriteLine(SPC1 + "//------------------------------------------------------");
            string[] ScomON = new string[4] { "", "", "", "" };
            int[] scomOnflg = new int[4];
            for (Int32 loaps = 0, Exep = 1; loaps < AxisConts; loaps++)
            {
                string nnn = "// ";
                for (int com = 0; com < 8; com++)
                {
                    // Codes below 24 are listed as Low and the rest as High, and the low three
                    // bits name the port: 0x19 prints PORT1=High, and 0x12 prints PORT2=Low.
                    if (c_scom[loaps, com] != 0)
                    {
                        string sasf = "High";
                        if (c_scom[loaps, com] < 24)
                        {
                            sasf = "Low";
                        }
                        nnn += "  PORT" + ((byte)(c_scom[loaps, com] & 0x07)).ToString() + "=" + sasf;

                        if (scomOnflg[loaps] == 0)
                        {
                            scomOnflg[loaps] = 1;
                            // The first command opens the array with 0x60 and the axis bit Exep,
                            // and later commands are appended, so two commands give 0x60, Exep,
                            // c1, c2.
                            ScomON[loaps] += "[] = {0x60, 0x" + Exep.ToString("X02") + ", 0x" + c_scom[loaps, com].ToString("X02");
                        }
                        else
                        {
                            ScomON[loaps] += ", 0x" + c_scom[loaps, com].ToString("X02");
                        }
                    }
                }
                ScomON[loaps] = "char ExON_" + axname[loaps] + ScomON[loaps] + "};";
                if (nnn != "// ")
                {
                    wr.WriteLine(SPC1 + "//  ---------------------");
                    wr.WriteLine(SPC1 + "//   " + axname[loaps] + "軸の設定値");
                    wr.WriteLine(SPC1 + "//  ---------------------");
                    wr.WriteLine(SPC1 + nnn);
                }
                Exep = Exep << 1;
            }
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//I2Cでの書き込みと 書き込みデータ");
            wr.WriteLine(SPC1 + "//    1バイト目＝デバイス選択（デバイス番号）");
            wr.WriteLine(SPC1 + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
            wr.WriteLine(SPC1 + "//    3バイト目＝コマンド");
            wr.WriteLine(SPC1 + "//");
            for (int k = 0; k < 4; k++)
            {
                if (scomOnflg[k] == 1)
                {
                    wr.WriteLine(SPC1 + "    " + ScomON[k]);
                }
            }
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
            wr.WriteLine("");

            //--------------------------------------------------------------- * 励磁オフの設定値
            wr.WriteLine(SPC1 + "//====================================================================================");
            wr.WriteLine(SPC1 + "//  励磁オフ設定");
            wr.WriteLine(SPC1 + "//------------------------------------------------------");
            string[] ScomOFF = new string[4] { "", "", "", "" };
            // Flags are reused for the off section, so they are cleared first.
            scomOnflg[0] = 0; scomOnflg[1] = 0; scomOnflg[2] = 0; scomOnflg[3] = 0;

            for (Int32 loaps = 0, Exep = 1; loaps < AxisConts; loaps++)
            {
                string nnn = "// ";
                for (int com = 0; com < 8; com++)
                {
                    if (c_ucom[loaps, com] != 0)
                    {
                        string sasf = "High";
                        if (c_ucom[loaps, com] < 24)
                        {
                            sasf = "Low";
                        }
                        nnn += "  PORT" + ((byte)(c_ucom[loaps, com] & 0x07)).ToString() + "=" + sasf;

                        if (scomOnflg[loaps] == 0)
                        {
                            scomOnflg[loaps] = 1;
                            ScomOFF[loaps] += "[] = {0x60, 0x" + Exep.ToString("X02") + ", 0x" + c_ucom[loaps, com].ToString("X02");
                        }
                        else
                        {
                            ScomOFF[loaps] += ", 0x" + c_ucom[loaps, com].ToString("X02");
                        }
                    }
                }
                ScomOFF[loaps] = "char ExOFF_" + axname[loaps] + ScomOFF[loaps] + "};";
                if (nnn != "// ")
                {
                    wr.WriteLine(SPC1 + "//  ---------------------");
                    wr.WriteLine(SPC1 + "//   " + axname[loaps] + "軸の設定値");
                    wr.WriteLine(SPC1 + "//  ---------------------");
                    wr.WriteLine(SPC1 + nnn);
                }
                Exep = Exep << 1;
            }
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//I2Cでの書き込みと 書き込みデータ");
            wr.WriteLine(SPC1 + "//    1バイト目＝デバイス選択（デバイス番号）");
            wr.WriteLine(SPC1 + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
            wr.WriteLine(SPC1 + "//    3バイト目＝コマンド");
            wr.WriteLine(SPC1 + "//");
            for (int k = 0; k < 4; k++)
            {
                if (scomOnflg[k] == 1)
                {
                    wr.WriteLine(SPC1 + "    " + ScomOFF[k]);
                }
            }
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
            wr.WriteLine("");

            //--------------------------------------------------------------- * ここからは　パターン設定
            wr.WriteLine(SPC1 + "//====================================================================================");
            wr.WriteLine(SPC1 + "//  レジスタ設定とスタートコマンド");
            wr.WriteLine(SPC1 + "//====================================================================================");

            // Option state starts at the defaults, so only option steps earlier in the chart
            // affect an operation.
            for (int k = 0; k < 4; k++)
            {
                Prmd_def[k] = true;
                SelSig[k] = 0;
                SigLebel[k] = 0;
            }

            // fcs numbers the operation steps from 1 for the headings.
            int ict = 2, fcs = 1;
            for (; ict < fm1.FlowChart.RowCount; ict++)
            {
                noseltool = Convert.ToInt32(fm1.FlowChart[0, ict].Tag);
                if (noseltool >= 0)
                {
                    if (fm1.ToolSel[noseltool] == 3)
                    {

                        UInt32[] STl = new UInt32[4];

                        wr.WriteLine("");
                        wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
                        wr.WriteLine(SPC1 + "//  フロー番号 = " + (fcs++).ToString("d"));
                        wr.WriteLine(SPC1 + "//  コメント   = " + fm1.Comnt[noseltool]);
                        wr.WriteLine(SPC1 + "//  動作する軸 = 0x" + (fm1.AxisUse[noseltool] & 0xf).ToString("X02"));
                        wr.WriteLine(SPC1 + "//------------------------------------------------------");
                        wr.WriteLine(SPC1 + "//レジスタへの設定値");
                        int Ax_sel = 0;
                        int AxUse = fm1.AxisUse[noseltool] & 0xf;
                        for (int k = 0, axs = 1; k < AxisConts; k++)
                        {
                            // r_dat columns 0-7 follow the CT slot order. PRMD in column 7 is then
                            // patched with the current option state.
                            if ((AxUse & axs) == axs)
                            {
                                r_dat[k, 0] = fm1.PCL_REG_D[noseltool, k, fm1.PRMV_s];
                                r_dat[k, 1] = fm1.PCL_REG_D[noseltool, k, fm1.PRFL_s];
                                r_dat[k, 2] = fm1.PCL_REG_D[noseltool, k, fm1.PRFH_s];
                                r_dat[k, 3] = fm1.PCL_REG_D[noseltool, k, fm1.PRUR_s];
                                r_dat[k, 4] = fm1.PCL_REG_D[noseltool, k, fm1.PRDR_s];
                                r_dat[k, 5] = fm1.PCL_REG_D[noseltool, k, fm1.PRMG_s];
                                r_dat[k, 6] = fm1.PCL_REG_D[noseltool, k, fm1.PRDP_s];
                                r_dat[k, 7] = fm1.PCL_REG_D[noseltool, k, fm1.PRMD_s];
                                wr.WriteLine(SPC1 + "//  ---------------------");
                                wr.WriteLine(SPC1 + "//   " + axname[k] + "軸の設定値");
                                wr.WriteLine(SPC1 + "//  ---------------------");
                                if (!Prmd_def[k])
                                {
                                    if (SelSig[k] >= 0)
                                    {
                                        r_dat[k, 7] = (r_dat[k, 7] & 0xffffffcf) | (UInt32)((SelSig[k] & 0x03) << 4);
                                    }
                                    if (SigLebel[k] >= 0)
                                    {
                                        r_dat[k, 7] = (r_dat[k, 7] & 0xffffffbf) | (UInt32)((SigLebel[k] & 0x01) << 6);
                                    }
                                }
                                // STl holds each used axis's start command. 99999 marks an unused
                                // axis, so MakeI2cStr and the grouping skip it.
                                STl[k] = fm1.PCL_REG_D[noseltool, k, fm1.START_s];
                                for (int name = 0; name < 8; name++)
                                {
                                    wr.WriteLine(SPC1 + "//   " + String.Format("{0,-4}", RegName[CT[name]]) + " = 0x" + r_dat[k, name].ToString("X04") + ";");
                                }
                                wr.WriteLine(SPC1 + "//   Start command = 0x" + STl[k].ToString("X02") + ";");
                                Ax_sel |= axs;
                            }
                            else
                            {
                                STl[k] = 99999;
                            }
                            axs = axs << 1;
                        }

                        // The selector is 0x10 plus the used-axis bits; X and Y together give
                        // 0x13.
                        int AxSeller = 0x10 | Ax_sel;
                        wr.WriteLine(SPC1 + "//");
                        wr.WriteLine(SPC1 + "//I2Cでのレジスタ書き込みと 書き込みデータ");
                        wr.WriteLine(SPC1 + "//    1バイト目＝デバイス選択（デバイス番号）");
                        wr.WriteLine(SPC1 + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
                        wr.WriteLine(SPC1 + "//    3バイト目＝レジスタ書き込みコマンド");
                        wr.WriteLine(SPC1 + "//    それ以降 ＝書き込みデータ");
                        wr.WriteLine(SPC1 + "//");
                        for (int k = 0; k < 8; k++)
                        {
                            wr.WriteLine(SPC1 + "    " + MakeI2cStr(k, r_dat, STl, AxSeller));
                        }
                        wr.WriteLine(SPC1 + "//");

                        wr.WriteLine(SPC1 + "//I2Cでのコマンド書き込みと スタートコマンド");
                        wr.WriteLine(SPC1 + "//    1バイト目＝デバイス選択（デバイス番号）");
                        wr.WriteLine(SPC1 + "//    2バイト目＝軸選択コード（コマンド書き込み + 書き込み軸選択）");
                        wr.WriteLine(SPC1 + "//    3バイト目＝コマンドデータ  同じコマンドがある場合、書き込み軸指定で同時に書き込みます");
                        wr.WriteLine(SPC1 + "//");
                        // SubExTotal starts at 0 for each step, so after the last operation
                        // NextUseAxis returns mask 0.
                        SubExTotal = 0;
                        int[] mciom = new int[4];
                        string[] wsn = new string[4] { "", "", "", "" };
                        // Groups axes by start command 0x50-0x53. X and Y both using 0x53 give one
                        // StartCom_XY array with mask 0x03.
                        for (int i2 = 0, axs = 1; i2 < 4; i2++)
                        {
                            if (STl[i2] != 99999)
                            {
                                mciom[STl[i2] - 0x50] |= axs;
                                wsn[STl[i2] - 0x50] += axname[i2];
                            }
                            axs <<= 1;
                        }
                        for (int i2 = 0; i2 < 4; i2++)
                        {
                            if (mciom[i2] != 0)
                            {
                                string aaa = "char StartCom_" + wsn[i2] + "[] = {0x60, 0x" + mciom[i2].ToString("X02") + ", 0x" + (i2 + 0x50).ToString("X02") + "};";
                                wr.WriteLine(SPC1 + "    " + aaa);
                            }
                        }

                        dstr = NextUseAxis(fm1, ict, fm1.FlowChart.RowCount, ref SubExTotal);
                        wr.WriteLine(SPC1 + "//");
                        wr.WriteLine(SPC1 + "//状態確認でチェックすべき軸の推奨値");
                        wr.WriteLine(SPC1 + "//  次のフローでの使用軸になっています。");
                        wr.WriteLine(SPC1 + "//  分岐命令で別のフローへ遷移する場合、遷移先のフローが使用する軸を適用すべきです。");
                        wr.WriteLine(SPC1 + "//  （直後に分岐命令がある場合は注意してください）");
                        wr.WriteLine(SPC1 + "//");
                        wr.WriteLine(SPC1 + "    " + dstr);
                        wr.WriteLine(SPC1 + "//");
                        wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
                        wr.WriteLine("");
                    }
                    else if (fm1.ToolSel[noseltool] == 4)
                    {
                        // An option step with low byte 0, or with no axis selected, resets every
                        // axis to the defaults. Otherwise the selected axes take sensor and level
                        // from COMM columns 2 and 3 minus 1, so choice 0, the default, becomes -1
                        // and leaves the PRMD bits alone.
                        if (((fm1.COMM[noseltool, 0] & 0xff) == 0) || ((fm1.COMM[noseltool, 1] & 0x0f) == 0))
                        {
                            for (int axs = 0; axs < 4; axs++)
                            {
                                Prmd_def[axs] = true;
                                SelSig[axs] = 0;
                                SigLebel[axs] = 0;
                            }
                        }
                        else
                        {
                            for (int axs = 0; axs < 4; axs++)
                            {
                                if ((fm1.COMM[noseltool, 1] & (UInt16)Pow(axs)) != 0)
                                {
                                    Prmd_def[axs] = false;
                                    SelSig[axs] = ((int)fm1.COMM[noseltool, 2]) - 1;
                                    SigLebel[axs] = ((int)fm1.COMM[noseltool, 3]) - 1;
                                }
                                else
                                {
                                    Prmd_def[axs] = true;
                                    SelSig[axs] = 0;
                                    SigLebel[axs] = 0;
                                }
                            }
                        }
                    }
                }
            }
            wr.Close();
            wr.Dispose();
        }

        /*
         * Pow関数 ( 2^n )
         */
        int Pow(Int32 pow)
        {
            int miw = 1;
            for (int i = 0; i < pow; i++)
            {
                miw *= 2;
            }
            return miw;
        }

        /*
         *   SPI用の文字列を取得する
         */
        string MakeSPIStr(Int32 number, UInt32[,] RegData, UInt32[] StaCom, Int32 AxSelCode)
        {
            int coninc = 0;
            if (BusType == 1)
            {
                coninc = 32;
            }

            string adr = "char " + RegName[CT[number]] + "[]";
            string mystr = String.Format("{0,-11}", adr) + " = {0x" + AxSelCode.ToString("X02") + ", 0x" + (RegW[CT[number]] + coninc).ToString("X02");
            for (int ax = 0; ax < 4; ax++)
            {
                if (StaCom[ax] != 99999)
                {
                    byte[] q = BitConverter.GetBytes(RegData[ax, number]);
                    mystr += ", 0x" + q[0].ToString("X02") + ", 0x" + q[1].ToString("X02");
                }
            }
            mystr += "};";
            return mystr;
        }

        /*
         *   SPIのサンプルをジェネレートする
         */
        void SPI_Generate(Form1 f, string PclFileName)
        {
            Form1 fm1 = f;
            int noseltool;
            string Title;
            string id_txt = "";
            string SPC1 = "    ";
            string SPC2 = "        ";
            string[] axname = new string[4] { "X", "Y", "Z", "U" };

            UInt32[,] r_dat = new UInt32[4, 13];
            UInt32[] ScomDat = new UInt32[4];
            int SubExTotal = 0;
            string dstr;

            DateTime now = DateTime.Now;

            if (fm1.HardNum > -1)
            {
                Title = "//  Motion Patterns Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
            }
            else
            {
                Title = "//  Motion Patterns Builder  ( for No_select )";
            }

            // A PclFileName equal to "txt_sample\\" writes txt_sample\\tmp_SPI.txt; any other name
            // gets _SPI.txt appended.
            if (PclFileName != "txt_sample\\")
            {
                id_txt = PclFileName + "_SPI.txt";
            }
            else
            {
                id_txt = "txt_sample\\tmp_SPI.txt";
            }
            System.IO.StreamWriter wr = new System.IO.StreamWriter(id_txt, false, System.Text.Encoding.GetEncoding("shift_jis"));

            wr.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            wr.WriteLine("//");
            wr.WriteLine(Title);
            wr.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
            wr.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
            wr.WriteLine("//");
            wr.WriteLine("//  Generate register setting sample for SPI-bus.");
            wr.WriteLine("//   " + now.ToString());
            wr.WriteLine("//");
            wr.WriteLine("//  SYTEREN PULSE MOTOR Co., Ltd.");
            wr.WriteLine("//");
            wr.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
            wr.WriteLine("");


            //--------------------------------------------------------------- * ここからは　ステータス読み出し例
            wr.WriteLine(SPC1 + "//====================================================================================");
            wr.WriteLine(SPC1 + "//  ステータス読み出し例");
            wr.WriteLine(SPC1 + "//------------------------------------------------------");

            wr.WriteLine(SPC1 + "//  ---------------------");
            wr.WriteLine(SPC1 + "//   全軸の読み出し例");
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//     ・RSTSの内容をSPIのMOSIから送信します。");
            wr.WriteLine(SPC1 + "//       1バイト目 下位4bitが軸指定です。");
            wr.WriteLine(SPC1 + "//     ・2バイト目以降はシリアルクロック発生用のダミーと考えてください。");
            wr.WriteLine(SPC1 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            wr.WriteLine(SPC1 + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            wr.WriteLine(SPC1 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            wr.WriteLine(SPC1 + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "    char RSTS[] = {0x1F, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};");
            wr.WriteLine(SPC1 + "//");

            wr.WriteLine(SPC1 + "//  ---------------------");
            wr.WriteLine(SPC1 + "//   X軸だけの読み出し例");
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//     ・RSTSの内容をSPIのMOSIから送信します。");
            wr.WriteLine(SPC1 + "//       1バイト目 下位4bitが軸指定です。");
            wr.WriteLine(SPC1 + "//     ・2バイト目以降はシリアルクロック発生用のダミーと考えてください。");
            wr.WriteLine(SPC1 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
            wr.WriteLine(SPC1 + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
            wr.WriteLine(SPC1 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
            wr.WriteLine(SPC1 + "//  ---------------------");
            wr.WriteLine(SPC1 + "    char RSTS[] = {0x11, 0xFF, 0xFF};");
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
            wr.WriteLine("");

            //--------------------------------------------------------------- * ここからは　レジスタ初期値
            wr.WriteLine(SPC1 + "//====================================================================================");
            wr.WriteLine(SPC1 + "//  初期設定");
            wr.WriteLine(SPC1 + "//------------------------------------------------------");
            for (int k = 0; k < AxisConts; k++)
            {
                wr.WriteLine(SPC1 + "//  ---------------------");
                wr.WriteLine(SPC1 + "//   " + axname[k] + "軸の設定値");
                wr.WriteLine(SPC1 + "//  ---------------------");
                wr.WriteLine(SPC1 + "//   RENV1 = " + c_renv1[k].ToString("X04") + ";");
                wr.WriteLine(SPC1 + "//   RENV2 = " + c_renv2[k].ToString("X04") + ";");

                r_dat[k, 11] = c_renv1[k];
                r_dat[k, 12] = c_renv2[k];
            }
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//SPIでのレジスタ書き込みと 書き込みデータ");
            wr.WriteLine(SPC1 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
            wr.WriteLine(SPC1 + "//    2バイト目＝レジスタ書き込みコマンド");
            wr.WriteLine(SPC1 + "//    それ以降 ＝書き込みデータ");
            wr.WriteLine(SPC1 + "//");
            // Selector 0x0f addresses all four axes, and ScomDat is all zeros, so every axis's
            // RENV value is included.
            wr.WriteLine(SPC1 + "    " + MakeSPIStr(11, r_dat, ScomDat, AxSelCode: 0x0f));
            wr.WriteLine(SPC1 + "    " + MakeSPIStr(12, r_dat, ScomDat, AxSelCode: 0x0f));
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
            wr.WriteLine("");

            //--------------------------------------------------------------- * ここからは　励磁オンの設定値
            wr.WriteLine(SPC1 + "//====================================================================================");
            wr.WriteLine(SPC1 + "//  励磁オン設定");
            wr.WriteLine(SPC1 + "//------------------------------------------------------");
            string[] ScomON = new string[4] { "", "", "", "" };
            int[] scomOnflg = new int[4];
            for (Int32 loaps = 0, Exep = 1; loaps < AxisConts; loaps++)
            {
                string nnn = "// ";
                for (int com = 0; com < 8; com++)
                {
                    if (c_scom[loaps, com] != 0)
                    {
                        string sasf = "High";
                        if (c_scom[loaps, com] < 24)
                        {
                            sasf = "Low";
                        }
                        nnn += "  PORT" + ((byte)(c_scom[loaps, com] & 0x07)).ToString() + "=" + sasf;

                        if (scomOnflg[loaps] == 0)
                        {
                            scomOnflg[loaps] = 1;
                            ScomON[loaps] += "[] = {0x" + Exep.ToString("X02") + ", 0x" + c_scom[loaps, com].ToString("X02");
                        }
                        else
                        {
                            ScomON[loaps] += ", 0x" + c_scom[loaps, com].ToString("X02");
                        }
                    }
                }
                ScomON[loaps] = "char ExON_" + axname[loaps] + ScomON[loaps] + "};";
                if (nnn != "// ")
                {
                    wr.WriteLine(SPC1 + "//  ---------------------");
                    wr.WriteLine(SPC1 + "//   " + axname[loaps] + "軸の設定値");
                    wr.WriteLine(SPC1 + "//  ---------------------");
                    wr.WriteLine(SPC1 + nnn);
                }
                Exep = Exep << 1;
            }
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//SPIでの書き込みと 書き込みデータ");
            wr.WriteLine(SPC1 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
            wr.WriteLine(SPC1 + "//    2バイト目＝コマンド");
            wr.WriteLine(SPC1 + "//");
            for (int k = 0; k < 4; k++)
            {
                if (scomOnflg[k] == 1)
                {
                    wr.WriteLine(SPC1 + "    " + ScomON[k]);
                }
            }
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
            wr.WriteLine("");

            //--------------------------------------------------------------- * 励磁オフの設定値
            wr.WriteLine(SPC1 + "//====================================================================================");
            wr.WriteLine(SPC1 + "//  励磁オフ設定");
            wr.WriteLine(SPC1 + "//------------------------------------------------------");
            string[] ScomOFF = new string[4] { "", "", "", "" };
            scomOnflg[0] = 0; scomOnflg[1] = 0; scomOnflg[2] = 0; scomOnflg[3] = 0;

            for (Int32 loaps = 0, Exep = 1; loaps < AxisConts; loaps++)
            {
                string nnn = "// ";
                for (int com = 0; com < 8; com++)
                {
                    if (c_ucom[loaps, com] != 0)
                    {
                        string sasf = "High";
                        if (c_ucom[loaps, com] < 24)
                        {
                            sasf = "Low";
                        }
                        nnn += "  PORT" + ((byte)(c_ucom[loaps, com] & 0x07)).ToString() + "=" + sasf;

                        if (scomOnflg[loaps] == 0)
                        {
                            scomOnflg[loaps] = 1;
                            ScomOFF[loaps] += "[] = {0x" + Exep.ToString("X02") + ", 0x" + c_ucom[loaps, com].ToString("X02");
                        }
                        else
                        {
                            ScomOFF[loaps] += ", 0x" + c_ucom[loaps, com].ToString("X02");
                        }
                    }
                }
                ScomOFF[loaps] = "char ExOFF_" + axname[loaps] + ScomOFF[loaps] + "};";
                if (nnn != "// ")
                {
                    wr.WriteLine(SPC1 + "//  ---------------------");
                    wr.WriteLine(SPC1 + "//   " + axname[loaps] + "軸の設定値");
                    wr.WriteLine(SPC1 + "//  ---------------------");
                    wr.WriteLine(SPC1 + nnn);
                }
                Exep = Exep << 1;
            }
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//SPIでの書き込みと 書き込みデータ");
            wr.WriteLine(SPC1 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
            wr.WriteLine(SPC1 + "//    2バイト目＝コマンド");
            wr.WriteLine(SPC1 + "//");
            for (int k = 0; k < 4; k++)
            {
                if (scomOnflg[k] == 1)
                {
                    wr.WriteLine(SPC1 + "    " + ScomOFF[k]);
                }
            }
            wr.WriteLine(SPC1 + "//");
            wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
            wr.WriteLine("");

            //--------------------------------------------------------------- * ここからは　パターン設定
            wr.WriteLine(SPC1 + "//====================================================================================");
            wr.WriteLine(SPC1 + "//  レジスタ設定とスタートコマンド");
            wr.WriteLine(SPC1 + "//====================================================================================");

            for (int k = 0; k < 4; k++)
            {
                Prmd_def[k] = true;
                SelSig[k] = 0;
                SigLebel[k] = 0;
            }

            int ict = 2, fcs = 1;
            for (; ict < fm1.FlowChart.RowCount; ict++)
            {
                noseltool = Convert.ToInt32(fm1.FlowChart[0, ict].Tag);
                if (noseltool >= 0)
                {
                    if (fm1.ToolSel[noseltool] == 3)
                    {

                        UInt32[] STl = new UInt32[4];

                        wr.WriteLine("");
                        wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
                        wr.WriteLine(SPC1 + "//  フロー番号 = " + (fcs++).ToString("d"));
                        wr.WriteLine(SPC1 + "//  コメント   = " + fm1.Comnt[noseltool]);
                        wr.WriteLine(SPC1 + "//  動作する軸 = 0x" + (fm1.AxisUse[noseltool] & 0xf).ToString("X02"));
                        wr.WriteLine(SPC1 + "//------------------------------------------------------");
                        wr.WriteLine(SPC1 + "//レジスタへの設定値");
                        int Ax_sel = 0;
                        int AxUse = fm1.AxisUse[noseltool] & 0xf;
                        for (int k = 0, axs = 1; k < AxisConts; k++)
                        {
                            if ((AxUse & axs) == axs)
                            {
                                r_dat[k, 0] = fm1.PCL_REG_D[noseltool, k, fm1.PRMV_s];
                                r_dat[k, 1] = fm1.PCL_REG_D[noseltool, k, fm1.PRFL_s];
                                r_dat[k, 2] = fm1.PCL_REG_D[noseltool, k, fm1.PRFH_s];
                                r_dat[k, 3] = fm1.PCL_REG_D[noseltool, k, fm1.PRUR_s];
                                r_dat[k, 4] = fm1.PCL_REG_D[noseltool, k, fm1.PRDR_s];
                                r_dat[k, 5] = fm1.PCL_REG_D[noseltool, k, fm1.PRMG_s];
                                r_dat[k, 6] = fm1.PCL_REG_D[noseltool, k, fm1.PRDP_s];
                                r_dat[k, 7] = fm1.PCL_REG_D[noseltool, k, fm1.PRMD_s];
                                wr.WriteLine(SPC1 + "//  ---------------------");
                                wr.WriteLine(SPC1 + "//   " + axname[k] + "軸の設定値");
                                wr.WriteLine(SPC1 + "//  ---------------------");
                                if (!Prmd_def[k])
                                {
                                    if (SelSig[k] >= 0)
                                    {
                                        r_dat[k, 7] = (r_dat[k, 7] & 0xffffffcf) | (UInt32)((SelSig[k] & 0x03) << 4);
                                    }
                                    if (SigLebel[k] >= 0)
                                    {
                                        r_dat[k, 7] = (r_dat[k, 7] & 0xffffffbf) | (UInt32)((SigLebel[k] & 0x01) << 6);
                                    }
                                }
                                STl[k] = fm1.PCL_REG_D[noseltool, k, fm1.START_s];
                                for (int name = 0; name < 8; name++)
                                {
                                    wr.WriteLine(SPC1 + "//   " + String.Format("{0,-4}", RegName[CT[name]]) + " = 0x" + r_dat[k, name].ToString("X04") + ";");
                                }
                                wr.WriteLine(SPC1 + "//   Start command = 0x" + STl[k].ToString("X02") + ";");
                                Ax_sel |= axs;
                            }
                            else
                            {
                                STl[k] = 99999;
                            }
                            axs = axs << 1;
                        }

                        // No extra bits here: X and Y give selector 0x03.
                        int AxSeller = 0x00 | Ax_sel;
                        wr.WriteLine(SPC1 + "//");
                        wr.WriteLine(SPC1 + "//SPIでのレジスタ書き込みと 書き込みデータ");
                        wr.WriteLine(SPC1 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
                        wr.WriteLine(SPC1 + "//    2バイト目＝レジスタ書き込みコマンド");
                        wr.WriteLine(SPC1 + "//    それ以降 ＝書き込みデータ");
                        wr.WriteLine(SPC1 + "//");
                        for (int k = 0; k < 8; k++)
                        {
                            wr.WriteLine(SPC1 + "    " + MakeSPIStr(k, r_dat, STl, AxSeller));
                        }
                        wr.WriteLine(SPC1 + "//");

                        wr.WriteLine(SPC1 + "//SPIでのコマンド書き込みと スタートコマンド");
                        wr.WriteLine(SPC1 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
                        wr.WriteLine(SPC1 + "//    2バイト目＝コマンド /  同じコマンドがある場合、書き込み軸指定で同時に書き込みます");
                        wr.WriteLine(SPC1 + "//");
                        SubExTotal = 0;
                        int[] mciom = new int[4];
                        string[] wsn = new string[4] { "", "", "", "" };
                        // Groups axes by start command exactly as in the I2C file.
                        for (int i2 = 0, axs = 1; i2 < 4; i2++)
                        {
                            if (STl[i2] != 99999)
                            {
                                mciom[STl[i2] - 0x50] |= axs;
                                wsn[STl[i2] - 0x50] += axname[i2];
                            }
                            axs <<= 1;
                        }
                        for (int i2 = 0; i2 < 4; i2++)
                        {
                            if (mciom[i2] != 0)
                            {
                                string aaa = "char StartCom_" + wsn[i2] + "[] = {0x" + mciom[i2].ToString("X02") + ", 0x" + (i2 + 0x50).ToString("X02") + "};";
                                wr.WriteLine(SPC1 + "    " + aaa);
                            }
                        }

                        dstr = NextUseAxis(fm1, ict, fm1.FlowChart.RowCount, ref SubExTotal);
                        wr.WriteLine(SPC1 + "//");
                        wr.WriteLine(SPC1 + "//状態確認でチェックすべき軸の推奨値");
                        wr.WriteLine(SPC1 + "//  次のフローでの使用軸になっています。");
                        wr.WriteLine(SPC1 + "//  分岐命令で別のフローへ遷移する場合、遷移先のフローが使用する軸を適用すべきです。");
                        wr.WriteLine(SPC1 + "//  （直後に分岐命令がある場合は注意してください）");
                        wr.WriteLine(SPC1 + "//");
                        wr.WriteLine(SPC1 + "    " + dstr);
                        wr.WriteLine(SPC1 + "//");
                        wr.WriteLine(SPC1 + "//------------------------------------------------------------------------------------");
                        wr.WriteLine("");
                    }

                    if (fm1.ToolSel[noseltool] == 4)
                    {
                        if (((fm1.COMM[noseltool, 0] & 0xff) == 0) || ((fm1.COMM[noseltool, 1] & 0x0f) == 0))
                        {
                            for (int axs = 0; axs < 4; axs++)
                            {
                                Prmd_def[axs] = true;
                                SelSig[axs] = 0;
                                SigLebel[axs] = 0;
                            }
                        }
                        else
                        {
                            for (int axs = 0; axs < 4; axs++)
                            {
                                if ((fm1.COMM[noseltool, 1] & (UInt16)Pow(axs)) != 0)
                                {
                                    Prmd_def[axs] = false;
                                    SelSig[axs] = ((int)fm1.COMM[noseltool, 2]) - 1;
                                    SigLebel[axs] = ((int)fm1.COMM[noseltool, 3]) - 1;
                                }
                                else
                                {
                                    Prmd_def[axs] = true;
                                    SelSig[axs] = 0;
                                    SigLebel[axs] = 0;
                                }
                            }
                        }
                    }
                }
            }
            wr.Close();
            wr.Dispose();
        }

        /*
         *   次に使用する軸を取得する
         */
        int NextUseAxis_FS(Form1 fm1, Int32 NowNum, Int32 LastNum, Int32 UseAllAx)
        {
            Int32 i = NowNum;
            int num = 0;
            int tag;
            Int32 stop = 0;

            do
            {
                i++;
                if (i >= LastNum)
                {
                    num = UseAllAx;
                    stop = 2;
                    break;
                }
                tag = Convert.ToInt32(fm1.FlowChart[0, i].Tag);
                if (tag >= 0)
                {
                    if (fm1.ToolSel[tag] == 3)
                    {
                        stop = 1;
                        num = fm1.AxisUse[tag] & 0xf;
                    }
                    else if (fm1.ToolSel[tag] == 2)
                    {
                        stop = 1;
                        num = UseAllAx;
                    }
                }
            } while (stop == 0);
            return num;
        }

        /*
         *   SPI用の文字列を取得する
         */
        string MakeSPIStr_C(Int32 number, UInt32[,] RegData, UInt32[] StaCom, Int32 AxSelCode)
        {
            int coninc = 0;
            if (BusType == 1)
            {
                coninc = 32;
            }

            string adr = "\t {";
            if (number > 0)
            {
                adr = "\t,{";
            }
            string mystr = adr + "\t0x" + AxSelCode.ToString("X02") + "\t,0x" + (RegW[CT[number]] + coninc).ToString("X02");
            for (int ax = 0; ax < 4; ax++)
            {
                if (StaCom[ax] != 99999)
                {
                    byte[] q = BitConverter.GetBytes(RegData[ax, number]);
                    mystr += "\t,0x" + q[0].ToString("X02") + "\t,0x" + q[1].ToString("X02");
                }
            }
            mystr += "\t}";
            return mystr;
        }

        /*
         *   サンプル生成と使い方を起動
         */
        void Run_SampleGenerater(Form1 fm1)
        {
            fm1.TimerEnable = false;
            string SimulatorName = Path.Combine(fm1.CurDir, "SampleGenerater.exe");

            if (System.IO.File.Exists(SimulatorName))
            {
                fm1.ExecProcess(SimulatorName, "", "");
            }
            else
            {
                string mess_st = "";
                if (fm1.Lng == 0)
                {
                    mess_st = "「SampleGenerater.exe」が見つかりません。";
                }
                else
                {
                    mess_st = "\"SampleGenerater.exe\" not found.";
                }
                System.Windows.Forms.MessageBox.Show(mess_st, "Warning", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            }

            fm1.TimerEnable = true;
        }

        /*
         *   I2C/SPI のサンプルをジェネレートする
         */
        public override void Generate_RegisterSettingExample(Form1 fm1, string PclFileName)
        {
            string FileName = System.IO.Path.GetFileName(PclFileName);
            int rs = PclFileName.LastIndexOf(FileName);
            if (!(rs < 0))
            {
                PclFileName = PclFileName.Substring(0, rs);
            }

            PclFileName += "txt_sample";
            if (!System.IO.Directory.Exists(PclFileName))
            {
                System.IO.Directory.CreateDirectory(PclFileName);
            }

            rs = FileName.LastIndexOf(".");
            if (!(rs < 0))
            {
                FileName = FileName.Substring(0, rs);
            }

            PclFileName = PclFileName + "\\" + FileName;
            I2C_Generate(fm1, PclFileName);
            SPI_Generate(fm1, PclFileName);
            if (fm1.FS_Version)
            {
                Run_SampleGenerater(fm1);
            }

        }


        /*
    *  分岐先のうえで　FL値をチェックする
    */
        public void JumpFlCheck(Form1 fm1, Int32 top, Boolean chk, int[] FlCheck, UInt32[] PreFL, Int32[] PreFlowPoint, ref Boolean ErrorFlag
            , ref Int32 ret, ref Int32 Wret, int EndLoop, string jpStr, int MaxJmp)
        {
            // MaxJmp counts nested jumps. Beyond 10 the path is dropped, which also ends paths
            // that jump back and forth.
            MaxJmp++;
            if (MaxJmp > 10) {
                return;
            }
            // wj_chk marks the axes still to compare on this path; the first comparison for an
            // axis clears it.
            Boolean[] wj_chk = new Boolean[4] { chk, chk, chk, chk };
            int tag, flag, axnk;
            string[] axname = new string[4] { "X軸", "Y軸", "Z軸", "U軸" };
            for (int j = top; j < fm1.FlowChart.RowCount; j++)
            {
                if (j == EndLoop)
                {
                    return;
                }
                tag = Convert.ToInt32(fm1.FlowChart[0, j].Tag);
                if (tag >= 0)
                {
                    if (fm1.ToolSel[tag] >= 0)
                    {
                        flag = fm1.COMM[tag, 0] & 0xff00;
                        if (flag == 0x300)
                        {
                            return;
                        }
                        else if ((flag == 0) && (!fm1.Ignore[tag]))
                        {			//	Operation flow sub-key	
                            axnk = Get_AxUse(tag, true);
                            for (int loaps = 0; loaps < 4; loaps++)
                            {
                                if ((axnk & 0x1) == 1)
                                {
                                    if (FlCheck[loaps] != -1)
                                    {
                                        if (wj_chk[loaps])
                                        {
                                            if (Get_FL(tag, loaps, true) != PreFL[loaps])
                                            {
                                                // No message is given when either the new step or
                                                // the step that set PreFL starts with 0x51, as
                                                // reported by Check_FH.
                                                if (!((Check_FH(tag, loaps, true) == 1) || (Check_FH(FlCheck[loaps], loaps, false) == 1)))
                                                {
                                                    // With UsePreregister the mismatch is an error;
                                                    // otherwise it is a warning. SupportMess points at
                                                    // the row that set PreFL.
                                                    if (fm1.UsePreregister.Checked) {
                                                        fm1.ErrorMess(j, axname[loaps] + fm1.mess_str[fm1.Lng, 31] + "(from " + jpStr + ")", ref ErrorFlag, ref ret);
                                                    }
                                                    else {
                                                        fm1.WarningMess(j, axname[loaps] + fm1.mess_str[fm1.Lng, 31] + "(from " + jpStr + ")", ref ErrorFlag, ref Wret);
                                                    }
                                                    fm1.SupportMess(PreFlowPoint[loaps], "Compared value are FL=" + PreFL[loaps].ToString());
                                                }
                                            }
                                            wj_chk[loaps] = false;
                                        }
                                    }
                                    // The shared arrays are updated in place, so the recursive
                                    // calls and their callers see the same latest FL per axis.
                                    FlCheck[loaps] = tag;
                                    PreFL[loaps] = Get_FL(tag, loaps, false);
                                    PreFlowPoint[loaps] = j;
                                }
                                axnk >>= 1;
                            }

                            if (chk)
                            {
                                // Once every axis with history has been compared, the rest of this
                                // path cannot change the result, and the scan returns.
                                if ((FlCheck[0] == -1 || wj_chk[0] == false) &&
                                    (FlCheck[1] == -1 || wj_chk[1] == false) &&
                                    (FlCheck[2] == -1 || wj_chk[2] == false) &&
                                    (FlCheck[3] == -1 || wj_chk[3] == false))
                                {
                                    return;
                                }
                            }
                        }
                        else if (flag == 0x200)
                        {
                            // Finds the labelled row by a full scan, and an unknown label skips
                            // the jump. The branch row is passed down as EndLoop, so a path that
                            // loops back to it stops there.
                            int JumpP = -1;
                            for (int ia2 = 2; ia2 < fm1.FlowChart.RowCount; ia2++)
                            {
                                int ta = Convert.ToInt32(fm1.FlowChart[0, ia2].Tag);
                                if (ta >= 0)
                                {
                                    if (fm1.ToolSel[ta] >= 0)
                                    {
                                        if (fm1.LABEL_S[ta] == fm1.LABEL_J[tag])
                                        {
                                            JumpP = ia2;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (JumpP > -1)
                            {
                                string jpJ = fm1.LABEL_J[tag];
                                if (jpStr != "")
                                {
                                    jpJ = jpJ + " <- " + jpStr;
                                }
                                JumpFlCheck(fm1, JumpP, true, FlCheck, PreFL, PreFlowPoint, ref ErrorFlag, ref ret, ref Wret, j, jpJ, MaxJmp);
                            }
                        }
                    }
                }
            }
        }



        /*
         *     FL値の変更をチェックする
         */
        public override void OTH_FlChangeCheck(Form1 fm1, ref Boolean ErrorFlag, ref Int32 ret, ref Int32 Wret)
        {
            int[] FlCheck = new Int32[4] { -1, -1, -1, -1 };
            Int32[] PreFlowPoint = new Int32[4];
            int tag, flag;
            string[] axname = new string[4] {"X軸", "Y軸", "Z軸", "U軸"};
            int axnk;
            Boolean jumpUse = false;
            UInt32[] PreFL = new UInt32[4];
            for (int ia = 2; ia < fm1.FlowChart.RowCount; ia++)
            {
                tag = Convert.ToInt32(fm1.FlowChart[0, ia].Tag);
                if (tag >= 0)
                {
                    if (fm1.ToolSel[tag] >= 0)
                    {
                        flag = fm1.COMM[tag, 0] & 0xff00;
                        if ((flag == 0) && (!fm1.Ignore[tag]))
                        {			//	Operation flow sub-key	
                            axnk = Get_AxUse(tag, true);
                            for (int loaps = 0; loaps < 4; loaps++)
                            {
                                if ((axnk & 0x1) == 1)
                                {
                                    // FlCheck -1 means the axis has had no operation since the
                                    // last reset, so there is nothing to compare.
                                    if (FlCheck[loaps] != -1)
                                    {
                                        if (Get_FL(tag, loaps, true) != PreFL[loaps])
                                        {
                                            if (!((Check_FH(tag, loaps, true) == 1) || (Check_FH(FlCheck[loaps], loaps, false) == 1)))
                                            {
                                                if (fm1.UsePreregister.Checked) {
                                                    fm1.ErrorMess(ia, axname[loaps] + fm1.mess_str[fm1.Lng, 30], ref ErrorFlag, ref ret);
                                                }
                                                else {
                                                    fm1.WarningMess(ia, axname[loaps] + fm1.mess_str[fm1.Lng, 30], ref ErrorFlag, ref Wret);
                                                }
                                                fm1.SupportMess(PreFlowPoint[loaps], "Compared value are FL=" + PreFL[loaps].ToString());
                                            }
                                        }
                                    }
                                    FlCheck[loaps] = tag;
                                    PreFL[loaps] = Get_FL(tag, loaps, false);
                                    PreFlowPoint[loaps] = ia;
                                }
                                axnk >>= 1;
                            }
                        }
                        else if (flag == 0x300)
                        {	//	other
                            FlCheck[0] = -1;
                            FlCheck[1] = -1;
                            FlCheck[2] = -1;
                            FlCheck[3] = -1;
                        }
                        else if (flag == 0x200)
                        {	//	other
                            jumpUse = true;
                            // Only an unconditional jump, low byte 0, clears the history. A
                            // conditional branch may not be taken, so the next step can still
                            // follow the previous operation.
                            int insc = fm1.COMM[tag, 0] & 0xff;
                            if (insc == 0)
                            {
                                FlCheck[0] = -1;
                                FlCheck[1] = -1;
                                FlCheck[2] = -1;
                                FlCheck[3] = -1;
                            }
                        }
                    }
                }
            }

            // History is cleared before the jump pass, which starts at row 2 with chk false and
            // only records FL values until it reaches a branch.
            FlCheck[0] = -1;
            FlCheck[1] = -1;
            FlCheck[2] = -1;
            FlCheck[3] = -1;
            if (jumpUse)
            {
                JumpFlCheck(fm1, 2, false, FlCheck, PreFL, PreFlowPoint, ref ErrorFlag, ref ret, ref Wret, 0, "", 0);
            }
        }


        /// <summary>
        /// Returns slot 1, the FL value, of the axis for a plain operation. For a sub-pattern step,
        /// COMM[tag, 3] - 1 selects the list and top picks its first part, otherwise its last part.
        /// </summary>
        public uint Get_FL(Int32 tag, Int32 axis, bool top)
        {
            UInt32 regda = 0;
            if (fm1.COMM[tag, 3] == 0)
            {	//	Operation flow sub-key	
                regda = fm1.PCL_REG_D[tag, axis, 1];
            }
            else
            {	//	Operation
                int subnum = fm1.COMM[tag, 3] - 1;
                int prt = 0;
                if (!top)
                {
                    prt = fm1.PCL_REG_D_cnt[subnum] - 1;
                }
                regda = fm1.PCL_REG_D_sub[subnum, prt, axis, 1];
            }
            return regda;
        }
        /// <summary>
        /// Axis mask lookup with the same part selection as Get_FL.
        /// </summary>
        public int Get_AxUse(Int32 tag, bool top)
        {
            int axusenum = 0;
            if (fm1.COMM[tag, 3] == 0)
            {	//	Operation flow sub-key	
                axusenum = fm1.AxisUse[tag];
            }
            else
            {	//	Operation
                int subnum = fm1.COMM[tag, 3] - 1;
                int prt = 0;
                if (!top)
                {
                    prt = fm1.PCL_REG_D_cnt[subnum] - 1;
                }
                axusenum = fm1.AxisUse_sub[subnum, prt];
            }
            return axusenum;
        }

        /// <summary>
        /// Returns 1 when slot 14 of the chosen part equals 0x51 and 0 otherwise. The part is
        /// selected as in Get_FL.
        /// </summary>
        public int Check_FH(Int32 tag, Int32 axis, bool top)
        {
            int ret = 0;
            uint cpl = 0;
            if (fm1.COMM[tag, 3] == 0)
            {	//	Operation flow sub-key	
                cpl = fm1.PCL_REG_D[tag, axis, 14];
            }
            else
            {	//	Operation
                int subnum = fm1.COMM[tag, 3] - 1;
                int prt = 0;
                if (!top)
                {
                    prt = fm1.PCL_REG_D_cnt[subnum] - 1;
                }
                cpl = fm1.PCL_REG_D_sub[subnum, prt, axis, 14];
            }
            if (cpl == 0x51)
            {
                ret = 1;
            }
            return ret;
        }

        /// <summary>
        /// Builds the two display lines and the text position for an option step from the low byte
        /// of COMM[SelTag, 0]: 0 no operation, 1 sensor settings, 2 log output, anything else
        /// counter clear. Sensor numbers 1-4 map to P0-P3 and levels 1 and 2 to Low and High. An
        /// empty axis set shows the no-operation text.
        /// </summary>
        public override void OTH_MakeFrowMess(Form1 fm1,Int32 SelTag, ref string st1, ref string st2, ref Int32 Top, ref Int32 MX, ref Int32 MY)
        {
            if ((fm1.COMM[SelTag, 0] & 0xff) == 0)
            {	// No operation
                st1 = "No operation";
                st2 = "";
                Top = 70;
                MX = 15;
                MY = 40;
            }
            else if ((fm1.COMM[SelTag, 0] & 0xff) == 1)
            {	// Sensor use
                st1 = "Axis = ";
                if ((fm1.COMM[SelTag, 1] & 0x01) != 0)
                {
                    st1 += " X";
                }
                if ((fm1.COMM[SelTag, 1] & 0x02) != 0)
                {
                    st1 += " Y";
                }
                if ((fm1.COMM[SelTag, 1] & 0x04) != 0)
                {
                    st1 += " Z";
                }
                if ((fm1.COMM[SelTag, 1] & 0x08) != 0)
                {
                    st1 += " U";
                }
                if (st1 == "Axis = ")
                {
                    st1 = "Axis No select (No operation)";
                    st2 = "";
                    Top = 20;
                    MX = 15;
                    MY = 40;
                }
                else
                {
                    switch (fm1.COMM[SelTag, 2])
                    {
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
                    switch (fm1.COMM[SelTag, 3])
                    {
                        case 1:
                            st2 += " (ON = Low)";
                            break;
                        case 2:
                            st2 += " (ON = High)";
                            break;
                        default:
                            st2 += " (ON = default)";
                            break;
                    }
                    Top = 20;
                    MX = 15;
                    MY = 40;
                }
            }
            else if ((fm1.COMM[SelTag, 0] & 0xff) == 2) {		//log out
                st1 = "Log output";
                st2 = "";
                Top = 70;
                MX = 15;
                MY = 40;
            }
            else
            {	// Counter clear
                st1 = "Axis = ";
                if ((fm1.COMM[SelTag, 1] & 0x01) != 0)
                {
                    st1 += " X";
                }
                if ((fm1.COMM[SelTag, 1] & 0x02) != 0)
                {
                    st1 += " Y";
                }
                if ((fm1.COMM[SelTag, 1] & 0x04) != 0)
                {
                    st1 += " Z";
                }
                if ((fm1.COMM[SelTag, 1] & 0x08) != 0)
                {
                    st1 += " U";
                }
                if (st1 == "Axis = ")
                {
                    st1 = "Axis No select (No operation)";
                    st2 = "";
                    Top = 20;
                    MX = 15;
                    MY = 40;
                }
                else
                {
                    st2 = st1;
                    st1 = "Clear counter register ";
                    Top = 20;
                    MX = 15;
                    MY = 40;
                }
            }
        }

        /// <summary>
        /// Fills the option-step controls in one language. MenuStr is consumed in the order it was
        /// filled, 17 strings, so both language lists must keep the same order and count.
        /// </summary>
        public override void OTH_ChangeMenuString(Form1 fm1, Int32 Lng)
        {
            string[] MenuStr = new string[20];
            int stcnt = 0;
            if (Lng == 0)
            {
                MenuStr[stcnt++] = "センサー信号の設定";
                MenuStr[stcnt++] = "ログ出力";
                MenuStr[stcnt++] = "カウンタのクリア";
                MenuStr[stcnt++] = "出力ポートの値を変更";
                MenuStr[stcnt++] = "軸の選択";
                MenuStr[stcnt++] = "センサー信号の選択";
                MenuStr[stcnt++] = "デフォルト";
                MenuStr[stcnt++] = "センサー信号は P0";
                MenuStr[stcnt++] = "センサー信号は P1";
                MenuStr[stcnt++] = "センサー信号は P2";
                MenuStr[stcnt++] = "センサー信号は P3";
                MenuStr[stcnt++] = "有効レベルの選択";
                MenuStr[stcnt++] = "デフォルト";
                MenuStr[stcnt++] = "ローレベルでオン";
                MenuStr[stcnt++] = "ハイレベルでオン";
                MenuStr[stcnt++] = "出力文字列";
                MenuStr[stcnt++] = "レジスタ値を出力する";
            }
            else
            {
                MenuStr[stcnt++] = "Sensor signal settings";
                MenuStr[stcnt++] = "Log output";
                MenuStr[stcnt++] = "Clear counter register";
                MenuStr[stcnt++] = "Change the value of the output port";
                MenuStr[stcnt++] = "Axis selection";
                MenuStr[stcnt++] = "Sensor signal selection";
                MenuStr[stcnt++] = "Default";
                MenuStr[stcnt++] = "Sensor signal is P0";
                MenuStr[stcnt++] = "Sensor signal is P1";
                MenuStr[stcnt++] = "Sensor signal is P2";
                MenuStr[stcnt++] = "Sensor signal is P3";
                MenuStr[stcnt++] = "Effective level selection";
                MenuStr[stcnt++] = "Default";
                MenuStr[stcnt++] = "On at Low level";
                MenuStr[stcnt++] = "On at High level";
                MenuStr[stcnt++] = "Output string";
                MenuStr[stcnt++] = "Output register value";
            }
            stcnt = 0;

            // The menu items carry ids 1-4 for sensor settings, log output, counter clear and
            // output port change.
            Object CmbObject = new Form1.CmbObject(1, MenuStr[stcnt++]);
            fm1.cb_oth.Items.Add(CmbObject);
            CmbObject = new Form1.CmbObject(2, MenuStr[stcnt++]);
            fm1.cb_oth.Items.Add(CmbObject);
            CmbObject = new Form1.CmbObject(3, MenuStr[stcnt++]);
            fm1.cb_oth.Items.Add(CmbObject);
            CmbObject = new Form1.CmbObject(4, MenuStr[stcnt++]);
            fm1.cb_oth.Items.Add(CmbObject);
            fm1.l_selasix.Text = MenuStr[stcnt++];
            fm1.l_seloth2.Text = MenuStr[stcnt++];
            fm1.cb_oth2.Items.Clear();
            fm1.cb_oth2.Items.Add(MenuStr[stcnt++]);
            fm1.cb_oth2.Items.Add(MenuStr[stcnt++]);
            fm1.cb_oth2.Items.Add(MenuStr[stcnt++]);
            fm1.cb_oth2.Items.Add(MenuStr[stcnt++]);
            fm1.cb_oth2.Items.Add(MenuStr[stcnt++]);
            fm1.l_seloth3.Text = MenuStr[stcnt++];
            fm1.cb_oth3.Items.Clear();
            fm1.cb_oth3.Items.Add(MenuStr[stcnt++]);
            fm1.cb_oth3.Items.Add(MenuStr[stcnt++]);
            fm1.cb_oth3.Items.Add(MenuStr[stcnt++]);
            fm1.l_OtuStr.Text = MenuStr[stcnt++];
            fm1.ck_LogRegOut.Text = MenuStr[stcnt++];

            CheckBox[,] ck_use = new CheckBox[4, 4];
            ck_use[0, 0] = fm1.ck_X_use_0;
            ck_use[0, 1] = fm1.ck_X_use_1;
            ck_use[0, 2] = fm1.ck_X_use_2;
            ck_use[0, 3] = fm1.ck_X_use_3;
            ck_use[1, 0] = fm1.ck_Y_use_0;
            ck_use[1, 1] = fm1.ck_Y_use_1;
            ck_use[1, 2] = fm1.ck_Y_use_2;
            ck_use[1, 3] = fm1.ck_Y_use_3;
            ck_use[2, 0] = fm1.ck_Z_use_0;
            ck_use[2, 1] = fm1.ck_Z_use_1;
            ck_use[2, 2] = fm1.ck_Z_use_2;
            ck_use[2, 3] = fm1.ck_Z_use_3;
            ck_use[3, 0] = fm1.ck_U_use_0;
            ck_use[3, 1] = fm1.ck_U_use_1;
            ck_use[3, 2] = fm1.ck_U_use_2;
            ck_use[3, 3] = fm1.ck_U_use_3;

            Label[,] pol_use = new Label[4, 4];
            pol_use[0, 0] = fm1.l_X_level_0;
            pol_use[0, 1] = fm1.l_X_level_1;
            pol_use[0, 2] = fm1.l_X_level_2;
            pol_use[0, 3] = fm1.l_X_level_3;
            pol_use[1, 0] = fm1.l_Y_level_0;
            pol_use[1, 1] = fm1.l_Y_level_1;
            pol_use[1, 2] = fm1.l_Y_level_2;
            pol_use[1, 3] = fm1.l_Y_level_3;
            pol_use[2, 0] = fm1.l_Z_level_0;
            pol_use[2, 1] = fm1.l_Z_level_1;
            pol_use[2, 2] = fm1.l_Z_level_2;
            pol_use[2, 3] = fm1.l_Z_level_3;
            pol_use[3, 0] = fm1.l_U_level_0;
            pol_use[3, 1] = fm1.l_U_level_1;
            pol_use[3, 2] = fm1.l_U_level_2;
            pol_use[3, 3] = fm1.l_U_level_3;
            // Each port checkbox is enabled only when Check_PortIsOut says that port of that axis
            // can be driven. Its level label follows the box and starts as Low.
            for (int axs = 0; axs < 4; axs++)
            {
                for (int pol1 = 0; pol1 < 4; pol1++)
                {
                    bool ckpsk = Check_PortIsOut((UInt16) pol1, axs, true);
                    ck_use[axs, pol1].Enabled = ckpsk;
                    pol_use[axs, pol1].Enabled = ck_use[axs, pol1].Checked & ckpsk;
                    pol_use[axs, pol1].Text = "Low";
                }
            }
        }

//
//								ポートの使用ビットとLowon/Highonビットを取得する
//
        private void OutPortEnable_Lebel_set(ref int Use, ref int Bit)
        {
            Use = (((fm1.COMM_share[2] & 0xf000)) |
                    ((fm1.COMM_share[2] << 4) & 0xf00) |
                    ((fm1.COMM_share[1] >> 8) & 0xf0) |
                    ((fm1.COMM_share[1] >> 4) & 0xf));
            Bit = (((fm1.COMM_share[2] << 4) & 0xf000) |
                    ((fm1.COMM_share[2] << 8) & 0xf00) |
                    ((fm1.COMM_share[1] >> 4) & 0xf0) |
                    ((fm1.COMM_share[1]) & 0xf));
        }


        /// <summary>
        /// Loads an option step into the controls. Types 1 and 3 show the axis bits of COMM column
        /// 1 and the selections in columns 2 and 3. Type 4 shows the 16 port enable and level bits
        /// from OutPortEnable_Lebel_set.
        /// </summary>
        public override void OTH_SetToolsParts(Form1 fm1, Int32 SelTag, Int32 type)
        {
            if ((type == 1) || (type == 3))
            {	// センサー信号 　or カウンタ
                fm1.cb_sel_X.Checked = ((fm1.COMM[SelTag, 1] & 0x01) != 0);
                fm1.cb_sel_Y.Checked = ((fm1.COMM[SelTag, 1] & 0x02) != 0);
                fm1.cb_sel_Z.Checked = ((fm1.COMM[SelTag, 1] & 0x04) != 0);
                fm1.cb_sel_U.Checked = ((fm1.COMM[SelTag, 1] & 0x08) != 0);
                fm1.cb_oth2.SelectedIndex = fm1.COMM[SelTag, 2] & 0x0f;
                fm1.cb_oth3.SelectedIndex = fm1.COMM[SelTag, 3] & 0x0f;
            }
            else if (type == 4)
            {	//出力ポートのデータを表示
                int ports1 = 0;
                int ports2 = 0;
                OutPortEnable_Lebel_set(ref ports1, ref ports2);
                CheckBox[] ck = new CheckBox[16];
                ck[0] = fm1.ck_X_use_0;
                ck[1] = fm1.ck_X_use_1;
                ck[2] = fm1.ck_X_use_2;
                ck[3] = fm1.ck_X_use_3;
                ck[4] = fm1.ck_Y_use_0;
                ck[5] = fm1.ck_Y_use_1;
                ck[6] = fm1.ck_Y_use_2;
                ck[7] = fm1.ck_Y_use_3;
                ck[8] = fm1.ck_Z_use_0;
                ck[9] = fm1.ck_Z_use_1;
                ck[10] = fm1.ck_Z_use_2;
                ck[11] = fm1.ck_Z_use_3;
                ck[12] = fm1.ck_U_use_0;
                ck[13] = fm1.ck_U_use_1;
                ck[14] = fm1.ck_U_use_2;
                ck[15] = fm1.ck_U_use_3;
                Label[] pol = new Label[16];
                pol[0] = fm1.l_X_level_0;
                pol[1] = fm1.l_X_level_1;
                pol[2] = fm1.l_X_level_2;
                pol[3] = fm1.l_X_level_3;
                pol[4] = fm1.l_Y_level_0;
                pol[5] = fm1.l_Y_level_1;
                pol[6] = fm1.l_Y_level_2;
                pol[7] = fm1.l_Y_level_3;
                pol[8] = fm1.l_Z_level_0;
                pol[9] = fm1.l_Z_level_1;
                pol[10] = fm1.l_Z_level_2;
                pol[11] = fm1.l_Z_level_3;
                pol[12] = fm1.l_U_level_0;
                pol[13] = fm1.l_U_level_1;
                pol[14] = fm1.l_U_level_2;
                pol[15] = fm1.l_U_level_3;

                //				キー操作用のチェックボックスに出力ポートのデータを表示
                //
                for (int asxm = 0; asxm < 16; asxm++)
                {
                    if ((ports1 & 0x1) == 0)
                    {
                        ck[asxm].Checked = false;
                    }
                    else
                    {
                        ck[asxm].Checked = true;
                    }
                    if (ck[asxm].Checked && ck[asxm].Enabled)
                    {
                        pol[asxm].Enabled = true;
                    }
                    else
                    {
                        pol[asxm].Enabled = false;
                    }
                    if ((ports2 & 0x1) == 0)
                    {
                        pol[asxm].Text = "Low";
                        pol[asxm].ForeColor = System.Drawing.Color.Blue;
                    }
                    else
                    {
                        pol[asxm].Text = "High";
                        pol[asxm].ForeColor = System.Drawing.Color.Red;
                    }
                    ports1 >>= 1;
                    ports2 >>= 1;
                }
            }
        }

//
//			PRMDのオプション軸のための情報を取得する。
//          限定的使用（short Z用）
//
 
        public override void OTH_PRMD_option(Form1 fm1,Int32 SelTag)
        {
            if ((fm1.COMM[SelTag, 0] & 0xff) == 0 || (fm1.COMM[SelTag, 1] & 0x0f) == 0)
            {
                for (int ax = 0; ax < 4; ax++)
                {
                    Prmd_def[ax] = true;
                    SelSig[ax] = 0;
                    SigLebel[ax] = 0;
                }
            }
            else
            {
                if ((fm1.COMM[SelTag, 0] & 0xff) == 0 || (fm1.COMM[SelTag, 1] & 0x0f) == 0)
                {
                    for (int ax = 0; ax < 4; ax++)
                    {
                        Prmd_def[ax] = true;
                        SelSig[ax] = 0;
                        SigLebel[ax] = 0;
                    }
                }
                else
                {
                    for (int axs = 0; axs < 4; axs++)
                    {
                        if ((fm1.COMM[SelTag, 1] & (UInt16)Pow(axs)) != 0)
                        {
                            Prmd_def[axs] = false;
                            SelSig[axs] = ((int)fm1.COMM[SelTag, 2]) - 1;
                            SigLebel[axs] = ((int)fm1.COMM[SelTag, 3]) - 1;
                        }
                        else
                        {
                            Prmd_def[axs] = true;
                            SelSig[axs] = 0;
                            SigLebel[axs] = 0;
                        }
                    }
                }
            }
        }



/*
 *（EMGN、PLMG、ECDW以外に）ポート出力の値を変更できるかチェック
 */
		public int Check_PortIsOutDetail(int renv1, ushort Select, int AxSel, bool detail)
		{
			int uuu = renv1;
			if (detail)
			{
				for (int nk = 0; nk < 4; nk++)
				{
					if ((c_scom[AxSel, nk] & 0x10) == 0x10)
					{
                        uint selc = c_scom[AxSel, nk] & 0xf;
						if (selc >= 8)
						{
							selc -= 8;
						}
						if (Select == selc)
						{
							uuu = 0;
							break;
						}
					}
				}
			}
            return uuu;
		}
		/// <summary>
		/// Port Select, 0-3, of axis AxSel counts as an output when its two-bit RENV1 field equals
		/// the value from Check_PortIsOutDetail. The field is bits 8-9 for port 0 up to bits 14-15
		/// for port 3. Example: port 1 with RENV1 0x0402 has field 01 and returns true when no
		/// c_scom entry names port 1.
		/// </summary>
		public override bool Check_PortIsOut(ushort Select, int AxSel, bool detail)
		{
            int fa = 0;
			int mask = 0;
			if (Select >= 0)
			{
				switch (Select)
				{
					case 0:
						fa = Check_PortIsOutDetail(0x0100, Select, AxSel, detail);
						mask = 0x0300;
						break;
					case 1:
						fa = Check_PortIsOutDetail(0x0400, Select, AxSel, detail);
						mask = 0x0c00;
						break;
					case 2:
						fa = Check_PortIsOutDetail(0x1000, Select, AxSel, detail);
						mask = 0x3000;
						break;
					case 3:
						fa = Check_PortIsOutDetail(0x4000, Select, AxSel, detail);
						mask = 0xc000;
						break;
					default:
						fa = 0;
						break;
				}
				if (((long)c_renv1[AxSel] & mask) == fa)
				{
					return true;
				}
			}
			return false;
		}

// ###############################################################
// 							IN_Port_On_Check
// ###############################################################
		public override Int32 Check_PortIsIn(ushort Select, int AxSel)
		{
            int axofs = 0;
            int axmask = 0;
			if( Select > 0 ){
				switch( Select ){
					case 1:
						axmask = 0x0300;
						break;
					case 2:
						axmask = 0x0c00;
						break;
					case 3:
						axmask = 0x3000;
						break;
					case 4:	//	CHGD
						axmask = 0xc000;
						break;
					default:
						axmask=0;
						break;
				}
                for (int nax = 0, nbx = AxSel, nab = 1; nax < 4; nax++)
                {
					if( (nbx & 1) == 1) {
						if (((long)c_renv1[nax] & axmask)!=0) {
							axofs|=nab;
						}
					}
					nbx >>= 1;
					nab <<= 1;
				}
			} else {
				axofs=0;
			}
			return axofs;
		}

// ###############################################################
// 							csi 1 軸インチング
// ###############################################################
		public override void Inching( Form1 fm1, Form5 hCounterForm )
		{
			Int32 TimerX_Jog_start = 3010;						// ジョグ開始
			Int32 TimerX_moni = 3020;

			int nowEvent;
			nowEvent = fm1.TimerFlag;
			fm1.TimerFlag = 0;
			FT_STATUS	  fts = 0;//FT_STATUS
			UInt32 numBytesWritten;
			numBytesWritten = 0;
			byte JscCt = 0x01;
			Int32 ax = 0;

			if (nowEvent < TimerX_Jog_start)
			{	//	Counter clear
				// Event 3001 targets axis 1 with selector 0x02. The display is updated only for
				// axes 0-3.
				ax = nowEvent - 3000;
				JscCt <<= ax;

				Write_COM_PileUp(JscCt, 0x20);
				fts = SendUsb();    //結果をUSBで書き込む
				if (fts == FT_STATUS.FT_OK)
				{
					if ((ax >= 0) && (ax < 4))
					{
						hCounterForm.l_counter[ax].Text = "0";
					}
				}
			}	//	Counter clear
			else if (nowEvent < TimerX_moni)
			{	//	jog実行
				fm1.bt_start.Enabled = false;
				UInt32 AscRat = 2;
				// Events 3010-3014 jog with PRMD 2 and 3015-3019 with PRMD 10, for the same axes:
				// 3016 jogs axis 1 with 10.
				ax = nowEvent - TimerX_Jog_start;
				if( ax >= 5 ){
					ax -= 5;
					AscRat = 10;
				}
				JscCt <<= ax;
				Int32 SaveAxis;

				if ( (ax >= 0) && (ax < 4) ) 
				{
					// Speed and step count are parsed from the counter window's text boxes, and
					// non-numeric text throws.
					UInt32 JspRat = UInt32.Parse(hCounterForm.t_speed[ax].Text);
					UInt32 Rmg = 299;
					UInt32 PLS = UInt32.Parse(hCounterForm.t_step[ax].Text);

					// Excitation is switched first because ChangeExcitation_ON resets index and
					// sends at once. The jog writes then start a fresh pile-up: step count, speed,
					// RMG 299, PRMD and start command 0x51.
					ChangeExcitation_ON(15);
					Write_REG_PileUp(PLS, JscCt, (byte)RegW[PRMV]);
					Write_REG_PileUp(JspRat, JscCt, (byte)RegW[PRFH]);
					Write_REG_PileUp(Rmg, JscCt, (byte)RegW[RMG]);
					Write_REG_PileUp(AscRat, JscCt, (byte)RegW[PRMD]);
					Write_COM_PileUp(JscCt, (byte)0x51);
					fts = SendUsb();    //結果をUSBで書き込む
				}
				SaveAxis = SelAxis;
				// Polls status and counters until the axis's MSTS low three bits read 4; a failed
				// counter exchange ends the loop. SelAxis is set to ax + 1 only while the counter
				// request is piled up, then restored.
				do
				{
					Read_Status_PileUp();
					fts = SendUsb();
					if (fts == FT_STATUS.FT_OK)
					{
						PickUpStatus(0);
					}
					SelAxis = ax + 1;
					Write_COM_PileUp(JscCt, 0x24);
					Read_REG_PileUp(RegR[SRCUNL]);	//16bit Data
					SelAxis = SaveAxis;
					fts = SendUsb();    //結果をUSBで書き込む
					if (fts == FT_STATUS.FT_OK)
					{
						PickUpCounterDat(hCounterForm, 1);
						fm1.CheckWindowsEvent();
					}
					else
					{
						break;
					}
				}  while ((MSTS[ax]& 0x0007) != 0x0004);

				// Excitation is released for all four axes after the jog, and bt_start is enabled
				// again.
				ChangeExcitation_OFF(15);
				fm1.bt_start.Enabled = true;
			}	//	jog実行
			else if( nowEvent == TimerX_moni )
			{
				ax = SelAxis;

				Write_COM_PileUp( 15, 0x24);
				Read_REG_PileUp(RegR[SRCUNL]);	//16bit Data
				fts = SendUsb();    //結果をUSBで書き込む
				if (fts == FT_STATUS.FT_OK)
				{
					PickUpCounterDat(hCounterForm, 1);
				}
			}
			fm1.TimerFlag = 0;
		}

        /// <summary>
        /// Sends one command to the axes in Jsc. TimerFlag is cleared only when the send succeeds.
        /// </summary>
        public override void Comm_Exec(Form1 fm1, byte Comm, byte Jsc)
        {
            FT_STATUS fts = 0;//FT_STATUS
            Write_COM_PileUp(Jsc, Comm);
            fts = SendUsb();    //結果をUSBで書き込む
            if (fts == FT_STATUS.FT_OK)
            {
                fm1.TimerFlag = 0;
            }
        }

        /// <summary>
        /// Updates ports in two steps. commA 0 converts the port enable and level masks into, per
        /// port, the axes to drive low (PortComRst) and high (PortComSet). commA 1 sends them as
        /// commands 0x10 + port and 0x18 + port with those axis masks. Example: X port 2 enabled at
        /// High sets PortComSet[2] bit 0 and sends 0x1A with selector mask 1.
        /// </summary>
        public override void MultiCommand(Form1 fm1, Int32 commA)
        {
            FT_STATUS fts = 0;//FT_STATUS

            if (commA == 0)
            {
                int sio1 = 0;
                int sio2 = 0;
                OutPortEnable_Lebel_set(ref sio1, ref sio2);
                for (int p = 0; p < 4; p++)
                {
                    fm1.PortComRst[p] = 0;
                    fm1.PortComSet[p] = 0;
                }

                for (int loaps = 0, Exep = 1; loaps < 4; loaps++)
                {
                    for (int vkp = 0; vkp < 4; vkp++)
                    {
                        if ((sio1 & (Int32)1) != 0) {
                            if((sio2 & (Int32)1) == 0) {
                                fm1.PortComRst[vkp] |= (byte)Exep;
                            }
                            else {
                                fm1.PortComSet[vkp] |= (byte)Exep;
                            }
                            fm1.PortOutputChangeFlag = true;
                        }
                        sio1 >>= 1;
                        sio2 >>= 1;
                    }
                    Exep = Exep << 1;
                }
            }
            if (commA == 1)
            {
                // Starts behind the two length bytes, as in OneSetExecute, so the index > 2 test
                // means "something was added".
                index = 2;
                for (int loaps = 0; loaps < 4; loaps++)
                {
                    if ((fm1.PortComRst[loaps]) != 0)
                    {
                        Write_COM_PileUp((byte)(fm1.PortComRst[loaps]), (byte)(0x10 + loaps));
                    }
                    if ((fm1.PortComSet[loaps]) != 0)
                    {
                        Write_COM_PileUp((byte)(fm1.PortComSet[loaps]), (byte)(0x18 + loaps));
                    }
                }

                if (index > 2)
                {
                    fts = SendUsb();    //結果をUSBで書き込む
                }
                // With nothing to send, fts keeps its initial FT_OK, so the flags are cleared
                // anyway.
                if (fts == FT_STATUS.FT_OK)
                {
                    fm1.PortOutputChangeFlag = false;
                    fm1.TimerFlag = 0;
                }
            }
        }

        /// <summary>
        /// Moves one axis by one pulse at speed value 100 with RMG 299 and start command 0x51, then
        /// polls until the MSTS low three bits read 4. Inchi 0-3 selects the axis with PRMD 2,
        /// 10-13 the same axes with PRMD 10, and other values do nothing.
        /// </summary>
        public override void Inching_F6(Form1 fm1, Int32 Inchi)
        {
            FT_STATUS fts = 0;//FT_STATUS
            byte JscCt = 0; //unsigned char
            fm1.TimerFlag = 0;

            UInt32 ic = 2;
            UInt32 jg = 100;
            UInt32 jh = 299;
            UInt32 ia = 1;
            if (Inchi >= 10)
            {
                ic = 10;
                Inchi -= 10;
            }

            switch (Inchi)
            {
                case 0: JscCt = (byte)0x1; break;
                case 1: JscCt = (byte)0x2; break;
                case 2: JscCt = (byte)0x4; break;
                case 3: JscCt = (byte)0x8; break;
                default: JscCt = (byte)0x0; break;
            }

            if (JscCt > 0)
            {
                Write_REG_PileUp((UInt32)ia, (byte)JscCt, (byte)RegW[PRMV]);
                Write_REG_PileUp((UInt32)jg, (byte)JscCt, (byte)RegW[PRFH]);
                Write_REG_PileUp((UInt32)jh, (byte)JscCt, (byte)RegW[RMG]);
                Write_REG_PileUp((UInt32)ic, (byte)JscCt, (byte)RegW[PRMD]);
                Write_COM_PileUp((byte)JscCt, (byte)0x51);
                fts = SendUsb();    //結果をUSBで書き込む

                do
                {
                    Read_Status_PileUp();
                    fts = SendUsb();
                    if (fts == FT_STATUS.FT_OK)
                    {
                        PickUpStatus(0);
                    }
                } while ((MSTS[Inchi] & 0x0007) != 0x0004);
            }
        }

//
//					１次元移動時に再読み込みするRPLSレジスタを読む
//
		public override FT_STATUS ReadRpls()
		{
			return Read_REG(SRPLS);	//16bit Data
		}

//
//			ＲＰＬＳが全部ゼロになるのを待つのはRunによるから限定的
//
		public override bool CheckRPLS(Int32 SelAx, ref ushort REG_X, ref ushort REG_Y, ref ushort REG_Z, ref ushort REG_U)
		{
			Boolean rplszero = false;
			int the_axis = SelAx;
			for (int ax = 0; ax < 4; ax++)
			{
				if ((the_axis & 1) == 1)
				{
					if (REGD[ax, SRPLS] == 0)
					{
						rplszero = true;
					}
					if (ax == 0)
					{
						REG_X = (ushort)(REGD[ax, SRPLS]);
					}
					else if (ax == 1)
					{
						REG_Y = (ushort)(REGD[ax, SRPLS]);
					}
					else if (ax == 2)
					{
						REG_Z = (ushort)(REGD[ax, SRPLS]);
					}
					else if (ax == 3)
					{
						REG_U = (ushort)(REGD[ax, SRPLS]);
					}
				}
				the_axis = the_axis >> 1;
			}
			return rplszero;
		}

//
//					センサ停止用のCDW設定を求める
//
   	public override void CdwCheck(	ref byte[] cr )
    	{
    		byte hen_cdw;
    		for (int i = 0; i < 4; i++)
    		{
    			hen_cdw = 0;
    			if((c_renv1[i]&0x0c00) == 0x0c00 )
    			{
			    hen_cdw = 2;
                }
                if ((c_renv1[i] & 0xc000) == 0xc000)
                {
                    hen_cdw |= 8;
                }
                cr[i] = hen_cdw;
            }
    	}

//
//					センサ停止用のCDW設定
//
		public override void ExCdwSet( int OnFlag,int Ax )
		{
			Int32 that;
			FT_STATUS	 fts = 0;//FT_STATUS
	
			byte comCOMB=0;
			byte comCOMBR=0;
			byte comCOMD=0;
			byte comCOMDR=0;
			
			byte comOn=16;
			byte comOff=24;
			
			UInt32 rek = c_renv1[Ax];
			
			that=1;
			that<<=Ax;
			
			ReadCnt = 0;
			
			if((c_renv2[Ax] & 0x10) == 0x10 )
			{
				comOn = 24;	//切り替え
				comOff = 16;
			}
			// rek is RENV1 with each field that is 11 rewritten to 01. The unmodified c_renv1 is
			// written back when OnFlag is 1.
			if((c_renv1[Ax]&0x0c00) == 0x0c00 )
			{
				comCOMB = (byte)(comOn + 1);
				comCOMBR = (byte)(comOff + 1);
				rek = rek & 0xfffff3ff;	//消す
				rek = rek | 0x0400;	//付ける
			}
			if((c_renv1[Ax]&0xc000) == 0xc000 )
			{
				comCOMD = (byte)(comOn + 3);
			    comCOMDR = (byte)(comOff + 3);
				rek = rek & 0xffff3fff;	//消す
				rek = rek | 0x4000;	//付ける
			}
			

			// OnFlag 0 writes rek and then the off commands. 1 sends the on commands and then the
			// unmodified RENV1. 2 sends only the on commands, and any other value only the off
			// commands. Everything goes out in one SendUsb.
			if( OnFlag == 0 ){	//off
				Write_REG_PileUp(rek, (byte)that, (byte)RegW[RENV1]);
				if( comCOMBR !=0 ) {
					Write_COM_PileUp((byte)that, comCOMBR);
				}
				if( comCOMDR !=0 ) {
					Write_COM_PileUp((byte)that, comCOMDR);
				}
			}
			else if(OnFlag == 1  ){	//on
				if( comCOMB !=0 ) {
					Write_COM_PileUp((byte)that, comCOMB);
				}
				if( comCOMD !=0 ) {
					Write_COM_PileUp((byte)that, comCOMD);
				}
				Write_REG_PileUp(c_renv1[Ax], (byte)that, (byte)RegW[RENV1]);
			}
			else if(OnFlag == 2  ){	//on なくて 切り替え
				if( comCOMB !=0 ) {
					Write_COM_PileUp((byte)that, comCOMB);
				}
				if( comCOMD !=0 ) {
					Write_COM_PileUp((byte)that, comCOMD);
				}
			}
			else {
				if( comCOMBR !=0 ) {
					Write_COM_PileUp((byte)that, comCOMBR);
				}
				if( comCOMDR !=0 ) {
					Write_COM_PileUp((byte)that, comCOMDR);
				}
			}

			fts = SendUsb();    //結果をUSBで書き込む
		}

//
//							フローデータを送信する
//
		public override Int32 SendDatas( Form1 fm1 )
		{
			Int32 retAns=0;
			TBytes TBydat;

			TBydat = new TBytes();
			Int32 errer=0;

			do{
			index = 2;

			PileUpBuffer[index++] = (byte)0x22;

			// After code 0x22 come a zero byte, the InitAxis mask, four RMG words of 0x12B, then
			// RENV1 and RENV2 per axis, all 16-bit and high byte first: 27 payload bytes.
			PileUpBuffer[index++] = 0;
			PileUpBuffer[index++] = (byte)(InitAxis & 0xf );

			TBydat.Word = 0x12b;
			for (int bw = 0; bw < 4; bw++)
			{
				PileUpBuffer[index++] = TBydat.Byte1;
				PileUpBuffer[index++] = TBydat.Byte0;
			}

			for (int k = 0; k < 4; k++)
			{
				TBydat.Word = c_renv1[k];
				PileUpBuffer[index++] = TBydat.Byte1;
				PileUpBuffer[index++] = TBydat.Byte0;
			}

			for (int k = 0; k < 4; k++)
			{
				TBydat.Word = c_renv2[k];
				PileUpBuffer[index++] = TBydat.Byte1;
				PileUpBuffer[index++] = TBydat.Byte0;
			}

			SendUsb();    //結果をUSBで書き込む
			errer++;
			// The reply must begin 0, 0, 0x22. The eleventh unacknowledged attempt returns -1.
			if ((ReadBuffer[0] == 0) && (ReadBuffer[1] == 0) && (ReadBuffer[2] == 0x22))
			{
				break;
			}
			if (errer > 10)
			{
				return -1;
			}
			}while(true);

			errer=0;
			do{
			index = 2;

			PileUpBuffer[index++] = (byte)0x23;

			// Only the first four c_scom and c_ucom entries per axis are sent, each cut to one
			// byte; with the code that makes 33 payload bytes.
			for (int k = 0; k < 4; k++)
			{
				for (int j = 0; j < 4; j++)
				{
					PileUpBuffer[index++] = (byte)c_scom[k, j];
				}
			}
			for (int k = 0; k < 4; k++)
			{
				for (int j = 0; j < 4; j++)
				{
					PileUpBuffer[index++] = (byte)c_ucom[k, j];
				}
			}

			SendUsb();    //結果をUSBで書き込む
			errer++;
			if ((ReadBuffer[0] == 0) && (ReadBuffer[1] == 0) && (ReadBuffer[2] == 0x23))
			{
				break;
			}
			if (errer > 10)
			{
				return -1;
			}
			}while(true);


			errer=0;
			do{
			index = 2;

			PileUpBuffer[index++] = (byte)0x20;
			// COMMr rows are sent until a row whose first word is 0xffff, and each of the four
			// words goes low byte first. For the first word, a high byte other than 0xff keeps
			// only its low nibble. Bit 0x10 marks a breakpoint when Debug_r bit 0 is set and
			// breakpoints are enabled.
			for(int h=0; ; h ++ )
			{
				if (fm1.COMMr[h, 0] == 0xffff )
				{
					break;
				}
				for (int i = 0; i < 4; i++)
				{
					TBydat.Word = (UInt32)(fm1.COMMr[h, i]);
					PileUpBuffer[index++] = TBydat.Byte0;
                    byte kkk = TBydat.Byte1;
                    if (i == 0)
                    {
                        if (kkk != 0xff)
                        {
                            kkk &= 0xf;
                            if (!fm1.DisableBreakpoints.Checked && (fm1.Debug_r[h] & 1) == 1)
                            {
                                kkk |= (0x10);
                            }
                        }
                    }
                    PileUpBuffer[index++] = kkk;
                }
			}
			// A step list that reaches 1024 bytes returns -100 before anything is sent.
			if(index >= 1024)
			{
				return -100;
			}
			SendUsb();    //結果をUSBで書き込む
			errer++;
			if ((ReadBuffer[0] == 0) && (ReadBuffer[1] == 0) && (ReadBuffer[2] == 0x20))
			{
				break;
			}
			if (errer > 10)
			{
				return -2;
			}
			}while(true);

			

			errer=0;
			do {
			Int32 stb = -1;
			Boolean resend = false;
			// Data bytes go in chunks of at most 1019, each after a 0x21 code and the chunk's
			// start position, high byte first. A chunk that is not acknowledged restarts the whole
			// data phase from position 0.
			for (int i = 0; i < fm1.DataPoint; i++)
			{
				if ((stb >= 1019) || (stb == -1))
				{	//いっぱいになって送信した場合，次を作り直すTotalは1023で送れる．
					if (stb != -1)
					{
						SendUsb();    //結果をUSBで書き込む
						if (!((ReadBuffer[0] == 0) && (ReadBuffer[1] == 0) && (ReadBuffer[2] == 0x21)))
						{
							errer++;
							if (errer > 10)
							{
								return -3;
							}
							resend = true;
							break;
						}
					}
					index = 2;
					stb = 0;

					PileUpBuffer[index++] = (byte)0x21;
					TBydat.Word = (UInt32)i;
					PileUpBuffer[index++] = TBydat.Byte1;
					PileUpBuffer[index++] = TBydat.Byte0;

				}
				PileUpBuffer[index++] = fm1.REG_DS[i];
				stb++;
			}
			if (resend)
			{
				continue;
			}

			// With DataPoint 0 nothing is sent, and the phase ends.
			if (stb > 0)
			{
				SendUsb();    //結果をUSBで書き込む
				errer++;
				if ((ReadBuffer[0] == 0) && (ReadBuffer[1] == 0) && (ReadBuffer[2] == 0x21))
				{
					break;
				}
				if (errer > 10)
				{
					return -3;
				}
			}
			else
			{
				break;
			}
			}while(true);
			return retAns;
		}


//
//       実行と同時に状態確認
//
		public override Int32 CheckExe(
            Form1 fm1,
			ref Int32 NowReal,
			ref Int32 NowFlow,
			ref Int32 ExeFlow
			,ref Int32 start,
			ref uint Wtime
			)
		{
			Int32 retAns= 0;
			Int32 errer=0;
			TBytes TBydat;
			byte mof;

			TBydat = new TBytes();
			// After the command, start becomes 101 or 103. The poll branch handles these values on
			// later calls.
			TBydat.Word = (UInt32)fm1.StartFrowWifi;
			if (start == 1)
			{
				start = 101;
				do{
				index = 2;
				mof=0x30;
				PileUpBuffer[index++] = mof;
				PileUpBuffer[index++] = TBydat.Byte0;
				PileUpBuffer[index++] = TBydat.Byte1;

				SendUsb();    //結果をUSBで書き込む
				errer++;
				if ((ReadBuffer[0] == 0) && (ReadBuffer[1] == 0) && (ReadBuffer[2] == mof))
				{
					break;
				}
				if (errer > 10)
				{
					return -1;
				}
				}while(true);

				NowFlow = 2;
				ExeFlow = 2;
				NowReal = 0;
			}
			else if (start == 2)
			{
				do{
				index = 2;
				PileUpBuffer[index++] = 0x38;
				SendUsb();    //結果をUSBで書き込む
				errer++;
				if ((ReadBuffer[0] == 0) && (ReadBuffer[1] == 0) && (ReadBuffer[2] == 0x38))
				{
					break;
				}
				if (errer > 10)
				{
					return -1;
				}
				}while(true);
				start = 0;

			}
			else if (start == 3)
			{
				start = 103;
				do{
				index = 2;
				PileUpBuffer[index++] = 0x39;
				SendUsb();    //結果をUSBで書き込む
				errer++;
				if ((ReadBuffer[0] == 0) && (ReadBuffer[1] == 0) && (ReadBuffer[2] == 0x39))
				{
					break;
				}
				if (errer > 10)
				{
					return -1;
				}
				}while(true);

			}
			else
			{
				index = 2;
				PileUpBuffer[index++] = 0x32;
				SendUsb();    //結果をUSBで書き込む
				if(ReadBuffer[2]  == 0x32 )
				{
                    // The end pattern reads only the port bytes, from 14 onward, and clears
                    // BreakWifi.
                    if (ReadBuffer[3] == 0xff && ReadBuffer[4] == 0xff && ReadBuffer[5] == 0xff &&
                       ReadBuffer[6] == 0xff && ReadBuffer[7] == 0xff && ReadBuffer[8] == 0xff &&
                       ReadBuffer[9] == 0 )
                    {
                        for (int cnt = 0; cnt < 4; cnt++)
                        {
                            port[cnt] = ReadBuffer[cnt + 14];
                        }
                        fm1.BreakWifi = 0;
                        retAns = 100;
                    }
					else
					{
						TBydat.Byte3 = 0;
						TBydat.Byte2 = 0;
						// The current step is bytes 3-4, high byte first, and becomes -1 when byte
						// 4 has bit 7 set. NowFlow is step * 2 + 2, so step 3 gives 8.
						if ((ReadBuffer[4] & 0x80) == 0x80)
						{//Exe==-1の時はnowにしたいからnow FlowIndex が 1023もないので-1にする
							NowFlow = -1;
							NowReal = -1;
						}
						else
						{
							TBydat.Byte1 = ReadBuffer[3];
							TBydat.Byte0 = ReadBuffer[4];
							NowReal = (Int32)TBydat.Word;
							NowFlow = NowReal * 2 + 2;
						}
						// The executing step is bytes 5-6 with the same encoding. It goes straight
						// to ExeFlow as step * 2 + 2.
						if ((ReadBuffer[6] & 0x80) == 0x80)
						{//Exe==-1の時はnowにしたいからnow FlowIndex が 1023もないので-1にする
							ExeFlow = -1;
						}
						else
						{
							TBydat.Byte1 = ReadBuffer[5];
							TBydat.Byte0 = ReadBuffer[6];
							ExeFlow = (Int32)(TBydat.Word * 2 + 2);
						}
						fm1.BreakWifi = ReadBuffer[9];
						//wait time

						TBydat.Byte3 = ReadBuffer[10];
						TBydat.Byte2 = ReadBuffer[11];
						TBydat.Byte1 = ReadBuffer[12];
						TBydat.Byte0 = ReadBuffer[13];
						Wtime = TBydat.Word;

						// One port byte per axis starts at byte 14.
						for (int cnt = 0; cnt < AxisConts; cnt++)
						{
							port[cnt] = ReadBuffer[cnt + 14];
						}

						// Counters follow the port bytes. The offset 11 + 4 plus the 3 added
						// inside puts axis 0 at bytes 18 and 19.
						Int32 ofset = 11 + (Int32)AxisConts;
						PickUpCounterDat(fm1.hCounter, ofset);
                    }
                }
				else
				{
					// A reply that does not echo 0x32 sets all three positions to -1.
					NowFlow = -1;
					ExeFlow = -1;
					NowReal = -1;
				}
			}
			return retAns;
		}

		public override FT_STATUS ResetSignal(){
			return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Overlays Word on Byte0-Byte3, so a 32-bit value can be split into bytes or built from
        /// them. On a little-endian machine Byte0 is the low byte, so Word 0x1234 has Byte0 0x34
        /// and Byte1 0x12. Callers choose the wire order by which byte they copy first.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct TBytes
        {
            [FieldOffset(0)]
            public byte Byte0;
            [FieldOffset(1)]
            public byte Byte1;
            [FieldOffset(2)]
            public byte Byte2;
            [FieldOffset(3)]
            public byte Byte3;

            [FieldOffset(0)]
            public UInt32 Word;
        }

    }
}
