/*
 * Runs the members dialog for a group or shared login, switching one container view between a
 * lazily expanding member tree and a flat member grid. The constructor makes itself the model of
 * all three views and starts on the tree, with the tree command checked. Setting Entity resets the
 * grid cache, chooses the header and label texts, and refreshes the MembersTreeViewPM behind
 * RootItems. The grid is filled only when the list command runs: LoadGridView walks nested groups
 * into Rows, visiting each group once and merging a user met again in a nested group into its
 * existing row, then sorts by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Media;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Unity.AuthenticationServiceClient.Objects;
using FendeVel.Unity.AuthenticationServiceClientManager.Properties;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MembersTreeListView
{

    public class MembersTreeListPresenter : IMembersTreeListPresenter, INotifyPropertyChanged
    {
        private IMembersTreeListView _view = null;
        private IMembersTreeView _treeView = null;
        private IMembersGridView _gridView = null;
        private MembersTreeViewPM _model = null;

        /// <summary>
        /// Flat grid rows; cleared on every entity change and filled by LoadGridView.
        /// </summary>
        private ObservableCollection<MembersGridRowPM> _rows = new ObservableCollection<MembersGridRowPM>();

        private IAuthenticationServerService _service = null;
        private IIconService _svcIcons = null;
        /// <summary>
        /// Set once the grid rows are built. The Entity setter clears it and the rows, so the grid
        /// is rebuilt for the new entity on next use.
        /// </summary>
        private bool _gridPopulated = false;

        private IAuthServerEntity _entity = null;
        /// <summary>
        /// Groups already walked during one grid load, so a group reached twice, or a cycle of
        /// nested groups, is walked only once.
        /// </summary>
        private List<IAuthServerGroup> _visitedGroups = null;

        private object _header = null;
        private object _labelContent = null;

        private static readonly ILog log = LogManager.GetLogger(typeof(MembersTreeListPresenter).Namespace);

        public MembersTreeListPresenter(IMembersTreeListView view, IMembersTreeView treeView, IMembersGridView gridView,
            MembersTreeViewPM model, IIconService svcIcons, IAuthenticationServerService service)
        {
            _view = view;
            _treeView = treeView;
            _gridView = gridView;
            _model = model;
            _service = service;
            _svcIcons = svcIcons;

            _view.Model = this;
            _treeView.Model = this;
            _gridView.Model = this;

            // Starts checked because the constructor shows the tree view first.
            TreeView = new VisualCommand(ExecuteTreeView, svcIcons.GetIcon("AuthServer/ViewTree16.png"),
                Resources.MembersTreeListPresenterCommandTreeViewToolTip) { IsEnabled = true, IsChecked = true };

            ListView = new VisualCommand(ExecuteListView, svcIcons.GetIcon("AuthServer/ViewList16.png"),
                Resources.MembersTreeListPresenterCommandListViewToolTip) { IsEnabled = true };

            _view.SetMainView(_treeView);
        }

        public VisualCommand TreeView { get; set; }
        public VisualCommand ListView { get; set; }

        private void ExecuteTreeView() 
        {
            _view.SetMainView(_treeView);
        }

        private void ExecuteListView()
        {
            _view.SetMainView(_gridView);

            // The view is switched before loading, and the load runs inside a WaitCursor scope
            // that is disposed when the load ends or throws.
            using (new WaitCursor())
            {
                LoadGridView();
            }
        }


        public IAuthServerEntity Entity
        {
            get { return _entity; }
            set
            {
                // Null also fails this assertion, since it is neither type.
                Trace.Assert((value is IAuthServerGroup || value is IAuthServerSharedLogin),
                    "item must be an IAuthServerGroup or an IAuthServerSharedLogin");

                if (_entity == value)
                {
                    return;
                }

                _entity = value;
                // Drops the cached grid so the next switch to the list view rebuilds it for the
                // new entity; the tree, by contrast, is refreshed right away.
                _gridPopulated = false;
                _rows.Clear();

                if (value is IAuthServerGroup)
                {
                    this.Header = Resources.MembersTreeListPresenterMembersTitle;
                    this.LabelContent = Resources.MembersTreeListPresenterMembersLabel;
                }
                else
                {
                    this.Header = Resources.MembersTreeListPresenterConsumersTitle;
                    this.LabelContent = Resources.MembersTreeListPresenterConsumersLabel;
                }

                _model.Item = value;
                _model.Refresh();
            }
        }

        #region GridView Panel

        private void LoadGridView()
        {
            // Repeated switches to the list view reuse the existing rows until Entity changes.
            if (_gridPopulated)
            {
                return;
            }

            // A fresh visited list for each load, so groups walked for an earlier entity do not
            // block this one.
            _visitedGroups = new List<IAuthServerGroup>();

            string error;
            _service.GetUsers(out error);
            _service.GetGroups(out error);

            IList<IAuthServerEntity> entities = null;
            var group = Entity as IAuthServerGroup;
            if (group != null)
            {
                // The root group counts as visited, so a nested group that contains it again stops
                // there.
                _visitedGroups.Add(group);
                entities = _service.GetGroupMembers(group.ID, out error);
            }
            else
            {
                var login = Entity as IAuthServerSharedLogin;
                if (login != null)
                {
                    entities = _service.GetSharedLoginMembers(login.ID, out error);
                }
            }

            // Each direct member gets its own row naming the entity as its container; groups among
            // the members are then walked recursively.
            foreach (var entity in entities)
            {
                AddRowMember(entity, Entity);

                var group2 = entity as IAuthServerGroup;
                if (group2 != null)
                {
                    LoadGroupItems(group2);
                }
            }

            _gridPopulated = true;

            // Sorting is applied to WPF's default collection view of Rows, so the grid shows names
            // in ascending order without reordering the collection itself.
            var view = System.Windows.Data.CollectionViewSource.GetDefaultView(this.Rows);
            view.SortDescriptions.Clear();
            view.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));
        }

        /// <summary>
        /// Depth-first walk of one nested group. Subgroups are added as rows and then walked; a
        /// user already in Rows (matched by ID) gets this group appended to ContainedIn instead of
        /// a second row. Example: a user in both nested groups Ops and Dev, walked in that order,
        /// gets a row "Ops" that then becomes "Ops, Dev".
        /// </summary>
        private void LoadGroupItems(IAuthServerGroup group)
        {
            if (_visitedGroups.Contains(group))
            {
                return;
            }

            _visitedGroups.Add(group);

            string error;
            var entities = _service.GetGroupMembers(group.ID, out error);
            foreach (var entity in entities)
            {
                if (entity is IAuthServerGroup)
                {
                    AddRowMember(entity, group);
                    LoadGroupItems((IAuthServerGroup)entity);
                }
                else
                {
                    // determine if user had already been added (users can be in more than one authentication group)
                    // if so, update ContainedIn for row
                    bool found = false;
                    foreach(var user in Rows)
                    {
                        if (user.ID == entity.ID)
                        {
                            // The separator is added only after a first name, so the list never
                            // starts with a comma.
                            if (user.ContainedIn.Length > 0)
                            {
                                user.AddToContainedIn(", ");
                            }
                            user.AddToContainedIn(group.Name);
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        // user can be added
                        AddRowMember(entity, group);    
                    }                    
                }
            }
        }

        /// <summary>
        /// Builds one grid row from the entity and the name of the group or shared login that
        /// contains it; an entity of any other type gets no icon.
        /// </summary>
        private void AddRowMember(IAuthServerEntity item, IAuthServerEntity parent)
        {
            var memberRow = new MembersGridRowPM();
            memberRow.Name = item.Name;
            memberRow.Item = item;
            memberRow.ID = item.ID;

            if (item is IAuthServerUser)
            {
                memberRow.Icon = _svcIcons.GetIcon("AuthServer/User16.png");
            }
            else if (item is IAuthServerGroup)
            {
                memberRow.Icon = _svcIcons.GetIcon("AuthServer/UserGroup16.png");
            }
            else if (item is IAuthServerSharedLogin)
            {
                memberRow.Icon = _svcIcons.GetIcon("AuthServer/SharedLogin16.png");
            }
            
            if (memberRow.ContainedIn.Length > 0)
            {
                memberRow.AddToContainedIn(", ");
            }
            memberRow.AddToContainedIn(parent.Name);

            this.Rows.Add(memberRow);
        }

        #endregion


        #region IPresenter & Base Implementations
        
        public object View
        {
            get { return _view; }
        }

        public object Header
        {
            get { return _header; }
            private set
            {
                // Reference comparison; PropertyChanged is raised only when the value object
                // changes.
                if (_header == value) return;
                _header = value;
                FirePropertyChanged("Header");
            }
        }

        public object LabelContent
        {
            get { return _labelContent; }
            private set
            {
                if (_labelContent == value) return;
                _labelContent = value;
                FirePropertyChanged("LabelContent");
            }
        }

        //property changed event and its firing mechanism
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            // No event is raised while nothing is subscribed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region ITreeViewPM Implementations

        public IList<ITreeViewItemPM> RootItems
        {
            get { return _model.RootItems; }
        }

        #endregion

        #region IMembersTreePresenter Implementations

        /// <summary>
        /// The same collection instance for the life of the presenter; it is cleared and refilled,
        /// never replaced, so a bound grid keeps seeing updates.
        /// </summary>
        public ObservableCollection<MembersGridRowPM> Rows
        {
            get { return _rows; }
        }
        
        #endregion



        /// <summary>
        /// One flat grid row; ContainedIn lists the containing groups, separated by commas.
        /// </summary>
        public class MembersGridRowPM
        {
            private string _parent = String.Empty;
            /// <summary>
            /// Collects every appended piece; ContainedIn is a snapshot of it after each append.
            /// </summary>
            private StringBuilder _containedIn = new StringBuilder();
            
            public string Name { get; set; }
            public ImageSource Icon { get; set; }
            public string ContainedIn 
            { 
                get 
                {
                    return _parent;
                }

                private set 
                {
                    if (_parent == value)
                    {
                        return;
                    }

                    _parent = value;
                }
            }

            /// <summary>
            /// Appends raw text; callers add the ", " separator themselves.
            /// </summary>
            public void AddToContainedIn(string value)
            {
                _containedIn.Append(value);
                ContainedIn = _containedIn.ToString();
            }

            public IAuthServerEntity Item { get; set; }
            public string ID { get; set; }
        }

    }

}
