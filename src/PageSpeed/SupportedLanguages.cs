/*
 * Keeps a fixed set of forty cultures, each created once in a static readonly field and returned
 * by a read-only property, and lets callers test whether a culture name belongs to that set. The
 * fields are filled by static initializers when the class is first used, and the properties only
 * read them at call time, so their position above the fields does not matter. Each property hands
 * the same shared instance to every caller. Contains checks a name against every field's Name on
 * each call.
 */
using System.Globalization;

namespace AltaRio.Core.PageSpeed
{
    internal static class SupportedLanguages
    {
        /// <summary>
        /// These instances come from the public CultureInfo constructor and are not read-only, so a
        /// change made through one caller's reference, such as to NumberFormat, is seen by every
        /// other caller.
        /// </summary>
        internal static CultureInfo Arabic => arabic;

        internal static CultureInfo Bulgarian => bulgarian;

        internal static CultureInfo Catalan => catalan;

        internal static CultureInfo Traditional_Chinese_Taiwan => traditional_Chinese_Taiwan;

        internal static CultureInfo Simplified_Chinese => simplified_Chinese;

        internal static CultureInfo Croatian => croatian;

        internal static CultureInfo Czech => czech;

        internal static CultureInfo Danish => danish;

        internal static CultureInfo Dutch => dutch;

        internal static CultureInfo English => english;

        /// <summary>
        /// English is the neutral "en" and English_United_Kingdom the specific "en-GB"; no other
        /// English region is listed, so Contains("en-US") is false.
        /// </summary>
        internal static CultureInfo English_United_Kingdom => english_United_Kingdom;

        /// <summary>
        /// Unlike most entries this is a specific culture, "fil-PH", so Contains("fil") is false.
        /// </summary>
        internal static CultureInfo Filipino => filipino;

        internal static CultureInfo Finnish => finnish;

        internal static CultureInfo French => french;

        internal static CultureInfo German => german;

        internal static CultureInfo Greek => greek;

        internal static CultureInfo Hebrew => hebrew;

        internal static CultureInfo Hindi => hindi;

        internal static CultureInfo Hungarian => hungarian;

        internal static CultureInfo Indonesian => indonesian;

        internal static CultureInfo Italian => italian;

        internal static CultureInfo Japanese => japanese;

        internal static CultureInfo Korean => korean;

        internal static CultureInfo Latvian => latvian;

        internal static CultureInfo Lithuanian => lithuanian;

        internal static CultureInfo Norwegian => norwegian;

        internal static CultureInfo Polish => polish;

        internal static CultureInfo Portuguese_Brazil => portuguese_Brazil;

        /// <summary>
        /// Portuguese wraps "pt-PT", not the neutral "pt", so Contains("pt") is false while both
        /// "pt-PT" and "pt-BR" match.
        /// </summary>
        internal static CultureInfo Portuguese => portuguese;

        internal static CultureInfo Romanian => romanian;

        internal static CultureInfo Russian => russian;

        internal static CultureInfo Serbian => serbian;

        internal static CultureInfo Slovak => slovak;

        internal static CultureInfo Slovenian => slovenian;

        internal static CultureInfo Spanish => spanish;

        internal static CultureInfo Swedish => swedish;

        internal static CultureInfo Thai => thai;

        internal static CultureInfo Turkish => turkish;

        internal static CultureInfo Ukrainian => ukrainian;

        internal static CultureInfo Vietnamese => vietnamese;

