// Stand-in for the native definition engine wrapper: Qkb, the engine's one instance over a QKB folder. It reads the
// locales from the folder it is pointed at (see LocaleFile), keeps the activated ones, marks the folder as locked
// by this process while it holds it for writing (file "dfx.lock" with the owner), and writes the locales on save.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace FendeVel.BlueFusionPP
{
    public partial class Qkb
    {
        internal const string LockFileName = "dfx.lock";
        private static Qkb instance;
        private static readonly object sync = new object();
        private readonly Dictionary<string, Locale> locales = new Dictionary<string, Locale>(StringComparer.OrdinalIgnoreCase);
        private bool holdsLock;

        internal string Path { get; private set; }
        internal bool IsReadOnly { get; private set; }

        public static bool InstanceExists()
        {
            return instance != null;
        }

        public static Qkb Instance()
        {
            return Instance(true);
        }

        /// <summary>The one engine instance, made on first use (the flag's meaning is not known from the callers).</summary>
        public static Qkb Instance(bool flag)
        {
            lock (sync)
            {
                if (instance == null)
                {
                    instance = new Qkb();
                }
                return instance;
            }
        }

        private static string Owner
        {
            get { return Environment.MachineName + ":" + Process.GetCurrentProcess().Id; }
        }

        /// <summary>Points the engine at a QKB folder; for writing it takes the folder's lock unless another holds it.</summary>
        public void Open(string path, bool readOnly)
        {
            if (!Directory.Exists(path))
            {
                throw new BFExceptionSingle(string.Format("The QKB folder '{0}' does not exist.", path));
            }
            Path = path;
            locales.Clear();
            IsReadOnly = readOnly || GetIsLockedByOther(path);
            if (!IsReadOnly)
            {
                try
                {
                    File.WriteAllText(System.IO.Path.Combine(path, LockFileName), Owner);
                    holdsLock = true;
                }
                catch (Exception)
                {
                    IsReadOnly = true;
                }
            }
        }

        /// <summary>Lets go of the folder (and its lock) and ends this instance.</summary>
        public void Release()
        {
            lock (sync)
            {
                if (holdsLock && Path != null)
                {
                    try { File.Delete(System.IO.Path.Combine(Path, LockFileName)); } catch (IOException) { }
                }
                holdsLock = false;
                locales.Clear();
                Path = null;
                if (instance == this)
                {
                    instance = null;
                }
            }
        }

        public bool GetIsLockedByOther(string path)
        {
            string file = System.IO.Path.Combine(path, LockFileName);
            if (!File.Exists(file))
            {
                return false;
            }
            return File.ReadAllText(file).Trim() != Owner;
        }

        public List<LocalePair> AvailableLocalesFromPath(string path, bool checkLocks, bool reserved)
        {
            if (!Directory.Exists(path))
            {
                throw new BFExceptionSingle(string.Format("The QKB folder '{0}' does not exist.", path));
            }
            bool locked = GetIsLockedByOther(path);
            return LocaleFile.IsoNames(path).Select(iso =>
            {
                var entries = LocaleFile.Read(LocaleFile.PathFor(path, iso));
                string description = LocaleFile.Value(entries, "description");
                return new LocalePair(iso, LocaleFile.Value(entries, "parent"), description.Length > 0 ? description : iso, false, locked);
            }).ToList();
        }

        public string GetDescriptionFromISO(string iso)
        {
            if (Path != null)
            {
                string description = LocaleFile.Value(LocaleFile.Read(LocaleFile.PathFor(Path, iso)), "description");
                if (description.Length > 0)
                {
                    return description;
                }
            }
            return iso;
        }

        public Locale ActivateLocale(string iso)
        {
            if (Path == null)
            {
                throw new BFExceptionSingle("No QKB is open.");
            }
            Locale locale = TryActivateLocale(iso);
            if (locale == null)
            {
                throw new BFExceptionSingle(string.Format("The locale '{0}' is not in the QKB '{1}'.", iso, Path));
            }
            return locale;
        }

        internal Locale TryActivateLocale(string iso)
        {
            Locale locale;
            if (!locales.TryGetValue(iso, out locale) && Path != null && File.Exists(LocaleFile.PathFor(Path, iso)))
            {
                locale = new Locale(this, iso);
                locales[iso] = locale;
            }
            return locale;
        }

        /// <summary>Whether a definition of an activated locale uses the library.</summary>
        public bool LibraryIsLoaded(string fileShortName)
        {
            return locales.Values.SelectMany(l => l.Definitions).Any(d => d.Uses.Contains(fileShortName));
        }

        public void UsageOfLibrary(string fileShortName, string localeIso, bool recursive, ref List<UserOfFileLoaded> loaded, ref List<UserOfFileNotLoaded> notLoaded)
        {
            FindUsers(d => d.Uses.Contains(fileShortName), fileShortName, loaded, notLoaded);
        }

        /// <summary>The definitions that match: those of activated locales as loaded users, the others from the locale files.</summary>
        internal void FindUsers(Func<Definition, bool> uses, string token, List<UserOfFileLoaded> loaded, List<UserOfFileNotLoaded> notLoaded)
        {
            foreach (Locale locale in locales.Values)
            {
                loaded.AddRange(locale.Definitions.Where(uses).Select(d => new UserOfFileLoaded(d, token)));
            }
            if (Path == null)
            {
                return;
            }
            foreach (string iso in LocaleFile.IsoNames(Path).Where(i => !locales.ContainsKey(i)))
            {
                Locale stored = new Locale(this, iso);
                notLoaded.AddRange(stored.Definitions.Where(uses).Select(d => new UserOfFileNotLoaded
                {
                    definition = d.GetName(),
                    locale = iso,
                    type = d.GetDefinitionType(),
                    token = token
                }));
            }
        }

        public void Save()
        {
            if (IsReadOnly)
            {
                throw new BFExceptionSingle(string.Format("The QKB '{0}' is open read-only.", Path));
            }
            foreach (Locale locale in locales.Values)
            {
                locale.Save();
            }
        }

        /// <summary>The program tracks pending changes itself; this engine keeps no flags of its own to clear.</summary>
        public void ClearDirtyFlags()
        {
        }
    }
}
