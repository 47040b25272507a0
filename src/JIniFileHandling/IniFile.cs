using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JIniFileHandling
{
    /// <summary>
    /// An INI file of [section] headers and key=value lines, read whole when made and written whole
    /// on each Write.
    /// </summary>
    public class IniFile
    {
        public string path;
        public Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

        public IniFile(string path)
        {
            this.path = path;
            if (!File.Exists(path))
                return;

            Dictionary<string, string> section = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');

                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = GetSection(line.Substring(1, line.Length - 2));
                else if (section != null && eq > 0)
                    section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        Dictionary<string, string> GetSection(string name)
        {
            if (!sections.ContainsKey(name))
                sections[name] = new Dictionary<string, string>();

            return sections[name];
        }

        /// <summary>
        /// Returns null when the key is not in the file.
        /// </summary>
        public string Read(string section, string key)
        {
            string value = null;
            if (sections.ContainsKey(section))
                sections[section].TryGetValue(key, out value);

            return value;
        }

        public void Write(string section, string key, string value)
        {
            GetSection(section)[key] = value;

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, sections.SelectMany(s => new[] { "[" + s.Key + "]" }.Concat(s.Value.Select(kv => kv.Key + "=" + kv.Value))));
        }
    }
}
