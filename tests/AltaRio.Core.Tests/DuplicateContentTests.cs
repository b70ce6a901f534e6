using System;
using System.Linq;
using System.Web;
using AltaRio.Core.Proxies;
using AltaRio.Core.Scrapers;
using CsQuery;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class DuplicateContentTests
    {
        /// <summary>
        /// Two long paragraphs of different lengths give two text nodes long enough for 13-word
        /// snippets. The short h1 is not chosen.
        /// </summary>
        private const string Article = "<html><body><h1>Short title</h1>" +
            "<p>The quick brown fox jumps over the lazy dog while the farmer watches from the old red barn door.</p>" +
            "<p>Every morning the baker opens his little shop and sells fresh bread to the people of the quiet village.</p></body></html>";

        [Fact]
        public void CheckSearchesTwoSnippetsAndCountsTheResults()
        {
            // The results hold a /url?q= redirect link, a direct absolute link and a relative
            // link. The first is expected unwrapped to its target and the relative one dropped.
            using (var google = new Loopback(req => Reply.Text("<div id='resultStats'>About 1,230 results (0.25 seconds)</div>" +
                "<div id='search'><h3><a href='/url?q=http://copy.test/page&amp;sa=U'>Copy</a></h3><h3><a href='http://other.test/x'>Other</a></h3>" +
                "<h3><a href='/relative'>Skipped</a></h3></div>")).Route("www.google.com"))
            {
                var url = new Url("http://site.test/article");
                new DuplicateContentChecker().Check(url, CQ.Create(Article), "site.test", 2, true);

                // "About 1,230 results" is read with its thousands separator into 1230.
                Assert.Equal(1230, url.GoogleResults);
                Assert.Equal(new[] { "http://copy.test/page", "http://other.test/x" }, url.GoogleDuplicateContentUrls);
                // The middle 13 words of the two longest text nodes, longest first, quoted, with the
                // site left out.
                Assert.Equal("baker opens his little shop and sells fresh bread to the people of", url.GoogleDuplicateContentSnippet1);
                Assert.Equal("fox jumps over the lazy dog while the farmer watches from the old", url.GoogleDuplicateContentSnippet2);
                var query = HttpUtility.ParseQueryString(google.Requests.Single().Url.Query);
                Assert.Equal("\"" + url.GoogleDuplicateContentSnippet1 + "\" \"" + url.GoogleDuplicateContentSnippet2 + "\" -site:site.test", query["q"]);
                Assert.Equal("1", query["filter"]);
                // The results URL stored on the Url puts filter=1 before the query.
                Assert.StartsWith("https://www.google.com/search?filter=1&q=", url.GoogleResultsUrl);

                // Text too short for a snippet: -1, and no search.
                var shortPage = new Url("http://site.test/short");
                new DuplicateContentChecker().Check(shortPage, CQ.Create("<p>Too short to search.</p>"), null, 0, false);
                Assert.Equal(-1, shortPage.GoogleResults);
                // The request count staying at one is what shows no second search was sent.
                Assert.Single(google.Requests);
            }
        }

        [Fact]
        public void ARedirectFromTheSearchMeansBlocked()
        {
            using (var google = new Loopback(req => Reply.Redirect("https://www.google.com/sorry/index", 302)).Route("www.google.com"))
            {
                var url = new Url("http://site.test/article");
                // Check throws a plain Exception after setting the error text, and GoogleResults
                // stays null.
                Assert.Throws<Exception>(() => new DuplicateContentChecker().Check(url, CQ.Create(Article), null, 0, false));
                Assert.Equal("Your IP has been blocked by Google", url.GoogleDuplicationResultsError);
                Assert.Null(url.GoogleResults);

                // Through a proxy, the proxy is marked blocked.
                var proxy = new Proxy { IpAddress = "127.0.0.1", Port = google.Port };
                // The proxy points at the loopback port, so the same redirect comes back and is
                // blamed on the proxy, whose address starts the error text.
                Assert.Throws<Exception>(() => new DuplicateContentChecker().Check(url, CQ.Create(Article), null, 0, false, proxy));
                Assert.True(proxy.Blocked);
                Assert.StartsWith("Blocked Connection - Proxy 127.0.0.1:", url.GoogleDuplicationResultsError);
            }
        }
    }
}
