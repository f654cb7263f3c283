/*
 * Tests the rules and failure paths of the database connection services against the ProgramTest
 * DSN. Filter tests save a filter for the DSN, browse the public schema, and delete the filter in
 * a finally block, so each listing sees only its own filter. The DSNs, temporary DSN files and
 * cached credentials made here are removed the same way. The error tests check which failures come
 * back as DFDataAccessException, which as a plain Exception, and which as null or an empty list.
 */
using System;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.DatabaseConnection.Services;
using FendeVel.Unity.DatabaseConnection.Views.DataSample;
using FendeVel.Windows.Forms.FilterConnectionView;
using Xunit;

namespace FendeVel.Unity.DatabaseConnection.Tests
{
    /// <summary>The rules and error paths the jobs rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Saves the filter, lists the sorted table names of public, and deletes the filter even
        /// when listing throws. It returns null when the connection has no children at all, which
        /// the schema filter case relies on.
        /// </summary>
        private static string[] TablesWith(DatabaseConnectionFilterService filters, DatabaseFilterObject filter)
        {
            filters.SaveFilter(Db.Dsn, "ODBC", filter);
            try
            {
                var svc = Db.Service();
                var children = svc.GetChildren(Db.Connection(svc, Db.Dsn));
                if (children == null)
                    return null;
                return svc.GetChildren(children.First(s => s.Name == "public")).Select(t => t.Name).OrderBy(n => n).ToArray();
            }
            finally
            {
                filters.DeleteFilter(Db.Dsn, "ODBC");
            }
        }

        [Fact]
        public void ConnectionFiltersIncludeExcludeAndLimitTables()
        {
            var filters = new DatabaseConnectionFilterService();

            Assert.Equal(new[] { "customers" }, TablesWith(filters, new DatabaseFilterObject { IsTableFilterChecked = true, TablePrefix = "cust" }));
            // TableFilter = 1 turns the same prefix from keeping the matching tables into
            // excluding them.
            Assert.Equal(new[] { "orders" }, TablesWith(filters, new DatabaseFilterObject { IsTableFilterChecked = true, TableFilter = 1, TablePrefix = "cust" }));
            // A substring at the start of the name excludes the table too.
            Assert.Equal(new[] { "orders" }, TablesWith(filters, new DatabaseFilterObject { IsTableFilterChecked = true, TableFilter = 1, TableSubstring = "cust" }));
            // MaxObs caps the number of tables listed, one here.
            Assert.Single(TablesWith(filters, new DatabaseFilterObject { IsMaxObsFilterChecked = true, MaxObs = 1 }));
            // A schema filter that keeps no schema leaves the connection empty instead of listing tables.
            Assert.Null(TablesWith(filters, new DatabaseFilterObject { IsSchemaFilterChecked = true, SchemaName = "nomatch" }));
        }

        [Fact]
        public void DsnLevelAddressesAndSameLevelHubAddresses()
        {
            var uris = new DatabaseConnectionPathURIService();
            var dsn = uris.BuildPathURI("Dsn", "", "", "", Db.Dsn, "ODBC");
            var hubTable = uris.BuildHubPathURI("Table", "orders", "public", "", "sales", "TKTS", "HUB1");

            // A standard address has no hub name, null as built or empty as read.
            Assert.Equal(DbObjectType.DSN, uris.PopulatePathURI(dsn).ObjType);
            Assert.Equal(DbObjectType.DSN, uris.PopulatePathURI(dsn.ToString()).ObjType);
            // A hub table is not the parent of a table of the same name in another schema.
            Assert.False(uris.IsParentUri(hubTable, uris.BuildHubPathURI("Table", "orders", "other", "", "sales", "TKTS", "HUB1")));
            Assert.True(uris.IsParentUri(hubTable, uris.BuildHubPathURI("Schema", "", "public", "", "sales", "TKTS", "HUB1")));
        }

