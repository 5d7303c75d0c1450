using System.Collections.Specialized;

namespace SVFCloud.Web.WebAPI.OAuth2.PKCE
{
    /// <summary>
    /// PKCE データを表します。
    /// </summary>
    public class PKCECode
    {
        /// <summary>
        /// Verifier を Query に追加します。
        /// </summary>
        /// <param name="query">Query</param>
        /// <param name="verifier">Verifier</param>
        public static void SetVerifier(NameValueCollection query, string verifier)
        {
            // A null or empty verifier leaves the query untouched, so any code_verifier already
            // present stays. Otherwise the indexer replaces an existing value rather than
            // appending. In PKCE the verifier belongs on the token request, while challenge and
            // method go on the authorization request.
            if (string.IsNullOrEmpty(verifier))
            {
                return;
            }

            query["code_verifier"] = verifier;
        }

        /// <summary>
        /// 認可方法を Query に追加します。
        /// </summary>
        /// <param name="query">Query</param>
        /// <param name="challengeMethod">認可方法</param>
        public static void SetChallengeMethod(NameValueCollection query, PKCECodeChallengeMethod challengeMethod)
        {
            // Unlike the other setters, this one always writes. An undefined enum value makes
            // GetValue throw ArgumentException.
            query["code_challenge_method"] = challengeMethod.GetValue();
        }

        /// <summary>
        /// 認可文字列を Query に追加します。
        /// </summary>
        /// <param name="query">Query</param>
        /// <param name="challenge">認可文字列</param>
        public static void SetChallenge(NameValueCollection query, string challenge)
        {
            // Same rule as SetVerifier: a null or empty challenge leaves the query unchanged.
            if (string.IsNullOrEmpty(challenge))
            {
                return;
            }

            query["code_challenge"] = challenge;
        }

        /// <summary>
        /// Verifier を取得します。
        /// </summary>
        public string Verifier { get; set; }

        /// <summary>
        /// 認可方法を取得します。
        /// </summary>
        public PKCECodeChallengeMethod ChallengeMethod { get; set; }

        /// <summary>
        /// 認可文字列を取得します。
        /// </summary>
        public string Challenge { get; set; }

        /// <summary>
        /// Verifier を Query に設定します。
        /// </summary>
        /// <param name="query">Query</param>
        public void SetVerifierTo(NameValueCollection query)
        {
            SetVerifier(query, Verifier);
        }

        /// <summary>
        /// 認可方法を Query に設定します。
        /// </summary>
        /// <param name="query">Query</param>
        public void SetChallengeMethodTo(NameValueCollection query)
        {
            SetChallengeMethod(query, ChallengeMethod);
        }
        /// <summary>
        /// 認可文字列を Query に設定します。
        /// </summary>
        /// <param name="query">Query</param>
        public void SetChallengeTo(NameValueCollection query)
        {
            SetChallenge(query, Challenge);
        }
    }
}
