/*
 * Maps NexLocale enum members to Locale objects using the Language and Country attributes on each
 * member, and picks the NexLocale to use for a given UI locale.
 */
using landenex.ooxlib.compat;
using System;

namespace landenex.validator.landenex
{
    internal static class NexLocaleExtension
    {
        /// <summary>
        /// DEPEND_ON_ENVIRONMENT is handled before the attribute lookup and maps to Locales.ROOT;
        /// every other member builds a Locale from its two attribute values.
        /// </summary>
        public static Locale toLocale(this NexLocale value)
        {
            if (value == NexLocale.DEPEND_ON_ENVIRONMENT)
            {
                return Locales.ROOT;
            }
            return new Locale(value.getLanguage(), value.getCountry());
        }

        public static string getLanguage(this NexLocale value)
        {
            return EnumAttributeHelper.GetAttribute<NexLocale, NexLocales.LanguageAttribute>(value).Value;
        }

        public static string getCountry(this NexLocale value)
        {
            return EnumAttributeHelper.GetAttribute<NexLocale, NexLocales.CountryAttribute>(value).Value;
        }
    }

    public class NexLocales
    {
        public class LanguageAttribute : System.Attribute, EnumAttribute<string>
        {
            public String Value { get; private set; }

            public LanguageAttribute(String value)
            {
                Value = value;
            }

            public LanguageAttribute()
            {
            }
        }

        public class CountryAttribute : System.Attribute, EnumAttribute<string>
        {
            public String Value { get; private set; }
            public CountryAttribute(String value)
            {
                Value = value;
            }

            public CountryAttribute()
            {
            }
        }

        /// <summary>
        /// Falls back in three steps: an exact Locale match first, then the first member in enum
        /// order whose language matches, and otherwise en_US. A null locale, no match, or a match
        /// on DEPEND_ON_ENVIRONMENT all give en_US.
        /// </summary>
        public static NexLocale fromLocaleForUI(Locale locale)
        {
            if (locale == null)
            {
                return NexLocale.en_US;
            }
            NexLocale? nl = null;
            foreach (NexLocale l in Enum.GetValues(typeof(NexLocale)))
            {
                if (l.toLocale().Equals(locale))
                {
                    nl = l;
                    break;
                }
            }
            if (nl == null)
            {
                foreach (NexLocale l in Enum.GetValues(typeof(NexLocale)))
                {
                    if (l.toLocale().getLanguage().Equals(locale.getLanguage()))
                    {
                        nl = l;
                        break;
                    }
                }
            }
            return nl == NexLocale.DEPEND_ON_ENVIRONMENT || nl == null ? NexLocale.en_US : (NexLocale) nl;
        }
    }
}
