namespace SVFCloud.Word.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool NEED_UPGRADE {
            get {
                return ((bool)(this["NEED_UPGRADE"]));
            }
            set {
                this["NEED_UPGRADE"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool PRODUCT_INITIAL_ACTIVATED {
            get {
                return ((bool)(this["PRODUCT_INITIAL_ACTIVATED"]));
            }
            set {
                this["PRODUCT_INITIAL_ACTIVATED"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool USE_SFDC_LAST {
            get {
                return ((bool)(this["USE_SFDC_LAST"]));
            }
            set {
                this["USE_SFDC_LAST"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string SVF_CLOUD_ADMIN_PAGE_URL {
            get {
                return ((string)(this["SVF_CLOUD_ADMIN_PAGE_URL"]));
            }
            set {
                this["SVF_CLOUD_ADMIN_PAGE_URL"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"https://admin.reportservice.example/")]
        public string SVF_CLOUD_ADMIN_PAGE_DEFAULT_URL {
            get {
                return ((string)(this["SVF_CLOUD_ADMIN_PAGE_DEFAULT_URL"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string SVF_CLOUD_ADMIN_PAGE_TENANT_ID {
            get {
                return ((string)(this["SVF_CLOUD_ADMIN_PAGE_TENANT_ID"]));
            }
            set {
                this["SVF_CLOUD_ADMIN_PAGE_TENANT_ID"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string SVF_CLOUD_ADMIN_PAGE_USER_NAME {
            get {
                return ((string)(this["SVF_CLOUD_ADMIN_PAGE_USER_NAME"]));
            }
            set {
                this["SVF_CLOUD_ADMIN_PAGE_USER_NAME"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string SVF_CLOUD_ADMIN_PAGE_PASSWORD {
            get {
                return ((string)(this["SVF_CLOUD_ADMIN_PAGE_PASSWORD"]));
            }
            set {
                this["SVF_CLOUD_ADMIN_PAGE_PASSWORD"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool SAVE_ON_ACTIVATION_SUCCESS {
            get {
                return ((bool)(this["SAVE_ON_ACTIVATION_SUCCESS"]));
            }
            set {
                this["SAVE_ON_ACTIVATION_SUCCESS"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool SFDC_USE_SOAP_LOGIN {
            get {
                return ((bool)(this["SFDC_USE_SOAP_LOGIN"]));
            }
            set {
                this["SFDC_USE_SOAP_LOGIN"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool SFDC_USE_EXTERNAL_BROWSER {
            get {
                return ((bool)(this["SFDC_USE_EXTERNAL_BROWSER"]));
            }
            set {
                this["SFDC_USE_EXTERNAL_BROWSER"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool SFDC_USE_CUSTOM_DOMAIN {
            get {
                return ((bool)(this["SFDC_USE_CUSTOM_DOMAIN"]));
            }
            set {
                this["SFDC_USE_CUSTOM_DOMAIN"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool USE_SANDBOX {
            get {
                return ((bool)(this["USE_SANDBOX"]));
            }
            set {
                this["USE_SANDBOX"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string SFDC_CUSTOM_DOMAIN {
            get {
                return ((string)(this["SFDC_CUSTOM_DOMAIN"]));
            }
            set {
                this["SFDC_CUSTOM_DOMAIN"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string SFDC_USER_NAME {
            get {
                return ((string)(this["SFDC_USER_NAME"]));
            }
            set {
                this["SFDC_USER_NAME"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string SFDC_PASSWORD {
            get {
                return ((string)(this["SFDC_PASSWORD"]));
            }
            set {
                this["SFDC_PASSWORD"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string SFDC_SECURITY_TOKEN {
            get {
                return ((string)(this["SFDC_SECURITY_TOKEN"]));
            }
            set {
                this["SFDC_SECURITY_TOKEN"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool SAVE_ON_LOGIN_SUCCESS {
            get {
                return ((bool)(this["SAVE_ON_LOGIN_SUCCESS"]));
            }
            set {
                this["SAVE_ON_LOGIN_SUCCESS"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"48.0")]
        public string SFDC_API_VERSION {
            get {
                return ((string)(this["SFDC_API_VERSION"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"48.0")]
        public string SFDC_LOGIN_API_VERSION {
            get {
                return ((string)(this["SFDC_LOGIN_API_VERSION"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"/services/Soap/u/{VERSION}")]
        public string SFDC_LOGIN_SOAP_PATH {
            get {
                return ((string)(this["SFDC_LOGIN_SOAP_PATH"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"https://login.salesforce.com")]
        public string SFDC_LOGIN_URL_PREFIX {
            get {
                return ((string)(this["SFDC_LOGIN_URL_PREFIX"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<WebProxySettings xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" Type=""System"">
  <UseCredential>false</UseCredential>
  <Credential />
</WebProxySettings>")]
        public global::SVFCloud.Web.Configuration.WebProxySettings PROXY_SETTING {
            get {
                return ((global::SVFCloud.Web.Configuration.WebProxySettings)(this["PROXY_SETTING"]));
            }
            set {
                this["PROXY_SETTING"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool USE_AUTO_UPDATE {
            get {
                return ((bool)(this["USE_AUTO_UPDATE"]));
            }
        }
    }
}
