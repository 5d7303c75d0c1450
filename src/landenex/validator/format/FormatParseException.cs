/*
 * Signals a syntax error in a format string, such as an unclosed quote or bracket.
 */
using System;

namespace landenex.validator.format
{
    /// <summary>
    /// 書式文字列の構文エラー。
    /// </summary>
    public class FormatParseException : Exception
    {
        public FormatParseException(string message)
            : base(message)
        {
        }
    }
}
