/*
 * Declares the settable details of a data connection, with change notification, on top of the
 * read-only entity view.
 */
using System.ComponentModel;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Objects
{
    /// <summary>A data connection: a registered DSN or a federation server.</summary>
    public interface IDatabaseConnection : IEntity, INotifyPropertyChanged
    {
        /// <summary>
        /// Redeclared with setters; these hide the read-only Name and ID of IEntity, so code
        /// holding only an IEntity still sees getters alone.
        /// </summary>
        new string Name { get; set; }
        new string ID { get; set; }
        DatabaseConnectionDetailTypes DbDACType { get; set; }
        DatabaseConnectionDetailTypes DbConnectionDetailColType { get; set; }
        DatabaseTypes DbType { get; set; }
        string SavedCredentials { get; set; }
        string Description { get; set; }
        string IconName { get; set; }
        bool IsDomainSupported { get; set; }
        string Domain { get; set; }
        bool ExpandFedDsn { get; set; }
        IDatabaseFilterObject Filter { get; set; }
        IDataURI PathURI { get; set; }
    }
}
