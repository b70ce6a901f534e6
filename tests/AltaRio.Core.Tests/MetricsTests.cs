/*
 * Runs each third-party metrics client against a Loopback server that answers in that service's
 * reply format. Each test then asserts both the fields the client wrote onto Domain or Url objects
 * and the request it sent. Most handlers are lambdas over a captured local, so reassigning that
 * local mid-test changes later replies without a new server. server.Requests records requests in
 * arrival order, and the index-based assertions depend on the order in which the test calls the
 * client.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using AltaRio.Core.ThirdPartyMetrics;
using AltaRio.Core.ThirdPartyMetrics.MajesticSeo;
using AltaRio.Core.ThirdPartyMetrics.MozApi;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AltaRio.Core.Tests
{
    /// <summary>
    /// Each third-party client against a loopback stand-in of its service, in the service's reply format.
    /// </summary>
    public class MetricsTests
    {
        /// <summary>
        /// Reads one query value; the NameValueCollection indexer returns null for a missing name,
        /// so an absent parameter compares as null.
        /// </summary>
        private static string Query(Received r, string name) => HttpUtility.ParseQueryString(r.Url.Query)[name];

        /// <summary>
        /// Tld defaults to org and the Uri always ends in a slash; a domain with a multi-level
        /// suffix must pass it, as the co.uk test does.
        /// </summary>
        private static Domain NewDomain(string host, string tld = "org") =>
            new Domain { Uri = new Uri("http://" + host + "/"), Host = host, Tld = tld };

        /// <summary>
        /// The status defaults to 200, so error replies pass theirs explicitly.
        /// </summary>
        private static Reply Json(string body, int status = 200) => Reply.Text(body, "application/json", status);

        [Fact]
        public void AhrefsChecksTheKeyAndReadsTheQuota()
        {
            // The handler reads body on every request, so each reassignment below changes the next
            // reply.
            var body = "{\"error\":\"invalid token\"}";
            using (var server = new Loopback(r => Json(body)).Route("apiv2.ahrefs.com"))
            {
                var client = new AhrefsClient("tok");
                // An error field fails the check and hands back the service's own text, after
                // which the quota reads as zero.
                Assert.False(client.Test("example.org", out var refused));
                Assert.Equal("invalid token", refused);
                Assert.Equal("0", client.SubscriptionInfo(out _));
                body = "{\"info\":{\"rows_left\":0}}";
                // A zero row count fails the check even though the reply carries no error.
                Assert.False(client.Test("example.org", out _));
                body = "{\"info\":{\"rows_left\":1234}}";
                Assert.True(client.Test("example.org", out _));
                Assert.Equal("1234", client.SubscriptionInfo(out var error));
                Assert.Equal("", error);
                // Requests[0] is the first Test call, which shows the check itself queries
                // subscription_info and sends the key as token.
                Assert.Equal("subscription_info", Query(server.Requests[0], "from"));
                Assert.Equal("tok", Query(server.Requests[0], "token"));
            }
        }

        [Fact]
        public void AhrefsFillsRankAndMetricsOfADomainAndAUrl()
        {
            const string metrics = "{\"metrics\":{\"backlinks\":100,\"refpages\":90,\"pages\":80,\"text\":70,\"image\":60,\"sitewide\":5," +
                "\"not_sitewide\":95,\"nofollow\":10,\"dofollow\":90,\"redirect\":1,\"canonical\":2,\"gov\":3,\"edu\":4,\"html_pages\":50," +
                "\"links_internal\":40,\"links_external\":30,\"refdomains\":20,\"refclass_c\":15,\"refips\":18,\"linked_root_domains\":12}}";
            using (var server = new Loopback(r =>
            {
                // The reply is chosen by the from parameter, so rank and metrics calls share one
                // server.
                switch (Query(r, "from"))
                {
                    case "domain_rating": return Json("{\"domain\":{\"domain_rating\":67}}");
                    case "ahrefs_rank": return Json("{\"pages\":[{\"ahrefs_rank\":12345}]}");
                    default: return Json(metrics);
                }
            }).Route("apiv2.ahrefs.com"))
            {
                var client = new AhrefsClient("tok");
                var domain = NewDomain("example.org");
                client.AhrefsRank(domain, "https", "subdomains");
                client.Metrics(domain, "https", "subdomains");
                // For a Domain, AhrefsRank is filled from domain_rating (67), not from the
                // ahrefs_rank array.
                Assert.Equal(67, domain.AhrefsRank);
                Assert.Equal(100, domain.AhrefsBacklinks);
                Assert.Equal(70, domain.AhrefsText);
                Assert.Equal(5, domain.AhrefsSitewide);
                Assert.Equal(12, domain.AhrefsLinkRootDomains);
                // The target joins the scheme argument and the host with no trailing slash;
                // Requests[1] is the domain Metrics call carrying the mode argument.
                Assert.Equal("https://example.org", Query(server.Requests[0], "target"));
                Assert.Equal("subdomains", Query(server.Requests[1], "mode"));

                var url = new Url("http://example.org/a?b=c");
                client.AhrefsRank(url);
                client.Metrics(url);
                // For a Url the rank comes from pages[0].ahrefs_rank (12345) instead of
                // domain_rating.
                Assert.Equal(12345, url.AhrefsRank);
                Assert.Equal(70, url.AhrefsText);
                Assert.Equal(5, url.AhrefsSitewide);
                Assert.Equal(20, url.AhrefsRefDomains);
                // Requests 0 and 1 were the domain calls and 2 the Url rank, so index 3 is the Url
                // Metrics call, sent with mode exact and the full address including its query.
                Assert.Equal("http://example.org/a?b=c", Query(server.Requests[3], "target"));
                Assert.Equal("exact", Query(server.Requests[3], "mode"));
                Assert.Null(url.AhrefsError);
            }
        }

        [Fact]
        public void AhrefsStopsAskingAfterNoCreditButNotAfterOtherErrors()
        {
            // The handler reads error each time it runs, so changing it switches the reply text.
            var error = "bad target";
            using (var server = new Loopback(r => Json("{\"error\":\"" + error + "\"}")).Route("apiv2.ahrefs.com"))
            {
                var client = new AhrefsClient("tok");
                var first = new Url("http://example.org/1");
                client.Metrics(first);
                Assert.Equal("bad target", first.AhrefsError);
                error = "no credit";
                client.Metrics(new Url("http://example.org/2"));
                var third = new Url("http://example.org/3");
                client.AhrefsRank(third);
                Assert.Equal("no credit", third.AhrefsError);
                // After the no credit reply the client stops calling: the third Url gets the
                // stored error with no new request, leaving only two recorded.
                Assert.Equal(2, server.Requests.Count);
            }
        }

        [Fact]
        public void SemRushReadsTheDomainRankAndTheCredits()
        {
            // Paths under /users/ get the credit count; every other request gets a
            // semicolon-separated header line and one data row.
            using (var server = new Loopback(r => r.Url.AbsolutePath.StartsWith("/users/")
                    ? Reply.Text("4200")
                    : Reply.Text("Database;Domain;Rank;Organic Keywords;Organic Traffic;Organic Cost;Adwords Keywords;Adwords Traffic;Adwords Cost\r\n" +
                                 "uk;example.co.uk;1500;320;4100;2600;12;340;95\r\n"))
                .Route("api.semrush.com").Route("www.semrush.com"))
            {
                // The credit call is Requests[0], so the rank query checked below is Requests[1].
                Assert.Equal(4200, SEMRushClient.AvailableCredits("key"));
                var domain = NewDomain("example.co.uk", "co.uk");
                Assert.True(new SEMRushClient("key", null).GetRank(domain));
                // With a null region the query still names database uk for this co.uk domain.
                Assert.Equal("uk", Query(server.Requests[1], "database"));
                Assert.Equal("example.co.uk", Query(server.Requests[1], "domain"));
                Assert.Equal("example.co.uk", domain.SEMRushDomain);
                // Row values map by column position: Rank 1500, Organic Traffic 4100 and Adwords
                // Cost 95.
                Assert.Equal(1500, domain.SEMRushRank);
                Assert.Equal(4100, domain.SEMRushOrganicTraffic);
                Assert.Equal(95, domain.SEMRushAdwordsCost);
                Assert.True(domain.IsFinished);
            }
        }

        [Fact]
        public void SemRushReportsRegionErrorsAndHttpErrorBodies()
        {
            var reply = Reply.Text("ERROR 50 :: NOTHING FOUND");
            using (new Loopback(r => reply).Route("api.semrush.com"))
            {
                var client = new SEMRushClient("key", "us");
                var domain = NewDomain("example.org");
                // An ERROR 50 reply still counts as success, but a fixed message replaces the
                // domain name on the domain.
                Assert.True(client.GetRank(domain));
                Assert.Equal("Region not in Database", domain.SEMRushDomain);
                reply = Reply.Text("ERROR 120 :: WRONG KEY - ID PAIR\n", status: 403);
                Assert.False(client.GetRank(domain));
                // A 403 body is copied onto the domain with its trailing newline trimmed, and
                // GetRank returns false.
                Assert.Equal("ERROR 120 :: WRONG KEY - ID PAIR", domain.SEMRushDomain);
            }
        }

        [Fact]
        public void CopyscapeChecksAPageAndTheBalance()
        {
            // The o parameter tells the balance request apart from the page search.
            using (var server = new Loopback(r => Query(r, "o") == "balance"
                    ? Reply.Text("<response><remaining><value>12.50</value><total>500</total></remaining></response>", "text/xml")
                    : Reply.Text("<response><querywords>250</querywords><count>3</count><allviewurl>http://view.example/q=1</allviewurl></response>", "text/xml"))
                .Route("www.copyscape.com"))
            {
                var client = new CopyscapeClient("user", "key");
                // The balance is formatted as the value with a dollar sign followed by the total
                // in parentheses.
                Assert.Equal("$12.50 (500 URLs)", client.SubscriptionInfo(out var error));
                Assert.Equal("", error);
                var url = new Url("http://example.org/page");
                client.Check(url);
                Assert.Equal(3, url.CopyscapeResults);
                Assert.Equal("http://view.example/q=1", url.CopyscapeUrl);
                // Requests[1] is the search, because the balance call came first.
                Assert.Equal("csearch", Query(server.Requests[1], "o"));
                Assert.Equal("http://example.org/page", Query(server.Requests[1], "q"));
            }
        }

        [Fact]
        public void CopyscapeShowsTheServiceError()
        {
            using (new Loopback(r => Reply.Text("<response><error>Bad API key</error></response>", "text/xml")).Route("www.copyscape.com"))
            {
                var client = new CopyscapeClient("user", "key");
                Assert.Equal("0", client.SubscriptionInfo(out var error));
                Assert.Equal("Bad API key", error);
                var url = new Url("http://example.org/page");
                client.Check(url);
                Assert.Null(url.CopyscapeResults);
                // On an error element the result count stays null and the error text is stored in
                // CopyscapeUrl.
                Assert.Equal("Bad API key", url.CopyscapeUrl);
            }
        }

        [Fact]
        public void UClassifyFillsEveryClassifierWhateverTheCulture()
        {
            // Each classifier gets its own class map, keyed by the path segment that names it.
            var classes = new Dictionary<string, string>
            {
                ["Topics"] = "{\"Arts\":0.05,\"Computers\":0.6,\"Science\":0.2,\"Sports\":0.1,\"Health\":0.03,\"Home\":0.02}",
                ["Text Language"] = "{\"English\":0.9,\"German\":0.1}",
                ["Ageanalyzer"] = "{\"13-17\":0.1,\"18-25\":0.5,\"26-35\":0.3,\"36-50\":0.1}",
                ["Sentiment"] = "{\"negative\":0.27,\"positive\":0.73}",
                ["Mood"] = "{\"happy\":0.6,\"upset\":0.4}",
                ["Tonality"] = "{\"Corporate\":0.35,\"Personal\":0.65}"
            };
            // For /browse/uClassify/Sentiment/ClassifyUrl the segments are /, browse/, uClassify/,
            // Sentiment/ and ClassifyUrl, so index 3 is the classifier name; it is unescaped for
            // Text%20Language and its trailing slash is trimmed.
            using (var server = new Loopback(r => Json("{\"success\":true,\"errorMessage\":\"\",\"cls1\":" +
                    classes[Uri.UnescapeDataString(r.Url.Segments[3]).TrimEnd('/')] + "}")).Route("uclassify.com"))
            {
                var culture = Thread.CurrentThread.CurrentCulture;
                // German culture uses a comma as decimal separator, so a client that parsed scores
                // with the thread culture would misread values such as 0.6.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var url = new Url("http://example.org/");
                try
                {
                    Assert.True(UClassifyClient.Test("key", "http://example.org/", out var error));
                    UClassifyClient.Topic("key", url);
                    UClassifyClient.Language("key", url);
                    UClassifyClient.Ageanalyzer("key", url);
                    UClassifyClient.Sentiment("key", url);
                    UClassifyClient.Mood("key", url);
                    UClassifyClient.Tonality("key", url);
                }
                finally
                {
                    // Restored in finally so that a failing call cannot leave the culture set for
                    // later tests.
                    Thread.CurrentThread.CurrentCulture = culture;
                }
                // Topics are ranked by score, highest first, and only five are kept, so Home at
                // 0.02 is dropped.
                Assert.Equal(new[] { "Computers", "Science", "Sports", "Arts", "Health" },
                    new[] { url.UClassifyTopic1, url.UClassifyTopic2, url.UClassifyTopic3, url.UClassifyTopic4, url.UClassifyTopic5 });
                Assert.Equal("English", url.UClassifyLanguage);
                // The two highest age bands are kept: 0.5 and then 0.3.
                Assert.Equal(new[] { "18-25", "26-35" }, new[] { url.UClassifyAge1, url.UClassifyAge2 });
                // Scores are stored as percentages, so 0.73 becomes 73.
                Assert.Equal(73m, Math.Round(url.UClassifyPositiveSentiment.Value, 2));
                Assert.Equal(27m, Math.Round(url.UClassifyNegativeSentiment.Value, 2));
                Assert.Equal(60m, Math.Round(url.UClassifyMoodHappy.Value, 2));
                Assert.Equal(65m, Math.Round(url.UClassifyTonalityPersonal.Value, 2));
                var sentiment = server.Requests.Single(r => r.Url.AbsolutePath.Contains("Sentiment"));
                Assert.Equal("/browse/uClassify/Sentiment/ClassifyUrl", sentiment.Url.AbsolutePath);
                Assert.Contains(server.Requests, r => r.Url.AbsolutePath == "/browse/prfekt/Tonality/ClassifyUrl");
                Assert.Equal("http://example.org/", Query(sentiment, "url"));
                // Every address the client asked for uses https, even though the page being
                // classified is plain http.
                Assert.All(server.Asked, address => Assert.Equal("https", address.Scheme));
            }
        }

        [Fact]
        public void UClassifyReportsTheServiceError()
        {
            using (new Loopback(r => Json("{\"success\":false,\"errorMessage\":\"Invalid read key\"}")).Route("uclassify.com"))
            {
                Assert.False(UClassifyClient.Test("key", "http://example.org/", out var error));
                Assert.Equal("Invalid read key", error);
                var url = new Url("http://example.org/");
                UClassifyClient.Topic("key", url);
                // On failure the service's errorMessage reaches the caller and is written into the
                // first topic field.
                Assert.Equal("Invalid read key", url.UClassifyTopic1);
            }
        }

        [Fact]
        public void MozTellsBadFreeAndPaidAccountsApart()
        {
            // reply is swapped between calls to run through four outcomes against one server.
            var reply = Json("{\"status\":\"401\",\"error_message\":\"Permission denied\"}", 401);
            using (var server = new Loopback(r => reply).Route("lsapi.seomoz.com"))
            {
                Assert.False(Client.Create("id", "secret").IsPaidAccount(out var error));
                // A 401 gives a fixed authentication message rather than the service's own text.
                Assert.Equal("Your authentication failed", error);
                Assert.StartsWith("/linkscape/anchor-text/sample-site.example", server.Requests[0].Url.AbsolutePath);
                reply = Json("{\"status\":\"403\",\"error_message\":\"Access denied\"}", 403);
                Assert.False(Client.Create("id", "secret").IsPaidAccount(out error));
                // A page that is not JSON also counts as not paid.
                reply = Reply.Text("<html>Down for maintenance</html>");
                Assert.False(Client.Create("id", "secret").IsPaidAccount(out error));
                reply = Json("[]");
                // Only the JSON array reply passes the check, and the probe is sent as a POST.
                Assert.True(Client.Create("id", "secret").IsPaidAccount(out error));
                Assert.Equal("POST", server.Requests.Last().Method);
            }
        }

        [Fact]
        public void MozFetchesUrlMetricsWithASignedRequest()
        {
            using (var server = new Loopback(r => Json("[{\"uu\":\"example.org/\",\"upa\":41.5,\"pda\":55.25,\"ueid\":120,\"uid\":300," +
                    "\"umrp\":4.5,\"umrr\":0.0001,\"utrp\":5.1,\"uemrp\":3.5,\"fejp\":2.5,\"us\":200,\"fspsc\":3},{\"uu\":\"example.net/a\",\"upa\":12}]")).Route("lsapi.seomoz.com"))
            {
                // Each chained call adds columns to one request, and Fetch returns one item per
                // reply element in the same order.
                var metrics = Client.Create("member-1", "secret").UrlMetrics().With().ExternalLinks().Links().MozRank()
                    .PageAuthority().DomainAuthority().Url().Fetch(new List<string> { "example.org/", "example.net/a" }, out var error).ToList();
                Assert.Null(error);
                Assert.Equal(2, metrics.Count);
                Assert.Equal("example.org/", metrics[0].Url);
                Assert.Equal(41.5f, metrics[0].PageAuthority);
                Assert.Equal(55.25f, metrics[0].DomainAuthority);
                Assert.Equal(120, metrics[0].ExternalLinks);
                Assert.Equal(4.5, metrics[0].MozRank.Points);
                Assert.Equal(5.1, metrics[0].MozTrust.Points);
                Assert.Equal(3.5, metrics[0].ExternalMozRank.Points);
                Assert.Equal(2.5, metrics[0].SubdomainExternalDomainLinkingJuice.Points);
                // An element without ueid reads as 0 rather than staying unset.
                Assert.Equal(0, metrics[1].ExternalLinks);

                var request = server.Requests.Single();
                Assert.Equal("/linkscape/url-metrics/", request.Url.AbsolutePath);
                // The addresses travel as a JSON array in the body, not in the query string.
                Assert.Equal("[\"example.org/\",\"example.net/a\"]", request.Body);
                var expires = Query(request, "Expires");
                var signature = Convert.ToBase64String(new HMACSHA1(Encoding.ASCII.GetBytes("secret"))
                    .ComputeHash(Encoding.ASCII.GetBytes("member-1\n" + expires)));
                Assert.Equal("member-1", Query(request, "AccessID"));
                Assert.Equal(signature, Query(request, "Signature"));
                // Expires is a Unix time about 300 seconds ahead, and the 200 to 400 window allows
                // for the time the test takes.
                Assert.InRange(long.Parse(expires) - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 200, 400);
                // Cols must equal this exact sum, so adding or dropping a chained metric call
                // changes the expected value.
                Assert.Equal((32L + 4 + 2048 + 16384 + 34359738368L + 68719476736L).ToString(), Query(request, "Cols"));
            }
        }

        [Fact]
        public void MozMarksEveryUrlFailedOnAnErrorReply()
        {
            using (new Loopback(r => Json("{\"status\":\"429\",\"error_message\":\"Too many requests\"}", 429)).Route("lsapi.seomoz.com"))
            {
                var metrics = Client.Create("id", "secret").UrlMetrics().With().PageAuthority()
                    .Fetch(new List<string> { "a.example/", "b.example/" }, out var error).ToList();
                Assert.Equal("Too many requests", error);
                // A 429 reply marks every requested address Failed with the service message, and
                // the same text comes back through error.
                Assert.All(metrics, m => Assert.True(m.Failed && m.Error == "Too many requests"));
            }
        }

        [Fact]
        public void MozRelayFillsDomainsAfterPolling()
        {
            // POST answers the queue request with an id, and GET returns finished results, so the
            // client's first poll already sees them.
            using (var server = new Loopback(r => r.Method == "POST"
                    ? Json("{\"QueueId\":7,\"Error\":null}")
                    : Json("{\"IsFinished\":true,\"Error\":null,\"Results\":[{\"Url\":\"example.org/\",\"DomainAuthority\":55.5," +
                           "\"PageAuthority\":41,\"ExternalEquityLinks\":1200,\"MozTrust\":5.25,\"MozRank\":4.75}]}"))
                .Route("authenticate.metrics-relay.example"))
            {
                var found = NewDomain("example.org");
                var missing = NewDomain("missing.example");
                new MozFreeService("SERIAL-1", "machine-1").AddDomains(new List<Domain> { found, missing });
                Assert.Equal(55.5m, found.DomainAuthority);
                Assert.Equal(41m, found.PageAuthority);
                Assert.Equal(1200, found.ExternalEquityLinks);
                Assert.Equal(5.25m, found.MozTrust);
                Assert.Equal(4.75m, found.MozRank);
                Assert.Null(found.MozError);
                // A domain absent from the results gets a fixed message and is still marked
                // finished.
                Assert.Equal("Not Found or Insufficient Credits", missing.MozError);
                Assert.True(missing.IsFinished);

                var add = server.Requests[0];
                Assert.Equal("/moz/AddUrls", add.Url.AbsolutePath);
                Assert.Equal("SERIAL-1", add.Headers["serial"]);
                Assert.Equal("machine-1", add.Headers["machineId"]);
                var body = JObject.Parse(add.Body);
                Assert.True((bool)body["IsDomain"]);
                // Domains are sent with IsDomain true, each with a trailing slash, in the order
                // they were given.
                Assert.Equal(new[] { "example.org/", "missing.example/" }, body["Urls"].Select(u => (string)u));
                // The queue id 7 from the POST reply is passed back as queueId.
                Assert.Equal("/moz/FetchResults?queueId=7", server.Requests[1].Url.PathAndQuery);
            }
        }

        [Fact]
        public void MozRelayErrorGoesOnEveryItem()
        {
            using (new Loopback(r => Json("{\"QueueId\":0,\"Error\":\"Licence not valid\"}")).Route("authenticate.metrics-relay.example"))
            {
                var urls = new List<Url> { new Url("http://example.org/a"), new Url("http://example.org/b") };
                new MozFreeService("s", "m").AddUrls(urls);
                // An Error in the queue reply is copied onto every item in the batch.
                Assert.All(urls, u => Assert.True(u.IsFinished && u.MozError == "Licence not valid"));
                new MajesticFreeService("s", "m").AddUrls(urls);
                // The other relay service copies the same error text onto its own field.
                Assert.All(urls, u => Assert.Equal("Licence not valid", u.MajesticError));
            }
        }

        [Fact]
        public void MajesticRelayFillsUrlsAfterPolling()
        {
            using (var server = new Loopback(r => r.Method == "POST"
                    ? Json("{\"QueueId\":9}")
                    : Json("{\"IsFinished\":true,\"Results\":[{\"Url\":\"http://example.org/a\",\"Status\":\"Found\",\"CitationFlow\":35," +
                           "\"TrustFlow\":28,\"ExternalBackLinks\":5400,\"ReferringDomains\":310,\"TopicalTrustFlowTopic0\":\"Computers/Internet\"," +
                           "\"TopicalTrustFlowValue0\":25}]}"))
                .Route("authenticate.metrics-relay.example"))
            {
                var found = new Url("http://example.org/a");
                var missing = new Url("http://example.org/b");
                new MajesticFreeService("SERIAL-1", "machine-1").AddUrls(new List<Url> { found, missing });
                Assert.Equal("Found", found.MajesticSeoStatus);
                Assert.Equal(35, found.CitationFlow);
                Assert.Equal(28, found.TrustFlow);
                Assert.Equal(5400, found.ExtBackLinks);
                Assert.Equal(310, found.RefDomains);
                Assert.Equal("Computers/Internet", found.TopicalTrustFlowTopic0);
                Assert.Equal(25, found.TopicalTrustFlowValue0);
                Assert.Null(found.MajesticError);
                // A Url missing from the results gets a different message from the domain case.
                Assert.Equal("Insufficient Credits", missing.MajesticError);
                // Urls are queued with IsDomain false.
                Assert.False((bool)JObject.Parse(server.Requests[0].Body)["IsDomain"]);
                Assert.Equal("/Majestic/FetchResults?queueId=9", server.Requests[1].Url.PathAndQuery);
            }
        }

        [Fact]
        public void MajesticPaidApiReturnsIndexItemInfoRows()
        {
            // Headers lists the column names separated by pipes, and each Row is split the same
            // way, so row values map by position to those names.
            var reply = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Result Code=\"OK\" ErrorMessage=\"\" FullError=\"\">" +
                "<GlobalVars IndexType=\"1\"/><DataTables Count=\"1\"><DataTable Name=\"Results\" RowsCount=\"2\" " +
                "Headers=\"ItemNum|Item|ResultCode|Status|ExtBackLinks|RefDomains|CitationFlow|TrustFlow|TopicalTrustFlow_Topic_0|TopicalTrustFlow_Value_0\">" +
                "<Row>0|example.org|OK|Found|5400|310|35|28|Computers/Internet|25</Row><Row>1|missing.example|OK|NotFound|0|0|0|0||</Row>" +
                "</DataTable></DataTables></Result>";
            using (var server = new Loopback(r => Reply.Text(reply, "text/xml")).Route("enterprise.majesticseo.com"))
            {
                var service = new APIService("app-key", "http://enterprise.majesticseo.com/api_command");
                var parms = new Dictionary<string, string> { ["datasource"] = "fresh", ["item0"] = "example.org", ["item1"] = "missing.example", ["items"] = "2" };
                var response = service.ExecuteOpenAppRequest("GetIndexItemInfo", parms, "user-token");
                Assert.True(response.IsOK());
                var rows = response.GetTableForName("Results").GetTableRows();
                Assert.Equal(2, rows.Count);
                Assert.Equal("Found", rows[0]["Status"]);
                Assert.Equal("35", rows[0]["CitationFlow"]);
                Assert.Equal("Computers/Internet", rows[0]["TopicalTrustFlow_Topic_0"]);
                // Empty trailing cells stay empty strings rather than being dropped or turned into
                // null.
                Assert.Equal("", rows[1]["TopicalTrustFlow_Value_0"]);

                // The command goes as a form body carrying cmd, the user access token, the private
                // key and each item parameter.
                var form = HttpUtility.ParseQueryString(server.Requests[0].Body);
                Assert.Equal("GetIndexItemInfo", form["cmd"]);
                Assert.Equal("user-token", form["accesstoken"]);
                Assert.Equal("app-key", form["privatekey"]);
                Assert.Equal("missing.example", form["item1"]);

                reply = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Result Code=\"InsufficientIndexItemInfoResUnits\" " +
                        "ErrorMessage=\"Insufficient IndexItemInfo resource units\" FullError=\"\"/>";
                response = service.ExecuteOpenAppRequest("GetIndexItemInfo", parms, "user-token");
                Assert.False(response.IsOK());
                // A Code attribute other than OK makes IsOK false and exposes ErrorMessage.
                Assert.Equal("Insufficient IndexItemInfo resource units", response.GetErrorMessage());
            }
        }

        [Fact]
        public void GrepWordsFillsKeywordVolumesForFiveThousandKeywords()
        {
            using (var server = new Loopback(r =>
            {
                var request = JObject.Parse(r.Body);
                // Each keyword sent comes back with fixed values and the request's Location, so
                // anything the client sent can be filled.
                var results = request["Keywords"].Select(k => new JObject
                {
                    ["Keyword"] = k, ["Ams"] = 1000, ["Cmp"] = 0.5, ["Cpc"] = 1.25, ["Location"] = request["Location"]
                });
                return Json(new JObject { ["Results"] = new JObject { ["Results"] = new JArray(results) } }.ToString());
            }).Route("auth.metrics-service.example"))
            {
                // 501 urls with ten keywords each give 5010 keywords, more than the 5000 carried
                // by the first request.
                var urls = Enumerable.Range(0, 501).Select(i =>
                {
                    var url = new Url("http://example.org/" + i);
                    url.SearchAnalyticsKeywordOne = "kw " + i;
                    url.SearchAnalyticsKeywordTwo = "kw two " + i;
                    url.SearchAnalyticsKeywordThree = "kw three " + i;
                    url.SearchAnalyticsKeywordFour = "kw four " + i;
                    url.SearchAnalyticsKeywordFive = "kw five " + i;
                    url.SearchAnalyticsKeywordSix = "kw six " + i;
                    url.SearchAnalyticsKeywordSeven = "kw seven " + i;
                    url.SearchAnalyticsKeywordEight = "kw eight " + i;
                    url.SearchAnalyticsKeywordNine = "kw nine " + i;
                    url.SearchAnalyticsKeywordTen = "kw ten " + i;
                    return url;
                }).ToList();
                // A five-word keyword is expected to be left unfilled, as the null Ams below
                // shows.
                urls[0].SearchAnalyticsKeywordTwo = "one two three four five";
                // Surrounding spaces must not stop a match, since this keyword still gets 1000.
                urls[1].SearchAnalyticsKeywordThree = " kw three 1 ";
                var client = new GrepWordsClient("SERIAL-1", "machine-1");
                client.Get(urls, "GBR");
                Assert.True(client.Finished);
                Assert.Equal(1000, urls[0].SearchAnalyticsKeywordOneAms);
                Assert.Equal(0.5, urls[499].SearchAnalyticsKeywordTenCmp);
                Assert.Equal(1.25, urls[250].SearchAnalyticsKeywordFiveCpc);
                // GBR is sent as United_Kingdom, because the handler only echoes the Location it
                // received.
                Assert.Equal("United_Kingdom", urls[3].SearchAnalyticsKeywordSevenLocation);
                Assert.Null(urls[0].SearchAnalyticsKeywordTwoAms);
                Assert.Equal(1000, urls[1].SearchAnalyticsKeywordThreeAms);
                var first = JObject.Parse(server.Requests[0].Body);
                // The first request holds exactly 5000 keywords.
                Assert.Equal(5000, first["Keywords"].Count());
                Assert.Equal("SERIAL-1", server.Requests[0].Headers["serial"]);
            }
        }

        [Fact]
        public void GrepWordsPassesOnAnHttpError()
        {
            using (new Loopback(r => Json("{\"Message\":\"Licence not valid\"}", 401)).Route("auth.metrics-service.example"))
            {
                var url = new Url("http://example.org/");
                url.SearchAnalyticsKeywordOne = "blue widgets";
                var client = new GrepWordsClient("s", "m");
                // A 401 is not caught: Get throws WebException and Finished stays false.
                Assert.Throws<WebException>(() => client.Get(new List<Url> { url }, "USA"));
                Assert.False(client.Finished);
            }
        }
    }
}
