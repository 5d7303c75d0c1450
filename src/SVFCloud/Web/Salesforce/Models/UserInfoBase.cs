using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// UserInfoとIdentityInfoの両方の項目を取得
    /// </summary>
    public class UserInfoBase : UserInfoSimpleBase
    {
        /// <summary>
        /// ユーザーのニックネーム
        /// </summary>
        [DataMember(Name = "nickname")]
        public new string NickName { get { return base.NickName; } set { base.NickName = value; } }

        /// <summary>
        /// ユーザーの表示名
        /// </summary>
        [DataMember(Name = "name")]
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
        [DataMember(Name = "given_name")]
        public new string FirstName { get { return base.FirstName; } set { base.FirstName = value; } }

        /// <summary>
        /// ユーザーの苗字
        /// </summary>
        [DataMember(Name = "family_name")]
        public new string LastName { get { return base.LastName; } set { base.LastName = value; } }

        /// <summary>
        /// ユーザーのタイムゾーン
        /// </summary>
        [DataMember(Name = "zoneinfo")]
        public new string TimeZone { get { return base.TimeZone; } set { base.TimeZone = value; } }

        /// <summary>
        /// アバターへのリンクURL
        /// </summary>
        [DataMember(Name = "photos")]
        public new IDictionary<string, string> Photos { get { return base.Photos; } set { base.Photos = value; } }

        /// <summary>
        /// 電話番号
        /// </summary>
        [DataMember(Name = "phone_number")]
        public new string MobilePhone { get { return base.MobilePhone; } set { base.MobilePhone = value; } }

        /// <summary>
        /// 電話番号が承認済みか
        /// </summary>
        [DataMember(Name = "phone_number_verified")]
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
        /// プロフィールの最終更新日時
        /// </summary>
        [DataMember(Name = "updated_at")]
        public new string LastModifiedDate { get { return base.LastModifiedDate; } set { base.LastModifiedDate = value; } }
    }
}
