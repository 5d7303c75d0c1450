using System;
using System.Threading.Tasks;

using System.Xml.Serialization;
using System.ServiceModel;


namespace SVFCloud.Web.Salesforce
{
    #region Define Objects
    #region Base

    /// <summary>
    /// com/saleforce/soap/Soap
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "urn:partner.soap.sforce.com", ConfigurationName = "Salesforce.Soap")]
    public interface Soap
    {
        /// <remarks/>
        [OperationContract(Action = "", ReplyAction = "*")]
        [FaultContract(typeof(LoginFault), Action = "", Name = "LoginFault", Namespace = "urn:fault.partner.soap.sforce.com")]
        [FaultContract(typeof(UnexpectedErrorFault), Action = "", Name = "UnexpectedErrorFault", Namespace = "urn:fault.partner.soap.sforce.com")]
        [FaultContract(typeof(InvalidIdFault), Action = "", Name = "InvalidIdFault", Namespace = "urn:fault.partner.soap.sforce.com")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(ApiFault))]
        loginResponse login(loginRequest request);

        /// <remarks/>
        [OperationContract(Action = "", ReplyAction = "*")]
        System.Threading.Tasks.Task<loginResponse> loginAsync(loginRequest request);

        /// <remarks/>
        [OperationContract(Action = "", ReplyAction = "*")]
        [FaultContract(typeof(UnexpectedErrorFault), Action = "", Name = "UnexpectedErrorFault", Namespace = "urn:fault.partner.soap.sforce.com")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(ApiFault))]
        logoutResponse logout(logoutRequest request);

        /// <remarks/>
        [OperationContract(Action = "", ReplyAction = "*")]
        System.Threading.Tasks.Task<logoutResponse> logoutAsync(logoutRequest request);

        /// <remarks/>
        [OperationContract(Action = "", ReplyAction = "*")]
        [FaultContract(typeof(UnexpectedErrorFault), Action = "", Name = "UnexpectedErrorFault", Namespace = "urn:fault.partner.soap.sforce.com")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(ApiFault))]
        getServerTimestampResponse getServerTimestamp(getServerTimestampRequest request);

        /// <remarks/>
        [OperationContract(Action = "", ReplyAction = "*")]
        System.Threading.Tasks.Task<getServerTimestampResponse> getServerTimestampAsync(getServerTimestampRequest request);
    }

    #endregion
    #endregion
}
