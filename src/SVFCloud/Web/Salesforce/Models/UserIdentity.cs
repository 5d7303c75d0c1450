/*
 * Defines a user identity as a small core of user, user-name and organization identifiers, plus a
 * richer profile type that inherits that core and adds names, contact details, verification flags,
 * locale settings and link maps. Both types derive from SalesforceItem, so each can also carry a
 * raw DynamicJson model alongside its typed values. Every setter goes through notifier.Set with a
 * ref to its backing field. Unlike the other models here, no property carries a DataMember
 * attribute, so no wire name is declared in these types.
 */
using System;
using System.Collections.Generic;

namespace SVFCloud.Web.Salesforce.Models
{
    public class UserIdentity : SalesforceItem
    {
        private string userId;
        public string UserId
        {
            get { return userId; }
            set { notifier.Set(ref userId, value); }
        }

        private string userName;
        public string UserName
        {
            get { return userName; }
            set { notifier.Set(ref userName, value); }
        }

        private string organizationId;
        public string OrganizationId
        {
            get { return organizationId; }
            set { notifier.Set(ref organizationId, value); }
        }
    }

    /// <summary>
    /// Inherits UserId, UserName and OrganizationId, so code that needs only those identifiers can
    /// take a UserIdentity and still be given this richer type.
    /// </summary>
    public class UserIdentityInfo : UserIdentity
    {
        private string nickName;
        public string NickName
        {
            get { return nickName; }
            set { notifier.Set(ref nickName, value); }
        }

        private string displayName;
        public string DisplayName
        {
            get { return displayName; }
            set { notifier.Set(ref displayName, value); }
        }

        private string email;
        public string Email
        {
            get { return email; }
            set { notifier.Set(ref email, value); }
        }

        /// <summary>
        /// EmailVerified and MobilePhoneVerified are plain bools, so an unset value reads as false,
        /// the same as an explicit false.
        /// </summary>
        private bool emailVerified;
        public bool EmailVerified
        {
            get { return emailVerified; }
            set { notifier.Set(ref emailVerified, value); }
        }

        private string firstName;
        public string FirstName
        {
            get { return firstName; }
            set { notifier.Set(ref firstName, value); }
        }

        private string lastName;
        public string LastName
        {
            get { return lastName; }
            set { notifier.Set(ref lastName, value); }
        }

        private string timeZone;
        public string TimeZone
        {
            get { return timeZone; }
            set { notifier.Set(ref timeZone, value); }
        }

        /// <summary>
        /// Photos and Urls both map string keys to string values and stay null until assigned, so
        /// lookups need a null check.
        /// </summary>
        private IDictionary<string, string> photos;
        public IDictionary<string, string> Photos
        {
            get { return photos; }
            set { notifier.Set(ref photos, value); }
        }

        private string mobilePhone;
        public string MobilePhone
        {
            get { return mobilePhone; }
            set { notifier.Set(ref mobilePhone, value); }
        }

        private bool mobilePhoneVerified;
        public bool MobilePhoneVerified
        {
            get { return mobilePhoneVerified; }
            set { notifier.Set(ref mobilePhoneVerified, value); }
        }

        private IDictionary<string, string> urls;
        public IDictionary<string, string> Urls
        {
            get { return urls; }
            set { notifier.Set(ref urls, value); }
        }

        private bool active;
        public bool Active
        {
            get { return active; }
            set { notifier.Set(ref active, value); }
        }

        private string userType;
        public string UserType
        {
            get { return userType; }
            set { notifier.Set(ref userType, value); }
        }

        private string language;
        public string Language
        {
            get { return language; }
            set { notifier.Set(ref language, value); }
        }

        private string locale;
        public string Locale
        {
            get { return locale; }
            set { notifier.Set(ref locale, value); }
        }

        /// <summary>
        /// Stored as a whole number with no unit stated in this type; any conversion to a TimeSpan
        /// is left to callers.
        /// </summary>
        private int utcOffset;
        public int UtcOffset
        {
            get { return utcOffset; }
            set { notifier.Set(ref utcOffset, value); }
        }

        /// <summary>
        /// Kept as raw text rather than a DateTime, so this type does no parsing or time-zone
        /// conversion; callers must parse it themselves.
        /// </summary>
        private string lastModifiedDate;
        public string LastModifiedDate
        {
            get { return lastModifiedDate; }
            set { notifier.Set(ref lastModifiedDate, value); }
        }
    }
}
