/*
 * Describes a table column with settable metadata and change notification; the column points back
 * to its table and lists its indexes and keys, while Nullable is a string rather than a bool.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace FendeVel.Unity.Common.Objects
{
    /// <summary>A column of a table.</summary>
    public interface IColumn : IEntity, INotifyPropertyChanged
    {
        new string Name { get; set; }
        ITable Table { get; set; }
        string Description { get; set; }
        DataType DataType { get; set; }
        int Length { get; set; }
        bool PrimaryKey { get; set; }
        bool ForeignKey { get; set; }
        bool Indexed { get; set; }
        IList<IIndex> Indexes { get; set; }
        IList<IKey> Keys { get; set; }
        string DataTypeName { get; set; }
        int DecimalDigits { get; set; }
        string Nullable { get; set; }
    }
}
