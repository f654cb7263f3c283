namespace FendeVel.Unity.QualityKnowledgeBases.Properties {
    /// <summary>
    ///   The module's user settings (Settings.settings): the QKB list of the older format, the last folder and
    ///   packages used, the list view's layout and whether the load log opens by itself.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::FendeVel.Unity.QualityKnowledgeBases.Services.SavedQualityKnowledgeBases SavedQualityKnowledgeBases {
            get {
                return ((global::FendeVel.Unity.QualityKnowledgeBases.Services.SavedQualityKnowledgeBases)(this["SavedQualityKnowledgeBases"]));
            }
            set {
                this["SavedQualityKnowledgeBases"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastQKBFileLocation {
            get {
                return ((string)(this["LastQKBFileLocation"]));
            }
            set {
                this["LastQKBFileLocation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ListViewLayout {
            get {
                return ((string)(this["ListViewLayout"]));
            }
            set {
                this["ListViewLayout"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MostRecentQKBExportArchive {
            get {
                return ((string)(this["MostRecentQKBExportArchive"]));
            }
            set {
                this["MostRecentQKBExportArchive"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MostRecentQKBImportArchive {
            get {
                return ((string)(this["MostRecentQKBImportArchive"]));
            }
            set {
                this["MostRecentQKBImportArchive"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowLogWhenLoading {
            get {
                return ((bool)(this["ShowLogWhenLoading"]));
            }
            set {
                this["ShowLogWhenLoading"] = value;
            }
        }
    }
}
