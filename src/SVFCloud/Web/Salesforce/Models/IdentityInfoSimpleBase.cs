using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// UserInfo/IdentityInfoの両方の情報
    /// </summary>
    public class IdentityInfoSimpleBase : UserIdentityInfo
    {
        /// <summary>
        /// ユーザーのID
        /// </summary>
        [DataMember(Name = "user_id")]
        public new string UserId { get { return base.UserId; } set { base.UserId = value; } }

        /// <summary>
        /// ユーザーの連絡用名称
        /// </summary>
        [DataMember(Name = "username")]
        public new string UserName { get { return base.UserName; } set { base.UserName = value; } }

        /// <summary>
        /// 組織のID
        /// </summary>
        [DataMember(Name = "organization_id")]
        public new string OrganizationId { get { return base.OrganizationId; } set { base.OrganizationId = value; } }
    }
}
