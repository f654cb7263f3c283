using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.Common.Enums;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.Serializer;
using FendeVel.Unity.Repository;
using FendeVel.Windows.Forms.DatabaseConnections;
using FendeVel.Windows.Forms.Objects;
using FendeVel.Windows.Forms.Common;
using FendeVel.Framework.Logging;
using FendeVel.Windows.Forms.FilterConnectionView;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    /// <summary>
    /// The handler for database connection commands such as open, delete, print and credential management.  
    /// </summary>
    public class DatabaseConnectionHandlers
        : IDatabaseConnectionHandler
    {
        /// <summary>
        /// Resolves a new presenter for every dialog, filter window and print request; nothing is
        /// cached on the handler.
        /// </summary>
        private IUnityContainer container;
        private EventAggregator eventAggregator;
        private IDatabaseConnectionService svcDatabase;
        /// <summary>
        /// The logger is named after this class's namespace, so its output groups with the rest of
        /// the module's views.
        /// </summary>
        private FendeVel.Framework.Logging.ILog log = FendeVel.Framework.Logging.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="container">An UnityContainer</param>
        /// <param name="eventAggregator">An event aggregator</param>
        /// <param name="svcDatabase">The database connection service</param>
        public DatabaseConnectionHandlers(IUnityContainer container, EventAggregator eventAggregator, IDatabaseConnectionService svcDatabase)
        {
            this.container = container;
            this.eventAggregator = eventAggregator;
            this.svcDatabase = svcDatabase;

            // commands that can be requested via menu items
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.RefreshDatabaseConnections>().Subscribe(RefreshData, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.OpenDatabaseConnectionEvent>().Subscribe(OpenCommandEventHandler, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.DeleteConnectionEvent>().Subscribe(DeleteItem, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.PrintConnectionEvent>().Subscribe(PrintConnectionHandler, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.SaveCredentialsEvent>().Subscribe(SaveCredentials, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.ClearCredentialsEvent>().Subscribe(ClearCredentials, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.ClearCachedCredentialsEvent>().Subscribe(ClearCachedCredentials, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.FilterConnectionEvent>().Subscribe(FilterConnection, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.DeleteFedSvrConnectionEvent>().Subscribe(DeleteFedSvrItem, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.SaveCredentialsFromListEvent>().Subscribe(SaveCredentialsFromList, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<FendeVel.Unity.Common.Events.ClearCredentialsFromListEvent>().Subscribe(ClearCredentialsFromList, ThreadOption.UIThread, true);
		} 

		#region Event Handler methods

		/// <summary>
        /// The handler is executed when the "Open Database Connection" command is triggered
        /// </summary>
        /// <param name="conn">The entity that contains the database connection details.</param>
        private void OpenCommandEventHandler(IEntity conn)
        {
            // If there is no connection, return
            if (conn == null)
                return;

            // The connection must implement IDatabaseConnection. Any other entity type gives a
            // null here and throws on the next line.
            IDatabaseConnection dbConn = conn as IDatabaseConnection;
            DatabaseConnectionDetailTypes colDetailType = dbConn.DbConnectionDetailColType;
            // The connection string is always resolved as a DSN, whatever the connection's
            // collection type.
            string connString = svcDatabase.GetResolvedConnectString(conn.Name, DataSourceTypes.DSN);

            // Only the data hub collection passes the ExpandFedDsn flag. Every other collection
            // opens in edit mode (isNew false), and any unlisted type falls through to the custom
            // dialog.
            if (colDetailType.Equals(DatabaseConnectionDetailTypes.DATAHUB_CONNECTION_COLLECTION))
            {
                ShowFedDsnDialog(conn.Name, dbConn.Description, connString, dbConn.Domain, dbConn.ExpandFedDsn);
            }
            else if (colDetailType.Equals(DatabaseConnectionDetailTypes.LOCALHUB_CONNECTION_COLLECTION))
            {
                ShowFedLocalDsnDialog(false, conn.Name, dbConn.Description, connString, dbConn.Domain);
            }
            else if (colDetailType.Equals(DatabaseConnectionDetailTypes.DOMAIN_ODBC_CONNECTION_COLLECTION))
            {
                ShowDomainOdbcDsnDialog(false, conn.Name, dbConn.Description, connString, dbConn.Domain);
            }
            else if (colDetailType.Equals(DatabaseConnectionDetailTypes.GARRETRA_CONNECTION_COLLECTION))
            {
                ShowGarretraDsnDialog(false, conn.Name, dbConn.Description, connString, dbConn.Domain);
            }
            else // By default show Custom Dialog
            {
                ShowCustomDsnDialog(false, conn.Name, dbConn.Description, connString, dbConn.Domain);
            }
        }

        #region Helper Methods

        /// <summary>
        /// Show the Federated connection view dialog
        /// </summary>
        /// <param name="name">The friendly name of the connection</param>
        /// <param name="description">The description of the connection</param>
        /// <param name="connString">The connection string</param>
        /// <param name="domain">The domain of the connection.</param>
        private void ShowFedDsnDialog(string name, string description, string connString, string domain, bool expandFedDsn)
        {
            IFederatedDsnPresenter iDP = container.Resolve<IFederatedDsnPresenter>();

            // The second and third arguments are the same null and false that the other presenters
            // receive when an existing connection is opened.
            iDP.SetFedConnection(name, null, false, description, connString, domain, expandFedDsn);
            iDP.Show();
        }

        /// <summary>
        /// Show the Federated connection view dialog in the local connection mode
        /// </summary>
        /// <param name="isLocalized">Check if it is localized version</param>
        /// <param name="name">The friendly name of the connection</param>
        /// <param name="description">The description of the connection</param>
        /// <param name="connString">The connection string</param>
        /// <param name="domain">The domain of the connection.</param>
        private void ShowFedLocalDsnDialog(bool isLocalized, string name, string description, string connString, string domain)
        {
            ILocalFederatedDsnPresenter iLDP = container.Resolve<ILocalFederatedDsnPresenter>();

            // Localize the DSN
            if (isLocalized)
            {
                // Localizing calls SetConnection with true. Opening an existing local hub
                // connection goes through SetFedConnection instead, with expansion always on.
                iLDP.SetConnection(true, name, description, connString, domain);
            }
            else
            {
                // Open the connection in the Federated widget
                iLDP.SetFedConnection(name, null, false, description, connString, domain, true);
            }

            iLDP.Show();
        }

        /// <summary>
        /// Show the domain Odbc connection view dialog
        /// </summary>
        /// <param name="isNew">True for new connection, false otherwise</param>
        /// <param name="name">The friendly name of the connection</param>
        /// <param name="description">The description of the connection</param>
        /// <param name="connString">The connection string</param>
        /// <param name="domain">The domain of the connection.</param>
        private void ShowDomainOdbcDsnDialog(bool isNew, string name, string description, string connString, string domain)
        {
            IDomainOdbcDsnPresenter iOdbcPresenter = container.Resolve<IDomainOdbcDsnPresenter>();

            // The name, description and connection string are ignored for a new connection, and
            // SetNewConnection starts from empty.
            if (!isNew)
                iOdbcPresenter.SetConnection(name, null, false, description, connString, domain);
            else
                iOdbcPresenter.SetNewConnection();

            iOdbcPresenter.Show();
        }

        /// <summary>
        /// Show the Custom connection view dialog
        /// </summary>
        /// <param name="isNew">True for new connection, false otherwise</param>
        /// <param name="name">The friendly name of the connection</param>
        /// <param name="description">The description of the connection</param>
        /// <param name="connString">The connection string</param>
        /// <param name="domain">The domain of the connection.</param>
        private void ShowCustomDsnDialog(bool isNew, string name, string description, string connString, string domain)
        {
            ICustomDsnPresenter iCustomPresenter = container.Resolve<ICustomDsnPresenter>();

            if (!isNew)
                iCustomPresenter.SetConnection(name, null, false, description, connString, domain);
            else
                iCustomPresenter.SetNewConnection();

            iCustomPresenter.Show();
        }

        /// <summary>
        /// Show the GARRETRA connection view dialog
        /// </summary>
        /// <param name="isNew">True for new connection, false otherwise</param>
        /// <param name="name">The friendly name of the connection</param>
        /// <param name="description">The description of the connection</param>
        /// <param name="connString">The connection string</param>
        /// <param name="domain">The domain of the connection.</param>
        private void ShowGarretraDsnDialog(bool isNew, string name, string description, string connString, string domain)
        {
            IGarretraDsnPresenter iGarretraPresenter = container.Resolve<IGarretraDsnPresenter>();

            if (!isNew)
                iGarretraPresenter.SetConnection(name, null, false, description, connString, domain);
            else
                iGarretraPresenter.SetNewConnection();

            iGarretraPresenter.Show();
        }

        #endregion

        /// <summary>
        /// The handler is executed when the "Filter Database Connection" command is triggered
        /// </summary>
        /// <param name="conn">The object</param>
        private void FilterConnection(IEntity conn)
        {
            // The presenter gets the entity even if it is not an IDatabaseConnection; in that case
            // it is passed as null.
            FilterConnectionPresenter iFilterConnPresenter = container.Resolve<FilterConnectionPresenter>();

            iFilterConnPresenter.setSelectedItem(conn as IDatabaseConnection);

            if (iFilterConnPresenter.Show())
                eventAggregator.GetEvent<FilterConnectionRefreshEvent>().Publish(conn);
        }

        /// <summary>
        /// The handler is executed when the "Refresh" command is triggered
        /// </summary>
        /// <param name="conn">The object</param>
        private void RefreshData(IEntity conn)
        {
            // A refresh just republishes the entity as a details request, so the detail view
            // reloads for whatever was passed, including null.
            eventAggregator.GetEvent<ShowEntityDetailsEvent>().Publish(conn);
        }

        /// <summary>
        /// The handler is executed when the "Save credentials" command is triggered
        /// </summary>
        /// <param name="conn">The object</param>
        private void SaveCredentials(IEntity conn)
        {
            IDatabaseConnection newConn = conn as IDatabaseConnection;
            bool savedCreds = false;

            try
            {
                // A failed save shows an error box and leaves savedCreds false. Then neither the
                // flag nor the icon changes.
                savedCreds = svcDatabase.SaveConnectionFromEntity(newConn);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SavedCredentials + "\n" + ex.Message, Resources.SavedCredentials, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            if (savedCreds)
            {
                // Set before publishing, so the tree node redraws with the saved-credentials icon.
                // The same path is passed as both the old and the new location because the node
                // does not move.
                newConn.SavedCredentials = "yes";
                // update the icon
                ConnectionEventInfo connEventInfo = new ConnectionEventInfo(newConn.PathURI, newConn.PathURI, newConn);
                eventAggregator.GetEvent<SavedCredentialsEvent>().Publish(connEventInfo);
            }
        }

        /// <summary>
        /// The handler is executed when the "Save credentials From List" command is triggered
        /// </summary>
        /// <param name="conn">The object</param>
        private void SaveCredentialsFromList(IEntity conn)
        {
            // Same as SaveCredentials, but it also refreshes the whole connection tree from its
            // root so the list view updates.
            IDatabaseConnection newConn = conn as IDatabaseConnection;
            bool savedCreds = false;

            try
            {
                savedCreds = svcDatabase.SaveConnectionFromEntity(newConn);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SavedCredentials + "\n" + ex.Message, Resources.SavedCredentials, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            if (savedCreds)
            {
                newConn.SavedCredentials = "yes";
                // update the icon
                ConnectionEventInfo connEventInfo = new ConnectionEventInfo(newConn.PathURI, newConn.PathURI, newConn);
                eventAggregator.GetEvent<SavedCredentialsEvent>().Publish(connEventInfo);
                // Published after the icon event, so the refresh reads the updated
                // SavedCredentials value.
                eventAggregator.GetEvent<RefreshDatabaseConnections>().Publish(svcDatabase.GetRootItem());
            }
        }

        /// <summary>
        /// The handler is executed when the "Clear stored credentials" command is triggered
        /// </summary>
        /// <param name="conn">The object</param>
        private void ClearCredentials(IEntity conn)
        {
            IDatabaseConnection dbConn = conn as IDatabaseConnection;
            // There is no try/catch here, unlike the save path. Any exception from the service
            // reaches the event aggregator, and a null or non-connection entity throws on the
            // dereference.
            if (svcDatabase.DeleteSavedConnection(dbConn.DbDACType.ToString(), SavedConnectionTypes.dfIDB_CONNECTION, dbConn.Name))
            {
                dbConn.SavedCredentials = "no";
                // update the icon

                ConnectionEventInfo connEventInfo = new ConnectionEventInfo(dbConn.PathURI, dbConn.PathURI, dbConn);
                eventAggregator.GetEvent<SavedCredentialsEvent>().Publish(connEventInfo);
            }
        }

        /// <summary>
        /// The handler is executed when the "Clear stored credentials From list" command is triggered
        /// </summary>
        /// <param name="conn">The object</param>
        private void ClearCredentialsFromList(IEntity conn)
        {
            IDatabaseConnection dbConn = conn as IDatabaseConnection;
            // Matches ClearCredentials, except that it adds a full tree refresh when the delete
            // succeeds.
            if (svcDatabase.DeleteSavedConnection(dbConn.DbDACType.ToString(), SavedConnectionTypes.dfIDB_CONNECTION, dbConn.Name))
            {
                dbConn.SavedCredentials = "no";

                // update the icon
                ConnectionEventInfo connEventInfo = new ConnectionEventInfo(dbConn.PathURI, dbConn.PathURI, dbConn);
                eventAggregator.GetEvent<SavedCredentialsEvent>().Publish(connEventInfo);
                eventAggregator.GetEvent<RefreshDatabaseConnections>().Publish(svcDatabase.GetRootItem());
            }
        }

        /// <summary>
        /// The handler is executed when the "Clear cached stored credentials" command is triggered
        /// </summary>
        /// <param name="conn">The object</param>
        private void ClearCachedCredentials(IEntity conn)
        {
            // The argument is ignored, because the whole credential cache is cleared.
            svcDatabase.clearCredentialCache();
        }

        /// <summary>
        /// The handler is executed when the "localize" command is triggered
        /// </summary>
        /// <param name="conn">The entity that contains the database connection details.</param>        
        private void LocalizeData(IEntity conn)
        {
            if (conn == null)
            {
                log.Debug("The connection is null");
                return;
            }
            // A non-null entity that is not a DataHubConnectionObject becomes null here and throws
            // on the next line.
            DataHubConnectionObject dataHubConnection = conn as DataHubConnectionObject;
            ShowFedLocalDsnDialog(true, dataHubConnection.Name, dataHubConnection.Description, dataHubConnection.ConnectString, dataHubConnection.Domain);
        }

        /// <summary>
        /// Delete Handler for database connections
        /// </summary>
        /// <param name="connList"></param>
        private void DeleteItem(IList connList)
        {
            // Entries that are not connections are skipped. Each one removes both the registered
            // DSN and any saved credentials, and only then removes its tree node.
            for (int i = 0; i < connList.Count; i++)
            {
                IDatabaseConnection curConn = connList[i] as IDatabaseConnection;
                if (curConn == null)
                    continue;

                svcDatabase.DeleteRegisteredDSN(curConn.DbDACType.ToString(), curConn.Name);
                svcDatabase.DeleteSavedConnection(curConn.DbDACType.ToString(), SavedConnectionTypes.dfIDB_CONNECTION, curConn.Name);

                // A null new path tells the tree that the node is being removed, not moved.
                ConnectionEventInfo connEventInfo = new ConnectionEventInfo(curConn.PathURI, null, curConn);
                eventAggregator.GetEvent<DeleteTreeConnectionEvent>().Publish(connEventInfo);
            }
        }

        /// <summary>
        /// Delete Handle for Federated server tree
        /// </summary>
        /// <param name="connList"></param>
        private void DeleteFedSvrItem(IList connList)
        {
            // Unlike DeleteItem, there is no null check, so a non-connection entry throws and
            // stops the rest of the batch. Tree nodes are not removed one by one; a single refresh
            // at the end rebuilds the federated server tree.
            for (int i = 0; i < connList.Count; i++)
            {
                IDatabaseConnection curConn = connList[i] as IDatabaseConnection;

                svcDatabase.DeleteRegisteredDSN(curConn.DbDACType.ToString(), curConn.Name);
                svcDatabase.DeleteSavedConnection(curConn.DbDACType.ToString(), SavedConnectionTypes.dfIDB_CONNECTION, curConn.Name);
            }

            log.Debug("Delete Item(s) Refresh Event");

            // Force Federated server refresh
            eventAggregator.GetEvent<RefreshFedSvrConnectionsEvent>().Publish(null);
        }

        /// <summary>
        /// Print handler to print the connection
        /// </summary>
        /// <param name="printView"></param>
        private void PrintConnectionHandler(FrameworkElement printView)
        {
            if (printView != null)
            {
                // Create the print dialog object and set options
                PrintDialog pd = new PrintDialog();
                // Lets the user choose a page range. PrintVisual still prints the element as one
                // visual.
                pd.UserPageRangeEnabled = true;

                // Display the dialog. This returns true if user presses OK button. 
                if (pd.ShowDialog() == true)
                {
                    // The string is the job description shown in the print queue.
                    pd.PrintVisual(printView, "PrintConnection");
                }
            }
        }

        #endregion
    }
}
