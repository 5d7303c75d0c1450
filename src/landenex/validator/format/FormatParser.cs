using System.Collections.Generic;

namespace landenex.validator.format
{
    /// <summary>
    /// Excel 形式の書式文字列を解析する。
    /// A format has up to several sections separated by ';'. Inside a section, "..." is quoted
    /// text, \x is one escaped character and [...] is a bracketed token; everything else is read
    /// one character at a time.
    /// </summary>
    public sealed class FormatParser
    {
        public FormatParser()
        {
        }

        /// <summary>
        /// 書式文字列をセクションに分割する。
        /// With <c>quoted</c> true, a ';' inside "...", [...] or after '\' does not split, and an
        /// unclosed quote or bracket throws; with false, every ';' splits.
        /// </summary>
        public string[] split(string format, bool quoted)
        {
            if (!quoted)
            {
                return format.Split(';');
            }
            List<string> sections = new List<string>();
            int start = 0;
            int pos = 0;
            while (pos < format.Length)
            {
                char ch = format[pos];
                if (ch == ';')
                {
                    sections.Add(format.Substring(start, pos - start));
                    start = ++pos;
                }
                else
                {
                    pos = skipToken(format, pos);
                }
            }
            sections.Add(format.Substring(start));
            return sections.ToArray();
        }

        /// <summary>
        /// 1セクションの書式文字列をトークンに分割する。
        /// </summary>
        public FormatToken[] parse(string section)
        {
            List<FormatToken> tokens = new List<FormatToken>();
            int pos = 0;
            while (pos < section.Length)
            {
                int end = skipToken(section, pos);
                string text = section.Substring(pos, end - pos);
                FormatToken.Type type;
                switch (section[pos])
                {
                    case '[': type = FormatToken.Type.BRACKET; break;
                    case '"': type = FormatToken.Type.QUOTED; break;
                    case '\\': type = FormatToken.Type.ESCAPED; break;
                    default: type = FormatToken.Type.CHARACTER; break;
                }
                tokens.Add(new FormatToken(type, text));
                pos = end;
            }
            return tokens.ToArray();
        }

        /// <summary>
        /// Returns the position just after the token that starts at <c>pos</c>.
        /// </summary>
        private static int skipToken(string s, int pos)
        {
            char ch = s[pos];
            if (ch == '"' || ch == '[')
            {
                int close = s.IndexOf(ch == '"' ? '"' : ']', pos + 1);
                if (close < 0)
                {
                    throw new FormatParseException(string.Format("Unclosed {0} at {1}: {2}", ch, pos, s));
                }
                return close + 1;
            }
            if (ch == '\\')
            {
                if (pos + 1 >= s.Length)
                {
                    throw new FormatParseException(string.Format("Nothing to escape at {0}: {1}", pos, s));
                }
                return pos + 2;
            }
            return pos + 1;
        }
    }
}
