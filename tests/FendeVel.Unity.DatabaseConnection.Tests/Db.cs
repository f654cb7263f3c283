/*
 * Creates the database connection service the way the module does, then finds connections and
 * tables in it by name. The static constructor sets the data access layer's home and config
 * folders to a new folder under the temp path. It does this before Service or the lookups first
 * run, so the DSNs and saved connections created in one test run stay in that run's folder. Table
 * goes from the connection named by Dsn to its "public" schema and then to a table by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DatabaseConnection.Services;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.Tests
{
    /// <summary>
    /// The service as the module creates it, with the two services the studio hands in (no federation server
    /// definitions, no open repositories). The data access layer keeps its own DSNs and saved connections in a
    /// folder of the test run.
    /// </summary>
    internal static class Db
    {
        internal const string Dsn = "ProgramTest";
        internal const string DriverString = "DRIVER={PostgreSQL Unicode};SERVER=127.0.0.1;PORT=5432;DATABASE=program;UID=program;PWD=program;";

        static Db()
        {
            // The "N" format gives the GUID as 32 hex digits with no hyphens, so every run gets a
            // distinct folder name.
            string home = Path.Combine(Path.GetTempPath(), "dac-009-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("FENDEVEL_DAC_HOME", home);
            Environment.SetEnvironmentVariable("FENDEVEL_CONFIG_DIR", Path.Combine(home, "config"));
        }

        private class NoDefinitions : IOMRServerDefinitionsService
        {
            /// <summary>
            /// Returns a new empty list for any definition type, so the service finds no federation
            /// server definitions.
            /// </summary>
            public List<IOMRServerDefinition> GetDefinitions(OMRServerDefinitionType type) { return new List<IOMRServerDefinition>(); }
        }

        private class NoRepositories : IRepositoryService
        {
            /// <summary>
            /// The service sees no repositories, and any entity lookup gives null.
            /// </summary>
            public IList<IRepository> Repositories { get { return new List<IRepository>(); } }
            public IRepositoryObject GetRepositoryObject(IRepositoryEntity entity) { return null; }
        }

        internal static DatabaseConnectionService Service()
        {
            return new DatabaseConnectionService(new NoRepositories(), new NoDefinitions());
        }

        internal static IDatabaseConnection Connection(DatabaseConnectionService svc, string name)
        {
            // Returns null when no connection has that exact name.
            return svc.DatabaseConnections.Cast<IDatabaseConnection>().FirstOrDefault(c => c.Name == name);
        }

        internal static ITable Table(DatabaseConnectionService svc, string name)
        {
            var conn = Connection(svc, Dsn);
            // First throws if the connection has no "public" schema, and likewise below if no
            // table has the name.
            var schema = svc.GetChildren(conn).First(e => e.Name == "public");
            return svc.GetChildren(schema).OfType<ITable>().First(t => t.Name == name);
        }
    }
}
