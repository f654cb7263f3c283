/*
 * Edits one server definition in a dialog. The presenter copies the definition's name,
 * description, server, port, domain and token flag into bindable properties. The user can test a
 * connection with the values currently entered, and the values go back into the definition only
 * when OK passes validation. The connection test resolves a job service from the container and
 * tries an unsecured connection first. If that throws, it falls back to platform credentials and,
 * when needed, an authentication dialog, then shows the resulting text in a message box.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using FendeVel.Framework.Logging;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.AuthenticationDialog;
using FendeVel.Unity.DotNetBaseCpp;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Views.ConfigDialog
{
    /// <summary>
    /// PropertyChanged is declared but never raised in this class, so the view sees only the
    /// property values present when it is bound.
    /// </summary>
    public class ConfigDialogPresenter : AbstractDialogPresenter, INotifyPropertyChanged
    {
        // For Logging
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private IUnityContainer _container;
        private IIconService _iconSvc;
        private DMSDefinition _configPM;
        private IMessageBoxService _msgSvc;
        private IManagementServersService _serverSvc;

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Properties / Fields

        public string Name { get; set; }

        public string Description { get; set; }

        public string Server { get; set; }

        public int Port { get; set; }

        public string Domain { get; set; }

        public bool RequiresGARRETRAToken { get; set; }
        #endregion

        public FendeVel.Framework.Commands.VisualCommand TestConnectionCmd { get; private set; }

        public ConfigDialogPresenter(IISEntity serverPM, IManagementServersService serverSvc, IConfigDialogView view, IMessageBoxService msgSvc, IIconService iconSvc, IUnityContainer container)
            : base(container)
        {
            _container = container;
            _iconSvc = iconSvc;
            _msgSvc = msgSvc;
            // The as-cast yields null for any entity that is not a DMSDefinition, and
            // LoadProperties would then throw a NullReferenceException. Callers must therefore
            // pass a DMSDefinition.
            _configPM = serverPM as DMSDefinition;
            _serverSvc = serverSvc;

            // Runs before view.Model is set because these auto-properties raise no change
            // notification, so values loaded after binding would not appear.
            LoadProperties();
            // Binds the test button to ExecuteTestConnection, with its label and tooltip taken
            // from resources.
            TestConnectionCmd = new FendeVel.Framework.Commands.VisualCommand(ExecuteTestConnection, Resources.CommandsTestConnection, null, Resources.CommandsTestConnectionTooltip);
            TestConnectionCmd.IsEnabled = true; //Always true for now, edit dialog creates its own now...

            view.Model = this;
            Content = view;

            // Required to be overwritten. The defaults are for some server config dialog.
            HelpBook = HelpBooks.Management_Server_Help;
            HelpFile = @"dis_ui_svr_def.html";
        }

        /// <summary>
        /// Tests the values typed into the dialog, not the saved definition. A message appears only
        /// when some text was produced and the authentication dialog was not cancelled.
        /// </summary>
        private void ExecuteTestConnection()
        {
            // Double check server (needed for null because GetDatamanagementServer([Server])!
            if (Server == null || Server.Trim().Length == 0)
            {
                // A blank or whitespace-only server stops the test with a message. The port is not
                // checked here.
                _container.Resolve<IMessageBoxService>().Show(AsWindow(), Resources.ConfigDialogPresenterServerAndPortRequired);
                return;
            }
            // Try first with no authentication
            string connectResult = null;
            bool success = false;
            bool cancelled = false;
            // Each test resolves its own job service, initialized from the current Server and
            // Port, and disposes it at the end of the method.
            IDataMgmtServerJobService server = _container.Resolve<IDataMgmtServerJobService>();
            server.Initialize(Server, Port);
            try
            {
                // If UnsecureConnect returns false without throwing, no result is set and no
                // message is shown.
                if (server.UnsecureConnect())
                {
                    IServerVersionInfo version = server.GetServerVersion();
                    // Servers with major version 9 or later report their connection details. For
                    // example, a version 8 server yields the DMSVersionError text filled with its
                    // formatted product version.
                    if (version.Major >= 9)
                    {
                        connectResult = server.ConnectionDetails();
                    }
                    else
                    {
                        connectResult = string.Format(Resources.DMSVersionError, server.GetServerVersion().FormattedProductVersion);
                    }
                    success = true;
                }
            }
            catch (Exception)
            {
                // Any exception from the unsecured attempt lands here and starts the authenticated
                // path. That includes exceptions from GetServerVersion or ConnectionDetails.
                string defaultDomain = null;
                string userName = null;
                string password = null;

                //Last setting...
                bool garretraOption = (!string.IsNullOrEmpty(Domain)) || RequiresGARRETRAToken;

                // garretraOption is true when a domain was typed or the token flag is set. For
                // example, an empty domain with the flag off skips straight to the authentication
                // dialog below.
                if (garretraOption)
                {
                    //We are defaulting this if user put anything in domain or garretra token is on...
                    success = RequiresGARRETRAToken;
                    // Fills defaultDomain, userName and password for the given token flag and
                    // domain.
                    PlatformIdentity.GetCredentials(RequiresGARRETRAToken, Domain, out defaultDomain, out userName, out password);
                    // Try to connect in case we're in the same domain or on the same machine
                    if (string.IsNullOrEmpty(password))
                    {
                        // Connect runs only when no password came back. A non-empty password
                        // afterwards becomes the displayed text, with success left as preset. An
                        // empty one is reported like the unsecured path and sets success to true.
                        server.Connect(RequiresGARRETRAToken, Domain, defaultDomain, userName, out password);
                        if (!string.IsNullOrEmpty(password))
                        {
                            connectResult = password;
                        }
                        else
                        {
                            IServerVersionInfo version = server.GetServerVersion();
                            if (version.Major >= 9)
                            {
                                connectResult = server.ConnectionDetails();
                            }
                            else
                            {
                                connectResult = string.Format(Resources.DMSVersionError, server.GetServerVersion().FormattedProductVersion);
                            }
                            success = true;
                        }
                    }
                    else
                    {
                        // A non-empty value from GetCredentials becomes the displayed text, and
                        // Connect is not attempted.
                        connectResult = password;
                    }
                }
                // The dialog opens when neither domain nor token applies, or when success is still
                // false. With the token flag on, success was preset to true, so the dialog is
                // skipped even if Connect handed back text.
                if (!garretraOption || !success)
                {
                    IAuthenticationDialogPresenter authDialog = _container.Resolve<IAuthenticationDialogPresenter>();
                    // The dialog is given this job service, so ConnectionDetails is read from the
                    // same instance after it closes.
                    authDialog.AuthenticationService = server;
                    if (authDialog.Show())
                    {
                        connectResult = server.ConnectionDetails();
                    }
                    else
                    {
                        // Cancelling suppresses the message box, even if connectResult was set
                        // earlier.
                        cancelled = true;
                    }
                }
            }
            // If connected, show the connection details
            if (connectResult != null && !cancelled)
            {
                _container.Resolve<IMessageBoxService>().Show(AsWindow(), connectResult, Resources.ConfigDialogPresenterTestConnection);
            }
            server.Dispose();
        }

        #region INTERNAL LOGIC

        /// <summary>
        /// Extract the base properties from the given server to show on the dialog.
        /// </summary>
        private void LoadProperties()
        {
            // Copies the definition into the dialog's working properties. Edits stay here until
            // SaveProperties runs.
            Name = _configPM.Name;
            Description = _configPM.Description;
            Server = _configPM.Server;
            Port = _configPM.Port;
            Domain = _configPM.Domain;
            RequiresGARRETRAToken = _configPM.RequiresGARRETRAToken;
        }

        /// <summary>
        /// Extract the properties to their respective servers.
        /// </summary>
        private void SaveProperties()
        {
            // Only ExecuteOK calls this, and only after ValidateDialog passes, so a rejected entry
            // leaves the definition as loaded.
            _configPM.Name = Name;
            _configPM.Description = Description;
            _configPM.Server = Server;
            _configPM.Port = Port;
            _configPM.Domain = Domain;
            _configPM.RequiresGARRETRAToken = RequiresGARRETRAToken;
        }

        protected override void ExecuteOK()
        {
            // When validation fails, the base OK handling is skipped. The checks read the working
            // properties before they are saved.
            if (ValidateDialog())
            {
                SaveProperties();
                base.ExecuteOK();
            }
        }
        #endregion

        #region VALIDATION

        /// <summary>
        /// Method for validating that what the user has entered is allowable input.  Pop-ups will
        /// be displayed for any invalid entries.
        /// </summary>
        /// <returns>true if everything is valid; false otherwise</returns>
        private bool ValidateDialog()
        {
            //Check for valid name if it has a blank value or is a duplicate...
            if (!_serverSvc.IsNameUnique(_configPM, Name))
            {
                // Uniqueness is checked before blankness. A blank name that the service reports as
                // not unique therefore shows the duplicate message instead of the invalid-name
                // one.
                _msgSvc.Show(AsWindow(), Resources.ConfigDialogPresenterNameDupError, Resources.ConfigDialogPresenterErrorLabel, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            else if (string.IsNullOrEmpty(Name) || Name.Trim().Length == 0)
            {
                // Null, empty and whitespace-only names all fail here. For example, "  " trims to
                // length 0.
                _msgSvc.Show(AsWindow(), Resources.ConfigDialogPresenterNameInvalidError, Resources.ConfigDialogPresenterErrorLabel, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            // Server must be non-blank. Port, Domain and the token flag are not validated.
            if (Server == null || Server.Trim().Length == 0)
            {
                _msgSvc.Show(AsWindow(), Resources.ConfigDialogPresenterServerRequired, Resources.ConfigDialogPresenterErrorLabel, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        #endregion
    }
}
