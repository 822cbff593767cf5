/*
 * Drives a reset pulse by queuing two FTDI MPSSE low-byte pin commands into PileUpBuffer, each
 * sent with SendUsb, with a one-millisecond busy wait between them.
 */
using FTD2XX_NET;
using Culc_PCL;
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using static MP_Builder.accessPulseGenelator_PSPC4_I2C;

namespace MP_Builder
{
    public partial class accessPulseGenelator_PSPC4_I2C : accessPulseGenelator
    {
        /// <summary>
        /// Overlays four bytes on one UInt32, so on a little-endian machine Byte0 is the lowest
        /// byte of Word.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct TBytes
        {
            [FieldOffset(0)] public byte Byte0;
            [FieldOffset(1)] public byte Byte1;
            [FieldOffset(2)] public byte Byte2;
            [FieldOffset(3)] public byte Byte3;
            [FieldOffset(0)] public UInt32 Word;
        }

        /// <summary>
        /// リセット信号
        /// </summary>
        public override FTDI.FT_STATUS ResetSignal()
        {
            // リセット信号生成命令
            FTDI.FT_STATUS temp = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;


            // 0x80 sets the low data byte: pin value 0x08, then direction mask 0x1B.
            PileUpBuffer[index++] = (byte)0x80;
            PileUpBuffer[index++] = (byte)0x08;
            PileUpBuffer[index++] = (byte)0x1B;
            temp = SendUsb();

            if (temp == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                // 10000 ticks of 100 ns make 1 ms; the loop spins until the clock passes that
                // mark.
                long now = DateTime.Now.Ticks + 10000;
                long ago = 0;

                while (ago <= now)
                {
                    ago = DateTime.Now.Ticks;
                }

                // Same command with bit 0x10 raised; skipped when the first send fails, and that
                // failed status is returned.
                PileUpBuffer[index++] = (byte)0x80;
                PileUpBuffer[index++] = (byte)0x18;
                PileUpBuffer[index++] = (byte)0x1B;
                temp = SendUsb();
            }


            return temp;
        }
    }
}
