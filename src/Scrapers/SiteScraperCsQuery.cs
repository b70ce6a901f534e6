using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using CsQuery;
using AltaRio.Core.LinkAnaylzer;
using AltaRio.Core.Proxies;
using Newtonsoft.Json;

namespace AltaRio.Core.Scrapers
{
    /// <summary>
    /// The on-page scraper. It fetches pages and reads from their markup and headers the e-mail
    /// addresses, social profiles, site type, image, video and link counts, robots and canonical
    /// tags, and the links to the domain whose backlinks are checked.
    /// </summary>
    public class SiteScraperCsQuery
    {
        private static readonly Regex EmailRegex = new Regex(@"[A-Za-z0-9._+\-]+@(?:[A-Za-z0-9\-]+\.)+[A-Za-z]{2,}", RegexOptions.Compiled);
        private static readonly Regex FileEnding = new Regex(@"\.(png|jpe?g|gif|svg|webp|bmp|ico|css|js)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Share and follow buttons, and video links, point at the network, not at a profile.
        /// </summary>
        private static readonly Regex ShareRegex = new Regex(@"^/(share|sharer|intent|dialog|pin/create|shareArticle|(watch|embed|shorts|playlist)\b)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string[] VideoHosts = { "youtube.com", "youtube-nocookie.com", "youtu.be", "vimeo.com", "dailymotion.com" };

        private readonly DataCollectorSettings _settings;
        private readonly ProxyManager _proxyManager;
        private readonly WebScraper _webScraper;
        private readonly List<SiteType> _siteTypes;
        private readonly IList<string> _brandedTerms;
        private readonly IList<string> _moneyTerms;
        private readonly IList<string> _genericTerms;
        private readonly object _linkCountLocker = new object();

        public event Action<string> Message;

        /// <summary>
        /// IStrings.SiteTypes holds the site-type rules as a JSON list of SiteType records; with
        /// none, every site is a plain website. The user's saved term lists join the anchor lists
        /// the backlink check is given.
        /// </summary>
        public SiteScraperCsQuery(IStrings strings, ProxyManager proxyManager, DataCollectorSettings settings, int timeout)
        {
            _settings = settings;
            _proxyManager = proxyManager;
            _webScraper = new WebScraper(timeout, settings.UserAgent);
            _siteTypes = string.IsNullOrEmpty(strings.SiteTypes) ? new List<SiteType>() : JsonConvert.DeserializeObject<List<SiteType>>(strings.SiteTypes);
            _brandedTerms = BrandedTermClient.Load();
            _moneyTerms = MoneyTermsClient.Load();
            _genericTerms = GenericTermClient.Load();
        }

        /// <summary>
        /// Reads the homepage (after redirects): its site type and headers, the social profiles it
        /// links to, its e-mail addresses, and those of the special pages it links to on the same
        /// site.
        /// </summary>
        public void Process(Domain domain)
        {
            Message?.Invoke("Checking homepage: " + domain.Host);
            PageResponse response;
            var dom = DownloadDocument(domain.Uri.AbsoluteUri, false, _settings.MaximumDownloadSize, out response, true);
            if (dom == null || response.HttpStatusCode != HttpStatusCode.OK)
                return;

            if (_settings.SiteType || _settings.CheckLinkStatus)
                DetectSiteType(response, dom, domain, null);

            if (_settings.DomainCheckSocialNetworks)
            {
                domain.TwitterProfile1 = Profile(dom, response.Uri, _settings.TwitterAccounts, "twitter.com", "x.com");
                domain.FacebookProfile1 = Profile(dom, response.Uri, _settings.FacebookAccounts, "facebook.com");
                domain.LinkedInProfile1 = Profile(dom, response.Uri, _settings.LinkedInAccounts, "linkedin.com");
                domain.GoogleProfile1 = Profile(dom, response.Uri, _settings.GoogleAccounts, "plus.google.com");
                domain.PinterestProfile1 = Profile(dom, response.Uri, _settings.PinterestAccounts, "pinterest.com");
                domain.InstagramProfile1 = Profile(dom, response.Uri, _settings.InstagramAccounts, "instagram.com");
                domain.YoutubeProfile1 = Profile(dom, response.Uri, _settings.YouTubeAccounts, "youtube.com");
            }

            if (!_settings.DomainCheckEmailAddresses)
                return;

            domain.HomepageEmails = ExtractEmailAndDecode(response.Content, response.Encoding);
            var links = Links(dom, response.Uri).Where(l => SameSite(l.Item1, response.Uri)).ToList();
            SpecialPage(links, "about", (page, emails) => { domain.AboutUrl = page; domain.AboutUrlEmails = emails; });
            SpecialPage(links, "contact", (page, emails) => { domain.ContactUrl = page; domain.ContactUrlEmails = emails; });
            SpecialPage(links, "feedback", (page, emails) => { domain.FeedbackUrl = page; domain.FeedbackUrlEmails = emails; });
            SpecialPage(links, "advertis", (page, emails) => { domain.AdvertiseUrl = page; domain.AdvertiseUrlEmails = emails; });
            SpecialPage(links, "support", (page, emails) => { domain.SupportUrl = page; domain.SupportUrlEmails = emails; });
            SpecialPage(links, "help", (page, emails) => { domain.HelpUrl = page; domain.HelpUrlEmails = emails; });
            SpecialPage(links, "privacy", (page, emails) => { domain.PrivacyUrl = page; domain.PrivacyUrlEmails = emails; });
            SpecialPage(links, @"terms|conditions", (page, emails) => { domain.TermsUrl = page; domain.TermsUrlEmails = emails; });
            SpecialPage(links, @"write[\s_-]*for[\s_-]*(us|me)|guest[\s_-]*post", (page, emails) => { domain.WriteForMe = page; domain.WriteForMeEmails = emails; });
        }

        /// <summary>
        /// The first profile the page links to on each network the settings ask for.
        /// </summary>
        public void Process(Url url, CQ dom)
        {
            url.TwitterProfile1 = Profile(dom, url.Uri, _settings.TwitterAccounts, "twitter.com", "x.com");
            url.FacebookProfile1 = Profile(dom, url.Uri, _settings.FacebookAccounts, "facebook.com");
            url.LinkedInProfile1 = Profile(dom, url.Uri, _settings.LinkedInAccounts, "linkedin.com");
            url.GoogleProfile1 = Profile(dom, url.Uri, _settings.GoogleAccounts, "plus.google.com");
            url.PinterestProfile1 = Profile(dom, url.Uri, _settings.PinterestAccounts, "pinterest.com");
            url.InstagramProfile1 = Profile(dom, url.Uri, _settings.InstagramAccounts, "instagram.com");
            url.YoutubeProfile1 = Profile(dom, url.Uri, _settings.YouTubeAccounts, "youtube.com");
        }

        /// <summary>
        /// A GET that reads only HTML, of at most maximumDownloadSize KB (the unit of
        /// DataCollectorSettings.MaximumDownloadSize). The response is always filled; the document is
        /// null when there is no HTML body (an error, a redirect, another type, or too large).
        /// </summary>
        public CQ DownloadDocument(string url, bool getIpAddress, int maximumDownloadSize, out PageResponse response, bool allowAutoRedirect = false)
        {
            response = _webScraper.Get(url, getIpAddress, NextProxy(), allowAutoRedirect, maximumDownloadSize * 1024, "text/html");
            return string.IsNullOrEmpty(response.Content) ? null : CQ.Create(response.Content);
        }

        public void ImageCount(CQ dom, Url url)
        {
            var images = dom.Select("img").ToList();
            url.Images = images.Count;
            url.ImagesWithAlt = images.Count(image => !string.IsNullOrWhiteSpace(image.GetAttribute("alt")));
            url.ImagesWithoutAlt = url.Images - url.ImagesWithAlt;
        }

        /// <summary>
        /// Video elements, and frames or embeds from the common video hosts.
        /// </summary>
        public void VideoCount(CQ dom, Url url)
        {
            url.Videos = dom.Select("video").Length
                + dom.Select("iframe[src],embed[src]").Count(frame => VideoHosts.Any(host => frame.GetAttribute("src").IndexOf(host, StringComparison.OrdinalIgnoreCase) > -1));
        }

        /// <summary>
        /// Links to the page's own site (with or without "www.") are internal. With
        /// UrlCheckBrokenLinks, each distinct link is asked for its status, and an error status
        /// (other than 405 to the status request) counts as broken.
        /// </summary>
        public void GetUrlLinkCounts(CQ dom, Url url)
        {
            var links = Links(dom, url.Uri).Select(l => l.Item1).ToList();
            url.InternalLinkCount = links.Count(link => SameSite(link, url.Uri));
            url.ExternalLinkCount = links.Count - url.InternalLinkCount;

            if (_settings.UrlCheckBrokenLinks)
                url.BrokenLinks = links.Select(link => link.GetLeftPart(UriPartial.Query)).Distinct().Count(IsBroken);
        }

        /// <summary>
        /// The robots meta tags and the X-Robots-Tag header, read when CheckRobotsMeta asks for
        /// them or the backlink check needs the nofollow for scoring. "none" means both noindex
        /// and nofollow.
        /// </summary>
        public void RobotsAccess(Url url, CQ dom, PageResponse response)
        {
            if (!_settings.CheckRobotsMeta && !_settings.CheckLinkStatus)
                return;

            var tags = Named(dom, "meta", "robots").Select(tag => tag.GetAttribute("content") ?? string.Empty).ToList();
            url.RobotsMetaTags = tags.Count.ToString();
            url.RobotsMeta = string.Join(", ", tags);
            url.RobotsHeader = Header(response, "X-Robots-Tag");

            var directives = url.RobotsMeta + "," + url.RobotsHeader;
            url.RobotsNoindex = Regex.IsMatch(directives, @"\b(noindex|none)\b", RegexOptions.IgnoreCase);
            url.RobotsNofollow = Regex.IsMatch(directives, @"\b(nofollow|none)\b", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The canonical link on the page and in the Link header, when CheckCanonical asks for them.
        /// </summary>
        public void CanonicalUrl(Url url, CQ dom, PageResponse response)
        {
            if (!_settings.CheckCanonical)
                return;

            url.CanonicalOnPage = dom.Select("link[rel][href]").FirstOrDefault(link => link.GetAttribute("rel").Trim().Equals("canonical", StringComparison.OrdinalIgnoreCase))?.GetAttribute("href");
            var header = Regex.Match(Header(response, "Link") ?? string.Empty, @"<([^>]*)>\s*;\s*rel=""?canonical\b", RegexOptions.IgnoreCase);
            url.CanonicalInHeader = header.Success ? header.Groups[1].Value : null;
        }

        /// <summary>
        /// The first site-type rule whose location on the page holds a value that meets its
        /// expression gives the site type (and the CMS when the rule names one); no match gives
        /// Website. The domain keeps the first Server, X-Powered-By and generator values seen,
        /// with "-" for a missing one. Without a Url, only the domain is set.
        /// </summary>
        public void DetectSiteType(PageResponse response, CQ dom, Domain domain, Url url)
        {
            domain.Server = FirstSeen(domain.Server, Header(response, "Server"));
            domain.XPoweredBy = FirstSeen(domain.XPoweredBy, Header(response, "X-Powered-By"));
            domain.Generator = FirstSeen(domain.Generator, Named(dom, "meta", "generator").FirstOrDefault()?.GetAttribute("content"));

            var page = url?.Uri ?? response.Uri ?? domain.Uri;
            var rule = _siteTypes.FirstOrDefault(siteType => Values(siteType.Location, response, dom, page).Any(value => Matches(value, siteType.Expression, siteType.Value)));
            var type = rule?.Type ?? SiteTypeEnum.Website;

            if (url != null)
                url.SiteType = type;
            if (rule != null || !domain.SiteType.HasValue)
                domain.SiteType = type;
            if (!string.IsNullOrEmpty(rule?.CmsName))
                domain.Cms = rule.CmsName;
        }

        /// <summary>
        /// Records each link to the checked domain (or a subdomain of it) with its anchor, rel and
        /// place on the page, classes the anchor text with the term lists, counts the links on the
        /// page and into Domain.TotalLinks, and scores them.
        /// </summary>
        public void CheckStatusAndLinks(Url url, CQ dom, string checkerDomain, List<string> branded, List<string> unnatural, List<string> generic)
        {
            GetUrlLinkCounts(dom, url);

            var brandedTerms = Terms(branded, _brandedTerms);
            var moneyTerms = Terms(unnatural, _moneyTerms);
            var genericTerms = Terms(generic, _genericTerms);
            var detector = new LinkPositionDetectorCsQuery();
            var found = 0;

            foreach (var item in Links(dom, url.Uri).Where(l => IsHost(l.Item1.Host, checkerDomain)))
            {
                var anchor = item.Item2;
                var rel = anchor.GetAttribute("rel") ?? string.Empty;
                var image = CQ.Create(anchor.InnerHTML).Select("img").FirstOrDefault();
                var link = new Link
                {
                    Uri = url.Uri,
                    Href = item.Item1.AbsoluteUri,
                    NoFollow = Regex.IsMatch(rel, @"\bnofollow\b", RegexOptions.IgnoreCase),
                    RelAuthor = Regex.IsMatch(rel, @"\bauthor\b", RegexOptions.IgnoreCase),
                    RelMe = Regex.IsMatch(rel, @"\bme\b", RegexOptions.IgnoreCase),
                    LinkType = image == null ? LinkTypeEnum.Text : LinkTypeEnum.Image,
                    AnchorText = (image == null ? anchor.InnerText : image.GetAttribute("alt") ?? string.Empty).Trim()
                };

                detector.Detect(url, link, anchor);
                link.AnchorTextType = AnchorTextType(link, checkerDomain, brandedTerms, moneyTerms, genericTerms);
                url.LinksFound.Add(link);
                found++;
            }

            // Domain.TotalLinks' own lock guards a get or a set, not the sum.
            lock (_linkCountLocker)
                url.ParentDomain.TotalLinks += found;

            LinkRanker.ScoreLinks(url, checkerDomain);
        }

        internal void Readability(ReadabilityCheckerCsQuery checker, Url url, CQ dom, Encoding encoding)
        {
            checker.CheckHtml(dom, encoding);

            url.WordCount = checker.WordCount;
            url.SentenceCount = checker.SentenceCount;
            url.HeaderCount = checker.HeaderCount;
            url.ParagraphCount = checker.ParagraphCount;
            url.ReadingTime = checker.ReadingTime;
            url.Sentiment = checker.Sentiment;
            url.SentimentScore = checker.SentimentScore;
            url.DaleChall = checker.DaleChall;
            url.FleschKincaidGradeLevel = checker.FleschKincaidGradeLevel;
            url.FleschKincaidReadingEaseScore = checker.FleschKincaidReadingEaseScore;
            url.GunningFogScore = checker.GunningFogScore;
            url.SmogIndex = checker.SmogIndex;
            url.Word1 = checker.Word1;
            url.Word2 = checker.Word2;
            url.Word3 = checker.Word3;
            url.Word4 = checker.Word4;
            url.Word5 = checker.Word5;
            url.Word6 = checker.Word6;
            url.Word7 = checker.Word7;
            url.Word8 = checker.Word8;
            url.Word9 = checker.Word9;
            url.Word10 = checker.Word10;
        }

        public static HttpStatusCode CheckStatus(Uri uri, Proxy proxy, int timeout, out string location, string userAgent)
        {
            string contentType;
            return CheckStatus(uri, proxy, timeout, out location, out contentType, userAgent);
        }

        /// <summary>
        /// A HEAD request that does not follow redirects: the status, the Location header and the
        /// content type. A failure with no reply gets the codes WebScraper uses: DNS failure 502,
        /// timeout 408, anything else 400.
        /// </summary>
        public static HttpStatusCode CheckStatus(Uri uri, Proxy proxy, int timeout, out string location, out string contentType, string userAgent)
        {
            location = null;
            contentType = null;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = "HEAD";
                request.AllowAutoRedirect = false;
                request.Timeout = timeout;
                request.UserAgent = userAgent;
                request.Proxy = proxy == null ? null : new WebProxy(proxy.IpAddress, proxy.Port) { Credentials = new NetworkCredential(proxy.Username, proxy.Password) };
                using (var response = (HttpWebResponse)request.GetResponse())
                    return Status(response, out location, out contentType);
            }
            catch (WebException e) when (e.Response is HttpWebResponse)
            {
                using (var response = (HttpWebResponse)e.Response)
                    return Status(response, out location, out contentType);
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.NameResolutionFailure)
                    return HttpStatusCode.BadGateway;
                return e.Status == WebExceptionStatus.Timeout ? HttpStatusCode.RequestTimeout : HttpStatusCode.BadRequest;
            }
            catch (Exception)
            {
                return HttpStatusCode.BadRequest;
            }
        }

        /// <summary>
        /// The distinct e-mail addresses in a page, ';'-separated. Pages hide addresses from
        /// harvesters as HTML entities (info&amp;#64;example.com) or %-escapes, often in mailto:
        /// links; both are undone first, the %-escapes in the page's encoding (UTF-8 when null).
        /// A '+' is kept, as addresses may hold one. File names such as logo@2x.png are left out.
        /// </summary>
        public static string ExtractEmailAndDecode(string html, Encoding encoding)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;

            var text = HttpUtility.UrlDecode(HttpUtility.HtmlDecode(html).Replace("+", "%2B"), encoding ?? Encoding.UTF8);
            return string.Join(";", EmailRegex.Matches(text).Cast<Match>().Select(match => match.Value).Where(value => !FileEnding.IsMatch(value)).Distinct(StringComparer.OrdinalIgnoreCase));
        }

        private static HttpStatusCode Status(HttpWebResponse response, out string location, out string contentType)
        {
            location = response.Headers[HttpResponseHeader.Location];
            contentType = response.ContentType;
            return response.StatusCode;
        }

        private Proxy NextProxy()
        {
            return _settings.ProxiesUrlScraping ? _proxyManager.GetNextProxy() : null;
        }

        private bool IsBroken(string link)
        {
            string location;
            var status = CheckStatus(new Uri(link), NextProxy(), _webScraper.Timeout, out location, _settings.UserAgent);
            return (int)status >= 400 && status != HttpStatusCode.MethodNotAllowed;
        }

        /// <summary>
        /// The first link on the homepage's site whose path or anchor text matches the pattern is
        /// fetched, and its address and e-mail addresses handed on.
        /// </summary>
        private void SpecialPage(List<Tuple<Uri, IDomObject>> links, string pattern, Action<string, string> found)
        {
            var link = links.FirstOrDefault(l => Regex.IsMatch(l.Item1.AbsolutePath + " " + l.Item2.InnerText, pattern, RegexOptions.IgnoreCase));
            if (link == null)
                return;

            Message?.Invoke("Checking: " + link.Item1);
            PageResponse response;
            var page = DownloadDocument(link.Item1.AbsoluteUri, false, _settings.MaximumDownloadSize, out response, true);
            found(link.Item1.AbsoluteUri, page == null ? null : ExtractEmailAndDecode(response.Content, response.Encoding));
        }

        private static string Profile(CQ dom, Uri page, bool wanted, params string[] hosts)
        {
            if (!wanted)
                return null;

            return Links(dom, page).Select(l => l.Item1)
                .FirstOrDefault(link => hosts.Any(host => IsHost(link.Host, host)) && link.AbsolutePath.Trim('/').Length > 0 && !ShareRegex.IsMatch(link.AbsolutePath))?.AbsoluteUri;
        }

        /// <summary>
        /// The http(s) links of the page, resolved against its address, with their anchors.
        /// </summary>
        private static IEnumerable<Tuple<Uri, IDomObject>> Links(CQ dom, Uri page)
        {
            foreach (var anchor in dom.Select("a[href]"))
            {
                Uri link;
                if (Uri.TryCreate(page, anchor.GetAttribute("href").Trim(), out link) && (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps))
                    yield return Tuple.Create(link, anchor);
            }
        }

        private static bool IsHost(string host, string domain)
        {
            return host.Equals(domain, StringComparison.OrdinalIgnoreCase) || host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase);
        }

