using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Doozy
{
    /// <summary>
    /// Link to a DCS reflector (DCS, XLX and JPN) over UDP port 30051: link request, the
    /// reflector's polls answered, voice both ways, unlink.
    /// </summary>
    static class DCSConnection
    {
        private const int port = 30051;
        private const int linkTries = 5;
        private const int lostAfterMs = 30000;

        private static UdpClient udp = null;
        private static IPEndPoint reflector = null;
        private static System.Timers.Timer timer = null;
        private static string target = "";
        private static volatile bool linked = false;
        private static int tries = 0;
        private static DateTime lastHeard;

        private static ushort txStream = 0;
        private static int txCounter = 0;
        private static int rxStream = -1;
        private static bool rxEnded = false;

        public static string StatusTextDCS { get; private set; } = "";

        public static event EventHandler StatusTextChangedDCS;

        private static void ChangeStatusTextDCS(string text)
        {
            StatusTextDCS = text;
            var handler = StatusTextChangedDCS;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        public static string StatusCallDCS { get; private set; } = "";

        public static event EventHandler StatusCallChangedDCS;

        private static void ChangeStatusCallDCS(string call)
        {
            StatusCallDCS = call;
            var handler = StatusCallChangedDCS;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// target is the reflector name padded to six, a space and the module ("DCS001 C"); host
        /// a name or address. The request is repeated each second until the reflector answers.
        /// </summary>
        public static void link(string target, string host)
        {
            unlink();
            DCSConnection.target = target;
            information.reflectorName = target;
            try
            {
                reflector = new IPEndPoint(Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork), port);
            }
            catch (Exception)
            {
                ChangeStatusTextDCS("Host not found: " + target);
                return;
            }
            udp = new UdpClient(0);
            new Thread(receiveLoop) { IsBackground = true, Name = "DCS" }.Start(udp);
            tries = 0;
            ChangeStatusTextDCS("Linking to " + target);
            send(linkRequest(target[target.Length - 1]));
            timer = new System.Timers.Timer(1000);
            timer.Elapsed += onTimer;
            timer.Enabled = true;
        }

        public static void unlink()
        {
            // The socket is taken from the receive loop first, so the reflector's answer is
            // not read as a refusal.
            var client = close();
            if (client == null)
                return;
            try
            {
                byte[] packet = linkRequest(' ').Take(19).ToArray();
                client.Send(packet, packet.Length, reflector);
            }
            catch (Exception)
            {
            }
            client.Close();
            ChangeStatusTextDCS("Unlinked");
        }

        /// <summary>
        /// Ends the link and hands back its socket, which the receive loop no longer reads.
        /// </summary>
        private static UdpClient close()
        {
            var client = udp;
            udp = null;
            linked = false;
            if (timer != null)
                timer.Stop();
            timer = null;
            return client;
        }

        private static void onTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!linked && ++tries >= linkTries)
            {
                close()?.Close();
                ChangeStatusTextDCS("No answer from " + target);
            }
            else if (!linked)
                send(linkRequest(target[target.Length - 1]));
            else if ((DateTime.Now - lastHeard).TotalMilliseconds > lostAfterMs)
            {
                close()?.Close();
                ChangeStatusTextDCS("Link lost to " + target);
            }
        }

        /// <summary>
        /// 519 bytes: own call, own module, wanted module (' ' unlinks), 0, reflector call, then
        /// an info text. The first 19 bytes are the unlink packet.
        /// </summary>
        private static byte[] linkRequest(char module)
        {
            byte[] packet = new byte[519];
            ascii(information.myCall.Trim().PadRight(8), packet, 0);
            packet[8] = (byte)information.myDSTARmodule[0];
            packet[9] = (byte)module;
            ascii(target.Substring(0, target.Length - 1).Trim().PadRight(8), packet, 11);
            ascii("Doozy " + information.doozyVersion, packet, 19);
            return packet;
        }

        private static void ascii(string text, byte[] packet, int offset)
        {
            Encoding.ASCII.GetBytes(text, 0, text.Length, packet, offset);
        }

        private static void send(byte[] packet)
        {
            try
            {
                udp.Send(packet, packet.Length, reflector);
            }
            catch (Exception)
            {
            }
        }

        private static void receiveLoop(object state)
        {
            var client = (UdpClient)state;
            while (client == udp)
            {
                byte[] data;
                try
                {
                    IPEndPoint from = null;
                    data = client.Receive(ref from);
                }
                catch (Exception)
                {
                    continue;
                }
                if (client == udp)
                    process(data);
            }
        }

        private static void process(byte[] data)
        {
            lastHeard = DateTime.Now;
            string text = Encoding.ASCII.GetString(data);
            if (data.Length == 14 && text.Substring(10, 3) == "ACK" && !linked)
            {
                linked = true;
                ChangeStatusTextDCS("Linked to " + target);
            }
            else if (data.Length == 14 && text.Substring(10, 3) == "NAK" && !linked)
            {
                close()?.Close();
                ChangeStatusTextDCS("Refused by " + target);
            }
            else if (data.Length == 22)
            {
                // poll: answer with own call and module, 0, reflector and module
                byte[] reply = new byte[17];
                ascii(information.myCall.Trim().PadRight(7).Substring(0, 7) + information.myDSTARmodule, reply, 0);
                ascii(target.PadRight(8).Substring(0, 8), reply, 9);
                send(reply);
            }
            else if (data.Length == 100 && text.StartsWith("0001") && linked && text.Substring(7, 8) == target.PadRight(8).Substring(0, 8))
                receiveVoice(data);
        }

        /// <summary>
        /// A new stream id starts a transmission to the radio, its last frame ends it.
        /// </summary>
        private static void receiveVoice(byte[] data)
        {
            int stream = data[43] | data[44] << 8;
            if (stream != rxStream)
            {
                rxStream = stream;
                rxEnded = false;
                DSTARhandler.headerToRadio(data, 7);
                ChangeStatusCallDCS(information.hisCall);
            }
            if (rxEnded)
                return;
            if ((data[45] & 0x40) != 0)
            {
                rxEnded = true;
                DSTARhandler.endToRadio();
            }
            else
                DSTARhandler.voiceToRadio(data, 46);
        }

        /// <summary>
        /// DCS has no header packet: a new stream id and counter start the stream.
        /// </summary>
        public static void startStream(ushort streamId)
        {
            txStream = streamId;
            txCounter = 0;
        }

        /// <summary>
        /// One 100-byte packet per frame, with the header fields of DSTARhandler.dstarHeaderBytes
        /// in each; nothing while unlinked.
        /// </summary>
        public static void sendVoice(byte[] ambe, byte seq, bool end)
        {
            if (!linked)
                return;
            byte[] packet = new byte[100];
            ascii("0001", packet, 0);
            Buffer.BlockCopy(DSTARhandler.dstarHeaderBytes, 0, packet, 7, 36);
            packet[43] = (byte)txStream;
            packet[44] = (byte)(txStream >> 8);
            packet[45] = (byte)(end ? seq | 0x40 : seq);
            Buffer.BlockCopy(ambe, 0, packet, 46, 12);
            packet[58] = (byte)txCounter;
            packet[59] = (byte)(txCounter >> 8);
            packet[60] = (byte)(txCounter >> 16);
            packet[61] = 0x01;
            packet[63] = 0x21;
            txCounter++;
            send(packet);
        }
    }
}
