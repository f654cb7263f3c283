using System;

namespace FendeVel.Unity.Repository
{
    /// <summary>A PathURL that names a database object (see PathURL).</summary>
    public class DataURI : PathURL, IDataURI
    {
        /// <summary>
        /// ParseURI returns null for a data address with any other number of parts.
        /// </summary>
        internal const int PartCount = 7;

        internal DataURI(string scheme, string[] parts) : base(scheme, parts) { }

        internal static bool IsDataScheme(string scheme)
        {
            // The comparison is case-sensitive, so "data" is not a data scheme.
            return scheme == "dfd" || scheme == "dff" || scheme == "Data";
        }

        public bool IsDataHubURI { get { return Scheme == "dff"; } }
        public string DataHub { get { return Part(0); } }
        /// <summary>
        /// The part order is hub, DSN type, DSN. GetDataURI passes dsnType before dsn to match it.
        /// </summary>
        public string DSNType { get { return Part(1); } }
        public string DSN { get { return Part(2); } }
        public string Catalog { get { return Part(3); } }
        public string Schema { get { return Part(4); } }
        public string Table { get { return Part(5); } }
        public string Column { get { return Part(6); } }
    }
}
