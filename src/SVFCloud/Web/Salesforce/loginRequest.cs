namespace SVFCloud.Web.Salesforce {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(WrapperName="login", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class loginRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public SVFCloud.Web.Salesforce.LoginScopeHeader LoginScopeHeader;

        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public SVFCloud.Web.Salesforce.CallOptions CallOptions;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public string username;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=1)]
        public string password;
        
        /// <remarks/>
        public loginRequest() {
        }
        
        /// <remarks/>
        public loginRequest(SVFCloud.Web.Salesforce.LoginScopeHeader LoginScopeHeader, SVFCloud.Web.Salesforce.CallOptions CallOptions, string username, string password) {
            this.LoginScopeHeader = LoginScopeHeader;
            this.CallOptions = CallOptions;
            this.username = username;
            this.password = password;
        }
    }
}
