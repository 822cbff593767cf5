// Stand-in for the PSPC4 Wi-Fi board that MP_Builder's accessPulseGenelator_PSPC4_Wifi drives over
// UDP (a device, so a plain stand-in). It listens on 127.0.0.1:49152 and answers each datagram
// [length high][length low][command, data...] with [length high][length low][command,
// answer...], the length being the answer's less one (a frame of no command, [FFh][FFh], gets an
// empty answer, [FFh][FFh]). FFh claims the board (granted to the first client until it releases
// it with FEh; another client is answered FEh). Every other frame goes to the board behind it,
// the USB stand-in's idle board (FTD2XX_NET's Board, a PSPC4 on its UART), as that unit's
// frames. The flow's parts come in the Wi-Fi class's layout (22h the settings, 23h the on and
// off commands, 20h all the rows, 21h the data from a two-byte index, high byte first) and go on
// as the unit's (24h, 25h, 20h then 21h, 22h then 23h; at most 248 bytes a frame). So the board
// keeps a downloaded flow and runs it to its end at once (30h), and 32h tells where the run stands.
// Usage: mono WifiBoard.exe [seconds to run, default until stopped]
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace WifiBoard
{
    static class Program
    {
        static void Main(string[] args)
        {
            DateTime end = (args.Length > 0) ? DateTime.Now.AddSeconds(double.Parse(args[0])) : DateTime.MaxValue;
            FTD2XX_NET.Board board = new FTD2XX_NET.Board("PSPC4_Wifi");
            IPEndPoint owner = null;
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 49152)))
            {
                Console.WriteLine("Wi-Fi board stand-in on 127.0.0.1:49152");
                while (DateTime.Now < end)
                {
                    if (udp.Available == 0)
                    {
                        Thread.Sleep(1);
                        continue;
                    }
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] d = udp.Receive(ref from);
                    if (d.Length < 2) continue;
                    byte c = (d.Length > 2) ? d[2] : (byte)0;
                    List<byte> r = new List<byte> { c };
                    if (d.Length == 2)
                    {
                        r.Clear();
                    }
                    else if (c == 0xFF)
                    {
                        if (owner == null || owner.Equals(from)) owner = from;
                        else r[0] = 0xFE;
                    }
                    else if (c == 0xFE)
                    {
                        owner = null;
                    }
                    else
                    {
                        r = Uart(board, d);
                    }
                    byte[] a = new byte[r.Count + 2];
                    a[0] = (byte)((r.Count - 1) >> 8);
                    a[1] = (byte)(r.Count - 1);
                    r.CopyTo(a, 2);
                    udp.Send(a, a.Length, from);
                }
            }
        }

        // The frame's commands, sent to the board as its UART frames; the answer to the last one
        // without the length and the sums, the frame's own command first.
        static List<byte> Uart(FTD2XX_NET.Board board, byte[] d)
        {
            byte c = d[2];
            if (c < 0x20 || c > 0x23) return Frame(board, new List<byte>(d).GetRange(2, d.Length - 2));
            int at = 3, code = c + 2;
            if (c == 0x20)
            {
                code = 0x20;
            }
            else if (c == 0x21)
            {
                at = 5;
                code = (d[3] == 0 && d[4] == 0) ? 0x22 : 0x23;
            }
            List<byte> r = null;
            for (int p = at; p == at || p < d.Length; p += 248)
            {
                List<byte> f = new List<byte> { (byte)code };
                for (int k = p; k < d.Length && k < p + 248; k++) f.Add(d[k]);
                r = Frame(board, f);
                if (code == 0x20 || code == 0x22) code++;
            }
            r[0] = c;
            return r;
        }

        // One UART frame [len][commands][sum even][sum odd] to the board; its answer without the
        // length and the sums.
        static List<byte> Frame(FTD2XX_NET.Board board, List<byte> commands)
        {
            byte[] f = new byte[commands.Count + 3];
            f[0] = (byte)(commands.Count + 2);
            commands.CopyTo(f, 1);
            for (int i = 0; i < f.Length - 2; i++) f[f.Length - 2 + (i % 2)] += f[i];
            List<byte> r = new List<byte>(board.Uart(f, f.Length));
            return r.GetRange(1, r.Count - 3);
        }
    }
}
