/*
 * Holds identity details as observable properties, each mapped by DataMember to a snake_case wire
 * name such as asserted_user or addr_zip rather than to its C# name, and extends IdentityInfoBase.
 * Every setter passes its backing field by ref to notifier.Set instead of assigning it directly.
 * Nested values use the ChatterStatus and MobilePolicy types, while collections are plain lists
 * and dictionaries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// Serialized names differ from property names, so a property can be renamed freely, but
    /// editing a DataMember Name string changes which wire key is read or written.
    /// </summary>
    public class IdentityInfo : IdentityInfoBase
    {
        private string id;
        [DataMember(Name = "id")]
        public string Id
        {
            get { return id; }
            set { notifier.Set(ref id, value); }
        }

        private bool assertedUser;
        [DataMember(Name = "asserted_user")]
        public bool AssertedUser
        {
            get { return assertedUser; }
            set { notifier.Set(ref assertedUser, value); }
        }

        /// <summary>
        /// The five address parts are separate strings sharing the addr_ wire prefix; no combined
        /// address object exists here.
        /// </summary>
        private string addressStreet;
        [DataMember(Name = "addr_street")]
        public string AddressStreet
        {
            get { return addressStreet; }
            set { notifier.Set(ref addressStreet, value); }
        }

        private string addressCity;
        [DataMember(Name = "addr_city")]
        public string AddressCity
        {
            get { return addressCity; }
            set { notifier.Set(ref addressCity, value); }
        }

        private string addressState;
        [DataMember(Name = "addr_state")]
        public string AddressState
        {
            get { return addressState; }
            set { notifier.Set(ref addressState, value); }
        }

        private string addressCountry;
        [DataMember(Name = "addr_country")]
        public string AddressCountry
        {
            get { return addressCountry; }
            set { notifier.Set(ref addressCountry, value); }
        }

        private string addressZip;
        [DataMember(Name = "addr_zip")]
        public string AddressZip
        {
            get { return addressZip; }
            set { notifier.Set(ref addressZip, value); }
        }

        private ChatterStatus status;
        [DataMember(Name = "status")]
        public ChatterStatus Status
        {
            get { return status; }
            set { notifier.Set(ref status, value); }
        }

        private bool isAppInstalled;
        [DataMember(Name = "is_app_installed")]
        public bool IsAppInstalled
        {
            get { return isAppInstalled; }
            set { notifier.Set(ref isAppInstalled, value); }
        }

        private MobilePolicy mobilePolicy;
        [DataMember(Name = "mobile_policy")]
        public MobilePolicy MobilePolicy
        {
            get { return mobilePolicy; }
            set { notifier.Set(ref mobilePolicy, value); }
        }

        /// <summary>
        /// Holds a list of strings and stays null until assigned, so callers must check before
        /// enumerating.
        /// </summary>
        private IList<string> pushServiceType;
        [DataMember(Name = "push_service_type")]
        public IList<string> PushServiceType
        {
            get { return pushServiceType; }
            set { notifier.Set(ref pushServiceType, value); }
        }

        /// <summary>
        /// Maps each key string to a bool; the field starts null, so a lookup needs a null check
        /// first.
        /// </summary>
        private IDictionary<string, bool> customPermissions;
        [DataMember(Name = "custom_permissions")]
        public IDictionary<string, bool> CustomPermissions
        {
            get { return customPermissions; }
            set { notifier.Set(ref customPermissions, value); }
        }  
    }
}
