namespace FendeVel.Unity.CustomizeEditors.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowFullDescriptionsInCategory {
            get {
                return ((bool)(this["ShowFullDescriptionsInCategory"]));
            }
            set {
                this["ShowFullDescriptionsInCategory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int LocaleFilterLevel {
            get {
                return ((int)(this["LocaleFilterLevel"]));
            }
            set {
                this["LocaleFilterLevel"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int MaxNumberSolution {
            get {
                return ((int)(this["MaxNumberSolution"]));
            }
            set {
                this["MaxNumberSolution"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsShowDEPropertyPanel {
            get {
                return ((bool)(this["IsShowDEPropertyPanel"]));
            }
            set {
                this["IsShowDEPropertyPanel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsShowDETestPanel {
            get {
                return ((bool)(this["IsShowDETestPanel"]));
            }
            set {
                this["IsShowDETestPanel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int PFDGridSize {
            get {
                return ((int)(this["PFDGridSize"]));
            }
            set {
                this["PFDGridSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SolidLine")]
        public string PFDGridStyle {
            get {
                return ((string)(this["PFDGridStyle"]));
            }
            set {
                this["PFDGridStyle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PFDIsGridSnap {
            get {
                return ((bool)(this["PFDIsGridSnap"]));
            }
            set {
                this["PFDIsGridSnap"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PFDIsGridVisible {
            get {
                return ((bool)(this["PFDIsGridVisible"]));
            }
            set {
                this["PFDIsGridVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WarnOverlapMessage {
            get {
                return ((bool)(this["WarnOverlapMessage"]));
            }
            set {
                this["WarnOverlapMessage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WarnReloadQKB {
            get {
                return ((bool)(this["WarnReloadQKB"]));
            }
            set {
                this["WarnReloadQKB"] = value;
            }
        }
    }
}
