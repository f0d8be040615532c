using System;

namespace Doozy
{
    /// <summary>
    /// Tells whether voice is flowing from the radio (TX), to the radio (RX) or neither (IDLE).
    /// The status falls back to IDLE after a short quiet spell.
    /// </summary>
    static class RXTXTimer2
    {
        private const int quietMs = 500;
        private static System.Timers.Timer timer = null;
        private static DateTime lastTraffic = DateTime.MinValue;
        private static readonly object locker = new object();

        public static information.QSOSTATUS StatusRXTX { get; private set; } = information.QSOSTATUS.IDLE;

        public static event EventHandler StatusRXTXChanged;

        /// <summary>
        /// Raises StatusRXTXChanged only when the status really changes, so one stream gives one
        /// RX event.
        /// </summary>
        private static void ChangeStatusRXTX(information.QSOSTATUS status)
        {
            lock (locker)
            {
                if (status != information.QSOSTATUS.IDLE)
                    lastTraffic = DateTime.Now;
                if (StatusRXTX == status)
                    return;
                StatusRXTX = status;
            }
            var handler = StatusRXTXChanged;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        public static void startTimer()
        {
            stop();
            timer = new System.Timers.Timer(100);
            timer.Elapsed += (sender, e) =>
            {
                if ((DateTime.Now - lastTraffic).TotalMilliseconds > quietMs)
                    ChangeStatusRXTX(information.QSOSTATUS.IDLE);
            };
            timer.Enabled = true;
        }

        public static void stop()
        {
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
        }

        /// <summary>
        /// Traffic from the radio.
        /// </summary>
        public static void TX()
        {
            ChangeStatusRXTX(information.QSOSTATUS.TX);
        }

        /// <summary>
        /// Traffic to the radio.
        /// </summary>
        public static void RX()
        {
            ChangeStatusRXTX(information.QSOSTATUS.RX);
        }
    }
}
