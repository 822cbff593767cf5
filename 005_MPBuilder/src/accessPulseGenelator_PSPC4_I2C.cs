/*
 * Drives a pulse generator device with up to four axes through an FTDI USB bridge, over either SPI
 * or I2C as chosen by BusType (0 is SPI, any other value is I2C). Each operation first piles the
 * bytes for one or more bus transactions into PileUpBuffer at index, through dispatchers that pick
 * the SPI or I2C builder. SendUsb then writes the whole buffer in one USB write, and for reads
 * ReadUsb fills ReadBuffer. PickUp methods parse ReadBuffer at fixed offsets into the shared
 * per-axis arrays MSTS, port, REGD and Counter; on I2C they first compare acknowledge bytes with
 * AckCheck. Those offsets depend on which builders were piled and in what order, so a read
 * method's builders and its pick-up offsets must change together.
 */
using System;
using FTD2XX_NET;

namespace MP_Builder
{
    public partial class accessPulseGenelator_PSPC4_I2C : accessPulseGenelator
    {
        /// <summary>
        /// Equals 2^16; SPI_PicUpCounter subtracts it to turn a 16-bit reading whose top bit is set
        /// into a negative count.
        /// </summary>
        const int MAX_TAG = 0x10000;
        const int MAX_REG = 256;
        const int MAX_BUFF = 4096;
        const int MaxAxis = 4;
        /// <summary>
        /// I2C Command
        /// </summary>
        public const int RMV = 0x00;
        public const int PRMV = 0x01;
        public const int RFH = 0x02;
        public const int PRFH = 0x03;
        public const int RUR = 0x04;
        public const int PRUR = 0x05;
        public const int RDR = 0x06;
        public const int PRDR = 0x07;
        public const int RDP = 0x08;
        public const int PRDP = 0x09;
        public const int RMD = 0x0a;
        public const int PRMD = 0x0b;
        public const int RFL = 0x0c;
        public const int RMG = 0x0d;
        public const int RENV1 = 0x0e;
        public const int RENV2 = 0x0f;
        public const int SRCUNL = 0x10;
        public const int SRCUNH = 0x11;
        public const int SRIRQ = 0x12;
        public const int SRIST = 0x13;
        public const int SRPLS = 0x14;
        public const int SRSPD = 0x15;
        /// <summary>
        /// Passed to ReadByte_PileUp: every byte of an I2C read is acknowledged except the last,
        /// which gets Nack so the device stops sending, as the I2C standard requires of a master
        /// receiver.
        /// </summary>
        public const bool Ack = true;
        public const bool Nack = false;

        /// <summary>
        /// Running counters handed by ref to the I2C pile-up helpers; ReadCnt restarts at 0 for
        /// each new operation and after every SendUsb, while AckCnt is what AckCheck compares the
        /// returned acknowledge bytes against.
        /// </summary>
        uint ReadCnt = 0;
        uint AckCnt = 0;

        public accessPulseGenelator_PSPC4_I2C()
        {
        }
        /// <summary>
        /// Keeps the form, whose hFTDI handle carries all USB traffic and whose MessStr list and
        /// DoNotHighlight checkbox are used for init logging.
        /// </summary>
        public accessPulseGenelator_PSPC4_I2C(Form1 f)
        {
            fm1 = f;
        }

