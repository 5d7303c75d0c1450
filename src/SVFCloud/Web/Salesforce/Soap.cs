namespace SVFCloud.Web.Salesforce {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Soap")]
    public interface Soap {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        loginResponse login(loginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<loginResponse> loginAsync(loginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(ApiFault), Action="", Name="ApiFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        logoutResponse logout(logoutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(ApiFault), Action="", Name="ApiFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<logoutResponse> logoutAsync(logoutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(ApiFault), Action="", Name="ApiFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getServerTimestampResponse getServerTimestamp(getServerTimestampRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(ApiFault), Action="", Name="ApiFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<getServerTimestampResponse> getServerTimestampAsync(getServerTimestampRequest request);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="logout", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public class logoutRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public CallOptions CallOptions;
        
        public logoutRequest() {
        }
        
        public logoutRequest(SessionHeader SessionHeader, CallOptions CallOptions) {
            this.SessionHeader = SessionHeader;
            this.CallOptions = CallOptions;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="logoutResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public class logoutResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
        public LimitInfo[] LimitInfoHeader;
        
        public logoutResponse() {
        }
        
        public logoutResponse(LimitInfo[] LimitInfoHeader) {
            this.LimitInfoHeader = LimitInfoHeader;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getServerTimestamp", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public class getServerTimestampRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public SessionHeader SessionHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        public CallOptions CallOptions;
        
        public getServerTimestampRequest() {
        }
        
        public getServerTimestampRequest(SessionHeader SessionHeader, CallOptions CallOptions) {
            this.SessionHeader = SessionHeader;
            this.CallOptions = CallOptions;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getServerTimestampResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    public class getServerTimestampResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
        [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
        public LimitInfo[] LimitInfoHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public GetServerTimestampResult result;
        
        public getServerTimestampResponse() {
        }
        
        public getServerTimestampResponse(LimitInfo[] LimitInfoHeader, GetServerTimestampResult result) {
            this.LimitInfoHeader = LimitInfoHeader;
            this.result = result;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SoapClient : System.ServiceModel.ClientBase<Soap>, Soap {
        
        public SoapClient() {
        }
        
        public SoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        loginResponse SVFCloud.Web.Salesforce.Soap.login(loginRequest request) {
            return base.Channel.login(request);
        }
        
        public LoginResult login(LoginScopeHeader LoginScopeHeader, CallOptions CallOptions, string username, string password) {
            loginRequest inValue = new loginRequest();
            inValue.LoginScopeHeader = LoginScopeHeader;
            inValue.CallOptions = CallOptions;
            inValue.username = username;
            inValue.password = password;
            loginResponse retVal = ((Soap)(this)).login(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<loginResponse> SVFCloud.Web.Salesforce.Soap.loginAsync(loginRequest request) {
            return base.Channel.loginAsync(request);
        }
        
        public System.Threading.Tasks.Task<loginResponse> loginAsync(LoginScopeHeader LoginScopeHeader, CallOptions CallOptions, string username, string password) {
            loginRequest inValue = new loginRequest();
            inValue.LoginScopeHeader = LoginScopeHeader;
            inValue.CallOptions = CallOptions;
            inValue.username = username;
            inValue.password = password;
            return ((Soap)(this)).loginAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        logoutResponse SVFCloud.Web.Salesforce.Soap.logout(logoutRequest request) {
            return base.Channel.logout(request);
        }
        
        public LimitInfo[] logout(SessionHeader SessionHeader, CallOptions CallOptions) {
            logoutRequest inValue = new logoutRequest();
            inValue.SessionHeader = SessionHeader;
            inValue.CallOptions = CallOptions;
            logoutResponse retVal = ((Soap)(this)).logout(inValue);
            return retVal.LimitInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<logoutResponse> SVFCloud.Web.Salesforce.Soap.logoutAsync(logoutRequest request) {
            return base.Channel.logoutAsync(request);
        }
        
        public System.Threading.Tasks.Task<logoutResponse> logoutAsync(SessionHeader SessionHeader, CallOptions CallOptions) {
            logoutRequest inValue = new logoutRequest();
            inValue.SessionHeader = SessionHeader;
            inValue.CallOptions = CallOptions;
            return ((Soap)(this)).logoutAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getServerTimestampResponse SVFCloud.Web.Salesforce.Soap.getServerTimestamp(getServerTimestampRequest request) {
            return base.Channel.getServerTimestamp(request);
        }
        
        public LimitInfo[] getServerTimestamp(SessionHeader SessionHeader, CallOptions CallOptions, out GetServerTimestampResult result) {
            getServerTimestampRequest inValue = new getServerTimestampRequest();
            inValue.SessionHeader = SessionHeader;
            inValue.CallOptions = CallOptions;
            getServerTimestampResponse retVal = ((Soap)(this)).getServerTimestamp(inValue);
            result = retVal.result;
            return retVal.LimitInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getServerTimestampResponse> SVFCloud.Web.Salesforce.Soap.getServerTimestampAsync(getServerTimestampRequest request) {
            return base.Channel.getServerTimestampAsync(request);
        }
        
        public System.Threading.Tasks.Task<getServerTimestampResponse> getServerTimestampAsync(SessionHeader SessionHeader, CallOptions CallOptions) {
            getServerTimestampRequest inValue = new getServerTimestampRequest();
            inValue.SessionHeader = SessionHeader;
            inValue.CallOptions = CallOptions;
            return ((Soap)(this)).getServerTimestampAsync(inValue);
        }
    }
}
