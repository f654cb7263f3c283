/*
 * Drives the dialog for a connection that refers to an existing ODBC DSN within a domain. The user
 * picks an ODBC connection from a sorted, cached list, or gives an ODBC name on a DMS server, and
 * enters a domain. The stored connection string is just DSN=name;, and the test string adds the
 * ODBC type and the domain. The base constructor runs without a view, so this presenter wires up
 * its own view and overrides SetConnection and SetViewEnablement to use it. Validation,
 * registration and events follow the base presenter's flow, with the domain required in place of a
 * typed connection string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Reflection;

using FendeVel.Framework.Logging;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.DatabaseConnection;

using Microsoft.Win32;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;

using FendeVel.Unity.DatabaseConnection.Services;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs {
  public class DomainOdbcDsnPresenter : CustomDsnPresenter, IDomainOdbcDsnPresenter {
    #region Private Member Variables
    /// <summary>
    /// Passed to CreateRegisteredDSN as its last argument when registering.
    /// </summary>
    private String _sFileOverride;
    /// <summary>
    /// Test string built either by BuildConnectString or by the DConnection setter.
    /// </summary>
    private String _dTestOdbcConnectionString;
    private IDatabaseConnection _dConnection;
    private String _dOdbcName;
    /// <summary>
    /// Filled on first access by DConnections and kept from then on.
    /// </summary>
    private IList<IDatabaseConnection> _dConnections;
    #endregion

    #region Protected Member Variables
    /// <summary>
    /// View associated with this presenter
    /// </summary>
    protected IDomainOdbcDsnView _view;

    /// <summary>
    /// Logging write object
    /// </summary>
    protected ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="DomainOdbcDsnPresenter"/> class.
    /// </summary>
    /// <param name="container">The dependency injection container.</param>
    /// <param name="domainOdbcDsnView">The domain odbc DSN view.</param>
    /// <param name="eventAggregator">The event aggregator.</param>
    public DomainOdbcDsnPresenter(IUnityContainer container, IDomainOdbcDsnView domainOdbcDsnView, IEventAggregator eventAggregator,
      IDatabaseConnectionService svcDatabase, ICommands commands, IRegionManager mgrRegion)
      : base(container, eventAggregator, svcDatabase, commands, mgrRegion) {
      // It uses the constructor without a view, so customView stays null. That is why SetConnection and
      // SetViewEnablement are overridden here to use _view.
      _view = domainOdbcDsnView;
      this._view.Model = this;
      // This handler is removed again in Dispose.
      this._view.TestButtonSelected += new EventHandler(this.TestButton_Selected);
      this.Title = Resources.DomainOdbcConnectionText;
      this.Width = 600;
      this.Height = 280;
      this.Content = this._view;
      _promptWhenTestConnection = false;

      this.HelpBook = HelpBooks.Unimplemented;
      this.HelpFile = "dfU_ConnectDomEnODBC.html";
    }

    #endregion

    #region Public Methods
    public override void SetNewConnection() {
      base.SetNewConnection();
      // New local entries pass false, while DMS entries, new or loaded, pass true, so the view's
      // visibility follows whether the entry is on a DMS server.
      this._view.SetVisibility(false);
    }

    public override bool SetDmsConnection(string name, string fileName, string description, string connInfo, string domain, IISEntity server, IDMSConnectionEntity entity, IManagementServersService service) {
      bool returnvalue = base.SetDmsConnection(name, fileName, description, connInfo, domain, server, entity, service);
      this._view.SetVisibility(true);
      return returnvalue;
    }

    public override void SetNewDmsConnection(IISEntity server, IManagementServersService service) {
      base.SetNewDmsConnection(server, service);
      this._view.SetVisibility(true);
    }

    public override void SetViewEnablement() {
      this._view.SetNameReadOnly(true);
    }

    /// <summary>
    /// The third flag is named isDMSConnection here; when it is false the test button is set up and
    /// the view gets SetVisibility(false).
    /// </summary>
    public override bool SetConnection(string dsName, string filename, bool isDMSConnection, string description, string connInfo, string domain) {

      if (!isDMSConnection)
      {
        this.SetTestButton();
        this._view.SetVisibility(false);
      }

      if (connInfo == null || connInfo.Length == 0)
      {
        MessageBox.Show(Resources.DSNInvalid, Resources.DSNInvalidTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        return false;
      }

      DName = dsName;
      this._dOriginalName = dsName;
      DDomain = domain;
      DDescription = description;

      _isNewConnection = false;

      if (connInfo != null && connInfo.Length > 0)
      {
        if (connInfo != null && connInfo.Length > 0)
        {
          // The DSN element's value becomes DOdbcName. For a local entry the matching connection
          // is also selected, and because DDomain is already set, the DConnection setter builds
          // its test string with the new domain. No match leaves DConnection as it was.
          String dsnValue = svcDatabase.GetConnectStringElement(connInfo, "DSN");

          DOdbcName = dsnValue;

            if (!_isDmsServerConnection)
            {
              IDatabaseConnection match = this.DConnections.FirstOrDefault(conn => conn.Name == dsnValue);
              if (match != null)
              {
                DConnection = match;
              }
            }
            this._svcUri = new DatabaseConnectionPathURIService();
            this._originalURI = this._svcUri.BuildPathURI(DbObjectType.Dsn.ToString(), "", "", "", dsName, "TKTS");
          }

        
        return true;
      }

      return true;
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Builds connect strings for this OdbcDomain style
    /// </summary>
    protected override void BuildConnectString() {
      // Example: domain D1 gives DFXTYPE=ODBC;DFXDOMAIN=D1;, and an empty domain gives
      // DFXTYPE=ODBC; alone.
      StringBuilder tkSB = new StringBuilder("DFXTYPE=ODBC;");

      if (DDomain.Length > 0) {
        tkSB.Append("DFXDOMAIN=").Append(DDomain).Append(";");
      }

      this._dTestOdbcConnectionString = tkSB.ToString();
    }

    /// <summary>
    /// SUbmits the DomainOdbc Centralized dsn
    /// </summary>
    protected override bool SubmitDmsDsn()
    {
      // DMS entries are uploaded under the DsnOdbc detail type.
      return UploadFile(DatabaseConnectionDetailTypes.DsnOdbc);
    }

    /// <summary>
    /// Registers the connection
    /// </summary>
    protected override bool SubmitDsn()
    {
      //Rename
      this.isRenameEvent = false;

      // Same name, rename and cache handling as in CustomDsnPresenter.SubmitDsn.
      if (!_isNewConnection)
      {
        // editing an existing dsn... clear the cached connection first
        ClearCachedConnection(this._dOriginalName);

        //New name if name has changed
        if (DName != this._dOriginalName)
        {
          this.isRenameEvent = true;
        }
      }
      else
      {
        this._dOriginalName = DName;
      }

      ClearCachedConnection(this._dOriginalName);

      bool isSuccessful;
      string errorMessage = null;

      string testString = this.GetTestString();
      // This overload takes an extra true flag; registration happens only when the test succeeds.
      if (TestConnection(true, testString, true, out errorMessage))
      {
        try
        {
          // Registers under the ODBC data source type with the computed DSN=name; string and the
          // domain.
          isSuccessful = this.svcDatabase.CreateRegisteredDSN(
                  DataSourceTypes.ODBC, DatabaseConnectionDetailTypes.DsnOdbc, this.DName.Trim()
                , this.DDescription, this.DConnectionString, this.DDomain, this._sFileOverride);
        }
        catch (Exception exception)
        {
          MessageBox.Show(exception.Message, Resources.ErrorCreatingDsn, MessageBoxButton.OK, MessageBoxImage.Error);
          return false;
        }

        DatabaseConnectionPathURIService svcUri = new DatabaseConnectionPathURIService();
        IDataURI checkURI = svcUri.BuildPathURI(DbObjectType.Dsn.ToString(), "", "", "", this._dName, "TKTS");

        if (isSuccessful)
        {
          this.log.Debug("Domain odbc Create connection");
          if (this.isRenameEvent)
          {
            // Events here carry the domain, where the custom presenter passes an empty string.
            FireRenameEvent(_dOriginalName, this.DConnectionString, this.DName, this.DDomain, false, checkURI, this.DDescription, DatabaseConnectionDetailTypes.DsnOdbc);
          }
          else
          {
            if (this._isNewConnection)
            {
              FireAddEvent(this.DName, this.DConnectionString, this.DDomain, false, checkURI, this.DDescription, DatabaseConnectionDetailTypes.DsnOdbc);
            }
            else
            {
              FireUpdateEvent(this.DName, this.DConnectionString, this.DDomain, false, checkURI, this.DDescription, DatabaseConnectionDetailTypes.DsnOdbc);
            }
          }

          return true;
        }
        else
        {
          return false;
        }

      }
      else
      {
        return false;
      }
    }

    public override string GetTestString()
    {
      StringBuilder tkSB = new StringBuilder(this.DConnectionString);
      // DConnectionString always ends in a semicolon, so the type appends cleanly. Example:
      // DOdbcName Sales with no connection picked and domain D1 gives
      // DSN=Sales;DFXTYPE=ODBC;DFXDOMAIN=D1;.
      tkSB.Append("DFXTYPE=ODBC");
      if (this.DDomain != null && this.DDomain.Length > 0)
      {
        tkSB.Append(";DFXDOMAIN=").Append(this.DDomain).Append(";");
      }
      return tkSB.ToString();
    }
    /// <summary>
    /// Event fired when the user presses the okay button
    /// </summary>
    protected override void ExecuteOK() {
      // Overridden because the base ExecuteOK calls the base class's private IsDmsOk; this copy
      // reaches the domain-checking IsDmsOk below.
      if (this._isDmsServerConnection)
      {
        if (IsDmsOk())
        {
          this.Close(this.SubmitDmsDsn());
        }
      }
      else
      {
        if (this.IsOK(false))
        {
          this.Close(this.SubmitDsn());
        }
      }

    }

    /// <summary>
    /// Determines whether this is a DMS ok odbc connection
    /// </summary>
    private bool IsDmsOk()
    {
      if (DName != null)
      {
        DName = DName.Trim();
      }

      // Unlike the base check, the domain takes the place of the connection string.
      if (DName != null && DName.Length > 0 && DDomain != null && DDomain.Length > 0)
      {
        return true;
      }
      else
      {
        // disply the validation error message
        MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationError, Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        return false;
      }
    }

    /// <summary>
    /// Requires a trimmed name and a domain and runs the same duplicate-name check as the base. It
    /// then requires an ODBC name on a DMS server, or a selected connection otherwise. Every
    /// failing requirement other than a duplicate name falls through to the incomplete-information
    /// message at the end.
    /// </summary>
    protected override bool IsOK(bool isTest)
    {
      if (DName != null)
      {
        DName = DName.Trim();
      }

      if (DName != null && DName.Length > 0 && DDomain != null && DDomain.Length > 0)
      {
        if (_isNewConnection)
        {
          String ds = null;
          ds = svcDatabase.GetResolvedConnectString(DName, DataSourceTypes.DFODBC);

          if (ds != null && ds.Length > 0)
          {
            // display the validation error message
            MessageBox.Show(Resources.DataHubConnectionPresenterDsnAlreadyExists, Resources.DataHubConnectionPresenterDsnAlreadyExistsTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
          }
        }
        else
        {
          // editing existing Name
          if (DName != this._dOriginalName)
          {
            String ds = null;
            ds = svcDatabase.GetResolvedConnectString(DName, DataSourceTypes.DFODBC);

            if (ds != null && ds.Length > 0)
            {
              // if name has changes and the new name exists as a connect string
              // display the validation error message
              MessageBox.Show(Resources.DataHubConnectionPresenterDsnAlreadyExists, Resources.DataHubConnectionPresenterDsnAlreadyExistsTitle, MessageBoxButton.OK, MessageBoxImage.Error);
              return false;
            }
          }
        }


        if (_isDmsServerConnection)
        {
          if (DOdbcName.Length > 0)
          {
            // all fields have been filled in
            return true;
          }
        }
        else
        {
          if (DConnection != null)
          {
            // all fields have been filled in
            return true;
          }
        }
      }

      if (isTest)
      {
        // display the validation error message
          MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationTestError, Resources.DataHubConnectionPresenterIncompleteInformationTestErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
      }
      else
      {
        // display the validation error message
          MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationError, Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
      }
      return false;
    }
    #endregion

    #region Public Properties
    public override string DConnectionString
    {
      get
      {
        // Example: with no connection selected and DOdbcName Sales this gives DSN=Sales;. A
        // selected connection's name takes precedence over DOdbcName.
        if (_dConnection == null)
        {
          return "DSN=" + DOdbcName + ";";
        }
        else
        {
          return "DSN=" + _dConnection.Name + ";";
        }
      }
    }

    /// <summary>
    /// Gets and sets the DB Connection Object
    /// </summary>
    public IDatabaseConnection DConnection 
    {
      get
      {
        return _dConnection;
      }
      set
      {
        _dConnection = value;
        // The domain is captured when the connection is chosen, so a later domain change shows up
        // in this string only after another selection or a BuildConnectString call.
        this._dTestOdbcConnectionString = "DSN=" + _dConnection.Name + ";DFXTYPE=ODBC;DFXDOMAIN=" + DDomain + ";";
      }
    }

    public string DOdbcName
    {
      get
      {
        return _dOdbcName;
      }

      set
      {
        _dOdbcName = value;
        // Raises the change notification for DOdbcName after storing it.
        OnPropertyChanged("DOdbcName");
      }

    }

    public IList<IDatabaseConnection> DConnections {
      get {
        if (_dConnections == null) {
          // First access loads connections of the Odbc detail type, sorts them by name and keeps
          // the array. Later calls return that array, so connections added afterwards do not
          // appear.
          List<DatabaseConnectionDetailTypes> detailTypes = new List<DatabaseConnectionDetailTypes> { DatabaseConnectionDetailTypes.Odbc };
          this._dConnections = svcDatabase.GetDatabaseConnectionsByType(detailTypes);

          var sortInos = from srtName in this._dConnections
                         orderby srtName.Name
                          select (srtName);

          _dConnections = sortInos.ToArray();
        }
        return _dConnections;
      }
    }
    #endregion

    #region Disposing
    public override void Dispose() {
      // Unregisters and unsubscribes before base.Dispose, which then clears Commands and cmdCopy;
      // the base skips its own view step because customView is null here.
      if (this.Commands != null) {
        this.Commands.Copy.UnregisterCommand(cmdCopy);
      }

      if (_view != null) {
        this._view.TestButtonSelected -= new System.EventHandler(TestButton_Selected);
      }

      base.Dispose();
      _view = null;
      _svcUri = null;
      _originalURI = null;
      Content = null;
      cmdCopy = null;
      this.eventAggregator = null;
    }
    #endregion Disposing
  }
}
