namespace FendeVel.Unity.AuthenticationServiceClientManager.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Generic.List<string> GroupingKeyHistory {
            get {
                return ((global::System.Collections.Generic.List<string>)(this["GroupingKeyHistory"]));
            }
            set {
                this["GroupingKeyHistory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Generic.List<string> FindStringHistory {
            get {
                return ((global::System.Collections.Generic.List<string>)(this["FindStringHistory"]));
            }
            set {
                this["FindStringHistory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Contains")]
        public string FindStyle {
            get {
                return ((string)(this["FindStyle"]));
            }
            set {
                this["FindStyle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FindIsCaseSensitive {
            get {
                return ((bool)(this["FindIsCaseSensitive"]));
            }
            set {
                this["FindIsCaseSensitive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FindIsTrimmed {
            get {
                return ((bool)(this["FindIsTrimmed"]));
            }
            set {
                this["FindIsTrimmed"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FindVisible {
            get {
                return ((bool)(this["FindVisible"]));
            }
            set {
                this["FindVisible"] = value;
            }
        }
    }
}
