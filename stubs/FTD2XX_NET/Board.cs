// Part of the FTD2XX_NET stand-in: the one board behind the stand-in FTDI chip (a device, so a
// plain stand-in). It is an idle board with one pulse-generator chip at device number 0 and every
// axis stopped. It reads what the host writes as the FTDI chip's MPSSE engine (SPI when the chip
// select line is an output, else I2C) or, in the reset bit mode, as a UART, and answers what the
// bytes ask for: a register read gives back what was written, a status read a stopped axis, an
// I2C byte an ACK. The chip comes from the product description the board is opened under:
//   "PCD2112" or "FMC": PCD2112 (SPI [0x02 write / 0x03 read | Ds<<4][reg][data, high byte first])
//   "PCL61n5", "PCD46n1", "PCL6045" or "_PPC": the PCL-type chips (SPI [Ds<<6 | kind<<4 | axis
//       bits][code][data, high byte first]; kind 0: write 0x80-0xBF, read the code + 0x40 or a
//       command below 0x80; kind 1 and 3: status; the code's low six bits name the register)
//   anything else: PSPC4 (SPI [axes, 0x0F read, 0x1F status or 0x3F port | Ds<<6][reg][data, low
//       byte first, two bytes an axis]; I2C at address 0x60|Ds<<1 with the same commands)
// An FMC32 board ("FMC") also carries its program ROM, an SPI EEPROM selected by ADBUS5 (write
// enable 0x06, status 0x05, write 0x02 and read 0x03 with a 16-bit address).
// Over the UART (Uart: the bytes written in, the answer out) it is the unit's CPU, answering the
// frames [len][payload][sum even][sum odd]: each command byte is echoed, with what it reads;
// 0xF0 0x41 gives the CPU version, the device mask and the type code (PSPC4 0x40, PCD2112 0xE7,
// PCL61n5 0xn1, PCD46n1 0xn3); a bad checksum is answered 0xFC. It keeps a downloaded flow (0x20/0x21
// rows of four words, 0x22/0x23 data; the 0x24/0x25 settings are taken) and runs it at once
// from the row that 0x30 names to its last row, stopping before a row marked for a break or
// step (10h/20h in the first word's high byte) until 0x39 goes on; 0x38 ends the run. Each
// pulse step (first word 0) moves the counters of its axes (low nibble of word 1) by its first
// register, the pulse count, at its data offset (word 2): the chip's counter register (PSPC4
// SRCUNL 1Ah, PCL61n5 RCUN1 23h, PCD46n1 RCUN 08h, PCD2112 RCUN 2Eh), which a register read then
// gives back, and the PSPC4 counter clear (0x11, code 20h) zeroes it for the axes it names; other
// commands are taken and do nothing (the board is idle). 0x32 tells where the run stands (the
// step at a break, the last step run, no origin check: FFFFh each when none; six FFh once it has
// ended), the ports and the counters.
using System;
using System.Collections.Generic;

namespace FTD2XX_NET
{
    public class Board
    {
        const int PSPC4 = 0, PCD2112 = 1, PCL = 2;
        const byte Stopped = 0x04;      // PSPC4 status: the low three bits read 100b when stopped

        readonly int chip;
        public readonly byte TypeCode;
        readonly int counter;                       // the counter register
        // Register contents of device 0 by axis and register (the code's low six bits).
        readonly Dictionary<int, uint> mem = new Dictionary<int, uint>();

        public bool Mpsse;
        // Bytes the MPSSE engine holds until a "send immediate" (0x87) or its latency timer.
        public readonly List<byte> Held = new List<byte>();
        public readonly Queue<byte> Rx = new Queue<byte>();

        byte pins = 0x18, dir = 0x1B;
        bool selected;                              // SPI select low, or I2C after a start
        readonly List<byte> frame = new List<byte>();   // bytes since the select or the first start
        bool addrNext, addrOk, reading;
        int readIdx;
        readonly byte[] rom;
        readonly List<byte> romFrame = new List<byte>();
        bool romSel, wel;

        // The unit's CPU: the downloaded rows and data, the row the run stands at before a break
        // (-1: not running) and the last row run.
        readonly List<byte> rows = new List<byte>(), data = new List<byte>();
        int runAt = -1, lastRun = -1;

