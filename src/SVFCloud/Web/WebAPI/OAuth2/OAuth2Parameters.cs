/*
 * Collects the OAuth 2.0 string constants used to build requests and read responses: content
 * types, parameter names, response types, grant types and error codes. Every member is a const
 * string.
 */
namespace SVFCloud.Web.WebAPI.OAuth2
{
    /// <summary>
    /// Media types for sending a request body as JSON or as form-encoded fields.
    /// </summary>
    public static class OAuth2ContentType
    {
        public const string JSON = "application/json";
        public const string FORM = "application/x-www-form-urlencoded";
    }

    public static class OAuth2Parameters
    {
        public const string CLIENT_ID = "client_id";
        public const string CLIENT_SECRET = "client_secret";

        public const string RESPONSE_TYPE = "response_type";
        public const string REDIRECT_URI = "redirect_uri";
        public const string SCOPE = "scope";
        public const string STATE = "state";
        /// <summary>
        /// Has the same text as ResponseType.CODE but names the parameter that carries an
        /// authorization code.
        /// </summary>
        public const string CODE = "code";
        
        public const string GRANT_TYPE = "grant_type";
        public const string TOKEN_TYPE = "token_type";
        public const string ACCESS_TOKEN = "access_token";
        public const string REFRESH_TOKEN = "refresh_token";
        public const string EXPIRES_IN = "expires_in";

        /// <summary>
        /// Sent together with GrantType.PASSWORD.
        /// </summary>
        public const string USERNAME = "username";
        public const string PASSWORD = "password";

        public const string ERROR = "error";
        public const string ERROR_DESCRIPTION = "error_description";
        public const string ERROR_URI = "error_uri";
    }

    /// <summary>
    /// Values for the response_type parameter.
    /// </summary>
    public static class ResponseType
    {
        public const string CODE = "code";
        public const string TOKEN = "token";
    }

    /// <summary>
    /// Values for the grant_type parameter; PASSWORD and REFRESH_TOKEN share their text with
    /// parameter names in OAuth2Parameters.
    /// </summary>
    public static class GrantType
    {
        public const string AUTHORIZATION_CODE = "authorization_code";
        public const string PASSWORD = "password";
        public const string CLIENT_CREDENTIALS = "client_credentials";
        public const string REFRESH_TOKEN = "refresh_token";
    }

    /// <summary>
    /// Values that can appear in the error field of a token error response.
    /// </summary>
    public static class ErrorCode
    {
        // BadRequest
        public const string INVALID_REQUEST = "invalid_request";
        public const string INVALID_CLIENT = "invalid_client";
        public const string INVALID_GRANT = "invalid_grant";
        public const string UNAUTHORIZED_CLIENT = "unauthorized_client";
        public const string UNSUPPORTED_GRANT_TYPE = "unsupported_grant_type";
        public const string INVALID_SCOPE = "invalid_scope";
    }
}
