/*
 * Declares how table objects are made, connected to their database, and read for columns, keys,
 * linked tables and indexes. Most queries come in pairs: one takes only the table, and the other
 * also takes a DFConnection. With the connection form, several calls can share one connection
 * opened by Connect and closed by Disconnect.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>Builds table objects and fills them with columns, keys, linked tables and indexes.</summary>
    public interface ITableService : INavigationService<IEntity>
    {
        ITable MakeTable(string name, IDatabaseConnection database, IDatabaseContainer dbschema, string description, string tableType, string dbQuoteCharacter);
        /// <summary>
        /// Same as the six-argument form, with a dataHubDsnName added.
        /// </summary>
        ITable MakeTable(string name, IDatabaseConnection database, IDatabaseContainer dbschema, string description, string tableType, string dbQuoteCharacter, string dataHubDsnName);
        /// <summary>
        /// Builds the table from a URL string, resolved through the given path service instead of
        /// separate name, connection and schema arguments.
        /// </summary>
        ITable MakeTable(string url, IDatabaseConnectionPathURIService svcPathURI);
        ITable MakeFederationTable(IFsConnectionPath connPath);
        DFConnection Connect(ITable table);
        bool Disconnect(DFConnection connection);
        DatabaseTypes GetDatabaseType(DFConnection connection);
        /// <summary>
        /// Takes the connection explicitly; there is no table-only form.
        /// </summary>
        bool DoesTableExist(ITable table, DFConnection connection);
        void Refresh(ITable table);
        void Refresh(DFConnection connection, ITable table);
        IList<IColumn> GetColumns(ITable table);
        IList<IColumn> GetColumns(DFConnection connection, ITable table);
        IKey GetPrimaryKey(ITable table);
        IKey GetPrimaryKey(DFConnection connection, ITable table);
        /// <summary>
        /// Returns only the column names of the primary key, and has no connection form.
        /// </summary>
        IList<string> GetPrimaryKeyColNames(ITable table);
        IList<IKey> GetForeignKeysFromTable(ITable table);
        IList<IKey> GetForeignKeysFromTable(DFConnection connection, ITable table);
        IList<IKey> GetForeignKeysToTable(ITable table);
        IList<IKey> GetForeignKeysToTable(DFConnection connection, ITable table);
        /// <summary>
        /// Has only the connection form.
        /// </summary>
        IList<ITable> GetAllLinkedTables(DFConnection connection, ITable table);
        IList<IIndex> GetIndexesForTable(ITable table);
        IList<IIndex> GetIndexesForTable(DFConnection connection, ITable table);
        /// <summary>
        /// Returns whether a report was found; the job's address comes back through jobURL.
        /// </summary>
        bool GetMostRecentProfileReport(ITable table, out PathURL jobURL);
    }
}
