// Stand-in for the QKB library session: one library file. Editing takes its lock (<file>.lck, holding the user) and
// saving writes its "key=value" lines back; lines other than name=, description=, owner= and locale= are kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FendeVel.QKB
{
    internal class Library : ILibrary, ILibraryInfo
    {
        private readonly QkbFolder qkb;
        private List<string> otherLines = new List<string>();
        private string localeIso;

        internal Library(QkbFolder qkb, string path)
        {
            this.qkb = qkb;
            Path = path;
            Reload();
        }

        internal Library(QkbFolder qkb, string path, string name, string description, string owner, string localeIso)
        {
            this.qkb = qkb;
            Path = path;
            FriendlyName = name;
            Description = description;
            Owner = owner;
            this.localeIso = localeIso;
        }

        public string Path { get; private set; }
        public string FriendlyName { get; set; }
        public string Description { get; set; }
        public string Owner { get; set; }
        public string Name { get { return FriendlyName; } }
        public string LocaleISO { get { return localeIso; } }
        public ILocale Locale { get { return new LocaleLibraries(qkb, localeIso); } }

        internal void SetLocale(string iso)
        {
            localeIso = iso;
        }

        private string LockFile { get { return Path + ".lck"; } }

        public void Lock()
        {
            if (File.Exists(LockFile))
            {
                string holder = File.ReadAllText(LockFile).Trim();
                if (holder != Environment.UserName)
                {
                    throw new IOException(string.Format("The library '{0}' is locked by {1}.", FriendlyName, holder));
                }
            }
            File.WriteAllText(LockFile, Environment.UserName);
        }

        public void Unlock()
        {
            if (File.Exists(LockFile) && File.ReadAllText(LockFile).Trim() == Environment.UserName)
            {
                File.Delete(LockFile);
            }
        }

        public void Save()
        {
            var lines = new List<string>
            {
                "name=" + FriendlyName,
                "description=" + (Description ?? string.Empty).Replace("\r", " ").Replace("\n", " "),
                "owner=" + Owner,
                "locale=" + localeIso
            };
            lines.AddRange(otherLines);
            File.WriteAllLines(Path, lines);
        }

        public void Reload()
        {
            otherLines = new List<string>();
            string fileName = System.IO.Path.GetFileName(Path);
            FriendlyName = fileName.Substring(0, fileName.IndexOf('.') < 0 ? fileName.Length : fileName.IndexOf('.'));
            Description = Owner = localeIso = string.Empty;
            foreach (string line in File.ReadAllLines(Path))
            {
                if (line.StartsWith("name=")) FriendlyName = line.Substring(5);
                else if (line.StartsWith("description=")) Description = line.Substring(12);
                else if (line.StartsWith("owner=")) Owner = line.Substring(6);
                else if (line.StartsWith("locale=")) localeIso = line.Substring(7).Trim();
                else otherLines.Add(line);
            }
        }

        public void Dispose()
        {
        }
    }
}
