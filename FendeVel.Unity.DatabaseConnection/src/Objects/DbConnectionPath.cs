using System;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.EngineWrapper.Objects;

namespace FendeVel.Unity.DatabaseConnection.Objects
{
    /// <summary>
    /// Path object for database connection objects
    /// </summary>
    public class DbConnectionPath : FsConnectionPath, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DbConnectionPath"/> class.
        /// </summary>
        public DbConnectionPath() {}
    }
}
