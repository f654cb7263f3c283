/*
 * Contract for administering accounts, permissions and access lists on a data management server
 * through the IDataMgmtServerJobService passed to Initialize. Changes report success as a bool and
 * hand back error details through an out parameter. Events are named for created, updated and
 * deleted accounts, permission and access-list changes, and owner name updates.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Services
{
    public interface IDmsSecurityAdminService : IDisposable
    {
        void Initialize(IDataMgmtServerJobService dmsService);
        event EventHandler<DMSAccountEventArgs> AccountCreated;
        event EventHandler<DMSAccountEventArgs> AccountUpdated;
        event EventHandler<DMSAccountEventArgs> AccountDeleted;
        event EventHandler<DMSAccountEventArgs> PermissionsSet;
        event EventHandler<DMSACListSetEventArgs> AcListSet;
        event EventHandler<DMSACListSetEventArgs> AcListUpdate;
        event EventHandler<DMSUpdateOwnerNameEventArgs> OwnerNameUpdate;
        IAuthenticationServerService GetNewAuthServerService();
        /// <summary>
        /// Descriptions of command permission bits, as ICommandPermBitInfo items.
        /// </summary>
        IList<ICommandPermBitInfo> CommandPermBitDescColl { get; }
        /// <summary>
        /// Account descriptors and details can be listed for all accounts or for one account type.
        /// </summary>
        IList<IDMSSecurityAccountDescriptor> GetAccountDescriptors(DMSSecurityAccountType accountType);
        IList<IDMSSecurityAccountDescriptor> GetAccountDescriptors();
        IList<IDMSSecurityAccount> GetAccountDetails();
        IList<IDMSSecurityAccount> GetAccountDetails(DMSSecurityAccountType type);
        IDMSSecurityAccount GetAccountDetails(IDMSSecurityAccountDescriptor descriptor);
        /// <summary>
        /// AddAccount takes the initial permission elements together with the account.
        /// </summary>
        bool AddAccount(IDMSSecurityAccountDescriptor account, IList<IDMSCmdPermissionElement> permElems, out DMSSecurityAdminSvcErrorDetails errorDetails);
        bool DeleteAccount(IDMSSecurityAccountDescriptor account, out DMSSecurityAdminSvcErrorDetails errorDetails);
        bool SetPermissions(IDMSSecurityAccountDescriptor account, IList<IDMSCmdPermissionElement> permElems, out DMSSecurityAdminSvcErrorDetails errorDetails);
        IDMSSecurityACList GetACL(IDMSEntity entity);
        bool SetACL(IDMSSecurityACList acls, out DMSSecurityAdminSvcErrorDetails errorDetails);
        bool UpdateACL(IDMSSecurityACList acls, out DMSSecurityAdminSvcErrorDetails errorDetails);
        /// <summary>
        /// Changing an entity's owner takes the new owner as an account descriptor.
        /// </summary>
        bool UpdateOwnerId(IDMSEntity entity, IDMSSecurityAccountDescriptor newOwner, out DMSSecurityAdminSvcErrorDetails errorDetails);
    }
}
