/*
 * Contract pairing builders of data URIs for database objects with parsers and comparisons.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>Builds, reads and compares the data URIs of database objects.</summary>
    public interface IDatabaseConnectionPathURIService
    {
        /// <summary>
        /// The hub variant takes the same parts plus a hub name; both take the object type first
        /// and the DSN type after the DSN name.
        /// </summary>
        IDataURI BuildHubPathURI(string objType, string tableName, string schemaName, string catName, string dsnName, string dsnType, string hubName);
        IDataURI BuildPathURI(string objType, string tableName, string schemaName, string catName, string dsnName, string dsnType);
        IDataURI BuildDataRootUri();
        /// <summary>
        /// Parsing accepts the URI as text or as an IDataURI.
        /// </summary>
        IFsConnectionPath PopulatePathURI(string pathURI);
        IFsConnectionPath PopulatePathURI(IDataURI uri);
        bool IsUriMatch(IDataURI sourceUri, IDataURI targetUri);
        bool IsDataRoot(IDataURI searchItem);
        bool IsParentUri(IDataURI sourceUri, IDataURI targetUri);
        DataUriTypes GetDataURIType(IDataURI uri);
    }
}
