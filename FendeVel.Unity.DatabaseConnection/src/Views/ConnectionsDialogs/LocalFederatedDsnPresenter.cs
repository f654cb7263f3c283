using System;
using System.Text;
using System.Windows;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Framework.Properties;
using FendeVel.Platform.FedServer;
using static FendeVel.Platform.FedServer.FedServerConnect;
using FendeVel.Platform.General;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events.DatabaseConnection;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.DatabaseConnection.Services;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Serializer;
using FendeVel.Windows.Forms.Objects;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    /// <summary>
    /// Presenter for a local connection to a remote federated DSN. It either registers a local file
    /// DSN or, in management server mode, uploads the connection to that server.
    /// </summary>
    public class LocalFederatedDsnPresenter : FederatedDsnPresenter, ILocalFederatedDsnPresenter
    {
        #region Fields

        private DataHubConnectionObject _fedDSN;
        private ILocalFederatedDsnView _localView;
        private string _dFederatedDsn;
        // The file a server-side (DMS) DSN is written to before it is uploaded; null registers the DSN locally.
        private string _fileName;
        private ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        /// <summary>
        ///Field is bound to a Xaml and is used to display or hide server options
        /// </summary>
        private System.Windows.Visibility _isDmsServerVisible;

        #endregion Fields

        #region Constructors

        /// <summary>
        ///   Primary constuctor for presenter.
        /// </summary>
        /// <param name="container">Application Unity IoC Container.</param>
        /// <param name="localFederatedView">IDsnView</param>
        /// <param name="eventAggregator">Event Aggregator.</param>
        /// <param name="svcDatabase">Database Connection Service.</param>
        /// <param name="commands">Common Commands Class.</param>
        /// <param name="mgrRegion">Region Manager.</param>
        public LocalFederatedDsnPresenter(
            IUnityContainer container, ILocalFederatedDsnView localFederatedView, 
                Microsoft.Practices.Composite.Events.IEventAggregator eventAggregator, IDatabaseConnectionService svcDatabase, ICommands commands, Microsoft.Practices.Composite.Regions.IRegionManager mgrRegion) 
            : base(container, localFederatedView, eventAggregator, svcDatabase, commands, mgrRegion)
        {
            // The view is set to non-management mode first. SetDmsConnection and
            // SetNewDmsConnection switch it later when needed.
            _localView = localFederatedView;
            _localView.SetDMSConnection(false);
            Title = Properties.Resources.TxtLocalizedDSNText;
            _isDmsServerVisible = Visibility.Collapsed;
            HelpBook = HelpBooks.DecisionStudio;
            HelpFile = "dfU_ConnectLocDSN.html";
            Width = 600d;
            // This dialog has no OK button, so Cancel is relabelled Close.
            OK.Visibility = Visibility.Collapsed;
            Cancel.Text = commands.Close.Text;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Example: server "h", port 21032 and DSN "d" give "DRIVER=REMTS; SERVER=h; PORT=21032;
        /// PROTOCOL=BRIDGE; CONOPTS=(DSN=d; );". The string ends in ";" so callers can append more
        /// key=value pairs directly.
        /// </summary>
        protected override void BuildConnectString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("DRIVER=REMTS; ");
            sb.Append("SERVER=").Append(DServer).Append("; ");
            sb.Append("PORT=").Append(DPort).Append("; ");
            sb.Append("PROTOCOL=BRIDGE; CONOPTS=(DSN=").Append(DFederatedDsn).Append("; );");

            DConnectionString = sb.ToString();
        }

        /// <summary>
        /// Gets or sets the DMS Server Federated Dsn.
        /// </summary>
        /// <value>The federated DSN.</value>
        public string DFederatedDsn
        {
            // The getter never returns null. It trims the stored value and writes it back, and
            // null becomes "".
            get
            {
                if (_dFederatedDsn != null)
                {
                    _dFederatedDsn = _dFederatedDsn.Trim();
                }
                else
                {
                    _dFederatedDsn = "";
                }

                return _dFederatedDsn;
            }

            set
            {
                _dFederatedDsn = value;
                // The connection string is rebuilt before the change notification, so bound views
                // read the updated DConnectionString.
                BuildConnectString();
                OnPropertyChanged("DFederatedDsn");
            }
        }

        /// <summary>
        ///Pr bound to a xaml to determine if Dms Server Options should be shown
        /// </summary>
        public Visibility IsDmsServerVisible
        {
            get { return _isDmsServerVisible; }
            set { _isDmsServerVisible = value; OnPropertyChanged("IsDmsServerVisible"); }
        }

        /// <summary>
        /// Creates the DSN to be used by the Unity systems.
        /// </summary>
        /// <returns></returns>
        protected override bool SubmitDmsDsn()
        {
            log.Debug("Create FS DSN Refresh Event");
            try
            {

                // A new connection gets a file name made from _filePath plus the trimmed name plus
                // ".dftk". An existing one reuses _filePath as the full file name, which
                // SetDmsConnection sets to the file name.
                string dsnName = DName.Trim() + ".dftk";
                if (_isNewConnection)
                {
                    _fileName = _filePath.Trim() + dsnName;
                }
                else
                {
                    _fileName = _filePath.Trim();
                }

                string connString = DConnectionString;

                // The unmodified DName is registered here, even though the file name uses the
                // trimmed name.
                svcDatabase.CreateRegisteredDSN(DataSourceTypes.File, DatabaseConnectionDetailTypes.FedServer,
                                                DName, DDescription, DConnectionString, DDomain, _fileName);

                //write out the dfexpr file that the File Server will use to authenticate the user.
                //If DUserName and DPassword are null or empty and the credentials file was choosen, then the user has to make a selection in the saved connection dlg.
                if (bCredFile)
                {
                    DSaveCredentials = true;
                    // The credentials string is made by appending UID, PWD and DFXTYPE to the
                    // connection string, which already ends in ";".
                    string testString = DConnectionString + "UID=" + DUserName + ";PWD=" + DPassword + ";DFXTYPE=TKTS;";
                    svcDatabase.SaveConnection(testString, SavedConnectionTypes.Credentials, DataSourceTypes.File, DName);

                    //delete and push credentials file to the DMServer                
                    string dWFileName = DName.Trim() + ".tcfg";
                    string dWFilePath = this._tempPath + dWFileName;
                    // The file is written to the temp path, uploaded to the management server, and
                    // then removed locally.
                    svcDatabase.SaveDmsSavedCredentialsConnection(testString, dWFilePath, DName);
                    _DmsServerSvc.UploadSaveCredentialsToDMS(_DmsServer, dWFilePath, dWFileName);
                    CleanupLocalFile(dWFilePath);
                }

                // With no credentials or domain credentials, any credentials file left on the
                // server under this name is removed.
                if (bCredNone || bCredDomain)
                {
                    string credentialsFileName = DName.Trim() + ".tcfg";
                    _DmsServerSvc.DeleteSaveCredentialOnDMS(_DmsServer, credentialsFileName);
                }

                // For an existing connection the upload replaces the old entity, so the server
                // does not end up holding two copies.
                _DmsServerSvc.UploadConnectionToDMS(_DmsServer, _DmsConnectionEntity, _fileName, dsnName);
                CleanupLocalFile(_fileName);
                

            }
            catch (Exception ex)
            {
                // Any failure is shown, logged and reported as false. Steps that already ran, such
                // as the registration or an upload, are not undone.
                MessageBox.Show(ex.Message, Properties.Resources.ErrorCreatingDsn, MessageBoxButton.OK, MessageBoxImage.Hand);
                log.Debug("exception submitting dsn for DMS : " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the DSN to be used by the Unity systems.
        /// </summary>
        /// <returns></returns>
        protected override bool SubmitDsn()
        {
            log.Debug("Create FS DSN Refresh Event");
            // This flag is reset on every submit, so a rename is detected fresh each time by
            // comparing with _dOriginalName.
            isRenameEvent = false;

            try
            {
                if (!_isNewConnection)
                {
                    //Clear any cached connections
                    ClearCachedConnection(_dOriginalName);

                    //If the federated dsn name has been changed, mark it as a rename
                    if (DName != _dOriginalName)
                    {
                        isRenameEvent = true;
                    }

                    if (!bCredFile)
                    {
                        // When the credentials-file mode is not chosen, saved credentials under
                        // the original name are removed and not saved again.
                        DeleteCredentialsSavedConnection(_dOriginalName);
                        DSaveCredentials = false;//Don't save credentials if not a saved connection
                    }

                }

                string connectedConnectString = DConnectionString;

                StringBuilder sbTestString = new StringBuilder(DConnectionString);
                sbTestString.Append("DFXTYPE=TKTS");
                if (DDomain != null && DDomain.Length > 0)
                {
                    sbTestString.Append(";DFXDOMAIN=").Append(DDomain).Append(";");

                }
                string testString = sbTestString.ToString();

                // Credentials are appended only when both the user name and the password are
                // non-empty. This string is passed to TestConnection, but TestConnection ignores
                // it and builds its own through GetTestString.
                if ((DUserName != null && DUserName.Length > 0) && (DPassword != null && DPassword.Length > 0))
                {
                    sbTestString.Append(";UID=").Append(DUserName).Append(";").Append("PWD=").Append(DPassword).Append(";");
                }

                string tString = sbTestString.ToString();

                // With bOkSelected set to true, a failed connection test can still return true
                // through SaveConnectionWithoutValidConnectString.
                if (TestConnection(true, tString, out connectedConnectString))
                {
                    //If renamed, delete registered wDSN and saved connection under the original name
                    if (isRenameEvent)
                    {
                        svcDatabase.DeleteRegisteredDSN("DFTK", _dOriginalName);
                        if (DSaveCredentials)
                        {
                            DeleteCredentialsSavedConnection(_dOriginalName);
                        }
                    }

                    //Create registry key
                    bool bCreate = svcDatabase.CreateRegisteredDSN(DataSourceTypes.File,
                                                    DatabaseConnectionDetailTypes.FedServer, DName.Trim(),
                                                    DDescription,
                                                    DConnectionString,
                                                    DDomain,
                                                    _fileName);

                    if (bCredFile)
                    {
                        DSaveCredentials = true;
                        svcDatabase.SaveConnection(connectedConnectString,
                                                       SavedConnectionTypes.Credentials,
                                                       DataSourceTypes.File, DName);
                    }

                    // Only non-management connections raise the rename, add or update events, and
                    // the rename case is checked first.
                    if (!_isDmsServerConnection)
                    {
                        DatabaseConnectionPathURIService uriSvc = new DatabaseConnectionPathURIService();
                        var uri = uriSvc.BuildPathURI(DbObjectType.DataSource.ToString(), "", "", "", DName,
                                                      "TKTS");
                        if (isRenameEvent)
                        {
                            FireRenameEvent(_dOriginalName, DConnectionString, DName, DDomain, true, uri, DDescription, DatabaseConnectionDetailTypes.FedServer);
                        }
                        else if (_isNewConnection)
                        {
                            FireAddEvent(DName, DConnectionString, DDomain, true, uri, DDescription, DatabaseConnectionDetailTypes.FedServer);
                        }
                        else
                        {
                            FireUpdateEvent(DName, DConnectionString, DDomain, true, uri, DDescription, DatabaseConnectionDetailTypes.FedServer);
                        }
                    }


                    // This is reached only when the test succeeds. A failed test falls through and
                    // returns false.
                    return bCreate;
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Properties.Resources.ErrorCreatingDsn, MessageBoxButton.OK, MessageBoxImage.Hand);
                log.Error(e.Message);
                return false;
            }

            return false;
        }

        protected override void ExecuteOK()
        {
            //Dms Server Connection. Used to create a local endpoint that connects to a DMS server
            if (_isDmsServerConnection)
            {
                // In management mode IsDmsOk replaces IsOK, so there is no duplicate-name check
                // and no credentials check.
                if (IsDmsOk())
                {
                    Close(SubmitDmsDsn());
                }
            }
            else if (IsOK(false))
            {
                Close(SubmitDsn());
            }
        }
        /// <summary>
        /// Returns true if the Dms Server Federated Text boxes are either empty or completed
        /// </summary>
        /// <returns></returns>
        private bool IsDmsOk()
        {
            if (DName != null)
            {
                DName = DName.Trim();
            }

            // DServer and DName would throw here if they were null, because only DName gets a null
            // check before Trim, and that check comes after the trim is used.
            if ((DName.Length > 0) && ((DServer.Length > 0) && (DPort > 0) && (DFederatedDsn.Length > 0)))
            {
                return true;
            }

            MessageBox.Show(Properties.Resources.DataHubConnectionPresenterIncompleteInformationError,
                            Properties.Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle,
                            MessageBoxButton.OK, MessageBoxImage.Hand);
            return false;
        }

        protected override bool IsOK(bool isTest)
        {
            bool bIsFieldsComplete = true;

            if (DName != null)
            {
                DName = DName.Trim();
            }
            //Check if name exists
            if (_isNewConnection)
            {
                // A new name is rejected if any file DSN of that name already resolves to a
                // non-empty connect string.
                string connectString = svcDatabase.GetResolvedConnectString(DName, DataSourceTypes.File);
                if (connectString != null && connectString.Length > 0)
                {
                    MessageBox.Show(Properties.Resources.DataHubConnectionPresenterDsnAlreadyExists,
                                 Properties.Resources.DataHubConnectionPresenterDsnAlreadyExistsTitle, MessageBoxButton.OK,
                                 MessageBoxImage.Hand);
                    return false;
                }
            }
            else if (DName != _dOriginalName)
            {
                //Id name is different the the original then check
                string connectString = svcDatabase.GetResolvedConnectString(DName, DataSourceTypes.File);
                if (connectString != null && connectString.Length > 0)
                {
                    MessageBox.Show(Properties.Resources.DataHubConnectionPresenterDsnAlreadyExists,
                                 Properties.Resources.DataHubConnectionPresenterDsnAlreadyExistsTitle, MessageBoxButton.OK,
                                 MessageBoxImage.Hand);
                    return false;
                }
            }


            if ((DName.Length > 0) && ((DServer.Length > 0) && (DPort > 0) && (DFederatedDsn.Length > 0)))
            {
                //Check for credentials
                if (bCredFile)
                {
                    // DUserName, DPassword and DDomain are read without null checks here, so a
                    // null value throws.
                    if ((DUserName.Length > 0) && (DPassword.Length > 0))
                    {
                        return true;
                    }
                    else
                    {
                        bIsFieldsComplete = false;
                    }
                }
                else if (bCredDomain)
                {
                    if (DDomain.Length > 0)
                    {
                        return true;
                    }
                    else
                    {
                        bIsFieldsComplete = false;
                    }
                }
                else
                {
                    //Both of these are false and it is on MaintainCredentials or No Authentication here.
                    return true;
                }
            }
            else
            {
                bIsFieldsComplete = false;
            }


            if (!bIsFieldsComplete)
            {
                if (isTest)
                {
                    MessageBox.Show(Properties.Resources.DataHubConnectionPresenterIncompleteInformationTestError,
                             Properties.Resources.DataHubConnectionPresenterIncompleteInformationTestErrorTitle,
                             MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.DataHubConnectionPresenterIncompleteInformationError,
                                 Properties.Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle,
                                 MessageBoxButton.OK,
                                 MessageBoxImage.Hand);
                }
                return false;
            }

            return true;
        }

        public void SetNewLocalDsn(DataHubConnectionObject hubDSN)
        {
            _fedDSN = hubDSN;
            LoadNewLocalDsnValues();
            // This flag is set after the values are loaded, so anything the load depends on still
            // sees the previous state.
            _isNewConnection = true;
        }

        /// <summary>
        /// Called when a new connection is added from an existing wdsn.
        /// </summary>
        private void LoadNewLocalDsnValues()
        {
            if (_fedDSN == null)
            {
                return;
            }

            DName = _fedDSN.Name;
            DDescription = _fedDSN.Description;
            // The copy is renamed with a "_Local" suffix, so "Sales" becomes "Sales_Local".
            DName = DName.Trim() + "_Local";
            _dOriginalName = DName;
            DUserName = svcDatabase.GetConnectStringElement(_fedDSN.ConnectString, "UID");
            DConnectWithCredentialsString = _fedDSN.ConnectString;

            // The connect string is wrapped under a dummy "test" key so ConfigProperty can parse
            // it. The credentials, the type and that key are then stripped out.
            ConfigProperty prop = new ConfigProperty("test", _fedDSN.ConnectString);
            prop.Remove("UID");
            prop.Remove("PWD");
            prop.Remove("DFXTYPE");
            prop.Remove("test");

            DConnectionString = prop.Value;


            //Check for Saved Connection
            var connName = "";
            var hasCredSavedConnection = svcDatabase.IsSavedConnection(DName, DataSourceTypes.File,
                                                                       SavedConnectionTypes.Credentials, out connName);
            // A null connName means no match was found for this exact name, so the saved
            // connection is treated as absent.
            if (connName == null)
            {
                //There could be a casing issue with DDL from pre53.  Ignore the saved connection. 
                hasCredSavedConnection = false;
            }
            DSaveCredentials = hasCredSavedConnection;
        }

        /// <summary>
        /// Set a Dms Endpoint
        /// </summary>
        /// <param name="name">Name of the endpoint</param>
        /// <param name="fileName">Name of the dfhd file to create</param>
        /// <param name="description">The endpoint's description</param>
        /// <param name="connInfo">the Server Connection String</param>
        /// <param name="domain">The credentials domain if needed</param>
        /// <param name="server">The Dms Server Entity</param>
        /// <param name="entity">The DMS Connection Entity model associated with this connection</param>
        /// <param name="service">The Dms Server Service to use</param>
        /// <returns></returns>
        public override bool SetDmsConnection(string name, string fileName, string description, string connInfo, string domain,
            IISEntity server, IDMSConnectionEntity entity, IManagementServersService service)
        {
            // These fields are set before SetFedConnection runs, because its branches read
            // _isDmsServerConnection.
            _isNewConnection = false;
            _isDmsServerConnection = true;
            _fileName = fileName;
            _DmsServer = server;
            _DmsConnectionEntity = entity;
            _DmsServerSvc = service;
            _filePath = fileName;
            DName = name;
            DDomain = domain;
            _localView.SetDMSConnection(true);
            SetCredMaintain();
            SetViewEnablement();

            // isFileOverride is true, so the stored name, saved credentials and credentials mode
            // are left as they are, apart from the domain.
            return SetFedConnection(name, fileName, true, description, connInfo, domain, false);
        }

        public override void SetNewConnection()
        {
            SetTestButton();
        }


        /// <summary>
        /// Sets up a new Dms local connection
        /// </summary>
        /// <param name="server">Server Entity</param>
        /// <param name="service">Dms Server Svc Used for interacting with Dms Server</param>
        public override void SetNewDmsConnection(IISEntity server, IManagementServersService service)
        {
            base.SetNewDmsConnection(server, service);
            SetCredMaintain();//Default to Maintain because there is not always a domain to use
            _localView.SetDMSConnection(true);
        }

        public override void SetViewEnablement()
        {
            _view.SetNameReadOnly(true);
        }

        /// <summary>
        /// Set file dfhd connection
        /// </summary>
        /// <param name="dsName"></param>
        /// <param name="description"></param>
        /// <param name="connInfo"></param>
        /// <param name="domain"></param>
        public bool SetConnection(bool isLocalized, string dsName, string description, string connInfo, string domain)
        {
            SetTestButton();

            if (!_isDmsServerConnection)
            {
                SetCredNone();
            }

            DName = dsName;
            _dOriginalName = DName;
            DSaveCredentials = false;
            _view.SetPassword(DPassword);
            _dOriginalSaveCredentials = DSaveCredentials; //Save the current state to be used for comparison when saving

            string pString = svcDatabase.GetConnectStringElement(connInfo, "PORT");
            // pString is read without a null check. An empty value falls back to 21032, and a
            // value outside the ushort range throws.
            if (pString.Length == 0)
            {
                DPort = 21032; //Default port
            }
            else
            {
                DPort = System.Convert.ToUInt16(pString);
            }


            string cStr = svcDatabase.GetConnectStringElement(connInfo, "CONOPTS");
            if (cStr != null)
            {
                // In this method the federated DSN is set to the data source name itself, not to
                // the DSN parsed from CONOPTS.
                DFederatedDsn = dsName;
            }

            DDescription = description;

            DDomain = domain;
            if (domain != null && domain.Length > 0)
            {
                SetCredDomain();
            }

            DServer = svcDatabase.GetConnectStringElement(connInfo, "SERVER");

            ConfigProperty prop = new ConfigProperty("test", connInfo);
            prop.Remove("UID");
            prop.Remove("PWD");
            prop.Remove("DFXTYPE");
            prop.Remove("test");

            DConnectionString = prop.Value;

            // Marked as new, so submitting registers the connection instead of replacing the
            // original.
            _isNewConnection = true;
            _svcUri = new DatabaseConnectionPathURIService();
            _originalURI = _svcUri.BuildPathURI(DbObjectType.DataSource.ToString(), "", "",
                                                      "", _dOriginalName,
                                                      "TKTS");
            return true;
        }

        /// <summary>
        /// Sets up a Local Federated DSN
        /// </summary>
        /// <param name="dsName">The name of the Federated DSN</param>
        /// <param name="description">The description of the Federated DSN</param>
        /// <param name="connInfo">The connection string of the Federated DSN</param>
        /// <param name="isFileOverriden">If true; Used for DMS to set file names.</param>
        /// <param name="filename">If isFileOverriden is true then set the filename text box to this value.</param>
        /// <param name="domain">The credentail's domain if needed</param>
        /// <param name="expandFedDsn">Is thhe Expand FedDsn checkbox checked or unchecked</param>
        public override bool SetFedConnection(string dsName, string filename, bool isFileOverride, string description, string connInfo, string domain, bool expandFedDsn)
        {
            if (!isFileOverride)
            {
                SetTestButton();
            }

            if (!_isDmsServerConnection)
            {
                SetCredNone();
            }

            if (!isFileOverride)
            {
                //Be sure to turn this off, so that if the account does not have any credentials saved it will not try to save empty credentials
                DSaveCredentials = false;
                DName = dsName;
                _dOriginalName = DName;
                if ((domain != null) && (domain.Length > 0))
                {
                    DDomain = domain;
                    if (domain != null && domain.Length > 0)
                    {
                        SetCredDomain();
                    }
                }
                else
                {
                    //Try and get the saved connection
                    string connectString = connInfo = svcDatabase.GetResolvedConnectString(dsName, DataSourceTypes.File);

                    // The connect string must contain DRIVER before the UID and PWD elements can
                    // be read from it.
                    if (new FedSvrConfigProperty("test", connectString).Get("DRIVER") == null)
                    {
                        //Connect String to use must have DRIVER or error
                        connectString = "DRIVER=REMTS;" + connectString;
                    }

                    DUserName = svcDatabase.GetConnectStringElement(connectString, "UID");
                    DPassword = svcDatabase.GetConnectStringElement(connectString, "PWD");
                    if ((DUserName.Length > 0) && (DPassword.Length > 0))
                    {
                        DSaveCredentials = true;
                        SetCredFile();
                    }
                }
                // The name is set again because SetCredFile or SetCredDomain may have changed
                // DName.
                DName = dsName;
                _view.SetPassword(DPassword);
                _dOriginalSaveCredentials = DSaveCredentials; //Save the current state to be used for comparison when saving
            }
            else if ((domain != null) && (domain.Length > 0))
            {
                DDomain = domain;
                if (domain != null && domain.Length > 0)
                {
                    SetCredDomain();
                }
            }

            // Example: "PORT=4000" gives 4000, and a missing PORT gives 21032. A value above 65535
            // throws OverflowException.
            string pString = svcDatabase.GetConnectStringElement(connInfo, "PORT");
            if (pString.Length == 0)
            {
                DPort = 21032; //Default port
            }
            else
            {
                DPort = System.Convert.ToUInt16(pString);
            }

            string cStr = svcDatabase.GetConnectStringElement(connInfo, "CONOPTS");
            if (cStr != null)
            {
                DFederatedDsn = svcDatabase.GetConnectStringElement(cStr, "DSN");
            }

            DDescription = description;

            DServer = svcDatabase.GetConnectStringElement(connInfo, "SERVER");

            _isNewConnection = false;
            _svcUri = new DatabaseConnectionPathURIService();
            _originalURI = _svcUri.BuildPathURI(DbObjectType.DataSource.ToString(), "", "",
                                                     "", _dOriginalName,
                                                     "TKTS");

            return true;
        }

        /// <summary>
        /// Tests the connection to be made.
        /// </summary>
        /// <returns>True if the connection was successful; Otherwise, False.</returns>
        public override bool TestConnection(bool bOkSelected, string fullStringIgnore, out string connectedConnectString)
        {
            // fullStringIgnore is never read. The tested string always comes from GetTestString.
            connectedConnectString = null;
            try
            {
                bool result = false;
                // In credentials-file mode the test never prompts. Other modes prompt only if
                // _promptWhenTestConnection is set.
                if (bCredFile)
                {
                    result = svcDatabase.TestConnect(GetTestString(), false, false, out connectedConnectString);
                }
                else
                {
                    result = svcDatabase.TestConnect(GetTestString(), _promptWhenTestConnection, false,
                                                                     out connectedConnectString);
                }

                if (!bOkSelected)
                {
                    if (result)
                    {
                        MessageBox.Show(Properties.Resources.TestConnectionSuccessful,
                                         Properties.Resources.TestConnectionTitle);
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.TestConnectionFailed, Properties.Resources.TestConnectionFailed,
                                         MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                else if (result)
                {
                    // The cache is updated only when OK was chosen and the test succeeded, using
                    // the string returned by the connection.
                    svcDatabase.UpdateCache(DName, DataSourceTypes.File, connectedConnectString);
                }

                return result;
            }
            catch (DFDataAccessException ex)
            {
                // On OK, an exception falls back to saving without a validated string instead of
                // reporting a failure.
                if (bOkSelected)
                {
                    return SaveConnectionWithoutValidConnectString(ex.Message);
                }
                MessageBox.Show(ex.Message, Properties.Resources.TestConnectionFailed,
                               MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            catch (Exception e)
            {
                if (bOkSelected)
                {
                    return SaveConnectionWithoutValidConnectString(e.Message);
                }
                MessageBox.Show(e.Message, Properties.Resources.TestConnectionFailed,
                               MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
        }

        /// <summary>
        /// Returns the connect string used in the test connection
        /// </summary>
        /// <returns></returns>
        public override string GetTestString()
        {
            //Build test string to test with
            StringBuilder sbTestString = new StringBuilder(DConnectionString);
            // DConnectionString ends in ";", so this makes "...);DFXTYPE=TKTS".
            sbTestString.Append("DFXTYPE=TKTS");
            if (DDomain != null && DDomain.Length > 0)
            {
                sbTestString.Append(";DFXDOMAIN=").Append(DDomain).Append(";");
            }

            string testString = sbTestString.ToString();

            ConfigProperty cp = new FedSvrConfigProperty();
            cp.Value = sbTestString.ToString();

            if ((DUserName != null && DUserName.Length > 0) &&
                (DPassword != null && DPassword.Length > 0))
            {
                if ((DUserName.Length > 0))
                {
                    cp.Add("UID", DUserName);
                }
                if ((DPassword.Length > 0))
                {
                    // Credentials are added only when both values are present. The extra true
                    // argument passed with PWD is handled by ConfigProperty.
                    cp.Add("PWD", DPassword, true);
                }

            }

            return cp.ToPropertyString();
        }

        public override void Dispose()
        {
            base.Dispose();
            cmdCopy = null;
            _fedDSN = null;
            _localView = null;
            _svcUri = null;
            _originalURI = null;
        }

        #endregion Methods
    }
}
