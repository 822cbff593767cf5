namespace MP_Builder
{
    /// <summary>
    /// PCD4611/4621/4641 boards. Their 16 registers are the ones the setup program BeldeVo edits,
    /// in its order: RMV (24 bits), RFL and RFH (13 bits), RUD (one rate for up and down), RMG,
    /// RDP, RIDL, RENV, RCUN, RSTS, RIDC, RIOP, RSPD, RSPO, RSPM, PRMD. The frames, the board
    /// check and the flow steps are the base's.
    /// </summary>
    public class accessPulseGenelator_PCD46x1 : accessPulseGenelator
    {
        public accessPulseGenelator_PCD46x1(Form1 f) : base(f)
        {
        }

        public override void SetInitial_datas()
        {
            DeviceType = "PCD46x1";
            UseSAccel = false;
            MaxRegs = 16;
            s_NumberOfRegTypes = 17;
            s_NumberOfSetRegs = 16;
            DefaultCnt = 7;
            string[] names = { "RMV", "RFL", "RFH", "RUD", "RMG", "RDP", "RIDL", "RENV",
                               "RCUN", "RSTS", "RIDC", "RIOP", "RSPD", "RSPO", "RSPM", "PRMD" };
            int[] codes = new int[16];
            for (int i = 0; i < 16; i++) codes[i] = 0x80 + i;
            SetTable(names, codes, 16);
            RegW[9] = 0;        // RSTS and RSPD are read only
            RegW[12] = 0;
            SendByte[7] = 3;    // Form1.CollectData sends this chip's PRMD from its byte 1 to the UART unit
            // CT: RMV, RFL, RFH, RUD, -, RMG, RDP, PRMD, -, -, -, RENV, -, -
            int[] ct = { 0, 1, 2, 3, -1, 4, 5, 15, -1, -1, -1, 7, -1, -1 };
            System.Array.Copy(ct, CT, 14);
            StatusReg = 9; PortReg = 11; CounterReg = 8; PlsReg = -1;
            MaxSpeedReg = 8191;
            MaxPulse = 16777215;
            SharedRate = true;
        }
    }
}
