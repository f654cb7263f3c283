// Part of the stand-in for the native engine wrapper: the plain text form in which it keeps QKB files.
// A file is a list of records, one a line, fields separated by tabs (tab, newline and backslash escaped).
using System.Collections.Generic;
using System.IO;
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
                if (line.Length == 0)
                    continue;
                string[] parts = line.Split('\t');
                for (int i = 0; i < parts.Length; i++)
                    parts[i] = Unescape(parts[i]);
                list.Add(parts);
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
                for (int i = 0; i < rec.Length; i++)
                {
                    if (i > 0)
                        sb.Append('\t');
                    sb.Append(Escape(rec[i]));
                }
                sb.Append('\n');
            }
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>Reads the vault record (description, long description) of a QKB file.</summary>
        public static bool ReadVaultInfo(string path, out string desc, out string longDesc)
        {
            desc = "";
            longDesc = "";
            if (!File.Exists(path))
                return false;
            foreach (string[] rec in Read(path))
                if (rec[0] == "VAULT" && rec.Length >= 3)
                {
                    desc = rec[1];
                    longDesc = rec[2];
                    return true;
                }
            return false;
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
