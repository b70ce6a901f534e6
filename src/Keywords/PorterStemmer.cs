/*
 * Reduces a lowercase English word to its stem by running fixed steps in order: plural and
 * -ed/-ing endings, y to i, two table-driven suffix swaps, suffix removal, then a final e and
 * double l. Each step is a static function of the string; they share only the helpers that count
 * consonant-vowel runs (Measure) and test letter patterns. The static tables are only read, so
 * calls need no shared state.
 */
using System.Linq;

namespace AltaRio.Core.Keywords
{
    /// <summary>
    /// The Porter (1980) suffix-stripping stemmer for lowercase English words: "running" gives
    /// "run", "generalization" gives "gener". Words of one or two letters are left as they are.
    /// </summary>
    internal class PorterStemmer : IPorterStemmer
    {
        /// <summary>
        /// Pairs of suffix and replacement. Replace sorts by length, so "relational" takes
        /// "ational" over "tional": stem "rel" has measure 1, above 0, giving "relate".
        /// </summary>
        private static readonly string[][] Step2Suffixes =
        {
            new[] { "ational", "ate" }, new[] { "tional", "tion" }, new[] { "enci", "ence" }, new[] { "anci", "ance" },
            new[] { "izer", "ize" }, new[] { "abli", "able" }, new[] { "alli", "al" }, new[] { "entli", "ent" },
            new[] { "eli", "e" }, new[] { "ousli", "ous" }, new[] { "ization", "ize" }, new[] { "ation", "ate" },
            new[] { "ator", "ate" }, new[] { "alism", "al" }, new[] { "iveness", "ive" }, new[] { "fulness", "ful" },
            new[] { "ousness", "ous" }, new[] { "aliti", "al" }, new[] { "iviti", "ive" }, new[] { "biliti", "ble" }
        };

        /// <summary>
        /// An empty replacement drops the suffix: "hopeful" gives stem "hope", measure 1, so
        /// "hope".
        /// </summary>
        private static readonly string[][] Step3Suffixes =
        {
            new[] { "icate", "ic" }, new[] { "ative", "" }, new[] { "alize", "al" }, new[] { "iciti", "ic" },
            new[] { "ical", "ic" }, new[] { "ful", "" }, new[] { "ness", "" }
        };

        /// <summary>
        /// Longest first, so "replacement" loses "ement" rather than "ment" or "ent": stem "replac"
        /// has measure 2, above 1.
        /// </summary>
        private static readonly string[] Step4Suffixes =
        {
            "al", "ance", "ence", "er", "ic", "able", "ible", "ant", "ement", "ment", "ent", "ion", "ou", "ism",
            "ate", "iti", "ous", "ive", "ize"
        };

        public string stemTerm(string s)
        {
            if (string.IsNullOrEmpty(s) || s.Length <= 2) return s;

            var w = Step1A(s);
            w = Step1B(w);
            // Step 1c: (*v*) y -> i
            if (w.EndsWith("y") && HasVowel(w.Substring(0, w.Length - 1))) w = w.Substring(0, w.Length - 1) + "i";
            // A minimum of 0 means the stem must keep at least one vowel-consonant run.
            w = Replace(w, Step2Suffixes, 0);
            w = Replace(w, Step3Suffixes, 0);
            w = Step4(w);
            return Step5(w);
        }

        private static string Step1A(string w)
        {
            // "caresses" gives "caress" and "ponies" gives "poni".
            if (w.EndsWith("sses")) return w.Substring(0, w.Length - 2);
            if (w.EndsWith("ies")) return w.Substring(0, w.Length - 2);
            // Must come before the single-s rule, which would otherwise cut "caress" to "cares".
            if (w.EndsWith("ss")) return w;
            if (w.EndsWith("s")) return w.Substring(0, w.Length - 1);
            return w;
        }

