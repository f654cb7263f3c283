using System;
using System.Collections.ObjectModel;
using System.Windows;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The list of a connection's (or catalog's) schemas or tables, with its filter line.</summary>
    public interface IDBItemsListSubPresenter : IDisposable
    {
        object View { get; }
        object Model { get; set; }
        ReadOnlyCollection<IDatabaseContainer> SchemaConnectionItems { get; }
        ReadOnlyCollection<ITable> TableConnectionItems { get; }
        Visibility DataFilterVisible { get; }
    }
}
