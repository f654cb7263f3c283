// Stand-in for the profile engine wrapper: a profile report kept in a repository for a table.
using System;

namespace FendeVel.Unity.EngineWrapper
{
    public class ProfileReportInfo
    {
        public string url;
        public string dsnName;
        public string catalogName;
        public string schemaName;
        public string tableName;
        public DateTime modified;
    }
}