        public Board(string description)
        {
            string d = description ?? "";
            int n = d.IndexOf("PCL61");
            int m = d.IndexOf("PCD46");
            if (d.Contains("FMC")) rom = new byte[65536];
            if (d.Contains("PCD2112") || d.Contains("FMC"))
            {
                chip = PCD2112;
                TypeCode = 0xE7;
                counter = 0x2E;
            }
            else if (n >= 0 || m >= 0 || d.Contains("PCL6045") || d.Contains("_PPC"))
            {
                chip = PCL;
                // The axis count is the digit after the family name: PCL6125 gives 0x21.
                int k = (n >= 0) ? n : m;
                int axes = (k >= 0 && k + 5 < d.Length && char.IsDigit(d[k + 5])) ? d[k + 5] - '0' : 4;
                TypeCode = (byte)((axes << 4) | ((n < 0 && m >= 0) ? 3 : 1));
                counter = (n < 0 && m >= 0) ? 0x08 : 0x23;
            }
            else
            {
                chip = PSPC4;
                TypeCode = 0x40;
                counter = 0x1A;
            }
        }

        uint Get(int axis, int reg)
        {
            uint v;
            mem.TryGetValue((axis << 8) | (reg & 0x3F), out v);
            return v;
        }

        void Set(int axis, int reg, uint v)
        {
            if (chip == PCD2112) v &= 0x0FFFFFFF;  // its registers are 28 bits at most
            mem[(axis << 8) | (reg & 0x3F)] = v;
        }

        // Takes one write from the host.
        public void Take(byte[] d, int n)
        {
            if (!Mpsse)
            {
                foreach (byte b in Uart(d, n)) Rx.Enqueue(b);
                return;
            }
            for (int i = 0; i < n;)
            {
                byte op = d[i++];
                int len = (i + 1 < n) ? d[i] + (d[i + 1] << 8) + 1 : 0;
                switch (op)
                {
                    case 0x80: Pins(d[i], d[i + 1]); i += 2; break;
                    case 0x82: case 0x86: case 0x12: case 0x13: i += 2; break;
                    case 0x10: case 0x11:                           // bytes out
                        for (int k = 0; k < len; k++) Clock(d[i + 2 + k]);
                        i += 2 + len;
                        break;
                    case 0x31: case 0x34: case 0x35:                // bytes out and in
                        int p0 = romSel ? romFrame.Count : frame.Count;
                        for (int k = 0; k < len; k++) Clock(d[i + 2 + k]);
                        for (int k = 0; k < len; k++) Held.Add(romSel ? RomOut(p0 + k) : SpiOut(p0 + k));
                        i += 2 + len;
                        break;
                    case 0x20: case 0x24:                           // bytes in
                        for (int k = 0; k < len; k++) Held.Add(I2cData());
                        i += 2;
                        break;
                    case 0x22: case 0x26:                           // bits in: the ACK bit
                        Held.Add((byte)((selected && addrOk) ? 0x00 : 0x01));
                        i += 1;
                        break;
                    case 0x87:
                        foreach (byte b in Held) Rx.Enqueue(b);
                        Held.Clear();
                        break;
                }
            }
        }

        // Bit 3 is the SPI chip select (low active); bits 0 and 1 are I2C's SCL and SDA.
        void Pins(byte v, byte direction)
        {
            dir = direction;
            if (rom != null && (dir & 0x20) != 0 && ((pins ^ v) & 0x20) != 0)
            {
                if ((v & 0x20) == 0) romFrame.Clear(); else RomEnd();
                romSel = (v & 0x20) == 0;
            }
            if ((dir & 0x08) != 0)
            {
                if ((pins & 0x08) != 0 && (v & 0x08) == 0)
                {
                    selected = true;
                    frame.Clear();
                }
                else if ((pins & 0x08) == 0 && (v & 0x08) != 0)
                {
                    SpiEnd();
                }
            }
            else if ((pins & 1) != 0 && (v & 1) != 0 && ((pins ^ v) & 2) != 0)
            {
                if ((v & 2) == 0)
                {
                    // A start, or a repeated start: an address byte follows.
                    if (!selected) frame.Clear();
                    selected = addrNext = true;
                }
                else
                {
                    I2cStop();
                }
            }
            pins = v;
        }

        void Clock(byte b)
        {
            if (romSel) romFrame.Add(b);
            if (!selected) return;
            frame.Add(b);
            if ((dir & 0x08) == 0 && addrNext)
            {
                addrNext = false;
                addrOk = (b & 0xFE) == 0x60;
                if ((b & 1) != 0)
                {
                    reading = true;
                    readIdx = 0;
                }
            }
        }

