/*
 * Lists the ways a Salesforce login can be carried out.
 */
namespace SVFCloud.Web.WebAPI.Login
{
    public enum SalesforceLoginType
    {
        SOAP,
        WebBrowser,
        ExternalBrowser,
    }
}
