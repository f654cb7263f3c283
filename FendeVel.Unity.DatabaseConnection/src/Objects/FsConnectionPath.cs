/*
 * Holds the parts of a path to a database object, from hub and data source name through catalog
 * and schema down to table, with its object type; Dispose does nothing.
 */
using System;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.EngineWrapper.Objects;

namespace FendeVel.Unity.DatabaseConnection.Objects
{
    public class FsConnectionPath : IDisposable, IFsConnectionPath
    {
        public FsConnectionPath() {}

        public void Dispose() {}

        public DbObjectType ObjType { get; set; }

        public string HubName { get; set; }

        public string DsnName { get; set; }

        public string DsnType { get; set; }

        public string Catalog { get; set; }

        public string Schema { get; set; }

        public string Table { get; set; }
    }
}
