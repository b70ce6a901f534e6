using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Web;
using AltaRio.Core.PageSpeed;
using Xunit;

namespace AltaRio.Core.Tests
{
    /// <summary>
    /// PageSpeedClient against a loopback stand-in of Google's PageSpeed v5 and mobileReady v3beta1 APIs.
    /// </summary>
    public class PageSpeedTests
    {
        /// <summary>
        /// One v5 reply shared by the tests: field data under loadingExperience, the performance
        /// score and three audits. Tests build variants by removing one exact substring, so edits
        /// here must keep those substrings intact.
        /// </summary>
        private const string Lighthouse = "{\"loadingExperience\":{\"overall_category\":\"AVERAGE\",\"metrics\":{" +
            "\"FIRST_CONTENTFUL_PAINT_MS\":{\"percentile\":1800,\"category\":\"FAST\"},\"FIRST_INPUT_DELAY_MS\":{\"percentile\":120,\"category\":\"AVERAGE\"}}}," +
            "\"lighthouseResult\":{\"categories\":{\"performance\":{\"score\":0.87}},\"audits\":{" +
            "\"metrics\":{\"id\":\"metrics\",\"title\":\"Metrics\",\"score\":null,\"scoreDisplayMode\":\"numeric\",\"details\":{\"items\":[{" +
            "\"firstMeaningfulPaint\":2450,\"observedFirstVisualChange\":900,\"estimatedInputLatency\":13,\"firstCPUIdle\":3100," +
            "\"interactive\":4200,\"firstContentfulPaint\":1500,\"speedIndex\":2800}]}}," +
            "\"uses-webp-images\":{\"id\":\"uses-webp-images\",\"title\":\"Serve images in next-gen formats\",\"score\":0.45,\"scoreDisplayMode\":\"binary\"}," +
            "\"speed-index\":{\"id\":\"speed-index\",\"title\":\"Speed Index\",\"score\":0.9,\"scoreDisplayMode\":\"numeric\"}}}}";

        /// <summary>
        /// Every test builds a fresh client, so a setting changed in one test, such as Locale, does
        /// not carry into another; the key, strategy and locale given here reappear in the asserted
        /// query.
        /// </summary>
        private static PageSpeedClient NewClient() =>
            new PageSpeedClient("gkey", "desktop", "en") { Locale = SupportedLanguages.English, PrettyPrint = true, Url = "http://example.org/a b" };

        [Fact]
        public void PageSpeedReadsDesktopAndMobileData()
        {
            // The mobile reply's field data has no first input delay.
            var withoutInputDelay = Lighthouse.Replace(",\"FIRST_INPUT_DELAY_MS\":{\"percentile\":120,\"category\":\"AVERAGE\"}", "");
            // The handler chooses the reply by the request's query string, so the mobile request
            // gets the reply without first input delay and the desktop request gets the full one.
            using (var server = new Loopback(r => Reply.Text(r.Url.Query.Contains("mobile") ? withoutInputDelay : Lighthouse, "application/json")).Route("www.googleapis.com"))
            {
                var url = new Url("http://example.org/a%20b");
                var client = NewClient();
                var desktop = client.GetPageSpeedDesktopData(url, true);
                var mobile = client.GetPageSpeedMobileData(url, false);
                // Fractional and millisecond values are scaled: score 0.87 becomes 87,
                // firstMeaningfulPaint 2450 becomes 2.45 and interactive 4200 becomes 4.2, while
                // observedFirstVisualChange keeps its 900.
                Assert.Equal(87m, desktop.SpeedScore);
                Assert.Equal(2.45m, desktop.FirstMeaningfulPaint);
                Assert.Equal(900m, desktop.ObservedFirstVisualChange);
                Assert.Equal(4.2m, desktop.Interactive);
                Assert.Equal("AVERAGE", desktop.FieldDataOverallCategory);
                // The field-data percentile is kept as given, and FieldDataFirstInputDelay holds
                // the metric's category, not its 120 percentile; the reply has no origin data, so
                // the origin category stays null.
                Assert.Equal(1800, desktop.FieldDataFirstContentfulPaintPercentile);
                Assert.Equal("AVERAGE", desktop.FieldDataFirstInputDelay);
                Assert.Null(desktop.OriginOverallCategory);
                // Of the three audits only the binary one becomes an insight, with 0.45 scaled to
                // 45; metrics (null score) and speed-index (numeric display) are left out.
                Assert.Equal(new[] { "uses-webp-images" }, desktop.InsightData.Select(i => i.Id));
                Assert.Equal(45m, desktop.InsightData[0].Score);
                // PageSpeedTitles.Titles is static and is filled while reading, with the titles of
                // the audits taken as insights.
                Assert.Equal("Serve images in next-gen formats", PageSpeedTitles.Titles["uses-webp-images"]);
                Assert.False(PageSpeedTitles.Titles.ContainsKey("speed-index"));
                // speedIndex 2800 is read as 2.8, and the mobile result's field-data category
                // comes back null.
                Assert.Equal(2.8m, mobile.SpeedIndex);
                Assert.Null(mobile.FieldDataOverallCategory);
                Assert.False(url.DesktopPageSpeedFailed || url.MobilePageSpeedFailed);

                // Requests are recorded in call order, so index 0 is the desktop call and index 1
                // the mobile one; ParseQueryString decodes the parameters, which is why url is
                // compared with a plain space.
                var query = HttpUtility.ParseQueryString(server.Requests[0].Url.Query);
                Assert.Equal("/pagespeedonline/v5/runPagespeed", server.Requests[0].Url.AbsolutePath);
                Assert.Equal("http://example.org/a b", query["url"]);
                Assert.Equal("desktop", query["strategy"]);
                Assert.Equal("en", query["locale"]);
                Assert.Equal("gkey", query["key"]);
                Assert.Equal("mobile", HttpUtility.ParseQueryString(server.Requests[1].Url.Query)["strategy"]);
            }
        }

