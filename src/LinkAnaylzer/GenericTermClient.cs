/*
 * Keeps generic terms in GenericTerms.txt in the application directory. Save writes the caller's
 * text verbatim, and Load parses it into a list of distinct terms, creating an empty file when
 * none exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace AltaRio.Core.LinkAnaylzer
{
    public class GenericTermClient
    {
        private static readonly string _localStoragePath = Utilities.Utilities.AppDirectory();
        private static readonly string FileName = "GenericTerms.txt";

        public static IList<string> Load()
        {
            string filePath = FilePath();
            if (!File.Exists(filePath))
                Save(string.Empty);
            string content = File.ReadAllText(filePath);
            var terms = new List<string>();
            foreach(var item in content.Split(new[]{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries))
            {
                // Items are split on the platform newline, then any leftover CR and LF and all tab
                // characters are removed and the result trimmed. Blanks and exact, case-sensitive
                // repeats are dropped, keeping first-seen order.
                var term = item.Replace("\n", string.Empty).Replace("\r", string.Empty).Replace("\t", string.Empty).Trim();
                if (!string.IsNullOrEmpty(term) && !terms.Contains(term))
                    terms.Add(term);
            }
            return terms;
        }

        public static void Save(string terms)
        {
            File.WriteAllText(FilePath(), terms);
        }

        private static string FilePath()
        {
            return Path.Combine(_localStoragePath, FileName);
        }
    }
}
