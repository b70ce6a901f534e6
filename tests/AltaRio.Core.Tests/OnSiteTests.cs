using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using AltaRio.Core.LinkAnaylzer;
using AltaRio.Core.Proxies;
using AltaRio.Core.Scrapers;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class OnSiteTests
    {
        /// <summary>
        /// The same ResponseTimeout of 5000 is also handed to the scraper as its own timeout
        /// argument by Scraper.
        /// </summary>
        private static DataCollectorSettings Settings() => new DataCollectorSettings { ResponseTimeout = 5000, MaximumDownloadSize = 100 };

        /// <summary>
        /// SiteTypes defaults to empty, so no site-type rule applies unless a test passes the
        /// shipped rules.
        /// </summary>
        private static SiteScraperCsQuery Scraper(DataCollectorSettings settings, string siteTypes = "") =>
            new SiteScraperCsQuery(new TestStrings { SiteTypes = siteTypes }, new ProxyManager(false), settings, settings.ResponseTimeout);

        /// <summary>Downloads a served page as DataCollector does, for a Url of a Domain.</summary>
        private static Fetched Page(SiteScraperCsQuery scraper, string address)
        {
            PageResponse response;
            // The size cap passed is 100, in kilobytes, as the charset and size test shows.
            var dom = scraper.DownloadDocument(address, false, 100, out response);
            // The Domain gets the page's own Uri and host, so links on the page are judged
            // internal or external against the Loopback address.
            var url = new Url(address) { ParentDomain = new Domain { Uri = new Uri(address), Host = new Uri(address).Host } };
            return new Fetched { Dom = dom, Response = response, Url = url };
        }

        private sealed class Fetched
        {
            public CsQuery.CQ Dom;
            public PageResponse Response;
            public Url Url;
        }

        [Fact]
        public void DomainAnalysisFindsEmailsSpecialPagesAndProfiles()
        {
            using (var server = new Loopback(req =>
            {
                switch (req.Url.AbsolutePath)
                {
                    // The root only redirects, so the homepage emails must come from /home.html,
                    // reached by following it.
                    case "/": return Reply.Redirect("/home.html");
                    case "/home.html":
                        // The homepage address is written with character entities; the scraper
                        // must decode them to find it.
                        return Reply.Text("<html><body><p>Write to inf&#111;&#64;site.test</p>" +
                            "<a href='/about-us'>Who we are</a> <a href='contact.html'>Get in touch: contact</a>" +
                            "<a href='http://other.test/privacy'>privacy elsewhere</a>" +
                            "<a href='https://twitter.com/share?url=x'>Tweet</a> <a href='https://twitter.com/sitetest'>Follow</a>" +
                            "<a href='https://www.facebook.com/sitetest/'>Like</a> <a href='https://www.linkedin.com/company/sitetest'>In</a>" +
                            "<a href='https://www.youtube.com/watch?v=abc'>Our film</a> <a href='https://www.youtube.com/@sitetest'>Channel</a>" +
                            "</body></html>");
                    case "/about-us": return Reply.Text("<p>Team: team@site.test, TEAM@site.test, john+news@site.test</p>");
                    // The at sign is percent-escaped and a query follows; the stored address keeps
                    // neither.
                    case "/contact.html": return Reply.Text("<a href='mailto:sales%40site.test?subject=Hi'>Mail us</a>");
                    default: return new Reply { Status = 404 };
                }
            }))
            {
                var settings = Settings();
                settings.DomainCheckEmailAddresses = true;
                settings.DomainCheckSocialNetworks = true;
                settings.TwitterAccounts = true;
                settings.FacebookAccounts = true;
                settings.YouTubeAccounts = true;
                var messages = new List<string>();
                var scraper = Scraper(settings);
                scraper.Message += messages.Add;
                var domain = new Domain { Uri = new Uri(server.BaseUrl), Host = "127.0.0.1" };

                scraper.Process(domain);

                Assert.Equal("info@site.test", domain.HomepageEmails);
                Assert.Equal(server.BaseUrl + "about-us", domain.AboutUrl);
                Assert.Equal("team@site.test;john+news@site.test", domain.AboutUrlEmails);
                Assert.Equal(server.BaseUrl + "contact.html", domain.ContactUrl);
                Assert.Equal("sales@site.test", domain.ContactUrlEmails);
                // The privacy link is on another site, and no page names the others.
                Assert.Null(domain.PrivacyUrl);
                Assert.Null(domain.TermsUrl);
                // Share links and video-watch links are passed over; only the account links become
                // profiles.
                Assert.Equal("https://twitter.com/sitetest", domain.TwitterProfile1);
                Assert.Equal("https://www.facebook.com/sitetest/", domain.FacebookProfile1);
                Assert.Equal("https://www.youtube.com/@sitetest", domain.YoutubeProfile1);
                // LinkedIn accounts were not asked for.
                Assert.Null(domain.LinkedInProfile1);
                // A progress message naming the contact page is raised through the Message event.
                Assert.Contains(messages, m => m.Contains("contact.html"));
            }
        }

        [Fact]
        public void ExtractEmailAndDecodeUndoesEntitiesAndEscapes()
        {
            // The input mixes an entity-encoded mailto, a percent-escaped address, an upper-case
            // duplicate and a plus address. It also has near-misses: a domain without a dot, a
            // lone percent sign and an image name containing @2x.
            var html = "<a href=\"mailto:&#105;nfo&#64;a.test\">x</a> %73ales%40b.test; INFO@A.TEST; j+k@b.test; no@address; 100% sure <img src=\"/img/logo@2x.png\">";
            // Only three addresses survive, lower-cased, in first-seen order, joined by
            // semicolons.
            Assert.Equal("info@a.test;sales@b.test;j+k@b.test", SiteScraperCsQuery.ExtractEmailAndDecode(html, null));
            // Null input gives an empty string, not null.
            Assert.Equal(string.Empty, SiteScraperCsQuery.ExtractEmailAndDecode(null, null));
        }

        [Fact]
        public void CheckStatusGivesStatusLocationAndContentTypeWithoutFollowing()
        {
            using (var server = new Loopback(req =>
            {
                switch (req.Url.AbsolutePath)
                {
                    case "/old": return Reply.Redirect("/new");
                    case "/new": return Reply.Text("<p>new</p>");
                    default: return new Reply { Status = 404 };
                }
            }))
            {
                string location, contentType;
                // A 301 is returned as MovedPermanently together with its Location, so CheckStatus
                // does not follow redirects.
                Assert.Equal(HttpStatusCode.MovedPermanently, SiteScraperCsQuery.CheckStatus(new Uri(server.BaseUrl + "old"), null, 5000, out location, "agent/1"));
                Assert.EndsWith("/new", location);
                // The overload with a contentType out parameter also reports the Content-Type
                // header.
                Assert.Equal(HttpStatusCode.OK, SiteScraperCsQuery.CheckStatus(new Uri(server.BaseUrl + "new"), null, 5000, out location, out contentType, "agent/1"));
                Assert.StartsWith("text/html", contentType);
                // A null user agent is accepted.
                Assert.Equal(HttpStatusCode.NotFound, SiteScraperCsQuery.CheckStatus(new Uri(server.BaseUrl + "gone"), null, 5000, out location, null));
                // Every check uses HEAD, so no page body is fetched.
                Assert.All(server.Requests, r => Assert.Equal("HEAD", r.Method));
                Assert.Equal("agent/1", server.Requests[0].Headers["User-Agent"]);
            }

            // Nothing listens on port 1: no reply at all.
            string none;
            // A refused connection is reported as BadRequest instead of being thrown.
            Assert.Equal(HttpStatusCode.BadRequest, SiteScraperCsQuery.CheckStatus(new Uri("http://127.0.0.1:1/"), null, 5000, out none, null));
        }

        [Fact]
        public void DownloadDocumentReadsTheCharsetAndCapsTheSizeInKb()
        {
            // Latin-1 stores é as one byte, which is not valid UTF-8 by itself, so the title only
            // reads back correctly if the declared charset is used.
            var latin1 = Encoding.GetEncoding("iso-8859-1");
            // /big returns 2007 bytes; every other path returns the Latin-1 page with its charset
            // named in Content-Type.
            using (var server = new Loopback(req => req.Url.AbsolutePath == "/big"
                ? Reply.Text("<p>" + new string('x', 2000) + "</p>")
                : new Reply { ContentType = "text/html; charset=iso-8859-1", Body = latin1.GetBytes("<title>Caf\u00e9</title>") }))
            {
                var scraper = Scraper(Settings());
                PageResponse response;

                var dom = scraper.DownloadDocument(server.BaseUrl + "cafe", false, 1, out response);
                Assert.Equal("Caf\u00e9", dom.Select("title")[0].InnerText);
                Assert.Equal("iso-8859-1", response.Charset);

                // 2007 bytes exceed a 1 KB cap of 1024 bytes, so no document comes back and the
                // status is RequestEntityTooLarge. A 2 KB cap of 2048 bytes lets the page through.
                Assert.Null(scraper.DownloadDocument(server.BaseUrl + "big", false, 1, out response));
                Assert.Equal(HttpStatusCode.RequestEntityTooLarge, response.HttpStatusCode);
                Assert.NotNull(scraper.DownloadDocument(server.BaseUrl + "big", false, 2, out response));
            }
        }

        [Fact]
        public void UrlAnalysisCountsMediaAndLinksAndReadsRobotsAndCanonical()
        {
            // Routing partner.test keeps the external link's broken-link check on the local server
            // instead of the network.
            using (var server = new Loopback(req =>
            {
                switch (req.Url.AbsolutePath)
                {
                    case "/page":
                        // Three images: one with alt, one without, and one whose alt is blank,
                        // which counts as without. The video tag and the embedded video frame make
                        // two videos, while the /map frame does not count. /ok, gone and /ok#top
                        // are internal and partner.test is external.
                        var reply = Reply.Text("<html><head><meta name='ROBOTS' content='noindex, follow'><link rel='canonical' href='http://site.test/page'></head><body>" +
                            "<img src='a.png' alt='A'><img src='b.png'><img src='c.png' alt=' '>" +
                            "<video src='v.mp4'></video><iframe src='https://www.youtube.com/embed/x'></iframe><iframe src='/map'></iframe>" +
                            "<a href='/ok'>ok</a><a href='gone'>gone</a><a href='/ok#top'>top</a><a href='mailto:a@b.test'>mail</a>" +
                            "<a href='http://partner.test/'>partner</a></body></html>");
                        // The robots header adds nofollow on top of the meta tag's noindex.
                        reply.Headers["X-Robots-Tag"] = "nofollow";
                        // The Link header lists prev first; the canonical value must be picked by
                        // its rel, not by position.
                        reply.Headers["Link"] = "<http://site.test/a>; rel=\"prev\", <http://site.test/page>; rel=\"canonical\"";
                        return reply;
                    case "/gone": return new Reply { Status = 404 };
                    default: return Reply.Text("ok");
                }
            }).Route("partner.test"))
            {
                var settings = Settings();
                settings.CheckRobotsMeta = true;
                settings.CheckCanonical = true;
                settings.UrlCheckBrokenLinks = true;
                var scraper = Scraper(settings);
                var page = Page(scraper, server.BaseUrl + "page");
                var url = page.Url;

                scraper.ImageCount(page.Dom, url);
                scraper.VideoCount(page.Dom, url);
                scraper.GetUrlLinkCounts(page.Dom, url);
                scraper.RobotsAccess(url, page.Dom, page.Response);
                scraper.CanonicalUrl(url, page.Dom, page.Response);

                // Trace: 3 images, 1 with alt, 2 without, and 2 videos.
                Assert.Equal(new int?[] { 3, 1, 2, 2 }, new[] { url.Images, url.ImagesWithAlt, url.ImagesWithoutAlt, url.Videos });
                Assert.Equal(3, url.InternalLinkCount);
                // The mailto link is not counted as internal or external.
                Assert.Equal(1, url.ExternalLinkCount);
                // /ok and /ok#top are one link; /gone answers 404.
                Assert.Equal(1, url.BrokenLinks);
                Assert.Equal("1", url.RobotsMetaTags);
                Assert.Equal("noindex, follow", url.RobotsMeta);
                Assert.Equal("nofollow", url.RobotsHeader);
                // noindex comes from the meta tag and nofollow from the header, so both flags are
                // set from the two sources together.
                Assert.True(url.RobotsNoindex);
                Assert.True(url.RobotsNofollow);
                Assert.Equal("http://site.test/page", url.CanonicalOnPage);
                Assert.Equal("http://site.test/page", url.CanonicalInHeader);

                // Without CheckRobotsMeta and CheckCanonical (and no backlink check) neither is read.
                var off = Scraper(Settings());
                var plain = Page(off, server.BaseUrl + "page");
                off.RobotsAccess(plain.Url, plain.Dom, plain.Response);
                off.CanonicalUrl(plain.Url, plain.Dom, plain.Response);
                Assert.Null(plain.Url.RobotsNoindex);
                Assert.Null(plain.Url.CanonicalOnPage);
            }
        }

        [Fact]
        public void SiteTypeFollowsTheRulesAndKeepsTheHeaders()
        {
            using (var server = new Loopback(req =>
            {
                if (req.Url.AbsolutePath != "/blog")
                    return Reply.Text("<p>plain</p>");
                var reply = Reply.Text("<meta name='generator' content='WordPress 6.4'><p>post</p>");
                reply.Headers["X-Powered-By"] = "PHP/8.2";
                return reply;
            }))
            {
                // Uses the shipped site-type rules from StringsValues instead of the empty
                // default.
                var scraper = Scraper(Settings(), new StringsValues().SiteTypes);

                var blog = Page(scraper, server.BaseUrl + "blog");
                var domain = blog.Url.ParentDomain;
                // DetectSiteType writes the result to both the Url and its Domain, and stores the
                // generator and X-Powered-By values on the Domain.
                scraper.DetectSiteType(blog.Response, blog.Dom, domain, blog.Url);
                Assert.Equal(SiteTypeEnum.Blog, blog.Url.SiteType);
                Assert.Equal(SiteTypeEnum.Blog, domain.SiteType);
                // GetCms gives the name without the version, while Generator keeps the meta
                // content whole.
                Assert.Equal("WordPress", blog.Url.GetCms());
                Assert.Equal("WordPress 6.4", domain.Generator);
                Assert.Equal("PHP/8.2", domain.XPoweredBy);

                // No rule matches: a plain website, with "-" for the missing generator.
                var plain = Page(scraper, server.BaseUrl + "plain");
                scraper.DetectSiteType(plain.Response, plain.Dom, plain.Url.ParentDomain, plain.Url);
                Assert.Equal(SiteTypeEnum.Website, plain.Url.SiteType);
                Assert.Equal(SiteTypeEnum.Website, plain.Url.ParentDomain.SiteType);
                Assert.Null(plain.Url.GetCms());
                Assert.Equal("-", plain.Url.ParentDomain.Generator);
            }
        }

        [Fact]
        public void BacklinkCheckFindsClassesPlacesAndRanksTheLinks()
        {
            // A saved money term joins the settings' lists, which are null by default.
            MoneyTermsClient.Save("widgets");
            try
            {
                // The page links to the checked domain from a sidebar with nofollow, from post
                // text twice, and from a footer image on a subdomain. It also links to
                // notacme.test with a brand anchor and to a local path.
                using (var server = new Loopback(req => Reply.Text("<html><body>" +
                    "<div class='sidebar'><a href='http://www.acme.test/' rel='nofollow'>Acme</a></div>" +
                    "<div class='entry-content'><p><a href='https://acme.test/widgets'>cheap blue widgets</a> and <a href='http://acme.test/x'>click here</a></p></div>" +
                    "<footer><a href='http://shop.acme.test/'><img src='logo.png'></a></footer>" +
                    "<a href='http://notacme.test/'>Acme</a><a href='/local'>local</a></body></html>")))
                {
                    var settings = Settings();
                    settings.BacklinkCheckerDomain = "acme.test";
                    var scraper = Scraper(settings);
                    var page = Page(scraper, server.BaseUrl + "post");
                    var url = page.Url;

                    // The first list makes Acme a brand anchor and the last makes click here
                    // generic; cheap blue widgets is commercial through the saved money term.
                    scraper.CheckStatusAndLinks(url, page.Dom, "acme.test", new List<string> { "acme" }, null, new List<string> { "click here" });

                    var links = url.LinksFound;
                    // Four links match: www, the bare domain twice, and the shop subdomain.
                    // notacme.test does not match despite its brand anchor, and /local is
                    // internal.
                    Assert.Equal(4, links.Count);
                    Assert.Equal(4, url.ParentDomain.TotalLinks);
                    // Five external links: the four matches plus notacme.test.
                    Assert.Equal(5, url.ExternalLinkCount);

                    Assert.Equal(new[] { "http://www.acme.test/", "https://acme.test/widgets", "http://acme.test/x", "http://shop.acme.test/" }, links.Select(l => l.Href));
                    // The image link has no text, so its anchor is empty and typed NoAltText.
                    Assert.Equal(new[] { "Acme", "cheap blue widgets", "click here", "" }, links.Select(l => l.AnchorText));
                    Assert.Equal(new[] { AnchorTextTypeEnum.Brand, AnchorTextTypeEnum.Commercial, AnchorTextTypeEnum.Generic, AnchorTextTypeEnum.NoAltText }, links.Select(l => l.AnchorTextType).ToArray());
                    // Location follows the enclosing element: the sidebar class, the entry-content
                    // class as Post, and the footer element.
                    Assert.Equal(new[] { LinkLocationEnum.Sidebar, LinkLocationEnum.Post, LinkLocationEnum.Post, LinkLocationEnum.Footer }, links.Select(l => l.LinkLocation).ToArray());
                    Assert.Equal(new[] { true, false, false, false }, links.Select(l => l.NoFollow));
                    Assert.Equal(LinkTypeEnum.Image, links[3].LinkType);
                    Assert.Equal(new[] { LinkScore.Ignore, LinkScore.Optimized, LinkScore.Review, LinkScore.Suspect }, links.Select(l => l.Score).ToArray());

                    // A second page of the same domain adds to its total.
                    var second = new Url(server.BaseUrl + "other") { ParentDomain = url.ParentDomain };
                    // With null lists the same four links are counted again, so the domain total
                    // rises from 4 to 8.
                    scraper.CheckStatusAndLinks(second, page.Dom, "acme.test", null, null, null);
                    Assert.Equal(8, url.ParentDomain.TotalLinks);
                }
            }
            finally
            {
                // Saving an empty string clears the saved money terms, so widgets does not leak
                // into other tests.
                MoneyTermsClient.Save(string.Empty);
            }
        }
    }
}
