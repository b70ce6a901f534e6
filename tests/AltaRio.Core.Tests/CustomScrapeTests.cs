/*
 * Tests CustomScraper, which fills a Url's CustomScrapeValue slots from a list of CSS, XPath and
 * regex items, with item n writing value n. The page is fetched from a loopback server through
 * SiteScraperCsQuery. Find then gets both the raw content, which regex items search, and the
 * parsed DOM, which the selectors query. A second test shows a null item list is accepted and
 * leaves the values unset.
 */
using System.Collections.Generic;
using AltaRio.Core.Proxies;
using AltaRio.Core.Scrapers;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class CustomScrapeTests
    {
        [Fact]
        public void FindFillsTheValuesOfCssXPathAndRegexItems()
        {
            using (var server = new Loopback(req => Reply.Text("<html><body><h2>One</h2><h2>Two</h2>" +
                "<span class='price'>9.99</span><span class='price'>12.50</span><a href='/buy' data-sku='A1'>Buy</a>" +
                "<p>Codes SKU-1234 and SKU-99</p></body></html>")))
            {
                var settings = new DataCollectorSettings { ResponseTimeout = 5000, MaximumDownloadSize = 100 };
                var scraper = new SiteScraperCsQuery(new StringsValues(), new ProxyManager(false), settings, 5000);
                PageResponse response;
                var dom = scraper.DownloadDocument(server.BaseUrl + "product", false, 100, out response);
                // CustomScrapeValue5 is preset so the test can show whether a lookup that finds
                // nothing overwrites an earlier value.
                var url = new Url(server.BaseUrl + "product") { CustomScrapeValue5 = "kept" };

                new CustomScraper(new List<CustomScrapeItem>
                {
                    new CustomScrapeItem { ScrapeType = CustomScrapeType.Css, Lookup = "h2", ScrapeValueType = CustomScrapeValueType.InnerText },
                    new CustomScrapeItem { ScrapeType = CustomScrapeType.XPath, Lookup = "//span[@class='price']", ScrapeValueType = CustomScrapeValueType.InnerText },
                    new CustomScrapeItem { ScrapeType = CustomScrapeType.Regex, Lookup = @"SKU-\d+" },
                    new CustomScrapeItem { ScrapeType = CustomScrapeType.Css, Lookup = "a", ScrapeValueType = CustomScrapeValueType.Attribute, Attribute = "data-sku" },
                    new CustomScrapeItem { ScrapeType = CustomScrapeType.XPath, Lookup = "//table" },
                    new CustomScrapeItem { ScrapeType = CustomScrapeType.Css, Lookup = ".missing" },
                    new CustomScrapeItem { ScrapeType = CustomScrapeType.Css }
                }).Find(response.Content, dom, url);

                // Several matches are joined with ";" in document order.
                Assert.Equal("One;Two", url.CustomScrapeValue1);
                Assert.Equal("9.99;12.50", url.CustomScrapeValue2);
                Assert.Equal("SKU-1234;SKU-99", url.CustomScrapeValue3);
                // Attribute items read the named attribute instead of the element's text.
                Assert.Equal("A1", url.CustomScrapeValue4);
                // Nothing found: XPath leaves the value as it was, CSS writes an empty one.
                Assert.Equal("kept", url.CustomScrapeValue5);
                Assert.Equal(string.Empty, url.CustomScrapeValue6);
                // An item with no Lookup writes this message instead of throwing.
                Assert.Equal("No selector entered", url.CustomScrapeValue7);
            }
        }

        [Fact]
        public void NoCustomScrapeItemsIsTheDefaultAndFindsNothing()
        {
            var url = new Url("http://site.test/");
            // CustomScrapeItems is null unless set, and DataCollector hands it on as it is.
            new CustomScraper(new DataCollectorSettings().CustomScrapeItems).Find("<h1>x</h1>", CsQuery.CQ.Create("<h1>x</h1>"), url);
            Assert.Null(url.CustomScrapeValue1);
        }
    }
}
