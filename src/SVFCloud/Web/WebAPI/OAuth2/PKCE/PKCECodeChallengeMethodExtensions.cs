/*
 * Maps PKCECodeChallengeMethod to and from its protocol strings, "plain" and "S256". Parse is a
 * plain static method, while GetValue is an extension that PKCECode uses when it writes
 * code_challenge_method into a query.
 */
using System;

namespace SVFCloud.Web.WebAPI.OAuth2.PKCE
{
    /// <summary>
    /// <see cref="PKCECodeChallengeMethod"/> の拡張メソッドを提供します。
    /// </summary>
    public static class PKCECodeChallengeMethodExtensions
    {
        private const string PLAIN = "plain";
        private const string SHA256 = "S256";

        /// <summary>
        /// 文字列から値を解析します。
        /// </summary>
        /// <param name="value">文字列</param>
        /// <returns>値</returns>
        public static PKCECodeChallengeMethod Parse(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // The comparison is exact and case-sensitive, so "s256" or " S256" throws
            // ArgumentException.
            switch (value)
            {
                case PLAIN:
                    return PKCECodeChallengeMethod.PLAIN;
                case SHA256:
                    return PKCECodeChallengeMethod.SHA256;
                default:
                    throw new ArgumentException("Unknown value: " + value);
            }
        }

        /// <summary>
        /// レスポンスタイプに対応する値を返します。
        /// </summary>
        /// <param name="method">レスポンスタイプ</param>
        /// <returns>値</returns>
        public static string GetValue(this PKCECodeChallengeMethod method)
        {
            switch (method)
            {
                case PKCECodeChallengeMethod.PLAIN:
                    return PLAIN;
                case PKCECodeChallengeMethod.SHA256:
                    return SHA256;
                default:
                    // An enum value cast from an undefined number ends up here.
                    throw new ArgumentException("Unknown method: " + method);
            }
        }
    }
}
