using System.Collections.Generic;

namespace SVFCloud.Excel.Models
{
    /// <summary>
    /// Describe a digital field
    /// </summary>
    public class Field
    {
        /// <summary>
        /// Does this field support updates
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool IsUpdateable(dynamic field)
        {
            return field == null ? false : (bool)field.updateable(false);
        }

        /// <summary>
        /// Does this field support create
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool IsCreateable(dynamic field)
        {
            return 
                (field != null && field.createable(false)) ?
                    true :
                    false;
        }

        /// <summary>
        /// Is this field readonly
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool IsReadOnly(dynamic field)
        {
            // A field counts as read-only only when it can be neither created nor updated. A field
            // that is create-only or update-only is still writable here.
            return !IsUpdateable(field) && !IsCreateable(field);
        }

        /// <summary>
        /// Does this field support 'NOT NULL' costraints
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool IsRequired(dynamic field)
        {
            // A field is required only when it must be supplied on create: it is createable, the
            // server gives it no default, and it cannot be null. So a non-nillable field that is
            // not createable is not reported as required.
            return 
                field == null ?
                false : 
                    (bool)(IsCreateable(field) && !IsDefaultedOnCreate(field) && !IsNillable(field));
        }

        /// <summary>
        /// Does this field support 'NULL' value
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool IsNillable(dynamic field)
        {
            return (field != null && field.nillable(false)) ? true : false;
        }

        /// <summary>
        /// Is this field defaulted when create
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool IsDefaultedOnCreate(dynamic field)
        {
            return (field != null && field.defaultedOnCreate(false)) ? true : false;
        }

        /// <summary>
        /// doed this field support naming
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool IsNamePointing(dynamic field)
        {
            return (field != null && field.namePointing(false)) ? true : false;
        }

        /// <summary>
        /// Does this field point to anything
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool IsPolymorphic(dynamic field)
        {
            // Polymorphic is decided by namePointing alone, so it always gives the same answer as
            // IsNamePointing.
            return IsNamePointing(field) ? true : false;
        }

        /// <summary>
        /// Does this field supports reference
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool IsReference(dynamic field)
        {
            // Both conditions must hold: a "reference" type with no relationshipName is not
            // treated as a reference.
            return (field != null && field.type(null) == "reference" && field.relationshipName(null) != null) ? true : false;
        }

        /// <summary>
        /// Get a list of pickup item values
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static IEnumerable<PicklistValueItem> GetPicklistValues(dynamic field)
        {
            // A null field and a field without picklistValues both give null rather than an empty
            // sequence. Callers must check for null before enumerating.
            if (field == null)
                return null;

            var values = field.picklistValues(null);
            if (values == null)
                return null;

            // The sequence is lazy. PicklistValueItem.Create runs for each item only as it is
            // enumerated, and it runs again each time the sequence is enumerated.
            return EnumPicklistValues(values);
        }

        /// <summary>
        /// interator for <see cref="PicklistValueItem"/> collection
        /// </summary>
        /// <param name="picklistValues"></param>
        /// <returns></returns>
        private static IEnumerable<PicklistValueItem> EnumPicklistValues(dynamic picklistValues)
        {
            foreach (dynamic item in picklistValues)
                yield return PicklistValueItem.Create(item);
        }
    }
}
