using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;

namespace Doozy.Tests
{
    public class SlowDataTests
    {
        /// <summary>
        /// The slow data of count frames as a radio sends it: the sync at each seq 0, then the
        /// text blocks and the GPS blocks over and over, scrambled, 3 bytes a frame.
        /// </summary>
        private static List<byte[]> Frames(string text, string gps, int count)
        {
            var blocks = new List<byte>();
            for (int i = 0; i < 4; i++)
                blocks.AddRange(new[] { (byte)(0x40 + i) }.Concat(Encoding.ASCII.GetBytes(text.PadRight(20).Substring(i * 5, 5))));
            var g = Encoding.ASCII.GetBytes(gps);
            for (int i = 0; i < g.Length; i += 5)
                blocks.AddRange(new[] { (byte)(0x30 + Math.Min(5, g.Length - i)) }.Concat(g.Skip(i).Take(5)).Concat(Enumerable.Repeat((byte)0x66, 5)).Take(6));
            var frames = new List<byte[]>();
            int at = 0;
            for (int seq = 0; seq < count; seq++)
            {
                if (seq % 21 == 0)
                    frames.Add(new byte[] { 0x55, 0x2D, 0x16 });
                else
                {
                    frames.Add(new[] { 0x70, 0x4F, 0x93 }.Select((x, i) => (byte)(blocks[(at + i) % blocks.Count] ^ x)).ToArray());
                    at += 3;
                }
            }
            return frames;
        }

        [Fact]
        public void NetworkSlowData_GivesTextAndPosition_FromTheFirstSync()
        {
            var texts = new List<string>();
            EventHandler handler = (sender, e) => texts.Add(DSTARSlowData.StatusTextSlowData + "|" + DSTARSlowData.StatusTextSlowDataGPS);
            DSTARSlowData.StatusTextChangedSlowData += handler;
            DSTARSlowData.StatusTextChangedSlowDataGPS += handler;

            DSTARSlowData.slowDavid(new byte[3], true);
            foreach (var frame in Frames("Hello mid", "$$CRCA016,PA0ABC-9>API51,DSTAR*:!5212.34N/00512.34E>\r", 63).Skip(8))
                DSTARSlowData.slowDavid(frame, true);
            Assert.Equal("Hello mid", DSTARSlowData.StatusTextSlowData);
            Assert.Equal("52.20567, 5.20567", DSTARSlowData.StatusTextSlowDataGPS);
            Assert.Equal(new[] { "52.20567", "5.20567" }, new[] { information.lat, information.lon });

            DSTARSlowData.slowDavid(new byte[3], true);
            foreach (var frame in Frames("Next", "$GPGGA,123519,4807.038,S,01131.000,W,1,08,0.9,545.4,M,46.9,M,,*47\r\n", 42))
                DSTARSlowData.slowDavid(frame, true);
            DSTARSlowData.StatusTextChangedSlowData -= handler;
            DSTARSlowData.StatusTextChangedSlowDataGPS -= handler;
            Assert.Equal("-48.1173, -11.51667", DSTARSlowData.StatusTextSlowDataGPS);
            Assert.DoesNotContain(texts, t => !t.StartsWith("Hello mid|") && !t.StartsWith("Next|"));
        }

        [Fact]
        public void RadioPosition_GoesToAprsIs_AsAGatewayPacket()
        {
            using (var server = StandIn.Stub("aprsis.py", "--port 14581"))
            {
                information.myCall = "PA0ABC";
                information.myDSTARmodule = "B";
                APRSClient.connect("127.0.0.1", 14581);
                Assert.NotNull(server.WaitFor("login PA0ABC verified"));
                Assert.Contains("vers Doozy", server.WaitFor("vers"));

                DSTARSlowData.slowDavid(new byte[3], false);
                string gps = "$$CRCFFFF,PA0ABC-9>API51,DSTAR*:!5200.00N/00500.00E>\r"
                    + "$$CRC0226,PA0ABC-9>API51,qAR,PA1XYZ-B:!5212.34N/00512.34E>\r"
                    + "$$CRCA016,PA0ABC-9>API51,DSTAR*:!5212.34N/00512.34E>\r";
                foreach (var frame in Frames("", gps, 105))
                    DSTARSlowData.slowDavid(frame, false);
                Assert.Equal("packet PA0ABC-9>API51,DSTAR*,qAR,PA0ABC-B:!5212.34N/00512.34E>", server.WaitFor("packet"));
                APRSClient.close();
                Assert.NotNull(server.WaitFor("close"));
            }
        }
    }
}
