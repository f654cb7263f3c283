// Stand-in for the native platform's DFCurVer (current-version start-up and configuration settings).
// User settings live in <dir>/user.cfg, system settings in <dir>/system.cfg, each "[section]" then "key=value"
// lines; <dir> is $FENDEVEL_CONFIG_DIR, else the user's application-data folder/FendeVel.
using System;
using System.Collections.Generic;
using System.IO;

namespace FendeVel.Unity.DotNetCurVer
{
    public static partial class DFCurVer
    {
        private static readonly object sync = new object();

        public static string ConfigDirectory
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("FENDEVEL_CONFIG_DIR");
                if (String.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FendeVel");
                return dir;
            }
        }

        /// <summary>Starts the platform for this process; fails only when the configuration folder can't be made.</summary>
        public static bool StartupApplication(bool isService, out string errMsg)
        {
            errMsg = "";
            try
            {
                Directory.CreateDirectory(ConfigDirectory);
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        public static void ShutdownApplication() { }

        /// <summary>Only one platform version exists here, so there is nothing to disable.</summary>
        public static void DisableCompatibleVersionLoading() { }

        public static string ReadUserConfigSetting(string section, string key) { return Read("user.cfg", section, key); }
        public static string ReadSystemConfigSetting(string section, string key) { return Read("system.cfg", section, key); }
        public static int WriteUserSetting(string section, string key, string value) { return Write("user.cfg", section, key, value) ? 1 : 0; }
        public static int WriteSystemSetting(string section, string key, string value) { return Write("system.cfg", section, key, value) ? 1 : 0; }

        private static Dictionary<string, Dictionary<string, string>> Load(string path)
        {
            var all = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(path))
                return all;
            Dictionary<string, string> current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2);
                    if (!all.TryGetValue(name, out current))
                        all[name] = current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                else if (current != null && line.IndexOf('=') > 0)
                {
                    int eq = line.IndexOf('=');
                    current[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            }
            return all;
        }

        private static string Read(string file, string section, string key)
        {
            lock (sync)
            {
                Dictionary<string, string> sec;
                string value;
                if (Load(Path.Combine(ConfigDirectory, file)).TryGetValue(section, out sec) && sec.TryGetValue(key, out value))
                    return value;
                return "";
            }
        }

        private static bool Write(string file, string section, string key, string value)
        {
            lock (sync)
            {
                try
                {
                    string path = Path.Combine(ConfigDirectory, file);
                    var all = Load(path);
                    Dictionary<string, string> sec;
                    if (!all.TryGetValue(section, out sec))
                        all[section] = sec = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    sec[key] = value ?? "";
                    Directory.CreateDirectory(ConfigDirectory);
                    using (var w = new StreamWriter(path))
                        foreach (var s in all)
                        {
                            w.WriteLine("[" + s.Key + "]");
                            foreach (var kv in s.Value)
                                w.WriteLine(kv.Key + "=" + kv.Value);
                        }
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }
    }
}
