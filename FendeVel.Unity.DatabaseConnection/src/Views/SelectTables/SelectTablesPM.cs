using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectTables
{

    /// <summary>
    /// Tree model for choosing tables of one connection; tables are fetched off the UI thread and
    /// only the newest request may populate RootItems.
    /// </summary>
    public class SelectTablesPM : AbstractTreeViewPM, ISelectTablesPM, INavigationService<IEntity>
    {
        private static FendeVel.Framework.Logging.ILog log = FendeVel.Framework.Logging.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private IDatabaseConnectionService _service;
        private IIconService _svcIcons;
        private ITableService _svcTables;
        private IDatabaseConnection _database;
        private IList<ITable> _checkedTables;

        private bool _isLoadingTables;
        private bool _isErrorLoadingTables;
        /// <summary>
        /// Generation counter for table loads; each LoadRootItems bumps it so stale background
        /// results can recognise themselves and drop out.
        /// </summary>
        private int _currentThread = 0;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectTablesPM"/> class.
        /// </summary>
        public SelectTablesPM(IDatabaseConnectionService service, IIconService svcIcons)
        {
            _service = service;
            _svcIcons = svcIcons;
            // The table service is taken once here and reused for the life of this model.
            _svcTables = service.getTableService();
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Gets or sets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public IDatabaseConnection DatabaseConnection
        {
            get
            {
                return _database;
            }

            set
            {
                // Reassigning the same connection neither raises the change nor starts another
                // load.
                if (_database == value)
                    return;

                _database = value;
                FirePropertyChanged("DatabaseConnection");
                // Every real connection change restarts the background load, including a change to
                // null.
                LoadRootItems();
            } //  End set
        }

        /// <summary>
        /// Gets or sets the checked tables.
        /// </summary>
        /// <value>The checked tables.</value>
        public IList<ITable> CheckedTables
        {
            get
            {
                // Built fresh from the tree on every read, so it reflects what the user has
                // ticked, not the last value assigned.
                return EnumerateCheckedTables(RootItems).ToList();
            }

            set
            {
                // The list is applied to the current tree now and also kept so a load still
                // running can reapply it when its tables arrive.
                this.SelectTables(value);
                _checkedTables = value;
            }
        }

        /// <summary>
        /// Gets whether this item may have children.
        /// </summary>
        /// <param name="item">The item to test.</param>
        /// <returns>
        /// 	<c>true</c> if this item may have children; otherwise, <c>false</c>.
        /// </returns>
        public bool AllowsChildren(IEntity item)
        {
            return _service.AllowsChildren(item);
        }

        /// <summary>
        /// Gets the children of the parameter, or null if it has no children.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>
        /// List of children, or null
        /// </returns>
        public IList<IEntity> GetChildren(IEntity parent)
        {
            return _service.GetChildren(parent);
        } //  End method

        /// <summary>
        /// Gets the parent of the parameter item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// The parent of the item
        /// </returns>
        public IEntity GetParent(IEntity item)
        {
            return _service.GetParent(item);
        } //  End methods

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            } //  End if - we have listeners
        } //  End method

        #endregion

        #region Protected Members

        public bool IsLoadingTables
        {
            get
            {
                return _isLoadingTables;
            }

            set
            {
                if (_isLoadingTables == value)
                    return;

                _isLoadingTables = value;
                FirePropertyChanged("IsLoadingTables");
            }
        }

        public bool IsErrorLoadingTables
        {
            get
            {
                return _isErrorLoadingTables;
            }

            set
            {
                if (_isErrorLoadingTables == value)
                    return;

                _isErrorLoadingTables = value;
                FirePropertyChanged("IsErrorLoadingTables");
            }
        }

        /// <summary>
        /// Reload the root items.
        /// </summary>
        protected override void LoadRootItems()
        {
            // Clearing first keeps tables of the old connection from showing while the new ones
            // load.
            RootItems.Clear();
            IsLoadingTables = true;
            IsErrorLoadingTables = false;
            Action<int> loadTables = new Action<int>(LoadTables);
            // The pre-increment hands this request the new generation number; any request still
            // running holds an older one and will be ignored.
            loadTables.BeginInvoke(++_currentThread, null, null);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it must not touch RootItems or other bound state
        /// directly; results go back through the dispatcher.
        /// </summary>
        private void LoadTables(int iThread)
        {
            // Skip the fetch entirely if a newer load was already started before this one got to
            // run.
            if (iThread != _currentThread)
            {
                return;
            }

            try
            {
                IList<IEntity> tables = _service.GetChildren(this.DatabaseConnection);
                if (tables == null)
                {
                    // A null result is treated as a connection with no tables, so TablesLoaded can
                    // iterate without a null check.
                    tables = new List<IEntity>();
                }

                // Checked again after the fetch, since the connection may have changed while the
                // call was running.
                if (iThread != _currentThread)
                {
                    return;
                }

                // Posted to the UI dispatcher because RootItems and the property events are bound
                // to WPF controls.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<IList<IEntity>, int>(TablesLoaded), tables, iThread);
            }
            catch (Exception e)
            {
                // A failure from a superseded load is neither logged nor shown.
                if (iThread != _currentThread)
                {
                    return;
                }

                log.Error("Error getting children:" + this.DatabaseConnection, e);
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<string, int>(ErrorLoadingTables),e.Message, iThread);
            }
        }


        /// <summary>
        /// Tables have been loaded.
        /// </summary>
        /// <param name="tables">The result of LoadTables.</param>
        /// <param name="iThread">The load request the result belongs to.</param>
        private void TablesLoaded(IList<IEntity> tables, int iThread)
        {
            // Final guard on the UI thread: a newer load may have started between posting and
            // running, and its tables must not be mixed with these.
            if (iThread != _currentThread)
            { 
                return;
            }

            // Tables
            foreach (IEntity table in tables)
            {
                // Every table starts unchecked; any earlier choice is reapplied below by
                // SelectTables.
                RootItems.Add(new NavigableEntityPM(table, this, _svcIcons, this) { IsChecked = false });
            } //  End foreach

            // We're done loading
            IsLoadingTables = false;

            // restore the selected tables
            this.SelectTables(_checkedTables);

            if (this.PropertyChanged != null)
            {
                // Raised explicitly so bindings refresh after the bulk add.
                PropertyChanged(this, new PropertyChangedEventArgs("RootItems"));
            }
        } //  End method

        /// <summary>
        /// Selects the specified tables.
        /// </summary>
        /// <param name="tables">The tables.</param>
        private void SelectTables(IList<ITable> tables)
        {
            // Null or empty means nothing to restore; the tree is left as loaded.
            if (tables == null || tables.Count == 0)
                return;

            // Just so the first grid selects the correct values.
            bool selectTable = true;
            foreach (ITable table in tables)
            {
                ITreeViewItemPM item = null;

                // Tables without a schema sit directly under the root, so the path has one
                // segment; e.g. "dbo" and "Orders" give "/dbo/Orders", no schema gives "/Orders".
                if (string.IsNullOrEmpty(table.SchemaName))
                    item = ExpandToItem("/" + table.Name);
                else
                    item = ExpandToItem("/" + table.SchemaName + "/" + table.Name);

                // Tables not found in the current tree, such as ones from another connection, are
                // skipped silently.
                if (item != null)
                {
                    item.IsChecked = true;

                    // Only the first table actually found gets selection focus; tables not found
                    // do not use up that turn.
                    if (selectTable)
                    {
                        item.IsSelected = true;
                    }
                    selectTable = false;
                }
            }
        }

        
        /// <summary>
        /// Error getting tables.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="iThread">The load request the error belongs to.</param>
        private void ErrorLoadingTables(string message, int iThread)
        {
            // Errors from superseded loads are ignored so they cannot clear the spinner or flag an
            // error for the load now running.
            if (iThread != _currentThread)
            {
                return;
            }

            // The error message is not shown here; only the flags change so the view can switch
            // state.
            IsLoadingTables = false;
            IsErrorLoadingTables = true;
        } //  End method

        /// <summary>
        /// Enumerates the checked values.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <returns>The items and all of their children</returns>
        private IEnumerable<ITable> EnumerateCheckedTables(IEnumerable<ITreeViewItemPM> items)
        {
            // Items that are not NavigableEntityPM are skipped along with their whole subtree.
            foreach (NavigableEntityPM item in items.OfType<NavigableEntityPM>())
            {
                // A null (partly checked) node yields nothing itself, but its children are still
                // walked so checked tables below it are found.
                if (item.IsChecked.HasValue)
                {
                    if (item.IsChecked.Value && item.Entity is ITable)
                    {
                        yield return item.Entity as ITable;
                    }
                }

                // Recurses through the whole tree, including unchecked parents, so a checked table
                // under any node is returned.
                foreach (ITable child in EnumerateCheckedTables((item).Children))
                {
                    yield return child;
                }
            } //  End foreach
        } //  End method

        #endregion
    } //  End class
} //  End namespace
