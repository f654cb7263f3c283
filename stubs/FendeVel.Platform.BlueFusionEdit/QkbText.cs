// Part of the stand-in for the native engine wrapper: the plain text form in which it keeps QKB files, the
// "key=value" lines that the studio's stand-ins read too. A key in lower case is one of theirs (name=, description=,
// owner=, locale= in a library file; description=, parent=, datatype=, definition= in a locale file) and its value
// is taken as it is; a key in upper case is a record of this stand-in's own, "TAG=field<TAB>field..." (tab,
// newline and backslash escaped), which the other readers pass over.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FendeVel.Platform
{
    internal static class QkbText
    {
        public static List<string[]> Read(string path)
        {
            var list = new List<string[]>();
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq <= 0)
                    continue;
                string key = line.Substring(0, eq).Trim();
                if (Shared(key))
                {
                    list.Add(new[] { key, line.Substring(eq + 1) });
                    continue;
                }
                string[] parts = line.Substring(eq + 1).Split('\t');
                for (int i = 0; i < parts.Length; i++)
                    parts[i] = Unescape(parts[i]);
                list.Add(new[] { key }.Concat(parts).ToArray());
            }
            return list;
        }

        public static void Write(string path, IEnumerable<string[]> records)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            var sb = new StringBuilder();
            foreach (string[] rec in records)
            {
                sb.Append(rec[0]).Append('=');
                if (Shared(rec[0]))
                    sb.Append((rec[1] ?? "").Replace("\r", " ").Replace("\n", " "));
                else
                    sb.Append(String.Join("\t", rec.Skip(1).Select(Escape).ToArray()));
                sb.Append('\n');
            }
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        internal static bool Shared(string key)
        {
            return key.Length > 0 && Char.IsLower(key[0]);
        }

        private static string Value(List<string[]> records, string key)
        {
            string[] rec = records.FirstOrDefault(r => r[0] == key);
            return rec == null ? "" : rec[1].Trim();
        }

        /// <summary>Reads the vault information (item name, long description) of a library file.</summary>
        public static bool ReadVaultInfo(string path, out string desc, out string longDesc)
        {
            bool exists = File.Exists(path);
            List<string[]> records = exists ? Read(path) : new List<string[]>();
            desc = Value(records, "name");
            longDesc = Value(records, "description");
            return exists;
        }

        /// <summary>The shared lines a library file starts with; the owner the file has stays, and so does its locale
        /// when keepLocale is set and it has one.</summary>
        public static List<string[]> LibraryHeader(string path, string desc, string longDesc, string locale, bool keepLocale = false)
        {
            List<string[]> records = File.Exists(path) ? Read(path) : new List<string[]>();
            string owner = Value(records, "owner");
            if (keepLocale)
            {
                string fileLocale = Value(records, "locale");
                if (fileLocale.Length > 0)
                    locale = fileLocale;
            }
            return new List<string[]>
            {
                new[] { "name", desc }, new[] { "description", longDesc },
                new[] { "owner", owner.Length > 0 ? owner : Environment.UserName }, new[] { "locale", locale }
            };
        }

        private static string Escape(string s)
        {
            if (s == null)
                return "\\0";
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            if (s == "\\0")
                return null;
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
