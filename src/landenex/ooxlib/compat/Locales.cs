namespace landenex.ooxlib.compat
{
    public class Locales
    {
        /** An invariant locale, with empty language and country. */
        public static readonly Locale ROOT = new Locale("", "");

        /** English (United States). */
        public static readonly Locale US = new Locale("en", "US");

        /** Japanese (Japan). */
        public static readonly Locale JAPAN = new Locale("ja", "JP");

        /** Chinese with Simplified script (China). */
        public static readonly Locale SIMPLIFIED_CHINESE = new Locale("zh", "CN");

        /** Chinese with Traditional script (Taiwan). */
        public static readonly Locale TRADITIONAL_CHINESE = new Locale("zh", "TW");

        /** French (France). */
        public static readonly Locale FRANCE = new Locale("fr", "FR");

        /** Korean (Korea). */
        public static readonly Locale KOREA = new Locale("ko", "KR");
    }
}
