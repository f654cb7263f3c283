// Stand-in for the native data access layer's own registry of DSNs (the ones that are not ODBC DSNs)
// and of saved connections. Each DSN is a small "KEY=value" file <name>.dftk, each saved connection a
// <name>.cfg, under %APPDATA%/FendeVel/DataAccess (or the folder named by FENDEVEL_DAC_HOME).
using System;
using System.Collections.Generic;
using System.IO;

namespace FendeVel.Unity.DataAccess
{
    internal static class DsnStore
    {
        internal static string Home
        {
            get
            {
                string home = Environment.GetEnvironmentVariable("FENDEVEL_DAC_HOME");
                if (string.IsNullOrEmpty(home))
                    home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FendeVel", "DataAccess");
                return home;
            }
        }

        private static string Folder(string name)
        {
            string dir = Path.Combine(Home, name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static string DsnFile(string dsnName) { return Path.Combine(Folder("dsn"), dsnName + ".dftk"); }

        internal static string SavedFile(string dsnName) { return Path.Combine(Folder("saved"), dsnName + ".cfg"); }

        internal static IEnumerable<string> DsnNames()
        {
            foreach (string f in Directory.GetFiles(Folder("dsn"), "*.dftk"))
                yield return Path.GetFileNameWithoutExtension(f);
        }

        internal static Dictionary<string, string> Read(string file)
        {
            if (!File.Exists(file))
                return null;
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    values[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
            return values;
        }

        internal static void Write(string file, IDictionary<string, string> values)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            var lines = new List<string>();
            foreach (var kv in values)
                lines.Add(kv.Key + "=" + (kv.Value ?? "").Replace("\r", " ").Replace("\n", " "));
            File.WriteAllLines(file, lines.ToArray());
        }

        internal static string Value(Dictionary<string, string> values, string key)
        {
            string v;
            return values != null && values.TryGetValue(key, out v) ? v : null;
        }
    }
}
