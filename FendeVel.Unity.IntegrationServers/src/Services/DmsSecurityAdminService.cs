/*
 * Wraps a data management server job service with account, permission and access-control
 * administration, and turns raw account ids into readable names and descriptions through an
 * authentication server. Initialize must be called first. It stores the job service and, when that
 * server reports secured mode, connects a new authentication client using the server's connection
 * string and credentials. Reads pass their results through the name-filling helpers, which edit
 * descriptors in place. Writes call the job service inside try/catch, raise the matching event
 * after the server call returns, and report failure as false plus an error message. Dispose
 * releases the authentication client.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.Unity;
using System.Linq;
using FendeVel.Unity.Common.ApplicationStateInfo;
using FendeVel.Framework.Logging;
using FendeVel.Unity.DotNetBaseCpp;
using FendeVel.Unity.Repository.Common;
using FendeVel.Unity.Repository;
using Microsoft.Win32;
using System.Diagnostics;
using FendeVel.Unity.Common.Services;
using System.Security.Principal;
using System.IO;
using FendeVel.Unity.Common.Utils;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.IntegrationServers.Services;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.DotNetDisCommClient;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Services
{
    /// <summary>
    /// Carries one entity together with its own path, its parent's path and whether it is a folder.
    /// </summary>
    public class JobData
    {
        public JobData() { }
        public JobData(string strParentPath, string strPath, IDMSEntity entity, bool bIsFolder)
        {
            ParentPath = strParentPath;
            Path = strPath;
            IsFolder = bIsFolder;
            Entity = entity;
        }

        public string ParentPath { get; set; }

        public string Path { get; set; }

        public bool IsFolder { get; set; }

        public IDMSEntity Entity { get; set; }
    }   
    /// <summary>
    /// Methods that query or change the server go through _dmsService, so Initialize must run
    /// before them. Without it, read methods throw NullReferenceException, and the bool-returning
    /// methods catch it and report it through errorDetails.
    /// </summary>
    public class DmsSecurityAdminService : IDmsSecurityAdminService, IDisposable
    {
        /// <summary>
        /// Built once by the static initializer and shared by every instance of the service.
        /// </summary>
        private static readonly List<ICommandPermBitInfo> _CommandPermBitDescColl = CreateCommandPermBitDescColl();

        #region Constructors

        public DmsSecurityAdminService(IUnityContainer container)
        {
            // The container is used only by GetNewAuthServerService, which resolves the
            // authentication client from it.
            _container = container;
        }

        #endregion

        #region Public Methods

        public void Initialize(IDataMgmtServerJobService dmsService)
        {
            _dmsService = dmsService;
            // The field is reset so that an unsecured server leaves no client. Name lookups then
            // fall back to raw ids and the unknown-account text.
            _authService = null;

            // GetServerVersion is queried here and again inside GetNewAuthServerService, so both
            // decisions rest on separate calls to the server.
            if (dmsService.GetServerVersion().IsSecured)
            {
                _authService = GetNewAuthServerService();
            }
            else
            {
                log.Debug("IDataMgmtServerJobService is unexpectedly not in Secured mode.");
            }
        }

        public event EventHandler<DMSAccountEventArgs> AccountCreated;

        public event EventHandler<DMSAccountEventArgs> AccountUpdated;

        public event EventHandler<DMSAccountEventArgs> AccountDeleted;

        public event EventHandler<DMSAccountEventArgs> PermissionsSet;

        public event EventHandler<DMSACListSetEventArgs> AcListSet;

        public event EventHandler<DMSACListSetEventArgs> AcListUpdate;

        public event EventHandler<DMSUpdateOwnerNameEventArgs> OwnerNameUpdate;

        public IAuthenticationServerService GetNewAuthServerService()
        {
            // Re-checked here so the method can also be called on its own, returning null for an
            // unsecured server.
            IServerVersionInfoEx serverVersionInfo = _dmsService.GetServerVersion();
            if (serverVersionInfo.IsSecured == false)
            {
                return null;
            }
            else
            {
                string connStr = serverVersionInfo.AuthServerConnectionString;
              
                //
                // DM server is secured, we need to authenticate ourselves
                //
                IAuthenticationServerService authService = _container.Resolve<IAuthenticationServerService>();
                
                // The initialize info comes back through an out parameter and supplies the
                // credentials used for the authentication server login.
                IDmsInitializeInfo dmsInitializeInfo = null;
                string platformDefaultASDomain = null;
                _dmsService.GetInitializeInfo(out dmsInitializeInfo);
                IDmsCredentialsInfo credentialsInfo = dmsInitializeInfo.DmsCredentialsInfo;

                string username = credentialsInfo.User;
                string password = credentialsInfo.Password;

                // With a GARRETRA token, the user and password from the initialize info are replaced by
                // credentials from the platform identity for that domain.
                if (credentialsInfo.RequiresGARRETRAToken == true)
                {
                    string garretraDomain;
                    // The credentials' Domain selects the platform identity; the domain returned
                    // through garretraDomain is not used afterwards.
                    PlatformIdentity.GetCredentials(true, credentialsInfo.Domain, out username, out password, out garretraDomain);
                }

                // When Connect fails, the string it returned through its out parameter becomes the
                // exception message. No client is returned, and Initialize lets the exception
                // propagate.
                if (!authService.Connect(connStr, username, password, out platformDefaultASDomain))
                {
                    throw new Exception(platformDefaultASDomain);
                }

                return authService;
            }
        }

        /// <summary>
        /// Returns the shared static list itself rather than a copy, so any change made through
        /// this IList is seen by every instance.
        /// </summary>
        public IList<ICommandPermBitInfo> CommandPermBitDescColl
        {
            get
            {
                return _CommandPermBitDescColl;
            }
        }

        public IList<IDMSSecurityAccountDescriptor> GetAccountDescriptors(DMSSecurityAccountType accountType)
        {
            // The descriptors already carry resolved names, because GetAccountDetails fills them
            // before returning.
            var accts = GetAccountDetails(accountType);
            var ret = new List<IDMSSecurityAccountDescriptor>();
            foreach (IDMSSecurityAccount acct in accts)
            {
                ret.Add(acct.AccountDescriptor);
            }
            return ret;
        }

        public IList<IDMSSecurityAccountDescriptor> GetAccountDescriptors()
        {
            var accts = GetAccountDetails();
            var ret = new List<IDMSSecurityAccountDescriptor>();
            foreach (IDMSSecurityAccount acct in accts)
            {
                ret.Add(acct.AccountDescriptor);
            }
            return ret;
        }

        public IList<IDMSSecurityAccount> GetAccountDetails()
        {
            
            IList<IDMSSecurityAccount> details = _dmsService.GetAccountDetails();
            // PoulateAccountNames edits each descriptor in place and returns the same list
            // instance it was given.
            return PoulateAccountNames(details);
        }

        public IList<IDMSSecurityAccount> GetAccountDetails(DMSSecurityAccountType type)
        {
            IList<IDMSSecurityAccount> details = _dmsService.GetAccountDetails(type);
            return PoulateAccountNames(details);
        }

        public IDMSSecurityAccount GetAccountDetails(IDMSSecurityAccountDescriptor descriptor)
        {
            IDMSSecurityAccount details = _dmsService.GetAccountDetails(descriptor);
            // Uses the typed lookup, which resolves the id only as the descriptor's own User or
            // Group type.
            PoulateAccountName(details.AccountDescriptor);
            return details;
        }

        public bool AddAccount(IDMSSecurityAccountDescriptor account, IList<IDMSCmdPermissionElement> permElems, out DMSSecurityAdminSvcErrorDetails errorDetails)
        {
            bool ret = false;
            errorDetails = null;
            try
            {
                // A security exception from the existence check is rethrown there and lands in the
                // catch below. An existing account returns false with the resource message.
                if (AcctExistsOnDMServer(account))
                {
                    errorDetails = new DMSSecurityAdminSvcErrorDetails();
                    errorDetails.Message = Properties.Resources.DMSSecAcctAlreadyExsits;
                }
                else
                {
                    // No separate create call is made; the new account is handed to the server
                    // through SetPermissions together with its permission elements.
                    _dmsService.SetPermissions(account, permElems);
                    // Raised only after the server call returns. A handler that throws lands in
                    // the catch, so the method returns false even though the server was already
                    // changed.
                    OnAccountCreated(new DMSAccountEventArgs(account));
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                // errorDetails stays null on success. On failure it carries only the exception's
                // message.
                errorDetails = new DMSSecurityAdminSvcErrorDetails();
                errorDetails.Message = ex.Message;
            }

            return ret;
        }

        public bool DeleteAccount(IDMSSecurityAccountDescriptor account, out DMSSecurityAdminSvcErrorDetails errorDetails)
        {
            bool ret = false;
            errorDetails = null;
            try
            {   
                _dmsService.DeleteAccount(account);
                // Like the other write methods, the event fires only when the server call did not
                // throw.
                OnAccountDeleted(new DMSAccountEventArgs(account));
                ret = true;
            }
            catch (Exception ex)
            {
                errorDetails = new DMSSecurityAdminSvcErrorDetails();
                errorDetails.Message = ex.Message;
            }

            return ret;
        }

        public bool SetPermissions(IDMSSecurityAccountDescriptor account, IList<IDMSCmdPermissionElement> permElems, out DMSSecurityAdminSvcErrorDetails errorDetails)
        {
            bool ret = false;
            errorDetails = null;
            try
            {
                _dmsService.SetPermissions(account, permElems);
                OnPermissionsSet(new DMSAccountEventArgs(account));
                ret = true;
            }
            catch (Exception ex)
            {
                errorDetails = new DMSSecurityAdminSvcErrorDetails();
                errorDetails.Message = ex.Message;
            }

            return ret;
        }

        public IDMSSecurityACList GetACL(IDMSEntity entity)
        {
            // ACL entries do not say reliably whether they are users or groups, so each one is
            // resolved with the user-then-group lookup, which also sets its Type.
            IDMSSecurityACList ret = _dmsService.GetACL(entity);
            foreach (IDMSSecurityACElement acTuple in ret.ACElements)
            {
                PoulateAccountNameUnknownType(acTuple.AccountDescriptor);
            }
            // The owner descriptor is resolved the same way as the entries.
            PoulateAccountNameUnknownType(ret.Owner);
            return ret;
        }

        public bool SetACL(IDMSSecurityACList acls, out DMSSecurityAdminSvcErrorDetails errorDetails)
        {                                
            bool ret = false;
            errorDetails = null;
            try
            {
                // Sends the given list as the whole ACL. UpdateACL merges with the stored list
                // instead.
                _dmsService.SetACL(acls);
                OnAcListSet(new DMSACListSetEventArgs(acls));
                ret = true;
            }
            catch (Exception ex)
            {
                errorDetails = new DMSSecurityAdminSvcErrorDetails();
                errorDetails.Message = ex.Message;
            }

            return ret;
        }

        public bool UpdateACL(IDMSSecurityACList acls, out DMSSecurityAdminSvcErrorDetails errorDetails)
        {
            bool ret = false;
            errorDetails = null;
            try
            {
                // Merges the request with the ACL stored on the server. For example, stored {A, B}
                // and incoming {B', C} give {B', C, A}: incoming entries win for the same account,
                // and stored accounts not mentioned are kept.
                IDMSSecurityACList curACL = _dmsService.GetACL(acls.ObjectDefinition);
                foreach (IDMSSecurityACElement currElem in curACL.ACElements)
                {
                    // Entries are matched only by AccountId. A stored entry is appended only when
                    // no incoming entry has that id.
                    if (acls.ACElements.Where(elem => elem.AccountDescriptor.AccountId == currElem.AccountDescriptor.AccountId).Count() == 0)
                    {
                        // This adds to the caller's own ACElements collection, so the caller sees
                        // the merged list afterwards.
                        acls.ACElements.Add(currElem);
                    }
                }
                _dmsService.SetACL(acls);
                // Raises AcListUpdate rather than AcListSet, so listeners can tell a merge from a
                // full replace.
                OnAcListUpdate(new DMSACListSetEventArgs(acls));
                ret = true;
            }
            catch (Exception ex)
            {
                errorDetails = new DMSSecurityAdminSvcErrorDetails();
                errorDetails.Message = ex.Message;
            }

            return ret;
        }

        public bool UpdateOwnerId(IDMSEntity entity, IDMSSecurityAccountDescriptor newOwner, out DMSSecurityAdminSvcErrorDetails errorDetails)
        {
            bool ret = false;
            errorDetails = null;
            try
            {   
                // Read-modify-write: only the owner changes and the stored entries are sent back
                // unchanged. If the list is not a DMSSecurityACList, the as-cast gives null and
                // the resulting exception is reported through errorDetails.
                IDMSSecurityACList curACL = _dmsService.GetACL(entity);
                (curACL as DMSSecurityACList).Owner = newOwner;
                _dmsService.SetACL(curACL);
                OnOwnerNameUpdate(new DMSUpdateOwnerNameEventArgs(entity, newOwner));
                ret = true;
            }
            catch (Exception ex)
            {
                errorDetails = new DMSSecurityAdminSvcErrorDetails();
                errorDetails.Message = ex.Message;
            }

            return ret;
        }

        public void Dispose()
        {
            // Acts only when an authentication client exists. For an unsecured server the
            // container and job service fields are left set.
            if (_authService != null)
            {
                // Free managed and unmanaged resources
                _container = null;
                _dmsService = null;
                if (_authService != null)
                {
                    // Clearing the field before disposing means a second Dispose call finds it
                    // null and does nothing.
                    IDisposable disposable = _authService;
                    _authService = null;
                    if (disposable != null)
                    {
                        log.Debug("Before _authService.Dispose");
                        disposable.Dispose();
                        log.Debug("After _authService.Dispose");
                        disposable = null;
                    }
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Each raiser is protected virtual so a subclass can intercept it. It calls handlers with
        /// this service as sender only when at least one is subscribed.
        /// </summary>
        protected virtual void OnAccountCreated(DMSAccountEventArgs e)
        {
            if (AccountCreated != null)
            {
                AccountCreated(this, e);
            }
        }

        protected virtual void OnAccountDeleted(DMSAccountEventArgs e)
        {
            if (AccountDeleted != null)
            {
                AccountDeleted(this, e);
            }
        }

        protected virtual void OnAccountUpdated(DMSAccountEventArgs e)
        {
            if (AccountUpdated != null)
            {
                AccountUpdated(this, e);
            }
        }

        protected virtual void OnPermissionsSet(DMSAccountEventArgs e)
        {
            if (PermissionsSet != null)
            {
                PermissionsSet(this, e);
            }
        }

        protected virtual void OnAcListSet(DMSACListSetEventArgs e)
        {
            if (AcListSet != null)
            {
                AcListSet(this, e);
            }
        }

        protected virtual void OnAcListUpdate(DMSACListSetEventArgs e)
        {
            if (AcListUpdate != null)
            {
                AcListUpdate(this, e);
            }
        }

        protected virtual void OnOwnerNameUpdate(DMSUpdateOwnerNameEventArgs e)
        {
            if (OwnerNameUpdate != null)
            {
                OwnerNameUpdate(this, e);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Determines whether [is acct exists on DM server] [the specified descriptor].
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        /// <returns>
        /// 	<c>true</c> if [is acct exists on DM server] [the specified descriptor]; otherwise, <c>false</c>.
        /// </returns>
        private bool AcctExistsOnDMServer(IDMSSecurityAccountDescriptor descriptor)
        {
            // Starts as true; only a DISClientException turns it into "not found".
            bool ret = true;
            try
            {
                _dmsService.GetAccountDetails(descriptor);
            }
            catch (DISClientSecurityException)
            {
                // Listed before the broader handler so a security failure propagates instead of
                // being read as a missing account. Exception types other than these two also
                // propagate.
                throw;
            }
            catch (DISClientException)
            {
                //account not found
                ret = false;    
            }
            return ret;
        }

        private IList<IDMSSecurityAccount> PoulateAccountNames(IList<IDMSSecurityAccount> accts)
        {
            // Each descriptor is updated in place; the list itself is neither copied nor
            // reordered.
            foreach (IDMSSecurityAccount acct in accts)
            {
                PoulateAccountName(acct.AccountDescriptor);
            }
            return accts;
        }

        private string getDescription<T>(IList<T> entities, string id) where T: IAuthServerEntity
        {
            // Returns an empty string when the list is null or no entity has the id. For example,
            // id "7" in a list holding ids "3" and "5" gives "".
            string description = string.Empty;

            if (ObjectUtil.IsNotNull(entities))
            {
                // Takes the first entity whose ID equals the id, so with duplicate ids the
                // earliest entry supplies the description.
                var tmpEntity = entities.Where(item => item.ID == id).FirstOrDefault() as IAuthServerEntity;
                if (ObjectUtil.IsNotNull(tmpEntity))
                {
                    description = tmpEntity.Description;
                }
            }
            return description;
        }

        private IDMSSecurityAccountDescriptor PoulateAccountName(IDMSSecurityAccountDescriptor acctDescriptor)
        {
            string dmsAssignedAcctName = Properties.Resources.UnknownASAccountName;
            string authError = null;
            // Defaults for an id the authentication server does not resolve, or for an unsecured
            // server, which has none: the name shows the raw id and the description shows the
            // unknown-account text.
            acctDescriptor.AccountName = acctDescriptor.AccountId;
            acctDescriptor.AccountDescription = Properties.Resources.UnknownASAccountName;
            // Only User and Group types are looked up. Any other type keeps the defaults set
            // above.
            if (acctDescriptor.Type == DMSSecurityAccountType.User)
            {
                log.Debug("Before _authService.GetUserByID");
                // With no client, the null-conditional call yields null, so the defaults stay in
                // place.
                string userName = _authService?.GetUserByID(acctDescriptor.AccountId, out authError);
                log.Debug("After _authService.GetUserByID");
                if (userName != null)
                {
                    acctDescriptor.AccountName = userName;

                    // Each resolved account fetches the full user list to find its description.
                    // This call also overwrites authError, so the final log shows the last error
                    // set.
                    var users = _authService.GetUsers(out authError);
                    acctDescriptor.AccountDescription = this.getDescription<IAuthServerUser>(users, acctDescriptor.AccountId);
                    log.Debug("User ID=" + acctDescriptor.AccountId + ", Name=" + userName);
                }
            }
            else if (acctDescriptor.Type == DMSSecurityAccountType.Group)
            {
                log.Debug("Before _authService.GetGroupByID");
                string groupName = _authService?.GetGroupByID(acctDescriptor.AccountId, out authError);
                log.Debug("After _authService.GetGroupByID");
                if (groupName != null)
                {
                    acctDescriptor.AccountName = groupName;

                    var groups = _authService.GetGroups(out authError);
                    acctDescriptor.AccountDescription = this.getDescription<IAuthServerGroup>(groups, acctDescriptor.AccountId);
                    log.Debug("User ID=" + acctDescriptor.AccountId + ", Name=" + groupName);
                }
            }
            // Logs whichever error was set last, even when the name itself was resolved.
            if (authError != null)
            {
                log.Debug(authError);
            }
            return acctDescriptor;
        }

        private IDMSSecurityAccountDescriptor PoulateAccountNameUnknownType(IDMSSecurityAccountDescriptor acctDescriptor)
        {
            string dmsAssignedAcctName = Properties.Resources.UnknownASAccountName;
            string authError = null;
            
            // The defaults apply when neither lookup resolves the id. In that case Type is left as
            // the caller passed it.
            acctDescriptor.AccountName = acctDescriptor.AccountId;
            acctDescriptor.AccountDescription = Properties.Resources.UnknownASAccountName;            

            log.Debug("Before _authService.GetUserByID");
            // The user lookup runs first, so an id that resolves as both a user and a group is
            // treated as a user.
            string userName = _authService?.GetUserByID(acctDescriptor.AccountId, out authError);
            log.Debug("After _authService.GetUserByID");
            if (userName != null)
            {
                // Type is overwritten with the kind of account the id actually resolved to.
                acctDescriptor.Type = DMSSecurityAccountType.User;
                acctDescriptor.AccountName = userName;

                var users = _authService.GetUsers(out authError);
                acctDescriptor.AccountDescription = this.getDescription<IAuthServerUser>(users, acctDescriptor.AccountId);
                log.Debug("User ID=" + acctDescriptor.AccountId + ", Name=" + userName);
            }
            else
            {
                log.Debug("Before _authService.GetGroupByID");
                string groupName = _authService?.GetGroupByID(acctDescriptor.AccountId, out authError);
                log.Debug("After _authService.GetGroupByID");
                if (groupName != null)
                {
                    acctDescriptor.Type = DMSSecurityAccountType.Group;
                    acctDescriptor.AccountName = groupName;

                    var groups = _authService.GetGroups(out authError);
                    acctDescriptor.AccountDescription = this.getDescription<IAuthServerGroup>(groups, acctDescriptor.AccountId);
                    log.Debug("Group ID=" + acctDescriptor.AccountId + ", Name=" + groupName);
                }
                else if (authError != null)
                {
                    log.Debug(authError);
                }
            }          
            return acctDescriptor;
        }

        // Describes the characteristics of the list of the command permissions
        private static List<ICommandPermBitInfo> CreateCommandPermBitDescColl()
        {
            // Sixteen entries: Execute, Post, Delete and List, each for data services, process
            // services, batch jobs and profile jobs. Each entry pairs a bit with a description
            // resource and the matching folder name resource.
            return new List<ICommandPermBitInfo>()
            {
                new CommandPermBitInfo(DMSCmdPermBit.CP_ExecuteDataService, Properties.Resources.ExecuteDataServiceDesc, Properties.Resources.RealTimeDataFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_ExecuteProcessService, Properties.Resources.ExecuteProcessServiceDesc, Properties.Resources.RealTimeProcessFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_ExecuteBatchJob, Properties.Resources.ExecuteBatchJobDesc, Properties.Resources.BatchFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_ExecuteProfileJob, Properties.Resources.ExecuteProfileJobDesc, Properties.Resources.ProfileFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_PostDataService, Properties.Resources.PostDataServiceDesc, Properties.Resources.RealTimeDataFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_PostProcessService, Properties.Resources.PostProcessServiceDesc, Properties.Resources.RealTimeProcessFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_PostBatchJob, Properties.Resources.PostBatchJobDesc, Properties.Resources.BatchFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_PostProfileJob, Properties.Resources.PostProfileJobDesc, Properties.Resources.ProfileFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_DeleteDataService, Properties.Resources.DeleteDataServiceDesc, Properties.Resources.RealTimeDataFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_DeleteProcessService, Properties.Resources.DeleteProcessServiceDesc, Properties.Resources.RealTimeProcessFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_DeleteBatchJob, Properties.Resources.DeleteBatchJobDesc, Properties.Resources.BatchFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_DeleteProfileJob, Properties.Resources.DeleteProfileJobDesc, Properties.Resources.ProfileFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_ListDataService, Properties.Resources.ListDataServiceDesc, Properties.Resources.RealTimeDataFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_ListProcessService, Properties.Resources.ListProcessServiceDesc, Properties.Resources.RealTimeProcessFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_ListBatchJob, Properties.Resources.ListBatchJobDesc, Properties.Resources.BatchFolderName),
                new CommandPermBitInfo(DMSCmdPermBit.CP_ListProfileJob, Properties.Resources.ListProfileJobDesc, Properties.Resources.ProfileFolderName)
            };
        }

        #endregion

        private IDataMgmtServerJobService _dmsService;
        private IUnityContainer _container;
        private IAuthenticationServerService _authService;
        /// <summary>
        /// One logger shared by all instances, named after this type's namespace.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        // Nested Types

        /// <summary>
        /// Describes a bit in command permission table and its prominent characteristics.
        /// </summary>
        public class CommandPermBitInfo : ICommandPermBitInfo
        {
            public CommandPermBitInfo()
            {}

            /// <summary>
            /// Stores the bit, its description and its job type folder name as given, without
            /// validation.
            /// </summary>
            public CommandPermBitInfo(DMSCmdPermBit commandPermBit, string commandPermBitDesc, string jobTypeDesc)
            {
                this.CommandPermBit = commandPermBit;
                this.CommandPermBitDesc = commandPermBitDesc;
                this.JobTypeDesc = jobTypeDesc;
            }

            public DMSCmdPermBit CommandPermBit { get; set; }

            public string CommandPermBitDesc { get; set; }

            public string JobTypeDesc { get; set; }

            /// <summary>
            /// Produces text such as
            /// "CommandPermBit=CP_ListBatchJob|CommandPermBitDesc=…|JobTypeDesc=…", with the enum
            /// shown by name.
            /// </summary>
            public override string ToString()
            {
                return string.Format("CommandPermBit={0}|CommandPermBitDesc={1}|JobTypeDesc={2}",
                    CommandPermBit, CommandPermBitDesc, JobTypeDesc);
            }
        }
    }
}
