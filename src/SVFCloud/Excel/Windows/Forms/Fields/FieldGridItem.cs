using DraveNix.Utilities.ComponentModel;
using SVFCloud.Excel.Models;

namespace SVFCloud.Excel.Windows.Forms.Fields
{
    /// <summary>
    /// One row of the <see cref="FieldGridPanel"/>: the field and its check and freeze state.
    /// </summary>
    public class FieldGridItem : NotifyPropertyChanged
    {
        /// <summary>
        /// Name and DataType stay null when the item has no field definition.
        /// </summary>
        public static FieldGridItem Create(FieldListItem item)
        {
            FieldGridItem target = new FieldGridItem()
            {
                Item = item,
            };
            if (item.FieldDefinition != null)
            {
                target.Name = item.Value;
                target.DataType = (string)item.FieldDefinition.type;
            }
            return target;
        }

        bool _freezed = false, _checked = false;

        public bool Freezed { get { return _freezed; } set { notifier.Set(ref _freezed, value); } }
        public bool Checked { get { return _checked; } set { notifier.Set(ref _checked, value); } }

        public string Label { get { return Item.Label; } }
        public string Name { get; protected set; }
        public string DataType { get; protected set; }
        public FieldListItem Item { get; protected set; }
    }
}