        [Fact]
        public void TablePrefixFilterText()
        {
            var filters = new DatabaseConnectionFilterService();
            string error;

            // Empty text is valid, and a comma-separated list of cus% and ab passes. By contrast,
            // ab% fails, and so does c%st, which has a wildcard inside the name.
            Assert.True(filters.ValidateFilter("", out error));
            Assert.True(filters.ValidateFilter("cus%, ab", out error));
            Assert.False(filters.ValidateFilter("ab%", out error));
            Assert.False(filters.ValidateFilter("c%st", out error));
        }

        [Fact]
        public void CustomDsnIsListedBrowsedByCatalogAndDeleted()
        {
            var svc = Db.Service();
            const string name = "Pg009Custom";
            // The DSN is created as DFODBC with CUSTOM details and DFXTYPE=TKTS appended to the
            // driver string.
            Assert.True(svc.CreateRegisteredDSN(DataSourceTypes.DFODBC, DatabaseConnectionDetailTypes.CUSTOM, name, "custom", Db.DriverString + "DFXTYPE=TKTS;", "", null));
            try
            {
                var conn = Db.Connection(svc, name);
                string desc, connInfo, domain, custom;

                Assert.Equal(DatabaseConnectionDetailTypes.CUSTOM, conn.DbConnectionDetailColType);
                Assert.Equal(DatabaseConnectionDetailTypes.CUSTOM, svc.GetConnectionInfo(name, null, out desc, out connInfo, out domain, out custom, false));
                // Resolving the name as a hub source yields a connect string whose SERVER element
                // is 127.0.0.1.
                Assert.Equal("127.0.0.1", svc.GetConnectStringElement(svc.GetResolvedConnectString(name, DataSourceTypes.DFHUB), "SERVER"));
                // A DSN of the data access layer lists catalogs first, then their schemas.
                var catalog = (IDatabaseContainer)svc.GetChildren(conn).Single();
                Assert.Equal("Catalog", catalog.Type);
                Assert.Contains(svc.GetChildren(catalog), e => e.Name == "public");
            }
            finally
            {
                // This DSN is deleted under the type text DFTK, not ODBC.
                Assert.True(svc.DeleteRegisteredDSN("DFTK", name));
            }
            Assert.Null(Db.Connection(svc, name));
        }

        [Fact]
        public void ServerDsnKindsReadBackAsTheKindsTheEditDialogIsPickedBy()
        {
            var svc = Db.Service();
            var kinds = new[]
            {
                new[] { DatabaseConnectionDetailTypes.DsnOdbc, DatabaseConnectionDetailTypes.ODBC_Domain_DSN },
                new[] { DatabaseConnectionDetailTypes.File, DatabaseConnectionDetailTypes.GARRETRA_DSN },
                new[] { DatabaseConnectionDetailTypes.FedServer, DatabaseConnectionDetailTypes.FederatedLocalDataSource }
            };
            foreach (var kind in kinds)
            {
                // As a dialog stores a DSN for a server, and as the server's list reads it back to pick the edit dialog.
                string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dsn009-" + Guid.NewGuid().ToString("N"));
                string desc, connInfo, domain, custom;
                Assert.True(svc.CreateRegisteredDSN(DataSourceTypes.File, kind[0], "Pg009Kept", "kept", Db.DriverString, "", path));
                try
                {
                    // Reading by path with an empty name maps each stored kind to the kind in the
                    // pair's second slot, for example DsnOdbc to ODBC_Domain_DSN.
                    Assert.Equal(kind[1], svc.GetConnectionInfo("", path, out desc, out connInfo, out domain, out custom, true));
                }
                finally
                {
                    System.IO.File.Delete(path);
                }
            }
        }

