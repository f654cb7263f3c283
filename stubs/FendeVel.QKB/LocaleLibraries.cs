// Stand-in for the QKB library session: the library files of one locale of the QKB folder.
using System;
using System.IO;

namespace FendeVel.QKB
{
    internal class LocaleLibraries : ILocale
    {
        private readonly QkbFolder qkb;

        internal LocaleLibraries(QkbFolder qkb, string isoName)
        {
            this.qkb = qkb;
            ISOName = isoName;
        }

        public string ISOName { get; private set; }

        public ILibrary CreateLibrary(string shortName, string friendlyName, string description, LibraryType type)
        {
            string file = qkb.FileOf(shortName, type);
            if (File.Exists(file))
            {
                throw new IOException(string.Format("The library '{0}' exists already.", shortName));
            }
            Directory.CreateDirectory(qkb.FolderOf(type));
            var library = new Library(qkb, file, friendlyName, description, Environment.UserName, ISOName);
            library.Save();
            return library;
        }

        public ILibrary DuplicateLibrary(string shortName, string newShortName, string friendlyName, LibraryType type, bool overwrite)
        {
            string source = qkb.FileOf(shortName, type);
            string target = qkb.FileOf(newShortName, type);
            File.Copy(source, target, overwrite);
            var library = new Library(qkb, target);
            library.FriendlyName = friendlyName;
            library.Owner = Environment.UserName;
            library.SetLocale(ISOName);
            library.Save();
            return library;
        }

        public void DeleteLibrary(string shortName, LibraryType type)
        {
            string file = qkb.FileOf(shortName, type);
            if (!File.Exists(file))
            {
                throw new FileNotFoundException(string.Format("The library '{0}' does not exist.", shortName), file);
            }
            File.Delete(file);
        }

        public ILibrary GetLibrary(string shortName, LibraryType type, bool forWrite)
        {
            string file = qkb.FileOf(shortName, type);
            if (!File.Exists(file))
            {
                throw new FileNotFoundException(string.Format("The library '{0}' does not exist.", shortName), file);
            }
            return new Library(qkb, file);
        }
    }
}
