// Motion Pattern Builder sample: the link to the board through the FTDI chip's MPSSE engine
// (SPI; chip select on ADBUS3/4, low active).
using FTD2XX_NET;

namespace MP_Builder_Sample
{
    public class clsFTDI
    {
        FTDI hFtdi = new FTDI();
        public bool FlowData_stop = false;      // set to interrupt a running flow

        public FTDI.FT_STATUS Open(string description)
        {
            FTDI.FT_STATUS st = hFtdi.OpenByDescription(description);
            if (st == FTDI.FT_STATUS.FT_OK)
            {
                st = hFtdi.SetBitMode(0x00, FTDI.FT_BIT_MODES.FT_BIT_MODE_MPSSE);
            }
            return st;
        }

        /// <summary>One SPI transfer: tx goes out while as many bytes come back into rx.</summary>
        public FTDI.FT_STATUS Transfer(byte[] tx, byte[] rx)
        {
            byte[] buf = new byte[tx.Length + 10];
            new byte[] { 0x80, 0x00, 0x1B, 0x35, (byte)(tx.Length - 1), (byte)((tx.Length - 1) >> 8) }.CopyTo(buf, 0);
            tx.CopyTo(buf, 6);
            new byte[] { 0x80, 0x18, 0x1B, 0x87 }.CopyTo(buf, tx.Length + 6);
            uint n = 0;
            FTDI.FT_STATUS st = hFtdi.Write(buf, buf.Length, ref n);
            return (st != FTDI.FT_STATUS.FT_OK) ? st : hFtdi.Read(rx, (uint)tx.Length, ref n);
        }
    }
}
