using FTD2XX_NET;
using MP_Builder;

namespace PCL6125_EB
{
    /// <summary>
    /// Register-level access to the two-axis PCL6125 on the EB board over SPI (clsFTDI in MPSSE
    /// mode). Each access is one frame: chip select low, the select byte, the code and the data
    /// most significant byte first, chip select high. The select byte is JSel's layout: bits 6-7
    /// the device, bits 4-5 the kind (0x00 register/command, 0x10 status 0, 0x20 output port,
    /// 0x30 status 1) and bits 0-1 the axes. Codes 0x80-0xBF write a register, codes below 0x80
    /// are commands, and a register is read with its write code + 0x40. Frames are piled up in
    /// PileUpBuffer at od_index and sent by SendUsb; a read's reply gives back the select byte,
    /// the code and the four data bytes of each read frame in order.
    /// </summary>
    public class accessPCL6125
    {
        const int MAX_BUFF = 4096;
        public byte[] PileUpBuffer = new byte[MAX_BUFF];
        public byte[] ReadBuffer = new byte[MAX_BUFF];
        private clsFTDI hFTDI;

        // 読み出しコード (formMainのレジスタ番号順; 0、1はステータス、35以降は読み出し専用)
        private static readonly byte[] RegRd = {
            0x00, 0x00, 0xd0, 0xc0, 0xd1, 0xc1, 0xd2, 0xc2, 0xd3, 0xc3,
            0xd4, 0xc4, 0xd5, 0xc5, 0xd6, 0xc6, 0xd7, 0xc7, 0xd8, 0xc8,
            0xd9, 0xc9, 0xda, 0xca, 0xdc, 0xec, 0xdd, 0xe3, 0xde, 0xe4,
            0xdf, 0xe7, 0xe8, 0xe9, 0xea, 0xf0, 0xf1, 0xf2, 0xf3, 0xf4,
            0xf5, 0xf6, 0xf7, 0xf8, 0xf9 };

        public accessPCL6125(clsFTDI f)
        {
            hFTDI = f;
        }

        // 1フレーム: cnt バイトのデータ (読み出しはクロックだけ送る)
        private void Frame(byte sel, byte code, uint data, int cnt, bool read, ref int od_index)
        {
            PileUpBuffer[od_index++] = 0x80;
            PileUpBuffer[od_index++] = 0x00;
            PileUpBuffer[od_index++] = 0x1B;
            // 0x35: 送受信、0x11: 送信のみ。長さは (バイト数 - 1)
            PileUpBuffer[od_index++] = (byte)(read ? 0x35 : 0x11);
            PileUpBuffer[od_index++] = (byte)(cnt + 1);
            PileUpBuffer[od_index++] = 0x00;
            PileUpBuffer[od_index++] = sel;
            PileUpBuffer[od_index++] = code;
            for (int i = cnt - 1; i >= 0; i--)
            {
                PileUpBuffer[od_index++] = read ? (byte)0 : (byte)(data >> (i * 8));
            }
            PileUpBuffer[od_index++] = 0x80;
            PileUpBuffer[od_index++] = 0x18;
            PileUpBuffer[od_index++] = 0x1B;
            if (read)
            {
                PileUpBuffer[od_index++] = 0x87;
            }
        }

        public void Write_REG_PileUp(int data, byte Jsc, byte comm, ref int od_index)
        {
            Frame((byte)(Jsc & 0xc3), comm, (uint)data, 4, false, ref od_index);
        }

        public void Write_COM_PileUp(byte Jsc, byte comm, ref int od_index)
        {
            Frame((byte)(Jsc & 0xc3), comm, 0, 0, false, ref od_index);
        }

        public FTDI.FT_STATUS SendUsb(ref int od_index)
        {
            FTDI.FT_STATUS fts = FTDI.FT_STATUS.FT_OK;
            if (od_index > 0)
            {
                fts = hFTDI.LSI_Write(PileUpBuffer, od_index);
                od_index = 0;
            }
            return fts;
        }

        public FTDI.FT_STATUS Write_REG(int data, byte JSel, byte RCom)
        {
            int od_index = 0;
            Write_REG_PileUp(data, JSel, RCom, ref od_index);
            return SendUsb(ref od_index);
        }

        // X、Yに別の値を書く
        public FTDI.FT_STATUS Write_twoREG(int dataX, int dataY, byte JSel, byte RCom)
        {
            int od_index = 0;
            Write_REG_PileUp(dataX, (byte)((JSel & 0xc0) | 0x01), RCom, ref od_index);
            Write_REG_PileUp(dataY, (byte)((JSel & 0xc0) | 0x02), RCom, ref od_index);
            return SendUsb(ref od_index);
        }

