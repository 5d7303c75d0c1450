using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// UserInfoとIdentityInfoの両方通じて「インフォを取得してくるときの必須項目」
    /// </summary>
    public class UserInfoSimpleBase : UserIdentityInfo
    {
        /// <summary>
        /// ユーザーのID
        /// </summary>
        [DataMember(Name = "user_id")]
        public new string UserId { get { return base.UserId; } set { base.UserId = value; } }

        /// <summary>
        /// ユーザーの連絡用名称
        /// </summary>
        [DataMember(Name = "preferred_username")]
        public new string UserName { get { return base.UserName; } set { base.UserName = value; } }

        /// <summary>
        /// 組織のId
        /// </summary>
        [DataMember(Name = "organization_id")]
        public new string OrganizationId { get { return base.OrganizationId; } set { base.OrganizationId = value; } }
    }
}
