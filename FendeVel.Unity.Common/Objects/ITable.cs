/*
 * Declares a table with its connection and schema container, columns, linked tables, primary,
 * unique and foreign keys, indexes and descriptive text, raising change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Objects
{
    /// <summary>A database table with its columns, keys and indexes, loaded on demand.</summary>
    public interface ITable : IEntity, INotifyPropertyChanged
    {
        /// <summary>
        /// Settable Name and ID hide IEntity's read-only ones.
        /// </summary>
        new string Name { get; set; }
        new string ID { get; set; }
        IDatabaseConnection Database { get; set; }
        IDatabaseContainer Schema { get; set; }
        /// <summary>
        /// Read-only here, while Schema itself can be set.
        /// </summary>
        string SchemaName { get; }
        bool IsUpdateTarget { get; set; }
        IList<IColumn> Columns { get; set; }
        IList<ITable> LinkedTables { get; set; }
        IList<IKey> ForeignKeys { get; set; }
        IList<IKey> AssociatedForeignKeys { get; set; }
        IList<IKey> UniqueKeys { get; set; }
        IKey PrimaryKey { get; set; }
        IList<IIndex> Indexes { get; set; }
        bool Cached { get; set; }
        string Description { get; set; }
        string TableType { get; set; }
        bool TableProfiled { get; set; }
        string DbQuoteCharacter { get; set; }
        IDataURI PathURI { get; set; }
        void Refresh();
    }
}
