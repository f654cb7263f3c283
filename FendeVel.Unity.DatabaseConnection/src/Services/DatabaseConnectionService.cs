/*
 * Presents registered data sources as a browsable tree and wraps the data access layer's DSN,
 * credential and connection calls. The top level comes from getDatabaseConnections, which merges
 * the DSN cursor of a DFDataSource with federation server definitions read from the OMR
 * definitions service, and registers as new DSNs any definitions that have no matching DSN.
 * GetChildren then descends on demand. Federation connections list their DSNs through GetDhDSN and
 * FedServerAdmin; other connections go through GetCatalogs, GetSchemas and GetTables. Each
 * non-empty level is stored in the static _connectionDict under the key "ID.TYPE" and served from
 * there on later calls. Methods get a DFDataSource from DFDataAccess.GetDataSource inside each
 * call rather than keeping one in a field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using FendeVel.Platform.FedServer;
using FendeVel.Unity.EngineWrapper;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.Services
{
	using DataService = FendeVel.Platform.FedServer.DataService; // the namespace FendeVel.Unity.DataService would hide it here
	/// <summary>
	/// One instance serves both roles. IDatabaseConnectionService supplies the connection list, DSN
	/// registration and credential handling, and INavigationService supplies GetChildren,
	/// AllowsChildren and GetParent for the tree. Both roles share the same caches, filter service
	/// and URI service.
	/// </summary>
	public class DatabaseConnectionService : 
		Common.Services.IDatabaseConnectionService,
		Common.Services.INavigationService<Common.Objects.IEntity>
	{
		/// <summary>
		/// Built in the constructor with this instance and the URI service. GetTables calls its
		/// MakeTable for every table node it creates.
		/// </summary>
		private Common.Services.ITableService _tableSVC;
		private Common.Services.IDatabaseConnectionPathURIService _uriSVC;
		/// <summary>
		/// The three table filter lists below are assigned only by PrepareTableFilter. GetTables
		/// reads table filter lists from the connection's filter object instead.
		/// </summary>
		private IList<string> _tablePrefixList;
		private IList<string> _tableSuffixList;
		private IList<string> _tableSubstringList;
		private Windows.Forms.FilterConnectionView.DatabaseConnectionFilterService _svcFilter;
		private Common.Services.IRepositoryService _svcRepository;
		private Common.Services.IOMRServerDefinitionsService _omrServerDefinitionsService;

		/// <summary>
		/// Static and keyed on table name, so the dictionary is shared by every instance.
		/// BuildTableProfiledDictionary replaces it before each table cursor is read, and
		/// IsTableProfiled reads it right after, so it only reflects the most recent catalog and
		/// schema listed.
		/// </summary>
		private static Dictionary<string, ProfileReportInfo> _profileDict;
		/// <summary>
		/// Static, so all instances share one cache of child lists. Each constructor call still
		/// assigns a fresh empty dictionary, which drops entries built through any earlier
		/// instance. Keys are the entity ID, a dot and a level name, such as "42.CATALOG".
		/// </summary>
		private static Dictionary<string, _ConnectionInfo> _connectionDict;
		
		// Embedded manager class
		private class _ConnectionInfo
		{
			// Our manager class for cached 'DatabaseConnectionInfo's...
			public IList<Common.Objects.IEntity> children;
			
			/// <summary>
			/// Stores the caller's list reference. Readers tell which level was cached by testing
			/// the type of children[0], so only non-empty lists may be stored; each caller of
			/// BuildConnectionDictionary checks Count &gt; 0 first.
			/// </summary>
			public _ConnectionInfo(IList<Common.Objects.IEntity> entities)
			{
				this.children = entities;
			}
		}
		 
				
		// Comparer class to evaluate whether a new connection is part of already connected list...
		private class DatabaseConnectionComparer
		{
			/// <summary>
			/// The connection that candidates are compared against. Equals reads it on every call,
			/// so it has to be set before use.
			/// </summary>
			public Common.Objects.IDatabaseConnection value;

			/// <summary>
			/// Two nulls are equal and one null is unequal. Otherwise Name and Type must both match
			/// ignoring case under the current culture, so "Sales"/"ODBC" equals "SALES"/"odbc".
			/// </summary>
			public bool Equals(Common.Objects.IDatabaseConnection x)
			{
				//Check whether the compared objects reference the same data.
				if (x == null && this.value == null)
				{
					return true;
				}

				//Check whether any of the compared objects is null.
				if (x == null || this.value == null)
				{
					return false;
				}

				//Check whether the connection's properties are equal.
				return (string.Equals(x.Name, value.Name, StringComparison.CurrentCultureIgnoreCase) &&
					string.Equals(x.Type, this.value.Type, StringComparison.CurrentCultureIgnoreCase));
			}
		}
		
		/// <summary>
		/// Passed as the flag argument of GetDataSourceList whenever ExpandFedDsnConnections is
		/// false; the expanding path passes 0 instead.
		/// </summary>
		private static int DAC_DSNLIST_FLAG_NOSYSCAT = 1;
		/// <summary>
		/// Compared with column 4 of the DSN cursor. An exact match classifies the row as FEDSVR
		/// before any custom string is examined.
		/// </summary>
		private static string FEDDSN_IDENTIFIER = "SYSCAT:";

		/// <summary>
		/// Assigned only under _databaseConnectionsLock. The DatabaseConnections getter rebuilds it
		/// on every read, so it holds the last enumeration and is not consulted as a cache.
		/// </summary>
		IList<Common.Objects.IEntity> _databaseConnections;
		/// <summary>
		/// Loaded lazily by GetFedServerOMRDefintitions and reset to null by
		/// clearDatabaseConnectionCache, which forces the next enumeration to read the definitions
		/// again.
		/// </summary>
		List<Common.Objects.IOMRServerDefinition> _omrFedSvrConnnectionMap;
		/// <summary>
		/// Held by the DatabaseConnections getter for the whole enumeration and by
		/// clearDatabaseConnectionCache. A clear therefore waits for a running enumeration to
		/// finish, and two enumerations never overlap.
		/// </summary>
		private object _databaseConnectionsLock = new object();
		private readonly object _connectionDictLock = new object();
		/// <summary>
		/// Selects which DSN list getDatabaseConnections requests, and whether DHUB DSNs without a
		/// stored definition are shown. GetDatabaseConnectionsWithCredentialsIndicator toggles it
		/// and leaves it false.
		/// </summary>
		private bool _expandFedDsnConnections;
		/// <summary>
		/// Passed as the owner window to the prompting connect calls (ConnectWithCache, Connect),
		/// so credential dialogs have a parent. It is IntPtr.Zero until set.
		/// </summary>
		private IntPtr _mainWindowHandle;
		/// <summary>
		/// Built on first use by getIconTypeDictionary and kept for the life of the instance.
		/// </summary>
		private Dictionary<Common.Objects.DatabaseConnectionDetailTypes, string> dbIconTypes;

		/// <summary>
		/// The logger is named after the namespace of this class, so all messages from this service
		/// share one logger.
		/// </summary>
		FendeVel.Framework.Logging.ILog log = FendeVel.Framework.Logging.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
				
		/// <summary>
		/// The URI service must exist before TableService is built, because its constructor
		/// receives _uriSVC. Creating _connectionDict here resets the shared static cache.
		/// </summary>
		public DatabaseConnectionService(Common.Services.IRepositoryService svcRepository, Common.Services.IOMRServerDefinitionsService omrServerDefinitionsService)
		{
			_svcFilter = new Windows.Forms.FilterConnectionView.DatabaseConnectionFilterService();
			_uriSVC = new DatabaseConnectionPathURIService();
			_svcRepository = svcRepository;
			_tableSVC = new TableService(this, _uriSVC, _svcRepository);
			_connectionDict = new Dictionary<string, _ConnectionInfo>();
			_omrServerDefinitionsService = omrServerDefinitionsService;
		}

		public Common.Services.ITableService getTableService()
		{
			return _tableSVC;
		}

		public Common.Services.IDatabaseConnectionPathURIService getURIService()
		{
			return _uriSVC;
		}

		/// <summary>
		/// A new root node is built on every call, with ROOT as both the filter type and the detail
		/// type. Its PathURI comes from the URI service, so the root is addressed the same way as
		/// the other nodes.
		/// </summary>
		public Common.Objects.IDatabaseConnection GetRootItem()
		{
			Windows.Forms.Objects.DatabaseConnectionObject dataServer = new Windows.Forms.Objects.DatabaseConnectionObject("Data", Common.Objects.DatabaseConnectionDetailTypes.ROOT, 
																													Common.Objects.DatabaseConnectionDetailTypes.ROOT, "No", "All Connections", "Data", null);
			dataServer.PathURI = this._uriSVC.BuildDataRootUri();
			return dataServer;
		}

		#region Implementation of IDatabaseConnectionService
		/// <summary>
		/// Read by getDatabaseConnections for each enumeration. Changing it has no effect on the
		/// list until DatabaseConnections is read again.
		/// </summary>
		public bool ExpandFedDsnConnections
		{
			get { return _expandFedDsnConnections; }
			set { _expandFedDsnConnections = value; }
		}

		/// <summary>
		/// Only the in-memory connection list and the federation definitions are dropped. The child
		/// cache in _connectionDict is untouched; RefreshCache or UpdateDictionaryItem clear that.
		/// </summary>
		public void clearDatabaseConnectionCache()
		{
			lock (_databaseConnectionsLock)
			{
				_databaseConnections = null;
				_omrFedSvrConnnectionMap = null;
			}
		}

		/// <summary>
		/// Every read runs a full getDatabaseConnections enumeration under the lock. That
		/// enumeration may register DSNs for unmatched federation definitions, so repeated reads
		/// are not free of side effects.
		/// </summary>
		public IList<Common.Objects.IEntity> DatabaseConnections
		{
			get
			{
				log.Debug("DataPresenter.DatabaseConnections");
				IList<Common.Objects.IEntity> connections;

				lock (_databaseConnectionsLock)
				{
					_databaseConnections = getDatabaseConnections();
					connections = _databaseConnections;
				}

				return connections;
			}
		}
		#endregion


		/// <summary>
		/// Null is treated as an empty string, then compared ordinally and case-sensitively. For
		/// example (null, "") gives true and ("tcp", "TCP") gives false.
		/// </summary>
		private static bool funkyEquals(string lhs,string rhs)
		{
            lhs = (null == lhs) ? string.Empty : lhs;
            rhs = (null == rhs) ? string.Empty : rhs;

            return (lhs == rhs);
		}

        /// <summary>
        /// A null or empty domain stands for "DefaultAuth". So (null, "") is true, and
        /// ("DefaultAuth", null) is also true, because the unnamed domain and the explicit default
        /// compare equal.
        /// </summary>
        private static bool domainsEqual(string lhs,string rhs)
        {
            lhs = (string.IsNullOrEmpty(lhs)) ? "DefaultAuth" : lhs;
            rhs = (string.IsNullOrEmpty(rhs)) ? "DefaultAuth" : rhs;

            return (lhs == rhs);
        }

		/// <summary>
		/// The definitions are loaded once and reused until clearDatabaseConnectionCache resets the
		/// field. The only caller runs under _databaseConnectionsLock through the
		/// DatabaseConnections getter.
		/// </summary>
		private List<Common.Objects.IOMRServerDefinition> GetFedServerOMRDefintitions()
		{
			if (_omrFedSvrConnnectionMap == null)
			{
				_omrFedSvrConnnectionMap = _omrServerDefinitionsService.GetDefinitions(Common.Objects.OMRServerDefinitionType.FederationServer);
			}

			return _omrFedSvrConnnectionMap;
		}

		/// <summary>
		/// Works in three phases. First it builds federation server objects from the stored
		/// definitions, keyed by name. Then it walks the DSN cursor, classifying each row and
		/// matching DHUB rows against those definitions. Last, it registers every definition left
		/// unmatched. The result list is filled only after all of this succeeds, so a
		/// DFDataAccessException anywhere returns an empty list. Other exception types propagate to
		/// the caller.
		/// </summary>
		private IList<Common.Objects.IEntity> getDatabaseConnections()
		{
			log.Debug("DataPresenter.getDatabaseConnections");
			DataAccess.DFDacCursor dac = null;
			DataAccess.DFDataSource dds = null;
			// Stays empty unless the whole try block completes; this is what the method returns
			// after a data access failure.
			var topLevelConnectionNodes = new List<Common.Objects.IEntity>();

			try
			{
				IList<Common.Objects.IDatabaseConnection> dataConnections = new List<Common.Objects.IDatabaseConnection>();
				var fedSvrConnections = new Dictionary<string, Common.Objects.IFedServerDatabaseConnectionObject>();

				// (1) Add any stored FedServer connections to a local dictionary...
				var defs = GetFedServerOMRDefintitions();

				if (defs != null)
				{
					// Each definition becomes a DATAHUB/DHUB node. Two definitions with the same
					// name make Dictionary.Add throw ArgumentException, which the
					// DFDataAccessException handler below does not catch.
					foreach (var def in defs)
					{
						Common.Objects.DatabaseConnectionDetailTypes fedServerConnectionDetailType = Common.Objects.DatabaseConnectionDetailTypes.DATAHUB;
						Common.Objects.DatabaseConnectionDetailTypes fedServerDetailColType = Common.Objects.DatabaseConnectionDetailTypes.DHUB;
						Common.Objects.IDatabaseFilterObject filtersFedServerObject = null;
						string fedDsnExpandingFedSvrConnection = "no";

						
						string fedSvrConnectionIconName = getIconName(fedServerDetailColType);		// Icon name

						Common.Objects.IFedServerDatabaseConnectionObject databaseObj =
							new FendeVel.Unity.DatabaseConnection.Objects.FedServerDatabaseConnectionObject(def.Name, 
								fedServerConnectionDetailType, fedServerDetailColType, 
								fedDsnExpandingFedSvrConnection, 
								def.Description, fedSvrConnectionIconName, filtersFedServerObject);

						// This is the same URI that registered DHUB DSNs get at the DHUB branch
						// below. A definition and its DSN are therefore addressed identically
						// whichever path adds them.
						databaseObj.PathURI = this._uriSVC.BuildHubPathURI("DHUB", null, null, null, null, "TKTS", def.Name);
						databaseObj.Port = def.Port;
						databaseObj.Server = def.Server;
						databaseObj.Description = def.Description;
						databaseObj.Domain = def.Domain;	
						databaseObj.ExpandFedDsn = true;
						databaseObj.CompressionType = 3;
						fedSvrConnections.Add(databaseObj.Name, databaseObj);
					}
				}

				// One data source serves the whole enumeration, including the per-row
				// GetRegisteredDSNInfo and GetConnectStringElement calls. It is disposed only
				// after phase three.
				dds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				
				// If we're expanding the FedServer DSNs, then we want to show the 'real' DSNs. Otherwise, we show the 'fed dsns', which are our aliases to the 'real' dsns.
				if (ExpandFedDsnConnections)
				{
					// Passing 0 rather than DAC_DSNLIST_FLAG_NOSYSCAT is the only difference
					// between the expanded and normal listings.
					dac = (DataAccess.DFDacCursor)dds.GetDataSourceList(DataAccess.DataSourceTypes.NONE, 0);
				}
				else
				{
					dac = (DataAccess.DFDacCursor)dds.GetDataSourceList(DataAccess.DataSourceTypes.NONE, DAC_DSNLIST_FLAG_NOSYSCAT);
				}

				// These are declared outside the loop, so values assigned for one row remain in
				// place for later rows unless they are reassigned. tmpCustomStr and domain are
				// reset for each non-ODBC row before its lookup.
				string tmpDesc = null;
				var tmpDbType = DataAccess.DataSourceTypes.ODBC;
				string srccnstr = null;
				string tmpCustomStr = null;
				string domain = "";
				string fileOverride = null;
				var connTypeRead = Common.Objects.DatabaseConnectionDetailTypes.CUSTOM;
				bool isFedEnumerated = true;

				// Cursor columns used: 0 is the DSN name, 1 the fallback description, 2 the
				// integer type, 3 a "true"/other flag for domain support, and 4 the meta
				// information tested against FEDDSN_IDENTIFIER.
				while (dac.Next() == DataAccess.CursorNextTypes.OK)
				{
					// Reset for every row, so a DSN without an ENUMERATEDSN element counts as
					// enumerable.
					int tmpConnTypeDac = dac.GetIntegerValue(2);
					isFedEnumerated = true;

					// Extract the connection from the cursor...
					string dsnName = dac.GetStringValue(0);
					string metaInfo = dac.GetStringValue(4);

					// The known connection type ENUM values are identical between UNITY and DAC typed enums
					if (convertDACtoDBTypes(tmpConnTypeDac) == Common.Objects.DatabaseConnectionDetailTypes.ODBC)
					{
						connTypeRead = Common.Objects.DatabaseConnectionDetailTypes.ODBC;
					}
					else
					{
						tmpCustomStr = null;
						domain = "";

						try
						{
							// Fills the type, description, connect string, domain and custom
							// string for the DSN. A failure here, or in the parsing below, is only
							// logged, and connTypeRead keeps the value it held before this row.
							dds.GetRegisteredDSNInfo(dsnName, out tmpDbType, out tmpDesc, out srccnstr, out domain, out tmpCustomStr, fileOverride);
							
							// Classification order: the SYSCAT meta marker gives FEDSVR. With no
							// custom string, an ODBC-typed DSN gives SQLITE and anything else
							// gives CUSTOM. With a custom string, its DFTYPE element decides.
							if (FEDDSN_IDENTIFIER == metaInfo)
							{
								connTypeRead = Common.Objects.DatabaseConnectionDetailTypes.FEDSVR;
							}
							else if (tmpCustomStr == null)
							{
								if (tmpDbType == DataAccess.DataSourceTypes.ODBC)
								{
									connTypeRead = Common.Objects.DatabaseConnectionDetailTypes.SQLITE;
								}
								else
								{
									connTypeRead = Common.Objects.DatabaseConnectionDetailTypes.CUSTOM;
								}
							}
							else
							{
								// Reads the DFTYPE element, which CreateRegisteredDSN and
								// CreateRegisteredHubDSN write as "DFTYPE=<type>;". For example,
								// "DFTYPE=DHUB;ENUMERATEDSN=FALSE;" yields DHUB here and a false
								// isFedEnumerated below.
								string typeParam = dds.GetConnectStringElement(tmpCustomStr, "DFTYPE");

								if (null != typeParam && typeParam.Length > 0)
								{
									// Enum.Parse ignores case, so "dhub" also maps to DHUB. An
									// unknown name throws ArgumentException, which the catch below
									// logs.
									connTypeRead = (Common.Objects.DatabaseConnectionDetailTypes)Enum.Parse(typeof(Common.Objects.DatabaseConnectionDetailTypes), typeParam, true);
								}

								string isFedDsnEnumerable = dds.GetConnectStringElement(tmpCustomStr, "ENUMERATEDSN");

								if (null != isFedDsnEnumerable && isFedDsnEnumerable.Length > 0)
								{
									// The comparison is ordinal and case-sensitive, so only the
									// exact text "FALSE" switches enumeration off. Any other
									// non-empty value switches it on.
									if(isFedDsnEnumerable.Equals("FALSE"))
									{
										isFedEnumerated = false;
									}
									else
									{
										isFedEnumerated = true;
									}
								}
							}
						}
						catch (Exception e)
						{
							log.Debug(e.Message);
						}
					}

					// Handle registered fed dsns
					bool addRegDSN = true;
					
					// DHUB rows are never added as plain DSNs here. They are matched against the
					// stored federation definitions, and fall back to a plain entry only when no
					// definition exists and expansion is on.
					if (connTypeRead == Common.Objects.DatabaseConnectionDetailTypes.DHUB)
					{
						// Mark the fed svr connection as found...
						addRegDSN = false;
						Common.Objects.IFedServerDatabaseConnectionObject fedSvrConn;

						// The dictionary key is the object's Name. Reaching the test below
						// therefore means the DSN name and the definition name are equal. The
						// DFXSERVER element of the registered connect string must then equal that
						// name too.
						if (fedSvrConnections.TryGetValue(dsnName, out fedSvrConn))
						{
							// All of the following must agree with the registered DSN before the
							// definition counts as already registered: driver, protocol and
							// connect options (null taken as empty), domain (empty taken as
							// "DefaultAuth") and description.
							if (fedSvrConn.Name == dds.GetConnectStringElement(srccnstr, "DFXSERVER") 
								&& funkyEquals(fedSvrConn.Driver, dds.GetConnectStringElement(srccnstr, "DRIVER"))
								&& funkyEquals(fedSvrConn.Protocol, dds.GetConnectStringElement(srccnstr, "PROTOCOL"))
								&& funkyEquals(fedSvrConn.Conopts, dds.GetConnectStringElement(srccnstr, "CONOPTS"))
								&& domainsEqual(fedSvrConn.Domain, domain)
								&& funkyEquals(fedSvrConn.Description, tmpDesc))
							{
								// The registered DSN matches the stored definition, so it does not need to be registered again
								fedSvrConnections.Remove(dsnName);
								dataConnections.Add(fedSvrConn);
							}
							else
							{
								// On a mismatch the definition stays in fedSvrConnections, so
								// phase three registers it again. Only a non-empty COMPRESS value
								// from the existing DSN is first copied onto the definition
								// object.
								string dsnCompressionType = dds.GetConnectStringElement(srccnstr, "COMPRESS");

								if (0 != dsnCompressionType.Length)
								{
									fedSvrConn.CompressionType = Convert.ToInt16(dsnCompressionType);
								}
							}

							// Whether matched or not, the definition takes its enumeration setting
							// from the registered DSN. Phase three passes this flag to
							// CreateRegisteredHubDSN, which writes ENUMERATEDSN=FALSE again, so
							// the setting survives a re-registration.
							fedSvrConn.ExpandFedDsn = isFedEnumerated;
						}
						else if(_expandFedDsnConnections)
						{
							// With expansion on, a DHUB DSN that has no stored definition is
							// listed as an ordinary connection. Without expansion it is skipped
							// with a warning.
							addRegDSN = true;
						}
						else
						{
							log.Warn("Skipped fed svr dsn: " + dsnName);
						}
					}

					if (addRegDSN)
					{
						// Types missing from the icon dictionary get an empty icon name.
						// getIconName explains which those are.
						string iconName = getIconName(connTypeRead);

						string isDomainSupported = "no";

						if (dac.GetStringValue(3) == "true")
						{
							isDomainSupported = "yes";
						}

						if (tmpDesc == null || tmpDesc.Length > 0)
						{
							tmpDesc = dac.GetStringValue(1);
						}

						// Filters are stored per DSN name and per connection family: ODBC for ODBC
						// DSNs and DATAHUB for every other type. The same string is then passed to
						// DatabaseConnectionObject as its filter type.
						Common.Objects.IDatabaseFilterObject filtersObject = null;
						Common.Objects.DatabaseConnectionDetailTypes filterConnType = Common.Objects.DatabaseConnectionDetailTypes.DATAHUB;

						if (connTypeRead == Common.Objects.DatabaseConnectionDetailTypes.ODBC)
						{
							filterConnType = Common.Objects.DatabaseConnectionDetailTypes.ODBC;
						}

						// The filter object is attached only when the filter service reports one
						// for this name and family; otherwise the connection carries a null
						// Filter.
						if (_svcFilter.IsFilterDefined(dsnName, filterConnType.ToString()))
						{
							filtersObject = _svcFilter.GetFilterObject(dsnName, filterConnType.ToString());
						}

						// The first type argument is the family (ODBC or DATAHUB), and the second
						// is the detailed classification read above. SetAdditonalInfo,
						// GetDatabaseConnectionsByType and GetChildren all key on that detailed
						// type.
						Common.Objects.IDatabaseConnection database = new Windows.Forms.Objects.DatabaseConnectionObject(dsnName, filterConnType, connTypeRead, isDomainSupported, tmpDesc, iconName, filtersObject);
						database.ExpandFedDsn = isFedEnumerated;
						SetAdditonalInfo(database, domain, tmpDesc, srccnstr);
						// DSN URIs use "TKTS" for every non-ODBC type, matching the "DFTK" to
						// "TKTS" rewrite applied when catalog, schema and table URIs are built.
						var dbDacType = "TKTS";

						if (connTypeRead == Common.Objects.DatabaseConnectionDetailTypes.ODBC)
						{
							dbDacType = "ODBC";
						}

						// DHUB entries get a hub URI like the stored definitions, so a plain DHUB
						// entry and a definition with the same name resolve to the same address.
						if (connTypeRead.Equals(Common.Objects.DatabaseConnectionDetailTypes.DHUB))
						{ 
							database.PathURI = this._uriSVC.BuildHubPathURI("DHUB", null, null, null, null, "TKTS", dsnName);
						}
						else
						{
							database.PathURI = this._uriSVC.BuildPathURI("DSN", "", "", "", dsnName, dbDacType);
						}
						
						dataConnections.Add(database);
					}
				}

				// (3) Add any stored FedServer connections that were not found in the Unity space
				foreach (var svrConn in fedSvrConnections.Values)
				{
					// Phase three: only definitions never matched, or matched with differing
					// attributes, remain here. A definition whose registration fails is logged and
					// left out of the result rather than shown unregistered.
					string overrideFileName = null;
					string domain1 = svrConn.Domain;
					string description = svrConn.Description;
					string dsnConnString = svrConn.createAttributesConnectionString();

					// The first argument is not passed on; CreateRegisteredHubDSN always registers
					// DFHUB, strips credentials and writes DFTYPE=DHUB, so the next enumeration
					// classifies the new DSN as DHUB.
					if (CreateRegisteredHubDSN(DataAccess.DataSourceTypes.DFHUB, svrConn.Name, description, dsnConnString, domain1, overrideFileName, svrConn.ExpandFedDsn))
					{
						log.Debug("Federation Server Create connection dsn");
						dataConnections.Add(svrConn);
					}
					else
					{
						log.Error("Federation Server Create connection dsn failed");
					}
				}


				// dac and dds are set to null after disposal so that the catch block below skips
				// them.
				dac.Dispose();
				
				dac = null;

				dds.Dispose();
				dds = null;

				// Copying happens last, so the returned list is either the complete enumeration or
				// empty.
				foreach (Common.Objects.IEntity tmpDc in dataConnections)
				{
					topLevelConnectionNodes.Add(tmpDc);
				}
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				// Only data access failures are handled here. The cursor and data source are
				// disposed, and the method goes on to return the empty result list.
				log.Error(null, dataAccessException);

				if (null != dac)
				{
					dac.Dispose();
				}

				if (null != dds)
				{
					dds.Dispose();
				}
			}

			return topLevelConnectionNodes;
		}

		/// <summary>
		/// Lookup failures and types missing from the dictionary both yield "". For example FEDSVR
		/// gives "FEDDSN", while ROOT and HDSN, which have no entry, give "".
		/// </summary>
		private string getIconName(Common.Objects.DatabaseConnectionDetailTypes dbConnectionDetailType)
		{
			string iconName = "";
			string tmpIconName = "";
			try
			{
				if (this.getIconTypeDictionary().TryGetValue(dbConnectionDetailType, out tmpIconName))
				{
					iconName = tmpIconName;
				}
			}
			catch (Exception e)
			{
				log.Debug(e.Message);
			}

			return iconName;
		}

		#region Cache Models

		/// <summary>
		/// Does a linear scan comparing each key with name + "." + type, ordinal and
		/// case-sensitive. It returns the first entry equal to that text, or null. For example, ID
		/// "42" and type "DHUB" look for "42.DHUB".
		/// </summary>
		private DatabaseConnectionService._ConnectionInfo GetConnectionFromDictionary(string name, string type)
		{
			foreach (var conn in _connectionDict)
			{
				if (conn.Key.Equals(name + "." + type))
				{
					return conn.Value;
				}
			}

			return null;
		}

		/// <summary>
		/// _connectionDict is static, so this clears the cached child lists of every instance, not
		/// just this one.
		/// </summary>
		public void RefreshCache() {
			if(null != _connectionDict)
			{
				_connectionDict.Clear();
			}
		}

		/// <summary>
		/// Drops every cache entry whose key starts with name (ordinal, case-sensitive); type is
		/// not consulted. Name "Sales" removes "Sales.DHUB" and "Sales.CATALOG", and also
		/// "SalesEU.SCHEMA", since that key starts with the same text. A null name throws before
		/// the try block.
		/// </summary>
		public void UpdateDictionaryItem(string name, string type)
		{
			int nameLength = name.Length;
			IList<string> removeKeys = new List<string>();

			try
			{
				// Matching keys are collected first and removed in a second pass, because removing
				// from a Dictionary while enumerating it throws InvalidOperationException. Any
				// exception in either pass is swallowed.
				foreach (KeyValuePair<string, _ConnectionInfo> tmpDescendants in _connectionDict)
				{
					if (tmpDescendants.Key.Length >= nameLength && tmpDescendants.Key.Substring(0, nameLength) == name)
					{
						removeKeys.Add(tmpDescendants.Key);
					}
				}

				foreach (string removeKey in removeKeys)
				{
					if (_connectionDict.ContainsKey(removeKey))
					{
						_connectionDict.Remove(removeKey);
					}
				}
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Replaces any existing entry for the same ID and level, so the latest fetch wins. The
		/// lock is held across the remove and add so the two steps do not interleave with another
		/// writer.
		/// </summary>
		private void BuildConnectionDictionary(string name, string type, IList<Common.Objects.IEntity> entities)
		{
			// Create a manager class instance to introduce data...
			_ConnectionInfo _connectionInfoInstance = new _ConnectionInfo(entities);

			try
			{
				lock (_connectionDictLock)
				{
					if (_connectionDict.ContainsKey(name + "." + type))
					{
						_connectionDict.Remove(name + "." + type);
					}

					_connectionDict.Add(name + "." + type, _connectionInfoInstance);
				}
			}
			catch (Exception)
			{

			}
		}

		#endregion
		/// <summary>
		/// The description is always overwritten. The domain is copied only for DHUB, LDSN and
		/// ODBCPROXY detail types; for every other type IsDomainSupported becomes false and Domain
		/// keeps whatever value the object already had.
		/// </summary>
		private void SetAdditonalInfo(Common.Objects.IDatabaseConnection conn, string domain, string description, string connectionString)
		{
			Common.Objects.DatabaseConnectionDetailTypes connType = conn.DbConnectionDetailColType;

			if (connType.Equals(Common.Objects.DatabaseConnectionDetailTypes.DHUB) || connType.Equals(Common.Objects.DatabaseConnectionDetailTypes.LDSN) || connType.Equals(Common.Objects.DatabaseConnectionDetailTypes.ODBCPROXY))
			{
				conn.IsDomainSupported = true;
				conn.Domain = domain;
			}
			else
			{
				conn.IsDomainSupported = false;
			}

			conn.Description = description;			
		}

		/// <summary>
		/// Reads DatabaseConnections, so each call runs a full enumeration. Every entity is cast to
		/// IDatabaseConnection. A connection is added once for each element of lTypes equal to its
		/// detail type, so lTypes [DHUB, DHUB] returns every DHUB connection twice.
		/// </summary>
		public IList<Common.Objects.IDatabaseConnection> GetDatabaseConnectionsByType(IList<Common.Objects.DatabaseConnectionDetailTypes> lTypes)
		{
			IList<Common.Objects.IEntity> entities = DatabaseConnections;
			IList<Common.Objects.IDatabaseConnection> connections = new List<Common.Objects.IDatabaseConnection>();


			for (int i = 0; i < entities.Count; i++)
			{
				Common.Objects.IDatabaseConnection conn = (Common.Objects.IDatabaseConnection)entities.ElementAt(i);

				for (int j = 0; j < lTypes.Count; j++)
				{
					Common.Objects.DatabaseConnectionDetailTypes type = lTypes.ElementAt(j);

					if (conn.DbConnectionDetailColType.Equals(type))
					{
						connections.Add(conn);
					}
				}
			}

			return connections;
		}

		#region Implementation of IDatabaseConnectionService (continued)
		/// <summary>
		/// When expandFedDsnConnections is false, the result is a type filter, or all connections
		/// when lTypes is null or empty. When it is true, work is done only if lTypes contains
		/// FEDSVR; otherwise an empty list is returned.
		/// </summary>
		public IList<Common.Objects.IDatabaseConnection> GetDatabaseConnectionsWithCredentialsIndicator(bool expandFedDsnConnections, IList<Common.Objects.DatabaseConnectionDetailTypes> lTypes)
		{
			IList<Common.Objects.IDatabaseConnection> connections = new List<Common.Objects.IDatabaseConnection>();
			bool popupsHubDSN = expandFedDsnConnections;

			if (!popupsHubDSN)
			{
				if (lTypes != null && lTypes.Count > 0)
				{
					return GetDatabaseConnectionsByType(lTypes);
				}

				foreach (Common.Objects.IDatabaseConnection conn in DatabaseConnections)
				{
					connections.Add(conn);
				}

				return connections;
			}
			
			// Runs three full enumerations. The first has expansion on and collects FEDSVR
			// entries; the second has it off and collects DHUB entries; the third, also with
			// expansion off, collects the remaining requested types.
			if (lTypes != null && lTypes.Contains(Common.Objects.DatabaseConnectionDetailTypes.FEDSVR))
			{
				ExpandFedDsnConnections = true;
				IList<Common.Objects.IDatabaseConnection> fedsevers;
				IList<Common.Objects.DatabaseConnectionDetailTypes> tmpDbDetailTypes = new List<Common.Objects.DatabaseConnectionDetailTypes>();

				tmpDbDetailTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.FEDSVR);
				// Expansion is on for this call, so getDatabaseConnections requests the list with
				// flag 0, which is where rows carrying the SYSCAT marker can appear as FEDSVR.
				fedsevers = GetDatabaseConnectionsByType(tmpDbDetailTypes);

				if (fedsevers.Count > 0)
				{
					tmpDbDetailTypes = new List<Common.Objects.DatabaseConnectionDetailTypes>();
					tmpDbDetailTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.DHUB);
                    ExpandFedDsnConnections = false;
                    // Expansion is now off, so DHUB DSNs without a stored definition are skipped.
                    // Only hubs backed by a definition can pair with a federation DSN below.
                    IList<Common.Objects.IDatabaseConnection> dhubs = GetDatabaseConnectionsByType(tmpDbDetailTypes);

					foreach (Common.Objects.IDatabaseConnection fedObj in fedsevers)
					{
						string fedSvrName = fedObj.Name;

						// The hub name is the text before the dash, minus the character just
						// before it, trimmed. "Hub1 - orders" has its dash at index 5,
						// Substring(0, 4) gives "Hub1", and that is compared with the DHUB names.
						// A name with no dash makes Substring throw ArgumentOutOfRangeException.
						int dashPos = fedSvrName.IndexOf("-");

						string dhubOrigName = fedSvrName.Substring(0, dashPos - 1).Trim();

						foreach (Common.Objects.IDatabaseConnection dhObj in dhubs)
						{
							if (dhObj.Name == dhubOrigName)
							{
								// A federation DSN inherits "yes" when its hub has saved
								// credentials or a non-empty domain. Federation DSNs whose hub is
								// not found are left out of the result.
								if (dhObj.SavedCredentials == "yes" || (null != dhObj.Domain && dhObj.Domain.Length > 0))
								{
									fedObj.SavedCredentials = "yes";
								}

								connections.Add(fedObj);
								break;
							}
						}
					}
				}

				// The flag stays false after the call whatever its previous value was, and later
				// enumerations see that.
				ExpandFedDsnConnections = false;
				// This removes FEDSVR from the caller's own list, so the caller sees lTypes
				// changed after the call returns.
				lTypes.Remove(Common.Objects.DatabaseConnectionDetailTypes.FEDSVR);

				// The other requested types are added as well, and "yes" is set for any of them
				// that has a domain, in the same way as for federation DSNs.
				foreach (Common.Objects.IDatabaseConnection conn in GetDatabaseConnectionsByType(lTypes))
				{
					if (conn.SavedCredentials == "yes" || (null != conn.Domain && conn.Domain.Length > 0))
					{
						conn.SavedCredentials = "yes";
					}

					connections.Add(conn);
				}
			}

			return connections;
		}
		#endregion

		/// <summary>
		/// A type string equal to ODBC lists ODBC sources; anything else lists DFHUB sources. The
		/// first exact, case-sensitive name match supplies cursor column 4. The result is "" when
		/// no name matches and null after a data access failure.
		/// </summary>
		public string GetDsnDescription(string dsnName, string type)
		{
			DataAccess.DataSourceTypes connType = DataAccess.DataSourceTypes.DFHUB;

			if (type == Common.Objects.DatabaseConnectionDetailTypes.ODBC.ToString())
			{
				connType = DataAccess.DataSourceTypes.ODBC;
			}

			DataAccess.DFDacCursor dac = null;
			DataAccess.DFDataSource dds = null;
			string _desc = "";

			try
			{
				dds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				dac = (DataAccess.DFDacCursor)dds.GetDataSourceList(connType, DAC_DSNLIST_FLAG_NOSYSCAT);

				while (dac.Next() == DataAccess.CursorNextTypes.OK)
				{
					if (dac.GetStringValue(0).Equals(dsnName))
					{
						_desc = dac.GetStringValue(4);
						break;
					}
				}

				dac.Dispose();
				dac = null;
				dds.Dispose();
				dds = null;
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Error(null, dataAccessException);

				if (null != dac)
				{
					dac.Dispose();
				}

				if (null != dds)
				{
					dds.Dispose();
				}

				return null;
			}

			return _desc;
		}

		//Determines the detail connection type of a registered DSN from its connect string.
		private Common.Objects.DatabaseConnectionDetailTypes convertDBtoDetailConnectionType(DataAccess.DFDataSource source, string name)
		{
			// Classifies a DFHUB DSN by its registration. An ODBC type gives ODBCPROXY. Connect
			// options whose DRIVER is SYSCAT give DHUB, and connect options with a DSN element
			// give LDSN. Anything else, including a failed lookup, gives DATAHUB.
			Common.Objects.DatabaseConnectionDetailTypes conn = Common.Objects.DatabaseConnectionDetailTypes.DATAHUB;

			string connString = "";
			string description;
			string domain;
			DataAccess.DataSourceTypes dbconntype = DataAccess.DataSourceTypes.DFHUB;

			try
			{
				source.GetRegisteredDSNInfo(name, out dbconntype, out description, out connString,out domain);
			}
			catch (DataAccess.DFDataAccessException dacE)
			{
				log.Error(dacE.Message);
				return Common.Objects.DatabaseConnectionDetailTypes.DATAHUB;
			}

			if (dbconntype.Equals(DataAccess.DataSourceTypes.ODBC))
			{
				return Common.Objects.DatabaseConnectionDetailTypes.ODBCPROXY;
			}

			// The public GetConnectStringElement returns "" for a null or empty input, so a DSN
			// without connect options falls through to DATAHUB.
			string custom = GetConnectStringElement(connString,"CONOPTS");

			if (custom.Length > 0)
			{
				//syscat
				string driver = GetConnectStringElement(custom, "DRIVER");

				if (driver.Equals("SYSCAT"))
				{
					conn = Common.Objects.DatabaseConnectionDetailTypes.DHUB;
				}
				else if (GetConnectStringElement(custom, "DSN").Length > 0)
				{
					//dsn proxy
					conn = Common.Objects.DatabaseConnectionDetailTypes.LDSN;
				}
			}

			return conn;
		}

		/// <summary>
		/// Only the exact text "ODBC" from DbDACType selects ODBC; every other value, DFTK
		/// included, connects as DFHUB.
		/// </summary>
		private DataAccess.DataSourceTypes convertDBtoDACTypes(Common.Objects.IDatabaseConnection database)
		{
			DataAccess.DataSourceTypes type;

			if (database.DbDACType.ToString().Equals("ODBC"))
			{
				type = DataAccess.DataSourceTypes.ODBC;
			}
			else
			{
				type = DataAccess.DataSourceTypes.DFHUB;
			}

			return type;
		}

		//Converts DAC Types to Unity types
		public Common.Objects.DatabaseConnectionDetailTypes convertDACtoDBTypes(int dactype)
		{
			// Enum.ToObject reinterprets the cursor integer as a detail type without range checks.
			// Only the value equal to DATAHUB maps to DATAHUB; every other value, including
			// undefined ones, maps to ODBC.
			if (Enum.ToObject(typeof(Common.Objects.DatabaseConnectionDetailTypes), dactype).Equals(Common.Objects.DatabaseConnectionDetailTypes.DATAHUB))
			{
				return Common.Objects.DatabaseConnectionDetailTypes.DATAHUB;
			}
			else
			{
				return Common.Objects.DatabaseConnectionDetailTypes.ODBC;
			}
		}


		/// <summary>
		/// GetDhDSN stops after the hub DSN whose name equals the hub's own name and caches the
		/// list it built. This method returns null in every case, and failures are only logged.
		/// </summary>
		public IList<Common.Objects.IEntity> GetDSNSchemas(Windows.Forms.Objects.DataHubConnectionObject hub)
		{
			try
			{
				this.GetDhDSN(hub, 0, hub.Name);
			}
			catch (Exception ex)
			{
				log.Error(ex.Message);
			}

			return null;
		}

		/// <summary>
		/// Passed as the owner window to every prompting connect in this class. Leaving it at
		/// IntPtr.Zero gives dialogs no owner.
		/// </summary>
		public IntPtr MainWindowHandle
		{
			get
			{
				return _mainWindowHandle;
			}
			set { _mainWindowHandle = value; }
		}

		public IList<Common.Objects.IEntity> GetCatalogs(Common.Objects.IEntity dbase)
		{
			return GetCatalogs(dbase, true);
		}

		/// <summary>
		/// A cached list is reused only if its first child is a container with a non-empty Catalog.
		/// Otherwise the catalogs are fetched again and replace the cache entry for this ID and
		/// detail type.
		/// </summary>
		public IList<Common.Objects.IEntity> GetCatalogs(Common.Objects.IEntity dbase, bool prompt)
		{
			log.Info("Retrieving Catalogs...");
			Common.Objects.IDatabaseConnection db = (Common.Objects.IDatabaseConnection)dbase;
			_ConnectionInfo conn = null;
			// The cache level is the connection's detail type, such as "DHUB" or "ODBC".
			// GetSchemas and GetTables look up the same connection ID with the same key, and their
			// type checks on children[0] tell the levels apart.
			string key = db.DbConnectionDetailColType.ToString();
			conn = GetConnectionFromDictionary(dbase.ID, key);

			if (conn != null && conn.children[0] is Common.Objects.IDatabaseContainer)
			{
				Common.Objects.IDatabaseContainer tmpDC = conn.children[0] as Common.Objects.IDatabaseContainer;

				if (tmpDC.Catalog != null && tmpDC.Catalog.Length > 0)
				{
					return conn.children;
				}
			}

			DataAccess.DFDacCursor dac = null;
			DataAccess.DFDataSource dds = null;

			// Eliminating long object lists
			int maxObsCount = 0;
			// A limit applies only when the value is positive. With a filter object, its MaxObs is
			// used only when the max-obs option is checked; without one, the global
			// DbDefaultFilterSize applies. A value of 0 means no limit.
			bool maxObsChecked = false;

			if (null != db.Filter)
			{
				if (db.Filter.IsMaxObsFilterChecked)
				{
					maxObsCount = db.Filter.MaxObs;
					maxObsChecked = maxObsCount > 0;
				}
			}
			else
			{
				maxObsCount = Unity.Common.Properties.Settings.Default.DbDefaultFilterSize;
				maxObsChecked = maxObsCount > 0;
			}

			Windows.Forms.Objects.DataHubConnectionObject dbase_hub = null;

			DataAccess.DFConnection cnn = null;
			dds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();

			// HDSN nodes carry their own connect string from the federation server and connect
			// with it directly. Other nodes connect by DSN name through the credential cache, with
			// or without a prompt.
			if (db.DbConnectionDetailColType.ToString().Equals(Common.Objects.DatabaseConnectionDetailTypes.HDSN.ToString()))
			{
				dbase_hub = dbase as Windows.Forms.Objects.DataHubConnectionObject;
				log.Info("Connect to DAC to get a list of Catalogs");
				cnn = (DataAccess.DFConnection)dds.Connect((dbase_hub.ConnectString));
			}
			else
			{
				log.Info("Connect to DAC to get a list of Catalogs");

				if (prompt)
				{
					cnn = (DataAccess.DFConnection)dds.ConnectWithCache(db.Name, convertDBtoDACTypes(db), MainWindowHandle);
				}
				else
				{
					cnn = (DataAccess.DFConnection)dds.ConnectWithCacheNoPrompt(db.Name, convertDBtoDACTypes(db));
				}
			}

			try
			{
				// The DBMS type is learned from the first open connection and stored on the
				// connection object, so later calls skip GetDBMSType.
				if (db.DbType.Equals(Common.Objects.DatabaseTypes.UNKNOWN))
				{
					Common.Objects.DatabaseTypes dbType = cnn.GetDBMSType();
					db.DbType = dbType;
				}

				log.Info("Build Catalog Cursor");
				// The read loop below only collects names. curFilter changes only in the second
				// loop, so every catalog row is read before any catalog is checked.
				dac = (DataAccess.DFDacCursor)cnn.GetCatalogList();
				IList<Common.Objects.IEntity> catalogs = new List<Common.Objects.IEntity>();
				int curFilter = 0;
				IList<string> tmpCatalogs = new List<string>();
				log.Info("Loop thru catalog cursor");

				while (dac.Next() == DataAccess.CursorNextTypes.OK && curFilter >= 0)
				{
					string tmpName = dac.GetStringValue(0);
					tmpCatalogs.Add(tmpName);
					log.Info("Looping");
				}

				//Need to close the original cursor to release lock on database
				if (null != dac)
				{
					dac.Dispose();
					log.Info("Closing/Disposing of Catalog cursor");
				}

				// Each collected catalog is kept only if SetCurrentCatalog succeeds on this
				// connection, so catalogs the driver refuses to switch to are left out of the
				// result.
				for (int i = 0; i < tmpCatalogs.Count; i++)
				{
					string tmpName = tmpCatalogs[i];
					
					//There are times when the driver does not allow a connection to a catalog,
					//therefore we check the catalog.
					log.Info("Setting current catalog");
					if (cnn.SetCurrentCatalog(tmpName))
					{
						string tmpFullName = tmpName;
						Common.Objects.IDatabaseContainer catalogEntity = new FendeVel.Unity.DatabaseConnection.Objects.DatabaseContainerObject(tmpName, db, "Catalog", tmpFullName);
						string dbDacType = db.DbDACType.ToString();

						// "DFTK" is written as "TKTS" in URIs, the same rewrite GetSchemas,
						// GetTables and GetSchemaContainerObject apply, so every node under a
						// connection uses one DAC type string.
						if (dbDacType.Equals("DFTK"))
						{
							dbDacType = "TKTS";
						}

						if (null == dbase_hub)
						{
							catalogEntity.PathURI = this._uriSVC.BuildPathURI("Catalog", "", "", tmpFullName, db.Name, dbDacType);
						}
						else
						{
							catalogEntity.PathURI = this._uriSVC.BuildHubPathURI("Catalog", "", "", tmpFullName, db.Name, dbDacType, dbase_hub.DataHubDsnName);
						}

						catalogs.Add(catalogEntity);

						if (maxObsChecked)
						{
							curFilter ++;

							if (curFilter >= maxObsCount)
							{
								curFilter = -1;  // Artificially cause exit from this loop
							}
						}
					}
				}

				dac.Dispose();
				dds.Dispose();
				
				if (null != cnn)
				{
					cnn.Dispose();
					cnn = null;
				}

				// Empty results are not cached, so the next call queries the database again; this
				// also keeps every cached list non-empty for the children[0] checks.
				if (catalogs != null && catalogs.Count > 0)
				{
					BuildConnectionDictionary(dbase.ID, key, catalogs);
				}
				
				return catalogs;
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				if (null != dac)
				{
					dac.Dispose();
				}

				if (null != dds)
				{
					dds.Dispose();
				}

				if (null != cnn)
				{
					cnn.Dispose();
					cnn = null;
				}

				log.Debug("NOTE:  No catalog found for " + db.Name);
				DataAccess.DFErrorTypes errorType = dataAccessException.ErrorType;

				// All catalog data access failures reach the caller after the cursor, data source
				// and connection have been disposed, which GetChildren then rethrows.
				throw dataAccessException;
			}
		}

		// Check to see if Filter objects are defined for this instance.
		public bool IsSchemaFilterDefined(Common.Objects.IEntity entity)
		{
			// A container is judged by its parent connection's filter. Any other entity is cast to
			// IDatabaseConnection, which throws InvalidCastException for tables. GetChildren uses
			// a true result to return null instead of falling through to tables.
			Common.Objects.IDatabaseConnection db = null;

			if (entity is Common.Objects.IDatabaseContainer)
			{
				Common.Objects.IDatabaseContainer tmpDC = entity as Common.Objects.IDatabaseContainer;
				db = tmpDC.DBase;
			}
			else
			{
				db = (Common.Objects.IDatabaseConnection)entity;
			}

			if (null == db.Filter)
			{
				return false;
			}

			if (!db.Filter.IsSchemaFilterChecked)
			{
				return false;
			}

			return true;
		}

        /// <summary>
        /// Filters are stored by connection name and Type, so the old name has to be passed when a
        /// connection is renamed or removed.
        /// </summary>
        public void DeleteFilter(Common.Objects.IDatabaseConnection conn, string oldname)
        {
            _svcFilter.DeleteFilter(oldname, conn.Type);
            return;
        }

		public IList<Common.Objects.IEntity> GetSchemas(Common.Objects.IEntity dbase)
		{
			return GetSchemas(dbase, true);
		}

		/// <summary>
		/// Fetches schemas for a connection, or for one catalog when given a catalog container.
		/// Include or exclude filtering and the max-obs limit are applied while reading, and a
		/// non-empty result is cached under the connection or catalog ID.
		/// </summary>
		public IList<Common.Objects.IEntity> GetSchemas(Common.Objects.IEntity dbase, bool prompt)
		{
			_ConnectionInfo conn = null;

			string key = "";

			// A container here is a catalog node, cached at level "CATALOG"; a connection uses its
			// detail type, the same key GetCatalogs uses for it.
			if (dbase is Common.Objects.IDatabaseContainer)
			{
				key = "CATALOG";
			}
			else
			{
				Common.Objects.IDatabaseConnection db1 = dbase as Common.Objects.IDatabaseConnection;
				key = db1.DbConnectionDetailColType.ToString();
			}

			// Only a cached list whose first element is a "Schema" container is reused, because
			// the same key may hold the connection's catalogs.
			conn = GetConnectionFromDictionary(dbase.ID, key);

			if (conn != null)
			{
				if (conn.children[0] is Common.Objects.IDatabaseContainer)
				{
					Common.Objects.IDatabaseContainer tmpDC = conn.children[0] as Common.Objects.IDatabaseContainer;
					
					if (tmpDC.Type.Equals("Schema"))
					{
						return conn.children;
					}
				}
			}

			log.Info("Retrieving Schemas...");
			Common.Objects.IDatabaseFilterObject filtersObject = null;
			// Declaration
			DataAccess.DFDacCursor dac = null;
			DataAccess.DFDataSource dds = null;

			// Eliminating long object lists
			int maxObsCount = 0;
			bool maxObsChecked = false;
			bool schemaChecked = false;
			bool catalogChecked = false;
			string catalogname = "";
			Common.Objects.IDatabaseConnection dataConnection = null;

			if (dbase is Common.Objects.IDatabaseContainer)
			{
				Common.Objects.IDatabaseContainer db = dbase as Common.Objects.IDatabaseContainer;
				dataConnection = db.DBase;
				catalogChecked = true;
				catalogname = dbase.Name;
			}
			else
			{
				dataConnection = (Common.Objects.IDatabaseConnection)dbase;
			}

			// Schema filtering needs the schema or max-obs option checked; a filter with neither
			// checked means no limit at all. The global default size applies only when the
			// connection has no filter object.
			if (null != dataConnection.Filter)
			{
				if (dataConnection.Filter.IsSchemaFilterChecked || dataConnection.Filter.IsMaxObsFilterChecked)
				{
					filtersObject = dataConnection.Filter;
					schemaChecked = filtersObject.IsSchemaFilterChecked;
					if (dataConnection.Filter.IsMaxObsFilterChecked)
					{
						maxObsCount = filtersObject.MaxObs;
						maxObsChecked = maxObsCount > 0;
					}
				}
			}
			else
			{
				maxObsCount = Unity.Common.Properties.Settings.Default.DbDefaultFilterSize;
				maxObsChecked = maxObsCount > 0;
			}


			Windows.Forms.Objects.DataHubConnectionObject dbase_hub = null;
			DataAccess.DFConnection cnn = null;

			dds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
			// The detail type is compared as a string; only HDSN uses the stored connect string.
			if (dataConnection.DbConnectionDetailColType.ToString().Equals(Common.Objects.DatabaseConnectionDetailTypes.HDSN.ToString()))
			{
				dbase_hub = dataConnection as Windows.Forms.Objects.DataHubConnectionObject;
				cnn = (DataAccess.DFConnection)dds.Connect((dbase_hub.ConnectString));
			}
			else
			{
				if (prompt)
				{
					cnn = (DataAccess.DFConnection)dds.ConnectWithCache(dataConnection.Name, convertDBtoDACTypes(dataConnection), MainWindowHandle);
				}
				else
				{
					cnn = (DataAccess.DFConnection)dds.ConnectWithCacheNoPrompt(dataConnection.Name, convertDBtoDACTypes(dataConnection));
				}
			}

			try
			{
				if (dataConnection.DbType.Equals(Common.Objects.DatabaseTypes.UNKNOWN))
				{
					Common.Objects.DatabaseTypes dbType = cnn.GetDBMSType();
					dataConnection.DbType = dbType;
				}

				// For a catalog node, the catalog is made current before GetSchemaList so that the
				// list is scoped to it.
				if(catalogChecked)
				{
					cnn.SetCurrentCatalog(catalogname);
				}

				dac = (DataAccess.DFDacCursor)cnn.GetSchemaList();
				IList<Common.Objects.IEntity> schemas = new List<Common.Objects.IEntity>();
				int curFilter = 0;

				while (dac.Next() == DataAccess.CursorNextTypes.OK && curFilter >= 0)
				{
					// Column 1 holds the schema name; rows with an empty name are skipped and do
					// not count towards the limit.
					string tmpName = dac.GetStringValue(1);

					if (tmpName.Length != 0)
					{
						string catalog = catalogname;
						cnn.GetDBMSType();

						if (schemaChecked)
						{
							bool fIncl = false;
							bool fExcl = false;

							// SchemaFilter 1 means exclude: names matching an entry are skipped.
							// Any other value means include: only matching names are kept. Skipped
							// names do not count towards the limit.
							if (filtersObject.SchemaFilter == 1)
							{
								// Exclude
								if (!SchemaExcludeFilter(tmpName, filtersObject))
								{
									fIncl = true;
								}
								else
								{
									fIncl = false;
									continue;
								}
							}
							else
							{
								// Include
								if (SchemaIncludeFilter(tmpName, filtersObject))
								{
									fExcl = true;
								}
								else
								{
									fExcl = false;
									continue;
								}
							}

							if (fIncl || fExcl)
							{
								Common.Objects.IDatabaseContainer schemaEntity = new FendeVel.Unity.DatabaseConnection.Objects.DatabaseContainerObject(tmpName, dataConnection, "Schema", catalog);
								string dbDacType = dataConnection.DbDACType.ToString();

								if (dbDacType.Equals("DFTK"))
								{
									dbDacType = "TKTS";
								}

								if (null == dbase_hub)
								{
									schemaEntity.PathURI = this._uriSVC.BuildPathURI("Schema", "", tmpName, catalog, dataConnection.Name, dbDacType);
								}
								else
								{
									schemaEntity.PathURI = this._uriSVC.BuildHubPathURI("Schema", null, tmpName, catalog, dataConnection.Name, dbDacType, dbase_hub.DataHubDsnName);
								}

								schemas.Add(schemaEntity);

								// The outer while loop tests curFilter >= 0, so reaching the limit
								// stops reading. With MaxObs 3, the third schema kept sets
								// curFilter to 3, which becomes -1, and the next check ends the
								// loop.
								if (maxObsChecked)
								{
									curFilter ++;

									if (curFilter >= maxObsCount)
									{
										curFilter = -1;  // Artificially cause exit from this loop
									}
								}
							}
						}
						else
						{
							Common.Objects.IDatabaseContainer schemaEntity = new FendeVel.Unity.DatabaseConnection.Objects.DatabaseContainerObject(tmpName, dataConnection, "Schema", catalog);
							string dbDacType = dataConnection.DbDACType.ToString();

							if (dbDacType.Equals("DFTK"))
							{
								dbDacType = "TKTS";
							}

							if (null == dbase_hub)
							{
								schemaEntity.PathURI = this._uriSVC.BuildPathURI("Schema", "", tmpName, catalog, dataConnection.Name, dbDacType);
							}
							else
							{
								schemaEntity.PathURI = this._uriSVC.BuildHubPathURI("Schema", null, tmpName, catalog, dataConnection.Name, dbDacType, dbase_hub.DataHubDsnName);
							}

							_uriSVC.PopulatePathURI(schemaEntity.PathURI);

							schemas.Add(schemaEntity);

							if (maxObsChecked)
							{
								curFilter ++;

								if (curFilter >= maxObsCount)
								{
									curFilter = -1;  // Artificially cause exit from this loop
								}
							}
						}
					}
				}

				dac.Dispose();
				dds.Dispose();

				if (null != cnn)
				{
					cnn.Dispose();
					cnn = null;
				}

				// Only non-empty lists are cached; an empty list is returned to the caller
				// uncached.
				if (schemas != null && schemas.Count > 0)
				{
					BuildConnectionDictionary(dbase.ID, key, schemas);
				}

				return schemas;
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				if (null != dac)
				{
					dac.Dispose();
				}

				if (null != dds)
				{
					dds.Dispose();
				}

				if (null != cnn)
				{
					cnn.Dispose();
					cnn = null;
				}

				//Exceptions should be thrown and caught in the Presenter, 
				//since handling exceptions in the Model will always cause return null

				log.Debug("NOTE:  No schema found for " + dataConnection.Name);
				string warningMsg = "No data returned";
				DataAccess.DFErrorTypes lError = dataAccessException.ErrorType;

				// Authentication errors and "No data returned" messages reach the caller. Every
				// other data access failure returns null, which GetChildren treats as no schemas
				// and answers with GetTables instead.
				if (lError == DataAccess.DFErrorTypes.AUTHENTICATION || dataAccessException.Message.Contains(warningMsg))
				{
					throw dataAccessException;
				}
				else
				{
					return null;
				}
			}
		}

		public IList<Common.Objects.IEntity> GetTables(Common.Objects.IEntity entity)
		{
			return GetTables(entity, true);
		}

		/// <summary>
		/// Fetches tables for a connection, a catalog or a schema. It merges the connection filter,
		/// or the global defaults, with include patterns that may need several queries. It marks
		/// tables that have profile reports and caches a non-empty result under the entity ID.
		/// </summary>
		public IList<Common.Objects.IEntity> GetTables(Common.Objects.IEntity entity, bool prompt)
		{
			_ConnectionInfo conn = null;

			string key = "";

			// Connections use their detail type as the level key. Containers use "CATALOG" when
			// they carry a catalog name and "SCHEMA" otherwise, the same keys GetSchemas writes
			// for catalogs.
			if (entity is Common.Objects.IDatabaseConnection)
			{
				key = (entity as Common.Objects.IDatabaseConnection).DbConnectionDetailColType.ToString();
			}
			else
			{
				Common.Objects.IDatabaseContainer tmpDC = (Common.Objects.IDatabaseContainer)entity;

				if (null != tmpDC.Catalog && tmpDC.Catalog.Length > 0)
				{
					key = "CATALOG";
				}
				else
				{
					key = "SCHEMA";
				}
			}

			conn = GetConnectionFromDictionary(entity.ID, key);

			// A cached list counts as tables only when its first element is an ITable; the same
			// key may hold schemas fetched for that entity.
			if (conn != null)
			{
				//if there're some table nodes (or others in the dictionary), return the table objects in the dictionary
				if (conn.children[0] is Common.Objects.ITable)
				{
					return conn.children;
				}
			}

			log.Info("Retrieving Tables...");
			Common.Objects.IDatabaseFilterObject filtersObject = null;
			Common.Objects.IDatabaseConnection db = null;
			DataAccess.DFConnection cnn = null;
			Common.Objects.IDatabaseContainer schema = null;
			DataAccess.DFDataSource dds = null;
			DataAccess.DFDacCursor dac = null;
			//Declaration
			bool filtered = false;
			int maxObsCount = 0;
			bool maxObsChecked = false;
			string tableType = "";
			string tablePrefix = "";
			string catalog = null;
			bool addFilter = false;
			int curFilter = 0;
			Windows.Forms.Objects.DataHubDsnConnectionObject dbase_hubDsn = null;
			DataAccess.DataSourceTypes connDb;
			string dataConnectionName = null;
			bool isEmptyFilter = false;

			// For a connection, the filter takes effect only when its table, max-obs or table-type
			// option is checked, and then its MaxObs and TableType are used.
			if (entity is Common.Objects.IDatabaseConnection)
			{
				Common.Objects.IDatabaseConnection tmpDB = entity as Common.Objects.IDatabaseConnection;
				log.Info("Table " + tmpDB.Name);
				db = (Common.Objects.IDatabaseConnection)entity;
				connDb = convertDBtoDACTypes(db);
				dataConnectionName = db.Name;

				if (null != db.Filter)
				{
					filtersObject = db.Filter;

					if ((db.Filter.IsTableFilterChecked || db.Filter.IsMaxObsFilterChecked || db.Filter.IsTableTypeFilterChecked) && null != filtersObject && (filtersObject.IsTableFilterChecked || filtersObject.IsMaxObsFilterChecked || filtersObject.IsTableTypeFilterChecked))
					{
						filtered = true;
						maxObsCount = filtersObject.MaxObs;
						maxObsChecked = maxObsCount > 0;
						tableType = filtersObject.TableType;
					}
				}
			}
			else
			{
				// For a container, the parent connection supplies the DSN name, DAC type and
				// filter; HDSN parents are kept so that their stored connect string is used below.
				schema = (Common.Objects.IDatabaseContainer)entity;
				dataConnectionName = schema.DBase.Name;
				connDb = convertDBtoDACTypes(schema.DBase);
				db = schema.DBase;
				log.Info("Schema " + schema.Catalog + "." + schema.Name);

				if (schema.DBase is Windows.Forms.Objects.DataHubDsnConnectionObject)
				{
					dbase_hubDsn = schema.DBase as Windows.Forms.Objects.DataHubDsnConnectionObject;
				}

				catalog = schema.Catalog;

				// An empty catalog becomes null before the query, so the table list is requested
				// without a catalog restriction.
				if (catalog.Length == 0)
				{
					//not a schema of a catalog, get a list of tables without catalog
					key = "SCHEMA";
					conn = GetConnectionFromDictionary(entity.ID, key);

					if (conn != null)
					{
						//if there're some table nodes (or others in the dictionary), return the table objects in the dictionary
						if (conn.children[0] is Common.Objects.ITable)
						{
							return conn.children;
						}
					}

					catalog = null;
				}
				else
				{
					//a schema of a catalog, get a list of tables with catalog
					key = "CATALOG";
					conn = GetConnectionFromDictionary(entity.ID, key);

					if (conn != null)
					{
						//if there're some table nodes (or others in the dictionary), return the table objects in the dictionary
						if (conn.children[0] is Common.Objects.ITable)
						{
							return conn.children;
						}
					}
				}

				filtersObject = schema.DBase.Filter;

				if (null != filtersObject)
				{
					// Any filter object on a container's connection marks the request as filtered,
					// even with every option unchecked; the global defaults are then not applied.
					filtered = true;

					if (filtersObject.IsMaxObsFilterChecked || filtersObject.IsTableTypeFilterChecked || filtersObject.IsTableTypeFilterChecked)
					{
						filtered = true;
						maxObsCount = filtersObject.MaxObs;
						maxObsChecked = maxObsCount > 0;
						tableType = filtersObject.TableType;
					}
				}
			}

			// An empty filter clears the table type and suppresses the global defaults. With no
			// filter at all, a blank filter object is created so the later code can read it
			// without null checks.
			if (null != filtersObject)
			{
				if (filtersObject.IsEmptyFilterDefined)
				{
					tableType = null;
					isEmptyFilter = true;
				}
			}
			else
			{
				filtersObject = new Windows.Forms.FilterConnectionView.DatabaseFilterObject();
			}


			// Apply the Global filter if not filtered by db connection
			if (!filtered && !isEmptyFilter)
			{
				// The global defaults apply only to unfiltered connections: the table type
				// setting, the prefix setting loaded into the prefix list, and the default size as
				// the row limit.
				tableType = Unity.Common.Properties.Settings.Default.TableTypeFilter;
				filtersObject.TableType = tableType;

				if (null != tableType && tableType.Length > 0)
				{
					filtersObject.IsTableTypeFilterChecked = true;
				}

				tablePrefix = Unity.Common.Properties.Settings.Default.TablePrefixFilter;

				//if the filter is not applied, use global filter pref
				log.Debug("No explicit filter applied, use global filter");

				if (null != tablePrefix && tablePrefix.Length > 0)
				{
					log.Debug("Set up the values for filter");
					addFilter = true;

					// The suffix and substring lists are created empty as well, because the
					// pattern loop below reads Count on all three lists.
					if (null == filtersObject.TablePrefixList)
					{
						filtersObject.TablePrefixList = new List<string>();
					}

					if (null == filtersObject.TableSubstringList)
					{
						filtersObject.TableSubstringList = new List<string>();
					}

					if (null == filtersObject.TableSuffixList)
					{
						filtersObject.TableSuffixList = new List<string>();
					}

					_svcFilter.LoadFilterList(filtersObject.TablePrefixList, tablePrefix);
				}

				maxObsCount = Unity.Common.Properties.Settings.Default.DbDefaultFilterSize;
				maxObsChecked = maxObsCount > 0;
			}

			try
			{
				dds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				cnn = null;

				// HDSN parents connect with the connect string supplied by the federation server;
				// others connect through the credential cache by DSN name.
				if (null != dbase_hubDsn)
				{
					db = schema.DBase;
					cnn = (DataAccess.DFConnection)dds.Connect((dbase_hubDsn.ConnectString));
				}
				else if (prompt)
				{
					cnn = (DataAccess.DFConnection)dds.ConnectWithCache(dataConnectionName, connDb, MainWindowHandle);
				}
				else
				{
					cnn = (DataAccess.DFConnection)dds.ConnectWithCacheNoPrompt(dataConnectionName, connDb);
				}

				if (null != db)
				{
					if (db.DbType.Equals(Common.Objects.DatabaseTypes.UNKNOWN))
					{
						Common.Objects.DatabaseTypes dbType = cnn.GetDBMSType();
						db.DbType = dbType;
					}
				}

				// The quote character is read once per call and handed to every table built, for
				// use when table names are quoted.
				string tmpTableQuote = cnn.GetQuoteChar();
				string schemaName = null;
				if (entity is Common.Objects.IDatabaseContainer)
				{
					schemaName = entity.Name;
				}
				string searchStr = null;
				bool addFilters = false;
				// Multiple queries are used only for include mode (TableFilter 0) with at least
				// one prefix, suffix or substring pattern. Exclude mode and pattern-free requests
				// take the single-query branch below.
				if (filtered | addFilter)
				{
					if (filtersObject.TableFilter == 0)
					{
						log.Debug("Include Filter encountered ");
						int tablePrefixCount = 0;

						if (filtersObject.TablePrefixList != null)
						{
							tablePrefixCount = filtersObject.TablePrefixList.Count;
						}

						int tableSuffixCount = 0;

						if (filtersObject.TableSuffixList != null)
						{
							tableSuffixCount = filtersObject.TableSuffixList.Count;
						}

						int tableSubstringCount = 0;

						if (filtersObject.TableSubstringList != null)
						{
							tableSubstringCount = filtersObject.TableSubstringList.Count;
						}

						if ((tablePrefixCount > 0) || (tableSubstringCount > 0) || (tableSuffixCount > 0))
						{
							addFilters = true;
						}
					}
				}

				IList<Common.Objects.IEntity> tableObjects = new List<Common.Objects.IEntity>();


				//Set up the prefix, suffix, and substring filter for API call
				//Only one of these can be loaded at a time due to underlying queries
				//so set a flag to process each and then cycle through each to get the entire list
				bool prefix = true;
				// The three flags form a state machine that issues one GetTableListEx per pattern:
				// every prefix first, then every suffix, then every substring. The index moves on
				// to the next list when it reaches the current list's Count.
				bool suffix = false;
				bool substring = false;
				int addedFilter = 0;
				IList<string> addedTables = new List<string>();

				if (addFilters)
				{
					// Trace with prefixes ["A","B"] and no other patterns. Pass 1 queries "A%" and
					// pass 2 queries "B%". On pass 3 the index equals Count, so the state moves to
					// suffix, then at once to substring, both empty, and the loop breaks before a
					// third query.
					while (addFilters)
					{
						if (prefix)
						{
							if (filtersObject.TablePrefixList.Count > 0)
							{
								if (filtersObject.TablePrefixList.Count > addedFilter)
								{
									searchStr = filtersObject.TablePrefixList[addedFilter];
									log.Debug("filt num is " + addedFilter);
									log.Debug("Table Filter is " + filtersObject.TablePrefixList[addedFilter]);
									log.Debug("Prefix filter is " + searchStr);

									// A prefix pattern is trimmed and given a trailing SQL
									// wildcard, so "ORD " becomes "ORD%".
									searchStr = searchStr.Trim() + "%";

									addedFilter ++;

									if (filtersObject.TablePrefixList.Count < addedFilter)
									{
										addedFilter = 0;
										prefix = false;
										suffix = true;
										substring = false;
									}
								}
								else
								{
									addedFilter = 0;
									prefix = false;
									suffix = true;
									substring = false;
								}
							}
							else
							{
								addedFilter = 0;
								prefix = false;
								suffix = true;
								substring = false;
							}
						}

						// The suffix block runs in the same pass in which the prefix block hands
						// over, so the first suffix query can come straight after the last prefix
						// one.
						if (suffix)
						{
							if (filtersObject.TableSuffixList.Count > 0)
							{
								if (filtersObject.TableSuffixList.Count > addedFilter)
								{
									searchStr = filtersObject.TableSuffixList[addedFilter];
									// A suffix becomes "%" followed by the trimmed text, so
									// "_HIST" searches "%_HIST".
									searchStr = "%" + searchStr.Trim();

									addedFilter ++;

									if (filtersObject.TableSuffixList.Count < addedFilter)
									{
										addedFilter = 0;
										prefix = false;
										suffix = false;
										substring = true;
									}
								}
								else
								{
									addedFilter = 0;
									prefix = false;
									suffix = false;
									substring = true;
								}
							}
							else
							{
								addedFilter = 0;
								prefix = false;
								suffix = false;
								substring = true;
							}
						}

						if (substring)
						{
							if (filtersObject.TableSubstringList.Count > 0)
							{
								if (filtersObject.TableSubstringList.Count > addedFilter)
								{
									searchStr = filtersObject.TableSubstringList[addedFilter];
									// A substring is wrapped in wildcards on both sides, so "TMP"
									// searches "%TMP%".
									searchStr = "%" + searchStr.Trim() + "%";

									addedFilter ++;

									if (filtersObject.TableSubstringList.Count < addedFilter)
									{
										addedFilter = 0;
										prefix = false;
										suffix = false;
										substring = false;
										addFilters = false;
									}
								}
								else
								{
									addedFilter = 0;
									prefix = false;
									suffix = false;
									substring = false;
									addFilters = false;
								}
							}
							else
							{
								addedFilter = 0;
								prefix = false;
								suffix = false;
								substring = false;
								addFilters = false;
							}
						}

						// All three flags false means the last list is exhausted; leaving here
						// avoids another query with a stale searchStr.
						if (prefix == false && suffix == false && substring == false)
						{
							addFilters = false;
							break;
						}

						// Empty search text and table type are sent as null. The table type is
						// also forced to null unless the type filter is checked, so unchecked
						// types do not restrict the query.
						if (searchStr == null)
						{
							searchStr = null;
						}
						else if (searchStr.Length == 0)
						{
							searchStr = null;
						}

						if (filtersObject.IsTableTypeFilterChecked)
						{
							if (tableType == null)
							{
								tableType = null;
							}
							else if (tableType.Length == 0)
							{
								tableType = null;
							}
						}
						else
						{
							tableType = null;
						}

						log.Debug("retrieving tables " + tableType + " " + searchStr);
						log.Debug("retrieving tables catalog: " + catalog);
						log.Debug("retrieving tables schema: " + schemaName);

						if (null == cnn)
						{
							log.Debug("conn is null");
						}

						if (null == catalog)
						{
							log.Debug("catalog name is null");
						}

						if (null == schemaName)
						{
							log.Debug("schema name is null");
						}

						log.Debug("retrieving tables type filter : " + tableType + " ");
						log.Debug("retrieving tables catalog: " + catalog);
						log.Debug("retrieving tables schema: " + schemaName);
						log.Debug("retrieving tables tableFilter: " + searchStr);
						// The profile dictionary is rebuilt right after each query, so
						// IsTableProfiled below reads reports for this DSN, catalog and schema.
						dac = (DataAccess.DFDacCursor)cnn.GetTableListEx(tableType, catalog, schemaName, searchStr);

						//need to get the pre-defined list of profiled/published tables
						//read them from the repositories, add them to _profileDict
						BuildTableProfiledDictionary(dataConnectionName, catalog, schemaName, null);

						// The row limit is shared across all pattern passes. Once reached, the
						// later cursors are still opened but no rows are read from them.
						while (dac.Next() == DataAccess.CursorNextTypes.OK && curFilter >= 0)
						{
							string tmpName = dac.GetStringValue(2);
							log.Debug("Table name is " + tmpName);
							string tmpCatalog = dac.GetStringValue(0);

							string tmpSchema = "";
							string tmpDesc = dac.GetStringValue(3);
							bool added = false;

							// A table returned by more than one pattern is added only once,
							// matched by exact, case-sensitive name; this is a linear scan of the
							// names added so far.
							for (int i = 0; i < addedTables.Count; i ++)
							{
								if (tmpName == addedTables[i])
								{
									added = true;
								}
							}

							if (!added)
							{
								addedTables.Add(tmpName);
								// Column 2 supplies the table name and column 3 the description.
								// The table's schema argument is passed empty, and PathURI is set
								// explicitly in this branch.
								Common.Objects.ITable tmpTable = getTableService().MakeTable(tmpName, db, schema, tmpSchema, tmpDesc, tmpTableQuote);
								tmpTable.TableProfiled = IsTableProfiled(tmpName);
								string dbDacType = db.DbDACType.ToString();

								if (dbDacType.Equals("DFTK"))
								{
									dbDacType = "TKTS";
								}

								if (null == dbase_hubDsn)
								{
									tmpTable.PathURI = this._uriSVC.BuildPathURI("Table", tmpName, schemaName, catalog, db.Name, dbDacType);
								}
								else
								{
									tmpTable.PathURI = this._uriSVC.BuildHubPathURI("Table", tmpName, schemaName, catalog, db.Name, dbDacType, dbase_hubDsn.DataHubDsnName);
								}

								tableObjects.Add(tmpTable);

								if (maxObsChecked)
								{
									curFilter ++;
									if (curFilter >= maxObsCount)
									{
										curFilter = -1;  // Artificially cause exit from this loop
									}
								}
							}

							added = false;
						}

						dac.Dispose();
					}
				}
				else
				{
					// Both branches give the same result here: an empty table type is sent as
					// null, and a non-empty one is kept whether or not the type filter is checked.
					if (filtersObject.IsTableTypeFilterChecked)
					{
						if (tableType == null)
						{
							tableType = null;
						}
						else if (tableType.Length == 0)
						{
							tableType = null;
						}
					}
					else
					{
						if (tableType == null)
						{
							tableType = null;
						}
						else if (tableType.Length == 0)
						{
							tableType = null;
						}
					}


					// searchStr is still null at this point, so one query returns every table of
					// the requested type in the catalog and schema.
					dac = (DataAccess.DFDacCursor)cnn.GetTableListEx(tableType, catalog, schemaName, searchStr);

					//need to get the pre-defined list of profiled/published tables
					//read them from the repositories, add them to _profileDict
					BuildTableProfiledDictionary(dataConnectionName, catalog, schemaName, null);

					while (dac.Next() == DataAccess.CursorNextTypes.OK && curFilter >= 0)
					{
						string tmpName = dac.GetStringValue(2);
						string tmpCatalog = dac.GetStringValue(0);
						string tmpSchema = "";
						string tmpDesc = dac.GetStringValue(3);

						// Tables are dropped only when the request is filtered, the filter is in
						// exclude mode (TableFilter 1) and TableExcludeFilter matches the name;
						// every other row is kept.
						if (!filtered || filtersObject.TableFilter != 1 || !TableExcludeFilter(tmpName, filtersObject))
						{
							// In this branch the hub DSN name goes to MakeTable, and PathURI is
							// not set here.
							Common.Objects.ITable tmpTable = getTableService().MakeTable(tmpName, db, schema, tmpSchema, tmpDesc, tmpTableQuote, (dbase_hubDsn != null ? dbase_hubDsn.DataHubDsnName : null));

							tmpTable.TableProfiled = IsTableProfiled(tmpName);
							tableObjects.Add(tmpTable);

							if (maxObsChecked)
							{
								curFilter ++;

								if (curFilter >= maxObsCount)
								{
									curFilter = -1;  // Artificially cause exit from this loop
								}
							}
						}
					}
				}

				dac.Dispose();
				dds.Dispose();

				if (null != cnn)
				{
					cnn.Dispose();
					cnn = null;
				}

				// Non-empty results replace the cache entry for this entity and level.
				if (tableObjects != null && tableObjects.Count > 0)
				{
					BuildConnectionDictionary(entity.ID, key, tableObjects);
				}

				return tableObjects;
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Error(null, dataAccessException);

				if (null != dac)
				{
					dac.Dispose();
				}

				if (null != dds)
				{
					dds.Dispose();
				}

				if (null != cnn)
				{
					cnn.Dispose();
					cnn = null;
				}

				// Data access errors are passed on unchanged after cleanup; any other error is
				// converted below into a DFDataAccessException carrying only its message, so
				// callers see a single exception type.
				throw dataAccessException;
			}
			catch (Exception e)
			{
				log.Error(null, e);

				if (null != dac)
				{
					dac.Dispose();
				}

				if (null != dds)
				{
					dds.Dispose();
				}

				if (null != cnn)
				{
					cnn.Dispose();
					cnn = null;
				}

				throw new DataAccess.DFDataAccessException(e.Message);
			}
		}

		/// <summary>
		/// A null tableName is passed by both callers. A new dictionary is built for every call.
		/// </summary>
		private void BuildTableProfiledDictionary(string dsnName, string catalogName, string schemaName, string tableName)
		{
			// Load the proper repositories
			IList<IRepository> repos = _svcRepository.Repositories;
			_profileDict = null;
			_profileDict = new Dictionary<string, ProfileReportInfo>();
			ProfileEngine pe;
			List<ProfileReportInfo> reports;

			// Cycle through the repositories looking for profile reports...
			foreach (IRepository repoIt in repos)
			{
				IntPtr lHREPOSITORY = repoIt.GetRepositoryInstance();

				pe = new ProfileEngine();
				reports = pe.ListReports(lHREPOSITORY, dsnName, catalogName, schemaName, tableName);

				// Reports from every repository are merged. A table name already present makes Add
				// throw, which is logged and skipped, so the first repository's report for a table
				// is the one kept.
				foreach (ProfileReportInfo profitt in reports)
				{
					// The key is on the tableName...
					try
					{
						_profileDict.Add(profitt.tableName, profitt);
					}
					catch (Exception rptDictEx)
					{
						log.Debug(rptDictEx.Message);
					}
				}
			}
		}

		/// <summary>
		/// Exact, case-sensitive lookup by table name. It needs BuildTableProfiledDictionary to
		/// have run first; before any run _profileDict is null and the lookup throws
		/// NullReferenceException.
		/// </summary>
		private bool IsTableProfiled(string name)
		{
			if (_profileDict.ContainsKey(name))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// A null filter accepts every name. Otherwise each parsed entry of the prefix, substring
		/// and suffix strings must match, and the first entry that does not match returns false.
		/// The comparisons are case-sensitive.
		/// </summary>
		private bool TableIncludeFilter(string targetString, Common.Objects.IDatabaseFilterObject dataFilter)
		{
			if (null == dataFilter)
			{
				return true;
			}

			int targetLength = targetString.Length;

			// Prefix Filter
			string filterString = dataFilter.TablePrefix;

			int filterLength = filterString.Length;
			int i = 0;

			while (i < filterLength)
			{
				int j = filterString.IndexOf(",", i);

				if (j <= 0)
				{
					j = filterLength;
				}

				string iFilt = filterString.Substring(i, j - i).Trim();

				if (iFilt.Length > targetLength)
				{
					return false;
				}

				string partialString = targetString.Substring(0, iFilt.Length);

				if (String.Compare(iFilt, partialString) != 0)
				{
					return false;
				}

				i = i + j + 1;
			}

			// Substring Filter
			filterString = dataFilter.TableSubstring;
			filterLength = filterString.Length;
			i = 0;

			while (i < filterLength)
			{
				int j = filterString.IndexOf(",", i);

				if (j <= 0)
				{
					j = filterLength;
				}

				string iFilt = filterString.Substring(i, j);

				// if the filter string is longer, return false
				if (iFilt.Length > targetLength)
				{
					return false;
				}

				if (targetString.IndexOf(iFilt, 0) == -1)
				{
					return false;
				}

				i = i + j + 1;
			}

			// Suffix Filter
			filterString = dataFilter.TableSuffix;
			filterLength = filterString.Length;
			i = 0;
			int lengthDiff;

			while (i < filterLength)
			{
				int j = filterString.IndexOf(",", i);

				if (j <= 0)
				{
					j = filterLength;
				}

				string iFilt = filterString.Substring(i, j);
				lengthDiff = j - i;

				if (iFilt.Length > targetLength)
				{
					return false;
				}

				string partialString = targetString.Substring(targetString.Length - lengthDiff, lengthDiff);

				if (String.Compare(iFilt, partialString) != 0)
				{
					return false;
				}

				i = i + j + 1;
			}

			return true;
		}

		/// <summary>
		/// Resets the three table filter fields to new empty lists.
		/// </summary>
		private void PrepareTableFilter()
		{
			_tablePrefixList = new List<string>();
			_tableSuffixList = new List<string>();
			_tableSubstringList = new List<string>();
		}

		/// <summary>
		/// Returns true as soon as any prefix, substring or suffix entry matches, ignoring case.
		/// Each list item may hold several comma-separated entries. Example: prefix item "tmp_,
		/// bak" with table "Bak_Orders" splits into "TMP_" and "BAK"; "BAK" equals the first three
		/// letters of "BAK_ORDERS", so the table is excluded.
		/// </summary>
		private bool TableExcludeFilter(string targetString, Common.Objects.IDatabaseFilterObject dataFilter)
		{
			// The table name is upper-cased once here, and each entry is upper-cased and trimmed
			// as it is split, so the matching ignores case and the spaces around entries.
			targetString = targetString.ToUpperInvariant();

			string filterString;
			int filterLength;
			int i;

			for (int j = 0; j < dataFilter.TablePrefixList.Count; j ++)
			{
				filterString = dataFilter.TablePrefixList[j];
				filterLength = filterString.Length;
				i = 0;

				while (i < filterLength)
				{
					int k = filterString.IndexOf(",", i);

					// IndexOf returning -1 means the last entry, so the end of the string is used;
					// a comma at index 0 is treated the same way.
					if (k <= 0)
					{
						k = filterLength;
					}

					string parts = filterString.Substring(i, k - i).ToUpperInvariant().Trim();

					if (targetString.Length >= parts.Length)
					{
						string partialString = targetString.Substring(0, parts.Length).ToUpperInvariant();
						int stringlength = parts.CompareTo(partialString);

						if (stringlength == 0)
						{
							return true;
						}
					}

					i = k + 1;
				}
			}

			// Substring Filter
			for (int j = 0; j < dataFilter.TableSubstringList.Count; j ++)
			{
				filterString = dataFilter.TableSubstringList[j];
				filterLength = filterString.Length;
				i = 0;

				while (i < filterLength)
				{
					int k = filterString.IndexOf(",", i);

					if (k <= 0)
					{
						k = filterLength;
					}

					string parts = filterString.Substring(i, k - i).ToUpperInvariant().Trim();

					// The length check mirrors the prefix and suffix tests, so entries longer than
					// the table name are skipped without a search.
					if (targetString.Length >= parts.Length)
					{
						if (targetString.IndexOf(parts, 0) >= 0)
						{
							return true;
						}
					}

					i = k + 1;
				}
			}


			// Suffix Filter
			for (int m = 0; m < dataFilter.TableSuffixList.Count; m ++)
			{
				filterString = dataFilter.TableSuffixList[m];
				filterLength = filterString.Length;
				i = 0;

				while (i < filterLength)
				{
					int k = filterString.IndexOf(",", i);

					if (k <= 0)
					{
						k = filterLength;
					}

					string parts = filterString.Substring(i, k - i).ToUpperInvariant().Trim();

					if (targetString.Length >= parts.Length)
					{

						// The tail of the name of the entry's length is compared: entry "_BAK" and
						// table "ORDERS_BAK" compare "_BAK" with "_BAK" and match.
						int lengthDiff = parts.Length;
						string partialString = targetString.Substring(targetString.Length - lengthDiff, lengthDiff).ToUpperInvariant();

						if (parts.CompareTo(partialString) == 0)
						{
							return true;
						}
					}

					i = k + 1;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns true when the schema name starts with any comma-separated entry of SchemaName,
		/// ignoring case. Example: "dbo,sales" and schema "Sales_2": "DBO" differs from "SAL", then
		/// "SALES" matches the first five letters "SALES", so the schema is included.
		/// </summary>
		private bool SchemaIncludeFilter(string targetString, Common.Objects.IDatabaseFilterObject dataFilter)
		{
			string filterString;
			int schemaLength;
			Int32 i, j;


			filterString = dataFilter.SchemaName;
			schemaLength = filterString.Length;
			i = 0;

			while (i < schemaLength)
			{
				j = filterString.IndexOf(",", i);

				if (j <= 0)
				{
					j = schemaLength;
				}

				// The entry's trimmed length decides how much of the schema name is compared, so
				// surrounding spaces in the filter text do not break the match.
				string filterParts = filterString.Substring(i, j - i).ToUpperInvariant();
				int sourcelength = targetString.Trim().Length;
				int parseLength = filterParts.Trim().Length;

				if (sourcelength >= parseLength)
				{
					string partialString = targetString.Substring(0, parseLength).ToUpperInvariant();

					if (String.Compare(filterParts.Trim(), partialString.Trim()) == 0)
					{
						return true;
					}
				}

				i = j + 1;
			}

			return false;
		}

		/// <summary>
		/// Uses the same comma-separated, case-insensitive prefix test as SchemaIncludeFilter.
		/// GetSchemas calls it only when SchemaFilter is 1, and a true result skips the schema.
		/// </summary>
		private bool SchemaExcludeFilter(string targetString, Common.Objects.IDatabaseFilterObject dataFilter)
		{
			string filterString;
			int schemaLength;
			Int32 i, j;

			filterString = dataFilter.SchemaName;
			schemaLength = filterString.Length;
			i = 0;

			while (i < schemaLength)
			{
				j = filterString.IndexOf(",", i);

				if (j <= 0)
				{
					j = schemaLength;
				}

				string filterscParts = filterString.Substring(i, j - i).Trim().ToUpperInvariant();

				if (targetString.Length >= filterscParts.Length)
				{
					string partialString = targetString.Substring(0, filterscParts.Length).ToUpperInvariant();

					if (filterscParts.CompareTo(partialString.Trim()) == 0)
					{
						return true;
					}
				}

				i = j + 1;
			}

			return false;
		}

		#region Implementation of INavigationService<Common.Objects.IEntity>
		/// <summary>
		/// Only tables get a quote string, and getting it opens a connection to the table's
		/// database. Every other entity gets "".
		/// </summary>
		public string GetQuoteString(Common.Objects.IEntity entity)
		{
			Common.Objects.ITable table = null;

			if (entity is Common.Objects.ITable)
			{
				table = (entity as Common.Objects.ITable);
			}

			// table.Database is typed IDatabaseConnection, so this call binds to the connection
			// overload and does not recurse into this method.
			if (null != table)
			{
				return GetQuoteString(table.Database);
			}

			return string.Empty;
		}
		#endregion

		/// <summary>
		/// Renames the table's connection object to its system-catalog DSN. Every other node that
		/// shares that connection object sees the new name too. An empty SysCatDsn throws instead
		/// of renaming.
		/// </summary>
		public Common.Objects.ITable EnhanceFederationDsnTable(Common.Objects.ITable table)
		{
			Windows.Forms.Objects.DataHubConnectionObject tmpDhco = table.Database as Windows.Forms.Objects.DataHubConnectionObject;

			if (tmpDhco.SysCatDsn != null && tmpDhco.SysCatDsn.Length > 0)
			{
				table.Database.Name = tmpDhco.SysCatDsn;
			}
			else
			{
				throw new Exception("Syscat is null");
			}

			return table;
		}
		
		public bool IsFederationTable(Common.Objects.ITable tab)
		{
			if (tab.Database is Windows.Forms.Objects.DataHubDsnConnectionObject)
			{
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Unlike EnhanceFederationDsnTable, SysCatDsn is copied without an emptiness check, and
		/// containers on other connection types pass through unchanged.
		/// </summary>
		public Common.Objects.IDatabaseContainer EnhanceFederationObject(Common.Objects.IDatabaseContainer container)
		{
			if (container.DBase is Windows.Forms.Objects.DataHubDsnConnectionObject)
			{
				Windows.Forms.Objects.DataHubDsnConnectionObject hubDsn = container.DBase as Windows.Forms.Objects.DataHubDsnConnectionObject;
				container.DBase.Name = hubDsn.SysCatDsn;
			}

			return container;
		}

		/// <summary>
		/// Asks the data access layer for the system-catalog DSN of a hub DSN under the given
		/// parent; a failure is swallowed and "" is returned.
		/// </summary>
		private string GetSyscatDsn(string parent, string dsn)
		{
			string syscatdsn = "";
			DataAccess.DFDataSource dds = null;

			try
			{
				dds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				syscatdsn = dds.GetSyscatDsn(parent, dsn);
			}
			catch (Exception)
			{
				dds.Dispose();
			}

			return syscatdsn;
		}

		public bool IsFederationContainer(Common.Objects.IDatabaseContainer container)
		{
			if (container.DBase is Windows.Forms.Objects.DataHubDsnConnectionObject)
			{
				return true;
			}

			return false;
		}

		#region Implementation if IDatabaseConnectionService (continued)
		/// <summary>
		/// Connects without prompting, using the raw connect string, to read the quote character
		/// and DBMS type. On any failure the error is logged and the outputs are "" and UNKNOWN.
		/// </summary>
		public void GetFederationDsnConnectionInfo(string connectionString, out string quoteString, out Common.Objects.DatabaseTypes dbType)
		{
			string quote = string.Empty;
			Common.Objects.DatabaseTypes dtype = Common.Objects.DatabaseTypes.UNKNOWN;

			if (null == connectionString || connectionString.Length == 0)
			{
				quoteString = quote;
			}

			DataAccess.DFDataSource ds = null;
			DataAccess.DFConnection cnn = null;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				// Both handles are released in the finally block whether or not the reads succeed;
				// the connection goes through Disconnect, which logs instead of throwing.
				cnn = (DataAccess.DFConnection)ds.ConnectNoPrompt(connectionString);
				quote = cnn.GetQuoteChar();
				dtype = cnn.GetDBMSType();
			}
			catch (Exception ex)
			{
				log.Error(null, ex);
			}
			finally
			{
				if (null != ds)
				{
					ds.Dispose();
				}

				if (null != cnn)
				{
					Disconnect(cnn);
				}
			}

			quoteString = quote;
			dbType = dtype;
		}

		//Needed to add connections that might have not been cached yet.
		public string GetQuoteString(Common.Objects.IDatabaseConnection connection)
		{
			// This opens a connection, possibly prompting for credentials, just to read the quote
			// character. A null connection or any failure returns "".
			string quote = string.Empty;

			if(null == connection)
			{
				return quote;
			}

			DataAccess.DFDataSource ds = null;
			DataAccess.DFConnection cnn = null;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				cnn = (DataAccess.DFConnection)ds.ConnectWithCache(connection.Name, convertDBtoDACTypes(connection), MainWindowHandle); 
				quote = cnn.GetQuoteChar();
			}
			catch (Exception ex)
			{
				log.Error(null, ex);
			}
			finally
			{
				if (null != ds)
				{
					ds.Dispose();
				}

				if (null != cnn)
				{
					Disconnect(cnn);
				}
			}

			return quote;
		}

		//get a database connection object from a connection string, the connection might not be cached yet
		public Common.Objects.IDatabaseConnection GetDatabaseConnectionObject(string connectString)
		{
			//use connect string to get the info of the dsn
			DataAccess.DFDataSource ds = null;
			// The connect string alone is enough here; the DSN does not have to appear in the
			// cached connection list. A failed or null analysis returns null after disposing the
			// data source.
			DataAccess.DFConnectStringInfo connInfo = null;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				connInfo = ds.AnalyzeConnectString(connectString);
			}
			catch (DataAccess.DFDataAccessException)
			{
				if(null != ds)
				{
					ds.Dispose();
				}

				return null;
			}


			if (null == connInfo)
			{
				ds.Dispose();
				return null;
			}

			Common.Objects.DatabaseConnectionDetailTypes liType;
			Common.Objects.DatabaseConnectionDetailTypes ldtType;

			// DFHUB strings get the DATAHUB family and a detail type from the DSN's registration;
			// every other source type is treated as plain ODBC for both.
			if (connInfo.srcType == DataAccess.DataSourceTypes.DFHUB)
			{
				liType = Common.Objects.DatabaseConnectionDetailTypes.DATAHUB;
				ldtType = this.convertDBtoDetailConnectionType(ds, connInfo.dsnName);
			}
			else
			{
				liType = Common.Objects.DatabaseConnectionDetailTypes.ODBC;
				ldtType = Common.Objects.DatabaseConnectionDetailTypes.ODBC;
			}

			//convert the conn info to dbConn object
			Common.Objects.IDatabaseConnection connObj = new Windows.Forms.Objects.DatabaseConnectionObject(connInfo.dsnName, liType, ldtType, "no", "", "", null);
			
			// SavedCredentials becomes "yes" only when stored credentials exist for this DSN; the
			// description and icon stay empty.
			if (this.IsSavedConnection(connInfo.dsnName, connInfo.srcType))
			{
				connObj.SavedCredentials = "yes";
			}

			// URI choice follows getDatabaseConnections: a hub URI for DHUB, a TKTS DSN URI for
			// other DFHUB types, and an ODBC DSN URI otherwise.
			if (ldtType == Common.Objects.DatabaseConnectionDetailTypes.DHUB)
			{
				connObj.PathURI = this._uriSVC.BuildHubPathURI("DHUB", null, null, null, null, "TKTS", connInfo.dsnName);
			}
			else if (connInfo.srcType == DataAccess.DataSourceTypes.DFHUB)
			{
				connObj.PathURI = this._uriSVC.BuildPathURI("DSN", "", "", "", connInfo.dsnName, "TKTS");
			}
			else
			{
				connObj.PathURI = this._uriSVC.BuildPathURI("DSN", "", "", "", connInfo.dsnName, "ODBC");
			}
			
			ds.Dispose();
			return connObj;
		}


		//Schema objects have no information how to get the schema list, so the parent connection object is used to get this information.
		public Common.Objects.IDatabaseContainer GetSchemaContainerObject(string name, string catalog, Common.Objects.IDatabaseConnection dbconn)
		{
			// Builds a schema node without querying the database. Only its URI needs the
			// connection's details.
			Common.Objects.IDatabaseContainer schema = new FendeVel.Unity.DatabaseConnection.Objects.DatabaseContainerObject(name, dbconn, "Schema", catalog);
			string dbDacType = dbconn.DbDACType.ToString();
			if ( dbDacType.Equals( "DFTK" ) )
			{
				dbDacType = "TKTS";
			}

			// For HDSN connections the hub URI's last argument is the SERVER element of the
			// resolved connect string, or "" when resolution fails.
			if(dbconn.DbConnectionDetailColType == Common.Objects.DatabaseConnectionDetailTypes.HDSN)
			{
				string myIp;
				DataAccess.DFDataSource ds = null;
				try
				{
					ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
					
					string tmp = ds.GetConnectString(dbconn.Name, DataAccess.DataSourceTypes.DFHUB);
					string resolvedConnString = "";
					bool promptless = true;
					ds.ResolveConnection(tmp, out resolvedConnString, out promptless);

					tmp = resolvedConnString;
					myIp = this.GetConnectStringElement(tmp, "SERVER");
				}
				catch(DataAccess.DFDataAccessException)
				{
					myIp = "";
				}
				if(null != ds)
				{
					ds.Dispose();
				}
				
				schema.PathURI = this._uriSVC.BuildHubPathURI("Schema", null, name, catalog, dbconn.Name, dbDacType, myIp);
			}
			else
			{
				schema.PathURI = this._uriSVC.BuildPathURI("Schema", "", name, catalog, dbconn.Name, dbDacType);
			}
			
			return schema;
		}

		/// <summary>
		/// HDSN connections use their stored connect string; the others connect by DSN name through
		/// the credential cache, possibly prompting. Every exception is logged and rethrown.
		/// </summary>
		private void GetCursorSelect(Common.Objects.IDatabaseConnection dbConnection, string sql, out DataAccess.DFDacCursor dacCursor)
		{
			dacCursor = null;
			DataAccess.DFDataSource dataSource = null;
			DataAccess.DFConnection cnn = null;

			try
			{
				dataSource = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();

				if (dbConnection.DbConnectionDetailColType.Equals(Common.Objects.DatabaseConnectionDetailTypes.HDSN))
				{
					Windows.Forms.Objects.DataHubConnectionObject dbase_hub = dbConnection as Windows.Forms.Objects.DataHubConnectionObject;
					cnn = (DataAccess.DFConnection)dataSource.Connect(dbase_hub.ConnectString);
				}
				else
				{
					cnn = (DataAccess.DFConnection)dataSource.ConnectWithCache(dbConnection.Name, convertDBtoDACTypes(dbConnection), MainWindowHandle);
				}

				dacCursor = (DataAccess.DFDacCursor)cnn.Select(sql);

				dataSource.Dispose();
				Disconnect(cnn);
			}
			catch (Exception e)
			{
				log.Error(null, e);
				throw e;
			}
			finally
			{
				if (null != dataSource)
				{
					dataSource.Dispose();
				}

				if (null != cnn)
				{
					cnn.Dispose();
				}
			}
		}

		/// <summary>
		/// Tables run the SQL against their own connection. Connections are used directly. Any
		/// other entity leaves dacCursor null and runs nothing.
		/// </summary>
		public void GetCursorSelect(Common.Objects.IEntity entity, string sql, out DataAccess.DFDacCursor dacCursor)
		{
			dacCursor = null;

			if (entity is Common.Objects.ITable)
			{
				Common.Objects.IDatabaseConnection dbConnection = ((entity as Common.Objects.ITable).Database);
				GetCursorSelect(dbConnection, sql, out dacCursor);
			}
			else if (entity is Common.Objects.IDatabaseConnection)
			{
				GetCursorSelect(entity as Common.Objects.IDatabaseConnection, sql, out dacCursor);
				return;
			}
		}

		/// <summary>
		/// Dispatches like GetCursorSelect and returns false without running anything for entities
		/// that are neither tables nor connections.
		/// </summary>
		public bool ExecuteSQL(Common.Objects.IEntity entity, string sql)
		{
			if (entity is Common.Objects.ITable)
			{
				Common.Objects.IDatabaseConnection dbConnection = ((entity as Common.Objects.ITable).Database);
				return ExecuteSQL(dbConnection, sql);
			}
			else if (entity is Common.Objects.IDatabaseConnection)
			{
				return ExecuteSQL(entity as Common.Objects.IDatabaseConnection, sql);
			}

			return false;
		}

		/// <summary>
		/// Returns the driver's Execute result; exceptions are logged and rethrown rather than
		/// turned into false.
		/// </summary>
		private bool ExecuteSQL(Common.Objects.IDatabaseConnection connection, string sql)
		{
			DataAccess.DFDataSource dataSource = null;
			DataAccess.DFConnection cnn = null;

			try
			{
				dataSource = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();

				if (connection.DbConnectionDetailColType.Equals(Common.Objects.DatabaseConnectionDetailTypes.HDSN))
				{
					Windows.Forms.Objects.DataHubConnectionObject dbase_hub = connection as Windows.Forms.Objects.DataHubConnectionObject;
					cnn = (DataAccess.DFConnection)dataSource.Connect(dbase_hub.ConnectString);
				}
				else
				{
					cnn = (DataAccess.DFConnection)dataSource.ConnectWithCache(connection.Name, convertDBtoDACTypes(connection), MainWindowHandle);
				}

				// The connection is opened per statement, so every call pays the connect cost and
				// may prompt for credentials.
				bool success = cnn.Execute(sql);

				dataSource.Dispose();
				Disconnect(cnn);

				return success;
			}
			catch (Exception e)
			{
				log.Error(null, e);
				throw e;
			}
			finally
			{
				if (null != dataSource)
				{
					dataSource.Dispose();
				}

				if (null != cnn)
				{
					cnn.Dispose();
				}
			}
		}

		/// <summary>
		/// Chooses the next tree level. DHUB connections list their hub DSNs. Other connections try
		/// catalogs, then schemas, then tables. Schema containers list tables; catalog containers
		/// list schemas, then tables. An empty schema list with a schema filter returns null so
		/// that no tables appear.
		/// </summary>
		public IList<Common.Objects.IEntity> GetChildren(Common.Objects.IEntity entity)
		{
			IList<Common.Objects.IEntity> conns = new List<Common.Objects.IEntity>();

			if (entity is Common.Objects.IDatabaseConnection)
			{
				// The Type string decides here, not the detail type, so only entities whose Type
				// reads "DHUB" are expanded through the federation server.
				if (entity.Type == Common.Objects.DatabaseConnectionDetailTypes.DHUB.ToString())
				{
					//if the dh is a dsn from a data hub, then pop-up child tables
					try
					{
						return this.GetDhDSN(entity, 0, entity.Name);
					}
					catch (DataAccess.DFDataAccessException dataAccessException)
					{
						if (dataAccessException.ErrorType != DataAccess.DFErrorTypes.AUTHENTICATION)
						{
							log.Error("Error encountered connecting to federated server " + dataAccessException.Message);
						}
						
						throw dataAccessException;
					}
					catch (Exception ex)
					{
						log.Error(ex.Message);
						throw ex;
					}
				}
				else
				{
					//if the object is a normal connection, then pop-up catalog or schema list or table list directly
					Common.Objects.IDatabaseConnection conn1 = (entity as Common.Objects.IDatabaseConnection);

					// ODBC family connections and ODBC proxy DSNs skip the catalog level entirely
					// and go straight to schemas.
					if (!conn1.DbDACType.Equals(Common.Objects.DatabaseConnectionDetailTypes.ODBC))
					{
						if(!conn1.DbConnectionDetailColType.Equals(Common.Objects.DatabaseConnectionDetailTypes.ODBCPROXY))
						{
							IList<Common.Objects.IEntity> cats = null;
							try
							{
								cats = GetCatalogs(entity);
							}
							catch (Exception ce)
							{
								log.Debug("Exception encountered retrieiving catalogs");
								throw ce;
							}

							// Catalogs are returned only when at least one exists; otherwise the
							// schema level is tried.
							if (null != cats && cats.Count > 0)
							{
								return cats;
							}
						}
					}

					IList<Common.Objects.IEntity> schemas = null;

					try
					{
						schemas = GetSchemas(entity);
					}
					catch (Exception se)
					{
						log.Debug("Exception encountered retrieving schemas");
						Common.Objects.DatabaseConnectionDetailTypes dr = conn1.DbDACType;
						throw se;
					}


					// A null schema list, which GetSchemas returns after most data access errors,
					// falls through to tables, just like an empty list without a schema filter.
					if (null != schemas)
					{
						if (schemas.Count > 0)
						{
							return schemas;
						}
						else
						{
							// An empty list with a schema filter checked means the filter removed
							// every schema, so null is returned and the tables are not listed.
							if (IsSchemaFilterDefined(entity))
							{
								return null;
							}
						}
					}
                    
                    return GetTables(entity);
					
				}
			}
			else
			{
				// Container types are matched by the exact strings "Schema" and "Catalog" set when
				// the nodes were built; any other container type returns null.
				if (entity.Type == "Schema")
				{
					return GetTables(entity);
				}
				else if (entity.Type == "Catalog")
				{
					// A catalog falls back to tables under the same rules as a connection: null
					// schemas, or an empty list without a schema filter.
					IList<Common.Objects.IEntity> schemas = GetSchemas(entity);

					if (null != schemas)
					{
						if (schemas.Count > 0)
						{
							return schemas;
						}
						else
						{
							if (IsSchemaFilterDefined(entity))
							{
								return null;
							}
						}
					}
					return GetTables(entity);
				}
			}

			return null;
		}

		/// <summary>
		/// Connections and containers can expand; tables and anything else are leaves.
		/// </summary>
		public bool AllowsChildren(Common.Objects.IEntity entity)
		{
			if (entity is Common.Objects.IDatabaseConnection)
			{
				return true;
			}
			if (entity is Common.Objects.IDatabaseContainer)
			{
				return true;
			}
			return false;    // By default a datatable doesn't allow children (yet)
		}

		/// <summary>
		/// Returns null for a null string or any failure, never an exception. The connect may
		/// prompt under MainWindowHandle.
		/// </summary>
		public DataAccess.DFConnection ConnectIt(string connectString, DataAccess.DataSourceTypes type)
		{
			log.Info("Connecting...");

			if (null == connectString)
			{
				return null;
			}

			DataAccess.DFConnection cnn = null;

			try
			{
				cnn = (DataAccess.DFConnection)((DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource()).Connect(connectString, MainWindowHandle);
				// The table-info request checks that the new connection can actually answer a
				// query before it is returned; its cursor is discarded.
				_ = (DataAccess.DFDacCursor)cnn.GetTableInfo(null, null, null);
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				//error message here
				log.Error("Could not return a connection");
				log.Error(null, dataAccessException);
				cnn = null;
			}
			catch (Exception e)
			{
				//error message here
				log.Error("Could not return a connection");
				log.Error(null, e);
				cnn = null;
			}

			return cnn;
		}

		/// <summary>
		/// Null counts as already disconnected. Dispose failures are logged and reported as false,
		/// never thrown.
		/// </summary>
		public bool Disconnect(DataAccess.DFConnection connection)
		{
			log.Info("Disconnect...");

			if (null == connection)
			{
				return true;
			}
			try
			{
				connection.Dispose();
				return true;
			}
			catch (DataAccess.DFDataAccessException e)
			{
				log.Error("Could not disconnect connection " + e.Message);
			}
			catch (Exception e)
			{
				log.Error("Could not disconnect connection " + e.Message);
			}
			    
			return false;
		}
		#endregion

		/// <summary>
		/// A null or empty connect string returns "" without touching the data access layer.
		/// Failures are logged and also give "".
		/// </summary>
		public string GetConnectStringElement(string connStr, string element)
		{
			if (null == connStr || connStr.Length == 0)
			{
				return "";
			}
			
			string retVal = "";
			DataAccess.DFDataSource dacConnectStringElementDacSrc = null;

			try
			{
				dacConnectStringElementDacSrc = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				retVal = dacConnectStringElementDacSrc.GetConnectStringElement(connStr, element);
				dacConnectStringElementDacSrc.Dispose();

			}
			catch (Exception ex)
			{
				if (null != dacConnectStringElementDacSrc)
				{
					dacConnectStringElementDacSrc.Dispose();
				}

				log.Error("Element error" + ex.InnerException);
			}
			return retVal;
		}

		/// <summary>
		/// Types without an entry here, such as ROOT and HDSN, get "" from getIconName.
		/// </summary>
		public Dictionary<Common.Objects.DatabaseConnectionDetailTypes, string> getIconTypeDictionary()
		{
			if (null == dbIconTypes)
			{
				dbIconTypes = new Dictionary<Common.Objects.DatabaseConnectionDetailTypes, string>();
				dbIconTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.ODBC, "ODBC");
				dbIconTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.DATAHUB, "DFTK");
				dbIconTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.DHUB, "DHUB");
				dbIconTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.LDSN, "LDSN");
				dbIconTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.ODBCPROXY, "TKOD");
				dbIconTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.CUSTOM, "CUSTOM");
				dbIconTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.GARRETRA, "GARRETRA");
				dbIconTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.SQLITE, "SQLITE");
				dbIconTypes.Add(Common.Objects.DatabaseConnectionDetailTypes.FEDSVR, "FEDDSN");
			}

			return dbIconTypes;
		}

		/// <summary>
		/// Writes the same custom string that getDatabaseConnections parses: "DFTYPE=DHUB;" plus
		/// "ENUMERATEDSN=FALSE;" when expansion is off. The DSN is registered as DFHUB regardless
		/// of connType. Returns false, after logging, on any failure.
		/// </summary>
		public bool CreateRegisteredHubDSN(DataAccess.DataSourceTypes connType, string dsnName, string dsnDesc, string connStr, string domain, string fileOverride, bool expandFedDsn)
		{
			StringBuilder custom = new StringBuilder();
			custom.Append("DFTYPE=" + Common.Objects.DatabaseConnectionDetailTypes.DHUB.ToString() + ";");

			if (!expandFedDsn)
			{
				custom.Append("ENUMERATEDSN=FALSE;");
			}

			try
			{
				using (DataAccess.DFDataSource dds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource())
				{
					// Credentials are removed from the connect string before registration, so the
					// registered DSN holds none.
					connStr = dds.AlterConnectString(connStr, DataAccess.AlterConnectStringActions.REMOVECREDENTIALS, "", "");

					bool tmpVal = dds.CreateRegisteredDSN(DataAccess.DataSourceTypes.DFHUB, dsnName, dsnDesc, connStr, domain, custom.ToString(), fileOverride);

					if (!tmpVal)
					{
						string tmpErrorMsg = dds.GetErrorMessage();
						log.Error(tmpErrorMsg);
					}

					return tmpVal;
				}
			}
			catch (DataAccess.DFDataAccessException dfdaE)
			{
				log.Error(dfdaE.Message);
				return false;
			}
			catch (Exception e)
			{
				log.Error("Unexpected exception: " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Opens a federation server admin session for the hub, loads its data services and reads
		/// the collection before disposing the admin. Any failure returns null.
		/// </summary>
		public ObservableCollection<DataService> GetDataServices(FedServerConnect dataHub)
		{
			log.Info("Retrieving Data Services from federation server...");
			FedServerAdmin FSAdmin = null;

			try
			{
				FSAdmin = new FedServerAdmin(dataHub);
				FSAdmin.LoadDataService();
				ObservableCollection<DataService> dataServices = FSAdmin.DataServices;
				FSAdmin.Dispose();
				return dataServices;
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Debug(dataAccessException.Message);

				if (FSAdmin != null)
				{
					FSAdmin.Dispose();
				}

				return null;
			}
			catch (Exception e)
			{
				log.Debug(e.Message);

				if (FSAdmin != null)
				{
					FSAdmin.Dispose();
				}

				return null;
			}
		}

		private FedServerAdmin GetDataHubConnection(int id, string name)
		{
			return MakeDataHubConnection(id, name);
		}

		/// <summary>
		/// Connects by DSN name to obtain the resolved connect string, then builds the admin object
		/// from its SERVER, PORT, UID and PWD elements and opens it with those credentials. The id
		/// argument is not read here.
		/// </summary>
		protected FedServerAdmin MakeDataHubConnection(int idIgnore, string name)
		{
			log.Info("Connecting to Federation Server...");
			DataAccess.DFDataSource dds = null;
			FedServerAdmin fedServerAdmin = null;
			DataAccess.IDFConnection cnnn = null;
			Credentials credentials = null;

			try
			{
				dds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();

				//find a DHub object by the name
				cnnn = (DataAccess.DFConnection)dds.ConnectWithCache(name, DataAccess.DataSourceTypes.DFHUB, MainWindowHandle);
				// The connect string read back from the live connection carries the values
				// resolved through the credential cache, and the elements below are read from it.
				string connectString = cnnn.GetConnectString();

				//create a DHub object
				fedServerAdmin = new FedServerAdmin();
				fedServerAdmin.Description = "";
				fedServerAdmin.Server = dds.GetConnectStringElement(connectString, "SERVER");
				// A missing or non-numeric PORT makes int.Parse throw; the outer catch disposes
				// everything opened so far and rethrows.
				fedServerAdmin.Port = int.Parse(dds.GetConnectStringElement(connectString, "PORT"));
				credentials = new Credentials();

				try
				{
					credentials.UserID = dds.GetConnectStringElement(connectString, "UID");
					credentials.Password = dds.GetConnectStringElement(connectString, "PWD");
				}
				catch (Exception ce)
				{
					log.Debug(ce.Message);

					if (null != dds)
					{
						dds.Dispose();
					}

					if (cnnn != null)
					{
						((DataAccess.DFConnection)cnnn).Dispose();
					}
				}
			}
			catch (Exception e)
			{
				log.Debug(e.Message, e);

				if (null != dds)
				{
					dds.Dispose();
				}

				if (fedServerAdmin != null)
				{
					fedServerAdmin.Dispose();
				}

				if (cnnn != null)
				{
					((DataAccess.DFConnection)cnnn).Dispose();
				}

				throw e;
			}

			if(null != dds)
			{
				dds.Dispose();
			}

			// The handler is attached before Open so that a failure notification raised while
			// opening reaches OnDataHubNotify.
			fedServerAdmin.NotifyChange += new EventHandler<FSNotifyChangeArgs>(OnDataHubNotify);

			//set up the credentials, everything is ready
			fedServerAdmin.Open(credentials);

			if (cnnn != null)
			{
				((DataAccess.DFConnection)cnnn).Dispose();
			}

			return fedServerAdmin;
		}

		/// <summary>
		/// A failed notification is logged and turned into an exception thrown back into whichever
		/// call raised the event, such as Open.
		/// </summary>
		private void OnDataHubNotify(object sender, FSNotifyChangeArgs args)
		{
			FSNotifyChangeArgs tmp = args as FSNotifyChangeArgs;
			if (null != tmp)
			{
				if (!tmp.Success)
				{
					log.Error(tmp.Message);
					throw new Exception(tmp.Message);
				}

			}
		}

		/// <summary>
		/// Clears every cached credential held by the data access layer, not just one DSN's.
		/// </summary>
		public void clearCredentialCache()
		{
			DataAccess.DFDataSource dds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
			dds.ClearCache();

			if (null != dds)
			{
				dds.Dispose();
			}
		}

		/// <summary>
		/// An entity whose Type is exactly "ODBC" clears ODBC credentials; every other type clears
		/// DFHUB credentials for the entity's name. A null entity does nothing.
		/// </summary>
		public void ClearCachedCredentials(Common.Objects.IEntity entity)
		{
			if (null == entity)
			{
				return;
			}

			DataAccess.DataSourceTypes type = DataAccess.DataSourceTypes.DFHUB;

			if (entity.Type.Equals("ODBC"))
			{
				type = DataAccess.DataSourceTypes.ODBC;
			}

			DataAccess.DFDataSource dds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
			dds.ClearCache(entity.Name, type);

			if (null != dds)
			{
				dds.Dispose();
			}
		}

		/// <summary>
		/// Same type mapping as the entity overload: only "ODBC" selects ODBC.
		/// </summary>
		public void ClearCachedCredentials(string name, string type)
		{
			DataAccess.DataSourceTypes dsType = DataAccess.DataSourceTypes.DFHUB;

			if (type.Equals("ODBC"))
			{
				dsType = DataAccess.DataSourceTypes.ODBC;
			}

			DataAccess.DFDataSource ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
			ds.ClearCache(name, dsType);

			if (null != ds)
			{
				ds.Dispose();
			}
		}

		/// <summary>
		/// Returns one hub DSN node whose name matches dsnName exactly, or null when none matches.
		/// Unlike the list overload it looks up no filter and caches nothing. Errors are rethrown
		/// as plain exceptions carrying only the message.
		/// </summary>
		public Common.Objects.IDatabaseConnection GetDhDSN(Common.Objects.IEntity conn, string dsnName)
		{
			Windows.Forms.Objects.DataHubConnectionObject dhDSN = null;
			IList<Common.Objects.IEntity> cons = new List<Common.Objects.IEntity>();
			FedServerAdmin fedServerAdmin = null;
			string name;

			// Plain connection objects are reached by name; any other entity is treated as a hub
			// connection object.
			if (conn is Windows.Forms.Objects.DatabaseConnectionObject)
			{
				Windows.Forms.Objects.DatabaseConnectionObject dc = conn as Windows.Forms.Objects.DatabaseConnectionObject;
				name = dc.Name;

				fedServerAdmin = GetDataHubConnection(0, dc.Name);
                if (null == fedServerAdmin)
				{
					fedServerAdmin.Dispose();
					throw new Exception("Unable to connect to federation server " + dc.Name);
				}
			}
			else
			{
				Windows.Forms.Objects.DataHubConnectionObject fedServerDataObject = conn as Windows.Forms.Objects.DataHubConnectionObject;
				name = fedServerDataObject.Name;

				fedServerAdmin = GetDataHubConnection(fedServerDataObject.DataHubID, "");
                if (null == fedServerAdmin)
				{
					fedServerAdmin.Dispose();
					throw new Exception("Unable to connect to federation server " + fedServerDataObject.Name);
				}
			}

			try
			{
				fedServerAdmin.LoadDataSource();

				if (null == fedServerAdmin.ConnectedConnectString)
				{
					fedServerAdmin.Dispose();
					throw new Exception("Unable to connect to federation server " + name);
				}

				// An empty data source list is reported as an error rather than returning null.
				ObservableCollection<DataSource> dataSources = fedServerAdmin.DataSources;

				if (dataSources.Count == 0)
				{
					fedServerAdmin.Close();
					fedServerAdmin.Dispose();
					throw new Exception("No data sources found for federation server");
				}

				string connectString = fedServerAdmin.ConnectedConnectString; 

				foreach (DataSource dhds in dataSources)
				{
					// The matching data source becomes an HDSN node carrying its own connect
					// string and system-catalog DSN; the loop stops at the first match.
					if (dhds.Name == dsnName)
					{
						fedServerAdmin.GetLoggedInCredentials();
						string connStr = fedServerAdmin.GetDSNConnectionAttr(dhds.Name).ToPropertyString(); 
						string dsnDomain = "HDSN";
						Common.Objects.IDatabaseFilterObject filterObject = null;
						StringBuilder filterComposite = new StringBuilder(name.Trim());
						filterComposite.Append("_").Append(dhds.Name.Trim());
						
						dhDSN = new Windows.Forms.Objects.DataHubDsnConnectionObject(dhds.Name, Common.Objects.DatabaseConnectionDetailTypes.DATAHUB, Common.Objects.DatabaseConnectionDetailTypes.HDSN, dhds.DriverType.ToString(), "localized name", dhds.FedServerID, conn.Name, connStr, "True", dhds.Description, filterObject, dsnDomain);
						dhDSN.PathURI = this._uriSVC.BuildHubPathURI("HDSN", null, null, null, dhds.Name, "TKTS", name);
						dhDSN.ConnectString = connStr;
						dhDSN.SysCatDsn = GetSyscatDsn(conn.Name, dhds.Name);
						break;
					}
				}

				fedServerAdmin.Close();
				fedServerAdmin.Dispose();
				log.Debug("Releasing connection to Federation Server...");
				
				return dhDSN;
			}
			catch (DataAccess.DFDataAccessException dfdaE)
			{
				fedServerAdmin.Close();
				fedServerAdmin.Dispose();
				log.Debug("Releasing connection to Federation Server...");
				throw new Exception(dfdaE.Message);
			}
			catch (Exception e)
			{
				fedServerAdmin.Close();
				fedServerAdmin.Dispose();
				log.Debug("Releasing connection to Federation Server...");
				throw new Exception(e.Message);
			}
		}

		//Handles DATAHUB type DSN's.
		//Not compatible with datahub client-side connections!!!
		public IList<Common.Objects.IEntity> GetDhDSN(Common.Objects.IEntity selection, int dataHubID, string dsnName)
		{
			// Lists the DSNs of a federation server as HDSN nodes, attaching any saved filter and
			// system-catalog DSN, and caches the list under the selection's ID at level "DHUB".
			_ConnectionInfo conn = null;

			string key = "";
			//if we already connected before, return the previous ones with sub objects
			key = Common.Objects.DatabaseConnectionDetailTypes.DHUB.ToString();
			// Any cached entry at this level is returned as is, without checking its element type;
			// UpdateDictionaryItem or RefreshCache has to run before a fresh listing is fetched.
			conn = GetConnectionFromDictionary(selection.ID, key);

			if (conn != null)
			{
				return conn.children;
			}

			IList<Common.Objects.IEntity> cons = new List<Common.Objects.IEntity>();
			FedServerAdmin fedServerAdmin = null;
			string name2 = "";
			string syscatParent = "";

			if (selection is Windows.Forms.Objects.DatabaseConnectionObject)
			{
				Windows.Forms.Objects.DatabaseConnectionObject dc = selection as Windows.Forms.Objects.DatabaseConnectionObject;
				name2 = dc.Name;
				syscatParent = dc.Name;
				fedServerAdmin = GetDataHubConnection(0, dc.Name);
                if (null == fedServerAdmin)
				{
					fedServerAdmin.Dispose();
					throw new Exception("Unable to connect to federation server " + dc.Name);
				}
			}
			else
			{
				Windows.Forms.Objects.DataHubConnectionObject fedServerDataObject = selection as Windows.Forms.Objects.DataHubConnectionObject;
				name2 = fedServerDataObject.Name;
				fedServerAdmin = GetDataHubConnection(fedServerDataObject.DataHubID, "");
                if (null == fedServerAdmin)
				{
					fedServerAdmin.Dispose();
					throw new Exception("Unable to connect to federation server " + fedServerDataObject.Name);
				}
			}

			try
			{
				fedServerAdmin.LoadDataSource();
				
				if (null == fedServerAdmin.ConnectedConnectString)
				{
					fedServerAdmin.Dispose();
					throw new Exception("Unable to connect to federation server " + name2);
				}
				
				ObservableCollection<DataSource> dataSources = fedServerAdmin.DataSources;

				if (dataSources.Count == 0)
				{
					fedServerAdmin.Close();
					fedServerAdmin.Dispose();
					throw new Exception("No data sources found for federation server");
				}

				string connectString = fedServerAdmin.ConnectedConnectString;
				Windows.Forms.Objects.DataHubDsnConnectionObject dhDSN;
				bool filtered = false;

				// A non-empty dsnName turns on early stopping. Sources [A, B, C] with dsnName "B"
				// yield [A, B], and that shorter list is what gets cached.
				if (dsnName.Length > 0)
				{
					filtered = true;
				}

				foreach (DataSource dhds in dataSources)
				{
					fedServerAdmin.GetLoggedInCredentials();
					string connStr = fedServerAdmin.GetDSNConnectionAttr(dhds.Name).ToPropertyString(); 
					string dsnDomain = "HDSN";
					Common.Objects.IDatabaseFilterObject filterObject = null;
					// Filters for hub DSNs are stored under "<server>_<dsn>" with the DATAHUB
					// family, so server "Hub1" and DSN "Sales" look up "Hub1_Sales".
					StringBuilder filterComposite = new StringBuilder(name2.Trim());
					filterComposite.Append("_").Append(dhds.Name.Trim());

					// Only DSNs with a saved filter get a filter object; the others carry null.
					if (_svcFilter.IsFilterDefined(filterComposite.ToString(), Common.Objects.DatabaseConnectionDetailTypes.DATAHUB.ToString()))
					{
						filterObject = _svcFilter.GetFilterObject(filterComposite.ToString(), Common.Objects.DatabaseConnectionDetailTypes.DATAHUB.ToString());
					}

					dhDSN = new Windows.Forms.Objects.DataHubDsnConnectionObject(dhds.Name, Common.Objects.DatabaseConnectionDetailTypes.DATAHUB, Common.Objects.DatabaseConnectionDetailTypes.HDSN, dhds.DriverType.ToString(), "localized name", dhds.FedServerID, selection.Name, connStr, "True", dhds.Description, filterObject, dsnDomain);
					//the string argument to pass into the pathUri builder has to match the string in the UNITY, or things will break.
					//there's nothing to stop the DHUB server to return a dh with the same name as UNITY-DHUB
					dhDSN.PathURI = this._uriSVC.BuildHubPathURI("HDSN", null, null, null, dhds.Name, "TKTS", name2);

					dhDSN.SysCatDsn = GetSyscatDsn(syscatParent, dhds.Name);
					cons.Add(dhDSN);

					if (filtered)
					{
						if (dhds.Name == dsnName)
						{
							break;
						}
					}
				}

				fedServerAdmin.Close();
				fedServerAdmin.Dispose();
				log.Debug("Releasing connection to Federation Server...");
				// Only non-empty lists are cached, though the method throws earlier when the
				// server has no data sources.
				if (cons != null && cons.Count > 0)
				{
					BuildConnectionDictionary(selection.ID, Common.Objects.DatabaseConnectionDetailTypes.DHUB.ToString(), cons);
				}
				
				return cons;
			}
			catch (DataAccess.DFDataAccessException dfdaE)
			{
				fedServerAdmin.Close();
				fedServerAdmin.Dispose();
				log.Debug("Releasing connection to Federation Server...");
				// The data access exception is replaced by a plain Exception with the same
				// message, so callers cannot test its ErrorType.
				throw new Exception(dfdaE.Message);
			}
			catch (Exception e)
			{
				fedServerAdmin.Close();
				fedServerAdmin.Dispose();
				log.Debug("Releasing connection to Federation Server...");
				throw new Exception(e.Message);
			}
		}

		/// <summary>
		/// Credentials are always added as DFHUB whatever type is passed. Any exception returns
		/// false.
		/// </summary>
		public bool AddCredentials(string dsname, string userid, string password, string type)
		{
			try
			{
				DataAccess.DFDataAccess.AddCredentials(dsname, userid, password, DataAccess.DataSourceTypes.DFHUB);
			}
			// Any failure just means the credentials could not be created.
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The outputs are preset so that they hold defined values (null and NONE) even when the
		/// lookup throws; the result is false on any failure.
		/// </summary>
		public bool GetRegisteredDSNInfo(string dsnName, out DataAccess.DataSourceTypes connType, out string description, out string connstr, out string domain, out string custom, string fileOverride)
		{
			bool result = false;
			DataAccess.DFDataSource ds = null;
			connType = DataAccess.DataSourceTypes.NONE;
			description = null;
			connstr = null;
			domain = null;
			custom = null;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				result = ds.GetRegisteredDSNInfo(dsnName, out connType, out description, out connstr, out domain, out custom, fileOverride);
				ds.Dispose();
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Debug(dataAccessException.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}
			catch (Exception e)
			{
				log.Debug(e.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the registered connect string after resolution. On failure the value reached so
		/// far is returned: "" if GetConnectString threw, or the unresolved string if
		/// ResolveConnection threw.
		/// </summary>
		public string GetResolvedConnectString(string dsnName, DataAccess.DataSourceTypes connType)
		{
			DataAccess.DFDataSource ds = null;
			string connString = "";
			bool pflsFalse = false;
			string resConnStr = "";


			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				connString = ds.GetConnectString(dsnName, connType);
				ds.ResolveConnection(connString, out resConnStr, out pflsFalse);
				connString = resConnStr;
				ds.Dispose();
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Debug(dataAccessException.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}
			catch (Exception e)
			{
				log.Debug(e.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}

			return connString;
		}

		/// <summary>
		/// Returns the registered connect string without resolving it, or "" after any failure.
		/// </summary>
		public string GetConnectString(string dsnName, DataAccess.DataSourceTypes connType)
		{
			DataAccess.DFDataSource ds = null;
			string connString = "";

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				connString = ds.GetConnectString(dsnName, connType);
				ds.Dispose();
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Debug(dataAccessException.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}
			catch (Exception e)
			{
				log.Debug(e.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}

			return connString;
		}

		public bool GetSavedConnection(string dsnName, DataAccess.DataSourceTypes connType, DataAccess.SavedConnectionTypes target, out string connInfo)
		{
			return GetSavedConnection(dsnName, connType, out connInfo);
		}

		/// <summary>
		/// Checks stored CREDENTIALS for the DSN. Any exception gives false with connInfo set to
		/// "".
		/// </summary>
		public bool GetSavedConnection(string dsnName, DataAccess.DataSourceTypes type, out string connInfo)
		{
			DataAccess.DFDataSource ds = null;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				bool result = ds.GetSavedConnection(dsnName, type, DataAccess.SavedConnectionTypes.CREDENTIALS, out connInfo);
				ds.Dispose();

				return result;
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Debug(dataAccessException.Message);

				if (null != ds)
				{
					ds.Dispose();
				}

				connInfo = "";
				return false;
			}
			catch (Exception e)
			{
				log.Debug(e.Message);

				if (null != ds)
				{
					ds.Dispose();
				}

				connInfo = "";
				return false;
			}
		}

		/// <summary>
		/// Deletes by name only; false is returned when deletion fails or throws.
		/// </summary>
		public bool DeleteRegisteredDSN(string strConnType, string dsnName)
		{
			DataAccess.DFDataSource ds = null;
			bool result = false;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();

				if (strConnType.Equals(DataAccess.DataSourceTypes.ODBC.ToString()))
				{
					result = ds.DeleteRegisteredDSN(dsnName);
				}
				else
				{
					result = ds.DeleteRegisteredDSN(dsnName);
				}

				ds.Dispose();
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Debug(dataAccessException.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}
			catch (Exception e)
			{
				log.Debug( e.Message );

				if (null != ds)
				{
					ds.Dispose();
				}
			}

			return result;
		}

		/// <summary>
		/// The in-memory credential cache is cleared before the stored entry is deleted, so neither
		/// copy of the credentials survives the call.
		/// </summary>
		public bool DeleteSavedConnection(string dsnName, string type)
		{
			ClearCachedCredentials(dsnName, type);
			return DeleteSavedConnection(type, DataAccess.SavedConnectionTypes.CREDENTIALS, dsnName);
		}

		/// <summary>
		/// Only the exact text "ODBC" selects ODBC; every other type string deletes from DFHUB.
		/// </summary>
		public bool DeleteSavedConnection(string strConnType, DataAccess.SavedConnectionTypes target, string dsnName)
		{
			DataAccess.DataSourceTypes connType = DataAccess.DataSourceTypes.NONE;
			DataAccess.DFDataSource ds = null;
			bool result = false;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();

				if (strConnType.Equals(DataAccess.DataSourceTypes.ODBC.ToString()))
				{
					connType = DataAccess.DataSourceTypes.ODBC;
				}
				else
				{
					connType = DataAccess.DataSourceTypes.DFHUB;
				}

				result = ds.DeleteSavedConnection(connType, target, dsnName);
				ds.Dispose();
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Debug(dataAccessException.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}
			catch (Exception e)
			{
				log.Debug(e.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}

			return result;
		}

		public bool CreateRegisteredDSN(DataAccess.DataSourceTypes connType, Common.Objects.DatabaseConnectionDetailTypes detailType, string dsnName, string dsnDesc, string connStr, string domain, string fileOverride)
		{
			// The detail type is stored as "DFTYPE=<type>;" so that later listings can read it
			// back. Detail type SQLITE becomes "DFTYPE=SQLITE;".
			string custom = "DFTYPE=" + detailType.ToString() + ";";
			DataAccess.DFDataSource ds = null;
			bool result = false;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				result = ds.CreateRegisteredDSN(connType, dsnName, dsnDesc, connStr, domain, custom, fileOverride);

				// A false result is turned into an exception carrying the data access layer's
				// message. The generic catch logs and rethrows it, so callers see a failure as an
				// exception, while DFDataAccessException failures return false.
				if (!result)
				{
					throw new Exception(ds.GetErrorMessage());
				}
				ds.Dispose();
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Debug(dataAccessException.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}
			catch (Exception e)
			{
				log.Debug(e.Message);

				if (null != ds)
				{
					ds.Dispose();
				}

				throw e;
			}

			return result;
		}

		/// <summary>
		/// The form the custom and library DSN dialogs call. The data access layer registers its DSNs for
		/// the user, so isMachineLevel does not change where the DSN goes.
		/// </summary>
		public bool CreateRegisteredDSN(DataAccess.DataSourceTypes connType, Common.Objects.DatabaseConnectionDetailTypes detailType, string dsnName, string dsnDesc, string connStr, string domain, bool isMachineLevel)
		{
			// Passes a null file override to the main overload.
			return CreateRegisteredDSN(connType, detailType, dsnName, dsnDesc, connStr, domain, (string)null);
		}

		/// <summary>
		/// Adds "DSN=&lt;name&gt;" to the connect string before caching it.
		/// </summary>
		public void UpdateCache(string dsnName, DataAccess.DataSourceTypes type, string connectString)
		{
			UpdateCache(dsnName, type, connectString, false);
		}

		/// <summary>
		/// The DSN element is added unless noDsnUpdate is set; the string is then stored in the
		/// credential cache under the name and type. Data access failures are only logged.
		/// </summary>
		public void UpdateCache(string dsnName, DataAccess.DataSourceTypes type, string connectString, bool noDsnUpdate)
		{
			DataAccess.DFDataSource ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();

			try
			{
				if (!noDsnUpdate)
				{
					connectString = ds.AlterConnectString(connectString, DataAccess.AlterConnectStringActions.ADD, "DSN", dsnName);
				}

				ds.UpdateCache(dsnName, type, connectString);
			}
			catch (DataAccess.DFDataAccessException dae)
			{
				log.Debug("Unable do save connection string to cache " + dae.Message);
			}

			if (null != ds)
			{
				ds.Dispose();
			}
		}

		/// <summary>
		/// Tests a DFHUB connection.
		/// </summary>
		public bool TestConnect(string sConn, bool prompt, bool isRemoveDSN, out string connectString)
		{
			connectString = null;
			string connString;
			bool result = TestConnect(sConn, DataAccess.DataSourceTypes.DFHUB, prompt, isRemoveDSN, out connString);
			connectString = connString;
			return result;
		}

		/// <summary>
		/// Optionally strips the DSN element first. Credentials are resolved with prompting allowed
		/// in both modes. With prompt the resolved string is connected under MainWindowHandle;
		/// without it the string must be non-empty and is connected without a prompt. On success
		/// the live connection's string is returned.
		/// </summary>
		public bool TestConnect(string sConn, DataAccess.DataSourceTypes type, bool prompt, bool isRemoveDSN, out string connectString)
		{
			DataAccess.DFDataSource ds = null;
			DataAccess.IDFConnection cnn = null;
			connectString = null;
			string resConnStr;
			bool promptlessFalse;
			bool result = false;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();

				// With the DSN element removed, the test connects from the remaining attributes
				// alone, not from the registered DSN.
				if (isRemoveDSN)
				{
					sConn = ds.AlterConnectString(sConn, DataAccess.AlterConnectStringActions.REMOVE, "DSN", "");
				}

				if (prompt)
				{
					result = ds.ResolveConnection(sConn, out resConnStr, out promptlessFalse, DataAccess.ResolveFlags.PROMPTCREDENTIAL);

					if (result)
					{
						cnn = ds.Connect(resConnStr, MainWindowHandle);

						if (cnn != null)
						{
							result = true;
						}
						else
						{
							result = false;
						}
					}
				}
				else
				{
					result = ds.ResolveConnection(sConn, out resConnStr, out promptlessFalse, DataAccess.ResolveFlags.PROMPTCREDENTIAL);
					// A resolution that reports success but yields an empty string counts as a
					// failure in the no-prompt mode.
					result = result && (string.IsNullOrEmpty(resConnStr) == false);

					if (result)
					{
						cnn = ds.ConnectNoPrompt(resConnStr);

						if (cnn != null)
						{
							result = true;
						}
						else
						{
							result = false;
						}
					}
				}

				if (null != ds)
				{
					ds.Dispose();
				}

				if (null != cnn)
				{
					connectString = cnn.GetConnectString();
					((DataAccess.DFConnection)cnn).Dispose();
				}
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				if (null != ds)
				{
					ds.Dispose();
				}

				if (null != cnn)
				{
					((DataAccess.DFConnection)cnn).Dispose();
				}

				// Authentication failures keep their DFDataAccessException type, so callers can
				// tell them apart. Every other failure becomes a plain Exception carrying only the
				// message.
				if (dataAccessException.ErrorType == DataAccess.DFErrorTypes.AUTHENTICATION)
				{
					throw dataAccessException;
				}
				else
				{
					throw new Exception(dataAccessException.Message);
				}
			}
			catch (Exception e)
			{
				if (null != ds)
				{
					ds.Dispose();
				}

				if (null != cnn)
				{
					((DataAccess.DFConnection)cnn).Dispose();
				}

				throw new Exception(e.Message);
			}

			return result;
		}

		/// <summary>
		/// Connects by DSN name through the credential cache. A connection is attempted only when
		/// prompt is true, so with prompt false the result is false and connectString stays null.
		/// </summary>
		public bool TestFedDsnConnect(string sConn, DataAccess.DataSourceTypes type, bool prompt, out string connectString)
		{
			DataAccess.DFDataSource ds = null;
			connectString = null;

			bool result = false;
			DataAccess.DFConnection cnn = null;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
								
				// The outcome is decided by whether a connection object came back: its connect
				// string is returned, and the result is true.
				if (prompt)
				{
					cnn = (DataAccess.DFConnection)ds.ConnectWithCache(sConn, type, MainWindowHandle);
				}

				if (cnn != null)
				{
					connectString = cnn.GetConnectString();
				}

				if (cnn != null)
				{
					result = true;
				}
				else
				{
					result = false;
				}

				if (null != ds)
				{
					ds.Dispose();
				}
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				if (null != ds)
				{
					ds.Dispose();
				}

				if (dataAccessException.ErrorType == DataAccess.DFErrorTypes.AUTHENTICATION)
				{
					throw dataAccessException;
				}
				else
				{
					throw new Exception(dataAccessException.Message);
				}
			}
			catch (Exception e)
			{
				if (null != ds)
				{
					ds.Dispose();
				}

				throw new Exception(e.Message);
			}

			return result;
		}

		// If the connection is not already saved, prompt=false currently won't get the connection string.  We need to use TestConnect with prompt=true to get this.
		public string GetDSNConnectString(string dsnName, DataAccess.DataSourceTypes connType, DataAccess.SavedConnectionTypes target, bool withCredentials)
		{
			// The registered connect string is always looked up as DFHUB and then resolved; the
			// resolved string is returned.
			DataAccess.DFDataSource ds = null;
			string connString = "";

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				connString = ds.GetConnectString(dsnName, DataAccess.DataSourceTypes.DFHUB);
				string resConnStr = "";
				bool falsePrompt = withCredentials;
				ds.ResolveConnection(connString, out resConnStr, out falsePrompt);
				connString = resConnStr;
				ds.Dispose();
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				if (null != ds)
				{
					ds.Dispose();
				}

				// The rethrown exception is built from the message alone.
				throw new DataAccess.DFDataAccessException(dataAccessException.Message);
			}
			catch (Exception e)
			{
				if (null != ds)
				{
					ds.Dispose();
				}

				throw new Exception(e.Message);
			}

			return connString;
		}

		/// <summary>
		/// Checks for stored CREDENTIALS only. GetDatabaseConnectionObject uses this to set
		/// SavedCredentials.
		/// </summary>
		private bool IsSavedConnection(string dsnName, DataAccess.DataSourceTypes connType)
		{
			string unusedInfo;
			return IsSavedConnection(dsnName, connType, DataAccess.SavedConnectionTypes.CREDENTIALS, out unusedInfo);
		}

		/// <summary>
		/// Any failure gives false with connInfo set to "", so a lookup error cannot be told apart
		/// from a DSN without a saved entry.
		/// </summary>
		public bool IsSavedConnection(string dsnName, DataAccess.DataSourceTypes connType, DataAccess.SavedConnectionTypes target, out string connInfo)
		{
			DataAccess.DFDataSource ds = null;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				bool result = ds.GetSavedConnection(dsnName, connType, target, out connInfo);
				ds.Dispose();

				return result;
			}
			catch (DataAccess.DFDataAccessException dataAccessException)
			{
				log.Debug(dataAccessException.Message);

				if (null != ds)
				{
					ds.Dispose();
				}

				connInfo = "";
				return false;
			}
			catch (Exception e)
			{
				log.Debug(e.Message);

				if (null != ds)
				{
					ds.Dispose();
				}

				connInfo = "";
				return false;
			}
		}

		/// <summary>
		/// Looks up a registration and returns its detail type. The parts of the registration are
		/// returned through the out parameters, and any DFTYPE value that cannot be parsed falls
		/// back to CUSTOM.
		/// </summary>
		public Common.Objects.DatabaseConnectionDetailTypes GetConnectionInfo(string name, string filename, out string description, out string connInfo, out string domain, out string custom, bool isFileOverride)
		{
			DataAccess.DataSourceTypes dbconntype = DataAccess.DataSourceTypes.DFHUB;
			DataAccess.DFDataSource ds = null;
			Common.Objects.DatabaseConnectionDetailTypes ldtType;
			string tdesc = null;
			string tcnstr = null;
			string tdomain = null;
			string tcstm = null;
			string dsnKey;

			// With isFileOverride the file name is used as the lookup key; in both cases filename
			// is also passed as the file override argument.
			if (isFileOverride)
			{
				dsnKey = filename;
			}
			else
			{
				dsnKey = name;
			}

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				ds.GetRegisteredDSNInfo(dsnKey, out dbconntype, out tdesc, out tcnstr, out tdomain, out tcstm, filename);
			}
			catch (Exception e)
			{
				log.Debug(e.Message);

				if (null != ds)
				{
					ds.Dispose();
				}

				ldtType = Common.Objects.DatabaseConnectionDetailTypes.CUSTOM;
			}

			// The detail type comes only from the DFTYPE element of the custom string.
			// "DFTYPE=LDSN;" gives LDSN.
			string tmpTstr = ds.GetConnectStringElement(tcstm, "DFTYPE");
			ds.Dispose();

			try
			{
				// Enum.Parse ignores case and throws for a missing or unknown name; the catch then
				// returns CUSTOM.
				ldtType = (Common.Objects.DatabaseConnectionDetailTypes)Enum.Parse(typeof(Common.Objects.DatabaseConnectionDetailTypes), tmpTstr, true);
			}
			catch(Exception e)
			{
				log.Debug(e.Message);

				if (null != ds)
				{
					ds.Dispose();
				}

				ldtType = Common.Objects.DatabaseConnectionDetailTypes.CUSTOM;
			}
            finally
            {
				// The outputs are assigned in finally, so they are set on every exit path, as null
				// where the lookup filled nothing.
				description = tdesc;
				connInfo = tcnstr;
				domain = tdomain;
				custom = tcstm;
            }
			return ldtType;
		}


		//Connects to the entity's DSN and saves the resulting connect string as credentials.
		public bool SaveConnectionFromEntity(Common.Objects.IEntity connection)
		{
			// The entity is cast with as, so non-connection entities make the first property read
			// throw NullReferenceException.
			Common.Objects.IDatabaseConnection tmpIDBC = connection as Common.Objects.IDatabaseConnection;

			DataAccess.DFConnection isnotmynumberonecon = null;
			DataAccess.DFDataSource isnotmynumberonewaydatasource = null;
			bool result = false;
			string tmpConnectString = null;

			// Down and dirty mapping of the type.
			DataAccess.DataSourceTypes connType = DataAccess.DataSourceTypes.DFHUB;
			// Only detail type "ODBC" maps to ODBC; every other type saves as DFHUB.
			if (tmpIDBC.DbConnectionDetailColType.ToString().Equals("ODBC"))
			{
				connType = DataAccess.DataSourceTypes.ODBC;
			}

			try
			{
				isnotmynumberonewaydatasource = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				isnotmynumberonecon = (DataAccess.DFConnection)isnotmynumberonewaydatasource.ConnectWithCache(tmpIDBC.Name, connType, MainWindowHandle);
				
				tmpConnectString = isnotmynumberonecon.GetConnectString();

				// The connect string read back from the live connection is what gets saved, so
				// credentials entered at the prompt are included.
				if (null != tmpConnectString)
				{
					result = isnotmynumberonewaydatasource.SaveConnection(tmpConnectString, DataAccess.SavedConnectionTypes.CREDENTIALS, connType, tmpIDBC.Name);
				}
			}
			catch (DataAccess.DFDataAccessException dfdacE)
			{
				log.Debug("DAC Exception saving credentials " + dfdacE.Message);

				if (null != isnotmynumberonewaydatasource)
				{
					isnotmynumberonewaydatasource.Dispose();
				}

				if (null != isnotmynumberonecon)
				{
					isnotmynumberonecon.Dispose();
				}

				// Data access failures are rethrown as plain exceptions with the same message
				// after both handles are disposed; other exceptions are rethrown unchanged.
				throw new Exception(dfdacE.Message);
			}
			catch (Exception exx)
			{
				log.Debug("Exception saving credentials " + exx.Message);

				if (null != isnotmynumberonewaydatasource)
				{
					isnotmynumberonewaydatasource.Dispose();
				}

				if (null != isnotmynumberonecon)
				{
					isnotmynumberonecon.Dispose();
				}

				throw exx;
			}

			if (null != isnotmynumberonewaydatasource)
			{
				isnotmynumberonewaydatasource.Dispose();
			}

			if (null != isnotmynumberonecon)
			{
				isnotmynumberonecon.Dispose();
			}
            
			return result;
		}

		/// <summary>
		/// Saves the connect string to the given file under the DSN name. Any failure is logged and
		/// returns false.
		/// </summary>
		public bool SaveDmsSavedCredentialsConnection(string connStr, string fileName, string dsnName)
		{
			DataAccess.DFDataSource ds = null;
			bool result = false;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				result = ds.SaveConnectionToFile(connStr, fileName, dsnName);
			}
			catch (DataAccess.DFDataAccessException dfdacE)
			{
				log.Error("Error encountered saving odbc connection in DMS mode " + dfdacE.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}
			catch (Exception exxx)
			{
				log.Error("Error encountered saving odbc connection in DMS mode " + exxx.Message);

				if (null != ds)
				{
					ds.Dispose();
				}
			}

			if (null != ds)
			{
				ds.Dispose();
			}

			return result;
		}

		public bool SaveConnection(string connStr, DataAccess.SavedConnectionTypes target, DataAccess.DataSourceTypes connType, string dsnName)
		{
			//The SaveConnection method only works on datahub DSNs disallowing the option to save connections with ODBC, Teradata, etc
			//Therefore, the check to the connType to see if it is datasourceTypes.ODBC has been removed.

			DataAccess.DFDataSource ds = null;
			bool result = false;
			DataAccess.DFConnection cnn = null;

			try
			{
				ds = (DataAccess.DFDataSource)DataAccess.DFDataAccess.GetDataSource();
				// An explicit connect string takes precedence. Without one, the DSN is connected
				// by name through the credential cache with connType; that lookup is the only
				// place connType is used.
				if (null != connStr && connStr.Length > 0)
				{
					cnn = (DataAccess.DFConnection)ds.Connect(connStr);
				}
				else
				{
					cnn = (DataAccess.DFConnection)ds.ConnectWithCache(dsnName, connType);
				}

				if (null != cnn)
				{
					// The live connection's string is saved as DFHUB CREDENTIALS under dsnName.
					// Failures are logged and give false.
					result = ds.SaveConnection(cnn.GetConnectString(), DataAccess.SavedConnectionTypes.CREDENTIALS, DataAccess.DataSourceTypes.DFHUB, dsnName);
				}
			}
			catch (DataAccess.DFDataAccessException dfdacE)
			{
				log.Debug(dfdacE.Message);

				if (null != ds)
				{
					ds.Dispose();
				}

				if (null != cnn)
				{
					cnn.Dispose();
				}
			}
			catch (Exception exx)
			{
				log.Debug(exx.Message);

				if (null != ds)
				{
					ds.Dispose();
				}

				if (null != cnn)
				{
					cnn.Dispose();
				}
			}

			if (null != ds)
			{
				ds.Dispose();
			}

			if (null != cnn)
			{
				cnn.Dispose();
			}
			return result;
		}
		
		/// <summary>
		/// Containers, whether catalogs or schemas, return their connection, so a schema inside a
		/// catalog skips the catalog level. Every other entity, tables included, returns null.
		/// </summary>
		public Common.Objects.IEntity GetParent(Common.Objects.IEntity item)
		{
			if (item is Common.Objects.IDatabaseContainer)
			{
				return (item as Common.Objects.IDatabaseContainer).DBase;
			}

			return null;
		}
	}
}
