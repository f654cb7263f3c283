using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Windows.Forms.FilterConnectionView
{
    /// <summary>
    /// The filter of one connection's listing. Name lists are comma-separated text (TablePrefix, ...);
    /// the *List properties hold the entries the table listing searches with.
    /// </summary>
    public class DatabaseFilterObject : IDatabaseFilterObject
    {
        public DatabaseFilterObject()
        {
            SchemaName = "";
            TablePrefix = "";
            TableSuffix = "";
            TableSubstring = "";
            TableType = "";
        }

        public bool IsSchemaFilterChecked { get; set; }
        /// <summary>0 includes the listed schemas, 1 excludes them.</summary>
        public int SchemaFilter { get; set; }
        public string SchemaName { get; set; }
        public bool IsTableFilterChecked { get; set; }
        /// <summary>0 includes the matching tables, 1 excludes them.</summary>
        public int TableFilter { get; set; }
        public string TablePrefix { get; set; }
        public string TableSuffix { get; set; }
        public string TableSubstring { get; set; }
        public IList<string> TablePrefixList { get; set; }
        public IList<string> TableSuffixList { get; set; }
        public IList<string> TableSubstringList { get; set; }
        public bool IsTableTypeFilterChecked { get; set; }
        public string TableType { get; set; }
        public bool IsMaxObsFilterChecked { get; set; }
        public int MaxObs { get; set; }

        /// <summary>A filter that is defined but checks nothing: the connection lists everything.</summary>
        public bool IsEmptyFilterDefined
        {
            get { return !IsSchemaFilterChecked && !IsTableFilterChecked && !IsTableTypeFilterChecked && !IsMaxObsFilterChecked; }
        }
    }
}
