/*
 * Models a lookup filter's settings: a list of controlling field names and two flags. Each is
 * bound to its JSON key by DataMember and written through notifier.Set on its backing field.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// カスタムオブジェクトの、ルックアップフィルター
    /// </summary>
    public class FilteredLookupInfo : SalesforceItem
    {
        #region プロパティ

        /// <summary>
        /// ルックアップフィルターのクライテリアで参照される制御フィールド
        /// </summary>
        [DataMember(Name = "controllingFields")]
        public IList<string> ControllingFields
        {
            get { return controllingFields; }
            // The list stays null until it is set, so readers should check for null before
            // iterating.
            set { notifier.Set(ref controllingFields, value); }
        }

        /// <summary>
        /// ルックアップフィルタが依存フィルタの場合
        /// </summary>
        [DataMember(Name = "dependent")]
        public bool Dependent
        {
            get { return dependent; }
            // Dependent and OptionalFilter are independent flags; nothing here enforces any
            // combination between them.
            set { notifier.Set(ref dependent, value); }
        }

        /// <summary>
        /// ルックアップフィルタがオプションフィルタの場合
        /// </summary>
        [DataMember(Name = "optionalFilter")]
        public bool OptionalFilter
        {
            get { return optionalFilter; }
            set { notifier.Set(ref optionalFilter, value); }
        }

        #endregion


        #region フィールド

        /// <summary>
        /// ルックアップフィルターのクライテリアで参照される制御フィールドの実体
        /// </summary>
        private IList<string> controllingFields;

        /// <summary>
        /// ルックアップフィルタが依存フィルタかどうか
        /// </summary>
        private bool dependent;
        
        /// <summary>
        /// ルックアップフィルタがオプションフィルタかどうか
        /// </summary>
        private bool optionalFilter;

        #endregion
    }
}
