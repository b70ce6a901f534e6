/*
 * Keeps a user-editable term list in MoneyTerms.txt under the application directory. Save
 * overwrites the file with the given text, and Load reads it back one term per line, first
 * creating an empty file when none exists.
 */
using System.Collections.Generic;
using System.IO;
using AltaRio.Core.Utilities;

namespace AltaRio.Core.LinkAnaylzer
{
    public class MoneyTermsClient
    {
        private static readonly string _localStoragePath = Core.Utilities.Utilities.AppDirectory();
        static readonly string FileName = "MoneyTerms.txt";

        public MoneyTermsClient()
        {
        }

        public static IList<string> Load()
        {
            var path = FilePath();
            if (!File.Exists(path))
            {
                Save(string.Empty);
            }
            var terms = File.ReadAllText(path);

            var list = new List<string>();

            // Lines are split on Environment.NewLine. Leftover \r, \n and tab characters are
            // stripped, then blank lines and exact case-sensitive duplicates are dropped, keeping
            // first-seen order.
            foreach (var item in terms.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                var value = item
                    .Replace("\n", string.Empty)
                    .Replace("\r", string.Empty)
                    .Replace("\t", string.Empty)
                    .Trim();

                if (!string.IsNullOrEmpty(value) && !list.Contains(value))
                {
                    list.Add(value);
                }
            }

            return list;
        }

        public static void Save(string terms)
        {
            File.WriteAllText(FilePath(), terms);
        }

        static string FilePath()
        {
            return Path.Combine(_localStoragePath, FileName);
        }
    }
}
