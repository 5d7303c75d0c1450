using System;
using System.Collections.Specialized;
using Codeplex.Data;

namespace SVFCloud.Web.WebAPI.OAuth2
{
    /// <summary>
    /// エラー結果を表します。
    /// </summary>
    public class ErrorResult
    {
        /// <summary>
        /// Query から結果を読み取ります。
        /// </summary>
        /// <param name="query">Query</param>
        /// <returns>結果</returns>
        public static ErrorResult Parse(NameValueCollection query)
        {
            // Parse always builds a plain ErrorResult, so an override of Load in a subclass is not
            // used by either Parse overload.
            var result = new ErrorResult();
            result.Load(query);
            return result;
        }

        /// <summary>
        /// Json から結果を読み取ります。
        /// </summary>
        /// <param name="json">json</param>
        /// <returns>結果</returns>
        public static ErrorResult Parse(DynamicJson json)
        {
            var result = new ErrorResult();
            result.Load(json);
            return result;
        }

        /// <summary>
        /// エラーコードを取得、設定します。
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// エラー説明を取得、設定します。
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Uri を取得、設定します。
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// Query から読み込みます。
        /// </summary>
        /// <param name="query">Query</param>
        public virtual void Load(NameValueCollection query)
        {
            // The NameValueCollection indexer returns null for a missing key and joins repeated
            // keys with commas, so absent fields stay null instead of throwing.
            Code = query["error"];
            Description = query["error_description"];
            Uri = query["error_uri"];
        }

        /// <summary>
        /// Json から読み込みます。
        /// </summary>
        /// <param name="json">Json</param>
        public virtual void Load(DynamicJson json)
        {
            Code = json.Get<string>("error");
            Description = json.Get<string>("error_description");
            Uri = json.Get<string>("error_uri");
        }
    }
}
