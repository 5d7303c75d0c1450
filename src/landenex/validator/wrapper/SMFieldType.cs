namespace landenex.validator.wrapper {

    /// <summary>SM setting file field type</summary>
    public enum SMFieldType {

        /// <summary>Form</summary>
        [SMFieldTypes.Name("FORM")]
        [SMFieldTypes.NameRequired(false)]
        FORM,

        /// <summary>List start</summary>
        [SMFieldTypes.Name("LIST_START")]
        [SMFieldTypes.NameRequired(true)]
        LIST_START,

        /// <summary>Text</summary>
        [SMFieldTypes.Name("TEXT")]
        [SMFieldTypes.NameRequired(true)]
        TEXT,

        /// <summary>Number</summary>
        [SMFieldTypes.Name("NUMBER")]
        [SMFieldTypes.NameRequired(true)]
        NUMBER,

        /// <summary>Boolean</summary>
        [SMFieldTypes.Name("BOOLEAN")]
        [SMFieldTypes.NameRequired(true)]
        BOOLEAN,

        /// <summary>Date</summary>
        [SMFieldTypes.Name("DATE")]
        [SMFieldTypes.NameRequired(true)]
        DATE,

        /// <summary>Image</summary>
        [SMFieldTypes.Name("IMAGE")]
        [SMFieldTypes.NameRequired(true)]
        IMAGE,

        /// <summary>Barcode</summary>
        [SMFieldTypes.Name("BARCODE")]
        [SMFieldTypes.NameRequired(true)]
        BARCODE
    }
}
