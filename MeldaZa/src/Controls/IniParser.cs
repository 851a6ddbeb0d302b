using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MeldaZa.Controls
{
    /// <summary>
    /// Reads and writes a plain INI file: [Section] lines followed by KEY=value lines. Section and
    /// key names are matched without regard to case. The file may not exist yet; SaveSettings
    /// creates it.
    /// </summary>
    public class IniParser
    {
        private readonly string iniFilePath;
        private readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public IniParser(string iniPath)
        {
            iniFilePath = iniPath;
            if (!File.Exists(iniFilePath))
                return;

            string section = "";
            foreach (string raw in File.ReadAllLines(iniFilePath))
            {
                string line = raw.Trim();
                // Blank lines and ';' comments are skipped.
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals > 0)
                    AddSetting(section, line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim());
            }
        }

        /// <summary>
        /// Returns "" for an absent section or key.
        /// </summary>
        public string GetSetting(string sectionName, string settingName)
        {
            Dictionary<string, string> keys;
            string value;
            if (sections.TryGetValue(sectionName, out keys) && keys.TryGetValue(settingName, out value))
                return value;
            return "";
        }

        /// <summary>
        /// Adds the key, or replaces its value; nothing is written until SaveSettings.
        /// </summary>
        public void AddSetting(string sectionName, string settingName, string settingValue)
        {
            Dictionary<string, string> keys;
            if (!sections.TryGetValue(sectionName, out keys))
            {
                keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                sections.Add(sectionName, keys);
            }
            keys[settingName] = settingValue ?? "";
        }

        public void SaveSettings()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, Dictionary<string, string>> section in sections)
            {
                text.AppendLine("[" + section.Key + "]");
                foreach (KeyValuePair<string, string> setting in section.Value)
                    text.AppendLine(setting.Key + "=" + setting.Value);
                text.AppendLine();
            }
            File.WriteAllText(iniFilePath, text.ToString());
        }
    }
}
