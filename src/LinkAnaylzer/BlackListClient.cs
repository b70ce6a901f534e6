/*
 * Stores blocked hosts one per line in BlackList.txt in the application directory and tests a
 * domain's host against them. The constructor copies the file's lines into Domains once, so text
 * written later by Save reaches only new instances. Each entry point creates an empty file first,
 * so reads succeed on a first run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

namespace AltaRio.Core.LinkAnaylzer
{
    public class BlackListClient
    {
        private static readonly string LocalStoragePath = Utilities.Utilities.AppDirectory();
        private static readonly string FileName = "BlackList.txt";

        public List<string> Domains { get; set; } 

        public BlackListClient()
        {
            CreateFile();
            var lines = File.ReadAllLines(FilePath());
            Domains = new List<string>(lines);
        }

        public bool IsInBlackList(Domain domain)
        {
            if(Domains.Count == 0)
                return false;
            return Domains.Any(d => d.Equals(domain.Uri.Host, StringComparison.OrdinalIgnoreCase));
        }

        public static string Fetch()
        {
            CreateFile();
            return File.ReadAllText(FilePath());
        }

        public static void Save(string[] words)
        {
            CreateFile();
            var text = new StringBuilder();
            var added = new List<string>();
            foreach (var word in words)
            {
                var w = word.Replace("http://", string.Empty).Replace("https://", string.Empty).Trim().ToLower();
                if(added.Contains(w)) continue;
                text.AppendLine(w);
                added.Add(w);
            }
            File.WriteAllText(FilePath(), text.ToString());
        }

        private static void CreateFile()
        {
            var filePath = FilePath();
            if (File.Exists(filePath))
                return;
            using (File.Create(filePath)) { }
        }

        private static string FilePath()
        {
            return Path.Combine(LocalStoragePath, FileName);
        }
    }
}
