namespace BeeperSync.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int PROCESS_PRIORITY {
            get {
                return ((int)(this["PROCESS_PRIORITY"]));
            }
            set {
                this["PROCESS_PRIORITY"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int INTERNET_CONN_TYPE {
            get {
                return ((int)(this["INTERNET_CONN_TYPE"]));
            }
            set {
                this["INTERNET_CONN_TYPE"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ADJUST_FOR_SPEED {
            get {
                return ((int)(this["ADJUST_FOR_SPEED"]));
            }
            set {
                this["ADJUST_FOR_SPEED"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024")]
        public int DOWNLOAD_SPEED {
            get {
                return ((int)(this["DOWNLOAD_SPEED"]));
            }
            set {
                this["DOWNLOAD_SPEED"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("128")]
        public int UPLOAD_SPEED {
            get {
                return ((int)(this["UPLOAD_SPEED"]));
            }
            set {
                this["UPLOAD_SPEED"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("pool.ntp.org")]
        public string NTP_SERVER {
            get {
                return ((string)(this["NTP_SERVER"]));
            }
            set {
                this["NTP_SERVER"] = value;
            }
        }
    }
}
