/*
 * Drives a dialog for browsing folders on the configured servers and picking a job, or a folder,
 * by name. The folder list holds one unindented root entry per server, plus an indented chain of
 * entries for the current folder. The entity list shows the current folder's children. Setting
 * Folder drives the rest: it records back history, rebuilds the chain, refills the entity list
 * once the view is loaded, and updates the two navigation commands. Before anything is listed, the
 * server's connection is checked. OK accepts only a name that exists in the folder with the
 * matching type, then saves the folder so Show can reopen there.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Microsoft.Practices.Unity;

using FendeVel.Framework.Global;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Repository;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.SelectDMSJob
{
    public class SelectDMSJobDialogPresenter : AbstractDialogPresenter, ISelectDMSJobDialogPresenter
    {
        #region Private Properties

        private ISelectDMSJobDialogView _view = null;
        private IMessageBoxService _svcMessageBox = null;
        private IManagementServersService _svcServers = null;
        private IManagementServerDefinitionsService _svcServerDefs = null;
        private IUnityContainer _container = null;

        /// <summary>
        /// Back history. The Folder setter pushes the folder being left, but only after the view
        /// has loaded, only when a folder was already set and not while going back.
        /// ExecuteNavigateToPreviousFolder pops it.
        /// </summary>
        private Stack<IDMSPathEntity> _previousFolders = null;
        /// <summary>
        /// Copy of the list's current selection, refreshed by HandleSelectionChanged. ExecuteOK
        /// reads it to choose Type, and GeneratePathURL reads it to decide whether the folder
        /// itself is the result.
        /// </summary>
        private List<IDMSPathEntity> _selectedEntities = null;

        /// <summary>
        /// Entries this presenter inserted into FolderPMs below the current server's root, ordered
        /// root-most first. They are kept so the next Folder change can remove exactly these
        /// entries and leave the server roots in place.
        /// </summary>
        private IList<IndentedFolderPM> _currentPath = null;
        /// <summary>
        /// True only while going back, so that the Folder setter does not push the folder being
        /// left onto the history that is being popped.
        /// </summary>
        private bool _popping = false;
        private ObservableCollection<IDMSPathEntity> _entityPMs = null;
        /// <summary>
        /// Last server passed to VerifyServerConnection. A repeat check of the same server answers
        /// from its Security value, with no new connection attempt and no message boxes.
        /// </summary>
        private IISEntity _recentServerPrompted = null;

        #endregion

        #region Static Properties

        public static ImageSource ServerIcon { get; private set; }
        public static ImageSource FolderIcon { get; private set; }
        public static ImageSource RequiredFolderIcon { get; private set; }

        #endregion

        #region Constructors

        public SelectDMSJobDialogPresenter(ISelectDMSJobDialogView view, IIconService svcIcons, IMessageBoxService svcMessageBox,
                                           IManagementServersService svcServers, IManagementServerDefinitionsService svcServerDefs, IUnityContainer container)
            : base(container)
        {
            // The icons are static, so only the first instance loads them and later instances
            // reuse them.
            if (ServerIcon == null) { ServerIcon = svcIcons.GetIcon("Navigation/IntegrationServer16.png"); }
            if (FolderIcon == null) { FolderIcon = svcIcons.GetTypeIcon("Folder"); }
            if (RequiredFolderIcon == null) { RequiredFolderIcon = svcIcons.GetIcon("Navigation/FolderType16.png"); }

            _svcMessageBox = svcMessageBox;
            _svcServers = svcServers;
            _svcServerDefs = svcServerDefs;
            _container = container;

            // The collections are created before the view gets its model, because the view binds
            // to them and the Folder setter uses them.
            _selectedEntities = new List<IDMSPathEntity>();

            _currentPath = new List<IndentedFolderPM>();
            FolderPMs = new ObservableCollection<IndentedFolderPM>();
            _previousFolders = new Stack<IDMSPathEntity>();

            _entityPMs = new ObservableCollection<IDMSPathEntity>();

            // The view gets this presenter as its model before the handlers are attached. Dispose
            // detaches the same three handlers.
            Content = view;
            (_view = view).Model = this;
            _view.Loaded += new RoutedEventHandler(HandleViewLoaded);
            _view.DefaultAction += HandleDefaultAction;
            _view.SelectionChanged += HandleSelectionChanged;

            Title = Resources.SelectDMSJobDialogTitle;
            Width = 600;
            Height = 400;
            Help.Visibility = Visibility.Collapsed;

            NavigateToPreviousFolder = new VisualCommand(ExecuteNavigateToPreviousFolder,
                                                         svcIcons.GetActionIcon("ArrowMediumLeft16.png"),
                                                         Resources.SelectDMSJobDialogPreviousFolderToolTip);
            NavigateToParentFolder = new VisualCommand(ExecuteNavigateToParentFolder,
                                                       svcIcons.GetActionIcon("FolderUpOneLevel16.png"),
                                                       Resources.SelectDMSJobDialogParentFolderToolTip);
        }

        #endregion

        #region Dialog

        /// <summary>
        /// If the caller has not set Folder or Path, the folder saved by the last successful OK is
        /// restored. Because the view is not loaded yet, the setter adds no history and lists no
        /// entities; HandleViewLoaded does that listing.
        /// </summary>
        public override bool Show()
        {
            if (Folder == null)
            {
                Folder = GetDefaultFolder();
            }
            return base.Show();
        }

        /// <summary>
        /// The checks run in this order: a folder exists, a name was entered, then the folder
        /// really holds a child with that name whose mapped type equals Type. Each failure shows a
        /// warning and leaves the dialog open.
        /// </summary>
        protected override void ExecuteOK()
        {
            Name = NameText;
            if (Folder == null)
            {
                _svcMessageBox.Show(Resources.SelectDMSJobDialogNoFolderSelectedError, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (string.IsNullOrEmpty(Name))
            {
                _svcMessageBox.Show(Resources.SelectDMSJobDialogNoJobSelectedError, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // With a selection, Type comes from the first selected item, unless that item is a
            // folder while jobs are being picked. Otherwise the Type set by the caller is kept.
            if (_selectedEntities.Count > 0 && !(Type != "Folder" && _selectedEntities[0].Type == "Folder"))
            {
                Type = _selectedEntities[0].Type;
            }

            bool validName = false;
            // The folder's children are fetched again, so the name is checked against the server
            // rather than against the list on screen. Example: Name "Load" with Type "ProcessJob"
            // passes if one child is named "Load" and has the DMS type "DMSProcessJob".
            IEnumerable<IDMSEntity> children = _svcServers.GetChildren(Folder.ServerEntity);
            foreach (IDMSEntity child in children)
            {
                if (child.Name == Name && ConvertDMSTypeToURLType(child.Type) == Type)
                {
                    validName = true;
                    break;
                }
            }
            if (!validName)
            {
                string text = string.Format(Resources.SelectDMSJobDialogJobNotFoundError, Name);
                _svcMessageBox.Show(text, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The folder is saved only after every check has passed, so a cancelled or rejected
            // dialog keeps the previous default.
            Close(true);

            Settings.Default.SelectDMSJobDialogDefaultFolder = Folder.Path.ToString();
            Settings.Default.Save();
        }

        protected override void Dispose()
        {
            _view.Loaded -= HandleViewLoaded;
            _view.DefaultAction -= HandleDefaultAction;
            _view.SelectionChanged -= HandleSelectionChanged;

            base.Dispose();
        }

        /// <summary>
        /// The order matters. Server roots go first, because AddPathToFolders needs the root entry.
        /// With no folder, choosing the first root goes through the FolderPM setter and so sets
        /// Folder. The explicit AddPathToFolders then inserts the chain for a folder set before
        /// loading, whose own attempt ran while FolderPMs was still empty.
        /// </summary>
        private void HandleViewLoaded(object sender, RoutedEventArgs e)
        {
            AddServersToFolders();
            if (Folder == null && FolderPMs.Count > 0)
            {
                FolderPM = FolderPMs[0];
            }

            AddPathToFolders();

            PopulateEntities();

            NameText = Name;
        }

        /// <summary>
        /// Activating a folder entry opens it. Activating any other entry tries to accept the
        /// dialog; its name has already been copied into NameText by the selection handler.
        /// </summary>
        private void HandleDefaultAction(object source, DefaultActionEventArgs e)
        {
            IDMSPathEntity pathEntity = (e.Item as IDMSPathEntity);
            if (pathEntity == null)
            {
                return;
            }

            if (pathEntity.Type == "Folder")
            {
                Folder = pathEntity;
                return;
            }

            ExecuteOK();
        }

        /// <summary>
        /// A single item fills the name box, unless it is a folder while a job type is wanted; then
        /// the box keeps its text. Several items clear the box, and an empty selection leaves it
        /// unchanged.
        /// </summary>
        private void HandleSelectionChanged(object src, SelectionEventArgs e)
        {
            _selectedEntities.Clear();
            foreach (IDMSPathEntity pathEntity in e.SelectedItems)
            {
                _selectedEntities.Add(pathEntity);
            }
            if (_selectedEntities.Count == 0)
            {
                return;
            }
            if (_selectedEntities.Count == 1)
            {
                if (Type != "Folder" && _selectedEntities[0].Type == "Folder")
                {
                    return;
                }

                NameText = _selectedEntities[0].Name;
            }
            else
            {
                NameText = "";
            }
        }

        /// <summary>
        /// Each failed step returns null. Folder then stays unset and HandleViewLoaded falls back
        /// to the first server root. The connection check may show a warning on the way.
        /// </summary>
        private IDMSPathEntity GetDefaultFolder()
        {
            string defaultFolderPath = Settings.Default.SelectDMSJobDialogDefaultFolder;
            if (string.IsNullOrEmpty(defaultFolderPath))
            {
                return null;
            }
            PathURL pathURL = PathURL.ParsePathURL(defaultFolderPath);
            if (pathURL == null)
            {
                return null;
            }

            IISEntity server = _svcServerDefs.Find(pathURL.RepositoryName);
            if (server == null || !VerifyServerConnection(server))
            {
                return null;
            }

            IDMSEntity dmsEntity = FindDMSFolderEntity(server, pathURL.Path);
            if (dmsEntity == null)
            {
                return null;
            }

            IDMSPathEntity pathEntity = new DMSPathEntity(pathURL);
            pathEntity.ServerEntity = dmsEntity;
            return pathEntity;
        }

        /// <summary>
        /// Resolves a slash-separated folder path one segment at a time, following the first child
        /// with a matching name whose type maps to "Folder". Example: "A/B/C" looks up "A", then
        /// recurses with "B/C", then "C". A missing segment returns null.
        /// </summary>
        private IDMSEntity FindDMSFolderEntity(IDMSEntity parent, string path)
        {
            string name, subPath;
            int firstSlash = path.IndexOf('/');
            if (firstSlash == -1)
            {
                name = path;
                subPath = "";
            }
            else
            {
                name = path.Substring(0, firstSlash);
                subPath = path.Substring(firstSlash + 1);
            }

            IEnumerable<IDMSEntity> children = _svcServers.GetChildren(parent);
            foreach (IDMSEntity child in children)
            {
                if (child.Name == name && ConvertDMSTypeToURLType(child.Type) == "Folder")
                {
                    if (string.IsNullOrEmpty(subPath))
                    {
                        return child;
                    }
                    return FindDMSFolderEntity(child, subPath);
                }
            }
            return null;
        }

        #endregion

        #region Properties

        private string _nameText;
        /// <summary>
        /// The getter turns null into an empty string. The setter raises a change only when the
        /// value really changes.
        /// </summary>
        public string NameText
        {
            get { return _nameText ?? ""; }
            set
            {
                if (_nameText == value)
                {
                    return;
                }
                _nameText = value;
                FirePropertyChanged("NameText");
            }
        }

        private IDMSPathEntity _folder = null;
        /// <summary>
        /// Null is ignored. Equality here is by reference, so a new path entity for the same folder
        /// still counts as a change and is pushed to history. The old chain is removed before the
        /// new folder is stored, and the commands are updated last, once Folder is non-null.
        /// </summary>
        public IDMSPathEntity Folder
        {
            get { return _folder; }
            set
            {
                if (_folder == value || value == null)
                {
                    return;
                }

                if (_view.IsLoaded && !_popping && _folder != null)
                {
                    _previousFolders.Push(_folder);
                }

                RemovePathFromFolders();
                _folder = value;

                if (_view.IsLoaded)
                {
                    PopulateEntities();
                }

                AddPathToFolders();

                UpdateFolderCommands();
            }
        }

        /// <summary>
        /// A type name such as "Folder", "ProcessJob", "DataJob" or "ArchitectJob". The caller sets
        /// it, and ExecuteOK may replace it with the selected item's type.
        /// </summary>
        public string Type { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The getter builds the result URL from Folder, Name and Type, so it needs Folder to be
        /// set. The setter treats the value's path as a folder and changes nothing if the server or
        /// the folder cannot be resolved.
        /// </summary>
        public PathURL Path
        {
            get { return GeneratePathURL(Name); }
            set
            {
                if (value == null)
                {
                    return;
                }
                IISEntity server = _svcServerDefs.Find(value.RepositoryName);
                if (server == null || !VerifyServerConnection(server))
                {
                    return;
                }

                IDMSEntity dmsEntity = FindDMSFolderEntity(server, value.Path);
                if (dmsEntity == null)
                {
                    return;
                }

                IDMSPathEntity pathEntity = new DMSPathEntity(value);
                pathEntity.ServerEntity = dmsEntity;
                Folder = pathEntity;
            }
        }

        #endregion

        #region Navigation

        public VisualCommand NavigateToPreviousFolder { get; private set; }

        public VisualCommand NavigateToParentFolder { get; private set; }

        /// <summary>
        /// The command is enabled only while history is non-empty, which keeps Pop from running on
        /// an empty stack. The finally block clears the flag even if navigation throws.
        /// </summary>
        private void ExecuteNavigateToPreviousFolder()
        {
            _popping = true;
            try
            {
                Folder = _previousFolders.Pop();
            }
            finally
            {
                _popping = false;
            }
        }

        /// <summary>
        /// When GetParent returns the same entity, the folder sits directly under the server. The
        /// server definition then stands in as the parent entity, matching the root entries built
        /// by AddServersToFolders.
        /// </summary>
        private void ExecuteNavigateToParentFolder()
        {
            if (Folder == null)
            {
                return;
            }

            IDMSPathEntity newFolder = new DMSPathEntity(Folder.Path.GetParentPathURL());

            IDMSEntity parent = _svcServers.GetParent(Folder.ServerEntity);
            if (parent == Folder.ServerEntity)
            {
                parent = _svcServerDefs.Find(Folder.Path.RepositoryName);
            }
            newFolder.ServerEntity = parent;

            Folder = newFolder;
        }

        #endregion

        #region Folders

        private IndentedFolderPM _folderPM = null;
        /// <summary>
        /// Choosing an entry in the folder list navigates to it. _updatingFolder blocks any nested
        /// set that the Folder change triggers. AddPathToFolders also assigns _folderPM directly
        /// and raises the change itself, without going through this setter.
        /// </summary>
        public IndentedFolderPM FolderPM
        {
            get { return _folderPM; }
            set
            {
                if (_folderPM == value || value == null || _updatingFolder)
                {
                    return;
                }
                _updatingFolder = true;
                try
                {
                    IDMSPathEntity pathEntity = new DMSPathEntity(value.Path);
                    pathEntity.ServerEntity = value.DMSEntity;
                    Folder = pathEntity;
                }
                finally
                {
                    _updatingFolder = false;
                }
            }
        }
        private bool _updatingFolder = false;

        public ObservableCollection<IndentedFolderPM> FolderPMs { get; private set; }

        public ObservableCollection<IDMSPathEntity> EntitiesList { get { return _entityPMs; } }

        #endregion

        #region Navigation

        /// <summary>
        /// The list is cleared first, so it stays empty when there is no folder or the server
        /// cannot be reached. Children whose container type is "Profile", or whose type has no
        /// mapping, are left out. Example: folder path "A/B" with child "Job1" gives "A/B/Job1"; at
        /// a server root it is just "Job1".
        /// </summary>
        private void PopulateEntities()
        {
            _entityPMs.Clear();

            if (Folder == null)
            {
                return;
            }

            IISEntity server = _svcServerDefs.Find(Folder.Path.RepositoryName);
            if (server == null || !VerifyServerConnection(server))
            {
                return;
            }

            IEnumerable<IDMSEntity> dmsEntities = _svcServers.GetChildren(Folder.ServerEntity);
            foreach (IDMSEntity dmsEntity in dmsEntities)
            {
                if (dmsEntity.ContainerType == "Profile")
                {
                    continue;
                }

                string type = ConvertDMSTypeToURLType(dmsEntity.Type);
                if (string.IsNullOrEmpty(type))
                {
                    continue;
                }

                string path;
                if (string.IsNullOrEmpty(Folder.Path.Path))
                {
                    path = dmsEntity.Name;
                }
                else
                {
                    path = string.Format("{0}/{1}", Folder.Path.Path, dmsEntity.Name);
                }
                IDMSPathEntity pathEntity = new DMSPathEntity(PathURL.GetPathURL(server.Name, path, type));
                pathEntity.ServerEntity = dmsEntity;
                _entityPMs.Add(pathEntity);
            }
        }

        /// <summary>
        /// An empty Security value counts as not connected. The first attempt is a plain connect,
        /// and a returned error is shown. If that throws, an authenticated connect is tried when a
        /// domain is set or a token is required, and a reconnect when no token is required and
        /// there is no domain or the auth attempt failed. If Security is still empty after that, a
        /// connection error is shown.
        /// </summary>
        private bool VerifyServerConnection(IISEntity server)
        {
            if (_recentServerPrompted == server)
            {
                return !string.IsNullOrEmpty(server.Security);
            }
            _recentServerPrompted = server;

            if (string.IsNullOrEmpty(server.Security))
            {
                try
                {
                    string error = null;
                    _svcServers.ConnectServer(server, out error);
                    if (!string.IsNullOrEmpty(error))
                    {
                        _svcMessageBox.Show(error, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;
                    }
                }
                catch (Exception)
                {
                    string error = null;
                    if (server.Domain != null || server.RequiresGARRETRAToken)
                    {
                        _svcServers.ConnectToServerWithAuth(server, out error);
                    }
                    if (!server.RequiresGARRETRAToken)
                    {
                        if (server.Domain == null || (error != null))
                        {
                            _svcServers.ReConnectServer(server, false);
                        }
                    }
                }
                if (string.IsNullOrEmpty(server.Security))
                {
                    string text = string.Format(Resources.SelectDMSJobDialogServerConnectError, server.Name);
                    _svcMessageBox.Show(WindowHelper.GetParentWindow(_view), text, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Collapses the server's detailed type names into the four URL types. Any other name gives
        /// null, which PopulateEntities hides and which never matches in ExecuteOK or
        /// FindDMSFolderEntity.
        /// </summary>
        private string ConvertDMSTypeToURLType(string dmsType)
        {
            switch (dmsType)
            {
                case "DMSFolder":
                case "DMSRequiredFolder":
                case "DMSProcessServiceFolder":
                case "DMSRequiredProcessServiceFolder":
                case "DMSDataServiceFolder":
                case "DMSRequiredDataServiceFolder":
                    return "Folder";

                case "DMSProcessDataService":
                case "DMSProcessProcessService":
                case "DMSProcessJob":
                    return "ProcessJob";

                case "DMSDataDataService":
                case "DMSDataProcessService":
                case "DMSDataJob":
                    return "DataJob";

                case "DMSArchitectDataService":
                case "DMSArchitectProcessService":
                case "DMSArchitectJob":
                    return "ArchitectJob";
            }
            return null;
        }

        /// <summary>
        /// Called only from the Folder setter after a non-null folder is stored. The parent command
        /// is disabled at a server root.
        /// </summary>
        private void UpdateFolderCommands()
        {
            NavigateToPreviousFolder.IsEnabled = (_previousFolders.Count > 0);
            NavigateToParentFolder.IsEnabled = !Folder.Path.IsRootFolderPathURL();
        }

        private void RemovePathFromFolders()
        {
            if (Folder == null)
            {
                return;
            }

            foreach (IndentedFolderPM pm in _currentPath)
            {
                FolderPMs.Remove(pm);
            }
            _currentPath.Clear();
        }

        /// <summary>
        /// Walks from the folder up to the server root, inserting each level at the front so the
        /// chain ends up root-first. Example: "A/B" gives [A, B], indented 18 and 36, and placed
        /// right after the server root. At a root the chain is empty and the server entry becomes
        /// the selection.
        /// </summary>
        private void AddPathToFolders()
        {
            if (Folder == null)
            {
                return;
            }

            int rootPMIndex = FindRootFolderInFolders();
            if (rootPMIndex == -1) // Server not present (error)
            {
                return;
            }

            PathURL path = Folder.Path;
            IDMSEntity dmsEntity = Folder.ServerEntity;
            IDMSEntity curDMSEntity = dmsEntity;
            while (!path.IsRootFolderPathURL())
            {
                // On the first pass dmsEntity is the folder's own entity. Each later pass uses the
                // parent found at the end of the previous one, the same way
                // ExecuteNavigateToParentFolder finds a parent.
                _currentPath.Insert(0, new IndentedFolderPM(path, dmsEntity));

                path = path.GetParentPathURL();
                dmsEntity = _svcServers.GetParent(curDMSEntity);
                if (dmsEntity == curDMSEntity)
                {
                    dmsEntity = _svcServerDefs.Find(Folder.Path.RepositoryName);
                }
                curDMSEntity = dmsEntity;
            }

            int indent = 18;
            foreach (IndentedFolderPM pm in _currentPath)
            {
                pm.IndentMargin = new Thickness(indent, 0, 0, 0);
                indent += 18;
                FolderPMs.Insert(++rootPMIndex, pm);
            }

            _folderPM = _currentPath.Count > 0 ? _currentPath.Last<IndentedFolderPM>() : FolderPMs[rootPMIndex];
            FirePropertyChanged("FolderPM");
        }

        /// <summary>
        /// Returns the index of the root entry for the folder's server, or -1 when that entry is
        /// not there, as happens before AddServersToFolders has run.
        /// </summary>
        private int FindRootFolderInFolders()
        {
            PathURL rootPath = Folder.Path.GetRootFolderPathURL();
            for (int j = 0; j < FolderPMs.Count; j++)
            {
                if (FolderPMs[j].Path == rootPath)
                {
                    return j;
                }
            }
            return -1;
        }

        /// <summary>
        /// Adds one unindented root entry per server definition, sorted by name. Its only caller is
        /// HandleViewLoaded.
        /// </summary>
        private void AddServersToFolders()
        {
            Thickness noIndent = new Thickness();
            IEnumerable<IISEntity> servers = _svcServerDefs.Servers.OrderBy(o => o.Name);
            foreach (IISEntity server in servers)
            {
                var rootFolder = new IndentedFolderPM(PathURL.GetPathURL(server.Name, "", "Folder"), server);
                rootFolder.IndentMargin = noIndent;
                FolderPMs.Add(rootFolder);
            }
        }

        /// <summary>
        /// When a folder is wanted, nothing is selected and the name equals the current folder's
        /// own name, the result is the current folder itself rather than a child of it with that
        /// name.
        /// </summary>
        private PathURL GeneratePathURL(string name)
        {
            if (Type == "Folder" && _selectedEntities.Count == 0 && Folder.Name == name)
            {
                return Folder.Path;
            }
            return PathURL.GetPathURL(Folder.Path, name, Type);
        }

        #endregion
    }
}
