using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace AltaRio.Core
{
    /// <summary>
    /// The shared text values. Tlds and AvailableWhoisTlds are made from the embedded public suffix
    /// list as comma lists of dotted suffixes (".com,.co.uk,..."), the form DisavowClient and
    /// WhoisLookup test hosts against with EndsWith. SiteTypes is an embedded rule table. Members no
    /// code reads stay empty.
    /// </summary>
    public class StringsValues : IStrings
    {
        private static readonly Lazy<string> TldList = new Lazy<string>(() =>
            string.Join(",", Rules(false).Where(r => !r.StartsWith("*") && !r.StartsWith("!")).Select(r => "." + r)));
        private static readonly Lazy<string> SiteTypeRules = new Lazy<string>(() =>
        {
            using (var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("AltaRio.Core.Resources.site-types.json")))
                return reader.ReadToEnd();
        });
        private static readonly Lazy<string> WhoisTldList = new Lazy<string>(() =>
            string.Join(",", Rules(true).Select(r => "." + r.Split('.').Last()).Distinct()));

        public string MK => string.Empty;

        public string MUrl => string.Empty;

        public string FacebookUrlFormat => string.Empty;

        public string TwitterUrlFormat => string.Empty;

        /// <summary>
        /// Pinterest's public pin-count endpoint (since retired), in the form public share-count code
        /// called it: an empty "callback " asks for the bare {"url": ..., "count": n} object.
        /// </summary>
        public string PinterestUrlFormat => "https://api.pinterest.com/v1/urls/count.json?callback%20&url={0}";

        public string LinkedInUrlFormat => string.Empty;

        public string GooglePlusUrlFormat => string.Empty;

        public string RedditUrlFormat => string.Empty;

        public string DeliciousUrlFormat => string.Empty;

        public string StumbleUrlFormat => string.Empty;

        /// <summary>
        /// The top-level domains of the list's ICANN section (the last label of each of its rules),
        /// the ones run by registries.
        /// </summary>
        public string AvailableWhoisTlds => WhoisTldList.Value;

        /// <summary>
        /// Every plain rule of the list (ICANN and private sections) with a leading dot. The
        /// wildcard ("*.") and exception ("!") rules are left out: an EndsWith test can't apply them.
        /// </summary>
        public string Tlds => TldList.Value;

        /// <summary>
        /// The site-type rules SiteScraperCsQuery reads, from the embedded site-types.json: the
        /// generator values, script and style paths and page markers that common blog, forum, wiki,
        /// shop, gallery, video, directory and press-release sites show. The first match wins.
        /// </summary>
        public string SiteTypes => SiteTypeRules.Value;

        /// <summary>
        /// The rules of the list, without its comments.
        /// </summary>
        private static IEnumerable<string> Rules(bool icannOnly)
        {
            var rules = new List<string>();
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("AltaRio.Core.Resources.effective_tld_names.dat"))
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (icannOnly && line.StartsWith("// ===END ICANN DOMAINS==="))
                        break;
                    if (line.Length == 0 || line.StartsWith("//"))
                        continue;
                    rules.Add(line);
                }
            }
            return rules.Distinct();
        }
    }
}
