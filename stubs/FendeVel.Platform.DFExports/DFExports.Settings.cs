// Stand-in for the native platform layer (DFExports): the settings file. Sections and keys are kept in a
// plain ini file of the user's application data on this machine (DFEXPORTS_INI names another file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FendeVel.Platform
{
    public static partial class DFExports
    {
        private static readonly object iniLock = new object();

        public static string IniFilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("DFEXPORTS_INI");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FendeVel"), "settings.ini");
                return path;
            }
        }

        /// <summary>The value of key in section, or "" when the file, section or key is missing.</summary>
        public static string dfReadIniFile(string section, string key)
        {
            lock (iniLock)
            {
                string value;
                Dictionary<string, Dictionary<string, string>> ini = ReadIni();
                Dictionary<string, string> keys;
                if (ini.TryGetValue(section ?? "", out keys) && keys.TryGetValue(key ?? "", out value))
                    return value;
                return "";
            }
        }

        /// <summary>Sets key in section; a null value removes the key. 1 when written, 0 when not.</summary>
        public static int dfWriteIniFile(string section, string key, string value)
        {
            lock (iniLock)
            {
                try
                {
                    Dictionary<string, Dictionary<string, string>> ini = ReadIni();
                    Dictionary<string, string> keys;
                    if (!ini.TryGetValue(section ?? "", out keys))
                        ini[section ?? ""] = keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    if (value == null)
                        keys.Remove(key ?? "");
                    else
                        keys[key ?? ""] = value.Replace("\r", "").Replace("\n", " ");
                    StringBuilder text = new StringBuilder();
                    foreach (KeyValuePair<string, Dictionary<string, string>> part in ini)
                    {
                        text.Append('[').Append(part.Key).Append(']').AppendLine();
                        foreach (KeyValuePair<string, string> entry in part.Value)
                            text.Append(entry.Key).Append('=').Append(entry.Value).AppendLine();
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(IniFilePath));
                    File.WriteAllText(IniFilePath, text.ToString(), Encoding.UTF8);
                    return 1;
                }
                catch (IOException)
                {
                    return 0;
                }
                catch (UnauthorizedAccessException)
                {
                    return 0;
                }
            }
        }

        private static Dictionary<string, Dictionary<string, string>> ReadIni()
        {
            Dictionary<string, Dictionary<string, string>> ini = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(IniFilePath))
                return ini;
            Dictionary<string, string> keys = null;
            foreach (string raw in File.ReadAllLines(IniFilePath, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2);
                    if (!ini.TryGetValue(name, out keys))
                        ini[name] = keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                else if (keys != null && line.IndexOf('=') > 0)
                {
                    int at = line.IndexOf('=');
                    keys[line.Substring(0, at).Trim()] = line.Substring(at + 1);
                }
            }
            return ini;
        }
    }
}
