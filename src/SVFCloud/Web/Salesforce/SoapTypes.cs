namespace SVFCloud.Web.Salesforce {
    using System;
    using System.Xml.Serialization;
    
    // Partner API (urn:partner.soap.sforce.com) data types used by Soap.cs and LoginSoapClient,
    // with only the elements the code reads or sends. Elements the server sends beyond these
    // are skipped by the XmlSerializer.
    
    /// <remarks/>
    [XmlType(Namespace="urn:partner.soap.sforce.com")]
    public class LoginResult {
        
        /// <remarks/>
        public bool sandbox { get; set; }
        
        /// <remarks/>
        public string serverUrl { get; set; }
        
        /// <remarks/>
        public string sessionId { get; set; }
        
        /// <remarks/>
        public GetUserInfoResult userInfo { get; set; }
    }
    
    /// <remarks/>
    [XmlType(Namespace="urn:partner.soap.sforce.com")]
    public class GetUserInfoResult {
        
        /// <remarks/>
        public int sessionSecondsValid { get; set; }
        
        /// <remarks/>
        public string userName { get; set; }
    }
    
    /// <remarks/>
    [XmlType(Namespace="urn:partner.soap.sforce.com")]
    public class LoginScopeHeader {
    }
    
    /// <remarks/>
    [XmlType(Namespace="urn:partner.soap.sforce.com")]
    public class CallOptions {
        
        /// <remarks/>
        public string client { get; set; }
    }
    
    /// <remarks/>
    [XmlType(Namespace="urn:partner.soap.sforce.com")]
    public class SessionHeader {
        
        /// <remarks/>
        public string sessionId { get; set; }
    }
    
    /// <remarks/>
    [XmlType(Namespace="urn:partner.soap.sforce.com")]
    public class LimitInfo {
        
        /// <remarks/>
        public int current { get; set; }
        
        /// <remarks/>
        public int limit { get; set; }
        
        /// <remarks/>
        public string type { get; set; }
    }
    
    /// <remarks/>
    [XmlType(Namespace="urn:partner.soap.sforce.com")]
    public class GetServerTimestampResult {
        
        /// <remarks/>
        public DateTime timestamp { get; set; }
    }
    
    /// <remarks/>
    [XmlInclude(typeof(LoginFault))]
    [XmlInclude(typeof(UnexpectedErrorFault))]
    [XmlInclude(typeof(InvalidIdFault))]
    [XmlType(Namespace="urn:fault.partner.soap.sforce.com")]
    public class ApiFault {
        
        /// <remarks/>
        public string exceptionCode { get; set; }
        
        /// <remarks/>
        public string exceptionMessage { get; set; }
    }
    
    /// <remarks/>
    [XmlType(Namespace="urn:fault.partner.soap.sforce.com")]
    public class LoginFault : ApiFault {
    }
    
    /// <remarks/>
    [XmlType(Namespace="urn:fault.partner.soap.sforce.com")]
    public class UnexpectedErrorFault : ApiFault {
    }
    
    /// <remarks/>
    [XmlType(Namespace="urn:fault.partner.soap.sforce.com")]
    public class InvalidIdFault : ApiFault {
    }
}
