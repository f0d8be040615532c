using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Doozy
{
    static class FileDownloader
    {
        /// <summary>
        /// Fetches url into path. An HTTP error or a time-out throws before the file is touched,
        /// so the old file stays as it was.
        /// </summary>
        public static async Task DownloadFileAsync(string url, string path, int timeoutMs)
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(timeoutMs) })
            {
                var bytes = await client.GetByteArrayAsync(url);
                File.WriteAllBytes(path, bytes);
            }
        }
    }
}
