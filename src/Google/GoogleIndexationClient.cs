using System;
using System.Collections.Specialized;
using System.Net;
using System.Web;
using CsQuery;
using AltaRio.Core.Proxies;
using AltaRio.Core.Scrapers;

namespace AltaRio.Core.Google
{
    /// <summary>
    /// Asks Google's search page whether a page is indexed, the way DuplicateContentChecker asks
    /// it: the query is the page's address, in quotes or bare, and the page counts as indexed when
    /// one of the results links to it. A 302 reply means Google has blocked the caller.
    /// </summary>
    public class GoogleIndexationClient
    {
        private readonly WebScraper _scraper = new WebScraper(60000, null);

        public bool IsUrlIndexedWithQuotes(Domain domain, Proxy proxy)
        {
            return Check(domain, true, proxy);
        }

        public bool IsUrlIndexedWithoutQuotes(Domain domain, Proxy proxy)
        {
            return Check(domain, false, proxy);
        }

        public bool IsUrlIndexedWithQuotes(Url url, Proxy proxy)
        {
            return Check(url, true, proxy);
        }

        public bool IsUrlIndexedWithoutQuotes(Url url, Proxy proxy)
        {
            return Check(url, false, proxy);
        }

        private bool Check(Domain domain, bool quoted, Proxy proxy)
        {
            domain.GoogleIndexed = IsIndexed(domain.Uri, quoted, proxy, s => domain.GoogleIndexedUrl = s, e => domain.GoogleIndexedResultsError = e);
            return domain.GoogleIndexed.Value;
        }

        private bool Check(Url url, bool quoted, Proxy proxy)
        {
            url.GoogleIndexed = IsIndexed(url.Uri, quoted, proxy, s => { }, e => url.GoogleIndexedResultsError = e);
            return url.GoogleIndexed.Value;
        }

        /// <summary>
        /// Blocks and failed requests set the results error and throw, as DuplicateContentChecker
        /// does; with a proxy, a blocked proxy is marked Blocked.
        /// </summary>
        private bool IsIndexed(Uri page, bool quoted, Proxy proxy, Action<string> searchUrl, Action<string> resultsError)
        {
            var query = quoted ? "\"" + page.AbsoluteUri + "\"" : page.AbsoluteUri;
            var address = string.Format("https://www.google.com/search?filter=0&q={0}", HttpUtility.UrlEncode(query));
            searchUrl(address);
            var response = _scraper.GetGoogleResponse(address + "&aq=f&aqi=&oq=&cad=h&hl=en&source=hp", false, proxy, false, 1024000, "text/html", null);

            if (response.HttpStatusCode == HttpStatusCode.Found)
            {
                if (proxy == null)
                {
                    resultsError("Your IP has been blocked by Google");
                    throw new Exception("Blocked Connection");
                }
                proxy.Blocked = true;
                var blocked = string.Format("Blocked Connection - Proxy {0}:{1} ", proxy.IpAddress, proxy.Port);
                resultsError(blocked);
                throw new Exception(blocked);
            }
            if (response.HttpStatusCode != HttpStatusCode.OK)
            {
                var error = proxy == null
                    ? string.Format("Connection Error: {0}", response.HttpStatusCode)
                    : string.Format("Connection Error: {0} - Proxy {1}:{2}", response.HttpStatusCode, proxy.IpAddress, proxy.Port);
                resultsError(error);
                throw new Exception(error);
            }

            var content = response.Content;
            if (string.IsNullOrEmpty(content))
                throw new WebException("No Content");
            if (content.IndexOf("did not match any documents", StringComparison.OrdinalIgnoreCase) > -1
                || content.IndexOf("no information is available for the URL", StringComparison.OrdinalIgnoreCase) > -1
                || content.IndexOf("no results found for", StringComparison.OrdinalIgnoreCase) > -1)
                return false;

            foreach (IDomObject link in CQ.Create(content).Select("#search a"))
            {
                var target = ResultTarget(link.GetAttribute("href"));
                if (target != null && SamePage(target, page))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A result's address: a direct http link, or the "q" or "url" value of a link through
        /// Google's /url? redirect.
        /// </summary>
        private static Uri ResultTarget(string href)
        {
            if (string.IsNullOrEmpty(href))
                return null;
            string target = href.Trim();
            if (href.IndexOf("/url?", StringComparison.OrdinalIgnoreCase) > -1)
            {
                if (!Uri.TryCreate(new Uri("https://www.google.com"), href, out var redirect) || string.IsNullOrEmpty(redirect.Query))
                    return null;
                NameValueCollection values = HttpUtility.ParseQueryString(redirect.Query);
                target = values["q"];
                if (string.IsNullOrEmpty(target))
                    target = values["url"];
            }
            if (string.IsNullOrEmpty(target) || !target.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                return null;
            return Uri.TryCreate(target, UriKind.Absolute, out var uri) ? uri : null;
        }

        /// <summary>Same page whatever the scheme, a leading "www." or a trailing "/".</summary>
        private static bool SamePage(Uri a, Uri b)
        {
            return string.Equals(Key(a), Key(b), StringComparison.OrdinalIgnoreCase);
        }

        private static string Key(Uri uri)
        {
            var host = uri.Host.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? uri.Host.Substring(4) : uri.Host;
            return host + uri.PathAndQuery.TrimEnd('/');
        }
    }
}
