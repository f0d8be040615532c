using System.Collections.Concurrent;
using System.Threading;

namespace Doozy
{
    /// <summary>
    /// Frames for the radio leave in the order queued, on a thread of their own, and wait while
    /// the radio reports its queue full.
    /// </summary>
    static class ICOMQueus
    {
        private static readonly BlockingCollection<byte[]> queue = new BlockingCollection<byte[]>();
        private static Thread worker = null;
        private static volatile bool running = false;

        public static void start()
        {
            if (running)
                return;
            running = true;
            worker = new Thread(sendLoop) { IsBackground = true, Name = "ICOMQueus" };
            worker.Start();
        }

        public static void stop()
        {
            running = false;
        }

        public static void addQueue(byte[] frame)
        {
            queue.Add(frame);
        }

        private static void sendLoop()
        {
            while (running)
            {
                byte[] frame;
                if (!queue.TryTake(out frame, 100))
                    continue;
                while (SerialTerminal.queueFull && running)
                    Thread.Sleep(5);
                SerialTerminal.writeSerial(frame);
            }
        }
    }
}
