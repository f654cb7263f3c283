/*
 * Integration tests that run the database connection services against a PostgreSQL database
 * reached through ODBC as the ProgramTest DSN. They rely on that database's fixed contents. The
 * public schema holds customers, with columns id, name and city and three rows: two in Boston and
 * one in Denver. It also holds orders, whose customer_id refers to customers.id. The tests that
 * create tables or a DSN remove them again in finally blocks, so the shared database is left as it
 * was found. Presenters and models get small view classes that only hold the properties they set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.DatabaseConnection.Models;
using FendeVel.Unity.DatabaseConnection.Services;
using FendeVel.Unity.DatabaseConnection.Views.DataSample;
using FendeVel.Unity.DatabaseConnection.Views.ShowTableView;
using FendeVel.Unity.DatabaseConnection.Views.DatabaseConnectionOptions;
using Xunit;

namespace FendeVel.Unity.DatabaseConnection.Tests
{
    /// <summary>One test a job of FendeVel.Unity.DatabaseConnection that runs without WPF, against PostgreSQL through ODBC.</summary>
    public class JobTests
    {
        [Fact]
        public void ListsTheRegisteredDsns()
        {
            // The connection entry for the DSN reports the ODBC detail type, the DSN's
            // description, and a data URI whose schema and table segments are empty.
            IDatabaseConnection conn = Db.Connection(Db.Service(), Db.Dsn);

            Assert.NotNull(conn);
            Assert.Equal(DatabaseConnectionDetailTypes.ODBC, conn.DbConnectionDetailColType);
            Assert.Equal("Program test database", conn.Description);
            Assert.Equal("dfd:///ODBC/ProgramTest////", conn.PathURI.ToString());
        }

        [Fact]
        public void BrowsesSchemasAndTables()
        {
            var svc = Db.Service();
            var schemas = svc.GetChildren(Db.Connection(svc, Db.Dsn));
            // The connection's children are schemas. Casting public to IDatabaseContainer lets
            // GetChildren list its tables in turn.
            var schema = (IDatabaseContainer)schemas.First(s => s.Name == "public");
            var tables = svc.GetChildren(schema).Cast<ITable>().ToList();

            Assert.Equal("Schema", schema.Type);
            Assert.Equal("dfd:///ODBC/ProgramTest//public//", schema.PathURI.ToString());
            Assert.Contains(tables, t => t.Name == "customers" && t.TableType == "TABLE");
            // A table URI fills in the schema and table segments that the DSN-level URI leaves
            // empty.
            Assert.Equal("dfd:///ODBC/ProgramTest//public/orders/", tables.First(t => t.Name == "orders").PathURI.ToString());
        }

        [Fact]
        public void ReadsColumnsAndKeys()
        {
            var svc = Db.Service();
            var orders = Db.Table(svc, "orders");
            var tableService = svc.getTableService();

            // Columns come back in the table's declared order, so positions 0 to 2 hold id,
            // customer_id and amount.
            var columns = tableService.GetColumns(orders);
            var primaryKey = tableService.GetPrimaryKey(orders);
            var foreignKey = tableService.GetForeignKeysFromTable(orders).Single();

            Assert.Equal(new[] { "id", "customer_id", "amount" }, columns.Select(c => c.Name));
            Assert.Equal(DataType.Integer, columns[0].DataType);
            Assert.Equal(DataType.Numeric, columns[2].DataType);
            Assert.Equal("id", primaryKey.PrimaryTableColumns.Single().Name);
            Assert.True(columns[0].PrimaryKey);
            // The single key on orders points at customers and pairs orders.customer_id with
            // customers.id.
            Assert.Equal("customers", foreignKey.SecondaryTable.Name);
            Assert.Equal("customer_id", foreignKey.PrimaryTableColumns.Single().Name);
            Assert.Equal("id", foreignKey.SecondaryTableColumns.Single().Name);
            Assert.True(columns[1].ForeignKey);
        }

        [Fact]
        public void ListsATablesIndexesWithTheirColumns()
        {
            var svc = Db.Service();
            var conn = Db.Connection(svc, Db.Dsn);
            var uris = new DatabaseConnectionPathURIService();
            var tables = svc.getTableService();
            // DROP TABLE IF EXISTS runs first so that a table left by an earlier failed run cannot
            // stop the CREATE. The index lists b before a, the reverse of the table's column
            // order, so the test can show that the index's own column order is kept.
            svc.ExecuteSQL(conn, "DROP TABLE IF EXISTS idx009; CREATE TABLE idx009 (id integer PRIMARY KEY, a integer, b integer); CREATE INDEX idx009_ba ON idx009 (b, a)");
            try
            {
                // MakeTable turns a table URI string into a table object.
                var indexes = tables.GetIndexesForTable(tables.MakeTable(uris.BuildPathURI("Table", "idx009", "public", "", Db.Dsn, "ODBC").ToString(), uris));

                // idx009_pkey is the name PostgreSQL gives the primary key's index. It comes first
                // and is unique, followed by the declared index with columns b, a.
                Assert.Equal(new[] { "idx009_pkey:id", "idx009_ba:b,a" }, indexes.Select(i => i.Name + ":" + string.Join(",", i.Columns.Select(c => c.Name))));
                Assert.True(indexes[0].IsUnique);
                Assert.False(indexes[1].IsUnique);
            }
            finally
            {
                // The table is dropped in finally, so a failing assertion does not leave it
                // behind.
                svc.ExecuteSQL(conn, "DROP TABLE idx009");
            }
        }

        [Fact]
        public void ReadsAPrimaryKeyOfTwoColumnsAsOneKey()
        {
            var svc = Db.Service();
            var conn = Db.Connection(svc, Db.Dsn);
            var uris = new DatabaseConnectionPathURIService();
            var tables = svc.getTableService();
            svc.ExecuteSQL(conn, "DROP TABLE IF EXISTS pk009; CREATE TABLE pk009 (a integer, b integer, c integer, PRIMARY KEY (a, b))");
            try
            {
                var table = tables.MakeTable(uris.BuildPathURI("Table", "pk009", "public", "", Db.Dsn, "ODBC").ToString(), uris);

                // A primary key over two columns reads as one key with both columns in order, and
                // the table carries one unique key, not two.
                Assert.Equal(new[] { "a", "b" }, tables.GetPrimaryKey(table).PrimaryTableColumns.Select(c => c.Name));
                Assert.Single(table.UniqueKeys);
            }
            finally
            {
                svc.ExecuteSQL(conn, "DROP TABLE pk009");
            }
        }

        [Fact]
        public void SamplesDataAndDistinctValues()
        {
            var svc = Db.Service();
            var customers = Db.Table(svc, "customers");
            // The returned list is not used; the call is made before customers.Columns is read on
            // the next line.
            svc.getTableService().GetColumns(customers);
            IColumn city = customers.Columns.First(c => c.Name == "city");

            // With 100 as the third argument and true as the fifth, the fetcher collects distinct
            // city values. The second fetcher passes 2 and false instead.
            var distinct = new DataSampleFetcher(customers, svc, 100, 1, true, city, false);
            distinct.Start();
            var window = new DataSampleFetcher(customers, svc, 2, 1, false, city, false);
            window.Start();

            Assert.True(distinct.SampleDataFetched);
            // Distinct values come in no set order, so they are sorted before comparing.
            Assert.Equal(new object[] { "Boston", "Denver" }, distinct[city].OrderBy(v => v));
            Assert.Equal(2, window[city].Count);
            // The window yields two of the three customer rows, so HasMoreData is set.
            Assert.True(window.HasMoreData);
        }

        [Fact]
        public void CountsColumnsAndRowsForTheTableDetails()
        {
            var svc = Db.Service();
            var customers = Db.Table(svc, "customers");
            svc.getTableService().GetColumns(customers);
            // The row-count preview setting is turned on before Refresh, because the test waits
            // for RowCount below.
            FendeVel.Unity.Common.Properties.Settings.Default.IsEnableTableRowCountPreviewChecked = true;
            var model = new TableDetailsPortletModel(new TableDetailsPortletService()) { DatabaseService = svc, Table = customers };
            var counted = new System.Threading.ManualResetEvent(false);
            // RowCount arrives after Refresh returns, so the test waits up to 20 seconds for its
            // PropertyChanged event.
            model.PropertyChanged += (s, e) => { if (e.PropertyName == "RowCount") counted.Set(); };

            model.Refresh();

            Assert.True(counted.WaitOne(20000));
            Assert.Equal("3", model.ColumnCount);
            Assert.Equal("3", model.RowCount);
        }

        /// <summary>
        /// Holds whatever the presenter writes, so the test can read the options and change them
        /// directly.
        /// </summary>
        private class OptionsView : IDatabaseConnectionOptionsView
        {
            public object Model { get; set; }
            public int DefaultFilterSize { get; set; }
            public string TableTypeFilter { get; set; }
            public string TablePrefixFilter { get; set; }
            public bool ExpandFedDSNs { get; set; }
        }

        [Fact]
        public void SavesTheGlobalListingOptions()
        {
            var settings = FendeVel.Unity.Common.Properties.Settings.Default;
            var view = new OptionsView();
            // Constructing the presenter fills the view from the settings, where ExpandFedDSNs
            // starts out on.
            var options = new DatabaseConnectionOptionsPresenter(null, view, null, null);
            Assert.True(view.ExpandFedDSNs);
            string error;
            // A prefix of ab is rejected, and the reason comes back in error.
            Assert.False(options.IsTablePrefixValid("ab", out error));

            view.DefaultFilterSize = 25;
            view.TablePrefixFilter = "cust";
            view.ExpandFedDSNs = false;
            try
            {
                options.Save();
                // Reload rereads the persisted settings, so the values checked are the ones Save
                // stored rather than the in-memory copy.
                settings.Reload();
                var reopened = new OptionsView();
                new DatabaseConnectionOptionsPresenter(null, reopened, null, null);

                Assert.Equal(25, settings.DbDefaultFilterSize);
                Assert.Equal("cust", settings.TablePrefixFilter);
                Assert.False(reopened.ExpandFedDSNs);
            }
            finally
            {
                // Reset puts the settings back to their defaults for the other tests.
                settings.Reset();
            }
        }

        [Fact]
        public void TestsAConnectionAndRefusesAWrongPassword()
        {
            var svc = Db.Service();
            string connected;

            Assert.True(svc.TestConnect("DSN=ProgramTest", DataSourceTypes.ODBC, false, false, out connected));
            var refused = Assert.Throws<DFDataAccessException>(() =>
                svc.TestConnect("DSN=ProgramTest;UID=program;PWD=wrong", DataSourceTypes.ODBC, false, false, out connected));
            Assert.Equal(DFErrorTypes.AUTHENTICATION, refused.ErrorType);
        }

        [Fact]
        public void SavesAndClearsCredentials()
        {
            var svc = Db.Service();
            string info;

            Assert.True(svc.SaveConnectionFromEntity(Db.Connection(svc, Db.Dsn)));
            Assert.True(svc.IsSavedConnection(Db.Dsn, DataSourceTypes.ODBC, SavedConnectionTypes.CREDENTIALS, out info));
            // SavedCredentials reads as the text yes or no, each time on a newly fetched
            // connection entry.
            Assert.Equal("yes", Db.Connection(svc, Db.Dsn).SavedCredentials);

            // DeleteSavedConnection names the source type with the text ODBC rather than the enum.
            Assert.True(svc.DeleteSavedConnection(Db.Dsn, "ODBC"));
            Assert.False(svc.IsSavedConnection(Db.Dsn, DataSourceTypes.ODBC, SavedConnectionTypes.CREDENTIALS, out info));
            Assert.Equal("no", Db.Connection(svc, Db.Dsn).SavedCredentials);
        }

        [Fact]
        public void CreatesAndDeletesAnOdbcDsn()
        {
            var svc = Db.Service();
            const string name = "Pg009Created";
            try
            {
                Assert.True(svc.CreateRegisteredDSN(DataSourceTypes.ODBC, DatabaseConnectionDetailTypes.DsnOdbc, name, "made by a test", Db.DriverString, "", null));
                Assert.Equal(DatabaseConnectionDetailTypes.ODBC, Db.Connection(svc, name).DbConnectionDetailColType);
                // The description read back is the driver's name, not the text given when the DSN
                // was created.
                Assert.Equal("PostgreSQL Unicode", svc.GetDsnDescription(name, "ODBC"));
            }
            finally
            {
                // Deleting in finally removes the DSN even when an assertion fails. Afterwards the
                // name no longer yields a connection entry.
                Assert.True(svc.DeleteRegisteredDSN("ODBC", name));
            }
            Assert.Null(Db.Connection(svc, name));
        }

        [Fact]
        public void BuildsParsesAndMatchesDataUris()
        {
            var uris = new DatabaseConnectionPathURIService();
            var table = uris.BuildPathURI("Table", "customers", "public", "", Db.Dsn, "ODBC");
            var schema = uris.BuildPathURI("Schema", "", "public", "", Db.Dsn, "ODBC");
            var path = uris.PopulatePathURI(table.ToString());
            // A hub URI built as DHUB parses as a DSN-level object that keeps the hub name.
            var hub = uris.PopulatePathURI(uris.BuildHubPathURI("DHUB", null, null, null, "sales", "TKTS", "HUB1"));

            Assert.Equal(DbObjectType.Table, path.ObjType);
            Assert.Equal(new[] { Db.Dsn, "ODBC", "public", "customers" }, new[] { path.DsnName, path.DsnType, path.Schema, path.Table });
            // IsUriMatch accepts the same address after it has been parsed again through PathURL.
            Assert.True(uris.IsUriMatch(table, FendeVel.Unity.Repository.PathURL.ParseURI(table.ToString()) as FendeVel.Unity.Repository.IDataURI));
            // IsParentUri takes the child first: the schema is the table's parent, and not the
            // other way round.
            Assert.True(uris.IsParentUri(table, schema));
            Assert.False(uris.IsParentUri(schema, table));
            Assert.True(uris.IsDataRoot(uris.BuildDataRootUri()));
            Assert.Equal(DbObjectType.DSN, hub.ObjType);
            Assert.Equal("HUB1", hub.HubName);
        }

        [Fact]
        public void ConnectStringHelpers()
        {
            var svc = Db.Service();
            var made = svc.GetDatabaseConnectionObject("DSN=ProgramTest");

            // Braces quote a value that contains a semicolon, and they are stripped from the
            // result. A key that is absent gives the empty string.
            Assert.Equal("x;y", svc.GetConnectStringElement("DSN=a;PWD={x;y};UID=b", "PWD"));
            Assert.Equal("", svc.GetConnectStringElement("DSN=a", "UID"));
            // The resolved connect string ends with a semicolon.
            Assert.Equal("DSN=ProgramTest;", svc.GetResolvedConnectString(Db.Dsn, DataSourceTypes.ODBC));
            // Identifiers on this connection are quoted with a double quote.
            Assert.Equal("\"", svc.GetQuoteString(Db.Connection(svc, Db.Dsn)));
            Assert.Equal(DatabaseConnectionDetailTypes.ODBC, made.DbConnectionDetailColType);
            Assert.Equal("dfd:///ODBC/ProgramTest////", made.PathURI.ToString());
        }

        /// <summary>
        /// One class serves both tab views, because each only needs Model.
        /// </summary>
        private class TabView : ITableDataView, ITableGraphView
        {
            public object Model { get; set; }
        }

        [Fact]
        public void OpensATableWithItsDataAndGraphTabs()
        {
            var svc = Db.Service();
            var customers = Db.Table(svc, "customers");

            var data = new TableDataPresenter(new TabView(), customers, svc);
            data.Load();
            var graph = new TableGraphPresenter(new TabView(), customers, svc);
            graph.Load();
            graph.SelectedColumn = customers.Columns.First(c => c.Name == "city");

            Assert.Equal(new[] { "id", "name", "city" }, data.Rows.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            // Cell values come back as strings, id included.
            Assert.Equal(new object[] { "2", "Bo Chen", "Denver" }, data.Rows.Rows.Cast<System.Data.DataRow>().Single(r => "2".Equals(r["id"])).ItemArray);
            Assert.Equal("3 rows.", data.Status);
            // Bars count rows per distinct city: Boston with 2, then Denver with 1.
            Assert.Equal(new[] { "Boston:2", "Denver:1" }, graph.Bars.Select(b => b.Value + ":" + b.Count));
            // Share is measured against the largest bar, not the row total. Denver's 1 against
            // Boston's 2 gives 0.5, where 1 of 3 rows would give about 0.33.
            Assert.Equal(0.5, graph.Bars[1].Share);
        }
    }
}
