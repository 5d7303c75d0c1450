/*
 * PKCE request parameter names, and the code challenge methods that are allowed as an enum.
 */
namespace SVFCloud.Web.WebAPI.OAuth2.PKCE
{
    public static class PKCEParameters
    {
        public const string CODE_VERIFIER = "code_verifier";
        public const string CODE_CHALLENGE_METHOD = "code_challenge_method";
        public const string CODE_CHALLENGE = "code_challenge";
    }

    public enum PKCECodeChallengeMethod
    {
        PLAIN,
        SHA256,
    }
}
