/*
 * Keeps one DPlus link to a reflector and moves D-STAR voice over it, all in static state shared
 * by the caller's thread, a receive thread and a one-second timer. link resolves the host, starts
 * a receive thread on a fresh socket and sends the connect packet. The reflector echoes connect,
 * process answers with a login, and OKRW sets linked, while BUSY or silence ends the attempt. Once
 * linked, the timer sends keepalives and drops the link after 30 s without any packet. Incoming
 * DSVT headers and frames go to DSTARhandler, and outgoing streams take sendHeader and then
 * sendVoice, which share txStream through dsvt.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Doozy
{
    /// <summary>
    /// Link to a reflector over DPlus (REF and XRF), UDP port 20001: connect, login, keepalives
    /// each second, voice both ways, disconnect.
    /// </summary>
    static class DPLUSConnection
    {
        private const int port = 20001;
        private const int linkTries = 5;
        private const int lostAfterMs = 30000;

        /// <summary>
        /// Incoming packets are compared with connect and disconnect byte for byte, so an echoed
        /// connect starts the login and a received disconnect ends the link.
        /// </summary>
        private static readonly byte[] connect = { 0x05, 0x00, 0x18, 0x00, 0x01 };
        private static readonly byte[] disconnect = { 0x05, 0x00, 0x18, 0x00, 0x00 };
        private static readonly byte[] keepalive = { 0x03, 0x60, 0x00 };

        private static UdpClient udp = null;
        private static IPEndPoint reflector = null;
        private static System.Timers.Timer timer = null;
        private static string target = "";
        /// <summary>
        /// Written by the receive thread and the timer thread, and read by the senders.
        /// </summary>
        private static volatile bool linked = false;
        private static int tries = 0;
        /// <summary>
        /// Set for every packet processed, keepalive answers included, and checked by onTimer
        /// against lostAfterMs.
        /// </summary>
        private static DateTime lastHeard;

        private static ushort txStream = 0;
        /// <summary>
        /// Starts at -1, so the first header's 16-bit stream id never matches it.
        /// </summary>
        private static int rxStream = -1;
        private static bool rxEnded = false;

        public static string StatusTextDPLUS { get; private set; } = "";

        public static event EventHandler StatusTextChangedDPLUS;

        private static void ChangeStatusTextDPLUS(string text)
        {
            StatusTextDPLUS = text;
            var handler = StatusTextChangedDPLUS;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The login carries no module: target ("REF001 C") goes into RPT2 of each header sent,
        /// and streams are taken from the reflector when RPT1 or RPT2 names it.
        /// </summary>
        public static void link(string target, string host)
        {
            unlink();
            DPLUSConnection.target = target;
            information.reflectorName = target;
            try
            {
                // Only an IPv4 address is used; First throws when there is none, and the catch
                // treats that like a failed lookup.
                reflector = new IPEndPoint(Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork), port);
            }
            catch (Exception)
            {
                ChangeStatusTextDPLUS("Host not found: " + target);
                return;
            }
            udp = new UdpClient(0);
            // The thread is handed this socket and stops once udp no longer refers to it.
            new Thread(receiveLoop) { IsBackground = true, Name = "DPLUS" }.Start(udp);
            tries = 0;
            ChangeStatusTextDPLUS("Linking to " + target);
            send(connect);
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
                byte[] packet = disconnect;
                client.Send(packet, packet.Length, reflector);
            }
            catch (Exception)
            {
            }
            client.Close();
            ChangeStatusTextDPLUS("Unlinked");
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
            // Counting: one connect at link, resends on ticks 1 to 4, and on tick 5 tries reaches
            // 5 and the attempt ends, so about five seconds and five connects.
            if (!linked && ++tries >= linkTries)
            {
                // close returns null if another path has already ended the link, so the socket is
                // closed once.
                close()?.Close();
                ChangeStatusTextDPLUS("No answer from " + target);
            }
            else if (!linked)
                send(connect);
            else if ((DateTime.Now - lastHeard).TotalMilliseconds > lostAfterMs)
            {
                close()?.Close();
                ChangeStatusTextDPLUS("Link lost to " + target);
            }
            else
                send(keepalive);
        }

        private static void send(byte[] packet)
        {
            try
            {
                // After close, udp is null and the exception is caught, so a send from a late
                // timer tick does nothing.
                udp.Send(packet, packet.Length, reflector);
            }
            catch (Exception)
            {
            }
        }

        private static void receiveLoop(object state)
        {
            var client = (UdpClient)state;
            // Closing the socket makes Receive throw; continue then rechecks the condition, so the
            // loop leaves once the link is gone or replaced.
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
                // A packet that arrives after the link ended or was replaced is dropped here.
                if (client == udp)
                    process(data);
            }
        }

        private static void process(byte[] data)
        {
            lastHeard = DateTime.Now;
            string text = Encoding.ASCII.GetString(data);
            if (data.SequenceEqual(connect) && !linked)
            {
                // login: 1C C0 04 00, the own call NUL padded to 16, DV019999
                byte[] login = new byte[28];
                Buffer.BlockCopy(new byte[] { 0x1C, 0xC0, 0x04, 0x00 }, 0, login, 0, 4);
                // The call fills bytes 4 onward and the zeros left in the new array make the NUL
                // padding up to byte 19.
                string call = information.myCall.Trim();
                Encoding.ASCII.GetBytes(call, 0, call.Length, login, 4);
                Encoding.ASCII.GetBytes("DV019999", 0, 8, login, 20);
                send(login);
            }
            else if (data.Length == 8 && text.Substring(4) == "OKRW" && !linked)
            {
                // Only after OKRW are keepalives sent and voice passed in either direction.
                linked = true;
                ChangeStatusTextDPLUS("Linked to " + target);
            }
            else if (data.Length == 8 && text.Substring(4) == "BUSY" && !linked)
            {
                close()?.Close();
                ChangeStatusTextDPLUS("Refused by " + target);
            }
            else if (data.SequenceEqual(disconnect))
            {
                // Accepted at any time, so the reflector can also end a link that is up.
                close()?.Close();
                ChangeStatusTextDPLUS("Unlinked");
            }
            else if (data.Length >= 29 && text.Substring(2, 4) == "DSVT" && linked)
                receiveVoice(data, text);
        }

        /// <summary>
        /// A 58-byte header naming the linked reflector and module in RPT2 or RPT1 starts a
        /// transmission to the radio; its 29-byte frames follow and the 32-byte last one ends it.
        /// </summary>
        private static void receiveVoice(byte[] data, string text)
        {
            // The stream id is little-endian in bytes 14 and 15 of every DSVT packet.
            int stream = data[14] | data[15] << 8;
            // "REF001 C" is exactly 8 characters; shorter names are padded to match the
            // 8-character fields.
            string linkedName = target.PadRight(8).Substring(0, 8);
            if (data.Length == 58 && data[6] == 0x10)
            {
                // A repeated header of the current stream is ignored, as is one whose fields at 20
                // and 28 both differ from the linked name.
                if (stream == rxStream || (text.Substring(20, 8) != linkedName && text.Substring(28, 8) != linkedName))
                    return;
                rxStream = stream;
                rxEnded = false;
                DSTARhandler.headerToRadio(data, 20);
            }
            else if (stream == rxStream && !rxEnded && (data[16] & 0x40) != 0)
            {
                // Bit 0x40 of the sequence byte marks the last frame; rxEnded then blocks any
                // later frame of that stream.
                rxEnded = true;
                DSTARhandler.endToRadio();
            }
            else if (stream == rxStream && !rxEnded && data.Length == 29)
                DSTARhandler.voiceToRadio(data, 17);
        }

        /// <summary>
        /// The 58-byte header that opens a stream; nothing while unlinked.
        /// </summary>
        public static void sendHeader(byte[] header, ushort streamId)
        {
            // Kept even while unlinked, so frames sent afterwards still carry this stream id.
            txStream = streamId;
            if (!linked)
                return;
            byte[] packet = dsvt(58, 0x10);
            packet[16] = 0x80;
            // The 36 header bytes go to bytes 20 to 55; the last two bytes stay zero.
            Buffer.BlockCopy(header, 0, packet, 20, 36);
            send(packet);
        }

        /// <summary>
        /// A 29-byte frame, or the 32-byte last frame with the end pattern; nothing while unlinked.
        /// </summary>
        public static void sendVoice(byte[] ambe, byte seq, bool end)
        {
            if (!linked)
                return;
            // The last frame holds 9 AMBE bytes at 17 to 25 followed by the 6-byte end pattern at
            // 26 to 31; with seq 5 and end set, byte 16 becomes 0x45.
            byte[] packet = dsvt(end ? 32 : 29, 0x20);
            packet[16] = (byte)(end ? seq | 0x40 : seq);
            Buffer.BlockCopy(ambe, 0, packet, 17, end ? 9 : 12);
            if (end)
                Buffer.BlockCopy(new byte[] { 0x55, 0x55, 0x55, 0x55, 0xC8, 0x7A }, 0, packet, 26, 6);
            send(packet);
        }

        private static byte[] dsvt(int length, byte type)
        {
            byte[] packet = new byte[length];
            // Byte 0 is the packet's own length (58, 29 or 32); the stream id is stored low byte
            // first, so 0x1234 becomes 0x34, 0x12.
            packet[0] = (byte)length;
            packet[1] = 0x80;
            Encoding.ASCII.GetBytes("DSVT", 0, 4, packet, 2);
            packet[6] = type;
            packet[10] = 0x20;
            packet[12] = 0x02;
            packet[13] = 0x01;
            packet[14] = (byte)txStream;
            packet[15] = (byte)(txStream >> 8);
            return packet;
        }
    }
}
