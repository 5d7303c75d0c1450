/*
 * Extends the user info base with OAuth user details: a sub value, an address map, an
 * app-installed flag, a mobile policy, push service types and a map of custom permissions to true
 * or false. Each property reads its private field and writes through notifier.Set with the
 * property's name. The DataMember names use snake_case, so the key differs from the C# name, such
 * as is_app_installed for IsAppInstalled.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// Models/OAuth/UserInfo
    /// </summary>
    public class UserInfo : UserInfoBase
    {
        /// <summary>
        /// Sub
        /// </summary>
        private string sub = null;

        /// <summary>
        /// Address
        /// </summary>
        private IDictionary<string, string> address = null;

        /// <summary>
        /// IsAppInstalled
        /// </summary>
        private bool isAppInstalled = default(bool);

        /// <summary>
        /// MobilePolicy
        /// </summary>
        private MobilePolicy mobilePolicy = null;

        /// <summary>
        /// PushServiceType
        /// </summary>
        private IList<string> pushServiceType = null;

        /// <summary>
        /// CustomPermissions
        /// </summary>
        private IDictionary<string, bool> customPermissions = null;

        /// <summary>
        /// Sub
        /// </summary>
        [DataMember(Name = "sub")]
        public string Sub
        {
            // Unlike the other setters this one writes this.sub; the qualifier changes nothing, as
            // it names the same field.
            get { return this.sub; }
            set { notifier.Set(ref this.sub, value, nameof(Sub)); }
        }

        /// <summary>
        /// Address
        /// </summary>
        [DataMember(Name = "address")]
        public IDictionary<string, string> Address
        {
            get { return this.address; }
            set { notifier.Set(ref address, value, nameof(Address)); }
        }

        /// <summary>
        /// IsAppInstalled
        /// </summary>
        [DataMember(Name = "is_app_installed")]
        public bool IsAppInstalled
        {
            // A value never set leaves this false, the same as an app reported as not installed.
            get { return this.isAppInstalled; }
            set { notifier.Set(ref isAppInstalled, value, nameof(IsAppInstalled)); }
        }

        /// <summary>
        /// MobilePolicy
        /// </summary>
        [DataMember(Name = "mobile_policy")]
        public MobilePolicy MobilePolicy
        {
            get { return this.mobilePolicy; }
            set { notifier.Set(ref mobilePolicy, value, nameof(MobilePolicy)); }
        }

        /// <summary>
        /// PushServiceType
        /// </summary>
        [DataMember(Name = "push_service_type")]
        public IList<string> PushServiceType
        {
            get { return this.pushServiceType; }
            set { notifier.Set(ref pushServiceType, value, nameof(PushServiceType)); }
        }

        /// <summary>
        /// CustomPermissions
        /// </summary>
        [DataMember(Name = "custom_permissions")]
        public IDictionary<string, bool> CustomPermissions
        {
            // A permission absent from the map is not the same as one mapped to false; the indexer
            // throws KeyNotFoundException for an absent key, so TryGetValue handles both cases,
            // after a null check on the map itself.
            get { return this.customPermissions; }
            set { notifier.Set(ref customPermissions, value, nameof(CustomPermissions)); }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public UserInfo()
        {
        }
    }
}
