/*
 * Maps the sandbox flag to a Salesforce login host: test.salesforce.com for sandboxes,
 * login.salesforce.com otherwise.
 */
namespace SVFCloud.Web.WebAPI.Login
{
    /// <summary>
    /// サーバーURLの定義クラスです。
    /// </summary>
    public static class UriConstants
    {
        /// <summary>
        /// 本番用のログインホスト
        /// </summary>
        public const string PRODUCT_LOGIN_HOST = "login.salesforce.com";

        /// <summary>
        /// サンドボックス用のログインホスト
        /// </summary>
        public const string SANDBOX_LOGIN_HOST = "test.salesforce.com";

        public static string GetLoginHost(bool sandbox)
        {
            return sandbox ? SANDBOX_LOGIN_HOST : PRODUCT_LOGIN_HOST;
        }
    }
}
