using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Doozy
{
    /// <summary>
    /// Reflector lists from the hosts files, in the folder SetupForm downloads them to. Each
    /// entry is the reflector name (Key) and its host (Value). A missing file gives an empty list.
    /// </summary>
    static class DSTARHostFiles
    {
        public static List<KeyValuePair<string, string>> returnDCS()
        {
            return readHosts("DCS_Hosts.txt").Select(e => pair(e[0], e[1])).ToList();
        }

        public static List<KeyValuePair<string, string>> returnREF()
        {
            return readHosts("DPlus_Hosts.txt").Select(e => pair(e[0], e[1])).ToList();
        }

        public static List<KeyValuePair<string, string>> returnXRF()
        {
            return readHosts("DExtra_Hosts.txt").Select(e => pair(e[0], e[1])).ToList();
        }

        public static List<KeyValuePair<string, string>> returnJPN()
        {
            return readHosts("JPN_Hosts.txt").Select(e => pair(e[0], e[1])).ToList();
        }

        /// <summary>
        /// XLX_Hosts.txt holds the XML of the XLX reflector list: one reflector element each,
        /// with its name and last IP address.
        /// </summary>
        public static List<KeyValuePair<string, string>> returnXLXDSTAR()
        {
            var list = new List<KeyValuePair<string, string>>();
            var doc = new XmlDocument();
            try
            {
                doc.Load(hostsPath("XLX_Hosts.txt"));
            }
            catch (Exception)
            {
                return list;
            }
            foreach (XmlElement reflector in doc.GetElementsByTagName("reflector"))
            {
                var name = reflector["name"];
                var ip = reflector["lastip"];
                if (name != null && ip != null)
                    list.Add(pair(name.InnerText.Trim(), ip.InnerText.Trim()));
            }
            return list;
        }

        public static string searchDCS(string name)
        {
            return search(returnDCS(), name);
        }

        public static string searchREF(string name)
        {
            return search(returnREF(), name);
        }

        public static string searchXRF(string name)
        {
            return search(returnXRF(), name);
        }

        public static string searchXLX(string name)
        {
            return search(returnXLXDSTAR(), name);
        }

        public static string searchJPN(string name)
        {
            return search(returnJPN(), name);
        }

        public static string searchJPNDescription(string name)
        {
            var entry = readHosts("JPN_Hosts.txt").FirstOrDefault(e => sameName(e[0], name));
            return entry == null ? "" : entry[2];
        }

        private static KeyValuePair<string, string> pair(string name, string host)
        {
            return new KeyValuePair<string, string>(name, host);
        }

        /// <summary>
        /// Names match as 8 characters, space padded, in any case.
        /// </summary>
        private static bool sameName(string a, string b)
        {
            return string.Equals(a.PadRight(8), (b ?? "").PadRight(8), StringComparison.OrdinalIgnoreCase);
        }

        private static string search(List<KeyValuePair<string, string>> list, string name)
        {
            return list.FirstOrDefault(e => sameName(e.Key, name)).Value;
        }

        /// <summary>
        /// The lines of a hosts file cut in three fields: name, address and the rest (for JPN the
        /// description, which may hold spaces; else an optional lock mark). Comments and lines
        /// without an address are skipped.
        /// </summary>
        private static IEnumerable<string[]> readHosts(string fileName)
        {
            var path = hostsPath(fileName);
            if (!File.Exists(path))
                return new string[0][];
            return File.ReadAllLines(path)
                .Where(l => !l.StartsWith("#"))
                .Select(l => l.Trim().Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries))
                .Where(e => e.Length >= 2)
                .Select(e => new[] { e[0], e[1], e.Length > 2 ? e[2].Trim() : "" });
        }

        private static string hostsPath(string fileName)
        {
            return utils.RunningPlatform() == Platform.Windows
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Doozy", fileName)
                : Path.Combine(Environment.CurrentDirectory, fileName);
        }
    }
}