        [Fact]
        public void MakesTablesFromUrlsAndChecksTheyExist()
        {
            var svc = Db.Service();
            var tables = svc.getTableService();
            var uris = new DatabaseConnectionPathURIService();
            var known = tables.MakeTable(uris.BuildPathURI("Table", "orders", "public", "", Db.Dsn, "ODBC").ToString(), uris);
            // MakeTable accepts the URI of a table that does not exist; only the existence check
            // below tells the two tables apart.
            var missing = tables.MakeTable(uris.BuildPathURI("Table", "nosuch", "public", "", Db.Dsn, "ODBC").ToString(), uris);
            var connection = tables.Connect(known);
            try
            {
                Assert.Equal("\"", known.DbQuoteCharacter);
                Assert.True(tables.DoesTableExist(known, connection));
                Assert.False(tables.DoesTableExist(missing, connection));
            }
            finally
            {
                // The connection from Connect is closed in finally.
                tables.Disconnect(connection);
            }
            // Without a connection, the existence check throws DFDataAccessException rather than
            // answering false.
            Assert.Throws<DFDataAccessException>(() => tables.DoesTableExist(known, null));
        }

        [Fact]
        public void ConnectErrorsOtherThanAuthenticationAreRewrapped()
        {
            var svc = Db.Service();
            string connected;

            // An unknown DSN does not come back as DFDataAccessException, since Assert.Throws
            // requires the exact type Exception. The message carries IM002, the ODBC state for a
            // data source that is not found.
            var e = Assert.Throws<Exception>(() => svc.TestConnect("DSN=NoSuchDsn009", DataSourceTypes.ODBC, false, false, out connected));
            Assert.Contains("IM002", e.Message);
            // ConnectIt answers the same failure with null.
            Assert.Null(svc.ConnectIt("DSN=NoSuchDsn009", DataSourceTypes.ODBC));
        }

        [Fact]
        public void ATableWhoseDsnCannotBeReachedHasNoChildren()
        {
            var uris = new DatabaseConnectionPathURIService();
            var tables = Db.Service().getTableService();
            var table = tables.MakeTable(uris.BuildPathURI("Table", "orders", "public", "", "NoSuchDsn009", "ODBC").ToString(), uris);

            // When the DSN cannot be reached, GetChildren gives an empty list instead of throwing.
            Assert.Empty(tables.GetChildren(table));
        }

        [Fact]
        public void SqlErrorsAndChangedTablesStopTheSample()
        {
            var svc = Db.Service();
            var customers = Db.Table(svc, "customers");
            svc.getTableService().GetColumns(customers);
            // Removing city, the third column, puts the table object out of step with the
            // database, and the fetch then ends with SampleDataFetched false.
            customers.Columns.RemoveAt(2);
            var fetcher = new DataSampleFetcher(customers, svc, 10, 1, false, customers.Columns[0], false);

            fetcher.Start();

            Assert.False(fetcher.SampleDataFetched);
            // A query that names an unknown column throws from ExecuteSQL.
            Assert.ThrowsAny<Exception>(() => svc.ExecuteSQL(customers, "SELECT nosuchcolumn FROM customers"));
        }

        [Fact]
        public void CachedCredentialsServeLaterConnections()
        {
            var svc = Db.Service();
            // The cast to DFDataSource gives access to UpdateCache, which stores a connect string
            // with a wrong password as the DSN's cached entry.
            var ds = (DFDataSource)DFDataAccess.GetDataSource();
            string connected;
            ds.UpdateCache(Db.Dsn, DataSourceTypes.ODBC, "DSN=ProgramTest;UID=program;PWD=wrong;");
            try
            {
                // Browsing connects with what the cache holds for the DSN.
                var e = Assert.Throws<DFDataAccessException>(() => svc.GetSchemas(Db.Connection(svc, Db.Dsn)));
                Assert.Equal(DFErrorTypes.AUTHENTICATION, e.ErrorType);
            }
            finally
            {
                // Clearing in finally matters, because the cached wrong password would otherwise
                // fail later connections to the DSN; the final assertion checks this after
                // clearing.
                svc.ClearCachedCredentials(Db.Dsn, "ODBC");
            }
            Assert.NotEmpty(svc.GetSchemas(Db.Connection(svc, Db.Dsn)));
        }
    }
}
