/*
 * Checks how the server service lists DSN connection files and their saved credentials, and how it
 * downloads, replaces and deletes them. Each test posts files through Env.Post to a server
 * connected without credentials. It then reads them back through the service's DSN listing,
 * download and delete calls.
 */
using System.IO;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.IntegrationServers.Services;
using Xunit;

namespace FendeVel.Unity.IntegrationServers.Tests
{
    /// <summary>DSN connections and saved credentials kept on a server.</summary>
    public class DsnTests
    {
        /// <summary>
        /// xUnit creates the class once per test, so each test gets a new Env with its own port and
        /// temp folder.
        /// </summary>
        private readonly Env _env = new Env();

        [Fact]
        public void Dsns_AreListedWithTheirSavedConnection_AndOdbcCredentialsApart()
        {
            DataMgmtServerService dms = _env.Connected();
            _env.Post(dms, "DSN Connection", "sales.dftk", "DSN=sales");
            _env.Post(dms, "DSN Connection", "hr.dftk", "DSN=hr");
            // "sales.tcfg" shares its base name with the sales DSN, while "warehouse.cfg" matches
            // no DSN.
            _env.Post(dms, "DSN Saved Connection", "sales.tcfg", "UID=a");
            _env.Post(dms, "DSN Saved Connection", "warehouse.cfg", "UID=w;PWD=x");

            var dsns = dms.GetDmsDnsConnectionEntities().Cast<IDMSConnectionEntity>().OrderBy(e => e.Name).ToList();
            // Listed DSN names drop the file extension.
            Assert.Equal(new[] { "hr", "sales" }, dsns.Select(d => d.Name).ToArray());
            Assert.False(dsns[0].HasSavedConnection);
            Assert.True(dsns[1].HasSavedConnection);
            Assert.Equal("sales.tcfg", dsns[1].SaveConnectionName);

            // The flag selects the kind of saved connection: true lists only the .cfg credential,
            // and false only the .tcfg one tied to a DSN.
            Assert.Equal("warehouse", dms.GetDmsDnsSavedConnectionEntities(true).Single().Name);
            Assert.Equal("sales", dms.GetDmsDnsSavedConnectionEntities(false).Single().Name);
        }

        [Fact]
        public void Dsn_IsDownloadedForEditing_Replaced_AndDeletedWithItsCredential()
        {
            DataMgmtServerService dms = _env.Connected();
            _env.Post(dms, "DSN Connection", "sales.dftk", "DSN=sales;V=1");
            _env.Post(dms, "DSN Saved Connection", "sales.tcfg", "UID=a");
            IDMSEntity dsn = dms.GetDmsDnsConnectionEntities().Single();

            string local = Path.Combine(_env.Folder, "edit.dftk");
            dms.Download(dsn, local);
            Assert.Equal("DSN=sales;V=1", File.ReadAllText(local));

            File.WriteAllText(local, "DSN=sales;V=2");
            // Uploading over the existing DSN with false as the last argument is expected to
            // throw, while true replaces the server's copy.
            Assert.ThrowsAny<System.Exception>(() => dms.Upload(dsn, local, false));
            dms.Upload(dsn, local, true);
            dms.Download(dsn, local);
            Assert.Equal("DSN=sales;V=2", File.ReadAllText(local));

            dms.Delete(dsn);
            // The credential is deleted by container type and file name, apart from the DSN
            // entity.
            dms.Delete("DSN Saved Connection", "sales.tcfg");
            Assert.Empty(dms.GetDmsDnsConnectionEntities());
            Assert.Empty(dms.GetDmsDnsSavedConnectionEntities(false));
        }
    }
}
