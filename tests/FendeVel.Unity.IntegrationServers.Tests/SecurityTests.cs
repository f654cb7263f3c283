/*
 * Exercises the security admin service against a test server: accounts with command permissions,
 * account names looked up from an authentication server, object access lists and object owners.
 * Each test gets a fresh Env. The constructor makes that server require credentials and points it
 * at the authentication server before connecting as "alice", so the admin service is initialized
 * over a server service that is already connected. One test builds its own Env without those
 * settings to show the unsecured case, where names are the ids. Refused operations return false
 * and carry their reason in an error details object.
 */
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Services;
using Xunit;
using Props = FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Tests
{
    /// <summary>Server accounts and their permissions, object access lists and owners.</summary>
    public class SecurityTests
    {
        private readonly Env _env = new Env();
        private readonly DataMgmtServerService _dms;
        private readonly IDmsSecurityAdminService _security;

        /// <summary>
        /// The server settings must be made before Initialize and Connect. The admin service is
        /// initialized only after the connection succeeds, because it works through that connected
        /// server service.
        /// </summary>
        public SecurityTests()
        {
            _env.Server.RequiresCredentials = true;
            _env.Server.Version.AuthServerConnectionString = Env.AuthUrl;
            _dms = _env.Container.Resolve<DataMgmtServerService>();
            _dms.Initialize(_env.Host, _env.Port);
            string error;
            Assert.True(_dms.Connect("alice", "a-pw", out error), error);
            _security = _env.Container.Resolve<IDmsSecurityAdminService>();
            _security.Initialize(_dms);
        }

        /// <summary>
        /// The descriptor carries only the id and type; the tests expect the service to fill in the
        /// name and description.
        /// </summary>
        private static IDMSSecurityAccountDescriptor Account(string id, DMSSecurityAccountType type)
        {
            return new DMSSecurityAccountDescriptor { AccountId = id, Type = type };
        }

        /// <summary>
        /// Builds a one-element permission list whose description is the bit's enum name, e.g.
        /// "CP_ExecuteBatchJob".
        /// </summary>
        private static IList<IDMSCmdPermissionElement> Permission(DMSCmdPermBit bit, DMSSecurityAccessValue access)
        {
            return new List<IDMSCmdPermissionElement> { new DMSCmdPermissionElement { PermissionBit = bit, AccessValue = access, Description = bit.ToString() } };
        }

        [Fact]
        public void Accounts_AreAddedWithPermissions_NamedFromTheAuthenticationServer_ChangedAndRemoved()
        {
            var created = new List<string>();
            // AccountCreated reports the descriptor's id, so the list records accounts in the
            // order they were added.
            _security.AccountCreated += (s, e) => created.Add(e.descriptor.AccountId);
            DMSSecurityAdminSvcErrorDetails error;

            Assert.True(_security.AddAccount(Account("u2", DMSSecurityAccountType.User), Permission(DMSCmdPermBit.CP_ExecuteBatchJob, DMSSecurityAccessValue.Grant), out error));
            Assert.True(_security.AddAccount(Account("g1", DMSSecurityAccountType.Group), Permission(DMSCmdPermBit.CP_ListBatchJob, DMSSecurityAccessValue.Grant), out error));
            // Both adds succeed and raise the event once each, in call order.
            Assert.Equal(new[] { "u2", "g1" }, created.ToArray());

            // The account was added only by id "u2"; the name "bob" and the description "Bob
            // Batch" are expected to come from the authentication server.
            IDMSSecurityAccount bob = _security.GetAccountDetails().Single(a => a.AccountDescriptor.AccountId == "u2");
            Assert.Equal("bob", bob.AccountDescriptor.AccountName);
            Assert.Equal("Bob Batch", bob.AccountDescriptor.AccountDescription);
            Assert.Equal(DMSSecurityAccessValue.Grant, bob.Permissions.Single().AccessValue);
            // The group "g1" resolves the same way, to "Operators".
            Assert.Equal("Operators", _security.GetAccountDescriptors(DMSSecurityAccountType.Group).Single().AccountName);

            // SetPermissions replaces the access value of the existing bit rather than adding a
            // second entry, so the account still has exactly one permission, now Deny.
            Assert.True(_security.SetPermissions(Account("u2", DMSSecurityAccountType.User), Permission(DMSCmdPermBit.CP_ExecuteBatchJob, DMSSecurityAccessValue.Deny), out error));
            Assert.Equal(DMSSecurityAccessValue.Deny, _security.GetAccountDetails(Account("u2", DMSSecurityAccountType.User)).Permissions.Single().AccessValue);

            Assert.True(_security.DeleteAccount(Account("u2", DMSSecurityAccountType.User), out error));
            // After the delete, only the group is left.
            Assert.Equal("g1", _security.GetAccountDetails().Single().AccountDescriptor.AccountId);
        }

        [Fact]
        public void OnAnUnsecuredServer_AccountsAndAccessListEntries_ShowTheirIds()
        {
            // This Env keeps its default server settings, so no credentials or authentication
            // server are set.
            var env = new Env();
            DataMgmtServerService dms = env.Connected();
            IDMSEntity job = env.Post(dms, "Batch", "open.ddf");
            // The permission and the access list entry are written through the server service
            // directly; the admin service is initialized afterwards and only reads them.
            dms.SetPermissions(Account("u2", DMSSecurityAccountType.User), Permission(DMSCmdPermBit.CP_ExecuteBatchJob, DMSSecurityAccessValue.Grant));
            IDMSSecurityACList acl = dms.GetACL(job);
            acl.ACElements.Add(new DMSSecurityACElement { AccountDescriptor = Account("g1", DMSSecurityAccountType.Group), Permission = DMSSecurityAccessValue.Grant });
            dms.SetACL(acl);
            IDmsSecurityAdminService security = env.Container.Resolve<IDmsSecurityAdminService>();
            security.Initialize(dms);

            // Without an authentication server, the name of each account and each access list
            // entry is expected to equal its id.
            Assert.Equal("u2", security.GetAccountDetails().Single().AccountDescriptor.AccountName);
            Assert.Equal("g1", security.GetACL(job).ACElements.Single().AccountDescriptor.AccountName);
        }

        [Fact]
        public void AddingAnExistingAccount_OrRemovingAMissingOne_IsRefusedWithAReason()
        {
            DMSSecurityAdminSvcErrorDetails error;
            Assert.True(_security.AddAccount(Account("u2", DMSSecurityAccountType.User), Permission(DMSCmdPermBit.Read, DMSSecurityAccessValue.Grant), out error));

            // A second add of the same id is refused even though it asks for Deny, and the stored
            // permission stays Grant, checked directly on the server.
            Assert.False(_security.AddAccount(Account("u2", DMSSecurityAccountType.User), Permission(DMSCmdPermBit.Read, DMSSecurityAccessValue.Deny), out error));
            Assert.Equal(Props.Resources.DMSSecAcctAlreadyExsits, error.Message);
            Assert.Equal(DMSSecurityAccessValue.Grant, _dms.GetAccountDetails(Account("u2", DMSSecurityAccountType.User)).Permissions.Single().AccessValue);

            // "u1" was never added, so the delete is refused with a non-empty reason.
            Assert.False(_security.DeleteAccount(Account("u1", DMSSecurityAccountType.User), out error));
            Assert.False(string.IsNullOrEmpty(error.Message));
        }

        [Fact]
        public void ObjectAccessList_IsSetMergedAndItsOwnerChanged()
        {
            IDMSEntity job = _env.Post(_dms, "Batch", "secure.ddf");
            DMSSecurityAdminSvcErrorDetails error;

            IDMSSecurityACList acl = _security.GetACL(job);
            // A newly posted job starts with an empty access list.
            Assert.Empty(acl.ACElements);
            acl.ACElements.Add(new DMSSecurityACElement { AccountDescriptor = Account("g1", DMSSecurityAccountType.Group), Permission = DMSSecurityAccessValue.Grant });
            Assert.True(_security.SetACL(acl, out error));

            IDMSSecurityACList update = _security.GetACL(job);
            update.ACElements.Clear();
            // The update list holds only "u2", yet the result keeps "g1". UpdateACL merges into
            // the stored list, whereas SetACL writes the list as given.
            update.ACElements.Add(new DMSSecurityACElement { AccountDescriptor = Account("u2", DMSSecurityAccountType.User), Permission = DMSSecurityAccessValue.Deny });
            Assert.True(_security.UpdateACL(update, out error));

            IDMSSecurityACList merged = _security.GetACL(job);
            // The merged list is expected with "bob" first and "Operators" second, and the second
            // entry keeps its Group type.
            Assert.Equal(new[] { "bob", "Operators" }, merged.ACElements.Select(e => e.AccountDescriptor.AccountName).ToArray());
            Assert.Equal(DMSSecurityAccountType.Group, merged.ACElements[1].AccountDescriptor.Type);

            var owners = new List<string>();
            _security.OwnerNameUpdate += (s, e) => owners.Add(e.NewOwner.AccountId);
            // Changing the owner raises OwnerNameUpdate once with the new owner's id. It leaves
            // the two access list entries untouched, and the owner's name resolves to "bob".
            Assert.True(_security.UpdateOwnerId(job, Account("u2", DMSSecurityAccountType.User), out error));
            IDMSSecurityACList owned = _security.GetACL(job);
            Assert.Equal("bob", owned.Owner.AccountName);
            Assert.Equal(2, owned.ACElements.Count);
            Assert.Equal("u2", owners.Single());

            // Once the job is deleted, changing its owner is refused.
            _dms.Delete(job);
            Assert.False(_security.UpdateOwnerId(job, Account("u1", DMSSecurityAccountType.User), out error));
        }
    }
}
