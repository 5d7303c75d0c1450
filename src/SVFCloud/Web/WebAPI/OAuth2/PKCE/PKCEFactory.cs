/*
 * Creates PKCE verifier and challenge pairs. Random bytes from a cryptographic generator are
 * Base64url-encoded into a verifier, optionally truncated to a character count, and the challenge
 * is either the verifier itself or the Base64url SHA-256 digest of its UTF-8 bytes. GetCode
 * bundles the verifier, method and challenge into a PKCECode.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using DraveNix.Utilities.Web;

namespace SVFCloud.Web.WebAPI.OAuth2.PKCE
{

    /// <summary>
    /// <see cref="PKCECode"/> ファクトリを提供します。
    /// </summary>
    public static class PKCEFactory
    {
        /// <summary>
        /// The limits are paired because 32 random bytes encode to 43 Base64url characters and 96
        /// bytes encode to 128.
        /// </summary>
        public const int CODE_VERIFIER_MIN_LENGTH = 43;
        public const int CODE_VERIFIER_MAX_LENGTH = 128;

        public const int CODE_VERIFIER_MIN_BYTE_LENGTH = 32;
        public const int CODE_VERIFIER_MAX_BYTE_LENGTH = 96;

        /// <summary>
        /// ランダム検証値から <see cref="PKCECode"/> を生成します。
        /// </summary>
        /// <param name="length">検証値の文字数</param>
        /// <param name="method">認可方法</param>
        /// <returns><see cref="PKCECode"/></returns>
        public static PKCECode GenerateRandamCode(int length = CODE_VERIFIER_MIN_LENGTH, PKCECodeChallengeMethod method = PKCECodeChallengeMethod.SHA256)
        {
            return GetCode(GetRandamCodeVerifier(length), method);
        }

        /// <summary>
        /// ランダムバイト列から <see cref="PKCECode"/> を生成します。
        /// </summary>
        /// <param name="byteLength">バイト列の長さ</param>
        /// <param name="method">認可方法</param>
        /// <returns><see cref="PKCECode"/></returns>
        public static PKCECode GenerateByteRandamCode(int byteLength = CODE_VERIFIER_MIN_BYTE_LENGTH, PKCECodeChallengeMethod method = PKCECodeChallengeMethod.SHA256)
        {
            return GetCode(GetByteRandamCodeVerifier(byteLength), method);
        }

        private static PKCECode GetCode(string verifier, PKCECodeChallengeMethod method)
        {
            return new PKCECode()
            {
                Verifier = verifier,
                ChallengeMethod = method,
                Challenge = GetCodeChallenge(method, verifier),
            };
        }

        /// <summary>
        /// ランダム検証値を作成します。
        /// </summary>
        /// <param name="length">文字数</param>
        /// <returns>ランダム検証値</returns>
        public static string GetRandamCodeVerifier(int length)
        {
            // The byte count is rounded up so that the encoded text has at least length characters
            // and can then be cut to exactly that many. For length 43: 43 × 3 / 4 = 32.25, rounded
            // up to 33 bytes, which encode to 44 characters and are cut to 43. Decimal arithmetic
            // avoids floating-point rounding.
            return GetByteRandamCodeVerifier((int)Math.Ceiling(length * 3m / 4m)).Substring(0, length);
        }

        /// <summary>
        /// ランダムバイト列から Base64 文字列を作成します。
        /// </summary>
        /// <param name="byteLength">バイト配列の長さ</param>
        /// <returns>ランダム検証値</returns>
        public static string GetByteRandamCodeVerifier(int byteLength)
        {
            return HttpUtils.ToBase64Url(GetRandomData(byteLength));
        }

        /// <summary>
        /// 認可文字列を取得します。
        /// </summary>
        /// <param name="method">認可方法</param>
        /// <param name="verifier">認可文字列の元になる値</param>
        /// <returns>認可文字列</returns>
        public static string GetCodeChallenge(PKCECodeChallengeMethod method, string verifier)
        {
            if (verifier == null)
            {
                throw new ArgumentNullException("verifier");
            }

            switch (method)
            {
                case PKCECodeChallengeMethod.PLAIN:
                    return verifier;
                case PKCECodeChallengeMethod.SHA256:
                    // The challenge is the SHA-256 of the verifier's UTF-8 bytes, a 32-byte
                    // digest, encoded as Base64url.
                    return HttpUtils.ToBase64Url(GetSha256Hash(verifier));
                default:
                    throw new ArgumentException("Unknown method: " + method);
            }
        }

        private static byte[] GetRandomData(int length)
        {
            var bytes = new byte[length];
            // A new cryptographic random generator is created and disposed for each call.
            using (var generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(bytes);
            }

            return bytes;
        }

        private static byte[] GetSha256Hash(string input)
        {
            return GetSha256Hash(Encoding.UTF8.GetBytes(input));
        }

        private static byte[] GetSha256Hash(byte[] bytes)
        {
            using (var hash = HashAlgorithm.Create("SHA256"))
            {
                return hash.ComputeHash(bytes);
            }
        }
    }
}
