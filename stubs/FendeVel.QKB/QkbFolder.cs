// Stand-in for the QKB library session: the library files of a QKB folder. A library of a kind lives in that kind's
// folder as <short name>.<kind extension>.qkb (.qkv for vocabularies) and holds "key=value" lines (name=,
// description=, owner=, locale=). Locales are read from <qkb>/locale/<ISO>.loc.qkb (parent= gives the parent).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FendeVel.QKB
{
    internal class QkbFolder : IQKB
    {
        private static readonly string[] Reserved = { "CON", "PRN", "AUX", "NUL", "COM1", "COM2", "COM3", "COM4", "LPT1", "LPT2", "LPT3" };

        internal string Root { get; private set; }

        internal QkbFolder(string root)
        {
            Root = root;
        }

        internal static string FolderName(LibraryType type)
        {
            switch (type)
            {
                case LibraryType.Chopper: return "chopinfo";
                case LibraryType.Grammar: return "grammar";
                case LibraryType.Phonetx: return "phonetx";
                case LibraryType.Regex: return "regexlib";
                case LibraryType.Scheme: return "scheme";
                default: return "vocab";
            }
        }

        internal static string FileExtension(LibraryType type)
        {
            return type == LibraryType.Vocab ? ".qkv" : ".qkb";
        }

        internal string FolderOf(LibraryType type)
        {
            return Path.Combine(Root, FolderName(type));
        }

        internal string FileOf(string shortName, LibraryType type)
        {
            return Path.Combine(FolderOf(type), shortName + FileExtension(type));
        }

        private IEnumerable<string> Files(LibraryType type)
        {
            string folder = FolderOf(type);
            if (!Directory.Exists(folder))
            {
                return Enumerable.Empty<string>();
            }
            return Directory.GetFiles(folder, "*" + FileExtension(type)).OrderBy(f => f, StringComparer.OrdinalIgnoreCase);
        }

        private IEnumerable<Library> All(LibraryType type)
        {
            return Files(type).Select(f => new Library(this, f));
        }

        internal string ParentOf(string isoName)
        {
            string file = Path.Combine(Path.Combine(Root, "locale"), isoName + ".loc.qkb");
            if (!File.Exists(file))
            {
                return null;
            }
            string line = File.ReadAllLines(file).FirstOrDefault(l => l.StartsWith("parent="));
            return line == null || line.Substring(7).Trim().Length == 0 ? null : line.Substring(7).Trim();
        }

        public ILocale GetLocale(string isoName, bool forWrite)
        {
            if (!File.Exists(Path.Combine(Path.Combine(Root, "locale"), isoName + ".loc.qkb")))
            {
                throw new ArgumentException(string.Format("The locale '{0}' is not in the QKB '{1}'.", isoName, Root));
            }
            return new LocaleLibraries(this, isoName);
        }

        public IList<ILibraryInfo> GetAvailableLibraryInfo(LibraryType type)
        {
            return All(type).Cast<ILibraryInfo>().ToList();
        }

        public IList<ILibraryInfo> GetAvailableLibraryInfo(string isoName, LibraryType type, bool includeParents)
        {
            var chain = new List<string>();
            for (string iso = isoName; iso != null && !chain.Contains(iso); iso = includeParents ? ParentOf(iso) : null)
            {
                chain.Add(iso);
            }
            return All(type).Where(l => chain.Contains(l.LocaleISO, StringComparer.OrdinalIgnoreCase)).Cast<ILibraryInfo>().ToList();
        }

        public ILibraryInfo GetAvailableLibraryInfoFor(string fileName, LibraryType type)
        {
            string file = Files(type).FirstOrDefault(f => string.Equals(Path.GetFileName(f), fileName, StringComparison.OrdinalIgnoreCase));
            return file == null ? null : new Library(this, file);
        }

        public IQKB.CheckNameResult CheckLibraryName(string name, LibraryType type)
        {
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
            {
                return IQKB.CheckNameResult.Error;
            }
            if (name.Length > 256)
            {
                return IQKB.CheckNameResult.TooLong;
            }
            if (name.EndsWith("."))
            {
                return IQKB.CheckNameResult.EndsWithPeriod;
            }
            if (All(type).Any(l => string.Equals(l.Name, name, StringComparison.CurrentCultureIgnoreCase)))
            {
                return IQKB.CheckNameResult.Duplicate;
            }
            if (Reserved.Contains(name.Trim().ToUpperInvariant()))
            {
                return IQKB.CheckNameResult.WarningReserved;
            }
            return IQKB.CheckNameResult.Valid;
        }
    }
}
