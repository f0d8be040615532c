using System;
using System.Text;

namespace Doozy
{
    /// <summary>
    /// Hands the radio's transmission to the linked reflector, one stream per session.
    /// </summary>
    static class DSTARhandler
    {
        /// <summary>
        /// The radio's header as SerialTerminal rewrote it: RPT2, RPT1, UR, MY, MY2 and 3 more
        /// bytes, the layout the radio also takes back in createICOMheadertoTerminal.
        /// </summary>
        public static byte[] dstarHeaderBytes = new byte[39];

        private static ushort sessionId = (ushort)new Random().Next(1, 0xFFFF);
        private static bool headerSent = false;

        private static readonly byte[] silence = { 0x9E, 0x8D, 0x32, 0x88, 0x26, 0x1A, 0x3F, 0x61, 0xE8 };

        /// <summary>
        /// ambe holds 9 voice and 3 slow-data bytes; end marks the last frame. The header goes
        /// first in each session, through the connection that m_dstarmodes names.
        /// </summary>
        public static void receiveAMBEfromTerminal(byte[] ambe, bool end, byte seq)
        {
            if (information.m_dstarmodes == information.DSTARMODES.DCS)
            {
                if (!headerSent)
                    DCSConnection.startStream(sessionId);
                DCSConnection.sendVoice(ambe, seq, end);
            }
            else
            {
                if (!headerSent)
                    DPLUSConnection.sendHeader(dstarHeaderBytes, sessionId);
                DPLUSConnection.sendVoice(ambe, seq, end);
            }
            headerSent = true;
        }

        /// <summary>
        /// A new stream from the reflector: the caller is taken from its header fields (RPT2,
        /// RPT1, UR, MY, MY2 from offset), then the header goes to the radio in the layout of
        /// dstarHeaderBytes.
        /// </summary>
        public static void headerToRadio(byte[] packet, int offset)
        {
            information.hisCall = Encoding.ASCII.GetString(packet, offset + 24, 8).Trim();
            information.hisCallsmall = Encoding.ASCII.GetString(packet, offset + 32, 4).Trim();
            byte[] header = new byte[39];
            Buffer.BlockCopy(packet, offset, header, 0, 36);
            SerialTerminal.createICOMheadertoTerminal(header);
        }

        /// <summary>
        /// The 9 voice and 3 slow-data bytes from offset, for the radio.
        /// </summary>
        public static void voiceToRadio(byte[] packet, int offset)
        {
            byte[] voice = new byte[12];
            Buffer.BlockCopy(packet, offset, voice, 0, 12);
            SerialTerminal.createICOMVoicetoTerminal(voice);
        }

        /// <summary>
        /// The end of a stream from the reflector. Three zero slow-data bytes end it for the
        /// slow-data decoder, as they do from the radio.
        /// </summary>
        public static void endToRadio()
        {
            DSTARSlowData.slowDavid(new byte[3], true);
            SerialTerminal.createICOMVoiceEndtoTerminal();
        }

        public static void increment_session_id()
        {
            sessionId++;
            if (sessionId == 0)
                sessionId++;
            headerSent = false;
        }

        /// <summary>
        /// Answers the end of the radio's transmission with a short one from the linked reflector
        /// to the own call, so the radio beeps: a header, two silence frames and the end frame.
        /// It goes straight into the queue, so the window keeps showing the transmission.
        /// </summary>
        public static void beepBack()
        {
            byte[] header = new byte[42];
            header[0] = 41;
            header[1] = 0x20;
            Buffer.BlockCopy(dstarHeaderBytes, 0, header, 2, 39);
            Buffer.BlockCopy(dstarHeaderBytes, 24, header, 18, 8);
            Encoding.ASCII.GetBytes(information.reflectorName.PadRight(8).Substring(0, 8) + "    ", 0, 12, header, 26);
            header[41] = 0xFF;
            ICOMQueus.addQueue(header);

            for (byte i = 0; i < 3; i++)
            {
                byte[] frame = new byte[17];
                frame[0] = 16;
                frame[1] = 0x22;
                frame[2] = i;
                frame[3] = i;
                if (i < 2)
                {
                    Buffer.BlockCopy(silence, 0, frame, 4, 9);
                    Buffer.BlockCopy(i == 0 ? new byte[] { 0x55, 0x2D, 0x16 } : new byte[] { 0x16, 0x29, 0xF5 }, 0, frame, 13, 3);
                }
                else
                    frame[3] |= 0x40;
                frame[16] = 0xFF;
                ICOMQueus.addQueue(frame);
            }
        }
    }
}
