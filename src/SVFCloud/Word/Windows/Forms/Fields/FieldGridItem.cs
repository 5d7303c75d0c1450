/*
 * Wraps a Salesforce field list entry as a grid row. Create copies the entry's name and data type,
 * and packs its boolean traits into hint bits once. Only Freezed, Checked and Listed change
 * afterwards, each through the notifier so bound views see the change.
 */
using DraveNix.Utilities.ComponentModel;

namespace SVFCloud.Word.Windows.Forms.Fields
{
    using SVFCloud.Word.Models.Salesforce;

    public class FieldGridItem : NotifyPropertyChanged
    {
        public static FieldGridItem Create(FieldListItem item)
        {
            FieldGridItem target = new FieldGridItem()
            {
                Item = item,
            };
            // Name and DataType stay null when the entry has no field definition, while Label,
            // Path and PathLabel still read through to the entry.
            if (item.FieldDefinition != null)
            {
                target.Name = item.Value;
                target.DataType = (string)item.FieldDefinition.type;
            }
            if (item.AutoInserted) target.Hints |= FieldGridItemHints.AutoInserted;
            if (item.Terminal) target.Hints |= FieldGridItemHints.Terminal;
            if (item.Polymorphic) target.Hints |= FieldGridItemHints.Polymorphic;
            if (item.NamePointing) target.Hints |= FieldGridItemHints.NamePointing;
            if (item.Required) target.Hints |= FieldGridItemHints.Required;
            // Path is Item.Value, so a related path such as "Account.Name" has its dot at index 7
            // and becomes read-only. A dot at index 0 does not count.
            if (Field.IsReadOnly(item.FieldDefinition) || (target.Path.IndexOf('.') > 0))
            {
                target.Hints |= FieldGridItemHints.ReadOnly;
            }
            return target;
        }

        bool _freezed = false, _checked = false, _listed = true;

        public bool Freezed { get { return _freezed; } set { notifier.Set(ref _freezed, value); } }
        public bool Checked { get { return _checked; } set { notifier.Set(ref _checked, value); } }
        public bool Listed { get { return _listed; } set { notifier.Set(ref _listed, value); } }

        public FieldGridItemHints Hints { get; protected set; }
        public string Label { get { return Item.Label; } }
        public string Name { get; protected set; }
        public string Path { get { return Item.Value; } }
        public string PathLabel { get { return Item.LongLabel; } }
        public string DataType { get; protected set; }
        public FieldListItem Item { get; protected set; }

        //
        //  Constructors
        //
        public FieldGridItem() { }
    }
}
