using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace SVFCloud.Web.WebAPI.OAuth2
{
    /// <summary>
    /// OAuth2 サーバーから受け取ったエラー結果の例外を表します。
    /// </summary>
    [Serializable]
    public class OAuth2ErrorException : OAuth2Exception
    {
        /// <summary>
        /// <see cref="OAuth2ErrorException"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="error">エラーコード</param>
        public OAuth2ErrorException(ErrorResult error)
            : this(error.Code, error.Description, error.Uri)
        {
        }

        /// <summary>
        /// <see cref="OAuth2ErrorException"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="code">エラーコード</param>
        /// <param name="description">説明</param>
        /// <param name="uri">Uri</param>
        public OAuth2ErrorException(string code, string description, string uri)
            : base(GetMessage(code, description, uri))
        {
            // The ErrorResult constructors forward here and dereference their argument, so passing
            // a null ErrorResult throws NullReferenceException.
            ErrorCode = code;
            ErrorDescription = description;
            ErrorUri = uri;
        }

        /// <summary>
        /// <see cref="OAuth2ErrorException"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="error">エラーコード</param>
        /// <param name="innerException">内部例外</param>
        public OAuth2ErrorException(ErrorResult error, Exception innerException)
            : this(error.Code, error.Description, error.Uri, innerException)
        {
        }

        /// <summary>
        /// <see cref="OAuth2ErrorException"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="code">エラーコード</param>
        /// <param name="description">説明</param>
        /// <param name="uri">Uri</param>
        /// <param name="innerException">内部エラー</param>
        public OAuth2ErrorException(string code, string description, string uri, Exception innerException)
            : base(GetMessage(code, description, uri), innerException)
        {
            ErrorCode = code;
            ErrorDescription = description;
            ErrorUri = uri;
        }

        /// <summary>
        /// <see cref="OAuth2ErrorException"/> クラスのインスタンスをシリアライズした情報を使用して初期化します。
        /// </summary>
        /// <param name="info">ストリーミングするために必要なシリアル化したオブジェクト データを保持している <see cref="T:SerializationInfo" />。</param>
        /// <param name="context">ソースまたは送信先に関する文脈を表す <see cref="T:StreamingContext" />。</param>
        /// <exception cref="T:ArgumentNullException">
        /// <paramref name="info" /> が <see langword="null" /> です。</exception>
        /// <exception cref="T:SerializationException">クラス名が <see langword="null" /> です – または –<see cref="P:Exception.HResult" /> が 0 です。</exception>
        protected OAuth2ErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // These keys must match those written in GetObjectData. SerializationInfo.GetString
            // throws SerializationException for a missing key, so renaming one on either side
            // breaks deserialization.
            ErrorCode = info.GetString("ErrorCode");
            ErrorDescription = info.GetString("ErrorDescription");
            ErrorUri = info.GetString("ErrorUri");
        }

        /// <summary>
        /// エラーコードを取得します。
        /// </summary>
        public string ErrorCode { get; private set; }

        /// <summary>
        /// 説明を取得します。
        /// </summary>
        public string ErrorDescription { get; private set; }

        /// <summary>
        /// Uri を取得します。
        /// </summary>
        public string ErrorUri { get; private set; }

        /// <summary>
        /// 指定した <see cref="SerializationInfo"/> にこの例外についての情報を設定します。
        /// </summary>
        /// <param name="info">出力先のシリアル化プロパティバッグ。</param>
        /// <param name="context">出力先に関するコンテキスト情報。</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> が <see langword="null"/> です。</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call comes first so Message, inner exception and stack trace are stored
            // along with the OAuth2 fields.
            base.GetObjectData(info, context);

            info.AddValue("ErrorCode", ErrorCode);
            info.AddValue("ErrorDescription", ErrorDescription);
            info.AddValue("ErrorUri", ErrorUri);
        }

        private static string GetMessage(string code, string description, string uri)
        {
            // The Uri is not part of the message. For example, code "invalid_grant" with
            // description "expired" gives "[invalid_grant] expired", and null values give "[] ".
            return string.Format("[{0}] {1}", code, description);
        }
    }
}
