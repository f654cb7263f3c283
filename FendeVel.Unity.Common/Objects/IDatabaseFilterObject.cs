using System.Collections.Generic;

namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// What one connection's listing shows: schema and table name filters (include 0 or exclude 1), a
    /// table type, and the most objects listed.
    /// </summary>
    public interface IDatabaseFilterObject
    {
        bool IsSchemaFilterChecked { get; set; }
        int SchemaFilter { get; set; }
        string SchemaName { get; set; }
        bool IsTableFilterChecked { get; set; }
        int TableFilter { get; set; }
        string TablePrefix { get; set; }
        string TableSuffix { get; set; }
        string TableSubstring { get; set; }
        IList<string> TablePrefixList { get; set; }
        IList<string> TableSuffixList { get; set; }
        IList<string> TableSubstringList { get; set; }
        bool IsTableTypeFilterChecked { get; set; }
        string TableType { get; set; }
        bool IsMaxObsFilterChecked { get; set; }
        int MaxObs { get; set; }
        bool IsEmptyFilterDefined { get; }
    }
}
