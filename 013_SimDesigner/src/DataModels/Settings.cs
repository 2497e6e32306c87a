/*
 * Holds the application's user preferences, reads and writes them as XML with one shared
 * XmlSerializer, and keeps a static table of culture codes and display names for the language
 * picker. XmlSerializer builds each instance through the parameterless constructor and then calls
 * the public setters, so constructor defaults survive for any element missing from the file, and
 * the Language setter can grow the shared table as a file loads. Most properties are plain values,
 * but CapnometerUnit reads and writes the static CO2Helper.PresentationUnit, so that unit is
 * shared by every instance. A second group of methods mirrors the temperature, CO2 and ICP units
 * to and from values under a current-user registry key. Clone and CopyFrom copy preferences
 * between instances, and NewSettings builds a first-run instance from the thread's UI culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Xml.Serialization;
using Microsoft.Win32;
// ReSharper disable UnusedMember.Local


namespace SimDesigner.DataModels
{
    using System.Windows;
    using SimDesigner.ViewModels;

    /// <summary>
    /// Container class for settings
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// One serializer for the Settings type, built once per process and reused by FromXml and
        /// ToXml. Only public read/write members without XmlIgnore take part in the XML.
        /// </summary>
        private static XmlSerializer serializer = new XmlSerializer(typeof(Settings));
        /// <summary>
        /// Maps culture codes to picker display names and is shared by all instances. Display names
        /// are unique among the listed entries, so a name maps back to one code. Codes not listed
        /// here are added at run time by the Language setter, with the code itself as the display
        /// name.
        /// </summary>
        private static Dictionary<string, string> languages = new Dictionary<string, string>()
        {
        { "af", "Afrikaans (af)" },
        { "af-ZA", "Afrikaans (South Africa) (af-ZA)" },
        { "sq-AL", "Albanian (Albania) (sq-AL)" },
        { "sq", "Albanian (sq)" },
        { "gsw-FR", "Alsatian (France) (gsw-FR)" },
        { "gsw", "Alsatian (gsw)" },
        { "am", "Amharic (am)" },
        { "am-ET", "Amharic (Ethiopia) (am-ET)" },
        { "ar-DZ", "Arabic (Algeria) (ar-DZ)" },
        { "ar", "Arabic (ar)" },
        { "ar-BH", "Arabic (Bahrain) (ar-BH)" },
        { "ar-EG", "Arabic (Egypt) (ar-EG)" },
        { "ar-IQ", "Arabic (Iraq) (ar-IQ)" },
        { "ar-JO", "Arabic (Jordan) (ar-JO)" },
        { "ar-KW", "Arabic (Kuwait) (ar-KW)" },
        { "ar-LB", "Arabic (Lebanon) (ar-LB)" },
        { "ar-LY", "Arabic (Libya) (ar-LY)" },
        { "ar-MA", "Arabic (Morocco) (ar-MA)" },
        { "ar-OM", "Arabic (Oman) (ar-OM)" },
        { "ar-QA", "Arabic (Qatar) (ar-QA)" },
        { "ar-SA", "Arabic (Saudi Arabia) (ar-SA)" },
        { "ar-SY", "Arabic (Syria) (ar-SY)" },
        { "ar-TN", "Arabic (Tunisia) (ar-TN)" },
        { "ar-AE", "Arabic (U.A.E.) (ar-AE)" },
        { "ar-YE", "Arabic (Yemen) (ar-YE)" },
        { "hy-AM", "Armenian (Armenia) (hy-AM)" },
        { "hy", "Armenian (hy)" },
        { "as", "Assamese (as)" },
        { "as-IN", "Assamese (India) (as-IN)" },
        { "az", "Azeri (az)" },
        { "az-Cyrl", "Azeri (Cyrillic) (az-Cyrl)" },
        { "az-Cyrl-AZ", "Azeri (Cyrillic, Azerbaijan) (az-Cyrl-AZ)" },
        { "az-Latn", "Azeri (Latin) (az-Latn)" },
        { "az-Latn-AZ", "Azeri (Latin, Azerbaijan) (az-Latn-AZ)" },
        { "ba", "Bashkir (ba)" },
        { "ba-RU", "Bashkir (Russia) (ba-RU)" },
        { "eu-ES", "Basque (Basque) (eu-ES)" },
        { "eu", "Basque (eu)" },
        { "be", "Belarusian (be)" },
        { "be-BY", "Belarusian (Belarus) (be-BY)" },
        { "bn-BD", "Bengali (Bangladesh) (bn-BD)" },
        { "bn", "Bengali (bn)" },
        { "bn-IN", "Bengali (India) (bn-IN)" },
        { "bs", "Bosnian (bs)" },
        { "bs-Cyrl", "Bosnian (Cyrillic) (bs-Cyrl)" },
        { "bs-Cyrl-BA", "Bosnian (Cyrillic, Bosnia and Herzegovina) (bs-Cyrl-BA)" },
        { "bs-Latn", "Bosnian (Latin) (bs-Latn)" },
        { "bs-Latn-BA", "Bosnian (Latin, Bosnia and Herzegovina) (bs-Latn-BA)" },
        { "br", "Breton (br)" },
        { "br-FR", "Breton (France) (br-FR)" },
        { "bg", "Bulgarian (bg)" },
        { "bg-BG", "Bulgarian (Bulgaria) (bg-BG)" },
        { "ca", "Catalan (ca)" },
        { "ca-ES", "Catalan (Catalan) (ca-ES)" },
        { "zh-Hans", "Chinese (Simplified) (zh-Hans)" },
        { "zh-CHS", "Chinese (Simplified) Legacy (zh-CHS)" },
        { "zh-CN", "Chinese (Simplified, PRC) (zh-CN)" },
        { "zh-SG", "Chinese (Simplified, Singapore) (zh-SG)" },
        { "zh-Hant", "Chinese (Traditional) (zh-Hant)" },
        { "zh-CHT", "Chinese (Traditional) Legacy (zh-CHT)" },
        { "zh-HK", "Chinese (Traditional, Hong Kong S.A.R.) (zh-HK)" },
        { "zh-MO", "Chinese (Traditional, Macao S.A.R.) (zh-MO)" },
        { "zh-TW", "Chinese (Traditional, Taiwan) (zh-TW)" },
        { "zh", "Chinese (zh)" },
        { "co", "Corsican (co)" },
        { "co-FR", "Corsican (France) (co-FR)" },
        { "hr-HR", "Croatian (Croatia) (hr-HR)" },
        { "hr", "Croatian (hr)" },
        { "hr-BA", "Croatian (Latin, Bosnia and Herzegovina) (hr-BA)" },
        { "cs", "Czech (cs)" },
        { "cs-CZ", "Czech (Czech Republic) (cs-CZ)" },
        { "da", "Danish (da)" },
        { "da-DK", "Danish (Denmark) (da-DK)" },
        { "prs-AF", "Dari (Afghanistan) (prs-AF)" },
        { "prs", "Dari (prs)" },
        { "dv", "Divehi (dv)" },
        { "dv-MV", "Divehi (Maldives) (dv-MV)" },
        { "nl-BE", "Dutch (Belgium) (nl-BE)" },
        { "nl-NL", "Dutch (Netherlands) (nl-NL)" },
        { "nl", "Dutch (nl)" },
        { "en-AU", "English (Australia) (en-AU)" },
        { "en-BZ", "English (Belize) (en-BZ)" },
        { "en-CA", "English (Canada) (en-CA)" },
        { "en-029", "English (Caribbean) (en-029)" },
        { "en", "English (en)" },
        { "en-IN", "English (India) (en-IN)" },
        { "en-IE", "English (Ireland) (en-IE)" },
        { "en-JM", "English (Jamaica) (en-JM)" },
        { "en-MY", "English (Malaysia) (en-MY)" },
        { "en-NZ", "English (New Zealand) (en-NZ)" },
        { "en-PH", "English (Republic of the Philippines) (en-PH)" },
        { "en-SG", "English (Singapore) (en-SG)" },
        { "en-ZA", "English (South Africa) (en-ZA)" },
        { "en-TT", "English (Trinidad and Tobago) (en-TT)" },
        { "en-GB", "English (United Kingdom) (en-GB)" },
        { "en-US", "English (United States) (en-US)" },
        { "en-ZW", "English (Zimbabwe) (en-ZW)" },
        { "et-EE", "Estonian (Estonia) (et-EE)" },
        { "et", "Estonian (et)" },
        { "fo-FO", "Faroese (Faroe Islands) (fo-FO)" },
        { "fo", "Faroese (fo)" },
        { "fil", "Filipino (fil)" },
        { "fil-PH", "Filipino (Philippines) (fil-PH)" },
        { "fi", "Finnish (fi)" },
        { "fi-FI", "Finnish (Finland) (fi-FI)" },
        { "fr-BE", "French (Belgium) (fr-BE)" },
        { "fr-CA", "French (Canada) (fr-CA)" },
        { "fr", "French (fr)" },
        { "fr-FR", "French (France) (fr-FR)" },
        { "fr-LU", "French (Luxembourg) (fr-LU)" },
        { "fr-MC", "French (Monaco) (fr-MC)" },
        { "fr-CH", "French (Switzerland) (fr-CH)" },
        { "fy", "Frisian (fy)" },
        { "fy-NL", "Frisian (Netherlands) (fy-NL)" },
        { "gl-ES", "Galician (Galician) (gl-ES)" },
        { "gl", "Galician (gl)" },
        { "ka-GE", "Georgian (Georgia) (ka-GE)" },
        { "ka", "Georgian (ka)" },
        { "de-AT", "German (Austria) (de-AT)" },
        { "de", "German (de)" },
        { "de-DE", "German (Germany) (de-DE)" },
        { "de-LI", "German (Liechtenstein) (de-LI)" },
        { "de-LU", "German (Luxembourg) (de-LU)" },
        { "de-CH", "German (Switzerland) (de-CH)" },
        { "el", "Greek (el)" },
        { "el-GR", "Greek (Greece) (el-GR)" },
        { "kl-GL", "Greenlandic (Greenland) (kl-GL)" },
        { "kl", "Greenlandic (kl)" },
        { "gu", "Gujarati (gu)" },
        { "gu-IN", "Gujarati (India) (gu-IN)" },
        { "ha", "Hausa (ha)" },
        { "ha-Latn", "Hausa (Latin) (ha-Latn)" },
        { "ha-Latn-NG", "Hausa (Latin, Nigeria) (ha-Latn-NG)" },
        { "he", "Hebrew (he)" },
        { "he-IL", "Hebrew (Israel) (he-IL)" },
        { "hi", "Hindi (hi)" },
        { "hi-IN", "Hindi (India) (hi-IN)" },
        { "hu", "Hungarian (hu)" },
        { "hu-HU", "Hungarian (Hungary) (hu-HU)" },
        { "is-IS", "Icelandic (Iceland) (is-IS)" },
        { "is", "Icelandic (is)" },
        { "ig", "Igbo (ig)" },
        { "ig-NG", "Igbo (Nigeria) (ig-NG)" },
        { "id", "Indonesian (id)" },
        { "id-ID", "Indonesian (Indonesia) (id-ID)" },
        { "iu", "Inuktitut (iu)" },
        { "iu-Latn", "Inuktitut (Latin) (iu-Latn)" },
        { "iu-Latn-CA", "Inuktitut (Latin, Canada) (iu-Latn-CA)" },
        { "iu-Cans", "Inuktitut (Syllabics) (iu-Cans)" },
        { "iu-Cans-CA", "Inuktitut (Syllabics, Canada) (iu-Cans-CA)" },
        { "", "Invariant Language (Invariant Country) ()" },
        { "ga", "Irish (ga)" },
        { "ga-IE", "Irish (Ireland) (ga-IE)" },
        { "xh-ZA", "isiXhosa (South Africa) (xh-ZA)" },
        { "xh", "isiXhosa (xh)" },
        { "zu-ZA", "isiZulu (South Africa) (zu-ZA)" },
        { "zu", "isiZulu (zu)" },
        { "it", "Italian (it)" },
        { "it-IT", "Italian (Italy) (it-IT)" },
        { "it-CH", "Italian (Switzerland) (it-CH)" },
        { "ja", "Japanese (ja)" },
        { "ja-JP", "Japanese (Japan) (ja-JP)" },
        { "kn-IN", "Kannada (India) (kn-IN)" },
        { "kn", "Kannada (kn)" },
        { "kk-KZ", "Kazakh (Kazakhstan) (kk-KZ)" },
        { "kk", "Kazakh (kk)" },
        { "km-KH", "Khmer (Cambodia) (km-KH)" },
        { "km", "Khmer (km)" },
        { "qut-GT", "K'iche (Guatemala) (qut-GT)" },
        { "qut", "K'iche (qut)" },
        { "rw", "Kinyarwanda (rw)" },
        { "rw-RW", "Kinyarwanda (Rwanda) (rw-RW)" },
        { "sw-KE", "Kiswahili (Kenya) (sw-KE)" },
        { "sw", "Kiswahili (sw)" },
        { "kok-IN", "Konkani (India) (kok-IN)" },
        { "kok", "Konkani (kok)" },
        { "ko", "Korean (ko)" },
        { "ko-KR", "Korean (Korea) (ko-KR)" },
        { "ky", "Kyrgyz (ky)" },
        { "ky-KG", "Kyrgyz (Kyrgyzstan) (ky-KG)" },
        { "lo-LA", "Lao (Lao P.D.R.) (lo-LA)" },
        { "lo", "Lao (lo)" },
        { "lv-LV", "Latvian (Latvia) (lv-LV)" },
        { "lv", "Latvian (lv)" },
        { "lt-LT", "Lithuanian (Lithuania) (lt-LT)" },
        { "lt", "Lithuanian (lt)" },
        { "dsb", "Lower Sorbian (dsb)" },
        { "dsb-DE", "Lower Sorbian (Germany) (dsb-DE)" },
        { "lb", "Luxembourgish (lb)" },
        { "lb-LU", "Luxembourgish (Luxembourg) (lb-LU)" },
        { "mk-MK", "Macedonian (Former Yugoslav Republic of Macedonia) (mk-MK)" },
        { "mk", "Macedonian (FYROM) (mk)" },
        { "ms-BN", "Malay (Brunei Darussalam) (ms-BN)" },
        { "ms-MY", "Malay (Malaysia) (ms-MY)" },
        { "ms", "Malay (ms)" },
        { "ml-IN", "Malayalam (India) (ml-IN)" },
        { "ml", "Malayalam (ml)" },
        { "mt-MT", "Maltese (Malta) (mt-MT)" },
        { "mt", "Maltese (mt)" },
        { "mi", "Maori (mi)" },
        { "mi-NZ", "Maori (New Zealand) (mi-NZ)" },
        { "arn", "Mapudungun (arn)" },
        { "arn-CL", "Mapudungun (Chile) (arn-CL)" },
        { "mr-IN", "Marathi (India) (mr-IN)" },
        { "mr", "Marathi (mr)" },
        { "moh", "Mohawk (moh)" },
        { "moh-CA", "Mohawk (Mohawk) (moh-CA)" },
        { "mn-Cyrl", "Mongolian (Cyrillic) (mn-Cyrl)" },
        { "mn-MN", "Mongolian (Cyrillic, Mongolia) (mn-MN)" },
        { "mn", "Mongolian (mn)" },
        { "mn-Mong", "Mongolian (Traditional Mongolian) (mn-Mong)" },
        { "mn-Mong-CN", "Mongolian (Traditional Mongolian, PRC) (mn-Mong-CN)" },
        { "ne", "Nepali (ne)" },
        { "ne-NP", "Nepali (Nepal) (ne-NP)" },
        { "nb", "Norwegian (Bokmål) (nb)" },
        { "no", "Norwegian (no)" },
        { "nn", "Norwegian (Nynorsk) (nn)" },
        { "nb-NO", "Norwegian, Bokmål (Norway) (nb-NO)" },
        { "nn-NO", "Norwegian, Nynorsk (Norway) (nn-NO)" },
        { "oc-FR", "Occitan (France) (oc-FR)" },
        { "oc", "Occitan (oc)" },
        { "or-IN", "Oriya (India) (or-IN)" },
        { "or", "Oriya (or)" },
        { "ps-AF", "Pashto (Afghanistan) (ps-AF)" },
        { "ps", "Pashto (ps)" },
        { "fa", "Persian (fa)" },
        { "fa-IR", "Persian (fa-IR)" },
        { "pl", "Polish (pl)" },
        { "pl-PL", "Polish (Poland) (pl-PL)" },
        { "pt-BR", "Portuguese (Brazil) (pt-BR)" },
        { "pt-PT", "Portuguese (Portugal) (pt-PT)" },
        { "pt", "Portuguese (pt)" },
        { "pa-IN", "Punjabi (India) (pa-IN)" },
        { "pa", "Punjabi (pa)" },
        { "quz-BO", "Quechua (Bolivia) (quz-BO)" },
        { "quz-EC", "Quechua (Ecuador) (quz-EC)" },
        { "quz-PE", "Quechua (Peru) (quz-PE)" },
        { "quz", "Quechua (quz)" },
        { "ro", "Romanian (ro)" },
        { "ro-RO", "Romanian (Romania) (ro-RO)" },
        { "rm", "Romansh (rm)" },
        { "rm-CH", "Romansh (Switzerland) (rm-CH)" },
        { "ru", "Russian (ru)" },
        { "ru-RU", "Russian (Russia) (ru-RU)" },
        { "smn", "Sami (Inari) (smn)" },
        { "smj", "Sami (Lule) (smj)" },
        { "se", "Sami (Northern) (se)" },
        { "sms", "Sami (Skolt) (sms)" },
        { "sma", "Sami (Southern) (sma)" },
        { "smn-FI", "Sami, Inari (Finland) (smn-FI)" },
        { "smj-NO", "Sami, Lule (Norway) (smj-NO)" },
        { "smj-SE", "Sami, Lule (Sweden) (smj-SE)" },
        { "se-FI", "Sami, Northern (Finland) (se-FI)" },
        { "se-NO", "Sami, Northern (Norway) (se-NO)" },
        { "se-SE", "Sami, Northern (Sweden) (se-SE)" },
        { "sms-FI", "Sami, Skolt (Finland) (sms-FI)" },
        { "sma-NO", "Sami, Southern (Norway) (sma-NO)" },
        { "sma-SE", "Sami, Southern (Sweden) (sma-SE)" },
        { "sa-IN", "Sanskrit (India) (sa-IN)" },
        { "sa", "Sanskrit (sa)" },
        { "gd", "Scottish Gaelic (gd)" },
        { "gd-GB", "Scottish Gaelic (United Kingdom) (gd-GB)" },
        { "sr-Cyrl", "Serbian (Cyrillic) (sr-Cyrl)" },
        { "sr-Cyrl-BA", "Serbian (Cyrillic, Bosnia and Herzegovina) (sr-Cyrl-BA)" },
        { "sr-Cyrl-ME", "Serbian (Cyrillic, Montenegro) (sr-Cyrl-ME)" },
        { "sr-Cyrl-CS", "Serbian (Cyrillic, Serbia and Montenegro (Former)) (sr-Cyrl-CS)" },
        { "sr-Cyrl-RS", "Serbian (Cyrillic, Serbia) (sr-Cyrl-RS)" },
        { "sr-Latn", "Serbian (Latin) (sr-Latn)" },
        { "sr-Latn-BA", "Serbian (Latin, Bosnia and Herzegovina) (sr-Latn-BA)" },
        { "sr-Latn-ME", "Serbian (Latin, Montenegro) (sr-Latn-ME)" },
        { "sr-Latn-CS", "Serbian (Latin, Serbia and Montenegro (Former)) (sr-Latn-CS)" },
        { "sr-Latn-RS", "Serbian (Latin, Serbia) (sr-Latn-RS)" },
        { "sr", "Serbian (sr)" },
        { "nso", "Sesotho sa Leboa (nso)" },
        { "nso-ZA", "Sesotho sa Leboa (South Africa) (nso-ZA)" },
        { "tn-ZA", "Setswana (South Africa) (tn-ZA)" },
        { "tn", "Setswana (tn)" },
        { "si", "Sinhala (si)" },
        { "si-LK", "Sinhala (Sri Lanka) (si-LK)" },
        { "sk", "Slovak (sk)" },
        { "sk-SK", "Slovak (Slovakia) (sk-SK)" },
        { "sl", "Slovenian (sl)" },
        { "sl-SI", "Slovenian (Slovenia) (sl-SI)" },
        { "es-AR", "Spanish (Argentina) (es-AR)" },
        { "es-VE", "Spanish (Bolivarian Republic of Venezuela) (es-VE)" },
        { "es-BO", "Spanish (Bolivia) (es-BO)" },
        { "es-CL", "Spanish (Chile) (es-CL)" },
        { "es-CO", "Spanish (Colombia) (es-CO)" },
        { "es-CR", "Spanish (Costa Rica) (es-CR)" },
        { "es-DO", "Spanish (Dominican Republic) (es-DO)" },
        { "es-EC", "Spanish (Ecuador) (es-EC)" },
        { "es-SV", "Spanish (El Salvador) (es-SV)" },
        { "es", "Spanish (es)" },
        { "es-GT", "Spanish (Guatemala) (es-GT)" },
        { "es-HN", "Spanish (Honduras) (es-HN)" },
        { "es-MX", "Spanish (Mexico) (es-MX)" },
        { "es-NI", "Spanish (Nicaragua) (es-NI)" },
        { "es-PA", "Spanish (Panama) (es-PA)" },
        { "es-PY", "Spanish (Paraguay) (es-PY)" },
        { "es-PE", "Spanish (Peru) (es-PE)" },
        { "es-PR", "Spanish (Puerto Rico) (es-PR)" },
        { "es-ES", "Spanish (Spain) (es-ES)" },
        { "es-US", "Spanish (United States) (es-US)" },
        { "es-UY", "Spanish (Uruguay) (es-UY)" },
        { "sv-FI", "Swedish (Finland) (sv-FI)" },
        { "sv", "Swedish (sv)" },
        { "sv-SE", "Swedish (Sweden) (sv-SE)" },
        { "syr", "Syriac (syr)" },
        { "syr-SY", "Syriac (Syria) (syr-SY)" },
        { "tg-Cyrl", "Tajik (Cyrillic) (tg-Cyrl)" },
        { "tg-Cyrl-TJ", "Tajik (Cyrillic, Tajikistan) (tg-Cyrl-TJ)" },
        { "tg", "Tajik (tg)" },
        { "tzm-Latn", "Tamazight (Latin) (tzm-Latn)" },
        { "tzm-Latn-DZ", "Tamazight (Latin, Algeria) (tzm-Latn-DZ)" },
        { "tzm", "Tamazight (tzm)" },
        { "ta-IN", "Tamil (India) (ta-IN)" },
        { "ta", "Tamil (ta)" },
        { "tt-RU", "Tatar (Russia) (tt-RU)" },
        { "tt", "Tatar (tt)" },
        { "te-IN", "Telugu (India) (te-IN)" },
        { "te", "Telugu (te)" },
        { "th", "Thai (th)" },
        { "th-TH", "Thai (Thailand) (th-TH)" },
        { "bo", "Tibetan (bo)" },
        { "bo-CN", "Tibetan (PRC) (bo-CN)" },
        { "tr", "Turkish (tr)" },
        { "tr-TR", "Turkish (Turkey) (tr-TR)" },
        { "tk", "Turkmen (tk)" },
        { "tk-TM", "Turkmen (Turkmenistan) (tk-TM)" },
        { "uk", "Ukrainian (uk)" },
        { "uk-UA", "Ukrainian (Ukraine) (uk-UA)" },
        { "hsb-DE", "Upper Sorbian (Germany) (hsb-DE)" },
        { "hsb", "Upper Sorbian (hsb)" },
        { "ur-PK", "Urdu (Islamic Republic of Pakistan) (ur-PK)" },
        { "ur", "Urdu (ur)" },
        { "ug-CN", "Uyghur (PRC) (ug-CN)" },
        { "ug", "Uyghur (ug)" },
        { "uz-Cyrl", "Uzbek (Cyrillic) (uz-Cyrl)" },
        { "uz-Cyrl-UZ", "Uzbek (Cyrillic, Uzbekistan) (uz-Cyrl-UZ)" },
        { "uz-Latn", "Uzbek (Latin) (uz-Latn)" },
        { "uz-Latn-UZ", "Uzbek (Latin, Uzbekistan) (uz-Latn-UZ)" },
        { "uz", "Uzbek (uz)" },
        { "vi", "Vietnamese (vi)" },
        { "vi-VN", "Vietnamese (Vietnam) (vi-VN)" },
        { "cy", "Welsh (cy)" },
        { "cy-GB", "Welsh (United Kingdom) (cy-GB)" },
        { "wo-SN", "Wolof (Senegal) (wo-SN)" },
        { "wo", "Wolof (wo)" },
        { "sah-RU", "Yakut (Russia) (sah-RU)" },
        { "sah", "Yakut (sah)" },
        { "ii", "Yi (ii)" },
        { "ii-CN", "Yi (PRC) (ii-CN)" },
        { "yo-NG", "Yoruba (Nigeria) (yo-NG)" },
        { "yo", "Yoruba (yo)" },
    };

        /// <summary>
        /// Culture code behind the Language property. It stays null until a setter, CopyFrom or
        /// deserialization assigns it.
        /// </summary>
        private string language;
        /// <summary>
        /// Location manager shared by every instance. FileLocations creates it on first read and
        /// never rebuilds it.
        /// </summary>
        private static UnifiedTools.FileLocationManager fileLocationManager = null;
        /// <summary>
        /// Backing value for TemperatureUnit. It starts at the enum's zero value unless the XML,
        /// CopyFrom or GetRegistrySettings assigns it.
        /// </summary>
        private TemperatureUnitEnum temperatureUnit;

        /// <summary>
        /// Deserializes a Settings object from the stream. Constructor defaults apply to any
        /// element the XML lacks. Setters run for each element present, so a Language code missing
        /// from the table is added to it here.
        /// </summary>
        public static Settings FromXml ( Stream xml )
        {
            Settings result;
            // Disposing the StreamReader also closes the caller's stream, so the stream cannot be
            // reused after this call.
            using ( StreamReader sr = new StreamReader( xml ) )
            {
                // The serializer throws InvalidOperationException on malformed or mismatched XML.
                // The exception is not caught here and reaches the caller.
                result = ( Settings )serializer.Deserialize( sr );
            }

            return result;
        }

        /// <summary>
        /// These three preferences default to true or AllEvents. Every other member keeps its
        /// type's default (false, 0 or the enum's zero value) until it is set.
        /// </summary>
        public Settings()
        {
            EventAutoComplete = EventAutoCompleteEnum.AllEvents;
            ShowAllAutomaticResponses = true;
            UserWantToPrintVitalsInBW = true;
        }

        /// <summary>
        /// Writes the serializable members to the stream without closing it. Properties marked
        /// XmlIgnore are left out, and so is the get-only ShowVitalsInBW.
        /// </summary>
        public static void ToXml(Settings settings, Stream xml)
        {
            serializer.Serialize(xml, settings);
        }


        /// <summary>
        /// Starts from a fresh instance, so constructor defaults are in place first, and then
        /// CopyFrom overwrites the preferences it copies. The window size and maximized state are
        /// not among them and keep their defaults in the clone.
        /// </summary>
        public Settings Clone()
        {
            
            Settings s = new Settings();
            s.CopyFrom( this );
            return s;
        }

        /// <summary>
        /// Copies the user-editable preferences from other onto this instance; other must not be
        /// null. The last main window width, height and maximized flag are not copied and stay as
        /// they were on this instance.
        /// </summary>
        public void CopyFrom(Settings other)
        {
            this.EventAutoComplete = other.EventAutoComplete;
            // This goes through the Language setter, so a code unknown to the table is registered
            // there during the copy.
            this.Language = other.Language;
            this.EnablePCSimulators = other.EnablePCSimulators;
            this.EventRegistrationBehavior = other.EventRegistrationBehavior;
            this.UseMultipleWindows = other.UseMultipleWindows;
	        this.ShowAllAutomaticResponses = other.ShowAllAutomaticResponses;
            this.UserWantToPrintVitalsInBW = other.UserWantToPrintVitalsInBW;
            // Both sides of this assignment are the same static CO2Helper.PresentationUnit, so the
            // line changes nothing global. The unit is already shared between the two instances.
            this.CapnometerUnit = other.CapnometerUnit;
            this.TemperatureUnit = other.TemperatureUnit;
            this.ICPUnit = other.ICPUnit;
            this.ApplyEventChangeToScenario = other.ApplyEventChangeToScenario;
            this.ApplyEventChangeToLibrary = other.ApplyEventChangeToLibrary;

        }

        /// <summary>
        /// Hands out the lazily created, process-wide location manager. It is built from the
        /// language of Globals.SettingsManager.Settings, not from this instance's Language. A later
        /// language change does not reach an already created manager.
        /// </summary>
        [XmlIgnore]
        public UnifiedTools.FileLocationManager FileLocations
        {
            
            get
            {
                // The first read on any instance creates the manager. Every later read, from any
                // instance, returns that same object.
                if ( fileLocationManager == null )
                { 
                    // The nested conditionals pass null as the language when either the settings
                    // manager or its Settings is still null, for example while settings are being
                    // loaded. In that case nothing is dereferenced.
                    fileLocationManager = new UnifiedTools.FileLocationManager(true, Storage.GetFolderPath("", RootFolder.System), 
                        Globals.SettingsManager == null ? null  
                        : Globals.SettingsManager.Settings == null ? null 
                        : Globals.SettingsManager.Settings.Language); 
                }
                return fileLocationManager;
            }
            
        }
        
        /// <summary>
        /// Builds a new array of all display names on each read, so callers may change it freely.
        /// Its order follows the table's enumeration, and it includes any codes added at run time.
        /// </summary>
        [XmlIgnore]
        public string[] LanguageDisplayNames
        {
            get
            {
                // The value collection is a live view of the static table, so it is copied into a
                // fresh array before being returned.
                Dictionary<string,string>.ValueCollection values = languages.Values;
                string[] result = new string[values.Count];
                values.CopyTo(result,0);
                return result;
            }
        }

        /// <summary>
        /// Culture code of the chosen language. Assigning a code the table lacks adds an entry
        /// whose display name is the code itself; for example, "xx" maps to "xx". After that,
        /// LanguageDisplayName can resolve it and the picker lists it.
        /// </summary>
        public string Language
        {
            get
            {
                return language;
            }

            set
            {
                language = value;
                // A null value is stored without touching the table. Lookups that use Language as
                // a key then fail until a non-null code is set.
                if ( value != null && !languages.ContainsKey( value ) )
                {
                    languages.Add( value, value );
                }
            }
        }

        public bool UserWantToPrintVitalsInBW
        {
            get; set;
        }

        /// <summary>
        /// Derived and get-only, so it is never serialized. It is true only while the user
        /// preference is on and Globals.IsPrinting reports a print in progress. For example,
        /// preference true and not printing gives false.
        /// </summary>
        public bool ShowVitalsInBW
        {
            get
            {
                return UserWantToPrintVitalsInBW && Globals.IsPrinting;
            }
        }

       

        /// <summary>
        /// WPF language object built from SimDesigner.Localization.DisplayLanguage. It depends on
        /// that value, not on this instance's Language, and is computed fresh on each read.
        /// </summary>
        [XmlIgnore]
        public XmlLanguage DisplayLanguage
        {
            get
            {
                
                return XmlLanguage.GetLanguage(SimDesigner.Localization.DisplayLanguage);
            }
        }

        /// <summary>
        /// Handle access to language - make sure to always have the language
        /// that is currently being user available to select in the next/future
        /// invocations of the settings dialog. 
        /// </summary>
        [XmlIgnore]
        public string LanguageDisplayName
        {
            // The Language setter keeps every non-null code in the table, so this indexer finds
            // it. A null Language makes the lookup throw ArgumentNullException.
            get
            {
                // Uses the static table, so a name shown here for a run-time code is the code
                // string itself.
                return languages[this.Language];
            }

            set
            {
                // Linear search from display name back to code, taking the first match. If no
                // entry has this name, Language keeps its previous value.
                foreach ( KeyValuePair<string,string> kvp in languages )
                {
                    if ( kvp.Value == value )
                    {
                        Language = kvp.Key;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the display name for a code in the shared table. It throws KeyNotFoundException
        /// for a code that was never listed or set.
        /// </summary>
        public string getDisplayNameForLanguage(string language)
        {
            return languages[language];
        }

        /// <summary>
        /// Reverse of getDisplayNameForLanguage, found by scanning every entry in the table in
        /// turn. Unlike the LanguageDisplayName setter, it does not change Language.
        /// </summary>
        public string getLanguageFromDisplayName(string language)
        {
            foreach ( KeyValuePair<string, string> kvp in languages )
            {
                if ( kvp.Value == language )
                {
                    return kvp.Key;
                }
            }

            // No entry has this display name, so an empty string is returned instead of throwing.
            return "";
        }

        public ShowEventOccurrencesEnum EventRegistrationBehavior { get; set; }

        public EventAutoCompleteEnum EventAutoComplete { get; set; }

        public bool EnablePCSimulators { get; set; }

        /// <summary>
        /// Decides if SimDesigner, but default, will use multiple windows for 
        /// child windows (Window) or will show them in the same window (WindowPane)
        /// </summary>
        public bool UseMultipleWindows { get; set; }

        public bool ShowAllAutomaticResponses { get; set; }

        /// <summary>
        /// Stored in the static CO2Helper.PresentationUnit, not in this instance. Setting it on any
        /// Settings object, including during deserialization, Clone or GetRegistrySettings, changes
        /// the CO2 presentation unit for the whole application.
        /// </summary>
        public CO2Unit CapnometerUnit
        {
            get
            {
                // Casts the helper's unit back to CO2Unit; the setter casts the other way.
                return ( CO2Unit ) CO2Helper.PresentationUnit;
            }

            set
            {
                CO2Helper.PresentationUnit = ( CO2Unit ) value;
            }
        }
        

        /// <summary>
        /// Unit used for the registry "true"/"false" temperature flag. Only Fahrenheit writes
        /// "true"; every other value writes "false".
        /// </summary>
        public TemperatureUnitEnum TemperatureUnit
        {
            get
            {
                return this.temperatureUnit;
            }

            set
            {
                this.temperatureUnit = value;
            }
        }

        
        /// <summary>
        /// Backing value for ICPUnit. Only cmH2O is written to the registry as "cmH2O"; every other
        /// value is written as "mmHg".
        /// </summary>
        private ICPUnitEnum icpUnit;
        public ICPUnitEnum ICPUnit
        {
            get
            {
                return this.icpUnit;
            }

            set
            {
                this.icpUnit = value;
            }
        }


        public bool ApplyEventChangeToScenario { get; set; }

        public bool ApplyEventChangeToLibrary { get; set; }

        /// <summary>
        /// Main window geometry, saved to and loaded from XML. CopyFrom does not copy these three
        /// values.
        /// </summary>
        public double LastMainWindowWidth { get; set; }
        public double LastMainWindowHeight { get; set; }
        public bool LastMainWindowMaximized { get; set; }

        /*
         SimMan TL client GUI uses registry settings for temperature and capnometer unit
         */



        public void UpdateSimManConfigRegistry()
        {
            // HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup
            string keyPath = @"HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup\";

            // TempInFahrenheit must be lower cased 'true' or 'false'
            string tempKeyPath = @"TempInFahrenheit";
            string capKeyPath = @"CO2Unit";
            string icpKeyPath = @"ICPUnit";

            // The registry flag is the lower-case text "true" only for Fahrenheit, and "false" for
            // any other unit.
            string temp = TemperatureUnit == TemperatureUnitEnum.Fahrenheit ? "true" : "false";
            WriteRegistryKey(keyPath + tempKeyPath, temp);

            // Any CO2 unit other than Percent or kPa, mmHg included, is written as "mmHg". Percent
            // is written as the "%" symbol, which GetRegistrySettings reads back as Percent.
            string cap = "mmHg";

            if (CapnometerUnit == CO2Unit.Percent)
            {
                cap = "%";
            }
            else if (CapnometerUnit == CO2Unit.kPa)
            {
                cap = "kPa";
            }

            WriteRegistryKey(keyPath + capKeyPath, cap);

            // Same pattern for ICP: only cmH2O gets its own string, and everything else falls back
            // to "mmHg".
            string icp = "mmHg";
            if (ICPUnit == ICPUnitEnum.cmH2O)
                icp = "cmH2O";
            WriteRegistryKey(keyPath + icpKeyPath, icp);
        }

        /// <summary>
        /// Reads with an empty default, so both a missing key and a missing value give an empty
        /// result and return false. A stored empty string also counts as absent.
        /// </summary>
        public bool FahrenheitKeyExistInRegistry()
        {
            // HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup
            string keyPath = @"HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup\";

            // TempInFahrenheit must be lower cased 'true' or 'false'
            string tempKeyPath = @"TempInFahrenheit";

            // Any non-empty stored text counts as present, even text that getFahrenheitInRegistry
            // would read as Fahrenheit.
            if (ReadRegistryKey(keyPath + tempKeyPath, "") != "")
                return true;

            return false;
        }


        /// <summary>
        /// Returns false only when the stored text is exactly "false" or the value is missing. Any
        /// other text, such as "False" or "yes", returns true.
        /// </summary>
        public bool getFahrenheitInRegistry()
        {
            // HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup
            string keyPath = @"HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup\";

            // TempInFahrenheit must be lower cased 'true' or 'false'
            string tempKeyPath = @"TempInFahrenheit";

            // The comparison is case-sensitive, which is why the writer stores the lower-case
            // form.
            if (ReadRegistryKey(keyPath + tempKeyPath, "false") == "false")
                return false;

            return true;
        }


        /// <summary>
        /// Same presence test as for the temperature flag, applied to the CO2 unit value.
        /// </summary>
        public bool CapnometerUnitKeyExistInRegistry()
        {
            // HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup
            string keyPath = @"HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup\";

            string capKeyPath = @"CO2Unit";
            // A missing key or value reads back as the empty default, so only a stored non-empty
            // string returns true.
            if (ReadRegistryKey(keyPath + capKeyPath, "") != "")
                return true;

            return false;
        }

        /// <summary>
        /// Returns the raw stored text, or "mmHg" when the key or value is missing. Callers map the
        /// text to a unit themselves.
        /// </summary>
        public string getCapnometerUnitInRegistry()
        {
            // HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup
            string keyPath = @"HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup\";

            string capKeyPath = @"CO2Unit";

            // The text is not checked here. Strings other than "mmHg", "kPa" and "%" are returned
            // unchanged.
            return ReadRegistryKey(keyPath + capKeyPath, "mmHg");
        }

        /// <summary>
        /// Presence test for the ICP unit value, with the same empty-default rule as the other two
        /// checks.
        /// </summary>
        public bool ICPUnitKeyExistInRegistry()
        {
            // HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup
            string keyPath = @"HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup\";

            string icpKeyPath = @"ICPUnit";
            if (ReadRegistryKey(keyPath + icpKeyPath, "") != "")
                return true;

            return false;
        }

        /// <summary>
        /// Returns the stored ICP text, or "mmHg" when the key or value is missing.
        /// </summary>
        public string getICPUnitInRegistry()
        {
            // HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup
            string keyPath = @"HKEY_CURRENT_USER\Software\Zalrevel Medical\SimMan\GUI\setup\";

            string icpKeyPath = @"ICPUnit";

            return ReadRegistryKey(keyPath + icpKeyPath, "mmHg");
        }

        /// <summary>
        /// Pulls the three units from the registry into this instance. Each unit changes only when
        /// its value exists, and an unrecognized stored string leaves the current unit as it was.
        /// Setting CapnometerUnit here also changes the global CO2 presentation unit.
        /// </summary>
        public void GetRegistrySettings()
        {
            // Note: used only once in pass from original settings to new SimManager settings
            if(FahrenheitKeyExistInRegistry())
            {
                // Any stored text except exactly "false" selects Fahrenheit; for example, "TRUE"
                // gives Fahrenheit.
                if(getFahrenheitInRegistry())
                {
                    TemperatureUnit = TemperatureUnitEnum.Fahrenheit;
                }
                else
                {
                    TemperatureUnit = TemperatureUnitEnum.Celsius;
                }
            }

            // Note: used only once in pass from original settings to new SimManager settings
            if (CapnometerUnitKeyExistInRegistry())
            {
                // Exact, case-sensitive matches only: "kpa" or "percent" match nothing and leave
                // the unit unchanged.
                string capUnit = getCapnometerUnitInRegistry();
                if (capUnit == "mmHg")
                {
                    CapnometerUnit = CO2Unit.mmHg;
                }
                else if (capUnit == "kPa")
                {
                    CapnometerUnit = CO2Unit.kPa;
                }
                else if (capUnit == "%")
                {
                    CapnometerUnit = CO2Unit.Percent;
                }
            }

            // Note: used only once in pass from original settings to new SimManager settings
            if (ICPUnitKeyExistInRegistry())
            {
                // The local shadows the icpUnit field, so the assignments below go through the
                // ICPUnit property. At most one of the two checks can match.
                string icpUnit = getICPUnitInRegistry();
                if (icpUnit == "mmHg")
                {
                    this.ICPUnit = ICPUnitEnum.mmHg;
                }

                // A stored value other than "mmHg" or "cmH2O" leaves ICPUnit as it was.
                if (icpUnit == "cmH2O")
                {
                    this.ICPUnit = ICPUnitEnum.cmH2O;
                }
            }
        }


        /// <summary>
        /// Takes a full registry path whose last segment is the value name, and writes a string
        /// value.
        /// </summary>
        public void WriteRegistryKey(string key, string value)
        {
            // Path splitting turns "...\setup\CO2Unit" into key "...\setup" and value name
            // "CO2Unit". Registry.SetValue creates the key if it does not exist yet.
            Registry.SetValue(Path.GetDirectoryName(key), Path.GetFileName(key), value);
        }


        /// <summary>
        /// Reads a string value from a full path split the same way as in WriteRegistryKey. It
        /// returns defaultValue when the value is missing.
        /// </summary>
        public string ReadRegistryKey(string key, string defaultValue)
        {
            // Registry.GetValue returns defaultValue when the key exists but the value name does
            // not. It returns null when the key itself does not exist.
            var result = Registry.GetValue(Path.GetDirectoryName(key), Path.GetFileName(key), defaultValue);
            // Maps the missing-key null to the default, so callers always get a string, and
            // converts non-string registry data to text.
            return result == null ? defaultValue : result.ToString();
        }


        /// <summary>
        /// First-run settings: the constructor defaults, the current UI culture as Language, PC
        /// simulators enabled and library-default event registration.
        /// </summary>
        public static Settings NewSettings()
        {
            Settings result = new Settings();
            // Uses the UI culture of the calling thread, so the result depends on which thread
            // calls this.
            CultureInfo sysCulture = Thread.CurrentThread.CurrentUICulture;
            // The setter registers the culture name in the shared table if it is missing, so
            // LanguageDisplayName can resolve it at once.
            result.Language = sysCulture.Name;
            if ( !languages.ContainsKey( sysCulture.Name ) )
            {
                languages.Add( sysCulture.Name, sysCulture.DisplayName );
            }

            // Unlike the constructor, which leaves this false, a brand-new settings file starts
            // with PC simulators enabled.
            result.EnablePCSimulators = true;
            result.EventRegistrationBehavior = ShowEventOccurrencesEnum.LibraryDefault;
            return result;
        }
        
        /// <summary>
        /// Opens the settings dialog by passing a new view model to
        /// Globals.WindowManager.ShowDialog. Reading and applying the edited values is left to that
        /// view model.
        /// </summary>
        public static void EditSettings()
        {
            // A fresh view model on each call, so no dialog state carries over between openings.
            SettingsDialogViewModel vm = new SettingsDialogViewModel();
            Globals.WindowManager.ShowDialog(vm);
        }
    }
}
