using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Xunit;

namespace Doozy.Tests
{
    /// <summary>
    /// The program's serial port on one end of a pty pair, the test playing the radio on the other.
    /// </summary>
    public sealed class SerialTests : IDisposable
    {
        private static int run = 0;
        private readonly StandIn pty;
        private readonly SerialPort radio;
        private readonly List<byte> heard = new List<byte>();

        public SerialTests()
        {
            string name = "/tmp/doozyS" + ++run + "-";
            pty = StandIn.PtyPair(name);
            radio = new SerialPort(name + "1", 38400);
            radio.Open();
            information.terminalSerial = name + "0";
            Assert.True(SerialTerminal.openSerial());
            ICOMQueus.start();
            RXTXTimer2.startTimer();
        }

        public void Dispose()
        {
            SerialTerminal.closeSerial();
            radio.Close();
            pty.Dispose();
        }

        private void Send(params byte[] bytes)
        {
            radio.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Whether the bytes have come from the program within ms.
        /// </summary>
        private bool Heard(byte[] frame, int ms)
        {
            return StandIn.Until(() =>
            {
                while (radio.BytesToRead > 0)
                    heard.Add((byte)radio.ReadByte());
                return Enumerable.Range(0, Math.Max(0, heard.Count - frame.Length + 1)).Any(i => heard.Skip(i).Take(frame.Length).SequenceEqual(frame));
            }, ms);
        }

        [Fact]
        public void Frames_AreFoundAcrossReadsAndGarbage_AndTheLinkFollowsThePings()
        {
            Assert.Equal(SerialTerminal.RADIOSTATUS.CONNECTING, SerialTerminal.StatusTextStatusENUM);
            Assert.True(Heard(new byte[] { 0x02, 0x02, 0xFF }, 2000));
            Send(0x03, 0x03);
            Thread.Sleep(50);
            Send(0x00, 0xFF);
            Assert.True(StandIn.Until(() => SerialTerminal.StatusTextStatusENUM == SerialTerminal.RADIOSTATUS.CONNECTED));

            Send(0x55, 0x07, 0x04, 0x23, 0x01, 0x00, 0xFF);
            Assert.True(StandIn.Until(() => SerialTerminal.queueFull));
            Send(0xFF, 0x04, 0x23, 0x00, 0x00, 0xFF);
            Assert.True(StandIn.Until(() => !SerialTerminal.queueFull));

            Send(new byte[] { 0x07, 0x16, 16, 0x12, 0, 1 }.Concat(new byte[9]).Concat(new byte[] { 0x16, 0x29, 0xF5, 0xFF }).ToArray());
            Assert.True(StandIn.Until(() => RXTXTimer2.StatusRXTX == information.QSOSTATUS.TX), "TX");

            // The radio stops answering: after 3 s without a ping reply the link is sought again.
            Assert.True(StandIn.Until(() => SerialTerminal.StatusTextStatusENUM == SerialTerminal.RADIOSTATUS.CONNECTING, 6000));
            SerialTerminal.closeSerial();
            Assert.Equal(SerialTerminal.RADIOSTATUS.DISCONNECTED, SerialTerminal.StatusTextStatusENUM);
        }

        [Fact]
        public void Queue_KeepsOrder_AndHoldsWhileTheRadioIsFull()
        {
            Send(0x04, 0x23, 0x01, 0x00, 0xFF);
            Assert.True(StandIn.Until(() => SerialTerminal.queueFull));
            for (byte i = 1; i <= 3; i++)
                ICOMQueus.addQueue(new byte[] { 0x03, 0x99, i, 0xFF });
            Assert.False(Heard(new byte[] { 0x03, 0x99, 1, 0xFF }, 500));

            Send(0x04, 0x23, 0x00, 0x00, 0xFF);
            Assert.True(Heard(new byte[] { 0x03, 0x99, 1, 0xFF, 0x03, 0x99, 2, 0xFF, 0x03, 0x99, 3, 0xFF }, 2000));
        }

        /// <summary>
        /// A stream to the radio longer than the 256 of byte 2's counter keeps its 21-frame cycle.
        /// </summary>
        [Fact]
        public void VoiceToTheRadio_KeepsTheFrameCycle_PastTheByteCounter()
        {
            for (int i = 0; i < 300; i++)
                SerialTerminal.createICOMVoicetoTerminal(new byte[12]);
            SerialTerminal.createICOMVoiceEndtoTerminal();
            var seqs = new List<int>();
            Assert.True(StandIn.Until(() =>
            {
                while (radio.BytesToRead > 0)
                    heard.Add((byte)radio.ReadByte());
                seqs.Clear();
                for (int i = 0; i + 16 < heard.Count; i++)
                    if (heard[i] == 16 && heard[i + 1] == 0x22 && heard[i + 16] == 0xFF)
                        seqs.Add(heard[i + 3]);
                return seqs.Count == 301;
            }));
            Assert.Equal(Enumerable.Range(seqs[0], 301).Select(i => i % 21 | (i == seqs[0] + 300 ? 0x40 : 0)), seqs);
        }

        [Fact]
        public void RxTxStatus_RaisesOneEventPerChange_ThenIdle()
        {
            Assert.True(StandIn.Until(() => RXTXTimer2.StatusRXTX == information.QSOSTATUS.IDLE));
            var seen = new List<information.QSOSTATUS>();
            EventHandler handler = (sender, e) => seen.Add(RXTXTimer2.StatusRXTX);
            RXTXTimer2.StatusRXTXChanged += handler;
            for (int i = 0; i < 5; i++)
                RXTXTimer2.TX();
            for (int i = 0; i < 5; i++)
                RXTXTimer2.RX();
            Assert.True(StandIn.Until(() => seen.Count == 3));
            Thread.Sleep(300);
            RXTXTimer2.StatusRXTXChanged -= handler;
            Assert.Equal(new[] { information.QSOSTATUS.TX, information.QSOSTATUS.RX, information.QSOSTATUS.IDLE }, seen.ToArray());
        }
    }
}
