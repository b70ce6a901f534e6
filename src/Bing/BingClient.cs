/*
 * Queries Bing's public search page and turns the result-count text on that page into an integer.
 * Both methods build a search URL and fetch it with the shared scraper. They return 0 for an empty
 * page or a "No results found for" message. Otherwise they read the first span.sb_count element
 * and parse the digits left after stripping separators and words.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using CsQuery;
using AltaRio.Core.Proxies;
using AltaRio.Core.Scrapers;

namespace AltaRio.Core.Bing
{
    internal class BingClient
    {
        private readonly WebScraper _scraper;

        internal BingClient()
        {
            _scraper = new WebScraper(60000, null);
        }

        internal int LinkFromDomain
            (Domain domain, Proxy proxy = null)
        {
            // The linkfromdomain: operator is given the domain's root domain here, whereas
            // IndexedPages searches the URI host.
            var searchUrl = "http://www.bing.com/search?q=linkfromdomain:" + domain.RootDomain;

            var response = _scraper.Get(searchUrl, false, proxy, false, 1024000, "text/html");
            if (string.IsNullOrEmpty(response.Content) || response.Content.IndexOf(@"No results found for", StringComparison.OrdinalIgnoreCase) > -1)
            {
                // no resultat found
                return 0;
            }

            var resultCounter = CQ.Create(response.Content)["span.sb_count"].FirstOrDefault();
            if (resultCounter == null || string.IsNullOrEmpty(resultCounter.InnerText)) return 0;

            int value;
            // The count text loses the non-breaking-space entity, commas, periods, the words
            // "results" and "resultat", and all whitespace, so "1,234 results" becomes "1234" and
            // parses to 1234. Removing periods also handles dot thousands separators. If what
            // remains is not a valid int, TryParse leaves value at 0.
            int.TryParse(Regex.Replace(resultCounter.InnerText.Replace("&#160;", string.Empty).Replace(",", string.Empty).Replace(".", string.Empty).Replace("results", string.Empty).Replace("resultat", string.Empty), @"\s+", string.Empty), out value);

            return value;
        }

        internal int IndexedPages
            (Domain domain, Proxy proxy = null)
        {
            var searchUrl = "http://www.bing.com/search?q=site:" + domain.Uri.Host;

            var response = _scraper.Get(searchUrl, false, proxy, false, 1024000, "text/html");
            if (string.IsNullOrEmpty(response.Content) || response.Content.IndexOf(@"No results found for", StringComparison.OrdinalIgnoreCase) > -1)
            {
                // no resultat found
                return 0;
            }

            var resultCounter = CQ.Create(response.Content)["span.sb_count"].FirstOrDefault();
            if (resultCounter == null || string.IsNullOrEmpty(resultCounter.InnerText))
                return 0;

            int value;
            int.TryParse(Regex.Replace(resultCounter.InnerText.Replace("&#160;", string.Empty).Replace(",", string.Empty).Replace(".", string.Empty).Replace("results", string.Empty).Replace("resultat", string.Empty), @"\s+", string.Empty), out value);

            return value;
        }
    }
}
