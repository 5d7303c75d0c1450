namespace landenex.validator.tag {

    /// <summary>Nex tag manager flags</summary>
    public static class Flag {

        /// <summary>Free container</summary>
        public const int FREE_CONTAIER = 1;

        /// <summary>Terminal item</summary>
        public const int TERMINAL_ITEM = 2;

        /// <summary>Field item</summary>
        public const int FIELD_ITEM = 4;

        /// <summary>Accept text node</summary>
        public const int ACCEPT_TEXT_NODE = 8;
    }
}
