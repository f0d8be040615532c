/*
 * Runs a serial link to a radio terminal at 38400 baud. Incoming bytes arrive through the
 * DataReceived event on Windows, or through a polling thread on other platforms. Each byte goes to
 * four separate framers, and each framer hands a complete ping, header, voice or status frame to
 * processFromSerial, which updates shared state in information and DSTARhandler. Outgoing header
 * and voice frames are built here and put on ICOMQueus, while pings and resets are written
 * straight to the port. A one-second timer pings the terminal when the link is idle, and drops
 * back to CONNECTING with a reset when the link has gone silent.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;


namespace Doozy
{
    /// <summary>
    /// Every member is static, so the process has a single terminal link and one shared set of
    /// framer buffers.
    /// </summary>
    class SerialTerminal
    {
        /// <summary>
        /// Set by openSerial and cleared by closeSerial; while it is false the watchdog does
        /// nothing and the polling loop exits.
        /// </summary>
        static bool running = false;

        private const int ser3_in_buf_lenM = 30;
        private static byte[] serial3_bufferM = new byte[ser3_in_buf_lenM + 1];
        private static int serial3_buffer_input_pointerM = 0;
        /// <summary>
        /// Watchdog timer, replaced on each openSerial and dropped by closeSerial.
        /// </summary>
        private static System.Timers.Timer aTimer = null;
        /// <summary>
        /// Counts voice frames queued since the last end frame; its value fills bytes 2 and 3 of
        /// each outgoing voice frame.
        /// </summary>
        private static int longCounter = 0;
        /// <summary>
        /// Follows byte 2 of the last status frame: true when it was 1, false for any other value.
        /// </summary>
        public static bool queueFull = false;
        private static Int64 lastStream = 0;

        /// <summary>
        /// Each pointer is the next write index in its framer's buffer. It drops back to 0 whenever
        /// the buffer's first byte is not that frame's start byte, so a framer waits at index 0
        /// until a start byte arrives.
        /// </summary>
        static int pointerHeader = 0;
        static int pointerPing = 0;
        static int pointerVoice = 0;
        static int pointerStatus = 0;
        /// <summary>
        /// Byte 2 of the previous status frame; starting at 0x99, the first status frame counts as
        /// a repeat only if its byte 2 is 0x99.
        /// </summary>
        static byte lastStatus = 0x99;

        /// <summary>
        /// Number of status frames in a row whose byte 2 matched the frame before; any change
        /// resets it to 0.
        /// </summary>
        static int hangCounter = 0;

        /// <summary>
        /// Milliseconds of the last frame processed from the terminal or queued toward it; the
        /// watchdog reads it to decide whether to ping.
        /// </summary>
        private static Int64 busyTime = 0;
        /// <summary>
        /// Milliseconds of the last sign of life: a ping reply, or a watchdog tick that found the
        /// link busy.
        /// </summary>
        private static Int64 lastPing = 0;

        /// <summary>
        /// The pointers wrap after indexes 4, 5, 45 and 17, so only the first 5, 6, 46 and 18 bytes
        /// of these buffers are ever written.
        /// </summary>
        static byte[] outputBufferping = new byte[10];
        static byte[] outputBufferHeader = new byte[100];
        static byte[] outputBufferVoice = new byte[1024];
        static byte[] outputBufferStatus = new byte[50];


        /// <summary>
        /// DISCONNECTED after closeSerial, CONNECTING after openSerial or a watchdog timeout,
        /// CONNECTED after a ping reply.
        /// </summary>
        public enum RADIOSTATUS
        {
            DISCONNECTED,
            CONNECTING,
            CONNECTED
        };


        /// <summary>
        /// Null until the first openSerial and again after closeSerial.
        /// </summary>
        private static SerialPort serialPort1;
        /// <summary>
        /// Background thread, so it does not keep the process alive on exit.
        /// </summary>
        private static System.Threading.Thread reader = null;

        /// <summary>
        /// Written from the serial and timer threads as well as by callers; StatusTextStatusENUM
        /// carries the same state for event subscribers.
        /// </summary>
        public static RADIOSTATUS m_radiostatus = RADIOSTATUS.DISCONNECTED;




        public static RADIOSTATUS StatusTextStatusENUM { get; private set; }

        public static event EventHandler StatusTextChangedStatusENUM;

        /// <summary>
        /// The sender is null because the class is static. The handler is copied to a local so an
        /// unsubscribe between the check and the call cannot leave it null. Callers include the
        /// timer and serial threads, so subscribers may run off the UI thread.
        /// </summary>
        private static void ChangeStatusTextStatus(RADIOSTATUS text)
        {
            StatusTextStatusENUM = text;
            var handler = StatusTextChangedStatusENUM;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }




        public static bool openSerial()
        {
            try
            {


                // The first call creates the port. A reused port is closed first, because
                // SerialPort refuses a new PortName while it is open.
                if (serialPort1 == null)
                    serialPort1 = new SerialPort(information.terminalSerial);
                else
                    serialPort1.Close();

                serialPort1.PortName = information.terminalSerial;
                // Line settings are 8 data bits, no parity, one stop bit and no flow control.
                serialPort1.BaudRate = 38400;
                serialPort1.DataBits = 8;
                serialPort1.Parity = Parity.None;
                serialPort1.StopBits = StopBits.One;
                serialPort1.Handshake = Handshake.None;
                serialPort1.RtsEnable = false;
                serialPort1.ReadTimeout = 5000;
                serialPort1.WriteBufferSize = 2048;
                serialPort1.Open();
                running = true;
                // The SerialPort is reused when closeSerial was not called, so the handler is
                // taken off before it is added, and a polling loop that still runs is kept
                // instead of starting a second one.
                // Mono never raises DataReceived, so elsewhere the polling loop reads instead.
                if (utils.RunningPlatform() == Platform.Windows)
                {
                    serialPort1.DataReceived -= new SerialDataReceivedEventHandler(port_DataReceived);
                    serialPort1.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived);
                }
                else if (reader == null || !reader.IsAlive)
                {
                    reader = new System.Threading.Thread(dataReceived) { IsBackground = true };
                    reader.Start();
                }
                running = true;


                // A new timer is created on every call. An earlier one that closeSerial did not
                // stop is stopped first.
                if (aTimer != null)
                    aTimer.Stop();
                aTimer = new System.Timers.Timer();
                aTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
                aTimer.Interval = 1000;
                aTimer.Enabled = true; 


                // The state stays CONNECTING until the first ping reply; before that the terminal
                // gets 254 bytes of 0xFF and one ping.
                m_radiostatus = RADIOSTATUS.CONNECTING;
                ChangeStatusTextStatus(RADIOSTATUS.CONNECTING);
                resetTerminal();
                writeSerial(new byte[] { 0x02, 0x02, 0xFF });


            }
            catch (Exception e)
            {
                // Any failure while opening, such as a missing or busy port, is shown in a message
                // box and reported as false.
                MessageBox.Show("Error in Serial : " + e.Message);
                return false;

            }

            return true;
        }

        /// <summary>
        /// Reads every byte now buffered and feeds each one, in order, to all four framers. Each
        /// framer keeps its own buffer and pointer and decides alone whether the byte belongs to
        /// its frame.
        /// </summary>
        private static void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {


            if (serialPort1.IsOpen)
            {

                int siz = serialPort1.BytesToRead;

                if (siz > 0)
                {
                    byte[] bytesReceived = new byte[siz];
                    serialPort1.Read(bytesReceived, 0, siz);

                    foreach (byte oneByte in bytesReceived)
                    {
                        ping(oneByte);
                        header(oneByte);
                        voice(oneByte);
                        status(oneByte);
                    }
                }
            }


        }

        /// <summary>
        /// Ping request 02 02 FF. In every frame here the first byte is the frame length minus one
        /// and the last byte is 0xFF.
        /// </summary>
        private static void sendPing()
        {
            writeSerial(new byte[] { 0x02, 0x02, 0xFF });
        }


        /// <summary>
        /// Watchdog, run once a second. Times are in milliseconds (Ticks / TicksPerMillisecond).
        /// Pings go out only when nothing has been sent or received for over 300 ms. Otherwise the
        /// link counts as alive.
        /// </summary>
        private static void OnTimedEvent(object sender, System.Timers.ElapsedEventArgs e)
        {


            if (running == true)
            {
                // Example: with busyTime 200 ms ago the link counts as busy and lastPing is
                // refreshed; with busyTime 500 ms ago a ping goes out and only the reply refreshes
                // lastPing.
                if ((DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) - busyTime > 300)
                    sendPing();
                else
                    lastPing = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

                // When lastPing has gone more than 3000 ms without a refresh, the link drops to
                // CONNECTING and the terminal is reset. This repeats on each later idle tick until
                // a ping reply arrives.
                if ((DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) - lastPing > 3000)
                {
                    m_radiostatus = RADIOSTATUS.CONNECTING;
                    ChangeStatusTextStatus(RADIOSTATUS.CONNECTING);
                    resetTerminal();
                }
            }
        }

        /// <summary>
        /// Writes 127 two-byte blocks of 0xFF, 254 bytes in all, straight to the port without going
        /// through ICOMQueus.
        /// </summary>
        private static void resetTerminal()
        {

            for (int x = 0; x < 127; x++)
            {
                writeSerial(new byte[] { 0xff, 0xff });
            }
        }



        /// <summary>
        /// running is cleared first so the watchdog and polling loop stop acting. Because the port
        /// is set to null, the next openSerial builds a new SerialPort.
        /// </summary>
        public static void closeSerial()
        {
            running = false;

            if (aTimer != null)
            {
                aTimer.Stop();
                aTimer.Enabled = false;
                aTimer = null;
            }

            if (serialPort1 != null)
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.Close();
                }
            }

            serialPort1 = null;
            ChangeStatusTextStatus(RADIOSTATUS.DISCONNECTED);
            m_radiostatus = RADIOSTATUS.DISCONNECTED;


        }


        /// <summary>
        /// Handles one complete frame, dispatching on byte 1, the frame type. Every frame marks the
        /// link busy for the watchdog, whatever its type; unknown types do nothing more.
        /// </summary>
        private static void processFromSerial(byte[] comBuffer)
        {
            busyTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            switch (comBuffer[1])
            {
                case 0x03: // ping
                    // The event fires only on the change into CONNECTED, not on every reply.
                    if (m_radiostatus != RADIOSTATUS.CONNECTED)
                    {
                        ChangeStatusTextStatus(RADIOSTATUS.CONNECTED);
                    }

                    m_radiostatus = RADIOSTATUS.CONNECTED;
                    lastPing = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

                    break;


                // Rewrites the received header in place. Bytes 5-12 take the first 8 characters of
                // information.reflectorName, which must be at least 8 long. Bytes 13-19 take the
                // first 7 characters of myCall padded with spaces, byte 20 the first character of
                // myDSTARmodule, and bytes 21-28 the fixed CQCQCQ field.
                case 0x10: // header
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            comBuffer[5 + i] = (byte)information.reflectorName[i];
                        }


                        for (int i = 0; i < 7; i++)
                        {
                            comBuffer[13 + i] = (byte)information.myCall.Trim().PadRight(8)[i];
                        }

                        String urcall = "CQCQCQ  ";
                        for (int i = 0; i < 8; i++)
                        {
                            comBuffer[21 + i] = (byte)urcall[i];
                        }

                        // Bytes 29-36 are replaced by myCall only when their first two bytes are
                        // spaces.
                        if (comBuffer[29] == 0x20 && comBuffer[30] == 0x20)
                        {
                            for (int i = 0; i < 8; i++)
                            {
                                comBuffer[29 + i] = (byte)information.myCall.Trim().PadRight(8)[i];
                            }
                        }

                        // Only an all-space suffix in bytes 37-40 is replaced.
                        if (comBuffer[37] == 0x20 && comBuffer[38] == 0x20 && comBuffer[39] == 0x20 && comBuffer[40] == 0x20)
                        {
                            comBuffer[37] = 0x44; // D
                            comBuffer[38] = 0x5A; // Z
                            comBuffer[39] = 0x59; // Y
                            comBuffer[40] = 0x20;// ' '
                        }

                        comBuffer[20] = (byte)information.myDSTARmodule[0];


                        // decode the header as well 
                        byte[] ubuff = new byte[8];
                        byte[] rsuffixB = new byte[4];

                        Buffer.BlockCopy(comBuffer, 29, ubuff, 0, 8);
                        Buffer.BlockCopy(comBuffer, 37, rsuffixB, 0, 4);

                        // Read after the defaults above, so a blank field comes back as myCall or
                        // DZY, trimmed of spaces.
                        information.myCallFromICOM = System.Text.Encoding.ASCII.GetString(ubuff).Trim();

                        information.mySmallCallFromICOM = System.Text.Encoding.ASCII.GetString(rsuffixB).Trim();

                        // Bytes 5-43 become the stored header, which the hang check in the status
                        // case can resend.
                        Buffer.BlockCopy(comBuffer, 5, DSTARhandler.dstarHeaderBytes, 0, 39);



                    }

                    break;

                // Bytes 4-15 are the 12-byte payload and byte 3 travels with it; payload bytes
                // 9-11 go to DSTARSlowData first.
                case 0x12: // voice
                    RXTXTimer2.TX();

                    byte[] ambe = new byte[12];
                    Buffer.BlockCopy(comBuffer, 4, ambe, 0, 12);
                    byte[] b = new byte[3];

                    Buffer.BlockCopy(ambe, 9, b, 0, 3);

                    DSTARSlowData.slowDavid(b, false);

                    // Three zero bytes at payload 9-11 mark the last frame: it is passed on
                    // flagged as final, then the session id is advanced and beepBack runs.
                    if (ambe[9] == 0 && ambe[10] == 0 && ambe[11] == 0)
                    {

                        // Setting lastStatus to a value other than 0 or 1 keeps the next status
                        // frame from counting as a repeat toward the hang check.
                        lastStatus = 0x99;



                        DSTARhandler.receiveAMBEfromTerminal(ambe, true, comBuffer[3]);




                        DSTARhandler.increment_session_id();
                        DSTARhandler.beepBack();
                    }
                    else
                    {
                        DSTARhandler.receiveAMBEfromTerminal(ambe, false, comBuffer[3]);

                    }







                    break;

                // Byte 2 equal to 1 sets queueFull. Hang check example: a frame that differs from
                // the last sets hangCounter to 0, and the fifth identical frame after it brings
                // the counter to 5. From then on, every identical frame whose byte 3 is 1 resends
                // the stored header and a ping.
                case 0x23: // Mode command
                    if (comBuffer[2] == 1)
                        queueFull = true;
                    else
                        queueFull = false;

                    if (lastStatus == comBuffer[2])
                    {
                        hangCounter++;
                        if ((comBuffer[3] & 0xff) == 0x01 && hangCounter > 4)
                        {

                            createICOMheadertoTerminal(DSTARhandler.dstarHeaderBytes);
                            sendPing();
                        }
                    }
                    else
                        hangCounter = 0;
                    lastStatus = comBuffer[2];




                    break;
            }



        }


        /// <summary>
        /// Polling read loop that does the same framing as port_DataReceived. openSerial starts it
        /// when not on Windows, in place of the event handler, because both share the framer
        /// state.
        /// </summary>
        private static void dataReceived()
        {


            while (running)
            {


                if (serialPort1.IsOpen)
                {
                    // Read errors are swallowed and the next pass tries again, so the loop ends
                    // only when running goes false.
                    try
                    {
                        int siz = serialPort1.BytesToRead;

                        if (siz > 0)
                        {
                            byte[] bytesReceived = new byte[siz];
                            serialPort1.Read(bytesReceived, 0, siz);

                            foreach (byte oneByte in bytesReceived)
                            {
                                ping(oneByte);
                                header(oneByte);
                                voice(oneByte);
                                status(oneByte);
                            }
                        }
                        else
                        {
                            // A 1 ms sleep when nothing is waiting keeps the loop from spinning.
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }




        /// <summary>
        /// Builds status frames 04 23 xx xx FF. A byte at index 0 other than 0x04 is overwritten by
        /// the next byte, so the framer slides forward one byte at a time. Once 5 bytes are in, the
        /// frame is passed on only if byte 1 is 0x23 and byte 4 is 0xFF. Otherwise the next byte
        /// lands at index 5, the pointer wraps, and the byte after that is taken as a new start.
        /// </summary>
        private static void status(byte one)
        {
            outputBufferStatus[pointerStatus] = one;

            pointerStatus++;
            if (pointerStatus > (5))
            {
                pointerStatus = 0;
            }


            if ((outputBufferStatus[0] & 0xff) != 0x04)
                pointerStatus = 0;

            if ((outputBufferStatus[0] & 0xff) == 0xff)
                pointerStatus = 0;


            if (pointerStatus >= 5 && (outputBufferStatus[0] & 0xff) == 0x04 && (outputBufferStatus[1] & 0xff) == 0x23 && (outputBufferStatus[4] & 0xff) == 0xff)
            {

                byte[] tempBytes = new byte[pointerStatus];

                Buffer.BlockCopy(outputBufferStatus, 0, tempBytes, 0, pointerStatus);

                processFromSerial(tempBytes);


                pointerStatus = 0;
                outputBufferStatus[0] = 0;
            }
        }

        /// <summary>
        /// Same scheme for the 4-byte ping reply 03 03 xx FF; bytes 1 and 3 are checked, byte 2 is
        /// not.
        /// </summary>
        private static void ping(byte one)
        {
            outputBufferping[pointerPing] = one;

            pointerPing++;
            if (pointerPing > (4))
            {
                pointerPing = 0;
            }


            if ((outputBufferping[0] & 0xff) != 0x03)
                pointerPing = 0;

            if ((outputBufferping[0] & 0xff) == 0xff)
                pointerPing = 0;


            if (pointerPing >= 4 && (outputBufferping[0] & 0xff) == 0x03 && (outputBufferping[1] & 0xff) == 0x03 && (outputBufferping[3] & 0xff) == 0xff)
            {

                byte[] tempBytes = new byte[pointerPing];

                Buffer.BlockCopy(outputBufferping, 0, tempBytes, 0, pointerPing);

                processFromSerial(tempBytes);


                pointerPing = 0;
                outputBufferping[0] = 0;
            }
        }




        /// <summary>
        /// Same scheme for the 45-byte header frame: start byte 44, type 16 at byte 1 and 0xFF at
        /// byte 44.
        /// </summary>
        private static void header(byte one)
        {
            outputBufferHeader[pointerHeader] = one;

            pointerHeader++;
            if (pointerHeader > (45))
            {
                pointerHeader = 0;
            }


            if (outputBufferHeader[0] != 44)
                pointerHeader = 0;





            if (pointerHeader >= 45 && (outputBufferHeader[0] & 0xff) == 44 && (outputBufferHeader[1] & 0xff) == 16 && (outputBufferHeader[44] & 0xff) == 255)
            {
                byte[] tempBytes = new byte[pointerHeader];

                Buffer.BlockCopy(outputBufferHeader, 0, tempBytes, 0, pointerHeader);
                processFromSerial(tempBytes);
                pointerHeader = 0;
                outputBufferHeader[0] = 0;
            }
        }

        /// <summary>
        /// Same scheme for the 17-byte voice frame: start byte 16, type 18 at byte 1 and 0xFF at
        /// byte 16.
        /// </summary>
        private static void voice(byte one)
        {
            outputBufferVoice[pointerVoice] = one;


            pointerVoice++;
            if (pointerVoice > (17))
            {
                pointerVoice = 0;
            }


            if (outputBufferVoice[0] != 16)
                pointerVoice = 0;


            if (pointerVoice >= 17 && (outputBufferVoice[0] & 0xff) == 16 && (outputBufferVoice[1] & 0xff) == 18 && (outputBufferVoice[16] & 0xff) == 255)
            {
                byte[] tempBytes = new byte[pointerVoice];

                Buffer.BlockCopy(outputBufferVoice, 0, tempBytes, 0, pointerVoice);
                processFromSerial(tempBytes);
                pointerVoice = 0;
                outputBufferVoice[0] = 0;

            }
        }


        /// <summary>
        /// Wraps a 39-byte header, which icomHeader must hold, into a 42-byte frame: 41, type 32,
        /// the header at bytes 2-40, then 0xFF. The frame is queued rather than written, and
        /// busyTime is refreshed so the watchdog does not ping during traffic toward the terminal.
        /// </summary>
        public static void createICOMheadertoTerminal(byte[] icomHeader)
        {
            busyTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            RXTXTimer2.RX();
            byte[] comBuffer = new byte[42];

            comBuffer[0] = 41;
            comBuffer[1] = 32;

            Buffer.BlockCopy(icomHeader, 0, comBuffer, 2, 39);
            comBuffer[41] = 0xff;


            Doozy.ICOMQueus.addQueue(comBuffer);


        }


        /// <summary>
        /// Wraps a 12-byte payload into a 17-byte frame: 16, type 34, the low byte of longCounter,
        /// longCounter modulo 21, the payload, then 0xFF. For example, longCounter 300 gives 44 and
        /// 6 in bytes 2 and 3.
        /// </summary>
        public static void createICOMVoicetoTerminal(byte[] voice)
        {

            busyTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            RXTXTimer2.RX();

            byte[] miniBuff = new byte[3];
            Buffer.BlockCopy(voice, 9, miniBuff, 0, 3);

            Doozy.DSTARSlowData.slowDavid(miniBuff, true);

            byte[] comBuffer = new byte[17];
            comBuffer[0] = 16;
            comBuffer[1] = 34;
            comBuffer[2] = (byte)longCounter;
            comBuffer[3] = (byte)(longCounter % 21);

            Buffer.BlockCopy(voice, 0, comBuffer, 4, 12);

            comBuffer[16] = 0xff;

            ICOMQueus.addQueue(comBuffer);
            longCounter++;

        }

        /// <summary>
        /// Queues an end frame with a zero payload, whose byte 3 is longCounter modulo 21 with bit
        /// 0x40 set; counter 25 gives 4 | 0x40 = 0x44. Resetting longCounter makes the next
        /// transmission count from 0.
        /// </summary>
        public static void createICOMVoiceEndtoTerminal()
        {
            busyTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            RXTXTimer2.RX();

            byte[] textDest = new byte[12];
            byte[] comBuffer = new byte[17];
            comBuffer[0] = 16;
            comBuffer[1] = 34;
            comBuffer[2] = (byte)longCounter;

            Buffer.BlockCopy(textDest, 0, comBuffer, 4, 12);

            comBuffer[16] = 0xff;

            comBuffer[3] = (byte)((longCounter % 21) | 0x40);
            longCounter = 0;
            ICOMQueus.addQueue(comBuffer);

        }



        /// <summary>
        /// Does nothing when no port is open. A TimeoutException shows a message and closes the
        /// link through closeSerial; any other write error is ignored and the data is dropped.
        /// </summary>
        public static void writeSerial(byte[] data)
        {
            if (serialPort1 == null)
                return;
            if (!serialPort1.IsOpen)
                return;
            try
            {
                serialPort1.Write(data, 0, data.Length);
            }
            catch (System.TimeoutException)
            {
                try
                {
                    System.Windows.Forms.MessageBox.Show("COM port timeout");
                    closeSerial();
                }
                catch (Exception)
                { }
            }
            catch (System.Exception)
            {

            }


        }
    }


}
