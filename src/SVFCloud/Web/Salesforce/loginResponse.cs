/*
 * Holds the body of a SOAP login response. Because IsWrapped is set, WCF reads the loginResponse
 * wrapper in urn:partner.soap.sforce.com and binds its result child to a LoginResult with the
 * session id, server URL and user info.
 */
namespace SVFCloud.Web.Salesforce {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(WrapperName="loginResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class loginResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
        public SVFCloud.Web.Salesforce.LoginResult result;
        
        /// <remarks/>
        public loginResponse() {
        }
        
        /// <remarks/>
        public loginResponse(SVFCloud.Web.Salesforce.LoginResult result) {
            // Stores the login result as the message's only body member.
            this.result = result;
        }
    }
}
