/*
 * Each member names a locale and carries a language code and a country code through NexLocales
 * attributes. Reading those attributes turns a member into its two codes.
 */
namespace landenex.validator.landenex {

    /// <summary>Landenex locales</summary>
    public enum NexLocale {
        /// <summary>
        /// As the first member, this has value 0, so it is the default of any unset NexLocale. Both
        /// attributes are given without codes.
        /// </summary>
        [NexLocales.LanguageAttribute]
        [NexLocales.CountryAttribute]
        DEPEND_ON_ENVIRONMENT,

        [NexLocales.LanguageAttribute("ja")]
        [NexLocales.CountryAttribute("JP")]
        ja_JP,

        [NexLocales.LanguageAttribute("zh")]
        [NexLocales.CountryAttribute("CN")]
        zh_CN,

        /// <summary>
        /// zh_TW shares language "zh" with zh_CN, so only the country code tells them apart.
        /// </summary>
        [NexLocales.LanguageAttribute("zh")]
        [NexLocales.CountryAttribute("TW")]
        zh_TW,

        [NexLocales.LanguageAttribute("en")]
        [NexLocales.CountryAttribute("US")]
        en_US,

        [NexLocales.LanguageAttribute("cs")]
        [NexLocales.CountryAttribute("CZ")]
        cs_CZ,

        [NexLocales.LanguageAttribute("fr")]
        [NexLocales.CountryAttribute("FR")]
        fr_FR,

        [NexLocales.LanguageAttribute("ko")]
        [NexLocales.CountryAttribute("KR")]
        ko_KR,

        [NexLocales.LanguageAttribute("th")]
        [NexLocales.CountryAttribute("TH")]
        th_TH,
    }
}
