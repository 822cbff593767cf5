/*
 * Drives a four-axis pulse generator over an FTDI or BLE link using a framed byte protocol, and
 * turns the flowchart held by Form1 into register values, sample C++ sources and I2C/SPI register
 * text. Most operations pile bytes into the shared PileUpBuffer at index. SendUsb then frames them
 * with a length byte and two sums, sends them, fills ReadBuffer and resets index, and the PickUp
 * methods decode fixed reply offsets into MSTS, REGD, port and Counter. Because buffer and index
 * are shared, a pile must be sent before another sending method runs, or saved first as
 * OneSetExecute does. SetInitial_datas must fill RegR, RegW and CT before they are used.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using FTD2XX_NET;
using Culc_PCL;

namespace MP_Builder
{
  //======================================
  // PSPC4 Non ARC
  //======================================
  public class accessPulseGenelator_PSPC4_UART : accessPulseGenelator
  {
    /// <summary>
    /// 2^16. A 16-bit reading whose top bit is set has this subtracted to give its signed value, so
    /// 0xFFFE becomes 65534 - 65536 = -2. SendDatas also rejects DataPoint counts at or above it.
    /// </summary>
    const int MAX_TAG     = 0x10000;
    /// <summary>
    /// 256. It is the high-byte multiplier when two reply bytes form a 16-bit number, and
    /// Check_PortIsOut also uses it as the expected value 0x0100 of the port 0 field in RENV1.
    /// </summary>
    const int MAX_REG     = 0x100;
    /// <summary>
    /// SendDatas returns -100 once the flow-row index reaches MAX_BUFF / 4, so at most 1024 rows
    /// are uploaded.
    /// </summary>
    const int MAX_BUFF    = 4096;
    /// <summary>
    /// Length of the per-axis local arrays. Loops bounded by it walk all four axes even when
    /// AxisConts is smaller.
    /// </summary>
    const int MaxAxis     = 4;

    //===================================================
    //Register & Command
    //===================================================
    public const int RMV    = 0;
    /// <summary>
    /// RMV through SRSPD are register indices. SetInitial_datas fills RegName, ReadF, RegR and RegW
    /// in this same order, so RegW[RENV1] is the write address of RENV1 and REGD[axis, SRPLS]
    /// caches the value last read for SRPLS.
    /// </summary>
    public const int PRMV   = 1;
    public const int RFH    = 2;
    public const int PRFH   = 3;
    public const int RUR    = 4;
    public const int PRUR   = 5;
    public const int RDR    = 6;
    public const int PRDR   = 7;
    public const int RDP    = 8;
    public const int PRDP   = 9;
    public const int RMD    = 10;
    public const int PRMD   = 11;
    public const int RFL    = 12;
    public const int RMG    = 13;
    public const int RENV1  = 14;
    public const int RENV2  = 15;
    public const int SRCUNL = 16;
    public const int SRCUNH = 17;
    public const int SRIRQ  = 18;
    public const int SRIST  = 19;
    public const int SRPLS  = 20;
    public const int SRSPD  = 21;

    /// <summary>
    /// Values for the Ack argument of ReadByte_PileUp: true appends the ACK_send_PileUp groups
    /// after the read, false appends the NACK_send_PileUp groups.
    /// </summary>
    public const bool Ack  = true;
    public const bool Nack = false;

    //===================================================
    //Variable
    //===================================================
    uint ReadCnt = 0;
    /// <summary>
    /// Counters for the pile-up sequences. ReadCnt is reset to 0 at the start of each
    /// initialization and excitation sequence, and the byte-level helpers take counters by
    /// reference and add one per byte.
    /// </summary>
    uint AckCnt = 0;


    //===================================================
    //Method
    //===================================================
    public accessPulseGenelator_PSPC4_UART() { }

    /// <summary>
    /// Keeps the main form in fm1. SendUsb picks the transport from fm1.BLE_Stage through it, and
    /// the generators and UI helpers read flowchart data and controls from it.
    /// </summary>
    public accessPulseGenelator_PSPC4_UART(Form1 f) { fm1 = f; }

    /// <summary>
    /// Appends the two-byte status request: code 1, then the device number in bits 6-7 with axis
    /// mask 0x0F. For example, Ds = 1 gives 0x01, 0x4F. The caller sends it and decodes the reply
    /// with PickUpStatus(0x01).
    /// </summary>
    public override void Read_Status_PileUp()
    {
      PileUpBuffer[index++] = 1;                    //Status read
      PileUpBuffer[index++] = (byte)(15 | (Ds << 6));   //Read from all axes
    }

    /// <summary>
    /// Same layout as the status request but with code 3. ReadPort and Read_STATUS decode the reply
    /// with PickUpPort.
    /// </summary>
    public override void Read_Port_PileUp()
    {
      PileUpBuffer[index++] = 3;                    //Port read
      PileUpBuffer[index++] = (byte)(15 | (Ds << 6));   //Read from all axes
    }

    /// <summary>
    /// Copies one port byte per axis from ReadBuffer, starting at SpiOfset; only that first offset
    /// is read. ReadPort passes 2, so the X to U ports come from bytes 2 to 5.
    /// </summary>
    public override void PickUpPort(int SpiOfset, int I2cOfset)
    {
      for (int i = 0; i < AxisConts; i++)
      {
        port[i] = ReadBuffer[i + SpiOfset];
      }
    }

    /// <summary>
    /// Wraps the SendCnt piled bytes into a frame in place. It shifts them right by one and puts a
    /// length byte at [0] equal to the final frame length minus 1. It then appends the byte sum of
    /// the even-indexed bytes and the byte sum of the odd-indexed ones, length byte included. For
    /// payload 03 0F, the frame becomes 04 03 0F 13 03 and SendCnt ends at 5.
    /// </summary>
    public void SetCheckSum(ref int SendCnt)
    {
      byte sumOdd = 0;
      byte sumEven = 0;

      // Walks from the end so that no byte is overwritten before it has moved. PileUpBuffer needs
      // room for three bytes more than were piled.
      for (int i = SendCnt - 1; i >= 0; i--)
      {
        PileUpBuffer[i + 1] = PileUpBuffer[i];
      }

      sumOdd = 0;
      sumEven = 0;

      // After the increment SendCnt counts the length byte, and SendCnt + 1 equals the final
      // length minus one once both sums are added. The & 0xFF keeps only the low byte of that
      // count.
      SendCnt = SendCnt + 1;
      PileUpBuffer[0] = (byte)((SendCnt + 1) & 0xFF);

      // Both sums use byte arithmetic and wrap modulo 256; index 0 (the length byte) goes into the
      // first sum.
      for (int i = 0; i < SendCnt; i++)
      {
        if ((i % 2) == 0)
        {
          sumOdd = (byte)(sumOdd + PileUpBuffer[i]);
        }
        else
        {
          sumEven = (byte)(sumEven + PileUpBuffer[i]);
        }
      }
      // SendCnt is advanced past both sum bytes, so the caller's index ends at the full frame
      // length that SendUsb writes out.
      PileUpBuffer[SendCnt++] = sumOdd;
      PileUpBuffer[SendCnt++] = sumEven;
    }

    /// <summary>
    /// Sends only a port request, starting from an empty pile, and decodes ports from reply offset
    /// 2 when the send succeeds.
    /// </summary>
    public override FTDI.FT_STATUS ReadPort()
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      uint numBytesRead = 0;

      index = 0;
      PileUpBuffer[index++] = 3;                    //Port read
      PileUpBuffer[index++] = (byte)(15 | (Ds << 6));   //Read from all axes
      ftStatus = SendUsb();
      if (ftStatus == FTDI.FT_STATUS.FT_OK)
      {
        PickUpPort(0x02, 999999);
      }
      return (FTDI.FT_STATUS.FT_OK);
    }

    /// <summary>
    /// Appends a three-byte register read for all four axes: code 2, then 0x0F with the device
    /// number, then the read address (for example RegR[SRPLS]). Each axis answers with two bytes,
    /// which PickUpRegdat decodes.
    /// </summary>
    public override void Read_REG_PileUp(int comm)
    {
      byte Jsc = 15;

      PileUpBuffer[index++] = 2;                    //REG read
      PileUpBuffer[index++] = (byte)(Jsc | (Ds << 6));  //Read from all axes
      PileUpBuffer[index++] = (byte)comm;
    }

    /// <summary>
    /// Decodes one 16-bit status word per axis into MSTS, low byte first, starting at ofset + 1.
    /// With ofset 1, the X word is bytes 2-3 and the U word is bytes 8-9. Byte2 and Byte3 stay 0,
    /// so each word is below 0x10000.
    /// </summary>
    public override void PickUpStatus(int ofset)
    {
      TBytes ts = new TBytes();

      ts.Byte0 = 0; // necessary when using the union type
      ts.Byte1 = 0;
      ts.Byte2 = 0;
      ts.Byte3 = 0;

      for (int axis = 0, num = 0; axis < AxisConts; axis++)
      {
        num = (axis * 2) + ofset + 1;

        ts.Byte0 = ReadBuffer[num + 0];
        ts.Byte1 = ReadBuffer[num + 1];

        MSTS[axis] = ts.Word;
      }
    }

    /// <summary>
    /// Stores each axis's 16-bit register value into REGD[axis, TargetReg], with the low byte at
    /// ofset + 2 + 2 × axis. Read_REG passes 2, so values start at byte 4. OneSetExecute passes 0
    /// for a reply read on its own, so values start at byte 2.
    /// </summary>
    public override void PickUpRegdat(int TargetReg, int ofset)
    {
      TBytes ts = new TBytes();

      ts.Byte0 = 0; // necessary when using the union type
      ts.Byte1 = 0;
      ts.Byte2 = 0;
      ts.Byte3 = 0;

      int axis = 0;

      while (axis < AxisConts)
      {
        int num = (axis * 2) + ofset;

        ts.Byte0 = ReadBuffer[num + 2];
        ts.Byte1 = ReadBuffer[num + 3];

        REGD[axis, TargetReg] = ts.Word;

        axis++;
      }
    }

    /// <summary>
    /// Decodes the signed 16-bit counter of each axis into Counter, with the low byte at ofset + 3
    /// + 2 × axis, and refreshes the counter display while hCounter is set. CheckExe passes 14, so
    /// X is bytes 17-18 and U is bytes 23-24.
    /// </summary>
    private void PickUpCounterDat_pspc(Form5 hCounterForm, int ofset)
    {
      TBytes ts = new TBytes();

      ts.Byte0 = 0; // necessary when using the union type
      ts.Byte1 = 0;
      ts.Byte2 = 0;
      ts.Byte3 = 0;

      for (int axis = 0; axis < AxisConts; axis++)
      {
        int num = (axis * 2) + ofset + 3;

        ts.Byte0 = ReadBuffer[num + 0];
        ts.Byte1 = ReadBuffer[num + 1];
        ts.Byte2 = 0;
        ts.Byte3 = 0;

 
        int tmp = (int)ts.Word;
        //  if internal value of PSPC4 is negative
        if ((ReadBuffer[num + 1] & 0x80) != 0)
        {
          // Sign extension of the 16-bit value: a reading of 0xFFFF becomes 65535 - 65536 = -1,
          // and 0x8000 becomes -32768.
          tmp -= MAX_TAG;
        }
        Counter[axis] = tmp;

        if (hCounter == true)
        {
          fm1.DispCounter(axis);
        }
        if (axis == 0)
        {
          if (tmp != 0)
          {
            int tst = 1;
          }

        }
      }
    }

    /// <summary>
    /// Sends a status request and a port request in one frame after a 300 ms sleep. It decodes
    /// status words from byte 2 and ports from byte 11; with four axes the status words fill bytes
    /// 2-9, and the port bytes start two bytes later. MSTS and port keep their earlier values when
    /// the send fails.
    /// </summary>
    public override FTDI.FT_STATUS Read_STATUS()
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      uint numBytesRead = 0;

      index = 0;
      PileUpBuffer[index++] = 1;                     // Status read
      PileUpBuffer[index++] = (byte)((Ds << 6) | 15);    // Read from all axes
      PileUpBuffer[index++] = 3;
      PileUpBuffer[index++] = (byte)((Ds << 6) | 15);    //Port Read

      // Every status poll through this method pays the 300 ms pause, which sets the pace of
      // WaitStopMotion and of the wait loop in OneSetExecute.
      Thread.Sleep(300);
      ftStatus = SendUsb();
      if (ftStatus == FTDI.FT_STATUS.FT_OK)
      {
        PickUpStatus(0x01);
        PickUpPort(0x0B, 0x0E);

      }

      return ftStatus;
    }
    /// <summary>
    /// Same as Read_STATUS; WaitStopMotion calls this variant when its first argument is true.
    /// </summary>
    public override FTDI.FT_STATUS Read_STATUS_first()
    {
      return Read_STATUS();
    }

    /// <summary>
    /// Reads one register for all axes. TargetReg is an index such as SRPLS, translated to its read
    /// address through RegR, and the values land in REGD[axis, TargetReg].
    /// </summary>
    public override FTDI.FT_STATUS Read_REG(int TargetReg)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      uint numBytesRead = 0;

      index = 0;
      PileUpBuffer[index++] = 2;                       //REG read
      PileUpBuffer[index++] = (byte)((Ds << 6) | 15);      //Read from all axes
      PileUpBuffer[index++] = (byte)(RegR[TargetReg]);     //REG address
      ftStatus = SendUsb();
      if (ftStatus == FTDI.FT_STATUS.FT_OK)
      {
        PickUpRegdat(TargetReg, 2);
      }
      return ftStatus;
    }

    /// <summary>
    /// Appends a five-byte register write: code 18, axis mask with device number, write address,
    /// data low byte, data high byte. Only the low 16 bits of RegD are sent, so 0x00012345 goes out
    /// as 0x45, 0x23. Jsc is an axis bit mask, so one write can load the same value into several
    /// axes.
    /// </summary>
    public override void Write_REG_PileUp(uint RegD, byte Jsc, byte comm)
    {
      TBytes ts;

      ts.Byte0 = 0; // necessary when using the union type
      ts.Byte1 = 0;
      ts.Byte2 = 0;
      ts.Byte3 = 0;


      // Assigning Word overlays all four bytes, so Byte0 and Byte1 are the low and high bytes of
      // RegD on a little-endian host.
      ts.Word = RegD;

      PileUpBuffer[index++] = 18;                                 //REG & data write
      PileUpBuffer[index++] = (byte)(Jsc | (Ds << 6));            //axis number & Device number (1byte)
      PileUpBuffer[index++] = comm;                               //REG address(1byte) 
      PileUpBuffer[index++] = ts.Byte0;                           //Register data-----
      PileUpBuffer[index++] = ts.Byte1;

    }

    /// <summary>
    /// As in Write_COM, the axis mask Jsc is combined with Ds.
    /// </summary>
    public override void Write_COM_PileUp(byte Jsc, byte comm)
    {
      // Three bytes per command. Several axes receive one command when their bits are set together
      // in Jsc; for example, Jsc 0x05 sends it to X and Z at once.
      PileUpBuffer[index++] = 17;               //Command Write
      PileUpBuffer[index++] = (byte)(Jsc | (Ds << 6));  //axis number & Device number (1byte)
      PileUpBuffer[index++] = comm;             //command (1byte)
    }

    /// <summary>
    /// Sends a single command immediately. Any bytes already piled are dropped, because index is
    /// reset before piling.
    /// </summary>
    public override FTDI.FT_STATUS Write_COM(byte Jsc, byte comm)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      uint numBytesRead = 0;

      index = 0;
      PileUpBuffer[index++] = 17;                  //Command Write
      PileUpBuffer[index++] = (byte)((Ds << 6) | Jsc);     //axis number & Device number (1byte)
      PileUpBuffer[index++] = comm;                //command (1byte)
      ftStatus = SendUsb();

      return (FTDI.FT_STATUS.FT_OK);
    }

    /// <summary>
    /// Frames the piled bytes, sends them and fills ReadBuffer with the reply. fm1.BLE_Stage
    /// chooses the transport: 0 for the FTDI link, 11 for BLE. Any other value yields
    /// FT_OTHER_ERROR without sending. index is reset to 0 on every exit except the early return
    /// when the BLE device is lost, so callers start a new pile after each call.
    /// </summary>
    public override FTDI.FT_STATUS SendUsb()
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      int csCnt = 0;
      uint cnt = 0;
      // Runs once, before the loop, so a retry resends the same framed bytes rather than wrapping
      // them a second time.
      SetCheckSum(ref index);

      while (true)
      {

        if (fm1.BLE_Stage == 0)
        {
          ftStatus = fm1.hFTDI.LSI_Write(PileUpBuffer, index);
        }
        else if (fm1.BLE_Stage == 11)
        {
          // ftStatus is not assigned on this path, so it keeps the zero value, FT_OK, that new
          // FT_STATUS() gave it, and the reply is always awaited.
          clsBLE.SendBLE(fm1, index);
        }
        else

        {
          ftStatus = FTDI.FT_STATUS.FT_OTHER_ERROR;
          csCnt = 3;
        }

        if (ftStatus == FTDI.FT_STATUS.FT_OK)
        {

          if (fm1.BLE_Stage == 0)
          {
            ftStatus = ReadUsb(ref ReadBuffer, ref cnt);
          }
          else if (fm1.BLE_Stage == 11)
          {
            // ii survives across chunks, so each pass copies only the bytes beyond those already
            // copied, and cnt ends at the latest TXcnt.
            int ii = 0;
            while (true)
            {
              // Busy-waits while pumping the message loop so that BLE events can arrive. If the
              // device is no longer found, the method returns FT_OTHER_ERROR at once, leaving
              // index as it was.
              while (clsBLE.TXcnt == 0)
              {
                Application.DoEvents();
                if (clsBLE.isBleFind == false)
                {
                  return FTDI.FT_STATUS.FT_OTHER_ERROR;
                }
              }
              for (; ii < clsBLE.TXcnt; ii++)
              {
                ReadBuffer[ii] = clsBLE.TXdata[ii];
              }

              cnt = (uint)clsBLE.TXcnt;

              // The reply's first byte is its length minus one. The reply is complete once ii, the
              // count of bytes copied, reaches ReadBuffer[0] + 1; until then TXcnt is cleared to
              // wait for the next chunk.
              if ((ReadBuffer[0] <= ii - 1))
              {
                break;
              }
              else
              {
                clsBLE.TXcnt = 0;
              }
            }

          }
          else
          {
            ftStatus = FTDI.FT_STATUS.FT_OTHER_ERROR;
            csCnt = 3;
          }

          // A failed read, or a reply whose second byte is 0xFC, resends the frame. csCnt counts
          // these failures, so the frame goes out at most three times before the status becomes
          // FT_INVALID_PARAMETER.
          if ((ReadBuffer[1] == 0xFC) || (ftStatus != FTDI.FT_STATUS.FT_OK))
          {
            csCnt++;
            if (csCnt < 3)
            {
              continue;
            }
            else
            {
              ftStatus = FTDI.FT_STATUS.FT_INVALID_PARAMETER;
            }
          }

          // A second reply byte of 0xFD turns the result into FT_OTHER_ERROR without a retry. This
          // check also applies to the last reply after the retries are used up.
          if (ReadBuffer[1] == 0xFD)
          {
            ftStatus = FTDI.FT_STATUS.FT_OTHER_ERROR;
          }
        }
        // Also reached directly when the write itself failed, so a failed write is not retried.
        break;
      }

      index = 0;
      return ftStatus;
    }

    /// <summary>
    /// Reads what the FTDI link holds into the given buffer through fm1.hFTDI.LSI_Read, and
    /// numBytesRead receives the count. OneSetExecute calls this directly to collect a further
    /// reply after its last SendUsb.
    /// </summary>
    public override FTDI.FT_STATUS ReadUsb(ref byte[] ReadBuffer, ref uint numBytesRead)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();

      ftStatus = fm1.hFTDI.LSI_Read(ref ReadBuffer, ref numBytesRead);
      return ftStatus;
    }

    /// <summary>
    /// Clears the cached main and sub status words and the first 40 register slots of each axis, so
    /// no value read before initialization outlives it.
    /// </summary>
    public override void InitDatas()
    {
      for (int axis = 0; axis < AxisConts; axis++)
      {
        MSTS[axis] = 0;
        SSTS[axis] = 0;
        for (int i = 0; i < 40; i++)
        {
          REGD[axis, i] = 0;
        }
      }
    }

    /// <summary>
    /// Builds one frame for all axes. It writes RENV1 and RENV2 for every axis. For axes whose bit
    /// is set in InitAxis, it adds each nonzero port command, taken from c_scom when type is
    /// Init.HardSet and from c_ucom otherwise. Unless DoNotHighlight is checked, lines describing
    /// the commands go to fm1.MessStr, with the RENV lines only for HardSet. Cached data is cleared
    /// before sending.
    /// </summary>
    public override FTDI.FT_STATUS InitPulseGenelator(int type)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      uint numBytesRead = 0;

      index = 0;
      ReadCnt = 0;

      // num is the one-bit mask of axis i (1, 2, 4, 8) and is shifted at the end of each pass; the
      // same pattern recurs in the loops that follow.
      for (int i = 0, num = 1; i < AxisConts; i++)
      {
        Write_REG_PileUp(c_renv1[i], (byte)num, (byte)RegW[RENV1]);
        Write_REG_PileUp(c_renv2[i], (byte)num, (byte)RegW[RENV2]);
        if ((fm1.DoNotHighlight.Checked == false) && (type == (int)Init.HardSet))
        {
          fm1.MessStr[fm1.MessCnts++] = "   RENV1_" + AxisN[i] + " = " + c_renv1[i].ToString("X08") + "h";
          fm1.MessStr[fm1.MessCnts++] = "   RENV2_" + AxisN[i] + " = " + c_renv2[i].ToString("X08") + "h";
        }

        // Each axis contributes 10 bytes of RENV writes plus 3 bytes per command. With four axes
        // and all eight commands set, that is 4 × (10 + 24) = 136 payload bytes in one frame.
        if ((InitAxis & num) != 0)
        {
          for (int pt = 0; pt < 8; pt++)
          {
            if (type == (int)Init.HardSet)
            {
              if (c_scom[i, pt] != 0)
              {
                Write_COM_PileUp((byte)num, (byte)c_scom[i, pt]);
                if (fm1.DoNotHighlight.Checked == false)
                {
                  fm1.MessStr[fm1.MessCnts++] = "   PORT" + pt.ToString() + "_" + AxisN[i] + " = " + (c_scom[i, pt]).ToString("X02") + "h";
                }
              }
            }
            else
            {
              if (c_ucom[i, pt] != 0)
              {
                Write_COM_PileUp((byte)num, (byte)c_ucom[i, pt]);
                if (fm1.DoNotHighlight.Checked == false)
                {
                  fm1.MessStr[fm1.MessCnts++] = "   PORT" + pt.ToString() + "_" + AxisN[i] + " = " + (c_ucom[i, pt]).ToString("X02") + "h";
                }
              }
            }
          }
        }
        num = num << 1;
      }
      InitDatas();
      // The guard only skips sending when no axis exists; with any axis present, the RENV writes
      // make index positive.
      if (index > 0)
      {
        ftStatus = SendUsb();
      }
      else
      {
        ftStatus = FTDI.FT_STATUS.FT_OK;
      }
      return ftStatus;
    }

    /// <summary>
    /// Sends the nonzero c_ucom commands for the axes in InitAxis. With nothing to send, it returns
    /// the initial status value, FT_OK, without touching the device.
    /// </summary>
    public override FTDI.FT_STATUS UndoPulseGenelator()
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      uint numBytesRead = 0;

      index = 0;
      ReadCnt = 0;

      for (int i = 0, num = 1; i < AxisConts; i++)
      {
        if ((InitAxis & num) != 0)
        {
          for (int pt = 0; pt < 8; pt++)
          {
            if (c_ucom[i, pt] != 0)
            {
              Write_COM_PileUp((byte)num, (byte)c_ucom[i, pt]);
            }
          }
        }
        num = num << 1;
      }
      if (index > 0)
      {
        ftStatus = SendUsb();
      }

      return ftStatus;
    }
    /// <summary>
    /// Sends every nonzero c_scom command for the axes whose bits are set in Axis; for example,
    /// 0x0F covers all four. SendUsb runs even when nothing was piled, which sends a frame holding
    /// only the length byte and the two sums.
    /// </summary>
    public override FTDI.FT_STATUS ChangeExcitation_ON(int Axis)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      uint numBytesRead = 0;

      index = 0;
      ReadCnt = 0;
      for (int i = 0, num = 1; i < AxisConts; i++)
      {
        if ((Axis & num) != 0)
        {
          for (int pt = 0; pt < 8; pt++)
          {
            if (c_scom[i, pt] != 0)
            {
              Write_COM_PileUp((byte)num, (byte)c_scom[i, pt]);
            }
          }
        }
        num = num << 1;
      }

      ftStatus = SendUsb();

      return ftStatus;
    }

    /// <summary>
    /// Mirror of ChangeExcitation_ON using c_ucom, the same commands InitPulseGenelator sends for a
    /// non-HardSet initialization.
    /// </summary>
    public override FTDI.FT_STATUS ChangeExcitation_OFF(int Axis)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      uint numBytesRead = 0;

      index = 0;
      ReadCnt = 0;

      for (int i = 0, num = 1; i < AxisConts; i++)
      {
        if ((Axis & num) != 0)
        {
          for (int pt = 0; pt < 8; pt++)
          {
            if (c_ucom[i, pt] != 0)
            {
              Write_COM_PileUp((byte)num, (byte)c_ucom[i, pt]);
            }
          }
        }
        num = num << 1;
      }

      ftStatus = SendUsb();
      return ftStatus;
    }

    //type == 0:Initialization
    //type == 1:Sending command
    public override int ChangeExcitation_General(int Axis, ushort com, int type)
    {
      // Works out per-axis excitation commands and a WaitF bit map, and for type MultipleComSend
      // also sends the commands that com chooses per axis. WaitF holds one nibble per axis, X in
      // bits 0-3 and Y in bits 4-7. Bit 0 is set when an on command exists, bit 1 when an off
      // command exists, and bit 2 when a RENV1 field reads 11. WaitF is returned whether or not
      // anything is sent.
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();

      // RENV1f starts as a copy of each axis's RENV1 and changes below only for the axes whose
      // field is switched, so other axes write back their own value.
      uint[] RENV1f = new uint[MaxAxis];
      for (int i = 0; i < MaxAxis; i++)
      {
        RENV1f[i] = c_renv1[i];
      }

      uint[] ExOn = new uint[MaxAxis];
      uint[] ExOff = new uint[MaxAxis];

      int WaitF = 0;
      // The first nonzero c_scom entry becomes the on command. The off command from the same slot
      // is taken provisionally and replaced in the next loop. num1 moves four bits per axis, so a
      // Y on command sets WaitF bit 4.
      for (int i = 0, num = 1, num1 = 1; i < MaxAxis; i++)
      {
        for (int j = 0; j < 8; j++)
        {
          if (c_scom[i, j] != 0)
          {
            ExOn[i] = c_scom[i, j];
            ExOff[i] = c_ucom[i, j];
            WaitF = WaitF | num1;
            break;
          }
        }
        num = num << 1;
        num1 = num1 << 4;
      }

      // Takes the first nonzero c_ucom entry as the off command, whatever its slot, and sets bit 1
      // of the axis nibble (num1 starts at 2).
      for (int i = 0, num = 1, num1 = 2; i < MaxAxis; i++)
      {
        for (int j = 0; j < 8; j++)
        {
          if (c_ucom[i, j] != 0)
          {
            ExOff[i] = c_ucom[i, j];
            WaitF = WaitF | num1;
            break;
          }
        }
        num = num << 1;
        num1 = num1 << 4;
      }


      uint[] Exexcitation = new uint[MaxAxis];
      uint[] Exexcitation_first = new uint[MaxAxis];
      // When RENV1 bits 10-11 both read 1, the axis uses codes 0x11 and 0x19. These are the reset
      // and set codes of port 1 (0x10 | port and 0x18 | port, as MultiCommand builds them). RENV2
      // bit 4 decides which one is the normal code and which is sent first. The field is rewritten
      // to 01 in RENV1f, so 0x0C02 becomes 0x0402.
      for (int i = 0, num = 1, num1 = 4; i < MaxAxis; i++)
      {
        if ((c_renv1[i] & 0x0C00) == 0x0C00)
        {
          if ((c_renv2[i] & 0x0010) == 0x0010)
          {
            Exexcitation[i] = 0x19;
            Exexcitation_first[i] = 0x11;
          }
          else
          {
            Exexcitation[i] = 0x11;
            Exexcitation_first[i] = 0x19;
          }
          WaitF = WaitF | num1;

          RENV1f[i] = RENV1f[i] & 0xF3FF;
          RENV1f[i] = RENV1f[i] | 0x0400;
        }
        else if ((c_renv1[i] & 0xC000) == 0xC000)
        {
          // Same rule for RENV1 bits 14-15 with the port 3 codes 0x13 and 0x1B; the field becomes
          // 01, so 0xC002 turns into 0x4002. Only one field is handled per axis: when both read
          // 11, the bits 10-11 branch wins.
          if ((c_renv2[i] & 0x0010) == 0x0010)
          {
            Exexcitation[i] = 0x1B;
            Exexcitation_first[i] = 0x13;
          }
          else
          {
            Exexcitation[i] = 0x13;
            Exexcitation_first[i] = 0x1b;
          }
          WaitF = WaitF | num1;

          RENV1f[i] = RENV1f[i] & 0x3FFF;
          RENV1f[i] = RENV1f[i] | 0x4000;
        }

        num = num << 1;
        num1 = num1 << 4;
      }
      index = 0;

      // com carries one four-bit op per axis, X in bits 0-3, Y in bits 4-7 and so on, read as (com
      // >> offset) & 0x0F. An op that matches no case adds nothing for that axis.
      if (type == (int)Comex.MultipleComSend)
      {
        for (int i = 0, num = 1, offset = 0; i < MaxAxis; i++)
        {
          int op = ((com >> offset) & 0x0f);
          switch (op)
          {
            case (int)SendExcitation.NotExe:
              break;

            // NomalSet_new, NomalSet and ReadSet first write the altered RENV1f, then an on or off
            // port command, then the excitation code. ComSend sends the port command and
            // excitation code first and then restores the unaltered c_renv1. Every sending case
            // records the axis bit in fm1.InitAxisSub.
            case (int)SendExcitation.NomalSet_new:
              Write_REG_PileUp(RENV1f[i], (byte)num, (byte)RegW[RENV1]);
              Write_COM_PileUp((byte)num, (byte)ExOn[i]);
              Write_COM_PileUp((byte)num, (byte)Exexcitation_first[i]);
              fm1.InitAxisSub = fm1.InitAxisSub | num;
              break;

            case (int)SendExcitation.NomalSet:
              Write_REG_PileUp(RENV1f[i], (byte)num, (byte)RegW[RENV1]);
              Write_COM_PileUp((byte)num, (byte)ExOn[i]);
              Write_COM_PileUp((byte)num, (byte)Exexcitation[i]);
              fm1.InitAxisSub = fm1.InitAxisSub | num;
              break;

            case (int)SendExcitation.ReadSet:
              Write_REG_PileUp(RENV1f[i], (byte)num, (byte)RegW[RENV1]);
              Write_COM_PileUp((byte)num, (byte)ExOff[i]);
              Write_COM_PileUp((byte)num, (byte)Exexcitation[i]);
              fm1.InitAxisSub = fm1.InitAxisSub | num;
              break;

            case (int)SendExcitation.ComSend:
              Write_COM_PileUp((byte)num, (byte)ExOn[i]);
              Write_COM_PileUp((byte)num, (byte)Exexcitation[i]);
              Write_REG_PileUp(c_renv1[i], (byte)num, (byte)RegW[RENV1]);
              fm1.InitAxisSub = fm1.InitAxisSub | num;
              break;
          }
          num = num << 1;
          offset = offset + 4;
        }

        // A frame is sent only when some axis piled bytes. Any type other than MultipleComSend
        // only computes WaitF and doesn't touch the device.
        if (index > 0)
        {
          ftStatus = SendUsb();
        }
      }
      return WaitF;
    }

    /// <summary>
    /// Decodes signed 16-bit counters from a reply whose counter bytes start at offset 3, as the
    /// reply to Read_Counter_PileUp's pair is laid out. X is bytes 3-4, low byte first.
    /// </summary>
    public void PicUpCounter()
    {
      TBytes ts = new TBytes();

      ts.Byte0 = 0; // necessary when using the union type
      ts.Byte1 = 0;
      ts.Byte2 = 0;
      ts.Byte3 = 0;

      for (int axis = 0, num = 0; axis < AxisConts; axis++)
      {
        num = (axis * 2) + 3;

        ts.Byte0 = ReadBuffer[num + 0];
        ts.Byte1 = ReadBuffer[num + 1];

        Counter[axis] = (int)ts.Word;

        //  if internal value of PSPC4 is negative
        if ((ts.Byte1 & 0x80) != 0)
        {
          Counter[axis] = Counter[axis] - 0x10000;
        }
      }

    }

    /// <summary>
    /// Appends a command write of 0x24 to all axes, followed by a register read of address 0xDA for
    /// all axes. 0xDA is RegR[SRCUNL] in the table SetInitial_datas builds when BusType isn't 1,
    /// but here it is fixed whatever the bus. Inching builds the same pair through Read_REG_PileUp.
    /// </summary>
    public void Read_Counter_PileUp()
    {
      PileUpBuffer[index++] = 17;                               //Command Write
      PileUpBuffer[index++] = (byte)(15 | (Ds << 6));               //4 axis
      PileUpBuffer[index++] = 0x24;                               //counter set command
      PileUpBuffer[index++] = 2;

      PileUpBuffer[index++] = (byte)(15 | (Ds << 6));               //All axis
      PileUpBuffer[index++] = 0xDA;                               //Counter & Port read
    }


    /// <summary>
    /// Reports whether the monitored axes may move on. After reading status, it either checks for
    /// running axes (PreRegUse false, watching MoniAxis) or tracks pre-register state (PreRegUse
    /// true, watching NextMoniAx). PreRegStatus is both input and output: the highest per-axis
    /// state, 0 to 3, is written back. The result is true only when that state is below 3 and the
    /// status read succeeded. first chooses the read method; A and B only appear in the log.
    /// </summary>
    public override bool WaitStopMotion(int MoniAxis, int NextMoniAx, bool PreRegUse, ref int PreRegStatus, bool first, int A, int B)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();

      bool ret;
      int preStaBuf;
      int[] PreRegDedeRe = new int[4];
      int comAxis;
      if (PreRegUse == false)
      {
        comAxis = MoniAxis;
      }
      else
      {
        comAxis = NextMoniAx;
      }

      // Every monitored axis starts from the caller's PreRegStatus and every other axis from 0, so
      // unwatched axes can't raise the result.
      for (int i = 0, aa = comAxis; i < AxisConts; i++)
      {
        if ((aa & 1) == 1)
        {
          PreRegDedeRe[i] = PreRegStatus;
        }
        else
        {
          PreRegDedeRe[i] = 0;
        }
        aa = aa >> 1;
      }

      preStaBuf = 0;
      ret = true;

      if (first == false)
      {
        ftStatus = Read_STATUS();
      }
      else
      {
        ftStatus = Read_STATUS_first();
      }


      if (ftStatus == FTDI.FT_STATUS.FT_OK)
      {
        for (int i = 0, num = comAxis; i < AxisConts; i++)
        {
          if ((num & 1) == 1)
          {
            if (PreRegUse == false)
            {

              // While the counter window is open, each monitored axis triggers a separate counter
              // read. It runs after Read_STATUS, so MSTS is already decoded before ReadBuffer is
              // overwritten.
              if (hCounter == true)
              {
                uint numBytesRead = 0;

                Read_Counter_PileUp();
                ftStatus = SendUsb();

                PicUpCounter();
              }


              // Either of the two low status bits set means the axis is still running
              // (GetStatusOfLSI labels bit 1 Busy). The method then returns false at once and
              // writes 0 to PreRegStatus.
              if ((MSTS[i] & 0x0003) != 0)
              {
                preStaBuf = 0;
                ret = false;
                goto exit1;
              }
            }
            else
            {
              // Status bits 8-9 reading 10 (the bit GetStatusOfLSI labels pre-register full) set
              // state 3 and end the scan, so later axes keep their starting value. 01 gives 2
              // after an earlier 3, otherwise 1; 00 gives 0. Example: with PreRegStatus 3 and X
              // monitored, MSTS[0] = 0x0100 gives state 2, so the call returns true and hands back
              // 2.
              if ((MSTS[i] & 0x0300) == 0x0200)
              {
                PreRegDedeRe[i] = 3;
                break;
              }
              else if ((MSTS[i] & 0x0300) == 0x0100)
              {
                if (PreRegDedeRe[i] == 3)
                {
                  PreRegDedeRe[i] = 2;
                }
                else
                {
                  PreRegDedeRe[i] = 1;
                }
              }
              else
              {
                PreRegDedeRe[i] = 0;
              }
            }
          }
          num = num >> 1;
        }

        // With no monitored axis the caller's state passes through unchanged; otherwise the
        // maximum over the monitored axes is taken.
        if (comAxis == 0)
        {
          preStaBuf = PreRegStatus;
        }
        else
        {
          for (int i = 0, num = comAxis; i < AxisConts; i++)
          {
            if ((num & 1) == 1)
            {
              if (preStaBuf < PreRegDedeRe[i])
              {
                preStaBuf = PreRegDedeRe[i];
              }
            }
            num = num >> 1;
          }

        }

      }
      else
      {
        ret = false;
      }

      // A failed status read stays false.
      if (preStaBuf < 3 && ftStatus == FTDI.FT_STATUS.FT_OK)
        ret = true;
      else ret = false;

    // Both the early exit and the normal path land here. When TstW is 1, a line with status words,
    // pre-register states, axis masks and the result is written to TstWriter before PreRegStatus
    // is updated.
    exit1:
      if (TstW == 1)
      {
        string str1 = MSTS[0].ToString("X4") + "h  " + MSTS[1].ToString("X4") + "h  ";
        str1 += "sub:" + SSTS[0].ToString("X4") + "h  " + SSTS[1].ToString("X4") + "h  ";
        str1 += " prss: " + PreRegDedeRe[0].ToString() + "  " + PreRegDedeRe[1].ToString();
        str1 += "  Axis: " + Convert.ToString(comAxis, 2);
        str1 += "  AxisCnts: " + Convert.ToString(AxisConts);
        str1 += "  PreRegStatus= " + preStaBuf.ToString();
        str1 += "  Tag= " + A + "  " + B;
        if (ret == true)
        {
          str1 += "  : OK";
        }
        else
        {
          str1 += "  : xxxxxx";
        }
        str1 += "  ax = " + Convert.ToString(MoniAxis, 2) + ", " + Convert.ToString(NextMoniAx, 2);
        str1 += "  PreRegflag = " + Convert.ToString(PreRegStatus);
        str1 += "  PreReg = " + Convert.ToString(first);
        TstWriter.WriteLine(str1);
      }
      PreRegStatus = preStaBuf;
      return ret;
    }

    /// <summary>
    /// Sends command 0x49 to all four axes (mask 15) in a frame of its own. Success maps to
    /// Exe.OrgEnd; failure keeps NowFlag.
    /// </summary>
    public override int StopCommand(int NowFlag)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();

      index = 0;
      Write_COM_PileUp(15, 0x49);         // Stop the all axis.
      ftStatus = SendUsb();

      if (ftStatus == FTDI.FT_STATUS.FT_OK)
      {
        return (int)Exe.OrgEnd;
      }
      else
      {
        return NowFlag;
      }
    }

    /// <summary>
    /// Applies the sensor options only to a value for register slot 7, and only when DefFlag is
    /// false. SignalFlag replaces bits 4-5 and LebelFlag replaces bit 6, and each is skipped when
    /// negative. Example: RegD 0x35 with SignalFlag 2 and LebelFlag 1 gives 0x05 after masking,
    /// then 0x25, then 0x65.
    /// </summary>
    public override uint SetOptionRegDat(int RegNo, uint RegD, bool DefFlag, int SignalFlag, int LebelFlag)
    {
      if ((RegNo == 7))
      {
        if (DefFlag == false)
        {
          if (SignalFlag >= 0)
          {
            RegD = RegD & 0xFFFFFFCF;				//PSPC4 only
            RegD = RegD | (uint)(SignalFlag & 3) << 4;						//PSPC4 only

          }
          if (LebelFlag >= 0)
          {
            RegD = RegD & 0xFFFFFFBF;				//PSPC4 only
            RegD = RegD | (uint)(LebelFlag & 1) << 6;						//PSPC4 only
          }
        }
      }
      return RegD;
    }
    /// <summary>
    /// Runs one flowchart pattern step. It writes the selected tag's registers for every axis in
    /// AxisUse[SelTag] and starts the axes grouped by start command. When port outputs changed or
    /// origin analysis is on, it waits for the pre-register state to clear, then sends a second
    /// frame with the port commands and deferred starts. WaitCom becomes 1 when an axis's mode
    /// register low seven bits are 0x10 or 0x18. Returns Exe.OrgEnd after a successful first send,
    /// Exe.Cancel when cancelled while waiting, otherwise NowFlag.
    /// </summary>
    public override int OneSetExecute(Form1 f, int NowFlag, int SelTag, ref int WaitCom)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();

      int[] CWf = new int[MaxAxis];
      int[] CCWf = new int[MaxAxis];
      int A = 0;
      Form1 fm1 = f;
      index = 0;

      bool Send = false;
      int f0 = 0;
      byte[] CR = new byte[8];
      byte[] CR1 = new byte[8];
      int crCnt = 0;
      // Pending port changes become command/mask pairs in CR and CR1: reset commands 0x10 | port
      // and set commands 0x18 | port, each with the axis mask MultiCommand stored. f0 collects
      // every axis touched by a change; those axes start only after the port commands.
      if (fm1.PortOutputChangeFlag == true)
      {
        for (int i = 0; i < MaxAxis; i++)
        {
          if (fm1.PortComRst[i] != 0)
          {
            CR1[crCnt] = fm1.PortComRst[i];
            CR[crCnt++] = (byte)(0x10 | i);
            f0 = f0 | fm1.PortComRst[i];
          }
          if (fm1.PortComSet[i] != 0)
          {
            CR1[crCnt] = fm1.PortComSet[i];
            CR[crCnt++] = (byte)(0x18 | i);
            f0 = f0 | fm1.PortComSet[i];
          }
        }

        fm1.PortOutputChangeFlag = false;
        Send = true;
        index = 0;
      }



      uint ExOn = 0;
      uint ExOff = 0;
      int use = fm1.AxisUse[SelTag];
      for (int i = 0, num = 1; i < AxisConts; i++)
      {
        if ((use & 1) == 1)
        {
          // When the mode register's low three bits are 3, the write of pattern slot 1 is skipped;
          // CT[1] maps that slot to RFL.
          bool Wsta = false;
          if ((fm1.PCL_REG_D[SelTag, i, 7] & 7) == 3)
          {
            Wsta = true;
          }

          // Writes pattern slots 0 through UsePatternMake_s - 1, each to address RegW[CT[j]]. Slot
          // 7 is the mode register, and it gets the sensor options applied, by the same rule as
          // SetOptionRegDat, when Prmd_def for the axis is false.
          for (int j = 0; j < fm1.UsePatternMake_s; j++)
          {
            if ((j == 7) && (Prmd_def[i] == false))
            {
              uint d1 = fm1.PCL_REG_D[SelTag, i, j];
              if (SelSig[i] >= 0)
              {
                d1 = d1 & 0xFFFFFFCF;				//PSPC4 only
                d1 = d1 | (uint)(SelSig[i] & 3) << 4;						//PSPC4 only

              }
              if (SigLebel[i] >= 0)
              {
                d1 = d1 & 0xFFFFFFBF;				//PSPC4 only
                d1 = d1 | (uint)(SigLebel[i] & 1) << 6;						//PSPC4 only
              }

              ExOn = d1;
              ExOff = (uint)RegW[CT[j]];
            }
            else
            {
              ExOn = fm1.PCL_REG_D[SelTag, i, j];
              ExOff = (uint)RegW[CT[j]];
            }
            if (Wsta == false || (j != 1))
            {
              Write_REG_PileUp(ExOn, (byte)num, (byte)ExOff);
            }
          }
          // CWf 0 together with CCWf 1 marks an axis in use for the grouping loop below.
          CWf[i] = 0;
          CCWf[i] = 1;
          uint tm1 = fm1.PCL_REG_D[SelTag, i, fm1.PRMD_s];
          if (((tm1 & 0x7F) == 0x10) || ((tm1 & 0x7F) == 0x18))											//PSPC4 only
          {
            A = 1;
          }
        }
        else
        {
          CCWf[i] = 0;
        }
        num = num << 1;
        use = use >> 1;
      }

      int[] CWfs = new int[MaxAxis];
      int[] CCWfs = new int[MaxAxis];
      // Axes that share a start command (0x50 to 0x53, mapped to index 0 to 3) are merged into one
      // mask. Axes untouched by port changes start in this first frame; the others go to CCWfs.
      // Example: X and Y both on 0x53 with no port change give CWfs[3] = 0x03, so one command
      // reaches both. Start commands must lie in 0x50-0x53.
      for (int i = 0, num = 1; i < AxisConts; i++)
      {
        if ((CWf[i] == 0) && (CCWf[i] == 1))
        {
          int HomeNum = (int)fm1.PCL_REG_D[SelTag, i, fm1.START_s];
          if ((f0 & num) == 0)
          {
            CWfs[HomeNum - 0x50] = CWfs[HomeNum - 0x50] | num;
          }
          else
          {
            CCWfs[HomeNum - 0x50] = CCWfs[HomeNum - 0x50] | num;
          }
        }
        num = num << 1;
      }

      for (int i = 0; i < 4; i++)
      {
        if (CWfs[i] != 0)
        {
          Write_COM_PileUp((byte)CWfs[i], (byte)(0x50 + i));
        }
      }

      Stopwatch sw1 = new Stopwatch();
      sw1.Start();
      ftStatus = SendUsb();

      WaitCom = A;

      if (ftStatus == FTDI.FT_STATUS.FT_OK)
      {
        int RegPoint = SRPLS;
        // The second frame is piled only when origin analysis or a port change needs it. The first
        // frame's SendUsb has already reset index.
        if ((fm1.OrgAnalysisFlag == true) || (Send == true))
        {
          index = 0;

          if (fm1.OrgAnalysisFlag == true)
          {
            ReadCnt = 0;
            // Requests the SRPLS register for all axes at the head of the second frame. Its values
            // are decoded only after the extra ReadUsb further down.
            Read_REG_PileUp((byte)RegR[RegPoint]);
          }

          if (crCnt > 0)
          {
            for (int i = 0; i < crCnt; i++)
            {
              Write_COM_PileUp(CR1[i], (byte)CR[i]);
            }
          }

          for (int i = 0; i < 4; i++)
          {
            if (CCWfs[i] != 0)
            {
              // Each deferred axis group gets command 0x2B before its start command.
              Write_COM_PileUp((byte)CCWfs[i], (byte)0x2B);
              Write_COM_PileUp((byte)CCWfs[i], (byte)(0x50 + i));
            }
          }

          int preReg = fm1.PreRegStatus;

          bool wsta, ReadF;
          // The second frame is saved, because WaitStopMotion sends its own frames through the
          // same buffer and resets index; it is restored and sent once the wait ends.
          int sendSize = index;
          byte[] SendBUff = new byte[sendSize];
          for (int i = 0; i < sendSize; i++)
          {
            SendBUff[i] = PileUpBuffer[i];
          }
          index = 0;
          // Loops while status reads succeed and the pre-register state stays above 0; a failed
          // read also ends the wait. Cancellation through fm1.TimerFlag returns Exe.Cancel, turns
          // origin analysis off and leaves the saved frame unsent.
          do
          {
            wsta = WaitStopMotion(f0 | fm1.OrgAnaAxis, f0 | fm1.OrgAnaAxis, fm1.PreRegFlag, ref preReg, true, 0, 0);

            if (fm1.TimerFlag == (int)Exe.Cancel)
            {
              fm1.OrgAnalysisFlag = false;
              return (int)Exe.Cancel;
            }

            if ((wsta == true) && (preReg > 0))
            {
              ReadF = true;
            }
            else
            {
              ReadF = false;
            }

          } while (ReadF == true);

          for (int i = 0; i < sendSize; i++)
          {
            PileUpBuffer[i] = SendBUff[i];
          }
          index = sendSize;
          // The final pre-register state is written back to the form for the next step.
          fm1.PreRegStatus = preReg;

          ftStatus = SendUsb();
        }


        // With origin analysis on, a further reply is read and its SRPLS values are decoded from
        // offset 0. CheckRPLS_2 then copies them into fm1.zan for the axes of the previous tag.
        if (fm1.OrgAnalysisFlag == true)
        {
          uint numBytesRead = 0;
          ftStatus = ReadUsb(ref ReadBuffer, ref numBytesRead);

          PickUpRegdat(RegPoint, 0);
          CheckRPLS_2(fm1.AxisUse[fm1.BeforeSelTag] & 0xF);
        }

        return (int)Exe.OrgEnd;
      }
      return NowFlag;
    }

    /// <summary>
    /// Copies the cached SRPLS value of each axis set in SelAx into fm1.zan, and returns true when
    /// any of them is 0. Axes outside SelAx keep their fm1.zan entry.
    /// </summary>
    public bool CheckRPLS_2(int SelAx)
    {
      bool ret = false;
      int num = SelAx;
      for (int i = 0; i < 4; i++)
      {
        if ((num & 1) == 1)
        {
          if (REGD[i, SRPLS] == 0)
          {
            ret = true;
          }
          fm1.zan[i] = (ushort)(REGD[i, SRPLS]);
        }
        num = num >> 1;
      }

      return ret;
    }

    /// <summary>
    /// Handles the one axis given by NowFlag - Init.StopControl. When that axis's mode register has
    /// bits 0 and 2 set, it rewrites the axis's pattern registers with slot 0 forced to 1 and
    /// issues its start command. Returns Exe.Stop on success, NowFlag on a failed send, and 0 when
    /// the mode bits don't match. Piling starts at the current index, which is 0 after any earlier
    /// SendUsb.
    /// </summary>
    public override int OrgOnePulseExe(Form1 f, int NowFlag, int SelTag)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();

      Form1 fm1 = f;
      int StopAxis = (NowFlag - (int)Init.StopControl);

      if ((fm1.PCL_REG_D[SelTag, StopAxis, 7] & 5) == 5)
      {
        for (int i = 0; i < fm1.UsePatternMake_s; i++)
        {
          uint dat = fm1.PCL_REG_D[SelTag, StopAxis, i];

          if (i == 0)
          {
            // CT[0] maps slot 0 to PRMV, so PRMV is loaded with 1 instead of the pattern's stored
            // value.
            dat = 1;
          }
          Write_REG_PileUp(dat, (byte)(1 << StopAxis), (byte)RegW[CT[i]]);
        }
        Write_COM_PileUp((byte)(1 << StopAxis), (byte)fm1.PCL_REG_D[SelTag, StopAxis, fm1.START_s]);
        ftStatus = SendUsb();

        if (ftStatus == FTDI.FT_STATUS.FT_OK)
        {
          return (int)Exe.Stop;
        }
        else
          return NowFlag;
      }
      else return 0;
    }

    /// <summary>
    /// Returns false when any cached value differs from the arrays passed in. It checks registers
    /// 7-9 (mode, RENV1, RENV2), and the on-command count against both scomCnt and scomCntDef. It
    /// also checks each on command against both c_scom and c_scomDef, and the off commands. Every
    /// axis is checked; there is no early exit.
    /// </summary>
    public override bool CheckRegInitialDat(uint[,] RegDat, uint[,] ComDat, int[] ComCnt, uint[,] U_ComDat, int[] U_ComCnt)
    {
      bool ret = true;
      for (int i = 0; i < AxisConts; i++)
      {
        if (c_prmd[i] != RegDat[i, 7])
        {
          ret = false;
        }
        if (c_renv1[i] != RegDat[i, 8])
        {
          ret = false;
        }
        if (c_renv2[i] != RegDat[i, 9])
        {
          ret = false;
        }
        if (scomCnt[i] != ComCnt[i])
        {
          ret = false;
        }
        if (scomCntDef[i] != ComCnt[i])
        {
          ret = false;
        }
        for (int j = 0; j < scomCnt[i]; j++)
        {
          if (c_scom[i, j] != ComDat[i, j])
          {
            ret = false;
          }
          if (c_scomDef[i, j] != ComDat[i, j])
          {
            ret = false;
          }
        }

        if (ucomCnt[i] != U_ComCnt[i])
        {
          ret = false;
        }
        for (int j = 0; j < ucomCnt[i]; j++)
        {
          if (c_ucom[i, j] != U_ComDat[i, j])
          {
            ret = false;
          }
        }
      }

      return ret;
    }
    /// <summary>
    /// Loads per-axis register and command data into the cached c_ fields, keeps a default copy of
    /// the on commands, and derives c_UpSec and c_DownSec. RegDat columns 0-10 are PRMV, PRFL,
    /// PRFH, PRUR, PRDR, PRMG, PRDP, PRMD, RENV1, RENV2 and RIRQ; GetRegInitialDat writes them back
    /// in the same order.
    /// </summary>
    public override void SetRegInitialDat(uint[,] RegDat, uint[,] ComDat, int[] ComCnt, uint[,] U_ComDat, int[] U_ComCnt)
    {
      for (int i = 0; i < AxisConts; i++)
      {
        c_pulse[i] = RegDat[i, 0];
        c_StartSpeed[i] = RegDat[i, 1];
        c_TopSpeed[i] = RegDat[i, 2];

        c_prmv[i] = RegDat[i, 0];
        c_prfl[i] = RegDat[i, 1];
        c_prfh[i] = RegDat[i, 2];
        c_prur[i] = RegDat[i, 3];
        c_prdr[i] = RegDat[i, 4];
        c_prmg[i] = RegDat[i, 5];
        c_prdp[i] = RegDat[i, 6];
        c_prmd[i] = RegDat[i, 7];
        c_renv1[i] = RegDat[i, 8];
        c_renv2[i] = RegDat[i, 9];
        c_rirq[i] = RegDat[i, 10];

        // Up time is (PRFH - PRFL) × (PRUR + 1) / 9830.4, truncated. For example, PRFH 1000, PRFL
        // 100 and PRUR 99 give 900 × 100 / 9830.4 = 9.16, stored as 9. Down time uses PRDR the
        // same way, or equals the up time when PRDR is 0.
        uint tmp1 = c_prfh[i] - c_prfl[i];
        double tmp2 = tmp1 * (c_prur[i] + 1.0) / 9830.4;
        double tmp3;
        if (c_prdr[i] == 0)
        {
          tmp3 = tmp2;
        }
        else
        {
          tmp3 = tmp1 * (c_prdr[i] + 1.0) / 9830.4;
        }
        c_UpSec[i] = (uint)tmp2;
        c_DownSec[i] = (uint)tmp3;

        scomCnt[i] = ComCnt[i];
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

        c_comm[i] = 0x50 + (uint)i;
      }

    }

    /// <summary>
    /// Inverse of SetRegInitialDat for the register columns. Command tables are copied for
    /// s_MaxComm slots per axis, whatever the stored counts.
    /// </summary>
    public override void GetRegInitialDat(uint[,] RegDat, uint[,] ComDat, uint[,] U_ComDat)
    {
      for (int i = 0; i < AxisConts; i++)
      {
        RegDat[i, 0] = c_prmv[i];
        RegDat[i, 1] = c_prfl[i];
        RegDat[i, 2] = c_prfh[i];
        RegDat[i, 3] = c_prur[i];
        RegDat[i, 4] = c_prdr[i];
        RegDat[i, 5] = c_prmg[i];
        RegDat[i, 6] = c_prdp[i];
        RegDat[i, 7] = c_prmd[i];
        RegDat[i, 8] = c_renv1[i];
        RegDat[i, 9] = c_renv2[i];
        RegDat[i, 10] = c_rirq[i];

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
    /// Used when hard settings can't be loaded. It fills every axis's register row with the s_
    /// defaults and restores the on commands from their default copy. Those same on commands are
    /// written into both ComDat and U_ComDat. It then zeroes CCnt and clears defaultFlag.
    /// </summary>
    public override void Failed_LoadHardSet(ref uint[,] RegDat, ref uint[,] ComDat, ref uint[,] U_ComDat, ref int[] CCnt, ref int defaultFlag)
    {
      for (int i = 0; i < AxisConts; i++)
      {
        RegDat[i, 0] = s_prmv;
        RegDat[i, 1] = s_prfl;
        RegDat[i, 2] = s_prfh;
        RegDat[i, 3] = s_prur;
        RegDat[i, 4] = s_prdr;
        RegDat[i, 5] = s_prmg;
        RegDat[i, 6] = s_prdp;
        RegDat[i, 7] = s_prmd;
        RegDat[i, 8] = s_renv1;
        RegDat[i, 9] = s_renv2;
        RegDat[i, 10] = s_rirq;

        scomCnt[i] = scomCntDef[i];
        for (int j = 0; j < scomCnt[i]; j++)
        {
          c_scom[i, j] = c_scomDef[i, j];
          ComDat[i, j] = c_scom[i, j];
          U_ComDat[i, j] = c_scom[i, j];
        }

        CCnt[i] = 0;
        defaultFlag = 0;
      }
    }
    //////////////////////////////////////////////////////
    private int CheckInterpolationOPMode(int NowOP, int NowPT, int[] OthOP, int[] OthPT, int NowFlag)
    {
      // Returns ERROR.InterpolationPMode when another axis has the same operation as NowOP but a
      // different pattern mode. SelAxis is left out of the comparison, and NowFlag is returned
      // when no axis conflicts.
      for (int i = 0; i < AxisConts; i++)
      {
        if (i != SelAxis)
        {
          if (NowOP == OthOP[i])
          {
            if (NowPT != OthPT[i])
            {
              return (int)ERROR.InterpolationPMode;
            }
          }
        }
      }
      return NowFlag;
    }

    /// <summary>
    /// Stores the pattern mode picked in cb_PatMode (the low four bits of its index) for SelAxis,
    /// with a provisional start command: 0x50 for mode 0, 0x51 for mode 1 and 0x53 for anything
    /// higher. CulcRegs then validates it and may replace it, for example with 0x52 when the up
    /// time is 0.
    /// </summary>
    public override void SetStartCommand(Form1 f, int SelTag)
    {
      Form1 fm1 = f;
      int curmod = fm1.cb_PatMode.SelectedIndex & 0x0F;

      fm1.PTMODE[SelTag, SelAxis] = curmod;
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

      fm1.ChangePatternCreationText();
      CulcRegs(fm1, SelTag);
      fm1.changeImage_pb1(SelTag, SelAxis);
    }

    /// <summary>
    /// Turns the user's speed, time and pulse settings for SelAxis into register values, shows
    /// derived pulses and times in the form's labels, and stores the registers in fm1.PCL_REG_D.
    /// The first failing check sets err and skips the rest, which leaves b_go disabled; success
    /// jumps past that line so b_go stays enabled. The error, offset by ERROR.HW_ERROR when
    /// nonzero, goes to ErrorType[SelTag], and the registers are redisplayed either way.
    /// </summary>
    public override void CulcRegs(Form1 f, int SelTag)
    {
      Form1 fm1 = f;
      if (fm1.ProFlag)
        return;

      int err = 0;
      uint startSpeed = 0;
      uint opSpeed = 0;
      uint upSec = 0;
      uint downSec = 0;

      uint PRMVX = 0;

      uint PRFHC;
      double cal;

      uint PRURX = 0;
      uint PRDRX = 0;
      uint PRMGX = 0;
      uint PRDPX1 = 0;
      double calF;
      double calR;

      uint UP = 0;
      uint DW = 0;

      startSpeed = fm1.PCL_SET_D[SelTag, SelAxis, fm1.START_SPEED_s];
      opSpeed = fm1.PCL_SET_D[SelTag, SelAxis, fm1.TOP_SPEED_s];
      upSec = fm1.PCL_SET_D[SelTag, SelAxis, fm1.UP_mSEC_s];
      downSec = fm1.PCL_SET_D[SelTag, SelAxis, fm1.DOWN_mSEC_s];
      PRMVX = fm1.PCL_SET_D[SelTag, SelAxis, fm1.PULSE_s];

      int nowSelPat = fm1.OPMODE[SelTag, SelAxis];
      int clkwiSel = fm1.pulse_cw[SelTag, SelAxis];
      int patMode = fm1.PTMODE[SelTag, SelAxis];
      bool RMV_CCW_MAX = fm1.RMV_CCW_MAX;
      // PRMV is 16 bits wide, so pulse counts above 0xFFFF are refused before anything else is
      // computed.
      if (PRMVX > 0xFFFF)
      {
        err = (int)ERROR.LargePulse;
      }
      else
      {
        int[] OthOP = new int[MaxAxis];
        int[] OthPT = new int[MaxAxis];

        for (int i = 0; i < AxisConts; i++)
        {
          OthOP[i] = fm1.OPMODE[SelTag, i];
          OthPT[i] = fm1.PTMODE[SelTag, i];
        }

        // Keeps all but the low four bits of the stored mode register. Bit 3 is set when the pulse
        // direction setting is 1, except for pattern 4, and the low three bits then come from the
        // operation pattern.
        uint tmp = c_prmd[SelAxis] & 0xFFFFFFF0;				//PSPC4 only 

        if (clkwiSel == 1)
        {
          if (nowSelPat != 4)
          {
            tmp = tmp | 0x08;
          }
        }


        uint PRMDX;
        // Maps the operation pattern to the mode's low bits: 0 and unlisted patterns give 2, 1 and
        // 10 give 4, 4 gives 3, and 5 and 6 give 5. Pattern 10 also sets the OpModeStr text.
        switch (nowSelPat)
        {
          case 0:
            PRMDX = tmp | 0x02; //"＋無限遠"
            break;

          case 1:
            PRMDX = tmp | 0x04; //"－無限遠"
            break;

          case 4:
            PRMDX = tmp | 0x03; //"斜め補間"
            break;

          case 5:
          case 6:
            PRMDX = tmp | 0x05; //"絶対 or 相対"
            break;

          case 10:
            PRMDX = tmp | 0x04; //"原点復帰動作(制限付き)"
            fm1.OpModeStr = "位置決め (原点復帰後)";
            break;

          default:
            PRMDX = tmp | 0x02; //"＋無限遠"
            break;
        }

        // Checks run in this order, and only the first failure is reported: a missing speed, then
        // a speed above 3,276,700 (operating speed when the pattern mode is above 0, start speed
        // in mode 0), then start not below operating speed in modes above 1, then the form limits
        // LPsel and LLsel.
        if ((startSpeed == 0) || (opSpeed == 0))
        {
          err = (int)ERROR.NotInput;
        }
        else if ((opSpeed > 3276700) && (patMode > 0))
        {
          err = (int)ERROR.too_much;
        }
        else if ((startSpeed > 3276700) && (patMode == 0))
        {
          err = (int)ERROR.too_much;
        }
        else if ((startSpeed >= opSpeed) && (patMode > 1))
        {
          err = (int)ERROR.HperL;
        }
        else if ((opSpeed > fm1.LPsel) && (patMode > 0))
        {
          err = (int)ERROR.LimitOverL;
        }
        else if ((startSpeed > fm1.LLsel) && (patMode != 1))
        {
          err = (int)ERROR.LimitOverH;
        }
        else
        {
          uint BUFF;

          // BUFF is the larger of the two speeds and picks the multiplier PRMGX and the step PRFHC
          // from the table below. In every row PRFHC × (PRMGX + 1) = 300, so a speed shown later
          // as steps × 300 / (PRMGX + 1) equals steps × PRFHC. Example: BUFF 50,000 gives PRMGX
          // 149 and PRFHC 2.
          if (startSpeed > opSpeed)
          {
            BUFF = startSpeed;
          }
          else
          {
            BUFF = opSpeed;
          }

          if (BUFF < 32767)
          {
            PRMGX = 299;
            PRFHC = 1;
          }
          else if (BUFF < 65534)
          {
            PRMGX = 149;
            PRFHC = 2;
          }
          else if (BUFF < 163835)
          {
            PRMGX = 59;
            PRFHC = 5;
          }
          else if (BUFF < 327670)
          {
            PRMGX = 29;
            PRFHC = 10;
          }
          else if (BUFF < 655340)
          {
            PRMGX = 14;
            PRFHC = 20;
          }
          else if (BUFF < 1638350)
          {
            PRMGX = 5;
            PRFHC = 50;
          }
          else if (BUFF < 3276700)
          {
            PRMGX = 2;
            PRFHC = 100;
          }
          else
          {
            PRMGX = 2;
            PRFHC = 100;
          }

          // A start speed below one step would give a step count of 0, so it is refused; pattern 1
          // is exempt.
          if ((startSpeed < PRFHC) && (nowSelPat != 1 /*スムーズ脱調復帰はスタート速度0は可*/))
          {
            //               PSPC4 only
            err = (int)ERROR.LittleSpeed;
          }
          else
          {
            uint SPfh;
            uint OPfh;
            // Speeds become step counts by integer division. For example, 50,001 / 2 gives 25,000
            // steps, later shown as 25,000 × 300 / 150 = 50,000.
            SPfh = startSpeed / PRFHC;
            OPfh = opSpeed / PRFHC;
            // With AcDcType 1, each nonzero time gives the rate ceil(time × (PRMGX + 1) × 65536 /
            // (OPfh² − SPfh²) − 1). Example: start 100, operating 1000 and up 100 use PRMGX 299,
            // so the rate is 100 × 300 × 65536 / 990,000 − 1 = 1984.9, rounded up to 1985.
            if (fm1.AcDcType == 1)
            {
              if (upSec == 0)
              {
                calF = 0;
                upSec = 0;
              }
              else
              {
                calF = (double)upSec * (PRMGX + 1) * 65536 / (OPfh * OPfh - SPfh * SPfh) - 1;
                calF = Math.Ceiling(calF);
                double calF2 = Math.Ceiling((OPfh - SPfh) * (calF + 1) / 9830.4);
                upSec = (uint)calF;
              }

              if (downSec == 0)
              {
                calR = 0;
                downSec = 0;
              }
              else
              {
                calR = (double)downSec * (PRMGX + 1) * 65536 / (OPfh * OPfh - SPfh * SPfh) - 1;
                calR = Math.Ceiling(calR);
                double calR2 = Math.Ceiling((OPfh - SPfh) * (calR + 1) / 9830.4);
                downSec = (uint)calR;
                //PSPC4 only 
              }
            }
            else
            {
              // Otherwise only pattern mode 2 computes rates, as time × 9830.4 / (OPfh − SPfh) −
              // 1. For example, up 100 with steps 1000 and 100 gives 1091.3, truncated to 1091
              // below. A zero up time gives rate 1 and a zero down time gives rate 0.
              if (patMode == 2)
              {
                calF = upSec * 9830.4 / ((double)OPfh - (double)SPfh) - 1;
                calR = downSec * 9830.4 / ((double)OPfh - (double)SPfh) - 1;
              }
              else
              {
                calF = 0;
                calR = 0;
              }
              if (upSec == 0)
              {
                calF = 1;
              }
              if (downSec == 0)
              {
                calR = 0;
              }
            }
            UP = (uint)calF;
            DW = (uint)calR;

            // Both rates must fit the 16-bit registers; too_much1 flags the up rate and too_much2
            // the down rate.
            if (UP > 0x0000FFFF)
            {
              err = (int)ERROR.too_much1;
            }
            else if (DW > 0x0000FFFF)
            {
              err = (int)ERROR.too_much2;
            }
            else
            {

              // In mode 2 the pulses spent ramping are (OPfh² − SPfh²) × (rate + 1) / ((PRMGX + 1)
              // × 65536), truncated. With the 1985 rate from the example above, that is 990,000 ×
              // 1986 / 19,660,800 = 100.003, so 100 pulses. Other modes and zero times give 0.
              uint tmp1 = (OPfh * OPfh) - (SPfh * SPfh);
              if (patMode == 2)
              {
                cal = tmp1 * (UP + 1.0) / ((PRMGX + 1.0) * 65536);
                calF = tmp1 * (DW + 1.0) / ((PRMGX + 1.0) * 65536);
              }
              else
              {
                cal = 0;
                calF = 0;
              }
              if (upSec == 0)
              {
                cal = 0;
                UP = 0;
              }
              if (downSec == 0)
              {
                calF = 0;
                DW = 0;
                PRDPX1 = 0;
              }
              PRURX = (uint)cal;
              PRDRX = (uint)calF;

              // Outside pattern 10, the ramp pulses are taken from the total. Cast to int, a
              // result that went below zero reads as negative and is rejected unless the pattern
              // is 1. Example: 1000 pulses with 100 up and 100 down leaves 800.
              uint cmpPulse = PRMVX;

              if (nowSelPat != 10)
              {
                cmpPulse -= PRURX;
                cmpPulse -= PRDRX;
              }
              if ((((int)cmpPulse) < 0) && (nowSelPat != 1))
              {
                err = (int)ERROR.LittlePulse;
              }
              else
              {
                fm1.l_PRMV.Text = cmpPulse.ToString("d");
                // Pattern modes above 1 use start command 0x53, or 0x52 when the up time is 0, and
                // load the down pulses into PRDP. Modes 0 and 1 use 0x50 and 0x51 with PRDP set to
                // 0.
                if (patMode > 1)   //中間速
                {
                  fm1.l_UpPulse.Text = PRURX.ToString("d");
                  fm1.l_DwPulse.Text = PRDRX.ToString("d");
                  PRDPX1 = PRDRX;

                  if (upSec == 0)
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
                  if (patMode == 0)
                  {
                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x50;
                  }
                  else
                  {
                    fm1.PCL_REG_D[SelTag, SelAxis, fm1.START_s] = 0x51;
                  }
                  PRDPX1 = 0;
                }


                // The displayed PRFH is the start speed in mode 0 and the operating speed
                // otherwise. The constant-speed time is cmpPulse / speed × 1000; for example, 800
                // pulses at 1000 give 800.
                if (patMode == 0)
                {
                  cal = SPfh * 300.0 / ((double)PRMGX + 1);
                  fm1.l_PRFH.Text = ((int)cal).ToString("d");
                }
                else
                {
                  cal = OPfh * 300.0 / (PRMGX + 1.0);
                  fm1.l_PRFH.Text = ((int)cal).ToString("d");
                }
                long xx = (long)(cmpPulse * 1.0 / cal * 1000);
                fm1.l_TopTime.Text = xx.ToString("d");

                cal = SPfh * 300.0 / (PRMGX + 1.0);
                fm1.l_PRFL.Text = ((int)cal).ToString("d");

                // fff is an alternative down time, shown only when CorrectCalculationError is set.
                // It uses the square root of OPfh² − PRDP × (PRMGX + 1) × 65536 / (DW + 1).
                double aa = 65536.0 / (DW + 1);
                double cc = PRDPX1 * (PRMGX + 1) * aa;

                double dd = (OPfh * OPfh) - cc;
                double ee1 = Math.Sqrt(dd);
                double fff = (OPfh - ee1) * (DW + 1.0) / 9830.4;

                tmp1 = (OPfh - SPfh);
                // Displayed ramp times in mode 2 are (OPfh − SPfh) × (rate + 1) / 9830.4. With the
                // 1091 rate from the example, 900 × 1092 / 9830.4 = 99.98, shown as 99.
                if (patMode == 2)
                {
                  cal = tmp1 * (UP + 1.0) / 9830.4;
                  calF = tmp1 * (DW + 1.0) / 9830.4;
                }
                else
                {
                  cal = 0;
                  calF = 0;
                }

                if (DW == 0)
                {
                  if (downSec != 0)   //早く減速に行かないバグの対応     // PSPC4 only
                  {
                    calF = cal;
                  }
                }

                fm1.l_UpTime.Text = ((int)cal).ToString("d");
                fm1.l_DwTime.Text = ((int)calF).ToString("d");


                if (fm1.CorrectCalculationError == true)
                {
                  fm1.l_DwTime.Text = fff.ToString("0.0");
                }

                // Pattern 1 stores PRMV 0, and pattern 6 adds fm1.AnalysisPositioning to the
                // entered pulses; all other patterns store the pulses as entered.
                if (nowSelPat == 1)
                {
                  fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMV_s] = 0;		//CW inf | CCW MAX
                }
                else if (nowSelPat == 6)
                {
                  fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMV_s] = (uint)fm1.AnalysisPositioning + PRMVX;
                }
                else
                {
                  fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMV_s] = PRMVX;
                }
                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRFL_s] = SPfh;
                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRFH_s] = OPfh;
                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRUR_s] = UP;
                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRDR_s] = DW;
                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMG_s] = PRMGX;
                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRDP_s] = PRDPX1;
                fm1.PCL_REG_D[SelTag, SelAxis, fm1.PRMD_s] = PRMDX;
                fm1.b_go.Enabled = true;
                goto cnt;
              }
            }
          }
        }
      }
      fm1.b_go.Enabled = false;
    cnt:
      fm1.SetMessErr(err);
      if (err == (int)ERROR.NoError)
      {
        fm1.ErrorType[SelTag] = (int)ERROR.NoError;
      }
      else
      {
        fm1.ErrorType[SelTag] = err + (int)ERROR.HW_ERROR;
      }

      fm1.DispRegs(SelTag);
    }

    /// <summary>
    /// Appends three fixed three-byte groups, each starting with 0x80, nine bytes in all. Like the
    /// other byte-level helpers below, it only piles bytes and leaves sending to the caller.
    /// </summary>
    void StartCondition_PileUp()
    {
      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x01;               // 0000 0001b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b
    }
    /// <summary>
    /// Appends two fixed three-byte groups that start with 0x80, six bytes in all.
    /// </summary>
    void StopCondition_PileUp()
    {
      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x01;               // 0000 0001b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b
    }

    /// <summary>
    /// Appends a 13-byte sequence with data as its fourth byte, and adds one to each counter passed
    /// in. AckCheck later scans as many reply bytes as Acnt counts.
    /// </summary>
    void SendByteAndCheckACK_PileUp(byte data, ref uint Rcnt, ref uint Acnt)
    {
      PileUpBuffer[index++] = 0x11;               // 0001 0001b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      //
      PileUpBuffer[index++] = data;               // SendData

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x01;               // 0000 0001b

      PileUpBuffer[index++] = 0x22;               // 0010 0010b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b
      //
      Rcnt++;
      Acnt++;
    }
    void Immediate_PileUp()
    {
      PileUpBuffer[index++] = 0x87;               // 1000 0111b
    }

    /// <summary>
    /// Appends a three-byte group, then the ACK groups when Ack is true or the NACK groups
    /// otherwise, then a closing group, and counts one byte in Rcnt. The parameter Ack shadows the
    /// class constant of the same name.
    /// </summary>
    void ReadByte_PileUp(bool Ack, ref uint Rcnt)
    {
      PileUpBuffer[index++] = 0x20;               // 0010 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      //
      if (Ack == true)
      {
        ACK_send_PileUp();
      }
      else
      {
        NACK_send_PileUp();
      }
      //
      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x01;               // 0000 0001b
      //
      Rcnt++;
    }

    public void ReadMode_PileUp()
    {
      //
      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x01;               // 0000 0001b
    }

    /// <summary>
    /// Four fixed three-byte groups, 12 bytes. NACK_send_PileUp appends the same number of groups
    /// with different middle bytes.
    /// </summary>
    public void ACK_send_PileUp()
    {
      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x01;               // 0000 0001b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b
    }
    public void NACK_send_PileUp()
    {
      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x00;               // 0000 0000b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x02;               // 0000 0010b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b

      PileUpBuffer[index++] = 0x80;               // 1000 0000b
      PileUpBuffer[index++] = 0x02;               // 0000 0010b
      PileUpBuffer[index++] = 0x03;               // 0000 0011b
    }

    /// <summary>
    /// Scans the first Acnt bytes of Rbuff for one with bit 0 set and returns its index, or 0 when
    /// none has it. Acnt is reset to 0 either way, so the next sequence starts counting afresh.
    /// </summary>
    private uint AckCheck(byte[] Rbuff, ref uint Acnt)
    {
      uint i;
      uint ret = 0;

      for (i = 0; i < Acnt; i++)
      {
        if ((Rbuff[i] & 1) != 0)
        {
          ret = i++;
          break;
        }
      }
      Acnt = 0;

      return ret;
    }

    /// <summary>
    /// Asks the device for its identity. CpuVer is built from bytes 2–3 (high byte first), byte 4
    /// is a device-presence mask and byte 5 is returned. The first device present is selected. The
    /// length check reads the reply's own length byte, on both transports.
    /// </summary>
    public override int CheckHardType()
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();

      int ret = 0xFF;

      index = 0;
      if(fm1.BLE_Stage == 0){
      fm1.AllReadUsb();
      }


      // The request is the two bytes 0xF0 0x41. Returns 0xFF when the send fails and 0xFFFF when
      // the reply is shorter than six bytes; otherwise it returns byte 5 of the reply.
      PileUpBuffer[index++] = 0xF0;
      PileUpBuffer[index++] = 0x41;
      ftStatus = SendUsb();

      if (ftStatus == FTDI.FT_STATUS.FT_OK)
      {
        if (ReadBuffer[0] + 1 >= 6)
        {
          // CpuVer is byte 2 × 256 + byte 3; for example, bytes 0x01 and 0x23 give 0x0123.
          fm1.CpuVer = (ushort)(ReadBuffer[2] * MAX_REG + ReadBuffer[3]);
          ret = ReadBuffer[4];
          bool chk = true;
          // UseDevNo[i] mirrors bit i of byte 4; for example, 0x06 marks devices 1 and 2 and
          // selects device 1.
          for (int i = 0, u = 1; i < 4; i++)
          {
            if ((u & ret) == u)
            {
              fm1.UseDevNo[i] = true;
              if (chk == true)
              {
                fm1.cb_DevSelNum.SelectedIndex = i;
                chk = false;
              }
            }
            else
            {
              fm1.UseDevNo[i] = false;
            }
            u = u << 1;
          }
          ret = ReadBuffer[5];

          int f = -1;
          for (int i = 0; i < 4; i++)
          {
            if (fm1.UseDevNo[i] == true)
            {
              f = i;
              break;
            }
          }

          if (f >= 0)
          {
            ftStatus = FTDI.FT_STATUS.FT_OK;
            fm1.cb_DevSelNum.SelectedIndex = f;
            fm1.CheckConected(false);
          }
          else
          {
            ftStatus = FTDI.FT_STATUS.FT_OTHER_ERROR;
          }


        }
        else ret = 0xFFFF;
      }

      return ret;
    }
    /// <summary>
    /// Writes 0x1234 to register 0, reads it back and writes 0 again to check the link. The result
    /// is the send status, or FT_OTHER_ERROR when the reply is short or the value does not match.
    /// </summary>
    public override void CheckHard(ref FTDI.FT_STATUS fts)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();

      // init.
      index = 0;
      // The device selection list is cleared before testing. The single 0xF0 byte leads the frame,
      // ahead of the write, read and write piled below.
      fm1.cb_DevSelNum.Items.Clear();

      if (fm1.BLE_Stage == 0)
      {
        fm1.AllReadUsb();
      }
      PileUpBuffer[index++] = 0xF0;
      Write_REG_PileUp(0x1234, 0x01, (byte)RegW[0]);
      Read_REG_PileUp(RegR[0]);
      Write_REG_PileUp(0x0000, 0x01, (byte)RegW[0]);
      ftStatus = SendUsb();

      fts = ftStatus;
      if (ftStatus == FTDI.FT_STATUS.FT_OK)
      {
        // The reply must be at least 17 bytes long (length byte + 1 ≥ 7 + 10). The read value sits
        // at byte 6 (low) and byte 7 (high), so 0x34 and 0x12 give 0x1234.
        if (ReadBuffer[0] + 1 >= 7 + 0xA)
        {
          fm1.CpuVer = (ushort)(ReadBuffer[2] * MAX_REG + ReadBuffer[3]);
          int test = ReadBuffer[7] * MAX_REG + ReadBuffer[6];
          if (test != 0x1234)
          {
            fts = FTDI.FT_STATUS.FT_OTHER_ERROR;
          }
        }
        else fts = FTDI.FT_STATUS.FT_OTHER_ERROR;
      }

      return;
    }



    /// <summary>
    /// Fills the register tables for this device: names and read flags per register index, read and
    /// write addresses in RegR and RegW chosen by BusType, and the CT map from pattern slot to
    /// register index. It also sets per-axis defaults (PRMG 299, mode 2, RENV1 0x0002, RENV2 0). It
    /// must run before anything looks up RegR, RegW or CT.
    /// </summary>
    public override void SetInitial_datas()
    {
      UseSAccel = false;
      DeviceType = "PSPC4";
      MaxRegs = 22;
      s_NumberOfRegTypes = 12;
      s_NumberOfSetRegs = 11;
      DefaultCnt = 8;
      PortConts = 4;

      // ReadF holds 0, 1 or 2 for each register index, in the same order as RegName.
      ReadF[0] = 0;   //RMV
      ReadF[1] = 1;   //PRMV
      ReadF[2] = 0;   //RFH
      ReadF[3] = 1;   //PRFH
      ReadF[4] = 0;   //RUR
      ReadF[5] = 1;   //PRUR
      ReadF[6] = 0;   //RDR
      ReadF[7] = 1;   //PRDR
      ReadF[8] = 0;   //RDP
      ReadF[9] = 1;   //PRDP
      ReadF[10] = 0;  //RMD
      ReadF[11] = 1;  //PRMD
      ReadF[12] = 1;  //RFL
      ReadF[13] = 1;  //RMG
      ReadF[14] = 1;  //RENV1
      ReadF[15] = 1;  //RENV2
      ReadF[16] = 0;  //SRCUNL
      ReadF[17] = 0;  //SRCUNH
      ReadF[18] = 1;  //SRIRQ
      ReadF[19] = 2;  //RRIST
      ReadF[20] = 2;  //SRPLS
      ReadF[21] = 2;  //RSPD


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

      // With BusType 1, read and write addresses coincide (0x6x/0x7x). Otherwise reads use
      // 0xCx/0xDx and writes 0x8x/0x9x, so read = write + 0x40. MakeI2cStr and MakeSPIStr shift by
      // 32 according to BusType, so generated I2C text always uses the 0x6x/0x7x form and SPI text
      // the 0x8x/0x9x form.
      if (BusType == 1)
      {
        RegR[0] = 0x70; RegR[1] = 0x60;
        RegR[2] = 0x71; RegR[3] = 0x61;
        RegR[4] = 0x72; RegR[5] = 0x62;
        RegR[6] = 0x73; RegR[7] = 0x63;
        RegR[8] = 0x74; RegR[9] = 0x64;
        RegR[10] = 0x75;
        RegR[11] = 0x75;
        RegR[12] = 0x76;
        RegR[13] = 0x77;
        RegR[14] = 0x78;
        RegR[15] = 0x79;
        RegR[16] = 0x7A;
        RegR[17] = 0x7B;
        RegR[18] = 0x7C;
        RegR[19] = 0x7D;
        RegR[20] = 0x7E;
        RegR[21] = 0x7F;

        RegW[0] = 0x70; RegW[1] = 0x60;
        RegW[2] = 0x71; RegW[3] = 0x61;
        RegW[4] = 0x72; RegW[5] = 0x62;
        RegW[6] = 0x73; RegW[7] = 0x63;
        RegW[8] = 0x74; RegW[9] = 0x64;
        RegW[10] = 0x75; RegW[11] = 0x65;
        RegW[12] = 0x76;
        RegW[13] = 0x77;
        RegW[14] = 0x78;
        RegW[15] = 0x79;
        RegW[16] = 0x7A;
        RegW[17] = 0x7B;
        RegW[18] = 0x7C;
        RegW[19] = 0x7D;
        RegW[20] = 0x7E;
        RegW[21] = 0x7F;
      }
      else
      {
        RegR[0] = 0xD0; RegR[1] = 0xC0;
        RegR[2] = 0xD1; RegR[3] = 0xC1;
        RegR[4] = 0xD2; RegR[5] = 0xC2;
        RegR[6] = 0xD3; RegR[7] = 0xC3;
        RegR[8] = 0xD4; RegR[9] = 0xC4;
        RegR[10] = 0xD5; RegR[11] = 0xC5;
        RegR[12] = 0xD6;
        RegR[13] = 0xD7;
        RegR[14] = 0xD8;
        RegR[15] = 0xD9;
        RegR[16] = 0xDA;
        RegR[17] = 0xDB;
        RegR[18] = 0xDC;
        RegR[19] = 0xDD;
        RegR[20] = 0xDE;
        RegR[21] = 0xDF;

        RegW[0] = 0x90; RegW[1] = 0x80;
        RegW[2] = 0x91; RegW[3] = 0x81;
        RegW[4] = 0x92; RegW[5] = 0x82;
        RegW[6] = 0x93; RegW[7] = 0x83;
        RegW[8] = 0x94; RegW[9] = 0x84;
        RegW[10] = 0x95; RegW[11] = 0x85;
        RegW[12] = 0x96;
        RegW[13] = 0x97;
        RegW[14] = 0x98;
        RegW[15] = 0x99;
        RegW[16] = 0x9A;
        RegW[17] = 0x9B;
        RegW[18] = 0x9C;
        RegW[19] = 0x9D;
        RegW[20] = 0x9E;
        RegW[21] = 0x9F;


      }

      // CT maps pattern slot k to a register index. Slots 0-7 are PRMV, RFL, PRFH, PRUR, PRDR,
      // RMG, PRDP and PRMD; slots 11 and 12 are RENV1 and RENV2. Slots holding -1 have no register
      // and must not be looked up in RegW.
      CT[0] = 1;    //MV_COMMAND
      CT[1] = 12;   //FL_COMMAND
      CT[2] = 3;    //FH_COMMAND
      CT[3] = 5;    //RR_COMMAND
      CT[4] = 7;    //DR_COMMAND
      CT[5] = 13;   //MDG_COMMAND
      CT[6] = 9;    //DP_COMMAND
      CT[7] = 11;   //MD_COMMAND
      CT[8] = -1;   //START_COMMAND
      CT[9] = -1;   //SPDRST_COMMAND
      CT[10] = -1;  //COUNTER_COMMAND
      CT[11] = 14;  //c_renv1_COMMAND
      CT[12] = 15;  //c_renv2_COMMAND
      CT[13] = -1;

      SendByte[0] = 2;
      SendByte[1] = 2;
      SendByte[2] = 2;
      SendByte[3] = 2;
      SendByte[4] = 2;
      SendByte[5] = 2;
      SendByte[6] = 2;
      SendByte[7] = 2;

      // The defaults loop over MaxAxis, so all four axes are set even when fewer are in use.
      for (int axis = 0; axis < MaxAxis; axis++)
      {
        c_prmg[axis] = 299;
        c_prmd[axis] = 2;

        c_renv1[axis] = 0x0002;
        c_renv2[axis] = 0;
      }

    }

    public override bool Generate_CSharp_Source(Form1 f, string PclFileName)
    {
      return (false);
    }

    /// <summary>
    /// Writes the top of the generated flow source. This is a banner with hardware name, version,
    /// target file and time, then the includes and externs, then begin() loading RMG, RENV1 and
    /// RENV2 from the data class. It ends with the opening of execute()'s switch on ExePoint, which
    /// Generate_Cpp_Source fills with cases and closes.
    /// </summary>
    private void FlowSampleHeader_cpp(StreamWriter writer, string fname, string dname)
    {
      string MessAll = "//  Motion Pattern Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
      DateTime dt = DateTime.Now;

      if (fm1.HardNum == -1)
      {
        MessAll = "//  Motion Pattern Builder  ( for No_select )";
      }
      //
      writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
      writer.WriteLine("//");
      writer.WriteLine(MessAll);
      writer.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
      writer.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
      writer.WriteLine("//");
      writer.WriteLine("//  Generate C# flow source file.");
      writer.WriteLine("//   name   = " + fname);
      writer.WriteLine("//   folder = " + dname);
      writer.WriteLine("//   date   = " + dt.ToString());
      writer.WriteLine("//");
      writer.WriteLine("//  EXAMPLE DEVICES Co., Ltd.");
      writer.WriteLine("//");
      writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");

      //インクルードファイル
      writer.WriteLine("");
      writer.WriteLine("#include \"MpbSample_data.h\"");
      writer.WriteLine("#include \"TargetDevice.h\"");
      writer.WriteLine("#include \"MpbSample_flow.h\"");
      writer.WriteLine("");

      //変数宣言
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
    /// Writes the data header: constants, register write addresses in the 0x8x/0x9x form, initial
    /// RENV1 and RENV2 values for all four axes, and an RMG table of 0x012B (299, the default
    /// SetInitial_datas gives PRMG). It also opens RegDat. FCnt becomes TortalPoints and mcCnt the
    /// outer size of RegDat; the inner size RegCnt + 1 = 8 holds seven registers plus the start
    /// command.
    /// </summary>
    private void DataSampleHeader_cpp(StreamWriter writer, string fname, string dname, int FCnt, int mcCnt)
    {
      string MessAll = "//  Motion Pattern Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
      int[] preinc = { 1, 3, 7, 15 };
      DateTime dt = DateTime.Now;

      if (fm1.HardNum == -1)
      {
        MessAll = "//  Motion Pattern Builder  ( for No_select )";
      }
      //
      writer.WriteLine("//////////////////////////////////////////////////////////////////////////////");
      writer.WriteLine("//");
      writer.WriteLine(MessAll);
      writer.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
      writer.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
      writer.WriteLine("//");
      writer.WriteLine("//  Generate C++ data source file.");
      writer.WriteLine("//   name   = " + fname);
      writer.WriteLine("//   folder = " + dname);
      writer.WriteLine("//   date   = " + dt.ToString());
      writer.WriteLine("//");
      writer.WriteLine("//  EXAMPLE DEVICES Co., Ltd.");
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
      writer.WriteLine("  const int TortalPoints = " + FCnt + ";//case Counts");
      writer.WriteLine("  static const char Ds = " + Ds + "; //Device Address");
      writer.WriteLine("  static const int RegDatCnt = " + mcCnt + ";//Number of pattern parts in FlowChart");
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
    /// Returns the flow number recorded for the label equal to target, scanning until the -1 that
    /// ends JmpPoint; when no label matches, it returns MaxAdd. JmpPoint must contain that -1
    /// sentinel.
    /// </summary>
    public int SerchJumpPoint(string[] Label, int[] JmpPoint, string target, int MaxAdd)
    {
      int retNo = -1;
      for (int i = 0; JmpPoint[i] >= 0; i++)
      {
        if (Label[i] == target)
        {
          retNo = JmpPoint[i];
          break;
        }
      }

      if (retNo == -1)
      {
        retNo = MaxAdd;
      }
      return retNo;
    }

    /// <summary>
    /// Right-aligns case numbers to three digits: 5 gives "    case   5 : ", 42 gives "    case  42
    /// : " and 123 gives "    case 123 : ".
    /// </summary>
    public string MakeCaseLine(int cnt)
    {
      string retStr = "    case ";
      if (cnt < 10)
      {
        retStr = retStr + "  ";
      }
      else if (cnt < 100)
      {
        retStr = retStr + " ";
      }
      retStr = retStr + cnt.ToString() + " : ";

      return retStr;
    }

    /// <summary>
    /// Writes MpbSample_data.h and MpbSample_flow.cpp for the flowchart into
    /// Samples\cpp\PSPC4_sample\Sample_MPB under CurDir, then copies the fixed support files beside
    /// them. A first pass counts steps and records labels; a second pass writes one switch case per
    /// step and one RegDat entry per motion part. Returns false if writing fails, while a failed
    /// copy only shows a message.
    /// </summary>
    public override bool Generate_Cpp_Source(Form1 f, string PclFileName)
    {
      bool ret = true;
      int ChkAll = 0;

      string[] AxisNameX = new string[4] { "X-axis", "Y-axis", "Z-axis", "U-axis" };
      string folder1 = fm1.CurDir + "\\GenelatSource\\PSPC4_sample";
      string folder2data = fm1.CurDir + "\\GenelatSource\\CommonSource";
      string folder0 = fm1.CurDir + "\\Samples\\cpp\\PSPC4_sample\\Sample_MPB";
      if (!Directory.Exists(folder0))
      {
        Directory.CreateDirectory(folder0);
      }

      //==========================================================================
      // ----- write header file for MPB Source
      //==========================================================================
      string outfileHeader = folder0 + "\\" + "MpbSample_data.h";
      string outfileSource = folder0 + "\\" + "MpbSample_flow.cpp";
      StreamWriter swHeader = null;
      StreamWriter swSource = null;
      try
      {
        // Both outputs are written in Shift-JIS and replace any existing files.
        swHeader = new StreamWriter(outfileHeader, false, Encoding.GetEncoding("shift_jis"));
        swSource = new StreamWriter(outfileSource, false, Encoding.GetEncoding("shift_jis"));

        string fname = "<<Not set>>";
        string dname = "<<Not set>>";
        GetFileInfo(PclFileName, ref fname, ref dname);

        string[] LabelStr = new string[1000];
        int[] JmpPoint = new int[1000];
        int labelCnt = 0;
        int SubAllCnt = 0;

        // First pass: rows from index 2 with a valid tag are flow steps. Labels are recorded with
        // FlowNum, the step's position among flow rows. SubAllCnt counts motion parts, each part
        // of a multi-part pattern counting once. ChkAll counts those parts plus every non-motion
        // step.
        for (int row = 2, FlowNum = 0; row < fm1.FlowChart.RowCount; row++)
        {
          int i = System.Convert.ToInt32(fm1.FlowChart[0, row].Tag);
          if ((i >= 0) && (fm1.ToolSel[i] >= 0))
          {
            if (fm1.LABEL_S[i] != "")
            {
              LabelStr[labelCnt] = fm1.LABEL_S[i];
              JmpPoint[labelCnt++] = FlowNum;
            }

            // The high byte of COMM[i, 0] is the step kind, which the second pass handles as 0
            // motion, 1 register arithmetic, 2 branch, 3 wait and 4 no-op. The low byte is the
            // sub-operation. A nonzero COMM[i, 3] names a multi-part pattern by its index + 1.
            byte kidou = (byte)((fm1.COMM[i, 0] & 0xFF00) >> 8);
            if (kidou == 0)
            {
              if (fm1.COMM[i, 3] == 0)
              {
                SubAllCnt++;
                ChkAll++;
              }
              else
              {
                int n = fm1.COMM[i, 3] - 1;
                SubAllCnt += fm1.PCL_REG_D_cnt[n];
                ChkAll += fm1.PCL_REG_D_cnt[n];
              }
            }
            else
            {
              ChkAll++;
            }

            FlowNum++;
          }
        }
        // Terminates the label table for SerchJumpPoint.
        JmpPoint[labelCnt] = -1;

        FlowSampleHeader_cpp(swSource, fname, dname);
        DataSampleHeader_cpp(swHeader, fname, dname, ChkAll, SubAllCnt);

        /////////////////////////
        for (int row = 2, j = 0, mainCnt = 0, SubCnt = 0; row < fm1.FlowChart.RowCount; row++)
        {
          // Second pass: j numbers the switch cases, mainCnt numbers the RegDat entries passed to
          // MotioneProcess, and SubCnt numbers flow steps for the banner comments.
          int i = System.Convert.ToInt32(fm1.FlowChart[0, row].Tag);
          if ((i >= 0) && (fm1.ToolSel[i] >= 0))
          {
            byte kidou = (byte)((fm1.COMM[i, 0] & 0xFF00) >> 8);
            byte sub = (byte)(fm1.COMM[i, 0] & 0x00FF);
            if (kidou == 0)                                   //モーション動作の場合
            {
              string spc2 = "             ";	//Space
              // Each entry after the first closes the previous one with a comma before it opens,
              // so the array never ends with a trailing comma.
              if (mainCnt > 0)
              {
                swHeader.WriteLine("             },");
              }
              StrOutComment(swHeader, fm1.Comnt[i], SubCnt, spc2);

              if (fm1.COMM[i, 3] == 0)
              {

                //ヘッダファイル
                swHeader.WriteLine(spc2 + "{");

                // Each axis gets eight values, the seven registers and the start command, or eight
                // zeros when the axis is unused. lastKakko drops the comma after the U row.
                int use = fm1.AxisUse[i];
                for (int axis = 0; axis < 4; axis++)
                {
                  spc2 = "               ";
                  swHeader.WriteLine(spc2 + "// " + AxisNameX[axis] + " -----------------------");
                  if ((use & 0x01) == 0x01)
                  {
                    swHeader.WriteLine(spc2 + "{");
                    swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D[i, axis, fm1.PRMV_s].ToString("X08") + ", // PRMV");
                    swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D[i, axis, fm1.PRFL_s].ToString("X08") + ", // PRFL");
                    swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D[i, axis, fm1.PRFH_s].ToString("X08") + ", // PRFH");
                    swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D[i, axis, fm1.PRUR_s].ToString("X08") + ", // PRUR");
                    swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D[i, axis, fm1.PRDR_s].ToString("X08") + ", // PRDR");
                    swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D[i, axis, fm1.PRDP_s].ToString("X08") + ", // PRDP");
                    swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D[i, axis, fm1.PRMD_s].ToString("X08") + ", // PRMD");
                    swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D[i, axis, fm1.START_s].ToString("X02") + "  // Start command");
                    swHeader.WriteLine(spc2 + lastKakko(axis, 4));
                  }
                  else
                  {
                    swHeader.WriteLine(spc2 + "{ 0, 0, 0, 0, 0, 0, 0, 0 " + lastKakko(axis, 4));
                  }
                  use = use >> 1;
                }

                spc2 = "               ";
                string spcCase = MakeCaseLine(j);
                StrOutLabelComment(swSource, fm1.LABEL_S[i], fm1.Comnt[i], SubCnt, spc2, spcCase);

                //モーション動作本体
                swSource.WriteLine(spc2 + "Add = pspc4_hw.MotioneProcess(" + mainCnt + ");");
                swSource.WriteLine(spc2 + "break;");

                mainCnt++;
                j++;

              }
              else
              {

                // A multi-part pattern emits one case and one RegDat entry per part from the _sub
                // arrays, each with its own MotioneProcess index.
                int prr = fm1.COMM[i, 3] - 1;

                for (int l = 0; l < fm1.PCL_REG_D_cnt[prr]; l++)
                {
                  spc2 = "               ";
                  string spcCase = MakeCaseLine(j);
                  StrOutLabelComment(swSource, fm1.LABEL_S[i], fm1.Comnt[i], SubCnt, spc2, spcCase);

                  spc2 = "             ";
                  StrOutMulti(swHeader, spc2, l, fm1.PCL_REG_D_cnt[prr]);
                  swHeader.WriteLine(spc2 + "{");

                  int use = fm1.AxisUse_sub[prr, l];
                  for (int axis = 0; axis < 4; axis++)
                  {
                    spc2 = "               ";
                    swHeader.WriteLine(spc2 + "// " + AxisNameX[axis] + " -----------------------");
                    if ((use & 0x01) == 0x01)
                    {
                      swHeader.WriteLine(spc2 + "{");
                      swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D_sub[prr, l, axis, fm1.PRMV_s].ToString("X08") + ", // PRMV");
                      swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D_sub[prr, l, axis, fm1.PRFL_s].ToString("X08") + ", // PRFL");
                      swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D_sub[prr, l, axis, fm1.PRFH_s].ToString("X08") + ", // PRFH");
                      swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D_sub[prr, l, axis, fm1.PRUR_s].ToString("X08") + ", // PRUR");
                      swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D_sub[prr, l, axis, fm1.PRDR_s].ToString("X08") + ", // PRDR");
                      swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D_sub[prr, l, axis, fm1.PRDP_s].ToString("X08") + ", // PRDP");
                      swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D_sub[prr, l, axis, fm1.PRMD_s].ToString("X08") + ", // PRMD");
                      swHeader.WriteLine(spc2 + "  0x" + fm1.PCL_REG_D_sub[prr, l, axis, fm1.START_s].ToString("X02") + "  // Start command");
                      swHeader.WriteLine(spc2 + lastKakko(axis, 4));
                    }
                    else
                    {
                      swHeader.WriteLine(spc2 + "{ 0, 0, 0, 0, 0, 0, 0, 0 " + lastKakko(axis, 4));
                    }
                    use = use >> 1;
                  }

                  if (l + 1 < fm1.PCL_REG_D_cnt[prr])
                  {
                    swHeader.WriteLine("             },");
                  }

                  //モーション動作本体
                  spc2 = "              ";
                  swSource.WriteLine(spc2 + "Add = pspc4_hw.MotioneProcess(" + mainCnt + ");");
                  swSource.WriteLine(spc2 + "break;");

                  mainCnt++;
                  j++;
                }
              }

              SubCnt++;
            }
            else if (kidou == 1)                              //REG演算動作の場合
            {
              string spc1 = "               ";
              string spcCase = MakeCaseLine(j);
              StrOutLabelComment(swSource, fm1.LABEL_S[i], fm1.Comnt[i], SubCnt, spc1, spcCase);

              string buff1 = "REG[" + fm1.COMM[i, 1].ToString() + "]";
              string buff2 = "REG[" + fm1.COMM[i, 2].ToString() + "]";
              switch (sub)
              {
                // Assignment also writes ZeroFlag as true when the constant is 0 and false
                // otherwise, and clears OverFlag.
                case 0:           //代入
                  if (fm1.COMM[i, 2] == 0)
                  {
                    swSource.WriteLine(spc1 + "ZeroFlag = true;");
                  }
                  else
                  {
                    swSource.WriteLine(spc1 + "ZeroFlag = false;");
                  }
                  swSource.WriteLine(spc1 + "OverFlag = false;");
                  swSource.WriteLine(spc1 + buff1 + " = " + fm1.COMM[i, 2].ToString() + ";");
                  break;
                case 1:           //加算
                  swSource.WriteLine(spc1 + buff1 + " = pspc4_hw.REG_Addition(" + buff1 + ", " + buff2 + ");");
                  break;
                case 2:           //減算
                  swSource.WriteLine(spc1 + buff1 + " = pspc4_hw.REG_Subtraction(" + buff1 + ", " + buff2 + ");");
                  break;
                case 3:           //定数加算
                  swSource.WriteLine(spc1 + buff1 + " = pspc4_hw.REG_Addition(" + buff1 + ", " + fm1.COMM[i, 2].ToString() + ");");
                  break;
                case 4:           //定数減算
                  swSource.WriteLine(spc1 + buff1 + " = pspc4_hw.REG_Subtraction(" + buff1 + ", " + fm1.COMM[i, 2].ToString() + ");");
                  break;
                default:
                  break;
              }

              swSource.WriteLine(spc1 + "break;");

              j++;
              SubCnt++;

            }
            else if (kidou == 2)                              //分岐動作の場合
            {
              // Branches to unknown labels resolve to SubAllCnt. Each branch kind sets ExePoint
              // and Add = 0, so the ExePoint + Add at the end of execute() leaves ExePoint on the
              // target.
              int num = SerchJumpPoint(LabelStr, JmpPoint, fm1.LABEL_J[i], SubAllCnt);

              string spc1 = "               ";
              string spcCase = MakeCaseLine(j);
              StrOutLabelComment(swSource, fm1.LABEL_S[i], fm1.Comnt[i], SubCnt, spc1, spcCase);

              string buff1 = "REG[" + fm1.COMM[i, 1].ToString() + "]";
              switch (sub)
              {
                case 0://無条件分岐
                  swSource.WriteLine(spc1 + "ExePoint = " + num.ToString() + "; ");
                  swSource.WriteLine(spc1 + "Add = 0; ");
                  break;
                case 1://ゼロ分岐
                  swSource.WriteLine(spc1 + "if(ZeroFlag == true)");
                  swSource.WriteLine(spc1 + "{");
                  swSource.WriteLine(spc1 + "    ExePoint = " + num.ToString() + ";");
                  swSource.WriteLine(spc1 + "    Add = 0;");
                  swSource.WriteLine(spc1 + "}");
                  break;
                case 2://非ゼロ分岐
                  swSource.WriteLine(spc1 + "if(ZeroFlag == false)");
                  swSource.WriteLine(spc1 + "{");
                  swSource.WriteLine(spc1 + "    ExePoint = " + num.ToString() + ";");
                  swSource.WriteLine(spc1 + "    Add = 0;");
                  swSource.WriteLine(spc1 + "}");
                  break;
                case 3://オーバーフロー分岐
                  swSource.WriteLine(spc1 + "if(OverFlag == true)");
                  swSource.WriteLine(spc1 + "{");
                  swSource.WriteLine(spc1 + "    ExePoint = " + num.ToString() + ";");
                  swSource.WriteLine(spc1 + "    Add = 0;");
                  swSource.WriteLine(spc1 + "}");
                  break;
                case 4://一致分岐
                  swSource.WriteLine(spc1 + "if(" + buff1 + " == " + fm1.COMM[i, 2].ToString() + ")");
                  swSource.WriteLine(spc1 + "{");
                  swSource.WriteLine(spc1 + "    ExePoint = " + num.ToString() + ";");
                  swSource.WriteLine(spc1 + "    Add = 0;");
                  swSource.WriteLine(spc1 + "}");
                  break;
                case 5://不一致分岐
                  swSource.WriteLine(spc1 + "if(" + buff1 + " != " + fm1.COMM[i, 2].ToString() + ")");
                  swSource.WriteLine(spc1 + "{");
                  swSource.WriteLine(spc1 + "    ExePoint = " + num.ToString() + ";");
                  swSource.WriteLine(spc1 + "    Add = 0;");
                  swSource.WriteLine(spc1 + "}");
                  break;

                default:
                  break;
              }

              swSource.WriteLine(spc1 + "break;");

              j++;
              SubCnt++;
            }
            else if (kidou == 3)                              //待機動作の場合
            {
              string spc1 = "               ";
              string spcCase = MakeCaseLine(j);
              StrOutLabelComment(swSource, fm1.LABEL_S[i], fm1.Comnt[i], SubCnt, spc1, spcCase);

              // The wait time is split across two 16-bit fields: COMM[i, 2] is the high half and
              // COMM[i, 1] the low half. For example, 1 and 0x86A0 give 100,000.
              uint Time_ms = ((uint)fm1.COMM[i, 2] << 16) | (uint)fm1.COMM[i, 1];
              swSource.WriteLine(spc1 + "Add = pspc4_hw.WaitExe(" + Time_ms + ");");
              swSource.WriteLine(spc1 + "break;");

              j++;
              SubCnt++;
            }
            else if (kidou == 4)                              //空白動作の場合
            {
              string spc1 = "               ";
              string spcCase = MakeCaseLine(j);
              StrOutLabelComment(swSource, fm1.LABEL_S[i], fm1.Comnt[i], SubCnt, spc1, spcCase);

              swSource.WriteLine(spc1 + "// NOP");
              swSource.WriteLine(spc1 + "break;");

              j++;
              SubCnt++;
            }
          }
        }
        // Closes the last RegDat entry and the array; the generated default case catches any
        // ExePoint past the last case.
        swHeader.WriteLine("             }");
        swHeader.WriteLine("           };");

        swSource.WriteLine("    default   : // Wait for all axes to stop");
        swSource.WriteLine("               Add = pspc4_hw.CheckMotionStatus();");
        swSource.WriteLine("               break;");

        swSource.WriteLine("  } // switch(ExePoint)");
        swSource.WriteLine("");
        swSource.WriteLine("  ExePoint = ExePoint + Add;");


        swHeader.WriteLine("}; // class");
        swHeader.WriteLine("");
        swHeader.WriteLine("#endif");

        swSource.WriteLine("}");

        swSource.Close();
        swSource.Dispose();
        swHeader.Close();
        swHeader.Dispose();

      }
      catch (Exception)
      {
        // Whichever writers were opened are closed. The message names the header file when neither
        // writer opened, and the source file when only the header did.
        ret = false;
        if ((swHeader == null) && (swSource == null))
        {
          fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + outfileHeader + ")", "Error");
        }
        else if ((swHeader != null) && (swSource == null))
        {
          fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + outfileSource + ")", "Error");
          swHeader.Close();
          swHeader.Dispose();
        }
        else
        {
          swSource.Close();
          swSource.Dispose();
          swHeader.Close();
          swHeader.Dispose();
        }
      }


      //==========================================================================
      // ----- write sample source for MPB
      //==========================================================================
      string fileKind = "";
      // Copies the fixed support files, overwriting older copies. fileKind tracks the file being
      // copied, so the message names the one that failed, and the files after it are not copied.
      try
      {
        fileKind = "Sample_MPB.ino";
        File.Copy(folder2data + "\\" + fileKind, folder0 + "\\" + fileKind, true);
        fileKind = "LCD_control.cpp";
        File.Copy(folder2data + "\\" + fileKind, folder0 + "\\" + fileKind, true);
        fileKind = "LCD_control.h";
        File.Copy(folder2data + "\\" + fileKind, folder0 + "\\" + fileKind, true);
        fileKind = "SW_control.cpp";
        File.Copy(folder2data + "\\" + fileKind, folder0 + "\\" + fileKind, true);
        fileKind = "SW_control.h";
        File.Copy(folder2data + "\\" + fileKind, folder0 + "\\" + fileKind, true);
        fileKind = "MpbSample_flow.h";
        File.Copy(folder2data + "\\" + fileKind, folder0 + "\\" + fileKind, true);
        fileKind = "TargetDevice.cpp";
        File.Copy(folder1 + "\\" + fileKind, folder0 + "\\" + fileKind, true);
        fileKind = "TargetDevice.h";
        File.Copy(folder1 + "\\" + fileKind, folder0 + "\\" + fileKind, true);
      }
      catch
      {
        fm1.CustomMessage(fm1.mess_str[fm1.Lng, 3] + " (" + fileKind + ")", "Error");
      }
      return ret;
    }

    public override void Generate_Function_Source(Form1 f, string PclFileName)
    {
    }



    /// <summary>
    /// Returns "}" for the last item (now == last - 1) and "}," for every other item.
    /// </summary>
    string lastKakko(int now, int last)
    {
      string buff = "},";
      if (now == last - 1)
      {
        buff = buff = "}";
      }
      return buff;
    }

    /////////////////////////
    //ファイル名取得
    ////////////////////////
    void GetFileInfo(string PclFileName, ref string fname, ref string dname)
    {
      // Splits the path into file and folder names. An empty path sets both to "<<Not set>>"; a
      // path that Path rejects leaves the caller's values.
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
        catch
        {
        }
      }
    }

    /////////////////////////
    //コメント文字列を書き出し
    ////////////////////////
    void StrOutComment(StreamWriter writer, string ComStr, int FlowNumber, string spc)
    {
      // Pads the banner with '=' up to 53 characters, so a deeper indent gets fewer of them. The
      // comment line is written only when ComStr isn't empty.
      string ST1 = spc +  "// FlowNumber = " + FlowNumber.ToString() + " ";
      for (int p = ST1.Length; p < 53; p++)
      {
        ST1 += "=";
      }
      writer.WriteLine(ST1);

      if (ComStr != "")
        writer.WriteLine(spc + "// [" + ComStr + " ]");
    }

    void StrOutMulti(StreamWriter writer, string spc, int sub, int subAll)
    {
      string ST1 = spc + "//  MultipleOperation = " + (sub + 1).ToString() + " / " + subAll.ToString() + "  ";
      writer.WriteLine(ST1);
    }


    /////////////////////////
    //ラベル文字列を書き出し
    ////////////////////////
    void StrOutLabelComment(StreamWriter writer, string LabelStr, string ComStr, int FlowNumber, string spc, string spcTop)
    {

      // Writes the case line with its banner, then the label two columns left of spc followed by a
      // colon, then the comment if there is one. For example, a 15-space spc puts the label after
      // 13 spaces.
      writer.WriteLine(spcTop + "// FlowNumber = " + FlowNumber.ToString() + " =====================");

      if (LabelStr != "")
      {
        int n = spc.Length;
        n -= 2;
        if (n < 0)
        {
          n = 0;
        }
        string blank = "";
        for (int p = 0; p < n; p++)
        {
          blank += " ";
        }
        writer.WriteLine(blank + LabelStr + ":");
      }

      if (ComStr != "")
        writer.WriteLine(spc + "// [ " + ComStr + " ]");
    }

    /////////////////////////
    //次に使用する軸を取得
    ////////////////////////
    string NextUseAxis(Form1 fm1, int NowNum, int LastNum, ref int UseAllAx)
    {
      // Scans the rows after NowNum for the next PATTERN step and returns a C line declaring
      // ChkAxis as that step's axis mask, also adding the mask to UseAllAx. When no pattern
      // follows before LastNum, the accumulated UseAllAx is used. Example: a next step on X and Z
      // yields "int ChkAxis = 0x05;".
      int retAxis = NowNum;
      int andVal = 0;
      int SelTag = 0;
      int type = 0;
      do
      {
        retAxis++;
        if (retAxis >= LastNum)
        {
          andVal = UseAllAx;
          type = 2;
          break;
        }
        SelTag = System.Convert.ToInt32(fm1.FlowChart[0, retAxis].Tag);
        if ((SelTag >= 0) && (fm1.ToolSel[SelTag] == (int)TOOLS.PATTERN))
        {
          type = 1;
        }
      } while (type == 0);


      if (type == 1)
      {
        andVal = fm1.AxisUse[SelTag] & 0x0F;
        UseAllAx = UseAllAx | andVal;
      }
      string str1 = "int ChkAxis = 0x" + andVal.ToString("X02") + ";";
      return (str1);
    }

    /////////////////////////
    //I2C書き込み文字列作成
    ////////////////////////
    string MakeI2cStr(int number, uint[,] RegData, uint[] StaCom, int AxSelCode)
    {
      // Builds an I2C byte array for pattern slot number: 0x60, the axis selection code, the
      // register write address, then two bytes (low first) for each axis whose StaCom isn't the
      // 99999 marker. Subtracting 32 when BusType is 0 turns the 0x8x/0x9x write table into the
      // 0x6x/0x7x form, so the string is the same for both bus types.
      int wait = 0;
      if (BusType == 0)
      {
        wait = 32;			//PSPC4 only
      }
    string name = "char " + RegName[CT[number]] + "[]";
      string str1 = string.Format("{0,-11}", name) + " = {0x60, 0x" + AxSelCode.ToString("X02") + ", 0x" + (RegW[CT[number]] - wait).ToString("X02");

      for (int i = 0; i < 4; i++)
      {
        if (StaCom[i] != 99999)
        {
          byte[] tmp = BitConverter.GetBytes(RegData[i, number]);
          str1 = str1 + ", 0x" + tmp[0].ToString("X02") + ", 0x" + tmp[1].ToString("X02");
        }
      }
      str1 = str1 + "};";
      return str1;
    }


    /// <summary>
    /// Writes base_I2C.txt (or txt_sample\tmp_I2C.txt) in Shift-JIS. It contains fixed status and
    /// remaining-pulse read examples, then RENV1 and RENV2 writes for all axes and the excitation
    /// on and off commands. Each PATTERN row then gets its register values, byte arrays, grouped
    /// start commands and the suggested ChkAxis for the next step. OTHER rows set the sensor
    /// options applied to later PRMD values.
    /// </summary>
    void I2C_Generate(Form1 f, string PclFileName)
    {
      Form1 fm1 = f;
      string ST5 = "    ";
      string ST4 = "        ";


      string MessAll;
      if (fm1.HardNum > -1)
      {
        MessAll = "//  Motion Patterns Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
      }
      else
      {
        MessAll = "//  Motion Patterns Builder  ( for No_select )";
      }
      //
      string outfile = "";
      if (PclFileName != @"txt_sample\")
      {
        outfile = PclFileName + "_I2C.txt";
      }
      else
      {
        outfile = @"txt_sample\tmp_I2C.txt";
      }
      StreamWriter sw = new StreamWriter(outfile, false, Encoding.GetEncoding("shift_jis"));
      //


      DateTime dt = DateTime.Now;

      sw.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
      sw.WriteLine("//");
      sw.WriteLine(MessAll);
      sw.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
      sw.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
      sw.WriteLine("//");
      sw.WriteLine("//  Generate register setting sample for I2C-bus.");
      sw.WriteLine("//   " + dt.ToString());
      sw.WriteLine("//");
      sw.WriteLine("//  EXAMPLE DEVICES Co., Ltd.");
      sw.WriteLine("//");
      sw.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  ステータス読み出し例");
      sw.WriteLine(ST5 + "//------------------------------------------------------");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST5 + "//   全軸の読み出し例");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//     ・RSTS_AとRSTS_Bの内容を続けてI2Cで送信します。");
      sw.WriteLine(ST5 + "//       RSTS_Aの2バイト目 下位4bitが軸指定です。");
      sw.WriteLine(ST5 + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
      sw.WriteLine(ST5 + "//     ・まず、RSTS_A配列の内容をI2Cで送信します。");
      sw.WriteLine(ST5 + "//     ・次に、RSTS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
      sw.WriteLine(ST5 + "//       シリアルクロック発生用のダミーと考えてください。");
      sw.WriteLine(ST5 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
      sw.WriteLine(ST5 + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
      sw.WriteLine(ST5 + "//       返す必要がある点に注意してください。");
      sw.WriteLine(ST5 + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
      sw.WriteLine(ST5 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
      sw.WriteLine(ST5 + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
      sw.WriteLine(ST5 + "//     ・最後のステータス情報の受信後は、PSPC4に対してNACKを返してくだ");
      sw.WriteLine(ST5 + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
      sw.WriteLine(ST5 + "//       り、以降のI2C通信が行えません。");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST4 + "char RSTS_A[] = {0x60, 0x0F};");
      sw.WriteLine(ST4 + "char RSTS_B[] = {0x61, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST5 + "//   X軸だけの読み出し例");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//     ・RSTS_AとRSTS_Bの内容を続けてI2Cで送信します。");
      sw.WriteLine(ST5 + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
      sw.WriteLine(ST5 + "//     ・まず、RSTS_A配列の内容をI2Cで送信します。");
      sw.WriteLine(ST5 + "//       RSTS_Aの2バイト目 下位4bitが軸指定です。");
      sw.WriteLine(ST5 + "//     ・次に、RSTS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
      sw.WriteLine(ST5 + "//       シリアルクロック発生用のダミーと考えてください。");
      sw.WriteLine(ST5 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
      sw.WriteLine(ST5 + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
      sw.WriteLine(ST5 + "//       返す必要がある点に注意してください。");
      sw.WriteLine(ST5 + "//     ・ステータスは2バイトで構成されます。");
      sw.WriteLine(ST5 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
      sw.WriteLine(ST5 + "//     ・最後のステータス情報の受信後は、PSPC4に対してNACKを返してくだ");
      sw.WriteLine(ST5 + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
      sw.WriteLine(ST5 + "//       り、以降のI2C通信が行えません。");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST4 + "char RSTS_A[] = {0x60, 0x01};");
      sw.WriteLine(ST4 + "char RSTS_B[] = {0x61, 0xFF, 0xFF};");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");

      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  残パルス数読み出し例");
      sw.WriteLine(ST5 + "//------------------------------------------------------");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST5 + "//   全軸の読み出し例");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//     ・RRPLS_AとRRPLS_Bの内容を続けてI2Cで送信します。");
      sw.WriteLine(ST5 + "//       RRPLS_Aの2バイト目 下位4bitが軸指定です。");
      sw.WriteLine(ST5 + "//       RRPLS_Aの3バイト目 残パルス (RPLS) の読出しコマンドです。");
      sw.WriteLine(ST5 + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
      sw.WriteLine(ST5 + "//     ・まず、RRPLS_A配列の内容をI2Cで送信します。");
      sw.WriteLine(ST5 + "//     ・次に、RRPLS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
      sw.WriteLine(ST5 + "//       シリアルクロック発生用のダミーと考えてください。");
      sw.WriteLine(ST5 + "//       ダミー送信のタイミングで、PSPC4が残パルス情報を出力します。");
      sw.WriteLine(ST5 + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
      sw.WriteLine(ST5 + "//       返す必要がある点に注意してください。");
      sw.WriteLine(ST5 + "//     ・残パルスは2バイトで構成され、4軸分で8バイトとなります。");
      sw.WriteLine(ST5 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
      sw.WriteLine(ST5 + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
      sw.WriteLine(ST5 + "//     ・最後の残パルス情報の受信後は、PSPC4に対してNACKを返してくだ");
      sw.WriteLine(ST5 + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
      sw.WriteLine(ST5 + "//       り、以降のI2C通信が行えません。");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST4 + "char RRPLS_A[] = {0x60, 0x1F, 0x7E};");
      sw.WriteLine(ST4 + "char RRPLS_B[] = {0x61, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST5 + "//   X軸だけの読み出し例");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//     ・RRPLS_AとRRPLS_Bの内容を続けてI2Cで送信します。");
      sw.WriteLine(ST5 + "//     ・それぞれ、スタートコンディションを付けて送信してください。");
      sw.WriteLine(ST5 + "//     ・まず、RRPLS_A配列の内容をI2Cで送信します。");
      sw.WriteLine(ST5 + "//       RRPLS_Aの2バイト目 下位4bitが軸指定です。");
      sw.WriteLine(ST5 + "//       RRPLS_Aの3バイト目 残パルス (RPLS) の読出しコマンドです。");
      sw.WriteLine(ST5 + "//     ・次に、RRPLS_B配列の内容をI2Cで送信しますが、2バイト目以降は");
      sw.WriteLine(ST5 + "//       シリアルクロック発生用のダミーと考えてください。");
      sw.WriteLine(ST5 + "//       ダミー送信のタイミングで、PSPC4が残パルス情報を出力します。");
      sw.WriteLine(ST5 + "//     ・2バイト目以降は、1バイトのデータ受信ごとに、PSPC4に対してACKを");
      sw.WriteLine(ST5 + "//       返す必要がある点に注意してください。");
      sw.WriteLine(ST5 + "//     ・残パルスは2バイトで構成されます。");
      sw.WriteLine(ST5 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
      sw.WriteLine(ST5 + "//     ・最後の残パルス情報の受信後は、PSPC4に対してNACKを返してくだ");
      sw.WriteLine(ST5 + "//       さい。NACKを返さなければ、PSPC4がデータバスを支配したままにな");
      sw.WriteLine(ST5 + "//       り、以降のI2C通信が行えません。");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST4 + "char RRPLS_A[] = {0x60, 0x01, 0x7E};");
      sw.WriteLine(ST4 + "char RRPLS_B[] = {0x61, 0xFF, 0xFF};");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");

      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  初期設定");
      sw.WriteLine(ST5 + "//------------------------------------------------------");

      string[] AxisNameX = new string[4] { "X", "Y", "Z", "U" };

      uint[,] RegDat = new uint[4, 13];
      uint[] StaCom = new uint[4];

      // Only the RENV columns of RegDat are filled here. StaCom is still all 0 at this point, so
      // MakeI2cStr includes data for every axis.
      for (int i = 0; i < AxisConts; i++)
      {
        sw.WriteLine(ST5 + "//  ---------------------");
        sw.WriteLine(ST5 + "//   " + AxisNameX[i] + "軸の設定値");
        sw.WriteLine(ST5 + "//  ---------------------");
        sw.WriteLine(ST5 + "//   RENV1 = " + c_renv1[i].ToString("X04") + ";");
        sw.WriteLine(ST5 + "//   RENV2 = " + c_renv2[i].ToString("X04") + ";");
        RegDat[i, c_renv1_COMMAND] = c_renv1[i];
        RegDat[i, c_renv2_COMMAND] = c_renv2[i];
      }
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//I2Cでのレジスタ書き込みと 書き込みデータ");
      sw.WriteLine(ST5 + "//    1バイト目＝デバイス選択（デバイス番号）");
      sw.WriteLine(ST5 + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
      sw.WriteLine(ST5 + "//    3バイト目＝レジスタ書き込みコマンド");
      sw.WriteLine(ST5 + "//    それ以降 ＝書き込みデータ");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST4 + MakeI2cStr(c_renv1_COMMAND, RegDat, StaCom, 0x1F));
      sw.WriteLine(ST4 + MakeI2cStr(c_renv2_COMMAND, RegDat, StaCom, 0x1F));
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");

      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  励磁オン設定");
      sw.WriteLine(ST5 + "//------------------------------------------------------");

      string[] exOnStr = new string[4] { "", "", "", "" };
      int[] exOn = new int[4];

      // Collects each axis's nonzero on commands into one array per axis, prefixed by 0x60 and the
      // axis bit fg. A command below 0x18 is shown as Low and any other as High, with port number
      // command & 7, so 0x19 reads PORT1=High.
      for (int i = 0, fg = 0x01; i < AxisConts; i++)
      {
        string str1 = "// ";
        for (int j = 0; j < 8; j++)
        {
          if (c_scom[i, j] != 0)
          {
            uint port1 = c_scom[i, j];
            string portstr = "High";
            if (port1 < 0x18)
            {
              portstr = "Low";
            }

            str1 = str1 + "  PORT" + (c_scom[i, j] & 7).ToString() + "=" + portstr;
            if (exOn[i] == 0)
            {
              exOn[i] = 1;
              exOnStr[i] = exOnStr[i] + "[] = {0x60, 0x" + fg.ToString("X02") + ", 0x" + c_scom[i, j].ToString("X02");
            }
            else
            {
              exOnStr[i] = exOnStr[i] + ", 0x" + c_scom[i, j].ToString("X02");
            }
          }
        }
        exOnStr[i] = "char ExON_" + AxisNameX[i] + exOnStr[i] + "};";
        if (str1 != "// ")
        {
          sw.WriteLine(ST5 + "//  ---------------------");
          sw.WriteLine(ST5 + "//   " + AxisNameX[i] + "軸の設定値");
          sw.WriteLine(ST5 + "//  ---------------------");
          sw.WriteLine(ST5 + str1);
        }
        fg = fg << 1;
      }
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//I2Cでの書き込みと 書き込みデータ");
      sw.WriteLine(ST5 + "//    1バイト目＝デバイス選択（デバイス番号）");
      sw.WriteLine(ST5 + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
      sw.WriteLine(ST5 + "//    3バイト目＝コマンド");
      sw.WriteLine(ST5 + "//");

      for (int i = 0; i < 4; i++)
      {
        if (exOn[i] == 1)
        {
          sw.WriteLine(ST4 + exOnStr[i]);
        }
      }
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");

      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  励磁オフ設定");
      sw.WriteLine(ST5 + "//------------------------------------------------------");
      string[] exOffStr = new string[4] { "", "", "", "" };
      // exOn is reused as the per-axis "array started" flag for the off commands, so it is cleared
      // first.
      exOn[0] = 0;
      exOn[1] = 0;
      exOn[2] = 0;
      exOn[3] = 0;

      for (int i = 0, fg = 0x01; i < AxisConts; i++)
      {
        string str1 = "// ";
        for (int j = 0; j < 8; j++)
        {
          if (c_ucom[i, j] != 0)
          {
            uint port1 = c_ucom[i, j];
            string portstr = "High";
            if (port1 < 0x18)
            {
              portstr = "Low";
            }

            str1 = str1 + "  PORT" + (c_ucom[i, j] & 7).ToString() + "=" + portstr;
            if (exOn[i] == 0)
            {
              exOn[i] = 1;
              exOffStr[i] = exOffStr[i] + "[] = {0x60, 0x" + fg.ToString("X02") + ", 0x" + c_ucom[i, j].ToString("X02");
            }
            else
            {
              exOffStr[i] = exOffStr[i] + ", 0x" + c_ucom[i, j].ToString("X02");
            }
          }
        }
        exOffStr[i] = "char ExOFF_" + AxisNameX[i] + exOffStr[i] + "};";
        if (str1 != "// ")
        {
          sw.WriteLine(ST5 + "//  ---------------------");
          sw.WriteLine(ST5 + "//   " + AxisNameX[i] + "軸の設定値");
          sw.WriteLine(ST5 + "//  ---------------------");
          sw.WriteLine(ST5 + str1);
        }
        fg = fg << 1;
      }
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//I2Cでの書き込みと 書き込みデータ");
      sw.WriteLine(ST5 + "//    1バイト目＝デバイス選択（デバイス番号）");
      sw.WriteLine(ST5 + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
      sw.WriteLine(ST5 + "//    3バイト目＝コマンド");
      sw.WriteLine(ST5 + "//");

      for (int i = 0; i < 4; i++)
      {
        if (exOn[i] == 1)
        {
          sw.WriteLine(ST4 + exOffStr[i]);
        }
      }
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");

      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  レジスタ設定とスタートコマンド");
      sw.WriteLine(ST5 + "//====================================================================================");

      // Sensor options start at their defaults, and each OTHER row then carries its options to the
      // PATTERN rows after it, by the same rule OTH_PRMD_option uses.
      for (int i = 0; i < 4; i++)
      {
        Prmd_def[i] = true;
        SelSig[i] = 0;
        SigLebel[i] = 0;
      }

      int UseAllAx = 0;
      for (int row = 2, j = 1; row < fm1.FlowChart.RowCount; row++)
      {
        int i = System.Convert.ToInt32(fm1.FlowChart[0, row].Tag);

        if ((i >= 0) && (fm1.ToolSel[i] == (int)TOOLS.PATTERN))
        {
          sw.WriteLine("");
          sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");
          sw.WriteLine(ST5 + "//  フロー番号 = " + j++.ToString("d"));
          sw.WriteLine(ST5 + "//  コメント   = " + fm1.Comnt[i]);
          sw.WriteLine(ST5 + "//  動作する軸 = 0x" + ((fm1.AxisUse[i]) & 0x0F).ToString("X02"));
          sw.WriteLine(ST5 + "//------------------------------------------------------");
          sw.WriteLine(ST5 + "//レジスタへの設定値");

          int ChAx = 0;
          int use = fm1.AxisUse[i] & 0x0F;
          for (int axis = 0, fg = 0x01; axis < AxisConts; axis++)
          {
            if ((use & fg) == fg)
            {
              // PRMV comes from the entered pulse count in PCL_SET_D rather than the stored
              // register; the other slots come from PCL_REG_D.
              RegDat[axis, c_prmv_COMMAND] = fm1.PCL_SET_D[i, axis, 0];
              RegDat[axis, c_prfl_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRFL_s];
              RegDat[axis, c_prfh_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRFH_s];
              RegDat[axis, c_prur_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRUR_s];
              RegDat[axis, c_prdr_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRDR_s];
              RegDat[axis, c_prmg_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRMG_s];
              RegDat[axis, c_prdp_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRDP_s];
              RegDat[axis, c_prmd_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRMD_s];
              if (Prmd_def[axis] == false)
              {
                if (SelSig[axis] >= 0)
                {
                  RegDat[axis, c_prmd_COMMAND] = RegDat[axis, c_prmd_COMMAND] & 0xFFFFFFCF;				//PSPC4 only
                  RegDat[axis, c_prmd_COMMAND] = RegDat[axis, c_prmd_COMMAND] | (uint)(SelSig[axis] & 3) << 4;						//PSPC4 only

                }
                if (SigLebel[axis] >= 0)
                {
                  RegDat[axis, c_prmd_COMMAND] = RegDat[axis, c_prmd_COMMAND] & 0xFFFFFFBF;				//PSPC4 only
                  RegDat[axis, c_prmd_COMMAND] = RegDat[axis, c_prmd_COMMAND] | (uint)(SigLebel[axis] & 1) << 6;						//PSPC4 only
                }
              }

              StaCom[axis] = fm1.PCL_REG_D[i, axis, fm1.START_s];

              sw.WriteLine(ST5 + "//  ---------------------");
              sw.WriteLine(ST5 + "//   " + AxisNameX[axis] + "軸の設定値");
              sw.WriteLine(ST5 + "//  ---------------------");
              for (int k = 0; k < 8; k++)
              {
                sw.WriteLine(ST5 + "//   " + RegName[CT[k]].PadRight(4) + " = 0x" + RegDat[axis, k].ToString("X04") + ";");
              }
              sw.WriteLine(ST5 + "//   Start command = 0x" + StaCom[axis].ToString("X02") + ";");

              ChAx = ChAx | fg;

            }
            else
            {
              // 99999 marks an axis this step doesn't use, so MakeI2cStr leaves out its data bytes
              // and the start grouping skips it.
              StaCom[axis] = 99999;
            }
            fg = fg << 1;
          }
          // The selection code is 0x10 plus the mask of the axes used; for example, X and Z give
          // 0x15.
          int AxSelCode = 0x10 | ChAx;

          sw.WriteLine(ST5 + "//");
          sw.WriteLine(ST5 + "//I2Cでのレジスタ書き込みと 書き込みデータ");
          sw.WriteLine(ST5 + "//    1バイト目＝デバイス選択（デバイス番号）");
          sw.WriteLine(ST5 + "//    2バイト目＝軸選択コード（レジスタアクセス + 書き込み軸選択）");
          sw.WriteLine(ST5 + "//    3バイト目＝レジスタ書き込みコマンド");
          sw.WriteLine(ST5 + "//    それ以降 ＝書き込みデータ");
          sw.WriteLine(ST5 + "//");

          bool orgAna = false;
          // Any axis in OPMODE 6 adds a warning banner to the text before the register arrays.
          for (int axis = 0, fg = 0x01; axis < AxisConts; axis++)
          {
            if ((fm1.OPMODE[i, axis]) == 6)
            {
              orgAna = true;
            }
          }

          if (orgAna == true)

          {
            sw.WriteLine(ST5 + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
            sw.WriteLine(ST5 + "//  「原点復帰動作 (距離の解析)」が使用されています。");
            sw.WriteLine(ST5 + "//   この動作は MP_Builder 内で処理しているため、以下に");
            sw.WriteLine(ST5 + "//   出力したサンプルでは 距離の解析は行えません。");
            sw.WriteLine(ST5 + "//   以下の動作は「原点復帰動作 (制限付き)」と同じです。");
            sw.WriteLine(ST5 + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
            sw.WriteLine(ST5 + "//");
          }

          for (int k = 0; k < 8; k++)
          {
            sw.WriteLine(ST4 + MakeI2cStr(k, RegDat, StaCom, AxSelCode));
          }
          sw.WriteLine(ST5 + "//");
          sw.WriteLine(ST5 + "//I2Cでのコマンド書き込みと スタートコマンド");
          sw.WriteLine(ST5 + "//    1バイト目＝デバイス選択（デバイス番号）");
          sw.WriteLine(ST5 + "//    2バイト目＝軸選択コード（コマンド書き込み + 書き込み軸選択）");
          sw.WriteLine(ST5 + "//    3バイト目＝コマンドデータ  同じコマンドがある場合、書き込み軸指定で同時に書き込みます");
          sw.WriteLine(ST5 + "//");

          int[] comA = new int[4];
          string[] comC = new string[4] { "", "", "", "" };
          // Groups the axes by start command 0x50-0x53, one array each. For example, X and Y both
          // on 0x53 give "char StartCom_XY[] = {0x60, 0x03, 0x53};". Each used axis's StaCom must
          // lie in 0x50-0x53 to index comA.
          for (int axis = 0, fg = 0x01; axis < 4; axis++)
          {
            if (StaCom[axis] != 99999)
            {
              comA[StaCom[axis] - 0x50] = comA[StaCom[axis] - 0x50] | fg;
              comC[StaCom[axis] - 0x50] = comC[StaCom[axis] - 0x50] + AxisNameX[axis];
            }
            fg = fg << 1;
          }

          for (int k = 0; k < 4; k++)
          {
            if (comA[k] != 0)
            {
              uint stadat = 0x50 + (uint)k;
              string str = "char StartCom_" + comC[k] + "[] = {0x60, 0x" + comA[k].ToString("X02") + ", 0x" + stadat.ToString("X02") + "};";
              sw.WriteLine(ST4 + str);
            }
          }


          string nextUse = NextUseAxis(fm1, row, fm1.FlowChart.RowCount, ref UseAllAx);

          sw.WriteLine(ST5 + "//");
          sw.WriteLine(ST5 + "//状態確認でチェックすべき軸の推奨値");
          sw.WriteLine(ST5 + "//  次のフローでの使用軸になっています。");
          sw.WriteLine(ST5 + "//  分岐命令で別のフローへ遷移する場合、遷移先のフローが使用する軸を適用すべきです。");
          sw.WriteLine(ST5 + "//  （直後に分岐命令がある場合は注意してください）");
          sw.WriteLine(ST5 + "//");
          sw.WriteLine(ST4 + nextUse);
          sw.WriteLine(ST5 + "//");
          sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");
          sw.WriteLine("");
        }
        else if ((i >= 0) && (fm1.ToolSel[i] == (int)TOOLS.OTHER))
        {
          //レジスタ無し設定
          if (((fm1.COMM[i, 0] & 0x00FF) == 0) || ((fm1.COMM[i, 1] & 0x000F) == 0))
          {
            // An OTHER row with sub-item 0 or no axis selected resets every axis to the defaults.
            // Otherwise the selected axes take sensor choice COMM[i, 2] − 1 and level COMM[i, 3] −
            // 1, where −1 means the bits are left as they are.
            for (int axis = 0; axis < 4; axis++)
            {
              Prmd_def[axis] = true;
              SelSig[axis] = 0;
              SigLebel[axis] = 0;
            }
          }
          else
          {
            for (int axis = 0; axis < 4; axis++)
            {
              if ((fm1.COMM[i, 1] & Pow(axis)) != 0)
              {
                Prmd_def[axis] = false;
                SelSig[axis] = fm1.COMM[i, 2] - 1;
                SigLebel[axis] = fm1.COMM[i, 3] - 1;
              }
              else
              {
                Prmd_def[axis] = true;
                SelSig[axis] = 0;
                SigLebel[axis] = 0;
              }
            }
          }
        }
      }
      sw.Close();
      sw.Dispose();

    }

    /// <summary>
    /// Returns 2 to the power pow by repeated doubling; Pow(3) is 8, the bit of axis U.
    /// </summary>
    int Pow(int pow)
    {
      int ret = 1;
      for (int i = 0; i < pow; i++)
      {
        ret = ret * 2;
      }
      return ret;
    }


    /// <summary>
    /// SPI counterpart of MakeI2cStr without the leading 0x60. Adding 32 when BusType is 1 turns
    /// the 0x6x/0x7x table into the 0x8x/0x9x form, so the output doesn't depend on BusType.
    /// </summary>
    string MakeSPIStr(int number, uint[,] RegData, uint[] StaCom, int AxSelCode)
    {
      int wait = 0;
      if (BusType == 1)
      {
        wait = 32;			//PSPC4 only
      }
    string name = "char " + RegName[CT[number]] + "[]";
      string str1 = string.Format("{0,-11}", name) + " = {0x" + AxSelCode.ToString("X02") + ", 0x" + (RegW[CT[number]] + wait).ToString("X02");

      for (int i = 0; i < 4; i++)
      {
        if (StaCom[i] != 99999)
        {
          byte[] tmp = BitConverter.GetBytes(RegData[i, number]);
          str1 = str1 + ", 0x" + tmp[0].ToString("X02") + ", 0x" + tmp[1].ToString("X02");
        }
      }
      str1 = str1 + "};";
      return str1;
    }


    /// <summary>
    /// Writes the SPI version of the same text to base_SPI.txt, with the same structure as
    /// I2C_Generate. Here the arrays lack the 0x60 device byte, and selection codes carry no 0x10:
    /// 0x0F for the initial settings, the plain axis mask for steps. The fixed read examples also
    /// differ.
    /// </summary>
    void SPI_Generate(Form1 f, string PclFileName)
    {
      Form1 fm1 = f;
      string ST5 = "    ";
      string ST4 = "        ";


      string MessAll;
      if (fm1.HardNum > -1)
      {
        MessAll = "//  Motion Patterns Builder  ( for " + fm1.HARD_NAME[fm1.HardNum] + " )";
      }
      else
      {
        MessAll = "//  Motion Patterns Builder  ( for No_select )";
      }
      //
      string outfile = "";
      if (PclFileName != @"txt_sample\")
      {
        outfile = PclFileName + "_SPI.txt";
      }
      else
      {
        outfile = @"txt_sample\tmp_SPI.txt";
      }
      StreamWriter sw = new StreamWriter(outfile, false, Encoding.GetEncoding("shift_jis"));
      //


      DateTime dt = DateTime.Now;

      sw.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
      sw.WriteLine("//");
      sw.WriteLine(MessAll);
      sw.WriteLine("//   Version = " + fm1.Ver + " (" + fm1.date + ")");
      sw.WriteLine("//   Description = [" + fm1.PRODUCT_NAME[fm1.HardNum] + "]");
      sw.WriteLine("//");
      sw.WriteLine("//  Generate register setting sample for SPI-bus.");
      sw.WriteLine("//   " + dt.ToString());
      sw.WriteLine("//");
      sw.WriteLine("//  EXAMPLE DEVICES Co., Ltd.");
      sw.WriteLine("//");
      sw.WriteLine("//////////////////////////////////////////////////////////////////////////////////////////");
      sw.WriteLine("");

      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  ステータス読み出し例");
      sw.WriteLine(ST5 + "//------------------------------------------------------");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST5 + "//   全軸の読み出し例");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//     ・RSTSの内容をSPIのMOSIから送信します。");
      sw.WriteLine(ST5 + "//       1バイト目 下位4bitが軸指定です。");
      sw.WriteLine(ST5 + "//     ・2バイト目以降はシリアルクロック発生用のダミーと考えてください。");
      sw.WriteLine(ST5 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
      sw.WriteLine(ST5 + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
      sw.WriteLine(ST5 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
      sw.WriteLine(ST5 + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST4 + "char RSTS[] = {0x1F, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};");

      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST5 + "//   X軸だけの読み出し例");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//     ・RSTSの内容をSPIのMOSIから送信します。");
      sw.WriteLine(ST5 + "//       1バイト目 下位4bitが軸指定です。");
      sw.WriteLine(ST5 + "//     ・2バイト目以降はシリアルクロック発生用のダミーと考えてください。");
      sw.WriteLine(ST5 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
      sw.WriteLine(ST5 + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
      sw.WriteLine(ST5 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST4 + "char RSTS[] = {0x11, 0xFF, 0xFF};");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");

      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  残パルス数読み出し例");
      sw.WriteLine(ST5 + "//------------------------------------------------------");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST5 + "//   全軸の読み出し例");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//     ・RRPLSの内容をSPIのMOSIから送信します。");
      sw.WriteLine(ST5 + "//       1バイト目 下位4bitが軸指定です。");
      sw.WriteLine(ST5 + "//       2バイト目 残パルス (RPLS) の読出しコマンドです。");
      sw.WriteLine(ST5 + "//     ・3バイト目以降はシリアルクロック発生用のダミーと考えてください。");
      sw.WriteLine(ST5 + "//       ダミー送信のタイミングで、PSPC4が残パルス情報を出力します。");
      sw.WriteLine(ST5 + "//     ・残パルスは2バイトで構成され、4軸分で8バイトとなります。");
      sw.WriteLine(ST5 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
      sw.WriteLine(ST5 + "//     ・X軸、Y軸、Z軸、U軸 の順番で読み出されます。");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST4 + "char RRPLS[] = {0x0F, 0xDE, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST5 + "//   X軸だけの読み出し例");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//     ・RRPLSの内容をSPIのMOSIから送信します。");
      sw.WriteLine(ST5 + "//       1バイト目 下位4bitが軸指定です。");
      sw.WriteLine(ST5 + "//       2バイト目 残パルス (RPLS) の読出しコマンドです。");
      sw.WriteLine(ST5 + "//     ・3バイト目以降はシリアルクロック発生用のダミーと考えてください。");
      sw.WriteLine(ST5 + "//       ダミー送信のタイミングで、PSPC4がステータス情報を出力します。");
      sw.WriteLine(ST5 + "//     ・ステータスは2バイトで構成され、4軸分で8バイトとなります。");
      sw.WriteLine(ST5 + "//     ・2バイト単位の内訳は、最初が下位バイト、次が上位バイトです。");
      sw.WriteLine(ST5 + "//  ---------------------");
      sw.WriteLine(ST4 + "char RRPLS[] = {0x01, 0xDE, 0xFF, 0xFF};");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");

      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  初期設定");
      sw.WriteLine(ST5 + "//------------------------------------------------------");

      string[] AxisNameX = new string[4] { "X", "Y", "Z", "U" };

      uint[,] RegDat = new uint[4, 13];
      uint[] StaCom = new uint[4];

      for (int i = 0; i < AxisConts; i++)
      {
        sw.WriteLine(ST5 + "//  ---------------------");
        sw.WriteLine(ST5 + "//   " + AxisNameX[i] + "軸の設定値");
        sw.WriteLine(ST5 + "//  ---------------------");
        sw.WriteLine(ST5 + "//   RENV1 = " + c_renv1[i].ToString("X04") + ";");
        sw.WriteLine(ST5 + "//   RENV2 = " + c_renv2[i].ToString("X04") + ";");
        RegDat[i, c_renv1_COMMAND] = c_renv1[i];
        RegDat[i, c_renv2_COMMAND] = c_renv2[i];
      }
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//SPIでのレジスタ書き込みと 書き込みデータ");
      sw.WriteLine(ST5 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
      sw.WriteLine(ST5 + "//    2バイト目＝レジスタ書き込みコマンド");
      sw.WriteLine(ST5 + "//    それ以降 ＝書き込みデータ");
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST4 + MakeSPIStr(c_renv1_COMMAND, RegDat, StaCom, 0x0F));
      sw.WriteLine(ST4 + MakeSPIStr(c_renv2_COMMAND, RegDat, StaCom, 0x0F));
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");

      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  励磁オン設定");
      sw.WriteLine(ST5 + "//------------------------------------------------------");

      string[] exOnStr = new string[4] { "", "", "", "" };
      int[] exOn = new int[4];

      for (int i = 0, fg = 0x01; i < AxisConts; i++)
      {
        string str1 = "// ";
        for (int j = 0; j < 8; j++)
        {
          if (c_scom[i, j] != 0)
          {
            uint port1 = c_scom[i, j];
            string portstr = "High";
            if (port1 < 0x18)
            {
              portstr = "Low";
            }

            str1 = str1 + "  PORT" + (c_scom[i, j] & 7).ToString() + "=" + portstr;
            if (exOn[i] == 0)
            {
              exOn[i] = 1;
              exOnStr[i] = exOnStr[i] + "[] = {0x" + fg.ToString("X02") + ", 0x" + c_scom[i, j].ToString("X02");
            }
            else
            {
              exOnStr[i] = exOnStr[i] + ", 0x" + c_scom[i, j].ToString("X02");
            }
          }
        }
        exOnStr[i] = "char ExON_" + AxisNameX[i] + exOnStr[i] + "};";
        if (str1 != "// ")
        {
          sw.WriteLine(ST5 + "//  ---------------------");
          sw.WriteLine(ST5 + "//   " + AxisNameX[i] + "軸の設定値");
          sw.WriteLine(ST5 + "//  ---------------------");
          sw.WriteLine(ST5 + str1);
        }
        fg = fg << 1;
      }
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//SPIでの書き込みと 書き込みデータ");
      sw.WriteLine(ST5 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
      sw.WriteLine(ST5 + "//    2バイト目＝コマンド");
      sw.WriteLine(ST5 + "//");

      for (int i = 0; i < 4; i++)
      {
        if (exOn[i] == 1)
        {
          sw.WriteLine(ST4 + exOnStr[i]);
        }
      }
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");

      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  励磁オフ設定");
      sw.WriteLine(ST5 + "//------------------------------------------------------");
      string[] exOffStr = new string[4] { "", "", "", "" };
      exOn[0] = 0;
      exOn[1] = 0;
      exOn[2] = 0;
      exOn[3] = 0;

      for (int i = 0, fg = 0x01; i < AxisConts; i++)
      {
        string str1 = "// ";
        for (int j = 0; j < 8; j++)
        {
          if (c_ucom[i, j] != 0)
          {
            uint port1 = c_ucom[i, j];
            string portstr = "High";
            if (port1 < 0x18)
            {
              portstr = "Low";
            }

            str1 = str1 + "  PORT" + (c_ucom[i, j] & 7).ToString() + "=" + portstr;
            if (exOn[i] == 0)
            {
              exOn[i] = 1;
              exOffStr[i] = exOffStr[i] + "[] = {0x" + fg.ToString("X02") + ", 0x" + c_ucom[i, j].ToString("X02");
            }
            else
            {
              exOffStr[i] = exOffStr[i] + ", 0x" + c_ucom[i, j].ToString("X02");
            }
          }
        }
        exOffStr[i] = "char ExOFF_" + AxisNameX[i] + exOffStr[i] + "};";
        if (str1 != "// ")
        {
          sw.WriteLine(ST5 + "//  ---------------------");
          sw.WriteLine(ST5 + "//   " + AxisNameX[i] + "軸の設定値");
          sw.WriteLine(ST5 + "//  ---------------------");
          sw.WriteLine(ST5 + str1);
        }
        fg = fg << 1;
      }
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//SPIでの書き込みと 書き込みデータ");
      sw.WriteLine(ST5 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
      sw.WriteLine(ST5 + "//    2バイト目＝コマンド");
      sw.WriteLine(ST5 + "//");

      for (int i = 0; i < 4; i++)
      {
        if (exOn[i] == 1)
        {
          sw.WriteLine(ST4 + exOffStr[i]);
        }
      }
      sw.WriteLine(ST5 + "//");
      sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");

      sw.WriteLine("");
      sw.WriteLine(ST5 + "//====================================================================================");
      sw.WriteLine(ST5 + "//  レジスタ設定とスタートコマンド");
      sw.WriteLine(ST5 + "//====================================================================================");

      for (int i = 0; i < 4; i++)
      {
        Prmd_def[i] = true;
        SelSig[i] = 0;
        SigLebel[i] = 0;
      }

      int UseAllAx = 0;
      for (int row = 2, j = 1; row < fm1.FlowChart.RowCount; row++)
      {
        int i = System.Convert.ToInt32(fm1.FlowChart[0, row].Tag);

        if ((i >= 0) && (fm1.ToolSel[i] == (int)TOOLS.PATTERN))
        {
          sw.WriteLine("");
          sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");
          sw.WriteLine(ST5 + "//  フロー番号 = " + j++.ToString("d"));
          sw.WriteLine(ST5 + "//  コメント   = " + fm1.Comnt[i]);
          sw.WriteLine(ST5 + "//  動作する軸 = 0x" + ((fm1.AxisUse[i]) & 0x0F).ToString("X02"));
          sw.WriteLine(ST5 + "//------------------------------------------------------");
          sw.WriteLine(ST5 + "//レジスタへの設定値");

          int ChAx = 0;
          int use = (fm1.AxisUse[i] & 0x0F);
          for (int axis = 0, fg = 0x01; axis < AxisConts; axis++)
          {
            if ((use & fg) == fg)
            {
              RegDat[axis, c_prmv_COMMAND] = fm1.PCL_SET_D[i, axis, 0];
              RegDat[axis, c_prfl_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRFL_s];
              RegDat[axis, c_prfh_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRFH_s];
              RegDat[axis, c_prur_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRUR_s];
              RegDat[axis, c_prdr_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRDR_s];
              RegDat[axis, c_prmg_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRMG_s];
              RegDat[axis, c_prdp_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRDP_s];
              RegDat[axis, c_prmd_COMMAND] = fm1.PCL_REG_D[i, axis, fm1.PRMD_s];
              if (Prmd_def[axis] == false)
              {
                if (SelSig[axis] >= 0)
                {
                  RegDat[axis, c_prmd_COMMAND] = RegDat[axis, c_prmd_COMMAND] & 0xFFFFFFCF;				//PSPC4 only
                  RegDat[axis, c_prmd_COMMAND] = RegDat[axis, c_prmd_COMMAND] | (uint)(SelSig[axis] & 3) << 4;						//PSPC4 only

                }
                if (SigLebel[axis] >= 0)
                {
                  RegDat[axis, c_prmd_COMMAND] = RegDat[axis, c_prmd_COMMAND] & 0xFFFFFFBF;				//PSPC4 only
                  RegDat[axis, c_prmd_COMMAND] = RegDat[axis, c_prmd_COMMAND] | (uint)(SigLebel[axis] & 1) << 6;						//PSPC4 only
                }
              }

              StaCom[axis] = fm1.PCL_REG_D[i, axis, fm1.START_s];

              sw.WriteLine(ST5 + "//  ---------------------");
              sw.WriteLine(ST5 + "//   " + AxisNameX[axis] + "軸の設定値");
              sw.WriteLine(ST5 + "//  ---------------------");
              for (int k = 0; k < 8; k++)
              {
                sw.WriteLine(ST5 + "//   " + RegName[CT[k]].PadRight(4) + " = 0x" + RegDat[axis, k].ToString("X04") + ";");
              }
              sw.WriteLine(ST5 + "//   Start command = 0x" + StaCom[axis].ToString("X02") + ";");

              ChAx = ChAx | fg;

            }
            else
            {
              StaCom[axis] = 99999;
            }
            fg = fg << 1;
          }
          int AxSelCode = 0x00 | ChAx;

          sw.WriteLine(ST5 + "//");
          sw.WriteLine(ST5 + "//SPIでのレジスタ書き込みと 書き込みデータ");
          sw.WriteLine(ST5 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
          sw.WriteLine(ST5 + "//    2バイト目＝レジスタ書き込みコマンド");
          sw.WriteLine(ST5 + "//    それ以降 ＝書き込みデータ");
          sw.WriteLine(ST5 + "//");

          bool orgAna = false;
          for (int axis = 0, fg = 0x01; axis < AxisConts; axis++)
          {
            if ((fm1.OPMODE[i, axis]) == 6)
            {
              orgAna = true;
            }
          }

          if (orgAna == true)
          {
            sw.WriteLine(ST5 + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
            sw.WriteLine(ST5 + "//  「原点復帰動作 (距離の解析)」が使用されています。");
            sw.WriteLine(ST5 + "//   この動作は MP_Builder 内で処理しているため、以下に");
            sw.WriteLine(ST5 + "//   出力したサンプルでは 距離の解析は行えません。");
            sw.WriteLine(ST5 + "//   以下の動作は「原点復帰動作 (制限付き)」と同じです。");
            sw.WriteLine(ST5 + "//★★★★★★★★★★★★★★★★★★★★★★★★★★★★");
            sw.WriteLine(ST5 + "//");
          }


          for (int k = 0; k < 8; k++)
          {
            sw.WriteLine(ST4 + MakeSPIStr(k, RegDat, StaCom, AxSelCode));
          }
          sw.WriteLine(ST5 + "//");
          sw.WriteLine(ST5 + "//SPIでのコマンド書き込みと スタートコマンド");
          sw.WriteLine(ST5 + "//    1バイト目＝軸選択コード（デバイス番号 + レジスタアクセス + 書き込み軸選択）");
          sw.WriteLine(ST5 + "//    2バイト目＝コマンド /  同じコマンドがある場合、書き込み軸指定で同時に書き込みます");
          sw.WriteLine(ST5 + "//");

          int[] comA = new int[4];
          string[] comC = new string[4] { "", "", "", "" };
          for (int axis = 0, fg = 0x01; axis < 4; axis++)
          {
            if (StaCom[axis] != 99999)
            {
              comA[StaCom[axis] - 0x50] = comA[StaCom[axis] - 0x50] | fg;
              comC[StaCom[axis] - 0x50] = comC[StaCom[axis] - 0x50] + AxisNameX[axis];
            }
            fg = fg << 1;
          }

          for (int k = 0; k < 4; k++)
          {
            if (comA[k] != 0)
            {
              uint stadat = 0x50 + (uint)k;
              string str = "char StartCom_" + comC[k] + "[] = {0x" + comA[k].ToString("X02") + ", 0x" + stadat.ToString("X02") + "};";
              sw.WriteLine(ST4 + str);
            }
          }



          string nextUse = NextUseAxis(fm1, row, fm1.FlowChart.RowCount, ref UseAllAx);

          sw.WriteLine(ST5 + "//");
          sw.WriteLine(ST5 + "//状態確認でチェックすべき軸の推奨値");
          sw.WriteLine(ST5 + "//  次のフローでの使用軸になっています。");
          sw.WriteLine(ST5 + "//  分岐命令で別のフローへ遷移する場合、遷移先のフローが使用する軸を適用すべきです。");
          sw.WriteLine(ST5 + "//  （直後に分岐命令がある場合は注意してください）");
          sw.WriteLine(ST5 + "//");
          sw.WriteLine(ST4 + nextUse);
          sw.WriteLine(ST5 + "//");
          sw.WriteLine(ST5 + "//------------------------------------------------------------------------------------");
          sw.WriteLine("");
        }
        // A separate if rather than else-if; since a row has a single ToolSel value, it behaves as
        // in I2C_Generate.
        if ((i >= 0) && (fm1.ToolSel[i] == (int)TOOLS.OTHER))
        {
          //レジスタ無し設定
          if (((fm1.COMM[i, 0] & 0x00FF) == 0) || ((fm1.COMM[i, 1] & 0x000F) == 0))
          {
            for (int axis = 0; axis < 4; axis++)
            {
              Prmd_def[axis] = true;
              SelSig[axis] = 0;
              SigLebel[axis] = 0;
            }
          }
          else
          {
            for (int axis = 0; axis < 4; axis++)
            {
              if ((fm1.COMM[i, 1] & Pow(axis)) != 0)
              {
                Prmd_def[axis] = false;
                SelSig[axis] = fm1.COMM[i, 2] - 1;
                SigLebel[axis] = fm1.COMM[i, 3] - 1;
              }
              else
              {
                Prmd_def[axis] = true;
                SelSig[axis] = 0;
                SigLebel[axis] = 0;
              }
            }
          }
        }
      }
      sw.Close();
      sw.Dispose();

    }

    /////////////////////////
    //次に使用する軸を取得
    ////////////////////////
    int NextUseAxis_FS(Form1 fm1, int NowNum, int LastNum, int UseAllAx)
    {
      // Variant that returns the mask as a number. A following PATTERN step gives its own axes; a
      // following WAIT step, or the end of the chart, gives UseAllAx, which is not updated here.
      int retAxis = NowNum;
      int retAndVal = 0;
      int SelTag = 0;
      int type = 0;
      do
      {
        retAxis++;
        if (retAxis >= LastNum)
        {
          retAndVal = UseAllAx;
          type = 2;
          break;
        }
        SelTag = System.Convert.ToInt32(fm1.FlowChart[0, retAxis].Tag);
        if ((SelTag >= 0) && (fm1.ToolSel[SelTag] == (int)TOOLS.PATTERN))
        {
          type = 1;
          retAndVal = fm1.AxisUse[SelTag] & 0x0F;
        }
        else if ((SelTag >= 0) && (fm1.ToolSel[SelTag] == (int)TOOLS.WAIT))
        {
          type = 1;
          retAndVal = UseAllAx;
        }
      } while (type == 0);

      return retAndVal;
    }

    /////////////////////////
    //SPI書き込み文字列作成
    ////////////////////////
    string MakeSPIStr_C(int number, uint[,] RegData, uint[] StaCom, int AxSelCode)
    {
      // Formats one tab-separated C initializer row for slot number. The first row opens with " {"
      // and later rows with ",{", so consecutive rows join into one array.
      int wait = 0;
      if (BusType == 1)
      {
        wait = 32;			//PSPC4 only
      }
      string dot = "\t {";
      if (number > 0)
      {
        dot = "\t,{";
      }

      string str1 = dot + "\t0x" + AxSelCode.ToString("X02") + "\t,0x" + (RegW[CT[number]] + wait).ToString("X02");

      for (int i = 0; i < 4; i++)
      {
        if (StaCom[i] != 99999)
        {
          byte[] tmp = BitConverter.GetBytes(RegData[i, number]);
          str1 = str1 + "\t,0x" + tmp[0].ToString("X02") + "\t,0x" + tmp[1].ToString("X02");
        }
      }
      str1 = str1 + "\t}";
      return str1;
    }

    /// <summary>
    /// Launches SampleGenerater.exe from CurDir with the form's timer disabled, or shows a warning
    /// in the UI language when that file doesn't exist. The timer is enabled again afterwards.
    /// </summary>
    private void Run_SampleGenerater(Form1 fm1)
    {
      fm1.TimerEnable = false;

      string fname = Path.Combine(fm1.CurDir, "SampleGenerater.exe");
      if (File.Exists(fname))
      {
        fm1.ExecProcess(fname, "", "");
      }
      else
      {
        string st1 = "";
        if (fm1.Lng == 0)
        {
          st1 = "「SampleGenerater.exe」が見つかりません。";
        }
        else
        {
          st1 = "\"SampleGenerater.exe\" not found.";
        }
        MessageBox.Show(st1, "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2);
      }

      fm1.TimerEnable = true;
    }

    /////////////////////////
    //レジスタ設定例ファイル作成
    ////////////////////////
    public override void Generate_RegisterSettingExample(Form1 fm1, string PclFileName)
    {
      // Moves the output into a txt_sample folder beside the input file and drops the extension.
      // For move.pcl in folder work, the base becomes work\txt_sample\move, which gives
      // move_I2C.txt and move_SPI.txt.
      string tmpname = Path.GetFileName(PclFileName);
      int pos = PclFileName.LastIndexOf(tmpname);

      if (pos >= 0)
      {
        PclFileName = PclFileName.Substring(0, pos);
      }
      PclFileName = PclFileName + "txt_sample";
      if (!Directory.Exists(PclFileName))
      {
        Directory.CreateDirectory(PclFileName);
      }

      pos = tmpname.LastIndexOf(".");
      if (pos >= 0)
      {
        tmpname = tmpname.Substring(0, pos);
      }

      PclFileName = PclFileName + @"\" + tmpname;
      I2C_Generate(fm1, PclFileName);
      SPI_Generate(fm1, PclFileName);
      if (fm1.FS_Version == true)
      {
        Run_SampleGenerater(fm1);
      }
    }

    /// <summary>
    /// Follows branches to check that an axis's start speed (FL) before a branch matches the one it
    /// meets at the target. From row top it walks motion steps, comparing an axis's FL after the
    /// jump with PreFL unless either step starts with 0x51. A mismatch is an error when
    /// pre-registers are used and a warning otherwise. Recursion stops past ten levels, at a wait
    /// step, back at row EndLoop, or once every axis has been compared.
    /// </summary>
    public void JumpFlCheck(Form1 fm1, int top, bool chk, int[] FlCheck, uint[] PreFL,
                            int[] PreFlowPoint, ref bool ErrorFlag, ref int ret, ref int Wret,
                            int EndLoop, string jpStr, int MaxJmp)
    {
      MaxJmp++;

      if (MaxJmp > 10)
      {
      }
      else
      {
        // first mirrors chk for each axis. On the top-level call (chk false) nothing is compared,
        // and the walk only records FL values and follows branches. On a recursive call each axis
        // is compared once, at its first motion step after the jump.
        bool[] first = new bool[4] { chk, chk, chk, chk };

        string[] AxisStr = new string[4] { "X軸", "Y軸", "Z軸", "U軸" };
        for (int i = top; i < fm1.FlowChart.RowCount; i++)
        {
          int Tag;
          if (i == EndLoop)         //一周したら終わり
          {
            return;
          }

          Tag = System.Convert.ToInt32(fm1.FlowChart[0, i].Tag);
          if ((Tag >= 0) && (fm1.ToolSel[Tag] >= 0))
          {
            int kidou = fm1.COMM[Tag, 0] & 0xFF00;

            if (kidou == 0x300)
            {
              return;
            }

            if ((kidou == 0) && (fm1.Ignore[Tag] == false))
            {
              int use = this.Get_AxUse(Tag, true);
              for (int axis = 0; axis < 4; axis++)
              {
                if ((use & 0x01) == 0x01)
                {
                  if (FlCheck[axis] != -1)
                  {
                    if (first[axis] == true)
                    {
                      if (Get_FL(Tag, axis, true) != PreFL[axis])
                      {
                        if ((Check_FH(Tag, axis, true) != 1) && (Check_FH(FlCheck[axis], axis, false) != 1))
                        {
                          if (fm1.UsePreregister.Checked)
                          {
                            fm1.ErrorMess(i, AxisStr[axis] + fm1.mess_str[fm1.Lng, 31] + "(from " + jpStr + ")", ref ErrorFlag, ref ret);
                          }
                          else
                          {
                            fm1.WarningMess(i, AxisStr[axis] + fm1.mess_str[fm1.Lng, 31] + "(from " + jpStr + ")", ref ErrorFlag, ref Wret);
                          }
                          fm1.SupportMess(PreFlowPoint[axis], "Compared value are FL=" + PreFL[axis].ToString());
                        }
                      }
                      first[axis] = false;
                    }
                  }

                  // Whether or not it compared, the axis's FL from the step's last part, plus the
                  // step and its row, become the reference for later steps.
                  FlCheck[axis] = Tag;
                  PreFL[axis] = Get_FL(Tag, axis, false);
                  PreFlowPoint[axis] = i;
                }
                use = use >> 1;
              }

              if (chk == true)
              {
                if ((FlCheck[0] == -1 || first[0] == false) &&
                  (FlCheck[1] == -1 || first[1] == false) &&
                  (FlCheck[2] == -1 || first[2] == false) &&
                  (FlCheck[3] == -1 || first[3] == false))
                {
                  return;
                }

              }
            }
            else if (kidou == 0x200)
            {
              // The target is the first row whose label equals this branch's jump label, and an
              // unmatched label is not followed. EndLoop is set to this branch row, so the
              // recursive walk stops if it comes back here.
              int JmpLine = -1;
              for (int row = 2; row < fm1.FlowChart.RowCount; row++)
              {
                int jump = System.Convert.ToInt32(fm1.FlowChart[0, row].Tag);
                if ((jump >= 0) && (fm1.ToolSel[jump] >= 0))
                {
                  if (fm1.LABEL_S[jump] == fm1.LABEL_J[Tag])
                  {
                    JmpLine = row;
                    break;
                  }
                }
              }
              if (JmpLine > -1)
              {
                string strTmp = fm1.LABEL_J[Tag];
                if (jpStr != "")
                {
                  strTmp = strTmp + " <- " + jpStr;
                }
                JumpFlCheck(fm1, JmpLine, true, FlCheck, PreFL, PreFlowPoint, ref ErrorFlag, ref ret, ref Wret, i, strTmp, MaxJmp);
              }
            }
          }
        }
      }
    }


    /// <summary>
    /// Checks each axis's FL between consecutive motion steps down the chart, skipping ignored
    /// steps and comparisons where either step starts with 0x51. Wait steps and unconditional
    /// branches drop the references. When the chart contains any branch, JumpFlCheck then checks
    /// the paths the branches create.
    /// </summary>
    public override void OTH_FlChangeCheck(Form1 fm1, ref bool ErrorFlag, ref int ret, ref int Wret)
    {
      int[] FlCheck = { -1, -1, -1, -1 };
      int[] PreFlowPoint = new int[4];

      string[] AxisStr = new string[4] { "X軸", "Y軸", "Z軸", "U軸" };

      bool jumpChk = false;
      uint[] PreFL = new uint[4];
      for (int row = 2; row < fm1.FlowChart.RowCount; row++)
      {
        int Tag = System.Convert.ToInt32(fm1.FlowChart[0, row].Tag);
        if (Tag >= 0 && fm1.ToolSel[Tag] >= 0)
        {
          int kidou = fm1.COMM[Tag, 0] & 0xFF00;

          if ((kidou == 0) && (fm1.Ignore[Tag] == false))
          {
            int use = this.Get_AxUse(Tag, true);
            for (int axis = 0; axis < 4; axis++)
            {
              if ((use & 0x01) == 0x01)
              {
                if (FlCheck[axis] != -1)
                {
                  if (Get_FL(Tag, axis, true) != PreFL[axis])
                  {
                    if ((Check_FH(Tag, axis, true) != 1) && (Check_FH(FlCheck[axis], axis, false) != 1))
                    {
                      if (fm1.UsePreregister.Checked)
                      {
                        fm1.ErrorMess(row, AxisStr[axis] + fm1.mess_str[fm1.Lng, 30], ref ErrorFlag, ref ret);
                      }
                      else
                      {
                        fm1.WarningMess(row, AxisStr[axis] + fm1.mess_str[fm1.Lng, 30], ref ErrorFlag, ref Wret);
                      }
                      fm1.SupportMess(PreFlowPoint[axis], "Compared value are FL=" + PreFL[axis].ToString());
                    }
                  }
                }

                // Multi-part steps are compared using their first part's FL and leave their last
                // part's FL as the reference.
                FlCheck[axis] = Tag;
                PreFL[axis] = Get_FL(Tag, axis, false);
                PreFlowPoint[axis] = row;
              }
              use = use >> 1;
            }
          }
          else if (kidou == 0x300)			//DP_MWAIT 	//Release pre-registers
          {
            FlCheck[0] = -1;          //All clear
            FlCheck[1] = -1;          //All clear
            FlCheck[2] = -1;          //All clear
            FlCheck[3] = -1;          //All clear
          }
          else if (kidou == 0x200)
          {
            jumpChk = true;
            int sub = fm1.COMM[Tag, 0] & 0x00FF;

            if (sub == 0)			//Unconditional branch
            {
              FlCheck[0] = -1;          //All clear
              FlCheck[1] = -1;          //All clear
              FlCheck[2] = -1;          //All clear
              FlCheck[3] = -1;          //All clear
            }
          }
        }
      }

      // The references are cleared before the branch pass, while PreFL and PreFlowPoint carry
      // over.
      FlCheck[0] = -1;          //All clear
      FlCheck[1] = -1;          //All clear
      FlCheck[2] = -1;          //All clear
      FlCheck[3] = -1;          //All clear

      if (jumpChk)
      {
        JumpFlCheck(fm1, 2, false, FlCheck, PreFL, PreFlowPoint, ref ErrorFlag, ref ret, ref Wret, 0, "", 0);
      }
    }

    /// <summary>
    /// Returns slot 1 of an axis's registers for a step. For a multi-part step (COMM[tag, 3] = part
    /// index + 1), it reads the first part when top is true and the last part otherwise. Get_AxUse
    /// and Check_FH pick the part the same way.
    /// </summary>
    public uint Get_FL(int tag, int axis, bool top)
    {
      uint retFL = 0;
      if (fm1.COMM[tag, 3] == 0)
      {
        retFL = fm1.PCL_REG_D[tag, axis, 1];
      }
      else
      {
        int sub = fm1.COMM[tag, 3] - 1;
        int ss = 0;
        if (top == false)
        {
          ss = fm1.PCL_REG_D_cnt[sub] - 1;
        }
        retFL = fm1.PCL_REG_D_sub[sub, ss, axis, 1];
      }
      return retFL;
    }

    public int Get_AxUse(int tag, bool top)
    {
      int retFL = 0;
      if (fm1.COMM[tag, 3] == 0)
      {
        retFL = fm1.AxisUse[tag];
      }
      else
      {
        int sub = fm1.COMM[tag, 3] - 1;
        int ss = 0;
        if (top == false)
        {
          ss = fm1.PCL_REG_D_cnt[sub] - 1;
        }
        retFL = fm1.AxisUse_sub[sub, ss];
      }
      return retFL;
    }

    /// <summary>
    /// Returns 1 when slot 14 of the chosen part is 0x51, the code the generated header names
    /// STAFH, and 0 otherwise.
    /// </summary>
    public int Check_FH(int tag, int axis, bool top)
    {
      int retVal = 0;
      uint START_com = 0;
      if (fm1.COMM[tag, 3] == 0)
      {
        START_com = fm1.PCL_REG_D[tag, axis, 14];
      }
      else
      {
        int sub = fm1.COMM[tag, 3] - 1;
        int ss = 0;
        if (top == false)
        {
          ss = fm1.PCL_REG_D_cnt[sub] - 1;
        }
        START_com = fm1.PCL_REG_D_sub[sub, ss, axis, 14];
      }

      if (START_com == 0x51)
      {
        retVal = 1;
      }
      return retVal;
    }

    /// <summary>
    /// Builds the two lines shown for an OTHER step and their placement (Top, MX, MY) according to
    /// its sub-item: no operation, sensor choice, log output, counter clear or output port. Axes
    /// come from the low four bits of COMM[SelTag, 1]. For sensor steps, COMM 2 values 1-4 select
    /// P0-P3 and COMM 3 values 1-2 select low or high; anything else reads default.
    /// </summary>
    public override void OTH_MakeFrowMess(Form1 fm1, int SelTag, ref string st1, ref string st2, ref int Top, ref int MX, ref int MY)			//PSPC4
    {
      if ((fm1.COMM[SelTag, 0] & 0x00FF) == 0)
      {
        st1 = "No operation";
        st2 = "";
        Top = 70;
        MX = 15;
        MY = 40;
      }
      else if ((fm1.COMM[SelTag, 0] & 0x00FF) == (int)SubItems.Sensor)
      {
        st1 = "Axis = ";
        if ((fm1.COMM[SelTag, 1] & 0x01) != 0) st1 = st1 + " X";
        if ((fm1.COMM[SelTag, 1] & 0x02) != 0) st1 = st1 + " Y";
        if ((fm1.COMM[SelTag, 1] & 0x04) != 0) st1 = st1 + " Z";
        if ((fm1.COMM[SelTag, 1] & 0x08) != 0) st1 = st1 + " U";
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
              st2 = st2 + " (ON = Low)";
              break;
            case 2:
              st2 = st2 + " (ON = High)";
              break;
            default:
              st2 = st2 + " (ON = default)";
              break;
          }
          Top = 20;
          MX = 15;
          MY = 40;
        }
      }
      else if ((fm1.COMM[SelTag, 0] & 0x00FF) == (int)SubItems.LogOut)
      {
        st1 = "Log output";
        st2 = "";
        Top = 70;
        MX = 15;
        MY = 40;
      }
      else if ((fm1.COMM[SelTag, 0] & 0x00FF) == (int)SubItems.Clear)
      {
        st1 = "Axis = ";
        if ((fm1.COMM[SelTag, 1] & 0x01) != 0) st1 = st1 + " X";
        if ((fm1.COMM[SelTag, 1] & 0x02) != 0) st1 = st1 + " Y";
        if ((fm1.COMM[SelTag, 1] & 0x04) != 0) st1 = st1 + " Z";
        if ((fm1.COMM[SelTag, 1] & 0x08) != 0) st1 = st1 + " U";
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
      else if ((fm1.COMM[SelTag, 0] & 0x00FF) == (int)SubItems.OutputPort)
      {
        // Output ports pack each axis into a byte whose high nibble lists the ports used and whose
        // low nibble holds their levels. X is COMM 1 bits 0-7 and Y bits 8-15, with Z and U placed
        // the same way in COMM 2. Example: COMM 1 = 0x0031 gives X=xxLH, with port 0 rightmost.
        st2 = "";
        string space = "";
        if ((fm1.COMM[SelTag, 1] & 0x00F0) != 0)
          st2 = SetPotValue("X", (fm1.COMM[SelTag, 1] & 0x00F0) >> 4, fm1.COMM[SelTag, 1] & 0x000F, ref space);
        if ((fm1.COMM[SelTag, 1] & 0xF000) != 0)
          st2 = st2 + SetPotValue("Y", (fm1.COMM[SelTag, 1] & 0xF000) >> 12, (fm1.COMM[SelTag, 1] & 0x0F00) >> 8, ref space);
        if ((fm1.COMM[SelTag, 2] & 0x00F0) != 0)
          st2 = st2 + SetPotValue("Z", (fm1.COMM[SelTag, 2] & 0x00F0) >> 4, fm1.COMM[SelTag, 2] & 0x000F, ref space);
        if ((fm1.COMM[SelTag, 2] & 0xF000) != 0)
          st2 = st2 + SetPotValue("U", (fm1.COMM[SelTag, 2] & 0xF000) >> 12, (fm1.COMM[SelTag, 2] & 0x0F00) >> 8, ref space);
        if (st2 == "")
        {
          st1 = "Axis No select (No operation)";
          st2 = "";
          Top = 20;
          MX = 15;
          MY = 40;
        }
        else
        {
          st1 = "Change the output level";

          // Top centres the text within 200 pixels using the form's font, capped at 30; for
          // example, a 120-pixel text gives (200 − 120) / 2 = 40, capped to 30.
          Bitmap bit1 = new Bitmap(300, 300);
          Graphics g = Graphics.FromImage((Image)bit1);
          SizeF drawSize = g.MeasureString(st2, fm1.d_font);
          Top = (200 - (int)(drawSize.Width)) / 2;

          g.Dispose();

          if (Top > 30)
          {
            Top = 30;
          }

          MX = 15;
          MY = 40;
        }
      }
    }

    /// <summary>
    /// Turns four port bits into letters with port 3 first: H or L by level for used ports, x for
    /// unused ones. Returns "" when no port is used. Otherwise it prefixes the axis name and the
    /// separator from earlier calls, and sets the separator to a space for the next axis.
    /// </summary>
    private string SetPotValue(string Ax, int UsePort, int PortLevel, ref string space)
    {
      string str = "";
      bool Exist = false;
      for (int i = 0; i < 4; i++)
      {
        if ((UsePort & 0x01) != 0)
        {
          Exist = true;
          if ((PortLevel & 0x01) != 0)
          {
            str = "H" + str;
          }
          else
          {
            str = "L" + str;
          }
        }
        else
        {
          str = "x" + str;
        }
        UsePort = UsePort >> 1;
        PortLevel = PortLevel >> 1;
      }
      str = space + Ax + "=" + str;
      space = " ";
      if (Exist == false)
      {
        str = "";
      }

      return str;
    }

    /// <summary>
    /// Fills the OTHER-step controls with Japanese (Lng 0) or English labels. tmp is read back in
    /// fill order: four menu items, two labels, five sensor choices, a label, three level choices
    /// and two texts, 17 in all. A new entry must go at the same place in both language lists. Port
    /// checkboxes are enabled only for ports that Check_PortIsOut reports as outputs.
    /// </summary>
    public override void OTH_ChangeMenuString(Form1 fm1,int Lng)
    {
      string[] tmp = new string[20];
      int numb = 0;

      if (Lng == 0)
      {
        tmp[numb++] = "センサー信号の設定";
        tmp[numb++] = "ログ出力";
        tmp[numb++] = "カウンタのクリア";
        tmp[numb++] = "出力ポートの値を変更";
        tmp[numb++] = "軸の選択";
        tmp[numb++] = "センサー信号の選択";
        tmp[numb++] = "デフォルト";
        tmp[numb++] = "センサー信号は P0";
        tmp[numb++] = "センサー信号は P1";
        tmp[numb++] = "センサー信号は P2";
        tmp[numb++] = "センサー信号は P3";
        tmp[numb++] = "有効レベルの選択";
        tmp[numb++] = "デフォルト";
        tmp[numb++] = "ローレベルでオン";
        tmp[numb++] = "ハイレベルでオン";
        tmp[numb++] = "出力文字列";
        tmp[numb++] = "レジスタ値を出力する";
      }
      else
      {
        tmp[numb++] = "Sensor signal settings";
        tmp[numb++] = "Log output";
        tmp[numb++] = "Clear counter register";
        tmp[numb++] = "Change the value of the output port";
        tmp[numb++] = "Axis selection";
        tmp[numb++] = "Sensor signal selection";
        tmp[numb++] = "Default";
        tmp[numb++] = "Sensor signal is P0";
        tmp[numb++] = "Sensor signal is P1";
        tmp[numb++] = "Sensor signal is P2";
        tmp[numb++] = "Sensor signal is P3";
        tmp[numb++] = "Effective level selection";
        tmp[numb++] = "Default";
        tmp[numb++] = "On at Low level";
        tmp[numb++] = "On at High level";
        tmp[numb++] = "Output string";
        tmp[numb++] = "Output register value";
      }

      numb = 0;
      Form1.CmbObject d1;

      d1 = new Form1.CmbObject((int)SubItems.Sensor, tmp[numb++]);
      fm1.cb_oth.Items.Add(d1);

      d1 = new Form1.CmbObject((int)SubItems.LogOut, tmp[numb++]);
      fm1.cb_oth.Items.Add(d1);

      d1 = new Form1.CmbObject((int)SubItems.Clear, tmp[numb++]);
      fm1.cb_oth.Items.Add(d1);

      d1 = new Form1.CmbObject((int)SubItems.OutputPort, tmp[numb++]);
      fm1.cb_oth.Items.Add(d1);


      fm1.l_selasix.Text = tmp[numb++];
      fm1.l_seloth2.Text = tmp[numb++];
      fm1.cb_oth2.Items.Clear();
      fm1.cb_oth2.Items.Add((tmp[numb++]));
      fm1.cb_oth2.Items.Add((tmp[numb++]));
      fm1.cb_oth2.Items.Add((tmp[numb++]));
      fm1.cb_oth2.Items.Add((tmp[numb++]));
      fm1.cb_oth2.Items.Add((tmp[numb++]));

      fm1.l_seloth3.Text = tmp[numb++];
      fm1.cb_oth3.Items.Clear();
      fm1.cb_oth3.Items.Add((tmp[numb++]));
      fm1.cb_oth3.Items.Add((tmp[numb++]));
      fm1.cb_oth3.Items.Add((tmp[numb++]));

      fm1.l_OtuStr.Text = tmp[numb++];
      fm1.ck_LogRegOut.Text = tmp[numb++];


      CheckBox[,] p1 = new CheckBox[4, 4];
      p1[0, 0] = fm1.ck_X_use_0;
      p1[0, 1] = fm1.ck_X_use_1;
      p1[0, 2] = fm1.ck_X_use_2;
      p1[0, 3] = fm1.ck_X_use_3;
      p1[1, 0] = fm1.ck_Y_use_0;
      p1[1, 1] = fm1.ck_Y_use_1;
      p1[1, 2] = fm1.ck_Y_use_2;
      p1[1, 3] = fm1.ck_Y_use_3;
      p1[2, 0] = fm1.ck_Z_use_0;
      p1[2, 1] = fm1.ck_Z_use_1;
      p1[2, 2] = fm1.ck_Z_use_2;
      p1[2, 3] = fm1.ck_Z_use_3;
      p1[3, 0] = fm1.ck_U_use_0;
      p1[3, 1] = fm1.ck_U_use_1;
      p1[3, 2] = fm1.ck_U_use_2;
      p1[3, 3] = fm1.ck_U_use_3;

      Label[,] p2 = new Label[4, 4];
      p2[0, 0] = fm1.l_X_level_0;
      p2[0, 1] = fm1.l_X_level_1;
      p2[0, 2] = fm1.l_X_level_2;
      p2[0, 3] = fm1.l_X_level_3;
      p2[1, 0] = fm1.l_Y_level_0;
      p2[1, 1] = fm1.l_Y_level_1;
      p2[1, 2] = fm1.l_Y_level_2;
      p2[1, 3] = fm1.l_Y_level_3;
      p2[2, 0] = fm1.l_Z_level_0;
      p2[2, 1] = fm1.l_Z_level_1;
      p2[2, 2] = fm1.l_Z_level_2;
      p2[2, 3] = fm1.l_Z_level_3;
      p2[3, 0] = fm1.l_U_level_0;
      p2[3, 1] = fm1.l_U_level_1;
      p2[3, 2] = fm1.l_U_level_2;
      p2[3, 3] = fm1.l_U_level_3;
      for (int i = 0; i < 4; i++)
      {
        for (int j = 0; j < 4; j++)
        {
          bool orgOut = Check_PortIsOut((ushort)j, i, true);
          p1[i, j].Enabled = orgOut;
          // A level label is enabled only for a checked port that can output, and every label is
          // reset to Low.
          p2[i, j].Enabled = ((p1[i, j].Checked) && orgOut);
          p2[i, j].Text = "Low";
        }
      }
    }

    /// <summary>
    /// Repacks the output-port fields of COMM_share[1] and COMM_share[2] into two 16-bit masks with
    /// one nibble per axis, X in bits 0-3 up to U in bits 12-15. Use collects the used-port nibbles
    /// and Bit the level nibbles. Example: COMM_share[1] = 0x0031 gives Use 0x0003 and Bit 0x0001.
    /// </summary>
    private void OutPortEnable_Lebel_set(ref int Use, ref int Bit)
    {
      Use = ((fm1.COMM_share[2] & 0xF000)) | ((fm1.COMM_share[2] << 4) & 0x0F00) |
             ((fm1.COMM_share[1] >> 8) & 0x00F0) | ((fm1.COMM_share[1] >> 4) & 0x000F);
      Bit = ((fm1.COMM_share[2] << 4) & 0xF000) | ((fm1.COMM_share[2] << 8) & 0x0F00) |
            ((fm1.COMM_share[1] >> 4) & 0x00F0) | (fm1.COMM_share[1] & 0x000F);
    }

    /// <summary>
    /// Loads a stored OTHER step into the editing controls. Types 1 and 3 set the axis checkboxes
    /// and the two combo indices from COMM. Type 4 sets the 16 port checkboxes (axis i / 4, port i
    /// % 4) from Use and the level labels from Bit, Low in blue and High in red.
    /// </summary>
    public override void OTH_SetToolsParts(Form1 fm1, int SelTag, int type)
    {
      if ((type == 1) || (type == 3)){		//Sensor & CounterReset
        fm1.cb_sel_X.Checked = ((fm1.COMM[SelTag, 1] & 1) != 0);
        fm1.cb_sel_Y.Checked = ((fm1.COMM[SelTag, 1] & 2) != 0);
        fm1.cb_sel_Z.Checked = ((fm1.COMM[SelTag, 1] & 4) != 0);
        fm1.cb_sel_U.Checked = ((fm1.COMM[SelTag, 1] & 8) != 0);

        fm1.cb_oth2.SelectedIndex = fm1.COMM[SelTag, 2] & 0x000F;
        fm1.cb_oth3.SelectedIndex = fm1.COMM[SelTag, 3] & 0x000F;
          }
      else if (type == 4)		//out put register
      {
        int ck_L0 = 0;
        int ck_L1 = 0;

        OutPortEnable_Lebel_set(ref ck_L0, ref ck_L1);

        CheckBox[] p1 = new CheckBox[16];
        p1[0] = fm1.ck_X_use_0;
        p1[1] = fm1.ck_X_use_1;
        p1[2] = fm1.ck_X_use_2;
        p1[3] = fm1.ck_X_use_3;
        p1[4] = fm1.ck_Y_use_0;
        p1[5] = fm1.ck_Y_use_1;
        p1[6] = fm1.ck_Y_use_2;
        p1[7] = fm1.ck_Y_use_3;
        p1[8] = fm1.ck_Z_use_0;
        p1[9] = fm1.ck_Z_use_1;
        p1[10] = fm1.ck_Z_use_2;
        p1[11] = fm1.ck_Z_use_3;
        p1[12] = fm1.ck_U_use_0;
        p1[13] = fm1.ck_U_use_1;
        p1[14] = fm1.ck_U_use_2;
        p1[15] = fm1.ck_U_use_3;

        Label[] p2 = new Label[16];
        p2[0] = fm1.l_X_level_0;
        p2[1] = fm1.l_X_level_1;
        p2[2] = fm1.l_X_level_2;
        p2[3] = fm1.l_X_level_3;
        p2[4] = fm1.l_Y_level_0;
        p2[5] = fm1.l_Y_level_1;
        p2[6] = fm1.l_Y_level_2;
        p2[7] = fm1.l_Y_level_3;
        p2[8] = fm1.l_Z_level_0;
        p2[9] = fm1.l_Z_level_1;
        p2[10] = fm1.l_Z_level_2;
        p2[11] = fm1.l_Z_level_3;
        p2[12] = fm1.l_U_level_0;
        p2[13] = fm1.l_U_level_1;
        p2[14] = fm1.l_U_level_2;
        p2[15] = fm1.l_U_level_3;

        for (int i = 0; i < 16; i++)
        {
          if ((ck_L0 & 0x01) == 0x00)
          {
            p1[i].Checked = false;
          }
          else
          {
            p1[i].Checked = true;
          }

          if ((p1[i].Checked == true) && (p1[i].Enabled == true))
          {
            p2[i].Enabled = true;
          }
          else
          {
            p2[i].Enabled = false;
          }

          if ((ck_L1 & 0x01) == 0x00)
          {
            p2[i].Text = "Low";
            p2[i].ForeColor = Color.Blue;
          }
          else
          {
            p2[i].Text = "High";
            p2[i].ForeColor = Color.Red;
          }
          ck_L0 = ck_L0 >> 1;
          ck_L1 = ck_L1 >> 1;
        }
      }
    }

    /// <summary>
    /// Sets the sensor options that OneSetExecute applies to the mode register from OTHER step
    /// SelTag. Sub-item 0, or no axis selected, resets every axis to the defaults; otherwise the
    /// selected axes take COMM 2 − 1 and COMM 3 − 1. Combo index 0 is Default and yields −1, which
    /// the &gt;= 0 checks treat as keeping the bits, so P0 becomes 0 and High becomes 1.
    /// </summary>
    public override void OTH_PRMD_option(Form1 fm1, int SelTag)
    {
      if (((fm1.COMM[SelTag, 0] & 0x00FF) == 0) || ((fm1.COMM[SelTag, 1] & 0x000F) == 0))
      {
        for (int i = 0; i < 4; i++)
        {
          Prmd_def[i] = true;
          SelSig[i] = 0;
          SigLebel[i] = 0;
        }
      }
      else
      {

        if (((fm1.COMM[SelTag, 0] & 0x00FF) == 0) || ((fm1.COMM[SelTag, 1] & 0x000F) == 0))
        {
          for (int i = 0; i < 4; i++)
          {
            Prmd_def[i] = true;
            SelSig[i] = 0;
            SigLebel[i] = 0;
          }
        }
        else
        {
          for (int i = 0; i < 4; i++)
          {
            if ((fm1.COMM[SelTag, 1] & Pow(i)) != 0)
            {
              Prmd_def[i] = false;
              SelSig[i] = fm1.COMM[SelTag, 2] - 1;
              SigLebel[i] = fm1.COMM[SelTag, 3] - 1;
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

    /// <summary>
    /// Returns renv1 unchanged, or 0 when detail is set and one of the axis's first four on
    /// commands has bit 4 set and names this port. The port is the command's low nibble, reduced by
    /// 8 when it is 8 or more, so 0x19 names port 1.
    /// </summary>
    public int Check_PortIsOutDetail(int renv1, ushort Select, int AxSel, bool detail)
    {
      int ret = renv1;
      if (detail == true)
      {
        for (int i = 0; i < 4; i++)
        {
          if ((c_scom[AxSel, i] & 0x10) == 0x10)
          {
            uint chSelect = c_scom[AxSel, i] & 0x0f;
            if (chSelect >= 8)
            {
              chSelect -= 8;
            }
            if (Select == chSelect)
            {
              ret = 0;
              break;
            }
          }
        }
      }
      return ret;
    }


    /// <summary>
    /// Port Select 0-3 of axis AxSel maps to a two-bit RENV1 field (bits 8-9, 10-11, 12-13 or
    /// 14-15). The port counts as an output when its field reads 01, or, with detail, when it reads
    /// 00 while an excitation-on command drives it. Example: Select 1 with RENV1 0x0402 gives
    /// 0x0402 &amp; 0x0C00 = 0x0400, so the result is true.
    /// </summary>
    public override bool Check_PortIsOut(ushort Select, int AxSel, bool detail)
    {
      int num = 0;
      int mask = 0;
      if (Select >= 0)
      {
        switch (Select)
        {
          case 0:
            num = Check_PortIsOutDetail(MAX_REG, Select, AxSel, detail);
            mask = 0x0300;
            break;
          case 1:
            num = Check_PortIsOutDetail(0x400, Select, AxSel, detail);
            mask = 0x0C00;
            break;
          case 2:
            num = Check_PortIsOutDetail(0x1000, Select, AxSel, detail);
            mask = 0x3000;
            break;
          case 3:
            num = Check_PortIsOutDetail(0x4000, Select, AxSel, detail);
            mask = 0xC000;
            break;
          default:
            num = 0;
            break;
        }

        if ((c_renv1[AxSel] & mask) == num)
        {
          return true;
        }
      }
      return false;
    }


    /// <summary>
    /// Select counts from 1 here (1 is the bits 8-9 field, 4 the bits 14-15 field), and AxSel is an
    /// axis mask. Returns the mask of those axes whose field is nonzero. Example: Select 1 with
    /// AxSel 0x03, RENV1 0x0100 on X and 0 on Y gives 0x01. Select 0 or above 4 gives 0.
    /// </summary>
    public override int Check_PortIsIn(ushort Select, int AxSel)
    {
      int ret = 0;

      int mask = 0;

      if (Select > 0)
      {
        switch (Select)
        {
          case 1:
            mask = 0x0300;
            break;
          case 2:
            mask = 0x0C00;
            break;
          case 3:
            mask = 0x3000;
            break;
          case 4:
            mask = 0xC000;
            break;
          default:
            mask = 0;
            break;
        }

        for (int i = 0, AxSelFlag = AxSel, num = 1; i < 4; i++)
        {
          if ((AxSelFlag & 1) == 1)
          {
            if ((c_renv1[i] & mask) != 0)
            {
              ret |= num;
            }
          }
          AxSelFlag = AxSelFlag >> 1;
          num = num << 1;
        }
      }
      else
      {
        ret = 0;
      }

      return ret;
    }

    /// <summary>
    /// Acts on the code in fm1.TimerFlag, which is cleared on entry and on exit. Below
    /// Init.InitialExe it clears one axis's counter. Up to 3019 it moves the axes in InchingAx by
    /// the step and speed typed in the counter form, polling status and counters until they stop.
    /// At exactly 3020 it reads all four counters once.
    /// </summary>
    public override void Inching(Form1 fm1, Form5 hCounterForm)
    {
      int sta = fm1.TimerFlag;
      fm1.TimerFlag = 0;

      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      uint numBytesRead = 0;
      byte axis;

      if (sta < (int)Init.InitialExe)       //Counter
      {
        int n = sta - (int)Init.Counter0;
        axis = 0x01;
        axis = (byte)(axis << n);
        // Piles onto the current index, which is 0 after any completed SendUsb; command 0x20 goes
        // to the single axis bit n.
        Write_COM_PileUp(axis, 0x20);				//counter clear
        ftStatus = SendUsb();
        if (ftStatus == FTDI.FT_STATUS.FT_OK)
        {
          if ((n >= 0) && (n < 4))
          {
            Counter[n] = 0;

            if (hCounter == true)
            {
              fm1.DispCounter(n);
            }
          }
        }
      }
      else if (sta < 3020)   //Inching
      {
        fm1.bt_start.Enabled = false;

        int n = sta - (int)Init.Counter0s;
        uint INTime = 0x02;
        // Codes five or more above Counter0s select the same slot with a longer INTime, 0x0A
        // instead of 0x02.
        if (n >= 5)
        {
          n -= 5;
          INTime = 0x0a;
        }
        axis = (byte)fm1.hCounter.InchingAx[n];
        if (0 <= n && n < 4)
        {
          // uint.Parse throws on empty or non-numeric text in the counter form.
          uint step = uint.Parse(hCounterForm.t_speed[n].Text);
          uint opsp = 299;
          uint pulse = uint.Parse(hCounterForm.t_step[n].Text);

          // Excitation is switched on for all axes in a frame of its own before the move, and off
          // again after the polling loop.
          ChangeExcitation_ON(0x0F);//Make the change of the excitation by ExciteMax at the inching of F5,F6
          for (int i = 0, num = 1; i < 4; i++)
          {
            if ((num & axis) != 0)
            {
              // By register index: RegW[1] (PRMV) gets the step count, RegW[3] (PRFH) the speed,
              // RegW[13] (RMG) 299 and RegW[11] (PRMD) the INTime value. Command 0x51 then starts
              // the axes.
              Write_REG_PileUp(pulse, (byte)num, (byte)RegW[1]);
              Write_REG_PileUp(step, (byte)num, (byte)RegW[3]);
              Write_REG_PileUp(opsp, (byte)num, (byte)RegW[13]);
              Write_REG_PileUp(INTime, (byte)num, (byte)RegW[11]);
            }
            num = num << 1;
          }

          Write_COM_PileUp(axis, (byte)(0x51));

          ftStatus = SendUsb();
        }

        int counter1 = 0;
        int readAxis = SelAxis;

        bool staF = false;
        // Each pass reads status, then sends command 0x24 with a counter read. The loop ends when
        // every moving axis has its low three status bits at 4 (the bit GetStatusOfLSI labels
        // Stop, with bits 0 and 1 clear), or when the counter read fails. SelAxis is switched to n
        // + 1 around the piling and restored before sending.
        do
        {
          Read_Status_PileUp();            //Status read

          ftStatus = SendUsb();
          if (ftStatus == FTDI.FT_STATUS.FT_OK)
          {
            PickUpStatus(0x01);
          }

          SelAxis = n + 1;
          Write_COM_PileUp(axis, 0x24);
          Read_REG_PileUp((byte)(RegR[SRCUNL]));
          SelAxis = readAxis;
          ftStatus = SendUsb();
          if (ftStatus == FTDI.FT_STATUS.FT_OK)
          {
            staF = true;
            for (int i = 0, num = 1; i < 4; i++)
            {
              if ((num & axis) != 0)
              {
                if ((MSTS[i] & 0x0007) != 0x0004)
                {
                  staF = false;
                }
                // The counter bytes follow the two echoed commands, low byte first, as in the
                // 3020 read below.
                counter1 = (ReadBuffer[i * 2 + 4]) * MAX_REG + (ReadBuffer[i * 2 + 3]);
                if ((ReadBuffer[i * 2 + 4] & 0x80) != 0)
                {
                  // Sign extension as in PickUpCounterDat_pspc: high byte 0xFF with low byte 0xFF
                  // reads as −1.
                  counter1 = counter1 - MAX_TAG;
                }
                hCounterForm.l_counter[i].Text = counter1.ToString();
              }
              num = num << 1;
            }
            fm1.CheckWindowsEvent();
          }
          else
          {
            break;
          }
        } while (staF == false);

        ChangeExcitation_OFF(0x0F);//Make the release of the excitation by ExciteMax at the inching of F5,F6
        fm1.bt_start.Enabled = true;
      }
      else if (sta == 3020)
      {
        int counter1 = 0;
        int readAxis = SelAxis;

        Write_COM_PileUp(0x0F, 0x24);
        Read_REG_PileUp((byte)(RegR[SRCUNL]));
        ftStatus = SendUsb();
        if (ftStatus == FTDI.FT_STATUS.FT_OK)
        {
          for (int i = 0; i < 4; i++)
          {
            counter1 = (ReadBuffer[i * 2 + 4]) * MAX_REG + (ReadBuffer[i * 2 + 3]);

            if ((ReadBuffer[i * 2 + 4] & 0x80) != 0)
            {
              counter1 = counter1 - MAX_TAG;
            }
            Counter[i] = counter1;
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
    /// Sends one command to the axes in Jsc, appended to any bytes already piled, and clears
    /// TimerFlag only when the send succeeds.
    /// </summary>
    public override void Comm_Exec(Form1 fm1, byte Comm, byte Jsc)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();

      Write_COM_PileUp(Jsc, Comm);
      ftStatus = SendUsb();
      if (ftStatus == FTDI.FT_STATUS.FT_OK)
        fm1.TimerFlag = 0;
    }

    ////////////////////////////////////////////////////////////////////
    //commA==0		Collect the port output entries
    //commA==1		Send the collected port outputs
    public override void MultiCommand(Form1 fm1, int commA)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      // Converts the edited port settings into per-port axis masks: for port j, PortComRst[j]
      // collects the axes driving it low and PortComSet[j] the axes driving it high. Example: X
      // high on port 0 and Y low on port 0 give PortComSet[0] = 0x01 and PortComRst[0] = 0x02.
      if (commA == 0)
      {

        int use = 0;
        int level = 0;

        OutPortEnable_Lebel_set(ref use, ref level);

        for (int i = 0; i < 4; i++)
        {
          fm1.PortComRst[i] = 0;
          fm1.PortComSet[i] = 0;
        }

        // The outer i walks axes (num is the axis bit) and the inner j walks that axis's four
        // ports. One bit of use and level is consumed per port, in the X, Y, Z, U nibble order
        // that OutPortEnable_Lebel_set produces.
        for (int i = 0, num = 1; i < 4; i++)
        {
          for (int j = 0; j < 4; j++)
          {
            if ((use & 0x01) != 0)
            {
              if ((level & 0x01) == 0)
              {
                fm1.PortComRst[j] = (byte)(fm1.PortComRst[j] | num);
              }
              else
              {
                fm1.PortComSet[j] = (byte)(fm1.PortComSet[j] | num);
              }
              fm1.PortOutputChangeFlag = true;
            }
            use = use >> 1;
            level = level >> 1;
          }
          num = num << 1;
        }
      }
      else if (commA == 1)
      {
        // Sends reset 0x10 | port and set 0x18 | port with the collected axis masks in one frame.
        // When nothing was collected, no frame is sent and the change flag is still cleared.
        index = 0;
        for (int i = 0; i < 4; i++)
        {
          if (fm1.PortComRst[i] != 0)
          {
            Write_COM_PileUp(fm1.PortComRst[i], (byte)(0x10 | i));
          }
          if (fm1.PortComSet[i] != 0)
          {
            Write_COM_PileUp(fm1.PortComSet[i], (byte)(0x18 | i));
          }
        }
        if (index > 0)
        {
          ftStatus = SendUsb();
        }
        if (ftStatus == FTDI.FT_STATUS.FT_OK)
        {
          fm1.PortOutputChangeFlag = false;
          fm1.TimerFlag = 0;
        }
      }
    }

    //inching 指定されたステップを実行
    //F6を押している間、実効される
    public override void Inching_F6(Form1 fm1, int Inchi)
    {
      // Moves one axis by one pulse at speed 100 with RMG 299. Inchi 0-3 picks X to U, and adding
      // 10 selects INTime 10 instead of 2. It then polls status until that axis's low three status
      // bits read 4. Any other value of Inchi sends nothing.
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      uint numBytesRead = 0;
      byte axis = 0;

      fm1.TimerFlag = 0;
      uint Intime = 2;
      uint Speed = 100;
      uint MinSpeed = 299;
      uint Pulse = 1;
      if (10 <= Inchi)
      {
        Intime = 10;
        Inchi = Inchi - 10;
      }

      switch (Inchi)
      {
        case 0:
          axis = 0x01;
          break;
        case 1:
          axis = 0x02;
          break;
        case 2:
          axis = 0x04;
          break;
        case 3:
          axis = 0x08;
          break;
        default:
          axis = 0x00;
          break;
      }

      if (axis > 0)
      {
        Write_REG_PileUp(Pulse, axis, (byte)RegW[1]);
        Write_REG_PileUp(Speed, axis, (byte)RegW[3]);
        Write_REG_PileUp(MinSpeed, axis, (byte)RegW[13]);
        Write_REG_PileUp(Intime, axis, (byte)RegW[11]);

        Write_COM_PileUp(axis, (byte)(0x51));

        ftStatus = SendUsb();
        int counter1 = 0;
        int readAxis = SelAxis;
        do
        {
          Read_Status_PileUp();
          ftStatus = SendUsb();
          if (ftStatus == FTDI.FT_STATUS.FT_OK)
          {
            PickUpStatus(0x01);
          }
        } while ((MSTS[Inchi] & 0x0007) != 0x0004);
      }
    }

    /// <summary>
    /// Reads the SRPLS register of all axes into REGD[axis, SRPLS].
    /// </summary>
    public override FTDI.FT_STATUS ReadRpls()
    {
      return (Read_REG(SRPLS));
    }

    /// <summary>
    /// Same test as CheckRPLS_2, but the values come back through the four ref parameters instead
    /// of fm1.zan; unselected axes leave their parameter untouched.
    /// </summary>
    public override bool CheckRPLS(int SelAx, ref ushort REG_X, ref ushort REG_Y, ref ushort REG_Z, ref ushort REG_U)
    {
      bool ret = false;
      int num = SelAx;
      for (int i = 0; i < 4; i++)
      {
        if ((num & 1) == 1)
        {
          if (REGD[i, SRPLS] == 0)
          {
            ret = true;
          }
          if (i == 0)
          {
            REG_X = (ushort)REGD[i, SRPLS];
          }
          if (i == 1)
          {
            REG_Y = (ushort)REGD[i, SRPLS];
          }
          if (i == 2)
          {
            REG_Z = (ushort)REGD[i, SRPLS];
          }
          if (i == 3)
          {
            REG_U = (ushort)REGD[i, SRPLS];
          }
        }
        num = num >> 1;
      }
      return ret;
    }

    /// <summary>
    /// Flags per axis which RENV1 fields read 11: bit 1 for bits 10-11 and bit 3 for bits 14-15, so
    /// RENV1 0xCC00 gives 0x0A. These are the same fields that ChangeExcitation_General and
    /// ExCdwSet switch.
    /// </summary>
    public override void CdwCheck(ref byte[] cr)
    {
      byte dat = 0;
      for (int i = 0; i < 4; i++)
      {
        if ((c_renv1[i] & 0x0C00) == 0x0C00)
        {
          dat = 0x02;
        }

        if ((c_renv1[i] & 0xC000) == 0xC000)
        {
          dat = (byte)(dat | 0x08);
        }
        cr[i] = dat;
        dat = 0;
      }
    }

    /// <summary>
    /// Switches excitation for the single axis Ax according to OnFlag. The codes are port 1 (on)
    /// and port 3 (off) reset and set commands: 16 = 0x10 and 24 = 0x18 plus the port, with 16 and
    /// 24 swapped when RENV2 bit 4 is set. A code stays 0, and is skipped, when its RENV1 field
    /// isn't 11.
    /// </summary>
    public override void ExCdwSet(int OnFlag, int Ax)
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      byte ExOn_p = 0;
      byte ExOn_n = 0;
      byte ExOff_p = 0;
      byte ExOff_n = 0;
      byte PcnOn = 16;
      byte NcnOn = 24;

      uint RENV1f = c_renv1[Ax];
      int axis = 1;
      axis = axis << Ax;
      index = 0;

      ReadCnt = 0;

      if ((c_renv2[Ax] & 0x0010) == 0x0010)
      {
        PcnOn = 24;
        NcnOn = 16;
      }


      // For a field reading 11, RENV1f sets it to 01, as ChangeExcitation_General does; for
      // example, 0xCC02 becomes 0x4402 after both branches.
      if ((c_renv1[Ax] & 0x0C00) == 0x0C00)
      {
        ExOn_p = (byte)(PcnOn + 1);
        ExOn_n = (byte)(NcnOn + 1);
        RENV1f = (uint)((RENV1f & 0xFFFFF3FF) | 0x400);
      }


      if ((c_renv1[Ax] & 0xC000) == 0xC000)
      {
        ExOff_p = (byte)(PcnOn + 3);
        ExOff_n = (byte)(NcnOn + 3);
        RENV1f = (uint)((RENV1f & 0xFFFF3FFF) | 0x4000);
      }


      // ExOnApparatus writes RENV1f, then the _n codes. ExOnDriver sends the _p codes, then
      // restores the stored RENV1. ExOnEx sends only the _p codes, and any other flag only the _n
      // codes. RegW[14] is the RENV1 write address.
      if (OnFlag == (int)ExcdwCommand.ExOnApparatus)
      {
        Write_REG_PileUp(RENV1f, (byte)axis, (byte)RegW[14]);
        if (ExOn_n != 0)
        {
          Write_COM_PileUp((byte)axis, ExOn_n);
        }
        if (ExOff_n != 0)
        {
          Write_COM_PileUp((byte)axis, ExOff_n);
        }
      }
      else if (OnFlag == (int)ExcdwCommand.ExOnDriver)
      {
        if (ExOn_p != 0)
        {
          Write_COM_PileUp((byte)axis, ExOn_p);
        }
        if (ExOff_p != 0)
        {
          Write_COM_PileUp((byte)axis, ExOff_p);
        }
        Write_REG_PileUp(c_renv1[Ax], (byte)axis, (byte)RegW[14]);
      }

      else if (OnFlag == (int)ExcdwCommand.ExOnEx)
      {
        if (ExOn_p != 0) Write_COM_PileUp((byte)axis, ExOn_p);
        if (ExOff_p != 0) Write_COM_PileUp((byte)axis, ExOff_p);
      }

      else
      {
        if (ExOn_n != 0)
        {
          Write_COM_PileUp((byte)axis, ExOn_n);
        }
        if (ExOff_n != 0)
        {
          Write_COM_PileUp((byte)axis, ExOff_n);
        }
      }

      ftStatus = SendUsb();

      return;
    }

    /// <summary>
    /// Shows a progress window only for totals above 1800: type 0 opens it at 0, type 1 updates the
    /// count and type 2 closes it. DoEvents lets the window repaint during the upload.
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
          Application.DoEvents();
        }
        else if (type == 1)
        {
          fm1.hGeneralPurpose.label3.Text = now.ToString() + " / " + vol.ToString();
          Application.DoEvents();
        }
        else if (type == 2)
        {
          fm1.hGeneralPurpose.Close();
        }
      }
    }

    /// <summary>
    /// Reads status once, with Read_STATUS's 300 ms pause, and returns one text block per axis.
    /// Each block has the status word in hex and a line for each of bits 1, 2, 7, 9 and 3 that is
    /// set. A failed read reports the previous MSTS values.
    /// </summary>
    public override string GetStatusOfLSI()
    {
      string mess = "";
      string[] AxisNameX = new string[4] { "X-axis", "Y-axis", "Z-axis", "U-axis" };

      Read_STATUS();
      for (int i = 0, Counters = 0; i < AxisConts; i++)
      {

        if (i > 0)
        {
          mess = mess + "\r\n";
        }
        mess = mess + AxisNameX[i] + "-------------" + "\r\n";
        mess = mess + "  STS = " + MSTS[i].ToString("X4") + "h\r\n";
        if ((MSTS[i] & 0x0002) == 0x0002)
        {
          mess = mess + "   Busy\r\n";
        }
        if ((MSTS[i] & 0x0004) == 0x0004)
        {
          mess = mess + "   Stop\r\n";
        }
        if ((MSTS[i] & 0x0080) == 0x0080)
        {
          mess = mess + "   CSTA = Low\r\n";
        }
        if ((MSTS[i] & 0x0200) == 0x0200)
        {
          mess = mess + "   Pre-register is full.\r\n";
        }
        if ((MSTS[i] & 0x0008) == 0x0008)
        {
          mess = mess + "   INT output = Low\r\n";
        }
      }
      return mess;
    }


    /// <summary>
    /// Uploads the program in four stages, each frame led by a code byte: 0x24 for operating
    /// conditions, 0x25 for port commands, 0x20/0x21 for flow rows and 0x22/0x23 for data bytes.
    /// Returns 0 on success, −1 for a failed setup frame, −2 or −3 for failed flow or data frames,
    /// −100 for more than 1024 rows and −200 for 65536 or more data bytes. The form timer stays off
    /// throughout and is re-enabled on every exit.
    /// </summary>
    public override int SendDatas(Form1 fm1)
    {
      fm1.TimerEnable = false;
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();

      int tmp = 0;
      TBytes ts;

      ts.Byte0 = 0; // necessary when using the union type
      ts.Byte1 = 0;
      ts.Byte2 = 0;
      ts.Byte3 = 0;

      // The progress total is 40 plus the flow rows plus the data bytes. FlCnt starts at 40 and
      // grows by 2 per word and by 1 per data byte.
      int cnt = 40;
      int FlCnt = cnt;
      int i;
      for (i = 0; fm1.COMMr[i, 0] != 0xFFFF; i++)
      {
        cnt++;
      }
      cnt += fm1.DataPoint;
      DispMess(0, cnt, 0);


      tmp = 0;

      //Operating condition
      index = 0;
      // The conditions frame holds the enabled-axis mask, four copies of 299, RENV1 and RENV2 for
      // each axis (two bytes each, low first), and OrgTimeUp_ms in whole seconds: 28 payload
      // bytes.
      PileUpBuffer[index++] = 0x24;
      PileUpBuffer[index++] = (byte)(0 | (Ds << 6));
      PileUpBuffer[index++] = (byte)(InitAxis & 0x0F);

      ts.Word = 0x0012B;    //299
      for (i = 0; i < 4; i++)
      {
        PileUpBuffer[index++] = ts.Byte0;
        PileUpBuffer[index++] = ts.Byte1;
      }

      for (i = 0; i < 4; i++)
      {
        ts.Word = c_renv1[i];
        PileUpBuffer[index++] = ts.Byte0;
        PileUpBuffer[index++] = ts.Byte1;
      }

      for (i = 0; i < 4; i++)
      {
        ts.Word = c_renv2[i];
        PileUpBuffer[index++] = ts.Byte0;
        PileUpBuffer[index++] = ts.Byte1;
      }

      // Integer division truncates, so 2500 ms is sent as 2, and the byte conversion keeps only
      // the low byte of larger values.
      PileUpBuffer[index++] = (byte)(fm1.OrgTimeUp_ms / 1000);
      ftStatus = SendUsb();


      if (ftStatus != FTDI.FT_STATUS.FT_OK)
      {
        fm1.TimerEnable = true;

        return (-1);
      }

      tmp = 0;
      index = 0;
      PileUpBuffer[index++] = 0x25;

      // Only the first four on commands and the first four off commands of each axis are sent, 32
      // bytes in all.
      for (i = 0; i < 4; i++)
      {
        for (int j = 0; j < 4; j++)
        {
          PileUpBuffer[index++] = (byte)c_scom[i, j];
        }
      }
      for (i = 0; i < 4; i++)
      {
        for (int j = 0; j < 4; j++)
        {
          PileUpBuffer[index++] = (byte)c_ucom[i, j];
        }
      }
      ftStatus = SendUsb();

      if (ftStatus != FTDI.FT_STATUS.FT_OK)
      {
        fm1.TimerEnable = true;

        return (-1);
      }

      tmp = 0;
      int width = 0;
      index = 0;


      PileUpBuffer[index++] = 0x20;

      // Rows go out as four 16-bit words, low byte first, until the 0xFFFF end marker, which
      // itself is not sent. The first frame uses code 0x20 and continuation frames use 0x21.
      for (i = 0; fm1.COMMr[i, 0] != 0xFFFF; i++)
      {
        if (i >= MAX_BUFF / 4)
        {
          fm1.TimerEnable = true;
          return (-100);
        }

        for (int j = 0; j < 4; j++)
        {
          ts.Word = fm1.COMMr[i, j];
          PileUpBuffer[index++] = ts.Byte0;

          byte msb = ts.Byte1;

          if (j == 0)
          {
            // The high byte of a row's first word keeps only its low four bits unless it is 0xFF.
            // Bit 5 then marks step mode, or, when breakpoints are enabled, bit 4 marks a row with
            // a breakpoint.
            if (msb != 0xFF)
            {
              msb = (byte)(msb & 0x0f);             // delete break-point info.


              if (fm1.stepExeToolStripMenuItem.Checked)
              {
                msb |= 0x20;                        // step exe mode

              }
              else if (fm1.DisableBreakpoints.Checked == false)
              {                                     // Break point
                if ((fm1.Debug_r[i] & 0x01) == 0x01)
                {                                     // setting check
                  msb |= 0x10;
                }
              }
            }
          }
          PileUpBuffer[index++] = msb;
          width += 2;
          FlCnt += 2;
        }
        // A frame is flushed after 248 row bytes, every 31 rows (31 × 8 = 248), so it carries 1 +
        // 248 payload bytes.
        if (width >= 124 * 2)
        {
          ftStatus = SendUsb();

          if (ftStatus != FTDI.FT_STATUS.FT_OK)
          {
            fm1.TimerEnable = true;

            return (-2);
          }

          index = 0;
          width = 0;
          PileUpBuffer[index++] = 0x21;
          DispMess(1, cnt, FlCnt);
        }
      }
      if (width > 0)
      {
        ftStatus = SendUsb();

        if (ftStatus != FTDI.FT_STATUS.FT_OK)
        {
          fm1.TimerEnable = true;

          return (-2);
        }
      }
      DispMess(1, cnt, FlCnt);

      tmp = 0;
      width = 0;
      index = 0;

      PileUpBuffer[index++] = 0x22;
      if (fm1.DataPoint >= MAX_TAG)
      {
        fm1.TimerEnable = true;

        return (-200);
      }

      for (i = 0; i < fm1.DataPoint; i++)
      {
        PileUpBuffer[index++] = fm1.REG_DS[i];
        width++;
        FlCnt++;
        // Data bytes go out in frames of 252 after the code byte, 0x22 first and 0x23 for
        // continuations; a final partial frame is flushed after the loop.
        if (width >= 126 * 2)
        {
          ftStatus = SendUsb();

          if (ftStatus != FTDI.FT_STATUS.FT_OK)
          {
            fm1.TimerEnable = true;

            return (-3);
          }


          index = 0;
          width = 0;
          PileUpBuffer[index++] = 0x23;
          DispMess(1, cnt, FlCnt);
        }
      }
      if (width > 0)
      {
        ftStatus = SendUsb();

        if (ftStatus != FTDI.FT_STATUS.FT_OK)
        {
          fm1.TimerEnable = true;

          return (-3);
        }
      }
      DispMess(2, cnt, FlCnt);

      fm1.TimerEnable = true;

      return (tmp);
    }


    /// <summary>
    /// Decodes an optional trailer of CheckExe's reply from offset num. Flag bit 1 gives a register
    /// change: the register number, then a big-endian 16-bit value. Otherwise bit 2 gives an
    /// origin-analysis result, with OrgChkJk taken from bits 3-4, so flag 0x1C yields OrgChkJk 3.
    /// Both numbers are −1 when neither bit is set.
    /// </summary>
    public void PickUpReg_Org_pspc(byte RegChengeFlag, int num)
    {
      TBytes ts = new TBytes();

      ts.Byte0 = 0; // necessary when using the union type
      ts.Byte1 = 0;
      ts.Byte2 = 0;
      ts.Byte3 = 0;


      fm1.RegChangeNum = -1;
      fm1.OrgAnaNum = -1;
      if ((RegChengeFlag & 0x02) == 0x02)
      {
        fm1.RegChangeNum = ReadBuffer[num++];
        ts.Byte1 = ReadBuffer[num++];
        ts.Byte0 = ReadBuffer[num++];
        fm1.RegChangeValue = (int)ts.Word;
      }
      else if ((RegChengeFlag & 0x04) == 0x04)
      {
        fm1.OrgAnaNum = ReadBuffer[num++];
        ts.Byte1 = ReadBuffer[num++];
        ts.Byte0 = ReadBuffer[num++];
        fm1.OrgAnaValue = (int)ts.Word;
        fm1.OrgChkJk = RegChengeFlag >> 3 & 3;		//PSPC4 only
      }
    }

    /// <summary>
    /// Runs one step of the execution protocol selected by start. 1 starts from fm1.StartFrowWifi,
    /// 2 and 3 send 0x38 and 0x39, 4 clears an alarm, 1000 does nothing, and any other value polls
    /// progress with 0x32. Steps 1-3 resend until the reply's second byte echoes the command,
    /// giving −1 after 11 tries. Otherwise the result is 100 when the poll shows the idle pattern
    /// and 0 in all other cases.
    /// </summary>
    public override int CheckExe(Form1 fm1, ref int NowReal, ref int NowFlow, ref int ExeFlow, ref int start, ref uint Wtime)
    {
      int retTime = 0;

      int ErrCnt = 0;

      TBytes ts;

      ts.Byte0 = 0; // necessary when using the union type
      ts.Byte1 = 0;
      ts.Byte2 = 0;
      ts.Byte3 = 0;

      // The start row goes out low byte first. NowFlow is then set to (row + 1) × 2, so row 3
      // gives 8.
      ts.Word = (uint)fm1.StartFrowWifi;

      if (start == 1)
      {
        start = 101;
        while (true)
        {
          index = 0;
          byte ack = 0x30;
          PileUpBuffer[index++] = ack;
          PileUpBuffer[index++] = ts.Byte0;
          PileUpBuffer[index++] = ts.Byte1;

          SendUsb();

          if (ReadBuffer[1] == (byte)ack)
          {
            break;
          }
          ErrCnt++;
          if (ErrCnt > 10)
          {
            return (-1);
          }
        }

        NowFlow = (fm1.StartFrowWifi + 1) * 2;
        ExeFlow = NowFlow;
        NowReal = 0;
      }
      else if (start == 2)
      {
        while (true)
        {
          index = 0;
          PileUpBuffer[index++] = 0x38;
          SendUsb();
          if (ReadBuffer[1] == (byte)0x38)
          {
            break;
          }
          ErrCnt++;
          if (ErrCnt > 10)
          {
            return (-1);
          }
        }

        start = 0;
      }
      else if (start == 3)
      {
        start = 103;
        while (true)
        {
          index = 0;
          PileUpBuffer[index++] = 0x39;
          SendUsb();
          if (ReadBuffer[1] == (byte)0x39)
          {
            break;
          }
          ErrCnt++;
          if (ErrCnt > 10)
          {
            return (-1);
          }
        }
      }
      else if (start == 4)
      {
        index = 0;
        PileUpBuffer[index++] = 0x26;           //Alarm clear
        SendUsb();
      }
      else if (start != 1000)
      {
        index = 0;
        PileUpBuffer[index++] = 0x32;
        SendUsb();
        if (ReadBuffer[1] == 0x32)
        {
          byte dsd = 0;
          // Bytes 2-7 all 0xFF with byte 8 zero is the idle reply: only the ports (bytes 13-16)
          // and counters (from byte 17) are taken, and 100 is returned.
          if ((ReadBuffer[2] == 0xff) && (ReadBuffer[3] == 0xff) && (ReadBuffer[4] == 0xff) &&
               (ReadBuffer[5] == 0xff) && (ReadBuffer[6] == 0xff) && (ReadBuffer[7] == 0xff) &&
               (ReadBuffer[8] == 0x00))
          {
            for (int i = 0; i < 4; i++)
            {
              port[i] = ReadBuffer[i + 13];
            }

            PickUpCounterDat_pspc(fm1.hCounter, 14);

            fm1.BreakWifi = 0;
            retTime = 100;
          }
          else
          {
            ts.Byte3 = 0;
            ts.Byte2 = 0;

            // Positions are big-endian 16-bit row numbers, with bit 7 of the high byte meaning
            // none (−1); ROWr maps the device's row numbers to flowchart rows.
            if ((ReadBuffer[2] & 0x80) == 0x80)
            {
              NowFlow = -1;
              NowReal = -1;
            }
            else
            {
              ts.Byte1 = ReadBuffer[2];
              ts.Byte0 = ReadBuffer[3];
              NowReal = (int)ts.Word;
              NowFlow = fm1.ROWr[NowReal];
            }

            if ((ReadBuffer[4] & 0x80) == 0x80)
            {
              ExeFlow = -1;
            }
            else
            {
              ts.Byte1 = ReadBuffer[4];
              ts.Byte0 = ReadBuffer[5];

              ExeFlow = fm1.ROWr[(int)ts.Word];
            }

            ts.Byte1 = ReadBuffer[6];
            ts.Byte0 = ReadBuffer[7];
            fm1.OrgChkPoint = fm1.ROWr[(int)ts.Word];

            // Byte 8 holds the break flag in bit 0 and the trailer flags in bits 1-4. The wait
            // time is a 32-bit big-endian value in bytes 9-12.
            dsd = (byte)(ReadBuffer[8] & 0x1E);
            fm1.BreakWifi = (byte)(ReadBuffer[8] & 0x01);

            ts.Byte3 = ReadBuffer[9];
            ts.Byte2 = ReadBuffer[10];
            ts.Byte1 = ReadBuffer[11];
            ts.Byte0 = ReadBuffer[12];
            Wtime = ts.Word;

            for (int i = 0; i < AxisConts; i++)
            {
              port[i] = ReadBuffer[i + 13];
            }
            // With four axes, counters start at byte 14 + 3 = 17 and the trailer at byte 14 + 8 +
            // 3 = 25.
            int ofst = 10 + AxisConts;

            PickUpCounterDat_pspc(fm1.hCounter, ofst);

            ofst = ofst + AxisConts * 2 + 3;
            PickUpReg_Org_pspc(dsd, ofst);
          }
        }
        else
        {
          // A reply that doesn't echo 0x32 marks all positions as unknown.
          NowFlow = -1;
          ExeFlow = -1;
          NowReal = -1;
        }
      }
      return retTime;
    }

    /// <summary>
    /// Sends two frames of three bytes (0x80, a value, 27) about 1 ms apart, timed by busy-waiting
    /// 10,000 ticks of 100 ns. The second frame goes out only if the first succeeded. Bytes are
    /// appended to whatever is already piled.
    /// </summary>
    public override FTDI.FT_STATUS ResetSignal()
    {
      FTDI.FT_STATUS ftStatus = new FTDI.FT_STATUS();
      PileUpBuffer[index++] = 0x80;
      PileUpBuffer[index++] = 8;
      PileUpBuffer[index++] = (byte)(27);				// Exit reset

      ftStatus = SendUsb();

      if (ftStatus == FTDI.FT_STATUS.FT_OK)
      {
        long jun = System.DateTime.Now.Ticks + 10000;
        long mot = 0;
        while (mot <= jun)
        {
          mot = System.DateTime.Now.Ticks;
        }

        PileUpBuffer[index++] = 0x80;
        PileUpBuffer[index++] = 24;
        PileUpBuffer[index++] = (byte)(27);				// Exit reset
        ftStatus = SendUsb();
      }

      return (ftStatus);
    }


    /// <summary>
    /// Overlays four bytes on a 32-bit word so values can be split into, or assembled from, single
    /// bytes; on a little-endian host Byte0 is the least significant byte. Callers zero every byte
    /// before using Word or a subset of bytes.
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
      public uint Word;
    }

  }
}
