using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Doozy
{
    /// <summary>
    /// Connection to an APRS-IS server: logs in as the own call and passes on the radio's own
    /// D-PRS positions the way a gateway does.
    /// </summary>
    static class APRSClient
    {
        private static readonly object locker = new object();
        private static TcpClient client = null;
        private static StreamWriter writer = null;

        /// <summary>
        /// Connects and logs in on a thread of its own; a host that can't be reached ends there
        /// quietly.
        /// </summary>
        public static void connect(string host, int port)
        {
            close();
            var tcp = new TcpClient();
            lock (locker)
                client = tcp;
            new Thread(() => run(tcp, host, port)) { IsBackground = true, Name = "APRS" }.Start();
        }

        private static void run(TcpClient tcp, string host, int port)
        {
            try
            {
                tcp.Connect(host, port);
                var stream = tcp.GetStream();
                var w = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                w.WriteLine("user " + information.myCall + " pass " + passcode(information.myCall) + " vers Doozy " + information.doozyVersion);
                lock (locker)
                {
                    if (client == tcp)
                        writer = w;
                }
                var reader = new StreamReader(stream, Encoding.ASCII);
                // The server's greeting, login answer and keepalives are read and dropped.
                while (reader.ReadLine() != null)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        public static void close()
        {
            lock (locker)
            {
                if (client != null)
                    client.Close();
                client = null;
                writer = null;
            }
        }

        /// <summary>
        /// A D-PRS line ("$$CRCxxxx," and a TNC2 packet, without its CR) whose CRC fits goes out
        /// with ",qAR,CALL-MODULE" put before the first ':'. A packet already marked with q is
        /// dropped.
        /// </summary>
        public static void send(string line)
        {
            ushort sum;
            if (line.Length < 11 || !ushort.TryParse(line.Substring(5, 4), System.Globalization.NumberStyles.HexNumber, null, out sum))
                return;
            string packet = line.Substring(10);
            int colon = packet.IndexOf(':');
            if (crc(packet + "\r") != sum || colon < 0 || packet.Substring(0, colon).Contains("q"))
                return;
            packet = packet.Insert(colon, ",qAR," + information.myCall + "-" + information.myDSTARmodule);
            lock (locker)
            {
                try
                {
                    if (writer != null)
                        writer.WriteLine(packet);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// CRC-16/X-25 (the D-STAR header CRC) of the text's bytes.
        /// </summary>
        private static ushort crc(string text)
        {
            int sum = 0xFFFF;
            foreach (byte b in Encoding.ASCII.GetBytes(text))
            {
                sum ^= b;
                for (int i = 0; i < 8; i++)
                    sum = (sum & 1) != 0 ? (sum >> 1) ^ 0x8408 : sum >> 1;
            }
            return (ushort)(~sum & 0xFFFF);
        }

        /// <summary>
        /// The APRS-IS passcode of the call, its SSID left out.
        /// </summary>
        private static int passcode(string call)
        {
            int hash = 0x73E2;
            string c = call.Split('-')[0].ToUpper();
            for (int i = 0; i < c.Length; i++)
                hash ^= i % 2 == 0 ? c[i] << 8 : c[i];
            return hash & 0x7FFF;
        }
    }
}