        /// <summary>
        /// Builds one I2C read: start, device address in write mode, command 0x0F, then a repeated
        /// start with the address in read mode (low bit 1, per I2C), so selection and read share
        /// one transaction with no stop in between.
        /// </summary>
        public void I2C_Read_Status_PileUp()
        {
            StartCondition_PileUp();
            SendByteAndCheckACK_PileUp((byte)(0x60 | (Ds << 1)), ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp(0xf, ref ReadCnt, ref AckCnt);
            StartCondition_PileUp();
            SendByteAndCheckACK_PileUp((byte)(0x61 | (Ds << 1)), ref ReadCnt, ref AckCnt);
            ReadMode_PileUp();
            // Eight bytes in all, two per axis for four axes; the count is fixed here and does not
            // follow AxisConts.
            for (int i = 0; i < 7; i++) ReadByte_PileUp(Ack, ref ReadCnt);
            ReadByte_PileUp(Nack, ref ReadCnt);
            Immediate_PileUp();
            StopCondition_PileUp();
        }
        /// <summary>
        /// SPI status read as one transfer whose width field counts the bytes after Byte 1, here
        /// two zero fill bytes per axis; e.g. AxisConts 4 gives width 8 and eight fill bytes. No
        /// closing 0x87 byte is added, so in Read_STATUS the sequence is closed by the port builder
        /// piled after it.
        /// </summary>
        public void SPI_Read_Status_PileUp()
        {
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x10;
            PileUpBuffer[index++] = 0x0b;	// LSI COM
            PileUpBuffer[index++] = 0x35;                    // 
            PileUpBuffer[index++] = (byte)((AxisConts * 2));	// Width LSB
            PileUpBuffer[index++] = 0x00;				// Width MSB

            PileUpBuffer[index++] = (byte)(0x1f | (Ds << 6));	//Byte 1

            for (int i = 0; i < AxisConts; i++)
            {
                PileUpBuffer[index++] = 0x00;			// Byte 2
                PileUpBuffer[index++] = 0x00;			// Byte 3
            }
            PileUpBuffer[index++] = 0x80; // PIL_COMNR_REPEAT
            PileUpBuffer[index++] = 0x18;	// Repeat time LSB
            PileUpBuffer[index++] = 0x0b;	// LSI Repeat COM
        }
        /// <summary>
        /// BusType 0 picks SPI and any other value I2C; every dispatcher in this class uses the
        /// same rule.
        /// </summary>
        public override void Read_Status_PileUp()
        {
            if (BusType == 0)
            {
                SPI_Read_Status_PileUp();
            }
            else
            {
                I2C_Read_Status_PileUp();
            }
        }

        /// <summary>
        /// Same transaction shape as the I2C status read, but with command 0x2F and four data
        /// bytes, one per axis.
        /// </summary>
        public void I2C_Read_Port_PileUp()
        {
            StartCondition_PileUp();
            SendByteAndCheckACK_PileUp((byte)(0x60 | (Ds << 1)), ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp(0x2f, ref ReadCnt, ref AckCnt);
            StartCondition_PileUp();
            SendByteAndCheckACK_PileUp((byte)(0x61 | (Ds << 1)), ref ReadCnt, ref AckCnt);
            ReadMode_PileUp();
            for (int i = 0; i < 3; i++) ReadByte_PileUp(Ack, ref ReadCnt);
            ReadByte_PileUp(Nack, ref ReadCnt);
            Immediate_PileUp();
            StopCondition_PileUp();
        }

        /// <summary>
        /// Port read over SPI; it opens with an extra 0x80,0x18,0x0B group before the usual
        /// 0x80,0x10,0x0B group, and its width is one byte per axis, e.g. AxisConts 4 gives width 4
        /// and four fill bytes.
        /// </summary>
        public void SPI_Read_Port_PileUp()
        {
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x0b;

            PileUpBuffer[index++] = 0x80;                    // 
            PileUpBuffer[index++] = 0x10;
            PileUpBuffer[index++] = 0x0b;

            PileUpBuffer[index++] = 0x35;                    // 
            PileUpBuffer[index++] = (byte)AxisConts;				// Width LSB
            PileUpBuffer[index++] = 0x00;				// Width MSB
            PileUpBuffer[index++] = (byte)(0x3f | (Ds << 6));	//Byte 1
            for (int i = 0; i < AxisConts; i++) PileUpBuffer[index++] = 0;// Byte 2
            PileUpBuffer[index++] = 0x80; // PIL_COMNR_REPEAT
            PileUpBuffer[index++] = 0x18;	// Repeat time LSB
            PileUpBuffer[index++] = 0x0b;	// LSI Repeat COM


            PileUpBuffer[index++] = 0x87;	// LSI Repeat Exit COM


        }
        public override void Read_Port_PileUp()
        {
            if (BusType == 0)
            {
                SPI_Read_Port_PileUp();
            }
            else
            {
                I2C_Read_Port_PileUp();
            }
        }

        /// <summary>
        /// Copies AxisConts port bytes from ReadBuffer starting at ofset, but only when AckCheck
        /// returns 0; on a mismatch port keeps its old values and a modal message box blocks the
        /// calling thread until it is dismissed.
        /// </summary>
        public void I2C_PickUpPort(int ofset)
        {
            if (AckCheck(ReadBuffer, ref AckCnt) == 0)
            {
                for (int i = 0; i < AxisConts; i++)
                {
                    port[i] = ReadBuffer[i + ofset];
                }

            }
            else
            {
                System.Windows.Forms.MessageBox.Show("ReadStatus Ack mismach", "Error");
            }
        }

        /// <summary>
        /// SPI replies carry no acknowledge bytes, so the bytes are taken directly; with ofset 1
        /// and AxisConts 4 the ports come from ReadBuffer[1] to [4].
        /// </summary>
        public void SPI_PickUpPort(int ofset)
        {
            for (int i = 0; i < AxisConts; i++)
            {
                port[i] = ReadBuffer[i + ofset];
            }
        }
        /// <summary>
        /// The same data lands at different positions in SPI and I2C replies, so callers pass both
        /// offsets and only the one for the active bus is used.
        /// </summary>
        public override void PickUpPort(int SpiOfset, int I2cOfset)
        {
            if (BusType == 0)
            {
                SPI_PickUpPort(SpiOfset);
            }
            else
            {
                I2C_PickUpPort(I2cOfset);
            }
        }

        /// <summary>
        /// Single port read: reset the pile-up, build, send, read back, then parse at SPI offset 1
        /// or I2C offset 3. PickUpPort runs even when the send or read failed, and then parses
        /// whatever ReadBuffer last held.
        /// </summary>
        public override FTDI.FT_STATUS ReadPort()
        {
            FTDI.FT_STATUS ftStatus = 0;
            UInt32 ReadBufferCount = 0;

            index = 0;
            ReadCnt = 0;

            Read_Port_PileUp();

            ftStatus = SendUsb();
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                ftStatus = ReadUsb(ref ReadBuffer, ref ReadBufferCount);
            }
            PickUpPort(1, 3);

            return ftStatus;
        }

        /// <summary>
        /// Register read over I2C: command 0x1F, then the low byte of comm, then a repeated start
        /// in read mode and AxisConts*2 data bytes with the last one Nack; e.g. AxisConts 4 reads
        /// seven acked bytes and one Nack.
        /// </summary>
        public void I2C_Read_REG_PileUp(int comm)
        {
            StartCondition_PileUp();
            SendByteAndCheckACK_PileUp((byte)(0x60 | (Ds << 1)), ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp(0x1f, ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp((byte)(comm & 0xff), ref ReadCnt, ref AckCnt);
            StartCondition_PileUp();
            SendByteAndCheckACK_PileUp((byte)(0x61 | (Ds << 1)), ref ReadCnt, ref AckCnt);
            ReadMode_PileUp();
            for (int i = 0; i < AxisConts * 2 - 1; i++) ReadByte_PileUp(Ack, ref ReadCnt);
            ReadByte_PileUp(Nack, ref ReadCnt);
            Immediate_PileUp();
            StopCondition_PileUp();
        }
        /// <summary>
        /// SPI register read for all axes at once; cmd is 0x0F when used, which sets the same low
        /// four bits that the axis masks 1, 2, 4 and 8 use in Jsc. The width is AxisConts*2+1
        /// because comm follows Byte 1 ahead of the two fill bytes per axis, e.g. 9 for four axes.
        /// </summary>
        public void SPI_Read_REG_PileUp(int comm)
        {
            byte cmd = 0x01;//単軸リード

            cmd = 0x0F;//多軸リード


            // Read PSTS Kick LSI
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x10;
            PileUpBuffer[index++] = 0x0B;

            PileUpBuffer[index++] = 0x35;
            PileUpBuffer[index++] = (byte)(AxisConts * 2 + 1);				// Width LSB
            PileUpBuffer[index++] = 0x00;				// Width MSB
            // Ds is shifted left by 6 in this SPI Byte 1, while the I2C builders shift it left by
            // 1 into the address byte.
            PileUpBuffer[index++] = (byte)(cmd | (Ds << 6));
            PileUpBuffer[index++] = (byte)comm;
            for (int j = 0; j < AxisConts; j++)
            {
                PileUpBuffer[index++] = 0;
                PileUpBuffer[index++] = 0;
            }
            PileUpBuffer[index++] = 0x80; // PIL_COMNR_REPEAT
            PileUpBuffer[index++] = 0x18;	// Repeat time LSB
            PileUpBuffer[index++] = 0x0B;	// LSI Repeat COM

            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x0B;	// LSI Repeat NEXT COM

            PileUpBuffer[index++] = 0x87;	// LSI Repeat Exit COM
        }
        public override void Read_REG_PileUp(int comm)
        {
            if (BusType == 0)
            {
                SPI_Read_REG_PileUp(comm);
            }
            else
            {
                I2C_Read_REG_PileUp(comm);
            }
        }


        /// <summary>
        /// I2C status parse: axis i takes ReadBuffer[ofset+3+2i] as Byte0 and the next byte as
        /// Byte1; with ofset 0, axis 0 uses [3] and [4] and axis 3 uses [9] and [10]. Byte2 and
        /// Byte3 are zeroed so that Word holds only those two bytes.
        /// </summary>
        public void I2C_PickUpStatus(int ofset)
        {
            if (AckCheck(ReadBuffer, ref AckCnt) == 0)
            {
                TBytes tmp = new TBytes(); ;
                tmp.Byte2 = 0;
                tmp.Byte3 = 0;


                for (int i = 0, ii = 0; i < AxisConts; i++)
                {
                    ii = (i * 2) + ofset + 3;
                    tmp.Byte0 = ReadBuffer[ii];
                    tmp.Byte1 = ReadBuffer[ii + 1];
                    MSTS[i] = tmp.Word;
                }

            }
            else
            {
                System.Windows.Forms.MessageBox.Show("ReadStatus Ack mismach", "Error");
            }
        }

        /// <summary>
        /// The SPI status parse ignores ofset and always starts at ReadBuffer[1], so status must be
        /// the first thing piled; axis i uses [1+2i] and [2+2i], e.g. axis 3 uses [7] and [8].
        /// </summary>
        public void SPI_PickUpStatus(int ofset)
        {
            TBytes tmp = new TBytes(); ;
            tmp.Byte2 = 0;
            tmp.Byte3 = 0;


            for (int i = 0, ii = 0; i < AxisConts; i++)
            {
                ii = (i * 2) + 1;
                tmp.Byte0 = ReadBuffer[ii];
                tmp.Byte1 = ReadBuffer[ii + 1];
                MSTS[i] = tmp.Word;
            }
        }
        public override void PickUpStatus(int ofset)
        {
            if (BusType == 0)
            {
                SPI_PickUpStatus(ofset);
            }
            else
            {
                I2C_PickUpStatus(ofset);
            }
        }


        /// <summary>
        /// The I2C register data start one byte later than status, at ReadBuffer[ofset+4+2i], and
        /// are stored per axis in REGD[axis, TargetReg].
        /// </summary>
        public void I2C_PickUpRegdat(int TargetReg, int ofset)
        {
            if (AckCheck(ReadBuffer, ref AckCnt) == 0)
            {
                TBytes tmp = new TBytes();
                tmp.Byte2 = 0;
                tmp.Byte3 = 0;

                for (int i = 0; i < AxisConts; i++)
                {
                    int ii = (i * 2) + ofset + 4;
                    tmp.Byte0 = ReadBuffer[ii];
                    tmp.Byte1 = ReadBuffer[ii + 1];
                    REGD[i, TargetReg] = tmp.Word;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("ReadReg Ack mismach", "Error");
            }
        }

        /// <summary>
        /// The SPI register parse reads ReadBuffer[ofset+2+2i] and the next byte; with ofset 0,
        /// axis 0 uses [2] and [3] and axis 3 uses [8] and [9].
        /// </summary>
        public void SPI_PickUpRegdat(int TargetReg, int ofset)
        {
            TBytes tmp = new TBytes();

            for (int i = 0; i < AxisConts; i++)
            {
                int ii = (i * 2) + ofset;
                tmp.Byte0 = ReadBuffer[ii + 2];
                tmp.Byte1 = ReadBuffer[ii + 3];
                REGD[i, TargetReg] = tmp.Word;
            }
        }
        public override void PickUpRegdat(int TargetReg, int ofset)
        {
            if (BusType == 0)
            {
                SPI_PickUpRegdat(TargetReg, ofset);
            }
            else
            {
                I2C_PickUpRegdat(TargetReg, ofset);
            }
        }



        /// <summary>
        /// Status and port are piled into one buffer and sent in one USB write, so a single ReadUsb
        /// returns both; the port offsets 10 (SPI) and 14 (I2C) assume the status bytes come first.
        /// For SPI with AxisConts 4, status fills [1]..[8], one byte follows, and the ports sit at
        /// [10]..[13].
        /// </summary>
        public override FTDI.FT_STATUS Read_STATUS()
        {
            FTDI.FT_STATUS ftStatus = 0;
            UInt32 ReadBufferCount = 0;

            index = 0;
            ReadCnt = 0;

            Read_Status_PileUp();
            Read_Port_PileUp();

            ftStatus = SendUsb();
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                ftStatus = ReadUsb(ref ReadBuffer, ref ReadBufferCount);
            }
            PickUpStatus(0);
            PickUpPort(10, 14);
            return ftStatus;
        }

        /// <summary>
        /// Like Read_STATUS, but it passes the expected byte count to LSI_Read_first instead of
        /// calling ReadUsb, and it parses only when both the send and the read succeed.
        /// </summary>
        public override FTDI.FT_STATUS Read_STATUS_first()
        {
            FTDI.FT_STATUS ftStatus = 0;
            UInt32 ReadBufferCount = 0;

            index = 0;
            ReadCnt = 0;
            AckCnt = 0;

            Read_Status_PileUp();
            // For I2C the expected length is the acknowledge count each builder adds plus its data
            // bytes: two per axis for status, one per axis for port. AckCnt is zeroed between the
            // builders so each share can be measured, then restored to the sum so later AckCheck
            // calls see the total.
            ReadBufferCount = AckCnt + (uint)AxisConts * 2;
            uint tmpAc = AckCnt;
            AckCnt = 0;
            Read_Port_PileUp();
            ReadBufferCount = ReadBufferCount + AckCnt + (uint)AxisConts;
            AckCnt = AckCnt + tmpAc;

            if (BusType == 0)
            {
                // SPI has no acknowledge bytes, so the count is just the two transfers' sizes, 1 +
                // 2*AxisConts + 1 + AxisConts; e.g. 14 for four axes, which matches the port
                // offset 10 used below.
                ReadBufferCount = 0x1 + (uint)AxisConts * 2 + 0x1 + (uint)AxisConts;
            }

            ftStatus = SendUsb();
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                ftStatus = fm1.hFTDI.LSI_Read_first(ref ReadBuffer, ref ReadBufferCount);
            }
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                PickUpStatus(0);
                PickUpPort(10, 14);
            }

            return ftStatus;
        }

        /// <summary>
        /// RegR maps the register slot TargetReg to the command byte sent to the device, and the
        /// value read back is stored under the same slot in REGD. Parsing runs even when the USB
        /// calls failed.
        /// </summary>
        public override FTDI.FT_STATUS Read_REG(int TargetReg)
        {
            FTDI.FT_STATUS ftStatus = 0;
            UInt32 ReadBufferCount = 0;

            index = 0;
            ReadCnt = 0;

            Read_REG_PileUp((byte)RegR[TargetReg]);

            ftStatus = SendUsb();
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                ftStatus = ReadUsb(ref ReadBuffer, ref ReadBufferCount);
            }
            PickUpRegdat(TargetReg, 0);
            return ftStatus;
        }


