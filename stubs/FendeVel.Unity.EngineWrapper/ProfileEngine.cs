// Stand-in for the profile engine wrapper. The engine that reads profile reports out of a repository is
// not rebuilt: it finds none.
using System;
using System.Collections.Generic;

namespace FendeVel.Unity.EngineWrapper
{
    public class ProfileEngine
    {
        /// <summary>The profile reports of a repository for a table (none here).</summary>
        public List<ProfileReportInfo> ListReports(IntPtr repository, string dsnName, string catalogName, string schemaName, string tableName)
        {
            return new List<ProfileReportInfo>();
        }

        /// <summary>Whether a repository holds a profile report of a table, with its address and time (never, here).</summary>
        public bool ReportExists(IntPtr repository, string dsnName, string catalogName, string schemaName, string tableName, ref string url, ref DateTime modified)
        {
            return false;
        }
    }
}