        public FTDI.FT_STATUS Write_COM(byte JSel, byte RCom)
        {
            int od_index = 0;
            Write_COM_PileUp(JSel, RCom, ref od_index);
            return SendUsb(ref od_index);
        }

        public FTDI.FT_STATUS Write_OUTPORT(int data, byte JSel)
        {
            int od_index = 0;
            Frame((byte)((JSel & 0xc3) | 0x20), 0x00, (uint)data, 1, false, ref od_index);
            return SendUsb(ref od_index);
        }

        public FTDI.FT_STATUS Write_twoOUTPORT(int dataX, int dataY, byte JSel)
        {
            int od_index = 0;
            Frame((byte)((JSel & 0xc0) | 0x21), 0x00, (uint)dataX, 1, false, ref od_index);
            Frame((byte)((JSel & 0xc0) | 0x22), 0x00, (uint)dataY, 1, false, ref od_index);
            return SendUsb(ref od_index);
        }

        // 読み出しフレームを送り、返ったデータを順に取り出す
        private FTDI.FT_STATUS ReadFrames(ref int od_index, int frames, uint[] dat)
        {
            uint n = 0;
            FTDI.FT_STATUS fts = SendUsb(ref od_index);
            if (fts == FTDI.FT_STATUS.FT_OK)
            {
                fts = hFTDI.LSI_Read(ref ReadBuffer, ref n);
            }
            for (int k = 0; k < frames; k++)
            {
                int p = k * 6 + 2;
                dat[k] = ((uint)ReadBuffer[p] << 24) | ((uint)ReadBuffer[p + 1] << 16) | ((uint)ReadBuffer[p + 2] << 8) | ReadBuffer[p + 3];
            }
            return fts;
        }

        // 読み出し1つ: 0、1はステータス、それ以外はレジスタ
        private void Read_PileUp(int reg, int axis, byte JSel, ref int od_index)
        {
            byte sel = (byte)((JSel & 0xc0) | (axis + 1));
            if (reg < 2)
            {
                Frame((byte)(sel | ((reg == 0) ? 0x10 : 0x30)), 0x00, 0, 4, true, ref od_index);
            }
            else
            {
                Frame(sel, RegRd[reg], 0, 4, true, ref od_index);
            }
        }

        // ステータス n (0 または 1) を両軸とも読む
        public FTDI.FT_STATUS Read_STATUS(ref uint datX, ref uint datY, int n, byte JSel)
        {
            int od_index = 0;
            uint[] dat = new uint[2];
            Read_PileUp(n, 0, JSel, ref od_index);
            Read_PileUp(n, 1, JSel, ref od_index);
            FTDI.FT_STATUS fts = ReadFrames(ref od_index, 2, dat);
            datX = dat[0];
            datY = dat[1];
            return fts;
        }

        /// <summary>
        /// Reads both axes: every register when AllReadFlag is set or no full read has been done
        /// yet (ReadF 0); otherwise the two statuses and register RegR, which moves on by one each
        /// call.
        /// </summary>
        public FTDI.FT_STATUS ReadAllData(ref int RegR, ref int ReadF, int MaxReg, int AllReadFlag,
            ref uint[] RegV_X, ref uint[] RegV_Y, byte JSel)
        {
            int od_index = 0;
            int[] regs;
            if (AllReadFlag != 0 || ReadF == 0)
            {
                regs = new int[MaxReg];
                for (int i = 0; i < MaxReg; i++) regs[i] = i;
            }
            else
            {
                regs = new int[] { 0, 1, RegR };
                RegR = (RegR + 1 < MaxReg) ? RegR + 1 : 2;
            }
            for (int ax = 0; ax < 2; ax++)
            {
                foreach (int r in regs)
                {
                    Read_PileUp(r, ax, JSel, ref od_index);
                }
            }
            uint[] dat = new uint[regs.Length * 2];
            FTDI.FT_STATUS fts = ReadFrames(ref od_index, dat.Length, dat);
            if (fts == FTDI.FT_STATUS.FT_OK)
            {
                for (int k = 0; k < regs.Length; k++)
                {
                    RegV_X[regs[k]] = dat[k];
                    RegV_Y[regs[k]] = dat[regs.Length + k];
                }
                ReadF = 1;
            }
            return fts;
        }
    }
}
