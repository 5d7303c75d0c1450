/*
 * Describes a named page layout: its name and a dictionary of URLs, each mapped to a JSON key by
 * DataMember and written through notifier.Set. A nested Url class holds the "layout" key string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// ページレイアウトの情報
    /// </summary>
    public class NamedLayoutInfo : SalesforceItem
    {
        /// <summary>
        /// ページレイアウトのURL
        /// </summary>
        public static class Url
        {
            /// <summary>
            /// ページレイアウトのURLキー
            /// </summary>
            public const string LAYOUT = "layout";
        }


        #region プロパティ

        /// <summary>
        /// ページレイアウトの名前
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get { return name; }
            set { notifier.Set(ref name, value); }
        }

        /// <summary>
        /// ページレイアウトのURL
        /// </summary>
        [DataMember(Name = "urls")]
        public IDictionary<string, string> Urls
        {
            // Urls is null until set and may lack a given key; TryGetValue avoids an exception
            // when the "layout" entry is missing.
            get { return urls; }
            set { notifier.Set(ref urls, value); }
        }
        #endregion


        #region フィールド

        /// <summary>
        /// ページレイアウトの名前
        /// </summary>
        private string name;

        /// <summary>
        /// ページレイアウトのURL
        /// </summary>
        private IDictionary<string, string> urls;

        #endregion
    }
}
