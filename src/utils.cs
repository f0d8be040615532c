using System;

namespace Doozy
{
    static class utils
    {
        /// <summary>
        /// Windows, or Unix for Linux and macOS under Mono.
        /// </summary>
        public static Platform RunningPlatform()
        {
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Unix:
                case PlatformID.MacOSX:
                    return Platform.Unix;
                default:
                    return Platform.Windows;
            }
        }
    }
}