        // The byte the chip clocks back at position p of the SPI frame.
        byte SpiOut(int p)
        {
            if (!selected || p < 1) return 0;
            int ctl = frame[0];
            if (chip == PSPC4)
            {
                int c = ctl & 0x3F;
                if ((ctl >> 6) != 0) return 0;
                if (c == 0x1F) return (byte)((p % 2 == 1) ? Stopped : 0);
                if (c == 0x3F || p < 2 || (frame[1] & 0xC0) != 0xC0) return 0;
                return (byte)(Get((p - 2) / 2, frame[1]) >> (8 * ((p - 2) % 2)));
            }
            if (chip == PCD2112)
            {
                if ((ctl >> 4) != 0 || (ctl & 3) != 3 || p < 2) return 0;
                return (byte)(Get(0, frame[1]) >> (8 * (frame.Count - 1 - p)));
            }
            // PCL: a stopped axis has status 0; a register read names one axis.
            if ((ctl >> 4) != 0 || p < 2 || frame[1] < 0xC0) return 0;
            int axis = 0;
            while (axis < 3 && (ctl & (1 << axis)) == 0) axis++;
            return (byte)(Get(axis, frame[1]) >> (8 * (frame.Count - 1 - p)));
        }

        void SpiEnd()
        {
            selected = false;
            if (frame.Count < 3) return;
            int ctl = frame[0];
            if (chip == PSPC4)
            {
                if ((ctl >> 6) != 0 || (frame[1] & 0xC0) != 0x80 || frame.Count < 4) return;
                for (int a = 0; a < 4; a++)
                    if ((ctl & (1 << a)) != 0) Set(a, frame[1], (uint)(frame[2] | (frame[3] << 8)));
            }
            else
            {
                uint v = 0;
                for (int k = 2; k < frame.Count; k++) v = (v << 8) | frame[k];
                if (chip == PCD2112 && ctl == 0x02) Set(0, frame[1], v);
                for (int a = 0; a < 4; a++)
                    if (chip == PCL && (ctl >> 4) == 0 && (ctl & (1 << a)) != 0 && (frame[1] & 0xC0) == 0x80) Set(a, frame[1], v);
            }
        }

        byte RomOut(int p)
        {
            if (romFrame[0] == 0x05) return (byte)((p >= 1 && wel) ? 0x02 : 0);   // never busy
            if (romFrame[0] == 0x03 && p >= 3) return rom[((romFrame[1] << 8) + romFrame[2] + p - 3) & 0xFFFF];
            return 0;
        }

        void RomEnd()
        {
            if (romFrame.Count == 0) return;
            if (romFrame[0] == 0x06) wel = true;
            if (romFrame[0] == 0x02 && wel)
            {
                for (int k = 3; k < romFrame.Count; k++) rom[((romFrame[1] << 8) + romFrame[2] + k - 3) & 0xFFFF] = romFrame[k];
                wel = false;
            }
        }

        // frame: [address][command][register...], then [read address] after a repeated start.
        byte I2cData()
        {
            if (!selected || !addrOk || !reading || frame.Count < 2) return 0xFF;
            int k = readIdx++;
            if (frame[1] == 0x0F) return (byte)((k % 2 == 0) ? Stopped : 0);
            if (frame[1] == 0x1F && frame.Count > 2) return (byte)(Get(k / 2, frame[2]) >> (8 * (k % 2)));
            return 0;
        }

        void I2cStop()
        {
            // A register write: [address][0x10 | axes][register][low][high].
            if (addrOk && !reading && frame.Count >= 5 && (frame[1] & 0xF0) == 0x10)
            {
                for (int a = 0; a < 4; a++)
                    if ((frame[1] & (1 << a)) != 0) Set(a, frame[2], (uint)(frame[3] | (frame[4] << 8)));
            }
            selected = reading = false;
        }

