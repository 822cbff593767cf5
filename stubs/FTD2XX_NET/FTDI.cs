// Stand-in for FTDI's managed driver wrapper (FTD2XX_NET.dll) and the USB board behind it.
// The real wrapper and a board can't be had here: this plain stand-in shows one board that
// opens, takes every write and answers reads with an idle board's bytes (Board.cs), so that the
// project's own code paths run. Only the members the project calls are here.
using System;

namespace FTD2XX_NET
{
    public class FTDI
    {
        // FTDI's numbering for the standard codes; the last three are the project's own.
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
            FT_INSUFFICIENT_RESOURCES,
            FT_INVALID_PARAMETER,
            FT_INVALID_BAUD_RATE,
            FT_DEVICE_NOT_OPENED_FOR_ERASE,
            FT_DEVICE_NOT_OPENED_FOR_WRITE,
            FT_FAILED_TO_WRITE_DEVICE,
            FT_EEPROM_READ_FAILED,
            FT_EEPROM_WRITE_FAILED,
            FT_EEPROM_ERASE_FAILED,
            FT_EEPROM_NOT_PRESENT,
            FT_EEPROM_NOT_PROGRAMMED,
            FT_INVALID_ARGS,
            FT_OTHER_ERROR,
            USER_NOHIT = 100,
            USER_CANCEL,
            NOT_MATCH,
        }

        public class FT_BIT_MODES
        {
            public const byte FT_BIT_MODE_RESET = 0x00;
            public const byte FT_BIT_MODE_MPSSE = 0x02;
        }

        public class FT_PURGE
        {
            public const byte FT_PURGE_RX = 0x01;
            public const byte FT_PURGE_TX = 0x02;
        }

        // The one board shown; FTD2XX_BOARD, when set, is the only description it opens under
        // ("none" shows no board); when not set, it opens under whatever description is asked.
        Board board;
        DateTime heldSince;

        public bool IsOpen { get { return board != null; } }

        public FT_STATUS OpenByDescription(string description)
        {
            string only = Environment.GetEnvironmentVariable("FTD2XX_BOARD");
            if (only != null && only != description)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            board = new Board(description);
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            board = null;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBitMode(byte mask, byte bitMode)
        {
            if (board == null) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            board.Mpsse = (bitMode == FT_BIT_MODES.FT_BIT_MODE_MPSSE);
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBaudRate(uint baudRate)
        {
            return (board == null) ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout)
        {
            return (board == null) ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        public FT_STATUS Purge(uint purgeMask)
        {
            if (board == null) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            board.Held.Clear();
            board.Rx.Clear();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            if (board == null) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            if (dataBuffer == null || numBytesToWrite > dataBuffer.Length)
                return FT_STATUS.FT_INVALID_PARAMETER;
            int held = board.Held.Count;
            board.Take(dataBuffer, numBytesToWrite);
            if (held == 0 && board.Held.Count > 0) heldSince = DateTime.Now;
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            if (board == null) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            Latency();
            while (numBytesRead < numBytesToRead && numBytesRead < dataBuffer.Length && board.Rx.Count > 0)
                dataBuffer[numBytesRead++] = board.Rx.Dequeue();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint rxQueue)
        {
            if (board == null) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            Latency();
            rxQueue = (uint)board.Rx.Count;
            return FT_STATUS.FT_OK;
        }

        // The chip's latency timer (16 ms) sends held bytes on without a "send immediate".
        void Latency()
        {
            if (board.Held.Count > 0 && (DateTime.Now - heldSince).TotalMilliseconds >= 16)
            {
                foreach (byte b in board.Held) board.Rx.Enqueue(b);
                board.Held.Clear();
            }
        }
    }
}
