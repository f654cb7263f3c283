// Stand-in for the .qar package engine: what it reads of a QKB folder. Locales are <qkb>/locale/<ISO>.loc.qkb with
// "key=value" lines (description=, parent=, datatype=<name>|..., definition=<kind>|<data type>|<name>|<owner>|
// <deprecated>|<replacement>|<uses a,b>|...); libraries are files under the kind folders. A package (.qar) is a zip
// of package.txt (description=, item=<kind>|<ISO>|<name>|explicit or implicit) plus the same layout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FendeVel.QKBDIME.Item;

namespace FendeVel.QKBDIME
{
    internal class QkbDefinition
    {
        public ItemType Type;
        public string Iso;
        public string Name;
        public string Datatype;
        public List<string> Uses;
        public string Line;

        public string Key { get { return (int)Type + "|" + Iso + "|" + Name; } }
    }

    internal static class QkbContent
    {
        internal static readonly string[] LibraryFolders = { "chopinfo", "grammar", "phonetx", "regexlib", "scheme", "vocab" };

        internal static string LocaleFile(string qkb, string iso)
        {
            return Path.Combine(Path.Combine(qkb, "locale"), iso + ".loc.qkb");
        }

        internal static List<string> Lines(string qkb, string iso)
        {
            string file = LocaleFile(qkb, iso);
            return File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
        }

        internal static string Value(IEnumerable<string> lines, string key)
        {
            string line = lines.FirstOrDefault(l => l.StartsWith(key + "="));
            return line == null ? string.Empty : line.Substring(key.Length + 1).Trim();
        }

        internal static List<string> Chain(string qkb, string iso)
        {
            var chain = new List<string>();
            while (!string.IsNullOrEmpty(iso) && !chain.Contains(iso))
            {
                chain.Add(iso);
                iso = Value(Lines(qkb, iso), "parent");
            }
            return chain;
        }

        /// <summary>Whether the line is the datatype= line of the data type of that name.</summary>
        internal static bool IsDatatype(string line, string name)
        {
            return line.StartsWith("datatype=") && line.Substring(9).Split('|')[0].Trim() == name;
        }

        internal static List<QkbDefinition> Definitions(string qkb, string iso)
        {
            return Definitions(iso, Lines(qkb, iso));
        }

        /// <summary>The definitions of the locale's lines.</summary>
        internal static List<QkbDefinition> Definitions(string iso, List<string> lines)
        {
            var result = new List<QkbDefinition>();
            foreach (string line in lines.Where(l => l.StartsWith("definition=")))
            {
                string[] f = line.Substring(11).Split('|');
                int kind;
                if (f.Length < 3 || !int.TryParse(f[0], out kind))
                {
                    continue;
                }
                result.Add(new QkbDefinition
                {
                    Type = (ItemType)(kind + 1),
                    Iso = iso,
                    Datatype = f[1].Trim(),
                    Name = f[2].Trim(),
                    Uses = f.Length > 6 ? f[6].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList() : new List<string>(),
                    Line = line
                });
            }
            return result;
        }

        /// <summary>The definition of that kind and name seen from the locale: its own, else its parents' first.</summary>
        internal static QkbDefinition Find(string qkb, ItemType type, string name, string iso)
        {
            return Chain(qkb, iso).SelectMany(i => Definitions(qkb, i)).FirstOrDefault(d => d.Type == type && d.Name == name);
        }

        /// <summary>The definitions the definition uses, and theirs in turn.</summary>
        internal static List<QkbDefinition> Prereqs(string qkb, QkbDefinition definition)
        {
            var result = new List<QkbDefinition>();
            var pending = new Queue<QkbDefinition>(new[] { definition });
            while (pending.Count > 0)
            {
                QkbDefinition current = pending.Dequeue();
                var visible = Chain(qkb, current.Iso).SelectMany(i => Definitions(qkb, i)).ToList();
                foreach (string used in current.Uses)
                {
                    QkbDefinition found = visible.FirstOrDefault(d => d.Name == used);
                    if (found != null && found.Key != definition.Key && result.All(r => r.Key != found.Key))
                    {
                        result.Add(found);
                        pending.Enqueue(found);
                    }
                }
            }
            return result;
        }

        /// <summary>The library files of the QKB named by the short names, as paths relative to the QKB.</summary>
        internal static List<string> Libraries(string qkb, IEnumerable<string> shortNames)
        {
            var names = new HashSet<string>(shortNames, StringComparer.OrdinalIgnoreCase);
            return LibraryFolders.Select(f => Path.Combine(qkb, f)).Where(Directory.Exists)
                .SelectMany(Directory.GetFiles)
                .Where(f => names.Contains(Path.GetFileNameWithoutExtension(f)))
                .Select(f => f.Substring(qkb.TrimEnd('/', '\\').Length + 1)).ToList();
        }
    }
}
