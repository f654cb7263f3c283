using System;
using System.Collections.Generic;

namespace FendeVel.Unity.Repository
{
    /// <summary>
    /// Repository object types and the file extensions their files are stored with.
    /// </summary>
    public static class Types
    {
        private static readonly Dictionary<string, string> s_typesByExtension = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "djf", "ProcessJob" },
            { "ddf", "DataJob" },
            { "dmc", "ArchitectJob" },
            { "pfi", "ProfileJob" }
        };

        /// <summary>The type of the objects stored with an extension (with or without its dot); empty when none is.</summary>
        public static string getTypeForExtension(string extension)
        {
            string type;
            return s_typesByExtension.TryGetValue((extension ?? string.Empty).TrimStart('.'), out type) ? type : string.Empty;
        }
    }
}
