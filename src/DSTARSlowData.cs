using System;
using System.Globalization;
using System.Text;

namespace Doozy
{
    /// <summary>
    /// Decodes the 3 slow-data bytes of each voice frame: the 20-character text message and the
    /// GPS lines. Frames from the network (to the radio) and from the radio are kept apart.
    /// </summary>
    static class DSTARSlowData
    {
        private static readonly bool[] synced = new bool[2];
        private static readonly byte[][] half = new byte[2][];
        private static readonly char[][] text = { new char[20], new char[20] };
        private static readonly int[] textParts = new int[2];
        private static readonly StringBuilder[] gps = { new StringBuilder(), new StringBuilder() };

        public static string StatusTextSlowData { get; private set; } = "";

        public static event EventHandler StatusTextChangedSlowData;

        private static void ChangeStatusTextSlowData(string text)
        {
            StatusTextSlowData = text;
            var handler = StatusTextChangedSlowData;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        public static string StatusTextSlowDataGPS { get; private set; } = "";

        public static event EventHandler StatusTextChangedSlowDataGPS;

        private static void ChangeStatusTextSlowDataGPS(string text)
        {
            StatusTextSlowDataGPS = text;
            var handler = StatusTextChangedSlowDataGPS;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The sync 55 2D 16 starts a superframe; the frames after it are descrambled and joined
        /// in pairs into 6-byte blocks (a mini-header and 5 data bytes). Three zero bytes end a
        /// stream: a new one waits for its sync.
        /// </summary>
        public static void slowDavid(byte[] b, bool fromNetwork)
        {
            int d = fromNetwork ? 1 : 0;
            if (b[0] == 0x55 && b[1] == 0x2D && b[2] == 0x16)
            {
                synced[d] = true;
                half[d] = null;
                return;
            }
            if (b[0] == 0 && b[1] == 0 && b[2] == 0)
            {
                synced[d] = false;
                textParts[d] = 0;
                gps[d].Clear();
                return;
            }
            if (!synced[d])
                return;
            byte[] plain = { (byte)(b[0] ^ 0x70), (byte)(b[1] ^ 0x4F), (byte)(b[2] ^ 0x93) };
            if (half[d] == null)
            {
                half[d] = plain;
                return;
            }
            byte[] block = { half[d][0], half[d][1], half[d][2], plain[0], plain[1], plain[2] };
            half[d] = null;

            if ((block[0] & 0xF0) == 0x40 && (block[0] & 0x0F) < 4)
            {
                int part = block[0] & 0x0F;
                for (int i = 0; i < 5; i++)
                    text[d][part * 5 + i] = (char)block[1 + i];
                textParts[d] |= 1 << part;
                if (textParts[d] == 0x0F)
                {
                    textParts[d] = 0;
                    if (fromNetwork)
                        ChangeStatusTextSlowData(new string(text[d]).Trim());
                }
            }
            else if ((block[0] & 0xF0) == 0x30)
            {
                for (int i = 0; i < Math.Min(block[0] & 0x0F, 5); i++)
                {
                    char c = (char)block[1 + i];
                    if (c != '\r' && c != '\n')
                        gps[d].Append(c);
                    else if (gps[d].Length > 0)
                    {
                        gpsLine(gps[d].ToString(), fromNetwork);
                        gps[d].Clear();
                    }
                }
            }
        }

        /// <summary>
        /// A D-PRS line from the radio goes to APRS-IS. A D-PRS or NMEA line from the network sets
        /// the caller's position and shows it.
        /// </summary>
        private static void gpsLine(string line, bool fromNetwork)
        {
            if (!fromNetwork)
            {
                if (line.StartsWith("$$CRC"))
                    APRSClient.send(line);
                return;
            }
            string[] f = line.Split(',');
            string lat = null, lon = null;
            int colon = line.IndexOf(':');
            if (line.StartsWith("$$CRC") && colon > 0 && colon + 1 < line.Length)
            {
                // !ddmm.mmN/dddmm.mmE..., or with a 7-character time stamp after / or @
                string payload = line.Substring(colon + 1);
                int at = "!=".IndexOf(payload[0]) >= 0 ? 1 : "/@".IndexOf(payload[0]) >= 0 ? 8 : -1;
                if (at > 0 && payload.Length >= at + 18)
                {
                    lat = degrees(payload.Substring(at, 7), payload[at + 7]);
                    lon = degrees(payload.Substring(at + 9, 8), payload[at + 17]);
                }
            }
            else if (f[0].EndsWith("GGA") && f.Length > 5)
            {
                lat = degrees(f[2], f[3].Length > 0 ? f[3][0] : ' ');
                lon = degrees(f[4], f[5].Length > 0 ? f[5][0] : ' ');
            }
            else if (f[0].EndsWith("RMC") && f.Length > 6 && f[2] == "A")
            {
                lat = degrees(f[3], f[4].Length > 0 ? f[4][0] : ' ');
                lon = degrees(f[5], f[6].Length > 0 ? f[6][0] : ' ');
            }
            if (lat == null || lon == null)
                return;
            information.lat = lat;
            information.lon = lon;
            ChangeStatusTextSlowDataGPS(lat + ", " + lon);
        }

        /// <summary>
        /// ddmm.mm (or dddmm.mm) and N, S, E or W to decimal degrees, or null.
        /// </summary>
        private static string degrees(string value, char hemisphere)
        {
            double v;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) || "NSEW".IndexOf(hemisphere) < 0)
                return null;
            double deg = Math.Floor(v / 100) + (v % 100) / 60;
            if (hemisphere == 'S' || hemisphere == 'W')
                deg = -deg;
            return deg.ToString("0.#####", CultureInfo.InvariantCulture);
        }
    }
}
