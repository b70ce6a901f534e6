/*
 * Builds Excel reports through FileBuilder.BuildFile from hand-filled Domain and Url objects, then
 * reads the saved .xlsx back with ClosedXML to check sheet names, row counts and cell text. NewUrl
 * and NewDomain link the objects to each other, Build writes each report to a new file under
 * AppFolder.Root, and Row maps a data row to its header names so assertions do not depend on
 * column positions. Which sheets appear depends on DataCollectorSettings and the prepended file.
 * Result flags give a Results sheet, a backlink domain gives the Summary and score sheets, and a
 * prepended file with a URL column adds Combined Results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using AltaRio.Core.Licensing;
using AltaRio.Core.LinkAnaylzer;
using ClosedXML.Excel;
using Xunit;

namespace AltaRio.Core.Tests
{
    /// <summary>
    /// The report DataCollector.BuildAndSaveFile writes after a licensed run. The licence check
    /// cannot pass here, so BuildFile is called directly with the licence a check hands on and the
    /// Domain/Url objects a run fills; the saved .xlsx is read back with ClosedXML.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Pro licence passed to every build; none of its fields are asserted on.
        /// </summary>
        private static readonly License Licence = new License { Name = "Test", Email = "test@example.com", LicenseType = LicenseType.Pro };

        /// <summary>
        /// Each Url gets its ParentDomain set and is added to the domain's Urls, so URL rows can
        /// show domain fields such as Tld and ArchiveEntires.
        /// </summary>
        private static Domain NewDomain(string host, string rootDomain, string tld, params Url[] urls)
        {
            var domain = new Domain { Host = host, Uri = new Uri("http://" + host), RootDomain = rootDomain, Tld = tld };
            foreach (var url in urls)
            {
                url.ParentDomain = domain;
                domain.Urls.Add(url);
            }
            return domain;
        }

        private static Url NewUrl(string address, HttpStatusCode? status, string contentType = "text/html")
        {
            // A null status marks a page that was never downloaded, so it also gets no content
            // type; both status fields get the same value.
            return new Url(address) { HttpStatus = status, OriginalHttpStatus = status, ContentType = status.HasValue ? contentType : null };
        }

        private static string Build(DataCollectorSettings settings, List<Domain> domains, string prependingFile = null)
        {
            // A new GUID name for each call keeps reports from different tests apart.
            var path = Path.Combine(AppFolder.Root, Guid.NewGuid().ToString("N") + ".xlsx");
            // BuildFile must return the path it was given; the imported-URL list follows the URLs
            // in domain order.
            Assert.Equal(path, FileBuilder.FileBuilder.BuildFile(Licence, new StringsValues(), settings, path, domains, domains.SelectMany(d => d.Urls).Select(u => u.ImportedUrl).ToList(), prependingFile));
            Assert.True(File.Exists(path));
            return path;
        }

        private static string Text(IXLWorksheet sheet, int row, int column) => sheet.Cell(row, column).Value.ToString();

        /// <summary>The row's cells by the header above them (the first column of a repeated name).</summary>
        private static Dictionary<string, string> Row(IXLWorksheet sheet, int row)
        {
            var cells = new Dictionary<string, string>();
            // Columns run to the last used cell of header row 1, so a row is read to its end even
            // where its own trailing cells are empty.
            for (var column = 1; column <= sheet.Row(1).LastCellUsed().Address.ColumnNumber; column++)
            {
                var header = Text(sheet, 1, column);
                // When a header repeats, only its first column is kept and later duplicates are
                // skipped.
                if (!cells.ContainsKey(header))
                    cells[header] = Text(sheet, row, column);
            }
            return cells;
        }

        [Fact]
        public void ResultsSheetHasARowPerUrlAndKeywordOpportunitiesBySearchVolume()
        {
            var shop = NewUrl("https://shop.example.com/a", HttpStatusCode.OK);
            shop.ContentLength = 1234;
            shop.Charset = "utf-8";
            shop.Encoding = Encoding.UTF8;
            shop.GoogleIndexedStarted = true;
            shop.GoogleIndexed = true;
            // The PageSpeed client's mark for a failed mobile test; the mobile-friendly flag stays unset.
            shop.MobilePageSpeedFailed = true;
            shop.SearchAnalyticsKeywordOne = "blue shoes";
            shop.SearchAnalyticsKeywordOneAms = 100;
            shop.SearchAnalyticsKeywordOneClicks = 5;
            shop.SearchAnalyticsKeywordOneImpressions = 120.456;
            shop.SearchAnalyticsKeywordOneLocation = "US";
            shop.SearchAnalyticsKeywordTwo = "red shoes";
            shop.SearchAnalyticsKeywordTwoAms = 0.5;
            var news = NewUrl("https://news.example.org/b", null);
            news.Skipped = true;
            news.SearchAnalyticsKeywordOne = "green shoes";
            news.SearchAnalyticsKeywordOneAms = 300;

            var shopDomain = NewDomain("shop.example.com", "example.com", ".com", shop);
            shopDomain.SiteType = Scrapers.SiteTypeEnum.Blog;
            shopDomain.GoogleIndexedStarted = true;
            shopDomain.GoogleIndexed = true;
            shopDomain.ArchiveEntires = 42;
            // No Tld, and the domain's Google check never started.
            var newsDomain = NewDomain("news.example.org", "example.org", null, news);
            newsDomain.ArchiveEntires = 7;

            // Each flag turns on a group of Results columns; no backlink domain is set, so the
            // report uses the Results layout instead of the backlink sheets.
            var settings = new DataCollectorSettings
            {
                UrlCheckHttpStatus = true, SiteType = true, DomainCheckGoogleIndex = true, UrlCheckGoogleIndex = true,
                UrlCheckMobilePageSpeed = true, CheckSearchAnalytics = true, CheckArchiveHistory = true
            };
            using (var workbook = new XLWorkbook(Build(settings, new List<Domain> { shopDomain, newsDomain })))
            {
                Assert.Equal(new[] { "Results", "Keyword Opportunities" }, workbook.Worksheets.Select(w => w.Name));
                var results = workbook.Worksheet("Results");
                // Row 1 is the header, followed by one row per URL, so two URLs end at row 3.
                Assert.Equal(3, results.LastRowUsed().RowNumber());

                var first = Row(results, 2);
                Assert.Equal("https://shop.example.com/a", first["URL"]);
                Assert.Equal("/a", first["Path"]);
                Assert.Equal("shop.example.com", first["Domain"]);
                Assert.Equal("example.com", first["Root Domain"]);
                // The domain's ".com" is shown without its leading dot.
                Assert.Equal("com", first["TLD"]);
                Assert.Equal("200", first["HTTP Status Code"]);
                // The status code and its name both come from HttpStatus: 200 and OK.
                Assert.Equal("OK", first["HTTP Status"]);
                Assert.Equal("text/html", first["Content Type"]);
                Assert.Equal("1234", first["Content Length"]);
                Assert.Equal("utf-8", first["Encoding"]);
                Assert.Equal("Blog", first["Site Type"]);
                // Homepage Google Indexed reads the domain's flags, and Google Indexed reads the
                // URL's.
                Assert.Equal("Yes", first["Homepage Google Indexed"]);
                Assert.Equal("Yes", first["Google Indexed"]);
                // With MobilePageSpeedFailed set, the speed score cell reads Check Failed instead
                // of a number.
                Assert.Equal("Check Failed", first["Mobile Speed Score"]);
                Assert.Equal("42", first["Wayback Machine Entries"]);

                // A skipped URL on a domain with no TLD: its row runs to the end, each cell under its header.
                var second = Row(results, 3);
                Assert.Equal("news.example.org", second["Domain"]);
                Assert.Equal("", second["TLD"]);
                Assert.Equal("Not Processed - Over Max URLs Per Domain", second["HTTP Status"]);
                Assert.Equal("Not Checked - Over Max URLs Per Domain", second["Homepage Google Indexed"]);
                Assert.Equal("Not Checked - Over Max URLs Per Domain", second["Google Indexed"]);
                // The PageSpeed columns of a skipped URL still hold the Mobile device and a score
                // of 0.
                Assert.Equal("Mobile", second["PageSpeed Device"]);
                Assert.Equal("0", second["Mobile Speed Score"]);
                Assert.Equal("7", second["Wayback Machine Entries"]);

                // Keywords with a search volume, highest first; "red shoes" (volume below 1) is left out.
                var keywords = workbook.Worksheet("Keyword Opportunities");
                // Two of the three keywords qualify: green shoes (300) first, then blue shoes
                // (100).
                Assert.Equal(3, keywords.LastRowUsed().RowNumber());
                Assert.Equal("green shoes", Text(keywords, 2, 1));
                Assert.Equal("https://news.example.org/b", Row(keywords, 2)["URL"]);
                var blue = Row(keywords, 3);
                Assert.Equal("blue shoes", blue["Keyword"]);
                Assert.Equal("5", blue["Clicks"]);
                // Impressions 120.456 is written rounded to two decimals, giving 120.46; Clicks 5
                // stays whole.
                Assert.Equal("120.46", blue["Impressions"]);
                Assert.Equal("100", blue["Search Volume"]);
                Assert.Equal("US", blue["Location"]);
                Assert.Equal("https://shop.example.com/a", blue["URL"]);
            }
        }

        [Fact]
        public void BacklinkReportCountsLinksOnTheSummaryAndSortsThemIntoSheetsByScore()
        {
            var page = NewUrl("http://blog.example.net/post", HttpStatusCode.OK);
            page.ExternalLinkCount = 3;
            page.InternalLinkCount = 10;
            page.LinksFound.Add(new Link { Href = "http://target.example.com/", AnchorText = "Target", NoFollow = true, LinkType = LinkTypeEnum.Text, LinkLocation = LinkLocationEnum.Content, AnchorTextType = AnchorTextTypeEnum.Brand });
            page.LinksFound.Add(new Link { Href = "http://target.example.com/shoes", AnchorText = "Buy Shoes", LinkType = LinkTypeEnum.Image, LinkLocation = LinkLocationEnum.Footer, AnchorTextType = AnchorTextTypeEnum.Commercial });
            page.LinksFound.Add(new Link { Href = "http://target.example.com/", AnchorText = "buy shoes", LinkType = LinkTypeEnum.Text, LinkLocation = LinkLocationEnum.Content, AnchorTextType = AnchorTextTypeEnum.Url });
            var blog = NewDomain("blog.example.net", "example.net", ".net", page);
            // What the link check leaves: one count per link found on the domain's pages.
            blog.TotalLinks = 3;

            var noLink = NewUrl("http://news.example.org/a", HttpStatusCode.OK);
            var notDownloaded = NewUrl("http://news.example.org/b", null);
            var skipped = NewUrl("http://news.example.org/c", null);
            skipped.Skipped = true;
            var news = NewDomain("news.example.org", "example.org", ".org", noLink, notDownloaded, skipped);

            // Setting BacklinkCheckerDomain gives the backlink report instead of Results: a
            // Summary, then one sheet per link score, each named with its row count.
            var settings = new DataCollectorSettings { BacklinkCheckerDomain = "target.example.com" };
            using (var workbook = new XLWorkbook(Build(settings, new List<Domain> { blog, news })))
            {
                // All (6) is the three links on the blog page plus one row for each of the three
                // news pages; the skipped page appears under both None and Not Processed.
                Assert.Equal(new[] { "Summary", "All (6)", "None (3)", "Not Processed (1)", "Ignore (1)", "Review (1)", "Low (0)", "Optimized (0)", "Suspect (0)", "Unnatural (1)" },
                    workbook.Worksheets.Select(w => w.Name));

                var summary = workbook.Worksheet("Summary");
                // Keys are "row,column" positions on the Summary sheet, each mapped to the text
                // expected there.
                var counts = new Dictionary<string, string>
                {
                    ["3,2"] = "2", ["4,2"] = "4", ["5,2"] = "3", ["6,2"] = "1", ["7,2"] = "3",       // domains, URLs, profiled, skipped, links
                    ["10,2"] = "1", ["10,3"] = "1", ["11,2"] = "1", ["11,3"] = "2",                  // found / not found
                    ["3,6"] = "2", ["4,6"] = "1", ["5,6"] = "1", ["6,6"] = "0", ["9,6"] = "1",       // scores
                    ["6,9"] = "2", ["7,9"] = "1",                                                    // content, footer
                    ["7,12"] = "1", ["10,12"] = "1", ["12,12"] = "1",                                // brand, commercial, url
                    ["15,6"] = "2", ["16,6"] = "1"                                                   // text, image
                };
                foreach (var cell in counts)
                {
                    var at = cell.Key.Split(',').Select(int.Parse).ToArray();
                    // The message carries the key and the actual text, so a failing cell can be
                    // found.
                    Assert.True(cell.Value == Text(summary, at[0], at[1]), cell.Key + ": " + Text(summary, at[0], at[1]));
                }

                var unnatural = Row(workbook.Worksheet("Unnatural (1)"), 2);
                Assert.Equal("Found", unnatural["Link Status"]);
                Assert.Equal("Unnatural", unnatural["Link Score"]);
                // The footer location together with the commercial anchor type gives the Unnatural
                // score.
                Assert.Equal("In footer with commercial anchor text", unnatural["Link Score Reason"]);
                Assert.Equal("Buy Shoes", unnatural["Anchor Text"]);
                // The share of the domain's links with this anchor, matched without case: Buy
                // Shoes and buy shoes are 2 of 3, which gives 66.67.
                Assert.Equal("66.67", unnatural["Anchor Text Distribution"]);
                Assert.Equal("Image", unnatural["Link Type"]);
                Assert.Equal("Footer", unnatural["Link Location"]);
                // 13 is the page's 3 external links plus its 10 internal links.
                Assert.Equal("13", unnatural["Total Page Link Count"]);
                Assert.Equal("3", unnatural["Total Domain on Links"]);
                // 3 links to the target domain out of the domain's TotalLinks of 3 gives 100.
                Assert.Equal("100", unnatural["Total Domain on Links Percentage"]);

                // The nofollow link is scored Ignore, and the content link with a URL-type anchor
                // is scored Review with LinkRanker.ReviewMessage.
                Assert.Equal("Rel nofollow", Row(workbook.Worksheet("Ignore (1)"), 2)["Link Score Reason"]);
                Assert.Equal(LinkRanker.ReviewMessage, Row(workbook.Worksheet("Review (1)"), 2)["Link Score Reason"]);
                Assert.Equal("http://news.example.org/c", Row(workbook.Worksheet("Not Processed (1)"), 2)["URL"]);

                // Rows without a link: a page without one, a page never downloaded, a skipped page.
                var none = workbook.Worksheet("None (3)");
                // The three None rows are keyed by URL, so the test does not depend on their order
                // on the sheet.
                var reasons = Enumerable.Range(2, 3).Select(r => Row(none, r)).ToDictionary(r => r["URL"], r => r["Link Score Reason"]);
                Assert.Equal("No link was found", reasons["http://news.example.org/a"]);
                Assert.Equal("Download failed and couldn't be checked", reasons["http://news.example.org/b"]);
                Assert.Equal("URL was skipped (over maximum URL limit)", reasons["http://news.example.org/c"]);
                // The Low sheet is created even with no links, and its row 2 is empty.
                Assert.Empty(workbook.Worksheet("Low (0)").Row(2).CellsUsed());
            }
        }

        [Fact]
        public void CombinedResultsJoinAnEarlierReportsRowsByUrl()
        {
            var found = NewUrl("http://shop.example.com/a", HttpStatusCode.OK);
            var missing = NewUrl("http://shop.example.com/b", HttpStatusCode.NotFound);
            var domains = new List<Domain> { NewDomain("shop.example.com", "example.com", ".com", found, missing) };
            var settings = new DataCollectorSettings { UrlCheckHttpStatus = true };

            // A crawler export: a title line, a header row, and an address without its scheme.
            var export = Path.Combine(AppFolder.Root, Guid.NewGuid().ToString("N") + ".csv");
            // The two rows must still join with the report's URLs, even though a title line comes
            // before the header row, a quoted Title holds a comma, and the second address lacks
            // its scheme.
            File.WriteAllText(export, "\"Internal - All\"\nAddress,Status Code,Title\nhttp://shop.example.com/a,200,\"A, page\"\nshop.example.com/b,404,B\n");
            using (var workbook = new XLWorkbook(Build(settings, domains, export)))
            {
                Assert.Equal(new[] { "Results", "Combined Results" }, workbook.Worksheets.Select(w => w.Name));
                var combined = workbook.Worksheet("Combined Results");
                // The export's own columns come first, then the report's columns, starting with
                // URL and DNS Safe URL.
                Assert.Equal(new[] { "Address", "Status Code", "Title", "URL", "DNS Safe URL" }, Enumerable.Range(1, 5).Select(c => Text(combined, 1, c)));
                // The title line is not copied: row 1 is the export's header, followed by one row
                // per export row.
                Assert.Equal(3, combined.LastRowUsed().RowNumber());
                var a = Row(combined, 2);
                Assert.Equal("A, page", a["Title"]);
                Assert.Equal("http://shop.example.com/a", a["URL"]);
                Assert.Equal("200", a["HTTP Status Code"]);
                var b = Row(combined, 3);
                Assert.Equal("http://shop.example.com/b", b["Address"]);
                Assert.Equal("404", b["HTTP Status Code"]);
                Assert.Equal("Not Found", b["HTTP Status"]);
            }

            // Without a URL column nothing can be joined: the report is saved without the combined sheet.
            var keywords = Path.Combine(AppFolder.Root, Guid.NewGuid().ToString("N") + ".csv");
            // The file has no URL column, so shop.example.com under Keyword is not taken as an
            // address.
            File.WriteAllText(keywords, "Keyword,Volume\nshoes,100\nshop.example.com,5\n");
            using (var workbook = new XLWorkbook(Build(settings, domains, keywords)))
            {
                Assert.Equal(new[] { "Results" }, workbook.Worksheets.Select(w => w.Name));
                // Results keeps the URLs in domain order, so row 3 is the second one.
                Assert.Equal("http://shop.example.com/b", Text(workbook.Worksheet("Results"), 3, 1));
            }
        }
    }
}
