namespace landenex.validator.tag {

    /// <summary>Nex tags element type</summary>
    public enum ElementType {

        /// <summary>Form element</summary>
        [ElementTypes.ElementName("Form")]
        FORM,

        /// <summary>List element</summary>
        [ElementTypes.ElementName("List")]
        LIST,

        /// <summary>Record element</summary>
        [ElementTypes.ElementName("Record")]
        RECORD,

        /// <summary>Field element</summary>
        [ElementTypes.ElementName("Field")]
        FIELD
    }
}
