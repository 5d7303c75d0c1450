using System;
using System.Runtime.Serialization;

namespace SVFCloud.Web
{
    /// <summary>
    /// Web API との通信で発生したエラーを表します。エラーコードはサーバーのコード
    /// (例: INVALID_LOGIN) か、HTTP ステータスや通信状態の名前です。
    /// </summary>
    [Serializable]
    public class SVFCloudWebException : SVFCloudException
    {
        /// <summary>
        /// エラーコードとメッセージを含めてインスタンスを生成する
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <param name="innerException">内部例外</param>
        public SVFCloudWebException(string errorCode, string errorMessage, Exception innerException)
            : base(string.Format("[{0}] {1}", errorCode, errorMessage), innerException)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// シリアライズ対応用
        /// </summary>
        protected SVFCloudWebException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ErrorCode = info.GetString("ErrorCode");
            ErrorMessage = info.GetString("ErrorMessage");
        }

        /// <summary>
        /// エラーコードを取得します。
        /// </summary>
        public string ErrorCode { get; private set; }

        /// <summary>
        /// エラーメッセージを取得します。
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// 指定した <see cref="SerializationInfo"/> にこの例外についての情報を設定します。
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("ErrorCode", ErrorCode);
            info.AddValue("ErrorMessage", ErrorMessage);
        }
    }
}
