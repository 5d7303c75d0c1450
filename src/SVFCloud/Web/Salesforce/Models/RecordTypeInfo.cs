/*
 * Describes one record type of an object as a data object: availability and default flags, the
 * name and Id, and a dictionary of URLs. Each is bound to its JSON key by DataMember and written
 * via notifier.Set on a private field. The nested Url class provides the "layout" key string for
 * the Urls dictionary.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// オブジェクトのレコードタイプの情報
    /// </summary>
    public class RecordTypeInfo : SalesforceItem
    {
        /// <summary>
        /// 情報のURL
        /// </summary>
        public static class Url
        {
            /// <summary>
            /// レコードタイプの情報のURLのキー
            /// </summary>
            public const string LAYOUT = "layout";
        }


        #region プロパティ

        /// <summary>
        /// ユーザーが新規レコードを作成できるかどうかを示すブール値
        /// </summary>
        [DataMember(Name = "available")]
        public bool Available
        {
            // Available, DefaultRecordTypeMapping and Master are separate bools; all start false,
            // and nothing here keeps them consistent with each other.
            get { return available; }
            set { notifier.Set(ref available, value); }
        }

        /// <summary>
        /// このレコードタイプが、このユーザーのこのオブジェクトのデフォルトのレコードタイプ
        /// マッピングであるかどうかを示すブール値
        /// </summary>
        [DataMember(Name = "defaultRecordTypeMapping")]
        public bool DefaultRecordTypeMapping
        {
            get { return defaultRecordTypeMapping; }
            set { notifier.Set(ref defaultRecordTypeMapping, value); }
        }

        /// <summary>
        /// このレコードタイプが、オブジェクトのデフォルトのマスターレコードタイプであるかどうかを
        /// 示すブール値（このレコードタイプを表す情報なしの場合にSalesforceで使用されます）
        /// </summary>
        [DataMember(Name = "master")]
        public bool Master
        {
            // Master and DefaultRecordTypeMapping come from different keys, "master" and
            // "defaultRecordTypeMapping", so one being true says nothing about the other.
            get { return master; }
            set { notifier.Set(ref master, value); }
        }

        /// <summary>
        /// レコードタイプの名前
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get { return name; }
            set { notifier.Set(ref name, value); }
        }

        /// <summary>
        /// レコードタイプのId
        /// </summary>
        [DataMember(Name = "recordTypeId")]
        public string RecordTypeId
        {
            // RecordTypeId is kept as a string and is not validated or parsed here.
            get { return recordTypeId; }
            set { notifier.Set(ref recordTypeId, value); }
        }

        /// <summary>
        /// レコードタイプの情報のURL
        /// </summary>
        [DataMember(Name = "urls")]
        public IDictionary<string, string> Urls
        {
            get { return urls; }
            // The dictionary is null until set; look up Url.LAYOUT with TryGetValue when the entry
            // may be missing.
            set { notifier.Set(ref urls, value); }
        }

        #endregion


        #region フィールド

        /// <summary>
        /// ユーザーが新規レコードを作成できるかどうかを示すブール値の実体
        /// </summary>
        private bool available;

        /// <summary>
        ///  このレコードタイプが、このユーザーのこのオブジェクトのデフォルトのレコードタイプ
        ///  マッピングであるかどうかを示すブール値の実体
        /// </summary>
        private bool defaultRecordTypeMapping;

        /// <summary>
        /// このレコードタイプが、オブジェクトのデフォルトのマスターレコードタイプであるかどうかを
        /// 示すブール値の実体
        /// </summary>
        private bool master;

        /// <summary>
        /// レコードタイプの名前の実体
        /// </summary>
        private string name;

        /// <summary>
        /// レコードタイプのIdの実体
        /// </summary>
        private string recordTypeId;

        /// <summary>
        /// レコードタイプの情報のURLの実体
        /// </summary>
        private IDictionary<string, string> urls;

        #endregion
    }
}