        [Fact]
        public void PageSpeedFlagsTheUrlWhenTheReplyFailsOrLacksAField()
        {
            // The handler lambda reads the variable reply on each request, so reassigning it below
            // changes what the next request receives.
            var reply = Reply.Text("{\"error\":{\"code\":400,\"message\":\"API key not valid\"}}", "application/json", 400);
            using (new Loopback(r => reply).Route("www.googleapis.com"))
            {
                var url = new Url("http://example.org/");
                // An HTTP 400 makes the call return null and sets the desktop flag on the Url.
                Assert.Null(NewClient().GetPageSpeedDesktopData(url, false));
                Assert.True(url.DesktopPageSpeedFailed);
                // A 200 reply whose metrics item lacks interactive also counts as failed: the
                // result is null and the mobile flag is set.
                reply = Reply.Text(Lighthouse.Replace("\"interactive\":4200,", ""), "application/json");
                Assert.Null(NewClient().GetPageSpeedMobileData(url, false));
                Assert.True(url.MobilePageSpeedFailed);
            }
        }

        [Fact]
        public void PageSpeedLocaleTakesSupportedLanguagesOrTheirParent()
        {
            var client = NewClient();
            // The setter keeps a supported culture and falls back to its parent (de-AT to de) when
            // only that is supported. It throws ArgumentException when neither is supported, as
            // with sw.
            client.Locale = new CultureInfo("pt-BR");
            Assert.Equal("pt-BR", client.Locale.Name);
            client.Locale = new CultureInfo("de-AT");
            Assert.Equal("de", client.Locale.Name);
            client.Locale = new CultureInfo("he");
            Assert.Equal("he", client.Locale.Name);
            Assert.Throws<ArgumentException>(() => client.Locale = new CultureInfo("sw"));
        }

        [Fact]
        public void MobileReadyReadsTheUsabilityRules()
        {
            const string reply = "{\"ruleGroups\":{\"USABILITY\":{\"score\":82,\"pass\":true}}," +
                "\"pageStats\":{\"numberRobotedResources\":2,\"numberTransientFetchFailureResources\":1},\"formattedResults\":{\"ruleResults\":{" +
                "\"ConfigureViewport\":{\"ruleImpact\":0},\"AvoidPlugins\":{\"ruleImpact\":0},\"SizeContentToViewport\":{\"ruleImpact\":0}," +
                "\"SizeTapTargetsAppropriately\":{\"ruleImpact\":0.5},\"UseLegibleFontSizes\":{\"ruleImpact\":3}}}}";
            using (var server = new Loopback(r => Reply.Text(reply, "application/json")).Route("www.googleapis.com"))
            {
                var url = new Url("http://example.org/");
                // GetMobileReadyData returns nothing to assert; it writes its results onto the
                // Url.
                NewClient().GetMobileReadyData(url);
                Assert.Equal(82, url.MobileReadyScore);
                Assert.True(url.MobileReadyPass);
                Assert.Equal(2, url.MobileReadyNumberRobotedResources);
                Assert.Equal(1, url.MobileReadyNumberTransientFetchFailureResources);
                // A rule with ruleImpact 0 counts as passed; any other impact, 0.5 or 3 here,
                // counts as failed.
                Assert.True(url.MobileReadyConfigureViewport && url.MobileReadyAvoidPlugins && url.MobileReadySizeContentToViewport);
                Assert.False(url.MobileReadySizeTapTargetsAppropriately || url.MobileReadyUseLegibleFontSizes);
                Assert.False(url.MobileReadyPageSpeedFailed);
                // mobileReady goes to the v3beta1 path with strategy mobile, although the client
                // was built with desktop.
                Assert.Equal("/pagespeedonline/v3beta1/mobileReady", server.Requests[0].Url.AbsolutePath);
                Assert.Equal("mobile", HttpUtility.ParseQueryString(server.Requests[0].Url.Query)["strategy"]);
            }
        }

        [Fact]
        public void MobileReadyKeepsTheStatusOfAnHttpError()
        {
            using (new Loopback(r => Reply.Text("{\"error\":{\"code\":403}}", "application/json", 403)).Route("www.googleapis.com"))
            {
                var url = new Url("http://example.org/");
                // On a 403 the reply's status is stored in the Url's HttpStatus along with the
                // failed flag.
                NewClient().GetMobileReadyData(url);
                Assert.Equal(HttpStatusCode.Forbidden, url.HttpStatus);
                Assert.True(url.MobileReadyPageSpeedFailed);
            }
        }
    }
}
