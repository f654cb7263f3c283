// Stand-in for the native definition engine wrapper: Definition, its place in a locale (kind, locale, deprecation,
// what it uses), as the QKB's locale files hold it (see LocaleFile).
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.BlueFusionPP
{
    public partial class Definition
    {
        private DefinitionType kind = DefinitionType.dntUNKNOWN;
        private Locale locale;
        private bool deprecated;
        private string replacement = string.Empty;
        internal List<string> Uses = new List<string>();
        internal bool Fixed;

        internal static Definition Create(Locale locale, Datatype datatype, DefinitionType kind, string name)
        {
            var def = new Definition { locale = locale, kind = kind };
            def.SetDatatype(datatype);
            def.SetName(name);
            return def;
        }

        public Locale GetLocale() { return locale; }

        internal string GetDatatypeName() { return GetDatatype() == null ? string.Empty : GetDatatype().GetName(); }

        public DefinitionType GetDefinitionType() { return kind; }

        public bool GetDeprecated(ref string replacementName)
        {
            replacementName = replacement;
            return deprecated;
        }

        public void SetDeprecated(bool value, string replacementName)
        {
            deprecated = value;
            replacement = replacementName ?? string.Empty;
        }

        /// <summary>A definition shipped with the QKB (marked fixed in its locale file) stays.</summary>
        public bool CanBeRemoved() { return !Fixed; }

        /// <summary>Takes what this definition has in its locale file again.</summary>
        public void ReloadFromDisk()
        {
            Definition stored = locale.ReadStoredDefinitions().FirstOrDefault(d => d.kind == kind && d.GetName() == GetName());
            if (stored != null)
            {
                SetOwner(stored.GetOwner());
                deprecated = stored.deprecated;
                replacement = stored.replacement;
                Uses = stored.Uses;
            }
        }

        /// <summary>The definitions that use this one.</summary>
        public void UsedBy(bool recursive, ref List<UserOfFileLoaded> loaded, ref List<UserOfFileNotLoaded> notLoaded)
        {
            string name = GetName();
            locale.Engine.FindUsers(d => d.Uses.Contains(name), name, loaded, notLoaded);
        }

        internal string Serialize()
        {
            return string.Join("|", new[] { ((int)kind).ToString(), GetDatatypeName(), GetName(), GetOwner(), deprecated ? "1" : "0",
                replacement, string.Join(",", Uses), Fixed ? "fixed" : string.Empty });
        }
    }
}
