/*
 * Checks the fetching clients against a local HTTP server. Each Loopback takes a handler that
 * turns one incoming request into a Reply, and keeps every request in Requests for later asserts.
 * Each server is disposed by its using block when the test ends. Clients that build their own
 * addresses (MyAddrClient, BingClient and SocialMetricsClient) are tested with Route(host), under
 * which the handler answers the requests those clients make to that host name. The scraper tests
 * instead pass server.BaseUrl plus a path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using AltaRio.Core.Proxies;
using AltaRio.Core.Scrapers;
using AltaRio.Core.ThirdPartyMetrics;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class FetchingTests
    {
        [Fact]
        public void WebScraperKeepsCookiesBetweenGetAndPost()
        {
            using (var server = new Loopback(req =>
            {
                if (req.Url.AbsolutePath == "/login")
                {
                    var reply = Reply.Text("form");
                    // The cookie set here on the GET must come back on the later POST to another
                    // path. Its path=/ attribute is not echoed back, so the expected Cookie header
                    // is just session=s1.
                    reply.Headers["Set-Cookie"] = "session=s1; path=/";
                    return reply;
                }
                // Echoes the Cookie header and the body in one string so one assert checks both; a
                // missing header gives an empty part, as the last assert expects.
                return Reply.Text("cookie=" + req.Headers["Cookie"] + " body=" + req.Body);
            }))
            {
                var scraper = new WebScraper(5000);
                var first = scraper.Get(server.BaseUrl + "login", false, null, false, 100000, "text/html");
                Assert.Equal(HttpStatusCode.OK, first.HttpStatusCode);
                Assert.Equal("form", first.Content);

                // The form value "a b" is expected form-encoded, with the space becoming +, and
                // the POST must carry the first user agent in the settings.
                var posted = scraper.Post(server.BaseUrl + "submit", null, new Dictionary<string, string> { { "user", "a b" } }, true);
                Assert.Equal("cookie=session=s1 body=user=a+b", posted.Content);
                Assert.Equal("POST", server.Requests.Last().Method);
                Assert.Equal(Settings.Data.Instance.UserAgents[0].HttpUserAgent, server.Requests.Last().Headers["User-Agent"]);

                // A new scraper starts with no cookies.
                Assert.Equal("cookie= body=", new WebScraper(5000).Get(server.BaseUrl + "page", false, null, false, 100000, "text/html").Content);
            }
        }

        [Fact]
        public void WebScraperReportsRedirectsSizeCapAndWrongMimeType()
        {
            using (var server = new Loopback(req =>
            {
                switch (req.Url.AbsolutePath)
                {
                    // Reply.Redirect with no status given is expected to give the 301 that the
                    // first Get asserts.
                    case "/old": return Reply.Redirect("/new");
                    case "/new": return Reply.Text("<html><meta charset=\"iso-8859-1\">caf\u00e9</html>", "text/html");
                    case "/big": return Reply.Text(new string('x', 5000));
                    default: return Reply.Text("%PDF", "application/pdf");
                }
            }))
            {
                var scraper = new WebScraper(5000);

                // With redirects off, the 301 itself is the result, and its Uri holds the Location
                // target resolved against the server rather than the requested address.
                var notFollowed = scraper.Get(server.BaseUrl + "old", false, null, false, 100000, "text/html");
                Assert.Equal(HttpStatusCode.MovedPermanently, notFollowed.HttpStatusCode);
                Assert.Equal(server.BaseUrl + "new", notFollowed.Uri.ToString());

                var followed = scraper.Get(server.BaseUrl + "old", false, null, true, 100000, "text/html");
                Assert.Equal(HttpStatusCode.OK, followed.HttpStatusCode);
                Assert.Equal(server.BaseUrl + "new", followed.Uri.ToString());
                Assert.Equal("iso-8859-1", followed.Charset);
                // The body's bytes are decoded with the charset the page's meta tag names, not as
                // UTF-8: é, sent as two UTF-8 bytes and read as ISO-8859-1, gives the two
                // characters asserted here.
                Assert.Contains("caf\u00c3\u00a9", followed.Content);

                // A 5000-byte body against a cap of 1000 gives status 413, with
                // MaximumFileSizeExceeded set and no bytes kept.
                var big = scraper.Get(server.BaseUrl + "big", false, null, false, 1000, "text/html");
                Assert.Equal(HttpStatusCode.RequestEntityTooLarge, big.HttpStatusCode);
                Assert.True(big.MaximumFileSizeExceeded);
                Assert.Empty(big.Bytes);

                // Only text/html is accepted here, so the PDF keeps its 200 and its content type
                // but has null Content and no bytes.
                var pdf = scraper.Get(server.BaseUrl + "file.pdf", false, null, false, 100000, "text/html");
                Assert.Equal(HttpStatusCode.OK, pdf.HttpStatusCode);
                Assert.Equal("application/pdf", pdf.ContentType);
                Assert.Null(pdf.Content);
                Assert.Empty(pdf.Bytes);
            }
        }

        [Fact]
        public void AsyncWebScraperReturnsThePageWithinTheCallsSizeLimit()
        {
            using (var server = new Loopback(req => Reply.Text(req.Url.AbsolutePath == "/big" ? new string('x', 5000) : "<html>caf\u00e9</html>")))
            {
                var scraper = new AsyncWebScraper();
                // PageResponse is read right after the call returns, so the asserts rely on the
                // fetch being finished by then.
                scraper.GetHtmlPageAsync(server.BaseUrl + "page", "agent", false);
                Assert.Equal(HttpStatusCode.OK, scraper.PageResponse.HttpStatusCode);
                Assert.Equal("<html>caf\u00e9</html>", scraper.PageResponse.Content);

                // The size cap is a per-call argument: the earlier page passed without one, and
                // the same scraper gives 413 here with 5000 bytes against 1000.
                scraper.GetHtmlPageAsync(server.BaseUrl + "big", "agent", false, maxDownloadSize: 1000);
                Assert.Equal(HttpStatusCode.RequestEntityTooLarge, scraper.PageResponse.HttpStatusCode);
            }
        }

        [Fact]
        public void MyAddrClientReadsBothKeysAfterLoggingIn()
        {
            using (var whois = AccountSite("whois.my-addr.com", "https://whois.my-addr.com/api_parsed_xml/W123/example.com/"))
            using (var alexa = AccountSite("alexa-rank.my-addr.com", "https://alexa-rank.my-addr.com/e_api/A456/example.com/"))
            {
                // The expected keys are the segments W123 and A456 of the links that each routed
                // account site shows to a signed-in session.
                var keys = MyAddrClient.GetKeys("user", "secret");
                Assert.False(keys.Failed);
                Assert.Equal("W123", keys.WhoisKey);
                Assert.Equal("A456", keys.AlexaKey);
                // The login form is posted exactly once to the whois host, form-encoded with
                // username first.
                Assert.Equal("username=user&password=secret", whois.Requests.Single(r => r.Method == "POST").Body);

                // A wrong password lands on a page with no key: Failed, and no key is set.
                var failed = MyAddrClient.GetKeys("user", "wrong");
                Assert.True(failed.Failed);
                Assert.Null(failed.WhoisKey);
            }
        }

        [Fact]
        public void MyAddrClientGivesNullWhenTheLoginPageIsEmpty()
        {
            // An empty page on the whois host makes GetKeys return null, not a result with Failed
            // set.
            using (new Loopback(req => Reply.Text("")).Route("whois.my-addr.com"))
                Assert.Null(MyAddrClient.GetKeys("user", "secret"));
        }

        /// <summary>
        /// An account site: the login form sets a session cookie, the right password marks the
        /// session signed in, and the API checker page shows the key to a signed-in session only.
        /// </summary>
        private static Loopback AccountSite(string host, string keyLink)
        {
            // Holds the Cookie header values of signed-in sessions; it is locked because the
            // handler may serve several requests at once.
            var signedIn = new HashSet<string>();
            return new Loopback(req =>
            {
                var session = req.Headers["Cookie"] ?? string.Empty;
                if (req.Url.AbsolutePath == "/login.php" && req.Method == "GET")
                {
                    var form = Reply.Text("<form>");
                    // Each GET of the form gives a fresh session id. A session is signed in only
                    // if that same cookie comes back on the POST and on the later pages.
                    form.Headers["Set-Cookie"] = "PHPSESSID=" + Guid.NewGuid().ToString("N") + "; path=/";
                    return form;
                }
                if (req.Url.AbsolutePath == "/login.php")
                {
                    // Only a body ending in password=secret signs the session in; "wrong" leaves
                    // it out, so the key page later says Please sign in.
                    if (req.Body.EndsWith("password=secret"))
                        lock (signedIn) signedIn.Add(session);
                    return Reply.Redirect("/account.php", 302);
                }
                if (req.Url.AbsolutePath == "/account.php")
                    return Reply.Text("Account");
                // Any other path is the API checker page, which shows the key link to signed-in
                // sessions only.
                lock (signedIn)
                    return Reply.Text(signedIn.Contains(session) ? "<a href=\"" + keyLink + "\">API</a>" : "Please sign in");
            }).Route(host);
        }

        [Fact]
        public void BingCountsAreReadFromTheResultPage()
        {
            using (var server = new Loopback(req =>
            {
                // The query is unescaped before matching, so the test passes whether or not the
                // client escapes the colon.
                var query = Uri.UnescapeDataString(req.Url.Query);
                if (query == "?q=linkfromdomain:example.com")
                    return Reply.Text("<html><body><span class=\"sb_count\">1,234 results</span></body></html>");
                if (query == "?q=site:www.example.com")
                    return Reply.Text("<html><body><span class=\"sb_count\">56&#160;resultat</span></body></html>");
                return Reply.Text("<html><body>No results found for <b>" + query + "</b></body></html>");
            }).Route("www.bing.com"))
            {
                var bing = new Bing.BingClient();
                var domain = new Domain { RootDomain = "example.com", Uri = new Uri("http://www.example.com/") };
                Assert.Equal(1234, bing.LinkFromDomain(domain));
                Assert.Equal(56, bing.IndexedPages(domain));

                // Neither query for example.org matches, so the no-results page comes back and
                // both counts must be 0.
                var unknown = new Domain { RootDomain = "example.org", Uri = new Uri("http://example.org/") };
                Assert.Equal(0, bing.LinkFromDomain(unknown));
                Assert.Equal(0, bing.IndexedPages(unknown));
            }
        }

        [Fact]
        public void PinterestCountsComeFromTheCountReply()
        {
            // Requests whose query contains "page" get count 7 and all others get 42, so the
            // domain and the url read different values.
            using (var server = new Loopback(req => Reply.Text("{\"url\":\"x\",\"count\":" + (req.Url.Query.Contains("page") ? 7 : 42) + "}", "application/json")).Route("api.pinterest.com"))
            {
                var client = new SocialMetricsClient(new StringsValues(), new ProxyManager(false), false, 5000);
                var domain = new Domain { Uri = new Uri("http://example.com/") };
                client.Pinterest(domain);
                Assert.Equal(42, domain.PinterestPins);
                // The domain's address is sent URL-encoded in the url parameter, with lowercase
                // hex escapes.
                Assert.EndsWith("url=http%3a%2f%2fexample.com%2f", server.Requests[0].Url.Query);

                var url = new Url("http://example.com/page");
                client.Pinterest(url);
                Assert.Equal(7, url.UrlPinterestPins);

                // A count above zero is kept, with no new request.
                client.Pinterest(domain);
                // Two requests in all, one for the domain and one for the url; the third call
                // sends no request and keeps the count it already has.
                Assert.Equal(2, server.Requests.Count);
            }
        }
    }
}
