/*
 * Presents the security settings of one server: it lists the user and group accounts that have
 * rights on that server and shows a grid of command permissions for the selected accounts. The
 * constructor takes the server's security admin service. If there is none, the page is collapsed
 * and every load step returns early. Otherwise it builds the commands, builds the permission rows
 * and the default set for unsaved accounts, and hands itself to the view. Accounts are loaded
 * once, when the view first loads. Each change of selection rebuilds the grid by taking the first
 * account's permissions and merging in the others. Grant, Deny and Inherit change rows and write
 * the grid back to every selected account. Create and delete events from the service keep the
 * account list in step. The timer service is stopped while a modal dialog or message is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Microsoft.Practices.Unity;

using IServerSecurity = FendeVel.Unity.Common.Services.IDmsSecurityAdminService;
using IServers       = FendeVel.Unity.Common.Services.IManagementServersService;
using IServer        = FendeVel.Unity.Common.Objects.IISEntity;
using ICommands      = FendeVel.Unity.Common.Commands.ICommands;
using IMessageBox    = FendeVel.Unity.Common.Services.IMessageBoxService;
using IIcons         = FendeVel.Unity.Common.Services.IIconService;
using ITimer         = FendeVel.Unity.Common.Services.ITimerService;

using VisualCommand = FendeVel.Unity.Common.Commands.VisualCommand;

using ISelectMembersDialogPresenter   = FendeVel.Unity.Common.Views.AuthServerDialogs.IDMSelectMembersDialogPresenter;
using IUserMembershipDialogPresenter  = FendeVel.Unity.Common.Views.AuthServerDialogs.IDMUserMembershipDialogPresenter;
using IGroupMembershipDialogPresenter = FendeVel.Unity.Common.Views.AuthServerDialogs.IDMGroupMembershipDialogPresenter;
using IAccountEntity = FendeVel.Unity.Common.Objects.AuthServer.IAuthServerEntity;
using IAccountUser   = FendeVel.Unity.Common.Objects.AuthServer.IAuthServerUser;
using IAccountGroup  = FendeVel.Unity.Common.Objects.AuthServer.IAuthServerGroup;

using AuthServerAccountType = FendeVel.Unity.Common.Objects.DMSSecurityAccountType;

using IEntityFactory = FendeVel.Unity.Common.Objects.AuthServer.IAuthServerObjectFactory;
using IAuthenticationServerService = FendeVel.Unity.Common.Services.IAuthenticationServerService;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
    public class ServerSecurityPresenter
        : IServerSecurityPresenter, INotifyPropertyChanged, IDisposable
    {
        #region Constructors
        /// <summary>
        /// Commands are built and registered before the view's Model is set, so bindings see them.
        /// Only Add starts enabled; the others wait for a selection to enable them.
        /// </summary>
        public ServerSecurityPresenter (
            IServerSecurityView view,
            IServers            serversService,
            IServer             server,
            ICommands           commands,
            IIcons              svcIcons,
            IUnityContainer     container )
        {
            _view       = view;
            _commands   = commands;
            _container  = container;

            // A null service is allowed here. It leaves the page collapsed, and
            // PopulatePermissions, PopulateParticipants, HandleViewLoaded and Dispose each check
            // for it.
            _securityService = serversService.GetSecurityAdminService (server);

            if (this._securityService == null)
            {
                this.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.Visibility = Visibility.Visible;

                // These subscriptions are undone in Dispose, which checks the same null condition.
                _securityService.AccountCreated += HandleAccountCreated;
                _securityService.AccountUpdated += HandleAccountUpdated;
                _securityService.AccountDeleted += HandleAccountDeleted;
            }

            Add = new VisualCommand (
                ExecuteAdd,
                Resources.ServerSecurityPresenterAddText,
                svcIcons.GetActionIcon ("AddUsersAndGroups16.png"),
                Resources.ServerSecurityPresenterAddToolTip ) { IsEnabled = true };

            Remove = new VisualCommand (
                ExecuteRemove,
                Resources.ServerSecurityPresenterRemoveText,
                svcIcons.GetActionIcon ("Remove16.png"),
                Resources.ServerSecurityPresenterRemoveToolTip );

            Membership = new VisualCommand (
                ExecuteMembership,
                Resources.ServerSecurityPresenterMembershipText,
                svcIcons.GetActionIcon ("Membership16.png"),
                Resources.ServerSecurityPresenterMembershipToolTip );

            Grant = new VisualCommand (
                ExecuteGrant,
                Resources.ServerSecurityPresenterGrantText,
                svcIcons.GetActionIcon ("PermissionGrant16.png"),
                Resources.ServerSecurityPresenterGrantToolTip );

            Deny = new VisualCommand (
                ExecuteDeny,
                Resources.ServerSecurityPresenterDenyText,
                svcIcons.GetActionIcon ("PermissionDeny16.png"),
                Resources.ServerSecurityPresenterDenyToolTip );

            Inherit = new VisualCommand (
                ExecuteInherit,
                Resources.ServerSecurityPresenterInheritText,
                svcIcons.GetActionIcon ("PermissionInherit16.png"),
                Resources.ServerSecurityPresenterInheritToolTip );

            // Only these five commands join the shared composite commands, and Dispose unregisters
            // the same five. Add stays local to this presenter.
            _commands.Remove.RegisterCommand (Remove);
            _commands.Grant.RegisterCommand (Grant);
            _commands.Deny.RegisterCommand (Deny);
            _commands.Inherit.RegisterCommand (Inherit);
            _commands.Membership.RegisterCommand (Membership);

            // Both collections must exist before PopulatePermissions and the ParticipantFilter
            // setter run, because the setter asks for the default view of Participants.
            Participants = new ObservableCollection<IParticipantPM> ();
            Permissions  = new ObservableCollection<IServerPermissionPM> ();

            // The service's permission descriptions become rows in _permissions here. They are not
            // shown until BuildPermissionsView copies them into Permissions.
            PopulatePermissions ();
            PopulateNewAccountDefaultPermissions ();

            this.ParticipantFilters = new List<ParticipantFilter>(3)
            {
                ParticipantFilter.UsersAndGroups,
                ParticipantFilter.Users,
                ParticipantFilter.Groups
            };

            // The setter returns without touching the view filter if the field already holds this
            // value.
            this.ParticipantFilter = ParticipantFilter.UsersAndGroups;

            // set after all of the properties have been set
            _view.Model = this;

            // A participant selection change rebuilds the permission grid. A permission selection
            // change only recomputes which of Grant, Deny and Inherit are enabled.
            _view.ParticpantSelectionChanged += HandleParticipantSelectionChanged;
            _view.PermissionsSelectionChanged += HandlePermissionsSelectionChanged;
            _view.ViewLoaded += HandleViewLoaded;

            // The listener only flips IsActive on the five registered commands, in
            // HandleActivationChanged.
            ActivationManager.SetActivationChangedListener(_view as DependencyObject, HandleActivationChanged);
        }
        /// <summary>
        /// Runs at most once, because it unsubscribes itself first. The account list and the auth
        /// server service are only loaded once the view exists, so failures can be shown relative
        /// to its window.
        /// </summary>
        private void HandleViewLoaded(Object src, EventArgs e)
        {
            _view.ViewLoaded -= HandleViewLoaded;

            if (_securityService == null)
                return;

            try
            {
                // After this, resolving IAuthenticationServerService from the shared container
                // yields this instance.
                _container.RegisterInstance<IAuthenticationServerService>(_securityService.GetNewAuthServerService());

                PopulateParticipants ();

                // The sort is set on the default collection view. The ParticipantFilter setter
                // filters that same view, so sorting and filtering combine. Rows are ordered by
                // Type first, then by Name within each type.
                ICollectionView view = CollectionViewSource.GetDefaultView(Participants);
                view.SortDescriptions.Clear();
                view.SortDescriptions.Add(new SortDescription("Type", ListSortDirection.Ascending));
                view.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            }
            catch (Exception exc)
            {
                _container.Resolve<IMessageBox>().Show (
                    Window.GetWindow(View as DependencyObject),
                    exc.Message,
                    Resources.ServerSecurityPresenterErrorTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                // When loading fails, adding accounts is switched off for the rest of the
                // presenter's life.
                Add.IsEnabled = false;
            }
        }
        #endregion

        #region Private Event Handlers
        /// <summary>
        /// Remove is enabled for one or more selected participants; Membership only for exactly
        /// one. The grid is rebuilt before the permission commands are updated, because their
        /// enabled state is read from the rebuilt row settings.
        /// </summary>
        private void HandleParticipantSelectionChanged (Object src, SelectionEventArgs e)
        {
            Int32 selection = e.SelectedItems.Count;

            Remove.IsEnabled     = (selection > 0);
            Membership.IsEnabled = (selection == 1);

            BuildPermissionsView ();
            UpdatePermissionCommands ();
        }
        private void HandlePermissionsSelectionChanged(Object src, SelectionEventArgs e)
        {
            UpdatePermissionCommands ();
        }
        /// <summary>
        /// Only IsActive changes here; IsEnabled is left as the selection handlers set it.
        /// </summary>
        private void HandleActivationChanged(Object src, ActivationChangedEventArgs e)
        {
            Remove.IsActive     = e.IsActive;
            Grant.IsActive      = e.IsActive;
            Deny.IsActive       = e.IsActive;
            Inherit.IsActive    = e.IsActive;
            Membership.IsActive = e.IsActive;
        }
        #endregion

        #region Account Change Handlers

        /// <summary>
        /// Clearing IsNew makes later writes for this account go through SetPermissions rather than
        /// AddAccount. It also makes GetAccountPermissions read the account's stored permissions
        /// instead of the default list. Unknown ids are ignored.
        /// </summary>
        public void HandleAccountCreated(object source, DMSAccountEventArgs e)
        {
            var participant = FindParticipantPM(e.descriptor.AccountId);
            if (participant != null)
                participant.IsNew = false;
        }
        public void HandleAccountUpdated(object source, DMSAccountEventArgs e)
        {
        }
        /// <summary>
        /// ExecuteRemove relies on this handler to take deleted, already saved accounts out of the
        /// list. An id that is not in the list is ignored.
        /// </summary>
        public void HandleAccountDeleted(object source, DMSAccountEventArgs e)
        {
            var participant = FindParticipantPM(e.descriptor.AccountId);
            if (participant == null)
                return;

            this.Participants.Remove(participant);

        }

        #endregion

        #region IServerSecurityPresenter Members
        public Object View
        {
            get { return _view;           }
        }

        public Object Header
        {
            get { return Resources.ServerSecurityPresenterHeader; }
        }

        public Visibility Visibility
        {
            get;
            private set;
        }

        public ObservableCollection<IParticipantPM> Participants
        {
            get;
            private set;
        }

        public ObservableCollection<IServerPermissionPM> Permissions
        {
            get;
            private set;
        }

        public IList<ParticipantFilter> ParticipantFilters
        {
            get;
            private set;
        }

        /// <summary>
        /// Filters the default collection view of Participants rather than the collection itself,
        /// so hidden items stay in Participants. Users keeps only Type User and Groups keeps only
        /// Type Group. Accounts of Unknown type therefore appear only under UsersAndGroups.
        /// </summary>
        public ParticipantFilter ParticipantFilter
        {
            get
            {
                return _participantFilter;
            }
            set
            {
                if (_participantFilter == value)
                    return;

                _participantFilter = value;

                ICollectionView view = CollectionViewSource.GetDefaultView(Participants);

                switch (_participantFilter)
                {
                    case ParticipantFilter.UsersAndGroups:
                        view.Filter = null;
                        break;
                    case ParticipantFilter.Users:
                        view.Filter = (it) => ((it as IParticipantPM).Type == AuthServerAccountType.User);
                        break;
                    case ParticipantFilter.Groups:
                        view.Filter = (it) => ((it as IParticipantPM).Type == AuthServerAccountType.Group);
                        break;
                }
            }
        }

        public VisualCommand Add
        {
            get;
            private set;
        }

        public VisualCommand Remove
        {
            get;
            private set;
        }

        public VisualCommand Membership
        {
            get;
            private set;
        }

        public VisualCommand Grant
        {
            get;
            private set;
        }

        public VisualCommand Deny
        {
            get;
            private set;
        }

        public VisualCommand Inherit
        {
            get;
            private set;
        }

        #endregion

        #region IPresenter Methods
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Command Execution Methods
        /// <summary>
        /// The timer is stopped while the modal select-members dialog is open. It is restarted in
        /// finally, even if the dialog throws.
        /// </summary>
        private void ExecuteAdd()
        {
            ITimer timer = _container.Resolve<ITimer> ();

            timer.Stop();

            try
            {
                ISelectMembersDialogPresenter presenter = _container.Resolve<ISelectMembersDialogPresenter> ();

                presenter.Owner = Window.GetWindow (_view as DependencyObject);
                presenter.Title = Resources.ServerSecurityPresenterAddUsersAndGroupsTitle;
                presenter.IsPublicGroupShown = true;
                presenter.IsUsersGroupShown = true;

                if (presenter.Show())
                {
                    // The selection is cleared and then set to exactly the newly added accounts.
                    // Accounts already in the list are skipped and do not become selected.
                    _view.SelectedParticipants.Clear();

                    foreach(IAccountEntity account in presenter.SelectedMembers)
                    {
                        IParticipantPM participant = FindParticipantPM(account.ID);

                        // New accounts exist only locally at first. They are sent to the service
                        // by AddAccount the first time WriteAccounts runs while they are selected.
                        if(participant == null)
                        {
                            IDMSSecurityAccountDescriptor descriptor = _container.Resolve<IDMSSecurityAccountDescriptor>();

                            descriptor.AccountId   = account.ID;
                            descriptor.AccountName = account.Name;
                            // The group test comes first. An entity that is neither a group nor a
                            // user is typed Unknown and can be added, but ExecuteMembership does
                            // nothing for it.
                            descriptor.Type = (account is IAccountGroup) ? AuthServerAccountType.Group :
                                                        (account is IAccountUser) ? AuthServerAccountType.User :
                                                        AuthServerAccountType.Unknown;

                            participant = _container.Resolve<IParticipantPM>();
                            participant.Participant = descriptor;
                            participant.IsNew = true;

                            Participants.Add(participant);
                            _view.SelectedParticipants.Add(participant);
                        }
                    }
                }
            }
            finally
            {
                timer.Start();
            }
        }

        /// <summary>
        /// Linear search by account id. It returns the first match, or null when the id is absent
        /// or the list is empty.
        /// </summary>
        private IParticipantPM FindParticipantPM(string id)
        {
            foreach (IParticipantPM participant in this.Participants)
            {
                if (participant.Participant.AccountId == id)
                    return participant;
            }
            return null;
        }
        private IParticipantPM FindParticipantPM(IAccountEntity participant)
        {
            return FindParticipantPM(participant.ID);
        }

        /// <summary>
        /// Does nothing if nothing is selected. Otherwise it asks for confirmation, then removes
        /// unsaved accounts locally and deletes saved ones through the service.
        /// </summary>
        private void ExecuteRemove()
        {
            if (_view.SelectedParticipants.Count == 0)
                return;

            IMessageBox window  = _container.Resolve<IMessageBox> ();
            Window      parent  = Window.GetWindow (View as DependencyObject);
            ITimer      timer   = _container.Resolve<ITimer> ();

            timer.Stop();

            try
            {
                // The selection is copied first, so the loop walks a fixed list rather than the
                // view's live selection, which can change as items leave Participants.
                List<IParticipantPM> participants = new List<IParticipantPM>(_view.SelectedParticipants.Count);

                foreach(IParticipantPM participant in _view.SelectedParticipants)
                    participants.Add (participant);

                // With more than one account, the message is filled with the count, for example 3.
                // With exactly one, it is filled with that account's name.
                String message = (participants.Count > 1) ?
                    String.Format (
                        Resources.ServerSecurityPresenterRemoveMultipleMessage,
                        participants.Count ) :
                    String.Format (
                        Resources.ServerSecurityPresenterRemoveSingleMessage,
                        participants [ 0 ].Participant.AccountName );

                // Any answer other than Yes cancels, and the timer is still restarted by finally.
                if( window.Show ( parent,
                                  message,
                                  Resources.ServerSecurityPresenterRemoveTitle,
                                  MessageBoxButton.YesNo,
                                  MessageBoxImage.Warning ) != MessageBoxResult.Yes )
                    return;

                foreach (IParticipantPM participant in participants)
                {
                    // Accounts that were never saved have nothing to delete on the server, so they
                    // are only dropped from the list.
                    if (participant.IsNew)
                    {
                        Participants.Remove(participant);
                    }
                    else
                    {
                        DMSSecurityAdminSvcErrorDetails details;

                        // Stops at the first failed delete. Accounts already deleted stay deleted,
                        // and the remaining ones in the copy are left untouched.
                        if (!_securityService.DeleteAccount(participant.Participant, out details))
                        {
                            window.Show ( parent,
                                          details.Message,
                                          Resources.ServerSecurityPresenterRemoveTitle,
                                          MessageBoxButton.OK,
                                          MessageBoxImage.Error );
                            return;
                        }
                        // Note that we don't need to update the UI, we "change listen" for it
                    }
                }
            }
            finally
            {
                timer.Start();
            }
        }
        /// <summary>
        /// Acts only when exactly one participant is selected. It builds an auth server entity from
        /// that participant's descriptor and opens the matching user or group membership dialog.
        /// </summary>
        private void ExecuteMembership()
        {
            IList selections = _view.SelectedParticipants;

            if (selections.Count != 1)
                return;

            ITimer timer = _container.Resolve<ITimer> ();

            timer.Stop();

            try
            {
                IEntityFactory factory = _container.Resolve<IEntityFactory> ();
                IParticipantPM participant  = selections[ 0 ] as IParticipantPM;

                if (participant.Participant.Type == AuthServerAccountType.User)
                {
                    // The type string passed to createEntity matches the branch: a user entity
                    // here and a group entity below.
                    IAccountUser user = factory.createUser (
                        factory.createEntity (
                            participant.Participant.AccountId, 
                            participant.Participant.AccountName,
                            "AUTH_SERVER_USER",
                            participant.Participant.AccountDescription ) );

                    IUserMembershipDialogPresenter presenter = _container.Resolve<IUserMembershipDialogPresenter>();

                    presenter.Owner = Window.GetWindow(_view as DependencyObject);
                    presenter.User = user;
                    presenter.Show();
                }
                else if (participant.Participant.Type == AuthServerAccountType.Group)
                {
                    IAccountGroup group = factory.createGroup(
                        factory.createEntity(
                            participant.Participant.AccountId,
                            participant.Participant.AccountName,
                            "AUTH_SERVER_GROUP",
                            participant.Participant.AccountDescription ) );

                    IGroupMembershipDialogPresenter presenter = _container.Resolve<IGroupMembershipDialogPresenter>();
                    presenter.Owner = Window.GetWindow(_view as DependencyObject);
                    presenter.Group = group;
                    presenter.Show();
                }
            }
            finally
            {
                timer.Start();
            }
        }

        /// <summary>
        /// Every selected row is set to Grant. Then the whole grid is written to every selected
        /// participant, and the enabled state of the three commands is recomputed from the new
        /// settings.
        /// </summary>
        private void ExecuteGrant()
        {
            foreach (IServerPermissionPM permission in _view.SelectedPermissions)
                permission.Setting = DMSSecurityAccessValue.Grant;

            WriteAccounts ();
            UpdatePermissionCommands ();
        }
        private void ExecuteDeny()
        {
            foreach(IServerPermissionPM permission in _view.SelectedPermissions)
                permission.Setting = DMSSecurityAccessValue.Deny;

            WriteAccounts ();
            UpdatePermissionCommands ();
        }
        /// <summary>
        /// Inherit is stored as Unspecified, the same value ResetPermissionsView uses for "no
        /// explicit setting".
        /// </summary>
        private void ExecuteInherit()
        {
            foreach(IServerPermissionPM permission in _view.SelectedPermissions)
                permission.Setting = DMSSecurityAccessValue.Unspecified;

            WriteAccounts ();
            UpdatePermissionCommands ();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Replaces the list with one participant per descriptor from the service.
        /// </summary>
        private void PopulateParticipants ()
        {
            if (this._securityService == null)
                return;

            // The participant icons are set up before any participant is resolved from the
            // container.
            ParticipantPM.InitializeIcons (_container.Resolve<IIcons> ());

            Participants.Clear ();
            try
            {
                foreach (IDMSSecurityAccountDescriptor descriptor in _securityService.GetAccountDescriptors())
                {
                    IParticipantPM participant = _container.Resolve<IParticipantPM> ();
                    participant.Participant = descriptor;
                    Participants.Add (participant);
                }
            }
            catch (Exception e)
            {
                ITimer      timer       = _container.Resolve<ITimer> ();
                timer.Stop();
                IMessageBox messagebox  = _container.Resolve<IMessageBox> ();

                String message = String.Format (
                    Resources.ServerSecurityPresenterErrorRetrievingParticipantsText,
                    e.Message );

                messagebox.Show (
                    Window.GetWindow ( View as DependencyObject ),
                    message,
                    Resources.ServerSecurityPresenterErrorTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error );
                timer.Start();
                Add.IsEnabled = false;
            }
        }
        /// <summary>
        /// Builds one row per permission description from the service into _permissions. If there
        /// is no service, _permissions stays null.
        /// </summary>
        private void PopulatePermissions ()
        {
            if (this._securityService == null)
                return;

            ServerPermissionPM.InitializeIcons (_container.Resolve<IIcons> ());

            IList<ICommandPermBitInfo> permissions = _securityService.CommandPermBitDescColl;

            _permissions = new List<IServerPermissionPM> (permissions.Count);

            foreach (ICommandPermBitInfo permission in permissions)
            {
                ServerPermissionPM pm = new ServerPermissionPM ()
                {
                    PermissionInfo = permission
                };

                _permissions.Add (pm);
            }
        }
        /// <summary>
        /// Resolves a new element from the container on each call, with an empty description.
        /// </summary>
        private IDMSCmdPermissionElement CreateDMSCmdPermissionElement (DMSCmdPermBit permissionBit, DMSSecurityAccessValue accessValue)
        {
            IDMSCmdPermissionElement permissionElement = _container.Resolve<IDMSCmdPermissionElement> ();

            permissionElement.AccessValue = accessValue;
            permissionElement.PermissionBit = permissionBit;
            permissionElement.Description = String.Empty;

            return permissionElement;
        }
        private IDMSCmdPermissionElement CreateDMSCmdPermissionElement (DMSCmdPermBit permissionBit)
        {
            return CreateDMSCmdPermissionElement (permissionBit, DMSSecurityAccessValue.Unspecified);
        }

        /// <summary>
        /// Builds the permission set used for accounts that are not yet saved: sixteen bits, each
        /// Unspecified. All new participants share this one list through GetAccountPermissions.
        /// </summary>
        private void PopulateNewAccountDefaultPermissions ()
        {
            _newAccountDefaultPermissions = new List<IDMSCmdPermissionElement> (16)
            {
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Read),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Create),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Update),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Delete),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Lock),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Unlock),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.ReadAcl),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.WriteAcl),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Execute),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Tag),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Administration),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Collaboration),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Batch),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.Session),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.WriteExternalContent),
                CreateDMSCmdPermissionElement (DMSCmdPermBit.WriteExternalAttributes)
            };
        }
        /// <summary>
        /// A command is enabled when at least one selected row holds a different setting than the
        /// one it would apply. For example, if every selected row is Grant, Grant is disabled while
        /// Deny and Inherit are enabled. If the rows mix Grant and Deny, all three are enabled.
        /// With no row selected, all three are disabled.
        /// </summary>
        private void UpdatePermissionCommands ()
        {
            IList selection = _view.SelectedPermissions;

            if ( selection.Count == 0 )
            {
                Grant.IsEnabled    = false;
                Deny.IsEnabled     = false;
                Inherit.IsEnabled  = false;

                return;
            }

            bool containsGrant          = false;
            bool containsDeny           = false;
            bool containsInherit        = false;
            bool containsIndeterminate  = false;

            foreach (IServerPermissionPM permission in selection)
            {
                switch (permission.Setting)
                {
                    case DMSSecurityAccessValue.Indeterminate:
                        containsIndeterminate = true;
                        break;
                    case DMSSecurityAccessValue.Deny:
                        containsDeny = true;
                        break;
                    case DMSSecurityAccessValue.Grant:
                        containsGrant = true;
                        break;
                    case DMSSecurityAccessValue.Unspecified:
                        containsInherit = true;
                        break;
                }

                // An Indeterminate row already enables all three commands, so the scan can stop
                // there.
                if (containsIndeterminate)
                    break;
            }

            Grant.IsEnabled    = containsInherit || containsDeny || containsIndeterminate;
            Deny.IsEnabled     = containsGrant || containsInherit || containsIndeterminate;
            Inherit.IsEnabled  = containsGrant || containsDeny || containsIndeterminate;
        }

        /// <summary>
        /// Shows the combined permissions of all selected participants. With none selected, the
        /// grid is emptied. Otherwise the rows are reset, set from the first participant and merged
        /// with each of the others.
        /// </summary>
        private void BuildPermissionsView ()
        {
            if (_view.SelectedParticipants.Count == 0)
            {
                Permissions.Clear ();
                return;
            }

            // The rows are copied from _permissions when the grid is empty. They are the same row
            // objects every time, so their settings carry over unless they are reset.
            if (Permissions.Count == 0)
            {
                foreach (IServerPermissionPM permission in _permissions)
                {
                    Permissions.Add (permission);
                }
            }

            // Resetting comes before SetPermissionsView because that method only touches bits
            // present in the account's list. Bits the account lacks must read Unspecified.
            ResetPermissionsView ();

            try
            {
                // For example, if account A grants Read and account B denies it, Read shows
                // Indeterminate. If both grant it, Read shows Grant.
                for (Int32 i = 0; i < _view.SelectedParticipants.Count; i++)
                {
                    IList<IDMSCmdPermissionElement> participantPermissions = GetAccountPermissions ((IParticipantPM)_view.SelectedParticipants[i]);

                    if (i == 0)
                        SetPermissionsView (participantPermissions);
                    else
                        MergeWithPermissionsView (participantPermissions);
                }
            }
            catch (Exception e)
            {
                ITimer      timer       = _container.Resolve<ITimer> ();
                timer.Stop();
                IMessageBox messagebox  = _container.Resolve<IMessageBox> ();

                String message = String.Format (
                    Resources.ServerSecurityPresenterErrorRetrievingPermissionsText,
                    e.Message );

                messagebox.Show(Window.GetWindow(View as DependencyObject),
                                message,
                                Resources.ServerSecurityPresenterErrorTitle,
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                timer.Start();
            }
        }

        private void ResetPermissionsView ()
        {
            foreach (IServerPermissionPM permissionPM  in Permissions)
            {
                permissionPM.Setting = DMSSecurityAccessValue.Unspecified;
            }
        }
        /// <summary>
        /// Bits with no matching row are skipped.
        /// </summary>
        private void SetPermissionsView (IList<IDMSCmdPermissionElement> permissions)
        {
            foreach (IDMSCmdPermissionElement permission in permissions)
            {
                IServerPermissionPM permissionPM = FindPermissionPM (permission.PermissionBit);

                if (permissionPM != null)
                    permissionPM.Setting = permission.AccessValue;
            }
        }
        /// <summary>
        /// Combines one more account into the grid. A row becomes Indeterminate when this account's
        /// value differs from the row's current setting.
        /// </summary>
        private void MergeWithPermissionsView(IList<IDMSCmdPermissionElement> permissions)
        {
            List<IServerPermissionPM> matched = new List<IServerPermissionPM> ();

            foreach (IDMSCmdPermissionElement permission in permissions)
            {
                IServerPermissionPM permissionPM = FindPermissionPM (permission.PermissionBit);

                if (permissionPM != null)
                {
                    matched.Add (permissionPM);

                    if (permissionPM.Setting != permission.AccessValue)
                        permissionPM.Setting = DMSSecurityAccessValue.Indeterminate;
                }
            }

            // A bit missing from this account's list counts as Unspecified.
            foreach (IServerPermissionPM permissionPM in Permissions)
            {
                // For example, if the first account granted Read and this account's list has no
                // Read bit, Read is unmatched and not Unspecified, so it becomes Indeterminate.
                if (!matched.Contains (permissionPM) && permissionPM.Setting != DMSSecurityAccessValue.Unspecified)
                    permissionPM.Setting = DMSSecurityAccessValue.Indeterminate;
            }
        }

        /// <summary>
        /// Searches the displayed Permissions rather than _permissions, so it finds nothing until
        /// BuildPermissionsView has filled the grid.
        /// </summary>
        private IServerPermissionPM FindPermissionPM (DMSCmdPermBit type)
        {
            foreach (IServerPermissionPM permission in this.Permissions)
            {
                if (permission.Type == type)
                    return permission;
            }
            return null;
        }
        /// <summary>
        /// Accounts not yet saved show the shared all-Unspecified default list. Saved accounts are
        /// fetched from the service on each call.
        /// </summary>
        private IList<IDMSCmdPermissionElement> GetAccountPermissions (IParticipantPM participant)
        {
            return participant.IsNew
                   ? _newAccountDefaultPermissions
                   : _securityService.GetAccountDetails(participant.Participant).Permissions;
         }
        /// <summary>
        /// Builds a fresh element for every row in the grid, not only the selected rows. The same
        /// list is then written to every selected participant.
        /// </summary>
        private bool WriteAccounts()
        {
            IList<IDMSCmdPermissionElement> permissions = new List<IDMSCmdPermissionElement>();

            foreach (IServerPermissionPM permissionPM in Permissions)
            {
                IDMSCmdPermissionElement permission = _container.Resolve<IDMSCmdPermissionElement>();

                permission.AccessValue = permissionPM.Setting;
                permission.PermissionBit = permissionPM.Type;

                permissions.Add(permission);
            }

            foreach (IParticipantPM participant in _view.SelectedParticipants)
            {
                DMSSecurityAdminSvcErrorDetails details;

                // Unsaved participants are created with these permissions and saved ones are
                // overwritten. A participant stays IsNew until HandleAccountCreated reports its
                // creation.
                if (!(participant.IsNew   ? _securityService.AddAccount(participant.Participant, permissions, out details) :
                                            _securityService.SetPermissions(participant.Participant, permissions, out details)))
                {
                    _container.Resolve<IMessageBox>().Show(Window.GetWindow(View as DependencyObject),
                                                       details.Message,
                                                       Resources.ServerSecurityPresenterErrorTitle,
                                                       MessageBoxButton.OK,
                                                       MessageBoxImage.Hand);
                    // The first failure is shown and ends the loop. Participants earlier in the
                    // selection have already been written; later ones are not.
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region IDisposable Methods
        /// <summary>
        /// Detaches from the service events and from the shared commands. Setting _commands to null
        /// makes a second call skip the unregistering.
        /// </summary>
        public void Dispose()
        {
            if (_securityService != null)
            {
                _securityService.AccountCreated -= HandleAccountCreated;
                _securityService.AccountUpdated -= HandleAccountUpdated;
                _securityService.AccountDeleted -= HandleAccountDeleted;
            }

            if (_commands != null)
            {
                _commands.Remove.UnregisterCommand(Remove);
                _commands.Grant.UnregisterCommand(Grant);
                _commands.Deny.UnregisterCommand(Deny);
                _commands.Inherit.UnregisterCommand(Inherit);
                _commands.Membership.UnregisterCommand(Membership);
                _commands = null;
            }
        }
        #endregion

        #region Private Fields
        private IServerSecurityView      _view;
        private IServerSecurity          _securityService;
        private ICommands                _commands;
        private IUnityContainer          _container;
        /// <summary>
        /// The full set of permission rows built once from the service. Permissions shows these
        /// same objects whenever a participant is selected.
        /// </summary>
        private IList<IServerPermissionPM> _permissions;
        /// <summary>
        /// Default permissions reported for participants still marked IsNew.
        /// </summary>
        private IList<IDMSCmdPermissionElement> _newAccountDefaultPermissions;
        private ParticipantFilter _participantFilter;
        #endregion
    }
}
