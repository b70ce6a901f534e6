/*
 * Reads and writes one shared words file. Both methods first create the file empty if needed, so
 * Fetch returns an empty string on first use.
 */
namespace AltaRio.Core.Scrapers
{
    using System.IO;

    public class WordFinderClient
    {
        /// <summary>
        /// The relative path resolves against the process's current directory, and the files folder
        /// must already exist because File.Create does not create directories.
        /// </summary>
        private static readonly string WordFileName = @"files/words.txt";

        public static string Fetch()
        {
            CreateFile();

            return File.ReadAllText(WordFileName);
        }

        public static void Save(string words)
        {
            CreateFile();

            File.WriteAllText(WordFileName, words);
        }

        private static void CreateFile()
        {
            if (!File.Exists(WordFileName))
            {
                // The using disposes the new stream at once so the later read or write can open
                // the file.
                using (File.Create(WordFileName))
                {
                }
            }
        }
    }
}
