using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// Column's describe metadata
    /// </summary>
    public class Field : SalesforceItem
    {
        /// <summary>
        /// One field's entry in an object describe; flags marked nullable can be missing from some
        /// responses.
        /// </summary>
        private bool aggregatable;
        /// <summary>
        /// Indicates whether the field can be used when performing an aggregate query (using GROUP BY with COUNT(), for example, and with AVG(), MAX(), MIN(), and SUM()) (true) or not (false).
        /// </summary>
        [DataMember(Name = "aggregatable")]
        public bool Aggregatable
        {
            get { return aggregatable; }
            set { notifier.Set(ref aggregatable, value); } 
        }

        private bool autoNumber;
        /// <summary>
        /// Indicates whether the field is an auto-increment number field (true) or not (false).
        /// </summary>
        [DataMember(Name = "autoNumber")]
        public bool AutoNumber
        {
            get { return autoNumber; }
            set { notifier.Set(ref autoNumber, value); } 
        }

        /// <summary>
        /// Set separately from Length, so a byte-based limit can differ from the character count.
        /// </summary>
        private int byteLength;
        /// <summary>
        /// Length of the field in bytes.
        /// </summary>
        [DataMember(Name = "byteLength")]
        public int ByteLength
        {
            get { return byteLength; }
            set { notifier.Set(ref byteLength, value); } 
        }

        private bool calculated;
        /// <summary>
        /// Indicates whether the field is a custom formula field whose value depends on one or more fields external to the object (true) or not (false).
        /// </summary>
        [DataMember(Name = "calculated")]
        public bool Calculated
        {
            get { return calculated; }
            set { notifier.Set(ref calculated, value); } 
        }

        private string calculatedFormula;
        /// <summary>
        /// Formula value.
        /// </summary>
        [DataMember(Name = "calculatedFormula")]
        public string CalculatedFormula
        {
            get { return calculatedFormula; }
            set { notifier.Set(ref calculatedFormula, value); } 
        }

        /// <summary>
        /// The nullable flags use EmitDefaultValue = false, so null drops the key from output; a
        /// false value is still written.
        /// </summary>
        private bool? cascadeDelete = null;
        /// <summary>
        /// Indicates whether deleting the parent record will also delete records that are related to the parent (true) or not (false).
        /// </summary>
        [DataMember(Name = "cascadeDelete", EmitDefaultValue = false)]
        public bool? CascadeDelete
        {
            get { return cascadeDelete; }
            set { notifier.Set(ref cascadeDelete, value); } 
        }

        private bool caseSensitive;
        /// <summary>
        /// Indicates whether the field is a case-sensitive field (true) or not (false).
        /// </summary>
        [DataMember(Name = "caseSensitive")]
        public bool CaseSensitive
        {
            get { return caseSensitive; }
            set { notifier.Set(ref caseSensitive, value); }
        }

        private string compoundFieldName;
        /// <summary>
        /// If this is a compound field, the name of the top-level compound field.
        /// </summary>
        [DataMember(Name = "compoundFieldName")]
        public string CompoundFieldName
        {
            get { return compoundFieldName; }
            set { notifier.Set(ref compoundFieldName, value); } 
        }

        private string controllerName;
        /// <summary>
        /// If this is a dependent picklist, the name of the controlling field.
        /// </summary>
        [DataMember(Name = "controllerName")]
        public string ControllerName
        {
            get { return controllerName; }
            set { notifier.Set(ref controllerName, value); } 
        }

        private bool createable;
        /// <summary>
        /// Indicates whether the field can be initialized (true) or not (false).
        /// </summary>
        [DataMember(Name = "createable")]
        public bool Createable
        {
            get { return createable; }
            set { notifier.Set(ref createable, value); } 
        }

        private bool custom;
        /// <summary>
        /// Indicates whether the field is a custom field (true) or not (false).
        /// </summary>
        [DataMember(Name = "custom")]
        public bool Custom
        {
            get { return custom; }
            set { notifier.Set(ref custom, value); }
        }

        /// <summary>
        /// Typed object because the JSON value's type follows the field's type: it can be a string,
        /// number, bool or null, and callers must check before casting.
        /// </summary>
        private object defaultValue;
        /// <summary>
        /// The default value of the field.
        /// </summary>
        [DataMember(Name = "defaultValue")]
        public object DefaultValue
        {
            get { return defaultValue; }
            set { notifier.Set(ref defaultValue, value); } 
        }

        private string defaultValueFormula;
        /// <summary>
        /// The default field value, specified as a formula. For example, if DefaultValueFormula is set to 2 + 3, DefaultValue is returned as 5.
        /// </summary>
        [DataMember(Name = "defaultValueFormula")]
        public string DefaultValueFormula
        {
            get { return defaultValueFormula; }
            set { notifier.Set(ref defaultValueFormula, value); } 
        }

        private bool defaultedOnCreate;
        /// <summary>
        /// Indicates whether the field defaults to the logged-in user when the object is created (true) or not (false). This is only true for user fields, such as Owner, CreatedBy, and LastModifiedBy.
        /// </summary>
        [DataMember(Name = "defaultedOnCreate")]
        public bool DefaultedOnCreate
        {
            get { return defaultedOnCreate; }
            set { notifier.Set(ref defaultedOnCreate, value); } 
        }

        private bool? dependentPicklist = null;
        /// <summary>
        /// Identifies whether or not a custom picklist field is a dependent picklist. If picklist values use control field values, this property is true (dependent picklist). Otherwise, it's false (independent picklist).
        /// </summary>
        [DataMember(Name = "dependentPicklist", EmitDefaultValue = false)]
        public bool? DependentPicklist
        {
            get { return dependentPicklist; }
            set { notifier.Set(ref dependentPicklist, value); } 
        }

        private bool deprecatedAndHidden;
        /// <summary>
        /// Indicates whether the field is available in API version 7.0 and later (false) or whether the field is only visible in versions earlier than 7.0 (true).
        /// </summary>
        [DataMember(Name = "deprecatedAndHidden")]
        public bool DeprecatedAndHidden
        {
            get { return deprecatedAndHidden; }
            set { notifier.Set(ref deprecatedAndHidden, value); } 
        }

        /// <summary>
        /// Digits, Precision and Scale describe number fields; for example, Precision 18 with Scale
        /// 2 leaves 16 digits before the decimal point.
        /// </summary>
        private int digits;
        /// <summary>
        /// Specifies the maximum number of digits before the decimal point in a number field.
        /// </summary>
        [DataMember(Name = "digits")]
        public int Digits
        {
            get { return digits; }
            set { notifier.Set(ref digits, value); } 
        }

        private bool? displayLocationInDecimal = null;
        /// <summary>
        /// Indicates whether to display the location of the document in decimal (true) or not (false). Documentation doesn't specify how the value is used or describe its effect.
        /// </summary>
        [DataMember(Name = "displayLocationInDecimal", EmitDefaultValue = false)]
        public bool? DisplayLocationInDecimal
        {
            get { return displayLocationInDecimal; }
            set { notifier.Set(ref displayLocationInDecimal, value); } 
        }

        private bool? encrypted = null;
        /// <summary>
        /// Indicates whether the field is a custom field that is encrypted (true) or not (false).
        /// </summary>
        [DataMember(Name = "encrypted", EmitDefaultValue = false)]
        public bool? Encrypted
        {
            get { return encrypted; }
            set { notifier.Set(ref encrypted, value); } 
        }

        private bool? externalId = null;
        /// <summary>
        /// Indicates whether the field has defined an external ID attribute (true) or not (false).
        /// </summary> 
        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public bool? ExternalId
        {
            get { return externalId; }
            set { notifier.Set(ref externalId, value); } 
        }

        private string extraTypeInfo;
        /// <summary>
        /// Returns additional metadata about some field types. Only useful when the value of the type parameter is string.
        /// </summary>
        [DataMember(Name = "extraTypeInfo")]
        public string ExtraTypeInfo
        {
            get { return extraTypeInfo; }
            set { notifier.Set(ref extraTypeInfo, value); } 
        }

        private bool filterable;
        /// <summary>
        /// Indicates whether the field can be used as a filter criterion in a WHERE clause of a SOQL query (true) or not (false). For example, the Formula field on the Task object isn't filterable.
        /// </summary>
        [DataMember(Name = "filterable")]
        public bool Filterable
        {
            get { return filterable; }
            set { notifier.Set(ref filterable, value); }
        }

        /// <summary>
        /// Null for fields that give no lookup filter; check before reading its members.
        /// </summary>
        private FilteredLookupInfo filteredLookupInfo;
        /// <summary>
        /// If the the type of the field is reference, this field may specify additional information for record filtering. This is currently only used for "User" lookups.
        /// </summary>
        [DataMember(Name = "filteredLookupInfo")]
        public FilteredLookupInfo FilteredLookupInfo
        {
            get { return filteredLookupInfo; }
            set { notifier.Set(ref filteredLookupInfo, value); }
        }

        private bool groupable;
        /// <summary>
        /// Indicates whether the field can be included in the GROUP BY clause of a SOQL query (true) or not (false).
        /// </summary>
        [DataMember(Name = "groupable")]
        public bool Groupable
        {
            get { return groupable; }
            set { notifier.Set(ref groupable, value); }
        }

        private bool? highScaleNumber = null;
        /// <summary>
        /// Indicates whether the field has a high-precision scale (true) or not (false).
        /// </summary>
        [DataMember(Name = "highScaleNumber", EmitDefaultValue = false)]
        public bool? HighScaleNumber
        {
            get { return highScaleNumber; }
            set { notifier.Set(ref highScaleNumber, value); } 
        }

        private bool? htmlFormatted = null;
        /// <summary>
        /// Indicates whether the field contains formatted HTML.
        /// </summary>
        [DataMember(Name = "htmlFormatted", EmitDefaultValue = false)]
        public bool? HtmlFormatted
        {
            get { return htmlFormatted; }
            set { notifier.Set(ref htmlFormatted, value); } 
        }

        private bool idLookup;
        /// <summary>
        /// Indicates whether the field can be used to specify a record in an Upsert call (true) or not (false).
        /// </summary>
        [DataMember(Name = "idLookup")]
        public bool IdLookup
        {
            get { return idLookup; }
            set { notifier.Set(ref idLookup, value); } 
        }

        private string inlineHelpText;
        /// <summary>
        /// The inline help text defined for the field.
        /// </summary>
        [DataMember(Name = "inlineHelpText")]
        public string InlineHelpText
        {
            get { return inlineHelpText; }
            set { notifier.Set(ref inlineHelpText, value); } 
        }

        private string label;
        /// <summary>
        /// Indicates the label of the field.
        /// </summary>
        [DataMember(Name = "label")]
        public string Label
        {
            get { return label; }
            set { notifier.Set(ref label, value); }
        }

        private int length;
        /// <summary>
        /// Indicates the length of the field.
        /// </summary>
        [DataMember(Name = "length")]
        public int Length
        {
            get { return length; }
            set { notifier.Set(ref length, value); }
        }

        private string mask;
        /// <summary>
        /// The field's input mask format. For example, the phone field's mask is (999) 999-9999.
        /// </summary>
        [DataMember(Name = "mask")]
        public string Mask
        {
            get { return mask; }
            set { notifier.Set(ref mask, value); } 
        }

        private string maskType;
        /// <summary>
        /// Type of input mask format for the field.
        /// </summary>
        [DataMember(Name = "maskType")]
        public string MaskType
        {
            get { return maskType; }
            set { notifier.Set(ref maskType, value); } 
        }

        private string name;
        /// <summary>
        /// The name of the field.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get { return name; }
            set { notifier.Set(ref name, value); }
        }

        private bool nameField;
        /// <summary>
        /// Indicates whether the field is a name field (true) or not (false).
        /// </summary>
        [DataMember(Name = "nameField")]
        public bool NameField
        {
            get { return nameField; }
            set { notifier.Set(ref nameField, value); } 
        }

        private bool? namePointing = null;
        /// <summary>
        /// Indicates whether the field is a “name” field on an object and can function as the name (true) or not (false).
        /// </summary>
        [DataMember(Name = "namePointing", EmitDefaultValue = false)]
        public bool? NamePointing
        {
            get { return namePointing; }
            set { notifier.Set(ref namePointing, value); } 
        }

        /// <summary>
        /// True means the field may be left empty; false means it needs a value.
        /// </summary>
        private bool nillable;
        /// <summary>
        /// Indicates whether the field is required in the Web service schema (false) or not (true).
        /// </summary>
        [DataMember(Name = "nillable")]
        public bool Nillable
        {
            get { return nillable; }
            set { notifier.Set(ref nillable, value); } 
        }

        private bool permissionable;
        /// <summary>
        /// Indicates whether the field can have field-level security applied to it (true) or not (false).
        /// </summary> 
        [DataMember(Name = "permissionable")]
        public bool Permissionable
        {
            get { return permissionable; }
            set { notifier.Set(ref permissionable, value); } 
        }

        /// <summary>
        /// Null or empty for fields that are not picklists; the order is the one the response
        /// gives.
        /// </summary>
        private IList<PicklistEntry> picklistValues;
        /// <summary>
        /// For picklist and multipicklist fields, the list of picklist values.
        /// </summary>
        [DataMember(Name = "picklistValues")]
        public IList<PicklistEntry> PicklistValues
        {
            get { return picklistValues; }
            set { notifier.Set(ref picklistValues, value); } 
        }

        private bool polymorphicForeignKey;
        /// <summary>
        /// Indicate whether the field is a polymorphic foreign key (true) or not (false). 
        /// </summary>
        [DataMember(Name = "polymorphicForeignKey")]
        public bool PolymorphicForeignKey
        {
            get { return polymorphicForeignKey; }
            set { notifier.Set(ref polymorphicForeignKey, value); } 
        }

        private int precision;
        /// <summary>
        /// The total number of digits allowed. This includes all digits before and after the decimal point.
        /// </summary>
        [DataMember(Name = "precision")]
        public int Precision
        {
            get { return precision; }
            set { notifier.Set(ref precision, value); } 
        }

        private bool queryByDistance;
        /// <summary>
        /// Indicates whether the field can be used for filtering query results using the query geolocation method (true) or not (false).
        /// </summary>
        [DataMember(Name = "queryByDistance")]
        public bool QueryByDistance
        {
            get { return queryByDistance; }
            set { notifier.Set(ref queryByDistance, value); }
        }

        private string referenceTargetField;
        /// <summary>
        /// If the field is a relationship field, the name of the field in the related entity that matches the current field’s value.
        /// </summary>
        [DataMember(Name = "referenceTargetField")]
        public string ReferenceTargetField
        {
            get { return referenceTargetField; }
            set { notifier.Set(ref referenceTargetField, value); } 
        }

        /// <summary>
        /// Can hold several object names when PolymorphicForeignKey is true; empty or null for
        /// fields that are not relationships.
        /// </summary>
        private IList<string> referenceTo;
        /// <summary>
        /// For relationship fields, it is a list of the one or more capitalized names of the objects to which the field refers. Field types include reference, masterrecord, and lookup. Other field types don't require a Name value, and can leave the element blank.
        /// </summary>
        [DataMember(Name = "referenceTo")]
        public IList<string> ReferenceTo
        {
            get { return referenceTo; }
            set { notifier.Set(ref referenceTo, value); } 
        }

        private string relationshipName;
        /// <summary>
        /// For relationship is the name of the field used if this object serves as the parent in a relationship.
        /// </summary> 
        [DataMember(Name = "relationshipName")]
        public string RelationshipName
        {
            get { return relationshipName; }
            set { notifier.Set(ref relationshipName, value); } 
        }

        /// <summary>
        /// Nullable, yet unlike the other nullable members it has no EmitDefaultValue = false, so a
        /// null is written out instead of dropped.
        /// </summary>
        private int? relationshipOrder = null;
        /// <summary>
        /// If this is a custom field on a custom object and there is a master-detail relationship to a standard object, the field's side relationship order: either 0 (primary) or 1 (secondary). Otherwise null.
        /// </summary>
        [DataMember(Name = "relationshipOrder")]
        public int? RelationshipOrder
        {
            get { return relationshipOrder; }
            set { notifier.Set(ref relationshipOrder, value); } 
        }

        private bool? restrictedDelete = null;
        /// <summary>
        /// Indicates whether a lookup field can be deleted (true) or cannot (false). For example, if a custom object (A) has a lookup field that points to a custom object (B), and the field has restrictedDelete set to true, you cannot delete the record in custom object B that has a lookup to a record in custom field A. 
        /// </summary>
        [DataMember(Name = "restrictedDelete", EmitDefaultValue = false)]
        public bool? RestrictedDelete
        {
            get { return restrictedDelete; }
            set { notifier.Set(ref restrictedDelete, value); } 
        }

        private bool restrictedPicklist;
        /// <summary>
        /// Indicates whether a picklist field only allows values from the defined set of choices (true) or not (false). For example, picklist fields on Contact objects cannot be restricted in this way. This means that you can set a picklist field of a contact to any arbitrary value, not just one of the options.
        /// </summary>
        [DataMember(Name = "restrictedPicklist")]
        public bool RestrictedPicklist
        {
            get { return restrictedPicklist; }
            set { notifier.Set(ref restrictedPicklist, value); }
        }

        private int scale;
        /// <summary>
        /// The number of digits after the decimal point for fields of type currency and double.
        /// </summary>
        [DataMember(Name = "scale")]
        public int Scale
        {
            get { return scale; }
            set { notifier.Set(ref scale, value); } 
        }

        /// <summary>
        /// Bound like the other flags; it reads false when the key is missing.
        /// </summary>
        private bool searchPrefilterable;
        [DataMember(Name = "searchPrefilterable")]
        public bool SearchPrefilterable
        {
            get { return searchPrefilterable; }
            set { notifier.Set(ref searchPrefilterable, value); } 
        }

        private string soapType;
        /// <summary>
        /// Type of field, according to one of the listed types defined in the WSDL (Web Services Description Language).
        /// See forceObject.getSoapType().
        /// </summary>
        [DataMember(Name = "soapType")]
        public string SoapType
        {
            get { return soapType; }
            set { notifier.Set(ref soapType, value); } 
        }

        private bool? sortable = null;
        /// <summary>
        /// Indicates whether the field can be used in the ORDER BY clause of a SOQL query (true) or not (false).
        /// </summary>
        [DataMember(Name = "sortable", EmitDefaultValue = false)]
        public bool? Sortable
        {
            get { return sortable; }
            set { notifier.Set(ref sortable, value); } 
        }

        /// <summary>
        /// Holds the CRM's type name as a string such as "reference" or "picklist"; compare it as
        /// text, since no enum maps it.
        /// </summary>
        private string type;
        /// <summary>
        /// Type of field.
        /// </summary>
        [DataMember(Name = "type")]
        public string Type
        {
            get { return type; }
            set { notifier.Set(ref type, value); } 
        }

        private bool unique;
        /// <summary>
        /// Indicates whether this field must have a unique value for all records in the object (true) or not (false).
        /// </summary>
        [DataMember(Name = "unique")]
        public bool Unique
        {
            get { return unique; }
            set { notifier.Set(ref unique, value); } 
        }

        private bool updateable;
        /// <summary>
        /// Indicates whether the field can be updated (true) or not (false).
        /// </summary>
        [DataMember(Name = "updateable")]
        public bool Updateable
        {
            get { return updateable; }
            set { notifier.Set(ref updateable, value); }            
        }

        private bool? writeRequiresMasterRead = null;
        /// <summary>
        /// Indicates whether a child record can be reparented if the master is changed (true) or not (false).
        /// </summary>
        [DataMember(Name = "writeRequiresMasterRead", EmitDefaultValue = false)]
        public bool? WriteRequiresMasterRead
        {
            get { return writeRequiresMasterRead; }
            set { notifier.Set(ref writeRequiresMasterRead, value); } 
        }
    }

}
