namespace FendeVel.Unity.DatabaseConnection.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string filterConnection
        {
            get
            {
                return ((string)(this["filterConnection"]));
            }
            set
            {
                this["filterConnection"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::FendeVel.Unity.Serializer.SerializableDictionary<string, string> FilterDictionary
        {
            get
            {
                return ((global::FendeVel.Unity.Serializer.SerializableDictionary<string, string>)(this["FilterDictionary"]));
            }
            set
            {
                this["FilterDictionary"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SYSTEM")]
        public global::FendeVel.Unity.DatabaseConnection.Objects.Types.DbSaveType DbSaveCredentials
        {
            get
            {
                return ((global::FendeVel.Unity.DatabaseConnection.Objects.Types.DbSaveType)(this["DbSaveCredentials"]));
            }
            set
            {
                this["DbSaveCredentials"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int DbDefaultFilterSize
        {
            get
            {
                return ((int)(this["DbDefaultFilterSize"]));
            }
            set
            {
                this["DbDefaultFilterSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("'TABLE','VIEW','ALIAS','SYNONYM'")]
        public string TableTypeFilter
        {
            get
            {
                return ((string)(this["TableTypeFilter"]));
            }
            set
            {
                this["TableTypeFilter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TablePrefixFilter
        {
            get
            {
                return ((string)(this["TablePrefixFilter"]));
            }
            set
            {
                this["TablePrefixFilter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TableModelShowKeysOnly
        {
            get
            {
                return ((bool)(this["TableModelShowKeysOnly"]));
            }
            set
            {
                this["TableModelShowKeysOnly"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TableModelShowAllRelatedTables
        {
            get
            {
                return ((bool)(this["TableModelShowAllRelatedTables"]));
            }
            set
            {
                this["TableModelShowAllRelatedTables"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double TableModelZoomLevel
        {
            get
            {
                return ((double)(this["TableModelZoomLevel"]));
            }
            set
            {
                this["TableModelZoomLevel"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectTablesDialogPresenterDefaultDatabaseConnection
        {
            get
            {
                return ((string)(this["SelectTablesDialogPresenterDefaultDatabaseConnection"]));
            }
            set
            {
                this["SelectTablesDialogPresenterDefaultDatabaseConnection"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectFieldsDialogPresenterDefaultDatabaseConnection
        {
            get
            {
                return ((string)(this["SelectFieldsDialogPresenterDefaultDatabaseConnection"]));
            }
            set
            {
                this["SelectFieldsDialogPresenterDefaultDatabaseConnection"] = value;
            }
        }
    }
}
