/*
 * Tests the Google clients against loopback servers routed to Google's hosts.
 * GoogleIndexationClient checks whether a page appears in search results, and GoogleMalwareClient
 * puts domains into one Safe Browsing lookup. GoogleAnalyticsClient reads a profile and per-path
 * statistics, and GoogleWebmasterTools puts Search Console figures onto a Url. Each handler
 * answers from the request's path, query or body, and the request logs let the tests check the
 * URLs, headers and JSON bodies the clients send. The analytics and Search Console clients take a
 * token function, so no sign-in takes place here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using AltaRio.Core.Google;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class GoogleTests
    {
        /// <summary>
        /// Two results, one behind a /url?q= redirect link and one a direct link to /other-page, so
        /// the index check meets both link forms.
        /// </summary>
        private const string Results =
            "<html><body><div id='resultStats'>About 2 results</div><div id='search'>" +
            "<div class='g'><a href='/url?q=https://www.example.com/&amp;sa=U'><h3>Example</h3></a></div>" +
            "<div class='g'><a href='http://example.com/other-page'><h3>Other</h3></a></div></div></body></html>";

        [Fact]
        public void IndexCheckFindsAPageAmongTheResults()
        {
            // Queries containing "missing" get Google's no-match page. Every other query gets
            // Results.
            using (var google = new Loopback(req =>
                req.Url.Query.Contains("missing") ? Reply.Text("<p>Your search - x - did not match any documents.</p>") : Reply.Text(Results))
                .Route("www.google.com"))
            {
                var client = new GoogleIndexationClient();
                var domain = new Domain { Uri = new Uri("http://example.com") };
                var listed = new Url("http://example.com/other-page/");
                var notListed = new Url("http://example.com/other");
                var missing = new Url("http://example.com/missing");

                // The domain counts as found among Results. The check also records the search URL
                // on the Domain: filter=0 and the quoted address.
                Assert.True(client.IsUrlIndexedWithQuotes(domain, null));
                Assert.True(domain.GoogleIndexed);
                Assert.Equal("https://www.google.com/search?filter=0&q=" + HttpUtility.UrlEncode("\"http://example.com/\""), domain.GoogleIndexedUrl);
                // Without quotes, the trailing slash on /other-page/ does not stop it matching the
                // listed /other-page.
                Assert.True(client.IsUrlIndexedWithoutQuotes(listed, null));
                // /other is only a prefix of /other-page, which does not count as indexed.
                Assert.False(client.IsUrlIndexedWithQuotes(notListed, null));
                Assert.False(notListed.GoogleIndexed);
                Assert.False(client.IsUrlIndexedWithoutQuotes(missing, null));
                // A no-match page is a plain negative, not an error, so no error text is set.
                Assert.Null(missing.GoogleIndexedResultsError);
                Assert.Equal("\"http://example.com/\"", HttpUtility.ParseQueryString(google.Requests[0].Url.Query)["q"]);
            }
        }

        [Fact]
        public void IndexCheckReportsABlockAndAFailedRequest()
        {
            // The handler reads status each time, so changing it later changes the reply to the
            // next request.
            var status = 302;
            using (new Loopback(req => new Reply { Status = status }).Route("www.google.com"))
            {
                var client = new GoogleIndexationClient();
                var url = new Url("http://example.com/page");

                // A 302 is treated as a block: the exception says "Blocked Connection" and
                // GoogleIndexed stays unset.
                Assert.Equal("Blocked Connection", Assert.ThrowsAny<Exception>(() => client.IsUrlIndexedWithQuotes(url, null)).Message);
                Assert.Equal("Your IP has been blocked by Google", url.GoogleIndexedResultsError);
                Assert.Null(url.GoogleIndexed);

                status = 503;
                var domain = new Domain { Uri = new Uri("http://example.com/") };
                Assert.ThrowsAny<Exception>(() => client.IsUrlIndexedWithoutQuotes(domain, null));
                // Other failing statuses become "Connection Error: " plus the HttpStatusCode name,
                // here ServiceUnavailable for 503.
                Assert.Equal("Connection Error: ServiceUnavailable", domain.GoogleIndexedResultsError);
                Assert.Null(domain.GoogleIndexed);
            }
        }

        [Fact]
        public void MalwareLookupMarksOnlyTheListedDomain()
        {
            // Only a request body naming bad.example gets matches. Any other body gets an empty
            // object, which the client reads as no threats.
            using (var google = new Loopback(req => Reply.Text(req.Body.Contains("http://bad.example/")
                ? "{\"matches\":[" + Match("MALWARE") + "," + Match("SOCIAL_ENGINEERING") + "]}" : "{}", "application/json"))
                .Route("safebrowsing.googleapis.com"))
            {
                var good = new Domain { Uri = new Uri("http://good.example/") };
                var bad = new Domain { Uri = new Uri("http://bad.example/") };

                // Both domains go into a single POST. Matches are applied by their threat URL, so
                // only bad.example receives them.
                GoogleMalwareClient.HasMalware(new List<Domain> { good, bad }, "key-1");

                Assert.Equal("ok", good.MalwareResult);
                // Threat types are lowercased with underscores turned into spaces, then joined by
                // commas in the order returned.
                Assert.Equal("malware,social engineering", bad.MalwareResult);
                var request = google.Requests.Single();
                Assert.Equal("POST", request.Method);
                Assert.Equal("key-1", HttpUtility.ParseQueryString(request.Url.Query)["key"]);
                Assert.Equal(new[] { "http://good.example/", "http://bad.example/" },
                    JObject.Parse(request.Body).SelectTokens("threatInfo.threatEntries[*].url").Select(t => (string)t));
            }
        }

        /// <summary>
        /// Builds one Safe Browsing match entry for bad.example with the given threat type.
        /// </summary>
        private static string Match(string threat) =>
            "{\"threatType\":\"" + threat + "\",\"platformType\":\"ANY_PLATFORM\",\"threatEntryType\":\"URL\",\"threat\":{\"url\":\"http://bad.example/\"}}";

        [Fact]
        public void AnalyticsGivesTheProfileAndARowPerPath()
        {
            // The handler counts failures down, so the first statistics request gets a 503. The
            // rows only arrive if the client retries.
            var failures = 1;
            using (var google = new Loopback(req =>
                {
                    if (req.Url.AbsolutePath.EndsWith("/profiles/9"))
                        return Reply.Text("{\"id\":\"9\",\"defaultPage\":\"index.html\"}", "application/json");
                    if (failures-- > 0)
                        return Reply.Text("{\"error\":{\"code\":503,\"message\":\"Backend Error\"}}", "application/json", 503);
                    return Reply.Text("{\"totalResults\":2,\"columnHeaders\":[{\"name\":\"ga:pagePath\"},{\"name\":\"ga:pageviews\"},{\"name\":\"ga:sessions\"},{\"name\":\"ga:avgTimeOnPage\"}]," +
                                      "\"rows\":[[\"/\",\"120\",\"80\",\"35.5\"],[\"/about?x=1\",\"7\",\"0\",\"1.25E1\"]]}", "application/json");
                }).Route("www.googleapis.com"))
            {
                // The token comes from the supplied function and is sent as a Bearer token.
                var client = new GoogleAnalyticsClient(() => "token-1");

                Assert.Equal("index.html", client.GetProfile("1", "UA-1-1", "9").DefaultPage);
                // Fetches rows for profile 9 over January with the new-visitors segment. total
                // receives the reply's totalResults.
                var rows = client.FetchAllStatistics("machine-1", 1, 10000, "9", new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), 0,
                    out var error, out var total, GaSegments.NewVisitors);

                Assert.Null(error);
                Assert.Equal(2, total);
                Assert.Equal(new[] { "/", "/about?x=1" }, rows.Select(r => r.Path));
                // Row cells are matched to fields by column header name. Numeric strings become
                // decimals, including exponent form, so 1.25E1 gives 12.5.
                Assert.Equal(120m, rows[0].PageViews);
                Assert.Equal(80m, rows[0].Sessions);
                Assert.Equal(12.5m, rows[1].AvgTimeOnPage);
                // Metrics missing from columnHeaders stay null instead of zero.
                Assert.Null(rows[1].Exits);
                Assert.Equal("Found", rows[1].GoogleAnalyticsStatus);

                var request = google.Requests.Last();
                var query = HttpUtility.ParseQueryString(request.Url.Query);
                Assert.Equal("Bearer token-1", request.Headers["Authorization"]);
                Assert.Equal("ga:9", query["ids"]);
                Assert.Equal("2024-01-01", query["start-date"]);
                // NewVisitors maps to segment gaid::-2. With segment 0 no segment parameter is
                // sent, as the failure test shows.
                Assert.Equal("gaid::-2", query["segment"]);
                Assert.Equal("machine-1", query["quotaUser"]);
                // Ten metrics are requested even though the reply only carries three.
                Assert.Equal(10, query["metrics"].Split(',').Length);
                // Three requests in all: the profile, the failed statistics request and its retry.
                Assert.Equal(3, google.Requests.Count);
                Assert.Equal("New Visitors", GoogleAnalyticsClient.GaSegmentText(GaSegments.NewVisitors));
                Assert.Equal("All Visits", GoogleAnalyticsClient.GaSegmentText(0));
            }
        }

        [Fact]
        public void AnalyticsFailuresGiveNoRowsAndNoProfile()
        {
            // Every request gets a 403 with a JSON error body.
            using (var google = new Loopback(req => Reply.Text(
                "{\"error\":{\"code\":403,\"message\":\"User does not have sufficient permissions for this profile.\"}}", "application/json", 403))
                .Route("www.googleapis.com"))
            {
                var client = new GoogleAnalyticsClient(() => "token-1");
                // A failed profile request gives null instead of an exception.
                Assert.Null(client.GetProfile("1", "UA-1-1", "9"));
                var rows = client.FetchAllStatistics(null, 1, 10000, "9", DateTime.Today, DateTime.Today, 0, out var error, out var total, 0);
                Assert.Empty(rows);
                // The error text is taken from the message in the JSON error body.
                Assert.Equal("User does not have sufficient permissions for this profile.", error);
                Assert.Null(HttpUtility.ParseQueryString(google.Requests.Last().Url.Query)["segment"]);

                // Without a readable certificate there is no token: still no profile, and no request.
                var count = google.Requests.Count;
                // A service account whose key file cannot be read yields no token.
                var unsigned = new GoogleAnalyticsClient("robot@example.iam.gserviceaccount.com", "/nonexistent/key.p12");
                Assert.Null(unsigned.GetProfile("1", "UA-1-1", "9"));
                Assert.Equal(count, google.Requests.Count);
            }
        }

        [Fact]
        public void SearchConsoleFiguresGoOntoTheUrl()
        {
            // Twelve rows, where keyword i has i clicks, 10i impressions, a ctr of 0.1 and
            // position i. That gives 78 clicks, 780 impressions and an average position of 6.5.
            var rows = Enumerable.Range(1, 12).Select(i =>
                "{\"keys\":[\"keyword " + i + "\"],\"clicks\":" + i + ",\"impressions\":" + (i * 10) + ",\"ctr\":0.1,\"position\":" + i + "}");
            using (var google = new Loopback(req => Reply.Text("{\"rows\":[" + string.Join(",", rows) + "]}", "application/json"))
                .Route("www.googleapis.com"))
            {
                var url = new Url("https://www.example.com/page");
                new GoogleWebmasterTools(() => "token-2").Fetch("machine-1", url, "https://www.example.com/",
                    new DateTime(2024, 2, 1), new DateTime(2024, 2, 29), "Mobile", "usa");

                Assert.Equal(12, url.SearchAnalyticsKeywordCount);
                Assert.Equal(78, url.SearchAnalyticsClicks);
                Assert.Equal(780, url.SearchAnalyticsImpressions);
                // Ctr is stored as a percentage, so 0.1 becomes 10.
                Assert.Equal(10, url.SearchAnalyticsAverageCtr.Value, 6);
                Assert.Equal(6.5, url.SearchAnalyticsAveragePosition);
                // The keyword slots run from the row with the most clicks and impressions down, so
                // keyword 12 is first and keyword 3 tenth. The last two rows count in the totals
                // but get no slot.
                Assert.Equal("keyword 12", url.SearchAnalyticsKeywordOne);
                Assert.Equal(12, url.SearchAnalyticsKeywordOneClicks);
                Assert.Equal(120, url.SearchAnalyticsKeywordOneImpressions);
                Assert.Equal(10, url.SearchAnalyticsKeywordOneCtr.Value, 6);
                Assert.Equal("keyword 3", url.SearchAnalyticsKeywordTen);
                Assert.Equal(3, url.SearchAnalyticsKeywordTenPosition);

                var request = google.Requests.Single();
                Assert.Equal("Bearer token-2", request.Headers["Authorization"]);
                // The site URL goes into the path as given, trailing slash included, which
                // produces the double slash.
                Assert.Equal("/webmasters/v3/sites/https://www.example.com//searchAnalytics/query", request.Url.AbsolutePath);
                Assert.Equal("machine-1", HttpUtility.ParseQueryString(request.Url.Query)["quotaUser"]);
                var body = JObject.Parse(request.Body);
                Assert.Equal("2024-02-29", (string)body["endDate"]);
                // The filters restrict results to the page, the device in upper case and the
                // country as given.
                Assert.Equal(new[] { "page=https://www.example.com/page", "device=MOBILE", "country=usa" },
                    body.SelectTokens("dimensionFilterGroups[0].filters[*]").Select(f => f["dimension"] + "=" + f["expression"]));
            }
        }
    }
}
