/*
 * One row of a result table, its values held as strings.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDmsDataRow
    {
        IList<string> Values { get; set; }
    }
}
