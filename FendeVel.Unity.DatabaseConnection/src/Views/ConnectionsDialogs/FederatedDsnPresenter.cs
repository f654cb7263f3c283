/*
 * Backs a dialog that defines or edits a federated-server data source name (DSN). The view gets
 * this presenter as its Model, and every server, port, compression or credential change rebuilds
 * DConnectionString through BuildConnectString. GetTestString adds the type, domain and
 * credentials to that string for tests. OK goes through ExecuteOK: an ordinary connection is
 * validated by IsOK, tested and registered locally by SubmitDsn, while a connection opened through
 * SetFedDmsConnection is written to a file and uploaded to its management server by SubmitDmsDsn.
 * Editing an existing DSN starts in SetFedConnection, which fills the fields from the stored
 * connection info and any saved credentials. The four bCred* flags select one credential mode and
 * decide what is validated, prompted for and saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;

using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

using FendeVel.Framework.Events;
using FendeVel.Framework.Utility;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Utils;
using FendeVel.Unity.Common.Views.ConnectionsDialogs;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Notification;
using FendeVel.Unity.Common.Notification.Interactivity;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.Common.Services;
using FendeVel.Platform.General;
using FendeVel.Unity.Common.Prototypes.SaveConnection;
using FendeVel.Platform.FedServer;
using FendeVel.Unity.Repository;
using FendeVel.Unity.DatabaseConnection.Commands;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.DatabaseConnection.Services;
using FendeVel.Unity.DataService;
using FendeVel.Unity.Common.Views.Controls;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs {
	/// <summary>
	/// The view's Model is set to this instance, so the public properties below are what the dialog
	/// reads and writes; most setters raise OnPropertyChanged for that reason.
	/// </summary>
	public class FederatedDsnPresenter : AbstractConnectionPresenter, IFederatedDsnPresenter {
        /// <summary>
        /// The logger is named after the namespace of the declaring type, so it shares a name with
        /// other loggers in that namespace.
        /// </summary>
        protected ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        protected string _dServer;
        /// <summary>
        /// The starting port, kept until SetFedConnection finds a non-empty Port element in loaded
        /// connection info; IsOK and IsDmsOk only require it to be above zero.
        /// </summary>
        protected int _dPort = 21032;
        protected string _dUserName;
        protected string _dPassword;
        /// <summary>
        /// The entry that stands for default compression; BuildConnectString compares the selection
        /// against this exact instance, and when it matches no COMPRESS attribute is written.
        /// </summary>
        protected CompressObject _defaultCompression;
        // The file a server-side (DMS) DSN is written to before it is uploaded; null registers the DSN locally.
        protected string _fileOverridePath;
        /// <summary>
        /// Filled in SetFedConnection straight from the saved connection string, which bypasses the
        /// property setter and its change notification.
        /// </summary>
        protected string _dConnectWithCredentialsString;
        protected IFederatedDsnView _federatedView;
        /// <summary>
        /// Registered with the shared Copy command in the constructor and unregistered in Dispose;
        /// the two must stay paired.
        /// </summary>
        protected FendeVel.Unity.Common.Commands.AgentCommand2 cmdCopy = null;
        protected bool _bValidateConnectionOnOK = true;
        /// <summary>
        /// The same object as _federatedView, assigned in the constructor; it is used to push a
        /// cleared password into the view through SetPassword.
        /// </summary>
        protected IFederatedDsnView _view;
        /// <summary>
        /// Set when a loaded DSN had a saved credential connection; DeleteOriginalDSN removes that
        /// saved connection only when this is true, and SetFedConnection uses it to drop a domain
        /// that conflicts with saved credentials.
        /// </summary>
        protected bool _dOriginalSaveCredentials = false;
        /// <summary>
        /// The list order must match each entry's compression value, because SetFedConnection uses
        /// the stored number as an index into this list.
        /// </summary>
        public IList<CompressObject> _compressionList;
        public CompressObject _selectedCompressType;
		/// <summary>
		/// Order in this constructor matters: the flags and lists are set before
		/// SelectedCompressType, whose setter runs BuildConnectString, and the DServer and DPort
		/// getters return "" and the default port at that point.
		/// </summary>
		public FederatedDsnPresenter(IUnityContainer container, IFederatedDsnView federatedView,
			IEventAggregator eventAggregator, IDatabaseConnectionService svcDatabase, ICommands commands, IRegionManager mgrRegion) : base(container) {

            _federatedView = federatedView;
            // A new presenter starts as an ordinary local connection; SetFedDmsConnection switches
            // the view to management-server mode later.
            _federatedView.SetDMSConnection(false);

            // Credentials start in None mode; the bCredNone setter also turns on prompting during
            // tests.
            bCredNone = true;
            bCredDomain = false;
            bCredFile = false;
            _isDmsServerVisible = Visibility.Collapsed;
            _view = _federatedView;
            _federatedView.Model = this;
            // Both handlers are removed again in Dispose, which creates matching delegates for the
            // same method and target so the removal finds them.
            _federatedView.TestButtonSelected += new EventHandler(TestButton_Selected);
            _federatedView.CredentialsLookupTypeSelected += new RoutedEventHandler(CredentialsLookupType_Selected);
            _dExpandFedDsn = true;
            _compressionList = new List<CompressObject>();
            // The four entries carry values 0 to 3; for example a stored Compress value of 2
            // selects CompressSmall, and 3 is the default entry.
            _compressionList.Add(new CompressObject(Resources.CompressDisable, 0));
			_compressionList.Add(new CompressObject(Resources.CompressFast, 1));
			_compressionList.Add(new CompressObject(Resources.CompressSmall, 2));
            _defaultCompression = new CompressObject(Resources.CompressDefault, 3);
            _compressionList.Add(_defaultCompression);
            // Assigned through the property so that BuildConnectString runs and DConnectionString
            // holds a valid base string before the dialog is shown.
            SelectedCompressType = _defaultCompression; 
			Content = _federatedView;

			cmdCopy = new AgentCommand2(CopyConnectionString, true);
			commands.Copy.RegisterCommand(cmdCopy);
			this.Commands = commands;
			

			HelpBook = FendeVel.Framework.Views.Help.HelpBooks.UNITYHELP;
			HelpFile = "dfU_ConnectFed.html";

			this.svcDatabase = svcDatabase;
			this.eventAggregator = eventAggregator;
            Title = Resources.DataHubConnectionPresenterServerConnection;
		}


       /// <summary>
       /// Binding source for the compression choices; the same list is indexed by SetFedConnection
       /// when a stored Compress value is loaded.
       /// </summary>
       public IList<CompressObject> CompressionList {
            get {
                return _compressionList;
            }
        }

        /// <summary>
        /// The setter has no change check and raises no notification, but it always rebuilds the
        /// connection string, so any assignment refreshes COMPRESS.
        /// </summary>
        public CompressObject SelectedCompressType {
            get {
                return _selectedCompressType;
            }
            set {
            _selectedCompressType = value;
            BuildConnectString();
          }
        }

        private bool _dExpandFedDsn;
        /// <summary>
        /// Passed to CreateRegisteredHubDSN and to the add, update and rename events when the DSN
        /// is submitted.
        /// </summary>
        public bool DExpandFedDsn {
            get { return _dExpandFedDsn; }
            set {
                _dExpandFedDsn = value;
                OnPropertyChanged("DExpandFedDsn");
            }
        }

        /// <summary>
        /// Attached to each FedServerAdmin this class creates; only failed notifications reach the
        /// user, as an error box that carries the admin's message.
        /// </summary>
        private void OnDataHubNotify(object sender, FSNotifyChangeArgs args) {
            FSNotifyChangeArgs notifyEventArgs = args as FSNotifyChangeArgs;
			// If an error, notify the user
			if (notifyEventArgs != null && !notifyEventArgs.Success) {
				System.Windows.MessageBox.Show(notifyEventArgs.Message,Resources.DataHubConnectionPresenterErrorFedConnection,MessageBoxButton.OK,MessageBoxImage.Error);
            }
		}

		/// <summary>
		/// Remove the saved credentials connection of the DSN
		/// </summary>
		/// <param name="Name">The Name of the DSN</param>
		/// <remarks><para>This function removes the saved connection through the database connection service.</para></remarks>
		protected bool DeleteCredentialsSavedConnection(string Name) {
            // Returns whatever the database service reports for removing the saved
            // connection-string entry under the DFTK source type.
            return svcDatabase.DeleteSavedConnection(DataSourceTypes.DFTK.ToString(), SavedConnectionTypes.ConnectionString, Name);
		}

		/// <summary>
		/// Removes the saved credentials only if the DSN was loaded with them, then returns the
		/// result of unregistering the DSN itself; the result of the first deletion is not part of
		/// the return value.
		/// </summary>
		private bool DeleteOriginalDSN(string Name, string type) {
            if (_dOriginalSaveCredentials) {
                svcDatabase.DeleteSavedConnection(DataSourceTypes.DFTK.ToString(), SavedConnectionTypes.ConnectionString, Name);
            }
            return svcDatabase.DeleteRegisteredDSN(DataSourceTypes.DFTK.ToString(), Name);
		}

        /// <summary>
        /// Builds the base connection string from server, port and description through
        /// FedServerAdmin, removes DFXTYPE and appends COMPRESS when a non-default level is chosen.
        /// For example, choosing CompressFast (value 1) appends "COMPRESS=1;". Credentials never
        /// enter this string; TestConnection, GetTestString and the submit methods add them, even
        /// though the user name and password setters also call this method.
        /// </summary>
        protected override void BuildConnectString() {
            FedServerAdmin admin = new FedServerAdmin();
            admin.Server = DServer;
            admin.Port = DPort;
            admin.Description = DDescription;
            admin.Description = DDescription;
            admin.Server = DServer;
            admin.Port = DPort;
              
            admin.NotifyChange += OnDataHubNotify;

            StringBuilder tmp = new StringBuilder(admin.GetConnectionAttr().ToString());
            DConnectionString = tmp.ToString();

            // Parsing into a property set lets the DFXTYPE key be removed; GetTestString appends
            // its own DFXTYPE when a test string is needed.
            ConfigProperty props = new FedServerConnect.FedSvrConfigProperty("test", DConnectionString);
            
            props.Remove("DFXTYPE");

            StringBuilder credString = new StringBuilder();
            // Reference comparison against the default instance, so only one of the other three
            // list entries adds the attribute.
            if (SelectedCompressType != _defaultCompression) {
                credString.Append("COMPRESS=").Append(SelectedCompressType.CompressValue).Append(";");
            }

            string tmpCon;
            if (credString.Length > 0) {
                tmpCon = props.Value + credString.ToString();
                DConnectionString = tmpCon;
            }
            else {
                DConnectionString = props.Value;
            }
        }

        /// <summary>
        /// Raises a change notification only when the value actually differs.
        /// </summary>
        public string DConnectWithCredentialsString {
            get { return _dConnectWithCredentialsString; }
            set {
                if (_dConnectWithCredentialsString != value) {
                    _dConnectWithCredentialsString = value;

                    OnPropertyChanged("DConnectWithCredentialsString");
                }
            }
        }

		/// <summary>
		/// Returns "" for null so that the Length checks in IsOK and IsDmsOk can read it; a real
		/// change rebuilds the connection string.
		/// </summary>
		public string DServer {
			get {
				if (_dServer == null) return "";
				return _dServer;
			}
			set {
				if (_dServer != value) {
					_dServer = value;
                    OnPropertyChanged("DServer");
					BuildConnectString();
				}
			}
		}

		/// <summary>
		/// A port change rebuilds the connection string; IsOK and IsDmsOk reject zero or negative
		/// ports.
		/// </summary>
		public int DPort {
			get {
				return _dPort;
			}
			set {
				if (_dPort != value) {
					_dPort = value;
                    OnPropertyChanged("DPort");
					BuildConnectString();
				}
			}
		}

		/// <summary>
		/// Never returns null, which IsOK, TestConnection and GetTestString rely on when they read
		/// Length.
		/// </summary>
		public string DUserName {
			get {
				if (_dUserName == null) return "";
				return _dUserName;
			}
			set {
				if (_dUserName != value) {
					_dUserName = value;
                    OnPropertyChanged("DUserName");
					BuildConnectString();
				}
			}
		}

		/// <summary>
		/// Same pattern as DUserName: null reads as "", and a change triggers a rebuild.
		/// </summary>
		public string DPassword {
			get {
				if (_dPassword == null) return "";
				return _dPassword;
			}
			set {
				if (_dPassword != value) {
					_dPassword = value;
                    OnPropertyChanged("DPassword");
					BuildConnectString();
				}
			}
		}

        /// <summary>
        /// Turning saved credentials off clears both user name and password and pushes the empty
        /// password into the view through SetPassword; turning them on changes nothing else.
        /// </summary>
        public bool DSaveCredentials {
            get { return _dSaveCredentials; }
            set {
                if (_dSaveCredentials != value) {
                    _dSaveCredentials = value;
                    if (value == false) {
                        DUserName = "";
                        DPassword = "";
                        _view.SetPassword(DPassword);
                    }
                    OnPropertyChanged("DSaveCredentials");
                }
            }
        }

        /// <summary>
        /// Kept so that Dispose can unregister the copy command from the same Copy command it was
        /// registered with.
        /// </summary>
        public ICommands Commands { get; private set; }

        private Visibility _isDmsServerVisible;
        public Visibility IsDmsServerVisible {
            get { return _isDmsServerVisible; }
            set {
                _isDmsServerVisible = value;
                OnPropertyChanged("IsDmsServerVisible");
            }
        }

        /// <summary>
        /// Submit the generated connection string to UDM
        /// </summary>
        /// <returns>True if the connection string was successfully egistered</returns>
        /// <remarks><para>This function registers the connection string with the UDM Manager service.</para></remarks>
        protected override bool SubmitDmsDsn() {
            logger.Debug("Create FS DSN Refresh Event");
            try {
                // The server-side file name is the trimmed DSN name plus ".dftk", for example
                // "Sales.dftk". For a new connection _filePath is used as a folder and the name is
                // appended with no separator, so it must already end with one; for an existing
                // connection _filePath is the file itself, set by SetFedDmsConnection.
                string serverFileName = DName.Trim() + ".dftk";
                if (_isNewConnection) {
                    _fileOverridePath = _filePath.Trim() + serverFileName;
				} else {
                    _fileOverridePath = _filePath.Trim();
				}

                FedServerAdmin admin = new FedServerAdmin();
                admin.Server = DServer;
                admin.Port = DPort;
                admin.Description = DDescription;
                admin.Description = DDescription;
                admin.Server = DServer;
                admin.Port = DPort;

                admin.NotifyChange += OnDataHubNotify;

                FendeVel.Platform.FedServer.Credentials creds = new FendeVel.Platform.FedServer.Credentials();
                creds.UserID = DUserName;
                creds.Password = DPassword;

                StringBuilder tmp = new StringBuilder(admin.GetConnectionAttr().ToString());
                if (DUserName != null && DPassword != null && DUserName.Length > 0 && DPassword.Length > 0) {
                    StringBuilder credString = new StringBuilder();
                    credString.Append("UID=");
                    credString.Append(DUserName);
                    credString.Append(";");
                    credString.Append("PWD=");
                    credString.Append(DPassword);
                    credString.Append(";");
                    tmp.Append(credString);

                    ConfigProperty props = new FedServerConnect.FedSvrConfigProperty("test", tmp.ToString());
                    props.Remove("DFXTYPE");
                    string propsValue = props.Value;
                }

                string connInfo = admin.GetConnectionAttr().ToString();
                string savedConInfo = DConnectionString;

                // Add the DSN to the UDM Manager
                bool rc = svcDatabase.CreateRegisteredHubDSN(DataSourceTypes.DFTK, DName.Trim(), DDescription, DConnectionString.Trim(), DDomain, _fileOverridePath, _dExpandFedDsn);

                // File mode saves a connection string of DConnectionString plus UID, PWD and
                // DFXTYPE=TKTS locally, writes the same string to "<name>.tcfg" under _tempPath,
                // uploads that file to the management server and then deletes the local copy.
                if (bCredFile) {
                    DSaveCredentials = true;
                    string savedConnection = DConnectionString + "UID=" + DUserName + ";PWD=" + DPassword + ";DFXTYPE=TKTS;";
                    rc = svcDatabase.SaveConnection(savedConnection, SavedConnectionTypes.ConnectionString, DataSourceTypes.DFTK, DName);
                    string confgFileName = DName.Trim() + ".tcfg";
                    string configFullPath = _tempPath + confgFileName;
                    svcDatabase.SaveDmsSavedCredentialsConnection(savedConnection, configFullPath, DName);

                    _DmsServerSvc.UploadSaveCredentialsToDMS(_DmsServer, configFullPath, confgFileName);
                    CleanupLocalFile(configFullPath);
                }

                // None and Domain modes delete any "<name>.tcfg" on the server so that no stored
                // credentials remain; Maintain mode, which SetFedDmsConnection selects, neither
                // uploads nor deletes that file.
                if (bCredNone || bCredDomain) {
                    String confgFileName = DName.Trim() + ".tcfg";
                    _DmsServerSvc.DeleteSaveCredentialOnDMS(_DmsServer, confgFileName);
                }
				//If its not a new connection, the upload replaces the old one.
                _DmsServerSvc.UploadConnectionToDMS(_DmsServer, _DmsConnectionEntity, _fileOverridePath, serverFileName);
                // The local .dftk file written for registration is removed once it has been
                // uploaded.
                CleanupLocalFile(_fileOverridePath);
            } catch (Exception ex) {
                // Any failure along the way is shown to the user, and false is returned so
                // ExecuteOK passes false to Close.
                System.Windows.MessageBox.Show(ex.Message, Resources.DataHubConnectionPresenterErrorFedConnection, MessageBoxButton.OK, MessageBoxImage.Error);
                logger.Debug("exception submitting dsn for DMS : " + ex.Message);
                return false;
            }
            // True is returned whenever no exception was thrown; the rc results of registering and
            // saving do not change it.
            return true;
        }
           
        /// <summary>
        /// Submit the generated connection string to UDM
        /// </summary>
        /// <returns>True if the connection string was successfully egistered</returns>
        /// <remarks><para>This function registers the connection string with the UDM Manager service.</para></remarks>
        protected override bool SubmitDsn() {
			// Reset on every submit so that a later call can't fire a rename event left over from
			// an earlier one.
			isRenameEvent = false;
			
			try {
				if (!_isNewConnection) {
					// For an edit, the cache entry under the original name is cleared before
					// testing, because a successful test re-caches the connection under DName.
					ClearCachedConnection(_dOriginalName);
				}

				string strippedConnectString = null;
				// Runs in OK mode: results are not shown in a message box, a successful test
				// updates the cache, and the connected string returned by the service is kept for
				// saving credentials.
				if (TestConnection(true, GetTestString(), out strippedConnectString) == false) {
					return false;
				}

				if (!_isNewConnection) {
					// A rename unregisters the old name and, when credentials were saved, removes
					// the saved connection under that old name as well.
					if (DName != _dOriginalName) {
						isRenameEvent = true;
						svcDatabase.DeleteRegisteredDSN("DFTK", _dOriginalName);
						if (DSaveCredentials) {
						DeleteCredentialsSavedConnection(_dOriginalName);
						}
					}
					// Leaving File mode removes saved credentials under the original name; setting
					// DSaveCredentials to false also clears the user name and password fields.
					if (!bCredFile) {
                        DeleteCredentialsSavedConnection(_dOriginalName);
						DSaveCredentials = false;
					}
				} else {
					// For a new DSN the current name becomes the original name, which the rename
					// check in later edits compares against.
					_dOriginalName = DName;
				}

				FedServerAdmin admin = new FedServerAdmin();
				admin.Server = DServer;
				admin.Port = DPort;
				admin.Description = DDescription;
				admin.Description = DDescription;
				admin.Server = DServer;
				admin.Port = DPort;

				admin.NotifyChange += OnDataHubNotify;

				FendeVel.Platform.FedServer.Credentials creds = new FendeVel.Platform.FedServer.Credentials();
				creds.UserID = DUserName;
				creds.Password = DPassword;

				StringBuilder tmp = new StringBuilder(admin.GetConnectionAttr().ToString());
				if (DUserName != null && DPassword != null && DUserName.Length > 0 && DPassword.Length > 0) {
					StringBuilder credString = new StringBuilder();
					credString.Append("UID=");
					credString.Append(DUserName);
					credString.Append(";");
					credString.Append("PWD=");
					credString.Append(DPassword);
					credString.Append(";");
					tmp.Append(credString);

					ConfigProperty props = new FedServerConnect.FedSvrConfigProperty("test", tmp.ToString());
					props.Remove("DFXTYPE");
					string propsValue = props.Value;
				}

				string connInfo = admin.GetConnectionAttr().ToString();


				connInfo = admin.GetConnectionAttr().ToString();

				// Add the DSN to the UDM Manager
				bool rc = svcDatabase.CreateRegisteredHubDSN(DataSourceTypes.DFTK, DName.Trim(), DDescription, DConnectionString.Trim(), DDomain, null, _dExpandFedDsn);

				// File mode stores the connection string returned by the successful test under the
				// new name.
				if (bCredFile) {
					DSaveCredentials = true;
					svcDatabase.SaveConnection(strippedConnectString, SavedConnectionTypes.ConnectionString, DataSourceTypes.DFTK, DName);
				}

				// Events are raised only after a successful registration, with a URI built for the
				// DSN name and the TKTS type.
				if (rc) {
					logger.Debug("Federation Server Create connection");
					DatabaseConnectionPathURIService tmpURIsvc = new DatabaseConnectionPathURIService();
					IDataURI uri = tmpURIsvc.BuildHubPathURI(DbObjectType.Unknown.ToString(), "", "", "", "", "TKTS", _dName);

					// A rename passes the old name so listeners can replace the entry; otherwise
					// the event is an add for a new DSN or an update for an edited one.
					if (isRenameEvent) {
						FireRenameFedEvent(_dOriginalName, DConnectionString, DName,
											DDomain, true, uri, DDescription,
											DatabaseConnectionDetailTypes.fedsvrdsn, DExpandFedDsn);
                    } else {
						if (_isNewConnection) {
							FireAddFedEvent(DName, DConnectionString, DDomain, true, uri, DDescription, DatabaseConnectionDetailTypes.fedsvrdsn, DExpandFedDsn);
						} else {
							FireUpdateFedEvent(DName, DConnectionString, DDomain, true, uri, DDescription, DatabaseConnectionDetailTypes.fedsvrdsn, DExpandFedDsn);
						}
					}
				}
				// The result reflects registration only; the result of saving credentials is not
				// included.
				return rc;
			} catch (Exception ex) {
				System.Windows.MessageBox.Show(ex.Message, Resources.DataHubConnectionPresenterErrorFedConnection, MessageBoxButton.OK, MessageBoxImage.Error);
				logger.Debug(ex.Message);
				return false;
			}
        }


		#region UI Stuff
		/// <summary>
		/// Fixed values: this dialog always shows the federated fields and always hides the local
		/// ones, and assignments to these properties are ignored.
		/// </summary>
		public Visibility DFederated {
			get { return Visibility.Visible; }
			set { }
		}

		public Visibility DLocalized {
			get { return Visibility.Collapsed; }
			set { }
		}

		public void CopyConnectionString() {
        }

        /// <summary>
		/// Run when the user selects OK from the dialog
		/// </summary>
		/// <remarks><para>This function checks that the required paramaters are entered. It tests ODBC Data Sources as required parameters, DSN, UID and PASSWORD.</para></remarks>
		protected override void ExecuteOK() {
            // Management-server connections use the lighter IsDmsOk check and upload through
            // SubmitDmsDsn; all others use IsOK(false) and SubmitDsn. Close receives the submit
            // result.
            if (_isDmsServerConnection) {
                if (IsDmsOk()) {
				    //Submit to Unity
				    Close(SubmitDmsDsn());
                }
            } else {
			    if (IsOK(false)) {
				    //Submit to Unity
				    Close(SubmitDsn());
                }
			}
		}

        /// <summary>
        /// Checks only name, server and port; there is no uniqueness or credential check on this
        /// path, and a failure shows the incomplete-information error.
        /// </summary>
        private bool IsDmsOk() {
            if (DName != null) {
				DName = DName.Trim();
			}

			// Is something missing?
			if (DName.Length > 0 && DServer.Length > 0 && DPort > 0) {
                return true;
			} else {
                System.Windows.MessageBoxResult msgResult = System.Windows.MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationError,Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle,MessageBoxButton.OK,MessageBoxImage.Error);
            }
            return false;
        }

		/// <summary>
		/// Checks first that the name is unique among registered DSNs, for new names and renames,
		/// and returns false at once with its own message when it is not. It then checks required
		/// fields by mode. File needs both user name and password, Domain needs a domain, and None
		/// or Maintain need nothing more. For example, File mode with user "a" and an empty
		/// password fails, and the message depends on isTest.
		/// </summary>
		protected override bool IsOK(bool isTest) {
			bool bOK = true;

			// datahub projectdsn name must be unique
			if (DName != null) {
				DName = DName.Trim();
			}
			if (DName != null && DName.Length > 0) {
				// Check for it's existence ... NEW REGISTER ONLY
				if (_isNewConnection) {
					// See if the DSN we're using exists as a defined DSN...
					string resolvedConnectString = svcDatabase.GetResolvedConnectString(DName, DataSourceTypes.DFTK);
					// A non-empty resolved connect string means the name is already registered.
					if (resolvedConnectString != null && resolvedConnectString.Length > 0) {
						// DSN exists already
						System.Windows.MessageBox.Show(Resources.DataHubConnectionPresenterDsnAlreadyExists,Resources.DataHubConnectionPresenterDsnAlreadyExistsTitle,MessageBoxButton.OK,MessageBoxImage.Error);
						return false;
					}
				} else {
					// An edit that keeps its name skips the check, so the DSN doesn't collide with
					// its own registration.
					if (DName != _dOriginalName) {
						string resolvedConnectString = svcDatabase.GetResolvedConnectString(DName, DataSourceTypes.DFTK);
						if (resolvedConnectString != null && resolvedConnectString.Length > 0) {
							// DSN exists already
							System.Windows.MessageBox.Show(Resources.DataHubConnectionPresenterDsnAlreadyExists, Resources.DataHubConnectionPresenterDsnAlreadyExistsTitle,MessageBoxButton.OK,MessageBoxImage.Error);
							return false;
						}
					}
				}
			}

			// Is something missing?
			if (DName != null && DName.Length > 0 && DServer.Length > 0 && DPort > 0) {
                // File mode is the only mode that requires both credential fields to be non-empty.
                if (bCredFile) {
                    if (DUserName.Length <= 0 || DPassword.Length <= 0) {
                        bOK = false;
                    } else {
                        return true;
                    }
                }
                else if (bCredDomain) {
                    if (DDomain.Length > 0) {
                        return true;
                    }
                    else {
                        bOK = false;
                    }
                }
                else {
                    //bCredNone or bCredMaintain
                    return true;
                }
			} else {
				bOK = false;
			}

			//Special Dialog handling for add dsn tests
			if (bOK == false) {
				// Tests and OK show different incomplete-information messages; uniqueness failures
				// returned earlier and never reach here.
				if (isTest == true) {
					System.Windows.MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationTestError,Resources.DataHubConnectionPresenterIncompleteInformationTestErrorTitle,MessageBoxButton.OK,MessageBoxImage.Error);
				} else {		
				System.Windows.MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationError,Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle,MessageBoxButton.OK,MessageBoxImage.Error);
				}
			}
			return bOK;
		}

        /// <summary>
        /// IsOK(true) runs first, so an incomplete form shows the test-flavoured message and no
        /// connection is tried.
        /// </summary>
        public override bool TestConnection(bool bOkSelected, string fullStringIgnore, out string connectedConnectString) {
            connectedConnectString = null;
            if (IsOK(true) == false)
                return false;

            try {
                bool retVal = false;
                StringBuilder tmp = new StringBuilder(DConnectionString);
                //Add credentials
                if (DUserName.Length > 0 && DPassword.Length > 0) {
                    StringBuilder credString = new StringBuilder();
                    credString.Append("UID=");
                    credString.Append(DUserName);
                    credString.Append(";");
                    credString.Append("PWD=");
                    credString.Append(DPassword);
                    credString.Append(";");
                    tmp.Append(credString);
                }
                
                //Make sure we enable prompts if the model is set to bCreNone, 
                //workaround for discrepancy between select check box and enum
                //in Datahub, did not want to spend cycles check all connection view models
                if (bCredFile) {
                    retVal = svcDatabase.TestConnect(GetTestString(), false, false, out connectedConnectString);
                }
                else {
                    retVal = svcDatabase.TestConnect(GetTestString(), _promptWhenTestConnection, false, out connectedConnectString);
                }

                // From the Test button the result is shown in a message box and returned, and the
                // cache is not touched.
                if (bOkSelected == false) {
                    if (retVal) {
                        MessageBox.Show(Resources.TestConnectionSuccessful,Resources.TestConnectionTitle);
                    }
                    else {
                        MessageBox.Show(Resources.TestConnectionFailed,Resources.TestConnectionFailed,MessageBoxButton.OK,MessageBoxImage.Error);
                    }
                    return retVal;
                }

                // From OK, a successful test caches the connected string under the current DSN
                // name.
                if (retVal == true) {
                    svcDatabase.UpdateCache(DName, DataSourceTypes.DFTK, connectedConnectString);
                }

                return retVal;
            }
            catch (FendeVel.Unity.DataAccess.DFDataAccessException ex) {
                if (bOkSelected == true) {
                    return SaveConnectionWithoutValidConnectString(ex.Message);
                }
                else {
                    MessageBox.Show(ex.Message,Resources.TestConnectionFailed,MessageBoxButton.OK,MessageBoxImage.Error);
                    return false;
                }
            }
            catch (Exception ex2) {
                if (bOkSelected == true) {
                    return SaveConnectionWithoutValidConnectString(ex2.Message);
                }
                else {
                    MessageBox.Show(ex2.Message,Resources.TestConnectionFailed,MessageBoxButton.OK,MessageBoxImage.Error);
                    return false;
                }
            }
        }


        /// <summary>
        /// Appends DFXTYPE=TKTS and, when a domain is set, a DFXDOMAIN attribute to the base
        /// string, then parses the result so credentials can be added as properties. UID and PWD
        /// are added only when both are non-empty; for example user "u" with an empty password adds
        /// neither.
        /// </summary>
        public override string GetTestString() {
            //Build an attr string with credentials
            StringBuilder tmp = new StringBuilder(DConnectionString);
            tmp.Append("DFXTYPE=TKTS;");

            if (DDomain != null && DDomain.Length > 0) {
                tmp.Append(";DFXDOMAIN=" + DDomain + ";");
            }

            ConfigProperty props = new FedServerConnect.FedSvrConfigProperty();
            props.Value = tmp.ToString();
            if (DUserName.Length > 0 && DPassword.Length > 0) {
                if (string.IsNullOrEmpty(DUserName) == false) { props.Add("UID", DUserName); }
                if (string.IsNullOrEmpty(DPassword) == false) { props.Add("PWD", DPassword, true); }
            }

            return props.ToPropertyString();
        }

		/// <summary>
		/// Runs the test in Test-button mode, so the outcome is reported to the user and the cache
		/// is left alone.
		/// </summary>
		protected void TestButton_Selected(object sender, EventArgs e) {
            string outString = null;
            TestConnection(false, GetTestString(), out outString);
		}

        /// <summary>
        /// The event source carries one of the four strings exposed by the CREDENTIALS* properties.
        /// Each branch sets exactly one flag and clears the fields the mode doesn't use: Domain
        /// clears user and password, File clears the domain, and None and Maintain clear all three.
        /// An unrecognised source leaves the flags unchanged but still recomputes prompting and
        /// raises notifications.
        /// </summary>
        public void CredentialsLookupType_Selected(object sender, RoutedEventArgs e) {
            
            string radiobutton = (e.Source) as string;
            if (radiobutton == "CREDENTIALSDOMAIN") {
                bCredDomain = true;
                bCredFile = false;
                bCredNone = false;
                bCredMaintain = false;

                DUserName = "";
                DPassword = "";
                _view.SetPassword(DPassword);
            }
            else if ( radiobutton == "CREDENTIALSFILE") {
                bCredFile = true;
                bCredDomain = false;
                bCredNone = false;
                bCredMaintain = false;
                DDomain = "";
            }   
            else if ( radiobutton == "CREDENTIALSNONE") {
                bCredFile = false;
                bCredDomain = false;
                bCredNone = true;
                bCredMaintain = false;
                DUserName = "";
                DPassword = "";
                _view.SetPassword(DPassword);
                DDomain = "";
            }   
            else if (radiobutton == "CREDENTIALSMAINTAIN") {
                bCredFile = false;
                bCredDomain = false;
                bCredNone = false;
                bCredMaintain = true;
                DUserName = "";
                DPassword = "";
                _view.SetPassword(DPassword);
                DDomain = "";
            }
            
            // Prompting during tests is on only when no credentials are supplied.
            _promptWhenTestConnection = bCredNone;

            OnPropertyChanged("bCredNone");
            OnPropertyChanged("bCredDomain");
            OnPropertyChanged("bCredMaintain");
            OnPropertyChanged("bCredFile");
        }
        #endregion

        public bool ValidateConnectionOnOK {
			get { return _bValidateConnectionOnOK; }
			set { _bValidateConnectionOnOK = value; }
		}

        /// <summary>
        /// These four strings must match the literals compared in CredentialsLookupType_Selected;
        /// changing one requires changing the other.
        /// </summary>
        public string CREDENTIALSMAINTAIN {
			get { return "CREDENTIALSMAINTAIN"; }
		}
		
        public string CREDENTIALSFILE {
			get { return "CREDENTIALSFILE"; }
		}
		
        public string CREDENTIALSDOMAIN {
			get { return "CREDENTIALSDOMAIN"; }
		}
		
        public string CREDENTIALSNONE {
			get { return "CREDENTIALSNONE"; }
		}
        
        private bool _bCredNone = false;
        /// <summary>
        /// This setter doesn't clear the other flags, so callers set all four, as the SetCred*
        /// methods do. It also keeps _promptWhenTestConnection equal to the new value.
        /// </summary>
        public bool bCredNone {
            get {
                return _bCredNone;
            }
            set {
                _bCredNone = value;
                OnPropertyChanged("bCredNone");
                //Flag Model for if prompts should operate
                _promptWhenTestConnection = _bCredNone;
            }
        }

        private bool _bCredMaintain = false;
        public bool bCredMaintain {
            get {
                return _bCredMaintain;
            }
            set {
                _bCredMaintain = value;
                OnPropertyChanged("bCredMaintain");
            }
        }

        private bool _bCredFile = false;
        public bool bCredFile {
            get {
                return _bCredFile;
            }
            set
            {
                _bCredFile = value;
                OnPropertyChanged("bCredFile");
            }
        }

        private bool _bCredDomain = false;
        public bool bCredDomain {
            get {
                return _bCredDomain;
            }
            set {
                _bCredDomain = value;
                OnPropertyChanged("bCredDomain");
            }
        }

        /// <summary>
        /// Each SetCred* method assigns all four flags with the chosen one last. Because
        /// bCredNone's setter updates prompting, SetCredNone turns prompting on and the other three
        /// turn it off.
        /// </summary>
        protected void SetCredDomain() {
            bCredMaintain = false;
            bCredFile = false;
            bCredNone = false;
            bCredDomain = true;
            OnPropertyChanged("bCredMaintain");
            OnPropertyChanged("bCredFile");
            OnPropertyChanged("bCredNone");
            OnPropertyChanged("bCredDomain");
		}
		
        protected void SetCredNone() {
            bCredMaintain = false;
            bCredFile = false;
            bCredDomain = false;
            bCredNone = true;
            OnPropertyChanged("bCredMaintain");
            OnPropertyChanged("bCredFile");
            OnPropertyChanged("bCredDomain");
            OnPropertyChanged("bCredNone");
		}

        protected void SetCredMaintain() {
            bCredDomain = false;
            bCredNone = false;
            bCredFile = false;
            bCredMaintain = true;
            OnPropertyChanged("bCredNone");
            OnPropertyChanged("bCredDomain");
            OnPropertyChanged("bCredFile");
            OnPropertyChanged("bCredMaintain");
		}

        protected void SetCredFile() {
            bCredMaintain = false;
            bCredDomain = false;
            bCredNone = false;
            bCredFile = true;
            OnPropertyChanged("bCredMaintain");
            OnPropertyChanged("bCredNone");
            OnPropertyChanged("bCredDomain");
            OnPropertyChanged("bCredFile");
		}

        //DMS and FileBrowse Entry Point
        public override bool SetFedDmsConnection(string name, string fileName, string description, string connInfo, string domain, IISEntity server, IDMSConnectionEntity entity, IManagementServersService service, bool expandFedDsn) {
            // An opened management-server DSN is always treated as an existing connection, and
            // fileName serves both as the upload path and as _filePath, which SubmitDmsDsn's
            // existing-connection branch reuses as the file.
            _isNewConnection = false;
            _isDmsServerConnection = true;
            _fileOverridePath = fileName;
            _DmsServer = server;
            _DmsConnectionEntity = entity;
            _DmsServerSvc = service;
            _filePath = fileName;

            //Workaround for no RemoteWebService Credenitals
            _federatedView.SetDMSConnection(true);
            // Maintain mode is selected, so SubmitDmsDsn leaves any stored credential file on the
            // server alone unless the user picks another mode.
            SetCredMaintain();
            SetViewEnablement();
            // The remaining fields are loaded by the shared path, and its result is returned,
            // including false for empty connection info.
            return SetFedConnection(name, fileName, true, description, connInfo, domain, expandFedDsn);
        }

		public override bool SetFedConnection(string dsName, string filename, bool isFileOverride, string description, string connInfo, string domain, bool expandFedDsn) {
			// Empty connection info is rejected with a message before any field is changed.
			if (connInfo == null || connInfo.Length == 0) {
				System.Windows.MessageBox.Show(Resources.DSNInvalid, Resources.DSNInvalidTitle, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
			string originalCredWithTypes = null;
			DName = dsName;
			_dOriginalName = dsName;
            DDomain = domain;
            DExpandFedDsn = expandFedDsn;

			// A non-empty domain selects Domain mode, and saved credentials are not looked up in
			// that case.
			if (DDomain != null && DDomain.Length > 0) {
                bCredNone = false;
                bCredFile = false;
                bCredDomain = true;
			} else {
				svcDatabase.GetSavedConnection(dsName, DataSourceTypes.DFTK, SavedConnectionTypes.ConnectionString, out originalCredWithTypes);
				if (originalCredWithTypes != null && originalCredWithTypes.Length > 0) {
                    _dConnectWithCredentialsString = originalCredWithTypes;  //Set this for test string when user modifies connection parameters
                    ConfigProperty props = new FedServerConnect.FedSvrConfigProperty("test", originalCredWithTypes);
                    // The saved string gets a DRIVER=REMTS prefix when it has no DRIVER, for
                    // example "UID=u;PWD=p;" becomes "DRIVER=REMTS;UID=u;PWD=p;", before user name
                    // and password are read from it.
                    if (props.Get("DRIVER") == null) {
                        originalCredWithTypes = "DRIVER=REMTS;" + originalCredWithTypes;
                    }
				    props.Remove("UID");
				    props.Remove("PWD");
				    props.Remove("DFXTYPE");
				    props.Remove("test");
				    string tmptest = props.Value;
                    
					DUserName = svcDatabase.GetConnectStringElement(originalCredWithTypes, "UID");
					string strPassword = svcDatabase.GetConnectStringElement(originalCredWithTypes, "PWD");
					DPassword = strPassword;		
                    // The password is pushed into the view explicitly through SetPassword.
                    _federatedView.SetPassword(DPassword);
					DSaveCredentials = true;
					// Records that credentials were saved, which decides later deletions in
					// DeleteOriginalDSN and the domain override below.
					_dOriginalSaveCredentials = true;
                    bCredNone = false;
                    bCredDomain = false;
                    bCredFile = true;
				} else {
					// Cleared here; it is rebuilt when the server, port or compression assignments
					// below run BuildConnectString.
					DConnectionString = null;
				}
			}
			DDescription = description;
			// Both entry points load existing DSNs, so submission always takes the edit paths
			// after this call.
			_isNewConnection = false;

			// Extract the server & port info from the initializer string
			// Deconstruct the Connection Key/Value Pairs
			if (connInfo != null && connInfo.Length > 0) {
				// populate the input fields with the connection info
				// These should ALWAYS match the DLG descriptiions for these values
				// pull off the server name & port
            DServer = svcDatabase.GetConnectStringElement(connInfo, "Server");
			string port = svcDatabase.GetConnectStringElement(connInfo, "Port");
            // The stored number indexes CompressionList directly, for example 1 selects
            // CompressFast; text that is not a number, or a value outside 0 to 3, throws.
            string compression = svcDatabase.GetConnectStringElement(connInfo, "Compress");
            if (compression.Length != 0) {
                int index = System.Convert.ToInt16(compression);
                SelectedCompressType = CompressionList[index];
            }
					
				// An empty port leaves the current value, which is the default port when the
				// presenter is new.
				if (port.Length > 0) {
					DPort = Convert.ToInt32(port);
				}

				if (bCredDomain && _dOriginalSaveCredentials) { //OVERRIDE and ERROR
					logger.Error("There are saved credentials and a domain set for this dsn, resetting domain value");
					DDomain = "";
				}


			} // end if initializer has stuff to crack

			// Set the correct title
			Title = Resources.DataHubConnectionPresenterServerConnection;
			// The URI for the DSN as loaded is kept in _originalURI, and the helper service is
			// released straight after.
			_svcUri = new DatabaseConnectionPathURIService();
            _originalURI = _svcUri.BuildHubPathURI(DbObjectType.Unknown.ToString(), "", "", "", "", "TKTS", dsName);
			_svcUri = null;
			return true;
		}

		/// <summary>
		/// The Copy command is unregistered before Commands is set to null, because the unregister
		/// call goes through Commands; reversing the order would throw.
		/// </summary>
		public virtual void Dispose() {
			_federatedView.TestButtonSelected -= new EventHandler(TestButton_Selected);
            _federatedView.CredentialsLookupTypeSelected -= new RoutedEventHandler(CredentialsLookupType_Selected);
            Commands.Copy.UnregisterCommand(cmdCopy);
            cmdCopy = null;
            Commands = null;
			eventAggregator = null;
			_svcUri = null;
			_originalURI = null;
			_federatedView = null;
			InfoContent = null;
		}
	}
}
