using System;
using System.Text;

namespace FendeVel.Unity.Repository
{
    /// <summary>
    /// A repository address "scheme://part/part/...". Data addresses ("dfd" for a DSN, "dff" for a
    /// federation server's DSN, "Data" for the data root) carry seven parts: hub, DSN type, DSN, catalog,
    /// schema, table and column, each escaped, so a parsed address gives back the parts it was built from.
    /// </summary>
    public partial class PathURL
    {
        protected const string SchemeSeparator = "://";
        private readonly string scheme;
        private readonly string[] parts;

        protected PathURL(string scheme, string[] parts)
        {
            this.scheme = scheme ?? "";
            this.parts = parts ?? new string[0];
        }

        public string Scheme { get { return scheme; } }

        protected string Part(int index)
        {
            return index < parts.Length ? (parts[index] ?? "") : "";
        }

        public override string ToString()
        {
            var sb = new StringBuilder(scheme).Append(SchemeSeparator);
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                    sb.Append('/');
                sb.Append(Uri.EscapeDataString(parts[i] ?? ""));
            }
            return sb.ToString();
        }

        public override bool Equals(object obj)
        {
            var other = obj as PathURL;
            return other != null && other.ToString() == ToString();
        }

        public override int GetHashCode() { return ToString().GetHashCode(); }

        /// <summary>The data address of a database object.</summary>
        public static IDataURI GetDataURI(string scheme, string dataHub, string dsn, string dsnType, string catalog, string schema, string table, string column)
        {
            return new DataURI(scheme, new[] { dataHub, dsnType, dsn, catalog, schema, table, column });
        }

        /// <summary>Reads an address; a data address comes back as an IDataURI. Null when the text has no scheme.</summary>
        public static PathURL ParseURI(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            int sep = text.IndexOf(SchemeSeparator, StringComparison.Ordinal);
            if (sep <= 0)
                return null;
            string scheme = text.Substring(0, sep);
            string[] parts = text.Substring(sep + SchemeSeparator.Length).Split('/');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = Uri.UnescapeDataString(parts[i]);
            if (DataURI.IsDataScheme(scheme))
            {
                if (parts.Length != DataURI.PartCount)
                    return null;
                return new DataURI(scheme, parts);
            }
            return new PathURL(scheme, parts);
        }

        public static PathURL ParsePathURL(string text)
        {
            return ParseURI(text);
        }
    }
}
