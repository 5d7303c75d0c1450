namespace landenex.validator.tag {

    /// <summary>Field element type</summary>
    public enum FieldType {

        /// <summary>String field</summary>
        [FieldTypes.TextField(true)]
        [FieldTypes.OuterName("TEXT")]
        STRING,

        /// <summary>Number field</summary>
        [FieldTypes.TextField(false)]
        [FieldTypes.OuterName]
        NUMBER,

        /// <summary>Boolean field</summary>
        [FieldTypes.TextField(false)]
        [FieldTypes.OuterName]
        BOOLEAN,

        /// <summary>Date field</summary>
        [FieldTypes.TextField(false)]
        [FieldTypes.OuterName]
        DATE,

        /// <summary>Image field</summary>
        [FieldTypes.TextField(false)]
        [FieldTypes.OuterName]
        IMAGE,

        /// <summary>Barcode field</summary>
        [FieldTypes.TextField(false)]
        [FieldTypes.OuterName]
        BARCODE
    }

}
