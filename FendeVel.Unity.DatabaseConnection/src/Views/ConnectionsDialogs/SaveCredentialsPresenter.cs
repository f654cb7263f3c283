/*
 * A dialog presenter for an ODBC saved credential. It collects a name, a user and a password,
 * writes them as a .cfg file in the temp folder, and uploads that file to a server through the
 * management servers service. SetConnection must run before OK is pressed. It supplies the service
 * and server used by the save, and it decides whether the entry is new or replaces an existing
 * entity. On OK, IsOK trims and checks the fields. SubmitSavedCredential then saves, replaces,
 * uploads and cleans up, and its result is passed to Close.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Windows;
using System.IO;
using FendeVel.Framework;
using FendeVel.Framework.Views;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Views.Help;
using FendeVel.Framework.Logging;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.Connections;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services.ManagementServers;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.DatabaseConnection.Properties;

// The file imports both FendeVel.Framework and FendeVel.Unity.Common namespaces that hold a AbstractDialogPresenter; it means the studio's (which derives from the framework's).
using AbstractDialogPresenter = FendeVel.Unity.Common.Views.AbstractDialog.AbstractDialogPresenter;
namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    public class SaveCredentialsPresenter : AbstractDialogPresenter, ISaveCredentialsPresenter
    {
        #region Class variables
        /// <summary>
        /// The logger is named after this class's namespace, not after the class itself.
        /// </summary>
        protected ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        protected ISaveCredentialsView _view;
        IDatabaseConnectionService _svcDatabase;
        DataSourceTypes _dacType;
        IDMSEntity _entity;
        string _filePath;
        bool _isNewSavedCredential;

        #endregion
        #region Constructor
        /// <summary>
        /// Setting the view's Model makes this presenter its DataContext, so the view's bindings
        /// read and write DName, DUserName and DPassword directly. _filePath starts as the temp
        /// folder, and FileName appends to it.
        /// </summary>
        public SaveCredentialsPresenter(IUnityContainer container, ISaveCredentialsView svView,  IDatabaseConnectionService svcDatabase)
            : base(container)
        {
            this._view = svView;
            this._view.Model = this;
            this._svcDatabase = svcDatabase;
            Content = _view;
            Title = Properties.Resources.OdbCredentialsText;
            Width = 500;
            Height = 250;
            HelpBook = (HelpBooks)4;
            HelpFile = "dis_ui_man_odbc.html";
            _filePath = Path.GetTempPath();
        }

        #endregion

        IManagementServersService _managementServerSvc;
        IISEntity _serverPM;
        /// <summary>
        /// A null entity marks a new credential: the name is editable and nothing is deleted on
        /// save. Otherwise the name is locked to the entity's name, and the entity is kept so
        /// SubmitSavedCredential can delete it once the new file is written. The service and server
        /// stored here are used by SubmitSavedCredential without any check.
        /// </summary>
        public void SetConnection(IDMSEntity entity, IISEntity serverPM, IManagementServersService managementServerSvc)
        {
            _managementServerSvc = managementServerSvc;
            _serverPM = serverPM;
            if (entity == null)
            {
                _view.SetNameReadOnly(false);
                _isNewSavedCredential = true;
            }
            else
            {
                _view.SetNameReadOnly(true);
                _isNewSavedCredential = false;
                DName = entity.Name;
                _entity = entity;
            }
        }

        /// <summary>
        /// If input is invalid, IsOK has already shown a message box and the dialog stays open.
        /// Otherwise the save outcome becomes the dialog's close result.
        /// </summary>
        protected override void ExecuteOK()
        {
            if (IsOK(false))
            {
                this.Close(SubmitSavedCredential());
            }
        }

        /// <summary>
        /// Order: write the local file, delete the old entry if that write succeeded, upload it,
        /// then delete the local copy. A failed delete is only logged and the save still runs.
        /// </summary>
        private Boolean SubmitSavedCredential()
        {
            Boolean result;
            result = false;
            try
            {
                result = this._svcDatabase.SaveDmsSavedCredentialsConnection(this.ConnStr, this.FileName, this.DName);

                // This inner try keeps a failed delete from skipping the upload and the temp-file
                // removal.
                try
                {
                    if (result && !_isNewSavedCredential)
                    {
                        _managementServerSvc.DeleteEntity(this._entity); //remove the old one for replacement
                    }
                }
                catch (Exception e)
                {
                    log.Error("Unable to delete ODBC saved credential " + this.DName + " on DMS Server " + e.Message);
                }

                // The uploaded name matches the local leaf name. For example, DName " Sales "
                // gives "Sales.cfg" here and in FileName.
                string dmsFileName = (DName.Trim()) + ".cfg";
                _managementServerSvc.UploadSaveCredentialsToDMS(_serverPM, FileName, dmsFileName);
                System.IO.File.Delete(this.FileName);
            }
            catch (Exception e)
            {
                // Any exception from the save, the upload or the temp-file delete lands here and
                // sets the result to false. Steps that ran before the failure stay done.
                log.Error("Unable to Save ODBC saved credential " + this.DName + " on DMS Server " + e.Message);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// DName is trimmed in place, so FileName and the upload name both use the trimmed value.
        /// Only the name is trimmed: a user name or password made of spaces still passes the length
        /// check.
        /// </summary>
        private Boolean IsOK(Boolean isTest)
        {
            if (this.DName != null)
            {
                this.DName = this.DName.Trim();
            }

            if (this.DName.Length > 0 && this.DUserName.Length > 0 && this.DPassword.Length >0 )
            {
                return true;
            }
            else
            {
                MessageBox.Show(Properties.Resources.DataHubConnectionPresenterIncompleteInformationError, Properties.Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
        }

        #region Properties

        string _dName;
        /// <summary>
        /// The getters here turn null into "", so IsOK and FileName can read Length and call Trim
        /// without null checks.
        /// </summary>
        public string DName
        {
            get
            {
                if (this._dName == null) return "";
                return this._dName;
            }
            set
            {
                if (this._dName != value)
                {
                    this._dName = value;
                }
            }
        }

        /// <summary>
        /// With a temp path of "C:\Temp\" and DName " Sales ", this gives "C:\Temp\Sales.cfg".
        /// Before any name is set it is just the temp folder.
        /// </summary>
        public string FileName
        {
            get
            {
                if (this._dName != null)
                    return _filePath + this.DName.Trim() + ".cfg";
                return _filePath;
            }
        }


        string _dUserName;
        public string DUserName
        {
            get
            {
                if (this._dUserName == null) return "";
                return this._dUserName;
            }
            set
            {
                if (this._dUserName != value)
                {
                    this._dUserName = value;
                }
            }
        }

        string _dPassword;
        public string DPassword
        {
            get
            {
                if (this._dPassword == null) return "";
                return this._dPassword;
            }
            // The new value is pushed back into the view's PasswordBox. When the view's
            // PasswordChanged handler sends the same value back, the inequality check stops the
            // round trip.
            set
            {
                if (this._dPassword != value)
                {
                    this._dPassword = value;

                    this._view.SetPassword(this.DPassword);
                }
            }
        }

        string _connStr;
        /// <summary>
        /// This builds "UID=&lt;user&gt;;PWD=&lt;escaped password&gt;;" and runs the password
        /// through the current data source's EscapePassword.
        /// </summary>
        public string ConnStr
        {
            get
            {
                StringBuilder connectionString = new StringBuilder();

                if (this.DUserName == null) connectionString.Append("UID=;");
                else connectionString.Append("UID=").Append(this.DUserName).Append(";");

                // The raw field is tested here. A password that was never set gives "PWD=;", while
                // one that was set, even to empty, goes through EscapePassword.
                if (this._dPassword == null) connectionString.Append("PWD=;");
                else
                {
                    DFDataSource dFDataSource = ((DFDataSource)DFDataAccess.GetDataSource());
                    connectionString.Append("PWD=").Append(dFDataSource.EscapePassword(this.DPassword)).Append(";");
                }
                
                return connectionString.ToString();
            }
            set
            {
                this._connStr = value;
            }
        }




        #endregion
    }
}
