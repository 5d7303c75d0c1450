using landenex.validator.item.impl;

namespace landenex.validator.tag {

    /// <summary>Nex tags type</summary>
    public enum TagType {

        /// <summary>Form tag</summary>
        [TagTypes.ElementType(ElementType.FORM)]
        [TagTypes.TagType]
        [TagTypes.Flag(Flag.FREE_CONTAIER)]
        [TagTypes.ItemType(typeof(ListItemImpl))]
        FORM,

        /// <summary>List tag</summary>
        [TagTypes.ElementType(ElementType.LIST)]
        [TagTypes.TagType(TagType.FORM)]
        [TagTypes.Flag(0)]
        [TagTypes.ItemType(typeof(ListItemImpl))]
        LIST,

        /// <summary>Record tag</summary>
        [TagTypes.ElementType(ElementType.RECORD)]
        [TagTypes.TagType(TagType.LIST)]
        [TagTypes.Flag(Flag.FREE_CONTAIER)]
        [TagTypes.ItemType(typeof(RecordItemImpl))]
        RECORD,

        /// <summary>String tag</summary>
        [TagTypes.ElementType(ElementType.FIELD)]
        [TagTypes.TagType]
        [TagTypes.Flag(Flag.TERMINAL_ITEM | Flag.FIELD_ITEM)]
        [TagTypes.ItemType(typeof(TextItemImpl))]
        STRING,

        /// <summary>Number tag</summary>
        [TagTypes.ElementType(ElementType.FIELD)]
        [TagTypes.TagType]
        [TagTypes.Flag(Flag.TERMINAL_ITEM | Flag.FIELD_ITEM)]
        [TagTypes.ItemType(typeof(TextItemImpl))]
        NUMBER,

        /// <summary>Boolean tag</summary>
        [TagTypes.ElementType(ElementType.FIELD)]
        [TagTypes.TagType]
        [TagTypes.Flag(Flag.TERMINAL_ITEM | Flag.FIELD_ITEM)]
        [TagTypes.ItemType(typeof(TextItemImpl))]
        BOOLEAN,

        /// <summary>Date tag</summary>
        [TagTypes.ElementType(ElementType.FIELD)]
        [TagTypes.TagType]
        [TagTypes.Flag(Flag.TERMINAL_ITEM | Flag.FIELD_ITEM)]
        [TagTypes.ItemType(typeof(TextItemImpl))]
        DATE,

        /// <summary>Image tag</summary>
        [TagTypes.ElementType(ElementType.FIELD)]
        [TagTypes.TagType]
        [TagTypes.Flag(Flag.TERMINAL_ITEM | Flag.FIELD_ITEM)]
        [TagTypes.ItemType(typeof(ImageItemImpl))]
        IMAGE,

        /// <summary>Barcode tag</summary>
        [TagTypes.ElementType(ElementType.FIELD)]
        [TagTypes.TagType]
        [TagTypes.Flag(Flag.TERMINAL_ITEM | Flag.FIELD_ITEM)]
        [TagTypes.ItemType(typeof(BarcodeItemImpl))]
        BARCODE
    }
}
