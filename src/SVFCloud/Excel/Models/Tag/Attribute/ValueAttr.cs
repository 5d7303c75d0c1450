/*
 * Validates the value attribute as a dotted field path, optionally followed by '?' and a field
 * option. The length, the path shape and the option are checked independently, so one value can
 * collect several messages.
 */
using SCRG.Properties;
using SVFCloud.Excel.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class ValueAttr
    {
        public const string Name = "value";
        public const int MAX_LENGTH = 255;
        /// <summary>
        /// Matches one to five segments of ASCII letters, digits or underscores joined by single
        /// dots. For example, "a.b" passes, while "a..b", "a-b" or six segments fail.
        /// </summary>
        private static readonly Regex PATTERN = new Regex(@"^([A-Za-z0-9_]+\.){0,4}([A-Za-z0-9_]+){1}$");

        public static XAttribute CreateAttribute(string value)
        {
            return new XAttribute(Name, value);
        }

        public static List<string> DoValidation(XElement element)
        {
            List<string> messages = new List<string>();
            // A true IsMissing result gives a message only when Settings.Default.UseSalesforce()
            // returns true.
            if (ValidationUtil.IsMissing(element, Name))
            {
                if (Settings.Default.UseSalesforce())
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_REQUIRED, element.Name.LocalName, Name));
                }
            }
            else
            {
                string value = element.Attribute(Name).Value;
                // A value longer than 255 characters gets the limit message but is still checked
                // against the pattern.
                if (MAX_LENGTH < value.Length)
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_CHARACTER_LIMIT, element.Name.LocalName, Name, MAX_LENGTH));
                }
                bool hasFieldOption = value.Contains('?');
                // Only the text before the first '?' is matched, so "Account.Name?x&y" tests
                // "Account.Name".
                string pattern = hasFieldOption ? value.Split('?')[0] : value;
                if (!PATTERN.Match(pattern).Success)
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_ILLEGAL_VALUE, element.Name.LocalName, Name));
                }
                if (hasFieldOption)
                {
                    string option = value.Split('?')[1];
                    // From "Account.Name?x&y" this takes the option "x&y" and the field "x". When
                    // there are more '?' characters, only the text between the first and second
                    // one is used.
                    string field = option.Contains('&') ? option.Split('&')[0] : option;
                    messages.AddRange(FieldOptionType.DoValidation(field));
                }
            }
            return messages;
        }

    }
}
