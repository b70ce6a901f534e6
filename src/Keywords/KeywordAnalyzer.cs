using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace AltaRio.Core.Keywords
{
    /// <summary>
    /// Ranks the words of a text by how often they occur. Stop words (the embedded StopWords.txt
    /// the readability checker reads too) and numbers are left out, and words with the same Porter
    /// stem count as one keyword, shown in its most frequent form: "links", "link" and "linking"
    /// make one keyword.
    /// </summary>
    internal class KeywordAnalyzer
    {
        private static readonly Regex WordRegex = new Regex(@"\p{L}+(?:['\-]\p{L}+)*", RegexOptions.Compiled);
        private static readonly HashSet<string> StopWords = LoadStopWords();

        private readonly IPorterStemmer _stemmer = new PorterStemmer();

        /// <summary>
        /// The text is taken as it is given (the checker lowercases it first). Keywords come
        /// best-first; equal counts keep the order in which the words first appear.
        /// </summary>
        public KeywordAnalysis Analyze(string content)
        {
            var stems = new Dictionary<string, List<string>>();
            var firstSeen = new List<List<string>>();
            foreach (Match match in WordRegex.Matches((content ?? string.Empty).Replace('’', '\'')))
            {
                var word = match.Value;
                if (word.Length < 2 || StopWords.Contains(word)) continue;
                // A possessive joins its noun: "site's" counts as "site".
                if (word.EndsWith("'s")) word = word.Substring(0, word.Length - 2);

                var stem = _stemmer.stemTerm(word);
                List<string> forms;
                if (!stems.TryGetValue(stem, out forms))
                {
                    stems.Add(stem, forms = new List<string>());
                    firstSeen.Add(forms);
                }
                forms.Add(word);
            }

            return new KeywordAnalysis
            {
                Keywords = firstSeen
                    .Select((forms, order) => new { forms, order })
                    .OrderByDescending(s => s.forms.Count)
                    .ThenBy(s => s.order)
                    .Select(s => new Keyword { Word = s.forms.GroupBy(f => f).OrderByDescending(g => g.Count()).First().Key })
                    .ToList()
            };
        }

        private static HashSet<string> LoadStopWords()
        {
            using (var stream = Assembly.GetAssembly(typeof(KeywordAnalyzer)).GetManifestResourceStream("AltaRio.Core.Files.StopWords.txt"))
            using (var reader = new StreamReader(stream))
            {
                return new HashSet<string>(reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(w => w.Trim()));
            }
        }
    }

    internal class KeywordAnalysis
    {
        public IEnumerable<Keyword> Keywords { get; set; }
    }

    internal class Keyword
    {
        public string Word { get; set; }
    }
}
