/*
 * Value type for a language and an optional country, with field-wise equality and hashing and an
 * underscore-joined text form.
 */
using System;

namespace landenex.ooxlib.compat
{
    public class Locale
    {
        private String language;
        private String country;

        public Locale(String language, String country = null)
        {
            // Only both fields being null is rejected; empty strings, as in the root locale, are
            // accepted.
            if (language == null && country == null)
            {
                throw new ArgumentException();
            }
            this.language = language;
            this.country = country;
        }

        public String getLanguage()
        {
            return language;
        }

        public String getCountry()
        {
            return country;
        }

        public override int GetHashCode()
        {
            // Both fields feed the hash, so equal locales hash alike; with both fields null the
            // result is 31 * (31 * 1 + 0) + 0 = 961.
            int prime = 31;
            int result = 1;
            result = prime * result + (language == null ? 0 : language.GetHashCode());
            result = prime * result + (country == null ? 0 : country.GetHashCode());
            return result;
        }

        public override bool Equals(Object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            // Requires an exact type match, so an instance of a subclass never equals a plain
            // Locale.
            if (GetType() != obj.GetType())
            {
                return false;
            }
            Locale other = (Locale) obj;
            // The string operators compare by value here, and null equals only null.
            if (language != other.language)
            {
                return false;
            }
            if (country != other.country)
            {
                return false;
            }
            return true;
        }

        public override string ToString()
        {
            if (language == null && country == null)
            {
                return "";
            }

            if (String.IsNullOrEmpty(language) && String.IsNullOrEmpty(country))
            {
                return "";
            }

            // Examples: ("en", "US") gives "en_US", ("", "JP") gives "_JP", and ("en", null) gives
            // "en".
            if (String.IsNullOrEmpty(language))
            {
                return "_" + country;
            }

            if (String.IsNullOrEmpty(country))
            {
                return language;
            }

            return language + "_" + country;
        }
    }
}
