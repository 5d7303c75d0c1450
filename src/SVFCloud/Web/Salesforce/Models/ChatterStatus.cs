/*
 * Carries a Chatter status, its body and creation time, as strings bound to the JSON keys "body"
 * and "created_date", with writes routed through notifier.Set.
 */
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// Chatterのステータス情報
    /// </summary>
    public class ChatterStatus : SalesforceItem
    {
        #region プロパティー

        /// <summary>
        /// ステータスの作成日時
        /// </summary>
        [DataMember(Name = "created_date")]
        public string CreatedDate
        {
            // The creation time stays a raw string; no date parsing happens here, so callers must
            // convert it themselves.
            get { return createdDate; }
            set { notifier.Set(ref createdDate, value); }
        }
        /// <summary>
        /// ステータスの内容
        /// </summary>
        [DataMember(Name = "body")]
        public string Body
        {
            get { return body; }
            set { notifier.Set(ref body, value); }
        }

        #endregion


        #region フィールド

        /// <summary>
        /// ステータスの作成日時の実体
        /// </summary>
        private string createdDate;

        /// <summary>
        /// ステータスの内容の実体
        /// </summary>
        private string body;

        #endregion

    }
}
