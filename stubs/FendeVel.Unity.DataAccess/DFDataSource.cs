// Stand-in for the native data access layer's data source: lists, registers and resolves DSNs, keeps
// the credential cache and saved connections, and opens connections through ODBC. Two kinds of DSN:
// ODBC DSNs of the driver manager (odbc.ini), and the layer's own DSNs (DsnStore files), whose
// connect string is an ODBC driver connect string plus DF* elements of the layer.
// The layer's prompt for credentials (a native dialog) is not rebuilt: a connection that needs one fails
// with an AUTHENTICATION error.
using System;
using System.Collections.Generic;
using System.IO;

namespace FendeVel.Unity.DataAccess
{
    public class DFDataSource : IDFDataSource
    {
        /// <summary>The credential cache of the process: DSN name to the connect string that last connected.</summary>
        private static readonly Dictionary<string, string> cache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly object cacheLock = new object();
        private const int FLAG_NOSYSCAT = 1;
        private string lastError = "";

        public string GetErrorMessage() { return lastError; }

        #region DSN list and registry
        private static bool IsOdbcDsn(string name)
        {
            foreach (var kv in OdbcNative.DataSources())
                if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        private static bool IsSyscat(string connectString)
        {
            string conopts = ConnectString.Get(connectString, "CONOPTS");
            return string.Equals(ConnectString.Get(conopts, "DRIVER"), "SYSCAT", StringComparison.OrdinalIgnoreCase);
        }

        private static string HasSaved(string dsnName) { return Saved(dsnName) != null ? "true" : "false"; }

        /// <summary>One row a DSN: 0 name, 1 description, 2 source (DataSourceTypes ODBC or DFHUB), 3 saved credentials
        /// ("true"/"false"), 4 "SYSCAT:" for federation DSNs, else the ODBC driver. Flag 1 leaves out SYSCAT DSNs.</summary>
        public IDFDacCursor GetDataSourceList(DataSourceTypes type, int flags)
        {
            var rows = new List<string[]>();
            if (type == DataSourceTypes.NONE || type == DataSourceTypes.ODBC)
            {
                foreach (var kv in OdbcNative.DataSources())
                    rows.Add(new[] { kv.Key, OdbcNative.GetDsnAttribute(kv.Key, "Description"), ((int)DataSourceTypes.ODBC).ToString(), HasSaved(kv.Key), kv.Value });
            }
            if (type != DataSourceTypes.ODBC)
            {
                foreach (string name in DsnStore.DsnNames())
                {
                    var v = DsnStore.Read(DsnStore.DsnFile(name));
                    string cs = DsnStore.Value(v, "CONNECTSTRING");
                    bool syscat = IsSyscat(cs);
                    if (syscat && (flags & FLAG_NOSYSCAT) != 0)
                        continue;
                    rows.Add(new[] { name, DsnStore.Value(v, "DESCRIPTION") ?? "", ((int)DataSourceTypes.DFHUB).ToString(),
                        HasSaved(name), syscat ? "SYSCAT:" : "" });
                }
            }
            return new DFDacCursor(new[] { "NAME", "DESCRIPTION", "TYPE", "DOMAIN", "INFO" }, rows);
        }

        public bool GetRegisteredDSNInfo(string dsnName, out DataSourceTypes type, out string description, out string connectString, out string domain)
        {
            string custom;
            return GetRegisteredDSNInfo(dsnName, out type, out description, out connectString, out domain, out custom, null);
        }

        /// <summary>Reads a DSN of the layer (from fileOverride when given), else an ODBC DSN. Throws when neither exists.</summary>
        public bool GetRegisteredDSNInfo(string dsnName, out DataSourceTypes type, out string description, out string connectString, out string domain, out string custom, string fileOverride)
        {
            var v = DsnStore.Read(string.IsNullOrEmpty(fileOverride) ? DsnStore.DsnFile(dsnName) : fileOverride);
            if (v != null)
            {
                int t;
                type = int.TryParse(DsnStore.Value(v, "TYPE"), out t) ? (DataSourceTypes)t : DataSourceTypes.DFHUB;
                description = DsnStore.Value(v, "DESCRIPTION") ?? "";
                connectString = DsnStore.Value(v, "CONNECTSTRING") ?? "";
                domain = DsnStore.Value(v, "DOMAIN") ?? "";
                custom = DsnStore.Value(v, "CUSTOM");
                if (custom == "") custom = null;
                return true;
            }
            if (IsOdbcDsn(dsnName))
            {
                type = DataSourceTypes.ODBC;
                description = OdbcNative.GetDsnAttribute(dsnName, "Description");
                connectString = "DSN=" + dsnName + ";";
                domain = "";
                custom = null;
                return true;
            }
            throw new DFDataAccessException("Data source name not found: " + dsnName);
        }

        /// <summary>Registers a DSN. An ODBC one that names a DRIVER becomes an ODBC DSN of the driver manager;
        /// every other one is kept by the layer (in fileOverride when given).</summary>
        public bool CreateRegisteredDSN(DataSourceTypes type, string dsnName, string description, string connectString, string domain, string custom, string fileOverride)
        {
            lastError = "";
            if (string.IsNullOrEmpty(dsnName))
            {
                lastError = "A DSN needs a name";
                return false;
            }
            string driver = ConnectString.Get(connectString, "DRIVER");
            if (type == DataSourceTypes.ODBC && driver.Length > 0 && string.IsNullOrEmpty(fileOverride))
            {
                var attrs = new Dictionary<string, string>();
                attrs["Description"] = description ?? "";
                foreach (var kv in ConnectString.Parse(ConnectString.ForOdbc(connectString)))
                    if (!kv.Key.Equals("DRIVER", StringComparison.OrdinalIgnoreCase) && !kv.Key.Equals("DSN", StringComparison.OrdinalIgnoreCase))
                        attrs[kv.Key] = kv.Value;
                if (!OdbcNative.WriteDsn(dsnName, driver, attrs))
                {
                    lastError = "The ODBC driver manager refused the DSN " + dsnName;
                    return false;
                }
                return true;
            }
            var values = new Dictionary<string, string>();
            values["TYPE"] = ((int)type).ToString();
            values["DESCRIPTION"] = description ?? "";
            values["CONNECTSTRING"] = connectString ?? "";
            values["DOMAIN"] = domain ?? "";
            values["CUSTOM"] = custom ?? "";
            try
            {
                DsnStore.Write(string.IsNullOrEmpty(fileOverride) ? DsnStore.DsnFile(dsnName) : fileOverride, values);
            }
            catch (Exception e)
            {
                lastError = e.Message;
                return false;
            }
            return true;
        }

        public bool DeleteRegisteredDSN(string dsnName)
        {
            string file = DsnStore.DsnFile(dsnName);
            if (File.Exists(file))
            {
                File.Delete(file);
                return true;
            }
            return IsOdbcDsn(dsnName) && OdbcNative.RemoveDsn(dsnName);
        }

        /// <summary>The SYSCAT DSN the layer registered for a federation server's DSN ("" when none).</summary>
        public string GetSyscatDsn(string parent, string dsnName)
        {
            foreach (string name in DsnStore.DsnNames())
            {
                string cs = DsnStore.Value(DsnStore.Read(DsnStore.DsnFile(name)), "CONNECTSTRING");
                string conopts = ConnectString.Get(cs, "CONOPTS");
                if (IsSyscat(cs) && string.Equals(ConnectString.Get(conopts, "DSN"), dsnName, StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrEmpty(parent) || string.Equals(ConnectString.Get(cs, "DFXSERVER"), parent, StringComparison.OrdinalIgnoreCase)))
                    return name;
            }
            return "";
        }
        #endregion

        #region Connect strings
        /// <summary>A password as a connect-string value: in braces (closing braces doubled) when it holds ; { } or =.</summary>
        public string EscapePassword(string password)
        {
            if (string.IsNullOrEmpty(password) || password.IndexOfAny(new[] { ';', '{', '}', '=' }) < 0)
                return password;
            return "{" + password.Replace("}", "}}") + "}";
        }

        public string GetConnectStringElement(string connectString, string element)
        {
            return ConnectString.Get(connectString, element);
        }

        public string AlterConnectString(string connectString, AlterConnectStringActions action, string element, string value)
        {
            switch (action)
            {
                case AlterConnectStringActions.ADD: return ConnectString.Set(connectString, element, value);
                case AlterConnectStringActions.REMOVE: return ConnectString.Remove(connectString, element);
                default: return ConnectString.Remove(connectString, ConnectString.CredentialKeys);
            }
        }

        /// <summary>"DSN=name;" for a registered DSN of either kind.</summary>
        public string GetConnectString(string dsnName, DataSourceTypes type)
        {
            return "DSN=" + dsnName + ";";
        }

        /// <summary>Kind and name of the DSN a connect string names; null when it names none that is registered.</summary>
        public DFConnectStringInfo AnalyzeConnectString(string connectString)
        {
            string dsn = ConnectString.Get(connectString, "DSN");
            if (dsn.Length == 0)
                return null;
            if (File.Exists(DsnStore.DsnFile(dsn)))
                return new DFConnectStringInfo { srcType = DataSourceTypes.DFHUB, dsnName = dsn, connectString = connectString };
            if (IsOdbcDsn(dsn))
                return new DFConnectStringInfo { srcType = DataSourceTypes.ODBC, dsnName = dsn, connectString = connectString };
            return null;
        }

        public bool ResolveConnection(string connectString, out string resolved, out bool promptless)
        {
            return ResolveConnection(connectString, out resolved, out promptless, ResolveFlags.NONE);
        }

        /// <summary>Expands a DSN of the layer into its registered elements (the given ones win) and adds the
        /// cached or saved credentials of the DSN when the string has none.</summary>
        public bool ResolveConnection(string connectString, out string resolved, out bool promptless, ResolveFlags flags)
        {
            resolved = connectString ?? "";
            string dsn = ConnectString.Get(resolved, "DSN");
            if (dsn.Length > 0)
            {
                var v = DsnStore.Read(DsnStore.DsnFile(dsn));
                if (v != null)
                    resolved = ConnectString.Merge(DsnStore.Value(v, "CONNECTSTRING"), ConnectString.Remove(resolved, "DSN"));
                if (ConnectString.Get(resolved, "UID").Length == 0)
                {
                    string known = Cached(dsn) ?? Saved(dsn);
                    if (known != null)
                    {
                        string uid = ConnectString.Get(known, "UID"), pwd = ConnectString.Get(known, "PWD");
                        if (uid.Length > 0)
                            resolved = ConnectString.MergeCredentials(resolved, uid, pwd);
                    }
                }
            }
            promptless = true;
            return resolved.Length > 0;
        }
        #endregion

        #region Connect
        public IDFConnection Connect(string connectString) { return ConnectNoPrompt(connectString); }

        public IDFConnection Connect(string connectString, IntPtr hwnd) { return ConnectNoPrompt(connectString); }

        public IDFConnection ConnectNoPrompt(string connectString)
        {
            string resolved;
            bool promptless;
            if (!ResolveConnection(connectString, out resolved, out promptless))
                throw new DFDataAccessException("Empty connect string");
            return new DFConnection(resolved);
        }

        public IDFConnection ConnectWithCache(string dsnName, DataSourceTypes type) { return ConnectWithCacheNoPrompt(dsnName, type); }

        public IDFConnection ConnectWithCache(string dsnName, DataSourceTypes type, IntPtr hwnd) { return ConnectWithCacheNoPrompt(dsnName, type); }

        /// <summary>Connects with the cached connect string of the DSN, else its saved connection, else the DSN
        /// alone, and caches what connected.</summary>
        public IDFConnection ConnectWithCacheNoPrompt(string dsnName, DataSourceTypes type)
        {
            string cs = Cached(dsnName) ?? Saved(dsnName) ?? GetConnectString(dsnName, type);
            var cnn = (DFConnection)ConnectNoPrompt(cs);
            UpdateCache(dsnName, type, cnn.GetConnectString());
            return cnn;
        }
        #endregion

        #region Credential cache and saved connections
        private static string Cached(string dsnName)
        {
            lock (cacheLock)
            {
                string cs;
                return cache.TryGetValue(dsnName ?? "", out cs) ? cs : null;
            }
        }

        private static string Saved(string dsnName)
        {
            return DsnStore.Value(DsnStore.Read(DsnStore.SavedFile(dsnName)), "CONNECTSTRING");
        }

        public void UpdateCache(string dsnName, DataSourceTypes type, string connectString)
        {
            lock (cacheLock) { cache[dsnName ?? ""] = connectString; }
        }

        public void ClearCache()
        {
            lock (cacheLock) { cache.Clear(); }
        }

        public void ClearCache(string dsnName, DataSourceTypes type)
        {
            lock (cacheLock) { cache.Remove(dsnName ?? ""); }
        }

        /// <summary>Saved connections are kept per DSN name, whatever the kind passed.</summary>
        public bool SaveConnection(string connectString, SavedConnectionTypes target, DataSourceTypes type, string dsnName)
        {
            return SaveConnectionToFile(connectString, DsnStore.SavedFile(dsnName), dsnName);
        }

        public bool SaveConnectionToFile(string connectString, string fileName, string dsnName)
        {
            if (string.IsNullOrEmpty(connectString) || string.IsNullOrEmpty(fileName))
                return false;
            var values = new Dictionary<string, string>();
            values["DSN"] = dsnName ?? "";
            values["CONNECTSTRING"] = connectString;
            DsnStore.Write(fileName, values);
            return true;
        }

        public bool GetSavedConnection(string dsnName, DataSourceTypes type, SavedConnectionTypes target, out string connectString)
        {
            connectString = Saved(dsnName);
            if (connectString == null)
            {
                connectString = "";
                return false;
            }
            return true;
        }

        public bool DeleteSavedConnection(DataSourceTypes type, SavedConnectionTypes target, string dsnName)
        {
            string file = DsnStore.SavedFile(dsnName);
            if (!File.Exists(file))
                return false;
            File.Delete(file);
            return true;
        }
        #endregion

        public void Dispose() { }
    }
}
