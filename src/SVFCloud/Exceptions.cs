using System;

namespace SVFCloud
{
    /// <summary>
    /// アプリケーション例外
    /// </summary>
    [Serializable]
    public class SVFCloudException : Exception
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SVFCloudException() { }
        /// <summary>
        /// エラー内容を含めてインスタンスを生成する
        /// </summary>
        /// <param name="message"> エラー内容 </param>
        public SVFCloudException(string message) : base(message) { }
        /// <summary>
        /// エラー内容を含めてインスタンスを生成する
        /// </summary>
        /// <param name="message"> エラー内容 </param>
        public SVFCloudException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// シリアライズ対応用
        /// </summary>
        protected SVFCloudException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// アプリケーション例外
    /// </summary>
    [Serializable]
    public class SVFCloudRecoverableException : SVFCloudException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SVFCloudRecoverableException() { }
        /// <summary>
        /// エラー内容を含めてインスタンスを生成する
        /// </summary>
        /// <param name="message"> エラー内容 </param>
        public SVFCloudRecoverableException(string message) : base(message) { }
        /// <summary>
        /// エラー内容を含めてインスタンスを生成する
        /// </summary>
        /// <param name="message"> エラー内容 </param>
        public SVFCloudRecoverableException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// シリアライズ対応用
        /// </summary>
        protected SVFCloudRecoverableException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
