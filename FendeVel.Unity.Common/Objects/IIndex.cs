/*
 * Declares a table index with its columns, qualifier, uniqueness, kind, sort sequence and filter
 * condition, and announces property changes.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace FendeVel.Unity.Common.Objects
{
    /// <summary>An index of a table.</summary>
    public interface IIndex : IEntity, INotifyPropertyChanged
    {
        /// <summary>
        /// Hides IEntity's read-only Name with a settable one.
        /// </summary>
        new string Name { get; set; }
        ITable Table { get; set; }
        IList<IColumn> Columns { get; set; }
        string Qualifier { get; set; }
        bool IsUnique { get; set; }
        IndexType TypeOfIndex { get; set; }
        string SortSequence { get; set; }
        string FilterCondition { get; set; }
    }
}
