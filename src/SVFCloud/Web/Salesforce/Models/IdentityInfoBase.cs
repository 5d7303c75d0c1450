using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// UserInfoとIdentityInfoの両方の要素を持つレスポンス用クラス
    /// 継承先でDataMemberの指定をオーバーライドして再度プロパティ定義してください
    /// </summary>
    public class IdentityInfoBase : IdentityInfoSimpleBase
    {
        /// <summary>
        /// ユーザーのニックネーム
        /// </summary>
        [DataMember(Name = "nick_name")]
        public new string NickName { get { return base.NickName; } set { base.NickName = value; } }

        /// <summary>
        /// ユーザーの表示名
        /// </summary>
        [DataMember(Name = "display_name")]
        public new string DisplayName { get { return base.DisplayName; } set { base.DisplayName = value; } }

        /// <summary>
        /// ユーザーの連絡用メールアドレス
        /// </summary>
        [DataMember(Name = "email")]
        public new string Email { get { return base.Email; } set { base.Email = value; } }

        /// <summary>
        /// 連絡用メールアドレスが承認済みかどうか
        /// </summary>
        [DataMember(Name = "email_verified")]
        public new bool EmailVerified { get { return base.EmailVerified; } set { base.EmailVerified = value; } }

        /// <summary>
        /// ユーザーの名前
        /// </summary>
        [DataMember(Name = "first_name")]
        public new string FirstName { get { return base.FirstName; } set { base.FirstName = value; } }

        /// <summary>
        /// ユーザーの苗字
        /// </summary>
        [DataMember(Name = "last_name")]
        public new string LastName { get { return base.LastName; } set { base.LastName = value; } }

        /// <summary>
        /// ユーザーのタイムゾーン
        /// </summary>
        [DataMember(Name = "timezone")]
        public new string TimeZone { get { return base.TimeZone; } set { base.TimeZone = value; } }

        /// <summary>
        /// アバターへのリンクURL
        /// </summary>
        [DataMember(Name = "photos")]
        public new IDictionary<string, string> Photos { get { return base.Photos; } set { base.Photos = value; } }

        /// <summary>
        /// 電話番号
        /// </summary>
        [DataMember(Name = "mobile_phone")]
        public new string MobilePhone { get { return base.MobilePhone; } set { base.MobilePhone = value; } }

        /// <summary>
        /// 電話番号が承認済みか
        /// </summary>
        [DataMember(Name = "mobile_phone_verified")]
        public new bool MobilePhoneVerified { get { return base.MobilePhoneVerified; } set { base.MobilePhoneVerified = value; } }

        /// <summary>
        /// 各種エンドポイントのURL
        /// </summary>
        [DataMember(Name = "urls")]
        public new IDictionary<string, string> Urls { get { return base.Urls; } set { base.Urls = value; } }

        /// <summary>
        /// ユーザーが使用可能状態かどうか
        /// </summary>
        [DataMember(Name = "active")]
        public new bool Active { get { return base.Active; } set { base.Active = value; } }

        /// <summary>
        /// ユーザータイプ
        /// </summary>
        public new string UserType { get { return base.UserType; } set { base.UserType = value; } }

        /// <summary>
        /// 言語
        /// </summary>
        [DataMember(Name = "language")]
        public new string Language { get { return base.Language; } set { base.Language = value; } }

        /// <summary>
        /// ロケーション
        /// </summary>
        [DataMember(Name = "locale")]
        public new string Locale { get { return base.Locale; } set { base.Locale = value; } }

        /// <summary>
        /// GMT時からの差
        /// </summary>
        [DataMember(Name = "utcOffset")]
        public new int UtcOffset { get { return base.UtcOffset; } set { base.UtcOffset = value; } }

        /// <summary>
        /// ユーザーに関する最終の通知日時
        /// </summary>
        [DataMember(Name = "last_modified_date")]
        public new string LastModifiedDate { get { return base.LastModifiedDate; } set { base.LastModifiedDate = value; } }
    }
}
