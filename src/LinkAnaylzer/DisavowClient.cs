/*
 * Parses Disavow.txt from the application directory into three lookup sets and answers whether a
 * domain, subdomain or URL is listed. Process must run before the three Is...Disavowed checks or
 * ContainsUris; until then the sets are empty and every check returns false, and running it again
 * only adds keys. Lines starting with domain: are split into root domains and subdomains using the
 * comma-separated suffix list from IStrings.Tlds. All other lines not starting with # are kept as
 * exact URL strings. FetchText and Save read and overwrite the raw file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace AltaRio.Core.LinkAnaylzer
{
    public class DisavowClient
    {
        private static readonly string LocalStoragePath = Utilities.Utilities.AppDirectory();
        private static readonly string FileName = "Disavow.txt";
        private readonly IStrings _strings;
        /// <summary>
        /// The three sets are used only for their keys; each value is stored as 0.
        /// </summary>
        private Dictionary<string, int> SubDomains { get; set; }
        private Dictionary<string, int> Domains { get; set; }
        private Dictionary<string, int> Urls { get; set; }
        private List<string> _tlds;
        
        public bool ContainsUris
        {
            get { return Domains.Count > 0 || SubDomains.Count > 0 || Urls.Count > 0; }
        }

        public DisavowClient(IStrings strings)
        {
            SubDomains = new Dictionary<string, int>();
            Domains = new Dictionary<string, int>();
            Urls = new Dictionary<string, int>();
            _strings = strings;
        }

        public void Process()
        {
            CreateFile();
            var lines = File.ReadAllLines(FilePath());
            if (lines.Length == 0)
                return;
            var tlds = _strings.Tlds; 
            _tlds = new List<string>(tlds.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries));
            foreach (var row in lines)
            {
                if(string.IsNullOrEmpty(row)) continue;
                var r = row.Trim();
                if(row.StartsWith("#")) continue;

                if (r.StartsWith("domain:", StringComparison.OrdinalIgnoreCase))
                {
                    
                    var domain = r.Replace("domain:", string.Empty).Trim().TrimEnd('/');
                    var match = string.Empty;
                    // Suffixes are tried longest first so the most specific one wins, e.g. .co.uk
                    // is tried before .uk.
                    foreach (var tld in _tlds.OrderByDescending(t => t.Length).Where(domain.EndsWith))
                    {
                        match = tld;
                        break;
                    }
                    // A domain that ends in no listed suffix is treated as a root domain.
                    if (string.IsNullOrEmpty(match))
                    {
                        if (!Domains.ContainsKey(domain))
                            Domains.Add(domain, 0);
                    }
                    else
                    {
                        // With suffix .co.uk, 'blog.example.co.uk' reduces to 'blog.example' (two
                        // parts, so a subdomain) and 'example.co.uk' reduces to 'example' (one
                        // part, so a root domain). The appended slash anchors the replacement at
                        // the end.
                        var parts = (domain + "/").Replace(match + "/", string.Empty).Split('.');
                        if (parts.Length > 1)
                        {
                            if(!SubDomains.ContainsKey(domain))
                                SubDomains.Add(domain, 0);
                        }
                        else
                        {
                            if (!Domains.ContainsKey(domain))
                                Domains.Add(domain, 0);
                        }
                    }
                }
                else
                {
                    // This is compared later against Uri.ToString(), so the trimmed line must
                    // equal that string exactly.
                    if (!Urls.ContainsKey(r))
                        Urls.Add(r, 0);
                }
            }
        }

        public bool IsRootDomainDisavowed(Domain domain)
        {
            // Looks up RootDomain rather than the host, and an empty RootDomain is never
            // disavowed.
            if (string.IsNullOrEmpty(domain.RootDomain))
                return false;
            return Domains.ContainsKey(domain.RootDomain);
        }

        public bool IsSubDomainDisavowed(Domain domain)
        {
            if (string.IsNullOrEmpty(domain.Uri.Host))
                return false;
            return SubDomains.ContainsKey(domain.Uri.Host);
        }

        public bool IsUrlDisavowed(Url url)
        {
            if (url.Uri == null || string.IsNullOrEmpty(url.Uri.ToString()))
                return false;
            return Urls.ContainsKey(url.Uri.ToString());
        }

        public static string FetchText()
        {
            CreateFile();
            return File.ReadAllText(FilePath());
        }

        public static void Save(string text)
        {
            CreateFile();
            File.WriteAllText(FilePath(), text);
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