        /// <summary>
        /// I2C register write: address, 0x10 combined with the axis mask Jsc, the register command
        /// comm, then the low and high bytes of RegD. Only bits 0..15 of RegD are sent, e.g. RegD
        /// 0x12345 sends 0x45 then 0x23.
        /// </summary>
        public void I2C_Write_REG_PileUp(uint RegD, byte Jsc, byte comm)
        {
            TBytes w;
            w.Byte0 = 0;// LSB
            w.Byte1 = 0;// MSB
            w.Byte2 = 0;// nuLL
            w.Byte3 = 0;// nuLL
            w.Word = RegD;

            StartCondition_PileUp();
            SendByteAndCheckACK_PileUp((byte)(0x60 | (Ds << 1)), ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp((byte)(0x10 | (int)Jsc), ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp(comm, ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp(w.Byte0, ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp(w.Byte1, ref ReadCnt, ref AckCnt);
            StopCondition_PileUp();
        }
        /// <summary>
        /// SPI register write: width 3 covers comm and the two data bytes after Byte 1, and the low
        /// 16 bits of RegD are split by explicit masking and shifting; two 0x80,0x18,0x0B groups
        /// close the entry.
        /// </summary>
        public void SPI_Write_REG_PileUp(uint RegD, byte Jsc, byte comm)
        {
            TBytes w;
            w.Byte0 = 0;// LSB
            w.Byte1 = 0;// MSB
            w.Byte2 = 0;// nuLL
            w.Byte3 = 0;// nuLL
            w.Word = RegD;

            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x10;
            PileUpBuffer[index++] = 0x0B;

            PileUpBuffer[index++] = 0x11;
            PileUpBuffer[index++] = 3;								// Width LSB
            PileUpBuffer[index++] = 0;								// Width MSB
            PileUpBuffer[index++] = (byte)((Jsc) | (Ds << 6));			//Byte 1

            PileUpBuffer[index++] = comm;		// Byte 2

            w.Byte0 = (byte)(RegD & 0xff);         // LSB
            w.Byte1 = (byte)((RegD >> 8) & 0xff);  // MSB
            PileUpBuffer[index++] = w.Byte0;
            PileUpBuffer[index++] = w.Byte1;

            PileUpBuffer[index++] = 0x80; // PIL_COMNR_REPEAT
            PileUpBuffer[index++] = 0x18;	// Repeat time LSB
            PileUpBuffer[index++] = 0x0B;	// LSI Repeat COM

            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x0B;	// LSI Repeat COM
        }
        public override void Write_REG_PileUp(uint RegD, byte Jsc, byte comm)
        {
            if (BusType == 0)
            {
                SPI_Write_REG_PileUp(RegD, Jsc, comm);
            }
            else
            {
                I2C_Write_REG_PileUp(RegD, Jsc, comm);
            }
        }


        /// <summary>
        /// I2C command write: address, then the axis mask Jsc without the 0x10 that register writes
        /// add, then comm, then stop.
        /// </summary>
        public void I2C_Write_COM_PileUp(byte Jsc, byte comm)
        {
            StartCondition_PileUp();
            SendByteAndCheckACK_PileUp((byte)(0x60 | (Ds << 1)), ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp((byte)(0x0 | (int)Jsc), ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp(comm, ref ReadCnt, ref AckCnt);
            StopCondition_PileUp();
        }
        /// <summary>
        /// SPI command write with width 1 for the single comm byte after Byte 1, followed by three
        /// 0x80,0x18,0x0B groups instead of the two used after a register write.
        /// </summary>
        public void SPI_Write_COM_PileUp(byte Jsc, byte comm)
        {
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x10;
            PileUpBuffer[index++] = 0x0B;

            PileUpBuffer[index++] = 0x11;
            PileUpBuffer[index++] = 1;								// Width LSB
            PileUpBuffer[index++] = 0;								// Width MSB
            PileUpBuffer[index++] = (byte)((Jsc) | (Ds << 6));			//Byte 1

            PileUpBuffer[index++] = comm;		// Byte 2

            PileUpBuffer[index++] = 0x80; // PIL_COMNR_REPEAT
            PileUpBuffer[index++] = 0x18;	// Repeat time LSB
            PileUpBuffer[index++] = 0x0B;	// LSI Repeat COM

            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x0B;	// LSI Repeat COM

            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x0B;	// LSI Repeat COM
        }
        public override void Write_COM_PileUp(byte Jsc, byte comm)
        {
            if (BusType == 0)
            {
                SPI_Write_COM_PileUp(Jsc, comm);
            }
            else
            {
                I2C_Write_COM_PileUp(Jsc, comm);
            }
        }
        /// <summary>
        /// Sends one command at once and, when the write succeeds, reads back and checks the
        /// acknowledges; the SPI path below writes without reading and returns only the write
        /// status.
        /// </summary>
        public FTDI.FT_STATUS I2C_Write_COM(byte Jsc, byte comm)
        {
            FTDI.FT_STATUS ftStatus = 0;
            UInt32 ReadBufferCount = 0;

            index = 0;
            ReadCnt = 0;

            Write_COM_PileUp(Jsc, comm);

            ftStatus = SendUsb();
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                ftStatus = ReadUsb(ref ReadBuffer, ref ReadBufferCount);
                if (ftStatus == FTDI.FT_STATUS.FT_OK)
                {
                    if (AckCheck(ReadBuffer, ref AckCnt) != 0)
                    {
                        System.Windows.Forms.MessageBox.Show("InitGenerator Ack mismach", "Error");
                    }
                }
            }
            return ftStatus;
        }
        public FTDI.FT_STATUS SPI_Write_COM(byte Jsc, byte comm)
        {
            FTDI.FT_STATUS ftStatus = 0;

            index = 0;

            Write_COM_PileUp(Jsc, comm);

            ftStatus = SendUsb();

            return ftStatus;
        }
        public override FTDI.FT_STATUS Write_COM(byte Jsc, byte comm)
        {
            if (BusType == 0)
            {
                return SPI_Write_COM(Jsc, comm);
            }
            else
            {
                return I2C_Write_COM(Jsc, comm);
            }
        }

        /// <summary>
        /// Writes the first index bytes of PileUpBuffer in one USB transfer, then resets index and
        /// ReadCnt so the next operation starts a fresh buffer. With nothing piled it writes
        /// nothing and returns FT_OTHER_ERROR, which is why callers that may pile nothing check
        /// index first.
        /// </summary>
        public override FTDI.FT_STATUS SendUsb()
        {
            FTDI.FT_STATUS ftStatus = 0;

            if (index > 0)
            {
                ftStatus = fm1.hFTDI.LSI_Write(PileUpBuffer, index);
                index = 0;
                ReadCnt = 0;
            }
            else
            {
                ftStatus = FTDI.FT_STATUS.FT_OTHER_ERROR;
            }

            return ftStatus;
        }

        /// <summary>
        /// The ReadBuffer parameter shadows the field of the same name; callers pass the field, so
        /// through ref it receives the data read by the form's FTDI wrapper.
        /// </summary>
        public override FTDI.FT_STATUS ReadUsb(ref byte[] ReadBuffer, ref UInt32 numBytesRead)
        {
            FTDI.FT_STATUS ftStatus = 0;

            ftStatus = fm1.hFTDI.LSI_Read(ref ReadBuffer, ref numBytesRead);
            return ftStatus;
        }

        /// <summary>
        /// Clears MSTS, SSTS and the first 40 REGD slots for each of the AxisConts axes.
        /// </summary>
        public override void InitDatas()
        {
            for (int i = 0; i < AxisConts; i++)
            {
                MSTS[i] = 0;
                SSTS[i] = 0;
                for (int j = 0; j < 40; j++)
                {
                    REGD[i, j] = 0;
                }
            }
        }
        /// <summary>
        /// Does nothing and returns FT_OK (0) when InitAxis is 0. Otherwise it piles RENV1 and
        /// RENV2 writes from c_renv1 and c_renv2 for every axis up to AxisConts, plus, for axes
        /// whose bit is set in InitAxis, every nonzero c_scom entry (type 0) or c_ucom entry (other
        /// types); all of it goes out in one USB write.
        /// </summary>
        public override FTDI.FT_STATUS InitPulseGenelator(int type)
        {
            FTDI.FT_STATUS ftStatus = 0;
            UInt32 ReadBufferCount = 0;
            if (InitAxis > 0)
            {
                index = 0;
                ReadCnt = 0;
                // tmp is the one-hot axis mask passed as Jsc, 1, 2, 4, 8 for axes 0..3, and is
                // also tested against InitAxis; e.g. InitAxis 0x5 selects axes 0 and 2.
                int tmp = 1;
                for (int i = 0; i < AxisConts; i++)
                {
                    Write_REG_PileUp(c_renv1[i], (byte)tmp, (byte)RegW[RENV1]);
                    Write_REG_PileUp(c_renv2[i], (byte)tmp, (byte)RegW[RENV2]);
                    // Log lines are appended to MessStr, advancing MessCnts after each; RENV lines
                    // are written only for type 0 and port lines for either type, and all are
                    // suppressed when DoNotHighlight is checked.
                    if (!fm1.DoNotHighlight.Checked && type == 0)
                    {
                        fm1.MessStr[fm1.MessCnts++] = ("   RENV1_" + AxisN[i] + " = " + c_renv1[i].ToString("X08") + "h");
                        fm1.MessStr[fm1.MessCnts++] = ("   RENV2_" + AxisN[i] + " = " + c_renv2[i].ToString("X08") + "h");
                    }
                    if ((InitAxis & tmp) != 0)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (type == 0)
                            {
                                if (c_scom[i, j] != 0)
                                {
                                    Write_COM_PileUp((byte)tmp, (byte)c_scom[i, j]);
                                    if (!fm1.DoNotHighlight.Checked)
                                    {
                                        fm1.MessStr[fm1.MessCnts++] = ("   " + "PORT" + j.ToString() + "_" + AxisN[i] + " = " + c_scom[i, j].ToString("X02") + "h");
                                    }
                                }
                            }
                            else
                            {
                                if (c_ucom[i, j] != 0)
                                {
                                    Write_COM_PileUp((byte)tmp, (byte)c_ucom[i, j]);
                                    if (!fm1.DoNotHighlight.Checked)
                                    {
                                        fm1.MessStr[fm1.MessCnts++] = ("   " + "PORT" + j.ToString() + "_" + AxisN[i] + " = " + c_ucom[i, j].ToString("X02") + "h");
                                    }
                                }
                            }
                        }
                    }
                    tmp <<= 1;
                }
                InitDatas();
                ftStatus = SendUsb();
                // Only I2C reads back, to check the acknowledges for all the piled writes; SPI
                // returns the write status.
                if (ftStatus == FTDI.FT_STATUS.FT_OK && BusType == 1)
                {
                    ftStatus = ReadUsb(ref ReadBuffer, ref ReadBufferCount);
                    if (ftStatus == FTDI.FT_STATUS.FT_OK)
                    {
                        if (AckCheck(ReadBuffer, ref AckCnt) != 0)
                        {
                            System.Windows.Forms.MessageBox.Show("InitGenerator Ack mismach", "Error");
                        }
                    }
                }
            }
            return ftStatus;
        }
        /// <summary>
        /// Sends every nonzero c_ucom command for the axes in InitAxis. If no axis has one, nothing
        /// is piled, SendUsb is skipped and FT_OK (0) is returned instead of FT_OTHER_ERROR.
        /// </summary>
        public override FTDI.FT_STATUS UndoPulseGenelator()
        {
            FTDI.FT_STATUS ftStatus = 0;
            UInt32 ReadBufferCount = 0;

            index = 0;
            ReadCnt = 0;
            int tmp = 1;

            for (int i = 0; i < AxisConts; i++)
            {
                if ((InitAxis & tmp) != 0)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if (c_ucom[i, j] != 0)
                        {
                            Write_COM_PileUp((byte)tmp, (byte)c_ucom[i, j]);
                        }
                    }
                }
                tmp <<= 1;
            }
            if (index > 0)
            {
                ftStatus = SendUsb();
            }
            return ftStatus;
        }

        /// <summary>
        /// Sends the nonzero c_scom commands for the axes whose bit is set in Axis; unlike
        /// UndoPulseGenelator it calls SendUsb unconditionally, so an empty selection returns
        /// FT_OTHER_ERROR.
        /// </summary>
        public override FTDI.FT_STATUS ChangeExcitation_ON(int Axis)
        {
            FTDI.FT_STATUS ftStatus = 0;
            UInt32 ReadBufferCount = 0;

            index = 0;
            ReadCnt = 0;
            int tmp = 1;

            for (int i = 0; i < AxisConts; i++)
            {
                if ((Axis & tmp) != 0)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if (c_scom[i, j] != 0)
                        {
                            Write_COM_PileUp((byte)tmp, (byte)c_scom[i, j]);
                        }
                    }
                }
                tmp <<= 1;
            }
            ftStatus = SendUsb();
            return ftStatus;
        }

