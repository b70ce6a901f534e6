/*
 * Reads a URL list from the file named by the first argument and runs DataCollector over it with
 * HTTP-status, site-type and robots-file checks. The domains it reports through the Finished
 * callback are kept, and when any come back, report.xlsx is written into the current directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AltaRio.Core;
using AltaRio.Core.IO;

namespace AltaRio.Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Exit code 2 marks a missing argument; every other path returns 0, even when no
            // domains come back.
            if (args.Length == 0)
            {
                Console.WriteLine("usage: AltaRio.Example.exe <url list file>");
                return 2;
            }

            // The path is made absolute against the current directory before the URLs are read
            // from it.
            var urls = UrlFileExtracter.Extract(new List<string> { Path.GetFullPath(args[0]) });
            Console.WriteLine("Imported " + urls.Count + " URLs");

            var settings = new DataCollectorSettings
            {
                UrlCheckHttpStatus = true,
                SiteType = true,
                CheckRobotsFile = true,
                SaveFilePath = Directory.GetCurrentDirectory()
            };

            // Only Finished sets this. If Finished never runs, the count below reads 0 and no
            // report is written.
            List<Domain> result = null;
            var collector = new DataCollector(settings)
            {
                UpdateProgress = (message, percentage) => { },
                UpdateCurrentProgress = (message, percentage) => Console.WriteLine("{0,6:0.0}% {1}", percentage, message),
                Started = () => Console.WriteLine("Started"),
                Finished = domains => result = domains
            };

            collector.Process(urls);

            Console.WriteLine("Finished with " + (result?.Count ?? 0) + " domains");
            if (result == null || result.Count == 0)
                return 0;

            var reportPath = collector.BuildAndSaveFile(Path.Combine(settings.SaveFilePath, "report.xlsx"), urls, null);
            Console.WriteLine("Report saved to " + reportPath);
            return 0;
        }
    }
}
