namespace landenex.validator.seg {

    /// <summary>Landenex segment's data type</summary>
    public enum DataType {
        /// <summary>String</summary>
        STRING,

        /// <summary>Number</summary>
        NUMBER,

        /// <summary>Boolean</summary>
        BOOLEAN,

        /// <summary>Date</summary>
        DATE
    }
}