        /// <summary>
        /// True when name is the Name of one of the languages above, e.g. "pt-BR" or "de" but
        /// not "de-AT".
        /// </summary>
        internal static bool Contains(string name)
        {
            // The array is built anew on each call from the same forty fields, in the order the
            // properties are declared, and the loop stops at the first match.
            foreach (var language in new[]
            {
                arabic, bulgarian, catalan, traditional_Chinese_Taiwan, simplified_Chinese, croatian, czech, danish,
                dutch, english, english_United_Kingdom, filipino, finnish, french, german, greek, hebrew, hindi,
                hungarian, indonesian, italian, japanese, korean, latvian, lithuanian, norwegian, polish,
                portuguese_Brazil, portuguese, romanian, russian, serbian, slovak, slovenian, spanish, swedish,
                thai, turkish, ukrainian, vietnamese
            })
            {
                // String == is ordinal and case-sensitive, and Name holds the culture's standard
                // casing, so "pt-br" or "DE" return false even though those cultures are listed.
                if (language.Name == name)
                    return true;
            }
            // Reached for an unlisted name, an empty string or null, since null never equals a
            // culture's Name and the comparison does not throw.
            return false;
        }

        /// <summary>
        /// If the runtime does not recognize one of these names, its constructor throws
        /// CultureNotFoundException during static initialization, and every later use of the class
        /// then throws TypeInitializationException.
        /// </summary>
        private static readonly CultureInfo arabic = new CultureInfo("ar");
        private static readonly CultureInfo bulgarian = new CultureInfo("bg");
        private static readonly CultureInfo catalan = new CultureInfo("ca");
        private static readonly CultureInfo traditional_Chinese_Taiwan = new CultureInfo("zh-TW");
        private static readonly CultureInfo simplified_Chinese = new CultureInfo("zh-CN");
        private static readonly CultureInfo croatian = new CultureInfo("hr");
        private static readonly CultureInfo czech = new CultureInfo("cs");
        private static readonly CultureInfo danish = new CultureInfo("da");
        private static readonly CultureInfo dutch = new CultureInfo("nl");
        private static readonly CultureInfo english = new CultureInfo("en");
        private static readonly CultureInfo english_United_Kingdom = new CultureInfo("en-GB");
        private static readonly CultureInfo filipino = new CultureInfo("fil-PH");
        private static readonly CultureInfo finnish = new CultureInfo("fi");
        private static readonly CultureInfo french = new CultureInfo("fr");
        private static readonly CultureInfo german = new CultureInfo("de");
        private static readonly CultureInfo greek = new CultureInfo("el");
        private static readonly CultureInfo hebrew = new CultureInfo("he");
        private static readonly CultureInfo hindi = new CultureInfo("hi");
        private static readonly CultureInfo hungarian = new CultureInfo("hu");
        private static readonly CultureInfo indonesian = new CultureInfo("id");
        private static readonly CultureInfo italian = new CultureInfo("it");
        private static readonly CultureInfo japanese = new CultureInfo("ja");
        private static readonly CultureInfo korean = new CultureInfo("ko");
        private static readonly CultureInfo latvian = new CultureInfo("lv");
        private static readonly CultureInfo lithuanian = new CultureInfo("lt");
        private static readonly CultureInfo norwegian = new CultureInfo("no");
        private static readonly CultureInfo polish = new CultureInfo("pl");
        private static readonly CultureInfo portuguese_Brazil = new CultureInfo("pt-BR");
        private static readonly CultureInfo portuguese = new CultureInfo("pt-PT");
        private static readonly CultureInfo romanian = new CultureInfo("ro");
        private static readonly CultureInfo russian = new CultureInfo("ru");
        private static readonly CultureInfo serbian = new CultureInfo("sr");
        private static readonly CultureInfo slovak = new CultureInfo("sk");
        private static readonly CultureInfo slovenian = new CultureInfo("sl");
        private static readonly CultureInfo spanish = new CultureInfo("es");
        private static readonly CultureInfo swedish = new CultureInfo("sv");
        private static readonly CultureInfo thai = new CultureInfo("th");
        private static readonly CultureInfo turkish = new CultureInfo("tr");
        private static readonly CultureInfo ukrainian = new CultureInfo("uk");
        /// <summary>
        /// Adding a culture needs a field, a property and an entry in the Contains array; without
        /// the array entry Contains will not find it.
        /// </summary>
        private static readonly CultureInfo vietnamese = new CultureInfo("vi");
    }
}
