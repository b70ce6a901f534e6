/*
 * Fills in Pinterest pin counts for a domain or a page URL. It URL-encodes the address into the
 * configured format and requests JSON through WebScraper, drawing a proxy from ProxyManager first
 * when proxies are enabled. It writes the count back onto the object it was given. The GetHtml
 * overloads and Get(Domain) build requests the same way but are not called by the two Pinterest
 * methods.
 */
namespace AltaRio.Core.Scrapers
{
    using System;
    using System.Web;
    using AltaRio.Core.Proxies;

    internal class SocialMetricsClient
    {
        #region Private Variables

        /// <summary>
        /// This field is static but set by every constructor, so all instances use the format from
        /// the most recently built client.
        /// </summary>
        private static string _pinterestUrlFormat;
        private readonly WebScraper _scraper;
        private readonly ProxyManager _proxyManager;
        private readonly bool _useProxies;

        #endregion

        #region Constructors

        internal SocialMetricsClient(IStrings strings, ProxyManager proxyManager, bool useProxies, int timeout)
        {
            _pinterestUrlFormat = strings.PinterestUrlFormat;
            _useProxies = useProxies;
            _proxyManager = proxyManager;
            _scraper = new WebScraper(timeout);
        }

        #endregion

        #region Internal Methods

        internal void Pinterest(Domain domain)
        {
            // A count of zero or less is treated as not fetched yet, so a domain with no pins is
            // requested again on every call.
            if (domain.PinterestPins > 0)
            {
                return;
            }

            // The domain keeps its trailing slash here, unlike in Get(Domain), so the encoded
            // address ends in %2f.
            var json = this.GetWithTrailingSlash(domain, _pinterestUrlFormat);

            // Because json is dynamic, the indexer, the Value member and the int cast are all
            // resolved at runtime.
            domain.PinterestPins = (int)json["count"].Value;
        }

        internal void Pinterest(Url url)
        {
            if (url.UrlPinterestPins > 0)
            {
                return;
            }

            // Reads count as a member, while the domain overload uses an indexer and Value.
            var json = this.Get(url, _pinterestUrlFormat);

            url.UrlPinterestPins = (int)json.count;
        }
        #endregion

        #region Private Methods

        private string GetHtml(Domain domain, string urlFormat)
        {
            Proxy proxy = null;

            // A proxy is requested on every call only when proxies are enabled; otherwise null is
            // passed, giving a direct request.
            if (_useProxies)
            {
                proxy = _proxyManager.GetNextProxy();
            }

            var domainValue = domain.Uri.ToString().TrimEnd('/');
            var url = string.Format(urlFormat, string.Format("{0}/", HttpUtility.UrlEncode(domainValue)));

             var response = _scraper.Get(url, false, proxy, false, 1024 * 1000, "text/html");

            return response.Content;
        }

        private string GetHtml(Url url, string urlFormat)
        {
            Proxy proxy = null;

            if (_useProxies)
            {
                proxy = _proxyManager.GetNextProxy();
            }

            var encodedUrl = HttpUtility.UrlEncode(url.Uri.ToString());

            var endpointUrl = string.Format(urlFormat, encodedUrl);

            var response = _scraper.Get(endpointUrl, false, proxy, false, 1024 * 1000, "text/html");

            return response.Content;
        }

        private dynamic Get(Domain domain, string urlFormat)
        {
            Proxy proxy = null;

            if (_useProxies)
            {
                proxy = _proxyManager.GetNextProxy();
            }

            var domainValue = domain.Uri.ToString().TrimEnd('/');
            var url = string.Format(urlFormat, HttpUtility.UrlEncode(domainValue));

            // The unencoded domain URI is passed as a sixth argument, which the Url overload
            // leaves out.
            var json = _scraper.GetJson(url, false, proxy, false, 1024 * 1000, domain.Uri.ToString());

            return json;
        }

        private dynamic GetWithTrailingSlash(Domain domain, string urlFormat)
        {
            Proxy proxy = null;

            if (_useProxies)
            {
                proxy = _proxyManager.GetNextProxy();
            }

            var domainValue = domain.Uri.ToString();
            var url = string.Format(urlFormat, HttpUtility.UrlEncode(domainValue));
            var json = _scraper.GetJson(url, false, proxy, false, 1024 * 1000, domain.Uri.ToString());

            return json;
        }

        private dynamic Get(Url url, string urlFormat)
        {
            Proxy proxy = null;

            if (_useProxies)
            {
                proxy = _proxyManager.GetNextProxy();
            }

            var encodedUrl = HttpUtility.UrlEncode(url.Uri.ToString());

            var pageUrl = string.Format(urlFormat, encodedUrl);

            var json = _scraper.GetJson(pageUrl, false, proxy, false, 1024 * 1000);

            return json;
        }

        #endregion
    }
}
