namespace Doozy
{
    /// <summary>
    /// State shared by the forms, the serial link and the reflector connections.
    /// </summary>
    static class information
    {
        public enum DSTARMODES
        {
            DCS,
            REF
        };

        public enum QSOSTATUS
        {
            RX,
            TX,
            IDLE
        };

        public static string myCall = "NOCALL";
        public static string terminalSerial = "COM1";
        public static bool JPN = false;
        public static bool APRSenabled = false;
        public static string doozyVersion = "";

        public static DSTARMODES m_dstarmodes = DSTARMODES.DCS;

        /// <summary>
        /// The linked target, e.g. "DCS001 C". The radio's header takes its first 8 characters
        /// as RPT2, so it holds 8 characters before any link too.
        /// </summary>
        public static string reflectorName = "        ";

        /// <summary>
        /// The program's own module letter, sent with the own call in links and headers.
        /// </summary>
        public static string myDSTARmodule = "B";

        public static string myCallFromICOM = "";
        public static string mySmallCallFromICOM = "";
        public static string hisCall = "";
        public static string hisCallsmall = "";

        /// <summary>
        /// Caller's position in decimal degrees, invariant culture, from the slow data.
        /// </summary>
        public static string lat = "0";
        public static string lon = "0";
    }
}
