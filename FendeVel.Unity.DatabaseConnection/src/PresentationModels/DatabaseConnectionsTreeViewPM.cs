using System;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Windows;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.PresentationModels
{
    /// <summary>
    /// Presentation Model for the Database Connections Tree Panel
    /// </summary>
    public class DatabaseConnectionsTreeViewPM : AbstractTreeViewPM, IConnectionsTreeViewPM, IDisposable, ITreePopulateExceptionHandler
    {
        private IDatabaseConnectionPathURIService _svcURI;
        private IDatabaseConnectionService _svcDB;

        private IIconService _svcIcon;
        private DatabasesRootPM _rootPm;     

        // Error Message Delegate
        private delegate void ErrorMessageDelegate(Exception exc);

        #region Constructors

        public DatabaseConnectionsTreeViewPM(IDatabaseConnectionService svcDB, IIconService svcIcon)
        {
            _svcDB = svcDB;
            _svcIcon = svcIcon;
            // The URI service is fetched once and used by FindUriItems to decide which nodes to
            // expand.
            _svcURI = _svcDB.getURIService();
                       
            // Registers the handler that shows load errors and resets the node; Dispose removes it
            // again.
            PopulateExceptionCallback += PopulateExceptionCallbackHandled;
        }

        #endregion

        #region Private methods

        // The root item is set through SetRootItem.
        protected override void LoadRootItems()
        {
        }

        public void Dispose()
        {
            PopulateExceptionCallback -= PopulateExceptionCallbackHandled;

            // Clear out the root items.
            RootItems.Clear();
            if (_rootPm != null)
            {
                _rootPm.Dispose();
            }
            _rootPm = null;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Force a set to the data
        /// </summary>
        /// <param name="item"></param>
        public void SetRootItem(ITreeViewItemPM item)
        {
            // Clear out the root items.
            _rootPm = item as DatabasesRootPM;
            // Replaces any previous root, so the tree always holds exactly the one item given; the
            // root is kept for disposal only when it is a DatabasesRootPM.
            RootItems.Clear();
            RootItems.Add(item);
        }
        #endregion

        #region Interface Implementation
        //
        //IConnectionsTreeViewPM
        //These are needed to properly define the module's settings for the view subset

        #region IConnectionsTreeViewPM Support

        /// <summary>
        /// Gets or sets the list of types to show in this view.
        /// If the list is empty or null, show them all.
        /// </summary>
        public IList<DatabaseConnectionDetailTypes> ConnectionTypes { get; set; }

        public string Label { get; set; }

        #endregion

        public IEnumerable<ITreeViewItemPM> FindUriItems(IDataURI uri)
        {
            return FindUriItems(uri, RootItems, true);
        }

        /// <summary>
        /// Lazily walks the tree, yielding every item whose path equals the target; a node is
        /// expanded, blocking until its children load, only when it is a data root or an ancestor
        /// of the target, so unrelated branches stay unloaded.
        /// </summary>
        public IEnumerable<ITreeViewItemPM> FindUriItems(IDataURI uri, IEnumerable<ITreeViewItemPM> itemsToSearch, bool bRecursive)
        {
            foreach (ITreeViewItemPM item in itemsToSearch)
            {
                FendeVel.Unity.Repository.IDataURI itemURI = null;
                IDatabaseConnection db = null;

                // Only connection, container and table entities yield a path; any other item
                // leaves itemURI null.
                if (item is DatabasesRootPM)
                {
                    DatabasesRootPM rootItem = item as DatabasesRootPM;
                    if (rootItem.Entity is IDatabaseConnection)
                    {
                        db = rootItem.Entity as IDatabaseConnection;
                        itemURI = db.PathURI;
                    }
                }
                else if (item is DatabasesItemPM)
                {
                    DatabasesItemPM childItem = item as DatabasesItemPM;
                    if (childItem.Entity is IDatabaseConnection)
                    {
                        db = childItem.Entity as IDatabaseConnection;
                        itemURI = db.PathURI;
                    }
                    else if (childItem.Entity is IDatabaseContainer)
                    {
                        IDatabaseContainer container = childItem.Entity as IDatabaseContainer;
                        itemURI = container.PathURI;
                    }
                    else if (childItem.Entity is ITable)
                    {
                        ITable table = childItem.Entity as ITable;
                        itemURI = table.PathURI;
                    }
                }

                // Search for a match.
                if (itemURI != null && itemURI.ToString() == uri.ToString())
                {
                    yield return item;
                }

                // Expand and search below data roots and parents of the target.
                if (_svcURI.IsDataRoot(itemURI) || _svcURI.IsParentUri(uri, itemURI))
                {
                    if (!item.IsExpanded)
                    {
                        item.ExpandAndWait();
                    }
                    if (bRecursive)
                    {
                        foreach (ITreeViewItemPM dbItem in FindUriItems(uri, item.Children, true))
                        {
                            yield return dbItem;
                        }
                    }
                }
                // Cleared so the next item never inherits this item's path.
                itemURI = null;
            }
        }

        public bool PopulateExceptionCallbackHandled(Exception e, ITreeViewItemPM parentNode)
        {            
            // Returning false leaves the exception unhandled by this view.
            if (e.Message == null)
            {
                return false;
            }

                //Look for a DFDataAccessException with an ErrorType of noData to Handle it
            if ((e is DFDataAccessException) && 
                    ((DFDataAccessException)e).ErrorType == DFErrorTypes.NoData)
            {
                //reset the node to relay the "Click to Expand" on this node
                parentNode.Reset();
                return true;
            }

            //Handle other Exceptions
            if (e.Message.Length > 0)
            {
                // Message boxes need the UI thread; from a background loader the error is queued
                // to the dispatcher and this method returns without waiting.
                if (!Application.Current.Dispatcher.CheckAccess())
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new ErrorMessageDelegate(DisplayException), e);
                }
                else
                {
                    string sMsg = "";
                    if (e != null)
                        sMsg = e.Message;
                    
                    MessageBox.Show(Application.Current.MainWindow, sMsg, "Error",
                            MessageBoxButton.OK, MessageBoxImage.Stop);
                }
                //reset the node to relay the "Click to Expand" on this node
                parentNode.Reset();
                // After an error with a non-empty message the node is reset so the user can retry
                // the expand.
                return true;
            }
            // An exception with an empty message is neither shown nor handled.
            return false;
        }

        public void DisplayException(Exception exc)
        {
            string sMsg = "";
            if (exc != null)
                sMsg = exc.Message;

            MessageBox.Show(sMsg, "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
        }

        #endregion
    }
}
