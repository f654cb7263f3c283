/*
 * Per-user settings of the integration servers module, kept under their property names. The
 * options presenter reads the timing values when its page is made. Its Save writes the changed
 * ones back through this class and then persists them. Every value goes through the base class
 * indexer as an object and is cast back to its declared type.
 */
namespace FendeVel.Unity.IntegrationServers.Properties
{
    /// <summary>
    /// User settings of the integration servers module: the options page values (auto refresh and
    /// timeouts, in seconds), remembered folders and files, and saved grid layouts.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance, so all access through Default goes through the
        /// wrapper's locking.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// The options presenter calls Save on this same instance after writing, which persists the
        /// user-scoped values.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// User scope keeps a separate value for each user. The "False" default text becomes a bool
        /// when no value has been saved yet.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsAutoRefresh
        {
            get { return ((bool)(this["IsAutoRefresh"])); }
            set { this["IsAutoRefresh"] = value; }
        }

        /// <summary>
        /// 30 seconds between refreshes when auto refresh is on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int IntervalAutoRefresh
        {
            get { return ((int)(this["IntervalAutoRefresh"])); }
            set { this["IntervalAutoRefresh"] = value; }
        }

        /// <summary>
        /// When false, IntervalOperationTimeout is stored but the flag says not to apply it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsOperationTimeout
        {
            get { return ((bool)(this["IsOperationTimeout"])); }
            set { this["IsOperationTimeout"] = value; }
        }

        /// <summary>
        /// 60 seconds by default, used together with IsOperationTimeout.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int IntervalOperationTimeout
        {
            get { return ((int)(this["IntervalOperationTimeout"])); }
            set { this["IntervalOperationTimeout"] = value; }
        }

        /// <summary>
        /// The real-time timeout flag, paired with IntervalRTTimeout below.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsRTTimeout
        {
            get { return ((bool)(this["IsRTTimeout"])); }
            set { this["IsRTTimeout"] = value; }
        }

        /// <summary>
        /// 60 seconds by default, like the operation timeout.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int IntervalRTTimeout
        {
            get { return ((int)(this["IntervalRTTimeout"])); }
            set { this["IntervalRTTimeout"] = value; }
        }

        /// <summary>
        /// Off by default; the options presenter in these files does not read or write it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SaveCompletionStatistics
        {
            get { return ((bool)(this["SaveCompletionStatistics"])); }
            set { this["SaveCompletionStatistics"] = value; }
        }

        /// <summary>
        /// Empty until a location has been remembered.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CopyWSDLToFileLocation
        {
            get { return ((string)(this["CopyWSDLToFileLocation"])); }
            set { this["CopyWSDLToFileLocation"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DataPresenterImportFileLocation
        {
            get { return ((string)(this["DataPresenterImportFileLocation"])); }
            set { this["DataPresenterImportFileLocation"] = value; }
        }

        /// <summary>
        /// Empty by default, like the other remembered-location strings.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ImportLocationPagePresenterSelectedServer
        {
            get { return ((string)(this["ImportLocationPagePresenterSelectedServer"])); }
            set { this["ImportLocationPagePresenterSelectedServer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectDMSJobDialogDefaultFolder
        {
            get { return ((string)(this["SelectDMSJobDialogDefaultFolder"])); }
            set { this["SelectDMSJobDialogDefaultFolder"] = value; }
        }

        /// <summary>
        /// The three layout strings start empty and hold one saved grid layout each.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DMSEntityListViewLayout
        {
            get { return ((string)(this["DMSEntityListViewLayout"])); }
            set { this["DMSEntityListViewLayout"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DMSEntityRunHistoryViewLayout
        {
            get { return ((string)(this["DMSEntityRunHistoryViewLayout"])); }
            set { this["DMSEntityRunHistoryViewLayout"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ManagementServersListViewLayout
        {
            get { return ((string)(this["ManagementServersListViewLayout"])); }
            set { this["ManagementServersListViewLayout"] = value; }
        }
    }
}
