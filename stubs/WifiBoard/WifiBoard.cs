// Stand-in for the PSPC4 Wi-Fi board that MP_Builder's accessPulseGenelator_PSPC4_Wifi drives over
// UDP (a device, so a plain stand-in). It listens on 127.0.0.1:49152 and answers each datagram
// [length high][length low][command, data...] with [0][n][command, answer...], n being the
// answer's length less one. The board behind it is the USB stand-in's idle board (FTD2XX_NET's
// Board, a PSPC4 on its UART): status 01h, register read 02h, port 03h, command 11h, register
// write 12h and version F0h go to it. The Wi-Fi link's own frames: FFh claims the board (granted
// to the first client until it releases it with FEh; another client is answered FEh), 20h-23h
// download a flow, 30h starts it, 38h stops and 39h restarts it, and 32h asks for its state. A
// downloaded flow runs to its end at once, so 32h always answers that no flow runs.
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
                    if (d.Length < 3) continue;
                    byte c = d[2];
                    List<byte> r = new List<byte> { c };
                    if (c == 0xFF)
                    {
                        if (owner == null || owner.Equals(from)) owner = from;
                        else r[0] = 0xFE;
                    }
                    else if (c == 0xFE)
                    {
                        owner = null;
                    }
                    else if (c == 0x32)
                    {
                        // No flow position (now and next FFFFh, the check point FFFFh), no break,
                        // no wait time, the four ports and the four counters.
                        r.AddRange(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0 });
                        r.AddRange(new byte[4 + 4 + 8]);
                    }
                    else if (!((c >= 0x20 && c <= 0x23) || c == 0x30 || c == 0x38 || c == 0x39))
                    {
                        r = Uart(board, d);
                    }
                    byte[] a = new byte[r.Count + 2];
                    a[1] = (byte)(r.Count - 1);
                    r.CopyTo(a, 2);
                    udp.Send(a, a.Length, from);
                }
            }
        }

        // The frame's commands, sent to the board as its UART frame [len][commands][sum even][sum
        // odd]; its answer without the length and the sums.
        static List<byte> Uart(FTD2XX_NET.Board board, byte[] d)
        {
            byte[] f = new byte[d.Length + 1];
            f[0] = (byte)(d.Length);
            Array.Copy(d, 2, f, 1, d.Length - 2);
            for (int i = 0; i < f.Length - 2; i++) f[f.Length - 2 + (i % 2)] += f[i];
            board.Take(f, f.Length);
            List<byte> r = new List<byte>(board.Rx);
            board.Rx.Clear();
            return r.GetRange(1, r.Count - 3);
        }
    }
}