        private static bool SameSite(Uri link, Uri page)
        {
            return Regex.Replace(link.Host, @"^www\.", string.Empty, RegexOptions.IgnoreCase).Equals(Regex.Replace(page.Host, @"^www\.", string.Empty, RegexOptions.IgnoreCase), StringComparison.OrdinalIgnoreCase);
        }

        private static IEnumerable<IDomObject> Named(CQ dom, string tag, string name)
        {
            return dom.Select(tag + "[name]").Where(element => element.GetAttribute("name").Trim().Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        private static string Header(PageResponse response, string name)
        {
            string value;
            return response.Headers.TryGetValue(name, out value) ? value : null;
        }

        private static string FirstSeen(string current, string value)
        {
            if (!string.IsNullOrEmpty(current) && current != "-")
                return current;
            return string.IsNullOrEmpty(value) ? "-" : value;
        }

        private static IEnumerable<string> Values(Location location, PageResponse response, CQ dom, Uri page)
        {
            switch (location)
            {
                case Location.AnchorText:
                    return dom.Select("a").Select(element => element.InnerText);
                case Location.AnchorHref:
                    return Attributes(dom, "a", "href");
                case Location.MetaContent:
                    return Attributes(dom, "meta", "content");
                case Location.Title:
                    return dom.Select("title").Select(element => element.InnerText);
                case Location.ImageAlt:
                    return Attributes(dom, "img", "alt");
                case Location.ImageSrc:
                    return Attributes(dom, "img", "src");
                case Location.LinkHref:
                    return Attributes(dom, "link", "href");
                case Location.ScriptSrc:
                    return Attributes(dom, "script", "src");
                case Location.ScriptCode:
                    return dom.Select("script:not([src])").Select(element => element.InnerHTML);
                case Location.IframeSrc:
                    return Attributes(dom, "iframe", "src");
                case Location.Id:
                    return Attributes(dom, "*", "id");
                case Location.Class:
                    return Attributes(dom, "*", "class");
                case Location.Name:
                    return Attributes(dom, "*", "name");
                case Location.Url:
                    return new[] { page.AbsoluteUri };
                case Location.Domain:
                    return new[] { page.Host };
                case Location.HttpHeader:
                    return response.Headers.Select(header => header.Key + ": " + header.Value);
            }
            return Enumerable.Empty<string>();
        }

        private static IEnumerable<string> Attributes(CQ dom, string tag, string attribute)
        {
            return dom.Select(tag + "[" + attribute + "]").Select(element => element.GetAttribute(attribute));
        }

        private static bool Matches(string value, Expression expression, string expected)
        {
            switch (expression)
            {
                case Expression.Contains:
                    return value.IndexOf(expected, StringComparison.OrdinalIgnoreCase) > -1;
                case Expression.BeginsWith:
                    return value.Trim().StartsWith(expected, StringComparison.OrdinalIgnoreCase);
                case Expression.EndsWith:
                    return value.Trim().EndsWith(expected, StringComparison.OrdinalIgnoreCase);
                default:
                    return value.Trim().Equals(expected, StringComparison.OrdinalIgnoreCase);
            }
        }

        private static List<string> Terms(List<string> given, IList<string> saved)
        {
            return (given ?? new List<string>()).Concat(saved).Where(term => !string.IsNullOrWhiteSpace(term)).ToList();
        }

        /// <summary>
        /// Image links are classed by their alt text. A text anchor is a URL, then a brand term
        /// (the whole anchor: Brand; within it: Branded), then a money term (Commercial), then a
        /// generic term; more than three words make the long-tail kind.
        /// </summary>
        private static AnchorTextTypeEnum AnchorTextType(Link link, string checkerDomain, List<string> branded, List<string> money, List<string> generic)
        {
            var text = link.AnchorText;
            if (link.LinkType == LinkTypeEnum.Image)
                return string.IsNullOrEmpty(text) ? AnchorTextTypeEnum.NoAltText : AnchorTextTypeEnum.AltText;
            if (string.IsNullOrEmpty(text))
                return AnchorTextTypeEnum.None;
            if (Regex.IsMatch(text, @"^(https?://|www\.)", RegexOptions.IgnoreCase) || text.IndexOf(checkerDomain, StringComparison.OrdinalIgnoreCase) > -1)
                return AnchorTextTypeEnum.Url;

            var longTail = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length > 3;
            if (HasTerm(text, branded, true))
                return AnchorTextTypeEnum.Brand;
            if (HasTerm(text, branded, false))
                return longTail ? AnchorTextTypeEnum.BrandedLongTail : AnchorTextTypeEnum.Branded;
            if (HasTerm(text, money, false))
                return longTail ? AnchorTextTypeEnum.CommercialLongTail : AnchorTextTypeEnum.Commercial;
            if (HasTerm(text, generic, false))
                return AnchorTextTypeEnum.Generic;
            return longTail ? AnchorTextTypeEnum.LongTail : AnchorTextTypeEnum.Unknown;
        }

        /// <summary>
        /// The settings' anchor lists hold patterns; a term that isn't a valid pattern is matched as
        /// plain text.
        /// </summary>
        private static bool HasTerm(string text, List<string> terms, bool whole)
        {
            return terms.Any(term =>
            {
                try
                {
                    return Regex.IsMatch(text, whole ? "^(?:" + term + ")$" : term, RegexOptions.IgnoreCase);
                }
                catch (ArgumentException)
                {
                    return whole ? text.Equals(term, StringComparison.OrdinalIgnoreCase) : text.IndexOf(term, StringComparison.OrdinalIgnoreCase) > -1;
                }
            });
        }
    }
}
