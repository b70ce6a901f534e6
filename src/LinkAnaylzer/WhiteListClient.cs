/*
 * Keeps a list of allowed host names in a text file under the app directory, one per line. The
 * constructor loads the file into Domains. The two IsInWhiteList overloads match a host against
 * that list. The static Fetch and Save read and rewrite the same file, and each first creates it
 * empty if it is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using AltaRio.Core.Utilities;

namespace AltaRio.Core.LinkAnaylzer
{
    public class WhiteListClient
    {
        private static readonly string _localStoragePath = Utilities.Utilities.AppDirectory();
        private static readonly string FileName = "WhiteList.txt";

        public List<string> Domains { get; set; }

        public WhiteListClient()
        {
            CreateFile();
            var domains = File.ReadAllLines(FilePath());

            Domains = new List<string>(domains);
        }

        public bool IsInWhiteList(Domain domain)
        {
            if (Domains.Count == 0)
            {
                return false;
            }

            // Only an exact, case-insensitive host match counts here, so "mail.example.com" does
            // not match the entry "example.com".
            return Domains.Any(d => d.Equals(domain.Uri.Host, StringComparison.OrdinalIgnoreCase));
        }

        public bool IsInWhiteList(Uri uri)
        {
            if (Domains.Count == 0)
            {
                return false;
            }

            // The entry "example.com" matches "example.com" and "mail.example.com" but not
            // "badexample.com", because a dot must precede the suffix.
            return Domains.Any(domain => uri.Host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase) || uri.Host.Equals(domain, StringComparison.OrdinalIgnoreCase));
        }

        public static string Fetch()
        {
            CreateFile();

            return File.ReadAllText(FilePath());
        }

        public static void Save(string[] words)
        {
            CreateFile();

            var data = new StringBuilder();
            var takenWords = new List<string>();
            foreach (var word in words)
            {
                var trimmedWord = word.Replace("http://", string.Empty)
                    .Replace("https://", string.Empty)
                    .Trim()
                    .ToLower();

                // Duplicates are checked after normalizing, so the first occurrence keeps its
                // place.
                if (!takenWords.Contains(trimmedWord))
                {
                    data.AppendLine(trimmedWord);
                    takenWords.Add(trimmedWord);
                }
            }

            File.WriteAllText(FilePath(), data.ToString());
        }

        private static void CreateFile()
        {
            var path = FilePath();

            if (!File.Exists(path))
            {
                // Disposing the stream releases the new file so the read or write that follows can
                // open it.
                using (File.Create(path)) { }
            }
        }

        private static string FilePath()
        {
            return Path.Combine(_localStoragePath, FileName);
        }
    }
}
