using System.Collections.Generic;
using System.ComponentModel;

namespace FendeVel.Unity.Common.Objects
{
    /// <summary>A primary or foreign key: the columns of the primary table and, for a foreign key, of the secondary table.</summary>
    public interface IKey : IEntity, INotifyPropertyChanged
    {
        new string Name { get; set; }
        ITable PrimaryTable { get; set; }
        ITable SecondaryTable { get; set; }
        IList<IColumn> PrimaryTableColumns { get; set; }
        IList<IColumn> SecondaryTableColumns { get; set; }
        KeyTypeConstants TypeOfKey { get; set; }
    }
}