        private static string Step1B(string w)
        {
            // Checked before "ed", so "feed" (stem "f", measure 0) stays whole instead of losing
            // "ed"; "agreed" (stem "agr", measure 1) gives "agree".
            if (w.EndsWith("eed"))
                return Measure(w.Substring(0, w.Length - 3)) > 0 ? w.Substring(0, w.Length - 1) : w;

            string stem;
            if (w.EndsWith("ed")) stem = w.Substring(0, w.Length - 2);
            else if (w.EndsWith("ing")) stem = w.Substring(0, w.Length - 3);
            else return w;
            // "sing" keeps its ending because the stem "s" has no vowel.
            if (!HasVowel(stem)) return w;

            // "conflated" gives "conflat", which gets its e back: "conflate".
            if (stem.EndsWith("at") || stem.EndsWith("bl") || stem.EndsWith("iz")) return stem + "e";
            // "hopping" gives "hopp", then "hop"; "falling" keeps "fall".
            if (EndsDoubleConsonant(stem) && "lsz".IndexOf(stem[stem.Length - 1]) < 0) return stem.Substring(0, stem.Length - 1);
            // "filing" gives "fil", measure 1 ending consonant-vowel-consonant, so "file".
            if (Measure(stem) == 1 && EndsCvc(stem)) return stem + "e";
            return stem;
        }

        /// <summary>
        /// Only the longest suffix that matches is tried. When its stem's measure is not above
        /// minimumMeasure, the word stays as it is.
        /// </summary>
        private static string Replace(string w, string[][] suffixes, int minimumMeasure)
        {
            // The sort is stable, so suffixes of equal length are tried in table order.
            var rule = suffixes.OrderByDescending(r => r[0].Length).FirstOrDefault(r => w.EndsWith(r[0]));
            if (rule == null) return w;
            var stem = w.Substring(0, w.Length - rule[0].Length);
            return Measure(stem) > minimumMeasure ? stem + rule[1] : w;
        }

        private static string Step4(string w)
        {
            var suffix = Step4Suffixes.OrderByDescending(x => x.Length).FirstOrDefault(x => w.EndsWith(x));
            if (suffix == null) return w;
            var stem = w.Substring(0, w.Length - suffix.Length);
            // "adoption" gives "adopt", since "ion" follows a t and "adopt" has measure 2.
            if (suffix == "ion" && !(stem.EndsWith("s") || stem.EndsWith("t"))) return w;
            return Measure(stem) > 1 ? stem : w;
        }

        private static string Step5(string w)
        {
            if (w.EndsWith("e"))
            {
                var stem = w.Substring(0, w.Length - 1);
                var m = Measure(stem);
                // "probate" gives "probat" (measure 2), while "rate" stays, as "rat" has measure 1
                // and ends consonant-vowel-consonant.
                if (m > 1 || (m == 1 && !EndsCvc(stem))) w = stem;
            }
            // "controll" has measure 2 and ends in "ll", giving "control".
            if (Measure(w) > 1 && EndsDoubleConsonant(w) && w.EndsWith("l")) w = w.Substring(0, w.Length - 1);
            return w;
        }

        /// <summary>
        /// 'y' is a consonant at the start and after a vowel, and a vowel after a consonant.
        /// </summary>
        private static bool IsConsonant(string w, int i)
        {
            switch (w[i])
            {
                case 'a':
                case 'e':
                case 'i':
                case 'o':
                case 'u':
                    return false;
                case 'y':
                    // "toy" treats y as a consonant after o; in "syzygy" the y after s is a vowel.
                    return i == 0 || !IsConsonant(w, i - 1);
                default:
                    return true;
            }
        }

        /// <summary>
        /// m in [C](VC)^m[V]: the number of vowel-consonant runs. "tree" 0, "trouble" 1, "private" 2.
        /// </summary>
        private static int Measure(string stem)
        {
            var m = 0;
            var i = 0;
            while (i < stem.Length && IsConsonant(stem, i)) i++;
            while (i < stem.Length)
            {
                while (i < stem.Length && !IsConsonant(stem, i)) i++;
                if (i >= stem.Length) break;
                while (i < stem.Length && IsConsonant(stem, i)) i++;
                m++;
            }
            return m;
        }

        private static bool HasVowel(string stem)
        {
            return Enumerable.Range(0, stem.Length).Any(i => !IsConsonant(stem, i));
        }

        private static bool EndsDoubleConsonant(string w)
        {
            var n = w.Length;
            // Only the last letter is tested, as both letters are equal.
            return n >= 2 && w[n - 1] == w[n - 2] && IsConsonant(w, n - 1);
        }

        /// <summary>
        /// Consonant, vowel, consonant at the end, the last not w, x or y ("hop", not "snow").
        /// </summary>
        private static bool EndsCvc(string w)
        {
            var n = w.Length;
            return n >= 3 && IsConsonant(w, n - 3) && !IsConsonant(w, n - 2) && IsConsonant(w, n - 1) && "wxy".IndexOf(w[n - 1]) < 0;
        }
    }
}
