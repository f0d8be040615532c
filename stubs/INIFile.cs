// Stand-in for the STA.Settings INIFile class (outside code, not served by NuGet): only the members
// the program uses. Reads the file if it exists and writes it back on Flush.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace STA.Settings
{
    public class INIFile
    {
        private readonly string path;
        private readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public INIFile(string path)
        {
            this.path = path;
            if (!File.Exists(path))
                return;
            Dictionary<string, string> section = null;
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = sectionOf(line.Substring(1, line.Length - 2).Trim());
                else if (section != null && line.Contains("=") && !line.StartsWith(";"))
                    section[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        private Dictionary<string, string> sectionOf(string name)
        {
            if (!sections.ContainsKey(name))
                sections[name] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            return sections[name];
        }

        public string GetValue(string section, string key, string defaultValue)
        {
            string value;
            return sections.ContainsKey(section) && sections[section].TryGetValue(key, out value) ? value : defaultValue;
        }

        public bool GetValue(string section, string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetValue(section, key, ""), out value) ? value : defaultValue;
        }

        public void SetValue(string section, string key, string value)
        {
            sectionOf(section)[key] = value;
        }

        public void SetValue(string section, string key, bool value)
        {
            SetValue(section, key, value ? "true" : "false");
        }

        public void Flush()
        {
            var text = new StringBuilder();
            foreach (var section in sections)
            {
                text.AppendLine("[" + section.Key + "]");
                foreach (var entry in section.Value)
                    text.AppendLine(entry.Key + "=" + entry.Value);
            }
            File.WriteAllText(path, text.ToString());
        }
    }
}
