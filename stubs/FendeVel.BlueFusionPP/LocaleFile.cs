// Stand-in for the native definition engine wrapper: the locale files of a QKB folder as this stand-in keeps them.
// <qkb>/locale/<ISO>.loc.qkb holds "key=value" lines: description=, parent=<parent ISO>, and one line per data type
// (datatype=<name>|<token,token>|<fixed>) and per definition
// (definition=<kind>|<data type>|<name>|<owner>|<deprecated 0/1>|<replacement>|<uses a,b>|<fixed>).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FendeVel.BlueFusionPP
{
    internal static class LocaleFile
    {
        internal const string Folder = "locale";
        internal const string Suffix = ".loc.qkb";

        internal static string PathFor(string qkbPath, string iso)
        {
            return Path.Combine(Path.Combine(qkbPath, Folder), iso + Suffix);
        }

        internal static IEnumerable<string> IsoNames(string qkbPath)
        {
            string folder = Path.Combine(qkbPath, Folder);
            if (!Directory.Exists(folder))
            {
                return Enumerable.Empty<string>();
            }
            return Directory.GetFiles(folder, "*" + Suffix).Select(f => Path.GetFileName(f))
                .Select(f => f.Substring(0, f.Length - Suffix.Length)).OrderBy(f => f, StringComparer.OrdinalIgnoreCase);
        }

        internal static List<KeyValuePair<string, string>> Read(string file)
        {
            var result = new List<KeyValuePair<string, string>>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                    {
                        result.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1)));
                    }
                }
            }
            return result;
        }

        internal static string Value(List<KeyValuePair<string, string>> entries, string key)
        {
            return entries.Where(e => e.Key == key).Select(e => e.Value.Trim()).FirstOrDefault() ?? string.Empty;
        }

        internal static string[] Fields(string value, int count)
        {
            string[] parts = value.Split('|');
            string[] fields = new string[count];
            for (int i = 0; i < count; i++)
            {
                fields[i] = i < parts.Length ? parts[i].Trim() : string.Empty;
            }
            return fields;
        }

        internal static List<string> List(string value)
        {
            return value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
        }
    }
}
