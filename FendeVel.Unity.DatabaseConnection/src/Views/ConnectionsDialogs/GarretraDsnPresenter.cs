/*
 * Presents the dialog for defining a GARRETRA data source: the user picks a dataset directory,
 * compression, table locking, access mode and character encoding, and the presenter turns these
 * into a connect string of the form DRIVER=BASE;CATALOG=BASE;Schema=(...). Each selection setter
 * rebuilds that string, but only after SetNewConnection or SetConnection has cleared the
 * initializing flag, so the defaults assigned in the constructor do not build early. SetConnection
 * works in the other direction, parsing an existing connect string's Schema element back into the
 * selections. On OK, ExecuteOK validates the input and then either registers the DSN through the
 * database service and fires an add, update or rename event, or uploads a file for a
 * management-server connection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using Microsoft.Practices.Composite.Regions;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Commands;
using System.Windows.Forms;
using FendeVel.Unity.Repository;
using System.Reflection;
using System.Collections;
using FendeVel.Unity.DatabaseConnection.Services;
using FendeVel.Unity.Serializer;
using MessageBox = System.Windows.MessageBox;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    /// <summary>
    /// Holds the dialog state that the bound view reads and writes. It also derives from
    /// CustomDsnPresenter, which supplies the name, description, domain, connect-string and submit
    /// plumbing used here.
    /// </summary>
    public class GarretraDsnPresenter : CustomDsnPresenter, IGarretraDsnPresenter
    {
        /// <summary>
        /// The view is given to the constructor and subscribed to there; Dispose unsubscribes it
        /// and sets this field to null.
        /// </summary>
        protected IGarretraDsnView   _view;
        /// <summary>
        /// The logger is named after the declaring type's namespace, not after the class.
        /// </summary>
        protected ILog          log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        /// <summary>
        /// Maps the encoding token written to the connect string (for example "utf-8") to the label
        /// shown in the combo box. The empty key stands for "no ENCODING option".
        /// </summary>
        public SerializableDictionary<string, string> _encodingDict;
        /// <summary>
        /// This label is paired with the empty encoding key. The EncodingValue setter treats it as
        /// meaning "no encoding".
        /// </summary>
        protected String _defaultValueString = Resources.GarretraEncodingDefault; 
        private ICompressionType _selectedCompressionType; 
        private IAccessType _selectedAccessType; 
        private ITableLockingType _selectedTableLockingType; 
        private  IList<ICompressionType> _compressionTypes;
        private IList<ITableLockingType> _tableLockingTypes;
        private IList<IAccessType> _accessTypes;
        /// <summary>
        /// Holds the display labels of _encodingDict that the view binds to. It is filled once by
        /// LoadEncodings.
        /// </summary>
        private ObservableCollection<string> _encodingValues = new ObservableCollection<string>();
        /// <summary>
        /// Holds the encoding token that is actually emitted, never the display label. It is ""
        /// when no ENCODING option should be written.
        /// </summary>
        private String _encodingValue;
        /// <summary>
        /// Holds the display label currently chosen in the view. Its setter forwards the label to
        /// EncodingValue for translation into a token.
        /// </summary>
        private String _selectedEncoding;
        /// <summary>
        /// While this is true, BuildConnectString does nothing. It starts true so that the property
        /// setters run during construction without building a string from half-set state.
        /// </summary>
        private bool _isInitializing = true;
        private string _dDirectoryString;
       
        #region Constructors

        /// <summary>
        /// Construction order matters: LoadEncodings runs first, so EncodingValue is "" rather than
        /// null before anything can call GetAdditionalOptions, which reads EncodingValue.Length.
        /// </summary>
        public GarretraDsnPresenter(IUnityContainer container, IGarretraDsnView garretraDsnView, IEventAggregator eventAggregator, IDatabaseConnectionService svcDatabase, ICommands commands, IRegionManager mgrRegion)
            : base(container,  eventAggregator, svcDatabase, commands, mgrRegion)
        {
            this._view = garretraDsnView;
            

            // This sets EncodingValue from null to "". The change fires a property-changed
            // notification and a BuildConnectString call, which returns at once because
            // _isInitializing is still true.
            LoadEncodings();
            _view.Model                 =      this;
            _view.TestButtonSelected    +=      TestButton_Selected; 
            _view.BrowseButtonSelected  +=      BrowseButton_Selected;


            HelpBook                    =      Framework.Views.Help.HelpBooks.PFendeVelintegrationServerHelp;
            HelpFile                    =      "dfU_ConnectAdmin.html";
            
            this.Content                =       _view;
            
            // Each loader also selects the first entry it adds (NO, SHARE, DEFAULT). Those setters
            // call BuildConnectString too, and it is again a no-op at this stage.
            LoadCompressionTypes();     
            LoadTableLockingTypes();
            LoadAccessTypes();

            bCompNone = true;
            bCompChar = false;
            bCompBinary = false;

            bLockShare = true;
            bLockExclusive = false;

            Title                       =   Resources.GarretraConnectionText;
            Width = 500d;
            Height = 380d;
        }

        #endregion
         #region Private Methods 

        /// <summary>
        /// Rebuilds the token-to-label table and copies its labels, in the dictionary's enumeration
        /// order, into the bound collection. Adding a duplicate key here would throw.
        /// </summary>
        private void LoadEncodings()
        {
            _encodingDict = new SerializableDictionary<string, string>();
            _encodingDict.Add("", _defaultValueString);
            _encodingDict.Add("utf-8", "Unicode (UTF-8)");
            _encodingDict.Add("us-ascii", "7-bit ASCII");
            _encodingDict.Add("latin1", "ISO 8859/1-latin1");
            _encodingDict.Add("latin2", "ISO 8859/2-latin2");
            _encodingDict.Add("latin3", "ISO 8859/3-latin3");
            _encodingDict.Add("latin4", "ISO 8859/4-latin4");
            _encodingDict.Add("cyrillic", "ISO 8859/5-cyrillic");
            _encodingDict.Add("arabic", "ISO 8859/6-arabic");
            _encodingDict.Add("greek", "ISO 8859/7-greek");
            _encodingDict.Add("hebrew", "ISO 8859/8-hebrew");
            _encodingDict.Add("latin5", "ISO 8859/9-latin5");
            _encodingDict.Add("latin6", "ISO 8859/10-latin6");
            _encodingDict.Add("thai", "ISO 8859/11-thai");
            _encodingDict.Add("Latin8", "ISO 8859/14-latin8");
            _encodingDict.Add("latin9", "ISO 8859/15-latin9");
            _encodingDict.Add("pcoem437", "IBMPC OEM 437-usa");
            _encodingDict.Add("pcoem850", "IBMPC OEM 850-west");
            _encodingDict.Add("pcoem852", "IBMPC OEM 852-slav");
            _encodingDict.Add("pcoem857", "IBMPC OEM 857-tr");
            _encodingDict.Add("pcoem858", "IBMPC OEM 858-euro");
            _encodingDict.Add("pcoem862", "IBMPC OEM 862-iw");
            _encodingDict.Add("pcoem864", "IBMPC OEM 864-ar");
            _encodingDict.Add("pcoem865", "IBMPC OEM 865-nord");
            _encodingDict.Add("pcoem866", "IBMPC OEM 866-cyrl");
            _encodingDict.Add("pcoem869", "IBMPC OEM 869-el");
            _encodingDict.Add("pcoem874", "IBMPC OEM 874-th");
            _encodingDict.Add("pcoem921", "IBMPC OEM 921-balt");
            _encodingDict.Add("pcoem922", "IBMPC OEM 922-et");
            _encodingDict.Add("pcoem1129", "IBMPC OEM 1129-vi");
            _encodingDict.Add("msdos720", "MSDOS OEM 720-ar");
            _encodingDict.Add("msdos737", "MSDOS OEM 737-el");
            _encodingDict.Add("msdos775", "MSDOS OEM 775-balt");
            _encodingDict.Add("pcoem860", "IBMPC OEM 860-pt");
            _encodingDict.Add("pcoem863", "IBMPC OEM 863-fc");
            _encodingDict.Add("wlatin2", "Win cp1250-latin2");
            _encodingDict.Add("wcyrillic", "Win cp1251-cyrillic");
            _encodingDict.Add("wlatin1", "Win cp1252-latin1");
            _encodingDict.Add("wgreek", "Win cp1253-greek");
            _encodingDict.Add("wturkish", "Win cp1254-turkish");
            _encodingDict.Add("whebrew", "Win cp1255-hebrew");
            _encodingDict.Add("warabic", "Win cp1256-arabic");
            _encodingDict.Add("wbaltic", "Win cp1257-baltic");
            _encodingDict.Add("wvietnamese", "Win cp1258-vietnamese");
            _encodingDict.Add("ms-950", "Big5 MS-950");
            _encodingDict.Add("euc-tw", "Trad Chinese - EUC");
            _encodingDict.Add("big5", "Big5-HKSCS");
            _encodingDict.Add("euc-cn", "Simplified Chinese - EUC");
            _encodingDict.Add("ms-936", "Simplified Chinese - MS-936");
            _encodingDict.Add("euc-jp", "Japanese - EUC");
            _encodingDict.Add("ms-932", "Shift JIS - MS-932");
            _encodingDict.Add("shift-jis", "Shift JIS");
            _encodingDict.Add("euc-kr", "Korean - EUC");
            _encodingDict.Add("ms-949", "Korean - MS-949");
            _encodingDict.Add("PCISCII806", "PC Indian (ISCII-91) (00806)");
            _encodingDict.Add("PC1098", "Farsi - PC (01098)");

            foreach (string ec in _encodingDict.Values.ToList<string>())
            { _encodingValues.Add(ec); }

            // This normalizes the emitted encoding to "no ENCODING option" until a connection is
            // loaded or the user chooses one.
            this.EncodingValue = "";
        }

        /// <summary>
        /// Reverse lookup from a display label to its token. It returns the first key whose label
        /// matches exactly, or "" when none does. For example, "Unicode (UTF-8)" gives "utf-8" and
        /// an unknown label gives "". The default label also gives "", because its key is "".
        /// </summary>
        private string FindEncodingKey(string encodingvalue)
        {
            if (_encodingDict.ContainsValue(encodingvalue))
            {
                foreach (KeyValuePair<string, string> kvp in _encodingDict)
                {
                    if (kvp.Value.Equals(encodingvalue))
                    {
                        return kvp.Key;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Forward lookup from a token to its display label, or "" when the token is not a key. For
        /// example, "latin1" gives "ISO 8859/1-latin1". The match in the loop is an exact,
        /// case-sensitive string comparison.
        /// </summary>
        private string FindEncodingValue(string encodingkey)
        {
            if (_encodingDict.ContainsKey(encodingkey))
            {
                foreach (KeyValuePair<string, string> kvp in _encodingDict)
                {
                    if (kvp.Key.Equals(encodingkey))
                    {
                        return kvp.Value;
                    } 
                }
            }
            return "";
        }

        /// <summary>
        /// Prepares the dialog for a brand-new local connection. It disables Browse, selects the
        /// default encoding label, clears the emitted encoding, and only then ends initialization
        /// and builds the first connect string.
        /// </summary>
        public override void SetNewConnection()
        {
            base.SetNewConnection();
            _view.SetBrowseButtonEnablement(false);
            // The match is case-insensitive against the default label. Because that label was
            // added to _encodingValues by LoadEncodings, this finds it rather than null.
            SelectedEncoding = _encodingValues.FirstOrDefault(encodingValue => string.Compare(encodingValue, _defaultValueString, true) == 0);
            this.EncodingValue = "";
            _isInitializing = false;
            BuildConnectString();
        }

        /// <summary>
        /// Loads an existing DSN into the dialog by reading the Schema element of connInfo. It
        /// returns false, after a message box, only when connInfo is null or empty; in that case
        /// none of the name, domain or description fields are assigned.
        /// </summary>
        public override bool SetConnection(string dsName, string filename, bool isFileOverride, string description, string connInfo, string domain)
        {
            if (!(isFileOverride))
            {
                SetTestButton();
            }
            if (connInfo == null || connInfo.Length == 0)
            {
                MessageBox.Show(Resources.DSNInvalid, Resources.DSNInvalidTitle, MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                return (false);
            }
            DName                               =           dsName;
            _dOriginalName                      =           dsName;
            DDomain                             =           domain;
            DDescription                        =           description;
            // The connection now counts as existing. IsOK and SubmitDsn use this flag to decide
            // between the duplicate-name checks and the add, update or rename event.
            _isNewConnection                    =           false;

            if (connInfo != null && connInfo.Length > 0)
            {
                string sSchema = svcDatabase.GetConnectStringElement(connInfo, "Schema");
                if (sSchema.Length > 0)
                {
                    string sPath = svcDatabase.GetConnectStringElement(sSchema, "primarypath");
                    if (sPath.Length > 0)
                    {
                        string sPathTrim = sPath.Trim();
                        // Drops the first and last characters of the path, which are the quotes
                        // written by BuildConnectString. For example, 'C:\data' becomes C:\data.
                        DDirectoryString = sPathTrim.Substring(1, sPath.Length - 2);
                    }
                }
                // ENCODING is read from the Schema element as well. An absent value falls back to
                // the default label.
                string sEncodingvalue = svcDatabase.GetConnectStringElement(sSchema, "ENCODING"); 
                if (sEncodingvalue.Length > 0)
                {
                    // The raw token is stored first, so a token with no known label (for example
                    // "cp999") is still kept and emitted. The label lookup below only updates the
                    // combo box when a label exists.
                    this.EncodingValue = sEncodingvalue;
                    string sDisplayEncodingVal = FindEncodingValue(sEncodingvalue);
                    if (sDisplayEncodingVal.Length > 0)
                    {
                        // Setting the label calls the EncodingValue setter again. That setter maps
                        // the label back to the same token, so the stored token is unchanged.
                        SelectedEncoding = sDisplayEncodingVal;
                    }
                }
                else
                {
                    SelectedEncoding = _encodingValues.FirstOrDefault(EncodingValue => string.Compare(EncodingValue, _defaultValueString, true) == 0);
                }

                string sCompress = svcDatabase.GetConnectStringElement(sSchema, "COMPRESS");
                if (sCompress.Length > 0)
                {
                    // The match on the stored value is case-insensitive, so "char" selects the
                    // CHAR entry. A value matching no entry sets the selection to null, and
                    // GetAdditionalOptions then emits no options at all.
                    ICompressionType foundCompType = CompressionTypes.FirstOrDefault(compType => string.Compare(compType.CompressType, sCompress, true) == 0);
                    SelectedCompressionType = foundCompType;
                }

                string sTableLock = svcDatabase.GetConnectStringElement(sSchema, "LOCKTABLE");
                if (sTableLock.Length > 0)
                {
                    // A LOCKTABLE value matching no entry sets the lock selection to null, which
                    // also makes GetAdditionalOptions return an empty string.
                    ITableLockingType foundLockType = TableLockingTypes.FirstOrDefault(lockType => string.Compare(lockType.TableLockType, sTableLock, true) == 0);
                    SelectedTableLockingType = foundLockType;
                }

                string sAccess = svcDatabase.GetConnectStringElement(sSchema, "ACCESS");
                if (sAccess.Length > 0)
                {
                    // An ACCESS value matching no entry leaves the access selection null.
                    // GetAdditionalOptions then just omits ACCESS.
                    IAccessType accType = AccessTypes.FirstOrDefault(accessType => string.Compare(accessType.Type, sAccess, true) == 0);
                    SelectedAccessType = accType;
                }
                _svcUri = new DatabaseConnectionPathURIService();
                // Records the schema path URI for the name as loaded, so later code in the base
                // presenter can refer to the connection's original location.
                _originalURI = _svcUri.BuildPathURI(Unity.Common.Objects.DbObjectType.Schema.ToString(), "", "", "", dsName, "TKTS");
            }
            // Initialization ends only after every field has been loaded. The single
            // BuildConnectString call below therefore sees a complete set of selections.
            _isInitializing    =  false;
            BuildConnectString();
            return (true);
        }

        /// <summary>
        /// Management-server connections defer to the base loader. Browse is enabled for them,
        /// unlike the local new-connection path, which disables it.
        /// </summary>
        public override bool SetDmsConnection(string name, string fileName, string description, string connInfo, string domain, IISEntity server, IDMSConnectionEntity entity, IManagementServersService service)
        {
            bool retVal;
            retVal = base.SetDmsConnection(name, fileName, description, connInfo, domain, server, entity, service);
            _view.SetBrowseButtonEnablement(true);
            return (retVal);
        }

        public override void SetNewDmsConnection(IISEntity server, IManagementServersService service)
        {
            base.SetNewDmsConnection(server, service);
            _view.SetBrowseButtonEnablement(true);
        }
        /// <summary>
        /// This override only makes the name field read-only.
        /// </summary>
        public override void SetViewEnablement()
        {
            _view.SetNameReadOnly(true);
        }
        protected override void BuildConnectString()
        {
            // While the constructor or a Set*Connection method is still assigning fields, nothing
            // is built. This keeps DConnectionString from reflecting a partial state.
            if (_isInitializing)
            {
                return;
            }
            // Unlike GetTestString and SubmitDmsDsn, this version appends DSN=name. It is the
            // string shown as the connection's connect string.
            StringBuilder sb                =   new StringBuilder(string.Format("DRIVER=BASE;"));

            // The result has the form
            // DRIVER=BASE;CATALOG=BASE;Schema=(name='GARRETRA';primarypath='dir';options);DSN=name.
            // SetConnection parses the Schema element and its primarypath and options back out of
            // this string.
            sb.Append("CATALOG=BASE;" + "Schema=(name='GARRETRA';" + "primarypath='" + this.DDirectoryString + "';").Append(GetAdditionalOptions()).Append(");").Append("DSN=" + this.DName);
            DConnectionString               =   sb.ToString();
        }

        /// <summary>
        /// Builds the connect string without the DSN part and passes it to the base class's
        /// UploadFile, whose result becomes the dialog's close result.
        /// </summary>
        protected override bool SubmitDmsDsn()
        {           
            StringBuilder sb                =   new StringBuilder(string.Format("DRIVER=BASE;"));
            sb.Append("CATALOG=BASE;" + "Schema=(name='GARRETRA';" + "primarypath='" + this.DDirectoryString + "';").Append(GetAdditionalOptions()).Append(");");
            DConnectionString               =   sb.ToString();

            return UploadFile(DatabaseConnectionDetailTypes.File);
        }

        /// <summary>
        /// Saves a local DSN. It works out whether the name changed, clears cached connections for
        /// the original name, tests the connection string, registers the DSN, and then fires
        /// exactly one of the rename, add or update events.
        /// </summary>
        protected override bool SubmitDsn()
        {
            //rename dsn?
            isRenameEvent                           =       false;
            // For an existing connection, a name that differs from the loaded one counts as a
            // rename. For a new connection, the original name is simply the entered name, so no
            // rename can be detected.
            if (!(_isNewConnection))
            {
                ClearCachedConnection(_dOriginalName);
                if (DName != _dOriginalName)
                {
                    isRenameEvent                   =       true;
                }
            }
            else
            {
                _dOriginalName                      =       DName;
            }
            //clearing it twice cause the original dsn will disappear
            ClearCachedConnection(_dOriginalName);

            bool retVal                             =       false;
            string cErrMsg                          =       null;
            
            // The registered string omits DSN=name; the name is passed to the service separately.
            string rString                          =       GetTestString();

            // Nothing is registered unless the test succeeds. A failing test returns false here
            // without showing a message, so any report of the failure is left to TestConnection.
            if (TestConnection(true, rString, out cErrMsg))
            {
                try
                {
                    // The name is trimmed here as well, although IsOK has already trimmed DName
                    // when submitting through ExecuteOK.
                    retVal = svcDatabase.CreateRegisteredDSN(DataSourceTypes.File, DatabaseConnectionDetailTypes.File, DName.Trim(), DDescription, rString.ToString(), DDomain, false);
                }
                catch (Exception ex)
                {

                    // A service exception is shown to the user and the dialog is told the submit
                    // failed, so it stays open.
                    MessageBox.Show(ex.Message, Resources.ErrorCreatingDsn, MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                    return (false);
                }
                var srvURI                  =   new DatabaseConnectionPathURIService();
                // Builds the schema path URI for the new name. It is passed along with whichever
                // event is fired below.
                var servURI                 =   srvURI.BuildPathURI(Unity.Common.Objects.DbObjectType.Schema.ToString(), "", "", "", _dName, "TKTS");
                if (retVal)
                {
                    log.Debug("GARRETRA dsn Create connection");
                    // A rename is checked before newness. A renamed existing DSN fires only the
                    // rename event, carrying both its old and new names.
                    if (isRenameEvent)
                    {
                        FireRenameEvent(_dOriginalName, rString.ToString(), DName, "", false, servURI, DDescription, DatabaseConnectionDetailTypes.File);
                    }
                    else if (_isNewConnection)
                    {
                        FireAddEvent(DName, rString.ToString(), "", false, servURI, DDescription, DatabaseConnectionDetailTypes.File);
                    }
                    else
                    {
                        FireUpdateEvent(DName, rString.ToString(), "", false, servURI, DDescription, DatabaseConnectionDetailTypes.File);
                    }
                    return (true);
                }
                else
                { 
                    return (false); 
                }

            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Builds the option part of the Schema element in a fixed order: COMPRESS, LOCKTABLE,
        /// ACCESS, ENCODING. For example, with NO, SHARE, DEFAULT and "utf-8" it gives
        /// COMPRESS=NO;LOCKTABLE=SHARE;ENCODING=utf-8;.
        /// </summary>
        public string GetAdditionalOptions()
        {
            StringBuilder sbAddOptions  =   new StringBuilder();

            // If either the compression or the lock selection is null, the result is empty, so the
            // access and encoding options are dropped as well.
            if (SelectedTableLockingType == null || SelectedCompressionType == null)
            { return sbAddOptions.ToString() ; }

            if (SelectedCompressionType.CompressType == COMPRESSNO)
            { 
                sbAddOptions.Append("COMPRESS=NO;");
            }
            if (SelectedCompressionType.CompressType == COMPRESSYES)
            {
                sbAddOptions.Append("COMPRESS=YES;");
            }
            if (SelectedCompressionType.CompressType == CHAR)
            { 
                sbAddOptions.Append("COMPRESS=CHAR;");
            }
            if (SelectedCompressionType.CompressType == BINARY)
            { 
                sbAddOptions.Append("COMPRESS=BINARY;");
            }

            if (SelectedTableLockingType.TableLockType == SHARE)
            { 
                sbAddOptions.Append("LOCKTABLE=SHARE;");
            }
            if (SelectedTableLockingType.TableLockType == EXCLUSIVE)
            {
                sbAddOptions.Append("LOCKTABLE=EXCLUSIVE;");
            }

            // DEFAULT access writes nothing. Only READONLY and TEMP produce an ACCESS option.
            if (SelectedAccessType != null && SelectedAccessType.Type == ACCESSREADONLY)
            { 
                sbAddOptions.Append("ACCESS=READONLY;"); 
            }
            if (SelectedAccessType != null && SelectedAccessType.Type == ACCESSTEMP)
            { 
                sbAddOptions.Append("ACCESS=TEMP;");
            }

            // This relies on EncodingValue never being null, which LoadEncodings ensures during
            // construction.
            if (EncodingValue.Length > 0)
            {
                sbAddOptions.Append("ENCODING=");
                sbAddOptions.Append(EncodingValue);
                sbAddOptions.Append(";");
            }

            return sbAddOptions.ToString();

        }

        //called from test connection.
        public override string GetTestString()
        {
            StringBuilder sb = new StringBuilder(string.Format("DRIVER=BASE;"));
            sb.Append("CATALOG=BASE;" + "Schema=(name='GARRETRA';" + "primarypath='" + this.DDirectoryString + "';").Append(GetAdditionalOptions()).Append(");");
            return sb.ToString();
        }


        #endregion

        /// <summary>
        /// Fills the compression list with NO, YES, CHAR and BINARY, pairing each resource label
        /// with the token that GetAdditionalOptions compares against.
        /// </summary>
        private void LoadCompressionTypes()
        {
            _compressionTypes = new List<ICompressionType>();
            //garretra options
            ICompressionType comptype = new CompressionType(Resources.GarretraCompressionNo, COMPRESSNO);
            _compressionTypes.Add(comptype);
            // set default value of the combobox 
            SelectedCompressionType = comptype;

            comptype = new CompressionType(Resources.GarretraCompressionYes, COMPRESSYES);
            _compressionTypes.Add(comptype);

            comptype = new CompressionType(Resources.GarretraCompressionCharacter, CHAR);
            _compressionTypes.Add(comptype);

            comptype = new CompressionType(Resources.GarretraCompressionBinary, BINARY);
            _compressionTypes.Add(comptype);
           
        }
        /// <summary>
        /// Fills the locking list with SHARE, the default, and EXCLUSIVE.
        /// </summary>
        private void LoadTableLockingTypes()
        {
            _tableLockingTypes = new List<ITableLockingType>();
            //garretra options
            ITableLockingType lockType = new TableLockingType(Resources.GarretraTableLockingShare, SHARE);
            _tableLockingTypes.Add(lockType);
            // set default value of the combobox 
            SelectedTableLockingType = lockType;

            lockType = new TableLockingType(Resources.GarretraTableLockingExclusive, EXCLUSIVE);
            _tableLockingTypes.Add(lockType);
        }

        /// <summary>
        /// Fills the access list with DEFAULT, READONLY and TEMP. DEFAULT is selected and emits no
        /// option.
        /// </summary>
        private void LoadAccessTypes()
        {
            _accessTypes = new List<IAccessType>();
            //garretra options
            IAccessType accessType = new AccessType(Resources.GarretraAccessDefault, ACCESSDEFAULT);
            _accessTypes.Add(accessType);
            // set default value of the combobox 
            SelectedAccessType = accessType;

            accessType = new AccessType(Resources.GarretraAccessReadOnly, ACCESSREADONLY);
            _accessTypes.Add(accessType);

            accessType = new AccessType(Resources.GarretraAccessTemp, ACCESSTEMP);
            _accessTypes.Add(accessType);
        }


        #region Properties

        /// <summary>
        /// These read-only properties hold the option tokens written to and parsed from the connect
        /// string. SetConnection compares them case-insensitively; GetAdditionalOptions compares
        /// them exactly.
        /// </summary>
        public string SHARE { get { return "SHARE"; } }
        public string EXCLUSIVE { get { return "EXCLUSIVE"; } }

        public string COMPRESSNO { get { return "NO"; } }
        public string COMPRESSYES { get { return "YES"; } }
        public string CHAR { get { return "CHAR"; } }
        public string BINARY { get { return "BINARY"; } }

        public string ACCESSDEFAULT { get { return "DEFAULT"; } }
        public string ACCESSREADONLY { get { return "READONLY"; } }
        public string ACCESSTEMP { get { return "TEMP"; } }


        /// <summary>
        /// Each selection setter rebuilds the connect string at once. The rebuild has no effect
        /// until initialization has ended.
        /// </summary>
        public ICompressionType SelectedCompressionType
        {
            get
            {
                return _selectedCompressionType;
            }

            set
            {
                _selectedCompressionType = value;
                BuildConnectString();
            }
        }
        public IAccessType SelectedAccessType
        {
            get
            {
                return _selectedAccessType;
            }

            set
            {
                _selectedAccessType = value;
                BuildConnectString();
            }
        }
        public ITableLockingType SelectedTableLockingType
        {
            get
            {
                return _selectedTableLockingType;
            }

            set
            {
                _selectedTableLockingType = value;
                BuildConnectString();
            }
        }
        public IList<ICompressionType> CompressionTypes
        {
            get
            {
                return _compressionTypes;
            }

            set
            {
                _compressionTypes = value;
            }
        }
        public IList<ITableLockingType> TableLockingTypes
        {
            get
            {
                return _tableLockingTypes;
            }

            set
            {
                _tableLockingTypes = value;
            }
        }
        public IList<IAccessType> AccessTypes
        {
            get
            {
                return _accessTypes;
            }

            set
            {
                _accessTypes = value;
            }
        }
        /// <summary>
        /// Accepts either a display label or a raw token. The default label and "" both store "". A
        /// known label stores its token, so "7-bit ASCII" becomes "us-ascii". Anything else is
        /// stored as given, so "utf-8" stays "utf-8".
        /// </summary>
        public String EncodingValue
        {
            get { return _encodingValue; }
            set
            {
                // An unchanged value does nothing at all, so setting the same value again neither
                // rebuilds nor raises a notification.
                if (_encodingValue != value)
                {
                    if (value == _defaultValueString || value == "" ) 
                    {_encodingValue = ""; }
                    else
                    {
                        string sEncodingKey = FindEncodingKey(value);
                        _encodingValue = sEncodingKey;
                        if (sEncodingKey.Length == 0)
                        {
                            _encodingValue = value;
                        }
                    }
                    
                    BuildConnectString();
                    FirePropertyChanged("EncodingValue");
                }
            }
        }

        public ObservableCollection<string> EncodingValues
        {
            get { return _encodingValues; }
        }

        /// <summary>
        /// The view binds to this label. A change is passed to EncodingValue, which converts it to
        /// the emitted token and rebuilds the connect string.
        /// </summary>
        public String SelectedEncoding
        {
            get { return _selectedEncoding; }
            set
            {
                if (_selectedEncoding != value)
                {
                    _selectedEncoding = value;
                    this.EncodingValue = value;
                }
            }
        }

        /// <summary>
        /// Reads as "" when unset, so the connect string never contains a null path.
        /// </summary>
        public string DDirectoryString
        {
            get
            {
                if (_dDirectoryString == null) { return ""; }
                else { return _dDirectoryString; }
            }
            set
            {
                // A change raises a property-changed notification for the view and then rebuilds
                // the connect string. Setting the same path again does neither.
                if (_dDirectoryString != value)
                {
                    _dDirectoryString = value;
                    OnPropertyChanged("DDirectoryString");

                    BuildConnectString();
                }
            }
        }
        public bool bLockShare { get; set; }
        public bool bLockExclusive { get; set; }
        public bool bCompNone { get; set; }
        public bool bCompChar { get; set; }

        public bool bCompBinary { get; set; }
        
        #endregion

        #region Event Handlers

        /// <summary>
        /// Management-server connections are validated by IsDmsOk and submitted by SubmitDmsDsn.
        /// Local ones are validated by IsOK and submitted by SubmitDsn. When validation fails,
        /// Close is not called, so the dialog stays open.
        /// </summary>
        protected override void ExecuteOK()
        {
            if (_isDmsServerConnection)
            {
                if (IsDmsOk())
                {
                    Close(SubmitDmsDsn());
                }
            }
            else
            {
                if (IsOK(false))
                {
                    Close(SubmitDsn());
                }
            }
        }
        /// <summary>
        /// Requires a non-empty name, after trimming, and a non-empty directory. It does not check
        /// for duplicate names.
        /// </summary>
        private bool IsDmsOk()
        {
            if (DName != null) { DName = DName.Trim(); }
            if (DName != null && DName.Length > 0 && DDirectoryString != null && DDirectoryString.Length > 0)
            { return (true); }
            else
            {
                MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationError, Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle,
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                return (false);
            }

        }

        /// <summary>
        /// Trims the name, then requires both a name and a directory. If the name is new or has
        /// changed, it rejects a name that already resolves to a connect string. An existing DSN
        /// saved under its own name skips that lookup.
        /// </summary>
        protected override bool IsOK(bool isTest)
        {
            if (DName != null) { DName = DName.Trim(); }
            if (DName != null && DName.Length > 0 && DDirectoryString != null && DDirectoryString.Length > 0)
            {
                if (_isNewConnection)
                {
                    var connect = svcDatabase.GetResolvedConnectString(DName, DataSourceTypes.File);
                    if (connect != null && connect.Length > 0)
                    {
                        MessageBox.Show(Resources.DataHubConnectionPresenterDsnAlreadyExists, Resources.DataHubConnectionPresenterDsnAlreadyExistsTitle,
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                        return (false);
                    }
                }
                else if (DName != _dOriginalName)
                {
                    var connect = svcDatabase.GetResolvedConnectString(DName, DataSourceTypes.File);
                    if (connect != null && connect.Length > 0)
                    {
                        MessageBox.Show(Resources.DataHubConnectionPresenterDsnAlreadyExists, Resources.DataHubConnectionPresenterDsnAlreadyExistsTitle,
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                        return (false);
                    }
                }

            }
            else
            {
                // isTest only selects which message is shown. The result is false either way.
                if (isTest)
                {
                    MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationTestError, Resources.DataHubConnectionPresenterIncompleteInformationTestErrorTitle,
                                    MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationError, Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle,
                                    MessageBoxButton.OK, MessageBoxImage.Hand);
                }

                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Any result other than Cancel assigns the chosen folder. Through the DDirectoryString
        /// setter, this also refreshes the connect string.
        /// </summary>
        private void BrowseButton_Selected(object sender, EventArgs e)
        {
            FolderBrowserDialog dlgOpen = new FolderBrowserDialog();
            dlgOpen.Description = Resources.BrowseGARRETRADatasets;
            if (dlgOpen.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)

                DDirectoryString = dlgOpen.SelectedPath.ToString();
        
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Unregisters the copy command and detaches the view handlers before calling base.Dispose.
        /// After that it clears references, so the presenter must not be used again.
        /// </summary>
        public override void Dispose()
        {
            if (Commands != null)
            {
                Commands.Copy.UnregisterCommand(cmdCopy);
            }

            if (_view != null)
            {
                _view.TestButtonSelected    -= TestButton_Selected;
                _view.BrowseButtonSelected  -= BrowseButton_Selected;
            }


            base.Dispose();

            _view               =   null;
            _svcUri             =   null;
            _originalURI        =   null;
            _dDirectoryString   =   null;
            this.Content        =   null;
            cmdCopy             =   null;
            eventAggregator     =   null;
            _encodingDict       =   null;

        }
        #endregion

        /// <summary>
        /// Pairs a compression label shown in the view with the token written to the connect
        /// string.
        /// </summary>
        public class CompressionType : ICompressionType
        {
            public CompressionType()
            {

            }
            public CompressionType(string compressionTypeDisplayName, string compressType)
            {
                this.CompressionTypeDisplayName = compressionTypeDisplayName;
                this.CompressType = compressType;
            }
            public String CompressionTypeDisplayName { get; set; }
            public String CompressType { get; set; }

        }

        /// <summary>
        /// Pairs a table-locking label shown in the view with its LOCKTABLE token.
        /// </summary>
        public class TableLockingType : ITableLockingType
        {
            public TableLockingType()
            {

            }
            public TableLockingType(string tableLockingTypeDisplayName, string tableLockingType)
            {
                this.TableLockingTypeDisplayName = tableLockingTypeDisplayName;
                this.TableLockType = tableLockingType;
            }
            public String TableLockingTypeDisplayName { get; set; }
            public String TableLockType { get; set; }
        }

        /// <summary>
        /// Pairs an access-mode label shown in the view with its ACCESS token.
        /// </summary>
        public class AccessType : IAccessType
        {
            public AccessType()
            {

            }
            public AccessType(string accessTypeDisplayName, string accessType)
            {
                this.AccessTypeDisplayName = accessTypeDisplayName;
                this.Type = accessType;
            }
            public String AccessTypeDisplayName { get; set; }
            public String Type { get; set; }
        }

        

        /// <summary>
        /// These nested interfaces are what the selection properties and lists are typed against.
        /// Any implementation must expose both the label and the token.
        /// </summary>
        public interface ICompressionType
        {
            string      CompressionTypeDisplayName      { get; set; }
            string      CompressType                    { get; set; }
        }

        public interface ITableLockingType
        {
            string      TableLockingTypeDisplayName     { get; set; }
            string      TableLockType                   { get; set; }
        }

        public interface IAccessType
        {
            string      AccessTypeDisplayName { get; set; }
            string      Type { get; set; }
        }
    }
}
