/*
 * Presents and edits the access-control lists of DMS entities as a permissions tab, merging the
 * lists of every entity in Entities into one model list, _modelACL, that the grid and owner field
 * are bound to. When the view loads, LoadACLs fetches one list per entity into _acls,
 * UpdateModelACL merges them, and PopulateOwner and PopulatePermissionPMs rebuild the bound
 * properties. User commands edit _modelACL; in immediate mode each edit is written straight back
 * through SaveACLs, otherwise CanCommitChanges and CommitChanges do it later. Service events copy
 * server results into _currentACL, which the save and owner-change loops point at the list being
 * written before each call.
 */
namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityPermissionsView
{
    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.Common.Objects;
    using FendeVel.Unity.Common.Objects.AuthServer;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.Common.Views.AuthServerDialogs;
    using FendeVel.Unity.IntegrationServers.Properties;
    using Microsoft.Practices.Unity;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Implements IDisposable so the security-service event handlers and the command registrations
    /// made in the constructor can be undone.
    /// </summary>
    public class DMSEntityPermissionsPresenter : IDMSEntityPermissionsPresenter, IDisposable
    {
        /// <summary>
        /// Static, so the owner icons are loaded once and shared by every instance; the constructor
        /// fills them only while they are still null.
        /// </summary>
        private static ImageSource UserIcon;
        private static ImageSource GroupIcon;

        private IDMSEntityPermissionsView _view;
        private IDmsSecurityAdminService _securityService;
        private ICommands _commands;
        private IUnityContainer _container;
        /// <summary>
        /// One list per entity is kept in _acls, appended by LoadACLs in the same order as this
        /// list.
        /// </summary>
        private IList<IDMSEntity> _entities;
        private IList<IDMSSecurityACList> _acls;
        /// <summary>
        /// The merged list shown to the user: a null owner AccountId means the entities have
        /// different owners, and an element with Mixed permission means they disagree for that
        /// account.
        /// </summary>
        private IDMSSecurityACList _modelACL;
        /// <summary>
        /// The cached list that owner and ACL update events copy into; it is null until
        /// ExecuteSelectOwner or SaveACLs assigns it.
        /// </summary>
        private IDMSSecurityACList _currentACL;
        private string _owner;
        private ImageSource _ownerIcon;
        /// <summary>
        /// Guards Dispose so a second call does nothing.
        /// </summary>
        private bool disposeNotRun = true;

        public DMSEntityPermissionsPresenter
            (
            IDMSEntityPermissionsView view,
            IManagementServersService serversService,
            IEntity entity,
            ICommands commands,
            IIconService svcIcons,
            IUnityContainer container
            )
        {
            _view = view;
            _commands = commands;
            _container = container;

            // The null checks mean only the first instance's icon service supplies these images.
            if (UserIcon == null)
            {
                UserIcon = svcIcons.GetIcon("AuthServer\\User16.png");
            }

            if (GroupIcon == null)
            {
                GroupIcon = svcIcons.GetIcon("AuthServer\\UserGroup16.png");
            }

            // Capacity 1 because the constructor seeds a single entity; Entities can replace the
            // list with more.
            _entities = new List<IDMSEntity>(1);
            _acls = new List<IDMSSecurityACList>(1);

            // A direct cast, so an entity that is not an IDMSEntity throws InvalidCastException
            // here.
            _entities.Add((IDMSEntity)entity);

            // Starts as an empty model with a blank owner and no elements, so bindings have
            // something to read before the view loads.
            _modelACL = _container.Resolve<IDMSSecurityACList>();
            _modelACL.Owner = _container.Resolve<IDMSSecurityAccountDescriptor>();
            _modelACL.ObjectDefinition = _container.Resolve<IDMSObjectDefinition>();
            _modelACL.ACElements = new List<IDMSSecurityACElement>();

            // With no security service the tab is collapsed and no events are subscribed;
            // HandleViewLoaded then returns without loading anything.
            _securityService = serversService.GetSecurityAdminService((IDMSEntity)entity);
            if (_securityService == null)
            {
                Visibility = Visibility.Collapsed;
            }
            else
            {
                Visibility = Visibility.Visible;

                _securityService.OwnerNameUpdate += HandleOwnerChanged;
                _securityService.AcListUpdate += HandleACLUpdate;
                _securityService.AcListSet += HandleACLCreate;
                _securityService.PermissionsSet += HandlePermissionsSet;
            }

            // Only SelectOwner and Add start enabled; Remove, Grant, Deny and Membership wait for
            // HandleSelectionChanged to enable them.
            SelectOwner = new VisualCommand(ExecuteSelectOwner, svcIcons.GetActionIcon("Ellipses8.png"), Resources.DMSEntityPermissionsPresenterSelectOwnerToolTip) { IsEnabled = true };
            Add = new VisualCommand(ExecuteAdd, Resources.DMSEntityPermissionsPresenterAddText, svcIcons.GetActionIcon("AddUsersAndGroups16.png"), Resources.DMSEntityPermissionsPresenterAddToolTip) { IsEnabled = true };
            Remove = new VisualCommand(ExecuteRemove, Resources.DMSEntityPermissionsPresenterRemoveText, svcIcons.GetActionIcon("Remove16.png"), Resources.DMSEntityPermissionsPresenterRemoveToolTip);
            Grant = new VisualCommand(ExecuteGrant, Resources.DMSEntityPermissionsPresenterGrantText, svcIcons.GetActionIcon("PermissionGrant16.png"), Resources.DMSEntityPermissionsPresenterGrantToolTip);
            Deny = new VisualCommand(ExecuteDeny, Resources.DMSEntityPermissionsPresenterDenyText, svcIcons.GetActionIcon("PermissionDeny16.png"), Resources.DMSEntityPermissionsPresenterDenyToolTip);
            Membership = new VisualCommand(ExecuteMembership, Resources.DMSEntityPermissionsPresenterMembershipText, svcIcons.GetActionIcon("Membership16.png"), Resources.DMSEntityPermissionsPresenterMembershipToolTip);

            // Each command is registered with its matching entry in _commands; Dispose unregisters
            // the same four.
            _commands.Remove.RegisterCommand(Remove);
            _commands.Grant.RegisterCommand(Grant);
            _commands.Deny.RegisterCommand(Deny);
            _commands.Membership.RegisterCommand(Membership);

            Permissions = new ObservableCollection<IEntityPermissionPM>();
            // Immediate mode is the default, so every add, remove, grant, deny and owner change is
            // saved at once unless a host sets this to false.
            IsImmediate = true;

            // Setting Model before subscribing lets the view bind to this presenter before any
            // load or selection event reaches it.
            _view.Model = this;
            _view.ViewLoaded += HandleViewLoaded;
            _view.SelectionChanged += HandleSelectionChanged;

            ActivationManager.SetActivationChangedListener(_view as DependencyObject, HandleActivationChanged);
        }

        private void HandleViewLoaded(object src, EventArgs e)
        {
            // Unsubscribes first so the load sequence runs only on the first ViewLoaded.
            _view.ViewLoaded -= HandleViewLoaded;

            if (_securityService == null)
            {
                return;
            }

            try
            {
                // RegisterInstance replaces any earlier registration of this interface in the
                // shared container with a service obtained from the entity's security service.
                _container.RegisterInstance<IAuthenticationServerService>(_securityService.GetNewAuthServerService());

                // Order matters: the model must be merged from the loaded lists before the owner
                // and rows can be read from it.
                LoadACLs();
                UpdateModelACL();
                PopulateOwner();
                PopulatePermissionPMs();

                // Rows sort by account type, then by name, through the collection's default view
                // rather than by reordering Permissions.
                ICollectionView view = CollectionViewSource.GetDefaultView(Permissions);
                view.SortDescriptions.Clear();
                view.SortDescriptions.Add(new SortDescription("AccountType", ListSortDirection.Ascending));
                view.SortDescriptions.Add(new SortDescription("AccountName", ListSortDirection.Ascending));
            }
            catch (Exception err)
            {
                IMessageBoxService svcMBox = _container.Resolve<IMessageBoxService>();
                svcMBox.Show(Window.GetWindow(View as DependencyObject), err.Message, Resources.DMSEntityPermissionsPresenterErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);

                // After a load failure only Add and SelectOwner are disabled; the others already
                // depend on a selection in an empty grid.
                Add.IsEnabled = false;
                SelectOwner.IsEnabled = false;
            }
        }

        private void HandleSelectionChanged(object src, SelectionEventArgs e)
        {
            IList gridItemList = e.SelectedItems;
            int count = gridItemList.Count;

            // Remove works on any non-empty selection, while Membership needs exactly one row
            // because it opens one dialog for one account.
            Remove.IsEnabled = count > 0;
            Membership.IsEnabled = count == 1;

            if (count == 0)
            {
                Grant.IsEnabled = false;
                Deny.IsEnabled = false;
                return;
            }

            bool anyGranted = false, anyDenied = false;
            bool anyMixed = false, anyInherited = false;
            foreach (IEntityPermissionPM permission in gridItemList)
            {
                switch (permission.Setting)
                {
                    case DMSSecurityAccessValue.Mixed:
                        anyMixed = true;
                        break;
                    case DMSSecurityAccessValue.Grant:
                        anyGranted = true;
                        break;
                    case DMSSecurityAccessValue.Deny:
                        anyDenied = true;
                        break;
                    case DMSSecurityAccessValue.Unknown:
                        anyInherited = true;
                        break;
                }

                // Once a Mixed or inherited row is seen both buttons will be enabled, so scanning
                // further cannot change the result.
                if (anyMixed || anyInherited)
                {
                    break;
                }
            }

            // Each button is enabled when some row would change under it: for example, rows all
            // Grant enable only Deny; one Grant and one Deny row enable both; any Mixed or Unknown
            // row enables both.
            Grant.IsEnabled = anyDenied || anyInherited || anyMixed;
            Deny.IsEnabled = anyGranted || anyInherited || anyMixed;
        }

        private void HandleActivationChanged(object src, ActivationChangedEventArgs e)
        {
            // Passes the view's activation state to the four commands registered with _commands;
            // SelectOwner and Add are left unchanged.
            Remove.IsActive = e.IsActive;
            Grant.IsActive = e.IsActive;
            Deny.IsActive = e.IsActive;
            Membership.IsActive = e.IsActive;
        }

        private void HandleOwnerChanged(object src, DMSUpdateOwnerNameEventArgs e)
        {
            // Writes the new owner into whichever cached list _currentACL points at, which the
            // owner-change loop sets before each UpdateOwnerId call.
            CopyAccount(e.NewOwner, _currentACL.Owner);
        }

        private void HandleACLUpdate(object src, DMSACListSetEventArgs e)
        {
            // Replaces the owner and all elements of the cached list at _currentACL with the
            // server's list; HandleACLCreate below does the same for AcListSet.
            CopyACL(e.acls, _currentACL);
        }

        private void HandleACLCreate(object src, DMSACListSetEventArgs e)
        {
            CopyACL(e.acls, _currentACL);
        }

        private void HandlePermissionsSet(object src, DMSAccountEventArgs e)
        {
            // Re-reads only from _modelACL; it does not re-merge _acls first.
            PopulateOwner();
            PopulatePermissionPMs();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Chooses between saving each edit at once and collecting edits until CommitChanges is
        /// called.
        /// </summary>
        public bool IsImmediate { get; set; }

        public IList<IDMSEntity> Entities
        {
            get { return _entities; }
            set { _entities = value; }
        }

        /// <summary>
        /// Reports a single error box and returns false on the first problem found, so the user
        /// sees at most one message per attempt.
        /// </summary>
        public bool CanCommitChanges()
        {
            Window parent = Window.GetWindow(View as DependencyObject);
            IMessageBoxService svcMessageBox = _container.Resolve<IMessageBoxService>();

            // A null AccountId is the mark UpdateModelACL leaves when the entities' owners differ,
            // so a single owner must be chosen before saving.
            if (_modelACL.Owner.AccountId == null)
            {
                svcMessageBox.Show(parent, Resources.DMSEntityPermissionsPresenterMixedOwnersErrorText, Resources.DMSEntityPermissionsPresenterErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            foreach (var element in _modelACL.ACElements)
            {
                // Mixed is a merge marker, not a value the server can store, so each such account
                // must be set to Grant or Deny first.
                if (element.Permission == DMSSecurityAccessValue.Mixed)
                {
                    svcMessageBox.Show(parent, string.Format(Resources.DMSEntityPermissionsPresenterMixedPermissionErrorText, element.AccountDescriptor.AccountName), Resources.DMSEntityPermissionsPresenterErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Refreshes from _acls even when saving fails, so the display falls back to the cached
        /// lists rather than keeping the failed edit.
        /// </summary>
        public bool CommitChanges()
        {
            bool success = SaveACLs();
            UpdateModelACL();
            PopulateOwner();
            PopulatePermissionPMs();

            return success;
        }

        public Visibility Visibility { get; private set; }

        public bool RememberSelectedTab
        {
            get { return true; }
        }

        public object View
        {
            get { return _view; }
        }

        public object Header
        {
            get { return Resources.DMSEntityPermissionsPresenterHeader; }
        }

        public string Owner
        {
            get { return _owner; }
            private set
            {
                // Skips the notification when the name is unchanged; OwnerIcon below always
                // notifies.
                if (_owner == value)
                {
                    return;
                }

                _owner = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Owner"));
                }
            }
        }

        public ImageSource OwnerIcon
        {
            get { return _ownerIcon; }
            private set
            {
                _ownerIcon = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OwnerIcon"));
                }
            }
        }

        public ObservableCollection<IEntityPermissionPM> Permissions { get; private set; }
        public VisualCommand SelectOwner { get; private set; }
        public VisualCommand Add { get; private set; }
        public VisualCommand Remove { get; private set; }
        public VisualCommand Grant { get; private set; }
        public VisualCommand Deny { get; private set; }
        public VisualCommand Inherit { get; private set; }
        public VisualCommand Membership { get; private set; }

        private void ExecuteSelectOwner()
        {
            // In immediate mode the timer is stopped while the modal dialog is open and restarted
            // in finally, including on the early return and on exceptions.
            ITimerService svcTimer = _container.Resolve<ITimerService>();
            if (IsImmediate)
            {
                svcTimer.Stop();
            }
            try
            {

                IDMSelectMembersDialogPresenter presenter = _container.Resolve<IDMSelectMembersDialogPresenter>();

                presenter.Owner = WindowHelper.GetParentWindow(_view);
                presenter.AreGroupsShown = true;
                presenter.IsPublicGroupShown = true;
                presenter.IsUsersGroupShown = true;
                // Single selection, so SelectedMembers[0] below is the one chosen account.
                presenter.SelectionMode = SelectionMode.Single;
                presenter.OneNotSelectedErrorMessage = Resources.DMSEntityPermissionsPresenterSelectOwnerNotSelectErrrorMessage;
                presenter.Title = Resources.DMSEntityPermissionsPresenterSelectOwnerTitle;
                presenter.OK.Text = Resources.DMSEntityPermissionsPresenterSelectOwnerOK;

                if (presenter.Show())
                {

                    // Choosing the current owner again changes nothing and skips the server calls.
                    if (_modelACL.Owner.AccountId == presenter.SelectedMembers[0].ID)
                    {
                        return;
                    }

                    IDMSSecurityAccountDescriptor descriptor = _container.Resolve<IDMSSecurityAccountDescriptor>();
                    descriptor.AccountId = presenter.SelectedMembers[0].ID;
                    descriptor.AccountName = presenter.SelectedMembers[0].Name;
                    descriptor.AccountDescription = presenter.SelectedMembers[0].Description;
                    // Anything that is not an IAuthServerUser, such as a group, is recorded as a
                    // Group owner.
                    descriptor.Type = presenter.SelectedMembers[0] is IAuthServerUser ? DMSSecurityAccountType.Account : DMSSecurityAccountType.Group;
                    // The model owner changes first, so in deferred mode the choice is held in
                    // _modelACL until CommitChanges saves it.
                    _modelACL.Owner = descriptor;

                    if (IsImmediate)
                    {
                        foreach (var entity in _entities)
                        {
                            // Points _currentACL at this entity's cached list, matched by
                            // ObjectDefinition.Name against entity.Path, so owner events raised by
                            // UpdateOwnerId update the right list; a miss leaves it null.
                            _currentACL = FindACL(entity.Path);
                            DMSSecurityAdminSvcErrorDetails details;
                            if (!_securityService.UpdateOwnerId(entity, descriptor, out details))
                            {
                                string errorMessage = string.Format(Resources.DMSEntityPermissionsPresenterErrorChangingOwnerText, details.Message);
                                IMessageBoxService svcMBox = _container.Resolve<IMessageBoxService>();
                                svcMBox.Show(Window.GetWindow(View as DependencyObject), errorMessage, Resources.DMSEntityPermissionsPresenterErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                                // Stops at the first failing entity; entities before it keep the
                                // new owner and later ones are not tried.
                                break;
                            }
                        }

                        // Rebuilds the model from the cached lists, which reflect the new owner
                        // only where the service's events copied it in.
                        UpdateModelACL();
                        PopulateOwner();
                        PopulatePermissionPMs();
                    }
                    else
                    {
                        // Deferred mode only refreshes the owner name and icon; the element rows
                        // are unchanged.
                        PopulateOwner();
                    }
                }
            }
            finally
            {
                if (IsImmediate)
                {
                    svcTimer.Start();
                }
            }
        }

        private void ExecuteAdd()
        {
            ITimerService svcTimer = _container.Resolve<ITimerService>();
            if (IsImmediate)
            {
                svcTimer.Stop();
            }
            try
            {
                IDMSelectMembersDialogPresenter dialog = _container.Resolve<IDMSelectMembersDialogPresenter>();
                dialog.Owner = Window.GetWindow(_view as DependencyObject);

                dialog.Title = Resources.DMSEntityPermissionsPresenterAddUsersAndGroupsTitle;
                dialog.IsPublicGroupShown = true;
                dialog.IsUsersGroupShown = true;
                if (dialog.Show())
                {
                    foreach (var member in dialog.SelectedMembers)
                    {
                        // An account that already has a row is skipped, so adding an existing
                        // member never creates a second element or changes its setting.
                        if (FindPermissionPM(member.ID) == null)
                        {
                            IDMSSecurityACElement ace = _container.Resolve<IDMSSecurityACElement>();
                            ace.AccountDescriptor = _container.Resolve<IDMSSecurityAccountDescriptor>();
                            ace.AccountDescriptor.AccountId = member.ID;
                            ace.AccountDescriptor.AccountName = member.Name;
                            ace.AccountDescriptor.AccountDescription = member.Description;
                            // Anything that is not an IAuthServerGroup is recorded as an Account.
                            ace.AccountDescriptor.Type = member is IAuthServerGroup ? DMSSecurityAccountType.Group : DMSSecurityAccountType.Account;
                            // New members start as Grant.
                            ace.Permission = DMSSecurityAccessValue.Grant;
                            _modelACL.ACElements.Add(ace);
                        }
                    }

                    if (IsImmediate)
                    {
                        // Immediate mode saves the whole model to every entity, then re-merges and
                        // redraws; deferred mode only redraws the rows from _modelACL.
                        CommitChanges();
                    }
                    else
                    {
                        PopulatePermissionPMs();
                    }
                }
            }
            finally
            {
                if (IsImmediate)
                {
                    svcTimer.Start();
                }
            }
        }

        private void ExecuteRemove()
        {
            ITimerService svcTimer = _container.Resolve<ITimerService>();
            if (IsImmediate)
            {
                svcTimer.Stop();
            }
            try
            {
                IList selectedItems = _view.SelectedItems;
                if (selectedItems.Count == 0)
                {
                    return;
                }

                // The selection is copied first because PopulatePermissionPMs clears and refills
                // the view's SelectedItems.
                List<IEntityPermissionPM> remove = new List<IEntityPermissionPM>(selectedItems.Count);
                foreach (IEntityPermissionPM permission in selectedItems)
                {
                    remove.Add(permission);
                }

                // One row names the account in the prompt; several rows give only the count, for
                // example "3".
                string message = selectedItems.Count > 1 ?
                    string.Format(Resources.DMSEntityPermissionsPresenterRemoveMultipleMessage, remove.Count) :
                    string.Format(Resources.DMSEntityPermissionsPresenterRemoveSingleMessage, remove[0].Element.AccountDescriptor.AccountName);

                IMessageBoxService svcMessageBox = _container.Resolve<IMessageBoxService>();
                if (svcMessageBox.Show(Window.GetWindow(View as DependencyObject), message, Resources.DMSEntityPermissionsPresenterRemoveTitle, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                {
                    // Any answer but Yes leaves the model unchanged.
                    return;
                }

                foreach (IEntityPermissionPM permission in remove)
                {
                    // Removal is by element reference, which works because each row wraps the
                    // model's own element rather than a copy.
                    _modelACL.ACElements.Remove(permission.Element);
                }

                if (IsImmediate)
                {
                    CommitChanges();
                }
                else
                {
                    PopulatePermissionPMs();
                }
            }
            finally
            {
                if (IsImmediate)
                {
                    svcTimer.Start();
                }
            }
        }

        private void ExecuteMembership()
        {
            IList selectedItems = _view.SelectedItems;
            // Checked before the timer is stopped, so an invalid selection returns without
            // touching the timer.
            if (selectedItems.Count != 1)
            {
                return;
            }

            ITimerService svcTimer = _container.Resolve<ITimerService>();
            if (IsImmediate)
            {
                svcTimer.Stop();
            }
            try
            {
                IEntityPermissionPM selectedItem = selectedItems[0] as IEntityPermissionPM;
                // The dialog is chosen by account type; an account of any other type opens
                // nothing.
                if (selectedItem.Element.AccountDescriptor.Type == DMSSecurityAccountType.Account)
                {
                    IDMUserMembershipDialogPresenter dialog = _container.Resolve<IDMUserMembershipDialogPresenter>();
                    dialog.Owner = Window.GetWindow(_view as DependencyObject);
                    dialog.User = dialog.CreateUser(selectedItem.Element.AccountDescriptor.AccountId, selectedItem.Element.AccountDescriptor.AccountName);

                    dialog.Show();
                }
                else if (selectedItem.Element.AccountDescriptor.Type == DMSSecurityAccountType.Group)
                {
                    IDMGroupMembershipDialogPresenter dialog = _container.Resolve<IDMGroupMembershipDialogPresenter>();
                    dialog.Owner = Window.GetWindow(_view as DependencyObject);
                    dialog.Group = dialog.CreateGroup(selectedItem.Element.AccountDescriptor.AccountId, selectedItem.Element.AccountDescriptor.AccountName);

                    dialog.Show();
                }
            }
            finally
            {
                if (IsImmediate)
                {
                    svcTimer.Start();
                }
            }
        }

        private void ExecuteGrant()
        {
            // Only the selected rows' Setting changes here; in deferred mode the change waits for
            // CommitChanges.
            foreach (IEntityPermissionPM item in _view.SelectedItems)
            {
                item.Setting = DMSSecurityAccessValue.Grant;
            }

            if (IsImmediate)
            {
                CommitChanges();
            }
        }

        private void ExecuteDeny()
        {
            foreach (IEntityPermissionPM item in _view.SelectedItems)
            {
                item.Setting = DMSSecurityAccessValue.Deny;
            }

            if (IsImmediate)
            {
                CommitChanges();
            }
        }

        /// <summary>
        /// Appends one list per entity in Entities order; called only once, from HandleViewLoaded.
        /// </summary>
        private void LoadACLs()
        {
            foreach (var entity in _entities)
            {
                IDMSSecurityACList acl = _securityService.GetACL(entity);
                _acls.Add(acl);
            }
        }

        /// <summary>
        /// With no loaded lists the model is left as it is, for example when the load failed.
        /// </summary>
        private void UpdateModelACL()
        {
            if (_acls.Count == 0)
            {
                return;
            }

            // The first entity's list becomes the starting model, copied so edits to the model do
            // not touch the cached list.
            CopyACL(_acls[0], _modelACL);

            for (int i = 1; i < _acls.Count; i++)
            {
                IDMSSecurityACList acl = _acls[i];

                // Any owner that differs from the first entity's owner clears the model owner's id
                // and shows the mixed-owners text instead.
                if (_modelACL.Owner.AccountId != acl.Owner.AccountId)
                {
                    _modelACL.Owner.AccountId = null;
                    _modelACL.Owner.AccountName = Resources.DMSEntityPermissionsPresenterMixedOwners;
                }

                // Example: A grants X and B denies X, giving X Mixed; A grants W and B has no
                // element for W, so W's Unknown differs and W becomes Mixed.
                foreach (IDMSSecurityACElement ace in _modelACL.ACElements)
                {
                    if (ace.Permission != DMSSecurityAccessValue.Mixed)
                    {
                        IDMSSecurityACElement matchingAce = FindACE(acl, ace.AccountDescriptor.AccountId);
                        DMSSecurityAccessValue permission = matchingAce == null ? DMSSecurityAccessValue.Unknown : matchingAce.Permission;
                        if (ace.Permission != permission)
                        {
                            ace.Permission = DMSSecurityAccessValue.Mixed;
                        }
                    }
                }

                // Accounts found only in later lists are added: for example, B grants Y and A
                // lacks Y, so Y is added as Mixed; an Unknown element stays Unknown.
                foreach (IDMSSecurityACElement ace in acl.ACElements)
                {
                    IDMSSecurityACElement matchingAce = FindACE(_modelACL, ace.AccountDescriptor.AccountId);
                    if (matchingAce == null)
                    {
                        matchingAce = _container.Resolve<IDMSSecurityACElement>();
                        // The new element takes the other list's descriptor object itself rather
                        // than a copy.
                        matchingAce.AccountDescriptor = ace.AccountDescriptor;
                        matchingAce.Permission = ace.Permission == DMSSecurityAccessValue.Unknown ? DMSSecurityAccessValue.Unknown : DMSSecurityAccessValue.Mixed;
                        _modelACL.ACElements.Add(matchingAce);
                    }
                }
            }
        }

        /// <summary>
        /// The same merged model is sent to every entity, taking each list's ObjectDefinition in
        /// turn to say which object it applies to.
        /// </summary>
        private bool SaveACLs()
        {
            foreach (IDMSSecurityACList acl in _acls)
            {
                _modelACL.ObjectDefinition = acl.ObjectDefinition;
                // Set before SetACL so any ACL event it raises copies the server's result into
                // this entity's cached list.
                _currentACL = acl;
                DMSSecurityAdminSvcErrorDetails details;
                if (!_securityService.SetACL(_modelACL, out details))
                {
                    string errorMessage = string.Format(Resources.DMSEntityPermissionsPresenterErrorUpdatingPermissionsText, details.Message);
                    IMessageBoxService svcMBox = _container.Resolve<IMessageBoxService>();
                    svcMBox.Show(Window.GetWindow(View as DependencyObject), errorMessage, Resources.DMSEntityPermissionsPresenterErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    // Returns at the first failure, after showing the error; entities later in
                    // _acls are not saved.
                    return false;
                }
            }

            return true;
        }

        private void PopulateOwner()
        {
            Owner = _modelACL.Owner.AccountName;
            // Any owner type other than Account, including a mixed owner, shows the group icon.
            OwnerIcon = _modelACL.Owner.Type == DMSSecurityAccountType.Account ? UserIcon : GroupIcon;
        }

        private void PopulatePermissionPMs()
        {
            // Called on every rebuild, passing the icon service to the static icon set of the row
            // type.
            EntityPermissionPM.InitializeIcons(_container.Resolve<IIconService>());

            // Saves the selected rows before Permissions is cleared, since the rows are recreated
            // and the old objects will not match.
            IList<IEntityPermissionPM> oldSelected = new List<IEntityPermissionPM>();
            foreach (IEntityPermissionPM item in _view.SelectedItems)
            {
                oldSelected.Add(item);
            }

            Permissions.Clear();
            foreach (IDMSSecurityACElement element in _modelACL.ACElements)
            {
                // Each row wraps the model's element itself, so the row and _modelACL refer to the
                // same element.
                IEntityPermissionPM item = new EntityPermissionPM() { Element = element };
                Permissions.Add(item);
            }

            // Restores the selection by AccountId; accounts that no longer have a row are left
            // unselected.
            _view.SelectedItems.Clear();
            foreach (IEntityPermissionPM item in oldSelected)
            {
                IEntityPermissionPM pm = FindPermissionPM(item.Element.AccountDescriptor.AccountId);
                if (pm != null)
                {
                    _view.SelectedItems.Add(pm);
                }
            }
        }

        /// <summary>
        /// Linear search of the displayed rows by account id; returns null when no row matches.
        /// </summary>
        private IEntityPermissionPM FindPermissionPM(string id)
        {
            foreach (IEntityPermissionPM permission in Permissions)
            {
                if (permission.Element.AccountDescriptor.AccountId == id)
                {
                    return permission;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the list's ObjectDefinition.Name exactly; returns null when no cached list
        /// matches.
        /// </summary>
        private IDMSSecurityACList FindACL(string name)
        {
            foreach (IDMSSecurityACList acl in _acls)
            {
                if (acl.ObjectDefinition.Name == name)
                {
                    return acl;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first element with that account id, or null when there is none.
        /// </summary>
        private IDMSSecurityACElement FindACE(IDMSSecurityACList acl, string id)
        {
            foreach (IDMSSecurityACElement ace in acl.ACElements)
            {
                if (ace.AccountDescriptor.AccountId == id)
                {
                    return ace;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies field by field into the existing target, so anything bound to the target object
        /// sees the new values.
        /// </summary>
        private void CopyAccount(IDMSSecurityAccountDescriptor source, IDMSSecurityAccountDescriptor target)
        {
            target.AccountDescription = source.AccountDescription;
            target.AccountId = source.AccountId;
            target.AccountName = source.AccountName;
            target.Type = source.Type;
        }

        private void CopyACE(IDMSSecurityACElement source, IDMSSecurityACElement target)
        {
            // The target must already have an AccountDescriptor, since the account fields are
            // copied into it.
            CopyAccount(source.AccountDescriptor, target.AccountDescriptor);

            target.Permission = source.Permission;
        }

        /// <summary>
        /// The target's owner and element list objects are kept; the owner's fields are overwritten
        /// and the elements are replaced.
        /// </summary>
        private void CopyACL(IDMSSecurityACList source, IDMSSecurityACList target)
        {
            CopyAccount(source.Owner, target.Owner);

            target.ACElements.Clear();
            foreach (IDMSSecurityACElement ace in source.ACElements)
            {
                // Each element and descriptor is newly resolved, so later edits to the target do
                // not reach the source's elements.
                IDMSSecurityACElement copy = _container.Resolve<IDMSSecurityACElement>();
                copy.AccountDescriptor = _container.Resolve<IDMSSecurityAccountDescriptor>();
                CopyACE(ace, copy);
                target.ACElements.Add(copy);
            }
        }

        public void Dispose()
        {
            if (disposeNotRun)
            {
                disposeNotRun = false;

                // Unsubscribes the same four handlers the constructor added, then drops the
                // service so the check is not repeated.
                if (_securityService != null)
                {
                    _securityService.OwnerNameUpdate -= HandleOwnerChanged;
                    _securityService.AcListUpdate -= HandleACLUpdate;
                    _securityService.AcListSet -= HandleACLCreate;
                    _securityService.PermissionsSet -= HandlePermissionsSet;
                    _securityService = null;
                }

                // Unregisters the commands from _commands so they stop receiving the shared
                // command invocations.
                if (_commands != null)
                {
                    _commands.Remove.UnregisterCommand(Remove);
                    _commands.Grant.UnregisterCommand(Grant);
                    _commands.Deny.UnregisterCommand(Deny);
                    _commands.Membership.UnregisterCommand(Membership);
                    _commands = null;
                }

                GC.SuppressFinalize(this);
            }
        } // Dispose()
    }
}
