/*
 * Holds the describe data for one sobject as a settable model: lists of action overrides, child
 * relationships, fields, named layouts, record types and scopes, two layout flags, a network scope
 * field name and a string-keyed map of URLs. Every property reads straight from its private field,
 * writes through notifier.Set with the field by reference and the property's name, and carries a
 * camelCase DataMember name. Every reference field starts as null, CompactLayoutable starts false
 * and SearchLayoutable starts null, so an instance built by the empty constructor has no lists
 * until they are assigned. The nested Url class collects fixed key strings.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// Models/SObject/SObjectDescribe
    /// </summary>
    public class SObjectDescribe : SObject
    {
        /// <summary>
        /// ActionOverrides
        /// </summary>
        private IList<ActionOverride> actionOverrides = null;

        /// <summary>
        /// ChildRelationships
        /// </summary>
        private IList<ChildRelationship> childRelationships = null;

        /// <summary>
        /// CompactLayoutable
        /// </summary>
        private bool compactLayoutable = default(bool);

        /// <summary>
        /// Fields
        /// </summary>
        private IList<Field> fields = null;

        /// <summary>
        /// NamedLayoutInfos
        /// </summary>
        private IList<NamedLayoutInfo> namedLayoutInfos = null;

        /// <summary>
        /// NetworkScopeFieldName
        /// </summary>
        private string networkScopeFieldName = null;

        /// <summary>
        /// RecordTypeInfos
        /// </summary>
        private IList<RecordTypeInfo> recordTypeInfos = null;

        /// <summary>
        /// SearchLayoutable
        /// </summary>
        private bool? searchLayoutable = default(bool?);

        /// <summary>
        /// SupportedScopes
        /// </summary>
        private IList<ScopeInfo> supportedScopes = null;

        /// <summary>
        /// Urls
        /// </summary>
        private IDictionary<string, string> urls = null;

        /// <summary>
        /// ActionOverrides
        /// </summary>
        [DataMember(Name = "actionOverrides")]
        public IList<ActionOverride> ActionOverrides
        {
            get { return this.actionOverrides; }
            // The field is passed by ref so notifier.Set can write the new value into it, and
            // nameof keeps the passed name in step if the property is renamed; every setter in
            // this class follows this pattern, so a new property should too.
            set { notifier.Set(ref actionOverrides, value, nameof(ActionOverrides)); }
        }

        /// <summary>
        /// ChildRelationships
        /// </summary>
        [DataMember(Name = "childRelationships")]
        public IList<ChildRelationship> ChildRelationships
        {
            // Returns null until a list has been assigned, so code walking the relationships must
            // check for null before enumerating.
            get { return this.childRelationships; }
            set { notifier.Set(ref childRelationships, value, nameof(ChildRelationships)); }
        }

        /// <summary>
        /// CompactLayoutable
        /// </summary>
        [DataMember(Name = "compactLayoutable")]
        public bool CompactLayoutable
        {
            // A plain bool cannot hold a missing state: an instance whose value was never set
            // reads false, the same as one set to false.
            get { return this.compactLayoutable; }
            set { notifier.Set(ref compactLayoutable, value, nameof(CompactLayoutable)); }
        }

        /// <summary>
        /// Fields
        /// </summary>
        [DataMember(Name = "fields")]
        public IList<Field> Fields
        {
            // Like the other lists this is null on a fresh instance, and a null list and an empty
            // list are different states here.
            get { return this.fields; }
            set { notifier.Set(ref fields, value, nameof(Fields)); }
        }

        /// <summary>
        /// NamedLayoutInfos
        /// </summary>
        [DataMember(Name = "namedLayoutInfos")]
        public IList<NamedLayoutInfo> NamedLayoutInfos
        {
            get { return this.namedLayoutInfos; }
            set { notifier.Set(ref namedLayoutInfos, value, nameof(NamedLayoutInfos)); }
        }

        /// <summary>
        /// NetworkScopeFieldName
        /// </summary>
        [DataMember(Name = "networkScopeFieldName")]
        public string NetworkScopeFieldName
        {
            get { return this.networkScopeFieldName; }
            set { notifier.Set(ref networkScopeFieldName, value, nameof(NetworkScopeFieldName)); }
        }

        /// <summary>
        /// RecordTypeInfos
        /// </summary>
        [DataMember(Name = "recordTypeInfos")]
        public IList<RecordTypeInfo> RecordTypeInfos
        {
            get { return this.recordTypeInfos; }
            set { notifier.Set(ref recordTypeInfos, value, nameof(RecordTypeInfos)); }
        }

        /// <summary>
        /// SearchLayoutable
        /// </summary>
        [DataMember(Name = "searchLayoutable", EmitDefaultValue = false)]
        public bool? SearchLayoutable
        {
            // Nullable so three states fit: null when never set, true or false. With
            // EmitDefaultValue set to false on the attribute, the default null is left out when
            // written while an explicit false is still written, unlike CompactLayoutable, whose
            // false is written like any other value.
            get { return this.searchLayoutable; }
            set { notifier.Set(ref searchLayoutable, value, nameof(SearchLayoutable)); }
        }

        /// <summary>
        /// SupportedScopes
        /// </summary>
        [DataMember(Name = "supportedScopes")]
        public IList<ScopeInfo> SupportedScopes
        {
            get { return this.supportedScopes; }
            set { notifier.Set(ref supportedScopes, value, nameof(SupportedScopes)); }
        }

        /// <summary>
        /// Urls
        /// </summary>
        [DataMember(Name = "urls")]
        public IDictionary<string, string> Urls
        {
            // Maps string keys to URL strings; reading a missing key through the indexer throws
            // KeyNotFoundException, so TryGetValue or ContainsKey avoids that, after first
            // checking Urls itself for null.
            get { return this.urls; }
            set { notifier.Set(ref urls, value, nameof(Urls)); }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public SObjectDescribe()
        {
        }
        /// <summary>
        /// Url
        /// </summary>
        public static class Url
        {
            /// <summary>
            /// ROW_TEMPLATE
            /// </summary>
            public const string ROW_TEMPLATE = "rowTemplate";
            /// <summary>
            /// DEFAULT_VALUES
            /// </summary>
            public const string DEFAULT_VALUES = "defaultValues";
            /// <summary>
            /// DESCRIBE
            /// </summary>
            public const string DESCRIBE = "describe";
            /// <summary>
            /// SOBJECT
            /// </summary>
            public const string SOBJECT = "sobject";
            /// <summary>
            /// COMPACT_LAYOUTS
            /// </summary>
            public const string COMPACT_LAYOUTS = "compactLayouts";
            /// <summary>
            /// APPROVAL_LAYOUTS
            /// </summary>
            public const string APPROVAL_LAYOUTS = "approvalLayouts";
            /// <summary>
            /// UI_DETAIL_TEMPLATE
            /// </summary>
            public const string UI_DETAIL_TEMPLATE = "uiDetailTemplate";
            /// <summary>
            /// UI_EDIT_TEMPLATE
            /// </summary>
            public const string UI_EDIT_TEMPLATE = "uiEditTemplate";
            /// <summary>
            /// LISTVIEWS
            /// </summary>
            public const string LISTVIEWS = "listviews";
            /// <summary>
            /// UI_NEW_RECORD
            /// </summary>
            public const string UI_NEW_RECORD = "uiNewRecord";
            /// <summary>
            /// QUICK_ACTIONS
            /// </summary>
            public const string QUICK_ACTIONS = "quickActions";
            /// <summary>
            /// LAYOUTS
            /// </summary>
            public const string LAYOUTS = "layouts";
            /// <summary>
            /// CASE_ARTICLE_SUGGESTIONS
            /// </summary>
            public const string CASE_ARTICLE_SUGGESTIONS = "caseArticleSuggestions";
            /// <summary>
            /// CASE_ROW_ARTICLE_SUGGESTIONS
            /// </summary>
            public const string CASE_ROW_ARTICLE_SUGGESTIONS = "caseRowArticleSuggestions";
            /// <summary>
            /// These constants are ordinary members like the rest, each a fixed camelCase key
            /// string; since they are const, code in other assemblies gets the value compiled in,
            /// so changing one requires rebuilding that code.
            /// </summary>
            public const string PUSH = "push";
            public const string NAMED_LAYOUTS = "namedLayouts";
            public const string PASSWORD_UTILITIES = "passwordUtilities";
        }
    }
}
