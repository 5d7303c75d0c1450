namespace SVFCloud.Word.Windows.Forms.Fields
{
    /// <summary>
    /// Describe a digital field
    /// </summary>
    public class Field
    {
        /// <summary>
        /// Does this field support updates
        /// </summary>
        public static bool IsUpdateable(dynamic field)
        {
            return field == null ? false : (bool)field.updateable(false);
        }

        /// <summary>
        /// Does this field support create
        /// </summary>
        public static bool IsCreateable(dynamic field)
        {
            return field == null ? false : (bool)field.createable(false);
        }

        /// <summary>
        /// A field counts as read-only only when it can be neither created nor updated.
        /// </summary>
        public static bool IsReadOnly(dynamic field)
        {
            return !IsUpdateable(field) && !IsCreateable(field);
        }
    }
}
