/*
 * Sends short command frames to a device through an FTD2XX_NET FTDI handle and returns the
 * device's reply bytes. Most methods follow the same path: fill a byte frame, Write it, poll
 * GetRxBytesAvailable until a minimum reply length has arrived and stopped growing, then Read all
 * of it into a new array. Two frame layouts are used: the SPI and configuration frames start with
 * an address byte and a one-byte length, and the EEPROM-style frames start with a two-byte
 * big-endian length. In both, the length counts the bytes after the command byte. The class keeps
 * no state of its own, so each call depends only on the handle and its arguments, and every call
 * blocks until the device answers.
 */
using System;

using FTD2XX_NET;

namespace BeldeVo
{
    class Communication
    {
        #region SPI
        /// <summary>
        /// Sends the three-byte command 0x80 and returns whatever reply is queued once at least
        /// three bytes have arrived. The FT_STATUS is the first non-OK status met, or the status of
        /// the final Read.
        /// </summary>
        public FTDI.FT_STATUS SPI_wait(FTDI hFTDI, out byte[] dataBuffer)
        {
            dataBuffer = new byte[3];

            // The length byte is 0 because nothing follows the command byte.
            dataBuffer[0] = 0;		//ADDRESS
            dataBuffer[1] = 0;      //SIZE
            dataBuffer[2] = 0x80;

            UInt32 ftdiDeviceCount = 0;
            Int32 dataSize;

            FTDI.FT_STATUS ftStatus;

            dataSize = dataBuffer.Length;
            // ftdiDeviceCount receives the number of bytes written, and the code does not check
            // it.
            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);
            // This zeroes the command byte in the request buffer. On success the buffer is
            // replaced by the reply anyway, so the change only shows when a failed Write returns
            // the request to the caller.
            dataBuffer[2] = 0x00;
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                return ftStatus;

            uint actualBytes = 0;
            uint prebuf = 0;

            // The loop ends only when two polls in a row report the same count and that count has
            // reached the minimum. A reply that is still streaming in is therefore read in one
            // piece. For example, polls of 1, 3, 3 stop on the third poll with 3 bytes. The loop
            // has no timeout, so it keeps polling until the device answers.
            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    return ftStatus;
                // Sleep(0) gives up the rest of the time slice to other ready threads, so the
                // polling does not completely starve them.
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < 3 || prebuf != actualBytes);

            // The reply array is sized to the stable count. Any bytes that arrive after the last
            // poll stay in the receive queue and are read by the next call.
            dataBuffer = new byte[actualBytes];

            UInt32 readBytes = 0x00;

            ftStatus = hFTDI.Read(dataBuffer, actualBytes, ref readBytes);

