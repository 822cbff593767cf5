// Stand-in for FTDI's managed D2XX driver wrapper (FTD2XX_NET.dll) and the USB board behind it.
// The real wrapper and a board can't be had here: this plain stand-in shows one board that
// opens, takes every write and answers reads with an idle board's bytes, so that the
// project's own code paths run. Only the members the project calls are here.
using System;
using System.Collections.Generic;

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

        // Bytes the board has sent back and the host has not read yet.
        readonly Queue<byte> rx = new Queue<byte>();

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            if (dataBuffer == null || numBytesToWrite > dataBuffer.Length)
                return FT_STATUS.FT_INVALID_PARAMETER;
            // An idle board answers each byte it takes with a zero byte.
            for (int i = 0; i < numBytesToWrite; i++)
                rx.Enqueue(0);
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            while (numBytesRead < numBytesToRead && numBytesRead < dataBuffer.Length && rx.Count > 0)
                dataBuffer[numBytesRead++] = rx.Dequeue();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint rxQueue)
        {
            rxQueue = (uint)rx.Count;
            return FT_STATUS.FT_OK;
        }
    }
}