        /// <summary>
        /// Same as ChangeExcitation_ON but sends the c_ucom commands.
        /// </summary>
        public override FTDI.FT_STATUS ChangeExcitation_OFF(int Axis)
        {
            FTDI.FT_STATUS ftStatus = 0;
            UInt32 ReadBufferCount = 0;

            index = 0;
            ReadCnt = 0;
            int tmp = 1;

            for (int i = 0; i < AxisConts; i++)
            {
                if ((Axis & tmp) != 0)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if (c_ucom[i, j] != 0)
                        {
                            Write_COM_PileUp((byte)tmp, (byte)c_ucom[i, j]);
                        }
                    }
                }
                tmp <<= 1;
            }
            ftStatus = SendUsb();
            return ftStatus;
        }

        /// <summary>
        /// Returns a mask fe and, when type is 1, also sends per-axis sequences chosen by com. fe
        /// has one nibble per axis at bits 4i: bit 0 if the axis has any nonzero c_scom entry, bit
        /// 1 for any nonzero c_ucom entry, bit 2 if c_renv1 matched one of the two bit fields
        /// below; e.g. axis 1 with all three gives 0x70. Fixed arrays of four are used whatever
        /// AxisConts is.
        /// </summary>
        public override int ChangeExcitation_General(int Axis, ushort com, int type)
        {
            FTDI.FT_STATUS ftStatus = 0;
            UInt32 ReadBufferCount = 0;
            UInt32[] w_renv1 = new UInt32[4];
            for (int i = 0; i < 4; i++)
            {
                w_renv1[i] = c_renv1[i];
            }
            UInt32[] w_scom = new UInt32[4];
            UInt32[] w_ucom = new UInt32[4];
            int fe = 0;
            // w_scom keeps the first nonzero c_scom entry per axis, or 0 when there is none.
            for (int i = 0, tmp = 1, ie = 1; i < 4; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (c_scom[i, j] != 0)
                    {
                        w_scom[i] = c_scom[i, j];
                        w_ucom[i] = c_ucom[i, j];
                        fe |= ie;
                        break;
                    }
                }
                tmp <<= 1;
                ie <<= 4;
            }
            // w_ucom ends up as the first nonzero c_ucom entry, or 0 when there is none, because
            // the first loop's provisional value is itself a c_ucom entry.
            for (int i = 0, tmp = 1, ie = 2; i < 4; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (c_ucom[i, j] != 0)
                    {
                        w_ucom[i] = c_ucom[i, j];
                        fe |= ie;
                        break;
                    }
                }
                tmp <<= 1;
                ie <<= 4;
            }
            UInt32[] w_ucom_b = new UInt32[4];
            UInt32[] w_ucom_a = new UInt32[4];

            for (int i = 0, tmp = 1, ie = 4; i < 4; i++)
            {
                // If both bits of the 0xC00 field are set, the working copy of RENV1 gets that
                // field changed to 01 (bits 10 and 11 cleared, bit 10 set), e.g. 0x0C05 becomes
                // 0x0405; otherwise the 0xC000 field is handled the same way, e.g. 0xC001 becomes
                // 0x4001. Bit 4 of c_renv2 decides which command value goes into w_ucom_b and
                // which into w_ucom_a; axes matching neither field keep 0 in both.
                if ((c_renv1[i] & 0xc00) == 0xc00)
                {
                    if ((c_renv2[i] & 0x0010) == 0x10)
                    {
                        w_ucom_b[i] = 0x19;
                        w_ucom_a[i] = 0x11;
                    }
                    else
                    {
                        w_ucom_b[i] = 0x11;
                        w_ucom_a[i] = 0x19;
                    }
                    fe |= ie;
                    w_renv1[i] = w_renv1[i] & 0xf3ff;
                    w_renv1[i] = w_renv1[i] | 0x400;
                }
                else if ((c_renv1[i] & 0xc000) == 0xc000)
                {
                    if ((c_renv2[i] & 0x0010) == 0x10)
                    {
                        w_ucom_b[i] = 0x1B;
                        w_ucom_a[i] = 0x13;
                    }
                    else
                    {
                        w_ucom_b[i] = 0x13;
                        w_ucom_a[i] = 0x1B;
                    }
                    fe |= ie;
                    w_renv1[i] = w_renv1[i] & 0x3fff;
                    w_renv1[i] = w_renv1[i] | 0x4000;
                }
                tmp <<= 1;
                ie <<= 4;
            }
            index = 0;
            // Any type other than 1 sends nothing and only returns fe.
            if (type == 1)
            {
                for (int i = 0, tmp = 1, shift = 0; i < 4; i++)
                {
                    // Each axis takes its own 4-bit selector from com, axis 0 in the low nibble;
                    // e.g. com 0x0031 runs case 1 on axis 0 and case 3 on axis 1. Selectors 0 and
                    // 5..15 leave the axis alone and its InitAxisSub bit unchanged.
                    int sub = (com >> shift) & 0x0f;
                    switch (sub)
                    {
                        case 1:
                            Write_REG_PileUp(w_renv1[i], (byte)tmp, (byte)RegW[RENV1]);
                            Write_COM_PileUp((byte)tmp, (byte)w_ucom[i]);
                            Write_COM_PileUp((byte)tmp, (byte)w_ucom_b[i]);
                            fm1.InitAxisSub |= tmp;
                            break;
                        case 2:
                            Write_REG_PileUp(w_renv1[i], (byte)tmp, (byte)RegW[RENV1]);
                            Write_COM_PileUp((byte)tmp, (byte)w_scom[i]);
                            Write_COM_PileUp((byte)tmp, (byte)w_ucom_b[i]);
                            fm1.InitAxisSub |= tmp;
                            break;
                        case 3:
                            Write_REG_PileUp(w_renv1[i], (byte)tmp, (byte)RegW[RENV1]);
                            Write_COM_PileUp((byte)tmp, (byte)w_scom[i]);
                            Write_COM_PileUp((byte)tmp, (byte)w_ucom_a[i]);
                            fm1.InitAxisSub |= tmp;
                            break;
                        // Unlike cases 1 to 3, case 4 sends the commands first and then writes the
                        // unmodified c_renv1, putting back the original RENV1 value.
                        case 4:
                            Write_COM_PileUp((byte)tmp, (byte)w_scom[i]);
                            Write_COM_PileUp((byte)tmp, (byte)w_ucom_b[i]);
                            Write_REG_PileUp(c_renv1[i], (byte)tmp, (byte)RegW[RENV1]);
                            fm1.InitAxisSub |= tmp;
                            break;
                    }
                    tmp <<= 1;
                    shift += 4;
                }
                // The guard keeps an all-idle com from producing FT_OTHER_ERROR in SendUsb;
                // ftStatus is not returned either way.
                if (index > 0)
                {
                    ftStatus = SendUsb();
                }
            }
            return fe;
        }

        /// <summary>
        /// Parses AxisConts 16-bit counts from ReadBuffer[2+2i] and the next byte and sign-extends
        /// them: when the top bit of Byte1 is set, MAX_TAG is subtracted, e.g. bytes 0xFE, 0xFF
        /// give 0xFFFE and then -2.
        /// </summary>
        public void SPI_PicUpCounter()
        {
            TBytes tmp = new TBytes(); ;
            tmp.Byte2 = 0;
            tmp.Byte3 = 0;
            for (int i = 0, ii = 0; i < AxisConts; i++)
            {
                ii = (i * 2) + 2;
                tmp.Byte0 = ReadBuffer[ii];
                tmp.Byte1 = ReadBuffer[ii + 1];
                if ((tmp.Byte1 & 0x80) == 0)
                {
                    Counter[i] = (int)tmp.Word;
                }
                else
                {
                    Counter[i] = (int)tmp.Word - MAX_TAG;
                }
            }
        }
        /// <summary>
        /// The I2C counter parse starts at ReadBuffer[7+2i] after the acknowledge check and stores
        /// the 16-bit value without sign extension.
        /// </summary>
        public void I2C_PicUpCounter()
        {
            if (AckCheck(ReadBuffer, ref AckCnt) == 0)
            {
                TBytes tmp = new TBytes(); ;
                tmp.Byte2 = 0;
                tmp.Byte3 = 0;
                for (int i = 0, ii = 0; i < AxisConts; i++)
                {
                    ii = (i * 2) + 7;
                    tmp.Byte0 = ReadBuffer[ii];
                    tmp.Byte1 = ReadBuffer[ii + 1];
                    Counter[i] = (int)tmp.Word;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("ReadStatus Ack mismach", "Error");
            }
        }
        public void PicUpCounter()
        {
            if (BusType == 0)
            {
                SPI_PicUpCounter();
            }
            else
            {
                I2C_PicUpCounter();
            }
        }
        /// <summary>
        /// Piles a counter read whose reply PicUpCounter parses at fixed offsets, so the two must
        /// be used together.
        /// </summary>
        public void Read_Counter_PileUp()
        {
            if (BusType == 0)
            {
                SPI_Read_Counter_PileUp();
            }
            else
            {
                I2C_Read_Counter_PileUp();
            }
        }

        /// <summary>
        /// Two SPI transfers: first a width-1 write of command 0x24 with all four axis bits (0x0F),
        /// padded by three 0x80,0x18,0x0B groups; then a width-9 read of register code 0xDA with
        /// eight fill bytes, two per axis for four axes, fixed whatever AxisConts is.
        /// </summary>
        public void SPI_Read_Counter_PileUp()
        {
            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x10;
            PileUpBuffer[index++] = 0x0b;

            PileUpBuffer[index++] = 0x11;
            PileUpBuffer[index++] = 1;				// Width LSB
            PileUpBuffer[index++] = 0;				// Width MSB
            PileUpBuffer[index++] = (byte)(0x0F | (Ds << 6));	//Byte 1
            PileUpBuffer[index++] = 0x24;                       // Byte 2
            PileUpBuffer[index++] = 0x80; // PIL_COMNR_REPEAT
            PileUpBuffer[index++] = 0x18;	// Repeat time LSB
            PileUpBuffer[index++] = 0x0b;	// LSI Repeat COM

            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x0b;	// LSI Repeat COM

            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x18;
            PileUpBuffer[index++] = 0x0b;	// LSI Repeat COM

            PileUpBuffer[index++] = 0x80;
            PileUpBuffer[index++] = 0x10;
            PileUpBuffer[index++] = 0x0b;

            PileUpBuffer[index++] = 0x35;
            PileUpBuffer[index++] = 9;				// Width LSB
            PileUpBuffer[index++] = 0;				// Width MSB
            PileUpBuffer[index++] = (byte)(0x0F | (Ds << 6));	//Byte 1
            PileUpBuffer[index++] = 0xda;			// Byte 2

            PileUpBuffer[index++] = 0;				// LSI Read Byte
            PileUpBuffer[index++] = 0;				// LSI Read Byte
            PileUpBuffer[index++] = 0;				// LSI Read Byte
            PileUpBuffer[index++] = 0;				// LSI Read Byte
            PileUpBuffer[index++] = 0;				// LSI Read Byte
            PileUpBuffer[index++] = 0;				// LSI Read Byte
            PileUpBuffer[index++] = 0;				// LSI Read Byte
            PileUpBuffer[index++] = 0;				// LSI Read Byte

            PileUpBuffer[index++] = 0x80; // PIL_COMNR_REPEAT
            PileUpBuffer[index++] = 0x18;	// Repeat time LSB
            PileUpBuffer[index++] = 0x0b;	// LSI Repeat COM

            PileUpBuffer[index++] = 0x87;	// LSI Repeat Exit COM
        }

        /// <summary>
        /// A complete write of command 0x24 ending in a stop, then the register read of 0xDA built
        /// by I2C_Read_REG_PileUp, so both transactions share one buffer and one USB write.
        /// </summary>
        public void I2C_Read_Counter_PileUp()
        {
            StartCondition_PileUp();
            SendByteAndCheckACK_PileUp((byte)(0x60 | (Ds << 1)), ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp(0x0F, ref ReadCnt, ref AckCnt);
            SendByteAndCheckACK_PileUp(0x24, ref ReadCnt, ref AckCnt);
            StopCondition_PileUp();
            I2C_Read_REG_PileUp(0xda);
        }
    }
}
