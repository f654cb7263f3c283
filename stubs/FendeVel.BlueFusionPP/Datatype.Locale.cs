// Stand-in for the native definition engine wrapper: Datatype, its place in a locale, as the QKB's locale files hold
// it (see LocaleFile).
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.BlueFusionPP
{
    public partial class Datatype
    {
        private Locale locale;
        internal bool Fixed;

        internal static Datatype Create(Locale locale, string name, IEnumerable<string> tokenNames, bool isFixed)
        {
            var dt = new Datatype { locale = locale, Fixed = isFixed };
            dt.SetName(name);
            foreach (string token in tokenNames)
            {
                dt.AddToken(token);
            }
            foreach (Token token in dt.GetTokens())
            {
                token.Fixed = isFixed;
            }
            return dt;
        }

        public Locale GetLocale() { return locale; }

        public void RemoveToken(Token token) { GetTokens().Remove(token); }

        /// <summary>A data type shipped with the QKB (marked fixed in its locale file) stays.</summary>
        public bool CanBeRemoved() { return !Fixed; }

        /// <summary>Takes the tokens this data type has in its locale file again.</summary>
        public void ReloadFromDisk()
        {
            Datatype stored = locale.ReadStoredDatatypes().FirstOrDefault(d => d.GetName() == GetName());
            if (stored != null)
            {
                GetTokens().Clear();
                GetTokens().AddRange(stored.GetTokens());
            }
        }

        /// <summary>Writes this data type's locale to its file.</summary>
        public void Save() { locale.Save(); }

        /// <summary>The definitions that are of this data type.</summary>
        public void UsedBy(bool recursive, ref List<UserOfFileLoaded> loaded, ref List<UserOfFileNotLoaded> notLoaded)
        {
            string name = GetName();
            locale.Engine.FindUsers(d => d.GetDatatypeName() == name, name, loaded, notLoaded);
        }

        internal string Serialize()
        {
            return GetName() + "|" + string.Join(",", GetTokens().Select(t => t.GetName())) + "|" + (Fixed ? "fixed" : string.Empty);
        }
    }
}
