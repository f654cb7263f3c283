/*
 * Holds the shared state and behaviour of connection dialogs: the edited name, description,
 * domain, connection string and save-credentials flag. It tests connections through svcDatabase
 * and announces add, update and rename results through the event aggregator. Subclasses supply
 * validation (IsOK), submission and connect-string building, and the DName and DDescription
 * setters call BuildConnectString on every real change. For connections kept on a management
 * server, SetNewDmsConnection or SetDmsConnection must store the server, entity and service before
 * UploadFile writes a local file, uploads it and deletes it. TestConnection with bOkSelected true
 * is the OK path, where a failure becomes a Yes/No prompt instead of a message box.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.DataAccess;
using System.Reflection;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.DatabaseConnection.Services;
using FendeVel.Unity.DatabaseConnection.Properties;
using System.ComponentModel;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Services;
using System.IO;
using FendeVel.Windows.Forms.Objects;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    public abstract class AbstractConnectionPresenter : AbstractDialogPresenter, INotifyPropertyChanged
    {
        /// <summary>
        /// Logger keyed by the namespace of this class, so every presenter class in that namespace
        /// logs under the same name.
        /// </summary>
        ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);

        #region Members
        /// <summary>
        /// Starts true and only SetDmsConnection clears it; UploadFile uses it to decide whether
        /// _filePath is a folder to append a file name to or already a full file path.
        /// </summary>
        protected bool _isNewConnection = true;
        protected string _dConnectionString;
        protected string _dName;
        protected bool _dSaveCredentials;
        protected String _dDescription;
        protected IEventAggregator eventAggregator;
        /// <summary>
        /// Passed as the old URI in rename and update events; add events pass null instead.
        /// </summary>
        protected IDataURI _originalURI;
        protected bool isRenameEvent;
        protected string _dOriginalName;
        protected DatabaseConnectionPathURIService _svcUri;
        protected bool _promptWhenTestConnection = false;
        protected IDatabaseConnectionService svcDatabase;
        /// <summary>
        /// For a new DMS connection this is the temp folder; for an existing one it is the
        /// connection's file path. After a new connection is registered in UploadFile it becomes
        /// the full file path.
        /// </summary>
        protected String _filePath = null;
        protected bool _isDmsServerConnection = false;
        protected IISEntity _DmsServer = null;
        protected IDMSConnectionEntity _DmsConnectionEntity = null;
        protected IManagementServersService _DmsServerSvc = null;
        protected string _origFilePath = null;
        /// <summary>
        /// Local file written for upload; it is deleted after every UploadFile call and again in
        /// ExecuteOK.
        /// </summary>
        protected string _sLocalFileName = null;
        protected string _tempPath = null;
        /// <summary>
        /// Null means no domain, and the DDomain getter turns it into an empty string.
        /// </summary>
        protected string _dDomain = null;
        #endregion

        #region Constructors
        public AbstractConnectionPresenter(IUnityContainer container)
            : base(container)
        {
            // Path.GetTempPath returns a path ending in a directory separator, so UploadFile can
            // append a file name by plain concatenation.
            _tempPath = System.IO.Path.GetTempPath();
        }
        #endregion

        /// <summary>
        /// Subclass validation; TestConnection calls it with true and returns false at once when it
        /// fails, showing no message from this class.
        /// </summary>
        protected abstract bool IsOK(bool isTest);
        protected abstract bool SubmitDsn();
        protected abstract bool SubmitDmsDsn();
        protected abstract void BuildConnectString();

        /// <summary>
        /// The OK step here only removes any leftover upload file. If none was ever made the path
        /// is null, File.Delete throws, and CleanupLocalFile logs that instead of failing.
        /// </summary>
        protected override void ExecuteOK()
        {
            CleanupLocalFile(_sLocalFileName);
        }

        /// <summary>
        /// Builds the Test button in code and places it in the base dialog's InfoContent.
        /// TryFindResource yields null when "DialogButtonStyle" is missing, which leaves the button
        /// with no style rather than throwing.
        /// </summary>
        public void SetTestButton()
        {
            Button testButton = new Button();
            testButton.Name = "Test";
            testButton.Content = Resources.TestConnectionTitle;
            testButton.Style = (Style)Application.Current.TryFindResource("DialogButtonStyle");
            testButton.Click += new RoutedEventHandler(TestButton_Click);
            this.InfoContent = testButton;
        }

        /// <summary>
        /// Turns the routed click into plain EventArgs, so subclasses can override
        /// TestButton_Selected without handling WPF event types.
        /// </summary>
        private void TestButton_Click(object sender, RoutedEventArgs e)
        {
            EventArgs eArgs = new EventArgs();
            this.TestButton_Selected(sender, eArgs);
        }
                
        /// <summary>
        /// The Test button path passes bOkSelected false, so the outcome is shown in a message box
        /// and the returned connect string is discarded.
        /// </summary>
        protected virtual void TestButton_Selected(object sender, EventArgs e)
        {
            string connectedConnectionString = null;
            TestConnection(false, GetTestString(), out connectedConnectionString);
        }

        /// <summary>
        /// The base returns an empty string; subclasses override this to supply the full string
        /// that the Test button checks.
        /// </summary>
        public virtual string GetTestString()
        {
            return "";
        }
        /**
         * 
         * @param bOkSelected : boolean indicating if the OK button is selected,
         * a successful or failed test.
         */
        public virtual bool TestConnection(bool bOkSelected, string fullString, out string connectedConnectString)
        {
            // Same as the four-argument overload with noDsnUpdate false.
            return TestConnection(bOkSelected, fullString, false, out connectedConnectString);
        }
        /// <summary>
        /// Returns true when the service reports a valid connection. On the OK path (bOkSelected
        /// true) it also returns true when the test fails or throws but the user answers Yes to
        /// saving anyway. For example, if TestConnect returns false on the OK path, the cache is
        /// skipped and the final check shows the DSNConnectionFailed prompt.
        /// </summary>
        public virtual bool TestConnection(bool bOkSelected, string fullString, bool noDsnUpdate, out string connectedConnectString)
        {
            // The out parameter must be assigned before the early return below.
            connectedConnectString = null;
            if (!IsOK(true))
            {
                return false;
            }
            bool bValid = false;

            try
            {
                string resultConnectionString = null;
                // The string the service actually connected with is copied to the out parameter
                // even when the test fails.
                bValid = svcDatabase.TestConnect(fullString, false, false, out resultConnectionString);
                connectedConnectString = resultConnectionString;
                // The Test button path only reports the result. The OK path reports nothing here
                // and leaves failures to the prompt further down.
                if (!bOkSelected)
                {
                    if (bValid)
                        MessageBox.Show(Resources.TestConnectionSuccessful, Resources.TestConnectionTitle);
                    else
                        MessageBox.Show(Resources.TestConnectionFailed, Resources.TestConnectionFailed, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                     // cache password only if test passes
                    if (bValid)
                        svcDatabase.UpdateCache(DName, DataSourceTypes.DATAACCESS, connectedConnectString, noDsnUpdate);
                    
                }
                    
            }
            catch (DFDataAccessException ex)
            {
                // Both catch blocks act the same way. On the OK path an exception thrown by
                // UpdateCache after a passing test also lands here and ends in the save-anyway
                // prompt.
                if (bOkSelected)
                {
                    return SaveConnectionWithoutValidConnectString(ex.Message);
                }
                else
                {
                    MessageBox.Show(ex.Message, Resources.TestConnectionFailed, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                return false;
            }
            catch (Exception ex)
            {
                    // Catches anything that is not a DFDataAccessException; C# requires this
                    // general catch to follow the specific one.
                    if(bOkSelected)
                {
                    return SaveConnectionWithoutValidConnectString(ex.Message);
                }
                else
                {
                    MessageBox.Show(ex.Message, Resources.TestConnectionFailed, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                return false;
            }
            // A failed test that did not throw has already shown its message on the Test path and
            // returns false there; only the OK path asks whether to save anyway.
            if (!bValid)
            {
                if (bOkSelected)
                {
                    return (SaveConnectionWithoutValidConnectString(Resources.DSNConnectionFailed));
                }
            }
            return bValid;
        }

        /// <summary>
        /// Message is the error text, a blank line, then the save question. Only a Yes answer
        /// returns true; any other result returns false.
        /// </summary>
        public virtual bool SaveConnectionWithoutValidConnectString(String errorMessage)
        {
            StringBuilder builder = new StringBuilder(errorMessage);
            builder.Append("\n\n");
            builder.Append(Resources.SaveConnectionWithoutValidConnectStringQuestion);
            MessageBoxResult result = System.Windows.MessageBox.Show(builder.ToString(), Resources.SaveConnectionWithoutValidConnectStringFailed, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Hand);
            if (result.Equals(MessageBoxResult.Yes))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the plain new-connection path adds the Test button here; the DMS setters do not
        /// call SetTestButton.
        /// </summary>
        public virtual void SetNewConnection()
        {
            SetTestButton();
            _isNewConnection = true;
        }

        /// <summary>
        /// Sets _filePath to the temp folder, so UploadFile later writes "&lt;DName&gt;.dftk"
        /// there. _DmsConnectionEntity keeps its current value.
        /// </summary>
        public virtual void SetNewDmsConnection(IISEntity server, IManagementServersService service)
        {
            _isNewConnection = true;
            _isDmsServerConnection = true;
            _DmsServer = server;
            _DmsServerSvc = service;

            _filePath = this._tempPath;
        }


        /// <summary>
        /// Stores the file and server state first so that SetViewEnablement and SetConnection
        /// overrides can read it. The result of SetConnection is returned, and the base version is
        /// always true.
        /// </summary>
        public virtual bool SetDmsConnection(string name, string fileName, string description, string connInfo, string domain, IISEntity server, IDMSConnectionEntity entity, IManagementServersService service)
        {
            _isNewConnection = false;
            _isDmsServerConnection = true;

            _origFilePath = fileName;
            _DmsServer = server;
            _DmsConnectionEntity = entity;
            _DmsServerSvc = service;
            _filePath = fileName;
            SetViewEnablement();
            return SetConnection(name, fileName, true, description, connInfo, domain);
        }

        /// <summary>
        /// The base version stores nothing and returns true; subclasses that handle federated DMS
        /// connections override it.
        /// </summary>
        public virtual bool SetFedDmsConnection(string name, string fileName, string description, string connInfo, string domain, IISEntity server, IDMSConnectionEntity entity, IManagementServersService service, bool expandFedDsn)
        {
            return true;
        }

        /// <summary>
        /// Empty hook for subclasses to enable or disable view parts once DMS state is known.
        /// </summary>
        public virtual void SetViewEnablement()
        {
        }

        /// <summary>
        /// Example: a new connection with _filePath "C:\Temp\" and DName " Sales " gives dsn
        /// "Sales.dftk" and local file "C:\Temp\Sales.dftk". An existing connection uses its
        /// trimmed _filePath as the local file. On any exception it shows and logs the error and
        /// returns false; the local file is deleted on both paths.
        /// </summary>
        protected bool UploadFile(DatabaseConnectionDetailTypes type)
        {
            string dsn = DName.Trim() + ".dftk";
            if (_isNewConnection)
                _sLocalFileName = _filePath.Trim() + dsn;
            else
                _sLocalFileName = _filePath.Trim();

            
            // Only the DHUB detail type is registered as a federation source; every other type is
            // a data access source.
            DataSourceTypes connType = DataSourceTypes.DATAACCESS;
            if (type == DatabaseConnectionDetailTypes.DHUB)
                connType = DataSourceTypes.FEDERATION;

            try
            {
                svcDatabase.CreateRegisteredDSN(connType, type, DName, DDescription, DConnectionString, DDomain, _sLocalFileName);
                // An existing connection's entity is replaced on the server by the upload, so a
                // failed upload leaves the old entry in place.
                if (_isNewConnection)
                {
                    // keep name changed as _filePath
                    _filePath = _filePath.Trim() + DName.Trim() + ".dftk";
                }
                // The upload is named by dsn, built from DName, whatever the local file is called.
                _DmsServerSvc.UploadConnectionToDMS(_DmsServer, (IDMSEntity)_DmsConnectionEntity, _sLocalFileName, dsn);
            }
            catch (Exception ex)
            {
                // The resource text is joined directly to the exception message, so any separator
                // has to be part of that resource.
                MessageBox.Show(Resources.DMSConnectionFailedToCreate + ex.Message, Resources.ErrorCreatingDsn, MessageBoxButton.OK, MessageBoxImage.Error);
                log.Debug("exception submitting dsn for DMS : " + ex.Message);
                CleanupLocalFile(_sLocalFileName);
                return false;
            }
            CleanupLocalFile(_sLocalFileName);
            return true;
        }

        /// <summary>
        /// Deletion problems are logged at Info and never rethrown, so cleanup cannot fail the
        /// calling step. File.Delete does not throw for a missing file.
        /// </summary>
        protected void CleanupLocalFile(String fullFileName)
        {
            try
            {
                System.IO.File.Delete(fullFileName);
            }
            catch (Exception ex)
            {
                log.Info("Unable to delete file " + fullFileName + " " + ex.Message);
            }
        }

        /// <summary>
        /// The base version returns true without storing anything; federated subclasses override
        /// it.
        /// </summary>
        public virtual bool SetFedConnection(string dsName, string filename, bool isFileOverride, string description, string connInfo, string domain, bool expandFedDsn)
        {
            return true;
        }

        /// <summary>
        /// The base version returns true without storing anything; SetDmsConnection returns
        /// whatever an override gives back.
        /// </summary>
        public virtual bool SetConnection(string dsName, string filename, bool isFileOverride, string description, string connInfo, string domain)
        { return true; }


        /// <summary>
        /// Example: origString "A=1" with DDomain "corp" gives "DFXTYPE=TKTS;A=1;DFXDOMAIN=corp;".
        /// With an empty domain the result is just "DFXTYPE=TKTS;A=1".
        /// </summary>
        protected virtual string GetTestString(string origString)
        {
            string testString = "DFXTYPE=TKTS;" + origString;
            if (DDomain != null && DDomain.Length > 0)
            {
                testString += ";DFXDOMAIN=" + DDomain + ";";
            }
            return testString;
        }

        /// <summary>
        /// The old registration is deleted under "DFTK" and originalName before any event is
        /// published. Subscribers get the new URI with _originalURI as the old one. DHUB types
        /// publish RenameFedServerEvent first, then RenameConnectionEvent. The icon here is always
        /// "DHUB", whereas the add and update methods use the type name.
        /// </summary>
        protected virtual void FireRenameEvent(string originalName, string connString, string newName, string domain, bool isDomainSupported, IDataURI newUri, string desc, DatabaseConnectionDetailTypes type)
        {
            DatabaseConnectionObject dbObject = null;
            String enableEncrypt = "no";

            if (_dSaveCredentials)
                enableEncrypt = "yes";

            dbObject = new DatabaseConnectionObject(newName,
                                                            DatabaseConnectionTypes.FendeVel,
                                                            type,
                                                            enableEncrypt,
                                                            desc,
                                                            type.ToString(),
                                                            null);
            dbObject.IconName = "DHUB";
            dbObject.PathURI = newUri;
            dbObject.IsDomainSupported = isDomainSupported;
            dbObject.Domain = domain;

            this.svcDatabase.DeleteRegisteredDSN("DFTK", originalName);

            ConnectionEventInfo args = new ConnectionEventInfo(newUri, this._originalURI, dbObject as IEntity); // Set new URI to new one.

            if (type.ToString().Equals("DHUB"))
                this.eventAggregator.GetEvent<RenameFedServerEvent>().Publish(args);

            this.eventAggregator.GetEvent<RenameConnectionEvent>().Publish(args);
        }

        /// <summary>
        /// Same steps as FireRenameEvent, and also carries expandFedDsn on the published object.
        /// </summary>
        protected virtual void FireRenameFedEvent(string originalName, string connString, string newName, string domain, bool isDomainSupported, IDataURI newUri, string desc, DatabaseConnectionDetailTypes type, bool expandFedDsn)
        {
            DatabaseConnectionObject dbObject = null;
            String enableEncrypt = "no";

            if (_dSaveCredentials)
                enableEncrypt = "yes";

            dbObject = new DatabaseConnectionObject(newName,
                                                            DatabaseConnectionTypes.FendeVel,
                                                            type,
                                                            enableEncrypt,
                                                            desc,
                                                            type.ToString(),
                                                            null);
            dbObject.IconName = "DHUB";
            dbObject.PathURI = newUri;
            dbObject.IsDomainSupported = isDomainSupported;
            dbObject.Domain = domain;
            dbObject.ExpandFedDsn = expandFedDsn;

            this.svcDatabase.DeleteRegisteredDSN("DFTK", originalName);

            ConnectionEventInfo args = new ConnectionEventInfo(newUri, this._originalURI, dbObject as IEntity); // Set new URI to new one.

            if (type.ToString().Equals("DHUB"))
                this.eventAggregator.GetEvent<RenameFedServerEvent>().Publish(args);

            this.eventAggregator.GetEvent<RenameConnectionEvent>().Publish(args);
        }

        /// <summary>
        /// Unlike rename, this deletes nothing and passes null as the old URI. DHUB types get
        /// AddFedServerEvent before AddConnectionEvent.
        /// </summary>
        protected virtual void FireAddEvent(string Name, string connString, string domain, bool isDomainSupported, IDataURI newUri, string desc, DatabaseConnectionDetailTypes type)
        {
            DatabaseConnectionObject dbObject = null;
            String enableEncrypt = "no";

            if (_dSaveCredentials)
                enableEncrypt = "yes";

            dbObject = new DatabaseConnectionObject(Name,
                                                            DatabaseConnectionTypes.FendeVel,
                                                            type,
                                                            enableEncrypt,
                                                            desc,
                                                            type.ToString(),
                                                            null);
            dbObject.IconName = type.ToString();
            dbObject.PathURI = newUri;
            dbObject.IsDomainSupported = isDomainSupported;
            dbObject.Domain = domain;


            ConnectionEventInfo args = new ConnectionEventInfo(newUri, null, dbObject as IEntity); // Set new URI to new one.

            if (type.ToString().Equals("DHUB"))
                this.eventAggregator.GetEvent<AddFedServerEvent>().Publish(args);


            this.eventAggregator.GetEvent<AddConnectionEvent>().Publish(args);

        }
        /// <summary>
        /// Same steps as FireAddEvent, and also sets ExpandFedDsn on the published object.
        /// </summary>
        protected virtual void FireAddFedEvent(string Name, string connString, string domain, bool isDomainSupported, IDataURI newUri, string desc, DatabaseConnectionDetailTypes type, bool expandFedDsn)
        {
            DatabaseConnectionObject dbObject = null;
            String enableEncrypt = "no";

            if (_dSaveCredentials)
                enableEncrypt = "yes";

            dbObject = new DatabaseConnectionObject(Name,
                                                            DatabaseConnectionTypes.FendeVel,
                                                            type,
                                                            enableEncrypt,
                                                            desc,
                                                            type.ToString(),
                                                            null);
            dbObject.IconName = type.ToString();
            dbObject.PathURI = newUri;
            dbObject.IsDomainSupported = isDomainSupported;
            dbObject.Domain = domain;
            dbObject.ExpandFedDsn = expandFedDsn;


            ConnectionEventInfo args = new ConnectionEventInfo(newUri, null, dbObject as IEntity); // Set new URI to new one.

            if (type.ToString().Equals("DHUB"))
                this.eventAggregator.GetEvent<AddFedServerEvent>().Publish(args);


            this.eventAggregator.GetEvent<AddConnectionEvent>().Publish(args);

        }

        /// <summary>
        /// The sixth constructor argument is the literal "DHUB" for every type, where add and
        /// rename pass the type name. Nothing is deleted, and _originalURI is sent as the old URI.
        /// </summary>
        protected virtual void FireUpdateEvent(string Name, string connString, string domain, bool isDomainSupported, IDataURI newUri, string desc, DatabaseConnectionDetailTypes type)
        {
            DatabaseConnectionObject dbObject = null;
            String enableEncrypt = "no";

            if (_dSaveCredentials)
                enableEncrypt = "yes";

            dbObject = new DatabaseConnectionObject(Name,
                                                            DatabaseConnectionTypes.FendeVel,
                                                            type,
                                                            enableEncrypt,
                                                            desc,
                                                            "DHUB",
                                                            null);
            dbObject.IconName = type.ToString();
            dbObject.PathURI = newUri;
            dbObject.IsDomainSupported = isDomainSupported;
            dbObject.Domain = domain;

            ConnectionEventInfo args = new ConnectionEventInfo(newUri, this._originalURI, dbObject as IEntity); // Set new URI to new one.

            if (type.ToString().Equals("DHUB"))
                this.eventAggregator.GetEvent<UpdateFedServerEvent>().Publish(args);

            this.eventAggregator.GetEvent<UpdateConnectionEvent>().Publish(args);
        }

        /// <summary>
        /// Same steps as FireUpdateEvent, and also sets ExpandFedDsn on the published object.
        /// </summary>
        protected virtual void FireUpdateFedEvent(string Name, string connString, string domain, bool isDomainSupported, IDataURI newUri, string desc, DatabaseConnectionDetailTypes type, bool expandFedDsn)
        {
            DatabaseConnectionObject dbObject = null;
            String enableEncrypt = "no";

            if (_dSaveCredentials)
                enableEncrypt = "yes";

            dbObject = new DatabaseConnectionObject(Name,
                                                            DatabaseConnectionTypes.FendeVel,
                                                            type,
                                                            enableEncrypt,
                                                            desc,
                                                            "DHUB",
                                                            null);
            dbObject.IconName = type.ToString();
            dbObject.PathURI = newUri;
            dbObject.IsDomainSupported = isDomainSupported;
            dbObject.Domain = domain;
            dbObject.ExpandFedDsn = expandFedDsn;

            ConnectionEventInfo args = new ConnectionEventInfo(newUri, this._originalURI, dbObject as IEntity); // Set new URI to new one.

            if (type.ToString().Equals("DHUB"))
                this.eventAggregator.GetEvent<UpdateFedServerEvent>().Publish(args);

            this.eventAggregator.GetEvent<UpdateConnectionEvent>().Publish(args);
        }

        /// <summary>
        /// Uses the same "DFTK" source type string that the rename methods pass to
        /// DeleteRegisteredDSN.
        /// </summary>
        protected void ClearCachedConnection(string dsnName)
        {
            svcDatabase.ClearCachedCredentials(dsnName, "DFTK");
        }
        #region Data Properties

        /// <summary>
        /// Never returns null, and raises a change notification only when the stored value actually
        /// differs.
        /// </summary>
        public string DDomain
        {
            get
            {
                if (_dDomain == null)
                    return "";
                return _dDomain;
            }
            set
            {
                if (_dDomain != value)
                {
                    _dDomain = value;
                    OnPropertyChanged("DDomain");
                }
            }
        }
        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged, and does
        /// not call BuildConnectString.
        /// </summary>
        public virtual string DConnectionString
        {
            get { return _dConnectionString; }
            set
            {
                _dConnectionString = value;
                this.OnPropertyChanged("DConnectionString");
            }
        }

        /// <summary>
        /// A real change notifies listeners first and then rebuilds the connection string; setting
        /// the same value again does nothing.
        /// </summary>
        public string DDescription
        {
            get
            {
                if (_dDescription == null)
                    return "";
                return _dDescription;
            }
            set
            {
                if (_dDescription != value)
                {
                    _dDescription = value;
                    this.OnPropertyChanged("DDescription");
                    BuildConnectString();
                }
            }
        }

        /// <summary>
        /// UploadFile and the rename methods read this name, and each real change rebuilds the
        /// connection string after notifying listeners.
        /// </summary>
        public string DName
        {
            get
            {
                if (_dName == null)
                    return "";
                return _dName;
            }
            set
            {
                if (_dName != value)
                {
                    _dName = value;
                    this.OnPropertyChanged("DName");
                    BuildConnectString();
                }
            }
        }
        #endregion

        /// <summary>
        /// The PropertyChanged notification for this class is raised through the base class's
        /// FirePropertyChanged.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            this.FirePropertyChanged(propertyName);
        }
    }
}
