/*
 * Holds one action override entry as a data object. Each property is bound to a JSON key by its
 * DataMember name and writes through notifier.Set with a reference to its private backing field,
 * which the getter reads directly.
 */
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// アクションのオーバーライド設定情報
    /// </summary>
    public class ActionOverride : SalesforceItem
    {
        #region プロパティ

        /// <summary>
        /// 使用可能な要素のフォームファクタ
        /// </summary>
        [DataMember(Name = "formFactor")]
        public string FormFactor
        {
            get { return formFactor; }
            // The field is passed by ref so that notifier.Set performs the assignment; assigning
            // formFactor directly would skip whatever notifier does on a write.
            set { notifier.Set(ref formFactor, value); }
        }

        /// <summary>
        /// このアクションタイプが内部要素をオーバーライドするモバイルアプリケーションの
        /// アクションリストに表示可能かどうか
        /// </summary>
        [DataMember(Name = "isAvailableInTouch")]
        public bool IsAvailableInTouch
        {
            get { return isAvailableInTouch; }
            // The DataMember name, not the C# property name, is the serialized key. Renaming the
            // property keeps the mapping, while changing Name breaks it.
            set { notifier.Set(ref isAvailableInTouch, value); }
        }

        /// <summary>
        /// 上書きされたアクションの名前
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get { return name; }
            set { notifier.Set(ref name, value); }
        }

        /// <summary>
        /// TouchコンテキストSalesforceでのアクションをオーバーライドするVisualforceページのId
        /// </summary>
        [DataMember(Name = "pageId")]
        public string PageId
        {
            get { return pageId; }
            // PageId and Url are separate keys and plain strings; nothing here requires either to
            // be set or checks the form of Url.
            set { notifier.Set(ref pageId, value); }
        }

        /// <summary>
        /// Touchコンテキスト以外の場所でのアクションをオーバーライドするVisualforceページへの絶対または相対パスのURL
        /// </summary>
        [DataMember(Name = "url")]
        public string Url
        {
            get { return url; }
            set { notifier.Set(ref url, value); }
        }

        #endregion


        #region フィールド

        /// <summary>
        /// 使用可能な要素のフォームファクタの実体
        /// formFactor
        /// </summary>
        private string formFactor;

        /// <summary>
        /// このアクションタイプが内部要素をオーバーライドするモバイルアプリケーションの
        /// アクションリストに表示可能かどうかのフィールドの実体
        /// isAvailableInTouch
        /// </summary>
        private bool isAvailableInTouch;

        /// <summary>
        /// 上書きされたアクションの名前の実体
        /// name
        /// </summary>
        private string name;

        /// <summary>
        /// TouchコンテキストSalesforceでのアクションをオーバーライドするVisualforceページのIdの実体
        /// pageId
        /// </summary>
        private string pageId;

        /// <summary>
        /// Touchコンテキスト以外の場所でのアクションをオーバーライドするVisualforceページへの
        /// 絶対または相対パスのURL
        /// </summary>
        private string url;

        #endregion
    }
}
