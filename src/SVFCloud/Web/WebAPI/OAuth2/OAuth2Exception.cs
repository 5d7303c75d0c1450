using System;
using System.Runtime.Serialization;

namespace SVFCloud.Web.WebAPI.OAuth2
{
    /// <summary>
    /// OAuth2 の処理で発生した例外を表します。
    /// </summary>
    [Serializable]
    public class OAuth2Exception : Exception
    {
        /// <summary>
        /// <see cref="OAuth2Exception"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="message">メッセージ</param>
        public OAuth2Exception(string message)
            : base(message)
        {
        }

        /// <summary>
        /// <see cref="OAuth2Exception"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="innerException">内部例外</param>
        public OAuth2Exception(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// <see cref="OAuth2Exception"/> クラスのインスタンスをシリアライズした情報を使用して初期化します。
        /// </summary>
        protected OAuth2Exception(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
