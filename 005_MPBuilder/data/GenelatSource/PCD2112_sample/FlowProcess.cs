// Motion Pattern Builder sample: the steps that the generated sample_Flow.cs calls, for the
// PCD2112 through clsFTDI. A register write is [0x02 | Ds << 4][register][data, high byte
// first]; the start command goes to RCOM (0x25); RSTS (0x26) bits 24-27 are set while it moves.
using System.Threading;

namespace MP_Builder_Sample
{
    public class FlowProcess
    {
        public int[] REG = new int[256];
        public bool ZeroFlag = false;
        public bool OverFlag = false;

        // Register and width of RegDat's columns: RMV, RFL, RFH1, RUR, RDR, RMG, RDP, RMD
        static readonly byte[] RegWt = { 0x1F, 0x19, 0x1B, 0x12, 0x10, 0x14, 0x16, 0x23 };
        static readonly int[] RegLen = { 4, 2, 2, 2, 2, 2, 3, 2 };

        /// <summary>Once the axis has stopped, writes row num of RegDat and its start command.</summary>
        public void MotioneProcess(Form1 fm1, int num)
        {
            WaitMotionEnd(fm1, 0, fm1.hDataSmp.UseAxis);
            for (int k = 0; k <= RegWt.Length; k++)
            {
                WriteReg(fm1, k < RegWt.Length ? RegWt[k] : (byte)0x25, fm1.hDataSmp.RegDat[num, k], k < RegWt.Length ? RegLen[k] : 1);
            }
        }

        public void REG_Addition(ref int reg, int val)
        {
            reg += val;
            OverFlag = reg > 0xFFFF;
            reg &= 0xFFFF;
            ZeroFlag = reg == 0;
        }

        public void REG_Subtraction(ref int reg, int val)
        {
            OverFlag = reg < val;
            reg = (reg - val) & 0xFFFF;
            ZeroFlag = reg == 0;
        }

        public void Wait(Form1 fm1, uint ms)
        {
            Thread.Sleep((int)ms);
        }

        /// <summary>mode 1: excitation on, 2: off (RIOP, 0x2C, bit 0).</summary>
        public void InitPulseGenelator(Form1 fm1, int mode)
        {
            WriteReg(fm1, 0x2C, (mode == 1) ? 1u : 0u, 2);
        }

        /// <summary>Waits until the axis stops or the flow is interrupted.</summary>
        public void WaitMotionEnd(Form1 fm1, int type, byte axis)
        {
            byte[] rx = new byte[6];
            do
            {
                fm1.hFTDI.Transfer(new byte[] { (byte)(0x03 | (fm1.hDataSmp.Ds << 4)), 0x26, 0, 0, 0, 0 }, rx);
            } while ((rx[2] & 0x0F) != 0 && !fm1.hFTDI.FlowData_stop);
        }

        void WriteReg(Form1 fm1, byte reg, uint dat, int len)
        {
            byte[] tx = new byte[len + 2];
            tx[0] = (byte)(0x02 | (fm1.hDataSmp.Ds << 4));
            tx[1] = reg;
            for (int i = 0; i < len; i++)
            {
                tx[2 + i] = (byte)(dat >> (8 * (len - 1 - i)));
            }
            fm1.hFTDI.Transfer(tx, new byte[tx.Length]);
        }
    }
}
