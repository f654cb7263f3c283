// Stand-in for the native definition engine wrapper: Vault, the engine's view of the QKB folder. It lists the library files
// found on disk, keeps the categories and definition names the program registers, and raises Changed when the folder changes.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace FendeVel.BlueFusionPP
{
    public delegate void VaultChangedHandler(VaultFile file, WatcherChangeTypes change, DateTime when);

    public partial class Vault
    {
        private static readonly Vault instance = new Vault();
        private readonly Dictionary<string, AbbrevDescDictionary> categories = new Dictionary<string, AbbrevDescDictionary>(StringComparer.OrdinalIgnoreCase);
        private readonly StringCollection definitionNames = new StringCollection();
        private FileSystemWatcher watcher;
        private string path;

        public static Vault Instance() { return instance; }

        public VaultChangedHandler Changed;
        public bool ChangedEventEnabled { get; set; }

        /// <summary>Opens the QKB folder: watches it for changes (the temp folder is where the engine would keep its work files).</summary>
        public void Create(string qkbPath, string tempPath)
        {
            Release();
            path = qkbPath;
            if (!string.IsNullOrEmpty(qkbPath) && Directory.Exists(qkbPath))
            {
                watcher = new FileSystemWatcher(qkbPath) { IncludeSubdirectories = true };
                watcher.Created += (s, e) => Raise(e.FullPath, e.ChangeType);
                watcher.Changed += (s, e) => Raise(e.FullPath, e.ChangeType);
                watcher.Deleted += (s, e) => Raise(e.FullPath, e.ChangeType);
                watcher.EnableRaisingEvents = true;
            }
        }

        public void Release()
        {
            if (watcher != null) { watcher.Dispose(); watcher = null; }
            path = null;
        }

        private void Raise(string fullPath, WatcherChangeTypes change)
        {
            var handler = Changed;
            if (ChangedEventEnabled && handler != null) handler(new VaultFile(fullPath), change, DateTime.Now);
        }

        private List<VaultFile> List(string extension)
        {
            var result = new List<VaultFile>();
            if (path != null && Directory.Exists(path))
            {
                foreach (var f in Directory.GetFiles(path, "*" + extension, SearchOption.AllDirectories)) result.Add(new VaultFile(f));
            }
            return result;
        }

        public List<VaultFile> GetChopTables(string locale, VaultFileFilter filter) { return List(".chp"); }
        public List<VaultFile> GetGrammars(string locale, VaultFileFilter filter) { return List(".gmr"); }
        public List<VaultFile> GetPhonetx(string locale, VaultFileFilter filter) { return List(".phx"); }
        public List<VaultFile> GetRegexlibs(string locale, VaultFileFilter filter) { return List(".rgx"); }
        public List<VaultFile> GetSchemes(string locale, VaultFileFilter filter) { return List(".sch"); }
        public List<VaultFile> GetVocabs(string locale, VaultFileFilter filter) { return List(".vcb"); }

        /// <summary>Splits a short file name "scheme.ext" into its extension and scheme name; 0 when it has both.</summary>
        public int GetInfoFromShortFilename(string shortName, ref string extension, ref string scheme)
        {
            if (string.IsNullOrEmpty(shortName)) return -1;
            extension = Path.GetExtension(shortName).TrimStart('.');
            scheme = Path.GetFileNameWithoutExtension(shortName);
            return extension.Length > 0 && scheme.Length > 0 ? 0 : -1;
        }

        /// <summary>The categories of a library (the categories known to every library when null).</summary>
        public AbbrevDescDictionary CategoriesOf(string library)
        {
            AbbrevDescDictionary d;
            if (categories.TryGetValue(library ?? string.Empty, out d)) return d;
            return new AbbrevDescDictionary();
        }

        public void SetCategories(string library, AbbrevDescDictionary dictionary) { categories[library ?? string.Empty] = dictionary; }

        public StringCollection DefinitionNames() { return definitionNames; }
    }
}
