/*
 * Registers this module's dialog views, presenters, find services, the authentication server
 * service, the authentication service client and the object factory with the shared Unity
 * container. The container arrives through the constructor and is kept for Initialize, which the
 * module loader calls afterwards; every mapping is added there in one pass, between two debug log
 * lines. No lifetime manager is given, so each resolve of any of these interfaces builds a new
 * instance.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Unity;
using System.Reflection;
using FendeVel.Framework.Logging;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.GroupMembershipDialog;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.UserMembershipDialog;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.ConsumerOfView;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MemberOfTreeView;
using FendeVel.Unity.AuthenticationServiceClientManager.Services;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.FindToolBar;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.SelectMembersDialog;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MembersTreeListView;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.FindOptionsDialog;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.AuthenticationServiceClient;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.AuthenticationServiceClientManager.Utils;
using FendeVel.Unity.Common.Views.AuthServerDialogs;

namespace FendeVel.Unity.AuthenticationServiceClientManager
{
    public class AscmModule : IModule
    {
        /// <summary>
        /// Unity supplies the container when it builds the module; Initialize relies on it being
        /// set here.
        /// </summary>
        public AscmModule(IUnityContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// Initialize the Module.
        /// Register the types.
        /// </summary>
        public void Initialize()
        {
            log.Debug("AuthenticationServiceClientManager module initializing");

            //Register Views Dialogs
            container.RegisterType<IGroupMembershipDialogView, GroupMembershipDialogView>();
            container.RegisterType<IDMGroupMembershipDialogPresenter, GroupMembershipDialogPresenter>();
            container.RegisterType<IUserMembershipDialogView, UserMembershipDialogView>();
            container.RegisterType<IDMUserMembershipDialogPresenter, UserMembershipDialogPresenter>();
            container.RegisterType<IConsumerOfView, ConsumerOfView>();
            container.RegisterType<IConsumerOfPresenter, ConsumerOfPresenter>();
            container.RegisterType<IMemberOfTreeView, MemberOfTreeView>();
            container.RegisterType<IMemberOfTreePresenter, MemberOfTreePresenter>();
            container.RegisterType<IMembersTreeListPresenter, MembersTreeListPresenter>();
            container.RegisterType<IMembersTreeListView, MembersTreeListView>();
            container.RegisterType<IMembersTreeView, MembersTreeView>();
            container.RegisterType<IMembersGridView, MembersGridView>();
            container.RegisterType<ISelectMembersView, SelectMembersView>();
            container.RegisterType<IDMSelectMembersDialogPresenter , SelectMembersDialogPresenter>();
            container.RegisterType<IFindService, FindService>();
            container.RegisterType<IFindToolBarView, FindToolBarView>();
            container.RegisterType<IFindToolBarPresenter, FindToolBarPresenter>();
            container.RegisterType<IFindOptionsView, FindOptionsView>();
            container.RegisterType<IFindOptionsDialogPresenter, FindOptionsDialogPresenter>();
            container.RegisterType<IAuthenticationServerService, AuthenticationServerService>();
            
            // The same concrete client is mapped to two interfaces; because the registration is
            // transient, resolving either interface gives a separate client object, so consumers
            // of the two interfaces share no client.
            container.RegisterType<IAuthenticationServiceClientEx, AuthenticationServiceClient.AuthenticationServiceClient>();
            container.RegisterType<IAuthenticationServiceClient, AuthenticationServiceClient.AuthenticationServiceClient>();

            // Maps the factory that builds the model objects returned by the ASCMObjectUtil
            // conversion helpers.
            container.RegisterType<IAuthServerObjectFactory, AuthServerObjectFactory>();

            log.Debug("AuthenticationServiceClientManager module initialized");
        }

        /// <summary>
        /// Held only for Initialize; the module keeps no other state.
        /// </summary>
        private readonly IUnityContainer container;
        /// <summary>
        /// One static logger for all instances, named after the declaring type's namespace, so the
        /// module's messages are grouped under FendeVel.Unity.AuthenticationServiceClientManager.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
    }
}
