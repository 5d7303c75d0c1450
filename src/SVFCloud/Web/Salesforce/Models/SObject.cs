using System;
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// SObject descrive.
    /// https://emea.salesforce.com/services/data/v36.0/sobjects/Case/describe
    /// </summary>
    public class SObject : SalesforceItem
    {
        /// <summary>
        /// Plain bools read false when the describe JSON lacks the key, so a missing capability
        /// reads as unsupported.
        /// </summary>
        private bool activateable;
        /// <summary>
        /// Boolean that indicates whether the parent object (e.g. Case) has the activate() method, which is used for approval processes.
        /// </summary>
        [DataMember(Name = "activateable")]
        public bool Activateable
        {
            get { return activateable; }
            set { notifier.Set(ref activateable, value); } 
        }

        private bool createable;
        /// <summary>
        /// Boolean that indicates whether the parent object (e.g. Case) can be created.
        /// </summary>
        [DataMember(Name = "createable")]
        public bool Createable
        {
            get { return createable; }
            set { notifier.Set(ref createable, value); }
        }

        private bool custom;
        /// <summary>
        /// Boolean that indicates whether the parent object (e.g. Case) is a custom object. This is a Force.com standard field available on all base objects. For more information, see Height in the Force.com Schema Reference and Standard Fields.
        /// </summary>
        [DataMember(Name = "custom")]
        public bool Custom
        {
            get { return custom; }
            set { notifier.Set(ref custom, value); }
        }

        private bool customSetting;
        /// <summary>
        /// Boolean that indicates whether the parent object (e.g. Custom_Object_name__c) is a custom setting, which are custom objects that contain data sets that can be referenced in the logic of custom apps. For more information, see Custom Settings Fundamentals in the Force.com Developer Guide.
        /// </summary>
        [DataMember(Name = "customSetting")]
        public bool CustomSetting
        {
            get { return customSetting; }
            set { notifier.Set(ref customSetting, value); } 
        }

        private bool deletable;
        /// <summary>
        /// Indicates whether the object can be deleted.
        /// </summary>
        [DataMember(Name = "deletable")]
        public bool Deletable
        {
            get { return deletable; }
            set { notifier.Set(ref deletable, value); } 
        }

        private bool deprecatedAndHidden;
        /// <summary>
        /// Indicates whether the object is available in API version 7.0 and later (false) or whether the object is only visible in versions earlier than 7.0 (true).
        /// </summary>
        [DataMember(Name = "deprecatedAndHidden")]
        public bool DeprecatedAndHidden
        {
            get { return deprecatedAndHidden; }
            set { notifier.Set(ref deprecatedAndHidden, value); } 
        }

        private bool feedEnabled;
        /// <summary>
        /// Indicates whether the feed-tracking indicator that marks posts with significant changes is enabled for the object.
        /// </summary>
        [DataMember(Name = "feedEnabled")]
        public bool FeedEnabled
        {
            get { return feedEnabled; }
            set { notifier.Set(ref feedEnabled, value); } 
        }

        private bool hasSubtypes;
        /// <summary>
        /// Identifies whether the object has subtypes.
        /// </summary>
        [DataMember(Name = "hasSubtypes")]
        public bool HasSubtypes
        {
            get { return hasSubtypes; }
            set { notifier.Set(ref hasSubtypes, value); } 
        }

        private bool isSubtype;
        /// <summary>
        /// Identifies whether the object is an extension of another base object, not the base object itself.
        /// </summary>
        [DataMember(Name = "isSubtype")]
        public bool IsSubtype
        {
            get { return isSubtype; }
            set { notifier.Set(ref isSubtype, value); } 
        }

        /// <summary>
        /// Kept as a string, not a number, so a prefix such as 001 keeps its leading zeros.
        /// </summary>
        private string keyPrefix;
        /// <summary>
        /// The object's three-character prefix for record IDs. For example, for accounts, the key prefix is 001.
        /// </summary>
        [DataMember(Name = "keyPrefix")]
        public string KeyPrefix
        {
            get { return keyPrefix; }
            set { notifier.Set(ref keyPrefix, value); } 
        }

        private string label;
        /// <summary>
        /// Identifies the label of the object in the user's language. The label is a translated value that corresponds to the entity name. For Case, the label is the object name.
        /// </summary>
        [DataMember(Name = "label")]
        public string Label
        {
            get { return label; }
            set { notifier.Set(ref label, value); } 
        }

        private string labelPlural;
        /// <summary>
        /// Specifies the plural label of the object. The plural label is a localized label for a custom object.
        /// </summary>
        [DataMember(Name = "labelPlural")]
        public string LabelPlural
        {
            get { return labelPlural; }
            set { notifier.Set(ref labelPlural, value); } 
        }

        private bool layoutable;
        /// <summary>
        /// Specifies whether the object can be laid out into pages, e.g. for searching or list views.
        /// </summary>
        [DataMember(Name = "layoutable")]
        public bool Layoutable
        {
            get { return layoutable; }
            set { notifier.Set(ref layoutable, value); } 
        }

        private bool mergeable;
        /// <summary>
        /// Whether the object can be merged.
        /// </summary>
        [DataMember(Name = "mergeable")]
        public bool Mergeable
        {
            get { return mergeable; }
            set { notifier.Set(ref mergeable, value); } 
        }

        private bool mruEnabled;
        /// <summary>
        /// Indicates whether the object supports the most recently used (MRU) list feature (true) or not (false).
        /// </summary>
        [DataMember(Name = "mruEnabled")]
        public bool MruEnabled
        {
            get { return mruEnabled; }
            set { notifier.Set(ref mruEnabled, value); } 
        }

        /// <summary>
        /// The API name, used to address the object in later describe or query calls; Label is only
        /// the display text.
        /// </summary>
        private string name;
        /// <summary>
        /// Identifies the name of the object.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get { return name; }
            set { notifier.Set(ref name, value); } 
        }

        private bool queryable;
        /// <summary>
        /// Whether the object can be queried efficiently.
        /// </summary>
        [DataMember(Name = "queryable")]
        public bool Queryable
        {
            get { return queryable; }
            set { notifier.Set(ref queryable, value); } 
        }

        private bool replicateable;
        /// <summary>
        /// Whether the object can be replicated.
        /// </summary>
        [DataMember(Name = "replicateable")]
        public bool Replicateable
        {
            get { return replicateable; }
            set { notifier.Set(ref replicateable, value); } 
        }

        private bool retrieveable;
        /// <summary>
        /// Whether the object can be retrieved.
        /// </summary>
        [DataMember(Name = "retrieveable")]
        public bool Retrieveable
        {
            get { return retrieveable; }
            set { notifier.Set(ref retrieveable, value); } 
        }

        private bool searchable;
        /// <summary>
        /// Whether the object can be searched.
        /// </summary>
        [DataMember(Name = "searchable")]
        public bool Searchable
        {
            get { return searchable; }
            set { notifier.Set(ref searchable, value); } 
        }

        /// <summary>
        /// Nullable so an absent key can be told apart from false; EmitDefaultValue = false leaves
        /// it out of output while null.
        /// </summary>
        private bool? triggerable = null;
        /// <summary>
        /// Whether the object supports triggers.
        /// </summary>
        [DataMember(Name = "triggerable", EmitDefaultValue = false)]
        public bool? Triggerable
        {
            get { return triggerable; }
            set { notifier.Set(ref triggerable, value); } 
        }

        private bool undeletable;
        /// <summary>
        /// Whether you can undelete the object.
        /// </summary>
        [DataMember(Name = "undeletable")]
        public bool Undeletable
        {
            get { return undeletable; }
            set { notifier.Set(ref undeletable, value); } 
        }

        private bool updateable;
        /// <summary>
        /// Whether the object can be updated.
        /// </summary>
        [DataMember(Name = "updateable")]
        public bool Updateable
        {
            get { return updateable; }
            set { notifier.Set(ref updateable, value); } 
        }
    }

}
