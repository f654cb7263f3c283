/*
 * Extends version info with full and formatted version and product version strings, revision
 * parts, a settable secured flag, database, library and repository lists, and an authorization
 * server connection string.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.Common.Objects
{
    public interface IServerVersionInfoEx : IServerVersionInfo
    {
        string FullVersion { get; }
        string FormattedVersion { get; }
        /// <summary>
        /// These hide the base interface's Major and Minor; one public property in an
        /// implementation can satisfy both.
        /// </summary>
        int Major { get; }
        int Minor { get; }
        int Revision { get; }
        string FullProductVersion { get; }
        string FormattedProductVersion { get; }
        int ProductMajor { get; }
        int ProductMinor { get; }
        int ProductRevision { get; }
        bool IsSecured { get; set; }
        IList<string> DatabaseVersions { get; }
        IList<string> LibraryVersions { get; }
        IList<IDMSRepositoryInfo> RepositoryInfoColl { get; }
        string AuthServerConnectionString { get; }
    }
}
