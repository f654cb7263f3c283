// Stand-in for the native definition engine wrapper: Locale, an activated locale of the open QKB. It holds the data
// types and definitions of its locale file (see LocaleFile) and writes them back on save.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.BlueFusionPP
{
    public class Locale
    {
        private const int MaxNameLength = 80;
        private readonly string iso;
        private readonly string description;
        private readonly string parentIso;
        private readonly List<Datatype> datatypes;
        private readonly List<Definition> definitions;
        private readonly LoadErrors loadErrors = new LoadErrors();

        internal Qkb Engine { get; private set; }

        internal Locale(Qkb engine, string iso)
        {
            Engine = engine;
            this.iso = iso;
            var entries = LocaleFile.Read(LocaleFile.PathFor(engine.Path, iso));
            description = LocaleFile.Value(entries, "description");
            parentIso = LocaleFile.Value(entries, "parent");
            datatypes = ReadDatatypes(entries);
            definitions = ReadDefinitions(entries, datatypes, loadErrors);
        }

        private List<Datatype> ReadDatatypes(List<KeyValuePair<string, string>> entries)
        {
            return entries.Where(e => e.Key == "datatype").Select(e => LocaleFile.Fields(e.Value, 3))
                .Select(f => Datatype.Create(this, f[0], LocaleFile.List(f[1]), f[2] == "fixed")).ToList();
        }

        private List<Definition> ReadDefinitions(List<KeyValuePair<string, string>> entries, List<Datatype> own, LoadErrors errors)
        {
            var result = new List<Definition>();
            foreach (var entry in entries.Where(e => e.Key == "definition"))
            {
                string[] f = LocaleFile.Fields(entry.Value, 8);
                int kind;
                if (!int.TryParse(f[0], out kind) || !Enum.IsDefined(typeof(DefinitionType), kind))
                {
                    errors?.Add(string.Format("Definition '{0}': unknown definition type '{1}'.", f[2], f[0]));
                    continue;
                }
                Datatype dt = own.FirstOrDefault(d => d.GetName() == f[1]) ?? FindParentDatatype(f[1]);
                if (dt == null)
                {
                    errors?.Add(string.Format("Definition '{0}': unknown data type '{1}'.", f[2], f[1]));
                    continue;
                }
                var def = Definition.Create(this, dt, (DefinitionType)kind, f[2]);
                def.Fixed = f[7] == "fixed";
                def.SetOwner(f[3]);
                def.SetDeprecated(f[4] == "1", f[5]);
                def.Uses = LocaleFile.List(f[6]);
                result.Add(def);
            }
            return result;
        }

        private Datatype FindParentDatatype(string name)
        {
            Locale parent = GetParent();
            return parent == null ? null : parent.GetDatatypes(true).FirstOrDefault(d => d.GetName() == name);
        }

        internal List<Datatype> ReadStoredDatatypes()
        {
            return ReadDatatypes(LocaleFile.Read(LocaleFile.PathFor(Engine.Path, iso)));
        }

        internal List<Definition> ReadStoredDefinitions()
        {
            var entries = LocaleFile.Read(LocaleFile.PathFor(Engine.Path, iso));
            return ReadDefinitions(entries, ReadDatatypes(entries), null);
        }

        internal IEnumerable<Definition> Definitions { get { return definitions; } }

        public string GetISOName() { return iso; }

        public string GetDescription() { return string.IsNullOrEmpty(description) ? iso : description; }

        public Locale GetParent()
        {
            return string.IsNullOrEmpty(parentIso) ? null : Engine.TryActivateLocale(parentIso);
        }

        public bool GetIsReadOnly() { return Engine.IsReadOnly; }

        public LoadErrors GetLoadErrors() { return loadErrors; }

        public string GetDescriptionFromISO(string isoName) { return Engine.GetDescriptionFromISO(isoName); }

        private IEnumerable<Locale> Chain(bool includeParents)
        {
            for (Locale l = this; l != null; l = includeParents ? l.GetParent() : null)
            {
                yield return l;
            }
        }

        public List<Datatype> GetDatatypes(bool includeParentDatatypes)
        {
            return Chain(includeParentDatatypes).SelectMany(l => l.datatypes).ToList();
        }

        public List<Definition> GetDefinitions(Datatype datatype, DefinitionType type, bool includeParentDefinitions)
        {
            return Chain(includeParentDefinitions).SelectMany(l => l.definitions)
                .Where(d => d.GetDefinitionType() == type && (datatype == null || d.GetDatatypeName() == datatype.GetName())).ToList();
        }

        public Definition FindDefinitionByName(Datatype datatype, DefinitionType type, string name)
        {
            return GetDefinitions(datatype, type, true).FirstOrDefault(d => d.GetName() == name);
        }

        public Datatype AddDatatype(string name)
        {
            var dt = Datatype.Create(this, name, Enumerable.Empty<string>(), false);
            datatypes.Add(dt);
            return dt;
        }

        public Definition AddDefinition(Datatype datatype, DefinitionType type, string name)
        {
            var def = Definition.Create(this, datatype, type, name);
            definitions.Add(def);
            return def;
        }

        public Datatype CopyDatatypeDeep(Datatype source, string prefix, string suffix)
        {
            var dt = Datatype.Create(this, prefix + source.GetName() + suffix, source.GetTokens().Select(t => t.GetName()), false);
            datatypes.Add(dt);
            return dt;
        }

        public Definition CopyDefinition(Definition source, string prefix, string suffix)
        {
            Definition def = AddDefinition(source.GetDatatype(), source.GetDefinitionType(), prefix + source.GetName() + suffix);
            def.SetOwner(source.GetOwner());
            def.Uses = source.Uses.ToList();
            return def;
        }

        public void RemoveDatatype(string name, bool removeFromDisk)
        {
            datatypes.RemoveAll(d => d.GetName() == name);
        }

        public void RemoveDefinition(DefinitionType type, string name, bool removeFromDisk)
        {
            definitions.RemoveAll(d => d.GetDefinitionType() == type && d.GetName() == name);
        }

        private static CheckNameResult CheckName(string name, IEnumerable<string> existing)
        {
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
            {
                return CheckNameResult.Empty;
            }
            if (name.Length > MaxNameLength)
            {
                return CheckNameResult.TooLong;
            }
            if (name.IndexOfAny(new[] { '|', ',', '\r', '\n', '=' }) >= 0)
            {
                return CheckNameResult.InvalidCharacters;
            }
            if (existing.Any(e => string.Equals(e, name, StringComparison.OrdinalIgnoreCase)))
            {
                return CheckNameResult.Duplicated;
            }
            return CheckNameResult.OK;
        }

        public CheckNameResult CheckDefinitionName(DefinitionType type, string name)
        {
            return CheckName(name, definitions.Where(d => d.GetDefinitionType() == type).Select(d => d.GetName()));
        }

        public CheckNameResult CheckDatatypeName(string name)
        {
            CheckNameResult result = CheckName(name, datatypes.Select(d => d.GetName()));
            return result == CheckNameResult.OK && name.Contains("  ") ? CheckNameResult.QkbCheckNameMultipleSpaces : result;
        }

        public CheckNameResult CheckDatatypeTokenName(string datatypeName, string tokenName)
        {
            Datatype dt = GetDatatypes(true).FirstOrDefault(d => d.GetName() == datatypeName);
            return CheckName(tokenName, dt == null ? Enumerable.Empty<string>() : dt.GetTokens().Select(t => t.GetName()));
        }

        /// <summary>Writes the locale file: its own lines first, then the data types and definitions it holds now.</summary>
        internal void Save()
        {
            string file = LocaleFile.PathFor(Engine.Path, iso);
            var lines = LocaleFile.Read(file).Where(e => e.Key != "datatype" && e.Key != "definition")
                .Select(e => e.Key + "=" + e.Value).ToList();
            lines.AddRange(datatypes.Select(d => "datatype=" + d.Serialize()));
            lines.AddRange(definitions.Select(d => "definition=" + d.Serialize()));
            System.IO.File.WriteAllLines(file, lines);
        }
    }
}
