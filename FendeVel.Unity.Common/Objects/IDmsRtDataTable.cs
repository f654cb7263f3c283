/*
 * A result table: its field definitions and its rows of string values.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDmsRtDataTable
    {
        IList<IDmsFieldDefinition> FieldDefinitions { get; set; }
        IList<IDmsDataRow> Rows { get; set; }
    }
}
