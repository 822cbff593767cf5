/*
 * Starts the Windows Forms application on a BeldeVo form and defines two helpers that view a
 * single byte as eight one-bit values. BYTE_BIT is static, so its byte is shared by every caller
 * in the process and can be both read and written bit by bit. PORT_D holds its own byte per
 * instance. Callers can only set it as a whole and then read each bit through a named read-only
 * property.
 */
using FTD2XX_NET;
using System.Windows.Forms;

namespace BeldeVo
{
    static class Program
    {
        /// <summary>
        /// Entry point. BeldeVo reads the axis count and the ini name from the command line itself.
        /// </summary>
        [System.STAThread]
        static void Main()
        {
            // Both calls must run before the first window is created.
            // Application.SetCompatibleTextRenderingDefault throws if it is called after that
            // point.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new BeldeVo());
        }
    }

    /// <summary>
    /// Every property here works on the single static byte, so a bit set in one place changes what
    /// all other readers see.
    /// </summary>
    public static class BYTE_BIT
    {
        /// <summary>
        /// The shared byte is 0 at start-up, so every bit reads 0 until something is set.
        /// </summary>
        static private byte temp = 0;
        static public byte DATA{
            get
            {
                return temp;
            }
            set
            {
                temp = value;
            }
        }
        /// <summary>
        /// The getter returns 1 or 0. The setter treats any nonzero value, including negatives, as
        /// 1. For example, starting from DATA = 0x08, setting BIT0 = 5 gives 0x09, and then setting
        /// BIT3 = 0 gives 0x01.
        /// </summary>
        static public int BIT0
        {
            get
            {
                if ((temp & 0x01) > 0)
                    return 1;
                else
                    return 0;
            }
            set
            {
                if (value != 0)
                {
                    temp |= 0x01;
                }
                else
                {
                    // Each clear mask is the complement of that bit's set mask, so 0xFE clears bit
                    // 0 and leaves the other seven bits unchanged.
                    temp &= 0xFE;
                }
            }
        }
        static public int BIT1
        {
            get
            {
                if ((temp & 0x02) > 0)
                    return 1;
                else
                    return 0;
            }
            set
            {
                if (value != 0)
                {
                    temp |= 0x02;
                }
                else
                {
                    temp &= 0xFD;
                }
            }
        }
        static public int BIT2
        {
            get
            {
                if ((temp & 0x04) > 0)
                    return 1;
                else
                    return 0;
            }
            set
            {
                if (value != 0)
                {
                    temp |= 0x04;
                }
                else
                {
                    temp &= 0xFB;
                }
            }
        }
        static public int BIT3
        {
            get
            {
                if ((temp & 0x08) > 0)
                    return 1;
                else
                    return 0;
            }
            set
            {
                if (value != 0)
                {
                    temp |= 0x08;
                }
                else
                {
                    temp &= 0xF7;
                }
            }
        }
        static public int BIT4
        {
            get
            {
                if ((temp & 0x10) > 0)
                    return 1;
                else
                    return 0;
            }
            set
            {
                if (value != 0)
                {
                    temp |= 0x10;
                }
                else
                {
                    temp &= 0xEF;
                }
            }
        }
        static public int BIT5
        {
            get
            {
                if ((temp & 0x20) > 0)
                    return 1;
                else
                    return 0;
            }
            set
            {
                if (value != 0)
                {
                    temp |= 0x20;
                }
                else
                {
                    temp &= 0xDF;
                }
            }
        }
        static public int BIT6
        {
            get
            {
                if ((temp & 0x40) > 0)
                    return 1;
                else
                    return 0;
            }
            set
            {
                if (value != 0)
                {
                    temp |= 0x40;
                }
                else
                {
                    temp &= 0xBF;
                }
            }
        }
        static public int BIT7
        {
            get
            {
                if ((temp & 0x80) > 0)
                    return 1;
                else
                    return 0;
            }
            set
            {
                if (value != 0)
                {
                    temp |= 0x80;
                }
                else
                {
                    temp &= 0x7F;
                }
            }
        }
    }

    /// <summary>
    /// A per-instance snapshot of one byte. It is loaded through Data and read back as eight named
    /// bits, from bit 0 in one to bit 7 in DONE.
    /// </summary>
    internal class PORT_D
    {
        private byte temp = 0;
        /// <summary>
        /// Data has no getter, so the byte can only be read back through the bit properties.
        /// </summary>
        public byte Data
        {
            set
            {
                temp = value;
            }
        }
        public int one
        {
            get
            {
                if ((temp & 0x01) > 0)
                    return 1;
                else
                    return 0;
            }
        }
        /// <summary>
        /// For example, after Data = 0xA2 (10100010), PROG_B, INIT_B and DONE read 1, and the other
        /// five properties read 0.
        /// </summary>
        public int PROG_B
        {
            get
            {
                if ((temp & 0x02) > 0)
                    return 1;
                else
                    return 0;
            }
        }
        public int RDWR_B
        {
            get
            {
                if ((temp & 0x04) > 0)
                    return 1;
                else
                    return 0;
            }

        }
        public int CSI_B
        {
            get
            {
                if ((temp & 0x08) > 0)
                    return 1;
                else
                    return 0;
            }
        }
        public int CCLK
        {
            get
            {
                if ((temp & 0x10) > 0)
                    return 1;
                else
                    return 0;
            }
        }
        public int INIT_B
        {
            get
            {
                if ((temp & 0x20) > 0)
                    return 1;
                else
                    return 0;
            }
        }
        public int DOUT
        {
            get
            {
                if ((temp & 0x40) > 0)
                    return 1;
                else
                    return 0;
            }
        }
        public int DONE
        {
            get
            {
                if ((temp & 0x80) > 0)
                    return 1;
                else
                    return 0;
            }
        }
    }
}
