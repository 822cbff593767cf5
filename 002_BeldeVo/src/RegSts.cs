namespace BeldeVo
{
    /// <summary>
    /// One axis of the board: REG holds the 16 registers in RegName order, STS the status bytes
    /// (bit 0 of STS[3] widens RDP and RENV) and COM the four command bytes. BeldeVo_Load
    /// creates the arrays.
    /// </summary>
    public struct RegSts
    {
        public int[] REG;
        public byte[] STS;
        public byte[] COM;
    }
}
