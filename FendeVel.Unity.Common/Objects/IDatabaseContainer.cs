/*
 * Declares a catalog or schema entry whose settable name, ID and type hide IEntity's read-only
 * ones, linked to its connection.
 */
using System.ComponentModel;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Objects
{
    /// <summary>A catalog or schema of a connection.</summary>
    public interface IDatabaseContainer : IEntity, INotifyPropertyChanged
    {
        new string Name { get; set; }
        new string ID { get; set; }
        new string Type { get; set; }
        string Catalog { get; set; }
        IDatabaseConnection DBase { get; set; }
        IDataURI PathURI { get; set; }
    }
}
