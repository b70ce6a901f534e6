/*
 * Parses one robots.txt with Robots.Robots and checks its answers on access, indexing and crawl
 * delay for a given user agent. It also checks how the AllowRuleImplementation setting settles a
 * path that both an Allow and a Disallow match.
 */
using AltaRio.Core.Robots.Enums;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class RobotsTests
    {
        private const string RobotsTxt =
            "# rules for everyone but Googlebot\r\n" +
            "User-agent: Googlebot\r\n" +
            "Disallow: /\r\n" +
            "\r\n" +
            "User-agent: *\r\n" +
            "Allow: /private/open.html\r\n" +
            "Disallow: /private/ # not for crawlers\r\n" +
            "Allow: /private/docs/\r\n" +
            "Allow: /shop/\r\n" +
            "Disallow: /shop/cart/\r\n" +
            "Disallow: /*.pdf$\r\n" +
            "Noindex: /drafts/\r\n" +
            "Crawl-delay: 2.5\r\n" +
            "Sitemap: http://example.com/sitemap.xml\r\n";

        // DataCollector asks as "*" with the URL's PathAndQuery.
        [Fact]
        public void StarGroupDecidesAccessIndexingAndDelay()
        {
            var robots = new Robots.Robots(RobotsTxt);
            // No rule matches this path and query, so it is allowed.
            Assert.True(robots.IsPathAllowed("*", "/index.html?page=2"));
            Assert.False(robots.IsPathAllowed("*", "/private/secret.html"));
            Assert.True(robots.IsPathAllowed("*", "/private/open.html"));
            Assert.False(robots.IsPathAllowed("*", "/files/report.pdf"));
            Assert.True(robots.IsPathAllowed("*", "/files/report.pdf?download=1"));

            Assert.False(robots.IsPathIndexable("*", "/drafts/post.html"));
            // Disallow does not affect indexing; only the Noindex line does.
            Assert.True(robots.IsPathIndexable("*", "/private/secret.html"));
            // Crawl-delay of 2.5 seconds is returned as 2500 milliseconds.
            Assert.Equal(2500, robots.CrawlDelay("*"));
        }

        [Fact]
        public void AnotherAgentsGroupReplacesTheStarGroup()
        {
            var robots = new Robots.Robots(RobotsTxt);
            // A user agent containing Googlebot gets the Googlebot group, and its Disallow: /
            // blocks every path.
            Assert.False(robots.IsPathAllowed("Mozilla/5.0 (compatible; Googlebot/2.1)", "/index.html"));
            // The Googlebot group has no Noindex and no Crawl-delay, and nothing is taken from the
            // star group.
            Assert.True(robots.IsPathIndexable("Googlebot", "/drafts/post.html"));
            Assert.Equal(0, robots.CrawlDelay("Googlebot"));
            Assert.True(robots.IsPathAllowed("Bingbot", "/index.html"));
        }

        [Fact]
        public void AllowAndDisallowConflictsAreSettledByTheImplementation()
        {
            // Disallow /private/ comes before the longer Allow /private/docs/; Allow /shop/ before
            // the longer Disallow /shop/cart/. The answers are for docs, then cart.
            Assert.Equal(new[] { false, true }, Check(AllowRuleImplementation.Standard));
            // Standard takes the first matching rule in file order, AllowOverrides lets any
            // matching Allow win, and MoreSpecific takes the longer rule.
            Assert.Equal(new[] { true, true }, Check(AllowRuleImplementation.AllowOverrides));
            Assert.Equal(new[] { true, false }, Check(AllowRuleImplementation.MoreSpecific));
        }

        private static bool[] Check(AllowRuleImplementation implementation)
        {
            var robots = new Robots.Robots(RobotsTxt) { AllowRuleImplementation = implementation };
            return new[] { robots.IsPathAllowed("*", "/private/docs/guide.html"), robots.IsPathAllowed("*", "/shop/cart/checkout") };
        }
    }
}