        // The UART unit: takes one frame written to it and gives back its answer.
        public byte[] Uart(byte[] d, int n)
        {
            int len = d[0] + 1;
            byte sumE = 0, sumO = 0;
            for (int i = 0; i < len - 2 && i < n; i++)
            {
                if (i % 2 == 0) sumE += d[i]; else sumO += d[i];
            }
            List<byte> r = new List<byte> { 0 };
            if (len < 3 || len > n || d[len - 2] != sumE || d[len - 1] != sumO)
            {
                r.Add(0xFC);            // resend
            }
            else
            {
                int w = (chip == PSPC4) ? 2 : 4;
                for (int i = 1; i < len - 2;)
                {
                    byte c = d[i++];
                    r.Add(c);
                    if (c == 0xF0)                          // CPU version, and with 0x41 the type
                    {
                        r.Add(0x01); r.Add(0x00);
                        if (d[i] == 0x41) { i++; r.Add(0x01); r.Add(TypeCode); }
                    }
                    else if (c == 0x01 || c == 0x03)        // status or port, every axis
                    {
                        i++;
                        for (int a = 0; a < 4; a++)
                        {
                            r.Add((byte)(c == 0x01 ? Stopped : 0));
                            if (c == 0x01) r.Add(0);
                        }
                    }
                    else if (c == 0x02)                     // register read
                    {
                        int reg = d[i + 1];
                        bool mine = (d[i] >> 6) == 0;
                        i += 2;
                        for (int a = 0; a < 4; a++)
                            for (int k = 0; k < w; k++) r.Add(mine ? (byte)(Get(a, reg) >> (8 * k)) : (byte)0);
                    }
                    else if (c == 0x11)                     // command: only the PSPC4 counter clear acts
                    {
                        if (chip == PSPC4 && d[i + 1] == 0x20)
                        {
                            for (int a = 0; a < 4; a++)
                                if ((d[i] >> 6) == 0 && (d[i] & (1 << a)) != 0) Set(a, counter, 0);
                        }
                        i += 2;
                    }
                    else if (c >= 0x20 && c <= 0x25)        // a part of the flow: the rest of the frame
                    {
                        if (c < 0x24)
                        {
                            List<byte> to = (c < 0x22) ? rows : data;
                            if (c == 0x20 || c == 0x22) to.Clear();
                            for (; i < len - 2; i++) to.Add(d[i]);
                        }
                        i = len - 2;
                    }
                    else if (c == 0x30)                     // start at a row
                    {
                        lastRun = -1;
                        Run(d[i] | (d[i + 1] << 8), false);
                        i += 2;
                    }
                    else if (c == 0x39)                     // go on after a break
                    {
                        if (runAt >= 0) Run(runAt, true);
                    }
                    else if (c == 0x38)                     // stop
                    {
                        runAt = -1;
                    }
                    else if (c == 0x32)                     // where the run stands
                    {
                        int axes = (chip == PSPC4) ? 4 : TypeCode >> 4;
                        foreach (int v in new[] { runAt, lastRun, -1 })
                        {
                            r.Add((byte)((runAt < 0 || v < 0) ? 0xFF : v >> 8));
                            r.Add((byte)((runAt < 0 || v < 0) ? 0xFF : v));
                        }
                        r.Add((byte)((runAt < 0) ? 0 : 1));
                        r.AddRange(new byte[4]);            // no wait
                        r.AddRange(new byte[axes]);         // ports, as 0x03 reads them
                        for (int a = 0; a < axes; a++)
                            for (int k = 0; k < w; k++) r.Add((byte)(Get(a, counter) >> (8 * k)));
                    }
                    else if (c == 0x12)                     // register write, low byte first
                    {
                        uint v = 0;
                        for (int k = w - 1; k >= 0; k--) v = (v << 8) | d[i + 2 + k];
                        for (int a = 0; a < 4; a++)
                            if ((d[i] >> 6) == 0 && (d[i] & (1 << a)) != 0) Set(a, d[i + 1], v);
                        i += 2 + w;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            r[0] = (byte)(r.Count + 1);
            sumE = sumO = 0;
            for (int i = 0; i < r.Count; i++)
            {
                if (i % 2 == 0) sumE += r[i]; else sumO += r[i];
            }
            r.Add(sumE);
            r.Add(sumO);
            return r.ToArray();
        }

        // Runs the held rows from row at to the last, at once; a row marked for a break or a
        // step stops the run before it, unless the run goes on from that row.
        void Run(int at, bool goOn)
        {
            runAt = -1;
            for (int row = at; row * 8 + 8 <= rows.Count; row++)
            {
                int w0 = Word16(rows, row * 8);
                if ((w0 >> 8) != 0xFF && (w0 & 0x3000) != 0 && !(goOn && row == at))
                {
                    runAt = row;
                    return;
                }
                if ((w0 & 0x0FFF) == 0) Pulses(Word16(rows, row * 8 + 2) & 0x0F, Word16(rows, row * 8 + 4));
                lastRun = row;
            }
        }

        // A pulse step's data: for each axis (low bit first) its registers, the pulse count
        // first in the chip's register width, low byte first; the axes share the step's bytes.
        void Pulses(int axes, int at)
        {
            int w = (chip == PSPC4) ? 2 : 4, n = 0, end = data.Count;
            for (int a = 0; a < 4; a++) if ((axes & (1 << a)) != 0) n++;
            for (int row = 0; row * 8 + 8 <= rows.Count; row++)
            {
                int off = Word16(rows, row * 8 + 4);
                if ((Word16(rows, row * 8) & 0x0FFF) == 0 && off > at && off < end) end = off;
            }
            for (int a = 0; a < 4 && n > 0; a++)
            {
                if ((axes & (1 << a)) == 0) continue;
                if (at + w > data.Count) return;
                uint v = 0;
                for (int k = w - 1; k >= 0; k--) v = (v << 8) | data[at + k];
                Set(a, counter, Get(a, counter) + ((w == 2) ? (uint)(short)v : v));
                at += (end - at) / n--;
            }
        }

        static int Word16(List<byte> b, int p)
        {
            return b[p] | (b[p + 1] << 8);
        }
    }
}
