/*
 * Converts between the SessionLanguage enum and locale strings through two lookup tables kept in
 * step by hand, exposed as extension methods on each side. Unknown input falls back to
 * DefaultLanguage or DefaultLocale, both English; these are public static fields, so changing them
 * changes every later fallback.
 */
using System.Collections.Generic;

namespace dalbelix.communication {
    public static class SessionLanguageHelper {

        public static SessionLanguage DefaultLanguage = SessionLanguage.English;
        public static string DefaultLocale = "en_US";

        public const string LOCALIZATION_LANGUAGE_ENGLISH = "en_US";
        public const string LOCALIZATION_LANGUAGE_RUSSIAN = "ru_RU";
        public const string LOCALIZATION_LANGUAGE_GERMAN = "de_DE";
        public const string LOCALIZATION_LANGUAGE_FRENCH = "fr_FR";
        public const string LOCALIZATION_LANGUAGE_SPANICH = "es_ES";
        public const string LOCALIZATION_LANGUAGE_PORTUGUESE = "pt_PT";
        public const string LOCALIZATION_LANGUAGE_PERSIAN = "fa_FA";

        /// <summary>
        /// This table and lcToLng must mirror each other; a language added to only one of them
        /// round-trips to the default. For example Persian maps to "fa_FA" and "fa_FA" maps back to
        /// Persian.
        /// </summary>
        private static Dictionary<SessionLanguage, string> lngToLc = new Dictionary<SessionLanguage, string>() {
            { SessionLanguage.Russian, LOCALIZATION_LANGUAGE_RUSSIAN },
            { SessionLanguage.English, LOCALIZATION_LANGUAGE_ENGLISH },
            { SessionLanguage.German, LOCALIZATION_LANGUAGE_GERMAN },
            { SessionLanguage.French, LOCALIZATION_LANGUAGE_FRENCH },
            { SessionLanguage.Portuguese, LOCALIZATION_LANGUAGE_PORTUGUESE },
            { SessionLanguage.Spanish, LOCALIZATION_LANGUAGE_SPANICH },
            { SessionLanguage.Persian, LOCALIZATION_LANGUAGE_PERSIAN },
        };

        private static Dictionary<string, SessionLanguage> lcToLng = new Dictionary<string, SessionLanguage>() {
            { LOCALIZATION_LANGUAGE_RUSSIAN, SessionLanguage.Russian },
            { LOCALIZATION_LANGUAGE_ENGLISH, SessionLanguage.English },
            { LOCALIZATION_LANGUAGE_GERMAN, SessionLanguage.German },
            { LOCALIZATION_LANGUAGE_FRENCH, SessionLanguage.French },
            { LOCALIZATION_LANGUAGE_PORTUGUESE, SessionLanguage.Portuguese },
            { LOCALIZATION_LANGUAGE_SPANICH, SessionLanguage.Spanish },
            { LOCALIZATION_LANGUAGE_PERSIAN, SessionLanguage.Persian },
        };

        /// <summary>
        /// A language missing from the table returns DefaultLocale as it stands at call time.
        /// </summary>
        public static string Locale(this SessionLanguage language) {
            return lngToLc.ContainsKey(language) ? lngToLc[language] : DefaultLocale;
        }

        /// <summary>
        /// Null or empty input returns DefaultLanguage before the lookup, since a Dictionary throws
        /// on a null key; the lookup compares strings exactly, so "en_us" also falls back to
        /// DefaultLanguage.
        /// </summary>
        public static SessionLanguage Language(this string locale) {
            if (string.IsNullOrEmpty(locale)) {
                return DefaultLanguage;
            }
            return lcToLng.ContainsKey(locale) ? lcToLng[locale] : DefaultLanguage;
        }
    }
}
