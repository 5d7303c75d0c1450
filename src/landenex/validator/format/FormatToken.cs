namespace landenex.validator.format
{
    /// <summary>
    /// 書式文字列のトークン。
    /// </summary>
    public sealed class FormatToken
    {
        public enum Type
        {
            /// <summary>[...] : colour, condition, locale or elapsed time, e.g. [Red], [&gt;100], [$-409], [h]</summary>
            BRACKET,
            /// <summary>"..." : literal text in double quotes</summary>
            QUOTED,
            /// <summary>\x : one literal character</summary>
            ESCAPED,
            /// <summary>any other character: placeholders such as 0 # , . y M d H m s, and plain symbols</summary>
            CHARACTER
        }

        private readonly Type type;
        private readonly string text;

        public FormatToken(Type type, string text)
        {
            this.type = type;
            this.text = text;
        }

        public Type getType()
        {
            return type;
        }

        /// <returns>トークンの文字列。括弧、引用符、エスケープ記号を含む。</returns>
        public string getText()
        {
            return text;
        }

        public override string ToString()
        {
            return type + ":" + text;
        }
    }
}