            return ftStatus;
        }

        /// <summary>
        /// Sends command 0x00 with two argument bytes and waits for a reply of at least seven
        /// bytes.
        /// </summary>
        public FTDI.FT_STATUS G_id(FTDI hFTDI, out byte[] dataBuffer)
        {
            dataBuffer = new byte[5];

            dataBuffer[0] = 0;		//ADDRESS
            // A length of 2 counts the two argument bytes that follow the command byte, making a
            // five-byte frame.
            dataBuffer[1] = 2;      //SIZE
            dataBuffer[2] = 0x00;	//Command
            dataBuffer[3] = 0xfd;
            dataBuffer[4] = 0xfe;

            UInt32 ftdiDeviceCount = 0;
            Int32 dataSize;
            FTDI.FT_STATUS ftStatus;

            dataSize = dataBuffer.Length;
            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                return ftStatus;

            uint actualBytes = 0;
            uint prebuf = 0;

            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    return ftStatus;
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < 7 || prebuf != actualBytes);

            dataBuffer = new byte[actualBytes];

            UInt32 readBytes = 0x00;

            ftStatus = hFTDI.Read(dataBuffer, actualBytes, ref readBytes);

            return ftStatus;

        }

        #endregion

        #region Config

        /// <summary>
        /// Sends command 0x71 and returns the reply once at least four bytes have arrived and the
        /// count has settled.
        /// </summary>
        public FTDI.FT_STATUS cfg_sta(FTDI hFTDI, out byte[] dataBuffer)
        {
            dataBuffer = new byte[4];

            dataBuffer[0] = 0;		//ADDRESS
            dataBuffer[1] = 0;      //SIZE
            dataBuffer[2] = 0x71;
            dataBuffer[3] = 0x00;	//Command

            UInt32 ftdiDeviceCount = 0;
            Int32 dataSize;
            FTDI.FT_STATUS ftStatus;

            // Length - 1 makes only the first three bytes go out, so the trailing zero in byte 3
            // is never transmitted.
            dataSize = dataBuffer.Length - 1;
            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);
            dataBuffer[2] = 0x00;
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                return ftStatus;

            uint actualBytes = 0;
            uint prebuf = 0;

            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    return ftStatus;
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < 4 || prebuf != actualBytes);

            dataBuffer = new byte[actualBytes];

            UInt32 readBytes = 0x00;

            ftStatus = hFTDI.Read(dataBuffer, actualBytes, ref readBytes);

            return ftStatus;

        }

        /// <summary>
        /// Sends the bare command 0x70 and returns a reply of at least three bytes.
        /// </summary>
        public FTDI.FT_STATUS cfg_sts(FTDI hFTDI, out byte[] dataBuffer)
        {
            dataBuffer = new byte[3];

            dataBuffer[0] = 0;		//ADDRESS
            dataBuffer[1] = 0;      //SIZE
            dataBuffer[2] = 0x70;

            UInt32 ftdiDeviceCount = 0;
            Int32 dataSize;

            FTDI.FT_STATUS ftStatus;

            dataSize = dataBuffer.Length;
            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);
            dataBuffer[2] = 0x00;
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                return ftStatus;


            uint actualBytes = 0;
            uint prebuf = 0;

            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    return ftStatus;
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < 3 || prebuf != actualBytes);

            dataBuffer = new byte[actualBytes];

            UInt32 readBytes = 0x00;

            ftStatus = hFTDI.Read(dataBuffer, actualBytes, ref readBytes);

            return ftStatus;

        }

        /// <summary>
        /// Reverses the bit order of one byte, so bit 0 becomes bit 7 and so on. For example, 0x35
        /// (00110101) becomes 0xAC (10101100). Applying it twice gives the original byte back.
        /// </summary>
        public byte OrderChange(byte dat)
        {
            byte temp = 0;

            if ((dat & 0x01) != 0)
                temp |= 0x80;
            if ((dat & 0x02) != 0)
                temp |= 0x40;
            if ((dat & 0x04) != 0)
                temp |= 0x20;
            if ((dat & 0x08) != 0)
                temp |= 0x10;
            if ((dat & 0x10) != 0)
                temp |= 0x08;
            if ((dat & 0x20) != 0)
                temp |= 0x04;
            if ((dat & 0x40) != 0)
                temp |= 0x02;
            if ((dat & 0x80) != 0)
                temp |= 0x01;

            return temp;

        }

        /// <summary>
        /// Sends a six-byte header, command 0x72 followed by a 24-bit length, and then writes the
        /// bit-reversed configuration bytes as a second Write. It returns the reply once at least
        /// three bytes have arrived.
        /// </summary>
        public FTDI.FT_STATUS cfg_send_data(FTDI hFTDI, byte[] cfgData, out byte[] dataBuffer)
        {
            dataBuffer = new byte[6];
            byte[] size;

            dataBuffer[0] = 0;		//ADDRESS
            dataBuffer[1] = 3;      //SIZE
            dataBuffer[2] = 0x72;
            dataBuffer[3] = 0x00;
            dataBuffer[4] = 0x00;
            dataBuffer[5] = 0x00;

            // BitConverter uses the host's byte order. On a little-endian host, index 0 is the low
            // byte, so the three lower bytes are placed most-significant first. For example, a
            // length of 70000 (0x011170) is sent as 01 11 70. Any fourth, highest byte of the
            // length is dropped.
            size = BitConverter.GetBytes(cfgData.Length);

            dataBuffer[3] = size[2];
            dataBuffer[4] = size[1];
            dataBuffer[5] = size[0];

            // The caller's cfgData array is reversed in place. After the call it holds the
            // transmitted order, and passing the same array again would send the bits reversed
            // back.
            for (int i = 0; i < cfgData.Length; i++)
            {
                byte temp = cfgData[i];
                cfgData[i] = OrderChange(temp);
            }

            UInt32 ftdiDeviceCount = 0;
            Int32 dataSize;
            FTDI.FT_STATUS ftStatus;

            dataSize = dataBuffer.Length;
            // The header must go out before the data, because it announces how many data bytes
            // follow.
            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);
            dataBuffer[2] = 0x00;
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                return ftStatus;

            ftStatus = hFTDI.Write(cfgData, cfgData.Length, ref ftdiDeviceCount);
            dataBuffer[2] = 0x00;
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                return ftStatus;

            uint actualBytes = 0;
            uint prebuf = 0;

            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    return ftStatus;
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < 3 || prebuf != actualBytes);

            dataBuffer = new byte[actualBytes];

            UInt32 readBytes = 0x00;

            ftStatus = hFTDI.Read(dataBuffer, actualBytes, ref readBytes);

            return ftStatus;
        }

        /// <summary>
        /// Sends command 0x73 and returns a reply of at least three bytes. Unlike its neighbours,
        /// it leaves the command byte intact if the Write fails.
        /// </summary>
        public FTDI.FT_STATUS cfg_end(FTDI hFTDI, out byte[] dataBuffer)
        {
            dataBuffer = new byte[3];

            dataBuffer[0] = 0;		//ADDRESS
            dataBuffer[1] = 0;      //SIZE
            dataBuffer[2] = 0x73;

            UInt32 ftdiDeviceCount = 0;
            Int32 dataSize;

            FTDI.FT_STATUS ftStatus;

            dataSize = dataBuffer.Length;
            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                return ftStatus;

            uint actualBytes = 0;
            uint prebuf = 0;

            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    return ftStatus;
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < 3 || prebuf != actualBytes);

            dataBuffer = new byte[actualBytes];

            UInt32 readBytes = 0x00;

            ftStatus = hFTDI.Read(dataBuffer, actualBytes, ref readBytes);

            return ftStatus;

        }

        /// <summary>
        /// Sends command 0x74 and returns the reply once at least three bytes have arrived and the
        /// count has settled.
        /// </summary>
        public FTDI.FT_STATUS cfg_abort(FTDI hFTDI, out byte[] dataBuffer)
        {
            dataBuffer = new byte[3];

            dataBuffer[0] = 0;		//ADDRESS
            dataBuffer[1] = 0;      //SIZE
            dataBuffer[2] = 0x74;

            UInt32 ftdiDeviceCount = 0;
            Int32 dataSize;

            FTDI.FT_STATUS ftStatus;

            dataSize = dataBuffer.Length;
            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);
            dataBuffer[2] = 0x00;
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                return ftStatus;

            uint actualBytes = 0;
            uint prebuf = 0;

            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    return ftStatus;
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < 3 || prebuf != actualBytes);

            dataBuffer = new byte[actualBytes];

            UInt32 readBytes = 0x00;

            ftStatus = hFTDI.Read(dataBuffer, actualBytes, ref readBytes);

            return ftStatus;

        }

        #endregion

        #region EEPROM
        /// <summary>
        /// Builds and sends one write frame with command 0x10: a two-byte length, the command, then
        /// Time[0], Type[0], a two-byte address and the data. No reply is read, so any answer stays
        /// in the receive queue for the next call.
        /// </summary>
        public FTDI.FT_STATUS E_write(FTDI hFTDI, byte[] Time, byte[] Type, byte[] Addr, byte[] Data)
        {
            byte[] dataBuffer;

            // With the expected two-byte Addr this comes to 7 + Data.Length, which matches the
            // copy offset of 7 below.
            dataBuffer = new byte[5 + Addr.Length + Data.Length];

            // The length is the total minus the two length bytes and the command byte. For 4 data
            // bytes, the total is 11 and the length field is 00 08.
            dataBuffer[0] = BitConverter.GetBytes(dataBuffer.Length - 3)[1];      //SIZE
            dataBuffer[1] = BitConverter.GetBytes(dataBuffer.Length - 3)[0];      //SIZE
            dataBuffer[2] = 0x10;
            dataBuffer[3] = Time[0];
            dataBuffer[4] = Type[0];
            // Addr[1] goes first, so a little-endian address array is sent most-significant byte
            // first.
            dataBuffer[5] = Addr[1];
            dataBuffer[6] = Addr[0];

            for (int j = 0; j < Data.Length; j++)
            {
                dataBuffer[7 + j] = Data[j];
            }


            Int32 dataSize = dataBuffer.Length;

            UInt32 ftdiDeviceCount = 0;
            FTDI.FT_STATUS ftStatus;

            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);

            return ftStatus;

        }

        /// <summary>
        /// Sends the seven-byte read request with command 0x11. It first reads a two-byte
        /// big-endian count from the reply, then waits for at least that many further bytes. It
        /// returns Data as the count followed by every payload byte available at that point. On any
        /// failure, Data is empty.
        /// </summary>
        public FTDI.FT_STATUS E_read(FTDI hFTDI, byte[] Time, byte[] Type, byte[] Addr, out byte[] Data)
        {

            byte[] dataBuffer = new byte[7];

            // The total of 7 minus 3 gives a length field of 00 04, covering Time, Type and the
            // two address bytes.
            dataBuffer[0] = BitConverter.GetBytes(dataBuffer.Length - 3)[1];      //SIZE
            dataBuffer[1] = BitConverter.GetBytes(dataBuffer.Length - 3)[0];      //SIZE
            dataBuffer[2] = 0x11;
            dataBuffer[3] = Time[0];    //TIME
            dataBuffer[4] = Type[0];
            dataBuffer[5] = Addr[1];
            dataBuffer[6] = Addr[0];

            Int32 dataSize = dataBuffer.Length;

            UInt32 ftdiDeviceCount = 0;
            FTDI.FT_STATUS ftStatus;

            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                Data = new byte[0];
                return ftStatus;
            }

            uint actualBytes = 0;

            // This first wait does not yield and has no timeout.
            do
            {
                // This loop only waits for the two count bytes. They are read separately from the
                // payload.
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    Data = new byte[0];
                    return ftStatus;
                }
            } while (actualBytes < 2);

            UInt32 readBytes = 0x00;
            Data = new byte[2];
            ftStatus = hFTDI.Read(Data, 2, ref readBytes);

            // The count is big-endian. For example, 00 05 means the device announces five payload
            // bytes.
            uint bytetoread = (((uint)(Data[0])) << 8) | Data[1];
            uint prebuf = 0;

            // actualBytes still holds the count from the first loop, which included the two bytes
            // read since. The first prebuf value is therefore stale, and the loop only ends after
            // two fresh polls agree.
            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    Data = new byte[0];
                    return ftStatus;
                }
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < bytetoread || prebuf != actualBytes);

            // The output keeps the announced count in Data[0..1] and places the payload from index
            // 2. For the 00 05 example with five payload bytes, Data is seven bytes long.
            Data = new byte[prebuf+2];

            Data[0] = (byte)(bytetoread >> 8);
            Data[1] = (byte)(bytetoread & 0xff);

            dataBuffer = new byte[prebuf];
            ftStatus = hFTDI.Read(dataBuffer, prebuf, ref readBytes);

            Array.Copy(dataBuffer, 0, Data, 2, dataBuffer.Length);

            return ftStatus;

        }

        /// <summary>
        /// Does the same as E_write but uses command 0x12 and copies the data with
        /// Buffer.BlockCopy. It reads no reply.
        /// </summary>
        public FTDI.FT_STATUS E_s_write(FTDI hFTDI, byte[] Time, byte[] Type, byte[] Addr, byte[] Data)
        {

            FTDI.FT_STATUS ftStatus;
            int dataInSize = Data.Length;

            byte[] dataBuffer = new byte[5 + Addr.Length + dataInSize];
            int dataSize = dataBuffer.Length;

            byte[] temp = BitConverter.GetBytes(dataSize - 3);

            dataBuffer[0] = temp[1];		//SIZE
            dataBuffer[1] = temp[0];      //SIZE
            dataBuffer[2] = 0x12;
            dataBuffer[3] = Time[0];    //TIME
            dataBuffer[4] = Type[0];
            dataBuffer[5] = Addr[1];
            dataBuffer[6] = Addr[0];
            System.Buffer.BlockCopy(Data, 0, dataBuffer, 7, dataInSize);

            UInt32 ftdiDeviceCount = 0;
            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);

            return ftStatus;

        }

        /// <summary>
        /// Sends the seven-byte request with command 0x13 and returns every byte queued once at
        /// least three have arrived and the count has settled.
        /// </summary>
        public FTDI.FT_STATUS E_s_read(FTDI hFTDI, byte[] Time, byte[] Type, byte[] Addr, out byte[] Data)
        {

            FTDI.FT_STATUS ftStatus;

            byte[] dataBuffer = new byte[7];
            int dataSize = dataBuffer.Length;

            byte[] temp = BitConverter.GetBytes(dataSize - 3);
            dataBuffer[0] = temp[1];      //SIZE
            dataBuffer[1] = temp[0];      //SIZE
            dataBuffer[2] = 0x13;
            dataBuffer[3] = Time[0];    //TIME	
            dataBuffer[4] = Type[0];
            dataBuffer[5] = Addr[1];
            dataBuffer[6] = Addr[0];

            UInt32 ftdiDeviceCount = 0;
            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);

            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                Data = new byte[3 + Time[0]];
                return ftStatus;
            }

            uint actualBytes = 0;
            uint prebuf = 0;
            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    Data = new byte[0];
                    return ftStatus;
                }
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < 3 || prebuf != actualBytes);

            Data = new byte[prebuf];
            UInt32 readBytes = 0x00;

            ftStatus = hFTDI.Read(Data, prebuf, ref readBytes);

            return ftStatus;

        }
        #endregion

        /// <summary>
        /// Prepends a two-byte length to a caller-built frame, whose first byte is the command. It
        /// returns every byte queued once at least RecvSize bytes have arrived and the count has
        /// settled. If a status call fails, RecvData is a zero-filled array of RecvSize bytes.
        /// </summary>
        public FTDI.FT_STATUS E_WriteRead(FTDI hFTDI, byte[] SendData, out byte[] RecvData, int RecvSize)
        {
            FTDI.FT_STATUS ftStatus;
            int dataSize = 2 + SendData.Length;

            byte[] dataBuffer = new byte[dataSize];

            // The length is SendData.Length - 1, so it excludes the command byte. For example, a
            // five-byte SendData gives a seven-byte frame with length 00 04, the same layout
            // E_read builds.
            byte[] temp = BitConverter.GetBytes(dataSize - 3);

            dataBuffer[0] = temp[1];		//SIZE
            dataBuffer[1] = temp[0];      //SIZE
            Array.Copy(SendData, 0, dataBuffer, 2, SendData.Length);

            UInt32 ftdiDeviceCount = 0;
            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);

            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                RecvData = new byte[RecvSize];
                return ftStatus;
            }

            uint actualBytes = 0;
            uint prebuf = 0;
            // RecvSize is only the minimum to wait for. The returned array may be longer if more
            // bytes arrived before the count settled.
            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    RecvData = new byte[RecvSize];
                    return ftStatus;
                }
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < RecvSize || prebuf != actualBytes);

            RecvData = new byte[prebuf];
            UInt32 readBytes = 0x00;

            ftStatus = hFTDI.Read(RecvData, prebuf, ref readBytes);

            return ftStatus;
        }

        /// <summary>
        /// Sends a fixed seven-byte frame in the EEPROM layout, using command 0x11 with four fixed
        /// argument bytes. It returns the raw reply once at least three bytes have settled, without
        /// parsing the count as E_read does.
        /// </summary>
        public FTDI.FT_STATUS ReadFpgaVersion(FTDI hFTDI, out byte[] dataBuffer)
        {
            dataBuffer = new byte[7];

            dataBuffer[0] = 0x00;		//SIZE
            dataBuffer[1] = 4;		    //SIZE
            dataBuffer[2] = 0x11;
            dataBuffer[3] = 0x00;
            dataBuffer[4] = 0x01;

            dataBuffer[5] = 0x80;
            dataBuffer[6] = 0x62;
            UInt32 ftdiDeviceCount = 0;
            // This derives the send size from the length byte: 4 + 3 = 7, which is the whole
            // buffer.
            Int32 dataSize = (dataBuffer[1] + 3);
            FTDI.FT_STATUS ftStatus;    

            ftStatus = hFTDI.Write(dataBuffer, dataSize, ref ftdiDeviceCount);
            dataBuffer[2] = 0x00;
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                return ftStatus;

            uint actualBytes = 0;
            uint prebuf = 0;

            do
            {
                prebuf = actualBytes;
                ftStatus = hFTDI.GetRxBytesAvailable(ref actualBytes);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    return ftStatus;
                System.Threading.Thread.Sleep(0);
            }
            while (actualBytes < 3 || prebuf != actualBytes);

            dataBuffer = new byte[actualBytes];

            UInt32 readBytes = 0x00;

            ftStatus = hFTDI.Read(dataBuffer, actualBytes, ref readBytes);

            return ftStatus;

        }

    }
}
