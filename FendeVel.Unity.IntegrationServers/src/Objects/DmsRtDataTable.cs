using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>
    /// Default implementation of a data table value
    /// </summary>
    public class DmsDataRow : IDmsDataRow
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DmsDataRow()
            : this(new List<string>())
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="values">List of data table values</param>
        public DmsDataRow(IList<string> values)
        {
            // The list is stored, not copied, so changes the caller makes to it show up in this
            // row.
            Values = values;
        }

        /// <summary>
        /// Readonly accessor to table values
        /// </summary>
        public IList<string> Values { get; set; }
    }

    /// <summary>
    /// Default implementation of a DMS rt data table object
    /// </summary>
    public class DmsRtDataTable : IDmsRtDataTable
    {
        /// <summary>
        /// Readonly accessor to field/column definitions
        /// </summary>
        public IList<IDmsFieldDefinition> FieldDefinitions { get; set; }

        /// <summary>
        /// Readonly accessor to table rows
        /// </summary>
        public IList<IDmsDataRow> Rows { get; set; }

        /// <summary>
        /// Creates an empty data table
        /// </summary>
        /// <returns></returns>
        public static DmsRtDataTable CreateEmptyDataTable()
        {
            // Both lists are created empty, so callers can enumerate them without a null check.
            return new DmsRtDataTable()
                {
                    FieldDefinitions = new List<IDmsFieldDefinition>(),
                    Rows = new List<IDmsDataRow>()
                };
        }
    }
}
